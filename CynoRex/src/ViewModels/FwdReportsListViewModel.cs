/*
 * Keeps a list of the user's reports, read from the local database, and brings it up to date from
 * a web API. The constructor loads the login rows and the local list. GetMyReportsList sends the
 * user id and the stored refresh date, stores new reports, and applies the server's updates and
 * deletions through SQL on the shared connection. It then reloads the list, whose setter raises
 * the binding notification. GotoHome closes the view, resets the shared forwarding selections,
 * media paths and thread texts, and opens the main view model.
 */
using CynoRex.Models.WebApiModelAsync;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.WebApi.WebApiInterfaces;
using CynoRex.ViewModels.Base;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using Plugin.Connectivity.Abstractions;
using System;
using System.Collections.Generic;
using CynoRex.Services.DataBase.Tables;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Platform;
using Newtonsoft.Json.Linq;

namespace CynoRex.ViewModels
{
    public class FwdReportsListViewModel
        : MvxViewModel
    {

        #region Constructor

        public FwdReportsListViewModel(IJalriVikDBServices jalriVikdbservices,
                                        IUserInfoDBServices userinfodbservices,
                                        IJalriVikApiServices jalriVikapiservices,
                                        IDoctorInfoApiServices DoctorInfoAPIservices,
                                        IUserDoctorDBServices userDoctorDetailsDBServices, ILastRefreshDBServices lastrefreshDBServices
            )

        {

            _DoctorInfoAPIservices = DoctorInfoAPIservices;
            _lastrefreshDBServices = lastrefreshDBServices;
            _userDoctorDetailsDBServices = userDoctorDetailsDBServices;
            _jalriVikapiservices = jalriVikapiservices;
            _jalriVikdbservices = jalriVikdbservices;
            _userinfodbservices = userinfodbservices;
            // Must run before GetMyReportsList, which reads logindetails[0]; an empty login table
            // makes that index throw, and the outer catch then returns false.
            GetLoginDetails();

            // GetMyReportsListfrmDB is async void, so the constructor does not wait for it;
            // MyReportsfromDB is filled later, and the view learns of it through the property's
            // change notification.
            GetMyReportsListfrmDB();

        }

        #endregion

        #region ViewModel Properties

        private readonly IDoctorInfoApiServices _DoctorInfoAPIservices;
        private readonly ILastRefreshDBServices _lastrefreshDBServices;
        private readonly IUserDoctorDBServices _userDoctorDetailsDBServices;
        private readonly IJalriVikApiServices _jalriVikapiservices;
        private readonly IJalriVikDBServices _jalriVikdbservices;
        private readonly IUserInfoDBServices _userinfodbservices;
        public GetMyDoctorsListDetailsModel MyDoctorsfromapi = new GetMyDoctorsListDetailsModel();
        private int Helpid;
        private List<myreports> _getmyreportsfromDB = new List<myreports>();
        private List<userlogindetails> logindetails = new List<userlogindetails>();

        /// <summary>
        /// Read once at construction by blocking on the task's Result; GetMyReportsList checks the
        /// connection again on each call rather than using this field.
        /// </summary>
        bool InternetStatus = Utils.CheckInternet().Result;

        /// <summary>
        /// Backing list for MyReportsfromDB; each reload replaces it as a whole rather than editing
        /// it.
        /// </summary>
        private List<myreports> _getMyReportsfromDB = new List<myreports>();
        public List<myreports> MyReportsfromDB
        {
            get
            {
                return _getMyReportsfromDB;
            }

            set
            {
                _getMyReportsfromDB = value;
                // The notification fires only when the whole list is replaced; changing items in
                // place, as the "Dr." prefix loop does, raises nothing here.
                RaisePropertyChanged(() => MyReportsfromDB);
            }
        }

        private bool _FetchDataVisible;
        public bool FetchDataVisible
        {
            get { return _FetchDataVisible; }
            set { _FetchDataVisible = value; RaisePropertyChanged(() => FetchDataVisible); }
        }

        #endregion

        #region Methods

        public void GetLoginDetails()
        {
            logindetails = _userinfodbservices.GetUserLoginDetailsfromDB();
        }

        /// <summary>
        /// Returns InsertMyReportsAsync's result, or false when offline, when the server sends no
        /// changes, when a search flag is "Yes", or on an exception; how the updates and deletions
        /// turn out does not change it.
        /// </summary>
        public async Task<bool> GetMyReportsList()
        {
            bool insertresult = false;
            try
            {
                // Loads the stored list before the network call, so the view shows local data even
                // if the call fails.
                GetMyReportsListfrmDB();
                var jsonRequest = new JObject();
                jsonRequest.Add("UserID", logindetails[0].userid);
                jsonRequest.Add("languagetype", "English");
                // The server gets the date from the last-refresh row with API id 134, so it can
                // answer with only the changes since then; index [0] assumes that row exists, and
                // the outer catch handles a missing one.
                jsonRequest.Add("RefreshDateTime", _lastrefreshDBServices.SelectWithApiID(134)[0].lastupdateddate);

                var url = ApiConstants.GetMyReports;
                MyReportsAsync MyReportsListFromAPI = new MyReportsAsync();
                // When offline, the method reports an error and returns false without touching the
                // database.
                if (Utils.CheckInternet().Result)
                {
                    MyReportsListFromAPI = await _DoctorInfoAPIservices.GetUserMyReportsListDetailsFromAPIAsync(jsonRequest, url);
                    try
                    {
                        // Any one non-empty list starts the sync; all three lists must be
                        // non-null, or Count throws into the inner catch.
                        if (MyReportsListFromAPI.ObjMyReportsList.Count > 0 || MyReportsListFromAPI.ObjMyReportDeleteList.Count > 0 || MyReportsListFromAPI.ObjMyReportUpdateList.Count > 0)
                        {
                            // Copies the id and name from the existing row, so UpdateLastRefresh
                            // changes only that row's date.
                            lastrefreshapi lastshref = new lastrefreshapi();
                            lastshref.apiname = _lastrefreshDBServices.SelectWithApiID(134)[0].apiname;
                            lastshref.id = _lastrefreshDBServices.SelectWithApiID(134)[0].id;

                            // While either search flag is "Yes", the fetched changes are not
                            // written locally and the refresh date below stays as it was.
                            if (ApiConstants.SearchFromMyReports != "Yes" && ApiConstants.SearchOfflineReport != "Yes")
                            {
                                insertresult = await _userDoctorDetailsDBServices.InsertMyReportsAsync(MyReportsListFromAPI);
                                // The refresh date advances only when new reports arrive and are
                                // stored, taken from the first new report; a response with only
                                // updates or deletions keeps the old date.
                                if (insertresult && MyReportsListFromAPI.ObjMyReportsList.Count > 0 && ApiConstants.SearchFromMyReports != "Yes" && ApiConstants.SearchOfflineReport != "Yes")
                                {
                                    lastshref.lastupdateddate = MyReportsListFromAPI.ObjMyReportsList[0].RefreshDateTime;
                                    _lastrefreshDBServices.UpdateLastRefresh(lastshref);
                                }
                                try
                                {
                                    // Updates and deletions each have their own try, so a failure
                                    // in one still lets the other run, and the reload after them
                                    // still happens.
                                    if (MyReportsListFromAPI.ObjMyReportUpdateList.Count > 0)
                                    {
                                        UpdateReportsList(MyReportsListFromAPI.ObjMyReportUpdateList);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    ex.Message.ToString();
                                }

                                try
                                {
                                    if (MyReportsListFromAPI.ObjMyReportDeleteList.Count > 0)
                                    {
                                        DeleteReportsList(MyReportsListFromAPI.ObjMyReportDeleteList);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    ex.Message.ToString();
                                }

                                // Reloads so the view shows the inserts, updates and deletions
                                // just made; since this call is async void, it may finish after
                                // GetMyReportsList has returned.
                                GetMyReportsListfrmDB();
                            }

                        }
                    }
                    catch (Exception ex)
                    {
                        ex.Message.ToString();
                    }
                }
                else
                {
                    insertresult = false;
                    ReportError("Please Check Internet...");
                }
            }
            catch (Exception ex)
            {
                insertresult = false;
                ex.Message.ToString();
            }

            return insertresult;
        }

        /// <summary>
        /// For each ReportId it sets ReportStatus to 'Old', clears MovetoPast and stores IsUpdated
        /// as text. If any statement throws, it runs the whole list again without the IsUpdated
        /// column. Returns false for an empty list.
        /// </summary>
        public bool UpdateReportsList(IList<ObjMyReportUpdateList> myreports)
        {
            bool insertresult = false;
            try
            {
                for (int i = 0; i < myreports.Count; i++)
                {
                    string query = "";
                    // The ? markers are bound in order: IsUpdated first, then ReportId.
                    query = "Update myreports set ReportStatus='Old', MovetoPast ='', IsUpdated = ? where ReportId = ?";
                    ApiConstants._gbconnection.Execute(query, myreports[i].IsUpdated.ToString(), myreports[i].ReportId);
                    insertresult = true;
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
                insertresult = false;
                // The retry starts again from the first item, so rows the first loop already
                // changed are updated a second time, keeping the IsUpdated value they were given.
                try
                {
                    for (int i = 0; i < myreports.Count; i++)
                    {
                        string query = "";
                        query = "Update myreports set ReportStatus='Old', MovetoPast ='' where ReportId = ?";
                        ApiConstants._gbconnection.Execute(query, myreports[i].ReportId);
                        insertresult = true;
                    }
                }
                catch (Exception ex2)
                {
                    ex2.Message.ToString();
                    insertresult = false;
                }
            }
            return insertresult;
        }

        ///<summary>
        ///Delete from myreports and MyReportPhotos
        ///</summary>
        public bool DeleteReportsList(IList<ObjMyReportDeleteList> myreports)
        {
            bool insertresult = false;
            try
            {
                for (int i = 0; i < myreports.Count; i++)
                {
                    string query = "";
                    query = "Delete from myreports where ReportId = ?";
                    ApiConstants._gbconnection.Execute(query, myreports[i].ReportId);

                    query = "Delete from MyReportPhotos where ReportId = ?";
                    ApiConstants._gbconnection.Execute(query, myreports[i].ReportId);

                    insertresult = true;
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
                insertresult = false;
            }
            return insertresult;
        }

        /// <summary>
        /// Callers cannot await this method. Every call reads fresh rows, so the prefix is added
        /// once per load; for example, "X" from the database shows as "Dr.X".
        /// </summary>
        public async void GetMyReportsListfrmDB()
        {
            MyReportsfromDB = await _userDoctorDetailsDBServices.getMyReportslistfromDBByDate();

            if (MyReportsfromDB.Count > 0)
            {
                for (int i = 0; i < MyReportsfromDB.Count; i++)
                {
                    MyReportsfromDB[i].DoctorFullName = "Dr." + MyReportsfromDB[i].DoctorFullName;
                }
            }
        }

        public void ReportError(string error)
        {
            // Resolves IErrorReporter from the MvvmCross container on each call, so a platform
            // registration must exist before the first error.
            var reporter = Mvx.Resolve<IErrorReporter>();
            reporter.ReportError(error);
        }

        public void GotoHome()
        {
            // Resets globals that other screens share: the report and prescription ids picked for
            // forwarding, the audio, video and photo paths, and the new-thread titles and
            // messages. The next forward or thread then starts empty.
            Close(this);
            ApiConstants.Global_AudioPathList = new List<string>();
            ApiConstants.Global_VideoPathList = new List<string>();
            ApiConstants.Global_PhotoPathList = new List<string>();
            ApiConstants.Global_SelectedFwdMyReportsList = new List<int>();
            ApiConstants.Global_SelectedFwdUPrescriptionList = new List<int>();
            ApiConstants.Global_SelectedFwdMyReportsList.Clear();
            ApiConstants.Global_SelectedFwdUPrescriptionList.Clear();

            ApiConstants.RN_NewThread_Message = "";
            ApiConstants.RN_NewThread_Title = "";
            ApiConstants.NewThread_Message = "";
            ApiConstants.NewThread_Title = "";

            ShowViewModel<MainViewModel>();

        }
        #endregion

    }

}
