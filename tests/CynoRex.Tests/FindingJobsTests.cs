/*
 * Checks the findings screens and the notifications against the test server, reached through the
 * running API. SignIn writes each user's report, prescription, two photos with their stored bytes
 * and a scheduled medicine straight into the server's collections, and keeps them with the
 * presenter and home view model in instance fields that every test sets by calling SignIn first.
 * Call posts to the server's routes to act for a doctor or a pharmacy, and the tests then await
 * the view models' fetch methods before reading their lists. The HttpClient and the picture bytes
 * are static, shared by all the tests here.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.MasterTables;
using CynoRex.Services.DataBase.Tables;
using CynoRex.ViewModels;
using CynoRex.ViewModels.HomeDashboard;
using CynoRex.ViewModels.Investigations;
using CynoRex.ViewModels.Medicines;
using CynoRex.ViewModels.Notifications;
using CynoRex.ViewModels.Prescriptions;
using CynoRexApi;
using MvvmCross.Droid.Views;
using MvvmCross.Platform;
using Xunit;

namespace CynoRex.Tests
{
    /// <summary>Jobs 44-45: the doctors' findings and investigations, and the notifications; phone numbers 916xxxxxxx.</summary>
    public class FindingJobsTests
    {
        /// <summary>
        /// One client for all the tests here, aimed at the first address the test API listens on,
        /// so Call can use relative routes.
        /// </summary>
        private static readonly HttpClient StandIn = new HttpClient { BaseAddress = new Uri(TestApp.Api.Urls.First()) };
        /// <summary>
        /// Two hundred bytes of i*3 cut to a byte (i = 100 gives 300, kept as 44), so each
        /// downloaded photo can be compared byte for byte.
        /// </summary>
        private static readonly byte[] Picture = Enumerable.Range(0, 200).Select(i => (byte)(i * 3)).ToArray();

        private MvxAndroidViewPresenter _presenter;
        private HomeViewModel _home;
        private User _user;
        private Report _report;
        private Prescription _prescription;
        private Medicine _medicine;

        /// <summary>
        /// Signs in a user who keeps, on the server, a report and a prescription with a photo each and a medicine of the
        /// prescription in its schedule, as the report and medicine screens (jobs 28, 31, 34) leave them.
        /// </summary>
        private void SignIn(string phone)
        {
            _presenter = TestApp.SignIn(phone);
            _home = TestApp.Shown<HomeViewModel>();
            // Waits until every help text of the server's master list is stored locally, not just
            // the first of them.
            TestApp.Await(() => ApiConstants._gbconnection.Table<HelpContentMaster>().Count() == TestApp.Server.MasterList("objHelpContentMasterList").Count, "the help texts");
            _user = TestApp.Server.Users.Find(u => u.Phone == phone);
            // Records are added to the server directly, as if the report, prescription and
            // medicine screens had already saved them.
            _report = TestApp.Server.Reports.Add(new Report { UserId = _user.Id, TestId = 1, UserDefinedReportName = "Blood test", DateOfReport = new DateTime(2026, 1, 5) });
            _prescription = TestApp.Server.Prescriptions.Add(new Prescription { UserId = _user.Id, DoctorName = "Meera Rao", HospitalName = "City Care Hospital", DateOfPrescription = "10-01-2026" });
            // Photos.Add returns the photo with its new id, which names the file as phone, dash,
            // id and ".jpg"; a blob of that name holds the picture the app downloads.
            foreach (var photo in new[] { new Photo { ReportId = _report.Id }, new Photo { PrescriptionId = _prescription.Id } })
            {
                (photo.UserId, photo.FileName) = (_user.Id, phone + "-" + TestApp.Server.Photos.Add(photo).Id + ".jpg");
                TestApp.Server.Blobs.Add(new Blob { FileName = photo.FileName, Bytes = Picture });
            }
            // The schedule and the medicine both point at the prescription through MyMedicineId,
            // and the medicine points at the schedule.
            var schedule = TestApp.Server.Schedules.Add(new Schedule { UserId = _user.Id, MyMedicineId = _prescription.Id, DoctorName = "Meera Rao" });
            // One timing is given; the medicine screen in the first finding test shows it as its
            // only time.
            _medicine = TestApp.Server.Medicines.Add(new Medicine { UserId = _user.Id, MyMedicineId = _prescription.Id, ScheduleId = schedule.Id, RxTypeId = 1, MedicineName = "Paracetamol", PowerValue = "500",
                PowerUomId = 1, Dosage = "1", DosageuomId = 1, Duration = 5, DurationUomId = 1, MedicineFrequencyId = 1, StartDate = DateTime.Today, Timings = { new MedicineTiming { RxTimingId = 1 } } });
        }

        private static async Task<int> Call(string standIn, object body)
        {
            // Posts the body as JSON and reads the answer as a JSON object.
            var answer = await (await StandIn.PostAsJsonAsync("/standin/" + standIn, body)).Content.ReadFromJsonAsync<JsonObject>();
            // A refused call fails the test with the server's error message.
            Assert.True((bool)answer["IsSuccessful"], (string)answer["ErrorMessage"]);
            // NewID is the id of what the route created; the archive test uses it to close the
            // finding.
            return (int)answer["NewID"];
        }

        /// <summary>A registered doctor writes a finding about the user's report, prescription and medicine.</summary>
        private Task<int> WriteFinding() => Call("Finding", new { UserId = _user.Id, DoctorID = TestApp.Server.Doctors.Find(d => d.IsHS).Id, ProblemDetails = "Chest pain",
            FAIDescription = "ECG and lipid profile", DiagnosisDescription = "Angina", Reports = new[] { _report.Id }, Prescriptions = new[] { _prescription.Id }, Medicines = new[] { _medicine.Id } });

        private async Task<FAIListViewModel> OpenFindings()
        {
            _home.ShowFindings.Execute(null);
            var list = _presenter.Screen<FAIListViewModel>();
            // The active findings are fetched first and only then read from the local database
            // into the list, so the two calls must run in this order.
            await list.GetActiveInvestigations();
            list.GetFAIListfromDb();
            return list;
        }

        [Fact]
        public async Task Job44_AFindingOpensWithTheReportPrescriptionAndMedicineItNames()
        {
            SignIn("9160000044");
            await WriteFinding();
            var list = await OpenFindings();
            var finding = list.GetFAIActiveDBList.Single();
            // The doctor is the first registered one (IsHS) on the server; the finding shows its
            // problem and investigation text.
            Assert.Equal(("Asha Rao", "Chest pain", "ECG and lipid profile"), (finding.DoctorName, finding.ProblemDetails, finding.FAIDescription));
            list.ACtiveFAIListClick.Execute(finding);
            var detail = _presenter.Screen<FAIDetailViewModel>();
            // A finding is dated the day it was written, shown as day-month-year.
            Assert.Equal(("Angina", DateTime.Today.ToString("dd-MM-yyyy")), (detail.DiagonsisDescr, detail.FAIDate));
            // The fetch brings the linked reports, prescriptions and medicines, and each list's
            // section becomes visible.
            Assert.True(await detail.GetFAIRPMAPI(ApiConstants.FAIID));
            Assert.True(detail.ReportsVisible && detail.PrescriptionVisible && detail.MedicineVisible);

            detail.FAIReportListClick.Execute(detail.GetFAIReportsDBList.Single());
            var report = _presenter.Screen<FAIRepViewModel>();
            Assert.Equal(("Blood test", "05-01-2026"), (report.ReportName, report.DateOfReport));
            Assert.True(await report.GetReportDetailsView(_report.Id));
            // Opening the report downloads its photo to a local file whose bytes match the seeded
            // picture.
            Assert.Equal(Picture, File.ReadAllBytes(ApiConstants._gbconnection.Table<MyReportPhotos>().Single().PhotolocalPath));
            // After going back the detail screen is taken again from the presenter before the next
            // list is clicked.
            report.GoBackCommand.Execute(null);
            _presenter.Screen<FAIDetailViewModel>().FAIPresListClick.Execute(detail.GetFAIPrescrDBList.Single());
            var prescription = _presenter.Screen<FAIPrescViewModel>();
            // The prescription screen shows the doctor's name with "Dr." in front.
            Assert.Equal(("Dr.Meera Rao", "City Care Hospital"), (prescription.PreDoctorName, prescription.Hospital));
            Assert.True(await prescription.GetPrescPhotosAPI(_prescription.Id));
            Assert.Equal(Picture, File.ReadAllBytes(ApiConstants._gbconnection.Table<uploadprescriptionattachments>().Single().PhotolocalPath));
            prescription.GoPreBackCommand.Execute(null);
            _presenter.Screen<FAIDetailViewModel>().FAIMedicineListClick.Execute(detail.GetFAIMedicineDBList.Single());
            var medicine = _presenter.Screen<FAIMedViewModel>();
            // Power and duration are shown with their units appended, and the single timing
            // appears as a time.
            Assert.Equal(("Paracetamol", "500mg", "5Days", "08:00"), (medicine.MedicineName, medicine.Power, medicine.Duration, medicine.MedTimingsfromDB.Single().RxTime));
        }

        [Fact]
        public async Task Job44_NextFromAMedicineTakenDailyShowsTheAsNeededOneWithoutTheDailyOnesDatesOrTimings()
        {
            SignIn("9160000344");
            // The as-needed medicine has no schedule, duration or timings.
            var asNeeded = TestApp.Server.Medicines.Add(new Medicine { UserId = _user.Id, MyMedicineId = _prescription.Id, IsSos = true, RxTypeId = 1, MedicineName = "Ibuprofen",
                PowerValue = "200", PowerUomId = 1, Dosage = "1", DosageuomId = 1, SosText = "For pain", StartDate = DateTime.Today });
            // This finding names only the two medicines.
            await Call("Finding", new { UserId = _user.Id, DoctorID = TestApp.Server.Doctors.Find(d => d.IsHS).Id, ProblemDetails = "Back pain", Medicines = new[] { _medicine.Id, asNeeded.Id } });
            var list = await OpenFindings();
            list.ACtiveFAIListClick.Execute(list.GetFAIActiveDBList.Single());
            var detail = _presenter.Screen<FAIDetailViewModel>();
            Assert.True(await detail.GetFAIRPMAPI(ApiConstants.FAIID));
            detail.FAIMedicineListClick.Execute(detail.GetFAIMedicineDBList.Single(m => m.MedicineName == "Paracetamol"));
            var medicine = _presenter.Screen<FAIMedViewModel>();
            Assert.Equal(("5Days", 1), (medicine.Duration, medicine.MedTimingsfromDB.Count));
            // Next moves to the other medicine of the finding.
            medicine.MedNextCommand.Execute(null);
            // The daily medicine's duration, start date and timings are cleared rather than
            // carried over to the as-needed one.
            Assert.Equal(("Ibuprofen", true, "", "", 0), (medicine.MedicineName, medicine.ISSOS, medicine.Duration, medicine.StartDate, medicine.MedTimingsfromDB.Count));
        }

        [Fact]
        public async Task Job44_AFindingTheDoctorClosesLeavesTheActiveListForTheArchivedOne()
        {
            SignIn("9160000144");
            int id = await WriteFinding();
            var list = await OpenFindings();
            Assert.Single(list.GetFAIActiveDBList);
            // The test then expects this finding to be listed as archived.
            await Call("FindingStatus", new { FAIID = id, FAIStatusID = 4 });
            // With nothing active left the active fetch returns false, while the inactive fetch
            // returns true.
            Assert.False(await list.GetActiveInvestigations());
            Assert.True(await list.GetInActiveInvestigations());
            Assert.Empty(list.GetFAIActiveDBList);
            Assert.Equal((id, "Archived", true), (list.GetFAIInActiveDBList.Single().FAIID, list.GetFAIInActiveDBList[0].FAIStatusName, list.GetFAIInActiveDBList[0].FAIStaVisble));
            // With no active findings the list shows its help video and help text.
            Assert.Equal((true, "Your doctors' findings and investigations show here."), (list.ActiveVideo, list.ActiveHelpText));
        }

        [Fact]
        public async Task Job44_TheReportPrescriptionAndMedicineScreensEachListTheFindingsAboutThem()
        {
            SignIn("9160000244");
            int id = await WriteFinding();
            (ApiConstants.ReportId, ApiConstants.SearchFromMyReports) = (_report.Id, "");
            ((MyReportsProfileViewModel)Mvx.IocConstruct(typeof(MyReportsProfileViewModel))).GotoInvestigation.Execute(null);
            // The report profile is built through the IoC container after the report id is set on
            // ApiConstants, and its investigation command opens the findings about that report.
            var byReport = _presenter.Screen<FAIReportsViewModel>();
            Assert.True(await byReport.GetFAIByReportIDAPi());
            Assert.Equal((id, "Chest pain"), (byReport.InvestigationsDBList.Single().FAIID, byReport.InvestigationsDBList[0].ProblemDetails));

            // The prescription route opens the active prescription, views it, then opens the
            // findings about it.
            _home.ShowMyPrescriptions.Execute(null);
            var prescriptions = _presenter.Screen<MyPrescriptionsViewModel>();
            Assert.True(await prescriptions.GetMyPrescriptionsAsync());
            prescriptions.MyMedPresListClickActive.Execute(prescriptions.MyMedPrescActiveList.Single());
            prescriptions.GoActViewPrescription();
            _presenter.Screen<ViewMyPrescriptionViewModel>().InvestigationView();
            var byPrescription = _presenter.Screen<FAIPrescriptionViewModel>();
            Assert.True(await byPrescription.GetFAIByPrescIDAPi());
            Assert.Equal(id, byPrescription.InvestigationsDBList.Single().FAIID);

            // The scheduled medicine is reached with the medicine tests' own helpers.
            await MedicineJobsTests.OpenMedicine(_presenter, MedicineJobsTests.OpenSchedules(_presenter));
            _presenter.Screen<ScheduledMedicineViewModel>().InvestigationView();
            var byMedicine = _presenter.Screen<FAIMedicineViewModel>();
            Assert.True(await byMedicine.GetFAIByMedicIDAPi());
            // TextVisible is false because a finding is listed.
            Assert.Equal((id, false), (byMedicine.InvestigationsDBList.Single().FAIID, byMedicine.TextVisible));
        }

        /// <summary>The user asks a pharmacy for the prescription's medicine; returns the request and the pharmacy asked.</summary>
        private (MedicineRequest, Pharmacy) Ask(int pharmacy)
        {
            // The request names one medicine with a quantity of 10, and the quote row links it to
            // the pharmacy asked; the notifications name that quote's id.
            var request = TestApp.Server.MedicineRequests.Add(new MedicineRequest { UserId = _user.Id, PrescriptionId = _prescription.Id,
                Medicines = new JsonArray(new JsonObject { ["MedicineID"] = _medicine.Id, ["MedicineName"] = "Paracetamol", ["Quantity"] = 10 }) });
            var asked = TestApp.Server.Pharmacies.Find(p => p.Id == pharmacy);
            TestApp.Server.PharmacyQuotes.Add(new PharmacyQuote { RequestId = request.Id, PharmacyId = asked.Id });
            return (request, asked);
        }

        [Fact]
        public async Task Job45_APharmacysQuoteAndAnOrdersDeliveryAreNotifiedOnce()
        {
            SignIn("9160000045");
            _home.ShowNotifications.Execute(null);
            var notifications = _presenter.Screen<NotifiListViewModel>();
            Assert.True(await notifications.GetUserNotifyListAsync());
            Assert.Equal(("No notifications", true), (notifications.NotificationText, notifications.NotiTextView));

            var (quoted, first) = Ask(1);
            // The first pharmacy answers with a price per unit for the whole quantity.
            await Call("PharmacyQuote", new { MedicineRequestID = quoted.Id, PharmacyID = first.Id, Medicines = new[] { new { Quantity = 10, PricePerUOM = 2.5 } } });
            var (ordered, second) = Ask(2);
            // The second request is marked confirmed and given an order on the server directly, so
            // only its delivery status goes through a route.
            var quote = TestApp.Server.PharmacyQuotes.Find(q => q.RequestId == ordered.Id);
            quote.Status = "Order Confirmed";
            var order = TestApp.Server.MedicineOrders.Add(new MedicineOrder { QuoteId = quote.Id, RequestId = ordered.Id, PharmacyId = second.Id, UserId = _user.Id });
            await Call("PharmacyOrderStatus", new { OrderID = order.Id, Status = "Delivery Initiated", DeliveryPersonName = "Ravi", PhoneNumber = "9160000999" });

            // Fetching twice still lists each notification once, in the order the events happened.
            Assert.True(await notifications.GetUserNotifyListAsync());
            await notifications.GetUserNotifyListAsync();
            Assert.Equal(new[]
            {
                "Your Order has Responded by " + first.PharmacyName + " of Response ID: " + TestApp.Server.PharmacyQuotes.Find(q => q.RequestId == quoted.Id).Id + " and Request : Request " + quoted.Id,
                second.PharmacyName + " has Initiated Delivery to Ravi and Order no: " + order.Id + " and Request : Request " + ordered.Id,
            }, notifications.GetNotifyListdb.Select(n => n.NotifyText));
            // Once notifications exist the empty message is cleared and hidden.
            Assert.Equal(("", false), (notifications.NotificationText, notifications.NotiTextView));
        }
    }
}
