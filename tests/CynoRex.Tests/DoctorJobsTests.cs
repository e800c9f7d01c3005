/*
 * Drives the doctor-finding, own-doctor and doctor-profile flows through the real view models and
 * Android activities, then checks both the screens and the test server's records. Each test signs
 * in with its own phone number, so the server rows it looks up belong only to that user. The
 * helpers chain: OpenSearch signs in and reaches the doctor search, Search fills its pickers and
 * submits, Opened waits for an activity on the back stack, and Row reads one cell of a
 * RecyclerView. Toast.Shown is one growing list for the whole run, so tests note its count before
 * acting and compare only the toasts shown since. Some state is process-wide (ApiConstants fields,
 * the local database connection, the device contacts), and tests set what they rely on before use.
 */
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using CynoRex.Droid.Views;
using CynoRex.Droid.Views.MyConnections;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.Tables;
using CynoRex.ViewModels;
using CynoRex.ViewModels.HomeDashboard;
using CynoRex.ViewModels.Menu;
using CynoRex.ViewModels.MyConnections;
using CynoRexApi;
using Xunit;
using Id = CynoRex.Droid.Resource.Id;

namespace CynoRex.Tests
{
    /// <summary>Jobs 13-16: finding registered doctors, a user's own doctors, and a doctor's profile details.</summary>
    public class DoctorJobsTests
    {
        /// <summary>Signs in and opens the doctor search from the connections, once its pick lists have come from the server.</summary>
        private static MyDoctorsSearchViewModel OpenSearch(string phone)
        {
            TestApp.SignIn(phone);
            // Navigation waits until the local database holds at least one help-content row, so
            // the menu is not used while the home is still storing them.
            TestApp.Await(() => ApiConstants._gbconnection.Table<HelpContentMaster>().Any(), "the help texts the home stores");
            TestApp.Shown<MenuViewModel>().ShowMyConnections.Execute(null);
            TestApp.Shown<ConnectionsViewModel>().GoAddNewDoctorCommand.Execute(null);
            var search = TestApp.Shown<MyDoctorsSearchViewModel>();
            // Each pick list also holds a "Select" entry (Search picks it by title and the first
            // test reads it back), so a count above one means the server's items have arrived.
            TestApp.Await(() => search.Specilization.Count > 1 && search.HospitalList.Count > 1, "the specializations and hospitals");
            return search;
        }

        /// <summary>Picks as the search screen's user does; the place is what the place picker hands on.</summary>
        private static Task<bool> Search(MyDoctorsSearchViewModel search, string specialization, string radius, string place, string hospital = "Select", string name = "")
        {
            // Single throws when no entry or more than one entry has the title, so a mistyped pick
            // fails here instead of submitting a wrong search.
            search.SpecilizationSelect = search.Specilization.Single(s => s.title == specialization);
            search.RadiusSelect = search.RadiusItems.Single(r => r.title == radius);
            search.HospitalListSelect = search.HospitalList.Single(h => h.title == hospital);
            search.FirstName = name;
            // The place goes into a static on ApiConstants rather than the view model, so it stays
            // set for any later search in the same process.
            ApiConstants.Google_PlaceID = place;
            // The result is false when validation refuses the submit and shows a toast, and true
            // when the search went out, even if it found nobody.
            return search.DoDoctorSearchSubmitNew();
        }

        /// <summary>
        /// Skipping the toasts counted earlier leaves only those of the steps under test, in the
        /// order they appeared.
        /// </summary>
        private static string[] ToastsSince(int count) => Toast.Shown.Skip(count).ToArray();

        /// <summary>
        /// Takes the newest matching activity that is not finishing, so a screen closed earlier in
        /// the test never counts as open.
        /// </summary>
        private static TActivity Opened<TActivity>() where TActivity : Activity =>
            TestApp.Await(() => Activity.BackStack.OfType<TActivity>().LastOrDefault(a => !a.IsFinishing), typeof(TActivity).Name + " open");

