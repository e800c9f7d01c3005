/*
 * Maps a post's text to a sqlite-net table keyed by textpostid; it has the same columns as
 * rntextpost but is held in its own table.
 */
using SQLite;

namespace CynoRex.Services.DataBase.Tables
{
	public class textpost
	{
		[PrimaryKey]
		public int textpostid { get; set; }

		public int threadid { get; set; }

		public int postid { get; set; }

		public string text { get; set; }

		public bool flag { get; set; }

		public string createddate { get; set; }

		public string refreshdatetime { get; set; }
	}
}
