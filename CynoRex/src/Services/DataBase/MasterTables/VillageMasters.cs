using SQLite;

namespace CynoRex.Services.DataBase.MasterTables
{
    /// <summary>
    /// Keyed by SubDivisionID, so each sub-division holds one row.
    /// </summary>
    public class VillageMasters
    {
        [PrimaryKey]
        public int SubDivisionID { get; set; }
        public int TownID { get; set; }
        public string TownWard { get; set; }
        public string RefreshDateTime { get; set; }
    }
}
