/*
 * Backs the screen listing the pharmacies that responded to one medicine request, identified by
 * ApiConstants.PharmacyRespondID. GetRespondedPharmaciesListAsync and
 * GetMedicineOrderHistoryDetailsAsync each fetch from the server, store the results and a refresh
 * timestamp locally, then raise the static FabClickDone event so a view can reload. GETDB keeps
 * two in-memory lists of the rows stored for the request, and the order history fetch reads their
 * counts to decide whether to clear those rows first. The navigation methods write the selected
 * ids into static ApiConstants fields and then open the next screen.
 */
#region Using Directives
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase;
using CynoRex.ViewModels.Base;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using CynoRex.Services.WebApi.WebApiInterfaces;
using CynoRex.Services.WebApi.WebApiServices;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Models.WebApiModelAsync;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.Services.DataBase.DBInterfaces;
using PCLStorage;
#endregion

namespace CynoRex.ViewModels.OrderMedicines
{
    public class RespondedPharmaciesListViewModel : MvxViewModel
    {
        #region Commands

        private MvxCommand _goBackToHome;
        public ICommand HomeButton
        {
            get
            {
                _goBackToHome = _goBackToHome ?? new MvxCommand(GoToHome);
                return _goBackToHome;
            }
        }

        /// <summary>
        /// Opens the main screen without closing this one. BackButton, by contrast, only closes
        /// this screen.
        /// </summary>
        public void GoToHome()
        {
            ShowViewModel<MainViewModel>();
        }

        private MvxCommand _goBack;

        public ICommand BackButton
        {
            get
            {
                _goBack = _goBack ?? new MvxCommand(GoToBack);
                return _goBack;
            }
        }

        public void GoToBack()
        {
            Close(this);
        }
        #endregion

        /// <summary>
        /// Evaluated once, while the instance is built, by blocking on the check. The fetch methods
        /// run their own connectivity check each time instead of reading this field.
        /// </summary>
        private bool InternetStatus = Utils.CheckInternet().Result;
        /// <summary>
        /// Rows already stored for the current request, loaded by GETDB. The order history fetch
        /// reads only their counts, not their contents.
        /// </summary>
        List<medicineRequestDetails> medicineRequetsItems = new List<medicineRequestDetails>();
        List<orderdetailslist> medicineConfirmedItems = new List<orderdetailslist>();
        /// <summary>
        /// Holds the last responded-pharmacies response; replaced on each online call and may be
        /// null.
        /// </summary>
        public PharmacyResponsesDetailsModel MyRespondedPharmaciesListapi = new PharmacyResponsesDetailsModel();
        public MedicineOrderHistoryListModel MedicineOrderHistoryApi = new MedicineOrderHistoryListModel();
        readonly IMedicineDeliveryApiServices _MedicineordersApiServices;
        readonly IMedicineDeliveryDBServices _MedicineDeliveryDBServices;
        readonly ILastRefreshDBServices _lastrefreshDBServices;
        readonly IJalriVikDBServices _jalriVikdbservices;
        readonly IJalriVikApiServices _jalriVikapiservices;
        readonly IPharmacyApiService _hsPharmacyApiServices;
        readonly IPharmacyDBServices _hsPharmacyDBServices;
        /// <summary>
        /// Records the tapped row's response id, responded flag and request id in static
        /// ApiConstants fields, then opens the details screen.
        /// </summary>
        public void MyRespondedPharmacyClick(respondedpharmacieslist Item)
        {
            ApiConstants.OrderRespondID = Item.MedicineResponseID;
            ApiConstants.IsRespondedPharmacy = Item.IsPharmacyResponded;
            ApiConstants.OrderRequestID = Item.MedicineRequestID;
            ShowViewModel<OrderRespondedDetailsViewModel>();
        }

        private MvxCommand _compare;
        public ICommand CompareCommand
        {
            get
            {
                _compare = _compare ?? new MvxCommand(ComparePharmacies);
                return _compare;
            }
        }

        /// <summary>
        /// Opens the compare screen on the pharmacies whose quotes for the request are still open,
        /// from the first.
        /// </summary>
        public async void ComparePharmacies()
        {
            // Deletes every row of the compare table before anything new is inserted, whatever
            // request those rows belonged to.
            ApiConstants._gbconnection.Execute("Delete from comparepharmacydetails");
            // RefreshDateTime is a fixed literal here rather than a date read from the
            // last-refresh table, unlike the order history fetch.
            JObject requestdata = new JObject { { "MedicineRequestID", ApiConstants.PharmacyRespondID }, { "LanguageType", "English" }, { "RefreshDateTime", "2016-01-01" } };
            var compared = await PharmacyApiServices.GetResponPharmaciesListFromApi(requestdata, ApiConstants.GetComparePharmacyResponsePrescriptionsUrl);
            await _hsPharmacyDBServices.InsertPharmacyDetailsforCompare(compared, await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("OffersBytesImages"));
            ApiConstants.comparepharmacydetailsConstant = await _hsPharmacyDBServices.GetcomparepharmacydetailsFromDB();
            // When the stored compare table is empty, no screen opens and nothing is reported.
            if (ApiConstants.comparepharmacydetailsConstant.Count > 0)
            {
                // The first stored row's response id becomes the one to compare, and
                // CompareResponseTempID is reset to 0 before navigating.
                ApiConstants.CompareResponseID = ApiConstants.comparepharmacydetailsConstant[0].MedicineResponseID;
                ApiConstants.CompareResponseTempID = 0;
                ShowViewModel<ComparePharmacyViewModel>();
            }
        }

