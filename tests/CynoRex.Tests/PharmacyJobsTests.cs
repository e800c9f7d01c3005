using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Android.Widget;
using CynoRex.Models.WebApiModelAsync;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.Tables;
using CynoRex.ViewModels;
using CynoRex.ViewModels.HomeDashboard;
using CynoRex.ViewModels.Medicines;
using CynoRex.ViewModels.Prescriptions;
using CynoRexApi;
using MvvmCross.Droid.Views;
using Xunit;

namespace CynoRex.Tests
{
    /// <summary>Jobs 38-43: ordering a prescription's medicines from pharmacies, their quotes, the order's delivery and feedback.</summary>
    public class PharmacyJobsTests
    {
        private static readonly HttpClient StandIn = new HttpClient { BaseAddress = new Uri(TestApp.Api.Urls.First()) };

        private MvxAndroidViewPresenter _presenter;

        /// <summary>
        /// Signs in a user who lives in Banjara Hills and keeps a prescription of two medicines and a favourite delivery
        /// address on the server, as the prescription and medicine screens (jobs 31, 34) and job 39 leave them; the
        /// location the location step stores is kept on the phone.
        /// </summary>
        private User SignIn(string phone)
        {
            _presenter = TestApp.SignIn(phone);
            var user = TestApp.Server.Users.Find(u => u.Phone == phone);
            (user.Lattitude, user.Longitude) = ("17.4156", "78.4347");
            var prescription = TestApp.Server.Prescriptions.Add(new Prescription { UserId = user.Id, DoctorName = "Asha Rao", HospitalName = "City Care Hospital", ProblemDetails = "Fever" });
            foreach (var name in new[] { "Paracetamol 500", "Cetirizine 10" })
                TestApp.Server.Medicines.Add(new Medicine { UserId = user.Id, MyMedicineId = prescription.Id, MedicineName = name, StartDate = DateTime.Today });
            TestApp.Server.Favourites.Add(new Favourite { UserId = user.Id, AddressTypeID = 1, GooglePlaceID = "place-banjara-hills", Address = "12B, Road No. 3", AddressName = "Banjara Hills" });
            ApiConstants._gbconnection.Insert(new mypharmacylocation { UserID = user.Id, GooglePlaceID = user.PlaceID, Latitude = user.Lattitude, Longitude = user.Longitude, Location = "Hyderabad", Locality = "Banjara Hills" });
            TestApp.Await(() => ApiConstants._gbconnection.Table<HelpContentMaster>().Count(), "the help texts");
            return user;
        }

        /// <summary>From the prescriptions, orders the prescription: searches the pharmacies within km of the user's place.</summary>
        private async Task<PharmacyListViewModel> Search(string km)
        {
            TestApp.Shown<HomeViewModel>().ShowMyPrescriptions.Execute(null);
            var prescriptions = _presenter.Screen<MyPrescriptionsViewModel>();
            await prescriptions.GetMyPrescriptionsAsync();
            prescriptions.OrderNowClickCommand.Execute(prescriptions.MyMedPrescActiveList.Single());
            TestApp.Await(() => ApiConstants._gbconnection.Table<addmedicineschedule>().Count() == 2, "the prescription's medicines");
            var select = _presenter.Screen<SelectMedicinesViewModel>();
            TestApp.Await(() => select.MyPresList.SingleOrDefault(p => p.RadChecked), "the prescription picked, as the screen binds it");
            select.NextClick.Execute(null);
            _presenter.Screen<NoempaneledPharmaciesViewModel>().GoNext();
            var refine = _presenter.Screen<RefineSearchViewModel>();
            TestApp.Await(() => refine.KilometerMaster.Count > 1, "the distances");
            refine.KilometerMasterSelect = refine.KilometerMaster.Single(k => k.title == km + " Km");
            refine.GoSearchCommand.Execute(null);
            var pharmacies = _presenter.Screen<PharmacyListViewModel>();
            pharmacies.GetPharamacyList();
            return pharmacies;
        }

        private static string[] Names(PharmacyListViewModel pharmacies) => pharmacies.MypharmacydetailsfromDB.Select(p => p.PharmacyName).ToArray();

        /// <summary>Ticks the pharmacies named, then sends the request from the summary to the favourite address.</summary>
        private async Task Send(PharmacyListViewModel pharmacies, string instructions, params string[] names)
        {
            foreach (var pharmacy in pharmacies.MypharmacydetailsfromDB.Where(p => names.Contains(p.PharmacyName)))
            {
                pharmacy.IsChecked = true;
                pharmacies.CheckBoxClickCommand.Execute(pharmacy);
            }
            pharmacies.LocationNext.Execute(null);
            var summary = _presenter.Screen<OrderSummaryViewModel>();
            summary.DeliveryAddressCommand.Execute(null);
            var favourites = _presenter.Screen<FavouritesListViewModel>();
            await favourites.GetFavourites();
            favourites.GetMyfavouritesSelect.Execute(favourites.GetMyfavourites.Single());
            _presenter.Screen<OrderSummaryViewModel>().NextCommand.Execute(null);
            _presenter.Screen<SkipOTCMedicineViewModel>().SkipClick.Execute(null);
            var send = _presenter.Screen<SpecialInstructionViewModel>();
            send.SInsRemarks = instructions;
            int toasts = Toast.Shown.Count;
            send.SendClickCommand.Execute(null);
            TestApp.Await(() => Toast.Shown.Skip(toasts).Contains("Request Sent!!"), "the request sent");
        }

