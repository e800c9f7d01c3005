/*
 * Defines records for posts in a thread and for the text, audio, video and photo content attached
 * to them. It also defines TodayThreadPostDetailsListModel, which carries a success flag, an error
 * message and one list per record kind. Each content record holds a ThreadID and a post id, the
 * same two keys an ObjPostList carries. Every list on the model is null until it is assigned.
 */
using System;
using System.Collections.Generic;

namespace CynoRex.Models.WebApiModelAsync
{
    public class ObjPostList
    {
        public int PostId { get; set; }
        public int ThreadID { get; set; }
        public int UserId { get; set; }
        public int ParentID { get; set; }
        public int sequenceid { get; set; }
        public string PhotoPath { get; set; }
        public string Username { get; set; }
        public bool flag { get; set; }
        public string CreatedDate { get; set; }
        public string RefreshDateTime { get; set; }
        public bool PostRestrict { get; set; }
        public bool ThreadRestrict { get; set; }
        public int CreatedBy { get; set; }
        public string Masked { get; set; }
        /// <summary>
        /// IsDeleted and ForwardStatus are bools here, whereas ObjTodayThreadDetailsList keeps
        /// ForwardStatus as a string.
        /// </summary>
        public bool IsDeleted { get; set; }
        public bool ForwardStatus { get; set; }

    }
    public class ObjTextPostedList
    {
        /// <summary>
        /// Uses PostId with a lower-case d, while the audio, video and photo records use PostID.
        /// Code reading these records must use each class's own spelling.
        /// </summary>
        public int TextPostedId { get; set; }
        public int ThreadID { get; set; }
        public int PostId { get; set; }
        public string Text { get; set; }
        public string CreatedDate { get; set; }
        public int CreatedBy { get; set; }
        public string RefreshDateTime { get; set; }
    }
    public class ObjAudioPostedList
    {
        public int AudioPostID { get; set; }
        public int ThreadID { get; set; }
        public int PostID { get; set; }
        public string AudioURL { get; set; }
        public string AudioThumbnailURL { get; set; }
        public string AudioFileName { get; set; }
        public string CreatedDate { get; set; }
        /// <summary>
        /// ContentLength is an int, so the largest value it can hold is int.MaxValue.
        /// </summary>
        public int ContentLength { get; set; }
        public string FileName { get; set; }
        public string ContentType { get; set; }
        /// <summary>
        /// Base64 and ByteStream are both strings, so neither of them holds raw bytes.
        /// </summary>
        public string Base64 { get; set; }
        public string ByteStream { get; set; }
        public int CreatedBy { get; set; }
        public string RefreshDateTime { get; set; }

    }
    public class ObjVideoPostedList
    {
        public int VideoPostID { get; set; }
        public int PostID { get; set; }
        public int ThreadID { get; set; }
        public string VideoURL { get; set; }
        public string VideoThumbnailURL { get; set; }
        public string CreatedDate { get; set; }
        public int ContentLength { get; set; }
        public string FileName { get; set; }
        public string ContentType { get; set; }
        public string Base64 { get; set; }
        public string ByteStream { get; set; }
        public int CreatedBy { get; set; }
        public string RefreshDateTime { get; set; }
        /// <summary>
        /// VideoThumbnailBytes is a string, while ObjPhotoPostedList.PhotoThumbnailBytes is a byte
        /// array, so thumbnail handling differs between the two.
        /// </summary>
        public string VideoThumbnailBytes { get; set; }
    }

    public class ObjPhotoPostedList
    {
        public int PhotoPostID { get; set; }
        public int PostID { get; set; }
        public int ThreadID { get; set; }
        public string PhotoURL { get; set; }
        public string PhotoThumbNailURL { get; set; }
        public string CreatedDate { get; set; }
        public int ContentLength { get; set; }
        public string FileName { get; set; }
        public string ContentType { get; set; }
        public string Base64 { get; set; }
        public string ByteStream { get; set; }
        public int CreatedBy { get; set; }
        public string RefreshDateTime { get; set; }
        public string PhotoFileName { get; set; }
        public byte[] PhotoThumbnailBytes { get; set; }
    }
    public class ObjDeletePostThreadList
    {
        public int ThreadID { get; set; }
        public int PostID { get; set; }
        public bool IsDeleted { get; set; }
    }
    public class TodayThreadPostDetailsListModel
    {
        public bool IsSuccessful { get; set; }
        public string ErrorMessage { get; set; }
        public bool MRcode { get; set; }
        /// <summary>
        /// This is a list of Object, not of ObjTodayThreadDetailsList as in
        /// TodayThreadDetailsListModel. Its entries need a cast or conversion before their
        /// properties can be read.
        /// </summary>
        public List<Object> objTodayThreadDetailsList { get; set; }
        public List<ObjPostList> objPostList { get; set; }
        public List<ObjTextPostedList> objTextPostedList { get; set; }
        public List<ObjAudioPostedList> objAudioPostedList { get; set; }
        public List<ObjVideoPostedList> objVideoPostedList { get; set; }
        public List<ObjPhotoPostedList> objPhotoPostedList { get; set; }
        public List<ObjMyReportList> ObjMyReportList { get; set; }
        public List<ObjMyPrescriptionsList> ObjMyPrescriptionsList { get; set; }
        /// <summary>
        /// Declared as IList while the other collections are List, so any IList implementation, an
        /// array included, can be assigned.
        /// </summary>
        public IList<ObjDeletePostThreadList> objDeletePostThreadList { get; set; }
    }

}
