// Stands in for the app's backend web API: the User/ endpoints of registration, sign-in, the
// profile read at sign-in, forgotten PIN, change PIN and change login number (jobs 1, 2, 3, 7, 8).
using System;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Routing;

namespace CynoRexApi.Endpoints
{
    public static class UserEndpoints
    {
        public static void Map(RouteGroupBuilder api, Store store)
        {
            // Registration: the user picks no PIN; the server issues one and a verification code,
            // which it "sends by SMS" (read them with /standin/Sms).
            api.MapPost("User/SaveUserDetails", (JsonObject body) =>
            {
                string phone = body.Text("Phone");
                if (store.Users.Find(u => u.Phone == phone) != null) return Json.Fail("Mobile number already registered");
                var user = store.Users.Add(new User
                {
                    Phone = phone,
                    Pin = Digits(4),
                    VerificationCode = Digits(6),
                    TitleId = body.Int("TitleId"),
                    FirstName = body.Text("FirstName"),
                    EmailID = body.Text("EmailID"),
                    CountryID = body.Int("CountryID"),
                    UserTypeId = body.Int("UserTypeId"),
                    SubscriptionTypeId = body.Int("SubscriptionTypeId"),
                    PreferredLanguage = body.Int("PreferredLanguage"),
                });
                return Json.Ok("Saved Data Successfully", user.Id);
            });

            // Sign-in: a wrong number or PIN gets an empty objLoginDetails, which the client treats as a failure.
            api.MapPost("User/GetHsUserDetails", (JsonObject body) =>
            {
                string phone = body.Text("IN_UserName"), pin = body.Text("IN_Password");
                var user = store.Users.Find(u => u.Phone == phone && u.Pin == pin);
                if (user == null) return Json.List("objLoginDetails", Array.Empty<object>(), "Invalid mobile number or PIN");
                return Json.List("objLoginDetails", new[] { new
                {
                    HsUserID = user.Id, UserID = user.Id, UserName = user.Phone, Password = "", EmailId = user.EmailID,
                    RoleID = user.UserTypeId, UserType = UserTypeName(store, user), MobileNumber = user.Phone,
                    CreatedBy = user.Id, UpdatedBy = user.Id, rememberme = "", status = user.Status, isActive = user.IsActive,
                } });
            });

            api.MapPost("User/GetUserPersonalDetails", (JsonObject body) =>
            {
                var user = store.Users.Find(u => u.Id == body.Int("UserID"));
                if (user == null) return Json.List("objUserPersonalProfileList", Array.Empty<object>(), "User not found");
                return Json.List("objUserPersonalProfileList", new[] { Profile(store, user) });
            });

            // Geo is "NO" until the user has a location, which sends the client to the location step.
            api.MapPost("User/VerifyUserGeo", (JsonObject body) =>
            {
                var user = store.Users.Find(u => u.Id == body.Int("UserID"));
                if (user == null) return Json.List("objUserVerifyList", Array.Empty<object>(), "User not found");
                return Json.List("objUserVerifyList", new[] { new
                {
                    UserName = user.Phone, UserID = user.Id, PhotoPath = "", ThumbnailBytes = (byte[])null, UserTypeID = user.UserTypeId,
                    user.FirstName, Middlename = user.MiddleName, user.LastName, MobileNumber = user.Phone,
                    Geo = user.PlaceID == "" && user.Location == "" ? "NO" : "YES", Refreshdatetime = user.RefreshDateTime,
                    CountryCodeID = user.CountryID, CountryCode = CountryCode(store, user), user.Locality, user.CountryID,
                } });
            });

            // Forgotten PIN: the stored PIN is sent again to the registered number.
            api.MapPost("User/PatForgotPassword", (JsonObject body) =>
            {
                string phone = body.Text("Username");
                return store.Users.Find(u => u.Phone == phone) == null ? Json.Fail("Mobile number is not registered") : Json.Ok("Success");
            });

            // EntityID is the login (mobile number) here.
            api.MapPost("User/UpdateChangePassword", (JsonObject body) =>
            {
                string phone = body.Text("EntityID");
                var user = store.Users.Find(u => u.Phone == phone);
                if (user == null || user.Pin != body.Text("OldPassword")) return Json.Fail("Old PIN is incorrect");
                user.Pin = body.Text("NewPassword");
                user.Touch();
                return Json.Ok("Updated Data Successfully");
            });

            // EntityID is the user id here; one caller also sends the PIN, which must then match.
            api.MapPost("User/UpdateChangePhonenumber", (JsonObject body) =>
            {
                var user = store.Users.Find(u => u.Id == body.Int("EntityID"));
                string newPhone = body.Text("NewPhoneNumber");
                if (user == null || user.Phone != body.Text("OldPhoneNumber")) return Json.Fail("Old mobile number is incorrect");
                if (body.ContainsKey("Password") && user.Pin != body.Text("Password")) return Json.Fail("Invalid PIN");
                if (store.Users.Find(u => u.Phone == newPhone) != null) return Json.Fail("Mobile number already registered");
                user.Phone = newPhone;
                user.CountryID = body.Int("CountryID");
                user.Touch();
                return Json.Ok("Updated Data Successfully");
            });

            // A registered member kept as the user's emergency contact, five at most.
            api.MapPost("User/SaveEmergencyContactsExistingUser", (JsonObject body) =>
            {
                var user = store.Users.Find(u => u.Id == body.Int("LoginUserId"));
                string phone = body.Text("ContactNumber");
                var member = store.Users.Find(u => u.Phone == phone);
                if (user == null || member == null) return Json.Fail("Mobile number is not registered");
                if (member.Id == user.Id) return Json.Fail("You can't add yourself");
                string error = store.AddEmergencyContact(user, member, body.Int("RelationID"));
                return error == "" ? Json.Ok("Saved Data Successfully") : Json.Fail(error);
            });

            api.MapPost("User/GetEmergencyContacts", (JsonObject body) => Json.List("objEmergencyContactDetails", store.EmergencyContactRows(body.Int("UserID"))));

            // An SMS to each emergency contact of the user, with the position it was sent from.
            api.MapPost("user/SendSMSForEmergencyContacts", (JsonObject body) =>
            {
                var user = store.Users.Find(u => u.Id == body.Int("UserID"));
                var contacts = store.EmergencyContacts.Where(e => e.UserId == user?.Id);
                if (contacts.Count == 0) return Json.Fail("There are no emergency contacts to send to");
                string latitude = body.Text("Latitude"), longitude = body.Text("Longitude");
                foreach (var contact in contacts)
                    store.SmsSent.Add(new Sms { FromUserId = user.Id, MobileNumber = contact.ContactNumber, Latitude = latitude, Longitude = longitude,
                        Text = user.FirstName + " needs help at https://maps.google.com/?q=" + latitude + "," + longitude });
                return Json.Ok("Sent to " + contacts.Count + " emergency contacts");
            });
        }

