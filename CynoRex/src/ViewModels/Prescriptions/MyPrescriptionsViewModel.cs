/*
 * Backs a prescriptions screen with an active tab and an archived tab. It shows local database
 * rows at once, then fetches server changes made since a stored refresh time, writes them into
 * local tables and reloads both lists. Row actions reach this class as messenger messages that run
 * its commands. Most commands write the chosen prescription into static ApiConstants fields before
 * they open another view model or raise a static event for the view to handle. The constructor
 * must load the login rows first, because every request builder reads logindetails[0];
 * messengerMethods must run before any row message is handled.
 */
using System;
using System.Collections.Generic;
using MvvmCross.Core.ViewModels;
using Newtonsoft.Json.Linq;
using System.Linq;
using MvvmCross.Platform;
using MvvmCross.Platform.Core;
using CynoRex.Messengers;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.WebApi.WebApiInterfaces;
using MvvmCross.Plugins.Messenger;
using System.Threading.Tasks;
using CynoRex.PCLUtils;
using CynoRex.ViewModels.Medicines;
using CynoRex.ViewModels.Schedules;
using CynoRex.ViewModels.SeekOpinion;
using CynoRex.Models.WebApiModelAsync;
using PCLStorage;
using CynoRex.Services.DataBase.DBServices;

namespace CynoRex.ViewModels.Prescriptions
{
    /// <summary>
    /// The events and val are static, so every instance of this class raises and writes the same
    /// ones. A view handler attached once hears raises from any instance, whichever instance raised
    /// them.
    /// </summary>
    public class MyPrescriptionsViewModel : MvxViewModel
    {
        #region Declarations

        /// <summary>
        /// All seven delegates have the EventHandler shape. Each one types one of the static events
        /// further down, so a view attaches to an event by its delegate type.
        /// </summary>
        public delegate void FabClickDoneEvent(object sender, EventArgs args);
        public delegate void FeedbackClickDoneEvent(object sender, EventArgs args);
        public delegate void DeleteClickDoneEvent(object sender, EventArgs args);
        public delegate void ClickDoneEvent(object sender, EventArgs args);
        public delegate void LoadDoneEvent(object sender, EventArgs args);
        public delegate void LoaderClickEvent(object sender, EventArgs args);
        public delegate void ActLoaderClickEvent(object sender, EventArgs args);

        #endregion

        #region ViewModelProperties

        /// <summary>
        /// Cleared when the active list has rows; when the list is empty, it takes the help text of
        /// screen Helpid.
        /// </summary>
        private string _HelpTextActive;
        public string HelpTextActive
        {
            get { return _HelpTextActive; }
            set { _HelpTextActive = value; RaisePropertyChanged(() => HelpTextActive); }
        }
        private string _HelpTextArchive;
        public string HelpTextArchive
        {
            get { return _HelpTextArchive; }
            set { _HelpTextArchive = value; RaisePropertyChanged(() => HelpTextArchive); }
        }
        private bool _HelpActive;
        /// <summary>
        /// True when the active list has rows and false when it is empty; VideoAct always holds the
        /// opposite value after a reload.
        /// </summary>
        public bool helpAct
        {
            get { return _HelpActive; }
            set { _HelpActive = value; RaisePropertyChanged(() => helpAct); }
        }
        private bool _HelpArchive;
        /// <summary>
        /// Follows the same rule as helpAct, but for the archived list.
        /// </summary>
        public bool helpArc
        {
            get { return _HelpArchive; }
            set { _HelpArchive = value; RaisePropertyChanged(() => helpArc); }
        }
        private bool _VideoActive;
        public bool VideoAct
        {
            get { return _VideoActive; }
            set { _VideoActive = value; RaisePropertyChanged(() => VideoAct); }
        }
        private bool _VideoArchive;
        public bool VideoArc
        {
            get { return _VideoArchive; }
            set { _VideoArchive = value; RaisePropertyChanged(() => VideoArc); }
        }
        /// <summary>
        /// GetMedicinesListFromDB fills this backing field first and then assigns the property. The
        /// property raises a change only when the whole list is replaced, not when a row in it is
        /// edited, so row flags changed later are not announced through this property.
        /// </summary>
        List<mymedicineprescription> _getMymedicineprescriptionActive = new List<mymedicineprescription>();
        public List<mymedicineprescription> MyMedPrescActiveList
        {
            get
            {
                return _getMymedicineprescriptionActive;
            }
            set { _getMymedicineprescriptionActive = value; RaisePropertyChanged(() => MyMedPrescActiveList); }
        }
        public System.Windows.Input.ICommand MyMedPresListClickActive
        {
            get
            {
                // Built lazily once and then reused, so every binding gets the same command
                // instance.
                _MymedicineprescriptionActive = _MymedicineprescriptionActive ?? new MvxCommand<mymedicineprescription>(MymedicineprescriptionListActiveClick);
                return _MymedicineprescriptionActive;
            }
        }
        private MvxCommand<mymedicineprescription> _MymedicineprescriptionActive;

        /// <summary>
        /// Stores the tapped row's status and id in ApiConstants, clears RadChecked on every active
        /// row and raises ActLoaderEventHandler so the view can take over. The archived click below
        /// raises LoaderClickEventHandler instead and leaves RadChecked as it is.
        /// </summary>
        private void MymedicineprescriptionListActiveClick(mymedicineprescription item)
        {
            // The flag takes the row's numeric StatusID, so later screens can tell a discontinued
            // or archived prescription apart from an active one.
            ApiConstants.IsPrescriptionDiscontinued = item.StatusID;
            ApiConstants.MyMedicineId = item.MyMedicineId;
            // Checks for an empty list, so a tap that arrives before the first load leaves the
            // rows alone and still raises the loader event.
            if (_getMymedicineprescriptionActive != null && _getMymedicineprescriptionActive.Count > 0)
            {
                foreach (var nitem in _getMymedicineprescriptionActive)
                {
                    nitem.RadChecked = false;
                }
            }
            ActCallLoaderView();

        }


        /// <summary>
        /// Opens the detail view on tab 0 with IsActive "Yes". GotoViewPrescription does the same
        /// with tab 1 and "No". Both rely on ApiConstants.MyMedicineId having been set by a list
        /// click first.
        /// </summary>
        public void GoActViewPrescription()
        {
            ApiConstants.Tabselected = 0;
            ApiConstants.IsActive = "Yes";
            ApiConstants.IsPrescList = false;
            ApiConstants.FromAddPresAtt = "";
            ApiConstants.IsSelectPrescList = false;
            ShowViewModel<ViewMyPrescriptionViewModel>();
        }


        /// <summary>
        /// The archived rows. GetMedicinesListFromDB relabels a row with StatusID 4 here as
        /// "Cancelled" and may replace its ProblemDetails.
        /// </summary>
        List<mymedicineprescription> _getMymedicineprescriptionArchieve = new List<mymedicineprescription>();
        public List<mymedicineprescription> MyMedPresListArchiveDb
        {
            get
            {
                return _getMymedicineprescriptionArchieve;
            }
            set { _getMymedicineprescriptionArchieve = value; RaisePropertyChanged(() => MyMedPresListArchiveDb); }
        }
        public System.Windows.Input.ICommand MyMedPrescListArchieveClick
        {
            get
            {
                // Lazily created once, in the same way as the active list command.
                _MymedicineprescriptionArchieve = _MymedicineprescriptionArchieve ?? new MvxCommand<mymedicineprescription>(MymedicineprescriptionListArchieveClick);
                return _MymedicineprescriptionArchieve;
            }
        }
        private MvxCommand<mymedicineprescription> _MymedicineprescriptionArchieve;

        /// <summary>
        /// Copies the same two values as the active click, but without clearing any radio
        /// selection.
        /// </summary>
        private void MymedicineprescriptionListArchieveClick(mymedicineprescription item)
        {
            ApiConstants.MyMedicineId = item.MyMedicineId;
            ApiConstants.IsPrescriptionDiscontinued = item.StatusID;

            CallLoaderView();
        }

        /// <summary>
        /// Tab 1 and IsActive "No" tell the detail view to show an archived prescription.
        /// </summary>
        public void GotoViewPrescription()
        {
            ApiConstants.Tabselected = 1;
            ApiConstants.IsActive = "No";
            ApiConstants.IsPrescList = false;
            ApiConstants.FromAddPresAtt = "";
            ApiConstants.IsSelectPrescList = false;
            ShowViewModel<ViewMyPrescriptionViewModel>();
        }
        public System.Windows.Input.ICommand GoBackToHomeCommand
        {
            get
            {
                // The command is created on first read and reused after that.
                _goBackToHome = _goBackToHome ?? new MvxCommand(GoToHome);
                return _goBackToHome;
            }
        }
        private MvxCommand _goBackToHome;

        /// <summary>
        /// Closes this view model and then resets the navigation fields it uses (source, id, tab,
        /// active flag, list flags), so no prescription id from this screen carries into the next
        /// reader of ApiConstants. MainViewModel is shown last.
        /// </summary>
        public void GoToHome()
        {
            Close(this);
            ApiConstants.IsNavigationFrom = "";
            ApiConstants.MyMedicineId = 0;
            ApiConstants.Tabselected = 0;
            ApiConstants.IsActive = "";
            ApiConstants.IsPrescList = false;
            ApiConstants.FromAddPresAtt = "";
            ShowViewModel<Base.MainViewModel>();
        }


        public System.Windows.Input.ICommand GoBackToBackCommand
        {
            get
            {
                _goBackToBackCommand = _goBackToBackCommand ?? new MvxCommand(BackToMyScheduleCommand);
                return _goBackToBackCommand;
            }
        }
        private MvxCommand _goBackToBackCommand;
        /// <summary>
        /// Runs exactly the same steps as GoToHome, including showing MainViewModel.
        /// </summary>
        public void BackToMyScheduleCommand()
        {
            Close(this);
            ApiConstants.IsNavigationFrom = "";
            ApiConstants.MyMedicineId = 0;
            ApiConstants.Tabselected = 0;
            ApiConstants.IsActive = "";
            ApiConstants.IsPrescList = false;
            ApiConstants.FromAddPresAtt = "";
            ShowViewModel<Base.MainViewModel>();
        }

