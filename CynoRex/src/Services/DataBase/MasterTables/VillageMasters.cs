using SQLite;

namespace CynoRex.Services.DataBase.MasterTables
{
    /// <summary>
    /// Towns and wards of a sub-division, linked through SubDivisionID.
    /// </summary>
    public class VillageMasters
    {
        public int SubDivisionID { get; set; }
        [PrimaryKey]
        public int TownID { get; set; }
        public string TownWard { get; set; }
        public string RefreshDateTime { get; set; }
    }
}
