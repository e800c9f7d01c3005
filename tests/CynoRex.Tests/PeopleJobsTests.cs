/*
 * Drives the member, emergency-contact and connection screens end to end and checks both the app
 * and TestApp.Server after each step. Tests seed extra users with Member and act as those users by
 * posting straight to the server's endpoints through Post. Meanwhile the signed-in user works
 * through the app's own screens and commands. SeenBy reads a member's connection lists from the
 * server, Messages reads the texts sent to a number, and Toasted waits for a toast. Together these
 * let a test confirm that a change made on one side is seen on the other.
 */
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json.Nodes;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Widget;
using CynoRex.Droid.Views.Userprofile;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.Tables;
using CynoRex.ViewModels;
using CynoRex.ViewModels.HomeDashboard;
using CynoRex.ViewModels.Menu;
using CynoRex.ViewModels.MyConnections;
using CynoRex.ViewModels.UserProfile;
using CynoRexApi;
using MvvmCross.Plugins.Location;
using Xunit;

namespace CynoRex.Tests
{
    /// <summary>Jobs 6 and 9-12: members and emergency contacts, emergency help, connections, pending requests, mutual connections.</summary>
    public class PeopleJobsTests
    {
        /// <summary>Another registered, verified user of the stand-in.</summary>
        private static User Member(string phone, string name, int userType = 1) =>
            TestApp.Server.Users.Add(new User { Phone = phone, Pin = "2468", IsActive = true, TitleId = 1, FirstName = name, LastName = "Rao", CountryID = 1,
                UserTypeId = userType, SubscriptionTypeId = 1, PreferredLanguage = 1, Location = "Pune" });

        /// <summary>
        /// Finds the server's record of a user already signed in, to reach its id.
        /// </summary>
        private static User Signed(string phone) => TestApp.Server.Users.Find(u => u.Phone == phone);

        /// <summary>A call to the stand-in's endpoint as another user makes it, through the app's own path.</summary>
        private static JsonNode Post(string path, object body)
        {
            // Each call uses its own HttpClient and blocks on Result, so the server has handled
            // the request before the test goes on.
            using var client = new HttpClient();
            // The URL is the first address TestApp.Api listens on, plus "/api/" and the endpoint
            // path; the body is sent as UTF-8 JSON.
            var response = client.PostAsync(TestApp.Api.Urls.First() + "/api/" + path, new StringContent(System.Text.Json.JsonSerializer.Serialize(body), Encoding.UTF8, "application/json")).Result;
            return JsonNode.Parse(response.Content.ReadAsStringAsync().Result);
        }

        /// <summary>The texts of the SMS other than codes that the stand-in sent to the number.</summary>
        private static string[] Messages(string number)
        {
            using var client = new HttpClient();
            var sent = client.PostAsJsonAsync(TestApp.Api.Urls.First() + "/standin/Messages", new { MobileNumber = number }).Result.Content.ReadFromJsonAsync<JsonObject>().Result;
            // Returns the Text of each entry in the objSmsList the server reports for the number,
            // in the order given.
            return sent["objSmsList"].AsArray().Select(m => (string)m["Text"]).ToArray();
        }

        /// <summary>a asks b to connect and b approves, each through the stand-in's endpoints.</summary>
        private static void Connect(User a, User b)
        {
            // The first call sends the request from a to b's phone; the second posts a status
            // update for that pair, so both ends are linked without using the app.
            Post("Connections/AddExistingConnection", new { UserId = a.Id, MobileNumber = b.Phone, IsEmergency = false, MessageString = "", CountryID = 1 });
            Post("Connections/UpdateConnectionStatus", new { UserId = a.Id, ConnectedUserID = b.Id, ConnectionStatusId = 1 });
        }

