/*
 * Backs a feedback screen: it shows one stored prescription, syncs prescriptions from the server
 * when that one is missing, downloads feedback reason masters, and fetches one medicine order's
 * details. The constructor starts GetPrescriptionFromDB without awaiting it. That method reads the
 * prescription whose id is in ApiConstants.feedbackPrescriptionId from the local store and, if
 * none is found, calls GetMyPrescriptionsAsync. The sync posts a JObject to the server, applies
 * the returned insert, delete and update lists to the store, then calls ReloadPrescriptionFromDB.
 * Each API keeps a refresh stamp in the last-refresh table under its own numeric id, and a sync
 * that returns rows writes the server's stamp back. Shared state lives in static ApiConstants
 * fields and in bindable properties that raise change notifications.
 */
using CynoRex.Models.WebApiModelAsync;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.WebApi.WebApiInterfaces;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CynoRex.Services.DataBase.MasterTables;
using CynoRex.Services.DataBase.DBServices;
using PCLStorage;

namespace CynoRex.ViewModels
{
    public class FeedbackViewModel : MvxViewModel
    {
        /// <summary>
        /// Runs during field initialization, before the constructor body, and blocks on the task's
        /// Result until the connectivity check finishes. The methods below call CheckInternet again
        /// instead of reading this field.
        /// </summary>
        bool InternetStatus = CynoRex.PCLUtils.Utils.CheckInternet().Result;
        private readonly IMedicineDeliveryDBServices _MedicineDeliveryDBServices;
        private readonly IJalriVikDBServices _jalriVikdbservices;
        private readonly IJalriVikApiServices _jalriVikapiservices;
        private readonly IMedicineDeliveryDBServices _iMedicineDeliveryDBServices;
        private readonly ILastRefreshDBServices _lastrefreshDBServices;
        public IUserDoctorDBServices _UserDoctorDbServices;
        bool _Presview;

        byte[] _Largebytes;
        string _PharmacyName;
        string _GrandTotalPrice;
        /// <summary>
        /// Filled by GetOrderDetails from the local store after the order rows are re-inserted. It
        /// has no bindable property, so handlers of LoadClickDone are told the load finished but
        /// are not handed the rows.
        /// </summary>
        List<orderdetailslist> OrderFeedbackList = new List<orderdetailslist>();
        public List<CynoRex.Services.DataBase.MasterTables.feedbackreasonsmaster> objfeedbackreasonsmasterList = new List<CynoRex.Services.DataBase.MasterTables.feedbackreasonsmaster>();
        /// <summary>
        /// Holds the last response of GetFeedBackReasons_Model, which replaces it on each online
        /// call.
        /// </summary>
        AllMastersModel objFeedbackModelsmasterList = new AllMastersModel();
        List<userlogindetails> logindetails = new List<userlogindetails>();
        IDoctorInfoApiServices _iDoctorInfoApiServices;
        private readonly IMedicineDeliveryApiServices _iMedicineDeliveryApiServices;
        public MedicineOrderHistoryListModel MedicineOrderHistoryApi = new MedicineOrderHistoryListModel();
        public GetMyMedicinesPrescriptionListModel MyMedicinePrescriptionfromapi = new GetMyMedicinesPrescriptionListModel();
        List<mymedicineprescription> _selectedPrescriptionfromDB = new List<mymedicineprescription>();
        private readonly IUserInfoDBServices _userinfodbservices;
        string _PhotolocalPath;

        public delegate void LoadDoneEvent(object sender, EventArgs args);
        /// <summary>
        /// The event is static, so handlers attached to it hear LoadDone from every instance, with
        /// the raising instance passed as sender.
        /// </summary>
        public static event LoadDoneEvent LoadClickDone;
        /// <summary>
        /// Raises LoadClickDone with empty args when at least one handler is attached, and does
        /// nothing when none are.
        /// </summary>
        protected virtual void LoadDone()
        {
            if (LoadClickDone != null)
                LoadClickDone(this, EventArgs.Empty);
        }
        /// <summary>
        /// Stores the injected services and sets Presview to true so the prescription panel starts
        /// visible. It then starts GetPrescriptionFromDB, which is async void, so the constructor
        /// returns before the read completes and PrescriptionDB first holds its initial empty list.
        /// </summary>
        public FeedbackViewModel(IMedicineDeliveryApiServices iMedicineDeliveryApiServices, IMedicineDeliveryDBServices medicineDeliveryDBServices, IJalriVikDBServices jalriVikdbservices, IUserDoctorDBServices UserDoctorDbServices, IUserInfoDBServices userinfodbservices, IDoctorInfoApiServices DoctorInfoApiServices, IJalriVikApiServices jalriVikapiservices , ILastRefreshDBServices lastrefreshDBServices)
        {

            _jalriVikdbservices = jalriVikdbservices;
            _jalriVikapiservices = jalriVikapiservices;
            _lastrefreshDBServices = lastrefreshDBServices;
            _iMedicineDeliveryApiServices = iMedicineDeliveryApiServices;
            _MedicineDeliveryDBServices = medicineDeliveryDBServices;
            Presview = true;
            _UserDoctorDbServices = UserDoctorDbServices;
            _userinfodbservices = userinfodbservices;
            _iDoctorInfoApiServices = DoctorInfoApiServices;
            GetPrescriptionFromDB();
        }


