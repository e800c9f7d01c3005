/*
 * Backs a pharmacy profile screen that shows one pharmacy's contact details, opening hours, image
 * and promotional offers, in one of two modes chosen by the static ApiConstants.FromPharmacyList
 * flag. The constructor starts two async loads without awaiting them. PharmacydetailsListModel
 * binds the profile, either from the in-memory list in list mode or from the local database with
 * an API fallback in offers mode. Pharmacyofferslist loads offers, either from the API in list
 * mode or from the database with an API fallback. In list mode, Prev and Next step through
 * ApiConstants.PharmacydetailsListConstant, using ApiConstants.PharmacyIDtempPosID as a shared
 * cursor, and each step rebinds the profile and refetches offers; GoToHome resets the shared
 * ApiConstants state and three static events let views close or react to pages.
 */
using CynoRex.Models.WebApiModelAsync;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.WebApi.WebApiInterfaces;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using System.Threading.Tasks;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.ViewModels.Base;

namespace CynoRex.ViewModels
{
   /// <summary>
   /// Every bound property raises PropertyChanged through MvxViewModel so the view refreshes. The
   /// boolean properties ending in View, plus listView and offersView, only switch controls on and
   /// off and hold no pharmacy data.
   /// </summary>
   public class  PharmacyProfileViewModel : MvxViewModel
    {
       
        /// <summary>
        /// Created on the first read of GoBackToHomeCommand and reused after that, so every binding
        /// shares one command instance; the other command properties below follow the same lazy
        /// pattern.
        /// </summary>
        MvxCommand _goBackToHome;
        public ICommand GoBackToHomeCommand
        {
            get
            {
                _goBackToHome = _goBackToHome ?? new MvxCommand(GoToHome);
                return _goBackToHome;
            }
        }
        public void GoToHome()
        {
            // Resets the static navigation and selection state that other view models share. Ids
            // and the cursor go to 0, strings go to empty, IsWithPrescription goes back to true
            // and IsPrescList to false, and the offer, OTC, selected-pharmacy and pharmacy-id
            // collections are emptied.
            ApiConstants.MyMedicineId = 0;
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
            ApiConstants.MyMedicineId = 0;
            ApiConstants.Temp_OTC = new List<medicineotctable>();
            ApiConstants.SelectedPharmacyList.Clear();
            ApiConstants.jaPharmacyIds.Clear();
            ApiConstants.PharmacydetailsListConstant.Clear();
            //to close two or three page over a page
            ClosePageCalling();
            //Finish page
            Close(this);
            // Navigates home last, after ClickDone subscribers have run and this view model has
            // been closed; no navigation parameters are passed.
            ShowViewModel<MainViewModel>(null, null, null);
        }


