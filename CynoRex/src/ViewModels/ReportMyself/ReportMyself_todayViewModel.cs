/*
 * Backs the list of today's threads: it reads the locally stored threads into a bindable list and,
 * when the device is online, asks a web API for changes since the last recorded refresh time. It
 * then applies new, updated and deleted threads to the local SQL tables and reloads the list. The
 * refresh timestamp lives in the last-refresh table under the GetTodayThreadListAPI key.
 * GetTodayDataFromWebAPI reads that timestamp to build the request, and GetTodayDataFromDB writes
 * it back only after new threads are stored. Navigation passes the chosen thread through static
 * ApiConstants fields, and both back paths reset those fields and the shared media lists before
 * showing MainViewModel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

using System.Threading.Tasks;
using System.Windows.Input;
using System.ComponentModel;

using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;

using CynoRex.PCLUtils;
using CynoRex.Models.WebApiModelAsync;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.Tables;

using CynoRex.Services.WebApi.WebApiInterfaces;
using CynoRex.ViewModels.Base;
using Plugin.Connectivity;
using PCLStorage;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace CynoRex.ViewModels.ReportMyself
{
    public class ReportMyself_todayViewModel : MvxViewModel, INotifyPropertyChanged
    {
        #region DBServices/APIServices Fields
        private readonly ILastRefreshDBServices _lastrefreshDBServices;
        private readonly ITodayThreadApiServices _getMyTodayThreadListApiServices;
        private readonly ITodayThreadDBServices _getMyTodayThreadListDBServices;
        /// <summary>
        /// Supplies the help content shown in place of the list when there are no threads.
        /// </summary>
        private readonly IJalriVikDBServices _jalriVikdbservices;
        private readonly IJalriVikApiServices _jalriVikapiservices;
        #endregion

        /// <summary>
        /// Screen id used for the help-content lookup; it is set on every reload.
        /// </summary>
        private int helpidtoday;
        private int NID;
        private bool _TodayHelpTextView;
        /// <summary>
        /// Backing fields for TodayMutliVMProperty and TodayListVMProperty. Writing them directly
        /// skips the change notification that the properties raise.
        /// </summary>
        public bool _VMProperty;
        public bool _TodaylistProperty;
        private string _TodayHelpText;

        /// <summary>
        /// Stores the injected services, then loads the stored login rows into LoginDetailsFromDB.
        /// The field initializers have already run by this point.
        /// </summary>
        public ReportMyself_todayViewModel(IJalriVikDBServices jalriVikdbservices, IJalriVikApiServices jalriVikapiservices, ILastRefreshDBServices lastrefreshDBServices, ITodayThreadApiServices getmyTodaythreadlistApiservices, ITodayThreadDBServices getMyTodayThreadListDBServices)
        {
            try
            {
                _getMyTodayThreadListApiServices = getmyTodaythreadlistApiservices;
                _getMyTodayThreadListDBServices = getMyTodayThreadListDBServices;

                _lastrefreshDBServices = lastrefreshDBServices;
                _jalriVikapiservices = jalriVikapiservices;
                _jalriVikdbservices = jalriVikdbservices;
                GetLoginDetails();
            }
            catch (System.Exception ex)
            {
                ex.ToString();
            }
        }

        /// <summary>
        /// True when the list has rows and false when it is empty, as set by
        /// TodayThreadListListRaiseProperty.
        /// </summary>
        public bool TodayHelpTextView
        {
            get { return _TodayHelpTextView; }

            set
            {
                _TodayHelpTextView = value;
                RaisePropertyChanged(() => TodayHelpTextView);
            }
        }

        
        /// <summary>
        /// Replaces LoginDetailsFromDB with the rows from the static user-info lookup. If the
        /// lookup throws, the error is swallowed and the previous list is kept.
        /// </summary>
        public void GetLoginDetails()
        {
            try
            {
                LoginDetailsFromDB=UserInfoDBServices.GetUserLoginDetailsfromDB_static();


            }
            catch (System.Exception ex)
            {
                ex.ToString();
            }
        }

        string loginuserid = "";
        /// <summary>
        /// GetTodayDataFromWebAPI reads entry 0, so at least one login row must exist. Otherwise
        /// building the request throws and an empty result model is returned.
        /// </summary>
        List<userlogindetails> LoginDetailsFromDB = new List<userlogindetails>();

        /// <summary>
        /// Returns true only when new threads from the API were inserted. Offline state, responses
        /// with only updates or deletions, empty responses and errors all return false.
        /// </summary>
        public async Task<bool> GetTodayDataFromDB()
        {
            var resultin = false;

            try
            {
                // Shows the cached rows first, before waiting on the network.
                TodayThreadListListRaiseProperty();

                if (await Utils.CheckInternet())
                {

                    // The response carries three lists: new thread details, updates and deletions.
                    var ObjListFromThreadAPI = await GetTodayDataFromWebAPI();
                    
                    // Proceeds if any one of the three lists has entries.
                    if (ObjListFromThreadAPI.objTodayThreadDetailsList.Count > 0 && ObjListFromThreadAPI.objTodayThreadDetailsList != null || ObjListFromThreadAPI.ObjThreadUpdateList.Count > 0 && ObjListFromThreadAPI.ObjThreadUpdateList != null || ObjListFromThreadAPI.ObjThreadDeleteList.Count > 0 && ObjListFromThreadAPI.ObjThreadDeleteList != null)
                    {
                        //insert last refresh date 

                        lastrefreshapi l = new lastrefreshapi();
                        // Reuses the existing last-refresh row for this API. Index 0 is read, so
                        // that row must already exist.
                        l.apiname = _lastrefreshDBServices.SelectWithApiID((int)ApiConstants.ApiKeys.GetTodayThreadListAPI)[0].apiname;
                        l.id = _lastrefreshDBServices.SelectWithApiID((int)ApiConstants.ApiKeys.GetTodayThreadListAPI)[0].id;
                        if (ObjListFromThreadAPI.objTodayThreadDetailsList.Count > 0 && ObjListFromThreadAPI.objTodayThreadDetailsList != null)
                        {
                            // The new refresh time is the first new thread's RefershDateTime.
                            l.lastupdateddate = ObjListFromThreadAPI.objTodayThreadDetailsList[0].RefershDateTime;
                        }
                        // if list has greater than 0(zero) 
                        //Insert thread details database
                        if (ObjListFromThreadAPI.objTodayThreadDetailsList.Count > 0 && ObjListFromThreadAPI.objTodayThreadDetailsList != null)
                        {
                            // The insert receives this folder together with the thread list.
                            IFolder _sharFlolderPath1 = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder( "HealthCopThumbnailBytesImages");
                            resultin = await _getMyTodayThreadListDBServices.InsertTodayThreadFileSystem(ObjListFromThreadAPI.objTodayThreadDetailsList, _sharFlolderPath1);
                            if (resultin)
                            {
                                // The refresh time advances only after a successful insert. After
                                // a failed insert, the next call still sends the old timestamp and
                                // asks for the same period again.
                                _lastrefreshDBServices.UpdateLastRefresh(l);
                            }
                           
                        }

                        // Deletions and updates each run in their own try, so a failure in one
                        // does not stop the other or the reload that follows.
                        try
                        {
                            if (ObjListFromThreadAPI.ObjThreadDeleteList.Count > 0 && ObjListFromThreadAPI.ObjThreadDeleteList != null)
                            {
                                DeleteThreadList(ObjListFromThreadAPI.ObjThreadDeleteList);
                            }
                        }
                        catch (System.Exception ex)
                        { ex.Message.ToString(); }

                        try
                        {
                            if (ObjListFromThreadAPI.ObjThreadUpdateList.Count > 0 && ObjListFromThreadAPI.ObjThreadUpdateList != null)
                            {
                                UpdateThreadList(ObjListFromThreadAPI.ObjThreadUpdateList);
                            }
                        }
                        catch (System.Exception ex)
                        { ex.Message.ToString(); }

                        // Reloads from the store so the list reflects the inserts, updates and
                        // deletions.
                        TodayThreadListListRaiseProperty();
                    }
                    else
                    {
                        resultin = false;
                    }
                }
                else
                {
                    resultin = false;
                    // When offline, the local rows are still shown.
                    TodayThreadListListRaiseProperty();
                    

                }
            }
            catch (System.Exception ex)
            {
                ex.ToString();
                resultin = false;
                // Any uncaught failure returns false and shows the message through the registered
                // IErrorReporter.
                ReportError("MySelf Data Binding. Try Again.!");
            }

            return resultin;
        }

        /// <summary>
        /// Delete thread list based on delete listing
        /// </summary>
        /// <param name="deldislist"></param>
        /// <returns></returns>
        public bool DeleteThreadList(IList<ObjThreadDeleteList> deldislist)
        {
            // An empty list returns false. After at least one pass the result is true, because
            // every pass sets it regardless of inner failures.
            bool deleteresult = false;
            try
            {

                for (var i = 0; i < deldislist.Count; i++)
                {

                    // When ThreadIsDeleted is false, the entry only changes the flag: its
                    // ThreadIsUpdated is written in string form, as UpdateThreadList does.
                    if (deldislist[i].ThreadIsDeleted == false)
                    {
                        try
                        {
                            var q = "update thread set ThreadIsUpdated= ? where threadid = ? ";

                            ApiConstants._gbconnection.Execute(q, deldislist[i].ThreadIsUpdated.ToString(), deldislist[i].ThreadID);

                            deleteresult = true;
                        }

                        catch (System.Exception ex)
                        {
                            ex.Message.ToString();
                        }
                    }
                    else
                    {
                        try
                        {

                            // The thread row and its post rows are deleted first. If either delete
                            // throws, the remaining child tables are skipped for this thread.
                            ApiConstants._gbconnection.Execute("delete from thread where threadid = ? ", deldislist[i].ThreadID);
                            ApiConstants._gbconnection.Execute("delete from post where threadid = ? ", deldislist[i].ThreadID);

                            // Each media and forwarded-item table is cleared in its own try, so
                            // one failing delete does not stop the rest.
                            try { ApiConstants._gbconnection.Execute("delete from audiopost where threadid = ? ", deldislist[i].ThreadID); }
                            catch (System.Exception ex) { ex.Message.ToString(); }
                            try { ApiConstants._gbconnection.Execute("delete from fwdprescription where ThreadId = ? ", deldislist[i].ThreadID); }
                            catch (System.Exception ex) { ex.Message.ToString(); }
                            try { ApiConstants._gbconnection.Execute("delete from fwdreports where ThreadID = ? ", deldislist[i].ThreadID); }
                            catch (System.Exception ex) { ex.Message.ToString(); }
                            try { ApiConstants._gbconnection.Execute("delete from videopost where threadid = ? ", deldislist[i].ThreadID); }
                            catch (System.Exception ex) { ex.Message.ToString(); }
                            try { ApiConstants._gbconnection.Execute("delete from textpost where threadid = ? ", deldislist[i].ThreadID); }
                            catch (System.Exception ex) { ex.Message.ToString(); }
                            try { ApiConstants._gbconnection.Execute("delete from photopost where threadid = ? ", deldislist[i].ThreadID); }
                            catch (System.Exception ex) { ex.Message.ToString(); }
                            deleteresult = true;
                        }
                        catch (System.Exception ex)
                        {
                            ex.Message.ToString();
                        }
                    }

                    deleteresult = true;
                }

            }
            catch (System.Exception ex)
            {
                ex.Message.ToString();
                deleteresult = false;
            }
            return deleteresult;
        }

        /// <summary>
        /// update thread list, which are updated via api
        /// </summary>
        /// <param name="updadislist"></param>
        /// <returns></returns>
        public bool UpdateThreadList(IList<ObjThreadUpdateList> updadislist)
        {
            // The first failing row ends the loop and returns false, but rows already written stay
            // updated. An empty list returns true.
            bool updateresult = false;
            try
            {

                for (var i = 0; i < updadislist.Count; i++)
                {

                    var q = "update thread set ThreadIsUpdated= ? where threadid = ? ";
                    ApiConstants._gbconnection.Execute(q, updadislist[i].ThreadIsUpdated.ToString(), updadislist[i].ThreadID);

                }
                updateresult = true;
            }
            catch (System.Exception ex)
            {
                ex.Message.ToString();
                updateresult = false;
            }

            return updateresult;
        }
        private MvxCommand<thread> _newthreadClickCommand;

        public ICommand TodayThreadListClickCommand
        {
            get
            {
               
                // The command is created on first access and reused afterwards.
                _newthreadClickCommand = _newthreadClickCommand ?? new MvxCommand<thread>(ThreadListClick);
                return _newthreadClickCommand;
                
            }
        }

        /// <summary>
        /// Stores the tapped thread's id, title, creator and restriction in static ApiConstants
        /// fields. It then awaits the store update for that thread and navigates, passing its
        /// threadid as threadID.
        /// </summary>
        private async void ThreadListClick(thread item)

        {
            ApiConstants.ThreadID = item.threadid;

            ApiConstants.ThreadTitle = item.title;
            ApiConstants.ThreadCreatedBy = item.createdby.ToString();
           

            ApiConstants.ThreadRestrict = item.threadrestrict;

            await _getMyTodayThreadListDBServices.UpdateTodayThreadFileSystem(item, item.threadid);

            ShowViewModel<TodayPostByThreadViewModel> (new { threadID = item.threadid });
        }


        public ICommand NewTodayThreadCommand
        {
            get
            {
                _gonewtodayCommand = _gonewtodayCommand ?? new MvxCommand(TodayCommandClick);
                return _gonewtodayCommand;
            }
        }

        private void TodayCommandClick()
        {
            // Navigates only when online. It first clears the shared photo path list so the new
            // thread starts without photos picked earlier.
            if (Utils.CheckInternet().Result)
            {
                ApiConstants.Global_PhotoPathList.Clear();
                ShowViewModel<TodayNewThreadViewModel>();
            }
            else
            {
                ReportError("Please Connect to Interrnet.");
            }
        }

        /// <summary>
        /// The local threads bound by the view. TodayThreadListListRaiseProperty replaces the whole
        /// list, and every set raises a change notification.
        /// </summary>
        private List<CynoRex.Services.DataBase.Tables.thread> _getMyTodaythreadsfromDB = new List<thread>();
        public  List<CynoRex.Services.DataBase.Tables.thread> GetMyTodaythreadsfromDB
        {
            get { return _getMyTodaythreadsfromDB; }

            set
            {
                _getMyTodaythreadsfromDB = value;
                RaisePropertyChanged(() => GetMyTodaythreadsfromDB);
            }
        }


        /// <summary>
        /// Reloads the login rows, then posts a JSON body holding the first row's userid,
        /// forwardstatus false and the stored last-refresh time for this API. If anything throws,
        /// the freshly constructed empty model is returned.
        /// </summary>
        public async Task<TodayThreadDetailsListModel> GetTodayDataFromWebAPI()
        {
            LoginDetailsFromDB = UserInfoDBServices.GetUserLoginDetailsfromDB_static();
            TodayThreadDetailsListModel ObjThreadListAPIResult = new TodayThreadDetailsListModel();
            try
            {
                var URI = ApiConstants.GetTodayThreadListAPI;

                JObject json = new JObject();
                json.Add("UserId", LoginDetailsFromDB[0].userid);
                json.Add("forwardstatus", false);
                json.Add("RefershDateTime", _lastrefreshDBServices.SelectWithApiID((int)ApiConstants.ApiKeys.GetTodayThreadListAPI)[0].lastupdateddate);

                ObjThreadListAPIResult = await _getMyTodayThreadListApiServices.GetTodayThreadListDetailsFromAPIAsync(json, URI);


            }
            catch (System.Exception ex)
            {
                ex.ToString();
            }

            return ObjThreadListAPIResult;
        }

        /// <summary>
        /// After each reload this is true when the list is empty, and TodayListVMProperty holds the
        /// opposite value.
        /// </summary>
        public bool TodayMutliVMProperty
        {
            get { return _VMProperty; }

            set
            {
                _VMProperty = value;
                RaisePropertyChanged(() => TodayMutliVMProperty);
            }
        }

        public bool TodayListVMProperty
        {
            get { return _TodaylistProperty; }

            set
            {
                _TodaylistProperty = value;
                RaisePropertyChanged(() => TodayListVMProperty);
            }
        }

        public string TodayHelpText
        {
            get { return _TodayHelpText; }

            set
            {
                _TodayHelpText = value;
                RaisePropertyChanged(() => TodayHelpText);
            }
        }

        /// <summary>
        /// Reloads the threads and switches the view flags. With rows, the list is shown and the
        /// help text is cleared. With none, the first help entry for the MyHealthToday screen is
        /// loaded, so at least one such entry must exist.
        /// </summary>
        public void TodayThreadListListRaiseProperty()
        {
            GetMyTodaythreadsfromDB = TodayThreadDBServices.GetMyTodayThreadListFromDB();
            helpidtoday = (int)ApiConstants.Activity.MyHealthToday;
            if (GetMyTodaythreadsfromDB.Count > 0 && GetMyTodaythreadsfromDB != null)
            {
                TodayMutliVMProperty = false;
                TodayListVMProperty = true;
                TodayHelpText = "";
                TodayHelpTextView = true;
            }
            else
            {
                TodayMutliVMProperty = true;
                TodayListVMProperty = false;
                TodayHelpTextView = false;
                TodayHelpText = _jalriVikdbservices.GethelpcontentbyScreen(helpidtoday)[0].Helpcontent.ToString();
            }
        }

        public ICommand MyHealthTodayBackCommand
        {
            get
            {
                _gobackCommand = _gobackCommand ?? new MvxCommand(BackCommandClick);
                return _gobackCommand;
            }
        }

        private MvxCommand _gobackCommand;
        private MvxCommand _gonewtodayCommand;

        /// <summary>
        /// Closes this view model and clears the selected thread and the shared media and forward
        /// lists in ApiConstants. It then shows MainViewModel.
        /// </summary>
        private void BackCommandClick()
        {
            Close(this);

            ApiConstants.TodayTabselected = 0;

            ApiConstants.addfromEmergency = false;
            ApiConstants.AddExistingFromReportNow = "";
            ApiConstants.AddExistingFromToday = "";
            ApiConstants.ThreadID = 0;
            ApiConstants.Global_SelectedFwdMyReportsList.Clear();
            ApiConstants.Global_AudioPathList.Clear();
            ApiConstants.Global_VideoPathList.Clear();
            ApiConstants.Global_PhotoPathList.Clear();
            ApiConstants.Global_SelectedFwdUPrescriptionList.Clear();
            ApiConstants.ThreadID = 0;
            ApiConstants.ThreadTitle = "";
            ApiConstants.ThreadCreatedBy = "";
            ApiConstants.ThreadRestrict = false;

            ShowViewModel<MainViewModel>();
        }

        /// <summary>
        /// Does the same reset as BackCommandClick, but inside a try, so any exception is swallowed
        /// instead of propagating.
        /// </summary>
        public void BacktoCloseClick()
        {
            try
            {
                Close(this);

                ApiConstants.TodayTabselected = 0;

                ApiConstants.addfromEmergency = false;
                ApiConstants.AddExistingFromReportNow = "";
                ApiConstants.AddExistingFromToday = "";
                ApiConstants.ThreadID = 0;
                ApiConstants.Global_SelectedFwdMyReportsList.Clear();
                ApiConstants.Global_AudioPathList.Clear();
                ApiConstants.Global_VideoPathList.Clear();
                ApiConstants.Global_PhotoPathList.Clear();
                ApiConstants.Global_SelectedFwdUPrescriptionList.Clear();
                ApiConstants.ThreadID = 0;
                ApiConstants.ThreadTitle = "";
                ApiConstants.ThreadCreatedBy = "";
                ApiConstants.ThreadRestrict = false;
                

                ShowViewModel<MainViewModel>();
            }
            catch (System.Exception ex)
            {
                ex.ToString();
            }
        }

      

        


        //Display Error
        public void ReportError(string error)
        {

            // Resolves the reporter from the Mvx container on every call.
            Mvx.Resolve<IErrorReporter>().ReportError(error);

        }

    }
}
