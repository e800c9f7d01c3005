using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Widget;
using CynoRex.Droid.Views;
using CynoRex.Droid.Views.LoginPage;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.MasterTables;
using CynoRex.Services.DataBase.Tables;
using CynoRex.ViewModels;
using CynoRex.ViewModels.HomeDashboard;
using CynoRex.ViewModels.LoginPage;
using CynoRex.ViewModels.Menu;
using CynoRex.ViewModels.UserProfile;
using CynoRexApi;
using MvvmCross.Droid.Views;
using MvvmCross.Plugins.Location;
using Newtonsoft.Json.Linq;
using Xunit;

namespace CynoRex.Tests
{
    /// <summary>The account jobs (1-5, 7, 8) from the start, on the API stand-in; phone numbers 908xxxxxxx.</summary>
    public class AccountJobsTests
    {
        [Fact]
        public async Task Job01_SignInTakesTheLocationStepAndTheNextStartSignsInByItself()
        {
            // The user is seeded as active with a known PIN, so the sign-in below leads to the
            // location popup rather than to verification.
            TestApp.Server.Users.Add(new User { Phone = "9080000001", Pin = "2468", IsActive = true, FirstName = "Asha", CountryID = 1, UserTypeId = 1 });
            // The device location is set before the app starts, and ApiConstants.Latitude is
            // expected to hold this 17.38 once the popup is shown.
            MvxLocationWatcher.DeviceLocation = new MvxGeoLocation { Coordinates = { Latitude = 17.38, Longitude = 78.48 } };
            var presenter = TestApp.Start();
            SignIn(presenter.Screen<LoginViewModel>(), "9080000001", "2468");

            var popup = TestApp.Shown<PopuplocationViewModel>();
            Assert.Equal(17.38, ApiConstants.Latitude);
            // The profile load is awaited directly, so the first entry's first name is read only
            // after it has arrived.
            Assert.True(await popup.GetUserProfileDetails());
            Assert.Equal("Asha", popup.userpersonaldetailslist[0].firstname);
            popup.GoToHome();
            TestApp.Shown<HomeViewModel>();

            // A second start without a fresh install keeps the stored login, so the app signs in
            // by itself and opens on the location popup with no login screen.
            TestApp.Start(freshInstall: false);
            TestApp.Shown<PopuplocationViewModel>().GoToHome();
            TestApp.Shown<HomeViewModel>();
        }

        /// <summary>Opens sign-up from the login screen and fills its form once its masters have loaded (title -1: none picked).</summary>
        private static SignUpViewModel SignUp(MvxAndroidViewPresenter presenter, int title, string name, string phone, string email)
        {
            presenter.Screen<LoginViewModel>().SignupClickCommand.Execute(null);
            var signUp = presenter.Screen<SignUpViewModel>();
            // All three master lists load in the background, so the form waits for them. Titles
            // needs more than one entry and the other two at least one, because the fields below
            // take Language[0] and Countrycode[0].
            TestApp.Await(() => signUp.Titles.Count > 1 && signUp.Language.Count > 0 && signUp.Countrycode.Count > 0, "sign-up masters");
            // A negative title leaves TitleSelect as the screen set it, which is how Job02 draws
            // the refusal for a missing title.
            if (title >= 0) signUp.TitleSelect = signUp.Titles[title];
            signUp.FirstName = name;
            signUp.ContactNumber = phone;
            signUp.EmailID = email;
            signUp.LangSelect = signUp.Language[0];
            signUp.CountrycodeSelected = signUp.Countrycode[0];
            return signUp;
        }

