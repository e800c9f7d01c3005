/*
 * Maps a sqlite-net table of countries keyed by CountryID, holding code, name and refresh time as
 * text.
 */
using SQLite;

namespace CynoRex.Services.DataBase.MasterTables
{
    public class CountryCode
    {
        [PrimaryKey]
        public int CountryID { get; set; }
        public string CountryCodes { get; set; }
        public string CountryName { get; set; }
        public string RefreshDateTime { get; set; }
    }
}
