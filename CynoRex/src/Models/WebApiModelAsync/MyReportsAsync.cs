/*
 * Models a user's medical reports: report rows, their photos, the user's own doctors,
 * doctor-filtered search rows, and small update and delete markers, all gathered in the
 * MyReportsAsync envelope. The classes hold settable properties only, so nothing here enforces
 * links such as a photo's ReportId matching a report. Members with the same name are typed
 * differently across classes, for example ReportImagethumbnail as byte[], object and string, so
 * copying data between classes needs explicit conversion. The envelope's messages are object,
 * unlike the string messages in MedicineDeliveryModel and PharmacyModel.
 */
using System.Collections.Generic;

namespace CynoRex.Models.WebApiModelAsync
{
   /// <summary>
   /// One report entry: its owner, doctor, test, report type and diagnostic centre, its date as a
   /// string, and the IsDeleted and IsUpdated flags.
   /// </summary>
   public class ObjMyReportsList
    {

        /// <summary>
        /// UserId is a string while CreatedBy and UpdatedBy are ints, so comparing the owner with
        /// the creator needs a conversion.
        /// </summary>
        public string UserId { get; set; }
        /// <summary>
        /// ReportIds, LanguageType and the two nested photo and doctor members are object, so they
        /// take any value and need a cast or type check when read.
        /// </summary>
        public object ReportIds { get; set; }
        public int DoctorId { get; set; }
        public string DoctorFullName { get; set; }
        public int ReportId { get; set; }
        public int TestId { get; set; }
        public int ReportTypeId { get; set; }
        public string DateOfReport { get; set; }
        public int DiagnosticCenterId { get; set; }
        public string DiagnosticCenterName { get; set; }
        public string TestName { get; set; }
        public string ReportTypeName { get; set; }
        public int CreatedBy { get; set; }
        public int UpdatedBy { get; set; }
        public object LanguageType { get; set; }
        public string RefreshDateTime { get; set; }
        public string DiagnosticMasterCentreName { get; set; }
        public string DiagnosticUserDefinedName { get; set; }
        public string UserDefinedReportName { get; set; }
        public object ObjMyReportPhotosList { get; set; }
        public object ObjUserDoctorList { get; set; }
        public int CountryID { get; set; }
        public string CountryName { get; set; }
        public string CountryCode { get; set; }
        public string ReportStatus { get; set; }
        /// <summary>
        /// IsDeleted and IsUpdated are separate bools, so both can be true at once; nothing here
        /// gives either one precedence.
        /// </summary>
        public bool IsDeleted { get; set; }
        public bool IsUpdated { get; set; }

    }
    /// <summary>
    /// A photo attached to a report through ReportId. It can carry its image as raw bytes, as a
    /// Stream or as an object-typed base64 value, along with two local file paths.
    /// </summary>
    public class ObjMyReportPhotosList
    {

        public int ReportPhotoId { get; set; }
        public int ReportId { get; set; }
        public string UserId { get; set; }
        public string Reportimagename { get; set; }
        public byte[] ReportImagethumbnail { get; set; }
        public object LanguageType { get; set; }
        public string RefreshDateTime { get; set; }
        public int CreatedBy { get; set; }
        public int UpdatedBy { get; set; }
        public object FileName { get; set; }
        /// <summary>
        /// ContentLength is not tied to the length of ByteStream by anything in this class, so the
        /// caller must keep the two consistent.
        /// </summary>
        public int ContentLength { get; set; }
        public byte[] ByteStream { get; set; }
        /// <summary>
        /// objStream is a System.IO.Stream, which is IDisposable, so whoever opens it must close
        /// it; storing it in this model does not release it.
        /// </summary>
        public System.IO.Stream objStream { get; set; }
        public object base64 { get; set; }
        /// <summary>
        /// TypeOfImage is a bool, so it can tell apart only two kinds of image.
        /// </summary>
        public bool TypeOfImage { get; set; }
        public string Caption { get; set; }
        public string ReportPhotoLocalPath { get; set; }
        public string RepoPhotoLargeLocalPath { get; set; }
        public bool IsDeleted { get; set; }

    }
    /// <summary>
    /// A doctor entered by the user, keyed by UserDoctorID and linked to a user by the int UserID.
    /// </summary>
    public class UserDoctor
    {

        public int UserDoctorID { get; set; }
        public int UserID { get; set; }
        public string UserDoctorName { get; set; }
        public int UserDoctorSpecializationID { get; set; }
        public string UserDoctorPhoneNumber { get; set; }
        public string HospitalOrClinic { get; set; }
        public int CreatedBy { get; set; }
        public int UpdatedBy { get; set; }
    }
    /// <summary>
    /// One row of doctor-filtered report search results. ToDate and FromDate are object, so the
    /// range bounds can be of any type, and nothing here compares them.
    /// </summary>
    public class ObjSearchDoctorMyReportList
    {

        public object ToDate { get; set; }
        public object FromDate { get; set; }
        public string UserId { get; set; }
        public int DoctorId { get; set; }
        public string DoctorFullName { get; set; }
        public int ReportId { get; set; }
        public int TestId { get; set; }
        public int ReportTypeId { get; set; }
        public string DateOfReport { get; set; }
        public int DiagnosticCenterId { get; set; }
        public string DiagnosticCenterName { get; set; }
        public string TestName { get; set; }
        public string ReportTypeName { get; set; }
        /// <summary>
        /// ReportTestOtherCode and DiagnosticOtherCode are flags that sit next to the matching
        /// user-defined name strings; no code here links each flag to its name field.
        /// </summary>
        public bool ReportTestOtherCode { get; set; }
        public string ReportTestUserDefinedName { get; set; }

