/*
 * Maps a post in a thread to a sqlite-net table keyed by postid, carrying the author's name and
 * thumbnail plus restriction, deletion and forward flags in the same row.
 */
using SQLite;

namespace CynoRex.Services.DataBase.Tables
{
	public class post
	{
		[PrimaryKey]
		public int postid { get; set; }

		[MaxLength(20)]
		public int threadid { get; set; }

		public int userid { get; set; }

		/// <summary>
		/// parentid holds another post's ID as a plain integer, and no constraint ties it to an
		/// existing row.
		/// </summary>
		public int parentid { get; set; }

		public string username { get; set; }

		public string sequenceid { get; set; }
		public string UserImageFileName { get; set; }

		public string UserThumbnailBytes { get; set; }


		public bool flag { get; set; }

		public string createddate { get; set; }

		public string refreshdatetime { get; set; }

		public string successmessage { get; set; }

		public bool postrestrict { get; set; }

		public int createdby { get; set; }

		public bool threadrestrict { get; set; }


		public bool checkbox { get; set; }

		public bool isdeleted { get; set; }

		public bool forwardstatus { get; set; }

		public string masked { get; set; }
	}
}
