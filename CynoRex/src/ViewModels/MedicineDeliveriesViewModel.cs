/*
 * Keeps the local record of medicine delivery orders and prescriptions in step with the web API
 * and exposes the stored orders for binding. Construction loads the login details. When a
 * connection is found it also requests delivery orders and prescription changes, and it always
 * reads the stored order lists back. Each web request sends the user id from Logindetails and the
 * last refresh time kept for its API id (173 for deliveries, 149 for prescriptions), then advances
 * that time once the reply is stored. Selecting an order puts its OrderID in a static ApiConstants
 * field before the profile view model is shown.
 */
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using Newtonsoft.Json.Linq;
using CynoRex.PCLUtils;
using CynoRex.Models.WebApiModelAsync;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.WebApi.WebApiInterfaces;
using CynoRex.ViewModels.Base;
using CynoRex.ViewModels.OrderMedicines;
using PCLStorage;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Utils = CynoRex.PCLUtils.Utils;

namespace CynoRex.ViewModels
{
    /// <summary>
    /// Exposes three order lists (open, closed, delivered), the help and video flags for an empty
    /// screen, and navigation commands; list and flag setters raise PropertyChanged so bound views
    /// update.
    /// </summary>
    public class MedicineDeliveriesViewModel : MvxViewModel
    {
        IDoctorInfoApiServices _iDoctorInfoApiServices;
        private readonly IUserInfoDBServices _ilogindbservices;
        private readonly IMedicineDeliveryDBServices _iMedicineDeliveryDBServices;
        private readonly ILastRefreshDBServices _lastrefreshDBServices;
        public IUserDoctorDBServices _UserDoctorDbServices;
        private readonly IJalriVikDBServices _mastersdbservices;
        private readonly IMedicineDeliveryApiServices _iMedicineDeliveryApiServices;
        bool InternetStatus = Utils.CheckInternet().Result;


        /// <summary>
        /// HelpText, HelpTextView and Video are set together by GetDeliveriesListFromDB, depending
        /// on whether any open orders are stored.
        /// </summary>
        string _HelpText;

        public string HelpText
        {
            get
            {
                return _HelpText;
            }

            set
            {
                _HelpText = value;
                RaisePropertyChanged(() => HelpText);
            }
        }

        bool _HelpTextView;

        public bool HelpTextView
        {
            get
            {
                return _HelpTextView;
            }

            set
            {
                _HelpTextView = value;
                RaisePropertyChanged(() => HelpTextView);
            }
        }

        bool _Video;

        public bool Video
        {
            get { return _Video; }
            set
            {
                _Video = value;
                RaisePropertyChanged(() => Video);
            }
        }
        /// <summary>
        /// Holds the same list instance as Mymedicineorderdetails, assigned only when that list has
        /// at least one order; otherwise it keeps its earlier value.
        /// </summary>
        public List<mrmedicinedeliveryorderdetails> GetDeliveriesListsDB = new List<mrmedicinedeliveryorderdetails>();

        private List<mrmedicinedeliveryorderdetails> _getMymedicineorderdetails = new List<mrmedicinedeliveryorderdetails>();

        private List<mrmedicinedeliveryorderdetails> _getcloseddeliverieslist = new List<mrmedicinedeliveryorderdetails>();

        private List<mrmedicinedeliveryorderdetails> _getdeliverydeliverieslist = new List<mrmedicinedeliveryorderdetails>();

        /// <summary>
        /// Reassigned with each prescription reply, so after a sync it holds the last response
        /// received.
        /// </summary>
        public GetMyMedicinesPrescriptionListModel MyMedicinePrescriptionfromapi = new GetMyMedicinesPrescriptionListModel();


        /// <summary>
        /// Filled by GetDatafromDB; both web requests read the userid of its first entry.
        /// </summary>
        List<userlogindetails> Logindetails = new List<userlogindetails>();

