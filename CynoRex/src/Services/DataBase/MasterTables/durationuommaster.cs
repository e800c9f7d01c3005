/*
 * Maps duration units keyed by DurationId, each row tagged with a LanguageType string and a
 * refresh time.
 */
using SQLite;

namespace CynoRex.Services.DataBase.MasterTables
{
    public class durationuommaster
    {
        [PrimaryKey]
        public int DurationId { get; set; }
        public string DurationName { get; set; }
        public string LanguageType { get; set; }
        public string RefreshDateTime { get; set; }
    }
}