        [Fact]
        public void Job02_ANewAccountSignsInWithThePinSentAndIsVerifiedWithTheCode()
        {
            var presenter = TestApp.Start();
            var signUp = SignUp(presenter, -1, "Meena", "9080000002", "meena@example.com");
            // Toasts shown before this mark are ignored by every Toasted check in this test, so
            // each expected text must come from the actions below.
            var mark = Toast.Shown.Count;
            signUp.RegSubmitClickCommand.Execute(null);
            Toasted(mark, "Please Select Title");
            // After the refusal the submit stays enabled, so the same form can be sent again once
            // a title is picked.
            Assert.True(signUp.SignupEnable);
            signUp.TitleSelect = signUp.Titles[2];
            signUp.RegSubmitClickCommand.Execute(null);
            Toasted(mark, "Registration completed successfully will receive sms to your registered mobile number");

            var sms = Sms("9080000002");
            SignIn(presenter.Screen<LoginViewModel>(), "9080000002", (string)sms["Pin"]);
            var verification = presenter.Screen<VerificationCodeViewModel>();
            // A 0 put in front gives a code that cannot match, so it is refused and the server's
            // user stays inactive.
            verification.VerificationCode = "0" + (string)sms["VerificationCode"];
            verification.VerificationSubmitClick.Execute(null);
            Toasted(mark, "Please Enter Correct Verification Code");
            Assert.False(TestApp.Server.Users.Find(u => u.Phone == "9080000002").IsActive);

            verification.VerificationCode = (string)sms["VerificationCode"];
            verification.VerificationSubmitClick.Execute(null);
            // Only the correct code activates the server's user and moves the app on to the
            // location popup.
            Toasted(mark, "User Verified Successfully");
            TestApp.Shown<PopuplocationViewModel>();
            Assert.True(TestApp.Server.Users.Find(u => u.Phone == "9080000002").IsActive);

            // After verification the next start without a fresh install goes to the location
            // popup, as in Job01.
            TestApp.Start(freshInstall: false);
            TestApp.Shown<PopuplocationViewModel>();
        }

        [Fact]
        public void Job03_AForgottenPinIsSentOnlyToARegisteredNumber()
        {
            TestApp.Server.Users.Add(new User { Phone = "9080000003", Pin = "1111", IsActive = true, CountryID = 1 });
            var presenter = TestApp.Start();
            presenter.Screen<LoginViewModel>().ForgotPasswordClickCommand.Execute(null);
            var forgot = presenter.Screen<ForgotorResendPinViewModel>();
            var mark = Toast.Shown.Count;

            // Nine digits, which is refused as not a valid phone number.
            forgot.Username = "908000009";
            forgot.ForgotPasswordSubmitClick.Execute(null);
            Toasted(mark, "Please enter valid phone number");
            // Ten digits but no such user on the server, which gives the second refusal while the
            // forgot-PIN view model stays on screen.
            forgot.Username = "9080000093";
            forgot.ForgotPasswordSubmitClick.Execute(null);
            Toasted(mark, "Mobile number is not registered");
            Assert.Same(forgot, presenter.CurrentScreen.ViewModel);

            forgot.Username = "9080000003";
            forgot.ForgotPasswordSubmitClick.Execute(null);
            // The expected text has two spaces after PIN; Toasted matches whole toast texts
            // exactly, so it must be kept as it is.
            Toasted(mark, "PIN  Sent To Your Registered Mobile Number");
            presenter.Screen<LoginViewModel>();
            // The SMS carries the user's existing PIN 1111 rather than a new one.
            Assert.Equal("1111", (string)Sms("9080000003")["Pin"]);
        }

        [Fact]
        public async Task Job04_TheMenuOpensItsScreensAndAfterTwoReturnsHomeAsksOnceToLogOut()
        {
            var presenter = TestApp.SignIn("9080000004");
            var menu = TestApp.Shown<MenuViewModel>();
            // UpdateDataOnResume runs only after this load has finished, and the name and number
            // are checked after both.
            await menu.GetUserDetailsList();
            menu.UpdateDataOnResume();
            Assert.Equal("Mr Test", menu.UserName);
            // The number is shown with +91 in front of the ten digits the user signed in with.
            Assert.Equal("+919080000004", menu.PhoneNumber);
            menu.UpdatePIN.Execute(null);
            presenter.Screen<ChangePinViewModel>();
            menu.UpdateMobile.Execute(null);
            presenter.Screen<ChangeLoginIDViewModel>();
            menu.UpdateLocation.Execute(null);
            presenter.Screen<PopuplocationViewModel>();
            menu.ShowHomeCommand.Execute(null);
            presenter.Screen<HomeViewModel>();
            menu.ShowUserProfile.Execute(null);
            var profile = presenter.Screen<UserProfileViewModel>();
            // Waits for the profile's background load of the masters before the screen is closed.
            ProfileMastersKept();
            profile.CloseCommand.Execute(null);
            // The left argument is the old menu, read before the assignment replaces it. So this
            // checks that closing the profile shows a new menu view model, and it keeps that new
            // one for the steps below.
            Assert.NotSame(menu, menu = presenter.Screen<MenuViewModel>());
            menu.Profile_pic_Click.Execute(null);
            presenter.Screen<ProfileLargeimgViewModel>().GotoMenuview();
            // Same pattern: the large-image screen also returns to a new menu instance.
            Assert.NotSame(menu, menu = presenter.Screen<MenuViewModel>());
            // The count of open dialogs before logging out lets the next check take only the
            // dialogs that the logout opened.
            int shown = Dialog.Showing.Count;
            // Exactly one new dialog must appear, and clicking its positive button confirms the
            // logout.
            menu.ShowLogoutCommand.Execute(null);
            ((AlertDialog)Assert.Single(Dialog.Showing.Skip(shown))).GetButton((int)DialogButtonType.Positive).PerformClick();
            presenter.Screen<LoginViewModel>();
            // The count is back at its earlier value, so the confirmed dialog has closed.
            Assert.Equal(shown, Dialog.Showing.Count);
            // The stored login row stays, with IsLogout set, rather than being deleted.
            Assert.True(ApiConstants._gbconnection.Table<userlogindetails>().Single().IsLogout);
            // The login view is the last activity, and pressing back there must not bring MainView
            // back.
            Assert.IsType<LoginView>(Activity.BackStack.Last()).OnBackPressed();
            Assert.DoesNotContain(Activity.BackStack, a => a is MainView);

            // With IsLogout set, the next start without a fresh install opens on the login screen.
            TestApp.Start(freshInstall: false).Screen<LoginViewModel>();
        }

