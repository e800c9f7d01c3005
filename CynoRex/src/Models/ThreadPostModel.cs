/*
 * Bundles thread post data in two parallel shapes: lists of database table types (post, textpost
 * and the rn-prefixed variants) and lists of Obj-prefixed records. It also carries two flags,
 * deletion lists and a list of doctor assignments per thread. The class only stores these lists.
 * Each one is null until assigned, so readers must check before iterating. Nothing here keeps the
 * table-typed lists and the Obj-prefixed lists in step.
 */
using System.Collections.Generic;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Models.WebApiModelAsync;

namespace CynoRex.Models
{
	public class ThreadPostModel
	{
		public bool IsSuccessful {get;set;}

		public object SuccessMessage { get; set; }

		public object ErrorMessage { get; set; }

		public List<Services.DataBase.Tables.post> ThreadPostedList {get;set;}

		public List<Services.DataBase.Tables.textpost> ThreadTextPostedList {get;set;}

		public List<Services.DataBase.Tables.audiopost> ThreadAudioPostedList {get;set;}

		public List<Services.DataBase.Tables.videopost> ThreadVideoPostedList {get;set;}

		public List<Services.DataBase.Tables.photopost> ThreadPhotoPostedList {get;set;}
		/// <summary>
		/// Plain bools; when unset both read as false.
		/// </summary>
		public bool IsMemberDeleted{ get; set; }
		public bool MRcode{ get; set; }
		/// <summary>
		/// The RN_ lists repeat the groups above using the rn-prefixed table types; they are
		/// separate properties and may hold different contents.
		/// </summary>
		public List<Services.DataBase.Tables.rnpost> RN_ThreadPostedList{ get; set; }

		public List<Services.DataBase.Tables.rntextpost> RN_ThreadTextPostedList {get;set;}

		public List<Services.DataBase.Tables.rnaudiopost> RN_ThreadAudioPostedList {get;set;}
		public List<Services.DataBase.Tables.rnvideopost> RN_ThreadVideoPostedList {get;set;}
		public List<Services.DataBase.Tables.rnphotopost>  RN_ThreadPhotoPostedList {get;set;}

		/// <summary>
		/// Uses DeletePostThreadList declared in this file, while objDeletePostThreadList below
		/// uses ObjDeletePostThreadList; the two element types are not interchangeable.
		/// </summary>
		public List<DeletePostThreadList> RN_ThreadDeletedPostedList { get; set; }
		public List<Services.DataBase.Tables.rnfwdreports> RN_ThreadMyReportsPostedList {get;set;}
		public List<Services.DataBase.Tables.rnfwdprescription> RN_ThreadMyPrescriptionPostedList {get;set;}

		public IList<ObjReportNowPostList> objReportNowPostList {get;set;}
		public IList<ObjTextPostedList> objTextPostedList {get;set;}
		public IList<ObjAudioPostedList> objAudioPostedList {get;set;}
		public IList<ObjVideoPostedList> objVideoPostedList {get;set;}
		public IList<ObjPhotoPostedList> objPhotoPostedList {get;set;}
		/// <summary>
		/// Written with its full namespace; it resolves to the same type the WebApiModelAsync using
		/// directive already imports.
		/// </summary>
		public IList<CynoRex.Models.WebApiModelAsync.ObjMyReportList> ObjMyReportList { get; set; }
	    public IList<ObjMyReportPhotosList> ObjMyReportPhotosList { get; set; }
		public IList<ObjMyPrescriptionsList> ObjMyPrescriptionsList { get; set; }
		public IList<ObjDeletePostThreadList> objDeletePostThreadList { get; set; }
		public IList<ObjDoctorAssignedList> ObjDoctorAssignedList { get; set; }
	}

	/// <summary>
	/// One post row linked by ids to its thread, author, parent post and last post, with
	/// restriction, forward and deletion flags. sequenceid is a string while every other id here is
	/// an int.
	/// </summary>
	public class ObjReportNowPostList
	{
		public int PostId { get; set; }

		public int ThreadID { get; set; }

		public int UserId { get; set; }

		public int ParentID { get; set; }

		public string sequenceid { get; set; }

		public string Username { get; set; }

		public string PhoneNumber { get; set; }

		public string Masked { get; set; }

		public bool ForwardStatus { get; set; }

		public string RefreshDateTime { get; set; }

		public bool PostRestrict { get; set; }
		public bool ThreadRestrict { get; set; }
		public bool IsDeleted { get; set; }
		public int LastPostID { get; set; }
		public int CreatedBy { get; set; }
		public string CreatedDate { get; set; }
		public string UserImageFileName { get; set; }
		/// <summary>
		/// A string, not a byte[], so any image data arrives as text and must be converted before
		/// use as bytes.
		/// </summary>
		public string UserThumbnailBytes { get; set; }
	}

	/// <summary>
	/// Pairs a thread id with the value in AssignToDoctor; both default to 0 when not set.
	/// </summary>
	public class ObjDoctorAssignedList
	{
			public int ThreadID { get; set; }

			public int AssignToDoctor { get; set; }
	}

	/// <summary>
	/// Minimal deletion marker: a post id, its thread id and a flag that defaults to false.
	/// </summary>
	public class DeletePostThreadList
	{
		public int PostId { get; set; }

		public int ThreadID { get; set; }

		public bool IsDeleted { get; set; }
	}

}
