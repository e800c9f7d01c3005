/*
 * View model for a report search screen. The constructor loads the report-type, diagnostic-center
 * and doctor lists from local database services. The two picker commands open a shared popup. The
 * search commands then read their criteria from static ApiConstants fields, except the doctor,
 * which comes from DoctorSelect. The criteria are posted as JSON to a web API. When results come
 * back, they are stored in ApiConstants.MyreportSearchListOnlineFromAPI and SearchReportViewModel
 * is shown. Leaving the screen clears the shared fields, and two static events tell subscribers
 * that the screen closed or finished a search.
 */
using CynoRex.Models;
using CynoRex.Models.WebApiModelAsync;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.WebApi.WebApiInterfaces;
using CynoRex.Services.WebApi.WebApiServices;
using CynoRex.Validations;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;

namespace CynoRex.ViewModels
{
    /// <summary>
    /// Keeps almost no search state of its own, since everything but the doctor is read from
    /// ApiConstants when a search runs. That is why the exit paths reset those static fields;
    /// otherwise a later search would inherit old criteria.
    /// </summary>
    public class MyReportSearchViewModel : MvxViewModel
    {
        public string FROMDate;
        MvxCommand _goBackToHome, _gotoSelectReportType, _gotoSelectDiagnosticname;
        private List<MasterDataModel> _ReportType = new List<MasterDataModel>();
        private MasterDataModel _ReportTypeSelect = new MasterDataModel();
        private List<MasterDataModel> _Doctoritems = new List<MasterDataModel>();
        private MasterDataModel _DoctorSelect = new MasterDataModel();
        private bool _FetchDataVisible;
        MvxCommand _goGoCancelSearchCommand;
        MvxCommand _goGoSearchCommand;
        private readonly IDoctorInfoApiServices _DoctorInfoAPIservices;
        private readonly IUserInfoApiServices _userInfoAPIservices;
        private readonly IJalriVikDBServices _jalriVikdbservices;
        private readonly ILastRefreshDBServices _lastrefreshDBServices;
        private readonly IUserDoctorDBServices _userDoctorDetailsDBServices;
        private readonly IUserInfoDBServices _userinfodbservices;
        /// <summary>
        /// Filled by GetLoginDetails in the constructor. Both search methods read element 0 as the
        /// UserId, so the local login table must hold at least one row before a search runs.
        /// </summary>
        List<userlogindetails> logindetails = new List<userlogindetails>();
        private List<MasterDataModel> _DiagnosticMaster = new List<MasterDataModel>();
        private MasterDataModel _DiagnosticMasterSelect = new MasterDataModel();
        /// <summary>
        /// Overwritten by every search call. The count of its ObjSearchDoctorMyReportList decides
        /// whether a search goes to the results screen or reports no results.
        /// </summary>
        public MyReportsAsync myreportsListapi = new MyReportsAsync();

        /// <summary>
        /// Login details are read before the picker lists, so logindetails is populated before any
        /// command can run. All loads are synchronous database calls made while the view model is
        /// being built.
        /// </summary>
        public MyReportSearchViewModel(IDoctorInfoApiServices DoctorInfoAPIservices, IUserInfoDBServices userinfodbservices, IUserDoctorDBServices UserDoctorDetailsDBServices,
           ILastRefreshDBServices lastrefreshDBServices, IJalriVikDBServices jalriVikdbservices,
            IUserInfoApiServices userUserInfoAPIservices)
        {
            _DoctorInfoAPIservices = DoctorInfoAPIservices;
            _userInfoAPIservices = userUserInfoAPIservices;
            _jalriVikdbservices = jalriVikdbservices;
            _lastrefreshDBServices = lastrefreshDBServices;
            _userDoctorDetailsDBServices = UserDoctorDetailsDBServices;
            _userinfodbservices = userinfodbservices;
            GetLoginDetails();
            _ReportType = _jalriVikdbservices.getReportTypeMastersfromDB();
            _DiagnosticMaster = _jalriVikdbservices.getDiagnosticMastersfromDB();
            _Doctoritems = _userDoctorDetailsDBServices.getuserdoctorlistfromDBforReports();
        }
        public ICommand GoBackToHomeCommand
        {
            get
            {
                // Built on first access and cached, so every binding that reads the property gets
                // the same command instance.
                _goBackToHome = _goBackToHome ?? new MvxCommand(GoToHome);
                return _goBackToHome;
            }
        }
        /// <summary>
        /// Clears the eleven shared search fields so the next visit starts empty. It then closes
        /// this view and raises ClickDoneevent so subscribers learn the screen was left.
        /// </summary>
        public void GoToHome()
        {
            ApiConstants.MyReportTypeId = 0;
            ApiConstants.MyReportOtherCode = false;
            ApiConstants.DiagnosticCenterId = 0;
            ApiConstants.MyDiagnosticCenterOtherCode = false;
            ApiConstants.MyReportTypeUDName = "";
            ApiConstants.DiagnosticCenterUDName = "";
            ApiConstants.SearchOfflineReport = "";
            ApiConstants.Search_FromDate = "";
            ApiConstants.Search_FromDateforOffline = "";
            ApiConstants.Search_ToDate = "";
            ApiConstants.Search_ToDateforOffline = "";
            Close(this);
            CallingforView();
        }

