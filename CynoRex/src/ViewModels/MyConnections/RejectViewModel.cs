/*
 * Handles the three ways a user can turn down a pending connection request: block, report as spam,
 * or reject. Each action reads the first pending-connection record loaded at construction and
 * posts a status update, with that pair's thread ids, to the connection-status endpoint. Only on a
 * successful reply does it send a push notification, remove the local pending rows and navigate
 * back to the pending-connections screen. A missing network or a failed reply is shown through the
 * registered error reporter, and each action returns true only when the server accepted the
 * update. GetLoginDetails must have run first, which the constructor does, because all actions
 * read index zero of the loaded lists.
 */
using System;
using CynoRex.Models;
using CynoRex.PCLUtils;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using System.Collections.Generic;
using System.Linq;
using CynoRex.Services;
using CynoRex.Services.DataBase;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.Services.WebApi;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.WebApi.WebApiInterfaces;
using System.Threading.Tasks;
using CynoRex.Services.WebApi.WebApiServices;

using CynoRex.Models.WebApiModelAsync;
using Newtonsoft.Json.Linq;
using CynoRex.Services.DataBase.DBInterfaces;

namespace CynoRex.ViewModels.MyConnections
{
    public class RejectViewModel : MvxViewModel
    {
        /// <summary>
        /// Pending-connection records for the id in NId, filled by GetLoginDetails. Every action
        /// and the notification use only its first element.
        /// </summary>
        List<pendingconnections> _pendingconnectionslistFromDB = new
            List<pendingconnections>();

        public GetConnectionsDetailListModel MyConnectionsfromapi = new GetConnectionsDetailListModel();
        public GetConnectionsDetailListModel pendingconnectionsfromapi = new GetConnectionsDetailListModel();


        private readonly IUserInfoDBServices _UserinfoDBServices;
        /// <summary>
        /// Pending-connection id taken from ApiConstants.PendingID at construction. It selects both
        /// the record list and the thread list.
        /// </summary>
        int NId;
        private readonly ILastRefreshDBServices _lastrefreshDBServices;
        private readonly IUserInfoDBServices _userInfoDetailsDBservices;
        private readonly IUserInfoApiServices _userInfoDetailsApiservices;

        bool InternetStatus = Utils.CheckInternet().Result;

        /// <summary>
        /// Stored login rows. SendUserNotification reads roleid from the first row, and username as
        /// a fallback sender name.
        /// </summary>
        List<userlogindetails> logindetails = new
            List<userlogindetails>();

        /// <summary>
        /// The two IUserInfoDBServices arguments are kept separately: one loads login details, the
        /// other loads the pending-connection list. NId is set before GetLoginDetails runs because
        /// that call filters by it.
        /// </summary>
        public RejectViewModel(IUserInfoApiServices userInfoDetailsApiservices,
            IUserInfoDBServices userInfoDetailsDBservices,
            ILastRefreshDBServices lastrefreshDBServices, IUserInfoApiServices UserinfoAPIServices,
           IUserInfoDBServices UserinfoDBServices)
        {
            this.NId = ApiConstants.PendingID;

            this._UserinfoDBServices = UserinfoDBServices;

            this._lastrefreshDBServices = lastrefreshDBServices;
            this._userInfoDetailsDBservices = userInfoDetailsDBservices;
            this._userInfoDetailsApiservices = userInfoDetailsApiservices;


            GetLoginDetails();

        }

        /// <summary>
        /// Reloads both cached lists from the local database. Calling it again refreshes what the
        /// actions will use.
        /// </summary>
        public void GetLoginDetails()
        {
            logindetails = this._userInfoDetailsDBservices.GetUserLoginDetailsfromDB();
            _pendingconnectionslistFromDB = this._UserinfoDBServices.GetpendingconnectionsDetailsListID(NId);
        }




