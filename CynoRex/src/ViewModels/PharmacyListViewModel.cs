/*
 * Drives a pharmacy selection screen: it shows the pharmacies held in
 * ApiConstants.PharmacydetailsListConstant, lets the user tick them, picks a search radius, and
 * moves on to a pharmacy profile, the order summary or back out of the flow. Most state is kept in
 * static ApiConstants fields shared with other screens, so each command reads or resets those
 * fields before navigating. The constructor loads the list and subscribes to checkbox messages,
 * then reads stored coordinates and loads radius options, from the server when online and from the
 * local database otherwise. Checkbox clicks update IsChecked on the shared list, and
 * LocationNextCommand later collects the ticked IDs into ApiConstants.jaPharmacyIds and
 * SelectedPharmacyList.
 */
using System;
using System.Net.Http;
using MvvmCross.Core.ViewModels;
using System.Linq;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.WebApi.WebApiInterfaces;
using CynoRex.PCLUtils;
using System.Collections.Generic;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.Services.DataBase.Tables;
using Newtonsoft.Json.Linq;
using System.Windows.Input;
using CynoRex.Models.WebApiModelAsync;
using MvvmCross.Plugins.Messenger;
using CynoRex.Messengers;
using MvvmCross.Plugins.Location;
using MvvmCross.Platform;
using CynoRex.ViewModels.Base;
using CynoRex.ViewModels.OrderMedicines;

namespace CynoRex.ViewModels
{
    public class PharmacyListViewModel : MvxViewModel
    {

        /// <summary>
        /// Working pharmacy list. The checkbox command, forcheckboxIds and LocationNextCommand read
        /// and repoint this field directly, bypassing the property getter and setter.
        /// </summary>
        private List<ObjPharmacyDetailsList> _getMypharmacydetailsfromDB = new List<ObjPharmacyDetailsList>();
        public List<ObjPharmacyDetailsList> MypharmacydetailsfromDB
        {
            get
            {
                if (_getMypharmacydetailsfromDB != null)
                {
                    // Pre-selection runs once: when ApiConstants.pharmaID holds a positive ID, the
                    // first matching entry is ticked and pharmaID is reset to 0, so later entries
                    // with the same ID and later reads are left alone. For example, pharmaID 12
                    // with entries 4, 12, 12 ticks only the first 12. If nothing matches, pharmaID
                    // stays set and is tried again on the next read. A negative pharmaID changes
                    // nothing.
                    if (_getMypharmacydetailsfromDB.Count > 0 && ApiConstants.pharmaID != 0)
                    {
                        foreach (ObjPharmacyDetailsList obj in _getMypharmacydetailsfromDB)
                        {
                            if ((ApiConstants.pharmaID > 0 ) && (obj.PharmacyID == ApiConstants.pharmaID))
                            {
                                obj.IsChecked = true;
                                ApiConstants.pharmaID = 0;
                            }
                        }
                    }
                }
                return _getMypharmacydetailsfromDB;
            }
            // Replaces the list reference and notifies bindings. A null value is accepted, and the
            // getter then returns null.
            set { _getMypharmacydetailsfromDB = value; RaisePropertyChanged(() => MypharmacydetailsfromDB); }
        }

        public override void RaiseAllPropertiesChanged()
        {
            base.RaiseAllPropertiesChanged();
        }

        List<MasterDataModel> _KilometerMaster = new List<MasterDataModel>();
        public List<MasterDataModel> KilometerMaster
        {
            get { return _KilometerMaster; }
            set { _KilometerMaster = value; RaisePropertyChanged(() => KilometerMaster); }
        }

        MasterDataModel _KilometerMasterSelect = new MasterDataModel();
        public MasterDataModel KilometerMasterSelect
        {
            get { return _KilometerMasterSelect; }
            // The chosen radius is copied into ApiConstants.kmforSearchofPharmacy from titleforKm,
            // so the value assigned must not be null.
            set
            {
                _KilometerMasterSelect = value;
                RaisePropertyChanged(() => KilometerMasterSelect);
                ApiConstants.kmforSearchofPharmacy = _KilometerMasterSelect.titleforKm;
            }
        }