        public ICommand GotoSelectReportType
        {
            get
            {
                _gotoSelectReportType = _gotoSelectReportType ?? new MvxCommand(selectReporttype);
                return _gotoSelectReportType;
            }
        }
        /// <summary>
        /// Both picker commands open the same popup and set SearchFromMyReports to "Yes". They
        /// differ only in ReportTypeTxtV, which is true here and false in selectDiagnosticname.
        /// </summary>
        public void selectReporttype()
        {
            ApiConstants.SearchFromMyReports = "Yes";
            ApiConstants.ReportTypeTxtV = true;
            ShowViewModel<Popup_Select_ReportNameViewModel>();
        }
        public ICommand GotoSelectDiagnosticname
        {
            get
            {
                _gotoSelectDiagnosticname = _gotoSelectDiagnosticname ?? new MvxCommand(selectDiagnosticname);
                return _gotoSelectDiagnosticname;
            }
        }
        public void selectDiagnosticname()
        {
            ApiConstants.SearchFromMyReports = "Yes";
            ApiConstants.ReportTypeTxtV = false;
            ShowViewModel<Popup_Select_ReportNameViewModel>();
        }
        public List<MasterDataModel> ReportType
        {
            get { return _ReportType; }
            set
            {
                _ReportType = value;
                RaisePropertyChanged(() => ReportType);
            }
        }
        public MasterDataModel ReportTypeSelect
        {
            get { return _ReportTypeSelect; }
            set
            {
                _ReportTypeSelect = value;
                RaisePropertyChanged(() => ReportTypeSelect);
            }
        }
        public List<MasterDataModel> Doctors
        {
            get { return _Doctoritems; }
            set
            {
                _Doctoritems = value;
                RaisePropertyChanged(() => Doctors);
            }
        }
        public MasterDataModel DoctorSelect
        {
            get { return _DoctorSelect; }
            set
            {
                _DoctorSelect = value;
                RaisePropertyChanged(() => DoctorSelect);
            }
        }
        public bool FetchDataVisible
        {
            get { return _FetchDataVisible; }
            set
            {
                _FetchDataVisible = value;
                RaisePropertyChanged(() => FetchDataVisible);
            }
        }

