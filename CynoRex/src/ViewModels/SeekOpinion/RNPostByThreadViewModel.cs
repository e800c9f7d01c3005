/*
 * Drives a report-now discussion thread screen. It syncs the thread's forwarded-user list from the
 * web API into the local database. It archives, closes or deletes the thread on the server and
 * then mirrors the change in the local rnthread table. Two static methods fetch posts using the
 * thread ID held in ApiConstants. Login details are loaded in the constructor, and
 * CloseDiscussionClick reads their first row. Results are reported through the resolved
 * IErrorReporter, and several actions then close this view model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Net.Http;
using MvvmCross.Plugins.Color;
using MvvmCross.Plugins.Location;
using CynoRex.Services.WebApi.WebApiInterfaces;
using Plugin.Connectivity;
using MvvmCross.Core.ViewModels;
using System.Windows.Input;
using MvvmCross.Platform;
using PCLStorage;
using Newtonsoft.Json.Linq;
using CynoRex.Services.DataBase;
using CynoRex.Services.WebApi;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Models.WebApiModelAsync;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.ViewModels.Base;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.Models;

namespace CynoRex.ViewModels.SeekOpinion
{
    public class RNPostByThreadViewModel : MvxViewModel
    {
        public readonly IRNThreadApiServices _rnpostthreadApiServices;
        /// <summary>
        /// Thread database service that handles forwarded-user rows, thread rows, thread deletion
        /// and the exit/archive update.
        /// </summary>
        private readonly IRNThreadDBServices _getMyRNPostListDBServices;
        private readonly ILastRefreshDBServices _lastrefreshDBServices;
        private readonly IPostLastRefreshDBServices _postlastrefreshDBServices;
        private readonly IRNPostListDBServices _rnPostListDBServices;

        private MvxCommand _GoToHomeCommand;

        /// <summary>
        /// Filled by GetLoginDetails during construction; CloseDiscussionClick reads the role ID of
        /// its first entry.
        /// </summary>
        private List<userlogindetails> LoginDetailsFromDB = new List<userlogindetails>();
        private List<forwardpostuserlist> _getMyRNthreadsfromDB = new List<forwardpostuserlist>();


        #region GoBack Button Click
        public ICommand GoToHomeCommand
        {
            get
            {
                // Created once on first read and reused, so every binding gets the same command
                // instance.
                _GoToHomeCommand = _GoToHomeCommand ?? new MvxCommand(GoToHome);
                return _GoToHomeCommand;
            }
        }
        #endregion 

        /// <summary>
        /// Clears the shared thread state, including the new-thread title and message drafts. It
        /// then closes this view model and raises ClickEventHandler through Viewcall so a
        /// subscribed view can react. Only after that does it show the main screen.
        /// </summary>
        public void GoToHome()
        {
            ApiConstants.IsPostNewReply = false;
            ApiConstants.RN_ThreadID = 0;
            ApiConstants.RNDoctorID = 0;
            ApiConstants.ThreadID = 0;
            ApiConstants.RNRoleID = 0;
            ApiConstants.RNTitle = string.Empty;
            ApiConstants.AddMyconnections = string.Empty;
            ApiConstants.addfromEmergency = false;
            ApiConstants.AddExistingFromReportNow = string.Empty;
            ApiConstants.AddExistingFromToday = string.Empty;
            ApiConstants.RN_NewThread_Title = string.Empty;
            ApiConstants.RN_NewThread_Message = string.Empty;
            Close(this);
            Viewcall();
            ShowViewModel<MainViewModel>();
        }

        #region constructor
        public RNPostByThreadViewModel(IRNThreadApiServices rnpostthreadApiServices,
                                     ILastRefreshDBServices lastrefreshDBServices,
                                     IPostLastRefreshDBServices postlastrefreshDBServices,
                                     IRNPostListDBServices rnPostListDBServices, IRNThreadDBServices getMyRNPostListDBServices)
        {
            _rnpostthreadApiServices = rnpostthreadApiServices;
            _getMyRNPostListDBServices = getMyRNPostListDBServices;

            _lastrefreshDBServices = lastrefreshDBServices;
            _postlastrefreshDBServices = postlastrefreshDBServices;
            _rnPostListDBServices = rnPostListDBServices;

            // Runs synchronously while the view model is built, so LoginDetailsFromDB is filled
            // before any command reads it.
            GetLoginDetails();
        }
        #endregion
        #region GetRNThreadForwadUsersDataFromDB with API CallBack Call from DB

        /// <summary>
        /// Returns true only when the device is online and the API returned at least one forwarded
        /// user, which is then inserted. Example: 3 cached rows and 2 users from the API give:
        /// delete the thread's 3 rows, insert the 2 new ones, return true.
        /// </summary>
        public async Task<bool> GetRNThreadForwadUsersDataFromDB(int rnthreadid)
        {
            bool CheckRNListResult = false;

            // When offline the local table is left unchanged and the result is false.
            if (await Utils.CheckInternet())
            {
                ThreadForwardUsersListAsync ObjRNListFromThreadAPI = await GetThreadForwardUsersDataFromAPI(rnthreadid);
                List<forwardpostuserlist> RNTHreadFWDUsersDB = new List<forwardpostuserlist>();

                var objlist = await _getMyRNPostListDBServices.GetMyRNThreadForwardUsersListFromDB(rnthreadid);


                // Cached rows are replaced only when the API returned a list. A null list leaves
                // them untouched. A non-null but empty list deletes them, inserts nothing and
                // leaves the result false.
                if (objlist.Count > 0 && ObjRNListFromThreadAPI.objThreadUserList != null)
                {
                    var delete = await _getMyRNPostListDBServices.DeleteRNThreadForwardsByThreadIDAsync(rnthreadid);


                    // If deletion fails, the new list is not inserted, so the old rows stay as
                    // they were.
                    if (delete == true)
                    {
                        if (ObjRNListFromThreadAPI.objThreadUserList != null && ObjRNListFromThreadAPI.objThreadUserList.Count > 0)
                        {

                            // The folder path is passed to the insert call along with the users.
                            var localfilepath = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("ThreadForwardUsersBytesImages");

                            await _getMyRNPostListDBServices.InsertRNThreadForwardUsersforAsync(ObjRNListFromThreadAPI.objThreadUserList, localfilepath);

                            CheckRNListResult = true;
                        }
                    }
                }
                else
                {
                    // Reached when nothing is cached for this thread or the API list is null; only
                    // a list with entries is inserted.
                    if (ObjRNListFromThreadAPI.objThreadUserList != null && ObjRNListFromThreadAPI.objThreadUserList.Count > 0)
                    {
                        var localfilepath = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("ThreadForwardUsersBytesImages");

                        await _getMyRNPostListDBServices.InsertRNThreadForwardUsersforAsync(ObjRNListFromThreadAPI.objThreadUserList, localfilepath);
                        CheckRNListResult = true;
                    }
                }
            }
            else
            {
                CheckRNListResult = false;
            }

            return CheckRNListResult;
        }
        #endregion
        #region GetRNThreadForwadUsersDataFromAPI CallBack Call the Service

        public async Task<ThreadForwardUsersListAsync> GetThreadForwardUsersDataFromAPI(int rnthreadid)
        {
            // Returned as-is if the request throws, so callers get this freshly built object
            // instead of an exception.
            ThreadForwardUsersListAsync RNThreadListAPI = new ThreadForwardUsersListAsync();
            try
            {
                //Assigning WebAPI Url
                String uriString = ApiConstants.GetThreadForwardUserList;

                JObject parameters = new JObject();
                // The only request field is the thread ID.
                parameters.Add("ThreadID", rnthreadid);
                RNThreadListAPI = await _rnpostthreadApiServices.GetRNThreadForwardedUsersListAPIAsync(parameters, uriString);



            }
            catch (Exception ex)
            {
                ex.ToString();
            }
            return RNThreadListAPI;
        }
        #endregion
        #region Discussion Cancelled and Thread updation
        /// <summary>
        /// Declared async void, so callers cannot await it. It sends ApiConstants.ThreadID to the
        /// archive URL through DoctorInfoApiServices.DisContinueMedicine and reads the
        /// SuccessResult it returns.
        /// </summary>
        public async void ArchiveDiscussionClick()
        {

            JObject parameters = new JObject();
            parameters.Add("ThreadID", ApiConstants.ThreadID);

            String uriString = ApiConstants.UpdateThreadasArchive;

            SuccessResult objmedicineinfo = new SuccessResult();
            if (Utils.CheckInternet().Result)
            {
                objmedicineinfo = await Services.WebApi.WebApiServices.DoctorInfoApiServices.DisContinueMedicine(parameters, uriString);
                if (objmedicineinfo.IsSuccessful == true)
                {
                    try
                    {
                        ReportError("Discussion Cancelled Successfully...");
                        #region Offline - Archived Threads are Done

                        try
                        {
                            // Mirrors the server change locally as status 2 / 'Archived'. A
                            // failure here is caught on its own, so the view still closes.
                            string query = "update rnthread set ActiveStatusName='Archived',ActiveStatus=2 where threadid=?";
                            ApiConstants._gbconnection.Execute(query, ApiConstants.ThreadID);
                        }
                        catch (Exception ex)
                        {
                            ex.Message.ToString();
                        }
                        #endregion
                        Close(this);
                    }
                    catch (Exception ex)
                    {
                        #region Error Stamp

                        ex.Message.ToString();
                        #endregion
                    }

                }
                else
                {
                    // Shows the server's message unless it is null, empty or the literal text
                    // "null"; otherwise it shows a generic failure message.
                    if (objmedicineinfo.ErrorMessage != null && objmedicineinfo.ErrorMessage != "" && objmedicineinfo.ErrorMessage != "null")
                    {
                        ReportError(objmedicineinfo.ErrorMessage.ToString());
                    }
                    else
                    {
                        ReportError("Discussion Cancelling Failed, Please Try Again...");
                    }
                }
            }
            else
            {
                ReportError("Please Check Internet...");
            }

        }
        #endregion

        #region Close Thread
        /// <summary>
        /// Users with RNDoctorID above 0 are sent to the feedback screen and this view closes
        /// without a server call. Everyone else closes the thread on the server with their role ID,
        /// then marks it locally as status 3 / 'Closed'.
        /// </summary>
        public async void CloseDiscussionClick()
        {
            if (ApiConstants.RNDoctorID > 0)
            {
                ShowViewModel<RNFeedbackViewModel>();
                Close(this);
            }
            else
            {
                JObject parameters = new JObject();
                parameters.Add("ThreadID", ApiConstants.ThreadID);
                // Requires GetLoginDetails to have returned at least one row.
                parameters.Add("RoleID", LoginDetailsFromDB[0].roleid);


                String uriString = ApiConstants.UpdateThreadasClose;


                SuccessResult objmedicineinfo = new SuccessResult();
                if (Utils.CheckInternet().Result)
                {
                    objmedicineinfo = await Services.WebApi.WebApiServices.DoctorInfoApiServices.DisContinueMedicine(parameters, uriString);
                    if (objmedicineinfo.IsSuccessful == true)
                    {
                        try
                        {
                            #region Offline - Closed Threads are Done

                            try
                            {
                                string query = "Update rnthread set ActiveStatusName='Closed', ActiveStatus= " + 3 + " where threadid=?";
                                ApiConstants._gbconnection.Execute(query, ApiConstants.ThreadID);
                            }
                            catch (Exception ex)
                            {
                                ex.Message.ToString();
                            }
                            #endregion
                            // Unlike archiving, the success message comes after the local update,
                            // so it still appears if that update throws.
                            ReportError("Discussion Closed Successfully...");
                            Close(this);
                        }
                        catch (Exception ex)
                        {
                            #region Error Stamp

                            ex.Message.ToString();
                            #endregion
                        }

                    }
                    else
                    {
                        // A failed close always shows the generic message; the server's error text
                        // is not used here.
                        ReportError("Discussion Closing Failed, Please Try Again...");
                    }
                }
                else
                {
                    ReportError("Please Check Internet...");
                }
            }
        }
        #endregion
        #region RaisingProperty RNThread 

        /// <summary>
        /// Setting raises PropertyChanged, so bound views refresh the forwarded-user list.
        /// </summary>
        public List<forwardpostuserlist> GetMyRNthreadsfromDB { get { return _getMyRNthreadsfromDB; } set { _getMyRNthreadsfromDB = value; RaisePropertyChanged(() => GetMyRNthreadsfromDB); } }

        /// <summary>
        /// Loads the thread's forwarded users from the local database into GetMyRNthreadsfromDB. It
        /// returns that same list when it has entries, or a new empty list otherwise.
        /// </summary>
        public async Task<List<forwardpostuserlist>> RNThreadFUsersListListRaiseProperty(int rnthreadid)
        {
            List<forwardpostuserlist> list_ = new List<forwardpostuserlist>();

            GetMyRNthreadsfromDB = await _getMyRNPostListDBServices.GetMyRNThreadForwardUsersListFromDB(rnthreadid);
            if (GetMyRNthreadsfromDB.Count > 0)
            {
                list_ = GetMyRNthreadsfromDB;
            }
            return list_;

        }

        #endregion

        #region GetLoginDetails
        public void GetLoginDetails()
        {
            // Uses a static database call rather than the injected services.
            LoginDetailsFromDB = Services.DataBase.DBServices.UserInfoDBServices.GetUserLoginDetailsfromDB_static();
        }
        #endregion

        #region GetthreadlistFromDB

        public async Task<List<rnthread>> GetthreadlistFromDB(int threadid)
        {
            List<rnthread> threadlist = new List<rnthread>();
            // Returns the rnthread rows the database service finds for threadid.
            return await _getMyRNPostListDBServices.GetMyRNThreadListFromDB(threadid);
        }



        #endregion


        #region Delete ThreadAPiCalling
        /// <summary>
        /// Returns true only when the device is online, the server reports success and the local
        /// thread row is deleted. In that case it opens the opinions list, reports success and
        /// closes this view. If the first connectivity check fails, it returns false and shows no
        /// message.
        /// </summary>
        public async Task<bool> DeleteThreadAPICalling(int threadid)
        {
            bool Finalresult = false;

            DeleteThreadResponseModel objdeletethreadmyapi = new DeleteThreadResponseModel();

            if (await Utils.CheckInternet())
            {
                //Assigning WebAPI Url
                String uriString = ApiConstants.DeleteThread;


                JObject discussionparams = new JObject();
                discussionparams.Add("ThreadID", threadid);


                // This second check is the one that shows the "check internet" message.
                if (Utils.CheckInternet().Result)
                {
                    objdeletethreadmyapi = await _rnpostthreadApiServices.DeleteThreadResponseModelAPIAsync(discussionparams, uriString);


                    if (objdeletethreadmyapi.IsSuccessful == true)
                    {
                        // The local row is removed only after the server confirms, so a server
                        // failure keeps the thread cached.
                        var deletefromDB = await _getMyRNPostListDBServices.DeleteRNThreadFromDB(threadid);

                        if (deletefromDB == true)
                        {
                            Finalresult = true;

                            // Navigation happens before this view model closes.
                            ShowViewModel<SeekOpinionsViewModel>();
                            ReportError("Discussion Deleted Successfully...");

                            Close(this);

                        }
                        else
                        {
                            Finalresult = false;
                            ReportError("Discussion Deleting Failed, Please Try Again...");

                        }


                    }
                    else
                    {
                        Finalresult = false;
                        // When the server fails without an error message, nothing is shown, and
                        // the method still returns false.
                        if (objdeletethreadmyapi.ErrorMessage != null && objdeletethreadmyapi.ErrorMessage != "")
                        {
                            ReportError("Discussion Deleting Failed, Please Try Again...");
                        }
                    }
                }
                else
                {
                    ReportError("Please Check Internet...");
                }


            }
            return Finalresult;
        }
        #endregion

        #region Common Exception Handling Method

        /// <summary>
        /// Resolves IErrorReporter from the MvvmCross container on each call. It carries success
        /// messages as well as errors.
        /// </summary>
        public void ReportError(string error)
        {
            Mvx.Resolve<IErrorReporter>().ReportError(error);
        }
        #endregion

        #region Static Methods



        /// <summary>
        /// Getting Initial Data from Web Api
        /// </summary>
        /// <returns></returns>
        public static async Task<ThreadPostModel> GetInitalDataFromWebApi()
        {
            List<ThreadPostModel> List_ = new List<ThreadPostModel>();
            // Returned empty if any step below throws, including a missing login row or a missing
            // refresh row.
            ThreadPostModel ObjPostListByThreadAPI = new ThreadPostModel();

            PostLastRefreshDBServices objsqldb = new PostLastRefreshDBServices();
            LastRefreshDBServices objlastrefreshDB = new LastRefreshDBServices();



            try
            {
                var _localStorageDBService = Services.DataBase.DBServices.UserInfoDBServices.GetUserLoginDetailsfromDB_static();
                //Assigning WebAPI Url
                var uriString = ApiConstants.GetReportNowInitialThreadsPostList;

                JObject parameters = new JObject();
                // The thread ID comes from the shared ApiConstants.RN_ThreadID and is sent as a
                // string; the user ID comes from the first stored login row.
                parameters.Add("ThreadID", ApiConstants.RN_ThreadID.ToString());
                parameters.Add("UserID", _localStorageDBService[0].userid);

                // The refresh time comes from the thread-specific refresh row for API ID 159 when
                // one exists. Otherwise the general refresh row for the same ID is used. If
                // neither exists, indexing [0] throws and an empty model is returned.
                var lastrefreshlist = objsqldb.RN_SelectWithApiID(159, ApiConstants.RN_ThreadID);
                if (lastrefreshlist.Count() > 0)
                {
                    parameters.Add("RefreshDateTime", lastrefreshlist[0].lastupdateddate);
                }
                else
                {
                    parameters.Add("RefreshDateTime", objlastrefreshDB.SelectWithApiID(159)[0].lastupdateddate);
                }

                ObjPostListByThreadAPI = await Services.WebApi.WebApiServices.PostByThreadIDApiServices.GetRNPostDetailsByThreadIDAsync(parameters, uriString);

            }
            catch (Exception ex)
            {

                ex.ToString();
            }
            return ObjPostListByThreadAPI;
        }

        public delegate void ClickEvent(object sender, EventArgs args);
        /// <summary>
        /// Static, so views receive it from any instance; it is raised through Viewcall, which
        /// GoToHome calls before showing the main screen.
        /// </summary>
        public static event ClickEvent ClickEventHandler;

        protected virtual void OnClickEvent()
        {
            ClickEventHandler?.Invoke(this, EventArgs.Empty);
        }
        /// <summary>
        /// Public entry point that raises the protected OnClickEvent.
        /// </summary>
        public void Viewcall()
        {
            OnClickEvent();
        }

        /// <summary>
        /// Fetches earlier posts from a different URL than the initial load. Instead of a refresh
        /// time, it sends the LastPostID stored for the thread under API ID 159. It returns an
        /// empty model on any exception.
        /// </summary>
        public static async Task<ThreadPostModel> GetLoadEarlierMessagesFromWebApi()
        {
            ThreadPostModel ObjPostListByThreadAPI = new ThreadPostModel();
            try
            {
                List<ThreadPostModel> List_ = new List<ThreadPostModel>();
                PostLastRefreshDBServices objsqldb = new PostLastRefreshDBServices();
                LastRefreshDBServices objlastrefreshDB = new LastRefreshDBServices();
                // Read before the request is built; its first row supplies LastPostID.
                var lastrefreshlist = objsqldb.RN_SelectWithApiID(159, ApiConstants.RN_ThreadID);

                try
                {
                    var _localStorageDBService = Services.DataBase.DBServices.UserInfoDBServices.GetUserLoginDetailsfromDB_static();
                    //Assigning WebAPI Url
                    var uriString = ApiConstants.GetReportNowThreadsPostList;

                    JObject parameters = new JObject();
                    parameters.Add("ThreadID", ApiConstants.RN_ThreadID.ToString());
                    parameters.Add("UserId", _localStorageDBService[0].userid);
                    if (lastrefreshlist.Count() > 0)
                    {
                        // With no stored row, LastPostID is omitted and only the thread and user
                        // IDs are sent.
                        parameters.Add("LastPostID", lastrefreshlist[0].lastpostid);
                    }




                    ObjPostListByThreadAPI = await Services.WebApi.WebApiServices.PostByThreadIDApiServices.GetRNPostDetailsByThreadIDAsync(parameters, uriString);

                }
                catch (Exception ex)
                {

                    ex.ToString();
                }

            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
            return ObjPostListByThreadAPI;
        }
        #endregion

        #region On offline - when Thread/Discussion is Deleted, then Deleting the Thread data
        /// <summary>
        /// Deletes the thread only from the local database. On success it opens the opinions list
        /// and reports success. Unlike DeleteThreadAPICalling, it does not close this view model.
        /// </summary>
        public async Task<bool> OfflineDataDelete(int rnthreadid)
        {
            bool Finalresult = false;
            if (await _getMyRNPostListDBServices.DeleteRNThreadFromDB(rnthreadid))
            {

                Finalresult = true;

                ShowViewModel<SeekOpinionsViewModel>();

                ReportError("Discussion Deleted Successfully...");



            }
            else
            {
                Finalresult = false;
                ReportError("Discussion Deleting Failed, Please Try Again...");

            }
            return Finalresult;

        }
        #endregion

        #region Exit From Thread in the DB
        /// <summary>
        /// Calls the shared exit/archive update with flag 1 and, on success, tells the user they
        /// are already removed. The result mirrors the database call.
        /// </summary>
        public async Task<bool> ExitFromThreadArchiveInLocalDB(int rnthreadid, int userid)
        {
            bool Finalresult = false;
            if (await _getMyRNPostListDBServices.UpdateRNThreadAfterExitArchiveDB(rnthreadid, 1))
            {
                Finalresult = true;
                ReportError("Your are already removed from the discussion");
            }
            else
            {
                Finalresult = false;
                ReportError("Discussion Removing Failed, Please Try Again...");

            }
            return Finalresult;
        }
        #endregion

        #region Update RN Thread IsDelete
        /// <summary>
        /// Runs the same update as ExitFromThreadArchiveInLocalDB, but with flag 0 and no message
        /// to the user; it returns the update's result.
        /// </summary>
        public async Task<bool> UpdateRNThreadIsDelete(int rnthreadid, int userid)
        {
            bool Finalresult = false;
            if (await _getMyRNPostListDBServices.UpdateRNThreadAfterExitArchiveDB(rnthreadid, 0))
            {
                Finalresult = true;

            }
            else
            {
                Finalresult = false;

            }
            return Finalresult;
        }
        #endregion

    }




}