        public MedicineDeliveriesViewModel(IUserInfoDBServices ilogindbservices, ILastRefreshDBServices lastrefreshDBServices, IJalriVikDBServices mastersdbservices, IUserDoctorDBServices iuserDoctorDbServices,
        IDoctorInfoApiServices iDoctorInfoApiServices, IMedicineDeliveryApiServices iMedicineDeliveryApiServices, IMedicineDeliveryDBServices iMedicineDeliveryDBServices)
        {
            _iMedicineDeliveryDBServices = iMedicineDeliveryDBServices;
            _lastrefreshDBServices = lastrefreshDBServices;
            _iDoctorInfoApiServices = iDoctorInfoApiServices;
            _ilogindbservices = ilogindbservices;
            _UserDoctorDbServices = iuserDoctorDbServices;
            _mastersdbservices = mastersdbservices;
            _iMedicineDeliveryApiServices = iMedicineDeliveryApiServices;
            // The online branch runs the login load, both web syncs and a database read in that
            // order; the offline branch only loads stored data and reports the missing connection.
            // The methods called here are async void, so the constructor returns once each has
            // reached its first pending await, not when the work has finished.
            bool internet = Utils.CheckInternet().Result;
            if (internet == true)
            {
                GetDatafromDB();
                GetMedicineDeliveriesList();
                GetMyPrescriptionsAsync();
                GetDeliveriesListFromDB();
            }
            else
            {
                GetDatafromDB();
                GetDeliveriesListFromDB();
                ReportError("Please Check Internet ...");
            }
        }
        /// <summary>
        /// Replaces Logindetails with the stored login rows; as an async void method its caller
        /// cannot await it or see its exceptions.
        /// </summary>
        public async void GetDatafromDB()
        {
            Logindetails = await _ilogindbservices.getLoginDetailsfromDB();
        }
        /// <summary>
        /// Resolves IErrorReporter from the MvvmCross container on every call and passes the
        /// message on unchanged.
        /// </summary>
        public void ReportError(string error)
        {
            Mvx.Resolve<IErrorReporter>().ReportError(error);
        }

        public List<mrmedicinedeliveryorderdetails> Mymedicineorderdetails
        {
            get { return _getMymedicineorderdetails; }
            set
            {
                _getMymedicineorderdetails = value;
                RaisePropertyChanged(() => Mymedicineorderdetails);
            }
        }

        private MvxCommand<mrmedicinedeliveryorderdetails> _MymedicineorderdetailsSelect;

        public ICommand MymedicineorderdetailsSelect
        {
            get
            {
                // The command is created on the first get and then reused, so the view always
                // binds to the same instance.
                _MymedicineorderdetailsSelect = _MymedicineorderdetailsSelect ?? new MvxCommand<mrmedicinedeliveryorderdetails>(MymedicineorderdetailsSelectClick);
                return _MymedicineorderdetailsSelect;
            }
        }
        /// <summary>
        /// Orders from GetPharmacyClosedFromDB, reloaded on each call to GetDeliveriesListFromDB.
        /// </summary>
        public List<mrmedicinedeliveryorderdetails> ClosedDeliveriesList
        {
            get { return _getcloseddeliverieslist; }
            set
            {
                _getcloseddeliverieslist = value;
                RaisePropertyChanged(() => ClosedDeliveriesList);
            }
        }
        private MvxCommand<mrmedicinedeliveryorderdetails> _MycloseddetailsSelect;

        public ICommand MyCloseddetailsSelect
        {
            get
            {
                // Created on first access and reused.
                _MycloseddetailsSelect = _MycloseddetailsSelect ?? new MvxCommand<mrmedicinedeliveryorderdetails>(MyClosedOrderSelectClick);
                return _MycloseddetailsSelect;
            }
        }
        public void MyClosedOrderSelectClick(mrmedicinedeliveryorderdetails item)
        {
           
        }
        /// <summary>
        /// Orders from GetPharmacyDeliveredFromDB, reloaded together with the other two lists.
        /// </summary>
        public List<mrmedicinedeliveryorderdetails> DeliveriesList
        {
            get { return _getdeliverydeliverieslist; }
            set
            {
                _getdeliverydeliverieslist = value;
                RaisePropertyChanged(() => DeliveriesList);
            }
        }

        private MvxCommand<mrmedicinedeliveryorderdetails> _MydelivereddetailsSelect;

        public ICommand MyDeliveredListSelect
        {
            get
            {
                // Created on first access and reused; bound to the delivered list.
                _MydelivereddetailsSelect = _MydelivereddetailsSelect ?? new MvxCommand<mrmedicinedeliveryorderdetails>(MyDeliveredSelectClick);
                return _MydelivereddetailsSelect;
            }
        }

