/*
 * Defines the sqlite-net table userpersonaldetails, one row per userid, holding a user's profile
 * fields flat: name, contact, address, photo data, subscription and language. Lookup values such
 * as title, gender, user type and subscription are kept as an id plus a copied name. Every
 * property is a column, since none is marked [Ignore].
 */
using SQLite;

namespace CynoRex.Services.DataBase.Tables
{
    public class userpersonaldetails
    {
        /// <summary>
        /// userid is the key and is not auto-incremented, so each user has at most one row, and a
        /// repeat Insert fails.
        /// </summary>
        [PrimaryKey]
        public int userid { get; set; }

        public int titleid { get; set; }

        public string titlename { get; set; }

        public string firstname { get; set; }

        public string middlename { get; set; }

        public string lastname { get; set; }

        public int genderid { get; set; }

        public string gendername { get; set; }

        /// <summary>
        /// age and dob are separate columns, and nothing here derives one from the other.
        /// </summary>
        public int age { get; set; }

        /// <summary>
        /// dob is text, so SQL ordering on it is by string.
        /// </summary>
        public string dob { get; set; }

        public int usercontactdetailsid { get; set; }

        public string contactnumber { get; set; }

        public string statename { get; set; }

        public string districtname { get; set; }

        public string subdivisionname { get; set; }

        public string citytownvillagename { get; set; }

        public string photopath { get; set; }

        public string usersharingpin { get; set; }

        public string emailid { get; set; }

        public string username { get; set; }

        public string password { get; set; }

        /// <summary>
        /// usertypeid and usertypename sit beside a separate userType string and RoleName further
        /// down, with no link between them.
        /// </summary>
        public int usertypeid { get; set; }

        public string usertypename { get; set; }

        public string userType { get; set; }

        public int subscriptiontypeid { get; set; }

        public string subscriptiontype { get; set; }

        public string largeimgblobfilename { get; set; }

        public string thumbnailimageurl { get; set; }

        /// <summary>
        /// thumbnailbytes is a string column, while LargethumbnailbytesArray below is stored as a
        /// blob.
        /// </summary>
        public string thumbnailbytes { get; set; }

        public int TypeOfImage { get; set; }

        public byte[] LargethumbnailbytesArray { get; set; }

        public string PlaceID { get; set; }

        public string Location { get; set; }

        /// <summary>
        /// Latitude and longitude are held as text, so they need parsing before any numeric use.
        /// </summary>
        public string lattitude { get; set; }

        public string longitude { get; set; }

        public string postalcode { get; set; }

        /// <summary>
        /// The profile percentage is text, not a number.
        /// </summary>
        public string ProfilePercentage { get; set; }

        public int createdby { get; set; }

        public int updatedby { get; set; }

        public string refreshdatetime { get; set; }

        public string imageurl { get; set; }

        /// <summary>
        /// The upload, general and delete statuses are free text.
        /// </summary>
        public string uploadstatus { get; set; }

        public string status { get; set; }

        public string deletestatus { get; set; }

        public string Address { get; set; }

        public string UserPhotolocalfilepath { get; set; }

        public string UserPhotoLargefilepath { get; set; }

        /// <summary>
        /// PreferredLanguage is an integer id, and its name is copied into PreferredLanguageName.
        /// </summary>
        public int PreferredLanguage { get; set; }
        
        public string PreferredLanguageName { get; set; }

        public int CountryID { get; set; }

        public string RegisterNumber { get; set; }

        public int ContactTypeId { get; set; }

        public string Locality { get; set; }

        public string RoleName { get; set; }

        /// <summary>
        /// CountryCode and MobileNumber are kept separately from contactnumber above.
        /// </summary>
        public string CountryCode { get; set; }

        public string MobileNumber { get; set; }
    }
}
