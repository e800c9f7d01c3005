/*
 * Maps dosage units keyed by DosageuomId; RxtypeId matches typeofmedicine.RxTypeId, grouping units
 * by medicine type.
 */
using SQLite;

namespace CynoRex.Services.DataBase.MasterTables
{
    public class dosageuommasters
    {
        [PrimaryKey]
        public int DosageuomId { get; set; }
        public int RxtypeId { get; set; }
        public string DosageuomName { get; set; }
        public string RefreshDateTime { get; set; }
    }
}
