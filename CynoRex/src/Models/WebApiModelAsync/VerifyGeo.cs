/*
 * Defines records for a user's identity and location, contact numbers, postal addresses and
 * emergency contacts. Each one carries a UserID. VerifyGeo, ObjUserContactDetail and
 * ObjEmergencyContactDetail also carry a CountryID with a string CountryCode, so one country
 * appears both as an id and as a code. No class validates or links these values; unset ints read 0
 * and unset strings read null.
 */
namespace CynoRex.Models.WebApiModelAsync
{
    public class VerifyGeo
    {
        public string UserName { get; set; }
        public int UserID { get; set; }
        public string PhotoPath { get; set; }
        /// <summary>
        /// ThumbnailBytes is a byte array beside the string PhotoPath, so a user record can carry
        /// image data inline as well as a path.
        /// </summary>
        public byte[] ThumbnailBytes { get; set; }
        public int UserTypeID { get; set; }
        public string FirstName { get; set; }
        public string Middlename { get; set; }
        public string LastName { get; set; }
        public string MobileNumber { get; set; }
        /// <summary>
        /// Geo and Locality are plain strings, with no parsing or structure applied here.
        /// </summary>
        public string Geo { get; set; }
        public string Refreshdatetime { get; set; }
        public int CountryCodeID { get; set; }
        public string CountryCode { get; set; }
        public string Locality { get; set; }
        public int CountryID { get; set; }
    }
    public class ObjUserContactDetail
    {
        public int UserID { get; set; }
        public int UserContactTypeID { get; set; }
        public string ContactNumber { get; set; }
        public int UserContactDetailsID { get; set; }
        public string UserContactTypeName { get; set; }
        public int ContactPreferenceId { get; set; }
        public string ContactPreferenceName { get; set; }
        public int CreatedBy { get; set; }
        public int UpdatedBy { get; set; }
        public string RefreshDateTime { get; set; }
        /// <summary>
        /// RegisteredNo is a bool on each contact number, and nothing here limits how many numbers
        /// in a list have it set.
        /// </summary>
        public bool RegisteredNo { get; set; }
        public int CountryID { get; set; }
        public string CountryName { get; set; }
        public string CountryCode { get; set; }
    }
    public class ObjPostalAddressDetail
    {
        /// <summary>
        /// useraddressid is all lower case, unlike the other id properties, and code must use that
        /// exact spelling.
        /// </summary>
        public int useraddressid { get; set; }
        public int UserID { get; set; }
        public int AddressType { get; set; }
        public string AddressTypeName { get; set; }
        public string AddressText { get; set; }
        /// <summary>
        /// AddressText and FullAddress are separate strings, and nothing here keeps them in
        /// agreement.
        /// </summary>
        public string FullAddress { get; set; }
        public string GooglePlaceID { get; set; }
        public int CreatedBy { get; set; }
        public int UpdatedBy { get; set; }
        public string RefreshDateTime { get; set; }
    }
    public class ObjEmergencyContactDetail
    {
        public int EmergencyContactId { get; set; }
        public int UserID { get; set; }
        public string ContactName { get; set; }
        public int RelationID { get; set; }
        public string ContactNumber { get; set; }
        public string RelationTypeName { get; set; }
        /// <summary>
        /// RelationName is typed object while RelationTypeName is a string, so reading RelationName
        /// as text needs a cast or ToString.
        /// </summary>
        public object RelationName { get; set; }
        public string RefreshDateTime { get; set; }
        public string CountryCode { get; set; }
        public  int CountryID { get; set; }



    }
}
