/*
 * Keeps the local forwardpostuserlist table for the current thread in step with the server, and
 * runs the exit, delete and archive flows for that thread. The constructor starts
 * GetRNThreadForwadUsersDataFromDB for ApiConstants.RN_ThreadID. That method reads the stored
 * list, fetches from the API when online, and replaces the table only when the server returns at
 * least one user. The exit flows call ExitFromThreadApiCalling first. Only when it reports success
 * do they delete or archive the thread row locally, navigate to SeekOpinionsViewModel and show the
 * outcome through ReportError. State is shared through static ApiConstants fields, which
 * HomeCommand resets before showing MainViewModel.
 */
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.WebApi.WebApiInterfaces;
using Newtonsoft.Json.Linq;
using CynoRex.Services.DataBase.DBInterfaces;
using MvvmCross.Core.ViewModels;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using CynoRex.ViewModels.Base;
using CynoRex.Models.WebApiModelAsync;

namespace CynoRex.ViewModels.SeekOpinion
{
    public class RNThreadForwardUsersListViewModel: MvxViewModel
    {

        /// <summary>
        /// One API client serves both the forward-user fetch and the exit call.
        /// </summary>
        private readonly IRNThreadApiServices _getForwardUserListApiServices;
        /// <summary>
        /// One DB service handles thread reads, forward-user storage and thread deletion.
        /// </summary>
        private readonly IRNThreadDBServices _getRNThreadForwardUsersListDBServices;
        private readonly ILastRefreshDBServices _lastrefreshDBServices;
        private string loginuserid = "";

        public RNThreadForwardUsersListViewModel(IRNThreadApiServices getForwardUserListApiServices, IRNThreadDBServices getRNThreadForwardUsersListDBServices)
        {
            _getForwardUserListApiServices = getForwardUserListApiServices;
            _getRNThreadForwardUsersListDBServices = getRNThreadForwardUsersListDBServices;
            // The call is not awaited, so construction returns before the fetch finishes, and the
            // thread ID comes from the shared static field rather than a parameter.
            GetRNThreadForwadUsersDataFromDB(ApiConstants.RN_ThreadID);
        }
        /// <summary>
        /// Posts {"ThreadID": rnthreadid} to the GetThreadForwardUserList endpoint. If the call
        /// throws, the exception is swallowed and the freshly constructed model is returned, so
        /// callers get that object instead of an exception.
        /// </summary>
        public async Task<ThreadForwardUsersListAsync> GetThreadForwardUsersDataFromAPI(int rnthreadid)
        {
            ThreadForwardUsersListAsync RNThreadListAPI = new ThreadForwardUsersListAsync();
            try
            {
                string url = ApiConstants.GetThreadForwardUserList;
                JObject json = new JObject();
                json.Add("ThreadID", rnthreadid);

                RNThreadListAPI = await _getForwardUserListApiServices.GetRNThreadForwardedUsersListAPIAsync(json, url);
            }
            catch (Exception ex)
            {
                ex.ToString();
            }

            return RNThreadListAPI;
        }

