/*
 * Drives the app's view models through a prescription order end to end against the in-process test
 * server: search pharmacies by distance, send a request, receive quotes, compare and confirm one,
 * follow its delivery, and give feedback. SignIn must run first in each test, because it sets the
 * presenter every helper reads screens from and seeds the server with one prescription, two
 * medicines and one favourite address. The helpers call each other in a fixed order: Search feeds
 * Send, then Quote (posted straight to the server) feeds OpenQuote, Responded and Confirm. Order
 * chains all of these for a single pharmacy. Each test uses its own phone number, so the server
 * rows of one user never mix with another's.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Widget;
using CynoRex.Models.WebApiModelAsync;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.Services.DataBase.Tables;
using CynoRex.ViewModels;
using CynoRex.ViewModels.HomeDashboard;
using CynoRex.ViewModels.Medicines;
using CynoRex.ViewModels.OrderMedicines;
using CynoRex.ViewModels.Prescriptions;
using CynoRexApi;
using MvvmCross.Droid.Views;
using Xunit;

namespace CynoRex.Tests
{
    /// <summary>Jobs 38-43: ordering a prescription's medicines from pharmacies, their quotes, the order's delivery and feedback.</summary>
    public class PharmacyJobsTests
    {
        /// <summary>
        /// One client shared by every test, aimed at the first URL the test API listens on. Call
        /// uses it to make the server act as a pharmacy would, through routes the app never calls.
        /// </summary>
        private static readonly HttpClient StandIn = new HttpClient { BaseAddress = new Uri(TestApp.Api.Urls.First()) };

        /// <summary>
        /// Set by SignIn and read by every helper; a helper called before SignIn finds it null.
        /// </summary>
        private MvxAndroidViewPresenter _presenter;

        /// <summary>
        /// Signs in a user whose profile has the place Banjara Hills (job 5) and who keeps a prescription of two medicines
        /// and a favourite delivery address on the server, as the prescription and medicine screens (jobs 31, 34) and
        /// job 39 leave them.
        /// </summary>
        private User SignIn(string phone)
        {
            // Signing in replaces the presenter, so screens left over from an earlier test are not
            // looked at.
            _presenter = TestApp.SignIn(phone);
            // as a new process has them, whatever request an earlier test ordered again or pharmacy whose quote it opened
            (ApiConstants.FromRequestHistory, ApiConstants.pharmaID) = ("", 0);
            // The server user is changed in place, so the place ID set below is what the app reads
            // when it later asks for the user's place.
            var user = TestApp.Server.Users.Find(u => u.Phone == phone);
            user.PlaceID = "place-banjara-hills";
            // The prescription's server ID links it to its medicines through MyMedicineId. The
            // search later picks this prescription by its problem text, "Fever" by default.
            var prescription = TestApp.Server.Prescriptions.Add(new Prescription { UserId = user.Id, DoctorName = "Asha Rao", HospitalName = "City Care Hospital", ProblemDetails = "Fever", DateOfPrescription = "01-03-2025" });
            // Exactly two medicines are added, and Search waits for that count of 2 in the local
            // table.
            foreach (var name in new[] { "Paracetamol 500", "Cetirizine 10" })
                TestApp.Server.Medicines.Add(new Medicine { UserId = user.Id, MyMedicineId = prescription.Id, MedicineName = name, StartDate = DateTime.Today });
            // A single favourite is added here. Send relies on it with Single, so a second
            // favourite for this user would make Send throw.
            TestApp.Server.Favourites.Add(new Favourite { UserId = user.Id, AddressTypeID = 1, GooglePlaceID = "place-banjara-hills", Address = "12B, Road No. 3", AddressName = "Banjara Hills" });
            // Waits until the help texts have reached the local database, so screens opened next
            // can find them.
            TestApp.Await(() => ApiConstants._gbconnection.Table<HelpContentMaster>().Count(), "the help texts");
            return user;
        }

        /// <summary>From the prescriptions, orders the prescription: searches the pharmacies within km of the user's place.</summary>
        private async Task<PharmacyListViewModel> Search(string km, string problem = "Fever")
        {
            // The ShowMyPrescriptions command is taken from the home screen, so the flow always
            // starts from home, whatever screen the last step left open.
            TestApp.Shown<HomeViewModel>().ShowMyPrescriptions.Execute(null);
            var prescriptions = _presenter.Screen<MyPrescriptionsViewModel>();
            // The list is loaded explicitly and awaited, so MyMedPrescActiveList is filled before
            // it is searched.
            await prescriptions.GetMyPrescriptionsAsync();
            // The user's place must be in the local table before ordering, because the pharmacy
            // search is measured from it.
            TestApp.Await(() => ApiConstants._gbconnection.Table<mypharmacylocation>().Count(), "the user's place");
            // Single: the problem text must name exactly one active prescription. This is why
            // tests that add a second prescription give it a different problem.
            var prescription = prescriptions.MyMedPrescActiveList.Single(p => p.ProblemDetails == problem);
            prescriptions.OrderNowClickCommand.Execute(prescription);
            // Waits for exactly the two medicine rows of this prescription; in this file each
            // prescription is given two medicines.
            TestApp.Await(() => ApiConstants._gbconnection.Table<addmedicineschedule>().Count(m => m.MyMedicineId == prescription.MyMedicineId) == 2, "the prescription's medicines");
            var select = _presenter.Screen<SelectMedicinesViewModel>();
            // The screen picks the prescription on its own. The wait ends once exactly one row has
            // RadChecked set, and NextClick must not run before then.
            TestApp.Await(() => select.MyPresList.SingleOrDefault(p => p.RadChecked), "the prescription picked, as the screen binds it");
            select.NextClick.Execute(null);
            // The screen that says no pharmacy is empanelled is passed through to reach the
            // distance filter.
            _presenter.Screen<NoempaneledPharmaciesViewModel>().GoNext();
            var refine = _presenter.Screen<RefineSearchViewModel>();
            // More than one distance must be loaded before one is chosen. With only a partial
            // list, the Single below could fail.
            TestApp.Await(() => refine.KilometerMaster.Count > 1, "the distances");
            // Distances are matched by their title, the kilometres followed by " Km". For example,
            // km "5" picks the entry titled "5 Km".
            refine.KilometerMasterSelect = refine.KilometerMaster.Single(k => k.title == km + " Km");
            refine.GoSearchCommand.Execute(null);
            var pharmacies = _presenter.Screen<PharmacyListViewModel>();
            // The list is filled by an explicit call, so MypharmacydetailsfromDB holds the search
            // result when this method returns.
            pharmacies.GetPharamacyList();
            return pharmacies;
        }

        /// <summary>
        /// Gives the names in the order the list shows them; the tests compare that order exactly.
        /// </summary>
        private static string[] Names(PharmacyListViewModel pharmacies) => pharmacies.MypharmacydetailsfromDB.Select(p => p.PharmacyName).ToArray();

        /// <summary>Ticks the pharmacies named, then sends the request from the summary to the favourite address.</summary>
        private async Task Send(PharmacyListViewModel pharmacies, string instructions, params string[] names)
        {
            // Names that are not in the list are skipped without an error. Pharmacies that are not
            // named are left as they are.
            foreach (var pharmacy in pharmacies.MypharmacydetailsfromDB.Where(p => names.Contains(p.PharmacyName)))
            {
                // The flag is set before the click command runs, so the command receives a row
                // that is already ticked, as a tap on the checkbox would leave it.
                pharmacy.IsChecked = true;
                pharmacies.CheckBoxClickCommand.Execute(pharmacy);
            }
            // Moves on to the summary only if at least one pharmacy is ticked.
            // Job38_NoPharmacyInReach... shows the list staying open otherwise.
            pharmacies.LocationNext.Execute(null);
            var summary = _presenter.Screen<OrderSummaryViewModel>();
            // Opens the favourites list to pick the delivery address, and the choice returns to
            // the summary.
            summary.DeliveryAddressCommand.Execute(null);
            var favourites = _presenter.Screen<FavouritesListViewModel>();
            await favourites.GetFavourites();
            // Single: relies on the one favourite SignIn adds.
            favourites.GetMyfavouritesSelect.Execute(favourites.GetMyfavourites.Single());
            _presenter.Screen<OrderSummaryViewModel>().NextCommand.Execute(null);
            // The step offering over-the-counter medicines is skipped, so only the prescription's
            // medicines are requested.
            _presenter.Screen<SkipOTCMedicineViewModel>().SkipClick.Execute(null);
            var send = _presenter.Screen<SpecialInstructionViewModel>();
            send.SInsRemarks = instructions;
            // The toast count is taken before sending, and only later toasts are searched. A
            // "Request Sent!!" left over from an earlier Send in the same test therefore cannot
            // satisfy the wait.
            int toasts = Toast.Shown.Count;
            send.SendClickCommand.Execute(null);
            TestApp.Await(() => Toast.Shown.Skip(toasts).Contains("Request Sent!!"), "the request sent");
        }

        /// <summary>
        /// One quote row is expected per pharmacy asked. The names come back in the order of those
        /// rows, which is the order the pharmacies were asked in.
        /// </summary>
        private static string[] Asked(MedicineRequest request) =>
            TestApp.Server.PharmacyQuotes.Where(q => q.RequestId == request.Id).Select(q => TestApp.Server.Pharmacies.Find(p => p.Id == q.PharmacyId).PharmacyName).ToArray();

        private static int PharmacyId(string name) => TestApp.Server.Pharmacies.Find(p => p.PharmacyName == name).Id;

        /// <summary>
        /// Posts the body as JSON and reads a JSON answer. A failed call fails the test, with the
        /// server's ErrorMessage as the message.
        /// </summary>
        private static async Task Call(string standIn, object body)
        {
            var answer = await (await StandIn.PostAsJsonAsync("/standin/" + standIn, body)).Content.ReadFromJsonAsync<JsonObject>();
            Assert.True((bool)answer["IsSuccessful"], (string)answer["ErrorMessage"]);
        }

        /// <summary>The pharmacy quotes for the request: 10 of each medicine at the prices given.</summary>
        private static Task Quote(MedicineRequest request, string pharmacy, double discount, double delivery, params double[] prices) =>
            Call("PharmacyQuote", new { MedicineRequestID = request.Id, PharmacyID = PharmacyId(pharmacy), Medicines = prices.Select(p => new { Quantity = 10, PricePerUOM = p }),
                DiscountValue = discount, DeliveryCharges = delivery, DeliveryTill = "Today 6 PM" });

        /// <summary>From the pharmacy responses, opens the pharmacies asked for the request.</summary>
        private async Task<RespondedPharmaciesListViewModel> Responded(MedicineRequest request)
        {
            // Starts again from home, so OpenQuote can be called repeatedly within one test.
            TestApp.Shown<HomeViewModel>().ShowPharmacyResponses.Execute(null);
            var responses = _presenter.Screen<PharmacyResponsesListViewModel>();
            // Waits until the request appears among the responses, then opens it. The value the
            // wait returns is the row that gets clicked.
            responses.MyRespondedPrescriptionItemClick.Execute(TestApp.Await(() => responses.MyRespondedPrescriptions.SingleOrDefault(p => p.MedicineRequestID == request.Id), "the request quoted for"));
            var responded = _presenter.Screen<RespondedPharmaciesListViewModel>();
            // The list must load successfully; the quote's pharmacy row is later read from the
            // local database filled by this call.
            Assert.True(await responded.GetRespondedPharmaciesListAsync());
            return responded;
        }

        /// <summary>From the pharmacy responses, opens the pharmacy's quote for the request.</summary>
        private async Task<OrderRespondedDetailsViewModel> OpenQuote(MedicineRequest request, string pharmacy)
        {
            (await Responded(request)).MyRespondedPharmacyClick((await PharmacyDBServices.getRespondedPharmaciesByMRIDStatic(request.Id)).Single(p => p.PharmacyName == pharmacy));
            // The quote screen is reached by tapping the pharmacy's row, which is looked up in the
            // local responded-pharmacies table by request ID.
            var quote = _presenter.Screen<OrderRespondedDetailsViewModel>();
            Assert.True(await quote.GetOrderRespondedDetailsAsync());
            // Loading fills the screen in the background. The wait needs both the right pharmacy
            // name and a grand total, so an earlier quote still on screen is not read by mistake.
            TestApp.Await(() => quote.PharmacyName == pharmacy && quote.GrandTotal != null, "the quote");
            return quote;
        }

        /// <summary>Confirms the order of the medicines the quote has ticked.</summary>
        private async Task<ConfirmOrderDetailsListViewModel> Confirm(OrderRespondedDetailsViewModel quote)
        {
            // Accept opens the confirmation screen with the medicines still ticked on the quote
            // screen. This is why ticks must be changed before calling Confirm.
            quote.Accept();
            var confirm = _presenter.Screen<ConfirmOrderDetailsListViewModel>();
            // Waits for the total before confirming, so the confirmation carries the final amount.
            TestApp.Await(() => confirm.GrandTotal, "the order's total");
            // Must succeed; the test then reads the order from the server.
            Assert.True(await confirm.ConfirmOrderNewMethod());
            return confirm;
        }

        /// <summary>An order of the prescription from Ameerpet Medicals, quoted at 30 + 40 and confirmed with both medicines or the first only.</summary>
        private async Task<MedicineOrder> Order(User user, string problem = "Fever", bool both = true)
        {
            // Sends the request to one pharmacy only, from a search within 5 km of the user's
            // place.
            await Send(await Search("5", problem), "", "Ameerpet Medicals");
            // "No" turns down the offer to ask more pharmacies, so the request stays with this one
            // pharmacy.
            _presenter.Screen<PopupMultiRequestViewModel>().DYWTAMPharmaciesNo.Execute(null);
            // The user's latest request, since one test can place several orders.
            var request = TestApp.Server.MedicineRequests.Where(r => r.UserId == user.Id).Last();
            // Quotes 3 and 4 per unit for 10 of each, giving 30 + 40 = 70 with no discount or
            // delivery.
            await Quote(request, "Ameerpet Medicals", 0, 0, 3, 4);
            var quote = await OpenQuote(request, "Ameerpet Medicals");
            // Index 1 is the second medicine. With both false only the first is ordered, so the
            // total is 10 × 3 = 30.
            quote.PrescribedMedicines[1].checkbox = both;
            await Confirm(quote);
            // The order is found through its request ID, which links the request, its quotes and
            // the order on the server.
            return TestApp.Server.MedicineOrders.Find(o => o.RequestId == request.Id);
        }

        [Fact]
        public async Task Job38_ThePrescriptionIsRequestedFromThePharmaciesTickedWithinTheDistance()
        {
            var user = SignIn("9150000001");
            var pharmacies = await Search("5");
            // the distances keep their refresh time under their own api id, not under the dose timings' (142)
            Assert.Equal("2015-01-01", ApiConstants._gbconnection.Table<lastrefreshapi>().Single(r => r.id == 142).lastupdateddate);
            // Within 5 km only two pharmacies are found, in this order.
            Assert.Equal(new[] { "Lakeside Pharmacy", "Ameerpet Medicals" }, Names(pharmacies));
            // Both pharmacies are asked, so no prompt to add more appears, and the flow returns to
            // the prescriptions.
            await Send(pharmacies, "Ring the bell", "Lakeside Pharmacy", "Ameerpet Medicals");
            // Confirms that sending ends back on the prescriptions screen.
            _presenter.Screen<MyPrescriptionsViewModel>();
            var request = TestApp.Server.MedicineRequests.Find(r => r.UserId == user.Id);
            // The request keeps the favourite's address and place ID and the typed instructions.
            Assert.Equal(("12B, Road No. 3", "place-banjara-hills", "Ring the bell"), (request.DeliveryAddress, request.GooglePlaceID, request.SpecialInstructions));
            // The medicines go with the request in the prescription's order, each carrying its
            // name.
            Assert.Equal(new[] { "Paracetamol 500", "Cetirizine 10" }, request.Medicines.Select(m => (string)m["MedicineName"]));
            // One quote row is created per pharmacy ticked.
            Assert.Equal(new[] { "Lakeside Pharmacy", "Ameerpet Medicals" }, Asked(request));
        }

        [Fact]
        public async Task Job38_ARequestToOnePharmacyOffersTheOthersWhoJoinTheSameRequest()
        {
            var user = SignIn("9150000002");
            var pharmacies = await Search("10");
            // A 10 km search finds four pharmacies, twice as many as the 5 km search.
            Assert.Equal(new[] { "Lakeside Pharmacy", "Hitech Health Store", "Ameerpet Medicals", "Station Road Chemists" }, Names(pharmacies));
            // With one pharmacy ticked, sending is followed by the prompt to ask others.
            await Send(pharmacies, "", "Ameerpet Medicals");
            var popup = _presenter.Screen<PopupMultiRequestViewModel>();
            Assert.IsType<Droid.Views.PopupMultiRequestView>(_presenter.CurrentScreen.Activity);
            var request = TestApp.Server.MedicineRequests.Find(r => r.UserId == user.Id);
            // Before the prompt is answered, only the one pharmacy has been asked.
            Assert.Equal(new[] { "Ameerpet Medicals" }, Asked(request));
            // "Yes" goes back to the pharmacy list so more can be ticked for the same request.
            popup.DYWTAMPharmaciesYes.Execute(null);
            await Send(_presenter.Screen<PharmacyListViewModel>(), "", "Lakeside Pharmacy", "Hitech Health Store");
            _presenter.Screen<MyPrescriptionsViewModel>();
            // The second send adds to the existing request instead of creating a new one.
            Assert.Single(TestApp.Server.MedicineRequests.Where(r => r.UserId == user.Id));
            // The later pharmacies are added after the first, and the unticked fourth is not
            // asked.
            Assert.Equal(new[] { "Ameerpet Medicals", "Lakeside Pharmacy", "Hitech Health Store" }, Asked(request));
        }

        [Fact]
        public async Task Job38_APharmacyAlreadyAskedForThePrescriptionIsNotFoundAgain()
        {
            SignIn("9150000005");
            await Send(await Search("5"), "", "Ameerpet Medicals");
            _presenter.Screen<PopupMultiRequestViewModel>().DYWTAMPharmaciesNo.Execute(null);
            // The same 5 km search leaves out the pharmacy already asked for this prescription, so
            // only one pharmacy remains.
            Assert.Equal(new[] { "Lakeside Pharmacy" }, Names(await Search("5")));
        }

        [Fact]
        public async Task Job38_APharmacyProfileShowsItsOffersAndTicksThePharmacyForAQuote()
        {
            SignIn("9150000003");
            var pharmacies = await Search("10");
            // Opens the prescription's medicines from the pharmacy list; back returns to the list.
            pharmacies.MedicinesCommand.Execute(null);
            var medicines = _presenter.Screen<MedicineDigitalizeListViewModel>();
            Assert.Equal(new[] { "Paracetamol 500", "Cetirizine 10" }, medicines.MedicineListItem.Select(m => m.MedicineName));
            medicines.GoBackToBackCommand.Execute(null);
            pharmacies = _presenter.Screen<PharmacyListViewModel>();
            // Tapping a row opens that pharmacy's profile, not its checkbox.
            pharmacies.PharmacydetailsListClickCommand.Execute(pharmacies.MypharmacydetailsfromDB.Single(p => p.PharmacyName == "Hitech Health Store"));
            var profile = _presenter.Screen<PharmacyProfileViewModel>();
            // The offers load in the background, and this pharmacy has two.
            TestApp.Await(() => profile.PharmacyofferdetailsList.Count == 2, "the offers");
            // The location joins the locality and the distance in km. The last flag shows the
            // request-quote button.
            Assert.Equal(("Hitech Health Store", "Madhapur,5.9 kms", "09:00 AM - 09:30 PM", true), (profile.PharmacyName, profile.Location, profile.FromandTotime, profile.RequestquoteView));
            // The second offer opens in its own screen with its name and description.
            profile.PharmacyofferdetailsClickCommand.Execute(profile.PharmacyofferdetailsList[1]);
            Assert.Equal(("Diabetes care", "15% off on glucose strips"), (_presenter.Screen<OffersprofileViewModel>().OfferName, _presenter.Screen<OffersprofileViewModel>().Description));
            // Requesting a quote from the profile returns to the list with only that pharmacy
            // ticked.
            profile.RequestQuoteCommand.Execute(null);
            pharmacies = _presenter.Screen<PharmacyListViewModel>();
            Assert.Equal(new[] { "Hitech Health Store" }, pharmacies.MypharmacydetailsfromDB.Where(p => p.IsChecked).Select(p => p.PharmacyName));
            pharmacies.LocationNext.Execute(null);
            // The summary lists exactly the pharmacies ticked.
            Assert.Equal(new[] { "Hitech Health Store" }, _presenter.Screen<OrderSummaryViewModel>().SelectedPharmacies.Select(p => p.PharmacyName));
        }

        [Fact]
        public async Task Job38_NoPharmacyInReachNoPharmacyTickedOrNoDeliveryAddressSendsNothing()
        {
            var user = SignIn("9150000004");
            // Toasts are counted before the search, since the first expected toast comes from the
            // 2 km search itself.
            int toasts = Toast.Shown.Count;
            var pharmacies = await Search("2");
            // Nothing is within 2 km, so the list is empty.
            Assert.Empty(Names(pharmacies));
            pharmacies.GoBackToBackCommand.Execute(null);
            // Going back reaches the medicine selection, where the prescription is still picked,
            // so the search is repeated at 5 km.
            _presenter.Screen<SelectMedicinesViewModel>().NextClick.Execute(null);
            _presenter.Screen<NoempaneledPharmaciesViewModel>().GoNext();
            var refine = _presenter.Screen<RefineSearchViewModel>();
            TestApp.Await(() => refine.KilometerMaster.Count > 1, "the distances");
            refine.KilometerMasterSelect = refine.KilometerMaster.Single(k => k.title == "5 Km");
            refine.GoSearchCommand.Execute(null);
            pharmacies = _presenter.Screen<PharmacyListViewModel>();
            pharmacies.GetPharamacyList();
            // With nothing ticked, the list refuses to move on and stays the current screen.
            pharmacies.LocationNext.Execute(null);
            Assert.Same(pharmacies, _presenter.CurrentScreen.ViewModel);
            pharmacies.MypharmacydetailsfromDB[0].IsChecked = true;
            pharmacies.CheckBoxClickCommand.Execute(pharmacies.MypharmacydetailsfromDB[0]);
            pharmacies.LocationNext.Execute(null);
            // The summary is left without choosing a delivery address.
            _presenter.Screen<OrderSummaryViewModel>().NextCommand.Execute(null);
            _presenter.Screen<SkipOTCMedicineViewModel>().SkipClick.Execute(null);
            // Three refusals are expected in this order: no pharmacy in reach, none ticked, and no
            // address.
            Assert.Equal(new[] { "No Pharmacies with this Location Please, select search other pharmacies", "Please select pharmacy", "Please select address from list or search in Map" },
                Toast.Shown.Skip(toasts));
            // Without an address the flow stops at the over-the-counter step and no request
            // reaches the server.
            Assert.IsType<SkipOTCMedicineViewModel>(_presenter.CurrentScreen.ViewModel);
            Assert.Null(TestApp.Server.MedicineRequests.Find(r => r.UserId == user.Id));
        }

        [Fact]
        public async Task Job39_AFavouriteAddressIsSavedListedAndDeletedOnceConfirmed()
        {
            _presenter = TestApp.SignIn("9150000011");
            AccountJobsTests.HomeMastersKept();
            TestApp.Shown<HomeViewModel>().ShowFavourites.Execute(null);
            var favourites = _presenter.Screen<FavouritesListViewModel>();
            // Opens the form for a new favourite address.
            favourites.AddFavouritesCommand.Execute(null);
            var add = _presenter.Screen<AddFavouritesViewModel>();
            (ApiConstants.Google_PlaceIDforPharmacy, ApiConstants.Google_PlaceIDforDelivery) = ("", "place-banjara-hills");
            (add.DoorNo, add.AddressName) = ("12B", "Road No. 3, Banjara Hills");
            // The address type is chosen by its title.
            add.TypeOfAddressSelect = add.TypeOfAddress.Single(t => t.title == "Office");
            add.SaveClick.Execute(null);
            // Waits for the last toast to report the save.
            TestApp.Await(() => Toast.Shown.LastOrDefault() == "Added Successfully...", "the address saved");
            _presenter.Screen<FavouritesListViewModel>();
            // Reloads the list from the server; it must hold only the new address.
            Assert.True(await favourites.GetFavourites());
            var saved = favourites.GetMyfavourites.Single();
            // The address is saved as the door number followed by a comma, and the type is shown
            // by its name.
            Assert.Equal(("Office", "12B,", "Road No. 3, Banjara Hills", "place-banjara-hills"), (saved.AddressTypeName, saved.Address, saved.AddressName, saved.GooglePlaceID));
            // A delete asks for confirmation in a dialog first.
            favourites.DeleteFavouritelistClick.Execute(saved);
            ((AlertDialog)Dialog.Showing.Last()).GetButton((int)DialogButtonType.Negative).PerformClick();
            // The negative button cancels, so the address is still on the server.
            Assert.Single(TestApp.Server.Favourites.Where(f => f.UserId == saved.UserID));
            favourites.DeleteFavouritelistClick.Execute(saved);
            ((AlertDialog)Dialog.Showing.Last()).GetButton((int)DialogButtonType.Positive).PerformClick();
            // The positive button deletes it; the list empties and the server row is gone.
            TestApp.Await(() => favourites.GetMyfavourites.Count == 0, "the address gone");
            Assert.Empty(TestApp.Server.Favourites.Where(f => f.UserId == saved.UserID));
        }

        [Fact]
        public void Job39_AnAddressWithoutANameOrTypeIsRefused()
        {
            _presenter = TestApp.SignIn("9150000012");
            TestApp.Shown<HomeViewModel>().ShowFavourites.Execute(null);
            _presenter.Screen<FavouritesListViewModel>().AddFavouritesCommand.Execute(null);
            var add = _presenter.Screen<AddFavouritesViewModel>();
            int toasts = Toast.Shown.Count;
            (add.DoorNo, add.AddressName) = ("12B", "");
            // The first save is refused for the missing address, the second for the missing type.
            add.SaveClick.Execute(null);
            add.AddressName = "Road No. 3";
            add.SaveClick.Execute(null);
            // Waits for exactly two new toasts, one per refused save.
            TestApp.Await(() => Toast.Shown.Count == toasts + 2, "two refusals");
            Assert.Equal(new[] { "Please Select address", "Please select address type" }, Toast.Shown.Skip(toasts));
            // Refused saves leave the form open and save nothing to the server.
            Assert.Same(add, _presenter.CurrentScreen.ViewModel);
            Assert.Empty(TestApp.Server.Favourites.Where(f => f.UserId == TestApp.Server.Users.Find(u => u.Phone == "9150000012").Id));
        }

        [Fact]
        public async Task Job40_TwoQuotesAreComparedAndOneIsConfirmedWithAMedicineUnticked()
        {
            var user = SignIn("9150000021");
            await Send(await Search("5"), "", "Lakeside Pharmacy", "Ameerpet Medicals");
            var request = TestApp.Server.MedicineRequests.Find(r => r.UserId == user.Id);
            // Quote: 25 + 40 = 65, minus 5, plus 20 delivery, gives 80.
            await Quote(request, "Lakeside Pharmacy", 5, 20, 2.5, 4);
            // Quote: 30 + 40 = 70, with no discount or delivery.
            await Quote(request, "Ameerpet Medicals", 0, 0, 3, 4);
            var lakeside = await OpenQuote(request, "Lakeside Pharmacy");
            // The amounts are shown in rupees, with the total before and the grand total after the
            // discount and delivery.
            Assert.Equal(("₹ 65", "₹ 5", "₹ 20", "₹ 80", "Jubilee Hills,3.5Km"), (lakeside.TotalPrice, lakeside.Discount, lakeside.DeliveryCharges, lakeside.GrandTotal, lakeside.Location));
            // Tapping the pharmacy name opens a popup with its address and opening hours.
            lakeside.PharmacyNameClickCommand.Execute(null);
            var pharmacy = _presenter.Screen<PopupPharmacyDetailsViewModel>();
            TestApp.Await(() => pharmacy.PharmacyName, "the pharmacy's details");
            Assert.Equal(("Road No. 36, Jubilee Hills, Hyderabad", "08:00:00 - 22:00:00"), (pharmacy.Address, pharmacy.PharmacyTimings));
            // The offers open from the popup, and this pharmacy has exactly one.
            pharmacy.OffersClick.Execute(null);
            Assert.Equal("Monsoon care", TestApp.Await(() => _presenter.Screen<PopupShowOffersViewModel>().pharmacyofferdetailsFromDB?.SingleOrDefault(), "the offers").PromoOfferName);
            (await Responded(request)).CompareCommand.Execute(null);
            var compare = _presenter.Screen<ComparePharmacyViewModel>();
            Assert.True(await compare.GetOrderRespondedDetailsAsync());
            // Compare starts on the first quote, showing its grand total 80 and its discount.
            // Previous is hidden and next is shown.
            Assert.Equal(("Lakeside Pharmacy", "80", "5", false, true), (compare.PharmacyName, compare.Price, compare.DiscountValue, compare.PrevView, compare.NextView));
            // After NextClick the screen must load again to show the second quote.
            compare.NextClick();
            Assert.True(await compare.GetOrderRespondedDetailsAsync());
            // The second quote shows 70 with no discount. Previous is now shown and next is
            // hidden, as it is the last.
            Assert.Equal(("Ameerpet Medicals", "70", "0", true, false), (compare.PharmacyName, compare.Price, compare.DiscountValue, compare.PrevView, compare.NextView));
            // ShowDetails opens the quote screen for the pharmacy being compared.
            compare.ShowDetails.Execute(null);
            var ameerpet = _presenter.Screen<OrderRespondedDetailsViewModel>();
            TestApp.Await(() => ameerpet.PharmacyName == "Ameerpet Medicals" && ameerpet.GrandTotal != null, "the quote");
            // Each medicine price is 10 × the unit price, and both are ticked by default.
            Assert.Equal(new[] { ("Paracetamol 500", 30.0, true), ("Cetirizine 10", 40.0, true) }, ameerpet.PrescribedMedicines.Select(m => (m.MedicineName, m.MedPrice, m.checkbox)));
            ameerpet.PrescribedMedicines[1].checkbox = false;
            // Unticking the second medicine leaves 30, which is the total confirmed.
            Assert.Equal("₹ 30", (await Confirm(ameerpet)).GrandTotal);
            Assert.Contains("Order Confirmed Succesfully...", Toast.Shown);
            var order = TestApp.Server.MedicineOrders.Find(o => o.RequestId == request.Id);
            // The server keeps the confirmed price as text.
            Assert.Equal((PharmacyId("Ameerpet Medicals"), "Order Confirmed", "30"), (order.PharmacyId, order.Status, order.UserConfirmedPrice));
            // Only the ticked medicine becomes an order line, keeping the quoted quantity and unit
            // price.
            Assert.Equal(new[] { ("Paracetamol 500", 10, 3.0) }, order.Lines.Select(l => (l.MedicineName, l.Quantity, l.PricePerUOM)));
            // Confirming one quote marks the other quote of the same request as rejected.
            Assert.Equal(new[] { "Order Rejected", "Order Confirmed" }, TestApp.Server.PharmacyQuotes.Where(q => q.RequestId == request.Id).Select(q => q.Status));
        }

        [Fact]
        public async Task Job40_APharmacyAwaitedShowsNoPriceAndAQuoteRejectedOrConfirmedIsClosed()
        {
            var user = SignIn("9150000022");
            await Send(await Search("5"), "", "Lakeside Pharmacy", "Ameerpet Medicals");
            var request = TestApp.Server.MedicineRequests.Find(r => r.UserId == user.Id);
            // Only the first pharmacy quotes; the second stays awaited.
            await Quote(request, "Lakeside Pharmacy", 0, 0, 2.5, 4);
            var lakeside = await OpenQuote(request, "Lakeside Pharmacy");
            // Back returns to the list of responded pharmacies.
            lakeside.BackCommand.Execute(null);
            // The pharmacy that has not quoted yet is picked by its status, "Awaiting".
            _presenter.Screen<RespondedPharmaciesListViewModel>().MyRespondedPharmacyClick((await PharmacyDBServices.getRespondedPharmaciesByMRIDStatic(request.Id)).Single(p => p.Status == "Awaiting"));
            var awaited = _presenter.Screen<OrderRespondedDetailsViewModel>();
            // An awaited pharmacy loads by request ID rather than from a quote.
            Assert.True(await awaited.GetAwaitedPrescriptionDetailsByRequestID());
            TestApp.Await(() => awaited.PharmacyName == "Ameerpet Medicals", "the pharmacy awaited");
            // No price details are shown while awaiting. The timings read "24 Hours" for this
            // pharmacy.
            Assert.Equal((false, "24 Hours"), (awaited.PriceDetails, awaited.PharmacyTimings));
            // The second pharmacy now quotes, so its quote can be confirmed below.
            await Quote(request, "Ameerpet Medicals", 0, 0, 3, 4);
            lakeside = await OpenQuote(request, "Lakeside Pharmacy");
            // The first reject succeeds; a second reject of the same quote is refused with a
            // toast.
            Assert.True(await lakeside.UpdateRejectPharmacy());
            Assert.False(await lakeside.UpdateRejectPharmacy());
            Assert.Equal("This response is already rejected", Toast.Shown.Last());
            await Confirm(await OpenQuote(request, "Ameerpet Medicals"));
            // A confirmed quote can't be rejected either.
            Assert.False(await (await OpenQuote(request, "Ameerpet Medicals")).UpdateRejectPharmacy());
            Assert.Equal("This response is already confirmed", Toast.Shown.Last());
            Assert.Equal("Order Confirmed", TestApp.Server.MedicineOrders.Find(o => o.RequestId == request.Id).Status);
        }

        [Fact]
        public async Task Job40_AQuoteFromAPharmacyThatGaveOnlyItsOpeningTimeIsListedAndOpened()
        {
            var user = SignIn("9150000023");
            // A pharmacy with an opening time but no closing time, at its own place.
            TestApp.Server.Pharmacies.Add(new Pharmacy { PharmacyName = "Village Medicals", ContactName = "Gopal Rao", EMail = "village@pharmacy.example", Phone = "4023450606",
                CountryID = 1, CountryCode = "+91", Locality = "Kandukur", GooglePlaceID = "place-kandukur", Latitude = 17.1, Longitude = 78.6, FromTime = "09:00:00" });
            // The user moves to that place, so the 2 km search finds this pharmacy.
            user.PlaceID = "place-kandukur";
            await Send(await Search("2"), "", "Village Medicals");
            _presenter.Screen<PopupMultiRequestViewModel>().DYWTAMPharmaciesNo.Execute(null);
            var request = TestApp.Server.MedicineRequests.Find(r => r.UserId == user.Id);
            // 30 + 40 + 10 delivery gives 80.
            await Quote(request, "Village Medicals", 0, 10, 3, 4);
            var quote = await OpenQuote(request, "Village Medicals");
            // The quote opens and totals correctly even though the closing time is missing.
            Assert.Equal("₹ 80", quote.GrandTotal);
        }

        [Fact]
        public async Task Job40_TheOrderHistoryOfOneRequestKeepsThatOfTheOthers()
        {
            var user = SignIn("9150000024");
            // A second prescription with its own problem text, so Search can pick it out.
            var cough = TestApp.Server.Prescriptions.Add(new Prescription { UserId = user.Id, HospitalName = "Lakeview Clinic", ProblemDetails = "Cough", DateOfPrescription = "05-03-2025" });
            foreach (var name in new[] { "Cough syrup", "Lozenges" })
                TestApp.Server.Medicines.Add(new Medicine { UserId = user.Id, MyMedicineId = cough.Id, MedicineName = name, StartDate = DateTime.Today });
            foreach (var problem in new[] { "Fever", "Cough" })
            {
                // One request per prescription, each sent to the same single pharmacy.
                await Send(await Search("5", problem), "", "Ameerpet Medicals");
                _presenter.Screen<PopupMultiRequestViewModel>().DYWTAMPharmaciesNo.Execute(null);
                // The latest request is quoted straight after it is sent.
                await Quote(TestApp.Server.MedicineRequests.Where(r => r.UserId == user.Id).Last(), "Ameerpet Medicals", 0, 0, 3, 4);
            }
            // In the order they were created: fever first, then cough.
            var requests = TestApp.Server.MedicineRequests.Where(r => r.UserId == user.Id).ToArray();
            // the fever request's pharmacies are kept, then the cough request's, which are opened once more
            foreach (var request in new[] { requests[0], requests[1], requests[1] })
                Assert.True(await (await Responded(request)).GetMedicineOrderHistoryDetailsAsync());
            // Single shows the fever request kept exactly one pharmacy row after the other
            // request's history was loaded.
            Assert.Equal("Ameerpet Medicals", (await MedicineDeliveryDBServices.getMedRespondedordersFromDB(requests[0].Id)).Single().PharmacyName);
            // Single shows that opening the cough request twice did not duplicate its row.
            Assert.Equal("Ameerpet Medicals", (await MedicineDeliveryDBServices.getMedRespondedordersFromDB(requests[1].Id)).Single().PharmacyName);
        }

        [Fact]
        public async Task Job41_TheRequestHistoryShowsEachRequestWithHowFarItGot()
        {
            var user = SignIn("9150000031");
            await Send(await Search("5"), "", "Lakeside Pharmacy", "Ameerpet Medicals");
            var request = TestApp.Server.MedicineRequests.Find(r => r.UserId == user.Id);
            // Only one of the two pharmacies quotes.
            await Quote(request, "Lakeside Pharmacy", 0, 0, 2.5, 4);
            TestApp.Shown<HomeViewModel>().ShowRequestHistory.Execute(null);
            var history = _presenter.Screen<RequestHistoryViewModel>();
            // The list replaces the help text once there is history to show.
            TestApp.Await(() => history.helpAct, "the list in place of the help text");
            var row = history.GetPharmacyMedicineReqHis.Single();
            // With one quote in, the request reads "Order Responded" with its colour. The count of
            // pharmacies asked is 2, and the doctor's name carries a "Dr. " prefix.
            Assert.Equal((request.Id, "Order Responded", "Magenta", "2", "Dr. Asha Rao"), (row.MedicineRequestID, row.Status, row.ColorValue, row.NoofPharmacies, row.DoctorFullName));
            // Ordering again from the history opens the pharmacy list.
            history.OrderNowClickCommand.Execute(row);
            _presenter.Screen<PharmacyListViewModel>();
            // The prescription and the "Yes" flag are set in shared static fields; SignIn clears
            // the flag for later tests.
            Assert.Equal((request.PrescriptionId, "Yes"), (ApiConstants.MyMedicineId, ApiConstants.FromRequestHistory));
        }

        [Fact]
        public async Task Job42_AConfirmedOrderShowsInTheDeliveriesWithTheStateThePharmacyGaveItAndTheMedicinesTicked()
        {
            var user = SignIn("9150000041");
            // Only the first medicine is ordered, for a total of 30.
            var order = await Order(user, both: false);
            // The pharmacy starts delivery and names a delivery person.
            await Call("PharmacyOrderStatus", new { OrderID = order.Id, Status = "Delivery Initiated", DeliveryPersonName = "Ramesh", PhoneNumber = "9000000001" });
            TestApp.Shown<HomeViewModel>().ShowMedicineDeliveries.Execute(null);
            var deliveries = _presenter.Screen<MedicineDeliveriesViewModel>();
            var view = Assert.IsType<Droid.Views.MedicineDeliveriesView>(_presenter.CurrentScreen.Activity);
            // The order appears among those under way with the pharmacy's status and the delivery
            // person.
            var underway = TestApp.Await(() => deliveries.Mymedicineorderdetails.SingleOrDefault(), "the order under way");
            Assert.Equal(("Ameerpet Medicals", "Delivery Initiated", "Ramesh", 30m), (underway.PharmacyName, underway.Status, underway.DeliveryPersonName, underway.GrandTotalPrice));
            // The pharmacy marks the order delivered.
            await Call("PharmacyOrderStatus", new { OrderID = order.Id, Status = "Order Delivered" });
            // The swipe refresh reloads the lists, moving the order from under way to delivered.
            view.FindViewById<Android.Support.V4.Widget.SwipeRefreshLayout>(Droid.Resource.Id.ShippingDeliveryTab_RefreshView).PerformRefresh();
            var delivered = TestApp.Await(() => deliveries.DeliveriesList.SingleOrDefault(), "the order delivered");
            Assert.Empty(deliveries.Mymedicineorderdetails);
            deliveries.MyDeliveredListSelect.Execute(delivered);
            _presenter.Screen<MedicineDeliveriesProfileViewModel>();
            var profile = Assert.IsType<Droid.Views.MedicineDeliveriesProfileView>(_presenter.CurrentScreen.Activity);
            var medicines = profile.FindViewById<Android.Support.V7.Widget.RecyclerView>(Droid.Resource.Id.SDPrescribedMedicines);
            // Reads the first row as drawn by the recycler view, not from the view model.
            var first = medicines.FindViewHolderForAdapterPosition(0).ItemView;
            // A single row is shown, since the unticked medicine was not ordered, at ₹ 3 each and
            // ₹ 30 in all.
            Assert.Equal((1, "Paracetamol 500", "₹ 3", "₹ 30"), (medicines.GetAdapter().ItemCount, first.FindViewById<TextView>(Droid.Resource.Id.tv_med_name).Text,
                first.FindViewById<TextView>(Droid.Resource.Id.PricePerUOM).Text, first.FindViewById<TextView>(Droid.Resource.Id.TotalMedPrice).Text));
        }

        [Fact]
        public async Task Job43_DeliveredOrdersAskForFeedbackBeforeTheNextOrder()
        {
            var user = SignIn("9150000051");
            var cough = TestApp.Server.Prescriptions.Add(new Prescription { UserId = user.Id, HospitalName = "Lakeview Clinic", ProblemDetails = "Cough", DateOfPrescription = "05-03-2025" });
            foreach (var name in new[] { "Cough syrup", "Lozenges" })
                TestApp.Server.Medicines.Add(new Medicine { UserId = user.Id, MyMedicineId = cough.Id, MedicineName = name, StartDate = DateTime.Today });
            // Two orders, each with both medicines, so each totals 70.
            var orders = new[] { await Order(user, "Fever"), await Order(user, "Cough") };
            foreach (var order in orders)
                await Call("PharmacyOrderStatus", new { OrderID = order.Id, Status = "Order Delivered" });
            // the fever medicines were asked for late in January, the cough medicines early in February
            TestApp.Server.MedicineRequests.Find(r => r.Id == orders[0].RequestId).OrderedDateTime = "28/01/2025 10:00:00";
            // The cough request is given the later ordered time.
            TestApp.Server.MedicineRequests.Find(r => r.Id == orders[1].RequestId).OrderedDateTime = "03/02/2025 09:00:00";
            TestApp.Shown<HomeViewModel>().ShowRequestHistory.Execute(null);
            // Opening the request history waits until both orders show as delivered.
            TestApp.Await(() => _presenter.Screen<RequestHistoryViewModel>().GetPharmacyMedicineReqHis.Count(r => r.Status == "Order Delivered") == 2, "the orders delivered");
            TestApp.Shown<HomeViewModel>().ShowMyPrescriptions.Execute(null);
            var prescriptions = _presenter.Screen<MyPrescriptionsViewModel>();
            await prescriptions.GetMyPrescriptionsAsync();
            // Ordering again with delivered orders still to review shows a dialog first.
            prescriptions.OrderNowClickCommand.Execute(prescriptions.MyMedPrescActiveList[0]);
            ((AlertDialog)Dialog.Showing.Last()).GetButton((int)DialogButtonType.Negative).PerformClick();
            _presenter.Screen<SelectMedicinesViewModel>();
            prescriptions.OrderNowClickCommand.Execute(prescriptions.MyMedPrescActiveList[0]);
            ((AlertDialog)Dialog.Showing.Last()).GetButton((int)DialogButtonType.Positive).PerformClick();
            var delivered = _presenter.Screen<OMedFeedbackViewModel>();
            // The list is expected to show the cough request first, then the fever request.
            Assert.Equal(orders.Select(o => o.RequestId).Reverse(), delivered.GetMyFeedBackDB.Select(r => r.MedicineRequestID));
            // Opens the feedback for the cough prescription's order.
            delivered.FeedBackListClickCommand.Execute(delivered.GetMyFeedBackDB.Single(r => r.MedicinePrescriptionID == cough.Id));
            var feedback = _presenter.Screen<FeedbackViewModel>();
            // The feedback reasons must load, and the four listed are then read from the local
            // table.
            Assert.True(await feedback.GetFeedBackReasons_Model());
            Assert.Equal(new[] { "Delivered on time", "Late delivery", "Medicines missing", "Wrong medicines" }, JalriVikDBServices.GetFeedBackmasterDetailsbyId(0).Select(r => r.title));
            // Loads the order and the prescription behind this feedback.
            feedback.GetOrderDetails();
            // Blocks on the local lookup inside the wait until the cough order's row is present.
            var details = TestApp.Await(() => MedicineDeliveryDBServices.getMedConfirmedordersFromDB(orders[1].RequestId).Result.SingleOrDefault(), "the order's details");
            // The cough order is delivered at its full 70.
            Assert.Equal((orders[1].Id, "Order Delivered", "₹ 70"), (details.OrderID, details.Status, details.GrandTotalPrice));
            // The prescription shown is the cough one, from its hospital.
            Assert.Equal("Lakeview Clinic", TestApp.Await(() => feedback.PrescriptionDB.SingleOrDefault(), "the prescription").HospitalName);
        }
    }
}
