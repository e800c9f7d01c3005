/*
 * Defines the sqlite-net table healthcomentmasters, keyed on HealthCommentMasterId, with a name, a
 * LanguageType and a text refresh stamp.
 */
namespace CynoRex.Services.DataBase.MasterTables
{
    using SQLite;

    public class healthcomentmasters
    {
        [PrimaryKey]
        public int HealthCommentMasterId { get; set; }

        public string HealthCommentName { get; set; }

        public string LanguageType { get; set; }

        public string RefreshDatetime { get; set; }
    }
}