        public bool DiagnosticOtherCode { get; set; }
        public string DiagnosticUserDefinedName { get; set; }
        public int CreatedBy { get; set; }
        public int UpdatedBy { get; set; }
        public object LanguageType { get; set; }
        public string RefreshDateTime { get; set; }

        public string DiagnosticMasterCentreName { get; set; }

        public string Reportimagename { get; set; }
        public byte[] ReportImagethumbnail { get; set; }
        /// <summary>
        /// checkbox is lowercase and must be used exactly as written; like every bool in these
        /// classes, it defaults to false.
        /// </summary>
        public bool checkbox { get; set; }
        public string ReportStatus { get; set; }
        public string Status { get; set; }
        public bool IsDeleted { get; set; }

        public bool IsUpdated { get; set; }

    }
    /// <summary>
    /// Same members as ObjSearchDoctorMyReportList, except that Reportimagename and
    /// ReportImagethumbnail are object instead of string and byte[].
    /// </summary>
    public class ObjSearchUserDoctorMyReportList
    {

        public object ToDate { get; set; }
        public object FromDate { get; set; }
        public string UserId { get; set; }
        public int DoctorId { get; set; }
        public string DoctorFullName { get; set; }
        public int ReportId { get; set; }
        public int TestId { get; set; }
        public int ReportTypeId { get; set; }
        public string DateOfReport { get; set; }
        public int DiagnosticCenterId { get; set; }
        public string DiagnosticCenterName { get; set; }
        public string TestName { get; set; }
        public string ReportTypeName { get; set; }
        public bool ReportTestOtherCode { get; set; }
        public string ReportTestUserDefinedName { get; set; }

        public bool DiagnosticOtherCode { get; set; }
        public string DiagnosticUserDefinedName { get; set; }
        public int CreatedBy { get; set; }
        public int UpdatedBy { get; set; }
        public object LanguageType { get; set; }
        public string RefreshDateTime { get; set; }

        public string DiagnosticMasterCentreName { get; set; }

        public object Reportimagename { get; set; }
        public object ReportImagethumbnail { get; set; }
        public bool checkbox { get; set; }
        public string ReportStatus { get; set; }
        public string Status { get; set; }
        public bool IsDeleted { get; set; }
        public bool IsUpdated { get; set; }

    }

    /// <summary>
    /// ObjMyReportUpdateList and ObjMyReportDeleteList have the same three members, so only the
    /// type name tells them apart.
    /// </summary>
    public class ObjMyReportUpdateList
    {

        public int ReportId { get; set; }
        public bool IsDeleted { get; set; }
        public bool IsUpdated { get; set; }
    }
    public class ObjMyReportDeleteList
    {

        public int ReportId { get; set; }
        public bool IsDeleted { get; set; }
        public bool IsUpdated { get; set; }
    }
    /// <summary>
    /// A variant of the report photo in which ReportImagethumbnail is a string, ByteStream and
    /// objStream are object, and the local path fields are absent.
    /// </summary>
    public class ObjPatientReportPhotosList
    {

        public int ReportPhotoId { get; set; }
        public int ReportId { get; set; }
        public string UserId { get; set; }
        public string Reportimagename { get; set; }
        public string ReportImagethumbnail { get; set; }
        public string RefreshDateTime { get; set; }
        public int CreatedBy { get; set; }
        public int UpdatedBy { get; set; }
        public object FileName { get; set; }
        public int ContentLength { get; set; }
        public object ByteStream { get; set; }
        public object objStream { get; set; }
        public object base64 { get; set; }
        public bool TypeOfImage { get; set; }
        public string Caption { get; set; }
        public bool IsDeleted { get; set; }
    }
    /// <summary>
    /// Marks one photo, by ReportPhotoId, with an IsDeleted flag.
    /// </summary>
    public class ObjReportPhotoDeleteList
    {

        public int ReportPhotoId { get; set; }
        public bool IsDeleted { get; set; }
    }
    /// <summary>
    /// Envelope for report operations. SuccessMessage and ErrorMessage are object, so string
    /// methods on them need a cast first.
    /// </summary>
    public class MyReportsAsync
    {
        public bool IsSuccessful { get; set; }
        public object SuccessMessage { get; set; }
        public object ErrorMessage { get; set; }
        /// <summary>
        /// The first five lists are List&lt;T&gt; and the last four are IList&lt;T&gt;; all are
        /// null until assigned, so check before iterating.
        /// </summary>
        public List<ObjMyReportsList> ObjMyReportsList { get; set; }
        public List<ObjMyReportPhotosList> ObjMyReportPhotosList { get; set; }
        public List<UserDoctor> ObjUserDoctorList { get; set; }
        public List<ObjSearchDoctorMyReportList> ObjSearchDoctorMyReportList { get; set; }
        public List<ObjSearchUserDoctorMyReportList> ObjSearchUserDoctorMyReportList { get; set; }

        /// <summary>
        /// ObjMyReportBasedOnReportIDList holds object items, so each element must be cast before
        /// its members can be read.
        /// </summary>
        public List<object> ObjMyReportBasedOnReportIDList { get; set; }

        public IList<ObjMyReportUpdateList> ObjMyReportUpdateList { get; set; }
        public IList<ObjMyReportDeleteList> ObjMyReportDeleteList { get; set; }
        public IList<ObjPatientReportPhotosList> ObjPatientReportPhotosList { get; set; }
        public IList<ObjReportPhotoDeleteList> objReportPhotoDeleteList { get; set; }



    }
}
