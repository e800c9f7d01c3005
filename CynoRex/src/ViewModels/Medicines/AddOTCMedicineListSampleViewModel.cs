/*
 * Backs a screen that lists the OTC medicines stored locally for the current prescription
 * (ApiConstants.MyMedicineId) and sends them to a pharmacy as a pending request. The constructor
 * loads the login row and the medicine rows, builds each row's quantity-and-unit text, and shows
 * either the list or a help text when the list is empty. SaveClickMethod reloads the rows, wraps
 * them with delivery data held in static ApiConstants fields, and posts either a new request or a
 * multi-pharmacy request, depending on ApiConstants.isCallingFromPharmacyList. Shared state lives
 * in ApiConstants, which the save path both reads and clears, and the home, back and order
 * commands only navigate.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using CynoRex.Models;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.WebApi.WebApiServices;
using CynoRex.ViewModels.Base;
using CynoRex.ViewModels.Prescriptions;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using Newtonsoft.Json.Linq;

namespace CynoRex.ViewModels.Medicines
{
    /// <summary>
    /// MvvmCross resolves the two database services passed to the constructor, so the login details
    /// and the medicine rows are loaded as soon as the view model is built.
    /// </summary>
    public class AddOTCMedicineListSampleViewModel : MvxViewModel
    {
        #region Properties

        private List<medicineotctable> _getMyotcListfromDB = new List<medicineotctable>();
        /// <summary>
        /// Rows of medicineotctable shown in the list; the setter raises a change notification, but
        /// the constructor and SaveClickMethod assign the backing field directly, so those reloads
        /// notify no view.
        /// </summary>
        public List<medicineotctable> MyotcListfromDB
        {
            get { return _getMyotcListfromDB; }
            set
            {
                _getMyotcListfromDB = value;
                RaisePropertyChanged(() => MyotcListfromDB);
            }
        }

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
        /// True when the medicine list has rows, false when the help text is shown instead; the
        /// constructor sets it together with OrdersVideo and HelpText.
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
        /// Set to the opposite of HelpTextViewOrders: true only when no OTC rows were found for the
        /// prescription.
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

        /// <summary>
        /// The commands below are created on first read and cached, so every binding gets the same
        /// command instance.
        /// </summary>
        private MvxCommand _goBackToHome;
        public ICommand GoBackToHomeCommand
        {
            get
            {
                _goBackToHome = _goBackToHome ?? new MvxCommand(GoToHome);
                return _goBackToHome;
            }
        }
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

        public void BackToMyScheduleCommand()
        {
            ShowViewModel<SkipOTCMedicineViewModel>();
        }

        private MvxCommand _OrderClick;

        public ICommand OrderClick
        {
            get
            {
                _OrderClick = _OrderClick ?? new MvxCommand(OrderClickMethod);
                return _OrderClick;
            }
        }

        void OrderClickMethod()
        {
            ShowViewModel<AddOTCViewModel>();
        }

        /// <summary>
        /// Guards against double sends: SaveClickMethod clears it before any work, and only the
        /// failure, empty-list and exception paths set it back to true.
        /// </summary>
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

        private MvxCommand _SaveClickCommand;
        public ICommand SaveClickCommand
        {
            get
            {
                _SaveClickCommand = _SaveClickCommand ?? new MvxCommand(SaveClickMethod);
                return _SaveClickCommand;
            }
        }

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

        /// <summary>
        /// Async void, so callers cannot await it; exceptions thrown inside either try block,
        /// including after an await, end in the matching catch, which only re-enables Send without
        /// a message.
        /// </summary>
        async void SaveClickMethod()
        {
            this.SendEnable = false;
            // A null remark becomes an empty string so that SpecialInstructions is always sent as
            // a string value.
            if (SInsRemarks == null)
            {
                SInsRemarks = "";
            }
            // The string "Yes" picks the multi-pharmacy save; any other value, including null,
            // takes the new-request branch below.
            if (ApiConstants.isCallingFromPharmacyList == "Yes")
            {
                try
                {
                    JArray jaMedicineList = new JArray();
                    JArray jaPharmacyIds = new JArray();
                    JObject jObjectMedicineDetails = new JObject();
                    // Re-reads the rows from the database instead of using the list built in the
                    // constructor, so edits made elsewhere since then are included.
                    _getMyotcListfromDB = JalriVikDBServices.getMedicineotctablefromDB(ApiConstants.MyMedicineId);
                    if (_getMyotcListfromDB.Count > 0)
                    {
                        for (int i = 0; i < _getMyotcListfromDB.Count; i++)
                        {
                            // Size is the only field normalised; calling ToString on a null Size
                            // would throw, and the catch would just re-enable Send.
                            if (_getMyotcListfromDB[i].Size == null)
                            {
                                _getMyotcListfromDB[i].Size = "";
                            }

                            JObject jobOTC = new JObject();

                            jobOTC.Add("MedicineRequestID", _getMyotcListfromDB[i].MedicineRequestID.ToString());
                            jobOTC.Add("MedicineOTCID", _getMyotcListfromDB[i].MedicineOTCID.ToString());
                            jobOTC.Add("MedicineOTCName", _getMyotcListfromDB[i].MedicineOTCName.ToString());
                            jobOTC.Add("Size", _getMyotcListfromDB[i].Size.ToString());
                            jobOTC.Add("Quantity", _getMyotcListfromDB[i].Quantity.ToString());
                            jobOTC.Add("QuantityUOMID", _getMyotcListfromDB[i].QuantityUOMID.ToString());
                            jobOTC.Add("UpdatedBy", _getMyotcListfromDB[i].UpdatedBy.ToString());

                            jaMedicineList.Add(jobOTC);
                        }

                        JObject jobj = new JObject();
                        // Reuses the request ID that the other branch stores from minfo.NewID
                        // after a successful new request, so this payload extends an existing
                        // request rather than creating one.
                        jobj.Add("MedicineRequestID", ApiConstants.MedicinesOrderedRequestNewID);
                        jobj.Add("MedicinePrescriptionID", ApiConstants.MyMedicineId);
                        // Reads the first login row; with no stored login the index throws and the
                        // catch re-enables Send.
                        jobj.Add("UserID", LoginDetailsFromDB[0].userid);
                        jobj.Add("PharmacyID", ApiConstants.PharmacyIDtemp);
                        jobj.Add("Status", "Pending");
                        jobj.Add("UpdatedBy", LoginDetailsFromDB[0].userid);
                        jobj.Add("ObjMedicineOTCList", jaMedicineList);
                        jobj.Add("GooglePlaceID", ApiConstants.GooglePalceIdForFinalAddress);
                        jobj.Add("DeliveryAddress", ApiConstants.FinalAddress);
                        jobj.Add("SpecialInstructions", SInsRemarks);
                        // Pharmacy IDs and the ordered-medicines list come from static
                        // ApiConstants arrays filled before this screen, not from the local
                        // jaPharmacyIds array.
                        jobj.Add("ObjMultiPharmaciesList", ApiConstants.jaPharmacyIds);
                        jobj.Add("ObjMedicinesOrderedRequestList", ApiConstants.jaMedicineListAfter);

                        string _action = ApiConstants.SaveMedicineRequest_Multipule;
                        var minfo = new SuccessResult();
                        minfo = await PharmacyApiServices.SaveDetails(jobj, _action);
                        if (minfo.IsSuccessful == true)
                        {
                            // Clearing the address fields means a later send must collect a
                            // delivery address again.
                            ApiConstants.FinalAddress = "";
                            ApiConstants.GooglePalceIdForFinalAddress = "";
                            // Toast and navigation happen only when isFromPharmacyList is also
                            // "Yes"; otherwise a successful send leaves this screen with Send
                            // still disabled.
                            if (ApiConstants.isFromPharmacyList == "Yes")
                            {
                                ApiConstants.isFromPharmacyList = "";
                                ToastMessage("Request Sent!!");
                                ShowViewModel<MyPrescriptionsViewModel>();
                            }
                        }
                        else
                        {
                            SendEnable = true;
                            // Shows the server's message when it has one, otherwise a generic
                            // retry message.
                            if (minfo.ErrorMessage != null && minfo.ErrorMessage != "")
                            {
                                ToastMessage(minfo.ErrorMessage.ToString());
                            }
                            else
                            {
                                ToastMessage("Request Sending Failed, Please Try Again...");
                            }  
                        }
                    }
                    else
                    {
                        // An empty list also re-enables Send here.
                        SendEnable = true;
                        ToastMessage("Please add atleast one OTC medicine");
                    }
                }
                catch (Exception)
                {
                    SendEnable = true;
                }   
            }
            else
            {
                try
                {
                    JObject jObject = new JObject();
                    JArray jaMedicineList = new JArray();
                    JArray jaPharmacyIds = new JArray();
                    JObject jObjectMedicineDetails = new JObject();
                    _getMyotcListfromDB = JalriVikDBServices.getMedicineotctablefromDB(ApiConstants.MyMedicineId);
                    if (_getMyotcListfromDB.Count > 0)
                    {
                        for (int i = 0; i < _getMyotcListfromDB.Count; i++)
                        {
                            if (_getMyotcListfromDB[i].Size == null)
                            {
                                _getMyotcListfromDB[i].Size = "";
                            }

                            JObject jObj = new JObject();

                            jObj.Add("MedicineRequestID", _getMyotcListfromDB[i].MedicineRequestID.ToString());
                            jObj.Add("MedicineOTCID", _getMyotcListfromDB[i].MedicineOTCID.ToString());
                            jObj.Add("MedicineOTCName", _getMyotcListfromDB[i].MedicineOTCName.ToString());
                            jObj.Add("Size", _getMyotcListfromDB[i].Size.ToString());
                            jObj.Add("Quantity", _getMyotcListfromDB[i].Quantity.ToString());
                            jObj.Add("QuantityUOMID", _getMyotcListfromDB[i].QuantityUOMID.ToString());
                            jObj.Add("UpdatedBy", _getMyotcListfromDB[i].UpdatedBy.ToString());

                            jaMedicineList.Add(jObj);
                        }

                        // A MedicineRequestID of 0 asks the server for a new request; its ID comes
                        // back in minfo.NewID.
                        jObject.Add("MedicineRequestID", 0);
                        jObject.Add("MedicinePrescriptionID", ApiConstants.MyMedicineId);
                        jObject.Add("UserID", LoginDetailsFromDB[0].userid);
                        jObject.Add("PharmacyID", ApiConstants.PharmacyIDtemp);
                        jObject.Add("Status", "Pending");
                        jObject.Add("UpdatedBy", LoginDetailsFromDB[0].userid);
                        jObject.Add("GooglePlaceID", ApiConstants.GooglePalceIdForFinalAddress);
                        jObject.Add("DeliveryAddress", ApiConstants.FinalAddress);
                        jObject.Add("SpecialInstructions", SInsRemarks);
                        jObject.Add("ObjMedicineOTCList", jaMedicineList);
                        jObject.Add("ObjMedicinesOrderedRequestList", ApiConstants.jaMedicineListAfter);

                        string _action = ApiConstants.SaveMedicineRequest;
                        var minfo = new SuccessResult();
                        minfo = await PharmacyApiServices.SaveDetails(jObject, _action);
                        if (minfo.IsSuccessful == true)
                        {
                            ApiConstants.FinalAddress = "";
                            ApiConstants.GooglePalceIdForFinalAddress = "";
                            // Marks the chosen pharmacy as already requested in the local
                            // pharmacydetails table, passing the flag as the string form of true.
                            string updatequery = "Update pharmacydetails set IsUserPharmacyRequested = ? where PharmacyID = ?";
                            ApiConstants._gbconnection.Execute(updatequery, true.ToString(), ApiConstants.PharmacyIDtemp);
                            // Saves the new ID for the multi-pharmacy branch; a NewID that is not
                            // numeric throws here after the address fields and the local row are
                            // already updated, and the catch then re-enables Send.
                            ApiConstants.MedicinesOrderedRequestNewID = Convert.ToInt32(minfo.NewID.ToString());
                            ApiConstants.isFromPharmacyList = "";
                            ToastMessage("Request Sent!!");
                            // Navigates on to PopupMultiRequestViewModel after a new request
                            // succeeds.
                            ShowViewModel<PopupMultiRequestViewModel>();
                        }
                        else
                        {
                            SendEnable = true;
                            if (minfo.ErrorMessage != null && minfo.ErrorMessage != "")
                            {
                                ToastMessage(minfo.ErrorMessage.ToString());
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
                catch (Exception)
                {
                    SendEnable = true;
                }
            }
        }

        /// <summary>
        /// Every user message, including success toasts, goes through the IErrorReporter resolved
        /// from the Mvx container on each call.
        /// </summary>
        public void ToastMessage(string error)
        {
            Mvx.Resolve<IErrorReporter>().ReportError(error);
        }

        private List<medicineuommasters> _getMyotcUOMListfromDBList;

        private readonly IUserInfoDBServices _userInfoDBservices;
        private readonly IJalriVikDBServices _jalriVikdbservices;
        /// <summary>
        /// Filled once by GetLoginDetails in the constructor; the save path reads element 0 for
        /// UserID and UpdatedBy.
        /// </summary>
        private List<userlogindetails> LoginDetailsFromDB;
        #endregion


        public AddOTCMedicineListSampleViewModel(IJalriVikDBServices jalriVikdbservices, IUserInfoDBServices userInfoDBservices)
        {
            // Send starts enabled; SaveClickMethod disables it for the duration of a save.
            SendEnable = true;
            _userInfoDBservices = userInfoDBservices;
            _jalriVikdbservices = jalriVikdbservices;
            // Must run after _userInfoDBservices is assigned, since GetLoginDetails reads through
            // it.
            GetLoginDetails();
            // Screen ID used to look up this screen's help content when the list is empty.
            Helpid = 8;

            #region Getting details from the Table in DB...
            try
            {
                // Rows come from the static JalriVikDBServices class, while the help lookup below
                // goes through the injected _jalriVikdbservices instance.
                _getMyotcListfromDB = JalriVikDBServices.getMedicineotctablefromDB(ApiConstants.MyMedicineId);
                if (_getMyotcListfromDB.Count > 0)
                {
                    for (int i = 0; i < _getMyotcListfromDB.Count; i++)
                    {
                        string _UOMName = "";


                        // Looks up the unit row by QuantityUOMID and takes the first match's name;
                        // with no match the name stays empty.
                        _getMyotcUOMListfromDBList = JalriVikDBServices.getMedicinelistfromDBbyID(_getMyotcListfromDB[i].QuantityUOMID);
                        if (_getMyotcUOMListfromDBList.Count > 0)
                        {
                            _UOMName = _getMyotcUOMListfromDBList[0].MedicineUOMName;
                        }

                        // For example Quantity 2 with a unit named Tablet gives "2 Tablet"; with
                        // no unit row it gives "2 " with a trailing space.
                        _getMyotcListfromDB[i].QtyandUom = _getMyotcListfromDB[i].Quantity + " " + _UOMName;
                    }

                    OrdersVideo = false;
                    HelpText = "";
                    HelpTextViewOrders = true;
                }
                else
                {
                    OrdersVideo = true;
                    // Takes the first help row for Helpid 8; if none exists the index throws, the
                    // empty catch swallows it, and HelpTextViewOrders keeps its default false.
                    HelpText = _jalriVikdbservices.GethelpcontentbyScreen(Helpid)[0].Helpcontent.ToString();
                    HelpTextViewOrders = false; 
                }
            }
            catch (Exception)
            {
            }

            #endregion
        }

        private int Helpid;

        #region getting the Login Details From DB...
        public void GetLoginDetails()
        {
            LoginDetailsFromDB = _userInfoDBservices.GetUserLoginDetailsfromDB();
        }
        #endregion

        #region MyotcListClickCommand
        /// <summary>
        /// Typed command that hands the tapped medicineotctable row to MyotcListClick.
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

        void MyotcListClick(medicineotctable item)
        {
        }
        #endregion
    }
}
