/*
 * Backs the edit-profile screen. The constructor reads the signed-in user's login row and stored
 * personal details from the local database, loads the title, gender, user-type and country-code
 * lists, and copies the stored values into bindable fields, picking the matching list entry for
 * each selection. EditSubmit builds a JSON update request from those fields and from several
 * ApiConstants statics (date of birth, age, place ID, full address, new image bytes), checks it
 * with RegistrationValidations and posts it. On success, GetUserDetailsList downloads the profile
 * again into the database and closes the view. Going back or home clears the shared date and
 * address statics and raises static events.
 */
using CynoRex.ViewModels.Base;

using MvvmCross.Core.ViewModels;
using PCLStorage;
using System;
using System.Collections.Generic;
using System.Linq;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.Models;
using CynoRex.PCLUtils;
using Android.App;
using CynoRex.Services.WebApi.WebApiInterfaces;
using Newtonsoft.Json.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using CynoRex.Models.WebApiModelAsync;
using System.Windows.Input;
using CynoRex.Validations;
using MvvmCross.Platform;
using Android.Content;
using CynoRex.Services.DataBase.Tables;
namespace CynoRex.ViewModels.UserProfile
{
    /// <summary>
    /// Derives from MvxViewModel, which supplies the RaisePropertyChanged, Close and ShowViewModel
    /// calls used throughout.
    /// </summary>
    public class EditUserProfileViewModel : MvxViewModel
    {
        #region Global Declaration
        /// <summary>
        /// Holds the stored date of birth reformatted as yyyy-MM-dd, and is set only when the
        /// stored value isn't empty.
        /// </summary>
        public string Date;
        private readonly IUserInfoApiServices _userlogindetailsAPIservices;
        private readonly IUserInfoDBServices _userInfoDetailsDBservices;
        private readonly IJalriVikDBServices _jalriVikdbservices;
        private readonly IJalriVikApiServices _jalriVikapiservices;
        private readonly ILastRefreshDBServices _lastrefreshDBServices;
        private readonly IDBHelperServices _dbHelperServices;
        public ProgressDialog progress;
        private readonly IUserInfoDBServices _userlogindetailsDBservices;

        /// <summary>
        /// Personal-details rows for the logged-in user. Only index 0 is read, both while binding
        /// and later in EditSubmit for the fallback PlaceID, address and thumbnail check.
        /// </summary>
        List<userpersonaldetails> userpersonaldetailslist = new List<userpersonaldetails>();

        MvxCommand _HomeIcon,_BacktoCloseCommand;
        /// <summary>
        /// Holds the stored photo's local file path string, copied from UserPhotolocalfilepath, and
        /// is exposed through Bytes.
        /// </summary>
        string _bytes;
        /// <summary>
        /// Large image bytes from the stored row. EditSubmit sends these as Base64 when no new
        /// image is waiting in ApiConstants.UserImageBytes.
        /// </summary>
        byte[] _Largebytes;
        string _FirstName, _R_LastName, _R_DOB;
        int _R_usercontactdetailsid;

