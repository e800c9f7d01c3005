/*
 * Declares synchronous access to the lastrefreshapi table: lookups by API id or by a sample row,
 * and list-based insert, update and delete.
 */
using System.Collections.Generic;
using CynoRex.Services.DataBase.Tables;

namespace CynoRex.Services.DataBase.DBInterfaces
{
    public interface ILastRefreshDBServices
    {
        List<lastrefreshapi> SelectWithApiID(int apiid);
        List<lastrefreshapi> Select(lastrefreshapi lastrefreshObj);
        void Insert(List<lastrefreshapi> lastrefreshDataList);
        void Delete(List<lastrefreshapi> lastrefreshDataList);
        void Update(List<lastrefreshapi> lastrefreshDataList);
        /// <summary>
        /// Takes one row, where Update takes a list.
        /// </summary>
        void UpdateLastRefresh(lastrefreshapi refreshRow);
        List<lastrefreshapi> GetLastrefreshapi();
    }
}
