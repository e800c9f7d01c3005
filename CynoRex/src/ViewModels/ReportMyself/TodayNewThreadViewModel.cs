/*
 * Exposes a static FabClickDone event that the view raises through CallFromView, with this view
 * model as sender and EventArgs.Empty as arguments. GoToHome shows MainViewModel.
 */
using System;
using System.Runtime.CompilerServices;


using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using PCLStorage;

using CynoRex.PCLUtils;
using CynoRex.Models.WebApiModelAsync;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.Tables;

using CynoRex.Services.WebApi.WebApiInterfaces;
using CynoRex.ViewModels.Base;

namespace CynoRex.ViewModels.ReportMyself
{
    public class TodayNewThreadViewModel : MvxViewModel
    {

        public void GoToHome()
        {
                ShowViewModel<MainViewModel>();
        }

        /// <summary>
        /// Because the event is static, handlers stay attached across instances until they
        /// unsubscribe.
        /// </summary>
        public static event FabClickDoneEvent FabClickDone;

        public delegate void FabClickDoneEvent(object sender, EventArgs args);

        protected virtual void OnFabClickDone()
        {

            FabClickDone?.Invoke(this, EventArgs.Empty);

        }

        public void CallFromView()
        {
            OnFabClickDone();
        }

    }
}
