/*
 * Defines the sqlite-net table Userbmihistory, keyed on bmiinfoid. Its columns are the same as
 * userhealthbmidetails, comments included.
 */
namespace CynoRex.Services.DataBase.Tables
{
    using SQLite;

    public class Userbmihistory
    {
        [PrimaryKey]
        public int bmiinfoid { get; set; }

        public int userid { get; set; }

        /// <summary>
        /// height and weight are text while bmivalue is decimal, so any arithmetic on them needs
        /// parsing first.
        /// </summary>
        public string height { get; set; }

        public string weight { get; set; }

        /// <summary>
        /// Each unit is stored as an id, a name and a symbol (the symbols are further down), all
        /// copied into the row.
        /// </summary>
        public int heightuomid { get; set; }

        public string heightuomname { get; set; }

        public int weightuomid { get; set; }

        public string weightuomname { get; set; }

        public decimal bmivalue { get; set; }

        /// <summary>
        /// The measurement date is text, so SQL comparisons on it are by string.
        /// </summary>
        public string dateofmeasurement { get; set; }

        public int createdby { get; set; }

        public int updatedby { get; set; }

        public string refreshdatetime { get; set; }

        public string weightcategory { get; set; }

        public string associatedhealthrisk { get; set; }

        public string colourcodes { get; set; }

        public string languagetype { get; set; }

        public string weightuomsymbol { get; set; }

        public string heightuomsymbol { get; set; }

        public string comments { get; set; }
    }
}
