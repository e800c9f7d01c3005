using MvvmCross.Core.ViewModels;
using System.Windows.Input;
using System.Collections.Generic;
using CynoRex.Models.WebApiModelAsync;
using MvvmCross.Platform;
using System.Threading.Tasks;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.WebApi.WebApiInterfaces;
using MvvmCross.Plugins.Messenger;
using CynoRex.Messengers;
using System;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Linq;
using MvvmCross.Plugins.Sqlite;
using System.Globalization;
using CynoRex.ViewModels.Base;

namespace CynoRex.ViewModels
{
    public class MyScheduleMedicineViewModel : MvxViewModel
    {
        #region Variables
        private List<Schedulemedicinedata> _SchedulemedicinedataList = new List<Schedulemedicinedata>();
        private List<medicinedetails> _medicinedetailsList = new List<medicinedetails>();
        public List<Schedulemedicinedata> _schedulemedicinelist = new List<Schedulemedicinedata>();
        public List<Schedulemedicinedata> _schedulemedicinetiminglist = new List<Schedulemedicinedata>();
        public GetMyMedicinesPrescriptionListModel MyMedicinePrescriptionfromapi = new GetMyMedicinesPrescriptionListModel();
        private List<userlogindetails> logindetails = new List<userlogindetails>();
        #endregion

        #region Properties
        private string _DateofMedicine;
        public string DateofMedicine
        {
            get { return _DateofMedicine; }
            set { _DateofMedicine = value; RaisePropertyChanged(() => DateofMedicine); }
        }
        #endregion

        #region Rightarrow Property
        private MvxCommand _goRightarrow;
        public ICommand Rightarrow
        {
            get
            {
                _goRightarrow = _goRightarrow ?? new MvxCommand(RightarrowClick);
                return _goRightarrow;
            }
        }
        #endregion

        #region Leftarrow Property
        private MvxCommand _goLeftarrow;
        public ICommand Leftarrow
        {
            get
            {
                _goLeftarrow = _goLeftarrow ?? new MvxCommand(LeftarrowClick);
                return _goLeftarrow;
            }
        }
        #endregion

        #region Skipicon Property
        private MvxCommand _goSkipicon;
        public ICommand Skipicon
        {
            get
            {
                _goSkipicon = _goSkipicon ?? new MvxCommand(SkipiconClick);
                return _goSkipicon;
            }
        }
        #endregion

        #region Takeicon Property
        private MvxCommand _goTakeicon;
        public ICommand Takeicon
        {
            get
            {
                _goTakeicon = _goTakeicon ?? new MvxCommand(TakeiconClick);
                return _goTakeicon;
            }
        }
        #endregion

        #region CloseButton Property
        private MvxCommand _goCloseButton;
        public ICommand CloseButton
        {
            get
            {
                _goCloseButton = _goCloseButton ?? new MvxCommand(CloseButtonClick);
                return _goCloseButton;
            }
        }
        #endregion

        #region HomeButton Property
        private MvxCommand _goHomeButton;
        public ICommand HomeButton
        {
            get
            {
                _goHomeButton = _goHomeButton ?? new MvxCommand(ToHome);
                return _goHomeButton;
            }
        }
        #endregion

        #region MedicineScheduleTime
        private string _MedicineScheduleTime;
        public string MedicineScheduleTime
        {
            get { return _MedicineScheduleTime; }
            set { _MedicineScheduleTime = value; RaisePropertyChanged(() => MedicineScheduleTime); }
        }
        #endregion
        
        #region
        /// <summary>
        /// Clearing the shared start date makes the next opening of this screen start on today.
        /// </summary>
        public void CloseButtonClick()
        {
            ApiConstants.MyscheduleStartDate = "";
            ApiConstants.navigatingFrom = "";
            Close(this);
        }
        #endregion
        #region
        /// <summary>
        /// Clears the shared schedule state and raises FabClickDone before the screen closes and
        /// the main screen opens.
        /// </summary>
        public void ToHome()
        {
            ApiConstants.ScheduleID = 0;
            ApiConstants.MyscheduleStartDate = "";
            Callforview();
            ApiConstants.navigatingFrom = "";
            Close(this);
            ShowViewModel<MainViewModel>();
        }
        #endregion

        public delegate void FabClickDoneEvent(object sender, EventArgs args);
        public static event FabClickDoneEvent FabClickDone;
        protected virtual void OnFabClickDone()
        {
            if (FabClickDone != null)
                FabClickDone(this, EventArgs.Empty);
        }

        public void Callforview()
        {
            OnFabClickDone();
        }

        #region skipiconclick

        public delegate void LoadClickDoneEvent(object sender, EventArgs args);
        public static event LoadClickDoneEvent LoadClickDone;
        protected virtual void OnLoadClickDone()
        {
            if (LoadClickDone != null)
                LoadClickDone(this, EventArgs.Empty);
        }

