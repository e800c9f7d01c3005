/*
 * Shows the stored items for the medicine whose id is in the static ApiConstants.FAIMedID, and
 * syncs them with a web API. GetFAIByMedicIDAPi picks a refresh time, shows cached rows first, and
 * then calls the server. It stores new items, records the new refresh time, and applies status
 * updates through UpdateFAIMedList before reloading the list. The view must set
 * ApiConstants.FAIMedID before calling it; both navigation commands reset it to 0 on the way out.
 */
using CynoRex.Models;
using CynoRex.Models.WebApiModelAsync;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.WebApi.WebApiInterfaces;
using CynoRex.ViewModels.Base;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.Platform;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform.Core;

namespace CynoRex.ViewModels.Medicines
{
    public class FAIMedicineViewModel : MvxViewModel
    {
        public FAIMedicineViewModel()
        {



        }
        private MvxCommand _goHome;
        public ICommand GoHomeCommand
        {
            get
            {
                _goHome = _goHome ?? new MvxCommand(GotoHome);
                return _goHome;
            }
        }

        /// <summary>
        /// FAIMedID is reset before closing so a later screen does not read the id of this
        /// medicine.
        /// </summary>
        public void GotoHome()
        {
            ApiConstants.FAIMedID = 0;
            Close(this);
            ShowViewModel<MainViewModel>();
        }
        private MvxCommand _goBack;
        public ICommand GoBackCommand
        {
            get
            {
                _goBack = _goBack ?? new MvxCommand(GotoBack);
                return _goBack;
            }
        }

        public void GotoBack()
        {
            ApiConstants.FAIMedID = 0;
            Close(this);
        }



        /// <summary>
        /// Tells the view whether to show its empty-list text. Only GetFAIMedfromDb changes it, so
        /// it stays false until a successful sync reloads the list.
        /// </summary>
        private bool _TextVisible = false;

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
        /// Returns true only when the server sent new items or status updates and they were
        /// processed. No data, an exception, or being offline gives false.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> GetFAIByMedicIDAPi()
        {
            bool returnstatus = false;
            String FAILastRefreshDateTime = "";

            // The per-medicine refresh time for API record 201 is preferred, then the general one.
            // If neither exists, the empty string is sent and the server gets no refresh time.
            List<lastrefreshapi> lastrefredetails = LastRefreshDBServices.SelectLastRef(201);
            List<medlastrefreshapi> medlastrefredetails = LastRefreshDBServices.SelectMedLastRef(201, ApiConstants.FAIMedID);



            if (medlastrefredetails.Count > 0 && medlastrefredetails != null)
            {

                FAILastRefreshDateTime = medlastrefredetails[0].lastupdateddate;
            }
            else if (lastrefredetails.Count > 0 && lastrefredetails != null)
            {

                FAILastRefreshDateTime = lastrefredetails[0].lastupdateddate;
            }


            // Cached rows are shown before the network call, so the list is filled even when the
            // request fails.
            GetFAIMedicinefromDb();
            JObject json = new JObject();
            json.Add("MyMedicineId", ApiConstants.FAIMedID);
            json.Add("LanguageType", "English");
            json.Add("RefreshDatetime", FAILastRefreshDateTime);

            String url = ApiConstants.GetFAIByMedicineId;
            DoctorSearchResultAsync dsr = new DoctorSearchResultAsync();
            if (Utils.CheckInternet().Result)
            {
                try
                {
                    dsr = await CynoRex.Services.WebApi.WebApiServices.DoctorInfoApiServices.GetFAIMedicineAPIAsync(json, url);
                   
                    // Either a new-items list or a status-update list that is not empty is enough
                    // to process the response.
                    if ((dsr != null && dsr.ObjFaIListByMedicine != null && dsr.ObjFaIListByMedicine.Count > 0) || (dsr != null && dsr.ObjFaIMedicineUpdateList != null && dsr.ObjFaIMedicineUpdateList.Count > 0))
                    {

                        // The api name and id are copied from the general refresh record, which
                        // must hold at least one row here.
                        medlastrefreshapi medlastrefreshapi = new medlastrefreshapi();
                        medlastrefreshapi.apiname = lastrefredetails[0].apiname;
                        medlastrefreshapi.id = lastrefredetails[0].id;
                        medlastrefreshapi.medid = ApiConstants.FAIMedID;
                        bool inserted = false;
                        if (dsr.ObjFaIListByMedicine != null && dsr.ObjFaIListByMedicine.Count > 0)
                        {
                            inserted = CynoRex.Services.DataBase.DBServices.UserDoctorDBServices.InsertFaiMedicToDB(dsr.ObjFaIListByMedicine);
                        }

                        if (inserted && dsr.ObjFaIListByMedicine != null && dsr.ObjFaIListByMedicine.Count > 0)
                        {
                            // The refresh time is taken from the first returned item and saved
                            // only when new items arrived and were stored. A response containing
                            // only status updates leaves the stored time unchanged.
                            medlastrefreshapi.lastupdateddate = dsr.ObjFaIListByMedicine[0].RefreshDateTime;
                            LastRefreshDBServices.UpdateMedLastRefresh(medlastrefreshapi);
                        }
                        // Status-update errors are swallowed so the list is still reloaded and
                        // true is returned.
                        try
                        {
                            if (dsr.ObjFaIMedicineUpdateList != null && dsr.ObjFaIMedicineUpdateList.Count > 0)
                            {
                                var result = UpdateFAIMedList(dsr.ObjFaIMedicineUpdateList);
                            }
                        }
                        catch (Exception ex)
                        {
                            var message = ex.Message.ToString();
                        }
                        returnstatus = true;
                        // Unlike the load at the start, this reload also sets TextVisible from the
                        // row count.
                        GetFAIMedfromDb();
                    }
                    else
                    {
                        // On this path and the error paths the list keeps the cached rows loaded
                        // earlier and TextVisible is unchanged.
                        returnstatus = false;
                    }
                }
                catch (Exception ex)
                {
                    returnstatus = false;
                    var message = ex.Message.ToString();
                }

            }
            else
            {
                returnstatus = false;
                ReportError("Please Connect to Internet");
            }
            return returnstatus;
        }
        /// <summary>
        /// Runs one parameterized UPDATE per item on the shared ApiConstants._gbconnection, keyed
        /// by FAIID. It returns true once any statement runs, so an empty list gives false. This
        /// method opens no transaction. If an item throws, false is returned and the items already
        /// updated keep their new status.
        /// </summary>
        public bool UpdateFAIMedList(IList<ObjFaIMedicineUpdateList> preupdatelist)
        {
            bool isupdatesucc = false;
            try
            {
                for (var loop = 0; loop < preupdatelist.Count; loop++)
                {
                    string _getQuryyUpdate = "Update faimedicinelist set FAIStatusName = ?, " +
                        "FAIStatusID = ? where FAIID = ? ";
                    ApiConstants._gbconnection.Execute(_getQuryyUpdate, preupdatelist[loop].FAIStatusName, preupdatelist[loop].FAIStatusID, preupdatelist[loop].FAIID);
                    isupdatesucc = true;
                }

            }
            catch (Exception ex)
            {
                var message = ex.Message.ToString();
                isupdatesucc = false;
            }
            return isupdatesucc;
        }