        [Fact]
        public async Task Job05_TheProfileShowsTheStoredDetailsAndAnEditSavesThemWithTheLocation()
        {
            // Add returns the stored user. Its Id ties the emergency contact to it, and its fields
            // are read back after the edit.
            var user = TestApp.Server.Users.Add(new User { Phone = "9080000005", Pin = "1357", IsActive = true, TitleId = 2, FirstName = "Lata", CountryID = 1, UserTypeId = 1 });
            TestApp.Server.EmergencyContacts.Add(new EmergencyContact { UserId = user.Id, ContactName = "Ravi", RelationID = 3, ContactNumber = "9080000095", CountryID = 1 });
            var presenter = TestApp.Start();
            SignIn(presenter.Screen<LoginViewModel>(), "9080000005", "1357");
            TestApp.Shown<PopuplocationViewModel>().GoToHome();
            TestApp.Shown<MenuViewModel>().ShowUserProfile.Execute(null);
            var profile = presenter.Screen<UserProfileViewModel>();
            Assert.True(await profile.GetUserProfileDetails());
            Assert.True(await profile.GetUserContactDetailsListAsync());
            Assert.True(await profile.GetEmergencyContactDetailsListAsync());
            // No address is stored yet, so this load reports false; after the edit with a place,
            // it reports true.
            Assert.False(await profile.GetAddressDetailsListAsync());
            profile.emgydel();
            Assert.Equal(("Lata", "+919080000005"), (profile.UserFirstname, profile.UserPhoneNo));
            Assert.Equal("9080000005", profile.ContactsfromDB.Single().contactnumber);
            Assert.Equal(("Ravi", "Spouse"), (profile.EmergencyfromDB.Single().contactname, profile.EmergencyfromDB.Single().relationtypename));
            ProfileMastersKept();

            profile.EditProfileClickCommand.Execute(null);
            var edit = presenter.Screen<EditUserProfileViewModel>();
            edit.LastName = "Rao";
            edit.GenderSelect = edit.Genders.Single(g => g.title == "Female");
            var mark = Toast.Shown.Count;
            // No place is set in ApiConstants yet, so the first submit is refused with the
            // location toast and the server's last name stays empty.
            Assert.False(await edit.EditSubmit());
            Toasted(mark, "Please Select Location");
            Assert.Equal("", user.LastName);
            // The place, address and image reach the edit through ApiConstants statics, so they
            // are set here, and the place and image are reset in finally even when an assertion
            // fails.
            ApiConstants.Google_PlaceID = "place-lake-road";
            ApiConstants.IncludeFullAddress = "12 Lake Road, Hyderabad";
            // Twenty bytes, 1 to 20, so a LargeBytes length of 20 on the profile shows that the
            // image was saved and read back.
            ApiConstants.UserImageBytes = Enumerable.Range(1, 20).Select(b => (byte)b).ToArray();
            try
            {
                // This address is refused with Invalid EmailID, and the same address ending in
                // .com is then accepted.
                edit.EmailID = "lata@mail";
                mark = Toast.Shown.Count;
                Assert.False(await edit.EditSubmit());
                Toasted(mark, "Invalid EmailID");
                edit.EmailID = "lata@mail.com";
                Assert.True(await edit.EditSubmit());
            }
            finally { ApiConstants.UserImageBytes = null; ApiConstants.Google_PlaceID = ""; }
            // A saved edit returns to the same profile view model instance, not to a new one.
            Assert.Same(profile, presenter.Screen<UserProfileViewModel>());
            Assert.Equal(("Rao", 2, "place-lake-road", "lata@mail.com"), (user.LastName, user.Gender, user.PlaceID, user.EmailID));

            // Reloading after the edit picks up the new last name, gender and image, and the
            // address load now succeeds.
            Assert.True(await profile.GetUserProfileDetails());
            Assert.True(await profile.GetAddressDetailsListAsync());
            profile.addrdata();
            Assert.Equal(("Rao", "Female", 20), (profile.Userlastname, profile.Usergender, profile.LargeBytes.Length));
            Assert.Equal("12 Lake Road, Hyderabad", profile.postaladdressfromDB.Single().addresstext);
            // The next start without a fresh install goes to the menu.
            TestApp.Start(freshInstall: false).Screen<MenuViewModel>();
        }

