/*
 * Defines the sqlite-net table verifyuserdetails, keyed on UserID, with one row of name, photo,
 * mobile, location and country fields per user.
 */
namespace CynoRex.Services.DataBase.Tables
{
    using SQLite;

    public class verifyuserdetails
    {
        public string UserName { get; set; }
        
        /// <summary>
        /// The key attribute sits on UserID, not on the first property. It is caller-supplied, and
        /// a duplicate fails on Insert.
        /// </summary>
        [PrimaryKey]
        public int UserID { get; set; }
        
        public string PhotoPath { get; set; }

        /// <summary>
        /// The thumbnail is stored as text, not as a blob.
        /// </summary>
        public string ThumbnailBytes { get; set; }
        
        public int UserTypeID { get; set; }
        
        public string FirstName { get; set; }
        
        public string Middlename { get; set; }
        
        public string LastName { get; set; }
        
        public string MobileNumber { get; set; }
        
        public string Geo { get; set; }
        
        /// <summary>
        /// The refresh stamp is text, so SQL comparisons on it are by string.
        /// </summary>
        public string Refreshdatetime { get; set; }
        
        /// <summary>
        /// CountryCodeID, CountryCode and CountryID are three independent columns.
        /// </summary>
        public int CountryCodeID { get; set; }
        
        public string CountryCode { get; set; }
        
        public string Locality { get; set; }
        
        public string Photolocalfilepath { get; set; }

        public int CountryID { get; set; }
    }
}
