/*
 * Drives a reports screen that lists a user's current and past reports from the local database and
 * keeps that database in step with a web API. GetMyReportsListAsync and GetMyPastReportsListAsync
 * send the stored refresh stamp, write any new, updated and deleted reports locally, advance the
 * stamp and then call GetMyReportsListfrmDB, which fills the bound lists and the empty-state help
 * flags. The constructor starts the login lookup and the test and diagnostic master syncs. The
 * doctor list sync follows the same stamp-then-store pattern. Navigation commands hand selections
 * to other screens through static ApiConstants values, which they reset or set before each move.
 */
#region USING STATEMENTS
using System;
using System.Linq;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using CynoRex.ViewModels;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.WebApi.WebApiInterfaces;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Models.WebApiModelAsync;
using CynoRex.Messengers;
using CynoRex.PCLUtils;
using PCLStorage;
using Newtonsoft.Json.Linq;
#endregion

namespace CynoRex.ViewModels
{
    /// <summary>
    /// Most cross-screen state lives in ApiConstants statics rather than in this instance, so every
    /// instance and every screen it opens sees the same report id, filters, photo lists and search
    /// flags. The two events are static as well, so a handler attached once stays attached across
    /// all instances.
    /// </summary>
    public class MyReportsListViewModel : MvxViewModel
    {
        #region Event

        public delegate void ClickEvent(object sender, EventArgs args);

        /// <summary>
        /// Raised only through CallFromView. Because the event is static, every subscriber receives
        /// it whichever instance raises it, with that instance passed as the sender.
        /// </summary>
        public static event ClickEvent ReportsLoader;

        protected virtual void OnReportsLoader()
        {
            if (ReportsLoader != null)
                ReportsLoader(this, EventArgs.Empty);
        }

        public void CallFromView()
        {
            OnReportsLoader();
        }

        public delegate void DialogEvent(object sender, EventArgs args);

        /// <summary>
        /// Raised by Viewcall, which PastReportClickCommand calls for a latest report just before
        /// it records that report's id in ApiConstants.ReportId.
        /// </summary>
        public static event DialogEvent DialogBox;

        protected virtual void OnDialogBox()
        {
            if (DialogBox != null)
                DialogBox(this, EventArgs.Empty);
        }

        public void Viewcall()
        {
            OnDialogBox();
        }

        #endregion Event

        #region Properties

        #region helptext property
        /// <summary>
        /// HelpText and HelpTextViewreports describe the empty state of the current list, and
        /// PastReHelpText and PastReHelpTextView describe that of the past list.
        /// GetMyReportsListfrmDB sets all four, together with the two video flags, after each
        /// reload.
        /// </summary>
        private string _HelpText;
        public string HelpText
        {
            get { return _HelpText; }
            set { _HelpText = value; RaisePropertyChanged(() => HelpText); }
        }
        private string _PastReHelpText;
        public string PastReHelpText
        {
            get { return _PastReHelpText; }
            set { _PastReHelpText = value; RaisePropertyChanged(() => PastReHelpText); }
        }
        private bool _HelpTextViewreports;
        public bool HelpTextViewreports
        {
            get { return _HelpTextViewreports; }
            set { _HelpTextViewreports = value; RaisePropertyChanged(() => HelpTextViewreports); }
        }
        private bool _PastReHelpTextView;
        public bool PastReHelpTextView
        {
            get { return _PastReHelpTextView; }
            set { _PastReHelpTextView = value; RaisePropertyChanged(() => PastReHelpTextView); }
        }

        /// <summary>
        /// TextVisible is the progress flag of the past-report sync and FetchDataVisible that of
        /// the current-report sync. Code in this class only ever clears them, in the sync methods,
        /// the constructor and VisibilityMethod.
        /// </summary>
        private bool _TextVisible;
        public bool TextVisible
        {
            get { return _TextVisible; }
            set { _TextVisible = value; RaisePropertyChanged(() => TextVisible); }
        }

        private bool _FetchDataVisible;
        public bool FetchDataVisible
        {
            get { return _FetchDataVisible; }
            set { _FetchDataVisible = value; RaisePropertyChanged(() => FetchDataVisible); }
        }

        /// <summary>
        /// ReportsVideo becomes true exactly when the current list comes back empty.
        /// PastReportVideo does the same for the past list.
        /// </summary>
        private bool _ReportsVideo = false;
        public bool ReportsVideo
        {
            get { return _ReportsVideo; }
            set { _ReportsVideo = value; RaisePropertyChanged(() => ReportsVideo); }
        }

        private bool _PastReportVideo = false;
        public bool PastReportVideo
        {
            get { return _PastReportVideo; }
            set { _PastReportVideo = value; RaisePropertyChanged(() => PastReportVideo); }
        }
		#endregion
        #endregion

        #region DelegateCommand
        /// <summary>
        /// Each command is built on first read and cached in its field, so bindings that read the
        /// property again get the same instance.
        /// </summary>
        private MvxCommand _goHome;
        public System.Windows.Input.ICommand GoHomeCommand
        {
            get
            {
                _goHome = _goHome ?? new MvxCommand(GoToHome);
                return _goHome;
            }
        }

        private MvxCommand _goBack;
        public System.Windows.Input.ICommand GoBackCommand
        {
            get
            {
                _goBack = _goBack ?? new MvxCommand(GoToBack);
                return _goBack;
            }
        }

