/*
 * Drives the app through the inputs Android delivers to it: pushes sent to a notification hub tag,
 * SMS broadcasts, the preview of a friend's posted photo, and the prompt shown when an update
 * finds no connection. Each test signs in or registers its own phone number, then acts through
 * view models, view clicks and the notification tray. It checks the back stack, toasts, dialogs
 * and static ApiConstants fields. ReceiveSms turns message text into the PDU array that a
 * broadcast carries, packing each part with Septets. Dispose puts back the static state a test
 * changes, and xUnit calls it after each test on that test's own instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Widget;
using CynoRex.Droid.src.DroidUtils;
using CynoRex.Droid.Views;
using CynoRex.Droid.Views.LoginPage;
using CynoRex.Droid.Views.MyConnections;
using CynoRex.Droid.Views.OrderMedicines;
using CynoRex.Droid.Views.ReportMyself;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.Services.DataBase.Tables;
using CynoRex.ViewModels;
using CynoRex.ViewModels.LoginPage;
using Plugin.Connectivity;
using WindowsAzure.Messaging;
using Xunit;
using Resource = CynoRex.Droid.Resource;

namespace CynoRex.Tests
{
    /// <summary>The jobs that Android delivers (46-49): a push, an SMS, the photo preview, the no-internet prompt; phone numbers 917xxxxxxx.</summary>
    public class AndroidJobsTests : IDisposable
    {
        /// <summary>
        /// Every Send in these tests goes to this hub; the tag sent with it, "U-" plus a user id,
        /// selects the device's user.
        /// </summary>
        const string Hub = "PatientCare-NotificationHub";

        /// <summary>The app keeps the code of the last SMS it read for the whole process, the device its network; other tests start with none and on it.</summary>
        public void Dispose()
        {
            // Clearing both fields and going back online keeps an SMS test or an offline test from
            // changing what a later test in the same process sees.
            ApiConstants.verificationCode = ApiConstants.PIN_SMSFrom = "";
            CrossConnectivity.DeviceOffline = false;
        }

        static NotificationManager Tray => (NotificationManager)Application.Context.GetSystemService(Context.NotificationService);

        [Fact]
        public void Job46_APushOfEachKindIsNotifiedAndOpensTheScreenItNames()
        {
            TestApp.SignIn("9170000001");
            // This wait comes before any push, because the connection kinds open ConnectionsView.
            TestApp.Await(() => ApiConstants._gbconnection.Table<HelpContentMaster>().Any(), "the help texts the connections screen shows");
            // The first stored login row supplies the user id, which is used as both sender and
            // receiver id, and the mobile number, which is sent as the sender's contact number.
            var login = UserInfoDBServices.GetUserLoginDetailsDBst()[0];
            string me = login.userid.ToString();
            // One dictionary serves every kind, and the loop replaces only messageType and
            // notifId, so each kind reads the same order, pharmacy and connection values.
            var extras = new Dictionary<string, string> { ["RoleID"] = "1", ["Userid"] = me, ["NotfRecvUserid"] = me, ["Orderid"] = "7", ["DeliverPerID"] = "3",
                ["MedRequestID"] = "21", ["PrescID"] = "5", ["PharmaID"] = "9", ["MedResponseID"] = "2", ["PharaName"] = "Apollo", ["DeliverPerName"] = "Ravi",
                ["Reason"] = "door locked", ["PharmacyRejectReason"] = "no stock", ["MedicineName"] = "Metformin", ["MedicineScheduleTime"] = "08:00",
                ["MedicineScheduleDate"] = "01-03-2026", ["MedicineScheduleId"] = "4", ["UserName"] = "Asha", ["SentUserNameCntNum"] = login.MobileNumber,
                ["LogUserName"] = "Asha", ["ConnStatusId"] = "2", ["IsSender"] = "No" };
            Type orders = typeof(RespondedPharmaciesListView), connections = typeof(ConnectionsView);
            // Each entry pairs a messageType with the notification title expected for it and the
            // activity its tap should open; null marks a kind whose tap leaves the back stack top
            // unchanged.
            var kinds = new (string Kind, string Title, Type Screen)[] { ("DelInit", "Delivery Initiated", orders), ("DelComp", "Out for Delivery", orders),
                ("OrdDel", "Order Delivered", orders), ("UnDel", "Order UnDelivered", orders), ("OrderRes", "Order Responded", orders),
                ("OrderArchived", "Order Archived", orders), ("OrderRejected", "Order Archived", orders), ("OrdArchPhar", "Order Archived", null),
                ("OrdRejPhar", "Order Rejected", null), ("MedicineTime", "Medcine Remainder", typeof(MyScheduleMedicineView)),
                ("ConAdd", "Connection Pending", connections), ("ConAddMult", "Connection Pending", connections), ("ConReject", "Connection Rejected", connections),
                ("ConRepSpam", "Connection ReportSpam", connections), ("ConBlock", "Connection Blocked", connections), ("Connected", "Connection Accepted", connections),
                ("ConUnBlo", "Connection UnBlocked", connections), ("ConRemov", "Connection Removed", connections) };
            // The loop pre-increments this value, so the 18 kinds post ids 4601 to 4618 and each
            // notification can be found by its own id.
            int id = 4600;
            var texts = new Dictionary<string, string>();
            foreach (var kind in kinds)
            {
                extras["messageType"] = kind.Kind;
                extras["notifId"] = (++id).ToString();
                NotificationHub.Send(Hub, "U-" + me, extras);
                Assert.True(Tray.Posted.TryGetValue(id, out var note), kind.Kind + " not notified");
                Assert.Equal(kind.Title, note.Extras.GetString(Notification.ExtraTitle));
                texts[kind.Kind] = note.Extras.GetString(Notification.ExtraText);
                // The top activity is saved before the tap so that the check below can tell a
                // newly opened screen from no screen.
                var top = Activity.BackStack.Last();
                Tray.Open(id);
                // The pattern yields the opened activity's type only when the top changed, and
                // null otherwise, which is what the null kinds expect.
                Assert.Equal(kind.Screen, Activity.BackStack.Last() is var opened && opened != top ? opened.GetType() : null);
                // Tapping a notification also takes it out of the tray.
                Assert.False(Tray.Posted.ContainsKey(id));
            }
            // The undelivered text is built from the Reason, DeliverPerName and Orderid extras.
            Assert.Equal("Your order is undelivered due to door locked by Ravi and Order no. 7", texts["UnDel"]);
            Assert.Equal("Take Medicne Metformin After 15 minutes", texts["MedicineTime"]);
            // Only the tab left by the last kind's tap is checked.
            Assert.Equal(1, ApiConstants.Tabselected);
        }

        [Fact]
        public void APushReachesTheDeviceOnlyForTheUserSignedInOnIt()
        {
            TestApp.SignIn("9170000002");
            string first = UserInfoDBServices.GetUserLoginDetailsDBst()[0].userid.ToString();
            // Signing in the second number makes it the device's user, so the first user's id no
            // longer matches.
            TestApp.SignIn("9170000003");
            string me = UserInfoDBServices.GetUserLoginDetailsDBst()[0].userid.ToString();
            var connected = new Dictionary<string, string> { ["messageType"] = "Connected", ["notifId"] = "4621", ["RoleID"] = "1", ["LogUserName"] = "Ravi",
                ["ConnStatusId"] = "2", ["NotfRecvUserid"] = first };
            // The first send goes to the first user's tag, and the second goes to the signed-in
            // user's tag while naming the first user as receiver; neither send may post 4621.
            NotificationHub.Send(Hub, "U-" + first, connected);
            NotificationHub.Send(Hub, "U-" + me, connected);
            Assert.False(Tray.Posted.ContainsKey(4621));

            // A messageType that none of the kinds above use is still posted, with a fixed text,
            // but its tap opens nothing.
            NotificationHub.Send(Hub, "U-" + me, new Dictionary<string, string> { ["messageType"] = "Survey", ["notifId"] = "4622" });
            Assert.Equal("Unknown User details", Tray.Posted[4622].Extras.GetString(Notification.ExtraText));
            var top = Activity.BackStack.Last();
            Tray.Open(4622);
            Assert.Same(top, Activity.BackStack.Last());
        }

        [Fact]
        public void Job47_TheRegistrationSmsFillsTheLoginWhoseSignInAsksForTheVerificationCode()
        {
            // Start returns the presenter whose screens the test reads, and the login is its first
            // screen.
            var presenter = TestApp.Start();
            var start = presenter.Screen<LoginViewModel>();
            start.SignupClickCommand.Execute(null);
            var signUp = presenter.Screen<SignUpViewModel>();
            // Titles[1] is picked below, so the wait needs more than one title as well as at least
            // one language and one country code.
            TestApp.Await(() => signUp.Titles.Count > 1 && signUp.Language.Count > 0 && signUp.Countrycode.Count > 0, "sign-up masters");
            signUp.TitleSelect = signUp.Titles[1];
            signUp.FirstName = "Lata";
            signUp.ContactNumber = "9170000004";
            signUp.EmailID = "lata@example.com";
            signUp.LangSelect = signUp.Language[0];
            signUp.CountrycodeSelected = signUp.Countrycode[0];
            signUp.RegSubmitClickCommand.Execute(null);
            // The lambda returns null until the current screen is a login other than the first
            // one, that is, the login the registration returns to.
            TestApp.Await(() => presenter.CurrentScreen?.ViewModel is LoginViewModel login && login != start ? login : null, "the login screen again");
            // The server makes the PIN, so the test reads it from the server's user list.
            string pin = TestApp.Server.Users.Find(u => u.Phone == "9170000004").Pin;

            var top = Activity.BackStack.Last();
            // An SMS from another sender must leave both the back stack and the stored code
            // unchanged.
            ReceiveSms("AX-BANKSM", "Your balance is 2500");
            Assert.Same(top, Activity.BackStack.Last());
            Assert.Equal("", ApiConstants.verificationCode);
            // The registration text brings the login screen to the top with its fields filled, and
            // it keeps the PIN as the verification code.
            ReceiveSms("VK - DALROBEX", "Thank you for registering with VelvaTor as Patient and your login details are: \n\nLogin ID: 9170000004\nPIN: " + pin);
            var view = Assert.IsType<LoginView>(Activity.BackStack.Last());
            Assert.Equal(pin, ApiConstants.verificationCode);
            var filled = (LoginViewModel)view.ViewModel;
            Assert.Same(filled, presenter.CurrentScreen.ViewModel);
            // The PIN is spread over four fields; joined back together, and paired with the user
            // name, they must equal the server's values.
            Assert.Equal(("9170000004", pin), (filled.UserName, filled.Password1 + filled.Password2 + filled.Password3 + filled.Password4));
            // The same message split into two parts arrives as two PDUs in one broadcast; no login
            // screen may carry the cut-off user name of the first part, so the parts must be read
            // as one message.
            ReceiveSms("VK - DALROBEX", "Thank you for registering with VelvaTor as Patient and your login details are: \n\nLogin ID: 91700", "00004\nPIN: " + pin);
            Assert.DoesNotContain(Activity.BackStack, a => a is LoginView { ViewModel: LoginViewModel { UserName: "91700" } });
            filled = (LoginViewModel)Assert.IsType<LoginView>(Activity.BackStack.Last()).ViewModel;
            Assert.Equal(("9170000004", pin), (filled.UserName, filled.Password1 + filled.Password2 + filled.Password3 + filled.Password4));
            filled.SigninClickCommand.Execute(null);
            presenter.Screen<VerificationCodeViewModel>();
        }

        /// <summary>The SMS broadcast Android sends when a message arrives: one SMS-DELIVER PDU (3GPP TS 23.040) in "pdus" for each part of the body.</summary>
        static void ReceiveSms(string sender, params string[] body)
        {
            // Each body part becomes one PDU byte array. The sender's length byte is (length × 7 +
            // 3) / 4, so "AX-BANKSM", at 9 characters, gives (63 + 3) / 4 = 16. The byte written
            // just before the packed part counts its characters, not its bytes.
            var pdus = body.Select(part => new byte[] { 0x00, 0x04, (byte)((sender.Length * 7 + 3) / 4), 0xD0 }.Concat(Septets(sender))
                .Concat(new byte[] { 0x00, 0x00, 0x62, 0x30, 0x11, 0x21, 0x43, 0x65, 0x00, (byte)part.Length }).Concat(Septets(part)).ToArray()).ToArray();
            var intent = new Intent("android.provider.Telephony.SMS_RECEIVED");
            intent.PutExtra("pdus", Java.Lang.Object.FromArray(pdus).JavaCast<Java.IO.ISerializable>());
            Application.Context.SendBroadcast(intent);
        }

        /// <summary>Text packed in 7-bit septets; its letters, digits, spaces, line feeds, colons and dashes keep their ASCII codes in the GSM alphabet.</summary>
        static byte[] Septets(string text)
        {
            // Each character takes 7 bits, rounded up to whole bytes: 9 characters need (63 + 7) /
            // 8 = 8 bytes.
            var packed = new byte[(text.Length * 7 + 7) / 8];
            for (int n = 0, bit = 0; n < text.Length; n++, bit += 7)
            {
                // The low bits of character n go in at bit offset bit % 8 of byte bit / 8, and the
                // byte cast drops whatever does not fit.
                packed[bit / 8] |= (byte)(text[n] << (bit % 8));
                // At offset 0 or 1 all 7 bits fit in one byte; from offset 2 up, the rest spill
                // into the next byte. For n = 1 and bit = 7, one bit lands in byte 0 and the top
                // six land in byte 1 through the shift by 1.
                if (bit % 8 > 1) packed[bit / 8 + 1] |= (byte)(text[n] >> (8 - bit % 8));
            }
            return packed;
        }

        [Fact]
        public async Task Job48_AFriendsPostedPhotoOpensLargeAndIsSavedToTheGalleryAndPrinted()
        {
            // The poster and the viewer are set up through the thread tests' helpers, with the
            // viewer made a member of the poster's Today thread.
            ThreadJobsTests.Member("9170000015", "Asha");
            ThreadJobsTests.SignIn("9170000005");
            int threadId = ThreadJobsTests.Thread(new { Kind = "Today", Owner = "9170000015", Members = new[] { "9170000005" }, Title = "Knee", Text = "Swollen knee" });
            byte[] photo = { 0xFF, 0xD8, 0xFF, 0xE0, 4, 8 };
            // The friend's post carries the photo bytes as Base64.
            ThreadJobsTests.Call("standin/Post", new { ThreadID = threadId, Phone = "9170000015", Text = "Today", Photos = new[] { new { FileName = "knee-917.jpg", Bytes = Convert.ToBase64String(photo) } } });
            await ThreadJobsTests.TodayPosts();
            ((TodayPostPhotoImageAdapterRecyclerView.MyView)ThreadJobsTests.Row(ThreadJobsTests.Rows<TodayPostByThreadView>(out _), 1).gallery_photolist.FindViewHolderForAdapterPosition(0)).Imgv_.PerformClick();
            var preview = Assert.IsType<PhotoPreview>(Activity.BackStack.Last());
            var shown = TestApp.Await(() => preview.FindViewById<ImageView>(Resource.Id.Photopreview_Img).ImageBitmap, "the photo shown");
            // The bitmap shown must turn back into exactly the posted bytes.
            Assert.Equal(photo, AndroidUtils.decodeBitmapToByteArray(shown));

            // Toasts are counted first, so only those after the download click are searched.
            int toasts = Toast.Shown.Count;
            preview.FindViewById<TextView>(Resource.Id.Photopreview_ImgView_Download).PerformClick();
            TestApp.Await(() => Toast.Shown.Skip(toasts).Contains("Image Downloaded successfully to Gallery"), "the download");
            string pictures = Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryPictures).ToString();
            // The saved file is in the public Pictures folder, under the name kept in
            // HS_FilePath._file.
            Assert.Equal(photo, File.ReadAllBytes(Path.Combine(pictures, HS_FilePath._file.ToString())));

            preview.FindViewById<ImageView>(Resource.Id.photoprintimg).PerformClick();
            // The newest job of the print manager is the one the print click made.
            var job = ((Android.Print.PrintManager)preview.GetSystemService(Context.PrintService)).PrintJobs.Last();
            Assert.Equal("MyPrintJob", job.Info.Label);
            Assert.IsType<ImagePrintAdapter>(job.Document);

            preview.FindViewById<ImageView>(Resource.Id.Photopreview_Close).PerformClick();
            Assert.True(preview.IsFinishing);
        }

        [Fact]
        public async Task Job49_AnUpdateWithTheConnectionLostOpensThePromptThatOpensTheSettingsOrCloses()
        {
            // The medicine helpers seed a schedule and walk to its medicine screen, and that
            // screen's Edit click opens the edit view.
            var presenter = TestApp.SignIn("9170000007");
            MedicineJobsTests.Scheduled(MedicineJobsTests.UserOf("9170000007"), "Metformin");
            (await MedicineJobsTests.OpenMedicine(presenter, MedicineJobsTests.OpenSchedules(presenter))).FindViewById<TextView>(Resource.Id.Edit).PerformClick();
            var update = Assert.IsType<ScheduledMedicineEditView>(presenter.CurrentScreen.Activity).FindViewById<Button>(Resource.Id.EditUpdateMedicineBtn);
            // With DeviceOffline set, every network interface is filtered out, so the connectivity
            // check reports no connection.
            CrossConnectivity.DeviceOffline = true;
            // There are two rounds: Switch On must hand one settings intent to other apps, and
            // Close must hand none.
            foreach (var (button, settings) in new[] { (DialogButtonType.Positive, 1), (DialogButtonType.Negative, 0) })
            {
                // This count is taken before the click, so only the intents from this round are
                // compared.
                int handed = Context.HandedToOtherApps.Count;
                update.PerformClick();
                var prompt = Assert.IsType<CheckInternetStatus>(Activity.BackStack.Last());
                var dialog = (AlertDialog)Dialog.Showing.Last();
                Assert.Equal(("Switch On", "Close"), (dialog.GetButton((int)DialogButtonType.Positive).Text, dialog.GetButton((int)DialogButtonType.Negative).Text));
                dialog.GetButton((int)button).PerformClick();
                Assert.True(prompt.IsFinishing && !dialog.IsShowing);
                // Repeat gives one ActionSettings for the positive button and an empty sequence
                // for the negative one.
                Assert.Equal(Enumerable.Repeat(Android.Provider.Settings.ActionSettings, settings), Context.HandedToOtherApps.Skip(handed).Select(i => i.Action));
            }
        }
    }
}
