/*
 * Lets a user enter fasting and posting blood sugar readings with an optional comment, validates
 * them, posts them to the web API, and then replaces the locally stored diabetic rows with the
 * list fetched back from the server. The constructor loads the login row, the comment masters and
 * the stored diabetic rows from the local database before any command can run.
 * Dosugardetailsvalidations drives the save and toggles Texthide and DiabeticEnable around the
 * network call. On success it closes the view and calls GetDiabeticsDetailsListAsync, which
 * rewrites the local table and the last-refresh record for api id 136. Status and error texts all
 * go through ReportError.
 */
using CynoRex.Models;
using CynoRex.Models.WebApiModelAsync;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.WebApi.WebApiInterfaces;
using CynoRex.Validations;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace CynoRex.ViewModels.MyHealth
{
    public class AddDiabeticViewModel : MvxViewModel
    {
        private readonly IHealthInfoApiServices _userhealthinfoAPIservices;
        private readonly IHealthInfoDBServices _userhealthinfoDBservices;
        private readonly IUserInfoDBServices _userInfoDBservices;
        private readonly ILastRefreshDBServices _lastRefreshDBServices;
        private readonly IJalriVikDBServices _masterdbservices;
        /// <summary>
        /// Holds the last response of the diabetic list call. It starts as an empty instance rather
        /// than null because the refresh block reads objDiabeticInfoList from it even when no fetch
        /// ran.
        /// </summary>
        public UserPersonalDetailsList GetDiabeticListapi = new UserPersonalDetailsList();
        /// <summary>
        /// Filled by GetLoginDetails in the constructor. Submit and fetch both take the user id
        /// from element 0, so they need at least one login row.
        /// </summary>
        List<CynoRex.Services.DataBase.Tables.userlogindetails> LoginDetailsFromDB = new List<CynoRex.Services.DataBase.Tables.userlogindetails>();
        /// <summary>
        /// Local diabetic rows read in the constructor. DiabeticsInfoBinding indexes element 0 of
        /// this list, so it needs at least one row.
        /// </summary>
        List<userhealthDiabeticdetails> _DiabeticsInfoListFromDB = new List<userhealthDiabeticdetails>();
        List<MasterDataModel> getcommentslist = new List<MasterDataModel>();

        #region Constructor
        public AddDiabeticViewModel(IUserInfoDBServices userInfoDBservices, IJalriVikDBServices masterdbservices, ILastRefreshDBServices lastrefreshDBServices, IHealthInfoApiServices userhealthinfoAPIservices, IHealthInfoDBServices userhealthinfoDBservices)
        {
            Texthide = false;
            _DiabeticEnable = true;
            // The backing field is written directly here, so the change notification is raised by
            // hand, as everywhere else _DiabeticEnable is assigned.
            RaisePropertyChanged(() => DiabeticEnable);
            _userInfoDBservices = userInfoDBservices;
            _userhealthinfoAPIservices = userhealthinfoAPIservices;
            _userhealthinfoDBservices = userhealthinfoDBservices;
            _lastRefreshDBServices = lastrefreshDBServices;
            _masterdbservices = masterdbservices;

            // Login details and comment masters are loaded here because submit reads
            // LoginDetailsFromDB[0] and the view binds CommentsList to _CommentsList.
            GetLoginDetails();
            GetDatafromDB();
            _DiabeticsInfoListFromDB = _userhealthinfoDBservices.GetUserDiabeticInfoDetails();
            // Stored rows are published to ApiConstants._getDiafromDB only when some exist, so an
            // empty table leaves that static holding whatever it held before.
            if (_DiabeticsInfoListFromDB.Count > 0)
            {
                ApiConstants._getDiafromDB = _DiabeticsInfoListFromDB;
            }
        }

        #endregion

        #region "Objects"
        public void GetLoginDetails()
        {
            LoginDetailsFromDB = _userInfoDBservices.GetUserLoginDetailsfromDB();
        }

        List<MasterDataModel> _CommentsList = new List<MasterDataModel>();
        /// <summary>
        /// Starts as an empty model so submit can read title and id without a null check; a comment
        /// picked in the view replaces it.
        /// </summary>
        MasterDataModel _CommentsListSelect = new MasterDataModel();
        public void GetDatafromDB()
        {
            // The bound list and getcommentslist refer to the same list instance, since List
            // assignment copies the reference.
            getcommentslist = _masterdbservices.GetCommentMasters();
            _CommentsList = getcommentslist;
        }

        /// <summary>
        /// Copies the first stored row into the backing fields without raising change
        /// notifications, so a bound view shows the values only after something else refreshes it.
        /// A random id whose text is "0" becomes an empty box; for example, "0" gives "" and "140"
        /// gives "140".
        /// </summary>
        public void DiabeticsInfoBinding()
        {
            _sugar_Fasting = _DiabeticsInfoListFromDB[0].fastingid.ToString();
            _sugar_Posting = _DiabeticsInfoListFromDB[0].postingid.ToString();
            if (_DiabeticsInfoListFromDB[0].randomid.ToString() == "0")
            {
                _Random_sugar = "";
            }
            else
            {
                _Random_sugar = _DiabeticsInfoListFromDB[0].randomid.ToString();
            }
            _diabetics_date = _DiabeticsInfoListFromDB[0].dateofobservation.ToString();
        }

        string _sugar_Fasting;
        public string FastingSugar
        {
            get { return _sugar_Fasting; }
            set
            {
                _sugar_Fasting = value;
                RaisePropertyChanged(() => FastingSugar);
            }
        }

        string _sugar_Posting;
        public string PostingSugar
        {
            get { return _sugar_Posting; }
            set
            {
                _sugar_Posting = value;
                RaisePropertyChanged(() => PostingSugar);
            }
        }

        string _Random_sugar;
        public string RandomSugar
        {
            get { return _Random_sugar; }
            set
            {
                _Random_sugar = value;
                RaisePropertyChanged(() => RandomSugar);
            }
        }

        string _diabetics_date;
        public string Date
        {
            get { return _diabetics_date; }
            set
            {
                _diabetics_date = value;
                RaisePropertyChanged(() => Date);
            }
        }

        bool _DiabeticEnable;
        public bool DiabeticEnable
        {
            get { return _DiabeticEnable; }

            set
            {
                _DiabeticEnable = value;
                RaisePropertyChanged(() => DiabeticEnable);
            }
        }

        /// <summary>
        /// Set to true while a save request is pending and set back to false on each path of submit
        /// that had set it.
        /// </summary>
        bool _Texthide;
        public bool Texthide
        {
            get { return _Texthide; }
            set
            {
                _Texthide = value;
                RaisePropertyChanged(() => Texthide);
            }
        }

        public List<MasterDataModel> CommentsList
        {
            get { return _CommentsList; }
            set
            {
                _CommentsList = value;
                RaisePropertyChanged(() => CommentsList);
            }
        }

        public MasterDataModel CommentsListSelect
        {
            get { return _CommentsListSelect; }
            set
            {
                _CommentsListSelect = value;
                RaisePropertyChanged(() => CommentsListSelect);
            }
        }

        //For Get diabetics list
        public async void GetDiabeticsDetailsListAsync()
        {
            try
            {
                string uri = ApiConstants.GetDiabeticInfo;
                JObject jObj = new JObject();
                jObj.Add("UserId", LoginDetailsFromDB[0].userid);
                jObj.Add("languagetype", "English");
                // Refreshdatetime is taken from the first last-refresh row returned for api id
                // 136.
                jObj.Add("Refreshdatetime", _lastRefreshDBServices.SelectWithApiID(136)[0].lastupdateddate);
                try
                {
                    // The fetch runs only when the connectivity check passes; otherwise
                    // GetDiabeticListapi keeps its previous value, and the block below works on
                    // that.
                    if (Utils.CheckInternet().Result)
                    {
                        GetDiabeticListapi = await _userhealthinfoAPIservices.GetHealthProfileInfoAsyncFromAPI(jObj, uri);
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
                #region fordblocalconstrs
                // Local data is touched only when the server returned at least one row. A null or
                // empty list leaves the table, the refresh record and the view unchanged, with no
                // message.
                if (GetDiabeticListapi.objDiabeticInfoList != null && GetDiabeticListapi.objDiabeticInfoList.Count > 0)
                {
                    // The new refresh record reuses the name and id of the existing row for api id
                    // 136 and takes its time from the first returned row's RefreshDateTime.
                    lastrefreshapi lastrefreshinfoapi = new lastrefreshapi();
                    lastrefreshinfoapi.apiname = _lastRefreshDBServices.SelectWithApiID(136)[0].apiname;
                    lastrefreshinfoapi.id = _lastRefreshDBServices.SelectWithApiID(136)[0].id;
                    lastrefreshinfoapi.lastupdateddate = GetDiabeticListapi.objDiabeticInfoList[0].RefreshDateTime;

                    bool inserted;
                    List<userhealthDiabeticdetails> fordiabetics = new List<userhealthDiabeticdetails>();
                    fordiabetics = _userhealthinfoDBservices.GetUserDiabeticInfoDetails();
                    // Existing rows are deleted before the insert so the table mirrors the server
                    // list instead of gaining duplicates; both branches then insert the same list.
                    if (fordiabetics.Count > 0)
                    {
                        _userhealthinfoDBservices.DeleteDiabetics(fordiabetics);
                        inserted = await _userhealthinfoDBservices.InsertUserDiabeticinfoDetailsAsync(GetDiabeticListapi.objDiabeticInfoList);
                    }
                    else
                    {
                        inserted = await _userhealthinfoDBservices.InsertUserDiabeticinfoDetailsAsync(GetDiabeticListapi.objDiabeticInfoList);
                    }
                    // The refresh time is stored only once the rows are written; the local rows
                    // were deleted first, so a false insert is a real failure.
                    if (inserted)
                    {
                        _lastRefreshDBServices.UpdateLastRefresh(lastrefreshinfoapi);
                    }

                    // The confirmation and Close run whether or not the insert succeeded; only the
                    // refresh time depends on it.
                    ReportError("Diabetic Details Saved Succesfully...");
                    Close(this);

                }
                #endregion
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
        }

        #endregion

        #region Events
        private MvxCommand _diabeticsSubmitClickCommand;
        public ICommand SugarSubmitClickCommand
        {
            get
            {
                // The command is created on first read and the same instance is returned
                // afterwards.
                _diabeticsSubmitClickCommand = _diabeticsSubmitClickCommand ?? new MvxCommand(Dosugardetailsvalidations);
                return _diabeticsSubmitClickCommand;
            }
        }
        public async void Dosugardetailsvalidations()
        {
            // Null readings are normalised to "" so the emptiness check and the parse branches
            // only deal with strings. At least one of the two readings must be given.
            if (FastingSugar == null)
                FastingSugar = "";
            if (PostingSugar == null)
                PostingSugar = "";
            if (FastingSugar == "" && PostingSugar == "")
            {
                ReportError("Please enter blood sugar");
                return;
            }
            userhealthDiabeticdetails objDiaderails = new userhealthDiabeticdetails();
            try
            {
                // A blank reading is stored as 0 in the model used for validation; for example,
                // Fasting "110" and Posting "" give fastingid 110 and postingid 0. A non-numeric
                // entry makes decimal.Parse throw, and the outer catch then restores the input
                // state.
                if (FastingSugar == "")
                    objDiaderails.fastingid = 0;
                else                       
                objDiaderails.fastingid = decimal.Parse(FastingSugar.ToString());

                if (PostingSugar == "")
                    objDiaderails.postingid = 0;
                else
                objDiaderails.postingid = decimal.Parse(PostingSugar.ToString());
                objDiaderails.userid = LoginDetailsFromDB[0].userid;

                // CommentsListSelect starts as an empty MasterDataModel, so its title is null
                // when no comment was picked and an empty comment is used.
                objDiaderails.comments = CommentsListSelect.title?.ToString() ?? "";
                objDiaderails.commentid = CommentsListSelect.id;
                // An empty string means the model passed validation; any other string is shown as
                // the error and nothing is sent.
                string EmptyValidation = HealthInfoValidation.DiabeticsInfoDetailValidation(objDiaderails);
                if (EmptyValidation == "")
                {
                    // Input is disabled and Texthide is set while the request is pending; every
                    // branch below restores both.
                    Texthide = true;
                    _DiabeticEnable = false;
                    RaisePropertyChanged(() => DiabeticEnable);

                    SuccessResult sucRes = new SuccessResult();
                    string uri = ApiConstants.SaveDiabeticInfo;

                    JObject obj = new JObject();
                    obj.Add("DiabeticInfoId", 0);
                    obj.Add("UserId", LoginDetailsFromDB[0].userid);
                    // The request carries the raw entered strings, not the parsed decimals, so a
                    // blank reading is sent as "" while the model holds 0.
                    obj.Add("FastingReading", FastingSugar);
                    obj.Add("PPReading", PostingSugar);
                    obj.Add("DiabeticTypeId", 1);
                    obj.Add("ProcedureId", 1);
                    obj.Add("RandomReading", "");
                    obj.Add("Range", objDiaderails.range);
                    // The observation date is today in yyyy-MM-dd unless
                    // ApiConstants.Diabetics_LatestDate differs from "". In that case its value is
                    // sent as is, and a null value also takes the else branch.
                    if (ApiConstants.Diabetics_LatestDate == "")
                    {
                        obj.Add("DateofObservation", System.DateTime.Now.ToString("yyyy-MM-dd"));
                    }
                    else
                    {
                        obj.Add("DateofObservation", ApiConstants.Diabetics_LatestDate);
                    }
                    obj.Add("CreatedBy", LoginDetailsFromDB[0].userid);
                    obj.Add("UpdatedBy", LoginDetailsFromDB[0].userid);
                    obj.Add("CommentID", objDiaderails.commentid );
                    if (Utils.CheckInternet().Result)
                    {
                        try
                        {
                            sucRes = await _userhealthinfoAPIservices.SaveDiabeticsInfoAsync(obj, uri);
                            // Success needs both a positive NewID and IsSuccessful. The view is
                            // then closed and the list is fetched again to refresh the local
                            // table, without awaiting that call.
                            if (sucRes.NewID > 0 && sucRes.IsSuccessful)
                            {
                                Texthide = false;
                                _DiabeticEnable = true;
                                RaisePropertyChanged(() => DiabeticEnable);
                                Close(this);
                                GetDiabeticsDetailsListAsync();
                            }
                            else                                 
                            {
                                Texthide = false;
                                _DiabeticEnable = true;
                                RaisePropertyChanged(() => DiabeticEnable);
                                // A message supplied by the server is preferred; otherwise a
                                // generic failure text is shown.
                                if (sucRes.ErrorMessage != null && sucRes.ErrorMessage != "")
                                    ReportError(sucRes.ErrorMessage.ToString());
                                else
                                    ReportError("Diabetics Adding Failed, Please Try Again...");
                            }
                        }
                        catch (Exception ez)
                        {
                            Texthide = false;
                            _DiabeticEnable = true;
                            RaisePropertyChanged(() => DiabeticEnable);
                            ez.Message.ToString();
                        }
                    }
                    else
                    {
                        Texthide = false;
                        _DiabeticEnable = true;
                        RaisePropertyChanged(() => DiabeticEnable);
                        ReportError("Please Check Internet");
                    }
                }
                else
                {
                    ReportError(EmptyValidation);
                }
            }
            catch (Exception ex)
            {
                Texthide = false;
                _DiabeticEnable = true;
                RaisePropertyChanged(() => DiabeticEnable);
                ex.Message.ToString();
            }
        }

        #endregion
        /// <summary>
        /// Resolves IErrorReporter from the MvvmCross container on every call, so that service must
        /// be registered before any message is shown. It carries success texts as well as errors.
        /// </summary>
        public void ReportError(string error)
        {
            var errorReporter = Mvx.Resolve<IErrorReporter>();
            errorReporter.ReportError(error);
        }
    }
}