        public delegate void ClickDoneEvent(object sender, EventArgs args);
        /// <summary>
        /// Static, so handlers are shared by every instance of this view model. A handler
        /// registered once receives ClickDone from whichever instance raises it, with that instance
        /// as sender.
        /// </summary>
        public static event ClickDoneEvent ClickDone;
        protected virtual void OnClickDone()
        {
            // With no subscribers the event is null and nothing is raised.
            if (ClickDone != null)
            {
                ClickDone(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// Public entry point for raising ClickDone, whose raiser is protected virtual; GoToHome
        /// calls it before closing.
        /// </summary>
        public void ClosePageCalling()
        {
            OnClickDone();
        }

        MvxCommand _goBackToBackCommand;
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
            // Only closes this view model, leaving every ApiConstants value as it is, unlike
            // GoToHome.
            Close(this);
        }


        public void ReportError(string error)
        {
            // The reporter is resolved from the MvvmCross IoC container on each call rather than
            // injected.
            Mvx.Resolve<IErrorReporter>().ReportError(error);
        }
        private string _PharmacyName;
        public string PharmacyName
        {
            get { return _PharmacyName; }
            set { _PharmacyName = value; RaisePropertyChanged(() => PharmacyName); }
        }

        private string _ContactNumber;

        public string ContactNumber
        {
            get { return _ContactNumber; }
            set { _ContactNumber = value; RaisePropertyChanged(() => ContactNumber); }
        }

        private string _ContactName;
        public string ContactName
        {
            get { return _ContactName; }
            set { _ContactName = value; RaisePropertyChanged(() => ContactName); }
        }

        private string _Email;

        public string Email
        {
            get { return _Email; }
            set { _Email = value; RaisePropertyChanged(() => Email); }
        }

        private string _LicenseNumber;

        public string LicenseNumber
        {
            get { return _LicenseNumber; }
            set { _LicenseNumber = value; RaisePropertyChanged(() => LicenseNumber); }
        }

        private string _Description;

        public string Description
        {
            get { return _Description; }
            set { _Description = value; RaisePropertyChanged(() => Description); }
        }

        private string _Offers;

        public string Offers
        {
            get { return _Offers; }
            set { _Offers = value; RaisePropertyChanged(() => Offers); }
        }
        private string _Address;

        public string Address
        {
            get { return _Address; }
            set { _Address = value; RaisePropertyChanged(() => Address); }
        }
        /// <summary>
        /// Image bytes for the view. BindItemFromOrders uses the stored bytes, BindItem uses
        /// ThumbNailBytes and BindNPitem uses the decoded Base64 ThumbNail. Each binder keeps the
        /// old value when it has no image.
        /// </summary>
        private byte[] _byteArray;

        public byte[] byteArray
        {
            get { return _byteArray; }
            set { _byteArray = value; RaisePropertyChanged(() => byteArray); }
        }

        private byte[] _bytes;

        public byte[] bytes
        {
            get { return _bytes; }
            set { _bytes = value; RaisePropertyChanged(() => bytes); }
        }
        private string _FromandTotime;

        /// <summary>
        /// Opening-hours label: "24 Hrs" for all-day pharmacies, otherwise "from - to" built with
        /// GetAMPM.
        /// </summary>
        public string FromandTotime
        {
            get { return _FromandTotime; }
            set { _FromandTotime = value; RaisePropertyChanged(() => FromandTotime); }
        }
        private string _Location;

        public string Location
        {
            get { return _Location; }
            set { _Location = value; RaisePropertyChanged(() => Location); }
        }
       

        private bool _RequestClick;
        public bool RequestClick
        {
            get { return _RequestClick; }
            set
            {
                _RequestClick = value;
                RaisePropertyChanged(() => RequestClick);
            }
        }
        private bool _AlreadyRequested;
        public bool AlreadyRequested
        {
            get { return _AlreadyRequested; }
            set
            {
                _AlreadyRequested = value;
                RaisePropertyChanged(() => AlreadyRequested);
            }
        }
        private bool _listView;

        /// <summary>
        /// listView and offersView are always set as a pair, so one is true and the other false
        /// once a load picks its mode; both start false in the constructor.
        /// </summary>
        public bool listView
        {
            get { return _listView; }
            set { _listView = value; RaisePropertyChanged(() => listView); }
        }
        private bool _offersView;

        public bool offersView
        {
            get { return _offersView; }
            set { _offersView = value; RaisePropertyChanged(() => offersView); }
        }


       
        /// <summary>
        /// Binds the profile part of the screen. It is async void and the constructor starts it
        /// without awaiting, so it runs alongside Pharmacyofferslist, and both write
        /// PharmacyofferList and PharmacyProfileFromAPI in offers mode.
        /// </summary>
        public async void PharmacydetailsListModel()
        {
            try
            {
                // List mode uses the in-memory ApiConstants.PharmacyProfileDetails and allows
                // Prev/Next stepping. Any other value of FromPharmacyList, including empty, takes
                // the offers branch.
                if (ApiConstants.FromPharmacyList == "Yes")//click on promotionalslikeview in pharmasearch screen
                {
                    listView = true;
                    offersView = false;
                    // Select single pharmacy profile details related data from referance list
                    PharmacydetailsList = ApiConstants.PharmacyProfileDetails.ToList();
                    // BindItem is async void and not awaited, so its field assignments can finish
                    // after the visibility flags below are set.
                    BindItem();
                    // Prev is hidden at the first position. For example, cursor 0 hides Prev and
                    // any higher cursor shows it.
                    if (ApiConstants.PharmacyIDtempPosID == 0)
                    {
                        PrevView = false;
                    }
                    else
                    {
                        PrevView = true;
                    }
                    // Next is hidden at the last position. For example, cursor 2 in a 3-item list
                    // equals Count - 1 and hides Next, while cursor 0 in a 1-item list hides both
                    // Prev and Next.
                    if (ApiConstants.PharmacyIDtempPosID == ApiConstants.PharmacydetailsListConstant.Count() - 1)
                    {
                        NextView = false;
                    }
                    else
                    {
                        NextView = true;
                    }
                    if (PharmacydetailsList.Count > 0)
                    {
                        // When the screen is reached from the order summary, all action and
                        // navigation buttons are hidden and the method returns, overriding the
                        // Prev/Next values just computed.
                        if (ApiConstants.orderSummary == "Yes")
                        {
                            RequestquoteView = false;
                            AlreadyRequestedView = false;
                            NextView = false;
                            PrevView = false;
                            return;
                        }
                        else if (PharmacydetailsList[0].IsUserPharmacyRequested == true)
                        {
                            // Exactly one of the already-requested marker and the request-quote
                            // button is shown, chosen by the first profile's
                            // IsUserPharmacyRequested.
                            AlreadyRequestedView = true;
                            RequestquoteView = false;
                        }
                        else
                        {
                            RequestquoteView = true;

                            AlreadyRequestedView = false;
                        }
                    }
                }
                else
                {
                    //click on offers button in pharmasearch screen
                    listView = false;
                    offersView = true;
                    // Offers details view controlles
                    NextView = false;
                    PrevView = false;
                    RequestquoteView = false;
                    AlreadyRequestedView = false;
                    // The profile is read from the local database first, keyed by
                    // ApiConstants.PharmacyIDtemp. Only an empty result triggers the API call,
                    // which stores the data and binds it itself.
                    objPharmacyListdata = await _iPharmacyDBServices.GetPharmacystorefrombdate(ApiConstants.PharmacyIDtemp);
                    if (objPharmacyListdata.Count > 0)
                    {
                        BindItemFromOrders(objPharmacyListdata);
                    }
                    else
                    {
                        // Awaited, so the offers query that follows runs only after the profile
                        // has been fetched, stored and bound.
                        await GetPharmacyProfileDetailsList();
                    }

                    //Getting Pharmacy promo offers frm DB
                    PharmacyofferList = await _iPharmacyDBServices.GetPharmacyOffersdetailsListFromDBbyID(ApiConstants.PharmacyIDtemp);
                }

            }
            catch (Exception ex)
            {
                // Reading Message has no effect; the exception is discarded and the screen keeps
                // whatever was bound before the failure.
                ex.Message.ToString();
            }
        }

        /// <summary>
        /// Fetches the profile for ApiConstants.PharmacyIDtemp from the API, stores it in the local
        /// database with its images, records the refresh date and rebinds from the database.
        /// Returns the database insert result, or false when nothing is inserted or anything
        /// throws.
        /// </summary>
        public async Task<bool> GetPharmacyProfileDetailsList()
        {
            bool Pharmacyresult = false;
            try
            {
                // The request body holds the pharmacy id plus fixed language, refresh-date and
                // role values, the same on every call.
                JObject jsonParam = new JObject();
                jsonParam.Add("PharmacyID", ApiConstants.PharmacyIDtemp);
                jsonParam.Add("LanguageType", "English");
                jsonParam.Add("RefreshDateTime", "2016-01-01");
                jsonParam.Add("RoleId", 3);
                string SubUrl = ApiConstants.GetEmpanelledPharmacy;
                PharmacyProfileFromAPI = await _hsPharmacyApiServices.GetMyPharmacyListFromApi(jsonParam, SubUrl);

                if (PharmacyProfileFromAPI.ObjPharmacyDetailsList.Count > 0 && PharmacyProfileFromAPI.ObjPharmacyDetailsList != null && PharmacyProfileFromAPI != null)
                {
                   
                    // Updates the last-refresh row looked up by API id 171, copying its name and
                    // id and dating it with the first returned pharmacy's RefreshDateTime.
                    // Indexing [0] needs that row to exist; otherwise the catch ends the method
                    // and it returns false.
                    lastrefreshapi lastrefresh = new lastrefreshapi();
                    lastrefresh.apiname = _lastrefreshDBServices.SelectWithApiID(171)[0].apiname;
                    lastrefresh.id = _lastrefreshDBServices.SelectWithApiID(171)[0].id;
                    lastrefresh.lastupdateddate = PharmacyProfileFromAPI.ObjPharmacyDetailsList[0].RefreshDateTime;
                   //inserting pharmacyprofile to local db
                    var folder = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("PharmacyProfileBytesImages");
                   Pharmacyresult = await _iPharmacyDBServices.InsertPharmacyListrespondedFromDB(PharmacyProfileFromAPI, folder);
                    // The refresh date is updated only after the insert has been awaited.
                    _lastrefreshDBServices.UpdateLastRefresh(lastrefresh);
                    //getting pharmacy profile from local db
                    objPharmacyListdata = await _iPharmacyDBServices.GetPharmacystorefrombdate(ApiConstants.PharmacyIDtemp);
                    // Binding from the re-read database rows gives the same
                    // Pharmacydetailsresponded shape that the cached path in
                    // PharmacydetailsListModel binds.
                    BindItemFromOrders(objPharmacyListdata);
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
            return Pharmacyresult;
        }

        /// <summary>
        /// Copies the first database row into the bound properties; any further rows are ignored
        /// and an empty list changes nothing. The image comes from the stored bytes and the local
        /// file path saved at insert time.
        /// </summary>
        private void BindItemFromOrders(List<Pharmacydetailsresponded> objPharmacyListdata)
        {
            try
            {
                if (objPharmacyListdata.Count > 0)
                {
                    PharmacyName = objPharmacyListdata[0].pharmacyName;
                    SelectPharmacyID = objPharmacyListdata[0].PharmacyID;
                    ContactName = objPharmacyListdata[0].contactname;
                    // The country code and phone are joined directly, with no space or separator.
                    ContactNumber = objPharmacyListdata[0].CountryCode + objPharmacyListdata[0].Phone;
                    Email = objPharmacyListdata[0].EMail;
                    LicenseNumber = objPharmacyListdata[0].License;
                    Address = objPharmacyListdata[0].Location;
                    Description = objPharmacyListdata[0].Description;
                    ApiConstants.PhotoFullURLforPharmacyImage = objPharmacyListdata[0].LargeImgBlobURL;
                    PharmaFilePath = objPharmacyListdata[0].ImageName;
                    PharmaLoalFilePath = objPharmacyListdata[0].PharmacyPhotolocalfilepath;
                    // Builds locality, comma, distance and " kms"; for example, Locality "Market"
                    // with Kilometers 3 gives "Market,3 kms".
                    Location = objPharmacyListdata[0].Locality + "," + objPharmacyListdata[0].Kilometers.ToString() + " kms";
                    
                    // When the pharmacy is not open all day, both times go through GetAMPM. If
                    // either time is an empty string, both halves stay empty and the label becomes
                    // just " - ".
                    if (objPharmacyListdata[0].Is24Hours == false)
                    {
                        string fromstring = "";
                        string tostring = "";
                        if (objPharmacyListdata[0].FromTime != "" && objPharmacyListdata[0].ToTime != "")
                        {
                            // GetAMPM throws on text TimeSpan cannot parse. Here the surrounding
                            // catch absorbs it, and the hours label and image are then not set.
                            fromstring = GetAMPM(objPharmacyListdata[0].FromTime);
                            tostring = GetAMPM(objPharmacyListdata[0].ToTime);
                        }
                        FromandTotime = fromstring + " - " + tostring;
                    }
                    else
                    {
                        FromandTotime = "24 Hrs";
                    }
                    // byteArray keeps its previous value when the stored array is empty.
                    if (objPharmacyListdata[0].bytes.Length != 0)
                    {
                        byteArray = objPharmacyListdata[0].bytes;
                    }
                }

            }
            catch(Exception ex)
            {
                ex.Message.ToString();
            }
        }

        /// <summary>
        /// Same binding as BindItemFromOrders, but from the in-memory API model at
        /// PharmacydetailsList[0]. The thumbnail bytes are first written to a file in
        /// PharmaImFolder and that file's path is bound; without bytes the path is set to the
        /// res:default_image marker.
        /// </summary>
        public async void BindItem()
        {
            if (PharmacydetailsList.Count > 0)
            {
                // The folder is created before any property is set, so none of the bindings below
                // happen until this await completes.
                var folder = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("PharmaImFolder");
                PharmacyName = PharmacydetailsList[0].PharmacyName;
                ContactName = PharmacydetailsList[0].ContactName;
                SelectPharmacyID = PharmacydetailsList[0].PharmacyID;
                ContactNumber = PharmacydetailsList[0].CountryCode + PharmacydetailsList[0].Phone;
                Email = PharmacydetailsList[0].EMail;
                LicenseNumber = PharmacydetailsList[0].License;
                Address = PharmacydetailsList[0].Location;
                Description = PharmacydetailsList[0].Description;
                ApiConstants.PhotoFullURLforPharmacyImage = PharmacydetailsList[0].LargeImgBlobURL;
                PharmaFilePath = PharmacydetailsList[0].ImageName;
                if (PharmacydetailsList[0].ThumbNailBytes != null)
                {
                    // The file-name argument is the same for every pharmacy bound here and in
                    // BindNPitem.
                    PharmaLoalFilePath = await PCLHsFileSystem.StoreThumbnailImagesFile_Bytes(folder, PharmacydetailsList[0].ThumbNailBytes, "MyReportsPhotos");
                }
                else
                {
                    PharmaLoalFilePath = "res:default_image";
                }
                Location = PharmacydetailsList[0].Locality + "," + PharmacydetailsList[0].Kilometers.ToString() + " kms";
               
              
                if (PharmacydetailsList[0].Is24Hours == false)
                {
                    string fromstring = "";
                    string tostring = "";
                    // Same hours rule as BindItemFromOrders; for example, FromTime "09:00" and
                    // ToTime "21:30" give "09:00 AM - 09:30 PM".
                    if (PharmacydetailsList[0].FromTime != "" && PharmacydetailsList[0].ToTime != "")
                    {
                        fromstring = GetAMPM(PharmacydetailsList[0].FromTime);
                        tostring = GetAMPM(PharmacydetailsList[0].ToTime);
                    }
                    FromandTotime = fromstring + " - " + tostring;
                   
                }
                else
                {
                    FromandTotime = "24 Hrs";
                }
                if (PharmacydetailsList[0].ThumbNailBytes != null)
                {
                    byteArray = PharmacydetailsList[0].ThumbNailBytes;
                }
                if (PharmacydetailsList.Count > 0)
                {
                    bool IsUserPharmacyRequested = PharmacydetailsList[0].IsUserPharmacyRequested;
                }
            }
        }
        /// <summary>
        /// Binding pharmacy profile details and other related data
        /// </summary>
        /// <param name="objpharmacydetails"></param>
        public async void BindNPitem(ObjPharmacyDetailsList objpharmacydetails)
        {
            // Binds one pharmacy chosen by Prev or Next. Unlike BindItem, it also keeps the raw
            // thumbnail in LargeImageBytes and raises FabClickDone through CallFromView. It also
            // decodes byteArray from the Base64 ThumbNail string instead of copying
            // ThumbNailBytes.
            var folder = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("PharmaImFolder");

            PharmacyName = objpharmacydetails.PharmacyName;
            ContactName = objpharmacydetails.ContactName;
            ContactNumber = objpharmacydetails.CountryCode + objpharmacydetails.Phone;
            Email = objpharmacydetails.EMail;
            LicenseNumber = objpharmacydetails.License;
            Address = objpharmacydetails.Location;
            Description = objpharmacydetails.Description;
            SelectPharmacyID = objpharmacydetails.PharmacyID;
            ApiConstants.PhotoFullURLforPharmacyImage = objpharmacydetails.LargeImgBlobURL;
                    PharmaFilePath = objpharmacydetails.ImageName;
                    if (objpharmacydetails.ThumbNailBytes != null)
                    {
                        PharmaLoalFilePath = await PCLHsFileSystem.StoreThumbnailImagesFile_Bytes(folder, objpharmacydetails.ThumbNailBytes, "MyReportsPhotos");
                    }
                    else
                    {
                        PharmaLoalFilePath = "res:default_image";
                    }
                    // Assigned even when null, so LargeImageBytes never holds the image of a
                    // previously shown pharmacy.
                    LargeImageBytes = objpharmacydetails.ThumbNailBytes;
                    Location = objpharmacydetails.Locality + "," + objpharmacydetails.Kilometers.ToString() + " kms";
                    // FabClickDone is raised partway through binding. Subscribers see the name,
                    // contact, image path and location already set, but not yet the hours label or
                    // byteArray.
                    CallFromView();
                    if (objpharmacydetails.Is24Hours == false)
                    {
                        string fromstring = "";
                        string tostring = "";
                        if (objpharmacydetails.FromTime != "" && objpharmacydetails.ToTime != "")
                        {
                            fromstring = GetAMPM(objpharmacydetails.FromTime);
                            tostring = GetAMPM(objpharmacydetails.ToTime);
                        }
                        FromandTotime = fromstring + " - " + tostring;
                       
                    }
                    else
                    {
                        FromandTotime = "24 Hrs";
                    }
                    if (objpharmacydetails.ThumbNail != null)
                    {
                        // Convert.FromBase64String throws FormatException on text that is not
                        // valid Base64.
                        byteArray = Convert.FromBase64String(objpharmacydetails.ThumbNail);
                    }
           bool  IsUserPharmacyRequested = objpharmacydetails.IsUserPharmacyRequested;
            
        }

       
        #region Global Declaration
        /// <summary>
        /// Online offers for list mode, filled from the API response by Pharmacyofferslist and
        /// offerslist. PharmacyofferList below holds the database-backed offers used in offers
        /// mode.
        /// </summary>
        private List<PharmacyOffers> _PharmacyofferdetailsList = new List<PharmacyOffers>();
        public List<PharmacyOffers> PharmacyofferdetailsList { get { return _PharmacyofferdetailsList; } set { _PharmacyofferdetailsList = value; RaisePropertyChanged(() => PharmacyofferdetailsList); } }
        private List<pharmacyofferdetails> _PharmacyofferList = new List<pharmacyofferdetails>();
        public List<pharmacyofferdetails> PharmacyofferList { get { return _PharmacyofferList; } set { _PharmacyofferList = value; RaisePropertyChanged(() => PharmacyofferList); } }


        MvxCommand<PharmacyOffers> _PharmacyofferdetailsListClick;
        public ICommand PharmacyofferdetailsClickCommand
        {
            get
            {
                _PharmacyofferdetailsListClick = _PharmacyofferdetailsListClick ?? new MvxCommand<PharmacyOffers>(OfferdetailsClick);
                return _PharmacyofferdetailsListClick;
            }
        }
        /// <summary>
        /// Opens the promotional offer details received through the online services
        /// </summary>
        /// <param name="item"></param>
        public void OfferdetailsClick(PharmacyOffers item)
        {
            // Passes the tapped online offer to the offer profile screen through static state. The
            // shared list is emptied so it holds exactly this offer, and the offer's id is stored
            // alongside it.
            ApiConstants.OnlineOfferDetailsList.Clear();
            ApiConstants.PharmacyofferdetailsId = item.PharmacyOfferID;
            ApiConstants.OnlineOfferDetailsList.Add(item);
            ShowViewModel<OffersprofileViewModel>(null, null);
        }

        MvxCommand<pharmacyofferdetails> _PharmacyofferListClick;
        public ICommand PharmacyofferClickCommand
        {
            get
            {
                _PharmacyofferListClick = _PharmacyofferListClick ?? new MvxCommand<pharmacyofferdetails>(OfferClick);
                return _PharmacyofferListClick;
            }
        }
        public void OfferClick(pharmacyofferdetails item)
        {
            // Offline offers are passed by replacing the static list with a new one holding only
            // the tapped item, rather than clearing the old list as OfferdetailsClick does.
            ApiConstants.OfflineOfferDetailsList = new List<pharmacyofferdetails>();
            ApiConstants.OfflineOfferDetailsList.Add(item);
            ShowViewModel<OffersprofileViewModel>(null, null);
        }
        /// <summary>
        /// Profile rows in list mode: a copy of ApiConstants.PharmacyProfileDetails, or the shared
        /// PharmacydetailsListConstant itself after a Prev/Next step.
        /// </summary>
        public List<ObjPharmacyDetailsList> PharmacydetailsList = new List<ObjPharmacyDetailsList>();
        /// <summary>
        /// Profile rows read from the database in offers mode; only the first row is bound.
        /// </summary>
        public List<Pharmacydetailsresponded> objPharmacyListdata = new List<Pharmacydetailsresponded>();
        /// <summary>
        /// The pharmacy most recently selected by Prev or Next.
        /// </summary>
        public ObjPharmacyDetailsList objpharmacydetails = new ObjPharmacyDetailsList();
        /// <summary>
        /// After each API load this refers to the same list instance as PharmacyofferdetailsList,
        /// not a copy.
        /// </summary>
        public List<PharmacyOffers> _OfferDetailsList = new List<PharmacyOffers>();   //To store offers list from DB
        /// <summary>
        /// Last API response. The constructor-started loads and offerslist all overwrite it, so its
        /// content depends on which call finished last.
        /// </summary>
        public PharmacyModel PharmacyProfileFromAPI = new PharmacyModel();
        /// <summary>
        /// Filled in RequestQuote with the medicines for ApiConstants.MyMedicineId, minus deleted
        /// and inactive ones.
        /// </summary>
        public List<addmedicineschedule> MedicineListItem = new List<addmedicineschedule>();
        private  readonly ILastRefreshDBServices _lastrefreshDBServices;
        #endregion

        #region Private Member Variables
        public IPharmacyDBServices _iPharmacyDBServices;
        private readonly IPharmacyApiService _hsPharmacyApiServices;
        public byte[] LargeImageBytes;
        /// <summary>
        /// Id of the bound pharmacy, set by each bind method and passed on as ApiConstants.pharmaID
        /// by RequestQuote.
        /// </summary>
        public int SelectPharmacyID;
        #endregion
        /// <summary>
        /// Constructs the pharamcy profile view
        /// </summary>
        /// <param name="iPharmacyDBServices"></param>
        /// <param name="hsPharmacyApiServices"></param>
        /// <param name="lastrefreshDBServices"></param>
        public PharmacyProfileViewModel(IPharmacyDBServices iPharmacyDBServices, IPharmacyApiService hsPharmacyApiServices, ILastRefreshDBServices lastrefreshDBServices)
        {
            // All visibility flags start hidden and the loads below then choose the mode. The
            // services must be assigned first, because PharmacydetailsListModel calls the database
            // service synchronously before its first await.
            listView = false;
            offersView = false;
            RequestquoteView = false;
            AlreadyRequestedView = false;
            _lastrefreshDBServices = lastrefreshDBServices;
            _iPharmacyDBServices = iPharmacyDBServices;
            _hsPharmacyApiServices = hsPharmacyApiServices;
            // Neither load is awaited, so construction returns while both are still running, and
            // their results arrive later through property change notifications.
            PharmacydetailsListModel();

            Pharmacyofferslist();
        }
       
        /// <summary>
        /// Loads the offers part of the screen. Without a connection it only shows a message and
        /// returns, so even offers-mode offers that could come from the database are not loaded
        /// here.
        /// </summary>
        private async void Pharmacyofferslist()
        {
           
            try
            {
                if (!(await Utils.CheckInternet()))
                {
                    ToastMessage("Please connect to Internet");
                    return;
                }
                JObject jsonParam = new JObject();
                string SubUrl = ApiConstants.GetPharmacyPromoOffers;
                if (ApiConstants.FromPharmacyList == "Yes")//click on pharmaslike view in pharmasearch screen
                {
                    listView = true;
                    offersView = false;
                    PharmacydetailsList = ApiConstants.PharmacyProfileDetails.ToList();
                    // Uses the first entry of ApiConstants.PharmacyProfileDetails. An empty list
                    // makes this index throw, and the catch ends the load with no offers.
                    jsonParam.Add("PharmacyID", PharmacydetailsList[0].PharmacyID);
                    jsonParam.Add("LanguageType", "English");
                    jsonParam.Add("RefreshDateTime", "2016-01-01");

                    PharmacyProfileFromAPI = await _hsPharmacyApiServices.GetMyPharmacyListFromApi(jsonParam, SubUrl);
                    PharmacyofferdetailsList = PharmacyProfileFromAPI.ObjPharmacyOffersList.ToList();
                    _OfferDetailsList = PharmacyofferdetailsList;
                    var result = PharmacyofferdetailsList.Count;
                    RaisePropertyChanged(() => PharmacyofferdetailsList);
                }
                else//click on promotion offers in pharmasearch
                {
                    listView = false;
                    offersView = true;

                    jsonParam.Add("PharmacyID", ApiConstants.PharmacyIDtemp);
                    jsonParam.Add("LanguageType", "English");
                    jsonParam.Add("RefreshDateTime", "2016-01-01");
                    //if with internet
                    PharmacyofferList = await _iPharmacyDBServices.GetPharmacyOffersdetailsListFromDBbyID(ApiConstants.PharmacyIDtemp);


                    if (PharmacyofferList.Count <= 0)
                    {
                        // Same request as the list-mode branch, but keyed by
                        // ApiConstants.PharmacyIDtemp instead of the profile list.
                        PharmacyProfileFromAPI = await _hsPharmacyApiServices.GetMyPharmacyListFromApi(jsonParam, SubUrl);
                     
                        //inserting lastrefresh dat from api
                        if (PharmacyProfileFromAPI.ObjPharmacyOffersList.Count > 0)
                        {
                           
                            // Writes the same last-refresh row (API id 171) that
                            // GetPharmacyProfileDetailsList updates, here dated with the first
                            // offer's RefreshDateTime.
                            lastrefreshapi lastrefresh = new lastrefreshapi();
                            lastrefresh.apiname = _lastrefreshDBServices.SelectWithApiID(171)[0].apiname;
                            lastrefresh.id = _lastrefreshDBServices.SelectWithApiID(171)[0].id;
                            lastrefresh.lastupdateddate = PharmacyProfileFromAPI.ObjPharmacyOffersList[0].RefreshDateTime;
                            //storing the data to DB
                            var folder = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("OffersBytesImages");
                            var Offerresult = await _iPharmacyDBServices.InsertrespondedPharmacyOffersListFromDB(PharmacyProfileFromAPI, folder);
                            _lastrefreshDBServices.UpdateLastRefresh(lastrefresh);
                            // Re-read from the database so the bound list has the stored form,
                            // including local image data written under OffersBytesImages.
                            PharmacyofferList = await _iPharmacyDBServices.GetPharmacyOffersdetailsListFromDBbyID(ApiConstants.PharmacyIDtemp);
                        }


                    }


                    RaisePropertyChanged(() => PharmacyofferList);


                }

            }

            catch (Exception ex)
            {
                ex.Message.ToString();
            }

        }
      
      
        /// <summary>
        /// Shows the message through the same IErrorReporter as ReportError; the two methods behave
        /// the same.
        /// </summary>
        public void ToastMessage(string error)
        {
            Mvx.Resolve<IErrorReporter>().ReportError(error);
        }


        MvxCommand _NextClickCommand;
        public ICommand NextClickCommand
        {
            get
            {
                _NextClickCommand = _NextClickCommand ?? new MvxCommand(NextClick);
                return _NextClickCommand;
            }
        }

        MvxCommand _PrevClickCommand;
        public ICommand PrevClickCommand
        {
            get
            {
                _PrevClickCommand = _PrevClickCommand ?? new MvxCommand(PrevClick);
                return _PrevClickCommand;
            }
        }

        MvxCommand _RequestQuote;
        public ICommand RequestQuoteCommand
        {
            get
            {
                _RequestQuote = _RequestQuote ?? new MvxCommand(RequestQuote);
                return _RequestQuote;
            }
        }

        MvxCommand _CloseCommand;
        public ICommand CloseCommand
        {
            get
            {
                _CloseCommand = _CloseCommand ?? new MvxCommand(CloseCommandClick);
                return _CloseCommand;
            }
        }
        public void CloseCommandClick()
        {
            // Clears the selected pharmacy id before closing, so a later reader of
            // ApiConstants.pharmaID finds no selection left over from this profile.
            ApiConstants.pharmaID = 0;
            Close(this);
        }

        private bool _RequestquoteView;
        public bool RequestquoteView
        {
            get { return _RequestquoteView; }
            set { _RequestquoteView = value; RaisePropertyChanged(() => RequestquoteView); }
        }
        private bool _AlreadyRequestedView;
        public bool AlreadyRequestedView
        {
            get { return _AlreadyRequestedView; }
            set { _AlreadyRequestedView = value; RaisePropertyChanged(() => AlreadyRequestedView); }
        }
        /// <summary>
        /// Prev/Next visibility, recomputed from the cursor after every load and every step.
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
        /// Fetches online offers for pharmacy id i on each Prev/Next step. Before its first await
        /// it also switches to list mode and replaces PharmacydetailsList with a copy of
        /// ApiConstants.PharmacyProfileDetails.
        /// </summary>
        public async void offerslist(int i)
        {
            try
            {
                JObject jsonParam = new JObject();
                string SubUrl = ApiConstants.GetPharmacyPromoOffers;
                listView = true;
                offersView = false;

                PharmacydetailsList = ApiConstants.PharmacyProfileDetails.ToList();
                jsonParam.Add("PharmacyID", i);
                jsonParam.Add("LanguageType", "English");
                jsonParam.Add("RefreshDateTime", "2016-01-01");
                PharmacyProfileFromAPI = await _hsPharmacyApiServices.GetMyPharmacyListFromApi(jsonParam, SubUrl);
                PharmacyofferdetailsList = PharmacyProfileFromAPI.ObjPharmacyOffersList.ToList();
                _OfferDetailsList = PharmacyofferdetailsList;
                RaisePropertyChanged(() => PharmacyofferdetailsList);
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
        }
        /// <summary>
        /// Local file path of the pharmacy image, or the res:default_image marker when BindItem or
        /// BindNPitem had no thumbnail bytes.
        /// </summary>
        public string PharmaLoalFilePath
        {
            get
            {
                return _PharmaLoalFilePath;
            }
            set
            {
                _PharmaLoalFilePath = value;
                RaisePropertyChanged(() => PharmaLoalFilePath);
            }
        }
        /// <summary>
        /// prev click event 
        /// </summary>
        public void PrevClick()
        {
            // Moves the cursor ApiConstants.PharmacyIDtempPosID back by one, binds that pharmacy
            // and makes it ApiConstants.PharmacyIDtemp. For example, cursor 3 in a 5-item list
            // becomes 2, item 2 is bound, and both Prev and Next are shown.
            var pid = ApiConstants.PharmacyIDtempPosID;
                // At the first position the cursor stays at 0 and item 0 is bound again, leaving
                // Prev hidden.
                if (ApiConstants.PharmacyIDtempPosID == 0)
                {
                    PharmacydetailsList = ApiConstants.PharmacydetailsListConstant;
                    objpharmacydetails = PharmacydetailsList[ApiConstants.PharmacyIDtempPosID];
                    ApiConstants.PharmacyIDtemp = objpharmacydetails.PharmacyID;
                    // offerslist and BindNPitem are async void and not awaited, so offers and
                    // profile fields load in parallel after this method has already set the
                    // Prev/Next flags.
                    offerslist(objpharmacydetails.PharmacyID);
                    BindNPitem(objpharmacydetails);

                    if (ApiConstants.PharmacyIDtempPosID == 0)
                    {
                        PrevView = false;
                    }
                    else
                    {
                        PrevView = true;
                    }
                    if (ApiConstants.PharmacyIDtempPosID == ApiConstants.PharmacydetailsListConstant.Count() - 1)
                    {
                        NextView = false;
                    }
                    else
                    {
                        NextView = true;
                    }
                    return;
                }
                ApiConstants.PharmacyIDtempPosID = ApiConstants.PharmacyIDtempPosID - 1;
                PharmacydetailsList = ApiConstants.PharmacydetailsListConstant;
                objpharmacydetails = PharmacydetailsList[ApiConstants.PharmacyIDtempPosID];
                ApiConstants.PharmacyIDtemp = objpharmacydetails.PharmacyID;
                offerslist(objpharmacydetails.PharmacyID);
                BindNPitem(objpharmacydetails);
            
                if (ApiConstants.PharmacyIDtempPosID == 0)
                {
                    PrevView = false;
                }
                else
                {
                    PrevView = true;
                }
                if (ApiConstants.PharmacyIDtempPosID == ApiConstants.PharmacydetailsListConstant.Count() - 1)
                {
                    NextView = false;
                }
                else
                {
                    NextView = true;
                }
           
        }
        /// <summary>
        /// next click event
        /// </summary>
        public void NextClick()
        {
            // Advances the cursor by one and binds that pharmacy the same way PrevClick does. It
            // has no upper-bound check of its own, so it must not be invoked at the last position,
            // where NextView is false. For example, cursor 0 in a 3-item list becomes 1 and both
            // buttons show; cursor 1 then becomes 2, which equals Count - 1 and hides Next.
            int pid = ApiConstants.PharmacyIDtempPosID;

                // A cursor above 0 takes this branch and cursor 0 falls through to the block after
                // it; both paths advance by one.
                if (ApiConstants.PharmacyIDtempPosID > 0)
                {
                    if (ApiConstants.PharmacydetailsListConstant.Count == ApiConstants.PharmacyIDtempPosID - 1)
                    {
                        NextView = false;
                        PrevView = true;
                        pid = ApiConstants.PharmacyIDtempPosID + 1;

                    PharmacydetailsList = ApiConstants.PharmacydetailsListConstant;
                    objpharmacydetails = PharmacydetailsList[pid];
                    ApiConstants.PharmacyIDtemp = objpharmacydetails.PharmacyID;
                    offerslist(objpharmacydetails.PharmacyID);
                    BindNPitem(objpharmacydetails);

                    if (ApiConstants.PharmacyIDtempPosID == 0)
                    {
                        PrevView = false;
                    }
                    else
                    {
                        PrevView = true;
                    }
                    if (ApiConstants.PharmacyIDtempPosID == ApiConstants.PharmacydetailsListConstant.Count() - 1)
                    {
                        NextView = false;
                    }
                    else
                    {
                        NextView = true;
                    }
                    return;

                }
                    // Normal step from a cursor above 0: the stored cursor and the bound index
                    // both become pid + 1.
                    ApiConstants.PharmacyIDtempPosID = pid + 1;
                    PharmacydetailsList = ApiConstants.PharmacydetailsListConstant;
                    objpharmacydetails = PharmacydetailsList[pid + 1];
                    ApiConstants.PharmacyIDtemp = objpharmacydetails.PharmacyID;
                    offerslist(objpharmacydetails.PharmacyID);
                    BindNPitem(objpharmacydetails);

                    if (ApiConstants.PharmacyIDtempPosID == 0)
                    {
                        PrevView = false;
                    }
                    else
                    {
                        PrevView = true;
                    }
                    if (ApiConstants.PharmacyIDtempPosID == ApiConstants.PharmacydetailsListConstant.Count() - 1)
                    {
                        NextView = false;
                    }
                    else
                    {
                        NextView = true;
                    }
                    return;
                
            }
            // From cursor 0 the chained assignment moves both the local pid and the stored cursor
            // to 1.
            pid = ApiConstants.PharmacyIDtempPosID = pid + 1;
            PharmacydetailsList = ApiConstants.PharmacydetailsListConstant;
            objpharmacydetails = PharmacydetailsList[pid];
            ApiConstants.PharmacyIDtemp = objpharmacydetails.PharmacyID;
            offerslist(objpharmacydetails.PharmacyID);
            BindNPitem(objpharmacydetails);

            if (ApiConstants.PharmacyIDtempPosID == 0)
            {
                PrevView = false;
            }
            else
            {
                PrevView = true;
            }
            if (ApiConstants.PharmacyIDtempPosID == ApiConstants.PharmacydetailsListConstant.Count() - 1)
            {
                NextView = false;
            }
            else
            {
                NextView = true;
            }
            
        }

        /// <summary>
        /// Marks the navigation as coming from the profile and the pharmacy list. It then loads the
        /// user's medicines for ApiConstants.MyMedicineId without deleted or inactive entries, and
        /// passes the shown pharmacy on through ApiConstants.pharmaID with PharmaIschecked set.
        /// </summary>
        public void RequestQuote()
        {
            ApiConstants.FromAlert = "FromProfile";
            ApiConstants.isCallingFromPharmacyList = "Yes";
            MedicineListItem = UserDoctorDBServices.getmyrxregularrxsoswithMIdForPharmacy(ApiConstants.MyMedicineId);
            MedicineListItem = MedicineListItem.Where(x => x.StatusID != (int)StatusType.Delete).ToList();
            MedicineListItem = MedicineListItem.Where(x => x.StatusID != (int)StatusType.Inactive).ToList();
            ApiConstants.isFromPharmacyList = "";
            ApiConstants.PharmaIschecked = true;
            ApiConstants.pharmaID = SelectPharmacyID;
            // Closes this view model, raises the static EventHandler event so subscribers can
            // close their pages, and then opens the pharmacy list.
            Close(this);
            CallCloseView();
            ShowViewModel<PharmacyListViewModel>(null, null, null);
        }
        public delegate void ClickEvent(object sender, EventArgs args);
        /// <summary>
        /// Static like ClickDone, so every subscriber hears it from any instance, with that
        /// instance as sender.
        /// </summary>
        public static event ClickEvent EventHandler;
        protected virtual void OnClickEvent()
        {
            if (EventHandler != null)
            {
                EventHandler(this, EventArgs.Empty);
            }
        }
        public void CallCloseView()
        {
            OnClickEvent();
        }

        public delegate void FabClickDoneEvent(object sender, EventArgs args);
        /// <summary>
        /// Static event raised from BindNPitem through CallFromView each time Prev or Next binds a
        /// pharmacy.
        /// </summary>
        public static event FabClickDoneEvent FabClickDone;
        protected virtual void OnFabClickDone()
        {
            if (FabClickDone != null)
            {
                FabClickDone(this, EventArgs.Empty);
            }
        }
        public void CallFromView()
        {
            OnFabClickDone();
        }
      

        /// <summary>
        /// Converts time-of-day text into 12-hour form with a zero-padded hour and minute. For
        /// example, "14:05" parses to 14 hours 5 minutes, and since 14 is over 12 it becomes "02:05
        /// PM". Throws when TimeSpan.Parse rejects the text.
        /// </summary>
        public static string GetAMPM(string times)
        {
            TimeSpan time = TimeSpan.Parse(times);

            int hour = time.Hours;
            int min = time.Minutes;
            string ampm = "AM";
            // Hour 0 shows as 12 AM, so "00:30" gives "12:30 AM". Hour 12 stays 12 with PM, so
            // "12:00" gives "12:00 PM". Hours 1 to 11 keep AM.
            if (hour == 0)
            {
                hour = 12;
            }
            else if (hour == 12)
            {
                ampm = "PM";
            }
            else if (hour > 12)
            {
                hour = hour - 12;

                ampm = "PM";
            }


            // Only the Hours and Minutes parts are used, so days and seconds are dropped; for
            // example, "1.02:15:40" gives "02:15 AM".
            return string.Format("{0}:{1} {2}", hour.ToString().PadLeft(2, '0'), min.ToString().PadLeft(2, '0'), ampm);
        }

        private string _PharmaLoalFilePath;

        private string _PharmaFilePath;

        /// <summary>
        /// Image name from the pharmacy record; the local file path is kept separately in
        /// PharmaLoalFilePath.
        /// </summary>
        public string PharmaFilePath
        {
            get { return _PharmaFilePath; }
            set { _PharmaFilePath = value; RaisePropertyChanged(() => PharmaFilePath); }
        }
    }
}
