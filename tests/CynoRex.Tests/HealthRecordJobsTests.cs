/*
 * Drives the app's health-record screens end to end and checks what each save leaves behind, both
 * in the local SQLite tables and on TestApp.Server. Every test first calls OpenMyHealth, which
 * signs in, opens the health profile from the menu and fills the two shared fields. Later screens
 * are reached through Open, which runs one of the profile's show commands and returns the screen
 * the presenter then holds. Saves are checked with Submit, which waits for a closing toast.
 * Refusals are checked with Refused, which collects the toasts shown after the tap.
 */
using System;
using System.Linq;
using Android.Support.V7.Widget;
using Android.Widget;
using CynoRex.Droid.Views.MyHealth;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.Services.DataBase.Tables;
using CynoRex.ViewModels;
using CynoRex.ViewModels.Menu;
using CynoRex.ViewModels.MyHealth;
using MvvmCross.Droid.Views;
using Xunit;

namespace CynoRex.Tests
{
    /// <summary>Jobs 17-22: the health records, from the menu's "my health".</summary>
    public class HealthRecordJobsTests
    {
        /// <summary>
        /// Set only by OpenMyHealth, so each test must call it before Open or any use of _health.
        /// </summary>
        private MvxAndroidViewPresenter _presenter;
        private HealthProfileViewModel _health;

        /// <summary>Signs in, opens "my health" from the menu and waits for the masters it stores.</summary>
        private void OpenMyHealth(string phone)
        {
            // Each test signs in with its own phone number so the readings it counts on the server
            // belong to it alone.
            _presenter = TestApp.SignIn(phone);
            TestApp.Shown<MenuViewModel>().ShowMyHealth.Execute(null);
            _health = TestApp.Shown<HealthProfileViewModel>();
            // Waits until the local comment master table holds as many rows as the server's
            // objHealthCommentMasterList. The screens build their comment pick lists from these
            // rows, and lookups such as "After food" would find nothing if run earlier.
            TestApp.Await(() => ApiConstants._gbconnection.Table<CynoRex.Services.DataBase.MasterTables.healthcomentmasters>().Count() == TestApp.Server.MasterList("objHealthCommentMasterList").Count, "the health masters");
        }

        /// <summary>
        /// Returns the screen the presenter shows after the command runs; T must match that screen,
        /// which is how each test confirms the right view opened.
        /// </summary>
        private T Open<T>(MvvmCross.Core.ViewModels.IMvxCommand command) where T : MvvmCross.Core.ViewModels.MvxViewModel
        {
            command.Execute(null);
            return _presenter.Screen<T>();
        }

        /// <summary>Runs submit and waits for the toast it ends with (the save shows it once stored).</summary>
        private static void Submit(Action submit, string last)
        {
            // Only toasts raised after this count are searched, so a matching toast left over from
            // an earlier save cannot end the wait.
            int before = Toast.Shown.Count;
            submit();
            TestApp.Await(() => Toast.Shown.Skip(before).Contains(last), last);
        }

        /// <summary>
        /// Returns every toast shown after submit, as soon as at least one has appeared; comparing
        /// the result with a one-element array therefore checks that the refusal produced exactly
        /// that message.
        /// </summary>
        private static string[] Refused(Action submit)
        {
            int before = Toast.Shown.Count;
            submit();
            return TestApp.Await(() => Toast.Shown.Count > before ? Toast.Shown.Skip(before).ToArray() : null, "a message");
        }

        /// <summary>
        /// Looks up the server's id for the phone, used to count the rows the server holds for that
        /// user.
        /// </summary>
        private static int UserId(string phone) => TestApp.Server.Users.Find(u => u.Phone == phone).Id;

