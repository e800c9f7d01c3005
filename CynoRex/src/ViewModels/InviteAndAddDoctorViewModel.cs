/*
 * Adds a doctor the user types in (name, phone, hospital, chosen specialization) to the user's
 * doctor list, on behalf of whichever screen opened it. The constructor loads the specialization
 * choices and the stored login rows from the local database. The Save command validates into the
 * shared ApiConstants.ValidationResult, posts a new doctor record to the web API, and caches the
 * returned id in the local user doctor table. It also writes the new doctor's id and name into the
 * calling screen's ApiConstants globals. The caller is identified by "Yes"/"No" flags in
 * ApiConstants, which Save and Cancel test in the same fixed order, resetting the matching flag to
 * "No" once it is handled.
 */
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.Tables;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using MvvmCross.Core.ViewModels;
using Newtonsoft.Json.Linq;
using CynoRex.Models;
using CynoRex.Services.WebApi.WebApiServices;
using CynoRex.ViewModels.Prescriptions;

namespace CynoRex.ViewModels
{
    public class InviteAndAddDoctorViewModel : MvxViewModel
    {

        # region Private Variables

        private List<MasterDataModel> _specialization = new List<MasterDataModel>();
        /// <summary>
        /// Starts as an empty MasterDataModel, not null, so SaveDoctor can read id and title even
        /// when the user never picks a specialization.
        /// </summary>
        private MasterDataModel _SpecilizationSelect = new MasterDataModel();
        private string _DoctorName;
        private string _DoctorPhNo;
        private string _HospitalName;
        private IJalriVikDBServices _jalriVikdbservices;
        private readonly IUserDoctorDBServices _userDoctorDetailsDBServices;
        private readonly IUserInfoDBServices _userInfoDBservices;
        /// <summary>
        /// Stored login rows; SaveDoctor uses the first row's userid as owner, creator and updater
        /// of the new doctor, so at least one row must exist by then.
        /// </summary>
        private List<userlogindetails> logindetails = new List<userlogindetails>();
        #endregion

        #region Properties

        public string DoctorName
        {
            get { return _DoctorName; }

            set
            {
                _DoctorName = value;
                RaisePropertyChanged(() => DoctorName);
            }
        }

        public string DoctorPhNo
        {
            get { return _DoctorPhNo; }

            set
            {
                _DoctorPhNo = value;
                RaisePropertyChanged(() => DoctorPhNo);
            }
        }

        public string HospitalName
        {
            get { return _HospitalName; }

            set
            {
                _HospitalName = value;
                RaisePropertyChanged(() => HospitalName);
            }
        }

        /// <summary>
        /// The constructor assigns the backing field directly, so the initial list raises no change
        /// notification and is only seen when the view first reads this property.
        /// </summary>
        public List<MasterDataModel> Specilization
        {
            get { return _specialization; }
            set { _specialization = value; RaisePropertyChanged(() => Specilization); }
        }

