/*
 * Drives a popup for adding or editing a named medicine timing. The constructor loads the
 * signed-in user from the local database and, when editing, pre-fills the name and a 12-hour time
 * from a system or custom timing row. UpdateCustomTimingsScheduleList validates the entries, posts
 * one timing record to the server, and on success starts one of two refresh methods. Those methods
 * download the user's timings, insert or update them locally, move the stored refresh date forward
 * and navigate away. Control flow relies on static ApiConstants values set by the screen that
 * opened the popup, and the refresh methods reset several of them before leaving.
 */
namespace CynoRex.ViewModels.Medicines
{
    using MvvmCross.Platform;
    using CynoRex.Models;
    using CynoRex.Models.WebApiModelAsync;
    using CynoRex.PCLUtils;
    using CynoRex.Services.DataBase.DBInterfaces;
    using CynoRex.Services.DataBase.DBServices;
    using CynoRex.Services.DataBase.MasterTables;
    using CynoRex.Services.DataBase.Tables;
    using CynoRex.Services.WebApi.WebApiInterfaces;
    using MvvmCross.Core.ViewModels;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public class UserCustomTimingspopupViewModel : MvxViewModel
    {
        private readonly IUserInfoApiServices _userInfoAPIservices;
        private readonly IUserInfoDBServices _userInfoDBservices;
        private readonly ILastRefreshDBServices _lastrefreshDBServices;
        private readonly IDoctorInfoApiServices _iDoctorInfoApiServices;
        private readonly IJalriVikDBServices _jalriVikdbservices;
        private string ToastMsg;

        private string _TimingsName;
        private string _userTime;
        private bool InternetStatus = Utils.CheckInternet().Result;
        /// <summary>
        /// Filled by the constructor only when editing a system timing.
        /// </summary>
        List<rxtimingsmaster> CustomTimings = new List<rxtimingsmaster>();
        /// <summary>
        /// Filled by the constructor only when editing a custom timing.
        /// </summary>
        List<userRxtimingslist> UCustomTimings = new List<userRxtimingslist>();
        /// <summary>
        /// Filled together with UsersTimesN by name lookups at the start of each save.
        /// </summary>
        List<rxtimingsmaster> MastersTimesN = new List<rxtimingsmaster>();
        List<userRxtimingslist> UsersTimesN = new List<userRxtimingslist>();
        List<userlogindetails> logindetails = new List<userlogindetails>();
        /// <summary>
        /// Holds the most recent server response for user timings. Both refresh methods fill it and
        /// then read it, so if a fetch is skipped the save check sees the earlier contents.
        /// </summary>
        private GetMyMedicinesPrescriptionListModel UserrxtimingsList = new GetMyMedicinesPrescriptionListModel();
        /// <summary>
        /// Every request built later reads logindetails[0], so GetLoginDetails must find at least
        /// one login row. Edit mode is chosen from ApiConstants.FromEditCustom plus MasterType:
        /// "System" reads the master timing by RxTimingId, and "Custom" reads the user timing by
        /// UserRxTimingId. Any other combination leaves the name and time empty for a new entry.
        /// </summary>
        public UserCustomTimingspopupViewModel(IJalriVikDBServices jalriVikdbservices, IDoctorInfoApiServices DoctorInfoApiServices, IUserInfoApiServices userInfoAPIservices, IUserInfoDBServices userInfoDBservices, ILastRefreshDBServices lastrefreshDBServices)
        {
            _userInfoAPIservices = userInfoAPIservices;
            _userInfoDBservices = userInfoDBservices;
            _lastrefreshDBServices = lastrefreshDBServices;
            _iDoctorInfoApiServices = DoctorInfoApiServices;
            _jalriVikdbservices = jalriVikdbservices;
            GetLoginDetails();
            if (ApiConstants.FromEditCustom && ApiConstants.MasterType == "System")
            {
                // Only the first returned row is used, so the lookup is expected to return at
                // least one.
                CustomTimings = JalriVikDBServices.GetRxTimingsById(ApiConstants.RxTimingId);
                TimingsName = CustomTimings[0].RxTimingName;
                // Converts the stored 24-hour value to 12-hour text. "14:05" gives hr 14, which
                // becomes 2 with PM; "00:30" becomes 12 with AM; "12:00" keeps 12 and switches to
                // PM. TimeSpan.Parse throws on text it cannot read, and the constructor does not
                // catch that.
                var time = TimeSpan.Parse(CustomTimings[0].RxMasterTime);
                int hr = time.Hours;
                int min = time.Minutes;
                string am_pm = "AM";
                if (hr == 0)
                {
                    hr = 12;
                }
                else if (hr == 12)
                {
                    am_pm = "PM";
                }
                else if (hr > 12)
                {
                    hr -= 12;
                    am_pm = "PM";
                }

                // Both parts are zero-padded to two digits, so 9 hours 5 minutes is shown as
                // "09:05 AM".
                UserTime = string.Format("{0}:{1} {2}", hr.ToString().PadLeft(2, '0'), min.ToString().PadLeft(2, '0'), am_pm);
            }
            else if (ApiConstants.FromEditCustom && ApiConstants.MasterType == "Custom")
            {
                // Same conversion as the system branch, but read from the user's own timing row.
                UCustomTimings = JalriVikDBServices.GetUserRxTimingsById(ApiConstants.UserRxTimingId);
                TimingsName = UCustomTimings[0].userRxTimingName;
                var time = TimeSpan.Parse(UCustomTimings[0].userRxTime);
                int hr = time.Hours;
                int min = time.Minutes;
                string am_pm = "AM";
                if (hr == 0)
                {
                    hr = 12;
                }
                else if (hr == 12)
                {
                    am_pm = "PM";
                }
                else if (hr > 12)
                {
                    hr -= 12;
                    am_pm = "PM";
                }

                UserTime = string.Format("{0}:{1} {2}", hr.ToString().PadLeft(2, '0'), min.ToString().PadLeft(2, '0'), am_pm);
            }
        }
        /// <summary>
        /// Refills logindetails from the local database. The constructor calls it first so the user
        /// id is ready for every request built later.
        /// </summary>
        public void GetLoginDetails()
        {
            logindetails = _userInfoDBservices.GetUserLoginDetailsfromDB();
        }
        /// <summary>
        /// Bound to the name field. Raising the change lets the view show the value the constructor
        /// pre-fills.
        /// </summary>
        public string TimingsName
        {
            set
            {
                _TimingsName = value;
                RaisePropertyChanged(() => TimingsName);
            }
            get { return _TimingsName; }
        }
        /// <summary>
        /// Holds the displayed 12-hour text, but a save replaces it with ApiConstants.Reg_Timings
        /// before sending.
        /// </summary>
        public string UserTime
        {
            get { return _userTime; }
            set
            {
                _userTime = value;
                RaisePropertyChanged(() => UserTime);
            }
        }
        /// <summary>
        /// Downloads the user's timings after a successful add, stores them with an insert and
        /// leaves the popup. Because it is async void, callers cannot await it or observe its
        /// exceptions, so UpdateCustomTimingsScheduleList reports success while this is still
        /// running.
        /// </summary>
        public async void GetUserRxTimingsScheduleList()
        {
            string requestUrl = ApiConstants.GetUserRxTimingsURL;
            JObject jObjrxtimings = new JObject();
            jObjrxtimings.Add("UserID", logindetails[0].userid);
            jObjrxtimings.Add("LanguageType", "English");
            // The request sends the last refresh date stored under API id 161. The same row is
            // rewritten below with the date from the response, so the next call sends that newer
            // date.
            jObjrxtimings.Add("RefreshDateTime", _lastrefreshDBServices.SelectWithApiID(161)[0].lastupdateddate);
            try
            {
                // .Result blocks on the connectivity check. When offline, only a toast is shown
                // and the method falls through to the save step with whatever UserrxtimingsList
                // already holds.
                if (Utils.CheckInternet().Result)
                {
                    UserrxtimingsList = await _iDoctorInfoApiServices.GetUserMyPrescriptionsListDetailsbyUserIDFromAPIAsync(jObjrxtimings, requestUrl);
                }
                else
                {
                    ToastMessage("Please Check Internet...");
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
            try
            {
                // Saving and navigation happen only when the response carries at least one timing;
                // otherwise the popup stays open with no message.
                if (UserrxtimingsList.objUserRxTimingsList.Count > 0 && UserrxtimingsList.objUserRxTimingsList != null)
                {
                    await _jalriVikdbservices.InsertUserRxTimingsListAsync(UserrxtimingsList);
                    lastrefreshapi Timings = new lastrefreshapi();
                    Timings.apiname = _lastrefreshDBServices.SelectWithApiID(161)[0].apiname;
                    Timings.id = _lastrefreshDBServices.SelectWithApiID(161)[0].id;
                    // Only the first entry's RefreshDateTime is stored as the new refresh date.
                    Timings.lastupdateddate = UserrxtimingsList.objUserRxTimingsList[0].RefreshDateTime;
                    _lastrefreshDBServices.UpdateLastRefresh(Timings);
                    ToastMessage("Timings Added Successfully...");
                    // The return target depends on which screen opened the popup. Most branches
                    // clear TimingnavigatingFrom, FromEditCustom and FromSettingsMed so the next
                    // popup starts fresh. "EditCustomTimings" clears none of them,
                    // "EditMedicineCustomTimings" keeps TimingnavigatingFrom, and
                    // "AddCustomTimingsfromEdit" clears only TimingnavigatingFrom, leaving the
                    // others set when the list screen reopens.
                    if (ApiConstants.TimingnavigatingFrom == "AddMedfrmScheduleView")
                    {
                        ApiConstants.TimingnavigatingFrom = "";
                        ApiConstants.FromEditCustom = false;
                        ApiConstants.FromSettingsMed = false;
                        Close(this);
                        ShowViewModel<AddMedicineforScheduleViewModel>();

                    }
                    else if (ApiConstants.TimingnavigatingFrom == "ScheduledMedEditView")
                    {
                        ApiConstants.TimingnavigatingFrom = "";
                        ApiConstants.FromEditCustom = false;
                        ApiConstants.FromSettingsMed = false;
                        Close(this);
                        ShowViewModel<ScheduledMedicineEditViewModel>();
                    }
                    else if (ApiConstants.TimingnavigatingFrom == "MyMedSchedulesviasettings")
                    {
                        ApiConstants.TimingnavigatingFrom = "";
                        ApiConstants.FromEditCustom = false;
                        ApiConstants.FromSettingsMed = false;
                        Close(this);
                        ShowViewModel<UserMedicineScheduleTimingsViewModel>();
                    }
                    else if (ApiConstants.TimingnavigatingFrom == "EditCustomTimings")
                    {
                        Close(this);
                        ShowViewModel<Edit_CustomTimings_ListViewModel>();
                    }
                    else if (ApiConstants.TimingnavigatingFrom == "EditMedicineCustomTimings")
                    {
                        ApiConstants.FromEditCustom = false;
                        ApiConstants.FromSettingsMed = false;
                        Close(this);
                        ShowViewModel<Edit_CustomTimings_ListViewModel>();
                    }
                    else if (ApiConstants.TimingnavigatingFrom == "EditMedicine")
                    {
                        ApiConstants.TimingnavigatingFrom = "";
                        ApiConstants.FromEditCustom = false;
                        ApiConstants.FromSettingsMed = false;
                        Close(this);
                        ShowViewModel<ScheduledMedicineEditViewModel>();
                    }
                    else if (ApiConstants.TimingnavigatingFrom == "AddCustomTimingsfromEdit")
                    {
                        ApiConstants.TimingnavigatingFrom = "";
                        Close(this);
                        ShowViewModel<Edit_CustomTimings_ListViewModel>();
                    }
                    else if (ApiConstants.FromSettingsMed)
                    {
                        ApiConstants.FromEditCustom = false;
                        ApiConstants.FromSettingsMed = false;
                        ApiConstants.TimingnavigatingFrom = "";
                        Close(this);
                        ShowViewModel<UserMedicineScheduleTimingsViewModel>();
                    }
                    else
                    {
                        ApiConstants.FromEditCustom = false;
                        ApiConstants.FromSettingsMed = false;
                        ApiConstants.TimingnavigatingFrom = "";
                        Close(this);
                        ShowViewModel<AddMedicineforScheduleViewModel>();
                    }
                }

            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
        }
        /// <summary>
        /// Same flow as GetUserRxTimingsScheduleList, but it calls UpdateUserRxTimingsListAsync and
        /// shows a different toast. UpdateCustomTimingsScheduleList picks it when an existing
        /// custom timing is being edited. Any change to one method's navigation or refresh handling
        /// likely needs the same change here.
        /// </summary>
        public async void GetUserRxTimingsScheduleListU()
        {
            string requestUrl = ApiConstants.GetUserRxTimingsURL;
            JObject jObjrxtimings = new JObject();
            jObjrxtimings.Add("UserID", logindetails[0].userid);
            jObjrxtimings.Add("LanguageType", "English");
            jObjrxtimings.Add("RefreshDateTime", _lastrefreshDBServices.SelectWithApiID(161)[0].lastupdateddate);
            try
            {
                if (Utils.CheckInternet().Result)
                {
                    UserrxtimingsList = await _iDoctorInfoApiServices.GetUserMyPrescriptionsListDetailsbyUserIDFromAPIAsync(jObjrxtimings, requestUrl);
                }
                else
                {
                    ToastMessage("Please check Internet...");
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
            try
            {
                // Same guard as the add path: no timings in the response means no local update and
                // no navigation.
                if (UserrxtimingsList.objUserRxTimingsList.Count > 0 && UserrxtimingsList.objUserRxTimingsList != null)
                {
                    await _jalriVikdbservices.UpdateUserRxTimingsListAsync(UserrxtimingsList);
                    lastrefreshapi Timings = new lastrefreshapi();
                    Timings.apiname = _lastrefreshDBServices.SelectWithApiID(161)[0].apiname;
                    Timings.id = _lastrefreshDBServices.SelectWithApiID(161)[0].id;
                    Timings.lastupdateddate = UserrxtimingsList.objUserRxTimingsList[0].RefreshDateTime;
                    _lastrefreshDBServices.UpdateLastRefresh(Timings);
                    // The navigation table below mirrors the add path branch for branch, including
                    // which shared flags each branch clears.
                    ToastMessage("Timings Updated Successfully");
                    if (ApiConstants.TimingnavigatingFrom == "AddMedfrmScheduleView")
                    {
                        ApiConstants.TimingnavigatingFrom = "";
                        ApiConstants.FromEditCustom = false;
                        ApiConstants.FromSettingsMed = false;
                        Close(this);
                        ShowViewModel<AddMedicineforScheduleViewModel>();

                    }
                    else if (ApiConstants.TimingnavigatingFrom == "ScheduledMedEditView")
                    {
                        ApiConstants.TimingnavigatingFrom = "";
                        ApiConstants.FromEditCustom = false;
                        ApiConstants.FromSettingsMed = false;
                        Close(this);
                        ShowViewModel<ScheduledMedicineEditViewModel>();
                    }
                    else if (ApiConstants.TimingnavigatingFrom == "MyMedSchedulesviasettings")
                    {
                        ApiConstants.TimingnavigatingFrom = "";
                        ApiConstants.FromEditCustom = false;
                        ApiConstants.FromSettingsMed = false;
                        Close(this);
                        ShowViewModel<UserMedicineScheduleTimingsViewModel>();
                    }
                    else if (ApiConstants.TimingnavigatingFrom == "EditCustomTimings")
                    {
                        Close(this);
                        ShowViewModel<Edit_CustomTimings_ListViewModel>();
                    }
                    else if (ApiConstants.TimingnavigatingFrom == "EditMedicineCustomTimings")
                    {
                        ApiConstants.FromEditCustom = false;
                        ApiConstants.FromSettingsMed = false;
                        Close(this);
                        ShowViewModel<Edit_CustomTimings_ListViewModel>();
                    }
                    else if (ApiConstants.TimingnavigatingFrom == "EditMedicine")
                    {
                        ApiConstants.TimingnavigatingFrom = "";
                        ApiConstants.FromEditCustom = false;
                        ApiConstants.FromSettingsMed = false;
                        Close(this);
                        ShowViewModel<ScheduledMedicineEditViewModel>();
                    }
                    else if (ApiConstants.TimingnavigatingFrom == "AddCustomTimingsfromEdit")
                    {
                        ApiConstants.TimingnavigatingFrom = "";
                        Close(this);
                        ShowViewModel<Edit_CustomTimings_ListViewModel>();
                    }
                    else if (ApiConstants.FromSettingsMed)
                    {
                        ApiConstants.FromEditCustom = false;
                        ApiConstants.FromSettingsMed = false;
                        ApiConstants.TimingnavigatingFrom = "";
                        Close(this);
                        ShowViewModel<UserMedicineScheduleTimingsViewModel>();
                    }
                    else
                    {
                        ApiConstants.FromEditCustom = false;
                        ApiConstants.FromSettingsMed = false;
                        ApiConstants.TimingnavigatingFrom = "";
                        Close(this);
                        ShowViewModel<AddMedicineforScheduleViewModel>();
                    }
                }

            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
        }
        /// <summary>
        /// Validates the name and time, posts a single timing to the update-schedule endpoint, and
        /// on success starts the matching refresh method. Returns true only when the server reports
        /// success. A missing name, a missing time, no connection, a null response or any exception
        /// all give false.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> UpdateCustomTimingsScheduleList()
        {
            bool result = false;
            try
            {
                // Replaces the shared array on each call so the payload carries only this one
                // timing, with nothing left from an earlier save.
                ApiConstants.JAUserRxTimingsAdd = new JArray();
                if (ApiConstants.MasterType == "Custom")
                {
                    MastersTimesN = JalriVikDBServices.GetRxTimingsByTimeName(TimingsName);
                    UsersTimesN = JalriVikDBServices.GetUserRxInfoDetailsBYTimeName(TimingsName);
                }
                else
                {
                    MastersTimesN = JalriVikDBServices.GetRxTimingsByTimeName(TimingsName);
                    UsersTimesN = JalriVikDBServices.GetUserRxInfoDetailsBYTimeName(TimingsName);
                }
                JalriVikDBServices.GetRxTimingsByTime(ApiConstants.Reg_Timings);
                JalriVikDBServices.GetUserRxInfoDetailsBYTime(ApiConstants.Reg_Timings + ":00");
                // Nulls become empty strings so the checks below show a prompt instead of failing
                // on the comparison.
                if (TimingsName == null)
                {
                    TimingsName = "";
                }
                if (UserTime == null)
                {
                    UserTime = "";
                }
                // The time picked in the view arrives through ApiConstants.Reg_Timings and
                // replaces the displayed value, so the empty-time check tests Reg_Timings. Setting
                // the property also refreshes the bound view.
                UserTime = ApiConstants.Reg_Timings;
                if (TimingsName == "")
                {
                    ToastMessage("Please enter Name");
                }
                else if (UserTime == "")
                {
                    ToastMessage("Please select Timings");
                }
                else
                {
                    // Connectivity is checked here and again just before the call. Each failure
                    // gives false with its own toast.
                    if (Utils.CheckInternet().Result)
                    {
                        string requestUrl = ApiConstants.UpdateMedicineScheduleURL;
                        JObject jObj = new JObject();
                        // A custom timing passes its existing UserRxTimingsID. Any other master
                        // type sends 0 there, together with the system RxTimingID.
                        if (ApiConstants.MasterType == "Custom")
                        {
                            JObject jObjAdd = new JObject();
                            jObjAdd.Add("UserRxTimingsID", ApiConstants.UserRxTimingId);
                            jObjAdd.Add("UserID", logindetails[0].userid);
                            jObjAdd.Add("RxTimingID", ApiConstants.RxTimingId);
                            jObjAdd.Add("UserRxTiming", UserTime);
                            jObjAdd.Add("UserRxTimingName", TimingsName);
                            jObjAdd.Add("CreatedBy", logindetails[0].userid);
                            jObjAdd.Add("UpdatedBy", logindetails[0].userid);
                            jObjAdd.Add("IsEdit", true);
                            ApiConstants.JAUserRxTimingsAdd.Add(jObjAdd);
                        }
                        else
                        {
                            JObject jObjAdd = new JObject();
                            jObjAdd.Add("UserRxTimingsID", 0);
                            jObjAdd.Add("UserID", logindetails[0].userid);
                            jObjAdd.Add("RxTimingID", ApiConstants.RxTimingId);
                            jObjAdd.Add("UserRxTiming", UserTime);
                            jObjAdd.Add("UserRxTimingName", TimingsName);
                            jObjAdd.Add("CreatedBy", logindetails[0].userid);
                            jObjAdd.Add("UpdatedBy", logindetails[0].userid);
                            jObjAdd.Add("IsEdit", true);
                            ApiConstants.JAUserRxTimingsAdd.Add(jObjAdd);
                        }
                        // The single entry is still sent as an array under
                        // objUpdateMedicineSchedulesList.
                        jObj.Add("objUpdateMedicineSchedulesList", ApiConstants.JAUserRxTimingsAdd);

                        SuccessResult SaveUserRxTiming = new SuccessResult();
                        try
                        {
                            if (Utils.CheckInternet().Result)
                            {
                                SaveUserRxTiming = await _userInfoAPIservices.GetSuccessResultDetailsAsyncFromAPI(jObj, requestUrl);
                                // A null response leaves result false and shows no toast.
                                if (SaveUserRxTiming != null)
                                {
                                    if (SaveUserRxTiming.IsSuccessful)
                                    {
                                        // Uses the same test as the constructor. Only an edit of a
                                        // custom timing refreshes by update; every other success,
                                        // including a custom timing not opened for editing,
                                        // refreshes by insert.
                                        if (ApiConstants.FromEditCustom && ApiConstants.MasterType == "Custom")
                                        {
                                            // Started without await. result becomes true right
                                            // away, and navigation happens later, once the refresh
                                            // gets a non-empty list.
                                            GetUserRxTimingsScheduleListU();
                                        }
                                        else
                                        {
                                            GetUserRxTimingsScheduleList();
                                        }

                                        result = true;
                                    }
                                    else
                                    {
                                        // The failure text follows the same edit-versus-add test
                                        // as the refresh choice.
                                        result = false;
                                        if (ApiConstants.FromEditCustom && ApiConstants.MasterType == "Custom")
                                        {
                                            ToastMessage("Update Failed, Please Try Again...");
                                        }
                                        else
                                        {
                                            ToastMessage("Adding Failed, Please Try Again...");
                                        }
                                    }
                                }
                            }
                            else
                            {
                                result = false;
                                ToastMessage("Please Check Internet...");
                            }

                        }
                        catch (Exception ex)
                        {
                            result = false;
                            ex.Message.ToString();
                        }
                    }
                    else
                    {
                        result = false;
                        ToastMessage("Please connect to Internet...");
                    }
                }
            }
            catch (Exception ex)
            {
                result = false;
                ex.Message.ToString();
            }
            return result;
        }

        /// <summary>
        /// Resolves IErrorReporter from the MvvmCross container on every call and passes the text
        /// to it. Both error prompts and success notices go through here.
        /// </summary>
        public void ToastMessage(string error)
        {
            Mvx.Resolve<IErrorReporter>().ReportError(error);
        }
    }
}
