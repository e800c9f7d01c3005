/*
 * Maps languages keyed by languageid, with createdby and updatedby integer ids plus name and
 * refresh time.
 */
using SQLite;

namespace CynoRex.Services.DataBase.MasterTables
{
    public class languagemaster
    {
        [PrimaryKey]
        public int languageid { get; set; }
        public string languagename { get; set; }
        public int createdby { get; set; }
        public int updatedby { get; set; }
        public string RefreshDateTime { get; set; }
    }
}
