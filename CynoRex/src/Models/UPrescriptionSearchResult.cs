/*
 * One row of a prescription search together with the doctor, hospital and date-range filters used
 * to find it. Dates are strings and the thumbnail is raw bytes. DoctorFullName is stored
 * separately and is not built here from the first and last names.
 */
namespace CynoRex.Models
{
	public class UPrescriptionSearchResult
	{
		public int DoctorId{get;set;}
		public int HospitalId{get;set;}		
		public string FromDate{get;set;}
		public string ToDate{get;set;}
		public int UploadPrescriptionId{get;set;}
		public int UserId{get;set;}
		public string DoctorFirstName{get;set;}
		public string DoctorLastName{get;set;}
		public string DoctorFullName{get;set;}
		public string DateofPrescription{get;set;}
		public string HospitalName{get;set;}
		public string Remarks{get;set;}
		public string   RefreshDateTime{get;set;}	
		public byte[] PrescriptionThumbnailBytes{get;set;}			 	   
		public string UploadPrescriptionImageName { get; set; }
		public int UploadPrescriptionAttachmentID {get;set;}
		public bool checkbox{ get; set;}
	}
}