        /// <summary>
        /// Gives null when the list has no view holder at that position, which the tests use to
        /// prove a list ends there.
        /// </summary>
        private static View Row(Activity activity, int position, int id) =>
            activity.FindViewById<RecyclerView>(Id.my_recycler_view).FindViewHolderForAdapterPosition(position)?.ItemView.FindViewById(id);

        /// <summary>
        /// The expected names come from the server's doctors; the search must return them alone and
        /// in this order.
        /// </summary>
        [Fact]
        public async Task Job13_ASearchFindsTheRegisteredDoctorsOfTheSpecializationWithinTheRadius()
        {
            var search = OpenSearch("9100000001");
            Assert.True(await Search(search, "Cardiologist", "10Km", "place-banjara-hills"));
            var results = Opened<MyDoctorsSearchResultView>();
            // Reading rows 0 and 1 in turn makes the expected array check the order of the results
            // as well as their names.
            Assert.Equal(new[] { "Asha", "Vikram" }, Enumerable.Range(0, 2).Select(i => ((TextView)Row(results, i, Id.tv_Image_Name)).Text));
            // No view holder at position 2 means the list holds exactly two doctors.
            Assert.Null(Row(results, 2, Id.tv_Image_Name));
            Assert.Equal("Cardiologist", ((TextView)Row(results, 1, Id.txtspecialization)).Text);
            // After a successful search the specialization picker is back on its "Select" entry.
            Assert.Equal("Select", search.SpecilizationSelect.title);
        }

        [Fact]
        public async Task Job13_ASearchWantsASpecializationThenAPlaceThenARadius()
        {
            var search = OpenSearch("9100000002");
            // The count is taken before the three refused submits so that only their messages are
            // compared.
            int toasts = Toast.Shown.Count;
            // Each of these three submits leaves out one field; the expected toasts show one
            // message per refused submit, and none of them opens the result screen.
            Assert.False(await Search(search, "Select", "10Km", "place-banjara-hills"));
            Assert.False(await Search(search, "Cardiologist", "10Km", ""));
            Assert.False(await Search(search, "Cardiologist", "Select", "place-banjara-hills"));
            Assert.Equal(new[] { "Please select specialization", "Please select location", "Please select Kms" }, ToastsSince(toasts));
            // The search activity is still open after the refusals; going back finishes it and
            // leaves the connections screen last on the back stack.
            var view = Opened<MyDoctorsSearchView>();
            search.GoBackToBackCommand.Execute(null);
            Assert.True(view.IsFinishing);
            Assert.Same(Opened<ConnectionsView>(), Activity.BackStack.Last());
        }

        [Fact]
        public async Task Job13_ASearchThatFindsNobodyOffersToAddTheDoctorSearchedFor()
        {
            var search = OpenSearch("9100000003");
            int toasts = Toast.Shown.Count;
            // A search that matches nobody still returns true, and its only toast is the
            // no-results message.
            Assert.True(await Search(search, "Cardiologist", "100Km", "place-banjara-hills", "Sunrise Medical Centre", "Asha"));
            Assert.Equal(new[] { "No Results Found..." }, ToastsSince(toasts));
            Opened<MyDoctorsSearchResultView>();
            // Even an empty result screen opens, and the newest dialog offers to add the doctor
            // searched for.
            var offer = (AlertDialog)Dialog.Showing.Last();
            offer.GetButton((int)DialogButtonType.Positive).PerformClick();
            Opened<PopupAddUserDoctorView>();
            var popup = TestApp.Shown<PopupAddUserDoctorViewModel>();
            // The add popup arrives filled with the name typed in the search and the hospital
            // picked.
            Assert.Equal(("Asha", "Sunrise Medical Centre"), (popup.DoctorName, popup.HospitalName));
        }

