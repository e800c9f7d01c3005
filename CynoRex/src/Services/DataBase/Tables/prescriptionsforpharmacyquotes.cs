/*
 * Maps a prescription sent for pharmacy quotes to a sqlite-net table keyed by
 * MedicinePrescriptionID, with request, user and doctor IDs, order status and text details in one
 * row.
 */
using SQLite;

namespace CynoRex.Services.DataBase.Tables
{
	public class prescriptionsforpharmacyquotes
	{
		[PrimaryKey]
		public int MedicinePrescriptionID { get; set; }

		/// <summary>
		/// Only the primary key is unique, so several rows can share one MedicineRequestID.
		/// </summary>
		public int MedicineRequestID { get; set; }
		public int UserID { get; set; }
		public int DoctorID { get; set; }
		public string DoctorName { get; set; }

		public string HospitalName { get; set; }
		public string PrescriptionStartDate { get; set; }
		public string ProblemDetails { get; set; }
		public string OrderStatus { get; set; }
		public bool IsDigitalizedPrescription { get; set; }
		public string LanguageType { get; set; }
		public string RefreshDateTime { get; set; }
		public string Details { get; set; }
	}
}
