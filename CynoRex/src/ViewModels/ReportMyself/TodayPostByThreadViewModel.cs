/*
 * Fetches the posts of the current thread from the web API and saves them locally, deletes that
 * thread on the server and then locally, and navigates away from the thread. The thread is never
 * passed in: every call reads it from the static ApiConstants.ThreadID. A refresh record looked up
 * by api id 157 and that thread id supplies the refresh time or last post id sent to the API, as
 * well as the mrcode flag. GetTodayDataAPIToSaveDB chooses one of the two fetchers by its
 * CallingType, then hands the result to the post-list DB service. GoToHome resets the shared
 * static thread fields, raises the static ClickEventHandler and shows MainViewModel.
 */
using System;
using System.Net.Http;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Collections.Generic;
using CynoRex.Services.WebApi;
using CynoRex.Models.WebApiModelAsync;
using CynoRex.Services.DataBase.Tables;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using CynoRex.PCLUtils;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using CynoRex.ViewModels.Base;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.WebApi.WebApiInterfaces;

namespace CynoRex.ViewModels.ReportMyself
{
    public class TodayPostByThreadViewModel : MvxViewModel
    {

        #region Service Objects
        /// <summary>
        /// Serves both the post-list fetches and the thread delete request.
        /// </summary>
        public readonly ITodayThreadApiServices _todaypostthreadApiServices;
        private readonly ILastRefreshDBServices _lastrefreshDBServices;
        private readonly IPostLastRefreshDBServices _postlastrefreshDBServices;
        private readonly ITodayPostListDBServices _todayPostListDBServices;
        private readonly ITodayThreadDBServices _todaythreadDBServices;
        #endregion

        public TodayPostByThreadViewModel(ITodayThreadApiServices todaypostthreadApiServices, ILastRefreshDBServices lastrefreshDBServices, IPostLastRefreshDBServices postlastrefreshDBServices, ITodayPostListDBServices todayPostListDBServices, ITodayThreadDBServices todaythreadDBServices)
        {
            _todaypostthreadApiServices = todaypostthreadApiServices;
            _lastrefreshDBServices = lastrefreshDBServices;
            _postlastrefreshDBServices = postlastrefreshDBServices;
            _todayPostListDBServices = todayPostListDBServices;
            _todaythreadDBServices = todaythreadDBServices;
        }

        #region Methods

        #region [Command methods]
        private MvxCommand _GoToHomeCommand;
        public ICommand GoToHomeCommand
        {
            get
            {
                // The command is built on first access, so every later get returns the same
                // instance.
                _GoToHomeCommand = _GoToHomeCommand ?? new MvxCommand(GoToHome);
                return _GoToHomeCommand;
            }
        }

        
        /// <summary>
        /// Resets the static thread state so the next screen does not read this thread's ThreadID,
        /// role or title. The steps then run in order: close this view model, notify subscribed
        /// views, show MainViewModel.
        /// </summary>
        public void GoToHome()
        {
            ApiConstants.IsPostNewReply = false;
            ApiConstants.RN_ThreadID = 0;
            ApiConstants.RNDoctorID = 0;
            ApiConstants.ThreadID = 0;
            ApiConstants.RNRoleID = 0;
            ApiConstants.RNTitle = "";
            ApiConstants.AddMyconnections = "";
            ApiConstants.addfromEmergency = false;
            ApiConstants.AddExistingFromReportNow = "";
            ApiConstants.AddExistingFromToday = "";
            Close(this);
            Viewcall();
            ShowViewModel<MainViewModel>();
        
        }
      

        #endregion

