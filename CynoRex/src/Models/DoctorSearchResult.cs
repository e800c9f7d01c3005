/*
 * Plain property bag describing one doctor in search results, with no behavior. It holds long ids
 * for title, gender and specialization, each beside its display name, plus contact, login, media
 * paths, hospital and experience fields.
 */
namespace CynoRex.Models
{
    ///<summary>
    ///Class to have Properties of Doctor
    /// </summary>
    public class DoctorSearchResult
    {
        public long DoctorID { get; set; }
        public long TitleID { get; set; }
        public string TitleName { get; set; }
        public string DoctorFirstName { get; set; }
        public string DoctorMiddleName { get; set; }
        public string DoctorLastName { get; set; }
        public long GenderID { get; set; }
        public string GenderName { get; set; }
        public string EmailID { get; set; }
        public string DoctorUserName { get; set; }
        public string DoctorLoginPassword { get; set; }
        /// <summary>
        /// Fee, rating, years, experience and the refresh stamp are held as text, so no numeric or
        /// date parsing happens here; callers convert as needed.
        /// </summary>
        public string ConsultancyFee { get; set; }
        public string PhotoPath { get; set; }
        public string ThumbnailPath { get; set; }
        public string DoctorDetails { get; set; }
        public string Rating { get; set; }
        public string GoogleLocationID { get; set; }
        public string RefreshDateTime { get; set; }
        public long SpecializationID { get; set; }
        public string SpecilizationName { get; set; }
        public string MobileNumber { get; set; }
        /// <summary>
        /// HospitalID is a string, unlike the long ids above.
        /// </summary>
        public string HospitalID { get; set; }
        public string FromYear { get; set; }
        public string ToYear { get; set; }
        public string Experience { get; set; }
        public string HospitalName { get; set; }
        public string Privacy { get; set; }
        public bool checkbox { get; set; }
        public string isHsContainsDoctor { get; set; }
    }
}
