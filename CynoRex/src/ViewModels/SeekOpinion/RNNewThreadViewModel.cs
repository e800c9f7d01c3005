/*
 * Resets the shared report-now thread state held in ApiConstants and returns to the main screen.
 * It also lets a view raise a static floating-button completion event through an instance method.
 */
using System;
using System.Net.Http;
using MvvmCross.Plugins.Color;
using MvvmCross.Plugins.Location;
using CynoRex.Services.WebApi.WebApiInterfaces;
using Plugin.Connectivity;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using PCLStorage;
using Newtonsoft.Json.Linq;
using CynoRex.Services.DataBase;
using CynoRex.Services.WebApi;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Models.WebApiModelAsync;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.ViewModels.Base;
using CynoRex.Services.DataBase.DBServices;


namespace CynoRex.ViewModels.SeekOpinion

{
    public class RNNewThreadViewModel : MvxViewModel

    {
        /// <summary>
        /// Zeroes or empties the tab, thread, doctor, role, title and add-source fields before
        /// navigating, so the next screen that reads them sees no values from this thread.
        /// </summary>
        public void GoToHome()
        {
            ApiConstants.RNOthersTabselected = 0;
            ApiConstants.RN_ThreadID = 0;
            ApiConstants.RNDoctorID = 0;
            ApiConstants.ThreadID = 0;
            ApiConstants.RNRoleID = 0;
            ApiConstants.RNTitle = string.Empty;
            ApiConstants.AddMyconnections = string.Empty;
            ApiConstants.addfromEmergency = false;
            ApiConstants.AddExistingFromReportNow = string.Empty;
            ApiConstants.AddExistingFromToday = string.Empty;
            ShowViewModel<MainViewModel>();
        }

        public delegate void FabClickDoneEvent(object sender, EventArgs args);
        /// <summary>
        /// Static, so subscribers get notifications raised from any instance and stay attached
        /// until they unsubscribe.
        /// </summary>
        public static event FabClickDoneEvent FabClickDone;

        protected virtual void OnFabClickDone()
        {
            FabClickDone?.Invoke(this, EventArgs.Empty);
        }
        /// <summary>
        /// Public entry point that lets a view raise the event, because OnFabClickDone is
        /// protected.
        /// </summary>
        public void CallFromViewtoAvoidStatic()
        {
            OnFabClickDone();
        }

    }
}
