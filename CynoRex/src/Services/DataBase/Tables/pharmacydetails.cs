/*
 * Maps a pharmacy profile to a sqlite-net table keyed by PharmacyID, holding contact, licence,
 * location, subscription, franchise, opening hours and discount fields in one flat row.
 * Coordinates are double columns, distance appears both as the decimal Kilometers and as several
 * strings, and image data appears both as text and as a byte array.
 */
using System;
using SQLite;

namespace CynoRex.Services.DataBase.Tables
{
	public class pharmacydetails
	{
		[PrimaryKey]
		public int PharmacyID { get; set; }

		public string PharmacyName { get; set; }

		public string ContactName { get; set; }

		public string EMail { get; set; }

		public string Phone { get; set; }

		public string Description { get; set; }

		public string ImageName { get; set; }

		public string ThumbNailBytes { get; set; }

		public string License { get; set; }

		public string Address { get; set; }

		public string Discounts { get; set; }

		public int TypeOfSubscriptionID { get; set; }

		public string SubscriptionTypeName { get; set; }

		/// <summary>
		/// Latitude and Longitude are double columns, stored as REAL.
		/// </summary>
		public double Latitude { get; set; }

		public double Longitude { get; set; }

		public string Locality { get; set; }

		public string Location { get; set; }

		public string GooglePlaceID { get; set; }

		public string SearchPriority { get; set; }

		public int FranchiseID { get; set; }

		public string FranchiseName { get; set; }

		public int CreatedBy { get; set; }

		public int UpdatedBy { get; set; }

		/// <summary>
		/// sqlite-net stores decimal in a floating-point column, so Kilometers is read back as a
		/// REAL value.
		/// </summary>
		public decimal Kilometers { get; set; }

		public string ByteStream { get; set; }

		/// <summary>
		/// Stored as a BLOB column, separate from the text image fields.
		/// </summary>
		public byte[] bytes { get; set; }

		public string LargeImgBlobURL { get; set; }

		public string SearchByKilometers { get; set; }

		public string SearchByKilometersID { get; set; }
		/// <summary>
		/// Like every bool column here, stored as integer 0 or 1.
		/// </summary>
		public bool Is24Hours { get; set; }

		public string FromTime { get; set; }

		public string ToTime { get; set; }

		public string KilometerswithKm { get; set; }

		public bool checkbox { get; set; }

		public bool IsUserPharmacyRequested { get; set; }

		public int UserID { get; set; }

		public int MedPrescriptionID { get; set; }

		public string MedicineDiscount { get; set; }

		public string NonMedicineDiscount { get; set; }

		public decimal PharmacyDistanceID { get; set; }
		public string LocationName { get; set; }

		public string Range { get; set; }

		/// <summary>
		/// IsOther is an int rather than a bool, so the column accepts values besides 0 and 1.
		/// </summary>
		public int IsOther { get; set; }

		public string LanguageType { get; set; }

		public bool IsAlphabetImage { get; set; }

		public int CountryID { get; set; }

		public string CountryCode { get; set; }
	}
}