        #region Calling APIs
        /// <summary>
        /// Get Today Post List from API and save it to DB
        /// @Params -> CallingType ("InitialPosts" or "LoadEarlier")
        /// @return -> Boolean
        /// </summary>
        public async Task<bool> GetTodayDataAPIToSaveDB(string CallingType)
        {
            // Stays false when there is no connection or when the save reports failure.
            bool rsult = false;
            if (await PCLUtils.Utils.CheckInternet())
            {
                TodayThreadPostDetailsListModel TodayThreadListAPIModel = new TodayThreadPostDetailsListModel();
                // Any CallingType other than the two known values makes no API call, but the empty
                // model created above is still passed to the save.
                if (CallingType == "InitialPosts")
                {
                    TodayThreadListAPIModel = await GetTodayInitalPostListFromAPI();
                }
                else if (CallingType == "LoadEarlier")
                {
                    TodayThreadListAPIModel = await GetTodayLoadEarlierPostListFromAPI();
                }
                // The fetchers return null only if the API service itself returned null; an
                // exception leaves them returning an empty model, which is saved.
                if (TodayThreadListAPIModel != null)
                {
                    if ((await _todayPostListDBServices.SaveTodayPostListToDB(TodayThreadListAPIModel, CallingType)) == true)
                    {
                        rsult = true;
                    }
                    else
                    {
                        rsult = false;
                    }
                }
            }
            return rsult;
        }

        /// <summary>
        /// Get Today Initial Post List from API
        /// @Params -> none
        /// @return -> CynoRex.Models.WebApiModelAsync.TodayThreadPostDetailsListModel
        /// </summary>
        public async Task<TodayThreadPostDetailsListModel> GetTodayInitalPostListFromAPI()
        {
            TodayThreadPostDetailsListModel TodayThreadListAPI = new TodayThreadPostDetailsListModel();
            // Any exception, including one from the lookups below, makes the method return the
            // empty model created above.
            try
            {
                string URI = PCLUtils.ApiConstants.GetTodayInitialThreadsPostList;

                // The request body is {"ThreadID": current thread, "RefreshDateTime": last
                // refresh}.
                JObject Jobj = new JObject();
                Jobj.Add("ThreadID", PCLUtils.ApiConstants.ThreadID);
                // Prefers the per-thread refresh time, so only posts after this thread's last
                // refresh are requested.
                List<postlastrefreshapi> PostTimeList = _postlastrefreshDBServices.SelectWithApiID(157, PCLUtils.ApiConstants.ThreadID);
                if (PostTimeList.Count() > 0)
                {
                    Jobj.Add("RefreshDateTime", PostTimeList[0].lastupdateddate);
                }
                else
                {
                    // Falls back to the general last-refresh row for the same api id. If that
                    // table is empty too, the indexing throws and the empty model is returned
                    // without calling the API.
                    Jobj.Add("RefreshDateTime", _lastrefreshDBServices.SelectWithApiID(157)[0].lastupdateddate);
                }
                TodayThreadListAPI = await _todaypostthreadApiServices.GetTodayThreadPostListDetailsFromAPIAsync(Jobj, URI);
            }
            catch (Exception Ex)
            {
                Ex.ToString();
            }
            return TodayThreadListAPI;
        }

        /// <summary>
        /// Get Today Load Earlier Post List from API
        /// @Params -> none
        /// @return -> CynoRex.Models.WebApiModelAsync.TodayThreadPostDetailsListModel
        /// </summary>
        public async Task<TodayThreadPostDetailsListModel> GetTodayLoadEarlierPostListFromAPI()
        {
            TodayThreadPostDetailsListModel TodayThreadListAPI = new TodayThreadPostDetailsListModel();
            try
            {
                // Reads the same per-thread refresh record as the initial fetch, but uses its last
                // post id rather than its time.
                List<postlastrefreshapi> PostTimeList = _postlastrefreshDBServices.SelectWithApiID(157, PCLUtils.ApiConstants.ThreadID);
                // Load-earlier requests use a different endpoint from the initial fetch.
                string URI = PCLUtils.ApiConstants.GetTodayThreadsPostList;

                JObject Jobj = new JObject();
                Jobj.Add("ThreadID", PCLUtils.ApiConstants.ThreadID);
                // With no refresh record, the body carries only ThreadID.
                if (PostTimeList.Count() > 0)
                {
                    Jobj.Add("LastPostID", PostTimeList[0].lastpostid);
                }
                TodayThreadListAPI = await _todaypostthreadApiServices.GetTodayThreadPostListDetailsFromAPIAsync(Jobj, URI);

            }
            catch (Exception Ex)
            {
                Ex.ToString();
            }
            return TodayThreadListAPI;
        }
        #endregion
        #region global variable
        public delegate void ClickEvent(object sender, EventArgs args);
        /// <summary>
        /// Being static, this event is shared by every instance, and sender is the instance that
        /// raised it.
        /// </summary>
        public static event ClickEvent ClickEventHandler;
        protected virtual void OnClickEvent()
        {
            // Raising the event does nothing when no view has subscribed.
            if (ClickEventHandler != null)
                ClickEventHandler(this, EventArgs.Empty);

        }
        #endregion

