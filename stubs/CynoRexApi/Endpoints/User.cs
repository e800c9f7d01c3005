// Stands in for the app's backend web API: the User/ endpoints of registration, sign-in, the
// profile read at sign-in, forgotten PIN, change PIN, change login number and the own profile with
// its contacts, address, place and emergency contacts (jobs 1, 2, 3, 5, 7, 8, 38), and what the user is notified of (job 45).
using System;
using System.Collections.Generic;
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

            // The profile edit: the place picked is the user's location and postal address; a photo comes as base64.
            api.MapPost("User/UpdateUsersDetails", (JsonObject body) =>
            {
                var user = store.Users.Find(u => u.Id == body.Int("UserID"));
                if (user == null) return Json.Fail("User not found");
                user.TitleId = body.Int("TitleId");
                user.FirstName = body.Text("FirstName");
                user.LastName = body.Text("LastName");
                user.Gender = body.Int("Gender");
                user.DateofBirth = body.Text("DateofBirth");
                user.Age = body.Int("Age");
                user.PlaceID = body.Text("PlaceID");
                user.Address = body.Text("Address");
                user.EmailID = body.Text("EmailID");
                user.SubscriptionTypeId = body.Int("SubscriptionTypeid");
                user.ContactTypeId = body.Int("ContactTypeId");
                user.UserTypeId = body.Int("UserTypeid");
                user.RegisterNumber = body.Text("RegisterNumber");
                user.CountryID = body.Int("CountryID");
                if (body.Text("Base64") != "") user.Photo = Convert.FromBase64String(body.Text("Base64"));
                user.Touch();
                return Json.Ok("Updated Data Successfully", user.Id);
            });

            // The user's contact number is the registered mobile number.
            api.MapPost("User/GetContactDetails", (JsonObject body) =>
            {
                return Json.List("objUserContactDetails", store.Users.Where(u => u.Id == body.Int("UserID")).Select(u => new
                {
                    UserID = u.Id, UserContactTypeID = u.ContactTypeId, ContactNumber = u.Phone, UserContactDetailsID = u.Id,
                    UserContactTypeName = store.MasterName("objContactTypeList", "ContactTypeID", u.ContactTypeId, "ContactTypeName"),
                    ContactPreferenceId = 0, ContactPreferenceName = "", CreatedBy = u.Id, UpdatedBy = u.Id, u.RefreshDateTime,
                    RegisteredNo = true, u.CountryID, CountryName = store.MasterName("objCountryCodeList", "CountryID", u.CountryID, "CountryName"),
                    CountryCode = CountryCode(store, u),
                }));
            });

            // The postal address is the one the profile edit posted, at the place picked for it.
            api.MapPost("User/GetPostalAddressDetails", (JsonObject body) =>
            {
                return Json.List("objPostalAddressDetails", store.Users.Where(u => u.Id == body.Int("UserID") && u.Address != "").Select(u => new
                {
                    useraddressid = u.Id, UserID = u.Id, AddressType = 1, AddressTypeName = store.MasterName("objAddressTypeList", "AddressTypeID", 1, "AddressTypeName"),
                    AddressText = u.Address, FullAddress = u.Address, GooglePlaceID = u.PlaceID, CreatedBy = u.Id, UpdatedBy = u.Id, u.RefreshDateTime,
                }));
            });

            // The place the user's profile keeps, where it lies; none until the user has one.
            api.MapPost("User/GetUserGeoDetails", (JsonObject body) =>
            {
                return Json.List("objUserGeoList", store.Users.Where(u => u.Id == body.Int("UserID") && u.PlaceID != "").Select(u =>
                {
                    var at = store.PlaceLocation(u.PlaceID);
                    return new { UserID = u.Id, GooglePlaceID = u.PlaceID, Latitude = at?.Item1.ToString() ?? "", Longitude = at?.Item2.ToString() ?? "", u.Location, u.Locality };
                }));
            });

            api.MapPost("User/GetEmergencyContacts", (JsonObject body) =>
            {
                return Json.List("objEmergencyContactDetails", store.EmergencyContacts.Where(c => c.UserId == body.Int("UserID")).Select(c => new
                {
                    EmergencyContactId = c.Id, UserID = c.UserId, c.ContactName, c.RelationID, c.ContactNumber,
                    RelationTypeName = store.MasterName("objRelationTypeList", "RelationID", c.RelationID, "RelatioName"),
                    RelationName = store.MasterName("objRelationTypeList", "RelationID", c.RelationID, "RelatioName"),
                    c.RefreshDateTime, CountryCode = store.MasterName("objCountryCodeList", "CountryID", c.CountryID, "CountryCodes"), c.CountryID,
                }));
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

            // Health records (jobs 17-21): each save adds a record of the user; an *Info read answers with
            // the latest record once it changed since the posted RefreshDateTime, a *History read with
            // every record changed since then, newest first. Habits are one row per user.
            api.MapPost("User/SaveBPinfo", (JsonObject body) => SaveHealth(store, store.BloodPressures, body, new BloodPressure
            {
                Systolic = body.Number("Systolic"), Diastolic = body.Number("Diastolic"), CategoryId = body.Int("BPcategoryID"),
                Date = body.Text("DateOfObservation"), CommentId = body.Int("CommentID"),
            }));
            api.MapPost("User/GetBPinfo", (JsonObject body) => Json.List("objBPinfoList", Health.Since(store.BloodPressures, body).Take(1).Select(r => Health.Read(store, r))));
            api.MapPost("User/GetBPHistoryInfo", (JsonObject body) => Json.List("ObjBPHistoryInfoList", Health.Since(store.BloodPressures, body).Select(r => Health.Read(store, r))));

            api.MapPost("User/SaveBMIInfo", (JsonObject body) =>
            {
                var bmi = new Bmi
                {
                    Height = body.Text("Height"), Weight = body.Text("Weight"), HeightUomId = body.Int("HeightUomId"), WeightUomId = body.Int("WeightUomId"),
                    Value = body.Number("BMIValue"), Date = body.Text("DateOfMeasurement"), Comments = body.Text("Comments"),
                };
                if (bmi.Value == 0) bmi.Value = Health.BmiOf(store, bmi);
                return SaveHealth(store, store.Bmis, body, bmi);
            });
            api.MapPost("User/GetBMIInfo", (JsonObject body) => Json.List("objBMIINfoList", Health.Since(store.Bmis, body).Take(1).Select(r => Health.Read(store, r))));
            api.MapPost("User/GetBMIHistroyInfo", (JsonObject body) => Json.List("ObjBMIHistoryInfoList", Health.Since(store.Bmis, body).Select(r => Health.Read(store, r))));

            api.MapPost("User/SaveDiabeticInfo", (JsonObject body) => SaveHealth(store, store.BloodSugars, body, new BloodSugar
            {
                Fasting = body.Number("FastingReading"), PP = body.Number("PPReading"), Random = body.Number("RandomReading"),
                DiabeticTypeId = body.Int("DiabeticTypeId"), ProcedureId = body.Int("ProcedureId"), Range = body.Int("Range"),
                Date = body.Text("DateofObservation"), CommentId = body.Int("CommentID"),
            }));
            api.MapPost("User/GetDiabeticInfo", (JsonObject body) => Json.List("objDiabeticInfoList", Health.Since(store.BloodSugars, body).Take(1).Select(r => Health.Read(store, r))));
            api.MapPost("User/GetDiabeticHistoryInfo", (JsonObject body) => Json.List("ObjDiabeticHistoryInfoList", Health.Since(store.BloodSugars, body).Select(r => Health.Read(store, r))));

            api.MapPost("User/SaveCholesterolInfo", (JsonObject body) => SaveHealth(store, store.Cholesterols, body, new Cholesterol
            {
                HDL = body.Number("HDLCholesterol"), LDL = body.Number("LDlCholesterol"), Triglycerides = body.Number("TriglycerIdes"),
                Total = body.Number("TotaCholesterol"), CholesterolId = body.Int("CholesterolId"), Date = body.Text("DateofObservation"), Comments = body.Text("Comments"),
            }));
            api.MapPost("User/GetCholesterolInfo", (JsonObject body) => Json.List("objCholesterolInfoList", Health.Since(store.Cholesterols, body).Take(1).Select(r => Health.Read(store, r))));
            api.MapPost("User/GetCholesterolHistoryInfo", (JsonObject body) => Json.List("ObjCholesterolHistoryInfoList", Health.Since(store.Cholesterols, body).Select(r => Health.Read(store, r))));

            api.MapPost("User/SaveAllergiesInfo", (JsonObject body) => SaveHealth(store, store.Allergies, body, new Allergy
            {
                AllergyId = body.Int("AllergyId"), SeverityId = body.Int("SeverityId"), Date = body.Text("FirstObservedDate"), Comments = body.Text("Remarks"),
            }));
            api.MapPost("User/GetAllergiesInfo", (JsonObject body) => Json.List("objAllergiesInfoList", Health.Since(store.Allergies, body).Select(r => Health.Read(store, r))));

            api.MapPost("User/SaveHabits", (JsonObject body) =>
            {
                var habits = store.Habits.Find(h => h.UserId == body.Int("UserId"));
                if (habits == null) return SaveHealth(store, store.Habits, body, new Habits { Smoker = body.Text("Smoker"), Alcohol = body.Text("Alcohol"), ConsumptionId = body.Int("ConsumptionId") });
                habits.Smoker = body.Text("Smoker");
                habits.Alcohol = body.Text("Alcohol");
                habits.ConsumptionId = body.Int("ConsumptionId");
                habits.Touch();
                return Json.Ok("Updated Data Successfully", habits.Id);
            });
            api.MapPost("User/GetUserHabits", (JsonObject body) => Json.List("objUserHabitsList", Health.Since(store.Habits, body).Select(r => Health.Read(store, r))));

            // A doctor of the user's own, entered by hand (job 14); NewID is the doctor's id.
            api.MapPost("User/SaveUserDoctor", (JsonObject body) =>
            {
                int userId = body.Int("UserID");
                if (store.Users.Find(u => u.Id == userId) == null) return Json.Fail("User not found");
                if (body.Text("UserDoctorName") == "") return Json.Fail("Please Enter DoctorName");
                var doctor = store.Doctors.Add(new Doctor { OwnerUserId = userId, Name = body.Text("UserDoctorName"), Phone = body.Text("UserDoctorPhoneNumber"),
                    HospitalOrClinic = body.Text("HospitalOrClinic"), SpecializationID = body.Int("UserDoctorSpecializationID"), CountryID = body.Int("CountryID") });
                return Json.Ok("Saved Data Successfully", doctor.Id);
            });

            // Only the user who entered the doctor changes it (job 15).
            api.MapPost("user/UpdateUserDoctor", (JsonObject body) =>
            {
                var doctor = store.Doctors.Find(d => !d.IsHS && !d.IsDeleted && d.Id == body.Int("UserDoctorID") && d.OwnerUserId == body.Int("UserID"));
                if (doctor == null) return Json.Fail("Doctor not found");
                doctor.Name = body.Text("UserDoctorName");
                doctor.Phone = body.Text("UserDoctorPhoneNumber");
                doctor.HospitalOrClinic = body.Text("HospitalOrClinic");
                doctor.CountryID = body.Int("CountryID");
                doctor.Touch();
                return Json.Ok("Updated Data Successfully", doctor.Id);
            });

            // What happened to the user after RefreshDateTime (job 45): the pharmacies' quotes for the user's requests and the
            // pharmacies' moves of the user's orders, listed; the connection requests to the user counted with them.
            api.MapPost("User/GetPatientNotifyCountList", (JsonObject body) =>
            {
                int userId = body.Int("UserId");
                string since = body.Text("RefreshDateTime");
                bool After(Row r) => string.CompareOrdinal(r.RefreshDateTime, since) > 0;
                var user = store.Users.Find(u => u.Id == userId);
                var requests = store.MedicineRequests.Where(r => r.UserId == userId);
                var quotes = store.PharmacyQuotes.Where(q => After(q) && q.Status == "Order Responded" && requests.Any(r => r.Id == q.RequestId));
                var orders = store.MedicineOrders.Where(o => After(o) && o.UserId == userId && o.Status != "Order Confirmed");
                string Pharmacy(int id) => store.Pharmacies.Find(p => p.Id == id).PharmacyName;
                return new Dictionary<string, object>
                {
                    ["IsSuccessful"] = user != null, ["ErrorMessage"] = user == null ? "User not found" : "", ["SuccessMessage"] = "",
                    ["CountValue"] = quotes.Count + orders.Count + store.Connections.Where(c => After(c) && c.ConnectedUserId == userId && c.StatusId == Connection.Awaiting).Count,
                    ["ObjNotifyPharmacyOrderList"] = orders.Select(o => new
                    {
                        OrderID = o.Id, ResponseID = o.QuoteId, o.PharmacyId, PharmacyName = Pharmacy(o.PharmacyId), DeliveryPersonID = o.DeliveryPersonName == "" ? 0 : o.Id,
                        o.DeliveryPersonName, o.Status, UserID = userId, UserName = user?.FirstName, MedicineRequestID = o.RequestId, CreatedBy = o.PharmacyId,
                        o.RefreshDateTime, PharmacyRejectReason = "", MedicineName = "", RequestName = "Request " + o.RequestId,
                    }).ToList(),
                    ["objNotifyMediResponseist"] = quotes.Select(q => new
                    {
                        MedicineResponseID = q.Id, MedicineRequestID = q.RequestId, PharmacyID = q.PharmacyId, PharmacyName = Pharmacy(q.PharmacyId),
                        MedicinePrescriptionID = requests.Find(r => r.Id == q.RequestId).PrescriptionId, UserID = userId, q.Status, UserName = user?.FirstName,
                        q.RefreshDateTime, MedicineName = "", Notification = "", RequestName = "Request " + q.RequestId,
                    }).ToList(),
                    ["objNotifyPharmaMediRequestList"] = Array.Empty<object>(),
                    ["RefreshDateTime"] = quotes.Select(q => q.RefreshDateTime).Concat(orders.Select(o => o.RefreshDateTime)).Append(since).Max(StringComparer.Ordinal),
                };
            });
        }

        /// <summary>Adds record to table for the posted user (UserID or UserId), who must be registered.</summary>
        static object SaveHealth<T>(Store store, Table<T> table, JsonObject body, T record) where T : HealthRecord
        {
            record.UserId = body.Int("UserID");
            if (store.Users.Find(u => u.Id == record.UserId) == null) return Json.Fail("User not found");
            return Json.Ok("Saved Data Successfully", table.Add(record).Id);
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
                user.Age, user.DateofBirth, user.Address, UserContactDetailsID = user.Id, Phone = user.Phone,
                StateName = "", DistrictName = "", SubDivisionName = "", Town_villageName = "", PhotoPath = "", UserSharingPIN = "",
                user.EmailID, UserName = user.Phone, Password = "",
                user.UserTypeId, UserType = user.UserTypeId.ToString(), UserTypeName = UserTypeName(store, user),
                user.SubscriptionTypeId,
                SubscriptionTypeName = store.MasterName("objSubscriptionTypeList", "SubscriptionTypeID", user.SubscriptionTypeId, "SubscriptionTypeName"),
                user.Location, user.PlaceID, user.Lattitude, user.Longitude, user.PostalCode,
                ProfilePercentage = percentage.ToString(), CreatedBy = user.Id, UpdatedBy = user.Id, user.RefreshDateTime,
                user.PreferredLanguage,
                PreferredLanguageName = store.MasterName("objLanguageTypeList", "LanguageID", user.PreferredLanguage, "LanguageTypeName"),
                LargeImgBlobFileName = "", TypeOfImage = user.Photo == null ? 0 : 1, ThumbnailBytes = user.Photo,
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
