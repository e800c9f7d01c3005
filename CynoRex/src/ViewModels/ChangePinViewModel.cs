/*
 * Drives a screen for changing a four-character login PIN and for requesting a forgotten one.
 * Entered values arrive through the bound OldPin, NewPin and ConfirmPin properties.
 * ValidateUpdateCondition checks them against the first stored login row. UpdatePin then posts
 * them to the web API and, on the expected success text, writes the new PIN into the local
 * userlogindetails table. UpdatePin does no checks of its own, so validation must come first.
 * Feedback goes through the resolved IErrorReporter, and the static ApiConstants.PIN_SMSFrom is
 * set or cleared as these flows finish.
 */
using System;
using System.Windows.Input;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.Tables;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using CynoRex.ViewModels.LoginPage;
using CynoRex.Services.WebApi.WebApiInterfaces;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.Models.WebApiModelAsync;

namespace CynoRex.ViewModels
{
    public class ChangePinViewModel : MvxViewModel
    {
        string _OldPin;
        public string OldPin
        {
            get { return _OldPin; }
            set { _OldPin = value; RaisePropertyChanged(() => OldPin); }
        }

        string _NewPin;
        public string NewPin
        {
            get { return _NewPin; }
            set { _NewPin = value; RaisePropertyChanged(() => NewPin); }
        }

        string _ConfirmPin;
        public string ConfirmPin
        {
            get { return _ConfirmPin; }
            set { _ConfirmPin = value; RaisePropertyChanged(() => ConfirmPin); }
        }

        /// <summary>
        /// Login rows from the local database, of which only the first entry is read. Each flow
        /// reloads it from a different DB service call before use, so its content depends on which
        /// method ran last.
        /// </summary>
        List<userlogindetails> LonginDetails = new List<userlogindetails>();
        private MvxCommand _ForgotPwdcommand;
        private MvxCommand _CancelCommand;

        private readonly IUserInfoApiServices _userInfoAPIservices;
        private readonly IUserInfoDBServices _userInfoDBservices;
        public ChangePinViewModel(IUserInfoApiServices userInfoAPIservices, IUserInfoDBServices userInfoDBservices)
        {
            _userInfoAPIservices = userInfoAPIservices;
            _userInfoDBservices = userInfoDBservices;
            // GetLoginDBdeatils is async void and is not awaited, so the constructor returns
            // before the list is filled; the other methods reload the list themselves rather than
            // relying on this load.
            GetLoginDBdeatils();
        }
        public async void GetLoginDBdeatils()
        {
            LonginDetails = await _userInfoDBservices.getLoginDetailsfromDB();
        }
        /// <summary>
        /// Resolves IErrorReporter from the MvvmCross container on every call and passes the text
        /// straight through; all user feedback in this class goes through here.
        /// </summary>
        public void ToastMessage(string error)
        {
            Mvx.Resolve<IErrorReporter>().ReportError(error);
        }

        #region "Event heandlers"
        /// <summary>
        /// Static, so handlers stay attached across instances until removed, and each is raised
        /// with whichever instance called OnPwdLoader as sender.
        /// </summary>
        public static event ClickEvent PwdLoader;
        public delegate void ClickEvent(object sender, EventArgs args);
        protected virtual void OnPwdLoader()
        {
            PwdLoader?.Invoke(this, EventArgs.Empty);
        }

        public void CallFromView()
        {
            OnPwdLoader();
        }
        #endregion

        #region Forgot Pin

        /// <summary>
        /// Created on first access and cached, so bindings get the same command instance each time.
        /// </summary>
        public ICommand ForgotPwdcommand
        {
            get
            {
                _ForgotPwdcommand = _ForgotPwdcommand ?? new MvxCommand(DoForgotPwd);
                return _ForgotPwdcommand;
            }
        }

        /// <summary>
        /// The command does not contact the API; it only raises PwdLoader so that subscribed
        /// handlers can react.
        /// </summary>
        public void DoForgotPwd()
        {
            CallFromView();
        }