        /// <summary>
        /// Clears every filter, selection, photo list and search flag held in ApiConstants before
        /// closing, so the next screen opened from elsewhere starts without this screen's choices.
        /// Setting SearchOfflineReport back to "No" lets the report syncs write locally again.
        /// </summary>
        public void GoToBack()
        {
            ApiConstants.MyReportOtherCode = false;
            ApiConstants.MyDiagnosticCenterOtherCode = false;
            ApiConstants.MyReportsDoctorID = 0;
            ApiConstants.MyReportsDoctorDate = "";
            ApiConstants.MyReportsDoctorName = "";
            ApiConstants.MyReportsBindingDate = "";
            ApiConstants.MyReportTypeUDName = "";
            ApiConstants.DiagnosticCenterId = 0;
            ApiConstants.DiagnosticCenterUDName = "";
            ApiConstants.MyReportTypeId = 0;
            ApiConstants.ReportId = 0;
            ApiConstants.Global_MyReportsCaptionList_InView.Clear();
            ApiConstants.ApiJArrPhotoPostedList.Clear();
            ApiConstants.ApiJArrUserDoctorList.Clear();
            ApiConstants.ISLatest = "";
            ApiConstants.Global_MyReportsPhotoPathList.Clear();
            ApiConstants.Global_MyReportsPhotoTablePathList.Clear();
            ApiConstants.SearchOfflineReport = "No";
            ApiConstants.SearchFromMyReports = "";
            Close(this);
        }

        /// <summary>
        /// Resets the same ApiConstants values in the same order as GoToBack, then closes this view
        /// model. The two differ only in which command calls them.
        /// </summary>
        public void GoToHome()
        {
            ApiConstants.MyReportOtherCode = false;
            ApiConstants.MyDiagnosticCenterOtherCode = false;
            ApiConstants.MyReportsDoctorID = 0;
            ApiConstants.MyReportsDoctorDate = "";
            ApiConstants.MyReportsDoctorName = "";
            ApiConstants.MyReportsBindingDate = "";
            ApiConstants.MyReportTypeUDName = "";
            ApiConstants.DiagnosticCenterId = 0;
            ApiConstants.DiagnosticCenterUDName = "";
            ApiConstants.MyReportTypeId = 0;
            ApiConstants.ReportId = 0;
            ApiConstants.Global_MyReportsCaptionList_InView.Clear();
            ApiConstants.ApiJArrPhotoPostedList.Clear();
            ApiConstants.ApiJArrUserDoctorList.Clear();
            ApiConstants.ISLatest = "";
            ApiConstants.Global_MyReportsPhotoPathList.Clear();
            ApiConstants.Global_MyReportsPhotoTablePathList.Clear();
            ApiConstants.SearchOfflineReport = "No";
            ApiConstants.SearchFromMyReports = "";
            Close(this);
        }

        private MvxCommand _goAddDoctorinReportCommand;
        public System.Windows.Input.ICommand AddDoctorinReportCommand
        {
            get
            {
                _goAddDoctorinReportCommand = _goAddDoctorinReportCommand ?? new MvxCommand(AddDoctorinReport);
                return _goAddDoctorinReportCommand;
            }
        }

        /// <summary>
        /// Resets the report filters and photo lists like GoToBack, with these differences: it
        /// keeps ApiConstants.ReportId, clears EditDoctorIdforPres, sets SearchOfflineReport to ""
        /// rather than "No", and opens AddMyReportsViewModel instead of closing. An empty
        /// SearchOfflineReport is still not "Yes", so syncing stays enabled.
        /// </summary>
        void AddDoctorinReport()
        {
            ApiConstants.MyReportOtherCode = false;
            ApiConstants.MyDiagnosticCenterOtherCode = false;
            ApiConstants.MyReportsDoctorID = 0;
            ApiConstants.MyReportsDoctorDate = "";
            ApiConstants.MyReportsDoctorName = "";
            ApiConstants.MyReportsBindingDate = "";
            ApiConstants.MyReportTypeUDName = "";
            ApiConstants.DiagnosticCenterId = 0;
            ApiConstants.DiagnosticCenterUDName = "";
            ApiConstants.MyReportTypeId = 0;
            ApiConstants.Global_MyReportsCaptionList_InView.Clear();
            ApiConstants.ApiJArrPhotoPostedList.Clear();
            ApiConstants.ApiJArrUserDoctorList.Clear();
            ApiConstants.EditDoctorIdforPres = 0;
            ApiConstants.ISLatest = "";
            ApiConstants.Global_MyReportsPhotoPathList.Clear();
            ApiConstants.Global_MyReportsPhotoTablePathList.Clear();
            ApiConstants.SearchOfflineReport = "";
            ShowViewModel<AddMyReportsViewModel>();
        }
       
        private MvxCommand _goGoSearchReportsCommand;
        public System.Windows.Input.ICommand GoSearchReportsCommand
        {
            get
            {
                _goGoSearchReportsCommand = _goGoSearchReportsCommand ?? new MvxCommand(SearchReportsCommand);
                return _goGoSearchReportsCommand;
            }
        }

        /// <summary>
        /// Opens the search screen without touching the filters, so any filter values already in
        /// ApiConstants carry over. SearchOfflineReportsCommand is the variant that clears them and
        /// turns offline search on.
        /// </summary>
        void SearchReportsCommand()
        {
            ShowViewModel<MyReportSearchViewModel>();
        }

        private MvxCommand _goGoSearchCancelCommand;
        public System.Windows.Input.ICommand GoSearchClearListCommand
        {
            get
            {
                _goGoSearchCancelCommand = _goGoSearchCancelCommand ?? new MvxCommand(SearchClearListCommand);
                return _goGoSearchCancelCommand;
            }
        }

        /// <summary>
        /// Turning the offline search flag off before opening a fresh list screen lets that
        /// screen's syncs write to the database again.
        /// </summary>
        void SearchClearListCommand()
        {
            ApiConstants.SearchOfflineReport = "No";
            ShowViewModel<MyReportsListViewModel>();
        }

        private MvxCommand _goGoOfflineSearchReportsCommand;
        public System.Windows.Input.ICommand GoOfflineSearchReportsCommand
        {
            get
            {
                _goGoOfflineSearchReportsCommand = _goGoOfflineSearchReportsCommand ?? new MvxCommand(SearchOfflineReportsCommand);
                return _goGoOfflineSearchReportsCommand;
            }
        }