        /// <summary>A request from asker to the signed-in user, opened from the connections screen's pending requests.</summary>
        private static PendingApproveOrRejectProfileViewModel OpenRequest(MvvmCross.Droid.Views.MvxAndroidViewPresenter presenter, User asker, User me)
        {
            // The asker's request carries a message, so the pending screen has something to show.
            Post("Connections/AddExistingConnection", new { UserId = asker.Id, MobileNumber = me.Phone, IsEmergency = false, MessageString = "Hi", CountryID = 1 });
            var connections = OpenConnections(presenter);
            // A pending count of "1" is the precondition for the Single call below: this request
            // must be the only one pending for the signed-in user.
            Assert.True(connections.GetPendingConnections().Result);
            Assert.Equal("1", connections.PendingCount);
            connections.PendingConnectionsclick.Execute(null);
            var pending = presenter.Screen<PendingConnectionsViewModel>();
            // Opening the one stored pending row leads to the approve-or-reject screen, which is
            // returned.
            pending.PendingConnectionsListClickCommand.Execute(pending.PendingConnectionsfromDB.Single());
            return presenter.Screen<PendingApproveOrRejectProfileViewModel>();
        }

        /// <summary>The profile, opened from the menu, once it has stored the masters it fetches (the title list comes last).</summary>
        private static UserProfileViewModel OpenProfile(MvvmCross.Droid.Views.MvxAndroidViewPresenter presenter)
        {
            TestApp.Shown<MenuViewModel>().ShowUserProfile.Execute(null);
            var profile = presenter.Screen<UserProfileViewModel>();
            // Waiting on the title master means the screens opened from the profile can read every
            // master it fetches.
            TestApp.Await(() => ApiConstants._gbconnection.Table<CynoRex.Services.DataBase.MasterTables.titlemaster>().Count() > 0, "the profile's masters");
            return profile;
        }

        /// <summary>The connections screen, opened from the menu once the dashboard has stored the help texts it shows.</summary>
        private static ConnectionsViewModel OpenConnections(MvvmCross.Droid.Views.MvxAndroidViewPresenter presenter)
        {
            // The wait runs before the menu command, so the connections screen opens with its help
            // texts already stored locally.
            TestApp.Await(() => ApiConstants._gbconnection.Table<HelpContentMaster>().Count() > 0, "help texts stored");
            TestApp.Shown<MenuViewModel>().ShowMyConnections.Execute(null);
            return presenter.Screen<ConnectionsViewModel>();
        }

        /// <summary>
        /// Fetches a user's connection lists as the server holds them, used to check the other side
        /// of a change.
        /// </summary>
        private static JsonNode SeenBy(User user) => Post("Connections/GetConnection", new { UserId = user.Id });

        /// <summary>Does act and waits until it has shown the toast text.</summary>
        private static void Toasted(System.Action act, string text)
        {
            // Only toasts raised after act are searched, so an earlier toast with the same text
            // cannot end the wait.
            int before = Toast.Shown.Count;
            act();
            TestApp.Await(() => Toast.Shown.Skip(before).Contains(text), "toast " + text);
        }

