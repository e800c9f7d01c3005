/*
 * Backs a screen that shows one forwarded report and keeps that report's photos in step with the
 * server. GetdataFromDb reads the report whose ID is in ApiConstants.PostReportID from the local
 * database and fills the header properties. GetReportDetailsView asks the web API only for photo
 * changes since a stored refresh date, saves new photos and removes deleted ones locally, then
 * reloads the photo list from the database. Shared state lives in static ApiConstants fields,
 * which GoToHome resets before returning to MainViewModel.
 */
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.WebApi.WebApiInterfaces;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using Newtonsoft.Json.Linq;
using PCLStorage;
using Plugin.Connectivity;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using CynoRex.Models.WebApiModelAsync;
using System.Linq;
using CynoRex.Services.DataBase.Tables;
using MvvmCross.Plugins.Messenger;
using CynoRex.ViewModels.Base;

namespace CynoRex.ViewModels
{
    public class FwdReportPostViewModel : MvxViewModel
    {
        /// <summary>
        /// Filled by GetdataFromDb; only its first entry feeds the header properties.
        /// </summary>
        public List<rnfwdreports> myreportsList = new List<rnfwdreports>();
        /// <summary>
        /// Replaced only after a sync that returned photos or deletions, with the rows read back
        /// from the local database for that report.
        /// </summary>
        public List<MyReportPhotos> MyReportPhotosList = new List<MyReportPhotos>();

        IDoctorInfoApiServices _DoctorInfoAPIservices;
        ILastRefreshDBServices _lastrefreshDBServices;
        IUserDoctorDBServices _userDoctorDetailsDBServices;
        IUserInfoApiServices _userInfoAPIservices;
        private List<userlogindetails> LoginDetailsFromDB = new List<userlogindetails>();
        private List<MyReportPhotos> _getMyReportsPhotofromDB = new List<MyReportPhotos>();

        public FwdReportPostViewModel(IUserInfoApiServices userInfoAPIservices, IDoctorInfoApiServices DoctorInfoAPIservices,
            IUserDoctorDBServices userDoctorDetailsDBServices, ILastRefreshDBServices lastrefreshDBServices)
        {
            _userInfoAPIservices = userInfoAPIservices;
            _DoctorInfoAPIservices = DoctorInfoAPIservices;
            _lastrefreshDBServices = lastrefreshDBServices;
            _userDoctorDetailsDBServices = userDoctorDetailsDBServices;
            // Login rows are loaded once, at construction, into LoginDetailsFromDB.
            GetLoginDetails();
        }


        /// <summary>
        /// Returns true only when at least one matching row exists. The backing fields are written
        /// directly and change notifications are raised afterwards for all five properties, so
        /// bound views refresh even when no row is found; in that case the old values stay.
        /// TestName and ReportTypeName both take UserDefinedReportName.
        /// </summary>
        public async Task<bool> GetdataFromDb()
        {
            var response = false;
            // ApiConstants.PostReportID must already hold the report to show, since that is the
            // only key used here.
            myreportsList = CynoRex.Services.DataBase.DBServices.RNPostListDBServices.RNFwdGetReportsbyReportIDFromDB(ApiConstants.PostReportID);
            if (myreportsList.Count > 0)
            {
                response = true;
                this._TestName = myreportsList[0].UserDefinedReportName;
                this._DiagnosticCenterName = myreportsList[0].DiagnosticUserDefinedName;
                this._ReportTypeName = myreportsList[0].UserDefinedReportName;
                this._DateOfReport = myreportsList[0].DateOfReport;
                this._DoctorName = myreportsList[0].DoctorFullName;
            }
            RaisePropertyChanged(() => TestName);
            RaisePropertyChanged(() => DiagnosticCenterName);
            RaisePropertyChanged(() => DateOfReport);
            RaisePropertyChanged(() => DoctorName);
            RaisePropertyChanged(() => ReportTypeName);
            return response;
        }

