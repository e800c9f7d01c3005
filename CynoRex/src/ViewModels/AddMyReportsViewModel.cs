/*
 * Collects a new medical report from shared static fields in ApiConstants, posts it to the web
 * API, then pulls the user's report changes back into the local database. Selection popups and the
 * form fill the ApiConstants fields. SaveMyReports reads them into a JSON body, and on success
 * clears them and calls GetMyReportsList. GetMyReportsList stores new reports and photos, applies
 * server updates and deletes through UpdateReportsList and DeleteReportsList, and closes the view.
 * The two back commands and a successful save clear the same shared fields, so a later report
 * starts empty. The login row loaded in the constructor supplies the user id for each request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Collections;

using MvvmCross.Core.ViewModels;
using MvvmCross.Platform.IoC;
using MvvmCross.Platform;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Plugin.Connectivity;

using CynoRex.Core;
using CynoRex.ViewModels.Base;

using CynoRex.Services.DataBase.DBServices;
using CynoRex.PCLUtils;
using CynoRex.Models;
using CynoRex.Models.WebApiModelAsync;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.ViewModels;
using CynoRex.Services.WebApi.WebApiServices;
using CynoRex.Services.WebApi.WebApiInterfaces;
using System.Windows.Input;
using CynoRex.Services.DataBase.Tables;
using MvvmCross.Plugins.Messenger;

namespace CynoRex.ViewModels
{
    public class AddMyReportsViewModel : MvxViewModel
    {

        #region Event Handler
        public delegate void FabClickDoneEvent(object sender, EventArgs args);
        /// <summary>
        /// Static, so a handler attached once hears this event from any instance of the view model;
        /// CallFromView is the way the view raises it.
        /// </summary>
        public static event FabClickDoneEvent FabClickDone;
        protected virtual void OnFabClickDone()
        {
            FabClickDone?.Invoke(this, EventArgs.Empty);
        }

        public void CallFromView()
        {
            this.OnFabClickDone();
        }

        public delegate void CloseEvent(object sender, EventArgs args);
        /// <summary>
        /// Also static; GoToHome raises it after closing and CallingforView raises it directly,
        /// while BackToReports closes without raising it.
        /// </summary>
        public static event CloseEvent ClickDoneevent;
        protected virtual void ClickDone()
        {
            ClickDoneevent?.Invoke(this, EventArgs.Empty);
        }
        public void CallingforView()
        {
            this.ClickDone();
        }

        #endregion

        #region GoBackHeader
        private MvxCommand _goBackToHome;

        /// <summary>
        /// The command is created on first read and cached, so every binding gets the same
        /// instance.
        /// </summary>
        public System.Windows.Input.ICommand GoBackToHomeCommand
        {
            get
            {
                _goBackToHome = _goBackToHome ?? new MvxCommand(GoToHome);
                return _goBackToHome;
            }
        }

        /// <summary>
        /// Resets every draft field that SaveMyReports reads, then closes this view model and
        /// raises ClickDoneevent. Because the reset comes first, any handler of the event already
        /// sees a cleared draft.
        /// </summary>
        public void GoToHome()
        {

            ApiConstants.MyReportOtherCode = false;
            ApiConstants.MyDiagnosticCenterOtherCode = false;
            ApiConstants.MyReportsDoctorID = 0;
            ApiConstants.MyReportsDoctorDate = "";
            ApiConstants.MyReportsDoctorName = "";
            ApiConstants.EditDoctorIdforPres = 0;
            ApiConstants.MyReportsBindingDate = "";
            ApiConstants.MyReportTypeUDName = "";
            ApiConstants.DiagnosticCenterId = 0;
            ApiConstants.DiagnosticCenterUDName = "";
            ApiConstants.MyReportTypeId = 0;
            // The shared lists are emptied in place with Clear rather than replaced, so other code
            // holding references to them sees them emptied too.
            ApiConstants.Global_MyReportsCaptionList_InView.Clear();
            ApiConstants.Global_MyReportsPhotoPathList.Clear();
            ApiConstants.Global_MyReportsPhotoTablePathList.Clear();
            ApiConstants.ApiJArrPhotoPostedList.Clear();
            ApiConstants.ApiJArrUserDoctorList.Clear();
            ApiConstants.ISLatest = "";
            ApiConstants.FromEdit = "";
            ApiConstants.DoctorCheckedFromUploadPrescriptionOtherDoctors = "";
            ApiConstants.DoctorCheckedFromMyMedicineOtherDoctors = "";   
            ApiConstants.FromDoctorSearch = "";
          
            this.Close(this);
            CallingforView();

        }

        private MvxCommand _goBackToBackCommand;

        public System.Windows.Input.ICommand GoBackToBackCommand
        {
            get
            {
                _goBackToBackCommand = _goBackToBackCommand ?? new MvxCommand(BackToReports);
                return _goBackToBackCommand;
            }
        }

        /// <summary>
        /// Does the same reset as GoToHome but only closes; no event is raised, so ClickDoneevent
        /// listeners are not told.
        /// </summary>
        public void BackToReports()
        {

            ApiConstants.MyReportOtherCode = false;
            ApiConstants.MyDiagnosticCenterOtherCode = false;
            ApiConstants.MyReportsDoctorID = 0;
            ApiConstants.MyReportsDoctorDate = "";
            ApiConstants.MyReportsDoctorName = "";
            ApiConstants.MyReportsBindingDate = "";
            ApiConstants.EditDoctorIdforPres = 0;
            ApiConstants.MyReportTypeUDName = "";
            ApiConstants.DiagnosticCenterId = 0;
            ApiConstants.DiagnosticCenterUDName = "";
            ApiConstants.MyReportTypeId = 0;
            ApiConstants.Global_MyReportsCaptionList_InView.Clear();
            ApiConstants.Global_MyReportsPhotoPathList.Clear();
            ApiConstants.Global_MyReportsPhotoTablePathList.Clear();
            ApiConstants.ApiJArrPhotoPostedList.Clear();
            ApiConstants.ApiJArrUserDoctorList.Clear();
            ApiConstants.ISLatest = "";
            ApiConstants.FromEdit = "";
            ApiConstants.DoctorCheckedFromUploadPrescriptionOtherDoctors = "";
            ApiConstants.DoctorCheckedFromMyMedicineOtherDoctors = "";
            ApiConstants.FromDoctorSearch = "";
            this.Close(this);

        }

        #endregion

        #region CommandHandler
        private MvxCommand _gotoSelectReportType;
        public ICommand GotoSelectReportType
        {
            get
            {
                _gotoSelectReportType = _gotoSelectReportType ?? new MvxCommand(selectReporttype);
                return _gotoSelectReportType;
            }
        }

        /// <summary>
        /// The two select commands differ only in the ReportTypeTxtV value set before opening the
        /// same popup: true here, false for the diagnostic-center command. Both set FromEdit to
        /// "No".
        /// </summary>
        public void selectReporttype()
        {
            ApiConstants.ReportTypeTxtV = true;
            ApiConstants.FromEdit = "No";
            ShowViewModel<Popup_Select_ReportNameViewModel>();
        }

        private MvxCommand _gotoSelectDiagnosticname;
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
            ApiConstants.ReportTypeTxtV = false;
            ApiConstants.FromEdit = "No";
            ShowViewModel<Popup_Select_ReportNameViewModel>();
        }
        #endregion

        #region Databinding Variables
        private string _ReportName;
        public string ReportName
        {
            set
            {
                _ReportName = value;
                RaisePropertyChanged(() => ReportName);
            }
            get
            {

                return _ReportName;
            }
        }
        #endregion

        #region Page Life Cycle Method
        /// <summary>
        /// Filled by the constructor. Later code reads element 0 as the user, so at least one
        /// stored login row is required; with an empty list those reads throw.
        /// </summary>
        private List<userlogindetails> LoginDetailsFromDB = new List<userlogindetails>();
        /// <summary>
        /// Holds the last fetch result; GetMyReportsList replaces it with an empty instance before
        /// each call, so a failed fetch leaves it empty.
        /// </summary>
        private MyReportsAsync MyReportsListFromAPI = new MyReportsAsync();

        private readonly IUserInfoDBServices _userInfoDBservices;
        private readonly IUserDoctorDBServices _userDoctorDetailsDBServices;
        private readonly IJalriVikDBServices _jalriVikdbservices;
        private readonly IDoctorInfoApiServices _DoctorInfoAPIservices;
        private readonly ILastRefreshDBServices _lastrefreshDBServices;

        public AddMyReportsViewModel(IUserInfoDBServices userInfoDBservices, ILastRefreshDBServices lastrefreshDBServices, IJalriVikDBServices jalriVikdbservices, IDoctorInfoApiServices DoctorInfoAPIservices, IUserDoctorDBServices UserDoctorDetailsDBServices)

        {
            this._userInfoDBservices = userInfoDBservices;
            this._lastrefreshDBServices = lastrefreshDBServices;
            this._DoctorInfoAPIservices = DoctorInfoAPIservices;
            this._userDoctorDetailsDBServices = UserDoctorDetailsDBServices;
            this._jalriVikdbservices = jalriVikdbservices;
            // Login details are read synchronously here, so the user id is in place before any
            // command runs.
            GetLoginDetails();
        }

        public void GetLoginDetails()
        {
            LoginDetailsFromDB = _userInfoDBservices.GetUserLoginDetailsfromDB();
        }
        #endregion

        #region Save My Reports
        /// <summary>
        /// Returns true only when the post succeeds and GetMyReportsList then stores fetched data;
        /// a successful post whose refresh finds no changes to store still returns false.
        /// Connectivity is checked by blocking on CheckInternet twice: once before building the
        /// body and again before posting.
        /// </summary>
        public async Task<bool> SaveMyReports()
        {
            bool IsSaved = false;
            if (Utils.CheckInternet().Result)
            {
                string url = ApiConstants.SaveMyReports;

                JObject PostSaveMyReportsAPI = new JObject();

                // Every value comes from ApiConstants fields, except the user id, which comes from
                // the stored login row. DiagnosticCenterName is always sent empty, and the typed
                // name goes in DiagnosticUserDefinedName.
                PostSaveMyReportsAPI.Add("ReportId", 0);
                PostSaveMyReportsAPI.Add("UserId", (LoginDetailsFromDB[0].userid));
                PostSaveMyReportsAPI.Add("TestId", ApiConstants.MyReportTypeId);
                PostSaveMyReportsAPI.Add("DoctorId", ApiConstants.MyReportsDoctorID);
                PostSaveMyReportsAPI.Add("UserDefinedReportName", ApiConstants.MyReportTypeUDName);
                PostSaveMyReportsAPI.Add("TestOtherCode", ApiConstants.MyReportOtherCode);
                PostSaveMyReportsAPI.Add("DateOfReport", ApiConstants.MyReportsDoctorDate);
                PostSaveMyReportsAPI.Add("DiagnosticCenterId", ApiConstants.DiagnosticCenterId);
                PostSaveMyReportsAPI.Add("DiagnosticOtherCode", ApiConstants.MyDiagnosticCenterOtherCode);
                PostSaveMyReportsAPI.Add("DiagnosticCenterName", "");
                PostSaveMyReportsAPI.Add("DiagnosticUserDefinedName", ApiConstants.DiagnosticCenterUDName);
                PostSaveMyReportsAPI.Add("CreatedBy", (LoginDetailsFromDB[0].userid));
                PostSaveMyReportsAPI.Add("UpdatedBy", (LoginDetailsFromDB[0].userid));
                PostSaveMyReportsAPI.Add("ObjMyReportPhotosList", ApiConstants.ApiJArrPhotoPostedList);
                PostSaveMyReportsAPI.Add("ObjUserDoctorList", ApiConstants.ApiJArrUserDoctorList);

                SuccessResult Result = new SuccessResult();
                /// Post all thedetails to api using JSON

                if (Utils.CheckInternet().Result)
                {
                    try
                    {
                        // An exception here is caught and discarded, which leaves Result as the
                        // freshly created SuccessResult, so the IsSuccessful check below decides
                        // what follows.
                        Result = await DoctorInfoApiServices.SaveNew(PostSaveMyReportsAPI, url);
                    }
                    catch (Exception ex) { IsSaved = false; ex.Message.ToString(); }
                    if (Result.IsSuccessful)
                    {


                        // The draft is cleared only after a confirmed save, so a failed post keeps
                        // the user's entries for another try; the list refresh then sets the
                        // return value.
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
                        ApiConstants.Global_MyReportsPhotoPathList.Clear();
                        ApiConstants.Global_MyReportsPhotoTablePathList.Clear();
                        ApiConstants.ApiJArrPhotoPostedList.Clear();
                        ApiConstants.ApiJArrUserDoctorList.Clear();
                        ApiConstants.EditDoctorIdforPres = 0;
                        ApiConstants.FromEdit = "";
                        ApiConstants.DoctorCheckedFromUploadPrescriptionOtherDoctors = "";
                        ApiConstants.DoctorCheckedFromMyMedicineOtherDoctors = "";
                        ApiConstants.ISLatest = "";
                        ApiConstants.FromDoctorSearch = "";
                        IsSaved = await GetMyReportsList();                 

                    }
                    else
                    {
                        IsSaved = false;
                       ReportError(Result.ErrorMessage.ToString());
                    }
                }
                else
                {
                    IsSaved = false;
                    ReportError("Please Check Internet...");
                }

            }
            else
            {
                IsSaved = false;
                ReportError("Please Check Internet...");
            }
            return IsSaved;

        }
        #endregion

        /// <summary>
        /// Asks the API for report changes since the stored refresh time and applies them locally:
        /// new reports and photos are inserted, updated reports are marked Old, deleted ones are
        /// removed, and the view closes. Returns the InsertMyReportsAsync result. It is false when
        /// offline, when no list in the response has entries, in search mode, or on any exception,
        /// which is caught and discarded.
        /// </summary>
        public async Task<bool> GetMyReportsList()
        {
            bool insertresult = false;
            try
            {
               
                JObject myReportsListAPI = new JObject();
                myReportsListAPI.Add("UserID", LoginDetailsFromDB[0].userid);
                myReportsListAPI.Add("languagetype", "English");
                // The refresh time comes from the last-refresh row selected with API id 134; if no
                // such row exists, indexing throws and the outer catch returns false.
                myReportsListAPI.Add("RefreshDateTime", _lastrefreshDBServices.SelectWithApiID(134)[0].lastupdateddate);
               
                string url = ApiConstants.GetMyReports;
                MyReportsListFromAPI = new MyReportsAsync();
                if (Utils.CheckInternet().Result)
                {
                    try
                    {
                        MyReportsListFromAPI = await _DoctorInfoAPIservices.GetUserMyReportsListDetailsFromAPIAsync(myReportsListAPI, url);
                        // Nothing is stored and the view is not closed unless at least one of the
                        // new, update or delete lists has entries.
                        if (MyReportsListFromAPI.ObjMyReportsList.Count > 0 || MyReportsListFromAPI.ObjMyReportDeleteList.Count > 0 || MyReportsListFromAPI.ObjMyReportUpdateList.Count > 0)
                        {
                            lastrefreshapi t = new lastrefreshapi();
                            t.apiname = _lastrefreshDBServices.SelectWithApiID(134)[0].apiname;
                            t.id = _lastrefreshDBServices.SelectWithApiID(134)[0].id;
                           
                            // When either search flag is "Yes", the fetched data is dropped:
                            // nothing is written, the view stays open and false is returned.
                            if (ApiConstants.SearchFromMyReports == "Yes" || ApiConstants.SearchOfflineReport =="Yes")
                            { }
                            else
                            {
                                var folder = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("MyReportsFolder");

                                // Photos are written into the MyReportsFolder thumbnail folder
                                // before the report rows are inserted.
                                await _userDoctorDetailsDBServices.InsertMyReportPhotosAsyncfolder(MyReportsListFromAPI, folder);
                                insertresult = await _userDoctorDetailsDBServices.InsertMyReportsAsync(MyReportsListFromAPI);
                                // The count check also guards the ObjMyReportsList[0] read below,
                                // which supplies the new timestamp.
                                if (insertresult && MyReportsListFromAPI.ObjMyReportsList.Count > 0 && ApiConstants.SearchFromMyReports != "Yes" && ApiConstants.SearchOfflineReport != "Yes")
                                {
                                    // The refresh time advances only when new reports arrive and
                                    // are stored; updates or deletes alone keep the old timestamp,
                                    // so they may be fetched again next time.
                                    t.lastupdateddate = MyReportsListFromAPI.ObjMyReportsList[0].RefreshDateTime;
                                    _lastrefreshDBServices.UpdateLastRefresh(t);

                                }

                                // Updates and deletes run after the insert, each in its own try,
                                // so a failure in one still lets the other run and the view close.
                                try
                                {
                                    if (MyReportsListFromAPI.ObjMyReportUpdateList.Count > 0)
                                    {
                                        UpdateReportsList(MyReportsListFromAPI.ObjMyReportUpdateList);
                                    }
                                }
                                catch (Exception e1) { e1.Message.ToString(); }
                                try
                                {
                                    if (MyReportsListFromAPI.ObjMyReportDeleteList.Count > 0)
                                    {
                                        DeleteReportsList(MyReportsListFromAPI.ObjMyReportDeleteList);
                                    }
                                }
                                catch (Exception e2) { e2.Message.ToString(); }
                                Close(this);
                            }
                        }
                    }
                    catch (Exception e3)
                    {
                        e3.Message.ToString();
                    }
                }
                else
                {
                    ReportError("Please connect to Internet");
                }
            }
            catch (Exception ec)
            {
                ec.Message.ToString();
            }
            return insertresult;
        }

        /// <summary>
        /// Marks each listed report Old, clears MovetoPast and stores IsUpdated as text. If any row
        /// throws, the whole list is run again without the IsUpdated column, so rows already
        /// written are updated twice. Returns true only when one full pass, either the first or the
        /// fallback, completes over a non-empty list; an empty list returns false. Example: with
        /// three reports, if the second throws, the fallback runs over all three.
        /// </summary>
        public bool UpdateReportsList(IList<ObjMyReportUpdateList> myreports)
        {
            bool result = false;

            try
            {
                for (int i = 0; i < myreports.Count; i++)
                {
                    var temp = "Update myreports set ReportStatus='Old', MovetoPast ='', IsUpdated = ? where ReportId = ?";
                    ApiConstants._gbconnection.Execute(temp, myreports[i].IsUpdated.ToString(), myreports[i].ReportId);
                    result = true;
                }

            }
            catch (Exception ex)
            {
                ex.Message.ToString();
                result = false;
                try
                {
                    for (int i = 0; i < myreports.Count; i++)
                    {
                        var temp = "Update myreports set ReportStatus='Old', MovetoPast ='' where ReportId = ?";
                        ApiConstants._gbconnection.Execute(temp, myreports[i].ReportId);
                        result = true;
                    }
                }
                catch (Exception ex1)
                {
                    ex1.Message.ToString();
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// Removes each report row and then its photo rows by ReportId. Returns true only if every
        /// id succeeds on a non-empty list. On an exception the loop stops at that id and false is
        /// returned.
        /// </summary>
        public bool DeleteReportsList(IList<ObjMyReportDeleteList> myreports)
        {
            bool result = false;

            try
            {
                for (int i = 0; i < myreports.Count; i++)
                {
                    var temp = "Delete from myreports where ReportId = ?";
                    ApiConstants._gbconnection.Execute(temp, myreports[i].ReportId);
                    var temp1 = "Delete from MyReportPhotos where ReportId = ?";
                    ApiConstants._gbconnection.Execute(temp1, myreports[i].ReportId);
                    result = true;
                }

            }
            catch (Exception ex)
            {
                ex.Message.ToString();
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Resolves IErrorReporter from the MvvmCross container on each call, so a reporter must be
        /// registered before any error path runs.
        /// </summary>
        public void ReportError(String error)
        {
            Mvx.Resolve<IErrorReporter>().ReportError(error);

        }

    }
}
