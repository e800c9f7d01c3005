/*
 * Shows the doctor assigned to a thread chosen on the pending-feedback screen, using
 * ApiConstants.ThreadID, RNDoctorID and RNTitle. The constructor starts a sync of the thread's
 * forward users: when online, it replaces the stored rows with the API reply. Only then does it
 * call RNThreadFUsersListListRaiseProperty, which filters the stored rows to the assigned doctor
 * and sets DoctorName, TitleName and ImageUrl. GetFeedBackReasons_Async fetches the
 * doctor-feedback reason master list separately. It stores that list and updates the matching
 * last-refresh record. Close only closes; Home also shows MainViewModel.
 */
using CynoRex.Models;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.WebApi.WebApiInterfaces;
using CynoRex.ViewModels.Base;
using MvvmCross.Core.ViewModels;
using Newtonsoft.Json.Linq;
using PCLStorage;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using CynoRex.Models.WebApiModelAsync;
using CynoRex.PCLUtils;

namespace CynoRex.ViewModels.SeekOpinion
{
    public class RNFeedbackViewModel : MvxViewModel
    {

        private readonly ILastRefreshDBServices _lastrefreshDBServices;
        /// <summary>
        /// Holds the last master-list reply read by GetFeedBackReasons_Async.
        /// </summary>
        AllMastersModel objFeedbackModelsmasterList = new AllMastersModel();
        /// <summary>
        /// All stored forward rows for the thread. list_ (backed by olist_) holds only the rows of
        /// the assigned doctor.
        /// </summary>
        List<forwardpostuserlist> GetMyRNthreadsfromDB = new List<forwardpostuserlist>();
        public List<forwardpostuserlist> olist_ = new List<forwardpostuserlist>();
        private readonly IRNThreadDBServices _getMyRNPostListDBServices;
        private readonly IJalriVikDBServices _jalriVikdbservices;
        private readonly IJalriVikApiServices _jalriVikapiservices;
        public readonly IRNThreadApiServices _rnpostthreadApiServices;