        [Fact]
        public void Job07_TheNextSignInTakesTheNewPinOnly()
        {
            var presenter = TestApp.SignIn("9080000007", "1357");
            var menu = TestApp.Shown<MenuViewModel>();
            menu.UpdatePIN.Execute(null);
            var change = presenter.Screen<ChangePinViewModel>();
            change.OldPin = "1357";
            change.NewPin = change.ConfirmPin = "8642";
            // The submit is clicked on ChangePinView itself, so the view's click handling is
            // exercised, not only a command.
            Assert.IsType<ChangePinView>(presenter.CurrentScreen.Activity).FindViewById<TextView>(Droid.Resource.Id.ChangepinSubmitbutton).PerformClick();
            // After the PIN changes, the app signs in again with the stored login and shows a new
            // menu view model, which is waited for here.
            TestApp.Await(() => TestApp.Shown<MenuViewModel>() != menu, "the stored login signing in again");
            // The local stored login now carries the new PIN.
            Assert.Equal("8642", ApiConstants._gbconnection.Table<userlogindetails>().Single().password);

            // A start with the default fresh install opens on the login screen, where both PINs
            // are tried.
            var login = TestApp.Start().Screen<LoginViewModel>();
            var mark = Toast.Shown.Count;
            SignIn(login, "9080000007", "1357");
            Toasted(mark, "Invalid Credentials");
            SignIn(login, "9080000007", "8642");
            TestApp.Shown<HomeViewModel>();
        }

        [Fact]
        public void Job08_TheNextSignInTakesTheNewNumberOnly()
        {
            var presenter = TestApp.SignIn("9080000008", "1357");
            var menu = TestApp.Shown<MenuViewModel>();
            // Waits for the home's background load of the masters before the change screen is
            // opened.
            HomeMastersKept();
            menu.UpdateMobile.Execute(null);
            var change = presenter.Screen<ChangeLoginIDViewModel>();
            change.OldLoginid = "9080000008";
            change.NewLoginid = change.ConfirmLoginid = "9080000018";
            // Both country code pickers take their first entry, so the codes match; the other
            // Job08 test gives the confirming picker a different code to draw the mismatch.
            change.NewCountrycodeSelected = change.NewCountrycode[0];
            change.ConCountrycodeSelected = change.ConCountrycode[0];
            Assert.IsType<ChangeLoginIDView>(presenter.CurrentScreen.Activity).FindViewById<TextView>(Droid.Resource.Id.changeloginbtn).PerformClick();

            var login = presenter.Screen<LoginViewModel>();
            // After the number changes, no stored login is left and the app shows the login
            // screen.
            Assert.Empty(ApiConstants._gbconnection.Table<userlogindetails>());
            var mark = Toast.Shown.Count;
            SignIn(login, "9080000008", "1357");
            // The old number no longer signs in; the new one, with the unchanged PIN, does.
            Toasted(mark, "Invalid Credentials");
            SignIn(login, "9080000018", "1357");
            TestApp.Shown<HomeViewModel>();
        }

