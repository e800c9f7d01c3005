/*
 * Handles the forgot or resend PIN screen, where the user enters a phone number to get a new PIN.
 * The submit command checks the number, then sends the username and a fixed role ID to the
 * forgot-password API. While the request runs it changes the progress and submit-enable
 * properties. It shows the outcome as a toast message and returns to the login view model on
 * success or on cancel. The database services are kept, but the members shown do not use them.
 */
using System;
using MvvmCross.Core.ViewModels;
using System.Windows.Input;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBInterfaces;

using MvvmCross.Platform;
using CynoRex.Services.WebApi.WebApiInterfaces;
using Newtonsoft.Json.Linq;
using CynoRex.Models.WebApiModelAsync;

namespace CynoRex.ViewModels.LoginPage
{
    public class ForgotorResendPinViewModel : MvxViewModel
    {
        private readonly IUserInfoApiServices _userInfoAPIservices;
        private readonly IUserInfoDBServices _userInfoDBServices;
        readonly ILastRefreshDBServices _lastrefreshDBServices;

        /// <summary>
        /// Set true only while a forgot-PIN request is running, and back to false once its outcome
        /// is handled.
        /// </summary>
        bool _Texthide;
        bool _SubmitEnable;
        private string _userName;

        public ForgotorResendPinViewModel(ILastRefreshDBServices lastrefreshDBServices,IUserInfoDBServices userInfoDBServices, IUserInfoApiServices userInfoAPIservices)
        {
             // Submit starts enabled so the first tap works, and it is disabled only during a
             // request.
             SubmitEnable = true; 
            _userInfoAPIservices = userInfoAPIservices;
             _userInfoDBServices = userInfoDBServices;
            _lastrefreshDBServices = lastrefreshDBServices;
        }



        #region Properties

        public bool Texthide
        {
            get { return _Texthide; }
            set { _Texthide = value; RaisePropertyChanged(() => Texthide); }
        }
        public bool SubmitEnable
        {
            get { return _SubmitEnable; }
            set { _SubmitEnable = value; RaisePropertyChanged(() => SubmitEnable); }
        }
        public string Username
        {
            get { return _userName; }
            set { _userName = value; RaisePropertyChanged(() => Username); }
        }

        #endregion
        #region ICommands

        MvxCommand _ForgotPasswordSubmit;
        /// <summary>
        /// The command is created on first access and then cached, so every binding gets the same
        /// instance.
        /// </summary>
        public ICommand ForgotPasswordSubmitClick
        {
            get
            {
                _ForgotPasswordSubmit = _ForgotPasswordSubmit ?? new MvxCommand(SubmitFunctionality);
                return _ForgotPasswordSubmit;
            }
        }

        /// <summary>
        /// Checks run in this order: a null or empty value first, then an exact length of 10. Only
        /// the character count is checked, so "98765" gets the valid-number toast, while any ten
        /// characters go on to the API call.
        /// </summary>
        public void SubmitFunctionality()
        {
            if ( Username!= null && Username != "")
            {
                if (Username.Length == 10)
                {
                    ForgotPinSubmit();
                }
                else
                {
                    ToastMessage("Please enter valid phone number");
                }
            }
            else
            {
                ToastMessage("Please enter phone number");
            }
        }


        /// <summary>
        /// Sends a JSON body with Username and RoleID 1 to the PatForgotPassword URL constant. It
        /// then turns the response into a success, error or no-connection message.
        /// </summary>
        public async void ForgotPinSubmit()
        {
            string AuthUrldetail = ApiConstants.PatForgotPassword;
            // This local JObject hides the property of the same name, which is why the next line
            // reads this.Username.
            JObject Username = new JObject();
            Username.Add("Username", this.Username);
            Username.Add("RoleID", 1);
            ForgotPin result = null;
            // Shows the progress text and disables Submit while the request runs. Both are
            // restored on every result branch below.
            Texthide = true;
            SubmitEnable = false;
            {
                if (await Utils.CheckInternet())
                {
                    result = await _userInfoAPIservices.GetForgotPinDetailsAsyncFromAPI(Username, AuthUrldetail);
                }                
            }
            // If no connection is found, result stays null, so that case goes to the else
            // branch below.
            if (result != null)
            {
                // Only an exact "Success" string counts as success; any other value is treated as
                // an error.
                if (result.SuccessMessage == "Success")
                {
                    Texthide = false;
                    SubmitEnable = true;
                    ToastMessage("PIN  Sent To Your Registered Mobile Number");
                    // Records in shared static state that the PIN SMS came from the resend flow,
                    // before moving to login.
                    ApiConstants.PIN_SMSFrom = "ResendPIN";
                    ShowViewModel<LoginViewModel>();
                }
                else
                {
                    Texthide = false;
                    SubmitEnable = true;
                    // If the server sends no error text, a generic invalid-login message is shown
                    // instead.
                    if (result.ErrorMessage != "" && result.ErrorMessage != null)
                    {
                        ToastMessage("" + result.ErrorMessage + "");
                    }
                    else
                    {
                        ToastMessage("Invalid Login ID, Please Try Again...");
                    }

                }
            }
            else
            {
                Texthide = false;
                SubmitEnable = true;
                ToastMessage("Please Check Internet...");

            }

        }


        MvxCommand _ForgotPasswordCancel;
        public ICommand Forgotpasswordcancel
        {
            get
            {
                _ForgotPasswordCancel = _ForgotPasswordCancel ?? new MvxCommand(CancelFunctionality);
                return _ForgotPasswordCancel;
            }
        }
        /// <summary>
        /// Goes back to login without calling the API and without clearing the entered username.
        /// </summary>
        public void CancelFunctionality()
        {
            ShowViewModel<LoginViewModel>();
        }

        /// <summary>
        /// Resolves the error reporter from the container on each call, and every message goes
        /// through ReportError, including the success one.
        /// </summary>
        public void ToastMessage(string error)
        {
            Mvx.Resolve<IErrorReporter>().ReportError(error);
        }

        #endregion
    }
}