        /// <summary>
        /// Blocks the pending connection. It gathers thread ids, builds the payload, checks
        /// connectivity and posts; on success it notifies, deletes locally and navigates. Returns
        /// false when offline or when the server reports failure.
        /// </summary>
        public async Task<bool> calBlockConection()
        {
            bool Response = false;

            string Type = "block";
            string Url = ApiConstants.UpdateConnectionStatusURL;
            JObject m_JObj = new JObject();

            // Thread ids come from the static UserInfoDBServices helper, not from the injected
            // services, filtered by the same NId.
            var details = CynoRex.Services.DataBase.DBServices.UserInfoDBServices.getthreadlistfromPendingconnections(this.NId);

            JArray threadids = new JArray();

            // Each thread becomes an object with a single Threadid key; thread ids 11 and 12 give
            // [{Threadid:11},{Threadid:12}]. An empty thread list sends an empty array.
            for (int i = 0; i < details.Count; i++)
            {
                JObject con = new JObject();
                con.Add("Threadid", details[i].threadid);
                threadids.Add(con);
            }


            // UserId is filled from the record's connecteduserID and ConnectedUserID from its
            // userId. Status 3 is the value this action sends and matches the block branch in
            // SendUserNotification.
            m_JObj.Add("UserId", _pendingconnectionslistFromDB[0].connecteduserID);
            m_JObj.Add("ConnectedUserID", _pendingconnectionslistFromDB[0].userId);
            m_JObj.Add("ConnectionStatusId", 3);
            m_JObj.Add("objThreadIdList", threadids);

            // Connectivity is checked after the payload is built, so an offline call still reads
            // the database but posts nothing.
            if (Utils.CheckInternet().Result)
            {

                SuccessResult ObjTrans = new SuccessResult();

                ObjTrans = await CynoRex.Services.WebApi.WebApiServices.JalriVikApiServices.SaveAll(m_JObj, Url);

                if (ObjTrans.IsSuccessful)
                {
                    // The notification is sent before the local delete. It discards its own
                    // exceptions, so a failed notification does not stop the cleanup.
                    await SendUserNotification(_pendingconnectionslistFromDB[0], Type);
                    // Both deletes share one try, so if the query throws the by-id delete is
                    // skipped; the exception is discarded and the action still returns true.
                    try
                    {
                        // Parameters are passed in swapped order, so this removes rows whose
                        // userId equals the record's connecteduserID and whose connecteduserID
                        // equals its userId. The record itself is then removed by its
                        // connectionid.
                        string Query = "Delete from pendingconnections where userId = ? and connecteduserID = ?";
                        ApiConstants._gbconnection.Execute(Query, _pendingconnectionslistFromDB[0].connecteduserID, _pendingconnectionslistFromDB[0].userId);
                        ApiConstants._gbconnection.Delete<pendingconnections>(_pendingconnectionslistFromDB[0].connectionid);

                    }
                    catch (Exception ex)
                    {
                        ex.ToString();
                    }

                    Response = ObjTrans.IsSuccessful;
                    // Navigation happens only on success, after the local deletes.
                    ShowViewModel<PendingConnectionsViewModel>();
                }
                else
                {

                    Response = false;

                    // The server's message is shown when present; null or empty falls back to the
                    // fixed text.
                    if (ObjTrans.ErrorMessage != null && ObjTrans.ErrorMessage != "")
                    {
                        ReportError(ObjTrans.ErrorMessage.ToString());
                    }
                    else
                    {
                        ReportError("Blocking Failed, Please Try Again...");
                    }
                }

            }
            else
            {
                Response = false;
                ReportError("Please Connect to Internet");
            }




            return Response;
        }



