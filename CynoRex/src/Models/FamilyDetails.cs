/*
 * Mutable property bag with no behavior, combining a person's title, names, gender and birth data,
 * the state, district, mandal and town or village hierarchy as id and name pairs, account and
 * contact fields, photo and image urls, place and address data, and result strings such as
 * ErrorMessage, SuccessMessage, Flag and Status. Each value is independent: nothing here derives
 * one field from another or checks that paired ids and names agree.
 */
namespace CynoRex.Models
{
    public class FamilyDetails
    {
        public int TitleID { get; set; }
        public int SubscriptionTypeID { get; set; }
        public int UserTypeID { get; set; }
        public int StateID { get; set; }
        public int DistrictID { get; set; }
        public int MandalID { get; set; }
        public int Town_VillageID { get; set; }
        public int UserID { get; set; }
        public int AddressTypeID { get; set; }
        /// <summary>
        /// Age and DateofBirth are both plain strings; age is not computed from the birth date
        /// here, so each must be filled separately.
        /// </summary>
        public string Age { get; set; }
        public int Emergencyid { get; set; }
        public int RelationTypeid { get; set; }
        public int usercontactdetailsid { get; set; }

        public string TitleName { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public int GenderId { get; set; }
        public string GenderName { get; set; }
        public string DateofBirth { get; set; }
        public string SubscriptionTypeName { get; set; }
        public string UserTypeName { get; set; }
        public string UserName { get; set; }
        public string StateName { get; set; }
        public string DistrictName { get; set; }
        public string MandalName { get; set; }
        public string Town_VillageName { get; set; }
        public string EmailID { get; set; }
        public string PhotoPath { get; set; }
        public string ErrorMessage { get; set; }
        public string SuccessMessage { get; set; }
        public string Flag { get; set; }
        public string CreatedDate { get; set; }
        public string LastupDated { get; set; }
        public string IsEmergency { get; set; }
        public string RelationTypename { get; set; }
        public string GooglePlace { get; set; }
        public int LanguageID { get; set; }
        public string ImageUrl { get; set; }
        public string ThumbnailImageUrl { get; set; }
        public string UploadStatus { get; set; }
        public string Status { get; set; }

        public string DeleteStatus { get; set; }
        public string ContactNumber { get; set; }
        /// <summary>
        /// password and ConfirmPassword are plain strings and are not compared by this class.
        /// </summary>
        public string password { get; set; }

        public string ConfirmPassword { get; set; }

        public int CreatedBy { get; set; }
        public string Location { get; set; }

        public string PlaceID { get; set; }

        /// <summary>
        /// Lattitude is text while Longitude and PostalCode are integers, so each needs its own
        /// conversion when filled from place data.
        /// </summary>
        public string Lattitude { get; set; }

        public int Longitude { get; set; }

        public int PostalCode { get; set; }

        public string Locality { get; set; }

        /// <summary>
        /// registernumber is an int and starts at 0 until set.
        /// </summary>
        public int registernumber { get; set; }
        public string Address { get; set; }

        public int CountryId { get; set; }
    }
}
