/*
 * Loads one member's details from local storage, using the mobile number held in
 * MedicinesStaticFields.Mobilenumber, and exposes them through bindable properties. On submit it
 * posts a request to add that member, either as an emergency contact or as a connection depending
 * on ApiConstants.addfromEmergency. The constructor calls GetDatafromDB, which fills userdetails
 * and LoginDetailsFromDB, and the submit methods read element 0 of both lists. After a successful
 * save the shared mobile number is cleared, the view model closes, and another view model is shown
 * based on ApiConstants flags. The emergency path also sends a notification, refreshes emergency
 * contacts from the server and raises the static Clickevent.
 */
using CynoRex.Models;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.WebApi.WebApiInterfaces;
using CynoRex.Services.WebApi.WebApiServices;
using CynoRex.Validations;
using CynoRex.ViewModels.MyConnections;
using CynoRex.ViewModels.ReportMyself;
using CynoRex.ViewModels.SeekOpinion;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBServices;

namespace CynoRex.ViewModels.UserProfile
{
    /// <summary>
    /// Each public property setter stores its value and raises PropertyChanged so bound views
    /// update. Fields assigned directly through their backing fields raise nothing.
    /// </summary>
    public class ValidateMemberViewModel : MvxViewModel
    {
        private readonly IUserInfoApiServices _userloginAPIservices;
        private readonly IUserInfoDBServices _userinfodbservices;
        private readonly ILastRefreshDBServices _lastrefreshDBServices;
        /// <summary>
        /// Holds the logged-in user's rows; element 0 supplies the user id, role id and user name
        /// for every request this class builds.
        /// </summary>
        List<userlogindetails> LoginDetailsFromDB = new List<userlogindetails>();
        /// <summary>
        /// Holds the member rows found by mobile number; only element 0 is ever read.
        /// </summary>
        List<verifyuserdetails> userdetails = new List<verifyuserdetails>();
        private string ErrorMsg = "";
        private string _UserFirstName;
        private string _MessageString;
        private string _UserLastName;
        private string _Locality;
        private string _PhoneNumber;
        private bool _Texthide;
        /// <summary>
        /// Backing field for LocalFilePath, filled from the member's Photolocalfilepath.
        /// </summary>
        private string _userlocalfilepath;
        public ValidateMemberViewModel(IUserInfoDBServices userinfodbservices,
            ILastRefreshDBServices lastrefreshDBServices,
            IUserInfoApiServices userloginAPIservices)
        {
            // The backing field is set directly, so the change is announced explicitly on the next
            // lines; SubmitEnable goes through its property and raises its own notification.
            _Texthide = false;
            SubmitEnable = true;
            this.RaisePropertyChanged(() => Texthide);

            _userinfodbservices = userinfodbservices;
            _lastrefreshDBServices = lastrefreshDBServices;
            _userloginAPIservices = userloginAPIservices;
            // CheckInternet is awaited synchronously through .Result. Both branches load from the
            // local database; the offline branch only adds a message first.
            if (Utils.CheckInternet().Result)
            {
                GetDatafromDB();
            }
            else
            {
                ReportError("Please Check Internet..");
                GetDatafromDB();
            }
        }

