/*
 * Shows the FAI items of one prescription, selected by the shared ApiConstants.FAIPreID, and keeps
 * them in step with the web API. GetFAIByPrescIDAPi first shows the rows already stored locally.
 * It then sends the prescription id and a refresh cutoff to the API, stores any new items, applies
 * any status updates and reloads the list. After that reload, TextVisible says whether the list is
 * empty. Both navigation commands reset FAIPreID to 0 before closing, so the next screen starts
 * without a selected prescription.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using CynoRex.Models.WebApiModelAsync;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.WebApi.WebApiServices;
using CynoRex.ViewModels.Base;
using Newtonsoft.Json.Linq;
using SQLite;

namespace CynoRex.ViewModels.Prescriptions
{
    public class FAIPrescriptionViewModel : MvxViewModel
    {
        /// <summary>
        /// Each command field is created on the first read of its property and then reused, so
        /// bindings get the same instance.
        /// </summary>
        MvxCommand _goHome;
        MvxCommand _goBack;
        bool _TextVisible;
         public FAIPrescriptionViewModel()
        {
         }
        #region Header Icon Click
        public ICommand GoHomeCommand
        {
            get
            {
                _goHome = _goHome ?? new MvxCommand(GotoHome);
                return _goHome;
            }
        }
        /// <summary>
        /// Resets the selected prescription, closes this view model and then opens MainViewModel.
        /// </summary>
        public void GotoHome()
        {
            ApiConstants.FAIPreID = 0;
            Close(this);
            ShowViewModel<MainViewModel>(); // goto home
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
        /// Resets the selected prescription and closes this view model without opening another
        /// screen.
        /// </summary>
        public void GotoBack()
        {
            ApiConstants.FAIPreID = 0;
            Close(this);
        }
        #endregion
        #region Method
        /// <summary>
        /// Returns true only when the response holds new items or status updates and storing them
        /// throws nothing. It returns false on an empty response, on a failed call and when there
        /// is no connection.
        /// </summary>
        public async Task<bool> GetFAIByPrescIDAPi()
        {
            bool result = false;
            string refreshDatetime = "";
            // Both lookups use the key 202. The second lookup also filters by the current
            // prescription id.
            List<lastrefreshapi> lastrefredetails = LastRefreshDBServices.SelectLastRef(202);
            List<presclastrefreshapi> getpreslastupdatedetails = LastRefreshDBServices.SelectPresLastRef(202, ApiConstants.FAIPreID);
            // A cutoff saved for this prescription wins over the general one. If neither row
            // exists, an empty string is sent as RefreshDatetime.
            if (getpreslastupdatedetails.Count > 0 && getpreslastupdatedetails != null)
            {
                refreshDatetime = getpreslastupdatedetails[0].lastupdateddate;
            }else if (lastrefredetails.Count > 0 && lastrefredetails != null)
            {
                refreshDatetime = lastrefredetails[0].lastupdateddate;
            }
            // Stored rows are bound before the network call, so the screen has data while waiting
            // or when offline. This call does not change TextVisible.
            GetFAIPrescriptionfromDb();
            JObject getfaiiprescjsonObject = new JObject();
            getfaiiprescjsonObject.Add("PrescriptionID", ApiConstants.FAIPreID);
            getfaiiprescjsonObject.Add("LanguageType", "English");
            getfaiiprescjsonObject.Add("RefreshDatetime", refreshDatetime);
            string m = ApiConstants.GetFAIByPrescriptionId;
            DoctorSearchResultAsync patientPreResult = new DoctorSearchResultAsync();
            // Without a connection, the error is reported and the stored list stays as loaded
            // above.
            if (Utils.CheckInternet().Result)
            {
                try
                {
                    patientPreResult = await DoctorInfoApiServices.GetFAIPrescAPIAsync(getfaiiprescjsonObject, m);
                    // Processing goes on when either list has entries, so a response with only
                    // status updates is still handled.
                    if ((patientPreResult.ObjFaIListByPrescription.Count > 0 && patientPreResult.ObjFaIListByPrescription != null) || (patientPreResult.ObjFaIPrescriptionUpdateList.Count > 0 && patientPreResult.ObjFaIPrescriptionUpdateList != null))
                    {
                        presclastrefreshapi Obj = new presclastrefreshapi();
                        // The new refresh record takes its api name and id from the general row
                        // and its prescid from the current prescription. This stores the cutoff
                        // per prescription.
                        Obj.apiname = lastrefredetails[0].apiname;
                        Obj.id = lastrefredetails[0].id;
                        Obj.prescid = ApiConstants.FAIPreID;
                        bool inserted = false;
                        if (patientPreResult.ObjFaIListByPrescription.Count > 0 && patientPreResult.ObjFaIListByPrescription != null)
                        {
                            inserted = UserDoctorDBServices.InsertFaiPrescrToDB(patientPreResult.ObjFaIListByPrescription);
                        }
                        if (inserted && patientPreResult.ObjFaIListByPrescription.Count > 0 && patientPreResult.ObjFaIListByPrescription != null)
                        {
                            // The next cutoff comes from the first returned item, once the items
                            // are stored. Updates arriving without new items never move the
                            // cutoff, so the same updates are requested again next time.
                            Obj.lastupdateddate = patientPreResult.ObjFaIListByPrescription[0].RefreshDateTime;
                            LastRefreshDBServices.UpdatePrePhotoLastRefresh(Obj);
                        }
                        // Status updates are applied even when inserting new items failed. An
                        // exception here is swallowed and still leaves result true.
                        try
                        {
                            if (patientPreResult.ObjFaIPrescriptionUpdateList.Count > 0 && patientPreResult.ObjFaIPrescriptionUpdateList != null)
                            {
                                UpdateFAIPrescList(patientPreResult.ObjFaIPrescriptionUpdateList);
                            }
                        }catch(Exception ex)
                        {
                            ex.Message.ToString();
                        }
                        result = true;
                        // Reloading after the inserts and updates shows the stored state and sets
                        // TextVisible from it.
                        GetFAIPrefromDb();
                    }else
                    {
                        result = false;
                    }
                }catch(Exception ex)
                {
                    result = false;
                    ex.Message.ToString();
                }
            }else
            {
                result = false;
                ReportError("Please Connect to Internet");
            }
            
            return result;
        }
        /// <summary>
        /// Runs one UPDATE per entry, matched on FAIID. An FAIID with no stored row changes
        /// nothing. An empty list returns false. An exception stops the loop and returns false, and
        /// rows updated before it are not undone here.
        /// </summary>
        public bool UpdateFAIPrescList(IList<ObjFaIPrescriptionUpdateList> preupdatelist)
        {
            bool status = false;
            try
            {
                for (int i = 0; i < preupdatelist.Count; i++)
                {
                    ApiConstants._gbconnection.Execute("Update faiprescriptionlist set FAIStatusName=?, "
                   + "FAIStatusID = ? where FAIID = ? ", preupdatelist[i].FAIStatusName, preupdatelist[i].FAIStatusID, preupdatelist[i].FAIID);
                    status = true;
                }
            }catch(Exception ex)
            {
                ex.Message.ToString();
                status = false;
            }
            return status;
        }

        /// <summary>
        /// Loads the rows for the current FAIPreID and notifies the binding. Unlike
        /// GetFAIPrefromDb, it leaves TextVisible unchanged.
        /// </summary>
        public void GetFAIPrescriptionfromDb()
        {
            _getInvestfromDB = UserDoctorDBServices.GetFAIPrescfromDb(ApiConstants.FAIPreID);
            RaisePropertyChanged(() => InvestigationsDBList);
        }

        public void GetFAIPrefromDb()
        {
            _getInvestfromDB = UserDoctorDBServices.GetFAIPrescfromDb(ApiConstants.FAIPreID);
            RaisePropertyChanged(() => InvestigationsDBList);
            // For example, when zero rows are stored for the prescription, TextVisible becomes
            // true so the empty-list text shows.
            if (_getInvestfromDB.Count == 0)
            {
                TextVisible = true;
            }else
            {
                TextVisible = false;
            }
        }
        public bool TextVisible
        {
            get { return _TextVisible; }
            set
            {
                _TextVisible = value;
                RaisePropertyChanged(() => TextVisible);
            }
        }
        /// <summary>
        /// IErrorReporter is resolved from the MvvmCross container on each call.
        /// </summary>
        public void ReportError(string error)
        {
            var reporter = Mvx.Resolve<IErrorReporter>();
            reporter.ReportError(error);
        }
        #endregion
        #region Get DB Populate
        /// <summary>
        /// The loaders write this field directly and then raise the change for InvestigationsDBList
        /// themselves.
        /// </summary>
        private List<faiprescriptionlist> _getInvestfromDB = new List<faiprescriptionlist>();
        public List<faiprescriptionlist> InvestigationsDBList
        {
            get { return _getInvestfromDB; }
            set
            {
                _getInvestfromDB = value;
                RaisePropertyChanged(() => InvestigationsDBList);
            }
        }
        #endregion
        #region Item Click
        MvxCommand<faiprescriptionlist> _InvestigationsListClick;
        /// <summary>
        /// Bound to item taps, it passes the tapped faiprescriptionlist row to InvestigationsClick.
        /// </summary>
        public ICommand InvestigationsListClick
        {
            get
            {
                _InvestigationsListClick = _InvestigationsListClick ?? new MvxCommand<faiprescriptionlist>(InvestigationsClick);
                return _InvestigationsListClick;
            }
        }
        private void InvestigationsClick(faiprescriptionlist item)
        {

        }
        #endregion
    }
}