        /// <summary>
        /// Requires at least one stored login row; with none it returns false and shows no message.
        /// The result reports only whether the API answered: a non-null reply gives true even when
        /// it carries an error message, while a null reply or no connection gives false.
        /// </summary>
        public async Task<bool> ForgotPwdClickMethod()
        {
            bool result = false;
            LonginDetails = UserInfoDBServices.GetUserLoginDetailsfromDB_static();
            if (LonginDetails.Count > 0)
            {
                string APIUrl = ApiConstants.PatForgotPassword;
                JObject jUpdate = new JObject();
                jUpdate.Add("Username", LonginDetails[0].username);
                // RoleID is always sent as 1 here, not taken from the stored row as UpdatePin
                // does.
                jUpdate.Add("RoleID", 1);
                ForgotPin pin = new ForgotPin();
                if (Utils.CheckInternet().Result)
                {
                    pin = await _userInfoAPIservices.GetForgotPinDetailsAsyncFromAPI(jUpdate, APIUrl);
                    if (pin != null)
                    {
                        result = true;
                        // Only the exact text Success counts as success; otherwise ErrorMessage is
                        // shown if it is non-empty, else a generic invalid login message.
                        if (pin.SuccessMessage == "Success")
                        {
                            ToastMessage("PIN  Sent To Your Registered Mobile Number");
                            ApiConstants.PIN_SMSFrom = "ChangePinResend";
                        }
                        else if (pin.ErrorMessage != "" && pin.ErrorMessage != null)
                        {
                            ToastMessage(pin.ErrorMessage.ToString());
                        }
                        else
                        {
                            ToastMessage("Invalid Login ID, Please Try Again...");
                        }
                    }
                    else
                    {
                        result = false;
                    }
                }
                else
                {
                    result = false;
                    ToastMessage("Please Check Internet...");
                }
            }
            else
            {
                result = false;
            }
            return result;
        }
        #endregion

        #region Submit
        public ICommand CancelClickCommand
        {
            get
            {
                _CancelCommand = _CancelCommand ?? new MvxCommand(DoCancel);
                return _CancelCommand;
            }
        }

        /// <summary>
        /// Clears PIN_SMSFrom before leaving, so the marker set by a forgot-PIN request does not
        /// outlive this screen. Only the exact value Yes in FromSettings reopens SettingsViewModel
        /// after closing; any other value just closes.
        /// </summary>
        public void DoCancel()
        {
            ApiConstants.PIN_SMSFrom = "";
            if (ApiConstants.FromSettings == "Yes")
            {   
                Close(this);
                ShowViewModel<SettingsViewModel>();
            }
            else
            {
                Close(this); 
            }
        }

        /// <summary>
        /// Checks run in a fixed order, stop at the first failure and show one message. The order
        /// is: old PIN present, four characters long and equal to the stored password; then new PIN
        /// present and four characters; then confirm PIN present and four characters; then confirm
        /// equal to new; then new different from old. Length is counted in characters, so any
        /// four-character text passes. Example: old 1234 matching the stored value, new 5678 and
        /// confirm 5679 fail at the confirm-equals-new check.
        /// </summary>
        public bool ValidateUpdateCondition()
        {
            LonginDetails = UserInfoDBServices.GetUserLoginDetailsDBst();
            bool isValid = false;
            // Null entries are replaced with empty strings through the property setters, which
            // also raise PropertyChanged, so the bound fields show empty text afterwards.
            if (OldPin == null)
            {
                OldPin = "";
            }
            if (NewPin == null)
            {
                NewPin = "";
            }
            if (ConfirmPin == null)
            {
                ConfirmPin = "";
            }
            // With no stored login row the result is false and no message is shown.
            if (LonginDetails.Count > 0)
            {
                if (OldPin != "" && OldPin != null)
                {
                    if (OldPin.Length == 4)
                    {
                        if (OldPin == LonginDetails[0].password)
                        {
                            if (NewPin != "" && NewPin != null)
                            {
                                if (NewPin.Length == 4)
                                {
                                    if (ConfirmPin != "" && ConfirmPin != null)
                                    {
                                        if (ConfirmPin.Length == 4)
                                        {
                                            if (ConfirmPin == NewPin)
                                            {
                                                if (OldPin != NewPin)
                                                {
                                                    isValid = true;
                                                }
                                                else
                                                {
                                                    isValid = false;
                                                    ToastMessage("Your new pin and old pin should not be same");
                                                }
                                            }
                                            else
                                            {
                                                isValid = false;
                                                ToastMessage("Confrm pin and new pin should be same please re-enter");
                                            }
                                        }
                                        else
                                        {
                                            isValid = false;
                                            ToastMessage("Enter confirm pin with 4 digits");
                                        }
                                    }
                                    else
                                    {
                                        isValid = false;
                                        ToastMessage("Please enter confirm pin");
                                    }
                                }
                                else
                                {
                                    isValid = false;
                                    ToastMessage("Enter new pin with 4 digits");
                                }
                            }
                            else
                            {
                                isValid = false;
                                ToastMessage("Please enter new pin");
                            }
                        }
                        else
                        {
                            isValid = false;
                            ToastMessage("Please enter correct old pin");
                        }
                    }
                    else
                    {
                        isValid = false;
                        ToastMessage("Please enter 4digit old pin");
                    }
                }
                else
                {
                    isValid = false;
                    ToastMessage("Please enter old pin");
                }
            }
            else
            {
                isValid = false;
            }
            return isValid;
        }

