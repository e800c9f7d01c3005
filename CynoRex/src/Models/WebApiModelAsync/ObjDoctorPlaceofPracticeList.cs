/*
 * Gives the flat shapes the web API uses for a doctor's profile: places of practice, the days and
 * hours kept at each place, specializations and qualifications. A days row points back to its
 * place through DocplaceOfPracticeId, and the other shapes point to the doctor through DoctorId or
 * DoctorID. Json.NET binds each property by name, so renaming a member such as HosptialID or
 * SpecilizationName changes the JSON key it reads.
 */
namespace CynoRex.Models.WebApiModelAsync
{
    /// <summary>
    /// A doctor's place of practice as the service sends it; stored in doctorplaceofpractice.
    /// Fromtime and Totime are 24-hour "hh:mm" text.
    /// </summary>
    public class ObjDoctorPlaceofPracticeList
    {
        public int DocplaceOfPracticeId { get; set; }
        public int DoctorId { get; set; }
        public string State { get; set; }
        public string District { get; set; }
        public string Subdivision { get; set; }
        public string CityTownVillage { get; set; }
        public string Locality { get; set; }
        public string Location { get; set; }
        public string GooglePlaceId { get; set; }
        /// <summary>
        /// These are the hours of the place as a whole, and each days row carries its own Fromtime
        /// and Totime as well.
        /// </summary>
        public string Fromtime { get; set; }
        public string Totime { get; set; }
        /// <summary>
        /// The coordinates arrive as text and must be parsed to double before
        /// DistanceAlgos.distance can use them.
        /// </summary>
        public string Latitude { get; set; }
        public string Longitude { get; set; }
        public int Createdby { get; set; }
        public int Updatedby { get; set; }
        public string LanguageType { get; set; }
        public string RefreshDateTime { get; set; }
        public string HospitalName { get; set; }
        public int HosptialID { get; set; }
        public int DocPracticeTypeId { get; set; }
        public string DocPracticeTypeName { get; set; }
        public string HospitalText { get; set; }
        public string MobileNumber { get; set; }
        public string CountryCode { get; set; }
        public int CountryID { get; set; }
        /// <summary>
        /// Each of the three record kinds has its own deletion flag under a distinct name:
        /// POPracticeIsDeleted, SpeclIsDeleted and QualIsDeleted.
        /// </summary>
        public bool POPracticeIsDeleted { get; set; }
    }

    /// <summary>
    /// One weekday at a place of practice, joined to that place by DocplaceOfPracticeId, with its
    /// own from and to times.
    /// </summary>
    public class ObjDoctorPlaceofPracticeDaysList
    {
        public int DocplaceOfPracticeDaysId { get; set; }
        public int DocplaceOfPracticeId { get; set; }
        public int DayId { get; set; }
        public string DayNames { get; set; }
        public string DaySymbol { get; set; }
        public string Fromtime { get; set; }
        public string Totime { get; set; }
    }

    /// <summary>
    /// One specialization of a doctor; PrimarySpecialization marks which row is flagged as primary.
    /// </summary>
    public class ObjDoctorSpecializationList
    {
        public int DoctorSpecializationID { get; set; }
        public int DoctorID { get; set; }
        public int SpecializationID { get; set; }
        public string SpecilizationName { get; set; }
        public string SpecializationText { get; set; }
        public bool PrimarySpecialization { get; set; }
        public int FromYear { get; set; }
        public int ToYear { get; set; }
        /// <summary>
        /// Experience is sent as a field of its own and is not computed here from FromYear and
        /// ToYear.
        /// </summary>
        public int Experience { get; set; }
        public int CreatedBy { get; set; }
        public int UpdatedBy { get; set; }
        public bool SpeclIsDeleted { get; set; }
        public string LanguageType { get; set; }
        public string RefreshDateTime { get; set; }
    }

    /// <summary>
    /// One qualification of a doctor, with the college and year as sent by the service.
    /// </summary>
    public class ObjDoctorQualificationList
    {
        public int DoctorQualificationID { get; set; }
        public int DoctorID { get; set; }
        public int QualificationID { get; set; }
        public string QualificationName { get; set; }
        public string QualificationText { get; set; }
        public string College { get; set; }
        public int Year { get; set; }
        public int UpdatedBy { get; set; }
        public bool QualIsDeleted { get; set; }
        public string RefreshDateTime { get; set; }
    }
}
