// Stands in for the app's backend web API: the MyDoctors/ endpoints (jobs 13-16) and the doctors the
// other endpoints share. Registered doctors, with their profile details, come from Data/doctors.json;
// a user's own (personal) doctors and the registered doctors a user added are stored as they are posted.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Routing;

namespace CynoRexApi
{
    public partial class Store
    {
        /// <summary>Registered doctors (IsHS) first, in the order of Data/doctors.json, then users' own doctors.</summary>
        public Table<Doctor> Doctors { get; } = new Table<Doctor>();
        public Table<MyDoctor> MyDoctors { get; } = new Table<MyDoctor>();
        public Table<DoctorInvite> DoctorInvites { get; } = new Table<DoctorInvite>();
        public JsonArray Hospitals { get; private set; } = new JsonArray();

        public void LoadDoctors(string path)
        {
            var data = JsonNode.Parse(File.ReadAllText(path)).AsObject();
            Hospitals = data["objHospitalNamesList"].AsArray();
            foreach (var profile in data["doctors"].AsArray())
                Doctors.Add(new Doctor { IsHS = true, Profile = profile.AsObject(), Name = (string)profile["DoctorFirstName"] + " " + (string)profile["DoctorLastName"],
                    Phone = (string)profile["MobileNumber"], CountryID = (int)profile["CountryID"] });
        }

        public string HospitalName(int id)
        {
            return (string)Hospitals.FirstOrDefault(h => (int)h["HospitalID"] == id)?["HospitalName"] ?? "";
        }

        /// <summary>The detail rows of a registered doctor's list, each with its doctor, time and master names.</summary>
        public JsonArray DoctorDetails(Doctor doctor, string listName)
        {
            var rows = doctor.Profile[listName].DeepClone().AsArray();
            foreach (var row in rows.Select(r => r.AsObject()))
            {
                row["DoctorID"] = doctor.Id;
                row["RefreshDateTime"] = doctor.RefreshDateTime;
                if (row.ContainsKey("SpecializationID"))
                    row["SpecilizationName"] = MasterName("objSpecializationMasterList", "SpecilizationID", (int)row["SpecializationID"], "SpecilizationName");
                if (row.ContainsKey("HospitalID"))
                    row["HospitalName"] = HospitalName((int)row["HospitalID"]);
            }
            return rows;
        }
    }

    /// <summary>A doctor: registered (IsHS, with its Profile from Data/doctors.json) or a user's own, entered by hand.</summary>
    public class Doctor : Row
    {
        public bool IsHS { get; set; }
        public JsonObject Profile { get; set; }
        public int OwnerUserId { get; set; }
        public string Name { get; set; } = "";
        public string Phone { get; set; } = "";
        public string HospitalOrClinic { get; set; } = "";
        public int SpecializationID { get; set; }
        public int CountryID { get; set; }
        public bool IsDeleted { get; set; }
    }

    /// <summary>A registered doctor in a user's doctors: 2 awaits the doctor's approval, 1 is connected.</summary>
    public class MyDoctor : Row
    {
        public int UserId { get; set; }
        public int DoctorId { get; set; }
        public int ConnectionStatusID { get; set; }
        public int CommunicationTypeID { get; set; }
        public int CommunicationOfferingTypeID { get; set; }
        public bool IsDeleted { get; set; }

        public string ConnectionStatusName => ConnectionStatusID == 1 ? "Connected" : ConnectionStatusID == 2 ? "Awaiting Approval" : "Rejected";
    }

    /// <summary>An SMS invitation to join, sent by a user to a doctor among the phone's contacts.</summary>
    public class DoctorInvite : Row
    {
        public int UserId { get; set; }
        public string ContactNumber { get; set; } = "";
        public string FirstName { get; set; } = "";
        public int CountryID { get; set; }
    }
}

namespace CynoRexApi.Endpoints
{
    public static class MyDoctorsEndpoints
    {
        static readonly string[] DetailLists = { "objDoctorAddressList", "objDoctorSpecializationList", "objDoctorExperienceList", "objDoctorHospitalAssociationList",
            "objDoctorQualificationList", "objDoctorRegistrationList", "objDoctorContactsList", "objDoctorPraticeAndTimingsList" };

