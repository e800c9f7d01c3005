/*
 * Maps medicine types keyed by RxTypeId, the value that dosage and power unit rows reference.
 */
using SQLite;

namespace CynoRex.Services.DataBase.MasterTables
{
    public class typeofmedicine
    {
        [PrimaryKey]
        public int RxTypeId { get; set; }
        public string RxTypeName { get; set; }
        public string RefreshDateTime { get; set; }

    }
}
