/*
 * Backs a screen for entering and uploading a prescription, keeping most form state in static
 * ApiConstants fields rather than in the instance. The date, hospital and remark setters write
 * those shared fields; this class only reads or resets the doctor id and the attachment and doctor
 * lists. The constructor loads the stored login rows. SaveMyPrescription combines those rows with
 * the shared fields into a JSON body, posts it through DoctorInfoApiServices.SaveNew, and clears
 * the shared state on success. The back and home commands reset the same fields and pick a
 * destination from the static flags IsPrescList and addPrescriptionforUploadPres, and two static
 * events let a view react to the FAB and back-arrow actions.
 */
using System;
using System.Windows.Input;
using MvvmCross.Core.ViewModels;
using CynoRex.Models;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.WebApi.WebApiServices;
using CynoRex.ViewModels.Base;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using MvvmCross.Platform;

namespace CynoRex.ViewModels.Prescriptions
{
    public class AddUploadPrescriptionViewModel : MvxViewModel
    {
        private readonly IUserInfoDBServices _userInfoDBservices;
        /// <summary>
        /// SaveMyPrescription reads index 0 for both UserId and UpdatedBy, so this list must hold
        /// at least one row by the time a save runs.
        /// </summary>
        private List<userlogindetails> LoginDetailsFromDB = new List<userlogindetails>();

        /// <summary>
        /// Login details are loaded right away. The save flag is set through its backing field, so
        /// no change notification is raised during construction.
        /// </summary>
        public AddUploadPrescriptionViewModel(IUserInfoDBServices userInfoDBservices)
        {
            _userInfoDBservices = userInfoDBservices;
            GetLoginDetails();
            _SaveEnable = true;
        }

        public void GetLoginDetails()
        {
            // Replaces the whole list with whatever the service returns, discarding any earlier
            // contents.
            LoginDetailsFromDB = _userInfoDBservices.GetUserLoginDetailsfromDB();
        }

        #region ICommand GoBackToHomeCommand

        private MvxCommand _goBackToHome;
        public ICommand GoBackToHomeCommand
        {
            // Creates the command on first access and returns that same instance on every later
            // get.
            get { _goBackToHome = _goBackToHome ?? new MvxCommand(GoToHome); return _goBackToHome; }
        }


        /// <summary>
        /// Resets the shared upload fields, then closes this view model. It calls Clear on
        /// ApiJArrUploadPrescriptionPhotoList, so that array must be non-null here, whereas the
        /// back command sets it to null.
        /// </summary>
        public void GoToHome()
        {
            ApiConstants.UploadPrescriptionDoctorName = "";
            ApiConstants.UploadPrescriptionDoctorDate = "";
            ApiConstants.UploadPrescriptionHospitalName = "";
            ApiConstants.UploadPrescriptionRemarks = "";
            ApiConstants.UploadPrescriptionDoctorID = 0;
            ApiConstants.UploadPrescriptionDoctorDateFormate = "";
            ApiConstants.Global_UploadPrescriptionPhotoPathList.Clear();
            ApiConstants.ApiJArrUploadPrescriptionPhotoList.Clear();
            ApiConstants.DoctorCheckedFromUploadPrescriptionOtherDoctors = "";
            ApiConstants.DoctorCheckedFromMyMedicineOtherDoctors = "";
            ApiConstants.FromEdit = "";
            ApiConstants.FromDoctorSearch = "";
            // When entered from the prescription list, the flag is cleared before MainViewModel is
            // shown, so the next visit does not inherit it. Any other entry closes and raises the
            // static ClickDone event instead.
            if (ApiConstants.IsPrescList == true)
            {
                ApiConstants.IsPrescList = false;
                Close(this);

                ShowViewModel<MainViewModel>();
            }
            else
            {
                Close(this);

              
                CallForViewModel();
            }
        }

        #endregion

        #region Save Button Status

        /// <summary>
        /// Written directly, without notification, in the constructor and inside
        /// SaveMyPrescription. Views learn of a change only through the SaveEnable setter or the
        /// final RaisePropertyChanged in SaveMyPrescription.
        /// </summary>
        private bool _SaveEnable;

        public bool SaveEnable
        {
            get
            {
                return _SaveEnable;
            }
            set
            {
                _SaveEnable = value;
                RaisePropertyChanged(() => SaveEnable);

            }
        }
        #endregion

        #region ICommand GoBackToBackCommand