        /// <summary>
        /// Reads both lists from the local database and copies the first member row into the
        /// display fields. With FirstName "Ann", Middlename "B" and LastName "Lee" the name becomes
        /// "AnnBLee", with no separators; with no middle name it becomes "Ann Lee".
        /// </summary>
        public void GetDatafromDB()
        {
            LoginDetailsFromDB = _userinfodbservices.GetUserLoginDetailsfromDB();
            // Looks the member up by the mobile number shared through MedicinesStaticFields, so
            // that value must be set before this view model is built.
            userdetails = UserInfoDBServices.SelectUserDetails(MedicinesStaticFields.Mobilenumber);
            if (userdetails.Count>0)
            {
                try
                {
                    if (userdetails[0].Middlename != null && userdetails[0].Middlename != "")
                    {
                        _UserFirstName = userdetails[0].FirstName + userdetails[0].Middlename + userdetails[0].LastName;
                    }
                    else
                    {
                        _UserFirstName = userdetails[0].FirstName + " " + userdetails[0].LastName;
                    }
                    _UserLastName = userdetails[0].LastName;
                    // The country code and number are joined without a separator, e.g. 91 and
                    // "9876543210" give "919876543210".
                    _PhoneNumber = userdetails[0].CountryCode.ToString() + userdetails[0].MobileNumber;
                    // If Locality or Photolocalfilepath is null, the ToString call throws. The
                    // catch below then keeps the fields already assigned and leaves the remaining
                    // ones as they were.
                    _Locality = userdetails[0].Locality.ToString();
                    _userlocalfilepath = userdetails[0].Photolocalfilepath.ToString();
                }
                catch (Exception locerr)
                {

                    // The message is only stored in a local, so a failed copy shows no error to
                    // the user.
                    var Msg = locerr.Message.ToString();
                }
            }
        }

        /// <summary>
        /// The remaining properties follow the same pattern: store the value, then notify the view.
        /// </summary>
        public string UserFirstName
        {
            get { return _UserFirstName; }
            set
            {
                _UserFirstName = value;
                RaisePropertyChanged(() => UserFirstName);
            }
        }

         public string MessageString
        {
            get { return _MessageString; }
            set
            {
                _MessageString = value;
                RaisePropertyChanged(() => MessageString);
            }
        }

        public string UserLastName
        {
            get { return _UserLastName; }
            set
            {
                _UserLastName = value;
                RaisePropertyChanged(() => UserLastName);
            }
        }

        public string Locality
        {
            get { return _Locality; }
            set
            {
                _Locality = value;
                RaisePropertyChanged(() => Locality);
            }
        }

        public string PhoneNumber
        {
            get { return _PhoneNumber; }
            set
            {
                _PhoneNumber = value;
                RaisePropertyChanged(() => PhoneNumber);
            }
        }

        /// <summary>
        /// Set to false in the constructor and exposed for binding to hide or show text in the
        /// view.
        /// </summary>
        public bool Texthide
        {
            get { return _Texthide; }
            set
            {
                _Texthide = value;
                RaisePropertyChanged(() => Texthide);
            }
        }

        public string LocalFilePath
        {
            get { return _userlocalfilepath; }
            set
            {
                _userlocalfilepath = value;
                RaisePropertyChanged(() => LocalFilePath);
            }
        }

        MvxCommand _SubmitClickCommand;
        /// <summary>
        /// Created lazily and cached, so every read returns the same command instance, bound to
        /// Submit.
        /// </summary>
        public ICommand SubmitClickCommand
        {
            get
            {
                _SubmitClickCommand = _SubmitClickCommand ?? new MvxCommand(Submit);
                return _SubmitClickCommand;
            }
        }

        MvxCommand _CancelClickCommand;
        /// <summary>
        /// Created lazily and cached like SubmitClickCommand, bound to Cancel.
        /// </summary>
        public ICommand CancelClickCommand
        {
            get
            {
                _CancelClickCommand = _CancelClickCommand ?? new MvxCommand(Cancel);
                return _CancelClickCommand;
            }
        }

        /// <summary>
        /// Clears the shared mobile number so a later lookup does not reuse this member, then
        /// closes without saving.
        /// </summary>
        public void Cancel()
        {
            MedicinesStaticFields.Mobilenumber = "";
            Close(this);
        }

        /// <summary>
        /// Set to true in the constructor and not changed elsewhere in this class.
        /// </summary>
        bool _SubmitEnable;
        public bool SubmitEnable
        {
            get { return _SubmitEnable; }
            set
            {
                _SubmitEnable = value;
                RaisePropertyChanged(() => SubmitEnable);
            }
        }

        /// <summary>
        /// Returns the string "true" as its success marker, or an error message otherwise; callers
        /// compare the result with "true". A null or empty contactnumber gives "Phone Number should
        /// not be Empty".
        /// </summary>
        public static string UserEmergencyContactValidationForFriend(useremergencycontactdetails useremergecy)
        {
            string returnval = "";
            if (useremergecy.contactnumber != null && useremergecy.contactnumber.Length > 0)
            {
                returnval = "true";
            }
            else
            {
                returnval = "Phone Number should not be Empty";
            }
            return returnval;
        }

