/*
 * Maps a photo attached to a post to a sqlite-net table keyed by photopostid, with threadid and
 * postid pointing to its thread and post.
 */
using SQLite;

namespace CynoRex.Services.DataBase.Tables
{
	public class photopost
	{
		[PrimaryKey]
		public int photopostid { get; set; }

		[MaxLength(20)]
		public int threadid { get; set; }

		public int postid { get; set; }

		public string photofilename { get; set; }

		/// <summary>
		/// Photo and thumbnail data are text columns, and the local file paths are kept in separate
		/// columns.
		/// </summary>
		public string photobytes { get; set; }

		public string photothumbnailbytes { get; set; }

		public string photothumbnaillocalfilepath { get; set; }

		public string photolargelocalfilepath { get; set; }

		public bool flag { get; set; }

		public string createddate { get; set; }

		public string refreshdatetime { get; set; }

	}
}