        string _R_Region;
        string _R_PlaceID;
        int _StateID;
        int _DistrictID;
        int _MandalID;
        int _VillageID;
        string _R_ContactNumber, _R_Emailid;
        string _UserName, _Password;
        public string ValueDOB = ""; MvxCommand _contactaddress;
        #endregion
        /// <summary>
        /// Holds the response of the gender-master request in GetMasterData. It stays an empty
        /// model if that request throws.
        /// </summary>
        public AllMastersModel Gendermasterlistapi = new AllMastersModel();
        /// <summary>
        /// Filled by GetLoginDetails. The constructor and GetUserDetailsList read only its first
        /// row, for the user ID.
        /// </summary>
        List<userlogindetails> LoginDetails = new List<userlogindetails>();
        /// <summary>
        /// The constructor assigns it the same instance as _userInfoDetailsDBservices.
        /// GetUserDetailsList uses it to write the refreshed profile.
        /// </summary>
        private readonly IUserInfoDBServices _userLoginDetailsDBServices;
        int _UserID;
        bool _Texthide;
        #region Class Constructor
        /// <summary>
        /// Order matters here. Login details must be loaded before the personal-details query that
        /// uses their user ID. The master lists must be read before userProfileDetailsBinding
        /// searches them. Any exception from these steps leaves the constructor, because none of
        /// them is wrapped in a catch.
        /// </summary>
        public EditUserProfileViewModel(IUserInfoDBServices userInfoDetailsDBservices,
            IJalriVikApiServices jalriVikapiservices,
            IJalriVikDBServices jalriVikdbservices,
            IDBHelperServices dbHelperServices,
            IUserInfoApiServices userlogindetailsAPIservices, IUserInfoDBServices userlogindetailsDBservices,
            ILastRefreshDBServices lastrefreshDBServices)
        {
            Texthide = false;
            _lastrefreshDBServices = lastrefreshDBServices;
            _userInfoDetailsDBservices = userInfoDetailsDBservices;
            _userlogindetailsAPIservices = userlogindetailsAPIservices;
            _jalriVikapiservices = jalriVikapiservices;
            _jalriVikdbservices = jalriVikdbservices;
            _userLoginDetailsDBServices = userInfoDetailsDBservices;
            GetLoginDetails();
            // Reads LoginDetails[0], so an empty login table makes the constructor throw.
            userpersonaldetailslist = _userInfoDetailsDBservices.SelectUserPersonalDetails(LoginDetails[0].userid);
            // GetMasterData is async void and is not awaited. It hands control back at its first
            // await that doesn't finish at once, so the lists read next hold whatever the database
            // had at that moment.
            GetMasterData();
            // Must run before userProfileDetailsBinding, which looks up the stored IDs in these
            // lists.
            GetallMastersBindingfromDB();
            userProfileDetailsBinding();
        }
        /// <summary>
        /// Each list and selection pair below backs a picker. A selection starts as an empty model
        /// and is replaced only when a stored ID matches an entry. The subscription-type pair is
        /// not filled by the constructor's steps.
        /// </summary>
        List<MasterDataModel> _titleitems = new List<MasterDataModel>();
        MasterDataModel _TitleSelect = new MasterDataModel();
        List<MasterDataModel> _genderitems = new List<MasterDataModel>();
        MasterDataModel _GenderSelecteditem = new MasterDataModel();
        List<MasterDataModel> _subscriptiontypeitems = new List<MasterDataModel>();
        MasterDataModel _SubscriptionTypeSelected = new MasterDataModel();
        List<MasterDataModel> _usertypeitems = new List<MasterDataModel>();
        MasterDataModel _UserTypeSelected = new MasterDataModel();
        List<MasterDataModel> _countrycode = new List<MasterDataModel>();
        MasterDataModel _countrycodeselected = new MasterDataModel();
        #region Relationship Binding
        public void GetLoginDetails()
        {
            // Replaces LoginDetails with whatever the database returns. Callers index its first
            // row without a check.
            LoginDetails = _userInfoDetailsDBservices.GetUserLoginDetailsfromDB();
        }
        #endregion
        #endregion
        #region GetMasterData 

        public UserPersonalDetailsList UserPersnalDetailsListFromAPI = new UserPersonalDetailsList();

