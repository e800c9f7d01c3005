/*
 * Shows one saved connection's profile and runs the actions a user can take on it: resend the
 * request, remove it, or unblock it. Start reads the connection id from the shared ApiConstants
 * state, loads the matching myconnections rows from the local database and copies the first row
 * into bindable properties. Each action builds a JSON body from that row's user ids and posts it
 * with JalriVikApiServices.SaveAll. Only after a successful reply does it send a notification
 * (remove and unblock) and change the local rows. Server failures and a missing internet
 * connection go to IErrorReporter, and the back commands reset shared ApiConstants values before
 * choosing the next screen.
 */
using CynoRex.Models;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.WebApi.WebApiInterfaces;
using CynoRex.ViewModels.Base;
using CynoRex.ViewModels.ReportMyself;
using MvvmCross.Core.ViewModels;
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.Platform;
using CynoRex.Models.WebApiModelAsync;
using CynoRex.Services.DataBase.DBServices;
using System.Linq;
using CynoRex.Services.WebApi.WebApiServices;

namespace CynoRex.ViewModels.MyConnections
{
    public class ConnectionsProfileViewModel : MvxViewModel
    {
        #region Init
        /// <summary>
        /// Local database access, used for the login details and for the connection rows that every
        /// action reads.
        /// </summary>
        private readonly IUserInfoDBServices _UserinfoDBServices;
        private readonly ILastRefreshDBServices _lastrefreshDBServices;
        private readonly IUserInfoApiServices _userInfoDetailsApiservices;
        /// <summary>
        /// Connection id captured in Start from ApiConstants.MyConnectedID; calRemove and Unblock
        /// use it to look up thread ids, so it keeps its value even after the back commands reset
        /// MyConnectedID to 0.
        /// </summary>
        int NId;
        #region Button Commands
        /// <summary>
        /// Created on first access and then reused, so a bound view always gets the same command
        /// instance.
        /// </summary>
        MvxCommand _goBackToHome;
        public ICommand GoBackToHomeCommand
        {
            get
            {
                _goBackToHome = _goBackToHome ?? new MvxCommand(GoToHome);
                return _goBackToHome;
            }
        }
        /// <summary>
        /// Resets the shared navigation state (tab 0, connection ids 0, origin flags empty) so the
        /// main screen starts without a selected connection.
        /// </summary>
        public void GoToHome()
        {
            Close(this);
            ApiConstants.Tabselected = 0;
            ApiConstants.MyConnectedID = 0;
            ApiConstants.connectedUserId = 0;
            ApiConstants.IsfromConn = "";
            ApiConstants.IsPendConList = "";
            Close(this);
            ShowViewModel<MainViewModel>();
        }
        MvxCommand _GoBackCommand;
        public ICommand GoBackCommand
        {
            get
            {
                _GoBackCommand = _GoBackCommand ?? new MvxCommand(GoToBack);
                return _GoBackCommand;
            }
        }
        /// <summary>
        /// Sets tab 1, closes this screen, raises the static ViewClose event, then picks the next
        /// screen from IsfromConn: "Connection" reopens the list, "Today" opens the forward list,
        /// and any other value only closes.
        /// </summary>
        public void GoToBack()
        {
            ApiConstants.MyConnectedID = 0;
            ApiConstants.Tabselected = 1;
            Close(this);
            CallFromView();
            if (ApiConstants.IsfromConn == "Connection")
            {
                ShowViewModel<ConnectionsViewModel>();
            }
            else if (ApiConstants.IsfromConn == "Today")
            {
                ShowViewModel<TodayCustom_ForwardListViewModel>();
            }
            else
            {
                Close(this);
            }
        }
        #endregion
        #endregion
        #region Variables
        /// <summary>
        /// Filled by the constructor; SendUserNotification reads its first entry for the user name
        /// and role.
        /// </summary>
        List<userlogindetails> LoginDetailsFromDB = new List<userlogindetails>();
        /// <summary>
        /// Rows for the current connection id; index 0 is the only row the profile and the actions
        /// use.
        /// </summary>
        List<myconnections> _MyConnectionslistFromDB = new List<myconnections>();
        #region Api
        public GetConnectionsDetailListModel MyConnectionsfromapi = new GetConnectionsDetailListModel();
        /// <summary>
        /// Evaluated once when the instance is created by waiting for the internet check to finish.
        /// </summary>
        bool InternetStatus = Utils.CheckInternet().Result;
        #endregion Api

