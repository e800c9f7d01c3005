/*
 * Has the same fields as rnreportspres in a table named treportspres. With no [PrimaryKey]
 * attribute, sqlite-net can insert and query rows but cannot Update or Delete them by object.
 */
using SQLite;

namespace CynoRex.Services.DataBase.Tables
{
	public class treportspres
	{
		public int TReportPrescId { get; set; }

		public int EntityID { get; set; }

		public int PostID { get; set; }

		public int ThreadID { get; set; }

		public string IsPrescription { get; set; }

		public bool flag { get; set; }

		public int CreatedBy { get; set; }

		public int UpdatedBy { get; set; }

		public string CreatedDate { get; set; }

		public string UpdatedDate { get; set; }

		public string RefreshDateTime { get; set; }
	}
}