        public static void Map(RouteGroupBuilder api, Store store)
        {
            store.LoadDoctors(Path.Combine(AppContext.BaseDirectory, "Data", "doctors.json"));

            // Registered doctors of the specialization, and of the hospital and name when given, who practise
            // within Kilometers of the place searched from (a place where a doctor practises, or a user's place).
            api.MapPost("MyDoctors/GetSearchDoctorsList", (JsonObject body) =>
            {
                int specialization = body.Int("IN_SpecializationID"), hospital = body.Int("IN_AssociateHospID");
                string name = body.Text("IN_FirstName");
                bool anyDistance = !double.TryParse(body.Text("Kilometers"), out double kilometers);
                var from = Place(store, body.Text("PlaceID"));
                var found = store.Doctors.Where(d => d.IsHS
                    && (specialization == 0 || store.DoctorDetails(d, "objDoctorSpecializationList").Any(s => (int)s["SpecializationID"] == specialization))
                    && (hospital == 0 || store.DoctorDetails(d, "objDoctorHospitalAssociationList").Any(h => (int)h["HospitalID"] == hospital))
                    && d.Name.Contains(name, StringComparison.OrdinalIgnoreCase)
                    && (anyDistance || from != null && store.DoctorDetails(d, "objDoctorPraticeAndTimingsList").Any(p => Kilometres(from.Value, ((double)p["Latitude"], (double)p["Longitude"])) <= kilometers)));
                return Json.List("objSearchDoctorsList", found.Select(d =>
                {
                    var specializations = store.DoctorDetails(d, "objDoctorSpecializationList");
                    var shown = specializations.FirstOrDefault(s => (int)s["SpecializationID"] == specialization) ?? specializations.First();
                    var p = d.Profile;
                    return new
                    {
                        DoctorID = d.Id, TitleName = (string)p["TitleName"], DoctorFirstName = (string)p["DoctorFirstName"], DoctorLastName = (string)p["DoctorLastName"],
                        SpecilizationName = (string)shown["SpecilizationName"], Specializationtext = "", Rating = (string)p["Rating"], MobileNumber = d.Phone,
                        ThumbnailBytes = (string)null, Privacy = (string)p["Privacy"], CommunicationTypeID = (int)p["CommunicationTypeID"],
                        CommunicationOfferingTypeID = (int)p["CommunicationOfferingTypeID"], CommunicationOfferingTypeName = (string)p["CommunicationOfferingTypeName"],
                    };
                }).ToList());
            });

            // Adds a registered doctor to the user's doctors; the doctor is to approve it (/standin/DoctorConnection).
            api.MapPost("MyDoctors/SaveMyDoctorsList", (JsonObject body) =>
            {
                int userId = body.Int("UserId"), doctorId = body.Int("DoctorID");
                if (store.Users.Find(u => u.Id == userId) == null) return Json.Fail("User not found");
                if (store.Doctors.Find(d => d.Id == doctorId && d.IsHS) == null) return Json.Fail("Doctor not found");
                if (store.MyDoctors.Find(m => m.UserId == userId && m.DoctorId == doctorId && !m.IsDeleted) != null) return Json.Fail("Doctor already added");
                var added = store.MyDoctors.Add(new MyDoctor { UserId = userId, DoctorId = doctorId, ConnectionStatusID = 2,
                    CommunicationTypeID = body.Int("CommunicationTypeID"), CommunicationOfferingTypeID = body.Int("CommunicationOfferingTypeID") });
                return Json.Ok("Saved Data Successfully", added.Id);
            });

            // The user's own doctors and the registered doctors the user added; the ones deleted go in objDeleteDoctorList.
            api.MapPost("MyDoctors/GetMyUsersDoctorsList", (JsonObject body) =>
            {
                int userId = body.Int("UserId");
                var own = store.Doctors.Where(d => !d.IsHS && d.OwnerUserId == userId);
                var links = store.MyDoctors.Where(m => m.UserId == userId);
                var profiles = own.Where(d => !d.IsDeleted).Select(d => Profile(store, d, null))
                    .Concat(links.Where(m => !m.IsDeleted).Select(m => Profile(store, store.Doctors.Find(d => d.Id == m.DoctorId), m)));
                var deleted = own.Where(d => d.IsDeleted).Select(d => new { DoctorID = d.Id, UserID = userId, IsDeleted = true, ConnectionStatusID = 0, ConnectionStausName = "" })
                    .Concat(links.Where(m => m.IsDeleted && !links.Any(n => n.DoctorId == m.DoctorId && !n.IsDeleted))
                        .Select(m => new { DoctorID = m.DoctorId, UserID = userId, IsDeleted = true, m.ConnectionStatusID, ConnectionStausName = m.ConnectionStatusName }));
                return new Dictionary<string, object>
                {
                    ["IsSuccessful"] = true, ["SuccessMessage"] = "Success", ["ErrorMessage"] = "",
                    ["objDoctorProfileList"] = profiles.ToList(), ["objSearchDoctorsList"] = Array.Empty<object>(),
                    ["objDoctorVerifyList"] = Array.Empty<object>(), ["objDeleteDoctorList"] = deleted.ToList(),
                };
            });

            // For each of the phone's contacts' numbers (MobileNumbers), whether it is a registered user's, and the user's type.
            api.MapPost("MyDoctors/VerifyDoctorFromContacts", (JsonObject body) => Json.List("objDoctorVerifyList", body["MobileNumbers"].AsArray().Select(n =>
            {
                var user = store.Users.Find(u => u.Phone == (string)n);
                return new { MobileNumber = (string)n, IsHsuser = user == null ? "No" : "Yes",
                    UserType = user == null ? "" : store.MasterName("objUserTypeList", "UserTypeID", user.UserTypeId, "UserTypeName") };
            }).ToList()));

            // A registered doctor's profile with its details: specializations, qualifications, practice places, ...
            api.MapPost("MyDoctors/GetMyDoctorsProfile", (JsonObject body) =>
            {
                var doctor = store.Doctors.Find(d => d.Id == body.Int("DoctorID") && d.IsHS);
                if (doctor == null) return Json.List("objDoctorProfileList", Array.Empty<object>(), "Doctor not found");
                var answer = new Dictionary<string, object>
                {
                    ["IsSuccessful"] = true, ["SuccessMessage"] = "Success", ["ErrorMessage"] = "",
                    ["objDoctorProfileList"] = new[] { Profile(store, doctor, null) }, ["objDoctorAppointmentsList"] = Array.Empty<object>(),
                };
                foreach (var list in DetailLists)
                    answer[list] = store.DoctorDetails(doctor, list);
                return answer;
            });
        }

