/*
 * Defines the sqlite-net table userhealthallergiesdetails, keyed on allergiesinfoId. Each row
 * records one allergy for a userid, with severity, remarks and dates as text.
 */
namespace CynoRex.Services.DataBase.Tables
{
    using SQLite;

    public class userhealthallergiesdetails
    {
        [PrimaryKey]
        public int allergiesinfoId { get; set; }

        public int userid { get; set; }

        /// <summary>
        /// allergyid has the same int type as allergymaster.allergyId, but no link is declared; the
        /// name is copied in beside it.
        /// </summary>
        public int allergyid { get; set; }

        public string allergyname { get; set; }

        /// <summary>
        /// The first-observed date is text, so SQL ordering on it is by string.
        /// </summary>
        public string firstobserveddate { get; set; }

        public int severityId { get; set; }

        public string severityname { get; set; }

        public string remarks { get; set; }

        public int createdby { get; set; }

        public int updatedby { get; set; }

        public string languagetype { get; set; }

        public string refreshdatetime { get; set; }
    }
}
