/*
 * Carries report search filters (a from/to date range and user, doctor, test, report type and
 * diagnostic center ids) along with the matching names of a found report. Dates and UserId are
 * strings while the other ids are ints, so callers must format and compare them as text.
 */
namespace CynoRex.Models
{
	public class ReportSearchModel
	{
		public string ToDate{get;set;}
		public string FromDate{get;set;}
		public string UserId{get;set;}
		public int DoctorId{get;set;}
		public string DoctorFullName{get;set;}
		public int ReportId{get;set;}
		public int  TestId{get;set;} 
		public int ReportTypeId { get; set; } 
		public string DateOfReport{get;set;}
		public int DiagnosticCenterId{get;set;}
		public string DiagnosticCenterName{get;set;}
		public string TestName{get;set;}
		public string ReportTypeName{get;set;}
		public int CreatedBy { get; set; }

		public int UpdatedBy { get; set; }

		public string LanguageType { get; set; }

		public string RefreshDateTime { get; set; }

		public string DiagnosticMasterCentreName {get;set;}
	
	}
}
