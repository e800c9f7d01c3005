/*
 * Closes the reply screen, clears the shared draft state held in static ApiConstants fields and
 * returns to MainViewModel. Views can also listen on the static FabClickDone event, which
 * CallForView raises.
 */
using System;
using System.Collections.Generic;
using MvvmCross.Core.ViewModels;
using CynoRex.PCLUtils;
using CynoRex.Models;
using CynoRex.Services.WebApi.WebApiServices;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.WebApi.WebApiInterfaces;
using CynoRex.ViewModels.Base;
using Newtonsoft.Json.Linq;


namespace CynoRex.ViewModels.SeekOpinion
{
    public class RNThreadPostReplyViewModel : MvxViewModel
    {
        public RNThreadPostReplyViewModel()
        {
        }

        public void GoToHome()
        {
            Close(this);
            // Each media and forwarded-item list is replaced with a new empty list, so the Clear
            // calls below act on those fresh lists, while any other holder of the old lists keeps
            // their contents.
            ApiConstants.Global_PhotoPathList = new List<string>();
            ApiConstants.Global_AudioPathList = new List<string>();
            ApiConstants.Global_VideoPathList = new List<string>();
            ApiConstants.Global_SelectedFwdMyReportsList = new List<int>();
            ApiConstants.Global_SelectedFwdUPrescriptionList = new List<int>();

            ApiConstants.Global_SelectedFwdMyReportsList.Clear();
            ApiConstants.Global_SelectedFwdUPrescriptionList.Clear();

            ApiConstants.RN_NewThread_Message = "";
            ApiConstants.RN_NewThread_Title = "";
            ShowViewModel<MainViewModel>();
        }

        #region Event
        public delegate void FabClickDoneEvent(object sender, EventArgs args);
        /// <summary>
        /// Static event, so every instance shares one subscriber list.
        /// </summary>
        public static event FabClickDoneEvent FabClickDone;
        protected virtual void OnFabClickDone()
        {
            FabClickDone?.Invoke(this, EventArgs.Empty);
        }
        public void CallForView()
        {
            OnFabClickDone();
        }
        #endregion
    }
}
