/*
 * Declares the store for today threads. Inserts take lists of API objects, and one of them also
 * takes a PCLStorage IFolder. List-based update and delete on thread rows are synchronous, while
 * the single-row update and the delete by thread id and post id are async.
 */
using CynoRex.Models.WebApiModelAsync;
using CynoRex.Services.DataBase.Tables;
using PCLStorage;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CynoRex.Services.DataBase.DBInterfaces
{
    public interface ITodayThreadDBServices
    {
        /// <summary>
        /// The count is synchronous, while the list load below is awaited.
        /// </summary>
        int LoadGetMyTodayThreadListFromDBcount();
        Task<List<thread>> LoadGetMyTodayThreadListFromDB();
        Task<bool> InsertTodayThreadFileSystem(List<ObjTodayThreadDetailsList> GetMyThreadListSavetoDB, IFolder FolderPath);
        Task<bool> InsertTodayThread(List<ObjTodayThreadDetailsList> GetMyThreadListSavetoDB);
        void DeleteTodayThread(List<thread> GetMyThreadListSavetoDB);
        void UpdateTodayThread(List<thread> GetMyThreadListSavetoDB);
        Task<bool> UpdateTodayThreadFileSystem(thread GetMyThreadListSavetoDB, int threadid);
        Task<bool> DeleteTodayThreadFromDB(int threadId, int postid);
    }
}
