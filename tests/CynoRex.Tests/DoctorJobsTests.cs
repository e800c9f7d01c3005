using System.Linq;
using System.Threading.Tasks;
using Android.Widget;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.Tables;
using CynoRex.ViewModels;
using CynoRex.ViewModels.HomeDashboard;
using CynoRex.ViewModels.Menu;
using CynoRex.ViewModels.MyConnections;
using Xunit;

namespace CynoRex.Tests
{
    /// <summary>Jobs 13-16: finding registered doctors, a user's own doctors, and a doctor's profile details.</summary>
    public class DoctorJobsTests
    {
        /// <summary>Signs in and opens the doctor search from the connections, once its pick lists have come from the server.</summary>
        private static MyDoctorsSearchViewModel OpenSearch(string phone)
        {
            TestApp.SignIn(phone);
            foreach (var screen in new[] { 3, 4 })
                ApiConstants._gbconnection.InsertOrReplace(new HelpContentMaster { HelpcontenttypeID = screen, screenId = screen, Helpcontent = "help" });
            TestApp.Shown<MenuViewModel>().ShowMyConnections.Execute(null);
            TestApp.Shown<ConnectionsViewModel>().GoAddNewDoctorCommand.Execute(null);
            var search = TestApp.Shown<MyDoctorsSearchViewModel>();
            TestApp.Await(() => search.Specilization.Count > 1 && search.HospitalList.Count > 1, "the specializations and hospitals");
            return search;
        }

        /// <summary>Picks as the search screen's user does; the place is what the place picker hands on.</summary>
        private static Task<bool> Search(MyDoctorsSearchViewModel search, string specialization, string radius, string place, string hospital = "Select", string name = "")
        {
            search.SpecilizationSelect = search.Specilization.Single(s => s.title == specialization);
            search.RadiusSelect = search.RadiusItems.Single(r => r.title == radius);
            search.HospitalListSelect = search.HospitalList.Single(h => h.title == hospital);
            search.FirstName = name;
            ApiConstants.Google_PlaceID = place;
            return search.DoDoctorSearchSubmitNew();
        }

        private static string[] ToastsSince(int count) => Toast.Shown.Skip(count).ToArray();

        [Fact]
        public async Task Job13_ASearchFindsTheRegisteredDoctorsOfTheSpecializationWithinTheRadius()
        {
            var search = OpenSearch("9100000001");
            Assert.True(await Search(search, "Cardiologist", "10Km", "place-banjara-hills"));
            TestApp.Shown<MyDoctorsSearchResultViewModel>();
            Assert.Equal(new[] { "Asha", "Vikram" }, ApiConstants.ObjSearchDoctorsListAsyncFromApi.Select(d => d.DoctorFirstName));
            Assert.Equal("Select", search.SpecilizationSelect.title);
        }

        [Fact]
        public async Task Job13_ASearchWantsASpecializationThenAPlaceThenARadius()
        {
            var search = OpenSearch("9100000002");
            int toasts = Toast.Shown.Count;
            Assert.False(await Search(search, "Select", "10Km", "place-banjara-hills"));
            Assert.False(await Search(search, "Cardiologist", "10Km", ""));
            Assert.False(await Search(search, "Cardiologist", "Select", "place-banjara-hills"));
            Assert.Equal(new[] { "Please select specialization", "Please select location", "Please select Kms" }, ToastsSince(toasts));
        }

        [Fact]
        public async Task Job13_ASearchThatFindsNobodyOffersToAddTheDoctorSearchedFor()
        {
            var search = OpenSearch("9100000003");
            int toasts = Toast.Shown.Count;
            Assert.True(await Search(search, "Cardiologist", "100Km", "place-banjara-hills", "Sunrise Medical Centre", "Asha"));
            Assert.Equal(new[] { "No Results Found..." }, ToastsSince(toasts));
            Assert.Empty(ApiConstants.ObjSearchDoctorsListAsyncFromApi);
            TestApp.Shown<MyDoctorsSearchResultViewModel>().AddDoctorifNoresults();
            var popup = TestApp.Shown<PopupAddUserDoctorViewModel>();
            Assert.Equal(("Asha", "Sunrise Medical Centre"), (popup.DoctorName, popup.HospitalName));
        }

        /// <summary>Adds the user's own doctor on the search's add popup; returns the connections shown after it.</summary>
        private static ConnectionsViewModel AddOwnDoctor(MyDoctorsSearchViewModel search, string name, string phone)
        {
            var before = TestApp.Shown<ConnectionsViewModel>();
            search.GoAddUserDoctor.Execute(null);
            var popup = TestApp.Shown<PopupAddUserDoctorViewModel>();
            popup.DoctorName = name;
            popup.PhoneNumber = phone;
            popup.HospitalName = "Family Clinic";
            popup.AddClickCommand.Execute(null);
            return TestApp.Await(() => TestApp.Shown<ConnectionsViewModel>() is var shown && shown != before ? shown : null, "the connections again");
        }

        [Fact]
        public void Job14_AnOwnDoctorAddedFromTheSearchIsSavedForTheUserAndListedOnTheConnections()
        {
            var connections = AddOwnDoctor(OpenSearch("9100000004"), " Kavya Nair ", "9123456789");
            var user = TestApp.Server.Users.Find(u => u.Phone == "9100000004");
            var saved = TestApp.Server.Doctors.Find(d => d.OwnerUserId == user.Id);
            Assert.Equal(("Kavya Nair", "9123456789", "Family Clinic", false), (saved.Name, saved.Phone, saved.HospitalOrClinic, saved.IsHS));
            var listed = TestApp.Await(() => connections.MyDoctorsfromDB.SingleOrDefault(), "the doctor listed");
            Assert.Equal((saved.Id, "Kavya Nair", "No"), (listed.doctorid, listed.doctorfirstname, listed.IsUserDocotor));
            Assert.Contains("Added Successfully", Toast.Shown);
            TestApp.Shown<HomeViewModel>().ShowMyDoctors.Execute(null);
            Assert.Equal(saved.Id, TestApp.Shown<MyDoctorsViewModel>().MyDoctorsfromDB.Single().doctorid);
        }