        #endregion Variables
        #region Constructor
        /// <summary>
        /// Field initializers, including the internet check, run before this body; login details
        /// are then loaded at once, so they are ready before Start or any action runs.
        /// </summary>
        public ConnectionsProfileViewModel(ILastRefreshDBServices lastrefreshDBServices, IUserInfoApiServices UserinfoAPIServices, IUserInfoDBServices UserinfoDBServices)
        {
            _UserinfoDBServices = UserinfoDBServices;
            _lastrefreshDBServices = lastrefreshDBServices;
            _userInfoDetailsApiservices = UserinfoAPIServices;
            GetLoginDetails();
        }
        #endregion
        #region Get UserDetails From DB or Api

        /// <summary>
        /// Replaces the whole login-details list with the database result; it is public, so callers
        /// can reload it.
        /// </summary>
        public void GetLoginDetails()
        {
            LoginDetailsFromDB = _UserinfoDBServices.GetUserLoginDetailsfromDB();
        }
        #endregion
        /// <summary>
        /// Runs as async void, so callers cannot await it; the profile fields are filled only after
        /// the database query completes.
        /// </summary>
        public override async void Start()
        {
            base.Start();
            // MyConnectedID has to be set by the screen that navigates here before Start runs.
            NId = ApiConstants.MyConnectedID;
            _MyConnectionslistFromDB = await _UserinfoDBServices.GetmyconnectionsDetailsListID(NId);
            // With no rows the backing fields keep their previous values (null on a new instance),
            // and the change notifications below still fire.
            if (this._MyConnectionslistFromDB.Count > 0)
            {
                // Backing fields are written directly so that each property raises exactly one
                // change notification, in the block after this if.
                this._ConnectionTitle = _MyConnectionslistFromDB[0].titlename;
                // The name is first and last name joined by a single space, for example "Ann" and
                // "Lee" give "Ann Lee".
                this._ConnectionFirstname = _MyConnectionslistFromDB[0].firstname + ' ' + _MyConnectionslistFromDB[0].lastname;
                // Country code and number are joined with no separator, for example "+91" and
                // "9876543210" give "+919876543210".
                this._ConnectionContactNum = _MyConnectionslistFromDB[0].CountryCode + _MyConnectionslistFromDB[0].contactnumber;
                this._Photo = _MyConnectionslistFromDB[0].thumbnail;
                this._ConnectionStatus = _MyConnectionslistFromDB[0].connectionStatusname;
                this._Location = _MyConnectionslistFromDB[0].location;
                this._EmailId = _MyConnectionslistFromDB[0].emailId;
                this._bytes = _MyConnectionslistFromDB[0].Conectionphotobytelocalfilepath;
            }
            RaisePropertyChanged(() => UserTitle);
            RaisePropertyChanged(() => UserFirstname);
            RaisePropertyChanged(() => UserPhoneNo);
            RaisePropertyChanged(() => photo);
            RaisePropertyChanged(() => Conectionphotobytelocalfilepath);
            RaisePropertyChanged(() => Location);
            RaisePropertyChanged(() => EmailId);
            RaisePropertyChanged(() => ConnectionStatus);
        }
        #region Properties
        /// <summary>
        /// Backing fields for the bindable properties; Start fills them from the first connection
        /// row.
        /// </summary>
        string _ConnectionTitle, _ConnectionFirstname, _ConnectionContactNum, _Photo, _bytes, _Location, _EmailId, _ConnectionStatus;
        public string UserTitle
        {
            get { return _ConnectionTitle; }
            set
            {
                _ConnectionTitle = value;
                RaisePropertyChanged(() => UserTitle);
            }
        }