        /// <summary>
        /// Reports the connection as spam with status 4, following the same sequence as
        /// calBlockConection.
        /// </summary>
        public async Task<Boolean> calReportSpam()
        {
            Boolean Response = false;

            string Type = "reportspam";
            string Url = ApiConstants.UpdateConnectionStatusURL;
            JObject m_JObj = new JObject();


            var details = CynoRex.Services.DataBase.DBServices.UserInfoDBServices.getthreadlistfromPendingconnections(this.NId);

            JArray threadids = new JArray();

            for (int i = 0; i < details.Count; i++)
            {
                JObject con = new JObject();
                con.Add("Threadid", details[i].threadid);
                threadids.Add(con);
            }

            m_JObj.Add("UserId", this._pendingconnectionslistFromDB[0].connecteduserID);
            m_JObj.Add("ConnectedUserID", this._pendingconnectionslistFromDB[0].userId);
            m_JObj.Add("ConnectionStatusId", 4);
            m_JObj.Add("objThreadIdList", threadids);

            if (Utils.CheckInternet().Result)
            {

                SuccessResult ObjTrans = new SuccessResult();

                ObjTrans = await CynoRex.Services.WebApi.WebApiServices.JalriVikApiServices.SaveAll(m_JObj, Url);

                if (ObjTrans.IsSuccessful)
                {
                    await SendUserNotification(_pendingconnectionslistFromDB[0], Type);
                    // Here the query delete sits outside the try, so an exception from it
                    // propagates out of the task instead of being discarded. Only the by-id delete
                    // is guarded.
                    String Query = "Delete from pendingconnections where userId = ? and connecteduserID = ?";
                    ApiConstants._gbconnection.Execute(Query, _pendingconnectionslistFromDB[0].connecteduserID, _pendingconnectionslistFromDB[0].userId);
                    try
                    {
                        ApiConstants._gbconnection.Delete<pendingconnections>(_pendingconnectionslistFromDB[0].connectionid);

                    }
                    catch (Exception ex)
                    {
                        ex.Message.ToString();
                    }

                    // Reached only if both deletes ran or the by-id delete's exception was
                    // discarded.
                    Response = ObjTrans.IsSuccessful;
                    ShowViewModel<PendingConnectionsViewModel>();
                }
                else
                {
                    Response = false;
                    if (ObjTrans.ErrorMessage != null && ObjTrans.ErrorMessage != "")
                    {
                        ReportError(ObjTrans.ErrorMessage.ToString());
                    }
                    else
                    {
                        ReportError("ReportSpam Failed, Please Try Again...");
                    }
                }
            }
            else
            {

                Response = false;
                ReportError("Please Connect to Internet");
            }




            return Response;
        }

        /// <summary>
        /// Rejects the connection with status 7, following the same sequence as the other two
        /// actions.
        /// </summary>
        public async Task<Boolean> calRejectConection()
        {
            Boolean Response = false;





            string Type = "reject";
            string Url = ApiConstants.UpdateConnectionStatusURL;
            JObject m_JObj = new JObject();


            var details = CynoRex.Services.DataBase.DBServices.UserInfoDBServices.getthreadlistfromPendingconnections(this.NId);

            JArray threadids = new JArray();

            for (int i = 0; i < details.Count; i++)
            {
                JObject con = new JObject();
                con.Add("Threadid", details[i].threadid);
                threadids.Add(con);
            }

            m_JObj.Add("UserId", this._pendingconnectionslistFromDB[0].connecteduserID);
            m_JObj.Add("ConnectedUserID", this._pendingconnectionslistFromDB[0].userId);
            m_JObj.Add("ConnectionStatusId", 7);
            m_JObj.Add("objThreadIdList", threadids);

            if (Utils.CheckInternet().Result)
            {

                SuccessResult ObjTrans = new SuccessResult();

                ObjTrans = await CynoRex.Services.WebApi.WebApiServices.JalriVikApiServices.SaveAll(m_JObj, Url);
                if (ObjTrans.IsSuccessful)
                {
                    await SendUserNotification(_pendingconnectionslistFromDB[0], Type);
                    // Here each delete has its own try, so the by-id delete still runs if the
                    // query delete throws.
                    try
                    {
                        string Query = "Delete from pendingconnections where userId = ? and connecteduserID = ?";
                        ApiConstants._gbconnection.Execute(Query, _pendingconnectionslistFromDB[0].connecteduserID, _pendingconnectionslistFromDB[0].userId);
                    }
                    catch (Exception ex)
                    {
                        ex.ToString();
                    }

                    try
                    {
                        ApiConstants._gbconnection.Delete<pendingconnections>(_pendingconnectionslistFromDB[0].connectionid);

                    }
                    catch (Exception ex)
                    {
                        ex.Message.ToString();
                    }

                    Response = ObjTrans.IsSuccessful;
                    ShowViewModel<PendingConnectionsViewModel>();
                }
                else
                {
                    Response = false;
                    if (ObjTrans.ErrorMessage != null && ObjTrans.ErrorMessage != "")
                    {
                        ReportError(ObjTrans.ErrorMessage.ToString());
                    }
                    else
                    {
                        ReportError("Rejecting Failed, Please Try Again...");
                    }
                }


            }
            else
            {

                Response = false;
                ReportError("Please Connect to Internet");
            }



            return Response;
        }

