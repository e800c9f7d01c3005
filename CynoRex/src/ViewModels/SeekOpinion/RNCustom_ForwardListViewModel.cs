/*
 * Lists the users a thread was forwarded to, where the thread is the one in
 * ApiConstants.RN_ThreadID. The constructor starts GetRNThreadForwadUsersDataFromDB and exposes
 * its task as Loaded. That method first shows the locally stored rows, then, when online, fetches
 * the list from the web API. It replaces the stored rows for the thread with the reply and reloads
 * them into GetMyRNthreadsfromDB. The back command resets a broad set of compose and forward state
 * in ApiConstants before returning to MainViewModel. A static ClickDone event lets a subscriber be
 * signalled through CallForView.
 */
using PCLStorage;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Models;
using Newtonsoft.Json.Linq;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.WebApi.WebApiInterfaces;
using CynoRex.PCLUtils;
using MvvmCross.Core.ViewModels;
using CynoRex.ViewModels.Base;
using CynoRex.Models.WebApiModelAsync;

namespace CynoRex.ViewModels.SeekOpinion
{
    public class RNCustom_ForwardListViewModel : MvxViewModel
    {
        private readonly IJalriVikDBServices _jalriVikdbservices;
        private readonly IJalriVikApiServices _jalriVikapiservices;
        private readonly IUserInfoDBServices _userInfoDetailsDBservices;
        private readonly IRNThreadApiServices _getForwardUserListApiServices;
        private readonly IRNThreadDBServices _getRNThreadForwardUsersListDBServices;
        private readonly IUserDoctorDBServices _userDoctorDetailsDBServices;
        private readonly IUserInfoDBServices _userfamilylistservices;
        /// <summary>
        /// A public field, not a notifying property, so its reassignments raise no change event.
        /// Readers should take its value after awaiting Loaded.
        /// </summary>
        public List<forwardpostuserlist> GetMyRNthreadsfromDB = new List<forwardpostuserlist>();



        public RNCustom_ForwardListViewModel(IUserInfoDBServices userInfoDetailsDBservices, IJalriVikDBServices jalriVikdbservices, IJalriVikApiServices jalriVikapiservices, IUserDoctorDBServices userDoctordetailsDBservices, IUserInfoDBServices userfamilylistservices, IRNThreadApiServices getForwardUserListApiServices, IRNThreadDBServices getRNThreadForwardUsersListDBServices)
        {
            _userDoctorDetailsDBServices = userDoctordetailsDBservices;
            _userfamilylistservices = userfamilylistservices;
            _jalriVikdbservices = jalriVikdbservices;
            _getForwardUserListApiServices = getForwardUserListApiServices;
            _getRNThreadForwardUsersListDBServices = getRNThreadForwardUsersListDBServices;
            // The constructor returns at once and the list fills in later; the view awaits Loaded.
            Loaded = GetRNThreadForwadUsersDataFromDB(ApiConstants.RN_ThreadID);
        }

        /// <summary>
        /// True only when the API returned a non-empty list and it was inserted. False offline, on
        /// an empty or null reply, or when the delete reports failure.
        /// </summary>
        public Task<bool> Loaded { get; }
        #region Close BUTTON NAVIGATION
        MvxCommand _gobackCommand;

        public ICommand SeekopinionBackCommand
        {
            get
            {
                _gobackCommand = _gobackCommand ?? new MvxCommand(BackCommandClick);
                return _gobackCommand;
            }
        }

        /// <summary>
        /// Resets forward and new-thread state: the media path lists, the selected report and
        /// prescription ids, the thread ids and titles, and the add-from flags. The lists get new
        /// instances, so any other holder of the old lists keeps their contents.
        /// </summary>
        private void BackCommandClick()
        {
            ApiConstants.RNOthersTabselected = 0;
            ApiConstants.Global_AudioPathList = new List<String>();
            ApiConstants.Global_VideoPathList = new List<String>();
            ApiConstants.Global_PhotoPathList = new List<String>();
            ApiConstants.Global_SelectedFwdMyReportsList = new List<int>();
            ApiConstants.Global_SelectedFwdUPrescriptionList = new List<int>();
            ApiConstants.RN_NewThread_Message = "";
            ApiConstants.RN_NewThread_Title = "";
            ApiConstants.ThreadOwner = "";
            ApiConstants.Fwd_RNThreadID = 0;
            ApiConstants.Fwd_RNThreadTitle = "";
            ApiConstants.Fwd_RNPostid = 0;
            ApiConstants.Fwd_RNforwardStatus = "";
            ApiConstants.Nav_FwdMyReportsProfileList = "No";
            ApiConstants.Nav_FwdMyPrescriptionProfileList = "No";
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
            ShowViewModel<MainViewModel>();
        }
        #endregion

        #region GetRightApiAndSaveDB

