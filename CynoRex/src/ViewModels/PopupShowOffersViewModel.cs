/*
 * Lists the offers for the pharmacy whose id is in ApiConstants.pharmaID, loaded from the local
 * database when the view model is constructed. Close returns to the pharmacy details popup by
 * showing it again, which runs that popup's own database load.
 */
using System;
using System.Collections.Generic;
using MvvmCross.Core.ViewModels;
using CynoRex.Services.DataBase.DBInterfaces;
using System.Windows.Input;
using CynoRex.Services.DataBase.Tables;
using CynoRex.PCLUtils;

namespace CynoRex.ViewModels
{
    public class PopupShowOffersViewModel : MvxViewModel
    {
        public ICommand Close
        {
            get
            {
                _CloseCommand = _CloseCommand ?? new MvxCommand(Closecommand);
                return _CloseCommand;
            }
        }
        public void Closecommand()
        {
            ShowViewModel<PopupPharmacyDetailsViewModel>();
        }
        private MvxCommand _CloseCommand;

        private readonly IPharmacyDBServices _hsPharmacyDBServices;
        /// <summary>
        /// The setter's notification refreshes the bound list when fromdb replaces the initially
        /// empty list.
        /// </summary>
        public List<pharmacyofferdetails> pharmacyofferdetailsFromDB { get { return _Getpharmacyofferdetails; } set { _Getpharmacyofferdetails = value; RaisePropertyChanged(() => pharmacyofferdetailsFromDB); } }

        private List<pharmacyofferdetails> _Getpharmacyofferdetails = new List<pharmacyofferdetails>();
        public PopupShowOffersViewModel(IPharmacyDBServices hsPharmacyDBServices)
        {
            _hsPharmacyDBServices = hsPharmacyDBServices;

            // Not awaited, so the list is empty until the query returns.
            fromdb();
        }

        public async void fromdb()
        {
            pharmacyofferdetailsFromDB = await _hsPharmacyDBServices.GetpharmacyofferdetailsFromDBbyID(ApiConstants.pharmaID);
        }
    }
}