        /// <summary>
        /// An ObjDoctorProfileList row: a registered doctor's profile (with the user's link to it, if any), or a
        /// user's own doctor; texts are "" rather than null, since the client calls ToString on them.
        /// </summary>
        static JsonObject Profile(Store store, Doctor doctor, MyDoctor link)
        {
            var row = new JsonObject();
            if (doctor.IsHS)
                foreach (var field in doctor.Profile.Where(f => f.Value is JsonValue))
                    row[field.Key] = field.Value.DeepClone();
            var primary = doctor.IsHS ? store.DoctorDetails(doctor, "objDoctorSpecializationList").First(s => (bool)s["PrimarySpecialization"]) : null;
            int specialization = primary == null ? doctor.SpecializationID : (int)primary["SpecializationID"];
            var hospital = doctor.IsHS ? store.DoctorDetails(doctor, "objDoctorHospitalAssociationList").FirstOrDefault() : null;
            foreach (var (key, value) in new (string, JsonNode)[]
            {
                ("DoctorID", doctor.Id), ("DoctorFullName", doctor.Name), ("MobileNumber", doctor.Phone), ("CountryID", doctor.CountryID),
                ("CountryCode", store.MasterName("objCountryCodeList", "CountryID", doctor.CountryID, "CountryCodes")),
                ("SpecializationID", specialization), ("SpecilizationName", store.MasterName("objSpecializationMasterList", "SpecilizationID", specialization, "SpecilizationName")),
                ("HospitalOrClinic", hospital == null ? doctor.HospitalOrClinic : (string)hospital["HospitalName"]), ("IsHS", doctor.IsHS), ("IsDeleted", false),
                ("UserID", link?.UserId ?? doctor.OwnerUserId), ("Createdby", doctor.OwnerUserId), ("MyDoctorsID", link?.Id ?? 0),
                ("ConnectionStatusID", link?.ConnectionStatusID ?? 0), ("ConnectionStatusName", link?.ConnectionStatusName ?? ""), ("RefreshDateTime", doctor.RefreshDateTime),
                ("ThumbnailBytes", null), ("Specializationtext", ""), ("PhotoPath", ""), ("DoctorUserName", doctor.Name), ("DoctorLoginPassword", ""),
            })
                row[key] = value;
            foreach (var text in new[] { "TitleName", "DoctorMiddleName", "DoctorLastName", "GenderName", "EmailID", "ConsultancyFee", "DoctorDetails", "Rating", "GooglePlaceID",
                "Locality", "FacebookUrl", "LinkedinUrl", "TwitterUrl", "Privacy", "CommunicationSLAname", "CommunicationOfferingTypeName", "CommunicationTypeName", "GovtRegNo" })
                row[text] ??= "";
            foreach (var number in new[] { "TitleID", "DoctorTotalExperience", "GenderID", "CommunicationSLAID", "CommunicationOfferingTypeID", "CommunicationTypeID" })
                row[number] ??= 0;
            row["DoctorFirstName"] ??= doctor.Name;
            row["CommunicationAvalibility"] ??= false;
            row["CommunicationFee"] ??= false;
            return row;
        }

        /// <summary>Where a place id lies: a place where a registered doctor practises, else a user's place.</summary>
        static (double, double)? Place(Store store, string placeId)
        {
            var practice = store.Doctors.Where(d => d.IsHS).SelectMany(d => d.Profile["objDoctorPraticeAndTimingsList"].AsArray())
                .FirstOrDefault(p => (string)p["GooglePlaceId"] == placeId);
            if (practice != null) return ((double)practice["Latitude"], (double)practice["Longitude"]);
            var user = store.Users.Find(u => u.PlaceID == placeId && double.TryParse(u.Lattitude, out _) && double.TryParse(u.Longitude, out _));
            return user == null ? null : (double.Parse(user.Lattitude), double.Parse(user.Longitude));
        }

        /// <summary>The great-circle distance between two points given in degrees.</summary>
        static double Kilometres((double lat, double lon) a, (double lat, double lon) b)
        {
            double rad = Math.PI / 180, dLat = (b.lat - a.lat) * rad, dLon = (b.lon - a.lon) * rad;
            double h = Math.Pow(Math.Sin(dLat / 2), 2) + Math.Cos(a.lat * rad) * Math.Cos(b.lat * rad) * Math.Pow(Math.Sin(dLon / 2), 2);
            return 2 * 6371 * Math.Asin(Math.Sqrt(h));
        }
    }
}
