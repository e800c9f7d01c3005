using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using CynoRex.Models.WebApiModelAsync;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.Services.DataBase.Tables;
using MvvmCross.Platform;
using MvvmCross.Plugins.Sqlite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CynoRex.Tests
{
    /// <summary>The local database as the start opens it, in a temporary local storage folder.</summary>
    public class DataBaseFixture
    {
        public DataBaseFixture()
        {
            PCLStorage.FileSystem.LocalStoragePath = Directory.CreateTempSubdirectory("cynorex-db").FullName;
            Mvx.RegisterSingleton<IMvxSqliteConnectionFactory>(new MvxSqliteConnectionFactory());
            DBHelperServices.OpenDataBase();
        }
    }

    /// <summary>What sign-in stores and the screens read back, through the data services.</summary>
    public class DataBaseTests : IClassFixture<DataBaseFixture>
    {
        private readonly IUserInfoDBServices _userInfo = new UserInfoDBServices();

        private static UserPersonalDetailsList Profile(string firstName, byte[] photo) => new UserPersonalDetailsList
        {
            objUserPersonalProfileList = new List<ObjUserPersonalProfileList> { new ObjUserPersonalProfileList {
                UserID = 42, TitleId = 1, TitleName = "Ms", FirstName = firstName, MiddleName = "", LastName = "K", Gender = 2, GenderName = "Female", Age = 30,
                DateofBirth = "", Address = "", Phone = "9876543210", StateName = "", DistrictName = "", SubDivisionName = "", Town_villageName = "", PhotoPath = "",
                UserSharingPIN = "", EmailID = "", UserName = "9876543210", Password = "", SubscriptionTypeName = "", Location = "", PlaceID = "", Lattitude = "",
                Longitude = "", PostalCode = "", ProfilePercentage = "60", LargeImgBlobFileName = "", CountryCode = "+91", RegisterNumber = "", Locality = "", ThumbnailBytes = photo } }
        };

        [Fact]
        public async Task SignInStoresLoginAndProfileThatTheMenuReads()
        {
            var login = new LoginDetails { objLoginDetails = new List<ObjLoginDetail> { new ObjLoginDetail { HsUserID = 7, UserID = 42, UserName = "9876543210", isActive = true, status = "Verified" } } };
            Assert.True(_userInfo.InsertRememberMeAsync(login, "1234"));
            var folder = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("UserProfileBytesImages");
            Assert.True(await _userInfo.InsertUserDetails(Profile("Asha", null), folder));
            Assert.True(await _userInfo.InsertUserDetails(Profile("Asha Rani", new byte[] { 1, 2, 3 }), folder));

            var stored = UserInfoDBServices.GetUserLoginDetailsfromDB_static().Single();
            Assert.Equal((42, "1234", "Verified"), (stored.userid, stored.password, stored.status));
            var personal = UserInfoDBServices.SelectUserPersonalDetails_n(stored.userid).Single();
            Assert.Equal(("Asha Rani", "+919876543210"), (personal.firstname, personal.MobileNumber));
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(personal.UserPhotolocalfilepath));
        }

        [Fact]
        public void LastRefreshRowsStartOldSurviveReopeningAndComeBackAfterAUserChange()
        {
            ILastRefreshDBServices lastRefresh = new LastRefreshDBServices();
            Assert.Equal("2015-01-01", lastRefresh.SelectWithApiID(206).Single().lastupdateddate);
            lastRefresh.UpdateLastRefresh(new lastrefreshapi { id = 206, apiname = "206", lastupdateddate = "2024-05-01" });
            DBHelperServices.OpenDataBase();
            Assert.Equal("2024-05-01", lastRefresh.SelectWithApiID(206).Single().lastupdateddate);

            Assert.True(_userInfo.DeleteALLTablesOnLoginChnage());
            Assert.Empty(lastRefresh.SelectWithApiID(206));
            lastRefresh.Insert(DBHelperServices.LastrefreshDefaultList());
            Assert.Equal("2015-01-01", lastRefresh.SelectWithApiID(206).Single().lastupdateddate);
            Assert.Equal("2015-01-01", LastRefreshDBServices.SelectLastRef(194).Single().lastupdateddate);
        }

        [Fact]
        public void EmergencyContactIsFoundByItsNumberOnly()
        {
            var contact = new useremergencycontactdetails { userid = 42, emergencycontactid = 3, contactname = "Ravi  K", relationid = 1, contactnumber = "9000000001", relationtypename = "Brother", relationname = "Brother" };
            Assert.True(_userInfo.InsertUserEmergencyContactDetails(new List<useremergencycontactdetails> { contact }));
            Assert.Equal("Ravi K", UserInfoDBServices.SelectexistingDetailsforEmergencybyPhoneNumber("9000000001").Single().contactname);
            Assert.Empty(UserInfoDBServices.SelectexistingDetailsforEmergencybyPhoneNumber("9000000002"));
        }

        [Fact]
        public async Task OffersOfAResponseLeaveOutExpiredOnes()
        {
            string day(int d) => DateTime.UtcNow.AddDays(d).ToString("yyyy-MM-ddTHH:mm:ss");
            ApiConstants._gbconnection.InsertAll(new[] {
                new pharmacyofferdetails { PharmacyOfferID = 1, MedicineResponseID = 5, EndDate = day(3) },
                new pharmacyofferdetails { PharmacyOfferID = 2, MedicineResponseID = 5, EndDate = day(-3) },
                new pharmacyofferdetails { PharmacyOfferID = 3, MedicineResponseID = 6, EndDate = day(3) } });
            IPharmacyDBServices pharmacy = new PharmacyDBServices();
            Assert.Equal(1, (await pharmacy.GetPharmacyOffersdetailsListFromDBbyID(5)).Single().PharmacyOfferID);
            Assert.Equal(1, (await pharmacy.GetPharmacyOffersdetailsViewFromDBbyID(5)).Single().PharmacyOfferID);
        }

        [Fact]
        public void DeletingAFindingRemovesItsReportsPrescriptionsMedicinesAndTimings()
        {
            ApiConstants._gbconnection.Insert(new failist { FAIID = 9 });
            ApiConstants._gbconnection.Insert(new pafaireportdetails { FAIRepPresMedId = 1, FAIID = 9 });
            ApiConstants._gbconnection.Insert(new pafaiprescridetails { FAIRepPresMedId = 1, FAIID = 9 });
            ApiConstants._gbconnection.Insert(new pafaimedicinedetails { FAIRepPresMedId = 1, FAIID = 9, MyRxRegularId = 4 });
            ApiConstants._gbconnection.Insert(new pafaimedicinetimings { MyRxTimingsId = 1, MyRxRegularId = 4 });

            Assert.True(UserDoctorDBServices.DeleteFAIList(new List<ObjFaIDeleteList> { new ObjFaIDeleteList { FAIID = 9 } }));
            Assert.Equal(0, ApiConstants._gbconnection.Table<failist>().Count() + ApiConstants._gbconnection.Table<pafaireportdetails>().Count()
                + ApiConstants._gbconnection.Table<pafaiprescridetails>().Count() + ApiConstants._gbconnection.Table<pafaimedicinedetails>().Count()
                + ApiConstants._gbconnection.Table<pafaimedicinetimings>().Count());
        }
    }
}
