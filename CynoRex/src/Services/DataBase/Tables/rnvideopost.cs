/*
 * Maps a video attached to a post to a sqlite-net table keyed by videopostid, with threadid and
 * postid pointing to its thread and post.
 */
using SQLite;

namespace CynoRex.Services.DataBase.Tables
{
	public class rnvideopost
	{
		[PrimaryKey]
		public int videopostid { get; set; }

		[MaxLength(20)]
		public int threadid { get; set; }

		public int postid { get; set; }

		public string videofilename { get; set; }

		/// <summary>
		/// Video and thumbnail data are text columns, and the local paths are kept separately.
		/// </summary>
		public string videobytes { get; set; }

		public bool flag { get; set; }

		public string createddate { get; set; }

		public string refreshdatetime { get; set; }

		public string videolocalfilepath { get; set; }

		public string videothumbnailImagelocalpath { get; set; }

		public string videothumbnailbytes { get; set; }
	}
}