        /// <summary>
        /// Returns the stored rnthread rows for threadid; the list created first is replaced by the
        /// awaited DB result.
        /// </summary>
        public async Task<List<rnthread>> GetthreadlistFromDB(int threadid)
        {
            List<rnthread> Myrnthreadlist = new List<rnthread>();
            Myrnthreadlist = await _getRNThreadForwardUsersListDBServices.GetMyRNThreadListFromDB(ThreadID: threadid);
            return Myrnthreadlist;
        }
        /// <summary>
        /// Returns true only when the device is online and the API returned a non-empty user list
        /// that was written to the table. Offline, on an empty or null list, or after a swallowed
        /// API error, it returns false and the table keeps its rows. For example, three users from
        /// the server clear the table, insert three rows and return true; zero users return false
        /// with the old rows kept.
        /// </summary>
        public async Task<bool> GetRNThreadForwadUsersDataFromDB(int rnthreadid)
        {
            // Reads the stored list before any network work; this read uses
            // ApiConstants.RN_ThreadID, not rnthreadid, and its result is not kept here.
            await RNThreadFUsersListListRaiseProperty();
            bool isFromLocalDB = false;
            if (await Utils.CheckInternet())
            {
                ThreadForwardUsersListAsync ObjRNListFromThreadAPI = await GetThreadForwardUsersDataFromAPI(rnthreadid);

                List<forwardpostuserlist> Lstrnthreadlist = new List<forwardpostuserlist>();
                if (ObjRNListFromThreadAPI.objThreadUserList != null)
                {
                    if (ObjRNListFromThreadAPI.objThreadUserList.Count > 0)
                    {
                        // Removes every row in the table, for all threads, so it holds only the
                        // latest server list. This runs only after a non-empty response, so an
                        // empty or failed fetch never wipes stored users.
                        ApiConstants._gbconnection.Execute("delete from forwardpostuserlist");
                        // The folder is handed to the insert call together with the users.
                        var imagesfolder = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("ThreadForwardUsersBytesImages");
                        await _getRNThreadForwardUsersListDBServices.InsertRNThreadForwardUsersforAsync(ObjRNListFromThreadAPI.objThreadUserList, imagesfolder);
                        isFromLocalDB = true;
                        // Re-reads the table after the insert, again keyed on
                        // ApiConstants.RN_ThreadID.
                        await RNThreadFUsersListListRaiseProperty();
                    }
                }
            }
            else
            {
                isFromLocalDB = false;
            }
            return isFromLocalDB;
        }
        /// <summary>
        /// Reads the forward-user rows for ApiConstants.RN_ThreadID from the local database and
        /// returns them.
        /// </summary>
        public async Task<List<forwardpostuserlist>> RNThreadFUsersListListRaiseProperty()
        {
            List<forwardpostuserlist> FLstrnthreadlist = new List<forwardpostuserlist>();
            FLstrnthreadlist = await _getRNThreadForwardUsersListDBServices.GetMyRNThreadForwardUsersListFromDB(ApiConstants.RN_ThreadID);
            return FLstrnthreadlist;
        }

