/*
 * Loads the signed-in user's notification list for display, preferring fresh server data and
 * falling back to the local table. GetUserNotifyListAsync builds the request from the first stored
 * login row and a refresh timestamp, then calls the notification API. It either passes the
 * response to BindAPIData, which turns recognised statuses into sentences and stores them, or
 * reloads the stored list directly. Every path that fills GetNotifyListdb also sets
 * NotificationText and NotiTextView together, so the view gets either rows or a "No notifications"
 * message. ApiConstants.RefTime is shared static state: the next fetch uses it once, and it is
 * cleared when leaving for the home screen.
 */
#region Using Directives
using System;
using System.Windows.Input;
using CynoRex.PCLUtils;
using CynoRex.ViewModels.Base;
using MvvmCross.Core.ViewModels;
using CynoRex.Services.DataBase;
using CynoRex.Services.DataBase.Tables;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using System.Linq;
using CynoRex.Models;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.Services.WebApi.WebApiServices;
#endregion

namespace CynoRex.ViewModels.Notifications
{
    public class NotifiListViewModel : MvxViewModel
    {
        public readonly LastRefreshDBServices _lastRefreshDBServices;
        /// <summary>
        /// Filled from the local user table at the start of each fetch. Only its first row is read:
        /// its userid goes into the request, and its roleid and userid are stamped on every stored
        /// notification.
        /// </summary>
        public List<userlogindetails> LogindetailsFromDb = new List<userlogindetails>();

        /// <summary>
        /// Holds the last API response. It is replaced on every online fetch and may be null when
        /// the service returns nothing.
        /// </summary>
        GetNotifyListModel NotificationListAPI = new GetNotifyListModel();
        List<notifylist> getnotifylistdb = new List<notifylist>();
        /// <summary>
        /// Bound list. Each load reverses the database rows in place after the assignment, so the
        /// view sees them in the opposite order to the one the query returns.
        /// </summary>
        public List<notifylist> GetNotifyListdb
        {
            get { return getnotifylistdb; }
            set { getnotifylistdb = value; RaisePropertyChanged(() => GetNotifyListdb); }
        }

      



        #region COMMANDS

        private MvxCommand<notifylist> _NotifListClickCommand;

        public ICommand NotifListClickCommand
        {
            get
            {
                // Created on first read and then reused, so every binding gets the same command
                // instance.
                _NotifListClickCommand = _NotifListClickCommand ?? new MvxCommand<notifylist>(GotoNotifList);
                return _NotifListClickCommand;
            }
        }

        public void GotoNotifList(notifylist item)
        {
        }

        #endregion



        #region DATA BINDING

       

        private string _NotificationText;

        public string NotificationText
        {
            get
            {
                return _NotificationText;
            }
            set
            {
                _NotificationText = value;
                RaisePropertyChanged(() => NotificationText);
            }
        }
       
        #endregion

