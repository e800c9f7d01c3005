/*
 * Signs in a new user through the running app, opens a screen through the menu commands and checks
 * that an incomplete entry is refused. The checks cover the toast messages shown, the screen
 * staying open and nothing changing in the in-process API's store. Toasts are counted from a mark
 * taken just before the click, so toasts shown earlier are left out.
 */
using System.Linq;
using System.Threading.Tasks;
using Android.Support.V7.Widget;
using Android.Widget;
using CynoRex.Droid;
using CynoRex.Droid.Views;
using CynoRex.ViewModels.Medicines;
using CynoRex.ViewModels.Menu;
using CynoRex.ViewModels.MyHealth;
using Xunit;

namespace CynoRex.Tests
{
    /// <summary>The refusals of a health reading and of a medicine's edit, on their screens from the start.</summary>
    public class ViewModelTests
    {
        [Fact]
        public void Job17_AReadingWithNeitherValueIsRefusedAndNothingSaved()
        {
            var presenter = TestApp.SignIn("9120000017");
            TestApp.Shown<MenuViewModel>().ShowMyHealth.Execute(null);
            TestApp.Shown<HealthProfileViewModel>().ShowBloodPressure.Execute(null);
            var bloodPressure = presenter.Screen<AddBloodPressureViewModel>();
            // Toast.Shown holds every toast so far, so only those after this count belong to the
            // submit.
            int before = Toast.Shown.Count;
            bloodPressure.BPSubmitClickCommand.Execute(null);
            Assert.Equal(new[] { "Please enter anyone of the blood pressure" }, Toast.Shown.Skip(before));
            // The same view model still being current shows the screen did not move on.
            Assert.Same(bloodPressure, presenter.CurrentScreen.ViewModel);
            Assert.Empty(TestApp.Server.BloodPressures.Where(r => r.UserId == MedicineJobsTests.UserOf("9120000017").Id));
        }

        [Fact]
        public async Task Job35_AnEditedMedicineWithoutTimingsIsRefusedAndNotSent()
        {
            var presenter = TestApp.SignIn("9120000035");
            var (_, medicine) = MedicineJobsTests.Scheduled(MedicineJobsTests.UserOf("9120000035"), "Metformin");
            TestApp.Shown<MenuViewModel>().ShowMyMedTimings.Execute(null);
            // The schedule timing list has to load and report true before the medicine is opened.
            Assert.True(await presenter.Screen<UserMedicineScheduleTimingsViewModel>().GetrxtimingsmasterScheduleList());
            (await MedicineJobsTests.OpenMedicine(presenter, MedicineJobsTests.OpenSchedules(presenter))).FindViewById<TextView>(Resource.Id.Edit).PerformClick();
            var edit = Assert.IsType<ScheduledMedicineEditView>(presenter.CurrentScreen.Activity);
            // Toggles the first timing row's checkbox so that the edit has no timing left
            // selected.
            edit.FindViewById<RecyclerView>(Resource.Id.MedicaineTimings).FindViewHolderForAdapterPosition(0).ItemView.FindViewById<CheckBox>(Resource.Id.CheckBox1).PerformClick();
            int before = Toast.Shown.Count;
            edit.FindViewById<Button>(Resource.Id.EditUpdateMedicineBtn).PerformClick();
            // The one click shows two toasts that differ only in case.
            Assert.Equal(new[] { "Please select Timings", "Please select timings" }, Toast.Shown.Skip(before));
            Assert.False(edit.IsFinishing);
            // The medicine on the server still has only timing id 1, so the edit was not sent.
            Assert.Equal(new[] { 1 }, medicine.Timings.Select(t => t.RxTimingId));
        }
    }
}
