/*
 * Shows one stored medical report, named by the shared ApiConstants.ReportId, and carries the
 * actions a user can take on it. The constructor reads the report either from the local database
 * or from online search results already held in ApiConstants, depending on SearchFromMyReports,
 * and fills the display fields. GetReportDetailsView pulls new and deleted photos for a report
 * from the web API, stores them locally, then reloads the lists and display fields. The commands
 * delete, archive, edit, forward or leave the report. Most of them read or reset static state in
 * ApiConstants that other screens depend on, so the order of those resets matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

using MvvmCross.Core.ViewModels;
using CynoRex.ViewModels.Base;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.Services.WebApi.WebApiInterfaces;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.DataBase.DBInterfaces;
using MvvmCross.Platform;
using CynoRex.Models.WebApiModelAsync;
using static CynoRex.PCLUtils.ApiConstants;
using CynoRex.Services.DataBase;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Plugin.Connectivity;
using PCLStorage;

namespace CynoRex.ViewModels
{
    public class MyReportsProfileViewModel : MvxViewModel
    {
        /// <summary>
        /// Raised by CallFromView with this instance as sender. Because the event is static, every
        /// subscriber across all instances is notified.
        /// </summary>
        public delegate void FabClickDoneEvent(object sender, EventArgs args);
        public static event FabClickDoneEvent FabClickDone;

        /// <summary>
        /// Raised through ClosingforView when GoToHome leaves the screen from the local path. It is
        /// static like FabClickDone, so subscribers stay attached across instances.
        /// </summary>
        public delegate void CloseEvent(object sender, EventArgs args);
        public static event CloseEvent ClickDoneevent;

        #region Myreports profile View Declaration
        string _TestName, _DiagnosticCenterName, _ReportTypeName, _DateOfReport, _DoctorName, _Status;
        private int Id;
        private int NId;
        /// <summary>
        /// Copied from ApiConstants.ReportId in the constructor. Later methods read
        /// ApiConstants.ReportId directly rather than this copy.
        /// </summary>
        public int ReportID;
        #endregion

        #region Investigation
        private MvxCommand _goEditMyDoctorsProfile;

        private readonly IDoctorInfoApiServices _DoctorInfoAPIservices;
        private readonly ILastRefreshDBServices _lastrefreshDBServices;
        private readonly IUserDoctorDBServices _userDoctorDetailsDBServices;
        private readonly IUserInfoApiServices _userInfoAPIservices;

        #endregion
        public string TestName
        {
            get { return _TestName; }
            set { _TestName = value;
                RaisePropertyChanged(() => TestName);
            }
        }

        public string DiagnosticCenterName
        {
            get { return _DiagnosticCenterName; }
            set { _DiagnosticCenterName = value;
                RaisePropertyChanged(() => DiagnosticCenterName);
            }
        }
        public string ReportTypeName
        {
            get { return _ReportTypeName; }
            set {
                _ReportTypeName = value;
                RaisePropertyChanged(() => ReportTypeName);
            }
        }

        public string DateOfReport
        {
            get { return _DateOfReport; }
            set {
                _DateOfReport = value;
                RaisePropertyChanged(() => DateOfReport);
            }
        }

        public string DoctorName
        {
            get { return _DoctorName; }
            set {
                _DoctorName = value;
                RaisePropertyChanged(() => DoctorName);
            }
        }

        public string Status
        {
            get { return _Status; }
            set
            {
                _Status = value;
                RaisePropertyChanged(() => Status);
            }
        }

        public ICommand GoToEditCommand
        {
            get
            {
                // The command is created on first read and cached, so the view binds to the same
                // instance each time. The other command properties below follow the same pattern.
                _goEditMyDoctorsProfile = _goEditMyDoctorsProfile ?? new MvxCommand(EditReports);
                return _goEditMyDoctorsProfile;
            }
        }

        /// <summary>
        /// Prepares the shared edit state before opening the edit screen, so that screen starts
        /// from blank selections and not from a previous report's values.
        /// </summary>
        public void EditReports()
        {
            
            // These ApiConstants members are reached through the static using. Zero and empty
            // string mark "nothing chosen yet" for the edit screen.
            MyReportTypeId = 0;
            DiagnosticCenterId = 0;
            DiagnosticCenterUDName = "";
            MyReportTypeUDName = "";
            MyReportsDoctorIDEdt = 0;
            MyReportsDoctorNameEdt = "";

            // Clears the global photo and caption lists, so photos from an earlier edit or view do
            // not show up in the new edit session.
            Global_MyReportsPhotoTablePathList.Clear();
            Global_MyReportsPhotoPathListV1.Clear();
            Global_MyReportsPhotoPathList_InView.Clear();
            Global_MyReportsCaptionList_InView.Clear();
            #region DataClear
            // Tells the edit screen it was opened from an existing report. MyReportEdtSaveSuccess
            // is emptied so a result left from an earlier save is not read as this one.
            FromEdit = "Yes";
            MyReportEdtSaveSuccess = "";
            #endregion
            ShowViewModel<EditMyReportsProfileViewModel>();
        }
        public List<myreports> MyReportsList
        {
            get { return myreportsList; }
            set { myreportsList = value;
                RaisePropertyChanged(() => MyReportsList);
            }
        }

        List<myreports> myreportsList = new List<myreports>();


        public List<MyReportPhotos> MyReportPhotosList
        {
            get { return _MyReportPhotosList; }
            set
            {
                _MyReportPhotosList = value;
                RaisePropertyChanged(() => MyReportPhotosList);
            }
        }

        List<MyReportPhotos> _MyReportPhotosList = new List<MyReportPhotos>();

        #region Battery Optimization Online Objects
        /// <summary>
        /// Filled from ApiConstants in the constructor only when SearchFromMyReports is "Yes".
        /// Otherwise they stay as empty lists.
        /// </summary>
        public List<CynoRex.Models.WebApiModelAsync.ObjMyReportsList> myreportsProfileOnline = new List<CynoRex.Models.WebApiModelAsync.ObjMyReportsList>();
        public List<ObjMyReportPhotosList> MyReportPhotosOnline = new List<ObjMyReportPhotosList>();
        MyReportsAsync MyReportsListFromAPI = new MyReportsAsync();
        #endregion
        /// <summary>
        /// Filled once by GetLoginDetails during construction.
        /// </summary>
        List<CynoRex.Services.DataBase.Tables.userlogindetails> LoginDetailsFromDB = new List<CynoRex.Services.DataBase.Tables.userlogindetails>();

        /// <summary>
        /// The order of steps matters here: login details and the local report list are loaded
        /// first. Then SearchFromMyReports picks the source. "Yes" uses the online lists already
        /// placed in ApiConstants, and "No" uses the local rows. Any other value leaves every
        /// display field null.
        /// </summary>
        public MyReportsProfileViewModel(IUserInfoApiServices userInfoAPIservices, IDoctorInfoApiServices DoctorInfoAPIservices, IUserDoctorDBServices userDoctorDetailsDBServices, ILastRefreshDBServices lastrefreshDBServices)
        {
            _userInfoAPIservices = userInfoAPIservices;
            _DoctorInfoAPIservices = DoctorInfoAPIservices;
            _lastrefreshDBServices = lastrefreshDBServices;
            _userDoctorDetailsDBServices = userDoctorDetailsDBServices;
            GetLoginDetails();
            ReportID = CynoRex.PCLUtils.ApiConstants.ReportId;
            // Loads the local rows for the current ApiConstants.ReportId. An id with no rows gives
            // an empty list, and ReportProfileView then leaves the fields unset.
            myreportsList = CynoRex.Services.DataBase.DBServices.UserDoctorDBServices.getmyreportslistfromDBwithDId(CynoRex.PCLUtils.ApiConstants.ReportId);

            if (CynoRex.PCLUtils.ApiConstants.SearchFromMyReports == "Yes")
            {
                myreportsProfileOnline = CynoRex.PCLUtils.ApiConstants.MyreportsProfileOnlineFromAPI;
                MyReportPhotosOnline = CynoRex.PCLUtils.ApiConstants.MyReportPhotosOnlineList;
                ReportProfileViewOnline();
            }
            else if (CynoRex.PCLUtils.ApiConstants.SearchFromMyReports == "No")
            {
                ReportProfileView(myreportsList);
            }

        }

        /// <summary>
        /// Returns true only when the API replied with photos or deletions and the photo insert
        /// succeeded. A reply with nothing in it, no connection or any exception all give false.
        /// After a successful sync the reload uses ApiConstants.ReportId, not the argument, so
        /// callers should pass that same id.
        /// </summary>
        public async Task<bool> GetReportDetailsView(int ReportId)
        {
            bool _GetReportProfile = false;
            // The request body carries the report id, a language tag and the refresh date, so the
            // server can return only changes made since that date.
            string Service_Url = CynoRex.PCLUtils.ApiConstants.GetPatientReportPhotos;

            List<lastrefreshapi> _lastrefreshapi = LastRefreshDBServices.SelectLastRef(194);
            List<reportlastrefreshapi> _repolastrefreshapi = LastRefreshDBServices.SelectRepLastRef(194, ReportId);
            string refreshDateTime = "";
            // The refresh date is picked in order: the per-report entry for api 194 and ReportId,
            // then the general api 194 entry, then an empty string. An empty RefreshDateTime is
            // sent when neither entry exists.
            if (_repolastrefreshapi.Count > 0 && _repolastrefreshapi != null)
            {
                refreshDateTime = _repolastrefreshapi[0].lastupdateddate;
            }
            else
            {
                if (_lastrefreshapi.Count > 0 && _lastrefreshapi != null)
                {
                    refreshDateTime = _lastrefreshapi[0].lastupdateddate;
                }
            }

            JObject json = new JObject();
            json.Add("ReportID", ReportId);
            json.Add("LanguageType", "English");
            json.Add("RefreshDateTime", refreshDateTime);

            // GetMyReportsListfromDB is async void and is not awaited. It returns at its first
            // await, so the local lists are shown before the network call starts and its photo
            // reload finishes later.
            MyReportsAsync ReportPhotosResult = new MyReportsAsync();
            GetMyReportsListfromDB();

            // CheckInternet is waited on synchronously through Result. A false result skips the
            // API entirely and reports an error message instead.
            if (CynoRex.PCLUtils.Utils.CheckInternet().Result == true)
            {
                try
                {
                    ReportPhotosResult = await CynoRex.Services.WebApi.WebApiServices.DoctorInfoApiServices.GetReportsListFromAPIAsyncStatic(json, Service_Url);

                    // Stored data changes only when the reply has at least one photo or at least
                    // one deletion. An empty reply leaves the database, the refresh date and the
                    // display untouched.
                    if ((ReportPhotosResult.ObjPatientReportPhotosList.Count > 0 && ReportPhotosResult.ObjPatientReportPhotosList != null) || (ReportPhotosResult.objReportPhotoDeleteList.Count > 0 && ReportPhotosResult.objReportPhotoDeleteList != null))
                    {
                        #region Last RefreshDB Insert and Update
                        // The refresh record takes its api name and id from the general entry and
                        // adds this report's id. If no general entry exists, the indexing throws,
                        // and the outer catch turns that into a false result.
                        reportlastrefreshapi _lastrefre = new reportlastrefreshapi();
                        _lastrefre.apiname = _lastrefreshapi[0].apiname;
                        _lastrefre.id = _lastrefreshapi[0].id;
                        _lastrefre.reportid = ReportId;
                        #endregion

                        // Creates or opens the folder that InsertReportPhoAsyncfolder receives
                        // along with the API reply. Its result decides whether the refresh date
                        // moves.
                        IFolder picFolder = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("MyReportsFolder");
                        _GetReportProfile = await UserDoctorDBServices.InsertReportPhoAsyncfolder(ReportPhotosResult, picFolder);
                        // The stored date comes from the first returned photo's RefreshDateTime,
                        // once the photos are stored. A reply that holds only deletions does not
                        // move the refresh date forward.
                        if (_GetReportProfile && ReportPhotosResult.ObjPatientReportPhotosList.Count > 0 && ReportPhotosResult.ObjPatientReportPhotosList != null)
                        {
                            _lastrefre.lastupdateddate = ReportPhotosResult.ObjPatientReportPhotosList[0].RefreshDateTime;
                            LastRefreshDBServices.UpdateRepLastRefresh(_lastrefre);
                        }

                        // Deletions run after the insert, and a failure here is caught on its own.
                        // That way a bad delete does not undo the photo sync or stop the reload
                        // below.
                        try
                        {
                            if (ReportPhotosResult.objReportPhotoDeleteList.Count > 0)
                            {
                                DeleteRepPhotosList(ReportPhotosResult.objReportPhotoDeleteList);
                            }
                        }
                        catch (Exception ex)
                        {
                            ex.Message.ToString();
                        }

                        // Re-reads both lists from the database so the screen shows the merged
                        // result of inserts and deletions. The fields are assigned here, so the
                        // two change notifications below are raised by hand.
                        var _detaisUserList = CynoRex.Services.DataBase.DBServices.UserDoctorDBServices.getmyreportslistfromDBwithDId(CynoRex.PCLUtils.ApiConstants.ReportId);
                        myreportsList = _detaisUserList;
                        MyReportPhotosList = await CynoRex.Services.DataBase.DBServices.UserDoctorDBServices.getASyncMyReportPhotoswithDId(CynoRex.PCLUtils.ApiConstants.ReportId);

                        //set Property Change
                        RaisePropertyChanged(() => MyReportsList);
                        RaisePropertyChanged(() => MyReportPhotosList);

                        // Rebuilds the display fields from the fresh rows and raises their change
                        // notifications.
                        ReportProfileView(_detaisUserList);
                    }
                }
                catch (Exception ex)
                {
                    // Any exception, including one from the API call or the folder creation, ends
                    // the sync with false. Nothing is shown to the user in that case.
                    _GetReportProfile = false;
                    ex.Message.ToString();
                }
            }
            else
            {
                _GetReportProfile = false;
                ReportError("Please Check Internet...");
            }
            return _GetReportProfile;
        }

        /// <summary>
        /// Removes each listed photo from the local MyReportPhotos table by its ReportPhotoId,
        /// using the shared connection. The loop stops at the first failing delete, and rows
        /// deleted before it stay deleted.
        /// </summary>
        public bool DeleteRepPhotosList(IList<ObjReportPhotoDeleteList> myreports)
        {
            bool isSuccess = false;
            try
            {
                for (int j = 0; j < myreports.Count; j++)
                {
                    string _strDeleteItem = "Delete from MyReportPhotos where ReportPhotoId = ?";
                    // The id is passed as a bound parameter for the single placeholder.
                    ApiConstants._gbconnection.Execute(_strDeleteItem, myreports[j].ReportPhotoId);
                }
            }
            catch (Exception ex)
            {
                string dsd = ex.Message.ToString();
                isSuccess = false;
            }
            return isSuccess;
        }



        /// <summary>
        /// Loads the stored login rows into LoginDetailsFromDB through a static database call.
        /// </summary>
        public void GetLoginDetails()
        {

            LoginDetailsFromDB = UserInfoDBServices.GetUserLoginDetailsfromDB_static();

        }

        #region MessageBox
        /// <summary>
        /// Shows the message through whatever IErrorReporter is registered with the Mvx container.
        /// If none is registered, Resolve throws.
        /// </summary>
        public void ReportError(string error)
        {
            Mvx.Resolve<IErrorReporter>().ReportError(error);
        }
        #endregion

        #region GetMyReportsList from DB

        /// <summary>
        /// Async void: callers cannot await it or see its errors. Every exception is swallowed, and
        /// the lists keep their earlier values when a step fails.
        /// </summary>
        public async void GetMyReportsListfromDB()
        {
            try
            {
                var _detaisUserList = CynoRex.Services.DataBase.DBServices.UserDoctorDBServices.getmyreportslistfromDBwithDId(CynoRex.PCLUtils.ApiConstants.ReportId);
                MyReportsList = _detaisUserList;

                // The photo rows load asynchronously. The report list above is already set and
                // raised before this await completes.
                var _DetaisUserList = await CynoRex.Services.DataBase.DBServices.UserDoctorDBServices.getASyncMyReportPhotoswithDId(CynoRex.PCLUtils.ApiConstants.ReportId);
                MyReportPhotosList = _DetaisUserList;

                //set Property Change
                RaisePropertyChanged(() => MyReportsList);
                RaisePropertyChanged(() => MyReportPhotosList);

                
            }
            catch (Exception ex)
            {
            }
        }

        #endregion
        #region Resuing Command
        public ICommand GoBackToHomeCommand
        {
            get
            {
                _goBackToHome = _goBackToHome ?? new MvxCommand(GoToHome);
                return _goBackToHome;
            }
        }

        /// <summary>
        /// Two exit paths. From search results, only the search flag is cleared before closing.
        /// From the local list, the shared photo lists and report selections are reset first, so
        /// the next screen does not start with this report's state.
        /// </summary>
        public void GoToHome()
        {
            // Clearing SearchFromMyReports stops a later construction from reusing the online
            // search lists.
            if (CynoRex.PCLUtils.ApiConstants.SearchFromMyReports == "Yes")
            {
                CynoRex.PCLUtils.ApiConstants.SearchFromMyReports = "";
                Close(this);
                ShowViewModel<MainViewModel>();
            }
            else
            {
                Global_MyReportsPhotoPathList_InView.Clear();
                Global_MyReportsCaptionList_InView.Clear();

                Global_MyReportsPhotoPathListV1.Clear();
                Global_MyReportsCaptionList_InView.Clear();

                #region Previous Day Data Removing View
                // These globals carry report selections between screens. Setting them to zero or
                // empty string marks them unset.
                CynoRex.PCLUtils.ApiConstants.DiagnosticCenterNamePV = "";
                CynoRex.PCLUtils.ApiConstants.MyReportTypeId = 0;
                CynoRex.PCLUtils.ApiConstants.MyReportTypeUDName = "";
                CynoRex.PCLUtils.ApiConstants.EditDoctorIdforPres = 0;

                CynoRex.PCLUtils.ApiConstants.DiagnosticCenterId = 0;
                CynoRex.PCLUtils.ApiConstants.DiagnosticCenterUDName = "";
                // ReportId is reset last among the globals. From this point no later code on this
                // instance can reach the report through ApiConstants.ReportId.
                CynoRex.PCLUtils.ApiConstants.ReportId = 0;
                #endregion
                Close(this);
                // Raises the static ClickDoneevent after Close and before showing the main screen.
                // Only the local path does this.
                ClosingforView();
                ShowViewModel<MainViewModel>();
            }
        }

        #endregion
        #region MyFolderGoBack
        /// <summary>
        /// Go To Back Method
        /// </summary>
        public ICommand GoBackToBackCommand
        {
            get
            {
                _goBackToBackCommand = _goBackToBackCommand ?? new MvxCommand(BackToMyDoctorsCommand);
                return _goBackToBackCommand;
            }
        }

        public ICommand GoBackCommand
        {
            get
            {
                _goBackCommand = _goBackCommand ?? new MvxCommand(BackToCommand);
                return _goBackCommand;
            }
        }

        /// <summary>
        /// Clears the shared in-view photo and caption lists and closes. Unlike GoToHome, it leaves
        /// ReportId and the search flag as they are, so the previous screen still sees the current
        /// report.
        /// </summary>
        public void BackToCommand()
        {
            if (CynoRex.PCLUtils.ApiConstants.SearchFromMyReports == "Yes")
            {
                Global_MyReportsPhotoPathList_InView.Clear();
                Global_MyReportsCaptionList_InView.Clear();
                Global_MyReportsPhotoPathListV1.Clear();
                Global_MyReportsCaptionList_InView.Clear();
                Close(this);
            }
            else
            {
                Global_MyReportsPhotoPathList_InView.Clear();
                Global_MyReportsCaptionList_InView.Clear();

                Global_MyReportsPhotoPathListV1.Clear();
                Global_MyReportsCaptionList_InView.Clear();


                Close(this);
            }

        }

        #endregion
        #region Investigation Command
        public ICommand GotoInvestigation
        {
            get
            {
                _GotoInvestigation = _GotoInvestigation ?? new MvxCommand(InvestigationView);
                return _GotoInvestigation;
            }
        }

        /// <summary>
        /// The investigation screen reads its report from FAIRepID, so that value is set from the
        /// current ReportId before navigating.
        /// </summary>
        public void InvestigationView()
        {
            CynoRex.PCLUtils.ApiConstants.FAIRepID = CynoRex.PCLUtils.ApiConstants.ReportId;
            ShowViewModel<FAIReportsViewModel>();
        }
        #endregion
        #region Delete Report 

        /// <summary>
        /// Asks the server to delete the report. The local row is removed and the screen closed
        /// only when the reply says IsSuccessful. A null reply or an exception returns false with
        /// no message, while a reply saying it failed shows a retry toast.
        /// </summary>
        public async Task<bool> DeleteReportCommand()
        {
            bool _ReportDeleted = false;
            ForgotPin DeleteReportResponse = new ForgotPin();
            JObject json = new JObject();
            json.Add("ReportID", CynoRex.PCLUtils.ApiConstants.ReportId);

            var Service_Url = CynoRex.PCLUtils.ApiConstants.DeleteMyReportBasedOnReportID;
            try
            {
                // The delete endpoint is called through the same API method and ForgotPin reply
                // type used for other simple success/failure calls. Only the IsSuccessful flag is
                // read.
                DeleteReportResponse = await _userInfoAPIservices.GetForgotPinDetailsAsyncFromAPI(json, Service_Url);
                if (DeleteReportResponse != null)
                {
                    if (DeleteReportResponse.IsSuccessful == true)
                    {
                        _ReportDeleted = true;
                        ToastMessage("Report Deleted Successfully...");
                        // Delete<T> with a key removes the myreports row whose primary key equals
                        // the current ReportId.
                        ApiConstants._gbconnection.Delete<CynoRex.Services.DataBase.Tables.myreports>(CynoRex.PCLUtils.ApiConstants.ReportId);
                        Close(this);
                    }
                    else
                    {
                        _ReportDeleted = false;
                        ToastMessage("Report Deleting Failed, Please Try Again...");
                    }
                }
                else
                {
                    _ReportDeleted = false;
                }
            }
            catch (Exception ex)
            {
                // The exception is dropped, so a failed call shows nothing to the user.
                _ReportDeleted = false;
            }
            return _ReportDeleted;
        }
        #endregion

        #region Move to Past Reports
        /// <summary>
        /// Archives the report on the server, then mirrors that locally. Once the server reports
        /// success, the method returns true and closes even if the local update below throws. The
        /// local failure is only caught.
        /// </summary>
        public async Task<bool> MovetoPastReportCommand()
        {
            bool _MovedToPast = false;
            ForgotPin MovetoPastResponse = new ForgotPin();
            JObject json = new JObject();
            json.Add("ReportId", CynoRex.PCLUtils.ApiConstants.ReportId);

            var Service_Url = CynoRex.PCLUtils.ApiConstants.UpdateReportStatustoOld;
            try
            {
                MovetoPastResponse = await _userInfoAPIservices.GetForgotPinDetailsAsyncFromAPI(json, Service_Url);
                if (MovetoPastResponse != null)
                {
                    if (MovetoPastResponse.IsSuccessful == true)
                    {
                        _MovedToPast = true;
                        try
                        {
                            // Marks the row archived: ReportStatus becomes 'Old', Status gets the
                            // archive text and MovetoPast is emptied. ArchiImageVisible receives
                            // false.ToString(), which is the text "False".
                            string _strUpdatePatStatusItem = "Update myreports set ReportStatus='Old',Status = 'This Report is Archived',ArchiImageVisible= ?, MovetoPast ='' where ReportId = ?";
                            ApiConstants._gbconnection.Execute(_strUpdatePatStatusItem, false.ToString(), CynoRex.PCLUtils.ApiConstants.ReportId);
                        }
                        catch (Exception ex)
                        {
                            var eh = ex.Message.ToString();
                        }
                        // The toast is raised after Close. It goes through the error reporter, not
                        // the screen, so it still shows after the screen closes.
                        Close(this);
                        ToastMessage("Report Cancelled successfully...");
                    }
                    else
                    {
                        _MovedToPast = false;
                        ToastMessage("Report Cancelling Failed, Please Try Again...");
                    }
                }
                else
                {
                    _MovedToPast = false;
                    ToastMessage("Report Cancelling Failed, Please Try Again...");
                }
            }
            catch (Exception ex)
            {
                // An exception from the API call gives false without a toast. A null reply, by
                // contrast, shows the retry message.
                _MovedToPast = false;
                var eh = ex.Message.ToString();
            }
            return _MovedToPast;
        }
        #endregion

        #region ToastMesage
        /// <summary>
        /// Uses the same IErrorReporter path as ReportError. Success and failure messages are shown
        /// the same way.
        /// </summary>
        public void ToastMessage(string error)
        {
            Mvx.Resolve<IErrorReporter>().ReportError(error);
        }
        #endregion
        #region Delegate Command Declaration
        private MvxCommand _goBackToHome, _goBackToBackCommand, _goBackCommand, _GotoInvestigation;
        #endregion

        /// <summary>
        /// Does the same as BackToCommand: clears the shared in-view photo and caption lists and
        /// closes, keeping ReportId and the search flag.
        /// </summary>
        public void BackToMyDoctorsCommand()
        {
            if (CynoRex.PCLUtils.ApiConstants.SearchFromMyReports == "Yes")
            {
                Global_MyReportsPhotoPathList_InView.Clear();
                Global_MyReportsCaptionList_InView.Clear();
                Global_MyReportsPhotoPathListV1.Clear();
                Global_MyReportsCaptionList_InView.Clear();
                Close(this);
            }
            else
            {
                Global_MyReportsPhotoPathList_InView.Clear();
                Global_MyReportsCaptionList_InView.Clear();

                Global_MyReportsPhotoPathListV1.Clear();
                Global_MyReportsCaptionList_InView.Clear();


                Close(this);
            }
        }

        /// <summary>
        /// Holds decoded image bytes. MyReportPhoto writes the field directly, so no change
        /// notification is raised for that write.
        /// </summary>
        byte[] _bytes;
        public byte[] Bytes
        {

            get { return _bytes; }

            set
            {

                _bytes = value;

                RaisePropertyChanged(() => Bytes);

            }
        }


        /// <summary>
        /// Decodes the first photo's Base64 thumbnail into _bytes. An empty photo list leaves
        /// _bytes unchanged. Text that is not valid Base64 makes Convert.FromBase64String throw a
        /// FormatException.
        /// </summary>
        public void MyReportPhoto()
        {
            if (MyReportPhotosList.Count > 0)
            {
                _bytes = Convert.FromBase64String(MyReportPhotosList[0].ReportImagethumbnail.ToString());
            }
        }
        #region ReportProfileViewOnline
        /// <summary>
        /// Fills the display fields from the first online search result. It writes the backing
        /// fields directly and raises no change notifications, so only what reads the properties
        /// afterwards sees the values. An empty result list leaves everything unset.
        /// </summary>
        public async void ReportProfileViewOnline()
        {
            if (myreportsProfileOnline.Count > 0)
            {
                // A null or empty TestName leaves _TestName as it was. For example, TestName
                // "Others" with UserDefinedReportName "Thyroid panel" shows "Thyroid panel", while
                // any other test name is shown as is.
                if (myreportsProfileOnline[0].TestName != null && myreportsProfileOnline[0].TestName != "")
                {
                    if (myreportsProfileOnline[0].TestName == "Others")
                    {
                        _TestName = myreportsProfileOnline[0].UserDefinedReportName;
                    }
                    else
                    {
                        _TestName = myreportsProfileOnline[0].TestName;
                    }
                }
                // Both branches show the user-defined centre name, whatever the master name is.
                // Only an empty user-defined name gives an empty string.
                if (myreportsProfileOnline[0].DiagnosticUserDefinedName != "")
                {
                    if (myreportsProfileOnline[0].DiagnosticMasterCentreName == "Others")
                    {
                        _DiagnosticCenterName = myreportsProfileOnline[0].DiagnosticUserDefinedName;
                    }
                    else
                    {
                        _DiagnosticCenterName = myreportsProfileOnline[0].DiagnosticUserDefinedName;
                    }
                }
                else
                {
                    _DiagnosticCenterName = "";
                }

                // These four fields are copied without checks, so null values pass through to the
                // view.
                _ReportTypeName = myreportsProfileOnline[0].ReportTypeName;
                _DateOfReport = myreportsProfileOnline[0].DateOfReport;
                _DoctorName = myreportsProfileOnline[0].DoctorFullName;
                _Status = myreportsProfileOnline[0].ReportStatus;
                // Puts the online photo list back into ApiConstants.MyReportPhotosOnlineList,
                // where other screens read it.
                CynoRex.PCLUtils.ApiConstants.MyReportPhotosOnlineList = MyReportPhotosOnline;
            }
        }
        #endregion

        /// <summary>
        /// Fills the display fields from the first local row and then raises a notification for
        /// each of them. An empty list changes nothing and raises nothing.
        /// </summary>
        public void ReportProfileView(List<myreports> myreportsList)
        {
            if (myreportsList.Count > 0)
            {
                // Takes the raw TestName first, so a null or empty name is still shown as is. The
                // check below then swaps in the user-defined name when the test is "Others".
                _TestName = myreportsList[0].TestName;
                if (myreportsList[0].TestName != null && myreportsList[0].TestName != "")
                {
                    if (myreportsList[0].TestName == "Others")
                    {
                        _TestName = myreportsList[0].UserDefinedReportName;
                    }
                    else
                    {
                        _TestName = myreportsList[0].TestName;
                    }
                }

                _ReportTypeName = myreportsList[0].ReportTypeName;
                _DateOfReport = myreportsList[0].DateOfReport;
                _DoctorName = myreportsList[0].DoctorFullName;
                _Status = myreportsList[0].Status;

                // When the user-defined centre name is empty, _DiagnosticCenterName keeps its
                // earlier value and the shared DiagnosticCenterNamePV is set to "No Name" instead.
                if (myreportsList[0].DiagnosticUserDefinedName != "")
                {
                    if (myreportsList[0].DiagnosticMasterCentreName == "Others")
                    {
                        _DiagnosticCenterName = myreportsList[0].DiagnosticUserDefinedName;
                    }
                    else
                    {
                        _DiagnosticCenterName = myreportsList[0].DiagnosticUserDefinedName;
                    }
                }
                else
                {
                    ApiConstants.DiagnosticCenterNamePV = "No Name";
                }

                //Call Notify Property Changed
                RaisePropertyChanged(() => TestName);
                RaisePropertyChanged(() => DiagnosticCenterName);
                RaisePropertyChanged(() => ReportTypeName);
                RaisePropertyChanged(() => DateOfReport);
                RaisePropertyChanged(() => DoctorName);
                RaisePropertyChanged(() => Status);
            }
        }





        /// <summary>
        /// Lets the view raise the static FabClickDone event through this view model.
        /// </summary>
        public  void CallFromView()
        {
            OnFabClickDone();
        }
        protected virtual void OnFabClickDone()
        {
            if (FabClickDone != null)
                FabClickDone(this, EventArgs.Empty);
        }



        /// <summary>
        /// The null check skips raising when no handler is attached.
        /// </summary>
        protected virtual void ClickDone()
        {
            if (ClickDoneevent != null)
                ClickDoneevent(this, EventArgs.Empty);
        }

        public void ClosingforView()
        {
            ClickDone();
        }
        #region Forward Report
        MvxCommand _goForwardReport;

        /// <summary>
        /// Forward Report
        /// </summary>
        public ICommand GoToForwardReport
        {

            get
            {

                _goForwardReport = _goForwardReport ?? new MvxCommand(ForwardReport);
                return _goForwardReport;

            }
        }

        /// <summary>
        /// Sets up the shared state the new-thread screen reads, so it opens as a forward of this
        /// one report and not as a plain new thread or a prescription forward.
        /// </summary>
        public void ForwardReport()
        {
            // The forward list is cleared first, so it holds exactly the current ReportId and
            // nothing left from an earlier selection.
            Global_SelectedFwdMyReportsList.Clear();
            Global_SelectedFwdMyReportsList.Add(CynoRex.PCLUtils.ApiConstants.ReportId);
            // The report-forward flag is "Yes" and the prescription-forward flag is "No". The
            // thread ids, titles, messages, recipient ids and media lists are reset so nothing
            // from an earlier thread carries over.
            CynoRex.PCLUtils.ApiConstants.Nav_FwdMyReportsProfileList = "Yes";
            CynoRex.PCLUtils.ApiConstants.RN_ThreadID = 0;
            CynoRex.PCLUtils.ApiConstants.Nav_FwdMyPrescriptionProfileList = "No";
            CynoRex.PCLUtils.ApiConstants.RNTitle = "";
            CynoRex.PCLUtils.ApiConstants.RN_NewThread_Title = "";
            CynoRex.PCLUtils.ApiConstants.RN_NewThread_Message = "";
            CynoRex.PCLUtils.ApiConstants.Global_AudioPathList.Clear();
            CynoRex.PCLUtils.ApiConstants.RNDoctorID = 0;
            CynoRex.PCLUtils.ApiConstants.ThreadID = 0;
            CynoRex.PCLUtils.ApiConstants.RNRoleID = 0;
            CynoRex.PCLUtils.ApiConstants.RNTitle = "";
            Global_VideoPathList.Clear();
            Global_PhotoPathList.Clear();
            CynoRex.PCLUtils.ApiConstants.Global_SelectedFwdUPrescriptionList.Clear();
            // Navigation happens only after every global above is set, because the new screen
            // reads them when it starts.
            ShowViewModel<CynoRex.ViewModels.SeekOpinion.RNNewThreadViewModel>();
        }

        #endregion
    }
}
