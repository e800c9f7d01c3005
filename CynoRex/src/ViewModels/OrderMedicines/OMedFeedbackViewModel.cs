/*
 * Loads a medicine order list from the local database when the view model is built, adds a "
 * Pharmacy" suffix to each row's pharmacy count, and sets a flag that is true only when the list
 * is empty. Tapping a row sets shared static values on ApiConstants and asks the web API for that
 * order's history. A non-empty reply replaces the order's local detail rows and opens the feedback
 * screen. The home and close commands clear the multi-feedback flag before closing this view
 * model.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using CynoRex.Models.WebApiModelAsync;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.WebApi.WebApiInterfaces;
using CynoRex.ViewModels.Base;
using CynoRex.ViewModels.OrderMedicines;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using PCLStorage;
using Newtonsoft.Json.Linq;

#endregion

namespace CynoRex.ViewModels.OrderMedicines
{
    public class OMedFeedbackViewModel : MvxViewModel
    {
        #region Variables

        private List<userlogindetails> LoginDetailsFromDB = new List<userlogindetails>();
        /// <summary>
        /// Holds the latest API reply; each successful request in GetDetails replaces it.
        /// </summary>
        public MedicineOrderHistoryListModel MedicineOrderHistoryApi = new MedicineOrderHistoryListModel();
        private readonly ILastRefreshDBServices _lastrefreshDBServices;
        readonly IMedicineDeliveryApiServices _iMedicineDeliveryApiServices;
        readonly IMedicineDeliveryDBServices _MedicineDeliveryDBServices;
        private bool _TextVisiblity;
        #endregion

        #region Constructors
        public OMedFeedbackViewModel(ILastRefreshDBServices lastrefreshDBServices, IMedicineDeliveryApiServices iMedicineDeliveryApiServices, IMedicineDeliveryDBServices MedicineDeliveryDBServices)
        {
            _lastrefreshDBServices = lastrefreshDBServices;
            _iMedicineDeliveryApiServices = iMedicineDeliveryApiServices;
            _MedicineDeliveryDBServices = MedicineDeliveryDBServices;
            // The list and the empty-state flag are filled here, so they already hold values
            // before any view binds to them.
            GetDatafromDb();
        }

     public bool TextFeedVisible
        {
            get
            {
                return _TextVisiblity;
            }
            set
            {
                _TextVisiblity = value;
                this.RaisePropertyChanged(() => TextFeedVisible);
            }
        }


        public void GetDatafromDb()
        {
            LoginDetailsFromDB = UserInfoDBServices.GetUserLoginDetailsfromDB_static();
            GetMyFeedBackDB = PharmacyDBServices.GetMyOrderListFromDB();
            if (GetMyFeedBackDB.Count > 0 && GetMyFeedBackDB != null)
            {
                // Each row's count becomes display text, so a NoofPharmacies of "3" turns into "3
                // Pharmacy".
                for (int i = 0; i < GetMyFeedBackDB.Count; i++)
                {
                    GetMyFeedBackDB[i].NoofPharmacies = GetMyFeedBackDB[i].NoofPharmacies + " Pharmacy";
                }
                // TextFeedVisible is false when rows exist and true otherwise.
                TextFeedVisible = false;
            }
            else
            {
                TextFeedVisible = true;
            }
            // The setter raised a change before the loop edited the rows in place, so this second
            // notice makes bindings pick up the edited text.
            this.RaisePropertyChanged(() => GetMyFeedBackDB);
        }
        #endregion

        #region Properties


        private List<localpharmmedreqhistory> _GetMyFeedBackDB = new List<localpharmmedreqhistory>();
        public List<localpharmmedreqhistory> GetMyFeedBackDB
        {
            get
            {
                return _GetMyFeedBackDB;
            }
            set
            {
                _GetMyFeedBackDB = value;
                this.RaisePropertyChanged(() => GetMyFeedBackDB);
            }
        }

        /// <summary>
        /// The command is built on first access and cached for later reads.
        /// </summary>
        MvxCommand<localpharmmedreqhistory> _FeedBackClickCommand;
        public ICommand FeedBackListClickCommand
        {
            get
            {
                _FeedBackClickCommand = _FeedBackClickCommand ?? new MvxCommand<localpharmmedreqhistory>(FeedBackListClick);
                return _FeedBackClickCommand;
            }

        }

        /// <summary>
        /// Sets forMultiReqst to false and IsFromOrdMultiFeed to true, then calls GetDetails
        /// without awaiting it. GetDetails sets forMultiReqst back to true at once.
        /// </summary>
        private void FeedBackListClick(localpharmmedreqhistory item)
        {
            ApiConstants.MedRequestID = item.MedicineRequestID;
            ApiConstants.feedbackPrescriptionId = item.MedicinePrescriptionID;
            ApiConstants.forMultiReqst = false;
            ApiConstants.IsFromOrdMultiFeed = true;
            GetDetails(item);

        }

        /// <summary>
        /// Runs fire-and-forget from the tap command. The outer catch swallows any exception, which
        /// leaves the screen unchanged and forMultiReqst still true. Only the success path resets
        /// it.
        /// </summary>
        public async void GetDetails(localpharmmedreqhistory OrdersListinDelivered)
        {
            try
            {
                ApiConstants.forMultiReqst = true;
                ApiConstants.IsNaviForFeedback = "Myorders";
                MedicineDeliveryModel ObjOrderTypeList = new MedicineDeliveryModel();
                string url = ApiConstants.GetMedicineOrderHistoryDetails;

                JObject JOverallarrayrequest = new JObject();
                JOverallarrayrequest.Add("MedicineRequestID", OrdersListinDelivered.MedicineRequestID);
                JOverallarrayrequest.Add("LanguageType", "English");
                // Takes the timestamp from the last-refresh row keyed 190. If that lookup returns
                // no rows, indexing the first element throws, the outer catch handles it, and no
                // request is sent.
                var GetRefreshId = _lastrefreshDBServices.SelectWithApiID(190);
                JOverallarrayrequest.Add("RefreshDateTime", GetRefreshId[0].lastupdateddate);

                // Waits synchronously on the connectivity check. When it reports no connection,
                // the method ends without a request or navigation.
                if (Utils.CheckInternet().Result)
                {
                    // set this to view model
                    MedicineOrderHistoryApi = await _iMedicineDeliveryApiServices.GetMedicineOrderHistoryListModel(JOverallarrayrequest, url);
                    try
                    {
                        if(MedicineOrderHistoryApi != null)
                        if (MedicineOrderHistoryApi.ObjPharmacyOrdersList != null && MedicineOrderHistoryApi.ObjPharmacyOrdersList.Count > 0)
                        {

                                // The shared request ID takes the value of the first returned
                                // order, while the prescription ID still comes from the tapped
                                // row.
                                ApiConstants.MedRequestID = MedicineOrderHistoryApi.ObjPharmacyOrdersList[0].MedicineRequestID;
                                ApiConstants.feedbackPrescriptionId = OrdersListinDelivered.MedicinePrescriptionID;
                            //delete request id in req details
                            try
                            {
                                // Each delete has its own try, so a failure on one table still
                                // lets the other delete and the insert run. Removing the old rows
                                // first keeps the insert from adding a second copy.
                                ApiConstants._gbconnection.Execute("Delete from medicineRequestDetails where MedicineRequestID = ?", MedicineOrderHistoryApi.ObjPharmacyOrdersList[0].MedicineRequestID);
                            }
                            catch (Exception e)
                            {
                                e.Message.ToString();
                            }

                            //delete request id in request id table
                            try
                            {
                                ApiConstants._gbconnection.Execute("Delete from orderdetailslist where MedicineRequestID = ?", MedicineOrderHistoryApi.ObjPharmacyOrdersList[0].MedicineRequestID);
                            }
                            catch (Exception e)
                            {
                                e.Message.ToString();
                            }


                            // Gets the named images folder and passes it with the API model to the
                            // database insert.
                            var ordersFolder = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("ordersFolder");
                            await _MedicineDeliveryDBServices.InsertMedicineOrdersListAsync(MedicineOrderHistoryApi, ordersFolder);
                            
                            // The multi-request flag is cleared before the feedback screen opens,
                            // which only happens when the reply has at least one order.
                            ApiConstants.forMultiReqst = false;
                            ShowViewModel<FeedbackViewModel>();
                            }
                        }
                    catch (System.Exception ex)
                    {
                        ex.Message.ToString();
                    }

                }

            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
        }
        #endregion

        #region Navigation
        MvxCommand _gohomeCommand;
        public ICommand HomeButton
        {
            get
            {
                _gohomeCommand = _gohomeCommand ?? new MvxCommand(GotoHome);
                return _gohomeCommand;
            }
        }
        /// <summary>
        /// Clears the multi-feedback flag, closes this view model, then shows the main screen.
        /// </summary>
        public void GotoHome()
        {
            ApiConstants.IsFromOrdMultiFeed = false;
            this.Close(this);
            ShowViewModel<MainViewModel>();
        }

        MvxCommand _gocloseCommand;
        public ICommand CloseButton
        {
            get
            {
                _gocloseCommand = _gocloseCommand ?? new MvxCommand(GotoClose);
                return _gocloseCommand;
            }
        }
        /// <summary>
        /// Clears the multi-feedback flag and closes this view model without showing another
        /// screen.
        /// </summary>
        public void GotoClose()
        {
            ApiConstants.IsFromOrdMultiFeed = false;
            this.Close(this);
        }
        #endregion
    }

}
