/*
 * View model for the thread reply screen, with no injected services. GoToHome replaces the static
 * ApiConstants attachment and forward-selection lists with new empty lists and clears the
 * new-thread and current-thread fields. It then closes itself and shows MainViewModel. CallForView
 * raises the static FabClickDone event so that a subscribed view can respond.
 */
using System;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using CynoRex.Models;
using CynoRex.Services;
using CynoRex.PCLUtils;
using System.Collections.Generic;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using CynoRex.ViewModels.Base;


namespace CynoRex.ViewModels.ReportMyself
{
    public class TodayThreadPostReplyViewModel : MvxViewModel
	{

        #region Constructor
        public TodayThreadPostReplyViewModel()
		{
		}
		#endregion


        #region Methods
        #region Command methods
        public void GoToHome()
        {
            // New lists are assigned rather than the old ones being cleared, so any code still
            // holding a reference to an old list keeps its contents.
            ApiConstants.Global_PhotoPathList = new List<string>();
            ApiConstants.Global_AudioPathList = new List<string>();
            ApiConstants.Global_VideoPathList = new List<string>();
            ApiConstants.Global_PhotoPathList = new List<string>();
            ApiConstants.Global_SelectedFwdMyReportsList = new List<int>();
            ApiConstants.Global_SelectedFwdUPrescriptionList = new List<int>();

            ApiConstants.NewThread_Message = "";
            ApiConstants.NewThread_Title = "";
            // Zeroing ThreadID means a later screen reading it sees no current thread.
            ApiConstants.ThreadID = 0;
            ApiConstants.ThreadTitle = "";
            ApiConstants.ThreadCreatedBy = "";
            ApiConstants.ThreadRestrict = false;
            // Closes before navigating, so MainViewModel is shown in this view model's place.
            Close(this);
            ShowViewModel<MainViewModel>();
        }

        #endregion

        #region Calling Events
        public delegate void FabClickDoneEvent(object sender, EventArgs args);
        /// <summary>
        /// Static, so handlers stay attached across instances of this view model until they are
        /// removed.
        /// </summary>
        public static event FabClickDoneEvent FabClickDone;
        protected virtual void OnFabClickDone()
        {
            // A no-op when nothing is subscribed.
            if (FabClickDone != null)
                FabClickDone(this, EventArgs.Empty);

        }
        public void CallForView()
        {
            OnFabClickDone();


        }
        #endregion

        #endregion
    }
}
