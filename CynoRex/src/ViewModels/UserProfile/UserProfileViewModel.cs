/*
 * Backs the user profile screen. It loads the signed-in user's personal details, contacts, postal
 * addresses and emergency contacts from the local database, refreshes them from the web API when a
 * connection is available, and exposes them as bindable properties and commands. Login rows are
 * read first, because every query and request is keyed on the first row's userid. Each API loader
 * sends the time stored under its own refresh record, writes any returned rows to the database and
 * then moves that time forward. userProfileDetailsBinding turns a personal-details row into
 * display fields and raises one change notification for everything, while the navigation commands
 * reset shared registration values in ApiConstants before opening MainViewModel.
 */
using CynoRex.Models.WebApiModelAsync;
using CynoRex.PCLUtils;
using CynoRex.ViewModels.Base;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;
using System;
using PCLStorage;
using CynoRex.Services.WebApi.WebApiInterfaces;
using CynoRex.Services.DataBase.MasterTables;
using CynoRex.Services.WebApi.WebApiServices;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.Tables;
using System.Threading.Tasks;
using System.Windows.Input;
namespace CynoRex.ViewModels.UserProfile
{
    public class UserProfileViewModel : MvxViewModel
    {
        public delegate void ClickDoneEvent(object sender, EventArgs args);
        /// <summary>
        /// The event is static, so a subscriber hears it whichever instance raises it. Handlers
        /// stay attached until they are removed. CallingForPhotos is the public way to raise it.
        /// </summary>
        public static event ClickDoneEvent callingFromPhotosView;
        protected virtual void OnCalForPhotos()
        {
            // The null check skips raising the event when nothing has subscribed. The sender is
            // the raising instance, and the arguments are always EventArgs.Empty.
            if (callingFromPhotosView != null)
                callingFromPhotosView(this, EventArgs.Empty);
        }
        public void CallingForPhotos()
        {
            OnCalForPhotos();
        }


        private string _userTitle;
        /// <summary>
        /// Set to "Start" by userProfileDetailsBinding once a profile row has been bound.
        /// </summary>
        private string _TVVM;
        private string _userFirstName;

        private string _userPhoneNo;
        private string _userlastname;
        private string _usergender;
        private string _userdob;
        private string _usersubscriptiontype;
        private string _usertype;
        private string _userEmaiid;
        private string _userLocation;
        private string _userage;
        private MvxCommand _CloseCommand;
        private MvxCommand _AddEmergenciesClick;

        private MvxCommand _HomeIcon;
        private MvxCommand _BacktoCloseCommand;
        private MvxCommand _editprofileCommand;
        /// <summary>
        /// Holds the profile picture source. It is a stored file path when the user has a photo, or
        /// a "res:" resource name chosen by gender otherwise. Only userProfileDetailsBinding writes
        /// it directly.
        /// </summary>
        private string _bytes;
        /// <summary>
        /// Large thumbnail bytes. Binding replaces them only when the stored array is longer than
        /// 15 bytes; otherwise the previous value stays.
        /// </summary>
        private byte[] _Largebytes;

        /// <summary>
        /// These four services are injected through the constructor and never reassigned.
        /// </summary>
        private readonly IJalriVikDBServices _jalriVikdbservices;
        private readonly IJalriVikApiServices _jalriVikapiservices;

        private readonly IUserInfoDBServices _userInfoDetailsDBservices;
        private readonly ILastRefreshDBServices _lastrefreshDBServices;

        private byte[] _photoByteArry;


        /// <summary>
        /// Like the other display properties below, the setter raises its own change notification.
        /// userProfileDetailsBinding instead writes the backing fields directly and notifies
        /// everything once at the end.
        /// </summary>
        public string UserTitle
        {
            get
            {
                return _userTitle;
            }
            set
            {
                _userTitle = value;

                RaisePropertyChanged(() => UserTitle);
            }
        }


        public System.Windows.Input.ICommand FetchCommands
        {
            get
            {

                return new MvxCommand(
                    () =>
                    {
                    });
            }
        }
        public string TVVM
        {
            get
            {
                return _TVVM;
            }
            set
            {
                _TVVM = value;
                RaisePropertyChanged(() => TVVM);

            }
        }

        public string UserFirstname
        {
            get
            {
                return _userFirstName;
            }
            set
            {
                _userFirstName = value;
                RaisePropertyChanged(() => UserFirstname);
            }
        }

        public string UserPhoneNo
        {
            get
            {
                return _userPhoneNo;
            }
            set
            {
                _userPhoneNo = value;
                RaisePropertyChanged(() => UserPhoneNo);
            }
        }

        public string Userlastname
        {
            get
            {
                return _userlastname;
            }
            set
            {
                _userlastname = value;
                RaisePropertyChanged(() => Userlastname);
            }
        }

        public string Usergender
        {
            get
            {
                return _usergender;
            }
            set
            {
                _usergender = value;
                RaisePropertyChanged(() => Usergender);
            }
        }

        public string Userdob
        {
            get
            {
                return _userdob;
            }
            set
            {
                _userdob = value;
                RaisePropertyChanged(() => Userdob);
            }
        }

        public string Usersubscriptiontype
        {
            get
            {
                return _usersubscriptiontype;
            }
            set
            {
                _usersubscriptiontype = value;
                RaisePropertyChanged(() => Usersubscriptiontype);
            }
        }

        public string Usertype
        {
            get
            {
                return _usertype;
            }
            set
            {
                _usertype = value;
                RaisePropertyChanged(() => Usertype);
            }
        }

        public string Emailid
        {
            get
            {
                return _userEmaiid;
            }
            set
            {
                _userEmaiid = value;
                RaisePropertyChanged(() => Emailid);
            }
        }