        /// <summary>
        /// Skips one medicine on the shown day. MyRxRegularID must already have been set by
        /// SkipClickCommand, since the server call and the local update are both keyed on it.
        /// </summary>
        public async void SkipiconClick()
        {
            if (Utils.CheckInternet().Result)
            {
                ApiConstants.MyscheduleStartDate = DateofMedicine;
                // The date is parsed before any call, so a DateofMedicine that is not exactly
                // "dd-MM-yyyy" throws here. Storing it in MyscheduleStartDate lets a reopened
                // screen start on the same day.
                IFormatProvider culture = new CultureInfo("en-us", true);
                var date = DateTime.ParseExact(DateofMedicine, "dd-MM-yyyy", null);
                MedDateFormat = date.ToString("yyyy-MM-dd");
                var input = new ForgotPin();
                var obj = new JObject();
                // The server takes the date as "yyyy-MM-dd", for example 05-03-2024 becomes
                // 2024-03-05, while local rows keep "dd-MM-yyyy".
                obj.Add("MyRxRegularId", MyRxRegularID);
                obj.Add("MedicineScheduleDate", date.ToString("yyyy-MM-dd"));
                var strApi = ApiConstants.SkipScheduledMedicine;

                if (Utils.CheckInternet().Result)
                {
                    input = await _iMyScheduleMedicineApiServices.GetSaveDetailsAsyncFromAPI(obj, strApi);
                    if (input != null)
                    {
                        if (input.IsSuccessful)
                        {
                            // Local rows store MedicineScheduleDate as "dd-MM-yyyy", so the match
                            // uses DateofMedicine and not the converted date. SkipView is written
                            // as the text "False".
                            string qry = "update Schedulemedicinedata set MedicineStatus='Skip', MedicineStatusname='Skipped',SkipView=? where MedicineScheduleDate=? and MyRxRegularId = ?";
                            ApiConstants._gbconnection.Execute(qry, false.ToString(), DateofMedicine, MyRxRegularID);
                            // The list is reloaded from the local database so the skipped row
                            // shows its new status without another server call.
                            GetScheduleMedicineListFromLocal();
                            RaisePropertyChanged(() => SchedulemedicinedataList);
                            messengerMethods();
                        }
                        else if(input.ErrorMessage != null && input.ErrorMessage != "" && input.ErrorMessage != "null")
                        {
                            ToastMessage(input.ErrorMessage.ToString());
                        }
                        else
                        {
                            ToastMessage("Medicine Skipping Failed, Please Try Again...");
                        }
                    }
                }
                else
                {
                    ToastMessage("Please check internet...");
                }
            }
            else
            {
                ToastMessage("Please check internet...");
            }
            // This runs on every path, including the failure and no-internet ones, so the skip
            // subscription is refreshed even when nothing changed.
            messengerMethods();
        }

        /// <summary>
        /// Marks every dose for the shown day as taken for the logged-in user. logindetails must
        /// hold at least one row, or indexing it throws.
        /// </summary>
        public async void TakeiconClick()
        {
            if(Utils.CheckInternet().Result)
            {
                // This is set before the reopen below, so the new instance's constructor opens on
                // this same day instead of today.
                ApiConstants.MyscheduleStartDate = DateofMedicine;
                IFormatProvider culture = new CultureInfo("en-us", true);
                var date = DateTime.ParseExact(DateofMedicine, "dd-MM-yyyy", null);
                MedDateFormat = date.ToString("yyyy-MM-dd");
                var input = new ForgotPin();
                var obj = new JObject();
                obj.Add("UserId", logindetails[0].userid.ToString());
                obj.Add("MedicineScheduleDate", date.ToString("yyyy-MM-dd"));
                var strApi = ApiConstants.UpdateAllMedicineScheduleStatusAsTaken;
                if (Utils.CheckInternet().Result)
                {
                    input = await _iMyScheduleMedicineApiServices.GetSaveDetailsAsyncFromAPI(obj, strApi);
                    if (input != null)
                    {
                        if (input.IsSuccessful)
                        {
                            ToastMessage("Taken All");
                            // Only MedicineScheduleDate is matched, so every local row for that
                            // day becomes 'Taken', whatever medicine it belongs to.
                            string qry = "update Schedulemedicinedata set MedicineStatus='Taken' where MedicineScheduleDate=?";
                            ApiConstants._gbconnection.Execute(qry, DateofMedicine);
                            messengerMethods();
                            // The screen closes and then opens a fresh copy of itself, so the new
                            // instance loads and formats the list again for the same day.
                            Close(this);
                            ShowViewModel<MyScheduleMedicineViewModel>();
                        }
                        else if (input.ErrorMessage != null && input.ErrorMessage != "" && input.ErrorMessage != "null")
                        {
                            ToastMessage(input.ErrorMessage.ToString());
                        }
                        else
                        {
                            ToastMessage("Medicine Taken Failed, Please Try Again...");
                        }
                    }
                }
                else
                {
                    ToastMessage("Please check internet");
                }
            }
            else
            {
                ToastMessage("Please check internet");
            }
        }

        public void ToastMessage(string error)
        {
            Mvx.Resolve<IErrorReporter>().ReportError(error);
        }
        #endregion

        #region SELECT MethodS

        /// <summary>
        /// Tries the server first. It returns true only when the server sent schedule rows and the
        /// list was filled from them. On false, the list is loaded from the local database and
        /// false is returned.
        /// </summary>
        public async Task<bool> GetMedScheduleListDate()
        {
            var retbool = false;
            try
            {
                if (!await GetMedScheuleListByDateAPI())
                {
                    retbool = false;
                    // This is the offline or empty-response path. It reads what an earlier sync
                    // stored for DateofMedicine.
                    SchedulemedicinedataList = MyScheduleMedicineDBServices.GetMediScheduleListByDateDB(DateofMedicine);
                    if (SchedulemedicinedataList.Count == 0)
                    {
                        // With no rows, View is turned off and NoList on. View is never set back
                        // to true in this class.
                        View = false;
                        NoList = true;
                    }
                    else
                    {
                        for (var i = 0; i < SchedulemedicinedataList.Count; i++)
                        {
                            var TimingStr1 = "";
                            _schedulemedicinelist = MyScheduleMedicineDBServices.GetMediScheduleTimingListDB(SchedulemedicinedataList[i].MyRxRegularId);
                            // The timing rows for one prescription cover every date, so they are
                            // narrowed to the same date as the row being shown.
                            _schedulemedicinetiminglist = _schedulemedicinelist.Where(y => y.MedicineScheduleDate == SchedulemedicinedataList[i].MedicineScheduleDate).ToList();
                            // The times are ordered as strings. This matches clock order only when
                            // they are zero-padded 24-hour values, for example "08:00" before
                            // "14:30".
                            _schedulemedicinetiminglist = _schedulemedicinetiminglist.OrderBy(x => x.MedicineScheduleTime).ToList();
                            for (var j = 0; j < _schedulemedicinetiminglist.Count; j++)
                            {
                                // This turns a 24-hour value into 12-hour text. For example,
                                // "14:05" gives "02:05 PM", "00:30" gives "12:30 AM" and "12:00"
                                // gives "12:00 PM". Any trailing comma is trimmed first, and a
                                // value TimeSpan cannot read throws.
                                var dt = TimeSpan.Parse(_schedulemedicinetiminglist[j].MedicineScheduleTime.Trim(','));
                                var hours = dt.Hours;
                                var minutes = dt.Minutes;
                                var am_pm = "AM";
                                if (hours == 0)
                                    hours = 12;
                                else if (hours == 12)
                                    am_pm = "PM";
                                else if (hours > 12)
                                {
                                    hours -= 12; am_pm = "PM";
                                }
                                var timings = string.Format("{0}:{1} {2}", hours.ToString().PadLeft(2, '0'), minutes.ToString().PadLeft(2, '0'), am_pm) + ",";
                                var STiming = timings;
                                // Each time is added with a trailing comma, for example "08:00
                                // AM,02:05 PM,". The final Trim removes the last comma.
                                TimingStr1 = TimingStr1 + STiming;
                            }
                            // The formatted text overwrites MedicineScheduleTime on the loaded row
                            // only. The database keeps the raw value.
                            SchedulemedicinedataList[i].MedicineScheduleTime = TimingStr1.Trim(',');
                        }
                        NoList = false;
                    }

                }
                else
                {
                    retbool = true;
                }
            }
            catch (Exception ex)
            {
                retbool = false;
                var error = ex.Message.ToString();
            }
            return retbool;
        }

