/*
 * Backs a screen that discontinues a medicine, a prescription or a schedule. It fills a reason
 * picker, sends the request to a web API and, when the call succeeds, applies the same change to
 * local database tables through ApiConstants._gbconnection before closing or navigating. Every id
 * it sends and the route it takes come from static ApiConstants fields that are set before this
 * view model is shown. DiscontinueCommandClick picks one of four request methods from
 * ApiConstants.navigatingFrom. The constructor loads reasons from the local database at once, then
 * starts GetReasonMasters without awaiting it, which may later replace the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CynoRex.Models.WebApiModelAsync;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.WebApi.WebApiInterfaces;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using CynoRex.Services.DataBase.Tables;
using System.Runtime.CompilerServices;
using CynoRex.Services.WebApi.WebApiServices;
using CynoRex.ViewModels.Prescriptions;
using CynoRex.Services.DataBase.MasterTables;
using System.Windows.Input;
using Newtonsoft.Json.Linq;
using CynoRex.Models;
using CynoRex.ViewModels.Schedules;
namespace CynoRex.ViewModels.Medicines
{
    public class DiscontinueMedicineViewModel : MvxViewModel
    {
        private readonly IJalriVikDBServices _jalriVikdbservices;
        private readonly ILastRefreshDBServices _lastrefreshDBServices;
        private readonly IJalriVikApiServices _jalriVikapiservices;
        /// <summary>
        /// Overwritten by GetReasonMasters with the API response; its objReasonMasterList decides
        /// whether the local reason data is replaced.
        /// </summary>
        public AllMastersModel ReasonMastersFromApi = new AllMastersModel();
        reasonmasters Objreason = new reasonmasters();
        private MvxCommand _goBackToBackCommand;
        private MvxCommand _goDiscontinueCommand;
        private List<MasterDataModel> _ReasonList = new List<MasterDataModel>();
        /// <summary>
        /// Starts as an empty MasterDataModel rather than null, so the discontinue methods can read
        /// its id and title even when nothing has been picked; the default id is then what gets
        /// sent.
        /// </summary>
        private MasterDataModel _ReasonListSelect = new MasterDataModel();
        public delegate void CloseClickEvent(object sender, EventArgs args);
        /// <summary>
        /// Static, so subscribers hear it whatever instance raises it; in this class it is raised
        /// through OnCloseLoader, reached from CallFromView.
        /// </summary>
        public static event CloseClickEvent CloseEventLoader;
        /// <summary>
        /// With no subscribers the null-conditional invoke does nothing instead of throwing.
        /// </summary>
        protected virtual void OnCloseLoader()
        {
            CloseEventLoader?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The reason list is read synchronously so the picker has data immediately;
        /// GetReasonMasters is async void, so the constructor returns before the API refresh
        /// finishes.
        /// </summary>
        public DiscontinueMedicineViewModel(IJalriVikDBServices JalriVikdbservices, ILastRefreshDBServices lastrefreshDBServices, IJalriVikApiServices jalriVikapiservices)
        {
            _jalriVikdbservices = JalriVikdbservices;
            _lastrefreshDBServices = lastrefreshDBServices;
            _jalriVikapiservices = jalriVikapiservices;
            _ReasonList = _jalriVikdbservices.getReasonMasterslistfromDB();
            GetReasonMasters();
        }
        public List<MasterDataModel> ReasonList
        {
            get
            {
                return _ReasonList;
            }
            set
            {
                _ReasonList = value;
                // Notifies bindings when a new list is assigned; GetReasonMasters sets the field
                // directly and raises this notification itself.
                RaisePropertyChanged(() => ReasonList);
            }
        }
        public MasterDataModel ReasonListSelect
        {
            get
            {
                return _ReasonListSelect;
            }
            set
            {
                _ReasonListSelect = value;
                // The notification names the ReasonListSelect property, so bindings listening for
                // it are told of the change.
                RaisePropertyChanged(() => ReasonListSelect);
            }
        }
        public ICommand BackCommand
        {
            get
            {
                // Created on first read and cached, so every binding gets the same command
                // instance.
                _goBackToBackCommand = _goBackToBackCommand ?? new MvxCommand(BackToCommand);
                return _goBackToBackCommand;
            }
        }
        public void BackToCommand()
        {
            // Only closes this view model; no API call or local change is made.
            Close(this);
        }
        public ICommand DiscontinueCommand
        {
            get
            {
                _goDiscontinueCommand = _goDiscontinueCommand ?? new MvxCommand(DiscontinueCommandClick);
                return _goDiscontinueCommand;
            }
        }
        /// <summary>
        /// Exact, case-sensitive match on navigatingFrom: "ViewMyPrescription" discontinues a whole
        /// prescription, "MediSchedule" a single medicine from the schedule flow, "Schedules" a
        /// schedule by id, and any other value, including null or empty, goes to
        /// DiscontinueMedicinesClick. The targets are async void, so this returns once their first
        /// await starts.
        /// </summary>
        public void DiscontinueCommandClick()
        {
            if (ApiConstants.navigatingFrom == "ViewMyPrescription")
            {
                DiscontinuePrescriptionClick();
            }
            else if(ApiConstants.navigatingFrom == "MediSchedule")
            {
                DiscontinueMedClick();
            }
            else if (ApiConstants.navigatingFrom == "Schedules")
            {
                DiscontinueScheduleClick();
            }
            else
            {
                DiscontinueMedicinesClick();
            }  
        }
        /// <summary>
        /// For SOS mode the regular id is set to zero before the payload is built, so the request
        /// names the medicine by its SOS id; that zero stays in the shared
        /// ApiConstants.MyRxRegularId for later readers.
        /// </summary>
        public async void DiscontinueMedicinesClick()
        {
            if (ApiConstants.ModeofUse == "SOS")
            {
                ApiConstants.MyRxRegularId = 0;
            }
            JObject jPostData = new JObject();
            jPostData.Add("MyMedicineID", ApiConstants.MyMedicineId);
            jPostData.Add("MyRxRegularID", ApiConstants.MyRxRegularId);
            jPostData.Add("ReasonID", _ReasonListSelect.id);
            jPostData.Add("MyRxSOSID", ApiConstants.MyRxSosId);
            var APImethodName = ApiConstants.DiscontinueMedicine;
            SuccessResult result = new SuccessResult();
            // Blocks on the connectivity check before the request; when it reports no connection
            // only a message is shown and nothing is sent.
            bool connection = Utils.CheckInternet().Result;
            if (connection)
            {
                result = await DoctorInfoApiServices.DisContinueMedicine(jPostData, APImethodName);
                if (result.IsSuccessful)
                {
                    // An SOS medicine is stored locally under 9999 plus its SOS id, so the local
                    // update and delete below match the discontinued medicine's rows.
                    int myrxRegularId = 0;
                    if (ApiConstants.ModeofUse == "SOS")
                    {
                        myrxRegularId = 9999 + ApiConstants.MyRxSosId;
                    }
                    else
                    {
                        myrxRegularId = ApiConstants.MyRxRegularId;
                    }
                    // Shown before the local statements run, so it appears even if they later
                    // fail.
                    ReportError("Discontinued Successfully...");
                    // The reason title is bound to the ? parameter while the id is joined into the
                    // SQL text. With SOS id 5, myrxRegularId is 9999 + 5 = 10004, and only rows
                    // with that MyRxRegularId are marked.
                    string UpdateSchedule = "Update addmedicineschedule set MedicineStatusname='Discontinued',ReasonName=? where MyRxRegularId=" + myrxRegularId + "" ?? "";
                    ApiConstants._gbconnection.Execute(UpdateSchedule, _ReasonListSelect.title);
                    // Only the delete is wrapped; an exception from the update above ends the
                    // method before the delete and navigation.
                    try
                    {
                        string DeleteSchedule = "Delete from Schedulemedicinedata " + " where MyRxRegularId =" + myrxRegularId + "" ?? "";
                        ApiConstants._gbconnection.Execute(DeleteSchedule);
                    }
                    catch (Exception e)
                    {
                        string error = e.Message.ToString();
                    }
                    
                    // FromEditPrescription is checked first and cleared, so the next discontinue
                    // does not route back to the edit screen; the "MediSchedule" branch likewise
                    // clears navigatingFrom.
                    if (ApiConstants.FromEditPrescription == "Yes")
                    {
                        ApiConstants.FromEditPrescription = "";
                        Close(this);
                        ShowViewModel<EditMyprescriptionViewModel>();
                    }
                    else if (ApiConstants.navigatingFrom == "MediSchedule")
                    {
                        ApiConstants.navigatingFrom = "";
                        Close(this);
                        ShowViewModel<MedSchedListViewModel>();
                    }
                    else
                    {
                        Close(this);
                        ShowViewModel<ViewMyPrescriptionViewModel>();
                    }
                }
                else
                {
                    // The server's message is preferred; a null or empty one falls back to a
                    // generic text.
                    if (result.ErrorMessage != null && result.ErrorMessage != "")
                    {
                        ReportError(result.ErrorMessage.ToString());
                    }
                    else
                    {
                        ReportError("Discontinue Failed, Please Try Again...");
                    }
                }
            }
            else
            {
                ReportError("Please Check Internet...");
            }
        }
        /// <summary>
        /// Differs from DiscontinueMedicinesClick in three ways: it detects SOS by MyRxSosId &gt; 0
        /// rather than ModeofUse, it wraps the local update in its own try, and its "MediSchedule"
        /// route raises CloseEventLoader instead of showing a new view model.
        /// </summary>
        public async void DiscontinueMedClick()
        {
            if (ApiConstants.MyRxSosId > 0)
            {
                ApiConstants.MyRxRegularId = 0;
            }
            JObject jPostData = new JObject();
            jPostData.Add("MyMedicineID", ApiConstants.MyMedicineId);
            jPostData.Add("MyRxRegularID", ApiConstants.MyRxRegularId);
            jPostData.Add("ReasonID", _ReasonListSelect.id);
            jPostData.Add("MyRxSOSID", ApiConstants.MyRxSosId);
            var APImethodName = ApiConstants.DiscontinueMedicine;
            SuccessResult result = new SuccessResult();
            bool connection = Utils.CheckInternet().Result;
            if (connection)
            {
                result = await DoctorInfoApiServices.DisContinueMedicine(jPostData, APImethodName);
                if (result.IsSuccessful)
                {
                    // Exceptions from the local work or navigation are caught here and kept only
                    // in a local string; nothing further is reported.
                    try
                    {
                        int myrxRegularId = 0;
                        if (ApiConstants.MyRxSosId > 0)
                        {
                            myrxRegularId = 9999 + ApiConstants.MyRxSosId;
                        }
                        else
                        {
                            myrxRegularId = ApiConstants.MyRxRegularId;
                        }
                        ReportError("Discontinued Successfully...");
                        try
                        {
                            string UpdateSchedule = "Update addmedicineschedule set MedicineStatusname='Discontinued',ReasonName=? where MyRxRegularId=" + myrxRegularId + "" ?? "";
                            ApiConstants._gbconnection.Execute(UpdateSchedule, _ReasonListSelect.title);
                        }
                        catch(Exception ex)
                        {
                            string error = ex.Message.ToString();
                        }
                        try
                        {
                            string DeleteSchedule = "Delete from Schedulemedicinedata " + " where MyRxRegularId =" + myrxRegularId + "" ?? "";
                            ApiConstants._gbconnection.Execute(DeleteSchedule);
                        }
                        catch (Exception ex)
                        {
                            string error = ex.Message.ToString();
                        }
                        
                        // "MediSchedule" is tested before FromEditPrescription, the reverse of
                        // DiscontinueMedicinesClick, so when both are set this takes the schedule
                        // route and leaves FromEditPrescription as "Yes".
                        if (ApiConstants.navigatingFrom == "MediSchedule")
                        {
                            ApiConstants.navigatingFrom = "";
                            Close(this);
                            // After closing, the static event lets subscribers elsewhere react; no
                            // view model is shown from here.
                            CallFromView();
                        }
                        else if (ApiConstants.FromEditPrescription == "Yes")
                        {
                            ApiConstants.FromEditPrescription = "";
                            Close(this);
                            ShowViewModel<EditMyprescriptionViewModel>();
                        }
                        else
                        {
                            Close(this);
                            ShowViewModel<ViewMyPrescriptionViewModel>();
                        }
                    }
                    catch(Exception ex)
                    {
                        string error = ex.Message.ToString();
                    }
                }
                else
                {
                    if (result.ErrorMessage != null && result.ErrorMessage != "")
                    {
                        ReportError(result.ErrorMessage.ToString());
                    }
                    else
                    {
                        ReportError("Discontinue Failed, Please Try Again...");
                    }
                }
            }
            else
            {
                ReportError("Please Check Internet...");
            }
        }
        /// <summary>
        /// Sends only ScheduleID to the schedule endpoint through the same DisContinueMedicine
        /// call; the selected reason is not used.
        /// </summary>
        public async void DiscontinueScheduleClick()
        {
            JObject jPostData = new JObject();
            jPostData.Add("ScheduleID", ApiConstants.ScheduleID);
            var APImethodName = ApiConstants.DiscontinueSchedulesbyScheduleID;
            SuccessResult result = new SuccessResult();
            bool connection = Utils.CheckInternet().Result;
            if (connection)
            {
                result = await DoctorInfoApiServices.DisContinueMedicine(jPostData, APImethodName);

                if (result.IsSuccessful)
                {
                    try
                    {
                        // Stays 0 when ScheduleID is zero or negative, so the statements below
                        // then match rows with id 0.
                        int scheduleId = 0;
                        if (ApiConstants.ScheduleID > 0)
                        {
                            scheduleId = ApiConstants.ScheduleID;
                        }
                        ReportError("Discontinued Successfully.");
                        try
                        {
                            // Each of the three tables is updated in its own try, so one failing
                            // statement does not stop the others. Each sets the status name and
                            // StatusID 3, matching the schedule id against MyRxRegularId here,
                            // MyMedicineId in Schedulemedicinedata and ScheduleId in
                            // addmedicineschedule.
                            string UpdateschedulesList = "Update scheduleslist set MedicineStatusname='Discontinued',StatusID= " + 3 + " where MyRxRegularId=" + scheduleId + "" ?? "";
                            ApiConstants._gbconnection.Execute(UpdateschedulesList);
                        }
                        catch (Exception ex)
                        {
                            string error = ex.Message.ToString();
                        }
                        try
                        {
                            string UpdateSchedulemedicinedata = "Update Schedulemedicinedata set MedicineStatusname='Discontinued',StatusID= " + 3 + " where MyMedicineId=" + scheduleId + "" ?? "";
                            ApiConstants._gbconnection.Execute(UpdateSchedulemedicinedata);
                        }
                        catch (Exception ex)
                        {
                            string error = ex.Message.ToString();
                        }
                        try
                        {
                            string UpdateSchedule = "Update addmedicineschedule set MedicineStatusname='Discontinued',StatusID= " + 3 + " where ScheduleId=" + scheduleId + "" ?? "";
                            ApiConstants._gbconnection.Execute(UpdateSchedule);
                        }
                        catch (Exception ex)
                        {
                            string error = ex.Message.ToString();
                        }
                        
                        // Both branches close; the "Schedules" branch also clears navigatingFrom
                        // so the next dispatch does not reuse this route.
                        if (ApiConstants.navigatingFrom == "Schedules")
                        {
                            ApiConstants.navigatingFrom = "";
                            Close(this);
                        }
                        else
                        {
                            Close(this);
                        }
                    }
                    catch (Exception ex)
                    {
                        string error = ex.Message.ToString();
                    }                    
                }
                else
                {
                    if (result.ErrorMessage != null && result.ErrorMessage != "")
                    {
                        ReportError(result.ErrorMessage.ToString());
                    }
                    else
                    {
                        ReportError("Discontinue Failed, Please Try Again...");
                    }
                }
            }
            else
            {
                ReportError("Please Check Internet...");
            }
        }
        /// <summary>
        /// Sends MyMedicineId and ReasonID through GetUserLoginDetailsApiServices.Save_Details to
        /// the prescription endpoint; locally, MyMedicineId is matched as the PrescriptionID.
        /// </summary>
        public async void DiscontinuePrescriptionClick()
        {
            JObject jPostData = new JObject();
            jPostData.Add("MyMedicineID", ApiConstants.MyMedicineId);
            jPostData.Add("ReasonID", _ReasonListSelect.id);
            ForgotPin objForgotPin = new ForgotPin();
            var APImethodName = ApiConstants.Discontinueprescription;
            SuccessResult result = new SuccessResult();
            bool connection = Utils.CheckInternet().Result;
            if (connection)
            {
                result = await GetUserLoginDetailsApiServices.Save_Details(jPostData, APImethodName);
                // Covers both the result check and the local statements; an exception is caught
                // with nothing reported and the screen stays open.
                try
                {
                    if (result.IsSuccessful)
                    {
                        // The end date is today minus one day, formatted dd-MM-yyyy; on the first
                        // of a month AddDays rolls back to the previous month's last day.
                        DateTime myDateTime = DateTime.Today;
                        myDateTime = myDateTime.AddDays(-1);
                        string PrescriptionEndDate = myDateTime.ToString("dd-MM-yyyy");
                        // Marks the prescription row with status, end date and StatusID 3, then
                        // removes every generated schedule row carrying that medicine id.
                        string UpdatemyMedicine = "Update mymedicineprescription set PrescriptionStatusName='Discontinued', PrescriptionEndDate = '" + PrescriptionEndDate + "' , StatusID =" + 3 + " where PrescriptionID =" + ApiConstants.MyMedicineId + "" ?? "";
                        ApiConstants._gbconnection.Execute(UpdatemyMedicine);
                        string DeleteSchedule = "Delete from Schedulemedicinedata" + " where MyMedicineId =" + ApiConstants.MyMedicineId + "" ?? "";
                        ApiConstants._gbconnection.Execute(DeleteSchedule);
                        // Reached only after both statements succeed, unlike the medicine paths
                        // where the message precedes the local work.
                        ReportError("Prescription Discontinued Successfully...");
                        Close(this);
                    }
                    else
                    {
                        if (result.ErrorMessage != null && result.ErrorMessage != "")
                        {
                            ReportError(result.ErrorMessage.ToString());
                        }
                        else
                        {
                            ReportError("Prescription Discontinue Failed, Please Try Again...");
                        }
                    }
                }
                catch (Exception ex)
                {

                }
            }
            else
            {
                ReportError("Please Check Internet...");
            }
        }
        /// <summary>
        /// Resolves IErrorReporter from the Mvx container on each call; success messages go through
        /// it as well.
        /// </summary>
        public void ReportError(string error)
        {
            var errorReporter = Mvx.Resolve<IErrorReporter>();
            errorReporter.ReportError(error);
        }

        /// <summary>
        /// Posts ReasonID 0, LanguageType "English" and the stored last refresh time of the record
        /// returned by SelectWithApiID(164). Indexing [0] needs at least one such record, and that
        /// read sits outside the try.
        /// </summary>
        public async void GetReasonMasters()
        {
            var APImethodName = ApiConstants.GetReasonMaster;
            JObject jsonPostData = new JObject();
            jsonPostData.Add("ReasonID", 0);
            jsonPostData.Add("LanguageType", "English");
            jsonPostData.Add("RefreshDateTime", _lastrefreshDBServices.SelectWithApiID(164)[0].lastupdateddate);
            ReasonMastersFromApi = await _jalriVikapiservices.GetAllMastersFromAPISignUPAsync(jsonPostData, APImethodName);
            try
            {
                // Only a non-empty list replaces local data; a null or empty one leaves the
                // database, the refresh time and ReasonList unchanged.
                if ((ReasonMastersFromApi.objReasonMasterList != null && ReasonMastersFromApi.objReasonMasterList.Count > 0))
                {
                    // Copies name and id from the existing refresh record so UpdateLastRefresh
                    // targets that record, with the date taken from the first reason row's
                    // RefreshDateTime.
                    lastrefreshapi objrefreshMasterModel = new lastrefreshapi();
                    objrefreshMasterModel.apiname = _lastrefreshDBServices.SelectWithApiID(164)[0].apiname;
                    objrefreshMasterModel.id = _lastrefreshDBServices.SelectWithApiID(164)[0].id;
                    objrefreshMasterModel.lastupdateddate = ReasonMastersFromApi.objReasonMasterList[0].RefreshDateTime;
                    // Reasons are stored before the refresh time is advanced, and the list is
                    // reloaded from the database rather than taken from the response, so
                    // ReasonList shows what was stored.
                    await _jalriVikdbservices.InsertReasonMastersAsync(ReasonMastersFromApi);
                    _lastrefreshDBServices.UpdateLastRefresh(objrefreshMasterModel);
                    _ReasonList = _jalriVikdbservices.getReasonMasterslistfromDB();
                    // A reason selected earlier in ReasonListSelect is not reset when the list is
                    // replaced.
                    RaisePropertyChanged(() => ReasonList);
                }
            }
            catch (Exception ex)
            {
                string error = ex.Message.ToString();
            }
        }
        /// <summary>
        /// Public entry that raises the static CloseEventLoader event for this instance.
        /// </summary>
        public void CallFromView()
        {
            OnCloseLoader();
        }
    }
}
