/*
 * Models the findings-and-investigations replies: the finding itself, the same finding tagged with
 * the report, prescription or medicine it was listed under, status changes, deletions, and the
 * reports, prescriptions, medicines and medicine timings attached to a finding. The tagged and
 * update kinds derive from a base type and add one id or nothing, so DoctorSearchResultAsync can
 * keep them in separately named lists while they share fields. Attachments point back to their
 * finding through FAIID, and medicines match their timing rows through MyMedicineId, MyRxRegularId
 * and ScheduleId.
 */
namespace CynoRex.Models.WebApiModelAsync
{
    /// <summary>
    /// A finding or investigation a doctor recorded for the user; stored in failist. FAIDate is
    /// "dd-MM-yyyy" text.
    /// </summary>
    public class ObjFindingandInvestigationList
    {
        /// <summary>
        /// FAIID is the key that the update, delete and attachment shapes all refer back to.
        /// </summary>
        public int FAIID { get; set; }
        public int DoctorId { get; set; }
        public string DoctorName { get; set; }
        public int UserId { get; set; }
        public string ProblemDetails { get; set; }
        public string FAIDescription { get; set; }
        public string DiagnosisDescription { get; set; }
        /// <summary>
        /// Compare these as parsed dates, because the day comes first in the text and string order
        /// is not date order.
        /// </summary>
        public string FAIDate { get; set; }
        /// <summary>
        /// The status id and its name travel together, and an update row carries the same pair.
        /// </summary>
        public int FAIStatusID { get; set; }
        public string FAIStatusName { get; set; }
        public int createdby { get; set; }
        public int updatedby { get; set; }
        public string LanguageType { get; set; }
        public string RefreshDateTime { get; set; }
        /// <summary>
        /// These flags sit on the finding itself and are separate from the delete and update lists
        /// in the reply.
        /// </summary>
        public bool FAIIsDeleted { get; set; }
        public bool FAIIsUpdated { get; set; }
    }

    /// <summary>
    /// The findings that name one report, prescription or medicine.
    /// </summary>
    public class ObjFaIListByReport : ObjFindingandInvestigationList
    {
        /// <summary>
        /// ReportID is the only added field, so a row is a full finding plus the report it was
        /// listed under.
        /// </summary>
        public int ReportID { get; set; }
    }

    /// <summary>
    /// Same shape as ObjFaIListByReport, keyed by prescription instead.
    /// </summary>
    public class ObjFaIListByPrescription : ObjFindingandInvestigationList
    {
        public int PrescriptionID { get; set; }
    }

    /// <summary>
    /// Same shape again, keyed by medicine.
    /// </summary>
    public class ObjFaIListByMedicine : ObjFindingandInvestigationList
    {
        public int MedicineID { get; set; }
    }

    /// <summary>
    /// A status change of a finding.
    /// </summary>
    public class ObjFaIUpdateList
    {
        public int FAIID { get; set; }
        public int FAIStatusID { get; set; }
        public string FAIStatusName { get; set; }
    }

    /// <summary>
    /// This class and the two below add no members; DoctorSearchResultAsync keeps report,
    /// prescription and medicine status changes in separate lists of these types.
    /// </summary>
    public class ObjFaIReportUpdateList : ObjFaIUpdateList
    {
    }

    public class ObjFaIPrescriptionUpdateList : ObjFaIUpdateList
    {
    }

    public class ObjFaIMedicineUpdateList : ObjFaIUpdateList
    {
    }

    /// <summary>
    /// Carries only the id of a finding to remove.
    /// </summary>
    public class ObjFaIDeleteList
    {
        public int FAIID { get; set; }
    }

    /// <summary>
    /// The reports, prescriptions and medicines attached to a finding; stored in pafaireportdetails,
    /// pafaiprescridetails, pafaimedicinedetails and pafaimedicinetimings.
    /// </summary>
    public class ObjFaIReportList
    {
        /// <summary>
        /// FAIRepPresMedId keys the attachment row, and IsReport, IsPrescription and IsMedicine say
        /// which kind of attachment it is; the prescription and medicine shapes repeat the same
        /// three flags.
        /// </summary>
        public int FAIRepPresMedId { get; set; }
        public int FAIID { get; set; }
        public int ReportId { get; set; }
        public bool IsReport { get; set; }
        public bool IsPrescription { get; set; }
        public bool IsMedicine { get; set; }
        public string LanguageType { get; set; }
        public string RefreshDateTime { get; set; }
        public int UserID { get; set; }
        public int TestID { get; set; }
        public string TestName { get; set; }
        public int ReportTypeID { get; set; }
        public string ReportTypeName { get; set; }
        public int DoctorID { get; set; }
        public string DoctorFullName { get; set; }
        public string DateOfReport { get; set; }
        public int DiagnosticCenterID { get; set; }
        public string DiagnosticCenterName { get; set; }
        public string DiagnosticMasterCenterName { get; set; }
        public int TestOtherCode { get; set; }
        public int DiagnosticOtherCode { get; set; }
        public string DiagnosticUserDefinedName { get; set; }
        public string UserDefinedReportName { get; set; }
        public string ReportStatus { get; set; }
    }