        private static string[] Asked(MedicineRequest request) =>
            TestApp.Server.PharmacyQuotes.Where(q => q.RequestId == request.Id).Select(q => TestApp.Server.Pharmacies.Find(p => p.Id == q.PharmacyId).PharmacyName).ToArray();

        [Fact]
        public async Task Job38_ThePrescriptionIsRequestedFromThePharmaciesTickedWithinTheDistance()
        {
            var user = SignIn("9150000001");
            var pharmacies = await Search("5");
            Assert.Equal(new[] { "Lakeside Pharmacy", "Ameerpet Medicals" }, Names(pharmacies));
            await Send(pharmacies, "Ring the bell", "Lakeside Pharmacy", "Ameerpet Medicals");
            _presenter.Screen<MyPrescriptionsViewModel>();
            var request = TestApp.Server.MedicineRequests.Find(r => r.UserId == user.Id);
            Assert.Equal(("12B, Road No. 3", "place-banjara-hills", "Ring the bell"), ( request.DeliveryAddress, request.GooglePlaceID, request.SpecialInstructions));
            Assert.Equal(new[] { "Paracetamol 500", "Cetirizine 10" }, request.Medicines.Select(m => (string)m["MedicineName"]));
            Assert.Equal(new[] { "Lakeside Pharmacy", "Ameerpet Medicals" }, Asked(request));
        }

        [Fact]
        public async Task Job38_ARequestToOnePharmacyOffersTheOthersWhoJoinTheSameRequest()
        {
            var user = SignIn("9150000002");
            var pharmacies = await Search("10");
            Assert.Equal(new[] { "Lakeside Pharmacy", "Hitech Health Store", "Ameerpet Medicals", "Station Road Chemists" }, Names(pharmacies));
            await Send(pharmacies, "", "Ameerpet Medicals");
            var popup = _presenter.Screen<PopupMultiRequestViewModel>();
            Assert.IsType<Droid.Views.PopupMultiRequestView>(_presenter.CurrentScreen.Activity);
            var request = TestApp.Server.MedicineRequests.Find(r => r.UserId == user.Id);
            Assert.Equal(new[] { "Ameerpet Medicals" }, Asked(request));
            popup.DYWTAMPharmaciesYes.Execute(null);
            await Send(_presenter.Screen<PharmacyListViewModel>(), "", "Lakeside Pharmacy", "Hitech Health Store");
            _presenter.Screen<MyPrescriptionsViewModel>();
            Assert.Single(TestApp.Server.MedicineRequests.Where(r => r.UserId == user.Id));
            Assert.Equal(new[] { "Ameerpet Medicals", "Lakeside Pharmacy", "Hitech Health Store" }, Asked(request));
        }

        [Fact]
        public async Task Job38_APharmacyProfileShowsItsOffersAndTicksThePharmacyForAQuote()
        {
            SignIn("9150000003");
            var pharmacies = await Search("10");
            pharmacies.MedicinesCommand.Execute(null);
            var medicines = _presenter.Screen<MedicineDigitalizeListViewModel>();
            Assert.Equal(new[] { "Paracetamol 500", "Cetirizine 10" }, medicines.MedicineListItem.Select(m => m.MedicineName));
            medicines.GoBackToBackCommand.Execute(null);
            pharmacies = _presenter.Screen<PharmacyListViewModel>();
            pharmacies.PharmacydetailsListClickCommand.Execute(pharmacies.MypharmacydetailsfromDB.Single(p => p.PharmacyName == "Hitech Health Store"));
            var profile = _presenter.Screen<PharmacyProfileViewModel>();
            TestApp.Await(() => profile.PharmacyofferdetailsList.Count == 2, "the offers");
            Assert.Equal(("Hitech Health Store", "Madhapur,5.9 kms", "09:00 AM - 09:30 PM", true), (profile.PharmacyName, profile.Location, profile.FromandTotime, profile.RequestquoteView));
            profile.PharmacyofferdetailsClickCommand.Execute(profile.PharmacyofferdetailsList[1]);
            Assert.Equal(("Diabetes care", "15% off on glucose strips"), (_presenter.Screen<OffersprofileViewModel>().OfferName, _presenter.Screen<OffersprofileViewModel>().Description));
            profile.RequestQuoteCommand.Execute(null);
            pharmacies = _presenter.Screen<PharmacyListViewModel>();
            Assert.Equal(new[] { "Hitech Health Store" }, pharmacies.MypharmacydetailsfromDB.Where(p => p.IsChecked).Select(p => p.PharmacyName));
            pharmacies.LocationNext.Execute(null);
            Assert.Equal(new[] { "Hitech Health Store" }, _presenter.Screen<OrderSummaryViewModel>().SelectedPharmacies.Select(p => p.PharmacyName));
        }
    }
}
