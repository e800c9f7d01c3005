/*
 * Backs a doctor-picker screen for reports: it loads the user's doctors from the local database,
 * refreshes them from the web API and passes the chosen doctor to other screens through static
 * ApiConstants fields. The constructor reads the login row and the cached doctor list first, then
 * starts the API refresh. The refresh sends the stored refresh timestamp, writes returned profiles
 * into the database, deletes removed doctors and reloads the list. Selection is read from
 * ApiConstants.SelectDoctorID, or from EditDoctorIdforPres when it is zero. The chosen id and
 * title are then copied into several ApiConstants slots for reports, scheduled medicine and
 * prescription upload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using Plugin.Connectivity;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using CynoRex.PCLUtils;
using CynoRex.Models.WebApiModelAsync;
using PCLStorage;
using CynoRex.Services.DataBase.Tables;
using System.Collections;
using CynoRex.Services.WebApi.WebApiInterfaces;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Models;

namespace CynoRex.ViewModels
{
    public class MyReport_My_OtherDoctorViewModel : MvxViewModel
    {
        #region Feilds

        /// <summary>
        /// Backing value for View; the constructor sets it to true.
        /// </summary>
        private bool _HelpView;
        private string _doctName;
        private List<MasterDataModel> _Doctoritems = new List<MasterDataModel>();
        /// <summary>
        /// Starts as an empty model so bindings have a non-null object before a doctor is resolved.
        /// </summary>
        private MasterDataModel _DoctorSelect = new MasterDataModel(); 
        private List<MasterDataModel> _DRTitle = new List<MasterDataModel>();
        MvxCommand _goAddNewDoctorCommand;
        #endregion

        #region API and DB Services
        /// <summary>
        /// Filled by Details; GetUserDoctorListAsync reads element 0 for the user id, so the login
        /// table needs at least one row before the refresh runs.
        /// </summary>
        List<userlogindetails> logindetails = new List<userlogindetails>();
        private readonly IUserInfoApiServices _userInfoAPIservices;
        private readonly ILastRefreshDBServices _lastrefreshDBServices;
        private readonly IUserDoctorDBServices _userDoctorDetailsDBServices;
        private readonly IUserInfoDBServices _userinfodbservices;
        private readonly IJalriVikDBServices _jalrivikdbservices;
        private readonly IDoctorInfoApiServices _DoctorInfoAPIservices;
        public IUserDoctorDBServices _UserDoctorDbServices;
        /// <summary>
        /// Holds the last API response. If the API call throws, the previous value stays, and the
        /// emptiness check in GetUserDoctorListAsync decides whether anything is applied.
        /// </summary>
        public GetMyDoctorsListDetailsModel MyDoctorsfromapi = new GetMyDoctorsListDetailsModel();

        #endregion
    
        #region Properties

        public List<MasterDataModel> Doctors
        {
            get { return this._Doctoritems; }
            set
            {
                this._Doctoritems = value; ;
                this.RaisePropertyChanged(() => this.Doctors);
            }
        }

        /// <summary>
        /// Linear search for the first item whose id equals ID, returning its index; with no match,
        /// or an empty list, it returns 0. Example: ids [5, 9, 12] with ID 9 gives 1, and ID 7
        /// gives 0, so callers then get the first doctor.
        /// </summary>
        public int GetPositionFromID(List<MasterDataModel> ObjList, int ID)
        {
            int position = 0;
            for (int i = 0; i < ObjList.Count; i++)
            {
                if (ObjList[i].id == ID)
                {
                    position = i;
                    return position;
                }
            }
            return position; 
        }

        public MasterDataModel DoctorSelect
        {
            get { return _DoctorSelect; }
            set
            {
                // The incoming value is stored and announced first. If a doctor id is pending in
                // ApiConstants, the field is then replaced by that doctor from the current list
                // without a second notification.
                _DoctorSelect = value;
                this.RaisePropertyChanged(() => this.DoctorSelect);
                if (ApiConstants.SelectDoctorID > 0)
                {
                    _DoctorSelect = _Doctoritems[this.GetPositionFromID(_Doctoritems, ApiConstants.SelectDoctorID)];
                }
            }
        }

        public bool View
        {
            get { return _HelpView; }
            set
            {
                _HelpView = value;
                this.RaisePropertyChanged(() => this.View);
            }
        }

       public string doctorName
        {
            get { return _doctName; }
            set
            {
                // The bound value is raised, then the field is overwritten with
                // ApiConstants.SelectDoctorName, so later reads return the global name rather than
                // the value that was set.
                _doctName = value;
                this.RaisePropertyChanged(() => this.doctorName);
                 _doctName = ApiConstants.SelectDoctorName;
            }
        }

        public ICommand GoAddNewDoctorCommand
        {
            get
            {
                _goAddNewDoctorCommand = _goAddNewDoctorCommand ?? new MvxCommand(GoAddNewDoctor);
                return _goAddNewDoctorCommand;
            }
        }

         public void GoAddNewDoctor()
         {
             ShowViewModel<MyDoctorsSearchViewModel>();
         }

        public List<MasterDataModel> DRTitle
        {
            get { return this._DRTitle; }
            set
            {
                this._DRTitle = value; ;
                this.RaisePropertyChanged(() => this.DRTitle);
            }
        }
        #endregion
        
        #region Constructors
        /// <summary>
        /// The same service interface is injected twice, once for reading the report list and once
        /// for inserting API results.
        /// </summary>
        public MyReport_My_OtherDoctorViewModel(IUserDoctorDBServices UserDoctorDetailsDBServices, IJalriVikDBServices jalrivikdbservices, ILastRefreshDBServices lastrefreshDBServices, IUserInfoApiServices userUserInfoAPIservices, IUserInfoDBServices userinfodbservices, 
            IDoctorInfoApiServices DoctorInfoAPIservices, IUserDoctorDBServices UserDoctorDbServices)
        {
            this._userInfoAPIservices = userUserInfoAPIservices;
            this._lastrefreshDBServices = lastrefreshDBServices;
            this._userDoctorDetailsDBServices = UserDoctorDetailsDBServices;
            this._jalrivikdbservices = jalrivikdbservices;
            this._userinfodbservices = userinfodbservices;
            this._DoctorInfoAPIservices = DoctorInfoAPIservices;
            this._UserDoctorDbServices = UserDoctorDbServices;
            View = true;
            // Details must run before the refresh because it fills logindetails, which the refresh
            // reads while building its request.
            Details();
            // Not awaited. The method runs synchronously up to its first await, so the request
            // body is built before the code below executes. The list reload after the API reply
            // happens later and may replace _Doctoritems.
            GetUserDoctorListAsync();
            // When an edit flow pre-selects a doctor, that doctor is resolved from the
            // database-loaded list and published to every ApiConstants slot, as SelectDoctorClick
            // does.
            if (ApiConstants.EditDoctorIdforPres > 0)
            {
                _DoctorSelect = _Doctoritems[this.GetPositionFromID(_Doctoritems, ApiConstants.EditDoctorIdforPres)];
                ApiConstants.MyReportsDoctorID = _DoctorSelect.id;
                ApiConstants.MyReportsDoctorName = _DoctorSelect.title;
                ApiConstants.MyReportsDoctorIDEdt = _DoctorSelect.id;
                ApiConstants.MyReportsDoctorNameEdt = _DoctorSelect.title;
                ApiConstants.SchMedDoctorId = _DoctorSelect.id;
                ApiConstants.SchMedDoctorName = _DoctorSelect.title;
                ApiConstants.UploadPrescriptionDoctorName = _DoctorSelect.title;
                ApiConstants.EditDoctorIdforPres=_DoctorSelect.id;
                ApiConstants.EditDoctorIdforPresAfterEdited = _DoctorSelect.id;
            }
        }
        #endregion
       
        #region Methods
        /// <summary>
        /// Loads the login row and the cached doctor list synchronously. It shows the pending
        /// selection name when one exists, otherwise the name last chosen for reports.
        /// </summary>
        public void Details()
        {
            logindetails = _userinfodbservices.GetUserLoginDetailsfromDB();   
            _Doctoritems = _userDoctorDetailsDBServices.getuserdoctorlistfromDBforReports();
            if (ApiConstants.SelectDoctorName == "")
            {
                _doctName = ApiConstants.MyReportsDoctorName;
            }
            else
            {
                _doctName = ApiConstants.SelectDoctorName;
            }
            this.RaisePropertyChanged(() => this.doctorName);
        }

        /// <summary>
        /// Incremental sync keyed by last-refresh row 122: the stored timestamp is sent so the API
        /// returns only changes. A failing call or failing local write is caught and ignored, and
        /// the screen keeps its current list.
        /// </summary>
        public async void GetUserDoctorListAsync()
        {
            string data = ApiConstants.GetMyDoctorListbyUserID;
            JObject json = new JObject();
            json.Add("UserId", logindetails[0].userid);
            json.Add("languagetype", "English");
            json.Add("RefreshDateTime", _lastrefreshDBServices.SelectWithApiID(122)[0].lastupdateddate);
            // Waits synchronously on the connectivity check; when offline, nothing is requested
            // and the database list stays as loaded.
            if (Utils.CheckInternet().Result)
            {
                try
                {
                    MyDoctorsfromapi = await _DoctorInfoAPIservices.GetUserMyDoctorListDetailsfromapiAsync(json, data);
                }
                catch (Exception ex)
                {
                    ex.Message.ToString();
                }
                try
                {
                    // Applies the response only if it carries new profiles or deletions; otherwise
                    // the stored timestamp and the list stay unchanged.
                    if (MyDoctorsfromapi != null && ((MyDoctorsfromapi.objDoctorProfileList != null && MyDoctorsfromapi.objDoctorProfileList.Count > 0) || (MyDoctorsfromapi.objDeleteDoctorList != null && MyDoctorsfromapi.objDeleteDoctorList.Count > 0)))
                    {
                        // Profile images are stored under this folder by the insert call below.
                        IFolder rootFolder = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("userDoctorspicFolder");
                        bool itms = await _UserDoctorDbServices.InsertUserDoctorDetailsforAsync(MyDoctorsfromapi.objDoctorProfileList, rootFolder);
                        lastrefreshapi refreshlist = new lastrefreshapi();
                        refreshlist.apiname = _lastrefreshDBServices.SelectWithApiID(122)[0].apiname;
                        refreshlist.id = _lastrefreshDBServices.SelectWithApiID(122)[0].id;
                        // The stored timestamp advances only when profiles arrived, taking it from
                        // the first profile. A reply carrying only deletions leaves it unchanged,
                        // so the next call sends the same timestamp.
                        if (MyDoctorsfromapi.objDoctorProfileList != null && MyDoctorsfromapi.objDoctorProfileList.Count > 0)
                        {
                            refreshlist.lastupdateddate = MyDoctorsfromapi.objDoctorProfileList[0].RefreshDateTime;
                            _lastrefreshDBServices.UpdateLastRefresh(refreshlist);
                        }
                        try
                        {
                            // Deletion runs in its own try block so a failure there still lets the
                            // list reload below happen.
                            if (MyDoctorsfromapi.objDeleteDoctorList != null && MyDoctorsfromapi.objDeleteDoctorList.Count > 0)
                                DeleteDoctorList(MyDoctorsfromapi.objDeleteDoctorList);
                        }
                        catch (Exception ex)
                        {
                            ex.Message.ToString();
                        }
                        // Re-reads from the database so the bound list reflects both inserted and
                        // deleted doctors.
                        _Doctoritems = _userDoctorDetailsDBServices.getuserdoctorlistfromDBforReports();
                        this.RaisePropertyChanged(() => this.Doctors);
                    }
                }
                catch (Exception ex)
                {
                    ex.Message.ToString();
                }
            }
        }


       /// <summary>
       /// Deletes each listed doctor from userdoctorlist through the shared connection, using a
       /// parameterized query. A row that fails is skipped and the loop continues. The returned
       /// flag is false in every path.
       /// </summary>
       public  bool DeleteDoctorList(IList<ObjDeleteDoctorList> deletedoclist)
        {
            bool status=false; 
            try
            {
                for (int i = 0; i < deletedoclist.Count;i++ )
            { 
            try
            {
	            string query="Delete from userdoctorlist where doctorid = ? "; 
                ApiConstants._gbconnection.Execute(query, deletedoclist[i].DoctorID);
            }
            catch (Exception ex2)
            {
                ex2.Message.ToString();
            }
        }
            }
            catch (Exception ex1)
            {
                ex1.Message.ToString();
            }
        return status;
    }

        public void ReportError(string error)
        {
            // The reporter is resolved from the MvvmCross container on each call.
            var errorReporter = Mvx.Resolve<IErrorReporter>();
            errorReporter.ReportError(error);
        }

        MvxCommand _GoSelectDoctorCommand;
        public ICommand GoSelectDoctorCommand
        {
            get
            {
                _GoSelectDoctorCommand = _GoSelectDoctorCommand ?? new MvxCommand(SelectDoctor);
                return _GoSelectDoctorCommand;
            }
        }
        public void SelectDoctor()
        {
            ShowViewModel<popupSelectDoctListViewModel>();
        }

        MvxCommand _SelectDoctorCancelCommand;
        public ICommand SelectDoctorCancelCommand
        {
            get
            {
                _SelectDoctorCancelCommand = _SelectDoctorCancelCommand ?? new MvxCommand(SelectDoctorCancel);
                return _SelectDoctorCancelCommand;
            }
        }
        /// <summary>
        /// Clears the pending selection so the next picker starts empty, then closes without
        /// changing the published doctor slots.
        /// </summary>
        public void SelectDoctorCancel()
        {
            ApiConstants.SelectDoctorName = "";
            ApiConstants.SelectDoctorID = 0;
            Close(this);
        }

        MvxCommand _SelectDoctorClickCommand;
        public ICommand SelectDoctorClickCommand
        {
            get
            {
                _SelectDoctorClickCommand = _SelectDoctorClickCommand ?? new MvxCommand(SelectDoctorClick);
                return _SelectDoctorClickCommand;
            }
        }
        /// <summary>
        /// Confirms a choice: a pending SelectDoctorID wins over the edit-flow EditDoctorIdforPres.
        /// If both are zero, the user is told to pick or add a doctor and nothing changes.
        /// </summary>
        public void SelectDoctorClick()
        {
            if (ApiConstants.SelectDoctorID == 0 && ApiConstants.EditDoctorIdforPres == 0)
            {
                ReportError("Please select Doctor from the list or Click Add Doctor");
                return;
            }
            {
                if (ApiConstants.SelectDoctorID > 0 || ApiConstants.EditDoctorIdforPres >0)
                {
                    if (ApiConstants.SelectDoctorID > 0)
                    {
                        // Resolved by id through GetPositionFromID, which falls back to index 0
                        // when the id is not in the list.
                        _DoctorSelect = _Doctoritems[this.GetPositionFromID(_Doctoritems, ApiConstants.SelectDoctorID)];
                    }
                    else
                    {
                        _DoctorSelect = _Doctoritems[this.GetPositionFromID(_Doctoritems, ApiConstants.EditDoctorIdforPres)];
                    }
                    // Every consumer slot receives the same id and title, so reports, scheduled
                    // medicine and prescription upload see one consistent doctor.
                    ApiConstants.MyReportsDoctorID = _DoctorSelect.id;
                    ApiConstants.MyReportsDoctorName = _DoctorSelect.title;
                    ApiConstants.MyReportsDoctorIDEdt = _DoctorSelect.id;
                    ApiConstants.MyReportsDoctorNameEdt = _DoctorSelect.title;
                    ApiConstants.SchMedDoctorId = _DoctorSelect.id;
                    ApiConstants.SchMedDoctorName = _DoctorSelect.title;
                    ApiConstants.UploadPrescriptionDoctorName = _DoctorSelect.title;
                    ApiConstants.EditDoctorIdforPres = _DoctorSelect.id;
                    ApiConstants.EditDoctorIdforPresAfterEdited = _DoctorSelect.id;
                    // The screen closes only for a positive id; the pending selection is cleared
                    // afterwards so it is not reapplied the next time the screen opens.
                    if (ApiConstants.MyReportsDoctorID > 0)
                    {
                        Close(this);
                        ApiConstants.SelectDoctorID = 0;
                        ApiConstants.SelectDoctorName = "";
                    }
                }
            }
        }
       
        #endregion
    }
}