        /// <summary>
        /// Returns true only when photos or deletions came back and the local insert reported
        /// success. Offline, or on any exception during the fetch or store, it returns false.
        /// </summary>
        public async Task<bool> GetReportDetailsView(int ReportId)
        {
            var response = false;
            string LastRefreshDateTime = ""; string apiurl = ApiConstants.GetPatientReportPhotos;
            //getting above records from lastrefreshapi table
            List<lastrefreshapi> lastrefredetails = CynoRex.Services.DataBase.DBServices.LastRefreshDBServices.SelectLastRef(194);
            // A report-specific refresh row wins over the general one. For example, if both exist,
            // the report row's lastupdateddate is sent; if neither exists, LastRefreshDateTime
            // stays as initialised.
            List<reportlastrefreshapi> reportslastrefreshDetails = CynoRex.Services.DataBase.DBServices.LastRefreshDBServices.SelectRepLastRef(194, ReportId);
            //Checking length for report specific date, if available using report specific date other wise last refresh date
            if (reportslastrefreshDetails.Count > 0 && reportslastrefreshDetails != null)
            {
                LastRefreshDateTime = reportslastrefreshDetails[0].lastupdateddate;
            }
            else if (lastrefredetails.Count > 0 && lastrefredetails != null)
            {
                LastRefreshDateTime = lastrefredetails[0].lastupdateddate;
            }
            // Request body sent to the photos endpoint: the report ID, a fixed language and the
            // chosen refresh date.
            JObject objGetRefreshTimeList = new JObject();
            objGetRefreshTimeList.Add("ReportID", ReportId);
            objGetRefreshTimeList.Add("LanguageType", "English");
            objGetRefreshTimeList.Add("RefreshDateTime", LastRefreshDateTime);

            MyReportsAsync ReportDetails = new MyReportsAsync();
            // Without a connection no request is made; the user is told through ReportError
            // instead.
            if (Utils.CheckInternet().Result)
            {
                try
                {
                    ReportDetails = await CynoRex.Services.WebApi.WebApiServices.DoctorInfoApiServices.GetReportsListFromAPIAsyncStatic(objGetRefreshTimeList, apiurl);
                    // When the API reports neither new photos nor deletions, nothing is stored,
                    // MyReportPhotosList keeps its old contents and the result stays false.
                    if ((ReportDetails.ObjPatientReportPhotosList.Count > 0 && ReportDetails.ObjPatientReportPhotosList != null) || (ReportDetails.objReportPhotoDeleteList.Count > 0 && ReportDetails.objReportPhotoDeleteList != null))
                    {
                        reportlastrefreshapi _lastrefresh = new reportlastrefreshapi();
                        // The apiname and id come from the general last-refresh row when one
                        // exists.
                        if (lastrefredetails != null && lastrefredetails.Count > 0)
                        {
                            _lastrefresh.apiname = lastrefredetails[0].apiname;
                            _lastrefresh.id = lastrefredetails[0].id;
                        }
                        _lastrefresh.reportid = ReportId;
                        // The thumbnail folder is created or opened before inserting, because the
                        // insert call writes image data into it.
                        IFolder MyReportsThumbnailsfolder = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("MyReportsFolder");
                        response = await CynoRex.Services.DataBase.DBServices.UserDoctorDBServices.InsertReportPhoAsyncfolder(ReportDetails, MyReportsThumbnailsfolder);
                        // The per-report refresh date is only advanced when the insert succeeded
                        // and photos were returned, so a failed store is requested again next
                        // time.
                        if (response && ReportDetails.ObjPatientReportPhotosList.Count > 0 && ReportDetails.ObjPatientReportPhotosList != null)
                        {
                            // The first photo's RefreshDateTime becomes the per-report refresh
                            // date once the photos are stored, so the next call for this report
                            // only asks for changes after it.
                            _lastrefresh.lastupdateddate = ReportDetails.ObjPatientReportPhotosList[0].RefreshDateTime;
                            CynoRex.Services.DataBase.DBServices.LastRefreshDBServices.UpdateRepLastRefresh(_lastrefresh);
                        }
                        // Errors while deleting are caught here so the photo list below is still
                        // reloaded.
                        try
                        {
                            if (ReportDetails.objReportPhotoDeleteList.Count > 0)
                            {
                                DeleteRepPhotosList(ReportDetails.objReportPhotoDeleteList);
                            }
                        }
                        catch (Exception _e) { _e.Message.ToString(); }
                        // Reads the list back from the database rather than using the API
                        // response, so it reflects both the inserts and the deletions.
                        MyReportPhotosList = await CynoRex.Services.DataBase.DBServices.UserDoctorDBServices.getASyncMyReportPhotoswithDId(ReportId);
                    }
                }
                catch (Exception e)
                { response = false; e.Message.ToString(); }
            }
            else
            {
                response = false;
                ReportError("Please Check Internet...");
            }
            return response;
        }

        int Id;
        private string _TestName;
        private string _DiagnosticCenterName;
        private string _ReportTypeName;
        private string _DateOfReport;
        private string _DoctorName;
        public string TestName { get { return _TestName; } set { _TestName = value; RaisePropertyChanged(() => TestName); } }

