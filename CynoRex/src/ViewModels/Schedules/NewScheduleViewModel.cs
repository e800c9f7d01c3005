/*
 * Backs the screen for starting a new medication schedule. It loads the user's active
 * prescriptions from the local database and syncs changes from the web API into that database. The
 * user picks one prescription, either directly or through a messenger radio-button message, and a
 * new schedule is posted to the server. Selection and mode are shared with other view models
 * through static ApiConstants fields such as MyMedicineId, IsWithPrescription, ScheduleID and
 * IsPrescList. GoToMedicine only validates input and raises the static FromViewModel event.
 * SaveNewSchedule is a separate public step that posts the schedule and, on success, navigates to
 * the schedule list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using CynoRex.Messengers;
using CynoRex.Models.WebApiModelAsync;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.WebApi.WebApiInterfaces;
using CynoRex.ViewModels.Base;
using CynoRex.ViewModels.Prescriptions;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using Newtonsoft.Json.Linq;

namespace CynoRex.ViewModels.Schedules
{
    /// <summary>
    /// View model for the new schedule screen. Most of its selection state lives in ApiConstants
    /// rather than here, so other screens see the same chosen prescription.
    /// </summary>
    public class NewScheduleViewModel : MvxViewModel
    {
        /// <summary>
        /// Receives radio-button selection messages. It is assigned once in the constructor and
        /// used by MessengerMethod.
        /// </summary>
        private readonly IMvxMessenger _messenger;
        /// <summary>
        /// Backing field for FetchDataVisible. The methods below write false here directly and
        /// raise the notification themselves, because the public setter can only store true.
        /// </summary>
        private bool _FetchDataVisible;

        /// <summary>
        /// Cached login rows. Methods that need the user id reload this from the database and read
        /// the first row.
        /// </summary>
        List<userlogindetails> logindetails = new List<userlogindetails>();
        /// <summary>
        /// Holds the last response of the prescription sync call, so its change lists stay
        /// reachable after GetMyPrescriptionsAsync returns.
        /// </summary>
        public GetMyMedicinesPrescriptionListModel Prescriptionfromapi = new GetMyMedicinesPrescriptionListModel();
        /// <summary>
        /// Injected database service. GetMyPrescriptionsAsync uses it to insert the synced
        /// prescriptions.
        /// </summary>
        public IUserDoctorDBServices _UserDoctorDbServices;
        private readonly IUserInfoDBServices _userinfodbservices;
        private IDoctorInfoApiServices _iDoctorInfoApiServices;
        private readonly ILastRefreshDBServices _lastrefreshDBServices;
        public int MedicineID;
        /// <summary>
        /// Comes from the selected prescription or from the first login row. SaveNewSchedule sends
        /// it as UserId, CreatedBy and UpdatedBy, and resets it to 0 after a successful save.
        /// </summary>
        public int UserID;


        /// <summary>
        /// Login details are read synchronously from the database once here. Later methods read
        /// them again before use.
        /// </summary>
        public NewScheduleViewModel(IUserInfoDBServices userinfodbservices, IMvxMessenger messenger, IUserDoctorDBServices UserDoctorDbServices, ILastRefreshDBServices lastrefreshDBServices, IDoctorInfoApiServices iDoctorInfoApiServices)
        {
            _userinfodbservices = userinfodbservices;
            _UserDoctorDbServices = UserDoctorDbServices;
            _lastrefreshDBServices = lastrefreshDBServices;
            _iDoctorInfoApiServices = iDoctorInfoApiServices;
            if (_messenger == null)
            {
                _messenger = messenger;
            }
            logindetails = _userinfodbservices.GetUserLoginDetailsfromDB();
        }

        /// <summary>
        /// Token for the current radio-button subscription. It is kept in a field so the
        /// subscription stays alive and can be removed on the next MessengerMethod call.
        /// </summary>
        MvxSubscriptionToken _radiobuttonclick;
        /// <summary>
        /// Subscribes to NewSchedRadioMessenger, first dropping any earlier token, so repeated
        /// calls leave a single live subscription. Each message runs SchRadiobtnCheckCommand with
        /// the prescription carried in NewSchPrescDetails.
        /// </summary>
        public void MessengerMethod()
        {
            try
            {
                // Any error while unsubscribing is swallowed, so the new subscription below is
                // still made.
                if (_radiobuttonclick != null)
                {
                    _messenger.Unsubscribe<NewSchedRadioMessenger>(_radiobuttonclick);
                }
                _radiobuttonclick = null;
            }
            catch (Exception ex)
            {
                var s = ex.Message.ToString();
            }
            _radiobuttonclick = _messenger.Subscribe<NewSchedRadioMessenger>((message) =>
            {
                SchRadiobtnCheckCommand.Execute(message.NewSchPrescDetails);
            });
        }
        MvxCommand<mymedicineprescription> _NewSchRadiobtnCheckCommand;
        /// <summary>
        /// Selecting a prescription stores its PrescriptionID in ApiConstants.MyMedicineId and
        /// copies its doctor name, problem details and user id here. It then checks only the
        /// matching row and reloads the list. Example: for rows with PrescriptionID 5 and 7,
        /// selecting 7 sets RadChecked false on 5 and true on 7.
        /// </summary>
        public ICommand SchRadiobtnCheckCommand
        {
            get
            {
                // Created on first access and reused afterwards, so bindings always get the same
                // command instance.
                _NewSchRadiobtnCheckCommand = _NewSchRadiobtnCheckCommand ?? new MvxCommand<mymedicineprescription>((itemvalue) =>
                {
                    ApiConstants.MyMedicineId = itemvalue.PrescriptionID;
                    DoctorName = itemvalue.DoctorName;
                    ProblemDetails = itemvalue.ProblemDetails;
                    UserID = itemvalue.UserId;
                    // With a null or empty list, no row is marked and no reload happens, but the
                    // selection fields above are already set.
                    if (_MyPrescriptionList != null && _MyPrescriptionList.Count > 0)
                    {
                        foreach (var item in _MyPrescriptionList)
                        {
                            item.IsNewSchevisible = true;
                            item.IsOrderMedVisible = false;
                            item.IsFromPrescRadChec = false;
                            if ((item.PrescriptionID) == (itemvalue.PrescriptionID))
                            {
                                item.RadChecked = true;
                            }
                            else
                            {
                                item.RadChecked = false;
                            }
                        }
                        // Reloads from the database. The change notification makes the MyPresList
                        // getter reapply the selection from ApiConstants.MyMedicineId to the fresh
                        // rows.
                        GetPrescriptionList();
                    }
                });
                return _NewSchRadiobtnCheckCommand;
            }
        }
        /// <summary>
        /// Reloads active prescriptions from the local database into the backing list and notifies
        /// MyPresList. If the read fails, the previous list is kept and returned unchanged.
        /// </summary>
        public async Task<List<mymedicineprescription>> GetPrescriptionList()
        {
            // Hides the fetch indicator before loading.
            _FetchDataVisible = false;
            RaisePropertyChanged(() => FetchDataVisible);

            try
            {
                // Reads through UserDoctorDBServices, not the injected _UserDoctorDbServices
                // field.
                _MyPrescriptionList = await UserDoctorDBServices.GetMyPrescriptionActiveListfromDB();
                RaisePropertyChanged(() => MyPresList);
            }
            catch (Exception ex)
            {
                var s = ex.Message.ToString();
            }
            return _MyPrescriptionList;
        }

        /// <summary>
        /// Any assignment through the setter stores true, whatever value is given. To turn the
        /// indicator off, code writes _FetchDataVisible and raises the notification itself.
        /// </summary>
        public bool FetchDataVisible
        {
            set
            {
                _FetchDataVisible = true;
                RaisePropertyChanged(() => FetchDataVisible);
            }
            get
            {
                return _FetchDataVisible;
            }
        }


        /// <summary>
        /// Only forwards to the base, which raises change notification for every bound property.
        /// </summary>
        public override void RaiseAllPropertiesChanged()
        {
            base.RaiseAllPropertiesChanged();
        }
        /// <summary>
        /// Shows the text through the IErrorReporter resolved from the Mvx container on each call.
        /// </summary>
        public void ToastMessage(string error)
        {
            Mvx.Resolve<IErrorReporter>().ReportError(error);
        }
        string _doctorname;
        /// <summary>
        /// Several methods write _doctorname directly and raise this property's notification
        /// separately, bypassing this setter.
        /// </summary>
        public string DoctorName
        {
            get
            {
                return _doctorname;
            }
            set
            {
                _doctorname = value;
                RaisePropertyChanged(() => DoctorName);
            }
        }
        string _problemdetails;
        /// <summary>
        /// Like DoctorName, its backing field is also written directly by MyPresList,
        /// GetMedListFromDB and SaveNewSchedule.
        /// </summary>
        public string ProblemDetails
        {
            get
            {
                return _problemdetails;
            }
            set
            {
                _problemdetails = value;
                RaisePropertyChanged(() => ProblemDetails);
            }

        }
        string _DoctorFullName;
        public string DoctorFullName
        {
            get
            {
                return _DoctorFullName;
            }
            set
            {
                _DoctorFullName = value;
                RaisePropertyChanged(() => DoctorFullName);
            }
        }
        string _UserProblemDetails;
        public string UserProblemDetails
        {
            get
            {
                return _UserProblemDetails;
            }
            set
            {
                _UserProblemDetails = value;
                RaisePropertyChanged(() => UserProblemDetails);
            }
        }

        string _DateOfPrescription;
        public string DateOfPrescription
        {
            get
            {
                return _DateOfPrescription;
            }
            set
            {
                _DateOfPrescription = value;
                RaisePropertyChanged(() => DateOfPrescription);
            }
        }
        MvxCommand _goHome;
        public ICommand HomeClick
        {
            get
            {
                _goHome = _goHome ?? new MvxCommand(GoToHome);
                return _goHome;
            }
        }

        /// <summary>
        /// Clears the schedule and prescription selection, restores IsWithPrescription to its
        /// default of true, closes this screen and opens the main view model.
        /// </summary>
        public void GoToHome()
        {
            ApiConstants.IsPrescList = false;
            ApiConstants.ScheduleID = 0;
            ApiConstants.MyMedicineId = 0;
            ApiConstants.IsWithPrescription = true;
            Close(this);
            ShowViewModel<MainViewModel>();
        }
        MvxCommand _goBack;
        public ICommand GoBackCommand
        {
            get
            {
                _goBack = _goBack ?? new MvxCommand(GoToBack);
                return _goBack;
            }
        }

        /// <summary>
        /// Like GoToHome, but it leaves ApiConstants.MyMedicineId as it is and only closes this
        /// screen.
        /// </summary>
        public void GoToBack()
        {
            ApiConstants.IsPrescList = false;
            ApiConstants.ScheduleID = 0;
            ApiConstants.IsWithPrescription = true;
            Close(this);
        }
        MvxCommand _AddPrescription;
        public ICommand AddPrescription
        {
            get
            {
                _AddPrescription = _AddPrescription ?? new MvxCommand(GoToAddNewPrescription);
                return _AddPrescription;
            }
        }

        /// <summary>
        /// Resets every upload-prescription global, including the three shared lists, so the add
        /// screen starts empty. It sets IsPrescList to true before navigating.
        /// </summary>
        public void GoToAddNewPrescription()
        {
            ApiConstants.MyReportsDoctorID = 0;
            ApiConstants.UploadPrescriptionDoctorID = 0;
            ApiConstants.UploadPrescriptionDoctorDateFormate = "";
            ApiConstants.UploadPrescriptionDoctorName = "";
            ApiConstants.UploadPrescriptionDoctorDate = "";
            ApiConstants.UploadPrescriptionHospitalName = "";
            ApiConstants.UploadPrescriptionRemarks = "";
            ApiConstants.EditDoctorIdforPres = 0;
            ApiConstants.EditDoctorIdforPresAfterEdited = 0;
            ApiConstants.Global_MyReportsCaptionList_InView.Clear();
            ApiConstants.Global_UploadPrescriptionPhotoPathList.Clear();
            ApiConstants.ApiJArrUploadPrescriptionPhotoList.Clear();
            ApiConstants.DoctorCheckedFromUploadPrescriptionOtherDoctors = "";
            ApiConstants.IsPrescList = true;
            ShowViewModel<AddUploadPrescriptionViewModel>();
        }

        /// <summary>
        /// Syncs prescriptions with the server, applies inserts, deletes, status updates and
        /// attachment deletions to the local database, and then reloads MyPresList. The result is
        /// only the insert result; with no changes or when offline it returns false, though the
        /// list is still reloaded.
        /// </summary>
        public async Task<bool> GetMyPrescriptionsAsync()
        {
            logindetails = _userinfodbservices.GetUserLoginDetailsfromDB();
            bool _GetMyPreApicheck = false;
            JObject apiJarrRequestMyPres = new JObject();
            // Needs at least one login row. With none, this indexing throws before the internet
            // check and outside any try.
            apiJarrRequestMyPres.Add("UserId", logindetails[0].userid);
            apiJarrRequestMyPres.Add("LanguageType", "English");
            // Sends the stored refresh time of the last-refresh row with API id 149, so the server
            // can reply with changes since then.
            apiJarrRequestMyPres.Add("RefreshDateTime", _lastrefreshDBServices.SelectWithApiID(149)[0].lastupdateddate);//149
            var url = ApiConstants.GetMyMedicinePrescription;
            // Waits synchronously on the connectivity check's task.
            if (Utils.CheckInternet().Result)
            {
                try
                {
                    _FetchDataVisible = false;
                    RaisePropertyChanged(() => FetchDataVisible);
                    Prescriptionfromapi = await _iDoctorInfoApiServices.GetUserMyPrescriptionsListDetailsbyUserIDFromAPIAsync(apiJarrRequestMyPres, url);
                    // Treats the response as changed when any of the five lists is non-empty.
                    if ((Prescriptionfromapi.ObjMyMedicinePrescriptionList != null && Prescriptionfromapi.ObjMyMedicinePrescriptionList.Count > 0) ||
                        (Prescriptionfromapi.ObjMyPrescriptionAttachmentsList != null && Prescriptionfromapi.ObjMyPrescriptionAttachmentsList.Count > 0) ||
                        (Prescriptionfromapi.objPreAttachmentDeleteList != null && Prescriptionfromapi.objPreAttachmentDeleteList.Count > 0) ||
                        (Prescriptionfromapi.objMyPrescriptionUpdateList != null && Prescriptionfromapi.objMyPrescriptionUpdateList.Count > 0) ||
                        (Prescriptionfromapi.objMyPrescriptionDeleteList != null && Prescriptionfromapi.objMyPrescriptionDeleteList.Count > 0))

                    {
                        //For Updating last refreshDB
                        var apiRefreshDB = new lastrefreshapi();
                        apiRefreshDB.apiname = _lastrefreshDBServices.SelectWithApiID(149)[0].apiname;
                        apiRefreshDB.id = _lastrefreshDBServices.SelectWithApiID(149)[0].id;
                        // This insert result becomes the method's return value. The delete and
                        // update steps below don't affect it.
                        _GetMyPreApicheck = await _UserDoctorDbServices.InsertMyPrescriptionsbyUserIdListAsync(Prescriptionfromapi.ObjMyMedicinePrescriptionList);
                        // The refresh time is advanced from the first prescription row only when
                        // prescriptions came back. A response holding only deletes or updates
                        // leaves the stored time as it was.
                        if (Prescriptionfromapi.ObjMyMedicinePrescriptionList != null && Prescriptionfromapi.ObjMyMedicinePrescriptionList.Count > 0)
                        {
                            apiRefreshDB.lastupdateddate = Prescriptionfromapi.ObjMyMedicinePrescriptionList[0].RefreshDateTime;
                            _lastrefreshDBServices.UpdateLastRefresh(apiRefreshDB);
                        }
                        // Each apply step has its own try, so a failure in one still lets the
                        // later steps run.
                        try
                        {
                            if (Prescriptionfromapi.objMyPrescriptionDeleteList != null && Prescriptionfromapi.objMyPrescriptionDeleteList.Count > 0)
                            {
                                DeletePresList(Prescriptionfromapi.objMyPrescriptionDeleteList);
                            }
                        }
                        catch (Exception ex)
                        {
                            var s = ex.Message.ToString();
                        }
                        try
                        {
                            if (Prescriptionfromapi.objMyPrescriptionUpdateList != null && Prescriptionfromapi.objMyPrescriptionUpdateList.Count > 0)
                            {
                                UpdatePresList(Prescriptionfromapi.objMyPrescriptionUpdateList);
                            }
                        }
                        catch (Exception ex)
                        {
                            var s = ex.Message.ToString();
                        }
                        try
                        {
                            if (Prescriptionfromapi.objPreAttachmentDeleteList != null && Prescriptionfromapi.objPreAttachmentDeleteList.Count > 0)
                            {
                                DeletePrePhotoList(Prescriptionfromapi.objPreAttachmentDeleteList);
                            }
                        }
                        catch (Exception ex)
                        {
                            var s = ex.Message.ToString();
                        }
                        // Every branch ends by reloading MyPresList from the database, so the
                        // screen shows local data even after errors or without internet.
                        _FetchDataVisible = false;
                        RaisePropertyChanged(() => FetchDataVisible);
                        MyPresList = await UserDoctorDBServices.GetMyPrescriptionActiveListfromDB();
                    }
                    else
                    {
                        _FetchDataVisible = false;
                        RaisePropertyChanged(() => FetchDataVisible);
                        MyPresList = await UserDoctorDBServices.GetMyPrescriptionActiveListfromDB();
                    }
                }
                catch (Exception ex)
                {
                    // Any error from the API call or from applying changes lands here. The list is
                    // still reloaded from the local database.
                    _FetchDataVisible = false;
                    RaisePropertyChanged(() => FetchDataVisible);
                    var s = ex.Message.ToString();
                    MyPresList = await UserDoctorDBServices.GetMyPrescriptionActiveListfromDB();
                }
            }
            else
            {
                _FetchDataVisible = false;
                RaisePropertyChanged(() => FetchDataVisible);
                MyPresList = await UserDoctorDBServices.GetMyPrescriptionActiveListfromDB();
                // Shows the toast only after the offline reload.
                ToastMessage("Please Check Internet...");
            }
            return _GetMyPreApicheck;
        }
        /// <summary>
        /// Deletes each listed attachment row by id on the shared connection. It returns false for
        /// an empty list. An exception stops the loop and returns false, and rows deleted before
        /// the failure stay deleted.
        /// </summary>
        public bool DeletePrePhotoList(IList<ObjPreAttachmentDeleteList> prephotolist)
        {
            bool _check = false;
            try
            {
                for (int i = 0; i < prephotolist.Count; i++)
                {
                    ApiConstants._gbconnection.Execute("delete from uploadprescriptionattachments where prescriptionattachmentid = ?", prephotolist[i].UploadPrescriptionAttachmentId);
                    _check = true;
                }
            }
            catch (Exception ex)
            {
                var s = ex.Message.ToString();
                _check = false;
            }
            return _check;
        }
        /// <summary>
        /// For each entry, removes the prescription row and then its attachments, matching both on
        /// the entry's MyMedicineId. Return rules match DeletePrePhotoList: false when empty or on
        /// the first exception.
        /// </summary>
        public bool DeletePresList(IList<ObjMyPrescriptionDeleteList> preslist)
        {
            bool _check = false;
            try
            {
                for (int i = 0; i < preslist.Count; i++)
                {
                    ApiConstants._gbconnection.Execute("delete from mymedicineprescription where PrescriptionID = ?", preslist[i].MyMedicineId);
                    ApiConstants._gbconnection.Execute("delete from uploadprescriptionattachments where prescriptionid = ?", preslist[i].MyMedicineId);

                    _check = true;
                }
            }
            catch (Exception ex)
            {
                var s = ex.Message.ToString();
                _check = false;
            }
            return _check;
        }
        /// <summary>
        /// Writes the new status name and status id onto each matching prescription row. It returns
        /// false when the list is empty or when any statement throws, and rows updated before the
        /// failure keep their changes.
        /// </summary>
        public bool UpdatePresList(IList<ObjMyPrescriptionUpdateList> preslist)
        {
            bool _check = false;
            try
            {
                for (int i = 0; i < preslist.Count; i++)
                {
                    ApiConstants._gbconnection.Execute("update mymedicineprescription set PrescriptionStatusName = ?, StatusID= ? where PrescriptionID = ?", preslist[i].PrescriptionStatusName, preslist[i].StatusID, preslist[i].MyMedicineId);

                    _check = true;
                }
            }
            catch (Exception ex)
            {
                var s = ex.Message.ToString();
                _check = false;
            }
            return _check;
        }
        /// <summary>
        /// Backing list shared by the radio command, the MyPresList getter, OnMyPresListClick and
        /// GetMedListFromDB.
        /// </summary>
        private List<mymedicineprescription> _MyPrescriptionList = new List<mymedicineprescription>();
        /// <summary>
        /// The getter has side effects. Each read resets every row's visibility flags. When
        /// ApiConstants.MyMedicineId is non-zero, it checks the matching row and copies that row's
        /// doctor name, user id and problem details here. Rows that don't match are not unchecked
        /// by the getter.
        /// </summary>
        public List<mymedicineprescription> MyPresList 
        {
            get
            {
                if (_MyPrescriptionList != null && _MyPrescriptionList.Count > 0)
                {
                    foreach (var item in _MyPrescriptionList)
                    {
                        item.IsNewSchevisible = true;
                        item.IsOrderMedVisible = false;
                        item.IsFromPrescRadChec = false;
                        if (ApiConstants.MyMedicineId != 0)
                        {
                            if ((item.PrescriptionID) == (ApiConstants.MyMedicineId))
                            {
                                // Writes the backing fields directly rather than using the
                                // setters. The notifications are raised separately just below.
                                _doctorname = item.DoctorName;
                                UserID = item.UserId;
                                _problemdetails = item.ProblemDetails;
                                item.RadChecked = true;
                            }
                            // These notifications are raised once per row while MyMedicineId is
                            // set, not once per read.
                            RaisePropertyChanged(() => DoctorName);
                            RaisePropertyChanged(() => ProblemDetails);
                        }
                    }
                }
               
                return _MyPrescriptionList;
            }
            // Replaces the list and notifies. The stored selection is applied when the getter next
            // runs.
            set
            {
                _MyPrescriptionList = value;
                RaisePropertyChanged(() => MyPresList);
            }
        }
        MvxCommand<mymedicineprescription> _MyPresListClick;
        public ICommand MyPresListClick
        {
            get
            {
                _MyPresListClick = _MyPresListClick ?? new MvxCommand<mymedicineprescription>(OnMyPresListClick);
                return _MyPresListClick;
            }
        }

        /// <summary>
        /// Stores the tapped row's MyMedicineId as the global selection and sets IsPrescList. It
        /// updates RadChecked on each row by comparing PrescriptionID with that id, copying the
        /// user id from a match, and then opens ViewMyPrescriptionViewModel.
        /// </summary>
        private void OnMyPresListClick(mymedicineprescription item)
        {
            ApiConstants.MyMedicineId = item.MyMedicineId;
            ApiConstants.IsPrescList = true;
            if (_MyPrescriptionList != null && _MyPrescriptionList.Count > 0)
            {
                foreach (var item1 in _MyPrescriptionList)
                {
                    item.IsNewSchevisible = true;
                    item.IsOrderMedVisible = false;
                    item.IsFromPrescRadChec = false;
                    if ((item1.PrescriptionID) == (ApiConstants.MyMedicineId))
                    {
                        UserID = item1.UserId;
                        item1.RadChecked = true;
                    }
                    else
                    {
                        item1.RadChecked = false;
                    }
                }
            }
            ShowViewModel<ViewMyPrescriptionViewModel>();
        }
        MvxCommand _NextClick;
        public ICommand NextClick
        {
            get
            {
                _NextClick = _NextClick ?? new MvxCommand(GoToMedicine);
                return _NextClick;
            }
        }
        /// <summary>
        /// Validates before the schedule can be saved, then raises FromViewModel through
        /// CallingForLoader instead of saving here. Without a prescription (IsWithPrescription
        /// false), it clears MyMedicineId and needs a non-empty doctor name. With one, it needs a
        /// non-zero MyMedicineId.
        /// </summary>
        public void GoToMedicine()
        {
            // The user id comes from the first login row when one exists. Otherwise it keeps the
            // value copied from the selected prescription.
            logindetails = _userinfodbservices.GetUserLoginDetailsfromDB();
            if (logindetails.Count > 0)
            {
                UserID = logindetails[0].userid;
            }
            try
            {
                // Null name and details become empty text, so the checks below and the later save
                // request never see null.
                if (_doctorname == null)
                {
                    _doctorname = "";
                    DoctorName = "";
                    RaisePropertyChanged(() => DoctorName);
                }
                if (_problemdetails == null)
                {
                    _problemdetails = "";
                    ProblemDetails = "";
                    RaisePropertyChanged(() => ProblemDetails);
                }
                if (ApiConstants.IsWithPrescription == false)
                {
                    ApiConstants.MyMedicineId = 0;
                    // After the normalisation above, _doctorname can't be null here, so the
                    // empty-string test decides. Example: with IsWithPrescription false and no
                    // name typed, the toast shows and the method returns.
                    if (_doctorname != null)
                    {
                        if (_doctorname != "")
                        {
                            ApiConstants.MyMedicineId = 0;
                            CallingForLoader();
                        }
                        else
                        {
                            ToastMessage("Please Enter DoctorName");
                            return;
                        }
                    }
                    else
                    {
                        ToastMessage("Please Enter DoctorName");
                        return;
                    }
                }
                else
                {
                    // In prescription mode, a zero MyMedicineId means nothing is selected, so the
                    // method stops with a toast.
                    if (ApiConstants.MyMedicineId == 0)
                    {
                        ToastMessage("Please select prescription");
                        return;
                    }
                    else
                    {
                        CallingForLoader();
                    }
                }

            }
            catch (Exception ex)
            {
                var s = ex.Message.ToString();
            }
        }
        /// <summary>
        /// Reapplies the stored selection to the current rows, as the MyPresList getter does. It
        /// only runs when the list is non-empty and MyMedicineId is non-zero.
        /// </summary>
        public void GetMedListFromDB()
        {
            if (_MyPrescriptionList != null && _MyPrescriptionList.Count > 0 && ApiConstants.MyMedicineId != 0)
            {
                foreach (var item in _MyPrescriptionList)
                {
                    item.IsNewSchevisible = true;
                    item.IsOrderMedVisible = false;
                    item.IsFromPrescRadChec = false;
                    if ((item.PrescriptionID) == (ApiConstants.MyMedicineId))
                    {
                        _doctorname = item.DoctorName;
                        UserID = item.UserId;
                        _problemdetails = item.ProblemDetails;
                        item.RadChecked = true;
                    }
                    RaisePropertyChanged(() => DoctorName);
                    RaisePropertyChanged(() => ProblemDetails);
                }
            }
        }


        /// <summary>
        /// Posts a new schedule with ScheduleId 0, the current doctor name, problem details and
        /// selected MyMedicineId. On success it clears the entry fields, stores the returned NewID
        /// in ApiConstants.ScheduleID, restores IsWithPrescription, closes this screen and opens
        /// MedSchedListViewModel. Otherwise it shows the server error or an offline toast.
        /// Exceptions are swallowed and the method returns false.
        /// </summary>
        public async Task<bool> SaveNewSchedule()
        {
            bool _Check = false;
            logindetails = _userinfodbservices.GetUserLoginDetailsfromDB();
            if (logindetails.Count > 0)
            {
                UserID = logindetails[0].userid;
            }
            string url = ApiConstants.SaveSchedules;
            JObject jobj = new JObject();
            jobj.Add("ScheduleId", 0);
            jobj.Add("UserId", UserID);
            jobj.Add("DoctorName", _doctorname);
            jobj.Add("ProblemDetails", _problemdetails);
            jobj.Add("MyMedicineId", ApiConstants.MyMedicineId);
            jobj.Add("CreatedBy", UserID);
            jobj.Add("UpdatedBy", UserID);
            try
            {
                if (Utils.CheckInternet().Result)
                {
                    // Calls a static SaveNewSchedule on DoctorInfoApiServices, not the injected
                    // _iDoctorInfoApiServices.
                    var NewSchResultfromApi = await CynoRex.Services.WebApi.WebApiServices.DoctorInfoApiServices.SaveNewSchedule(jobj, url);
                    if (NewSchResultfromApi.IsSuccessful)
                    {
                        _Check = true;
                        _doctorname = "";
                        _problemdetails = "";
                        // Clearing the fields and user id means a later save from this instance
                        // starts without the previous entry.
                        UserID = 0;
                        RaisePropertyChanged(() => DoctorName);
                        RaisePropertyChanged(() => ProblemDetails);
                        ApiConstants.IsWithPrescription = true;
                        ApiConstants.ScheduleID = NewSchResultfromApi.NewID;
                        Close(this);
                        ShowViewModel<MedSchedListViewModel>();
                    }
                    else
                    {
                        _Check = false;
                        ToastMessage(NewSchResultfromApi.ErrorMessage.ToString());
                    }
                }
                else
                {
                    _Check = false;
                    ToastMessage("Please Check Internet...");
                }
            }
            catch (Exception ex)
            {
                _Check = false;
                var s = ex.Message.ToString();
            }
            return _Check;
        }

        /// <summary>
        /// Signature for FromViewModel handlers. Only the sender and empty arguments are passed.
        /// </summary>
        public delegate void ClickDoneEvent(object sender, EventArgs args);

        /// <summary>
        /// The event is static, so it is shared by every instance. A handler stays attached after
        /// this view model closes until it is removed.
        /// </summary>
        public static event ClickDoneEvent FromViewModel;
        protected virtual void OnCalForLoader()
        {
            // Does nothing when no handler is attached.
            FromViewModel?.Invoke(this, EventArgs.Empty);
        }
        /// <summary>
        /// Public entry for raising FromViewModel. GoToMedicine calls it once validation passes.
        /// </summary>
        public void CallingForLoader()
        {
            this.OnCalForLoader();
        }
    }
}