        /// <summary>
        /// Resolves IErrorReporter from the Mvx container on each call; the same channel carries
        /// success messages.
        /// </summary>
        public void ReportError(string error)
        {
            Mvx.Resolve<IErrorReporter>().ReportError(error);
        }

        
        /// <summary>
        /// Declared async void so the MvxCommand can call it directly; nothing awaits it, so its
        /// outcome reaches the user only through ReportError and navigation.
        /// </summary>
        public async void Submit()
        {
            if (userdetails == null || userdetails.Count == 0)
            {
                ReportError("Member details not found, Please Try Again...");
                return;
            }

            // ApiConstants.addfromEmergency chooses between the emergency-contact save and the
            // connection save below.
            if (ApiConstants.addfromEmergency)
            {
                useremergencycontactdetails useremergency = new useremergencycontactdetails();
                // Requires GetDatafromDB to have found at least one member row; the count is
                // checked at the start of this method.
                useremergency.contactnumber = userdetails[0].MobileNumber;
                
                // The check runs on the member's own mobile number, so it only fails when that
                // number is null or empty.
                string response = UserEmergencyContactValidationForFriend(useremergency);
                useremergency.userid = userdetails[0].UserID;
                if (response == "true")
                {
                    JObject message = new JObject();
                    // LoginDetailsFromDB[0] is indexed without a count check, so a logged-in user
                    // row must exist.
                    message.Add("LoginUserId", LoginDetailsFromDB[0].userid.ToString());
                    message.Add("Username", useremergency.contactnumber);
                    message.Add("ContactNumber", useremergency.contactnumber);
                    message.Add("EmergencyContactType", 1);
                    message.Add("EmergencyContactId", 0);
                    message.Add("UpdatedBy", 0);
                    message.Add("RelationID", 16);
                    message.Add("CountryID", userdetails[0].CountryID);
                    List<useremergencycontactdetails> userdata = UserInfoDBServices.SelectexistingDetailsforEmergencybyPhoneNumber(_PhoneNumber);
                    string url = ApiConstants.SaveEmergencyContactsExistingUser;
                    if (Utils.CheckInternet().Result)
                    {
                        SuccessResult duplicateCheckResult = new SuccessResult();
                        // SaveAll returns a SuccessResult whose IsSuccessful decides between
                        // navigation and an error message.
                        duplicateCheckResult = await JalriVikApiServices.SaveAll(message, url);
                        if (duplicateCheckResult.IsSuccessful)
                        {
                            // The notification is awaited before the success message.
                            // GetEmergencyDetailsListFromexisting is async void and not awaited,
                            // so it keeps running after Close. Clickevent is raised after Close
                            // and before UserProfileViewModel is shown.
                            await SendUserNotification(useremergency);
                            ReportError("Member Added Successfully...");
                            MedicinesStaticFields.Mobilenumber = "";
                            GetEmergencyDetailsListFromexisting();
                            ApiConstants.Tabselected = 1;
                            this.Close(this);
                            CallingfromViewModel();
                            ApiConstants.IsFromUserUp = true;
                            ShowViewModel<UserProfileViewModel>();
                        }
                        else
                        {
                            // A server message is shown only when it is non-null, non-empty and
                            // not the literal text "null"; otherwise a generic failure message is
                            // shown.
                            if (duplicateCheckResult.ErrorMessage != null && duplicateCheckResult.ErrorMessage != "" && duplicateCheckResult.ErrorMessage != "null")
                            {
                                ReportError(duplicateCheckResult.ErrorMessage.ToString());
                            }
                            else
                            {
                                ReportError("Member Adding Failed, Please Try Again...");
                            }
                        }
                    }
                    else
                    {
                        ReportError("Please Check Internet...");
                    }
                }
                else
                {
                    ReportError(response);
                }
            }
            else
            {
                var checkPhoneNumber = PhoneNumber;
                myconnections Mybox = new myconnections();
                Mybox.contactnumber = userdetails[0].MobileNumber;

                // This validator signals success with an empty string, unlike the emergency path,
                // which compares with "true".
                string response = RegistrationValidations.ExistingMyConnectionsValidation(Mybox);
                if (response == "")
                {
                    JObject message = new JObject();
                    message.Add("UserId", LoginDetailsFromDB[0].userid.ToString());
                    message.Add("MobileNumber", userdetails[0].MobileNumber);
                    message.Add("IsEmergency", ApiConstants.IsEmergency);
                    // Submit sends MessageString as it stands, so it may be null here;
                    // SubmitApiMethod replaces null with an empty string first.
                    message.Add("MessageString", MessageString);
                    message.Add("CountryID", userdetails[0].CountryID);
                    List<myconnections> mycnn = UserInfoDBServices.SelectMyconnectionsbyPhoneNumber(_PhoneNumber);
                    List<pendingconnections> mycnndd = UserInfoDBServices.SelectMypendingconnectionsbyPhoneNumber(_PhoneNumber);
                    string url = ApiConstants.saveConnectionsURL;
                    if (Utils.CheckInternet().Result)
                    {
                        SuccessResult duplicateCheckResult = new SuccessResult();
                        duplicateCheckResult = await JalriVikApiServices.SaveAll(message, url);
                        if (duplicateCheckResult.IsSuccessful)
                        {
                            // Navigation is picked in order: the "Yes" value of
                            // AddExistingFromToday wins over AddExistingFromReportNow, and the
                            // fallback selects tab 1 and shows ConnectionsViewModel.
                            if (ApiConstants.AddExistingFromToday == "Yes")
                            {
                                MedicinesStaticFields.Mobilenumber = "";
                                this.Close(this);
                                ShowViewModel<TodayCustom_ForwardListViewModel>();
                            }
                            else if (ApiConstants.AddExistingFromReportNow == "Yes")
                            {
                                this.Close(this);
                                MedicinesStaticFields.Mobilenumber = "";
                                ShowViewModel<RNCustom_ForwardListViewModel>();
                            }
                            else
                            {
                                ApiConstants.Tabselected = 1;
                                this.Close(this);
                                MedicinesStaticFields.Mobilenumber = "";
                                ShowViewModel<CynoRex.ViewModels.MyConnections.ConnectionsViewModel>();
                            }
                        }
                        else
                        {
                            // Same filter as the emergency path: null, empty and the literal
                            // "null" fall back to the generic message.
                            if(duplicateCheckResult.ErrorMessage != null && duplicateCheckResult.ErrorMessage != "" && duplicateCheckResult.ErrorMessage != "null")
                            {
                                ReportError(duplicateCheckResult.ErrorMessage.ToString());
                            }
                            else
                            {
                                ReportError("Adding Failed, Please Try Again...");
                            }
                        }
                    }
                    else
                    {
                        ReportError("Please Check Internet...");
                    }
                }
                else
                {
                    ReportError(response);
                }
            }
        }