        [Fact]
        public void Job14_AnOwnDoctorWithoutANameOrWithAShortNumberIsRefused()
        {
            var search = OpenSearch("9100000005");
            search.GoAddUserDoctor.Execute(null);
            var popup = TestApp.Shown<PopupAddUserDoctorViewModel>();
            int toasts = Toast.Shown.Count;
            popup.DoctorName = "  ";
            popup.AddClickCommand.Execute(null);
            popup.DoctorName = "Kavya Nair";
            popup.PhoneNumber = "91234";
            popup.AddClickCommand.Execute(null);
            Assert.Equal(new[] { "Please Enter DoctorName", "Please Enter 10 Digit Mobile Number" }, ToastsSince(toasts));
            Assert.True(popup.AddclickEnable);
            var user = TestApp.Server.Users.Find(u => u.Phone == "9100000005");
            Assert.Null(TestApp.Server.Doctors.Find(d => d.OwnerUserId == user.Id));
            Assert.Empty(ApiConstants._gbconnection.Table<userdoctorlist>());
        }

        /// <summary>The user's own doctor, added from the search and opened from the connections; the country codes come with the user's profile.</summary>
        private static UserDoctorProfilePopupViewModel OpenOwnDoctor(string phone)
        {
            var search = OpenSearch(phone);
            TestApp.Shown<MenuViewModel>().ShowUserProfile.Execute(null);
            TestApp.Await(() => ApiConstants._gbconnection.Table<Services.DataBase.MasterTables.CountryCode>().Count(), "the country codes");
            var connections = AddOwnDoctor(search, "Kavya Nair", "9123456789");
            connections.MyDoctorsListClickCommand.Execute(TestApp.Await(() => connections.MyDoctorsfromDB.SingleOrDefault(), "the doctor listed"));
            return TestApp.Shown<UserDoctorProfilePopupViewModel>();
        }

        [Fact]
        public void Job15_AnOwnDoctorIsEditedThenDeleted()
        {
            var profile = OpenOwnDoctor("9100000007");
            Assert.Equal(("Kavya Nair", "9123456789", "Family Clinic"), (profile.UserFirstname, profile.UserPhoneNo, profile.HospitalorClinic));
            profile.EditCommand.Execute(null);
            var edit = TestApp.Shown<EditUserDoctorViewModel>();
            edit.UserDoctorname = "Kavya Menon";
            edit.Phonenumber = "9123400000";
            edit.CountrycodeSelected = edit.Countrycode.Single(c => c.title == "+91");
            edit.EditSaveClick.Execute(null);
            var edited = TestApp.Await(() => TestApp.Shown<UserDoctorProfilePopupViewModel>() is var shown && shown != profile ? shown : null, "the edited doctor");
            Assert.Equal(("Kavya Menon", "+919123400000"), (edited.UserFirstname, edited.UserPhoneNo));
            var saved = TestApp.Server.Doctors.Find(d => d.Name == "Kavya Menon");
            edited.DeleteCommand_Click();
            TestApp.Await(() => saved.IsDeleted && !ApiConstants._gbconnection.Table<userdoctorlist>().Any(), "the doctor deleted");
            Assert.Contains("Deleted Successfully...", Toast.Shown);
        }

        [Fact]
        public void Job15_AnEditWithoutACountryOrWithAShortNumberIsNotSent()
        {
            OpenOwnDoctor("9100000008").EditCommand.Execute(null);
            var edit = TestApp.Shown<EditUserDoctorViewModel>();
            int toasts = Toast.Shown.Count;
            edit.UserDoctorname = "Kavya Menon";
            edit.EditSaveClick.Execute(null);
            edit.CountrycodeSelected = edit.Countrycode.Single(c => c.title == "+91");
            edit.Phonenumber = "912340000";
            edit.EditSaveClick.Execute(null);
            Assert.Equal(new[] { "Please Select Country Code ", "Please Enter 10 digit Phone Number" }, ToastsSince(toasts));
            Assert.NotNull(TestApp.Server.Doctors.Find(d => d.Name == "Kavya Nair" && d.Phone == "9123456789"));
        }

        [Fact]
        public async Task Job16_ADoctorFoundShowsTheQualificationChosenOnTheProfile()
        {
            var search = OpenSearch("9100000006");
            await Search(search, "Cardiologist", "10Km", "place-banjara-hills");
            var results = TestApp.Shown<MyDoctorsSearchResultViewModel>();
            ApiConstants.DoctorID = ApiConstants.ObjSearchDoctorsListAsyncFromApi.First().DoctorID;
            results.MyDoctorsListClickFromView();
            results.GotoDocProfile();
            var profile = TestApp.Shown<MyDoctorsProfileViewModel>();
            profile.ShowQualification.Execute(profile.Qualifications.Last());
            var qualification = TestApp.Shown<MDPqualificationViewModel>();
            Assert.Equal(("MD (Cardiology)", "Gandhi Medical College", "2009"), (qualification.QualificationName, qualification.College, qualification.Year));
        }
    }
}
