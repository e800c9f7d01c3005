/*
 * Lets the user enter one blood pressure reading, sends it to a web API, and then refreshes the BP
 * rows stored in the local database. The constructor loads the login details, the comment master
 * list and the stored BP rows from the local database, and copies those rows to
 * ApiConstants._getBPfromDB when any exist. The submit command runs BPDetailsValidation. It builds
 * a record from the two text fields and the selected comment, checks it, and posts it. On success
 * it closes the view and calls GetBPDetailsListAsync. That method fetches BP data using the
 * refresh stamp stored for API id 135, replaces the local rows with the response and moves the
 * stamp forward. Texthide and BPEnable are switched while a save is in progress and are switched
 * back on each later exit path.
 */
using System;
using System.Windows.Input;
using MvvmCross.Core.ViewModels;
using CynoRex.Services.WebApi.WebApiInterfaces;
using CynoRex.Services.DataBase.DBInterfaces;
using System.Collections.Generic;
using CynoRex.Models;
using CynoRex.Services.DataBase.Tables;
using MvvmCross.Platform;
using CynoRex.PCLUtils;
using CynoRex.Models.WebApiModelAsync;
using CynoRex.Validations;
using Newtonsoft.Json.Linq;

namespace CynoRex.ViewModels.MyHealth
{
    public class AddBloodPressureViewModel : MvxViewModel
    {
        readonly IUserInfoDBServices _userInfoDBservices;
        readonly IHealthInfoApiServices _userhealthinfoAPIservices;
        readonly IHealthInfoDBServices _userhealthinfoDBservices;
        readonly IJalriVikDBServices _masterdbservices;
        /// <summary>
        /// Filled by GetLoginDetails. Later code reads only element [0] as the user. An empty list
        /// makes those reads throw, and the surrounding catch blocks absorb that.
        /// </summary>
        List<userlogindetails> LoginDetailsFromDB = new List<userlogindetails>();
        readonly ILastRefreshDBServices _lastrefreshDBServices;
        /// <summary>
        /// Snapshot of the stored BP rows, taken once in the constructor. BPInfoBinding reads its
        /// first row.
        /// </summary>
        List<userhealthBPdetails> _BPInfoListFromDB = new List<userhealthBPdetails>();
        List<MasterDataModel> getcommentslist = new List<MasterDataModel>();
        /// <summary>
        /// Holds the latest API response. When the fetch is skipped or throws, it keeps its earlier
        /// value, which starts as an empty object, and the second try block in
        /// GetBPDetailsListAsync reads that value.
        /// </summary>
        public UserPersonalDetailsList HealthProfileInfoListFromAPI = new UserPersonalDetailsList();
        public AddBloodPressureViewModel
        (
            IUserInfoDBServices userInfoDBservices,
            IJalriVikDBServices masterdbservices,
            ILastRefreshDBServices lastrefreshDBServices,
            IHealthInfoApiServices userhealthinfoAPIservices,
            IHealthInfoDBServices userhealthinfoDBservices
        )
        {
            // The form starts with the text hidden and the inputs enabled. BPEnable is set through
            // its field, so the explicit RaisePropertyChanged below is what notifies the view.
            Texthide = false;
            _BPEnable = true;
            RaisePropertyChanged(() => BPEnable);

            _userInfoDBservices = userInfoDBservices;
            _userhealthinfoAPIservices = userhealthinfoAPIservices;
            _userhealthinfoDBservices = userhealthinfoDBservices;
            _masterdbservices = masterdbservices;
            _lastrefreshDBServices = lastrefreshDBServices;
            // All three loads are synchronous, so the lists are filled before the constructor
            // returns.
            GetLoginDetails();
            GetdatafromDB();
            _BPInfoListFromDB = _userhealthinfoDBservices.GetUserBPInfoDetails();
            if (_BPInfoListFromDB.Count > 0)
            {
                // The shared static is overwritten only when rows exist, so an empty table leaves
                // any earlier value in place.
                ApiConstants._getBPfromDB = _BPInfoListFromDB;
            }
        }
        public void GetLoginDetails()
        {
            LoginDetailsFromDB = _userInfoDBservices.GetUserLoginDetailsfromDB();
        }

