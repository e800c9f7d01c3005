/*
 * Holds a user's medicine prescriptions, their attachments, timing settings and medicine rows,
 * with GetMyMedicinesPrescriptionListModel as the envelope that carries all of them together.
 * Prescriptions and attachments are linked through MyMedicineId or MyMedicineID values. Several
 * small classes carry only an id, deleted or updated flags and a status. No class holds logic, so
 * keeping ids consistent across the lists is left to the code that fills them.
 */
using System.Collections.Generic;


namespace CynoRex.Models.WebApiModelAsync
{
    public class ObjMyMedicinePrescriptionList
    {
        public int UserId { get; set; }
        public int DoctorID { get; set; }
        public string DateOfPrescription { get; set; }
        public string HospitalName { get; set; }
        public int UpdatedBy { get; set; }
        public string LanguageType { get; set; }
        public string RefreshDateTime { get; set; }
        public int MyMedicineId { get; set; }
        public string DoctorFullName { get; set; }
        public string PrescriptionEndDate { get; set; }
        public string ProblemDetails { get; set; }
        public bool IsPharmacyResponded { get; set; }
        public int StatusID { get; set; }
        public string PrescriptionStatusName { get; set; }
        public string StatusDatetime { get; set; }
        /// <summary>
        /// These three members are typed object even though typed row classes such as
        /// ObjMyRxRegularRxSosList exist in this file, so consumers get no compile-time element
        /// type and must cast.
        /// </summary>
        public object objMyPrescriptionAttachmentsList { get; set; }
        public object objMyRxRegularRxSosList { get; set; }
        public object ObjUserDoctorList { get; set; }
        public string Caption { get; set; }
        public int CountryID { get; set; }
        public string CountryName { get; set; }
        public string CountryCode { get; set; }
        public string DiscontinuedReason { get; set; }
        public string LastOrderedDate { get; set; }
        /// <summary>
        /// PreIsDeleted and PreIsUpdated both default to false, so a row that never sets them reads
        /// as neither deleted nor updated.
        /// </summary>
        public bool PreIsDeleted { get; set; }
        public bool PreIsUpdated { get; set; }
    }

    public class ObjMyPrescriptionAttachmentsListPres
    {
        public int PrescriptionAttachmentID { get; set; }
        public int MyMedicineID { get; set; }
        public int UserId { get; set; }
        /// <summary>
        /// ByteStream is a string here, object in ObjMyPrescAttachmentsList and byte[] in
        /// ObjMyRxRegularRxSosList, so image data moved between these classes needs conversion.
        /// </summary>
        public string ByteStream { get; set; }
        public string PrescriptionThumbNailBytes { get; set; }
        public string PrescriptionImagename { get; set; }
        public int CreatedBy { get; set; }
        public int UpdatedBy { get; set; }
        public string LanguageType { get; set; }
        public string RefreshDateTime { get; set; }

        public string Caption { get; set; }
        public bool Flag { get; set; }
        public bool PreIsDeleted { get; set; }
    }

    /// <summary>
    /// ObjMyPrescriptionUpdateList and ObjMyPrescriptionDeleteList declare identical members but
    /// are separate types, so an instance of one cannot be added to a list of the other.
    /// </summary>
    public class ObjMyPrescriptionUpdateList
    {
        public int MyMedicineId { get; set; }
        public bool PreIsDeleted { get; set; }
        public bool PreIsUpdated { get; set; }
        public int StatusID { get; set; }
        public string PrescriptionStatusName { get; set; }
    }

    public class ObjMyPrescriptionDeleteList
    {
        public int MyMedicineId { get; set; }
        public bool PreIsDeleted { get; set; }
        public bool PreIsUpdated { get; set; }
        public int StatusID { get; set; }
        public string PrescriptionStatusName { get; set; }
    }

    /// <summary>
    /// Links to its prescription through PrescriptionID, while ObjMyPrescriptionAttachmentsListPres
    /// has MyMedicineID instead. Code that joins attachments to prescription rows has to pick the
    /// right key for each class.
    /// </summary>
    public class ObjMyPrescAttachmentsList
    {
        public int PrescriptionAttachmentID { get; set; }
        public int PrescriptionID { get; set; }
        public int UserId { get; set; }
        public int CreatedBy { get; set; }
        public int UpdatedBy { get; set; }
        public string LanguageType { get; set; }
        public string RefreshDateTime { get; set; }
        public bool Flag { get; set; }
        public string PrescriptionImagename { get; set; }
        public object ByteStream { get; set; }
        public string PrescriptionThumbNailBytes { get; set; }
        public bool PreIsDeleted { get; set; }
    }

    /// <summary>
    /// Identical in shape to ObjPreAttachmentDeleteList below. The envelope holds one list of each,
    /// so a reader that checks attachment deletes has to look at both.
    /// </summary>
    public class ObjMyPreAttachmentDeleteList
    {
        public int UploadPrescriptionAttachmentId { get; set; }
        public int MyMedicineId { get; set; }
        public bool PreAttachmentIsDeleted { get; set; }
    }