        /// <summary>Adds the user's own doctor on the search's add popup; returns the connections shown after it.</summary>
        private static ConnectionsViewModel AddOwnDoctor(MyDoctorsSearchViewModel search, string name, string phone)
        {
            // The connections view model shown now is kept so the wait below can tell the new one,
            // shown after the add, from this one.
            var before = TestApp.Shown<ConnectionsViewModel>();
            // Both screens under the popup are captured so the test can check that adding closes
            // them too.
            var earlier = new Activity[] { Opened<ConnectionsView>(), Opened<MyDoctorsSearchView>() };
            search.GoAddUserDoctor.Execute(null);
            var popup = TestApp.Shown<PopupAddUserDoctorViewModel>();
            var view = Opened<PopupAddUserDoctorView>();
            popup.DoctorName = name;
            popup.PhoneNumber = phone;
            popup.HospitalName = "Family Clinic";
            popup.AddClickCommand.Execute(null);
            // The "is var" pattern always matches; the inequality is what makes the wait return
            // only once a different connections instance is shown.
            var after = TestApp.Await(() => TestApp.Shown<ConnectionsViewModel>() is var shown && shown != before ? shown : null, "the connections again");
            // Adding finishes the popup and both earlier screens, so the fresh connections screen
            // is not stacked above stale copies.
            Assert.True(view.IsFinishing && earlier.All(a => a.IsFinishing));
            return after;
        }

        [Fact]
        public void Job14_AnOwnDoctorAddedFromTheSearchIsSavedForTheUserAndListed()
        {
            var search = OpenSearch("9100000004");
            // The name is passed with spaces around it; the saved record below shows them trimmed.
            var connections = AddOwnDoctor(search, " Kavya Nair ", "9123456789");
            var user = TestApp.Server.Users.Find(u => u.Phone == "9100000004");
            var saved = TestApp.Server.Doctors.Find(d => d.OwnerUserId == user.Id);
            // An own doctor is saved under the user's id with IsHS false.
            Assert.Equal(("Kavya Nair", "9123456789", "Family Clinic", false), (saved.Name, saved.Phone, saved.HospitalOrClinic, saved.IsHS));
            var listed = TestApp.Await(() => connections.MyDoctorsfromDB.SingleOrDefault(), "the doctor listed");
            // The local list entry carries the server's id, and its IsUserDocotor is "No".
            Assert.Equal((saved.Id, "Kavya Nair", "No"), (listed.doctorid, listed.doctorfirstname, listed.IsUserDocotor));
            Assert.Contains("Added Successfully", Toast.Shown);
            // Home > My doctors lists the same server id from the local store.
            TestApp.Shown<HomeViewModel>().ShowMyDoctors.Execute(null);
            Assert.Equal(saved.Id, TestApp.Shown<MyDoctorsViewModel>().MyDoctorsfromDB.Single().doctorid);
        }

        [Fact]
        public async Task Job14_AnOwnDoctorWithDrInsideTheNameListsWithTheNameAsTypedOnceTheConnectionsRefresh()
        {
            var connections = AddOwnDoctor(OpenSearch("9100000104"), "Sandra Andrews", "9123456788");
            // The name holds the letters "dr" inside a word; after the list is reloaded from the
            // server it must still read exactly as typed.
            await connections.GetUserDoctorList();
            Assert.Equal("Sandra Andrews", connections.MyDoctorsfromDB.Single().doctorfirstname);
        }

