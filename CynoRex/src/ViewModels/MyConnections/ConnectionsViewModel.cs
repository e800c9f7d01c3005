/*
 * Backs a screen that lists the user's connections and doctors, keeps both in a local database and
 * refreshes them from a web API. The constructor reads the login row and starts both local list
 * loads. GetConnectionsList, GetPendingConnections and GetUserDoctorList each post the user id and
 * a refresh value, insert returned rows through the DB services and run per-row SQL deletes for
 * returned delete lists. The connections and doctor fetches then reload their list from the
 * database, so the bound properties change. All three request bodies index LoginDetailsFromDB[0],
 * so GetLoginDetails must have found a row first; click commands write static ApiConstants fields
 * before ShowViewModel, and GoToHome resets them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using  CynoRex;
using CynoRex.PCLUtils;
using Newtonsoft.Json;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.Services.WebApi.WebApiServices;
using CynoRex.Models.WebApiModelAsync;
using CynoRex.Models;
using Newtonsoft.Json.Linq;
using MvvmCross.Plugins.Messenger;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.WebApi.WebApiInterfaces;
using System.Net.Http.Headers;
using CynoRex.Models.WebApiModelAsync;
using System.Threading.Tasks;
using CynoRex.PCLUtils;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Newtonsoft.Json.Linq;
using System.Windows.Input;
using MvvmCross.Core.ViewModels;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.DataBase.DBServices;
using PCLStorage;
using CynoRex.Services.DataBase.DBInterfaces;
using Plugin.Connectivity;
using System.Windows;
using CynoRex.ViewModels.Base;
using CynoRex.Messengers;
using MvvmCross.Platform;
using CynoRex.Services.WebApi.WebApiInterfaces;
using MvvmCross.Plugins.Location;

namespace CynoRex.ViewModels.MyConnections
{
    public class ConnectionsViewModel : MvxViewModel
    {
        /// <summary>
        /// Held as text for binding; GetPendingConnections sets it first from the local pending
        /// table count and then from the pending list count in the response.
        /// </summary>
        private string _PendingCount;
        public string PendingCount
        {
            get { return _PendingCount; }
            set
            {
                _PendingCount = value;
                RaisePropertyChanged(() => PendingCount);
            }
        }
        /// <summary>
        /// Filled by GetLoginDetails from the local login table; the code reads only the first
        /// row's userid.
        /// </summary>
        List<userlogindetails> LoginDetailsFromDB = new List<userlogindetails>();

        /// <summary>
        /// Local pending rows read at the start of GetPendingConnections; only its Count is used
        /// here.
        /// </summary>
        public List<pendingconnections> _pendingslist = new List<pendingconnections>();

        List<MyConnectionsModel> _getMyConnectionsfromDB = new List<MyConnectionsModel>();

        /// <summary>
        /// Holds the last connections response; it is assigned only when the internet check passes.
        /// </summary>
        public GetConnectionsDetailListModel MyConnectionsfromapi = new GetConnectionsDetailListModel();
        /// <summary>
        /// Filled by the same API service method as the connections fetch, but only its pending
        /// lists are read.
        /// </summary>
        public GetConnectionsDetailListModel pendingconnectionsfromapi = new GetConnectionsDetailListModel();

        List<userdoctorlist> _getMyDoctorsfromDB = new List<userdoctorlist>();

        public GetMyDoctorsListDetailsModel MyDoctorsfromapi = new GetMyDoctorsListDetailsModel();

        /// <summary>
        /// Help screen ids passed to GethelpcontentbyScreen; they are set to 3 and 4 just before
        /// each list load reads them.
        /// </summary>
        int Helpid;
        int Helpiddoc;
        int NID;
        bool InternetStatus = Utils.CheckInternet().Result;

        private string _HelpText;
        public string HelpTextothers
        {
            get { return _HelpText; }
            set
            {
                _HelpText = value;
                RaisePropertyChanged(() => HelpTextothers);
            }
        }

        private bool _VideoDoc;
        public bool DoctorsVideo
        {
            get { return _VideoDoc; }
            set
            {
                _VideoDoc = value;
                RaisePropertyChanged(() => DoctorsVideo);
            }
        }

        private bool _VideoOthers;
        public bool OthersVideo
        {
            get { return _VideoOthers; }
            set
            {
                _VideoOthers = value;
                RaisePropertyChanged(() => OthersVideo);
            }
        }

        private bool _HelpTextViewothers;
        public bool HelpTextViewothers
        {
            get { return _HelpTextViewothers; }
            set
            {
                _HelpTextViewothers = value;
                RaisePropertyChanged(() => HelpTextViewothers);
            }
        }

        private bool _HelpTextViewdoctors;
        public bool HelpTextViewdoctors
        {
            get { return _HelpTextViewdoctors; }
            set
            {
                _HelpTextViewdoctors = value;
                RaisePropertyChanged(() => HelpTextViewdoctors);
            }
        }

        private string _HelpTextd;
        public string HelpTextdoctors
        {
            get { return _HelpTextd; }
            set
            {
                _HelpTextd = value;
                RaisePropertyChanged(() => HelpTextdoctors);
            }
        }

        #region Command GoBackToHome
        private MvxCommand _goBackToHome;
        public ICommand GoBackToHomeCommand
        {
            get
            {
                // Created on first read and reused, so repeated binding reads get the same command
                // instance.
                _goBackToHome = _goBackToHome ?? new MvxCommand(GoToHome);
                return _goBackToHome;
            }
        }

        /// <summary>
        /// Closes this screen first, then resets the ApiConstants navigation fields written by this
        /// class's commands so they do not carry over into the next visit, and finally shows
        /// MainViewModel.
        /// </summary>
        public void GoToHome()
        {
            Close(this);
            ApiConstants.Tabselected = 0;
            ApiConstants.MyConnectedID = 0;
            ApiConstants.connectedUserId = 0;
            ApiConstants.IsfromConn = "";
            ApiConstants.IsPendConList = "";
            ApiConstants.AddMyconnections = "";  // clear stateless variable if set
            ApiConstants.addfromEmergency = false; //clear stateless variable if set
            ApiConstants.AddExistingFromReportNow = ""; //clear stateless variable if set
            ApiConstants.AddExistingFromToday = "";  //clear stateless variable if set
            ApiConstants.DoctorCheckedFromUploadPrescriptionOtherDoctors = "";   //clear stateless variable if set
            ApiConstants.DoctorCheckedFromMyMedicineOtherDoctors = ""; //clear stateless variable if set
            ApiConstants.FromEdit = ""; //clear stateless variable if set
            ApiConstants.FromDoctorSearch = ""; //clear stateless variable if set
            this.ShowViewModel<MainViewModel>();
        }
        #endregion Command GoBackToHome

        #region Command PendingConnections
        private MvxCommand _PendingConnectionsClick;
        public ICommand PendingConnectionsclick
        {
            get
            {
                _PendingConnectionsClick = _PendingConnectionsClick ?? new MvxCommand(PendingConnection);
                return _PendingConnectionsClick;
            }
        }
        public void PendingConnection()
        {
            this.ShowViewModel<PendingConnectionsViewModel>();
        }
        #endregion Command PendingConnections

        #region Command MyDrList
        public List<userdoctorlist> MyDoctorsfromDB
        {
            get
            {
                return _getMyDoctorsfromDB;
            }
            set
            {
                _getMyDoctorsfromDB = value;
                RaisePropertyChanged(() => MyDoctorsfromDB);
            }
        }
        private MvxCommand _AddOthersFbtnClick;
        public ICommand AddOthersFbtnClick
        {
            get
            {
                _AddOthersFbtnClick = _AddOthersFbtnClick ?? new MvxCommand(GoAddOthers);
                return _AddOthersFbtnClick;
            }
        }

        /// <summary>
        /// The 15-contact limit is checked against the static
        /// ApiConstants.APIC_MyConnectionsfromDB, not this view model's myconnectionsfromDB. With
        /// 15 or more entries an error is reported and nothing else changes; otherwise
        /// AddMyconnections is set and addfromEmergency cleared before AddExistingMemberViewModel
        /// opens.
        /// </summary>
        public void GoAddOthers()
        {
            if(ApiConstants.APIC_MyConnectionsfromDB.Count >= 15)
            {
                ReportError("Not able to add more than 15 Contacts");
                return;
            }
            ApiConstants.AddMyconnections = "Yes";
            ApiConstants.addfromEmergency = false;

            // Indexing the first login row throws ArgumentOutOfRangeException if GetLoginDetails
            // returned an empty list.
            int userid = LoginDetailsFromDB[0].userid;
            this.ShowViewModel<AddExistingMemberViewModel>();
        }

        private MvxCommand<userdoctorlist> _MyDoctorsClickCommand;
        public ICommand MyDoctorsListClickCommand
        {
            get
            {
                _MyDoctorsClickCommand = _MyDoctorsClickCommand ?? new MvxCommand<userdoctorlist>(MyDoctorsListClick);

                return _MyDoctorsClickCommand;
            }
        }
        /// <summary>
        /// DoctorID is set on every path. IsUserDocotor "No" opens the popup profile without
        /// checking status; any other value opens MyDoctorsProfileViewModel unless
        /// ConnectionStatusName is "Awaiting Approval", which getMyDoctorsListFromDb assigns for
        /// ConnectionStatusID 2 and which only reports an error here.
        /// </summary>
        private void MyDoctorsListClick(userdoctorlist item)
        {
            ApiConstants.DoctorID = item.doctorid;
            if (item.IsUserDocotor == "No") // If IsUserDocotor == "No"  its a Online Doctor so need not to go for connection status    
            {
                this.ShowViewModel<UserDoctorProfilePopupViewModel>();
            }
            else
            {
                if (item.ConnectionStatusName != "Awaiting Approval")
                {
                    ApiConstants.DoctorProfileOnline = "";

                    this.ShowViewModel<MyDoctorsProfileViewModel>();
                }
                else
                {
                    ReportError("Awaiting Approval From Doctor...");
                }
            }
        }
        #endregion Command MyDrList

        #region Command MyCons
        public List<MyConnectionsModel> myconnectionsfromDB
        {
            get
            {
                return _getMyConnectionsfromDB;
            }
            set
            {
                _getMyConnectionsfromDB = value;
                RaisePropertyChanged(() => myconnectionsfromDB);
            }
        }
        #endregion Command MyCons

        private MvxCommand<MyConnectionsModel> _Myconnectionslistitem;
        public ICommand myconnectionsClickCommand
        {
            get
            {
                _Myconnectionslistitem = _Myconnectionslistitem ?? new MvxCommand<MyConnectionsModel>(MyConnectionsClick);
                return _Myconnectionslistitem;
            }
        }
        /// <summary>
        /// Refused rows are Issender "Yes" with connectionStatusid 2, plus any Issender value other
        /// than null, "No" or "Yes". Example: Issender "Yes" with status 3 opens a screen; Issender
        /// "Yes" with status 2 reports awaiting approval and sets nothing.
        /// </summary>
        private void MyConnectionsClick(MyConnectionsModel item)
        {
            if (item.Issender == null || item.Issender == "No" || (item.Issender == "Yes" && item.connectionStatusid != 2))
            {
                // Tabselected becomes 1 on both open paths; GoToHome puts it back to 0.
                ApiConstants.Tabselected = 1;
                // A "Pending Approval" row closes this screen and opens the pending list with
                // PendingID and IsPendConList set; any other status keeps this screen open and
                // shows the profile with MyConnectedID and IsfromConn set.
                if (item.connectionStatusname == "Pending Approval")
                {
                    ApiConstants.PendingID = item.connectionid;
                    ApiConstants.IsPendConList = "Connection";
                    Close(this);
                    this.ShowViewModel<PendingConnectionsViewModel>();

                }
                else
                {
                    NID = item.connectionid;
                    ApiConstants.MyConnectedID = item.connectionid;
                    ApiConstants.IsfromConn = "Connection";
                    this.ShowViewModel<ConnectionsProfileViewModel>();
                }
            }
            else
            {
                ReportError("Awaiting approval from member...");
            }
        }

        #region Command GoAddNewDoctor
        private MvxCommand _goAddNewDoctorCommand;
        public ICommand GoAddNewDoctorCommand
        {
            get
            {
                _goAddNewDoctorCommand = _goAddNewDoctorCommand ?? new MvxCommand(GoAddNewDoctor);
                return _goAddNewDoctorCommand;
            }
        }

        /// <summary>
        /// FromDoctorSearch stays "Yes" after the search screen opens; in this class only GoToHome
        /// clears it.
        /// </summary>
        public void GoAddNewDoctor()
        {
            ApiConstants.FromDoctorSearch = "Yes";
            this.ShowViewModel<MyDoctorsSearchViewModel>();
        }
        #endregion Command GoAddNewDoctor

        private bool _TextVisible;
        public bool TextVisible { get { return _TextVisible; } set { _TextVisible = value; RaisePropertyChanged(() => TextVisible); } }

        /// <summary>
        /// Stores the injected services, loads the login row, then starts both list loads. Both
        /// branches of the internet check call the same two loaders and differ only in order. As
        /// async void methods each runs until its first await and returns, so the constructor does
        /// not wait for the lists.
        /// </summary>
        public ConnectionsViewModel(IUserDoctorDBServices userdoctordbservices, IDoctorInfoApiServices userdoctorapiservices,  IUserInfoApiServices userInfoDetailsApiservices, IUserInfoDBServices userInfoDetailsDBservices
            , IJalriVikDBServices jalriVikdbservices, IJalriVikApiServices jalriVikapiservices, ILastRefreshDBServices lastrefreshDBServices,  IMvxMessenger messenger)
        {
            _lastrefreshDBServices = lastrefreshDBServices;
            _userInfoDetailsDBservices = userInfoDetailsDBservices;
            _userInfoDetailsApiservices = userInfoDetailsApiservices;
            _jalriVikapiservices = jalriVikapiservices;
            _jalriVikdbservices = jalriVikdbservices;
            _userDoctorInfoApiservices = userdoctorapiservices;
            _userDoctorInfoDBservices = userdoctordbservices;

            GetLoginDetails();
            // The messenger is stored only while the field is still null, which holds for a fresh
            // instance.
            if (_messenger == null)
            {
                _messenger = messenger;

            }

            FetchDataVisible = false;
            // TextVisible is set through its backing field and announced explicitly, the same
            // pattern the fetch methods use.
            _TextVisible = false;
            RaisePropertyChanged(() => TextVisible);
            if (Utils.CheckInternet().Result)
            {
                getMyDoctorsListFromDb();
                getMyconnectionsListFromDb();
            }
            else
            {
                getMyconnectionsListFromDb();
                getMyDoctorsListFromDb();
            }
        }

        private readonly IMvxMessenger _messenger;

        /// <summary>
        /// MvvmCross keeps a subscription only while its token is referenced, so the token is held
        /// in a field.
        /// </summary>
        MvxSubscriptionToken _token;

        /// <summary>
        /// Drops any subscription this instance already holds, ignoring unsubscribe errors, then
        /// subscribes only if the messenger has no subscriber at all for
        /// MutualConnectionClickMessenger. When another subscriber exists, a subscription is
        /// created and removed at once and _token stays null, so this instance handles no messages.
        /// The handler passes message.MutualConnection to MutualConnectionClickCommand.
        /// </summary>
        public void MessengerMethod()
        {
            try
            {
                if (_token != null)
                {
                    _messenger.Unsubscribe<MutualConnectionClickMessenger>(_token);
                }

                _token = null;
            }
            catch (Exception)
            {
            }

            if (_messenger.CountSubscriptionsFor<MutualConnectionClickMessenger>() < 1)
            {
                _token = _messenger.Subscribe<MutualConnectionClickMessenger>((message) =>
                {
                    MutualConnectionClickCommand.Execute(message.MutualConnection);
                });
            }
            else
            {
                _messenger.Unsubscribe<MutualConnectionClickMessenger>(_messenger.Subscribe<MutualConnectionClickMessenger>((message) =>
                {
                    MutualConnectionClickCommand.Execute(message.MutualConnection);
                }));

                _token = null;
            }
        }

        private MvxCommand<MyConnectionsModel> _MutualConnectionClickCommand;

        public ICommand MutualConnectionClickCommand
        {
            get
            {
                _MutualConnectionClickCommand = _MutualConnectionClickCommand ?? new MvxCommand<MyConnectionsModel>(MutualConnectListClick);

                return _MutualConnectionClickCommand;
            }
        }
        /// <summary>
        /// Stores the tapped row's connecteduserID in ApiConstants.connectedUserId before opening
        /// MutualConnectionsViewModel; GoToHome resets it to 0.
        /// </summary>
        private void MutualConnectListClick(MyConnectionsModel itemvalue)
        {
            ApiConstants.connectedUserId = itemvalue.connecteduserID;
            this.ShowViewModel<MutualConnectionsViewModel>();
        }

        /// <summary>
        /// Must run before any request body is built, because all three fetches read
        /// LoginDetailsFromDB[0].userid.
        /// </summary>
        public void GetLoginDetails()
        {
            LoginDetailsFromDB = _userInfoDetailsDBservices.GetUserLoginDetailsfromDB();
        }

        private IJalriVikDBServices _jalriVikdbservices;
        private IJalriVikApiServices _jalriVikapiservices;
        private IUserInfoDBServices _userInfoDetailsDBservices;
        private ILastRefreshDBServices _lastrefreshDBServices;
        private IUserInfoApiServices _userInfoDetailsApiservices;
        private IDoctorInfoApiServices _userDoctorInfoApiservices;
        private IUserDoctorDBServices _userDoctorInfoDBservices;

        private bool _FetchDataVisible;
        public bool FetchDataVisible { get { return _FetchDataVisible; } set { _FetchDataVisible = value; RaisePropertyChanged(() => FetchDataVisible); } }

        /// <summary>
        /// Posts UserId and the timestamp from lastrefresh row 150. It returns true only when rows
        /// arrived and the insert reported success; a delete-only response still deletes and
        /// reloads but returns false. An empty login list or a missing lastrefresh row throws
        /// inside the outer try and is reported as "Data Binding Failed".
        /// </summary>
        public async Task<bool> GetConnectionsList()
        {
            try
            {
                _TextVisible = false;
                RaisePropertyChanged(() => TextVisible);
                var serviceurl = ApiConstants.GetConnectionsURL;
                var json = new JObject
                {
                    { "UserId", LoginDetailsFromDB[0].userid },                   
                    { "RefreshDateTime", _lastrefreshDBServices.SelectWithApiID(150)[0].lastupdateddate }
                };
                // The body is built before this check, so an offline call still needs the login
                // and refresh rows to exist.
                if (Utils.CheckInternet().Result)
                {
                    MyConnectionsfromapi = await _userInfoDetailsApiservices.GetMyConnectionsFromApiAsync(json, serviceurl);
                    try
                    {
                        // Work happens only when objConnectionsList is non-null; if it is null,
                        // deletes in objDeletePatientList are ignored. Example: 0 rows with 2
                        // deletes passes; 0 rows with 0 deletes returns false without touching the
                        // database.
                        if (MyConnectionsfromapi.objConnectionsList != null && (MyConnectionsfromapi.objConnectionsList.Count > 0 || (MyConnectionsfromapi.objDeletePatientList != null && MyConnectionsfromapi.objDeletePatientList.Count > 0)))
                        {
                            bool result = false;
                            lastrefreshapi lastft = new lastrefreshapi();
                            lastft.apiname = _lastrefreshDBServices.SelectWithApiID(150)[0].apiname;
                            lastft.id = _lastrefreshDBServices.SelectWithApiID(150)[0].id;
                            _TextVisible = false;
                            RaisePropertyChanged(() => TextVisible);
                            if (MyConnectionsfromapi.objConnectionsList != null && MyConnectionsfromapi.objConnectionsList.Count > 0)
                            {
                                var folder = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("MyConnectionBytesImages");
                                result = await _userInfoDetailsDBservices.InsertMyConnections(MyConnectionsfromapi.objConnectionsList, folder);
                            }
                            // The stored timestamp moves forward only when rows arrived and were
                            // stored, using the first row's RefreshDateTime. A response that only
                            // deletes leaves it unchanged, so those deletes may be sent again on
                            // the next call.
                            if (result && MyConnectionsfromapi.objConnectionsList != null && MyConnectionsfromapi.objConnectionsList.Count > 0)
                            {
                                lastft.lastupdateddate = MyConnectionsfromapi.objConnectionsList[0].RefreshDateTime;
                                _lastrefreshDBServices.UpdateLastRefresh(lastft);
                            }
                            try
                            {
                                if (MyConnectionsfromapi.objDeletePatientList != null && MyConnectionsfromapi.objDeletePatientList.Count > 0)
                                {
                                    // Delete failures are swallowed here and inside
                                    // DeleteUserList, so the reload below still runs.
                                    DeleteUserList(MyConnectionsfromapi.objDeletePatientList);
                                }
                            }
                            catch (Exception ex)
                            {
                                string error = ex.Message;
                            }
                            // Reloads from the database so the bound list reflects both inserts
                            // and deletes; the call is not awaited.
                            getMyconnectionsListFromDb();
                            return result;
                        }
                        else
                        {
                            _TextVisible = false;
                            RaisePropertyChanged(() => TextVisible);
                            return false;
                        }
                    }
                    catch (Exception ex)
                    {
                        _TextVisible = false;
                        RaisePropertyChanged(() => TextVisible);
                        string error = ex.Message;
                        ReportError("Data Binding Failed. Please Try Again...");
                        return false;
                    }
                }
                else
                {
                    _TextVisible = false;
                    RaisePropertyChanged(() => TextVisible);
                    ReportError("Please Check Internet...");
                    return false;
                }
            }
            catch (Exception ex)
            {
                _TextVisible = false;
                RaisePropertyChanged(() => TextVisible);
                string error = ex.Message;
                ReportError("Data Binding Failed. Please Try Again...");
                return false;
            }
        }

        /// <summary>
        /// Deletes one myconnections row per ConnectionId with a parameterised statement on the
        /// shared ApiConstants._gbconnection. Each delete has its own catch, so a failing id moves
        /// on to the next. Repeated or unknown ids delete nothing more, and an empty list runs no
        /// statements.
        /// </summary>
        public bool DeleteUserList(IList<ObjDeletePatientList> deletepatlist)
        {
            var result = false;
            try
            {
                for (int i = 0; i < deletepatlist.Count; i++)
                {
                    try
                    {
                        var PatListId = deletepatlist[i].ConnectionId;
                        string query = "Delete from myconnections where connectionid = ? ";
                        ApiConstants._gbconnection.Execute(query, PatListId);
                    }
                    catch (Exception ex)
                    {
                        string error = ex.Message;
                    }
                }
            }
            catch (Exception ex)
            {
                string error = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Unlike the other two fetches, this one sends a fixed RefreshDateTime instead of a stored
        /// lastrefresh value and writes no timestamp back. It does not reload a list from the
        /// database; besides the inserts and deletes, only PendingCount and
        /// ApiConstants.PendintCount change.
        /// </summary>
        public async Task<bool> GetPendingConnections()
        {
            try
            {
                _TextVisible = false;
                RaisePropertyChanged(() => TextVisible);

                // PendingCount gets the local count first, so it keeps that value when offline,
                // when the response is empty or when the call fails.
                _pendingslist = UserInfoDBServices.GetpendingconnectionsListDB();
                int Pendingcount = _pendingslist.Count;

                PendingCount = Pendingcount.ToString();
                var serviceurl = ApiConstants.GetPendingConnectionsURL;
                var json = new JObject
                {
                    { "UserID", LoginDetailsFromDB[0].userid },
                    { "LanguageType", "English"},
                    { "RefreshDateTime", "2015-01-01" }
                };
                if (Utils.CheckInternet().Result)
                {
                    pendingconnectionsfromapi = await _userInfoDetailsApiservices.GetMyConnectionsFromApiAsync(json, serviceurl);
                    try
                    {
                        // The gate matches the connections fetch: a null pending list skips
                        // everything, including ObjPendiConDeletedList.
                        if (pendingconnectionsfromapi.objPendingRequestConnectionsList != null && (pendingconnectionsfromapi.objPendingRequestConnectionsList.Count > 0 || (pendingconnectionsfromapi.ObjPendiConDeletedList != null && pendingconnectionsfromapi.ObjPendiConDeletedList.Count > 0)))
                        {
                            bool result = false;
                            // The condition above guarantees the list is non-null here; the count
                            // is taken before the insert runs.
                            ApiConstants.PendintCount = pendingconnectionsfromapi.objPendingRequestConnectionsList.Count;
                            if (pendingconnectionsfromapi.objPendingRequestConnectionsList != null && pendingconnectionsfromapi.objPendingRequestConnectionsList.Count > 0)
                            {
                                var folder = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("PendingConnectionsBytesImages");

                                result = await _userInfoDetailsDBservices.InsertPendingConnections(pendingconnectionsfromapi.objPendingRequestConnectionsList, folder);
                            }
                            _TextVisible = false;
                            RaisePropertyChanged(() => TextVisible);
                            if (pendingconnectionsfromapi.ObjPendiConDeletedList != null && pendingconnectionsfromapi.ObjPendiConDeletedList.Count > 0)
                            {
                                DeletePendConList(pendingconnectionsfromapi.ObjPendiConDeletedList);
                            }
                            // Replaces the local count with the response count. Example: 3 local
                            // rows first show "3"; a response with 5 pending rows changes it to
                            // "5", even when the insert returned false.
                            PendingCount = (Pendingcount = ApiConstants.PendintCount).ToString();
                            return result;
                        }
                        else
                        {
                            // An empty response leaves PendingCount at the local count and reports
                            // nothing to the user.
                            return false;
                        }
                    }
                    catch (Exception ex)
                    {
                        _TextVisible = false;
                        RaisePropertyChanged(() => TextVisible);

                        string error = ex.Message;
                        return false;
                    }
                }
                else
                {
                    _TextVisible = false;
                    RaisePropertyChanged(() => TextVisible);
                    ReportError("Please Check Internet...");
                    return false;
                }
            }
            catch (Exception ex)
            {
                _TextVisible = false;
                RaisePropertyChanged(() => TextVisible);

                string error = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Resolves IErrorReporter from the Mvx container on each call; every user-facing message
        /// in this class goes through here.
        /// </summary>
        public void ReportError(string error)
        {
            Mvx.Resolve<IErrorReporter>().ReportError(error);
        }

        /// <summary>
        /// Pending rows are matched on the userId and connecteduserID pair, not on a single id;
        /// errors are swallowed per entry as in DeleteUserList.
        /// </summary>
        public bool DeletePendConList(IList<ObjPendiConDeletedList> pendcondeletelist)
        {
            var result = false;
            try
            {
                for (int i = 0; i < pendcondeletelist.Count; i++)
                {
                    try
                    {
                        string query = "Delete from pendingconnections where userId = ? and connecteduserID = ? ";
                        ApiConstants._gbconnection.Execute(query, pendcondeletelist[i].UserId, pendcondeletelist[i].ConnectedUserId);
                    }
                    catch (Exception ex)
                    {
                        string error = ex.Message;
                    }
                }
            }
            catch (Exception ex)
            {
                string error = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Shows the local doctor list first, then fetches with the timestamp from lastrefresh row
        /// 122. Unlike GetConnectionsList, the insert runs even for a delete-only response. The
        /// stored timestamp moves to the first row's RefreshDateTime whenever rows arrived,
        /// whatever the insert returned; the method returns the insert result.
        /// </summary>
        public async Task<bool> GetUserDoctorList()
        {
            try
            {
                FetchDataVisible = false;
                // Not awaited, so the local load continues while the request is built and sent.
                getMyDoctorsListFromDb();
                var serviceurl = ApiConstants.GetMyDoctorListbyUserID;
                var json = new JObject
                {
                    { "UserId", LoginDetailsFromDB[0].userid },
                    { "languagetype", "English"},
                    { "RefreshDateTime", _lastrefreshDBServices.SelectWithApiID(122)[0].lastupdateddate}
                };
                if (Utils.CheckInternet().Result)
                {
                    MyDoctorsfromapi = await _userDoctorInfoApiservices.GetUserMyDoctorListDetailsfromapiAsync(json, serviceurl);
                    try
                    {
                        // A null objDoctorProfileList skips the whole update, so deletes in
                        // objDeleteDoctorList are ignored in that case.
                        if (MyDoctorsfromapi.objDoctorProfileList != null && (MyDoctorsfromapi.objDoctorProfileList.Count > 0 || (MyDoctorsfromapi.objDeleteDoctorList != null && MyDoctorsfromapi.objDeleteDoctorList.Count > 0)))
                        {
                            FetchDataVisible = false;
                            var folder = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("userDoctorspicFolder");
                            bool result = await _userDoctorInfoDBservices.InsertUserDoctorDetailsforAsync(MyDoctorsfromapi.objDoctorProfileList, folder);
                            lastrefreshapi lastft = new lastrefreshapi();
                            lastft.apiname = _lastrefreshDBServices.SelectWithApiID(122)[0].apiname;
                            lastft.id = _lastrefreshDBServices.SelectWithApiID(122)[0].id;
                            if (MyDoctorsfromapi.objDoctorProfileList != null && MyDoctorsfromapi.objDoctorProfileList.Count > 0)
                            {
                                lastft.lastupdateddate = MyDoctorsfromapi.objDoctorProfileList[0].RefreshDateTime;
                                _lastrefreshDBServices.UpdateLastRefresh(lastft);
                            }
                            try
                            {
                                if (MyDoctorsfromapi.objDeleteDoctorList != null && MyDoctorsfromapi.objDeleteDoctorList.Count > 0)
                                {
                                    DeleteDoctorList(MyDoctorsfromapi.objDeleteDoctorList);
                                }
                            }
                            catch (Exception ex)
                            {
                                string error = ex.Message;
                            }
                            getMyDoctorsListFromDb();
                            return result;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    catch (Exception)
                    {
                        FetchDataVisible = false;
                        return false;
                    }
                }
                else
                {
                    FetchDataVisible = false;
                    ReportError("Please Check Internet...");
                    return false;
                }
            }
            catch (Exception ex)
            {
                FetchDataVisible = false;
                string error = ex.Message;

                return false;
            }
        }

        /// <summary>
        /// Removes userdoctorlist rows by doctorid, one statement per entry, and moves past any
        /// entry whose delete throws.
        /// </summary>
        public bool DeleteDoctorList(IList<ObjDeleteDoctorList> deletedoclist)
        {
            var result = false;
            try
            {
                for (int i = 0; i < deletedoclist.Count; i++)
                {
                    try
                    {
                        var DradId = deletedoclist[i].DoctorID;
                        string query = "Delete from userdoctorlist where doctorid = ? ";
                        ApiConstants._gbconnection.Execute(query, DradId);
                    }
                    catch (Exception ex)
                    {
                        string error = ex.Message;
                    }
                }
            }
            catch (Exception ex)
            {
                string error = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Being async void, callers cannot await it. Assigning the property raises the change for
        /// the list; the help state then follows the count. With rows, the help text is blanked,
        /// OthersVideo is false and HelpTextViewothers is true; with none, the first help row for
        /// screen 3 is shown and both flags flip.
        /// </summary>
        public async void getMyconnectionsListFromDb()
        {
            myconnectionsfromDB = await _userInfoDetailsDBservices.GetMyConnectionsModelDetails();
            Helpid = 3;
            if (myconnectionsfromDB.Count > 0)
            {
                HelpTextothers = "";
                OthersVideo = false;
                HelpTextViewothers = true;
            }
            else
            {
                // Expects help content for screen 3; an empty result makes this indexing throw.
                HelpTextothers = (_jalriVikdbservices.GethelpcontentbyScreen(Helpid)[0].Helpcontent).ToString();
                OthersVideo = true;
                HelpTextViewothers = false;
            }
        }

        /// <summary>
        /// Rewrites display fields on each loaded doctor row: ConnectionStatusID 2 becomes
        /// "Awaiting Approval" and 8 becomes "Pending Approval", the names MyDoctorsListClick
        /// compares against. Rows with other ids keep their stored name.
        /// </summary>
        public async void getMyDoctorsListFromDb()
        {
            MyDoctorsfromDB = await _userDoctorInfoDBservices.getuserdoctorlistfromDB();
            Helpiddoc = 4;
            if (MyDoctorsfromDB.Count > 0)
            {
                for (int i = 0; i < MyDoctorsfromDB.Count; i++)
                {
                    if (MyDoctorsfromDB[i].ConnectionStatusID == 2)
                    {
                        MyDoctorsfromDB[i].ConnectionStatusName = "Awaiting Approval";
                    }
                    else if (MyDoctorsfromDB[i].ConnectionStatusID == 8)
                    {
                        MyDoctorsfromDB[i].ConnectionStatusName = "Pending Approval";
                    }

                    // PhnoVisible is false only for a DoctorPrivacy of exactly "None"; any other
                    // value, null included, makes it true.
                    if (MyDoctorsfromDB[i].DoctorPrivacy == "None")
                    {
                        MyDoctorsfromDB[i].PhnoVisible = false;
                    }
                    else
                    {
                        MyDoctorsfromDB[i].PhnoVisible = true;
                    }

                    // PhSpeLinevisi is true only when both phone and speciality are visible and
                    // false when exactly one is. When both are hidden, the row keeps whatever
                    // value it already had.
                    if (MyDoctorsfromDB[i].PhnoVisible == true && MyDoctorsfromDB[i].SpecialiVisible == true)
                    {
                        MyDoctorsfromDB[i].PhSpeLinevisi = true;
                    }
                    else if (MyDoctorsfromDB[i].PhnoVisible == false && MyDoctorsfromDB[i].SpecialiVisible == true)
                    {
                        MyDoctorsfromDB[i].PhSpeLinevisi = false;
                    }
                    else if (MyDoctorsfromDB[i].PhnoVisible == true && MyDoctorsfromDB[i].SpecialiVisible == false)
                    {
                        MyDoctorsfromDB[i].PhSpeLinevisi = false;
                    }
                }
                HelpTextdoctors = "";
                DoctorsVideo = false;
                HelpTextViewdoctors = true;
            }
            else
            {
                // Help screen 4 supplies the text for an empty doctor list; an empty help result
                // makes this indexing throw, as with the others list.
                HelpTextdoctors = (_jalriVikdbservices.GethelpcontentbyScreen(Helpiddoc)[0].Helpcontent).ToString();
                DoctorsVideo = true;
                HelpTextViewdoctors = false;
            }
        }



    }
}
