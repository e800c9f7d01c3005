/*
 * Shows one pharmacy's reply to a medicine order, or the details of a pharmacy that has not
 * replied yet, and lets the user step through the pharmacies, open offers and prescriptions,
 * reject the reply or go on to confirm it. Most input comes from static ApiConstants fields:
 * IsRespondedPharmacy picks the case, OrderRespondID or OrderRequestID picks the record, and
 * PharmacyRespondIDtemp indexes MyRespondedPharmaciesListConstant. FromDB reads the local database
 * and fills the bound properties through profilebinding, Awaitingprofilebinding or
 * Pharmaprofilebind. The constructor, the two order fetch methods and the next and previous
 * handlers all call it. The fetch methods call the web API, store the refresh date and the
 * returned rows locally, then rebind, while the navigation commands clear the shared offer and
 * navigation markers before leaving.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;

using System.Windows.Input;
using CynoRex.Services.DataBase.Tables;
using CynoRex.PCLUtils;
using CynoRex.ViewModels.Base;
using MvvmCross.Platform;
using CynoRex.Services.WebApi.WebApiInterfaces;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.WebApi.WebApiServices;
using Newtonsoft.Json.Linq;
using CynoRex.Models;
using CynoRex.ViewModels.Prescriptions;


namespace CynoRex.ViewModels.OrderMedicines
{
    /// <summary>
    /// State is split between instance fields, which feed the bindings, and static ApiConstants
    /// fields, which this class reads as input and writes as output for other screens, so the order
    /// in which those statics are set before FromDB runs decides what is shown.
    /// </summary>
    public class OrderRespondedDetailsViewModel : MvxViewModel
    {

        #region commands

        /// <summary>
        /// Backing list for OrderResponsePromosFromDB; FromDB fills it only in the responded case,
        /// and its count decides OffersLayout.
        /// </summary>
        private List<orderresponsepromoslist> _getOrderResponsePromoslist = new List<orderresponsepromoslist>();

        /// <summary>
        /// Backing list for PrescriptionDB, looked up by the prescription ID of the reply or by
        /// ApiConstants.MyMedicineId.
        /// </summary>
        private List<mymedicineprescription> _selectedPrescriptionfromDB=new List<mymedicineprescription>();

        private MvxCommand _goBackToHome;
        private MvxCommand _goBack;
        private MvxCommand _CloseCommand;
        private MvxCommand _PharmacyNameClickCommand;
        /// <summary>
        /// Stored rows for ApiConstants.OrderRespondID. profilebinding and both pharmacy fetches
        /// read element 0 when IsRespondedPharmacy is true, so those need FromDB to have found at
        /// least one row first.
        /// </summary>
        private List<orderrespondeddetails> OrderRespondedDetails = new List<orderrespondeddetails>();
        /// <summary>
        /// Pharmacy rows stored for ApiConstants.OrderRequestID; the pharmacy fetches read element
        /// 0 when IsRespondedPharmacy is false, so this must be filled by FromDB or
        /// Pharmaprofilebind before the pharmacy name is clicked.
        /// </summary>
        private List<awaitedpharmacydetailslist> awaitingpharmacyDetails = new List<awaitedpharmacydetailslist>();

        /// <summary>
        /// Evaluated once when the instance is built, blocking on the check's task through Result;
        /// the fetch methods run their own check at call time.
        /// </summary>
        bool InternetStatus = Utils.CheckInternet().Result;

        /// <summary>
        /// Overwritten by FromDB from the database, keyed by ApiConstants.PharmacyRespondID, and by
        /// the next and previous handlers with the shared ApiConstants list.
        /// </summary>
        List<respondedpharmacieslist> MyRespondedPharmaciesList = new List<respondedpharmacieslist>();

        /// <summary>
        /// The entry the next and previous handlers move to; its IsPharmacyResponded flag decides
        /// which ID is updated before rebinding.
        /// </summary>
        respondedpharmacieslist objpharmacydetails = new respondedpharmacieslist();

        /// <summary>
        /// Holds the last reply of either order fetch; each fetch replaces it and then hands it
        /// whole to the database insert.
        /// </summary>
        public Models.WebApiModelAsync.PharmacyResponsesDetailsModel MyRespondedPharmaciesListapi = new Models.WebApiModelAsync.PharmacyResponsesDetailsModel();
        /// <summary>
        /// Shared by the profile fetch and the offers fetch, so the second call replaces what the
        /// first returned.
        /// </summary>
        public Models.WebApiModelAsync.PharmacyModel PharmacyProfileFromAPI = new Models.WebApiModelAsync.PharmacyModel();


        public ICommand HomeCommand
        {

            get
            {

                // Created on first read and kept, so the view binds the same command instance on
                // every read; the other commands follow the same pattern.
                _goBackToHome = _goBackToHome ?? new MvxCommand(GoToHome);
                return _goBackToHome;

            }

        }

        /// <summary>
        /// Clears the shared offer selection and the offers marker, drops the "Compare" marker if
        /// set, then opens MainViewModel; unlike back and close it never returns to the compare
        /// screen.
        /// </summary>
        public void GoToHome()
        {
            if (ApiConstants.ResponseNavigationFrom == "Compare")
            {
                ApiConstants.ResponseNavigationFrom = "";
            }
            // ResponOfferDetails must be non-null here, as Clear is called on it without a check;
            // OfferClick is what assigns it a fresh list.
            ApiConstants.ResponOfferDetails.Clear();
            ApiConstants.OffersNavFrom = "";
            this.ShowViewModel<MainViewModel>();
        }



        // Back Arrow Button WITH  Navigation

        public ICommand BackCommand
        {

            get
            {

                _goBack = _goBack ?? new MvxCommand(GoToBack);
                return _goBack;

            }

        }

        /// <summary>
        /// Chooses the way back from ResponseNavigationFrom: "Compare" shows
        /// ComparePharmacyViewModel as a new screen, anything else closes this one. The marker is
        /// emptied on both paths so a later visit starts without it.
        /// </summary>
        public void GoToBack()
        {
            ApiConstants.ResponOfferDetails.Clear();
            ApiConstants.OffersNavFrom = "";
            if (ApiConstants.ResponseNavigationFrom == "Compare")
            {
                ApiConstants.ResponseNavigationFrom = "";
                this.ShowViewModel<ComparePharmacyViewModel>();
            }
            else
            {
                ApiConstants.ResponseNavigationFrom = "";
                // This passes an argument, so overload resolution picks MvxViewModel's
                // Close(IMvxViewModel), not the parameterless Close declared below; the same holds
                // in that method.
                this.Close(this);
            }
        }

        //close button Click
        // COMMAND FOR GOING BACK TO PHARMACY LIST

        public ICommand CloseCommand
        {

            get
            {

                _CloseCommand = _CloseCommand ?? new MvxCommand(Close);
                return _CloseCommand;

            }

        }

        /// <summary>
        /// Same steps as GoToBack: clear the offer state, then either show the compare screen or
        /// close, with ResponseNavigationFrom emptied in both cases.
        /// </summary>
        public void Close()
        {
            ApiConstants.ResponOfferDetails.Clear();
            ApiConstants.OffersNavFrom = "";


            if (ApiConstants.ResponseNavigationFrom == "Compare")
            {
                ApiConstants.ResponseNavigationFrom = "";
                this.ShowViewModel<ComparePharmacyViewModel>();
            }
            else
            {
                ApiConstants.ResponseNavigationFrom = "";
                this.Close(this);
            }
        }

        // pharmacy name click


        public ICommand PharmacyNameClickCommand
        {

            get
            {

                _PharmacyNameClickCommand = _PharmacyNameClickCommand ?? new MvxCommand(PharmacyNameClick);
                return _PharmacyNameClickCommand;

            }

        }

        /// <summary>
        /// Receive the results of the two fetches in PharmacyNameClick.
        /// </summary>
        private bool varP_ = false;
        private bool varO_ = false;

        /// <summary>
        /// Runs the profile fetch and then the offers fetch, one after the other, and opens the
        /// popup whatever either returns. Both fetches read element 0 of OrderRespondedDetails or
        /// awaitingpharmacyDetails, so the matching list must already hold a row. Because the
        /// method is async void, its caller gets no task to await or catch from.
        /// </summary>
        public async void PharmacyNameClick()
        {
            varP_ = await GetPharmacyProfileDetailsList();
            varO_ = await GetPharmacyPromoOffersForPharmacy();

            // Reached only after both awaits finish, so the rows they store locally and
            // ApiConstants.pharmaID are written before the popup is created.
            this.ShowViewModel<PopupPharmacyDetailsViewModel>();
        }
        #endregion

        #region Properties 


        private string _PharmacyName;
        /// <summary>
        /// Every setter in this region raises PropertyChanged even when the new value equals the
        /// old one.
        /// </summary>
        public string PharmacyName
        {
            get { return _PharmacyName; }
            set { _PharmacyName = value; RaisePropertyChanged(() => PharmacyName); }
        }


        /// <summary>
        /// For a reply this is "Locality,KilometersKm", for an awaiting pharmacy the suffix is
        /// "Kms", and from the shared list it is the locality alone.
        /// </summary>
        private string _Location;
        public string Location
        {
            get { return _Location; }
            set { _Location = value; RaisePropertyChanged(() => Location); }
        }
        /// <summary>
        /// Filled from the reply's delivery address, or in the awaiting case from the stored
        /// delivery target of OrderRequestID; an empty or null value there hides Deliveryview.
        /// </summary>
        private string _DeliveryTo;
        public string DeliveryTo
        {
            get { return _DeliveryTo; }
            set { _DeliveryTo = value; RaisePropertyChanged(() => DeliveryTo); }
        }

        private string _PharmacyTimings;
        public string PharmacyTimings
        {
            get { return _PharmacyTimings; }
            set { _PharmacyTimings = value; RaisePropertyChanged(() => PharmacyTimings); }
        }
        private string _ImageUrl;
        public string ImageUrl
        {
            get { return _ImageUrl; }
            set { _ImageUrl = value; RaisePropertyChanged(() => ImageUrl); }
        }
        /// <summary>
        /// TotalPrice, GrandTotal, Discount, AdditionalDiscount, YouSaved and the charge fields
        /// below hold display text with a rupee sign in front, not numbers.
        /// </summary>
        private string _TotalPrice;
        public string TotalPrice
        {
            get { return _TotalPrice; }
            set { _TotalPrice = value; RaisePropertyChanged(() => TotalPrice); }
        }
        private string _GrandTotal;
        public string GrandTotal
        {
            get { return _GrandTotal; }
            set { _GrandTotal = value; RaisePropertyChanged(() => GrandTotal); }
        }
        private string _YouSaved;
        public string YouSaved
        {
            get { return _YouSaved; }
            set { _YouSaved = value; RaisePropertyChanged(() => YouSaved); }
        }
        private string _Discount;
        public string Discount
        {
            get { return _Discount; }
            set { _Discount = value; RaisePropertyChanged(() => Discount); }
        }
        private string _AdditionalDiscount;
        public string AdditionalDiscount
        {
            get { return _AdditionalDiscount; }
            set { _AdditionalDiscount = value; RaisePropertyChanged(() => AdditionalDiscount); }
        }
        private string _DeliveryWithIn;
        public string DeliveryWithIn
        {
            get { return _DeliveryWithIn; }
            set { _DeliveryWithIn = value; RaisePropertyChanged(() => DeliveryWithIn); }
        }
        private string _Remarks;
        public string Remarks
        {
            get { return _Remarks; }
            set { _Remarks = value; RaisePropertyChanged(() => Remarks); }
        }

        /// <summary>
        /// Visibility of the remarks block; profilebinding sets it true only when Remarks is
        /// neither null nor empty.
        /// </summary>
        private bool _OrderDetailsRemarks;
        public bool OrderDetailsRemarks
        {
            get { return _OrderDetailsRemarks; }
            set { _OrderDetailsRemarks = value; RaisePropertyChanged(() => OrderDetailsRemarks); }

        }

        private string _Address;
        public string Address
        {
            get { return _Address; }
            set { _Address = value; RaisePropertyChanged(() => Address); }
        }

        private string _ConfirmOrderRemarks;
        public string ConfirmOrderRemarks
        {
            get { return _ConfirmOrderRemarks; }
            set { _ConfirmOrderRemarks = value; RaisePropertyChanged(() => ConfirmOrderRemarks); }
        }

        /// <summary>
        /// NextView and PrevView are recomputed at the end of each FromDB from the shared list's
        /// count and PharmacyRespondIDtemp.
        /// </summary>
        private bool _NextView;
        public bool NextView
        {
            get { return _NextView; }
            set { _NextView = value; RaisePropertyChanged(() => NextView); }
        }

        private bool _PrevView;
        public bool PrevView
        {
            get { return _PrevView; }
            set { _PrevView = value; RaisePropertyChanged(() => PrevView); }
        }

        /// <summary>
        /// Starts false in the constructor; FromDB sets it true when a prescription row is found
        /// and does not set it back itself.
        /// </summary>
        private bool _presView;
        public bool presView
        {
            get { return _presView; }
            set { _presView = value; RaisePropertyChanged(() => presView); }
        }

        /// <summary>
        /// Starts true in the constructor; FromDB only ever hides it, in the awaiting case when
        /// DeliveryTo is empty or null.
        /// </summary>
        private bool _Deliveryview;
        public bool Deliveryview
        {
            get { return _Deliveryview; }
            set { _Deliveryview = value; RaisePropertyChanged(() => Deliveryview); }
        }

        private bool _othersview;

        public bool othersview
        {
            get { return _othersview; }
            set { _othersview = value; RaisePropertyChanged(() => othersview); }
        }


        /// <summary>
        /// Hidden by both awaiting bindings, since those carry no price breakdown to show.
        /// </summary>
        private bool _PriceDetails;
        public bool PriceDetails
        {
            get { return _PriceDetails; }
            set { _PriceDetails = value; RaisePropertyChanged(() => PriceDetails); }
        }

        /// <summary>
        /// SIView and Sinstructions govern the special instructions block: the shared-list path
        /// hides Sinstructions, while the stored awaiting path shows it only for real text.
        /// </summary>
        private bool _SIView;
        public bool SIView
        {
            get { return _SIView; }
            set { _SIView = value; RaisePropertyChanged(() => SIView); }
        }

        private bool _rejectView;
        public bool rejectView
        {
            get { return _rejectView; }
            set { _rejectView = value; RaisePropertyChanged(() => rejectView); }
        }

        private bool _Sinstructions;
        public bool Sinstructions
        {
            get { return _Sinstructions; }
            set { _Sinstructions = value; RaisePropertyChanged(() => Sinstructions); }
        }

        private bool _acceptView;
        public bool acceptView
        {
            get { return _acceptView; }
            set { _acceptView = value; RaisePropertyChanged(() => acceptView); }
        }

        /// <summary>
        /// True only when at least one promo row is stored for the current OrderRespondID; the
        /// awaiting bindings always clear it.
        /// </summary>
        private bool _OffersLayout;
        public bool OffersLayout
        {
            get { return _OffersLayout; }
            set { _OffersLayout = value; RaisePropertyChanged(() => OffersLayout); }

        }

        private string _AboutUs;
        public string AboutUs
        {
            get { return _AboutUs; }
            set { _AboutUs = value; RaisePropertyChanged(() => AboutUs); }
        }
        private string _SpecialInstructions;
        public string SpecialInstructions
        {
            get { return _SpecialInstructions; }
            set { _SpecialInstructions = value; RaisePropertyChanged(() => SpecialInstructions); }
        }
        private string _GSTAmount;
        public string GSTAmount
        {
            get { return _GSTAmount; }
            set { _GSTAmount = value; RaisePropertyChanged(() => GSTAmount); }

        }
        private string _PromoDiscountPrice;
        public string PromoDiscountPrice
        {
            get { return _PromoDiscountPrice; }
            set { _PromoDiscountPrice = value; RaisePropertyChanged(() => PromoDiscountPrice); }

        }
        /// <summary>
        /// Either the stored text, kept unchanged including its percent sign, or "0 %" when the
        /// stored value has no content.
        /// </summary>
        private string _GstPercentValue;
        public string GstPercentValue
        {
            get { return _GstPercentValue; }
            set { _GstPercentValue = value; RaisePropertyChanged(() => GstPercentValue); }

        }
        private string _DeliveryCharges;
        public string DeliveryCharges
        {
            get { return _DeliveryCharges; }
            set { _DeliveryCharges = value; RaisePropertyChanged(() => DeliveryCharges); }
        }
        /// <summary>
        /// The quote's prescribed and over-the-counter medicines with their prices, as the
        /// confirmation lists them; each is ticked until the user unticks its checkbox.
        /// </summary>
        private List<ConfirmOrderMedicines> _PrescribedMedicines = new List<ConfirmOrderMedicines>();
        /// <summary>
        /// Replaced wholesale on each rebind; Accept copies it into
        /// ApiConstants.ConfirmedMedicinesList, so the checkbox state at that moment is what the
        /// confirmation screen receives.
        /// </summary>
        public List<ConfirmOrderMedicines> PrescribedMedicines
        {
            get { return _PrescribedMedicines; }
            set { _PrescribedMedicines = value; RaisePropertyChanged(() => PrescribedMedicines); }
        }
        /// <summary>
        /// Over-the-counter counterpart of PrescribedMedicines, built the same way from the
        /// database and handed on by Accept as ApiConstants.ConfirmedMedicinesOtcList.
        /// </summary>
        private List<ConfirmOrderMedicines> _OtcMedicines = new List<ConfirmOrderMedicines>();
        public List<ConfirmOrderMedicines> OtcMedicines
        {
            get { return _OtcMedicines; }
            set { _OtcMedicines = value; RaisePropertyChanged(() => OtcMedicines); }
        }

        /// <summary>
        /// Turns whatever list the database returned into ConfirmOrderMedicines by serialising it
        /// to a JSON array and reading that back, so properties are matched by name, unmatched ones
        /// are dropped and missing ones keep their defaults. The input must serialise as a JSON
        /// array, or JArray.FromObject throws; in FromDB that lands in the catch and skips the rest
        /// of the binding. An empty input gives an empty list.
        /// </summary>
        static List<ConfirmOrderMedicines> Ticked(object medicines)
        {
            var ticked = JArray.FromObject(medicines).ToObject<List<ConfirmOrderMedicines>>();
            // Every medicine starts ticked, so each rebind restores all checkboxes and any
            // unticking done before it is lost.
            ticked.ForEach(m => m.checkbox = true);
            return ticked;
        }

        /// <summary>
        /// Bound promo list; its setter also raises PropertyChanged, which the view needs because
        /// FromDB replaces the list object.
        /// </summary>
        public List<orderresponsepromoslist> OrderResponsePromosFromDB
        {

            get { return _getOrderResponsePromoslist; }
            set
            {

                _getOrderResponsePromoslist = value;
                RaisePropertyChanged(() => OrderResponsePromosFromDB);
            }
        }

        MvxCommand<orderresponsepromoslist> _PharmacyofferListClick;
        public ICommand PharmacyofferdetailsClickCommand
        {
            get
            {

                _PharmacyofferListClick = _PharmacyofferListClick ?? new MvxCommand<orderresponsepromoslist>(OfferClick);
                return _PharmacyofferListClick;

            }

        }
        /// <summary>
        /// Replaces the shared offer list with a new one holding only the tapped offer and marks
        /// the source as "RespondDetails", which the offers screen can read; back, close and home
        /// clear both values again.
        /// </summary>
        public void OfferClick(orderresponsepromoslist item)
        {
            ApiConstants.ResponOfferDetails = new List<orderresponsepromoslist>();
            ApiConstants.ResponOfferDetails.Add(item);

            ApiConstants.OffersNavFrom = "RespondDetails";
            this.ShowViewModel<OffersprofileViewModel>();

        }

        MvxCommand<mymedicineprescription> _selectedPrescriptionlistitem;
        public ICommand SelectedPrescription
        {
            get
            {

                _selectedPrescriptionlistitem = _selectedPrescriptionlistitem ?? new MvxCommand<mymedicineprescription>(MyprescriptionClick);
                return _selectedPrescriptionlistitem;

            }

        }

        public List<mymedicineprescription> PrescriptionDB
        {

            get { return _selectedPrescriptionfromDB; }
            set
            {

                _selectedPrescriptionfromDB = value;
                RaisePropertyChanged(() => PrescriptionDB);
            }
        }
        /// <summary>
        /// Passes the tapped prescription to the next screen through static fields, not parameters:
        /// MyMedicineId carries the ID and IsSelectPrescList is raised before ShowViewModel.
        /// </summary>
        void MyprescriptionClick(mymedicineprescription item)
        {
            // FromDB also reads MyMedicineId in the awaiting case, so a later rebind on this
            // screen uses the ID set here.
            ApiConstants.MyMedicineId = item.MyMedicineId;

            ApiConstants.IsSelectPrescList = true;
            this.ShowViewModel<ViewMyPrescriptionViewModel>();
        }

        #endregion

        #region Db services
        /// <summary>
        /// Services come from the constructor; _lastrefreshDBServices, _hsPharmacyDBServices,
        /// _hsPharmacyApiServices, _UserDoctorDbServices and _userInfoAPIservices are called in
        /// this class.
        /// </summary>
        private readonly ILastRefreshDBServices _lastrefreshDBServices;
        private readonly IUserDoctorDBServices _UserDoctorDbServices;
        private readonly IJalriVikDBServices _jalriVikdbservices;
        private readonly IJalriVikApiServices _jalriVikapiservices;
        private readonly IPharmacyApiService _hsPharmacyApiServices;
        private readonly IPharmacyDBServices _hsPharmacyDBServices;
        private readonly IUserInfoApiServices _userInfoAPIservices;

        /// <summary>
        /// Sets the default visibility first, stores the services, and only then calls FromDB,
        /// which needs the database services assigned. FromDB is async void, so the constructor
        /// returns before the data is loaded and the properties fill in later through change
        /// notifications.
        /// </summary>
        public OrderRespondedDetailsViewModel(IUserDoctorDBServices iuserDoctorDbServices, IUserInfoApiServices userInfoAPIservices, IPharmacyDBServices hsPharmacyDBServices, IPharmacyApiService hsPharmacyApiServices, IJalriVikApiServices jalriVikapiservices, IJalriVikDBServices jalriVikdbservices, ILastRefreshDBServices lastrefreshDBServices)
        {
            // Defaults: price, accept, reject, delivery, instructions, other sections and remarks
            // visible, special instructions view and prescription hidden; FromDB and the binding
            // methods then narrow this per case.
            PriceDetails = true;
            acceptView = true;
            rejectView = true;
            Deliveryview = true;
            Sinstructions = true;
            othersview = true;
            SIView = false;
            presView = false;
            OrderDetailsRemarks = true;

            _UserDoctorDbServices = iuserDoctorDbServices;
            _hsPharmacyApiServices = hsPharmacyApiServices;
            _hsPharmacyDBServices = hsPharmacyDBServices;
            _jalriVikapiservices = jalriVikapiservices;
            _lastrefreshDBServices = lastrefreshDBServices;
            _jalriVikdbservices = jalriVikdbservices;

            _userInfoAPIservices = userInfoAPIservices;

            // Not awaited; the instance is usable before any property has data.
            FromDB();
        }

        /// <summary>
        /// Fetches the reply for ApiConstants.OrderRespondID, records the refresh date, stores the
        /// rows and image folder locally and rebinds. Returns the insert's result, and false when
        /// offline, when the reply has no rows or when a step inside the try throws. The API call
        /// itself sits outside the try, so its exceptions reach the awaiting caller.
        /// </summary>
        public async Task<bool> GetOrderRespondedDetailsAsync()
        {
            var Getisresult = false;
            string URL = ApiConstants.GetDetailsOfPrescriptionByRespondedPharmacy;

            JObject parameters = new JObject();
            // The request always sends English and a fixed refresh date, whatever is stored in the
            // last refresh table.
            parameters.Add("MedicineResponseID", ApiConstants.OrderRespondID);
            parameters.Add("LanguageType", "English");
            parameters.Add("RefreshDateTime", "2016-01-01");

            // Blocks on the connectivity task through Result before the await below.
            if (Utils.CheckInternet().Result)
            {
                // Calls the static PharmacyApiServices method directly, not the injected
                // _hsPharmacyApiServices.
                MyRespondedPharmaciesListapi = await Services.WebApi.WebApiServices.PharmacyApiServices.GetAutoRejResPharmaciesListFromApi(parameters, URL);

                try
                {
                    // An empty or missing list skips storing and only rebinds from what is already
                    // in the database.
                    if (MyRespondedPharmaciesListapi.ObjDetailsofPrescriptionList != null && MyRespondedPharmaciesListapi.ObjDetailsofPrescriptionList.Count > 0)
                    {
                        lastrefreshapi _objmodel = new lastrefreshapi();
                        // SelectWithApiID(167) must return at least one row; an empty result
                        // throws here, the catch swallows it, nothing is stored and FromDB is not
                        // reached.
                        _objmodel.apiname = _lastrefreshDBServices.SelectWithApiID(167)[0].apiname;
                        _objmodel.id = _lastrefreshDBServices.SelectWithApiID(167)[0].id;
                        // The new refresh date is taken from the first returned row only.
                        _objmodel.lastupdateddate = MyRespondedPharmaciesListapi.ObjDetailsofPrescriptionList[0].RefreshDateTime;

                        _lastrefreshDBServices.UpdateLastRefresh(_objmodel);

                        var folder = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("respondedpharmacyFolder");
                        Getisresult = await _hsPharmacyDBServices.InsertOrderRespondedPharmacieswithPrescriptionDetailsListAsync(MyRespondedPharmaciesListapi, folder);


                        // Rebinds from the database just written; FromDB is async void, so this
                        // method can return before the bound properties change.
                        FromDB();
                    }
                    else
                    {
                        FromDB();
                    }
                }
                catch (Exception e)
                {
                    e.Message.ToString();
                }
            }
            else
            {
                // Offline: a toast is shown, false is returned and nothing is rebound.
                ReportError("Please Connect to Internet");
            }
            return Getisresult;
        }


        /// <summary>
        /// Same flow as GetOrderRespondedDetailsAsync, keyed by ApiConstants.OrderRequestID, using
        /// the awaited request list, the refresh row selected by 170 and its own image folder.
        /// </summary>
        public async Task<bool> GetAwaitedPrescriptionDetailsByRequestID()
        {
            var Getisresult = false;
            string URL = ApiConstants.GetAwaitedPrescriptionDetailsByRequestIDUrl;

            JObject parameters = new JObject();
            parameters.Add("MedicineRequestID", ApiConstants.OrderRequestID);
            parameters.Add("LanguageType", "English");
            parameters.Add("RefreshDateTime", "2016-01-01");

            if (Utils.CheckInternet().Result)
            {
                MyRespondedPharmaciesListapi = await Services.WebApi.WebApiServices.PharmacyApiServices.GetAutoRejReqPharmaciesListFromApi(parameters, URL);

                try
                {
                    if (MyRespondedPharmaciesListapi.ObjAwaitedMedRequestList != null && MyRespondedPharmaciesListapi.ObjAwaitedMedRequestList.Count > 0)
                    {
                        lastrefreshapi _objmodel5 = new lastrefreshapi();
                        _objmodel5.apiname = _lastrefreshDBServices.SelectWithApiID(170)[0].apiname;
                        _objmodel5.id = _lastrefreshDBServices.SelectWithApiID(170)[0].id;
                        _objmodel5.lastupdateddate = MyRespondedPharmaciesListapi.ObjAwaitedMedRequestList[0].RefreshDateTime;

                        _lastrefreshDBServices.UpdateLastRefresh(_objmodel5);

                        // Folder and insert failures are caught here, so FromDB below still runs
                        // and the method returns false with whatever the database already held.
                        try
                        {
                            var awaitmedfolder = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("requestedpharmacyFolder");

                            Getisresult = await _hsPharmacyDBServices.InsertAwaitedMedRequestListAsync(MyRespondedPharmaciesListapi, awaitmedfolder);
                        }
                        catch (Exception e2)
                        {
                            e2.Message.ToString();
                        }

                        FromDB();
                    }
                    else
                    {
                        FromDB();
                    }

                }
                catch (Exception e) { e.Message.ToString(); }

            }
            else
            {
                ReportError("Please Connect to Internet");
            }
            return Getisresult;
        }

        // GET PHARMACY PROFILE DETAILS
        public async Task<bool> GetPharmacyProfileDetailsList()
        {

            var Pharmacyresult = false;

            JObject parameters = new JObject();

            // The two checks test the same flag, so one of the two parameter sets is built; only
            // the awaiting set adds RoleId.
            if (ApiConstants.IsRespondedPharmacy)
            {
                parameters.Add("PharmacyID", OrderRespondedDetails[0].PharmacyID);
                parameters.Add("LanguageType", "English");
                parameters.Add("RefreshDateTime", "2016-01-01");
                ApiConstants.pharmaID = OrderRespondedDetails[0].PharmacyID;
            }

            if (!ApiConstants.IsRespondedPharmacy)
            {
                parameters.Add("PharmacyID", awaitingpharmacyDetails[0].PharmacyID);
                parameters.Add("LanguageType", "English");
                parameters.Add("RefreshDateTime", "2016-01-01");
                parameters.Add("RoleId", 3);
                ApiConstants.pharmaID = awaitingpharmacyDetails[0].PharmacyID;
            }

            string URL = ApiConstants.GetEmpanelledPharmacy;
            // Uses the injected pharmacy service; the result is kept in PharmacyProfileFromAPI and
            // passed whole to the insert.
            PharmacyProfileFromAPI = await _hsPharmacyApiServices.GetMyPharmacyListFromApi(parameters, URL);

            if (PharmacyProfileFromAPI.ObjPharmacyDetailsList != null && PharmacyProfileFromAPI.ObjPharmacyDetailsList.Count > 0)
            {
                lastrefreshapi _objmodel = new lastrefreshapi();
                // Uses the refresh row selected by 171, which must exist, and stamps it with the
                // first profile row's RefreshDateTime.
                _objmodel.apiname = _lastrefreshDBServices.SelectWithApiID(171)[0].apiname;
                _objmodel.id = _lastrefreshDBServices.SelectWithApiID(171)[0].id;
                _objmodel.lastupdateddate = PharmacyProfileFromAPI.ObjPharmacyDetailsList[0].RefreshDateTime;

                _lastrefreshDBServices.UpdateLastRefresh(_objmodel);

                var folder = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("PharmacyProfileBytesImages");

                Pharmacyresult = await _hsPharmacyDBServices.InsertPharmacyListrespondedFromDB(PharmacyProfileFromAPI, folder);
            }


            return Pharmacyresult;

        }

        // GET OFFERS LIST
        public async Task<bool> GetPharmacyPromoOffersForPharmacy()
        {

            var Offersresult = false;
            JObject parameters = new JObject();


            if (ApiConstants.IsRespondedPharmacy)
            {
                parameters.Add("PharmacyID", OrderRespondedDetails[0].PharmacyID);
                parameters.Add("LanguageType", "English");
                parameters.Add("RefreshDateTime", "2016-01-01");
                ApiConstants.pharmaID = OrderRespondedDetails[0].PharmacyID;
            }

            if (!ApiConstants.IsRespondedPharmacy)
            {
                parameters.Add("PharmacyID", awaitingpharmacyDetails[0].PharmacyID);
                parameters.Add("LanguageType", "English");
                parameters.Add("RefreshDateTime", "2016-01-01");
                ApiConstants.pharmaID = awaitingpharmacyDetails[0].PharmacyID;
            }

            string URL = ApiConstants.GetPharmacyPromoOffersForPharmacy;
            // Overwrites the profile reply kept in PharmacyProfileFromAPI, which PharmacyNameClick
            // has already stored by this point.
            PharmacyProfileFromAPI = await _hsPharmacyApiServices.GetMyPharmacyListFromApi(parameters, URL);

            if (PharmacyProfileFromAPI.ObjPharmacyOffersList != null && PharmacyProfileFromAPI.ObjPharmacyOffersList.Count > 0)
            {

                lastrefreshapi _objmodel = new lastrefreshapi();
                _objmodel.apiname = _lastrefreshDBServices.SelectWithApiID(171)[0].apiname;
                _objmodel.id = _lastrefreshDBServices.SelectWithApiID(171)[0].id;
                _objmodel.lastupdateddate = PharmacyProfileFromAPI.ObjPharmacyOffersList[0].RefreshDateTime;

                _lastrefreshDBServices.UpdateLastRefresh(_objmodel);

                var folder = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("OffersBytesImages");


                Offersresult = await _hsPharmacyDBServices.InsertrespondedPharmacyOffersListFromDB(PharmacyProfileFromAPI, folder);
            }


            return Offersresult;

        }

        /// <summary>
        /// Rejects the reply for ApiConstants.OrderRespondID on the server and, on success, marks
        /// the local rows "Order Rejected". Returns the server's IsSuccessful, so a failing local
        /// update still returns true, but the success toast is skipped because it follows the
        /// update. A null result or a failure shows the server's message when it has content, else
        /// a generic one.
        /// </summary>
        public async Task<bool> UpdateRejectPharmacy()
        {
            var respondResult = false;
            string URL = ApiConstants.UpdateRejectResponsePharmacyURL;

            JObject parameters = new JObject();

            parameters.Add("MedicineResponseID", ApiConstants.OrderRespondID);
            parameters.Add("LanguageType", "English");
            parameters.Add("RefreshDateTime", "2016-01-01");


            SuccessResult results = new SuccessResult();
            results = await _userInfoAPIservices.GetSuccessResultDetailsAsyncFromAPI(parameters, URL);

            if (results != null)
            {
                if (results.IsSuccessful)
                {
                    respondResult = results.IsSuccessful;
                    try
                    {
                        // A parameterised statement on the shared connection: every stored row
                        // with this MedicineResponseID gets the new status.
                        ApiConstants._gbconnection.Execute("Update respondedpharmacieslist set Status ='Order Rejected' where MedicineResponseID = ?", ApiConstants.OrderRespondID);
                        ReportError("Order has been Rejected Successfully...");
                    }
                    catch (Exception e1)
                    {
                        e1.Message.ToString();
                    }
                }
                else
                {
                    respondResult = false;

                    // The literal text "null" is treated like a missing message, so the generic
                    // toast is shown instead.
                    if (results.ErrorMessage != null && results.ErrorMessage != "" && results.ErrorMessage != "null")
                    {
                        ReportError(results.ErrorMessage.ToString());
                    }
                    else
                    {
                        ReportError("Order Rejecting Failed, Please Try Again...");
                    }

                }
            }
            else
            {
                respondResult = false;
                ReportError("Order Rejecting Failed, Please Try Again...");
            }

            return respondResult;
        }
        /// <summary>
        /// Rebinds the screen from the local database for whatever IDs and flag ApiConstants holds
        /// when it starts. In the responded case it loads promos, reply rows, medicines and
        /// prescription and calls profilebinding; otherwise it loads the prescription and delivery
        /// target and calls Pharmaprofilebind. Any exception ends that binding quietly, but the
        /// next and previous flags are still recomputed. As async void, callers cannot wait for it,
        /// so two quick calls can interleave.
        /// </summary>
        public async void FromDB()
        {
            try
            {
                // RESPONDED PHARMACY LIST
                MyRespondedPharmaciesList = await _hsPharmacyDBServices.getrespondedpharmacieslistfromdb(ApiConstants.PharmacyRespondID);

                // profile binding part

                if (ApiConstants.IsRespondedPharmacy)
                {
                    // Keyed by OrderRespondID, the same ID used for the reply rows and both
                    // medicine lists below.
                    OrderResponsePromosFromDB = await _hsPharmacyDBServices.Getorderresponsepromoslistfromdb(ApiConstants.OrderRespondID);

                    if (OrderResponsePromosFromDB.Count > 0)
                    {
                        OffersLayout = true;
                    }
                    else
                    {
                        OffersLayout = false;
                    }

                    OrderRespondedDetails = await _hsPharmacyDBServices.getOrderRespondedDetailsFromDB(ApiConstants.OrderRespondID);

                    // With no rows nothing below is rebound, so price and header properties keep
                    // whatever an earlier binding left there.
                    if (OrderRespondedDetails.Count > 0)
                    {
                        // Both lists are rebuilt from the database on every rebind through Ticked.
                        PrescribedMedicines = Ticked(await _hsPharmacyDBServices.getDigitizedMedicinesFromDB(ApiConstants.OrderRespondID));
                        OtcMedicines = Ticked(await _hsPharmacyDBServices.getOTCMedicineResponseFromDB(ApiConstants.OrderRespondID));

                        // For Getting Prescription

                        PrescriptionDB = await _UserDoctorDbServices.getMyPrescriptionBypresId(OrderRespondedDetails[0].MedicinePrescriptionID);

                        // The prescription is looked up by the MedicinePrescriptionID of the first
                        // reply row.
                        if (PrescriptionDB.Count > 0)
                        {
                            presView = true;
                        }

                        // Runs only after the count check above, which profilebinding relies on
                        // for its element 0 reads.
                        profilebinding();// profile binding with selected responded item.
                    }

                    if (ApiConstants.IsRespondedPharmacy)
                    {
                        OrderDetailsRemarks = true;
                    }
                    else
                    {
                        OrderDetailsRemarks = false;

                        awaitingpharmacyDetails = await _hsPharmacyDBServices.getawaitingPharmaciesFromDB(ApiConstants.OrderRequestID);

                        if (awaitingpharmacyDetails.Count > 0)
                        {
                            Awaitingprofilebinding();
                        }

                        PriceDetails = false;

                        SIView = true;
                    }
                }
                else
                {
                    //  PRESCRIPTION BINDING
                    PrescriptionDB = await _UserDoctorDbServices.getMyPrescriptionBypresId(ApiConstants.MyMedicineId);

                    if (PrescriptionDB.Count > 0)
                    {
                        presView = true;
                    }
                    DeliveryTo = await _hsPharmacyDBServices.GetDeliverytoFromDB(ApiConstants.OrderRequestID);

                    RaisePropertyChanged(() => DeliveryTo);

                    // Only hides the delivery block; showing it again relies on the constructor
                    // default.
                    if (DeliveryTo == "" || DeliveryTo == null)
                    {
                        Deliveryview = false;
                    }

                    Sinstructions = false;

                    // Not awaited: it runs up to its first await and FromDB continues to the flag
                    // step while the header binding is still pending.
                    Pharmaprofilebind();
                }
            }
            catch (Exception e)
            {
                e.Message.ToString();
            }

            // Next Click
            if (ApiConstants.MyRespondedPharmaciesListConstant.Count > 0)
            {
                if (ApiConstants.PharmacyRespondIDtemp > 0)
                {
                    NextView = true;
                    PrevView = true;
                }

                if (ApiConstants.PharmacyRespondIDtemp == 0)
                {
                    NextView = true;
                    PrevView = false;
                }

                if (ApiConstants.MyRespondedPharmaciesListConstant.Count == ApiConstants.PharmacyRespondIDtemp + 1)
                {
                    NextView = false;
                    PrevView = true;
                }
                if (ApiConstants.MyRespondedPharmaciesListConstant.Count == 1)
                {
                    NextView = false;
                    PrevView = false;
                }
            }

        }

        /// <summary>
        /// Binds the header for an entry that has not responded. It reads the shared list's entry
        /// at PharmacyRespondIDtemp. When that list is empty, it falls back to the awaiting
        /// pharmacy stored for OrderRequestID.
        /// </summary>
        private async void Pharmaprofilebind()
        {
            // PharmacyRespondIDtemp must be a valid index into the shared list, as every read
            // below uses it without a bounds check.
            if (ApiConstants.MyRespondedPharmaciesListConstant.Count > 0)
            {
                // Loaded here too, since the pharmacy name click reads it.
                awaitingpharmacyDetails = await _hsPharmacyDBServices.getawaitingPharmaciesFromDB(ApiConstants.OrderRequestID);
                PharmacyName = ApiConstants.MyRespondedPharmaciesListConstant[ApiConstants.PharmacyRespondIDtemp].PharmacyName;
                Location = ApiConstants.MyRespondedPharmaciesListConstant[ApiConstants.PharmacyRespondIDtemp].Locality;
                othersview = false;
                PriceDetails = false;
                OffersLayout = false;
                // Timings read "FromTime - ToTime" unless the pharmacy is marked open all day,
                // which shows "24 Hours"; the other bindings format them the same way.
                if (!ApiConstants.MyRespondedPharmaciesListConstant[ApiConstants.PharmacyRespondIDtemp].Is24Hours)
                {
                    PharmacyTimings = ApiConstants.MyRespondedPharmaciesListConstant[ApiConstants.PharmacyRespondIDtemp].FromTime + " - " + ApiConstants.MyRespondedPharmaciesListConstant[ApiConstants.PharmacyRespondIDtemp].ToTime;
                }
                else
                {
                    PharmacyTimings = "24 Hours";
                }
                ImageUrl = ApiConstants.MyRespondedPharmaciesListConstant[ApiConstants.PharmacyRespondIDtemp].PhotolocalPath;
                // ThumbnailBytes is Base64 text; a pharmacy without a thumbnail leaves no image.
                ApiConstants.PharmacyImage = ApiConstants.MyRespondedPharmaciesListConstant[ApiConstants.PharmacyRespondIDtemp].ThumbnailBytes == null ? null : Convert.FromBase64String(ApiConstants.MyRespondedPharmaciesListConstant[ApiConstants.PharmacyRespondIDtemp].ThumbnailBytes);
                ApiConstants.PhotoFullimgname = ApiConstants.MyRespondedPharmaciesListConstant[ApiConstants.PharmacyRespondIDtemp].ImageName;
                ApiConstants.PhotoFullURLforPharmacy = ApiConstants.MyRespondedPharmaciesListConstant[ApiConstants.PharmacyRespondIDtemp].LargeImgBlobURL;
                // profile binding

            }
            else
            {
                // The fallback path reads the first stored awaiting row and, unlike the
                // shared-list path, also fills Address, AboutUs and the instructions.
                awaitingpharmacyDetails = await _hsPharmacyDBServices.getawaitingPharmaciesFromDB(ApiConstants.OrderRequestID);

                if (awaitingpharmacyDetails.Count > 0)
                {
                    OffersLayout = false;
                    PharmacyName = awaitingpharmacyDetails[0].PharmacyName;
                    Location = awaitingpharmacyDetails[0].Locality;
                    OrderDetailsRemarks = false;
                    SIView = true;
                    othersview = false;
                    PriceDetails = false;
                    if (!awaitingpharmacyDetails[0].Is24Hours)
                    {
                        PharmacyTimings = awaitingpharmacyDetails[0].FromTime + " - " + awaitingpharmacyDetails[0].ToTime;
                    }
                    else
                    {
                        PharmacyTimings = "24 Hours";
                    }

                    // Null, empty and the literal text "null" all count as no instructions, which
                    // hides the block and clears the text.
                    if (awaitingpharmacyDetails[0].SpecialInstructions != null && awaitingpharmacyDetails[0].SpecialInstructions != "" && awaitingpharmacyDetails[0].SpecialInstructions != "null")
                    {
                        Sinstructions = true;
                        SpecialInstructions = awaitingpharmacyDetails[0].SpecialInstructions.ToString();
                    }
                    else
                    {
                        Sinstructions = false;
                        SpecialInstructions = "";
                    }
                    ImageUrl = awaitingpharmacyDetails[0].PhotolocalPath;
                    Address = awaitingpharmacyDetails[0].Address;
                    AboutUs = awaitingpharmacyDetails[0].Description;
                    ApiConstants.PharmacyImage = awaitingpharmacyDetails[0].bytes;
                    ApiConstants.PhotoFullimgname = awaitingpharmacyDetails[0].ImageName;
                    ApiConstants.PhotoFullURLforPharmacy = awaitingpharmacyDetails[0].LargeImgBlobURL;
                    // profile binding


                }
            }


        }
        /// <summary>
        /// Fills the reply header, prices and remarks from element 0 of OrderRespondedDetails, so
        /// the list must not be empty; FromDB checks this before calling. Image details are also
        /// published to ApiConstants for other screens to read.
        /// </summary>
        public void profilebinding()
        {

            PharmacyName = OrderRespondedDetails[0].PharmacyName;
            // Joins locality and distance with a comma and a "Km" suffix, e.g. locality "Central"
            // and 2.5 give "Central,2.5Km".
            Location = OrderRespondedDetails[0].Locality + "," + OrderRespondedDetails[0].Kilometers + "Km";
            if (!OrderRespondedDetails[0].Is24Hours)
            {
                PharmacyTimings = OrderRespondedDetails[0].FromTime + " - " + OrderRespondedDetails[0].ToTime;
            }
            else
            {
                PharmacyTimings = "24 Hours";
            }


            ImageUrl = OrderRespondedDetails[0].PhotolocalPath;
            TotalPrice = "₹ " + OrderRespondedDetails[0].Price.ToString();
            GrandTotal = "₹ " + OrderRespondedDetails[0].TotalPrice.ToString();
            Discount = "₹ " + OrderRespondedDetails[0].DiscountValue.ToString();
            AdditionalDiscount = "₹ " + OrderRespondedDetails[0].AdditionalDiscountValue.ToString();
            // Each discount is turned into text and parsed back as a double before adding, so both
            // must print as numbers; 20 and 5.5 give "₹ 25.5".
            YouSaved = "₹ " + (double.Parse(OrderRespondedDetails[0].DiscountValue.ToString()) + double.Parse(OrderRespondedDetails[0].AdditionalDiscountValue.ToString())).ToString();
            DeliveryWithIn = OrderRespondedDetails[0].DeliveryTill;
            DeliveryTo = OrderRespondedDetails[0].DeliveryAddress;
            Remarks = OrderRespondedDetails[0].Remarks;
            Address = OrderRespondedDetails[0].Address;
            AboutUs = OrderRespondedDetails[0].Description;
            // These three are appended as they are stored, so a missing value shows only the rupee
            // sign.
            DeliveryCharges = "₹ " + OrderRespondedDetails[0].DeliveryCharges;
            GSTAmount = "₹ " + OrderRespondedDetails[0].GSTAmount;
            PromoDiscountPrice = "₹ " + OrderRespondedDetails[0].PromoDiscountPrice;
            // The stripped text is only used for the check: "18 %" becomes "18", passes, and
            // "18 %" is shown unchanged. A null or empty value, " %" or "null %" shows "0 %".
            string gstper = OrderRespondedDetails[0].GstPercentValue?.Replace("%", "").Trim(' ');
            if (gstper != null && gstper != "" && gstper != "null")
            {
                GstPercentValue = OrderRespondedDetails[0].GstPercentValue;
            }
            else
            {
                GstPercentValue = "0 %";
            }
            // The remarks block follows Remarks here: null or empty hides it.
            if (Remarks != null && Remarks != "")
            {
                OrderDetailsRemarks = true;
            }
            else
            {
                OrderDetailsRemarks = false;
            }
            ApiConstants.PharmacyImage = OrderRespondedDetails[0].bytes;
            ApiConstants.PhotoFullimgname = OrderRespondedDetails[0].ImageName;
            ApiConstants.PhotoFullURLforPharmacy = OrderRespondedDetails[0].LargeImgBlobURL;

        }

        /// <summary>
        /// Binds the awaiting rows for the FromDB awaiting path. Unlike profilebinding it sets
        /// YouSaved from DiscountValue alone, uses the suffix "Kms" and leaves Discount,
        /// AdditionalDiscount and the GST fields unchanged. SpecialInstructions must be non-null
        /// here, since ToString is called on it.
        /// </summary>
        public void Awaitingprofilebinding()
        {
            PharmacyName = awaitingpharmacyDetails[0].PharmacyName;
            Location = awaitingpharmacyDetails[0].Locality + "," + awaitingpharmacyDetails[0].Kilometers + "Kms";
            if (!awaitingpharmacyDetails[0].Is24Hours)
            {
                PharmacyTimings = awaitingpharmacyDetails[0].FromTime + " - " + awaitingpharmacyDetails[0].ToTime;
            }
            else
            {
                PharmacyTimings = "24 Hours";
            }
            ImageUrl = awaitingpharmacyDetails[0].PhotolocalPath;
            TotalPrice = "₹ " + awaitingpharmacyDetails[0].Price.ToString();
            GrandTotal = "₹ " + awaitingpharmacyDetails[0].TotalPrice.ToString();
            YouSaved = "₹ " + awaitingpharmacyDetails[0].DiscountValue.ToString();
            DeliveryWithIn = awaitingpharmacyDetails[0].DeliveryTill;
            Address = awaitingpharmacyDetails[0].Address;
            SpecialInstructions = awaitingpharmacyDetails[0].SpecialInstructions.ToString();
            AboutUs = awaitingpharmacyDetails[0].Description;
            ApiConstants.PharmacyImage = awaitingpharmacyDetails[0].bytes;
            ApiConstants.PhotoFullimgname = awaitingpharmacyDetails[0].ImageName;
            ApiConstants.PhotoFullURLforPharmacy = awaitingpharmacyDetails[0].LargeImgBlobURL;
        }
        #endregion

        #region next or prev or accept button Click

        /// <summary>
        /// Moves to the next pharmacy in ApiConstants.MyRespondedPharmaciesListConstant: raises
        /// PharmacyRespondIDtemp by one, sets IsRespondedPharmacy from that entry and either
        /// OrderRequestID or OrderRespondID, then calls FromDB. The next index must be inside the
        /// list; NextView is what hides the button at the last entry.
        /// </summary>
        public async void NextClick()
        {
            // Local copy of the shared index before any change.
            int respondIDtemp = ApiConstants.PharmacyRespondIDtemp;

            if (ApiConstants.PharmacyRespondIDtemp > 0)
            {
                if (ApiConstants.MyRespondedPharmaciesListConstant.Count == ApiConstants.PharmacyRespondIDtemp - 1)
                {
                    respondIDtemp = ApiConstants.PharmacyRespondIDtemp + 1;

                    MyRespondedPharmaciesList = ApiConstants.MyRespondedPharmaciesListConstant;

                    objpharmacydetails = MyRespondedPharmaciesList[respondIDtemp];

                    // A pharmacy that has not responded is loaded by its request ID, a responded
                    // one by its response ID; the other ID keeps its earlier value.
                    if (objpharmacydetails.IsPharmacyResponded == false)
                    {
                        ApiConstants.IsRespondedPharmacy = objpharmacydetails.IsPharmacyResponded;
                        ApiConstants.OrderRequestID = objpharmacydetails.MedicineRequestID;
                        FromDB();
                    }
                    else
                    {
                        ApiConstants.IsRespondedPharmacy = objpharmacydetails.IsPharmacyResponded;
                        ApiConstants.OrderRespondID = objpharmacydetails.MedicineResponseID;

                        FromDB();
                    }
                }
                else
                {
                    // Common case: with 3 pharmacies at index 1, the shared index becomes 2 and
                    // entry 2 is loaded.
                    ApiConstants.PharmacyRespondIDtemp = respondIDtemp + 1;

                    MyRespondedPharmaciesList = ApiConstants.MyRespondedPharmaciesListConstant;

                    objpharmacydetails = MyRespondedPharmaciesList[respondIDtemp + 1];

                    if (objpharmacydetails.IsPharmacyResponded == false)
                    {
                        ApiConstants.IsRespondedPharmacy = objpharmacydetails.IsPharmacyResponded;
                        ApiConstants.OrderRequestID = objpharmacydetails.MedicineRequestID;
                        FromDB();
                    }
                    else
                    {
                        ApiConstants.IsRespondedPharmacy = objpharmacydetails.IsPharmacyResponded;
                        ApiConstants.OrderRespondID = objpharmacydetails.MedicineResponseID;
                        FromDB();
                    }
                }

            }
            else
            {
                // Chained assignment: the local and the shared index both become the old index
                // plus one before the entry is read.
                respondIDtemp = ApiConstants.PharmacyRespondIDtemp = respondIDtemp + 1;

                MyRespondedPharmaciesList = ApiConstants.MyRespondedPharmaciesListConstant;

                objpharmacydetails = MyRespondedPharmaciesList[respondIDtemp];

                if (objpharmacydetails.IsPharmacyResponded == false)
                {
                    ApiConstants.IsRespondedPharmacy = objpharmacydetails.IsPharmacyResponded;
                    ApiConstants.OrderRequestID = objpharmacydetails.MedicineRequestID;
                    FromDB();
                }
                else
                {
                    ApiConstants.IsRespondedPharmacy = objpharmacydetails.IsPharmacyResponded;
                    ApiConstants.OrderRespondID = objpharmacydetails.MedicineResponseID;
                    FromDB();
                }
            }
        }

        /// <summary>
        /// Moves to the previous pharmacy. At index 0 it reloads entry 0 and sets the flags
        /// directly; FromDB's own flag step runs after its awaits and may set them again, for a
        /// single pharmacy ending with both hidden. Otherwise it lowers the shared index and loads
        /// that entry.
        /// </summary>
        public async void PrevClick()
        {
            if (ApiConstants.PharmacyRespondIDtemp == 0)
            {
                MyRespondedPharmaciesList = ApiConstants.MyRespondedPharmaciesListConstant;

                objpharmacydetails = MyRespondedPharmaciesList[ApiConstants.PharmacyRespondIDtemp];

                if (objpharmacydetails.IsPharmacyResponded == false)
                {
                    ApiConstants.IsRespondedPharmacy = objpharmacydetails.IsPharmacyResponded;
                    ApiConstants.OrderRequestID = objpharmacydetails.MedicineRequestID;
                    FromDB();
                }
                else
                {
                    ApiConstants.IsRespondedPharmacy = objpharmacydetails.IsPharmacyResponded;
                    ApiConstants.OrderRespondID = objpharmacydetails.MedicineResponseID;
                    FromDB();
                }

                NextView = true;
                PrevView = false;
            }
            else
            {
                // The shared index is lowered before the read, so index 2 loads entry 1.
                ApiConstants.PharmacyRespondIDtemp--;

                MyRespondedPharmaciesList = ApiConstants.MyRespondedPharmaciesListConstant;

                objpharmacydetails = MyRespondedPharmaciesList[ApiConstants.PharmacyRespondIDtemp];

                if (objpharmacydetails.IsPharmacyResponded == false)
                {
                    ApiConstants.IsRespondedPharmacy = objpharmacydetails.IsPharmacyResponded;
                    ApiConstants.OrderRequestID = objpharmacydetails.MedicineRequestID;
                    FromDB();
                }
                else
                {
                    ApiConstants.IsRespondedPharmacy = objpharmacydetails.IsPharmacyResponded;
                    ApiConstants.OrderRespondID = objpharmacydetails.MedicineResponseID;
                    FromDB();
                }
            }


        }

        /// <summary>
        /// Hands the confirmation data to ConfirmOrderDetailsListViewModel through statics: remarks
        /// with null stored as "", new lists built from the two medicine lists, and IsComparephar
        /// cleared before navigating.
        /// </summary>
        public void Accept()
        {
            if (ConfirmOrderRemarks == "" || ConfirmOrderRemarks == null)
            {
                ApiConstants.ConfirmOrderRemarks = "";
            }
            else
            {
                ApiConstants.ConfirmOrderRemarks = ConfirmOrderRemarks;
            }
            ApiConstants.ConfirmedMedicinesList = new List<ConfirmOrderMedicines>(PrescribedMedicines);
            ApiConstants.ConfirmedMedicinesOtcList = new List<ConfirmOrderMedicines>(OtcMedicines);
            ApiConstants.IsComparephar = false;
            this.ShowViewModel<ConfirmOrderDetailsListViewModel>();
        }

        #endregion



        // toast message
        public void ReportError(string error)
        {
            // The reporter is resolved from the MvvmCross container on each call; this class uses
            // it for error toasts and for the rejection success message alike.
            Mvx.Resolve<IErrorReporter>().ReportError(error);
        }
    }
}
