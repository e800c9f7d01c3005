/*
 * Lists the OTC medicines stored locally for the current prescription (ApiConstants.MyMedicineId)
 * and sends them as a pending medicine request. The constructor loads the login details and the
 * OTC rows, builds each row's quantity-and-unit label, and chooses between the list and the help
 * text. SaveClickMethod reads the rows from the database again, packs them with values from the
 * static ApiConstants class into one JSON request, and posts it through
 * PharmacyApiServices.SaveDetails. It then navigates according to the ApiConstants flags, some of
 * which it resets. SendEnable is cleared while a send runs and is set back on every failure path.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using CynoRex.Models;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.WebApi.WebApiServices;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using Newtonsoft.Json.Linq;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.ViewModels.Base;

namespace CynoRex.ViewModels.Medicines
{
  /// <summary>
  /// Each command below is created on its first get and cached, so the binding always receives the
  /// same instance.
  /// </summary>
  public class AddOTCMedicineListViewModel : MvxViewModel
    {
        /// <summary>
        /// Holds the help text shown when no OTC rows exist; the constructor fills it with the help
        /// content for screen id 8.
        /// </summary>
        private string _HelpText;
        public string HelpText
        {
            get { return _HelpText; }
            set
            {
                _HelpText = value;
                RaisePropertyChanged(() => HelpText);
            }
        }

        /// <summary>
        /// The constructor sets this to true only when OTC rows exist, always the opposite of
        /// OrdersVideo.
        /// </summary>
        private bool _HelpTextViewOrders;
        public bool HelpTextViewOrders
        {
            get { return _HelpTextViewOrders; }
            set
            {
                _HelpTextViewOrders = value;
                RaisePropertyChanged(() => HelpTextViewOrders);
            }
        }
        /// <summary>
        /// True only when the constructor finds no OTC rows for the current prescription.
        /// </summary>
        private bool _OrdersVideo;
        public bool OrdersVideo
        {
            get { return _OrdersVideo; }
            set
            {
                _OrdersVideo = value;
                RaisePropertyChanged(() => OrdersVideo);
            }
        }
        private MvxCommand _goBackToHome;
        public ICommand GoBackToHomeCommand
        {
            get
            {
                _goBackToHome = _goBackToHome ?? new MvxCommand(GoToHome);
                return _goBackToHome;
            }
        }


        /// <summary>
        /// ShowViewModel opens MainViewModel as a new view; it does not close this one.
        /// </summary>
        public void GoToHome()
        {
            ShowViewModel<MainViewModel>();
        }

        private MvxCommand _goBackToBackCommand;
        public ICommand GoBackToBackCommand
        {
            get
            {
                _goBackToBackCommand = _goBackToBackCommand ?? new MvxCommand(BackToMyScheduleCommand);
                return _goBackToBackCommand;
            }
        }


        /// <summary>
        /// Back navigation opens SkipOTCMedicineViewModel as a new view rather than closing this
        /// one.
        /// </summary>
        public void BackToMyScheduleCommand()
        {
           
            ShowViewModel<SkipOTCMedicineViewModel>();
        }

        private MvxCommand _OrderClick;
        public ICommand OrderClick
        {
            get { _OrderClick = _OrderClick ?? new MvxCommand(OrderClickMethod);
                return _OrderClick;
            }
        }

        /// <summary>
        /// The list on this screen is built only in the constructor, so rows added in
        /// AddOTCViewModel appear once a new instance of this view model is created.
        /// </summary>
        private void OrderClickMethod()
        {
            ShowViewModel<AddOTCViewModel>();
        }

        /// <summary>
        /// Bound to the Send button, so false blocks a second tap while a request is in flight.
        /// </summary>
        private bool _SendEnable;

        public bool SendEnable
        {
            get { return _SendEnable; }
            set { _SendEnable = value; RaisePropertyChanged(() => SendEnable); }
        }
        

        private MvxCommand _SaveClickCommand;
        public ICommand SaveClickCommand
        {
            get
            {
                _SaveClickCommand = _SaveClickCommand ?? new MvxCommand(SaveClickMethod);
                return _SaveClickCommand;
            }
        }

        /// <summary>
        /// As an async void command handler, any exception from the awaited call goes to the
        /// synchronization context, not to the command. The two branches differ only in the
        /// MedicineRequestID they send and in the steps that follow a success.
        /// </summary>
        private async void SaveClickMethod()
        {

            // Cleared before anything else, so a repeated tap cannot start a second send while
            // SaveDetails is awaited.
            SendEnable = false;

            // "Yes" adds to an existing request and reuses MedicinesOrderedRequestNewID; otherwise
            // a new request is made and the server's NewID is stored for later sends.
            if (ApiConstants.isCallingFromPharmacyList == "Yes")
            {
                JArray jaMedicineOTCList = new JArray();


                //Loading From DB by MedicineID
                _getMyotcListfromDB = JalriVikDBServices.getMedicineotctablefromDB(ApiConstants.MyMedicineId);
                // Rows are read again from the database rather than taken from the bound list. An
                // empty result sends nothing, shows a toast and re-enables Send.
                if (_getMyotcListfromDB.Count > 0)
                {
                    //Parsing otc list 

                    for (int a = 0; a < _getMyotcListfromDB.Count; a++)
                    {
                        // A null Size is replaced with "" on the loaded row, so the ToString call
                        // below does not throw a NullReferenceException.
                        if (_getMyotcListfromDB[a].Size == null)
                        {
                            _getMyotcListfromDB[a].Size = "";
                        }
                        // Each row becomes one JSON object whose values are all strings; for
                        // example, Quantity 2 is sent as "2".
                        JObject medicinesOTCObject = new JObject();

                        medicinesOTCObject.Add("MedicineRequestID", _getMyotcListfromDB[a].MedicineRequestID.ToString());
                        medicinesOTCObject.Add("MedicineOTCID", _getMyotcListfromDB[a].MedicineOTCID.ToString());
                        medicinesOTCObject.Add("MedicineOTCName", _getMyotcListfromDB[a].MedicineOTCName.ToString());
                        medicinesOTCObject.Add("Size", _getMyotcListfromDB[a].Size.ToString());
                        medicinesOTCObject.Add("Quantity", _getMyotcListfromDB[a].Quantity.ToString());
                        medicinesOTCObject.Add("QuantityUOMID", _getMyotcListfromDB[a].QuantityUOMID.ToString());
                        medicinesOTCObject.Add("UpdatedBy", _getMyotcListfromDB[a].UpdatedBy.ToString());
                        jaMedicineOTCList.Add(medicinesOTCObject);

                    }

                    //Parsing medicine request list
                    JObject medicinesRequestObject = new JObject();

                    // This is the ID kept from an earlier successful send in the other branch, so
                    // the server receives the existing request ID instead of 0.
                    medicinesRequestObject.Add("MedicineRequestID", ApiConstants.MedicinesOrderedRequestNewID);
                    medicinesRequestObject.Add("MedicinePrescriptionID", ApiConstants.MyMedicineId);
                    // Assumes at least one login row; an empty LoginDetailsFromDB throws here.
                    medicinesRequestObject.Add("UserID", LoginDetailsFromDB[0].userid);
                    medicinesRequestObject.Add("PharmacyID", ApiConstants.PharmacyIDtemp);
                    medicinesRequestObject.Add("Status", "Pending");
                    medicinesRequestObject.Add("UpdatedBy", LoginDetailsFromDB[0].userid);
                    medicinesRequestObject.Add("ObjMedicineOTCList", jaMedicineOTCList);
                    // Taken as-is from ApiConstants, so it must be filled before Save is tapped.
                    medicinesRequestObject.Add("ObjMedicinesOrderedRequestList", ApiConstants.jaMedicineListAfter);

                    var URL = ApiConstants.SaveMedicineRequest;
                    SuccessResult successResult = new SuccessResult();
                    // The SuccessResult created above is replaced by the awaited result.
                    successResult = await PharmacyApiServices.SaveDetails(medicinesRequestObject, URL);

                    if (successResult.IsSuccessful)
                    {
                        // Navigation and the toast happen only when isFromPharmacyList is "Yes".
                        // Otherwise a success shows nothing, and Send stays disabled.
                        if (ApiConstants.isFromPharmacyList == "Yes")
                        {
                            if (ApiConstants.FromRequestHistory == "Yes")
                            {
                                // The flag is reset so that a later save is not routed as coming
                                // from the pharmacy list.
                                ApiConstants.isFromPharmacyList = "";

                                ToastMessage("Request Sent!!");
                                ShowViewModel<RequestHistoryViewModel>();
                            }
                            else
                            {
                                ApiConstants.isFromPharmacyList = "";

                                ToastMessage("Request Sent!!");
                                ShowViewModel<PrescriptionMedicinesListViewModel>();
                            }
                        }

                    }
                    else
                    {
                        SendEnable = true;

                        //Check if Network error
                        if (successResult.ErrorMessage != null && successResult.ErrorMessage != "")
                        {
                            ToastMessage((successResult.ErrorMessage).ToString());
                        }
                        else
                        {
                            ToastMessage("Request Sending Failed, Please Try Again...");
                        }
                    }
                }
                else
                {
                    SendEnable = true;
                    ToastMessage("Please add atleast one OTC medicine");
                }

            }
            else
            {
                JArray jaMedicineOTCList = new JArray();

                // Created before the empty check; its MedicineRequestID is sent as 0 in this
                // branch.
                JObject medicinesRequestObject = new JObject();

                //Loading From DB by MedicineID
                _getMyotcListfromDB = JalriVikDBServices.getMedicineotctablefromDB(ApiConstants.MyMedicineId);
                // Same empty-list rule as in the pharmacy-list branch: no rows means no request
                // and Send is re-enabled.
                if (_getMyotcListfromDB.Count > 0)
                {
                    //Parsing otc list

                    for (int a = 0; a < _getMyotcListfromDB.Count; a++)
                    {
                        if (_getMyotcListfromDB[a].Size == null)
                        {
                            _getMyotcListfromDB[a].Size = "";
                        }
                        JObject medicinesOTCObject = new JObject();

                        medicinesOTCObject.Add("MedicineRequestID", _getMyotcListfromDB[a].MedicineRequestID.ToString());
                        medicinesOTCObject.Add("MedicineOTCID", _getMyotcListfromDB[a].MedicineOTCID.ToString());
                        medicinesOTCObject.Add("MedicineOTCName", _getMyotcListfromDB[a].MedicineOTCName.ToString());
                        medicinesOTCObject.Add("Size", _getMyotcListfromDB[a].Size.ToString());
                        medicinesOTCObject.Add("Quantity", _getMyotcListfromDB[a].Quantity.ToString());
                        medicinesOTCObject.Add("QuantityUOMID", _getMyotcListfromDB[a].QuantityUOMID.ToString());
                        medicinesOTCObject.Add("UpdatedBy", _getMyotcListfromDB[a].UpdatedBy.ToString());
                        jaMedicineOTCList.Add(medicinesOTCObject);

                    }

                    //Parsing medicine request list


                    medicinesRequestObject.Add("MedicineRequestID", 0);
                    medicinesRequestObject.Add("MedicinePrescriptionID", ApiConstants.MyMedicineId);
                    medicinesRequestObject.Add("UserID", LoginDetailsFromDB[0].userid);
                    medicinesRequestObject.Add("PharmacyID", ApiConstants.PharmacyIDtemp);
                    medicinesRequestObject.Add("Status", "Pending");
                    medicinesRequestObject.Add("UpdatedBy", LoginDetailsFromDB[0].userid);
                    medicinesRequestObject.Add("ObjMedicineOTCList", jaMedicineOTCList);
                    medicinesRequestObject.Add("ObjMedicinesOrderedRequestList", ApiConstants.jaMedicineListAfter);

                    var URL = ApiConstants.SaveMedicineRequest;
                    SuccessResult successResult = new SuccessResult();
                    successResult = await PharmacyApiServices.SaveDetails(medicinesRequestObject, URL);

                    if (successResult.IsSuccessful)
                    {

                        // Marks the chosen pharmacy as requested in the local table. The ?
                        // placeholders are bound in order: true, then PharmacyIDtemp.
                        string updatequery = "Update pharmacydetails set IsUserPharmacyRequested = ? where PharmacyID = ?";
                        ApiConstants._gbconnection.Execute(updatequery, true, ApiConstants.PharmacyIDtemp);

                        // The new ID goes through ToString and Convert.ToInt32, which throws
                        // FormatException if it is not integer text. It is stored so that the
                        // pharmacy-list branch sends it as MedicineRequestID.
                        ApiConstants.MedicinesOrderedRequestNewID = Convert.ToInt32(successResult.NewID.ToString());

                        ApiConstants.isFromPharmacyList = "";

                        ToastMessage("Request Sent!!");
                        // After a new request, the flow continues to the multi-request popup
                        // instead of one of the list screens.
                        ShowViewModel<PopupMultiRequestViewModel>();

                    }
                    else
                    {
                        SendEnable = true;

                        //Check if Network error
                        if (successResult.ErrorMessage != null && successResult.ErrorMessage != "")
                        {
                            ToastMessage((successResult.ErrorMessage).ToString());
                        }
                        else
                        {
                            ToastMessage("Request Sending Failed, Please Try Again...");
                        }
                    }
                }
                else
                {
                    SendEnable = true;

                    ToastMessage("Please add atleast one OTC medicine");
                }

            }

        }
        /// <summary>
        /// Resolves IErrorReporter through Mvx on each call. It carries success messages as well as
        /// errors.
        /// </summary>
        public void ToastMessage(string error)
        {

            var errorReporter = Mvx.Resolve<IErrorReporter>();
            errorReporter.ReportError(error);

        }


       


        /// <summary>
        /// Takes the tapped medicineotctable row; the handler below is empty, so taps have no
        /// effect.
        /// </summary>
        private MvxCommand<medicineotctable> _MyotcListClickCommand;
        public ICommand MyotcListClickCommand
        {
            get
            {
                _MyotcListClickCommand = _MyotcListClickCommand ?? new MvxCommand<medicineotctable>(MyotcListClick);
                return _MyotcListClickCommand;
            }
        }

        private void MyotcListClick(medicineotctable item)
        {
        }
     

    
        /// <summary>
        /// Bound list for the view. SaveClickMethod overwrites the backing field directly, which
        /// raises no change notification.
        /// </summary>
        public List<medicineotctable> MyotcListfromDB
        {
            get
            {
                return _getMyotcListfromDB;
            }
            set
            {
                _getMyotcListfromDB = value;
                RaisePropertyChanged(() => MyotcListfromDB);
            }
        }
        /// <summary>
        /// Starts empty, so a binding read before the constructor loads data sees no rows rather
        /// than null.
        /// </summary>
        List<medicineotctable> _getMyotcListfromDB = new List<medicineotctable>();

        /// <summary>
        /// Filled by GetLoginDetails; element 0 supplies the UserID and UpdatedBy for every
        /// request.
        /// </summary>
        List<userlogindetails> LoginDetailsFromDB = new List<userlogindetails>();

        private readonly IUserInfoDBServices _userInfoDBservices;
        private readonly IJalriVikDBServices _jalriVikdbservices;
        /// <summary>
        /// Screen id passed to GethelpcontentbyScreen; the constructor sets it to 8.
        /// </summary>
        private int Helpid;

        /// <summary>
        /// The services must be assigned before GetLoginDetails runs, because that method reads
        /// _userInfoDBservices.
        /// </summary>
        public AddOTCMedicineListViewModel(IUserInfoDBServices userInfoDBservices,IJalriVikDBServices jalriVikdbservices)
        {
            SendEnable = true;
            _userInfoDBservices = userInfoDBservices;
            _jalriVikdbservices=jalriVikdbservices;
            GetLoginDetails();
            Helpid = 8;
            // Any exception is swallowed. For example, if the help lookup returns no rows, [0]
            // throws after OrdersVideo is already true, so HelpText stays null and
            // HelpTextViewOrders stays false.
            try
            {
                _getMyotcListfromDB = JalriVikDBServices.getMedicineotctablefromDB(ApiConstants.MyMedicineId);
                if (_getMyotcListfromDB.Count > 0)
                {
                    for (int i = 0; i < _getMyotcListfromDB.Count; i++)
                    {
                        string uomString = "";
                        // Looks up each row's unit by QuantityUOMID, and only the first match's
                        // name is used.
                        _getMyotcUOMListfromDBList = JalriVikDBServices.getMedicinelistfromDBbyID(_getMyotcListfromDB[i].QuantityUOMID);
                        if (_getMyotcUOMListfromDBList.Count > 0)
                        {
                            uomString = _getMyotcUOMListfromDBList[0].MedicineUOMName;
                        }

                        // Quantity 2 with unit "Tablets" gives "2 Tablets"; with no unit match the
                        // label is "2 " with a trailing space.
                        _getMyotcListfromDB[i].QtyandUom = _getMyotcListfromDB[i].Quantity + " " + uomString;
                    }
                    OrdersVideo = false;
                    HelpText = "";
                    HelpTextViewOrders = true;
                }
                else
                {
                    OrdersVideo = true;
                   // Uses the injected service instance, while the row loads above call the static
                   // JalriVikDBServices.
                   HelpText = _jalriVikdbservices.GethelpcontentbyScreen(Helpid)[0].Helpcontent.ToString();
                    HelpTextViewOrders = false;
                }
            }
            catch (Exception)
            {
            }
          

        }

        /// <summary>
        /// Replaces the whole list on each call, so calling it again refreshes the user used in
        /// later sends.
        /// </summary>
        public void GetLoginDetails()
        {
            LoginDetailsFromDB = _userInfoDBservices.GetUserLoginDetailsfromDB();
        }
       

        /// <summary>
        /// Scratch list reused for each row's unit lookup in the constructor; it holds only the
        /// last row's result.
        /// </summary>
        List<CynoRex.Services.DataBase.Tables.medicineuommasters> _getMyotcUOMListfromDBList = new List<medicineuommasters>();
       

    }
}