        /// <summary>
        /// The chosen order is passed on through the static
        /// ApiConstants.mrmedicinedeliveryorderdetailsID rather than as a navigation parameter, so
        /// the id must be set before ShowViewModel. Any exception, including one from a null item,
        /// is caught and discarded and no navigation happens.
        /// </summary>
        public void MyDeliveredSelectClick(mrmedicinedeliveryorderdetails item)
        {
            try
            {
                ApiConstants.mrmedicinedeliveryorderdetailsID = item.OrderID;
                ShowViewModel<MedicineDeliveriesProfileViewModel>();
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }

        /// <summary>
        /// Same hand-off as MyDeliveredSelectClick, used for the open orders list.
        /// </summary>
        public void MymedicineorderdetailsSelectClick(mrmedicinedeliveryorderdetails item)
        {
            try
            {
                ApiConstants.mrmedicinedeliveryorderdetailsID = item.OrderID;
                ShowViewModel<MedicineDeliveriesProfileViewModel>();
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }
        /// <summary>
        /// Asks only for changes since the refresh time stored under API id 149. A reply counts as
        /// new work when any of its five lists is non-empty.
        /// </summary>
        public async void GetMyPrescriptionsAsync()
        {
            JObject parameters = new JObject();

            parameters.Add("UserId", Logindetails[0].userid);
            parameters.Add("LanguageType", "English");
            // SelectWithApiID(149)[0] expects a last-refresh row for this id to exist; the request
            // is built outside the try block below.
            parameters.Add("RefreshDateTime", _lastrefreshDBServices.SelectWithApiID(149)[0].lastupdateddate);

            var ServiceUrl = ApiConstants.GetMyMedicinePrescription;
            try
            {
                if (Utils.CheckInternet().Result)
                {
                    MyMedicinePrescriptionfromapi = await _iDoctorInfoApiServices.GetUserMyPrescriptionsListDetailsbyUserIDFromAPIAsync(parameters, ServiceUrl);
                    if ((MyMedicinePrescriptionfromapi.ObjMyMedicinePrescriptionList != null && MyMedicinePrescriptionfromapi.ObjMyMedicinePrescriptionList.Count > 0) ||
                      (MyMedicinePrescriptionfromapi.ObjMyPrescriptionAttachmentsList != null && MyMedicinePrescriptionfromapi.ObjMyPrescriptionAttachmentsList.Count > 0) ||
                      (MyMedicinePrescriptionfromapi.objPreAttachmentDeleteList != null && MyMedicinePrescriptionfromapi.objPreAttachmentDeleteList.Count > 0) ||
                      (MyMedicinePrescriptionfromapi.objMyPrescriptionUpdateList != null && MyMedicinePrescriptionfromapi.objMyPrescriptionUpdateList.Count > 0) ||
                      (MyMedicinePrescriptionfromapi.objMyPrescriptionDeleteList != null && MyMedicinePrescriptionfromapi.objMyPrescriptionDeleteList.Count > 0))
                    {
                        lastrefreshapi _objlastrefreshapi = new lastrefreshapi();
                        _objlastrefreshapi.apiname = _lastrefreshDBServices.SelectWithApiID(149)[0].apiname;
                        _objlastrefreshapi.id = _lastrefreshDBServices.SelectWithApiID(149)[0].id;

                        // New prescriptions are inserted before the delete and update lists are
                        // applied, so a prescription that is added and deleted in the same reply
                        // ends up removed.
                        await _UserDoctorDbServices.InsertMyPrescriptionsbyUserIdListAsync(MyMedicinePrescriptionfromapi.ObjMyMedicinePrescriptionList);

                        if (MyMedicinePrescriptionfromapi.ObjMyMedicinePrescriptionList != null && MyMedicinePrescriptionfromapi.ObjMyMedicinePrescriptionList.Count > 0)
                        {
                            // The refresh time moves only when new prescriptions arrive; if the
                            // reply holds only deletes or updates, the next request sends the same
                            // time again. Example: with a first prescription carrying
                            // RefreshDateTime T, the next call sends T.
                            _objlastrefreshapi.lastupdateddate = MyMedicinePrescriptionfromapi.ObjMyMedicinePrescriptionList[0].RefreshDateTime;
                            _lastrefreshDBServices.UpdateLastRefresh(_objlastrefreshapi);
                        }

                        // Deletes, status updates and attachment deletes each have their own try
                        // block, so an exception in one still lets the later ones run.
                        try
                        {
                            if (MyMedicinePrescriptionfromapi.objMyPrescriptionDeleteList.Count > 0 && MyMedicinePrescriptionfromapi.objMyPrescriptionDeleteList != null)
                            {
                                DeletePresList(MyMedicinePrescriptionfromapi.objMyPrescriptionDeleteList);
                            }
                        }
                        catch (Exception ex) { ex.Message.ToString(); }
                        try
                        {
                            if (MyMedicinePrescriptionfromapi.objMyPrescriptionUpdateList.Count > 0 && MyMedicinePrescriptionfromapi.objMyPrescriptionUpdateList != null)
                            {
                                UpdatePresList(MyMedicinePrescriptionfromapi.objMyPrescriptionUpdateList);
                            }
                        }
                        catch (Exception ex) { ex.Message.ToString(); }
                        try
                        {
                            if (MyMedicinePrescriptionfromapi.objPreAttachmentDeleteList.Count > 0 && MyMedicinePrescriptionfromapi.objPreAttachmentDeleteList != null)
                            {
                                DeletePrePhotoList(MyMedicinePrescriptionfromapi.objPreAttachmentDeleteList);
                            }
                        }
                        catch (Exception ex) { ex.Message.ToString(); }
                    }
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }

        }

        /// <summary>
        /// Deletes attachment rows one id at a time through the shared ApiConstants._gbconnection.
        /// Returns true when at least one delete ran and none threw; an empty list gives false, and
        /// an exception gives false while the rows already deleted stay deleted.
        /// </summary>
        public bool DeletePrePhotoList(IList<ObjPreAttachmentDeleteList> prephotolist)
        {
            bool res = false;
            try
            {
                for (int i = 0; i < prephotolist.Count; i++)
                {
                    // The id is passed as a bound parameter for the ? placeholder rather than
                    // placed in the SQL text.
                    ApiConstants._gbconnection.Execute("delete from uploadprescriptionattachments where prescriptionattachmentid = ? ", prephotolist[i].UploadPrescriptionAttachmentId);
                    res = true;
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
                res = false;
            }
            return res;
        }

        /// <summary>
        /// For each item, removes the prescription whose PrescriptionID equals MyMedicineId, then
        /// every attachment row for that prescription. The result follows the same rule as
        /// DeletePrePhotoList: false for an empty list or an exception.
        /// </summary>
        public bool DeletePresList(IList<ObjMyPrescriptionDeleteList> preslist)
        {
            bool res = false;
            try
            {
                for (int i = 0; i < preslist.Count; i++)
                {
                    ApiConstants._gbconnection.Execute("delete from mymedicineprescription where PrescriptionID = ? ", preslist[i].MyMedicineId);
                    ApiConstants._gbconnection.Execute("delete from uploadprescriptionattachments where prescriptionid = ? ", preslist[i].MyMedicineId);
                    res = true;
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
                res = false;
            }
            return res;
        }

        /// <summary>
        /// Copies the new status name and status id onto the prescription whose PrescriptionID
        /// matches MyMedicineId; an id with no row changes nothing and still returns true.
        /// </summary>
        public bool UpdatePresList(IList<ObjMyPrescriptionUpdateList> preslist)
        {
            bool res = false;
            try
            {
                for (int i = 0; i < preslist.Count; i++)
                {
                    ApiConstants._gbconnection.Execute("update mymedicineprescription set PrescriptionStatusName = ?, StatusID= ? where PrescriptionID = ? ", preslist[i].PrescriptionStatusName, preslist[i].StatusID, preslist[i].MyMedicineId);
                    res = true;
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
                res = false;
            }
            return res;
        }

        /// <summary>
        /// Syncs delivery orders since the time stored under API id 173. When the reply has orders,
        /// it stores orders, delivery staff and medicines, advances the refresh time and reloads
        /// the lists. An empty reply or no connection only reloads what is already stored.
        /// </summary>
        public async void GetMedicineDeliveriesList()
        {
            MedicineDeliveryModel objMedicineDeliveryModelList = new MedicineDeliveryModel();
            var ServiceUrl = ApiConstants.GetDeliveryMedicinesList;

            JObject parameters = new JObject();

            parameters.Add("UserID", Logindetails[0].userid);
            parameters.Add("LanguageType", "English");
            parameters.Add("RefreshDateTime", _lastrefreshDBServices.SelectWithApiID(173)[0].lastupdateddate);
            try
            {
                if (Utils.CheckInternet().Result)
                {
                    objMedicineDeliveryModelList = await _iMedicineDeliveryApiServices.GetUserMedicineDeliverybyUIDFromAPIAsync(parameters, ServiceUrl);
                    if (objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList.Count > 0)
                    {
                        lastrefreshapi _objlastrefreshapi = new lastrefreshapi();
                        _objlastrefreshapi.apiname = _lastrefreshDBServices.SelectWithApiID(173)[0].apiname;
                        _objlastrefreshapi.id = _lastrefreshDBServices.SelectWithApiID(173)[0].id;
                        // The new refresh time is taken from the first order in the reply.
                        // Example: if the first order carries T2, the next request sends T2 as
                        // RefreshDateTime.
                        _objlastrefreshapi.lastupdateddate = objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[0].RefreshDateTime;

                        // The folder is created (or reused) before the insert so the order images
                        // can be written into it.
                        IFolder objfoldertype = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("PharmacyUserImages");

                        await _iMedicineDeliveryDBServices.InsertMedicineDeliveryDetailsAsync(objMedicineDeliveryModelList, objfoldertype);

                        await SaveSDelboyDetailsToDB(objMedicineDeliveryModelList.ObjDelPersonList);
                        await _iMedicineDeliveryDBServices.InsertSDMedicinesListDB(objMedicineDeliveryModelList.ObjPharmaDeliveryMedOrderList);
                        // The refresh time is saved once the orders, staff and medicines of this
                        // reply are all stored.
                        _lastrefreshDBServices.UpdateLastRefresh(_objlastrefreshapi);
                        GetDeliveriesListFromDB();
                    }
                    else
                    {
                        GetDeliveriesListFromDB();
                    }
                }
                else
                {
                    GetDeliveriesListFromDB();
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
        }

        /// <summary>
        /// Returns false without touching storage when the list is empty. Otherwise it prepares the
        /// HSDelboyImages folder and returns the result of the insert.
        /// </summary>
        private async Task<bool> SaveSDelboyDetailsToDB(IList<ObjDelPersonList> _SDelboy)
        {
            bool res = false;
            if ((_SDelboy.Count > 0) && (_SDelboy != null))
            {
                IFolder objfoldertype = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("HSDelboyImages");
                res = await _iMedicineDeliveryDBServices.InsertDelBoyListAsync(_SDelboy, objfoldertype);
            }

            return res;
        }

        /// <summary>
        /// Reloads all three lists from storage and then chooses between the list and the help
        /// content. Only the open orders list decides this; closed or delivered orders do not.
        /// </summary>
        public async void GetDeliveriesListFromDB()
        {
            int Helpid = 10;

            Mymedicineorderdetails = await _iMedicineDeliveryDBServices.GetPharmacydeliveryorderFromDB();
            ClosedDeliveriesList = await _iMedicineDeliveryDBServices.GetPharmacyClosedFromDB();
            DeliveriesList = await _iMedicineDeliveryDBServices.GetPharmacyDeliveredFromDB();
            try
            {
                // With at least one open order: video off, help text cleared, HelpTextView true.
                // Example: 0 open and 3 delivered orders still take the else branch and show help.
                if ((Mymedicineorderdetails.Count > 0) && (Mymedicineorderdetails != null))
                {
                    Video = false;
                    HelpText = "";
                    HelpTextView = true;
                    GetDeliveriesListsDB = Mymedicineorderdetails;
                }
                else
                {
                    Video = true;
                    // Reads the first help row stored for id 10. If no row exists the [0] access
                    // throws, the catch below discards the exception, and Video stays true with
                    // HelpText unchanged.
                    HelpText = _mastersdbservices.GethelpcontentbyScreen(Helpid)[0].Helpcontent.ToString();
                    HelpTextView = false;
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
          
        }
        private MvxCommand _BackCommand;

        public ICommand BackCommand
        {
            get
            {
                // Created on first access and reused.
                _BackCommand = _BackCommand ?? new MvxCommand(BackClick);
                return _BackCommand;
            }
        }
        private MvxCommand _HomeClick;

        public ICommand HomeClick
        {
            get
            {
                // Created on first access and reused.
                _HomeClick = _HomeClick ?? new MvxCommand(HomeCommandClick);
                return _HomeClick;
            }
        }
        /// <summary>
        /// Closes this view model, resets the shared ApiConstants.PharmacyOrdersTabselected to 0
        /// and shows MainViewModel.
        /// </summary>
        public void BackClick()
        {

            Close(this);
            ApiConstants.PharmacyOrdersTabselected = 0;
            ShowViewModel<MainViewModel>();
            
        }
        /// <summary>
        /// Does the same three steps as BackClick, in the same order, from the home command.
        /// </summary>
        public void HomeCommandClick()
        {
            Close(this);
            ApiConstants.PharmacyOrdersTabselected = 0;
            ShowViewModel<MainViewModel>();
        }
    }
}
