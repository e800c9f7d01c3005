/*
 * Drives the home dashboard. On start it downloads three master lists from the web API and stores
 * each one in the local database. It also exposes one command for each dashboard tile, which
 * navigates to that tile's view model. Start is not awaited by the framework, so the tiles can be
 * used while the downloads run, and any failure during them is swallowed.
 */
using System;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.WebApi.WebApiInterfaces;
using MvvmCross.Core.ViewModels;
using Newtonsoft.Json.Linq;

namespace CynoRex.ViewModels.HomeDashboard
{
    /// <summary>
    /// Home dashboard, shown with the side menu by MainViewModel.ShowMenu and by the menu's home
    /// command. Each command opens the first screen of a job that no other screen opens (the
    /// opinion threads list only after a thread is deleted, left or declined).
    /// </summary>
    public class HomeViewModel : MvxViewModel
    {
        /// <summary>
        /// This is the API side of the master downloads in Start, and none of the commands uses it.
        /// </summary>
        private readonly IJalriVikApiServices _jalriVikapiservices;
        /// <summary>
        /// This is the local database side, which receives each downloaded list.
        /// </summary>
        private readonly IJalriVikDBServices _jalriVikdbservices;

        /// <summary>
        /// The MvvmCross container supplies both services when it builds the view model, and it
        /// calls Start only after construction, so both are set before use.
        /// </summary>
        public HomeViewModel(IJalriVikApiServices jalriVikapiservices, IJalriVikDBServices jalriVikdbservices)
        {
            _jalriVikapiservices = jalriVikapiservices;
            _jalriVikdbservices = jalriVikdbservices;
        }

        /// <summary>
        /// Stores the help texts that the lists show while they are empty (GethelpcontentbyScreen),
        /// and the country codes and address types that changing the number and a favourite
        /// address pick from, once the user is signed in.
        /// </summary>
        public override async void Start()
        {
            // Start is async void, so an exception leaving it would go to the synchronization
            // context and could bring down the app; this catch stops a failed download from doing
            // that.
            try
            {
                // The same request body is sent unchanged to all three master calls.
                JObject request = new JObject();
                request.Add("LanguageType", "English");
                // This early RefreshDateTime matches the default in
                // DBHelperServices.LastrefreshDefaultList, so the request asks for every record
                // rather than only the changes since a last refresh.
                request.Add("RefreshDateTime", "2015-01-01");
                request.Add("CountryID", 0);
                request.Add("AddressTypeID", 0);
                // The three downloads run one after another, so if one throws, the calls after it
                // are never made.
                _jalriVikdbservices.InsertHelpContentType(await _jalriVikapiservices.GetAllMastersFromAPISignUPAsync(request, ApiConstants.GetHelpContentMaster));
                _jalriVikdbservices.InsertCountryCodeAsync(await _jalriVikapiservices.GetAllMastersFromAPISignUPAsync(request, ApiConstants.GetCountryCodes));
                _jalriVikdbservices.InsertAddressTypeMastersAsync(await _jalriVikapiservices.GetAllMastersFromAPISignUPAsync(request, ApiConstants.GetAddressTypeMasterList));
            }
            catch (Exception ex)
            {
                // The exception is discarded, and the dashboard keeps whatever masters the
                // database already holds.
                ex.ToString();
            }
        }

        /// <summary>
        /// Each getter builds a new MvxCommand on every read; these commands hold no state, so the
        /// only cost is the allocation.
        /// </summary>
        public IMvxCommand ShowEmergencies
        {
            get { return new MvxCommand(ShowEmergenciesExecuted); }
        }
        private void ShowEmergenciesExecuted()
        {
            // ShowViewModel passes no parameters, so each target screen starts from its own
            // defaults.
            ShowViewModel<EmergenciesViewModel>();
        }

        public IMvxCommand ShowSeekOpinions
        {
            get { return new MvxCommand(ShowSeekOpinionsExecuted); }
        }
        private void ShowSeekOpinionsExecuted()
        {
            // SeekOpinion, Prescriptions, Medicines, Investigations and Notifications are looked
            // up through the enclosing namespaces, and the unqualified targets resolve the same
            // way.
            ShowViewModel<SeekOpinion.SeekOpinionsViewModel>();
        }