        [Fact]
        public void Job14_AnOwnDoctorWithoutANameOrWithAShortNumberIsRefused()
        {
            var search = OpenSearch("9100000005");
            search.GoAddUserDoctor.Execute(null);
            var popup = TestApp.Shown<PopupAddUserDoctorViewModel>();
            int toasts = Toast.Shown.Count;
            // A name of only spaces is refused first; the second submit then has a name but only
            // five digits.
            popup.DoctorName = "  ";
            popup.AddClickCommand.Execute(null);
            popup.DoctorName = "Kavya Nair";
            popup.PhoneNumber = "91234";
            popup.AddClickCommand.Execute(null);
            Assert.Equal(new[] { "Please Enter DoctorName", "Please Enter 10 Digit Mobile Number" }, ToastsSince(toasts));
            // The add button stays enabled after both refusals, so the user can correct the entry
            // and try again.
            Assert.True(popup.AddclickEnable);
            var user = TestApp.Server.Users.Find(u => u.Phone == "9100000005");
            // Neither the server nor the local doctor table got a record from the refused
            // attempts.
            Assert.Null(TestApp.Server.Doctors.Find(d => d.OwnerUserId == user.Id));
            Assert.Empty(ApiConstants._gbconnection.Table<userdoctorlist>());
        }

        /// <summary>Whether the view shows: it and every view around it are visible.</summary>
        private static bool Shown(View view) => view.Visibility == ViewStates.Visible && (view.Parent == null || Shown(view.Parent));

        /// <summary>Taps a view as its user does, who sees it.</summary>
        private static void Tap(View view)
        {
            // A hidden view can still be clicked in code, so the visibility check keeps a test
            // from passing through a button the user could not see.
            Assert.True(Shown(view));
            view.PerformClick();
        }

        /// <summary>Ticks the rows of the search's contacts screen and checks them; returns the screen once it shows them checked.</summary>
        private static MyDoctorContactView CheckContacts(params int[] rows)
        {
            // The contacts screen is reached through the search screen's from-contacts label.
            Tap(Opened<MyDoctorsSearchView>().FindViewById<TextView>(Id.FromContacts));
            var contacts = Opened<MyDoctorContactView>();
            foreach (var row in rows)
                Tap(Row(contacts, row, Id.chkCaptain));
            // The verify button checks the ticked numbers; the wait ends once row 0 has its invite
            // label bound.
            Tap(contacts.FindViewById(Id.Btn_verify));
            TestApp.Await(() => Row(contacts, 0, Id.InviteUser), "the contacts checked");
            return contacts;
        }

        [Fact]
        public void Job14_TheTickedContactsAreCheckedAndTheUnregisteredOneIsInvitedFromTheSearch()
        {
            OpenSearch("9100000006");
            // A server user with the first contact's number makes that contact check as
            // registered.
            TestApp.Server.Users.Add(new User { Phone = "9123456799", Pin = "2468", IsActive = true, FirstName = "Anil", LastName = "Rao", CountryID = 1, UserTypeId = 2 });
            // The device numbers contain dashes; the invitation below stores the second one with
            // its digits only.
            ContentResolver.DeviceContacts = new[] { ("Anil Rao", "912-345-6799"), ("Ravi Kumar", "912-345-6700"), ("Latha", "912-345-6701") };
            var contacts = CheckContacts(0, 1);
            // Only the two ticked contacts are listed after the check; the third has no row.
            Assert.Null(Row(contacts, 2, Id.ContactName));
            Assert.Equal("Doctor", ((TextView)Row(contacts, 0, Id.Is_Hs_img)).Text);
            // each row's type, tick box and invite label
            Assert.Equal(new[] { (true, true, false), (false, false, true) },
                Enumerable.Range(0, 2).Select(i => (Shown(Row(contacts, i, Id.Is_Hs_img)), Shown(Row(contacts, i, Id.chkCaptain)), Shown(Row(contacts, i, Id.InviteUser)))));
            // The row whose contact is not registered shows the invite label instead of a type and
            // a tick box.
            Tap(Row(contacts, 1, Id.InviteUser));
            var user = TestApp.Server.Users.Find(u => u.Phone == "9100000006");
            // Inviting records an invitation and an SMS for the user on the server.
            var invite = TestApp.Await(() => TestApp.Server.DoctorInvites.Find(i => i.UserId == user.Id), "the invitation");
            Assert.Equal(("9123456700", "Ravi Kumar"), (invite.ContactNumber, invite.FirstName));
            Assert.NotNull(TestApp.Server.SmsSent.Find(s => s.MobileNumber == "9123456700" && s.FromUserId == user.Id));
            // After the invitation the contacts screen finishes and the connections screen is open
            // again.
            Opened<ConnectionsView>();
            Assert.True(contacts.IsFinishing);
            Assert.Contains("Invited Successfully...", Toast.Shown);
        }

