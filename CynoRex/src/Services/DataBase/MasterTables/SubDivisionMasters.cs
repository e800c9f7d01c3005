/*
 * Maps sub-divisions keyed by SubDivisionID; DistrictID repeats a DistrictMasters key, so one
 * district can own many rows.
 */
using SQLite;

namespace CynoRex.Services.DataBase.MasterTables
{
    public class SubDivisionMasters
    {
        [PrimaryKey]
        public int SubDivisionID { get; set; }
        public int DistrictID { get; set; }
        public string SubDivisionName { get; set; }
        public string RefreshDateTime { get; set; }
    }
}