        /// <summary>
        /// Follows the same two paths as Submit but returns true only when SaveAll succeeds. It has
        /// no userdetails count check, so GetDatafromDB must have found a member row. It also sends
        /// a notification on the connection path, and it shows any non-empty server error text,
        /// including "null".
        /// </summary>
        public async Task<bool> SubmitApiMethod()
        {
            bool dataPresentFlag = false;
            useremergencycontactdetails useremergency = new useremergencycontactdetails();
            if (ApiConstants.addfromEmergency)
            {
                useremergency.contactnumber = userdetails[0].MobileNumber;

                string response = UserEmergencyContactValidationForFriend(useremergency);
                useremergency.userid = userdetails[0].UserID;
                if (response == "true")
                {
                    // The condition is true for null or empty. Null becomes "" and the view is
                    // notified, so the request below carries an empty string rather than null.
                    if (_MessageString == null || !(_MessageString != ""))
                    {
                        _MessageString = "";
                        this.RaisePropertyChanged(() => MessageString);
                    }
                    // The request body matches the one Submit builds for the emergency path.
                    JObject message = new JObject();
                    message.Add("LoginUserId", LoginDetailsFromDB[0].userid.ToString());
                    message.Add("Username", useremergency.contactnumber);
                    message.Add("ContactNumber", useremergency.contactnumber);
                    message.Add("EmergencyContactType", 1);
                    message.Add("EmergencyContactId", 0);
                    message.Add("UpdatedBy", 0);
                    message.Add("RelationID", 16);
                    message.Add("CountryID", userdetails[0].CountryID);
                    string url = ApiConstants.SaveEmergencyContactsExistingUser;
                    if (Utils.CheckInternet().Result)
                    {
                        SuccessResult duplicateCheckResult = new SuccessResult();
                        duplicateCheckResult = await JalriVikApiServices.SaveAll(message, url);
                        if (duplicateCheckResult.IsSuccessful)
                        {
                            dataPresentFlag = true;
                            await SendUserNotification(useremergency);
                            // dataPresentFlag is set before the notification and navigation run,
                            // so it stays true even though the view model then closes.
                            ReportError("Member Added Successfully");
                            MedicinesStaticFields.Mobilenumber = "";
                            GetEmergencyDetailsListFromexisting();
                            ApiConstants.Tabselected = 1;
                            this.Close(this);
                            CallingfromViewModel();
                            ApiConstants.IsFromUserUp = true;
                            ShowViewModel<UserProfileViewModel>();
                        }
                        else
                        {
                            dataPresentFlag = false;
                            if (duplicateCheckResult.ErrorMessage != null && duplicateCheckResult.ErrorMessage != "")
                            {
                                ReportError(duplicateCheckResult.ErrorMessage.ToString());
                            }
                            else
                            {
                                ReportError("Member Adding Failed, Please Try Again...");
                            }
                        }
                    }
                    else
                    {
                        dataPresentFlag = false;
                        ReportError("Please Check Internet...");
                    }
                }
                else
                {
                    dataPresentFlag = false;
                    ReportError(response);
                }
            }
            else
            {
                var checkPhoneNumber = PhoneNumber;
                myconnections Mybox = new myconnections();
                Mybox.contactnumber = userdetails[0].MobileNumber;
                // useremergency is filled on the connection path too, because SendUserNotification
                // below reads its userid and contactnumber.
                useremergency.userid = userdetails[0].UserID;
                useremergency.contactnumber = userdetails[0].MobileNumber;

                string response = RegistrationValidations.ExistingMyConnectionsValidation(Mybox);
                if (response == "")
                {
                    if (_MessageString == null || !(_MessageString != ""))
                    {
                        _MessageString = "";
                        this.RaisePropertyChanged(() => MessageString);
                    }

                    JObject message = new JObject();
                    message.Add("UserId", LoginDetailsFromDB[0].userid.ToString());
                    message.Add("MobileNumber", userdetails[0].MobileNumber);
                    message.Add("IsEmergency", ApiConstants.IsEmergency);
                    message.Add("MessageString", MessageString);
                    message.Add("CountryID", userdetails[0].CountryID);
                    string url = ApiConstants.saveConnectionsURL;
                    if (Utils.CheckInternet().Result)
                    {
                        SuccessResult duplicateCheckResult = new SuccessResult();
                        duplicateCheckResult = await JalriVikApiServices.SaveAll(message, url);
                        if (duplicateCheckResult.IsSuccessful)
                        {
                            // The member is notified before navigation, and the flag is set only
                            // after the notification completes.
                            await SendUserNotification(useremergency);
                            dataPresentFlag = true;
                            if (ApiConstants.AddExistingFromToday == "Yes")
                            {
                                MedicinesStaticFields.Mobilenumber = "";
                                this.Close(this);
                                ShowViewModel<TodayCustom_ForwardListViewModel>();
                            }
                            else if (ApiConstants.AddExistingFromReportNow == "Yes")
                            {
                                this.Close(this);
                                MedicinesStaticFields.Mobilenumber = "";
                                ShowViewModel<RNCustom_ForwardListViewModel>();
                            }
                            else
                            {
                                ApiConstants.Tabselected = 1;
                                this.Close(this);
                                MedicinesStaticFields.Mobilenumber = "";
                                ShowViewModel<ConnectionsViewModel>();
                            }
                        }
                        else
                        {
                            dataPresentFlag = false;
                            if (duplicateCheckResult.ErrorMessage != null && duplicateCheckResult.ErrorMessage != "")
                            {
                                ReportError(duplicateCheckResult.ErrorMessage.ToString());
                            }
                            else
                            {
                                ReportError("Member Adding Failed, Please Try Again...");
                            }
                        }
                    }
                    else
                    {
                        dataPresentFlag = false;
                        // Unlike the other offline branches, this one reports "Please Connect to
                        // Internet".
                        ReportError("Please Connect to Internet");
                    }
                }
                else
                {
                    dataPresentFlag = false;
                    ReportError(response);
                    
                }
            }
            // Stays false on every validation, connectivity or server failure branch.
            return dataPresentFlag;
        }

