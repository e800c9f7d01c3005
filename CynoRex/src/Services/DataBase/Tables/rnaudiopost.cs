/*
 * Maps an audio clip attached to a post to a sqlite-net table keyed by audiopostid, with threadid
 * and postid pointing to its thread and post.
 */
using SQLite;

namespace CynoRex.Services.DataBase.Tables
{
	public class rnaudiopost
	{
		[PrimaryKey]
		public int audiopostid { get; set; }

		[MaxLength(20)]
		public int threadid { get; set; }

		public int postid { get; set; }

		public string audiofilename { get; set; }

		/// <summary>
		/// Audio data is a text column, and the local file path is stored separately.
		/// </summary>
		public string audiobytes { get; set; }

		public bool flag { get; set; }

		public string createddate { get; set; }

		public string refreshdatetime { get; set; }

		public string audiolocalfilepath { get; set; }

		public int createdby { get; set; }
	}
}