        /// <summary>
        /// A public field that holds the command, created on first read of ScheduleMedicineClick.
        /// </summary>
        public MvxCommand _ScheduleMedicineClick;

        public System.Windows.Input.ICommand ScheduleMedicineClick
        {
            get
            {
                _ScheduleMedicineClick = _ScheduleMedicineClick ?? new MvxCommand(ScheduleMedicine);
                return _ScheduleMedicineClick;
            }
        }

        /// <summary>
        /// GetMedicinesListFromDB writes this field directly and then raises the property change
        /// itself, which has the same effect as the setter.
        /// </summary>
        bool _FetchDataVisible = false;
        public bool FetchDataVisible
        {
            get
            {
                return _FetchDataVisible;
            }
            set
            {
                _FetchDataVisible = value;
                RaisePropertyChanged(() => FetchDataVisible);
            }
        }

        #endregion

        #region APICalls

        /// <summary>
        /// Does nothing offline. Online, it starts two async void fetches and returns without
        /// waiting for them, so they finish after the constructor that called this.
        /// </summary>
        public void ScheduleMasters()
        {
            if (Utils.CheckInternet().Result)
            {
                GetUserRxTimingsScheduleList();
                GetUserGeoDetails();
            }
        }



        AllMastersModel rxtimingsmasterList = new AllMastersModel();
        /// <summary>
        /// This field initializer runs during construction, before the constructor body, and blocks
        /// until the internet check task completes.
        /// </summary>
        bool InternetStatus = Utils.CheckInternet().Result;

        /// <summary>
        /// Serves both the rx timings fetch and the prescriptions fetch. Both call the same API
        /// method with a different URL.
        /// </summary>
        readonly IDoctorInfoApiServices _DoctorInfoAPIservices;
        public GetMyDoctorsListDetailsModel MyDoctorsfromapi = new GetMyDoctorsListDetailsModel();
       
        /// <summary>
        /// MvvmCross keeps a subscription alive only while its token is referenced, so these fields
        /// are what keep each handler wired. messengerMethods unsubscribes and replaces them.
        /// </summary>
        private MvxSubscriptionToken _tokenOrdernow;
        private MvxSubscriptionToken _tokenAction;
        private MvxSubscriptionToken _tokenArchive;
        private MvxSubscriptionToken _tokenshare;
        private MvxSubscriptionToken _tokendiscontinue;
        private MvxSubscriptionToken _tokendelete;
        private MvxSubscriptionToken _tokenschedules;
        readonly ILastRefreshDBServices _lastrefreshDBServices;
        IDoctorInfoApiServices _iDoctorInfoApiServices;
        public IUserDoctorDBServices _UserDoctorDbServices;
        readonly IJalriVikDBServices _jalriVikdbservices;
        readonly IUserInfoDBServices _userinfodbservices;
        /// <summary>
        /// The screen id passed to GethelpcontentbyScreen. Only the first row of the result is
        /// used.
        /// </summary>
        int Helpid = 6;
        /// <summary>
        /// The PrescriptionID of the row whose action bar is open. 0 means none is open. Set by
        /// ActionBarClickCommand and read in GetMedicinesListFromDB.
        /// </summary>
        int PresID;
        bool moreVisibility;
        public bool LoadReason;
        /// <summary>
        /// Because this is async void, callers cannot await it or catch its errors. The request is
        /// built before the try block from logindetails[0] and from the stored time of refresh
        /// record 161, so an empty login table or a missing 161 row throws outside the catch.
        /// </summary>
        public async void GetUserRxTimingsScheduleList()
        {

            string url = ApiConstants.GetUserRxTimingsURL;
            JObject requestObj = new JObject();
            requestObj.Add("UserID", logindetails[0].userid);
            requestObj.Add("LanguageType", "English");
            // Sends the last stored time so the server returns only the changes made since then.
            requestObj.Add("RefreshDateTime", _lastrefreshDBServices.SelectWithApiID(161)[0].lastupdateddate);
            try
            {
                // Checks the connection again even though ScheduleMasters has already checked it.
                // When offline, the user gets an error report here instead.
                if (Utils.CheckInternet().Result)
                {

                    // The reply goes into the UserrxtimingsList field, not a local, so it stays
                    // readable after the method ends.
                    UserrxtimingsList = await _DoctorInfoAPIservices.GetUserMyPrescriptionsListDetailsbyUserIDFromAPIAsync(requestObj,url);
                    // Refresh time is written after the insert, so an insert that throws leaves
                    // the time where it was.
                    if (UserrxtimingsList.objUserRxTimingsList.Count > 0)
                    {
                        await _jalriVikdbservices.InsertUserRxTimingsListAsync(UserrxtimingsList);
                        var value = new lastrefreshapi();
                        // Record 161 is read twice to copy its name and id, so UpdateLastRefresh
                        // writes to that same record.
                        value.apiname = _lastrefreshDBServices.SelectWithApiID(161)[0].apiname;
                        value.id = _lastrefreshDBServices.SelectWithApiID(161)[0].id;
                        // The first item's RefreshDateTime becomes the new stored time for the
                        // whole batch.
                        value.lastupdateddate = UserrxtimingsList.objUserRxTimingsList[0].RefreshDateTime;
                        _lastrefreshDBServices.UpdateLastRefresh(value);
                    }
                }
                else
                {
                    ReportError("Please check Internet");
                }
            }
            catch (Exception ex)
            {
                // The exception is dropped here, so a failed fetch or insert shows nothing to the
                // user and leaves record 161 as it was.
                ex.Message.ToString();
            }

        }


        /// <summary>
        /// Holds the last rx timings reply and is filled by GetUserRxTimingsScheduleList.
        /// </summary>
        GetMyMedicinesPrescriptionListModel UserrxtimingsList = new GetMyMedicinesPrescriptionListModel();

        /// <summary>
        /// Holds the last prescriptions reply. GetMyPrescriptionsAsync reads its five lists.
        /// </summary>
        public GetMyMedicinesPrescriptionListModel MyMedicinePrescriptionfromapi = new GetMyMedicinesPrescriptionListModel();

        public AllMastersModel UserGeoDetailsFromApi = new AllMastersModel();
        /// <summary>
        /// Filled by GetLoginDetails in the constructor. Every request builder reads element 0.
        /// </summary>
        List<userlogindetails> logindetails = new List<userlogindetails>();

        /// <summary>
        /// Set by OrderNowClickCommand to the tapped row before the order flow starts.
        /// </summary>
        public mymedicineprescription SelectedPresListDb = new mymedicineprescription();


