/*
 * Drives the app's real screens and view models against a server to check lab reports and
 * prescriptions: adding, listing, editing, archiving, deleting, searching and forwarding them.
 * Each test signs in its own phone number through OpenHome, which sets _presenter, _home and
 * _phone for the helpers to read, so OpenHome must run before OpenReports, AddReport or
 * AddPrescription. The helpers act as a user would: tapping views, choosing popup entries, picking
 * dates, and feeding a picture file to a screen's activity-result handler. The checks read the
 * local database, the server's lists and the toasts, and compare photos byte for byte with
 * Picture, including copies downloaded from blob URLs.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Widget;
using CynoRex.Droid;
using CynoRex.Droid.src.DroidUtils;
using CynoRex.Droid.Views;
using CynoRex.Droid.Views.SeekOpinion;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.Services.DataBase.MasterTables;
using CynoRex.Services.DataBase.Tables;
using CynoRex.ViewModels;
using CynoRex.ViewModels.HomeDashboard;
using CynoRex.ViewModels.Prescriptions;
using CynoRex.ViewModels.Menu;
using CynoRex.ViewModels.MyHealth;
using CynoRex.ViewModels.SeekOpinion;
using MvvmCross.Droid.Views;
using MvvmCross.Platform;
using Newtonsoft.Json.Linq;
using Xunit;

namespace CynoRex.Tests
{
    /// <summary>Jobs 28-33: lab reports and prescriptions, from the home dashboard; phone numbers 913xxxxxxx.</summary>
    public class RecordJobsTests
    {
        /// <summary>
        /// Set at sign-in; helpers call Screen&lt;T&gt; and CurrentScreen on it to reach the view
        /// model and activity now shown.
        /// </summary>
        private MvxAndroidViewPresenter _presenter;
        /// <summary>
        /// Each test enters a feature through one of this view model's Show commands.
        /// </summary>
        private HomeViewModel _home;
        /// <summary>
        /// The signed-in user; OpenReports looks up the server user id from it.
        /// </summary>
        private string _phone;

        /// <summary>A JPEG's signature, then bytes.</summary>
        private static readonly byte[] Picture = new byte[] { 0xFF, 0xD8, 0xFF }.Concat(Enumerable.Range(0, 300).Select(i => (byte)(i * 7))).ToArray();

        /// <summary>Signs in and waits for the help texts the home screen stores (the empty lists show them).</summary>
        private void OpenHome(string phone)
        {
            // The assignment inside the call records the phone, so later helpers act for this
            // user.
            _presenter = TestApp.SignIn(_phone = phone);
            _home = TestApp.Shown<HomeViewModel>();
            // TestApp.Await polls until the condition holds, and the string names what it waited
            // for. Here it waits until the local help-content table has as many rows as the
            // server's master list, so screens that show help texts for empty lists have them
            // stored.
            TestApp.Await(() => ApiConstants._gbconnection.Table<HelpContentMaster>().Count() == TestApp.Server.MasterList("objHelpContentMasterList").Count, "the help texts");
        }

        /// <summary>
        /// Assumes the server has a user with this phone; otherwise Find yields no user and reading
        /// Id fails.
        /// </summary>
        private static int UserId(string phone) => TestApp.Server.Users.Find(u => u.Phone == phone).Id;

        private static string[] Toasts(Action act)
        {
            // Notes how many toasts exist before acting and returns only the newer ones, so a
            // check never matches a toast from an earlier step.
            int before = Toast.Shown.Count;
            act();
            return Toast.Shown.Skip(before).ToArray();
        }

        /// <summary>Chooses the master entry titled title in the report type (or centre) popup that command opens.</summary>
        private void Choose(System.Windows.Input.ICommand command, string title)
        {
            // The command opens the selection popup; Screen then returns that popup's view model.
            command.Execute(null);
            var popup = _presenter.Screen<Popup_Select_ReportNameViewModel>();
            // Single fails unless exactly one master entry has this title.
            popup.ReportTypeListSelect = popup.ReportTypeList.Single(m => m.title == title);
            // Confirming writes the choice back to the screen that opened the popup.
            popup.SelectCommand.Execute(null);
        }

        /// <summary>The reports list, once its masters are stored; the user has a doctor of their own to choose for a report.</summary>
        private MyReportsListViewModel OpenReports()
        {
            // Saves a doctor for the user straight through the API, so the doctor list in
            // AddReport has exactly the one entry its Single call expects.
            Call("api/User/SaveUserDoctor", new { UserID = UserId(_phone), UserDoctorName = "Meera Rao", UserDoctorPhoneNumber = "9130000999", CountryID = 1 });
            _home.ShowMyReports.Execute(null);
            var list = _presenter.Screen<MyReportsListViewModel>();
            // Waits until both master tables hold more than one row before any caller chooses a
            // report type or centre from them.
            TestApp.Await(() => ApiConstants._gbconnection.Table<diagnosticmaster>().Count() > 1 && ApiConstants._gbconnection.Table<reporttestmaster>().Count() > 1, "the report masters");
            return list;
        }

        /// <summary>Adds a report on the add screen, as its user does: a photo from the gallery, the type, centre, date and doctor; returns it as listed.</summary>
        private async Task<myreports> AddReport(MyReportsListViewModel list, string type, string centre, string date)
        {
            list.AddDoctorinReportCommand.Execute(null);
            var add = _presenter.Screen<AddMyReportsViewModel>();
            // IsType both checks that the current activity is the add screen and casts it, so
            // views can be tapped on it.
            var view = Assert.IsType<AddMyReportsView>(_presenter.CurrentScreen.Activity);
            // The photo is picked first; the save tap later refuses a report without one.
            PickPicture(view, Resource.Id.add_photo_id);
            Choose(add.GotoSelectReportType, type);
            Choose(add.GotoSelectDiagnosticname, centre);
            PickDate(view.FindViewById<TextView>(Resource.Id.addreports_reportdate_id), DateTime.Parse(date));
            // Tapping the doctor field opens the doctor list as a new activity, and its view model
            // is read from the end of the back stack.
            view.FindViewById<TextView>(Resource.Id.addreport_doctor_name_id).PerformClick();
            var doctors = (popupSelectDoctListViewModel)Assert.IsType<popupSelectDoctListView>(Activity.BackStack.Last()).ViewModel;
            // Loads the user's doctors from the server; the next line's Single relies on the one
            // doctor OpenReports saved.
            Assert.True(await doctors.GetUserDoctorList());
            doctors.DoctorSelect.Execute(doctors.Doctors.Single());
            view.FindViewById<Button>(Resource.Id.savereport_id).PerformClick();
            // The add screen finishes itself once the save is accepted, so the wait is on that
            // rather than on the server.
            TestApp.Await(() => view.IsFinishing, "the report saved");
            // Reloads the list from the local database before the new row is looked up.
            list.GetMyReportsListfrmDB();
            // Matches the row by its date in dd-MM-yyyy form, the way the list stores it; First
            // takes the earliest match when two reports share a day.
            return list.MyReportsfromDB.First(r => r.DateOfReport == DateTime.Parse(date).ToString("dd-MM-yyyy"));
        }

        /// <summary>Picks the picture on the screen through its add-photo button, as the gallery and the crop screen hand it back.</summary>
        private static void PickPicture(Activity view, int button, byte[] bytes = null)
        {
            // The first tap opens a popup window, and the second taps the gallery button inside
            // it.
            view.FindViewById<ImageView>(button).PerformClick();
            PopupWindow.Showing.Last().ContentView.FindViewById(Resource.Id.custom_layout_picture_btn).PerformClick();
            // A fresh temporary subdirectory each call gives every picked photo its own path, even
            // though the file name repeats.
            var picture = Path.Combine(Directory.CreateTempSubdirectory("gallery").FullName, "photo.jpg");
            File.WriteAllBytes(picture, bytes ?? Picture);
            // Calls the activity's non-public OnActivityResult through reflection with request
            // code 1000, an Ok result and a file URI, as the gallery would hand the picture back.
            view.GetType().GetMethod("OnActivityResult", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(view, new object[] { 1000, Result.Ok, new Intent().SetData(Android.Net.Uri.FromFile(new Java.IO.File(picture))) });
        }

        /// <summary>Picks the day in the date dialog that tapping the field opens.</summary>
        private static void PickDate(TextView field, DateTime day)
        {
            // Tapping the field opens the date dialog, which is then the last dialog showing.
            field.PerformClick();
            var date = (DatePickerDialog)Dialog.Showing.Last();
            // Setting the date and pressing the positive button runs the field's date-set handler,
            // just as a user's pick would.
            date.UpdateDate(day);
            date.GetButton((int)DialogButtonType.Positive).PerformClick();
        }

        [Fact]
        public async Task Job28_AReportAddedOnTheAddScreenListsWithItsDoctorAndShowsItsPhoto()
        {
            // Every test signs in a phone number of its own, so server records from one test never
            // appear in another.
            OpenHome("9130000028");
            var list = OpenReports();
            var report = await AddReport(list, "Blood test", "Lakeview Labs", "2026-02-03");
            // The user started with no reports, so exactly one row must be listed.
            Assert.Single(list.MyReportsfromDB);
            // The listed doctor name carries a "Dr." prefix before the stored name.
            Assert.Equal(("Blood test", "Lakeview Labs", "03-02-2026", "Dr.Meera Rao"), (report.TestName, report.DiagnosticCenterName, report.DateOfReport, report.DoctorFullName));
            // ReportPhoto is a local file path, and that file must hold exactly the picked bytes.
            Assert.Equal(Picture, File.ReadAllBytes(report.ReportPhoto));
            list.MyReportsListClickCommand.Execute(report);
            var profile = _presenter.Screen<MyReportsProfileViewModel>();
            // Both the test name and the report type name show the chosen type.
            Assert.Equal(("Blood test", "Blood test"), (profile.TestName, profile.ReportTypeName));
            // Loads the report's photos from the server for the profile screen.
            Assert.True(await profile.GetReportDetailsView(report.ReportId));
            var photo = profile.MyReportPhotosList.Single();
            // Asks for a blob URL for the uploaded image's name and downloads it, proving the
            // upload carried the exact picked bytes.
            var url = await CommonMethods.BlobURLFetch(new JObject { { "FileName", photo.Reportimagename }, { "EntityType", "Image" } });
            Assert.Equal(Picture, await new HttpClient().GetByteArrayAsync(url));
        }

        [Fact]
        public async Task Job28_AReportKeptOnTheServerWithoutAPhotoDoesNotListWithThePhotoOfOneAddedHere()
        {
            OpenHome("9130000428");
            var list = OpenReports();
            var added = await AddReport(list, "Blood test", "Lakeview Labs", "2026-02-03");
            // Adds a second report with no photo straight to the server list, the way one from
            // elsewhere would arrive, then syncs the list.
            TestApp.Server.Reports.Add(new CynoRexApi.Report { UserId = UserId(_phone), TestId = 1, UserDefinedReportName = "Blood test", DateOfReport = new DateTime(2026, 2, 4) });
            Assert.True(await list.GetMyReportsListAsync());
            // After the sync, the added report keeps its own local photo path, and the server-only
            // report has none, so a photo never spreads to a report it does not belong to.
            Assert.Equal(added.ReportPhoto, list.MyReportsfromDB.Single(r => r.ReportId == added.ReportId).ReportPhoto);
            Assert.True(string.IsNullOrEmpty(list.MyReportsfromDB.Single(r => r.ReportId != added.ReportId).ReportPhoto));
        }

        [Fact]
        public void Job28_TheAddScreenRefusesAReportWithoutItsPhotoOrItsDoctor()
        {
            OpenHome("9130000328");
            OpenReports().AddDoctorinReportCommand.Execute(null);
            var add = _presenter.Screen<AddMyReportsViewModel>();
            var view = Assert.IsType<AddMyReportsView>(_presenter.CurrentScreen.Activity);
            var save = view.FindViewById<Button>(Resource.Id.savereport_id);
            // With nothing filled in, the photo check comes first.
            Assert.Contains("Please attach atleast one report", Toasts(() => save.PerformClick()));

            PickPicture(view, Resource.Id.add_photo_id);
            // The global photo path list holds exactly one file, with the picked bytes.
            Assert.Equal(Picture, File.ReadAllBytes(ApiConstants.Global_MyReportsPhotoPathList.Single()));
            Choose(add.GotoSelectReportType, "Blood test");
            PickDate(view.FindViewById<TextView>(Resource.Id.addreports_reportdate_id), new DateTime(2026, 2, 3));
            // With photo, type and date but no doctor (and no centre), the doctor toast is shown.
            Assert.Contains("Please Select Doctor", Toasts(() => save.PerformClick()));
            // Neither refused save sent anything to the server.
            Assert.Null(TestApp.Server.Reports.Find(r => r.UserId == UserId("9130000328")));
        }

        [Fact]
        public void Job48_ANewReportsPhotoOpensInItsPreviewAndOfTwoTheOneTappedInTheSlider()
        {
            OpenHome("9130000048");
            OpenReports().AddDoctorinReportCommand.Execute(null);
            _presenter.Screen<AddMyReportsViewModel>();
            var view = Assert.IsType<AddMyReportsView>(_presenter.CurrentScreen.Activity);
            var photos = view.FindViewById<RecyclerView>(Resource.Id.PhotoRecyclerView);
            // Picture followed by its reverse: 606 bytes that differ from Picture, so the two
            // previews can be told apart.
            byte[] second = Picture.Concat(Picture.Reverse()).ToArray();
            foreach (var (picture, preview) in new[] { (Picture, typeof(MyReportsPhotoPreview)), (second, typeof(ImageSliderPreview)) })
            {
                PickPicture(view, Resource.Id.add_photo_id, picture);
                // Taps the newest photo in the strip: position Count - 1, which is 0 after the
                // first pick and 1 after the second.
                photos.FindViewHolderForAdapterPosition(ApiConstants.Global_MyReportsPhotoPathList.Count - 1).ItemView.PerformClick();
                var shown = Activity.BackStack.Last();
                // With one photo, the tap opens the single preview; with two, it opens the slider.
                Assert.IsType(preview, shown);
                // The bitmap shown, turned back into bytes, must equal the bytes just picked.
                Assert.Equal(picture, AndroidUtils.decodeBitmapToByteArray(shown.FindViewById<ImageView>(Resource.Id.Photopreview_Img).ImageBitmap));
                shown.FindViewById<ImageView>(Resource.Id.Photopreview_Close).PerformClick();
                // The close button finishes the preview activity.
                Assert.True(shown.IsFinishing);
            }
        }

        [Fact]
        public async Task Job28_AnEditedReportChangesAnArchivedOneMovesToThePastAndADeletedOneIsGone()
        {
            OpenHome("9130000128");
            var list = OpenReports();
            var report = await AddReport(list, "X-ray", "City Diagnostics", "2026-01-10");
            list.MyReportsListClickCommand.Execute(report);
            var profile = _presenter.Screen<MyReportsProfileViewModel>();
            profile.GoToEditCommand.Execute(null);
            var edit = _presenter.Screen<EditMyReportsProfileViewModel>();
            // Only the report type changes; the centre must survive the edit.
            Choose(edit.GotoSelectReportType, "Ultrasound");
            // SaveMyReports returns true once the edit is saved; the server record is checked
            // next.
            Assert.True(await edit.SaveMyReports());
            var edited = TestApp.Server.Reports.Find(r => r.Id == report.ReportId);
            Assert.Equal(("Ultrasound", "City Diagnostics"), (edited.UserDefinedReportName, edited.DiagnosticUserDefinedName));

            // Moving to the past marks the report "Old" on the server.
            Assert.True(await profile.MovetoPastReportCommand());
            Assert.Equal("Old", TestApp.Server.Reports.Find(r => r.Id == report.ReportId).Status);
            Assert.True(await list.GetMyPastReportsListAsync());
            // The past list then holds just this report, with its edited type and "Old" status.
            Assert.Equal(("Ultrasound", "Old"), list.MyPastReportsfromDB.Select(r => (r.TestName, r.ReportStatus)).Single());

            // The profile opened from the past list is the one that deletes.
            list.MyPastReportsListClickCommand.Execute(list.MyPastReportsfromDB[0]);
            Assert.True(await _presenter.Screen<MyReportsProfileViewModel>().DeleteReportCommand());
            Assert.True(TestApp.Server.Reports.Find(r => r.Id == report.ReportId).IsDeleted);
            // Deletion flags the server record as deleted but removes the local row entirely.
            Assert.Empty(ApiConstants._gbconnection.Table<myreports>());
        }

        [Fact]
        public void Job28_APopupChoiceThatNamesNothingIsRefused()
        {
            OpenHome("9130000228");
            OpenReports().AddDoctorinReportCommand.Execute(null);
            // Opens the report-type popup directly, with no report data entered.
            _presenter.Screen<AddMyReportsViewModel>().GotoSelectReportType.Execute(null);
            var popup = _presenter.Screen<Popup_Select_ReportNameViewModel>();
            // Confirming with no entry chosen is refused.
            Assert.Contains("Please select Report Type", Toasts(() => popup.SelectCommand.Execute(null)));
            popup.ReportTypeListSelect = popup.ReportTypeList.Single(m => m.title == "Others");
            // The "Others" entry also needs a typed name.
            Assert.Contains("Please Enter Report Name", Toasts(() => popup.SelectCommand.Execute(null)));
            popup.otherReportname = "Thyroid panel";
            // With a name, the popup closes and the add screen is shown again.
            popup.SelectCommand.Execute(null);
            _presenter.Screen<AddMyReportsViewModel>();
            // The typed name and the id that goes with "Others" (5, as this check expects) are
            // kept in ApiConstants for the add screen.
            Assert.Equal(("Thyroid panel", 5), (ApiConstants.MyReportTypeUDName, ApiConstants.MyReportTypeId));
        }

        [Fact]
        public async Task Job29_ASearchFindsTheReportsOfTheTypeAndOpensOne()
        {
            OpenHome("9130000029");
            var list = OpenReports();
            await AddReport(list, "Blood test", "City Diagnostics", "2026-01-05");
            await AddReport(list, "Urine test", "City Diagnostics", "2026-01-06");
            list.GoSearchReportsCommand.Execute(null);
            var search = _presenter.Screen<MyReportSearchViewModel>();
            // Searches by type only, which should skip the first report.
            Choose(search.GotoSelectReportType, "Urine test");
            search.GoSearchCommand.Execute(null);

            var found = _presenter.Screen<SearchReportViewModel>();
            // Only the second report matches; its date shows in dd-MM-yyyy form.
            Assert.Equal("06-01-2026", found.MySearchReportsList.Single().DateOfReport);
            // The click handler reads the report id from ApiConstants.ReportId rather than from an
            // argument, so it is set first.
            ApiConstants.ReportId = found.MySearchReportsList[0].ReportId;
            found.SearchReportViewModelClick();
            var profile = _presenter.Screen<MyReportsProfileViewModel>();
            Assert.Equal("Urine test", profile.TestName);
            // deleted from its screen, the report tapped again in the results is not found
            Assert.True(await profile.DeleteReportCommand());
            // The lookup is asynchronous, so the toast is awaited rather than gathered by Toasts.
            int before = Toast.Shown.Count;
            found.SearchReportViewModelClick();
            TestApp.Await(() => Toast.Shown.Skip(before).Contains("No Report Found."), "no report found");
            // The results screen stays current when the report can no longer be found.
            Assert.Same(found, _presenter.CurrentScreen.ViewModel);
        }

        [Fact]
        public async Task Job29_AnEmptySearchIsRefusedAndOneThatMatchesNothingSaysSo()
        {
            OpenHome("9130000129");
            var list = OpenReports();
            await AddReport(list, "Blood test", "City Diagnostics", "2026-01-05");
            list.GoSearchReportsCommand.Execute(null);
            var search = _presenter.Screen<MyReportSearchViewModel>();
            // A search with no field filled in is refused at once.
            Assert.Contains("Enter Atleast One Field", Toasts(() => search.GoSearchCommand.Execute(null)));
            // A centre for which this user has no reports.
            Choose(search.GotoSelectDiagnosticname, "Lakeview Labs");
            int before = Toast.Shown.Count;
            search.GoSearchCommand.Execute(null);
            // Again the server search runs asynchronously, so its toast is awaited.
            TestApp.Await(() => Toast.Shown.Skip(before).Contains("No Results Found"), "no results");
        }

        [Fact]
        public async Task Job30_TheReportsToForwardListNewestFirstAndOneShowsItsPhotos()
        {
            OpenHome("9130000030");
            var list = OpenReports();
            await AddReport(list, "Blood test", "City Diagnostics", "2026-01-05");
            // The later-dated report is added second, so the listing order cannot just follow the
            // order they were added.
            var xray = await AddReport(list, "X-ray", "City Diagnostics", "2026-03-01");
            _home.ShowForwardReports.Execute(null);
            var forward = _presenter.Screen<FwdReportsListViewModel>();
            Assert.True(await forward.GetMyReportsList());
            // Reports to forward are listed newest report date first.
            Assert.Equal(new[] { "X-ray", "Blood test" }, forward.MyReportsfromDB.Select(r => r.TestName));

            // FwdReportViewModel reads the report id from ApiConstants when it is constructed, so
            // the id is set before IocConstruct.
            ApiConstants.ReportId = xray.ReportId;
            var report = (FwdReportViewModel)Mvx.IocConstruct(typeof(FwdReportViewModel));
            Assert.Equal(("X-ray", "X-ray", "01-03-2026"), (report.TestName, report.ReportTypeName, report.DateOfReport));
            Assert.True(await report.GetReportDetailsView(xray.ReportId));
            // The photo comes back as a local file holding the picked bytes.
            Assert.Equal(Picture, File.ReadAllBytes(report.MyReportPhotosList.Single().PhotolocalPath));
        }

        [Fact]
        public async Task Job30_Job33_AReportAndAPrescriptionForwardedInAThreadShowWithTheirPhotosToAMember()
        {
            OpenHome("9130000430");
            var report = await AddReport(OpenReports(), "Blood test", "City Diagnostics", "2026-01-05");
            AddPrescription("9130000430", "City Hospital", new DateTime(2026, 2, 10));
            // The prescription's id is taken from the server, where AddPrescription saved it.
            int prescriptionId = TestApp.Server.Prescriptions.Find(p => p.UserId == UserId("9130000430")).Id;
            // Signing in the second user replaces _presenter, _home and _phone; the first user's
            // data now stays on the server.
            OpenHome("9130000431");
            // Creates a thread through a server route, with the first user as owner and the second
            // as its only member; the reply carries the new thread's id as NewID.
            var thread = Call("standin/Thread", new { Kind = "ReportNow", Owner = "9130000430", Members = new[] { "9130000431" }, Title = "Results", Text = "Please see" });
            // Posts into that thread as the owner, attaching the report and prescription by id.
            Call("standin/Post", new { ThreadID = (int)thread["NewID"], Phone = "9130000430", Text = "Forwarded", Reports = new[] { report.ReportId }, Prescriptions = new[] { prescriptionId } });
            TestApp.Shown<MenuViewModel>().ShowMyHealth.Execute(null);
            TestApp.Shown<HealthProfileViewModel>().ShowHealthToday.Execute(null);
            var threads = TestApp.Shown<MyHealthTodayDashboardViewModel>();
            // Waits for the shared thread to reach the member's local database, then opens it.
            threads.RNThreadListClickCommand.Execute(TestApp.Await(() => threads.GetMyRNthreadsfromDB.SingleOrDefault(), "the thread shared"));
            _presenter.Screen<RNPostByThreadViewModel>();
            // Applies ThreadJobsTests.Rows to the post screen; its out value is discarded.
            ThreadJobsTests.Rows<RNPostByThreadView>(out _);

            // The forwarded-report view model reads the report id from ApiConstants at
            // construction.
            ApiConstants.PostReportID = report.ReportId;
            var forwarded = (FwdReportPostViewModel)Mvx.IocConstruct(typeof(FwdReportPostViewModel));
            Assert.True(await forwarded.GetdataFromDb());
            Assert.Equal(("Blood test", "05-01-2026"), (forwarded.TestName, forwarded.DateOfReport));
            Assert.True(await forwarded.GetReportDetailsView(report.ReportId));
            // The member's local copy of the photo matches what the owner picked.
            Assert.Equal(Picture, File.ReadAllBytes(forwarded.MyReportPhotosList.Single().PhotolocalPath));

            // Set before construction, for the same reason as the report id above.
            ApiConstants.PostPrescriptionID = prescriptionId;
            var prescription = (FwdPrescriptionPostViewModel)Mvx.IocConstruct(typeof(FwdPrescriptionPostViewModel));
            Assert.True(prescription.GeTDataFromDB());
            Assert.Equal(("City Hospital", "10-02-2026"), (prescription.Hospital, prescription.Date));
            Assert.True(await prescription.GetPrescPhotosAPI(prescriptionId));
            // The prescription's single attachment row points to a local file with the picked
            // bytes.
            Assert.Equal(Picture, File.ReadAllBytes(ApiConstants._gbconnection.Table<uploadprescriptionattachments>().Single().PhotolocalPath));
        }

        private static JObject Call(string path, object body)
        {
            // Posts the body as JSON to the first API URL joined with the path, blocking on
            // Result. The status code is not checked, and a reply that is not a JSON object makes
            // the parse throw.
            var answer = new HttpClient().PostAsync(TestApp.Api.Urls.First() + "/" + path, new StringContent(JObject.FromObject(body).ToString(), System.Text.Encoding.UTF8, "application/json")).Result;
            return JObject.Parse(answer.Content.ReadAsStringAsync().Result);
        }

        /// <summary>
        /// Adds a prescription on the upload screen the prescriptions screen opens, with its photos (Picture by default)
        /// picked on that screen, which lists them.
        /// </summary>
        private MyPrescriptionsViewModel AddPrescription(string phone, string hospital, DateTime date, params byte[][] photos)
        {
            _home.ShowMyPrescriptions.Execute(null);
            var mine = _presenter.Screen<MyPrescriptionsViewModel>();
            mine.ScheduleMedicineClick.Execute(null);
            var add = _presenter.Screen<AddUploadPrescriptionViewModel>();
            var view = Assert.IsType<Droid.Views.Prescriptions.AddUploadPrescriptionView>(_presenter.CurrentScreen.Activity);
            // With no photos given, Picture alone is attached.
            photos = photos.Length == 0 ? new[] { Picture } : photos;
            // Each photo goes through the attachment button, one pick at a time.
            foreach (var photo in photos) PickPicture(view, Resource.Id.imv_MNP_preattachment, photo);
            var listed = view.FindViewById<RecyclerView>(Resource.Id.rcv_MNP_new_prescription);
            // The recycler must list exactly the picked photos, in the order picked, each decoded
            // from its shown bitmap.
            Assert.Equal(photos, Enumerable.Range(0, listed.GetAdapter().ItemCount).Select(i => AndroidUtils.decodeBitmapToByteArray(
                ((Droid.Views.Prescriptions.PrescriptionPhotoSelectedImageAdaptersRecyclerView.MyView)listed.FindViewHolderForAdapterPosition(i)).Imgv_.ImageBitmap)));
            // Date, hospital and remark are set on the view model directly, not through the views.
            add.DateOfPrescription = date;
            add.HospitalName = hospital;
            add.Remark = "Fever";
            add.SaveMyPrescription();
            // Waits until the server holds a prescription for this user from this hospital.
            TestApp.Await(() => TestApp.Server.Prescriptions.Find(p => p.UserId == UserId(phone) && p.HospitalName == hospital), "the prescription saved");
            // Returns the prescriptions view model so callers can refresh and check its lists.
            return mine;
        }

        [Fact]
        public async Task Job31_APrescriptionUploadedWithTwoPhotosPickedOnItsScreenServesThemAndListsAsActiveThenArchivedThenIsDeleted()
        {
            OpenHome("9130000031");
            // A second, different photo, built as in the preview test.
            byte[] second = Picture.Concat(Picture.Reverse()).ToArray();
            var mine = AddPrescription("9130000031", "City Hospital", new DateTime(2026, 2, 10), Picture, second);
            Assert.True(await mine.GetMyPrescriptionsAsync());
            var prescription = TestApp.Await(() => mine.MyMedPrescActiveList.SingleOrDefault(), "the active prescription");
            Assert.Equal(("Fever", "10-02-2026"), (prescription.ProblemDetails, prescription.DateOfPrescription));
            // Downloads every photo the server holds for this prescription through its blob URL.
            var served = await Task.WhenAll(TestApp.Server.Photos.Where(p => p.PrescriptionId == prescription.MyMedicineId).Select(async p =>
                await new HttpClient().GetByteArrayAsync(await CommonMethods.BlobURLFetch(new JObject { { "FileName", p.FileName }, { "EntityType", "Image" } }))));
            // Both photos come back in the order picked.
            Assert.Equal(new[] { Picture, second }, served);

            // The command only selects the prescription; MoveToArchive then archives it.
            mine.ArchiveClickCommand.Execute(prescription);
            Assert.True(mine.MoveToArchive());
            // The server status id after archiving, as this check expects it.
            Assert.Equal(4, TestApp.Server.Prescriptions.Find(p => p.Id == prescription.MyMedicineId).StatusId);
            // The archived prescription is listed with the status name "Cancelled".
            Assert.Equal("Cancelled", TestApp.Await(() => mine.MyMedPresListArchiveDb.SingleOrDefault(), "the archived prescription").PrescriptionStatusName);

            mine.DeleteClickCommand.Execute(mine.MyMedPresListArchiveDb[0]);
            // Like archiving, deletion is a selection followed by a call.
            Assert.True(mine.DeleteClick());
            Assert.True(TestApp.Server.Prescriptions.Find(p => p.Id == prescription.MyMedicineId).IsDeleted);
            // The server flags the record as deleted, and the local table is emptied.
            Assert.Empty(ApiConstants._gbconnection.Table<mymedicineprescription>());
        }

        [Fact]
        public void Job31_APrescriptionWithoutItsDateIsRefusedAndNotSaved()
        {
            OpenHome("9130000131");
            _home.ShowMyPrescriptions.Execute(null);
            _presenter.Screen<MyPrescriptionsViewModel>().ScheduleMedicineClick.Execute(null);
            var add = _presenter.Screen<AddUploadPrescriptionViewModel>();
            add.HospitalName = "City Hospital";
            // A hospital without a date is refused.
            Assert.Contains("Please select date of prescription", Toasts(add.SaveMyPrescription));
            // The upload screen stays current after the refusal.
            Assert.Same(add, _presenter.CurrentScreen.ViewModel);
            Assert.Null(TestApp.Server.Prescriptions.Find(p => p.UserId == UserId("9130000131")));
        }

        [Fact]
        public async Task Job31_APrescriptionSavedWithTheDoctorChosenOnItsDoctorScreenListsThatDoctor()
        {
            OpenHome("9130000231");
            // Gives the user one doctor on the server before the upload screen opens.
            Call("api/User/SaveUserDoctor", new { UserID = UserId("9130000231"), UserDoctorName = "Meera Rao", UserDoctorPhoneNumber = "9130000998", CountryID = 1 });
            // Loads the user's doctors through a separately constructed doctor-list view model
            // before the prescriptions screens open.
            Assert.True(await ((popupSelectDoctListViewModel)Mvx.IocConstruct(typeof(popupSelectDoctListViewModel))).GetUserDoctorList());
            _home.ShowMyPrescriptions.Execute(null);
            var mine = _presenter.Screen<MyPrescriptionsViewModel>();
            mine.ScheduleMedicineClick.Execute(null);
            var add = _presenter.Screen<AddUploadPrescriptionViewModel>();
            (add.DateOfPrescription, add.HospitalName) = (new DateTime(2026, 2, 10), "City Hospital");
            // Tapping the doctor field on the upload screen opens the doctor screen.
            Assert.IsType<Droid.Views.Prescriptions.AddUploadPrescriptionView>(_presenter.CurrentScreen.Activity).FindViewById<TextView>(Resource.Id.tv_NMS_doctorname).PerformClick();
            var view = Assert.IsType<UploadPresotherDocView>(Activity.BackStack.Last());
            var submit = view.FindViewById<Button>(Resource.Id.Submit_btn);
            // Submitting with no doctor chosen is refused.
            Assert.Contains("Please select atleast one.", Toasts(() => submit.PerformClick()));
            var doctor = (UploadPresotherDocViewModel)view.ViewModel;
            // The doctor's title begins with the saved name, so StartsWith is used rather than
            // equality.
            doctor.DoctorSelect = doctor.Doctors.Single(d => d.title.StartsWith("Meera Rao"));
            // This time the submit closes the doctor screen and writes the choice back.
            submit.PerformClick();

            var upload = Assert.IsType<Droid.Views.Prescriptions.AddUploadPrescriptionView>(Activity.BackStack.Last());
            // The upload screen's doctor field now shows the chosen doctor.
            Assert.StartsWith("Meera Rao", upload.FindViewById<TextView>(Resource.Id.tv_NMS_doctorname).Text);
            ((AddUploadPrescriptionViewModel)upload.ViewModel).SaveMyPrescription();
            // The upload screen finishes once the save is accepted.
            TestApp.Await(() => upload.IsFinishing, "the prescription saved");
            Assert.True(await mine.GetMyPrescriptionsAsync());
            // As with reports, the listed doctor name carries the "Dr." prefix.
            Assert.Equal("Dr.Meera Rao", TestApp.Await(() => mine.MyMedPrescActiveList.SingleOrDefault(), "the prescription listed").DoctorFullName);
        }

        [Fact]
        public void Job32_UploadedPrescriptionsListOpenAndAreFoundByTheirDates()
        {
            OpenHome("9130000032");
            AddPrescription("9130000032", "City Hospital", new DateTime(2026, 2, 10));
            AddPrescription("9130000032", "Lake Clinic", new DateTime(2026, 2, 12));
            _home.ShowUploadedPrescriptions.Execute(null);
            var uploaded = _presenter.Screen<UploadPrescriptionListViewModel>();
            // The hospitals are compared after sorting, so the order the list happens to use does
            // not matter.
            Assert.Equal(new[] { "City Hospital", "Lake Clinic" }, uploaded.MyPrescriptionsfromDB.Select(p => p.hospitalname).OrderBy(h => h));
            // One attachment row for each prescription, since each was uploaded with one photo.
            Assert.Equal(2, ApiConstants._gbconnection.Table<uploadprescriptionattachments>().Count());
            uploaded.MyPrescriptionsListClickCommand.Execute(uploaded.MyPrescriptionsfromDB.Single(p => p.hospitalname == "Lake Clinic"));
            Assert.Equal("12-02-2026", _presenter.Screen<UploadPrescriptionProfileViewModel>().DateofPrescription);

            uploaded.GoOnlineSearchPrescriptionsCommand.Execute(null);
            var search = _presenter.Screen<UploadPrescriptionSearchViewModel>();
            var view = Assert.IsType<UploadPrescriptionSearchView>(_presenter.CurrentScreen.Activity);
            // A date range that takes in the second prescription's date but not the first's.
            PickDate(view.FindViewById<TextView>(Resource.Id.From_date), new DateTime(2026, 2, 11));
            PickDate(view.FindViewById<TextView>(Resource.Id.To_date), new DateTime(2026, 2, 28));
            search.GoSearchCommand.Execute(null);
            _presenter.Screen<SearchUPrescriptionResultListViewModel>();
            Assert.Equal("Lake Clinic", ApiConstants.SearchUPrescritpionResultList.Single().HospitalName);
            // The search result carries the photo's thumbnail bytes, which equal the picked bytes.
            Assert.Equal(Picture, ApiConstants.SearchUPrescritpionResultList[0].PrescriptionThumbnailBytes);
        }

        [Fact]
        public void Job32_AnEmptyPrescriptionSearchIsRefused()
        {
            OpenHome("9130000132");
            _home.ShowUploadedPrescriptions.Execute(null);
            _presenter.Screen<UploadPrescriptionListViewModel>().GoOnlineSearchPrescriptionsCommand.Execute(null);
            var search = _presenter.Screen<UploadPrescriptionSearchViewModel>();
            // A prescription search with no field filled in is refused.
            Assert.Contains("Enter atleast one field", Toasts(() => search.GoSearchCommand.Execute(null)));
        }

        [Fact]
        public async Task Job33_ThePrescriptionsToForwardListAndOneShowsItsAttachment()
        {
            OpenHome("9130000033");
            AddPrescription("9130000033", "City Hospital", new DateTime(2026, 2, 10));
            _home.ShowForwardPrescriptions.Execute(null);
            var forward = _presenter.Screen<FwdPrescriptionListViewModel>();
            Assert.True(await forward.GetMyPrescriptions());
            // After the server fetch, the list is read from the local database into the active
            // list.
            forward.GetMedicinesListFromDB();
            var prescription = forward.MymedicineprescriptionActive.Single();
            Assert.Equal("Fever", prescription.ProblemDetails);

            // FwdPrescriptionViewModel takes the prescription id from ApiConstants when it is
            // constructed.
            ApiConstants.MyMedicineId = prescription.MyMedicineId;
            var shown = (FwdPrescriptionViewModel)Mvx.IocConstruct(typeof(FwdPrescriptionViewModel));
            Assert.Equal("City Hospital", shown.Hospital);
            Assert.True(await shown.GetPrescPhotosAPI(prescription.MyMedicineId));
            // Exactly one attachment row exists, the photo that AddPrescription picked.
            var attachment = ApiConstants._gbconnection.Table<uploadprescriptionattachments>().Single();
            Assert.Equal(Picture, File.ReadAllBytes(attachment.PhotolocalPath));
        }
    }
}
