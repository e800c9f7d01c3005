/*
 * Shows the details of one uploaded prescription and routes the user back to the screen they came
 * from. The constructor loads the login rows first. When ApiConstants.NewUPrescriptionView is
 * "Yes", it then asks the web API for the user's prescriptions and clears that flag. Start reads
 * the prescription ID from ApiConstants.PrescriptionId and copies the first matching local row
 * into the four bound strings. Back and Cancel each close this view model and clear the shared
 * photo path list, then pick the next screen from ApiConstants.ViewForPres. A static FabClickDone
 * event lets views signal one another through this type.
 */
using System;
using System.Collections.Generic;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Models;
using Newtonsoft.Json.Linq;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.Services.WebApi.WebApiInterfaces;

namespace CynoRex.ViewModels
{
    public class UploadPrescriptionProfileViewModel : MvxViewModel
    {
        /// <summary>
        /// Despite its name, this holds the IUserDoctorDBServices instance; Start uses it to load
        /// the local prescription rows by ID.
        /// </summary>
        private readonly IUserDoctorDBServices _healthPrescriptionDBServices;
        private readonly IDoctorInfoApiServices _DoctorInfoAPIservices;

        /// <summary>
        /// Copied from ApiConstants.PrescriptionId in Start and used only as the lookup key for the
        /// local rows.
        /// </summary>
        private int SelectedPrescriptionID;
        private readonly IUserInfoDBServices _userinfodbservices;

        /// <summary>
        /// Holds the rows matching SelectedPrescriptionID; only index 0 is read into the bound
        /// properties.
        /// </summary>
        List<uploadprescription> _UploadPrescriptionInfoListFromDB = new List<uploadprescription>();
        List<uploadprescriptionattachments> _UPrescriptionAttachmentsInfoListFromDB = new List<uploadprescriptionattachments>();

        #region Properties Binding
        string _doctorname;
        public string DoctorName
        {
            get { return _doctorname; }
            set { _doctorname = value;RaisePropertyChanged(() => DoctorName); }
        }

        string _dateofPrescription;
        public string DateofPrescription
        {
            get { return _dateofPrescription; }
            set { _dateofPrescription = value; RaisePropertyChanged(() => DateofPrescription); }
        }

        string _remarks;
        public string Remarks
        {
            get { return _remarks; }
            set { _remarks = value; RaisePropertyChanged(() => Remarks); }
        }

        string _HospitalName;
        public string HospitalName
        {
            get { return _HospitalName; }
            set { _HospitalName = value; RaisePropertyChanged(() => HospitalName); }
        }
        #endregion

        #region MvxCommands
        IMvxCommand _goCancelCommand;
        /// <summary>
        /// The command is created on the first read and cached, so every binding receives the same
        /// instance.
        /// </summary>
        public System.Windows.Input.ICommand CancelCommand
        {
            get
            {
                _goCancelCommand = _goCancelCommand ?? new MvxCommand(Cancel);
                return _goCancelCommand;
            }
        }
        /// <summary>
        /// Routing by ViewForPres: "Yes" opens ScheduleMedicineViewModel, "No" opens
        /// ViewMyPrescriptionViewModel, and any other value, including empty, opens
        /// UploadPrescriptionListViewModel.
        /// </summary>
        private void Cancel()
        {
            // ViewForPres is cleared before navigating so that the next screen to open starts
            // without a caller mark. The "Yes" branch returns early, so only
            // ScheduleMedicineViewModel is shown for that value.
            if (ApiConstants.ViewForPres == "Yes")
            {
                ApiConstants.ViewForPres = "";
                Close(this);
                ApiConstants.Global_UploadPrescriptionPhotoPathList_View.Clear();
                ShowViewModel<ScheduleMedicineViewModel>();
                return;
            }
            if (ApiConstants.ViewForPres == "No")
            {
                ApiConstants.ViewForPres = "";
                Close(this);
                ApiConstants.Global_UploadPrescriptionPhotoPathList_View.Clear();
                ShowViewModel<Prescriptions.ViewMyPrescriptionViewModel>();
            }
            else
            {
                Close(this);
                ApiConstants.Global_UploadPrescriptionPhotoPathList_View.Clear();
                ShowViewModel<UploadPrescriptionListViewModel>();
            }
        }
        #endregion

        IMvxCommand _goBackCommand;
        public System.Windows.Input.ICommand BackCommand
        {
            get
            {
                _goBackCommand = _goBackCommand ?? new MvxCommand(Back);
                return _goBackCommand;
            }
        }
        /// <summary>
        /// Keeps its own copy of the same three branches as Cancel, so the two routings only stay
        /// identical if both methods are edited together.
        /// </summary>
        private void Back()
        {
            // The "Yes" branch returns early here, so only ScheduleMedicineViewModel is shown.
            // Cancel returns the same way.
            if (ApiConstants.ViewForPres == "Yes")
            {
                ApiConstants.ViewForPres = "";
                Close(this);
                ApiConstants.Global_UploadPrescriptionPhotoPathList_View.Clear();
                ShowViewModel<ScheduleMedicineViewModel>();
                return;
            }
            if (ApiConstants.ViewForPres == "No")
            {
                ApiConstants.ViewForPres = "";
                Close(this);
                ApiConstants.Global_UploadPrescriptionPhotoPathList_View.Clear();

                ShowViewModel<Prescriptions.ViewMyPrescriptionViewModel>();
            }
            else
            {
                Close(this);
                ApiConstants.Global_UploadPrescriptionPhotoPathList_View.Clear();
                ShowViewModel<UploadPrescriptionListViewModel>();
            }
        }

