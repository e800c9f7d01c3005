/*
 * Loads one FAI record, chosen by the shared ApiConstants.FAIID, from the local database into
 * bindable properties as soon as the view model is built, and exposes its reports, prescriptions
 * and medicines as three lists, each with a visibility flag. GetFAIRPMAPI first fills those lists
 * from the local database. It then asks the web API for anything newer than a stored refresh date,
 * writes the returned rows to the database, stores a new refresh date and reloads the lists. The
 * list-item commands write the selected ids and list position into static ApiConstants fields
 * before navigating, so the next view model reads its selection from that shared state. The home
 * and back commands reset FAIID to 0 and close this view model.
 */
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.WebApi.WebApiServices;
using CynoRex.ViewModels;
using CynoRex.ViewModels.Base;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace CynoRex.ViewModels.Investigations
{
    public class FAIDetailViewModel : MvxViewModel
    {
        #region Variables
        private string _DoctorName;
        private string _FAIDate;
        private string _ProblemDetails;
        private string _InvestigationDescr;
        private string _DiagonsisDescr;
        private Boolean _FAIDiagonDes;
        private Boolean _FAIInvesDes;
        private bool _ReportsVisible;
        private bool _PrescrVisible;
        private bool _MedicineVisible;
        /// <summary>
        /// GetDatafromDB replaces this list with the database result, and only its first row is
        /// copied into the properties.
        /// </summary>
        public List<failist> GetFaiDeailsDB = new List<failist>();
        private MvxCommand<pafaireportdetails> _FAIReportListClick;
        private MvxCommand<pafaiprescridetails> _FAIPrescListClick;
        private MvxCommand<pafaimedicinedetails> _FAIMedicineListClick;
        private MvxCommand _goHome;
        private MvxCommand _goBack;

        /// <summary>
        /// The backing lists start empty, so bindings see an empty list rather than null before any
        /// load has run.
        /// </summary>
        private List<pafaireportdetails> _GetFAIReportsDBList = new List<pafaireportdetails>();
        private List<pafaiprescridetails> _GetFAIPrescrDBList = new List<pafaiprescridetails>();
        private List<pafaimedicinedetails> _GetFAIMedicineDBList = new List<pafaimedicinedetails>();

        #endregion
        #region Constructor
        /// <summary>
        /// Loading runs synchronously in the constructor with whatever ApiConstants.FAIID holds at
        /// that moment, so FAIID has to be set before navigating here.
        /// </summary>
        public FAIDetailViewModel()
        {
            GetDatafromDB();
        }
        #endregion

        #region Properties

        public string DoctorName
        {
            get
            {
                return _DoctorName;
            }
            set
            {
                _DoctorName = value;
                RaisePropertyChanged(() => DoctorName);            }
        }
        public string FAIDate
        {
            get
            {
                return _FAIDate;
            }
            set
            {
                _FAIDate = value;
                RaisePropertyChanged(() => FAIDate);
            }
        }
        public string ProblemDetails
        {
            get
            {
                return _ProblemDetails;
            }
            set
            {
                _ProblemDetails = value;
                RaisePropertyChanged(() => ProblemDetails);
            }
        }
        public string InvestigationDescr
        {
            get
            {
                return _InvestigationDescr;
            }
            set
            {
                _InvestigationDescr = value;
                RaisePropertyChanged(() => InvestigationDescr);
            }
        }
        public string DiagonsisDescr
        {
            get
            {
                return _DiagonsisDescr;
            }
            set
            {
                _DiagonsisDescr = value;
                RaisePropertyChanged(() => DiagonsisDescr);
            }
        }
        public Boolean FAIDiagonDes
        {
            get
            {
                return _FAIDiagonDes;
            }
            set
            {
                _FAIDiagonDes = value;
                RaisePropertyChanged(() => FAIDiagonDes);
            }
        }
        public Boolean FAIInvesDes
        {
            get
            {
                return _FAIInvesDes;
            }
            set
            {
                _FAIInvesDes = value;
                RaisePropertyChanged(() => FAIInvesDes);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// When the query returns no rows, nothing is assigned, and the text properties stay null
        /// while both flags stay false.
        /// </summary>
        public void GetDatafromDB()
        {
            GetFaiDeailsDB = UserDoctorDBServices.GetFAIDetailsfromDb(ApiConstants.FAIID);
            if (GetFaiDeailsDB.Count > 0)
            {
                DoctorName = GetFaiDeailsDB[0].DoctorName;
                ProblemDetails = GetFaiDeailsDB[0].ProblemDetails;
                FAIDate = GetFaiDeailsDB[0].FAIDate;
                InvestigationDescr = GetFaiDeailsDB[0].FAIDescription;
                DiagonsisDescr = GetFaiDeailsDB[0].DiagnosisDescription;
                FAIInvesDes = GetFaiDeailsDB[0].FAIInvesDes;
                FAIDiagonDes = GetFaiDeailsDB[0].FAIDiagonDes;
            }
        }


        /// <summary>
        /// GetFAIReportsDB and its two sibling methods write the backing fields of these flags
        /// directly and raise the change notification once at their end, instead of going through
        /// these setters.
        /// </summary>
        public bool ReportsVisible
        {
            get
            {
                return _ReportsVisible;
            }
            set
            {
                _ReportsVisible = value;
                RaisePropertyChanged(() => ReportsVisible);
            }
        }
        public bool PrescriptionVisible
        {
            get
            {
                return _PrescrVisible;
            }
            set
            {
                _PrescrVisible = value;
                RaisePropertyChanged(() => PrescriptionVisible);
            }
        }
        public bool MedicineVisible
        {
            get
            {
                return _MedicineVisible;
            }
            set
            {
                _MedicineVisible = value;
                RaisePropertyChanged(() => MedicineVisible);
            }
        }
        /// <summary>
        /// Returns true only when the API sent at least one non-empty list and the refresh date was
        /// then stored. It returns false when there is no connection, when every list comes back
        /// empty, or when an exception is thrown; exceptions are swallowed rather than passed to
        /// the caller.
        /// </summary>
        public async Task<bool> GetFAIRPMAPI(int id)
        {
            bool insertresult = false;
            string serverdate = "";
            try
            {
                // Cached rows are loaded before the network call, so the lists show local data
                // even when the request fails or returns nothing.
                GetFAIReportsDB(id);
                GetFAIPrescriptionsDB(id);
                GetFAIMedicineDB(id);

                // The refresh date sent to the server comes from the row kept for this FAI id when
                // one exists. Otherwise it comes from the general row for the same API id, and
                // when neither exists an empty string is sent.
                var ObjLastRefresh = LastRefreshDBServices.SelectWithApiID_V1(205);
                var fairesult = LastRefreshDBServices.SelectFAIRefreshApi_V1(205, id);
                if (fairesult.Count > 0 && fairesult != null)
                {
                    serverdate = fairesult[0].lastupdateddate;
                }
                else if (ObjLastRefresh.Count > 0)
                {
                    serverdate = ObjLastRefresh[0].lastupdateddate;
                }
                // The request body carries the FAI id, a fixed language value and the refresh date
                // chosen above.
                JObject jsonObjRequest = new JObject();
                jsonObjRequest.Add("FAIID", id);
                jsonObjRequest.Add("languagetype", "English");
                jsonObjRequest.Add("RefreshDateTime", serverdate);
                var getfairepremed = ApiConstants.GetFAIRepPreMed;
                var checkinternet = Utils.CheckInternet();
                // With no connection, an error message is reported and the method returns false
                // without touching the database.
                if (checkinternet.Result == true)
                {
                    try
                    {
                        var RePreMedApi = await DoctorInfoApiServices.GetFAIRPMAPIAsync(jsonObjRequest, getfairepremed);
                        // Nothing is written and the refresh date is left alone unless at least
                        // one of the three lists has rows.
                        if (((RePreMedApi.ObjFaIReportList.Count > 0 && RePreMedApi.ObjFaIReportList != null) ||
                            (RePreMedApi.ObjFaIPrescriptionList.Count > 0 && RePreMedApi.ObjFaIPrescriptionList != null) ||
                            (RePreMedApi.ObjFaIMedicineList.Count > 0 && RePreMedApi.ObjFaIMedicineList != null))
                            )
                        {
                            // The row id and apiname are copied from the general API 205 row when
                            // it exists, and faiid ties this row to the record.
                            fairpmrefreshapi objfairefresh = new fairpmrefreshapi();
                            if (ObjLastRefresh.Count > 0)
                            {
                                objfairefresh.id = ObjLastRefresh[0].id;
                                objfairefresh.apiname = ObjLastRefresh[0].apiname;
                            }
                            objfairefresh.faiid = id;
                            // The new refresh date is taken from the first item of the first
                            // non-empty list, checked in the order reports, prescriptions,
                            // medicines. For example, with no reports and three prescriptions, the
                            // date of prescription 0 is used.
                            if (RePreMedApi.ObjFaIReportList.Count > 0)
                            {
                                objfairefresh.lastupdateddate = RePreMedApi.ObjFaIReportList[0].RefreshDateTime;
                            }
                            else if (RePreMedApi.ObjFaIPrescriptionList.Count > 0)
                            {
                                objfairefresh.lastupdateddate = RePreMedApi.ObjFaIPrescriptionList[0].RefreshDateTime;
                            }
                            else if (RePreMedApi.ObjFaIMedicineList.Count > 0)
                            {
                                objfairefresh.lastupdateddate = RePreMedApi.ObjFaIMedicineList[0].RefreshDateTime;
                            }
                            if (RePreMedApi.ObjFaIReportList.Count > 0)
                            {
                                await UserDoctorDBServices.InsertFAIReportAsyncDB(RePreMedApi.ObjFaIReportList);
                            }
                            if (RePreMedApi.ObjFaIPrescriptionList.Count > 0)
                            {
                                await UserDoctorDBServices.InsertFAIPrescriptionsAsyncDB(RePreMedApi.ObjFaIPrescriptionList);
                            }
                            if (RePreMedApi.ObjFaIMedicineList.Count > 0)
                            {
                                // A folder is created and passed to the medicine insert. Medicine
                                // timings are inserted only inside this branch, so they are
                                // skipped when the medicine list is empty.
                                var folder = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("FAIMedPhoto");
                                await UserDoctorDBServices.InsertFAIMedicinesAsyncDB(RePreMedApi.ObjFaIMedicineList, folder);
                                await UserDoctorDBServices.InsertFAIMedTimings(RePreMedApi.ObjFaIMedicineTimingsList);
                            }
                            // The date is stored only after every insert has finished. If an
                            // insert throws, control jumps to the catch before this line, and the
                            // next call asks again from the older date.
                            LastRefreshDBServices.UpdateFAIRPMLastRefresh(objfairefresh);
                            insertresult = true;
                            // The lists are reloaded from the database so the bindings show the
                            // rows just inserted.
                            GetFAIReportsDB(id);
                            GetFAIPrescriptionsDB(id);
                            GetFAIMedicineDB(id);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors from the API call or the inserts end here with insertresult still
                        // false, because it is set only after the refresh date has been stored.
                        string s = ex.Message;
                    }
                }
                else
                {
                    ReportError("Please Check Internet...");
                }
            }
            catch (Exception ex)
            {
                string s = ex.Message;
            }
            return insertresult;
        }
        /// <summary>
        /// The reporter is resolved from the MvvmCross container on every call, so an
        /// IErrorReporter must be registered before this runs.
        /// </summary>
        public void ReportError(string error)
        {
            Mvx.Resolve<IErrorReporter>().ReportError(error);
        }
        public List<pafaireportdetails> GetFAIReportsDBList
        {
            get { return _GetFAIReportsDBList; }
            set
            {
                _GetFAIReportsDBList = value;
                RaisePropertyChanged(() => GetFAIReportsDBList);
            }
        }
        public ICommand FAIReportListClick
        {
            get
            {
                // The command is created the first time it is read and reused afterwards; the
                // other commands follow the same pattern.
                _FAIReportListClick = _FAIReportListClick ?? new MvxCommand<pafaireportdetails>(FAIReportClick);
                return _FAIReportListClick;
            }
        }
        /// <summary>
        /// Sets the report id and zeroes the prescription and medicine ids, so the target view
        /// model can tell which kind of item was chosen. The position is the index of the matching
        /// ReportId in the current list: the third item gives 2, and -1 means no match.
        /// </summary>
        void FAIReportClick(pafaireportdetails item)
        {
            ApiConstants.FAIRepID = item.ReportId;
            ApiConstants.FAIPreID = 0;
            ApiConstants.FAIMedID = 0;
            ApiConstants.FAIMedSOSID = 0;
            ApiConstants.FAIRPMPosition = GetFAIReportsDBList.ToList().FindIndex(x => x.ReportId == item.ReportId);
            ApiConstants.FAIID = item.FAIID;
            ShowViewModel<FAIRepViewModel>();
        }

        public List<pafaiprescridetails> GetFAIPrescrDBList
        {
            get { return _GetFAIPrescrDBList; }
            set
            {
                _GetFAIPrescrDBList = value;
                RaisePropertyChanged(() => GetFAIPrescrDBList);
            }
        }
        public ICommand FAIPresListClick
        {
            get
            {
                _FAIPrescListClick = _FAIPrescListClick ?? new MvxCommand<pafaiprescridetails>(FAIPresClick);
                return _FAIPrescListClick;
            }
        }
        /// <summary>
        /// Same pattern as FAIReportClick, with prescriptions matched by MyMedicineId and only the
        /// prescription id left non-zero.
        /// </summary>
        void FAIPresClick(pafaiprescridetails item)
        {
            ApiConstants.FAIRepID = 0;
            ApiConstants.FAIPreID = item.MyMedicineId;
            ApiConstants.FAIRPMPosition = GetFAIPrescrDBList.ToList().FindIndex(x => x.MyMedicineId == item.MyMedicineId);
            ApiConstants.FAIID = item.FAIID;
            ApiConstants.FAIMedID = 0;
            ApiConstants.FAIMedSOSID = 0;
            ShowViewModel<FAIPrescViewModel>();
        }

        public List<pafaimedicinedetails> GetFAIMedicineDBList
        {
            get { return _GetFAIMedicineDBList; }
            set
            {
                _GetFAIMedicineDBList = value;
                RaisePropertyChanged(() => GetFAIMedicineDBList);
            }
        }
        public ICommand FAIMedicineListClick
        {
            get
            {
                _FAIMedicineListClick = _FAIMedicineListClick ?? new MvxCommand<pafaimedicinedetails>(FAIMedicineClick);
                return _FAIMedicineListClick;
            }
        }
        /// <summary>
        /// A medicine item is treated as regular when MyRxRegularId is positive and as SOS
        /// otherwise, and the position is looked up by the id that was chosen. When both ids are 0
        /// or less, only the report and prescription ids are cleared, so the position, FAIID and
        /// medicine ids keep their earlier values when the medicine view opens.
        /// </summary>
        void FAIMedicineClick(pafaimedicinedetails item)
        {
            ApiConstants.FAIRepID = 0;
            ApiConstants.FAIPreID = 0;
            if (item.MyRxRegularId> 0)
            {
                // Both medicine ids are copied, so an item that has a regular id and an SOS id
                // passes both along.
                ApiConstants.FAIRPMPosition = GetFAIMedicineDBList.ToList().FindIndex(x => x.MyRxRegularId == item.MyRxRegularId);
                ApiConstants.FAIID = item.FAIID;
                ApiConstants.FAIMedID = item.MyRxRegularId;
                ApiConstants.FAIMedSOSID = item.MyRxSosId;
            }
            else if(item.MyRxSosId>0)
            { 
                ApiConstants.FAIRPMPosition = GetFAIMedicineDBList.ToList().FindIndex(x => x.MyRxSosId == item.MyRxSosId);
                ApiConstants.FAIID = item.FAIID;
                ApiConstants.FAIMedSOSID = item.MyRxSosId;
                ApiConstants.FAIMedID = item.MyRxRegularId; 
            }
            ShowViewModel<FAIMedViewModel>();
        }
        /// <summary>
        /// If the query throws, the list and the flag keep their earlier values. The change
        /// notification for ReportsVisible is still raised after the try block, so bindings re-read
        /// the flag either way.
        /// </summary>
        public void GetFAIReportsDB(int id)
        {
            try
            {
                GetFAIReportsDBList = UserDoctorDBServices.GetFAIReportsfromDb(id);
                if (GetFAIReportsDBList.Count > 0)
                {
                    _ReportsVisible = true;
                }
                else
                {
                    _ReportsVisible = false;
                }
            }
            catch (Exception ex)
            {
                string s = ex.Message;
            }
            RaisePropertyChanged(() => ReportsVisible);
        }
        /// <summary>
        /// Same pattern as GetFAIReportsDB, setting PrescriptionVisible from the prescription list
        /// count.
        /// </summary>
        public void GetFAIPrescriptionsDB(int id)
        {
            try
            {
                GetFAIPrescrDBList = UserDoctorDBServices.GetFAIPrescriptionfromDb(id);
                if (GetFAIPrescrDBList.Count > 0)
                {
                    _PrescrVisible = true;
                }
                else
                {
                    _PrescrVisible = false;
                }
            }
            catch (Exception ex)
            {
                string s = ex.Message;
            }
            RaisePropertyChanged(() => PrescriptionVisible);
        }
        /// <summary>
        /// Same pattern as GetFAIReportsDB, setting MedicineVisible from the medicine list count.
        /// </summary>
        public void GetFAIMedicineDB(int id)
        {
            try
            {
                GetFAIMedicineDBList = UserDoctorDBServices.GetFAIMedicinefromDb(id);
                if (GetFAIMedicineDBList.Count > 0)
                {
                    _MedicineVisible = true;
                }
                else
                {
                    _MedicineVisible = false;
                }
            }
            catch (Exception ex)
            {
                string s = ex.Message;
            }
            RaisePropertyChanged(() => MedicineVisible);
        }
        #endregion

        #region Back Button
        public ICommand GoHomeCommand
        {
            get
            {
                _goHome = _goHome ?? new MvxCommand(GotoHome);
                return _goHome;
            }
        }
        /// <summary>
        /// Clears FAIID, closes this view model, raises the static CloseEventLoader event and then
        /// shows MainViewModel, in that order.
        /// </summary>
        public void GotoHome()
        {
            ApiConstants.FAIID = 0;
            Close(this);
            CallFromView();
            ShowViewModel<MainViewModel>();
        }
        public ICommand GoBackCommand
        {
            get
            {
                _goBack = _goBack ?? new MvxCommand(GotoBack);
                return _goBack;
            }
        }
        /// <summary>
        /// Unlike GotoHome, going back only clears FAIID and closes, without raising
        /// CloseEventLoader or navigating anywhere.
        /// </summary>
        public void GotoBack()
        {
            ApiConstants.FAIID = 0;
            Close(this);
        }
        public delegate void ClickEvent(object sender, EventArgs args);
        /// <summary>
        /// The event is static, so handlers attach to the class rather than to one instance and
        /// stay attached across instances until they are removed; the sender passed to them is the
        /// instance that raised it.
        /// </summary>
        public static event ClickEvent CloseEventLoader;
        protected virtual void OnCloseLoader()
        {
            // The null-conditional call makes raising the event with no subscribers do nothing.
            CloseEventLoader?.Invoke(this, EventArgs.Empty);
        }
        public void CallFromView()
        {
            OnCloseLoader();
        }
        #endregion
    }                 
}