        #region ExitFromThreadCommand
        /// <summary>
        /// Posts ThreadID, UserID, a fixed RoleID of 1 and the given EntityType to the
        /// ExitMemberFromGroupByHimself endpoint. When offline it reports the internet message and
        /// returns the model unpopulated. Any exception is swallowed and the model is returned as
        /// it stood, so callers judge success only from IsSuccessful.
        /// </summary>
        public async Task<DeleteThreadResponseModel> ExitFromThreadApiCalling(int rnthreadid, int userid, string entityType)
        {
            DeleteThreadResponseModel RNThreadListAPI = new DeleteThreadResponseModel();
            try
            {
                string url = ApiConstants.ExitMemberFromGroupByHimself;
                JObject json = new JObject();
                json.Add("ThreadID", rnthreadid);
                json.Add("UserID", userid);
                json.Add("RoleID", 1);
                json.Add("EntityType", entityType);

                if (Utils.CheckInternet().Result)
                {
                    RNThreadListAPI = await _getForwardUserListApiServices.DeleteThreadResponseModelAPIAsync(json, url);
                }
                else ReportError("Please Check Internet...");
            }
            catch (Exception ex)
            {
                ex.ToString();
            }

            return RNThreadListAPI;
        }
        /// <summary>
        /// Exits the thread on the server with EntityType "Left" and deletes the thread locally
        /// only if the server reports IsSuccessful. Returns true only when both steps succeed.
        /// Every other path returns false and reports a message, preferring the server's
        /// ErrorMessage when it has text; offline, no API call is made.
        /// </summary>
        public async Task<bool> ExitFromThreadDleteFromLocalDB(int rnthreadid, int userid)
        {
            bool GetDeleteFromLocalDB = false;
            if (await Utils.CheckInternet())
            {
                DeleteThreadResponseModel ObjRNListFromThreadAPI = await ExitFromThreadApiCalling(rnthreadid, userid, "Left");

                if (ObjRNListFromThreadAPI.IsSuccessful == true)
                {
                    // If the server exit succeeded but this local delete fails, the method returns
                    // false while the thread is already exited on the server yet still stored
                    // locally.
                    if (await _getRNThreadForwardUsersListDBServices.DeleteRNThreadFromDB(rnthreadid))
                    {
                        GetDeleteFromLocalDB = true;
                        ShowViewModel<SeekOpinionsViewModel>();

                        // This initial text never reaches ReportError. It is replaced by the
                        // server's SuccessMessage when that has text, otherwise by the fixed
                        // deleted message, and success is reported through the same ReportError
                        // path as failures.
                        string corechangesMaskresponseMsg = "Successfully exit from thread";
                        if (ObjRNListFromThreadAPI.SuccessMessage != null && ObjRNListFromThreadAPI.SuccessMessage != "" && ObjRNListFromThreadAPI.SuccessMessage.Length > 0)
                        {
                            corechangesMaskresponseMsg = ObjRNListFromThreadAPI.SuccessMessage;
                        }
                        else
                        {
                            corechangesMaskresponseMsg = "Discussion Deleted Successfully...";
                        }
                        ReportError(corechangesMaskresponseMsg);
                    }
                    else
                    {
                        string deleteresponseFailMsg = "";
                        if (ObjRNListFromThreadAPI.ErrorMessage != null && ObjRNListFromThreadAPI.ErrorMessage != "" && ObjRNListFromThreadAPI.ErrorMessage.Length > 0)
                        {
                            deleteresponseFailMsg = ObjRNListFromThreadAPI.ErrorMessage;
                        }
                        else
                        {
                            deleteresponseFailMsg = "Discussion Deleting Failed, Please Try Again...";
                        }
                        GetDeleteFromLocalDB = false;
                        ReportError(deleteresponseFailMsg);
                    }
                }
                else
                {
                    string deleteresponseFailMsg = "";
                    if (ObjRNListFromThreadAPI.ErrorMessage != null && ObjRNListFromThreadAPI.ErrorMessage != "" && ObjRNListFromThreadAPI.ErrorMessage.Length > 0)
                    {
                        deleteresponseFailMsg = ObjRNListFromThreadAPI.ErrorMessage;
                    }
                    else
                    {
                        deleteresponseFailMsg = "Discussion Deleting Failed, Please Try Again...";
                    }
                    GetDeleteFromLocalDB = false;
                    ReportError(deleteresponseFailMsg);
                }
            }
            else
            {
                GetDeleteFromLocalDB = false;
                ReportError("Please Check Internet...");
            }
            return GetDeleteFromLocalDB;
        }
        /// <summary>
        /// Deletes the thread row locally without contacting the server, then navigates and reports
        /// the outcome; the return value is the local delete result.
        /// </summary>
        public async Task<bool> OfflineDataDelete(int rnthreadid)
        {
            bool GetDeleteFromLocalDB = false;

            if (await _getRNThreadForwardUsersListDBServices.DeleteRNThreadFromDB(rnthreadid))
            {
                GetDeleteFromLocalDB = true;
                ShowViewModel<SeekOpinionsViewModel>();

                string corechangesMaskresponseMsg = "Discussion Deleted Successfully...";

                ReportError(corechangesMaskresponseMsg);
            }
            else
            {
                GetDeleteFromLocalDB = false;
                string deleteresponseFailMsg = "Discussion Deleting Failed, Please Try Again...";
                ReportError(deleteresponseFailMsg);
            }

            return GetDeleteFromLocalDB;
        }
        /// <summary>
        /// Same flow as ExitFromThreadDleteFromLocalDB, but on success it keeps the thread row and
        /// updates it through RNThreadDBServices.UpdateRNThreadExitAfterArchiveDB, passing 1,
        /// instead of deleting it; the messages use archive wording.
        /// </summary>
        public async Task<bool> ExitFromThreadArchiveInLocalDB(int rnthreadid, int userid)
        {
            bool GetArchiveFromLocalDB = false;
            if (await Utils.CheckInternet())
            {
                DeleteThreadResponseModel ObjRNListFromThreadAPI = await ExitFromThreadApiCalling(rnthreadid, userid, "Left");
                if (ObjRNListFromThreadAPI.IsSuccessful == true)
                {
                    // Called statically on the concrete DB service class, not through the injected
                    // interface.
                    if (await CynoRex.Services.DataBase.DBServices.RNThreadDBServices.UpdateRNThreadExitAfterArchiveDB(rnthreadid, 1))
                    {
                        GetArchiveFromLocalDB = true;
                        ShowViewModel<SeekOpinionsViewModel>();

                        string corechangesMaskresponseMsg = "Successfully exit from thread";
                        if (ObjRNListFromThreadAPI.SuccessMessage != null && ObjRNListFromThreadAPI.SuccessMessage != "" && ObjRNListFromThreadAPI.SuccessMessage.Length > 0)
                        {
                            corechangesMaskresponseMsg = ObjRNListFromThreadAPI.SuccessMessage;
                        }
                        else
                        {
                            corechangesMaskresponseMsg = "Discussion Archived Successfully...";
                        }
                        ReportError(corechangesMaskresponseMsg);
                    }
                    else
                    {
                        string DiscussionArchiveFailMsg = "";
                        if (ObjRNListFromThreadAPI.ErrorMessage != null && ObjRNListFromThreadAPI.ErrorMessage != "" && ObjRNListFromThreadAPI.ErrorMessage.Length > 0)
                        {
                            DiscussionArchiveFailMsg = ObjRNListFromThreadAPI.ErrorMessage;
                        }
                        else
                        {
                            DiscussionArchiveFailMsg = "Discussion Archived Failed, Please Try Again...";
                        }
                        GetArchiveFromLocalDB = false;
                        ReportError(DiscussionArchiveFailMsg);
                    }
                }
                else
                {
                    string DiscussionArchiveFailMsg = "";
                    if (ObjRNListFromThreadAPI.ErrorMessage != null && ObjRNListFromThreadAPI.ErrorMessage != "" && ObjRNListFromThreadAPI.ErrorMessage.Length > 0)
                    {
                        DiscussionArchiveFailMsg = ObjRNListFromThreadAPI.ErrorMessage;
                    }
                    else
                    {
                        DiscussionArchiveFailMsg = "Discussion Archived Failed, Please Try Again...";
                    }
                    GetArchiveFromLocalDB = false;
                    ReportError(DiscussionArchiveFailMsg);
                }
            }
            else
            {
                GetArchiveFromLocalDB = false;
                ReportError("Please Check Internet...");
            }
            return GetArchiveFromLocalDB;
        }
        #endregion
        #region GoBackCommand
        /// <summary>
        /// Created on first access and cached, so bindings reuse one command instance.
        /// </summary>
        MvxCommand _goHomeCommand;
        public ICommand HomeCommand
        {
            get
            {
                _goHomeCommand = _goHomeCommand ?? new MvxCommand(HomeCommandClick);
                return _goHomeCommand;
            }
        }

