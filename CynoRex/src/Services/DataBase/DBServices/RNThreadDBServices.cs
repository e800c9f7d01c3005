using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PCLStorage;
using CynoRex.Models.WebApiModelAsync;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.Tables;

namespace CynoRex.Services.DataBase.DBServices
{
    /// <summary>
    /// Keeps the local rnthread table, its related post tables and the forwardpostuserlist table in
    /// step with server data, all through the shared connection ApiConstants._gbconnection. Loaders
    /// read rows, rewrite each lastupdated into display text and sort on the stored lastupdateddt.
    /// The insert path maps server objects into rows and derives the visibility flags, while the
    /// update, mask and delete paths rewrite or remove rows. Only the image store is awaited, so
    /// every other method runs to completion on the calling thread before its task is returned.
    /// Except DeleteRNThread, each method catches its own exceptions and signals failure only
    /// through a false result, an empty or partial list, or nothing at all.
    /// </summary>
    public class RNThreadDBServices : IRNThreadDBServices
    {
        #region GetMyRNThreadListFromDB
        /// <summary>
        /// Returns every stored thread, newest lastupdateddt first, with lastupdated replaced by
        /// its display form. If the read throws, the list holds whatever had been assigned before
        /// the exception, which is the empty list created below when the query itself fails.
        /// </summary>
        public async Task<List<rnthread>> LoadGetMyRNThreadListFromDB()
        {
            List<rnthread> GetMyRNThreads = new List<rnthread>();

            try
            {
                if (ApiConstants._gbconnection.Table<rnthread>().ToList() != null)
                {
                    // Sorting uses lastupdateddt, the DateTime parsed when the row was written,
                    // not the lastupdated text, so the order is chronological rather than
                    // alphabetical.
                    GetMyRNThreads = ApiConstants._gbconnection.Table<rnthread>().OrderByDescending(x => x.lastupdateddt).ToList();



                    for (int i = 0; i < GetMyRNThreads.Count(); i++)
                    {
                        // Only the returned objects change here; the stored column keeps its raw
                        // text.
                        GetMyRNThreads[i].lastupdated = Utils.ThreadTodayReportNowListDateFormatter(GetMyRNThreads[i].lastupdated);
                    }
                }
            }
            catch (Exception e)
            {
                // The exception is discarded, so the caller cannot tell a failed read from an
                // empty table.
                e.ToString();
            }
            return (GetMyRNThreads);


        }
        #endregion

        #region GetMyRNThreadListActiveFromDB
        /// <summary>
        /// Get only ActiveStatus=1,4
        /// </summary>
        /// <returns></returns>
        public async Task<List<rnthread>> LoadGetMyRNThreadListActiveFromDB()
        {
            List<rnthread> GetMyRNThreads = new List<rnthread>();
            try
            {
                if (ApiConstants._gbconnection.Table<rnthread>().ToList() != null)
                {
                    // Besides the status 1 or 4 test, a thread is returned only when its owner
                    // column equals "Yes". StaticGetMyRNThreadListActiveFromDB repeats the same
                    // filter.
                    GetMyRNThreads = ApiConstants._gbconnection.Table<rnthread>().Where(x => (x.ActiveStatus == 1 || x.ActiveStatus == 4) && (x.owner.Equals("Yes"))).OrderByDescending(x => x.lastupdateddt).ToList();

                    for (int i = 0; i < GetMyRNThreads.Count(); i++)
                    {
                        GetMyRNThreads[i].lastupdated = Utils.ThreadTodayReportNowListDateFormatter(GetMyRNThreads[i].lastupdated);
                    }
                }
            }
            catch (Exception e)
            {
                e.ToString();
            }

            // The list is sorted again after the try, so the ordering also holds for a partial
            // list. Ties on lastupdateddt go to the larger threadid: two threads updated at the
            // same moment with ids 12 and 15 come back as 15, then 12.
            GetMyRNThreads = GetMyRNThreads.OrderByDescending(x => x.lastupdateddt).ThenByDescending(x => x.threadid).ToList();

            return (GetMyRNThreads);
        }
        #endregion

        #region LoadGetMyRNThreadListINActiveFromDB
        /// <summary>
        /// Get only ActiveStatus=2,3,4
        /// </summary>
        /// <returns></returns>
        public async Task<List<rnthread>> LoadGetMyRNThreadListINActiveFromDB()
        {
            List<rnthread> GetMyRNThreads = new List<rnthread>();

            try
            {
                if (ApiConstants._gbconnection.Table<rnthread>().ToList() != null)
                {
                    // This is the counterpart of the active list: statuses 2, 3 or 4 with owner
                    // "No". A status 4 thread therefore lands in one list or the other depending
                    // only on owner, and a row with any other owner text appears in neither list.
                    GetMyRNThreads = ApiConstants._gbconnection.Table<rnthread>().Where(x => (x.ActiveStatus == 2 || x.ActiveStatus == 3|| x.ActiveStatus == 4) && (x.owner.Equals("No"))).OrderByDescending(x => x.lastupdateddt).ToList();

                    for (int i = 0; i < GetMyRNThreads.Count(); i++)
                    {
                        GetMyRNThreads[i].lastupdated = Utils.ThreadTodayReportNowListDateFormatter(GetMyRNThreads[i].lastupdated);
                    }
                }

            }
            catch (Exception e)
            {
                e.ToString();
            }
            // Uses the same tie-break as the active list, ordering equal lastupdateddt values by
            // descending threadid.
            GetMyRNThreads = GetMyRNThreads.OrderByDescending(x => x.lastupdateddt).ThenByDescending(x => x.threadid).ToList();
            return (GetMyRNThreads);
        }
        #endregion

