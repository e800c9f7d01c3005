/*
 * Maps one SQLite table through sqlite-net attributes, with each public property becoming a
 * column. The class holds no logic, so it serves only as a row type for the connection code that
 * creates and queries this table.
 */
using System;
using SQLite;

namespace CynoRex.Services.DataBase.Tables
{
	/// <summary>
	/// Keyed by pharmacy id like pharmacydetails, but kept in a separate table holding pharmacies
	/// that responded.
	/// </summary>
	public class Pharmacydetailsresponded
	{
		/// <summary>
		/// Without AutoIncrement the caller sets the id, and a row inserted with an id already
		/// present breaks the key's uniqueness, so the table holds one row per pharmacy id.
		/// </summary>
		[PrimaryKey]
		public int PharmacyID { get; set; }

		public string pharmacyName { get; set; }

		public string contactname { get; set; }

		public string EMail { get; set; }

		public string Pharmacycontactnumber { get; set; }

		public string Description { get; set; }

		public string ImageName { get; set; }

		public string Phone { get; set; }

		/// <summary>
		/// Here a BLOB, while pharmacydetails keeps ThumbNailBytes as a string.
		/// </summary>
		public byte[] ThumbNailBytes { get; set; }

		public byte[] bytes { get; set; }

		public string License { get; set; }

		public string Address { get; set; }

		public string MedicineDiscount { get; set; }

		public string NonMedicineDiscount { get; set; }

		public int TypeOfSubscriptionID { get; set; }

		public string SubscriptionTypeName { get; set; }

		public double Latitude { get; set; }

		public double Longitude { get; set; }

		public string Locality { get; set; }

		public string Location { get; set; }

		public string GooglePlaceID { get; set; }

		public string SearchPriority { get; set; }

		public int FranchiseID { get; set; }

		public string FranchiseName { get; set; }

		/// <summary>
		/// Stored as an integer 0 or 1, while the opening hours beside it are free text rather than
		/// times.
		/// </summary>
		public bool Is24Hours { get; set; }

		public string FromTime { get; set; }

		public string ToTime { get; set; }

		/// <summary>
		/// Decimal goes to a floating-point column, so precision can drift.
		/// </summary>
		public decimal Kilometers { get; set; }

		public string ByteStream { get; set; }

		public string LanguageType { get; set; }

		public decimal PharmacyDistanceID { get; set; }

		public string LocationName { get; set; }

		public string Range { get; set; }

		public int IsOther { get; set; }

		public bool IsAlphabetImage { get; set; }

		public int CreatedBy { get; set; }

		public int UpdatedBy { get; set; }

		/// <summary>
		/// Kept as text, so any ordering or comparison on this column is by string, not by time.
		/// </summary>
		public string RefreshDateTime { get; set; }

		public string PharmacyPhotolocalfilepath { get; set; }


		public string LargeImgBlobURL { get; set; }

		public int UserID { get; set; }

		public int MedPrescriptionID { get; set; }

		public bool IsUserPharmacyRequested { get; set; }

		public int CountryID { get; set; }

		public string CountryCode { get; set; }

		public string SearchByKilometers { get; set; }

		public double Distance { get; set; }
	}
}