        /// <summary>
        /// Requests the logged-in user's emergency contact list with selective type "UECL". The
        /// refresh time comes from the first last-refresh row for API id 103, so that row must
        /// exist. Results are written to the local database only when at least one contact comes
        /// back; an empty reply leaves stored data untouched.
        /// </summary>
        public async void GetEmergencyDetailsListFromexisting()
        {
            JObject message = new JObject();
            message.Add("UserID", LoginDetailsFromDB[0].userid);
            message.Add("selectiveType", "UECL");
            message.Add("RefreshDateTime", _lastrefreshDBServices.SelectWithApiID(103)[0].lastupdateddate);
            string url = ApiConstants.GetUserProfile;
            var details = await _userloginAPIservices.GetUserEmergencyContactDetailsFromAPI(message, url);

            if (details.Count > 0)
            {
                _userinfodbservices.InsertUserEmergencyContactDetails(details.ToList());
            }
        }

        /// <summary>
        /// Handler signature for Clickevent.
        /// </summary>
        public delegate void CloseDoneEvent(object sender, EventArgs args);
        /// <summary>
        /// Static, so subscribers receive raises from every instance of this view model, and
        /// handlers stay attached after an instance closes.
        /// </summary>
        public static event CloseDoneEvent Clickevent;
        /// <summary>
        /// Raises Clickevent with this instance as sender. The null check means nothing happens
        /// when no handler is attached.
        /// </summary>
        protected virtual void ClickDoneMethod()
        {
            if (Clickevent != null)
            {
                Clickevent(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// Public entry point the submit methods call after a successful emergency-contact save.
        /// </summary>
        public void CallingfromViewModel()
        {
            ClickDoneMethod();
        }

        /// <summary>
        /// Sends a "ConAdd" notification tagged with the member's user id, e.g. userid 42 gives the
        /// tag "U-42". The sender name is ApiConstants.FirstName when it is non-empty, otherwise
        /// the logged-in user's username.
        /// </summary>
        private async Task SendUserNotification(useremergencycontactdetails useremergency)
        {
            JArray user_tags = new JArray();
            user_tags.Add("U-" + useremergency.userid);
            JObject message = new JObject();

            string url = ApiConstants.SendConnectionsNotification;
            message.Add("messagetype", "ConAdd");
            message.Add("Userid", LoginDetailsFromDB[0].userid);
            message.Add("RoleID", LoginDetailsFromDB[0].roleid);
            message.Add("SentUserNameCntNum", useremergency.contactnumber);

            if (ApiConstants.FirstName != null && ApiConstants.FirstName != "")
            {
                message.Add("UserName", ApiConstants.FirstName);
            }
            else
            {
                message.Add("UserName", LoginDetailsFromDB[0].username);
            }
            message.Add("to_tag", user_tags);
            // The service result is stored locally and not inspected, so a failed notification
            // does not change the submit outcome.
            var res = await MedicineDeliveryApiServices.SendConnectionsNotification(message, url);
        }
    }
}