        /// <summary>
        /// Order matters: GetLoginDetails must run before GetMyPrescriptionPhotosList, because that
        /// method reads logindetails[0].userid.
        /// </summary>
        public UploadPrescriptionProfileViewModel(IUserDoctorDBServices healthPrescriptionDBService, IUserInfoDBServices userinfodbservices, IDoctorInfoApiServices DoctorInfoAPIservices)
        {
            _DoctorInfoAPIservices = DoctorInfoAPIservices;
            _healthPrescriptionDBServices = healthPrescriptionDBService;
            _userinfodbservices = userinfodbservices;

            GetLoginDetails();
            #region Refresh DB
            // Clearing the flag after the call means a later construction skips the API request
            // unless something sets the flag to "Yes" again.
            if (ApiConstants.NewUPrescriptionView == "Yes")
            {
                GetMyPrescriptionPhotosList();
                ApiConstants.NewUPrescriptionView = "";
            }
            #endregion
        }

        /// <summary>
        /// Filled from the local database; code in this class reads only the first row.
        /// </summary>
        List<userlogindetails> logindetails = new List<userlogindetails>();
        public void GetLoginDetails()
        {
            logindetails = _userinfodbservices.GetUserLoginDetailsfromDB();
        }

        /// <summary>
        /// Builds the request object, then blocks on the API task with .Result. Any exception from
        /// the call is swallowed, so construction continues. The logindetails[0] read sits outside
        /// the try, so an empty login list throws from here and from the constructor.
        /// </summary>
        public void GetMyPrescriptionPhotosList()
        {
            var Prescriptions = new JObject();
            Prescriptions.Add("UserID", logindetails[0].userid);
            Prescriptions.Add("UploadPrescriptionIdNew", 0);
            Prescriptions.Add("languagetype", "English");
            Prescriptions.Add("RefreshDateTime", "2015-12-29");
            string url = ApiConstants.GetMyPrescriptions;
            List<uploadprescription> myprescriptions = new List<uploadprescription>();
            try
            {
                var result = _DoctorInfoAPIservices.GetUserMyPrescriptionsListDetailsFromAPI(Prescriptions, url).Result;
            }
            catch (Exception)
            {
            }
        }


        #region Methods
        /// <summary>
        /// Runs after construction, so the caller must set ApiConstants.PrescriptionId before
        /// navigating here. When no row matches, the four strings keep their default null values.
        /// </summary>
        public override void Start()
        {
            base.Start();

            SelectedPrescriptionID = ApiConstants.PrescriptionId;
            _UploadPrescriptionInfoListFromDB = _healthPrescriptionDBServices.getUploadPrescriptionslistfromDBByPrecriptionID(SelectedPrescriptionID);
            if (_UploadPrescriptionInfoListFromDB.Count > 0)
            {
                // Backing fields are set directly, so no PropertyChanged notification is raised
                // for these four values.
                _doctorname = _UploadPrescriptionInfoListFromDB[0].doctorfullname;
                _dateofPrescription = _UploadPrescriptionInfoListFromDB[0].dateofprescription;
                _remarks = _UploadPrescriptionInfoListFromDB[0].remarks;
                _HospitalName = _UploadPrescriptionInfoListFromDB[0].hospitalname;
            }
        }
        #endregion

        /// <summary>
        /// Being static, subscribers attach to the type rather than to an instance, and they stay
        /// attached across instances until they unsubscribe; the raising instance is passed as
        /// sender.
        /// </summary>
        public static event FabClickDoneEvent FabClickDone;
        public delegate void FabClickDoneEvent(object sender, EventArgs args);

        protected virtual void OnFabClickDone()
        {
            if (FabClickDone != null)
                FabClickDone(this, EventArgs.Empty);
        }

        /// <summary>
        /// Entry point for views to raise FabClickDone; EventArgs.Empty is passed as the arguments.
        /// </summary>
        public void CallFromView()
        {
            OnFabClickDone();
        }
        /// <summary>
        /// Shows the message through the resolved IErrorReporter and then always navigates to
        /// LoginViewModel, unlike the search view model's ReportError, which only shows it.
        /// </summary>
        public void ReportError(string error)
        {
            var reportError = Mvx.Resolve<IErrorReporter>();
            reportError.ReportError(error);
            ShowViewModel<LoginPage.LoginViewModel>();
        }
    }
}
