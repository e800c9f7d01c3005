/*
 * Maps a record of the last post ID and update date for a thread to a sqlite-net table keyed by
 * id.
 */
using SQLite;

namespace CynoRex.Services.DataBase.Tables
{
	public class postlastrefreshapi
	{
		[PrimaryKey]
		public int id { get; set; }

		public int uid { get; set; }

		public int threadid { get; set; }

		public int lastpostid { get; set; }

		public string lastupdateddate { get; set; }

		public bool mrcode { get; set; }
	}
}
