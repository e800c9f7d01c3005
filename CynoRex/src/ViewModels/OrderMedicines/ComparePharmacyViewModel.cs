/*
 * Shows one pharmacy's response to a medicine order on a comparison screen and lets the user step
 * through the other responses. FromDB reads the local database for the response in
 * ApiConstants.CompareResponseID. It passes the first compare row and the first responded-details
 * row to compareprofilebinding, then sets the PrevView and NextView buttons from
 * ApiConstants.CompareResponseTempID, the position in ApiConstants.comparepharmacydetailsConstant.
 * NextClick and PrevClick move that position, update CompareResponseID and call FromDB again,
 * while GetOrderRespondedDetailsAsync refreshes the stored response from the web API first. Static
 * ApiConstants fields carry the chosen response, remarks and images to the screens opened from
 * here.
 */
using CynoRex.Models;
using CynoRex.Models.WebApiModelAsync;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.WebApi;
using CynoRex.Services.WebApi.WebApiInterfaces;
using CynoRex.ViewModels.Base;
using MvvmCross.Core.ViewModels;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PCLStorage;
using Plugin.Connectivity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace CynoRex.ViewModels.OrderMedicines
{
    /// <summary>
    /// Uses MvvmCross for navigation (Close, ShowViewModel) and for property-change notification;
    /// its data comes from the injected services and from shared static fields.
    /// </summary>
    public class ComparePharmacyViewModel : MvxViewModel
    {
        #region Members
        readonly ILastRefreshDBServices _lastrefreshDBServices;
        readonly IJalriVikDBServices _jalriVikdbservices;
        readonly IJalriVikApiServices _jalriVikapiservices;
        readonly IPharmacyApiService _hsPharmacyApiServices;
        readonly IPharmacyDBServices _hsPharmacyDBServices;
        readonly IUserDoctorDBServices _UserDoctorDbServices;
        /// <summary>
        /// Waits on the connectivity check's task through .Result while the instance is
        /// constructed, so the value is a snapshot from that moment; GetOrderRespondedDetailsAsync
        /// calls the check again instead of reading this field.
        /// </summary>
        bool InternetStatus = Utils.CheckInternet().Result;
        /// <summary>
        /// Holds the result of the last GetOrderRespondedDetailsAsync call and is replaced on every
        /// online call.
        /// </summary>
        public PharmacyResponsesDetailsModel MyRespondedPharmaciesListapi = new PharmacyResponsesDetailsModel();
        /// <summary>
        /// Rows for the current CompareResponseID; compareprofilebinding and ShowDetailsCommand
        /// read only element 0.
        /// </summary>
        List<comparepharmacydetails> _comparepharmacydetails = new List<comparepharmacydetails>();
        /// <summary>
        /// Filled with the whole compare table by FromDB, then overwritten with
        /// ApiConstants.comparepharmacydetailsConstant by NextClick and PrevClick, so after
        /// navigation it is that shared list.
        /// </summary>
        List<comparepharmacydetails> _comparepharmacyListFromDB = new List<comparepharmacydetails>();
        List<comparerespondedpharmacyofferdetails> _compareofferdetails = new List<comparerespondedpharmacyofferdetails>();
        /// <summary>
        /// Responded-pharmacy details for the current response; element 0 supplies charges, GST,
        /// contact, timings, address and images.
        /// </summary>
        List<orderrespondeddetails> OrderRespondedDetails = new List<orderrespondeddetails>();
        /// <summary>
        /// Entry picked by the last Next or Prev click; only its MedicineResponseID is read.
        /// </summary>
        comparepharmacydetails objpharmacydetails = new comparepharmacydetails();
        /// <summary>
        /// Filled by UpdateRejectPharmacy with the stored responded pharmacies whose
        /// MedicineResponseID equals OrderRespondID; element 0 gives the pharmacy and request IDs
        /// for the notification.
        /// </summary>
        List<respondedpharmacieslist> ObjResponselist = new List<respondedpharmacieslist>();

        /// <summary>
        /// Stored login rows; element 0 supplies user id, role and user name for the rejection
        /// notification.
        /// </summary>
        List<userlogindetails> LoginDetailsFromDB = new List<userlogindetails>();
        #endregion
        #region IDispatcherCommands
        private MvxCommand _goBackToHome;
        /// <summary>
        /// Each command is created on first read and cached, so every binding read returns the same
        /// instance.
        /// </summary>
        public ICommand HomeCommand
        {
            get
            {
                _goBackToHome = _goBackToHome ?? new MvxCommand(GoToHome);
                return _goBackToHome;
            }
        }
        /// <summary>
        /// Clears IsComparephar, which ConfirmCommand sets to true, so the flag records which of
        /// these two exits was taken last.
        /// </summary>
        public void GoToHome()
        {
            Close(this);
            ApiConstants.IsComparephar = false;
            ShowViewModel<MainViewModel>();
        }
        private MvxCommand _goBack;
        public ICommand BackCommand
        {
            get
            {
                _goBack = _goBack ?? new MvxCommand(GoToBack);
                return _goBack;
            }
        }
        /// <summary>
        /// Returns to the responded-pharmacies list and leaves IsComparephar as it is.
        /// </summary>
        public void GoToBack()
        {
            Close(this);
            ShowViewModel<RespondedPharmaciesListViewModel>();
        }
        private MvxCommand _RejectCommand;
        public ICommand Reject
        {
            get
            {
                _RejectCommand = _RejectCommand ?? new MvxCommand(RejectCommand);
                return _RejectCommand;
            }
        }
        private MvxCommand _ShowDetails;
        public ICommand ShowDetails
        {
            get
            {
                _ShowDetails = _ShowDetails ?? new MvxCommand(ShowDetailsCommand);
                return _ShowDetails;
            }
        }
        #endregion

        #region Properties
        private bool _NextView;
        /// <summary>
        /// NextView and PrevView drive the next and previous buttons; they are recomputed from
        /// CompareResponseTempID after every load and every Next or Prev click.
        /// </summary>
        public bool NextView
        {
            get
            {
                return _NextView;
            }
            set
            {

                _NextView = value;
                RaisePropertyChanged(() => NextView);
            }
        }
        private bool _PrevView;
        public bool PrevView
        {
            get
            {
                return _PrevView;
            }
            set
            {

                _PrevView = value;
                RaisePropertyChanged(() => PrevView);
            }
        }
        private string _ConfirmOrderRemarks;
        /// <summary>
        /// Remarks typed by the user; ConfirmCommand copies them to ApiConstants, turning null into
        /// an empty string.
        /// </summary>
        public string ConfirmOrderRemarks
        {
            get
            {

                return _ConfirmOrderRemarks;
            }
            set
            {

                _ConfirmOrderRemarks = value;
                RaisePropertyChanged(() => ConfirmOrderRemarks);
            }
        }
        private double _RatingValue;
        public double RatingValue
        {
            get
            {

                return _RatingValue;
            }
            set
            {

                _RatingValue = value;
                RaisePropertyChanged(() => RatingValue);
            }
        }
        private string _PharmacyName;
        public string PharmacyName
        {
            get
            {

                return _PharmacyName;
            }
            set
            {

                _PharmacyName = value;
                RaisePropertyChanged(() => PharmacyName);
            }
        }
        private string _Availability;
        public string Availability
        {
            get
            {

                return _Availability;
            }
            set
            {

                _Availability = value;
                RaisePropertyChanged(() => Availability);
            }
        }
        private string _Price;
        /// <summary>
        /// TotalPrice of the compare row, turned into text.
        /// </summary>
        public string Price
        {
            get
            {

                return _Price;
            }
            set
            {

                _Price = value;
                RaisePropertyChanged(() => Price);
            }
        }
        private string _DiscountYouSaved;
        public string DiscountYouSaved
        {
            get
            {

                return _DiscountYouSaved;
            }
            set
            {

                _DiscountYouSaved = value;
                RaisePropertyChanged(() => DiscountYouSaved);
            }
        }
        private string _DiscountValue;
        public string DiscountValue
        {
            get
            {

                return _DiscountValue;
            }
            set
            {

                _DiscountValue = value;
                RaisePropertyChanged(() => DiscountValue);
            }
        }
        private string _AdditionalDiscount;
        public string AdditionalDiscount
        {
            get
            {

                return _AdditionalDiscount;
            }
            set
            {

                _AdditionalDiscount = value;
                RaisePropertyChanged(() => AdditionalDiscount);
            }
        }
        private string _Remarks;
        public string Remarks
        {
            get
            {

                return _Remarks;
            }
            set
            {

                _Remarks = value;
                RaisePropertyChanged(() => Remarks);
            }
        }
        private string _EstimatedDeliveryTime;
        public string EstimatedDeliveryTime
        {
            get
            {

                return _EstimatedDeliveryTime;
            }
            set
            {

                _EstimatedDeliveryTime = value;
                RaisePropertyChanged(() => EstimatedDeliveryTime);
            }
        }
        private string _Location;
        /// <summary>
        /// Built as locality, a comma, the distance and "Km": a locality "Central" and 2 kilometers
        /// give "Central,2Km".
        /// </summary>
        public string Location
        {
            get
            {

                return _Location;
            }
            set
            {

                _Location = value;
                RaisePropertyChanged(() => Location);
            }
        }
        private string _PhoneNo;
        /// <summary>
        /// Country code and phone number joined by one space.
        /// </summary>
        public string PhoneNo
        {
            get
            {

                return _PhoneNo;
            }
            set
            {

                _PhoneNo = value;
                RaisePropertyChanged(() => PhoneNo);
            }
        }
        private string _PharmacyTimings;
        /// <summary>
        /// Either "FromTime - ToTime" or the fixed text "24 Hours" when the pharmacy is open all
        /// day.
        /// </summary>
        public string PharmacyTimings
        {
            get
            {

                return _PharmacyTimings;
            }
            set
            {

                _PharmacyTimings = value;
                RaisePropertyChanged(() => PharmacyTimings);
            }
        }
        private string _ImageUrl;
        /// <summary>
        /// Local file path of the pharmacy photo taken from PhotolocalPath.
        /// </summary>
        public string ImageUrl
        {
            get
            {

                return _ImageUrl;
            }
            set
            {

                _ImageUrl = value;
                RaisePropertyChanged(() => ImageUrl);
            }
        }

        private string _DeliveryTo;
        public string DeliveryTo
        {
            get
            {

                return _DeliveryTo;
            }
            set
            {

                _DeliveryTo = value;
                RaisePropertyChanged(() => DeliveryTo);
            }
        }
        private bool _OffersLayout;
        /// <summary>
        /// The constructor starts it at false and FromDB only ever sets it to true, when the
        /// current response has offers.
        /// </summary>
        public bool OffersLayout
        {
            get
            {

                return _OffersLayout;
            }
            set
            {

                _OffersLayout = value;
                RaisePropertyChanged(() => OffersLayout);
            }
        }
        List<comparerespondedpharmacyofferdetails> _getcompareofferslist = new List<comparerespondedpharmacyofferdetails>();
        /// <summary>
        /// Offers for the current response, loaded in FromDB; the setter raises change notification
        /// so the bound list refreshes.
        /// </summary>
        public List<comparerespondedpharmacyofferdetails> OffersFromDB
        {
            get
            {
                return _getcompareofferslist;
            }
            set
            {
                _getcompareofferslist = value;
                RaisePropertyChanged(() => OffersFromDB);
            }
        }
        MvxCommand<comparerespondedpharmacyofferdetails> _compareofferslistitemclick;
        public ICommand PharmacyoffersClickCommand
        {
            get
            {
                _compareofferslistitemclick = _compareofferslistitemclick ?? new MvxCommand<comparerespondedpharmacyofferdetails>(PharmacyoffersClick);
                return _compareofferslistitemclick;
            }
        }
        /// <summary>
        /// Replaces the shared offer list with just the clicked offer and marks the origin
        /// "CompareDetails" before navigating, so the offers screen takes the offer from
        /// ApiConstants rather than from a navigation parameter.
        /// </summary>
        public void PharmacyoffersClick(comparerespondedpharmacyofferdetails item)
        {
            ApiConstants.CompareOfferDetails = new List<comparerespondedpharmacyofferdetails>();
            ApiConstants.CompareOfferDetails.Add(item);
            ApiConstants.OffersNavFrom = "CompareDetails";
            ShowViewModel<OffersprofileViewModel>();
        }

        List<mymedicineprescription> _selectedPrescriptionfromDB = new List<mymedicineprescription>();
        /// <summary>
        /// Prescription rows matching the response's MedicinePrescriptionID.
        /// </summary>
        public List<mymedicineprescription> PrescriptionDB
        {
            get
            {
                return _selectedPrescriptionfromDB;
            }
            set
            {
                _selectedPrescriptionfromDB = value;
                RaisePropertyChanged(() => PrescriptionDB);
            }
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
        void MyprescriptionClick(mymedicineprescription item)
        {
        
        }

        #endregion

        readonly IUserInfoApiServices _userInfoAPIservices;
        /// <summary>
        /// Stores the services, hides both navigation buttons and starts FromDB; FromDB is async
        /// void, so the constructor returns while loading goes on and the properties fill in later
        /// through change notification.
        /// </summary>
        public ComparePharmacyViewModel(IUserDoctorDBServices UserDoctorDbServices, IUserInfoApiServices userInfoAPIservices, IPharmacyDBServices hsPharmacyDBServices, IPharmacyApiService hsPharmacyApiServices, IJalriVikApiServices jalriVikapiservices, IJalriVikDBServices jalriVikdbservices, ILastRefreshDBServices lastrefreshDBServices)
        {
            OffersLayout = false;
            _UserDoctorDbServices = UserDoctorDbServices;
            _hsPharmacyApiServices = hsPharmacyApiServices;
            _hsPharmacyDBServices = hsPharmacyDBServices;
            _jalriVikapiservices = jalriVikapiservices;
            _lastrefreshDBServices = lastrefreshDBServices;
            _userInfoAPIservices = userInfoAPIservices;
            PrevView = false;
            NextView = false;
            FromDB();
        }
        /// <summary>
        /// Performs four awaited database reads, three keyed by CompareResponseID, then binds and
        /// sets the buttons. With three compare entries, position 0 gives Prev hidden and Next
        /// shown, position 1 shows both, and position 2 gives Prev shown and Next hidden. Callers
        /// do not wait for it, because it is async void.
        /// </summary>
        public async void FromDB()
        {
            // Reads the whole compare table; this method uses it only to check that it is not
            // empty.
            _comparepharmacyListFromDB = await _hsPharmacyDBServices.GetcomparepharmacydetailsFromDB();
            OrderRespondedDetails = await _hsPharmacyDBServices.getOrderRespondedDetailsFromDB(ApiConstants.CompareResponseID);
            _comparepharmacydetails = await _hsPharmacyDBServices.GetcomparepharmacydetailsFromDBbyID(ApiConstants.CompareResponseID);
            OffersFromDB = await _hsPharmacyDBServices.GetcompareofferdetailsFromDBbyID(ApiConstants.CompareResponseID);
            if (OffersFromDB.Count > 0)
            {
                OffersLayout = true;
            }
            // The binding below indexes element 0 of both lists, so it runs only when a compare
            // row and the response's details exist.
            if (_comparepharmacydetails.Count > 0 && OrderRespondedDetails.Count > 0)
            {
                compareprofilebinding();
            }
            // Both lists must be non-empty. With a one-entry list, position 0 is also Count - 1,
            // so both buttons end up hidden.
            if (_comparepharmacyListFromDB.Count > 0 && ApiConstants.comparepharmacydetailsConstant.Count > 0)
            {
                PrevView = false;
                NextView = false;
                if (ApiConstants.CompareResponseTempID == 0)
                {
                    PrevView = false;
                }
                else
                {
                    PrevView = true;
                }
                if (ApiConstants.CompareResponseTempID == ApiConstants.comparepharmacydetailsConstant.Count() - 1)
                {
                    NextView = false;
                }
                else
                {
                    NextView = true;
                }
            }
        }
        string _GSTAmount;
        public string GSTAmount
        {
            get
            {
                return _GSTAmount;
            }
            set
            {
                _GSTAmount = value;
                RaisePropertyChanged(() => GSTAmount);
            }
        }
        string _PromoDiscountPrice;
        public string PromoDiscountPrice
        {
            get
            {
                return _PromoDiscountPrice;
            }
            set
            {
                _PromoDiscountPrice = value;
                RaisePropertyChanged(() => PromoDiscountPrice);
            }
        }
        string _DeliveryCharges;
        public string DeliveryCharges
        {
            get
            {
                return _DeliveryCharges;
            }
            set
            {
                _DeliveryCharges = value;
                RaisePropertyChanged(() => DeliveryCharges);
            }
        }
        string _GstPercentValue;
        public string GstPercentValue
        {
            get
            {
                return _GstPercentValue;
            }
            set
            {
                _GstPercentValue = value;
                RaisePropertyChanged(() => GstPercentValue);
            }
        }
        /// <summary>
        /// Expects both _comparepharmacydetails and OrderRespondedDetails to be non-empty, which
        /// FromDB checks first, and reads only element 0 of each. It is async void because of the
        /// awaited prescription read.
        /// </summary>
        public async void compareprofilebinding()
        {
            PharmacyName = _comparepharmacydetails[0].PharmacyName;
            Availability = _comparepharmacydetails[0].Availability;
            Price = _comparepharmacydetails[0].TotalPrice.ToString();
            DiscountValue = _comparepharmacydetails[0].DiscountValue.ToString();
            AdditionalDiscount = _comparepharmacydetails[0].AdditionalDiscountValue.ToString();
            // Adds the two discounts as numbers before turning them into text: a discount of 20
            // and an additional discount of 5 give "25".
            DiscountYouSaved = (_comparepharmacydetails[0].DiscountValue + _comparepharmacydetails[0].AdditionalDiscountValue).ToString();

            // These three values are already strings and are copied without conversion.
            DeliveryCharges = OrderRespondedDetails[0].DeliveryCharges;
            GSTAmount = OrderRespondedDetails[0].GSTAmount;
            PromoDiscountPrice = OrderRespondedDetails[0].PromoDiscountPrice;

            // The "%" and spaces are stripped only to test whether a real value is present. The
            // displayed text keeps its original form: "12 %" tests as "12" and is shown as "12 %".
            // A null or empty value or the literal text "null" is shown as "0 %".
            string GstPercentValue_Spilt = (OrderRespondedDetails[0].GstPercentValue ?? "").Replace("%", "").Trim(' ');

            if ((GstPercentValue_Spilt != null) && (GstPercentValue_Spilt != "") && (GstPercentValue_Spilt != "null"))
            {
                GstPercentValue = OrderRespondedDetails[0].GstPercentValue;
            }
            else
            {
                GstPercentValue = "0 %";
            }

            EstimatedDeliveryTime = _comparepharmacydetails[0].DeliveryTill;
            Remarks = _comparepharmacydetails[0].Remarks;
            RatingValue = _comparepharmacydetails[0].Rating;
            // When called from FromDB this already holds.
            if (OrderRespondedDetails.Count > 0)
            {
                // Looks up the prescription through the response's MedicinePrescriptionID.
                PrescriptionDB = await _UserDoctorDbServices.getMyPrescriptionBypresId(OrderRespondedDetails[0].MedicinePrescriptionID);

                Location = OrderRespondedDetails[0].Locality + "," + OrderRespondedDetails[0].Kilometers + "Km";
                ImageUrl = OrderRespondedDetails[0].PhotolocalPath;
                PhoneNo = OrderRespondedDetails[0].CountryCode + " " + OrderRespondedDetails[0].Phone;
                if (OrderRespondedDetails[0].Is24Hours == false)
                {
                    PharmacyTimings = OrderRespondedDetails[0].FromTime + " - " + OrderRespondedDetails[0].ToTime;
                }
                else
                {
                    PharmacyTimings = "24 Hours";
                }

                DeliveryTo = OrderRespondedDetails[0].DeliveryAddress;
                // The photo bytes, image name and large image URL go into shared static fields
                // rather than bindable properties, so screens opened afterwards can read them.
                ApiConstants.PharmacyImage = OrderRespondedDetails[0].bytes;
                ApiConstants.PhotoFullimgname = OrderRespondedDetails[0].ImageName;
                ApiConstants.PhotoFullURLforPharmacy = OrderRespondedDetails[0].LargeImgBlobURL;

            }
        }

        /// <summary>
        /// Sends CompareResponseID with a fixed language and a fixed refresh date. A non-empty
        /// reply is stored locally, the last-refresh record is updated and the screen reloads; an
        /// empty reply only reloads from the database. It returns true only when the insert
        /// succeeded; offline it reports an error and returns false.
        /// </summary>
        public async Task<bool> GetOrderRespondedDetailsAsync()
        {
            bool result = false;
            string PharmacyListUrl = ApiConstants.GetDetailsOfPrescriptionByRespondedPharmacy;
            JObject RespondedPharmaciesListParams = new JObject();
            RespondedPharmaciesListParams.Add("MedicineResponseID", ApiConstants.CompareResponseID);
            RespondedPharmaciesListParams.Add("LanguageType", "English");
            RespondedPharmaciesListParams.Add("RefreshDateTime", "2016-01-01");
            if (Utils.CheckInternet().Result)
            {
                MyRespondedPharmaciesListapi = await Services.WebApi.WebApiServices.PharmacyApiServices.GetResponPharmacyListFromApi(RespondedPharmaciesListParams, PharmacyListUrl);
                try
                {
                    // Exceptions inside this try are caught and dropped, and the method then
                    // returns result as set so far.
                    if (MyRespondedPharmaciesListapi.ObjDetailsofPrescriptionList != null && MyRespondedPharmaciesListapi.ObjDetailsofPrescriptionList.Count > 0)
                    {
                        lastrefreshapi l = new lastrefreshapi();
                        // Selects the last-refresh entry for API id 167 twice and takes the name
                        // and id from the first match each time; an empty selection throws on [0],
                        // which the catch below absorbs.
                        l.apiname = _lastrefreshDBServices.SelectWithApiID(167)[0].apiname;
                        l.id = _lastrefreshDBServices.SelectWithApiID(167)[0].id;
                        // The new refresh time is the RefreshDateTime of the first returned item.
                        l.lastupdateddate = MyRespondedPharmaciesListapi.ObjDetailsofPrescriptionList[0].RefreshDateTime;
                        // The folder is created or opened for the response's thumbnail bytes and
                        // handed to the insert.
                        IFolder rootFolderNewfolder = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("respondedpharmacyFolder");
                        result = await _hsPharmacyDBServices.InsertOrderRespondedPharmacieswithPrescriptionDetailsListAsync(MyRespondedPharmaciesListapi, rootFolderNewfolder);
                        // The last-refresh record is written whether or not the insert succeeded.
                        _lastrefreshDBServices.UpdateLastRefresh(l);
                        if (result == true)
                        {
                            // Reloads the details and prescription right away, before FromDB reads
                            // them again.
                            OrderRespondedDetails = await _hsPharmacyDBServices.getOrderRespondedDetailsFromDB(ApiConstants.CompareResponseID);
                            PrescriptionDB = await _UserDoctorDbServices.getMyPrescriptionBypresId(OrderRespondedDetails[0].MedicinePrescriptionID);
                            FromDB();
                        }

                    }
                    else
                    {
                        FromDB();
                    }
                }
                catch (Exception ex)
                {
                    ex.Message.ToString();
                }

            }
            else
            {
                ReportError("Please Connect to Internet");
            }

            return result;
        }
        /// <summary>
        /// Copies CompareResponseID into OrderRespondID so the confirm screen works on the response
        /// shown here. It then closes this screen, sets IsComparephar to true and opens the confirm
        /// list.
        /// </summary>
        public void ConfirmCommand()
        {
            ApiConstants.OrderRespondID = ApiConstants.CompareResponseID;
            if (ConfirmOrderRemarks == "" || ConfirmOrderRemarks == null)
            {
                ApiConstants.ConfirmOrderRemarks = "";
            }
            else
            {
                ApiConstants.ConfirmOrderRemarks = ConfirmOrderRemarks;
            }
            Close(this);
            ApiConstants.IsComparephar = true;
            ShowViewModel<ConfirmOrderDetailsListViewModel>();
        }
        public void RejectCommand()
        {
        }
        /// <summary>
        /// Needs a non-empty _comparepharmacydetails; it marks the origin "Compare" and passes the
        /// response ID through OrderRespondID.
        /// </summary>
        public void ShowDetailsCommand()
        {
            ApiConstants.ResponseNavigationFrom = "Compare";
            ApiConstants.OrderRespondID = _comparepharmacydetails[0].MedicineResponseID;
            ShowViewModel<OrderRespondedDetailsViewModel>();
        }

        #region Button Next Prev Clicks

        /// <summary>
        /// Moves one position forward in comparepharmacydetailsConstant. At position 1 of five
        /// entries the index becomes 2 and entry 2's MedicineResponseID becomes CompareResponseID.
        /// Precondition: the next position must be a valid index, because the index is used without
        /// comparing it to the list length; NextView is false at the last position.
        /// </summary>
        public void NextClick()
        {
            int i = ApiConstants.CompareResponseTempID;
            if (ApiConstants.CompareResponseTempID > 0)
            {
                if (ApiConstants.comparepharmacydetailsConstant.Count == (ApiConstants.CompareResponseTempID - 1))
                {
                    NextView = false;
                    PrevView = true;
                    i = ApiConstants.CompareResponseTempID + 1;

                    _comparepharmacyListFromDB = ApiConstants.comparepharmacydetailsConstant;
                    objpharmacydetails = _comparepharmacyListFromDB[i];
                    ApiConstants.CompareResponseID = objpharmacydetails.MedicineResponseID;
                    FromDB();
                    if (_comparepharmacyListFromDB.Count > 0)
                    {
                        NextView = false;
                        PrevView = false;
                        if (ApiConstants.CompareResponseTempID == 0)
                        {
                            PrevView = false;
                        }
                        else
                        {
                            PrevView = true;
                        }
                        if (ApiConstants.CompareResponseTempID == ApiConstants.comparepharmacydetailsConstant.Count() - 1)
                        {
                            NextView = false;
                        }
                        else
                        {
                            NextView = true;
                        }
                    }
                }
                else
                {
                    ApiConstants.CompareResponseTempID = i + 1;
                    _comparepharmacyListFromDB = ApiConstants.comparepharmacydetailsConstant;
                    objpharmacydetails = _comparepharmacyListFromDB[i + 1];
                    ApiConstants.CompareResponseID = objpharmacydetails.MedicineResponseID;
                    // FromDB is not awaited, so the button block below runs at once with the new
                    // position, and FromDB sets the same flags again when it finishes.
                    FromDB();
                    if (_comparepharmacyListFromDB.Count > 0)
                    {
                        NextView = false;
                        PrevView = false;
                        if (ApiConstants.CompareResponseTempID == 0)
                        {
                            PrevView = false;
                        }
                        else
                        {
                            PrevView = true;
                        }
                        if (ApiConstants.CompareResponseTempID == ApiConstants.comparepharmacydetailsConstant.Count() - 1)
                        {
                            NextView = false;
                        }
                        else
                        {
                            NextView = true;
                        }
                    }
                }
            }
            else
            {
                // The chained assignment sets both the shared position and the local index: from 0
                // both become 1, and entry 1 is loaded.
                i = ApiConstants.CompareResponseTempID = i + 1;
                _comparepharmacyListFromDB = ApiConstants.comparepharmacydetailsConstant;
                objpharmacydetails = _comparepharmacyListFromDB[i];
                ApiConstants.CompareResponseID = objpharmacydetails.MedicineResponseID;
                FromDB();
                if (_comparepharmacyListFromDB.Count > 0)
                {

                    NextView = false;
                    PrevView = false;
                    if (ApiConstants.CompareResponseTempID == 0)
                    {
                        PrevView = false;
                    }
                    else
                    {
                        PrevView = true;
                    }
                    if (ApiConstants.CompareResponseTempID == ApiConstants.comparepharmacydetailsConstant.Count() - 1)
                    {
                        NextView = false;
                    }
                    else
                    {
                        NextView = true;
                    }
                }
            }

        }

        /// <summary>
        /// At position 0 it reloads entry 0 without moving; otherwise it steps back one position.
        /// From position 2 of three entries it moves to 1 and shows both buttons.
        /// </summary>
        public void PrevClick()
        {
            int i = ApiConstants.CompareResponseTempID;
            if (ApiConstants.CompareResponseTempID == 0)
            {
                _comparepharmacyListFromDB = ApiConstants.comparepharmacydetailsConstant;
                objpharmacydetails = _comparepharmacyListFromDB[ApiConstants.CompareResponseTempID];
                ApiConstants.CompareResponseID = objpharmacydetails.MedicineResponseID;
                FromDB();
                NextView = false;
                PrevView = false;
                if (ApiConstants.CompareResponseTempID == 0)
                {
                    PrevView = false;
                }
                else
                {
                    PrevView = true;
                }
                if (ApiConstants.CompareResponseTempID == ApiConstants.comparepharmacydetailsConstant.Count() - 1)
                {
                    NextView = false;
                }
                else
                {
                    NextView = true;
                }
            }
            else
            {
                ApiConstants.CompareResponseTempID = ApiConstants.CompareResponseTempID - 1;
                _comparepharmacyListFromDB = ApiConstants.comparepharmacydetailsConstant;
                objpharmacydetails = _comparepharmacyListFromDB[ApiConstants.CompareResponseTempID];
                ApiConstants.CompareResponseID = objpharmacydetails.MedicineResponseID;
                FromDB();
                if (_comparepharmacyListFromDB.Count > 0)
                {

                    NextView = false;
                    PrevView = false;
                    if (ApiConstants.CompareResponseTempID == 0)
                    {
                        PrevView = false;
                    }
                    else
                    {
                        PrevView = true;
                    }
                    if (ApiConstants.CompareResponseTempID == ApiConstants.comparepharmacydetailsConstant.Count() - 1)
                    {
                        NextView = false;
                    }
                    else
                    {
                        NextView = true;
                    }
                }
            }

        }
        #endregion
        /// <summary>
        /// Resolves IErrorReporter from the MvvmCross container on each call; it is used for the
        /// success message as well as for errors.
        /// </summary>
        public void ReportError(String error)
        {
            var errorReporter = MvvmCross.Platform.Mvx.Resolve<IErrorReporter>();
            errorReporter.ReportError(error);
        }
        #region Reject Order api Calling

        /// <summary>
        /// Rejects the response in OrderRespondID, not CompareResponseID; ConfirmCommand and
        /// ShowDetailsCommand set that field. On server success it notifies through the order
        /// notification service and marks the local row rejected, and it returns true only when the
        /// server reports success.
        /// </summary>
        public async Task<bool> UpdateRejectPharmacy()
        {
            bool result = false;

            string UpdateRejectPharmacyUrl = ApiConstants.UpdateRejectResponsePharmacyURL;
            JObject jsonparam = new JObject();
            jsonparam.Add("MedicineResponseID", ApiConstants.OrderRespondID);
            jsonparam.Add("LanguageType", "English");
            jsonparam.Add("RefreshDateTime", "2016-01-01");
            SuccessResult SuccesResult = new SuccessResult();
            SuccesResult = await _userInfoAPIservices.GetSuccessResultDetailsAsyncFromAPI(jsonparam, UpdateRejectPharmacyUrl);
            if (SuccesResult != null)
            {
                if (SuccesResult.IsSuccessful == true)
                {
                    result = SuccesResult.IsSuccessful;
                    // Uses static database helpers instead of the injected services.
                    LoginDetailsFromDB = UserInfoDBServices.GetUserLoginDetailsfromDB_static();
                    List<respondedpharmacieslist> respondedpharmacylist = new List<respondedpharmacieslist>();
                    respondedpharmacylist = await PharmacyDBServices.getRespondedPharmaciesDBStatic();
                    // The notification is sent only when a stored responded pharmacy matches the
                    // rejected response.
                    ObjResponselist = respondedpharmacylist.Where(x => x.MedicineResponseID == ApiConstants.OrderRespondID).ToList();
                    if (ObjResponselist.Count > 0)
                    {
                        JArray UserNameArray = new JArray();
                        UserNameArray.Add("U-" + LoginDetailsFromDB[0].userid);
                        JObject jsonparam1 = new JObject();
                        string NotificationURL = ApiConstants.SendOrdByUserNotification;
                        jsonparam1.Add("messagetype", "OrdRejUser");
                        jsonparam1.Add("Userid", LoginDetailsFromDB[0].userid);
                        jsonparam1.Add("RoleID", LoginDetailsFromDB[0].roleid);
                        jsonparam1.Add("UserName", LoginDetailsFromDB[0].username);
                        jsonparam1.Add("PharmaID", ObjResponselist[0].PharmacyID);
                        jsonparam1.Add("MedRequestID", ObjResponselist[0].MedicineRequestID);
                        await Services.WebApi.WebApiServices.MedicineDeliveryApiServices.SendOrdFeedNotification(jsonparam1, NotificationURL);
                    }
                    try
                    {
                        // Updates the row through the shared connection; the ? placeholder binds
                        // OrderRespondID as a parameter. The success message comes after the
                        // update, so a failed update is caught and no message is shown.
                        ApiConstants._gbconnection.Execute("Update respondedpharmacieslist set Status ='Order Rejected' where MedicineResponseID = ?", ApiConstants.OrderRespondID);
                        ReportError("Order has been Rejected Successfully...");
                    }
                    catch (Exception ex)
                    {
                        ex.Message.ToString();
                    }
                }
                else
                {
                    result = false;
                    // Shows the server's message when it is present and is not the literal text
                    // "null", and a generic message otherwise.
                    if (SuccesResult.ErrorMessage != null && SuccesResult.ErrorMessage != "" && SuccesResult.ErrorMessage != "null")
                    {
                        ReportError(SuccesResult.ErrorMessage.ToString());
                    }
                    else
                    {
                        ReportError("Order Rejecting Failed, Please Try Again...");
                    }
                }
            }
            else
            {
                // A null reply from the service counts as a failure and shows the generic message.
                result = false;
                ReportError("Order Rejecting Failed, Please Try Again...");
            }
            return result;
        }

        #endregion
    }
}
