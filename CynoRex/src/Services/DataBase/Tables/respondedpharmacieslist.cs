/*
 * Holds one pharmacy's response to a medicine request: request and prescription IDs, pharmacy
 * contact details and hours, distance, price and image data. The class has no [PrimaryKey]
 * attribute, so if sqlite-net maps it to a table, rows can be inserted and queried, but Update and
 * Delete by object need a primary key.
 */
namespace CynoRex.Services.DataBase.Tables
{
	public class respondedpharmacieslist
	{
		public int MedicineResponseID { get; set; }

		public int MedicineRequestID { get; set; }

		public string MedicineRequestDetailID { get; set; }

		public int MedicinePrescriptionID { get; set; }

		public int PharmacyID { get; set; }

		public int UserID { get; set; }

		public string PharmacyName { get; set; }

		public string Locality { get; set; }

		/// <summary>
		/// Kilometers is a double, and Distance below is a separate string; nothing here keeps the
		/// two in step.
		/// </summary>
		public double Kilometers { get; set; }

		public bool Is24Hours { get; set; }

		public string Status { get; set; }

		public string FromTime { get; set; }

		public string Phone { get; set; }

		public string ToTime { get; set; }

		/// <summary>
		/// TotalPrice is text, so ordering by it orders strings, not numbers.
		/// </summary>
		public string TotalPrice { get; set; }

		public string DeliveryTill { get; set; }

		public string LanguageType { get; set; }

		public string RefreshDateTime { get; set; }

		public string ImageName { get; set; }
		public string LargeImgBlobURL { get; set; }

		public string ThumbnailBytes { get; set; }

		public string PhotolocalPath { get; set; }

		public string PharmacyTiming { get; set; }

		public bool IsPharmacyResponded { get; set; }

		public string Distance { get; set; }

		public bool checkbox { get; set; }

		public int CountryID { get; set; }

		public string CountryCode { get; set; }
	}
}
