/*
 * View model for the doctor search results screen. It navigates to the doctor profile, back to the
 * search screen, home, or to an add-doctor popup. Before opening a profile, it can record this
 * screen as the origin in a shared static string. Each command is created on first read and reused
 * after that.
 */
using System.Windows.Input;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.WebApi.WebApiInterfaces;
using CynoRex.ViewModels.Base;
using MvvmCross.Core.ViewModels;

namespace CynoRex.ViewModels
{
    public class MyDoctorsSearchResultViewModel : MvxViewModel
    {
        public void MyDoctorsListClickFromView()
        {
          // Stores this class's name in a static field, so the value outlives this instance and is
          // visible to any code that reads it.
          ApiConstants.DoctorProfileOnline="MyDoctorsSearchResultViewModel";

        }
        public void GotoDocProfile()
        {
           ShowViewModel<MyDoctorsProfileViewModel>();

        }

        MvxCommand _goBackToHome;
        public ICommand GoBackToHomeCommand
        {
            get
            {

                // The null-coalescing assignment keeps one command per instance instead of
                // building a new one on every read.
                _goBackToHome = _goBackToHome ?? new MvxCommand(GoToHome);
                return _goBackToHome;

            }
        }
        public void GoToHome()
        {
            // Empties the shared origin flags before going home, so screens opened later do not
            // act on where this trip started.
            ApiConstants.DoctorCheckedFromUploadPrescriptionOtherDoctors = "";
            ApiConstants.DoctorCheckedFromMyMedicineOtherDoctors = "";
            ApiConstants.FromEdit = "";
            ApiConstants.FromDoctorSearch = "";
            ShowViewModel<MainViewModel>();

        }
        MvxCommand _goBackToBackCommand;
        public ICommand GoBackToSearchCommand
        {
            get
            {
                
                _goBackToBackCommand = _goBackToBackCommand ?? new MvxCommand(BackToMyDoctorsSearchCommand);
                return _goBackToBackCommand;

            }
        }
        public void BackToMyDoctorsSearchCommand() 
        {
             ShowViewModel<MyDoctorsSearchViewModel>();
        }

        public ILastRefreshDBServices _lastrefreshDBServices;
        public IUserInfoApiServices _userlogindetailsAPIservices;
        
        public MyDoctorsSearchResultViewModel(ILastRefreshDBServices lastrefreshDBServices, IUserInfoApiServices userlogindetailsAPIservices)
		{
			_lastrefreshDBServices = lastrefreshDBServices;
            _userlogindetailsAPIservices = userlogindetailsAPIservices;
		}
        public void AddDoctorifNoresults()
        {
            ShowViewModel<PopupAddUserDoctorViewModel>();
        }
      
    }
}
