/*
 * Collects optional special instructions, sends the medicine request to the web API, then clears
 * the chosen address and navigates on. The constructor loads the stored login rows, and the first
 * of them supplies UserID and UpdatedBy. SendClickCommandClick uses
 * ApiConstants.isCallingFromPharmacyList to choose between two payloads. The multi-pharmacy
 * payload reuses MedicinesOrderedRequestNewID; the single-pharmacy payload sends ID 0, stores the
 * returned NewID in that same field and opens PopupMultiRequestViewModel. Failures are reported
 * through ToastMessage to the IErrorReporter resolved from the Mvx container, and
 * CloseClickCommand returns to SkipOTCMedicineViewModel.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Windows.Input;
using CynoRex.PCLUtils;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using CynoRex.Services.DataBase.DBInterfaces;
using MvvmCross.Platform;
using Newtonsoft.Json.Linq;
using CynoRex.Services.WebApi.WebApiServices;
using CynoRex.Models;
using MvvmCross.Core;
using CynoRex.Services.WebApi.WebApiInterfaces;
namespace CynoRex.ViewModels
{
    public class SpecialInstructionViewModel : MvxViewModel
    {

        #region Constructor
        private readonly IUserInfoDBServices _userinfodbservices;

        /// <summary>
        /// GetLoginDetails replaces this list with the database result. Only element 0 is read, so
        /// an empty list makes the send throw into its catch block.
        /// </summary>
        List<Services.DataBase.Tables.userlogindetails> logindetails = new List<Services.DataBase.Tables.userlogindetails>();

        public SpecialInstructionViewModel(IUserInfoDBServices userinfodbservices)
        {
            // Only this constructor sets SendEnable to true; SendClickCommandClick sets it to
            // false, and nothing in this class sets it back.
            SendEnable = true;   //Form Button Visible
            _userinfodbservices = userinfodbservices;
            GetLoginDetails();
        }
        public void ToastMessage(string error)
        {
            var _errorReporter = Mvx.Resolve<IErrorReporter>();
            _errorReporter.ReportError(error);
        }
        #endregion
        #region " Values "

        public string _SInsRemarks;
        public string SInsRemarks
        {
            get { return _SInsRemarks; }
            set
            {
                _SInsRemarks = value;
                RaisePropertyChanged(() => SInsRemarks);
            }
        }


        private bool _SendEnable;
        public bool SendEnable
        {
            get { return _SendEnable; }
            set
            {
                _SendEnable = value;
                RaisePropertyChanged(() => SendEnable);
            }
        }


        #endregion
        #region "GetLoginDetails"
        public void GetLoginDetails()
        {
            logindetails = _userinfodbservices.GetUserLoginDetailsfromDB();
        }
        #endregion
        #region Commands
        public MvxCommand _SendClickCommand;
        public ICommand SendClickCommand
        {
            get
            {
                _SendClickCommand = _SendClickCommand ?? new MvxCommand(SendClickCommandClick);
                return _SendClickCommand;
            }
        }

        public MvxCommand _CloseClickCommand;
        public ICommand CloseClickCommand
        {
            get
            {
                _CloseClickCommand = _CloseClickCommand ?? new MvxCommand(CloseClickCommandClick);
                return _CloseClickCommand;
            }
        }
        /// <summary>
        /// Because the method is async void, exceptions cannot reach the caller; the try/catch
        /// turns any of them, including one from the awaited save, into the generic failure toast.
        /// </summary>
        public async void SendClickCommandClick()
        {
            try
            {
                // Disables the bound send button at the start of each attempt.
                SendEnable = false;
                // A null remark becomes an empty string, so the payload carries a string for
                // SpecialInstructions.
                if (SInsRemarks == null)
                {
                    SInsRemarks = "";
                }
                // "Yes" selects the multi-pharmacy endpoint and payload; any other value,
                // including null, takes the single-pharmacy branch.
                if (ApiConstants.isCallingFromPharmacyList == "Yes")
                {
                    JArray jaMedicineOTCList = new JArray();
                    JObject joMedicineOTC = new JObject();

                    JArray jaMedicinesOrderedRequestList = new JArray();
                    JObject joMedicinesOrderedRequest = new JObject();

                    var selectParams = new JObject();
                    // MedicinesOrderedRequestNewID holds the NewID stored by a successful
                    // single-pharmacy send in the else branch, which links this request to that
                    // earlier one.
                    selectParams.Add("MedicineRequestID", ApiConstants.MedicinesOrderedRequestNewID);
                    selectParams.Add("MedicinePrescriptionID", ApiConstants.MyMedicineId);
                    selectParams.Add("UserID", logindetails[0].userid);
                    selectParams.Add("PharmacyID", ApiConstants.PharmacyIDtemp);
                    selectParams.Add("Status", "Pending");
                    selectParams.Add("LinkRequestID", "0");
                    selectParams.Add("GooglePlaceID", ApiConstants.GooglePalceIdForFinalAddress);
                    selectParams.Add("DeliveryAddress", ApiConstants.FinalAddress);
                    selectParams.Add("SpecialInstructions", SInsRemarks);
                    selectParams.Add("UpdatedBy", logindetails[0].userid);
                    // jaPharmacyIds and jaMedicineListAfter are JSON arrays built elsewhere and
                    // sent as they are; jaMedicineOTCList is a new, empty array in both branches.
                    selectParams.Add("ObjMultiPharmaciesList", ApiConstants.jaPharmacyIds);
                    selectParams.Add("ObjMedicineOTCList", jaMedicineOTCList);
                    selectParams.Add("ObjMedicinesOrderedRequestList", ApiConstants.jaMedicineListAfter);
                    string completeURL = ApiConstants.SaveMedicineRequest_Multipule;
                    SuccessResult msg = new SuccessResult();
                    // The connectivity check is waited on synchronously through Result before the
                    // awaited save begins.
                    if (Utils.CheckInternet().Result)
                    {
                        msg = await PharmacyApiServices.SaveDetails(selectParams, completeURL);
                        if (msg.IsSuccessful == true)
                        {
                            #region OffLine and On Line
                            // Clearing the address makes SkipOTCMedicineViewModel refuse to go
                            // forward until a new one is chosen. If isFromPharmacyList is not
                            // "Yes", this branch ends with no toast and no navigation.
                            ApiConstants.FinalAddress = "";
                            ApiConstants.GooglePalceIdForFinalAddress = "";
                            if (ApiConstants.isFromPharmacyList == "Yes")
                            {
                                if (ApiConstants.FromRequestHistory == "Yes")
                                {
                                    ApiConstants.isFromPharmacyList = "";
                                    ToastMessage("Request Sent!!");
                                    ShowViewModel<RequestHistoryViewModel>();
                                    return;
                                }
                                else
                                {
                                    ApiConstants.isFromPharmacyList = "";
                                    ToastMessage("Request Sent!!");
                                    ShowViewModel<Prescriptions.MyPrescriptionsViewModel>();
                                    return;
                                }
                            }
                            #endregion
                        }
                        else
                        {
                            // If ErrorMessage is null, ToString throws and the catch shows the
                            // generic failure toast instead.
                            ToastMessage(msg.ErrorMessage.ToString());
                            return;
                        }
                    }
                    else
                    {
                        ToastMessage("Please Check Internet...");
                        return;
                    }
                }
                else
                {
                    JArray jaMedicineOTCList = new JArray();
                    JObject joMedicineOTC = new JObject();

                    JArray jaMedicinesOrderedRequestList = new JArray();
                    JObject joMedicinesOrderedRequest = new JObject();

                    var selectParams = new JObject();
                    selectParams.Add("MedicineRequestID", 0);
                    selectParams.Add("MedicinePrescriptionID", ApiConstants.MyMedicineId);
                    selectParams.Add("UserID", logindetails[0].userid);
                    selectParams.Add("PharmacyID", ApiConstants.PharmacyIDtemp);
                    selectParams.Add("Status", "Pending");
                    selectParams.Add("GooglePlaceID", ApiConstants.GooglePalceIdForFinalAddress);
                    selectParams.Add("DeliveryAddress", ApiConstants.FinalAddress);
                    selectParams.Add("SpecialInstructions", SInsRemarks);
                    selectParams.Add("UpdatedBy", logindetails[0].userid);
                    selectParams.Add("ObjMedicineOTCList", jaMedicineOTCList);
                    selectParams.Add("ObjMedicinesOrderedRequestList", ApiConstants.jaMedicineListAfter);
                    string completeURL = ApiConstants.SaveMedicineRequest;
                    SuccessResult msg = new SuccessResult();
                    // An unsuccessful save in this branch reports the server message and does not navigate.
                    if (Utils.CheckInternet().Result)
                    {
                        msg = await PharmacyApiServices.SaveDetails(selectParams, completeURL);
                        if (msg.IsSuccessful == true)
                        {
                            ApiConstants.FinalAddress = "";
                            ApiConstants.GooglePalceIdForFinalAddress = "";
                            #region OffLine and OnLine
                            // Marks the pharmacy as requested in the local database through the
                            // shared connection; the two ? placeholders take the string "True" and
                            // PharmacyIDtemp, in that order.
                            string guery = "Update pharmacydetails set IsUserPharmacyRequested = ? where PharmacyID = ?";
                            ApiConstants._gbconnection.Execute(guery, true.ToString(), ApiConstants.PharmacyIDtemp);

                            // The multi-pharmacy branch later sends this value as
                            // MedicineRequestID.
                            ApiConstants.MedicinesOrderedRequestNewID = msg.NewID;
                            ApiConstants.isFromPharmacyList = "";
                            ToastMessage("Request Sent!!");
                            ShowViewModel<PopupMultiRequestViewModel>();
                            return;
                            #endregion
                        }
                        else
                        {
                            ToastMessage(msg.ErrorMessage.ToString());
                            return;
                        }
                    }
                    else
                    {
                        // There is no return here, unlike the other exits, but nothing follows, so
                        // the method ends the same way.
                        ToastMessage("Please Check Internet...");
                    }
                }
            }
            catch (Exception)
            {
                ToastMessage("Sending Failed, Please Try Again...");
            }
        }

        /// <summary>
        /// Returns without sending anything and without changing any ApiConstants values.
        /// </summary>
        public void CloseClickCommandClick()
        {
            ShowViewModel<SkipOTCMedicineViewModel>();
        }
        #endregion




    }

}
