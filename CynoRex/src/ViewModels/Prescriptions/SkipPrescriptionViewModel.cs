/*
 * Offers two bindable exits from this screen: skipping closes it and shows the prescriptions list,
 * while continuing clears a shared schedule value, closes it and shows the
 * add-medicine-for-schedule screen.
 */
using System.Windows.Input;
using CynoRex.PCLUtils;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Location;
using System.Net.Http;
using Newtonsoft.Json;
using Plugin.Connectivity;
using MvvmCross.Plugins.Sqlite;
using Plugin.Connectivity.Abstractions;
using MvvmCross.Platform;
using CynoRex.ViewModels.Medicines;

namespace CynoRex.ViewModels.Prescriptions
{
	public class SkipPrescriptionViewModel:MvxViewModel
	{
        private MvxCommand _SkipClickCommand;
        public ICommand SkipClickCommand
        {
            get
            {
                // Built on first read and then reused, so every binding gets the same command
                // instance.
                _SkipClickCommand = _SkipClickCommand ?? new MvxCommand(SkipClick);
                return _SkipClickCommand;
            }
        }
        private void SkipClick()
        {
            // Closing before showing keeps this screen from staying behind the next one.
            Close(this);
            ShowViewModel<MyPrescriptionsViewModel>();

        }

        private MvxCommand _NextSubmitClickCommand;
        public ICommand NextubmitClickCommand
        {
            get
            {
                _NextSubmitClickCommand = _NextSubmitClickCommand ?? new MvxCommand(NextSubmit);
                return _NextSubmitClickCommand;
            }
        }

        private void NextSubmit(){

            // Cleared before navigating, so the next view model finds nothing left from an earlier
            // pass.
            ApiConstants.AddMedicineForScheduledate = "";
            Close(this);
            ShowViewModel<AddMedicineforScheduleViewModel>();
        }

	}
}