    public class ObjFaIPrescriptionList
    {
        public int FAIRepPresMedId { get; set; }
        public int FAIID { get; set; }
        public bool IsReport { get; set; }
        public bool IsPrescription { get; set; }
        public bool IsMedicine { get; set; }
        public int CreatedBy { get; set; }
        public int UpdatedBy { get; set; }
        public string LanguageType { get; set; }
        public string RefreshDateTime { get; set; }
        public int UserId { get; set; }
        public int DoctorID { get; set; }
        public string DateOfPrescription { get; set; }
        public string HospitalName { get; set; }
        /// <summary>
        /// MyMedicineId is the same field that the medicine and timing shapes carry.
        /// </summary>
        public int MyMedicineId { get; set; }
        public string DoctorFullName { get; set; }
        public string PrescriptionEndDate { get; set; }
        public string ProblemDetails { get; set; }
        public int StatusID { get; set; }
        public string PrescriptionStatusName { get; set; }
        public string StatusDatetime { get; set; }
        public bool IsPharmacyResponded { get; set; }
    }

    /// <summary>
    /// MedicinePhotoThumbnailBytes is Base64 text.
    /// </summary>
    public class ObjFaIMedicineList
    {
        public int FAIRepPresMedId { get; set; }
        public int FAIID { get; set; }
        public int MyRxSosId { get; set; }
        public int MyRegSosId { get; set; }
        public bool IsReport { get; set; }
        public bool IsPrescription { get; set; }
        public bool IsMedicine { get; set; }
        public int CreatedBy { get; set; }
        public int UpdatedBy { get; set; }
        public string LanguageType { get; set; }
        public string RefreshDateTime { get; set; }
        public int MyMedicineId { get; set; }
        public int UserId { get; set; }
        public string ModeOfType { get; set; }
        public int RxTypeId { get; set; }
        public int MedicineProductId { get; set; }
        public string MedicineName { get; set; }
        public string PowerValue { get; set; }
        public int PowerUomId { get; set; }
        public string PowerUomName { get; set; }
        /// <summary>
        /// Dosage is decimal, so a fractional dose such as 0.5 keeps its exact value; its unit is
        /// given by DosageuomId and DosageUOMname.
        /// </summary>
        public decimal Dosage { get; set; }
        public int DosageuomId { get; set; }
        public int Duration { get; set; }
        public string DurationUomName { get; set; }
        public int DurationUomId { get; set; }
        public int MedicineFrequencyId { get; set; }
        public string MedicineFrequencyName { get; set; }
        public string RxTypeName { get; set; }
        public string RxTypeSymbol { get; set; }
        public string DosageUOMname { get; set; }
        public string MedicineStartDate { get; set; }
        public bool IsSos { get; set; }
        /// <summary>
        /// MyRxRegularId and ScheduleId are the fields the timing rows repeat, which is how a
        /// medicine's timings are matched to it.
        /// </summary>
        public int MyRxRegularId { get; set; }
        public int ScheduleId { get; set; }
        public string SosText { get; set; }
        /// <summary>
        /// The StatusID values StatusType.Delete (3) and StatusType.Inactive (6) are the ones left
        /// out of a pharmacy quote request.
        /// </summary>
        public int StatusID { get; set; }
        public string MedicineStatusname { get; set; }
        public string StatusDateTime { get; set; }
        public int EntityTypeID { get; set; }
        /// <summary>
        /// IsCustom is an int here but a bool in ObjFaIMedicineTimingsList.
        /// </summary>
        public int IsCustom { get; set; }
        public string MedicineImageName { get; set; }
        public int ReasonID { get; set; }
        public string ReasonName { get; set; }
        /// <summary>
        /// Decode it with Convert.FromBase64String before showing it, whereas
        /// ObjUserPersonalProfileList carries its thumbnail as raw bytes.
        /// </summary>
        public string MedicinePhotoThumbnailBytes { get; set; }
        public int SelectTop { get; set; }
    }

    public class ObjFaIMedicineTimingsList
    {
        /// <summary>
        /// One time of day at which a medicine is taken, with RxTime as text.
        /// </summary>
        public int MyRxTimingsId { get; set; }
        public int RxTimingId { get; set; }
        public string RxTimingName { get; set; }
        public int MyRxRegularId { get; set; }
        public bool IsCustom { get; set; }
        public string TimingsName { get; set; }
        public string RxTime { get; set; }
        public int MyMedicineId { get; set; }
        public int UserId { get; set; }
        public int CreatedBy { get; set; }
        public int UpdatedBy { get; set; }
        public string RefreshDateTime { get; set; }
        public int ScheduleId { get; set; }
    }
}