        [Fact]
        public void Job01_SignInNamesWhatIsMissingBeforeAskingTheServer()
        {
            var login = TestApp.Start().Screen<LoginViewModel>();
            var mark = Toast.Shown.Count;
            login.SigninClickCommand.Execute(null);
            Toasted(mark, "Please Enter Mobile Number & PIN");
            SignIn(login, "908000001", "1357");
            Toasted(mark, "Please Enter 10 digit your registered mobile number");
            login.Password4 = "";
            // SignIn splits the PIN into the four boxes. With 135, Substring(3) gives an empty
            // fourth box, which draws the four-digit refusal.
            SignIn(login, "9080000011", "135");
            Toasted(mark, "Please Enter 4 digit pin");
            // All three refusals leave the same login view model on screen.
            Assert.Same(login, TestApp.Shown<LoginViewModel>());
        }

        [Fact]
        public void Job02_AnUnverifiedLoginAsksForTheCodeAtEachStartUntilItIsCancelled()
        {
            // This user is not active and has a known verification code, so signing in leads to
            // the verification screen.
            TestApp.Server.Users.Add(new User { Phone = "9080000012", Pin = "4321", VerificationCode = "654321", CountryID = 1 });
            var presenter = TestApp.Start();
            SignIn(presenter.Screen<LoginViewModel>(), "9080000012", "4321");
            var verification = presenter.Screen<VerificationCodeViewModel>();
            var mark = Toast.Shown.Count;
            // Submitting with no code entered is refused.
            verification.VerificationSubmitClick.Execute(null);
            Toasted(mark, "Please Enter Verification Code");
            verification.ResendVerification.Execute(null);
            Toasted(mark, "Verification code sent successfully");

            // The next start without a fresh install returns to verification while the stored
            // login is unverified.
            presenter = TestApp.Start(freshInstall: false);
            presenter.Screen<VerificationCodeViewModel>().VerificationCancel.Execute(null);
            presenter.Screen<LoginViewModel>();
            // Cancelling deletes the stored login and leaves the server's user inactive.
            Assert.Empty(ApiConstants._gbconnection.Table<userlogindetails>());
            Assert.False(TestApp.Server.Users.Find(u => u.Phone == "9080000012").IsActive);
        }

        [Fact]
        public void Job02_ANumberAlreadyRegisteredIsRefused()
        {
            TestApp.Server.Users.Add(new User { Phone = "9080000022", Pin = "1357", CountryID = 1 });
            var presenter = TestApp.Start();
            // Title index 1 is picked, so that the refusal comes from the number already being
            // registered.
            var signUp = SignUp(presenter, 1, "Kiran", "9080000022", "kiran@example.com");
            var mark = Toast.Shown.Count;
            signUp.RegSubmitClickCommand.Execute(null);
            Toasted(mark, "Mobile number already registered");
            Assert.Same(signUp, presenter.CurrentScreen.ViewModel);
            // The refusal adds no second user with this number.
            Assert.Single(TestApp.Server.Users.Where(u => u.Phone == "9080000022"));
        }

        [Fact]
        public void Job07_AWrongOldPinOrAMismatchedConfirmationIsRefusedAndAForgottenPinIsSentAgain()
        {
            var presenter = TestApp.SignIn("9080000017", "1357");
            TestApp.Shown<MenuViewModel>().UpdatePIN.Execute(null);
            var change = presenter.Screen<ChangePinViewModel>();
            var submit = Assert.IsType<ChangePinView>(presenter.CurrentScreen.Activity).FindViewById<TextView>(Droid.Resource.Id.ChangepinSubmitbutton);
            var mark = Toast.Shown.Count;
            // Only the old PIN is wrong here; each of the next two tries breaks one other rule.
            change.OldPin = "7531";
            change.NewPin = change.ConfirmPin = "8642";
            submit.PerformClick();
            Toasted(mark, "Please enter correct old pin");
            change.OldPin = "1357";
            change.ConfirmPin = "8643";
            submit.PerformClick();
            Toasted(mark, "Confrm pin and new pin should be same please re-enter");
            // A new PIN equal to the old one is the third refusal.
            change.NewPin = change.ConfirmPin = "1357";
            submit.PerformClick();
            Toasted(mark, "Your new pin and old pin should not be same");
            // None of the three refused tries changed the PIN on the server.
            Assert.Equal("1357", TestApp.Server.Users.Find(u => u.Phone == "9080000017").Pin);

            change.ForgotPwdcommand.Execute(null);
            Toasted(mark, "PIN  Sent To Your Registered Mobile Number");
            // PIN_SMSFrom records that this resend came from the change-PIN screen.
            Assert.Equal("ChangePinResend", ApiConstants.PIN_SMSFrom);
        }

