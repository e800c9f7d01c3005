/*
 * Maps reasons keyed by ReasonID, each with a name, a LanguageType tag and a text refresh time.
 */
using SQLite;

namespace CynoRex.Services.DataBase.MasterTables
{
    public class reasonmasters
    {
        [PrimaryKey]
        public int ReasonID { get; set; }
        public string ReasonName { get; set; }
        public string LanguageType { get; set; }
        public string RefreshDateTime { get; set; }
    }
}
