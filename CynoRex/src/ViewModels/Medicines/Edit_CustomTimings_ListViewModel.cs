/*
 * Backs the screen for editing a user's custom medicine timings. It reads the stored login at
 * construction. Its sync methods then fetch the user's timing list from the web API, starting from
 * the saved refresh point for API id 161. They store the list locally, move that refresh point
 * forward, and open the next screen. Where each exit goes depends on shared ApiConstants flags
 * (TimingnavigatingFrom, FromSettingsMed, FromEditCustom). The back, home and post-sync exits
 * clear these flags before closing this view model. The insert and update sync variants differ
 * only in the database call, the toast text and the offline toast.
 */
using CynoRex.Services.WebApi.WebApiInterfaces;
using CynoRex.Services.DataBase.DBInterfaces;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using System;
using System.Collections.Generic;
using System.Windows.Input;
using CynoRex.PCLUtils;
using Newtonsoft.Json.Linq;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Models.WebApiModelAsync;
using CynoRex.Services.DataBase.MasterTables;
using CynoRex.ViewModels.Schedules;
using CynoRex.ViewModels.Base;

namespace CynoRex.ViewModels.Medicines
{
    public class Edit_CustomTimings_ListViewModel: MvxViewModel
    {

        #region Properties Declaration
        /// <summary>
        /// These services are set once in the constructor. In the code shown, the doctor-info API
        /// service fetches timings, the JalriVik DB service stores them, and the last-refresh
        /// service holds the sync point under API id 161.
        /// </summary>
        private readonly IUserInfoApiServices _userInfoAPIservices;
        private readonly IUserInfoDBServices _userInfoDBservices;
        private readonly ILastRefreshDBServices _lastrefreshDBServices;
        private readonly IDoctorInfoApiServices _iDoctorInfoApiServices;
        private readonly IJalriVikDBServices _jalriVikdbservices;

        /// <summary>
        /// This is evaluated once, when the instance is built, by blocking on the async
        /// connectivity check. The sync methods run their own check each time instead of reading
        /// this field.
        /// </summary>
        private bool InternetStatus = Utils.CheckInternet().Result;
        /// <summary>
        /// Filled by GetLoginDetails. Both sync methods read element 0 for the user id, so at least
        /// one stored login row must exist before they run.
        /// </summary>
        List<userlogindetails> LoginDetailsFromDB = new List<userlogindetails>();
        List<rxtimingsmaster> CustomTimings = new List<rxtimingsmaster>();
        List<userRxtimingslist> UCustomTimings = new List<userRxtimingslist>();

        List<rxtimingsmaster> MastersTimesN = new List<rxtimingsmaster>();
        List<userRxtimingslist> UsersTimesN = new List<userRxtimingslist>();

        /// <summary>
        /// Holds the latest API reply and starts as a new empty model. When offline, or when the
        /// request throws, it keeps whatever it held before, and the second block of each sync
        /// method works on that earlier value.
        /// </summary>
        GetMyMedicinesPrescriptionListModel UserrxtimingsList = new GetMyMedicinesPrescriptionListModel();

        #endregion


        /// <summary>
        /// Loads the login details right after storing the services, so LoginDetailsFromDB is ready
        /// before any command or sync method can run.
        /// </summary>
        public Edit_CustomTimings_ListViewModel(IJalriVikDBServices jalriVikdbservices, IDoctorInfoApiServices DoctorInfoApiServices, IUserInfoApiServices userInfoAPIservices, IUserInfoDBServices userInfoDBservices,
           ILastRefreshDBServices lastrefreshDBServices)
        {
            _userInfoAPIservices = userInfoAPIservices;
            _userInfoDBservices = userInfoDBservices;
            _lastrefreshDBServices = lastrefreshDBServices;
            _iDoctorInfoApiServices = DoctorInfoApiServices;
            _jalriVikdbservices = jalriVikdbservices;
            GetLoginDetails();
        }


