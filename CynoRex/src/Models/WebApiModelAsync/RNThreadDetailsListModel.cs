/*
 * Plain auto-property classes for thread rows, thread update and delete markers, a
 * last-thread-number record, and a container. The container groups lists of these with a success
 * flag and two string messages. No class computes anything. Every collection starts null, and rows
 * link only through ThreadID and related integer IDs.
 */
using System;
using System.Collections.Generic;
namespace CynoRex.Models.WebApiModelAsync {
    /// <summary>
    /// A flattened row mixing thread, post and user fields. The post content members are
    /// object-typed, and CountryCode is object here although other classes type it as string.
    /// </summary>
    public class ObjReportNowThreadDetailsList {
        public int ThreadID { get; set; }
        public int UserId { get; set; }
        public String Title { get; set; }
        public String RefershDateTime { get; set; }
        public String Username { get; set; }
        public String FirstName { get; set; }
        public String CreatedDate { get; set; }
        public String LastUpdated { get; set; }
        public String ContentType { get; set; }
        public String TextMessage { get; set; }
        /// <summary>
        /// Timestamps here are strings, so ordering by them is by text rather than by time.
        /// </summary>
        public String PostTimeStamp { get; set; }
        public int Linkid { get; set; }
        public int RoleID { get; set; }
        public int AssignToDoctor { get; set; }
        public String Owner { get; set; }
        public int LinkPostId { get; set; }
        public String ForwardStatus { get; set; }
        public int CreatedBy { get; set; }
        public int ThreadPostId { get; set; }
        public int ParentID { get; set; }
        /// <summary>
        /// The restriction flags default to false, so an unset row reads as unrestricted.
        /// </summary>
        public bool PostRestrict { get; set; }
        public bool ThreadRestrict { get; set; }
        public int PostId { get; set; }
        public int PostLinkId { get; set; }
        public String PostStatusType { get; set; }
        public String ForwardStatusType { get; set; }
        public String PhotoPath { get; set; }
        public String ImageFileName { get; set; }
        public Byte[] ThumbnailBytes { get; set; }
        public int ContentTypeId { get; set; }
        public String ContentTypeName { get; set; }
        public String Masked { get; set; }
        public bool IsDeleted { get; set; }
        public Byte[] ContentImageBytes { get; set; }
        public Object objTextPostedList { get; set; }
        public object objAudioPostedList { get; set; }
        public Object objVideoPostedList { get; set; }
        public Object objPhotoPostedList { get; set; }
        public object objUserIdsList { get; set; }

        public int CountryID { get; set; }
        public Object CountryCode { get; set; }
        public int ActiveStatus { get; set; }
        public String ActiveStatusName { get; set; }
        public String DoctorName { get; set; }
        public bool ThreadIsUpdated { get; set; }

    }
    /// <summary>
    /// Has the same six members as ObjThreadDeleteList, but the two are distinct types with no
    /// shared base. A value of one cannot be passed where the other is expected without copying
    /// each property.
    /// </summary>
    public class ObjThreadUpdateList{
    public int ThreadID { get; set; }
    public String Title { get; set; }
   public bool ThreadIsDeleted { get; set; }
   public bool ThreadIsUpdated { get; set; }
   public int ActiveStatus { get; set; }
    public String StatusName { get; set; }
    }

    public class ObjThreadDeleteList
    {
        public int ThreadID { get; set; }
        public String Title { get; set; }
        public bool ThreadIsDeleted { get; set; }
        public bool ThreadIsUpdated { get; set; }
        public int ActiveStatus { get; set; }
        public String StatusName { get; set; }
    }

    public class ObjReportNowThreadDelete{
    public int ThreadID { get; set; }
    public String Title { get; set; }
    public bool IsDeleted { get; set; }
   
    }
    /// <summary>
    /// LastThreadId is decimal while ThreadID is int, so using it as a thread ID needs an explicit
    /// cast. For example, (int)42.7m truncates to 42, and any value outside int range throws
    /// OverflowException.
    /// </summary>
    public class ObjLastThreadNumber{
    public decimal LastThreadId { get; set; }
    }

    /// <summary>
    /// The update and delete collections are declared as IList rather than List, so any
    /// implementation can be assigned. All collections start null.
    /// </summary>
    public class RNThreadDetailsListModel {
        public bool IsSuccessful { get; set; }
        public String SuccessMessage { get; set; }
        public String ErrorMessage { get; set; }
        public List<ObjReportNowThreadDetailsList> objReportNowThreadDetailsList { get; set; }
        /// <summary>
        /// The post content lists hold plain objects, so each item must be cast or inspected before
        /// use.
        /// </summary>
        public List<object> objReportNowPostList { get; set; }
        public List<object> objTextPostedList { get; set; }
        public List<object> objAudioPostedList { get; set; }
        public List<object> objVideoPostedList { get; set; }
        public List<object> objPhotoPostedList { get; set; }
        public List<ObjReportNowThreadDelete> objReportNowThreadDelete { get; set; }
        public List<ObjLastThreadNumber> objLastThreadNumberList { get; set; }
        public IList<ObjThreadUpdateList> objThreadUpdateList { get; set; }
        public IList<ObjThreadDeleteList> objThreadDeleteList { get; set; } 
    }
}