        #region GetMyRNThreadListActiveFromDB Static
        /// <summary>
        /// Get only ActiveStatus=1,4
        /// </summary>
        /// <returns></returns>
        public static async Task<List<rnthread>> StaticGetMyRNThreadListActiveFromDB()
        {
            List<rnthread> GetMyRNThreads = new List<rnthread>();
            try
            {
                if (ApiConstants._gbconnection.Table<rnthread>().ToList() != null)
                {
                    // Applies the same filter and first sort as LoadGetMyRNThreadListActiveFromDB
                    // and can be called without an instance.
                    GetMyRNThreads = ApiConstants._gbconnection.Table<rnthread>().Where(x => (x.ActiveStatus == 1 || x.ActiveStatus == 4) && (x.owner.Equals("Yes"))).OrderByDescending(x => x.lastupdateddt).ToList();

                    for (int i = 0; i < GetMyRNThreads.Count(); i++)
                    {
                        GetMyRNThreads[i].lastupdated = Utils.ThreadTodayReportNowListDateFormatter(GetMyRNThreads[i].lastupdated);
                    }
                }
            }
            catch (Exception e)
            {
                e.ToString();
            }

            // No threadid tie-break is applied here, so threads with equal lastupdateddt keep the
            // order the query produced.
            return (GetMyRNThreads);
        }
        #endregion