        private MvxCommand _goBackToBackCommand;
        public ICommand GoBackToBackCommand
        {
            get { _goBackToBackCommand = _goBackToBackCommand ?? new MvxCommand(BackToMyDoctorsCommand); return _goBackToBackCommand; }
        }

        /// <summary>
        /// Every branch resets the shared upload fields and sets the attachment array to null
        /// rather than clearing it. A "Yes" in addPrescriptionforUploadPres navigates to
        /// MyPrescriptionsViewModel without closing this one. Entry from the prescription list also
        /// clears the report caption list and closes, but unlike GoToHome it leaves IsPrescList
        /// set. Any other entry navigates to MyPrescriptionsViewModel.
        /// </summary>
        public void BackToMyDoctorsCommand()
        {
            if (ApiConstants.addPrescriptionforUploadPres == "Yes")
            {
                ApiConstants.UploadPrescriptionDoctorName = "";
                ApiConstants.UploadPrescriptionDoctorDate = "";
                ApiConstants.UploadPrescriptionHospitalName = "";
                ApiConstants.UploadPrescriptionRemarks = "";
                ApiConstants.UploadPrescriptionDoctorID = 0;
                ApiConstants.UploadPrescriptionDoctorDateFormate = "";
                ApiConstants.Global_UploadPrescriptionPhotoPathList.Clear();
                ApiConstants.ApiJArrUploadPrescriptionPhotoList = null;
                ApiConstants.DoctorCheckedFromUploadPrescriptionOtherDoctors = "";
                ApiConstants.DoctorCheckedFromMyMedicineOtherDoctors = "";
                ApiConstants.FromEdit = "";
                ApiConstants.FromDoctorSearch = "";

                ShowViewModel<MyPrescriptionsViewModel>();
            }
            else
            {

                if (ApiConstants.IsPrescList == true)
                {
                    ApiConstants.UploadPrescriptionDoctorName = "";
                    ApiConstants.UploadPrescriptionDoctorDate = "";
                    ApiConstants.UploadPrescriptionHospitalName = "";
                    ApiConstants.UploadPrescriptionRemarks = "";
                    ApiConstants.UploadPrescriptionDoctorID = 0;
                    ApiConstants.UploadPrescriptionDoctorDateFormate = "";
                    ApiConstants.Global_MyReportsCaptionList_InView.Clear();
                    ApiConstants.Global_UploadPrescriptionPhotoPathList.Clear();
                    ApiConstants.ApiJArrUploadPrescriptionPhotoList = null;
                    ApiConstants.DoctorCheckedFromUploadPrescriptionOtherDoctors = "";
                    ApiConstants.DoctorCheckedFromMyMedicineOtherDoctors = "";
                    ApiConstants.FromEdit = "";
                    ApiConstants.FromDoctorSearch = "";
                    Close(this);
                }
                else
                {
                    ApiConstants.UploadPrescriptionDoctorName = "";
                    ApiConstants.UploadPrescriptionDoctorDate = "";
                    ApiConstants.UploadPrescriptionHospitalName = "";
                    ApiConstants.UploadPrescriptionRemarks = "";
                    ApiConstants.UploadPrescriptionDoctorID = 0;
                    ApiConstants.UploadPrescriptionDoctorDateFormate = "";
                    ApiConstants.Global_UploadPrescriptionPhotoPathList.Clear();
                    ApiConstants.ApiJArrUploadPrescriptionPhotoList = null;
                    ApiConstants.DoctorCheckedFromUploadPrescriptionOtherDoctors = "";
                    ApiConstants.DoctorCheckedFromMyMedicineOtherDoctors = "";
                    ApiConstants.FromEdit = "";
                    ApiConstants.FromDoctorSearch = "";

                    ShowViewModel<MyPrescriptionsViewModel>();
                }
                
            }
        }
        #endregion

        #region GetSet properties

        private string _doctorname;

        /// <summary>
        /// Unlike the other form properties, this setter writes nothing to ApiConstants, and the
        /// upload body identifies the doctor only by UploadPrescriptionDoctorID.
        /// </summary>
        public string DoctorName
        {
            get { return _doctorname; }
            set
            {
                _doctorname = value;
                RaisePropertyChanged(() => DoctorName);
            }
        }

        private DateTime _dateofprescription;