        /// <summary>
        /// An id of 0 means no prescription was chosen for feedback, so the panel is hidden and no
        /// store or server access happens.
        /// </summary>
        public async void GetPrescriptionFromDB()
        {
            if (ApiConstants.feedbackPrescriptionId != 0)
            {
                PrescriptionDB = await _UserDoctorDbServices.getMyPrescriptionBypresId(ApiConstants.feedbackPrescriptionId);

                // An empty result triggers a server sync, which re-reads the local store afterwards
                // to show the refreshed rows.
                if (PrescriptionDB.Count <= 0)
                {
                    bool gotresult = await GetMyPrescriptionsAsync();
                }
                // Raises PrescriptionDB's notification a second time after the sync branch. The
                // reload started by that sync is not awaited and may reassign the list later,
                // raising its own notification when it does.
                RaisePropertyChanged(() => PrescriptionDB);
            }
            else
            {
                Presview = false;
            }
        }
        /// <summary>
        /// Controls whether the prescription preview shows. Every assignment raises a notification,
        /// even when the value is unchanged.
        /// </summary>
        public bool Presview
        {
            get { return _Presview; }
            set
            {
                _Presview = value;
                RaisePropertyChanged(() => Presview);
            }
        }
        public byte[] LargeBytes
        {
            get { return _Largebytes; }
            set
            {
                _Largebytes = value;
                RaisePropertyChanged(() => LargeBytes);
            }
        }

        public string PharmacyName
        {
            get { return _PharmacyName; }
            set
            {
                _PharmacyName = value;
                RaisePropertyChanged(() => PharmacyName);
            }
        }

        public string GrandTotalPrice
        {
            get { return _GrandTotalPrice; }
            set
            {
                _GrandTotalPrice = value;
                RaisePropertyChanged(() => GrandTotalPrice);
            }
        }

        /// <summary>
        /// Starts as an empty list, so bindings read an empty collection until the first store read
        /// assigns a result.
        /// </summary>
        public List<mymedicineprescription> PrescriptionDB
        {
            get { return _selectedPrescriptionfromDB; }
            set
            {
                _selectedPrescriptionfromDB = value;
                RaisePropertyChanged(() => PrescriptionDB);
            }
        }
        public string PhotolocalPath
        {
            get { return _PhotolocalPath; }
            set
            {
                _PhotolocalPath = value;
                RaisePropertyChanged(() => PhotolocalPath);
            }
        }


