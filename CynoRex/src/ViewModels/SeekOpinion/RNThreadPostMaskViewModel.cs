/*
 * Shows one invitation thread, still masked, from the local database, and lets the user accept,
 * block or report its creator. The constructor loads the logged-in user's details at once, then
 * starts a load that fills FirstName and PhotoFilePath when the thread row arrives. Each of the
 * three action commands first checks connectivity. It then posts the same JSON shape to one
 * connection-status endpoint, built from the thread creator and thread ID in ApiConstants plus the
 * logged-in user's ID. On success, accept unmasks the thread locally and opens the thread view,
 * while block and report delete the creator's local threads and return to the opinions list.
 * Messages of every kind go through ReportError.
 */
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.WebApi.WebApiInterfaces; 
using CynoRex.Services.DataBase.DBInterfaces;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using System;
using System.Collections.Generic;
using System.Windows.Input;
using CynoRex.ViewModels.Base;

namespace CynoRex.ViewModels.SeekOpinion
{
    /// <summary>
    /// View model for a masked invitation: shows who started the thread and lets the user accept,
    /// block or report the connection.
    /// </summary>
    public class RNThreadPostMaskViewModel: MvxViewModel
    {

        /// <summary>
        /// Serves all three local operations here: loading the thread, unmasking it after accept,
        /// and deleting the creator's threads after block or report.
        /// </summary>
        private readonly IRNThreadDBServices _getMyRNThreadListDBServices;
        private readonly ILastRefreshDBServices _lastrefreshDBServices;
        private readonly IUserInfoDBServices _userinfodbservices;
        /// <summary>
        /// Replaced in full by each load. Only its first row is read.
        /// </summary>
        public List<rnthread> _ThreadList = new List<rnthread>();
        /// <summary>
        /// Filled by GetLoginDetails in the constructor. The first row's userid becomes
        /// ConnectedUserID in every command's request.
        /// </summary>
        List<userlogindetails> logindetails = new List<userlogindetails>();
        string _name;
        /// <summary>
        /// Placeholder shown until the thread row loads.
        /// </summary>
        string _PhotoFilePath = "Second";

