/*
 * Lets the user view and save smoking, alcohol and consumption habits. On construction it loads
 * the login rows and builds the smoker and alcohol choices in memory. It also loads the
 * consumption choices and any stored habit rows from the local database, then preselects the
 * stored answers. The submit command validates the choices and posts them to the web service. On
 * success it closes the view and fetches the saved habits back, replacing the local rows and
 * advancing the stored refresh time. Texthide and HabitsEnable are flipped together while a save
 * is in progress and restored on every save outcome.
 */
using System;
using MvvmCross.Core.ViewModels;
using System.Windows.Input;
using System.Collections.Generic;
using CynoRex.Services.WebApi.WebApiInterfaces;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Models.WebApiModelAsync;
using CynoRex.PCLUtils;
using Newtonsoft.Json.Linq;
using CynoRex.Models;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Validations;
using MvvmCross.Platform;

namespace CynoRex.ViewModels.MyHealth
{
    public class AddHabitsViewModel : MvxViewModel
    {
        private readonly IUserInfoDBServices _userInfoDBservices;
        private readonly IHealthInfoApiServices _userhealthinfoAPIservices;
        private readonly IHealthInfoDBServices _userhealthinfoDBservices;
        private readonly IJalriVikDBServices _jalriVikdbservices;
        private readonly IJalriVikApiServices _jalriVikapiservices;
        private readonly ILastRefreshDBServices _lastrefreshDBServices;      
        /// <summary>
        /// Login rows from the local database. Every use reads index 0 for the user id, so at least
        /// one row is needed; otherwise the index error is caught by the enclosing try block.
        /// </summary>
        List<userlogindetails> LoginDetailsFromDB = new List<userlogindetails>();
        List<userhealthHabitsdetails> _HabitsInfoListFromDB = new List<userhealthHabitsdetails>();       
        /// <summary>
        /// Holds the last habits fetch result. It starts as an empty object rather than null and
        /// keeps its earlier contents when a fetch is skipped.
        /// </summary>
        public UserPersonalDetailsList GetHabitsListapi = new UserPersonalDetailsList();      

        private bool _HabitsEnable;
        private bool _Texthide;
        //Masters Lists
        private List<MasterDataModel> _alcohollistitems = new List<MasterDataModel>();
        private List<MasterDataModel> _smokerlistitems = new List<MasterDataModel>();
        private MasterDataModel _AlcoholSelect = new MasterDataModel();
        private MasterDataModel _SmokerSelect = new MasterDataModel();
        private List<MasterDataModel> _consumptionlistitems = new List<MasterDataModel>();
        private MasterDataModel _consumptionSelect = new MasterDataModel();

        public AddHabitsViewModel(IUserInfoDBServices userInfoDBservices, IJalriVikApiServices jalriVikapiservices,
                                  ILastRefreshDBServices lastrefreshDBServices, IJalriVikDBServices jalriVikdbservices,
                                  IHealthInfoApiServices userhealthinfoAPIservices, IHealthInfoDBServices userhealthinfoDBservices)
        {
            // Start idle: the text is not shown and input is enabled.
            Texthide = false;
            HabitsEnable = true;

            _userInfoDBservices = userInfoDBservices;
            _userhealthinfoAPIservices = userhealthinfoAPIservices;
            _userhealthinfoDBservices = userhealthinfoDBservices;
            _lastrefreshDBServices = lastrefreshDBServices;
            _jalriVikapiservices = jalriVikapiservices;
            _jalriVikdbservices = jalriVikdbservices;

            // Login rows are loaded first because both the save and the fetch read the user id
            // from them.
            GetLoginDetails();
            // Separate calls give each list its own three entries, so the two selections never
            // share an object.
            smokerList = GetMasterDatafromDB();
            alcoholList = GetMasterDatafromDB();
            _consumptionlistitems = _jalriVikdbservices.getConsumptionListMastersfromDB();

            // Binding runs after all three lists exist, because it searches them for the stored
            // answers.
            _HabitsInfoListFromDB = _userhealthinfoDBservices.GetUserHabitsInfoDetails();
            if (_HabitsInfoListFromDB.Count > 0)
            {
                // Shares the stored rows through the static ApiConstants field, where other code
                // can read them.
                ApiConstants._getHabitsfromDB = _HabitsInfoListFromDB;
                HabitsInfoBinding();
            }
        }