        /// <summary>
        /// Builds the request from the first logged-in user row and the refresh stamp stored under
        /// id 149. These reads sit outside the try, so an empty user table or a missing stamp row
        /// throws straight to the caller. Online, the response is applied to the store. On every
        /// path except an exception from those first reads, the method ends by calling
        /// ReloadPrescriptionFromDB. The returned bool is the insert's result, or false when the
        /// insert never ran.
        /// </summary>
        public async Task<bool> GetMyPrescriptionsAsync()
        {
            logindetails = _userinfodbservices.GetUserLoginDetailsfromDB();
            bool insertresult = false;
            JObject JObjMyMedicineDetails = new JObject();

            JObjMyMedicineDetails.Add("UserId", logindetails[0].userid);
            JObjMyMedicineDetails.Add("LanguageType", "English");
            JObjMyMedicineDetails.Add("RefreshDateTime", _lastrefreshDBServices.SelectWithApiID(149)[0].lastupdateddate);

            string MyMedicinesBriefDetailsList = ApiConstants.GetMyMedicinePrescription;
            // When offline, the stored prescription is reloaded unchanged and the user is told to
            // check the connection.
            if (Utils.CheckInternet().Result)
            {
                try
                {

                    MyMedicinePrescriptionfromapi = await _iDoctorInfoApiServices.GetUserMyPrescriptionsListDetailsbyUserIDFromAPIAsync(JObjMyMedicineDetails, MyMedicinesBriefDetailsList);
                    // Each list is tested for null before its Count is read, so a missing list
                    // is simply skipped.
                    if (((MyMedicinePrescriptionfromapi.ObjMyMedicinePrescriptionList != null && MyMedicinePrescriptionfromapi.ObjMyMedicinePrescriptionList.Count > 0) || (MyMedicinePrescriptionfromapi.ObjMyPrescriptionAttachmentsList != null && MyMedicinePrescriptionfromapi.ObjMyPrescriptionAttachmentsList.Count > 0) || (MyMedicinePrescriptionfromapi.objPreAttachmentDeleteList != null && MyMedicinePrescriptionfromapi.objPreAttachmentDeleteList.Count > 0) || (MyMedicinePrescriptionfromapi.objMyPrescriptionUpdateList != null && MyMedicinePrescriptionfromapi.objMyPrescriptionUpdateList.Count > 0) || (MyMedicinePrescriptionfromapi.objMyPrescriptionDeleteList != null && MyMedicinePrescriptionfromapi.objMyPrescriptionDeleteList.Count > 0)))
                    {
                        // The new stamp record copies the existing row's apiname and id, so only
                        // the date differs from what is stored.
                        lastrefreshapi outr = new lastrefreshapi();
                        outr.apiname = _lastrefreshDBServices.SelectWithApiID(149)[0].apiname;
                        outr.id = _lastrefreshDBServices.SelectWithApiID(149)[0].id;

                        // The insert runs whenever any of the five lists has rows, and it is given
                        // the main prescription list even when only the delete or update lists
                        // came back non-empty.
                        insertresult = await _UserDoctorDbServices.InsertMyPrescriptionsbyUserIdListAsync(MyMedicinePrescriptionfromapi.ObjMyMedicinePrescriptionList);
                        if (MyMedicinePrescriptionfromapi.ObjMyMedicinePrescriptionList != null && MyMedicinePrescriptionfromapi.ObjMyMedicinePrescriptionList.Count > 0)
                        {
                            // The stamp is taken from the first prescription row and is written
                            // only when that list has rows. A response carrying only deletes or
                            // status updates leaves the stamp unchanged, so the same request is
                            // sent on the next sync.
                            outr.lastupdateddate = MyMedicinePrescriptionfromapi.ObjMyMedicinePrescriptionList[0].RefreshDateTime;
                            _lastrefreshDBServices.UpdateLastRefresh(outr);
                        }

                        // Deletes, status updates and attachment deletes each sit in their own try
                        // block, so an exception in one still lets the later ones run.
                        // Prescriptions are removed before statuses are updated.
                        try
                        {
                            if (MyMedicinePrescriptionfromapi.objMyPrescriptionDeleteList.Count > 0 && MyMedicinePrescriptionfromapi.objMyPrescriptionDeleteList != null)
                            {
                                DeletePresList(MyMedicinePrescriptionfromapi.objMyPrescriptionDeleteList);
                            }
                        }
                        catch (Exception ex)
                        {
                            ex.Message.ToString();
                        }
                    
                            try
                            {
                                if (MyMedicinePrescriptionfromapi.objMyPrescriptionUpdateList.Count > 0 && MyMedicinePrescriptionfromapi.objMyPrescriptionUpdateList != null)
                                {
                                    UpdatePresList(MyMedicinePrescriptionfromapi.objMyPrescriptionUpdateList);
                                }
                            }
                            catch (Exception ex)
                            {
                                ex.Message.ToString();
                            }


                            try
                            {
                                if (MyMedicinePrescriptionfromapi.objPreAttachmentDeleteList.Count > 0 && MyMedicinePrescriptionfromapi.objPreAttachmentDeleteList != null)
                                {
                                    DeletePrePhotoList(MyMedicinePrescriptionfromapi.objPreAttachmentDeleteList);
                                }
                            }
                            catch (Exception ex)
                            {
                                ex.Message.ToString();
                            }
                       

                        // This re-reads the chosen prescription from the local store without
                        // starting another sync.
                        ReloadPrescriptionFromDB();
                    }
                    else
                    {
                        ReloadPrescriptionFromDB();
                    }


                }
                catch (Exception ex)
                {
                    // Any exception from the API call or the insert still reloads the local copy,
                    // so the screen shows whatever the store already held.
                    ReloadPrescriptionFromDB();
                    ex.Message.ToString();

                }
            }
            else
            {
                ReloadPrescriptionFromDB();
                ToastMessage("Please Check Internet..");

            }
            return insertresult;
        }

