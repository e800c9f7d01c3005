/*
 * Shows the user's prescriptions that pharmacies have quoted on, loading them first from the local
 * database and then refreshing them from a web API. The constructor stores the injected services
 * and starts three async void calls without awaiting them: load the login details, load the cached
 * list, and fetch new data. The fetch sends the user id, the language and the stored last-refresh
 * time of the refresh row with ID 168. When rows come back, it saves them and the new refresh
 * time, then reloads the bound list from the database. Tapping an item passes that item's request
 * ID through a static field and navigates to the responded-pharmacies list.
 */
using System;
using System.Collections.Generic;
using CynoRex.Models.WebApiModelAsync;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.WebApi.WebApiInterfaces;
using CynoRex.ViewModels.Base;
using CynoRex.ViewModels.OrderMedicines;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Location;
using Newtonsoft.Json.Linq;

namespace CynoRex.ViewModels
{
    public class PharmacyResponsesListViewModel : MvxViewModel
    {   

        MvxCommand _goBackToHome;
        public System.Windows.Input.ICommand HomeButton
        {
            get
            {
                // The command is built on first read and then reused, so every binding gets the
                // same instance.
                _goBackToHome = _goBackToHome ?? new MvxCommand(() => GoToHome());
                return _goBackToHome;
            }
        }

        public void GoToHome()
        {
            ShowViewModel<MainViewModel>();
        }

        private List<prescriptionsforpharmacyquotes> _getMyprescriptionResponded = new List<prescriptionsforpharmacyquotes>();

        /// <summary>
        /// Replacing the whole list raises change notification so the bound view refreshes. Adding
        /// or removing items in place raises nothing.
        /// </summary>
        public List<prescriptionsforpharmacyquotes> MyRespondedPrescriptions
        {
            get
            {
                return _getMyprescriptionResponded;
            }

            set
            {
                _getMyprescriptionResponded = value;
                RaisePropertyChanged(() => MyRespondedPrescriptions);
            }
        }




        MvxCommand<prescriptionsforpharmacyquotes> _MyRespondedPrescriptionsitemclick;

        public System.Windows.Input.ICommand MyRespondedPrescriptionItemClick
        {
            get
            {
                _MyRespondedPrescriptionsitemclick = _MyRespondedPrescriptionsitemclick ?? new MvxCommand<prescriptionsforpharmacyquotes>(MyRespondedPrescriptionClick);
                return _MyRespondedPrescriptionsitemclick;
            }
        }

        public void MyRespondedPrescriptionClick(prescriptionsforpharmacyquotes Item)
        {
            // The request ID goes through a static field instead of a navigation parameter, so it
            // stays set until the next tap overwrites it.
            ApiConstants.PharmacyRespondID = Item.MedicineRequestID;
            ShowViewModel<RespondedPharmaciesListViewModel>();
        }

        readonly IUserInfoDBServices _userInfoDBServices;
        readonly ILastRefreshDBServices _lastrefreshDBServices;
        private IDoctorInfoApiServices _iDoctorInfoApiServices;
        public IUserDoctorDBServices _UserDoctorDbServices;
        readonly IJalriVikDBServices _jalriVikdbservices;
        readonly IDoctorInfoApiServices _DoctorInfoAPIservices;
        readonly IJalriVikApiServices _jalriVikapiservices;
        readonly IPharmacyApiService _hsPharmacyApiServices;
        readonly IPharmacyDBServices _hsPharmacyDBServices;
        /// <summary>
        /// This blocks on the connectivity task once, during construction. The fetch method checks
        /// connectivity again on its own.
        /// </summary>
        private bool InternetStatus = Utils.CheckInternet().Result;

       

        public PharmacyResponsesDetailsModel MyMedicinePrescriptionfromapi = new PharmacyResponsesDetailsModel();

        private List<userlogindetails> LoginDetailsFromDB = new List<userlogindetails>();