        [Fact]
        public void Job17_TwoBloodPressureReadingsShowTwiceInTheHistory()
        {
            OpenMyHealth("9110000017");
            // The second reading leaves diastolic empty, so one save is checked without that
            // value.
            foreach (var (systolic, diastolic) in new[] { ("150", "95"), ("118", "") })
            {
                // The add screen is reopened for each reading, so every pass starts from a fresh
                // form.
                var bp = Open<AddBloodPressureViewModel>(_health.ShowBloodPressure);
                bp.BPSystolic = systolic;
                bp.BPDiastolic = diastolic;
                bp.BPCommentsListSelect = bp.BPCommentsList.Single(c => c.title == "After food");
                Submit(() => bp.BPSubmitClickCommand.Execute(null), "BP Details Saved Successfully...");
            }
            // Reopening the add screen reloads the latest reading into _getBPfromDB, which holds a
            // single row whose systolic value is from the second save (118).
            Open<AddBloodPressureViewModel>(_health.ShowBloodPressure);
            Assert.Equal(118, ApiConstants._getBPfromDB.Single().systolicid);

            Open<BPHistoryViewModel>(_health.ShowBloodPressureHistory);
            var list = _presenter.CurrentScreen.Activity.FindViewById<RecyclerView>(Droid.Resource.Id.bprecyclerview);
            // The list's adapter is filled asynchronously, so the rows are read only once it
            // exists.
            TestApp.Await(() => list.GetAdapter(), "the history listed");
            var rows = Enumerable.Range(0, 2).Select(i => (BPAdaptersRecyclerView.MyView)list.FindViewHolderForAdapterPosition(i)).ToArray();
            // Rows are compared position by position, so the history must list readings in the
            // order they were saved.
            Assert.Equal(new[] { ("150", "95"), ("118", "") }, rows.Select(r => (r.systolic.Text, r.diastolic.Text)));
            // The stored history gives each reading its own colour code, and the two readings
            // above get different ones.
            Assert.Equal(new[] { "#f44336", "#4caf50" }, HealthInfoDBServices.GetBPHistoryStatic().Select(r => r.colorcode));
            // Tapping the second row's comments opens a popup whose message is the comment chosen
            // when saving.
            rows[1].comments.PerformClick();
            Assert.Equal("After food", PopupWindow.Showing.Last().ContentView.FindViewById<TextView>(Droid.Resource.Id.txtmessage).Text);
        }

        [Fact]
        public void Job18_ABMIReadingIsComputedAndShownInTheHistory()
        {
            OpenMyHealth("9110000018");
            var bmi = Open<AddUpdateBMIViewModel>(_health.ShowBMI);
            // A new BMI form starts with height in centimetres and weight in kilograms.
            Assert.Equal(("Centimeter", "Kilogram"), (bmi.HeightUomSelect.title, bmi.WeightUomSelect.title));
            bmi.HeightValue = "170";
            bmi.WeightValue = "72.5";
            Submit(() => bmi.BMISaveClick.Execute(null), "BMI Details Saved Successfully...");

            // The history screen's fetch is awaited so the local BMI history table is filled
            // before it is read.
            Assert.True(Open<BMIHistoryViewModel>(_health.ShowBMIHistory).GetBMIHistoryAsyncStatic().Result);
            var row = HealthInfoDBServices.GetBMIHistoryDetailsStatic().Single();
            // 72.5 / (1.70 × 1.70) = 25.086, which gives the expected 25.09 at two decimals; the
            // row keeps the height as typed together with its unit symbol.
            Assert.Equal((25.09m, "Overweight", "170", "cm"), (row.bmivalue, row.weightcategory, row.height, row.heightuomsymbol));
        }

