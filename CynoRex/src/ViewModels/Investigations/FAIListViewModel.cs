/*
 * Keeps a local store of findings and investigations in step with the web API and exposes active
 * and inactive lists to the view. GetActiveInvestigations and GetInActiveInvestigations each send
 * the user ID, a status ID (1 or 4) and the stored refresh date for API ID 203 or 204. They then
 * insert new rows, move that date forward, and apply the server's update and delete lists.
 * GetFAIListfromDb reads both lists back and sets help text and video flags by whether each list
 * is empty. Only the inactive fetch reloads the lists itself, so after the active fetch a caller
 * must call GetFAIListfromDb to change what the view shows.
 */
using CynoRex.PCLUtils;
using CynoRex.Models.WebApiModelAsync;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.WebApi.WebApiServices;
using CynoRex.ViewModels.Base;
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Newtonsoft.Json.Linq;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;

namespace CynoRex.ViewModels.Investigations
{
    /// <summary>
    /// Depends on the two injected database services and also calls static services
    /// (UserInfoDBServices, UserDoctorDBServices, LastRefreshDBServices,
    /// GetUserLoginDetailsApiServices) that are not injected.
    /// </summary>
    public class FAIListViewModel : MvxViewModel
    {
        /// <summary>
        /// Reloaded from the user info table at the start of each fetch; only the first entry's
        /// userid is sent, and an empty list makes the fetch return false without calling the API.
        /// </summary>
        public List<userlogindetails> LoginDetails = new List<userlogindetails>();

        /// <summary>
        /// Holds the per-API last refresh rows; the row for ID 203 belongs to the active fetch and
        /// the row for 204 to the inactive fetch.
        /// </summary>
        readonly ILastRefreshDBServices _lastrefreshDBServices;
        /// <summary>
        /// Used only to read the help content for screen 16 when a list is empty.
        /// </summary>
        readonly IJalriVikDBServices _jalriVikdbservices;

        public FAIListViewModel(IJalriVikDBServices jalriVikdbservices, ILastRefreshDBServices lastrefreshDBServices)
        {
            _lastrefreshDBServices = lastrefreshDBServices;
            _jalriVikdbservices = jalriVikdbservices;
        }

