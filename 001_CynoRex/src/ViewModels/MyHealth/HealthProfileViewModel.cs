using MvvmCross.Core.ViewModels;

namespace CynoRex.ViewModels.MyHealth
{
    /// <summary>
    /// The menu's "my health": each command opens one of the health records.
    /// </summary>
    public class HealthProfileViewModel : MvxViewModel
    {
        public IMvxCommand ShowBloodPressure
        {
            get { return new MvxCommand(ShowBloodPressureExecuted); }
        }
        private void ShowBloodPressureExecuted()
        {
            ShowViewModel<AddBloodPressureViewModel>();
        }

        public IMvxCommand ShowBMI
        {
            get { return new MvxCommand(ShowBMIExecuted); }
        }
        private void ShowBMIExecuted()
        {
            ShowViewModel<AddUpdateBMIViewModel>();
        }

        public IMvxCommand ShowBloodSugar
        {
            get { return new MvxCommand(ShowBloodSugarExecuted); }
        }
        private void ShowBloodSugarExecuted()
        {
            ShowViewModel<AddDiabeticViewModel>();
        }

        public IMvxCommand ShowCholesterol
        {
            get { return new MvxCommand(ShowCholesterolExecuted); }
        }
        private void ShowCholesterolExecuted()
        {
            ShowViewModel<AddCholesterolViewModel>();
        }

        public IMvxCommand ShowAllergies
        {
            get { return new MvxCommand(ShowAllergiesExecuted); }
        }
        private void ShowAllergiesExecuted()
        {
            ShowViewModel<AddAllergiesViewModel>();
        }

        public IMvxCommand ShowHealthToday
        {
            get { return new MvxCommand(ShowHealthTodayExecuted); }
        }
        private void ShowHealthTodayExecuted()
        {
            ShowViewModel<MyHealthTodayDashboardViewModel>();
        }
    }
}
