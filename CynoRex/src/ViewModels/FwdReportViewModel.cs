/*
 * Shows one report's summary, read from the local database, and refreshes that report's photos
 * from a web API into local storage. The constructor loads the login details and the summary
 * fields at once. GetReportDetailsView then picks a refresh date, with the per-report row ahead of
 * the general row. It sends that date with the report id, stores the returned photos in a folder
 * and records the new date. It also deletes any photos the reply lists, then reloads the lists the
 * view binds to. State is shared through static ApiConstants members: the current ReportId, the
 * database connection and global selection lists. GoToHome resets that global state before going
 * back to MainViewModel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using CynoRex.PCLUtils;
using MvvmCross.Core.ViewModels;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.WebApi.WebApiInterfaces;
using CynoRex.Services.DataBase.DBServices;
using Newtonsoft.Json.Linq;
using PCLStorage;
using CynoRex.Models.WebApiModelAsync;
using CynoRex.ViewModels.Base;
using MvvmCross.Platform;

namespace CynoRex.ViewModels
{
    /// <summary>
    /// Bindable view model; the string properties and photo lists feed the view, and all changes
    /// are announced through MvvmCross property-change notifications.
    /// </summary>
    public class FwdReportViewModel : MvxViewModel
    {
        /// <summary>
        /// Injected services are stored here, while the database and refresh calls below go through
        /// static members of the service classes.
        /// </summary>
        private readonly IDoctorInfoApiServices _DoctorInfoAPIservices;
        private readonly ILastRefreshDBServices _lastrefreshDBServices;
        private readonly IUserDoctorDBServices _userDoctorDetailsDBServices;
        private readonly IUserInfoApiServices _userInfoAPIservices;
        private int Id;
        private string _TestName;
        private string _DiagnosticCenterName;
        private string _ReportTypeName;
        private string _DateOfReport;
        private string _DoctorName;
        /// <summary>
        /// Rows for the report whose id is in ApiConstants.ReportId; only the first row is read for
        /// the summary fields.
        /// </summary>
        public List<myreports> myreportsList = new List<myreports>();
        public List<MyReportPhotos> MyReportPhotosList = new List<MyReportPhotos>();
        /// <summary>
        /// Filled once in the constructor from the stored user login details.
        /// </summary>
        private List<userlogindetails> LoginDetailsFromDB = new List<userlogindetails>();
        private List<MyReportPhotos> _getMyReportsPhotofromDB = new List<MyReportPhotos>();

        private MyReportPhotos _MyReportsPhotoSelect = new MyReportPhotos();

        /// <summary>
        /// The services are assigned first, then login details and report summary load
        /// synchronously, so the bound properties already hold values when the view first reads
        /// them.
        /// </summary>
        public FwdReportViewModel(IUserInfoApiServices userInfoAPIservices,IDoctorInfoApiServices DoctorInfoAPIservices,IUserDoctorDBServices userDoctorDetailsDBServices, ILastRefreshDBServices lastrefreshDBServices)
        {
            _userInfoAPIservices = userInfoAPIservices;
            _DoctorInfoAPIservices = DoctorInfoAPIservices;
            _lastrefreshDBServices= lastrefreshDBServices;
           _userDoctorDetailsDBServices = userDoctorDetailsDBServices;
            GetLoginDetails();
            GetdataFromDb();
        }

        /// <summary>
        /// Copies the summary from the first matching row, replacing the "Others" placeholder with
        /// the user-typed name. For example, TestName "Others" with UserDefinedReportName "Lipid
        /// panel" shows "Lipid panel". If no row matches, the fields keep their earlier values,
        /// which are null right after construction.
        /// </summary>
        public void GetdataFromDb()
        {
            myreportsList = UserDoctorDBServices.getmyreportslistfromDBwithDId(ApiConstants.ReportId);

            if (myreportsList.Count > 0)
            {
                if (myreportsList[0].TestName == "Others")
                {
                    _TestName = myreportsList[0].UserDefinedReportName;
                }
                else
                {
                    _TestName = myreportsList[0].TestName;
                }

                if (myreportsList[0].DiagnosticMasterCentreName == "Others")
                {
                    _DiagnosticCenterName = myreportsList[0].DiagnosticUserDefinedName;
                }
                else
                {
                    _DiagnosticCenterName = myreportsList[0].DiagnosticMasterCentreName;
                }
                _ReportTypeName = myreportsList[0].ReportTypeName;
                _DateOfReport = myreportsList[0].DateOfReport;
                _DoctorName = myreportsList[0].DoctorFullName;
                
            }
            // The backing fields were written directly, bypassing the setters, so each property is
            // announced here; this runs even when nothing was found.
            RaisePropertyChanged(() => TestName);
            RaisePropertyChanged(() => DiagnosticCenterName);
            RaisePropertyChanged(() => DateOfReport);
            RaisePropertyChanged(() => DoctorName);
            RaisePropertyChanged(() => ReportTypeName);
        }


        /// <summary>
        /// Returns true only when the reply carried photos or deletions and the photos were stored.
        /// It returns false when offline, on any exception, or when the reply holds nothing.
        /// </summary>
        public async Task<bool> GetReportDetailsView(int ReportId)
        {
            bool success = false;
            // Waits on the connectivity check synchronously; without a connection a message is
            // reported and nothing is requested.
            if (Utils.CheckInternet().Result)
            {
                try
                {
                    string uri = "";
                    uri = ApiConstants.GetPatientReportPhotos;
                    // The same key, 194, is used for the general refresh row and for the row kept
                    // for this report.
                    List<lastrefreshapi> lastupdatedlist = LastRefreshDBServices.SelectLastRef(194);
                    List<reportlastrefreshapi> repLastRefreshlist = LastRefreshDBServices.SelectRepLastRef(194, ReportId);
                    string updateddate = "";
                    // The per-report date wins over the general one. If only the general row
                    // exists its date is sent, and if neither exists an empty date is sent.
                    if (repLastRefreshlist.Count > 0 && repLastRefreshlist != null)
                    {
                        updateddate = repLastRefreshlist[0].lastupdateddate;
                    }
                    else if (lastupdatedlist.Count > 0 && lastupdatedlist != null)
                    {
                        updateddate = lastupdatedlist[0].lastupdateddate;
                    }
                    
                    // Request body with the report id, the language and the last refresh date, so
                    // the reply can be limited to changes since that date.
                    var jreq = new JObject();
                    jreq.Add("ReportID",ReportId);
                    jreq.Add("LanguageType", "English");
                    jreq.Add("RefreshDateTime", updateddate);
                    var response = new MyReportsAsync();
                     response = await Services.WebApi.WebApiServices.DoctorInfoApiServices.GetReportsListFromAPIAsyncStatic(jreq,uri);
                    // Stored state and the bound lists change only when the reply has photos to
                    // add or photos to delete.
                    if ((response.ObjPatientReportPhotosList.Count > 0 && response.ObjPatientReportPhotosList != null) || (response.objReportPhotoDeleteList.Count > 0 && response.objReportPhotoDeleteList != null))
                    {
                        reportlastrefreshapi rep = new reportlastrefreshapi();
                        // The per-report refresh row takes its apiname and id from the general
                        // refresh row when one exists, and adds this ReportId as a key.
                        if (lastupdatedlist != null && lastupdatedlist.Count > 0)
                        {
                            rep.apiname = lastupdatedlist[0].apiname;
                            rep.id = lastupdatedlist[0].id;
                        }
                        rep.reportid = ReportId;

                        // Photo bytes are written under "MyReportsFolder", which is handed to the
                        // insert call.
                        IFolder rootFolder = await
                                    PCLHsFileSystem.CreateThumbnailBytesImagesFolder(
                                        "MyReportsFolder");


                         success = await UserDoctorDBServices.InsertReportPhoAsyncfolder(response, rootFolder);
                        // The stored date comes from the first returned photo, once the photos
                        // are stored. A reply with only deletions leaves the stored date as it
                        // was, so the next call sends the same date again.
                        if (success && response.ObjPatientReportPhotosList.Count > 0 && response.ObjPatientReportPhotosList != null)
                        {
                            rep.lastupdateddate = response.ObjPatientReportPhotosList[0].RefreshDateTime;
                            LastRefreshDBServices.UpdateRepLastRefresh(rep);
                        }
                        // A failure while deleting is swallowed here, so the lists below are still
                        // reloaded.
                        try
                        {
                            if (response.objReportPhotoDeleteList.Count > 0)
                            {
                                DeleteRepPhotosList(response.objReportPhotoDeleteList);
                            }
                        }
                        catch(Exception error)
                        {
                            error.Message.ToString();
                        }
                        // The reload uses ApiConstants.ReportId, not the ReportId argument, and
                        // only MyReportPhotosList is announced to the view.
                        myreportsList = UserDoctorDBServices.getmyreportslistfromDBwithDId(ApiConstants.ReportId);
                        MyReportPhotosList =await UserDoctorDBServices.getASyncMyReportPhotoswithDId(ApiConstants.ReportId);
                        RaisePropertyChanged(() => this.MyReportPhotosList);
                    }
                }
                catch (Exception error)
                {
                    // Any failure in the request, storage or reload ends in false; nothing is
                    // rethrown to the caller.
                    success = false;
                    error.Message.ToString();
                }
            }
            else
            {
                success = false;
                ToastMessage("Please Check Internet...");
            }
            return success;

        }

        /// <summary>
        /// Runs one parameterised delete on the shared ApiConstants connection for each entry,
        /// matching on ReportPhotoId. An exception stops the loop, so the entries after the failing
        /// one stay in the table.
        /// </summary>
        public bool DeleteRepPhotosList(IList<ObjReportPhotoDeleteList> myreports)
        {
            bool success = false;
            try
            {
                for (int i = 0; i < myreports.Count; i++)
                {
                    string deletestr = "Delete from MyReportPhotos where ReportPhotoId = ?";
                    ApiConstants._gbconnection.Execute(deletestr, myreports[i].ReportPhotoId);
                }
            }
            catch (Exception error)
            {
                error.Message.ToString();
                success = false;
            }
            return success;
        }

        /// <summary>
        /// Resolves IErrorReporter from the MvvmCross container on each call and passes the text to
        /// it.
        /// </summary>
        public  void ToastMessage(string error)
        {
                        Mvx.Resolve<IErrorReporter>().ReportError(error);
        }

        /// <summary>
        /// Reads the stored login rows through a static call; the result is kept in
        /// LoginDetailsFromDB.
        /// </summary>
        public void GetLoginDetails()
        {
            LoginDetailsFromDB = UserInfoDBServices.GetUserLoginDetailsfromDB_static();
        }

        /// <summary>
        /// Each setter assigns and then notifies, so values set from the view or from code are
        /// shown at once.
        /// </summary>
        public string TestName
        {
            get { return _TestName; }
            set
            {
                _TestName = value;
                RaisePropertyChanged(() => TestName);
            }
        }

        public string DiagnosticCenterName
        {
            get { return _DiagnosticCenterName; }
            set
            {
                _DiagnosticCenterName = value;
                RaisePropertyChanged(() => DiagnosticCenterName);
            }
        }

        public string ReportTypeName
        {
            get { return _ReportTypeName; }
            set
            {
                _ReportTypeName = value;
                RaisePropertyChanged(() => ReportTypeName);
            }
        }

        public string DateOfReport
        {
            get { return _DateOfReport; }
            set
            {
                _DateOfReport = value;
                RaisePropertyChanged(() => DateOfReport);
            }
        }

        public string DoctorName
        {
            get { return _DoctorName; }
            set
            {
                _DoctorName = value;
                RaisePropertyChanged(() => DoctorName);
            }
        }

        /// <summary>
        /// Created on first access of MyReportsPhotoListClickCommand and reused afterwards.
        /// </summary>
        private MvxCommand<MyReportPhotos> _newMyReportsPhotoClickCommand;

        public List<MyReportPhotos> GetMyReportsPhotofromDB
        {
            get { return _getMyReportsPhotofromDB; }
            set
            {
                _getMyReportsPhotofromDB = value;
                RaisePropertyChanged(() => GetMyReportsPhotofromDB);
            }
        }

        public MyReportPhotos MyReportsPhotoSelect
        {
            get { return _MyReportsPhotoSelect; }
            set
            {
                _MyReportsPhotoSelect = value;
                RaisePropertyChanged(() => MyReportsPhotoSelect);
            }
        }

        /// <summary>
        /// Returns the same command instance on every get, bound to MyReportsPhotoListClick, which
        /// receives the tapped photo.
        /// </summary>
        public ICommand MyReportsPhotoListClickCommand
        {
            get
            {
                _newMyReportsPhotoClickCommand =
                    _newMyReportsPhotoClickCommand ??
                    new MvxCommand<MyReportPhotos>(MyReportsPhotoListClick);
                return _newMyReportsPhotoClickCommand;
            }
        }

        private void MyReportsPhotoListClick(MyReportPhotos item)
        {
        }

        /// <summary>
        /// Closes this screen and clears the shared media paths, forward selections and thread
        /// texts, so the next flow starts from empty global state. It then opens MainViewModel.
        /// </summary>
        public void GoToHome()
        {
            Close(this);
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
