/*
 * Loads one pharmacy's details from the local database, using the shared ApiConstants.pharmaID as
 * the key, and exposes them as bindable properties for a popup. The constructor starts fromdb
 * without awaiting it, so the properties stay null until the query completes. profileBinding then
 * fills them from the first returned row and also writes that row's image name back into
 * ApiConstants for other screens to read. The Close and OffersClick commands leave by showing
 * another view model rather than closing this one.
 */
using System;
using System.Collections.Generic;
using MvvmCross.Core.ViewModels;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.Tables;
using System.Windows.Input;
using CynoRex.ViewModels.OrderMedicines;

namespace CynoRex.ViewModels
{
    public class PopupPharmacyDetailsViewModel : MvxViewModel
    {
        /// <summary>
        /// Injected data source; it is read once, by fromdb.
        /// </summary>
        private readonly IPharmacyDBServices _hsPharmacyDBServices;

        public ICommand Close
        {
            get
            {
                // Created on first access and cached, so every binding receives the same command
                // instance.
                _CloseCommand = _CloseCommand ?? new MvxCommand(Closecommand);
                return _CloseCommand;
            }
        }
        public void Closecommand()
        {
            ShowViewModel<OrderRespondedDetailsViewModel>();
        }
        public ICommand OffersClick
        {
            get
            {
                _OffersCommand = _OffersCommand ?? new MvxCommand(this.OffersCommand);
                return _OffersCommand;
            }
        }
        /// <summary>
        /// The offers popup reads the same ApiConstants.pharmaID, so it lists offers for the
        /// pharmacy shown here.
        /// </summary>
        public void OffersCommand()
        {
            ShowViewModel<PopupShowOffersViewModel>();
        }
        private MvxCommand _CloseCommand, _OffersCommand;

        // Pharmacy Name
        private string _PharmacyName;
        public string PharmacyName
        {
            get { return _PharmacyName; }
            // Raising the change notification is what lets the view update when fromdb finishes
            // after construction.
            set { _PharmacyName = value; RaisePropertyChanged(() => PharmacyName); }
        }

        private string _Location;
        public string Location
        {
            get { return _Location; }
            set { _Location = value; RaisePropertyChanged(() => Location); }
        }

        private string _PharmacyTimings;
        public string PharmacyTimings
        {
            get { return _PharmacyTimings; }
            set { _PharmacyTimings = value; RaisePropertyChanged(() => PharmacyTimings); }
        }

        private string _ImageUrl;
        public string ImageUrl
        {
            get { return _ImageUrl; }
            set { _ImageUrl = value; RaisePropertyChanged(() => ImageUrl); }
        }

        private string _Address;
        public string Address
        {
            get { return _Address; }
            set { _Address = value; RaisePropertyChanged(() => Address); }
        }

        private string _AboutUs;
        public string AboutUs
        {
            get { return _AboutUs; }
            set { _AboutUs = value; RaisePropertyChanged(() => AboutUs); }
        }

        /// <summary>
        /// The query result replaces this list; only element 0 is ever read.
        /// </summary>
        private List<Pharmacydetailsresponded> _Pharmacydetailsresponded = new List<Pharmacydetailsresponded>();

        public PopupPharmacyDetailsViewModel(IPharmacyDBServices hsPharmacyDBServices)
        {
            _hsPharmacyDBServices = hsPharmacyDBServices;

            // Not awaited: the constructor returns before the data arrives.
            fromdb();
        }

        public async void fromdb()
        {
            _Pharmacydetailsresponded = await _hsPharmacyDBServices.GetPharmacydetailsrespondedFromDBbyID(ApiConstants.pharmaID);
            // Guards profileBinding's [0] indexing; if no rows come back, every display property
            // stays null.
            if (_Pharmacydetailsresponded.Count > 0)
            {
                profileBinding();
            }
        }

        public void profileBinding()
        {
            PharmacyName = _Pharmacydetailsresponded[0].pharmacyName;
            Location = _Pharmacydetailsresponded[0].Locality;
            ImageUrl = _Pharmacydetailsresponded[0].PharmacyPhotolocalfilepath;
            Address = _Pharmacydetailsresponded[0].Address;
            AboutUs = _Pharmacydetailsresponded[0].Description;
            // Is24Hours takes precedence over the times. For example, FromTime "9 AM" and ToTime
            // "9 PM" give "9 AM - 9 PM", but "24 Hours" when the flag is true.
            if (_Pharmacydetailsresponded[0].Is24Hours)
            {
                PharmacyTimings = "24 Hours";
            }
            else
            {
                PharmacyTimings = _Pharmacydetailsresponded[0].FromTime + " - " + _Pharmacydetailsresponded[0].ToTime;
            }
            // Side effect on shared global state: other screens read the image name from here.
            ApiConstants.PharmaFullimgname = _Pharmacydetailsresponded[0].ImageName;
        }
    }
}