        /// <summary>
        /// Moves the shown day forward by one. Both date forms are kept in step: "dd-MM-yyyy" for
        /// local lookups and "yyyy-MM-dd" for the server, for example 31-12-2024 becomes 01-01-2025
        /// and 2025-01-01. Loading is left to the view through the ScheLoader event.
        /// </summary>
        public void RightarrowClick()
        {
            {
                IFormatProvider culture = new CultureInfo("en-us", true);
                var date = DateTime.ParseExact(DateofMedicine, "dd-MM-yyyy", null);
                DateofMedicine = date.AddDays(1).ToString("dd-MM-yyyy");
                MedDateFormat = date.AddDays(1).ToString("yyyy-MM-dd");
                CallFromView();
            }
        }

        /// <summary>
        /// Moves the shown day back by one, keeping both date forms in step the same way as
        /// RightarrowClick.
        /// </summary>
        public void LeftarrowClick()
        {
            {
                IFormatProvider culture = new CultureInfo("en-us", true);
                var date = DateTime.ParseExact(DateofMedicine, "dd-MM-yyyy", null);
                DateofMedicine = date.AddDays(-1).ToString("dd-MM-yyyy");
                MedDateFormat = date.AddDays(-1).ToString("yyyy-MM-dd");
                CallFromView();
            }
        }

        private string _HelpTextActive;
        public string HelpTextActive
        {
            get { return _HelpTextActive; }
            set { _HelpTextActive = value; RaisePropertyChanged(() => HelpTextActive); }
        }