        [Fact]
        public void Job14_AContactAddedAsADoctorForAReportIsSavedForTheUserAndOpensAsHisOwn()
        {
            TestApp.SignIn("9100000007");
            ApiConstants.FromDoctorSearch = ""; // as a new process has it; the connections' search of an earlier test leaves it "Yes"
            ContentResolver.DeviceContacts = new[] { ("Ravi Kumar", "9123456701"), (null, "9123456702") }; // the second saved without a name
            // The contacts screen is reached this time from a report: add a doctor to the report,
            // tap the doctor field, then add a new doctor on the pick popup.
            TestApp.Shown<HomeViewModel>().ShowMyReports.Execute(null);
            TestApp.Shown<MyReportsListViewModel>().AddDoctorinReportCommand.Execute(null);
            Tap(Opened<AddMyReportsView>().FindViewById<TextView>(Id.addreport_doctor_name_id));
            ((popupSelectDoctListViewModel)Opened<popupSelectDoctListView>().ViewModel).GoAddNewDoctorCommand.Execute(null);
            var contacts = CheckContacts(0, 1);
            // A contact saved without a name still shows its number in its row.
            Assert.Equal("9123456702", (Row(contacts, 1, Id.ContactNumber) as TextView)?.Text);
            // From this path the invite label opens the invite-and-add screen, filled with the
            // contact's number, instead of sending an invitation as from the search.
            Tap(Row(contacts, 0, Id.InviteUser));
            Opened<InviteAndAddDoctorView>();
            var add = TestApp.Shown<InviteAndAddDoctorViewModel>();
            Assert.Equal("9123456701", add.DoctorPhNo);
            add.DoctorName = "Ravi Kumar";
            add.SaveCommandclickcommand.Execute(null);
            var user = TestApp.Server.Users.Find(u => u.Phone == "9100000007");
            // Saving creates the doctor on the server, stores it locally and makes it the report's
            // doctor in ApiConstants.MyReportsDoctorID.
            var saved = TestApp.Await(() => TestApp.Server.Doctors.Find(d => d.OwnerUserId == user.Id), "the doctor saved");
            Assert.Equal(saved.Id, TestApp.Await(() => ApiConstants._gbconnection.Table<userdoctorlist>().FirstOrDefault(), "the doctor stored").doctorid);
            Assert.Equal(saved.Id, ApiConstants.MyReportsDoctorID);

            TestApp.Shown<MenuViewModel>().ShowMyConnections.Execute(null);
            var connections = TestApp.Shown<ConnectionsViewModel>();
            // Clicking the listed doctor in connections opens the own-doctor profile popup with
            // the name and number that were saved.
            connections.MyDoctorsListClickCommand.Execute(TestApp.Await(() => connections.MyDoctorsfromDB.SingleOrDefault(), "the doctor listed"));
            var profile = TestApp.Shown<UserDoctorProfilePopupViewModel>();
            Assert.Equal(("Ravi Kumar", "9123456701"), (profile.UserFirstname, profile.UserPhoneNo));
        }

        /// <summary>Taps the doctor in Home > My doctors.</summary>
        private static void OpenFromMyDoctors(int doctorId)
        {
            TestApp.Shown<HomeViewModel>().ShowMyDoctors.Execute(null);
            var doctors = TestApp.Shown<MyDoctorsViewModel>();
            // Single throws unless exactly one listed doctor has the id, so a missing or doubled
            // entry fails here.
            doctors.MyDoctorsListClickCommand.Execute(doctors.MyDoctorsfromDB.Single(d => d.doctorid == doctorId));
        }