        public void GetFAIMedicinefromDb()
        {
            _getInvestfromDB = CynoRex.Services.DataBase.DBServices.UserDoctorDBServices.GetFAIMedfromDb(CynoRex.PCLUtils.ApiConstants.FAIMedID);
            RaisePropertyChanged(() => InvestigationsDBList);
        }
        /// <summary>
        /// Same load as GetFAIMedicinefromDb, plus TextVisible: true when there are no rows, false
        /// otherwise.
        /// </summary>
        public void GetFAIMedfromDb()
        {
            _getInvestfromDB = CynoRex.Services.DataBase.DBServices.UserDoctorDBServices.GetFAIMedfromDb(CynoRex.PCLUtils.ApiConstants.FAIMedID);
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
        public void ReportError(string error)
        {

            Mvx.Resolve<IErrorReporter>().ReportError(error);


        }
        /// <summary>
        /// Both load methods assign this field directly and raise the change themselves instead of
        /// going through the setter.
        /// </summary>
        List<faimedicinelist> _getInvestfromDB = new List<faimedicinelist>();
        public List<faimedicinelist> InvestigationsDBList
        {
            get { return _getInvestfromDB; }
            set
            {
                _getInvestfromDB = value;
                RaisePropertyChanged(() => InvestigationsDBList);
            }
        }

        MvxCommand<faimedicinelist> _InvestigationsListClick;
        public ICommand InvestigationsListClick
        {
            get
            {
                _InvestigationsListClick = _InvestigationsListClick ?? new MvxCommand<faimedicinelist>(InvestigationsClick);
                return _InvestigationsListClick;
            }

        }
        private void InvestigationsClick(faimedicinelist item)
        {
        }
    }
}
