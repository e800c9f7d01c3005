/*
 * Lets the user choose a search radius and run a pharmacy search, sharing results through static
 * ApiConstants fields and the local database. On construction it loads the logged-in user. It then
 * either refreshes the kilometer master list from the API when online or reads the stored list,
 * and in both cases setKilometer picks the selected radius. Choosing a radius writes it to
 * ApiConstants.kmforSearchofPharmacy, which the search reads. GoSearchCommand clears the cached
 * pharmacy tables, saves the chosen place, queries the server, orders results with premium
 * pharmacies first, publishes the list and closes the screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;

#region Plugins
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Color;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Platform;
using CynoRex.ViewModels.Base;

// Geo location
using MvvmCross.Plugins.Location;
using System.Windows.Input;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.WebApi.WebApiInterfaces;
using CynoRex.Services.WebApi.WebApiServices;

//Http
using System.Net.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Plugin.Connectivity;
using CynoRex.Models;
using CynoRex.Models.WebApiModelAsync;
using PCLStorage;
using CynoRex.Services.DataBase.DBServices;

#endregion

namespace CynoRex.ViewModels
{
    public class RefineSearchViewModel : MvxViewModel
    {
        #region Properties

        private string _CurrentLocation;

        private MvxCommand _goSearch;
        private bool _SubmitEnable;

        private MvxCommand _CancelCommand;

        public IPharmacyDBServices _iPharmacyDBServices;
        public IPharmacyApiService _iPharmacyApiServices;
        private readonly IUserInfoDBServices _userinfooDBservices;

        private readonly IMvxLocationWatcher _watcher;

        private readonly ILastRefreshDBServices _lastrefreshDBServices;

        /// <summary>
        /// API and database services for the kilometer master list: the first fetches it, the
        /// second stores it.
        /// </summary>
        private readonly IJalriVikApiServices _jalriVikapiservices;
        private readonly IJalriVikDBServices _jalriVikdbservices;

        public string CurrentLocation
        {
            get { return _CurrentLocation; }
            set { _CurrentLocation = value; RaisePropertyChanged(() => CurrentLocation); }
        }

        /// <summary>
        /// Created once on first read and reused, so bindings always receive the same command
        /// instance.
        /// </summary>
        public ICommand GoSearchCommand
        {
            get
            {
                _goSearch = _goSearch ?? new MvxCommand(Gosearch);
                return _goSearch;
            }
        }

        /// <summary>
        /// Starts true in the constructor; Gosearch clears it and sets it again before the request
        /// starts, and the empty-result branch sets it true.
        /// </summary>
        public bool SubmitEnable
        {
            get { return _SubmitEnable; }
            set { _SubmitEnable = value; RaisePropertyChanged(() => SubmitEnable); }
        }

        /// <summary>
        /// Kilometer options offered for selection, reloaded from the database by setKilometer; it
        /// starts empty, so readers never see null before the first load.
        /// </summary>
        List<MasterDataModel> _KilometerMaster = new List<MasterDataModel>();
        public List<MasterDataModel> KilometerMaster { get { return _KilometerMaster; } set { _KilometerMaster = value; RaisePropertyChanged(() => KilometerMaster); } }

        MasterDataModel _KilometerMasterSelect = new MasterDataModel();
        public MasterDataModel KilometerMasterSelect
        {
            get
            {
                return _KilometerMasterSelect;
            }
            set
            {
                _KilometerMasterSelect = value;
                RaisePropertyChanged(() => KilometerMasterSelect);
                // Every selection also updates the shared search radius read by
                // GetPharmacydetailsfromAPI; the value is the option's titleforKm text, e.g. "10".
                ApiConstants.kmforSearchofPharmacy = _KilometerMasterSelect.titleforKm;

            }
        }

        public ICommand CancelCommand
        {
            get
            {
                _CancelCommand = _CancelCommand ?? new MvxCommand(cancelcommand);
                return _CancelCommand;
            }
        }



        /// <summary>
        /// Filled by GetLoginDetails in the constructor; later code reads element 0 as the current
        /// user, so it must hold at least one row before a search.
        /// </summary>
        List<userlogindetails> logindetails = new List<userlogindetails>();

        /// <summary>
        /// Result of the last kilometer master request; replaced by whatever the API returns.
        /// </summary>
        AllMastersModel kilometerMasterList = new AllMastersModel();
        /// <summary>
        /// Last server reply from the pharmacy search.
        /// </summary>
        public PharmacyModel ObjPharmacyListfromAPI = new PharmacyModel();

        List<ObjPharmacyDetailsList> PharmacydetailsList = new List<ObjPharmacyDetailsList>();
        List<ObjPharmacyDetailsList> PharmacydetailsList_Premium = new List<ObjPharmacyDetailsList>();
        List<ObjPharmacyDetailsList> PharmacydetailsList_Null = new List<ObjPharmacyDetailsList>();

        List<ObjPharmacyDetailsList> _PharmacydetailsList = new List<ObjPharmacyDetailsList>();
        List<ObjPharmacyDetailsList> PharmacydetailsList_Temp = new List<ObjPharmacyDetailsList>();

        #endregion

        #region Constructor
        public RefineSearchViewModel(IMvxLocationWatcher watcher, IPharmacyDBServices iPharmacyDBServices, IUserInfoDBServices userinfooDBservices, IPharmacyApiService iPharmacyApiServices, ILastRefreshDBServices lastrefreshDBServices
             , IJalriVikApiServices jalriVikapiservices, IJalriVikDBServices jalriVikdbservices)
        {

            SubmitEnable=true;

            _iPharmacyDBServices = iPharmacyDBServices;
            _iPharmacyApiServices = iPharmacyApiServices;
            _userinfooDBservices = userinfooDBservices;

            _lastrefreshDBServices = lastrefreshDBServices;

            _jalriVikapiservices = jalriVikapiservices;
            _jalriVikdbservices = jalriVikdbservices;
            GetLoginDetails();
            // Waits synchronously for the connectivity check, so the constructor can choose
            // between fetching online and reading the stored list.
            bool isconnected = Utils.CheckInternet().Result;

            if (isconnected == true)
            {
                // Not awaited, so the constructor returns before the list arrives; setKilometer
                // runs later, once the request has ended.
                GetKilometersMasterList();
            }
            else
            {
                // Offline: shows the stored kilometer list without contacting the server.
                setKilometer();
            }           

        }

        #endregion

        public void GetLoginDetails()
        {
            logindetails = _userinfooDBservices.GetUserLoginDetailsfromDB();
        }

        /// <summary>
        /// Runs fire-and-forget from the constructor: it posts the last refresh time, stores any
        /// returned kilometer rows with the newest refresh date, then calls setKilometer on every
        /// path, including after a failed request.
        /// </summary>
        public async void GetKilometersMasterList()
        {         
            string kilometerpath = ApiConstants.GetKilometersMaster;

            JObject jobj = new JObject();

            jobj.Add("kilometersID", 0);
            // Reads the stored refresh time for api id 165; a row for that id must exist, since
            // element 0 is taken directly.
            jobj.Add("RefreshDateTime", _lastrefreshDBServices.SelectWithApiID(165)[0].lastupdateddate);
            try
            {
                kilometerMasterList = await _jalriVikapiservices.GetAllMastersFromAPISignUPAsync(jobj, kilometerpath);
            }
            catch (Exception ex)
            {
                // The exception text is kept only in a local; the user sees a generic toast.
                string mssg = ex.Message.ToString();
                ToastMessage("Please Check Internet...");
            }

            // A failed request or a reply with no new rows leaves the stored list, which
            // setKilometer shows below.
            if (kilometerMasterList != null && kilometerMasterList.objKillometersMasterList != null && kilometerMasterList.objKillometersMasterList.Count > 0)
            {

                lastrefreshapi obj = new lastrefreshapi();
                // The new refresh date is saved under api id 165, the same row read above.
                obj.apiname = _lastrefreshDBServices.SelectWithApiID(165)[0].apiname;
                obj.id = _lastrefreshDBServices.SelectWithApiID(165)[0].id;
                // The refresh date of the first returned row becomes the stored last-refresh date.
                obj.lastupdateddate = kilometerMasterList.objKillometersMasterList[0].RefreshDateTime;

                // Awaited so the rows are saved before setKilometer below reads them back.
                await _jalriVikdbservices.InsertKilometerMasterListAsync(kilometerMasterList);
                _lastrefreshDBServices.UpdateLastRefresh(obj);

            }
            setKilometer();

        }

        /// <summary>
        /// Returns the index of the first entry whose titleforKm text equals ID as a string, or 0
        /// when none does. With titles "5", "10", "20": ID 10 gives 1, and ID 15 gives 0, so the
        /// first option is selected. The match is on text, so a title "010" would not match 10.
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

        public void setKilometer()
        {
            // Returns early if the stored list is empty, because index 0 is then out of range.
            KilometerMaster = JalriVikDBServices.getKilometerlistfromDB();
            if (KilometerMaster.Count == 0)
            {
                return;
            }
            // An empty shared radius defaults to "10"; it is converted to an int next, so it must
            // be numeric text.
            if (ApiConstants.SearchByKilometers == "" )
            {
                ApiConstants.SearchByKilometers = "10";
            }
            
            // Setting KilometerMasterSelect also copies the chosen title into
            // ApiConstants.kmforSearchofPharmacy through its setter.
            KilometerMasterSelect = KilometerMaster[GetPositionFromID(_KilometerMaster, Convert.ToInt32(ApiConstants.SearchByKilometers))];
            RaisePropertyChanged(() => KilometerMasterSelect);
        }
        /// <summary>
        /// Clears both cached pharmacy tables and stores the chosen Google place and locality for
        /// the current user before querying, so no rows from an earlier search remain.
        /// </summary>
        public void Gosearch()
        {
            SubmitEnable = false;

            ApiConstants._gbconnection.Execute("Delete from pharmacydetails");
            ApiConstants._gbconnection.Execute("Delete from pharmacyofferdetails");
            var sqlstring = "Update mypharmacylocation set GooglePlaceID=?, Locality=? where UserID=?";
            ApiConstants._gbconnection.Execute(sqlstring, ApiConstants.Google_PlaceIDforPharmacy, ApiConstants.Google_PlaceforPharmacy, logindetails[0].userid);
            // Sets the shared Addlocatin flag to "R" before searching; the search closes the screen.
            ApiConstants.Addlocatin = "R";

            SubmitEnable = true;
            // Started without awaiting; the screen closes later from inside that method.
            GetPharmacydetailsfromAPI();
        }


        /// <summary>
        /// Posts the search to the server and turns the reply into the ordered, filtered list
        /// shared through ApiConstants. If the reply has no pharmacy list, nothing is changed and
        /// the screen stays open.
        /// </summary>
        public async void GetPharmacydetailsfromAPI()
        {
            int kmforSearchofPharmacy = 0;
            JObject jobj = new JObject();

            // A radius of "Select" or empty is sent as 0 kilometers; any other text must parse as
            // an integer.
            if (ApiConstants.kmforSearchofPharmacy == "Select" || ApiConstants.kmforSearchofPharmacy == "")
            {
                kmforSearchofPharmacy = 0;
            }
            else
            {
                kmforSearchofPharmacy = Convert.ToInt32(ApiConstants.kmforSearchofPharmacy);
            }


            jobj.Add("UserID", logindetails[0].userid);
            jobj.Add("MedPrescriptionID", ApiConstants.MyMedicineId);
            jobj.Add("Kilometers", kmforSearchofPharmacy);
            // Local time in 24-hour form, e.g. 14:05:09.
            jobj.Add("CurrentTime", DateTime.Now.ToString("HH:mm:ss"));
            jobj.Add("GooglePlaceID", ApiConstants.Google_PlaceIDforPharmacy);

            string path = ApiConstants.SearchEmpanelledPharmacy;
            PharmacyModel obj = await PharmacyApiServices.GetPharmaciesListStaticAsync(jobj, path);

            ObjPharmacyListfromAPI = obj;

            if (ObjPharmacyListfromAPI.ObjPharmacyDetailsList != null)
            {
                PharmacydetailsList = ObjPharmacyListfromAPI.ObjPharmacyDetailsList.ToList();
                // Splits by exact match on "Premium"; every other value, null included, goes to
                // the second list.
                PharmacydetailsList_Premium = PharmacydetailsList.Where(x => x.SubscriptionTypeName == "Premium").ToList();
                PharmacydetailsList_Null = PharmacydetailsList.Where(x => x.SubscriptionTypeName != "Premium").ToList();

                if (PharmacydetailsList_Null.Count > 0)
                {
                    for (int i = 0; i < PharmacydetailsList_Null.Count;i++ )
                    {
                        PharmacydetailsList_Null[i].SubscriptionTypeName = "";
                        if (PharmacydetailsList_Null[i].SubscriptionTypeName != null && PharmacydetailsList_Null[i].SubscriptionTypeName != "" && PharmacydetailsList_Null[i].SubscriptionTypeName != "null")
                        {
                            PharmacydetailsList_Null[i].SubscriptionVisible = true;
                        }
                        else
                        {
                            PharmacydetailsList_Null[i].SubscriptionVisible = false;
                        }
                    }
                }

                PharmacydetailsList = new List<ObjPharmacyDetailsList>();

                for (int i = 0; i < PharmacydetailsList_Premium.Count; i++)
                {
                    if (PharmacydetailsList_Premium[i].SubscriptionTypeName != null && PharmacydetailsList_Premium[i].SubscriptionTypeName != "" && PharmacydetailsList_Premium[i].SubscriptionTypeName != "null")
                    {
                        PharmacydetailsList_Premium[i].SubscriptionVisible = true;
                    }
                    else
                    {
                        PharmacydetailsList_Premium[i].SubscriptionVisible = false;
                    }
                }

                // Each group is sorted by distance and premium entries come first: premium A at 5
                // km, other B at 1 km and premium C at 2 km give C, A, B.
                PharmacydetailsList_Premium = PharmacydetailsList_Premium.OrderBy(x => x.Kilometers).ToList();
                
                PharmacydetailsList.AddRange(PharmacydetailsList_Premium);
                

                PharmacydetailsList_Null = PharmacydetailsList_Null.OrderBy(x => x.Kilometers).ToList();
                PharmacydetailsList.AddRange(PharmacydetailsList_Null);

                if (PharmacydetailsList.Count > 0)
                {
                    // The radius the server reports on the first entry becomes the shared default,
                    // and setKilometer reselects the matching option, which also rewrites
                    // kmforSearchofPharmacy.
                    ApiConstants.SearchByKilometers = PharmacydetailsList[0].SearchByKilometers.ToString();
                    setKilometer();
                }


                // Drops pharmacies the user already requested; this runs after the radius update,
                // so a reply whose entries are all requested still changes the radius but leaves
                // an empty list.
                PharmacydetailsList = PharmacydetailsList.Where(x => x.IsUserPharmacyRequested == false).ToList();
                // Published for other screens even when empty.
                ApiConstants.PharmacydetailsListConstant = PharmacydetailsList;


                if (PharmacydetailsList.Count > 0)
                {
                    // The first remaining pharmacy's locality, a premium one when any exist,
                    // replaces the stored locality.
                    ApiConstants.Google_PlaceforPharmacy = PharmacydetailsList[0].Locality;
                    var sqlstring = "Update mypharmacylocation set GooglePlaceID=?, Locality=? where UserID=?";
                    ApiConstants._gbconnection.Execute(sqlstring, ApiConstants.Google_PlaceIDforPharmacy, ApiConstants.Google_PlaceforPharmacy, logindetails[0].userid);


                    Close(this);
                }
                else
                {
                    SubmitEnable = true;
                    ToastMessage("No Pharmacies with this Location Please, select search other pharmacies");
                    Close(this);
                }

                // Clears the shared spinner flag only when the reply contained a list.
                ApiConstants.checkbox_status_thread_Spinner = "";
            }
        }
        #region Common Methods
        public void ToastMessage(string error)
        {
            // Resolved from the Mvx container on each call and handed the message.
            IErrorReporter toastMessgae = Mvx.Resolve<IErrorReporter>();
            toastMessgae.ReportError(error);
        }

        /// <summary>
        /// Closes without searching; shared values already set by a radius selection stay changed.
        /// </summary>
        public void cancelcommand()
        {
            Close(this);
        }

        #endregion
    }
}
