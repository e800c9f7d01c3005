/*
 * Drives a screen with two lists of discussion threads read from the local rnthread table: active
 * ones in GetMyRNthreadsfromDB and inactive ones in GetMyRNthreadsarcfromDB. The sync methods send
 * the stored last-refresh time to a web API, store new threads, apply server deletions and status
 * changes through SQL on ApiConstants._gbconnection, and then call RNThreadListListRaiseProperty.
 * That method reloads both lists and sets the per-row button flags and the screen's visibility
 * flags. Row buttons reach the view model as messenger messages subscribed in messengerMethods,
 * and each message runs a command. The commands copy thread fields into static ApiConstants
 * members and raise static events or navigate. ArchiveDiscussionClick and CloseDiscussionClick
 * read those ApiConstants values back, so the matching command must run before them.
 */
using CynoRex.Messengers;
using CynoRex.Models;
using CynoRex.Models.WebApiModelAsync;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.WebApi.WebApiInterfaces;
using CynoRex.ViewModels.Base;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Threading.Tasks;
using PCLStorage;
using System.ComponentModel;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.Services.WebApi.WebApiServices;

namespace CynoRex.ViewModels.SeekOpinion
{
    /// <summary>
    /// State passes between screens through static ApiConstants members and the static events
    /// below, so values set here outlive this instance and are seen by any other view model that
    /// reads them.
    /// </summary>
    public class SeekOpinionsViewModel : MvxViewModel, INotifyPropertyChanged
    {
        private string loginuserid = "";
        /// <summary>
        /// Service references assigned once in the constructor. The active-list fetch goes through
        /// this injected API service, while the inactive-list fetch calls the static
        /// RNThreadApiServices instead.
        /// </summary>
        private readonly IRNThreadApiServices _getMyRNThreadListApiServices;
        private readonly IRNThreadDBServices _getMyRNThreadListDBServices;        
        private readonly ILastRefreshDBServices _lastrefreshDBServices;
        /// <summary>
        /// Used only to look up help text shown when a list is empty.
        /// </summary>
        private readonly IJalriVikDBServices _jalriVikdbservices;
        private readonly IJalriVikApiServices _jalriVikapiservices;

        /// <summary>
        /// Set in RNThreadListListRaiseProperty to the activity id whose help content fills
        /// RNHelpText and RNArcHelpText.
        /// </summary>
        int helpidrnthread = 0;
        int NID;
        /// <summary>
        /// Static, so a handler attached by a view stays attached across view model instances.
        /// Raised through OnFabClickDone when the archive command runs.
        /// </summary>
        public static event FabClickDoneEvent FabClickDone;
        public delegate void FabClickDoneEvent(object sender, EventArgs args);

        /// <summary>
        /// Raised through OnCloseClickDone when the close command runs.
        /// </summary>
        public static event CloseClickDoneEvent CloseClickDone;
        public delegate void CloseClickDoneEvent(object sender, EventArgs args);

        /// <summary>
        /// Raised through OnFeedbackClickDone from ReportNowCommandClick when the user owns a
        /// pending discussion.
        /// </summary>
        public static event FeedbackClickDoneEvent FeedbackClickDone;
        public delegate void FeedbackClickDoneEvent(object sender, EventArgs args);
        /// <summary>
        /// Filled by GetLoginDetails. Element 0 is read as the current user for the userid and
        /// roleid sent to the server, so the request-building code needs at least one row here.
        /// </summary>
        List<userlogindetails> LoginDetailsFromDB = new List<userlogindetails>();
        
        #region DCMessengers
        /// <summary>
        /// All three fields receive the same injected messenger. Keeping one field per message type
        /// lets messengerMethods treat each subscription separately.
        /// </summary>
        readonly IMvxMessenger _messengerArchive;
        readonly IMvxMessenger _messengerClose;
        readonly IMvxMessenger _messengerPendingClosure;

        /// <summary>
        /// Tokens for the current subscriptions. MvvmCross messenger subscriptions are weak by
        /// default and end when their token is collected, so the token must be kept in a field for
        /// the handler to stay alive.
        /// </summary>
        MvxSubscriptionToken _tokenArchive;
        MvxSubscriptionToken _tokenClose;
        MvxSubscriptionToken _tokenPendingClosure;
        #endregion



        #region Properties Declaration
        /// <summary>
        /// Command backing fields, each created on first read of its getter and reused after that.
        /// </summary>
        MvxCommand<rnthread> _ArchiveDiscussionClickCommand;
        MvxCommand<rnthread> _CloseDiscussionClickCommand;
        MvxCommand<rnthread> _PendingClosureClickCommand;
        /// <summary>
        /// Both lists start empty, so bindings see a non-null list before the first database load
        /// finishes.
        /// </summary>
        List<rnthread> _getMyRNthreadsfromDB = new List<rnthread>();
        List<rnthread> _getMyRNthreadsarcfromDB = new List<rnthread>();
        MvxCommand<rnthread> _newthreadRNClickCommand;
        MvxCommand<rnthread> _newthreadRNarcClickCommand;
        MvxCommand _gonewreportnowCommand;

        //RNThread Visible
        public bool _RNArcMuVMProperty = false;
        /// <summary>
        /// Backing field for RNMutliVMProperty, which is true while the active list is empty.
        /// </summary>
        public bool _RNVMProperty = false;
        bool _RNHelpTextView = false;
        bool _RNArcHelpTextView = false;
        public bool _RNlistProperty = false;
        private string _rnhelptext = null;
        private string _RNArcHelpText = null;
        MvxCommand _gobackCommand;
        /// <summary>
        /// The constructor and RNThreadListListRaiseProperty write this field directly and then
        /// raise FetchDataVisible themselves, rather than going through the setter.
        /// </summary>
        bool _FetchDataVisible = false;

