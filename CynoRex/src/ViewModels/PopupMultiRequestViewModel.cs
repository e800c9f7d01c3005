/*
 * Backs a yes/no popup asking whether to send to other pharmacies. Yes opens the pharmacy list; No
 * returns to the request history or to the prescriptions screen, depending on a static
 * ApiConstants flag. The prompt text is set once in the constructor.
 */
using System.Windows.Input;
using CynoRex.PCLUtils;
using MvvmCross.Core.ViewModels;
using Newtonsoft.Json.Linq;
using CynoRex.Services.WebApi.WebApiServices;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.DataBase.DBInterfaces;
using System.Net.Http;
using CynoRex.ViewModels;
using CynoRex.ViewModels.Prescriptions;

namespace CynoRex.ViewModels
{
    public class PopupMultiRequestViewModel :  MvxViewModel
    {
        #region Commands and Properties
        private MvxCommand _DYWTAMPharmaciesYes;
        public ICommand DYWTAMPharmaciesYes
        {
            get
            {
                // Created on first read and cached, so the view keeps one command instance.
                _DYWTAMPharmaciesYes = _DYWTAMPharmaciesYes ?? new MvxCommand(DYWTAMPharmaciesYesClick);
                return _DYWTAMPharmaciesYes;
            }
        }
        private MvxCommand _DYWTAMPharmaciesNo;
        public ICommand DYWTAMPharmaciesNo
        {
            get
            {
                _DYWTAMPharmaciesNo = _DYWTAMPharmaciesNo ?? new MvxCommand(DYWTAMPharmaciesNoClick);
                return _DYWTAMPharmaciesNo;
            }
        }


        private string _DYWTAMPharmacies;
        public string DYWTAMPharmacies
        {
            get
            { return _DYWTAMPharmacies; }
            set
            {
                _DYWTAMPharmacies = value;
                RaisePropertyChanged(() => DYWTAMPharmacies);
            }
        }
        #endregion

        /// <summary>
        /// Yes always opens the pharmacy list, whatever screen opened the popup.
        /// </summary>
        public void DYWTAMPharmaciesYesClick() {
            ShowViewModel<PharmacyListViewModel>();
        }

        public void DYWTAMPharmaciesNoClick()
        {
            // Only the exact string "Yes" counts; any other value, including null, goes to the
            // prescriptions screen.
            if (ApiConstants.FromRequestHistory == "Yes")
            {
                ShowViewModel<RequestHistoryViewModel>();
            }
            else
            {
                ShowViewModel<MyPrescriptionsViewModel>();
            }

        }

        public PopupMultiRequestViewModel()
        {
            // Setting the property raises a change notification, so a view that binds later still
            // reads this text.
            DYWTAMPharmacies = "Do you want to send to other Pharmacies ";
        }

    }
}
