/*
 * Maps titles keyed by titleid, recording createdby and updatedby integer ids with the name and
 * refresh time.
 */
using SQLite;

namespace CynoRex.Services.DataBase.MasterTables
{
    public class titlemaster
    {
        [PrimaryKey]
        public int titleid { get; set; }
        public string titlename { get; set; }
        public int createdby { get; set; }
        public int updatedby { get; set; }
        public string RefreshDateTime { get; set; }
    }
}
