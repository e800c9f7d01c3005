using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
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
        private static User UserOf(string phone) => TestApp.Server.Users.Find(u => u.Phone == phone);

        /// <summary>A schedule of the user holding a regular medicine taken every morning for ten days from today.</summary>
        private static (Schedule, Medicine) Scheduled(User user, string medicineName)
        {
            var schedule = TestApp.Server.Schedules.Add(new Schedule { UserId = user.Id, DoctorName = "Dr Rao", ProblemDetails = "Sugar" });
            var medicine = TestApp.Server.Medicines.Add(new Medicine { UserId = user.Id, ScheduleId = schedule.Id, RxTypeId = 1, MedicineName = medicineName, PowerValue = "500",
                PowerUomId = 1, Dosage = "1", DosageuomId = 1, Duration = 10, DurationUomId = 1, MedicineFrequencyId = 1, StartDate = DateTime.Today,
                Timings = new List<MedicineTiming> { new MedicineTiming { RxTimingId = 1 } } });
            return (schedule, medicine);
        }

        /// <summary>The schedules screen, from the home dashboard through the medicines hub.</summary>
        private static SchedulesViewModel OpenSchedules(MvxAndroidViewPresenter presenter)
        {
            TestApp.Shown<HomeViewModel>().ShowMedicines.Execute(null);
            presenter.Screen<MedicinesViewModel>().MyScheduleMedicineCommand.Execute(null);
            return presenter.Screen<SchedulesViewModel>();
        }

        [Fact]
        public async Task Job34_AScheduleForAPrescriptionGetsAMedicineTakenEveryMorning()
        {
            var presenter = TestApp.SignIn("9140000001");
            var prescription = TestApp.Server.Prescriptions.Add(new Prescription { UserId = UserOf("9140000001").Id, DoctorName = "Rao", DateOfPrescription = "01-03-2026", ProblemDetails = "Sugar" });

            OpenSchedules(presenter).GoAddNewSchedule.Execute(null);
            var newSchedule = presenter.Screen<NewScheduleViewModel>();
            await newSchedule.GetMyPrescriptionsAsync();
            newSchedule.SchRadiobtnCheckCommand.Execute(newSchedule.MyPresList.Single());
            Assert.True(await newSchedule.SaveNewSchedule());

            var medicines = presenter.Screen<MedSchedListViewModel>();
            medicines.AddMedicine.Execute(null);
            var add = presenter.Screen<AddMedicineforScheduleViewModel>();
            await add.GetTypeOfMedicineMasters();
            await add.GetDosageMastersDetails();
            add.TypeOfMedicineSelect = add.TypeOfMedicine.Single(t => t.title == "Tablet");
            add.MedicineName = "Metformin";
            add.PowerName = "500";
            add.DosageNameText = "1";
            add.DosageUOMSelect = add.DosageUOM.Single(d => d.title == "Tablet");
            add.DurationNameText = "10";
            add.DurationUOMSelect = new MasterDataModel { id = 1, title = "Days" };
            add.MedicinefrequencySelect = new MasterDataModel { id = 1, title = "Daily" };
            ApiConstants.AddMedicineForScheduledate = DateTime.Today.ToString("yyyy-MM-dd");
            ApiConstants.ObjrxTimingsList = new List<addmedicinescheduleRxTimings> { new addmedicinescheduleRxTimings { RxTimingId = 1 } };
            ApiConstants.JARxTimings = new JArray(new JObject { ["RxTimingId"] = 1, ["IsCustom"] = false, ["TimingsName"] = "Morning" });
            Assert.True(await add.SaveMedicineNewMethod());

            Assert.Same(medicines, presenter.Screen<MedSchedListViewModel>());
            Assert.True(await medicines.GetMedicinesAsync());
            Assert.Equal("Metformin", medicines.Medicines.Single().MedicineName);
            var saved = TestApp.Server.Medicines.Find(m => m.UserId == prescription.UserId);
            Assert.Equal((prescription.Id, ApiConstants.ScheduleID, 1), (saved.MyMedicineId, saved.ScheduleId, saved.Timings.Single().RxTimingId));
        }

        [Fact]
        public async Task Job35_AMedicineOfASchedule_ThenTheSchedule_AreDiscontinued_AndTheScheduleDeleted()
        {
            var presenter = TestApp.SignIn("9140000002");
            var (schedule, medicine) = Scheduled(UserOf("9140000002"), "Atorvastatin");
            var schedules = OpenSchedules(presenter);
            await schedules.GetSchedulesListAsync();
            var row = schedules.ActiveSchedulesList.Single();
            Assert.Equal((schedule.Id, "Dr Rao", DateTime.Today.AddDays(9).ToString("dd-MM-yyyy")), (row.ScheduleId, row.DoctorName, row.EndDate));

            schedules.DetailsClickCommand.Execute(row);
            var medicines = presenter.Screen<MedSchedListViewModel>();
            await medicines.GetMedicinesAsync();
            medicines.MedicineClick.Execute(medicines.Medicines.Single());
            presenter.Screen<ScheduledMedicineViewModel>().DiscontinueMedicine();
            var discontinue = presenter.Screen<DiscontinueMedicineViewModel>();
            discontinue.ReasonListSelect = TestApp.Await(() => discontinue.ReasonList.FirstOrDefault(r => r.title == "Side effects"), "reasons");
            discontinue.DiscontinueCommand.Execute(null);
            TestApp.Await(() => medicine.StatusId == MedicineStatus.Discontinued && medicine.ReasonId == 2, "medicine discontinued");

            schedules.DiscontinueClickCommand.Execute(row);
            schedules.DiscontinueScheduleClick();
            TestApp.Await(() => schedule.StatusId == MedicineStatus.Discontinued, "schedule discontinued");
            schedules.DeleteClickCommand.Execute(row);
            schedules.DeleteClick();
            TestApp.Await(() => Android.Widget.Toast.Shown.LastOrDefault() == "Schedules Deleted Successfully...", "deleted");
            Assert.True(schedule.IsDeleted);
            Assert.Empty(ApiConstants._gbconnection.Table<scheduleslist>().ToList());
        }

        [Fact]
        public async Task Job36_OneMedicineIsSkippedTodayAndTheRestTakenAll()
        {
            var presenter = TestApp.SignIn("9140000003");
            var (_, metformin) = Scheduled(UserOf("9140000003"), "Metformin");
            var (_, aspirin) = Scheduled(UserOf("9140000003"), "Aspirin");
            ApiConstants.MyscheduleStartDate = "";
            OpenSchedules(presenter).AllSchedulesClick.Execute(null);
            var today = presenter.Screen<MyScheduleMedicineViewModel>();
            Assert.True(await today.GetMedScheduleListDate());
            Assert.Equal(new[] { "Aspirin 08:00 AM", "Metformin 08:00 AM" }, today.SchedulemedicinedataList.Select(d => d.MedicineName + " " + d.MedicineScheduleTime).OrderBy(d => d));

            today.SkipClickCommand.Execute(today.SchedulemedicinedataList.Single(d => d.MedicineName == "Aspirin"));
            today.Skipicon.Execute(null);
            TestApp.Await(() => today.SchedulemedicinedataList.Single(d => d.MedicineName == "Aspirin").MedicineStatusname == "Skipped", "skipped");
            today.Takeicon.Execute(null);
            var reopened = TestApp.Await(() => presenter.CurrentScreen?.ViewModel as MyScheduleMedicineViewModel == today ? null : presenter.CurrentScreen?.ViewModel as MyScheduleMedicineViewModel, "day reopened");
            await reopened.GetMedScheduleListDate();
            Assert.Equal(new[] { "Aspirin Skip", "Metformin Taken" }, reopened.SchedulemedicinedataList.Select(d => d.MedicineName + " " + d.MedicineStatus).OrderBy(d => d));
            Assert.Equal(new[] { "Skip", "Taken" }, new[] { aspirin, metformin }.Select(m => TestApp.Server.Doses.Find(d => d.MedicineId == m.Id).Status));
        }

        [Fact]
        public async Task Job37_MovingTheMorningTimingMovesTheMorningDoses()
        {
            var presenter = TestApp.SignIn("9140000004");
            Scheduled(UserOf("9140000004"), "Metformin");
            TestApp.Shown<ViewModels.Menu.MenuViewModel>().ShowMyMedTimings.Execute(null);
            var timings = presenter.Screen<UserMedicineScheduleTimingsViewModel>();
            Assert.True(await timings.GetrxtimingsmasterScheduleList());
            timings.GotoCustomTimings.Execute(null);
            var popup = presenter.Screen<UserCustomTimingspopupViewModel>();
            (ApiConstants.FromEditCustom, ApiConstants.TimingnavigatingFrom, ApiConstants.MasterType, ApiConstants.RxTimingId, ApiConstants.Reg_Timings) = (false, "", "System", 1, "07:30");
            popup.TimingsName = "Before breakfast";
            Assert.True(await popup.UpdateCustomTimingsScheduleList());

            Assert.NotSame(timings, presenter.Screen<UserMedicineScheduleTimingsViewModel>());
            var stored = ApiConstants._gbconnection.Table<userRxtimingslist>().Single();
            Assert.Equal(("Before breakfast", "07:30 AM", 1), (stored.userRxTimingName, stored.Time, stored.RxTimingID));
            ApiConstants.MyscheduleStartDate = "";
            OpenSchedules(presenter).AllSchedulesClick.Execute(null);
            var today = presenter.Screen<MyScheduleMedicineViewModel>();
            Assert.True(await today.GetMedScheduleListDate());
            Assert.Equal("07:30 AM", today.SchedulemedicinedataList.Single().MedicineScheduleTime);
        }
    }
}
