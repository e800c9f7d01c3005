using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Widget;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.Tables;
using CynoRex.ViewModels;
using CynoRex.ViewModels.HomeDashboard;
using CynoRex.ViewModels.Investigations;
using CynoRex.ViewModels.LoginPage;
using CynoRex.ViewModels.Menu;
using CynoRex.ViewModels.UserProfile;
using CynoRexApi;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CynoRex.Tests
{
    /// <summary>What the local database keeps of one user for the next, and of a finding its doctor deletes.</summary>
    public class DataBaseTests
    {
        /// <summary>The profile from the menu, with the emergency contacts the server holds for the user.</summary>
        private static async Task<UserProfileViewModel> Profile(MvvmCross.Droid.Views.MvxAndroidViewPresenter presenter, string phone, string contact, string number)
        {
            // Finds the server user for the number, then adds the contact before the profile
            // opens, so the profile's load includes it.
            var user = TestApp.Server.Users.Find(u => u.Phone == phone);
            TestApp.Server.EmergencyContacts.Add(new EmergencyContact { UserId = user.Id, ContactName = contact, RelationID = 3, ContactNumber = number, CountryID = 1 });
            TestApp.Shown<MenuViewModel>().ShowUserProfile.Execute(null);
            var profile = presenter.Screen<UserProfileViewModel>();
            // The contacts are awaited here, so callers read EmergencyfromDB only after the load.
            Assert.True(await profile.GetEmergencyContactDetailsListAsync());
            return profile;
        }

        [Fact]
        public async Task Job04_Job06_AfterALogoutTheNextUserKeepsOnlyTheirOwnEmergencyContactsAndCannotAddOneAgain()
        {
            var presenter = TestApp.SignIn("9080000401");
            await Profile(presenter, "9080000401", "Ravi", "9080000491");
            // The next line confirms the logout through the positive button of the newest dialog.
            TestApp.Shown<MenuViewModel>().ShowLogoutCommand.Execute(null);
            ((AlertDialog)Dialog.Showing.Last()).GetButton((int)DialogButtonType.Positive).PerformClick();
            presenter.Screen<LoginViewModel>();

            // The start without a fresh install keeps the local database that the first user
            // filled.
            presenter = TestApp.SignIn("9080000402", freshInstall: false);
            var profile = await Profile(presenter, "9080000402", "Sita", "9080000492");
            profile.AddEmergenciesClick.Execute(null);
            // Only the second user's contact is listed, so the first user's Ravi was not kept for
            // them.
            Assert.Equal(new[] { "Sita" }, profile.EmergencyfromDB.Select(c => c.contactname));
            var add = presenter.Screen<AddExistingMemberViewModel>();
            // This is the number of the contact already listed, so adding it again is refused.
            add.PhoneNumber = "9080000492";
            int before = Toast.Shown.Count;
            add.EXMemberSubmitClickCommand.Execute(null);
            // Await returns the first toast shown after the count, once there is one.
            Assert.Equal("Member Exists in Your List", TestApp.Await(() => Toast.Shown.Skip(before).FirstOrDefault(), "the refusal"));
            Assert.Same(add, presenter.CurrentScreen.ViewModel);
        }

        [Fact]
        public async Task Job44_AFindingItsDoctorDeletesGoesWithItsReportPrescriptionMedicineAndTimings()
        {
            var presenter = TestApp.SignIn("9160000444");
            // MedicineJobsTests supplies the server user and a scheduled medicine, whose Id is
            // linked to the finding.
            var user = MedicineJobsTests.UserOf("9160000444");
            var (_, medicine) = MedicineJobsTests.Scheduled(user, "Metformin");
            using var doctor = new HttpClient { BaseAddress = new Uri(TestApp.Api.Urls.First()) };
            var written = await (await doctor.PostAsJsonAsync("/standin/Finding", new { UserId = user.Id, DoctorID = TestApp.Server.Doctors.Find(d => d.IsHS).Id, ProblemDetails = "Chest pain",
                Reports = new[] { TestApp.Server.Reports.Add(new Report { UserId = user.Id, TestId = 1, DateOfReport = DateTime.Today }).Id },
                Prescriptions = new[] { TestApp.Server.Prescriptions.Add(new Prescription { UserId = user.Id, DateOfPrescription = "10-01-2026" }).Id }, Medicines = new[] { medicine.Id } }))
                .Content.ReadFromJsonAsync<JsonObject>();
            TestApp.Shown<HomeViewModel>().ShowFindings.Execute(null);
            var list = presenter.Screen<FAIListViewModel>();
            await list.GetActiveInvestigations();
            list.GetFAIListfromDb();
            list.ACtiveFAIListClick.Execute(list.GetFAIActiveDBList.Single());
            // Loading the finding's details fills the four local detail tables.
            Assert.True(await presenter.Screen<FAIDetailViewModel>().GetFAIRPMAPI(ApiConstants.FAIID));
            // Kept counts the four tables afresh at each call, so the same check runs before and
            // after the delete.
            int[] Kept() => new[] { ApiConstants._gbconnection.Table<pafaireportdetails>().Count(), ApiConstants._gbconnection.Table<pafaiprescridetails>().Count(),
                ApiConstants._gbconnection.Table<pafaimedicinedetails>().Count(), ApiConstants._gbconnection.Table<pafaimedicinetimings>().Count() };
            Assert.DoesNotContain(0, Kept());

            // Deleting by the NewID that the write returned, then reloading the active list, must
            // clear the finding and every row of the four tables.
            await doctor.PostAsJsonAsync("/standin/FindingDelete", new { FAIID = (int)written["NewID"] });
            await list.GetActiveInvestigations();
            list.GetFAIListfromDb();
            Assert.Empty(list.GetFAIActiveDBList);
            Assert.Equal(new[] { 0, 0, 0, 0 }, Kept());
        }
    }
}