        [Fact]
        public void Job06_AMemberAddedAsEmergencyContactIsSavedAndListedAndAnUnregisteredContactIsInvited()
        {
            var presenter = TestApp.SignIn("9090000601");
            var member = Member("9090000602", "Kiran");
            // One device contact is a registered member and the other is not, so the contact list
            // shows both cases.
            ContentResolver.DeviceContacts = new[] { ("Kiran Rao", member.Phone), ("Latha", "909-000-0609") };
            OpenProfile(presenter).AddEmergenciesClick.Execute(null);
            var add = presenter.Screen<AddExistingMemberViewModel>();
            add.PhoneNumber = member.Phone;
            add.EXMemberSubmitClickCommand.Execute(null);
            var validate = presenter.Screen<ValidateMemberViewModel>();
            // The validate screen shows the member's full name as found on the server.
            Assert.Equal("Kiran Rao", validate.UserFirstName);
            Toasted(() => validate.SubmitClickCommand.Execute(null), "Member Added Successfully...");
            presenter.Screen<UserProfileViewModel>();
            // The contact must be stored on the server under the signed-in user and, after the
            // next wait, in the local table too.
            Assert.Equal(member.Phone, TestApp.Server.EmergencyContacts.Find(e => e.UserId == Signed("9090000601").Id).ContactNumber);
            TestApp.Await(() => ApiConstants._gbconnection.Table<useremergencycontactdetails>().FirstOrDefault(e => e.contactnumber == member.Phone), "contact stored");

            presenter.Screen<UserProfileViewModel>().AddEmergenciesClick.Execute(null);
            presenter.Screen<AddExistingMemberViewModel>().FromContactsClickCommand.Execute(null);
            presenter.Screen<EmergencyFContactViewModel>();
            var rows = presenter.CurrentScreen.Activity.FindViewById<RecyclerView>(Droid.Resource.Id.my_recycler_view);
            var contacts = Enumerable.Range(0, 2).Select(i => (EmerCustomContactListAdapter.MyView)rows.FindViewHolderForAdapterPosition(i)).ToList();
            // Contacts are listed in device order, by the names saved on the device.
            Assert.Equal(new[] { "Kiran Rao", "Latha" }, contacts.Select(c => c.ContactName.Text));
            // The invite row is visible for the unregistered contact, and tapping it sends the
            // invitation.
            Assert.Equal(Android.Views.ViewStates.Visible, contacts[1].LL_User.Visibility);
            Toasted(() => contacts[1].LL_User.PerformClick(), "Invite Request Sent Successfully...");
            presenter.Screen<UserProfileViewModel>();
            // The contact was saved as "909-000-0609" but the text went to 9090000609, so the
            // dashes are dropped before sending.
            Assert.Equal(new[] { "Test invites you to CynoRex" }, Messages("9090000609"));

            // A number saved as "+91 90900 00608" is invited at 9090000608, so the country prefix
            // and spaces are dropped as well.
            ContentResolver.DeviceContacts = new[] { ("Mohan", "+91 90900 00608") };
            presenter.Screen<UserProfileViewModel>().AddEmergenciesClick.Execute(null);
            presenter.Screen<AddExistingMemberViewModel>().FromContactsClickCommand.Execute(null);
            presenter.Screen<EmergencyFContactViewModel>();
            rows = presenter.CurrentScreen.Activity.FindViewById<RecyclerView>(Droid.Resource.Id.my_recycler_view);
            Toasted(() => ((EmerCustomContactListAdapter.MyView)rows.FindViewHolderForAdapterPosition(0)).LL_User.PerformClick(), "Invite Request Sent Successfully...");
            presenter.Screen<UserProfileViewModel>();
            Assert.Equal(new[] { "Test invites you to CynoRex" }, Messages("9090000608"));
        }
    