        #region DataSource

        List<ObjPharmacyDetailsList> _PharmacydetailsList = new List<ObjPharmacyDetailsList>();
        public List<ObjPharmacyDetailsList> PharmacydetailsList
        {
            get { return _PharmacydetailsList; }
            set { _PharmacydetailsList = value; RaisePropertyChanged(() => PharmacydetailsList); }
        }

        List<ObjPharmacyDetailsList> PharmacydetailsList_Premium = new List<ObjPharmacyDetailsList>();
        List<ObjPharmacyDetailsList> PharmacydetailsList_Null = new List<ObjPharmacyDetailsList>();
        #endregion

        #region MypharmacydetailsList
        private MvxCommand<ObjPharmacyDetailsList> _MypharmacydetailsList;
        public ICommand PharmacydetailsListClickCommand
        {
            get
            {
                _MypharmacydetailsList = _MypharmacydetailsList ?? new MvxCommand<ObjPharmacyDetailsList>(MypharmacydetailsListClick);
                return _MypharmacydetailsList;
            }
        }

        /// <summary>
        /// Opening a profile records the tapped ID and copies the matching entries of the global
        /// list into PharmacyProfileDetails. It stores the entry's index in PharmacyIDtempPosID,
        /// where FindIndex gives -1 if the ID is absent, then clears PharmaIschecked and navigates.
        /// item must not be null.
        /// </summary>
        public void MypharmacydetailsListClick(ObjPharmacyDetailsList item)
        {
            ApiConstants.FromPharmacyList = "Yes";
            ApiConstants.orderSummary = "";
            ApiConstants.PharmacyIDtemp = item.PharmacyID;
            List<ObjPharmacyDetailsList> getMypharmacydetailsfromDB = new List<ObjPharmacyDetailsList>();
            List<ObjPharmacyDetailsList> _getMypharmacydetailsfromDB = ApiConstants.PharmacydetailsListConstant;
            ApiConstants.PharmacyProfileDetails = _getMypharmacydetailsfromDB.Where(x => x.PharmacyID == ApiConstants.PharmacyIDtemp).ToList();
            ApiConstants.PharmacyIDtempPosID = (_getMypharmacydetailsfromDB).ToList().FindIndex(x => (x.PharmacyID == ApiConstants.PharmacyIDtemp));
            ApiConstants.PharmaIschecked = false;
            ShowViewModel<PharmacyProfileViewModel>();
        }
        #endregion

        /// <summary>
        /// Linear search comparing each option's titleforKm text with ID.ToString(). It returns the
        /// first match, or 0 when none matches. For example, titles "5", "10", "25": ID 25 gives 2,
        /// and ID 15 gives 0.
        /// </summary>
        public int GetPositionFromID(List<MasterDataModel> ObjList, int ID)
        {
            int position = 0;

            for (int i = 0; i < ObjList.Count; i++)
            {
                if (ObjList[i].titleforKm == ID.ToString())
                {
                    position = i;
                    return position;
                }
            }

            return position;
        }

        /// <summary>
        /// Re-reads the global list through the property setter, so bindings refresh and the
        /// getter's pre-selection applies on the next read.
        /// </summary>
        public void GetPharamacyList()
        {
            List<ObjPharmacyDetailsList> _getMypharmacydetailsfromDB = ApiConstants.PharmacydetailsListConstant;
            MypharmacydetailsfromDB = _getMypharmacydetailsfromDB;
            RaisePropertyChanged(() => MypharmacydetailsfromDB);
        }

