/*
 * Drives the medicine schedule timings screen: two commands and a plain method move to the custom
 * timings popup or the edit list, and two async methods sync timing data from the web API into the
 * local database. Navigation first writes shared static flags on ApiConstants, then calls
 * ShowViewModel, so the values are in place when the target view model is created. Each sync
 * method reads its last-refresh row by API id (142 for the master list, 161 for user timings),
 * sends that time in the request, stores the returned records, and then moves the stored time
 * forward.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MvvmCross.Platform;
using MvvmCross.Core.ViewModels;
using Newtonsoft.Json.Linq;
using System.Windows.Input;
using CynoRex.ViewModels;
using CynoRex.Models;
using CynoRex.Models.WebApiModelAsync;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.ViewModels.Base;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.WebApi.WebApiInterfaces;

namespace CynoRex.ViewModels.Medicines
{
    public class UserMedicineScheduleTimingsViewModel : MvxViewModel
    {
        private readonly IUserInfoDBServices _userinfodbservices;
        private readonly ILastRefreshDBServices _lastrefreshDBServices;
        private IDoctorInfoApiServices _iDoctorInfoApiServices;
        private readonly IJalriVikDBServices _jalriVikdbservices;
        private readonly IJalriVikApiServices _jalriVikapiservices;
        public UserMedicineScheduleTimingsViewModel(IUserInfoDBServices userinfodbservices, ILastRefreshDBServices lastrefreshDBServices, IDoctorInfoApiServices iDoctorInfoApiServices, IJalriVikDBServices jalriVikdbservices, IJalriVikApiServices jalriVikapiservices)
        {
            this._userinfodbservices = userinfodbservices;
            this._lastrefreshDBServices = lastrefreshDBServices;
            this._iDoctorInfoApiServices = iDoctorInfoApiServices;
            this._jalriVikdbservices = jalriVikdbservices;
            this._jalriVikapiservices = jalriVikapiservices;
            // Login details are read once, here. GetUserRxTimingsScheduleList later uses the first
            // row's userid, so this list must hold at least one row by then.
            logindetails = _userinfodbservices.GetUserLoginDetailsfromDB();
        }
        MvxCommand _gotoCustomTimings;
        public ICommand GotoCustomTimings
        {
            get
            {
                // The command is created on first access and the same instance is returned
                // afterwards.
                _gotoCustomTimings = _gotoCustomTimings ?? new MvxCommand(GotoCustomTimingslayout);
                return _gotoCustomTimings;
            }
        }
        public void GotoCustomTimingslayout()
        {
            ApiConstants.FromSettingsMed = true;
            ShowViewModel<UserCustomTimingspopupViewModel>();
        }
        /// <summary>
        /// This matches GotoCustomTimingslayout but also sets TimingnavigatingFrom. No command
        /// wraps it here, so it must be called directly.
        /// </summary>
        public void GotoCustomTimingslayoutView(){
            ApiConstants.TimingnavigatingFrom = "MyMedSchedulesviasettings";
            ApiConstants.FromSettingsMed = true;
            ShowViewModel<UserCustomTimingspopupViewModel>();
        }
        MvxCommand _gotoEditCustomTimings;
        public ICommand GotoEditCustomTimings
        {
            get
            {
                _gotoEditCustomTimings = _gotoEditCustomTimings ?? new MvxCommand(GotoEditCustomTimingslayout);
                return _gotoEditCustomTimings;
            }
        }
        public void GotoEditCustomTimingslayout()
        {
            ApiConstants.FromSettingsMed = true;
            ApiConstants.FromEditCustom = true;
            ApiConstants.TimingnavigatingFrom = "EditCustomTimings";
            ShowViewModel<Edit_CustomTimings_ListViewModel>();
        }
        public void GoToHome()
        {
            // This view model is closed before MainViewModel is shown.
            Close(this);
            ShowViewModel<MainViewModel>();
        }
        List<userlogindetails> logindetails = new List<userlogindetails>();
        GetMyMedicinesPrescriptionListModel UserrxtimingsList = new GetMyMedicinesPrescriptionListModel();
        AllMastersModel rxtimingsmasterList = new AllMastersModel();
        //Get RxTimingsMaster details
        public async Task<bool> GetrxtimingsmasterScheduleList()
        {
            var IsSuccess = false;
            string url = ApiConstants.GetRxTimingsMaster;

            JObject json = new JObject();
            json.Add("RxTimingId", 0);
            json.Add("LanguageType", "English");
            // This indexes the first row for API id 142 before the try block. If SelectWithApiID
            // returns no rows, the exception leaves the method.
            json.Add("RefreshDateTime", _lastrefreshDBServices.SelectWithApiID(142)[0].lastupdateddate);
            try
            {
                // A failed call is swallowed, and rxtimingsmasterList keeps its previous value,
                // which is an empty model on the first call. The check below then decides whether
                // anything is stored.
                rxtimingsmasterList = await _jalriVikapiservices.GetAllMastersFromAPISignUPAsync(json, url);

            }
            catch (Exception e)
            {
                String str1 = e.Message;
            }
            if (rxtimingsmasterList != null && rxtimingsmasterList.objRxTimingsMasterList != null && rxtimingsmasterList.objRxTimingsMasterList.Count > 0)
            {
                lastrefreshapi obj = new lastrefreshapi();
                obj.apiname = _lastrefreshDBServices.SelectWithApiID(142)[0].apiname;
                obj.id = _lastrefreshDBServices.SelectWithApiID(142)[0].id;
                // The new refresh time is taken from the first returned record's RefreshDateTime.
                // The next request sends it back as its starting point.
                obj.lastupdateddate = rxtimingsmasterList.objRxTimingsMasterList[0].RefreshDateTime;

                IsSuccess = await _jalriVikdbservices.InsertRxTimingsMasterListAsync(rxtimingsmasterList);

                // The refresh time is written only after the records are inserted, so if the insert
                // returns false the stored time stays as it was.
                if (IsSuccess)
                    _lastrefreshDBServices.UpdateLastRefresh(obj);
            }
            // Returns false when the API gave no master records, when the call failed with no
            // earlier data, or when the insert returned false.
            return IsSuccess;
        }
        //Get UsersRxTimings details
        public async Task<bool> GetUserRxTimingsScheduleList()
        {
            var IsSuccess = false;
            string url = ApiConstants.GetUserRxTimingsURL;

            JObject json = new JObject();
            // This runs outside the try block, so an empty logindetails list throws out of the
            // method.
            json.Add("UserID", logindetails[0].userid);
            json.Add("LanguageType", "English");
            json.Add("RefreshDateTime", _lastrefreshDBServices.SelectWithApiID(161)[0].lastupdateddate);
            try
            {
                // The internet check is awaited synchronously through Result. When offline,
                // nothing is fetched, an error is reported, and false is returned.
                if(PCLUtils.Utils.CheckInternet().Result){
                UserrxtimingsList = await _iDoctorInfoApiServices.GetUserMyPrescriptionsListDetailsbyUserIDFromAPIAsync(json, url);
                if (UserrxtimingsList != null && UserrxtimingsList.objUserRxTimingsList.Count > 0 && UserrxtimingsList.objUserRxTimingsList != null)
                {
                    lastrefreshapi obj = new lastrefreshapi();
                    obj.apiname = _lastrefreshDBServices.SelectWithApiID(161)[0].apiname;
                    obj.id = _lastrefreshDBServices.SelectWithApiID(161)[0].id;
                    // As with the master list, the first record's RefreshDateTime becomes the new
                    // stored refresh time for API id 161.
                    obj.lastupdateddate = UserrxtimingsList.objUserRxTimingsList[0].RefreshDateTime;

                    IsSuccess = await _jalriVikdbservices.InsertUserRxTimingsListAsync(UserrxtimingsList);
                    // The refresh time is updated only after a successful insert, so a failed
                    // insert leaves the old time for the next request.
                    if (IsSuccess)
                        _lastrefreshDBServices.UpdateLastRefresh(obj);
                }}
                else
                {
                    ReportError("Please check Internet");
                }
            }
            catch (Exception e)
            {
                // Any exception is dropped, and the method returns whatever IsSuccess held when it
                // occurred.
                String str1 = e.Message;
            }
            return IsSuccess;
        }
        public void ReportError(string error)
        {
            // The reporter is resolved from the Mvx container on every call.
            Mvx.Resolve<IErrorReporter>().ReportError(error);
        }
    }
}
