/*
 * Maps a sqlite-net table named ReportNowThreadDelete that holds thread titles with a deletion
 * flag, keyed by thread ID.
 */
using SQLite;

namespace CynoRex.Services.DataBase.Tables
{
	public class ReportNowThreadDelete
	{
		[PrimaryKey]
		public int ThreadID { get; set; }

		public string Title { get; set; }
		public bool IsDeleted { get; set; }
	}

}