    public class ObjPreAttachmentDeleteList
    {
        public int UploadPrescriptionAttachmentId { get; set; }
        public int MyMedicineId { get; set; }
        public bool PreAttachmentIsDeleted { get; set; }
    }

    public class ObjUserRxTimingsList
    {
        public int UserRxTimingsID { get; set; }
        public int UserID { get; set; }
        public int RxTimingID { get; set; }
        /// <summary>
        /// UserRxTiming is a string, so any time it stores is not parsed or validated here.
        /// </summary>
        public string UserRxTiming { get; set; }
        public string UserRxTimingName { get; set; }
        public bool IsCustom { get; set; }
        public string RxTimingName { get; set; }
        public int CreatedBy { get; set; }
        public int UpdatedBy { get; set; }
        public string RefreshDateTime { get; set; }
        public string LanguageType { get; set; }
    }

    public class ObjMyRxRegularRxSosList
    {
        public int MyMedicineId { get; set; }
        public int UserId { get; set; }
        public string ModeOfType { get; set; }
        public int RxTypeId { get; set; }
        public int MedicineProductId { get; set; }
        public string MedicineName { get; set; }
        public string PowerValue { get; set; }
        public int PowerUomId { get; set; }
        public string PowerUomName { get; set; }
        public string Dosage { get; set; }
        public int DosageuomId { get; set; }
        /// <summary>
        /// Duration is a bare int count. Its unit comes separately from DurationUomId and
        /// DurationUomName, so a value of 5 only has meaning together with those fields.
        /// </summary>
        public int Duration { get; set; }
        public string DurationUomName { get; set; }
        public int DurationUomId { get; set; }
        public int MedicineFrequencyId { get; set; }
        public byte[] ByteStream { get; set; }
        public string MedicinePhotoThumbnailBytes { get; set; }
        public string MedicineImageName { get; set; }
        public int CreatedBy { get; set; }
        public int UpdatedBy { get; set; }
        public object LanguageType { get; set; }
        public string RefreshDateTime { get; set; }
        public string RxTypeName { get; set; }
        public string RxTypeSymbol { get; set; }
        public string DosageUOMname { get; set; }
        public string MedicineStartDate { get; set; }
        /// <summary>
        /// IsSos, MyRxRegularId and MyRxSosId all live on one row, and nothing here keeps the flag
        /// and the two ids consistent.
        /// </summary>
        public bool IsSos { get; set; }
        public int MyRxRegularId { get; set; }
        public int MyRxSosId { get; set; }
        public string SosText { get; set; }
        public int StatusID { get; set; }
        public string MedicineStatusname { get; set; }
        public string StatusDateTime { get; set; }
        /// <summary>
        /// objMyRxTimingsList is a single string and objMyRxRegularRxSosList on this row is object,
        /// so nested data is not typed here.
        /// </summary>
        public string objMyRxTimingsList { get; set; }
        public string Values { get; set; }
        public object objMyRxRegularRxSosList { get; set; }
        public string PhotoLocalPath { get; set; }
    }

    public class GetMyMedicinesPrescriptionListModel
    {
        public bool IsSuccessful { get; set; }
        public object ErrorMessage { get; set; }
        public object SuccessMessage { get; set; }
        /// <summary>
        /// The IList members can be given any IList, such as an array, and Add on an array throws
        /// NotSupportedException. The List members do not have that case.
        /// </summary>
        public IList<ObjMyPreAttachmentDeleteList> ObjMyPreAttachmentDeleteList { get; set; }
        public List<ObjMyMedicinePrescriptionList> ObjMyMedicinePrescriptionList { get; set; }
        /// <summary>
        /// ObjMyRxRegularList is a single object, not a list, unlike the members around it.
        /// </summary>
        public object ObjMyRxRegularList { get; set; }
        public List<object> ObjMyRxTimingsList { get; set; }
        public List<object> objMyRxSosList { get; set; }
        public List<object> objmedicineschedulelist { get; set; }
        public List<object> objReferenceTimingsList { get; set; }
        public List<ObjUserRxTimingsList> objUserRxTimingsList { get; set; }
        public List<ObjMyPrescriptionAttachmentsListPres> ObjMyPrescriptionAttachmentsList { get; set; }
        public IList<ObjMyPrescriptionUpdateList> objMyPrescriptionUpdateList { get; set; }
        public IList<ObjMyPrescriptionDeleteList> objMyPrescriptionDeleteList { get; set; }
        public IList<ObjPreAttachmentDeleteList> objPreAttachmentDeleteList { get; set; }
        public IList<ObjMyPrescAttachmentsList> ObjMyPrescAttachmentsList { get; set; }
        /// <summary>
        /// This is the only typed medicine row list in the envelope; objMyRxSosList above holds
        /// untyped items.
        /// </summary>
        public IList<ObjMyRxRegularRxSosList> ObjMyRxRegularRxSosList { get; set; }
        public IList<object> objRemovePrescriptionList { get; set; }
    }
}
