/*
 * Has the same fields as postlastrefreshapi but is keyed by threadid, so each thread can have only
 * one row here.
 */
using SQLite;

namespace CynoRex.Services.DataBase.Tables
{
	public class rnpostlastrefreshapi
	{
		[PrimaryKey]
		public int threadid { get; set; }

		public int uid { get; set; }

		public int id { get; set; }

		public int lastpostid { get; set; }

		public bool mrcode { get; set; }

		public string lastupdateddate { get; set; }
	}
}