        public string DiagnosticCenterName { get { return _DiagnosticCenterName; } set { _DiagnosticCenterName = value; RaisePropertyChanged(() => DiagnosticCenterName); } }
        public string ReportTypeName { get { return _ReportTypeName; } set { _ReportTypeName = value; RaisePropertyChanged(() => ReportTypeName); } }
        public string DateOfReport { get { return _DateOfReport; } set { _DateOfReport = value; RaisePropertyChanged(() => DateOfReport); } }
        public string DoctorName { get { return _DoctorName; } set { _DoctorName = value; RaisePropertyChanged(() => DoctorName); } }


        /// <summary>
        /// Deletes each listed photo row by ReportPhotoId on the shared ApiConstants._gbconnection,
        /// binding the ID to the ? placeholder. An exception stops the loop, so photos later in the
        /// list stay in the table.
        /// </summary>
        public bool DeleteRepPhotosList(IList<ObjReportPhotoDeleteList> myreports)
        {
            bool result = false;
            try
            {
                for (int i = 0; i < myreports.Count; i++)
                {
                    string deletequery = "Delete from MyReportPhotos where ReportPhotoId = ?";
                    ApiConstants._gbconnection.Execute(deletequery, myreports[i].ReportPhotoId);
                }
            }
            catch (Exception e)
            { e.Message.ToString(); result = false; }
            return result;
        }

       
        /// <summary>
        /// Setting this raises a change notification so bound lists redraw.
        /// </summary>
        public List<MyReportPhotos> GetMyReportsPhotofromDB
        {
            get { return _getMyReportsPhotofromDB; }
            set { _getMyReportsPhotofromDB = value; RaisePropertyChanged(() => GetMyReportsPhotofromDB); }
        }

        /// <summary>
        /// Reads the stored login rows through a static database call; the constructor runs it
        /// once.
        /// </summary>
        public void GetLoginDetails()
        {
            LoginDetailsFromDB = CynoRex.Services.DataBase.DBServices.UserInfoDBServices.GetUserLoginDetailsfromDB_static();
        }

        /// <summary>
        /// Starts as an empty MyReportPhotos rather than null, so bindings read a valid object
        /// before any selection.
        /// </summary>
        private MyReportPhotos _MyReportsPhotoSelect = new MyReportPhotos();
        public MyReportPhotos MyReportsPhotoSelect { get { return _MyReportsPhotoSelect; } set { _MyReportsPhotoSelect = value; RaisePropertyChanged(() => MyReportsPhotoSelect); } }

        private MvxCommand<MyReportPhotos> _newMyReportsPhotoClickCommand;
        public ICommand MyReportsPhotoListClickCommand
        {
            get
            {
                // The command is built on first access and the same instance is returned
                // afterwards.
                _newMyReportsPhotoClickCommand = _newMyReportsPhotoClickCommand ?? new MvxCommand<MyReportPhotos>(MyReportsPhotoListClick);
                return _newMyReportsPhotoClickCommand;
            }
        }

        private async void MyReportsPhotoListClick(MyReportPhotos item)
        {
        }
        public void ReportError(string error)
        {
            // The error reporter is resolved from the Mvx container each time, so one must be
            // registered before this runs.
            Mvx.Resolve<IErrorReporter>().ReportError(error);
        }

        /// <summary>
        /// Leaves the forward flow: it closes this view model, gives the shared path lists and
        /// selected report and prescription ID lists new empty instances, blanks the new-thread
        /// message and title strings, then opens MainViewModel.
        /// </summary>
        public void GoToHome()
        {
            this.Close(this);
            ApiConstants.Global_AudioPathList = new List<string>();
            ApiConstants.Global_VideoPathList = new List<string>();
            ApiConstants.Global_PhotoPathList = new List<string>();
            ApiConstants.Global_SelectedFwdMyReportsList = new List<int>();
            ApiConstants.Global_SelectedFwdUPrescriptionList = new List<int>();
            ApiConstants.Global_SelectedFwdMyReportsList.Clear();
            ApiConstants.Global_SelectedFwdUPrescriptionList.Clear();
            ApiConstants.RN_NewThread_Message = "";
            ApiConstants.RN_NewThread_Title = "";
            ApiConstants.NewThread_Message = "";
            ApiConstants.NewThread_Title = "";
            ShowViewModel<MainViewModel>();
        }
    }
}
