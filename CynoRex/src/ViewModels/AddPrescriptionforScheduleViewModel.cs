/*
 * Holds the injected user-doctor database service and an empty prescription list for adding a
 * prescription to a schedule; it defines no commands or loading steps.
 */
using System.Collections.Generic;


using MvvmCross.Core.ViewModels;
using MvvmCross.Platform.IoC;
using MvvmCross.Platform;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


using CynoRex.ViewModels.Base;

using CynoRex.Services.DataBase.DBServices;
using CynoRex.PCLUtils;
using CynoRex.Models;
using CynoRex.Models.WebApiModelAsync;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.ViewModels;
using CynoRex.Services.WebApi.WebApiServices;
using CynoRex.Services.DataBase.Tables;
using MvvmCross.Plugins.Messenger;

namespace CynoRex.ViewModels
{
    public class AddPrescriptionforScheduleViewModel : MvxViewModel
    {

        #region Page Life Cycle Method
        private readonly IUserDoctorDBServices _userDoctorDetailsDBServices;
        private List<uploadprescription> _getmyPrescriptionsfromDB = new List<uploadprescription>();

        /// <summary>
        /// MvvmCross supplies the service through this constructor. Nothing is loaded here, so the
        /// prescription list stays empty.
        /// </summary>
        public AddPrescriptionforScheduleViewModel(IUserDoctorDBServices userDoctorDetailsDBServices)
        {
            this._userDoctorDetailsDBServices = userDoctorDetailsDBServices;

        }
        #endregion

    }
}