        /// <summary>
        /// Returns true when the API answered with nothing new, or with items that BindAPIData
        /// turned into at least one notification. Returns false when no login row exists, the
        /// device is offline, an exception is caught, or the response holds items but none has a
        /// recognised status; in that last case the bound list is not reloaded.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> GetUserNotifyListAsync()
        {
            bool result = false;
            LogindetailsFromDb = UserInfoDBServices.GetUserLoginDetailsDBst();
            // With no stored login, nothing is requested, the bound list and message are left as
            // they were, and the method returns false.
            if (LogindetailsFromDb.Count > 0)
            {

                var requestUri = ApiConstants.GetPatientNotifyCountList;
                JObject requestdata = new JObject();
                requestdata.Add("UserId", LogindetailsFromDb[0].userid);
                requestdata.Add("LanguageType", "English");
                requestdata.Add("Type", "List");

                // A RefTime value takes priority and is cleared after one use, so later calls fall
                // back to the stored last-refresh date read with id 207. The literal string "null"
                // counts as empty, the same as null or "".
                if (ApiConstants.RefTime != "" && ApiConstants.RefTime != null && ApiConstants.RefTime != "null")
                {
                    requestdata.Add("RefreshDateTime", ApiConstants.RefTime);
                    ApiConstants.RefTime = "";
                }
                else
                {
                    requestdata.Add("RefreshDateTime", LastRefreshDBServices.SelectWithApiID_V1(207)[0].lastupdateddate);
                }

                
                // The connectivity check blocks on its task's Result instead of awaiting it.
                if (Utils.CheckInternet().Result)
                {
                    try
                    {
                        NotificationListAPI = await GetUserLoginDetailsApiServices.GetUserNotifyfromAPI(requestdata, requestUri);
                        if (NotificationListAPI != null)
                        {
                            // Any one of the three response lists having entries sends the whole
                            // response through BindAPIData. Otherwise the locally stored list is
                            // shown unchanged and the call still counts as a success.
                            if ((NotificationListAPI.objNotifyMediResponseist.Count > 0 && NotificationListAPI.objNotifyMediResponseist != null) || (NotificationListAPI.ObjNotifyPharmacyOrderList.Count > 0 && NotificationListAPI.ObjNotifyPharmacyOrderList != null) || (NotificationListAPI.objNotifyPharmaMediRequestList.Count > 0 && NotificationListAPI.objNotifyPharmaMediRequestList != null))
                            {
                                result = BindAPIData(NotificationListAPI);
                            }
                            else
                            {
                                GetNotifyListdb = UserInfoDBServices.GetUserNotifyListDB(LogindetailsFromDb[0].userid);
                                GetNotifyListdb.Reverse();
                                if (GetNotifyListdb.Count > 0)
                                {
                                    NotificationText = "";
                                    NotiTextView = false;
                                }
                                else
                                {
                                    NotificationText = "No notifications";
                                    NotiTextView = true;
                                }
                                result = true;
                            }
                        }
                        else
                        {
                            // A null response is treated like an empty one: the stored rows are
                            // shown and the result is true.
                            GetNotifyListdb = UserInfoDBServices.GetUserNotifyListDB(LogindetailsFromDb[0].userid);
                            GetNotifyListdb.Reverse();
                            if (GetNotifyListdb.Count > 0)
                            {
                                NotificationText = "";
                                NotiTextView = false;
                            }
                            else
                            {
                                NotificationText = "No notifications";
                                NotiTextView = true;
                            }
                            result = true;
                        }
                    }
                    catch (Exception Ex)
                    {
                        // The exception is swallowed. The message is read into a local but not
                        // reported, result stays false and the bound list keeps its previous
                        // contents.
                        var Err = Ex.Message.ToString();
                    }
                }
                else
                {
                    // Offline, the stored list is still shown and the empty-state flag updated,
                    // but the method returns false and reports the connection message.
                    result = false;
                    GetNotifyListdb = UserInfoDBServices.GetUserNotifyListDB(LogindetailsFromDb[0].userid);
                    GetNotifyListdb.Reverse();
                    if(GetNotifyListdb.Count >0)
                    {
                        NotificationText = "";
                        NotiTextView = false;
                    }
                    else
                    {
                        NotificationText = "No notifications";
                        NotiTextView = true;
                    }
                    ReportError("Please Check Internet...");
                }


            }
            return result;
        }

        /// <summary>
        /// Resolves IErrorReporter from the MvvmCross container on each call, so a registration
        /// must exist before any error path runs.
        /// </summary>
        public void ReportError(string error)
        {
            MvvmCross.Platform.Mvx.Resolve<IErrorReporter>().ReportError(error);
        }