        /// <summary>
        /// Fetches geo details only while the local geo table is empty, so once a row is stored
        /// this makes no further calls. The fetch and the insert sit in separate try blocks. A
        /// failed fetch leaves UserGeoDetailsFromApi as it was, and the insert block then reads
        /// that older value; a null list there throws and is caught.
        /// </summary>
        public async void GetUserGeoDetails()
        {
            var _usergeodetailsfromdb = new List<mypharmacylocation>();
            // A static call, so it reads the shared table rather than going through the injected
            // _jalriVikdbservices.
            if (JalriVikDBServices.getUsergeolistfromDB().Count == 0)
            {
                if (Utils.CheckInternet().Result)
                {
                    string url = ApiConstants.GetUserGeoDetails;
                    JObject requestObj = new JObject();
                    requestObj.Add("UserID", logindetails[0].userid);

                    try
                    {
                        UserGeoDetailsFromApi = await _jalriVikapiservices.GetAllMastersFromAPISignUPAsync(requestObj, url);
                    }
                    catch (Exception ex)
                    {
                        ex.Message.ToString();
                    }

                    try
                    {
                        // Inserts only when the reply has geo rows. An empty reply leaves the
                        // table empty, so the next call fetches again.
                        if (UserGeoDetailsFromApi.objUserGeoList.Count > 0)
                        {
                            await _jalriVikdbservices.InsertUserGeoAsync(UserGeoDetailsFromApi);
                        }
                    }
                    catch (Exception ex)
                    {
                        ex.Message.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// The flow first shows the local rows without waiting, then asks for changes made since
        /// refresh record 149. It stores new rows, applies deletes, status updates and attachment
        /// deletes, and reloads the lists. It returns the outcome of the insert step. It returns
        /// false when offline, when all five reply lists are empty, or when the fetch throws.
        /// </summary>
        public async Task<bool> GetMyPrescriptionsAsync()
        {
            // GetMedicinesListFromDB is async void and is not awaited, so the cached lists appear
            // while the fetch is still running.
            GetMedicinesListFromDB();
            bool zresult = false;
            JObject requestObj = new JObject();
            // Element 0 of the login rows must exist before the internet check; otherwise this
            // throws out of the method.
            requestObj.Add("UserId", logindetails[0].userid);
            requestObj.Add("LanguageType", "English");
            requestObj.Add("RefreshDateTime", _lastrefreshDBServices.SelectWithApiID(149)[0].lastupdateddate);
            string url = ApiConstants.GetMyMedicinePrescription;
            if (Utils.CheckInternet().Result)
            {
                try
                {
                    MyMedicinePrescriptionfromapi = await _DoctorInfoAPIservices.GetUserMyPrescriptionsListDetailsbyUserIDFromAPIAsync(requestObj, url);
                    // A sync goes ahead when any one of the five lists has entries.
                    if ((MyMedicinePrescriptionfromapi.ObjMyMedicinePrescriptionList != null && MyMedicinePrescriptionfromapi.ObjMyMedicinePrescriptionList.Count > 0)
                        || (MyMedicinePrescriptionfromapi.ObjMyPrescriptionAttachmentsList != null && MyMedicinePrescriptionfromapi.ObjMyPrescriptionAttachmentsList.Count > 0)
                        || (MyMedicinePrescriptionfromapi.objPreAttachmentDeleteList != null && MyMedicinePrescriptionfromapi.objPreAttachmentDeleteList.Count > 0)
                        || (MyMedicinePrescriptionfromapi.objMyPrescriptionUpdateList != null && MyMedicinePrescriptionfromapi.objMyPrescriptionUpdateList.Count > 0)
                        || (MyMedicinePrescriptionfromapi.objMyPrescriptionDeleteList != null && MyMedicinePrescriptionfromapi.objMyPrescriptionDeleteList.Count > 0))
                    {
                        var value = new lastrefreshapi();
                        value.apiname = _lastrefreshDBServices.SelectWithApiID(149)[0].apiname;
                        value.id = _lastrefreshDBServices.SelectWithApiID(149)[0].id;
                        // zresult is only this insert's outcome. The delete, update and attachment
                        // steps below do not change it.
                        zresult = await _UserDoctorDbServices.InsertMyPrescriptionsbyUserIdListAsync(MyMedicinePrescriptionfromapi.ObjMyMedicinePrescriptionList);
                        // The stored time moves only when the main list has rows. A reply with
                        // only deletes or updates leaves record 149 as it was, so the next request
                        // sends the same older time again.
                        if (MyMedicinePrescriptionfromapi.ObjMyMedicinePrescriptionList != null && MyMedicinePrescriptionfromapi.ObjMyMedicinePrescriptionList.Count > 0)
                        {
                            value.lastupdateddate = MyMedicinePrescriptionfromapi.ObjMyMedicinePrescriptionList[0].RefreshDateTime;
                            _lastrefreshDBServices.UpdateLastRefresh(value);
                        }
                        // Sets the static val to "Yes" once a non-empty reply has been stored.
                        val = "Yes";

                        try
                        {
                            // Each of the three follow-up steps has its own try block, so one
                            // failing does not stop the others. Count is read before the null
                            // check, so a null list throws and lands in that block's catch.
                            if (MyMedicinePrescriptionfromapi.objMyPrescriptionDeleteList.Count > 0 && MyMedicinePrescriptionfromapi.objMyPrescriptionDeleteList != null)
                            {
                                // Removes the listed prescriptions and their attachment rows. The
                                // returned bool is ignored.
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
                                // Copies the server's status name and StatusID onto the matching
                                // local prescriptions.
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
                                // Removes single attachment rows that the server reports as
                                // deleted.
                                DeletePrePhotoList(MyMedicinePrescriptionfromapi.objPreAttachmentDeleteList);
                            }
                        }
                        catch (Exception ex)
                        {
                            ex.Message.ToString();
                        }

                        // Reloads after all the local writes, so both tabs show the synced data.
                        GetMedicinesListFromDB();
                    }
                    else
                    {
                        zresult = false;
                    }
                }
                catch (Exception ex)
                {
                    zresult = false;
                    ex.Message.ToString();
                }
            }
            else
            {
                zresult = false;
            }

            return zresult;
        }

        /// <summary>
        /// Deletes one attachment row for each item. Each item has its own try block, so a failure
        /// does not stop the loop. The result is only the last item's outcome: with three items
        /// where the second fails and the third succeeds, it returns true. An empty list returns
        /// false.
        /// </summary>
        public bool DeletePrePhotoList(IList<ObjPreAttachmentDeleteList> prephotolist)
        {
            bool result = false;
            try
            {
                for (int i = 0; i < prephotolist.Count; i++)
                {
                    try
                    {
                        var query = "Delete from uploadprescriptionattachments where prescriptionattachmentid = ?";
                        // Matches the prescriptionattachmentid column against the item's
                        // UploadPrescriptionAttachmentId.
                        ApiConstants._gbconnection.Execute(query, prephotolist[i].UploadPrescriptionAttachmentId);
                        result = true;
                    }
                    catch (Exception ex)
                    {
                        ex.Message.ToString();
                        result = false;
                    }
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
        /// For each item, deletes the prescription row and then its attachment rows. Both deletes
        /// use the item's MyMedicineId, once as PrescriptionID and once as prescriptionid. The two
        /// statements run without a transaction, so if the second throws, the first delete stays
        /// done. The result follows the last item, and an empty list returns false.
        /// </summary>
        public bool DeletePresList(IList<ObjMyPrescriptionDeleteList> preslist)
        {
            bool result = false;
            try
            {
                for (int i = 0; i < preslist.Count; i++)
                {
                    try
                    {
                        var query = "Delete from mymedicineprescription where PrescriptionID = ?";
                        ApiConstants._gbconnection.Execute(query, preslist[i].MyMedicineId);
                        var query1 = "Delete from uploadprescriptionattachments where prescriptionid = ?";
                        ApiConstants._gbconnection.Execute(query1, preslist[i].MyMedicineId);
                        result = true;
                    }
                    catch (Exception ex)
                    {
                        ex.Message.ToString();
                        result = false;
                    }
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
        /// Writes the server's PrescriptionStatusName and StatusID onto each prescription whose
        /// PrescriptionID equals the item's MyMedicineId. Like the delete helpers, it returns the
        /// last item's outcome, or false for an empty list.
        /// </summary>
        public bool UpdatePresList(IList<ObjMyPrescriptionUpdateList> preslist)
        {
            bool result = false;
            try
            {
                for (int i = 0; i < preslist.Count; i++)
                {
                    try
                    {
                        var query = "Update mymedicineprescription set PrescriptionStatusName = ?, StatusID= ? where PrescriptionID = ?";
                        ApiConstants._gbconnection.Execute(query, preslist[i].PrescriptionStatusName, preslist[i].StatusID, preslist[i].MyMedicineId);
                        result = true;
                    }
                    catch (Exception ex)
                    {
                        ex.Message.ToString();
                        result = false;
                    }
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
        /// Resolves IErrorReporter from the container on every call. ToastMessage makes the same
        /// call, so errors and toasts go through the same reporter.
        /// </summary>
        public void ReportError(string error)
        {
            Mvx.Resolve<IErrorReporter>().ReportError(error);
        }

        #endregion

        #region navigationacts/deleteact



        //CallLoader
        public static event LoaderClickEvent LoaderClickEventHandler;
        /// <summary>
        /// Raises the static event with this instance as sender. The null-conditional invoke does
        /// nothing when no handler is attached.
        /// </summary>
        protected virtual void OnLoaderClickDone()
        {
            LoaderClickEventHandler?.Invoke(this, EventArgs.Empty);
        }
        /// <summary>
        /// Called by the archived list click to hand control to the view.
        /// </summary>
        public void CallLoaderView()
        {
            OnLoaderClickDone();
        }

        //CallLoader
        public static event ActLoaderClickEvent ActLoaderEventHandler;
        /// <summary>
        /// The active-tab counterpart, raised by the active list click.
        /// </summary>
        protected virtual void OnActLoaderClickDone()
        {
            ActLoaderEventHandler?.Invoke(this, EventArgs.Empty);
        }
        public void ActCallLoaderView()
        {
            OnActLoaderClickDone();
        }

        #region onaddphoto
        //CallforViewModel
        public static event FabClickDoneEvent FabClickDone;

        /// <summary>
        /// Raised through CallForView, which DiscontinueClickCommand calls after it sets FromAlert
        /// to "Discontinue".
        /// </summary>
        protected virtual void OnFabClickDone()
        {
            FabClickDone?.Invoke(this, EventArgs.Empty);
        }


        public void CallForView()
        {
            OnFabClickDone();
        }

        #region DeleteClick
        public static event DeleteClickDoneEvent DeleteClickDone;

        /// <summary>
        /// Raised through DeleteCallView from DeleteClickCommand once the target id is stored.
        /// </summary>
        protected virtual void OnDeleteClickDone()
        {
            DeleteClickDone?.Invoke(this, EventArgs.Empty);
        }




        //CallforActivity
        public static event ClickDoneEvent ClickDone;

        /// <summary>
        /// Raised through CallForViewModel from ArchiveClickCommand after FromAlert is set to
        /// "Archive".
        /// </summary>
        protected virtual void OnClickDone()
        {
            ClickDone?.Invoke(this, EventArgs.Empty);
        }

        public void CallForViewModel()
        {
            OnClickDone();
        }

        //CallforLoadData
        public static event LoadDoneEvent LoadClickDone;

        /// <summary>
        /// Raises LoadClickDone. It is protected virtual, so a derived class can call it or
        /// override it.
        /// </summary>
        protected virtual void LoadDone()
        {
            LoadClickDone?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Deletes the prescription held in ApiConstants.MyMedicineId, which DeleteClickCommand
        /// sets. The POST is waited on synchronously. Only a true IsSuccessful removes the local
        /// rows, reloads the lists and rewires the messenger. It returns true only on that path;
        /// offline or a failed reply toasts a message and returns false.
        /// </summary>
        public bool DeleteClick()
        {
            bool zresult = false;
            JObject requestObj = new JObject();
            requestObj.Add("MyMedicineID", ApiConstants.MyMedicineId);
            ForgotPin objectforgotpin = new ForgotPin();
            var url = ApiConstants.DeletePrescription;
            if (Utils.CheckInternet().Result)
            {
                JToken status = null;
                try
                {
                    // Result blocks the calling thread until the POST finishes.
                    var res = CommonMethods.SaveNewThread_Post_ForwardDetails(requestObj, url).Result;
                    JObject resultObj = JObject.Parse(res);
                    status = resultObj.GetValue("IsSuccessful");
                }
                catch (Exception ex)
                {
                    // A reply that is not JSON, or a failed request, counts as a failed delete.
                    ex.Message.ToString();
                }
                // Json.NET renders a boolean true as "True", so this matches only a real boolean
                // true, not the string "true"; a missing IsSuccessful leaves status null.
                if (status?.ToString() == "True")
                {
                    var ss = "Delete from mymedicineprescription where PrescriptionID = ?";
                    // The prescription row is matched by PrescriptionID and the schedule rows by
                    // MyMedicineId, both with the same id value.
                    ApiConstants._gbconnection.Execute(ss, ApiConstants.MyMedicineId);
                    var qq = "Delete from Schedulemedicinedata where MyMedicineId = ?";
                    ApiConstants._gbconnection.Execute(qq, ApiConstants.MyMedicineId);
                    GetMedicinesListFromDB();
                    // Rewires the row message subscriptions after the lists have been rebuilt.
                    messengerMethods();
                    zresult = true;
                    ToastMessage("Prescription Deleted Successfully...");

                }
                else
                {
                    zresult = false;
                    ToastMessage("Prescription Deleting Failed, Please Try Again...");
                }
            }
            else
            {
                zresult = false;
                ToastMessage("Please Check Internet...");
            }

            return zresult;
        }
        #endregion
        /// <summary>
        /// Used when orders are waiting for feedback. It fetches the server history of the first
        /// local order since refresh record 190 and, when the server sends orders, replaces that
        /// request's local rows. It then opens the multi-order or single-order feedback screen
        /// depending on how many orders are stored locally. It returns the insert outcome. It
        /// returns false with no network call when no local order exists; offline it returns false
        /// without navigating.
        /// </summary>
        public async Task<bool> GetDetails()
        {
            bool zEvalueResult = false;
            _OrdersListinDelivered = await iPharmacyDBServices.getMyOrderidFromDB();
            if (_OrdersListinDelivered.Count > 0)
            {
                try
                {

                    // Set before any network call, so it stays set even if the fetch later fails.
                    ApiConstants.IsNaviForFeedback = "MyPrescripList";

                    var _myrequestshistorydetails = new MedicineDeliveryModel();
                    string url = ApiConstants.GetMedicineOrderHistoryDetails;
                    JObject requestObj = new JObject();
                    requestObj.Add("MedicineRequestID", _OrdersListinDelivered[0].MedicineRequestID);
                    requestObj.Add("LanguageType", "English");
                    requestObj.Add("RefreshDateTime", _lastrefreshDBServices.SelectWithApiID(190)[0].lastupdateddate);
                    if (Utils.CheckInternet().Result)
                    {
                        MedicineOrderHistoryApi = await _iMedicineDeliveryApiServices.GetMedicineOrderHistoryListModel(requestObj, url);
                        try
                        {
                            if (MedicineOrderHistoryApi != null && MedicineOrderHistoryApi.ObjPharmacyOrdersList != null && MedicineOrderHistoryApi.ObjPharmacyOrdersList.Count > 0)
                            {
                                // Takes the request id from the server's first order, not from the
                                // local row.
                                ApiConstants.MedRequestID = MedicineOrderHistoryApi.ObjPharmacyOrdersList[0].MedicineRequestID;
                                ApiConstants.MedRequestID = MedicineOrderHistoryApi.ObjPharmacyOrdersList[0].MedicineRequestID;
                                ApiConstants.feedbackPrescriptionId = _OrdersListinDelivered[0].MedicinePrescriptionID;
                                try
                                {
                                    // Clears the old detail rows for this request before the
                                    // insert, so the insert does not add rows next to stale ones.
                                    var query14 = "Delete from medicineRequestDetails where MedicineRequestID = ?";
                                    ApiConstants._gbconnection.Execute(query14, MedicineOrderHistoryApi.ObjPharmacyOrdersList[0].MedicineRequestID);
                                }
                                catch (Exception ex)
                                {
                                    ex.Message.ToString();
                                }

                                try
                                {
                                    // Clears the order detail list for the same request id, for
                                    // the same reason.
                                    var query14 = "Delete from orderdetailslist where MedicineRequestID = ?";
                                    ApiConstants._gbconnection.Execute(query14, MedicineOrderHistoryApi.ObjPharmacyOrdersList[0].MedicineRequestID);
                                }
                                catch (Exception ex)
                                {
                                    ex.Message.ToString();
                                }

                                // The folder that receives order images, passed to the insert.
                                IFolder orderimages = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("ordersFolder");
                                zEvalueResult = await _MedicineDeliveryDBServices.InsertMedicineOrdersListAsync(MedicineOrderHistoryApi, orderimages);
                                ApiConstants.IsNavigationFrom = "FromPrescrList";
                                // Re-reads the local orders after the insert. More than one leads
                                // to OMedFeedbackViewModel with IsFromOrdMultiFeed true, exactly
                                // one leads to FeedbackViewModel, and none opens nothing.
                                _OrdersListinDelivered = PharmacyDBServices.GetMyOrderListFromDB();
                                if (_OrdersListinDelivered.Count > 1)
                                {
                                    ApiConstants.IsFromOrdMultiFeed = true;
                                    ShowViewModel<OrderMedicines.OMedFeedbackViewModel>();
                                }
                                else if (_OrdersListinDelivered.Count == 1)
                                {
                                    ApiConstants.IsFromOrdMultiFeed = false;
                                    ShowViewModel<FeedbackViewModel>();
                                }
                            }
                            else
                            {
                                // The earlier check already made sure there is at least one order,
                                // so this path runs whenever the server returned no orders.
                                if (_OrdersListinDelivered.Count > 0)
                                {
                                    // Falls back to the local ids. zEvalueResult stays false on
                                    // this path even when it navigates.
                                    ApiConstants.MedRequestID = _OrdersListinDelivered[0].MedicineRequestID;
                                    ApiConstants.feedbackPrescriptionId = _OrdersListinDelivered[0].MedicinePrescriptionID;

                                    ApiConstants.IsNavigationFrom = "FromPrescrList";
                                    _OrdersListinDelivered = PharmacyDBServices.GetMyOrderListFromDB();
                                    if (_OrdersListinDelivered.Count > 1)
                                    {
                                        ApiConstants.IsFromOrdMultiFeed = true;
                                        ShowViewModel<OrderMedicines.OMedFeedbackViewModel>();
                                    }
                                    else if (_OrdersListinDelivered.Count == 1)
                                    {
                                        ApiConstants.IsFromOrdMultiFeed = false;
                                        ShowViewModel<FeedbackViewModel>();
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            zEvalueResult = false;
                            ex.Message.ToString();
                        }
                    }
                }
                catch (Exception ex)
                {
                    zEvalueResult = false;
                    ex.Message.ToString();
                }

            }
            else
            {
                zEvalueResult = false;
            }

            return zEvalueResult;

        }
        //archieveclick

        public bool MoveToArchive()
        {

            // Archives the prescription held in ApiConstants.MyMedicineId on the server. Only a
            // true IsSuccessful goes on to mark the local row Archived with StatusID 4 and
            // yesterday as its end date, delete its schedule rows, reload and rewire. The user
            // sees "Cancelled" wording, which matches how GetMedicinesListFromDB labels StatusID
            // 4.
            bool zresult = false;
            JObject requestObj = new JObject();
            requestObj.Add("MyMedicineID", ApiConstants.MyMedicineId);
            ForgotPin objectforgotpin = new ForgotPin();
            var url = ApiConstants.UpdateActiveToArchivePrescriptionURL;
            if (Utils.CheckInternet().Result)
            {
                JToken status = null;
                try
                {
                    var res = CommonMethods.SaveNewThread_Post_ForwardDetails(requestObj, url).Result;
                    JObject resultObj = JObject.Parse(res);
                    status = resultObj.GetValue("IsSuccessful");
                }
                catch (Exception ex)
                {
                    // A reply that is not JSON, or a failed request, counts as a failed cancel.
                    ex.Message.ToString();
                }
                if (status?.ToString() == "True")
                {
                    try
                    {
                        string enddate = "";
                        // Takes the day before today, written as day-month-year with dashes. On
                        // the first of a month, AddDays rolls back to the last day of the previous
                        // month.
                        var date = DateTime.Today;
                        date = date.AddDays(-1);
                        enddate = date.ToString("dd-MM-yyyy");
                        var query3 = "Update mymedicineprescription set PrescriptionStatusName='Archived', StatusID= ?, PrescriptionEndDate = ? where PrescriptionID = ?";
                        // The status name is fixed in the SQL, and StatusID 4 is passed as a
                        // parameter.
                        ApiConstants._gbconnection.Execute(query3, 4, enddate, ApiConstants.MyMedicineId);
                    }
                    catch (Exception ex)
                    {
                        ex.Message.ToString();
                    }

                    // Runs in its own try block, so a failed status update does not stop the
                    // schedule rows from being removed.
                    try
                    {
                        var qq = "Delete from Schedulemedicinedata where MyMedicineId = ?";
                        ApiConstants._gbconnection.Execute(qq, ApiConstants.MyMedicineId);
                    }
                    catch (Exception ex)
                    {
                        ex.Message.ToString();
                    }

                    // Set true once the server has agreed, whatever happened in the two local
                    // steps above.
                    zresult = true;
                    GetMedicinesListFromDB();
                    messengerMethods();
                    ToastMessage("Prescription Cancelled Successfully...");

                }
                else
                {
                    zresult = false;
                    ToastMessage("Prescription Cancelling Failed, Please Try Again...");
                }
            }
            else
            {
                zresult = false;
                ToastMessage("Please Check Internet...");
            }

            return zresult;
        }
        #endregion
        #endregion



        #region messengersmethod

        /// <summary>
        /// Unsubscribes each token this instance holds and clears it, each in its own try block. It
        /// then subscribes the action bar handler every time, and subscribes each of the six other
        /// handlers only when the messenger reports no subscriber for that message type. All seven
        /// messenger fields hold the same injected instance.
        /// </summary>
        public void messengerMethods()
        {

            try
            {
                if (_tokenAction != null)
                {
                    _messengerAction.Unsubscribe<ActionBarViewMessenger>(_tokenAction);
                }
                _tokenAction = null;
            } catch(Exception ex )
            {
                var ss = ex.Message;
            }

            try
            {
                if (_tokenOrdernow != null)
                {
                    _messengerOrdernow.Unsubscribe<OrderNowClickMessenger>(_tokenOrdernow);
                }
                _tokenOrdernow = null;
            } catch(Exception ex)
            {
                var ss = ex.Message;
            }

            try
            {
                if (_tokenArchive != null)
                {
                    _messengerArchive.Unsubscribe<ArchiveClickMessenger>(_tokenArchive);
                }
                _tokenArchive = null;
            } catch(Exception ex)
            {
                var ss = ex.Message;
            }

            try
            {
                if (_tokendiscontinue != null)
                {
                    _messengerdiscontinue.Unsubscribe<DiscontinueClickMessenger>(_tokendiscontinue);
                }
                _tokendiscontinue = null;
            }catch(Exception ex)
            {
                var ss = ex.Message;
            }

            try
            {
                if (_tokenschedules != null)
                {
                    _messengerschedule.Unsubscribe<ScheduleClickMessenger>(_tokenschedules);
                }
                _tokenschedules = null;
            } catch(Exception ex)
            {
                var ss = ex.Message;
            }

            try
            {


                if (_tokendelete != null)
                {
                    _messengerdelete.Unsubscribe<DeleteClickMessenger>(_tokendelete);
                }
                _tokendelete = null;
            } catch(Exception ex)
            {
                var ss = ex.Message;
            }

            try
            {
                if (_tokenshare != null)
                {
                    _messengershare.Unsubscribe<ShareClickMessenger>(_tokenshare);
                }
                _tokenshare = null;
            } catch(Exception ex)
            {
                var ss = ex.Message;
            }

            // Always subscribed, because the token was dropped just above. Each
            // ActionBarViewMessenger toggles the row's action bar through ActionBarClickCommand.
            _tokenAction = _messengerAction.Subscribe<ActionBarViewMessenger>((message) =>
            {
                ActionBarClickCommand.Execute(message.MyMedicineprescription);
            });
            // The count is read here but not used.
            _messengerAction.CountSubscriptionsFor<ActionBarViewMessenger>();

            #region Orderclick
                // The count covers every subscriber on this messenger, not only this instance's.
                // If another live subscriber exists, this instance takes the else branch and keeps
                // no token.
                if (_messengerOrdernow.CountSubscriptionsFor<OrderNowClickMessenger>() < 1)
                {
                    _tokenOrdernow = _messengerOrdernow.Subscribe<OrderNowClickMessenger>((ordernowmessage) =>
                    {
                        OrderNowClickCommand.Execute(ordernowmessage.MyMedicineprescription);
                    });
                }
                else
                {
                    // Subscribes a new handler and at once unsubscribes it with the returned
                    // token. This leaves the subscriber count unchanged, and the token field is
                    // then set to null.
                    _messengerOrdernow.Unsubscribe<OrderNowClickMessenger>(_messengerOrdernow.Subscribe<OrderNowClickMessenger>((ordernowmessage) =>
                    {
                        OrderNowClickCommand.Execute(ordernowmessage.MyMedicineprescription);
                    }));
                    _tokenOrdernow = null;
                }
            #endregion

            #region scheduleclick
                // Same pattern as above. Schedule messages run NewScheduleClickCommand with the
                // message's MyScheduleClick row.
                if (_messengerschedule.CountSubscriptionsFor<ScheduleClickMessenger>() < 1)
                {
                    _tokenschedules = _messengerschedule.Subscribe<ScheduleClickMessenger>((schedulemessage) =>
                    {
                        NewScheduleClickCommand.Execute(schedulemessage.MyScheduleClick);
                    });
                }
                else
                {
                    _messengerschedule.Unsubscribe<ScheduleClickMessenger>(_messengerschedule.Subscribe<ScheduleClickMessenger>((schedulemessage) =>
                    {
                        NewScheduleClickCommand.Execute(schedulemessage.MyScheduleClick);
                    }));
                    _tokenschedules = null;
                }
            #endregion

            #region discontinueclick
                // Same pattern. Discontinue messages run DiscontinueClickCommand, which raises
                // FabClickDone.
                if (_messengerdiscontinue.CountSubscriptionsFor<DiscontinueClickMessenger>() < 1)
                {
                    _tokendiscontinue = _messengerdiscontinue.Subscribe<DiscontinueClickMessenger>((Discontinuemessage) =>
                    {
                        DiscontinueClickCommand.Execute(Discontinuemessage.Discontinue);
                    });
                }
                else
                {
                    _messengerdiscontinue.Unsubscribe<DiscontinueClickMessenger>(_messengerdiscontinue.Subscribe<DiscontinueClickMessenger>((message) =>
                    {
                        DiscontinueClickCommand.Execute(message.Discontinue);
                    }));
                    _tokendiscontinue = null;
                }
            #endregion

            #region deleteclick
                // Same pattern. Delete messages run DeleteClickCommand, which raises
                // DeleteClickDone.
                if (_messengerdelete.CountSubscriptionsFor<DeleteClickMessenger>() < 1)
                {
                    _tokendelete = _messengerdelete.Subscribe<DeleteClickMessenger>((Deletemessage) =>
                    {
                        DeleteClickCommand.Execute(Deletemessage.DeleteDetails);
                    });
                }
                else
                {
                    _messengerdelete.Unsubscribe<DeleteClickMessenger>(_messengerdelete.Subscribe<DeleteClickMessenger>((Deletemessage) =>
                    {
                        DeleteClickCommand.Execute(Deletemessage.DeleteDetails);
                    }));
                    _tokendelete = null;
                }
            #endregion

            #region Archiveclick
                // Same pattern. Archive messages run ArchiveClickCommand, which raises ClickDone.
                if (_messengerArchive.CountSubscriptionsFor<ArchiveClickMessenger>() < 1)
                {
                    _tokenArchive = _messengerArchive.Subscribe<ArchiveClickMessenger>((archivemessage) =>
                    {
                        ArchiveClickCommand.Execute(archivemessage.ArchiveDetails);
                    });
                }
                else
                {
                    _messengerArchive.Unsubscribe<ArchiveClickMessenger>(_messengerArchive.Subscribe<ArchiveClickMessenger>((message) =>
                    {
                        ArchiveClickCommand.Execute(message.ArchiveDetails);
                    }));
                    _tokenArchive = null;
                }
            #endregion

            #region shareclick
                // Same pattern. Share messages run ShareClickCommand, which opens a new thread
                // with this prescription.
                if (_messengershare.CountSubscriptionsFor<ShareClickMessenger>() < 1)
                {
                    _tokenshare = _messengershare.Subscribe<ShareClickMessenger>((message) =>
                    {
                        ShareClickCommand.Execute(message.MyShareClick);
                    });
                }
                else
                {
                    _messengershare.Unsubscribe<ShareClickMessenger>(_messengershare.Subscribe<ShareClickMessenger>((message) =>
                    {
                        ShareClickCommand.Execute(message.MyShareClick);
                    }));
                    _tokenshare = null;
                }
            #endregion


        }





        #endregion

        #region getdetails

        /// <summary>
        /// Async void, so callers carry on before the lists are replaced. It hides the fetch
        /// indicator, re-reads both tabs, marks the row whose action bar is open, sets the help and
        /// video flags, and fills blank ProblemDetails with HospitalName. For StatusID 4, it also
        /// relabels archived rows as "Cancelled".
        /// </summary>
        public async void GetMedicinesListFromDB()
        {
            // Writes the backing field and raises the change by hand, which has the same effect as
            // using the setter.
            _FetchDataVisible = false;
            RaisePropertyChanged(() => FetchDataVisible);
            _getMymedicineprescriptionActive = await _UserDoctorDbServices.getMymedicineprescriptionActiveListfromDBasync();
            MyMedPrescActiveList = _getMymedicineprescriptionActive;

            _getMymedicineprescriptionArchieve = await _UserDoctorDbServices.getMymedicineprescriptionArchieveListfromDBasync();
            MyMedPresListArchiveDb = _getMymedicineprescriptionArchieve;

            // The rows were re-read above. Rows in either tab whose PrescriptionID equals PresID
            // get ActionBar set to true.
            if (PresID > 0)
            {
                for (int i = 0; i < MyMedPrescActiveList.Count; i++)
                {
                    if(MyMedPrescActiveList[i].PrescriptionID == PresID)
                    {
                        MyMedPrescActiveList[i].ActionBar = true;
                    }
                }
                for (int i = 0; i < MyMedPresListArchiveDb.Count; i++)
                {
                    if (MyMedPresListArchiveDb[i].PrescriptionID == PresID)
                    {
                        MyMedPresListArchiveDb[i].ActionBar = true;
                    }
                }
            }


            // A non-empty list hides the video and help text. An empty list shows them, with text
            // from the help table.
            if(MyMedPrescActiveList.Count > 0)
            {
                VideoAct = false;
                HelpTextActive = "";
                helpAct = true;


                for(int i = 0; i < MyMedPrescActiveList.Count; i++)
                {
                    // Treats an empty string, the literal text "null" and a null value as missing.
                    // For example, a row with ProblemDetails "null" and HospitalName "Ward 3"
                    // shows "Ward 3".
                    if(MyMedPrescActiveList[i].ProblemDetails != "" && MyMedPrescActiveList[i].ProblemDetails != "null" && MyMedPrescActiveList[i].ProblemDetails != null)
                    {
                        MyMedPrescActiveList[i].ProblemDetails = MyMedPrescActiveList[i].ProblemDetails;
                    }
                    else
                    {
                        MyMedPrescActiveList[i].ProblemDetails = MyMedPrescActiveList[i].HospitalName;
                    }
                }
            }
            else
            {
                VideoAct = true;
                helpAct = false;
                // Reads row 0 of the help content for screen Helpid, so this throws if that screen
                // has no help row. Both tabs use the same text.
                HelpTextActive = _jalriVikdbservices.GethelpcontentbyScreen(Helpid)[0].Helpcontent.ToString();
            }
            if(MyMedPresListArchiveDb.Count > 0)
            {
                HelpTextArchive = "";
                helpArc = true;
                VideoArc = false;
                for (int i = 0;i< MyMedPresListArchiveDb.Count;i++)
                {
                    // StatusID 4 is the value MoveToArchive writes, and the row is shown as
                    // "Cancelled" here.
                    if (MyMedPresListArchiveDb[i].StatusID == 4)
                    {
                        MyMedPresListArchiveDb[i].PrescriptionStatusName = "Cancelled";
                    }
                    if (MyMedPresListArchiveDb[i].ProblemDetails != "" && MyMedPresListArchiveDb[i].ProblemDetails != null && MyMedPresListArchiveDb[i].ProblemDetails != "null")
                    {
                        MyMedPresListArchiveDb[i].ProblemDetails = MyMedPresListArchiveDb[i].ProblemDetails;
                    }
                    else
                    {
                        MyMedPresListArchiveDb[i].ProblemDetails = MyMedPresListArchiveDb[i].HospitalName;
                    }
                }
            }
            else
            {
                helpArc = false;
                VideoArc = true;
                HelpTextArchive = _jalriVikdbservices.GethelpcontentbyScreen(Helpid)[0].Helpcontent.ToString();
            }

        }

        #endregion

        /// <summary>
        /// Sends text through IErrorReporter, the same path ReportError uses.
        /// </summary>
        public void ToastMessage(string error)
        {
            Mvx.Resolve<IErrorReporter>().ReportError(error);
        }
        #region addprescription
        /// <summary>
        /// Clears the upload form fields before the connection check, so they are reset even when
        /// offline and no view opens.
        /// </summary>
        public void ScheduleMedicine()
        {
            ClearConstants();
            if (Utils.CheckInternet().Result)
            {
                ShowViewModel<AddUploadPrescriptionViewModel>();
            }
            else
            {
                ReportError("Please Connect to Internet");
            }
        }
        /// <summary>
        /// Resets the shared upload form state. The two lists are cleared in place, so any other
        /// holder of a reference to them also sees them empty.
        /// </summary>
        public void ClearConstants()
        {
            ApiConstants.UploadPrescriptionDoctorDateFormate = "";
            ApiConstants.UploadPrescriptionDoctorName = "";
            ApiConstants.UploadPrescriptionDoctorDate = "";
            ApiConstants.UploadPrescriptionHospitalName = "";
            ApiConstants.UploadPrescriptionRemarks = "";
            ApiConstants.UploadPrescriptionDoctorID = 0;
            ApiConstants.EditDoctorIdforPres = 0;
            ApiConstants.EditDoctorIdforPresAfterEdited = 0;
            ApiConstants.Global_UploadPrescriptionPhotoPathList.Clear();
            ApiConstants.ApiJArrUploadPrescriptionPhotoList.Clear();
            ApiConstants.DoctorCheckedFromUploadPrescriptionOtherDoctors = "";
        }
        #endregion

        /// <summary>
        /// Static and shared by all instances. GetMyPrescriptionsAsync sets it to "Yes" after
        /// storing a non-empty reply.
        /// </summary>
        public static string val = "";

        #region getdetails
        /// <summary>
        /// Fetches the medicines and schedules of the prescription held in
        /// ApiConstants.MyMedicineId, a delta since refresh record 160. The order flows do not await it,
        /// so navigation can happen before this finishes writing the local tables.
        /// </summary>
        public async Task GetMyPrescriptionslistbyMyPresId()
        {
            // Awaited here, unlike the blocking Result calls elsewhere in this class.
            if (await Utils.CheckInternet())
            {
                JObject requestObj = new JObject();
                requestObj.Add("MyMedicineId", ApiConstants.MyMedicineId);
                requestObj.Add("LanguageType", "English");
                // A missing row for refresh record 160 throws here, before the fetch starts.
                requestObj.Add("RefreshDateTime", _lastrefreshDBServices.SelectWithApiID(160)[0].lastupdateddate);
                string url = ApiConstants.GetMyRxAndSosInfoById;
                RxandSosPrescforMed ObjRxandSosPrescforMed = new RxandSosPrescforMed();
                ObjRxandSosPrescforMed = await _DoctorInfoAPIservices.GetUsermymedicinewithprescriptionFromAPIAsync(requestObj, url);

                // Count is read on all three lists, so a null list throws here. A caller that does
                // not await the method never sees that exception.
                if (ObjRxandSosPrescforMed.ObjMyRxRegularRxSosList.Count > 0 || ObjRxandSosPrescforMed.objRxRegularSosUpdateList.Count > 0 || ObjRxandSosPrescforMed.objRxRegularSosDeleteList.Count > 0)
                {
                    var value1 = new lastrefreshapi();
                    value1.apiname = _lastrefreshDBServices.SelectWithApiID(160)[0].apiname;
                    value1.id = _lastrefreshDBServices.SelectWithApiID(160)[0].id;
                    
                    // The folder that receives medicine images, passed to the insert.
                    IFolder a3 = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("MyMedicFolder");
                    bool inserted = await UserDoctorDBServices.InsertMyMedicineDBAync(ObjRxandSosPrescforMed, a3);
                    // As in the prescription sync, the refresh time is only moved on when new rows
                    // arrived and were stored, not for an update-only or delete-only response.
                    if(inserted && ObjRxandSosPrescforMed.ObjMyRxRegularRxSosList.Count > 0)
                    {
                        value1.lastupdateddate = ObjRxandSosPrescforMed.ObjMyRxRegularRxSosList[0].RefreshDateTime;
                        _lastrefreshDBServices.UpdateLastRefresh(value1);
                    }

                    try
                    {
                        // Count is read before the null check, so a null update list throws and is
                        // caught by this block.
                        if (ObjRxandSosPrescforMed.objRxRegularSosUpdateList.Count > 0 && ObjRxandSosPrescforMed.objRxRegularSosUpdateList != null)
                        {
                            UpdateRegSosList(ObjRxandSosPrescforMed.objRxRegularSosUpdateList);
                        }
                    }
                    catch (Exception ex)
                    {
                        ex.Message.ToString();
                    }

                    try
                    {
                        // The delete step runs after the update step and has its own try block.
                        if (ObjRxandSosPrescforMed.objRxRegularSosDeleteList.Count > 0 && ObjRxandSosPrescforMed.objRxRegularSosDeleteList != null)
                        {
                            DeleteRegSosList(ObjRxandSosPrescforMed.objRxRegularSosDeleteList);
                        }
                    }
                    catch (Exception ex)
                    {
                        ex.Message.ToString();
                    }

                }
            }
        }



        /// <summary>
        /// Entries with a positive MyRxRegularId delete their schedule and timing rows. Otherwise,
        /// entries with a positive MyRxSosId delete only their schedule row. Entries with neither
        /// are skipped. The result is set to true after the loop, so per-item failures do not
        /// change it and an empty list returns true. For example, entries {regular 5} and {regular
        /// 0, sos 0} delete the rows for 5, skip the second entry, and return true.
        /// </summary>
        public bool DeleteRegSosList(IList<ObjRxRegularSosDeleteList> regsosdeletelist)
        {
            bool result = false;
            try
            {
                for (int i = 0; i < regsosdeletelist.Count; i++)
                {
                    if (regsosdeletelist[i].MyRxRegularId > 0)
                    {
                        try
                        {
                            var query13 = "Delete from  addmedicineschedule where MyRxRegularId = ?";
                            ApiConstants._gbconnection.Execute(query13, regsosdeletelist[i].MyRxRegularId);
                            var query14 = "Delete from  addmedicinescheduleRxTimings where MyRxRegularId = ?";
                            ApiConstants._gbconnection.Execute(query14, regsosdeletelist[i].MyRxRegularId);
                        }
                        catch (Exception ex)
                        {
                            ex.Message.ToString();
                            result = false;
                        }
                    }
                    else if (regsosdeletelist[i].MyRxSosId > 0)
                    {
                        try
                        {
                            var query13 = "Delete from  addmedicineschedule where MyRxSosId = ?";
                            ApiConstants._gbconnection.Execute(query13, regsosdeletelist[i].MyRxSosId);
                        }
                        catch (Exception ex)
                        {
                            ex.Message.ToString();
                            result = false;
                        }

                    }
                }
                result = true;
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Regular entries update status, reason id, reason name and status name. SOS entries
        /// update only StatusID. As in DeleteRegSosList, the regular id wins when both ids are set,
        /// and the result is true whenever the loop finishes.
        /// </summary>
        public bool UpdateRegSosList(IList<ObjRxRegularSosUpdateList> regsosupdatelist)
        {
            bool result = false;
            try
            {
                for (int i = 0; i < regsosupdatelist.Count; i++)
                {
                    if (regsosupdatelist[i].MyRxRegularId > 0)
                    {
                        try
                        {
                            var query13 = "Update addmedicineschedule set StatusID = ?, ReasonID = ?, ReasonName = ? , MedicineStatusname = ? where MyRxRegularId= ?";
                            ApiConstants._gbconnection.Execute(query13, regsosupdatelist[i].StatusID, regsosupdatelist[i].ReasonID, regsosupdatelist[i].ReasonName, regsosupdatelist[i].MedicineStatusname, regsosupdatelist[i].MyRxRegularId);
                        }
                        catch (Exception ex)
                        {
                            ex.Message.ToString();
                            result = false;
                        }

                    }
                    else if (regsosupdatelist[i].MyRxSosId > 0)
                    {
                        try
                        {
                            var query13 = "Update addmedicineschedule set StatusID = ? where MyRxSosId= ?";
                            ApiConstants._gbconnection.Execute(query13, regsosupdatelist[i].StatusID, regsosupdatelist[i].MyRxSosId);
                        }
                        catch (Exception ex)
                        {
                            ex.Message.ToString();
                            result = false;
                        }

                    }
                }
                result = true;
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
                result = false;
            }

            return result;
        }
        #endregion

        readonly IMedicineDeliveryDBServices _MedicineDeliveryDBServices;

        List<localpharmmedreqhistory> _RequestList = new List<localpharmmedreqhistory>();

        /// <summary>
        /// Shared by GetDetails and OrderNowClickCommand. Each of them replaces it with the orders
        /// that still need feedback.
        /// </summary>
        List<localpharmmedreqhistory> _OrdersListinDelivered = new List<localpharmmedreqhistory>();

        readonly IMedicineDeliveryApiServices _iMedicineDeliveryApiServices;
        /// <summary>
        /// Holds the last order history reply, filled by GetDetails.
        /// </summary>
        public MedicineOrderHistoryListModel MedicineOrderHistoryApi = new MedicineOrderHistoryListModel();


        #region pharmacyapi
        public IPharmacyDBServices iPharmacyDBServices;
        public IPharmacyApiService iPharmacyApiService;
        /// <summary>
        /// The constructor fills all seven messenger fields with the same injected messenger.
        /// </summary>
        readonly IMvxMessenger _messengerAction;
        readonly IMvxMessenger _messengerOrdernow;
        readonly IMvxMessenger _messengerArchive;
        readonly IMvxMessenger _messengershare;
        readonly IMvxMessenger _messengerdiscontinue;
        readonly IMvxMessenger _messengerdelete;
        readonly IMvxMessenger _messengerschedule;
        #endregion

        AllMastersModel GetAllMasters = new AllMastersModel();

        readonly IJalriVikApiServices _jalriVikapiservices;

        /// <summary>
        /// Stores the services, loads the login rows first because every request builder reads
        /// logindetails[0], fills the messenger fields, and then starts the background fetches when
        /// online.
        /// </summary>
        public MyPrescriptionsViewModel(IMedicineDeliveryDBServices medicineDeliveryDBServices, IDoctorInfoApiServices DoctorInfoAPIservices, IPharmacyApiService _IPharmacyApiService, IMedicineDeliveryApiServices iMedicineDeliveryApiServices, IPharmacyDBServices _iPharmacyDBServices, IUserInfoDBServices userinfodbservices, IJalriVikApiServices jalriVikapiservices, IJalriVikDBServices jalriVikdbservices, ILastRefreshDBServices lastrefreshDBServices, IUserDoctorDBServices iuserDoctorDbServices, IMvxMessenger messenger)
        {
            _DoctorInfoAPIservices = DoctorInfoAPIservices;
            _jalriVikapiservices = jalriVikapiservices;
            _lastrefreshDBServices = lastrefreshDBServices;
            iPharmacyApiService = _IPharmacyApiService;
            iPharmacyDBServices = _iPharmacyDBServices;
            _MedicineDeliveryDBServices = medicineDeliveryDBServices;
            _iMedicineDeliveryApiServices = iMedicineDeliveryApiServices;
            _UserDoctorDbServices = iuserDoctorDbServices;
            _jalriVikdbservices = jalriVikdbservices;
            _userinfodbservices = userinfodbservices;

            GetLoginDetails();
            #region pharmacyapimessenger
            // Readonly fields are still null when the constructor body runs, so each of these
            // checks always assigns.
            if (_messengerAction == null)
            {
                _messengerAction = messenger;
            }
            if (_messengerOrdernow == null)
            {
                _messengerOrdernow = messenger;
            }
            if (_messengerArchive == null)
            {
                _messengerArchive = messenger;
            }
            if (_messengershare == null)
            {
                _messengershare = messenger;
            }
            if (_messengerdiscontinue == null)
            {
                _messengerdiscontinue = messenger;
            }
            if (_messengerdelete == null)
            {
                _messengerdelete = messenger;
            }
            if (_messengerschedule == null)
            {
                _messengerschedule = messenger;
            }
            #endregion
            // ScheduleMasters checks the connection again and then starts both fetches without
            // waiting for them.
            if (Utils.CheckInternet().Result)
            {
                ScheduleMasters();
            }
        }

        #region getpharrequestdetails
        /// <summary>
        /// Reads three local request history lists into local variables and appends " Pharmacy" to
        /// each row's NoofPharmacies, so "2" becomes "2 Pharmacy". The lists are locals, so only
        /// those row objects are changed.
        /// </summary>
        public async void GetRequestHistoryListDb()
        {
            List<localpharmmedreqhistory> _MyRequestsList = new List<localpharmmedreqhistory>();
            List<localpharmmedreqhistory> _MyOrdersList = new List<localpharmmedreqhistory>();
            List<localpharmmedreqhistory> _MyArchiveList = new List<localpharmmedreqhistory>();

            // A static call, while the other two reads go through the injected
            // iPharmacyDBServices.
            _MyRequestsList = PharmacyDBServices.GetMyPharMedrequsetFromDB();
            _MyOrdersList = await iPharmacyDBServices.getMypharmmedOrdershistoryFromDB();

            _MyArchiveList = await iPharmacyDBServices.getMypharmmedArchievehistoryFromDB();

            for (int i=0; i< _MyRequestsList.Count; i++)
            {
                _MyRequestsList[i].NoofPharmacies = _MyRequestsList[i].NoofPharmacies + " Pharmacy";
            }
            for (int i = 0; i < _MyOrdersList.Count; i++)
            {
                _MyOrdersList[i].NoofPharmacies = _MyOrdersList[i].NoofPharmacies + " Pharmacy";
            }
            for (int i = 0; i < _MyArchiveList.Count; i++)
            {
                _MyArchiveList[i].NoofPharmacies = _MyArchiveList[i].NoofPharmacies + " Pharmacy";
            }
        }
        #endregion


        //gettingPharmrequestdetails
        public async Task<bool> GetRequestHistoryStatic()
        {
            // Fetches request history since refresh record 172; this request uses the key
            // "RefreshDatetime". Only a non-empty reply is stored, followed by the local reformat
            // and a move of record 172 to the first item's time, and in that case it returns true.
            // Offline, it toasts a message and returns false.
            bool zresult = false;
            try
            {
                var _myrequestshistory = new List<localpharmmedreqhistory>();
                JObject requestObj = new JObject();
                requestObj.Add("UserID", logindetails[0].userid);
                requestObj.Add("LanguageType", "English");
                requestObj.Add("RefreshDatetime", _lastrefreshDBServices.SelectWithApiID(172)[0].lastupdateddate);
                string url = ApiConstants.GetMedicineRequestHistory;
                if (Utils.CheckInternet().Result)
                {
                    var _pharmacyMedicineReqHis = await iPharmacyApiService.GetMyReqHisPharmListFromApi(requestObj, url);
                    // The response is null-checked first. The list's Count is read before the list
                    // itself is null-checked, so a null list throws and the outer catch returns
                    // false.
                    if (_pharmacyMedicineReqHis != null && _pharmacyMedicineReqHis.ObjMedicineRequestList.Count > 0 && _pharmacyMedicineReqHis.ObjMedicineRequestList != null)
                    {
                        await iPharmacyDBServices.InsertMyPharmReqHisListFromDB(_pharmacyMedicineReqHis);
                        // Async void and not awaited, so the reformat runs alongside the refresh
                        // time update.
                        GetRequestHistoryListDb();
                        var value = new lastrefreshapi();
                        value.apiname = _lastrefreshDBServices.SelectWithApiID(172)[0].apiname;
                        value.id = _lastrefreshDBServices.SelectWithApiID(172)[0].id;
                        value.lastupdateddate = _pharmacyMedicineReqHis.ObjMedicineRequestList[0].RefreshDateTime;
                        _lastrefreshDBServices.UpdateLastRefresh(value);
                        zresult = true;
                    }
                    else
                    {
                        zresult = false;
                    }
                }
                else
                {
                    zresult = false;
                    ToastMessage("Please Check Internet...");
                }
            }
            catch (Exception ex)
            {
                zresult = false;
                ex.Message.ToString();
            }

            return zresult;

        }

        public void GetLoginDetails()
        {
            // Replaces logindetails with the stored login rows. Request builders read element 0,
            // so they need at least one row.
            logindetails = _userinfodbservices.GetUserLoginDetailsfromDB();
        }


        //discontinue
        #region discontinueclick
        private MvxCommand<mymedicineprescription> _DiscontinueClickCommand;
        /// <summary>
        /// Stores "Discontinue" and the row's id in ApiConstants and then raises FabClickDone for
        /// the view. The row is used without a null check.
        /// </summary>
        public System.Windows.Input.ICommand DiscontinueClickCommand
        {
            get
            {
                _DiscontinueClickCommand = _DiscontinueClickCommand ?? new MvxCommand<mymedicineprescription>((itemvalue) =>
                {

                    ApiConstants.FromAlert = "Discontinue";

                    ApiConstants.MyMedicineId = itemvalue.MyMedicineId;

                    CallForView();
                });
                return _DiscontinueClickCommand;
            }
        }

        #endregion

        #region deleteClick
        private MvxCommand<mymedicineprescription> _DeleteClickCommand;
        /// <summary>
        /// Stores "Delete" and the row id and then raises DeleteClickDone. DeleteClick later reads
        /// the same id.
        /// </summary>
        public System.Windows.Input.ICommand DeleteClickCommand
        {
            get
            {
                _DeleteClickCommand = _DeleteClickCommand ?? new MvxCommand<mymedicineprescription>((itemvalue) =>
                {
                    ApiConstants.FromAlert = "Delete";

                    ApiConstants.MyMedicineId = itemvalue.MyMedicineId;
                    DeleteCallView();

                });
                return _DeleteClickCommand;
            }
        }

        #endregion

        public void DeleteCallView()
        {
            OnDeleteClickDone();
        }

        private MvxCommand<mymedicineprescription> _ArchiveClickCommand;
        /// <summary>
        /// Stores "Archive" and the row id and then raises ClickDone. MoveToArchive later reads the
        /// same id.
        /// </summary>
        public System.Windows.Input.ICommand ArchiveClickCommand
        {
            get
            {
                _ArchiveClickCommand = _ArchiveClickCommand ?? new MvxCommand<mymedicineprescription>((itemvalue) =>
                {
                    ApiConstants.FromAlert = "Archive";


                    ApiConstants.MyMedicineId = itemvalue.MyMedicineId;

                    CallForViewModel();

                });
                return _ArchiveClickCommand;
            }
        }
        // fwding
        private MvxCommand<mymedicineprescription> _ShareClickCommand;
        /// <summary>
        /// Resets the forward and new-thread state shared through ApiConstants. It then sets only
        /// this prescription's MyMedicineId as the item to forward, marks the forward as coming
        /// from the prescription list, and opens RNNewThreadViewModel.
        /// </summary>
        public System.Windows.Input.ICommand ShareClickCommand
        {
            get
            {
                _ShareClickCommand = _ShareClickCommand ?? new MvxCommand<mymedicineprescription>((itemvalue) =>
                {
                    ApiConstants.Global_SelectedFwdUPrescriptionList.Clear();
                    ApiConstants.Global_SelectedFwdUPrescriptionList.Add(itemvalue.MyMedicineId);
                    ApiConstants.Nav_FwdMyPrescriptionProfileList = "No";
                    ApiConstants.RNTitle = "";
                    ApiConstants.RN_NewThread_Title = "";
                    ApiConstants.RN_NewThread_Message = "";
                    ApiConstants.Global_SelectedFwdMyReportsList.Clear();
                    ApiConstants.Nav_FwdMyReportsProfileList = "No";
                    ApiConstants.RN_ThreadID = 0;
                    ApiConstants.RNDoctorID = 0;
                    ApiConstants.ThreadID = 0;
                    ApiConstants.RNRoleID = 0;
                    ApiConstants.RNTitle = "";
                    ApiConstants.Global_VideoPathList.Clear();
                    ApiConstants.Global_PhotoPathList.Clear();
                    ApiConstants.Nav_FWdMyPrescriptionList = "Yes";
                    ShowViewModel<RNNewThreadViewModel>();
                });
                return _ShareClickCommand;
            }
        }
        #region scheduleClick
        private MvxCommand<mymedicineprescription> _NewScheduleClickCommand;
        /// <summary>
        /// Ignores a null row. Otherwise, it stores the row's id, marks only the matching active
        /// row as RadChecked, and opens NewScheduleViewModel with the prescription list as its
        /// source.
        /// </summary>
        public System.Windows.Input.ICommand NewScheduleClickCommand
        {
            get
            {
                _NewScheduleClickCommand = _NewScheduleClickCommand ?? new MvxCommand<mymedicineprescription>((itemvalue) =>
                {
                    if (itemvalue != null)
                    {
                        ApiConstants.MyMedicineId = itemvalue.MyMedicineId;
                        if (_getMymedicineprescriptionActive != null && _getMymedicineprescriptionActive.Count > 0)
                        {
                            foreach (var nitem in _getMymedicineprescriptionActive)
                            {
                                // Compares PrescriptionID with MyMedicineId, the same pairing the
                                // SQL statements in this class use.
                                if (nitem.PrescriptionID == itemvalue.MyMedicineId)
                                {
                                    nitem.RadChecked = true;
                                }
                                else
                                {
                                    nitem.RadChecked = false;
                                }
                            }
                        }

                        ApiConstants.IsNavigationFrom = "FromPrescrList";
                        ShowViewModel<NewScheduleViewModel>();
                    }
                });
                return _NewScheduleClickCommand;
            }
        }

        /// <summary>
        /// Opens the schedule screen of the tapped prescription once its medicines are stored, as that screen reads them
        /// when it is built; the screen posts the prescription's hospital and remarks back with the doctor and date chosen.
        /// </summary>
        private MvxCommand<mymedicineprescription> _ScheduleMedicinesClickCommand;
        public System.Windows.Input.ICommand ScheduleMedicinesClickCommand
        {
            get
            {
                _ScheduleMedicinesClickCommand = _ScheduleMedicinesClickCommand ?? new MvxCommand<mymedicineprescription>(async (itemvalue) =>
                {
                    ApiConstants.MyMedicineId = itemvalue.MyMedicineId;
                    // The schedule screen receives the same id in string form as well.
                    ApiConstants.PrescriptionidforSchMed = itemvalue.MyMedicineId.ToString();
                    ApiConstants.HospitalName = itemvalue.HospitalName;
                    ApiConstants.Remarks = itemvalue.ProblemDetails;
                    // The prescription's own doctor (0 for none), so none is left over from an earlier choice.
                    ApiConstants.SchMedDoctorId = itemvalue.DoctorID;
                    // Awaited here, so the medicine rows are written before navigation. If the
                    // fetch throws, the command stops before the screen opens.
                    await GetMyPrescriptionslistbyMyPresId();
                    ShowViewModel<ScheduleMedicineViewModel>();
                });
                return _ScheduleMedicinesClickCommand;
            }
        }

        #endregion

        #region medrequestnow
        private MvxCommand<mymedicineprescription> _orderNowClickCommand;
        /// <summary>
        /// Ignores a null row. If orders still need feedback, it raises FeedbackClickDone and
        /// orders nothing. Otherwise, it prepares a new order: it copies the first stored Google
        /// place id, empties both pharmacy tables, starts the medicine fetch, resets Temp_OTC,
        /// marks the row as selected, and opens SelectMedicinesViewModel.
        /// </summary>
        public System.Windows.Input.ICommand OrderNowClickCommand
        {
            get
            {
                _orderNowClickCommand = _orderNowClickCommand ?? new MvxCommand<mymedicineprescription>(async (itemvalue) =>

                {
                    if (itemvalue != null)
                    {
                        ApiConstants.MyMedicineId = itemvalue.MyMedicineId;
                        SelectedPresListDb = itemvalue;
                        // The feedback check runs before any order state is touched, so a pending
                        // feedback leaves the pharmacy tables as they were.
                        _OrdersListinDelivered = await iPharmacyDBServices.getMyOrderidFromDB();
                        if (_OrdersListinDelivered.Count > 0)
                        {
                            CallForFeedBack();
                        }
                        else
                        {
                            var _usergeodetailsfromdb = new List<mypharmacylocation>();
                            _usergeodetailsfromdb = JalriVikDBServices.getUsergeolistfromDB();
                            if (_usergeodetailsfromdb.Count > 0)
                            {
                                // Without a stored geo row, Google_PlaceIDforPharmacy keeps
                                // whatever value it had before.
                                ApiConstants.Google_PlaceIDforPharmacy = _usergeodetailsfromdb[0].GooglePlaceID;
                            }
                            // Removes every row in both tables, not only the rows for this
                            // prescription.
                            var query = "Delete from pharmacydetails";
                            ApiConstants._gbconnection.Execute(query);
                            var query1 = "Delete from pharmacyofferdetails";
                            ApiConstants._gbconnection.Execute(query1);
                            ApiConstants.MyMedicineId = itemvalue.MyMedicineId;
                            // Started without waiting, so SelectMedicinesViewModel can open before
                            // the medicine rows are written.
                            GetMyPrescriptionslistbyMyPresId();
                            ApiConstants.Temp_OTC = new List<medicineotctable>();

                            if (_getMymedicineprescriptionActive != null && _getMymedicineprescriptionActive.Count > 0)
                            {
                                foreach (var nitem in _getMymedicineprescriptionActive)
                                {
                                    if (nitem.PrescriptionID == itemvalue.MyMedicineId)
                                    {
                                        nitem.RadChecked = true;
                                    }
                                    else
                                    {
                                        nitem.RadChecked = false;
                                    }
                                }
                            }

                            ApiConstants.IsNavigationFrom = "FromPrescrList";
                            ShowViewModel<SelectMedicinesViewModel>();

                        }
                    }

                });
                return _orderNowClickCommand;
            }
        }
        /// <summary>
        /// Runs the same order set-up as the order command's else branch, but for the id already
        /// held in ApiConstants.MyMedicineId and without the pending feedback check.
        /// </summary>
        public void GotoAddOrder()
        {
            System.Collections.Generic.List<mypharmacylocation> _usergeodetailsfromdb = new System.Collections.Generic.List<mypharmacylocation>();
            _usergeodetailsfromdb = JalriVikDBServices.getUsergeolistfromDB();
            if (_usergeodetailsfromdb.Count > 0)
            {
                ApiConstants.Google_PlaceIDforPharmacy = _usergeodetailsfromdb[0].GooglePlaceID;
            }
            var query = "Delete from pharmacydetails";
            ApiConstants._gbconnection.Execute(query);
            var query1 = "Delete from pharmacyofferdetails";
            ApiConstants._gbconnection.Execute(query1);

            // Not awaited, so navigation can happen before the medicines are stored.
            GetMyPrescriptionslistbyMyPresId();
            ApiConstants.Temp_OTC = new List<medicineotctable>();
            if (_getMymedicineprescriptionActive != null && _getMymedicineprescriptionActive.Count > 0)
            {
                foreach (var nitem in _getMymedicineprescriptionActive)
                {
                    if (nitem.PrescriptionID == ApiConstants.MyMedicineId)
                    {
                        nitem.RadChecked = true;
                    }
                    else
                    {
                        nitem.RadChecked = false;
                    }
                }
            }
            ApiConstants.IsNavigationFrom = "FromPrescrList";
            ShowViewModel<SelectMedicinesViewModel>();
        }
        /// <summary>
        /// Raised when orders still need feedback, so the view can ask for it before a new order
        /// starts.
        /// </summary>
        public static event FeedbackClickDoneEvent FeedbackClickDone;
        protected virtual void FeedBackClickDone()
        {
            FeedbackClickDone?.Invoke(this, EventArgs.Empty);
        }


        public void CallForFeedBack()
        {
            FeedBackClickDone();
        }
        #endregion


        #region ActionBar
        private MvxCommand<mymedicineprescription> _ActionBarClickCommand;
        /// <summary>
        /// Toggles a row's action bar through PresID and then reloads. Because PresID holds one id,
        /// only rows with that id get marked. For example, tapping row 12 sets PresID to 12 and
        /// marks it. Tapping row 12 again sets PresID to 0. Tapping row 9 while 12 is open sets
        /// PresID to 9, and row 12 is not marked again.
        /// </summary>
        public System.Windows.Input.ICommand ActionBarClickCommand
        {
            get
            {
                _ActionBarClickCommand = _ActionBarClickCommand ?? new MvxCommand<mymedicineprescription>((itemvalue) =>
                {

                    // The row's current ActionBar flag decides which way the toggle goes. The row
                    // is used without a null check.
                    if (itemvalue.ActionBar == false)
                    {

                        PresID = itemvalue.PrescriptionID;
                        GetMedicinesListFromDB();
                    }
                    else
                    {
                        PresID = 0;
                        GetMedicinesListFromDB();
                    }

                });
                return _ActionBarClickCommand;
            }
        }
        #endregion
    }


}