        [Fact]
        public void Job09_TheTappedDoctorIsDialledAndAnEmergencySmsGoesToEachEmergencyContactWithThePosition()
        {
            var presenter = TestApp.SignIn("9090000901");
            var sister = Member("9090000902", "Asha");
            // The emergency contact and both doctors are created through the server endpoints, so
            // the app only ever reads them.
            Post("User/SaveEmergencyContactsExistingUser", new { LoginUserId = Signed("9090000901").Id, ContactNumber = sister.Phone, RelationID = 7, CountryID = 1 });
            Post("User/SaveUserDoctor", new { UserID = Signed("9090000901").Id, UserDoctorName = "Dr Mehta", UserDoctorPhoneNumber = "9090000903", HospitalOrClinic = "City Clinic", CountryID = 1 });
            Post("User/SaveUserDoctor", new { UserID = Signed("9090000901").Id, UserDoctorName = "Dr Iyer", UserDoctorPhoneNumber = "9090000904", HospitalOrClinic = "City Clinic", CountryID = 1 });
            // The device position set here is what the emergency SMS must carry.
            MvxLocationWatcher.DeviceLocation = new MvxGeoLocation { Coordinates = new MvxCoordinates { Latitude = 17.385, Longitude = 78.4867 } };
            TestApp.Shown<HomeViewModel>().ShowEmergencies.Execute(null);
            var emergencies = presenter.Screen<EmergenciesViewModel>();
            // The contact list is fetched and awaited before the command that shows it, so the
            // screen lists the stored contact.
            Assert.True(emergencies.GetEmergencyContactListAsync().Result);
            emergencies.CallEmergencyCommand.Execute(null);
            Assert.Equal("Asha Rao", presenter.Screen<EmergyUContactsViewModel>().EmergencyContactsfromDB.Single().contactname);
            Assert.True(emergencies.GetConnectedDoctorList().Result);
            emergencies.CallDoctorsCommand.Execute(null);
            var doctors = presenter.Screen<EmergyUserDoctorsViewModel>();
            doctors.GetUserDoctorsfromDB();
            // Doctors load asynchronously; the wait ends once both are listed, and their order is
            // not relied on, hence the sort before comparing.
            var listed = TestApp.Await(() => doctors.EmergencyDoctorsfromDB.Count == 2 ? doctors.EmergencyDoctorsfromDB : null, "doctors listed");
            Assert.Equal(new[] { "9090000903", "9090000904" }, listed.Select(d => d.contactNumber).OrderBy(n => n));
            doctors.CallDoctorNowClick.Execute(listed[1]);
            var dialled = Android.Content.Context.HandedToOtherApps.Last();
            // Tapping a doctor hands a dial intent for that doctor's number to another app rather
            // than placing the call.
            Assert.Equal((Android.Content.Intent.ActionDial, "tel:" + listed[1].contactNumber), (dialled.Action, dialled.Data.ToString()));

            emergencies.SendSms();
            // The SMS is found on the server by the emergency contact's number and must carry the
            // device position as text.
            var sms = TestApp.Await(() => TestApp.Server.SmsSent.Find(s => s.MobileNumber == sister.Phone), "emergency SMS");
            Assert.Equal(("17.385", "78.4867"), (sms.Latitude, sms.Longitude));
        }

        [Fact]
        public void Job10_AConnectionIsListedOpenedAndRemoved()
        {
            var presenter = TestApp.SignIn("9090001001");
            var friend = Member("9090001002", "Meena");
            // The connection is created directly as connected on the server, so the list shows it
            // without any request.
            var connection = TestApp.Server.Connections.Add(new Connection { UserId = Signed("9090001001").Id, ConnectedUserId = friend.Id, StatusId = Connection.Connected });
            var connections = OpenConnections(presenter);
            Assert.IsType<Droid.Views.MyConnections.ConnectionsView>(presenter.CurrentScreen.Activity);
            Assert.True(connections.GetConnectionsList().Result);
            // The list fills asynchronously, so the row is awaited; SingleOrDefault also checks no
            // other row is listed.
            var row = TestApp.Await(() => connections.myconnectionsfromDB.SingleOrDefault(), "connection listed");
            Assert.Equal(("Meena", "Connected"), (row.firstname, row.connectionStatusname));
            connections.myconnectionsClickCommand.Execute(row);
            var profile = presenter.Screen<ConnectionsProfileViewModel>();
            Assert.Equal("Meena Rao", TestApp.Await(() => profile.UserFirstname, "profile shown"));

            // Removing must set the server record's status to Removed, empty the local connection
            // table and leave the friend with no connection either.
            Assert.True(profile.calRemove().Result);
            Assert.Equal(Connection.Removed, connection.StatusId);
            Assert.Empty(ApiConstants._gbconnection.Table<myconnections>());
            Assert.Empty(SeenBy(friend)["objConnectionsList"].AsArray());
        }

