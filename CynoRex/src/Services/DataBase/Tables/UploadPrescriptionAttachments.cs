/*
 * Maps one attachment of a prescription to a sqlite-net table keyed by its own ID; prescriptionid
 * and medicineid hold parent IDs as plain integers, with no foreign-key constraint.
 */
using SQLite;

namespace CynoRex.Services.DataBase.Tables
{
	public class uploadprescriptionattachments
	{
		[PrimaryKey]
		public int prescriptionattachmentid { get; set; }

		public int prescriptionid { get; set; }

		public int medicineid { get; set; }

		public int userid { get; set; }

		/// <summary>
		/// Image data here is a string, so it goes into a TEXT column rather than a BLOB.
		/// </summary>
		public string prescriptionthumbnailbytes { get; set; }

		public string prescriptionimagename { get; set; }

		public string largephotobytes { get; set; }

		public bool flag { get; set; }

		public string createddate { get; set; }

		public string lastupdated { get; set; }

		public int createdby { get; set; }

		public int updatedby { get; set; }
		public string isonline { get; set; }

		public string refreshdatetime { get; set; }

		public string photolargelocalfilepath { get; set; }
		public string PhotolocalPath { get; set; }

		public string Caption { get; set; }

		public bool PreIsDeleted { get; set; }
	}
}
