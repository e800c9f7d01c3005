/*
 * Plain data shapes for a medicine-prescription payload. RxandSosPrescforMed is the envelope: a
 * success flag, messages, and typed lists of prescriptions, medicine lines, timings, attachments
 * and delete/update change entries. No class here has a [PrimaryKey], and several have object or
 * IList members, which sqlite-net has no column type for. Records relate only through shared id
 * values such as MyMedicineId, MyRxRegularId and MyRxTimingsId, and nothing here enforces those
 * links. Every list and object member starts as null until something assigns it, so reading one
 * unassigned gives null rather than an empty collection.
 */
using System.Collections.Generic;
using SQLite;

namespace CynoRex.Services.DataBase.Tables
{
    /// <summary>
    /// One prescription header: prescriber, dates, problem, status, and three object-typed slots
    /// for attachments, medicine lines and doctors. Those slots hold whatever runtime type was
    /// assigned, so readers must inspect or cast them; no element type is declared.
    /// </summary>
    public class ObjMyMedicinePrescriptionListMed
    {
        public int UserId { get; set; }
        public int DoctorID { get; set; }
        /// <summary>
        /// Dates and times in this file are strings. Their format comes from whoever fills them,
        /// and sorting them orders text, not time.
        /// </summary>
        public string DateOfPrescription { get; set; }
        public string HospitalName { get; set; }
        public int UpdatedBy { get; set; }
        /// <summary>
        /// LanguageType is object here but string in ObjMyRxRegularRxSosListforMed and
        /// ObjMyPrescriptionAttachmentsList, so copying from this class into those needs a cast.
        /// </summary>
        public object LanguageType { get; set; }
        public string RefreshDateTime { get; set; }
        public int MyMedicineId { get; set; }
        public string DoctorFullName { get; set; }
        public string PrescriptionEndDate { get; set; }
        public string ProblemDetails { get; set; }
        public int StatusID { get; set; }
        public string PrescriptionStatusName { get; set; }
        public string StatusDatetime { get; set; }
        public object objMyPrescriptionAttachmentsList { get; set; }
        public object objMyRxRegularRxSosList { get; set; }
        public object ObjUserDoctorList { get; set; }
    }

    /// <summary>
    /// One medicine line that can describe either regular or SOS use. IsSos, MyRxRegularId and
    /// MyRxSosId are independent fields, and nothing in the class keeps them consistent with each
    /// other.
    /// </summary>
    public class ObjMyRxRegularRxSosListforMed
    {
        public int MyMedicineId { get; set; }
        public int UserId { get; set; }
        public string ModeOfType { get; set; }
        public int RxTypeId { get; set; }
        public int MedicineProductId { get; set; }
        public string MedicineName { get; set; }
        public string PowerValue { get; set; }
        /// <summary>
        /// Unit ids sit beside their display names, for example PowerUomId with PowerUomName. Both
        /// are stored, so changing one leaves the other as it was.
        /// </summary>
        public int PowerUomId { get; set; }
        public string PowerUomName { get; set; }
        public string Dosage { get; set; }
        public int DosageuomId { get; set; }
        public string Duration { get; set; }
        public string DurationUomName { get; set; }
        public int DurationUomId { get; set; }
        public int MedicineFrequencyId { get; set; }
        public string MedicineFrequencyName { get; set; }
        public int CreatedBy { get; set; }
        public int UpdatedBy { get; set; }
        public string LanguageType { get; set; }
        public string RefreshDateTime { get; set; }
        public string RxTypeName { get; set; }
        public string RxTypeSymbol { get; set; }
        public string DosageUOMname { get; set; }
        public string MedicineStartDate { get; set; }
        public bool IsSos { get; set; }
        public int MyRxRegularId { get; set; }
        public int MyRxSosId { get; set; }
        public string SosText { get; set; }
        public int StatusID { get; set; }
        public string MedicineStatusname { get; set; }
        public string StatusDateTime { get; set; }
        public string MedicineImageName { get; set; }
        /// <summary>
        /// The medicine image can be carried three ways: raw bytes here, a string in
        /// MedicinePhotoThumbnailBytes, or an object in MedicineImageBytes. Setting one does not
        /// fill the others.
        /// </summary>
        public byte[] ByteStream { get; set; }
        public string MedicinePhotoThumbnailBytes { get; set; }
        public int ReasonID { get; set; }
        public string ReasonName { get; set; }
        public object objMyRxTimingsList { get; set; }
        public object objMyRxRegularRxSosList { get; set; }
        public int EntityTypeID { get; set; }
        /// <summary>
        /// IsCustom is an int rather than a bool, so values other than 0 and 1 are representable.
        /// </summary>
        public int IsCustom { get; set; }
        public object TimingsName { get; set; }
        public object MedicineImageBytes { get; set; }
        public int ScheduleId { get; set; }
        /// <summary>
        /// Two separate deleted/updated flag pairs, Pre* and MyRx*, which are set and read
        /// independently.
        /// </summary>
        public bool PreIsDeleted { get; set; }
        public bool PreIsUpdated { get; set; }
        public bool MyRxIsDeleted { get; set; }
        public bool MyRxIsUpdated { get; set; }
        public string MedicineEndDate { get; set; }

    }

