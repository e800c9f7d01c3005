/*
 * Backs a screen listing the user's doctors: the constructor fills MyDoctorsfromDB from the local
 * database, and commands drive navigation. Opening a doctor's profile goes through
 * LoadingViewModel with a "DoctorProfile" parameter, while the doctor's id travels in static
 * ApiConstants state. Adding a doctor sets a static flag and then shows the search screen. The
 * commands are built lazily and cached in fields.
 */
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.WebApi.WebApiInterfaces;
using CynoRex.ViewModels.Base;
using MvvmCross.Core.ViewModels;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Windows.Input;

namespace CynoRex.ViewModels
{
    public class MyDoctorsViewModel : MvxViewModel
    {
        #region GoAway_Properties
        /// <summary>
        /// Created on first read of the property and then reused, so every binding gets the same
        /// command instance.
        /// </summary>
        MvxCommand _goBackToHome;
        public ICommand GoBackToHomeCommand
        {
            get
            {
                _goBackToHome = _goBackToHome ?? new MvxCommand(GoToHome);
                return _goBackToHome;
            }
        }

        public void GoToHome()
        {
            ShowViewModel<MainViewModel>();
        }

        MvxCommand _goAddNewDoctorCommand;
        public ICommand GoAddNewDoctorCommand
        {
            get
            {
                _goAddNewDoctorCommand = _goAddNewDoctorCommand ?? new MvxCommand(GoAddNewDoctor);
                return _goAddNewDoctorCommand;
            }
        }

        public void GoAddNewDoctor()
        {
            // Static state, so the flag stays set after this view model is gone.
            ApiConstants.FromDoctorSearch = "Yes";

            ShowViewModel<MyDoctorsSearchViewModel>();
        }

        /// <summary>
        /// Starts as an empty list so bindings see no items, not null, before the constructor
        /// assigns the loaded data.
        /// </summary>
        private List<userdoctorlist> _getMyDoctorsfromDB = new List<userdoctorlist>();
        public List<userdoctorlist> MyDoctorsfromDB
        {
            get
            {
                return this._getMyDoctorsfromDB;
            }
            set
            {
                this._getMyDoctorsfromDB = value;
                // Bindings are notified only when the whole list is replaced; changes to the
                // list's items raise nothing.
                RaisePropertyChanged(() => MyDoctorsfromDB);
            }
        }
        #endregion

        #region My_Doctors_List_Properties
        MvxCommand<userdoctorlist> _MyDoctorsClickCommand;
        public ICommand MyDoctorsListClickCommand
        {
            get
            {
                _MyDoctorsClickCommand = _MyDoctorsClickCommand ?? new MvxCommand<userdoctorlist>(MyDoctorsListClick);
                return _MyDoctorsClickCommand;
            }
        }

        /// <summary>
        /// Unlike the command path, this leaves ApiConstants.DoctorID unchanged, so the profile
        /// opened depends on whichever id was set last.
        /// </summary>
        public void MyDoctorsListClickFromView()
        {
            Dictionary<string, string> settings = new Dictionary<string, string>();
            settings.Add("DoctorProfile", "DoctorProfile");
            ShowViewModel<LoadingViewModel>(settings);
        }

        /// <summary>
        /// A null item throws on the id read before any navigation happens.
        /// </summary>
        void MyDoctorsListClick(userdoctorlist item)
        {
            ApiConstants.DoctorID = item.doctorid;
            Dictionary<string, string> settings = new Dictionary<string,string>();
            settings.Add("DoctorProfile", "DoctorProfile");
            ShowViewModel<LoadingViewModel>(settings);
        }
        #endregion My_Doctors_List_Properties

        #region Dependency_Injection
        private readonly IUserInfoApiServices _userInfoAPIservices;
        private readonly ILastRefreshDBServices _lastrefreshDBServices;
        private readonly IUserDoctorDBServices _userDoctorDetailsDBServices;

        public MyDoctorsViewModel(IUserDoctorDBServices UserDoctorDetailsDBServices, ILastRefreshDBServices lastrefreshDBServices,
            IUserInfoApiServices userUserInfoAPIservices)
        {
            this._userInfoAPIservices = userUserInfoAPIservices;
            this._lastrefreshDBServices = lastrefreshDBServices;
            this._userDoctorDetailsDBServices = UserDoctorDetailsDBServices;
            // Result blocks the constructor until the database task finishes; a failed task throws
            // an AggregateException and the view model is not created.
            MyDoctorsfromDB = _userDoctorDetailsDBServices.getuserdoctorlistfromDB().Result;
        }
        #endregion
    }
}