        #region Insert RNThreads
        /// <summary>
        /// Converts each server thread record into an rnthread row and writes it, first storing any
        /// content image as a local file. The result is true when the last row processed was
        /// written by Insert or by the fallback Update. It is false for a null or empty list, for a
        /// last row that failed both writes, or when an exception escapes the per-row handlers.
        /// </summary>
        public async Task<bool> InsertRNThreadforAsync(List<ObjReportNowThreadDetailsList> GetMyRNThreadListSavetoDB, IFolder FolderPath, List<ObjReportNowThreadDelete> GetRNThreadDelete, List<ObjLastThreadNumber> GetRNLastThreadNumber)
        {
            bool status = false;
            try
            {
                ReportNowThreadDelete ObjRNThreadDelete = new ReportNowThreadDelete();
                LastThreadNumber objLastThreadNumber = new LastThreadNumber();
                // A null or empty list skips all work and leaves status false.
                if (GetMyRNThreadListSavetoDB != null && GetMyRNThreadListSavetoDB.Count > 0)
                {
                    for (int i = 0; i < GetMyRNThreadListSavetoDB.Count; i++)
                    {
                        var ObjGetMyThreads = new rnthread();
                        ObjGetMyThreads.threadid = GetMyRNThreadListSavetoDB.ToList()[i].ThreadID;
                        ObjGetMyThreads.userid = GetMyRNThreadListSavetoDB.ToList()[i].UserId;
                        ObjGetMyThreads.title = GetMyRNThreadListSavetoDB.ToList()[i].Title;
                        ObjGetMyThreads.userphotopath = GetMyRNThreadListSavetoDB.ToList()[i].PhotoPath;
                        ObjGetMyThreads.username = GetMyRNThreadListSavetoDB.ToList()[i].Username;
                        ObjGetMyThreads.createddate = GetMyRNThreadListSavetoDB.ToList()[i].CreatedDate;
                        // lastupdated keeps the server value's ToString text, while lastupdateddt
                        // below holds the parsed DateTime used for sorting; the loaders later
                        // overwrite lastupdated in memory with display text.
                        ObjGetMyThreads.lastupdated = GetMyRNThreadListSavetoDB.ToList()[i].LastUpdated.ToString();
                        ObjGetMyThreads.contenttype = GetMyRNThreadListSavetoDB.ToList()[i].ContentType;
                        ObjGetMyThreads.textmessage = GetMyRNThreadListSavetoDB.ToList()[i].TextMessage;
                        ObjGetMyThreads.posttimestamp = GetMyRNThreadListSavetoDB.ToList()[i].PostTimeStamp;
                        ObjGetMyThreads.linkid = GetMyRNThreadListSavetoDB.ToList()[i].Linkid;
                        ObjGetMyThreads.AssignToDoctor = GetMyRNThreadListSavetoDB.ToList()[i].AssignToDoctor;
                        ObjGetMyThreads.owner = GetMyRNThreadListSavetoDB.ToList()[i].Owner;
                        ObjGetMyThreads.ActiveStatus = GetMyRNThreadListSavetoDB.ToList()[i].ActiveStatus;
                        ObjGetMyThreads.ActiveStatusName = GetMyRNThreadListSavetoDB.ToList()[i].ActiveStatusName;
                        ObjGetMyThreads.linkpostid = GetMyRNThreadListSavetoDB.ToList()[i].LinkPostId;
                        ObjGetMyThreads.forwardstatus = Convert.ToBoolean(GetMyRNThreadListSavetoDB.ToList()[i].ForwardStatus);
                        ObjGetMyThreads.createdby = GetMyRNThreadListSavetoDB.ToList()[i].CreatedBy.ToString();
                        ObjGetMyThreads.threadpostid = GetMyRNThreadListSavetoDB.ToList()[i].ThreadPostId;
                        ObjGetMyThreads.ImageUrl = GetMyRNThreadListSavetoDB.ToList()[i].ImageFileName;
                        ObjGetMyThreads.firstname = GetMyRNThreadListSavetoDB.ToList()[i].FirstName;
                        ObjGetMyThreads.RefershDate = GetMyRNThreadListSavetoDB.ToList()[i].RefershDateTime;

                        ObjGetMyThreads.lastupdateddt = Utils.StringDateToDateTime(GetMyRNThreadListSavetoDB.ToList()[i].LastUpdated);

                        ObjGetMyThreads.threadrestrict = GetMyRNThreadListSavetoDB.ToList()[i].ThreadRestrict;

                        ObjGetMyThreads.DoctorName = GetMyRNThreadListSavetoDB.ToList()[i].DoctorName;


                        // Every row written here starts as unread; UpdateRNThreadforAsync is the
                        // path in this class that sets readstatus to 1.
                        ObjGetMyThreads.readstatus = false;

                        ObjGetMyThreads.ThreadIsUpdated = GetMyRNThreadListSavetoDB.ToList()[i].ThreadIsUpdated;

                        // Status 4 marks a pending thread, with Pendingvisibility true and
                        // Activevisibility false; every other status gets the reverse.
                        if (GetMyRNThreadListSavetoDB.ToList()[i].ActiveStatus == 4)
                        {
                            ObjGetMyThreads.Pendingvisibility = true;
                            ObjGetMyThreads.Activevisibility = false;
                        }
                        else
                        {
                            ObjGetMyThreads.Pendingvisibility = false;
                            ObjGetMyThreads.Activevisibility = true;
                        }

                        // Archive and close are offered only on owned threads with status 1, and
                        // close also needs a nonzero AssignToDoctor. For example, owner "Yes",
                        // status 1 and AssignToDoctor 0 give archive true and close false, while
                        // owner "Yes" with status 4 gives both false, unlike UpdateRNThread, which
                        // gives that thread archive.
                        if (GetMyRNThreadListSavetoDB.ToList()[i].Owner == "Yes")
                        {
                            if (GetMyRNThreadListSavetoDB.ToList()[i].ActiveStatus == 1)
                            {
                                if (GetMyRNThreadListSavetoDB.ToList()[i].AssignToDoctor != 0)
                                {
                                    ObjGetMyThreads.archivevisibility = true;
                                    ObjGetMyThreads.closevisibility = true;
                                }
                                else
                                {
                                    ObjGetMyThreads.archivevisibility = true;
                                    ObjGetMyThreads.closevisibility = false;
                                }
                            }
                            else
                            {
                                ObjGetMyThreads.archivevisibility = false;
                                ObjGetMyThreads.closevisibility = false;
                            }
                        }
                        else
                        {
                            ObjGetMyThreads.archivevisibility = false;
                            ObjGetMyThreads.closevisibility = false;
                        }

                        ObjGetMyThreads.masked = GetMyRNThreadListSavetoDB.ToList()[i].Masked;
                        ObjGetMyThreads.isdeleted = GetMyRNThreadListSavetoDB.ToList()[i].IsDeleted;

                        try
                        {
                            // The image bytes are written to a file under FolderPath with the
                            // "Content" tag, and only the returned name is kept in the row. A
                            // failed write is caught below, so the thread is still stored, just
                            // without an image.
                            if (GetMyRNThreadListSavetoDB.ToList()[i].ContentImageBytes != null)
                            {
                                var ImageShortFName =
                                    await
                                        PCLHsFileSystem.StoreThumbnailImagesFile_Bytes(FolderPath,
                                            GetMyRNThreadListSavetoDB.ToList()[i].ContentImageBytes, "Content");


                                ObjGetMyThreads.contentimagebyteslocalfilepath = ImageShortFName;
                                ObjGetMyThreads.contentimagestatus = true;
                            }
                            else
                            {
                                ObjGetMyThreads.contentimagebyteslocalfilepath = "";
                                ObjGetMyThreads.contentimagestatus = false;
                            }
                        }
                        catch (Exception e)
                        {
                            e.ToString();

                            // Resets both image fields, so a row whose file write threw is stored
                            // as having no content image.
                            try
                            {
                                ObjGetMyThreads.contentimagebyteslocalfilepath = "";
                                ObjGetMyThreads.contentimagestatus = false;
                            }
                            catch (Exception es)
                            {
                                es.ToString();
                            }
                        }


                        ObjGetMyThreads.CountryID = GetMyRNThreadListSavetoDB.ToList()[i].CountryID;

                        try
                        {
                            // A null CountryCode is stored as an empty string, so this path never
                            // writes null to the column; an empty string passes through the else
                            // branch unchanged.
                            if (GetMyRNThreadListSavetoDB.ToList()[i].CountryCode == null)
                            {
                                GetMyRNThreadListSavetoDB.ToList()[i].CountryCode = "";
                                ObjGetMyThreads.CountryCode = "";
                            }
                            else
                            {
                                ObjGetMyThreads.CountryCode = GetMyRNThreadListSavetoDB.ToList()[i].CountryCode.ToString();
                            }
                        }
                        catch (Exception e)
                        {
                            e.ToString();
                        }


                        // A null or empty TextMessage gives textstatus false.
                        if (!string.IsNullOrEmpty(GetMyRNThreadListSavetoDB.ToList()[i].TextMessage))
                        {
                            ObjGetMyThreads.textstatus = true;
                        }
                        else
                        {
                            ObjGetMyThreads.textstatus = false;
                        }

                        // After this loop, objLastThreadNumber holds the LastThreadId of the final
                        // entry in GetRNLastThreadNumber.
                        if (GetRNLastThreadNumber != null && GetRNLastThreadNumber.Count > 0)
                        {
                            for (int j = 0; j < GetRNLastThreadNumber.Count; j++)
                            {
                                objLastThreadNumber.LastThreadId = GetRNLastThreadNumber[j].LastThreadId;
                            }
                        }
                        // status is set before each attempt, so a successful Insert or Update
                        // leaves it true; the inner catch turns it false only when both writes
                        // fail.
                        try
                        {
                            status = true;
                            ApiConstants._gbconnection.Insert(ObjGetMyThreads);
                        }
                        catch (Exception e)
                        {
                            e.GetType();

                            try
                            {
                                status = true;
                                // Any exception from Insert leads to an Update of the same object,
                                // which sqlite-net matches to the stored row by primary key, so a
                                // row whose key is already stored is overwritten with the new
                                // values.
                                ApiConstants._gbconnection.Update(ObjGetMyThreads);
                            }
                            catch (Exception ew)
                            {
                                status = false;
                                ew.GetType();
                            }



                        }

                    }
                }
            }
            catch (Exception e)
            {
                status = false;
                e.ToString();
            }

            return (status);
        }
        #endregion