        public DateTime DateOfPrescription
        {
            get { return _dateofprescription; }
            set
            {
                _dateofprescription = value;
                RaisePropertyChanged(() => DateOfPrescription);
                // The shared date is stored with a four-digit year and zero-padded month and day.
                // Because this setter is the only place here that writes it, SaveMyPrescription
                // rejects the form until a date has been set.
                ApiConstants.UploadPrescriptionDoctorDate = _dateofprescription.ToString("yyyy-MM-dd");


            }
        }

        private string _hospitalname;

        public string HospitalName
        {
            get { return _hospitalname; }
            set
            {
                _hospitalname = value;
                RaisePropertyChanged(() => HospitalName);
                // The save body reads this shared field, not _hospitalname, so this write is what
                // gets uploaded.
                ApiConstants.UploadPrescriptionHospitalName = _hospitalname;
            }
        }


        private string _remark;

        public string Remark
        {
            get { return _remark; }
            set
            {
                _remark = value;
                RaisePropertyChanged(() => Remark);
                // As with the hospital name, the upload sends the shared remarks field rather than
                // the backing field.
                ApiConstants.UploadPrescriptionRemarks = _remark;
            }
        }

        #endregion

        /// <summary>
        /// This is async void, so callers cannot await it or catch its exceptions. The save button
        /// is disabled and announced at the start; its re-enabled state is written to the backing
        /// field and announced once at the end.
        /// </summary>
        public async void SaveMyPrescription()
        {
            SaveEnable = false;
            // The connectivity task's Result is read before any await, so the calling thread waits
            // until the check finishes.
            if (Utils.CheckInternet().Result)
            {

                // Only an empty string is treated as "no date chosen". It is the state left after
                // a reset or before the date setter has run.
                if (ApiConstants.UploadPrescriptionDoctorDate != "")
                {
                    JArray UserDoctorArray = new JArray();

                    JArray PrescriptionAttachmentArray = new JArray();

                    // Builds the request body. The first login row's user id goes in both UserId
                    // and UpdatedBy, MyMedicineId and StatusID are fixed strings, and the shared
                    // attachment and doctor arrays are added as they stand.
                    JObject obj = new JObject();
                    obj.Add("UserId", LoginDetailsFromDB[0].userid);
                    obj.Add("DoctorID", ApiConstants.UploadPrescriptionDoctorID);
                    obj.Add("DateOfPrescription", ApiConstants.UploadPrescriptionDoctorDate);
                    obj.Add("MyMedicineId", "0");
                    obj.Add("HospitalName", ApiConstants.UploadPrescriptionHospitalName);
                    obj.Add("ProblemDetails", ApiConstants.UploadPrescriptionRemarks);
                    obj.Add("StatusID", "1");
                    obj.Add("UpdatedBy", LoginDetailsFromDB[0].userid);
                    obj.Add("objMyPrescriptionAttachmentsList", ApiConstants.ApiJArrUploadPrescriptionPhotoList);
                    obj.Add("ObjUserDoctorList", ApiConstants.ApiJArrUserDoctorList);

                    string PrescriptionApiCall = ApiConstants.SaveMyPrescriptionInMedicinePrescription;

                    // The endpoint comes from ApiConstants, and the returned SuccessResult
                    // supplies IsSuccessful, NewID and ErrorMessage for the branches below.
                    SuccessResult result = await DoctorInfoApiServices.SaveNew(obj, PrescriptionApiCall);


                    // On success, the shared form state is cleared, the new id is recorded, and
                    // the view model closes. The flag is re-enabled through the backing field, and
                    // the notification comes at the end of the method.
                    if (result.IsSuccessful)
                    {
                        ApiConstants.UploadPrescriptionDoctorID = 0;
                        ApiConstants.UploadPrescriptionDoctorDate = "";
                        ApiConstants.UploadPrescriptionDoctorDateFormate = "";
                        ApiConstants.UploadPrescriptionHospitalName = "";
                        ApiConstants.UploadPrescriptionHospitalName = "";
                        ApiConstants.ApiJArrUploadPrescriptionPhotoList.Clear();
                        ApiConstants.ApiJArrUserDoctorList.Clear();
                        ApiConstants.Global_UploadPrescriptionPhotoPathList.Clear();
                        ApiConstants.Global_MyReportsCaptionList_InView.Clear();
                        ApiConstants.DoctorCheckedFromUploadPrescriptionOtherDoctors = "";
                        ApiConstants.DoctorCheckedFromMyMedicineOtherDoctors = "";
                        ApiConstants.FromEdit = "";
                        ApiConstants.FromDoctorSearch = "";
                        _SaveEnable = true;

                        // NewID is converted to text here and parsed back with int.Parse inside
                        // UploadPrescriptionClearConstants, which throws if the text is not a
                        // valid Int32.
                        UploadPrescriptionClearConstants(result.NewID.ToString());

                        // Both branches close the view model. Only entry from the prescription
                        // list also stores the new id in MyMedicineId, and that happens after
                        // Close.
                        if (ApiConstants.IsPrescList == true)
                        {
                            Close(this);
                            ApiConstants.MyMedicineId = result.NewID;
                        }
                        else
                        {
                            Close(this);
                        }
                    }
                    else
                    {
                        // A non-empty server message is shown as given. A null or empty message
                        // falls back to a generic retry text.
                        _SaveEnable = true;
                        if (result.ErrorMessage != null && result.ErrorMessage != "")
                        {
                            ReportError(result.ErrorMessage.ToString());
                        }
                        else
                        {
                            ReportError("Prescription Adding Failed, Please Try Again...");
                        }
                    }
                }
                else
                {
                    _SaveEnable = true;
                    ReportError("Please select date of prescription");
                }

            }
            else
            {
                _SaveEnable = true;
                ReportError(" Please Connect to Internet.Try Again.");
            }
            RaisePropertyChanged(() => SaveEnable);
        }