        public RespondedPharmaciesListViewModel(IMedicineDeliveryDBServices medicineDeliveryDBServices, IMedicineDeliveryApiServices medicineordersApiServices, IPharmacyDBServices hsPharmacyDBServices, IPharmacyApiService hsPharmacyApiServices, IJalriVikApiServices jalriVikapiservices, IJalriVikDBServices jalriVikdbservices, ILastRefreshDBServices lastrefreshDBServices)
        {
            _MedicineordersApiServices = medicineordersApiServices;
            _MedicineDeliveryDBServices = medicineDeliveryDBServices;
            _hsPharmacyApiServices = hsPharmacyApiServices;
            _hsPharmacyDBServices = hsPharmacyDBServices;
            _jalriVikapiservices = jalriVikapiservices;
            _lastrefreshDBServices = lastrefreshDBServices;
            _jalriVikdbservices = jalriVikdbservices;

            // GETDB is async void, so the constructor returns before the two local lists are
            // filled. GetMedicineOrderHistoryDetailsAsync may see them still empty when it decides
            // whether to clear this request's rows.
            GETDB();
        }

        /// <summary>
        /// Returns the insert result. It is false when offline, when the list is null or empty, or
        /// when an exception is caught inside the try. The API call sits before the try, so its
        /// exceptions reach the caller.
        /// </summary>
        public async Task<bool> GetRespondedPharmaciesListAsync()
        {
            bool result = false;

            var requestUri = ApiConstants.GetRespondedAndRequestedPharmacyListUrl;
            JObject requestdata = new JObject();
            requestdata.Add("MedicineRequestID", ApiConstants.PharmacyRespondID);
            requestdata.Add("LanguageType", "English");
            requestdata.Add("RefreshDateTime", "2016-01-01");
            if (Utils.CheckInternet().Result)
            {
                MyRespondedPharmaciesListapi = await PharmacyApiServices.GetResponPharmaciesListFromApi(requestdata, requestUri);
                try
                {
                    if (MyRespondedPharmaciesListapi != null)
                    {
                        if (MyRespondedPharmaciesListapi.ObjRespondedAndRequestedPharmacyList != null && MyRespondedPharmaciesListapi.ObjRespondedAndRequestedPharmacyList.Count > 0)
                        {
                            // The last-refresh row read with id 166 keeps its name and id and
                            // takes the first item's RefreshDateTime, while this request itself
                            // always sends the fixed date.
                            lastrefreshapi reftab = new lastrefreshapi();
                            reftab.apiname = _lastrefreshDBServices.SelectWithApiID(166)[0].apiname;
                            reftab.id = _lastrefreshDBServices.SelectWithApiID(166)[0].id;
                            reftab.lastupdateddate = MyRespondedPharmaciesListapi.ObjRespondedAndRequestedPharmacyList[0].RefreshDateTime;
                            _lastrefreshDBServices.UpdateLastRefresh(reftab);
                            var Image_Folder1 =
                                await
                                    PCLHsFileSystem.CreateThumbnailBytesImagesFolder("respondedpharmacyFolder");
                            result = await _hsPharmacyDBServices.InsertRespondedPharmaciesListAsync(MyRespondedPharmaciesListapi, Image_Folder1);
                            // Raised after any non-empty list has been stored, whatever the insert
                            // returned.
                            CallFromView();
                        }
                    }
                }
                catch(Exception Ex)
                {
                    var Err = Ex.Message.ToString();
                }
            }
            else
            {
                ReportError("Please Connect to Internet");
            }
            return result;
        }


        #region FAB CLICK

        public delegate void FabClickDoneEvent(object sender, EventArgs args);
        /// <summary>
        /// Static, so subscribers attach to the type and hear the event from every instance, with
        /// the raising instance as sender.
        /// </summary>
        public static event FabClickDoneEvent FabClickDone;

        protected virtual void OnFabClickDone()
        {
            // The null-conditional invoke makes raising it with no subscribers do nothing.
            FabClickDone?.Invoke(this, EventArgs.Empty);
        }

