/*
 * Shows the FAI report rows for the report id held in ApiConstants.FAIRepID, reading them from the
 * local database and refreshing them from a web API. GetFAIByReportIDAPi first shows the stored
 * rows, then sends a stored refresh time with the request. Rows in ObjFaIListByReport are
 * inserted, entries in ObjFaIReportUpdateList update status columns through UpdateFAIReportsList,
 * and the list is reloaded. The per-report refresh time is advanced only after new rows are
 * inserted. Both navigation commands reset FAIRepID to 0, so it has to be set again before data is
 * loaded.
 */
using MvvmCross.Core.ViewModels;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CynoRex.PCLUtils;
using CynoRex.Models.WebApiModelAsync;
using CynoRex.Models;
using MvvmCross.Platform;
using CynoRex.Validations;
using System.Windows.Input;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.Services.WebApi.WebApiServices;
using Newtonsoft.Json.Linq;

namespace CynoRex.ViewModels
{
    public class FAIReportsViewModel : MvxViewModel
    {
        /// <summary>
        /// Backing list for InvestigationsDBList; both database loaders replace it as a whole.
        /// </summary>
        List<faireportlist> _getInvestfromDB = new List<faireportlist>();

        public FAIReportsViewModel()
        {

        }

        MvxCommand _goHome;
        public ICommand GoHomeCommand
        {
            get
            {
                _goHome = _goHome ?? new MvxCommand(GotoHome);
                return _goHome;
            }
        }

        /// <summary>
        /// Returns true only when the API sent at least one new row or status update and processing
        /// reached the reload; false when offline, when both lists are empty or when the request
        /// block throws.
        /// </summary>
        public async Task<bool> GetFAIByReportIDAPi()
        {
            bool status = false;
            // Refresh time sent to the API: the report-specific row for api 200 wins, then the
            // general row for api 200, otherwise an empty string.
            string getlastrefershdate = "";
            List<lastrefreshapi> lastrefredetails = LastRefreshDBServices.SelectLastRef(200);
            List<reportlastrefreshapi> reportlastrefreshapi = LastRefreshDBServices.SelectRepLastRef(200, ApiConstants.FAIRepID);
            if (reportlastrefreshapi.Count > 0 && reportlastrefreshapi != null)
            {
                getlastrefershdate = reportlastrefreshapi[0].lastupdateddate;
            }
            else if (lastrefredetails.Count > 0 && lastrefredetails != null)
            {
                getlastrefershdate = lastrefredetails[0].lastupdateddate;
            }
            // Stored rows appear before the network call; this load leaves TextVisible alone.
            GetFAIReportsfromDb();
            var FAIRepList = new JObject();
            FAIRepList.Add("ReportID", ApiConstants.FAIRepID);
            FAIRepList.Add("LanguageType", "English");
            FAIRepList.Add("RefreshDatetime", getlastrefershdate);

            string repslisturl = ApiConstants.GetFAIByReportId;

            DoctorSearchResultAsync repList = new DoctorSearchResultAsync();
            if (Utils.CheckInternet().Result == true)
            {
                try
                {
                    repList = await DoctorInfoApiServices.GetFAIReportsAPIAsync(FAIRepList, repslisturl);

                    // Either list being non-empty counts as a response to process; when both are
                    // empty or null the list stays as loaded above and TextVisible is unchanged.
                    if ((repList.ObjFaIListByReport!=null && repList.ObjFaIListByReport.Count>0) || (repList.ObjFaIReportUpdateList != null && repList.ObjFaIReportUpdateList.Count>0))
                    {
                        // The per-report refresh record reuses apiname and id from the general api
                        // 200 row and adds the current report id; its date is set only when new
                        // rows were inserted.
                        reportlastrefreshapi obj = new reportlastrefreshapi();
                        obj.apiname = lastrefredetails[0].apiname;
                        obj.id = lastrefredetails[0].id;
                        obj.reportid = ApiConstants.FAIRepID;
                        bool inserted = false;
                        if (repList.ObjFaIListByReport != null && repList.ObjFaIListByReport.Count > 0)
                        {
                            inserted = UserDoctorDBServices.InsertFaiReportsToDB(repList.ObjFaIListByReport);
                        }
                        if (inserted && repList.ObjFaIListByReport != null && repList.ObjFaIListByReport.Count > 0)
                        {
                            // The first returned row's RefreshDateTime becomes the next request's
                            // starting point for this report, once the rows are stored.
                            obj.lastupdateddate = repList.ObjFaIListByReport[0].RefreshDateTime;

                            LastRefreshDBServices.UpdateRepLastRefresh(obj);

                        }
                        // Status updates are applied separately; an exception here is swallowed,
                        // so status still becomes true and the list is still reloaded.
                        try 
                        {
                           
                            if (repList.ObjFaIReportUpdateList.Count > 0 && repList.ObjFaIReportUpdateList != null)
                            {
                                UpdateFAIReportsList(repList.ObjFaIReportUpdateList);
                            }
                        }
                        catch (Exception)
                        {
                        }
                        status = true;

                        // Unlike GetFAIReportsfromDb, this reload also sets TextVisible.
                        GetFAIRepfromDb();
                    }

                    else
                    {
                        status = false;
                    }
                }
                catch (Exception)
                {
                    status = false;
                }
            }
            else
            {
                status = false;
                // Offline is the only branch that shows the user a message.
                ReportError("Please Connect to Internet");
            }
            return status;
        }
        /// <summary>
        /// Runs one parameterised UPDATE per entry, matching on FAIID and binding the ?
        /// placeholders in order to status name, status id and FAIID. Returns true once any
        /// statement ran, false for an empty list, and false if a later statement throws even
        /// though earlier rows were already changed.
        /// </summary>
        public bool UpdateFAIReportsList(IList<ObjFaIReportUpdateList> repupdatelist)
        {
            bool status = false;
            try
            {
                for (int i = 0; i < repupdatelist.Count; i++)
                {
                    ApiConstants._gbconnection.Execute("Update faireportlist set FAIStatusName = ?, FAIStatusID = ? where FAIID = ?", repupdatelist[i].FAIStatusName, repupdatelist[i].FAIStatusID, repupdatelist[i].FAIID);
                    status = true;
                }
            }
            catch (Exception)
            {
                status = false;
            }
            return status;
        }
        /// <summary>
        /// Clears FAIRepID, closes this view and opens MainViewModel.
        /// </summary>
        public void GotoHome()
        {
            ApiConstants.FAIRepID = 0;
            this.Close(this);
            ShowViewModel<CynoRex.ViewModels.Base.MainViewModel>();
        }

