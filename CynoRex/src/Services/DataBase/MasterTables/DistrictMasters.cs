/*
 * Maps districts keyed by DistrictID; StateID holds a StateMasters key, but no constraint enforces
 * the link.
 */
using SQLite;

namespace CynoRex.Services.DataBase.MasterTables
{
    public class DistrictMasters
    {
        [PrimaryKey]
        public int DistrictID { get; set; }
        public int StateID { get; set; }
        public string DistrictName { get; set; }
        public string RefreshDateTime { get; set; }
    }
}
