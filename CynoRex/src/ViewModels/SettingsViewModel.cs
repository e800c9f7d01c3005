/*
 * A menu whose three commands each open one settings screen: change PIN, change login id or
 * medicine timings. Each command is created on the first read of its property and reused
 * afterwards. Only the PIN entry sets a flag in ApiConstants, and no entry reads or writes other
 * shared state.
 */
using System.Windows.Input;
using MvvmCross.Core.ViewModels;
using CynoRex.Models;
using CynoRex.Services.WebApi;
using CynoRex.Services.DataBase;
using CynoRex.PCLUtils;
using Newtonsoft.Json.Linq;
using CynoRex.ViewModels.Medicines;
using CynoRex.ViewModels.Prescriptions;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.WebApi.WebApiInterfaces;

namespace CynoRex.ViewModels
{
    /// <summary>
    /// Settings menu; each entry closes this screen before showing its target, so Back does not
    /// return here.
    /// </summary>
    public class SettingsViewModel : MvxViewModel
    {
        #region Commands
        private MvxCommand _goSettingschangepin;
        public System.Windows.Input.ICommand GotoChangePin
        {
            get
            {
                // Created lazily on the first read; later reads return the same command instance.
                _goSettingschangepin = _goSettingschangepin ??
                    new MvxCommand(GotoChangePinlayout);
                return _goSettingschangepin;
            }
        }
        /// <summary>
        /// FromSettings stays "Yes" after the PIN screen opens, because nothing here resets it.
        /// </summary>
        public void GotoChangePinlayout()
        {
            // Set before navigating so the PIN screen can tell it was opened from settings.
            ApiConstants.FromSettings = "Yes";
            Close(this);
            ShowViewModel<ChangePinViewModel>();
        }
        #endregion
        
        #region Commands
        private MvxCommand _goSettingschangeLoginID;
        public System.Windows.Input.ICommand GotoChangeLoginID
        {
            get
            {
                _goSettingschangeLoginID = _goSettingschangeLoginID ??
                    new MvxCommand(GotoChangeLoginIDlayout);
                return _goSettingschangeLoginID;
            }
        }
        public void GotoChangeLoginIDlayout()
        {
            // Unlike the PIN entry, this one sets no FromSettings flag, so
            // ApiConstants.FromSettings keeps whatever value it had.
            Close(this);
            ShowViewModel<ChangeLoginIDViewModel>();
        }
        #endregion

        #region Commands
        private MvxCommand _gotoMyMedicineTimings;
        public System.Windows.Input.ICommand GotoMyMedicineTimings
        {
            get
            {
                _gotoMyMedicineTimings = _gotoMyMedicineTimings ??
                    new MvxCommand(GotoMyMedicineTimingslayout);
                return _gotoMyMedicineTimings;
            }
        }
        public void GotoMyMedicineTimingslayout()
        {
            Close(this);
            // Opened with no parameters and with no ApiConstants changes.
            ShowViewModel<UserMedicineScheduleTimingsViewModel>();
        }
        #endregion
    }
}