    /// <summary>
    /// Has exactly the same members as ObjRxRegSosTimingUpdateList; only the type name tells a
    /// delete entry from an update entry. MedicineStatusname and ReasonName are object here, unlike
    /// the string versions in the ObjRxRegularSos*List pair.
    /// </summary>
    public class ObjRxRegSosTimingDeleteList
    {
        public int MyRxRegularId { get; set; }
        public bool MyRxIsDeleted { get; set; }
        public bool MyRxIsUpdated { get; set; }
        public int MyMedicineId { get; set; }
        public int MyRxSosId { get; set; }
        public int UserId { get; set; }
        public int MyRxTimingsId { get; set; }
        public int StatusID { get; set; }
        public object MedicineStatusname { get; set; }
        public int ReasonID { get; set; }
        public object ReasonName { get; set; }

    }

    public class ObjRxRegSosTimingUpdateList
    {
        public int MyRxRegularId { get; set; }
        public bool MyRxIsDeleted { get; set; }
        public bool MyRxIsUpdated { get; set; }
        public int MyMedicineId { get; set; }
        public int MyRxSosId { get; set; }
        public int UserId { get; set; }
        public int MyRxTimingsId { get; set; }
        public int StatusID { get; set; }
        public object MedicineStatusname { get; set; }
        public int ReasonID { get; set; }
        public object ReasonName { get; set; }

    }

    /// <summary>
    /// Same members as the two RegSosTiming lists, except that MedicineStatusname and ReasonName
    /// are typed string, so they can be read as text without a cast.
    /// </summary>
    public class ObjRxRegularSosDeleteList
    {
        public int MyRxRegularId { get; set; }
        public bool MyRxIsDeleted { get; set; }
        public bool MyRxIsUpdated { get; set; }
        public int MyMedicineId { get; set; }
        public int MyRxSosId { get; set; }
        public int UserId { get; set; }
        public int MyRxTimingsId { get; set; }
        public int StatusID { get; set; }
        public string MedicineStatusname { get; set; }
        public int ReasonID { get; set; }
        public string ReasonName { get; set; }

    }

    public class ObjRxRegularSosUpdateList
    {
        public int MyRxRegularId { get; set; }
        public bool MyRxIsDeleted { get; set; }
        public bool MyRxIsUpdated { get; set; }
        public int MyMedicineId { get; set; }
        public int MyRxSosId { get; set; }
        public int UserId { get; set; }
        public int MyRxTimingsId { get; set; }
        public int StatusID { get; set; }
        public string MedicineStatusname { get; set; }
        public int ReasonID { get; set; }
        public string ReasonName { get; set; }

    }

    /// <summary>
    /// A timing for a regular medicine line. It is linked to the line and the prescription only by
    /// the MyRxRegularId and MyMedicineId values, and RxTime keeps the time as text.
    /// </summary>
    public class ObjMyRxTimingsList
    {
        public string RxTime { get; set; }
        public int MyRxTimingsId { get; set; }
        public int RxTimingId { get; set; }
        public string RxTimingName { get; set; }
        public int MyRxRegularId { get; set; }
        public int MyMedicineId { get; set; }
        public int UserId { get; set; }
        public int CreatedBy { get; set; }
        public int UpdatedBy { get; set; }
        public string RefreshDateTime { get; set; }
        public string Timings { get; set; }
        public int ScheduleId { get; set; }

    }

    public class ObjMyPrescriptionAttachmentsList
    {
        public int PrescriptionAttachmentID { get; set; }
        public int MyMedicineID { get; set; }
        public int UserId { get; set; }
        /// <summary>
        /// ByteStream is a string here, whereas ObjMyRxRegularRxSosListforMed declares its
        /// ByteStream as byte[]; the two cannot be assigned to each other directly.
        /// </summary>
        public string ByteStream { get; set; }
        public string PrescriptionThumbNailBytes { get; set; }
        public string PrescriptionImagename { get; set; }
        public int CreatedBy { get; set; }
        public int UpdatedBy { get; set; }
        public string LanguageType { get; set; }
        public string RefreshDateTime { get; set; }
        public bool Flag { get; set; }
        public string Caption { get; set; }

    }

    /// <summary>
    /// Response envelope. IsSuccessful is the only typed status and reads false until set.
    /// ErrorMessage and SuccessMessage are object, so their content type is whatever was assigned.
    /// </summary>
    public class RxandSosPrescforMed
    {
        public bool IsSuccessful { get; set; }
        public object ErrorMessage { get; set; }
        public object SuccessMessage { get; set; }
        public IList<ObjMyMedicinePrescriptionListMed> ObjMyMedicinePrescriptionList { get; set; }
        /// <summary>
        /// ObjMyRxRegularList is a single object, not an IList like its neighbours, so it cannot be
        /// enumerated without first casting it.
        /// </summary>
        public object ObjMyRxRegularList { get; set; }
        public IList<ObjMyRxTimingsList> ObjMyRxTimingsList { get; set; }
        public IList<object> objMyRxSosList { get; set; }
        public IList<object> objmedicineschedulelist { get; set; }
        public IList<object> objReferenceTimingsList { get; set; }
        public IList<ObjMyRxRegularRxSosListforMed> ObjMyRxRegularRxSosList { get; set; }
        public IList<ObjMyPrescriptionAttachmentsList> ObjMyPrescriptionAttachmentsList { get; set; }
        public IList<object> objRemovePrescriptionList { get; set; }
        /// <summary>
        /// Four typed change lists let one payload carry deletions and updates for medicine lines
        /// and for their timings alongside the current data.
        /// </summary>
        public IList<ObjRxRegularSosDeleteList> objRxRegularSosDeleteList { get; set; }
        public IList<ObjRxRegularSosUpdateList> objRxRegularSosUpdateList { get; set; }
        public IList<ObjRxRegSosTimingDeleteList> objRxRegSosTimingDeleteList { get; set; }
        public IList<ObjRxRegSosTimingUpdateList> objRxRegSosTimingUpdateList { get; set; }
    }

}