        public void CallFromView()
        {
            OnFabClickDone();
        }

        #endregion
        /// <summary>
        /// Incremental fetch that sends the stored last-refresh date read with id 190. On a
        /// non-empty answer it rewrites or adds the request's rows, advances that date, reloads the
        /// local lists and raises FabClickDone. Returns false when offline, when the response is
        /// null or both lists are empty, or when an exception is caught.
        /// </summary>
        public async Task<bool> GetMedicineOrderHistoryDetailsAsync()
        {
            bool result = false;

            var requestUri = ApiConstants.GetMedicineOrderHistoryDetails;
            JObject requestdata = new JObject();
            requestdata.Add("MedicineRequestID", ApiConstants.PharmacyRespondID);
            requestdata.Add("LanguageType", "English");
            requestdata.Add("RefreshDateTime", _lastrefreshDBServices.SelectWithApiID(190)[0].lastupdateddate);
            if (Utils.CheckInternet().Result)
            {
                MedicineOrderHistoryApi = await _MedicineordersApiServices.GetMedicineOrderHistoryListModel(requestdata, requestUri);
                try
                {
                    if (MedicineOrderHistoryApi != null)
                    {
                        // Either list having rows is enough to store the whole response. Both
                        // lists are read for Count, so each must be non-null.
                        if ((MedicineOrderHistoryApi.ObjMedicineRequestDetailsList.Count > 0 && MedicineOrderHistoryApi.ObjMedicineRequestDetailsList != null) || (MedicineOrderHistoryApi.ObjPharmacyOrdersList.Count > 0 && MedicineOrderHistoryApi.ObjPharmacyOrdersList != null))
                        {
                            // This request's rows in both tables are deleted before the re-insert,
                            // but only when GETDB has already loaded rows. Otherwise the new rows
                            // are inserted on top of whatever is already stored.
                            if (medicineRequetsItems.Count > 0 || medicineConfirmedItems.Count > 0)
                            {
                                // Both deletes are parameterised on the current request id, so
                                // rows of other requests stay in the tables.
                                var querymedres = "Delete from medicineRequestDetails where MedicineRequestID = ?";
                                ApiConstants._gbconnection.Execute(querymedres, ApiConstants.PharmacyRespondID);

                                var querymedcon = "Delete from orderdetailslist where MedicineRequestID = ?";
                                ApiConstants._gbconnection.Execute(querymedcon, ApiConstants.PharmacyRespondID);

                            }
                            var Image_Folder1 =
                                   await
                                       PCLHsFileSystem.CreateThumbnailBytesImagesFolder("ordersFolder");

                            // The insert result becomes the return value, but the timestamp and
                            // event below follow whatever it returned.
                            result = await _MedicineDeliveryDBServices.InsertMedicineOrdersListAsync(MedicineOrderHistoryApi, Image_Folder1);
                            lastrefreshapi reftab = new lastrefreshapi();
                            reftab.apiname = _lastrefreshDBServices.SelectWithApiID(190)[0].apiname;
                            reftab.id = _lastrefreshDBServices.SelectWithApiID(190)[0].id;
                            // The server's own Refreshdatetime is stored, once the rows are
                            // written, so the next call only fetches changes since then.
                            reftab.lastupdateddate = MedicineOrderHistoryApi.Refreshdatetime;
                            _lastrefreshDBServices.UpdateLastRefresh(reftab);
                            // GETDB is not awaited, so the two lists may still hold their old
                            // contents when this method returns.
                            GETDB();
                            CallFromView();
                        }
                    }
                }
                catch (Exception Ex)
                {
                    var Err = Ex.Message.ToString();
                }
            }
            else
            {
                ReportError("Please Connect to Internet");
            }
            return result;
        }

        /// <summary>
        /// Replaces both lists from the local tables for the current request id. The second query
        /// starts only after the first finishes, and callers cannot await the pair.
        /// </summary>
        public async void GETDB()
        {
            medicineRequetsItems = await MedicineDeliveryDBServices.getMedRespondedordersFromDB(ApiConstants.PharmacyRespondID);
            medicineConfirmedItems = await MedicineDeliveryDBServices.getMedConfirmedordersFromDB(ApiConstants.PharmacyRespondID);
        }


        public void ReportError(string error)
        {
            // Resolves the reporter from the MvvmCross container on each call.
            Mvx.Resolve<IErrorReporter>().ReportError(error);
        }

        /// <summary>
        /// Stores the tapped row's orderID in a static ApiConstants field, then opens the delivery
        /// profile screen.
        /// </summary>
        public void GetData(medicineRequestDetails item)
        {
            ApiConstants.mrmedicinedeliveryorderdetailsID = item.orderID;
            ShowViewModel<MedicineDeliveriesProfileViewModel>();
        }
    }
}
