/*
 * Defines the sqlite-net table useremergencycontactdetails, keyed on emergencycontactid. Each row
 * stores one contact per userid, with relation, phone, email and three status strings.
 */
namespace CynoRex.Services.DataBase.Tables
{
    using SQLite;

    public class useremergencycontactdetails
    {
        /// <summary>
        /// The attribute applies across the blank line. The key is set by the caller, and a
        /// duplicate fails on insert.
        /// </summary>
        [PrimaryKey]
        
        public int emergencycontactid { get; set; }
        
        [MaxLength(20)]
        
        public int userid { get; set; }
        
        public string contactname { get; set; }
        
        /// <summary>
        /// relationid and relationtypename and relationname are stored side by side, and no link
        /// between them is enforced.
        /// </summary>
        public int relationid { get; set; }
        
        public string relationtypename { get; set; }
        
        public string relationname { get; set; }
        
        public string emergencyemailid { get; set; }
        
        /// <summary>
        /// contactnumber is kept apart from the CountryCode, CountryID and MobileNumber columns
        /// below.
        /// </summary>
        public string contactnumber { get; set; }
        
        /// <summary>
        /// The upload, general and delete statuses are free text with no constraint on their
        /// values.
        /// </summary>
        public string uploadstatus { get; set; }
        
        public string status { get; set; }
        
        public string deletestatus { get; set; }
        
        public string refreshdatetime { get; set; }
        
        public string CountryCode { get; set; }

        public int CountryID { get; set; }

        public string MobileNumber { get; set; }
    }
}