        [Fact]
        public void Job19_ABloodSugarReadingIsShownInTheHistory()
        {
            OpenMyHealth("9110000019");
            var sugar = Open<AddDiabeticViewModel>(_health.ShowBloodSugar);
            sugar.FastingSugar = "130";
            sugar.CommentsListSelect = sugar.CommentsList.Single(c => c.title == "Before food");
            Submit(() => sugar.SugarSubmitClickCommand.Execute(null), "Diabetic Details Saved Succesfully...");

            // The history fetch is awaited first, so the local history table is filled before it
            // is read.
            Assert.True(Open<DiabeticsHistoryViewModel>(_health.ShowBloodSugarHistory).GetDiabeticHistoryStatic().Result);
            var row = HealthInfoDBServices.GetDiabeticHistoryStatic().Single();
            // Only fasting was entered, so the post-meal value is stored as 0 and its level as an
            // empty string.
            Assert.Equal((130m, 0m, "Diabetes", "", "Before food"), (row.fastingid, row.postingid, row.level, row.pplevel, row.comments));

            // The second reading is saved without choosing a comment, which must still succeed.
            sugar = Open<AddDiabeticViewModel>(_health.ShowBloodSugar);
            sugar.FastingSugar = "95";
            Submit(() => sugar.SugarSubmitClickCommand.Execute(null), "Diabetic Details Saved Succesfully...");
            // Counts on the server rather than locally, so both saves must have reached
            // TestApp.Server.
            Assert.Equal(2, TestApp.Server.BloodSugars.Where(r => r.UserId == UserId("9110000019")).Count);
        }

        [Fact]
        public void Job20_ACholesterolReadingIsShownInTheHistory()
        {
            OpenMyHealth("9110000020");
            var cholesterol = Open<AddCholesterolViewModel>(_health.ShowCholesterol);
            cholesterol.TotalCholesterol = "210";
            cholesterol.CholesterolHdl = "45";
            cholesterol.Comments = "after a week of diet";
            Submit(() => cholesterol.CholesterolSubmitclickcommand.Execute(null), "Cholesterol Details Saved Successfully...");

            Assert.True(Open<CholesterolHistoryViewModel>(_health.ShowCholesterolHistory).GetCholesterolHistoryStatic().Result);
            var row = HealthInfoDBServices.GetCholesterolHistoryStatic().Single();
            Assert.Equal((210m, "Borderline high", "Normal", "after a week of diet"), (row.TotaCholesterol, row.range, row.hdlrange, row.comments));
        }

        [Fact]
        public void Job21_AnAllergyIsKeptAndTheHabitsOpenAsSaved()
        {
            OpenMyHealth("9110000021");
            var allergies = Open<AddAllergiesViewModel>(_health.ShowAllergies);
            allergies.AllergySelect = allergies.Allergyitem.Single(a => a.title == "Penicillin");
            allergies.SeveritySelect = allergies.SeverityItems.Single(s => s.title == "Severe");
            allergies.Remark = "hives";
            Submit(() => allergies.AllergiesSaveClick.Execute(null), "Allergy Details Saved Succesfully...");
            // Single also checks that one save produced exactly one local allergy row.
            var allergy = ApiConstants._gbconnection.Table<userhealthallergiesdetails>().Single();
            Assert.Equal(("Penicillin", "Severe", "hives"), (allergy.allergyname, allergy.severityname, allergy.remarks));

            var habits = Open<AddHabitsViewModel>(_health.ShowHabits);
            habits.SmokerSelect = habits.smokerList.Single(s => s.title == "No");
            habits.AlcoholSelect = habits.alcoholList.Single(s => s.title == "Yes");
            habits.ConsumptionSelect = habits.consumptionList.Single(c => c.title == "Weekly");
            Submit(() => habits.HabitsSubmitClickCommand.Execute(null), "Habits Details Saved Succesfully...");
            // Reopening the habits screen must load the saved choices back into the three
            // selections.
            habits = Open<AddHabitsViewModel>(_health.ShowHabits);
            Assert.Equal(("No", "Yes", "Weekly"), (habits.SmokerSelect.title, habits.AlcoholSelect.title, habits.ConsumptionSelect.title));
        }

        [Fact]
        public void Job22_TheHealthTodayDashboardShowsItsHelpUntilAThreadExists()
        {
            OpenMyHealth("9110000022");
            var today = Open<MyHealthTodayDashboardViewModel>(_health.ShowHealthToday);
            // Both help texts arrive asynchronously, so the asserts wait until neither is null.
            TestApp.Await(() => today.TodayHelpText != null && today.RNHelpText != null, "the help texts");
            Assert.Equal("Tell your doctors how you feel today: start a new thread.", today.TodayHelpText);
            Assert.Equal("Ask your doctors for an opinion: start a new discussion.", today.RNHelpText);
            // A new user has no thread, so neither list is shown and the help texts are what the
            // screen offers.
            Assert.False(today.TodayListVMProperty || today.RNListVMProperty);
        }

