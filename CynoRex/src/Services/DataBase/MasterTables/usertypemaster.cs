/*
 * Maps user types keyed by usertypeid, with createdby and updatedby integer ids plus name and
 * refresh time.
 */
using SQLite;

namespace CynoRex.Services.DataBase.MasterTables
{
    public class usertypemaster
    {
        [PrimaryKey]
        public int usertypeid { get; set; }
        public string usertypename { get; set; }
        public int createdby { get; set; }
        public int updatedby { get; set; }
        public string RefreshDateTime { get; set; }
    }
}
