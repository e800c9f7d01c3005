/*
 * Holds no state and offers one navigation action: GoToHome closes this view model and then asks
 * MvvmCross to show MainViewModel, so the current screen is dismissed before the home screen is
 * requested.
 */
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Color;
using MvvmCross.Plugins.Messenger;
using CynoRex.ViewModels.Base;

#region Support services Plugit

using System.Net.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using MvvmCross.Platform.IoC;
using Plugin.Connectivity;

#endregion
namespace CynoRex.ViewModels
{
    public class CustomFromContactsViewModel : MvxViewModel
    {
        public CustomFromContactsViewModel()
        {
        }

        #region Navigation MEthod to Home
        public void GoToHome()
        {
            Close(this);
            ShowViewModel<MainViewModel>();
        }
        #endregion
    }
}