        #region GetLoginDetails
        public void GetLoginDetails()
        {
            LoginDetailsFromDB = _userInfoDBservices.GetUserLoginDetailsfromDB();
        }
        #endregion




        #region HomeIconClickCommand
        MvxCommand _HomeIconClickCommand;
        public ICommand HomeIconclick
        {
            get
            {
                // The command is created on first read and then reused, so every binding gets the
                // same instance.
                _HomeIconClickCommand = _HomeIconClickCommand ?? new MvxCommand(HomeIconclickevent);
                return _HomeIconClickCommand;
            }
        }

        /// <summary>
        /// Clears all four navigation flags, closes this screen, raises CloseEventLoader through
        /// CallFromView, then shows MainViewModel. If any step throws, the catch repeats the flag
        /// reset, close and navigation, but does not raise the event.
        /// </summary>
        public void HomeIconclickevent()
        {
            try
            {
                ApiConstants.navigatingFrom = "";
                ApiConstants.TimingnavigatingFrom = "";
                ApiConstants.FromEditCustom = false;
                ApiConstants.FromSettingsMed = false;
                Close(this);
                CallFromView();
                ShowViewModel<MainViewModel>();
            }
            catch (Exception ex)
            {
                ex.Message.ToString();

                ApiConstants.navigatingFrom = "";
                ApiConstants.TimingnavigatingFrom = "";
                ApiConstants.FromEditCustom = false;
                ApiConstants.FromSettingsMed = false;
                Close(this);
                ShowViewModel<MainViewModel>();
            }
        }

        #endregion


        #region BackIconClickCommand
        MvxCommand _BackIconClickCommand;
        public ICommand BackIconclick
        {
            get
            {
                _BackIconClickCommand = _BackIconClickCommand ?? new MvxCommand(BackIconclickevent);
                return _BackIconClickCommand;
            }
        }

        /// <summary>
        /// All three branches clear the same three flags and close without opening another view, so
        /// the screen underneath shows again. Unlike the home path, navigatingFrom is left
        /// unchanged.
        /// </summary>
        public void BackIconclickevent()
        {
            if (ApiConstants.TimingnavigatingFrom == "EditMedicine" || ApiConstants.TimingnavigatingFrom == "EditMedicineCustomTimings")
            {
                ApiConstants.TimingnavigatingFrom = "";
                ApiConstants.FromEditCustom = false;
                ApiConstants.FromSettingsMed = false;
                Close(this);
                return;
            }            
            if (ApiConstants.FromSettingsMed)
            {
                ApiConstants.FromEditCustom = false;
                ApiConstants.FromSettingsMed = false;
                ApiConstants.TimingnavigatingFrom = "";
                Close(this);
                return;
            }
            ApiConstants.FromEditCustom = false;
            ApiConstants.FromSettingsMed = false;
            ApiConstants.TimingnavigatingFrom = "";
            Close(this);
        }

        #endregion
        

        #region GetUserRxTimingsScheduleList