        public void GetLoginDetails()
        {
            LoginDetailsFromDB = _userInfoDBservices.GetUserLoginDetailsfromDB();
        }
        public bool HabitsEnable
        {
            get { return _HabitsEnable; }
            set { _HabitsEnable = value; RaisePropertyChanged(() => HabitsEnable); }
        }
        public bool Texthide
        {
            get { return _Texthide; }
            set { _Texthide = value; RaisePropertyChanged(() => Texthide); }
        }



        //Habits Binding
        public void HabitsInfoBinding()
        {
            try
            {

                try
                {
                    // The stored smokerid holds a title such as "Yes", because the save path
                    // writes titles into it. The matching entry's id is then used as a list
                    // position, which lines up because the built list has ids 0, 1, 2 in that
                    // order. Example: stored "No" matches the entry with id 2, so smokerList[2] is
                    // selected.
                    for (int i = 0; i < smokerList.Count; i++)
                    {
                        if (smokerList[i].title == _HabitsInfoListFromDB[0].smokerid)
                        {
                            int j = smokerList[i].id;
                            _SmokerSelect = smokerList[j];
                            break;
                        }
                    }
                    for (int i = 0; i < alcoholList.Count; i++)
                    {
                        if (alcoholList[i].title == _HabitsInfoListFromDB[0].alcoholid)
                        {
                            int j = alcoholList[i].id;
                            _AlcoholSelect = alcoholList[j];
                            break;
                        }
                    }
                   // The backing fields were set directly, so both changes are raised here. This
                   // also skips the AlcoholSelect setter's write to ApiConstants.Alcoholselect.
                   RaisePropertyChanged(() => AlcoholSelect);
                   RaisePropertyChanged(() => SmokerSelect);

                }
                catch (Exception ex)
                {
                    // With no stored row, the index error is caught here so consumption binding
                    // still runs. With no matching title, the default selection simply stays.
                    ex.Message.ToString();
                }

                // Consumption is matched by numeric id rather than title, and only when more than
                // one choice is loaded. The backing field is set without raising
                // ConsumptionSelect.
                if (_consumptionlistitems.Count > 1)
                {
                    for (int i = 0; i < _consumptionlistitems.Count; i++)
                    {
                        if (_consumptionlistitems[i].id == _HabitsInfoListFromDB[0].consumptionid)
                        {
                            _consumptionSelect = _consumptionlistitems[i];
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
        }

        /// <summary>
        /// Resets the consumption choice to the entry with id 0. This happens only when more than
        /// one choice is loaded and such an entry exists; otherwise the current choice stays.
        /// </summary>
        public void databinding()
        {

            if (_consumptionlistitems.Count > 1)
            {
                for (int i = 0; i < _consumptionlistitems.Count; i++)
                {
                    if (_consumptionlistitems[i].id == 0)
                    {
                        _consumptionSelect = _consumptionlistitems[i];
                        break;
                    }
                }

            }
        }
        /// <summary>
        /// Builds a fixed list in memory rather than reading storage: Select (0), Yes (1), No (2).
        /// Ids equal list positions, which HabitsInfoBinding depends on, and Select is the
        /// placeholder first entry.
        /// </summary>
        public List<MasterDataModel> GetMasterDatafromDB()
        {
            List<MasterDataModel> _Masterdata = new List<MasterDataModel>();
            MasterDataModel _masterdata = new MasterDataModel();
            _masterdata.id = 0;
            _masterdata.title = "Select";
            _Masterdata.Add(_masterdata);

            _masterdata = new MasterDataModel();
            _masterdata.id = 1;
            _masterdata.title = "Yes";
            _Masterdata.Add(_masterdata);


            _masterdata = new MasterDataModel();
            _masterdata.id = 2;
            _masterdata.title = "No";
            _Masterdata.Add(_masterdata);

            return _Masterdata;

        }

        public List<MasterDataModel> alcoholList
        {
            get { return _alcohollistitems; }
            set { _alcohollistitems = value; RaisePropertyChanged(() => alcoholList); }
        }
        public List<MasterDataModel> smokerList
        {
            get { return _smokerlistitems; }
            set { _smokerlistitems = value; RaisePropertyChanged(() => smokerList); }
        }
        public MasterDataModel AlcoholSelect
        {
            get { return _AlcoholSelect; }
            set
            {
                _AlcoholSelect = value; RaisePropertyChanged(() => AlcoholSelect);
                // Also publishes the chosen id as a string through the shared
                // ApiConstants.Alcoholselect, so picking No stores "2". SmokerSelect has no such
                // side effect.
                ApiConstants.Alcoholselect = _AlcoholSelect.id.ToString();
            }
        }
        public MasterDataModel SmokerSelect
        {
            get { return _SmokerSelect; }
            set { _SmokerSelect = value; RaisePropertyChanged(() => SmokerSelect); }
        }
        public List<MasterDataModel> consumptionList
        {
            get { return _consumptionlistitems; }
            set { _consumptionlistitems = value; RaisePropertyChanged(() => consumptionList); }
        }
        public MasterDataModel ConsumptionSelect
        {
            get { return _consumptionSelect; }
            set { _consumptionSelect = value; RaisePropertyChanged(() => ConsumptionSelect); }
        }

        /// <summary>
        /// Pulls the user's habits from the service since the last refresh time of entry 138, then
        /// replaces the local copy and, once it is stored, records the new refresh time.
        /// </summary>
        public async void GetHabitsDetailsListAsync()
        {
            try
            {
                //API
                string GetHabitsinfo = ApiConstants.GetHabitsInfo;
                // The request asks for the user's habits, in English, changed since the stored
                // refresh time.
                JObject _jparam = new JObject();
                _jparam.Add("UserID", LoginDetailsFromDB[0].userid);
                _jparam.Add("LanguageType", "English");
                // SelectWithApiID(138) must return at least one row. Otherwise the index error
                // lands in the outer catch and no request is sent.
                _jparam.Add("RefreshDateTime", _lastrefreshDBServices.SelectWithApiID(138)[0].lastupdateddate);
                try
                {
                    // Waits synchronously on the connectivity check. When offline,
                    // GetHabitsListapi keeps its earlier value, and the save block below works on
                    // that value.
                    var _CheckInternet = Utils.CheckInternet().Result;
                    if (_CheckInternet == true)
                    {
                        GetHabitsListapi = await _userhealthinfoAPIservices.GetHealthProfileInfoAsyncFromAPI(_jparam, GetHabitsinfo);
                    }
                    else
                    {
                        ReportError("Please Check Internet...");
                    }

                }
                catch (Exception ex)
                {
                    ex.Message.ToString();
                }
                try
                {
                    if (GetHabitsListapi.objUserHabitsList.Count > 0 && GetHabitsListapi.objUserHabitsList != null)
                    {
                        // The refresh record keeps the existing name and id of entry 138 and takes
                        // its new time from the first returned row.
                        lastrefreshapi lr = new lastrefreshapi();

                        lr.apiname = _lastrefreshDBServices.SelectWithApiID(138)[0].apiname;
                        lr.id = _lastrefreshDBServices.SelectWithApiID(138)[0].id;
                        lr.lastupdateddate = GetHabitsListapi.objUserHabitsList[0].RefreshDateTime;

                        bool inserted;
                        List<userhealthHabitsdetails> _ModelHabitsDetailstoDB = new List<userhealthHabitsdetails>();
                        _ModelHabitsDetailstoDB = _userhealthinfoDBservices.GetUserHabitsInfoDetails();
                        if (_ModelHabitsDetailstoDB.Count > 0)
                        {
                            // Existing local rows are removed before the fresh ones go in, so the
                            // table ends up holding only the service's rows.
                            _userhealthinfoDBservices.DeleteHabits(_ModelHabitsDetailstoDB);
                            inserted = await _userhealthinfoDBservices.InsertUserHabitsinfoDetailsAsync(GetHabitsListapi.objUserHabitsList);
                        }
                        else
                        {
                            inserted = await _userhealthinfoDBservices.InsertUserHabitsinfoDetailsAsync(GetHabitsListapi.objUserHabitsList);
                        }
                        // The refresh time is stored only once the rows are written; the local
                        // rows were deleted first, so a false insert is a real failure.
                        if (inserted)
                        {
                            _lastrefreshDBServices.UpdateLastRefresh(lr);
                        }
                        // Runs after every non-empty fetch, whether the refresh time was advanced
                        // or left unchanged.
                        ReportError("Habits Details Saved Succesfully...");
                        Close(this);
                    }
                }
                catch (Exception ex)
                {
                    ex.Message.ToString();
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
        }



        /// <summary>
        /// Created lazily by the getter below.
        /// </summary>
        private MvxCommand _HabitsSubmitClickCommand;
        public ICommand HabitsSubmitClickCommand
        {
            get
            {
                // Built on the first read and reused afterwards, so every binding gets the same
                // command instance.
                _HabitsSubmitClickCommand = _HabitsSubmitClickCommand ?? new MvxCommand(DoHabitslistvalidations);
                return _HabitsSubmitClickCommand;
            }
        }

        public async void DoHabitslistvalidations()
        {
            try
            {
                userhealthHabitsdetails _HabitsDetailsforValidation = new userhealthHabitsdetails();
                // Titles, not ids, go into both the validation model and the request. The
                // validator returns an empty string when the choices pass; otherwise it returns
                // the message to show.
                _HabitsDetailsforValidation.smokerid = _SmokerSelect.title.ToString();
                _HabitsDetailsforValidation.alcoholid = _AlcoholSelect.title.ToString();
                _HabitsDetailsforValidation.userid = LoginDetailsFromDB[0].userid;

                var _Habitsresult = HealthInfoValidation.HabitsInfoDetailValidation(_HabitsDetailsforValidation);
                if (_Habitsresult == "")
                {
                    // Input stays disabled until one of the outcome branches below restores it.
                    Texthide = true;
                    HabitsEnable = false;

                    SuccessResult sucessresult = new SuccessResult();                
                    string SaveHabitsInfoapi = ApiConstants.SaveHabitsInfo;
                    JObject _habitsjparam = new JObject();

                    // HabitsID is always sent as 1; the user is identified by UserId.
                    _habitsjparam.Add("HabitsID", 1);
                    _habitsjparam.Add("UserId", LoginDetailsFromDB[0].userid);
                    _habitsjparam.Add("Smoker", _HabitsDetailsforValidation.smokerid);
                    _habitsjparam.Add("Alcohol", _HabitsDetailsforValidation.alcoholid);

                    // With no consumption selection, 0 is sent in place of an id.
                    if (_consumptionSelect == null)
                    {
                        _habitsjparam.Add("ConsumptionId", 0);
                    }
                    else
                    {
                        _habitsjparam.Add("ConsumptionId", _consumptionSelect.id);
                    }

                    _habitsjparam.Add("CreatedBy", LoginDetailsFromDB[0].userid);
                    _habitsjparam.Add("UpdatedBy", LoginDetailsFromDB[0].userid);
                    var _CheckInternet = Utils.CheckInternet().Result;
                    if (_CheckInternet == true)
                    {
                        try
                        {
                            sucessresult = await _userhealthinfoAPIservices.SaveHabitsInfoAsync(_habitsjparam, SaveHabitsInfoapi);
                            if (sucessresult.IsSuccessful == true)
                            {
                                Texthide = false;
                                HabitsEnable = true;
                                // The view is closed before the follow-up fetch starts. That fetch
                                // is async void, so it is not awaited. It rewrites the local rows,
                                // advances the refresh time, and calls Close again when rows come
                                // back.
                                Close(this);
                                GetHabitsDetailsListAsync();
                            }

                            else
                            {
                                Texthide = false;
                                HabitsEnable = true;
                                // The server's message is preferred when it is non-empty;
                                // otherwise a generic failure message is shown.
                                if (sucessresult.ErrorMessage != null && sucessresult.ErrorMessage != "")
                                {
                                    ReportError(sucessresult.ErrorMessage.ToString());
                                }
                                else
                                {
                                    ReportError("Habits Adding Failed, Please Try Again...");
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Texthide = false;
                            HabitsEnable = true;
                            ex.Message.ToString();
                            ReportError("Habits Adding Failed, Please Try Again...");
                        }
                    }
                    else
                    {
                        Texthide = false;
                        HabitsEnable = true;
                        ReportError("Please Check Internet");
                    }
                }
                else
                {
                    // The flags are left as they are on this path, because they were never changed
                    // before validation failed.
                    ReportError(_Habitsresult);
                }


            }
            catch (Exception ex)
            {
                // Any other exception restores the flags but shows no message.
                Texthide = false;
                HabitsEnable = true;
                ex.Message.ToString();
            }
        }

        public void ReportError(string error)
        {
            // Resolves the reporter from the Mvx container on each call. It is used for both error
            // messages and the success notice.
            Mvx.Resolve<IErrorReporter>().ReportError(error);
        }
    }
}