        /// <summary>
        /// While SearchOfflineReport is "Yes", GetMyReportsListAsync and GetMyPastReportsListAsync
        /// leave their refresh stamps as they are and skip every local insert, update and delete.
        /// Leaving this flag set across screens would stop local syncing.
        /// </summary>
        public void SearchOfflineReportsCommand()
        {
            // Only the filter values below are cleared. The photo lists and ReportId keep whatever
            // they held.
            ApiConstants.SearchOfflineReport = "Yes";
            ApiConstants.MyReportTypeId = 0;
            ApiConstants.MyReportsDoctorID = 0;
            ApiConstants.MyReportsDoctorDate = "";
            ApiConstants.MyReportsDoctorName = "";
            ApiConstants.MyReportsBindingDate = "";
            ApiConstants.MyReportTypeUDName = "";
            ApiConstants.DiagnosticCenterId = 0;
            ApiConstants.DiagnosticCenterUDName = "";
            ShowViewModel<MyReportSearchViewModel>();
        }

        #endregion


        #region To get the Present doctorslist 

        /// <summary>
        /// Starts as an empty list from the constructor and is replaced as a whole by
        /// GetMyReportsListfrmDB, so bindings see a new list reference rather than item-level
        /// changes.
        /// </summary>
        private List<myreports> _getMyReportsfromDB;
        public List<myreports> MyReportsfromDB
        {
            get
            {
                return _getMyReportsfromDB;
            }
            set
            {
                _getMyReportsfromDB = value;
                RaisePropertyChanged(() => MyReportsfromDB);
            }
        }

        private MvxCommand<myreports> _MyReportsClickCommand;
        public System.Windows.Input.ICommand MyReportsListClickCommand
        {
            get
            {
                _MyReportsClickCommand = _MyReportsClickCommand ?? new MvxCommand<myreports>(MyReportsListClick);
                return _MyReportsClickCommand;
            }
        }

        /// <summary>
        /// Hands the chosen report to MyReportsProfileViewModel through ApiConstants. ISLatest
        /// "Yes" marks it as a current report. SearchFromMyReports "No" keeps the report syncs
        /// writing. The four photo and caption lists are cleared so the profile screen starts
        /// without photos from an earlier report. A null item throws before anything is set.
        /// </summary>
        private void MyReportsListClick(myreports item)
        {
            ApiConstants.ReportId = item.ReportId;

            ApiConstants.SearchFromMyReports = "No";
            ApiConstants.ISLatest = "Yes";
            ApiConstants.Global_MyReportsPhotoTablePathList.Clear();
            ApiConstants.Global_MyReportsPhotoPathListV1.Clear();
            ApiConstants.Global_MyReportsPhotoPathList_InView.Clear();
            ApiConstants.Global_MyReportsCaptionList_InView.Clear();
            ShowViewModel<MyReportsProfileViewModel>();
        }

        #endregion

        #region  Visits Past doctorslist
        /// <summary>
        /// Filled alongside MyReportsfromDB by GetMyReportsListfrmDB and likewise replaced as a
        /// whole on each reload.
        /// </summary>
        private List<myreports> _getMypastReportsfromDB;
        public List<myreports> MyPastReportsfromDB
        {
            get
            {
                return _getMypastReportsfromDB;
            }
            set
            {
                _getMypastReportsfromDB = value;
                RaisePropertyChanged(() => MyPastReportsfromDB);
            }
        }

        private MvxCommand<myreports> _MyPastReportsClickCommand;
        public System.Windows.Input.ICommand MyPastReportsListClickCommand
        {
            get
            {
                _MyPastReportsClickCommand = _MyPastReportsClickCommand ?? new MvxCommand<myreports>(MyPastReportsListClick);
                return _MyPastReportsClickCommand;
            }
        }

        /// <summary>
        /// The past-report path sets ISLatest to "No" and, unlike MyReportsListClick, leaves the
        /// photo and caption lists as they are.
        /// </summary>
        private void MyPastReportsListClick(myreports item)
        {
            ApiConstants.ReportId = item.ReportId;
            ApiConstants.ISLatest = "No";
            ApiConstants.SearchFromMyReports = "No";
            ShowViewModel<MyReportsProfileViewModel>();
        }
        #endregion


        #region To update Task Is Logged in

        /// <summary>
        /// Marks each listed report as old locally and stores its IsUpdated value as text. If any
        /// row throws, the method starts again from the first row with a query that leaves
        /// IsUpdated out. For example, with three rows and a throw on the second, row one keeps
        /// IsUpdated from the first pass and then all three are rewritten by the second pass.
        /// Returns true only when the last pass finished, and an empty list returns false.
        /// </summary>
        public bool UpdateReportsList(IList<ObjMyReportUpdateList> myreports)
        {
            bool result = false;
            try
            {
                for (int i = 0; i < myreports.Count; i++)
                {
                    // The placeholders are bound in order: the IsUpdated text first, then
                    // ReportId.
                    string dquery = @"Update myreports set ReportStatus='Old', MovetoPast ='', IsUpdated = ? where ReportId = ? ";
                    ApiConstants._gbconnection.Execute(dquery, myreports[i].IsUpdated.ToString(), myreports[i].ReportId);
                    result = true;
                }
            }
            catch (Exception ex) {
                                        ex.Message.ToString();
                result = false;

                try
                {
                    for (int j = 0; j < myreports.Count; j++)
                    {
                        string dquery = @"Update myreports set ReportStatus='Old', MovetoPast ='' where ReportId = ?";
                        ApiConstants._gbconnection.Execute(dquery, myreports[j].ReportId);
                        result = true;
                    }
                }
                catch (Exception exp) {
                                        exp.Message.ToString();
                    result = false;
                }
            }

            return result;
        }