        /// <summary>An ObjUserPersonalProfileList row: every text is "" rather than null, since the client calls ToString on each.</summary>
        static object Profile(Store store, User user)
        {
            string[] filled = { user.FirstName, user.LastName, user.DateofBirth, user.EmailID, user.Phone, user.Address };
            int percentage = (filled.Count(f => f != "") + (user.TitleId > 0 ? 1 : 0) + (user.Gender > 0 ? 1 : 0)) * 100 / (filled.Length + 2);
            return new
            {
                UserID = user.Id, user.TitleId, TitleName = store.MasterName("objTitleMasterList", "TitleID", user.TitleId, "TitleName"),
                user.FirstName, user.MiddleName, user.LastName,
                user.Gender, GenderName = store.MasterName("objGenderInfoList", "GenderID", user.Gender, "GenderName"),
                user.Age, user.DateofBirth, user.Address, UserContactDetailsID = 0, Phone = user.Phone,
                StateName = "", DistrictName = "", SubDivisionName = "", Town_villageName = "", PhotoPath = "", UserSharingPIN = "",
                user.EmailID, UserName = user.Phone, Password = "",
                user.UserTypeId, UserType = UserTypeName(store, user), UserTypeName = UserTypeName(store, user),
                user.SubscriptionTypeId,
                SubscriptionTypeName = store.MasterName("objSubscriptionTypeList", "SubscriptionTypeID", user.SubscriptionTypeId, "SubscriptionTypeName"),
                user.Location, user.PlaceID, user.Lattitude, user.Longitude, user.PostalCode,
                ProfilePercentage = percentage.ToString(), CreatedBy = user.Id, UpdatedBy = user.Id, user.RefreshDateTime,
                user.PreferredLanguage,
                PreferredLanguageName = store.MasterName("objLanguageTypeList", "LanguageID", user.PreferredLanguage, "LanguageTypeName"),
                LargeImgBlobFileName = "", TypeOfImage = 0, ThumbnailBytes = (byte[])null,
                user.CountryID, user.ContactTypeId, CountryCode = CountryCode(store, user), RoleName = UserTypeName(store, user),
                user.RegisterNumber, user.Locality,
            };
        }

        static string UserTypeName(Store store, User user)
        {
            return store.MasterName("objUserTypeList", "UserTypeID", user.UserTypeId, "UserTypeName");
        }

        static string CountryCode(Store store, User user)
        {
            return store.MasterName("objCountryCodeList", "CountryID", user.CountryID, "CountryCodes");
        }

        static string Digits(int count)
        {
            return Random.Shared.Next((int)Math.Pow(10, count)).ToString("D" + count);
        }
    }
}
