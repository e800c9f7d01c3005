/*
 * Maps entries keyed by subsriptiontypeid and named by subsriptiontypename, with createdby and
 * updatedby integer ids and a refresh time.
 */
using SQLite;

namespace CynoRex.Services.DataBase.MasterTables
{
    public class subscripationtypemaster
    {
        [PrimaryKey]
        public int subsriptiontypeid { get; set; }
        public string subsriptiontypename { get; set; }
        public int createdby { get; set; }
        public int updatedby { get; set; }
        public string RefreshDateTime { get; set; }
    }
}
