/*
 * Maps one medicine entry to a sqlite-net table keyed by MyRxRegularId, holding medicine, power,
 * dosage, duration and frequency, each unit as an ID and a name. IsSos, MyRxSosId and SosText sit
 * in the same row beside the regular fields.
 */
using SQLite;

namespace CynoRex.Services.DataBase.Tables
{
	public class rxandsosfrommedicine
	{
		[PrimaryKey]
		public int MyRxRegularId { get; set; }

		/// <summary>
		/// sqlite-net stores decimal in a floating-point column, so PowerValue is read back as a
		/// REAL value.
		/// </summary>
		public decimal PowerValue { get; set; }

		public int MyMedicineId { get; set; }

		public string MedicineName { get; set; }

		public int UserId { get; set; }

		public int RxTypeId { get; set; }

		public string RxTypeName { get; set; }

		public int MedicineProductId { get; set; }

		public string ModeOfType { get; set; }

		public string PowerId { get; set; }

		public string PowerWithUnit { get; set; }

		public string PowerUomIdValue { get; set; }

		public string MedicineStartDate { get; set; }

		public int MedicineFrequencyId { get; set; }

		public int DosageuomId { get; set; }

		public string Dosage { get; set; }

		public string DosageUom { get; set; }

		public int DurationUomId { get; set; }

		public int PowerUomId { get; set; }

		public string Duration { get; set; }

		public string MedicinePhotoThumbnailBytes { get; set; }

		public string MedicineImageName { get; set; }

		public bool IsSos { get; set; }

		public int MyRxSosId { get; set; }

		public string SosText { get; set; }

		public string PowerUomName { get; set; }

		public string DurationUomName { get; set; }

		/// <summary>
		/// Stored as a BLOB column, separate from the text thumbnail field.
		/// </summary>
		public byte[] ByteStream { get; set; }

		public int CreatedBy { get; set; }

		public int UpdatedBy { get; set; }
	}
}