        /// <summary>
        /// Picks the radius from the locally stored options. With no options the current selection
        /// is left unchanged. A blank SearchByKilometers is replaced by "10" and kept in
        /// ApiConstants. A non-numeric value makes Convert.ToInt32 throw. A null value converts to
        /// 0, which falls back to index 0 unless an option is titled "0".
        /// </summary>
        public void setKilometer()
        {
            KilometerMaster = JalriVikDBServices.getKilometerlistfromDB();
            if (KilometerMaster.Count == 0)
            {
                return;
            }

            if (ApiConstants.SearchByKilometers == "")
            {
                ApiConstants.SearchByKilometers = "10";
            }

            // The return above keeps index 0, used even when nothing matches, in range.
            KilometerMasterSelect = KilometerMaster[GetPositionFromID(_KilometerMaster, Convert.ToInt32(ApiConstants.SearchByKilometers))];
            RaisePropertyChanged(() => KilometerMasterSelect);
        }

        private MvxCommand _MedicinesCommand;
        public ICommand MedicinesCommand
        {
            get
            {
                // Created lazily on first read and reused on every later read.
                _MedicinesCommand = _MedicinesCommand ?? new MvxCommand(() => ShowViewModel<MedicineDigitalizeListViewModel>());
                return _MedicinesCommand;
            }
        }

        #region GoBackHome

