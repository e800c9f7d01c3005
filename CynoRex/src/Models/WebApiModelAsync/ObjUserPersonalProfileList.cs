/*
 * Holds the user's profile exactly as the web API returns it: name, contact and address, sign-in
 * fields, subscription, language and image data, all as flat properties.
 */
namespace CynoRex.Models.WebApiModelAsync
{
    /// <summary>
    /// The user's profile as the service sends it; stored in the userpersonaldetails table.
    /// </summary>
    public class ObjUserPersonalProfileList
    {
        public int UserID { get; set; }
        public int TitleId { get; set; }
        public string TitleName { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        /// <summary>
        /// Gender is a numeric id with its text in GenderName, and title, user type, subscription
        /// and preferred language use the same id-plus-name pairing.
        /// </summary>
        public int Gender { get; set; }
        public string GenderName { get; set; }
        /// <summary>
        /// Age and DateofBirth arrive as separate fields, and nothing here keeps them consistent.
        /// </summary>
        public int Age { get; set; }
        public string DateofBirth { get; set; }
        public string Address { get; set; }
        public int UserContactDetailsID { get; set; }
        public string Phone { get; set; }
        public string StateName { get; set; }
        public string DistrictName { get; set; }
        public string SubDivisionName { get; set; }
        public string Town_villageName { get; set; }
        public string PhotoPath { get; set; }
        public string UserSharingPIN { get; set; }
        public string EmailID { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public int UserTypeId { get; set; }
        public string UserType { get; set; }
        public string UserTypeName { get; set; }
        public int SubscriptionTypeId { get; set; }
        public string SubscriptionTypeName { get; set; }
        public string Location { get; set; }
        public string PlaceID { get; set; }
        /// <summary>
        /// The coordinates are text, so they must be parsed to double before DistanceAlgos.distance
        /// can use them.
        /// </summary>
        public string Lattitude { get; set; }
        public string Longitude { get; set; }
        public string PostalCode { get; set; }
        /// <summary>
        /// ProfilePercentage is text, not a number, so it must be parsed before any arithmetic.
        /// </summary>
        public string ProfilePercentage { get; set; }
        public int CreatedBy { get; set; }
        public int UpdatedBy { get; set; }
        public string RefreshDateTime { get; set; }
        public int PreferredLanguage { get; set; }
        public string PreferredLanguageName { get; set; }
        public string LargeImgBlobFileName { get; set; }
        public int TypeOfImage { get; set; }
        public int CountryID { get; set; }
        public int ContactTypeId { get; set; }
        public string CountryCode { get; set; }
        public string RoleName { get; set; }
        public string RegisterNumber { get; set; }
        public string Locality { get; set; }
        /// <summary>
        /// This is raw bytes, unlike the Base64 text of ObjSearchDoctorsList.ThumbnailBytes, and
        /// Json.NET fills a byte[] by decoding Base64 from the JSON.
        /// </summary>
        public byte[] ThumbnailBytes { get; set; }
    }
}
