/*
 * Backs a dashboard with two thread lists read from the local database: "report now" threads from
 * the rnthread table and "today" threads from the thread table. The constructor loads the login
 * record, then starts three async void syncs that it does not await: active RN threads, inactive
 * RN threads and today threads. When a connectivity check passes, each sync sends the user id and
 * the stored last-refresh time for its API key, stores the returned threads and thumbnails,
 * applies deletions and status updates as raw SQL on the shared ApiConstants._gbconnection, and
 * reloads the bound list. The click commands copy the chosen thread into static ApiConstants
 * fields before navigating, and the next screen reads those fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using CynoRex.PCLUtils;
using CynoRex.Models;
using CynoRex.Services.WebApi;
using Newtonsoft.Json.Linq;
using WebApiModelAsync = CynoRex.Models.WebApiModelAsync;

namespace CynoRex.ViewModels
{
    /// <summary>
    /// Bound properties replace their whole value and call RaisePropertyChanged, so the view
    /// refreshes when a list is reassigned, not when it is changed in place.
    /// </summary>
    public class MyHealthTodayDashboardViewModel : MvxViewModel, INotifyPropertyChanged
    {
        #region Private Variables
        /// <summary>
        /// All of these are set once in the constructor. The RN sync methods, the delete and update
        /// helpers and the help-text lookup all use them, except where a method calls a static
        /// service class directly.
        /// </summary>
        private readonly Services.WebApi.WebApiInterfaces.IRNThreadApiServices _getMyRNThreadListApiServices;
        private readonly Services.DataBase.DBInterfaces.IRNThreadDBServices _getMyRNThreadListDBServices;
        private readonly Services.DataBase.DBInterfaces.ILastRefreshDBServices _lastrefreshDBServices;
        private readonly Services.WebApi.WebApiInterfaces.ITodayThreadApiServices _getMyTodayThreadListApiServices;
        private readonly Services.DataBase.DBInterfaces.ITodayThreadDBServices _getMyTodayThreadListDBServices;
        private readonly Services.DataBase.DBInterfaces.IJalriVikDBServices _jalriVikdbservices;
        private readonly Services.WebApi.WebApiInterfaces.IJalriVikApiServices _jalriVikapiservices;
        /// <summary>
        /// Set to an ApiConstants.Activity screen id on each reload. It selects the help text shown
        /// when the matching list is empty.
        /// </summary>
        int helpidrnthread=0;
        int helpidtoday=0;
        int NID = 0;
        private string loginuserid = "";
        #endregion
        #region Constructor
        /// <summary>
        /// GetLoginDetails must run before the three sync calls, because every API request builder
        /// reads LoginDetailsFromDB[0].userid.
        /// </summary>
        public MyHealthTodayDashboardViewModel(Services.DataBase.DBInterfaces.IRNThreadDBServices getmyRNthreadlistdbservices,
            Services.DataBase.DBInterfaces.IJalriVikDBServices jalriVikdbservices,
            Services.WebApi.WebApiInterfaces.IJalriVikApiServices jalriVikapiservices,
            Services.WebApi.WebApiInterfaces.IRNThreadApiServices getmyRNthreadlistapiservices,
            Services.DataBase.DBInterfaces.ILastRefreshDBServices lastrefreshDBServices,
            Services.WebApi.WebApiInterfaces.ITodayThreadApiServices getmyTodaythreadlistApiservices,
            Services.DataBase.DBInterfaces.ITodayThreadDBServices getMyTodayThreadListDBServices)
        {
            try
            {
                _getMyRNThreadListApiServices = getmyRNthreadlistapiservices;
                _getMyRNThreadListDBServices = getmyRNthreadlistdbservices;
                _getMyTodayThreadListApiServices = getmyTodaythreadlistApiservices;
                _getMyTodayThreadListDBServices = getMyTodayThreadListDBServices;
                _lastrefreshDBServices = lastrefreshDBServices;
                _jalriVikapiservices = jalriVikapiservices;
                _jalriVikdbservices = jalriVikdbservices;
                // This call is synchronous, so the login list is filled before any sync starts
                // building a request.
                GetLoginDetails();
                // The three calls are async void. They return at their first await, so the
                // constructor finishes while the syncs are still running, and their awaits can
                // interleave. Each one catches its own exceptions, because this try block only
                // covers the synchronous part.
                GetReportNowDataFromDB();
                GetRNInActDataFromDB();
                GetTodayDataFromDB();
            }
            catch (Exception ex)
            {
                // The exception is swallowed, so the view model is still created even if a call
                // above throws.
                ex.ToString();
            }
        }
        #endregion

        #region GetLoginDetails

        /// <summary>
        /// Starts empty. If the load below fails, it stays empty, and every request builder's [0]
        /// index throws inside that builder's try. The builder then returns its freshly constructed
        /// model unchanged.
        /// </summary>
        List<Services.DataBase.Tables.userlogindetails> LoginDetailsFromDB = new List<Services.DataBase.Tables.userlogindetails>();
        public void GetLoginDetails()
        {
            try
            {
               // This uses a static database service, not one of the injected services.
               LoginDetailsFromDB = Services.DataBase.DBServices.UserInfoDBServices.GetUserLoginDetailsfromDB_static();
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }
        #endregion


        #region RNTHREAD LIST AND CREATE  NEW RN THREAD
        /// <summary>
        /// Backing list for the RN thread grid. It is replaced whole by
        /// RNThreadListListRaiseProperty on each reload.
        /// </summary>
        List<Services.DataBase.Tables.rnthread> _getMyRNthreadsfromDB = new List<Services.DataBase.Tables.rnthread>();
        public List<Services.DataBase.Tables.rnthread> GetMyRNthreadsfromDB
        {
            get { return _getMyRNthreadsfromDB; }
            set
            {
                _getMyRNthreadsfromDB = value;
                RaisePropertyChanged(() => GetMyRNthreadsfromDB);
            }
        }
        /// <summary>
        /// Active RN sync. It shows cached rows first, then, if online, fetches changes since the
        /// last refresh, writes them locally and reloads. Any exception thrown in this method is
        /// turned into a user-facing error message, not rethrown, because an async void method has
        /// no caller to receive it.
        /// </summary>
        public async void GetReportNowDataFromDB()
        {
            try
            {
                // Fills the grid from the database before the network round trip, so the screen is
                // not blank while waiting.
                RNThreadListListRaiseProperty();
                #region NEW RESPONSE BASED API 
                // .Result blocks until the connectivity task completes. The today sync awaits the
                // same check instead.
                if (Utils.CheckInternet().Result)
                {
                    // The returned model carries four lists: new or changed threads, deletions,
                    // status updates and last thread numbers. GetReportNowDataFromWebAPI fills it.
                    WebApiModelAsync.RNThreadDetailsListModel ObjRNListFromThreadAPI = await GetReportNowDataFromWebAPI();
                    List<Services.DataBase.Tables.rnthread> RNDBItemList = new List<Services.DataBase.Tables.rnthread>();
                    // This is an in-memory copy of every local RN thread. The filtering below only
                    // changes this copy; database rows are removed later by DeleteRNDisList.
                    RNDBItemList = await _getMyRNThreadListDBServices.GetMyRNThreadListFromDBAll();
                    #region JSON RESPONSE DELETION METHOD
                    // Filtering runs only when there are local rows and at least one deletion
                    // entry. Example: local threads 5, 7 and 9 with deletions {5, 9} leave the
                    // copy holding only 7.
                    if (RNDBItemList.Count > 0 && ObjRNListFromThreadAPI.objReportNowThreadDelete.Count > 0 && ObjRNListFromThreadAPI != null && ObjRNListFromThreadAPI.objReportNowThreadDelete != null)
                    {
                        for (int t = 0; t < ObjRNListFromThreadAPI.objReportNowThreadDelete.Count; t++)
                        {
                            int ID = ObjRNListFromThreadAPI.objReportNowThreadDelete[t].ThreadID;
                            RNDBItemList.RemoveAll(x => x.threadid == ID);
                        }
                    }
                    #endregion
                    // Database work happens if any one of the three change lists has entries. With
                    // no changes, the method only reloads the grid.
                    if ((ObjRNListFromThreadAPI.objReportNowThreadDetailsList.Count > 0 && ObjRNListFromThreadAPI.objReportNowThreadDetailsList != null) || ((ObjRNListFromThreadAPI.objReportNowThreadDelete.Count > 0 && ObjRNListFromThreadAPI.objReportNowThreadDelete != null) || (ObjRNListFromThreadAPI.objThreadUpdateList.Count > 0 && ObjRNListFromThreadAPI.objThreadUpdateList != null)) )
                    {
                        /*START CHECK Last Refreshed Date*/
                        Services.DataBase.Tables.lastrefreshapi lastrefreshapi = new Services.DataBase.Tables.lastrefreshapi();
                        // Reads the last-refresh row for this API key. The [0] index expects the
                        // row to exist already; the same lookup runs again on the next line for
                        // the id.
                        lastrefreshapi.apiname = _lastrefreshDBServices.SelectWithApiID(Convert.ToInt32(ApiConstants.ApiKeys.GetMyRNThreadListAPI))[0].apiname;
                        lastrefreshapi.id = _lastrefreshDBServices.SelectWithApiID(Convert.ToInt32(ApiConstants.ApiKeys.GetMyRNThreadListAPI))[0].id;
                        // Makes sure the thumbnail folder exists. Its result is passed to the
                        // insert so thumbnail bytes can be written there.
                        var resultBytesImages = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder(ApiConstants.VelvaTorThumbnailBytesImages);
                        // The insert also receives the deletion list and the last thread numbers,
                        // not just the new threads.
                        bool inserted = await _getMyRNThreadListDBServices.InsertRNThreadforAsync(ObjRNListFromThreadAPI.objReportNowThreadDetailsList, resultBytesImages, ObjRNListFromThreadAPI.objReportNowThreadDelete, ObjRNListFromThreadAPI.objLastThreadNumberList);
                        // Saved only once the threads are stored.
                        if (inserted && ObjRNListFromThreadAPI.objReportNowThreadDetailsList.Count > 0)
                        {
                            // The new refresh time comes from the first returned thread. The next
                            // request sends it as RefershDateTime, so the server only returns
                            // later changes. A response with only deletions or updates leaves the
                            // stored time as it was.
                            lastrefreshapi.lastupdateddate = ObjRNListFromThreadAPI.objReportNowThreadDetailsList[0].RefershDateTime;
                            _lastrefreshDBServices.UpdateLastRefresh(lastrefreshapi);
                        }
                        /*END CHECK LAST REFRESH*/

                        #region RN DELETION METHOD
                        try
                        {
                            // Deletions run after the insert, so a thread that was both returned
                            // and deleted ends up archived or removed.
                            if (ObjRNListFromThreadAPI.objReportNowThreadDelete.Count > 0 && ObjRNListFromThreadAPI.objReportNowThreadDelete != null)
                            {
                                // The bool result is ignored. Failures inside are logged nowhere
                                // and do not stop the update step below.
                                DeleteRNDisList(ObjRNListFromThreadAPI.objReportNowThreadDelete);
                            }
                        }
                        catch (Exception ex)
                        {
                            ex.Message.ToString();
                        }
                        #endregion

                        #region RN UPDATE 
                        try
                        {
                            // Status updates run last, so they override any status the insert
                            // wrote for the same thread.
                            if (ObjRNListFromThreadAPI.objThreadUpdateList.Count > 0 && ObjRNListFromThreadAPI.objThreadUpdateList != null)
                            {
                                UpdateRNDisList(ObjRNListFromThreadAPI.objThreadUpdateList);
                            }
                        }
                        catch (Exception ex)
                        {
                            ex.Message.ToString();
                        }
                        #endregion

                        // Reloads from the database so the grid shows the rows as they are after
                        // the insert, deletions and updates.
                        RNThreadListListRaiseProperty();

                    }
                    else
                    {
                        RNThreadListListRaiseProperty();
                    }
                }
                else
                {
                    RNThreadListListRaiseProperty();
                }
                #endregion
            }
            catch (Exception)
            {
                // The exception detail is dropped; the user sees only this fixed message through
                // IErrorReporter.
                ReportError("Discussion Data Binding. Try again.!");
            }
        }

        #region Retrieve Report Now data InActive
        /// <summary>
        /// Builds the same request as GetReportNowDataFromWebAPI, but with ActiveStatus 0 and the
        /// GetInActRNThreadListAPI refresh key. Active and inactive threads therefore track
        /// separate refresh timestamps. On any failure it returns the freshly constructed model.
        /// </summary>
        public async Task<WebApiModelAsync.RNThreadDetailsListModel> GetRNInActDataFromAPI()
        {
            WebApiModelAsync.RNThreadDetailsListModel RNThreadListAPI = new WebApiModelAsync.RNThreadDetailsListModel();
            try
            {
                string url = ApiConstants.GetReportNowInActMyThreads;
                JObject jsonobject = new JObject();
                // LoginDetailsFromDB must already hold a row; the constructor guarantees the call
                // order but not that the row exists.
                jsonobject.Add("UserId", LoginDetailsFromDB[0].userid);
                jsonobject.Add("ForwardStatus", true);
                jsonobject.Add("RoleID", 1);
                jsonobject.Add("LastThreadId", 0);
                jsonobject.Add("ActiveStatus", 0);
                // The stored refresh time is sent so the server returns only changes after it. The
                // [0] index expects a row for this key.
                jsonobject.Add("RefershDateTime", _lastrefreshDBServices.SelectWithApiID(Convert.ToInt32(ApiConstants.ApiKeys.GetInActRNThreadListAPI))[0].lastupdateddate);
                // This goes through the static RNThreadApiServices, not the injected
                // _getMyRNThreadListApiServices used for active threads.
                RNThreadListAPI = await Services.WebApi.WebApiServices.RNThreadApiServices.GetRNThreadListInAcFromAPIAsync(jsonobject, url);
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
            return RNThreadListAPI;
        }        
        /// <summary>
        /// Inactive RN sync. It follows the same steps as GetReportNowDataFromDB but uses its own
        /// refresh key, and it does not reload the grid before the network call. Both syncs write
        /// into rnthread and reload the same GetMyRNthreadsfromDB list, so whichever reload
        /// finishes last decides what the grid shows.
        /// </summary>
        public async void GetRNInActDataFromDB()
        {
            try
            {
                #region NEW RESPONSE BASED API 
                if (Utils.CheckInternet().Result)
                {
                    WebApiModelAsync.RNThreadDetailsListModel ObjRNListFromThreadAPI = await GetRNInActDataFromAPI();
                    List<Services.DataBase.Tables.rnthread> RNDBItemList = new List<Services.DataBase.Tables.rnthread>();
                    RNDBItemList = await _getMyRNThreadListDBServices.GetMyRNThreadListFromDBAll();
                    #region JSON RESPONSE DELETION METHOD
                    // Only the in-memory copy is filtered here; rows are archived or removed in
                    // the database by DeleteRNDisList further down.
                    if (RNDBItemList.Count > 0 && ObjRNListFromThreadAPI.objReportNowThreadDelete.Count > 0 && ObjRNListFromThreadAPI != null && ObjRNListFromThreadAPI.objReportNowThreadDelete != null)
                    {
                        for (int t = 0; t < ObjRNListFromThreadAPI.objReportNowThreadDelete.Count; t++)
                        {
                            int ID = ObjRNListFromThreadAPI.objReportNowThreadDelete[t].ThreadID;
                            RNDBItemList.RemoveAll(x => x.threadid == ID);
                        }
                    }
                    #endregion
                    if ((ObjRNListFromThreadAPI.objReportNowThreadDetailsList.Count > 0 && ObjRNListFromThreadAPI.objReportNowThreadDetailsList != null) || ((ObjRNListFromThreadAPI.objReportNowThreadDelete.Count > 0 && ObjRNListFromThreadAPI.objReportNowThreadDelete != null) || (ObjRNListFromThreadAPI.objThreadUpdateList.Count > 0 && ObjRNListFromThreadAPI.objThreadUpdateList != null)))
                    {
                        /*START CHECK Last Refreshed Date*/
                        Services.DataBase.Tables.lastrefreshapi lastrefreshapi = new Services.DataBase.Tables.lastrefreshapi();
                        // Uses the inactive key, so saving the date below never moves the active
                        // sync's timestamp.
                        lastrefreshapi.apiname = _lastrefreshDBServices.SelectWithApiID(Convert.ToInt32(ApiConstants.ApiKeys.GetInActRNThreadListAPI))[0].apiname;
                        lastrefreshapi.id = _lastrefreshDBServices.SelectWithApiID(Convert.ToInt32(ApiConstants.ApiKeys.GetInActRNThreadListAPI))[0].id;
                        var resultBytesImages = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder(ApiConstants.VelvaTorThumbnailBytesImages);
                        bool inserted = await _getMyRNThreadListDBServices.InsertRNThreadforAsync(ObjRNListFromThreadAPI.objReportNowThreadDetailsList, resultBytesImages, ObjRNListFromThreadAPI.objReportNowThreadDelete, ObjRNListFromThreadAPI.objLastThreadNumberList);
                        // Saved only once the threads are stored.
                        if (inserted && ObjRNListFromThreadAPI.objReportNowThreadDetailsList.Count > 0 && ObjRNListFromThreadAPI.objReportNowThreadDetailsList != null)
                        {
                            // Taken from the first returned thread. It is saved only if the insert
                            // succeeded and at least one thread came back.
                            lastrefreshapi.lastupdateddate = ObjRNListFromThreadAPI.objReportNowThreadDetailsList[0].RefershDateTime;
                            _lastrefreshDBServices.UpdateLastRefresh(lastrefreshapi);
                        }
                        /*END CHECK LAST REFRESH*/
                        
                        #region RN DELETION METHOD
                        try
                        {
                            if (ObjRNListFromThreadAPI.objReportNowThreadDelete.Count > 0 && ObjRNListFromThreadAPI.objReportNowThreadDelete != null)
                            {
                                // This shares DeleteRNDisList with the active sync, so inactive
                                // deletions follow the same archive-or-remove rule.
                                DeleteRNDisList(ObjRNListFromThreadAPI.objReportNowThreadDelete);
                            }
                        }
                        catch (Exception ex)
                        {
                            ex.Message.ToString();
                        }
                        #endregion

                        #region RN UPDATE 
                        try
                        {
                            if (ObjRNListFromThreadAPI.objThreadUpdateList.Count > 0 && ObjRNListFromThreadAPI.objThreadUpdateList != null)
                            {
                                // This shares UpdateRNDisList with the active sync; StatusName is
                                // written into both status columns.
                                UpdateRNDisList(ObjRNListFromThreadAPI.objThreadUpdateList);
                            }
                        }
                        catch (Exception ex)
                        {
                            ex.Message.ToString();
                        }
                        #endregion

                        // Reloads the full local list, active and inactive rows alike, through the
                        // same loader the active sync uses.
                        RNThreadListListRaiseProperty();

                    }
                    else
                    {
                        RNThreadListListRaiseProperty();
                    }
                }
                else
                {
                    RNThreadListListRaiseProperty();
                }
                #endregion
            }
            catch (Exception)
            {
                ReportError("Discussion Data Binding. Try again.!");
            }
        }
        #region RN DELETION METHOD
        /// <summary>
        /// Applies server deletions to the local RN tables. An entry with IsDeleted false is
        /// archived in place; one with IsDeleted true has its thread row and related rows removed.
        /// It returns true if at least one entry succeeded, and false for an empty list or when
        /// every entry failed.
        /// </summary>
        public bool DeleteRNDisList(IList<Models.WebApiModelAsync.ObjReportNowThreadDelete> deldislist)
        {
            bool Result = false;
            try
            {
                for (int i = 0; i < deldislist.Count; i++)
                {
                    // An entry not flagged as deleted means the thread is archived: it stays
                    // visible locally with an Archive status, not removed.
                    if (deldislist[i].IsDeleted == false)
                    {
                        try
                        {
                            // The status value 2 is joined into the SQL text, and the thread id is
                            // bound through the ? placeholder.
                            string queryforrnthreadupdet = "update rnthread set StatusName= 'Archive',ActiveStatusName ='Archive' , ActiveStatus= '" + 2 + "' where threadid= ? ";
                            // Runs on the shared static connection, outside the injected DB
                            // services, so it takes part in no transaction the services might use.
                            ApiConstants._gbconnection.Execute(queryforrnthreadupdet, deldislist[i].ThreadID);
                            Result = true;
                        }
                        catch (Exception ex)
                        {
                            ex.Message.ToString();
                        }
                    }
                    else
                    {
                        try
                        {
                            // The thread and rnpost deletes share one try. If either throws, the
                            // remaining child tables for this thread are skipped, and the loop
                            // moves on to the next entry.
                            ApiConstants._gbconnection.Execute("delete from rnthread where threadid = ? ", deldislist[i].ThreadID);
                            ApiConstants._gbconnection.Execute("delete from rnpost where threadid = ? ", deldislist[i].ThreadID);
                            try
                            {
                                // Each per-type post table has its own try, so a failure in one
                                // table does not stop deletes in the others.
                                ApiConstants._gbconnection.Execute("delete from rnaudiopost where threadid = ? ", deldislist[i].ThreadID);
                            }
                            catch (Exception ex)
                            {
                                ex.Message.ToString();
                            }
                            try
                            {
                                ApiConstants._gbconnection.Execute("delete from rnphotopost where threadid = ? ", deldislist[i].ThreadID);
                            }
                            catch (Exception ex)
                            {
                                ex.Message.ToString();
                            }
                            try
                            {
                                ApiConstants._gbconnection.Execute("delete from rntextpost where threadid = ? ", deldislist[i].ThreadID);
                            }
                            catch (Exception ex)
                            {
                                ex.Message.ToString();
                            }
                            try
                            {
                                ApiConstants._gbconnection.Execute("delete from rnvideopost where threadid = ? ", deldislist[i].ThreadID);
                            }
                            catch (Exception ex)
                            {
                                ex.Message.ToString();
                            }
                            //Report Now Forward list delete from Local DB
                            #region DELETE RN FWD REPORTS FROM DELETED THREADS

                            try
                            {
                                // This table names its column ThreadId; the column names in these
                                // statements vary in case from table to table.
                                ApiConstants._gbconnection.Execute("delete from rnfwdreports where ThreadId = ? ", deldislist[i].ThreadID);
                            }
                            catch (Exception ex)
                            {
                                ex.Message.ToString();
                            }
                            #endregion
                            //Report Now Prescription delete from Local DB
                            #region DELETE RN FWD PRESCRIPTION FROM DELETED THREADS

                            try
                            {
                                ApiConstants._gbconnection.Execute("delete from rnfwdprescription where ThreadID = ? ", deldislist[i].ThreadID);
                            }
                            catch (Exception ex)
                            {
                                ex.Message.ToString();
                            }
                            #endregion
                            // Reached only when the thread and rnpost deletes succeeded; failures
                            // in the child tables after them do not clear it.
                            Result = true;
                        }

                        catch (Exception ex)
                        {
                            ex.Message.ToString();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
                Result = false;
            }
            return Result;
        }
        #endregion
        #region RN UPDATE 
        /// <summary>
        /// Copies server status changes into rnthread. StatusName fills both ActiveStatusName and
        /// StatusName, and ActiveStatus is written as sent. If a row throws, the loop stops and the
        /// method returns false, with the rows before it already updated. Example: with three
        /// entries where the second throws, only the first is changed.
        /// </summary>
        public bool UpdateRNDisList(IList<WebApiModelAsync.ObjThreadUpdateList> updadislist)
        {
            bool Result = false;
            try
            {
                for (int i = 0; i < updadislist.Count; i++)
                {
                    string query = "update rnthread set ActiveStatusName= ? , StatusName= ?, ActiveStatus= ? where threadid= ? ";
                    // Arguments bind in placeholder order: StatusName twice, then ActiveStatus,
                    // then ThreadID.
                    ApiConstants._gbconnection.Execute(query, updadislist[i].StatusName, updadislist[i].StatusName, updadislist[i].ActiveStatus, updadislist[i].ThreadID);
                    Result = true;
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
                Result = false;
            }
            return Result;
        }
        #endregion

        #endregion

        /// <summary>
        /// Builds the active RN request: user id, ForwardStatus true, RoleID 1, LastThreadId 0,
        /// ActiveStatus 1, and the last refresh time stored under GetMyRNThreadListAPI. Any
        /// exception, including a missing login or refresh row, is swallowed, and the freshly
        /// constructed model is returned.
        /// </summary>
        public async Task<WebApiModelAsync.RNThreadDetailsListModel> GetReportNowDataFromWebAPI()
        {
            WebApiModelAsync.RNThreadDetailsListModel RNThreadListAPI = new WebApiModelAsync.RNThreadDetailsListModel();
            try
            {
                string url = ApiConstants.GetReportNowMyThreads;
                JObject jsonobject = new JObject();
                jsonobject.Add("UserId", LoginDetailsFromDB[0].userid);
                jsonobject.Add("ForwardStatus", true);
                jsonobject.Add("RoleID", 1);

                jsonobject.Add("LastThreadId", 0);
                jsonobject.Add("ActiveStatus", 1);
                jsonobject.Add("RefershDateTime", _lastrefreshDBServices.SelectWithApiID(Convert.ToInt32(ApiConstants.ApiKeys.GetMyRNThreadListAPI))[0].lastupdateddate);
                // This goes through the injected API service; the inactive request uses a static
                // service instead.
                RNThreadListAPI = await _getMyRNThreadListApiServices.GetRNThreadListDetailsFromAPIAsync(jsonobject, url);
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
            return RNThreadListAPI;
        }
        #region GOTO NEWTHREADVIEW
        ICommand _newthreadRNClickCommand;
        public ICommand RNThreadListClickCommand
        {
            get
            {
                // Created on first access and cached, so the view always binds to the same command
                // instance.
                _newthreadRNClickCommand = _newthreadRNClickCommand ?? new MvxCommand<Services.DataBase.Tables.rnthread>((item) => RNThreadListClick(item));
                return _newthreadRNClickCommand;
            }
        }

        /// <summary>
        /// Opens the chosen RN thread. The static ApiConstants fields are set first because the
        /// next view model reads the thread from them; no navigation parameter is passed. The DB
        /// update is awaited before navigating.
        /// </summary>
        private async void RNThreadListClick(Services.DataBase.Tables.rnthread item)
        {
            ApiConstants.RN_ThreadID = item.threadid;
            ApiConstants.RN_ThreadTitle = item.title;
            ApiConstants.RN_ThreadCreatedBy = item.createdby;
            ApiConstants.RN_ThreadRestrict = item.threadrestrict;
            // Persists this item with its masked value before the next screen opens.
            await _getMyRNThreadListDBServices.UpdateRNThreadforAsync(item, item.threadid, item.masked);
            // The comparison is exact and case-sensitive; any value other than "Yes", including
            // null, opens the normal post view.
            if (item.masked== "Yes")
            {
                    // ShowViewModel comes before Close here, while the new-thread buttons close
                    // first and then show.
                    ShowViewModel<ViewModels.SeekOpinion.RNThreadPostMaskViewModel>();
                    Close(this);
            }
            else
            {
                ShowViewModel<ViewModels.SeekOpinion.RNPostByThreadViewModel>();
                Close(this);
            }
        }

        #endregion

        #region Button: NEW REPORT NOW
        ICommand _gonewreportnowCommand;
        public ICommand NewReportNowThreadCommand
        {
            get
            {
                _gonewreportnowCommand = _gonewreportnowCommand ?? new MvxCommand(() => ReportNowCommandClick());
                return _gonewreportnowCommand;
            }
        }

        /// <summary>
        /// Opens the new RN thread screen only after a blocking connectivity check; offline, it
        /// reports an error and stays on this screen.
        /// </summary>
        private void ReportNowCommandClick()
        {
            if (Utils.CheckInternet().Result)
            {
                Close(this);
                ShowViewModel<SeekOpinion.RNNewThreadViewModel>();
            }
            else
            {
                ReportError("Please Connect to Interrnet.");
            }
        }
        #endregion
        #region ReportNow Grid and No Data Availability
        /// <summary>
        /// True when the RN list is empty, to show the no-data area. It is public, and writing the
        /// field directly skips the change notification the property raises.
        /// </summary>
        public bool _RNVMProperty = false;
        public bool RNMutliVMProperty
        {
            get { return _RNVMProperty; }
            set
            {
                _RNVMProperty = value;
                RaisePropertyChanged(() => RNMutliVMProperty);
            }
        }
        /// <summary>
        /// Starts true and is kept as the opposite of RNMutliVMProperty by
        /// RNThreadListListRaiseProperty.
        /// </summary>
        public bool _RNlistProperty = true;
        public bool RNListVMProperty
        {
            get { return _RNlistProperty; }
            set
            {
                _RNlistProperty = value;
                RaisePropertyChanged(() => RNListVMProperty);
            }
        }
        /// <summary>
        /// Empty while threads exist, or the screen's help content when the list is empty.
        /// </summary>
        string _rnhelptext = null;
        public string RNHelpText
        {
            get { return _rnhelptext; }
            set
            {
                _rnhelptext = value;
                RaisePropertyChanged(() => RNHelpText);
            }
        }
        /// <summary>
        /// Reloads the RN grid from the database and switches between the list and the help panel.
        /// It is async void, so callers continue before the reload finishes, and several calls can
        /// be in flight from the two RN syncs.
        /// </summary>
        public async void RNThreadListListRaiseProperty()
        {
            // Assigning through the property raises the change notification for the grid.
            GetMyRNthreadsfromDB = await _getMyRNThreadListDBServices.LoadGetMyRNThreadListFromDB();
            helpidrnthread = (int)ApiConstants.Activity.MyHealthRNThreads;
            if (GetMyRNthreadsfromDB.Count > 0 && GetMyRNthreadsfromDB != null)
            {
                RNMutliVMProperty = false;
                RNListVMProperty = true;
                RNHelpText = "";
            }
            else
            {
                RNMutliVMProperty = true;
                RNListVMProperty = false;
                // The first help row for the MyHealthRNThreads screen id is used; the [0] index
                // expects at least one row.
                RNHelpText = _jalriVikdbservices.GethelpcontentbyScreen(helpidrnthread)[0].Helpcontent;
            }

        }

        #endregion
        #endregion

        #region Today Login
        /// <summary>
        /// Backing list for the today thread grid. It is replaced whole on each reload.
        /// </summary>
        List<Services.DataBase.Tables.thread> _getMyTodaythreadsfromDB = new List<Services.DataBase.Tables.thread>();
        public List<Services.DataBase.Tables.thread> GetMyTodaythreadsfromDB
        {
            get { return _getMyTodaythreadsfromDB; }
            set
            {
                _getMyTodaythreadsfromDB = value;
                RaisePropertyChanged(() => GetMyTodaythreadsfromDB);
            }
        }
        /// <summary>
        /// Today sync. It shows cached rows, then, if online, fetches changes since the stored
        /// refresh time, stores them, applies deletions and updates and reloads. Unlike the RN
        /// syncs, it awaits the connectivity check, and it does no in-memory deletion filtering.
        /// </summary>
        public async void GetTodayDataFromDB()
        {
            try
            {
                TodayThreadListListRaiseProperty();
                if (await Utils.CheckInternet())
                {
                    WebApiModelAsync.TodayThreadDetailsListModel ObjListFromThreadAPI = await GetTodayDataFromWebAPI();
                    // The sync proceeds when any of the three lists has entries: new threads,
                    // updates or deletions.
                    if ((ObjListFromThreadAPI.objTodayThreadDetailsList.Count > 0 && ObjListFromThreadAPI.objTodayThreadDetailsList != null) || (ObjListFromThreadAPI.ObjThreadUpdateList.Count > 0 && ObjListFromThreadAPI.ObjThreadUpdateList != null || (ObjListFromThreadAPI.ObjThreadDeleteList.Count > 0 && ObjListFromThreadAPI.ObjThreadDeleteList != null)))
                    {
                        /*START CHECK Last Refreshed Date*/
                        Services.DataBase.Tables.lastrefreshapi lastrefreshapi = new Services.DataBase.Tables.lastrefreshapi();
                        lastrefreshapi.apiname = _lastrefreshDBServices.SelectWithApiID(Convert.ToInt32(ApiConstants.ApiKeys.GetTodayThreadListAPI))[0].apiname;
                        lastrefreshapi.id = _lastrefreshDBServices.SelectWithApiID(Convert.ToInt32(ApiConstants.ApiKeys.GetTodayThreadListAPI))[0].id;
                        // The refresh time is set only when new threads arrived, and it is taken
                        // from the first one.
                        if (ObjListFromThreadAPI.objTodayThreadDetailsList.Count > 0 && ObjListFromThreadAPI.objTodayThreadDetailsList != null)
                        {
                            lastrefreshapi.lastupdateddate = ObjListFromThreadAPI.objTodayThreadDetailsList[0].RefershDateTime;
                        }
                        /*END CHECK LAST REFRESH*/
                        var resultBytesImages = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder(ApiConstants.VelvaTorThumbnailBytesImages);
                        // Unlike the RN syncs, the refresh row is saved whenever the insert
                        // reports success, with no check here that any threads were returned.
                        if (await _getMyTodayThreadListDBServices.InsertTodayThreadFileSystem(ObjListFromThreadAPI.objTodayThreadDetailsList, resultBytesImages))
                        {
                            _lastrefreshDBServices.UpdateLastRefresh(lastrefreshapi);
                        }

                        #region TODAY THREAD DELETION METHOD
                        try
                        {
                            if (ObjListFromThreadAPI.ObjThreadDeleteList.Count > 0 && ObjListFromThreadAPI.ObjThreadDeleteList != null)
                            {
                                // Uses DeleteThreadList, the today-table counterpart of
                                // DeleteRNDisList.
                                DeleteThreadList(ObjListFromThreadAPI.ObjThreadDeleteList);
                            }
                        }
                        catch (Exception ex)
                        {
                            ex.Message.ToString();
                        }
                        #endregion

                        #region TODAY THREAD UPDATE 
                        try
                        {
                            if (ObjListFromThreadAPI.ObjThreadUpdateList.Count > 0 && ObjListFromThreadAPI.ObjThreadUpdateList != null)
                            {
                                // Uses UpdateThreadList, which only sets the ThreadIsUpdated flag.
                                UpdateThreadList(ObjListFromThreadAPI.ObjThreadUpdateList);
                            }
                        }
                        catch (Exception ex)
                        {
                            ex.Message.ToString();
                        }
                        #endregion
                        // Reloads so the grid reflects the rows after the insert, deletions and
                        // updates.
                        TodayThreadListListRaiseProperty();
                    }
                    else
                    {
                        TodayThreadListListRaiseProperty();
                    }
                }
                else
                {
                    TodayThreadListListRaiseProperty();
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
                // The exception text is dropped; the user sees only this fixed message.
                ReportError("MySelf Data Binding.Try Again");
            }
        }
        #region TODAY THREAD DELETION METHOD
        /// <summary>
        /// Applies server deletions to the local today tables. An entry with ThreadIsDeleted false
        /// only has its ThreadIsUpdated flag copied. An entry with ThreadIsDeleted true has its
        /// thread removed along with its posts, forwarded prescriptions and reports.
        /// </summary>
        public bool DeleteThreadList(IList<Models.WebApiModelAsync.ObjThreadDeleteList> deldislist)
        {
            bool Result = false;
            try
            {
                for (int i = 0; i < deldislist.Count; i++)
                {

                    if (deldislist[i].ThreadIsDeleted == false)
                    {
                        try
                        {
                            string queryforthreadupdet = "update thread set ThreadIsUpdated= ? where threadid = ? ";
                            // ThreadIsUpdated is stored as its string form, matching what
                            // UpdateThreadList writes.
                            ApiConstants._gbconnection.Execute(queryforthreadupdet, deldislist[i].ThreadIsUpdated.ToString(), deldislist[i].ThreadID);
                            Result = true;
                        }
                        catch (Exception ex)
                        {
                            ex.Message.ToString();
                        }
                    }
                    else
                    {
                        try
                        {
                            // As in the RN version, a failure in either of these first two deletes
                            // skips the remaining tables for this thread.
                            ApiConstants._gbconnection.Execute("delete from thread where threadid = ? ", deldislist[i].ThreadID);
                            ApiConstants._gbconnection.Execute("delete from post where threadid = ? ", deldislist[i].ThreadID);
                            try
                            {
                                ApiConstants._gbconnection.Execute("delete from audiopost where threadid = ? ", deldislist[i].ThreadID);
                            }
                            catch (Exception ex)
                            {
                                ex.Message.ToString();
                            }
                            //Today Worry Prescription delete from Local DB
                            #region DELETE TODAYWORRY (FWDPRESC) PRESCRIPTION FROM DELETED THREADS

                            try
                            {
                                ApiConstants._gbconnection.Execute("delete from fwdprescription where ThreadId = ? ", deldislist[i].ThreadID);
                            }
                            catch (Exception ex)
                            {
                                ex.Message.ToString();
                            }
                            #endregion

                            //Today Worry TODAY WORRYS Forward list delete from Local DB
                            #region DELETE TODAYWORRY (FWDREPORTS) FROM DELETED THREADS

                            try
                            {
                                ApiConstants._gbconnection.Execute("delete from fwdreports where ThreadID = ? ", deldislist[i].ThreadID);
                            }
                            catch (Exception ex)
                            {
                                ex.Message.ToString();
                            }
                            #endregion
                            try
                            {
                                ApiConstants._gbconnection.Execute("delete from videopost where threadid = ? ", deldislist[i].ThreadID);
                            }
                            catch (Exception ex)
                            {
                                ex.Message.ToString();
                            }
                            try
                            {
                                ApiConstants._gbconnection.Execute("delete from textpost where threadid = ? ", deldislist[i].ThreadID);
                            }
                            catch (Exception ex)
                            {
                                ex.Message.ToString();
                            }
                            try
                            {
                                ApiConstants._gbconnection.Execute("delete from photopost where threadid = ? ", deldislist[i].ThreadID);
                            }
                            catch (Exception ex)
                            {
                                ex.Message.ToString();
                            }
                            Result = true;
                        }
                       
                        catch (Exception ex)
                        {
                            ex.Message.ToString();
                        }
                    }
                    // Set after every entry whatever happened inside, so any non-empty list
                    // returns true unless the loop itself throws.
                    Result = true;
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
                Result = false;
            }
            return Result;
        }
        #endregion
        #region TODAY THREAD UPDATE 
        /// <summary>
        /// Copies the ThreadIsUpdated flag, as a string, onto each listed thread. It returns true
        /// only after the whole loop completes. An exception leaves earlier rows updated and
        /// returns false; an empty list returns true.
        /// </summary>
        public bool UpdateThreadList(IList<WebApiModelAsync.ObjThreadUpdateList> updadislist)
        {
            bool Result = false;
            try
            {
                for (int i = 0; i < updadislist.Count; i++)
                {
                    ApiConstants._gbconnection.Execute("update thread set ThreadIsUpdated= ? where threadid = ? ", updadislist[i].ThreadIsUpdated.ToString(), updadislist[i].ThreadID);
                }
                Result = true;
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
                Result = false;
            }
            return Result;
        }
        #endregion
        #region Retrieve Today data
        #region TODAY WORRY API CALL
        /// <summary>
        /// Builds the today request: user id, forwardstatus false and the last refresh time stored
        /// under GetTodayThreadListAPI. It sends no RoleID, ActiveStatus or LastThreadId. On any
        /// exception it returns the freshly constructed model.
        /// </summary>
        public async Task<WebApiModelAsync.TodayThreadDetailsListModel> GetTodayDataFromWebAPI()
        {
            WebApiModelAsync.TodayThreadDetailsListModel ObjThreadListAPIResult = new WebApiModelAsync.TodayThreadDetailsListModel();
            try
            {
                string url = ApiConstants.GetTodayThreadListAPI;
                JObject jsonobjectthread = new JObject();
                jsonobjectthread.Add("UserId", LoginDetailsFromDB[0].userid);
                jsonobjectthread.Add("forwardstatus", false);
                jsonobjectthread.Add("RefershDateTime", _lastrefreshDBServices.SelectWithApiID(Convert.ToInt32(ApiConstants.ApiKeys.GetTodayThreadListAPI))[0].lastupdateddate);
                ObjThreadListAPIResult = await _getMyTodayThreadListApiServices.GetTodayThreadListDetailsFromAPIAsync(jsonobjectthread, url);
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
            return ObjThreadListAPIResult;
        }
        #endregion

        #endregion
        #region GOTO NEWTHREADVIEW
        ICommand _newthreadClickCommand;
        public ICommand TodayThreadListClickCommand
        {
            get
            {
                // Created on first access and cached, like the RN click command.
                _newthreadClickCommand = _newthreadClickCommand ?? new MvxCommand<Services.DataBase.Tables.thread>((item) => ThreadListClick(item));
                return _newthreadClickCommand;
            }
        }

        /// <summary>
        /// Opens a today thread. The static fields are set first for the next screen, and createdby
        /// is stored as a string. The thread id is also passed as the intThreadId navigation
        /// parameter. Unlike the RN click, this closes the dashboard before showing the next
        /// screen.
        /// </summary>
        private async void ThreadListClick(Services.DataBase.Tables.thread item)
        {
            ApiConstants.ThreadID = item.threadid;
            ApiConstants.ThreadTitle = item.title;
            ApiConstants.ThreadCreatedBy = item.createdby.ToString();
            ApiConstants.ThreadRestrict = item.threadrestrict;

            // The local row is updated and awaited before navigating.
            await _getMyTodayThreadListDBServices.UpdateTodayThreadFileSystem(item,item.threadid);

            Close(this);
            ShowViewModel<ReportMyself.TodayPostByThreadViewModel>(new { intThreadId = item.threadid });
        }
        #endregion

        #region Button: NEW WORRY

        ICommand _gonewtodayCommand;
        public ICommand NewTodayThreadCommand
        {
            get
            {
                _gonewtodayCommand = _gonewtodayCommand ?? new MvxCommand(() => TodayCommandClick());
                return _gonewtodayCommand;
            }
        }

        /// <summary>
        /// Opens the new today thread screen only after a blocking connectivity check; offline, it
        /// reports an error.
        /// </summary>
        private void TodayCommandClick()
        {
            if (Utils.CheckInternet().Result)
            {
                Close(this);
                ShowViewModel<ReportMyself.TodayNewThreadViewModel>();
            }
            else
            {
                ReportError("Please Connect to Interrnet.");
            }
        }
        #endregion
        #region Grid and No Data Availability


        /// <summary>
        /// True when the today list is empty. It is public, so writing the field directly skips the
        /// notification.
        /// </summary>
        public bool _VMProperty = false;
        public bool TodayMutliVMProperty
        {
            get { return _VMProperty; }
            set
            {
                _VMProperty = value;
                RaisePropertyChanged(() => TodayMutliVMProperty);
            }
        }
        /// <summary>
        /// Starts true and is kept as the opposite of TodayMutliVMProperty by
        /// TodayThreadListListRaiseProperty.
        /// </summary>
        public bool _TodaylistProperty = true;
        public bool TodayListVMProperty
        {
            get { return _TodaylistProperty; }
            set
            {
                _TodaylistProperty = value;
                RaisePropertyChanged(() => TodayListVMProperty);
            }
        }
        /// <summary>
        /// Empty while threads exist; otherwise the help content for the MyHealthToday screen.
        /// </summary>
        string _TodayHelpText = null;
        public string TodayHelpText
        {
            get { return _TodayHelpText; }
            set
            {
                _TodayHelpText = value;
                RaisePropertyChanged(() => TodayHelpText);
            }
        }
        /// <summary>
        /// Reloads the today grid from the database and switches between the list and the help
        /// panel. Being async void, it returns to its caller at the await.
        /// </summary>
        public async void TodayThreadListListRaiseProperty()
        {
            GetMyTodaythreadsfromDB = await _getMyTodayThreadListDBServices.LoadGetMyTodayThreadListFromDB();

            helpidtoday = (int)ApiConstants.Activity.MyHealthToday;
            if (GetMyTodaythreadsfromDB.Count > 0 && GetMyTodaythreadsfromDB != null)
            {
                TodayMutliVMProperty = false;
                TodayListVMProperty = true;
                TodayHelpText = "";
            }
            else
            {
                TodayMutliVMProperty = true;
                TodayListVMProperty = false;
                // The first help row for the MyHealthToday screen id is used; the [0] index
                // expects at least one row.
                TodayHelpText = _jalriVikdbservices.GethelpcontentbyScreen(helpidtoday)[0].Helpcontent;
            }

        }

        #endregion
        #endregion

        #region Button: BACK Command
        ICommand _gobackCommand;
        public ICommand MyHealthTodayBackCommand
        {
            get
            {
                _gobackCommand = _gobackCommand ?? new MvxCommand(() => BackCommandClick());
                return _gobackCommand;
            }
        }

        /// <summary>
        /// Returns to the main screen. The today tab selection is reset before navigating, so the
        /// main view can read the cleared value.
        /// </summary>
        private void BackCommandClick()
        {
            //if once click Today, Make it as 0
            ApiConstants.TodayTabselected = 0;
            ShowViewModel<Base.MainViewModel>();
            Close(this);

        }
        #endregion

        #region Error Reporting
        /// <summary>
        /// The reporter is resolved from the Mvx container on every call, so an IErrorReporter must
        /// be registered before any error is reported.
        /// </summary>
        public void ReportError(string error)
        {
            Mvx.Resolve<IErrorReporter>().ReportError(error);
        }
        #endregion
    }
}
