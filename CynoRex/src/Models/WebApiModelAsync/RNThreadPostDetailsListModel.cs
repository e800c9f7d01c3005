/*
 * Plain auto-property classes for posts in a thread and their text, photo, audio and video
 * content. They also hold report and prescription rows and a container listing each kind beside a
 * success flag and object-typed messages. Content rows connect to posts and threads only through
 * integer PostId/PostID and ThreadID values. Nothing here checks those links, computes a value or
 * initialises a collection.
 */
using System;
using System.Collections.Generic;
namespace CynoRex.Models.WebApiModelAsync {// ObjRNPostList POCO
    public class ObjRNPostList {
        public int PostId { get; set; }
        public int ThreadID { get; set; }
        public int UserId { get; set; }
        public int ParentID { get; set; }
        /// <summary>
        /// sequenceid is a string, so sorting by it is by text. For example, "10" comes before "9".
        /// </summary>
        public String sequenceid { get; set; }
        public String Username { get; set; }
        public String Masked { get; set; }
        /// <summary>
        /// ForwardStatus is a bool here, while ObjReportNowThreadDetailsList holds it as a string.
        /// </summary>
        public bool ForwardStatus { get; set; }
        public String RefreshDateTime { get; set; }
        public bool PostRestrict { get; set; }
        public bool ThreadRestrict { get; set; }
        /// <summary>
        /// LastPostID is stored as given; this class does not derive it from PostId.
        /// </summary>
        public int LastPostID { get; set; }
        public int CreatedBy { get; set; }
        public String CreatedDate { get; set; }
        public String UserImageFileName { get; set; }
        public String UserThumbnailBytes { get; set; }
    }
    public class ObjRNTextPostedList {
        public int TextPostedId { get; set; }
        public int ThreadID { get; set; }
        public int PostId { get; set; }
        public String Text { get; set; }
        public String CreatedDate { get; set; }
        public int CreatedBy { get; set; }
        public String RefreshDateTime { get; set; }
    }
    /// <summary>
    /// Photo row. Several members are object-typed, so they accept any value and must be cast
    /// before use, while PhotoThumbnailBytes is a typed byte array.
    /// </summary>
    public class ObjRNPhotoPostedList {
        public int PhotoPostID { get; set; }
        public int PostID { get; set; }
        public int ThreadID { get; set; }
        public Object PhotoURL { get; set; }
        public Object PhotoThumbNailURL { get; set; }
        public String CreatedDate { get; set; }
        /// <summary>
        /// ContentLength is a stored int, not computed from Base64 or ByteStream, and cannot exceed
        /// int.MaxValue.
        /// </summary>
        public int ContentLength { get; set; }
        public object FileName { get; set; }
        public object ContentType { get; set; }
        public object Base64 { get; set; }
        public Object ByteStream { get; set; }
        public int CreatedBy { get; set; }
        public String RefreshDateTime { get; set; }
        public String PhotoFileName { get; set; }
        public Byte[] PhotoThumbnailBytes { get; set; }
    }
    /// <summary>
    /// Audio row. Every content field, including Base64 and ByteStream, is a string.
    /// </summary>
    public class ObjRNAudioPostedList {
        public int AudioPostID { get; set; }
        public int ThreadID { get; set; }
        public int PostID { get; set; }
        public String AudioURL { get; set; }
        public String AudioThumbnailURL { get; set; }
        public String AudioFileName { get; set; }
        public String CreatedDate { get; set; }
        public int ContentLength { get; set; }
        public String FileName { get; set; }
        public String ContentType { get; set; }
        public String Base64 { get; set; }
        public String ByteStream { get; set; }
        public int CreatedBy { get; set; }
        public String RefreshDateTime { get; set; }
    }
    /// <summary>
    /// Video row with the same member set as the audio row apart from AudioFileName. The two share
    /// no base type.
    /// </summary>
    public class ObjRNVideoPostedList {
        public int VideoPostID { get; set; }
        public int PostID { get; set; }
        public int ThreadID { get; set; }
        public String VideoURL { get; set; }
        public String VideoThumbnailURL { get; set; }
        public String CreatedDate { get; set; }
        public int ContentLength { get; set; }
        public String FileName { get; set; }
        public String ContentType { get; set; }
        public String Base64 { get; set; }
        public String ByteStream { get; set; }
        public int CreatedBy { get; set; }
        public String RefreshDateTime { get; set; }
    }
    /// <summary>
    /// Report row. Master names and user-defined names are stored side by side, with nothing here
    /// choosing which one to show.
    /// </summary>
    public class ObjMyReportList
    {
        public int TodayReportsAndPrescID { get; set; }
        public int ReportID { get; set; }
        public int PostID { get; set; }
        public int ThreadID { get; set; }
        public String LanguageType { get; set; }
        public String RefreshDateTime { get; set; }
        public int UserID { get; set; }
        public int TestID { get; set; }
        public String TestName { get; set; }
        public int ReportTypeID { get; set; }
        public String ReportTypeName { get; set; }
        public int DoctorID { get; set; }
        public String DoctorFullName { get; set; }
        public String DateOfReport { get; set; }
        public int DiagnosticCenterID { get; set; }
        public String DiagnosticCenterName { get; set; }
        public String DiagnosticMasterCenterName { get; set; }