        #region Calling Events
        public void Viewcall()
        {
            OnClickEvent();
        }
        /// <summary>
        /// Returns true only when a refresh record exists for the current thread and its mrcode is
        /// true; every other case returns false.
        /// </summary>
        public bool RefreshCheckMrcode()
        {
            bool Finresult = false;

            var PostTimeList = _postlastrefreshDBServices.SelectWithApiID(157, PCLUtils.ApiConstants.ThreadID);
            if (PostTimeList.Count > 0)
            {
                if (PostTimeList[0].mrcode == true)
                {
                    Finresult = true;
                }
                else
                {
                    Finresult = false;
                }
            }
            else
            {
                Finresult = false;
            }
            return Finresult;
        }



        #endregion

        #region Delete Thread From API
        /// <summary>
        /// Delete Thread from API
        /// @Params -> none
        /// @return -> Boolean
        /// </summary>
        public async Task<bool> DeleteThreadAPICalling()
        {
            // Set to true only when both the server and the local delete succeed.
            bool Finalresult = false;
            DeleteThreadResponseModel DRM = new DeleteThreadResponseModel();
            // With no connection the method returns false and reports no message.
            if (await PCLUtils.Utils.CheckInternet())
            {
                string URI = PCLUtils.ApiConstants.DeleteThread;

                JObject Jobj = new JObject();
                Jobj.Add("ThreadID", PCLUtils.ApiConstants.ThreadID);
                // The local copy is touched only after the server reports success, so a server
                // failure leaves the local thread in place.
                DRM = await _todaypostthreadApiServices.DeleteThreadResponseModelAPIAsync(Jobj, URI);
                if (DRM.IsSuccessful == true)
                { 
                    // Removes the thread identified by ApiConstants.ThreadID from the local table.
                    if (await _todaythreadDBServices.DeleteTodayThreadFromDB(PCLUtils.ApiConstants.ThreadID, 0) == true)
                    {
                        Finalresult = true;
                        // Navigation happens before the success message is reported.
                        ShowViewModel<ReportMyself_todayViewModel>();
                        ReportError("Thread Deleted Successfully...");
                    }
                    else
                    {
                        Finalresult = false;
                        ReportError("Thread Deleting Failed, Please Try Again...");
                    }

                }
                else
                {
                    // A server-side failure reports the same retry message whether or not
                    // ErrorMessage is set.
                    Finalresult = false;
                    if (DRM.ErrorMessage != null && DRM.ErrorMessage != "")
                    {
                        ReportError("Thread Deleting Failed, Please Try Again...");
                    }
                    else
                    {
                        ReportError("Thread Deleting Failed, Please Try Again...");
                    }
                }

            }
            return Finalresult;
        }
        public void ReportError(string error)
        {
            // The error reporter is resolved from the MvvmCross container on each call.
            Mvx.Resolve<IErrorReporter>().ReportError(error);
        }
        #endregion
        #endregion
    }

}