        private MvxCommand _goBackToHome;
        public ICommand GoBackToHomeCommand
        {
            get
            {
                _goBackToHome = _goBackToHome ?? new MvxCommand(GoToHome);
                return _goBackToHome;
            }
        }
        //Defined for closing after call back 
        public static event ClickDoneEvent ClickDone;
        /// <summary>
        /// The static event is copied to a local before the null check, so a handler removed in
        /// between cannot lead to invoking null. Because the event is static, subscribers attached
        /// through any instance are notified, with this instance as sender.
        /// </summary>
        protected virtual void OnClickDone()
        {
            var handler = ClickDone;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
        //Defined for closing after call back
        public void ClosePageCalling()
        {
            OnClickDone();
        }
        public delegate void ClickDoneEvent(object sender, EventArgs args);


        /// <summary>
        /// Leaves the pharmacy flow for the home screen by resetting the shared ApiConstants state:
        /// selections, pharmacy IDs, offers, OTC temporaries and origin flags. The local list is
        /// cleared only when some entry is ticked.
        /// </summary>
        public void GoToHome()
        {
            ApiConstants.SelectedPharmacyList.Clear();
            ApiConstants.jaPharmacyIds.Clear();

            if (MypharmacydetailsfromDB.Any(c => c.IsChecked))
            {
                MypharmacydetailsfromDB.Clear();
            }

            ApiConstants.kmforSearchofPharmacy = "";
            ApiConstants.PharmaIschecked = false;
            ApiConstants.PharmacydetailsListConstant.Clear();
            ApiConstants.PharmacyRequestIDtemp = 0;
            ApiConstants.PharmacyIDtempPosID = 0;
            ApiConstants.PharmacyIDtemp = 0;
            ApiConstants.PhotoFullURLforPharmacyImage = "";
            ApiConstants.PharmacydetailsListConstant = new List<ObjPharmacyDetailsList>();
            ApiConstants.OnlineOfferDetailsList.Clear();
            ApiConstants.PharmacyofferdetailsId = 0;
            ApiConstants.PharmacyProfileDetails.ToList();
            ApiConstants.FromAlert = "";
            ApiConstants.isCallingFromPharmacyList = "";
            ApiConstants.isFromPharmacyList = "";
            ApiConstants.pharmaID = 0;
            ApiConstants.OfflineOfferDetailsList = new List<pharmacyofferdetails>();
            ApiConstants.FromPharmacyList = "";
            ApiConstants.AddOTCFrom = "";
            ApiConstants.IsWithPrescription = true;
            ApiConstants.IsPrescList = false;
            ApiConstants.Google_PlaceIDforPharmacy = "";
            ApiConstants.Temp_OTC = new List<medicineotctable>();
            ApiConstants.Temp_OTCDetails = new medicineotctable();
            // Order matters: this view model is closed first, then ClickDone lets subscribers
            // close their own pages, and only then is the main view model shown.
            Close(this);
            ClosePageCalling();
            ShowViewModel<MainViewModel>();
        }
        #endregion

        #region OperationsDocReport Events
        private bool _FetchDataVisible;
        public bool FetchDataVisible
        {
            get { return _FetchDataVisible; }
            set
            { _FetchDataVisible = value; RaisePropertyChanged(() => FetchDataVisible); }
        }

        private MvxCommand _goBackToBackCommand;
        public ICommand GoBackToBackCommand
        {
            get
            {
                _goBackToBackCommand = _goBackToBackCommand ?? new MvxCommand(BackToMyScheduleCommand);
                return _goBackToBackCommand;
            }
        }

        /// <summary>
        /// A smaller reset than GoToHome. It leaves OfflineOfferDetailsList, FromPharmacyList,
        /// AddOTCFrom, IsWithPrescription, IsPrescList, Google_PlaceIDforPharmacy and Temp_OTC
        /// untouched, and does not empty the old global list in place. It raises no ClickDone and
        /// only closes, without showing another view model.
        /// </summary>
        public void BackToMyScheduleCommand()
        {
                ApiConstants.SelectedPharmacyList.Clear();
                ApiConstants.jaPharmacyIds.Clear();
                if (MypharmacydetailsfromDB.Any(c => c.IsChecked))
                {
                    MypharmacydetailsfromDB.Clear();
                }

            ApiConstants.kmforSearchofPharmacy = "";
            ApiConstants.PharmaIschecked = false;
            ApiConstants.PharmacyRequestIDtemp = 0;
            ApiConstants.PharmacyIDtempPosID = 0;
            ApiConstants.PharmacyIDtemp = 0;
            ApiConstants.PhotoFullURLforPharmacyImage = "";
            ApiConstants.PharmacydetailsListConstant = new List<ObjPharmacyDetailsList>();
            ApiConstants.Temp_OTCDetails = new medicineotctable();
            ApiConstants.OnlineOfferDetailsList.Clear();
            ApiConstants.PharmacyofferdetailsId = 0;
                ApiConstants.PharmacyProfileDetails.ToList();
                ApiConstants.FromAlert = "";
                ApiConstants.isCallingFromPharmacyList = "";
                ApiConstants.isFromPharmacyList = "";
                ApiConstants.pharmaID = 0;
                Close(this);
        }

        #region Location
        private MvxCommand _LocationNext;
        public ICommand LocationNext
        {
            get
            {
                _LocationNext = _LocationNext ?? new MvxCommand(LocationNextCommand);
                return _LocationNext;
            }
        }
        #endregion

        #region Get GPS Location
        private double _latitude = new double();
        public double Latitude
        {
            get { return _latitude; }
            set
            {
                _latitude = value;
                RaisePropertyChanged(() => Latitude);
            }
        }

        private double _longitude = new double();
        public double Longitude
        {
            get { return _longitude; }
            set
            {
                _longitude = value;
                RaisePropertyChanged(() => Longitude);
            }
        }
        #endregion

        /// <summary>
        /// The error reporter is resolved from the MvvmCross container on every call rather than
        /// being held.
        /// </summary>
        public void ToastMessage(string error)
        {
            Mvx.Resolve<IErrorReporter>().ReportError(error);
        }


        #region Private Variables

        private List<pharmacyofferdetails> PharmacyOffersdetailsLists = new List<pharmacyofferdetails>();

        List<mypharmacylocation> objmypharmacylocationList = new List<mypharmacylocation>();

        private bool _OnceLoaded;
        public bool OnceLoaded
        {
            get { return _OnceLoaded; }
            set { _OnceLoaded = value; RaisePropertyChanged(() => OnceLoaded); }
        }


        #region Services

        public IPharmacyDBServices _iPharmacyDBServices;
        public IPharmacyApiService _iPharmacyApiServices;
        private readonly IUserInfoDBServices _userinfooDBservices;
        private readonly IMvxLocationWatcher _watcher;
        private readonly ILastRefreshDBServices _lastrefreshDBServices;
        private readonly IJalriVikApiServices _jalriVikapiservices;
        private readonly IJalriVikDBServices _jalriVikdbservices;
        #endregion


        #region List Models
        private List<userlogindetails> logindetails = new List<userlogindetails>();


        //Temporary for Kilometer displaying its not need of this Model
        AllMastersModel kilometerMasterList = new AllMastersModel();
        #endregion

        #endregion

        #region InitViewModel
        /// <summary>
        /// Drops any earlier checkbox subscription, ignoring errors from that step, and subscribes
        /// again, so repeated calls leave a single active handler.
        /// </summary>
        public void messengerMethods()
        {
            try
            {
                if (_tokenCheckbox != null)
                    _messengerCheckbox.Unsubscribe<PharmacyCheckboxMessenger>(_tokenCheckbox);

                _tokenCheckbox = null;
            }
            catch (Exception)
            {
            }

            // Each PharmacyCheckboxMessenger message is routed through CheckBoxClickCommand with
            // the pharmacy it carries. The returned token is kept in _tokenCheckbox, since an
            // MvvmCross subscription lasts only while its token is referenced.
            _tokenCheckbox = _messengerCheckbox.Subscribe<PharmacyCheckboxMessenger>((message) =>
            {
                CheckBoxClickCommand.Execute(message.ObjPharmacyDetailsList);

            });
        }

        MvxSubscriptionToken _tokenCheckbox;
        readonly IMvxMessenger _messengerCheckbox;

        public PharmacyListViewModel(IMvxMessenger messenger, IMvxLocationWatcher watcher, IPharmacyDBServices iPharmacyDBServices, IUserInfoDBServices userinfooDBservices,
            IPharmacyApiService iPharmacyApiServices, ILastRefreshDBServices lastrefreshDBServices,IJalriVikApiServices jalriVikapiservices, IJalriVikDBServices jalriVikdbservices)
        {
            // Set before anything else, so bindings see the screen as loaded from construction
            // onward.
            OnceLoaded = true;
            _iPharmacyDBServices = iPharmacyDBServices;
            _iPharmacyApiServices = iPharmacyApiServices;
            _userinfooDBservices = userinfooDBservices;
            _lastrefreshDBServices = lastrefreshDBServices;
            _jalriVikapiservices = jalriVikapiservices;
            _jalriVikdbservices = jalriVikdbservices;
            // The readonly field is still null here, so the injected messenger is always stored.
            if (_messengerCheckbox == null)
                _messengerCheckbox = messenger;
            // Runs before the coordinates and radius are loaded. It may already navigate to the
            // no-pharmacies screen, and it needs _messengerCheckbox set.
            GetLoginDetails();
            objmypharmacylocationList = JalriVikDBServices.getUsergeolistfromDB();
            if (objmypharmacylocationList.Count > 0)
            {
                // Only the first stored location row is used. Longitude is parsed whenever
                // Location and Latitude are non-empty, so a non-numeric Longitude makes
                // double.Parse throw.
                if (objmypharmacylocationList[0].Location != "" && objmypharmacylocationList[0].Latitude != "")
                {
                    ApiConstants.Latitude = double.Parse(objmypharmacylocationList[0].Latitude);
                    ApiConstants.Longitude = double.Parse(objmypharmacylocationList[0].Longitude);
                }
            }
            // .Result blocks the constructor until the connectivity check finishes.
            if (Utils.CheckInternet().Result)
            {
                // async void: the constructor returns before the server answers, and the radius
                // selection happens when setKilometer runs at the end of that method.
                GetKilometersMasterList();
            }
            else
            {
                setKilometer();
            }
        }


        /// <summary>
        /// Requests radius options changed since the refresh time stored in last-refresh record
        /// 165, saves any returned options, advances that record, and then selects a radius from
        /// the local database.
        /// </summary>
        public async void GetKilometersMasterList()
        {
            string url = ApiConstants.GetKilometersMaster;
            JObject SentValues = new JObject();
            SentValues.Add("kilometersID", 0);
            // Record 165 must exist, because indexing [0] here sits outside the try block.
            SentValues.Add("RefreshDateTime", (_lastrefreshDBServices.SelectWithApiID(165))[0].lastupdateddate);
            try
            {
                // A failed call is reported. kilometerMasterList keeps its previous value, which
                // starts as an empty model.
                kilometerMasterList = await _jalriVikapiservices.GetAllMastersFromAPISignUPAsync(SentValues, url);
            }
            catch (Exception ex)
            {
                string name = ex.Message.ToString();
                ToastMessage("Please Check Internet...");
            }
            // Nothing is saved unless the server returned at least one option; the stored options
            // are selected either way.
            if ((kilometerMasterList != null) && (kilometerMasterList.objKillometersMasterList != null) && (kilometerMasterList.objKillometersMasterList.Count > 0))
            {
                lastrefreshapi objrefreshapi = new lastrefreshapi();
                // The new refresh time is written to record 165, the one read above.
                objrefreshapi.apiname = (_lastrefreshDBServices.SelectWithApiID(165))[0].apiname;
                objrefreshapi.id = (_lastrefreshDBServices.SelectWithApiID(165))[0].id;
                // The new refresh time is taken from the first returned option.
                objrefreshapi.lastupdateddate = kilometerMasterList.objKillometersMasterList[0].RefreshDateTime;
                // Options are saved before the refresh time is updated, so a failed save leaves
                // the old time in place and the same options are requested again next time.
                await _jalriVikdbservices.InsertKilometerMasterListAsync(kilometerMasterList);
                _lastrefreshDBServices.UpdateLastRefresh(objrefreshapi);
            }
            setKilometer();
        }
        #endregion


        #region CheckboxClick
        private MvxCommand<ObjPharmacyDetailsList> _CheckBoxClickCommand;
        public ICommand CheckBoxClickCommand
        {
            get
            {
                _CheckBoxClickCommand = _CheckBoxClickCommand ?? new MvxCommand<ObjPharmacyDetailsList>((itemvalue) =>
                {
                    // The working field is repointed to the global list on each click, so
                    // forcheckboxIds and LocationNextCommand operate on that list.
                    _getMypharmacydetailsfromDB = ApiConstants.PharmacydetailsListConstant;

                    // Both branches differ only in the flag: IsChecked mirrors the clicked item's
                    // state, and PharmaID carries its ID into forcheckboxIds.
                    if (itemvalue.IsChecked)
                    {
                        IsChecked = true;
                        itemvalue.IsChecked = true;
                        PharmaID = itemvalue.PharmacyID;
                        forcheckboxIds(PharmaID);
                    }
                    else
                    {
                        IsChecked = false;
                        itemvalue.IsChecked = false;
                        PharmaID = itemvalue.PharmacyID;
                        forcheckboxIds(PharmaID);
                    }

                });
                return _CheckBoxClickCommand;
            }
        }
        /// <summary>
        /// Scratch state passed from the checkbox command to forcheckboxIds, which reads IsChecked
        /// rather than a parameter.
        /// </summary>
        int PharmaID;
        bool IsChecked;
        #endregion
        /// <summary>
        /// Loads the login rows and installs the global pharmacy list through the setter. The list
        /// decides between subscribing to checkbox messages and leaving for the no-pharmacies
        /// screen.
        /// </summary>
        public void GetLoginDetails()
        {
            logindetails = _userinfooDBservices.GetUserLoginDetailsfromDB();
            List<ObjPharmacyDetailsList> _getMypharmacydetailsfromDB = ApiConstants.PharmacydetailsListConstant;
            MypharmacydetailsfromDB = _getMypharmacydetailsfromDB;
            RaisePropertyChanged(() => MypharmacydetailsfromDB);

            // Checkbox messages are subscribed to only when there are pharmacies to show; with none found
            // yet, the no-pharmacies screen leads to the refined search.
            if (MypharmacydetailsfromDB.Count > 0)
            {
                messengerMethods();
            }
            else
            {
                ShowViewModel<NoempaneledPharmaciesViewModel>();
            }
        }

        /// <summary>
        /// Copies the IsChecked field onto every entry with the given ID, so duplicates stay in
        /// step. For example, ID 7 ticked with entries 7, 3, 7 leaves both 7s ticked. An ID that is
        /// not present changes nothing, but bindings are still notified.
        /// </summary>
        public void forcheckboxIds(int PharmacyID)
        {
            if (IsChecked == true)
            {
                for (int i = 0; i < _getMypharmacydetailsfromDB.Count; i++)
                {
                    if (_getMypharmacydetailsfromDB[i].PharmacyID == PharmacyID)
                    {
                        _getMypharmacydetailsfromDB[i].IsChecked = true;
                    }
                }
            }
            else if (IsChecked == false)
            {
                for (int i = 0; i < _getMypharmacydetailsfromDB.Count; i++)
                {
                    if (_getMypharmacydetailsfromDB[i].PharmacyID == PharmacyID)
                    {
                        _getMypharmacydetailsfromDB[i].IsChecked = false;
                    }
                }
            }
            // Bindings re-read through the getter, which may also apply a pending pharmaID
            // pre-selection.
            RaisePropertyChanged(() => MypharmacydetailsfromDB);
        }




        /// <summary>
        /// Gathers the ticked pharmacies into ApiConstants for the order summary. The shared
        /// selection lists are cleared first, so they are rebuilt from the current ticks on each
        /// call.
        /// </summary>
        public void LocationNextCommand()
        {

            ApiConstants.SelectedPharmacyList.Clear();
            ApiConstants.jaPharmacyIds.Clear();
            var GPSArray = new JArray();
            string res = "";
            if (_getMypharmacydetailsfromDB.Count > 0)
            {
                for (int i = 0; i < _getMypharmacydetailsfromDB.Count; i++)
                {
                    if (_getMypharmacydetailsfromDB[i].IsChecked == true)
                    {
                        res = "Isthere";
                        JObject SentValues = new JObject();
                        SentValues.Add("PharmacyID", _getMypharmacydetailsfromDB[i].PharmacyID);
                        GPSArray.Add(SentValues);

                        // SelectedPharmacyList skips IDs already present, while the JSON array
                        // does not. For example, ticked entries 3, 5, 3 give jaPharmacyIds [3, 5,
                        // 3] and SelectedPharmacyList [3, 5].
                        if (!ApiConstants.SelectedPharmacyList.Any(c => c.PharmacyID == _getMypharmacydetailsfromDB[i].PharmacyID))
                            ApiConstants.SelectedPharmacyList.Add(_getMypharmacydetailsfromDB[i]);
                    }
                }

            }

            // An empty res means no entry was ticked. The toast is shown, and the shared lists
            // stay cleared on return.
            if (res == "")
            {
                ToastMessage("Please select pharmacy");
                return;
            }

            List<addmedicineschedule> myreminderMedidata = new List<addmedicineschedule>();
            ApiConstants.isCallingFromPharmacyList = "Yes";
            ApiConstants.isFromPharmacyList = "Yes";
            ApiConstants.jaPharmacyIds = GPSArray;
            // Loads the schedule rows for ApiConstants.MyMedicineId, excluding those with Delete
            // or Inactive status.
            myreminderMedidata = UserDoctorDBServices.getmyrxregularrxsoswithMIdForPharmacy(ApiConstants.MyMedicineId).Where(x => x.StatusID != (int)StatusType.Delete).Where(x => x.StatusID != (int)StatusType.Inactive).ToList(); ;
            ApiConstants.Temp_OTCDetails = new medicineotctable();
            // The origin flags set above mark the order summary as reached from this list.
            ShowViewModel<OrderSummaryViewModel>();
        }
        #endregion

    }
}
