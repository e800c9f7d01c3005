/*
 * Maps a connection request between two users to a sqlite-net table keyed by connectionid, putting
 * status, the other user's profile fields and photo data in one row. Dates are kept as strings,
 * and the thumbnail appears both as a text field and as a byte array.
 */
using SQLite;

namespace CynoRex.Services.DataBase.Tables
{
	public class pendingconnections
	{
		[PrimaryKey]
		public int connectionid { get; set; }

		public int userId { get; set; }

		public int connecteduserID { get; set; }

		public int connectionStatusid { get; set; }

		public string connectionStatusname { get; set; }

		public int titleID { get; set; }

		public string titlename { get; set; }

		public int genderID { get; set; }

		public string gendername { get; set; }

		public string contactnumber { get; set; }

		public string location { get; set; }

		/// <summary>
		/// age is its own integer column beside the dob string, and nothing here derives one from
		/// the other.
		/// </summary>
		public int age { get; set; }

		public string dob { get; set; }

		public string emailId { get; set; }

		public string photopath { get; set; }

		public string thumbnail { get; set; }

		/// <summary>
		/// Stored as a BLOB column, separate from the text thumbnail field.
		/// </summary>
		public byte[] thumbnailbytes { get; set; }

		public string pendingsphotolocalfilepath { get; set; }

		public string CreatedDate { get; set; }

		public string LastupDatedDate { get; set; }

		public string refreshdatetime { get; set; }

		public int CreatedBy { get; set; }

		public int UpdatedBy { get; set; }

		public string firstname { get; set; }

		public string lastname { get; set; }

		public string ImageUrl { get; set; }

		public string languageType { get; set; }

		public string dateofrequest { get; set; }

		public string largeimgblobfilename { get; set; }

		public string Sender { get; set; }

		public string ConnectedDate { get; set; }
		public string ConnecteddateDisplay { get; set; }

		/// <summary>
		/// Plain integer column; an object inserted without setting it stores 0.
		/// </summary>
		public int ReminderCount { get; set; }
		public string CountryCode { get; set; }
		public int CountryID { get; set; }
	}
}
