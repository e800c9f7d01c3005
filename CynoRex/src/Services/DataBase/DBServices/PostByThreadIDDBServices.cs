/*
 * Stores one batch of thread posts from the web API in the local database, using the shared
 * connection ApiConstants._gbconnection. SaveRNPostListToDBAsync is the entry point and runs the
 * steps in a fixed order. It first builds a refresh marker from the first post and writes the post
 * rows. Next it writes text, audio, photo, video, report and prescription rows, and after that the
 * marker. It then deletes the posts the batch lists for removal. Photo and video thumbnails are
 * written as files, and their rows keep the file path. Deleting a post removes its rows from all
 * seven post tables.
 */
using CynoRex.Models;
using CynoRex.Models.WebApiModelAsync;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.Tables;
using PCLStorage;
using Plugin.Connectivity;
using Plugin.Connectivity.Abstractions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace CynoRex.Services.DataBase.DBServices
{
    /// <summary>
    /// Every member is static and works on the one shared connection, so callers need no instance
    /// to store or delete posts.
    /// </summary>
    public class PostByThreadIDDBServices : IPostByThreadIDDBServices
    {
        /// <summary>
        /// Returns true once the post rows are stored, or when the batch has no post rows but does
        /// have deletions. The text, photo and other category insert results are never read, so one
        /// of them failing still reports true. An exception outside the deletion block, such as
        /// from the marker lookup, folder creation or marker write, makes it return false. If the
        /// post insert itself fails, nothing else is written and the result is false.
        /// </summary>
        public static async Task<bool> SaveRNPostListToDBAsync(ThreadPostModel ObjRNPostListFromThreadAPI, string ApiType)
        {
            bool IsCompleted = false;
            // The same instance both reads the stored marker and writes the new one.
            PostLastRefreshDBServices pldbs2 = new PostLastRefreshDBServices();
            // Stays null when the batch has no post rows, and that null later skips the marker
            // write.
            rnpostlastrefreshapi objpost = null;
            try
            {
                // The batch is processed only when it has post rows or deletions. A batch with
                // only text, photo or other category rows and neither of these returns false
                // without touching the database.
                if (ObjRNPostListFromThreadAPI.objReportNowPostList != null && ObjRNPostListFromThreadAPI.objReportNowPostList.Count > 0 || ObjRNPostListFromThreadAPI.objDeletePostThreadList.Count > 0 && ObjRNPostListFromThreadAPI.objDeletePostThreadList != null)
                {
                    if (ObjRNPostListFromThreadAPI.objReportNowPostList != null)
                    {

                        if (ObjRNPostListFromThreadAPI.objReportNowPostList.Count > 0)
                        {


                            objpost = new rnpostlastrefreshapi();
                            // This fixed key is the same one passed to RN_SelectWithApiID below,
                            // so the lookup and the write always hit the same marker row; change
                            // both together.
                            objpost.id = 159;
                            // The thread id comes from the first post only, so every post in the
                            // batch is taken to belong to that thread.
                            objpost.threadid = ObjRNPostListFromThreadAPI.objReportNowPostList[0].ThreadID;

                            if (ObjRNPostListFromThreadAPI.objReportNowPostList.Count > 0)
                            {
                                // The first post's refresh time later decides whether the marker
                                // is written at all.
                                objpost.lastupdateddate = ObjRNPostListFromThreadAPI.objReportNowPostList[0].RefreshDateTime;
                            }

                            // When the server sets MRcode, the marker records an edge post id.
                            // LoadEarlier takes the first listed post and InitialPosts takes the
                            // last. For posts listed as 40, 41, 42, LoadEarlier saves 40 and
                            // InitialPosts saves 42. Any other ApiType leaves lastpostid
                            // unassigned. A null ApiType throws here and the method returns false.
                            if (ObjRNPostListFromThreadAPI.MRcode)
                            {
                                objpost.mrcode = ObjRNPostListFromThreadAPI.MRcode;
                                if (ApiType.Equals("LoadEarlier"))
                                {
                                    objpost.lastpostid = ObjRNPostListFromThreadAPI.objReportNowPostList[0].PostId;
                                }
                                else if (ApiType.Equals("InitialPosts"))
                                {
                                    objpost.lastpostid = ObjRNPostListFromThreadAPI.objReportNowPostList.Last().PostId;
                                }

                            }
                            else
                            {
                                // With MRcode false from the server, the stored marker for the
                                // same key decides what is kept.
                                List<rnpostlastrefreshapi> list1 = new List<rnpostlastrefreshapi>();
                                list1 = pldbs2.RN_SelectWithApiID(159, ApiConstants.RN_ThreadID);

                                if (list1.Count > 0)
                                {
                                    // The stored flag is set. LoadEarlier then writes false from
                                    // the batch with the first post's id, while InitialPosts
                                    // copies the stored flag and last post id forward unchanged.
                                    if (list1[0].mrcode)
                                    {
                                        if (ApiType.Equals("LoadEarlier"))
                                        {
                                            objpost.mrcode = ObjRNPostListFromThreadAPI.MRcode;
                                            objpost.lastpostid = ObjRNPostListFromThreadAPI.objReportNowPostList[0].PostId;

                                        }
                                        else if (ApiType.Equals("InitialPosts"))
                                        {
                                            objpost.mrcode = list1[0].mrcode;
                                            objpost.lastpostid = list1[0].lastpostid;

                                        }
                                    }
                                    else
                                    {
                                        // The stored flag is already false, so it stays false and
                                        // the saved edge post id is reset to 0.
                                        objpost.mrcode = ObjRNPostListFromThreadAPI.MRcode;
                                        objpost.lastpostid = 0;
                                    }
                                }
                                else
                                {
                                    // Nothing is stored yet, so the edge post id is chosen as in
                                    // the MRcode branch, but the flag written is false.
                                    objpost.mrcode = ObjRNPostListFromThreadAPI.MRcode;
                                    if (ApiType.Equals("LoadEarlier"))
                                    {
                                        objpost.lastpostid = ObjRNPostListFromThreadAPI.objReportNowPostList[0].PostId;
                                    }
                                    else if (ApiType.Equals("InitialPosts"))
                                    {
                                        objpost.lastpostid = ObjRNPostListFromThreadAPI.objReportNowPostList.Last().PostId;
                                    }
                                }
                            }




                        }
                    }

                    // Every other category, including deletions, is written when the post rows were
                    // inserted or when the batch carries no post rows at all, as in a batch that
                    // carries only deletions.
                    if (await RNInsertPostDetailsToDB(ObjRNPostListFromThreadAPI.objReportNowPostList) || ObjRNPostListFromThreadAPI.objReportNowPostList == null || ObjRNPostListFromThreadAPI.objReportNowPostList.Count == 0)
                    {
                        // Set as soon as the post rows are in. The category inserts below assign
                        // true again but never false, so their outcomes cannot lower the result.
                        IsCompleted = true;

                        if (ObjRNPostListFromThreadAPI.objTextPostedList != null && ObjRNPostListFromThreadAPI.objTextPostedList.Count > 0)
                        {
                            await RNInsertTextPostListToDB(ObjRNPostListFromThreadAPI.objTextPostedList);

                            IsCompleted = true;
                        }
                        if (ObjRNPostListFromThreadAPI.objAudioPostedList != null && ObjRNPostListFromThreadAPI.objAudioPostedList.Count > 0)
                        {

                            IFolder ifolder1 = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("RNAudio");
                            await RNInsertAudioPostListToDB(ObjRNPostListFromThreadAPI.objAudioPostedList, ifolder1);

                            IsCompleted = true;
                        }
                        if (ObjRNPostListFromThreadAPI.objPhotoPostedList != null && ObjRNPostListFromThreadAPI.objPhotoPostedList.Count > 0)
                        {

                            // RNInsertPhotoPostListToDB writes each photo thumbnail as a file into
                            // this folder.
                            IFolder ifolder1 = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("RNPhotoThumbnail");
                            await RNInsertPhotoPostListToDB(ObjRNPostListFromThreadAPI.objPhotoPostedList, ifolder1);

                            IsCompleted = true;
                        }
                        if (ObjRNPostListFromThreadAPI.objVideoPostedList != null && ObjRNPostListFromThreadAPI.objVideoPostedList.Count > 0)
                        {

                            // RNInsertVideoPostListToDB decodes each video thumbnail and writes it
                            // as a file into this folder.
                            IFolder ifolder6 = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("RNPostVideoFolder");
                            await RNInsertVideoPostListToDB(ObjRNPostListFromThreadAPI.objVideoPostedList, ifolder6);

                            IsCompleted = true;
                        }
                        if (ObjRNPostListFromThreadAPI.ObjMyReportList != null && ObjRNPostListFromThreadAPI.ObjMyReportList.Count > 0)
                        {
                            await RNInsertRepPostListToDB(ObjRNPostListFromThreadAPI.ObjMyReportList);

                            IsCompleted = true;
                        }
                        if (ObjRNPostListFromThreadAPI.ObjMyPrescriptionsList != null && ObjRNPostListFromThreadAPI.ObjMyPrescriptionsList.Count > 0)
                        {
                            await RNInsertPrescPostListTODB(ObjRNPostListFromThreadAPI.ObjMyPrescriptionsList);

                            IsCompleted = true;
                        }

                        // The marker is written only once the posts and their parts are stored,
                        // and only when the first post carries a refresh time, so an empty or
                        // missing time leaves the previous marker in place.
                        if (objpost != null && objpost.lastupdateddate != null && objpost.lastupdateddate != "")
                        {
                            pldbs2.RN_InsertApiIDThreadIDRefresh(objpost);
                        }

                        // Deletions run after every insert and after the marker. A post that
                        // appears both as new rows and in the deletion list therefore ends up
                        // removed. This catch keeps a deletion error from reaching the outer catch
                        // and turning the result false.
                        try
                        {
                            if (ObjRNPostListFromThreadAPI.objDeletePostThreadList != null && ObjRNPostListFromThreadAPI.objDeletePostThreadList.Count > 0)
                            {

                                // The returned flag is ignored; the result stays as the insert
                                // steps set it.
                                DeleteDisCPostList(ObjRNPostListFromThreadAPI.objDeletePostThreadList);

                                IsCompleted = true;
                            }
                        }
                        catch (Exception ex)
                        {
                            ex.Message.ToString();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Reached by exceptions from the marker lookup, folder creation, marker write, or
                // a null ApiType. Rows already written before the exception stay in the database.
                IsCompleted = false;
                e.ToString();
            }
            return IsCompleted;
        }


        /// <summary>
        /// For each listed PostID, removes that post's rows from the post, audio, photo, text,
        /// video, forwarded report and forwarded prescription tables. SQLite matches column names
        /// case-insensitively, so the PostID and PostId spellings refer to the same column name
        /// form.
        /// </summary>
        public static bool DeleteDisCPostList(IList<ObjDeletePostThreadList> delpostlist)
        {
            bool IsSuccess = false;
            try
            {
                // The statements run one by one with no transaction. An exception ends the loop:
                // rows already deleted stay deleted, and the remaining PostIDs are not processed.
                for (int i = 0; i < delpostlist.Count; i++)
                {
                    // Each Execute binds the PostID to the ? placeholder rather than building it
                    // into the SQL text.
                    ApiConstants._gbconnection.Execute("delete from rnpost where postid = ?", delpostlist[i].PostID);
                    ApiConstants._gbconnection.Execute("delete from rnaudiopost where postid = ?", delpostlist[i].PostID);
                    ApiConstants._gbconnection.Execute("delete from rnphotopost where postid = ?", delpostlist[i].PostID);
                    ApiConstants._gbconnection.Execute("delete from rntextpost where postid = ?", delpostlist[i].PostID);
                    ApiConstants._gbconnection.Execute("delete from rnvideopost where postid = ?", delpostlist[i].PostID);
                    ApiConstants._gbconnection.Execute("delete from rnfwdreports where PostID = ?", delpostlist[i].PostID);
                    ApiConstants._gbconnection.Execute("delete from rnfwdprescription where PostId = ?", delpostlist[i].PostID);
                }

            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
            return IsSuccess;
        }

        // Report Now New logic Posts

        public static async Task<bool> RNInsertPostDetailsToDB(IList<ObjReportNowPostList> postlist)
        {
            // IsSucess holds the outcome of the last row, while allInserted turns false after any
            // failed row. The result is true only when the list is non-empty and every row was
            // stored. A null or empty list gives false, which the caller accepts separately.
            bool IsSucess = false;
            bool allInserted = true;

            if (postlist != null && postlist.Count > 0)
            {
                for (int j = 0; j < postlist.Count; j++)
                {
                    Tables.rnpost objpost = new Tables.rnpost();
                    objpost.threadid = postlist.ToList()[j].ThreadID;
                    objpost.postid = postlist.ToList()[j].PostId;
                    objpost.userid = postlist.ToList()[j].UserId;
                    objpost.parentid = postlist.ToList()[j].ParentID;
                    // The sequence id is stored as text, whatever its numeric form in the API
                    // model.
                    objpost.sequenceid = postlist.ToList()[j].sequenceid.ToString();
                    // The user image name and thumbnail columns are stored empty; the thumbnail
                    // data in the API model is not copied into the row.
                    objpost.userimagefilename = "";
                    objpost.userthumbnailbytes = "";
                    objpost.username = postlist.ToList()[j].Username;
                    objpost.createddate = postlist.ToList()[j].CreatedDate;
                    objpost.refreshdatetime = postlist.ToList()[j].RefreshDateTime;
                    objpost.postrestrict = postlist.ToList()[j].PostRestrict;
                    objpost.threadrestrict = postlist.ToList()[j].ThreadRestrict;
                    objpost.createdby = postlist.ToList()[j].CreatedBy;
                    try
                    {
                        string hu = postlist.ToList()[j].UserThumbnailBytes;
                    }
                    catch (Exception ex)
                    {
                        ex.ToString();
                    }
                    try
                    {
                        // InsertOrReplace overwrites an existing row with the same primary key.
                        // Fetching the same posts again therefore updates them rather than
                        // failing.
                        CynoRex.PCLUtils.ApiConstants._gbconnection.InsertOrReplace(objpost);
                        IsSucess = true;
                    }
                    catch (Exception ex)
                    {
                        // A failed row is recorded and the loop goes on with the next post.
                        IsSucess = false;
                        allInserted = false;
                    }
                }
            }
            return IsSucess && allInserted;

        }
        /// <summary>
        /// Only the last insert decides the result. A duplicate key that makes
        /// Insert throw turns that row into a failure instead of an overwrite.
        /// </summary>
        public static async Task<bool> RNInsertTextPostListToDB(IList<ObjTextPostedList> textpostlist)
        {
            bool IsSucess = false;

            if (textpostlist != null && textpostlist.Count > 0)
            {
                for (int i = 0; i < textpostlist.Count; i++)
                {
                    Tables.rntextpost objtextpost = new Tables.rntextpost();
                    objtextpost.textpostid = textpostlist.ToList()[i].TextPostedId;
                    objtextpost.threadid = textpostlist.ToList()[i].ThreadID;
                    objtextpost.postid = textpostlist.ToList()[i].PostId;
                    objtextpost.text = textpostlist.ToList()[i].Text;
                    objtextpost.flag = false;
                    objtextpost.createddate = textpostlist.ToList()[i].CreatedDate;
                    objtextpost.refreshdatetime = textpostlist.ToList()[i].RefreshDateTime;

                    try
                    {
                        // Each row is inserted on its own; a failure neither stops the loop nor
                        // undoes earlier rows.
                        CynoRex.PCLUtils.ApiConstants._gbconnection.Insert(objtextpost);
                        IsSucess = true;
                    }
                    catch (Exception ex)
                    {
                        IsSucess = false;
                    }

                }
            }
            return IsSucess;
        }
        public static async Task<bool> RNInsertAudioPostListToDB(IList<ObjAudioPostedList> audiopostlist, IFolder ifolder)
        {
            // As with text posts, only the last row's insert decides the returned value.
            bool IsSucess = false;

            if (audiopostlist != null && audiopostlist.Count > 0)
            {
                for (int j = 0; j < audiopostlist.Count; j++)
                {
                    Tables.rnaudiopost objaudiopost = new Tables.rnaudiopost();
                    objaudiopost.audiopostid = audiopostlist.ToList()[j].AudioPostID;
                    objaudiopost.threadid = audiopostlist.ToList()[j].ThreadID;
                    objaudiopost.postid = audiopostlist.ToList()[j].PostID;
                    objaudiopost.audiofilename = audiopostlist.ToList()[j].AudioFileName;
                    // The local file path is stored empty; the audio file itself is not fetched or
                    // written here.
                    objaudiopost.audiolocalfilepath = "";
                    objaudiopost.createdby = audiopostlist.ToList()[j].CreatedBy;
                    objaudiopost.createddate = audiopostlist.ToList()[j].CreatedDate;
                    objaudiopost.refreshdatetime = audiopostlist.ToList()[j].RefreshDateTime;

                    try
                    {
                        // Plain Insert, so a row whose key already exists throws and is skipped
                        // rather than overwritten.
                        CynoRex.PCLUtils.ApiConstants._gbconnection.Insert(objaudiopost);
                        IsSucess = true;
                    }
                    catch (Exception ex)
                    {
                        IsSucess = false;
                    }

                }
            }
            return IsSucess;
        }
        public static async Task<bool> RNInsertPhotoPostListToDB(IList<ObjPhotoPostedList> photopostlist, IFolder Ifolder)
        {
            // Only the last row's insert decides the returned value.
            bool IsSucess = false;

            if (photopostlist != null && photopostlist.Count > 0)
            {

                for (int i = 0; i < photopostlist.Count; i++)
                {
                    Tables.rnphotopost objPhotopostpage = new Tables.rnphotopost();
                    objPhotopostpage.photopostid = photopostlist.ToList()[i].PhotoPostID;
                    objPhotopostpage.threadid = photopostlist.ToList()[i].ThreadID;
                    objPhotopostpage.postid = photopostlist.ToList()[i].PostID;
                    objPhotopostpage.photofilename = photopostlist.ToList()[i].PhotoFileName;
                    // The byte columns are stored empty; the thumbnail is kept as a file, and the
                    // row holds only its local path.
                    objPhotopostpage.photobytes = "";
                    objPhotopostpage.flag = true;
                    objPhotopostpage.createddate = photopostlist.ToList()[i].CreatedDate;
                    objPhotopostpage.photothumbnailbytes = "";
                    objPhotopostpage.photolargelocalfilepath = "";
                    objPhotopostpage.refreshdatetime = photopostlist.ToList()[i].RefreshDateTime;

                    try
                    {
                        // A null thumbnail yields an empty path, and the row is still inserted.
                        if (photopostlist.ToList()[i].PhotoThumbnailBytes != null)
                        {
                            // The thumbnail bytes go to the helper unchanged, with "TPPThumbnail"
                            // as the name argument. The path it returns is kept in the row.
                            string LocalPath = await PCLHsFileSystem.StoreThumbnailImagesFile_Bytes(Ifolder, photopostlist.ToList()[i].PhotoThumbnailBytes, "TPPThumbnail");
                            objPhotopostpage.photothumbnaillocalfilepath = LocalPath;
                        }
                        else
                        {
                            objPhotopostpage.photothumbnaillocalfilepath = "";
                        }
                    }
                    catch (Exception ex)
                    {
                        // If writing the file fails, the row gets an empty path but is still
                        // inserted below.
                        ex.ToString();
                        objPhotopostpage.photothumbnaillocalfilepath = "";
                    }
                    try
                    {
                        CynoRex.PCLUtils.ApiConstants._gbconnection.Insert(objPhotopostpage);
                        IsSucess = true;
                    }
                    catch (Exception ex)
                    {
                        IsSucess = false;
                    }
                }
            }

            return IsSucess;
        }
        public static async Task<bool> RNInsertVideoPostListToDB(IList<ObjVideoPostedList> videopostlist, IFolder Folder)
        {
            // Only the last row's insert decides the returned value.
            bool IsSucess = false;

            if (videopostlist != null && videopostlist.Count > 0)
            {

                for (int i = 0; i < videopostlist.Count; i++)
                {
                    Tables.rnvideopost objvideopostpage = new Tables.rnvideopost();
                    objvideopostpage.videopostid = videopostlist.ToList()[i].VideoPostID;
                    objvideopostpage.threadid = videopostlist.ToList()[i].ThreadID;
                    objvideopostpage.postid = videopostlist.ToList()[i].PostID;
                    // The video URL from the API is what gets stored as the file name.
                    objvideopostpage.videofilename = videopostlist.ToList()[i].VideoURL;
                    // The thumbnail is stored in the row as the base64 string it arrives in, as
                    // well as being written to a file below.
                    objvideopostpage.videobytes = videopostlist.ToList()[i].VideoThumbnailBytes;
                    objvideopostpage.videolocalfilepath = "";
                    objvideopostpage.createddate = videopostlist.ToList()[i].CreatedDate;
                    objvideopostpage.refreshdatetime = videopostlist.ToList()[i].RefreshDateTime;

                    try
                    {
                        if (videopostlist.ToList()[i].VideoThumbnailBytes != null)
                        {
                            // The string is base64-decoded before being written. Malformed base64
                            // throws a FormatException, which the catch turns into an empty path
                            // while the row is still inserted.
                            string LocalPath = await PCLHsFileSystem.StoreThumbnailImagesFile_Bytes(Folder, Convert.FromBase64String(videopostlist.ToList()[i].VideoThumbnailBytes), "TPPVideoThumbnail");
                            objvideopostpage.videothumbnailImagelocalpath = LocalPath;
                        }
                        else
                        {
                            objvideopostpage.videothumbnailImagelocalpath = "";
                        }
                    }
                    catch (Exception ex)
                    {
                        ex.ToString();
                        objvideopostpage.videothumbnailImagelocalpath = "";
                    }
                    try
                    {
                        CynoRex.PCLUtils.ApiConstants._gbconnection.Insert(objvideopostpage);
                        IsSucess = true;
                    }
                    catch (Exception ex)
                    {
                        IsSucess = false;
                    }
                }
            }
            return IsSucess;
        }

        public static async Task<bool> RNInsertPrescPostListTODB(IList<ObjMyPrescriptionsList> Prescriptionpostlist)
        {
            // Only the last row's insert decides the result. Unlike the report rows, a duplicate
            // key here has no Update fallback, so that row is simply not stored.
            bool IsSucess = false;

            if (Prescriptionpostlist != null && Prescriptionpostlist.Count > 0)
            {
                for (int i = 0; i < Prescriptionpostlist.Count; i++)
                {
                    Tables.rnfwdprescription objfwfp = new Tables.rnfwdprescription();

                    objfwfp.TodayReportsAndPrescID = Prescriptionpostlist.ToList()[i].TodayReportsAndPrescID;
                    objfwfp.UserId = Prescriptionpostlist.ToList()[i].UserId;
                    objfwfp.PostId = Prescriptionpostlist.ToList()[i].PostId;
                    objfwfp.ThreadId = Prescriptionpostlist.ToList()[i].ThreadId;
                    objfwfp.LanguageType = Prescriptionpostlist.ToList()[i].LanguageType;
                    objfwfp.RefreshDateTime = Prescriptionpostlist.ToList()[i].RefreshDateTime;
                    objfwfp.DoctorID = Prescriptionpostlist.ToList()[i].DoctorID;
                    objfwfp.DateOfPrescription = Prescriptionpostlist.ToList()[i].DateOfPrescription;
                    objfwfp.HospitalName = Prescriptionpostlist.ToList()[i].HospitalName;
                    objfwfp.UpdatedBy = Prescriptionpostlist.ToList()[i].UpdatedBy;
                    objfwfp.PrescriptionEndDate = Prescriptionpostlist.ToList()[i].PrescriptionEndDate;
                    objfwfp.MyMedicineId = Prescriptionpostlist.ToList()[i].MyMedicineId;
                    objfwfp.DoctorFullName = Prescriptionpostlist.ToList()[i].DoctorFullName;
                    objfwfp.ProblemDetails = Prescriptionpostlist.ToList()[i].ProblemDetails;
                    objfwfp.StatusID = Prescriptionpostlist.ToList()[i].StatusID;
                    objfwfp.PrescriptionStatusName = Prescriptionpostlist.ToList()[i].PrescriptionStatusName;
                    objfwfp.StatusDatetime = Prescriptionpostlist.ToList()[i].StatusDatetime;
                    objfwfp.IsPharmacyResponded = Prescriptionpostlist.ToList()[i].IsPharmacyResponded;




                    try
                    {
                        CynoRex.PCLUtils.ApiConstants._gbconnection.Insert(objfwfp);
                        IsSucess = true;
                    }
                    catch (Exception ex)
                    {
                        IsSucess = false;
                    }
                }
            }
            return IsSucess;

        }

        public static async Task<bool> RNInsertRepPostListToDB(IList<ObjMyReportList> reportpostlist)
        {
            // Only the last row decides the result, after its Insert or its Update fallback.
            bool IsSucess = false;

            if (reportpostlist != null && reportpostlist.Count > 0)
            {
                for (int i = 0; i < reportpostlist.Count; i++)
                {
                    Tables.rnfwdreports objfwr = new Tables.rnfwdreports();
                    objfwr.TodayReportsAndPrescID = reportpostlist.ToList()[i].TodayReportsAndPrescID;
                    objfwr.ReportID = reportpostlist.ToList()[i].ReportID;
                    objfwr.PostID = reportpostlist.ToList()[i].PostID;
                    objfwr.ThreadID = reportpostlist.ToList()[i].ThreadID;
                    objfwr.LanguageType = reportpostlist.ToList()[i].LanguageType;
                    objfwr.RefreshDateTime = reportpostlist.ToList()[i].RefreshDateTime;
                    objfwr.UserID = reportpostlist.ToList()[i].UserID;
                    objfwr.TestID = reportpostlist.ToList()[i].TestID;
                    objfwr.TestName = reportpostlist.ToList()[i].TestName;
                    objfwr.ReportTypeID = reportpostlist.ToList()[i].ReportTypeID;
                    objfwr.ReportTypeName = reportpostlist.ToList()[i].ReportTypeName;
                    objfwr.DoctorID = reportpostlist.ToList()[i].DoctorID;
                    objfwr.DoctorFullName = reportpostlist.ToList()[i].DoctorFullName;
                    try
                    {
                        // A null or empty report date is stored as an empty string.
                        if (reportpostlist.ToList()[i].DateOfReport != null && reportpostlist.ToList()[i].DateOfReport != "")
                        {
                            // ParseExact with a null provider uses the current culture and
                            // requires day/month/year with a 24-hour time. The output keeps only
                            // day, month and year, joined by dashes; the time of day is dropped.
                            DateTime dt3 = DateTime.ParseExact(reportpostlist.ToList()[i].DateOfReport, "dd/MM/yyyy HH:mm:ss", null);
                            objfwr.DateOfReport = dt3.ToString("dd-MM-yyyy");
                        }
                        else
                            objfwr.DateOfReport = "";
                    }
                    catch (Exception ex)
                    {
                        ex.Message.ToString();
                        // A value that does not match the expected layout is stored unchanged, so
                        // this column can hold either form.
                        objfwr.DateOfReport = reportpostlist.ToList()[i].DateOfReport;
                    }
                    objfwr.DiagnosticCenterID = reportpostlist.ToList()[i].DiagnosticCenterID;
                    objfwr.DiagnosticCenterName = reportpostlist.ToList()[i].DiagnosticCenterName;
                    objfwr.DiagnosticMasterCenterName = reportpostlist.ToList()[i].DiagnosticMasterCenterName;
                    objfwr.TestOtherCode = reportpostlist.ToList()[i].TestOtherCode;
                    objfwr.DiagnosticOtherCode = reportpostlist.ToList()[i].DiagnosticOtherCode;
                    objfwr.UserDefinedReportName = reportpostlist.ToList()[i].UserDefinedReportName;
                    objfwr.DiagnosticUserDefinedName = reportpostlist.ToList()[i].DiagnosticUserDefinedName;





                    try
                    {
                        CynoRex.PCLUtils.ApiConstants._gbconnection.Insert(objfwr);


                        IsSucess = true;

                    }
                    catch (Exception ex)
                    {
                        // Insert threw, for example because a row with this key already exists, so
                        // the same object is written again through Update. The row counts as
                        // failed only if Update also throws.
                        IsSucess = false;
                        try
                        {
                            CynoRex.PCLUtils.ApiConstants._gbconnection.Update(objfwr);

                            IsSucess = true;
                        }
                        catch (Exception exc)
                        {
                            IsSucess = false;
                        }
                    }

                }
            }
            return IsSucess;
        }
    }
}