        /// <summary>
        /// Returns true only when the server sent some data and InsertFaiListToDB reported success;
        /// no login row, no connection, an empty response or any exception gives false. Exceptions
        /// are swallowed, and only the offline case reaches the user, through ReportError.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> GetActiveInvestigations()
        {
            bool result = false;

            LoginDetails = UserInfoDBServices.GetUserLoginDetailsDBst();
            if (LoginDetails.Count > 0)
            {
                try
                {
                    JObject obj = new JObject();
                    obj.Add("UserId", LoginDetails[0].userid);
                    obj.Add("FAIStatusID", 1);
                    obj.Add("languagetype", "English");
                    // Sends the date of the last stored change so the server can return only newer
                    // rows. If there is no refresh row for API ID 203, the [0] index throws and
                    // the outer catch returns false.
                    obj.Add("RefreshDateTime", _lastrefreshDBServices.SelectWithApiID(203)[0].lastupdateddate);
                    string url = ApiConstants.GetFindingandInvestigation;
                    // Blocks on the connectivity check; when offline the API is not called and the
                    // stored data stays as it is.
                    if (Utils.CheckInternet().Result)
                    {
                        try
                        {
                            DoctorSearchResultAsync searchResult = await GetUserLoginDetailsApiServices.GetInvestigaionsAPIAsync(obj, url);
                            // Any one of the three lists being non-empty is enough to process the
                            // response; when all three are empty nothing is written and the method
                            // returns false.
                            if ((searchResult.ObjFindingandInvestigationList.Count > 0 && searchResult.ObjFindingandInvestigationList != null) ||
                                (searchResult.ObjFaIUpdateList.Count > 0 && searchResult.ObjFaIUpdateList != null) ||
                                (searchResult.ObjFaIDeleteList.Count > 0 && searchResult.ObjFaIDeleteList != null))
                            {
                                // Copies id and apiname from the refresh row read for the request,
                                // so the object passed to UpdateLastRefreshStatic names that same
                                // row and only its date changes.
                                lastrefreshapi li = new lastrefreshapi();
                                li.id = _lastrefreshDBServices.SelectWithApiID(203)[0].id;
                                li.apiname = _lastrefreshDBServices.SelectWithApiID(203)[0].apiname;

                                // The method's result comes from this insert alone; the update and
                                // delete steps below never change it.
                                result = UserDoctorDBServices.InsertFaiListToDB(searchResult.ObjFindingandInvestigationList);

                                // The stored refresh date only moves forward when new rows arrive and are stored.
                                // A response with only updates or deletes keeps the old date, so
                                // the next request sends the same RefreshDateTime.
                                if (result && searchResult.ObjFindingandInvestigationList.Count > 0 && searchResult.ObjFindingandInvestigationList != null)
                                {
                                    // Only row 0's RefreshDateTime is used, so it stands as the
                                    // date for the whole batch.
                                    li.lastupdateddate = searchResult.ObjFindingandInvestigationList[0].RefreshDateTime;
                                    LastRefreshDBServices.UpdateLastRefreshStatic(li);
                                }

                                // Updates and deletes each sit in their own try, so a failure in
                                // one does not stop the other or change the result; the exception
                                // is dropped.
                                try
                                {
                                    if (searchResult.ObjFaIUpdateList.Count > 0 && searchResult.ObjFaIUpdateList != null)
                                    {
                                        UserDoctorDBServices.UpdateFAIList(searchResult.ObjFaIUpdateList);
                                    }
                                }
                                catch (Exception ex) { ex.Message.ToString(); }

                                try
                                {
                                    if (searchResult.ObjFaIDeleteList.Count > 0 && searchResult.ObjFaIDeleteList != null)
                                    {
                                        UserDoctorDBServices.DeleteFAIList(searchResult.ObjFaIDeleteList);
                                    }
                                }
                                catch (Exception ex) { ex.Message.ToString(); }
                            }
                            else
                            {
                                result = false;
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failed API call or database step lands here and gives false; the
                            // message is read but not reported.
                            result = false;
                            var message = ex.Message;
                        }
                    }
                    else
                    {
                        result = false;
                        ReportError("Please Check Internet...");
                    }
                }
                catch (Exception ex)
                {
                    result = false;
                    var message = ex.Message;
                }
            }

            return result;
        }

        /// <summary>
        /// Resolves IErrorReporter from the MvvmCross container on each call, so it must be
        /// registered before any error is reported.
        /// </summary>
        public void ReportError(string error)
        {
            var _reporter = Mvx.Resolve<IErrorReporter>();
            _reporter.ReportError(error);
        }
        /// <summary>
        /// Same steps as GetActiveInvestigations, but with status ID 4, the inactive URL and
        /// refresh row 204, and it calls GetFAIListfromDb after applying the changes.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> GetInActiveInvestigations()
        {
            bool result = false;

            LoginDetails = UserInfoDBServices.GetUserLoginDetailsDBst();
            if (LoginDetails.Count > 0)
            {
                try
                {
                    JObject obj = new JObject();
                    obj.Add("UserId", LoginDetails[0].userid);
                    obj.Add("FAIStatusID", 4);
                    obj.Add("languagetype", "English");
                    // Reads refresh row 204, so the active and inactive fetches keep separate
                    // dates and one never moves the other's forward.
                    obj.Add("RefreshDateTime", _lastrefreshDBServices.SelectWithApiID(204)[0].lastupdateddate);
                    string url = ApiConstants.GetFindingandInvestigationInAct;
                    if (Utils.CheckInternet().Result)
                    {
                        try
                        {
                            DoctorSearchResultAsync searchResult = await GetUserLoginDetailsApiServices.GetInvestigaionsAPIAsync(obj, url);
                            if ((searchResult.ObjFindingandInvestigationList.Count > 0 && searchResult.ObjFindingandInvestigationList != null) ||
                                (searchResult.ObjFaIUpdateList.Count > 0 && searchResult.ObjFaIUpdateList != null) ||
                                (searchResult.ObjFaIDeleteList.Count > 0 && searchResult.ObjFaIDeleteList != null))
                            {
                                lastrefreshapi li = new lastrefreshapi();
                                li.id = _lastrefreshDBServices.SelectWithApiID(204)[0].id;
                                li.apiname = _lastrefreshDBServices.SelectWithApiID(204)[0].apiname;

                                result = UserDoctorDBServices.InsertFaiListToDB(searchResult.ObjFindingandInvestigationList);

                                if (result && searchResult.ObjFindingandInvestigationList.Count > 0 && searchResult.ObjFindingandInvestigationList != null)
                                {
                                    li.lastupdateddate = searchResult.ObjFindingandInvestigationList[0].RefreshDateTime;
                                    LastRefreshDBServices.UpdateLastRefreshStatic(li);
                                }

                                try
                                {
                                    if (searchResult.ObjFaIUpdateList.Count > 0 && searchResult.ObjFaIUpdateList != null)
                                    {
                                        UserDoctorDBServices.UpdateFAIList(searchResult.ObjFaIUpdateList);
                                    }
                                }
                                catch (Exception ex) { ex.Message.ToString(); }

                                try
                                {
                                    if (searchResult.ObjFaIDeleteList.Count > 0 && searchResult.ObjFaIDeleteList != null)
                                    {
                                        UserDoctorDBServices.DeleteFAIList(searchResult.ObjFaIDeleteList);
                                    }
                                }
                                catch (Exception ex) { ex.Message.ToString(); }

                                // Reloads both lists and their help flags only when the response
                                // held data; an empty, offline or failed fetch leaves the bound
                                // lists as they were.
                                GetFAIListfromDb();

                            }
                            else
                            {
                                result = false;
                            }
                        }
                        catch (Exception ex)
                        {
                            result = false;
                            var message = ex.Message;
                        }
                    }
                    else
                    {
                        result = false;
                        ReportError("Please Check Internet...");
                    }
                }
                catch (Exception ex)
                {
                    result = false;
                    var message = ex.Message;
                }
            }

            return result;
        }

        /// <summary>
        /// Setting the property replaces the whole list and notifies the view; adding to or
        /// removing from the list in place raises nothing, since it is a plain List.
        /// </summary>
        private List<failist> _GetFAIActiveDBList = new List<failist>();
        public List<failist> GetFAIActiveDBList
        {
            get { return _GetFAIActiveDBList; }
            set
            {
                _GetFAIActiveDBList = value;
                RaisePropertyChanged(() => GetFAIActiveDBList);
            }
        }

        /// <summary>
        /// Created on the first get and reused after that.
        /// </summary>
        private MvxCommand<failist>  _ACtiveFAIListClick;
        public ICommand ACtiveFAIListClick
        {
            get
            {
                _ACtiveFAIListClick = _ACtiveFAIListClick ?? new MvxCommand<failist>(ActiveFAIClick);
                return _ACtiveFAIListClick;
            }
        }
        /// <summary>
        /// The chosen ID reaches the detail screen only through the static ApiConstants.FAIID, so
        /// it must be set before ShowViewModel; each later click overwrites it.
        /// </summary>
        private void ActiveFAIClick(failist item)
        {
            ApiConstants.FAIID = item.FAIID;
            ShowViewModel<FAIDetailViewModel>();
        }

        private List<failist> _GetFAIInActiveDBList = new List<failist>();
        public List<failist> GetFAIInActiveDBList
        {
            get { return _GetFAIInActiveDBList; }
            set
            {
                _GetFAIInActiveDBList = value;
                RaisePropertyChanged(() => GetFAIInActiveDBList);
            }
        }

        private MvxCommand<failist> _InACtiveFAIListClick;
        public ICommand InACtiveFAIListClick
        {
            get
            {
                _InACtiveFAIListClick = _InACtiveFAIListClick ?? new MvxCommand<failist>(InActiveFAIClick);
                return _InACtiveFAIListClick;
            }
        }
        /// <summary>
        /// Same as ActiveFAIClick; both lists open the same detail view model.
        /// </summary>
        private void InActiveFAIClick(failist item)
        {
            ApiConstants.FAIID = item.FAIID;
            ShowViewModel<FAIDetailViewModel>();
        }

        /// <summary>
        /// Empty while the active list has rows; otherwise filled from the help content for screen
        /// 16.
        /// </summary>
        private string _ActiveHelpText;
        public string ActiveHelpText
        {
            get { return _ActiveHelpText; }
            set
            {
                _ActiveHelpText = value;
                RaisePropertyChanged(() => ActiveHelpText);
            }
        }

        private string _ArchiveHelpText;
        public string ArchiveHelpText
        {
            get { return _ArchiveHelpText; }
            set
            {
                _ArchiveHelpText = value;
                RaisePropertyChanged(() => ArchiveHelpText);
            }
        }

        /// <summary>
        /// After GetFAIListfromDb this is always the opposite of ActiveVideo: true when the active
        /// list has rows.
        /// </summary>
        private bool _ActiveHelpTextView;
        public bool ActiveHelpTextView
        {
            get { return _ActiveHelpTextView; }
            set
            {
                _ActiveHelpTextView = value;
                RaisePropertyChanged(() => ActiveHelpTextView);
            }

        }
        private bool _ArchiveHelpTextView;
        public bool ArchiveHelpTextView
        {
            get { return _ArchiveHelpTextView; }
            set
            {
                _ArchiveHelpTextView = value;
                RaisePropertyChanged(() => ArchiveHelpTextView);
            }

        }
        private bool _ActiveVideo;
        public bool ActiveVideo
        {
            get { return _ActiveVideo; }
            set
            {
                _ActiveVideo = value;
                RaisePropertyChanged(() => ActiveVideo);
            }

        }
        /// <summary>
        /// Set true only when the inactive list is empty, matching ActiveVideo for the active side.
        /// </summary>
        private bool _ArchiveFAIVideo;
    public bool  ArchiveFAIVideo
        {
            get { return _ArchiveFAIVideo; }
            set
            {
                _ArchiveFAIVideo = value;
                RaisePropertyChanged(() => ArchiveFAIVideo);
            }

        }
        /// <summary>
        /// Reads both lists from the database and sets each side on its own: for a list with rows,
        /// video off, help text empty, view flag on; for an empty list the reverse, with help text
        /// from screen 16. Both sides show the same help content.
        /// </summary>
        public void GetFAIListfromDb()
        {
            GetFAIActiveDBList = UserDoctorDBServices.GetFAIActiveListfromDb();
            GetFAIInActiveDBList = UserDoctorDBServices.GetFAIInActiveListfromDb();

            int screenId = 16;
            if (GetFAIActiveDBList.Count > 0)
            {
                ActiveVideo = false;
                ActiveHelpText = "";
                ActiveHelpTextView = true;
            }
            else
            {
                ActiveVideo = true;
                // Takes the first help row for screen 16; if there is none the index throws, and
                // when called from GetInActiveInvestigations its catch turns that into a false
                // result.
                ActiveHelpText = _jalriVikdbservices.GethelpcontentbyScreen(screenId)[0].Helpcontent.ToString();
                ActiveHelpTextView = false;
            }

            if (GetFAIInActiveDBList.Count > 0)
            {
                ArchiveFAIVideo = false;
                ArchiveHelpText = "";
                ArchiveHelpTextView = true;
            }
            else
            {
                ArchiveFAIVideo = true;
                ArchiveHelpText = _jalriVikdbservices.GethelpcontentbyScreen(screenId)[0].Helpcontent.ToString();
                ArchiveHelpTextView = false;
            }
            // Both setters above already raised these notifications; this raises them a second
            // time.
            RaisePropertyChanged(() => GetFAIActiveDBList);
            RaisePropertyChanged(() => GetFAIInActiveDBList);
        }

        private MvxCommand _goHome;
        public ICommand GoHomeCommand
        {
            get
            {
                _goHome = _goHome ?? new MvxCommand(GotoHome);
                return _goHome;
            }
        }

        /// <summary>
        /// Clears the shared static ISLatest so it does not carry into the next screen, closes this
        /// view model, then shows MainViewModel.
        /// </summary>
        public void GotoHome()
        {
            ApiConstants.ISLatest = "";
            this.Close(this);
            ShowViewModel<MainViewModel>();
        }

        private MvxCommand _goBack;
        public ICommand GoBackCommand
        {
            get
            {
                _goBack = _goBack ?? new MvxCommand(GotoBack);
                return _goBack;
            }
        }

        /// <summary>
        /// Same clearing as GotoHome, but only closes this view model without showing another one.
        /// </summary>
        public void GotoBack()
        {
            ApiConstants.ISLatest = "";
            this.Close(this);
        }
    }
}