        /// <summary>The user's own doctor, added from the search and opened from Home > My doctors; the country codes come with the user's profile.</summary>
        private static UserDoctorProfilePopupViewModel OpenOwnDoctor(string phone)
        {
            var search = OpenSearch(phone);
            // Opening the user profile fills the local country-code table, which the edit screen's
            // code picker lists.
            TestApp.Shown<MenuViewModel>().ShowUserProfile.Execute(null);
            TestApp.Await(() => ApiConstants._gbconnection.Table<Services.DataBase.MasterTables.CountryCode>().Count(), "the country codes");
            var connections = AddOwnDoctor(search, "Kavya Nair", "9123456789");
            // The doctor is opened from Home > My doctors rather than from the connections list.
            OpenFromMyDoctors(TestApp.Await(() => connections.MyDoctorsfromDB.SingleOrDefault(), "the doctor listed").doctorid);
            return TestApp.Shown<UserDoctorProfilePopupViewModel>();
        }

        [Fact]
        public void Job15_AnOwnDoctorIsEditedThenDeleted()
        {
            var profile = OpenOwnDoctor("9100000008");
            Assert.Equal(("Kavya Nair", "9123456789", "Family Clinic"), (profile.UserFirstname, profile.UserPhoneNo, profile.HospitalorClinic));
            profile.EditCommand.Execute(null);
            var edit = TestApp.Shown<EditUserDoctorViewModel>();
            edit.UserDoctorname = "Kavya Menon";
            edit.Phonenumber = "9123400000";
            // A country code must be picked before the edit is saved.
            edit.CountrycodeSelected = edit.Countrycode.Single(c => c.title == "+91");
            edit.EditSaveClick.Execute(null);
            // Saving shows a new profile popup; the wait ends only once an instance other than the
            // one opened before is shown.
            var edited = TestApp.Await(() => TestApp.Shown<UserDoctorProfilePopupViewModel>() is var shown && shown != profile ? shown : null, "the edited doctor");
            // The shown number is the picked code followed by the ten digits.
            Assert.Equal(("Kavya Menon", "+919123400000"), (edited.UserFirstname, edited.UserPhoneNo));
            // The server record is fetched before the delete so the wait below can watch its
            // IsDeleted flag.
            var saved = TestApp.Server.Doctors.Find(d => d.Name == "Kavya Menon");
            edited.DeleteCommand_Click();
            // Deleting both marks the server record deleted and empties the local own-doctor
            // table.
            TestApp.Await(() => saved.IsDeleted && !ApiConstants._gbconnection.Table<userdoctorlist>().Any(), "the doctor deleted");
            Assert.Contains("Deleted Successfully...", Toast.Shown);
        }

        [Fact]
        public void Job15_AnEditWithoutACountryOrWithAShortNumberIsNotSent()
        {
            OpenOwnDoctor("9100000009").EditCommand.Execute(null);
            var edit = TestApp.Shown<EditUserDoctorViewModel>();
            int toasts = Toast.Shown.Count;
            edit.UserDoctorname = "Kavya Menon";
            // This first save has a new name but no country code, so it is refused.
            edit.EditSaveClick.Execute(null);
            edit.CountrycodeSelected = edit.Countrycode.Single(c => c.title == "+91");
            // Nine digits with a code picked is refused with the ten-digit message.
            edit.Phonenumber = "912340000";
            edit.EditSaveClick.Execute(null);
            Assert.Equal(new[] { "Please Select Country Code ", "Please Enter 10 digit Phone Number" }, ToastsSince(toasts));
            // The server record still has the original name and number, so neither refused edit
            // reached it.
            Assert.NotNull(TestApp.Server.Doctors.Find(d => d.Name == "Kavya Nair" && d.Phone == "9123456789"));
        }

