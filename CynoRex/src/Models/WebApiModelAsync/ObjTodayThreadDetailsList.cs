/*
 * Describes the entries of a thread list and the response model that carries them.
 * TodayThreadDetailsListModel holds a typed list of ObjTodayThreadDetailsList alongside Object
 * lists for posts and content, plus update and delete lists. Each thread entry can hold its own
 * text, audio, video and photo content in properties typed as Object. Neither class has logic, and
 * all lists start as null.
 */
using System;
using System.Collections.Generic;

namespace CynoRex.Models.WebApiModelAsync
{
    public class ObjTodayThreadDetailsList
    {
        public int ThreadID { get; set; }
        public int UserId { get; set; }
        public string UserPhotoPath { get; set; }
        public int RoleID { get; set; }
        public string Title { get; set; }
        public string RefershDateTime { get; set; }
        public string Username { get; set; }
        public string FirstName { get; set; }
        public string CreatedDate { get; set; }
        public string LastUpdated { get; set; }
        public string ContentType { get; set; }
        public string TextMessage { get; set; }
        public string PostTimeStamp { get; set; }
        public int Linkid { get; set; }
        public string Owner { get; set; }
        public int LinkPostId { get; set; }
        /// <summary>
        /// ForwardStatus is a string here, while TodayForwardStatus below is a bool.
        /// </summary>
        public string ForwardStatus { get; set; }
        public int CreatedBy { get; set; }
        public int ThreadPostId { get; set; }
        public int ParentID { get; set; }
        public bool PostRestrict { get; set; }
        public bool ThreadRestrict { get; set; }
        /// <summary>
        /// These four content properties are typed as Object, so anything stored in them must be
        /// cast back to its concrete type before its members can be used.
        /// </summary>
        public Object objTextPostedList { get; set; }
        public Object objAudioPostedList { get; set; }
        public Object objVideoPostedList { get; set; }
        public Object objPhotoPostedList { get; set; }
        public int ContentTypeId { get; set; }
        public string ContentTypeName { get; set; }
        /// <summary>
        /// ContentImageBytes holds raw bytes, unlike the string Base64 fields on the posted content
        /// records.
        /// </summary>
        public byte[] ContentImageBytes { get; set; }
        public bool TodayForwardStatus { get; set; }
        public bool IsDeleted { get; set; }
        public bool ThreadIsUpdated { get; set; }
       
    }
   
    public class TodayThreadDetailsListModel
    {
        public bool IsSuccessful { get; set; }
        /// <summary>
        /// ErrorMessage is Object here, but a string on TodayThreadPostDetailsListModel and
        /// ThreadForwardUsersListAsync.
        /// </summary>
        public Object ErrorMessage { get; set; }
        public List<ObjTodayThreadDetailsList>  objTodayThreadDetailsList { get; set; }
        public List<Object> objPostList { get; set; }
        public List<Object> objTextPostedList { get; set; }
        public List<Object> objAudioPostedList { get; set; }
        public List<Object> objVideoPostedList { get; set; }
        public List<Object> objPhotoPostedList { get; set; }
        public IList<ObjThreadUpdateList> ObjThreadUpdateList { get; set; }
        public IList<ObjThreadDeleteList> ObjThreadDeleteList { get; set; }
    }

}
