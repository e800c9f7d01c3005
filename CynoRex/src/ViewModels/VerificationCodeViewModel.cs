/*
 * Handles entry of an account verification code for the signed-in user. The constructor loads the
 * stored login rows, and InitFromBundle takes the user name and password from the navigation
 * parameters. Submitting sends the code and the first login row's user id to the verify endpoint
 * and opens LoadingViewModel with a sign-in marker when the returned status is "Verified". Resend
 * asks the API for a new code, and cancel deletes the stored user tables and returns to the login
 * screen.
 */
using System;
using System.Windows.Input;
using MvvmCross.Core.ViewModels;
using Newtonsoft.Json.Linq;
using MvvmCross.Platform;
using System.Collections.Generic;
using CynoRex.Models;
using CynoRex.PCLUtils;
using CynoRex.Services.WebApi.WebApiInterfaces;
using CynoRex.Services.WebApi.WebApiServices;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.ViewModels.LoginPage;
using PCLStorage;


namespace CynoRex.ViewModels
{
	public class VerificationCodeViewModel:MvxViewModel
	{
        public VerificationCodeViewModel(ILastRefreshDBServices lastrefreshDBServices, IUserInfoDBServices userInfoDBServices, IUserInfoApiServices userInfoAPIservices)
        {
            _userInfoAPIservices = userInfoAPIservices;
            _userInfoDBServices = userInfoDBServices;
            _lastrefreshDBServices = lastrefreshDBServices;
            GetLoginDetails();
        }

        string loginuserid = "";
        List<userpersonaldetails> UserPersnalDetailsListFromAPI = new List<userpersonaldetails>();
        List<userlogindetails> logindetails = new List<userlogindetails>();

        public void GetLoginDetails()
        {
            logindetails = _userInfoDBServices.GetUserLoginDetailsfromDB();
        }



        public string VerificationCode
        {
            get { return _verificationcode; }
            set 
            {
                _verificationcode = value;
                RaisePropertyChanged(() => VerificationCode);
            } 
        }
        /// <summary>
        /// Set only by InitFromBundle and passed on to LoadingViewModel after a successful check;
        /// both stay null if the bundle lacked the expected key.
        /// </summary>
        string UserName;
        string Password;
        string View;
        private readonly IUserInfoApiServices _userInfoAPIservices;
        private readonly IUserInfoDBServices _userInfoDBServices;
        private readonly ILastRefreshDBServices _lastrefreshDBServices;
        string _verificationcode;
        private MvxCommand _verificationsubmit;
        public ICommand VerificationSubmitClick
        {
            get { _verificationsubmit = _verificationsubmit ?? new MvxCommand(DoVerificationCode); return _verificationsubmit; }
        }
        /// <summary>
        /// A null code is turned into an empty string first, so a single empty check covers both
        /// cases.
        /// </summary>
        private void DoVerificationCode()
        {
            if (VerificationCode == null)
            {
                VerificationCode = "";
            }

            if (VerificationCode != "")
            {
                String URLString = ApiConstants.VerifyUser;
                JObject req = new JObject();
                req.Add("varificationcode", VerificationCode);
                // Expects at least one stored login row; the user id comes from the first.
                req.Add("userid", logindetails[0].userid);
                // Waits on the API call's result; an empty result list ends the method without any
                // message.
                List<userlogindetails> res = _userInfoAPIservices.CheckVerificationCode(req, URLString).Result;
                if (res.Count > 0)
                {
                    // Any exception while copying the names into shared state is swallowed, and
                    // the status check still runs.
                    try
                    {
                        ApiConstants.FirstName = res[0].firstname;
                        ApiConstants.UserName = res[0].username;
                    }
                    catch (Exception)
                    {
                    }
                    // Only an exact, case-sensitive "Verified" status counts; any other status
                    // shows the retry message.
                    if (res[0].status == "Verified")
                    {
                        try
                        {
                            // The marker key and value are the same string; the user name and
                            // password from the bundle go along with it.
                            Dictionary<string, string> d1 = new Dictionary<string, string>();

                            d1.Add("VerifiedCodeSignIn", "VerifiedCodeSignIn");
                            d1.Add("UserName", UserName);
                            d1.Add("Password", Password);
                            // LoadingViewModel is opened with a sign-in marker, on which it
                            // signs the stored login in as verified; it reads no credentials.
                            ShowViewModel<LoadingViewModel>(d1);
                            ToastMessage("User Verified Successfully");
                        }
                        catch (Exception e)
                        {
                            e.ToString();
                        }
                    }
                    else
                    {
                        ToastMessage("Please Enter Correct Verification Code");
                        return;
                    }
                }



            }
            else
            {
                ToastMessage("Please Enter Verification Code");
            }
        }
        public void ToastMessage(string error)
        {
            Mvx.Resolve<IErrorReporter>()
                .ReportError(error);
        }
        /// <summary>
        /// UserName and Password are read only when the bundle carries a "VerificationCode" key;
        /// the code value itself is not stored.
        /// </summary>
        protected override void InitFromBundle(IMvxBundle parameters)
        {
            if (parameters.Data.ContainsKey("VerificationCode"))
            {
                string verificationCode = parameters.Data["VerificationCode"];
                UserName = parameters.Data["UserName"];
                Password = parameters.Data["Password"];
            }
            base.InitFromBundle(parameters);
        }
        private MvxCommand _verificationcancel;
        public ICommand VerificationCancel
        {
            get { _verificationcancel = _verificationcancel ?? new MvxCommand(VerificationCanelFunction); return _verificationcancel; }
        }

        public ICommand ResendVerification
        {
            get { _resendverification = _resendverification ?? new MvxCommand(ResendVerificationFunction); return _resendverification; }
        }

        /// <summary>
        /// Wipes every row of both stored user tables, closes this view model, clears the cached
        /// names and opens the login screen.
        /// </summary>
        public void VerificationCanelFunction()
        {
            userpersonaldetails Up_details = new userpersonaldetails();
            userlogindetails ud_details = new userlogindetails();
            ApiConstants._gbconnection.Execute("Delete from userpersonaldetails");
            ApiConstants._gbconnection.Execute("Delete from userlogindetails");
            Close(this);


            ApiConstants.FirstName = null;
            ApiConstants.LastName = null;
            ShowViewModel<LoginViewModel>();
        }
        private MvxCommand _resendverification;

        /// <summary>
        /// Asks the API to send a new code for the first stored login row's user id.
        /// </summary>
        public void ResendVerificationFunction()
        {
            String URLString = ApiConstants.GetResendVerificationCode;

            JObject req = new JObject();

            req.Add("userid", logindetails[0].userid);
            try
            {
                // Only the exact string "True" counts as sent; any other reply shows the failure
                // message.
                if (_userInfoAPIservices.ResendVerificationCode(req, URLString) == "True")
                {
                    ToastMessage("Verification code sent successfully");
                }
                else
                {
                    ToastMessage("Verification code sending failed");
                }
            }
            catch (Exception e)
            {
                e.Message.ToString();
            }
        }
    }
}