        [Fact]
        public void HealthInfoValidationRefusesAMissingAllergySeveritySmokerOrAlcoholAndNothingIsSaved()
        {
            OpenMyHealth("9110000031");
            var allergies = Open<AddAllergiesViewModel>(_health.ShowAllergies);
            // With nothing chosen the allergy check comes first; picking an allergy then exposes
            // the severity check.
            Assert.Equal(new[] { "Please Select Allergic" }, Refused(() => allergies.AllergiesSaveClick.Execute(null)));
            allergies.AllergySelect = allergies.Allergyitem[1];
            Assert.Equal(new[] { "Please Select Severity" }, Refused(() => allergies.AllergiesSaveClick.Execute(null)));

            var habits = Open<AddHabitsViewModel>(_health.ShowHabits);
            // Choosing smokerList[0] is refused as no smoker choice while alcohol is set, and the
            // next pair swaps roles, so each refusal is caused by one field alone.
            habits.SmokerSelect = habits.smokerList[0];
            habits.AlcoholSelect = habits.alcoholList[1];
            Assert.Equal(new[] { "Please Select Smoker" }, Refused(() => habits.HabitsSubmitClickCommand.Execute(null)));
            habits.SmokerSelect = habits.smokerList[1];
            habits.AlcoholSelect = habits.alcoholList[0];
            Assert.Equal(new[] { "Please Select Alcohol" }, Refused(() => habits.HabitsSubmitClickCommand.Execute(null)));

            int user = UserId("9110000031");
            // None of the refused saves may have reached the server for this user.
            Assert.Empty(TestApp.Server.Allergies.Where(a => a.UserId == user));
            Assert.Empty(TestApp.Server.Habits.Where(h => h.UserId == user));
        }

        [Fact]
        public void AnEmptyOrImplausibleReadingIsRefusedAndNothingIsSaved()
        {
            OpenMyHealth("9110000032");
            var sugar = Open<AddDiabeticViewModel>(_health.ShowBloodSugar);
            // Empty blood sugar and cholesterol forms are each refused before anything is sent.
            Assert.Equal(new[] { "Please enter blood sugar" }, Refused(() => sugar.SugarSubmitClickCommand.Execute(null)));
            var cholesterol = Open<AddCholesterolViewModel>(_health.ShowCholesterol);
            Assert.Equal(new[] { "Please enter anyone of the cholesterol value" }, Refused(() => cholesterol.CholesterolSubmitclickcommand.Execute(null)));

            var bmi = Open<AddUpdateBMIViewModel>(_health.ShowBMI);
            // An empty BMI form is refused on height first; 40 is then refused as a height value,
            // and with height 170 a weight of 2 is refused, so each check is reached separately.
            Assert.Equal(new[] { "Please Enter Height" }, Refused(() => bmi.BMISaveClick.Execute(null)));
            bmi.HeightValue = "40";
            bmi.WeightValue = "70";
            Assert.Equal(new[] { "Please Enter Height Value" }, Refused(() => bmi.BMISaveClick.Execute(null)));
            bmi.HeightValue = "170";
            bmi.WeightValue = "2";
            Assert.Equal(new[] { "Please Enter Weight Value" }, Refused(() => bmi.BMISaveClick.Execute(null)));

            int user = UserId("9110000032");
            // All refusals above are checked on the server, so no reading of any kind was stored
            // for this user.
            Assert.Empty(TestApp.Server.BloodSugars.Where(r => r.UserId == user));
            Assert.Empty(TestApp.Server.Cholesterols.Where(r => r.UserId == user));
            Assert.Empty(TestApp.Server.Bmis.Where(r => r.UserId == user));
        }
    }
}
