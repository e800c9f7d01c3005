/*
 * Maps a prescription summary to a sqlite-net table keyed by UploadPrescriptionId, holding
 * attachment, doctor, hospital and date fields, with the photo as a byte array.
 */
using SQLite;

namespace CynoRex.Services.DataBase.Tables
{
	public class presbyschmed
	{
		[PrimaryKey]
		public int UploadPrescriptionId { get; set; }

		public string DoctorFullNamee { get; set; }
		public string PrescriptionThumbnailBytes { get; set; }

		public int UploadPrescriptionAttachmentId { get; set; }

		public string PrescriptionImageName { get; set; }

		public string PrescriptionEndDate { get; set; }

		public string doctorfullname { get; set; }

		public string dateofprescription { get; set; }

		public string hospitalname { get; set; }
		public byte[] prescriptionphoto { get; set; }
	}
}
