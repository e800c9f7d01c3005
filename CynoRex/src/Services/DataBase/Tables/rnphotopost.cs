/*
 * Maps a photo attached to a post to a sqlite-net table keyed by photopostid. It has the same
 * columns as photopost but its own table, so the two hold their rows independently.
 */
using SQLite;

namespace CynoRex.Services.DataBase.Tables
{
	public class rnphotopost
	{
		[PrimaryKey]
		public int photopostid { get; set; }

		[MaxLength(20)]
		public int threadid { get; set; }

		public int postid { get; set; }

		public string photofilename { get; set; }

		public string photobytes { get; set; }

		public string photothumbnailbytes { get; set; }

		public bool flag { get; set; }

		public string createddate { get; set; }

		public string refreshdatetime { get; set; }

		public string photothumbnaillocalfilepath { get; set; }

		public string photolargelocalfilepath { get; set; }
	}
}