        public string Location
        {
            get
            {
                return _userLocation;
            }
            set
            {
                _userLocation = value;
                RaisePropertyChanged(() => Location);
            }
        }
        public string Userage
        {
            get
            {
                return _userage;
            }
            set
            {
                _userage = value;
                RaisePropertyChanged(() => Userage);
            }
        }

        /// <summary>
        /// Postal addresses as read from the local database. The list starts empty, so bindings do
        /// not see null before the first load.
        /// </summary>
        public List<userpostaladdress> postaladdressfromDB
        {

            get { return _getUserpostaladdressfromDB; }
            set
            {
                _getUserpostaladdressfromDB = value;
                RaisePropertyChanged(() => postaladdressfromDB);
            }
        }
        private List<userpostaladdress> _getUserpostaladdressfromDB = new List<userpostaladdress>();
        /// <summary>
        /// Emergency contacts from the local database. AddEmergencies, emgydel and the binding
        /// method all reload this list.
        /// </summary>
        public List<useremergencycontactdetails> EmergencyfromDB
        {

            get { return _getUseremergencyfromDB; }
            set
            {
                _getUseremergencyfromDB = value;
                RaisePropertyChanged(() => EmergencyfromDB);
            }
        }
        private List<useremergencycontactdetails> _getUseremergencyfromDB = new List<useremergencycontactdetails>();