        /// <summary>
        /// Turns each API item whose Status exactly matches one of the listed strings into a
        /// sentence for the local notification table; items with any other status are skipped. For
        /// example, a pharmacy order with Status "Out For Delivery", DeliveryPersonName "Courier
        /// A", OrderID 12 and RequestName "Fever" becomes "Your order is Out For Delivery with
        /// Courier A and Order no: 12 and Request : Fever".
        /// </summary>
        private bool BindAPIData(GetNotifyListModel NotifyListAPI)
        {
            bool InsertNotificationresult = false;
            List<ListOfNotifyModel> insertlist = new List<ListOfNotifyModel>();
            // All three response lists are read for Count here, so each must be non-null when this
            // method is called.
            if (NotifyListAPI.ObjNotifyPharmacyOrderList.Count > 0)
            {
                foreach (ObjNotifyPharmacyOrderList Item in NotifyListAPI.ObjNotifyPharmacyOrderList)
                {
                    ListOfNotifyModel notifmodel = new ListOfNotifyModel();
                    if (Item.Status.ToString() == "Delivery Initiated")
                    {
                        notifmodel.Notification = Item.PharmacyName + " has Initiated Delivery to " + Item.DeliveryPersonName + " and Order no: " + Item.OrderID + " and Request : " + Item.RequestName;
                        // Role and user ids come from the login row loaded by
                        // GetUserNotifyListAsync, which must have run first with at least one row.
                        notifmodel.RoleID = LogindetailsFromDb[0].roleid;
                        notifmodel.UserID = LogindetailsFromDb[0].userid;
                        insertlist.Add(notifmodel);
                    }
                    else if (Item.Status.ToString() == "Out For Delivery")
                    {
                        notifmodel.Notification = "Your order is " + Item.Status + " with " + Item.DeliveryPersonName + " and Order no: " + Item.OrderID + " and Request : " + Item.RequestName;
                      
                        notifmodel.RoleID = LogindetailsFromDb[0].roleid;
                        notifmodel.UserID = LogindetailsFromDb[0].userid;
                        insertlist.Add(notifmodel);
                    }
                    else if (Item.Status.ToString() == "Order UnDelivered")
                    {
                        notifmodel.Notification = "Your order is undelivered by " + Item.DeliveryPersonName + " and Order no: " + Item.OrderID + " and Request : " + Item.RequestName;
                        notifmodel.RoleID = LogindetailsFromDb[0].roleid;
                        notifmodel.UserID = LogindetailsFromDb[0].userid;
                        insertlist.Add(notifmodel);
                    }
                }

            }

            if (NotifyListAPI.objNotifyMediResponseist.Count > 0)
            {
                foreach (ObjNotifyMediResponseist Item in NotifyListAPI.objNotifyMediResponseist)
                {
                    ListOfNotifyModel notifmodel = new ListOfNotifyModel();
                    // Rejected responses quote MedicineRequestID and responded ones quote
                    // MedicineResponseID, both under the label "Response ID".
                    if (Item.Status.ToString() == "Order Rejected")
                    {
                        notifmodel.Notification = "Your Order has Rejected by " + Item.PharmacyName + " of Response ID: " + Item.MedicineRequestID + " and Request : " + Item.RequestName;
                        notifmodel.RoleID = LogindetailsFromDb[0].roleid;
                        notifmodel.UserID = LogindetailsFromDb[0].userid;
                        insertlist.Add(notifmodel);
                    }
                    else if (Item.Status.ToString() == "Order Responded")
                    {
                        notifmodel.Notification = "Your Order has Responded by " + Item.PharmacyName + " of Response ID: " + Item.MedicineResponseID + " and Request : " + Item.RequestName;
                        notifmodel.RoleID = LogindetailsFromDb[0].roleid;
                        notifmodel.UserID = LogindetailsFromDb[0].userid;
                        insertlist.Add(notifmodel);
                    }

                }

            }

            if (NotifyListAPI.objNotifyPharmaMediRequestList.Count > 0)
            {
                // Pharmacy medicine-request items produce sentences that carry only the pharmacy
                // and request names, with no order or response id.
                foreach (ObjNotifyPharmaMediRequestList Item in NotifyListAPI.objNotifyPharmaMediRequestList)
                {
                    ListOfNotifyModel notifmodel = new ListOfNotifyModel();
                    if (Item.Status.ToString() == "Order Archieved")
                    {
                        notifmodel.Notification = "Your Order has Archived by " + Item.PharmacyName + " of Request : " + Item.RequestName;
                        notifmodel.RoleID = LogindetailsFromDb[0].roleid;
                        notifmodel.UserID = LogindetailsFromDb[0].userid;
                        insertlist.Add(notifmodel);
                    }
                    else if (Item.Status.ToString() == "Order Rejected")
                    {
                        notifmodel.Notification = "Your Order has Rejected by " + Item.PharmacyName + " of Request : " + Item.RequestName;
                        notifmodel.RoleID = LogindetailsFromDb[0].roleid;
                        notifmodel.UserID = LogindetailsFromDb[0].userid;
                        insertlist.Add(notifmodel);
                    }
                  
                }

            }
            // Returns true whenever at least one sentence was built, whatever the insert reports.
            // The stored list is then reloaded, so rows kept from earlier fetches appear alongside
            // the new ones.
            if(insertlist.Count > 0)
            {
                InsertNotificationresult = true;
                var resqbj = UserInfoDBServices.InsertUserNotificationsDB(insertlist);
                if(resqbj || !resqbj)
                {
                    GetNotifyListdb = UserInfoDBServices.GetUserNotifyListDB(LogindetailsFromDb[0].userid);
                    GetNotifyListdb.Reverse();
                    if (GetNotifyListdb.Count > 0)
                    {
                        NotificationText = "";
                        NotiTextView = false;
                    }
                    else
                    {
                        NotificationText = "No notifications";
                        NotiTextView = true;
                    }
                }
            }
            return InsertNotificationresult;
            
        }


        /// <summary>
        /// True when the bound list is empty, telling the view to show NotificationText instead of
        /// the list.
        /// </summary>
        private bool _NotiTextView;
        public bool NotiTextView
        {
            get
            {
                return _NotiTextView;
            }
            set
            {
                _NotiTextView = value;
                RaisePropertyChanged(() => NotiTextView);
            }
        }

        #region COMMANDS

        private MvxCommand _goBackToHome;
        public ICommand GoBackToHomeCommand
        {
            get
            {
                _goBackToHome = _goBackToHome ?? new MvxCommand(GotoHome);
                return _goBackToHome;
            }
        }

        /// <summary>
        /// Clears RefTime so a pending timestamp is not carried into the next visit, closes this
        /// screen, then opens the main one.
        /// </summary>
        public void GotoHome()
        {
            ApiConstants.RefTime = "";
            Close(this);
            ShowViewModel<MainViewModel>();
        }
        #endregion
    }
}
