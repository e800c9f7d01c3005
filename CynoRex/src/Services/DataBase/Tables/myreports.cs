/*
 * Holds one medical report as a sqlite-net row, keyed by the caller-supplied ReportId. The row
 * carries test, doctor, diagnostic centre and report type as both ids and names, dates as text,
 * country details and text status fields. MyReportPhotos rows can carry the same ReportId value.
 */
using SQLite;

namespace CynoRex.Services.DataBase.Tables
{
    public class myreports
    {
        [PrimaryKey]
        public int ReportId { get; set; }
        public int UserId { get; set; }
        public int DoctorId { get; set; }
        public int TestId { get; set; }
        public string DateOfReport { get; set; }
        public int ReportTypeId { get; set; }
        public int DiagnosticCenterId { get; set; }
        public string DiagnosticCenterName { get; set; }
        public string TestName { get; set; }
        public string DiagnosticMasterCentreName { get; set; }
        public string ReportTypeName { get; set; }
        public string CreatedDate { get; set; }
        public string UpdatedDate { get; set; }
        public string DoctorFullName { get; set; }
        public string DoctorName { get; set; }
        /// <summary>
        /// FromDate and ToDate are text, so range checks against them compare strings, not dates.
        /// </summary>
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public int countryId { get; set; }
        public string countryValueText { get; set; }
        public string RefreshDateTime { get; set; }
        public bool checkbox { get; set; }
        public string DiagnosticUserDefinedName { get; set; }
        public string UserDefinedReportName { get; set; }
        public string ReportPhoto { get; set; }
        public string CountryName { get; set; }
        public string CountryCode { get; set; }
        public string ReportStatus { get; set; }
        public string MovetoPast { get; set; }
        public string Status { get; set; }

        /// <summary>
        /// These flags have no [Ignore], so they persist as 0/1 columns and survive reloads.
        /// </summary>
        public bool IsDeleted { get; set; }
        public bool IsUpdated { get; set; }
        public bool StatusVisible { get; set; }
        public bool DiagonVisible { get; set; }
        public bool ArchiImageVisible { get; set; }
    }
}
