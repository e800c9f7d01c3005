/*
 * Maps a thread summary to a sqlite-net table keyed by threadid, flattening into one row the
 * owner's details, the latest post's content and link IDs, visibility and read flags, country and
 * status. Dates are kept as strings except lastupdateddt, and images appear as text bytes and as
 * local file paths.
 */
using System;
using SQLite;

namespace CynoRex.Services.DataBase.Tables
{
	public class rnthread
	{
		[PrimaryKey]
		public int threadid { get; set; }

		public int userid { get; set; }

		public string title { get; set; }

		public string RefershDate { get; set; }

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

		public int RoleID { get; set; }
		public int AssignToDoctor { get; set; }

		public bool forwardstatus { get; set; }

		/// <summary>
		/// createdby is a string here, while thread declares createdby as an int.
		/// </summary>
		public string createdby { get; set; }

		public bool threadrestrict { get; set; }

		public string userphotopath { get; set; }

		public int threadpostid { get; set; }

		public string SuccessMessage { get; set; }

		public string ImageUrl { get; set; }

		public string thumbnailbytes { get; set; }

		/// <summary>
		/// The four visibility flags are independent bool columns, and nothing here limits how many
		/// are true at once.
		/// </summary>
		public bool closevisibility { get; set; }

		public bool archivevisibility { get; set; }

		public bool Pendingvisibility { get; set; }

		public bool Activevisibility { get; set; }

		/// <summary>
		/// This is the only DateTime column; sqlite-net stores it as ticks or as text, depending on
		/// the connection's storeDateTimeAsTicks setting.
		/// </summary>
		public DateTime lastupdateddt { get; set; }

		public string poststatustype { get; set; }

		public int contenttypeid { get; set; }

		public string forwardstatustype { get; set; }

		public int parentid { get; set; }

		public bool postrestrict { get; set; }

		public int postid { get; set; }

		public int postlinkid { get; set; }

		public string contenttypename { get; set; }

		public string userphotobytelocalfilepath { get; set; }

		public string contentimagebyteslocalfilepath { get; set; }

		public bool textstatus { get; set; }

		public bool contentimagestatus { get; set; }

		public bool readstatus { get; set; }

		public string masked { get; set; }

		public bool todayforwardstatus { get; set; }

		public bool isdeleted { get; set; }

		public int CountryID { get; set; }

		public string CountryCode { get; set; }

		/// <summary>
		/// ActiveStatus holds the numeric code and ActiveStatusName a separate text column, and
		/// this class does not keep them in step.
		/// </summary>
		public int ActiveStatus { get; set; }
		public string ActiveStatusName { get; set; }

		public string StatusName { get; set; }

		public string DoctorName { get; set; }

		public bool ThreadIsUpdated { get; set; }
	}
}
