/*
 * Shows the pending-feedback threads held in ApiConstants.RNPendingList, or a help text when there
 * are none, and starts feedback for a chosen thread. The constructor loads the login rows and then
 * fills the list. A tap copies the thread's fields into static ApiConstants fields and opens
 * RNFeedbackViewModel, which reads them back in its constructor. So those writes must come before
 * the navigation. Close clears only the origin marker. Home resets all the navigation fields,
 * empties the pending list and returns to MainViewModel.
 */
using System;
using System.Collections.Generic;
using MvvmCross.Core.ViewModels;
using System.Windows.Input;
using CynoRex.ViewModels.Base;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Models;
using CynoRex.PCLUtils;

namespace CynoRex.ViewModels.SeekOpinion
{
    public class PendingsFeedbackViewModel : MvxViewModel
    {
        /// <summary>
        /// Filled by GetLoginDetails from the static user-info lookup. A failed lookup leaves the
        /// empty list in place.
        /// </summary>
        List<userlogindetails> LoginDetailsFromDB = new List<userlogindetails>();
        private readonly IJalriVikDBServices _jalriVikdbservices;
        private readonly IRNThreadDBServices _getMyRNThreadListDBServices;
        /// <summary>
        /// Activity id used as the key when the help content for this screen is looked up.
        /// </summary>
        int helpidrnthread;
      
        List<rnthread> _getMyRNthreadsfromDB = new List<rnthread>();
        /// <summary>
        /// After RNThreadListListRaiseProperty runs, this refers to the same List object as
        /// ApiConstants.RNPendingList, not a copy. Clearing that static list also empties what is
        /// bound here.
        /// </summary>
        public List<rnthread> GetMyRNthreadsfromDB
        {
            get
            {
                return _getMyRNthreadsfromDB;
            }
            set
            {
                _getMyRNthreadsfromDB = value;
                this.RaisePropertyChanged(() => GetMyRNthreadsfromDB);
            }
        }

        #region RNThreadList_ClickCommand
        MvxCommand<rnthread> _newthreadRNClickCommand;
        public ICommand RNThreadListClickCommand
        {
            get
            {
                // The command is created on first read and reused on every later read.
                _newthreadRNClickCommand = _newthreadRNClickCommand ?? new MvxCommand<rnthread>(RNThreadListClick);
                return _newthreadRNClickCommand;
            }
        }

        /// <summary>
        /// RNDoctorID, ThreadID and RNTitle are read by RNFeedbackViewModel's constructor and
        /// property code. They must be set before ShowViewModel runs.
        /// </summary>
        private async void RNThreadListClick(rnthread item)
        {
            ApiConstants.FromAlert = "Close";
            ApiConstants.ThreadID = item.threadid;
            ApiConstants.RNRoleID = item.RoleID;
            ApiConstants.RNTitle = item.title;
            // RNDoctorID takes the assigned doctor, or 0 when none is assigned, and picks the
            // doctor shown on the feedback screen.
            if (item.AssignToDoctor > 0)
            {
                ApiConstants.RNDoctorID = item.AssignToDoctor;
            }
            else
            {
                ApiConstants.RNDoctorID = 0;
            }
            // Marks where the feedback screen was opened from. Both the Close and Home commands
            // reset it to an empty string.
            ApiConstants.IsfromSeekFeed = "PenFeedBackList";
            ShowViewModel<RNFeedbackViewModel>();
           
        }
        #endregion

        #region RequiredProperties
        /// <summary>
        /// Kept as the opposite of RNListVMProperty: true shows the empty/help state, false shows
        /// the list.
        /// </summary>
        public bool _RNVMProperty = false;
        public bool RNMutliVMProperty
        {
            get
            {
                return _RNVMProperty;
            }
            set
            {
                _RNVMProperty = value;
                this.RaisePropertyChanged(() => RNMutliVMProperty);
            }
        }
        public bool _RNlistProperty = false;
        public bool RNListVMProperty
        {
            get
            {
                return _RNlistProperty;
            }
            set
            {
                _RNlistProperty = value;
                this.RaisePropertyChanged(() => RNListVMProperty);
            }
        }
        private string _rnhelptext;
        public string RNHelpText
        {
            get
            {
                return _rnhelptext;
            }
            set
            {
                _rnhelptext = value;
                this.RaisePropertyChanged(() => RNHelpText);
            }
        }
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
        /// Only the origin marker is reset. ThreadID, RNDoctorID and the other navigation fields
        /// keep their values after closing.
        /// </summary>
        public void BackCommandClick()
        {
            ApiConstants.IsfromSeekFeed = "";

            Close(this);
        }
        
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
        /// Unlike BackCommandClick, this resets every navigation field set by RNThreadListClick. It
        /// also clears the shared pending list.
        /// </summary>
        private void HomeCommandClick()
        {
            ApiConstants.RN_ThreadID = 0;
            ApiConstants.IsfromSeekFeed = "";
            ApiConstants.RNPendingList.Clear();
            


            #region Navigation Properties


            ApiConstants.ThreadID = 0;
            ApiConstants.RN_ThreadID = 0;
            ApiConstants.RNRoleID = 0;
            ApiConstants.RNTitle = "";
            ApiConstants.RNDoctorID = 0;

            #endregion Navigation Properties

            Close(this);
            ShowViewModel<MainViewModel>();
        }
        #endregion RequiredProperties

        public PendingsFeedbackViewModel(IRNThreadDBServices getmyRNthreadlistdbservices, IJalriVikDBServices jalriVikdbservices)
        {
            _getMyRNThreadListDBServices = getmyRNthreadlistdbservices;
            _jalriVikdbservices = jalriVikdbservices;
            // Any exception from loading is swallowed. The view model is still built with whatever
            // state was set before the failure.
            try
            {
                GetLoginDetails();
                RNThreadListListRaiseProperty();
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }

        public void GetLoginDetails()
        {

            try
            {
                LoginDetailsFromDB = CynoRex.Services.DataBase.DBServices.UserInfoDBServices.GetUserLoginDetailsfromDB_static();
            }
            catch (Exception ex)
            {
                ex.ToString();
            }


        }

        public void RNThreadListListRaiseProperty()
        {
            // Assigns the shared list reference. The setter already raises a change, so the next
            // line raises a second one for the same property.
            GetMyRNthreadsfromDB = ApiConstants.RNPendingList;
            this.RaisePropertyChanged(() => GetMyRNthreadsfromDB);
            helpidrnthread = (int)ApiConstants.Activity.MyHealthRNThreads;
            if (GetMyRNthreadsfromDB.Count > 0 && GetMyRNthreadsfromDB != null)
            {
                RNMutliVMProperty = false;
                RNListVMProperty = true;
                RNHelpText = "";
            }
            else
            {
                // Empty case: the help panel is shown and the list hidden.
                RNMutliVMProperty = true;
                RNListVMProperty = false;
                // Takes the first help row for the activity id. If there is no row, the indexing
                // throws, and the constructor's catch swallows it, leaving the help text unset.
                RNHelpText = _jalriVikdbservices.GethelpcontentbyScreen(helpidrnthread)[0].Helpcontent.ToString();
               
            }
        }
    }
}