        [Fact]
        public void Job11_ARequestFromAnotherMemberIsPendingAndApprovingConnectsBoth()
        {
            var presenter = TestApp.SignIn("9090001101");
            var me = Signed("9090001101");
            var profile = OpenRequest(presenter, Member("9090001102", "Ravi"), me);
            Assert.Equal("Ravi Rao", profile.UserFirstname);

            // After approval the asker sees a connected row carrying the approver's phone number.
            Assert.True(profile.calConnectToApprove().Result);
            var seen = SeenBy(TestApp.Server.Users.Find(u => u.Phone == "9090001102"))["objConnectionsList"].AsArray().Single();
            Assert.Equal(("Connected", me.Phone), ((string)seen["ConnectionStatusName"], (string)seen["ContactNumber"]));
            // The local pending table is emptied asynchronously, so this waits until it holds no
            // row.
            TestApp.Await(() => !ApiConstants._gbconnection.Table<pendingconnections>().Any(), "request no longer pending");
            var connections = OpenConnections(presenter);
            Assert.True(connections.GetConnectionsList().Result);
            Assert.Equal("Connected", TestApp.Await(() => connections.myconnectionsfromDB.SingleOrDefault(), "connection listed").connectionStatusname);
        }

        [Fact]
        public void Job11_ARejectedRequestIsRemovedForBoth()
        {
            var presenter = TestApp.SignIn("9090001111");
            var asker = Member("9090001112", "Mohan");
            OpenRequest(presenter, asker, Signed("9090001111")).RejectCommand.Execute(null);

            // Rejecting returns to the pending list, empties the local pending table and gives the
            // asker one deleted entry and no connection.
            Assert.True(presenter.Screen<RejectViewModel>().calRejectConection().Result);
            presenter.Screen<PendingConnectionsViewModel>();
            Assert.Empty(ApiConstants._gbconnection.Table<pendingconnections>());
            Assert.Empty(SeenBy(asker)["objConnectionsList"].AsArray());
            Assert.Single(SeenBy(asker)["objDeletePatientList"].AsArray());
        }

        [Fact]
        public void Job12_MutualConnectionsAreTheMembersConnectedToBoth()
        {
            var presenter = TestApp.SignIn("9090001201");
            var me = Signed("9090001201");
            var friend = Member("9090001202", "Sita");
            var common = Member("9090001203", "Gopal");
            // The request to the friend is sent through the app's add screen; the server then
            // records it and the status update below links the pair.
            OpenConnections(presenter).AddOthersFbtnClick.Execute(null);
            var add = presenter.Screen<AddExistingMemberViewModel>();
            add.PhoneNumber = friend.Phone;
            add.EXMemberSubmitClickCommand.Execute(null);
            presenter.Screen<ValidateMemberViewModel>().SubmitClickCommand.Execute(null);
            TestApp.Await(() => TestApp.Server.ConnectionBetween(me.Id, friend.Id), "request sent");
            Post("Connections/UpdateConnectionStatus", new { UserId = me.Id, ConnectedUserID = friend.Id, ConnectionStatusId = 1 });
            // Gopal is linked to both the friend and the signed-in user, while Hari is linked only
            // to the friend, so the mutual list should hold Gopal alone.
            Connect(friend, common);
            Connect(common, me);
            Connect(friend, Member("9090001204", "Hari"));

            var connections = presenter.Screen<ConnectionsViewModel>();
            Assert.True(connections.GetConnectionsList().Result);
            // The friend's row is awaited because the connection list fills asynchronously.
            connections.MutualConnectionClickCommand.Execute(TestApp.Await(() => connections.myconnectionsfromDB.FirstOrDefault(c => c.firstname == "Sita"), "friend listed"));
            var mutuals = presenter.Screen<MutualConnectionsViewModel>();
            Assert.True(mutuals.GetMutualConnectionsList().Result);
            mutuals.mutualsClickCommand.Execute(mutuals.mutualsfromDB.Single());
            var mutual = presenter.Screen<MutualConnectsProfileViewModel>();
            // The mutual profile shows the member's title before the first name, and the phone
            // with "+91" in front.
            Assert.Equal(("Mr Gopal", "+91" + common.Phone), (mutual.MutualFirstName, mutual.PhoneNumber));
        }
    