        #region Delete RNThreads
        /// <summary>
        /// Removes the given rows one at a time. Any exception reaches the caller's context
        /// unhandled, because this is async void.
        /// </summary>
        public async void DeleteRNThread(List<rnthread> GetMyRNThreadListSavetoDB)
        {


            // sqlite-net Delete removes each row by its primary key, so only the key of each
            // passed object has to match a stored row. A null list throws from the foreach.
            foreach (var item in GetMyRNThreadListSavetoDB) ApiConstants._gbconnection.Delete(item);
        }
        #endregion

        #region Update RNThreads
        /// <summary>
        /// Rewrites each given thread from its own fields and recomputes its visibility flags.
        /// Other stored columns, such as readstatus, masked and isdeleted, are copied from the
        /// given objects. Because this is async void, callers cannot await
        /// completion.
        /// </summary>
        public async void UpdateRNThread(List<rnthread> GetMyRNThreadListSavetoDB)
        {
            try
            {
                if (GetMyRNThreadListSavetoDB != null && GetMyRNThreadListSavetoDB.Count > 0)
                {
                    for (int i = 0; i < GetMyRNThreadListSavetoDB.Count; i++)
                    {
                        var ObjGetMyThreads = new rnthread();
                        // Each field is copied onto a fresh rnthread, and sqlite-net Update writes
                        // every mapped column, so any column not assigned here is written back
                        // with its default value.
                        ObjGetMyThreads.threadid = GetMyRNThreadListSavetoDB.ToList()[i].threadid;
                        ObjGetMyThreads.userid = GetMyRNThreadListSavetoDB.ToList()[i].userid;
                        ObjGetMyThreads.title = GetMyRNThreadListSavetoDB.ToList()[i].title;
                        ObjGetMyThreads.userphotopath = GetMyRNThreadListSavetoDB.ToList()[i].userphotopath;
                        ObjGetMyThreads.username = GetMyRNThreadListSavetoDB.ToList()[i].username;
                        ObjGetMyThreads.createddate = GetMyRNThreadListSavetoDB.ToList()[i].createddate;
                        ObjGetMyThreads.lastupdated = GetMyRNThreadListSavetoDB.ToList()[i].lastupdated;
                        ObjGetMyThreads.contenttype = GetMyRNThreadListSavetoDB.ToList()[i].contenttype;
                        ObjGetMyThreads.textmessage = GetMyRNThreadListSavetoDB.ToList()[i].textmessage;
                        ObjGetMyThreads.posttimestamp = GetMyRNThreadListSavetoDB.ToList()[i].posttimestamp;
                        ObjGetMyThreads.linkid = GetMyRNThreadListSavetoDB.ToList()[i].linkid;
                        ObjGetMyThreads.RoleID = GetMyRNThreadListSavetoDB.ToList()[i].RoleID;
                        ObjGetMyThreads.AssignToDoctor = GetMyRNThreadListSavetoDB.ToList()[i].AssignToDoctor;
                        ObjGetMyThreads.owner = GetMyRNThreadListSavetoDB.ToList()[i].owner;
                        ObjGetMyThreads.linkpostid = GetMyRNThreadListSavetoDB.ToList()[i].linkpostid;
                        ObjGetMyThreads.forwardstatus = GetMyRNThreadListSavetoDB.ToList()[i].forwardstatus;
                        ObjGetMyThreads.createdby = GetMyRNThreadListSavetoDB.ToList()[i].createdby;
                        ObjGetMyThreads.threadpostid = GetMyRNThreadListSavetoDB.ToList()[i].threadpostid;
                        ObjGetMyThreads.ImageUrl = GetMyRNThreadListSavetoDB.ToList()[i].ImageUrl;
                        ObjGetMyThreads.firstname = GetMyRNThreadListSavetoDB.ToList()[i].firstname;
                        ObjGetMyThreads.ActiveStatus = GetMyRNThreadListSavetoDB.ToList()[i].ActiveStatus;
                        ObjGetMyThreads.ActiveStatusName = GetMyRNThreadListSavetoDB.ToList()[i].ActiveStatusName;
                        ObjGetMyThreads.thumbnailbytes = GetMyRNThreadListSavetoDB.ToList()[i].thumbnailbytes;
                        ObjGetMyThreads.ThreadIsUpdated = GetMyRNThreadListSavetoDB.ToList()[i].ThreadIsUpdated;
                        ObjGetMyThreads.masked = GetMyRNThreadListSavetoDB.ToList()[i].masked;
                        ObjGetMyThreads.isdeleted = GetMyRNThreadListSavetoDB.ToList()[i].isdeleted;
                        ObjGetMyThreads.readstatus = GetMyRNThreadListSavetoDB.ToList()[i].readstatus;
                        ObjGetMyThreads.contentimagebyteslocalfilepath = GetMyRNThreadListSavetoDB.ToList()[i].contentimagebyteslocalfilepath;
                        ObjGetMyThreads.contentimagestatus = GetMyRNThreadListSavetoDB.ToList()[i].contentimagestatus;
                        ObjGetMyThreads.CountryID = GetMyRNThreadListSavetoDB.ToList()[i].CountryID;
                        ObjGetMyThreads.CountryCode = GetMyRNThreadListSavetoDB.ToList()[i].CountryCode;
                        ObjGetMyThreads.DoctorName = GetMyRNThreadListSavetoDB.ToList()[i].DoctorName;
                        ObjGetMyThreads.textstatus = GetMyRNThreadListSavetoDB.ToList()[i].textstatus;
                        ObjGetMyThreads.RefershDate = GetMyRNThreadListSavetoDB.ToList()[i].RefershDate;
                        // Activevisibility is copied as given rather than derived from
                        // ActiveStatus, while the pending, archive and close flags below are
                        // recomputed.
                        ObjGetMyThreads.Activevisibility = GetMyRNThreadListSavetoDB.ToList()[i].Activevisibility;

                        // Status 4 sets Pendingvisibility true; any other status sets it false.
                        if (GetMyRNThreadListSavetoDB.ToList()[i].ActiveStatus == 4)
                        {
                            ObjGetMyThreads.Pendingvisibility = true;
                            ObjGetMyThreads.archivevisibility = false;
                        }
                        else
                        {
                            ObjGetMyThreads.Pendingvisibility = false;
                            ObjGetMyThreads.archivevisibility = true;
                        }

                        // This rule differs from the insert path. Any status 4 thread, or any
                        // thread whose owner is "Yes", gets archive. Close needs a nonzero
                        // AssignToDoctor.
                        if (GetMyRNThreadListSavetoDB.ToList()[i].owner == "Yes" || GetMyRNThreadListSavetoDB.ToList()[i].ActiveStatus == 4)
                        {
                            // For example, owner "No", status 4 and AssignToDoctor 7 give pending,
                            // archive and close all true, whereas the insert path gives that same
                            // thread archive and close false.
                            ObjGetMyThreads.archivevisibility = true;

                            if (GetMyRNThreadListSavetoDB.ToList()[i].AssignToDoctor != 0)
                            {
                                ObjGetMyThreads.closevisibility = true;
                            }
                            else
                            {
                                ObjGetMyThreads.closevisibility = false;
                            }
                        }
                        else
                        {
                            ObjGetMyThreads.archivevisibility = false;
                            ObjGetMyThreads.closevisibility = false;
                        }
                        // lastupdateddt is parsed again from the given object's lastupdated.
                        // Objects obtained from this class's loaders carry the display text
                        // produced by Utils.ThreadTodayReportNowListDateFormatter in that field,
                        // so that text is what gets parsed here.
                        ObjGetMyThreads.lastupdateddt = Utils.StringDateToDateTime(GetMyRNThreadListSavetoDB.ToList()[i].lastupdated);
                        ObjGetMyThreads.threadrestrict = GetMyRNThreadListSavetoDB.ToList()[i].threadrestrict;
                        try
                        {
                            // An update that throws is skipped and the loop moves on, so one bad
                            // row does not stop the remaining threads from being written.
                            ApiConstants._gbconnection.Update(ObjGetMyThreads);
                        }
                        catch (Exception ex)
                        {
                            // A failed update leaves the shared connection open for the next
                            // iteration.
                            ex.GetType();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                e.ToString();
            }
        }
        #endregion

        #region Update RNThread_async
        /// <summary>
        /// Marks the thread with the given id as read and sets its masked value in one statement.
        /// The result is true whenever Execute does not throw, including when no row has that
        /// threadid.
        /// </summary>
        public async Task<bool> UpdateRNThreadforAsync(rnthread GetMyRNThreadListSavetoDB, int Threadid, string Masked)
        {
            bool status = false;
            try
            {
                // The read flag is written as the literal 1 in the SQL text, while masked and
                // threadid are bound as parameters.
                ApiConstants._gbconnection.Execute("Update rnthread set readstatus = " + 1 + ", masked = ? where threadid = ?", Masked, Threadid);

                status = true;

            }
            catch (Exception e)
            {
                status = false;
                e.ToString();
            }
            return status;
        }
        #endregion

        #region DeleteRNThreadAsync

        /// <summary>
        /// Removes every rnthread row whose createdby matches, without touching the post or forward
        /// tables that DeleteRNThreadFromDB also clears. A true result means the statement ran, not
        /// that any row matched.
        /// </summary>
        public async Task<bool> DeleteRNThreadAsync(int createdby)
        {
            bool status = false;
            try
            {
                ApiConstants._gbconnection.Execute("delete from rnthread where createdby = ?", createdby);
                status = true;

            }
            catch (Exception e)
            {
                status = false;
                e.ToString();
            }
            return status;
        }
        #endregion

        #region UpdateRNThreadMaskByThreadID
        /// <summary>
        /// Sets only the masked column and leaves readstatus as it was, unlike
        /// UpdateRNThreadforAsync.
        /// </summary>
        public async Task<bool> UpdateRNThreadMaskByThreadID(int Threadid, string Masked)
        {
            bool status = false;
            try
            {
                try
                {
                    // status is raised before Execute and lowered in the catch, so it ends true
                    // only when the statement ran without throwing.
                    status = true;
                    ApiConstants._gbconnection.Execute("Update rnthread set masked = ? where threadid = ?", Masked, Threadid);
                }
                catch (Exception e)
                {
                    status = false;
                    e.GetType();
                }
            }
            catch (Exception e)
            {
                status = false;
                e.ToString();
            }
           
            return status;
        }
        #endregion

        #region GetMyRNThreadListFromDB
        /// <summary>
        /// Returns every row with this threadid, or an empty list when none match or the query
        /// throws. lastupdated comes back in display form, and no ordering is applied.
        /// </summary>
        public async Task<List<rnthread>> GetMyRNThreadListFromDB(int threadid)
        {
            List<rnthread> GetMyRNThreads = new List<rnthread>();
            try
            {
                if (ApiConstants._gbconnection.Table<rnthread>().ToList() != null)
                {
                    GetMyRNThreads = ApiConstants._gbconnection.Query<rnthread>("Select * from rnthread where threadid = ?", threadid).ToList();

                    for (int i = 0; i < GetMyRNThreads.Count(); i++)
                    {
                        GetMyRNThreads[i].lastupdated = Utils.ThreadTodayReportNowListDateFormatter(GetMyRNThreads[i].lastupdated);
                    }
                }
            }
            catch (Exception e)
            {
                e.ToString();
            }

            return (GetMyRNThreads);
        }
        #endregion

        /// <summary>
        /// Works like LoadGetMyRNThreadListFromDB but through raw SQL and without ordering, so rows
        /// come back in whatever order SQLite returns them.
        /// </summary>
        public async Task<List<rnthread>> GetMyRNThreadListFromDBAll()
        {
            List<rnthread> GetMyRNThreads = new List<rnthread>();
            try
            {
                if (ApiConstants._gbconnection.Table<rnthread>().ToList() != null)
                {
                    GetMyRNThreads = ApiConstants._gbconnection.Query<rnthread>("Select * from rnthread").ToList();

                    for (int i = 0; i < GetMyRNThreads.Count(); i++)
                    {
                        GetMyRNThreads[i].lastupdated = Utils.ThreadTodayReportNowListDateFormatter(GetMyRNThreads[i].lastupdated);
                    }
                }
            }
            catch (Exception e)
            {
                e.ToString();
            }

            return (GetMyRNThreads);
        }

        /// <summary>
        /// Removes a thread together with its rows in the post, audio, photo, text and video post
        /// tables and its forwarded reports and prescriptions.
        /// </summary>
        public async Task<bool> DeleteRNThreadFromDB(int threadId)
        {
            bool status = false;
            try
            {
                // The statements run one by one in this order. If one throws, the ones before it
                // have already taken effect and the method returns false.
                ApiConstants._gbconnection.Execute("delete from rnthread where threadid = ?", threadId);
                ApiConstants._gbconnection.Execute("delete from rnpost where threadid = ?", threadId);

                ApiConstants._gbconnection.Execute("delete from rnaudiopost where threadid = ?", threadId);

                ApiConstants._gbconnection.Execute("delete from rnphotopost where threadid = ?", threadId);

                ApiConstants._gbconnection.Execute("delete from rntextpost where threadid = ?", threadId);

                ApiConstants._gbconnection.Execute("delete from rnvideopost where threadid = ?", threadId);

                ApiConstants._gbconnection.Execute("delete from rnfwdreports where ThreadID = ?", threadId);

                ApiConstants._gbconnection.Execute("delete from rnfwdprescription where ThreadId = ?", threadId);

                // Reached only after all eight deletes ran without throwing; zero affected rows
                // still counts as success.
                status = true;
            }
            catch (Exception e)
            {
                status = false;
                e.ToString();
            }

            return status;
        }

        #region UpdateRNThreadAfterExitArchiveDB
        /// <summary>
        /// Writes _isdeleted for one thread and returns true when the statement ran without
        /// throwing, even if no row had that threadid.
        /// </summary>
        public async Task<bool> UpdateRNThreadAfterExitArchiveDB(int Threadid, int _isdeleted)
        {
            bool status = false;
            try
            {
                try
                {
                    ApiConstants._gbconnection.Execute("Update rnthread set isdeleted = ? where threadid = ?", _isdeleted, Threadid);
                    status = true;

                }
                catch (Exception e)
                {
                    status = false;
                    e.ToString();
                }
            }
            catch (Exception e)
            {
                status = false;
                e.ToString();
            }
            
            return status;
        }
        #endregion

        #region UpdateRNThreadExitAfterArchiveDB Static
        /// <summary>
        /// Static twin of UpdateRNThreadAfterExitArchiveDB with the same statement and result,
        /// callable without an instance.
        /// </summary>
        public static async Task<bool> UpdateRNThreadExitAfterArchiveDB(int Threadid, int _isdeleted)
        {
            bool status = false;
            try
            {
                ApiConstants._gbconnection.Execute("Update rnthread set isdeleted = ? where threadid = ?", _isdeleted, Threadid);
                status = true;

            }
            catch (Exception e)
            {
                status = false;
                e.ToString();
            }

            return status;
        }
        #endregion

        #region DeleteRNThreadFromDB_Droid
        /// <summary>
        /// Static variant of DeleteRNThreadFromDB that clears the thread and its five post tables
        /// but leaves rnfwdreports and rnfwdprescription rows in place. The same order-dependent
        /// partial deletion applies if a statement throws.
        /// </summary>
        public static async Task<bool> DeleteRNThreadFromDB_Droid(int threadId)
        {
            bool status = false;
            try
            {
                ApiConstants._gbconnection.Execute("delete from rnthread where threadid = ?", threadId);
                ApiConstants._gbconnection.Execute("delete from rnpost where threadid = ?", threadId);

                ApiConstants._gbconnection.Execute("delete from rnaudiopost where threadid = ?", threadId);

                ApiConstants._gbconnection.Execute("delete from rnphotopost where threadid = ?", threadId);

                ApiConstants._gbconnection.Execute("delete from rntextpost where threadid = ?", threadId);

                ApiConstants._gbconnection.Execute("delete from rnvideopost where threadid = ?", threadId);

                status = true;
            }
            catch (Exception e)
            {
                status = false;
                e.ToString();
            }

            return status;
        }
        #endregion

        #region DeleteRNThreadPostFromDB
        /// <summary>
        /// Removes a single rnpost row by postid and leaves the audio, photo, text and video post
        /// tables alone. The result is true when the statement ran without throwing.
        /// </summary>
        public static async Task<bool> DeleteRNThreadPostFromDB(int postid)
        {
            bool status = false;
            try
            {
                ApiConstants._gbconnection.Execute("delete from rnpost where postid = ?", postid);
                status = true;
            }
            catch (Exception e)
            {
                status = false;
                e.ToString();
            }

            return status;
        }
        #endregion

        #region InsertRNThreadForwardUsersforAsync
        /// <summary>
        /// Stores the users a thread was forwarded to, one forwardpostuserlist row per entry,
        /// saving each user thumbnail as a file first. As with the thread insert, the result
        /// reflects only the last entry: true if it was inserted or updated, and false if both
        /// writes failed, the list is null or empty, or an exception escaped.
        /// </summary>
        public async Task<bool> InsertRNThreadForwardUsersforAsync(List<ObjThreadUserList> GetMyRNThreadListSavetoDB, IFolder FolderPath)
        {
            bool status = false;
            try
            {
                if (GetMyRNThreadListSavetoDB != null && GetMyRNThreadListSavetoDB.Count > 0)
                {
                    for (int i = 0; i < GetMyRNThreadListSavetoDB.Count; i++)
                    {
                        var ObjGetMyThreads = new forwardpostuserlist();
                        ObjGetMyThreads.threadid = GetMyRNThreadListSavetoDB.ToList()[i].ThreadID;
                        ObjGetMyThreads.postid = GetMyRNThreadListSavetoDB.ToList()[i].PostID;
                        ObjGetMyThreads.userid = GetMyRNThreadListSavetoDB.ToList()[i].UserID;
                        ObjGetMyThreads.username = GetMyRNThreadListSavetoDB.ToList()[i].UserName;
                        ObjGetMyThreads.Owner = GetMyRNThreadListSavetoDB.ToList()[i].Owner;
                        ObjGetMyThreads.mobilenumber = GetMyRNThreadListSavetoDB.ToList()[i].MobileNumber;
                        ObjGetMyThreads.userimagefilename = GetMyRNThreadListSavetoDB.ToList()[i].UserImageFileName;
                        ObjGetMyThreads.CountryID = GetMyRNThreadListSavetoDB.ToList()[i].CountryID;
                        ObjGetMyThreads.RoleID = GetMyRNThreadListSavetoDB.ToList()[i].RoleID;

                        try
                        {
                            // Both null and empty CountryCode are normalised to an empty string
                            // here, whereas the thread insert tests only for null.
                            if (GetMyRNThreadListSavetoDB.ToList()[i].CountryCode == null || GetMyRNThreadListSavetoDB.ToList()[i].CountryCode == "")
                            {
                                GetMyRNThreadListSavetoDB.ToList()[i].CountryCode = "";
                                ObjGetMyThreads.CountryCode = "";
                            }
                            else
                            {
                                ObjGetMyThreads.CountryCode = GetMyRNThreadListSavetoDB.ToList()[i].CountryCode.ToString();
                            }
                        }
                        catch (Exception e)
                        {
                            e.ToString();
                        }
                        try
                        {
                            // The thumbnailbytes column receives the file name returned by the
                            // store call under the "threadusers" tag, not the bytes. If the store
                            // throws, the catch leaves the field unassigned.
                            if (GetMyRNThreadListSavetoDB.ToList()[i].ThumbnailBytes != null)
                            {
                                var ImageShortFName = await PCLHsFileSystem.StoreThumbnailImagesFile_Bytes(FolderPath, GetMyRNThreadListSavetoDB.ToList()[i].ThumbnailBytes, "threadusers");


                                ObjGetMyThreads.thumbnailbytes = ImageShortFName;
                            }
                            else
                            {
                                ObjGetMyThreads.thumbnailbytes = "";
                            }
                        }
                        catch (Exception e)
                        {
                            e.ToString();
                        }

                        try
                        {
                            // Insert and its fallback add or overwrite rows but never remove any,
                            // so a user dropped from a later list keeps its row unless
                            // DeleteRNThreadForwardsByThreadIDAsync clears the thread's users
                            // first.
                            ApiConstants._gbconnection.Insert(ObjGetMyThreads);
                            status = true;
                        }
                        catch (Exception e)
                        {
                            e.GetType();
                            status = false;
                            try
                            {
                                // If Insert throws, the same object is written with Update, which
                                // sqlite-net matches by primary key.
                                ApiConstants._gbconnection.Update(ObjGetMyThreads);
                                status = true;
                            }
                            catch (Exception ea)
                            {
                                status = false;
                                ea.GetType();

                            }

                        }
                    }
                }
            }
            catch (Exception e)
            {
                status = false;
                e.ToString();
            }
            return status;

        }
        #endregion

        #region DeleteRNThreadForwardsByThreadIDAsync
        /// <summary>
        /// Removes every forward user row for the thread. A true result means the statement ran,
        /// whether or not any rows matched.
        /// </summary>
        public async Task<bool> DeleteRNThreadForwardsByThreadIDAsync(int Threadid)
        {
            bool status = false;
            try
            {
                ApiConstants._gbconnection.Execute("delete from forwardpostuserlist where threadid = ?", Threadid);
                status = true;
            }
            catch (Exception e)
            {
                status = false;
                e.ToString();
            }
            return status;
        }
        #endregion

        #region GetMyRNThreadForwardUsersListFromDB
        public async Task<List<forwardpostuserlist>> GetMyRNThreadForwardUsersListFromDB(int threadid)
        {

            List<forwardpostuserlist> GetMyRNThreads = new List<forwardpostuserlist>();
            try
            {
                if (ApiConstants._gbconnection.Table<forwardpostuserlist>().ToList() != null)
                {
                    // Returns the thread's forward users unsorted. thumbnailbytes holds the file
                    // name written by InsertRNThreadForwardUsersforAsync, or an empty string when
                    // no thumbnail was sent.
                    GetMyRNThreads = ApiConstants._gbconnection.Table<forwardpostuserlist>().Where(x => x.threadid == threadid).ToList();

                }
            }
            catch (Exception e)
            {
                e.ToString();
            }
            return (GetMyRNThreads);
        }
        #endregion

    }
}
