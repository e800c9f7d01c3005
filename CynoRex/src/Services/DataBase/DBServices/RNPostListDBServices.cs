/*
 * Saves a thread's post list from the web API into the local SQLite database and reads those posts
 * back, along with their text, audio, photo, video and forwarded report and prescription rows.
 * SaveRNPostListToDB is the entry point for writing. It creates local folders, inserts the post
 * rows, then inserts each non-empty media list, and finally records one refresh row for the
 * thread. Every read and write goes through the shared connection ApiConstants._gbconnection, so
 * that connection must be set before any method here runs. The static GET methods look rows up by
 * id, and the UPDATE method clears a photo's stored large-image path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using CynoRex.Services.DataBase.Tables;
using SQLite;
using CynoRex.PCLUtils;

using CynoRex.Models.WebApiModelAsync;
using CynoRex.Services.DataBase.DBInterfaces;
using PCLStorage;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.Models;

namespace CynoRex.Services.DataBase.DBServices
{
    /// <summary>
    /// Holds no fields of its own, so all state lives in the database and in the folders made
    /// through PCLHsFileSystem. The instance methods write rows, and the static methods read or
    /// update them.
    /// </summary>
    public class RNPostListDBServices : IRNPostListDBServices
    {
        #region SAVING TO DB

        /// <summary>
        /// Saves one thread's API result. Nothing is written unless objRNPostList has at least one
        /// post, and the text, audio, photo and video parts are saved only after RNInsertPostList
        /// reports true. Returns false when there are no posts or when the post insert reports
        /// false.
        /// </summary>
        public async Task<bool> SaveRNPostListToDB(RNThreadPostDetailsListModel ObjRNPostListFromThreadAPI)
        {
            // Starts false. It becomes true only once RNInsertPostList succeeds, and the media
            // steps below never set it back to false.
            bool result = false;


            // Created up front but used only at the end, to write the refresh row once the inserts
            // are done.
            PostLastRefreshDBServices ObjRNPostLastRefresh = new PostLastRefreshDBServices();

            //for storing refresh dates
            if (ObjRNPostListFromThreadAPI.objRNPostList != null && ObjRNPostListFromThreadAPI.objRNPostList.Count > 0)
            {

                //creating folders for images
                var Ifolder = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("RNPostImage");


                //to save post list - after which save all other details of post
                if (await RNInsertPostList(ObjRNPostListFromThreadAPI.objRNPostList, Ifolder))
                {

                    // From here on result stays true: the media inserts below do not report their
                    // outcome back to the caller.
                    result = true;



                    //for text part
                    if (ObjRNPostListFromThreadAPI.objRNTextPostedList != null && ObjRNPostListFromThreadAPI.objRNTextPostedList.Count > 0)
                    {

                        // Text posts need no folder because the text is kept in the row itself.
                        await RNInsertTextPostList(ObjRNPostListFromThreadAPI.objRNTextPostedList);
                        result = true;
                    }

                    //for audio part
                    if (ObjRNPostListFromThreadAPI.objRNAudioPostedList != null && ObjRNPostListFromThreadAPI.objRNAudioPostedList.Count > 0)
                    {

                        // The audio folder is created only when at least one audio post arrived,
                        // so a thread without audio adds no folder.
                        var Folder2 = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("RNAudio");


                        await RNInsertAudioPostList(ObjRNPostListFromThreadAPI.objRNAudioPostedList, Folder2);
                        result = true;
                    }

                    //for photo part

                    if (ObjRNPostListFromThreadAPI.objRNPhotoPostedList != null && ObjRNPostListFromThreadAPI.objRNPhotoPostedList.Count > 0)
                    {

                        // This folder is handed to RNInsertPhotoPostList, which writes each
                        // photo's thumbnail bytes into it through
                        // PCLHsFileSystem.StoreThumbnailImagesFile_Bytes.
                        var Folder3 = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("RNPhotoThumbnail");


                        await RNInsertPhotoPostList(ObjRNPostListFromThreadAPI.objRNPhotoPostedList, Folder3);
                        result = true;
                    }

                    //for video part
                    if (ObjRNPostListFromThreadAPI.objRNVideoPostedList != null && ObjRNPostListFromThreadAPI.objRNVideoPostedList.Count > 0)
                    {
                        // The video folder is also created only when video posts exist. The video
                        // rows themselves keep URLs rather than local files.
                        var Folder4 = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("RNPostVideoFolder");


                        await RNInsertVideoPostList(ObjRNPostListFromThreadAPI.objRNVideoPostedList, Folder4);
                        result = true;
                    }



                }

                //recording refresh dates, once the posts and their parts are stored
                if (ObjRNPostListFromThreadAPI.objRNPostList != null && ObjRNPostListFromThreadAPI.objRNPostList.Count > 0)
                {
                    // The refresh record always uses id 106, and the first post supplies both the
                    // thread id and the refresh time, so the posts are expected to share one
                    // thread.
                    var objRNPostLastRefreshModel = new rnpostlastrefreshapi();

                    //for storing in db in particular id 
                    objRNPostLastRefreshModel.id = 106;
                    // If the posts came from several threads, only the first post's thread gets a
                    // refresh record.
                    objRNPostLastRefreshModel.threadid = ObjRNPostListFromThreadAPI.objRNPostList[0].ThreadID;
                    if (ObjRNPostListFromThreadAPI.objRNPostList.Count > 0)
                    {
                        objRNPostLastRefreshModel.lastupdateddate = ObjRNPostListFromThreadAPI.objRNPostList[0].RefreshDateTime;
                        // This block sits outside the RNInsertPostList check, so the refresh row
                        // is written even when that insert reported false, as long as posts were
                        // present.
                        ObjRNPostLastRefresh.RN_InsertApiIDThreadIDRefresh(objRNPostLastRefreshModel);
                    }
                }



            }

            // Example: three posts whose last insert succeeds, plus a photo list whose insert
            // fails, still return true, because the photo result is not read.
            return result;
        }



        //for post part
        public async Task<bool> RNInsertPostList(List<ObjRNPostList> postlist, IFolder Ifolder)
        {
            // Builds one rnpost per API item and inserts each through the shared connection. The
            // returned value is the outcome of the last insert only, so a failure on post 2
            // followed by a success on post 3 returns true.
            bool result = false;
            // A null or empty list returns false without touching the database, which in turn
            // stops SaveRNPostListToDB from saving any media.
            if (postlist != null && postlist.Count > 0)
            {

                for (int i = 0; i < postlist.Count; i++)
                {
                    var objRNPost = new rnpost();

                    objRNPost.threadid = postlist.ToList()[i].ThreadID;
                    objRNPost.postid = postlist.ToList()[i].PostId;
                    objRNPost.userid = postlist.ToList()[i].UserId;
                    objRNPost.parentid = postlist.ToList()[i].ParentID;
                    // The table keeps sequenceid as text, so the API value is converted with
                    // ToString before storing.
                    objRNPost.sequenceid = postlist.ToList()[i].sequenceid.ToString();
                    // The user image fields are stored empty; every branch below sets the
                    // thumbnail path to an empty string as well.
                    objRNPost.userimagefilename = "";
                    objRNPost.userthumbnailbytes = "";
                    // Username, dates and the two restrict values are copied unchanged from the
                    // API item, so their formats follow the API.
                    objRNPost.username = postlist.ToList()[i].Username;
                    objRNPost.createddate = postlist.ToList()[i].CreatedDate;
                    objRNPost.refreshdatetime = postlist.ToList()[i].RefreshDateTime;
                    objRNPost.postrestrict = postlist.ToList()[i].PostRestrict;
                    objRNPost.threadrestrict = postlist.ToList()[i].ThreadRestrict;
                    objRNPost.createdby = postlist.ToList()[i].CreatedBy;

                    try
                    {
                        if (postlist.ToList()[i].UserThumbnailBytes != null)
                        {
                            objRNPost.userthumbnaillocalfilepath = "";
                        }
                        else
                        {
                            objRNPost.userthumbnaillocalfilepath = "";
                        }
                    }
                    catch (Exception ex)
                    {
                        ex.ToString();
                        objRNPost.userthumbnaillocalfilepath = "";
                    }


                    try
                    {
                        // Duplicate keys or other insert errors end in the catch below and do not
                        // stop the remaining posts.
                        ApiConstants._gbconnection.Insert(objRNPost);

                        // Each pass overwrites result, so this true can hide an earlier failed
                        // insert in the same loop.
                        result = true;
                    }
                    catch (Exception ex)
                    {

                        result = false;
                    }





                }



            }

            return result;

        }

        //for text part
        public async Task<bool> RNInsertTextPostList(List<ObjRNTextPostedList> textpostlist)
        {
            // Follows the same pattern as RNInsertPostList: one rntextpost per item, with the
            // result taken from the last insert and false for a null or empty list.
            bool result = false;
            if (textpostlist != null && textpostlist.Count > 0)
            {

                for (int i = 0; i < textpostlist.Count; i++)
                {
                    var objRNTextPost = new rntextpost();

                    objRNTextPost.textpostid = textpostlist.ToList()[i].TextPostedId;
                    objRNTextPost.threadid = textpostlist.ToList()[i].ThreadID;
                    objRNTextPost.postid = textpostlist.ToList()[i].PostId;
                    objRNTextPost.text = textpostlist.ToList()[i].Text;
                    // Every text row is stored with flag false, whereas photo rows are stored with
                    // flag true.
                    objRNTextPost.flag = false;
                    objRNTextPost.createddate = textpostlist.ToList()[i].CreatedDate;
                    objRNTextPost.refreshdatetime = textpostlist.ToList()[i].RefreshDateTime;

                    try
                    {
                        ApiConstants._gbconnection.Insert(objRNTextPost);
                        result = true;
                    }
                    catch (Exception ex)
                    {

                        result = false;
                    }





                }



            }

            return result;

        }


        //for audio part
        public async Task<bool> RNInsertAudioPostList(List<ObjRNAudioPostedList> audiopostlist, IFolder ifolder)
        {
            // Inserts one rnaudiopost per item. Only the last insert decides the returned value,
            // and a null or empty list returns false.
            bool result = false;
            if (audiopostlist != null && audiopostlist.Count > 0)
            {

                for (int i = 0; i < audiopostlist.Count; i++)
                {
                    var objRNAudioPost = new rnaudiopost();

                    objRNAudioPost.audiopostid = audiopostlist.ToList()[i].AudioPostID;
                    objRNAudioPost.threadid = audiopostlist.ToList()[i].ThreadID;
                    objRNAudioPost.postid = audiopostlist.ToList()[i].PostID;
                    objRNAudioPost.audiofilename = audiopostlist.ToList()[i].AudioFileName;
                    // Only the API's AudioFileName is stored. No audio file is written here, so
                    // the local path starts empty.
                    objRNAudioPost.audiolocalfilepath = "";

                    //cretedby - instead of flag
                    objRNAudioPost.createdby = audiopostlist.ToList()[i].CreatedBy;
                    objRNAudioPost.createddate = audiopostlist.ToList()[i].CreatedDate;
                    objRNAudioPost.refreshdatetime = audiopostlist.ToList()[i].RefreshDateTime;



                    try
                    {
                        ApiConstants._gbconnection.Insert(objRNAudioPost);
                        result = true;
                    }
                    catch (Exception ex)
                    {

                        result = false;
                    }



                }





            }


            return result;

        }

        //for photo part
        public async Task<bool> RNInsertPhotoPostList(List<ObjRNPhotoPostedList> photopostlist, IFolder Ifolder)
        {
            // Inserts one rnphotopost per item and may write a thumbnail file for each one first.
            // A null or empty list returns false.
            bool result = false;
            if (photopostlist != null && photopostlist.Count > 0)
            {


                for (int i = 0; i < photopostlist.Count; i++)
                {
                    var objPhotopostpage = new rnphotopost();

                    objPhotopostpage.photopostid = photopostlist.ToList()[i].PhotoPostID;
                    objPhotopostpage.threadid = photopostlist.ToList()[i].ThreadID;
                    objPhotopostpage.postid = photopostlist.ToList()[i].PostID;
                    objPhotopostpage.photofilename = photopostlist.ToList()[i].PhotoFileName;
                    // The photo bytes, the thumbnail-bytes column and the large-image path all
                    // start empty. Only photothumbnaillocalfilepath can receive a real value, from
                    // the file write below.
                    objPhotopostpage.photobytes = "";
                    // Photo rows are stored with flag true.
                    objPhotopostpage.flag = true;
                    objPhotopostpage.createddate = photopostlist.ToList()[i].CreatedDate;
                    objPhotopostpage.photothumbnailbytes = "";
                    objPhotopostpage.photolargelocalfilepath = "";
                    objPhotopostpage.refreshdatetime = photopostlist.ToList()[i].RefreshDateTime;




                    try
                    {
                        // With no thumbnail bytes, or when writing the file fails, the path stays
                        // empty but the row is still inserted.
                        if (photopostlist.ToList()[i].PhotoThumbnailBytes != null)
                        {
                            // The file is awaited before the insert, so a row is never saved
                            // pointing at a thumbnail that has not been written yet.
                            // "TPPThumbnail" is passed through to the file helper unchanged.
                            var createphotothumbnailfilepath = await PCLHsFileSystem.StoreThumbnailImagesFile_Bytes(Ifolder, photopostlist.ToList()[i].PhotoThumbnailBytes, "TPPThumbnail");

                            objPhotopostpage.photothumbnaillocalfilepath = createphotothumbnailfilepath;
                        }
                        else
                        {
                            objPhotopostpage.photothumbnaillocalfilepath = "";
                        }


                    }
                    catch (Exception ex)
                    {
                        ex.ToString();
                        objPhotopostpage.photothumbnaillocalfilepath = "";
                    }

                    try
                    {
                        // The result reflects only the last photo insert, not whether every row
                        // was saved.
                        ApiConstants._gbconnection.Insert(objPhotopostpage);
                        // A thumbnail write that threw does not block this insert, because that
                        // exception was already caught above.
                        result = true;
                    }
                    catch (Exception ex)
                    {

                        result = false;
                    }




                }
            }


            return result;

        }

        //for video part

        public async Task<bool> RNInsertVideoPostList(List<ObjRNVideoPostedList> videopostlist, IFolder Folder)
        {
            // Inserts one rnvideopost per item, with no file writing. The returned value comes
            // from the last insert, and a null or empty list returns false.
            bool result = false;
            if (videopostlist != null && videopostlist.Count > 0)
            {

                for (int i = 0; i < videopostlist.Count; i++)
                {
                    var objRNPostVideo = new rnvideopost();

                    objRNPostVideo.videopostid = videopostlist.ToList()[i].VideoPostID;
                    objRNPostVideo.threadid = videopostlist.ToList()[i].ThreadID;
                    objRNPostVideo.postid = videopostlist.ToList()[i].PostID;
                    // The video URL is kept in videofilename and the thumbnail URL in videobytes,
                    // so readers must take the URL from these columns.
                    objRNPostVideo.videofilename = videopostlist.ToList()[i].VideoURL;
                    objRNPostVideo.videobytes = videopostlist.ToList()[i].VideoThumbnailURL;
                    // Both local paths start empty, since no video or thumbnail file is fetched
                    // here.
                    objRNPostVideo.videothumbnailImagelocalpath = "";
                    objRNPostVideo.videolocalfilepath = "";
                    objRNPostVideo.createddate = videopostlist.ToList()[i].CreatedDate;
                    objRNPostVideo.refreshdatetime = videopostlist.ToList()[i].RefreshDateTime;



                    try
                    {
                        ApiConstants._gbconnection.Insert(objRNPostVideo);
                        result = true;
                    }
                    catch (Exception ex)
                    {

                        result = false;
                    }



                }





            }


            return result;

        }


        #endregion



        #region GET 

        //video get
        public static async Task<rnvideopost> RN_GetVideoPostListbyVideoIDFromDB(int VideoID)
        {
            // Stays null when no row has this videopostid, so callers must check for null before
            // using the result.
            rnvideopost template = null;

            var TempPostListmodelDetails = ApiConstants._gbconnection.Table<rnvideopost>();
            {
                // ToList runs the filtered query at once on the shared connection, and the copying
                // below reads from that materialised list.
                var List = TempPostListmodelDetails.Where(t => t.videopostid == VideoID).ToList();


                if (List != null && List.Count > 0)
                {
                    // Each pass replaces template with a fresh copy. If several rows share the id,
                    // the last row in query order is returned. Only the listed columns are copied,
                    // and refreshdatetime is not among them.
                    for (int i = 0; i < List.Count; i++)
                    {

                        template = new rnvideopost();
                        template.videopostid = List.ToList()[i].videopostid;
                        template.threadid = List.ToList()[i].threadid;
                        template.postid = List.ToList()[i].postid;
                        template.videofilename = List.ToList()[i].videofilename;
                        template.videobytes = List.ToList()[i].videobytes;
                        template.createddate = List.ToList()[i].createddate;
                        template.flag = List.ToList()[i].flag;
                        template.videolocalfilepath = List.ToList()[i].videolocalfilepath;
                        template.videothumbnailImagelocalpath = List.ToList()[i].videothumbnailImagelocalpath;

                    }



                }
                return template;

            }
        }



        //photo GET
        public static async Task<rnphotopost> RN_GetPhotoPostListbyPhotoIDFromDB(int PhotoID)
        {
            // Returns null when no rnphotopost has this photopostid.
            rnphotopost template = null;

            var TempPostListmodelDetails = ApiConstants._gbconnection.Table<rnphotopost>();
            {
                var List = TempPostListmodelDetails.Where(t => t.photopostid == PhotoID).ToList();


                if (List != null && List.Count > 0)
                {
                    // As with videos, a later matching row overwrites an earlier one.
                    // refreshdatetime and photothumbnailbytes are not copied into the result.
                    for (int i = 0; i < List.Count; i++)
                    {

                        template = new rnphotopost();
                        template.photopostid = List.ToList()[i].photopostid;
                        template.threadid = List.ToList()[i].threadid;
                        template.postid = List.ToList()[i].postid;
                        template.photofilename = List.ToList()[i].photofilename;
                        template.photobytes = List.ToList()[i].photobytes;
                        template.createddate = List.ToList()[i].createddate;
                        template.flag = List.ToList()[i].flag;
                        template.photolargelocalfilepath = List.ToList()[i].photolargelocalfilepath;
                        template.photothumbnaillocalfilepath = List.ToList()[i].photothumbnaillocalfilepath;




                    }



                }
                return template;


            }
        }

        //audio GET
        public static async Task<rnaudiopost> RN_GetAudioPostListbyAudioIDFromDB(int AudioID)
        {
            // Returns null when no rnaudiopost matches AudioID.
            rnaudiopost template = null;

            var TempPostListmodelDetails = ApiConstants._gbconnection.Table<rnaudiopost>();
            {
                var List = TempPostListmodelDetails.Where(t => t.audiopostid == AudioID).ToList();


                if (List != null && List.Count > 0)
                {
                    // The last matching row wins. The copy carries audiobytes and flag, which
                    // RNInsertAudioPostList never sets, so they hold whatever the stored row
                    // contains.
                    for (int i = 0; i < List.Count; i++)
                    {

                        template = new rnaudiopost();
                        template.audiopostid = List.ToList()[i].audiopostid;
                        template.threadid = List.ToList()[i].threadid;
                        template.postid = List.ToList()[i].postid;
                        template.audiofilename = List.ToList()[i].audiofilename;
                        template.audiobytes = List.ToList()[i].audiobytes;
                        template.createddate = List.ToList()[i].createddate;
                        template.flag = List.ToList()[i].flag;
                        template.audiolocalfilepath = List.ToList()[i].audiolocalfilepath;


                    }



                }
                return template;

            }
        }

        //POst
        public static async Task<List<rnpost>> RN_GetPostListbyThreadIDFromDB(int ThreadID)
        {
            // Never null on return, because it is assigned from a ToList call even when no rows
            // match.
            List<rnpost> objRNPostcoll = null;

            // Example: with 80 stored posts for a thread, the query keeps the 50 with the latest
            // createddate. The OrderBy then lists those 50 oldest first, and the 30 oldest posts
            // are not returned.
            var TempPostListmodelDetails = ApiConstants._gbconnection.Table<rnpost>();
            {
                var size = TempPostListmodelDetails.Where(t => t.threadid == ThreadID).ToList().Count;
                // Only the 50 newest posts of the thread are read, newest first, so older posts
                // stay stored but are not returned.
                var List = ApiConstants._gbconnection.Query<rnpost>("select * from rnpost where threadid = ? order by createddate desc limit 50", ThreadID);
                // Puts the 50 kept posts back in ascending order so the thread reads oldest to
                // newest; ordering uses the raw stored createddate, before it is reformatted
                // below.
                objRNPostcoll = List.OrderBy(t => t.createddate).ToList();



                // With no stored posts for the thread, the empty list is returned.
                if (objRNPostcoll != null && objRNPostcoll.Count > 0)
                {

                    // After this loop, createddate holds the output of
                    // Utils.PostTodayReportNowListDateFormatter instead of the stored value, so
                    // callers receive display text in that field.
                    for (int i = 0; i < objRNPostcoll.Count(); i++)
                    {
                        #region FORMATING THE CERTAIN DATE TIME

                        //for replacing the createddate 
                        objRNPostcoll[i].createddate = Utils.PostTodayReportNowListDateFormatter(objRNPostcoll[i].createddate);


                        #endregion

                    }


                }



                // The objects come from Query and are not attached to the table, so reformatting
                // their createddate does not change the stored rows.
                return objRNPostcoll;
            }
        }


        //for text

        public static async Task<List<rntextpost>> RN_GetTextPostListbyPostIDFromDB(int PostID)
        {
            // Returns every text row for the post, unfiltered by thread, as a list that is empty
            // when none match.
            List<rntextpost> template = null;

            ApiConstants._gbconnection.Table<rntextpost>();
            var TempPostListmodelDetails = ApiConstants._gbconnection.Table<rntextpost>();
            {
                // The rows are returned as read, with no date reformatting, unlike the post list
                // above.
                template = TempPostListmodelDetails.Where(t => t.postid == PostID).ToList();
                return template;

            }
        }


        //for audio
        public static async Task<List<rnaudiopost>> RN_GetAudioPostListbyPostIDFromDB(int PostID)
        {
            // Returns all audio rows whose postid matches, or an empty list when there are none.
            List<rnaudiopost> template = null;

            ApiConstants._gbconnection.Table<rnaudiopost>();
            var TempPostListmodelDetails = ApiConstants._gbconnection.Table<rnaudiopost>();
            {
                template = TempPostListmodelDetails.Where(t => t.postid == PostID).ToList();

                return template;

            }
        }

        //for video
        public static async Task<List<rnvideopost>> RN_GetVideoPostListbyPostIDFromDB(int PostID)
        {
            // Returns all video rows for the post. Their videofilename and videobytes columns hold
            // the URLs stored by RNInsertVideoPostList.
            List<rnvideopost> template = null;
            ApiConstants._gbconnection.Table<rnvideopost>();
            var TempPostListmodelDetails = ApiConstants._gbconnection.Table<rnvideopost>();
            {
                template = TempPostListmodelDetails.Where(t => t.postid == PostID).ToList();
                return template;

            }
        }

        //for photo
        public static async Task<List<rnphotopost>> RN_GetPhotoPostListbyPostIDFromDB(int PostID)
        {
            // Returns all photo rows for the post. photothumbnaillocalfilepath is the path written
            // during insert, or empty when no thumbnail was stored.
            List<rnphotopost> template = null;
            ApiConstants._gbconnection.Table<rnphotopost>();
            var TempPostListmodelDetails = ApiConstants._gbconnection.Table<rnphotopost>();
            {
                template = TempPostListmodelDetails.Where(t => t.postid == PostID).ToList();
                return template;

            }
        }








        /// <summary>
        /// Returns the forwarded reports whose ReportID matches, or an empty list when there are
        /// none.
        /// </summary>
        public static List<rnfwdreports> RNFwdGetReportsbyReportIDFromDB(int ReportID)
        {
            // Starts as an empty list and is then replaced by the query result, so a missing
            // ReportID yields an empty list rather than null.
            var obj_FwdGetReport = new List<rnfwdreports>();


            var getReport_db_Details = ApiConstants._gbconnection.Table<rnfwdreports>();
            obj_FwdGetReport = getReport_db_Details.Where(t => t.ReportID == ReportID).ToList();

            return obj_FwdGetReport;
        }




        /// <summary>
        /// Matches the argument against MyMedicineId, not against a post id, whatever the method
        /// name says.
        /// </summary>
        public static List<rnfwdprescription> RNFwdGetPrescriptionbyPostIDFromDB(int PrescriptionID)
        {
            // Initialised to an empty list, so no match also returns an empty list.
            var obj_FwdGetPrescription = new List<rnfwdprescription>();


            var getPrescription_db_Details = ApiConstants._gbconnection.Table<rnfwdprescription>();
            obj_FwdGetPrescription = getPrescription_db_Details.Where(t => t.MyMedicineId == PrescriptionID).ToList();

            return obj_FwdGetPrescription;
        }


        /// <summary>
        /// Returns the forwarded reports attached to the post, or an empty list when there are
        /// none.
        /// </summary>
        public static async Task<List<rnfwdreports>> RN_GetReportsPostListbyPostIDFromDB(int PostID)
        {
            // The result is read directly from the rnfwdreports table. This file never inserts
            // into that table.
            var obj_ForwardRNGetPostList = new List<rnfwdreports>();



            var getfwdreports_db_Details = ApiConstants._gbconnection.Table<rnfwdreports>();
            obj_ForwardRNGetPostList = getfwdreports_db_Details.Where(t => t.PostID == PostID).ToList();


            return obj_ForwardRNGetPostList;
        }

        /// <summary>
        /// Returns the forwarded prescriptions attached to the post through PostId, or an empty
        /// list when there are none.
        /// </summary>
        public static async Task<List<rnfwdprescription>> RN_GetPrescriptionPostListbyPostIDFromDB(int PostID)
        {
            // The filter uses PostId on rnfwdprescription, while the lookup above by prescription
            // uses MyMedicineId.
            var obj_Forwardpresc_RNGetPostList = new List<rnfwdprescription>();


            var getfwdpresc_db_Details = ApiConstants._gbconnection.Table<rnfwdprescription>();
            obj_Forwardpresc_RNGetPostList = getfwdpresc_db_Details.Where(t => t.PostId == PostID).ToList();



            return obj_Forwardpresc_RNGetPostList;
        }


        #endregion



        #region UPDATE

        //clears the stored large photo path of a photo post
        public static bool RN_DeletePostLargePath(int PostID)
        {
            // The statement filters on photopostid, not postid, so the argument must be a photo
            // post id despite the parameter name. The file on disk is not removed; only the stored
            // path is blanked.
            bool result = false;
            try
            {
                // An update that matches no row still returns true; false comes only from an
                // exception.
                ApiConstants._gbconnection.Execute("Update rnphotopost set photolargelocalfilepath = '' where photopostid = ?", PostID);
                // Reached whenever Execute does not throw, whether or not a row matched.
                result = true;
            }
            catch (Exception ex)
            {
                result = false;
                // The exception is not passed on, so callers see only false.
                ex.ToString();

            }
            return result;
        }


        #endregion



    }
}