        [Fact]
        public async Task Job16_ADoctorAddedAndApprovedShowsTheSpecializationChosenOnTheProfile()
        {
            var search = OpenSearch("9100000010");
            await Search(search, "Cardiologist", "10Km", "place-banjara-hills");
            // The add control on the first result row asks to connect with that registered doctor;
            // the wait is for the server's connection record.
            Row(Opened<MyDoctorsSearchResultView>(), 0, Id.LLAddDoctor).PerformClick();
            var user = TestApp.Server.Users.Find(u => u.Phone == "9100000010");
            var added = TestApp.Await(() => TestApp.Server.MyDoctors.Find(m => m.UserId == user.Id), "the doctor added");
            TestApp.Shown<MenuViewModel>().ShowMyConnections.Execute(null);
            var connections = TestApp.Shown<ConnectionsViewModel>();
            // The connections list is reloaded so that it includes the doctor just asked.
            await connections.GetUserDoctorList();
            int toasts = Toast.Shown.Count;
            connections.MyDoctorsListClickCommand.Execute(connections.MyDoctorsfromDB.Single());
            OpenFromMyDoctors(added.DoctorId);
            // Before the doctor approves, opening the doctor from connections and from Home > My
            // doctors gives the same awaiting-approval toast each time.
            Assert.Equal(new[] { "Awaiting Approval From Doctor...", "Awaiting Approval From Doctor..." }, ToastsSince(toasts));

            // Posting to the test server's connection route acts as the doctor; after status 1 the
            // list entry's IsUserDocotor reads "Yes".
            using (var doctor = new HttpClient())
                await doctor.PostAsync(TestApp.Api.Urls.First() + "/standin/DoctorConnection",
                    new StringContent("{\"UserId\": " + user.Id + ", \"DoctorID\": " + added.DoctorId + ", \"ConnectionStatusID\": 1}", System.Text.Encoding.UTF8, "application/json"));
            await connections.GetUserDoctorList();
            connections.MyDoctorsListClickCommand.Execute(connections.MyDoctorsfromDB.Single(d => d.IsUserDocotor == "Yes"));
            var fromConnections = TestApp.Shown<MyDoctorsProfileViewModel>();
            OpenFromMyDoctors(added.DoctorId);
            var profile = TestApp.Shown<MyDoctorsProfileViewModel>();
            // Opening from Home builds a different profile view model from the one opened through
            // connections.
            Assert.NotSame(fromConnections, profile);
            // The profile lists both specializations in this order; the last is opened on its own
            // screen.
            Assert.Equal(new[] { "Cardiologist", "General Physician" }, profile.Specializations.Select(s => s.SpecilizationName));
            profile.ShowSpecialization.Execute(profile.Specializations.Last());
            Opened<MDPspecializationView>();
            Assert.Equal("General Physician", TestApp.Shown<MDPspecializationViewModel>().SpeacializationName);
        }

        [Fact]
        public async Task Job16_ADoctorFoundShowsTheQualificationChosenOnTheProfile()
        {
            var search = OpenSearch("9100000011");
            await Search(search, "Cardiologist", "10Km", "place-banjara-hills");
            // Tapping a result's name opens the doctor's profile straight from the search results.
            Row(Opened<MyDoctorsSearchResultView>(), 0, Id.tv_Image_Name).PerformClick();
            var profile = TestApp.Shown<MyDoctorsProfileViewModel>();
            // The last qualification opens on its own screen with name, college and year.
            profile.ShowQualification.Execute(profile.Qualifications.Last());
            var view = Opened<MDPqualificationView>();
            var qualification = TestApp.Shown<MDPqualificationViewModel>();
            Assert.Equal(("MD (Cardiology)", "Gandhi Medical College", "2009"), (qualification.QualificationName, qualification.College, qualification.Year));
            // The screen's back button finishes the qualification activity.
            view.FindViewById<Button>(Id.btnbacktoList).PerformClick();
            Assert.True(view.IsFinishing);
            // Showing the qualification leaves the local qualification table empty.
            Assert.Empty(ApiConstants._gbconnection.Table<doctorqualification>());
        }
    }
}
