/*
 * Maps one contact number of a user to a sqlite-net table keyed by usercontactdetailsid, with
 * contact type, preference and country, each held as an ID plus its name.
 */
using SQLite;

namespace CynoRex.Services.DataBase.Tables
{
	public class usercontactdetails
	{
		[PrimaryKey]
	   public int usercontactdetailsid { get; set; }

		/// <summary>
		/// userid is not unique, so one user can have several contact rows.
		/// </summary>
		public int userid { get; set; }

		public int usercontacttypeid { get; set; }

		public string contactnumber { get; set; }

		public string usercontacttypename { get; set; }

		public int contactpreferenceId { get; set; }

		public string contactpreferencename { get; set; }

		/// <summary>
		/// Upload, general and delete status are free text columns, not bool flags.
		/// </summary>
		public string uploadstatus { get; set; }

		public string status { get; set; }

		public string deletestatus { get; set; }

		public int createdby { get; set; }

		public int updatedby { get; set; }

		public int countryId { get; set; }

		public string countryValueText { get; set; }

		public string refreshdatetime { get; set; }

		public string countryname { get; set; }

		/// <summary>
		/// Stored as integer 0 or 1, like the other bool columns.
		/// </summary>
		public bool registeredno { get; set; }

		public string CountryCode { get; set; }

		public string Mobilenumber { get; set; }



	}
}