        /// <summary>
        /// Syncs all schedules using the general refresh timestamp, with no date filter. It throws
        /// if there is no refresh row for id 162 or no login row.
        /// </summary>
        public async void GetScheduleMedicineList()
        {
            var objmyschedulemedicine = new SchedulesModel();
            var objmyschedulemedicineST = new SchedulesModel();
            var obj = new JObject();
            obj.Add("UserId", logindetails[0].userid.ToString());
            obj.Add("LanguageType", "English");
            obj.Add("RefreshDateTime", _iLastRefreshDBServices.SelectWithApiID(162)[0].lastupdateddate);
            var strApi = ApiConstants.GetMedicineSchedule;
            try
            {
                objmyschedulemedicine = await _iMyScheduleMedicineApiServices.GetMySchedulemedicineListFromApi(obj, strApi);
            }
            catch (Exception ex)
            {
                var error = ex.Message.ToString();
            }
            try
            {
                if (objmyschedulemedicine != null)
                {
                    if (objmyschedulemedicine.objmedicineschedulelist.Count > 0 && objmyschedulemedicine.objmedicineschedulelist != null)
                    {
                        var lastref = new CynoRex.Services.DataBase.Tables.lastrefreshapi();
                        lastref.apiname = _iLastRefreshDBServices.SelectWithApiID(162)[0].apiname;
                        lastref.id = _iLastRefreshDBServices.SelectWithApiID(162)[0].id;
                        // The new refresh timestamp is taken from the first returned item and
                        // saved after the rows are inserted. If the insert throws, the timestamp
                        // stays where it was.
                        lastref.lastupdateddate = objmyschedulemedicine.objmedicineschedulelist[0].RefreshDateTime;
                        await _iMyScheduleMedicineDBServices.InsertScheduleMedicineDetailsAsync(objmyschedulemedicine);
                        _iLastRefreshDBServices.UpdateLastRefresh(lastref);
                        SchedulemedicinedataList = MyScheduleMedicineDBServices.GetMediScheduleListByDateDB(DateofMedicine);
                        if (SchedulemedicinedataList.Count == 0)
                        {
                            View = false;
                            NoList = true;
                        }
                        else
                        {
                            for (var i = 0; i < SchedulemedicinedataList.Count; i++)
                            {
                                var TimingStr1 = "";
                                _schedulemedicinelist = MyScheduleMedicineDBServices.GetMediScheduleTimingListDB(SchedulemedicinedataList[i].MyRxRegularId);
                                _schedulemedicinetiminglist = _schedulemedicinelist.Where(y => y.MedicineScheduleDate == SchedulemedicinedataList[i].MedicineScheduleDate).ToList();
                                _schedulemedicinetiminglist = _schedulemedicinetiminglist.OrderBy(x => x.MedicineScheduleTime).ToList();
                                for (var j = 0; j < _schedulemedicinetiminglist.Count; j++)
                                {
                                    var dt = TimeSpan.Parse(_schedulemedicinetiminglist[j].MedicineScheduleTime.Trim(','));
                                    var hours = dt.Hours;
                                    var minutes = dt.Minutes;
                                    var am_pm = "AM";
                                    if (hours == 0)
                                        hours = 12;
                                    else if (hours == 12)
                                        am_pm = "PM";
                                    else if (hours > 12)
                                    {
                                        hours -= 12; am_pm = "PM";
                                    }
                                    var timings = string.Format("{0}:{1} {2}", hours.ToString().PadLeft(2, '0'), minutes.ToString().PadLeft(2, '0'), am_pm) + ",";
                                    var STiming = timings;
                                    TimingStr1 = TimingStr1 + STiming;
                                }
                                SchedulemedicinedataList[i].MedicineScheduleTime = TimingStr1.Trim(',');
                            }
                            NoList = false;
                        }
                    }
                    else
                    {
                        // Nothing new came from the server, so the rows already stored locally are
                        // shown.
                        SchedulemedicinedataList = MyScheduleMedicineDBServices.GetMediScheduleListByDateDB(DateofMedicine);
                        if (SchedulemedicinedataList.Count == 0)
                        {
                            View = false;
                            NoList = true;
                        }
                        else
                        {
                            for (var i = 0; i < SchedulemedicinedataList.Count; i++)
                            {
                                _schedulemedicinelist = MyScheduleMedicineDBServices.GetMediScheduleTimingListDB(SchedulemedicinedataList[i].MyRxRegularId);
                                var TimingStr1 = "";
                                // This accumulator starts with a single space. Trim(',') removes
                                // only commas, so each formatted time string here keeps a leading
                                // space, for example " 08:00 AM,02:05 PM".
                                var TimingStr = " ";
                                _schedulemedicinetiminglist = _schedulemedicinelist.Where(y => y.MedicineScheduleDate == SchedulemedicinedataList[i].MedicineScheduleDate).ToList();
                                _schedulemedicinetiminglist = _schedulemedicinetiminglist.OrderBy(x => x.MedicineScheduleTime).ToList();
                                for (var j = 0; j < _schedulemedicinetiminglist.Count; j++)
                                {
                                    var dt = TimeSpan.Parse(_schedulemedicinetiminglist[j].MedicineScheduleTime.Trim(','));
                                    var hours = dt.Hours;
                                    var minutes = dt.Minutes;
                                    var am_pm = "AM";
                                    if (hours == 0)
                                        hours = 12;
                                    else if (hours == 12)
                                        am_pm = "PM";
                                    else if (hours > 12)
                                    {
                                        hours -= 12; am_pm = "PM";
                                    }
                                    TimingStr1 = string.Format("{0}:{1} {2}", hours.ToString().PadLeft(2, '0'), minutes.ToString().PadLeft(2, '0'), am_pm) + ",";
                                    TimingStr = TimingStr + TimingStr1;
                                }
                                SchedulemedicinedataList[i].MedicineScheduleTime = TimingStr.Trim(',');
                            }
                            NoList = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var error = ex.Message.ToString();
            }
        }

        /// <summary>
        /// Loads one day from the server and stores it locally. It returns true only when rows came
        /// back. This matches GetMedScheuleListByDateAPI step for step.
        /// </summary>
        public async Task<bool> GetScheduleMedicineListOnr()
        {
            var retbool = false;
            string fromdate = "";
            var lastrefredetails = LastRefreshDBServices.SelectLastRef(162);
            // A refresh timestamp stored for this exact date takes priority over the general one.
            // If neither exists, the request is sent with an empty RefreshDateTime.
            var schlastrefredetails = LastRefreshDBServices.SelectSchMedLastRef(162, DateofMedicine);
            if (schlastrefredetails.Count > 0 && schlastrefredetails != null)
            {
                fromdate = schlastrefredetails[0].lastupdateddate;
            }
            else if (lastrefredetails.Count > 0 && lastrefredetails != null)
            {
                fromdate = lastrefredetails[0].lastupdateddate;
            }
            var objmyschedulemedicine = new SchedulesModel();
            var objmyschedulemedicineST = new SchedulesModel();
            var obj = new JObject();
            obj.Add("UserId", logindetails[0].userid.ToString());
            obj.Add("LanguageType", "English");
            obj.Add("MedicineScheduleDate", MedDateFormat);
            obj.Add("RefreshDateTime", fromdate);
            var strApi = ApiConstants.GetMedicineSchedule;
            try
            {
                if (Utils.CheckInternet().Result)
                {
                    objmyschedulemedicine = await _iMyScheduleMedicineApiServices.GetMySchedulemedicineListFromApi(obj, strApi);

                }
                else
                {
                    retbool = false;
                    ToastMessage("Please Check Internet...");
                }
            }
            catch (Exception ex)
            {
                retbool = false;
                var error = ex.Message.ToString();
            }

            try
            {
                if (objmyschedulemedicine != null)
                {
                    if (objmyschedulemedicine.objmedicineschedulelist.Count > 0 && objmyschedulemedicine.objmedicineschedulelist != null)
                    {
                        var schlastref = new CynoRex.Services.DataBase.Tables.schedulelastreshapi();
                        // The per-date record reuses the name and id of the general refresh row,
                        // so lastrefredetails must not be empty when rows come back.
                        schlastref.apiname = lastrefredetails[0].apiname;
                        schlastref.id = lastrefredetails[0].id;
                        schlastref.scheddate = DateofMedicine;
                        await _iMyScheduleMedicineDBServices.InsertScheduleMedicineDetailsAsync(objmyschedulemedicine);
                        if (objmyschedulemedicine.objmedicineschedulelist.Count > 0 && objmyschedulemedicine.objmedicineschedulelist != null)
                        {
                            schlastref.lastupdateddate = objmyschedulemedicine.objmedicineschedulelist[0].RefreshDateTime;
                            LastRefreshDBServices.UpdateSchMedLastRefresh(schlastref);
                        }
                        SchedulemedicinedataList = MyScheduleMedicineDBServices.GetMediScheduleListByDateDB(DateofMedicine);
                        if (SchedulemedicinedataList.Count == 0)
                        {
                            View = false;
                            NoList = true;
                        }
                        else
                        {
                            for (var i = 0; i < SchedulemedicinedataList.Count; i++)
                            {
                                var TimingStr1 = "";
                                _schedulemedicinelist = MyScheduleMedicineDBServices.GetMediScheduleTimingListDB(SchedulemedicinedataList[i].MyRxRegularId);
                                _schedulemedicinetiminglist = _schedulemedicinelist.Where(y => y.MedicineScheduleDate == SchedulemedicinedataList[i].MedicineScheduleDate).ToList();
                                _schedulemedicinetiminglist = _schedulemedicinetiminglist.OrderBy(x => x.MedicineScheduleTime).ToList();
                                for (var j = 0; j < _schedulemedicinetiminglist.Count; j++)
                                {
                                    var dt = TimeSpan.Parse(_schedulemedicinetiminglist[j].MedicineScheduleTime.Trim(','));
                                    var hours = dt.Hours;
                                    var minutes = dt.Minutes;
                                    var am_pm = "AM";
                                    if (hours == 0)
                                        hours = 12;
                                    else if (hours == 12)
                                        am_pm = "PM";
                                    else if (hours > 12)
                                    {
                                        hours -= 12; am_pm = "PM";
                                    }
                                    var timings = string.Format("{0}:{1} {2}", hours.ToString().PadLeft(2, '0'), minutes.ToString().PadLeft(2, '0'), am_pm) + ",";
                                    var STiming = timings;
                                    TimingStr1 = TimingStr1 + STiming;
                                }
                                SchedulemedicinedataList[i].MedicineScheduleTime = TimingStr1.Trim(',');
                            }
                            NoList = false;
                        }
                        retbool = true;
                    }
                    else
                    {
                        retbool = false;
                    }
                }
                else
                {
                    retbool = false;
                }
            }
            catch (Exception ex)
            {
                retbool = false;
                var error = ex.Message.ToString();
            }

            return retbool;
        }

        /// <summary>
        /// Asks the server for one day's schedule since the last refresh. It saves the per-date
        /// refresh timestamp, inserts the rows and rebuilds the list. It returns false with no
        /// connection, on an error, or when no rows come back, and callers then fall back to local
        /// data.
        /// </summary>
        public async Task<bool> GetMedScheuleListByDateAPI()
        {
            var retbool = false;
            string fromdate = "";
            var lastrefredetails = LastRefreshDBServices.SelectLastRef(162);
            var schlastrefredetails = LastRefreshDBServices.SelectSchMedLastRef(162, DateofMedicine);
            if (schlastrefredetails.Count > 0 && schlastrefredetails != null)
            {
                fromdate = schlastrefredetails[0].lastupdateddate;
            }
            else if (lastrefredetails.Count > 0 && lastrefredetails != null)
            {
                fromdate = lastrefredetails[0].lastupdateddate;
            }
            // If there is no connection or the call throws, this stays as an empty model. The
            // check below then has no rows and returns false.
            var objmyscemedicine = new SchedulesModel();
            var objmyschedulemedicineST = new SchedulesModel();
            var obj = new JObject();
            obj.Add("UserId", logindetails[0].userid.ToString());
            obj.Add("LanguageType", "English");
            obj.Add("MedicineScheduleDate", MedDateFormat);
            obj.Add("RefreshDateTime", fromdate);
            var strApi = ApiConstants.GetMedicineSchedule;
            try
            {
                if (Utils.CheckInternet().Result)
                {
                    objmyscemedicine = await _iMyScheduleMedicineApiServices.GetMySchedulemedicineListFromApi(obj, strApi);
                }
                else
                {
                    retbool = false;
                    ToastMessage("Please Check Internet...");
                }
            }
            catch (Exception ex)
            {
                retbool = false;
                var error = ex.Message.ToString();
            }

            try
            {
                if (objmyscemedicine != null)
                {
                    if (objmyscemedicine.objmedicineschedulelist.Count > 0 && objmyscemedicine.objmedicineschedulelist != null)
                    {
                        var schlastref = new CynoRex.Services.DataBase.Tables.schedulelastreshapi();
                        schlastref.apiname = lastrefredetails[0].apiname;
                        schlastref.id = lastrefredetails[0].id;
                        schlastref.scheddate = DateofMedicine;
                        await _iMyScheduleMedicineDBServices.InsertScheduleMedicineDetailsAsync(objmyscemedicine);
                        if (objmyscemedicine.objmedicineschedulelist.Count > 0 && objmyscemedicine.objmedicineschedulelist != null)
                        {
                            schlastref.lastupdateddate = objmyscemedicine.objmedicineschedulelist[0].RefreshDateTime;
                            LastRefreshDBServices.UpdateSchMedLastRefresh(schlastref);
                        }

                        SchedulemedicinedataList = MyScheduleMedicineDBServices.GetMediScheduleListByDateDB(DateofMedicine);
                        if (SchedulemedicinedataList.Count == 0)
                        {
                            View = false;
                            NoList = true;
                        }
                        else
                        {
                            for (var i = 0; i < SchedulemedicinedataList.Count; i++)
                            {
                                var TimingStr1 = "";
                                _schedulemedicinelist = MyScheduleMedicineDBServices.GetMediScheduleTimingListDB(SchedulemedicinedataList[i].MyRxRegularId);
                                _schedulemedicinetiminglist = _schedulemedicinelist.Where(y => y.MedicineScheduleDate == SchedulemedicinedataList[i].MedicineScheduleDate).ToList();
                                _schedulemedicinetiminglist = _schedulemedicinetiminglist.OrderBy(x => x.MedicineScheduleTime).ToList();
                                for (var j = 0; j < _schedulemedicinetiminglist.Count; j++)
                                {
                                    var dt = TimeSpan.Parse(_schedulemedicinetiminglist[j].MedicineScheduleTime.Trim(','));
                                    var hours = dt.Hours;
                                    var minutes = dt.Minutes;
                                    var am_pm = "AM";
                                    if (hours == 0)
                                        hours = 12;
                                    else if (hours == 12)
                                        am_pm = "PM";
                                    else if (hours > 12)
                                    {
                                        hours -= 12; am_pm = "PM";
                                    }
                                    var timings = string.Format("{0}:{1} {2}", hours.ToString().PadLeft(2, '0'), minutes.ToString().PadLeft(2, '0'), am_pm) + ",";
                                    var STiming = timings;
                                    TimingStr1 = TimingStr1 + STiming;
                                }
                                SchedulemedicinedataList[i].MedicineScheduleTime = TimingStr1.Trim(',');
                            }
                            NoList = false;
                        }
                        retbool = true;
                    }
                    else
                    {
                        retbool = false;
                    }
                }
                else
                {
                    retbool = false;
                }
            }
            catch (Exception ex)
            {
                retbool = false;
                var error = ex.Message.ToString();
            }

            return retbool;
        }


        /// <summary>
        /// Rebuilds the shown list only from the local database for DateofMedicine, without a
        /// server call. It also refreshes the skip subscription.
        /// </summary>
        public void GetScheduleMedicineListFromLocal()
        {
            SchedulemedicinedataList = MyScheduleMedicineDBServices.GetMediScheduleListByDateDB(DateofMedicine);
            if (SchedulemedicinedataList.Count == 0)
            {
                View = false;
                NoList = true;
            }
            else
            {
                for (var i = 0; i < SchedulemedicinedataList.Count; i++)
                {
                    _schedulemedicinelist = MyScheduleMedicineDBServices.GetMediScheduleTimingListDB(SchedulemedicinedataList[i].MyRxRegularId);
                    var TimingStr1 = "";
                    // This starts with a space, as in GetScheduleMedicineList, so the shown time
                    // text keeps a leading space after the commas are trimmed.
                    var TimingStr = " ";
                    _schedulemedicinetiminglist = _schedulemedicinelist.Where(y => y.MedicineScheduleDate == SchedulemedicinedataList[i].MedicineScheduleDate).ToList();
                    _schedulemedicinetiminglist = _schedulemedicinetiminglist.OrderBy(x => x.MedicineScheduleTime).ToList();
                    for (var j = 0; j < _schedulemedicinetiminglist.Count; j++)
                    {
                        var dt = TimeSpan.Parse(_schedulemedicinetiminglist[j].MedicineScheduleTime.Trim(','));
                        var hours = dt.Hours;
                        var minutes = dt.Minutes;
                        var am_pm = "AM";
                        if (hours == 0)
                            hours = 12;
                        else if (hours == 12)
                            am_pm = "PM";
                        else if (hours > 12)
                        {
                            hours -= 12; am_pm = "PM";
                        }
                        TimingStr1 = string.Format("{0}:{1} {2}", hours.ToString().PadLeft(2, '0'), minutes.ToString().PadLeft(2, '0'), am_pm) + ",";
                        TimingStr = TimingStr + TimingStr1;
                    }
                    SchedulemedicinedataList[i].MedicineScheduleTime = TimingStr.Trim(',');
                }
                NoList = false;
            }
            messengerMethods();
        }
        #endregion

        #region View
        public bool _View;
        public bool View
        {
            get
            {
                return _View;
            }
            set
            {
                _View = value; RaisePropertyChanged(() => View);
            }
        }
        #endregion

        #region _NoList
        public bool _NoList;
        public bool NoList
        {
            get
            {
                return _NoList;
            }
            set
            {
                _NoList = value; RaisePropertyChanged(() => NoList);
            }
        }
        #endregion

        #region instruction

        private MvxCommand<Schedulemedicinedata> _SchedulemedicinedataListClick;
        public List<Schedulemedicinedata> SchedulemedicinedataList
        {
            get { return _SchedulemedicinedataList; }
            set { _SchedulemedicinedataList = value; RaisePropertyChanged(() => SchedulemedicinedataList); }
        }
        public ICommand SchedulemedicinedataListClick
        {
            get
            {
                _SchedulemedicinedataListClick = _SchedulemedicinedataListClick ?? new MvxCommand<Schedulemedicinedata>(MySchedulemedicinedataListClick);
                return _SchedulemedicinedataListClick;
            }
        }
        /// <summary>
        /// Passes the tapped row to the details screen through shared ApiConstants fields. The list
        /// is read again from the database, so ScheduleIDtemp is the row's index in the unformatted
        /// list, or -1 if its MedicineScheduleId is not found.
        /// </summary>
        private async void MySchedulemedicinedataListClick(Schedulemedicinedata item)
        {
            ApiConstants.MyscheduleStartDate = DateofMedicine;
            ApiConstants.MyMedicineScheduleId = item.MedicineScheduleId;
            ApiConstants.MyRxRegularIdForSch = item.MyRxRegularId;
            ApiConstants.MyMedicineId = item.PrescriptionId;
            var schedulemedListConstant = new List<Schedulemedicinedata>();
            ApiConstants.SchedulemedListConstant = MyScheduleMedicineDBServices.GetMediScheduleListByDateDB(DateofMedicine);
            ApiConstants.ScheduleIDtemp = ApiConstants.SchedulemedListConstant.ToList().FindIndex(x=>x.MedicineScheduleId == ApiConstants.MyMedicineScheduleId);
            ShowViewModel<MyScheduleMedicineDetailsViewModel>();
        }
        #endregion
        #region update flag
        /// <summary>
        /// Syncs prescription changes since the general refresh timestamp (id 149). Any exception,
        /// including a missing refresh or login row, is swallowed, so the screen loads anyway.
        /// </summary>
        public async void GetMyPrescriptionsAsync()
        {
            var obj = new JObject();
            obj.Add("UserId", logindetails[0].userid.ToString());
            obj.Add("LanguageType", "English");
            obj.Add("RefreshDateTime", _iLastRefreshDBServices.SelectWithApiID(149)[0].lastupdateddate);
            var strApi = ApiConstants.GetMyMedicinePrescription;
            try
            {
                MyMedicinePrescriptionfromapi = await _iDoctorInfoApiServices.GetUserMyPrescriptionsListDetailsbyUserIDFromAPIAsync(obj, strApi);
                
                if ((MyMedicinePrescriptionfromapi.ObjMyMedicinePrescriptionList != null && MyMedicinePrescriptionfromapi.ObjMyMedicinePrescriptionList.Count > 0) || (MyMedicinePrescriptionfromapi.ObjMyPrescriptionAttachmentsList != null && MyMedicinePrescriptionfromapi.ObjMyPrescriptionAttachmentsList.Count > 0) || (MyMedicinePrescriptionfromapi.objPreAttachmentDeleteList != null && MyMedicinePrescriptionfromapi.objPreAttachmentDeleteList.Count > 0) || (MyMedicinePrescriptionfromapi.objMyPrescriptionUpdateList != null && MyMedicinePrescriptionfromapi.objMyPrescriptionUpdateList.Count > 0) || (MyMedicinePrescriptionfromapi.objMyPrescriptionDeleteList != null && MyMedicinePrescriptionfromapi.objMyPrescriptionDeleteList.Count > 0))
                {
                    var lastref = new CynoRex.Services.DataBase.Tables.lastrefreshapi();
                    lastref.apiname = _iLastRefreshDBServices.SelectWithApiID(149)[0].apiname;
                    lastref.id = _iLastRefreshDBServices.SelectWithApiID(149)[0].id;
                    await _UserDoctorDbServices.InsertMyPrescriptionsbyUserIdListAsync(MyMedicinePrescriptionfromapi.ObjMyMedicinePrescriptionList);
                    // The timestamp moves forward only when new prescriptions came back. Batches
                    // that hold only updates or deletes leave it unchanged, so they may be fetched
                    // again next time.
                    if (MyMedicinePrescriptionfromapi.ObjMyMedicinePrescriptionList != null && MyMedicinePrescriptionfromapi.ObjMyMedicinePrescriptionList.Count > 0)
                    {
                        lastref.lastupdateddate = MyMedicinePrescriptionfromapi.ObjMyMedicinePrescriptionList[0].RefreshDateTime;
                        _iLastRefreshDBServices.UpdateLastRefresh(lastref);
                    }
                    // Deletes, updates and attachment deletes each have their own try, so a
                    // failure in one still lets the others run.
                    try
                    {
                        if (MyMedicinePrescriptionfromapi.objMyPrescriptionDeleteList.Count > 0 && MyMedicinePrescriptionfromapi.objMyPrescriptionDeleteList != null)
                        {
                            DeletePresList(MyMedicinePrescriptionfromapi.objMyPrescriptionDeleteList);
                        }
                    }
                    catch (Exception ex)
                    {
                        var error = ex.Message.ToString();
                    }
                    try
                    {
                        if (MyMedicinePrescriptionfromapi.objMyPrescriptionUpdateList.Count > 0 && MyMedicinePrescriptionfromapi.objMyPrescriptionUpdateList != null)
                        {
                            UpdatePresList(MyMedicinePrescriptionfromapi.objMyPrescriptionUpdateList);
                        }
                    }
                    catch (Exception ex)
                    {
                        var error = ex.Message.ToString();
                    }
                    try
                    {
                        if (MyMedicinePrescriptionfromapi.objPreAttachmentDeleteList.Count > 0 && MyMedicinePrescriptionfromapi.objPreAttachmentDeleteList != null)
                        {
                            DeletePrePhotoList(MyMedicinePrescriptionfromapi.objPreAttachmentDeleteList);
                        }
                    }
                    catch (Exception ex)
                    {
                        var error = ex.Message.ToString();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Removes local attachment rows by id. It returns true if at least one delete ran, and
        /// false for an empty list or on the first failure. Rows deleted before a failure stay
        /// deleted.
        /// </summary>
        public bool DeletePrePhotoList(IList<ObjPreAttachmentDeleteList> prephotolist)
        {
            var retbool = false;
            try
            {
                for (var i = 0; i < prephotolist.Count; i++)
                {
                    ApiConstants._gbconnection.Execute("delete from uploadprescriptionattachments where prescriptionattachmentid = ? ", prephotolist[i].UploadPrescriptionAttachmentId);
                    retbool = true;
                }
            }
            catch (Exception ex)
            {
                var error = ex.Message.ToString();
                retbool = false;
            }
            return retbool;
        }

        /// <summary>
        /// Removes each prescription together with its attachments, so no attachment row is left
        /// without its prescription.
        /// </summary>
        public bool DeletePresList(IList<ObjMyPrescriptionDeleteList> preslist)
        {
            var retbool = false;
            try
            {
                for (var i = 0; i < preslist.Count; i++)
                {
                    ApiConstants._gbconnection.Execute("delete from mymedicineprescription where PrescriptionID = ? ", preslist[i].MyMedicineId);
                    ApiConstants._gbconnection.Execute("delete from uploadprescriptionattachments where prescriptionid = ? ", preslist[i].MyMedicineId);
                    retbool = true;
                }
            }
            catch (Exception ex)
            {
                var error = ex.Message.ToString();
                retbool = false;
            }
            return retbool;
        }

        /// <summary>
        /// Copies only the status name and status id onto existing local prescriptions. Ids with no
        /// local row are ignored by the UPDATE.
        /// </summary>
        public bool UpdatePresList(IList<ObjMyPrescriptionUpdateList> preslist)
        {
            var retbool = false;
            try
            {
                for (var i = 0; i < preslist.Count; i++)
                {
                    ApiConstants._gbconnection.Execute("update mymedicineprescription set PrescriptionStatusName = ?, StatusID= ? where PrescriptionID = ? ", preslist[i].PrescriptionStatusName, preslist[i].StatusID, preslist[i].MyMedicineId);
                    retbool = true;
                }
            }
            catch (Exception ex)
            {
                var error = ex.Message.ToString();
                retbool = false;
            }
            return retbool;
        }
        #endregion


        /// <summary>
        /// The order here matters. Login details must be loaded before any request reads
        /// logindetails[0], and the date fields must be set before the local list is read.
        /// </summary>
        public MyScheduleMedicineViewModel(IMvxMessenger messenger, IUserDoctorDBServices UserDoctorDbServices, IUserInfoDBServices userinfodbservices, IDoctorInfoApiServices iDoctorInfoApiServices, ILastRefreshDBServices _ILastRefreshDBServices, IMyScheduleMedicineDBServices _IMyScheduleMedicineDBServices, IMyScheduleMedicineApiServices _IMyScheduleMedicineApiServices)
        {
            _UserDoctorDbServices = UserDoctorDbServices;
            _iLastRefreshDBServices = _ILastRefreshDBServices;
            _iMyScheduleMedicineDBServices = _IMyScheduleMedicineDBServices;
            _iMyScheduleMedicineApiServices = _IMyScheduleMedicineApiServices;
            _iDoctorInfoApiServices = iDoctorInfoApiServices;
            _userinfodbservices = userinfodbservices;
            GetLoginDetails();
            if (_messengerSkip == null)
            {
                _messengerSkip = messenger;
            }
            // A non-empty MyscheduleStartDate means the screen was reopened from a skip, a
            // take-all or the details screen, so it opens on that day instead of today.
            if (ApiConstants.MyscheduleStartDate != "")
            {
                DateofMedicine = ApiConstants.MyscheduleStartDate;
                var date = DateTime.ParseExact(ApiConstants.MyscheduleStartDate, "dd-MM-yyyy", null);
                MedDateFormat = date.ToString("yyyy-MM-dd");
            }
            else
            {
                DateofMedicine = DateTime.Today.ToString("dd-MM-yyyy");
                MedDateFormat = DateTime.Today.ToString("yyyy-MM-dd");
            }
            HelpTextActive = "No Schedules";
            var Check = Utils.CheckInternet().Result;
            // The local data is shown first. The prescription sync then runs without being
            // awaited, so the constructor does not wait for the network.
            GetScheduleMedicineListFromLocal();
            GetMyPrescriptionsAsync();
        }

        private IMyScheduleMedicineDBServices _iMyScheduleMedicineDBServices;
        private IMyScheduleMedicineApiServices _iMyScheduleMedicineApiServices;
        private ILastRefreshDBServices _iLastRefreshDBServices;
        private IDoctorInfoApiServices _iDoctorInfoApiServices;
        public IUserDoctorDBServices _UserDoctorDbServices;
        private readonly IUserInfoDBServices _userinfodbservices;
        private readonly IMvxMessenger _messengerSkip;


        #region

        /// <summary>
        /// Keeps at most one SkipClickMessenger subscription across screen instances. The old token
        /// from this instance is dropped first, and a new one is added only when no subscriber is
        /// left.
        /// </summary>
        public void messengerMethods()
        {
            try
            {
                if (_tokenSkip != null)
                {
                    _messengerSkip.Unsubscribe<SkipClickMessenger>(_tokenSkip);
                }
                _tokenSkip = null;
            }
            catch (Exception ex)
            {
                var er = ex.Message.ToString();
            }

            if (_messengerSkip.CountSubscriptionsFor<SkipClickMessenger>() < 1)
            {
                _tokenSkip = _messengerSkip.Subscribe<SkipClickMessenger>((message) =>
                {
                    SkipClickCommand.Execute(message.SchedDetails);
                });
            }
            else
            {
                // When another subscriber already exists, this subscribes and at once unsubscribes
                // the new token. The count stays the same and this instance keeps no token.
                _messengerSkip.Unsubscribe<SkipClickMessenger>(_messengerSkip.Subscribe<SkipClickMessenger>((message) =>
                {
                    SkipClickCommand.Execute(message.SchedDetails);
                }));
                _tokenSkip = null;
            }
        }
        private MvxSubscriptionToken _tokenSkip;
        private MvxCommand<Schedulemedicinedata> _SkipClickCommand;
        public ICommand SkipClickCommand
        {
            get
            {
                // A skip request from the messenger only records the item and raises
                // SkipClickDone. The view is expected to confirm and then run Skipicon, which
                // reads MyRxRegularID.
                _SkipClickCommand = _SkipClickCommand ?? new MvxCommand<Schedulemedicinedata>(itemvalue =>
                {
                    ApiConstants.FromAlert = "Skip";
                    ApiConstants.ScheduleID = itemvalue.MyMedicineId;
                    MyRxRegularID = itemvalue.MyRxRegularId;
                    CallForSkip();
                });
                return _SkipClickCommand;
            }
        }
        public void CallForSkip()
        {
            OnSkipClickDone();
        }
        private int MyRxRegularID = 0;
        public delegate void SkipClickDoneEvent(object sender, EventArgs args);
        /// <summary>
        /// This event is static, so handlers stay attached across every instance of this screen
        /// until they are removed.
        /// </summary>
        public static event SkipClickDoneEvent SkipClickDone;
        protected virtual void OnSkipClickDone()
        {
            if (SkipClickDone != null)
                SkipClickDone(this, EventArgs.Empty);
        }
        #endregion

        /// <summary>
        /// This holds the shown day as "yyyy-MM-dd" for server requests. It must always change
        /// together with DateofMedicine.
        /// </summary>
        public string MedDateFormat = "";
        #region user login details
        public void GetLoginDetails()
        {
            logindetails = _userinfodbservices.GetUserLoginDetailsfromDB();
        }
        #endregion

        #region
        /// <summary>
        /// This static event asks the view to show a loader and reload the day. It is raised after
        /// the arrow buttons change the date.
        /// </summary>
        public static event ClickEvent ScheLoader;
        public delegate void ClickEvent(object sender, EventArgs args);
        protected virtual void OnSchedLoader()
        {
            if (ScheLoader != null)
                ScheLoader(this, EventArgs.Empty);
        }

        public void CallFromView()
        {
            OnSchedLoader();
        }
        #endregion
        public bool loadingvar = false;
    }
}