        [Fact]
        public void Job06_TheAddScreenRefusesAShortNumberYourOwnAndADoctorsAndInvitesAnUnregisteredOne()
        {
            var presenter = TestApp.SignIn("9090000611");
            var doctor = Member("9090000612", "Anil", userType: 2);
            OpenConnections(presenter).AddOthersFbtnClick.Execute(null);
            var add = presenter.Screen<AddExistingMemberViewModel>();
            // Each number is refused with its own toast: one too short, the user's own number, and
            // a member created with user type 2.
            foreach (var (number, message) in new[] { ("90900", "Please Enter Mobile NUmber"), ("9090000611", "You can't add yourself"), (doctor.Phone, "This Member Can't Be Add As A HS User") })
            {
                add.PhoneNumber = number;
                Toasted(() => add.EXMemberSubmitClickCommand.Execute(null), message);
            }
            add.PhoneNumber = "9090000619";
            add.EXMemberSubmitClickCommand.Execute(null);
            // The invitation popup is awaited as the current screen, and its view as the activity
            // it shows.
            var popup = TestApp.Await(() => presenter.CurrentScreen is { ViewModel: popup_inviteViewModel, Activity: var shown } ? shown : null, "the invitation shown");
            var invite = TestApp.Await(() => popup.FindViewById<TextView>(Droid.Resource.Id.TV_Invite_user), "the invitation's layout");
            Assert.Equal(Android.Views.ViewStates.Visible, invite.Visibility);
            Toasted(() => invite.PerformClick(), "Invite Request Sent Successfully...");
            // Sending the invitation returns to the same add screen and creates no connection,
            // only the text message.
            Assert.Same(add, presenter.Screen<AddExistingMemberViewModel>());
            Assert.Equal(new[] { "Test invites you to CynoRex" }, Messages("9090000619"));
            Assert.Null(TestApp.Server.Connections.Find(c => c.UserId == Signed("9090000611").Id));
            Assert.True(add.chkbxVisibility);
            (add.PhoneNumber, add.IsEmergency) = (doctor.Phone, true); // the emergency box ticked
            Toasted(() => add.EXMemberSubmitClickCommand.Execute(null), "This Member Can't Be Add As A HS User");
            Assert.Same(add, presenter.CurrentScreen.ViewModel);
            // A contact saved without a name is listed by its number instead.
            ContentResolver.DeviceContacts = new[] { ("Latha", "909-000-0619"), (null, "909-000-0618") }; // the second saved without a name
            add.FromContactsClickCommand.Execute(null);
            presenter.Screen<CustomFromContactsViewModel>();
            var contacts = presenter.CurrentScreen.Activity.FindViewById<RecyclerView>(Droid.Resource.Id.my_recycler_view);
            Assert.Equal("Latha", ((Droid.Views.CustomContactListAdapter.MyView)contacts.FindViewHolderForAdapterPosition(0)).ContactName.Text);
            Assert.Equal("909-000-0618", ((Droid.Views.CustomContactListAdapter.MyView)contacts.FindViewHolderForAdapterPosition(1)).ContactNumber.Text);
        }

        [Fact]
        public void Job06_ASixthEmergencyContactIsRefusedAndNotSaved()
        {
            var presenter = TestApp.SignIn("9090000621");
            var me = Signed("9090000621");
            // i runs from 2 to 6, so five members become emergency contacts through the server
            // before the app adds another.
            for (int i = 2; i <= 6; i++)
                Post("User/SaveEmergencyContactsExistingUser", new { LoginUserId = me.Id, ContactNumber = Member("909000062" + i, "Contact").Phone, RelationID = 8 });
            OpenProfile(presenter).AddEmergenciesClick.Execute(null);
            var add = presenter.Screen<AddExistingMemberViewModel>();
            add.PhoneNumber = Member("9090000627", "Late").Phone;
            add.EXMemberSubmitClickCommand.Execute(null);
            var validate = presenter.Screen<ValidateMemberViewModel>();
            // The sixth contact is refused on the validate screen, which stays open, and the
            // server still holds five.
            Toasted(() => validate.SubmitClickCommand.Execute(null), "Only Five Emergency Contacts Can Be Added");
            Assert.Same(validate, presenter.CurrentScreen.ViewModel);
            Assert.Equal(5, TestApp.Server.EmergencyContacts.Where(e => e.UserId == me.Id).Count);
        }