        public ICommand GoCancelSearchCommand
        {
            get
            {
                _goGoCancelSearchCommand = _goGoCancelSearchCommand ?? new MvxCommand(cancelReportsCommand);
                return _goGoCancelSearchCommand;
            }
        }
        /// <summary>
        /// Either branch clears the same eleven ApiConstants fields and closes the view, so the
        /// result does not depend on SearchOfflineReport. Unlike GoToHome, this path raises no
        /// close event.
        /// </summary>
        private void cancelReportsCommand()
        {
            if (ApiConstants.SearchOfflineReport == "Yes")
            {
                ApiConstants.MyReportTypeId = 0;
                ApiConstants.MyReportOtherCode = false;
                ApiConstants.DiagnosticCenterId = 0;
                ApiConstants.MyDiagnosticCenterOtherCode = false;
                ApiConstants.MyReportTypeUDName = "";
                ApiConstants.DiagnosticCenterUDName = "";
                ApiConstants.SearchOfflineReport = "";
                ApiConstants.Search_FromDate = "";
                ApiConstants.Search_FromDateforOffline = "";
                ApiConstants.Search_ToDate = "";
                ApiConstants.Search_ToDateforOffline = "";
                Close(this);
                return;
            }
            else
            {
                ApiConstants.MyReportTypeId = 0;
                ApiConstants.MyReportOtherCode = false;
                ApiConstants.DiagnosticCenterId = 0;
                ApiConstants.MyDiagnosticCenterOtherCode = false;
                ApiConstants.MyReportTypeUDName = "";
                ApiConstants.DiagnosticCenterUDName = "";
                ApiConstants.SearchOfflineReport = "";
                ApiConstants.Search_FromDate = "";
                ApiConstants.Search_FromDateforOffline = "";
                ApiConstants.Search_ToDate = "";
                ApiConstants.Search_ToDateforOffline = "";
                Close(this);
            }

        }
        public List<MasterDataModel> DiagnosticMaster
        {
            get { return _DiagnosticMaster; }
            set
            {
                _DiagnosticMaster = value;
                RaisePropertyChanged(() => DiagnosticMaster);
            }
        }
        public MasterDataModel DiagnosticMasterSelect
        {
            get { return _DiagnosticMasterSelect; }
            set
            {
                // Besides notifying bindings, the setter copies the chosen id into
                // ApiConstants.DiagnosticCenterId, which is the value both searches send. It reads
                // .id, so it expects a non-null selection.
                _DiagnosticMasterSelect = value; RaisePropertyChanged(() => DiagnosticMasterSelect);
                ApiConstants.DiagnosticCenterId = _DiagnosticMasterSelect.id;
            }
        }

        public ICommand GoSearchCommand
        {
            get
            {
                _goGoSearchCommand = _goGoSearchCommand ?? new MvxCommand(GoSearchReportsCommand);
                return _goGoSearchCommand;
            }
        }
        /// <summary>
        /// Is async void because MvxCommand takes a plain Action. It posts to
        /// MyReportsSearchMyReport through the injected service, whereas SearchReports uses
        /// SearchMyReportsOnline through a static call and also drives FetchDataVisible.
        /// </summary>
        public async void GoSearchReportsCommand()
        {
            ApiConstants.FromDoctorSearch = "";
            // Waits on the connectivity task synchronously through Result, so this line blocks
            // until the check finishes.
            if (Utils.CheckInternet().Result)
            {
                myreports report = new myreports();
                report.ReportTypeId = ApiConstants.MyReportTypeId;
                report.DoctorId = DoctorSelect.id;
                report.DiagnosticCenterId = ApiConstants.DiagnosticCenterId;
                report.FromDate = ApiConstants.Search_FromDate;
                report.ToDate = ApiConstants.Search_ToDate;
                // Only the exact string "Enter Atleast One Field" stops the search. Any other
                // value returned by the validator lets the request go ahead.
                string validation = RegistrationValidations.ReportSearchValidation(report);

                if (validation == "Enter Atleast One Field")
                {
                    ReportError(validation);
                }
                else
                {
                    // DiagnosticCenterName is not part of the request body built below, so this
                    // guard only normalises the model object.
                    if (report.DiagnosticCenterName == null)
                    {
                        report.DiagnosticCenterName = "";
                    }
                    string url = ApiConstants.MyReportsSearchMyReport;
                    var bodyparams = new JObject();
                    // The JSON keys form the request contract with the server. The two ids are 0
                    // after any reset, and the user-defined names are empty strings in that state.
                    bodyparams.Add("UserId", logindetails[0].userid);
                    bodyparams.Add("DoctorId", report.DoctorId);
                    bodyparams.Add("ReportTypeId", ApiConstants.MyReportTypeId);
                    bodyparams.Add("DiagnosticCenterId", ApiConstants.DiagnosticCenterId);
                    bodyparams.Add("FromDate", report.FromDate);
                    bodyparams.Add("ToDate", report.ToDate);
                    bodyparams.Add("ReportTestUserDefinedName", ApiConstants.MyReportTypeUDName);
                    bodyparams.Add("DiagnosticUserDefinedName", ApiConstants.DiagnosticCenterUDName);

                    myreportsListapi = await _DoctorInfoAPIservices.GetUserMyReportsListDetailsFromAPIAsync(bodyparams, url);
                    // A non-empty result clears only the four date fields before handing the list
                    // over through ApiConstants. Report type, center and user-defined names stay
                    // set for the next search.
                    if (myreportsListapi.ObjSearchDoctorMyReportList.Count > 0)
                    {
                        ApiConstants.Search_FromDateforOffline = "";
                        ApiConstants.Search_ToDateforOffline = "";
                        ApiConstants.Search_FromDate = "";
                        ApiConstants.Search_ToDate = "";
                        ApiConstants.MyreportSearchListOnlineFromAPI = myreportsListapi.ObjSearchDoctorMyReportList;
                        ApiConstants.SearchFromMyReports = "Yes";
                        ShowViewModel<SearchReportViewModel>();
                    }
                    else
                    {
                        ApiConstants.Search_FromDateforOffline = "";
                        ApiConstants.Search_ToDateforOffline = "";
                        ApiConstants.Search_FromDate = "";
                        ApiConstants.Search_ToDate = "";
                        ApiConstants.SearchFromMyReports = "";
                        ReportError("No Results Found");
                        // After the error, a fresh instance of this view model is shown. Its
                        // constructor reloads the picker lists, while the type and center ids in
                        // ApiConstants are kept.
                        ShowViewModel<MyReportSearchViewModel>();
                    }
                }
            }
            else
            {
                ReportError("Please connect to Internet");
            }
        }