        public System.Windows.Input.ICommand CloseCommand
        {
            get
            {
                // The command is created on first read and then reused, so every binding gets the
                // same instance.
                _CloseCommand = _CloseCommand ?? new MvxCommand(Close);
                return _CloseCommand;
            }
        }
        /// <summary>
        /// Closes this view model and returns to MainViewModel, passing the signed-in user's id as
        /// LoginUserID.
        /// </summary>
        private void Close()
        {
            // The close happens before the try, so a failure in the later steps does not stop it.
            Close(this);
            try
            {
                // Clears the shared registration age, date-of-birth and address values and sets
                // IsFromUserUp before MainViewModel is shown.
                ApiConstants.Reg_Age = "";
                ApiConstants.Reg_DateofBirth = "";
                ApiConstants.Reg_DOBFormat = "";
                ApiConstants.IncludeFullAddress = "";
                ApiConstants.IsFromUserUp = true;
                Dictionary<string, string> parameters = new Dictionary<string, string>();
                // Throws if no login row was loaded. The catch then swallows the error, and
                // MainViewModel is not shown.
                parameters.Add("LoginUserID", Logindetails[0].userid.ToString());
                ShowViewModel<MainViewModel>(parameters);
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }

        public System.Windows.Input.ICommand AddEmergenciesClick
        {
            get
            {
                _AddEmergenciesClick = _AddEmergenciesClick ?? new MvxCommand(AddEmergencies);
                return _AddEmergenciesClick;
            }
        }
        /// <summary>
        /// Opens AddExistingMemberViewModel to add an emergency contact, unless five are already
        /// stored.
        /// </summary>
        public void AddEmergencies()
        {

            // Re-reads the list from the database rather than using the bound copy, so the limit
            // check sees the current stored count.
            EmergencyfromDB = _userInfoDetailsDBservices.getemergencyDetailsList();
            ApiConstants.APIC_UseremergencyfromDB = EmergencyfromDB.Count();
            // Five or more stored rows stop here with an error message. For example, 4 stored lets
            // the user go on to add a fifth, but 5 stored does not.
            if (ApiConstants.APIC_UseremergencyfromDB >= 5)
            {
                ReportError("Only five contacts can be added");
                return;
            }
            // The shared flag is set before navigation, so it is in place when the next view model
            // starts.
            ApiConstants.addfromEmergency = true;
            this.ShowViewModel<AddExistingMemberViewModel>();

        }



        public System.Windows.Input.ICommand HomeIconclick
        {
            get
            {
                _HomeIcon = _HomeIcon ?? new MvxCommand(HomeIcon);
                return _HomeIcon;
            }
        }

        /// <summary>
        /// Applies the same resets and navigation as Close, but this view model is not closed
        /// first.
        /// </summary>
        private void HomeIcon()
        {
            try
            {

                ApiConstants.Reg_Age = "";
                ApiConstants.Reg_DateofBirth = "";
                ApiConstants.Reg_DOBFormat = "";
                ApiConstants.IncludeFullAddress = "";
                ApiConstants.IsFromUserUp = true;
                Dictionary<string, string> parameters = new Dictionary<string, string>();
                parameters.Add("LoginUserID", Logindetails[0].userid.ToString());
                ShowViewModel<MainViewModel>(parameters);
            }
            catch (Exception ex)
            {
                ex.ToString();
            }

        }


        public System.Windows.Input.ICommand BacktoCloseCommand
        {
            get
            {
                _BacktoCloseCommand = _BacktoCloseCommand ?? new MvxCommand(BacktoCloseClick);
                return _BacktoCloseCommand;
            }
        }

        /// <summary>
        /// Unlike Close, the close happens inside the try and after the shared values are reset, so
        /// an exception in a reset line skips it.
        /// </summary>
        public void BacktoCloseClick()
        {
            try
            {

                ApiConstants.Reg_Age = "";
                ApiConstants.Reg_DateofBirth = "";
                ApiConstants.Reg_DOBFormat = "";
                ApiConstants.IncludeFullAddress = "";
                ApiConstants.IsFromUserUp = true;
                Close(this);
                Dictionary<string, string> parameters = new Dictionary<string, string>();
                parameters.Add("LoginUserID", Logindetails[0].userid.ToString());
                ShowViewModel<MainViewModel>(parameters);
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }


        public System.Windows.Input.ICommand EditProfileClickCommand
        {
            get
            {
                _editprofileCommand = _editprofileCommand ?? new MvxCommand(DoEditProfile);
                return _editprofileCommand;
            }
        }

        private void DoEditProfile()
        {
            // Blocks on the connectivity check's Result before navigating. When offline, an error
            // is shown and the user stays on this screen.
            if (Utils.CheckInternet().Result)
            {
                this.ShowViewModel<EditUserProfileViewModel>();
            }
            else
            {
                ReportError("Please connect to Internet");
            }
        }



        /// <summary>
        /// Bound as the profile image source. It carries either a file path or a "res:" resource
        /// name, as chosen in userProfileDetailsBinding.
        /// </summary>
        public string Bytes
        {
            get
            {
                return _bytes;
            }
            set
            {
                _bytes = value;

                RaisePropertyChanged(() => Bytes);
            }
        }


        public byte[] LargeBytes
        {
            get
            {
                return _Largebytes;
            }
            set
            {
                _Largebytes = value;

                RaisePropertyChanged(() => LargeBytes);
            }
        }
        public List<usercontactdetails> ContactsfromDB
        {

            get { return _getUserContactsfromDB; }
            set
            {
                _getUserContactsfromDB = value;
                RaisePropertyChanged(() => ContactsfromDB);
            }
        }


        /// <summary>
        /// The field is public, so code can replace the list without any notification. condata
        /// writes it directly and raises the ContactsfromDB change itself.
        /// </summary>
        public List<usercontactdetails> _getUserContactsfromDB = new List<usercontactdetails>();

        /// <summary>
        /// Each master model below holds the last response from its request in GetMasterData.
        /// </summary>
        public AllMastersModel contacttypemasterapi = new AllMastersModel();
        public AllMastersModel Addresstypemasterlistapi = new AllMastersModel();
        private List<titlemaster> Titlemastertypemasterapi = new List<titlemaster>();
        public AllMastersModel Gendermasterlistapi = new AllMastersModel();

        private List<gendermaster> GenderMasterTypemasterapi = new List<gendermaster>();
        public AllMastersModel CountryCodeListapi = new AllMastersModel();
        public AllMastersModel subscriptiontypelistapi = new AllMastersModel();
        public AllMastersModel UserTypeMasterapi = new AllMastersModel();
        private List<usertypemaster> usertypeapilistapi = new List<usertypemaster>();
        public AllMastersModel titleListapi = new AllMastersModel();
        public List<userpersonaldetails> userpersonaldetailslist = new List<userpersonaldetails>();

        /// <summary>
        /// Login rows from the database. Each loader re-reads this list before use, and only the
        /// first row's userid is used.
        /// </summary>
        private List<userlogindetails> Logindetails = new List<userlogindetails>();
        /// <summary>
        /// Shared by all the API loaders, so it holds whichever response arrived last.
        /// </summary>
        public UserPersonalDetailsList UserPersnalDetailsFromAPI = new UserPersonalDetailsList();


        /// <summary>
        /// Stores the services, loads login and personal details synchronously from the database,
        /// and starts a master-data sync when online.
        /// </summary>
        public UserProfileViewModel(IUserInfoDBServices userInfoDetailsDBservices, IJalriVikDBServices jalriVikdbservices, IJalriVikApiServices jalriVikapiservices, ILastRefreshDBServices lastrefreshDBServices)
        {

            var Result = Utils.CheckInternet().Result;
            _lastrefreshDBServices = lastrefreshDBServices;

            _userInfoDetailsDBservices = userInfoDetailsDBservices;
            _jalriVikapiservices = jalriVikapiservices;
            _jalriVikdbservices = jalriVikdbservices;
            // Must run before the next line, which indexes Logindetails[0]. With no login row
            // stored, the constructor throws.
            GetLoginDetails();
            userpersonaldetailslist = _userInfoDetailsDBservices.SelectUserPersonalDetails(Logindetails[0].userid);
            if (Utils.CheckInternet().Result)
            {
                // GetMasterData is async void, so the constructor returns before the master lists
                // finish syncing, and the sync's outcome is not observed here.
                GetMasterData();
            }

        }

        /// <summary>
        /// Fetches emergency contacts changed since the time stored under refresh record 155 and
        /// writes them locally. It returns true only when the response held rows and the insert
        /// reported success. An empty response or a caught exception gives false.
        /// </summary>
        public async Task<bool> GetEmergencyContactDetailsListAsync()
        {
            bool insertresult = false;
            // The login and refresh-record reads sit outside the try, so a missing login row or
            // refresh record faults the returned task instead of returning false.
            Logindetails = _userInfoDetailsDBservices.GetUserLoginDetailsfromDB();
            JObject Jop = new JObject();
            Jop.Add("UserID", Logindetails[0].userid);
            Jop.Add("RefreshDateTime", _lastrefreshDBServices.SelectWithApiID(155)[0].lastupdateddate);
            string JopURL = ApiConstants.GetEmergencyContacts;
            try
            {
                UserPersnalDetailsFromAPI = await GetUserLoginDetailsApiServices.GetUserPersonalDetailsFromAPISta(Jop, JopURL);

                if (UserPersnalDetailsFromAPI.objEmergencyContactDetails.Count > 0 && UserPersnalDetailsFromAPI.objEmergencyContactDetails != null)
                {
                    lastrefreshapi _lastrefreshapi = new lastrefreshapi();
                    _lastrefreshapi.apiname = _lastrefreshDBServices.SelectWithApiID(155)[0].apiname;
                    _lastrefreshapi.id = _lastrefreshDBServices.SelectWithApiID(155)[0].id;
                    // The new refresh time is taken from the first returned row.
                    _lastrefreshapi.lastupdateddate = UserPersnalDetailsFromAPI.objEmergencyContactDetails[0].RefreshDateTime;
                    insertresult = _userInfoDetailsDBservices.InsertUserEmergencyContactDetailsforAsync(UserPersnalDetailsFromAPI.objEmergencyContactDetails.ToList());
                    // The stored time moves forward only after a successful insert, so a failed
                    // insert asks for the same rows again next time.
                    if (insertresult)
                        _lastrefreshDBServices.UpdateLastRefresh(_lastrefreshapi);
                }
            }
            catch (Exception ex)
            {
                insertresult = false;
                ex.Message.ToString();
            }
            return insertresult;
        }

        /// <summary>
        /// Fetches contact details changed since the time under refresh record 153, inserts them
        /// and, when rows came back, reloads ContactsfromDB. It returns true only when rows arrived
        /// and the insert succeeded.
        /// </summary>
        public async Task<bool> GetUserContactDetailsListAsync()
        {
            bool insertresult = false;

            Logindetails = _userInfoDetailsDBservices.GetUserLoginDetailsfromDB();
            JObject Jop = new JObject();
            Jop.Add("UserID", Logindetails[0].userid);
            Jop.Add("RefreshDateTime", _lastrefreshDBServices.SelectWithApiID(153)[0].lastupdateddate);
            string JopURL = ApiConstants.GetContactDetailsURL;
            try
            {
                UserPersnalDetailsFromAPI = await GetUserLoginDetailsApiServices.GetUserPersonalDetailsFromAPISta(Jop, JopURL);

                if (UserPersnalDetailsFromAPI.objUserContactDetails.Count > 0 && UserPersnalDetailsFromAPI.objUserContactDetails != null)
                {
                    lastrefreshapi _lastrefreshapi = new lastrefreshapi();
                    _lastrefreshapi.apiname = _lastrefreshDBServices.SelectWithApiID(153)[0].apiname;
                    _lastrefreshapi.id = _lastrefreshDBServices.SelectWithApiID(153)[0].id;
                    _lastrefreshapi.lastupdateddate = UserPersnalDetailsFromAPI.objUserContactDetails[0].RefreshDateTime;
                    insertresult = _userInfoDetailsDBservices.InsertUserContactDetailsforAsync(UserPersnalDetailsFromAPI.objUserContactDetails.ToList());
                    if (insertresult)
                        _lastrefreshDBServices.UpdateLastRefresh(_lastrefreshapi);
                    // Reloads the bound list from the database whatever the insert returned, so
                    // the screen shows stored rows rather than the raw response.
                    ContactsfromDB = _userInfoDetailsDBservices.getContactDetailsList();
                }
            }
            catch (Exception ex)
            {
                insertresult = false;
                ex.Message.ToString();
            }
            return insertresult;
        }


        /// <summary>
        /// Fetches postal addresses changed since the time under refresh record 154 and inserts
        /// them. Unlike the two loaders above, it uses GetUserDetailsAsyncFromAPISta.
        /// </summary>
        public async Task<bool> GetAddressDetailsListAsync()
        {
            bool insertresult = false;
            Logindetails = _userInfoDetailsDBservices.GetUserLoginDetailsfromDB();
            JObject Jop = new JObject();
            Jop.Add("UserID", Logindetails[0].userid);
            Jop.Add("RefreshDateTime", _lastrefreshDBServices.SelectWithApiID(154)[0].lastupdateddate);
            string JopURL = ApiConstants.GetPostalAddressDetails;
            try
            {
                UserPersnalDetailsFromAPI = await GetUserLoginDetailsApiServices.GetUserDetailsAsyncFromAPISta(Jop, JopURL);

                if (UserPersnalDetailsFromAPI.objPostalAddressDetails.Count > 0 && UserPersnalDetailsFromAPI.objPostalAddressDetails != null)
                {
                    lastrefreshapi _lastrefreshapi = new lastrefreshapi();
                    _lastrefreshapi.apiname = _lastrefreshDBServices.SelectWithApiID(154)[0].apiname;
                    _lastrefreshapi.id = _lastrefreshDBServices.SelectWithApiID(154)[0].id;
                    _lastrefreshapi.lastupdateddate = UserPersnalDetailsFromAPI.objPostalAddressDetails[0].RefreshDateTime;
                    insertresult = _userInfoDetailsDBservices.InsertUserPostalAddressDetailsforAsync(UserPersnalDetailsFromAPI.objPostalAddressDetails.ToList());
                    // Here the refresh time is updated whether or not the insert reported success,
                    // unlike the contact and emergency loaders.
                    _lastrefreshDBServices.UpdateLastRefresh(_lastrefreshapi);
                }
            }
            catch (Exception ex)
            {
                insertresult = false;
                ex.Message.ToString();
            }
            return insertresult;
        }


        /// <summary>
        /// Replaces Logindetails with the rows now stored in the database. The constructor relies
        /// on this before it reads Logindetails[0].
        /// </summary>
        public void GetLoginDetails()
        {
            Logindetails = _userInfoDetailsDBservices.GetUserLoginDetailsfromDB();
        }
        /// <summary>
        /// Upper-cases only the first character and leaves the rest as given. For example, "smith"
        /// gives "Smith" and "x" gives "X". Null or empty input is returned unchanged.
        /// </summary>
        public string CapitalizeFirstLetter(string s)
        {
            if (string.IsNullOrEmpty(s))
                return s;
            if (s.Length == 1)
                return s.ToUpper();
            return s.Remove(1).ToUpper() + s.Substring(1);
        }

        /// <summary>
        /// Syncs six reference lists one after another, each keyed on its own refresh record (113,
        /// 110, 109, 114, 120, 108). For each list, the stored time is advanced after its rows are
        /// inserted, so an insert that throws is retried on the next sync. A failed request skips
        /// only its own list.
        /// </summary>
        public async void GetMasterData()
        {
            // Contact types: asks for every entry (ID 0) in English that changed since the stored
            // time.
            string ContacttypeURL = ApiConstants.GetContactTypeMasterList;
            JObject jop = new JObject();
            jop.Add("ContactTypeID", 0);
            jop.Add("LanguageType", "English");
            jop.Add("RefreshDateTime", _lastrefreshDBServices.SelectWithApiID(113)[0].lastupdateddate);
            try
            {
                contacttypemasterapi = await _jalriVikapiservices.GetAllMastersFromAPISignUPAsync(jop, ContacttypeURL);
                // Only a non-empty list is written. The stored refresh time then becomes the first
                // row's RefreshDateTime, which is the same pattern every block below follows.
                if (contacttypemasterapi.objContactTypeList.Count > 0 && contacttypemasterapi.objContactTypeList != null)
                {
                    lastrefreshapi _lastrefreshapi = new lastrefreshapi();
                    _lastrefreshapi.apiname = _lastrefreshDBServices.SelectWithApiID(113)[0].apiname;
                    _lastrefreshapi.id = _lastrefreshDBServices.SelectWithApiID(113)[0].id;
                    _lastrefreshapi.lastupdateddate = contacttypemasterapi.objContactTypeList[0].RefreshDateTime;
                    _jalriVikdbservices.InsertContactTypeMastersAsync(contacttypemasterapi);
                    _lastrefreshDBServices.UpdateLastRefresh(_lastrefreshapi);
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
            // Address types, requested with the same ID 0, English and stored-time fields.
            string UrlAdrreess = ApiConstants.GetAddressTypeMasterList;
            JObject jopAdrress = new JObject();
            jopAdrress.Add("AddressTypeID", 0);
            jopAdrress.Add("LanguageType", "English");
            jopAdrress.Add("RefreshDateTime", _lastrefreshDBServices.SelectWithApiID(110)[0].lastupdateddate);
            try
            {
                Addresstypemasterlistapi = await _jalriVikapiservices.GetAllMastersFromAPISignUPAsync(jopAdrress, UrlAdrreess);
                if (Addresstypemasterlistapi.objAddressTypeList.Count > 0 && Addresstypemasterlistapi.objAddressTypeList != null)
                {
                    lastrefreshapi _lastrefreshapi = new lastrefreshapi();
                    _lastrefreshapi.apiname = _lastrefreshDBServices.SelectWithApiID(110)[0].apiname;
                    _lastrefreshapi.id = _lastrefreshDBServices.SelectWithApiID(110)[0].id;
                    _lastrefreshapi.lastupdateddate = Addresstypemasterlistapi.objAddressTypeList[0].RefreshDateTime;
                    _jalriVikdbservices.InsertAddressTypeMastersAsync(Addresstypemasterlistapi);
                    _lastrefreshDBServices.UpdateLastRefresh(_lastrefreshapi);
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }

            // Genders. The request carries a TitleID field set to 0, plus language and the stored
            // time.
            string genderURL = ApiConstants.GetGenderMasterList;

            JObject Genderjop = new JObject();

            Genderjop.Add("TitleID", 0);
            Genderjop.Add("LanguageType", "English");
            Genderjop.Add("RefreshDateTime", _lastrefreshDBServices.SelectWithApiID(109)[0].lastupdateddate);
            try
            {
                Gendermasterlistapi = await _jalriVikapiservices.GetAllMastersFromAPISignUPAsync(Genderjop, genderURL);
                if (Gendermasterlistapi.objGenderInfoList.Count > 0 && Gendermasterlistapi.objGenderInfoList != null)
                {
                    lastrefreshapi _lastrefreshapi = new lastrefreshapi();
                    _lastrefreshapi.apiname = _lastrefreshDBServices.SelectWithApiID(109)[0].apiname;
                    _lastrefreshapi.id = _lastrefreshDBServices.SelectWithApiID(109)[0].id;
                    _lastrefreshapi.lastupdateddate = Gendermasterlistapi.objGenderInfoList[0].RefreshDateTime;
                    _jalriVikdbservices.InsertGenderMastersAsync(Gendermasterlistapi);
                    _lastrefreshDBServices.UpdateLastRefresh(_lastrefreshapi);
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }

            // User types, requested for every ID in English since the stored time.
            string UsertypeURL = ApiConstants.GetUserTypeMasterList;
            JObject Usertypejop = new JObject();
            Usertypejop.Add("UserTypeID", 0);
            Usertypejop.Add("LanguageType", "English");
            Usertypejop.Add("RefreshDateTime", _lastrefreshDBServices.SelectWithApiID(114)[0].lastupdateddate);
            try
            {
                UserTypeMasterapi = await _jalriVikapiservices.GetAllMastersFromAPISignUPAsync(Usertypejop, UsertypeURL);
                if (UserTypeMasterapi.objUserTypeList.Count > 0 && UserTypeMasterapi.objUserTypeList != null)
                {
                    lastrefreshapi _lastrefreshapi = new lastrefreshapi();
                    _lastrefreshapi.apiname = _lastrefreshDBServices.SelectWithApiID(114)[0].apiname;
                    _lastrefreshapi.id = _lastrefreshDBServices.SelectWithApiID(114)[0].id;
                    _lastrefreshapi.lastupdateddate = UserTypeMasterapi.objUserTypeList[0].RefreshDateTime;
                    _jalriVikdbservices.InsertUserTypeMastersforAsync(UserTypeMasterapi);
                    _lastrefreshDBServices.UpdateLastRefresh(_lastrefreshapi);
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }

            // Country codes. This request has no LanguageType field, only the ID 0 and the stored
            // time.
            string CountryCodeURL = ApiConstants.GetCountryCodes;
            JObject CountryCodejop = new JObject();
            CountryCodejop.Add("CountryID", 0);
            CountryCodejop.Add("RefreshDateTime", _lastrefreshDBServices.SelectWithApiID(120)[0].lastupdateddate);
            try
            {
                CountryCodeListapi = await _jalriVikapiservices.GetAllMastersFromAPISignUPAsync(CountryCodejop, CountryCodeURL);
                if (CountryCodeListapi.objCountryCodeList.Count > 0 && CountryCodeListapi.objCountryCodeList != null)
                {
                    lastrefreshapi _lastrefreshapi = new lastrefreshapi();
                    _lastrefreshapi.apiname = _lastrefreshDBServices.SelectWithApiID(120)[0].apiname;
                    _lastrefreshapi.id = _lastrefreshDBServices.SelectWithApiID(120)[0].id;
                    _lastrefreshapi.lastupdateddate = CountryCodeListapi.objCountryCodeList[0].RefreshDateTime;
                    _jalriVikdbservices.InsertCountryCodeAsync(CountryCodeListapi);
                    _lastrefreshDBServices.UpdateLastRefresh(_lastrefreshapi);
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
            // Titles, the last list in the sequence. Any failure here has no effect on the five
            // lists already processed.
            string TitleURL = ApiConstants.GetTitleMasterList;
            JObject Titlejop = new JObject();
            Titlejop.Add("TitleID", 0);
            Titlejop.Add("LanguageType", "English");
            Titlejop.Add("RefreshDateTime", _lastrefreshDBServices.SelectWithApiID(108)[0].lastupdateddate);
            try
            {
                titleListapi = await _jalriVikapiservices.GetAllMastersFromAPISignUPAsync(Titlejop, TitleURL);
                if (titleListapi.objTitleMasterList.Count > 0 && titleListapi.objTitleMasterList != null)
                {
                    lastrefreshapi _lastrefreshapi = new lastrefreshapi();
                    _lastrefreshapi.apiname = _lastrefreshDBServices.SelectWithApiID(108)[0].apiname;
                    _lastrefreshapi.id = _lastrefreshDBServices.SelectWithApiID(108)[0].id;
                    _lastrefreshapi.lastupdateddate = titleListapi.objTitleMasterList[0].RefreshDateTime;
                    _jalriVikdbservices.InsertTitleMastersAsync(titleListapi);
                    _lastrefreshDBServices.UpdateLastRefresh(_lastrefreshapi);
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }


        }


        /// <summary>
        /// Binds the cached profile from the database first, then, when online, fetches the profile
        /// from the API, saves it with its thumbnail folder and binds again. It returns true only
        /// when the API returned rows and the update succeeded.
        /// </summary>
        public async Task<bool> GetUserProfileDetails()
        {
            bool insertresult = false;

            try
            {
                Logindetails = _userInfoDetailsDBservices.GetUserLoginDetailsfromDB();
                userpersonaldetailslist = await _userInfoDetailsDBservices.SelectUserPersonalDetailsAsync(Logindetails[0].userid);
                // The cached row is bound before any network call, so the screen shows something
                // even when offline or when the request fails.
                if (userpersonaldetailslist.Count > 0)
                {
                    userProfileDetailsBinding(userpersonaldetailslist);
                }

                JObject jop = new JObject();
                jop.Add("UserID", Logindetails[0].userid);
                jop.Add("LanguageType", "English");
                // A fixed refresh time is sent here rather than the time stored under record 103,
                // although record 103 is still updated after a successful save.
                jop.Add("RefreshDateTime", "2015-12-04");

                string getUserPersonalDetailsserviceURL = ApiConstants.GetUserPersonalDetails;
                if (Utils.CheckInternet().Result)
                {
                    try
                    {
                        UserPersnalDetailsFromAPI = await GetUserLoginDetailsApiServices.GetUserPersonalDetailsAsyncFromAPIstatic(jop, getUserPersonalDetailsserviceURL);
                        if (UserPersnalDetailsFromAPI.objUserPersonalProfileList.Count > 0 && UserPersnalDetailsFromAPI.objUserPersonalProfileList != null)
                        {
                            lastrefreshapi _lastrefreshapi = new lastrefreshapi();
                            _lastrefreshapi.apiname = _lastrefreshDBServices.SelectWithApiID(103)[0].apiname;
                            _lastrefreshapi.id = _lastrefreshDBServices.SelectWithApiID(103)[0].id;
                            _lastrefreshapi.lastupdateddate = UserPersnalDetailsFromAPI.objUserPersonalProfileList[0].RefreshDateTime;
                            // The folder is created or opened before the update, because
                            // UpdateUserDetailsforAsync takes it together with the response.
                            IFolder Thumbnail = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("UserProfileBytesImages");
                            insertresult = await _userInfoDetailsDBservices.UpdateUserDetailsforAsync(UserPersnalDetailsFromAPI, Thumbnail);
                            if (insertresult)
                                _lastrefreshDBServices.UpdateLastRefresh(_lastrefreshapi);
                            // Re-reads the database after the save, so the second binding shows
                            // stored values rather than the raw response.
                            userpersonaldetailslist = await _userInfoDetailsDBservices.SelectUserPersonalDetailsAsync(Logindetails[0].userid);
                            if (userpersonaldetailslist.Count > 0)
                            {
                                userProfileDetailsBinding(userpersonaldetailslist);
                            }
                        }

                    }
                    catch (Exception ex)
                    {
                        insertresult = false;
                        ex.Message.ToString();
                    }
                }
                else
                {
                    // When offline, the cached data bound above stays on screen, an error is shown
                    // and false is returned.
                    insertresult = false;
                    ReportError("Please Check Internet...");
                    return insertresult;
                }

            }
            catch (Exception ex)
            {
                insertresult = false;
                ex.Message.ToString();
            }

            return insertresult;
        }



        /// <summary>
        /// Copies the first row into the display fields and ApiConstants, then reloads the three
        /// related lists. It indexes row 0, so an empty list throws; both callers check Count
        /// first.
        /// </summary>
        public void userProfileDetailsBinding(List<userpersonaldetails> UserPersonalDetials)
        {
            this.userpersonaldetailslist = UserPersonalDetials;


            _userTitle = userpersonaldetailslist[0].titlename;

            // DrawableImage is reset to 0 first. It ends as 1 whenever a built-in resource image
            // is chosen, and as 0 when a stored photo path is used.
            ApiConstants.DrawableImage = 0;
            if (userpersonaldetailslist[0].TypeOfImage == 1)
            {
                // A stored photo is used only when TypeOfImage is 1 and the local path is longer
                // than 15 characters. Shorter paths fall back to the gender image.
                if (userpersonaldetailslist[0].UserPhotolocalfilepath.Length > 15)
                {
                    ApiConstants.DrawableImage = 0;

                    if (userpersonaldetailslist[0].UserPhotoLargefilepath.Length > 15 || userpersonaldetailslist[0].UserPhotoLargefilepath != "")
                    {
                        _bytes = userpersonaldetailslist[0].UserPhotoLargefilepath;

                    }
                    else
                    {
                        _bytes = userpersonaldetailslist[0].UserPhotolocalfilepath;
                    }

                    if (userpersonaldetailslist[0].largeimgblobfilename != null)
                    {
                        // The shared URL is left unchanged when the row has no blob name, so the
                        // previous value remains.
                        ApiConstants.LargeStringImgURL = userpersonaldetailslist[0].largeimgblobfilename;
                    }
                    if (userpersonaldetailslist[0].LargethumbnailbytesArray != null)
                    {
                        if (userpersonaldetailslist[0].LargethumbnailbytesArray.Length > 15)
                        {
                            _Largebytes = userpersonaldetailslist[0].LargethumbnailbytesArray;
                             
                        }
                    }
                }
                else
                {

                    // The gender match is exact and case-sensitive. "Male" and "Female" get their
                    // own images, and anything else, including null, gets the generic one.
                    string userGender = userpersonaldetailslist[0].gendername;

                    if (userGender == "Male")
                    {
                        _bytes = "res:male_profile";
                        ApiConstants.DrawableImage = 1;
                    }
                    else
                    {
                        if (userGender == "Female")
                        {
                            _bytes = "res:female_profile";
                            ApiConstants.DrawableImage = 1;
                        }
                        else
                        {
                            _bytes = "res:unic_add_profile";
                            ApiConstants.DrawableImage = 1;
                        }
                    }
                }
            }
            else
            {
                // The same gender choice as above applies when TypeOfImage is not 1.
                string userGender = userpersonaldetailslist[0].gendername;

                if (userGender == "Male")
                {
                    _bytes = "res:male_profile";
                    ApiConstants.DrawableImage = 1;
                }
                else
                {
                    if (userGender == "Female")
                    {
                        _bytes = "res:female_profile";
                        ApiConstants.DrawableImage = 1;
                    }
                    else
                    {
                        _bytes = "res:unic_add_profile";
                        ApiConstants.DrawableImage = 1;
                    }
                }
            }

            // The names are stored with their first letter capitalized. The gender and date of
            // birth are kept as given.
            _userFirstName = CapitalizeFirstLetter(userpersonaldetailslist[0].firstname);
            _userlastname = CapitalizeFirstLetter(userpersonaldetailslist[0].lastname);
            _usergender = userpersonaldetailslist[0].gendername;
            _userdob = userpersonaldetailslist[0].dob;
            try
            {
                string dt = _userdob;

                // An empty date of birth clears the age and the shared registration date values.
                if (dt == "")
                {
                    _userdob = "";
                    _userage = "";
                    ApiConstants.Reg_DateofBirth = "";
                    ApiConstants.Reg_DOBFormat = "";
                }
                else
                {
                    // The raw string is kept in Reg_DOBFormat and the parsed date is saved as
                    // yyyy-MM-dd. If parsing throws, the catch leaves Reg_DOBFormat set and the
                    // previous Reg_DateofBirth and age in place.
                    ApiConstants.Reg_DOBFormat = dt;
                    DateTime dateOfBirth = Utils.convertDateTime(dt);
                    ApiConstants.Reg_DateofBirth = dateOfBirth.ToString("yyyy-MM-dd");
                    dt = CalculateYourAge(dateOfBirth);

                    _userage = dt.ToString();
                }

            }
            catch (Exception exc)
            {

                exc.ToString();
            }




            _usersubscriptiontype = userpersonaldetailslist[0].subscriptiontype;
            _usertype = userpersonaldetailslist[0].usertypename;
            _userEmaiid = userpersonaldetailslist[0].emailid;
            if (userpersonaldetailslist[0].Address != "")
            {
                // Address and location are shown on separate lines.
                _userLocation = userpersonaldetailslist[0].Address + "\n" + userpersonaldetailslist[0].Location;
            }
            else
            {
                _userLocation = userpersonaldetailslist[0].Location;
            }
            if (userpersonaldetailslist[0].CountryCode != null || userpersonaldetailslist[0].CountryCode != "")
            {
                // The country code and number are joined with no separator, so "+1" and "5550100"
                // give "+15550100".
                _userPhoneNo = userpersonaldetailslist[0].CountryCode + userpersonaldetailslist[0].contactnumber;
            }
            else
            {
                _userPhoneNo = userpersonaldetailslist[0].contactnumber;
            }
            // Each of the three lists is reloaded through its setter, and its count is kept in
            // ApiConstants next to it.
            ContactsfromDB = _userInfoDetailsDBservices.getContactDetailsList();
            ApiConstants.APIC_UserContactsfromDB = ContactsfromDB.Count();
            postaladdressfromDB = _userInfoDetailsDBservices.getPostaladrressDetailsList();
            ApiConstants.APIC_UserpostaladdressfromDB = postaladdressfromDB.Count();
            EmergencyfromDB = _userInfoDetailsDBservices.getemergencyDetailsList();
            ApiConstants.APIC_UseremergencyfromDB = EmergencyfromDB.Count();
            // TVVM is set through its setter, so it raises its own notification before the general
            // one below.
            TVVM = "Start";





            // A single notification covers every property, because most fields above were written
            // directly without raising events.
            RaiseAllPropertiesChanged();
        }
        #region CalculateMyAge
        /// <summary>
        /// Returns only the largest non-zero unit of age. For example, 2 years 5 months gives "2
        /// Yr(s) ", 0 years 3 months gives " 3 Month(s) ", and 0 years 0 months 12 days gives " 12
        /// Day(s)". Note the differing spaces. An exception leaves the empty string.
        /// </summary>
        private String CalculateYourAge(DateTime Dob)
        {
            string calulated_age = "";
            int Months = 0;
            int Days = 0;
            try
            {
                DateTime now = DateTime.Now;
                // Turns the elapsed ticks into a DateTime counted from year 1 and subtracts 1 from
                // its Year. For example, a span of 30 years and 40 days lands in year 31, so years
                // is 30.
                int years = new DateTime(DateTime.Now.Subtract(Dob).Ticks).Year - 1;
                DateTime pastYearDate = Dob.AddYears(years);
                // Steps month by month from the last birthday. An exact match with now counts that
                // month as complete, while the first month mark past now counts one fewer.
                for (int i = 1; i <= 12; i++)
                {
                    if (pastYearDate.AddMonths(i) == now)
                    {
                        Months = i;
                        break;
                    }
                    else if (pastYearDate.AddMonths(i) >= now)
                    {
                        Months = i - 1;
                        break;
                    }
                }
                // Days are what remain after the whole years and months.
                Days = now.Subtract(pastYearDate.AddMonths(Months)).Days;
                if (years == 0 && Months == 0)
                {
                    calulated_age = string.Format(" {0} Day(s)", Days);
                }
                else if (years == 0 && Months != 0)
                {
                    calulated_age = string.Format(" {0} Month(s) ", Months);
                }
                else
                {
                    calulated_age = string.Format("{0} Yr(s) ", years);
                }

            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }

            return calulated_age;
        }
        #endregion

        #region Report Error
        public void ReportError(string error)
        {
            // The reporter is resolved from the MvvmCross container on each call rather than
            // stored.
            var reporter = Mvx.Resolve<IErrorReporter>();
            reporter.ReportError(error);
        }

        #endregion



        /// <summary>
        /// Reloads contacts straight into the backing field, records the count and raises a single
        /// change for ContactsfromDB. An empty result is replaced with a new empty list.
        /// </summary>
        public void condata()
        {
            _getUserContactsfromDB = _userInfoDetailsDBservices.getContactDetailsList();
            ApiConstants.APIC_UserContactsfromDB = _getUserContactsfromDB.Count();
            if (_getUserContactsfromDB.Count == 0)
            {
                _getUserContactsfromDB = new List<usercontactdetails>();
            }
            RaisePropertyChanged(() => ContactsfromDB);
        }
        /// <summary>
        /// Reloads postal addresses the same way, with one change notification for
        /// postaladdressfromDB.
        /// </summary>
        public void addrdata()
        {
            _getUserpostaladdressfromDB = _userInfoDetailsDBservices.getPostaladrressDetailsList();
            ApiConstants.APIC_UserpostaladdressfromDB = _getUserpostaladdressfromDB.Count();
            if (_getUserpostaladdressfromDB.Count == 0)
            {
                _getUserpostaladdressfromDB = new List<userpostaladdress>();
            }
            RaisePropertyChanged(() => postaladdressfromDB);
        }
        /// <summary>
        /// Reloads emergency contacts the same way, so AddEmergencies and the bound list see the
        /// same stored count.
        /// </summary>
        public void emgydel()
        {
            _getUseremergencyfromDB = _userInfoDetailsDBservices.getemergencyDetailsList();
            ApiConstants.APIC_UseremergencyfromDB = _getUseremergencyfromDB.Count();

            if (_getUseremergencyfromDB.Count == 0)
            {
                _getUseremergencyfromDB = new List<useremergencycontactdetails>();
            }
            RaisePropertyChanged(() => EmergencyfromDB);
        }

        /// <summary>
        /// Forwards unchanged to the MvvmCross base, which notifies bindings that every property
        /// may have changed.
        /// </summary>
        public override void RaiseAllPropertiesChanged()
        {
            base.RaiseAllPropertiesChanged();
        }


        public byte[] PhotoByteArray
        {
            get
            {
                return _photoByteArry;
            }
            set
            {
                _photoByteArry = value;
                RaisePropertyChanged(() => PhotoByteArray);
            }
        }

    }
}