        /// <summary>
        /// Posts the entered PINs without validating them, so ValidateUpdateCondition should run
        /// first. Returns true only when the API returns the exact text Updated Data Successfully.
        /// A different message, a null reply, no connection or any exception gives false with a
        /// message. An empty login list makes the index access throw, which lands in the catch
        /// block.
        /// </summary>
        public async Task<bool> UpdatePin()
        {
            bool result = false;
            LonginDetails = await _userInfoDBservices.getLoginDetailsfromDB();
            try
            {
                if (Utils.CheckInternet().Result)
                {
                    string APIUrl = ApiConstants.UpdateChangePassword;
                    JObject jUpdate = new JObject();
                    // The username is sent as EntityID, and the role comes from the stored row.
                    jUpdate.Add("EntityID", LonginDetails[0].username);
                    jUpdate.Add("OldPassword", OldPin);
                    jUpdate.Add("NewPassword", NewPin);
                    jUpdate.Add("RoleID", LonginDetails[0].roleid);
                    ForgotPin pin = new ForgotPin();
                    if (Utils.CheckInternet().Result)
                    {
                        pin = await _userInfoAPIservices.GetForgotPinDetailsAsyncFromAPI(jUpdate, APIUrl);
                        if (pin != null)
                        {
                            result = true;
                            if (pin.SuccessMessage == "Updated Data Successfully")
                            {
                                ApiConstants.PIN_SMSFrom = "";
                                ToastMessage("PIN Changed Successfully SMS Will Be Sent To Registered Mobile number");
                                // Keeps the locally stored password in step with the server, so
                                // later old-PIN checks in ValidateUpdateCondition compare against
                                // the new value.
                                UpdatePassword(NewPin, LonginDetails[0].userid);
                            }
                            else
                            {
                                result = false;
                                if (pin.ErrorMessage != "" && pin.ErrorMessage != null)
                                {
                                    ToastMessage(pin.ErrorMessage.ToString());
                                }
                                else
                                {
                                    ToastMessage("Pin Changing Failed, Please Try Again...");
                                }
                            }
                        }
                        else
                        {
                            ToastMessage("Pin Changing Failed, Please Try Again...");
                        }
                    }
                    else
                    {
                        result = false;
                        ToastMessage("Please Check Internet...");
                    }
                }
                else
                {
                    result = false;
                    ToastMessage("Please Check Internet...");
                }
            }
            catch (Exception ex)
            {
                result = false;
                ex.Message.ToString();
                ToastMessage("Pin Changing Failed, Please Try Again...");
            }
            return result;
        }

        /// <summary>
        /// Writes the PIN into the local userlogindetails row for userid through the shared
        /// ApiConstants._gbconnection, passing values as ? parameters. Returns true once Execute
        /// completes without throwing; an exception is swallowed and gives false.
        /// </summary>
        public bool UpdatePassword(string NewPin, int userid)
        {
            bool result = false;
            try
            {
                ApiConstants._gbconnection.Execute("update userlogindetails set password = ? where userid = ? ", NewPin, userid);
                result = true;
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
            return result;
        }
        #endregion

        public void GotoLoginPage()
        {
			Close(this);
            ShowViewModel<LoginViewModel>();
        }
    }
}