        /// <summary>
        /// Removes each report row and then its photo rows, one report at a time. An exception
        /// stops the loop, so reports before the failing one stay deleted while the rest remain,
        /// and the result is false. An empty list also returns false.
        /// </summary>
        public bool DeleteReportsList(IList<ObjMyReportDeleteList> myreports)
        {
            bool result = false;
            try
            {
                for (int i = 0; i < myreports.Count; i++)
                {
                    string dquery = @"Delete from myreports where ReportId = ?";
                    ApiConstants._gbconnection.Execute(dquery, myreports[i].ReportId);
                    string pquery = @"Delete from MyReportPhotos where ReportId = ?";
                    ApiConstants._gbconnection.Execute(pquery, myreports[i].ReportId);
                    result = true;
                }
            }
            catch (Exception ex) {
                                        ex.Message.ToString();
                result = false;
            }

            return result;
        }

        #endregion

        /// <summary>
        /// Sync for current reports. Login details are reloaded first because the request needs
        /// logindetails[0].userid. With no login row, or no last-refresh row 134, the indexing
        /// throws before the try block and the task faults. The server returns only changes since
        /// the stamp in row 134. The result is true only when InsertMyReportsAsync reported
        /// success; an empty response, a search mode, no connection or any caught exception gives
        /// false.
        /// </summary>
        public async Task<bool> GetMyReportsListAsync()
        {
            logindetails = await _userinfodbservices.getLoginDetailsfromDB();
            bool result = false;
            var reportsList = new JObject();
            reportsList.Add("UserID", logindetails[0].userid);
            reportsList.Add("languagetype", "English");
            reportsList.Add("RefreshDateTime", _lastrefreshDBServices.SelectWithApiID(134)[0].lastupdateddate);
            var requestUrl = ApiConstants.GetMyReports;
            MyReportsAsync _MyReportsModel = new MyReportsAsync();
            if(Utils.CheckInternet().Result)
            {
                try
                {
                    _MyReportsModel = await _DoctorInfoAPIservices.GetUserMyReportsListDetailsFromAPIAsync(reportsList, requestUrl);
                    // Any one non-empty list triggers the sync. If one of these lists were null,
                    // reading Count would throw and the catch below would clear FetchDataVisible
                    // and return false.
                    if (_MyReportsModel.ObjMyReportsList.Count > 0 || _MyReportsModel.ObjMyReportDeleteList.Count > 0 || _MyReportsModel.ObjMyReportUpdateList.Count > 0)
                    {
                        // Only apiname and id are copied from the stored stamp row.
                        // lastupdateddate is set just before UpdateLastRefresh, so the row is
                        // written only when a new stamp exists.
                        lastrefreshapi lastrefreshobj = new lastrefreshapi();
                        lastrefreshobj.apiname = _lastrefreshDBServices.SelectWithApiID(134)[0].apiname;
                        lastrefreshobj.id = _lastrefreshDBServices.SelectWithApiID(134)[0].id;
                       
                        // In search modes nothing is written and the stamp is left as it was, so
                        // changes in that response are fetched again on a later call.
                        if (ApiConstants.SearchFromMyReports != "Yes" && ApiConstants.SearchOfflineReport != "Yes")
                        {
                            var resultfrm = await _userDoctorDetailsDBServices.InsertMyReportsAsync(_MyReportsModel);
                            result = resultfrm;
                            // The stamp is taken from the first inserted report only, once the
                            // reports are stored. A response with only updates or deletes leaves
                            // the stamp unchanged, so the same updates and deletes arrive again on
                            // the next call. Both methods tolerate that because they only
                            // overwrite or delete rows.
                            if (resultfrm && _MyReportsModel.ObjMyReportsList.Count > 0)
                            {
                                lastrefreshobj.lastupdateddate = _MyReportsModel.ObjMyReportsList[0].RefreshDateTime;
                                _lastrefreshDBServices.UpdateLastRefresh(lastrefreshobj);
                            }

                            try
                            {
                                if (_MyReportsModel.ObjMyReportUpdateList.Count > 0)
                                {
                                    UpdateReportsList(_MyReportsModel.ObjMyReportUpdateList);
                                }
                            }
                            catch (Exception ex) { ex.Message.ToString(); }

                            try
                            {
                                if (_MyReportsModel.ObjMyReportDeleteList.Count > 0)
                                {
                                    DeleteReportsList(_MyReportsModel.ObjMyReportDeleteList);
                                }
                            }
                            catch (Exception ex) { ex.Message.ToString(); }

                            // Sets the backing field and raises the change by hand, with the same
                            // effect as the property setter.
                            _FetchDataVisible = false;
                            RaisePropertyChanged(() => FetchDataVisible);
                            // GetMyReportsListfrmDB is async void and is not awaited, so this
                            // method can return before the bound lists are refreshed.
                            GetMyReportsListfrmDB();
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Failures from the API call, the insert or the stamp update land here.
                    // FetchDataVisible is cleared and the result is forced to false even if the
                    // insert had already succeeded.
                    _FetchDataVisible = false;
                    RaisePropertyChanged(() => FetchDataVisible);
                    result = false;
                    ex.Message.ToString(); 
                }
            }
            else
            {
                // Without a connection nothing is requested and the message goes out through
                // ReportError.
                _FetchDataVisible = false;
                RaisePropertyChanged(() => FetchDataVisible);
                result = false;
                ReportError("Please Connect to Internet");
            }
            
            return result;
        }

        /// <summary>
        /// Same flow as GetMyReportsListAsync, but for past reports, using stamp row 187, the
        /// GetMyReports_Old endpoint and TextVisible as the progress flag. Updates and deletes are
        /// not wrapped in their own try blocks here, but both helper methods catch their own
        /// exceptions. After storing, GetMyReportsListfrmDB reloads both the current and the past
        /// lists.
        /// </summary>
        public async Task<bool> GetMyPastReportsListAsync()
        {
            logindetails = await _userinfodbservices.getLoginDetailsfromDB();
            bool result = false;
            var reportsList = new JObject();
            reportsList.Add("UserID", logindetails[0].userid);
            reportsList.Add("languagetype", "English");
            reportsList.Add("RefreshDateTime", _lastrefreshDBServices.SelectWithApiID(187)[0].lastupdateddate);
            var requestUrl = ApiConstants.GetMyReports_Old;
            MyReportsAsync _MyReportsModel = new MyReportsAsync();
            if (Utils.CheckInternet().Result)
            {
                try
                {
                    _MyReportsModel = await _DoctorInfoAPIservices.GetMyPastReportsFromAPIAsync(reportsList, requestUrl);
                    if (_MyReportsModel.ObjMyReportsList.Count > 0 || _MyReportsModel.ObjMyReportDeleteList.Count > 0 || _MyReportsModel.ObjMyReportUpdateList.Count > 0)
                    {
                        lastrefreshapi lastrefreshobj = new lastrefreshapi();
                        lastrefreshobj.apiname = _lastrefreshDBServices.SelectWithApiID(187)[0].apiname;
                        lastrefreshobj.id = _lastrefreshDBServices.SelectWithApiID(187)[0].id;
                        
                        if (ApiConstants.SearchFromMyReports != "Yes" && ApiConstants.SearchOfflineReport != "Yes")
                        {
                            var resultfrm = await _userDoctorDetailsDBServices.InsertMyReportsAsync(_MyReportsModel);
                            result = resultfrm;
                            if (resultfrm && _MyReportsModel.ObjMyReportsList.Count > 0)
                            {
                                lastrefreshobj.lastupdateddate = _MyReportsModel.ObjMyReportsList[0].RefreshDateTime;
                                _lastrefreshDBServices.UpdateLastRefresh(lastrefreshobj);
                            }

                            if (_MyReportsModel.ObjMyReportUpdateList.Count > 0)
                            {
                                UpdateReportsList(_MyReportsModel.ObjMyReportUpdateList);
                            }

                            if (_MyReportsModel.ObjMyReportDeleteList.Count > 0)
                            {
                                DeleteReportsList(_MyReportsModel.ObjMyReportDeleteList);
                            }

                            _TextVisible = false;
                            RaisePropertyChanged(() => TextVisible);
                            GetMyReportsListfrmDB();
                        }
                    }
                }
                catch (Exception ex)
                {
                   _TextVisible = false;
                   RaisePropertyChanged(() => TextVisible);
                    result = false;
                    ex.Message.ToString(); 
                }
            }
            else
            {
                _TextVisible = false;
                RaisePropertyChanged(() => TextVisible);
                result = false;
               ReportError("Please Connect to Internet");
            }
            
            
            return result;
        }

        /// <summary>
        /// Clears both progress flags at once. An empty response or an active search mode leaves
        /// each sync's own flag unchanged, and this call resets both.
        /// </summary>
        public void VisibilityMethod()
        {
            _FetchDataVisible = false;
            RaisePropertyChanged(() => FetchDataVisible);
            _TextVisible = false;
            RaisePropertyChanged(() => TextVisible);
        }

        #region GetDoctorList

        /// <summary>
        /// Doctor list sync keyed by stamp row 122. It reads logindetails[0] without reloading it,
        /// so it depends on GetLoginDetails or one of the report syncs having filled the list
        /// first. Being async void, it cannot be awaited by callers, and exceptions raised outside
        /// the try block are not passed back to them.
        /// </summary>
        public async void GetUserDoctorListAsync()
        {
            var requestUrl = ApiConstants.GetMyDoctorListbyUserID;
            var DoctorProfile = new JObject();
            DoctorProfile.Add("UserId", logindetails[0].userid);
            DoctorProfile.Add("languagetype", "English");
            DoctorProfile.Add("RefreshDateTime", _lastrefreshDBServices.SelectWithApiID(122)[0].lastupdateddate);
            if (Utils.CheckInternet().Result)
            {
                try
                {
                    MyDoctorsfromapi = await _DoctorInfoAPIservices.GetUserMyDoctorListDetailsfromapiAsync(DoctorProfile, requestUrl);

                    // Each list is null-checked before its Count is read, and a null response
                    // skips the sync.
                    if (MyDoctorsfromapi != null && ((MyDoctorsfromapi.objDoctorProfileList != null && MyDoctorsfromapi.objDoctorProfileList.Count > 0) || (MyDoctorsfromapi.objDeleteDoctorList != null && MyDoctorsfromapi.objDeleteDoctorList.Count > 0)))
                    {
                        // This folder is handed to the insert together with the doctor rows, and
                        // it is prepared even for a response that carries only deletions.
                        var folder = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("userDoctorspicFolder");
                        await _userDoctorDetailsDBServices.InsertUserDoctorDetailsforAsync(MyDoctorsfromapi.objDoctorProfileList, folder);
                        lastrefreshapi lastrefreshobj = new lastrefreshapi();
                        lastrefreshobj.apiname = _lastrefreshDBServices.SelectWithApiID(122)[0].apiname;
                        lastrefreshobj.id = _lastrefreshDBServices.SelectWithApiID(122)[0].id;
                        // As with reports, a deletions-only response leaves stamp 122 unchanged,
                        // so the same deletions arrive again on the next call. Deleting a doctor
                        // row that is already gone affects no rows, so the repeat does nothing.
                        if (MyDoctorsfromapi.objDoctorProfileList != null && MyDoctorsfromapi.objDoctorProfileList.Count > 0)
                        {
                           lastrefreshobj.lastupdateddate = MyDoctorsfromapi.objDoctorProfileList[0].RefreshDateTime;
                            _lastrefreshDBServices.UpdateLastRefresh(lastrefreshobj);
                        }
                        try
                        {
                            if (MyDoctorsfromapi.objDeleteDoctorList != null && MyDoctorsfromapi.objDeleteDoctorList.Count > 0)
                            {
                                DeleteDoctorList(MyDoctorsfromapi.objDeleteDoctorList);
                            }
                        }
                        catch (Exception ex) { ex.Message.ToString(); }
                        // Reloading from the database after both the insert and the deletes makes
                        // the bound list reflect both.
                        _UserDoctorList = _userDoctorDetailsDBServices.getuserdoctorlistfromDBforReports();
                        RaisePropertyChanged(() => UserDoctorList);
                    }
                }
                catch (Exception ex)
                {
                    ex.Message.ToString();
                }
            }
            else
            {
                // The offline path still shows whatever doctor list is stored locally.
                _UserDoctorList = _userDoctorDetailsDBServices.getuserdoctorlistfromDBforReports();
                RaisePropertyChanged(() => UserDoctorList);
                ReportError("Please Check Internet...");
            }

            }
        
        #endregion GetDoctorList

        /// <summary>
        /// Deletes each listed doctor from userdoctorlist by DoctorID. A failure on one row is
        /// caught inside the loop, so later rows are still attempted. The returned value is false
        /// in every case, and the caller in this class ignores it.
        /// </summary>
        public bool DeleteDoctorList(IList<ObjDeleteDoctorList> deletedoclist)
        {
            bool result = false;


            try
            {
                for (int i = 0; i < deletedoclist.Count; i++)
                {
                    try
                    {
                        string pquery = @"Delete from userdoctorlist where doctorid = ? ";
                        ApiConstants._gbconnection.Execute(pquery, deletedoclist[i].DoctorID);
                    }
                    catch (Exception ex) { ex.Message.ToString(); }
                }
            }
            catch (Exception ex) { ex.Message.ToString(); }

            return result;
        }

        #region To Get Report Test Type Masters From Api
        /// <summary>
        /// Refreshes report test type masters, sending TestID 0 and the stamp from row 131. Results
        /// land in the private ReportTypeMasters field with no change notification. The constructor
        /// starts this method without awaiting it.
        /// </summary>
        public async void GetReportTestMasters()
        {
            AllMastersModel set = new AllMastersModel();
            var requestUrl = ApiConstants.GetTestMaster;
            var DataBaseModel = new JObject();
            DataBaseModel.Add("TestID", 0);
            DataBaseModel.Add("LanguageType", "English");
            DataBaseModel.Add("RefreshDateTime", _lastrefreshDBServices.SelectWithApiID(131)[0].lastupdateddate);

            if (Utils.CheckInternet().Result)
            {
                try
                {
                    set = await _jalriVikapiservices.GetAllMastersFromAPISignUPAsync(DataBaseModel, requestUrl);
                    if (set.objTestMasterList.Count > 0 && set.objTestMasterList != null)
                    {
                        lastrefreshapi lastrefreshobj = new lastrefreshapi();
                        lastrefreshobj.apiname = _lastrefreshDBServices.SelectWithApiID(131)[0].apiname;
                        lastrefreshobj.id = _lastrefreshDBServices.SelectWithApiID(131)[0].id;
                        // The stamp is saved after the insert, so an insert that throws leaves
                        // it where it was.
                        _jalriVikdbservices.InsertReportTestMasterslistAsync(set);
                        lastrefreshobj.lastupdateddate = set.objTestMasterList[0].RefreshDateTime;
                        _lastrefreshDBServices.UpdateLastRefresh(lastrefreshobj);
                        // Reads the stored masters back only after the stamp is written, so the
                        // field reflects the database rather than the raw response.
                        ReportTypeMasters = _jalriVikdbservices.getReportTestMastersfromDB();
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

        #region To Get Diagnostic type Masters From Api
        /// <summary>
        /// Same pattern for diagnostic centre masters with DiagnosticCentreID 0. It reads and
        /// writes the same last-refresh row 131 as GetReportTestMasters, and the constructor starts
        /// the two one after the other without awaiting either.
        /// </summary>
        public async void GetDiagnosticMasters()
        {
            AllMastersModel set = new AllMastersModel();
            var requestUrl = ApiConstants.GetDiagnosticCenterMaster;
            var DataBaseModel = new JObject();
            DataBaseModel.Add("DiagnosticCentreID", 0);
            DataBaseModel.Add("LanguageType", "English");
            DataBaseModel.Add("RefreshDateTime", _lastrefreshDBServices.SelectWithApiID(131)[0].lastupdateddate);

            if (Utils.CheckInternet().Result)
            {
                try
                {
                    set = await _jalriVikapiservices.GetAllMastersFromAPISignUPAsync(DataBaseModel, requestUrl);
                    if (set.objDiagnosticCenterMasterList.Count > 0 && set.objDiagnosticCenterMasterList != null)
                    {
                        lastrefreshapi lastrefreshobj = new lastrefreshapi();
                        lastrefreshobj.apiname = _lastrefreshDBServices.SelectWithApiID(131)[0].apiname;
                        lastrefreshobj.id = _lastrefreshDBServices.SelectWithApiID(131)[0].id;
                        _jalriVikdbservices.InsertDiagnosticMasterslistAsync(set);
                        lastrefreshobj.lastupdateddate = set.objDiagnosticCenterMasterList[0].RefreshDateTime;
                        _lastrefreshDBServices.UpdateLastRefresh(lastrefreshobj);
                        DiagonsticMasters = _jalriVikdbservices.getDiagnosticMastersfromDB();
                    }
                }
                catch (Exception ex)
                {
                    ex.Message.ToString();
                }
            }
            else
            {
                ReportError("Please Check Internet");
            }
        }
        #endregion

        #region Get User Doctor List

        /// <summary>
        /// Doctors for the report screens. GetUserDoctorListAsync replaces the list from
        /// getuserdoctorlistfromDBforReports, after a sync when online and straight away when
        /// offline.
        /// </summary>
        private List<MasterDataModel> _UserDoctorList;
        public List<MasterDataModel> UserDoctorList
        {
            get { return _UserDoctorList; }
            set { _UserDoctorList = value; RaisePropertyChanged(() => UserDoctorList); }
        }

        #endregion

        #region FetchDataFromapi

        /// <summary>
        /// Assigned once in the constructor. MessengerMethod uses it to subscribe to
        /// PastReportMessenger.
        /// </summary>
        private readonly IMvxMessenger _messenger;
        /// <summary>
        /// Holds the last doctor response and is public. GetUserDoctorListAsync overwrites it on
        /// each online call.
        /// </summary>
        public GetMyDoctorsListDetailsModel MyDoctorsfromapi = new GetMyDoctorsListDetailsModel();
        private readonly IDoctorInfoApiServices _DoctorInfoAPIservices;
        private readonly ILastRefreshDBServices _lastrefreshDBServices;
        private readonly IUserInfoApiServices _userinfoapiservices;
        private readonly IUserDoctorDBServices _userDoctorDetailsDBServices;
        private readonly IJalriVikApiServices _jalriVikapiservices;
        private readonly IJalriVikDBServices _jalriVikdbservices;
        private readonly IUserInfoDBServices _userinfodbservices;
        /// <summary>
        /// Replaced by GetLoginDetails and by both report syncs. Index 0 supplies the user id sent
        /// with the report and doctor requests.
        /// </summary>
        List<userlogindetails> logindetails = new List<userlogindetails>();
        private List<MasterDataModel> ReportTypeMasters;
        private List<MasterDataModel> DiagonsticMasters;
        /// <summary>
        /// Screen id passed to GethelpcontentbyScreen. GetMyReportsListfrmDB sets it to 5 before
        /// each lookup.
        /// </summary>
        private int Helpid;
        private bool InternetStatus;

        #endregion

        #region Constructor
        /// <summary>
        /// Services are stored before GetLoginDetails and the master syncs run, because those read
        /// them at once. Lists start empty rather than null so that bindings and Count checks work
        /// before the first load. The async void calls are started and not awaited, so the
        /// constructor returns while they are still running.
        /// </summary>
        public MyReportsListViewModel(IJalriVikDBServices jalriVikdbservices, IUserInfoApiServices userinfoapiservices, IMvxMessenger messenger, IUserInfoDBServices userinfodbservices, IJalriVikApiServices jalriVikapiservices, IDoctorInfoApiServices DoctorInfoAPIservices, IUserDoctorDBServices userDoctorDetailsDBServices, ILastRefreshDBServices lastrefreshDBServices)
        {
            _getMyReportsfromDB = new List<myreports>();
            _getMypastReportsfromDB = new List<myreports>();

            _UserDoctorList = new List<MasterDataModel>();

            MyDoctorsfromapi = new GetMyDoctorsListDetailsModel();
            logindetails = new List<userlogindetails>();
            ReportTypeMasters = new List<MasterDataModel>();
            DiagonsticMasters = new List<MasterDataModel>();
           InternetStatus = Utils.CheckInternet().Result;
            _FetchDataVisible = false;
            RaisePropertyChanged(() => FetchDataVisible);
            _TextVisible = false;
            RaisePropertyChanged(() => TextVisible);
            _DoctorInfoAPIservices = DoctorInfoAPIservices;
            _lastrefreshDBServices = lastrefreshDBServices;
            _userDoctorDetailsDBServices = userDoctorDetailsDBServices;
            _jalriVikapiservices = jalriVikapiservices;
            _jalriVikdbservices = jalriVikdbservices;
            _userinfodbservices = userinfodbservices;
            _userinfoapiservices = userinfoapiservices;
            
            
            // _messenger is readonly and still unset at this point, so the check always passes and
            // the injected messenger is stored.
            if (_messenger == null)
            {
                _messenger = messenger;
            }
            GetLoginDetails();
            if (Utils.CheckInternet().Result)
            {
                GetReportTestMasters();
                GetDiagnosticMasters();
                
            }
            else
            {
                // When offline, the master syncs are skipped entirely and only the message is
                // shown.
                ReportError("Please Check Internet...");
            }
        }

        #endregion Constructor


        #region for Messenger
        /// <summary>
        /// Holds the token for this instance's PastReportMessenger subscription. The MvvmCross
        /// messenger keeps subscriptions by weak reference by default, so the handler keeps firing
        /// only while the token stays referenced.
        /// </summary>
        private MvxSubscriptionToken _token;
        /// <summary>
        /// Drops this instance's previous subscription, then keeps a new one only when no
        /// PastReportMessenger subscriptions remain. A message runs PastReportClickCommand with its
        /// ReportDetails. When other subscriptions exist, the one made in the else branch is
        /// removed in the same statement, so this instance keeps no handler and _token stays null.
        /// </summary>
        public void MessengerMethod()
        {
            try
            {
                // A failing unsubscribe is swallowed, and the token is cleared either way so a
                // stale token is not reused.
                if (_token != null)
                    _messenger.Unsubscribe<PastReportMessenger>(_token);
                _token = null;
            }
            catch (Exception)
            {
            }
            if (_messenger.CountSubscriptionsFor<PastReportMessenger>() < 1)
            {
                _token = _messenger.Subscribe<PastReportMessenger>((message) =>
                {
                    PastReportClickCommand.Execute(message.ReportDetails);
                });
            }
            else
            {
                _messenger.Unsubscribe<PastReportMessenger>(_messenger.Subscribe<PastReportMessenger>((message) =>
                {
                    PastReportClickCommand.Execute(message.ReportDetails);
                }));
                _token = null;
            }
        }
        #endregion

        #region To show past report
        private MvxCommand<myreports> _PastReportClickCommand;
        public System.Windows.Input.ICommand PastReportClickCommand
        {
            get
            {
                // Acts only on reports with a positive id whose ReportStatus is exactly "Latest";
                // for example, id 12 with status "Old" is ignored. DialogBox handlers run before
                // ReportId is set, so a handler that reads ApiConstants.ReportId synchronously
                // still sees the previous value. MovetoPastReportCommand later uses the id set
                // here. A null item throws.
                _PastReportClickCommand = _PastReportClickCommand ?? new MvxCommand<myreports>((itemvalue) =>
                {
                    if (itemvalue.ReportId > 0 && itemvalue.ReportStatus == "Latest")
                    {
                        Viewcall();
                        ApiConstants.ReportId = itemvalue.ReportId;
                    }
                });
                return _PastReportClickCommand;
            }
        }
        #endregion

        #region To move to past report

        /// <summary>
        /// Asks the server to mark ApiConstants.ReportId as old by sending it to the
        /// UpdateReportStatustoOld URL through GetForgotPinDetailsAsyncFromAPI; the returned
        /// ForgotPin model's IsSuccessful decides the outcome. Returns true on success and also on
        /// the offline path. Returns false on a server failure, a null response or a caught
        /// exception.
        /// </summary>
        public async Task<bool> MovetoPastReportCommand()
        {
            bool resultfrm = false;
            ForgotPin updatemodel = new ForgotPin();
            var reportsList = new JObject();
            reportsList.Add("ReportId", ApiConstants.ReportId);
            var requestUrl = ApiConstants.UpdateReportStatustoOld;
            try
            {
                  if(Utils.CheckInternet().Result)
                {
                    updatemodel = await _userinfoapiservices.GetForgotPinDetailsAsyncFromAPI(reportsList, requestUrl);
                    if (updatemodel != null)
                    {
                        if (updatemodel.IsSuccessful)
                        {
                            try
                            {
                                // The local row is marked old and archived, and its
                                // ArchiImageVisible becomes the text "False". A local failure is
                                // ignored because the server change has already succeeded.
                                string dquery = @"Update myreports set ReportStatus='Old',Status = 'This Report is Archived',ArchiImageVisible= ?, MovetoPast ='' where ReportId = ?";
                                ApiConstants._gbconnection.Execute(dquery, false.ToString(), ApiConstants.ReportId);
                            }
                            catch { }

                            resultfrm = true;
                            ReportError("Report Cancelled successfully");
                            // ReportId is reset only on success, so after a failed attempt the
                            // same report stays chosen for a retry.
                            ApiConstants.ReportId = 0;
                            GetMyReportsListfrmDB();
                        }
                        else
                        {
                            resultfrm = false;
                            ReportError("Report Cancelled Failed, Please Try Again...");
                        }
                    }
                }
                else
                {
                    resultfrm = true;
                    ReportError("Please Check Internet...");
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
            return resultfrm;
        }

        #endregion To move to past report

        #region To get login details from database
        /// <summary>
        /// Async void, so logindetails stays the empty list set in the constructor until the
        /// database read completes, and callers cannot wait for it.
        /// </summary>
        public async void GetLoginDetails()
        {
            logindetails = await _userinfodbservices.getLoginDetailsfromDB();
        }
        #endregion


        #region To get Present doctorsfrom db

       /// <summary>
       /// Reloads both lists from the database and derives the empty-state flags from their counts.
       /// For an empty list, the help text comes from GethelpcontentbyScreen(5)[0], which throws if
       /// that screen has no help row; because the method is async void, that exception does not
       /// reach the caller. The final two notifications repeat the ones the setters already raised.
       /// </summary>
       public async void GetMyReportsListfrmDB()
        {
            MyReportsfromDB = await _userDoctorDetailsDBServices.GetReportsListDBByID();
            MyPastReportsfromDB = await _userDoctorDetailsDBServices.GetPastReportsListDBByID();
          
            Helpid = 5;

            // A non-empty current list shows the search icon and sets HelpTextViewreports true. An
            // empty list hides the icon, turns on the video flag and loads the help text.
            if (MyReportsfromDB.Count > 0)
            {
                ReportsSearchIcon = true;
               
                ReportsVideo = false;
                HelpText = "";
                HelpTextViewreports = true;
            }
            else 
            {
                ReportsSearchIcon = false;
                ReportsVideo = true;
                HelpText = _jalriVikdbservices.GethelpcontentbyScreen(Helpid)[0].Helpcontent.ToString();
                HelpTextViewreports = false;
            }

            // The past list uses the same help row as the current list, so both empty states show
            // the same text.
            if (MyPastReportsfromDB.Count > 0)
            {
                PastReportVideo = false;
                PastReHelpText = "";
                PastReHelpTextView = true;
            }
            else 
            {
                PastReportVideo = true;
                PastReHelpText = _jalriVikdbservices.GethelpcontentbyScreen(Helpid)[0].Helpcontent.ToString();
                PastReHelpTextView = false;
            }
            RaisePropertyChanged(() => MyReportsfromDB);
            
            RaisePropertyChanged(() => MyPastReportsfromDB);


        }


       /// <summary>
       /// True only after a reload found at least one current report.
       /// </summary>
       private bool _ReportsSearchIcon;
       public bool ReportsSearchIcon
       {
           get
           {
               return _ReportsSearchIcon;
           }
           set
           {
               _ReportsSearchIcon = value;
               RaisePropertyChanged(() => ReportsSearchIcon);
           }
       }
        
        #endregion

       /// <summary>
       /// Resolves IErrorReporter from the MvvmCross container on every call, so that service must
       /// be registered before the first message. Connection, sync and cancel messages throughout
       /// this class go through here.
       /// </summary>
       public void ReportError(string error)
       {
           Mvx.Resolve<IErrorReporter>().ReportError(error);
       }
	}
}
