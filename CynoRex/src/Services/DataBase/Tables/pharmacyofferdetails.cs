/*
 * Maps a pharmacy offer to a sqlite-net table keyed by PharmacyOfferID, with PharmacyID pointing
 * to a pharmacy as a plain integer.
 */
using SQLite;

namespace CynoRex.Services.DataBase.Tables
{
	public class pharmacyofferdetails
	{
		[PrimaryKey]
		public int PharmacyOfferID { get; set; }

		public int PharmacyID { get; set; }

		public string Description { get; set; }

		/// <summary>
		/// Start and end dates are text columns here; the two DateTime properties below are
		/// separate columns.
		/// </summary>
		public string StartDate { get; set; }

		public string EndDate { get; set; }

		public string ImageName { get; set; }

		public byte[] ThumbnailBytes { get; set; }

        public string LargeImgBlobURL { get; set; }

		public string RefreshDateTime { get; set; }

		public string PromoOfferName { get; set; }

		public byte[]bytes { get; set; }

		public string OfferpicLocalFilepath { get; set; }

		public bool IsPublic { get; set; }

		public string Status { get; set; }

		public int MedicineResponseID { get; set; }

		public System.DateTime Model_Startdatetime { get; set; }

		public System.DateTime Model_Expireindatetime { get; set; }

		/// <summary>
		/// Both calculation fields are double columns saved with the row.
		/// </summary>
		public double RemainderDaysCalculation { get; set; }

		public double ExpireinCalculation { get; set; }
    }
}
