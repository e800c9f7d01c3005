using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Android.Widget;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.MasterTables;
using CynoRex.Services.DataBase.Tables;
using CynoRex.ViewModels;
using CynoRex.ViewModels.HomeDashboard;
using MvvmCross.Droid.Views;
using Newtonsoft.Json.Linq;
using Xunit;

namespace CynoRex.Tests
{
    /// <summary>Jobs 28-33: lab reports and prescriptions, from the home dashboard; phone numbers 913xxxxxxx.</summary>
    public class RecordJobsTests
    {
        private MvxAndroidViewPresenter _presenter;
        private HomeViewModel _home;

        private static readonly byte[] Picture = Enumerable.Range(0, 300).Select(i => (byte)(i * 7)).ToArray();

        /// <summary>Signs in and waits for the help texts the home screen stores (the empty lists show them).</summary>
        private void OpenHome(string phone)
        {
            _presenter = TestApp.SignIn(phone);
            _home = TestApp.Shown<HomeViewModel>();
            TestApp.Await(() => ApiConstants._gbconnection.Table<HelpContentMaster>().Any(), "the help texts");
        }

        private static int UserId(string phone) => TestApp.Server.Users.Find(u => u.Phone == phone).Id;

        private static string[] Toasts(Action act)
        {
            int before = Toast.Shown.Count;
            act();
            return Toast.Shown.Skip(before).ToArray();
        }

        /// <summary>Chooses the master entry titled title in the report type (or centre) popup that command opens.</summary>
        private void Choose(System.Windows.Input.ICommand command, string title)
        {
            command.Execute(null);
            var popup = _presenter.Screen<Popup_Select_ReportNameViewModel>();
            popup.ReportTypeListSelect = popup.ReportTypeList.Single(m => m.title == title);
            popup.SelectCommand.Execute(null);
        }

        /// <summary>Opens the reports list and adds a report with one photo, as the add screen posts it.</summary>
        private async Task<MyReportsListViewModel> AddReport(string type, string centre, string date)
        {
            _home.ShowMyReports.Execute(null);
            var list = _presenter.Screen<MyReportsListViewModel>();
            TestApp.Await(() => ApiConstants._gbconnection.Table<diagnosticmaster>().Count() > 1 && ApiConstants._gbconnection.Table<reporttestmaster>().Count() > 1, "the report masters");
            list.AddDoctorinReportCommand.Execute(null);
            var add = _presenter.Screen<AddMyReportsViewModel>();
            Choose(add.GotoSelectReportType, type);
            Choose(add.GotoSelectDiagnosticname, centre);
            ApiConstants.MyReportsDoctorDate = date;
            ApiConstants.ApiJArrPhotoPostedList = new JArray(new JObject { { "ByteStream", Picture }, { "Caption", "" } });
            Assert.True(await add.SaveMyReports());
            _presenter.Screen<MyReportsListViewModel>();
            return list;
        }

        [Fact]
        public async Task Job28_AReportAddedWithItsPhotoListsAndShowsItsPhoto()
        {
            OpenHome("9130000028");
            var list = await AddReport("Blood test", "Lakeview Labs", "2026-02-03");

            list.GetMyReportsListfrmDB();
            var report = TestApp.Await(() => list.MyReportsfromDB.SingleOrDefault(), "the report listed");
            Assert.Equal(("Blood test", "Lakeview Labs", "03-02-2026", "Latest"), (report.TestName, report.DiagnosticCenterName, report.DateOfReport, report.ReportStatus));
            Assert.Equal(Picture, File.ReadAllBytes(report.ReportPhoto));

            list.MyReportsListClickCommand.Execute(report);
            var profile = _presenter.Screen<MyReportsProfileViewModel>();
            Assert.Equal("Blood test", profile.TestName);
            Assert.True(await profile.GetReportDetailsView(report.ReportId));
            var photo = profile.MyReportPhotosList.Single();
            var url = await CommonMethods.BlobURLFetch(new JObject { { "FileName", photo.Reportimagename }, { "EntityType", "Image" } });
            Assert.Equal(Picture, await new HttpClient().GetByteArrayAsync(url));
        }
    }
}
