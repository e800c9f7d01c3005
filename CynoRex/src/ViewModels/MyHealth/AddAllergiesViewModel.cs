/*
 * Backs a form that adds one allergy record for the signed-in user. The constructor loads the
 * user's login row and the allergy and severity master lists from the local database, and the view
 * binds to the selection, remark and flag properties. The save command builds a record from the
 * two selections, validates it and posts it to the web API. On success it closes the screen,
 * clears the shared first-observed date and starts the refresh method, which copies changed
 * allergies from the server into the local database and moves the refresh time stored for API id
 * 130 forward. AllergiesEnable and Texthide are flipped for the duration of the save and set back
 * on every failure path.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using MvvmCross.Core.ViewModels;

using CynoRex.Models;
using Newtonsoft.Json.Linq;
using CynoRex.Models.WebApiModelAsync;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.WebApi.WebApiInterfaces;
using CynoRex.Validations;
using CynoRex.PCLUtils;
using MvvmCross.Platform;

namespace CynoRex.ViewModels.MyHealth
{
    public class AddAllergiesViewModel : MvxViewModel
    {
        private readonly IUserInfoDBServices _userInfoDBservices;
        private readonly IHealthInfoDBServices _healthInfoDBServices;
        private readonly IHealthInfoApiServices _healthInfoApiServices;
        private readonly IJalriVikDBServices _jalriVikdbservices;
        private readonly IJalriVikApiServices _jalriVikapiservices;
        private readonly ILastRefreshDBServices _lastrefreshDBServices;

        /// <summary>
        /// Methods below read element [0] without a count check. With no login row, the save path
        /// throws into its outer catch, which only resets the flags.
        /// </summary>
        List<userlogindetails> LoginDetailsFromDB = new List<userlogindetails>();
        /// <summary>
        /// Public and kept across calls. If the fetch is skipped (offline) or throws, the store
        /// step below checks whatever value this field already holds.
        /// </summary>
        public UserPersonalDetailsList GetAllergiesListapi = new UserPersonalDetailsList();
        List<MasterDataModel> _allergyitems = new List<MasterDataModel>();
        /// <summary>
        /// Starts as an empty model, so the save path can read .id and .title without a null check
        /// when nothing was picked. Those default values then go to validation.
        /// </summary>
        MasterDataModel _AllergySelect = new MasterDataModel();

        List<MasterDataModel> _severityitems = new List<MasterDataModel>();
        MasterDataModel _severitySelect = new MasterDataModel();

        string _firstobserveddate;
        string _remark;
        bool _AllergiesEnable;
        bool _Texthide = false;

        /// <summary>
        /// Order matters here: the services must be stored before GetLoginDetails and the
        /// master-list loads use them.
        /// </summary>
        public AddAllergiesViewModel(IUserInfoDBServices userInfoDBservices, ILastRefreshDBServices lastrefreshDBServices
            , IJalriVikApiServices jalriVikapiservices, IJalriVikDBServices jalriVikdbservices,
            IHealthInfoApiServices HealthInfoApiServices, IHealthInfoDBServices HealthInfoDBServices)
        {
            Texthide = false;
           // Writes the backing field and raises the change by hand, the same effect the
           // AllergiesEnable setter would have.
           _AllergiesEnable = true;
            RaisePropertyChanged(() => AllergiesEnable);
            _userInfoDBservices = userInfoDBservices;
           _healthInfoApiServices = HealthInfoApiServices;
           _healthInfoDBServices = HealthInfoDBServices;
            _jalriVikapiservices = jalriVikapiservices;
            _jalriVikdbservices = jalriVikdbservices;
            _lastrefreshDBServices = lastrefreshDBServices;
            GetLoginDetails();

            // Assigned to backing fields, so no change notice is raised; the view reads these
            // lists once it binds.
            _allergyitems = _jalriVikdbservices.getAllergylistMastersfromDB();
            _severityitems = _jalriVikdbservices.getSeveritylistMastersfromDB();
        }

        public void GetLoginDetails()
        {
            LoginDetailsFromDB = _userInfoDBservices.GetUserLoginDetailsfromDB();
        }

        public List<MasterDataModel> Allergyitem
        {
            get { return _allergyitems;  }
            set
            {
                _allergyitems = value;
                RaisePropertyChanged(() => Allergyitem);
            }
        }

        public MasterDataModel AllergySelect
        {
            get { return _AllergySelect; }
            set
            {
                _AllergySelect = value;
                RaisePropertyChanged(() => AllergySelect);
            }
        }


        public List<MasterDataModel> SeverityItems
        {
            get { return _severityitems; }
            set
            {
                _severityitems = value;
                RaisePropertyChanged(() => SeverityItems);
            }
        }

        public MasterDataModel SeveritySelect
        {
            get { return _severitySelect; }
            set
            {
                _severitySelect = value;
                RaisePropertyChanged(() => SeveritySelect);
            }
        }

        /// <summary>
        /// The save path does not read this value. The date it sends comes from
        /// ApiConstants.Allergies_LatestDate, or today's date when that is empty.
        /// </summary>
        public string FirstObservedDate
        {
            get { return _firstobserveddate; }
            set
            {
                _firstobserveddate = value;
                RaisePropertyChanged(() => FirstObservedDate);
            }
        }

        public string Remark
        {
            get { return _remark; }
            set
            {
                _remark = value;
                RaisePropertyChanged(() => Remark);
            }
        }

        /// <summary>
        /// True while the form is idle. The save sets it to false before the network call and back
        /// to true on each failure path and after success.
        /// </summary>
        public bool AllergiesEnable
        {
            get { return _AllergiesEnable; }
            set
            {
                 _AllergiesEnable = value;
                RaisePropertyChanged(() => AllergiesEnable);
            }
        }

        public bool Texthide 
        {
            get { return _Texthide; }
            set
            {
                 _Texthide = value;
                RaisePropertyChanged(() => Texthide);
            }
        }


        #region get Allergies Info
        /// <summary>
        /// Refresh after a save. It asks the service for allergies changed since the stored refresh
        /// time of the row with API id 130, stores the returned rows locally, moves that refresh
        /// time forward, and only then closes the screen.
        /// </summary>
        public async void GetAllergiesInfoAsync()
        {
            try
            {
                string url = ApiConstants.GetAllergiesInfo;
                JObject Details = new JObject();
                Details.Add("UserID", LoginDetailsFromDB[0].userid);
                Details.Add("LanguageType", "English");
                // SelectWithApiID(130) must return at least one row. Otherwise the indexer throws,
                // the outer catch swallows it, and nothing is fetched or stored.
                Details.Add("RefreshDateTime", _lastrefreshDBServices.SelectWithApiID(130)[0].lastupdateddate);

                try
                {
                    // Blocks on the connectivity task with .Result rather than awaiting it.
                    if (Utils.CheckInternet().Result)
                    {
                        GetAllergiesListapi = await _healthInfoApiServices.GetHealthProfileInfoAsyncFromAPI(Details, url);
                    }
                    else
                    {
                        ReportError("Please Check Internet...");
                    }
                }
                catch (Exception ex1)
                {
                    // The exception is discarded. The method carries on to the store step with the
                    // field's previous contents.
                    ex1.Message.ToString();
                }

                try
                {
                    // Runs only when rows came back. For example, with two returned items both are
                    // inserted, and the refresh time becomes the Refreshdatetime of item [0].
                    if (GetAllergiesListapi.objAllergiesInfoList.Count > 0 && GetAllergiesListapi.objAllergiesInfoList != null)
                    {
                        await _healthInfoDBServices.InsertUserAllergiesInfoDetailsAsync(GetAllergiesListapi.objAllergiesInfoList);
                        lastrefreshapi refresh = new lastrefreshapi();
                        // The same id-130 row is looked up again for its name and id, so the
                        // update targets that existing row.
                        refresh.apiname = _lastrefreshDBServices.SelectWithApiID(130)[0].apiname;
                        refresh.id = _lastrefreshDBServices.SelectWithApiID(130)[0].id;
                        // The next refresh point is the timestamp of the first returned item, not
                        // the device clock. It is stored after the rows are written locally.
                        refresh.lastupdateddate = GetAllergiesListapi.objAllergiesInfoList[0].Refreshdatetime;
                        _lastrefreshDBServices.UpdateLastRefresh(refresh);

                        // ReportError is also used for the success notice.
                        ReportError("Allergy Details Saved Succesfully...");
                        Close(this);
                    }
                }
                catch (Exception ex2)
                {
                    // A failure while inserting or updating is swallowed. The refresh time stays
                    // where it was and this method does not close the screen.
                    ex2.Message.ToString();
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
        }
        #endregion

        #region Save AllergiesInfo
        public ICommand AllergiesSaveClick
        {
            get
            {
                // Created on first read and then reused, so every binding gets the same command
                // instance.
                _AllergiesSaveClick = _AllergiesSaveClick ?? new MvxCommand(AllergiesDetailsValidation);
                return _AllergiesSaveClick;
            }
        }
        private MvxCommand _AllergiesSaveClick;

        /// <summary>
        /// Async void, so no caller can observe its exceptions. Every stage catches its own
        /// exceptions and restores the idle flags.
        /// </summary>
        public async void AllergiesDetailsValidation()
        {
            try
            {
                userhealthallergiesdetails info = new userhealthallergiesdetails();
                // A null remark is sent as an empty string, so the payload never carries null for
                // Remarks.
                if (_remark == null)
                {
                    info.remarks = "";
                }
                else
                {
                    info.remarks = _remark;
                }
                info.allergyid = _AllergySelect.id;
                info.allergyname = _AllergySelect.title;
                info.severityId = _severitySelect.id;
                info.severityname = _severitySelect.title;
                info.userid = LoginDetailsFromDB[0].userid;
                info.updatedby = LoginDetailsFromDB[0].userid;
                info.createdby = LoginDetailsFromDB[0].userid;

                // An empty result means valid. Any other string is the message shown to the user,
                // and the network call is skipped with the flags untouched.
                string ValidationValue = HealthInfoValidation.AllergiesInfoDetailValidation(info);
                if (ValidationValue == "")
                {
                    // The busy state is set before the request is built, so a slow call leaves the
                    // form in that state until a branch below resets it.
                    Texthide = true;
                    _AllergiesEnable = false;
                    RaisePropertyChanged(() => AllergiesEnable);

                    List<TrasanctionDetails> trasanctionData = new List<TrasanctionDetails>();

                    try
                    {
                        SuccessResult result = new SuccessResult();
                        string url = ApiConstants.SaveAllergiesInfo;

                        JObject Details = new JObject();
                        Details.Add("AllergiesInfoId", 0);
                        Details.Add("UserId", info.userid);
                        Details.Add("AllergyId", info.allergyid);
                        // An empty shared date falls back to the device's current day, formatted
                        // as four-digit year, month and day joined by dashes.
                        if (ApiConstants.Allergies_LatestDate == "")
                        {
                            Details.Add("FirstObservedDate", DateTime.Now.ToString("yyyy-MM-dd"));
                        }
                        else
                        {
                            Details.Add("FirstObservedDate", ApiConstants.Allergies_LatestDate);
                        }
                        Details.Add("SeverityId", info.severityId);
                        Details.Add("Remarks", info.remarks);
                        Details.Add("CreatedBy", info.createdby);
                        Details.Add("UpdatedBy", info.updatedby);

                        // Offline is detected before the request is sent. The else branch restores
                        // the flags and reports it.
                        if (Utils.CheckInternet().Result)
                        {
                            try
                            {
                                result = await _healthInfoApiServices.SaveAllergiesInfoAcync(Details, url);
                                // Both conditions must hold. A response with IsSuccessful true but
                                // NewID 0 takes the failure branch.
                                if (result.NewID > 0 && result.IsSuccessful)
                                {
                                    // Closes first, then resets the flags and clears the shared
                                    // date so the next opening starts without it. The refresh is
                                    // started but not awaited, because it returns void.
                                    Close(this);
                                    Texthide = false;
                                    _AllergiesEnable = true;
                                    RaisePropertyChanged(() => AllergiesEnable);
                                    ApiConstants.Allergies_LatestDate = "";
                                    GetAllergiesInfoAsync();
                                }
                                else
                                {
                                    Texthide = false;
                                    _AllergiesEnable = true;
                                    RaisePropertyChanged(() => AllergiesEnable);
                                    // The server's message is preferred; a null or empty one falls
                                    // back to the generic failure text.
                                    if (result.ErrorMessage != null && result.ErrorMessage != "")
                                    {
                                        ReportError(result.ErrorMessage.ToString());
                                    }
                                    else
                                    {
                                        ReportError("Allergies Adding Failed, Please Try Again...");
                                    }
                                }
                            }
                            catch (Exception ex1)
                            {
                                Texthide = false;
                                _AllergiesEnable = true;
                                RaisePropertyChanged(() => AllergiesEnable);
                                ex1.Message.ToString();
                                ReportError("Allergies Adding Failed, Please Try Again...");
                            }
                        }
                        else
                        {
                            Texthide = false;
                            _AllergiesEnable = true;
                            RaisePropertyChanged(() => AllergiesEnable);
                            ReportError("Please Check Internet");
                        }
                    }
                    catch (Exception ex2)
                    {
                        // Catches errors raised while building the payload. The flags are
                        // restored, but no message is shown.
                        Texthide = false;
                        _AllergiesEnable = true;
                        RaisePropertyChanged(() => AllergiesEnable);
                        ex2.Message.ToString();

                    }
                }
                else
                {
                    ReportError(ValidationValue);
                }
            }
            catch (Exception ex)
            {
                // Reached by failures before validation, such as a missing login row. No message
                // is shown here either.
                Texthide = false;
                _AllergiesEnable = true;
                RaisePropertyChanged(() => AllergiesEnable);
                ex.Message.ToString();
            }
        }
        #endregion

        #region CancelClick
        public ICommand AllergyCancelClick
        {
            get
            {
                _AllergyCancelClick = _AllergyCancelClick ?? new MvxCommand(AllergyInfoCancel);
                return _AllergyCancelClick;
            }
        }

        private MvxCommand _AllergyCancelClick;

        public void AllergyInfoCancel()
        {
            // Cancelling also clears the shared date, so a value picked here is not sent by a
            // later save.
            ApiConstants.Allergies_LatestDate = "";
            Close(this);
        }
        #endregion

        public void ReportError(string error)
        {
            // The reporter is resolved from the MvvmCross container on every call. It carries both
            // error text and success notices.
            var dep = Mvx.Resolve<IErrorReporter>();
            dep.ReportError(error);
        }
    }
}