        [Fact]
        public void Job08_ANumberOfAnotherAccountIsRefusedAndTheLoginKept()
        {
            TestApp.Server.Users.Add(new User { Phone = "9080000038", Pin = "1357", CountryID = 1 });
            var presenter = TestApp.SignIn("9080000028");
            var menu = TestApp.Shown<MenuViewModel>();
            HomeMastersKept();
            menu.UpdateMobile.Execute(null);
            var change = presenter.Screen<ChangeLoginIDViewModel>();
            change.OldLoginid = "9080000028";
            change.NewLoginid = change.ConfirmLoginid = "9080000038";
            change.NewCountrycodeSelected = change.NewCountrycode[0];
            // The confirming picker takes the second country code while the new one takes the
            // first, which is refused as a mismatch.
            change.ConCountrycodeSelected = change.ConCountrycode[1];
            var view = Assert.IsType<ChangeLoginIDView>(presenter.CurrentScreen.Activity);
            var mark = Toast.Shown.Count;
            view.FindViewById<TextView>(Droid.Resource.Id.changeloginbtn).PerformClick();
            Toasted(mark, "Country code mismatch");
            change.ConCountrycodeSelected = change.ConCountrycode[0];
            view.FindViewById<TextView>(Droid.Resource.Id.changeloginbtn).PerformClick();
            // With the codes matching, the number is refused because another account holds it.
            Toasted(mark, "Mobile number already registered");
            // Cancel opens a confirmation dialog, and its positive button, clicked next, returns
            // to a new menu.
            view.FindViewById<TextView>(Droid.Resource.Id.Cancelbutttonchangeloginitem).PerformClick();
            ((AlertDialog)Dialog.Showing.Last()).GetButton((int)DialogButtonType.Positive).PerformClick();
            Assert.NotSame(menu, presenter.Screen<MenuViewModel>());
            // The stored login and the server's user both keep the old number.
            Assert.Equal("9080000028", ApiConstants._gbconnection.Table<userlogindetails>().Single().username);
            Assert.NotNull(TestApp.Server.Users.Find(u => u.Phone == "9080000028"));
        }

        /// <summary>
        /// Puts each PIN character in its own box, and Substring(3) gives the fourth box the rest.
        /// A three-character PIN therefore leaves that box empty, and a PIN shorter than three
        /// characters throws ArgumentOutOfRangeException.
        /// </summary>
        static void SignIn(LoginViewModel login, string phone, string pin)
        {
            login.UserName = phone;
            login.Password1 = pin.Substring(0, 1);
            login.Password2 = pin.Substring(1, 1);
            login.Password3 = pin.Substring(2, 1);
            login.Password4 = pin.Substring(3);
            login.SigninClickCommand.Execute(null);
        }

        /// <summary>Waits for the profile screen's background load of the masters, whose last list is the titles.</summary>
        static void ProfileMastersKept() => TestApp.Await(() => ApiConstants._gbconnection.Table<titlemaster>().Count() > 0, "the profile's masters");

        /// <summary>Waits for the home's background load of the masters, whose last list is the address types.</summary>
        internal static void HomeMastersKept() => TestApp.Await(() => ApiConstants._gbconnection.Table<addresstypemaster>().Count() > 0, "the home's masters");

        /// <summary>
        /// Waits until a toast shown after the mark has exactly this text.
        /// </summary>
        static void Toasted(int mark, string text) => TestApp.Await(() => Toast.Shown.Skip(mark).Contains(text), "the toast " + text);

        /// <summary>What the stand-in's SMS to the number carries: the verification code and the PIN.</summary>
        static JObject Sms(string phone)
        {
            using var client = new HttpClient();
            var answer = client.PostAsync(TestApp.Api.Urls.First() + "/standin/Sms", new StringContent("{\"MobileNumber\":\"" + phone + "\"}", Encoding.UTF8, "application/json")).Result;
            return JObject.Parse(answer.Content.ReadAsStringAsync().Result);
        }
    }
}