        /// <summary>
        /// Repeats the store read from GetPrescriptionFromDB without its empty-result sync, so a
        /// sync that brings nothing back cannot start another sync. Because it is async void,
        /// GetMyPrescriptionsAsync returns before PrescriptionDB is reassigned.
        /// </summary>
        private async void ReloadPrescriptionFromDB()
        {
            if (ApiConstants.feedbackPrescriptionId != 0)
            {
                PrescriptionDB = await _UserDoctorDbServices.getMyPrescriptionBypresId(ApiConstants.feedbackPrescriptionId);
            }
            else
            {
                Presview = false;
            }
        }

        /// <summary>
        /// Deletes each listed attachment row by its id through the shared global connection, with
        /// the id bound to the positional "?" parameter. It returns true only when at least one
        /// delete ran and none threw, so an empty list gives false. If the second of three deletes
        /// throws, the first stays deleted and the result is false.
        /// </summary>
        public bool DeletePrePhotoList(IList<ObjPreAttachmentDeleteList> prephotolist)
        {
            bool result = false;
            try
            {


                for (int i = 0; i < prephotolist.Count; i++)
                {
                    ApiConstants._gbconnection.Execute("delete from uploadprescriptionattachments where prescriptionattachmentid = ? ", prephotolist[i].UploadPrescriptionAttachmentId);

                    result = true;
                }

            }
            catch (Exception ex)
            {
                ex.Message.ToString();
                result = false;
            }
            return result;
        }

        /// <summary>
        /// For each entry, the prescription row and its attachment rows are removed using
        /// MyMedicineId as the PrescriptionID. The return value follows the same rules as
        /// DeletePrePhotoList: false for an empty list or any exception, with earlier deletions
        /// kept.
        /// </summary>
        public bool DeletePresList(IList<ObjMyPrescriptionDeleteList> preslist)
        {
            bool result = false;
            try
            {

                for (int i = 0; i < preslist.Count; i++)
                {
                    ApiConstants._gbconnection.Execute("delete from mymedicineprescription where PrescriptionID = ? ", preslist[i].MyMedicineId);
                    ApiConstants._gbconnection.Execute("delete from uploadprescriptionattachments where prescriptionid = ? ", preslist[i].MyMedicineId);

                    result = true;
                }




            }
            catch (Exception ex)
            {
                ex.Message.ToString();
                result = false;
            }
            return result;

        }