        public void GetdatafromDB()
        {
            getcommentslist = _masterdbservices.GetCommentMasters();
            // Written to the backing field rather than through BPCommentsList, so no change
            // notification is raised here.
            _CommentsList = getcommentslist;
        }
        /// <summary>
        /// Copies the first stored row into the backing fields, bypassing the setters, so the view
        /// is not notified. With no stored rows the [0] access throws.
        /// </summary>
        public void BPInfoBinding()
        {
            _BP_Systolic = _BPInfoListFromDB[0].systolicid.ToString();
            _BP_Diastolic = _BPInfoListFromDB[0].diastolicid.ToString();
            _Date = _BPInfoListFromDB[0].dateofobservation.ToString();
        }

        public string BPSystolic
        {
            get
            {
                return _BP_Systolic;
            }
            set
            {
                _BP_Systolic = value;
                RaisePropertyChanged(() => BPSystolic);
            }
        }
        public string BPDiastolic
        {
            get
            {
                return _BP_Diastolic;
            }
            set
            {
                _BP_Diastolic = value;
                RaisePropertyChanged(() => BPDiastolic);
            }
        }

        public bool BPEnable
        {
            get
            {
                return _BPEnable;
            }
            set
            {
                _BPEnable = value;
                RaisePropertyChanged(() => BPEnable);
            }
        }
        public bool Texthide
        {
            get { return _Texthide; }
            set { _Texthide = value; RaisePropertyChanged(() => Texthide); }
        }
        public List<MasterDataModel> BPCommentsList
        {
            get
            {
                return _CommentsList;
            }
            set
            {
                _CommentsList = value;
                RaisePropertyChanged(() => BPCommentsList);
            }
        }

        /// <summary>
        /// Defaults to a new MasterDataModel, so a submit sends that object's default id as
        /// commentid unless another comment is selected.
        /// </summary>
        public MasterDataModel BPCommentsListSelect
        {
            get
            {
                return _CommentsListSelect;
            }
            set
            {
                _CommentsListSelect = value;
                RaisePropertyChanged(() => BPCommentsListSelect);
            }
        }

        List<MasterDataModel> _CommentsList = new List<MasterDataModel>();
        MasterDataModel _CommentsListSelect = new MasterDataModel();
        int _UserID;
        public int UserID
        {
            get { return _UserID; }
            set
            {
                _UserID = value;
                RaisePropertyChanged(() => UserID);
            }
        }

        string _Date;
        public string Date
        {
            get { return _Date; }
            set
            {
                _Date = value;
                RaisePropertyChanged(() => Date);
            }
        }
        MvxCommand _BPSubmitClickCommand;
        public ICommand BPSubmitClickCommand
        {
            get
            {
                // Created once on first access and reused. Each execution starts
                // BPDetailsValidation without awaiting it, because that method is async void.
                _BPSubmitClickCommand = _BPSubmitClickCommand ?? new MvxCommand(() => BPDetailsValidation());
                return _BPSubmitClickCommand;
            }
        }

