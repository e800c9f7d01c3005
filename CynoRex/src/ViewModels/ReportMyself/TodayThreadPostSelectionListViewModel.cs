/*
 * View model whose only behaviour is a back command. The command closes this view model, raises
 * the static ClickEventHandler and then shows MainViewModel, in that order. This ClickEventHandler
 * belongs to this class and is separate from the event of the same name declared on
 * TodayPostByThreadViewModel.
 */
using System;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using CynoRex.Models;
using CynoRex.Services;
using CynoRex.PCLUtils;
using System.Windows.Input;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using CynoRex.ViewModels.Base;

namespace CynoRex.ViewModels.ReportMyself
{
    public class TodayThreadPostSelectionListViewModel : MvxViewModel
    {

        #region Constructor
        public TodayThreadPostSelectionListViewModel()

        {

        }
        #endregion

        #region [Command methods]
        private MvxCommand _gobackCommand;
        /// <summary>
        /// Created on first access and reused afterwards, and runs BackCommandClick.
        /// </summary>
        public ICommand SeekopinionBackCommand
        {
            get
            {
                _gobackCommand = _gobackCommand ?? new MvxCommand(BackCommandClick);
                return _gobackCommand;
            }
        }

        private void BackCommandClick()
        {
            Close(this);
            // Subscribers are notified after the close but before MainViewModel is shown.
            CallFromView();
            ShowViewModel<MainViewModel>();
        }
        #endregion

        #region global variable
        public delegate void ClickEvent(object sender, EventArgs args);
        /// <summary>
        /// Static, so a handler attached by any view receives events from every instance.
        /// </summary>
        public static event ClickEvent ClickEventHandler;
        protected virtual void OnClickEventLoader()
        {
            // Raising the event with no subscribers does nothing.
            if (ClickEventHandler != null)
                ClickEventHandler(this, EventArgs.Empty);

        }
        #endregion

        #region Calling Events
        public void CallFromView()
        {
            OnClickEventLoader();


        }
        #endregion

    }

}
