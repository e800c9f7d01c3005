/*
 * Edits one stored report record with its doctor, diagnostic center and photo data. It reads the
 * row for ApiConstants.ReportId from the local database, shows its fields, posts the edited values
 * to the web API on save, and then pulls the server's report changes into the local tables. Most
 * state lives in static ApiConstants members, not in the view model, so property setters, the
 * report-name popup and SaveMyReports all exchange values through them. Binding in the constructor
 * must fill ApiConstants before a save, because SaveMyReports reads ids and dates only from there.
 * A successful save, the home command and the back command each clear the shared edit values as
 * the screen closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using System.Windows.Input;
using MvvmCross.Platform;
using CynoRex.PCLUtils;
using CynoRex.Models;
using CynoRex.Services.WebApi.WebApiInterfaces;
using MvvmCross.Plugins.Location;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.Models.WebApiModelAsync;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using CynoRex.ViewModels.Base;

namespace CynoRex.ViewModels
{
    public class EditMyReportsProfileViewModel : MvxViewModel
    {
        public delegate void FabClickDoneEvent(object sender, EventArgs args);
        /// <summary>
        /// Static, so handlers attached here hear every instance of this view model and stay
        /// attached after an instance closes unless they unsubscribe.
        /// </summary>
        public static event FabClickDoneEvent FabClickDone;
        protected virtual void OnFabClickDone()
        {
            FabClickDone?.Invoke(this, EventArgs.Empty);
        }
        /// <summary>
        /// Lets the view raise FabClickDone through the protected virtual raiser; handlers receive
        /// this view model instance as sender.
        /// </summary>
        public void CallFromView()
        {
            OnFabClickDone();
        }


        public delegate void ClickDoneEvent(object sender, EventArgs args);
        /// <summary>
        /// Also static, with the same lifetime as FabClickDone; CallForBackPress is the public way
        /// for the view to raise it.
        /// </summary>
        public static event ClickDoneEvent ClickDone;
        protected virtual void OnClickDone()
        {
            ClickDone?.Invoke(this, EventArgs.Empty);
        }
        public void CallForBackPress()
        {
            OnClickDone();
        }
        private MvxCommand _gotoSelectReportType;
        public ICommand GotoSelectReportType
        {
            get
            {
                // The command is created on the first read and then reused, so repeated binding
                // reads get the same instance.
                _gotoSelectReportType = _gotoSelectReportType ?? new MvxCommand(selectReporttype);
                return _gotoSelectReportType;
            }
        }
        /// <summary>
        /// Both popup commands open the same popup. ReportTypeTxtV set to true here, against false
        /// in selectDiagnosticname, is the only difference between them, and FromEdit "Yes" marks
        /// that the popup was opened from this edit screen.
        /// </summary>
        public void selectReporttype()
        {
            ApiConstants.ReportTypeTxtV = true;
            ApiConstants.FromEdit = "Yes";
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
            ApiConstants.FromEdit = "Yes";
            ShowViewModel<Popup_Select_ReportNameViewModel>();
        }
        private string _ReportName;
        public string ReportName
        {
            get { return _ReportName; }
            // Each of the four text setters mirrors its value into an ApiConstants member, because
            // SaveMyReports builds its request from ApiConstants and never from these properties.
            set { _ReportName = value; RaisePropertyChanged(() => ReportName); ApiConstants.MyReportTypeUDName = _ReportName; }
        }
        private string _DateOfReport;
        public string DateOfReport
        {
            get { return _DateOfReport; }
            // Setting DateOfReport updates only the display copy MyReportsBindingDate. The date
            // SaveMyReports sends is MyReportsDoctorDateEdt, which only
            // MyReportProfileDetailsBinding and the reset paths write.
            set { _DateOfReport = value; RaisePropertyChanged(() => DateOfReport); ApiConstants.MyReportsBindingDate = _DateOfReport; }
        }
        private string _DoctorName;
        public string DoctorName
        {
            get { return _DoctorName; }
            // The name is mirrored, but the request sends MyReportsDoctorIDEdt, so changing the
            // doctor name alone does not change the doctor that is posted.
            set { _DoctorName = value; RaisePropertyChanged(() => DoctorName); ApiConstants.MyReportsDoctorNameEdt = _DoctorName; }
        }
        private string _DiagnosticName;
        public string DiagnosticName
        {
            get { return _DiagnosticName; }
            set { _DiagnosticName = value; RaisePropertyChanged(() => DiagnosticName); ApiConstants.DiagnosticCenterUDName = _DiagnosticName; }
        }
        /// <summary>
        /// Builds the save request from ApiConstants and the first stored login row, posts it, and
        /// on success clears the shared edit state, refreshes the local report tables and closes.
        /// The value returned comes from the follow-up GetMyReportsList call, not from the post
        /// itself: a save that succeeds but whose refresh brings back no changes returns false.
        /// </summary>
        public async Task<bool> SaveMyReports()
        {
            bool IsPosted = false;
            var strAPi = ApiConstants.SaveMyReports;
            JObject joe = new JObject();
            joe.Add("ReportId", ApiConstants.ReportId);
            // LoginDetailsFromDB must hold at least one row, which the constructor loads; with an
            // empty list this indexing throws before any request is built or sent.
            joe.Add("UserId", LoginDetailsFromDB[0].userid);
            joe.Add("TestId", ApiConstants.MyReportTypeId);
            joe.Add("DoctorId", ApiConstants.MyReportsDoctorIDEdt);
            joe.Add("UserDefinedReportName", ApiConstants.MyReportTypeUDName);
            joe.Add("TestOtherCode", ApiConstants.MyReportOtherCode);
            joe.Add("DateOfReport", ApiConstants.MyReportsDoctorDateEdt);
            joe.Add("DiagnosticCenterId", ApiConstants.DiagnosticCenterId);
            // DiagnosticCenterName is always sent empty; the user-defined center name travels in
            // DiagnosticUserDefinedName instead.
            joe.Add("DiagnosticCenterName", "");
            joe.Add("DiagnosticUserDefinedName", ApiConstants.DiagnosticCenterUDName);
            joe.Add("CreatedBy", LoginDetailsFromDB[0].userid);
            joe.Add("UpdatedBy", LoginDetailsFromDB[0].userid);
            joe.Add("ObjMyReportPhotosList", ApiConstants.ApiJArrPhotoPostedList);
            joe.Add("ObjUserDoctorList", ApiConstants.ApiJArrUserDoctorList);
            SuccessResult Result = new SuccessResult();

            // With no connection nothing is posted and the shared state is kept, so a retry sends
            // the same values.
            if (Utils.CheckInternet().Result)
            {
                try
                {
                    // Uses the static DoctorInfoApiServices entry point rather than the injected
                    // _DoctorInfoAPIservices. If the call throws, the catch below leaves Result as
                    // the freshly constructed SuccessResult, and its IsSuccessful then decides the
                    // branch.
                    Result = await Services.WebApi.WebApiServices.DoctorInfoApiServices.SaveNew(joe, strAPi);

                }
                catch (Exception exp)
                {
                    var excrr = exp.Message.ToString();
                }
                if (Result.IsSuccessful)
                {
                    IsPosted = true;
                    // ApiConstants.ReportId is not cleared here, because GetMyReportsList below
                    // reloads the report rows and photos by that id.
                    ApiConstants.MyReportTypeId = 0;
                    ApiConstants.MyReportsDoctorIDEdt = 0;
                    ApiConstants.MyReportTypeUDName = "";
                    ApiConstants.MyReportOtherCode = false;
                    ApiConstants.MyReportsDoctorDateEdt = "";
                    ApiConstants.MyReportsBindingDate = "";
                    ApiConstants.DiagnosticCenterId = 0;
                    ApiConstants.MyReportTypeUDName = "";
                    ApiConstants.DiagnosticCenterUDName = "";
                    ApiConstants.MyReportsDoctorNameEdt = "";
                    ApiConstants.Global_MyReportsCaptionList_InView.Clear();
                    ApiConstants.Global_MyReportsPhotoPathListV1.Clear();
                    ApiConstants.Global_MyReportsPhotoTablePathList.Clear();
                    ApiConstants.ApiJArrPhotoPostedList.Clear();
                    ApiConstants.ApiJArrUserDoctorList.Clear();
                    ApiConstants.DoctorCheckedFromUploadPrescriptionOtherDoctors = "";
                    ApiConstants.DoctorCheckedFromMyMedicineOtherDoctors = "";
                    ApiConstants.FromEdit = "";
                    ApiConstants.FromDoctorSearch = "";
                    // IsPosted is overwritten with the refresh result, and the refresh may itself
                    // close the screen when the server returns changes.
                    IsPosted = await GetMyReportsList();
                    Close(this);
                }
                else
                {
                    IsPosted = false;
                    ReportError(Result.ErrorMessage.ToString());
                }
            }
            else
            {
                ReportError("Please Check Internet...");
            }

            return IsPosted;
        }
        private MvxCommand _goBackToHome;
        public ICommand GoBackToHomeCommand
        {
            get
            {
                _goBackToHome = _goBackToHome ?? new MvxCommand(GoToHome);
                return _goBackToHome;
            }
        }
        /// <summary>
        /// Clears the same shared edit values as BackToMyDoctorsCommand and also resets ReportId to
        /// 0, then closes this screen and opens MainViewModel.
        /// </summary>
        public void GoToHome()
        {
            ApiConstants.MyReportTypeId = 0;
            ApiConstants.MyReportsDoctorIDEdt = 0;
            ApiConstants.MyReportTypeUDName = "";
            ApiConstants.MyReportOtherCode = false;
            ApiConstants.MyReportsDoctorDateEdt = "";
            ApiConstants.DiagnosticCenterId = 0;
            ApiConstants.MyReportTypeUDName = "";
            ApiConstants.DiagnosticCenterUDName = "";
            ApiConstants.MyReportsBindingDate = "";
            ApiConstants.MyReportsDoctorNameEdt = "";
            ApiConstants.Global_MyReportsCaptionList_InView.Clear();
            ApiConstants.Global_MyReportsPhotoPathListV1.Clear();
            ApiConstants.Global_MyReportsPhotoTablePathList.Clear();
            ApiConstants.ApiJArrPhotoPostedList.Clear();
            ApiConstants.ApiJArrUserDoctorList.Clear();
            ApiConstants.ReportId = 0;
            ApiConstants.DoctorCheckedFromUploadPrescriptionOtherDoctors = "";
            ApiConstants.DoctorCheckedFromMyMedicineOtherDoctors = "";
            ApiConstants.FromEdit = "";
            ApiConstants.FromDoctorSearch = "";
            Close(this);
            ShowViewModel<MainViewModel>();
        }
        private MvxCommand _goBackToBackCommand;
        public ICommand GoBackToBackCommand
        {
            get
            {
                _goBackToBackCommand = _goBackToBackCommand ?? new MvxCommand(BackToMyDoctorsCommand);
                return _goBackToBackCommand;
            }
        }
        /// <summary>
        /// Unlike GoToHome, this keeps ApiConstants.ReportId and only closes, without opening
        /// another view model.
        /// </summary>
        public void BackToMyDoctorsCommand()
        {
            ApiConstants.MyReportTypeId = 0;
            ApiConstants.MyReportsDoctorIDEdt = 0;
            ApiConstants.MyReportTypeUDName = "";
            ApiConstants.MyReportOtherCode = false;
            ApiConstants.MyReportsDoctorDateEdt = "";
            ApiConstants.DiagnosticCenterId = 0;
            ApiConstants.MyReportTypeUDName = "";
            ApiConstants.DiagnosticCenterUDName = "";
            ApiConstants.MyReportsBindingDate = "";
            ApiConstants.MyReportsDoctorNameEdt = "";
            ApiConstants.Global_MyReportsCaptionList_InView.Clear();
            ApiConstants.Global_MyReportsPhotoPathListV1.Clear();
            ApiConstants.Global_MyReportsPhotoTablePathList.Clear();
            ApiConstants.ApiJArrPhotoPostedList.Clear();
            ApiConstants.ApiJArrUserDoctorList.Clear();
            ApiConstants.DoctorCheckedFromUploadPrescriptionOtherDoctors = "";
            ApiConstants.DoctorCheckedFromMyMedicineOtherDoctors = "";
            ApiConstants.FromEdit = "";
            ApiConstants.FromDoctorSearch = "";
            Close(this);
        }
        public void ReportError(string error)
        {
            // Resolves IErrorReporter from the MvvmCross container on each call, so whichever
            // implementation is registered decides how the message is shown.
            Mvx.Resolve<IErrorReporter>().ReportError(error);
        }
        private MasterDataModel _DiagnosticMasterSelect;
        public MasterDataModel DiagnosticMasterSelect
        {
            get { return _DiagnosticMasterSelect; }
            // Only the selected item's id is kept for the save request. The value must not be
            // null, because .id is read right after the change notification.
            set { _DiagnosticMasterSelect = value; RaisePropertyChanged(() => DiagnosticMasterSelect); ApiConstants.DiagnosticCenterId = _DiagnosticMasterSelect.id; }
        }
        List<MyReportPhotos> _MyReportPhotosLists = new List<MyReportPhotos>();

        public List<MyReportPhotos> MyReportPhotosLists
        {
            get { return _MyReportPhotosLists; }
            set { _MyReportPhotosLists = value; RaisePropertyChanged(() => MyReportPhotosLists); }
        }


        /// <summary>
        /// Holds the local rows for the current ReportId; only the first row is read anywhere in
        /// this class.
        /// </summary>
        public List<myreports> myreportsList = new List<myreports>();
        /// <summary>
        /// Filled in the constructor and again at the start of GetMyReportsList, and index 0 is
        /// used as the current user.
        /// </summary>
        private List<userlogindetails> LoginDetailsFromDB = new List<userlogindetails>();


        private readonly IJalriVikDBServices _jalriVikdbservices;
        private readonly IUserInfoDBServices _userInfoDBservices;
        /// <summary>
        /// Supplies the last refresh time sent with GetMyReportsList and stores the new one after
        /// new reports arrive.
        /// </summary>
        private readonly ILastRefreshDBServices _lastrefreshdbservices;
        private readonly IUserDoctorDBServices _userDoctorDetailsDBServices;
        private readonly IDoctorInfoApiServices _DoctorInfoAPIservices;

        public int PhotoCount;
        /// <summary>
        /// Loads the login row and then binds the report for ApiConstants.ReportId, unless
        /// MyReportEdtSaveSuccess is "Yes". That flag is consumed by setting it to "No", so binding
        /// is skipped for one construction only.
        /// </summary>
        public EditMyReportsProfileViewModel(IJalriVikDBServices jalriVikdbservices,
            IUserInfoDBServices userInfoDBservices, ILastRefreshDBServices lastrefreshdbservices,
            IDoctorInfoApiServices DoctorInfoAPIservices, IUserDoctorDBServices userDoctorDetailsDBServices
            )
        {
            _jalriVikdbservices = jalriVikdbservices;
            _userInfoDBservices = userInfoDBservices;
            _lastrefreshdbservices = lastrefreshdbservices;
            _DoctorInfoAPIservices = DoctorInfoAPIservices;
            _userDoctorDetailsDBServices = userDoctorDetailsDBServices;

            GetLoginDetails();
            // MyReportProfileDetailsBinding repeats this load, but loading here sets myreportsList
            // even when binding is skipped.
            myreportsList = UserDoctorDBServices.getmyreportslistfromDBwithDId(ApiConstants.ReportId);
            if (ApiConstants.MyReportEdtSaveSuccess == "Yes")
            {
                ApiConstants.MyReportEdtSaveSuccess = "No";
            }
            else
            {
                MyReportProfileDetailsBinding();
            }
        }
        public void GetLoginDetails()
        {
            LoginDetailsFromDB = _userInfoDBservices.GetUserLoginDetailsfromDB();
        }
        public void MyReportProfileDetailsBinding()
        {
            myreportsList = UserDoctorDBServices.getmyreportslistfromDBwithDId(ApiConstants.ReportId);
            // With no row for the current id nothing is bound, and ApiConstants keeps whatever
            // values it already held.
            if (myreportsList.Count > 0)
            {
                // Backing fields are assigned directly, and the names that SaveMyReports sends are
                // copied into ApiConstants here.
                // The change notifications are raised together at the end instead.
                _ReportName = myreportsList[0].UserDefinedReportName;
                ApiConstants.MyReportTypeUDName = _ReportName;
                _DateOfReport = myreportsList[0].DateOfReport;
                _DiagnosticName = myreportsList[0].DiagnosticUserDefinedName;
                ApiConstants.DiagnosticCenterUDName = _DiagnosticName;
                // Unlike the names above, the doctor name is not copied into
                // MyReportsDoctorNameEdt here.
                _DoctorName = myreportsList[0].DoctorName;
                // A positive ReportTypeId wins, otherwise TestId is used: for example,
                // ReportTypeId 0 and TestId 12 give MyReportTypeId 12, which SaveMyReports sends
                // as TestId.
                if (myreportsList[0].ReportTypeId > 0)
                {
                    ApiConstants.MyReportTypeId = myreportsList[0].ReportTypeId;
                }
                else
                {
                    ApiConstants.MyReportTypeId = myreportsList[0].TestId;
                }
                // An empty stored date leaves both ApiConstants dates unchanged. Otherwise the
                // stored text is kept for display, and the yyyy-MM-dd form parsed through
                // Utils.convertDateTime is the one SaveMyReports sends.
                if (myreportsList[0].DateOfReport != "")
                {
                    ApiConstants.MyReportsBindingDate = myreportsList[0].DateOfReport;
                    ApiConstants.MyReportsDoctorDateEdt = Utils.convertDateTime(myreportsList[0].DateOfReport).ToString("yyyy-MM-dd");

                }
                ApiConstants.DiagnosticCenterId = myreportsList[0].DiagnosticCenterId;
                // The doctor id is copied into two members, and SaveMyReports reads
                // MyReportsDoctorIDEdt.
                ApiConstants.MyReportsDoctorIDEdt = myreportsList[0].DoctorId;
                ApiConstants.EditDoctorIdforPres = myreportsList[0].DoctorId;
                RaisePropertyChanged(() => ReportName);
                RaisePropertyChanged(() => DoctorName);
                RaisePropertyChanged(() => DateOfReport);
                RaisePropertyChanged(() => DiagnosticName);
            }
        }

        /// <summary>
        /// Asks the server for report changes since the last stored refresh time. When any come
        /// back and neither search flag is set, it stores them locally, applies updates and
        /// deletions, reloads the current report's rows and photos, and closes the screen. It
        /// returns true only when InsertMyReportsAsync reports success; exceptions inside the try
        /// are caught and leave the return value as set so far.
        /// </summary>
        public async Task<bool> GetMyReportsList()
        {
            LoginDetailsFromDB = await _userInfoDBservices.getLoginDetailsfromDB();
            bool IsPosted = false;
            JObject joe = new JObject();
            // These lookups of the login row and the refresh row with id 134 run before the try
            // below, so a missing row throws out of this method.
            joe.Add("UserID", LoginDetailsFromDB[0].userid);
            joe.Add("languagetype", "English");
            joe.Add("RefreshDateTime", _lastrefreshdbservices.SelectWithApiID(134)[0].lastupdateddate);
            var strAPi = ApiConstants.GetMyReports;
            MyReportsAsync Result = new MyReportsAsync();
            if (Utils.CheckInternet().Result)
            {
                try
                {
                    Result = await _DoctorInfoAPIservices.GetUserMyReportsListDetailsFromAPIAsync(joe, strAPi);

                    // If all three lists are empty, nothing is stored, the screen is not closed
                    // and false is returned.
                    if (Result.ObjMyReportsList.Count > 0 || Result.ObjMyReportDeleteList.Count > 0 || Result.ObjMyReportUpdateList.Count > 0)
                    {
                        lastrefreshapi lastObj = new lastrefreshapi();
                        lastObj.apiname = _lastrefreshdbservices.SelectWithApiID(134)[0].apiname;
                        lastObj.id = _lastrefreshdbservices.SelectWithApiID(134)[0].id;
                        // Local inserts, photo downloads and update or delete handling are skipped
                        // while either search flag is "Yes", and the timestamp below is left as it
                        // was. In that case the screen stays open and the method returns false,
                        // even if the server sent changes.
                        if (ApiConstants.SearchFromMyReports != "Yes" && ApiConstants.SearchOfflineReport != "Yes")
                        {
                            IsPosted = await _userDoctorDetailsDBServices.InsertMyReportsAsync(Result);
                            // Photos from the response are written into the folder this call
                            // returns, named MyReportsFolder.
                            var Folder = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("MyReportsFolder");
                            await _userDoctorDetailsDBServices.InsertMyReportPhotosAsyncfolder(Result, Folder);
                            if (IsPosted && Result.ObjMyReportsList.Count > 0 && ApiConstants.SearchFromMyReports != "Yes" && ApiConstants.SearchOfflineReport != "Yes")
                            {
                                // The stored timestamp moves forward only when new reports arrive
                                // and are stored, taken from the first returned report. A response
                                // holding only updates or deletions leaves it unchanged, so the
                                // same changes can come back on the next call.
                                lastObj.lastupdateddate = Result.ObjMyReportsList[0].RefreshDateTime;
                                _lastrefreshdbservices.UpdateLastRefresh(lastObj);
                            }
                            // Updates and deletions each run in their own try, so a failure in one
                            // still lets the other and the reload below run. Their bool results
                            // are not read here.
                            try
                            {
                                if (Result.ObjMyReportUpdateList.Count > 0)
                                {
                                    UpdateReportsList(Result.ObjMyReportUpdateList);
                                }
                            }
                            catch (Exception exp)
                            {
                                var excrr = exp.Message.ToString();
                            }

                            try
                            {
                                if (Result.ObjMyReportDeleteList.Count > 0)
                                {
                                    DeleteReportsList(Result.ObjMyReportDeleteList);
                                }
                            }
                            catch (Exception exp)
                            {
                                var excrr = exp.Message.ToString();
                            }

                            // The reload goes through the static UserDoctorDBServices readers, and
                            // the photo list's backing field is raised by hand so the view sees
                            // the stored changes before the screen closes.
                            myreportsList = UserDoctorDBServices.getmyreportslistfromDBwithDId(ApiConstants.ReportId);
                            _MyReportPhotosLists = await UserDoctorDBServices.getASyncMyReportPhotoswithDId(ApiConstants.ReportId);
                            RaisePropertyChanged(() => MyReportPhotosLists);
                            Close(this);
                        }
                    }
                }
                catch (Exception exp)
                {
                    var excrr = exp.Message.ToString();
                }
            }
            else
            {
                ReportError("Please Connect to Internet");
            }
            return IsPosted;

        }

        /// <summary>
        /// Marks each listed report as 'Old', clears MovetoPast and writes IsUpdated as text. If
        /// any statement throws, the whole list is processed again from the start without the
        /// IsUpdated column, so rows written in the first pass keep their new IsUpdated. It returns
        /// true only when one of the loops runs to the end over a non-empty list, and an empty list
        /// returns false.
        /// </summary>
        public bool UpdateReportsList(IList<ObjMyReportUpdateList> myreports)
        {
            bool Status = false;
            try
            {
                for (int i = 0; i < myreports.Count(); i++)
                {
                    var strUpdateQuery = "Update myreports set ReportStatus='Old', MovetoPast ='', IsUpdated = ? where ReportId = ?";
                    // Values are bound through ? placeholders on the shared connection held in
                    // ApiConstants._gbconnection.
                    ApiConstants._gbconnection.Execute(strUpdateQuery, myreports[i].IsUpdated.ToString(), myreports[i].ReportId);
                    Status = true;
                }

            }
            catch (Exception exp)
            {
                var excr = exp.Message.ToString();
                Status = false;
                try
                {
                    for (int i = 0; i < myreports.Count(); i++)
                    {
                        var strUpdateQuery = "Update myreports set ReportStatus='Old', MovetoPast ='' where ReportId = ?";
                        ApiConstants._gbconnection.Execute(strUpdateQuery, myreports[i].ReportId);
                        Status = true;
                    }
                }
                catch (Exception exp2)
                {
                    var excr2 = exp2.Message.ToString();
                    Status = false;
                }
            }
            return Status;
        }

        /// <summary>
        /// Deletes each report row and then its photo rows by ReportId. The first failing statement
        /// ends the loop and false is returned, while rows deleted before it stay deleted, since no
        /// transaction is opened here. An empty list also returns false.
        /// </summary>
        public bool DeleteReportsList(IList<ObjMyReportDeleteList> myreports)
        {
            bool Status = false;
            try
            {
                for (int i = 0; i < myreports.Count(); i++)
                {
                    var strDeleteQuery = "Delete from myreports where ReportId = ?";
                    ApiConstants._gbconnection.Execute(strDeleteQuery, myreports[i].ReportId);
                    var strDeleteQuery2 = "Delete from MyReportPhotos where ReportId = ?";
                    ApiConstants._gbconnection.Execute(strDeleteQuery2, myreports[i].ReportId);
                    Status = true;
                }

            }
            catch (Exception exp)
            {
                var excrr = exp.Message.ToString();
                Status = false;
            }
            return Status;
        }
    }
}