        /// <summary>
        /// These codes are ints and read 0 when unset.
        /// </summary>
        public int TestOtherCode { get; set; }
        public int DiagnosticOtherCode { get; set; }

        public String DiagnosticUserDefinedName { get; set; }

        public String UserDefinedReportName { get; set; }
    }

    /// <summary>
    /// Prescription row. Its UserId, PostId and ThreadId members differ in casing from the PostID
    /// and ThreadID of ObjMyReportList, and C# treats them as different names.
    /// </summary>
    public class ObjMyPrescriptionsList
    {
        public int TodayReportsAndPrescID { get; set; }
        public int UserId { get; set; }
        public int PostId { get; set; }
        public int ThreadId { get; set; }
        public int DoctorID { get; set; }
        public String DateOfPrescription { get; set; }
        public String HospitalName { get; set; }
        public int UpdatedBy { get; set; }
        public String LanguageType { get; set; }
        public String RefreshDateTime { get; set; }
        public int MyMedicineId { get; set; }
        public String DoctorFullName { get; set; }
        public String PrescriptionEndDate { get; set; }
        public String ProblemDetails { get; set; }
        /// <summary>
        /// StatusID and PrescriptionStatusName are independent, so nothing keeps the number and the
        /// name in step.
        /// </summary>
        public int StatusID { get; set; }
        public String PrescriptionStatusName { get; set; }
        public String StatusDatetime { get; set; }
        /// <summary>
        /// Defaults to false, so an unset row reads as not responded.
        /// </summary>
        public bool IsPharmacyResponded { get; set; }

    }


    /// <summary>
    /// Container for post content. MRcode is a plain bool (Boolean is the same type), and every
    /// list is null until assigned.
    /// </summary>
    public class RNThreadPostDetailsListModel {
        public bool IsSuccessful { get; set; }
        public Object SuccessMessage { get; set; }
        public Boolean MRcode { get; set; }
        public Object ErrorMessage { get; set; }
        /// <summary>
        /// Thread rows are held as plain objects here rather than as a typed row class.
        /// </summary>
        public List<Object> objRNThreadDetailsList { get; set; }
        public List<ObjRNPostList> objRNPostList { get; set; }
        public List<ObjRNTextPostedList> objRNTextPostedList { get; set; }
        public List<ObjRNAudioPostedList> objRNAudioPostedList { get; set; }
        public List<ObjRNVideoPostedList> objRNVideoPostedList { get; set; }
        public List<ObjRNPhotoPostedList> objRNPhotoPostedList { get; set; }

        public List<ObjMyReportList> ObjMyReportList { get; set; }

        public List<ObjMyPrescriptionsList> ObjMyPrescriptionsList { get; set; }

    }
}
