/*
 * Everything is loaded in the constructor, before the view binds. In offline-search mode the list
 * is the search result left in the static ApiConstants. Otherwise one blocking server fetch runs,
 * any returned rows are inserted into the local uploadprescription table, and that table is then
 * read back whole. The commands do not load data. They set ApiConstants flags that the next
 * construction of this or the search screen reads, then navigate. Because the data comes only from
 * the constructor, showing this view model again is how the list gets refreshed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.WebApi.WebApiInterfaces;
using MvvmCross.Platform;
using Newtonsoft.Json.Linq;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.Tables;

namespace CynoRex.ViewModels
{
    /// <summary>
    /// Lists uploaded prescriptions, either from a saved offline search result or by syncing from
    /// the server and then reading the local table.
    /// </summary>
    public class UploadPrescriptionListViewModel : MvxViewModel
    {
        #region Constructor
        private readonly IDoctorInfoApiServices _DoctorInfoAPIservices;
        private readonly ILastRefreshDBServices _lastrefreshDBServices;
        private readonly IUserDoctorDBServices _userDoctorDetailsDBServices;
        private readonly IUserInfoDBServices _userinfodbservices;
        /// <summary>
        /// The user-info service is used on every path. The API, refresh-table and doctor-details
        /// services are touched only when the offline-search flag is not "Yes".
        /// </summary>
        public UploadPrescriptionListViewModel(IDoctorInfoApiServices DoctorInfoAPIservices, IUserInfoDBServices userinfodbservices, IUserDoctorDBServices userDoctorDetailsDBServices, ILastRefreshDBServices lastrefreshDBServices)
        {
            _DoctorInfoAPIservices = DoctorInfoAPIservices;
            _lastrefreshDBServices = lastrefreshDBServices;
            _userDoctorDetailsDBServices = userDoctorDetailsDBServices;
            _userinfodbservices = userinfodbservices;
            // Login details must load before the API calls, which read logindetails[0].
            GetLoginDetails();
            // The comparison is exact, so any other value, including null or "No", takes the sync
            // path.
            if (ApiConstants.SearchOfflinePrescription == "Yes")
            {
                // An empty offline search result leaves the list empty instead of falling back to
                // the full table.
                if (ApiConstants.UploadPrescriptionOfflineSearchListFromLocalDB.Count > 0)
                {
                    // This assigns the backing field rather than the property, so no change
                    // notification is raised. The list object is the same one held in
                    // ApiConstants.
                    _getMyPrescriptionsfromDB = ApiConstants.UploadPrescriptionOfflineSearchListFromLocalDB;
                }
            }
            else
            {
                #region Get Upload Prescriptions list from API
                // A pending multi-prescription ID takes priority over the regular sync; it is
                // cleared only when that fetch returns rows.
                if (ApiConstants.SearchPrescription_MultipleUploadPrescriptionID != "")
                {
                    // The pending ID is sent as UploadPrescriptionIdNew. A null value also lands
                    // here, because null is not equal to "".
                    GetMyMultipulePrescription(ApiConstants.SearchPrescription_MultipleUploadPrescriptionID);
                }
                else
                {
                    // The regular sync passes the string "0" as UploadPrescriptionIdNew instead of
                    // a real ID.
                    GetMyPrescriptionList("0");
                }
               
                #endregion Get Upload Prescriptions list from API
                // Read after the synchronous API calls so newly inserted rows are included.
                _getMyPrescriptionsfromDB = _userDoctorDetailsDBServices.getUploadPrescriptionslistfromDB();
            }

        }
        /// <summary>
        /// This replaces the whole list. If the table is empty, the later logindetails[0] reads
        /// throw ArgumentOutOfRangeException, and the constructor does not catch it.
        /// </summary>
        public void GetLoginDetails()
        {
            logindetails = _userinfodbservices.GetUserLoginDetailsfromDB();
        }
        #endregion
        #region Go To CommandClick's
        private MvxCommand _goAddDoctorinPrescriptionCommand;
        public ICommand AddMyPrescriptionCommand
        {
            get
            {
                _goAddDoctorinPrescriptionCommand = _goAddDoctorinPrescriptionCommand ??
                     new MvxCommand(AddDoctorinPrescription);
                return _goAddDoctorinPrescriptionCommand;
            }
        }

        /// <summary>
        /// Navigation carries no parameters, and no ApiConstants flag is touched first.
        /// </summary>
        private void AddDoctorinPrescription()
        {
            ShowViewModel<Prescriptions.AddUploadPrescriptionViewModel>();
        }

        private MvxCommand _goGoSearchPrescriptionsCommand;
        public ICommand GoOnlineSearchPrescriptionsCommand
        {
            get
            {
                _goGoSearchPrescriptionsCommand = _goGoSearchPrescriptionsCommand ??
                     new MvxCommand(SearchPrescriptionsCommand);
                return _goGoSearchPrescriptionsCommand;
            }
        }

        private void SearchPrescriptionsCommand()
        {
            // Online search starts with the date filters reset.
            ApiConstants.SearchOfflinePrescription = "No";
            ApiConstants.PrescriptionSearch_FromDate = "";
            ApiConstants.PrescriptionSearch_ToDate = "";
            ShowViewModel<UploadPrescriptionSearchViewModel>();
        }
        private MvxCommand _goGoOfflineSearchPrescriptionsCommand;
        public ICommand GoOfflineSearchPrescriptionsCommand
        {
            get
            {
                _goGoOfflineSearchPrescriptionsCommand = _goGoOfflineSearchPrescriptionsCommand ??
                     new MvxCommand(SearchOfflinePrescriptionsCommand);
                return _goGoOfflineSearchPrescriptionsCommand;
            }
        }

        /// <summary>
        /// Unlike the online search, this path leaves PrescriptionSearch_FromDate and
        /// PrescriptionSearch_ToDate as they were.
        /// </summary>
        private void SearchOfflinePrescriptionsCommand()
        {
            ApiConstants.SearchOfflinePrescription = "Yes";
            ShowViewModel<UploadPrescriptionSearchViewModel>();
        }

        private MvxCommand _goGoSearchCancelCommand;
        public ICommand GoSearchClearListCommand
        {
            get
            {
                _goGoSearchCancelCommand = _goGoSearchCancelCommand ??
                     new MvxCommand(SearchClearListCommand);
                return _goGoSearchCancelCommand;
            }
        }

        private void SearchClearListCommand()
        {
            // Clearing the search re-opens this screen so the constructor reloads the full list.
            ApiConstants.SearchOfflinePrescription = "No";
            ShowViewModel<UploadPrescriptionListViewModel>();
        }
      
        private MvxCommand _goGohomeCommand;
        public ICommand GoHomeCommand
        {
            get
            {
                _goGohomeCommand = _goGohomeCommand ??
                     new MvxCommand(HomeCommand);
                return _goGohomeCommand;
            }
        }

        /// <summary>
        /// SearchOfflinePrescription is not reset here. If it is still "Yes", the next construction
        /// of this screen shows the saved offline result again.
        /// </summary>
        public void HomeCommand()
        {
            ShowViewModel<Base.MainViewModel>();
        }
        /// <summary>
        /// The field starts as an empty list, so the bound view never sees null, even when an empty
        /// offline search result skips assignment.
        /// </summary>
        private List<uploadprescription> _getMyPrescriptionsfromDB = new List<uploadprescription>();
        public List<uploadprescription> MyPrescriptionsfromDB
        {
            get { return _getMyPrescriptionsfromDB; }
            set
            {
                _getMyPrescriptionsfromDB = value;
                RaisePropertyChanged(() => MyPrescriptionsfromDB);
            }
        }
        /// <summary>
        /// This is a typed command, so the view passes the tapped row as the parameter.
        /// </summary>
        MvxCommand<Services.DataBase.Tables.uploadprescription> _MyPrescriptionsListClickCommand;
        public ICommand MyPrescriptionsListClickCommand
        {
            get
            {
                _MyPrescriptionsListClickCommand = _MyPrescriptionsListClickCommand ??
                new MvxCommand<Services.DataBase.Tables.uploadprescription>(MyPrescriptionsListClick);
                return _MyPrescriptionsListClickCommand;
            }
        }

        /// <summary>
        /// The ID is handed on twice: in the static ApiConstants.PrescriptionId and as the string
        /// parameter "PrescriptionId". A null item throws at the first line.
        /// </summary>
        private void MyPrescriptionsListClick(Services.DataBase.Tables.uploadprescription item)
        {
            ApiConstants.PrescriptionId = item.prescriptionid;

            var keyValuePairs = new Dictionary<string, string> { { "PrescriptionId", item.prescriptionid.ToString() } };
            ShowViewModel<UploadPrescriptionProfileViewModel>(keyValuePairs);
        }
        #endregion
        /// <summary>
        /// Field initializers run before the constructor body, so this list is non-null when
        /// GetLoginDetails is called, which then replaces it.
        /// </summary>
        private List<userlogindetails> logindetails = new List<userlogindetails>();

        /// <summary>
        /// Incremental sync: sends the last refresh time stored for API ID 140 and saves the
        /// server's new time only when rows come back.
        /// </summary>
        public void GetMyPrescriptionList(string UploadPrescriptionID)
        {
            #region Get My Prescriptions from API
            // Field order in the JObject follows Add order, so the body is UserID,
            // UploadPrescriptionIdNew, languagetype, then RefreshDateTime.
            var selectParams = new JObject();
            selectParams.Add("UserID", logindetails[0].userid);
            selectParams.Add("UploadPrescriptionIdNew", UploadPrescriptionID);
            selectParams.Add("languagetype", "English");
            // Throws if no refresh row exists for ID 140; the constructor does not catch it.
            selectParams.Add("RefreshDateTime", _lastrefreshDBServices.SelectWithApiID(140)[0].lastupdateddate);
            string completeURL = ApiConstants.GetMyPrescriptions;
            // Blocks on .Result inside the constructor, so the screen waits for the network call.
            var myPrescriptions = _DoctorInfoAPIservices.GetUserMyPrescriptionsListDetailsFromAPI(selectParams, completeURL).Result;
            // An empty result changes neither the local table nor refresh row 140. The next sync
            // therefore sends the same RefreshDateTime again.
            if (myPrescriptions.Count > 0)
            {
                _userDoctorDetailsDBServices.InsertUploadPrescriptions((myPrescriptions.ToList<uploadprescription>()));
                #region Update Last Refresh DateTime
                // A new record is built with the id and apiname copied from the stored row for
                // 140, so it differs from that row only in lastupdateddate.
                Services.DataBase.Tables.lastrefreshapi _lrefreshapi = new Services.DataBase.Tables.lastrefreshapi();
                _lrefreshapi.apiname = _lastrefreshDBServices.SelectWithApiID(140)[0].apiname;
                _lrefreshapi.id = _lastrefreshDBServices.SelectWithApiID(140)[0].id;
                // The refresh time is taken from the first returned row, so every row is assumed
                // to carry the same server time.
                _lrefreshapi.lastupdateddate = myPrescriptions[0].refreshdatetime;
                _lastrefreshDBServices.UpdateLastRefresh(_lrefreshapi);
                #endregion Update Last Refresh DateTime
            }
            #endregion Get My Prescriptions from API
        }
        public void GetMyMultipulePrescription(string UploadPrescriptionID)
        {
            var selectParams = new JObject();
            // This body uses the key "UserId", which differs in casing from "UserID" in
            // GetMyPrescriptionList.
            selectParams.Add("UserId", logindetails[0].userid);
            selectParams.Add("UploadPrescriptionIdNew", UploadPrescriptionID);
            selectParams.Add("languagetype", "English");
            // Uses refresh row 145, but the multi-prescription path never updates that row's time.
            selectParams.Add("RefreshDateTime", _lastrefreshDBServices.SelectWithApiID(145)[0].lastupdateddate);
            string completeURL = ApiConstants.GetMyMultipulePrescription;
            // This blocks on .Result in the same way as the regular sync. Any exception from the
            // call surfaces in the constructor.
            var myPrescriptions = _DoctorInfoAPIservices.GetMyMultipulePrescriptionListDetailsFromAPI(selectParams, completeURL).Result;
            if (myPrescriptions.Count > 0)
            {
                _userDoctorDetailsDBServices.InsertUploadPrescriptions((myPrescriptions.ToList<uploadprescription>()));
                // Once cleared, the next construction takes the regular "0" sync. If nothing came
                // back, the ID stays set and the next opening repeats this same fetch.
                ApiConstants.SearchPrescription_MultipleUploadPrescriptionID = "";
            }
        }



    }
}