        public string UserFirstname
        {
            get { return _ConnectionFirstname; }
            set
            {
                _ConnectionFirstname = value;
                RaisePropertyChanged(() => UserFirstname);
            }
        }

        public string UserPhoneNo
        {
            get { return _ConnectionContactNum; }
            set
            {
                _ConnectionContactNum = value;
                RaisePropertyChanged(() => UserPhoneNo);
            }
        }
        public string photo
        {
            get { return _Photo; }
            set
            {
                _Photo = value;
                RaisePropertyChanged(() => photo);
            }
        }
        /// <summary>
        /// Exposes the row's Conectionphotobytelocalfilepath value, kept apart from photo, which
        /// holds the thumbnail.
        /// </summary>
        public string Conectionphotobytelocalfilepath
        {
            get { return _bytes; }
            set
            {
                _bytes = value;
                RaisePropertyChanged(() => Conectionphotobytelocalfilepath);
            }
        }
        public string Location
        {
            get { return _Location; }
            set
            {
                _Location = value;
                RaisePropertyChanged(() => Location);
            }
        }
        public string EmailId
        {
            get { return _EmailId; }
            set
            {
                _EmailId = value;
                RaisePropertyChanged(() => EmailId);
            }
        }
        public string ConnectionStatus
        {
            get { return _ConnectionStatus; }
            set
            {
                _ConnectionStatus = value;
                RaisePropertyChanged(() => ConnectionStatus);
            }
        }
        #endregion
        #region Delete Patient List from Demended Patient list
        /// <summary>
        /// Deletes each listed connection from the local myconnections table, one statement per
        /// item.
        /// </summary>
        public bool DeleteUserList(IList<ObjDeletePatientList> deletepatlist)
        {
            bool isDeleted = false;
            try
            {
                // Each item has its own try, so one failed delete does not stop the rest of the
                // list.
                for (int i = 0; i < deletepatlist.Count; i++)
                {
                    try
                    {
                        string commandText = "Delete from myconnections where connectionid = ? ";
                        ApiConstants._gbconnection.Execute(commandText, deletepatlist[i].ConnectionId);
                        // isDeleted is overwritten on every pass, so the result reports only the
                        // last item: a list whose last delete succeeds returns true even if
                        // earlier ones failed, and an empty list returns false.
                        isDeleted = true;
                    }
                    catch (Exception ex)
                    {
                        string str = ex.Message.ToString();
                        isDeleted = false;
                    }
                }
            }
            catch (Exception ex)
            {
                var str = ex.Message.ToString();
                isDeleted = false;
            }

            return isDeleted;
        }
        #endregion
        #region Cal Resend Request
        /// <summary>
        /// Asks the server to resend the request for the loaded connection and, on success, removes
        /// the connection from the local tables.
        /// </summary>
        public async Task<bool> calResendRequest()
        {
            bool isResendSMS = false;
            string ResendSMSUrl = ApiConstants.ResendSMSRequestURL;
            JObject ResendRequest = new JObject();
            // The server actions read _MyConnectionslistFromDB[0], so each returns false, sending
            // nothing, until Start has loaded a row.
            if (_MyConnectionslistFromDB.Count == 0)
            {
                return false;
            }
            ResendRequest.Add("UserId", _MyConnectionslistFromDB[0].userId);
            ResendRequest.Add("ConnectedUserID", _MyConnectionslistFromDB[0].connecteduserID);
            ResendRequest.Add("LanguageType", "English");
            // Blocks on the internet check; without a connection nothing is posted and false is
            // returned.
            bool internetstatus = Utils.CheckInternet().Result;
            if (internetstatus == true)
            {
                var ObjSavingResendRequest = new SuccessResult();
                ObjSavingResendRequest = await JalriVikApiServices.SaveAll(ResendRequest, ResendSMSUrl);
                // The result is true only when the server reports success; any error text from the
                // server is shown, otherwise a generic message.
                if (ObjSavingResendRequest.IsSuccessful == true)
                {
                    isResendSMS = ObjSavingResendRequest.IsSuccessful;
                    // Its own result is ignored, so a failed local delete still leaves this method
                    // returning true.
                    UpdateConnStatusasResendRequest(_MyConnectionslistFromDB[0].connecteduserID, _MyConnectionslistFromDB[0].connectionid);
                }
                else
                {
                    isResendSMS = false;
                    if (ObjSavingResendRequest.ErrorMessage != null && ObjSavingResendRequest.ErrorMessage != "")
                    {
                        ReportError(ObjSavingResendRequest.ErrorMessage.ToString());
                    }
                    else
                    {
                        ReportError("Resend Request Failed, Please Try Again...");
                    }
                }
            }
            else
            {
                isResendSMS = false;
                ReportError("Please Connect to Internet");
            }
            return isResendSMS;
        }
        #endregion
        #region UpdateConStatus as ResendRequest
        /// <summary>
        /// Removes the connection locally by connectionid from myconnections (by SQL, then by key)
        /// and from pendingconnections; connecteduserID is not used.
        /// </summary>
        public bool UpdateConnStatusasResendRequest(int connecteduserID, int connectionid)
        {
            bool isresendsms = false;
            try
            {
                // All three deletes share one try, so an exception stops the remaining deletes and
                // the method returns false.
                string commandText = "Delete from myconnections where connectionid = ? ";
                ApiConstants._gbconnection.Execute(commandText, connectionid);
                ApiConstants._gbconnection.Delete<pendingconnections>(connectionid);
                ApiConstants._gbconnection.Delete<myconnections>(connectionid);
                isresendsms = true;

            }
            catch (Exception ea)
            {
                isresendsms = false;
                var str = ea.Message.ToString();
            }
            return isresendsms;
        }
        #endregion
        #region Cal Remove
        /// <summary>
        /// Sends a remove (status id 5) for the loaded connection together with its message thread
        /// ids, then notifies the other side and deletes the local row.
        /// </summary>
        public async Task<bool> calRemove()
        {
            bool isRemove = false;
            string IsSender = "";
            string Type = "Remove";
            string RemoveUrl = ApiConstants.UpdateConnectionStatusURL;
            JObject Remove = new JObject();
            // Thread ids come from NId, not from the loaded row, so they match only when Start has
            // run with the same id.
            var threadlist = UserInfoDBServices.getthreadlistfromMyconnections(NId);
            JArray callist = new JArray();
            for (int i = 0; i < threadlist.Count; i++)
            {
                JObject jobthread = new JObject();
                jobthread.Add("Threadid", threadlist[i].threadid);
                callist.Add(jobthread);
            }
            if (_MyConnectionslistFromDB.Count == 0)
            {
                return false;
            }
            // Issender decides the id order: for userId 10 and connecteduserID 20, "Yes" sends
            // UserId 10 and ConnectedUserID 20, while "No" sends UserId 20 and ConnectedUserID 10.
            // Any other value leaves the body empty, and it is still posted.
            if (_MyConnectionslistFromDB[0].Issender == "Yes")
            {
                IsSender = "Yes";
                Remove.Add("UserId", _MyConnectionslistFromDB[0].userId);
				Remove.Add("ConnectedUserID", _MyConnectionslistFromDB[0].connecteduserID);
				Remove.Add("ConnectionStatusId", 5);
                Remove.Add("objThreadIdList", callist);

            }
            else if (_MyConnectionslistFromDB[0].Issender == "No")
            {
                IsSender = "No";
                Remove.Add("UserId", _MyConnectionslistFromDB[0].connecteduserID);
				Remove.Add("ConnectedUserID", _MyConnectionslistFromDB[0].userId);
                Remove.Add("ConnectionStatusId", 5);
                Remove.Add("objThreadIdList", callist);
            }
            bool internetstatus = Utils.CheckInternet().Result;
            if (internetstatus == true)
            {
                var ObjSavingRemove = new SuccessResult();
                ObjSavingRemove = await JalriVikApiServices.SaveAll(Remove, RemoveUrl);
                // The notification and the local delete happen only after the server accepts the
                // remove, so a rejected request leaves local data unchanged.
                if (ObjSavingRemove.IsSuccessful == true)
                {
                    // SendUserNotification catches its own exceptions, so a failed notification
                    // does not stop the local delete below.
                    await SendUserNotification(_MyConnectionslistFromDB[0], IsSender, Type);
                    // The delete result is ignored; the method's result reflects only the server
                    // reply.
                    UpdateConStaRemove(_MyConnectionslistFromDB[0].userId, _MyConnectionslistFromDB[0].connecteduserID, _MyConnectionslistFromDB[0].Issender, _MyConnectionslistFromDB[0].connectionid);
                    isRemove = ObjSavingRemove.IsSuccessful;
                }
                else
                {
                    isRemove = false;
                    if (ObjSavingRemove.ErrorMessage != null && ObjSavingRemove.ErrorMessage != "")
                    {
                        ReportError(ObjSavingRemove.ErrorMessage.ToString());
                    }
                    else
                    {
                        ReportError("Remove Failed, Please Try Again...");
                    }
                }
            }
            else
            {
                isRemove = false;
                ReportError("Please Connect to Internet");
            }
            return isRemove;
        }
        #endregion
        #region UpdateConStatusasRemove
        /// <summary>
        /// Both Issender branches run the same delete, so Issender only decides whether the SQL
        /// statement runs; userid and connectuserid are not used.
        /// </summary>
        public bool UpdateConStaRemove(int userid, int connectuserid, string issender, int connectionid)
        {
            bool isupdate = false;
            try
            {
                if (issender == "Yes")
                {
                    string commandText = "Delete from myconnections where connectionid = ? ";
                    ApiConstants._gbconnection.Execute(commandText, connectionid);
                }
                else if (issender == "No")
                {
                    string commandText = "Delete from myconnections where connectionid = ? ";
                    ApiConstants._gbconnection.Execute(commandText, connectionid);
                }
                isupdate = true;
            }
            catch (Exception ea)
            {
                isupdate = false;
                var str = ea.Message.ToString();
            }
            // The key-based delete runs whatever the first step did and overwrites isupdate, so
            // the result reflects this second step alone.
            try
            {
                ApiConstants._gbconnection.Delete<myconnections>(connectionid);
                isupdate = true;
            }
            catch (Exception ex)
            {
                var str = ex.Message.ToString();
                isupdate = false;
            }
            return isupdate;
        }
        #endregion UpdateConStatusasRemove
        #region Cal Unblock
        /// <summary>
        /// Mirrors calRemove with status id 6 and the same Issender id swap, but on success it
        /// marks the local row as connected instead of deleting it.
        /// </summary>
        public async Task<bool> Unblock()
        {
            bool calUnbloIsSuccess = false;
            string IsSender = "";
            string Type = "UnBlock";
            string UnblockUrl = ApiConstants.UpdateConnectionStatusURL;
            var threadlist = UserInfoDBServices.getthreadlistfromMyconnections(NId);
            JArray callist = new JArray();
            for (int i = 0; i < threadlist.Count; i++)
            {
                JObject jobthread = new JObject();
                jobthread.Add("Threadid", threadlist[i].threadid);
                callist.Add(jobthread);
            }
            JObject calUnblock = new JObject();
            if (_MyConnectionslistFromDB.Count == 0)
            {
                return false;
            }
            if (_MyConnectionslistFromDB[0].Issender == "Yes")
            {
                IsSender = "Yes";
                calUnblock.Add("UserId", _MyConnectionslistFromDB[0].userId);
                calUnblock.Add("ConnectedUserID", _MyConnectionslistFromDB[0].connecteduserID);
                calUnblock.Add("ConnectionStatusId", 6);
                calUnblock.Add("objThreadIdList", callist);

            }
            else if (_MyConnectionslistFromDB[0].Issender == "No")
            {
                IsSender = "No";
                calUnblock.Add("UserId", _MyConnectionslistFromDB[0].connecteduserID);
                calUnblock.Add("ConnectedUserID", _MyConnectionslistFromDB[0].userId);
                calUnblock.Add("ConnectionStatusId", 6);
                calUnblock.Add("objThreadIdList", callist);
            }

            bool internetstatus = Utils.CheckInternet().Result;
            if (internetstatus == true)
            {
                var calUnblockResponse = new SuccessResult();
                calUnblockResponse = await JalriVikApiServices.SaveAll(calUnblock, UnblockUrl);
                // As with remove, the notification and the local update run only after the server
                // accepts the request.
                if (calUnblockResponse.IsSuccessful == true)
                {
                    await SendUserNotification(_MyConnectionslistFromDB[0], IsSender, Type);
                    UpdateConStaUnBlock(_MyConnectionslistFromDB[0].userId, _MyConnectionslistFromDB[0].connecteduserID, _MyConnectionslistFromDB[0].Issender);
                    calUnbloIsSuccess = calUnblockResponse.IsSuccessful;
                }
                else
                {
                    calUnbloIsSuccess = false;
                    if (calUnblockResponse.ErrorMessage != null && calUnblockResponse.ErrorMessage != "")
                    {
                        ReportError(calUnblockResponse.ErrorMessage.ToString());
                    }
                    else
                    {
                        ReportError("Unblocking Failed, Please Try Again...");
                    }
                }
            }
            else
            {
                calUnbloIsSuccess = false;
                ReportError("Please Connect to Internet");
            }
            return calUnbloIsSuccess;
        }
        #endregion
        #region UpdateConStatusasUnBlock
        /// <summary>
        /// Sets status id 1 and the name 'Connected' on local rows matching the two ids.
        /// </summary>
        public bool UpdateConStaUnBlock(int userid, int connectuserid, string issender)
        {
            bool isupdate = false;
            try
            {
                // Both branches bind the same column to the same argument (userId to userid,
                // connecteduserID to connectuserid), so they match the same rows; any other
                // Issender updates nothing and still returns true.
                if (issender == "Yes")
                {
                    string sql = "Update myconnections set connectionStatusid =" + 1 + ", connectionStatusname ='Connected' where userId = ? and connecteduserID = ? ";
                    ApiConstants._gbconnection.Execute(sql, userid, connectuserid);
                }
                else if (issender == "No")
                {
                    string sql = "Update myconnections set connectionStatusid =" + 1 + ", connectionStatusname ='Connected' where connecteduserID = ? and userId = ?" ?? "";
                    ApiConstants._gbconnection.Execute(sql, connectuserid, userid);
                }
                isupdate = true;
            }
            catch (Exception ea)
            {
                isupdate = false;
                var str = ea.Message.ToString();
            }
            return isupdate;
        }
        #endregion
        #region SendUserNotification According to Status
        /// <summary>
        /// Builds the push payload for an unblock or a remove and posts it; any other Type sends an
        /// empty payload.
        /// </summary>
        async Task SendUserNotification(myconnections myconnFromDB, string IsSender, string Type)
        {
            try
            {
                JArray patreceiversList = new JArray();
                JObject jobAlert = new JObject();
                string SendNotificationUrl = ApiConstants.SendConnectionsNotification;
                if (Type == "UnBlock")
                {
                    // For Issender "Yes" the receiver is userId and the tag is "U-0"; for "No" the
                    // receiver is connecteduserID, for example 20 gives the tag "U-20". The
                    // logged-in id is the other one of the pair.
                    if (IsSender == "Yes")
                    {
                        jobAlert.Add("NotfRecvUserid", myconnFromDB.userId);
                        jobAlert.Add("LogUserid", myconnFromDB.connecteduserID);
                        patreceiversList.Add("U-" + "0");
                    }
                    else if (IsSender == "No")
                    {
                        jobAlert.Add("NotfRecvUserid", myconnFromDB.connecteduserID);
                        jobAlert.Add("LogUserid", myconnFromDB.userId);
                        patreceiversList.Add("U-" + myconnFromDB.connecteduserID);
                    }
                    // Prefers the shared first name; otherwise it reads the first login row, which
                    // throws if none was loaded and lands in the catch, so no notification is
                    // sent.
                    if (ApiConstants.FirstName != null && ApiConstants.FirstName != "")
                    {
                        jobAlert.Add("LogUserName", ApiConstants.FirstName);
                    }
                    else
                    {
                        jobAlert.Add("LogUserName", LoginDetailsFromDB[0].username);
                    }
                    jobAlert.Add("messagetype", "ConUnBlo");
                    // The status id in the notification matches the one posted to the server, 6
                    // for unblock and 5 for remove.
                    jobAlert.Add("ConnStatusId", 6);
                    jobAlert.Add("RoleID", LoginDetailsFromDB[0].roleid);
                    jobAlert.Add("IsSender", IsSender);
                    jobAlert.Add("to_tag", patreceiversList);
                }
                else if (Type == "Remove")
                {
                    if (IsSender == "Yes")
                    {
                        jobAlert.Add("NotfRecvUserid", myconnFromDB.userId);
                        jobAlert.Add("LogUserid", myconnFromDB.connecteduserID);
                        patreceiversList.Add("U-" + "0");
                    }
                    else if (IsSender == "No")
                    {
                        jobAlert.Add("NotfRecvUserid", myconnFromDB.connecteduserID);
                        jobAlert.Add("LogUserid", myconnFromDB.userId);
                        patreceiversList.Add("U-" + myconnFromDB.connecteduserID);
                    }
                    if (ApiConstants.FirstName != null && ApiConstants.FirstName != "")
                    {
                        jobAlert.Add("LogUserName", ApiConstants.FirstName);
                    }
                    else
                    {
                        jobAlert.Add("LogUserName", LoginDetailsFromDB[0].username);
                    }
                    jobAlert.Add("messagetype", "ConRemov");
                    jobAlert.Add("ConnStatusId", 5);
                    jobAlert.Add("RoleID", LoginDetailsFromDB[0].roleid);
                    jobAlert.Add("IsSender", IsSender);
                    jobAlert.Add("to_tag", patreceiversList);
                }
                // The posting call sits inside the try, so network failures are caught here and
                // never reach the calling action.
                await MedicineDeliveryApiServices.SendConnectionsNotification(jobAlert, SendNotificationUrl);
            }
            catch (Exception ex)
            {
                var str = ex.Message.ToString();
            }
        }
        #endregion
        #region Error Reporter
        /// <summary>
        /// Resolves IErrorReporter from the MvvmCross container on each call, so a reporter has to
        /// be registered before any action fails.
        /// </summary>
        public void ReportError(string error)
        {
            Mvx.Resolve<IErrorReporter>().ReportError(error);
        }
        #endregion
        #region CallTabs Event
        public delegate void ClickEvent(object sender, EventArgs args);
        /// <summary>
        /// The event is static, so handlers attached through any instance are called whenever any
        /// profile screen goes back.
        /// </summary>
        public static event ClickEvent ViewClose;
        protected virtual void OnViewClose()
        {
            ViewClose?.Invoke(this, new EventArgs());
        }
        /// <summary>
        /// Public entry point that raises ViewClose; GoToBack calls it after closing this screen.
        /// </summary>
        public void CallFromView()
        {
            OnViewClose();
        }
        #endregion
    }
}
