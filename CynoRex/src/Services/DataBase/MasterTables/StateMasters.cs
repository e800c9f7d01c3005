/*
 * Maps states keyed by StateID, the value that DistrictMasters rows carry in StateID.
 */
using SQLite;

namespace CynoRex.Services.DataBase.MasterTables
{
    public class StateMasters
    {
        [PrimaryKey]
        public int StateID { get; set; }
        public string StateName { get; set; }
        public string RefreshDateTime { get; set; }
    }
}