        /// <summary>
        /// GetLoginDetails runs first and synchronously, so logindetails is filled before the user
        /// can tap any command. The thread load is then started.
        /// </summary>
        public RNThreadPostMaskViewModel(IRNThreadDBServices getMyRNThreadListDBServices, IUserInfoDBServices userinfodbservices)
        {
            _getMyRNThreadListDBServices = getMyRNThreadListDBServices;
            _userinfodbservices = userinfodbservices;
            GetLoginDetails();
            // Not awaited; FirstName and PhotoFilePath are filled in later through property-change
            // notifications.
            getdatafromDB();
        }
        public void GetLoginDetails()
        {
            // Replaces the list with whatever the database returns. An empty result only fails
            // later, when a command reads index 0.
            logindetails = _userinfodbservices.GetUserLoginDetailsfromDB();
        }
        /// <summary>
        /// Because this is async void, the constructor cannot await it. If the list is empty or a
        /// field is null, the catch ends the load and FirstName stays null and PhotoFilePath keeps
        /// its placeholder.
        /// </summary>
        public async void getdatafromDB()
        {
            try
            {
                // The thread ID comes from ApiConstants rather than a parameter, so this shows
                // whichever thread ID is current when the view model is built.
                _ThreadList = await _getMyRNThreadListDBServices.GetMyRNThreadListFromDB(ThreadID: ApiConstants.RN_ThreadID);
                // Only the first row is used. ToString on a null column throws and ends the load
                // before the photo path is set.
                FirstName = _ThreadList[0].firstname.ToString();
                PhotoFilePath = _ThreadList[0].userphotopath.ToString();
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }


        public string FirstName
        {
            get { return _name; }
            // The change notification lets bound views update once the load finishes after
            // construction.
            set { _name = value; RaisePropertyChanged(() => FirstName); }
        }
        public string PhotoFilePath
        {
            get { return _PhotoFilePath; }
            set { _PhotoFilePath = value; RaisePropertyChanged(() => PhotoFilePath); }
        }

        #region BackCommand
        MvxCommand _gobackCommand;
        public ICommand MaskBackCommand
        {
            get
            {
                // Created on first access and then cached, so every binding receives the same
                // command instance.
                _gobackCommand = _gobackCommand ?? new MvxCommand(BackCommandClick);
                return _gobackCommand;
            }
        }

        private void BackCommandClick()
        {
            // Navigates back to the opinions list without closing this view model.
            ShowViewModel<SeekOpinionsViewModel>();
        }
        #endregion
        #region HomeCommand
        MvxCommand _gohomeCommand;
        public ICommand MaskHomeCommand
        {
            get
            {
                _gohomeCommand = _gohomeCommand ?? new MvxCommand(HomeCommandClick);
                return _gohomeCommand;
            }
        }
        private void HomeCommandClick()
        {
            // Navigates to the main screen without closing this view model.
            ShowViewModel<MainViewModel>();
        }
        #endregion
        #region AcceptConnectToApproveCommand
        MvxCommand _goacceptCommand;
        public ICommand MaskAcceptCommand
        {
            get
            {
                _goacceptCommand = _goacceptCommand ?? new MvxCommand(AcceptConnectToApproveCommandClick);
                return _goacceptCommand;
            }
        }
        /// <summary>
        /// ConnectionStatusId 1 is sent for accept, 3 for block and 4 for report spam; the three
        /// handlers are otherwise alike.
        /// </summary>
        public async void AcceptConnectToApproveCommandClick()
        {
            // With no connection, the user only sees the internet message and no request is sent.
            if (await Utils.CheckInternet())
            {
                try
                {
                    // Accept, block and report share this endpoint. They differ only in
                    // ConnectionStatusId and IsDeletedLink.
                    string url = ApiConstants.UpdateConnectionStatusReportNow;
                    Newtonsoft.Json.Linq.JObject json = new Newtonsoft.Json.Linq.JObject();
                    // The thread creator is the UserId and the logged-in user is the
                    // ConnectedUserID; logindetails must hold at least one row or this throws,
                    // which the catch below swallows silently.
                    json.Add("UserId", ApiConstants.RN_ThreadCreatedBy);
                    json.Add("ConnectedUserID", logindetails[0].userid);
                    json.Add("ConnectionStatusId", 1);
                    json.Add("ThreadID", ApiConstants.RN_ThreadID);
                    json.Add("IsDeletedLink", false);

                    Models.SuccessResult dbcalling = new Models.SuccessResult();
                    // SaveAll posts the JSON to the URL and returns a SuccessResult, whose
                    // IsSuccessful flag picks the branch below.
                    dbcalling = await CynoRex.Services.WebApi.WebApiServices.JalriVikApiServices.SaveAll(json, url);
                    if (dbcalling.IsSuccessful == true)
                    {
                        // After the server accepts, the local thread is unmasked by setting its
                        // mask value to "No", so it opens as a normal thread.
                        await _getMyRNThreadListDBServices.UpdateRNThreadMaskByThreadID(ThreadID: ApiConstants.RN_ThreadID, PropVal: "No");
                        ReportError("Accepted Successfully...");
                        // This view model is closed before navigating on. A navigation exception
                        // is caught here, so it never reaches the outer catch and the success
                        // message stands.
                        Close(this);
                        try
                        {
                            ShowViewModel<RNPostByThreadViewModel>();
                        }
                        catch (Exception ex)
                        {
                            ex.Message.ToString();
                        }
                    }
                    else
                    {
                        // The literal text "null" is also treated as no message, as a server may
                        // serialise a missing message that way.
                        if (dbcalling.ErrorMessage != null && dbcalling.ErrorMessage != "" && dbcalling.ErrorMessage != "null")
                        {
                            ReportError(dbcalling.ErrorMessage.ToString());
                        }
                        else
                        {
                            // Used when the server's error text is null, empty or the literal
                            // "null".
                            ReportError("Accepting Failed, Please Try Again...");
                        }
                    }
                }
                catch (Exception ex)
                {
                    ex.ToString();
                }
            }
            else
            {
                // Shown when the connectivity check fails.
                ReportError("Please Check Internet...");
            }
        }
        #endregion
        #region BlockConnectionCommand
        MvxCommand _goblockCommand;
        public ICommand MaskBlockCommand
        {
            get
            {
                _goblockCommand = _goblockCommand ?? new MvxCommand(BlockCommandClick);
                return _goblockCommand;
            }
        }
        /// <summary>
        /// Status 3 marks a block. Its shape, checks and error handling match the accept handler.
        /// </summary>
        private async void BlockCommandClick()
        {
            if (await Utils.CheckInternet())
            {
                try
                {
                    string url = ApiConstants.UpdateConnectionStatusReportNow;
                    Newtonsoft.Json.Linq.JObject json = new Newtonsoft.Json.Linq.JObject();
                    json.Add("UserId", ApiConstants.RN_ThreadCreatedBy);
                    json.Add("ConnectedUserID", logindetails[0].userid);
                    json.Add("ConnectionStatusId", 3);
                    json.Add("ThreadID", ApiConstants.RN_ThreadID);
                    // Block and report send IsDeletedLink true, which accept does not, and then
                    // remove the creator's threads locally.
                    json.Add("IsDeletedLink", true);

                    Models.SuccessResult dbcalling = new Models.SuccessResult();
                    dbcalling = await CynoRex.Services.WebApi.WebApiServices.JalriVikApiServices.SaveAll(json, url);
                    // The server is updated before any local change, so the local delete only runs
                    // after the server has accepted.
                    if (dbcalling.IsSuccessful == true)
                    {
                        
                        // RN_ThreadCreatedBy is a string parsed here; a non-numeric value throws
                        // and is swallowed by the outer catch, leaving the server updated and the
                        // local rows in place.
                        if (await _getMyRNThreadListDBServices.DeleteRNThreadAsync(UserId:int.Parse(ApiConstants.RN_ThreadCreatedBy)))
                        {
                            // The message, close and navigation happen only when the local delete
                            // returns true. A false result shows nothing and leaves this view
                            // open.
                            ReportError("Blocked Successfully...");
                            Close(this);
                            try
                            {
                                ShowViewModel<SeekOpinionsViewModel>();
                            }
                            catch (Exception ex)
                            {
                                ex.Message.ToString();
                            }
                        }
                    }
                    else
                    {
                        if (dbcalling.ErrorMessage != null && dbcalling.ErrorMessage != "" && dbcalling.ErrorMessage != "null")
                        {
                            ReportError(dbcalling.ErrorMessage.ToString());
                        }
                        else
                        {
                            // Used when the server reports failure without usable error text.
                            ReportError("Blocking Failed, Please Try Again...");
                        }
                    }
                }
                catch (Exception ex)
                {
                    ex.ToString();
                }
            }
            else
            {
                ReportError("Please Check Internet...");
            }
        }
        #endregion
        #region ReportSpamConnectionCommand
        MvxCommand _goReportSpamCommand;
        public ICommand MaskReportSpamCommand
        {
            get
            {
                _goReportSpamCommand = _goReportSpamCommand ?? new MvxCommand(ReportSpamCommandClick);
                return _goReportSpamCommand;
            }
        }
        /// <summary>
        /// Identical to the block handler except for status 4 and its message texts.
        /// </summary>
        private async void ReportSpamCommandClick()
        {
            if (await Utils.CheckInternet())
            {
                try
                {
                    string url = ApiConstants.UpdateConnectionStatusReportNow;
                    Newtonsoft.Json.Linq.JObject json = new Newtonsoft.Json.Linq.JObject();
                    json.Add("UserId", ApiConstants.RN_ThreadCreatedBy);
                    json.Add("ConnectedUserID", logindetails[0].userid);
                    json.Add("ConnectionStatusId", 4);
                    json.Add("ThreadID", ApiConstants.RN_ThreadID);
                    json.Add("IsDeletedLink", true);

                    Models.SuccessResult dbcalling = new Models.SuccessResult();
                    dbcalling = await CynoRex.Services.WebApi.WebApiServices.JalriVikApiServices.SaveAll(json, url);
                    if (dbcalling.IsSuccessful == true)
                    {
                        // As with block, the creator's ID string is parsed to int and all of that
                        // user's local threads are deleted.
                        if (await _getMyRNThreadListDBServices.DeleteRNThreadAsync(UserId: int.Parse(ApiConstants.RN_ThreadCreatedBy)))
                        {
                            // Shown only after both the server update and the local delete
                            // succeed.
                            ReportError("Member ReportSpamed Sucessfully...");
                            Close(this);
                            try
                            {
                                ShowViewModel<SeekOpinionsViewModel>();
                            }
                            catch (Exception ex)
                            {
                                ex.Message.ToString();
                            }
                        }
                    }
                    else
                    {
                        if (dbcalling.ErrorMessage != null && dbcalling.ErrorMessage != "" && dbcalling.ErrorMessage != "null")
                        {
                            ReportError(dbcalling.ErrorMessage.ToString());
                        }
                        else
                        {
                            // Used when the server reports failure without usable error text.
                            ReportError("ReportSpam Failed, Please Try Again...");
                        }
                    }
                }
                catch (Exception ex)
                {
                    ex.ToString();
                }
            }
            else
            {
                // Shown when the connectivity check fails.
                ReportError("Please Check Internet...");
            }
        }
        #endregion
        public void ReportError(string error)
        {
            // IErrorReporter is resolved from the MvvmCross container on every call. It carries
            // success notices as well as errors.
            MvvmCross.Platform.Mvx.Resolve<IErrorReporter>().ReportError(error);
        }

    }
}