        //This Async WAY OF FINDING FROM API AND INSERING INTO DB
        public async void GetMasterData()
        {

            // The request asks for masters in English with TitleID 0, and adds the last refresh
            // time stored under API id 109.
            string URL = ApiConstants.GetGenderMasterList;
            JObject jsonObject_GetGenderMasters = new JObject();
            jsonObject_GetGenderMasters.Add("TitleID", 0);
            jsonObject_GetGenderMasters.Add("LanguageType", "English");
            try
            {
                // SelectWithApiID(109) must return at least one row, or indexing [0] throws. That
                // exception is caught below.
                jsonObject_GetGenderMasters.Add("RefreshDateTime", _lastrefreshDBServices.SelectWithApiID(109)[0].lastupdateddate);
                // On success the response replaces Gendermasterlistapi. If anything throws, the
                // catch below leaves the previous value in place.
                Gendermasterlistapi = await _jalriVikapiservices.GetAllMastersFromAPISignUPAsync(jsonObject_GetGenderMasters, URL);
                if (Gendermasterlistapi.objGenderInfoList.Count > 0 && Gendermasterlistapi.objGenderInfoList != null)
                {
                    // Builds the refresh record from the existing row's apiname and id, but with
                    // the RefreshDateTime of the first returned gender entry. The next call then
                    // sends that time as RefreshDateTime.
                    lastrefreshapi api = new lastrefreshapi();
                    api.apiname = _lastrefreshDBServices.SelectWithApiID(109)[0].apiname;
                    api.id = _lastrefreshDBServices.SelectWithApiID(109)[0].id;
                    api.lastupdateddate = Gendermasterlistapi.objGenderInfoList[0].RefreshDateTime;
                    _jalriVikdbservices.InsertGenderMastersAsync(Gendermasterlistapi);
                    _lastrefreshDBServices.UpdateLastRefresh(api);
                }
            }
            catch (Exception ex)
            {
            }
        }
        //  This Function Used To GET ALL Values BINDING FROM DB
        public void GetallMastersBindingfromDB()
        {
            // Copies the lists straight from the database without raising change notifications.
            // The country-code list comes from a static method on JalriVikDBServices, not from the
            // injected service.
            _titleitems = _jalriVikdbservices.getTitleMasterslistfromDB();
            _genderitems = _jalriVikdbservices.getGenderMasterslistfromDB();
            _usertypeitems = _jalriVikdbservices.getUserTypeMasterslistfromDB();
            _countrycode = JalriVikDBServices.GetCountrycodelistfromDB();
        }
        #region capitalize
        /// <summary>
        /// Upper-cases only the first character and leaves the rest as given. Null and empty input
        /// are returned unchanged.
        /// </summary>
        public string CapitalizeFirstLetter(String s)
        {
            if (String.IsNullOrEmpty(s))
                return s;
            if (s.Length == 1)
                return s.ToUpper();

            // Remove(1) keeps just the first character, so "edit" becomes "E" + "dit" = "Edit".
            // ToUpper uses the current culture.
            return s.Remove(1).ToUpper() + s.Substring(1);
        }
        #endregion
        #endregion
        #region GetValues FromUserDetailsListDB into Binding 
        /// <summary>
        /// Copies userpersonaldetailslist[0] into the backing fields, which skips change
        /// notifications. That is fine because it runs in the constructor, before any view binds.
        /// It also writes several ApiConstants statics that EditSubmit later reads.
        /// </summary>
        private void userProfileDetailsBinding()
        {
            // DrawableImage is a shared static and is reset to 0 whether or not the row has an
            // image.
            ApiConstants.DrawableImage = 0;
            // The image path and large bytes are copied only when TypeOfImage is 1 and the
            // thumbnailbytes string is longer than 15 characters. Otherwise _bytes and _Largebytes
            // stay null. With TypeOfImage 1, thumbnailbytes must not be null, or reading Length
            // throws.
            if (userpersonaldetailslist[0].TypeOfImage == 1 && userpersonaldetailslist[0].thumbnailbytes.Length > 15)
            {
                ApiConstants.DrawableImage = 0;
                _bytes = userpersonaldetailslist[0].UserPhotolocalfilepath;
                if (userpersonaldetailslist[0].largeimgblobfilename != null)
                {
                    // The large-image blob name goes into a shared static, not into a field of
                    // this view model.
                    ApiConstants.LargeStringImgURL = userpersonaldetailslist[0].largeimgblobfilename;
                }
                if (userpersonaldetailslist[0].LargethumbnailbytesArray != null && userpersonaldetailslist[0].LargethumbnailbytesArray.Length > 15)
                {
                    _Largebytes = userpersonaldetailslist[0].LargethumbnailbytesArray;
                }
            }

            // A list with zero or one entry is not searched, so the selection keeps its empty
            // default. The same rule holds for user types and genders below.
            if (_titleitems.Count > 1)
            {
                for (int i = 0; i < _titleitems.Count; i++)
                {
                    if (_titleitems[i].id == userpersonaldetailslist[0].titleid)
                    {
                        _TitleSelect = _titleitems[i];
                        break;
                    }
                }
            }
            if (_usertypeitems.Count > 1)
            {
                for (int i = 0; i < _usertypeitems.Count; i++)
                {
                    // When the text userType is null, the numeric usertypeid is matched instead.
                    // Otherwise the text is parsed and compared.
                    if (userpersonaldetailslist[0].userType == null)
                    {
                        if (_usertypeitems[i].id != userpersonaldetailslist[0].usertypeid)
                            continue;
                        _UserTypeSelected = _usertypeitems[i];
                        break;
                    }
                    else
                    {
                        // int.Parse throws FormatException on non-numeric text. The exception
                        // leaves the constructor.
                        if (_usertypeitems[i].id == int.Parse(userpersonaldetailslist[0].userType))
                        {
                            _UserTypeSelected = _usertypeitems[i];
                            break;
                        }
                    }
                }
            }
            if (_genderitems.Count > 1)
            {
                for (int i = 0; i < _genderitems.Count; i++)
                {
                    if (_genderitems[i].id == userpersonaldetailslist[0].genderid)
                    {
                        _GenderSelecteditem = _genderitems[i];
                        break;
                    }
                }
            }

            _R_PlaceID = userpersonaldetailslist[0].PlaceID;
            _UserID = userpersonaldetailslist[0].userid;
            _FirstName = userpersonaldetailslist[0].firstname;
            _R_LastName = userpersonaldetailslist[0].lastname;
            // With Address "A" and Location "B" the region reads "A\nB" on two lines. An empty
            // Address gives just "B".
            if (userpersonaldetailslist[0].Address != "")
            {
                _R_Region = userpersonaldetailslist[0].Address + "\n" + userpersonaldetailslist[0].Location;
            }
            else
            {
                _R_Region = userpersonaldetailslist[0].Location;
            }

            // An empty stored date clears both shared date statics, so EditSubmit sends an empty
            // DateofBirth.
            if (userpersonaldetailslist[0].dob == "")
            {
                _R_DOB = "";
                ApiConstants.Reg_DOBFormat = "";
                ApiConstants.Reg_DateofBirth = "";
            }
            else
            {
                _R_DOB = userpersonaldetailslist[0].dob;
                ApiConstants.Reg_DOBFormat = _R_DOB;
                DateTime dt;
                // The parsed date is written back as yyyy-MM-dd. For example, a date of 5 March
                // 1990 becomes "1990-03-05", which is what EditSubmit sends as DateofBirth.
                dt = Utils.convertDateTime(_R_DOB);
                Date = dt.ToString("yyyy-MM-dd");
                ApiConstants.Reg_DateofBirth = Date;
            }
            // Kept so EditSubmit can send it back as UserContactDetailsID.
            _R_usercontactdetailsid = userpersonaldetailslist[0].usercontactdetailsid;
            _R_Emailid = userpersonaldetailslist[0].emailid;
            _R_ContactNumber = userpersonaldetailslist[0].contactnumber;
            // This branch also runs when CountryID is 0 but CountryCode is set, and in that case
            // the entry whose id is 0, if any, is selected.
            if (userpersonaldetailslist[0].CountryCode != null || userpersonaldetailslist[0].CountryID != 0)
            {
                // The entry whose id equals the stored CountryID is selected. When none matches,
                // the selection is left as it was.
                _countrycodeselected = _countrycode.FirstOrDefault(c => c.id == userpersonaldetailslist[0].CountryID) ?? _countrycodeselected;
            }
            // The user name field takes the stored contact number, not a separate user-name
            // column.
            _UserName = userpersonaldetailslist[0].contactnumber;
            _Password = userpersonaldetailslist[0].password;

        }
        #endregion
        #region Methods And functions
        #region RedirectToHomeScreen
        /// <summary>
        /// The command is created on the first get and then reused, so bindings always get the same
        /// instance.
        /// </summary>
        public ICommand HomeIconclick
        {
            get
            {
                _HomeIcon = _HomeIcon ?? new MvxCommand(HomeIcon);
                return _HomeIcon;
            }
        }
        /// <summary>
        /// Only raises AlertClickDone and does no navigation itself.
        /// </summary>
        void HomeIcon()
        {
            AlertCall();
        }
        /// <summary>
        /// Closes this view, clears the shared DOB, age and address statics, raises ClickDone, then
        /// shows MainViewModel. The statics are cleared so the next profile screen doesn't start
        /// with these values.
        /// </summary>
        public void GotoHome()
        {
            Close(this);
            ApiConstants.Reg_DOBFormat = "";
            ApiConstants.Reg_DateofBirth = "";
            ApiConstants.Reg_Age = "";
            ApiConstants.IncludeFullAddress = "";
            
            // Exceptions from ClickDone handlers are caught and dropped, so navigation to
            // MainViewModel still happens.
            try
            {
                CallForViewModel();
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
            ShowViewModel<MainViewModel>();
        }

        #endregion
        #region CloseCurrentView_BacktoPrevious
        public ICommand BacktoCloseCommand
        {
            get
            {
                _BacktoCloseCommand = _BacktoCloseCommand ?? new MvxCommand(BacktoCloseClick);
                return _BacktoCloseCommand;
            }
        }

        /// <summary>
        /// Clears the DOB and address statics before closing. Unlike GotoHome it leaves Reg_Age as
        /// it is and doesn't raise ClickDone.
        /// </summary>
        void BacktoCloseClick()
        {
            try
            {
                ApiConstants.Reg_DateofBirth = "";
                ApiConstants.Reg_DOBFormat = "";
                ApiConstants.IncludeFullAddress = "";
                Close(this);
            }
            catch (Exception ex)
            {
                ex.ToString();
            }

        }
        #endregion

        #region User_Image_from_Gallery
        /// <summary>
        /// Bound to the photo path string copied during binding. Setting it raises a change
        /// notification for the view.
        /// </summary>
        public string Bytes
        {
            get { return _bytes; }
            set
            {
                _bytes = value;
                RaisePropertyChanged(() => Bytes);
            }
        }
        /// <summary>
        /// Setting this raises a change notification. EditSubmit sends this value as Base64 when a
        /// stored thumbnail exists and no new image is waiting.
        /// </summary>
        public byte[] LargeBytes
        {
            get { return _Largebytes; }
            set
            {
                _Largebytes = value;
                RaisePropertyChanged(() => LargeBytes);
            }
        }
        #endregion

        #region Titles
        /// <summary>
        /// The setter replaces the whole list and notifies the view. The other list properties
        /// below work the same way.
        /// </summary>
        public List<MasterDataModel> Titles
        {
            get { return _titleitems; }
            set
            {
                _titleitems = value;
                RaisePropertyChanged(() => Titles);
            }
        }
        public MasterDataModel TitleSelect
        {
            get { return _TitleSelect; }
            set
            {
                _TitleSelect = value;
                RaisePropertyChanged(() => TitleSelect);
            }
        }
        #endregion

        #region FirstName
        public string FirstName
        {
            get { return _FirstName; }
            set
            {
                _FirstName = value;
                RaisePropertyChanged(() => FirstName);
            }
        }
        #endregion

        #region last_Name
        public string LastName
        {
            get { return _R_LastName; }
            set
            {
                _R_LastName = value;
                RaisePropertyChanged(() => LastName);
            }
        }
        #endregion

        #region DOB
        /// <summary>
        /// Display value only. EditSubmit sends ApiConstants.Reg_DateofBirth, not this property.
        /// </summary>
        public string DOB
        {
            get { return _R_DOB; }
            set
            {
                _R_DOB = value;
                RaisePropertyChanged(() => DOB);
            }
        }
        #endregion

        #region usercontactdetailsid
        /// <summary>
        /// Sent back unchanged as UserContactDetailsID in the update request.
        /// </summary>
        public int usercontactdetailsid
        {
            get { return _R_usercontactdetailsid; }
            set
            {
                _R_usercontactdetailsid = value;
                RaisePropertyChanged(() => usercontactdetailsid);
            }
        }
        #endregion
        #region Region
        /// <summary>
        /// Holds the address and location text. EditSubmit sends it as GooglePlace.
        /// </summary>
        public string EditRegion
        {
            get { return _R_Region; }
            set
            {
                _R_Region = value;
                RaisePropertyChanged(() => EditRegion);
            }
        }
        #endregion
        #region Region
        /// <summary>
        /// Changing this changes the PlaceID that EditSubmit falls back to when fm_Update.PlaceID
        /// is empty.
        /// </summary>
        public string PlaceId
        {
            get { return _R_PlaceID; }
            set
            {
                _R_PlaceID = value;
                RaisePropertyChanged(() => PlaceId);
            }
        }
        #endregion
        #region Region
        /// <summary>
        /// State, District, Mandal and Village are not filled by userProfileDetailsBinding and
        /// start at 0. None of them is part of the update request.
        /// </summary>
        public int State
        {
            get { return _StateID; }
            set
            {
                _StateID = value;
                RaisePropertyChanged(() => State);
            }
        }
        #endregion
        #region Region
        public int District
        {
            get { return _DistrictID; }
            set
            {
                _DistrictID = value;
                RaisePropertyChanged(() => District);
            }
        }
        #endregion
        #region Region
        public int Mandal
        {
            get { return _MandalID; }
            set
            {
                _MandalID = value;
                RaisePropertyChanged(() => Mandal);
            }
        }
        #endregion
        #region Region
        public int Village
        {
            get { return _VillageID; }
            set
            {
                _VillageID = value;
                RaisePropertyChanged(() => Village);
            }
        }
        #endregion

        #region ContactNumber
        /// <summary>
        /// Sent as ContactNumber. A null value is turned into "" before the request is built.
        /// </summary>
        public string ContactNumber
        {
            get { return _R_ContactNumber; }
            set
            {
                _R_ContactNumber = value;
                RaisePropertyChanged(() => ContactNumber);
            }
        }
        #endregion

        #region EmailID
        public string EmailID
        {
            get { return _R_Emailid; }
            set
            {
                _R_Emailid = value;
                RaisePropertyChanged(() => EmailID);
            }
        }
        #endregion

        #region User_Name
        /// <summary>
        /// Starts as the stored contact number and is copied into fm_Update.UserName for
        /// validation.
        /// </summary>
        public string UserName
        {
            get { return _UserName; }
            set
            {
                _UserName = value;
                RaisePropertyChanged(() => UserName);
            }
        }
        #endregion

        #region Password
        /// <summary>
        /// Starts as the stored password and is copied into both password and ConfirmPassword of
        /// fm_Update, so those two always match.
        /// </summary>
        public string Password
        {
            get { return _Password; }
            set
            {
                _Password = value;
                RaisePropertyChanged(() => Password);
            }
        }
        #endregion

        #region ContactAddress
        public ICommand ContactAddressClick
        {
            get
            {
                _contactaddress = _contactaddress ?? new MvxCommand(AddressPopup);
                return _contactaddress;
            }
        }
        void AddressPopup()
        {
        }


        #endregion

        #region Genders
        public List<MasterDataModel> Genders
        {
            get { return _genderitems; }
            set
            {
                _genderitems = value;
                RaisePropertyChanged(() => Genders);
            }
        }
        /// <summary>
        /// Its id is sent as Gender. It stays the empty default model when no stored genderid
        /// matched.
        /// </summary>
        public MasterDataModel GenderSelect
        {
            get { return _GenderSelecteditem; }
            set
            {
                _GenderSelecteditem = value;
                RaisePropertyChanged(() => GenderSelect);
            }
        }
        #endregion

        #region Subscription_Types
        public List<MasterDataModel> SubscriptionTypes
        {
            get { return _subscriptiontypeitems; }
            set
            {
                _subscriptiontypeitems = value;
                RaisePropertyChanged(() => SubscriptionTypes);
            }
        }
        public MasterDataModel SubscriptionTypeSelect
        {
            get { return _SubscriptionTypeSelected; }
            set
            {
                _SubscriptionTypeSelected = value;
                RaisePropertyChanged(() => SubscriptionTypeSelect);
            }
        }
        #endregion

        #region UserTypes
        public List<MasterDataModel> UserTypes
        {
            get { return _usertypeitems; }
            set
            {
                _usertypeitems = value;
                RaisePropertyChanged(() => UserTypes);
            }
        }
        /// <summary>
        /// Its id is copied into fm_Update.UserTypeID before validation. An empty title forces that
        /// id to 0.
        /// </summary>
        public MasterDataModel UserTypeSelect
        {
            get { return _UserTypeSelected; }
            set
            {
                _UserTypeSelected = value;
                RaisePropertyChanged(() => UserTypeSelect);
            }
        }
        #endregion

        #region CountryCode
        public List<MasterDataModel> Countrycode
        {
            get { return _countrycode; }
            set
            {
                _countrycode = value;
                RaisePropertyChanged(() => Countrycode);
            }
        }
        /// <summary>
        /// Its id is sent as CountryID. It stays the empty default model when no stored CountryID
        /// matched.
        /// </summary>
        public MasterDataModel CountrycodeSelected
        {
            get { return _countrycodeselected; }
            set
            {
                _countrycodeselected = value;
                RaisePropertyChanged(() => CountrycodeSelected);
            }
        }
        #endregion

        #region User_ID
        /// <summary>
        /// Set from the stored row's userid and sent as UserID in the update.
        /// </summary>
        public int UserID
        {
            get { return _UserID; }
            set
            {
                _UserID = value;
                RaisePropertyChanged(() => UserID);
            }
        }
        #endregion

        #region ifUpdationSucessfull Get User_Details From API and Insert into DB
        /// <summary>
        /// After a successful update, fetches the profile from the API again for
        /// LoginDetails[0].userid. It stores the first name and profile percentage in statics,
        /// writes the profile into the database with a thumbnail folder, sets two navigation
        /// statics and closes the view. Errors are caught and dropped.
        /// </summary>
        public async void GetUserDetailsList()
        {
            JObject jsonObject_Login = new JObject();
            jsonObject_Login.Add("UserID", LoginDetails[0].userid);
            jsonObject_Login.Add("LanguageType", "English");
            jsonObject_Login.Add("RefreshDateTime", "2015-12-04");
            string URL = ApiConstants.GetUserPersonalDetails;
            // Offline, only an error message is shown and the view stays open.
            if (Utils.CheckInternet().Result)
            {
                try
                {
                    UserPersnalDetailsListFromAPI = await _userlogindetailsAPIservices.GetUserPersonalDetailsAsyncFromAPI(jsonObject_Login, URL);

                    // An empty profile list does nothing, so the view stays open.
                    if (UserPersnalDetailsListFromAPI.objUserPersonalProfileList.Count > 0 && UserPersnalDetailsListFromAPI.objUserPersonalProfileList != null)

                    {
                        ApiConstants.FirstName = UserPersnalDetailsListFromAPI.objUserPersonalProfileList[0].FirstName;

                        ApiConstants.ProfilePercentage = UserPersnalDetailsListFromAPI.objUserPersonalProfileList[0].ProfilePercentage;
                        // The folder is created before the database update because
                        // UpdateUserDetailsforAsync is handed that folder.
                        IFolder foldername = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("UserProfileBytesImages");
                        await _userLoginDetailsDBServices.UpdateUserDetailsforAsync(UserPersnalDetailsListFromAPI, foldername);
                        // These shared statics are set just before Close, so they are already in
                        // place when this view closes.
                        ApiConstants.Tabselected = 0;
                        ApiConstants.IsFromUserUp = true;

                        Close(this);
                    }
                }
                catch (Exception ex)
                {
                    ex.Message.ToString();
                }
            }
            else
            {
                ReportError("Please Check Internet...");
            }
        }
        #endregion

        #region EditSubmit function
        /// <summary>
        /// Returns true only when the API reports IsSuccessful. It returns false when offline, when
        /// validation fails, when the server rejects the update, or when any exception is caught.
        /// On success the refresh in GetUserDetailsList is started but not awaited.
        /// </summary>
        public async Task<bool> EditSubmit()
        {
            bool result = false;
            try
            {
                if (Utils.CheckInternet().Result)
                {
                    // Nulls become "" so that Trim on the email and the comparisons below never
                    // meet null.
                    if (_FirstName == null)
                        _FirstName = "";
                    if (_R_LastName == null)
                        _R_LastName = "";
                    if (_R_ContactNumber == null)
                        _R_ContactNumber = "";
                    if (_R_Emailid == null)
                        _R_Emailid = "";
                    FamilyDetails fm_Update = new FamilyDetails();
                    fm_Update.UserID = _UserID;
                    fm_Update.TitleID = _TitleSelect.id;
                    fm_Update.FirstName = _FirstName;
                    if (_R_LastName == "" || _R_LastName == null)
                    {
                        _R_LastName = "";
                        fm_Update.LastName = "";
                    }
                    else
                    {
                        fm_Update.LastName = _R_LastName;
                    }
                    fm_Update.GenderId = _GenderSelecteditem.id;

                    // The date comes from the shared static, not from the DOB property.
                    // userProfileDetailsBinding fills it with the yyyy-MM-dd form or "".
                    fm_Update.DateofBirth = ApiConstants.Reg_DateofBirth;
                    if (ApiConstants.Reg_DateofBirth == "")
                    {
                        fm_Update.DateofBirth = ApiConstants.Reg_DateofBirth;
                    }
                    else
                    {
                        fm_Update.DateofBirth = ApiConstants.Reg_DateofBirth;
                    }

                    // Age comes only from ApiConstants.Reg_Age, which this class only ever clears.
                    fm_Update.Age = ApiConstants.Reg_Age;
                    fm_Update.GooglePlace = _R_Region;

                    // A place ID picked in this session, held in ApiConstants.Google_PlaceID,
                    // wins. When it is "", the stored row's PlaceID is used.
                    if (ApiConstants.Google_PlaceID == "")
                    {
                        fm_Update.PlaceID = userpersonaldetailslist[0].PlaceID;
                    }
                    else
                    {
                        fm_Update.PlaceID = ApiConstants.Google_PlaceID;
                    }
                    fm_Update.ContactNumber = _R_ContactNumber;
                    fm_Update.EmailID = _R_Emailid.Trim();
                    fm_Update.Address = userpersonaldetailslist[0].Address;
                    try
                    {
                        // An empty user-type title sends UserTypeID 0. If the selection is null,
                        // the exception is caught here and building the request continues.
                        if (_UserTypeSelected.title == "")
                        {
                            _UserTypeSelected.id = 0;
                            fm_Update.UserTypeID = 0;
                        }
                        else
                        {
                            fm_Update.UserTypeID = _UserTypeSelected.id;
                        }
                    }
                    catch (Exception ex)
                    {
                        result = false;
                        ex.Message.ToString();
                    }
                    fm_Update.UserName = _UserName;
                    fm_Update.password = _Password;
                    fm_Update.ConfirmPassword = _Password;
                    string userimagename = "Userphoto" + fm_Update.FirstName + DateTime.Now;

                    //Calling Validations
                    string validation = RegistrationValidations.EditValidation(fm_Update);
                    // An empty string from EditValidation means the data passed. Any other text is
                    // shown to the user as the error, and no request is sent.
                    if (validation == "")
                    {
                        List<SuccessResult> ObjTrans = new List<SuccessResult>();
                        SuccessResult regSuccessResult = new SuccessResult();
                        string URLsignup = ApiConstants.UpdateUsersDetails;
                        JObject jsonObject_SignUp = new JObject();
                        jsonObject_SignUp.Add("UserID", fm_Update.UserID);
                        jsonObject_SignUp.Add("TitleId", fm_Update.TitleID);
                        jsonObject_SignUp.Add("FirstName", fm_Update.FirstName);
                        jsonObject_SignUp.Add("LastName", fm_Update.LastName);
                        jsonObject_SignUp.Add("Gender", fm_Update.GenderId);
                        jsonObject_SignUp.Add("DateofBirth", fm_Update.DateofBirth);
                        jsonObject_SignUp.Add("Age", fm_Update.Age);
                        // When the chosen PlaceID is still "", _R_PlaceID is sent instead. That
                        // value may differ if the PlaceId property was changed.
                        if (fm_Update.PlaceID == "")
                        {
                            jsonObject_SignUp.Add("PlaceID", _R_PlaceID);
                        }
                        else
                        {
                            jsonObject_SignUp.Add("PlaceID", fm_Update.PlaceID);
                        }
                        // A full address held in ApiConstants.IncludeFullAddress replaces the
                        // stored address. When it is "", the stored Address is sent.
                        if (ApiConstants.IncludeFullAddress == "")
                        {
                            jsonObject_SignUp.Add("Address", fm_Update.Address);
                        }
                        else
                        {
                            jsonObject_SignUp.Add("Address", ApiConstants.IncludeFullAddress);
                        }
                        jsonObject_SignUp.Add("EmailID", fm_Update.EmailID);
                        // SubscriptionTypeid and ContactTypeId are sent as the fixed value 1.
                        jsonObject_SignUp.Add("SubscriptionTypeid", 1);
                        jsonObject_SignUp.Add("ContactTypeId", 1);
                        jsonObject_SignUp.Add("UserContactDetailsID", _R_usercontactdetailsid);
                        jsonObject_SignUp.Add("UserTypeid", 1);
                        jsonObject_SignUp.Add("RegisterNumber", fm_Update.registernumber);
                        // A new image in ApiConstants.UserImageBytes always wins. Otherwise the
                        // stored large bytes are sent only if the row has a non-empty thumbnail
                        // and _Largebytes isn't null, and "" is sent in every other case. Json.NET
                        // writes byte arrays as base64 text.
                        if (ApiConstants.UserImageBytes == null)
                        {
                            if (userpersonaldetailslist[0].thumbnailbytes == "" || userpersonaldetailslist[0].thumbnailbytes == null)
                            {
                                jsonObject_SignUp.Add("Base64", "");
                            }
                            else if (_Largebytes == null)
                            {
                                jsonObject_SignUp.Add("Base64", "");
                            }
                            else
                            {
                                jsonObject_SignUp.Add("Base64", _Largebytes);
                            }
                        }
                        else
                        {
                            jsonObject_SignUp.Add("Base64", ApiConstants.UserImageBytes);
                        }
                        jsonObject_SignUp.Add("CountryID", _countrycodeselected.id);

                     
                        // Internet access is checked again right before the post. When offline,
                        // result stays false.
                        if (Utils.CheckInternet().Result)
                        {
                            regSuccessResult = await _userlogindetailsAPIservices.GetSuccessResultDetailsAsyncFromAPI(jsonObject_SignUp, URLsignup);
                            int ListCount = ObjTrans.Count();


                            // On success the date and address statics are cleared so a later edit
                            // starts without them.
                            if (regSuccessResult.IsSuccessful == true)
                            {
                                result = true;
                                ApiConstants.IncludeFullAddress = "";
                                ApiConstants.Reg_DateofBirth = "";
                                ApiConstants.Reg_DOBFormat = "";
                                // GetUserDetailsList is async void. EditSubmit returns true while
                                // the refresh still runs, and the view closes from there later.
                                GetUserDetailsList();
                            }
                            else
                            {
                                // The server's own message is shown when it has one. Otherwise a
                                // generic failure message is shown.
                                if (regSuccessResult.ErrorMessage != "" && regSuccessResult.ErrorMessage != null)
                                {
                                    result = false;
                                    ReportError(regSuccessResult.ErrorMessage.ToString());
                                }
                                else
                                {
                                    result = false;
                                    ReportError("Update Failed, Please Try Again...");
                                }
                            }
                        }
                        else
                        {
                            ReportError("Please Check Internet...");
                        }
                    }
                    else
                    {
                        result = false;
                        ReportError(validation);
                    }
                }
                else
                {
                    ReportError("Please Check Internet...");
                }
            }
            catch (Exception ex)
            {
                // Any exception not caught earlier ends here and gives false without a message to
                // the user.
                result = false;
                ex.Message.ToString();
            }
            return result;
        }
        #endregion

        
        /// <summary>
        /// The error reporter is resolved from the Mvx container on every call, so it must be
        /// registered before any error is reported.
        /// </summary>
        public void ReportError(string error)
        {
            Mvx.Resolve<IErrorReporter>().ReportError(error);
        }

        #region TextHide
        /// <summary>
        /// The constructor sets this to false through the property, so the change notification
        /// fires once during construction.
        /// </summary>
        public bool Texthide
        {
            get { return _Texthide; }
            set
            {
                _Texthide = value;
                RaisePropertyChanged(() => Texthide);
            }
        }
        #endregion
        #endregion
        #region Routing Events and Functions
        public delegate void ClickDoneEvent(object sender, EventArgs args);
        /// <summary>
        /// A static event, so a handler subscribes once for all instances and stays attached until
        /// it is removed. The sender argument tells which instance raised it.
        /// </summary>
        public static event ClickDoneEvent ClickDone;
        protected virtual void OnClickDone()
        {
            // With no subscribers the null-conditional call does nothing.
            ClickDone?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Called from GotoHome after Close and after the statics are cleared.
        /// </summary>
        public void CallForViewModel()
        {
            OnClickDone();
        }
        public delegate void AlertClickDoneEvent(object sender, EventArgs args);
        /// <summary>
        /// Also static. HomeIcon raises it, leaving whatever should follow the home tap to its
        /// subscribers.
        /// </summary>
        public static event AlertClickDoneEvent AlertClickDone;
        protected virtual void OnAlertClickDone()
        {
            AlertClickDone?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Called from HomeIcon when the home command runs.
        /// </summary>
        public void AlertCall()
        {
            OnAlertClickDone();
        }

        #endregion
    }
}
