/*
 * Provides the back and profile navigation for the forward list in the today flow.
 * Getprofileothers marks the origin as "Today" in ApiConstants before opening the connections
 * profile. GoToHome closes this view model, resets the shared connection, forward and thread
 * state, and returns to MainViewModel.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using System.Windows.Input;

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
    public class TodayCustom_ForwardListViewModel : MvxViewModel
    {

        #region DBServices/APIServices Fields
        private readonly IJalriVikDBServices _jalriVikdbservices;
        private readonly IJalriVikApiServices _jalriVikapiservices;

        private readonly IUserInfoDBServices _userInfoDetailsDBservices;

        private readonly IUserDoctorDBServices _userDoctorDetailsDBServices;

        private readonly IUserInfoDBServices _userdblistservices;

        #endregion

        /// <summary>
        /// Sets IsfromConn before navigating, so the profile screen is opened with its origin
        /// already recorded in ApiConstants.
        /// </summary>
        public void Getprofileothers()
        {
            ApiConstants.IsfromConn = "Today";

            ShowViewModel<CynoRex.ViewModels.MyConnections.ConnectionsProfileViewModel>();
        }

        public ICommand SeekopinionBackCommand
        {
            get
            {
                // The command is created on first access and reused afterwards.
                _SeekopinionBackCommand = _SeekopinionBackCommand ?? new MvxCommand(GoToHome);
                return _SeekopinionBackCommand;
            }

        }
        /// <summary>
        /// Clears the selection and forward fields, including the FWD_Today thread, post and status
        /// values, and the new-thread draft text.
        /// </summary>
        public void GoToHome()
        {
                Close(this);

                ApiConstants.Tabselected = 0;
                ApiConstants.MyConnectedID = 0;
                ApiConstants.connectedUserId = 0;
                ApiConstants.IsfromConn = "";
                ApiConstants.TOthersTabselected = 0;
                ApiConstants.ThreadOwner = "";
                ApiConstants.AddExistingFromToday = "";
                ApiConstants.AddExistingFromReportNow = "";
                
                ApiConstants.FWD_TodayThreadID = 0;
                ApiConstants.FWD_TodayThreadTitle = "";
                ApiConstants.FWD_TodayPostid = 0;
                ApiConstants.FWD_TodayforwardStatus = "";

                // The media and forward-selection lists are replaced with new instances instead of
                // being cleared. Any code still holding the old list references keeps their
                // contents.
                ApiConstants.Global_PhotoPathList = new List<string>();
                ApiConstants.Global_AudioPathList = new List<string>();
                ApiConstants.Global_VideoPathList = new List<string>();
                ApiConstants.Global_PhotoPathList = new List<string>();
                ApiConstants.Global_SelectedFwdMyReportsList = new List<int>();
                ApiConstants.Global_SelectedFwdUPrescriptionList = new List<int>();
                ApiConstants.NewThread_Message = "";
                ApiConstants.NewThread_Title = "";
                ApiConstants.ThreadID = 0;
                ApiConstants.ThreadTitle = "";
                ApiConstants.ThreadCreatedBy = "";
                ApiConstants.ThreadRestrict = false;

                ShowViewModel<MainViewModel>();
        }

        private MvxCommand _SeekopinionBackCommand;
    }
}