        public PharmacyResponsesListViewModel(IUserInfoDBServices userInfoDBServices, IPharmacyDBServices hsPharmacyDBServices, IPharmacyApiService hsPharmacyApiServices, IDoctorInfoApiServices DoctorInfoAPIservices, IJalriVikApiServices jalriVikapiservices, IJalriVikDBServices jalriVikdbservices, IDoctorInfoApiServices iDoctorInfoApiServices, ILastRefreshDBServices lastrefreshDBServices, IUserDoctorDBServices iuserDoctorDbServices)
        {

            _userInfoDBServices = userInfoDBServices;
            _DoctorInfoAPIservices = DoctorInfoAPIservices;
            _jalriVikapiservices = jalriVikapiservices;
            _iDoctorInfoApiServices = iDoctorInfoApiServices;
            _lastrefreshDBServices = lastrefreshDBServices;
            _UserDoctorDbServices = iuserDoctorDbServices;
            _jalriVikdbservices = jalriVikdbservices;
            _hsPharmacyApiServices = hsPharmacyApiServices;
            _hsPharmacyDBServices = hsPharmacyDBServices;
            // None of the three calls is awaited. Each runs until its first await and then the
            // constructor moves on, so their completions can interleave.
            GetLoginDetails();
            getMyRespondedprescriptionListFromDB();
            GetMyPrescriptionsForPharmacyQuotesAsync();

        }

        public async void GetLoginDetails()
        {
            LoginDetailsFromDB = await _userInfoDBServices.getLoginDetailsfromDB();
        }

        public async void GetMyPrescriptionsForPharmacyQuotesAsync()
        {
            JObject jsonObjectToSend = new JObject();
            // The body uses the first stored login row's user id, so it needs at least one row to
            // be loaded.
            jsonObjectToSend.Add("UserId", LoginDetailsFromDB[0].userid);
            jsonObjectToSend.Add("LanguageType", "English");
            // The refresh row is looked up by API ID 168 here and twice more below. It must exist,
            // or indexing [0] throws.
            jsonObjectToSend.Add("RefreshDateTime", _lastrefreshDBServices.SelectWithApiID(168)[0].lastupdateddate);
            string url = ApiConstants.GetPrescriptionsForPharmacyQuotesUrl;
            if (Utils.CheckInternet().Result)
            {
                MyMedicinePrescriptionfromapi = await _hsPharmacyApiServices.GetRespondedPharmaciesListFromApi(jsonObjectToSend, url);
                // Only a non-empty response changes anything. An empty list leaves both the stored
                // rows and the refresh time as they were.
                if (MyMedicinePrescriptionfromapi.ObjPresForPharmacyQuotesList.Count > 0)
                {
                    // The apiname and id are copied from the existing row so that
                    // UpdateLastRefresh targets that same row. The new time is taken from the
                    // first returned item only.
                    lastrefreshapi lastautoincremranceidbychannel = new lastrefreshapi();
                    lastautoincremranceidbychannel.apiname = _lastrefreshDBServices.SelectWithApiID(168)[0].apiname;
                    lastautoincremranceidbychannel.id = _lastrefreshDBServices.SelectWithApiID(168)[0].id;
                    lastautoincremranceidbychannel.lastupdateddate = MyMedicinePrescriptionfromapi.ObjPresForPharmacyQuotesList[0].RefreshDateTime;
                    // The refresh time is saved after the insert finishes; if the insert throws,
                    // the next fetch starts from the old time again.
                    await _hsPharmacyDBServices.InsertPrescriptionsForPharmacyQuotes(MyMedicinePrescriptionfromapi);
                    _lastrefreshDBServices.UpdateLastRefresh(lastautoincremranceidbychannel);
                    // Reloading from the database shows the stored set, not just the rows from
                    // this response.
                    getMyRespondedprescriptionListFromDB();
                }
            }
            else
            {
                // When offline, nothing is fetched and any list already loaded from the database
                // stays on screen.
                ReportError("Please Check Internet...");
            }

        }


        public async void getMyRespondedprescriptionListFromDB()
        {
          
            // The property setter already raises PropertyChanged, so the next line raises it a
            // second time.
            MyRespondedPrescriptions = await _hsPharmacyDBServices.getPrescriptionsForPharmacyQuotesFromDB();
            RaisePropertyChanged(() => MyRespondedPrescriptions);
        }




        public void ReportError(string error)
        {
            // The reporter is resolved from the MvvmCross container on every call.
            Mvx.Resolve<IErrorReporter>().ReportError(error);
        }



    }
}
