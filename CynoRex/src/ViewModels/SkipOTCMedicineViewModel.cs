/*
 * Handles the step after a delivery address is picked, where the user either adds OTC medicines or
 * skips them. Three commands route to AddOTCClickMethod, SkipClickMethod and CancelClickMethod.
 * These methods read and clear static ApiConstants flags shared with other view models, then
 * navigate with ShowViewModel. Both forward commands require a non-empty
 * ApiConstants.GooglePalceIdForFinalAddress.
 */
using System.Net.Http;
using System.Windows.Input;
using CynoRex.PCLUtils;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using CynoRex.Services.DataBase.DBInterfaces;
using MvvmCross.Platform;
using Newtonsoft.Json.Linq;
using CynoRex.Services.WebApi.WebApiServices;
using CynoRex.Models;
using MvvmCross.Core;
using CynoRex.Services.WebApi.WebApiInterfaces;

namespace CynoRex.ViewModels
{
    public class SkipOTCMedicineViewModel : MvxViewModel
    {
        #region "Commands"
        MvxCommand _AddOTCClick;
        /// <summary>
        /// The command is built on the first read and cached in _AddOTCClick, so bindings always
        /// get the same instance; SkipClick and CancelClick follow the same pattern.
        /// </summary>
        public ICommand AddOTCClick
        {
            get
            {
                _AddOTCClick = _AddOTCClick ??
                new MvxCommand(AddOTCClickMethod);
                return _AddOTCClick;
            }
        }

        MvxCommand _SkipClick;
        public ICommand SkipClick
        {
            get
            {
                _SkipClick = _SkipClick ??
                new MvxCommand(SkipClickMethod);
                return _SkipClick;
            }
        }

        MvxCommand _CancelClick;
        public ICommand CancelClick
        {
            get
            {
                _CancelClick = _CancelClick ??
                new MvxCommand(CancelClickMethod);
                return _CancelClick;
            }
        }
        #endregion

        #region "commands Functionality"
        public void AddOTCClickMethod()
        {
            // SpecialInstructionViewModel sets this place ID to "" after a successful send, so the
            // next request needs a new address pick; a null value is not equal to "" and passes
            // this check.
            if (ApiConstants.GooglePalceIdForFinalAddress == "")
            {
                ToastMessage("Please select address from list or search in Map");
                return;
            }
            ShowViewModel<Medicines.AddOTCMedicineListSampleViewModel>();
        }

        public void SkipClickMethod()
        {
            if (ApiConstants.GooglePalceIdForFinalAddress == "")
            {
                ToastMessage("Please select address from list or search in Map");
                return;
            }
            ShowViewModel<SpecialInstructionViewModel>();
        }

        public void CancelClickMethod()
        {
            // With both flags "Yes" it clears only FromRequestHistory and opens request history
            // without a toast; with only isFromPharmacyList "Yes" it clears that flag and returns
            // to the pharmacy list; otherwise it goes to the pharmacy profile.
            if (ApiConstants.isFromPharmacyList == "Yes")
            {
                if (ApiConstants.FromRequestHistory == "Yes")
                {
                    ApiConstants.FromRequestHistory = "";
                    ShowViewModel<RequestHistoryViewModel>();
                    return;
                }
                else
                {
                    ApiConstants.isFromPharmacyList = "";
                    ToastMessage("Cancelled");
                    ShowViewModel<PharmacyListViewModel>();
                    return;
                }
            }
            else
            {
                ToastMessage("Cancelled");
                ShowViewModel<PharmacyProfileViewModel>();
                return;
            }
        }

        public void ToastMessage(string error)
        {
            var _errorReporter = Mvx.Resolve<IErrorReporter>();
            _errorReporter.ReportError(error);
        }
        #endregion
    }
}
