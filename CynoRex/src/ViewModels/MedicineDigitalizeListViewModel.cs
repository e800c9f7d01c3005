/*
 * Loads the medicine schedule entries for the medicine id held in shared constants, splits them
 * into two filtered lists, and publishes the narrower list to a shared static. Two lazily created
 * commands navigate to other view models.
 */
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.Services.DataBase.Tables;
using CynoRex.ViewModels.Base;
using MvvmCross.Core.ViewModels;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace CynoRex.ViewModels
{
    public class MedicineDigitalizeListViewModel : MvxViewModel
    {
        private MvxCommand _goBackToHome;
        private MvxCommand _goBackToBackCommand;

        public List<addmedicineschedule> MedicineListItem = new List<addmedicineschedule>();
        public List<addmedicineschedule> MedicineListItem_Removed = new List<addmedicineschedule>();

        private IUserDoctorDBServices _IUserDoctorDBServices;

        public async void GetMyPrescriptionslistbyMyPresId()
        {
            // The lookup key comes from shared static state, not from a parameter.
            MedicineListItem_Removed = UserDoctorDBServices.getmyrxregularrxsoswithMIdForPharmacy(PCLUtils.ApiConstants.MyMedicineId);
            // Deleted entries are dropped first, so an Inactive entry stays here but is excluded
            // from the next list.
            MedicineListItem_Removed = MedicineListItem_Removed.Where(x => x.StatusID != (int)PCLUtils.StatusType.Delete).ToList();
            MedicineListItem = MedicineListItem_Removed.Where(x => x.StatusID != (int)PCLUtils.StatusType.Inactive).ToList();
            // Other code reading this constant gets the same list instance.
            PCLUtils.ApiConstants.MedicineListItemApiConstant = MedicineListItem;
        }

        public MedicineDigitalizeListViewModel(IUserDoctorDBServices iUserDoctorDBServices)
        {
            _IUserDoctorDBServices = iUserDoctorDBServices;
            // The lists are filled as soon as the view model is constructed.
            GetMyPrescriptionslistbyMyPresId();
        }
 
        public ICommand GoBackToHomeCommand
        {
            get
            {
                // Created on first access and reused on later gets.
                _goBackToHome = _goBackToHome ?? new MvxCommand(GoToHome);
                return _goBackToHome;
            }
        }
        public void GoToHome()
        {
            ShowViewModel<MainViewModel>();
        }
        public ICommand GoBackToBackCommand
        {
            get
            {
                _goBackToBackCommand = _goBackToBackCommand ?? new MvxCommand(BackToMyScheduleCommand);
                return _goBackToBackCommand;
            }
        }
        public void BackToMyScheduleCommand()
        {
            ShowViewModel<PharmacyListViewModel>();
        }
    }
}