        /// <summary>
        /// Builds the request from the user id, the fixed language "English" and the stored refresh
        /// time. When the reply holds at least one timing, it inserts the timings, saves the new
        /// refresh point, shows a toast and picks the next screen from the navigation flags. It is
        /// declared async void, so callers cannot await it or see when it finishes.
        /// </summary>
        public async void GetUserRxTimingsScheduleList()
        {
            string URL = ApiConstants.GetUserRxTimingsURL;

            JObject USermyPrescriptionlistdet = new JObject();

            USermyPrescriptionlistdet.Add("UserID", LoginDetailsFromDB[0].userid);
            USermyPrescriptionlistdet.Add("LanguageType", "English");
            // Index 0 of the rows for API id 161 must exist. Its lastupdateddate is sent as
            // RefreshDateTime.
            USermyPrescriptionlistdet.Add("RefreshDateTime", _lastrefreshDBServices.SelectWithApiID(161)[0].lastupdateddate);

            try
            {
                // Blocks on the async connectivity check. When offline, no request is sent. A
                // failing request is caught, so the method still moves on to the second block.
                if (Utils.CheckInternet().Result)
                {
                    UserrxtimingsList = await _iDoctorInfoApiServices.GetUserMyPrescriptionsListDetailsbyUserIDFromAPIAsync(USermyPrescriptionlistdet, URL);
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }


            try
            {
                // Only a non-empty timing list is stored and triggers navigation. An empty list
                // leaves the screen open and the refresh point unchanged.
                if (UserrxtimingsList.objUserRxTimingsList.Count > 0 && UserrxtimingsList.objUserRxTimingsList != null)
                {
                    await _jalriVikdbservices.InsertUserRxTimingsListAsync(UserrxtimingsList);                    
                    lastrefreshapi refrobj = new lastrefreshapi();
                    // Row 161 is read again for its name and id, so UpdateLastRefresh targets the
                    // same last-refresh record the request date came from.
                    refrobj.apiname = _lastrefreshDBServices.SelectWithApiID(161)[0].apiname;
                    refrobj.id = _lastrefreshDBServices.SelectWithApiID(161)[0].id;
                    // The new sync point is the RefreshDateTime of the first returned item. It is
                    // saved after the timings are written locally.
                    refrobj.lastupdateddate = UserrxtimingsList.objUserRxTimingsList[0].RefreshDateTime;
                    _lastrefreshDBServices.UpdateLastRefresh(refrobj);

                    ToastMessage("Timings Added Successfully...");
                    // From an edit-medicine flow it goes to ScheduledMedicineEditViewModel, from
                    // settings to UserMedicineScheduleTimingsViewModel, and otherwise to
                    // AddMedicineforScheduleViewModel. Each branch clears the flags before
                    // closing, so the next screen sees them reset.
                    if (ApiConstants.TimingnavigatingFrom == "EditMedicine" || ApiConstants.TimingnavigatingFrom == "EditMedicineCustomTimings")
                    {
                        ApiConstants.TimingnavigatingFrom = "";
                        ApiConstants.FromEditCustom = false;
                        ApiConstants.FromSettingsMed = false;                        
                        Close(this);
                        ShowViewModel<ScheduledMedicineEditViewModel>();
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
        /// Follows the same flow as GetUserRxTimingsScheduleList, with three differences: it
        /// updates the stored timings instead of inserting them, shows a toast when offline, and
        /// reports "Timings Updated Successfully...". The navigation rules after a non-empty reply
        /// are identical.
        /// </summary>
        public async void GetUserRxTimingsScheduleListU()
        {
            string URL = ApiConstants.GetUserRxTimingsURL;

            JObject USermyPrescriptionlistdet = new JObject();

            USermyPrescriptionlistdet.Add("UserID", LoginDetailsFromDB[0].userid);
            USermyPrescriptionlistdet.Add("LanguageType", "English");
            USermyPrescriptionlistdet.Add("RefreshDateTime", _lastrefreshDBServices.SelectWithApiID(161)[0].lastupdateddate);

            try
            {
                if (Utils.CheckInternet().Result)
                {
                    UserrxtimingsList = await _iDoctorInfoApiServices.GetUserMyPrescriptionsListDetailsbyUserIDFromAPIAsync(USermyPrescriptionlistdet, URL);
                }else
                    ToastMessage("Please Check Internet...");
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }

            try
            {
                if (UserrxtimingsList.objUserRxTimingsList.Count > 0 && UserrxtimingsList.objUserRxTimingsList != null)
                {
                    // Runs only when the reply holds at least one timing. The refresh point below
                    // is then moved to the RefreshDateTime of the first returned item.
                    await _jalriVikdbservices.UpdateUserRxTimingsListAsync(UserrxtimingsList);
                    lastrefreshapi refrobj = new lastrefreshapi();
                    refrobj.apiname = _lastrefreshDBServices.SelectWithApiID(161)[0].apiname;
                    refrobj.id = _lastrefreshDBServices.SelectWithApiID(161)[0].id;
                    refrobj.lastupdateddate = UserrxtimingsList.objUserRxTimingsList[0].RefreshDateTime;
                    _lastrefreshDBServices.UpdateLastRefresh(refrobj);

                    ToastMessage("Timings Updated Successfully...");

                    if (ApiConstants.TimingnavigatingFrom == "EditMedicine" || ApiConstants.TimingnavigatingFrom == "EditMedicineCustomTimings")
                    {
                            ApiConstants.TimingnavigatingFrom = "";
                            ApiConstants.FromEditCustom = false;
                            ApiConstants.FromSettingsMed = false;                            
                            Close(this);
                            ShowViewModel<ScheduledMedicineEditViewModel>();
                    }
                    else if(ApiConstants.FromSettingsMed)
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


        #endregion


        #region GotoAddCustomTimingslayout
        MvxCommand _gotoCustomTimings;
        public ICommand GotoCustomTimings
        {
            get
            {
                _gotoCustomTimings = _gotoCustomTimings ?? new MvxCommand(GotoAddCustomTimingslayout);
                return _gotoCustomTimings;
            }
        }

        /// <summary>
        /// Clears FromEditCustom and opens the custom-timing popup after closing this screen. An
        /// existing "EditMedicineCustomTimings" marker is kept; any other value is replaced by
        /// "AddCustomTimingsfromEdit".
        /// </summary>
        public void GotoAddCustomTimingslayout()
        {
            ApiConstants.FromEditCustom = false;
            if (ApiConstants.TimingnavigatingFrom == "EditMedicineCustomTimings")
            {
                ApiConstants.TimingnavigatingFrom = "EditMedicineCustomTimings";
                Close(this);
                ShowViewModel<UserCustomTimingspopupViewModel>();
            }
            else
            {
                ApiConstants.TimingnavigatingFrom = "AddCustomTimingsfromEdit";
                Close(this);
                ShowViewModel<UserCustomTimingspopupViewModel>();
            }

        }

        #endregion

        /// <summary>
        /// Works like GotoAddCustomTimingslayout, but leaves FromEditCustom untouched and uses the
        /// marker "EditCustomTimings" instead. No command in this class is bound to it.
        /// </summary>
        public void GotoCustomTimingslayout()
        {
            if (ApiConstants.TimingnavigatingFrom == "EditMedicineCustomTimings")
            {
                ApiConstants.TimingnavigatingFrom = "EditMedicineCustomTimings";
                Close(this);
                ShowViewModel<UserCustomTimingspopupViewModel>();
            }
            else
            {
                ApiConstants.TimingnavigatingFrom = "EditCustomTimings";
                Close(this);
                ShowViewModel<UserCustomTimingspopupViewModel>();
            }
        }

        #region ToastMessages

        /// <summary>
        /// Resolves IErrorReporter from the MvvmCross container on every call and passes the text
        /// to ReportError. This class uses it for success and offline notices as well.
        /// </summary>
        public void ToastMessage(string error)
        {
            var errorReporter = Mvx.Resolve<IErrorReporter>();
            errorReporter.ReportError(error);
        }



        #endregion

        /// <summary>
        /// Because the event is static, a handler attached to it stays attached across all
        /// instances of this view model. The sender passed when it is raised is the current
        /// instance.
        /// </summary>
        public static event CloseClickEvent CloseEventLoader; protected virtual void OnCloseLoader()
        {
            CloseEventLoader?.Invoke(this, EventArgs.Empty);
        }

        public delegate void CloseClickEvent(object sender, EventArgs args);
        /// <summary>
        /// Public entry point that raises CloseEventLoader. The home path calls it after closing
        /// this screen and before showing MainViewModel.
        /// </summary>
        public void CallFromView()
        {
            OnCloseLoader();
        }
         

    }
}
