/*
 * Receives GCM push traffic for the Android app and turns it into tray notifications tied to the
 * signed-in user. OnRegistered clears older Azure Notification Hub registrations and then, if the
 * local login table has a row, registers the token under user, type and role tags and saves those
 * ids to shared preferences. OnMessage reads the intent extras into an ObjDelInitate according to
 * messageType and checks the parsed recipient against the first login row. It passes matches and
 * some fallback cases to CreateNotification, which hands off to DialogNotify. DialogNotify writes
 * navigation ids into static ApiConstants fields, picks the activity a tap opens, and posts the
 * notification under the id taken from notifId. The static hub, notificationManager and login list
 * are shared by every instance, and ClearAllNotfications works only after DialogNotify has set the
 * manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Gcm.Client;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Util;
using WindowsAzure.Messaging;
using Android.Graphics;
using Android.Media;
using Java.IO;
using Android.Preferences;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.Services.DataBase.Tables;
using CynoRex.PCLUtils;

namespace CynoRex.Droid.Notifications
{
    /// <summary>
    /// The Service attribute registers the class as an Android service, so the GCM client library
    /// can start it and route registration, message and error callbacks to the overrides below.
    /// </summary>
    [Service]
    public class PushHandlerService : GcmServiceBase
    {
        /// <summary>
        /// Shared statically so ClearAllNotfications can cancel notifications without a service
        /// instance.
        /// </summary>
        public static NotificationManager notificationManager;
        /// <summary>
        /// Only this class can set it, and it does so on each OnRegistered callback using the token
        /// GCM reported, while any code can read it.
        /// </summary>
        public static string RegistrationID { get; private set; }
        /// <summary>
        /// OnRegistered creates it when it is missing and OnUnRegistered replaces it, and because
        /// it is static every service instance in the process uses the same hub client.
        /// </summary>
        private static NotificationHub Hub { get; set; }
        /// <summary>
        /// Rows from the local login table, reloaded from the database before each use;
        /// OnRegistered, OnMessage and DialogNotify all treat element 0 as the signed-in user.
        /// </summary>
        private static List<userlogindetails> _userLoginDetails = new List<userlogindetails>();
        /// <summary>
        /// Holds the UserType of the first login row and is read only to build the "T-" tag during
        /// registration.
        /// </summary>
        string _rolename;

        /// <summary>
        /// The sender id string goes to the GcmServiceBase constructor, which the GCM client
        /// library works with.
        /// </summary>
        public PushHandlerService() : base("YOUR_GCM_SENDER_ID")
        {
            Log.Info("MyBroadcastReceiver-GCM", "PushHandlerService() constructor");
        }       

        /// <summary>
        /// Hands the call straight to the base class, so start handling and the restart result both
        /// come from GcmServiceBase.
        /// </summary>
        [return: GeneratedEnum]
        public override StartCommandResult OnStartCommand(Intent intent, [GeneratedEnum] StartCommandFlags flags, int startId)
        {
            return base.OnStartCommand(intent, flags, startId);
        }

        /// <summary>
        /// Runs when GCM hands the app a registration token. It first stores the token and makes
        /// sure a hub exists, then makes three separate cleanup attempts against older hub
        /// registrations, and last registers afresh with tags when a user is signed in. Each hub
        /// call sits in its own try block, so a failing step, such as a network error, is logged
        /// and the later steps still run.
        /// </summary>
        protected override void OnRegistered(Context context, string registrationId)
        {
            Log.Verbose("MyBroadcastReceiver-GCM", "GCM Registered: " + registrationId);

            // Stored before any hub work, so the token stays readable even if every hub call below
            // fails.
            RegistrationID = registrationId;

            // The hub is created once per process and reused by later registrations.
            if (Hub == null)
            {
                Hub = new NotificationHub("PatientCare-NotificationHub",
                    "Endpoint=sb://notificationhub.example/;SharedAccessKeyName=DefaultListenSharedAccessSignature;SharedAccessKey=YOUR_SHARED_ACCESS_KEY", context);
            }

            // Preferences supply the token saved by an earlier run and receive the user's ids; the
            // editor is committed only on the signed-in path further down.
            ISharedPreferences pref = PreferenceManager.GetDefaultSharedPreferences(context);
            ISharedPreferencesEditor edit = pref.Edit();
            
            //Delete registration id logic.....
            try
            {
                // Results are discarded; these calls only surface GCM client errors into the log.
                GcmClient.IsRegistered(context);
                GcmClient.GetRegistrationId(context);

            }
            catch (Exception ex)
            {
                Log.Error("MyBroadcastReceiver-GCM", ex.Message);
            }

            #region

            try
            {
                // Removes the hub registrations tied to the handle saved from the last Register
                // call in this process before registering again, so the device does not pile up
                // duplicate registrations.
                if (ApiConstants.RegId != "")
                {
                    Hub.UnregisterAll(ApiConstants.RegId);
                }
            }
            catch (Exception ex)
            {
                Log.Error("MyBroadcastReceiver-GCM", ex.Message);
            }

            try
            {
                // The parameterless unregister is attempted in its own try block, so its failure
                // does not stop the preference-based cleanup that follows.
                Hub.Unregister();
            }
            catch (Exception ex)
            {
                Log.Error("MyBroadcastReceiver-GCM", ex.Message);
            }

            try
            {
                // Falls back to the registration id saved in preferences by an earlier run, since
                // the in-memory handle is lost when the process restarts.
                String regIstationId = pref.GetString("registrationId", "");
                // Any exception from this call is only logged, and the tagged registration step
                // below still runs.
                Hub.UnregisterAll(regIstationId);
            }
            catch (Exception ex)
            {
                Log.Error("MyBroadcastReceiver-GCM", ex.Message);
            }
            #endregion
            // Registration only happens when a user is signed in locally; with no login row the
            // device stays unregistered in the hub until the next GCM registration callback.
            try
            {
                _userLoginDetails = UserInfoDBServices.GetUserLoginDetailsDBst();
                if (_userLoginDetails.Count > 0)
                {
                    // The three values are written together and committed with Apply, which saves
                    // them in the background; DialogNotify later reads UserType and UserId back
                    // from the same default preferences.
                    edit.PutString("UserType", _userLoginDetails[0].roleid.ToString()); //Save the user type (Patient,Caretaker,Doctor)
                    edit.PutString("UserId", _userLoginDetails[0].userid.ToString()); // save the userid in SharedPref
                    edit.PutString("registrationId", registrationId); // save registration ID in shared preference                   
                    edit.Apply();
                    // _rolename comes from UserType, not roleid, so the "T-" and "R-" tags carry
                    // two different values for the same user.
                    _rolename = _userLoginDetails[0].UserType.ToString();
                    // Tags let the backend address a device by user ("U-" plus userid), user type
                    // ("T-") and role ("R-" plus roleid), e.g. userid 42 with roleid 3 gives
                    // "U-42" and "R-3".
                    List<string> Tags = new List<string> { "U-" + _userLoginDetails[0].userid.ToString() + "", "T-" + _rolename + "", "R-" + _userLoginDetails[0].roleid.ToString() + "" };//UserId,Usertype
                    // The returned handle is kept so the next registration can unregister it
                    // first.
                    ApiConstants.RegId = Hub.Register(registrationId, Tags.ToArray()).PNSHandle; //we will register with Azure Notification hub
                }
            }
            catch (Exception ex)
            {
                // If the database read or Register throws, ApiConstants.RegId keeps its earlier
                // value, so the next registration unregisters that older handle instead.
                Log.Error("MyBroadcastReceiver-GCM", ex.Message);

            }

        }

        public static void HubUnregister()
        {
        }

        /// <summary>
        /// GCM calls this once for each incoming message. It collects the extras into one
        /// ObjDelInitate and fills the recipient, title and text according to messageType. It then
        /// compares the parsed recipient with the signed-in user and calls CreateNotification only
        /// on a match or for the two "Unknown" fallbacks. The outermost catch swallows everything,
        /// so a message that fails here produces no notification and no log entry.
        /// </summary>
        protected override void OnMessage(Context context, Intent intent)
        {
            try
            {
                Log.Info("MyBroadcastReceiver-GCM", "GCM Message Received!");


                var msg = new StringBuilder();

                // The null guard covers only this dump; later steps read intent.Extras directly,
                // and a null there throws into their own catch blocks.
                if (intent != null && intent.Extras != null)
                {
                    foreach (var key in intent.Extras.KeySet())
                    {
                        // Builds a key=value dump of all extras; it is not used further below.
                        msg.AppendLine(key + "=" + intent.Extras.Get(key).ToString());
                    }
                }

                // This single object carries the fields for every message type, and each branch
                // below fills only the ones its type sends.
                var notifObj = new ObjDelInitate();
                // The context is kept on the object because DialogNotify opens shared preferences
                // through it.
                notifObj.mContext = context;
                try
                {
                    // A missing extra yields null, which Convert.ToInt32 later turns into
                    // notification id 0, so such messages replace one another in the tray.
                    notifObj.notifId = intent.Extras.GetString("notifId");
                }
                catch (Exception Ex)
                {
                    // The exception text is read and thrown away, so a failed lookup only leaves
                    // notifId unset and processing continues.
                    Ex.Message.ToString();
                }

                try
                {
                    _userLoginDetails = UserInfoDBServices.GetUserLoginDetailsDBst();
                    // messageType selects one branch of the chain below. A missing or unrecognised
                    // type matches no branch, which leaves the text unbuilt and the recipient
                    // unparsed.
                    notifObj.messageType = intent.Extras.GetString("messageType");
                    // Each branch parses its ids with int.Parse, so a missing or non-numeric extra
                    // throws and skips the rest of that branch; fields already set keep their
                    // values and the message may stay empty.
                    if (notifObj.messageType == "DelInit")
                    {

                        notifObj.RoleID = int.Parse(intent.Extras.GetString("RoleID"));
                        notifObj.Userid = int.Parse(intent.Extras.GetString("Userid"));

                        notifObj.Orderid = int.Parse(intent.Extras.GetString("Orderid"));
                        notifObj.DeliverPerID = int.Parse(intent.Extras.GetString("DeliverPerID"));

                        notifObj.MedRequestID = int.Parse(intent.Extras.GetString("MedRequestID"));
                        notifObj.PrescID = int.Parse(intent.Extras.GetString("PrescID"));
                        notifObj.PharmaID = int.Parse(intent.Extras.GetString("PharmaID"));
                        notifObj.PharaName = intent.Extras.GetString("PharaName");
                        notifObj.DeliverPerName = intent.Extras.GetString("DeliverPerName");
                        // Example: PharaName "P1", DeliverPerName "D1" and Orderid 17 give "P1 has
                        // Initiated Delivery to D1 and Order no. 17 ". A missing name adds nothing
                        // to the text, because concatenating a null string in C# yields empty
                        // text.
                        notifObj.message = notifObj.PharaName + " has Initiated Delivery to " + notifObj.DeliverPerName + " and Order no. " + notifObj.Orderid + " "; ;
                        notifObj.Title = "Delivery Initiated";
                        string strMsg = notifObj.message;
                    }

                    else if (notifObj.messageType == "DelComp")
                    {
                        notifObj.RoleID = int.Parse(intent.Extras.GetString("RoleID"));
                        notifObj.Userid = int.Parse(intent.Extras.GetString("Userid"));

                        notifObj.Orderid = int.Parse(intent.Extras.GetString("Orderid"));
                        notifObj.DeliverPerID = int.Parse(intent.Extras.GetString("DeliverPerID"));

                        notifObj.MedRequestID = int.Parse(intent.Extras.GetString("MedRequestID"));
                        notifObj.PrescID = int.Parse(intent.Extras.GetString("PrescID"));
                        notifObj.PharmaID = int.Parse(intent.Extras.GetString("PharmaID"));
                        notifObj.PharaName = intent.Extras.GetString("PharaName");
                        notifObj.DeliverPerName = intent.Extras.GetString("DeliverPerName");
                        // The text names only the delivery person, but the order, request and
                        // prescription ids parsed above are still needed by DialogNotify to build
                        // the tap target.
                        notifObj.message = "Order out for delivery with " + notifObj.DeliverPerName + "";
                        notifObj.Title = "Out for Delivery";
                    }
                    else if (notifObj.messageType == "OrdDel")
                    {
                        notifObj.RoleID = int.Parse(intent.Extras.GetString("RoleID"));
                        notifObj.Userid = int.Parse(intent.Extras.GetString("Userid"));

                        notifObj.Orderid = int.Parse(intent.Extras.GetString("Orderid"));
                        notifObj.DeliverPerID = int.Parse(intent.Extras.GetString("DeliverPerID"));

                        notifObj.MedRequestID = int.Parse(intent.Extras.GetString("MedRequestID"));
                        notifObj.PrescID = int.Parse(intent.Extras.GetString("PrescID"));
                        notifObj.PharmaID = int.Parse(intent.Extras.GetString("PharmaID"));
                        notifObj.PharaName = intent.Extras.GetString("PharaName");
                        notifObj.DeliverPerName = intent.Extras.GetString("DeliverPerName");
                        notifObj.message = "Order Delivered with " + notifObj.DeliverPerName + "";
                        notifObj.Title = "Order Delivered";
                    }
                    else if (notifObj.messageType == "UnDel")
                    {
                        notifObj.RoleID = int.Parse(intent.Extras.GetString("RoleID"));
                        notifObj.Userid = int.Parse(intent.Extras.GetString("Userid"));

                        notifObj.Orderid = int.Parse(intent.Extras.GetString("Orderid"));
                        notifObj.DeliverPerID = int.Parse(intent.Extras.GetString("DeliverPerID"));

                        notifObj.MedRequestID = int.Parse(intent.Extras.GetString("MedRequestID"));
                        notifObj.PrescID = int.Parse(intent.Extras.GetString("PrescID"));

                        notifObj.Reason = intent.Extras.GetString("Reason");
                        notifObj.PharmaID = int.Parse(intent.Extras.GetString("PharmaID"));
                        notifObj.PharaName = intent.Extras.GetString("PharaName");
                        notifObj.DeliverPerName = intent.Extras.GetString("DeliverPerName");
                        // Example: Reason "address not found", DeliverPerName "D1" and Orderid 9
                        // give "Your order is undelivered due to address not found by D1 and Order
                        // no. 9".
                        notifObj.message = "Your order is undelivered due to " + notifObj.Reason + " by " + notifObj.DeliverPerName + " and Order no. " + notifObj.Orderid + "";
                        notifObj.Title = "Order UnDelivered";
                    }
                    #region Pharmacy Order Notification

                    else if (notifObj.messageType == "OrderRes")
                    {

                        // OrderRes reads no Orderid or DeliverPerID, so this branch never sets
                        // those two fields.
                        notifObj.RoleID = int.Parse(intent.Extras.GetString("RoleID"));
                        notifObj.Userid = int.Parse(intent.Extras.GetString("Userid"));
                        notifObj.MedRequestID = int.Parse(intent.Extras.GetString("MedRequestID"));
                        notifObj.PrescID = int.Parse(intent.Extras.GetString("PrescID"));
                        notifObj.PharmaID = int.Parse(intent.Extras.GetString("PharmaID"));
                        notifObj.PharaName = intent.Extras.GetString("PharaName");
                        // Example: PharaName "P1" gives "Your Order has Responded by P1".
                        notifObj.message = "Your Order has Responded by " + notifObj.PharaName;
                        notifObj.Title = "Order Responded";
                    }
                    else if (notifObj.messageType == "OrderArchived")
                    {
                        notifObj.RoleID = int.Parse(intent.Extras.GetString("RoleID"));
                        notifObj.Userid = int.Parse(intent.Extras.GetString("Userid"));

                        notifObj.Orderid = int.Parse(intent.Extras.GetString("Orderid"));
                        notifObj.DeliverPerID = int.Parse(intent.Extras.GetString("DeliverPerID"));

                        notifObj.MedRequestID = int.Parse(intent.Extras.GetString("MedRequestID"));
                        notifObj.PrescID = int.Parse(intent.Extras.GetString("PrescID"));

                        notifObj.Reason = intent.Extras.GetString("Reason");
                        notifObj.PharmaID = int.Parse(intent.Extras.GetString("PharmaID"));
                        notifObj.PharaName = intent.Extras.GetString("PharaName");
                        notifObj.DeliverPerName = intent.Extras.GetString("DeliverPerName");
                        // The delivery, reason and order ids are parsed as well, but the text uses
                        // only PharaName; the ids serve DialogNotify's navigation.
                        notifObj.message = "Order was Archived by " + notifObj.PharaName;
                        notifObj.Title = "Order Archived";
                    }
                    #endregion

                    #region Pharmacy Order Reject Notification         
                    else if (notifObj.messageType == "OrderRejected")
                    {
                        notifObj.RoleID = int.Parse(intent.Extras.GetString("RoleID"));
                        notifObj.Userid = int.Parse(intent.Extras.GetString("Userid"));

                        notifObj.Orderid = int.Parse(intent.Extras.GetString("Orderid"));
                        notifObj.DeliverPerID = int.Parse(intent.Extras.GetString("DeliverPerID"));

                        notifObj.MedRequestID = int.Parse(intent.Extras.GetString("MedRequestID"));
                        notifObj.PrescID = int.Parse(intent.Extras.GetString("PrescID"));

                        notifObj.Reason = intent.Extras.GetString("Reason");
                        notifObj.PharmaID = int.Parse(intent.Extras.GetString("PharmaID"));
                        notifObj.PharaName = intent.Extras.GetString("PharaName");
                        notifObj.DeliverPerName = intent.Extras.GetString("DeliverPerName");
                        notifObj.message = "Order was Rejected by " + notifObj.PharaName;
                        notifObj.Title = "Order Archived";
                    }
                    #endregion

                    #region Admin Order Notification
                    else if (notifObj.messageType == "OrdArchPhar")
                    {
                        // Admin types read MedResponseID and parse RoleID last. Because parsing
                        // runs in order, a bad RoleID leaves Userid already set but the text
                        // unbuilt, which leads to the "Unknown message details" path below when
                        // the user matches.
                        notifObj.Userid = int.Parse(intent.Extras.GetString("Userid"));
                        notifObj.MedRequestID = int.Parse(intent.Extras.GetString("MedRequestID"));
                        notifObj.MedResponseID = int.Parse(intent.Extras.GetString("MedResponseID"));
                        notifObj.PharmaID = int.Parse(intent.Extras.GetString("PharmaID"));
                        notifObj.PharaName = intent.Extras.GetString("PharaName");
                        notifObj.RoleID = int.Parse(intent.Extras.GetString("RoleID"));
                        notifObj.message = "Order was Archeived by " + notifObj.PharaName;
                        notifObj.Title = "Order Archived";
                    }
                    #endregion

                    #region Admin Order Reject Notification
                    else if (notifObj.messageType == "OrdRejPhar")
                    {
                        notifObj.Userid = int.Parse(intent.Extras.GetString("Userid"));
                        notifObj.Orderid = int.Parse(intent.Extras.GetString("Orderid"));
                        notifObj.MedRequestID = int.Parse(intent.Extras.GetString("MedRequestID"));
                        // This type takes its reason from "PharmacyRejectReason", unlike the other
                        // types, which read "Reason".
                        notifObj.Reason = intent.Extras.GetString("PharmacyRejectReason");
                        notifObj.PharmaID = int.Parse(intent.Extras.GetString("PharmaID"));
                        notifObj.PharaName = intent.Extras.GetString("PharaName");
                        notifObj.RoleID = int.Parse(intent.Extras.GetString("RoleID"));
                        // Example: PharaName "P1" and reason "out of stock" give "Order was
                        // Rejected by P1 for reason out of stock".
                        notifObj.message = "Order was Rejected by " + notifObj.PharaName + " for reason " + notifObj.Reason;
                        notifObj.Title = "Order Rejected";
                    }
                    #endregion 
                    #region Medicine Remainder Notification
                    else if (notifObj.messageType == "MedicineTime")
                    {

                        notifObj.RoleID = int.Parse(intent.Extras.GetString("RoleID"));
                        notifObj.Userid = int.Parse(intent.Extras.GetString("Userid"));                       
                        notifObj.MedicineName = intent.Extras.GetString("MedicineName");
                        notifObj.MedicineScheduleTime = intent.Extras.GetString("MedicineScheduleTime");
                        notifObj.MedicineScheduleDate = intent.Extras.GetString("MedicineScheduleDate");
                        // The schedule id is the only value parsed here; the time and date stay as
                        // the strings received.
                        notifObj.MedicineScheduleId = int.Parse(intent.Extras.GetString("MedicineScheduleId"));
                        // The text names only the medicine and does not use MedicineScheduleTime
                        // or MedicineScheduleDate.
                        notifObj.message = "Take Medicne " + notifObj.MedicineName + " After 15 minutes";
                        notifObj.Title = "Medcine Remainder";
                    }
                    #endregion

                    #region Connections Notifications
                    else if (notifObj.messageType == "ConAdd")
                    {
                        notifObj.RoleID = int.Parse(intent.Extras.GetString("RoleID"));

                        // ConAdd reads no recipient extra, so Userid is set only by the
                        // mobile-number match below.
                        notifObj.UserName = intent.Extras.GetString("UserName");
                        // SendUserName and SendContactNumber both read the same
                        // "SentUserNameCntNum" key, so the comparison below matches the mobile
                        // number against that combined value.
                        notifObj.SendUserName = intent.Extras.GetString("SentUserNameCntNum");
                        notifObj.SendContactNumber = intent.Extras.GetString("SentUserNameCntNum");
                        notifObj.message = notifObj.UserName + " had sent you connecting request";
                        notifObj.Title = "Connection Pending";

                        // Indexes the first login row without a count check; with no signed-in
                        // user this throws and the outer catch drops the message before any
                        // notification is built.
                        if (notifObj.SendContactNumber == _userLoginDetails[0].MobileNumber)
                        {
                            notifObj.Userid = _userLoginDetails[0].userid;

                        }
                    }
                    else if (notifObj.messageType == "ConAddMult")
                    {
                        notifObj.RoleID = int.Parse(intent.Extras.GetString("RoleID"));

                        notifObj.UserName = intent.Extras.GetString("UserName");
                        // Unlike ConAdd, this type reads only the contact number and does not fill
                        // SendUserName.
                        notifObj.SendContactNumber = intent.Extras.GetString("SentUserNameCntNum");
                        notifObj.message = notifObj.UserName + " had sent you connecting request";
                        notifObj.Title = "Connection Pending";

                        // This is the same unguarded first-row read as in ConAdd, so having no
                        // signed-in user ends processing here as well.
                        if (notifObj.SendContactNumber == _userLoginDetails[0].MobileNumber)
                        {
                            notifObj.Userid = _userLoginDetails[0].userid;

                        }
                        else
                        {
                            // A number that does not match falls back to the "Userid" extra, so
                            // the request can still reach a recipient other than the device's own
                            // number owner.
                            notifObj.Userid = int.Parse(intent.Extras.GetString("Userid"));
                        }
                    }
                    else if (notifObj.messageType == "ConReject")
                    {
                        notifObj.RoleID = int.Parse(intent.Extras.GetString("RoleID"));

                        notifObj.LogUserName = intent.Extras.GetString("LogUserName");
                        notifObj.ConnStatusId = int.Parse(intent.Extras.GetString("ConnStatusId"));
                        // Connection-status types take the recipient from "NotfRecvUserid", not
                        // from "Userid".
                        notifObj.Userid = int.Parse(intent.Extras.GetString("NotfRecvUserid"));
                        notifObj.message = notifObj.LogUserName + " had rejected your connection request";
                        notifObj.Title = "Connection Rejected";
                    }
                    else if (notifObj.messageType == "ConRepSpam")
                    {
                        notifObj.RoleID = int.Parse(intent.Extras.GetString("RoleID"));

                        notifObj.LogUserName = intent.Extras.GetString("LogUserName");
                        notifObj.ConnStatusId = int.Parse(intent.Extras.GetString("ConnStatusId"));
                        notifObj.Userid = int.Parse(intent.Extras.GetString("NotfRecvUserid"));
                        notifObj.message = notifObj.LogUserName + " reported as spam of connection request";
                        notifObj.Title = "Connection ReportSpam";
                    }
                    else if (notifObj.messageType == "ConBlock")
                    {
                        notifObj.RoleID = int.Parse(intent.Extras.GetString("RoleID"));

                        notifObj.LogUserName = intent.Extras.GetString("LogUserName");
                        notifObj.ConnStatusId = int.Parse(intent.Extras.GetString("ConnStatusId"));
                        notifObj.Userid = int.Parse(intent.Extras.GetString("NotfRecvUserid"));
                        notifObj.message = notifObj.LogUserName + " had block your connection request";
                        notifObj.Title = "Connection Blocked";
                    }
                    else if (notifObj.messageType == "Connected")
                    {
                        notifObj.RoleID = int.Parse(intent.Extras.GetString("RoleID"));

                        notifObj.LogUserName = intent.Extras.GetString("LogUserName");
                        notifObj.ConnStatusId = int.Parse(intent.Extras.GetString("ConnStatusId"));
                        notifObj.Userid = int.Parse(intent.Extras.GetString("NotfRecvUserid"));
                        notifObj.message = notifObj.LogUserName + " had accepted your connection request";
                        notifObj.Title = "Connection Accepted";

                    }
                    else if (notifObj.messageType == "ConUnBlo")
                    {
                        // Only the receiving side ("No") gets text and a Userid; for the sender
                        // Userid stays 0, which leads to an "Unknown User details" notification
                        // below.
                        notifObj.IsSender = intent.Extras.GetString("IsSender");
                        // The comparison is exact and case-sensitive, so any other value,
                        // including null, skips the whole branch.
                        if (notifObj.IsSender == "No")
                        {
                            notifObj.RoleID = int.Parse(intent.Extras.GetString("RoleID"));

                            notifObj.LogUserName = intent.Extras.GetString("LogUserName");
                            notifObj.ConnStatusId = int.Parse(intent.Extras.GetString("ConnStatusId"));
                            notifObj.Userid = int.Parse(intent.Extras.GetString("NotfRecvUserid"));
                            notifObj.message = notifObj.LogUserName + " had UnBlocked your connection request";
                            notifObj.Title = "Connection UnBlocked";
                        }
                    }
                    else if (notifObj.messageType == "ConRemov")
                    {
                        notifObj.IsSender = intent.Extras.GetString("IsSender");
                        // This follows the ConUnBlo rule: only the receiving side gets text and a
                        // recipient.
                        if (notifObj.IsSender == "No")
                        {
                            notifObj.RoleID = int.Parse(intent.Extras.GetString("RoleID"));

                            notifObj.LogUserName = intent.Extras.GetString("LogUserName");
                            notifObj.ConnStatusId = int.Parse(intent.Extras.GetString("ConnStatusId"));
                            notifObj.Userid = int.Parse(intent.Extras.GetString("NotfRecvUserid"));
                            notifObj.message = notifObj.LogUserName + " had removed you from connections";
                            notifObj.Title = "Connection Removed";
                        }
                    }
                    #endregion
                }
                catch (Exception Ex)
                {
                    Ex.Message.ToString();
                }

                // Reloaded here because the parse block above may have thrown before its own load,
                // leaving a stale list from an earlier message.
                _userLoginDetails = UserInfoDBServices.GetUserLoginDetailsDBst();

                // Gates everything on a signed-in user; with no login row the message is dropped
                // whatever was parsed.
                if (_userLoginDetails != null)
                {
                    if (_userLoginDetails.Count > 0)
                    {
                        // Cases, traced: Userid 42 when the signed-in user is 42 shows the
                        // notification; Userid 42 when the user is 7 shows nothing; Userid 0 or a
                        // negative parsed value goes to the else branch and shows "Unknown User
                        // details" unless the type is ConAdd.
                        if (notifObj.Userid > 0)
                        {
                            // Only the signed-in user sees the notification, even though the
                            // device is registered under role and type tags that other users'
                            // messages may also target.
                            if (notifObj.Userid == _userLoginDetails[0].userid)
                            {
                                // A recipient match with an empty message still raises a
                                // notification, with a placeholder text instead of a blank title.
                                if (!string.IsNullOrEmpty(notifObj.message))
                                {
                                    CreateNotification(notifObj);
                               }
                            else
                            {
                                // Example: an OrdArchPhar message whose RoleID fails to parse
                                // still has the matching Userid, so it reaches this line and shows
                                // the placeholder text.
                                notifObj.message = "Unknown message details";
                                CreateNotification(notifObj);
                            }                          
                            }
                        }
                        else
                        {
                            // Userid stays 0 when no recipient id was parsed; ConAdd is exempt
                            // because it only sets Userid when the sender contact number equals
                            // the signed-in user's mobile number, so a mismatch there is silently
                            // dropped rather than shown as "Unknown User details".
                            if (notifObj.messageType != "ConAdd")
                            {
                                // Any text a branch built is overwritten here, for example a
                                // ConUnBlo or ConRemov message on the sender side.
                                notifObj.message = "Unknown User details";
                                CreateNotification(notifObj);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Drops the single literal shown in the condition and passes every other message on to
        /// DialogNotify unchanged.
        /// </summary>
        private void CreateNotification(ObjDelInitate notiObj)
        {
            // Suppresses the registration confirmation text so it never shows as a notification.
            if (notiObj.message != "The device has been Registered!")
            {             
                DialogNotify(notiObj);
            }

        }

        /// <summary>
        /// Picks the activity a tap opens based on messageType and writes the ids that activity
        /// reads into static ApiConstants, then builds and posts the notification. Failures in
        /// building or posting are swallowed by the nested try blocks, so the caller gets no signal
        /// that nothing appeared.
        /// </summary>
        protected void DialogNotify(ObjDelInitate recieveNotif)
        {
            try
            {
                try
                {
                    // Refreshes the login list that gates the navigation setup below; if this read
                    // throws, the list loaded in OnMessage stays in use.
                    _userLoginDetails = UserInfoDBServices.GetUserLoginDetailsDBst();
                    ISharedPreferences pref = PreferenceManager.GetDefaultSharedPreferences(recieveNotif.mContext);
                    String type = pref.GetString("UserType", "");
                    String id = pref.GetString("UserId", "");
                }
                catch (Exception Ex)
                {
                    string str = Ex.Message.ToString();
                }

                // An empty intent stays in place for message types with no screen, so tapping such
                // a notification opens nothing specific.
                Intent resultIntent = new Intent();


                // Navigation values are set only when a user is signed in; without one the
                // notification is still posted, with the empty intent.
                if (_userLoginDetails != null)
                {
                    if (_userLoginDetails.Count > 0)
                    {
                        // Static ApiConstants values carry the order and request ids to the screen
                        // the notification opens, so they must be set before the intent fires and
                        // are overwritten by the next notification.
                        ApiConstants.FromNotify = true;
                        // Each order branch copies MedRequestID into both PharmacyRespondID and
                        // OrderRequestID and PrescID into MyMedicineId, so the screen opens on the
                        // request the notification refers to.
                        if (recieveNotif.messageType == "OrderRes")
                        {
                            ApiConstants.PharmacyRespondID = recieveNotif.MedRequestID;
                            ApiConstants.MyMedicineId = recieveNotif.PrescID;
                            ApiConstants.OrderRequestID = recieveNotif.MedRequestID;

                            // 0 tells the responded pharmacies screen to show the responded state;
                            // the delivery types below use 1.
                            ApiConstants.FromOrdersTab = 0; //Means he already Responded
                            resultIntent = new Intent(this, typeof(Views.OrderMedicines.RespondedPharmaciesListView));
                        }
                        else if (recieveNotif.messageType == "DelInit")
                        {
                            // The delivery types also set ApiConstants.MedRequestID, which the
                            // OrderRes, OrderArchived and OrderRejected branches leave as they
                            // were.
                            ApiConstants.PharmacyRespondID = recieveNotif.MedRequestID;
                            ApiConstants.MyMedicineId = recieveNotif.PrescID;
                            ApiConstants.MedRequestID = recieveNotif.MedRequestID;
                            ApiConstants.OrderRequestID = recieveNotif.MedRequestID;

                            ApiConstants.FromOrdersTab = 1; //Means he already Delivered
                            resultIntent = new Intent(this, typeof(Views.OrderMedicines.RespondedPharmaciesListView));
                        }
                        else if (recieveNotif.messageType == "DelComp")
                        {
                            ApiConstants.PharmacyRespondID = recieveNotif.MedRequestID;
                            ApiConstants.MyMedicineId = recieveNotif.PrescID;
                            ApiConstants.MedRequestID = recieveNotif.MedRequestID;
                            ApiConstants.OrderRequestID = recieveNotif.MedRequestID;

                            ApiConstants.FromOrdersTab = 1; //Means he already Delivered
                            resultIntent = new Intent(this, typeof(Views.OrderMedicines.RespondedPharmaciesListView));
                        }
                        else if (recieveNotif.messageType == "OrdDel")
                        {
                            ApiConstants.PharmacyRespondID = recieveNotif.MedRequestID;
                            ApiConstants.MyMedicineId = recieveNotif.PrescID;
                            ApiConstants.MedRequestID = recieveNotif.MedRequestID;
                            ApiConstants.OrderRequestID = recieveNotif.MedRequestID;

                            ApiConstants.FromOrdersTab = 1; //Means he already Delivered
                            resultIntent = new Intent(this, typeof(Views.OrderMedicines.RespondedPharmaciesListView));
                        }
                        else if (recieveNotif.messageType == "UnDel")
                        {
                            ApiConstants.PharmacyRespondID = recieveNotif.MedRequestID;
                            ApiConstants.MyMedicineId = recieveNotif.PrescID;
                            ApiConstants.MedRequestID = recieveNotif.MedRequestID;
                            ApiConstants.OrderRequestID = recieveNotif.MedRequestID;

                            ApiConstants.FromOrdersTab = 1; //Means he already Delivered
                            resultIntent = new Intent(this, typeof(Views.OrderMedicines.RespondedPharmaciesListView));
                        }
                        else if (recieveNotif.messageType == "OrderArchived")
                        {
                            ApiConstants.PharmacyRespondID = recieveNotif.MedRequestID;
                            ApiConstants.MyMedicineId = recieveNotif.PrescID;
                            ApiConstants.OrderRequestID = recieveNotif.MedRequestID;
                            // OrderArchived and OrderRejected do not touch FromOrdersTab, so it
                            // keeps whatever value an earlier notification set.
                            resultIntent = new Intent(this, typeof(Views.OrderMedicines.RespondedPharmaciesListView));
                           
                        }
                        else if (recieveNotif.messageType == "OrderRejected")
                        {
                            ApiConstants.PharmacyRespondID = recieveNotif.MedRequestID;
                            ApiConstants.MyMedicineId = recieveNotif.PrescID;
                            ApiConstants.OrderRequestID = recieveNotif.MedRequestID;
                            resultIntent = new Intent(this, typeof(Views.OrderMedicines.RespondedPharmaciesListView));
                        }

                        else if (recieveNotif.messageType == "MedicineTime")
                        {
                            //We are going to Take to schedule medicine home screen
                           
                            resultIntent = new Intent(this, typeof(Views.MyScheduleMedicineView));
                        }
                        else if (recieveNotif.messageType == "ConAdd" || recieveNotif.messageType == "ConAddMult" ||
                                            recieveNotif.messageType == "ConReject" || recieveNotif.messageType == "ConRepSpam" ||
                                            recieveNotif.messageType == "ConBlock" || recieveNotif.messageType == "Connected" ||
                                            recieveNotif.messageType == "ConUnBlo" || recieveNotif.messageType == "ConRemov"
                                            )
                        {
                            // Opens the connections screen on its second tab.
                            ApiConstants.Tabselected = 1;
                            // All eight connection types open the same screen and pass it no ids;
                            // the screen is chosen only by type.
                            resultIntent = new Intent(this, typeof(Views.MyConnections.ConnectionsView));
                        }
                    }
                }
                
            // The vibration pattern waits 1000 ms and then vibrates for 1000 ms, and the sound is
            // the device's default notification ringtone.
            try
                {
                    // The title shows the message text and the expanded text shows the title, with
                    // the raw message type as content text.
                    Notification note = new Notification.Builder(this)
                    .SetContentTitle(recieveNotif.message)
                    .SetStyle(new Notification.BigTextStyle().BigText(recieveNotif.Title)) // To increase the lines in Notification
                    .SetContentText(recieveNotif.messageType)                   
                    .SetSound(RingtoneManager.GetDefaultUri(RingtoneType.Notification))
                    .SetVibrate(new long[] { 1000, 1000 })
                    .SetWhen(Java.Lang.JavaSystem.CurrentTimeMillis())
                    .SetSmallIcon(Resource.Drawable.ic_stat_onesignal_default)
                    .Build();

                    // Get the notification manager:
                    notificationManager = GetSystemService(Context.NotificationService) as NotificationManager; //For Multiple Notifications
                    // Cancels the notification once the user taps it.
                    note.Flags = NotificationFlags.AutoCancel;

                    // Attaches the tap target; request code 0 with no flags means every
                    // notification shares one pending intent slot for the same target activity.
                    note.SetLatestEventInfo(this, recieveNotif.Title, recieveNotif.message, PendingIntent.GetActivity(this, 0, resultIntent, 0)); 

               //  Publish the notification:
                   int NotificationId = Convert.ToInt32(recieveNotif.notifId);
                   // Example: notifId "12" posts under id 12, and a later message with notifId
                   // "12" replaces it in the tray. A non-numeric notifId makes Convert.ToInt32
                   // throw, and the catch below swallows it, so nothing is posted.
                   notificationManager.Notify(NotificationId, note); 
                }

                catch (Exception Ex)
                {
                    Ex.Message.ToString();
                }
            }
            catch (Exception Ex)
            {
                Ex.Message.ToString();
            }

        }

        /// <summary>
        /// Depends on a notification having been shown in this process, since notificationManager
        /// is only assigned in DialogNotify; before that the call throws and is swallowed.
        /// </summary>
        public static void ClearAllNotfications()
        {
            try
            {
                notificationManager.CancelAll();
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Runs when GCM reports that the device is unregistered, and removes all hub registrations
        /// under the token passed to it.
        /// </summary>
        protected override void OnUnRegistered(Context context, string registrationId)
        {
            Log.Verbose("MyBroadcastReceiver-GCM", "GCM Unregistered: " + registrationId);

            // A new hub is created on every unregister callback because this can run in a process
            // where OnRegistered never set one.
            Hub = new NotificationHub("PatientCare-NotificationHub", "Endpoint=sb://notificationhub.example/;SharedAccessKeyName=DefaultListenSharedAccessSignature;SharedAccessKey=YOUR_SHARED_ACCESS_KEY", context);
            // An empty id is skipped so no unregister call is sent without a handle.
            if (registrationId != "")
            {
                Hub.UnregisterAll(registrationId);
            }
        }

        /// <summary>
        /// Logs the error id and returns the base class's answer unchanged, so the GCM client
        /// library's default handling decides what happens next.
        /// </summary>
        protected override bool OnRecoverableError(Context context, string errorId)
        {
            Log.Warn("MyBroadcastReceiver-GCM", "Recoverable Error: " + errorId);

            return base.OnRecoverableError(context, errorId);
        }

        protected override void OnError(Context context, string errorId)
        {
            // Non-recoverable GCM errors are only logged here; this method changes no state and
            // asks for no retry.
            Log.Error("MyBroadcastReceiver-GCM", "GCM Error: " + errorId);
        }

    }

    /// <summary>
    /// A plain property holder that pairs a context and a SeekAdviceObj with a message's text, type
    /// and notification id; it has no behaviour of its own.
    /// </summary>
    public class NotifRecieveObj
    {
        public Context mContext { get; set; }
        public SeekAdviceObj seakObj { get; set; }
        public string message { get; set; }
        public string messageType { get; set; }
        public string notifId { get; set; }

    }

}