        public IMvxCommand ShowOpinionSharing
        {
            get { return new MvxCommand(ShowOpinionSharingExecuted); }
        }
        private void ShowOpinionSharingExecuted()
        {
            ShowViewModel<SeekOpinion.RNThreadForwardUsersListViewModel>();
        }

        public IMvxCommand ShowOpinionFeedback
        {
            get { return new MvxCommand(ShowOpinionFeedbackExecuted); }
        }
        private void ShowOpinionFeedbackExecuted()
        {
            ShowViewModel<SeekOpinion.PendingsFeedbackViewModel>();
        }

        public IMvxCommand ShowMyReports
        {
            get { return new MvxCommand(ShowMyReportsExecuted); }
        }
        private void ShowMyReportsExecuted()
        {
            ShowViewModel<MyReportsListViewModel>();
        }

        public IMvxCommand ShowForwardReports
        {
            get { return new MvxCommand(ShowForwardReportsExecuted); }
        }
        private void ShowForwardReportsExecuted()
        {
            ShowViewModel<FwdReportsListViewModel>();
        }

        public IMvxCommand ShowMyPrescriptions
        {
            get { return new MvxCommand(ShowMyPrescriptionsExecuted); }
        }
        private void ShowMyPrescriptionsExecuted()
        {
            ShowViewModel<Prescriptions.MyPrescriptionsViewModel>();
        }

        public IMvxCommand ShowUploadedPrescriptions
        {
            get { return new MvxCommand(ShowUploadedPrescriptionsExecuted); }
        }
        private void ShowUploadedPrescriptionsExecuted()
        {
            ShowViewModel<UploadPrescriptionListViewModel>();
        }

        public IMvxCommand ShowForwardPrescriptions
        {
            get { return new MvxCommand(ShowForwardPrescriptionsExecuted); }
        }
        private void ShowForwardPrescriptionsExecuted()
        {
            ShowViewModel<Prescriptions.FwdPrescriptionListViewModel>();
        }

        public IMvxCommand ShowMedicines
        {
            get { return new MvxCommand(ShowMedicinesExecuted); }
        }
        private void ShowMedicinesExecuted()
        {
            ShowViewModel<Medicines.MedicinesViewModel>();
        }

        public IMvxCommand ShowFavourites
        {
            get { return new MvxCommand(ShowFavouritesExecuted); }
        }
        private void ShowFavouritesExecuted()
        {
            ShowViewModel<FavouritesListViewModel>();
        }

        public IMvxCommand ShowPharmacyResponses
        {
            get { return new MvxCommand(ShowPharmacyResponsesExecuted); }
        }
        private void ShowPharmacyResponsesExecuted()
        {
            ShowViewModel<PharmacyResponsesListViewModel>();
        }

        public IMvxCommand ShowRequestHistory
        {
            get { return new MvxCommand(ShowRequestHistoryExecuted); }
        }
        private void ShowRequestHistoryExecuted()
        {
            ShowViewModel<RequestHistoryViewModel>();
        }

        public IMvxCommand ShowMedicineDeliveries
        {
            get { return new MvxCommand(ShowMedicineDeliveriesExecuted); }
        }
        private void ShowMedicineDeliveriesExecuted()
        {
            ShowViewModel<MedicineDeliveriesViewModel>();
        }

        public IMvxCommand ShowFindings
        {
            get { return new MvxCommand(ShowFindingsExecuted); }
        }
        private void ShowFindingsExecuted()
        {
            ShowViewModel<Investigations.FAIListViewModel>();
        }

        public IMvxCommand ShowNotifications
        {
            get { return new MvxCommand(ShowNotificationsExecuted); }
        }
        private void ShowNotificationsExecuted()
        {
            ShowViewModel<Notifications.NotifiListViewModel>();
        }

        public IMvxCommand ShowMyDoctors
        {
            get { return new MvxCommand(ShowMyDoctorsExecuted); }
        }
        private void ShowMyDoctorsExecuted()
        {
            ShowViewModel<MyDoctorsViewModel>();
        }
    }
}