        public MasterDataModel SpecilizationSelect
        {
            get { return _SpecilizationSelect; }
            set { _SpecilizationSelect = value; RaisePropertyChanged(() => SpecilizationSelect); }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Both loads run synchronously against the local database while the view model is being
        /// built.
        /// </summary>
        public InviteAndAddDoctorViewModel(IUserDoctorDBServices UserDoctorDetailsDBServices, IUserInfoDBServices userInfoDBservices, IJalriVikDBServices jalriVikdbservices)
        {
            _jalriVikdbservices = jalriVikdbservices;
            _userDoctorDetailsDBServices = UserDoctorDetailsDBServices;
            _userInfoDBservices = userInfoDBservices;
            _specialization = _jalriVikdbservices.getSpecializationMasterslistfromDB();
            logindetails = _userInfoDBservices.GetUserLoginDetailsfromDB();
        }


        #endregion

        #region Methods

        /// <summary>
        /// Writes its verdict to ApiConstants.ValidationResult instead of returning it: an empty
        /// string means valid, anything else is the message to show. A null phone is first replaced
        /// with ApiConstants.UserDoctorPhNo, and that value stays in the field. Only a null name
        /// counts as missing, so an empty name passes. The name is checked before the phone, so
        /// when both are missing only the name message appears. Hospital and specialization are not
        /// checked.
        /// </summary>
        public void validation_SaveUserDoctor()
        {

            string str = "";

            if (_DoctorPhNo == null)
            {

                _DoctorPhNo = ApiConstants.UserDoctorPhNo;
            }
            if (_DoctorName != null)
            {
                if (_DoctorPhNo != "")
                {
                    str = "";
                }
                else
                {
                    str = "Please Enter Phone Number";
                }
            }
            else
            {

                str = "Please Enter DoctorName";

            }

            ApiConstants.ValidationResult = str;

        }

        #endregion

        #region Commands


        private MvxCommand _goCancelCommandclickcommand;
        public ICommand CancelCommandclickcommand
        {
            get
            {
                // Created once on first read and cached, so every binding gets the same command
                // instance.
                _goCancelCommandclickcommand = _goCancelCommandclickcommand ?? new MvxCommand(CancelUserDoctor);
                return _goCancelCommandclickcommand;
            }
        }


         

        private MvxCommand _goSaveCommandclickcommand;
        public ICommand SaveCommandclickcommand
        {
            get
            {
                _goSaveCommandclickcommand = _goSaveCommandclickcommand ?? new MvxCommand(SaveUserDoctor);
                return _goSaveCommandclickcommand;
            }
        }
       

        /// <summary>
        /// Clears the doctor globals for the first flagged caller, resets only that flag, and
        /// closes. The flags are tested in the order My reports, upload prescription, my medicine.
        /// If none is "Yes", nothing is cleared and the view stays open.
        /// </summary>
        public void CancelUserDoctor()
        {
            if (ApiConstants.DoctorCheckedFromMyReportOtherDoctors == "Yes")
            {
                // On the edit path the edit globals are cleared instead of the add ones.
                if (ApiConstants.FromEdit == "Yes")
                {
                    ApiConstants.MyReportsDoctorIDEdt = 0;
                    ApiConstants.MyReportsDoctorNameEdt = "";
                    ApiConstants.DoctorCheckedFromMyReportOtherDoctors = "No";
                    Close(this);
                }
                else if (ApiConstants.FromDoctorSearch == "Yes")
                {
                    // The search branch and the default branch below do identical work: both the
                    // My reports selection and the upload prescription selection are reset.
                    ApiConstants.MyReportsDoctorID = 0;
                    ApiConstants.MyReportsDoctorName = "";
                    ApiConstants.UploadPrescriptionDoctorID = 0;
                    ApiConstants.UploadPrescriptionDoctorName = "";
                    ApiConstants.DoctorCheckedFromMyReportOtherDoctors = "No";
                    Close(this);
                }
                else
                {
                    ApiConstants.MyReportsDoctorID = 0;
                    ApiConstants.MyReportsDoctorName = "";
                    ApiConstants.UploadPrescriptionDoctorID = 0;
                    ApiConstants.UploadPrescriptionDoctorName = "";
                    ApiConstants.DoctorCheckedFromMyReportOtherDoctors = "No";
                    Close(this);
                }
            }
            else if (ApiConstants.DoctorCheckedFromUploadPrescriptionOtherDoctors == "Yes")
            {
                // Clears the My reports selection as well as the upload one, so a pending choice
                // on either screen is dropped.
                ApiConstants.MyReportsDoctorID = 0;
                ApiConstants.MyReportsDoctorName = "";
                ApiConstants.UploadPrescriptionDoctorID = 0;
                ApiConstants.UploadPrescriptionDoctorName = "";
                ApiConstants.DoctorCheckedFromUploadPrescriptionOtherDoctors = "No";
                Close(this);
            }
            else if (ApiConstants.DoctorCheckedFromMyMedicineOtherDoctors == "Yes")
            {
                // Clears the My reports and upload prescription globals but leaves SchMedDoctorId
                // and SchMedDoctorName untouched; those are the values SaveDoctor sets for this
                // caller.
                ApiConstants.MyReportsDoctorID = 0;
                ApiConstants.MyReportsDoctorName = "";
                ApiConstants.UploadPrescriptionDoctorID = 0;
                ApiConstants.UploadPrescriptionDoctorName = "";
                ApiConstants.DoctorCheckedFromMyMedicineOtherDoctors = "No";
                Close(this);
            }
        }

        /// <summary>
        /// SaveDoctor is async void and is not awaited, so the Close below runs as soon as
        /// SaveDoctor reaches its web call. The result messages and navigation inside SaveDoctor
        /// therefore happen after the close request.
        /// </summary>
        public void SaveUserDoctor()
        {

            validation_SaveUserDoctor();

            if (ApiConstants.ValidationResult == "")
            {

                SaveDoctor();

            }
            else
            {
                ReportError(ApiConstants.ValidationResult);
            }
            // Reached on both paths, so the screen also closes after a failed validation has shown
            // its message.
            Close(this);

        }

        /// <summary>
        /// Posts the form as a JSON object to the save URL and, on success, mirrors the doctor into
        /// the local table under the server's new id. UserDoctorID 0 asks for a new record. UserID,
        /// CreatedBy and UpdatedBy all take logindetails[0].userid, and CountryID is fixed at 1.
        /// </summary>
        public async void SaveDoctor()
        {

            
            var url = ApiConstants.MyReportsSaveUserDoctor;
            var jUserDoctor = new JObject();
            jUserDoctor.Add("UserDoctorID", 0);
            jUserDoctor.Add("UserDoctorName", _DoctorName);
            jUserDoctor.Add("UserDoctorSpecializationID", _SpecilizationSelect.id);
            jUserDoctor.Add("UserDoctorPhoneNumber", _DoctorPhNo);
            jUserDoctor.Add("HospitalOrClinic", _HospitalName);
            jUserDoctor.Add("ishs", false);
            jUserDoctor.Add("UserID", logindetails[0].userid);
            jUserDoctor.Add("CreatedBy", logindetails[0].userid);
            jUserDoctor.Add("UpdatedBy", logindetails[0].userid);
            jUserDoctor.Add("CountryID", 1);
            var result = new SuccessResult();
            result = await DoctorInfoApiServices.SaveNew(jUserDoctor, url);
            // The id is converted to long here and narrowed with Convert.ToInt32 wherever it is
            // stored; for example, NewID 57 gives newId 57 and then doctorid 57.
            long newId = Convert.ToInt64(result.NewID);
            if (result.IsSuccessful)
            {
                // Caller branches follow the same flag order as CancelUserDoctor. Each stores the
                // id and name in its caller's globals first, then caches a one-row userdoctorlist.
                if (ApiConstants.DoctorCheckedFromMyReportOtherDoctors == "Yes")
                {
                    if (ApiConstants.FromEdit == "Yes")
                    {
                        ApiConstants.MyReportsDoctorIDEdt = Convert.ToInt32(newId);
                        ApiConstants.MyReportsDoctorNameEdt = _DoctorName;


                        try
                        {
                            
                            // Set before the local insert, so it reads "Yes" even if the insert
                            // fails or throws.
                            ApiConstants.MyReportEdtSaveSuccess = "Yes";
                            var newdoctorlist = new List<userdoctorlist>();
                            var doctoradd = new userdoctorlist();
                            doctoradd.doctorfirstname = _DoctorName;
                            doctoradd.contactNumber = _DoctorPhNo;
                            doctoradd.contactNumber_D = _DoctorPhNo;
                            // "No" marks the row as a doctor the user added; LoadingViewModel
                            // opens such a doctor in UserDoctorProfilePopupViewModel.
                            doctoradd.IsUserDocotor = "No";
                            doctoradd.specilizationname = _SpecilizationSelect.title;
                            doctoradd.doctorid = Convert.ToInt32(newId);
                            newdoctorlist.Add(doctoradd);


                            if (newdoctorlist.Count > 0)
                            {
                                // The insert's return value is not checked on this path, and the
                                // empty catch absorbs any exception, so the success message and
                                // navigation below follow either way.
                                _userDoctorDetailsDBServices.InsertUserDoctorDetails(newdoctorlist.ToList());
                            }
                        }
                        catch (Exception)
                        {

                        }

                        ReportError("Added Successfully...");
                        // DoctorCheckedFromMyReportOtherDoctors is left at "Yes" on this path when
                        // the edit screen is opened.
                        ShowViewModel<EditMyReportsProfileViewModel>();
                    }
                    else
                    {
                        ApiConstants.MyReportsDoctorID = Convert.ToInt32(newId);
                        ApiConstants.MyReportsDoctorName = _DoctorName;

                        try
                        {
                            var newdoctorlist = new List<userdoctorlist>();
                            var doctoradd = new userdoctorlist();
                            doctoradd.doctorfirstname = _DoctorName;
                            doctoradd.contactNumber = _DoctorPhNo;
                            doctoradd.contactNumber_D = _DoctorPhNo;
                            doctoradd.IsUserDocotor = "No";
                            doctoradd.specilizationname = _SpecilizationSelect.title;
                            doctoradd.doctorid = Convert.ToInt32(newId);
                            newdoctorlist.Add(doctoradd);


                            if (newdoctorlist.Count > 0)
                            {
                                // Only a successful insert resets the caller flag; on failure the
                                // flag stays "Yes". This branch shows a message but opens no other
                                // screen.
                                if (_userDoctorDetailsDBServices.InsertUserDoctorDetails(newdoctorlist.ToList()))
                                {
                                    ApiConstants.DoctorCheckedFromMyReportOtherDoctors = "No";
                                    ReportError("Added Successfully...");
                                }
                                else
                                {
                                    ReportError("Please Try Again.");
                                }

                            }
                        }
                        catch (Exception)
                        {
                            ReportError("Please Try Again.");
                        }
                    }
                }
                else if (ApiConstants.DoctorCheckedFromUploadPrescriptionOtherDoctors == "Yes")
                {
                    // The id and name are stored before the insert, so they remain set even when
                    // the insert fails or throws.
                    ApiConstants.UploadPrescriptionDoctorID = Convert.ToInt32(newId);
                    ApiConstants.UploadPrescriptionDoctorName = _DoctorName;

                    try
                    {
                        var newdoctorlist = new List<userdoctorlist>();
                        var doctoradd = new userdoctorlist();
                        doctoradd.doctorfirstname = _DoctorName;
                        doctoradd.contactNumber = _DoctorPhNo;
                        doctoradd.contactNumber_D = _DoctorPhNo;
                        doctoradd.IsUserDocotor = "No";
                        doctoradd.specilizationname = _SpecilizationSelect.title;
                        doctoradd.doctorid = Convert.ToInt32(newId);
                        newdoctorlist.Add(doctoradd);


                        if (newdoctorlist.Count > 0)
                        {
                            // On success the flag is reset and AddUploadPrescriptionViewModel is
                            // opened; a failed insert leaves the flag unchanged and shows a retry
                            // message.
                            if (_userDoctorDetailsDBServices.InsertUserDoctorDetails(newdoctorlist.ToList()))
                            {
                                ApiConstants.DoctorCheckedFromUploadPrescriptionOtherDoctors = "No";
                                ReportError("Added Successfully...");
                                ShowViewModel<AddUploadPrescriptionViewModel>();
                            }
                            else
                            {
                                ReportError("Please Try Again.");
                            }

                        }
                    }
                    catch (Exception ex)
                    {
                        ReportError("Something Went Wrong" + ex.ToString());
                    }
                }
                else if (ApiConstants.DoctorCheckedFromMyMedicineOtherDoctors == "Yes")
                {
                    // The medicine screen's doctor goes into SchMedDoctorId and SchMedDoctorName
                    // rather than into the My reports or upload globals.
                    ApiConstants.SchMedDoctorId = Convert.ToInt32(newId);
                    ApiConstants.SchMedDoctorName = _DoctorName;

                    try
                    {
                        var newdoctorlist = new List<userdoctorlist>();
                        var doctoradd = new userdoctorlist();
                        doctoradd.doctorfirstname = _DoctorName;
                        doctoradd.contactNumber = _DoctorPhNo;
                        doctoradd.contactNumber_D = _DoctorPhNo;
                        doctoradd.IsUserDocotor = "No";
                        doctoradd.specilizationname = _SpecilizationSelect.title;
                        doctoradd.doctorid = Convert.ToInt32(newId);
                        newdoctorlist.Add(doctoradd);


                        if (newdoctorlist.Count > 0)
                        {
                            if (_userDoctorDetailsDBServices.InsertUserDoctorDetails(newdoctorlist.ToList()))
                            {
                                ApiConstants.DoctorCheckedFromMyMedicineOtherDoctors = "No";
                                ReportError("Added Successfully...");
                                ShowViewModel<ScheduleMedicineViewModel>();
                            }
                            else
                            {
                                ReportError("Please Try Again.");
                            }

                        }
                    }
                    catch (Exception ex)
                    {
                        ReportError("Something Went Wrong" + ex.ToString());
                    }
                }
            }
            else
            {
                // Reached when the API reports failure; no globals, flags or local rows change.
                ReportError("Something Went Wrong");
            }

        }


        /// <summary>
        /// Resolves IErrorReporter from the MvvmCross container on each call; it is used for
        /// success messages as well as failures.
        /// </summary>
        public void ReportError(string error)
        {
            MvvmCross.Platform.Mvx.Resolve<IErrorReporter>().ReportError(error);
        }

        #endregion

    }
}
