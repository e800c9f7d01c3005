/*
 * Maps a post in a thread to a sqlite-net table keyed by postid, with the author's name, phone
 * number and thumbnail, restriction and forward flags, and a deletion flag in one row.
 */
using SQLite;

namespace CynoRex.Services.DataBase.Tables
{
	public class rnpost
	{
		[PrimaryKey]
		public int postid { get; set; }

		[MaxLength(20)]
		public int threadid { get; set; }

		public int userid { get; set; }

		/// <summary>
		/// parentid holds another post's ID with no constraint tying it to a row.
		/// </summary>
		public int parentid { get; set; }

		public string sequenceid { get; set; }

		public string username { get; set; }

		public string phonenumber { get; set; }

		public string masked { get; set; }

		public bool forwardstatus { get; set; }

		public string refreshdatetime { get; set; }

		public bool postrestrict { get; set; }

		public bool threadrestrict { get; set; }

		public int createdby { get; set; }

		public int lastpostid { get; set; }

		public string createddate { get; set; }

		public string userimagefilename { get; set; }

		public string userthumbnailbytes { get; set; }


		public string successmessage { get; set; }

		public string userthumbnaillocalfilepath { get; set; }

		public bool checkbox { get; set; }

		public bool isdelete { get; set; }

	}
}
