/*
 * Tests medicine schedules, their medicines, a day's doses and the user's own dose timings, and
 * offers static helpers that AndroidJobsTests also calls. A test seeds rows straight into
 * TestApp.Server, signs in, and walks the screens through commands and presenter.Screen. Where a
 * view would fill the static ApiConstants fields, the test sets them itself. Results are read back
 * in three places: from the seeded server objects after the app has acted on them, from the local
 * tables through ApiConstants._gbconnection, and from the toasts that follow a count taken before
 * the step. Each test signs in its own phone number and seeds rows for that user only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using CynoRex.Droid;
using CynoRex.Droid.Views;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.Tables;
using CynoRex.ViewModels;
using CynoRex.ViewModels.HomeDashboard;
using CynoRex.ViewModels.Medicines;
using CynoRex.ViewModels.Schedules;
using CynoRexApi;
using MvvmCross.Droid.Views;
using Newtonsoft.Json.Linq;
using Xunit;

namespace CynoRex.Tests
{
    /// <summary>Jobs 34-37: medicine schedules, their medicines, the doses of a day and the user's own dose timings.</summary>
    public class MedicineJobsTests
    {
        /// <summary>
        /// Looks up the seeded server user by phone; the tests use its Id as the owner of the rows
        /// they add.
        /// </summary>
        internal static User UserOf(string phone) => TestApp.Server.Users.Find(u => u.Phone == phone);

        /// <summary>A schedule of the user holding a regular medicine taken every morning for ten days from today.</summary>
        internal static (Schedule, Medicine) Scheduled(User user, string medicineName)
        {
            // Add hands back the stored schedule, and the medicine below points to its Id.
            var schedule = TestApp.Server.Schedules.Add(new Schedule { UserId = user.Id, DoctorName = "Dr Rao", ProblemDetails = "Sugar" });
            // A duration of 10 starting today makes the last day today plus 9, as Job35 reads from
            // the list. The single timing with RxTimingId 1 is the morning dose that other tests
            // move, skip or add to.
            var medicine = TestApp.Server.Medicines.Add(new Medicine { UserId = user.Id, ScheduleId = schedule.Id, RxTypeId = 1, MedicineName = medicineName, PowerValue = "500",
                PowerUomId = 1, Dosage = "1", DosageuomId = 1, Duration = 10, DurationUomId = 1, MedicineFrequencyId = 1, StartDate = DateTime.Today,
                Timings = new List<MedicineTiming> { new MedicineTiming { RxTimingId = 1 } } });
            return (schedule, medicine);
        }

        /// <summary>The schedules screen, from the home dashboard through the medicines hub.</summary>
        internal static SchedulesViewModel OpenSchedules(MvxAndroidViewPresenter presenter)
        {
            // The home dashboard's command reaches the medicines hub, and the hub's command
            // reaches the schedules screen.
            TestApp.Shown<HomeViewModel>().ShowMedicines.Execute(null);
            presenter.Screen<MedicinesViewModel>().MyScheduleMedicineCommand.Execute(null);
            return presenter.Screen<SchedulesViewModel>();
        }

        /// <summary>Clicks a view, then Yes on the dialog that the click opens.</summary>
        private static void Press(View view)
        {
            // The dialog must already be showing when the click returns, because the newest dialog
            // is read straight after it.
            view.PerformClick();
            ((AlertDialog)Dialog.Showing.Last()).GetButton((int)DialogButtonType.Positive).PerformClick();
        }

        /// <summary>The medicine screen of a schedule's only medicine, from the schedules list.</summary>
        internal static async Task<Activity> OpenMedicine(MvxAndroidViewPresenter presenter, SchedulesViewModel schedules)
        {
            // The list is loaded first. Single throws unless there is exactly one active schedule,
            // and the same holds for the one medicine below.
            await schedules.GetSchedulesListAsync();
            schedules.DetailsClickCommand.Execute(schedules.ActiveSchedulesList.Single());
            var medicines = presenter.Screen<MedSchedListViewModel>();
            await medicines.GetMedicinesAsync();
            medicines.MedicineClick.Execute(medicines.Medicines.Single());
            // IsType also returns the activity, already typed, for the caller's clicks.
            return Assert.IsType<ScheduledMedicineView>(presenter.CurrentScreen.Activity);
        }

        /// <summary>The add-medicine form filled as its view would: a 500 mg tablet, one every morning for ten days from today.</summary>
        private static async Task<AddMedicineforScheduleViewModel> MorningTablet(AddMedicineforScheduleViewModel add)
        {
            // Both master lists are loaded before the selections below look up their entries by
            // title; Single throws if a title is missing or repeated.
            await add.GetTypeOfMedicineMasters();
            await add.GetDosageMastersDetails();
            add.TypeOfMedicineSelect = add.TypeOfMedicine.Single(t => t.title == "Tablet");
            add.MedicineName = "Metformin";
            add.PowerName = "500";
            add.DosageNameText = "1";
            add.DosageUOMSelect = add.DosageUOM.Single(d => d.title == "Tablet");
            add.DurationNameText = "10";
            // Duration and frequency come from new master models with id 1, not from a loaded
            // list.
            add.DurationUOMSelect = new MasterDataModel { id = 1, title = "Days" };
            add.MedicinefrequencySelect = new MasterDataModel { id = 1, title = "Daily" };
            // The start date, the timings list and the timings array live in ApiConstants, where
            // the form's view would put them; the date is written as yyyy-MM-dd.
            ApiConstants.AddMedicineForScheduledate = DateTime.Today.ToString("yyyy-MM-dd");
            ApiConstants.ObjrxTimingsList = new List<addmedicinescheduleRxTimings> { new addmedicinescheduleRxTimings { RxTimingId = 1 } };
            ApiConstants.JARxTimings = new JArray(new JObject { ["RxTimingId"] = 1, ["IsCustom"] = false, ["TimingsName"] = "Morning" });
            return add;
        }

        /// <summary>The toasts shown since before, once there are count of them.</summary>
        private static string[] ToastsSince(int before, int count) =>
            TestApp.Await(() => Toast.Shown.Count >= before + count ? Toast.Shown.Skip(before).ToArray() : null, count + " toasts");

        [Fact]
        public async Task Job34_AScheduleForAPrescriptionGetsAMedicineTakenEveryMorning()
        {
            var presenter = TestApp.SignIn("9140000001");
            // The prescription is seeded on the server so that the new-schedule screen can list
            // it.
            var prescription = TestApp.Server.Prescriptions.Add(new Prescription { UserId = UserOf("9140000001").Id, DoctorName = "Rao", DateOfPrescription = "01-03-2026", ProblemDetails = "Sugar" });

            OpenSchedules(presenter).GoAddNewSchedule.Execute(null);
            var newSchedule = presenter.Screen<NewScheduleViewModel>();
            await newSchedule.GetMyPrescriptionsAsync();
            // Picking the prescription's row is what links the schedule to it.
            newSchedule.SchRadiobtnCheckCommand.Execute(newSchedule.MyPresList.Single());
            Assert.True(await newSchedule.SaveNewSchedule());

            // Saving the schedule moves on to its medicines list, where the medicine is then
            // added.
            var medicines = presenter.Screen<MedSchedListViewModel>();
            medicines.AddMedicine.Execute(null);
            var add = await MorningTablet(presenter.Screen<AddMedicineforScheduleViewModel>());
            Assert.True(await add.SaveMedicineNewMethod());

            // After the medicine is saved, the same medicines list instance is current again.
            Assert.Same(medicines, presenter.Screen<MedSchedListViewModel>());
            Assert.True(await medicines.GetMedicinesAsync());
            Assert.Equal("Metformin", medicines.Medicines.Single().MedicineName);
            var saved = TestApp.Server.Medicines.Find(m => m.UserId == prescription.UserId);
            // The saved medicine points to the prescription through MyMedicineId and to the
            // schedule id the app kept in ApiConstants.ScheduleID, and it has the single timing 1.
            Assert.Equal((prescription.Id, ApiConstants.ScheduleID, 1), (saved.MyMedicineId, saved.ScheduleId, saved.Timings.Single().RxTimingId));
        }

        [Fact]
        public async Task Job35_AMedicineOfASchedule_ThenTheSchedule_AreDiscontinued_AndTheScheduleDeleted()
        {
            var presenter = TestApp.SignIn("9140000002");
            var (schedule, medicine) = Scheduled(UserOf("9140000002"), "Atorvastatin");
            var schedules = OpenSchedules(presenter);
            var view = await OpenMedicine(presenter, schedules);
            var row = schedules.ActiveSchedulesList.Single();
            // The end date is the start plus 9 days, which is ten days counting the start day.
            Assert.Equal((schedule.Id, "Dr Rao", DateTime.Today.AddDays(9).ToString("dd-MM-yyyy")), (row.ScheduleId, row.DoctorName, row.EndDate));

            // Press confirms the dialog that the discontinue click opens.
            Press(view.FindViewById<TextView>(Resource.Id.disCont));
            var discontinue = presenter.Screen<DiscontinueMedicineViewModel>();
            // Await returns the reason row once the list holds one titled Side effects, and that
            // row is selected at once.
            discontinue.ReasonListSelect = TestApp.Await(() => discontinue.ReasonList.FirstOrDefault(r => r.title == "Side effects"), "reasons");
            discontinue.DiscontinueCommand.Execute(null);
            // The seeded medicine object itself is watched, and the server's change to it is what
            // ends the wait.
            TestApp.Await(() => medicine.StatusId == MedicineStatus.Discontinued && medicine.ReasonId == 2, "medicine discontinued");

            // Each command picks the row and the method call after it confirms: first
            // discontinuing, then deleting.
            schedules.DiscontinueClickCommand.Execute(row);
            schedules.DiscontinueScheduleClick();
            TestApp.Await(() => schedule.StatusId == MedicineStatus.Discontinued, "schedule discontinued");
            schedules.DeleteClickCommand.Execute(row);
            schedules.DeleteClick();
            // The delete's toast is awaited before the server flag and the local table are
            // checked.
            TestApp.Await(() => Toast.Shown.LastOrDefault() == "Schedules Deleted Successfully...", "deleted");
            Assert.True(schedule.IsDeleted);
            // Deleting also empties the local schedules table.
            Assert.Empty(ApiConstants._gbconnection.Table<scheduleslist>().ToList());
        }

        [Fact]
        public async Task Job36_OneMedicineIsSkippedTodayAndTheRestTakenAll()
        {
            var presenter = TestApp.SignIn("9140000003");
            // Two medicines in two schedules, both at the seeded morning timing.
            var (_, metformin) = Scheduled(UserOf("9140000003"), "Metformin");
            var (_, aspirin) = Scheduled(UserOf("9140000003"), "Aspirin");
            OpenSchedules(presenter).AllSchedulesClick.Execute(null);
            var today = presenter.Screen<MyScheduleMedicineViewModel>();
            Assert.True(await today.GetMedScheduleListDate());
            // The list is sorted so the check does not depend on list order; both doses come at
            // 08:00 AM.
            Assert.Equal(new[] { "Aspirin 08:00 AM", "Metformin 08:00 AM" }, today.SchedulemedicinedataList.Select(d => d.MedicineName + " " + d.MedicineScheduleTime).OrderBy(d => d));

            // The command selects the Aspirin row and Skipicon skips it; the wait then looks for
            // the row's status name to become Skipped.
            today.SkipClickCommand.Execute(today.SchedulemedicinedataList.Single(d => d.MedicineName == "Aspirin"));
            today.Skipicon.Execute(null);
            TestApp.Await(() => today.SchedulemedicinedataList.Single(d => d.MedicineName == "Aspirin").MedicineStatusname == "Skipped", "skipped");
            // Take acts on the rest of the day and reopens the day as a new view model.
            today.Takeicon.Execute(null);
            // The lambda returns null while the current screen is still the first day's view model
            // or a screen of another type, so Await yields only the reopened one.
            var reopened = TestApp.Await(() => presenter.CurrentScreen?.ViewModel as MyScheduleMedicineViewModel == today ? null : presenter.CurrentScreen?.ViewModel as MyScheduleMedicineViewModel, "day reopened");
            await reopened.GetMedScheduleListDate();
            // Locally the skipped dose reads Skip and the other reads Taken; the server doses of
            // both medicines must agree, in the order Aspirin, then Metformin.
            Assert.Equal(new[] { "Aspirin Skip", "Metformin Taken" }, reopened.SchedulemedicinedataList.Select(d => d.MedicineName + " " + d.MedicineStatus).OrderBy(d => d));
            Assert.Equal(new[] { "Skip", "Taken" }, new[] { aspirin, metformin }.Select(m => TestApp.Server.Doses.Find(d => d.MedicineId == m.Id).Status));
            reopened.CloseButton.Execute(null);
        }

        [Fact]
        public async Task Job37_MovingTheMorningTimingMovesTheMorningDoses()
        {
            var presenter = TestApp.SignIn("9140000004");
            Scheduled(UserOf("9140000004"), "Metformin");
            TestApp.Shown<ViewModels.Menu.MenuViewModel>().ShowMyMedTimings.Execute(null);
            var timings = presenter.Screen<UserMedicineScheduleTimingsViewModel>();
            Assert.True(await timings.GetrxtimingsmasterScheduleList());
            (ApiConstants.FromEditCustom, ApiConstants.TimingnavigatingFrom, ApiConstants.MasterType, ApiConstants.RxTimingId, ApiConstants.Reg_Timings) = (false, "", "System", 1, "07:30");
            // The popup reads the statics set just above: a system timing with id 1, moved to
            // 07:30, and not opened from a custom edit.
            timings.GotoCustomTimings.Execute(null);
            var popup = presenter.Screen<UserCustomTimingspopupViewModel>();
            popup.TimingsName = "Before breakfast";
            Assert.True(await popup.UpdateCustomTimingsScheduleList());

            // Saving reopens the timings screen as a new instance.
            Assert.NotSame(timings, presenter.Screen<UserMedicineScheduleTimingsViewModel>());
            var stored = ApiConstants._gbconnection.Table<userRxtimingslist>().Single();
            // The stored time is shown as 07:30 AM and stays tied to timing 1.
            Assert.Equal(("Before breakfast", "07:30 AM", 1), (stored.userRxTimingName, stored.Time, stored.RxTimingID));
            OpenSchedules(presenter).AllSchedulesClick.Execute(null);
            var today = presenter.Screen<MyScheduleMedicineViewModel>();
            Assert.True(await today.GetMedScheduleListDate());
            // The seeded medicine's morning dose follows to the new time.
            Assert.Equal("07:30 AM", today.SchedulemedicinedataList.Single().MedicineScheduleTime);
        }

        [Fact]
        public async Task Job34_AScheduledMedicineGetsAnEveningDoseOnItsEditScreen()
        {
            var presenter = TestApp.SignIn("9140000005");
            var (_, medicine) = Scheduled(UserOf("9140000005"), "Metformin");
            TestApp.Shown<ViewModels.Menu.MenuViewModel>().ShowMyMedTimings.Execute(null);
            // The timings list is loaded before the edit screen opens, and that screen lists the
            // timings as rows.
            Assert.True(await presenter.Screen<UserMedicineScheduleTimingsViewModel>().GetrxtimingsmasterScheduleList());
            var view = await OpenMedicine(presenter, OpenSchedules(presenter));

            view.FindViewById<TextView>(Resource.Id.Edit).PerformClick();
            var edit = Assert.IsType<ScheduledMedicineEditView>(presenter.CurrentScreen.Activity);
            var timings = edit.FindViewById<RecyclerView>(Resource.Id.MedicaineTimings);
            Func<int, CheckBox> row = i => timings.FindViewHolderForAdapterPosition(i).ItemView.FindViewById<CheckBox>(Resource.Id.CheckBox1);
            // Row 0 is checked for the seeded morning timing and row 2 is not; checking row 2 and
            // confirming adds timing 3 alongside timing 1.
            Assert.Equal((true, false), (row(0).Checked, row(2).Checked));
            row(2).PerformClick();
            Press(edit.FindViewById<Button>(Resource.Id.EditUpdateMedicineBtn));

            // Confirming the update also closes the medicine screen.
            TestApp.Await(() => view.IsFinishing, "medicine screen closed");
            Assert.Equal(new[] { 1, 3 }, medicine.Timings.Select(t => t.RxTimingId));
        }

        [Fact]
        public async Task Job34_AnEditWithANewPhotoRefusedForWantOfATimingKeepsTheTimingsToPickOneAndSaveAgain()
        {
            var presenter = TestApp.SignIn("9140000012");
            var (_, medicine) = Scheduled(UserOf("9140000012"), "Metformin");
            TestApp.Shown<ViewModels.Menu.MenuViewModel>().ShowMyMedTimings.Execute(null);
            Assert.True(await presenter.Screen<UserMedicineScheduleTimingsViewModel>().GetrxtimingsmasterScheduleList());
            var view = await OpenMedicine(presenter, OpenSchedules(presenter));
            view.FindViewById<TextView>(Resource.Id.Edit).PerformClick();
            var first = Assert.IsType<ScheduledMedicineEditView>(presenter.CurrentScreen.Activity);
            // The edit views already open are recorded so that the one reopened with the photo can
            // be told apart from them.
            var opened = Activity.BackStack.OfType<ScheduledMedicineEditView>().ToList();

            // The photo picked from the gallery is uploaded at once and the edit screen opens again with it.
            first.FindViewById<ImageView>(Resource.Id.editpicmedicine).PerformClick();
            // This popup button leads to the gallery pick, whose result is fed in below.
            PopupWindow.Showing.Last().ContentView.FindViewById(Resource.Id.addbtncamera).PerformClick();
            var picture = System.IO.Path.Combine(System.IO.Directory.CreateTempSubdirectory("gallery").FullName, "photo.jpg");
            // The picked file is three fixed leading bytes followed by 300 bytes, each i × 7 cut
            // to a byte.
            System.IO.File.WriteAllBytes(picture, new byte[] { 0xFF, 0xD8, 0xFF }.Concat(Enumerable.Range(0, 300).Select(i => (byte)(i * 7))).ToArray());
            // OnActivityResult is not public, so it is called through reflection with request code
            // 1000, an Ok result and the file's URI.
            first.GetType().GetMethod("OnActivityResult", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(first, new object[] { 1000, Result.Ok, new Intent().SetData(Android.Net.Uri.FromFile(new Java.IO.File(picture))) });
            // Waits for an edit view that is neither the first one nor any listed before; by then
            // the first is finishing and the medicine on the server has image bytes.
            var edit = TestApp.Await(() => Activity.BackStack.OfType<ScheduledMedicineEditView>().LastOrDefault(a => a != first && !opened.Contains(a)), "the edit screen with the photo");
            Assert.True(first.IsFinishing);
            Assert.NotEqual("", medicine.ImageBytes ?? "");

            var timings = edit.FindViewById<RecyclerView>(Resource.Id.MedicaineTimings);
            Func<int, CheckBox> row = i => timings.FindViewHolderForAdapterPosition(i).ItemView.FindViewById<CheckBox>(Resource.Id.CheckBox1);
            // The third row must be bound before any row is clicked.
            TestApp.Await(() => timings.FindViewHolderForAdapterPosition(2), "the timings");
            // Unchecking row 0 leaves no timing, so the update is refused.
            row(0).PerformClick();
            int before = Toast.Shown.Count;
            edit.FindViewById<Button>(Resource.Id.EditUpdateMedicineBtn).PerformClick();
            // ToastsSince waits until two toasts follow the mark and returns every toast from the
            // mark on, which can be more than two; with a mark of 3 it waits for 5 toasts and
            // returns those from index 3.
            Assert.Equal(new[] { "Please select Timings", "Please select timings" }, ToastsSince(before, 2));
            Assert.False(edit.IsFinishing);

            // With row 2 checked the save goes through, and the medicine keeps only timing 3.
            row(2).PerformClick();
            edit.FindViewById<Button>(Resource.Id.EditUpdateMedicineBtn).PerformClick();
            TestApp.Await(() => edit.IsFinishing, "edit screen closed");
            Assert.Equal(new[] { 3 }, medicine.Timings.Select(t => t.RxTimingId));
        }

        [Fact]
        public async Task Job34_ANewScheduleNeedsAPrescriptionOrADoctor_AndTheServerAnActivePrescription()
        {
            var presenter = TestApp.SignIn("9140000006");
            var prescription = TestApp.Server.Prescriptions.Add(new Prescription { UserId = UserOf("9140000006").Id, DoctorName = "Rao", DateOfPrescription = "01-03-2026" });
            OpenSchedules(presenter).GoAddNewSchedule.Execute(null);
            var newSchedule = presenter.Screen<NewScheduleViewModel>();
            await newSchedule.GetMyPrescriptionsAsync();
            int before = Toast.Shown.Count;

            // With no prescription picked, Next is refused; after switching to no prescription,
            // Next then asks for a doctor name.
            newSchedule.NextClick.Execute(null);
            ApiConstants.IsWithPrescription = false;
            newSchedule.NextClick.Execute(null);
            ApiConstants.IsWithPrescription = true;
            newSchedule.SchRadiobtnCheckCommand.Execute(newSchedule.MyPresList.Single());
            // The prescription is discontinued on the server after it was picked, so the server
            // refuses the save.
            prescription.StatusId = MedicineStatus.Discontinued;
            Assert.False(await newSchedule.SaveNewSchedule());

            Assert.Equal(new[] { "Please select prescription", "Please Enter DoctorName", "Please select an active prescription" }, ToastsSince(before, 3));
            // None of the three attempts stored a schedule.
            Assert.Null(TestApp.Server.Schedules.Find(s => s.UserId == prescription.UserId));
        }

        [Fact]
        public async Task Job34_NoMedicineIsAddedToADiscontinuedSchedule()
        {
            var presenter = TestApp.SignIn("9140000007");
            var (schedule, _) = Scheduled(UserOf("9140000007"), "Aspirin");
            // The schedule is discontinued before the list loads, so it is listed among the
            // inactive schedules.
            schedule.StatusId = MedicineStatus.Discontinued;
            var schedules = OpenSchedules(presenter);
            await schedules.GetSchedulesListAsync();
            schedules.DetailsClickCommand.Execute(schedules.InActiveSchedulesList.Single());
            presenter.Screen<MedSchedListViewModel>().AddMedicine.Execute(null);
            int before = Toast.Shown.Count;

            // The form is filled just as for an active schedule, yet the save is refused with one
            // toast.
            Assert.False(await (await MorningTablet(presenter.Screen<AddMedicineforScheduleViewModel>())).SaveMedicineNewMethod());
            Assert.Equal(new[] { "The schedule is discontinued" }, ToastsSince(before, 1));
            // Only the seeded medicine is on the schedule.
            Assert.Single(TestApp.Server.Medicines.Where(m => m.ScheduleId == schedule.Id));
        }

        [Fact]
        public async Task Job35_AMedicineIsNotDiscontinuedWithoutAReason_ButIsDeleted()
        {
            var presenter = TestApp.SignIn("9140000008");
            var (_, medicine) = Scheduled(UserOf("9140000008"), "Aspirin");
            var view = await OpenMedicine(presenter, OpenSchedules(presenter));
            int before = Toast.Shown.Count;

            Press(view.FindViewById<TextView>(Resource.Id.disCont));
            // Discontinuing without a reason is refused, and the medicine stays active.
            presenter.Screen<DiscontinueMedicineViewModel>().DiscontinueCommand.Execute(null);
            Assert.Equal(new[] { "Please select reason" }, ToastsSince(before, 1));
            Assert.Equal(MedicineStatus.Active, medicine.StatusId);

            // Back returns to the medicine screen, where the confirmed delete removes the medicine
            // and closes the screen.
            presenter.Screen<DiscontinueMedicineViewModel>().BackCommand.Execute(null);
            Press(view.FindViewById<TextView>(Resource.Id.txtdelete));
            Assert.Equal("Deleted Successfully...", ToastsSince(before, 2)[1]);
            Assert.Null(TestApp.Server.Medicines.Find(m => m.Id == medicine.Id));
            Assert.True(view.IsFinishing);
        }

        [Fact]
        public async Task Job36_DosesFollowTheFrequencyAndDuration_AndOnlyPastOrTodaysDosesAreTaken()
        {
            var presenter = TestApp.SignIn("9140000009");
            var (_, iron) = Scheduled(UserOf("9140000009"), "Iron");
            (iron.MedicineFrequencyId, iron.Duration, iron.StartDate) = (2, 3, DateTime.Today.AddDays(-1));
            // The medicine above now has frequency id 2 and a duration of 3, starting yesterday.
            // Traced below: today lists nothing, tomorrow lists it, and three days ahead lists
            // nothing again.
            OpenSchedules(presenter).AllSchedulesClick.Execute(null);
            var day = presenter.Screen<MyScheduleMedicineViewModel>();
            int before = Toast.Shown.Count;

            // An empty day loads false and sets NoList, and Take on it only shows a toast.
            Assert.False(await day.GetMedScheduleListDate());
            Assert.True(day.NoList);
            day.Takeicon.Execute(null);
            Assert.Equal(new[] { "No medicines are scheduled on this day" }, ToastsSince(before, 1));
            // Each right arrow moves one day forward; tomorrow's list holds the medicine, but
            // taking it is refused.
            day.Rightarrow.Execute(null);
            Assert.True(await day.GetMedScheduleListDate());
            Assert.Equal("Iron", day.SchedulemedicinedataList.Single().MedicineName);
            day.Takeicon.Execute(null);
            Assert.Equal("Medicines of a later day cannot be taken yet", ToastsSince(before, 2)[1]);
            // Two more steps reach three days from today, which has no dose.
            day.Rightarrow.Execute(null);
            day.Rightarrow.Execute(null);
            Assert.False(await day.GetMedScheduleListDate());
            // None of the medicine's doses got a status, so neither refused take reached the
            // server.
            Assert.Empty(TestApp.Server.Doses.Where(d => d.MedicineId == iron.Id && d.Status != ""));
            day.CloseButton.Execute(null);
        }

        [Fact]
        public async Task Job37_TheUsersOwnTimingIsEditedInPlace_AndNeedsAName()
        {
            var presenter = TestApp.SignIn("9140000010");
            // The user's own name and time for timing 1, seeded on the server.
            var own = TestApp.Server.UserRxTimings.Add(new UserRxTiming { UserId = UserOf("9140000010").Id, RxTimingId = 1, Time = "07:30", Name = "Before breakfast" });
            TestApp.Shown<ViewModels.Menu.MenuViewModel>().ShowMyMedTimings.Execute(null);
            var timings = presenter.Screen<UserMedicineScheduleTimingsViewModel>();
            Assert.True(await timings.GetUserRxTimingsScheduleList());
            timings.GotoEditCustomTimings.Execute(null);
            (ApiConstants.MasterType, ApiConstants.UserRxTimingId, ApiConstants.RxTimingId) = ("Custom", own.Id, 1);
            // The statics set just above mark the popup as editing a custom timing, the seeded
            // one.
            presenter.Screen<Edit_CustomTimings_ListViewModel>().GotoCustomTimingslayout();
            var popup = presenter.Screen<UserCustomTimingspopupViewModel>();
            // The popup opens with the stored name and with the time in 12-hour form.
            Assert.Equal(("Before breakfast", "07:30 AM"), (popup.TimingsName, popup.UserTime));
            int before = Toast.Shown.Count;

            // An empty name is refused even with a new time set.
            popup.TimingsName = "";
            ApiConstants.Reg_Timings = "07:00";
            Assert.False(await popup.UpdateCustomTimingsScheduleList());
            popup.TimingsName = "Early";
            Assert.True(await popup.UpdateCustomTimingsScheduleList());

            Assert.Equal(new[] { "Please enter Name", "Timings Updated Successfully" }, ToastsSince(before, 2));
            presenter.Screen<Edit_CustomTimings_ListViewModel>();
            // The seeded row itself is changed, and no second row is added for the user.
            Assert.Equal(("Early", "07:00"), (own.Name, own.Time));
            Assert.Single(TestApp.Server.UserRxTimings.Where(t => t.UserId == own.UserId));
            // The local timings table holds the new time in 12-hour form.
            Assert.Equal("07:00 AM", ApiConstants._gbconnection.Table<userRxtimingslist>().Single().Time);
        }

        [Fact]
        public async Task Job34_APrescriptionsScheduleBuiltOnItsScreenFromThePrescriptions_IsSavedWithTheDoctorAndDateChosen()
        {
            var presenter = TestApp.SignIn("9140000011");
            var user = UserOf("9140000011");
            var prescription = TestApp.Server.Prescriptions.Add(new Prescription { UserId = user.Id, HospitalName = "City Care Hospital", ProblemDetails = "Sugar", DateOfPrescription = "01-03-2026" });
            // MyMedicineId ties the medicine to the prescription, and that is how the schedule
            // screen lists it.
            TestApp.Server.Medicines.Add(new Medicine { UserId = user.Id, MyMedicineId = prescription.Id, MedicineName = "Metformin", StartDate = DateTime.Today });
            // The user owns this doctor, so the doctor list shows it.
            var doctor = TestApp.Server.Doctors.Add(new Doctor { OwnerUserId = user.Id, Name = "Asha Rao", Phone = "9140000998", CountryID = 1 });
            TestApp.Shown<HomeViewModel>().ShowMyPrescriptions.Execute(null);
            var prescriptions = presenter.Screen<ViewModels.Prescriptions.MyPrescriptionsViewModel>();
            Assert.True(await prescriptions.GetMyPrescriptionsAsync());
            prescriptions.ScheduleMedicinesClickCommand.Execute(prescriptions.MyMedPrescActiveList.Single());
            var schedule = presenter.Screen<ScheduleMedicineViewModel>();
            var view = Assert.IsType<ScheduleMedicineView>(presenter.CurrentScreen.Activity);
            Assert.Equal(("Metformin", "City Care Hospital"), (schedule.MyMedicinesfromDB.Single().MedicineName, schedule.MyPrescriptionsfromDB.Single().hospitalname));
            int before = Toast.Shown.Count;
            // Saving before a doctor is chosen is refused; the add-prescription options, submitted
            // with none chosen, are refused too and are then cancelled.
            schedule.SaveSchedule.Execute(null);
            schedule.AddPrescription.Execute(null);
            var options = Assert.IsType<AddPrescriptionforScheduleView>(presenter.CurrentScreen.Activity);
            options.FindViewById<Button>(Resource.Id.Submit).PerformClick();
            options.FindViewById<TextView>(Resource.Id.cancelText).PerformClick();

            // Tapping the doctor field opens the doctor step, and the doctor list is opened from
            // that step.
            view.FindViewById<TextView>(Resource.Id.tv_NMS_doctorname).PerformClick();
            var doctorStep = (MyReport_My_OtherDoctorViewModel)Assert.IsType<MyReport_My_OtherDoctorView>(Activity.BackStack.Last()).ViewModel;
            doctorStep.GoSelectDoctorCommand.Execute(null);
            var doctors = (popupSelectDoctListViewModel)Assert.IsType<popupSelectDoctListView>(Activity.BackStack.Last()).ViewModel;
            Assert.True(await doctors.GetUserDoctorList());
            doctors.DoctorSelect.Execute(doctors.Doctors.Single());
            // Waits until the picked doctor is on the doctor step before confirming it.
            TestApp.Await(() => doctorStep.Doctors.Any(d => d.id == doctor.Id), "the doctor on the doctor step");
            doctorStep.SelectDoctorClickCommand.Execute(null);
            view.FindViewById<TextView>(Resource.Id.sm_StartDate).PerformClick();
            var picker = (DatePickerDialog)Dialog.Showing.Last();
            // The date picked in the dialog shows in the start date field, written as dd-MM-yyyy.
            picker.UpdateDate(new DateTime(2026, 3, 5));
            picker.GetButton((int)DialogButtonType.Positive).PerformClick();
            Assert.Equal("05-03-2026", view.FindViewById<TextView>(Resource.Id.sm_StartDate).Text);
            schedule.SaveSchedule.Execute(null);

            // Of the three toasts, only the last save succeeds; the prescription on the server now
            // has the doctor and the picked date.
            Assert.Equal(new[] { "Please select doctor", "Please select any one option", "Schedule saved successfully" }, ToastsSince(before, 3));
            Assert.Equal((doctor.Id, "05-03-2026"), (prescription.DoctorId, prescription.DateOfPrescription));
            var listed = presenter.Screen<ViewModels.Prescriptions.MyPrescriptionsViewModel>();
            Assert.True(await listed.GetMyPrescriptionsAsync());
            var row = listed.MyMedPrescActiveList.Single();
            // The listed row shows the doctor with a Dr. prefix, the picked date, the hospital and
            // the problem.
            Assert.Equal(("Dr.Asha Rao", "05-03-2026", "City Care Hospital", "Sugar"), (row.DoctorFullName, row.DateOfPrescription, row.HospitalName, row.ProblemDetails));
            listed.ScheduleMedicinesClickCommand.Execute(row);
            var again = presenter.Screen<ScheduleMedicineViewModel>();
            Assert.Equal("Metformin", again.MyMedicinesfromDB.Single().MedicineName);
            // the prescription opened from the schedule screen cancels back to that screen only
            again.MyPrescriptionsListClickCommand.Execute(again.MyPrescriptionsfromDB.Single());
            presenter.Screen<UploadPrescriptionProfileViewModel>().CancelCommand.Execute(null);
            Assert.IsType<ScheduleMedicineViewModel>(presenter.CurrentScreen.ViewModel);
        }
    }
}
