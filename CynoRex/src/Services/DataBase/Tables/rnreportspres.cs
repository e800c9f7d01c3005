/*
 * Links a report or prescription entity to a post and thread. With no [PrimaryKey] attribute,
 * sqlite-net cannot Update or Delete these objects by key.
 */
namespace CynoRex.Services.DataBase.Tables
{
	public class rnreportspres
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
