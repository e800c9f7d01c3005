/*
 * Backs a sign-up screen. The constructor fills the title and country lists from the local
 * database, then GetMasterData fetches the title, language and country master lists from the web
 * API in that order, stores them locally and swaps them into the bound lists. The user's picks and
 * typed values sit in the backing fields. RegSubmit copies them into a FamilyDetails, checks them
 * with RegistrationValidations, posts them as a JObject and shows LoginViewModel on success.
 * CancelEnable and SignupEnable are cleared at the start of a submit and set back on each path
 * that returns normally, so the buttons stay off while a request is running.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using CynoRex.Models;
using CynoRex.Models.WebApiModelAsync;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.WebApi.WebApiInterfaces;
using CynoRex.Services.WebApi.WebApiServices;
using CynoRex.Validations;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using Newtonsoft.Json.Linq;

namespace CynoRex.ViewModels.LoginPage
{
    /// <summary>
    /// The view model is built by MvvmCross with its services passed to the constructor, and it
    /// sends errors to an IErrorReporter resolved from Mvx.
    /// </summary>
    public class SignUpViewModel : MvxViewModel
    {
        #region Properties

        /// <summary>
        /// Set true only just before UserRegisterAsync is awaited in RegSubmit; every other branch
        /// there sets it false.
        /// </summary>
        private bool _Texthide;
        public bool Texthide
        {
            get { return _Texthide; }
            set { _Texthide = value; RaisePropertyChanged(() => Texthide); }
        }

        /// <summary>
        /// Stays null until the view binds a value; RegSubmit turns null into an empty string
        /// before validating.
        /// </summary>
        private string _R_Emailid;
        public string EmailID
        {
            get { return _R_Emailid; }
            set { _R_Emailid = value; RaisePropertyChanged(() => EmailID); }
        }

        private string _R_ContactNumber;
        public string ContactNumber
        {
            get { return _R_ContactNumber; }
            set { _R_ContactNumber = value; RaisePropertyChanged(() => ContactNumber); }
        }

        /// <summary>
        /// The list is replaced as a whole rather than changed in place, and each replacement
        /// raises Titles. When it is built from the API, it starts with a placeholder entry that
        /// has id 0 and the title Select.
        /// </summary>
        private List<MasterDataModel> _titleitems = new List<MasterDataModel>();
        public List<MasterDataModel> Titles
        {
            get { return _titleitems; }
            set { _titleitems = value; RaisePropertyChanged(() => Titles); }
        }

        private MasterDataModel _TitleSelect;
        public MasterDataModel TitleSelect
        {
            get { return _TitleSelect; }
            set { _TitleSelect = value; RaisePropertyChanged(() => TitleSelect); }
        }

        private string _FirstName;
        public string FirstName
        {
            get { return _FirstName; }
            set { _FirstName = value; RaisePropertyChanged(() => FirstName); }
        }

        /// <summary>
        /// Unlike Titles, the list built from the API has no placeholder entry, so the first entry
        /// is a real language.
        /// </summary>
        private List<MasterDataModel> _Langitems = new List<MasterDataModel>();
        public List<MasterDataModel> Language
        {
            get { return _Langitems; }
            set { _Langitems = value; RaisePropertyChanged(() => Language); }
        }

        /// <summary>
        /// Starts as a new MasterDataModel, so RegSubmit reads _LangSelect.id without a null check.
        /// Until the user picks a language, that id is whatever MasterDataModel holds by default.
        /// </summary>
        private MasterDataModel _LangSelect = new MasterDataModel();
        public MasterDataModel LangSelect
        {
            get { return _LangSelect; }
            set { _LangSelect = value; RaisePropertyChanged(() => LangSelect); }
        }

        /// <summary>
        /// Created on first read and cached, so the view always binds to the same command instance.
        /// </summary>
        private MvxCommand _RegSubmitClickCommand;
        public ICommand RegSubmitClickCommand
        {
            get
            {
                _RegSubmitClickCommand = _RegSubmitClickCommand ?? new MvxCommand(RegSubmit);
                return _RegSubmitClickCommand;
            }
        }

        private MvxCommand _CancelClickCommand;
        public ICommand CancelClickCommand
        {
            get
            {
                _CancelClickCommand = _CancelClickCommand ?? new MvxCommand(RegCancel);
                return _CancelClickCommand;
            }
        }

        /// <summary>
        /// Only shows LoginViewModel; unlike a successful submit, it does not call Close on this
        /// view model first.
        /// </summary>
        private void RegCancel()
        {
            ShowViewModel<LoginViewModel>();
        }

        /// <summary>
        /// Runs the whole sign-up: internet check, null-to-empty cleanup, validation, a second
        /// internet check, the request, then one of three outcomes. The buttons are turned off by
        /// writing the fields and raising directly, which has the same effect as the setters.
        /// </summary>
        public async void RegSubmit()
        {
            _CancelEnable = false;
            RaisePropertyChanged(() => CancelEnable);
            _SignupEnable = false;
            RaisePropertyChanged(() => SignupEnable);
            // .Result blocks until the check finishes. The check is repeated before the request,
            // because validation runs in between.
            if (Utils.CheckInternet().Result)
            {
                // Nulls become empty strings so that the validator and the request get text
                // instead of null. These writes go to the backing fields without raising change
                // notifications, so the view is not told about them.
                if (_FirstName == null) _FirstName = "";
                if (_R_ContactNumber == null) _R_ContactNumber = "";
                if (_R_Emailid == null) _R_Emailid = "";
                FamilyDetails Details = new FamilyDetails();
                // TitleSelect has no initial value, unlike LangSelect and CountrycodeSelected, so
                // a title never picked is sent as id 0. Picking the "Select" placeholder
                // gives id 0, which reaches the validator like any other id.
                Details.TitleID = _TitleSelect == null ? 0 : _TitleSelect.id;
                Details.FirstName = _FirstName;
                Details.ContactNumber = _R_ContactNumber;
                Details.EmailID = _R_Emailid;
                // Read without a null guard; this relies on LangSelect and CountrycodeSelected
                // starting non-null and the view never binding null into them.
                Details.LanguageID = _LangSelect.id;
                Details.UserTypeID = 1;
                Details.CountryId = _countrycodeselected.id;
                // An empty string means the data is valid; any other string is the message shown
                // to the user in the else branch below.
                string result = RegistrationValidations.RegValidation(Details);
                if (result == "")
                {
                    SuccessResult SaveUserResult = new SuccessResult();
                    string ApiUrl = ApiConstants.SaveUserDetails_Reg;
                    // The keys here are the wire names, and several differ from the FamilyDetails
                    // names: ContactNumber goes out as Phone and LanguageID as PreferredLanguage.
                    // UserType, UserTypeId and SubscriptionTypeId are fixed at 1, and UpdatedBy
                    // and CreatedBy are fixed at 0.
                    JObject ob = new JObject();
                    ob.Add("UserID", null);
                    ob.Add("TitleId", Details.TitleID);
                    ob.Add("Phone", Details.ContactNumber);
                    ob.Add("FirstName", Details.FirstName);
                    ob.Add("EmailID", Details.EmailID);
                    ob.Add("UserType", 1);
                    ob.Add("SubscriptionTypeId", 1);
                    ob.Add("UserTypeId", 1);
                    ob.Add("UpdatedBy", 0);
                    ob.Add("CreatedBy", 0);
                    ob.Add("PreferredLanguage", Details.LanguageID);
                    // Read from _countrycodeselected again rather than from Details.CountryId;
                    // both hold the same value.
                    ob.Add("CountryID", _countrycodeselected.id);
                    // If the connection dropped during validation, no request is sent: the buttons
                    // are restored and the method returns.
                    if (Utils.CheckInternet().Result)
                    {
                        // Set before the await so the view can show it for the whole time the
                        // request is running.
                        Texthide = true;
                        SaveUserResult = await _userlogindetailsAPIservices.UserRegisterAsync(ob, ApiUrl);
                    }
                    else
                    {
                        Texthide = false;
                        ReportError("Please connect to Internet");
                        _CancelEnable = true;
                        RaisePropertyChanged(() => CancelEnable);
                        _SignupEnable = true;
                        RaisePropertyChanged(() => SignupEnable);
                        return;
                    }
                    // Success depends on NewID being positive; for example, NewID 57 counts as
                    // success whatever IsSuccessful holds.
                    if (SaveUserResult.NewID > 0 ||( SaveUserResult.NewID > 0 && SaveUserResult.IsSuccessful == true))
                    {
                        Texthide = false;
                        // Closes this view model before showing login. The value in
                        // ApiConstants.PIN_SMSFrom is static, so it outlives this instance.
                        Close(this);
                        ApiConstants.PIN_SMSFrom = "Register";
                        ReportError("Registration completed successfully will receive sms to your registered mobile number");
                        ShowViewModel<LoginViewModel>();
                        _CancelEnable = true;
                        RaisePropertyChanged(() => CancelEnable);
                        _SignupEnable = true;
                        RaisePropertyChanged(() => SignupEnable);

                    }
                    else if (SaveUserResult.ErrorMessage != "" && SaveUserResult.ErrorMessage != null)
                    {
                        Texthide = false;
                        ReportError(SaveUserResult.ErrorMessage.ToString());

                        _CancelEnable = true;
                        RaisePropertyChanged(() => CancelEnable);
                        _SignupEnable = true;
                        RaisePropertyChanged(() => SignupEnable);
                    }
                    else
                    {
                        Texthide = false;
                        ReportError("Login Failed, Please Try Again...");

                        _CancelEnable = true;
                        RaisePropertyChanged(() => CancelEnable);
                        _SignupEnable = true;
                        RaisePropertyChanged(() => SignupEnable);
                    }

                }
                else
                {
                    // Validation failed, so nothing is sent; the buttons come back and the
                    // validator's message is shown.
                    Texthide = false;
                    _CancelEnable = true;
                    RaisePropertyChanged(() => CancelEnable);
                    _SignupEnable = true;
                    RaisePropertyChanged(() => SignupEnable);
                    ReportError(result);
                }
            }
            else
            {
                Texthide = false;
                ReportError("Please connect to Internet");
                _CancelEnable = true;
                RaisePropertyChanged(() => CancelEnable);
                _SignupEnable = true;
                RaisePropertyChanged(() => SignupEnable);
            }
        }

        /// <summary>
        /// Filled by the constructor from the static JalriVikDBServices.GetCountrycodeMastersDB,
        /// and only ever replaced from that same call.
        /// </summary>
        private List<MasterDataModel> _countrycode = new List<MasterDataModel>();
        public List<MasterDataModel> Countrycode
        {
            get { return _countrycode; }
            set { _countrycode = value; RaisePropertyChanged(() => Countrycode); }
        }

        /// <summary>
        /// Starts non-null for the same reason as LangSelect, because RegSubmit reads its id
        /// directly.
        /// </summary>
        private MasterDataModel _countrycodeselected = new MasterDataModel();
        public MasterDataModel CountrycodeSelected
        {
            get { return _countrycodeselected; }
            set { _countrycodeselected = value; RaisePropertyChanged(() => CountrycodeSelected); }
        }
        /// <summary>
        /// Resolves IErrorReporter from the Mvx container on every call rather than keeping a
        /// reference.
        /// </summary>
        public void ReportError(string error)
        {
            Mvx.Resolve<IErrorReporter>().ReportError(error);
        }

        #endregion

        #region Services

        private readonly ILastRefreshDBServices _lastrefreshDBServices;
        private readonly IJalriVikApiServices _jalriVikapiservices;
        private readonly IJalriVikDBServices _jalriVikdbservices;
        private readonly IUserInfoApiServices _userlogindetailsAPIservices;
        /// <summary>
        /// These start as empty instances. If an API call throws and is caught, the list checks
        /// that follow run against this instance instead of failing on a null reference.
        /// </summary>
        public AllMastersModel titleListapi = new AllMastersModel();
        public AllMastersModel langListapi = new AllMastersModel();
        public AllMastersModel CountryCodeListapi = new AllMastersModel();

        #endregion

        #region Constructors

        /// <summary>
        /// Sets the initial button and label state through the setters, then loads titles and
        /// country codes from the database so those lists exist before any network call. The
        /// language list stays empty until GetMasterData reaches its language step. GetMasterData
        /// is started without await, so the constructor returns at its first incomplete await,
        /// after the blocking internet check.
        /// </summary>
        public SignUpViewModel(IJalriVikDBServices jalriVikdbservices, IUserInfoApiServices userlogindetailsAPIservices, IJalriVikApiServices jalriVikapiservices, ILastRefreshDBServices lastrefreshDBServices)
        {
            Texthide = false;
            CancelEnable = true;
            SignupEnable = true;
            _lastrefreshDBServices = lastrefreshDBServices;
            _jalriVikapiservices = jalriVikapiservices;
            _jalriVikdbservices = jalriVikdbservices;
            _userlogindetailsAPIservices = userlogindetailsAPIservices;
            _titleitems = _jalriVikdbservices.getTitleMasterslistfromDB();
            _countrycode= JalriVikDBServices.GetCountrycodeMastersDB();
            GetMasterData();
        }

        /// <summary>
        /// Runs three stages in order: titles, languages, country codes. Each stage checks the
        /// internet, calls the API, stores the result and its refresh time, then rebuilds the bound
        /// list from the API data or falls back to the database. A stage that finds no internet
        /// reports it and moves on to the next stage; exceptions inside a stage are caught and
        /// ignored.
        /// </summary>
        public async void GetMasterData()
        {
            string ApiUrl = ApiConstants.GetTitleMasterList;
            var ob = new JObject();
            // The same TitleID and fixed RefreshDateTime are sent on every call; the stored
            // last-refresh value is not used in the request.
            ob.Add("TitleID", 0);
            ob.Add("LanguageType", "English");
            ob.Add("RefreshDateTime", "2015-01-01");

            if (Utils.CheckInternet().Result)
            {
                try
                {
                    titleListapi = await _jalriVikapiservices.GetAllMastersFromAPISignUPAsync(ob, ApiUrl); // doing API CAll
                }
                catch (Exception ex)
                {
                    // After a failure, titleListapi keeps its previous value (at first the empty
                    // instance), so the code below falls back to the database.
                    ex.Message.ToString();
                }

                try
                {
                    // SelectWithApiID is queried twice for the same row. If it returns an empty
                    // list, indexing [0] throws and the catch skips both the insert and
                    // UpdateLastRefresh. The on-screen list below is still built from the API
                    // data.
                    if (titleListapi.objTitleMasterList != null && titleListapi.objTitleMasterList.Count > 0)
                    {
                        lastrefreshapi ob2 = new lastrefreshapi();
                        // Getting last refresh Date and Inserting tables to DB
                        ob2.apiname = _lastrefreshDBServices.SelectWithApiID(108)[0].apiname;
                        ob2.id = _lastrefreshDBServices.SelectWithApiID(108)[0].id;
                        // The refresh time recorded for the whole table is taken from the first
                        // item only.
                        ob2.lastupdateddate = titleListapi.objTitleMasterList[0].RefreshDateTime;
                        _jalriVikdbservices.InsertTitleMastersAsync(titleListapi);
                        _lastrefreshDBServices.UpdateLastRefresh(ob2);
                    }
                }
                catch (Exception ex)
                {
                    ex.Message.ToString();
                }

                // Worked example: if the API returns two titles with ids 1 and 2, the list becomes
                // Select (id 0), then 1 and 2, which is three entries.
                if (titleListapi.objTitleMasterList != null && titleListapi.objTitleMasterList.Count > 0)
                {
                    var titleitem = new MasterDataModel();
                    _titleitems = new List<MasterDataModel>();
                    titleitem.id = 0;
                    titleitem.title = "Select";
                    _titleitems.Add(titleitem);
                    for (var i = 0; i < titleListapi.objTitleMasterList.Count; i++)
                    {
                        titleitem = new MasterDataModel();
                        titleitem.id = titleListapi.objTitleMasterList[i].TitleID;
                        titleitem.title = titleListapi.objTitleMasterList[i].TitleName;
                        _titleitems.Add(titleitem);
                    }
                    RaisePropertyChanged(() => Titles);
                }
                else
                {
                    // The database list is used as stored; no Select entry is added here.
                    _titleitems = _jalriVikdbservices.getTitleMasterslistfromDB();
                    RaisePropertyChanged(() => Titles);
                }
            }
            else
            {
                ReportError("Please Check Internet...");
            }

            string ApiUrl1 = ApiConstants.GetLanguageTypeMasterList;
            var ob1 = new JObject();
            ob1.Add("LanguageID", 0);
            ob1.Add("RefreshDateTime", "2015-01-01");

            if (Utils.CheckInternet().Result)
            {

                try
                {
                    // Same pattern as the title stage, with its own request body and its own
                    // last-refresh row.
                    langListapi = await _jalriVikapiservices.GetAllMastersFromAPISignUPAsync(ob1, ApiUrl1); // doing API CAll
                }
                catch (Exception ex)
                {
                    ex.Message.ToString();
                }

                try
                {
                    if (langListapi.objLanguageTypeList != null && langListapi.objLanguageTypeList.Count > 0)
                    {
                        lastrefreshapi ob2 = new lastrefreshapi();
                        // Getting last refresh Date and Inserting tables to DB
                        ob2.apiname = _lastrefreshDBServices.SelectWithApiID(107)[0].apiname;
                        ob2.id = _lastrefreshDBServices.SelectWithApiID(107)[0].id;
                        ob2.lastupdateddate = langListapi.objLanguageTypeList[0].RefreshDateTime;
                        _jalriVikdbservices.InsertLanguageMasters(langListapi);
                        _lastrefreshDBServices.UpdateLastRefresh(ob2);
                    }
                }
                catch (Exception ex)
                {
                    ex.Message.ToString();
                }

                // Worked example: if the API returns two languages, the list holds exactly two
                // entries and no placeholder.
                if (langListapi.objLanguageTypeList != null && langListapi.objLanguageTypeList.Count > 0)
                {
                    var langitem = new MasterDataModel();
                    _Langitems = new List<MasterDataModel>();
                    for (var i = 0; i < langListapi.objLanguageTypeList.Count; i++)
                    {
                        langitem = new MasterDataModel();
                        langitem.id = langListapi.objLanguageTypeList[i].LanguageID;
                        langitem.title = langListapi.objLanguageTypeList[i].LanguageTypeName;
                        _Langitems.Add(langitem);
                    }
                    RaisePropertyChanged(() => Language);
                }
                else
                {
                    // Used when the API gave nothing, including after a caught exception, since
                    // langListapi then holds the empty instance.
                    _Langitems = _jalriVikdbservices.getLanguageMasterslistfromDB();
                    RaisePropertyChanged(() => Language);
                }
            }
            else
            {
                ReportError("Please Check Internet...");
            }

            string ApiUrl2 = ApiConstants.GetCountryCodes;
            var ob4 = new JObject();
            ob4.Add("CountryID", 0);
            ob4.Add("RefreshDateTime", "2015-01-01");

            if (Utils.CheckInternet().Result)
            {

                try
                {
                    // Same pattern as the earlier stages, with its own request body.
                    CountryCodeListapi = await _jalriVikapiservices.GetAllMastersFromAPISignUPAsync(ob4, ApiUrl2);
                    // doing API CAll
                }
                catch (Exception ex)
                {
                    ex.Message.ToString();
                }

                try
                {
                    // Unlike the other stages, the screen list is always reloaded from the
                    // database, whether or not the API returned rows, and no last-refresh row is
                    // updated.
                    if (CountryCodeListapi.objCountryCodeList != null && CountryCodeListapi.objCountryCodeList.Count > 0)
                    {
                        _jalriVikdbservices.InsertCountryCodeAsync(CountryCodeListapi);
                        _countrycode = JalriVikDBServices.GetCountrycodeMastersDB();
                        RaisePropertyChanged(() => Countrycode);
                    }
                    else
                    {
                        _countrycode = JalriVikDBServices.GetCountrycodeMastersDB();
                        RaisePropertyChanged(() => Countrycode);
                    }
                }
                catch (Exception ex)
                {
                    ex.Message.ToString();
                }
            }
            else
            {
                // Only the country stage reports the offline case with this wording; when offline,
                // the constructor's database list stays in place.
                ReportError("Please check Internet...");
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// RegSubmit writes this field and raises the notification directly instead of using the
        /// setter; the setter does the same thing.
        /// </summary>
        private bool _CancelEnable;
        public bool CancelEnable
        {
            get { return _CancelEnable; }
            set
            {
                _CancelEnable = value;
                RaisePropertyChanged(() => CancelEnable);
            }
        }
        /// <summary>
        /// Paired with CancelEnable. Both are turned off together at the start of a submit and
        /// turned back on together.
        /// </summary>
        private bool _SignupEnable;
        public bool SignupEnable
        {
            get { return _SignupEnable; }
            set
            {
                _SignupEnable = value;
                RaisePropertyChanged(() => SignupEnable);
            }
        }

        #endregion

    }
}