        public RNFeedbackViewModel(IRNThreadDBServices getMyRNPostListDBServices, IRNThreadApiServices rnpostthreadApiServices, ILastRefreshDBServices lastrefreshDBServices, IJalriVikDBServices jalriVikdbservices, IJalriVikApiServices jalriVikapiservices)
        {
            _rnpostthreadApiServices = rnpostthreadApiServices;
            _jalriVikdbservices = jalriVikdbservices;
            _jalriVikapiservices = jalriVikapiservices;
            _lastrefreshDBServices = lastrefreshDBServices;
            _getMyRNPostListDBServices = getMyRNPostListDBServices;

            // Started without awaiting, and its result is discarded. The display fields are set
            // only on the online path where rows were inserted, so offline they stay null.
            GetRNThreadForwadUsersDataFromDB();

        }
        /// <summary>
        /// Returns true only when the reason list was non-empty and the database insert reported
        /// success.
        /// </summary>
        public async Task<bool> GetFeedBackReasons_Async()
        {
            bool insertFeedback = false;



            string FeedbackMaster = ApiConstants.GetDoctorFeedBackReasonMaster;
            // Request fields: feedback id 0, a refresh date, and the language "English".
            JObject JObjTitleMasterTypeDetails = new JObject();
            JObjTitleMasterTypeDetails.Add("DoctorFeedBackId", 0);
            JObjTitleMasterTypeDetails.Add("RefreshDatetime", "2017-01-01");
            JObjTitleMasterTypeDetails.Add("LanguageType", "English");





            await Utils.CheckInternet();

            if (Utils.CheckInternet().Result)
            {

                try
                {


                    objFeedbackModelsmasterList = await _jalriVikapiservices.GetAllMastersFromAPISignUPAsync(JObjTitleMasterTypeDetails, FeedbackMaster);

                    if (objFeedbackModelsmasterList.objDoctorFeedBackMasterList != null)
                    {
                        if (objFeedbackModelsmasterList.objDoctorFeedBackMasterList.Count > 0)
                        {

                            #region DoctorFeedback

                            // The refresh record keeps the stored name and id found by the fixed
                            // api id. Its date comes from the first reason's RefreshDatetime. With
                            // no stored record, the indexing throws and the catch returns false.
                            lastrefreshapi oRefreshEntry = new lastrefreshapi();
                            oRefreshEntry.apiname = _lastrefreshDBServices.SelectWithApiID(175)[0].apiname;
                            oRefreshEntry.id = _lastrefreshDBServices.SelectWithApiID(175)[0].id;
                            oRefreshEntry.lastupdateddate = objFeedbackModelsmasterList.objDoctorFeedBackMasterList[0].RefreshDatetime;

                            insertFeedback = await _jalriVikdbservices.InsertDoctorFeedbackMasterListAsync(objFeedbackModelsmasterList);
                            // Runs after the insert whatever its result. If it throws, the catch
                            // still returns the insert's result.
                            _lastrefreshDBServices.UpdateLastRefresh(oRefreshEntry);
                            #endregion
                        }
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
        /// Same delete-then-insert sync as the forward-list screen, but keyed on
        /// ApiConstants.ThreadID. It is limited to the assigned doctor only when the rows are
        /// displayed.
        /// </summary>
        public async Task<bool> GetRNThreadForwadUsersDataFromDB()
        {

            bool returnRN = false;
            if (await Utils.CheckInternet())
            {
                ThreadForwardUsersListAsync ObjRNListFromThreadAPI = new ThreadForwardUsersListAsync();
                List<forwardpostuserlist> mylist = new List<forwardpostuserlist>();

                ObjRNListFromThreadAPI = await GetThreadForwardUsersDataFromAPI();

                mylist = await _getMyRNPostListDBServices.GetMyRNThreadForwardUsersListFromDB(ApiConstants.ThreadID);
                // A failed call (null list) keeps the stored rows; only a reply with a list replaces them.
                if (mylist.Count > 0 && ObjRNListFromThreadAPI.objThreadUserList != null)
                {
                    bool RNthreaddel = await _getMyRNPostListDBServices.DeleteRNThreadForwardsByThreadIDAsync(ApiConstants.ThreadID);
                    if (RNthreaddel && ObjRNListFromThreadAPI.objThreadUserList != null && ObjRNListFromThreadAPI.objThreadUserList.Count > 0)
                    {

                        IFolder directory1 = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("ThreadForwardUsersBytesImages");

                        await _getMyRNPostListDBServices.InsertRNThreadForwardUsersforAsync(ObjRNListFromThreadAPI.objThreadUserList, directory1);

                        returnRN = true;

                        // Not awaited, so true can be returned before the doctor fields are
                        // filled.
                        RNThreadFUsersListListRaiseProperty();
                    }
                }
                else
                {
                    if (ObjRNListFromThreadAPI.objThreadUserList != null && ObjRNListFromThreadAPI.objThreadUserList.Count > 0)
                    {

                        IFolder directory1 = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("ThreadForwardUsersBytesImages");

                        await _getMyRNPostListDBServices.InsertRNThreadForwardUsersforAsync(ObjRNListFromThreadAPI.objThreadUserList, directory1);

                        returnRN = true;

                        RNThreadFUsersListListRaiseProperty();
                    }
                }


            }
            else
            {
                returnRN = false;
            }
            return returnRN;
        }
        #region getRNThreadForwardUserList
        public async Task<ThreadForwardUsersListAsync> GetThreadForwardUsersDataFromAPI()
        {
            ThreadForwardUsersListAsync RNThreadListAPI = new ThreadForwardUsersListAsync();
            try
            {
                string url = ApiConstants.GetThreadForwardUserList;
                JObject JObjFwdRNThreadDetails = new JObject();
                JObjFwdRNThreadDetails.Add("ThreadID", ApiConstants.ThreadID);

                RNThreadListAPI = await _rnpostthreadApiServices.GetRNThreadForwardedUsersListAPIAsync(JObjFwdRNThreadDetails, url);
            }
            catch (Exception ex)
            {
                ex.ToString();
            }


            return RNThreadListAPI;

        }
        #endregion getRNThreadForwardUserList

        public List<forwardpostuserlist> list_
        {
            get
            {
                return olist_;
            }
            set
            {
                olist_ = value;
                this.RaisePropertyChanged(() => list_);
            }
        }
        /// <summary>
        /// Example: stored rows for users 12, 40 and 57, with RNDoctorID 40, give one row in list_,
        /// and DoctorName becomes "Dr. " plus that row's username. With RNDoctorID 0 and no row for
        /// user 0, list_ is empty and the fields keep their old values.
        /// </summary>
        public async Task<List<forwardpostuserlist>> RNThreadFUsersListListRaiseProperty()
        {
            GetMyRNthreadsfromDB = await _getMyRNPostListDBServices.GetMyRNThreadForwardUsersListFromDB(ApiConstants.ThreadID);
            if (GetMyRNthreadsfromDB.Count > 0)
            {
                // Assigning through list_ raises its change notification for the bound view.
                list_ = GetMyRNthreadsfromDB.Where(d => d.userid.Equals(ApiConstants.RNDoctorID)).ToList();
                if (list_.Count > 0)
                {
                    DoctorName = "Dr. " + list_[0].username;
                    TitleName = ApiConstants.RNTitle;
                    // ImageUrl is given the row's thumbnailbytes value as it is stored.
                    ImageUrl = (list_[0].thumbnailbytes);
                }
            }


            // When no rows are stored, the earlier list_ is returned unchanged, which at first is
            // the empty initial list.
            return list_;
        }

        #region Required Properties

        private string _DoctorName;

        public string DoctorName
        {
            get
            {
                return _DoctorName;
            }
            set
            {
                _DoctorName = value;
                this.RaisePropertyChanged(() => DoctorName);
            }
        }
        private string _TitleName;

        public string TitleName
        {
            get
            {
                return _TitleName;
            }
            set
            {
                _TitleName = value;
                this.RaisePropertyChanged(() => TitleName);
            }
        }
        private string _ImageUrl;

        public string ImageUrl
        {
            get
            {
                return _ImageUrl;
            }
            set
            {
                _ImageUrl = value;
                this.RaisePropertyChanged(() => ImageUrl);
            }
        }

        #endregion

        #region Close_Command
        MvxCommand _gobackCommand;

        public ICommand CloseButton
        {
            get
            {
                _gobackCommand = _gobackCommand ?? new MvxCommand(BackCommandClick);
                return _gobackCommand;
            }
        }

        /// <summary>
        /// Only closes this view. The ApiConstants thread and doctor fields keep their values.
        /// </summary>
        public void BackCommandClick()
        {
            Close(this);
        }

        #endregion Close_Command

        #region Home_Command
        MvxCommand _gohomeCommand;

        public ICommand HomeButton
        {
            get
            {
                _gohomeCommand = _gohomeCommand ?? new MvxCommand(HomeCommandClick);
                return _gohomeCommand;
            }
        }

        /// <summary>
        /// Closes and shows MainViewModel without resetting the ApiConstants navigation fields.
        /// </summary>
        private void HomeCommandClick()
        {
            Close(this);
            ShowViewModel<MainViewModel>();
        }

        #endregion Home_Command
    }
}