        /// <summary>
        /// The static click event is raised before the shared thread fields are reset, so handlers
        /// invoked synchronously still see the current thread values. Then the thread, doctor,
        /// role, title and add-from fields are cleared before MainViewModel is shown.
        /// </summary>
        private void HomeCommandClick()
        {
            Close(this);
            Viewcall();
            ApiConstants.RN_ThreadID = 0;
            ApiConstants.RNDoctorID = 0;
            ApiConstants.ThreadID = 0;
            ApiConstants.RNRoleID = 0;
            ApiConstants.RNTitle = "";
            ApiConstants.AddMyconnections = "";
            ApiConstants.addfromEmergency = false;
            ApiConstants.AddExistingFromReportNow = "";
            ApiConstants.AddExistingFromToday = "";
            ShowViewModel<MainViewModel>();
        }
        #region Event
        public delegate void ClickEvent(object sender, EventArgs args);
        /// <summary>
        /// Static, so one subscriber list is shared by all instances and handlers stay attached
        /// until they unsubscribe.
        /// </summary>
        public static event ClickEvent ClickEventHandler;
        protected virtual void OnClickEvent()
        {
            ClickEventHandler?.Invoke(this, EventArgs.Empty);
        }
        public void Viewcall()
        {
            OnClickEvent();
        }
        #endregion
        #endregion
        /// <summary>
        /// Resolves IErrorReporter from the MvvmCross container on each call; the flows above send
        /// both failures and success notices through it.
        /// </summary>
        public void ReportError(string error)
        {
            MvvmCross.Platform.Mvx.Resolve<IErrorReporter>().ReportError(error);
        }
    }
}