        MvxCommand _goBack;
        public ICommand GoBackCommand
        {
            get
            {
                _goBack = _goBack ?? new MvxCommand(GotoBack);
                return _goBack;
            }
        }

        /// <summary>
        /// Loads stored rows for the current report id and notifies the list binding, without
        /// touching TextVisible.
        /// </summary>
        public void GetFAIReportsfromDb()
        {
            
            _getInvestfromDB = UserDoctorDBServices.GetFAIRepfromDb(ApiConstants.FAIRepID);
            RaisePropertyChanged(() => InvestigationsDBList);

        }

        /// <summary>
        /// Same load as GetFAIReportsfromDb, then sets TextVisible true when the report has no
        /// stored rows and false otherwise.
        /// </summary>
        public void GetFAIRepfromDb()
        {
            _getInvestfromDB = UserDoctorDBServices.GetFAIRepfromDb(ApiConstants.FAIRepID);
            RaisePropertyChanged(() => InvestigationsDBList);
            if (_getInvestfromDB.Count == 0)
            {
                TextVisible = true;
            }
            else
            {
                TextVisible = false;
            }
        }

        private bool _TextVisible;
        public bool TextVisible
        {
            get
            {
                return _TextVisible;

            }

            set
            {
                _TextVisible = value;
                RaisePropertyChanged(() => TextVisible);
            }
        }

        public void ReportError(string error)
        {
            Mvx.Resolve<IErrorReporter>().ReportError(error);

        }

        public List<faireportlist> InvestigationsDBList
        {
            get { return _getInvestfromDB; }
            set
            {
                _getInvestfromDB = value;

                RaisePropertyChanged(() => InvestigationsDBList);
            }
        }

        MvxCommand<faireportlist> _InvestigationsListClick;
        public ICommand InvestigationsListClick
        {
            get
            {
                _InvestigationsListClick = _InvestigationsListClick ?? new MvxCommand<faireportlist>(InvestigationsClick);
                return _InvestigationsListClick;
            }
        }
        void InvestigationsClick(faireportlist item)
        {
           
        }

        /// <summary>
        /// Clears FAIRepID like GotoHome but only closes this view, opening nothing new.
        /// </summary>
        public void GotoBack()
        {
            ApiConstants.FAIRepID = 0;
            this.Close(this);

        }
    }
}