        /// <summary>
        /// Builds and posts a push notification for the other user in the pair. The tag, receiver
        /// and sender ids all come from the first cached pending record; the callers pass that same
        /// record.
        /// </summary>
        public async Task SendUserNotification(pendingconnections pendingconnFromDB, string Type)
        {
            try
            {
                JArray to_tag = new JArray();
                // The tag is "U-" followed by the receiver id; for example, connecteduserID 42
                // gives "U-42".
                to_tag.Add("U-" + _pendingconnectionslistFromDB[0].connecteduserID);
                JObject JObjtopicInput = new JObject();
                string NotifUrl = ApiConstants.SendConnectionsNotification;

                // Type selects the message type and status id, matching the values the actions
                // sent to the server. Any other string adds neither key.
                if (Type == "reject")
                {
                    JObjtopicInput.Add("messagetype", "ConReject");
                    JObjtopicInput.Add("ConnStatusId", 7);
                }
                else if (Type == "reportspam")
                {
                    JObjtopicInput.Add("messagetype", "ConRepSpam");
                    JObjtopicInput.Add("ConnStatusId", 4);
                }
                else if (Type == "block")
                {
                    JObjtopicInput.Add("messagetype", "ConBlock");
                    JObjtopicInput.Add("ConnStatusId", 3);
                }

                // The receiver is the record's connecteduserID and the sender is its userId, the
                // same pair the status payload used.
                JObjtopicInput.Add("NotfRecvUserid", _pendingconnectionslistFromDB[0].connecteduserID);
                JObjtopicInput.Add("LogUserid", _pendingconnectionslistFromDB[0].userId);
                JObjtopicInput.Add("RoleID", logindetails[0].roleid);
                JObjtopicInput.Add("to_tag", to_tag);

                // ApiConstants.FirstName is preferred as the sender name; null or empty falls back
                // to the stored username.
                if (ApiConstants.FirstName != null && ApiConstants.FirstName != "")
                {
                    JObjtopicInput.Add("LogUserName", ApiConstants.FirstName);
                }
                else
                {
                    JObjtopicInput.Add("LogUserName", logindetails[0].username);
                }

                await CynoRex.Services.WebApi.WebApiServices.MedicineDeliveryApiServices.SendConnectionsNotification(JObjtopicInput, NotifUrl);

            }
            catch (Exception ex)
            {
                // Any exception is discarded, so the calling action continues to its local
                // cleanup.
                ex.Message.ToString();
            }

        }

        /// <summary>
        /// Resolves IErrorReporter from the MvvmCross container on each call and passes the message
        /// through.
        /// </summary>
        public void ReportError(string error)
        {
            Mvx.Resolve<IErrorReporter>().ReportError(error);
        }
    }
}