        [Fact]
        public void Job10_ARequestYouSentWaitsForTheMemberAndDoesNotOpen()
        {
            var presenter = TestApp.SignIn("9090001011");
            // The request is sent as this user, so the list shows it as awaiting the other
            // member's approval.
            Post("Connections/AddExistingConnection", new { UserId = Signed("9090001011").Id, MobileNumber = Member("9090001012", "Usha").Phone, IsEmergency = false, MessageString = "", CountryID = 1 });
            var connections = OpenConnections(presenter);
            Assert.True(connections.GetConnectionsList().Result);
            var row = TestApp.Await(() => connections.myconnectionsfromDB.SingleOrDefault(), "request listed");
            Assert.Equal("Awaiting Approval", row.connectionStatusname);
            // Tapping a row that is still awaiting approval shows a toast and does not leave the
            // connections screen.
            Toasted(() => connections.myconnectionsClickCommand.Execute(row), "Awaiting approval from member...");
            Assert.Same(connections, presenter.CurrentScreen.ViewModel);
        }

        [Fact]
        public void Job11_ABlockedRequestStaysWithTheBlockerUntilUnblockingConnectsBoth()
        {
            var presenter = TestApp.SignIn("9090001121");
            var asker = Member("9090001122", "Vinay");
            OpenRequest(presenter, asker, Signed("9090001121")).RejectCommand.Execute(null);
            // Blocking from the reject screen hides the request from the asker but keeps a blocked
            // row in the blocker's list.
            Assert.True(presenter.Screen<RejectViewModel>().calBlockConection().Result);
            Assert.Empty(SeenBy(asker)["objConnectionsList"].AsArray());

            var connections = OpenConnections(presenter);
            Assert.True(connections.GetConnectionsList().Result);
            var row = TestApp.Await(() => connections.myconnectionsfromDB.SingleOrDefault(), "blocked member listed");
            Assert.Equal("Blocked", row.connectionStatusname);
            connections.myconnectionsClickCommand.Execute(row);
            var profile = presenter.Screen<ConnectionsProfileViewModel>();
            // The profile's status is loaded asynchronously, so unblocking waits for it.
            TestApp.Await(() => profile.ConnectionStatus, "profile shown");
            // Unblocking connects both sides, which the asker sees as connected.
            Assert.True(profile.Unblock().Result);
            Assert.Equal("Connected", (string)SeenBy(asker)["objConnectionsList"][0]["ConnectionStatusName"]);
        }

        [Fact]
        public void Job11_ApprovingARequestWithdrawnMeanwhileFails()
        {
            var presenter = TestApp.SignIn("9090001131");
            var me = Signed("9090001131");
            var asker = Member("9090001132", "Kavya");
            var profile = OpenRequest(presenter, asker, me);
            // The asker changes the request's status on the server after the profile was opened,
            // so the approval that follows must fail.
            Post("Connections/UpdateConnectionStatus", new { UserId = asker.Id, ConnectedUserID = me.Id, ConnectionStatusId = 5 });
            // Approval returns false and shows a failure toast, and the signed-in user is left
            // with no connection.
            Toasted(() => Assert.False(profile.calConnectToApprove().Result), "Failed to Connect");
            Assert.Empty(SeenBy(me)["objConnectionsList"].AsArray());
        }
    }
}