        /// <summary>
        /// Runs after a successful save. It sets presidfromschview to "Yes", resets the
        /// scheduled-medicine prescription and doctor fields, records PrescriptionNewId, and clears
        /// the upload fields, several of which the caller has already cleared. Clearing the
        /// attachment array requires it to be non-null.
        /// </summary>
        private static void UploadPrescriptionClearConstants(string NewId)
        {
            ApiConstants.presidfromschview = "Yes";
            ApiConstants.PrescriptionidforSchMed = "0";
            ApiConstants.AddPrescriptionForScheduledate = "";
            ApiConstants.SchMedDoctorId = 0;

            ApiConstants.SchMedDoctorName = "";

            ApiConstants.PrescriptionNewId = int.Parse(NewId);
            ApiConstants.UploadPrescriptionDoctorName = "";
            ApiConstants.ApiJArrUploadPrescriptionPhotoList.Clear();
            ApiConstants.UploadPrescriptionDoctorDate = "";
            ApiConstants.UploadPrescriptionDoctorDateFormate = "";
            ApiConstants.UploadPrescriptionRemarks = "";
            ApiConstants.Global_UploadPrescriptionPhotoPathList.Clear();
            ApiConstants.UploadPrescriptionHospitalName = "";
        }

        public void ReportError(string error)
        {
            // The reporter is resolved from the MvvmCross container on every call, so it must be
            // registered before any error is reported.
            Mvx.Resolve<IErrorReporter>().ReportError(error);
        }

        public delegate void FabClickDoneEvent(object sender, EventArgs args);
        /// <summary>
        /// Because the event is static, handlers are shared by every instance and stay attached
        /// until removed, whichever instance raises it.
        /// </summary>
        public static event FabClickDoneEvent FabClickDone;
        /// <summary>
        /// Raises FabClickDone with this instance as sender and empty args. With no handlers
        /// attached, nothing happens.
        /// </summary>
        protected virtual void OnFabClickDone()
        {
            // ReSharper disable once UseNullPropagation
            if (FabClickDone != null)
                FabClickDone(this, EventArgs.Empty);
        }

        /// <summary>
        /// Lets the view raise FabClickDone through this view model.
        /// </summary>
        public void CallFromView()
        {
            OnFabClickDone();
        }

        //********** Back Arrow *******
        public delegate void ClickDoneEvent(object sender, EventArgs args);
        /// <summary>
        /// Raised by GoToHome after closing, on the path where the screen was not entered from the
        /// prescription list.
        /// </summary>
        public static event ClickDoneEvent ClickDone;
        protected virtual void OnClickDone()
        {
            // ReSharper disable once UseNullPropagation
            if (ClickDone != null)
                ClickDone(this, EventArgs.Empty);
        }


        /// <summary>
        /// Public wrapper that raises ClickDone. GoToHome uses it, and callers outside the class
        /// can use it too.
        /// </summary>
        public void CallForViewModel()
        {
            OnClickDone();
        }

    }
}
