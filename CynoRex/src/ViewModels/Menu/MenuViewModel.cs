/*
 * Drives the side menu screen. The constructor reads the stored login row and that user's
 * personal-details rows, which seed the photo path and the shared large-image name; the UserName
 * and PhoneNumber getters read the same list. GetUserDetailsList asks the web API for personal
 * details newer than the stored refresh date of API id 206, rewrites the local rows and only then
 * moves that date forward. Most commands just open another view model, some after setting a static
 * ApiConstants value. Logout only raises the static AlertLoader event, while GotoLoginPage is a
 * separate public call that marks the user logged out, clears the cached profile strings and shows
 * login.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using CynoRex.Services.WebApi.WebApiInterfaces;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Models.WebApiModelAsync;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.Services.DataBase.Tables;
using CynoRex.ViewModels.Base;
using CynoRex.PCLUtils;
using Newtonsoft.Json.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Windows.Input;
using PCLStorage;

namespace CynoRex.ViewModels.Menu
{
    public class MenuViewModel: MvxViewModel
    {
        #region creation of variables

        /// <summary>
        /// Used only by GetUserDetailsList, to fetch personal details from the web API.
        /// </summary>
        private readonly IUserInfoApiServices _userInfoAPIservices;
        /// <summary>
        /// Holds the last-refresh rows; only GetUserDetailsList reads and updates them, always
        /// through the row with API id 206.
        /// </summary>
        private readonly ILastRefreshDBServices _lastrefreshDBServices;
        /// <summary>
        /// Used only to insert fetched details; every read in this class goes through static
        /// UserInfoDBServices methods instead.
        /// </summary>
        private readonly IUserInfoDBServices _userInfoDBServices;

        #endregion
        #region class object creaton
        //view model layer object
        public List<userpersonaldetails> userpersonaldetailslist = new List<userpersonaldetails>();
        //for DbStatic method need to call object
        List<userlogindetails> Logindetails = new List<userlogindetails>();
        #endregion

        /// <summary>
        /// Set only by InitFromBundle from the "LoginUserID" key and forwarded by ShowReportMySelf;
        /// it stays "" when the bundle lacks that key.
        /// </summary>
        string loginuserid = "";

        public MenuViewModel(IUserInfoApiServices userInfoAPIservices,
          IUserInfoDBServices userInfoDBServices,
          ILastRefreshDBServices lastrefreshDBServices)
        {
          
            _userInfoAPIservices = userInfoAPIservices;
            _lastrefreshDBServices = lastrefreshDBServices;
            _userInfoDBServices = userInfoDBServices;

            // The first login row is taken as the current user. With no login rows or no personal
            // rows, imageUrl stays null and LargeStringImgURL keeps its old value.
            Logindetails = UserInfoDBServices.GetUserLoginDetailsfromDB_static();
            if (Logindetails.Count > 0)
            {
                 userpersonaldetailslist = UserInfoDBServices.SelectUserPersonalDetails_n(Logindetails[0].userid);
                if (userpersonaldetailslist.Count > 0)
                {
                    // Assigned through the property, so bound views get a change notification.
                    imageUrl = userpersonaldetailslist[0].UserPhotolocalfilepath;

                    // Static value shared across screens; GotoLoginPage resets it to "" on logout.
                    ApiConstants.LargeStringImgURL = userpersonaldetailslist[0].largeimgblobfilename;
                }
            }
        }

        public override void Start()
        {
            base.Start();          

        }

        /// <summary>
        /// Builds a JSON request from the first login row's user id, the fixed language "English"
        /// and the stored refresh date, then calls the API only when the internet check passes. Any
        /// exception from the lookups, the call or the insert is caught, so a failure leaves the
        /// cached values and the refresh date as they were.
        /// </summary>
        public async Task<bool> GetUserDetailsList()
        {           
            bool result = false;

            try
            {
                // Indexed at [0] with no count check, so when there are no login rows the
                // resulting exception lands in the outer catch and nothing is sent.
                Logindetails = UserInfoDBServices.GetUserLoginDetailsDBst();

                JObject ReqForPersonalDetails = new JObject();
                ReqForPersonalDetails.Add("UserID", Logindetails[0].userid);
                ReqForPersonalDetails.Add("LanguageType", "English");
                // Uses the first row with API id 206; if no such row exists, the exception also
                // lands in the outer catch.
                ReqForPersonalDetails.Add("RefreshDateTime", _lastrefreshDBServices.SelectWithApiID(206).ElementAt(0).lastupdateddate);

                var URL = ApiConstants.GetUserPersonalDetails;
                try
                {
                    // When offline the method ends here without touching any stored data.
                    if (Utils.CheckInternet().Result)
                    {
                        //API Call
                        var UserPersnalDetailsListFromAPI = await _userInfoAPIservices.GetUserPersonalDetailsAsyncFromAPI(ReqForPersonalDetails, URL);

                        // A null or empty profile list leaves the ApiConstants values, the local
                        // rows and the refresh date unchanged.
                        if (UserPersnalDetailsListFromAPI.objUserPersonalProfileList != null && UserPersnalDetailsListFromAPI.objUserPersonalProfileList.Count > 0)
                        {
                            // Only the first profile entry feeds these static values;
                            // GotoLoginPage later clears both.
                            ApiConstants.FirstName = UserPersnalDetailsListFromAPI.objUserPersonalProfileList[0].FirstName;
                            ApiConstants.ProfilePercentage = UserPersnalDetailsListFromAPI.objUserPersonalProfileList[0].ProfilePercentage;
                            // The id and name are copied from the same row with API id 206, so
                            // UpdateLastRefresh rewrites that row rather than adding another.
                            lastrefreshapi lastrefeshtable = new lastrefreshapi();
                            lastrefeshtable.apiname = _lastrefreshDBServices.SelectWithApiID(206).ElementAt(0).apiname;
                            lastrefeshtable.id = _lastrefreshDBServices.SelectWithApiID(206).ElementAt(0).id;
                            // The server's RefreshDateTime replaces the stored date only after a
                            // non-empty reply, once the local rows are rewritten; if the insert
                            // fails, the date stays where it was.
                            lastrefeshtable.lastupdateddate = UserPersnalDetailsListFromAPI.objUserPersonalProfileList[0].RefreshDateTime;
                            // The folder handle returned for "UserProfileBytesImages" is passed to
                            // InsertUserDetails along with the whole API reply.
                            IFolder rootFolder= await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("UserProfileBytesImages");
                            //Insert data
                            if (await _userInfoDBServices.InsertUserDetails(UserPersnalDetailsListFromAPI,rootFolder))
                                _lastrefreshDBServices.UpdateLastRefresh(lastrefeshtable);

                        }
                    }
                }
                catch (Exception error)
                {
                    error.Message.ToString();
                }
            }
            catch (Exception error)
            {
                error.Message.ToString();
            }
    
            return result;
        }
        #region command for goto home page
        /// <summary>
        /// Each read builds a new MvxCommand, unlike Profile_pic_Click, which keeps one instance.
        /// </summary>
        public IMvxCommand ShowHomeCommand
        {
            get { return new MvxCommand(ShowHomeExecuted); }
        }
        private void ShowHomeExecuted()
        {
            ShowViewModel<ViewModels.HomeDashboard.HomeViewModel>();
        }
        #endregion


        #region command for goto show large profile img page
        public IMvxCommand ShowUpdatePhotoCommand
        {
            get { return new MvxCommand(ShowUpdatePhotoCommandExecuted); }
        }
        private void ShowUpdatePhotoCommandExecuted()
        {
            ShowViewModel<ProfileLargeimgViewModel>();
        }
        #endregion
        #region command for goto user settings page
        public IMvxCommand ShowUserProfile
        {
            get { return new MvxCommand(UserProfileExecute); }
        }
        private void UserProfileExecute()
        {
            // Set to true before navigation; nothing in this class sets it back.
            ApiConstants.IsFromUserUp = true;
            ShowViewModel<UserProfile.UserProfileViewModel>();

        }
        #endregion

        public IMvxCommand ShowMyHealth
        {
            get { return new MvxCommand(ShowMyHealthExecute); }
        }
        private void ShowMyHealthExecute()
        {
            ShowViewModel<MyHealth.HealthProfileViewModel>();
        }

        public IMvxCommand ShowReportMySelf
        {
            get { return new MvxCommand(ShowReportMySelfExecuted); }
        }
        private void ShowReportMySelfExecuted()
        {
            // Passes "Today" with the fixed value "TodayHome", plus the user id that came in
            // through the bundle, which may be "".
            Dictionary<string, string> Requestparameters = new Dictionary<string, string>() {
                                                                                { "Today","TodayHome" },
                                                                                { "LoginUserID", loginuserid },
                                                                            };

            ShowViewModel<ReportMyself.ReportMyself_todayViewModel>(Requestparameters);
        }

        public IMvxCommand ShowMyConnections
        {
            get { return new MvxCommand(ShowMyConnectionsExecute); }
        }
        private void ShowMyConnectionsExecute()
        {
            // Resets the static tab index to 0 before the connections screen opens.
            ApiConstants.Tabselected = 0;
            ShowViewModel<MyConnections.ConnectionsViewModel>();
        }

        public IMvxCommand ShowMyMedTimings
        {
            get { return new MvxCommand(ShowMyMedTimingsExecute); }
        }
        private void ShowMyMedTimingsExecute()
        {
            ShowViewModel<Medicines.UserMedicineScheduleTimingsViewModel>();
        }

        public IMvxCommand UpdatePIN
        {
            get { return new MvxCommand(UpdatePINExecute); }
        }
        private void UpdatePINExecute()
        {
            ShowViewModel<ChangePinViewModel>();
        }
        public IMvxCommand UpdateMobile
        {
            get { return new MvxCommand(UpdateMobileExecute); }
        }
        private void UpdateMobileExecute()
        {
            ShowViewModel<ChangeLoginIDViewModel>();
        }

        public IMvxCommand UpdateLocation
        {
            get { return new MvxCommand(UpdateLocationExecute); }
        }
        private void UpdateLocationExecute()
        {
            ShowViewModel<LoginPage.PopuplocationViewModel>();
        }

        #region command for logout page
        public IMvxCommand ShowLogoutCommand
        {
            get { return new MvxCommand(ShowLogoutCommandExecuted); }
        }
        /// <summary>
        /// Changes no data; it only notifies AlertLoader subscribers, if there are any.
        /// </summary>
        private void ShowLogoutCommandExecuted()
        {
            CallFromView();
        }
        /// <summary>
        /// Does nothing and returns false when there is no login row. Otherwise it closes this view
        /// model, then marks the first user logged out. The cached names, percentage and image name
        /// are cleared and login is shown whatever the update returned, and the result only reports
        /// whether that update succeeded.
        /// </summary>
        public bool GotoLoginPage()
        {
            bool IsResult = false;
            Logindetails = UserInfoDBServices.GetUserLoginDetailsfromDB_static();

            if (Logindetails != null && Logindetails.Count > 0)
            {
                Close(this);

                if (UpdateUserLoginDetails(Logindetails[0].userid) == true)
                {
                    IsResult = true;

                }
                else
                {
                    IsResult = false;

                }
                ApiConstants.FirstName = "";
                ApiConstants.LastName = "";
                ApiConstants.UserName = "";
                ApiConstants.ProfilePercentage = "";
                ApiConstants.LargeStringImgURL = "";
                ShowViewModel<LoginPage.LoginViewModel>();
            }
            return IsResult;

        }
        #endregion Methods

        /// <summary>
        /// Runs a parameterised SQL update on the shared static connection, setting IsLogout to '1'
        /// on every row with this userid. It returns true whenever Execute returns without
        /// throwing, and false after an exception.
        /// </summary>
        public bool UpdateUserLoginDetails(int UserID)
        {
            bool ISResult = false;
            //Update IsLogout field from Db 1-true
            try
            {
                ApiConstants._gbconnection.Execute("update userlogindetails set IsLogout = '1' where userid = ?", UserID);
                ISResult = true;
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
            return ISResult;
        }
        /// <summary>
        /// Static, so one subscriber list serves every MenuViewModel instance, and handlers stay
        /// attached until they are removed.
        /// </summary>
        public static event ClickEvent AlertLoader;
        public delegate void ClickEvent(object sender, EventArgs args);
        protected virtual void OnAlertLoader()
        {
            // The null check makes raising the event with no subscribers a no-op.
            if (AlertLoader != null)
                AlertLoader(this, EventArgs.Empty);

        }
        public void CallFromView()
        {
            OnAlertLoader();
        }
        #region proeprty UserName
        private string _UserName;
        public string UserName
        {
            get
            {               
                // Rebuilt from the first personal row on every read, so a value stored through the
                // setter is replaced at the next read. For example, title "Mr" and first name
                // "Alex" give "Mr Alex". An empty list throws here.
                _UserName = userpersonaldetailslist[0].titlename + " " + userpersonaldetailslist[0].firstname;
                return _UserName;
            }
            set
            {               
                _UserName = value;
                RaisePropertyChanged(() => UserName);
            }

        }

        #endregion

        #region proeprty PhoneNumber

        private String _PhoneNumber;
        public String PhoneNumber
        {
            get
            {
                // A null or empty country code gives the bare number. Otherwise the two are joined
                // with no separator: "+1" and "5550100" give "+15550100".
                if (userpersonaldetailslist[0].CountryCode == "" || userpersonaldetailslist[0].CountryCode == null)
                {
                    _PhoneNumber = userpersonaldetailslist[0].contactnumber;
                } else {
                    _PhoneNumber = userpersonaldetailslist[0].CountryCode+ userpersonaldetailslist[0].contactnumber;
                }
                return _PhoneNumber;
            }
            set
            {
                _PhoneNumber = value;
                RaisePropertyChanged(() => PhoneNumber);
            }

        }
        #endregion

        #region proeprty ImageUrl
        private string _ImageURL;
        public string imageUrl
        {
            get
            {
                return _ImageURL;
            }
            set
            {
                _ImageURL = value;
                RaisePropertyChanged(() => imageUrl);
            }

        }
        #endregion

        #region PhotoClick

        private MvxCommand _Profile_pic_Click;
        public ICommand Profile_pic_Click
        {
            get
            {
                // Created on first read and reused after that.
                _Profile_pic_Click = _Profile_pic_Click ?? new MvxCommand(OnProfileImageClick);
                return _Profile_pic_Click;
            }
        }

        public void OnProfileImageClick()
        {
            // Navigates only once personal details are loaded, closing the menu before opening the
            // large-image screen.
            if (userpersonaldetailslist != null && userpersonaldetailslist.Count > 0)
            {
                Close(this);
                ShowViewModel<ProfileLargeimgViewModel>();
            }
        }
        #endregion
        protected override void InitFromBundle(IMvxBundle parameters)
        {
            // Only "LoginUserID" is read; any other bundle keys are left to the base class.
            if (parameters.Data.ContainsKey("LoginUserID"))
            {
                string pa = parameters.Data["LoginUserID"];
                loginuserid = pa.ToString();
            }
            base.InitFromBundle(parameters);

        }

        /// <summary>
        /// Reloads the login and personal rows and writes the backing fields directly, then raises
        /// the three notifications. Bound views read the getters again, which rebuild UserName and
        /// PhoneNumber from the new list. Both lists are indexed at [0] with no count check.
        /// </summary>
        public void UpdateDataOnResume() {
            Logindetails = UserInfoDBServices.GetUserLoginDetailsfromDB_static();
            userpersonaldetailslist = UserInfoDBServices.SelectUserPersonalDetails_n(Logindetails[0].userid);
            _UserName = userpersonaldetailslist[0].titlename + " " + userpersonaldetailslist[0].firstname;
            if (userpersonaldetailslist[0].CountryCode == "" || userpersonaldetailslist[0].CountryCode == null)
            {
                _PhoneNumber = userpersonaldetailslist[0].contactnumber;
            }
            else
            {
                _PhoneNumber = userpersonaldetailslist[0].CountryCode + userpersonaldetailslist[0].contactnumber;
            }
            imageUrl = userpersonaldetailslist[0].UserPhotolocalfilepath;
            ApiConstants.LargeStringImgURL = userpersonaldetailslist[0].largeimgblobfilename;
            RaisePropertyChanged(() => UserName);
            RaisePropertyChanged(() => PhoneNumber);
            RaisePropertyChanged(() => imageUrl);
        }
    }
}
