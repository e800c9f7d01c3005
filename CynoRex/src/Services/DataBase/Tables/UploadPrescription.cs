/*
 * Maps a prescription record to a sqlite-net table keyed by prescriptionid, with user, doctor and
 * hospital IDs, dates held as strings and the photo stored inside the row.
 */
using SQLite;

namespace CynoRex.Services.DataBase.Tables
{
	public class uploadprescription
	{
		/// <summary>
		/// The key has no AutoIncrement, so sqlite-net inserts the ID as given, and a second Insert
		/// with the same ID fails on the key constraint unless InsertOrReplace is used.
		/// </summary>
		[PrimaryKey]
		public int prescriptionid { get; set; }

		public int userid { get; set; }

		public int doctorid { get; set; }

		public string dateofprescription { get; set; }

		public int hospitalid { get; set; }

		public string hospitalname { get; set; }

		public string remarks { get; set; }

		public bool flag { get; set; }

		public int createdby { get; set; }

		public int updatedby { get; set; }

		public string refreshdatetime { get; set; }

		public string languagetype { get; set; }

		public string doctorfullname { get; set; }

		/// <summary>
		/// A byte array maps to a BLOB column, so the whole image is saved with the row.
		/// </summary>
		public byte[] prescriptionphoto { get; set; }

		public string fromdate { get; set; }

		public string todate { get; set; }

		public bool checkbox { get; set; }

	}
}
