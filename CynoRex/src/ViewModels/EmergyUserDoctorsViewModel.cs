/*
 * Emergency doctors screen: it lists stored doctors that have a contact number and opens the phone
 * dialer for the one that is tapped. The list stays empty until GetUserDoctorsfromDB is called,
 * because the constructor only stores the database service. Home opens the main screen and Back or
 * Cancel open the emergencies screen, and unlike the contacts screen neither closes this one
 * first.
 */
using System;
using System.Windows.Input;
using MvvmCross.Core.ViewModels;
using System.Collections.Generic;
using CynoRex.Services.DataBase.Tables;
using System.Linq;
using Newtonsoft.Json;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.DBServices;



namespace CynoRex.ViewModels
{
    public class EmergyUserDoctorsViewModel : MvxViewModel
    {
        private MvxCommand _goBackToHome;
        private MvxCommand _goBack;
        private MvxCommand _goCancel;
        /// <summary>
        /// Typed command whose parameter is the tapped list row.
        /// </summary>
        private MvxCommand<userdoctorlist> _CallDoctorNowClickCommand;    

        readonly IUserDoctorDBServices _userDoctorDBservices;
        public ICommand HomeIconclick
        {
            get
            {
                this._goBackToHome = _goBackToHome ?? new MvxCommand(GoToHome);
                return this._goBackToHome;
            }
        }

        public void GoToHome()
        {
            ShowViewModel<Base.MainViewModel>(); 
        }

        public ICommand BackIconclick
        {
            get
            {
                this._goBack = _goBack ?? new MvxCommand(Goback);
                return this._goBack;
            }
        }


        public ICommand Cancelclick
        {
            get
            {
                // Cancel and Back both run Goback.
                this._goCancel = _goCancel ?? new MvxCommand(Goback);
                return this._goCancel;
            }
        }

        public void Goback()
        {
            ShowViewModel<EmergenciesViewModel>();
        }

        //GetUserDetailsfromDB
        public List<userdoctorlist> _getUserDoctorsfromDB = new List<userdoctorlist>();

        public List<userdoctorlist> EmergencyDoctorsfromDB
        {
            get { return _getUserDoctorsfromDB; }
            set
            {
                _getUserDoctorsfromDB = value;
                RaisePropertyChanged(() => EmergencyDoctorsfromDB);
            }
        }

        public ICommand CallDoctorNowClick
        {
            get
            {
                // The tapped doctor's number is handed to the dialer, started from the application
                // context, which needs a new task.
                _CallDoctorNowClickCommand = _CallDoctorNowClickCommand ?? new MvxCommand<userdoctorlist>((userdoctorlist itemvalue) =>
                {
                    // A null contactNumber makes the URI just "tel:". ActionDial only opens the
                    // dialer with the number filled in; the user still places the call.
                    Android.Net.Uri number = Android.Net.Uri.Parse("tel:" + itemvalue.contactNumber);
                    Android.Content.Intent callIntent = new Android.Content.Intent(Android.Content.Intent.ActionDial, number);
                    Android.App.Application.Context.StartActivity(callIntent.AddFlags(Android.Content.ActivityFlags.NewTask));
                });
                return _CallDoctorNowClickCommand;
            }
        }

        public EmergyUserDoctorsViewModel(IUserDoctorDBServices userDoctorDBservices)
        {
            _userDoctorDBservices = userDoctorDBservices;
        }

        /// <summary>
        /// async void, so callers cannot await it. Both assignments raise a change notification, so
        /// views first see the full list and then the filtered one.
        /// </summary>
        public async void GetUserDoctorsfromDB()
        {
            EmergencyDoctorsfromDB = await _userDoctorDBservices.getuserdoctorlistfromDB();
            // Drops rows whose number is the empty string; rows with a null number pass the filter
            // and stay in the list.
            EmergencyDoctorsfromDB = EmergencyDoctorsfromDB.Where(t => t.contactNumber != "").ToList();
        }
    }
}