        /// <summary>
        /// Example: 3 stored rows and an API reply with 5 leads to delete 3, insert 5, reload, and
        /// a true result. No stored rows and a reply with 2 leads to insert 2 and true. Stored rows
        /// and an empty reply list means the rows are deleted, nothing is inserted, and the result
        /// is false.
        /// </summary>
        public async Task<bool> GetRNThreadForwadUsersDataFromDB(int rnthreadid)
        {

            // Loads the local rows first, so the list has content even when offline or before the
            // API answers.
            await RNThreadFUsersListListRaiseProperty();
            bool returnRN = false;
            if (await Utils.CheckInternet())
            {
                ThreadForwardUsersListAsync ObjRNListFromThreadAPI = new ThreadForwardUsersListAsync();
                List<forwardpostuserlist> mylist = new List<forwardpostuserlist>();

                // The API reply is fetched before the stored rows are read for comparison.
                ObjRNListFromThreadAPI = await GetThreadForwardUsersDataFromAPI(rnthreadid);

                mylist = await _getRNThreadForwardUsersListDBServices.GetMyRNThreadForwardUsersListFromDB(rnthreadid);
                // A failed call (null list) keeps the stored rows; only a reply with a list replaces them.
                if (mylist.Count > 0 && ObjRNListFromThreadAPI.objThreadUserList != null)
                {
                    bool RNthreaddel = await _getRNThreadForwardUsersListDBServices.DeleteRNThreadForwardsByThreadIDAsync(rnthreadid);
                    // The null test runs before Count, so a null objThreadUserList is skipped.
                    if (RNthreaddel && ObjRNListFromThreadAPI.objThreadUserList != null && ObjRNListFromThreadAPI.objThreadUserList.Count > 0)
                    {

                        // The thumbnail folder is created or opened and passed to the insert
                        // together with the user rows.
                        IFolder directory1 = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("ThreadForwardUsersBytesImages");

                        await _getRNThreadForwardUsersListDBServices.InsertRNThreadForwardUsersforAsync(ObjRNListFromThreadAPI.objThreadUserList, directory1);

                        returnRN = true;

                        await RNThreadFUsersListListRaiseProperty();
                    }
                }
                else
                {
                    if (ObjRNListFromThreadAPI.objThreadUserList != null && ObjRNListFromThreadAPI.objThreadUserList.Count > 0)
                    {

                        IFolder directory1 = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("ThreadForwardUsersBytesImages");

                        await _getRNThreadForwardUsersListDBServices.InsertRNThreadForwardUsersforAsync(ObjRNListFromThreadAPI.objThreadUserList, directory1);

                        returnRN = true;

                        await RNThreadFUsersListListRaiseProperty();
                    }
                }


            }
            else
            {
                returnRN = false;
            }
            return returnRN;
        }
        /// <summary>
        /// Reads by ApiConstants.RN_ThreadID, not by a parameter. It matches the thread synced only
        /// while that static value equals the id passed to GetRNThreadForwadUsersDataFromDB, as it
        /// does from the constructor.
        /// </summary>
        public async Task<List<forwardpostuserlist>> RNThreadFUsersListListRaiseProperty()
        {
            // The field is reset to an empty list first, then replaced by the rows read from the
            // database.
            GetMyRNthreadsfromDB = new List<forwardpostuserlist>();
            List<forwardpostuserlist> mylist = await _getRNThreadForwardUsersListDBServices.GetMyRNThreadForwardUsersListFromDB(ApiConstants.RN_ThreadID);
            return GetMyRNthreadsfromDB = mylist;
        }

        #endregion
        #region getRNThreadForwardUserList
        
        /// <summary>
        /// Sends a JSON object {"ThreadID": rnthreadid} to the URL in
        /// ApiConstants.GetThreadForwardUserList. On an exception, the freshly constructed object
        /// is returned, and callers then test its user list for null.
        /// </summary>
        public async Task<ThreadForwardUsersListAsync> GetThreadForwardUsersDataFromAPI(int rnthreadid)
        {
            ThreadForwardUsersListAsync RNThreadListAPI = new ThreadForwardUsersListAsync();
            try
            {
                string url = ApiConstants.GetThreadForwardUserList;
                JObject JObjFwdRNThreadDetails = new JObject();
                JObjFwdRNThreadDetails.Add("ThreadID", rnthreadid);
                RNThreadListAPI = await _getForwardUserListApiServices.GetRNThreadForwardedUsersListAPIAsync(JObjFwdRNThreadDetails, url);
            }
            catch (Exception ex)
            {
                ex.ToString();
            }


            return RNThreadListAPI;

        }
        #endregion getRNThreadForwardUserList

        public delegate void ClickDoneEvent(object sender, EventArgs args);
        /// <summary>
        /// Static, so handlers attach across all instances, and the event holds references to them
        /// until they are removed.
        /// </summary>
        public static event ClickDoneEvent ClickDone;
        protected virtual void ClickDoneView()
        {
            // With no subscribers, raising does nothing.
            if (ClickDone != null)
                ClickDone(this, EventArgs.Empty);
        }
        public void CallForView()
        {
            ClickDoneView();
        }
      


    }
}
