/*
 * Stores batches of thread posts received from the web API in local database tables and reads them
 * back, all through the shared connection ApiConstants._gbconnection. SaveTodayPostListToDB is the
 * entry point for a batch. It prepares a last-refresh record, inserts the post rows and then the
 * text, audio, photo, video, report and prescription rows. After that it saves the refresh record
 * and finally applies the batch's deletions. Photo and video inserts also write thumbnail bytes to
 * files through PCLHsFileSystem and keep each file path in its row. The static Get methods each
 * query one table by item, post or thread id, and most methods catch their failures and return
 * false, null or an empty list instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;

using PCLStorage;
using CynoRex.PCLUtils;
using CynoRex;
using CynoRex.Models.WebApiModelAsync;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.DataBase.DBInterfaces;

namespace CynoRex.Services.DataBase.DBServices
{
    /// <summary>
    /// The class has no fields, so it keeps no state of its own. All persistent state lives in the
    /// shared connection and in the refresh records handled by PostLastRefreshDBServices. The read
    /// methods and the report and prescription inserts are static, so callers can use them without
    /// an instance.
    /// </summary>
    public class TodayPostListDBServices:ITodayPostListDBServices
    {

        /// <summary>
        /// Returns false only when the batch has neither posts nor deletions, because nothing runs
        /// in that case. Otherwise Result is set by whichever branch runs and is true on a normal
        /// return, even if individual inserts fail. For example, a batch with no posts and two
        /// deletions builds no refresh record, and ToadyInsertPostList returns false at once. Any
        /// child lists are still stored, the two posts are deleted, and the method returns true.
        /// </summary>
        public async Task<bool> SaveTodayPostListToDB(TodayThreadPostDetailsListModel ObjTodayPostListFromThreadAPI, string ApiType)
        {
            bool Result = false;
            PostLastRefreshDBServices _objPostLastRefreshDBServices = new PostLastRefreshDBServices();
            CynoRex.Services.DataBase.Tables.postlastrefreshapi objpostlastrefreshapi = null;
          // Both the posts and the deletions are counted here. A batch that carries only child
          // lists, such as text or reports, with no posts and no deletions, is skipped entirely
          // and none of it is stored.
          if ((ObjTodayPostListFromThreadAPI.objPostList != null && ObjTodayPostListFromThreadAPI.objPostList.Count > 0) || (ObjTodayPostListFromThreadAPI.objDeletePostThreadList != null && ObjTodayPostListFromThreadAPI.objDeletePostThreadList.Count > 0))
            {
                // The refresh record is built only when there are posts, because its thread id and
                // refresh time are taken from the first post of the batch.
                if (ObjTodayPostListFromThreadAPI.objPostList != null && ObjTodayPostListFromThreadAPI.objPostList.Count > 0)
                {
                    objpostlastrefreshapi = new CynoRex.Services.DataBase.Tables.postlastrefreshapi();
                    // The refresh record for this list always uses api id 157. The lookup further
                    // down uses the same value to find the previous record for the thread.
                    objpostlastrefreshapi.id = 157;
                    objpostlastrefreshapi.threadid = ObjTodayPostListFromThreadAPI.objPostList[0].ThreadID;
                    objpostlastrefreshapi.lastupdateddate = ObjTodayPostListFromThreadAPI.objPostList[0].RefreshDateTime;
                    // When the server sets MRcode, the flag is recorded and a boundary post id is
                    // chosen from the batch according to ApiType.
                    if (ObjTodayPostListFromThreadAPI.MRcode == true)
                    {
                        objpostlastrefreshapi.mrcode = ObjTodayPostListFromThreadAPI.MRcode;

                        // string.Equals here is ordinal and case-sensitive, so only the exact
                        // texts LoadEarlier and InitialPosts match. Any other value leaves
                        // lastpostid unset, and a null ApiType throws at this call.
                        if (ApiType.Equals("LoadEarlier"))
                        {
                            // For example, with posts 101, 102 and 103 in the batch, LoadEarlier
                            // stores 101 as the boundary and InitialPosts stores 103.
                            objpostlastrefreshapi.lastpostid = ObjTodayPostListFromThreadAPI.objPostList[0].PostId;
                        }
                        else if (ApiType.Equals("InitialPosts"))
                        {
                            objpostlastrefreshapi.lastpostid = ObjTodayPostListFromThreadAPI.objPostList.Last().PostId;
                        }
                    }
                    else
                    {
                        // When MRcode is false, the stored record decides the outcome. That record
                        // is looked up by id 157 and by ApiConstants.ThreadID rather than by the
                        // ThreadID of the batch's first post.
                        List<postlastrefreshapi> SelectPostLastRefreshApiAPIID = _objPostLastRefreshDBServices.SelectWithApiID(157, CynoRex.PCLUtils.ApiConstants.ThreadID);
                        try
                        {
                            // For example, take a stored record with mrcode true and lastpostid
                            // 40. An InitialPosts batch keeps true and 40, while a LoadEarlier
                            // batch starting at post 12 gives mrcode false and lastpostid 12.
                            if (SelectPostLastRefreshApiAPIID.Count > 0)
                            {
                                if (SelectPostLastRefreshApiAPIID[0].mrcode == true)
                                {
                                    if (ApiType.Equals("LoadEarlier"))
                                    {
                                        objpostlastrefreshapi.mrcode = ObjTodayPostListFromThreadAPI.MRcode;
                                        objpostlastrefreshapi.lastpostid = ObjTodayPostListFromThreadAPI.objPostList[0].PostId;
                                    }
                                    else if (ApiType.Equals("InitialPosts"))
                                    {
                                        // InitialPosts copies both stored values unchanged, so
                                        // reloading from the start keeps the boundary that was
                                        // recorded earlier.
                                        objpostlastrefreshapi.mrcode = SelectPostLastRefreshApiAPIID[0].mrcode;
                                        objpostlastrefreshapi.lastpostid = SelectPostLastRefreshApiAPIID[0].lastpostid;
                                    }
                                }
                                else
                                {
                                    // The stored record already had mrcode false, so the new
                                    // record also gets false and lastpostid 0, whatever the
                                    // ApiType.
                                    objpostlastrefreshapi.mrcode = ObjTodayPostListFromThreadAPI.MRcode;
                                    objpostlastrefreshapi.lastpostid = 0;
                                }

                            }
                            else
                            {
                                // With no stored record, the boundary is chosen the same way as in
                                // the MRcode-true branch, but mrcode is stored as false.
                                objpostlastrefreshapi.mrcode = ObjTodayPostListFromThreadAPI.MRcode;

                                if (ApiType.Equals("LoadEarlier"))
                                {
                                    objpostlastrefreshapi.lastpostid = ObjTodayPostListFromThreadAPI.objPostList[0].PostId;
                                }
                                else if (ApiType.Equals("InitialPosts"))
                                {
                                    objpostlastrefreshapi.lastpostid = ObjTodayPostListFromThreadAPI.objPostList.Last().PostId;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Errors inside this block, such as a null list from the lookup, are
                            // swallowed. The record keeps whatever fields were set before the
                            // failure and is still saved later if it has a refresh time.
                            ex.ToString();
                        }
                       
                    }
                    // This is set as soon as there are posts and before anything is written. A
                    // batch with posts therefore reports true even if every insert below fails.
                    Result = true;
                }
                // Child parts and deletions are handled after the posts, whatever
                // ToadyInsertPostList reports. It returns the outcome of the last post insert only,
                // so a post that is already stored, or a batch with deletions but no posts, does
                // not stop the rest of the batch.
                await ToadyInsertPostList(ObjTodayPostListFromThreadAPI.objPostList);
                {

                    // Each child list is stored only when it is non-empty. Each one that runs sets
                    // Result to true whatever its insert method returns. The calls are awaited one
                    // after another, so the text, audio, photo, video, report and prescription
                    // writes never overlap.
                    if (ObjTodayPostListFromThreadAPI.objTextPostedList != null && ObjTodayPostListFromThreadAPI.objTextPostedList.Count > 0)
                    {
                        await TodayInsertTextPostList(ObjTodayPostListFromThreadAPI.objTextPostedList);
                        Result = true;
                    }

                    if (ObjTodayPostListFromThreadAPI.objAudioPostedList != null && ObjTodayPostListFromThreadAPI.objAudioPostedList.Count > 0)
                    {
                        // The audio folder is obtained from PCLHsFileSystem under the name
                        // TodayAudio and handed to the audio insert.
                        IFolder audioonthreadImagesfolder = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("TodayAudio");
                        await TodayInsertAudioPostList(ObjTodayPostListFromThreadAPI.objAudioPostedList, audioonthreadImagesfolder);
                        Result = true;
                    }

                    if (ObjTodayPostListFromThreadAPI.objPhotoPostedList != null && ObjTodayPostListFromThreadAPI.objPhotoPostedList.Count > 0)
                    {
                        // Photo thumbnail files are written into the TodayPhotoThumbnail folder by
                        // TodayInsertPhotoPostList, one file for each photo that carries thumbnail
                        // bytes.
                        IFolder photoonthreadThumbnailfolder = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("TodayPhotoThumbnail");
                        await TodayInsertPhotoPostList(ObjTodayPostListFromThreadAPI.objPhotoPostedList, photoonthreadThumbnailfolder);
                        Result = true;
                    }


                    if (ObjTodayPostListFromThreadAPI.objVideoPostedList != null && ObjTodayPostListFromThreadAPI.objVideoPostedList.Count > 0)
                    {
                        // Video thumbnails are written into the folder named PostVideoFolder
                        // rather than a folder with a Today prefix.
                        IFolder videoonthreadThumbnailfolder = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("PostVideoFolder");
                        await TodayInsertVideoPostList(ObjTodayPostListFromThreadAPI.objVideoPostedList, videoonthreadThumbnailfolder);
                        Result = true;
                    }

                    if (ObjTodayPostListFromThreadAPI.ObjMyReportList != null && ObjTodayPostListFromThreadAPI.ObjMyReportList.Count > 0)
                    {
                        // Reports and prescriptions use the static inserts that retry as Update
                        // when Insert throws. Items that cannot be inserted are therefore written
                        // through the update path instead of being skipped.
                        await TodayInsertReportsPostList(ObjTodayPostListFromThreadAPI.ObjMyReportList);
                        Result = true;
                    }

                    if (ObjTodayPostListFromThreadAPI.ObjMyPrescriptionsList != null && ObjTodayPostListFromThreadAPI.ObjMyPrescriptionsList.Count > 0)
                    {
                        await TodayInsertPrescriptionsPostList(ObjTodayPostListFromThreadAPI.ObjMyPrescriptionsList);
                        Result = true;
                    }

                    // The record is saved only when the first post carried a refresh time, and
                    // only after the batch's posts and their parts are stored. Without one, the
                    // previous record stays as it was.
                    if (objpostlastrefreshapi != null && objpostlastrefreshapi.lastupdateddate != null && objpostlastrefreshapi.lastupdateddate != "")
                    {
                        _objPostLastRefreshDBServices.InsertApiIDThreadIDRefresh(objpostlastrefreshapi);
                    }

                    // Deletions run last, after every insert, so a post id listed both in
                    // objPostList and in objDeletePostThreadList ends up removed along with its
                    // child rows. Any exception raised by this check is caught here.
                    try
                    {
                        if (ObjTodayPostListFromThreadAPI.objDeletePostThreadList.Count > 0 && ObjTodayPostListFromThreadAPI.objDeletePostThreadList != null)
                        {
                            // DeleteDisPostList runs synchronously and catches its own errors, and
                            // its return value is not used here.
                            DeleteDisPostList(ObjTodayPostListFromThreadAPI.objDeletePostThreadList);
                            Result = true;
                        }
                    }
                    catch (Exception e)
                    {
                        e.Message.ToString();
                    }

                }
            }
            // On a normal return this is false only when the outer condition failed. Inside that
            // branch, either the posts or the deletions always set Result to true.
            return Result;
        }


        /// <summary>
        /// Removes each listed post id from the post table and from six child tables: audio, photo,
        /// text, video, forwarded reports and forwarded prescriptions. Each statement runs on its
        /// own, so an exception stops the loop, and rows removed by earlier statements stay
        /// removed. A null list also throws inside the try, and that exception is swallowed.
        /// </summary>
        public bool DeleteDisPostList(IList<ObjDeletePostThreadList> delpostlist)
        {
            bool result = false;
            try
            {
                // For example, for ids 5 and 9, fourteen DELETE statements run, seven per id, in
                // the table order below. Ids with no matching rows simply delete nothing.
                for (int i = 0; i < delpostlist.Count; i++)
                {
                    CynoRex.PCLUtils.ApiConstants._gbconnection.Execute("delete from post where postid = ?", delpostlist[i].PostID);
                    CynoRex.PCLUtils.ApiConstants._gbconnection.Execute("delete from audiopost where postid = ?", delpostlist[i].PostID);
                    CynoRex.PCLUtils.ApiConstants._gbconnection.Execute("delete from photopost where postid = ?", delpostlist[i].PostID);
                    CynoRex.PCLUtils.ApiConstants._gbconnection.Execute("delete from textpost where postid = ?", delpostlist[i].PostID);
                    CynoRex.PCLUtils.ApiConstants._gbconnection.Execute("delete from videopost where postid = ?", delpostlist[i].PostID);
                    CynoRex.PCLUtils.ApiConstants._gbconnection.Execute("delete from fwdreports where PostID = ?", delpostlist[i].PostID);
                    CynoRex.PCLUtils.ApiConstants._gbconnection.Execute("delete from fwdprescription where PostId = ?", delpostlist[i].PostID);
                }

            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
            return result;
        }


        /// <summary>
        /// Copies each API post into a post row and inserts it. The user image name and thumbnail
        /// are stored as empty strings, and sequenceid is converted to text. A failed insert is
        /// caught and the loop goes on, so the returned flag reflects only the last post. With
        /// three posts where the second insert fails, it returns true. Null or empty input returns
        /// false without touching the database. The method contains no await, so its work is
        /// finished before the task is returned.
        /// </summary>
        public async Task<bool> ToadyInsertPostList(List<ObjPostList> postlist)
        {
            bool Result = false;

            if (postlist != null && postlist.Count > 0)
            {
                for (int i = 0; i < postlist.Count; i++)
                {
                    post objpost = new post();
                    // Each postlist.ToList() call builds a new copy of the list, and only the
                    // element at index i is read from that copy.
                    objpost.threadid = postlist.ToList()[i].ThreadID;
                    objpost.postid = postlist.ToList()[i].PostId;
                    objpost.userid = postlist.ToList()[i].UserId;
                    objpost.parentid = postlist.ToList()[i].ParentID;
                    objpost.sequenceid = postlist.ToList()[i].sequenceid.ToString();
                    objpost.UserImageFileName = "";
                    objpost.UserThumbnailBytes = "";
                    objpost.username = postlist.ToList()[i].Username;
                    objpost.flag = postlist.ToList()[i].flag;
                    objpost.createddate = postlist.ToList()[i].CreatedDate;
                    objpost.refreshdatetime = postlist.ToList()[i].RefreshDateTime;
                    objpost.postrestrict = postlist.ToList()[i].PostRestrict;
                    objpost.threadrestrict = postlist.ToList()[i].ThreadRestrict;
                    objpost.forwardstatus = postlist.ToList()[i].ForwardStatus;
                    objpost.isdeleted = postlist.ToList()[i].IsDeleted;
                    objpost.createdby = postlist.ToList()[i].CreatedBy;
                    objpost.masked = postlist.ToList()[i].Masked;
                    try
                    {
                        CynoRex.PCLUtils.ApiConstants._gbconnection.Insert(objpost);
                        Result = true;
                    }
                    catch (Exception e)
                    {
                        Result = false;
                    }

                }
            }
            return Result;
        }


        /// <summary>
        /// Uses the same pattern as ToadyInsertPostList for text parts: one textpost row per item
        /// with flag stored as false. The result reflects only the last insert, and null or empty
        /// input returns false.
        /// </summary>
        public async Task<bool> TodayInsertTextPostList(List<ObjTextPostedList> textpostlist)
        {
            bool Result = false;
            if (textpostlist != null && textpostlist.Count > 0)
            {
                for (int i = 0; i < textpostlist.Count; i++)
                {
                    textpost objtextpostpage = new textpost();
                    objtextpostpage.textpostid = textpostlist.ToList()[i].TextPostedId;
                    objtextpostpage.threadid = textpostlist.ToList()[i].ThreadID;
                    objtextpostpage.postid = textpostlist.ToList()[i].PostId;                   
                    objtextpostpage.text = textpostlist.ToList()[i].Text;
                    objtextpostpage.flag = false;
                    objtextpostpage.createddate = textpostlist.ToList()[i].CreatedDate;
                    objtextpostpage.refreshdatetime = textpostlist.ToList()[i].RefreshDateTime;
                    try
                    {
                        CynoRex.PCLUtils.ApiConstants._gbconnection.Insert(objtextpostpage);
                        Result = true;
                    }
                    catch (Exception e)
                    {
                        Result = false;
                    }
                }
            }
            return Result;
        }


        /// <summary>
        /// Inserts one audiopost row per item and records only the file name. audiolocalpath starts
        /// empty, and the result reflects the last insert only.
        /// </summary>
        public async Task<bool> TodayInsertAudioPostList(List<ObjAudioPostedList> audiopostlist, IFolder ifolder)
        {
            bool Result = false;
            if (audiopostlist != null && audiopostlist.Count > 0)
            {
                for (int i = 0; i < audiopostlist.Count; i++)
                {
                    audiopost objaudiopostpage = new audiopost();
                    objaudiopostpage.audiopostid = audiopostlist.ToList()[i].AudioPostID;
                    objaudiopostpage.threadid = audiopostlist.ToList()[i].ThreadID;
                    objaudiopostpage.postid = audiopostlist.ToList()[i].PostID;
                    objaudiopostpage.audiofilename = audiopostlist.ToList()[i].AudioFileName;
                    objaudiopostpage.audiolocalpath = "";               
                    objaudiopostpage.createdby = audiopostlist.ToList()[i].CreatedBy;
                    objaudiopostpage.createddate = audiopostlist.ToList()[i].CreatedDate;
                    objaudiopostpage.refreshdatetime = audiopostlist.ToList()[i].RefreshDateTime;
                    try
                    {
                        CynoRex.PCLUtils.ApiConstants._gbconnection.Insert(objaudiopostpage);
                        Result = true;
                    }
                    catch (Exception e)
                    {
                        Result = false;
                    }
                }
            }
            return Result;
        }

        /// <summary>
        /// Inserts one photopost row per item. For items with thumbnail bytes it also writes those
        /// bytes to a file in Ifolder. The thumbnail is kept twice: Base64-encoded in
        /// photothumbnailbytes, and as a file whose path goes into photothumbnaillocalfilepath.
        /// photobytes and the large-image path stay empty, and flag is set to true.
        /// </summary>
        public async Task<bool> TodayInsertPhotoPostList(List<ObjPhotoPostedList> photopostlist, IFolder Ifolder)
        {
            bool Result = false;

            if (photopostlist != null && photopostlist.Count > 0)
            {
                for (int i = 0; i < photopostlist.Count; i++)
                {
                    photopost objPhotopostpage = new photopost();
                    objPhotopostpage.photopostid = photopostlist.ToList()[i].PhotoPostID;
                    objPhotopostpage.threadid = photopostlist.ToList()[i].ThreadID;
                    objPhotopostpage.postid = photopostlist.ToList()[i].PostID;
                    objPhotopostpage.photofilename = photopostlist.ToList()[i].PhotoFileName;
                    objPhotopostpage.photobytes = "";
                    objPhotopostpage.flag = true;
                    objPhotopostpage.createddate = photopostlist.ToList()[i].CreatedDate;
                    // Null bytes store an empty string instead of being encoded. For example, the
                    // three bytes 1, 2 and 3 are stored as the four-character text AQID.
                    objPhotopostpage.photothumbnailbytes = photopostlist.ToList()[i].PhotoThumbnailBytes != null ? Convert.ToBase64String(photopostlist.ToList()[i].PhotoThumbnailBytes) : "";
                    objPhotopostpage.photolargelocalfilepath = "";
                    objPhotopostpage.refreshdatetime = photopostlist.ToList()[i].RefreshDateTime;
                    try
                    {
                        if (photopostlist.ToList()[i].PhotoThumbnailBytes != null)
                        {
                            // The bytes go to StoreThumbnailImagesFile_Bytes together with the
                            // text TPPThumbnail, and the string it returns is saved as the row's
                            // local path.
                            string thumbnailimagelocalpath = await PCLHsFileSystem.StoreThumbnailImagesFile_Bytes(Ifolder, photopostlist.ToList()[i].PhotoThumbnailBytes, "TPPThumbnail");

                            objPhotopostpage.photothumbnaillocalfilepath = thumbnailimagelocalpath;
                        }

                        else
                        {
                            objPhotopostpage.photothumbnaillocalfilepath = "";
                        }
                    }
                    catch (Exception exp)
                    {
                        exp.ToString();
                        // A failed file write does not drop the row. The path is blanked and the
                        // insert below still runs, so the Base64 copy is the only thumbnail left.
                        objPhotopostpage.photothumbnaillocalfilepath = "";
                    }

                    try
                    {
                        CynoRex.PCLUtils.ApiConstants._gbconnection.Insert(objPhotopostpage);
                        Result = true;
                    }
                    catch (Exception e)
                    {
                        Result = false;
                    }
                }
            }
            return Result;
        }

        /// <summary>
        /// Inserts one videopost row per item. The video URL is kept in videofilename and the
        /// thumbnail URL in videobytes. VideoThumbnailBytes arrives as Base64 text, which is
        /// decoded and written to a file in Folder, and that file's path is saved in
        /// videothumbnailImagelocalpath.
        /// </summary>
        public async Task<bool> TodayInsertVideoPostList(List<ObjVideoPostedList> videopostlist, IFolder Folder)
        {
            bool Result = false;
            if (videopostlist != null && videopostlist.Count > 0)
            {
                for (int i = 0; i < videopostlist.Count; i++)
                {
                    videopost objvideopostpage = new videopost();
                    objvideopostpage.videopostid = videopostlist.ToList()[i].VideoPostID;
                    objvideopostpage.threadid = videopostlist.ToList()[i].ThreadID;
                    objvideopostpage.postid = videopostlist.ToList()[i].PostID;
                    objvideopostpage.videofilename = videopostlist.ToList()[i].VideoURL;
                    objvideopostpage.videobytes = videopostlist.ToList()[i].VideoThumbnailURL;
                    objvideopostpage.videofulllocalpath = "";
                    objvideopostpage.createddate = videopostlist.ToList()[i].CreatedDate;
                    objvideopostpage.refreshdatetime = videopostlist.ToList()[i].RefreshDateTime;
                    try
                    {
                        if (videopostlist.ToList()[i].VideoThumbnailBytes != null)
                        {
                            // Convert.FromBase64String throws FormatException on malformed text.
                            // That error and any file error are caught below, which leaves the
                            // path empty while the row is still inserted.
                            string thumbnailvideolocalpath = await PCLHsFileSystem.StoreThumbnailImagesFile_Bytes(Folder, Convert.FromBase64String(videopostlist.ToList()[i].VideoThumbnailBytes), "TPPVideoThumbnail");
                            objvideopostpage.videothumbnailImagelocalpath = thumbnailvideolocalpath;

                        }
                        else
                        {
                            objvideopostpage.videothumbnailImagelocalpath = "";
                        }
                    }
                    catch (Exception exp)
                    {
                        exp.ToString();
                        objvideopostpage.videothumbnailImagelocalpath = "";
                    }
                    try
                    {
                        CynoRex.PCLUtils.ApiConstants._gbconnection.Insert(objvideopostpage);
                        Result = true;
                    }
                    catch (Exception e)
                    {
                        Result = false;
                    }
                }
            }
            return Result;
        }


        #region DeleteTodayPostFromDB
        /// <summary>
        /// Removes only the post row with this postid. Child rows in the text, media, report and
        /// prescription tables are left in place, unlike in DeleteDisPostList. Returns true
        /// whenever the statement runs without error, even if no row matched.
        /// </summary>
        public async Task<bool> DeleteTodayPostFromDB(int threadId, int postid)
        {
            bool result = false;
            try
            {
                CynoRex.PCLUtils.ApiConstants._gbconnection.Execute("delete from post where postid = ?", postid);
                result = true;
            }
            catch (Exception ex)
            {
                result = false;
                ex.ToString();
            }
            return result;
        }
        #endregion



        #region public Task<VideoPost> GetVideoPostListbyVideoIDFromDB(int videoid)
        /// <summary>
        /// Looks up videopost rows by videopostid and returns a copy of one of them. It returns
        /// null when nothing matches or the query throws. The loop builds a fresh object for each
        /// match, so with several matches the last one wins. Local paths and the refresh time are
        /// not copied and come back with default values.
        /// </summary>
        public async static Task<videopost> GetVideoPostListbyVideoIDFromDB(int VideoID)
        {
            videopost objvideopost = null;
            try
            {
                CynoRex.PCLUtils.ApiConstants._gbconnection.Table<CynoRex.Services.DataBase.Tables.videopost>();
                List<videopost> lcstatusretval = CynoRex.PCLUtils.ApiConstants._gbconnection.Table<CynoRex.Services.DataBase.Tables.videopost>().Where(t => t.videopostid == VideoID).ToList();
                

                if (lcstatusretval != null && lcstatusretval.Count > 0)
                {
                    for (int i = 0; i < lcstatusretval.Count; i++)

                    {
                        objvideopost = new videopost();
                        objvideopost.videopostid = lcstatusretval.ToList()[i].videopostid;
                        objvideopost.threadid = lcstatusretval.ToList()[i].threadid;
                        objvideopost.postid = lcstatusretval.ToList()[i].postid;
                        objvideopost.videofilename = lcstatusretval.ToList()[i].videofilename;
                        objvideopost.videobytes = lcstatusretval.ToList()[i].videobytes;
                        objvideopost.createddate = lcstatusretval.ToList()[i].createddate;
                        objvideopost.flag = lcstatusretval.ToList()[i].flag;
                    }
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
            return objvideopost;
        }
        #endregion


        #region public Task<photopost> GetPhotoPostListbyPhotoIDFromDB(int photoid)
        /// <summary>
        /// Works like the video lookup but for photopost rows. The last match wins, null means no
        /// match or an error, and thumbnail bytes and local file paths are not copied.
        /// </summary>
        public async static Task<photopost> GetPhotoPostListbyPhotoIDFromDB(int PhotoID)
        {
            photopost objphotopost = null;
            try
            {
                CynoRex.PCLUtils.ApiConstants._gbconnection.Table<CynoRex.Services.DataBase.Tables.photopost>();
                List<photopost> lcstatusretval = CynoRex.PCLUtils.ApiConstants._gbconnection.Table<CynoRex.Services.DataBase.Tables.photopost>().Where(t => t.photopostid == PhotoID).ToList();
                if (lcstatusretval != null && lcstatusretval.Count > 0)
                {
                    for (int i = 0; i < lcstatusretval.Count; i++)

                    {
                        objphotopost = new photopost();
                        objphotopost.photopostid = lcstatusretval.ToList()[i].photopostid;
                        objphotopost.threadid = lcstatusretval.ToList()[i].threadid;
                        objphotopost.postid = lcstatusretval.ToList()[i].postid;
                        objphotopost.photofilename = lcstatusretval.ToList()[i].photofilename;
                        objphotopost.photobytes = lcstatusretval.ToList()[i].photobytes;
                        objphotopost.createddate = lcstatusretval.ToList()[i].createddate;
                        objphotopost.flag = lcstatusretval.ToList()[i].flag;
                    }
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
            return objphotopost;
        }
        #endregion


        #region public Task<AudioPost> GetAudioPostListbyAudioIDFromDB(int audioid
        /// <summary>
        /// Works like the video lookup but for audiopost rows. The last matching row wins, and null
        /// is returned when there is no match or the query fails.
        /// </summary>
        public async static Task<audiopost> GetAudioPostListbyAudioIDFromDB(int AudioID)
        {
            audiopost objaudiopost = null;
            try
            {
                CynoRex.PCLUtils.ApiConstants._gbconnection.Table<CynoRex.Services.DataBase.Tables.audiopost>();
                List<audiopost> lcstatusretval = CynoRex.PCLUtils.ApiConstants._gbconnection.Table<CynoRex.Services.DataBase.Tables.audiopost>().Where(t => t.audiopostid == AudioID).ToList();
                if (lcstatusretval != null && lcstatusretval.Count > 0)
                {
                    for (int i = 0; i < lcstatusretval.Count; i++)

                    {
                        objaudiopost = new audiopost();
                        objaudiopost.audiopostid = lcstatusretval.ToList()[i].audiopostid;
                        objaudiopost.threadid = lcstatusretval.ToList()[i].threadid;
                        objaudiopost.postid = lcstatusretval.ToList()[i].postid;
                        objaudiopost.audiofilename = lcstatusretval.ToList()[i].audiofilename;
                        objaudiopost.audiobytes = lcstatusretval.ToList()[i].audiobytes;
                        objaudiopost.createddate = lcstatusretval.ToList()[i].createddate;
                        objaudiopost.flag = lcstatusretval.ToList()[i].flag;
                    }
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
            return objaudiopost;
        }
        #endregion


        #region  public Task<List<post>> GetPostListbyThreadIDFromDB(int threadid)
        /// <summary>
        /// Returns the thread's post rows sorted by createddate in ascending order. createddate is
        /// then replaced with display text from Utils.PostTodayReportNowListDateFormatter. Sorting
        /// uses the stored values before that rewrite, so the order does not depend on the display
        /// format. No rows gives an empty list, while an exception gives null because objposted
        /// starts as null.
        /// </summary>
        public async static Task<List<post>> GetPostListbyThreadIDFromDB(int ThreadID)
        {
            List<post> objposted = null;
            try
            {
                CynoRex.PCLUtils.ApiConstants._gbconnection.Table<CynoRex.Services.DataBase.Tables.post>();
                List<post> lcstatusretval = new List<post>();
                int lcstatuscount = CynoRex.PCLUtils.ApiConstants._gbconnection.Table<CynoRex.Services.DataBase.Tables.post>().Where(t => t.threadid == ThreadID).ToList().Count;
                var query = "select * from post where threadid = ?";
                // The ? placeholder passes ThreadID as a bound parameter instead of splicing it
                // into the SQL text.
                objposted = CynoRex.PCLUtils.ApiConstants._gbconnection.Query<post>(query, ThreadID).OrderBy(t => t.createddate).ToList();

                if (objposted != null && objposted.Count > 0)
                {
                    for (int i = 0; i < objposted.Count(); i++)

                    {
                        objposted[i].createddate = Utils.PostTodayReportNowListDateFormatter(objposted[i].createddate);
                    }
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
            return objposted;
        }
        #endregion


        #region  public Task<List<audiopost>> GetAudioPostListbyPostIDFromDB(int postid)
        /// <summary>
        /// Returns every audiopost row for the post id. The list starts empty and is replaced only
        /// by a successful query, so the result is never null: no match and a failed query both
        /// return an empty list.
        /// </summary>
        public async static Task<List<audiopost>> GetAudioPostListbyPostIDFromDB(int PostID)
        {
            List<audiopost> lcstatusretval = new List<audiopost>();
            try
            {
                CynoRex.PCLUtils.ApiConstants._gbconnection.Table<CynoRex.Services.DataBase.Tables.audiopost>();
                lcstatusretval = CynoRex.PCLUtils.ApiConstants._gbconnection.Table<CynoRex.Services.DataBase.Tables.audiopost>().Where(t => t.postid == PostID).ToList();
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
            return lcstatusretval;
        }
        #endregion


        #region  public Task<List<textpost>> GetTextPostListbyPostIDFromDB(int postid)
        /// <summary>
        /// Returns every textpost row for the post id. The result is never null, and an error
        /// yields an empty list.
        /// </summary>
        public async static Task<List<textpost>> GetTextPostListbyPostIDFromDB(int PostID)
        {
            List<textpost> lcstatusretval = new List<textpost>();
            try
            {
                CynoRex.PCLUtils.ApiConstants._gbconnection.Table<CynoRex.Services.DataBase.Tables.textpost>();
                lcstatusretval = CynoRex.PCLUtils.ApiConstants._gbconnection.Table<CynoRex.Services.DataBase.Tables.textpost>().Where(t => t.postid == PostID).ToList();
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
            return lcstatusretval;
        }
        #endregion


        #region  public Task<List<videopost>> GetVideoPostListbyPostIDFromDB(int postid)
        /// <summary>
        /// Returns every videopost row for the post id, as stored by TodayInsertVideoPostList. An
        /// error yields an empty list rather than null.
        /// </summary>
        public async static Task<List<videopost>> GetVideoPostListbyPostIDFromDB(int PostID)
        {
            List<videopost> lcstatusretval = new List<videopost>();
            try
            {
                CynoRex.PCLUtils.ApiConstants._gbconnection.Table<CynoRex.Services.DataBase.Tables.videopost>();
                lcstatusretval = CynoRex.PCLUtils.ApiConstants._gbconnection.Table<CynoRex.Services.DataBase.Tables.videopost>().Where(t => t.postid == PostID).ToList();
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
            return lcstatusretval;
        }
        #endregion


        #region  public Task<List<photopost>> GetPhotoPostListbyPostIDFromDB(int postid)
        /// <summary>
        /// Returns every photopost row for the post id, including the Base64 thumbnail and local
        /// path saved at insert time. An error yields an empty list.
        /// </summary>
        public async static Task<List<photopost>> GetPhotoPostListbyPostIDFromDB(int PostID)
        {
            List<photopost> lcstatusretval = new List<photopost>();
            try
            {
                CynoRex.PCLUtils.ApiConstants._gbconnection.Table<CynoRex.Services.DataBase.Tables.photopost>();
                lcstatusretval = CynoRex.PCLUtils.ApiConstants._gbconnection.Table<CynoRex.Services.DataBase.Tables.photopost>().Where(t => t.postid == PostID).ToList();
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
            return lcstatusretval;
        }
        #endregion

        #region  public Task<List<fwdreports>> GetReportsPostListbyPostIDFromDB(int postid)
        /// <summary>
        /// Filters on the fwdreports column PostID, whereas the prescription table spells its
        /// column PostId. An empty list means either no match or a failed query.
        /// </summary>
        public async static Task<List<fwdreports>> GetReportsPostListbyPostIDFromDB(int PostID)
        {
            List<fwdreports> lcstatusretval = new List<fwdreports>();
                try
            {
                lcstatusretval = CynoRex.PCLUtils.ApiConstants._gbconnection.Table<fwdreports>().Where(t => t.PostID == PostID).ToList();
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
            return lcstatusretval;
        }
        #endregion


        #region  public Task<List<fwdprescription>> GetPrescriptionPostListbyPostIDFromDB(int postid)
        /// <summary>
        /// Returns the forwarded prescriptions for the post id, matched on the PostId column. It
        /// never returns null.
        /// </summary>
        public async static Task<List<fwdprescription>> GetPrescriptionPostListbyPostIDFromDB(int PostID)
        {
            List<fwdprescription> lcstatusretval = new List<fwdprescription>();
            try
            {
                lcstatusretval = CynoRex.PCLUtils.ApiConstants._gbconnection.Table<fwdprescription>().Where(t => t.PostId == PostID).ToList();
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
            return lcstatusretval;
        }
        #endregion

        /// <summary>
        /// Stores forwarded prescriptions as fwdprescription rows, copying every field of each API
        /// item. When Insert throws, the same object is passed to Update, so an item that cannot be
        /// inserted is retried as an update. The result reflects only the last item, and null or
        /// empty input returns false.
        /// </summary>
        public static async Task<bool> TodayInsertPrescriptionsPostList(List<ObjMyPrescriptionsList> Prescriptionpostlist)
        {
            bool result = false;
            if (Prescriptionpostlist != null && Prescriptionpostlist.Count > 0)
            {
                for (int i = 0; i < Prescriptionpostlist.Count; i++)
                {
                    fwdprescription objprecriptionpostspage = new fwdprescription();
                    objprecriptionpostspage.TodayReportsAndPrescID = Prescriptionpostlist.ToList()[i].TodayReportsAndPrescID;
                    objprecriptionpostspage.UserId = Prescriptionpostlist.ToList()[i].UserId;
                    objprecriptionpostspage.PostId = Prescriptionpostlist.ToList()[i].PostId;
                    objprecriptionpostspage.ThreadId = Prescriptionpostlist.ToList()[i].ThreadId;
                    objprecriptionpostspage.LanguageType = Prescriptionpostlist.ToList()[i].LanguageType;
                    objprecriptionpostspage.RefreshDateTime = Prescriptionpostlist.ToList()[i].RefreshDateTime;
                    objprecriptionpostspage.DoctorID = Prescriptionpostlist.ToList()[i].DoctorID;
                    objprecriptionpostspage.DateOfPrescription = Prescriptionpostlist.ToList()[i].DateOfPrescription;
                    objprecriptionpostspage.HospitalName = Prescriptionpostlist.ToList()[i].HospitalName;
                    objprecriptionpostspage.UpdatedBy = Prescriptionpostlist.ToList()[i].UpdatedBy;
                    objprecriptionpostspage.PrescriptionEndDate = Prescriptionpostlist.ToList()[i].PrescriptionEndDate;
                    objprecriptionpostspage.MyMedicineId = Prescriptionpostlist.ToList()[i].MyMedicineId;
                    objprecriptionpostspage.DoctorFullName = Prescriptionpostlist.ToList()[i].DoctorFullName;
                    objprecriptionpostspage.ProblemDetails = Prescriptionpostlist.ToList()[i].ProblemDetails;
                    objprecriptionpostspage.StatusID = Prescriptionpostlist.ToList()[i].StatusID;
                    objprecriptionpostspage.PrescriptionStatusName = Prescriptionpostlist.ToList()[i].PrescriptionStatusName;
                    objprecriptionpostspage.StatusDatetime = Prescriptionpostlist.ToList()[i].StatusDatetime;
                    objprecriptionpostspage.IsPharmacyResponded = Prescriptionpostlist.ToList()[i].IsPharmacyResponded;

                    try
                    {
                        CynoRex.PCLUtils.ApiConstants._gbconnection.Insert(objprecriptionpostspage);
                        result = true;
                    }
                    catch (Exception e)
                    {
                        result = false;

                        // This is the second attempt for the item. If Update also throws, the item
                        // is skipped, and result stays false unless a later item succeeds.
                        try
                        {
                            CynoRex.PCLUtils.ApiConstants._gbconnection.Update(objprecriptionpostspage);
                            result = true;
                        }
                        catch (Exception ex)
                        {
                            result = false;
                        }
                    }
                }
            }
            return result;
        }


        /// <summary>
        /// Uses the same insert-then-update pattern as the prescription insert, creating one
        /// fwdreports row for each forwarded diagnostic report. The result reflects only the last
        /// item, and null or empty input returns false.
        /// </summary>
        public static async Task<bool> TodayInsertReportsPostList(List<ObjMyReportList> reportpostlist)
        {
            bool result = false;
            if (reportpostlist != null && reportpostlist.Count > 0)
            {
                for (int i = 0; i < reportpostlist.Count; i++)
                {
                    fwdreports objdiagnosticlistpage = new fwdreports();

                    objdiagnosticlistpage.TodayReportsAndPrescID = reportpostlist.ToList()[i].TodayReportsAndPrescID;
                    objdiagnosticlistpage.ReportID = reportpostlist.ToList()[i].ReportID;
                    objdiagnosticlistpage.PostID = reportpostlist.ToList()[i].PostID;
                    objdiagnosticlistpage.ThreadID = reportpostlist.ToList()[i].ThreadID;
                    objdiagnosticlistpage.LanguageType = reportpostlist.ToList()[i].LanguageType;
                    objdiagnosticlistpage.RefreshDateTime = reportpostlist.ToList()[i].RefreshDateTime;
                    objdiagnosticlistpage.UserID = reportpostlist.ToList()[i].UserID;
                    objdiagnosticlistpage.TestID = reportpostlist.ToList()[i].TestID;
                    objdiagnosticlistpage.TestName = reportpostlist.ToList()[i].TestName;
                    objdiagnosticlistpage.ReportTypeID = reportpostlist.ToList()[i].ReportTypeID;
                    objdiagnosticlistpage.ReportTypeName = reportpostlist.ToList()[i].ReportTypeName;
                    objdiagnosticlistpage.DoctorID = reportpostlist.ToList()[i].DoctorID;
                    objdiagnosticlistpage.DoctorFullName = reportpostlist.ToList()[i].DoctorFullName;
                    objdiagnosticlistpage.DateOfReport = reportpostlist.ToList()[i].DateOfReport;
                    objdiagnosticlistpage.DiagnosticCenterID = reportpostlist.ToList()[i].DiagnosticCenterID;
                    objdiagnosticlistpage.DiagnosticCenterName = reportpostlist.ToList()[i].DiagnosticCenterName;
                    objdiagnosticlistpage.DiagnosticMasterCenterName = reportpostlist.ToList()[i].DiagnosticMasterCenterName;
                    objdiagnosticlistpage.TestOtherCode = reportpostlist.ToList()[i].TestOtherCode;
                    objdiagnosticlistpage.DiagnosticOtherCode = reportpostlist.ToList()[i].DiagnosticOtherCode;
                    objdiagnosticlistpage.DiagnosticUserDefinedName = reportpostlist.ToList()[i].DiagnosticUserDefinedName;
                    objdiagnosticlistpage.DiagnosticUserDefinedName = reportpostlist.ToList()[i].DiagnosticUserDefinedName;

                    try
                    {
                        CynoRex.PCLUtils.ApiConstants._gbconnection.Insert(objdiagnosticlistpage);
                        result = true;
                    }
                    catch (Exception e)
                    {
                        result = false;

                        try
                        {
                            // This is reached only after Insert has thrown for this report. Its
                            // outcome alone decides result for the item.
                            CynoRex.PCLUtils.ApiConstants._gbconnection.Update(objdiagnosticlistpage);
                            result = true;
                        }
                        catch (Exception ex)
                        {
                            result = false;
                        }
                    }
                }
            }
            return result;
        }
    }
}