        /// <summary>
        /// Awaitable search that returns true only when results were found and
        /// SearchReportViewModel was shown. A validation failure, an empty result, a missing
        /// connection and any exception all end in false.
        /// </summary>
        public async Task<bool> SearchReports()
        {
            ApiConstants.FromDoctorSearch = "";
            if (Utils.CheckInternet().Result)
            {
                myreports report = new myreports();
                report.ReportTypeId = ApiConstants.MyReportTypeId;
                report.DoctorId = DoctorSelect.id;

                report.DiagnosticCenterId = ApiConstants.DiagnosticCenterId;
                report.FromDate = ApiConstants.Search_FromDate;
                report.ToDate = ApiConstants.Search_ToDate;
                string validation = RegistrationValidations.ReportSearchValidation(report);

                if (validation == "Enter Atleast One Field")
                {
                    ReportError(validation);
                }
                else
                {
                    // Shows the fetching indicator. Every exit after this point sets it back to
                    // false, including the catch block.
                    FetchDataVisible = true;
                    if (report.DiagnosticCenterName == null)
                    {
                        report.DiagnosticCenterName = "";
                    }
                    string url = ApiConstants.SearchMyReportsOnline;
                    var bodyparams = new JObject();
                    bodyparams.Add("UserId", logindetails[0].userid);
                    bodyparams.Add("DoctorId", report.DoctorId);
                    bodyparams.Add("ReportTypeId", ApiConstants.MyReportTypeId);
                    bodyparams.Add("DiagnosticCenterId", ApiConstants.DiagnosticCenterId);
                    bodyparams.Add("FromDate", report.FromDate);
                    bodyparams.Add("ToDate", report.ToDate);
                    bodyparams.Add("ReportTestUserDefinedName", ApiConstants.MyReportTypeUDName);
                    bodyparams.Add("DiagnosticUserDefinedName", ApiConstants.DiagnosticCenterUDName);

                    try
                    {
                        // Connectivity is checked a second time right before the call. This inner
                        // check reports a different message from the outer one.
                        if (Utils.CheckInternet().Result)
                        {
                            myreportsListapi = await Services.WebApi.WebApiServices.DoctorInfoApiServices.GetReportsListFromAPIAsyncStatic(bodyparams, url);
                            if (myreportsListapi.ObjSearchDoctorMyReportList.Count > 0)
                            {
                                ApiConstants.Search_FromDateforOffline = "";
                                ApiConstants.Search_ToDateforOffline = "";
                                ApiConstants.Search_FromDate = "";
                                ApiConstants.Search_ToDate = "";
                                ApiConstants.MyReportTypeUDName = "";
                                ApiConstants.DiagnosticCenterUDName = "";
                                // Unlike GoSearchReportsCommand, success here also resets the ids
                                // and user-defined names, so every criterion starts empty for the
                                // next search.
                                ApiConstants.DiagnosticCenterId = 0;
                                ApiConstants.MyReportTypeId = 0;
                                // Derives Status from ReportStatus: "Latest" stays "Latest", and
                                // every other value, including null, becomes "Past". For example,
                                // statuses Latest, Old become Latest, Past.
                                for (int i = 0; i < myreportsListapi.ObjSearchDoctorMyReportList.Count; i++)
                                {
                                    if (myreportsListapi.ObjSearchDoctorMyReportList[i].ReportStatus == "Latest")
                                    {
                                        myreportsListapi.ObjSearchDoctorMyReportList[i].Status = "Latest";
                                    }
                                    else if (myreportsListapi.ObjSearchDoctorMyReportList[i].ReportStatus != "Latest")
                                    {
                                        myreportsListapi.ObjSearchDoctorMyReportList[i].Status = "Past";
                                    }
                                    // Stores the same list object the loop is editing, so the
                                    // shared reference carries the updated Status values to the
                                    // results screen.
                                    ApiConstants.MyreportSearchListOnlineFromAPI = myreportsListapi.ObjSearchDoctorMyReportList;
                                }

                                ApiConstants.SearchFromMyReports = "Yes";
                                // Resets the doctor picker to its first entry, which requires
                                // Doctors to hold at least one item.
                                DoctorSelect = Doctors[0];
                                FetchDataVisible = false;
                                // The order is: close this view, raise ClickEvent, then navigate
                                // to the results.
                                Close(this);
                                CallingfromView();
                                ShowViewModel<SearchReportViewModel>();
                                return true;

                            }
                            else
                            {
                                ApiConstants.Search_FromDateforOffline = "";
                                ApiConstants.Search_ToDateforOffline = "";
                                ApiConstants.Search_FromDate = "";
                                ApiConstants.Search_ToDate = "";
                                ApiConstants.SearchFromMyReports = "";
                                ApiConstants.MyReportTypeUDName = "";
                                ApiConstants.DiagnosticCenterUDName = "";
                                ApiConstants.DiagnosticCenterId = 0;
                                ApiConstants.MyReportTypeId = 0;
                                DoctorSelect = Doctors[0];
                                ReportError("No Results Found");
                                FetchDataVisible = false;
                                // The empty-result path raises ClickEvent too but leaves this view
                                // open, so the user can search again.
                                CallingfromView();
                                return false;
                            }
                        }
                        else
                        {
                            FetchDataVisible = false;
                            ReportError("Please connect to Internet");
                            return false;
                        }
                    }
                    catch (Exception e)
                    {
                        FetchDataVisible = false;
                        var errs = e.Message.ToString();
                        return false;
                    }
                }
            }
            else
            {
                ReportError("Please Check Internet...");
            }
            return false;
        }
        /// <summary>
        /// The event is static, so a handler stays attached across every instance of this view
        /// model until it unsubscribes. It is raised through CallingforView from GoToHome.
        /// </summary>
        public delegate void CloseEvent(object sender, EventArgs args);
        public static event CloseEvent ClickDoneevent;
        protected virtual void ClickDone()
        {
            if (ClickDoneevent != null)
                ClickDoneevent(this, EventArgs.Empty);
        }
        public void CallingforView()
        {
            ClickDone();
        }

        /// <summary>
        /// Resolves IErrorReporter from the MvvmCross container on each call instead of holding an
        /// injected instance.
        /// </summary>
        public void ReportError(string error)
        {
            var errorReporter = Mvx.Resolve<IErrorReporter>();
            errorReporter.ReportError(error);
        }

        /// <summary>
        /// A second static event, raised through CallingfromView by SearchReports both after a
        /// successful search and after an empty result.
        /// </summary>
        public delegate void ClickEventDone(object sender, EventArgs args);
        public static event ClickEventDone ClickEvent;
        protected virtual void ClickDoneEvent()
        {
            if (ClickEvent != null)
                ClickEvent(this, EventArgs.Empty);
        }
        public void CallingfromView()
        {
            ClickDoneEvent();
        }

        /// <summary>
        /// Replaces logindetails with the rows read from the local user table. It is called once,
        /// from the constructor.
        /// </summary>
        public void GetLoginDetails()
        {
            logindetails = _userinfodbservices.GetUserLoginDetailsfromDB();
        }
    }
}
