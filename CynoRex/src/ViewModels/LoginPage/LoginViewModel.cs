/*
 * Runs the login screen: it picks the next page for a returning user, and it signs in a user who
 * enters a phone number and a four-part PIN. The constructor loads the stored login rows and
 * starts AutoLogin. AutoLogin sends a user who has not logged out to the verification page, the
 * location popup or the main view, based on the stored status, connectivity and a geo lookup.
 * DoSignin joins the PIN parts into Password and checks lengths, then DoAfterSignInMode calls the
 * login API, stores the result locally and calls the geo API to choose the next page. Offline,
 * DoSignin checks the entries against the stored login row instead. DoSignin clears the three
 * enable flags first, most exit paths set them back to true, and static ApiConstants fields carry
 * the user name, profile data and geo result to other code.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.Core.ViewModels;
using CynoRex.Models.WebApiModelAsync;
using CynoRex.PCLUtils;
using CynoRex.ViewModels.Base;
using CynoRex.Services.WebApi.WebApiInterfaces;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.DataBase.MasterTables;
using CynoRex.Services.DataBase.DBServices;
using System;
using Newtonsoft.Json.Linq;
using PCLStorage;



namespace CynoRex.ViewModels.LoginPage
{
    /// <summary>
    /// MvvmCross view model for the login page. Views bind to its string and flag properties and to
    /// its commands, and it moves to other pages through ShowViewModel.
    /// </summary>
    public class LoginViewModel
        : MvxViewModel
    {


        #region DataDeclarations
        /// <summary>
        /// Backs Texthide. DoAfterSignInMode sets it to true before the login request and back to
        /// false on most of the paths that report a result or move to another page.
        /// </summary>
        private bool _Texthide;
        private string _userName;
        /// <summary>
        /// Password1 to Password4 hold the separate PIN boxes. DoSignin joins them into _password,
        /// which is the only password value sent to the API or compared offline.
        /// </summary>
        private string _password, _password1, _password2, _password3, _password4;
        private List<languagemaster> langListapi = new List<languagemaster>();

        /// <summary>
        /// Command instances are created on first read of their properties and then kept, so each
        /// later read returns the same object.
        /// </summary>
        private MvxCommand _signinClickCommand;
        private MvxCommand _forgotPasswordCommand;
        private MvxCommand _signupCommand;
        private MvxCommand _languagespinnerCommand;

        /// <summary>
        /// _userLoginDetailsDBServices and _userInfoDBServices are both assigned the same
        /// IUserInfoDBServices constructor argument.
        /// </summary>
        private readonly IUserInfoApiServices _userLoginDetailsAPIservices;
        private readonly IUserInfoDBServices _userLoginDetailsDBServices;
        private readonly IDBHelperServices _dbHelperServices;
        private readonly IUserInfoDBServices _userInfoDBServices;
        private readonly ILastRefreshDBServices _lastrefreshDBServices;
        /// <summary>
        /// Holds the personal-details API response. GetUserPersonalDetailsList overwrites it and
        /// reads only the first profile entry. If the call throws, the field keeps its previous
        /// value, which starts as the empty object created here.
        /// </summary>
        public UserPersonalDetailsList UserPersnalDetailsListFromAPI = new UserPersonalDetailsList();
        private List<userpersonaldetails> UserPersnalDetailsListFromDB = new List<userpersonaldetails>();
        /// <summary>
        /// Stored login rows. Every method here treats element 0 as the current or last user and
        /// ignores any other rows.
        /// </summary>
        private List<userlogindetails> LoginDBList = new List<userlogindetails>();

        /// <summary>
        /// Set from the stored row in AutoLogin, or from the API row in DoAfterSignInMode and the
        /// offline DoSignin path. DoAfterSignInMode moves on to the geo check or verification only
        /// when this is greater than 0.
        /// </summary>
        private int LoginUserID;
        /// <summary>
        /// Mirrors the "Verified" or "Not Verified" string that DoAfterSignInMode writes onto the
        /// API row.
        /// </summary>
        private string Status;


        #endregion

        #region Constructor
        /// <summary>
        /// The container injects the services. The constructor enables the buttons, loads
        /// LoginDBList and then starts AutoLogin, so a returning user can leave this page without
        /// any input.
        /// </summary>
        public LoginViewModel(IDBHelperServices dbHelperServices, IUserInfoApiServices userlogindetailsAPIservices,
          IUserInfoDBServices userlogindetailsDBservices, ILastRefreshDBServices lastrefreshDBServices)
        {
            // The buttons start enabled so the first sign-in, forgot-PIN or sign-up press is
            // accepted.
            _SigninEnable = true;
            _ForgotPwdEnable = true;
            _SignupEnable = true;
            Texthide = false;

            _userInfoDBServices = userlogindetailsDBservices;
            _dbHelperServices = dbHelperServices;
            _userLoginDetailsAPIservices = userlogindetailsAPIservices;
            _userLoginDetailsDBServices = userlogindetailsDBservices;
            _lastrefreshDBServices = lastrefreshDBServices;
            // DoAfterSignInMode compares its HsUserID against the API result to tell whether the
            // same account is signing in again. AutoLogin reloads this list itself.
            LoginDBList = _userLoginDetailsDBServices.GetLoginDetails();
            // AutoLogin is async void, so the constructor returns at its first await and any page
            // change it triggers may happen after construction is done.
            AutoLogin();
        }
        #endregion

        #region PageNavigations
        /// <summary>
        /// Unlike the other commands, this getter builds a new MvxCommand on every read. The
        /// command shows MainViewModel without any parameters.
        /// </summary>
        public MvxCommand NavigateCommand
        {
            get
            {
                return new MvxCommand(() => ShowViewModel<MainViewModel>());
            }
        }
        #endregion


        #region AdHoc Methods

        /// <summary>
        /// Requests the user's personal details, updated since the stored refresh time, and saves
        /// them locally. On success it copies the name, user name and profile percentage into
        /// ApiConstants and advances the stored refresh time. It returns true only when
        /// InsertUserDetails reports success. It returns false when there is no connection, when
        /// the profile list is empty or when anything throws. Every path ends with the three
        /// buttons enabled.
        /// </summary>
        public async Task<bool> GetUserPersonalDetailsList(int userid)
        {
            bool UserPersDetailsAvail = false;
            try
            {
                JObject CredentialsJsonData = new JObject();
                CredentialsJsonData.Add("UserID", userid);
                CredentialsJsonData.Add("LanguageType", "English");
                // The request body holds UserID, a fixed LanguageType of "English" and the refresh
                // time stored for API ID 206. If that lookup returns no row, indexing [0] throws,
                // the outer catch handles it and the method returns false.
                CredentialsJsonData.Add("RefreshDateTime", _lastrefreshDBServices.SelectWithApiID(206)[0].lastupdateddate);
                string ApiStringUserPersonalDetails = ApiConstants.GetUserPersonalDetails;
                // Waits synchronously on the connectivity task before choosing the online or
                // offline branch.
                if (Utils.CheckInternet().Result == true)
                {
                    try
                    {
                        // A failed call only re-enables the buttons. The code below still runs
                        // against whatever value the field held before the call.
                        UserPersnalDetailsListFromAPI = await _userLoginDetailsAPIservices.GetUserPersonalDetailsAsyncFromAPI(CredentialsJsonData, ApiStringUserPersonalDetails);
                    }
                    catch (Exception ex)
                    {
                        ex.Message.ToString();
                        _SigninEnable = true;
                        RaisePropertyChanged(() => SigninEnable);
                        _ForgotPwdEnable = true;
                        RaisePropertyChanged(() => ForgotPwdEnable);
                        _SignupEnable = true;
                        RaisePropertyChanged(() => SignupEnable);
                    }

                    try
                    {
                        if (UserPersnalDetailsListFromAPI != null)
                        {
                            if (UserPersnalDetailsListFromAPI.objUserPersonalProfileList.Count > 0)
                            {
                                if (UserPersnalDetailsListFromAPI.objUserPersonalProfileList != null)
                                {
                                    ApiConstants.FirstName = UserPersnalDetailsListFromAPI.objUserPersonalProfileList[0].FirstName;
                                    ApiConstants.LastName = UserPersnalDetailsListFromAPI.objUserPersonalProfileList[0].LastName;
                                    ApiConstants.UserName = UserPersnalDetailsListFromAPI.objUserPersonalProfileList[0].UserName;
                                    // Falls back to the phone number only when UserName is exactly
                                    // the empty string. A null UserName is kept as null.
                                    if (ApiConstants.UserName == "") ApiConstants.UserName = UserPersnalDetailsListFromAPI.objUserPersonalProfileList[0].Phone;
                                    ApiConstants.ProfilePercentage = UserPersnalDetailsListFromAPI.objUserPersonalProfileList[0].ProfilePercentage;
                                    // Builds the replacement last-refresh row. It keeps the stored
                                    // apiname and id but takes the date from the response, so the
                                    // next request sends the server-provided time as
                                    // RefreshDateTime.
                                    lastrefreshapi finallastrefreshentry = new lastrefreshapi();
                                    finallastrefreshentry.apiname = _lastrefreshDBServices.SelectWithApiID(206)[0].apiname;
                                    finallastrefreshentry.id = _lastrefreshDBServices.SelectWithApiID(206)[0].id;
                                    finallastrefreshentry.lastupdateddate = UserPersnalDetailsListFromAPI.objUserPersonalProfileList[0].RefreshDateTime;
                                    // Supplies the "UserProfileBytesImages" folder that
                                    // InsertUserDetails is given along with the API data.
                                    IFolder userprofileimagefolder = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("UserProfileBytesImages");
                                    UserPersDetailsAvail = await _userLoginDetailsDBServices.InsertUserDetails(UserPersnalDetailsListFromAPI, userprofileimagefolder);
                                    // The refresh time moves forward only after a successful
                                    // insert. After a failed insert the next request sends the old
                                    // time again.
                                    if (UserPersDetailsAvail)
                                        _lastrefreshDBServices.UpdateLastRefresh(finallastrefreshentry);
                                    _SigninEnable = true;
                                    RaisePropertyChanged(() => SigninEnable);
                                    _ForgotPwdEnable = true;
                                    RaisePropertyChanged(() => ForgotPwdEnable);
                                    _SignupEnable = true;
                                    RaisePropertyChanged(() => SignupEnable);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        ex.Message.ToString();
                        _SigninEnable = true;
                        RaisePropertyChanged(() => SigninEnable);
                        _ForgotPwdEnable = true;
                        RaisePropertyChanged(() => ForgotPwdEnable);
                        _SignupEnable = true;
                        RaisePropertyChanged(() => SignupEnable);
                    }
                }
                else
                {
                    // With no connection the method reports an error and returns false without
                    // calling the API.
                    ReportError("Please Check Internet");

                    _SigninEnable = true;
                    RaisePropertyChanged(() => SigninEnable);
                    _ForgotPwdEnable = true;
                    RaisePropertyChanged(() => ForgotPwdEnable);
                    _SignupEnable = true;
                    RaisePropertyChanged(() => SignupEnable);
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
                _SigninEnable = true;
                RaisePropertyChanged(() => SigninEnable);
                _ForgotPwdEnable = true;
                RaisePropertyChanged(() => ForgotPwdEnable);
                _SignupEnable = true;
                RaisePropertyChanged(() => SignupEnable);
            }
            return UserPersDetailsAvail;
        }
        #endregion
        #region SignIn
        public bool Texthide
        {
            get { return _Texthide; }
            set { _Texthide = value; RaisePropertyChanged(() => Texthide); }
        }
        /// <summary>
        /// Also raises UserCredential, because that getter builds its JSON from UserName and
        /// Password.
        /// </summary>
        public string UserName
        {
            get { return _userName; }
            set
            {
                _userName = value;
                RaisePropertyChanged(() => UserName);
                RaisePropertyChanged(() => UserCredential);
            }
        }
        /// <summary>
        /// DoSignin overwrites this with the joined PIN boxes, so a value bound here directly is
        /// replaced on each sign-in.
        /// </summary>
        public string Password
        {
            get { return _password; }
            set
            {
                _password = value;
                RaisePropertyChanged(() => Password);
                RaisePropertyChanged(() => UserCredential);
            }
        }
        /// <summary>
        /// Each PIN box setter raises UserCredential, although UserCredential changes only once
        /// DoSignin copies the joined digits into Password.
        /// </summary>
        public string Password1
        {
            get { return _password1; }
            set { _password1 = value; RaisePropertyChanged(() => Password1); RaisePropertyChanged(() => UserCredential); }
        }
        public string Password2
        {
            get { return _password2; }
            set { _password2 = value; RaisePropertyChanged(() => Password2); RaisePropertyChanged(() => UserCredential); }
        }
        public string Password3
        {
            get { return _password3; }
            set { _password3 = value; RaisePropertyChanged(() => Password3); RaisePropertyChanged(() => UserCredential); }
        }
        public string Password4
        {
            get { return _password4; }
            set { _password4 = value; RaisePropertyChanged(() => Password4); RaisePropertyChanged(() => UserCredential); }
        }

        /// <summary>
        /// Builds a new JObject on each read with the keys "Username" and "Password". For example,
        /// UserName "0123456789" and PIN boxes "1","2","3","4" give
        /// {"Username":"0123456789","Password":"1234"} after DoSignin. DoAfterSignInMode does not
        /// use this; it builds its own body with different keys.
        /// </summary>
        public JObject UserCredential
        {
            get
            {
                JObject CredentialsJsonData = new JObject();
                CredentialsJsonData.Add("Username", UserName);
                CredentialsJsonData.Add("Password", Password);
                return CredentialsJsonData;
            }
        }
        public ICommand SigninClickCommand
        {
            get
            {
                // Creates the command on first access so bindings share one instance that runs
                // DoSignin.
                _signinClickCommand = _signinClickCommand ?? new MvxCommand(DoSignin);
                return _signinClickCommand;
            }
        }

        /// <summary>
        /// Resolves IErrorReporter from the Mvx container on every call and passes the message to
        /// it.
        /// </summary>
        public void ReportError(string error)
        {
            MvvmCross.Platform.Mvx.Resolve<IErrorReporter>().ReportError(error);
        }

        /// <summary>
        /// Chooses a page for a returning user without any input. Nothing happens unless stored row
        /// 0 exists and IsLogout is false. When online, a "Not Verified" status opens verification;
        /// otherwise the geo flag picks the location popup or the main view. When offline it goes
        /// straight to the main view. This method never disables the buttons; it only sets them
        /// back to true.
        /// </summary>
        public async void AutoLogin()
        {
            // Reloads the rows so the decision below uses the database as it is now, not the list
            // read by the constructor.
            LoginDBList = _userLoginDetailsDBServices.GetLoginDetails();
            if (Utils.CheckInternet().Result == true)
            {
                if (LoginDBList.Count > 0 && LoginDBList[0].IsLogout == false)
                {
                    LoginUserID = LoginDBList[0].userid;

                    // The verification page gets the stored user id under the key "LoginUserID".
                    // DoAfterSignInMode sends the same kind of id under "VerificationCode",
                    // together with the user name and PIN.
                    if (LoginDBList[0].status == "Not Verified")
                    {
                        Dictionary<string, string> verificationobj = new Dictionary<string, string>();
                        verificationobj.Add("LoginUserID", LoginUserID.ToString());
                        try
                        {
                            ShowViewModel<VerificationCodeViewModel>(verificationobj);
                        }
                        catch (Exception ex)
                        {
                            ex.Message.ToString();
                            _SigninEnable = true;
                            RaisePropertyChanged(() => SigninEnable);
                            _ForgotPwdEnable = true;
                            RaisePropertyChanged(() => ForgotPwdEnable);
                            _SignupEnable = true;
                            RaisePropertyChanged(() => SignupEnable);
                        }
                    }
                    else
                    {
                        try
                        {
                            // The boolean result of getGeoAsync is not used here. The decision
                            // reads ApiConstants.iSGeoThere, which getGeoAsync clears and then
                            // sets to "NO" only when the first geo entry says "NO".
                            await getGeoAsync(LoginUserID);

                            // A geo value of "NO" sends the user to the location popup. Any other
                            // outcome, including a failed or empty geo response, opens the main
                            // view with the stored user id.
                            if (ApiConstants.iSGeoThere == "NO")
                            {
                                ShowViewModel<PopuplocationViewModel>();
                            }
                            else
                            {
                                try
                                {
                                    Dictionary<string, string> UserCredential = new Dictionary<string, string>();
                                    UserCredential.Add("LoginUserID", LoginDBList[0].userid.ToString());
                                    _SigninEnable = true;
                                    RaisePropertyChanged(() => SigninEnable);
                                    _ForgotPwdEnable = true;
                                    RaisePropertyChanged(() => ForgotPwdEnable);
                                    _SignupEnable = true;
                                    RaisePropertyChanged(() => SignupEnable);
                                    ShowViewModel<MainViewModel>(UserCredential);
                                }
                                catch (Exception ex)
                                {
                                    ex.Message.ToString();
                                    _SigninEnable = true;
                                    RaisePropertyChanged(() => SigninEnable);
                                    _ForgotPwdEnable = true;
                                    RaisePropertyChanged(() => ForgotPwdEnable);
                                    _SignupEnable = true;
                                    RaisePropertyChanged(() => SignupEnable);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            ex.Message.ToString();
                            _SigninEnable = true;
                            RaisePropertyChanged(() => SigninEnable);
                            _ForgotPwdEnable = true;
                            RaisePropertyChanged(() => ForgotPwdEnable);
                            _SignupEnable = true;
                            RaisePropertyChanged(() => SignupEnable);
                        }
                    }
                }
            }
            else
            {
                // Offline, the stored verification status and the geo check are skipped: any row
                // not marked as logged out goes straight to the main view.
                if (LoginDBList.Count > 0 && LoginDBList[0].IsLogout == false)
                {
                    try
                    {
                        Dictionary<string, string> UserCredential = new Dictionary<string, string>();
                        UserCredential.Add("LoginUserID", LoginDBList[0].userid.ToString());
                        _SigninEnable = true;
                        RaisePropertyChanged(() => SigninEnable);
                        _ForgotPwdEnable = true;
                        RaisePropertyChanged(() => ForgotPwdEnable);
                        _SignupEnable = true;
                        RaisePropertyChanged(() => SignupEnable);
                        ShowViewModel<MainViewModel>(UserCredential);
                    }
                    catch (Exception ex)
                    {
                        ex.Message.ToString();
                        _SigninEnable = true;
                        RaisePropertyChanged(() => SigninEnable);
                        _ForgotPwdEnable = true;
                        RaisePropertyChanged(() => ForgotPwdEnable);
                        _SignupEnable = true;
                        RaisePropertyChanged(() => SignupEnable);
                    }
                }
            }

        }

        /// <summary>
        /// Performs an online sign-in after DoSignin's checks pass. It posts IN_UserName and
        /// IN_Password, maps isActive to a status string and stores the result through
        /// InsertRememberMeAsync. A verified user then gets the geo check; an unverified user goes
        /// to verification. Because it is async void and DoSignin does not await it, DoSignin
        /// returns at the first await. Its own catch blocks handle failures and re-enable the
        /// buttons.
        /// </summary>
        private async void DoAfterSignInMode()
        {
          
            // Geo endpoint used after a successful verified login. getGeoAsync builds a similar
            // request with the same fixed RefreshDateTime.
            string WebApiGeoDetails = ApiConstants.VerifyUserGeo;

            #region API
            string ApiStringHSuserDetails = ApiConstants.GetHsUserDetails;
            JObject CredentialsJsonData = new JObject();
            CredentialsJsonData.Add("IN_UserName", UserName);
            CredentialsJsonData.Add("IN_Password", Password);
            // Checks connectivity again even though DoSignin already did, because DoSignin's check
            // ran before this method was started.
            if (Utils.CheckInternet().Result == true)
            {
                try
                {
                    // Shows the progress text before the await so it stays visible while the login
                    // request runs.
                    Texthide = true;
                    Models.WebApiModelAsync.LoginDetails resultlogindetailsFromAPI = await _userLoginDetailsAPIservices.GetLoginDetailsFromAPISignUPAsync(CredentialsJsonData, ApiStringHSuserDetails);
                    // A null response or an empty objLoginDetails list is treated as wrong
                    // credentials in the else branch below.
                    if (resultlogindetailsFromAPI != null && resultlogindetailsFromAPI.objLoginDetails != null && resultlogindetailsFromAPI.objLoginDetails.Count > 0)
                    {
                        // isActive true becomes "Verified" and false becomes "Not Verified".
                        // AutoLogin and the offline DoSignin path test stored rows against these
                        // same strings.
                        if (resultlogindetailsFromAPI.objLoginDetails.ToList()[0].isActive == true)
                        {
                            resultlogindetailsFromAPI.objLoginDetails.ToList()[0].status = "Verified";
                            Status = "Verified";
                        }
                        else
                        {
                            resultlogindetailsFromAPI.objLoginDetails.ToList()[0].status = "Not Verified";
                            Status = "Not Verified";
                        }

                        try
                        {
                            {

                                bool result = false;
                                // With no stored rows, the result is simply inserted. With a
                                // stored row for the same HsUserID it is also inserted; both
                                // user-name branches make the same call. A different HsUserID
                                // first wipes the local tables.
                                if (LoginDBList != null && LoginDBList.Count > 0)
                                {
                                    try
                                    {
                                        if (LoginDBList[0].HsUserID == resultlogindetailsFromAPI.objLoginDetails.ToList()[0].HsUserID)
                                        {
                                            if (LoginDBList[0].username != resultlogindetailsFromAPI.objLoginDetails.ToList()[0].UserName)
                                            {
                                                try
                                                {
                                                    result = _userLoginDetailsDBServices.InsertRememberMeAsync(resultlogindetailsFromAPI, Password);
                                                }
                                                catch (Exception ex)
                                                {
                                                    ex.Message.ToString();
                                                }
                                            }
                                            else
                                            {
                                                try
                                                {
                                                    result = _userLoginDetailsDBServices.InsertRememberMeAsync(resultlogindetailsFromAPI, Password);
                                                }
                                                catch (Exception ex)
                                                {
                                                    ex.Message.ToString();
                                                }
                                            }
                                        }
                                        else
                                        {

                                            // Runs on an account switch. It clears the local
                                            // tables and inserts the default last-refresh rows
                                            // before the new user's login row is stored.
                                            _userLoginDetailsDBServices.DeleteALLTablesOnLoginChnage();
                                            _lastrefreshDBServices.Insert(DBHelperServices.LastrefreshDefaultList());
                                            try
                                            {
                                                result = _userLoginDetailsDBServices.InsertRememberMeAsync(resultlogindetailsFromAPI, Password);
                                            }
                                            catch (Exception ex)
                                            {
                                                ex.Message.ToString();
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        ex.Message.ToString();
                                    }
                                }
                                else
                                {
                                    try
                                    {
                                        result = _userLoginDetailsDBServices.InsertRememberMeAsync(resultlogindetailsFromAPI, Password);
                                    }
                                    catch (Exception ex)
                                    {
                                        ex.Message.ToString();
                                    }
                                }



                                // result is false when InsertRememberMeAsync returned false or
                                // threw. In that case the buttons are re-enabled and no message is
                                // shown.
                                if (result)
                                {
                                    ApiConstants.UserName = resultlogindetailsFromAPI.objLoginDetails.ToList()[0].UserName;
                                    // The user id comes from the API row. An id of 0 or less only
                                    // re-enables the buttons and does not navigate.
                                    LoginUserID = resultlogindetailsFromAPI.objLoginDetails.ToList()[0].UserID;
                                    resultlogindetailsFromAPI.objLoginDetails.ToList()[0].Password = Password;
                                    if (LoginUserID > 0)
                                    {
                                        // Verified users go on to the geo lookup. Any other status
                                        // goes to VerificationCodeViewModel, which is given the
                                        // id, the user name and the joined PIN.
                                        if (resultlogindetailsFromAPI.objLoginDetails.ToList()[0].status == "Verified")
                                        {
                                            try
                                            {
                                                Dictionary<string, string> UserCredential = new Dictionary<string, string>();
                                                UserCredential.Add("LoginUserID", resultlogindetailsFromAPI.objLoginDetails.ToList()[0].UserID.ToString());
                                                // Starts as an empty object. If the geo call below
                                                // throws, this value reaches the checks after the
                                                // call.
                                                UserPersonalDetailsList userGeoDetails = new UserPersonalDetailsList();
                                                JObject CredentialsJsonDataGeo = new JObject();
                                                CredentialsJsonDataGeo.Add("UserID", LoginUserID);
                                                CredentialsJsonDataGeo.Add("RefreshDateTime", "2015-03-03");
                                                if (Utils.CheckInternet().Result == true)
                                                {
                                                    try
                                                    {
                                                        // A failure here only re-enables the buttons. The
                                                        // checks below then decide whether to show "an error
                                                        // occured".
                                                        userGeoDetails = await _userLoginDetailsAPIservices.GetGeoDetailsDetailsAsyncFromAPI(CredentialsJsonDataGeo, WebApiGeoDetails);
                                                    }
                                                    catch
                                                    {
                                                        _SigninEnable = true;
                                                        RaisePropertyChanged(() => SigninEnable);
                                                        _ForgotPwdEnable = true;
                                                        RaisePropertyChanged(() => ForgotPwdEnable);
                                                        _SignupEnable = true;
                                                        RaisePropertyChanged(() => SignupEnable);
                                                    }
                                                    if (userGeoDetails != null && userGeoDetails.objUserVerifyList != null && userGeoDetails.objUserVerifyList.Count > 0)
                                                    {
                                                        // "NO" opens the location popup and any other Geo
                                                        // value opens the main view with the user id. Both
                                                        // branches hide the progress text and re-enable the
                                                        // buttons first.
                                                        if (userGeoDetails.objUserVerifyList[0].Geo == "NO")
                                                        {
                                                            Texthide = false;
                                                            _SigninEnable = true;
                                                            RaisePropertyChanged(() => SigninEnable);
                                                            _ForgotPwdEnable = true;
                                                            RaisePropertyChanged(() => ForgotPwdEnable);
                                                            _SignupEnable = true;
                                                            RaisePropertyChanged(() => SignupEnable);
                                                            ShowViewModel<PopuplocationViewModel>();
                                                        }
                                                        else
                                                        {
                                                            Texthide = false;
                                                            _SigninEnable = true;
                                                            RaisePropertyChanged(() => SigninEnable);
                                                            _ForgotPwdEnable = true;
                                                            RaisePropertyChanged(() => ForgotPwdEnable);
                                                            _SignupEnable = true;
                                                            RaisePropertyChanged(() => SignupEnable);
                                                            ShowViewModel<MainViewModel>(UserCredential);
                                                        }
                                                        // After navigating, clears
                                                        // ApiConstants.Registerforlogin and raises the
                                                        // static FabClickDone event. Both happen only on
                                                        // this successful geo path.
                                                        ApiConstants.Registerforlogin = "";
                                                        OnFabClickDone();
                                                    }
                                                    else
                                                    {
                                                        Texthide = false;
                                                        _SigninEnable = true;
                                                        RaisePropertyChanged(() => SigninEnable);
                                                        _ForgotPwdEnable = true;
                                                        RaisePropertyChanged(() => ForgotPwdEnable);
                                                        _SignupEnable = true;
                                                        RaisePropertyChanged(() => SignupEnable);
                                                        ReportError("an error occured");
                                                    }

                                                }
                                                else
                                                {
                                                    _SigninEnable = true;
                                                    RaisePropertyChanged(() => SigninEnable);
                                                    _ForgotPwdEnable = true;
                                                    RaisePropertyChanged(() => ForgotPwdEnable);
                                                    _SignupEnable = true;
                                                    RaisePropertyChanged(() => SignupEnable);
                                                    Texthide = false;
                                                    ReportError("Please Connect to Internet");
                                                }
                                                UserCredential = null;
                                                userGeoDetails = null;
                                            }
                                            catch (Exception ex)
                                            {
                                                _SigninEnable = true;
                                                RaisePropertyChanged(() => SigninEnable);
                                                _ForgotPwdEnable = true;
                                                RaisePropertyChanged(() => ForgotPwdEnable);
                                                _SignupEnable = true;
                                                RaisePropertyChanged(() => SignupEnable);
                                                ex.Message.ToString();
                                            }

                                        }
                                        else
                                        {
                                            Texthide = false;
                                            // This branch does not set the enable flags back to
                                            // true before showing the verification page.
                                            ShowViewModel<VerificationCodeViewModel>(new Dictionary<string, string> { { "VerificationCode", LoginUserID.ToString() }, { "UserName", UserName }, { "Password", Password } });
                                        }
                                    }
                                    else
                                    {
                                        _SigninEnable = true;
                                        RaisePropertyChanged(() => SigninEnable);
                                        _ForgotPwdEnable = true;
                                        RaisePropertyChanged(() => ForgotPwdEnable);
                                        _SignupEnable = true;
                                        RaisePropertyChanged(() => SignupEnable);
                                    }
                                }
                                else
                                {
                                    _SigninEnable = true;
                                    RaisePropertyChanged(() => SigninEnable);
                                    _ForgotPwdEnable = true;
                                    RaisePropertyChanged(() => ForgotPwdEnable);
                                    _SignupEnable = true;
                                    RaisePropertyChanged(() => SignupEnable);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            ex.ToString();
                            _SigninEnable = true;
                            RaisePropertyChanged(() => SigninEnable);
                            _ForgotPwdEnable = true;
                            RaisePropertyChanged(() => ForgotPwdEnable);
                            _SignupEnable = true;
                            RaisePropertyChanged(() => SignupEnable);
                        }
                    }
                    else
                    {
                        Texthide = false;
                        ReportError("Invalid Credentials");
                        _SigninEnable = true;
                        RaisePropertyChanged(() => SigninEnable);
                        _ForgotPwdEnable = true;
                        RaisePropertyChanged(() => ForgotPwdEnable);
                        _SignupEnable = true;
                        RaisePropertyChanged(() => SignupEnable);
                    }


                }
                catch (Exception ex)
                {
                    ex.Message.ToString();
                    Texthide = false;
                    ReportError("an error occured");
                    _SigninEnable = true;
                    RaisePropertyChanged(() => SigninEnable);
                    _ForgotPwdEnable = true;
                    RaisePropertyChanged(() => ForgotPwdEnable);
                    _SignupEnable = true;
                    RaisePropertyChanged(() => SignupEnable);
                }
            }
            else
            {
                Texthide = false;
                ReportError("Please Connect to Internet");
                _SigninEnable = true;
                RaisePropertyChanged(() => SigninEnable);
                _ForgotPwdEnable = true;
                RaisePropertyChanged(() => ForgotPwdEnable);
                _SignupEnable = true;
                RaisePropertyChanged(() => SignupEnable);
            }
            #endregion
        }
        /// <summary>
        /// Returns true and sets ApiConstants.iSGeoThere to "NO" only when the first geo entry's
        /// Geo is "NO". In every other case it returns false and leaves the flag as the empty
        /// string. With no connection it also reports an error. AutoLogin relies on the flag rather
        /// than on the return value.
        /// </summary>
        public async Task<bool> getGeoAsync(int userid)
        {
            bool result = false;
            string WebApiGeoDetails = ApiConstants.VerifyUserGeo;
            UserPersonalDetailsList userGeoDetails = new UserPersonalDetailsList();
            JObject CredentialsJsonData = new JObject();
            CredentialsJsonData.Add("UserID", userid);
            CredentialsJsonData.Add("RefreshDateTime", "2015-03-03");
            // Clears the flag first so a "NO" from an earlier call does not carry over to this
            // user.
            ApiConstants.iSGeoThere = "";
            if (Utils.CheckInternet().Result == true)
            {
                try
                {
                    // If this call throws, userGeoDetails stays the empty object created above
                    // before the list check runs.
                    userGeoDetails = await _userLoginDetailsAPIservices.GetGeoDetailsDetailsAsyncFromAPI(CredentialsJsonData, WebApiGeoDetails);
                }
                catch (Exception ex)
                {
                    result = false;
                    ex.Message.ToString();
                }
                if (userGeoDetails.objUserVerifyList != null && userGeoDetails.objUserVerifyList.Count > 0 && userGeoDetails.objUserVerifyList[0].Geo == "NO")
                {
                    ApiConstants.iSGeoThere = "NO";
                    result = true;
                }
            }
            else
            {
                result = false;
                ReportError("Please Check Internet...");
            }
            return result;
        }
        /// <summary>
        /// Handles the sign-in button. It disables all three buttons, joins the PIN boxes into
        /// Password and then either starts DoAfterSignInMode (online) or checks against the stored
        /// login row (offline). Every path except the one that starts DoAfterSignInMode sets the
        /// buttons back to true before returning.
        /// </summary>
        private void DoSignin()
        {
            _SigninEnable = false;
            RaisePropertyChanged(() => SigninEnable);
            _ForgotPwdEnable = false;
            RaisePropertyChanged(() => ForgotPwdEnable);
            _SignupEnable = false;
            RaisePropertyChanged(() => SignupEnable);

            // String concatenation treats null parts as empty. Boxes "1","2","3","4" give "1234",
            // boxes "1",null,"3",null give "13", and four nulls give "", which the empty check
            // below rejects.
            Password = Password1 + Password2 + Password3 + Password4;
            if (Utils.CheckInternet().Result == true)
            {
                // Online, a missing phone number or PIN is reported before any length checks.
                if (UserName == null || UserName == "" || Password == null || Password == "")
                {
                    ReportError("Please Enter Mobile Number & PIN");
                    _SigninEnable = true;
                    RaisePropertyChanged(() => SigninEnable);
                    _ForgotPwdEnable = true;
                    RaisePropertyChanged(() => ForgotPwdEnable);
                    _SignupEnable = true;
                    RaisePropertyChanged(() => SignupEnable);
                }
                else
                {
                    // Both lengths are minimums, not exact values. "012345678" (9 characters)
                    // fails this check. "0123456789" with PIN "123" fails the next one. An
                    // 11-character number with a 5-digit PIN passes both.
                    if(UserName.Length>=10){


                    if(Password.Length >= 4){
                        // Not awaited: DoSignin returns at once while the buttons stay disabled
                        // until DoAfterSignInMode sets them back.
                        DoAfterSignInMode();
                    }
                        else
                    {
                        _SigninEnable = true;
                        RaisePropertyChanged(() => SigninEnable);
                        _ForgotPwdEnable = true;
                        RaisePropertyChanged(() => ForgotPwdEnable);
                        _SignupEnable = true;
                        RaisePropertyChanged(() => SignupEnable);
                        ReportError("Please Enter 4 digit pin");

                    }

                    }
                    else
                    {
                        _SigninEnable = true;
                        RaisePropertyChanged(() => SigninEnable);
                        _ForgotPwdEnable = true;
                        RaisePropertyChanged(() => ForgotPwdEnable);
                        _SignupEnable = true;
                        RaisePropertyChanged(() => SignupEnable);
                        ReportError("Please Enter 10 digit your registered mobile number");
                    }

                }
            }
            else
            {
                // Offline, sign-in compares the typed phone number and joined PIN with the first
                // stored login row. The rows come from a static method on UserInfoDBServices, not
                // from the injected service.
                List<userlogindetails> listLoginDetails = UserInfoDBServices.GetUserLoginDetailsDBst();
                if (listLoginDetails.Count > 0)
                {
                    string DBUsername = listLoginDetails.ToList()[0].username.ToString();
                    string DBPwd = listLoginDetails.ToList()[0].password.ToString();
                    string DBStatus = listLoginDetails.ToList()[0].status.ToString();
                    // Both values must match exactly. For example, stored "0123456789"/"1234"
                    // accepts only that exact pair, and "0123456789"/"12345" is reported as a
                    // mismatch.
                    if (DBUsername == UserName && DBPwd == Password)
                    {
                        ApiConstants.UserName = listLoginDetails.ToList()[0].username;
                        LoginUserID = listLoginDetails.ToList()[0].userid;
                        if (LoginUserID > 0)
                        {
                            // Only "Not Verified" returns early with a message. Any other status,
                            // and also a user id of 0 or less, falls through to the main-view
                            // navigation below.
                            if (DBStatus == "Not Verified")
                            {
                                _SigninEnable = true;
                                RaisePropertyChanged(() => SigninEnable);
                                _ForgotPwdEnable = true;
                                RaisePropertyChanged(() => ForgotPwdEnable);
                                _SignupEnable = true;
                                RaisePropertyChanged(() => SignupEnable);
                                ReportError("Please Check Internet and Verify Your Account");
                                return;
                            }
                            else
                            {
                                _SigninEnable = true;
                                RaisePropertyChanged(() => SigninEnable);
                                _ForgotPwdEnable = true;
                                RaisePropertyChanged(() => ForgotPwdEnable);
                                _SignupEnable = true;
                                RaisePropertyChanged(() => SignupEnable);
                            }
                        }
                        else
                        {
                            _SigninEnable = true;
                            RaisePropertyChanged(() => SigninEnable);
                            _ForgotPwdEnable = true;
                            RaisePropertyChanged(() => ForgotPwdEnable);
                            _SignupEnable = true;
                            RaisePropertyChanged(() => SignupEnable);
                        }

                        try
                        {

                            // The main view receives the stored user id as a string under
                            // "LoginUserID", the same key AutoLogin uses.
                            Dictionary<string, string> UserCredential = new Dictionary<string, string>();
                            UserCredential.Add("LoginUserID", listLoginDetails.ToList()[0].userid.ToString());
                            _SigninEnable = true;
                            RaisePropertyChanged(() => SigninEnable);
                            _ForgotPwdEnable = true;
                            RaisePropertyChanged(() => ForgotPwdEnable);
                            _SignupEnable = true;
                            RaisePropertyChanged(() => SignupEnable);
                            ShowViewModel<MainViewModel>(UserCredential);

                        }
                        catch (Exception ex)
                        {
                            ex.Message.ToString();
                            _SigninEnable = true;
                            RaisePropertyChanged(() => SigninEnable);
                            _ForgotPwdEnable = true;
                            RaisePropertyChanged(() => ForgotPwdEnable);
                            _SignupEnable = true;
                            RaisePropertyChanged(() => SignupEnable);
                        }
                    }
                    else
                    {
                        ReportError("Password Donot Match");
                        _SigninEnable = true;
                        RaisePropertyChanged(() => SigninEnable);
                        _ForgotPwdEnable = true;
                        RaisePropertyChanged(() => ForgotPwdEnable);
                        _SignupEnable = true;
                        RaisePropertyChanged(() => SignupEnable);
                    }
                }
                else
                {
                    // Offline with no stored rows there is nothing to compare against, so the user
                    // is asked to connect.
                    ReportError("Please Check Internet, Please Try Again...");
                    _SigninEnable = true;
                    RaisePropertyChanged(() => SigninEnable);
                    _ForgotPwdEnable = true;
                    RaisePropertyChanged(() => ForgotPwdEnable);
                    _SignupEnable = true;
                    RaisePropertyChanged(() => SignupEnable);

                }
            }
        }
        /// <summary>
        /// Bound enable flag for the sign-in button. Most code in this class writes _SigninEnable
        /// directly and raises the change itself instead of using this setter; ForgotPwdEnable and
        /// SignupEnable below follow the same pattern.
        /// </summary>
        public bool SigninEnable
        {
            get { return _SigninEnable; }
            set { _SigninEnable = value; RaisePropertyChanged(() => SigninEnable); }
        }
        public bool ForgotPwdEnable
        {
            get { return _ForgotPwdEnable; }
            set { _ForgotPwdEnable = value; RaisePropertyChanged(() => ForgotPwdEnable); }
        }
        public bool SignupEnable
        {
            get { return _SignupEnable; }
            set { _SignupEnable = value; RaisePropertyChanged(() => SignupEnable); }
        }

        #endregion


        #region ForgotPassword
        public ICommand ForgotPasswordClickCommand
        {
            get
            {
                // Created on first access and then reused, so bindings share one instance that
                // runs DoForgotPassword.
                _forgotPasswordCommand = _forgotPasswordCommand ?? new MvxCommand(DoForgotPassword);
                return _forgotPasswordCommand;
            }
        }

        /// <summary>
        ///   This method invokes when Forgot password button is Clciked
        /// </summary>
        private void DoForgotPassword()
        {
            // Opening the forgot or resend PIN page requires connectivity. Offline it only reports
            // an error.
            if (Utils.CheckInternet().Result == true)
            {
                ShowViewModel<ForgotorResendPinViewModel>();
            }
            else
            {
                ReportError("Please Check Internet");
            }

        }
        /// <summary>
        /// Backing fields for the three enable flags. They are false only while a sign-in attempt
        /// started by DoSignin is still running.
        /// </summary>
        private bool _SigninEnable, _ForgotPwdEnable, _SignupEnable;
        public delegate void FabClickDoneEvent(object sender, EventArgs args);
        /// <summary>
        /// Static, so handlers are attached to the class rather than to one view model, and they
        /// stay attached until removed. DoAfterSignInMode raises it after the geo-based navigation.
        /// </summary>
        public static event FabClickDoneEvent FabClickDone;

        /// <summary>
        /// The null check skips raising when no handler is attached. Handlers receive this instance
        /// as the sender and EventArgs.Empty as the arguments.
        /// </summary>
        protected virtual void OnFabClickDone()
        {
            if (FabClickDone != null)
                FabClickDone(this, EventArgs.Empty);
        }
        #endregion
        #region SignUp
        public ICommand SignupClickCommand
        {
            get
            {
                // Created on first access and then reused, so bindings share one instance that
                // runs DoSignup.
                _signupCommand = _signupCommand ?? new MvxCommand(DoSignup);
                return _signupCommand;
            }
        }

        private void DoSignup()
        {
            // Opening the sign-up page requires connectivity. Offline it only reports an error.
            if (Utils.CheckInternet().Result == true)
            {
                ShowViewModel<SignUpViewModel>();
            }
            else
            {
                ReportError("Please Check Internet");
            }
        }
        #endregion
        #region LanguageSpinner
        public ICommand LanguageSpinnerCommand
        {
            get
            {
                // Created on first access and then reused, so the language selector binding always
                // gets the same command, which runs DoLanguageBind.
                _languagespinnerCommand = _languagespinnerCommand ?? new MvxCommand(DoLanguageBind);
                return _languagespinnerCommand;
            }
        }

        private void DoLanguageBind()
        {

        }
        #endregion
    }

}
