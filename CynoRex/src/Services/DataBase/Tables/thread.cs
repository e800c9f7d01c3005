/*
 * Maps a thread summary to a sqlite-net table keyed by threadid, putting the owner's details, the
 * latest post's content, link IDs, and restriction, read and forward flags in one row. Content
 * images appear as text bytes, as a byte array and as local file paths.
 */
using System;
using SQLite;

namespace CynoRex.Services.DataBase.Tables
{
	public class thread
	{
		[PrimaryKey]
		public int threadid { get; set; }

		public int userid { get; set; }

		public int RoleID { get; set; }

		public string title { get; set; }

		public string userphotopath { get; set; }

		public string username { get; set; }

		public string firstname { get; set; }

		public string createddate { get; set; }

		public string lastupdated { get; set; }

		public string contenttype { get; set; }

		public string textmessage { get; set; }

		public string posttimestamp { get; set; }

		public int linkid { get; set; }

		public string owner { get; set; }

		public int linkpostid { get; set; }

		public bool forwardstatus { get; set; }

		/// <summary>
		/// createdby is an int here, while rnthread keeps it as a string.
		/// </summary>
		public int createdby { get; set; }

		public int threadpostid { get; set; }

		public string userphotopathbyte { get; set; }

		public string SuccessMessage { get; set; }

		public string RefershDate { get; set; }

		public string ImageUrl { get; set; }

		public string thumbnailbytes { get; set; }


		public string imagefilename { get; set; }

		/// <summary>
		/// Bytes maps to a BLOB column stored inside the row.
		/// </summary>
		public byte[] Bytes { get; set; }

		/// <summary>
		/// sqlite-net stores this DateTime as ticks or as text, depending on the connection's
		/// storeDateTimeAsTicks setting.
		/// </summary>
		public DateTime lastupdateddt { get; set; }

		public bool threadrestrict { get; set; }

		public int contenttypeid { get; set; }

		public string contenttypename { get; set; }

		public string contentimagebytes { get; set; }

		public int parentid { get; set; }

		public bool postrestrict { get; set; }

		public string contentimagebyteslocalfilepath { get; set; }

		public string userphotolocalfilePath { get; set; }

		public bool contentimagestatus { get; set; }

		public bool textstatus { get; set; }

		public bool readstatus { get; set; }

		public bool todayforwardstatus { get; set; }

		public bool isdelete { get; set; }

		public bool ThreadIsUpdated { get; set; }

	}
}
