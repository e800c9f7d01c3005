/*
 * A view model with an empty constructor whose only action opens the main view model.
 */
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform.IoC;
using MvvmCross.Platform;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Plugin.Connectivity;
using MvvmCross.Plugins.Messenger;

using CynoRex.ViewModels.Base;
using CynoRex.PCLUtils;

using CynoRex.Services.DataBase.DBServices;
using CynoRex.Core;
using CynoRex.Models;
using CynoRex.Services.DataBase.Tables;

namespace CynoRex.ViewModels
{
    public class MyDoctorContactViewModel : MvxViewModel
    {

        public MyDoctorContactViewModel()

        {
           
        }
        /// <summary>
        /// Opens MainViewModel through ShowViewModel without closing this view model first.
        /// </summary>
        public void GoToHome()
        {
            ShowViewModel<MainViewModel>();
        }
        
    }
}
