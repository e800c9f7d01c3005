/*
 * Maps severity levels keyed by severityid, with a languagetype tag and a refresh time stored as
 * text.
 */
using SQLite;

namespace CynoRex.Services.DataBase.MasterTables
{
    public class severitymaster
    {
        [PrimaryKey]
        public int severityid { get; set; }
        public string severityname { get; set; }
        public string languagetype { get; set; }
        public string refreshdatetime { get; set; }
    }
}
