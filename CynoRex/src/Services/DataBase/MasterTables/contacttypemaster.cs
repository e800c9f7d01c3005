/*
 * Maps contact types keyed by conatcttypeid, each tied to a userid and carrying upload, status and
 * delete flags as strings.
 */
using SQLite;

namespace CynoRex.Services.DataBase.MasterTables
{
    public class contacttypemaster
    {
        [PrimaryKey]
        public int conatcttypeid { get; set; }
        public string conatcttypname { get; set; }
        public int userid { get; set; }
        public string uploadstatus { get; set; }
        public string status { get; set; }
        public string deletestatus { get; set; }
        public string refreshdatetime { get; set; }
    }
}
