/*
 * Runs the screen where a user builds a medicine schedule for a prescription. Medicines are staged
 * in the local addmedicineschedule table and listed here; each new one is added under a freshly
 * drawn id, and saving posts the prescription details through the web API. State passes between
 * screens through static ApiConstants fields. The constructor reads PrescriptionidforSchMed and
 * presidfromschview to decide whether to refresh and load one prescription or to show none, and
 * the exit paths shown reset them. Saving checks doctor, date and staged medicines in that order;
 * on success it clears the staged rows and the shared fields before opening the prescriptions
 * list.
 */
using CynoRex.PCLUtils;
using CynoRex.Models;
using CynoRex.Models.WebApiModelAsync;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.WebApi.WebApiInterfaces;
using CynoRex.ViewModels.Base;
using CynoRex.ViewModels.Medicines;
using CynoRex.ViewModels.Prescriptions;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;

namespace CynoRex.ViewModels
{
    public class ScheduleMedicineViewModel 
        : MvxViewModel
    {

        #region Commands

        private MvxCommand _goBackToHome;
        public System.Windows.Input.ICommand GoBackToHomeCommand
        {
            get
            {
                // Created on first read and cached in the field, so every binding that reads the
                // property gets the same command instance.
                _goBackToHome = _goBackToHome ??
                    new MvxCommand(GoToHome);
                return _goBackToHome;
            }
        }
        /// <summary>
        /// Returns home after resetting the shared schedule fields to their idle values ("Yes",
        /// "0", empty doctor name). Unlike BackToMyScheduleCommand, it leaves the staged rows in
        /// addmedicineschedule in place.
        /// </summary>
        public void GoToHome()
        {
            ApiConstants.presidfromschview = "Yes";
            ApiConstants.PrescriptionidforSchMed = "0";
            ApiConstants.SchMedDoctorName = "";
            ShowViewModel<MainViewModel>();
        }

        #endregion


        #region Commands

        private MvxCommand _goBackToBackCommand;
        public System.Windows.Input.ICommand GoBackToBackCommand
        {
            get
            {
                _goBackToBackCommand = _goBackToBackCommand ??
                    new MvxCommand(BackToMyScheduleCommand);
                return _goBackToBackCommand;
            }
        }
        public void BackToMyScheduleCommand()
        {
            // Deletes every staged medicine row first, so a schedule abandoned here does not
            // reappear when this screen is next built.
            ApiConstants._gbconnection.Execute("Delete from addmedicineschedule");
            ApiConstants.presidfromschview = "Yes";
            ApiConstants.PrescriptionidforSchMed = "0";
            ApiConstants.SchMedDoctorName = "";
            ShowViewModel<MyPrescriptionsViewModel>();
        }

        #endregion

        #region Commands

        private MvxCommand _AddMedicine;
        public System.Windows.Input.ICommand AddMedicine
        {
            get
            {
                _AddMedicine = _AddMedicine ??
                    new MvxCommand(AddMedicineforSchedule);
                return _AddMedicine;
            }
        }

        /// <summary>
        /// Shared by all instances. The lock in GetRandomNumber serialises access because
        /// System.Random is not safe for concurrent calls.
        /// </summary>
        static readonly Random getrandom = new Random();
        static readonly object syncLock = new object();

        public static int GetRandomNumber(int min, int max)
        {
            lock (syncLock)
            { // synchronize
                // The upper bound is exclusive, so GetRandomNumber(1, 999) yields a value from 1
                // to 998.
                return getrandom.Next(min, max);
            }
        }

        public void AddMedicineforSchedule()
        {
            // The id picked here is what later rows and their timings are keyed by
            // (getMyRxTimingsfromDB looks them up by MyRxRegularId); a number already held by a
            // stored medicine or its timings is drawn again.
            do
            {
                ApiConstants.MyRxRegularId = GetRandomNumber(1, 999);
            }
            while (_iUserDoctorDBServices.getMyaddmedicineschedulefromDB().Any(m => m.MyRxRegularId == ApiConstants.MyRxRegularId)
                || _iUserDoctorDBServices.getMyRxTimingsfromDB(ApiConstants.MyRxRegularId).Count > 0);
            // The drawn id is left in ApiConstants.MyRxRegularId when navigating to the add
            // screen.
            ShowViewModel<AddMedicineforScheduleViewModel>();
        }

        #endregion
        #region Commands
        private MvxCommand _SaveSchedule;
        public System.Windows.Input.ICommand SaveSchedule
        {
            get
            {
                _SaveSchedule = _SaveSchedule ??
                    new MvxCommand(SavePrescriptionforSchedule);
                return _SaveSchedule;
            }
        }

        private MvxCommand _AddPrescription;
        public System.Windows.Input.ICommand AddPrescription
        {
            get
            {
                _AddPrescription = _AddPrescription ??
                    new MvxCommand(AddPrescriptionforSchedule);
                return _AddPrescription;
            }
        }

        #endregion

        #region Properties
        /// <summary>
        /// Backed by _getMedicinesfromDB. The constructor writes that field directly, so no change
        /// notification is raised for its first value.
        /// </summary>
        public List<addmedicineschedule> MyMedicinesfromDB
        {
            get { return _getMedicinesfromDB; }
            set
            {
                _getMedicinesfromDB = value;
                RaisePropertyChanged(() => MyMedicinesfromDB);
            }
        }

        #region Commands
        private MvxCommand<addmedicineschedule> _MyMedicinesListClickCommand;
        public ICommand MyMedicinesListClickCommand
        {
            get
            {
                // Each tapped row is handed to ViewmedicineClick, which opens the medicine view
                // through LoadingViewModel.
                _MyMedicinesListClickCommand = _MyMedicinesListClickCommand ?? new MvxCommand<addmedicineschedule>(ViewmedicineClick);
                return _MyMedicinesListClickCommand;
            }
        }
        #endregion

        private MvxCommand _goDeletePresFromSchedule;
        public System.Windows.Input.ICommand DeletePrescription
        {
            get
            {
                _goDeletePresFromSchedule = _goDeletePresFromSchedule ??
                    new MvxCommand(DeletePresFromScheduleList);
                return _goDeletePresFromSchedule;
            }
        }

        /// <summary>
        /// Closes this instance and opens a fresh one. In the new constructor the empty id is
        /// turned back into "0", and the "Delete" marker then empties the prescription list.
        /// </summary>
        private void DeletePresFromScheduleList()
        {
            Close(this);
            ApiConstants.presidfromschview = "Delete";
            ApiConstants.PrescriptionidforSchMed = "";
            ShowViewModel<ScheduleMedicineViewModel>();
        }

        #endregion

        #region Properties
        public List<uploadprescription> MyPrescriptionsfromDB
        {
            get { return _getMyPrescriptionsfromDB; }
            set
            {
                _getMyPrescriptionsfromDB = value;
                RaisePropertyChanged(() => MyPrescriptionsfromDB);
            }
        }

        public List<addmedicinescheduleRxTimings> AddMedList = new List<addmedicinescheduleRxTimings>();

        List<addmedicineschedule> _getMedicinesfromDB = new List<addmedicineschedule>();
        public List<uploadprescription> _getMyPrescriptionsfromDB = new List<uploadprescription>();
        #endregion

        #region Services
        private readonly IDoctorInfoApiServices _DoctorInfoAPIservices;
        private readonly ILastRefreshDBServices _lastrefreshDBServices;
        private IJalriVikDBServices _jalriVikdbservices;
        private IUserDoctorDBServices _iUserDoctorDBServices;
        private readonly IUserInfoDBServices _userinfodbservices;
        List<userlogindetails> logindetails = new List<userlogindetails>();

        #endregion

        public ScheduleMedicineViewModel(
            IDoctorInfoApiServices DoctorInfoAPIservices,
            IUserInfoDBServices userinfodbservices,
            IJalriVikDBServices jalriVikdbservices,
            ILastRefreshDBServices lastrefreshDBServices,
            IUserDoctorDBServices iUserDoctorDBServices
            )
        {
            _DoctorInfoAPIservices = DoctorInfoAPIservices;
            _lastrefreshDBServices = lastrefreshDBServices;
            _iUserDoctorDBServices = iUserDoctorDBServices;
            _userinfodbservices = userinfodbservices;


            // Login details must be loaded before GetMyPrescriptionList, which reads
            // logindetails[0].
            GetLoginDetails();
            // An empty id is normalised to "0". Any other value is parsed as an integer, and a
            // positive one triggers an API refresh and then loads that single prescription from
            // the local table. Example: "17" calls GetMyPrescriptionList and then
            // getUploadPrescriptionslistfromDBbyId(17), while "0" skips both.
            if (ApiConstants.PrescriptionidforSchMed == "")
            {
                ApiConstants.PrescriptionidforSchMed = "0";
            }
            else if (Convert.ToInt32(ApiConstants.PrescriptionidforSchMed) > 0)
            {
                GetMyPrescriptionList();
                _getMyPrescriptionsfromDB = _iUserDoctorDBServices.getUploadPrescriptionslistfromDBbyId(Convert.ToInt32(ApiConstants.PrescriptionidforSchMed));
            }

            // Checked after the id block, so a "Delete" marker always ends with an empty
            // prescription list and the marker consumed.
            if (ApiConstants.presidfromschview == "Delete")
            {
                ApiConstants.presidfromschview = "";
                _getMyPrescriptionsfromDB = new List<uploadprescription>();
            }

            // Staged medicines are read on every construction, so they persist across screen
            // rebuilds until a save or the back command deletes them.
            _getMedicinesfromDB = _iUserDoctorDBServices.getMyaddmedicineschedulefromDB();

        }
        public void GetLoginDetails()
        {
            logindetails = _userinfodbservices.GetUserLoginDetailsfromDB();
        }

        /// <summary>
        /// Fetches the user's prescriptions from the API and caches them locally. .Result blocks
        /// the calling thread until the call completes. It needs at least one login row and a
        /// refresh record for API id 140, because both are indexed at [0].
        /// </summary>
        public void GetMyPrescriptionList()
        {
            JObject obj = new JObject();
            obj.Add("UserID", logindetails[0].userid);
            obj.Add("UploadPrescriptionIdNew", "0");
            obj.Add("languagetype", "English");
            obj.Add("RefreshDateTime", _lastrefreshDBServices.SelectWithApiID(140)[0].lastupdateddate);


            var _serviceLink = ApiConstants.GetMyPrescriptions;
            List<uploadprescription> MyPrescList = _DoctorInfoAPIservices.GetUserMyPrescriptionsListDetailsFromAPI(obj, _serviceLink).Result;

            // Only a non-empty reply stores the rows and advances the stored refresh time to the
            // first returned item's refreshdatetime, which is sent as RefreshDateTime on the next
            // call. An empty reply changes neither the table nor the timestamp.
            if (MyPrescList.Count > 0)
            {
                lastrefreshapi values = new lastrefreshapi();

                values.apiname = _lastrefreshDBServices.SelectWithApiID(140)[0].apiname;
                values.id = _lastrefreshDBServices.SelectWithApiID(140)[0].id;
                values.lastupdateddate = MyPrescList[0].refreshdatetime;


                _iUserDoctorDBServices.InsertUploadPrescriptions(MyPrescList.ToList());
                _lastrefreshDBServices.UpdateLastRefresh(values);
            }
        }


        #region Commands
        /// <summary>
        /// Passes the medicine's MyRxRegularId and a MedicineView flag to LoadingViewModel as
        /// string navigation parameters.
        /// </summary>
        private void ViewmedicineClick(addmedicineschedule item)
        {
            var MedicineId = item.MyRxRegularId;
            var idvalues = new Dictionary<string, string>
                {
                    { "MedicineId", MedicineId.ToString() },  {"MedicineView","MedicineView"},
                };
            ShowViewModel<LoadingViewModel>(idvalues);

        }
        #endregion

        /// <summary>
        /// Routes a message through the registered IErrorReporter. This class uses it for the
        /// success notice as well as for validation messages.
        /// </summary>
        public void ReportError(string error)
        {
            Mvx.Resolve<IErrorReporter>()
                .ReportError(error);
        }

        /// <summary>
        /// Refreshes the local prescription cache before opening the prescription picker.
        /// </summary>
        public void AddPrescriptionforSchedule()
        {
            GetMyPrescriptionList();
            ShowViewModel<AddPrescriptionforScheduleViewModel>();
        }
        /// <summary>
        /// Validation is nested: the doctor id must be positive, then a prescription date must be
        /// set, then at least one staged medicine must exist. The first check that fails reports
        /// its message, and nothing is sent.
        /// </summary>
        public async void SavePrescriptionforSchedule()
        {

            if (ApiConstants.SchMedDoctorId > 0)
            {
                if (ApiConstants.AddPrescriptionForScheduledate != "")
                {
                    if (_getMedicinesfromDB.Count > 0)
                    {
                        #region API Call
                        JArray MedicineString = new JArray();
                        JArray _MedicineImages = new JArray();
                        string _serviceLink;


                        #region API call Medicine
                        if (_getMedicinesfromDB.Count > 0)
                        {
                            for (int item = 0; item < _getMedicinesfromDB.Count; item++)
                            {
                                JObject innerjson = new JObject();

                                innerjson.Add("MyRxRegularId", 0);
                                innerjson.Add("MyMedicineId", 0);
                                innerjson.Add("UserId", _getMedicinesfromDB[item].UserId);
                                innerjson.Add("RxTypeId", _getMedicinesfromDB[item].RxTypeId);
                                innerjson.Add("MedicineName", _getMedicinesfromDB[item].MedicineName);
                                innerjson.Add("PowerValue", _getMedicinesfromDB[item].PowerId);
                                innerjson.Add("PowerUomId", _getMedicinesfromDB[item].PowerUomId);
                                innerjson.Add("Dosage", _getMedicinesfromDB[item].Dosage);
                                innerjson.Add("DosageuomId", _getMedicinesfromDB[item].DosageuomId);
                                innerjson.Add("MedicineStartDate", _getMedicinesfromDB[item].MedicineStartDate);
                                innerjson.Add("Duration", _getMedicinesfromDB[item].Duration);
                                innerjson.Add("DurationUomId", _getMedicinesfromDB[item].DurationUomId);
                                innerjson.Add("MedicineFrequencyId", _getMedicinesfromDB[item].MedicineFrequencyId);
                                innerjson.Add("IsSos", _getMedicinesfromDB[item].IsSos);
                                innerjson.Add("CreatedBy", _getMedicinesfromDB[item].CreatedBy);
                                innerjson.Add("UpdatedBy", _getMedicinesfromDB[item].UpdatedBy);
                                innerjson.Add("SosText", _getMedicinesfromDB[item].SosText);
                                innerjson.Add("ByteStream", _getMedicinesfromDB[item].ByteStream);

                                #region objMyRxTimingsList
                                // Timings are looked up by each row's locally drawn MyRxRegularId.
                                // ApiConstants.ObjrxTimingsList is overwritten for every medicine,
                                // so after the loop it holds the last medicine's timings.
                                List<addmedicinescheduleRxTimings> _MyRxTimingsValues = _iUserDoctorDBServices.getMyRxTimingsfromDB(_getMedicinesfromDB[item].MyRxRegularId);
                                ApiConstants.ObjrxTimingsList = _MyRxTimingsValues;
                                JArray _MyRxTimingsList = new JArray();
                                for (int j = 0; j < _MyRxTimingsValues.Count; j++)
                                {
                                    JObject innerjsonRxTime = new JObject();

                                    innerjsonRxTime.Add("RxTimingId", _MyRxTimingsValues[j].RxTimingId);
                                    // UpdatedBy on each timing is the logged-in user's id, not the
                                    // medicine row's UpdatedBy.
                                    innerjsonRxTime.Add("UpdatedBy", logindetails[0].userid);


                                    _MyRxTimingsList.Add(innerjsonRxTime);
                                }
                                innerjson.Add("objMyRxTimingsList", _MyRxTimingsList);
                                #endregion

                                MedicineString.Add(innerjson);
                            }
                            for (int item = 0; item < _getMedicinesfromDB.Count; item++)
                            {
                                JObject innerjson = new JObject();

                                innerjson.Add("ByteStream", _getMedicinesfromDB[item].ByteStream);
                                _MedicineImages.Add(innerjson);
                            }
                        }
                        #endregion

                        // The request body is the prescription header, built from the shared
                        // ApiConstants fields and the login user id.
                        JObject obj = new JObject();
                        obj.Add("UserId", logindetails[0].userid);
                        obj.Add("DoctorID", ApiConstants.SchMedDoctorId);
                        obj.Add("DateOfPrescription", ApiConstants.AddPrescriptionForScheduledate);
                        obj.Add("MyMedicineId", ApiConstants.MyMedicineId);
                        obj.Add("HospitalName", ApiConstants.HospitalName);
                        obj.Add("Remarks", ApiConstants.Remarks);
                        obj.Add("StatusID", ApiConstants.StatusID);
                        obj.Add("UpdatedBy", logindetails[0].userid);
                        _serviceLink = ApiConstants.SaveMyPrescriptionInMedicinePrescription;
                        var result = new SuccessResult();
                        // Calls a static DoctorInfoApiServices member rather than the injected
                        // _DoctorInfoAPIservices.
                        result = await Services.WebApi.WebApiServices.DoctorInfoApiServices.SaveNew(obj, _serviceLink);
                        // On success the shared fields return to their idle values, the staged
                        // medicines are deleted and the prescriptions list opens. An unsuccessful
                        // result leaves the fields and staged rows as they were.
                        if (result.IsSuccessful)
                        {
                            ReportError("Schedule saved successfully");
                            ApiConstants.presidfromschview = "Yes";
                            ApiConstants.PrescriptionidforSchMed = "0";
                            ApiConstants.AddPrescriptionForScheduledate = "";
                            ApiConstants.SchMedDoctorId = 0;
                            ApiConstants.SchMedDoctorName = "";

                            ApiConstants._gbconnection.Execute("Delete from addmedicineschedule");

                            ShowViewModel<MyPrescriptionsViewModel>();
                        }
                        #endregion
                    }
                    else
                    {
                        ReportError("Please add medicine");
                    }
                }
                else
                {
                    ReportError("Please select date of prescription");
                }
            }
            else
            {
                ReportError("Please select doctor");
            }
        }

        #region Commands
        private MvxCommand<uploadprescription> _MyPrescriptionsClickCommand;
        public System.Windows.Input.ICommand MyPrescriptionsListClickCommand
        {
            get
            {
                _MyPrescriptionsClickCommand = _MyPrescriptionsClickCommand ?? new MvxCommand<uploadprescription>(PrescriptionsListClickCommand);
                return _MyPrescriptionsClickCommand;
            }
        }
        #endregion
        public void PrescriptionsListClickCommand(uploadprescription items)
        {
            // Sets ViewForPres and PrescriptionId globally as well as passing the id as a
            // navigation parameter.
            ApiConstants.ViewForPres = "Yes";
            ApiConstants.PrescriptionId = items.prescriptionid;
            var idvalues = new Dictionary<string, string>
                {
                    { "PrescriptionId", items.prescriptionid.ToString() }
                };
            ShowViewModel<UploadPrescriptionProfileViewModel>(idvalues);
        }
    }
}