        /// <summary>
        /// Overwrites the status name and status id of each listed prescription. The three values
        /// bind to the "?" placeholders in order: name, status id, then PrescriptionID.
        /// </summary>
        public bool UpdatePresList(IList<ObjMyPrescriptionUpdateList> preslist)
        {
            bool result = false;
            try
            {

                for (int i = 0; i < preslist.Count; i++)
                {
                    ApiConstants._gbconnection.Execute("update mymedicineprescription set PrescriptionStatusName = ?, StatusID= ? where PrescriptionID = ? ", preslist[i].PrescriptionStatusName, preslist[i].StatusID, preslist[i].MyMedicineId);
                    result = true;
                }

            }
            catch (Exception ex)
            {
                ex.Message.ToString();
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Resolves the error reporter from the MvvmCross container on each call and passes it the
        /// text.
        /// </summary>
        public void ToastMessage(string error)
        {
            Mvx.Resolve<IErrorReporter>().ReportError(error);
        }

        /// <summary>
        /// Requests the feedback reason masters with UserID 0 and the stamp stored under id 175.
        /// When offline, or when the response has no reason rows, it returns false and shows no
        /// message.
        /// </summary>
        public async Task<bool> GetFeedBackReasons_Model()
        {
            bool insertFeedback = false;
            string TitleMaster = ApiConstants.GetFeedBackReasonMaster;
            JObject JObjTitleMasterTypeDetails = new JObject();
            JObjTitleMasterTypeDetails.Add("UserID", 0);
            JObjTitleMasterTypeDetails.Add("LanguageType", "English");
            JObjTitleMasterTypeDetails.Add("RefreshDatetime", _lastrefreshDBServices.SelectWithApiID(175)[0].lastupdateddate);

            await Utils.CheckInternet();
            if (Utils.CheckInternet().Result)
            {
                try
                {
                    objFeedbackModelsmasterList = await _jalriVikapiservices.GetAllMastersFromAPISignUPAsync(JObjTitleMasterTypeDetails, TitleMaster);
                    // The refresh stamp is saved after the insert, so an insert that throws
                    // leaves it where it was and those reasons are requested again.
                    if (objFeedbackModelsmasterList.objFeedBackReasonMasterList != null && objFeedbackModelsmasterList.objFeedBackReasonMasterList.Count > 0)
                    {
                        // The returned value is this insert's result. Any exception from the API
                        // call, the insert or the stamp update is caught, and the method still
                        // returns the value reached so far.
                        insertFeedback = await _jalriVikdbservices.InsertFeedbackMasterListAsync(objFeedbackModelsmasterList);
                        lastrefreshapi outr = new lastrefreshapi();
                        outr.apiname = _lastrefreshDBServices.SelectWithApiID(175)[0].apiname;
                        outr.id = _lastrefreshDBServices.SelectWithApiID(175)[0].id;
                        // The new stamp comes from the first reason row's RefreshDatetime.
                        outr.lastupdateddate = objFeedbackModelsmasterList.objFeedBackReasonMasterList[0].RefreshDatetime;
                        _lastrefreshDBServices.UpdateLastRefresh(outr);
                    }

                }

                catch (Exception ex)
                {
                    ex.Message.ToString();
                }



            }
            return insertFeedback;
        }

        /// <summary>
        /// The results arrive through OrderFeedbackList and the LoadClickDone event, because
        /// callers cannot await an async void method. When offline, when no orders come back, or
        /// when any step throws, the event is never raised.
        /// </summary>
        public async void GetOrderDetails()
        {
            MedicineDeliveryModel btest = new MedicineDeliveryModel();

            string MedicineOrderHistoryInfo = ApiConstants.GetMedicineOrderHistoryDetails;
            JObject objjson = new JObject();
            objjson.Add("MedicineRequestID", ApiConstants.MedRequestID);
            objjson.Add("LanguageType", "English");
            // The stamp under id 190 is sent with the request, and this method does not write a
            // new stamp back.
            objjson.Add("RefreshDateTime", _lastrefreshDBServices.SelectWithApiID(190)[0].lastupdateddate);
            if (Utils.CheckInternet().Result)
            {
                try
                {
                    MedicineOrderHistoryApi = await _iMedicineDeliveryApiServices.GetMedicineOrderHistoryListModel(objjson, MedicineOrderHistoryInfo);
                    if (MedicineOrderHistoryApi != null && MedicineOrderHistoryApi.ObjPharmacyOrdersList != null && MedicineOrderHistoryApi.ObjPharmacyOrdersList.Count > 0)
                    {
                        // ApiConstants.MedRequestID is overwritten with the first returned order's
                        // id, and the store query below reads that updated value.
                        ApiConstants.MedRequestID = MedicineOrderHistoryApi.ObjPharmacyOrdersList[0].MedicineRequestID;
                        try
                        {
                            // The request's old detail and order rows are deleted before the
                            // insert so that fetching the same order again does not duplicate
                            // them. The two deletes are wrapped separately, so if the first throws
                            // the second still runs.
                            ApiConstants._gbconnection.Execute("Delete from medicineRequestDetails where MedicineRequestID = ?", MedicineOrderHistoryApi.ObjPharmacyOrdersList[0].MedicineRequestID);
                        }
                        catch (Exception ex)
                        {
                            ex.Message.ToString();
                        }

                        try
                        {
                            ApiConstants._gbconnection.Execute("Delete from orderdetailslist where MedicineRequestID = ?", MedicineOrderHistoryApi.ObjPharmacyOrdersList[0].MedicineRequestID);
                        }

                        catch (Exception ex)
                        {
                            ex.Message.ToString();
                        }

                        // The orders thumbnail folder is created or opened here and passed to the
                        // insert, which receives it alongside the order list.
                        IFolder objFolder = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("ordersFolder");

                        await _MedicineDeliveryDBServices.InsertMedicineOrdersListAsync(MedicineOrderHistoryApi, objFolder);
                        OrderFeedbackList = await MedicineDeliveryDBServices.getMedConfirmedordersFromDB(CynoRex.PCLUtils.ApiConstants.MedRequestID);

                        // Runs only after the insert and the store read have both finished, so
                        // handlers can read the refreshed order rows.
                        LoadDone();
                    }

                }
                catch (Exception ex)
                {
                    ex.Message.ToString();
                }
            }
        }
    }
}