        /// <summary>
        /// Requests BP data using the stored refresh time for API id 135, replaces every local BP
        /// row with the response, and advances the refresh time. As async void, it cannot pass
        /// exceptions to the caller, so each stage catches its own.
        /// </summary>
        public async void GetBPDetailsListAsync()
        {
            try
            {
                string methodname = ApiConstants.GetBPinfoUrl;
                JObject jObject = new JObject();
                jObject.Add("UserID", LoginDetailsFromDB[0].userid);
                jObject.Add("LanguageType", "English");
                // SelectWithApiID(135) must return at least one row. Otherwise [0] throws, and the
                // outer catch ends the method before any request is made.
                jObject.Add("RefreshDateTime", _lastrefreshDBServices.SelectWithApiID(135)[0].lastupdateddate);
                try
                {
                    if (Utils.CheckInternet().Result)
                    {
                        HealthProfileInfoListFromAPI = await _userhealthinfoAPIservices.GetHealthProfileInfoAsyncFromAPI(jObject, methodname);
                    }
                    else
                    {
                        // Offline, only the message is shown, and the earlier
                        // HealthProfileInfoListFromAPI is what the next block inspects.
                        ReportError("Please Check Internet...");
                    }
                }
                catch (Exception e)
                {
                    e.Message.ToString();
                }
                try
                {
                    // When the response holds no BP rows, nothing is written, so the local rows
                    // and the refresh stamp stay as they were.
                    if (HealthProfileInfoListFromAPI.objBPinfoList.Count > 0 && HealthProfileInfoListFromAPI.objBPinfoList != null)
                    {
                        // The stamp row keeps its stored name and id and takes the RefreshDateTime
                        // of the first returned row. The next call to this method sends that value
                        // as RefreshDateTime.
                        lastrefreshapi lrtable = new lastrefreshapi();
                        lrtable.apiname = _lastrefreshDBServices.SelectWithApiID(135)[0].apiname;
                        lrtable.id = _lastrefreshDBServices.SelectWithApiID(135)[0].id;
                        lrtable.lastupdateddate = HealthProfileInfoListFromAPI.objBPinfoList[0].RefreshDateTime;

                        bool inserted;
                        List<userhealthBPdetails> BPdetails = new List<userhealthBPdetails>();
                        BPdetails = _userhealthinfoDBservices.GetUserBPInfoDetails();
                        // Existing rows are deleted before the insert, so the table ends up
                        // holding the API list rather than a merge. Both branches insert in the
                        // same way.
                        if (BPdetails.Count > 0)
                        {
                            _userhealthinfoDBservices.DeleteBP(BPdetails);
                            inserted = await _userhealthinfoDBservices.InsertUserBPInfoDetailsAsync(HealthProfileInfoListFromAPI.objBPinfoList);
                        }
                        else
                        {
                            inserted = await _userhealthinfoDBservices.InsertUserBPInfoDetailsAsync(HealthProfileInfoListFromAPI.objBPinfoList);
                        }
                        // The refresh stamp is stored only once the rows are written; the local
                        // rows were deleted first, so a false insert is a real failure.
                        if (inserted)
                        {
                            _lastrefreshDBServices.UpdateLastRefresh(lrtable);
                        }
                        // The success message and the close happen whatever the insert returned.
                        // Only the stamp update depends on it.
                        ReportError("BP Details Saved Successfully...");
                        Close(this);
                    }
                }
                catch (Exception e)
                {
                    e.Message.ToString();
                }
            }
            catch (Exception e)
            {
                e.Message.ToString();
            }
        }
        /// <summary>
        /// Blank fields become empty strings, and at least one of the two values is required. A
        /// blank value is stored as 0 in the record but sent as an empty string in the request. For
        /// example, "120" and "" give systolicid 120 and diastolicid 0, and send Systolic "120" and
        /// Diastolic "". Text that decimal.Parse rejects, such as "12a", throws into the outer
        /// catch, which re-enables the form without a message.
        /// </summary>
        public async void BPDetailsValidation()
        {
            if (BPDiastolic == null)
            {
                BPDiastolic = "";
            }
            if (BPSystolic == null)
            {
                BPSystolic = "";
            }
            if (BPSystolic == "" && BPDiastolic == "")
            {
                ReportError("Please enter anyone of the blood pressure");
                return;
            }
            userhealthBPdetails userBPdetails = new userhealthBPdetails();
            try
            {
                userBPdetails.userid = LoginDetailsFromDB[0].userid;
                // A null selection throws here, and the exception lands in the outer catch.
                userBPdetails.commentid = BPCommentsListSelect.id;
                if (BPSystolic == "")
                {
                    userBPdetails.systolicid = 0;
                }
                else
                {
                    userBPdetails.systolicid = decimal.Parse(BPSystolic.ToString());
                }
                if (BPDiastolic == "")
                {
                    userBPdetails.diastolicid = 0;
                }
                else
                {
                    userBPdetails.diastolicid = decimal.Parse(BPDiastolic.ToString());
                }
                // An empty string from the validator means the record passed. Any other text is
                // shown as the error, and the form state is left unchanged.
                string ValidationStatus = HealthInfoValidation.BPInfoDetailValidation(userBPdetails);
                if (ValidationStatus == "")
                {
                    // From here until the request ends, the text is shown and the inputs are
                    // disabled. Every branch below switches both back.
                    Texthide = true;
                    _BPEnable = false;
                    RaisePropertyChanged(() => BPEnable);
                    // Connectivity is checked here and again before the call. The two offline
                    // branches differ only in their message.
                    if (Utils.CheckInternet().Result)
                    {
                        SuccessResult sucess = new SuccessResult();
                        string methodname = ApiConstants.SaveBPinfoUrl;
                        JObject jObject = new JObject();
                        jObject.Add("UserID", userBPdetails.userid);
                        jObject.Add("BPcategoryID", 1);
                        jObject.Add("Systolic", BPSystolic);
                        jObject.Add("Diastolic", BPDiastolic);
                        // When BP_LatestDate is empty, today's local date formatted as yyyy-MM-dd
                        // is used instead.
                        if (ApiConstants.BP_LatestDate == "")
                        {
                            jObject.Add("DateOfObservation", DateTime.Now.ToString("yyyy-MM-dd"));
                        }
                        else
                        {
                            jObject.Add("DateOfObservation", ApiConstants.BP_LatestDate);
                        }
                        // Each save sends an id of 0 and a fixed BPcategoryID of 1.
                        jObject.Add("BloodPressureInfoID", 0);
                        jObject.Add("CreatedBy", userBPdetails.userid);
                        jObject.Add("UpdatedBy", userBPdetails.userid);
                        jObject.Add("CommentID", userBPdetails.commentid);
                        if (Utils.CheckInternet().Result)
                        {
                            try
                            {
                                sucess = await _userhealthinfoAPIservices.SaveBPInfoAsync(jObject, methodname);
                                if (sucess.IsSuccessful == true)
                                {
                                    // The view is closed before the list refresh starts, and
                                    // GetBPDetailsListAsync runs without being awaited.
                                    Close(this);
                                    Texthide = false;
                                    _BPEnable = true;
                                    RaisePropertyChanged(() => BPEnable);
                                    GetBPDetailsListAsync();
                                }
                                else
                                {
                                    Texthide = false;
                                    _BPEnable = true;
                                    RaisePropertyChanged(() => BPEnable);
                                    // A non-empty server message takes priority over the generic
                                    // failure text.
                                    if (sucess.ErrorMessage != null && sucess.ErrorMessage != "")
                                    {
                                        ReportError(sucess.ErrorMessage.ToString());
                                    }
                                    else
                                    {
                                        ReportError("Blood Pressure Adding Failed, Please Try Again...");
                                    }
                                }
                            }
                            catch (Exception e)
                            {
                                Texthide = false;
                                _BPEnable = true;
                                RaisePropertyChanged(() => BPEnable);
                                // A thrown save call re-enables the form and shows the same
                                // generic text as a reported failure.
                                e.Message.ToString();
                                ReportError("Blood Pressure Adding Failed, Please Try Again...");
                            }
                        }
                        else
                        {
                            Texthide = false;
                            _BPEnable = true;
                            RaisePropertyChanged(() => BPEnable);
                            ReportError("Please check Internet");
                        }
                    }
                    else
                    {
                        Texthide = false;
                        _BPEnable = true;
                        RaisePropertyChanged(() => BPEnable);
                        ReportError("Please connect to Internet");
                    }
                }
                else
                {
                    ReportError(ValidationStatus);
                }
            }
            catch (Exception e)
            {
                // The form is re-enabled even when the exception came before it was disabled, such
                // as a parse failure.
                Texthide = false;
                _BPEnable = true;
                RaisePropertyChanged(() => BPEnable);
                e.Message.ToString();
            }
        }

        public void ReportError(string error)
        {
            // Resolves the reporter from the MvvmCross container on each call, so an
            // IErrorReporter must be registered before any message is shown.
            Mvx.Resolve<IErrorReporter>().ReportError(error);
        }
        /// <summary>
        /// Backing fields for the two text inputs and the enable flag. Several methods write them
        /// directly, either to skip notification or to raise it explicitly.
        /// </summary>
        string _BP_Systolic, _BP_Diastolic; bool _BPEnable;
        bool _Texthide;
    }
}