        #endregion
        /// <summary>
        /// MvvmCross injects the services. The constructor stores them, reads the login row and
        /// starts an asynchronous list load. Any exception is swallowed, so a failed step leaves
        /// the instance partly set up.
        /// </summary>
        public SeekOpinionsViewModel(IMvxMessenger messenger, IRNThreadDBServices getmyRNthreadlistdbservices,
            IJalriVikDBServices jalriVikdbservices, IJalriVikApiServices jalriVikapiservices,IRNThreadApiServices getmyRNthreadlistapiservices,
            ILastRefreshDBServices lastrefreshDBServices)
        {            
            try
            {
                _getMyRNThreadListApiServices = getmyRNthreadlistapiservices;
                _getMyRNThreadListDBServices = getmyRNthreadlistdbservices;                
                _lastrefreshDBServices = lastrefreshDBServices;
                _jalriVikapiservices = jalriVikapiservices;
                _jalriVikdbservices = jalriVikdbservices;

                // The readonly fields are still null while the constructor runs, so each of the
                // three gets the one messenger passed in.
                if (_messengerArchive == null) { _messengerArchive = messenger; }
                if (_messengerClose == null) { _messengerClose = messenger; }
                if (_messengerPendingClosure == null) { _messengerPendingClosure = messenger; }

                // Must run before any API request, because the request builders read
                // LoginDetailsFromDB[0].
                GetLoginDetails();
                _FetchDataVisible = false;
                RaisePropertyChanged(() => FetchDataVisible);
                // RNThreadListListRaiseProperty is async void, so the constructor returns before
                // the lists have loaded.
                RNThreadListListRaiseProperty();
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }
        /// <summary>
        /// Reads the login rows through the static UserInfoDBServices. If that throws,
        /// LoginDetailsFromDB keeps its earlier value, which is the empty list on first use.
        /// </summary>
        public void GetLoginDetails()
        {
            try
            {
                
                LoginDetailsFromDB = UserInfoDBServices.GetUserLoginDetailsfromDB_static();
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }
        #region Messengers Section
        /// <summary>
        /// Drops this instance's three subscriptions, then subscribes each message type again only
        /// if the shared messenger has no subscriber for it. When another subscriber exists, the
        /// else branch subscribes and at once unsubscribes by the returned token. That leaves the
        /// count unchanged and this instance's token null, so this instance then has no handler for
        /// that type.
        /// </summary>
        public void messengerMethods()
        {                        
            try
            {
                // Each unsubscribe sits in its own try, so a failure on one message type still
                // lets the others run. The token is cleared only when the unsubscribe did not
                // throw.
                if (_tokenArchive != null)
                {
                    _messengerArchive.Unsubscribe<ArchiveDiscussionClickMessenger>(_tokenArchive);
                }
                _tokenArchive = null;
            }
            catch (Exception)
            { }
            try
            {
                if (_tokenClose != null)
                {
                    _messengerClose.Unsubscribe<CloseDiscussionClickMessenger>(_tokenClose);
                }
                _tokenClose = null;
            }
            catch (Exception)
            { }
            try
            {
                if (_tokenPendingClosure != null)
                {
                    _messengerPendingClosure.Unsubscribe<PendingStatusClickMessenger>(_tokenPendingClosure);
                }
                _tokenPendingClosure = null;
            }
            catch (Exception)
            { }           

            // Counted after the unsubscribe above. If this instance held the only subscription,
            // the count is 0 and it subscribes again.
            if (_messengerClose.CountSubscriptionsFor<CloseDiscussionClickMessenger>() < 1)
            {
                // The handler passes the thread carried in the message to the command. Reading the
                // property creates the command on first use.
                _tokenClose = _messengerClose.Subscribe<CloseDiscussionClickMessenger>(Closemessage =>
                {
                    CloseDiscussionClickCommand.Execute(Closemessage.rnthreadList);
                });
            }
            else
            {
                // Subscribe returns a token, and Unsubscribe removes that same subscription
                // straight away.
                _messengerClose.Unsubscribe<CloseDiscussionClickMessenger>(_messengerClose.Subscribe<CloseDiscussionClickMessenger>(Closemessage =>
                {
                    CloseDiscussionClickCommand.Execute(Closemessage.rnthreadList);
                }));
                _tokenClose = null;
            }

            // Same subscribe-or-skip logic as above, for archive messages.
            if (_messengerArchive.CountSubscriptionsFor<ArchiveDiscussionClickMessenger>() < 1)
            {
                _tokenArchive = _messengerArchive.Subscribe<ArchiveDiscussionClickMessenger>(message =>
                {
                    ArchiveDiscussionClickCommand.Execute(message.rnthreadList);
                });
            }
            else
            {
                _messengerArchive.Unsubscribe<ArchiveDiscussionClickMessenger>(_messengerArchive.Subscribe<ArchiveDiscussionClickMessenger>(message =>
                {
                    ArchiveDiscussionClickCommand.Execute(message.rnthreadList);
                }));
                _tokenArchive = null;
            }
            // Same logic again, for pending-closure messages.
            if (_messengerPendingClosure.CountSubscriptionsFor<PendingStatusClickMessenger>() < 1)
            {
                _tokenPendingClosure = _messengerPendingClosure.Subscribe<PendingStatusClickMessenger>(message =>
                {
                    PendingClosureClickCommand.Execute(message.rnthreadList);
                });
            }
            else
            {
                _messengerPendingClosure.Unsubscribe<PendingStatusClickMessenger>(_messengerPendingClosure.Subscribe<PendingStatusClickMessenger>(message =>
                {
                    PendingClosureClickCommand.Execute(message.rnthreadList);
                }));
                _tokenPendingClosure = null;
            }           
        }  
        #endregion
        #region Commands

        /// <summary>
        /// Does not call the server. It records "Archive" and the thread id in ApiConstants and
        /// raises FabClickDone. ArchiveDiscussionClick later reads ApiConstants.ThreadID to know
        /// which thread to archive.
        /// </summary>
        public ICommand ArchiveDiscussionClickCommand
        {
            get
            {
                _ArchiveDiscussionClickCommand = _ArchiveDiscussionClickCommand ??
                     new MvxCommand<rnthread>((itemvalue) =>
                     {
                         ApiConstants.FromAlert = "Archive";
                         ApiConstants.ThreadID = itemvalue.threadid;
                         this.CallForView();
                     });
                return _ArchiveDiscussionClickCommand;
            }
        }

        /// <summary>
        /// Records the thread's id, role, title and doctor and raises CloseClickDone.
        /// CloseDiscussionClick uses the stored RNDoctorID to choose between showing feedback and
        /// closing on the server.
        /// </summary>
        public ICommand CloseDiscussionClickCommand
        {
            get
            {
                _CloseDiscussionClickCommand = _CloseDiscussionClickCommand ??
                     new MvxCommand<rnthread>((itemvalue) =>
                     {
                         ApiConstants.FromAlert = "Close";
                         ApiConstants.ThreadID = itemvalue.threadid;
                         ApiConstants.RNRoleID = itemvalue.RoleID;                         
                         ApiConstants.RNTitle = itemvalue.title;
                         // 0 when the discussion has no doctor, so none is left over from an earlier one.
                         ApiConstants.RNDoctorID = itemvalue.AssignToDoctor;
                         this.ClosecallView();
                     });
                return _CloseDiscussionClickCommand;
            }
        }

        /// <summary>
        /// Sets the same thread values as the close command but raises no event and sets no
        /// FromAlert. It opens RNFeedbackViewModel directly, with ApiConstants already holding this
        /// thread.
        /// </summary>
        public ICommand PendingClosureClickCommand
        {
            get
            {
                _PendingClosureClickCommand = _PendingClosureClickCommand ??
                     new MvxCommand<rnthread>((itemvalue) =>
                     {                         
                         ApiConstants.ThreadID = itemvalue.threadid;
                         ApiConstants.RNRoleID = itemvalue.RoleID;                         
                         ApiConstants.RNTitle = itemvalue.title;
                         // 0 when the discussion has no doctor, so none is left over from an earlier one.
                         ApiConstants.RNDoctorID = itemvalue.AssignToDoctor;
                         ShowViewModel<RNFeedbackViewModel>();
                     });
                return _PendingClosureClickCommand;
            }
        }                                                        
        #endregion

        /// <summary>
        /// Does nothing when no handler is attached. Sends this instance as sender and empty event
        /// args.
        /// </summary>
        protected virtual void OnFabClickDone()
        {
            if (FabClickDone != null)
            {
                FabClickDone(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// Public entry point, so code outside the class hierarchy can raise FabClickDone.
        /// </summary>
        public void CallForView()
        {
            OnFabClickDone();
        }

        /// <summary>
        /// Same null-guarded raise pattern, for CloseClickDone.
        /// </summary>
        protected virtual void OnCloseClickDone()
        {
            if (CloseClickDone != null)
            {
                CloseClickDone(this, EventArgs.Empty);
            }
        }
        public void ClosecallView()
        {
            OnCloseClickDone();
        }

        /// <summary>
        /// Same pattern, for FeedbackClickDone.
        /// </summary>
        protected virtual void OnFeedbackClickDone()
        {
            if (FeedbackClickDone != null)
            {
                FeedbackClickDone(this, EventArgs.Empty);
            }
        }
        public void CallForFeedbackView()
        {
            OnFeedbackClickDone();
        }


        /// <summary>
        /// Archives the thread whose id the archive command left in ApiConstants.ThreadID. It
        /// checks connectivity, posts {ThreadID} to the UpdateThreadasArchive URL, and on success
        /// updates the local row, subscribes the messenger again and reloads the lists. Because it
        /// is async void, callers cannot await it or observe its errors.
        /// </summary>
        public async void ArchiveDiscussionClick()
        {
            JObject JsonObj = new JObject();
            JsonObj.Add("ThreadID", ApiConstants.ThreadID);
            string ApiPostRNDETAILSURL = ApiConstants.UpdateThreadasArchive;
            SuccessResult result = new SuccessResult();
            // Reading .Result makes the caller wait synchronously for the connectivity check. If
            // it returns false, only the internet message is shown.
            if (Utils.CheckInternet().Result)
            {
                result = await DoctorInfoApiServices.DisContinueMedicine(JsonObj, ApiPostRNDETAILSURL);

                if (result.IsSuccessful == true)
                {
                    try
                    {
                        // ReportError sends any text to IErrorReporter, so the success message
                        // goes through it as well.
                        ReportError("Discussion Cancelled Successfully...");

                        try
                        {
                            // Updates the local row only after the server has accepted the change,
                            // so the lists show it without another fetch. Rows with ActiveStatus 2
                            // that appear in the inactive list are shown with the name "Cancelled"
                            // by RNThreadListListRaiseProperty.
                            string query = "update rnthread set ActiveStatusName='Archived',ActiveStatus=2 where threadid=" + ApiConstants.ThreadID + "";
                            // A failure in the local update is swallowed. The server change still
                            // stands and is not undone.
                            var updtresult = ApiConstants._gbconnection.Execute(query);
                        }
                        catch (Exception ex) { ex.Message.ToString(); }
                        messengerMethods();
                        RNThreadListListRaiseProperty();
                    }
                    catch (Exception ex)
                    {
                        ex.Message.ToString();
                    }
                }
                else if (result.ErrorMessage != null && result.ErrorMessage != "")
                {
                    ReportError(result.ErrorMessage.ToString());
                }
                else
                {
                    ReportError("Discussion Cancelling Failed, Please Try Again...");
                }
            }
            else
            {
                ReportError("Please Check Internet...");
            }
        }
        /// <summary>
        /// Closes the thread stored in ApiConstants.ThreadID. When the close command stored a
        /// doctor (RNDoctorID above 0), the feedback screen opens and no server call is made.
        /// Otherwise it posts ThreadID and the user's roleid to the UpdateThreadasClose URL.
        /// </summary>
        public async void CloseDiscussionClick()
        {
            if (ApiConstants.RNDoctorID > 0)
            {                
                ShowViewModel<RNFeedbackViewModel>();
            }
            else
            {
                JObject JsonObj = new JObject();
                JsonObj.Add("ThreadID", ApiConstants.ThreadID);
                // Sits outside any try, so an empty LoginDetailsFromDB throws here.
                JsonObj.Add("RoleID", LoginDetailsFromDB[0].roleid);
                string ApiPostRNDETAILSURL = ApiConstants.UpdateThreadasClose;
                SuccessResult result = new SuccessResult();
                if (Utils.CheckInternet().Result)
                {
                    result = await DoctorInfoApiServices.DisContinueMedicine(JsonObj, ApiPostRNDETAILSURL);

                    if (result.IsSuccessful == true)
                    {
                        try
                        {
                            ReportError("Discussion Closed Successfully...");
                            try
                            {
                                // Writes StatusName and ActiveStatus 3 and leaves ActiveStatusName
                                // as it was, unlike the archive update, which writes
                                // ActiveStatusName.
                                string query = "update rnthread set StatusName='Closed',ActiveStatus=3 where threadid=" + ApiConstants.ThreadID + "";
                                var updtresult = ApiConstants._gbconnection.Execute(query);
                            }
                            catch (Exception ex) { ex.Message.ToString(); }

                            RNThreadListListRaiseProperty();
                            messengerMethods();
                        }
                        catch (Exception ex)
                        {
                            ex.Message.ToString();
                        }
                    }
                    else if (result.ErrorMessage != null && result.ErrorMessage != "")
                    {
                        ReportError(result.ErrorMessage.ToString());
                    }
                    else
                    {
                        ReportError("Discussion Closing Failed, Please Try Again...");
                    }
                }
                else
                {
                    ReportError("Please Check Internet...");
                }
            }
        }

        /// <summary>
        /// Despite its name, fetches changes for the active list from the API and merges them into
        /// the local database. It returns true only when InsertRNThreadforAsync reports success. It
        /// returns false when offline, when the response has no threads, deletions or updates, or
        /// when anything throws. A response with only deletions still applies them but returns
        /// false, because flag is set only by the insert.
        /// </summary>
        public async Task<bool> GetReportNowDataFromDB()
        {
            bool flag = false;
            try
            {
                if (Utils.CheckInternet().Result)
                {
                    // GetReportNowDataFromWebAPI returns an empty model instead of null when its
                    // request throws.
                    var ObjRNListFromThreadAPI = await GetReportNowDataFromWebAPI();
                    List<rnthread> RNListFromDB = new List<rnthread>();
                    // Removing ids below changes only this in-memory copy. The table itself is
                    // changed by DeleteDisList further down.
                    RNListFromDB = await _getMyRNThreadListDBServices.GetMyRNThreadListFromDBAll();

                    try
                    {
                        // The && chain checks the local count first, so with no local rows the
                        // pruning loop is skipped. Any error here is swallowed.
                        if (RNListFromDB.Count > 0 && ObjRNListFromThreadAPI.objReportNowThreadDelete.Count > 0 && ObjRNListFromThreadAPI != null && ObjRNListFromThreadAPI.objReportNowThreadDelete != null)
                        {
                            for (int j = 0; j < ObjRNListFromThreadAPI.objReportNowThreadDelete.Count; j++)
                            {
                                int ID = ObjRNListFromThreadAPI.objReportNowThreadDelete[j].ThreadID;
                                RNListFromDB.RemoveAll(x => x.threadid == ID);
                            }
                        }
                    }
                    catch (Exception ex)
                    { ex.Message.ToString(); }

                    // Continues when at least one of the three server lists has entries. Otherwise
                    // the method returns false without reloading the lists.
                    if ((ObjRNListFromThreadAPI.objReportNowThreadDetailsList.Count > 0 && ObjRNListFromThreadAPI.objReportNowThreadDetailsList != null) || (ObjRNListFromThreadAPI.objReportNowThreadDelete.Count > 0 && ObjRNListFromThreadAPI.objReportNowThreadDelete != null) || (ObjRNListFromThreadAPI.objThreadUpdateList.Count > 0 && ObjRNListFromThreadAPI.objThreadUpdateList != null))
                    {
                        lastrefreshapi lastrefreshapi = new lastrefreshapi();
                        // Reads the last-refresh row stored for GetMyRNThreadListAPI. Index 0
                        // requires that row to exist, and both calls read the same row.
                        lastrefreshapi.apiname = _lastrefreshDBServices.SelectWithApiID((int)ApiConstants.ApiKeys.GetMyRNThreadListAPI)[0].apiname;
                        lastrefreshapi.id = _lastrefreshDBServices.SelectWithApiID((int)ApiConstants.ApiKeys.GetMyRNThreadListAPI)[0].id;

                        if (ObjRNListFromThreadAPI.objReportNowThreadDetailsList.Count > 0 && ObjRNListFromThreadAPI.objReportNowThreadDetailsList != null)
                        {
                            // Opens the thumbnail folder that InsertRNThreadforAsync receives
                            // together with the delete and last-thread-number lists.
                            IFolder Thumbnailrootfolder = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("HealthCopThumbnailBytesImages");
                            flag = await _getMyRNThreadListDBServices.InsertRNThreadforAsync(ObjRNListFromThreadAPI.objReportNowThreadDetailsList, Thumbnailrootfolder, ObjRNListFromThreadAPI.objReportNowThreadDelete, ObjRNListFromThreadAPI.objLastThreadNumberList);
                        }
                        // The timestamp advances only when the insert reports success. After a
                        // failed insert, the next sync sends the old timestamp and asks for the
                        // same changes again.
                        if (flag && ObjRNListFromThreadAPI.objReportNowThreadDetailsList.Count > 0 && ObjRNListFromThreadAPI.objReportNowThreadDetailsList != null)
                        {
                            // The next request starts from the refresh time of the first thread in
                            // the server's list, once the threads are stored.
                            lastrefreshapi.lastupdateddate = ObjRNListFromThreadAPI.objReportNowThreadDetailsList[0].RefershDateTime;
                            _lastrefreshDBServices.UpdateLastRefresh(lastrefreshapi);
                        }
                        try
                        {
                            // Deletions and archive moves are applied after the insert, each in
                            // its own try so one failure does not stop the status updates.
                            if (ObjRNListFromThreadAPI.objReportNowThreadDelete.Count > 0 && ObjRNListFromThreadAPI.objReportNowThreadDelete != null)
                            {
                                DeleteDisList(ObjRNListFromThreadAPI.objReportNowThreadDelete);
                            }
                        }
                        catch (Exception ex)
                        { ex.Message.ToString(); }
                        try
                        {
                            if (ObjRNListFromThreadAPI.objThreadUpdateList.Count > 0 && ObjRNListFromThreadAPI.objThreadUpdateList != null)
                            {
                                UpdateDisList(ObjRNListFromThreadAPI.objThreadUpdateList);
                            }
                        }
                        catch (Exception ex)
                        { ex.Message.ToString(); }
                        // Not awaited. The lists reload after this method may already have
                        // returned.
                        RNThreadListListRaiseProperty();
                    }
                    else
                    {
                        flag = false;
                    }
                }
                else
                {
                    flag = false;
                }
            }
            catch (Exception)
            {
                flag = false;
                // Any exception that reaches this point shows a binding message and makes the
                // method return false.
                ReportError("Discussion Data Binding. Try again.!");
            }


            return flag;
        }

        /// <summary>
        /// Applies server deletions to the local tables. An entry with IsDeleted false only moves
        /// its thread to status 2 "Archive". An entry with IsDeleted true removes the thread and
        /// its rows from the post tables. For [{ThreadID 5, IsDeleted false}, {ThreadID 9,
        /// IsDeleted true}], row 5 is marked Archive/2, row 9 and its posts are deleted, and the
        /// result is true. An empty list returns false.
        /// </summary>
        public bool DeleteDisList(IList<ObjReportNowThreadDelete> deldislist)
        {
            bool flag = false;
            try
            {
                for (int i = 0; i < deldislist.Count; i++)
                {
                    if (deldislist[i].IsDeleted == false)
                    {
                        try
                        {
                            // Sets both status names to "Archive", while ArchiveDiscussionClick
                            // writes "Archived" into ActiveStatusName only.
                            string _query = "Update rnthread set StatusName= 'Archive', ActiveStatusName ='Archive',ActiveStatus= '" + 2 + "' where threadid= '" + deldislist[i].ThreadID + "' ";
                            var result = ApiConstants._gbconnection.Execute(_query);

                            flag = true;
                        }
                        catch (Exception ex)
                        { ex.Message.ToString(); }
                    }
                    else
                    {
                        try
                        {
                            // The rnthread and rnpost deletes share one try, so if the first
                            // throws, this thread's remaining tables are skipped. Each later table
                            // has its own try, so a failure on one table does not stop the next.
                            var result1 = ApiConstants._gbconnection.Execute("delete from rnthread where threadid = '" + deldislist[i].ThreadID + "' ");
                            var result2 = ApiConstants._gbconnection.Execute("delete from rnpost where threadid = '" + deldislist[i].ThreadID + "' ");
                            try
                            {
                                var result3 = ApiConstants._gbconnection.Execute("delete from rnaudiopost where threadid ='" + deldislist[i].ThreadID + "' ");
                            }
                            catch (Exception ex)
                            { ex.Message.ToString(); }
                            try
                            {
                                var result4 = ApiConstants._gbconnection.Execute("delete from rnphotopost where threadid = '" + deldislist[i].ThreadID + "' ");
                            }
                            catch (Exception ex)
                            { ex.Message.ToString(); }
                            try
                            {
                                var result5 = ApiConstants._gbconnection.Execute("delete from rntextpost where threadid = '" + deldislist[i].ThreadID + "' ");
                            }
                            catch (Exception ex)
                            { ex.Message.ToString(); }
                            try
                            {
                                var result6 = ApiConstants._gbconnection.Execute("delete from rnvideopost where threadid = '" + deldislist[i].ThreadID + "' ");
                            }
                            catch (Exception ex)
                            { ex.Message.ToString(); }
                            try
                            {
                                var result7 = ApiConstants._gbconnection.Execute("delete from rnfwdreports where ThreadId = '" + deldislist[i].ThreadID + "' ");
                            }
                            catch (Exception ex)
                            { ex.Message.ToString(); }
                            try
                            {
                                var result8 = ApiConstants._gbconnection.Execute("delete from rnfwdprescription where ThreadID = '" + deldislist[i].ThreadID + "' ");
                            }
                            catch (Exception ex)
                            { ex.Message.ToString(); }

                            // Set once the rnthread and rnpost deletes have run, whatever happened
                            // in the other tables.
                            flag = true;
                        }
                        catch (Exception ex)
                        { ex.Message.ToString(); }
                    }
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
                // The outer catch returns false even if earlier entries were already applied.
                flag = false;
            }
            return flag;
        }

        /// <summary>
        /// Applies server status changes. StatusName is bound to both ActiveStatusName and
        /// StatusName, and the ? placeholders take the values as parameters. For [{ThreadID 7,
        /// StatusName "Closed", ActiveStatus 3}], row 7 gets both names "Closed" and status 3. An
        /// exception stops the loop and returns false. An empty list returns false.
        /// </summary>
        public bool UpdateDisList(IList<ObjThreadUpdateList> updadislist)
        {
            bool flag = false;
            try
            {
                for (int i = 0; i < updadislist.Count; i++)
                {
                    string _query = "update rnthread set ActiveStatusName = ?, StatusName = ? , ActiveStatus= ? where threadid= ? ";
                    var result = ApiConstants._gbconnection.Execute(_query, updadislist[i].StatusName, updadislist[i].StatusName, updadislist[i].ActiveStatus, updadislist[i].ThreadID);

                    flag = true;
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
                flag = false;
            }
            return flag;
        }



        /// <summary>
        /// Requests changes for the active list: the user's id, ForwardStatus true, RoleID fixed at
        /// 1, LastThreadId 0, ActiveStatus 1, and the stored refresh time. If building the request
        /// or the call throws, for example with no login row, it returns an empty model.
        /// </summary>
        public async Task<RNThreadDetailsListModel> GetReportNowDataFromWebAPI()
        {
            RNThreadDetailsListModel RNThreadListAPI = new RNThreadDetailsListModel();
            try
            {
                string ApiPostRNDETAILSURL = ApiConstants.GetReportNowMyThreads;
                JObject JsonObj = new JObject();
                JsonObj.Add("UserId", LoginDetailsFromDB[0].userid);
                JsonObj.Add("ForwardStatus", true);
                JsonObj.Add("RoleID", 1);
                JsonObj.Add("LastThreadId", 0);
                JsonObj.Add("ActiveStatus", 1);
                // Uses the GetMyRNThreadListAPI refresh row, the same row GetReportNowDataFromDB
                // advances. This keeps the active timestamp separate from the inactive one.
                JsonObj.Add("RefershDateTime",_lastrefreshDBServices.SelectWithApiID((int)ApiConstants.ApiKeys.GetMyRNThreadListAPI)[0].lastupdateddate);

                RNThreadListAPI = await _getMyRNThreadListApiServices.GetRNThreadListDetailsFromAPIAsync(JsonObj, ApiPostRNDETAILSURL);
            }
            catch (Exception ex)
            { ex.ToString(); }
            return RNThreadListAPI;
        }


        /// <summary>
        /// Same request as GetReportNowDataFromWebAPI but with ActiveStatus 0 and the
        /// GetInActRNThreadListAPI refresh row, sent to the inactive-threads URL.
        /// </summary>
        public async Task<RNThreadDetailsListModel> GetRNInActDataFromAPI()
        {
            RNThreadDetailsListModel RNThreadListAPI = new RNThreadDetailsListModel();
            try
            {
                string ApiPostRNDETAILSURL = ApiConstants.GetReportNowInActMyThreads;
                JObject JsonObj = new JObject();
                JsonObj.Add("UserId", LoginDetailsFromDB[0].userid);
                JsonObj.Add("ForwardStatus", true);
                JsonObj.Add("RoleID", 1);
                JsonObj.Add("LastThreadId", 0);
                JsonObj.Add("ActiveStatus", 0);
                JsonObj.Add("RefershDateTime", _lastrefreshDBServices.SelectWithApiID((int)ApiConstants.ApiKeys.GetInActRNThreadListAPI)[0].lastupdateddate);

                RNThreadListAPI = await RNThreadApiServices.GetRNThreadListInAcFromAPIAsync(JsonObj, ApiPostRNDETAILSURL);
            }
            catch (Exception ex)
            { ex.ToString(); }
            return RNThreadListAPI;
        }


        /// <summary>
        /// Syncs the inactive list the same way as GetReportNowDataFromDB, with three differences.
        /// The insert also runs when only objLastThreadNumberList has entries. The lists reload on
        /// every path that does not throw. Offline, it also subscribes the messenger again. It
        /// returns true only when the insert reports success.
        /// </summary>
        public async Task<bool> GetRNInActDataFromDB()
        {
            bool flag = false;
            try
            {
                if (Utils.CheckInternet().Result)
                {
                    var ObjRNListFromThreadAPI = await GetRNInActDataFromAPI();
                    List<rnthread> RNListFromDB = new List<rnthread>();
                    RNListFromDB = await _getMyRNThreadListDBServices.GetMyRNThreadListFromDBAll();

                    try
                    {
                        if (RNListFromDB.Count > 0 && ObjRNListFromThreadAPI.objReportNowThreadDelete.Count > 0 && ObjRNListFromThreadAPI != null && ObjRNListFromThreadAPI.objReportNowThreadDelete != null)
                        {
                            for (int j = 0; j < ObjRNListFromThreadAPI.objReportNowThreadDelete.Count; j++)
                            {
                                int ID = ObjRNListFromThreadAPI.objReportNowThreadDelete[j].ThreadID;
                                RNListFromDB.RemoveAll(x => x.threadid == ID);
                            }
                        }
                    }
                    catch (Exception ex)
                    { ex.Message.ToString(); }

                    if ((ObjRNListFromThreadAPI.objReportNowThreadDetailsList.Count > 0 && ObjRNListFromThreadAPI.objReportNowThreadDetailsList != null) || (ObjRNListFromThreadAPI.objReportNowThreadDelete.Count > 0 && ObjRNListFromThreadAPI.objReportNowThreadDelete != null) || (ObjRNListFromThreadAPI.objThreadUpdateList.Count > 0 && ObjRNListFromThreadAPI.objThreadUpdateList != null))
                    {
                        lastrefreshapi lastrefreshapi = new lastrefreshapi();
                        lastrefreshapi.apiname = _lastrefreshDBServices.SelectWithApiID((int)ApiConstants.ApiKeys.GetInActRNThreadListAPI)[0].apiname;
                        lastrefreshapi.id = _lastrefreshDBServices.SelectWithApiID((int)ApiConstants.ApiKeys.GetInActRNThreadListAPI)[0].id;

                        // For example, with an empty details list and one entry in
                        // objLastThreadNumberList, the insert still runs. The timestamp below does
                        // not advance, because the details list is empty.
                        if ((ObjRNListFromThreadAPI.objReportNowThreadDetailsList.Count > 0
                            && ObjRNListFromThreadAPI.objReportNowThreadDetailsList != null) || ObjRNListFromThreadAPI.objLastThreadNumberList != null && ObjRNListFromThreadAPI.objLastThreadNumberList.Count > 0)
                        {

                            IFolder Thumbnailrootfolder = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("HealthCopThumbnailBytesImages");

                            flag = await _getMyRNThreadListDBServices.InsertRNThreadforAsync(ObjRNListFromThreadAPI.objReportNowThreadDetailsList, Thumbnailrootfolder, ObjRNListFromThreadAPI.objReportNowThreadDelete, ObjRNListFromThreadAPI.objLastThreadNumberList);
                        }
                        if (flag && ObjRNListFromThreadAPI.objReportNowThreadDetailsList.Count > 0 && ObjRNListFromThreadAPI.objReportNowThreadDetailsList != null)
                        {
                            lastrefreshapi.lastupdateddate = ObjRNListFromThreadAPI.objReportNowThreadDetailsList[0].RefershDateTime;
                            _lastrefreshDBServices.UpdateLastRefresh(lastrefreshapi);
                        }
                        try
                        {
                            if (ObjRNListFromThreadAPI.objReportNowThreadDelete.Count > 0 && ObjRNListFromThreadAPI.objReportNowThreadDelete != null)
                            {
                                DeleteDisList(ObjRNListFromThreadAPI.objReportNowThreadDelete);
                            }
                        }
                        catch (Exception ex)
                        { ex.Message.ToString(); }
                        try
                        {
                            if (ObjRNListFromThreadAPI.objThreadUpdateList.Count > 0 && ObjRNListFromThreadAPI.objThreadUpdateList != null)
                            {
                                UpdateDisList(ObjRNListFromThreadAPI.objThreadUpdateList);
                            }
                        }
                        catch (Exception ex)
                        { ex.Message.ToString(); }
                        RNThreadListListRaiseProperty();
                    }
                    else
                    {
                        // Reloads even when the server sent nothing, so the screen shows whatever
                        // is stored locally.
                        RNThreadListListRaiseProperty();
                    }
                }
                else
                {
                    // Offline, it shows local data and restores the row-button subscriptions
                    // without contacting the server.
                    RNThreadListListRaiseProperty();
                    messengerMethods();
                }
            }
            catch (Exception)
            {
                flag = false;
                ReportError("Discussion Data Binding. Try again.!");
            }


            return flag;
        }

        #region RNChangeProperty
        /// <summary>
        /// Assigned from the active-list load in RNThreadListListRaiseProperty.
        /// ReportNowCommandClick filters it to find pending discussions.
        /// </summary>
        public List<rnthread> GetMyRNthreadsfromDB
        {
            get { return _getMyRNthreadsfromDB; }
            set { _getMyRNthreadsfromDB = value; RaisePropertyChanged(() => GetMyRNthreadsfromDB); }
        }
        /// <summary>
        /// Assigned from the inactive-list load. The archive-list rows bind here.
        /// </summary>
        public List<rnthread> GetMyRNthreadsarcfromDB
        {
            get { return _getMyRNthreadsarcfromDB; }
            set { _getMyRNthreadsarcfromDB = value; RaisePropertyChanged(() => GetMyRNthreadsarcfromDB); }
        }
        #endregion

        #region RN Clicks

        /// <summary>
        /// Command for tapping a row in the active list. It is created once and runs
        /// RNThreadListClick with the tapped thread.
        /// </summary>
        public ICommand RNThreadListClickCommand
        {
            get
            {
                _newthreadRNClickCommand = _newthreadRNClickCommand ??
                     new MvxCommand<rnthread>(RNThreadListClick);
                return _newthreadRNClickCommand;
            }
        }
        /// <summary>
        /// Stores the thread in the RN_ fields, which are separate from the ThreadID used by the
        /// archive and close commands. It awaits UpdateRNThreadforAsync before navigating. A masked
        /// thread ("Yes") opens the mask view and closes this screen. Any other thread opens the
        /// post view and leaves this screen open underneath.
        /// </summary>
        async void RNThreadListClick(rnthread item)
        {
            ApiConstants.RN_ThreadID = item.threadid;
            ApiConstants.RN_ThreadTitle = item.title;
            ApiConstants.RN_ThreadCreatedBy = item.createdby;
            ApiConstants.RN_ThreadRestrict = item.threadrestrict;
            await _getMyRNThreadListDBServices.UpdateRNThreadforAsync(item, item.threadid, item.masked);

            if (item.masked == "Yes")
            {
                ShowViewModel<RNThreadPostMaskViewModel>();
                Close(this);
            }
            else
            {
                ShowViewModel<RNPostByThreadViewModel>();
            }
        }

        //For Archive List
        public ICommand RNThreadListarcClickCommand
        {
            // Command for tapping a row in the inactive list, created once.
            get
            {
                _newthreadRNarcClickCommand = _newthreadRNarcClickCommand ??
                     new MvxCommand<rnthread>(RNThreadarcListClick);
                return _newthreadRNarcClickCommand;
            }
        }
        /// <summary>
        /// Same flow as RNThreadListClick, used for rows of the inactive list.
        /// </summary>
        async void RNThreadarcListClick(rnthread item)
        {
            ApiConstants.RN_ThreadID = item.threadid;
            ApiConstants.RN_ThreadTitle = item.title;
            ApiConstants.RN_ThreadCreatedBy = item.createdby;
            ApiConstants.RN_ThreadRestrict = item.threadrestrict;
            await _getMyRNThreadListDBServices.UpdateRNThreadforAsync(item, item.threadid, item.masked);
            if (item.masked == "Yes")
            {
                ShowViewModel<RNThreadPostMaskViewModel>();
                Close(this);
            }
            else
            {
                ShowViewModel<RNPostByThreadViewModel>();
            }
        }

        /// <summary>
        /// Command for starting a new discussion, created once and bound to ReportNowCommandClick.
        /// </summary>
        public ICommand NewReportNowThreadCommand
        {
            get
            {
                _gonewreportnowCommand = _gonewreportnowCommand ??
                     new MvxCommand(ReportNowCommandClick);
                return _gonewreportnowCommand;
            }
        }
        /// <summary>
        /// Before opening a new discussion, looks for active threads with ActiveStatus 4 owned by
        /// the user ("Yes"). For rows [4/Yes, 4/No, 1/Yes], only the first matches, so one pending
        /// discussion is found and FeedbackClickDone is raised instead of opening a new thread.
        /// With no match, the shared thread state is reset and RNNewThreadViewModel opens.
        /// </summary>
        void ReportNowCommandClick()
        {
            if (Utils.CheckInternet().Result)
            {
                // Runs before the branches, so the photo list is cleared on every online tap.
                ApiConstants.Global_PhotoPathList.Clear();
                List<rnthread> _rnpendinglist = new List<rnthread>();
                _rnpendinglist = GetMyRNthreadsfromDB.Where(d => d.ActiveStatus.Equals(4) && d.owner.Equals("Yes")).ToList();
                // Stored on every online tap, including an empty list, so later screens see the
                // current pending set.
                ApiConstants.RNPendingList = _rnpendinglist;
                if (_rnpendinglist.Count == 1 && _rnpendinglist[0].owner == "Yes")
                {
                    ApiConstants.ThreadID = _rnpendinglist[0].threadid;
                    ApiConstants.RNRoleID = _rnpendinglist[0].RoleID;                    
                    ApiConstants.RNTitle = _rnpendinglist[0].title;
                    // Unlike the close and pending commands, RNDoctorID is written only when
                    // positive. With AssignToDoctor 0, the earlier RNDoctorID is kept.
                    if (_rnpendinglist[0].AssignToDoctor > 0)
                    {
                        ApiConstants.RNDoctorID = _rnpendinglist[0].AssignToDoctor;
                    }
                    CallForFeedbackView();
                }
                else if (_rnpendinglist.Count > 1)
                {
                    if (_rnpendinglist.Any(a => a.owner.Equals("Yes")))
                    {
                        CallForFeedbackView();
                    }
                    else
                    {
                        ApiConstants.RN_ThreadID = 0;
                        ApiConstants.Global_AudioPathList.Clear();
                        ApiConstants.RNDoctorID = 0;
                        ApiConstants.ThreadID = 0;
                        ApiConstants.RNRoleID = 0;                        
                        ApiConstants.RNTitle = "";
                        ApiConstants.Global_SelectedFwdMyReportsList.Clear();
                        ApiConstants.Nav_FwdMyReportsProfileList = "";
                        ApiConstants.Nav_FwdMyPrescriptionProfileList = "";

                        ApiConstants.Global_AudioPathList.Clear();
                        ApiConstants.Global_VideoPathList.Clear();
                        ApiConstants.Global_PhotoPathList.Clear();

                        ApiConstants.Global_SelectedFwdUPrescriptionList.Clear();

                        ShowViewModel<RNNewThreadViewModel>();
                    }
                }
                else
                {
                    // With no pending discussion, clears every thread-related shared value so the
                    // new-thread screen starts empty, then navigates.
                    ApiConstants.RN_ThreadID = 0;
                    ApiConstants.Global_AudioPathList.Clear();
                    ApiConstants.RNDoctorID = 0;
                    ApiConstants.ThreadID = 0;
                    ApiConstants.RNRoleID = 0;
                    ApiConstants.RNTitle = "";
                    ApiConstants.Global_SelectedFwdMyReportsList.Clear();
                    ApiConstants.Nav_FwdMyReportsProfileList = "";
                    ApiConstants.Nav_FwdMyPrescriptionProfileList = "";

                    ApiConstants.Global_AudioPathList.Clear();
                    ApiConstants.Global_VideoPathList.Clear();
                    ApiConstants.Global_PhotoPathList.Clear();

                    ApiConstants.Global_SelectedFwdUPrescriptionList.Clear();

                    ShowViewModel<RNNewThreadViewModel>();
                }
            }
            else
            {
                // Offline, nothing is cleared and no screen changes.
                ReportError("Please Connect to Interrnet.");
            }
        }

        #endregion Rn Clicks

        #region RNVisibleProperty
        /// <summary>
        /// True while the inactive list is empty, showing its help area.
        /// </summary>
        public bool RNArcMuVMProperty
        {
            get { return _RNArcMuVMProperty; }
            set { _RNArcMuVMProperty = value; RaisePropertyChanged(() => RNArcMuVMProperty); }
        }

        public bool RNMutliVMProperty
        {
            get { return _RNVMProperty; }
            set { _RNVMProperty = value; RaisePropertyChanged(() => RNMutliVMProperty); }
        }
        /// <summary>
        /// True while the active list has rows and false when it is empty, the opposite of
        /// RNMutliVMProperty.
        /// </summary>
        public bool RNHelpTextView
        {
            get { return _RNHelpTextView; }
            set { _RNHelpTextView = value; RaisePropertyChanged(() => RNHelpTextView); }
        }
        /// <summary>
        /// Same inverted meaning as RNHelpTextView, for the inactive list.
        /// </summary>
        public bool RNArcHelpTextView
        {
            get { return _RNArcHelpTextView; }
            set { _RNArcHelpTextView = value; RaisePropertyChanged(() => RNArcHelpTextView); }
        }
        /// <summary>
        /// Set true by whichever list has rows. Neither empty branch sets it back to true.
        /// </summary>
        public bool RNListVMProperty
        {
            get { return _RNlistProperty; }
            set { _RNlistProperty = value; RaisePropertyChanged(() => RNListVMProperty); }
        }
        /// <summary>
        /// Empty while the active list has rows. Otherwise it holds the help content for
        /// helpidrnthread.
        /// </summary>
        public string RNHelpText
        {
            get { return _rnhelptext; }
            set { _rnhelptext = value; RaisePropertyChanged(() => RNHelpText); }
        }
        public string RNArcHelpText
        {
            get { return _RNArcHelpText; }
            set { _RNArcHelpText = value; RaisePropertyChanged(() => RNArcHelpText); }
        }

        /// <summary>
        /// Reloads both lists from the database, hides the fetch indicator, then sets row flags and
        /// screen flags. Row rules: ActiveStatus 4 shows the pending badge and other statuses the
        /// active badge. An owned row with status 1 and AssignToDoctor 7 gets both archive and
        /// close buttons. The same row with AssignToDoctor 0 gets archive only. Every other row
        /// gets neither. Because it is async void, callers continue before it finishes.
        /// </summary>
        public async void RNThreadListListRaiseProperty()
        {          
            GetMyRNthreadsfromDB = await _getMyRNThreadListDBServices.LoadGetMyRNThreadListActiveFromDB();
            GetMyRNthreadsarcfromDB = await _getMyRNThreadListDBServices.LoadGetMyRNThreadListINActiveFromDB();
            _FetchDataVisible = false;
            RaisePropertyChanged(() => FetchDataVisible);

            List<rnthread> rnpendinglist = new List<rnthread>();
            // RNPendingList is replaced only when more than one pending row exists. With exactly
            // one, it keeps its earlier value until ReportNowCommandClick sets it.
            rnpendinglist = GetMyRNthreadsfromDB.Where(d => d.ActiveStatus.Equals(4) && d.owner.Equals("Yes")).ToList();
            if (rnpendinglist.Count > 1)
            {
                ApiConstants.RNPendingList = rnpendinglist.ToList();
            }

            // Both empty-list help texts use this one activity id.
            helpidrnthread = (int)ApiConstants.Activity.MyHealthRNThreads;
            if (GetMyRNthreadsfromDB.Count > 0 && GetMyRNthreadsfromDB != null)
            {
                foreach (var item in GetMyRNthreadsfromDB)
                {
                    if (item.ActiveStatus == 4)
                    {
                        item.Pendingvisibility = true;
                        item.Activevisibility = false;
                    }
                    else
                    {
                        item.Pendingvisibility = false;
                        item.Activevisibility = true;
                    }
                    if (item.owner == "Yes")
                    {
                        if (item.ActiveStatus == 1)
                        {
                            if (item.AssignToDoctor != 0)
                            {
                                item.archivevisibility = true;
                                item.closevisibility = true;
                            }
                            else
                            {
                                item.archivevisibility = true;
                                item.closevisibility = false;
                            }
                        }
                        else
                        {
                            item.archivevisibility = false;
                            item.closevisibility = false;
                        }
                    }
                    else
                    {
                        item.archivevisibility = false;
                        item.closevisibility = false;
                    }
                }
                RNMutliVMProperty = false;
                RNListVMProperty = true;
                RNHelpText = "";
                RNHelpTextView = true;
            }
            else
            {
                RNMutliVMProperty = true;
                RNListVMProperty = false;
                // Takes the first help row for the id, so at least one help row must exist for
                // that screen.
                RNHelpText = _jalriVikdbservices.GethelpcontentbyScreen(helpidrnthread)[0].Helpcontent.ToString();
                RNHelpTextView = false;
            }
            if (GetMyRNthreadsarcfromDB.Count > 0 && GetMyRNthreadsarcfromDB != null)
            {
                foreach (var item in GetMyRNthreadsarcfromDB)
                {
                    if (item.ActiveStatus == 4)
                    {
                        item.Pendingvisibility = true;
                        item.Activevisibility = false;
                    }
                    else
                    {
                        item.Pendingvisibility = false;
                        item.Activevisibility = true;
                    }
                    // The rename to "Cancelled" changes only the loaded item, not the database
                    // row.
                    if (item.ActiveStatus == 2)
                    {
                        item.ActiveStatusName = "Cancelled";
                    }
                    if (item.owner == "Yes")
                    {
                        if (item.ActiveStatus == 1)
                        {
                            if (item.AssignToDoctor != 0)
                            {
                                item.archivevisibility = true;
                                item.closevisibility = true;
                            }
                            else
                            {
                                item.archivevisibility = true;
                                item.closevisibility = false;
                            }
                        }
                        else
                        {
                            item.archivevisibility = false;
                            item.closevisibility = false;
                        }
                    }
                    else
                    {
                        item.archivevisibility = false;
                        item.closevisibility = false;
                    }
                }
                RNArcMuVMProperty = false;
                // RNListVMProperty is also set here, so it stays true while either list has rows.
                RNListVMProperty = true;
                RNArcHelpText = "";
                RNArcHelpTextView = true;
            }
            else
            {
                // Leaves RNListVMProperty untouched, so its value comes from the active-list
                // branch above.
                RNArcMuVMProperty = true;
                // The archive help uses the same activity id, so both empty lists show the same
                // text.
                RNArcHelpText = _jalriVikdbservices.GethelpcontentbyScreen(helpidrnthread)[0].Helpcontent.ToString();
                RNArcHelpTextView = false;
            }
        }
        #endregion RNVisibleProperty

        #region Back Button Press
        public ICommand SeekopinionBackCommand
        {
            get
            {
                _gobackCommand = _gobackCommand ??
                     new MvxCommand(BackCommandClick);
                return _gobackCommand;
            }
        }
        /// <summary>
        /// Closes this screen, clears the shared thread, media and navigation values so a later
        /// screen starts fresh, and then shows MainViewModel.
        /// </summary>
        public void BackCommandClick()
        {
            Close(this);
            ApiConstants.RN_ThreadID = 0;
            ApiConstants.RNDoctorID = 0;
            ApiConstants.ThreadID = 0;
            ApiConstants.RNRoleID = 0;
            ApiConstants.RNTitle = "";
            ApiConstants.Global_SelectedFwdMyReportsList.Clear();

            ApiConstants.Global_AudioPathList.Clear();
            ApiConstants.Global_VideoPathList.Clear();
            ApiConstants.Global_PhotoPathList.Clear();

            ApiConstants.Global_SelectedFwdUPrescriptionList.Clear();
            ApiConstants.AddMyconnections = "";
            ApiConstants.addfromEmergency = false;
            ApiConstants.AddExistingFromReportNow = "";
            ApiConstants.AddExistingFromToday = "";
            ApiConstants.IsfromSeekFeed = "";
            ShowViewModel<MainViewModel>();
        }
        #endregion Back Button Press

        #region FetchData Property
        /// <summary>
        /// True is meant to show a fetch indicator. Every list reload sets it back to false.
        /// </summary>
        public bool FetchDataVisible
        {
            get { return _FetchDataVisible; }
            set { _FetchDataVisible = value; RaisePropertyChanged(() => FetchDataVisible); }
        }
        #endregion

        /// <summary>
        /// Resolves IErrorReporter from the MvvmCross container on each call. It is used for
        /// success and failure messages alike.
        /// </summary>
        public void ReportError(string error)
        {
            Mvx.Resolve<IErrorReporter>().ReportError(error);
        }

    }


}
