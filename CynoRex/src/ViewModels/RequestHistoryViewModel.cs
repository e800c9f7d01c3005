/*
 * Backs a medicine request history screen: on construction it loads the stored login, then fills
 * GetPharmacyMedicineReqHis either from the pharmacy API (when online) or from the local database,
 * and toggles the help and video flags depending on whether any history exists. The user ID comes
 * from the first login row, and the refresh timestamp comes from the last-refresh row with ID 172.
 * Commands navigate home, back to prescriptions, to a pharmacy list or to a prescription view,
 * passing selections through static ApiConstants fields instead of navigation parameters. A
 * messenger subscription lets another part of the app trigger the same order flow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CynoRex.Models.WebApiModelAsync;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.WebApi.WebApiInterfaces;
using CynoRex.ViewModels.Base;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using Newtonsoft.Json.Linq;
using Plugin.Connectivity;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.DataBase.DBServices;
using System.Windows.Input;
using CynoRex.Messengers;
using CynoRex.ViewModels.Prescriptions;

namespace CynoRex.ViewModels
{
    public class RequestHistoryViewModel : MvxViewModel
    {
        readonly ILastRefreshDBServices _lastrefreshDBServices;
        readonly IMvxMessenger _messenger;
        /// <summary>
        /// Holds the messenger subscription; keeping the token in a field keeps the subscription
        /// referenced for as long as this view model lives.
        /// </summary>
        MvxSubscriptionToken _requestNowToken;
        public IPharmacyDBServices iPharmacyDBServices;
        public IPharmacyApiService iPharmacyApiService;

        readonly IUserInfoDBServices _userinfoDBservices;

        MvxCommand _goBackToHome;

        MvxCommand _goBackToBackCommand;

        #region Help text

        /// <summary>
        /// The fields in this region only store a value and raise a change notification so the
        /// bound view can show or hide help text, help panels and videos.
        /// </summary>
        private string _HelpTextActive;

        public string HelpTextActive
        {
            get
            {
                return _HelpTextActive;
            }

            set
            {
                _HelpTextActive = value;
                RaisePropertyChanged(() => HelpTextActive);

            }
        }

        private string _HelpTextArchive;

        public string HelpTextArchive
        {
            get
            {
                return _HelpTextArchive;
            }

            set
            {
                _HelpTextArchive = value;
                RaisePropertyChanged(() => HelpTextArchive);

            }
        }

        private bool _HelpMTVArchive;

        public bool helpTextViewArc
        {
            get
            {
                return _HelpMTVArchive;
            }

            set
            {
                _HelpMTVArchive = value;
                RaisePropertyChanged(() => helpTextViewArc);

            }
        }

        private bool _HelpMTVActive;
        public bool helpTextViewAct
        {
            get
            {
                return _HelpMTVActive;
            }

            set
            {
                _HelpMTVActive = value;
                RaisePropertyChanged(() => helpTextViewAct);

            }
        }

        private bool _HelpActive;

        public bool helpAct
        {
            get
            {
                return _HelpActive;
            }

            set
            {
                _HelpActive = value;
                RaisePropertyChanged(() => helpAct);

            }
        }

        private bool _HelpArchive;

        public bool helpArc
        {
            get
            {
                return _HelpArchive;
            }

            set
            {
                _HelpArchive = value;
                RaisePropertyChanged(() => helpArc);

            }
        }

        private bool _VideoActive;

        public bool VideoAct
        {
            get
            {
                return _VideoActive;
            }

            set
            {
                _VideoActive = value;
                RaisePropertyChanged(() => VideoAct);

            }
        }

        private bool _VideoArchive;

        public bool VideoArc
        {
            get
            {
                return _VideoArchive;
            }

            set
            {
                _VideoArchive = value;
                RaisePropertyChanged(() => VideoArc);

            }
        }
        #endregion

        List<userlogindetails> logindetails = new List<userlogindetails>();
        MvxCommand<localpharmmedreqhistory> _orderNowClickCommand;
        readonly IJalriVikDBServices _jalriVikdbservices;
        /// <summary>
        /// Evaluated once, in the field initializer before the constructor body runs, by blocking
        /// on the async check; later changes in connectivity are not picked up by
        /// GetRequestHistory.
        /// </summary>
        private bool InternetStatus = Utils.CheckInternet().Result;
        /// <summary>
        /// Screen key passed to GethelpcontentbyScreen; the first matching row's content becomes
        /// HelpTextActive when the history is empty.
        /// </summary>
        int Helpid = 6;

        public RequestHistoryViewModel(IJalriVikDBServices jalriVikdbservices, IUserInfoDBServices userinfoDBservices,

            IPharmacyApiService _IPharmacyApiService, IMvxMessenger messenger, IPharmacyDBServices _iPharmacyDBServices,
            ILastRefreshDBServices lastrefreshDBServices)
        {
            this._lastrefreshDBServices = lastrefreshDBServices;
            iPharmacyApiService = _IPharmacyApiService;
            iPharmacyDBServices = _iPharmacyDBServices;
            this._jalriVikdbservices = jalriVikdbservices;
            this._userinfoDBservices = userinfoDBservices;
            _messenger = messenger;
            // A RequestNowFromRHistoryMessenger message runs the same logic as tapping order now,
            // using the history item carried by the message.
            _requestNowToken = _messenger.Subscribe<RequestNowFromRHistoryMessenger>(message =>
            {
                OrderNowClickCommand.Execute(message.Mylocalpharmmedreqhistory);

            });



            // Order matters: GetRequestHistory reads logindetails[0], so the login rows must be
            // loaded first, and at least one row must exist or indexing throws.
            GetLoginDetails();
            GetRequestHistory();

        }

        public ICommand GoBackToHomeCommand
        {
            get
            {
                // Lazily creates the command once and reuses it on later gets; the other command
                // properties here follow the same pattern.
                _goBackToHome = _goBackToHome ?? new MvxCommand(GoToHome);
                return _goBackToHome;
            }
        }

        public void GoToHome()
        {
            ShowViewModel<MainViewModel>();
        }

        public ICommand GoBackToBackCommand
        {
            get
            {
                _goBackToBackCommand = _goBackToBackCommand ?? new MvxCommand(BackToMyScheduleCommand);
                return _goBackToBackCommand;
            }
        }
        public void BackToMyScheduleCommand()
        {
            ShowViewModel<MyPrescriptionsViewModel>();
        }

        public void GetLoginDetails()
        {
            logindetails = _userinfoDBservices.GetUserLoginDetailsfromDB();
        }

        public ICommand OrderNowClickCommand
        {

            get
            {
                // Prepares state for the pharmacy list and then navigates there. The item's
                // MedicinePrescriptionID is required, so a null item throws.
                _orderNowClickCommand = _orderNowClickCommand ?? new MvxCommand<localpharmmedreqhistory>(itemvalue =>
                 {
                     List<mypharmacylocation> mstmyPharmLocbyUserID = new List<mypharmacylocation>();
                     // Reads the user's saved pharmacy locations through the static
                     // JalriVikDBServices member, not the injected _jalriVikdbservices instance.
                     mstmyPharmLocbyUserID = JalriVikDBServices.getUsergeolistfromDB();

                     if (mstmyPharmLocbyUserID.Count > 0)
                     {
                         // Only the first saved location's place ID is used; with no saved
                         // locations the previous static value is left as it was.
                         ApiConstants.Google_PlaceIDforPharmacy = mstmyPharmLocbyUserID[0].GooglePlaceID;
                     }
                     // Empties both pharmacy tables before navigating, so the pharmacy list starts
                     // without rows left over from an earlier search.
                     ApiConstants._gbconnection.Execute("Delete from pharmacydetails");
                     ApiConstants._gbconnection.Execute("Delete from pharmacyofferdetails");

                     ApiConstants.MyMedicineId = itemvalue.MedicinePrescriptionID;

                     ApiConstants.FromRequestHistory = "Yes";
                     ShowViewModel<PharmacyListViewModel>();

                 }
                    );
                return _orderNowClickCommand;
            }


        }

        /// <summary>
        /// Runs as async void from the constructor, so the constructor returns before the data
        /// arrives and exceptions are not returned to the caller. Whichever branch runs, the list
        /// ends up read from the local database.
        /// </summary>
        public async void GetRequestHistory()
        {

        
            JObject obkect_uid = new JObject();
            obkect_uid.Add("UserID", logindetails[0].userid);
            obkect_uid.Add("LanguageType", "English");
            // Sends the last stored refresh time so the API can return only changes since then;
            // this requires a last-refresh row with ID 172.
            obkect_uid.Add("RefreshDatetime", _lastrefreshDBServices.SelectWithApiID(172)[0].lastupdateddate);

            var URl = CynoRex.PCLUtils.ApiConstants.GetMedicineRequestHistory;
            if (InternetStatus)
            {
                PharmacyMedicineReqHis objPharmacyMedicineReqHis = await iPharmacyApiService.GetMyReqHisPharmListFromApi(obkect_uid, URl);

                // A non-empty response is merged into the local table before reading back; an
                // empty response leaves the database and the refresh time unchanged.
                if (objPharmacyMedicineReqHis.ObjMedicineRequestList.Count > 0)
                {

                    await iPharmacyDBServices.InsertMyPharmReqHisListFromDB(objPharmacyMedicineReqHis);
                    GetPharmacyMedicineReqHis = await iPharmacyDBServices.getMypharmmedreqhistoryFromDB();

                    lastrefreshapi lastr = new lastrefreshapi();
                    lastr.apiname = _lastrefreshDBServices.SelectWithApiID(172)[0].apiname;
                    lastr.id = _lastrefreshDBServices.SelectWithApiID(172)[0].id;
                    // Stores the first returned entry's RefreshDateTime as the new watermark. For
                    // example, if three entries come back, only entry 0's timestamp is saved and
                    // sent on the next call.
                    lastr.lastupdateddate = objPharmacyMedicineReqHis.ObjMedicineRequestList[0].RefreshDateTime;
                    _lastrefreshDBServices.UpdateLastRefresh(lastr);

                    // With history present, the help-text view and video are hidden and the help
                    // panel is shown; with none, the help-text view and video are shown and the
                    // help text is loaded. The other two branches repeat this.
                    if (GetPharmacyMedicineReqHis.Count > 0)
                    {
                        helpTextViewAct = false;
                        helpAct = true;

                        VideoAct = false;

                    }
                    else
                    {
                        helpTextViewAct = true;
                        helpAct = false;
                        VideoAct = true;
                        // Takes the first help row for Helpid; if there is no such row, indexing
                        // throws.
                        HelpTextActive = _jalriVikdbservices.GethelpcontentbyScreen(Helpid)[0].Helpcontent.ToString();
                    }

                }
                else
                {
                    // Online but nothing new: the list is shown from what is already stored
                    // locally.
                    GetPharmacyMedicineReqHis = await iPharmacyDBServices.getMypharmmedreqhistoryFromDB();

                    if (GetPharmacyMedicineReqHis.Count > 0)
                    {
                        helpTextViewAct = false;
                        helpAct = true;

                        VideoAct = false;

                    }
                    else
                    {
                        helpTextViewAct = true;
                        helpAct = false;
                        VideoAct = true;
                        HelpTextActive = _jalriVikdbservices.GethelpcontentbyScreen(Helpid)[0].Helpcontent.ToString();

                    }
                }
            }
            else
            {
                // Offline: the list comes only from the local database.
                GetPharmacyMedicineReqHis = await iPharmacyDBServices.getMypharmmedreqhistoryFromDB();

                if (GetPharmacyMedicineReqHis.Count > 0)
                {
                    helpTextViewAct = false;
                    helpAct = true;

                    VideoAct = false;

                }
                else
                {
                    helpTextViewAct = true;
                    helpAct = false;
                    VideoAct = true;
                    HelpTextActive = _jalriVikdbservices.GethelpcontentbyScreen(Helpid)[0].Helpcontent.ToString();

                }
            }

        }
        List<localpharmmedreqhistory> _getPharmacyMedicineReqHis = new List<localpharmmedreqhistory>();
        public List<localpharmmedreqhistory> GetPharmacyMedicineReqHis
        {
            get { return _getPharmacyMedicineReqHis; }
            // The view is notified only when the whole list is replaced, since List<T> raises no
            // change events when items are added or removed.
            set { _getPharmacyMedicineReqHis = value; RaisePropertyChanged(() => GetPharmacyMedicineReqHis); }
        }

        MvxCommand<localpharmmedreqhistory> _getPharmacyMedicineReqHisSelect;
        public ICommand GetPharmacyMedicineReqHisSelect
        {
            get
            {
                _getPharmacyMedicineReqHisSelect = _getPharmacyMedicineReqHisSelect ?? new MvxCommand<localpharmmedreqhistory>(GetPharmacyMedReqHisClick);
                return _getPharmacyMedicineReqHisSelect;
            }
        }

        /// <summary>
        /// Marks the navigation as coming from request history and as active, records the selected
        /// prescription ID, then opens the prescription view; a null item throws before navigation.
        /// </summary>
        public void GetPharmacyMedReqHisClick(localpharmmedreqhistory item)
        {
            ApiConstants.FromRequestHistory = "Yes";
            ApiConstants.IsActive = "Yes";
            ApiConstants.MyMedicineId = item.MedicinePrescriptionID;
            ShowViewModel<ViewMyPrescriptionViewModel>();
        }

    }
}
