// Stands in for the app's backend web API: the Master/ endpoints: the master lists (from
// Data/masters.json), the account verification code that registration issued, and the stored files.
using System;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace CynoRexApi.Endpoints
{
    public static class MasterEndpoints
    {
        public static void Map(RouteGroupBuilder api, Store store)
        {
            // Each master endpoint answers with its whole list under the name the client reads.
            var masters = new[]
            {
                ("Master/GetTitleList", "objTitleMasterList"),
                ("Master/GetLanguageTypeMasterList", "objLanguageTypeList"),
                ("Master/GetCountryCodeMaster", "objCountryCodeList"),
                ("Master/GetContactTypeMasterList", "objContactTypeList"),
                ("Master/GetAddressTypeMasterList", "objAddressTypeList"),
                ("Master/GetGenderMasterList", "objGenderInfoList"),
                ("Master/GetUserTypeMasterList", "objUserTypeList"),
                ("Master/GetUOMMaster", "objUOMMasterList"),
                ("Master/GetAllergyMasterList", "objAllergyMasterList"),
                ("Master/GetSeverityMasterList", "objSeverityMasterList"),
                ("Master/GetConsumptionMaster", "objConsumptionMasterList"),
                ("Master/GetHealthCommentMaster", "objHealthCommentMasterList"),
                ("Master/GetDoctorFeedbackMaster", "objDoctorFeedBackMasterList"),
                ("Master/GetHelpContentMaster", "objHelpContentMasterList"),
                ("Master/GetRxTypeMaster", "objRxTypeMasterList"),
                ("Master/GetDosageUomMaster", "objDosageUomMasterList"),
                ("Master/GetPowerUomMaster", "objPowerUomMaster"),
                ("Master/GetMedicineFrequencyMaster", "objMedicineFrequencyMasterList"),
                ("Master/GetDurationMaster", "objDurationMasterList"),
                ("Master/GetRxTimingsMaster", "objRxTimingsMasterList"),
                ("Master/GetMedicineUomMaster", "objMedicineUOMMasterlist"),
                ("Master/GetReasonMaster", "objReasonMasterList"),
                ("Master/GetSpcializationMaster", "objSpecializationMasterList"),
                ("Master/GetKilometersMaster", "objKillometersMasterList"),
                ("Master/GetFeedBackReasonMaster", "objFeedBackReasonMasterList"),
                ("Master/GetTestMaster", "objTestMasterList"),
                ("Master/GetDiagnosticCenterMaster", "objDiagnosticCenterMasterList"),
            };
            foreach (var (path, listName) in masters)
                api.MapPost(path, () => Json.List(listName, store.MasterList(listName)));

            // A wrong code still answers IsSuccessful with status "Not Verified", which the client
            // reports as a wrong code; the right one activates the user.
            api.MapPost("Master/GetUserVerifyCode", (JsonObject body) =>
            {
                var user = store.Users.Find(u => u.Id == body.Int("userid"));
                if (user == null) return Json.List("objVerificationList", Array.Empty<object>(), "User not found");
                if (user.VerificationCode == body.Text("varificationcode"))
                {
                    user.IsActive = true;
                    user.Touch();
                }
                return Json.List("objVerificationList", new[] { new { status = user.Status, userid = user.Id, firstname = user.FirstName, username = user.Phone } });
            });

            // Sends the code issued at registration again.
            api.MapPost("Master/ResendVerificationCode", (JsonObject body) =>
            {
                return store.Users.Find(u => u.Id == body.Int("userid")) == null ? Json.Fail("User not found") : Json.Ok("Verification code sent");
            });

            // Whether a mobile number is a registered user's, with that user's details.
            api.MapPost("Master/VerifyMobileNo", (JsonObject body) =>
            {
                string phone = body.Text("MobileNumber");
                var user = store.Users.Find(u => u.Phone == phone);
                if (user == null) return Json.List("objUserVerifyList", Array.Empty<object>(), "Mobile number is not registered");
                return Json.List("objUserVerifyList", new[] { new
                {
                    UserName = user.Phone, UserID = user.Id, PhotoPath = "", ThumbnailBytes = (byte[])null, UserTypeID = user.UserTypeId,
                    user.FirstName, Middlename = user.MiddleName, user.LastName, MobileNumber = user.Phone, Geo = user.Location,
                    Refreshdatetime = user.RefreshDateTime, CountryCodeID = user.CountryID,
                    CountryCode = store.MasterName("objCountryCodeList", "CountryID", user.CountryID, "CountryCodes"), user.Locality, user.CountryID,
                } });
            });

            // Whether a mobile number is a member's, with the member's role (1 is a patient).
            api.MapPost("Master/VerifyHSMemberMobileNo", (JsonObject body) =>
            {
                string phone = body.Text("MobileNumber");
                var user = store.Users.Find(u => u.Phone == phone);
                if (user == null) return Json.List("objHSMemVerifyDetails", Array.Empty<object>(), "Mobile number is not registered");
                return Json.List("objHSMemVerifyDetails", new[] { new
                {
                    UserName = user.Phone, UserType = store.MasterName("objUserTypeList", "UserTypeID", user.UserTypeId, "UserTypeName"),
                    MobileNumber = user.Phone, RoleID = user.UserTypeId, user.RefreshDateTime,
                } });
            });

            // The part of a profile that selectiveType names; "UECL" is the emergency contact list.
            api.MapPost("Master/GetUserProfile", (JsonObject body) =>
            {
                if (body.Text("selectiveType") != "UECL") return Json.Fail("Unknown profile part");
                return Json.List("objEmergencyContactDetails", store.EmergencyContactRows(body.Int("UserID")));
            });

            // Where a stored file can be downloaded: the stand-in serves its bytes under /blobs/.
            api.MapPost("Master/GetBlobUrl", (JsonObject body, HttpRequest request) =>
            {
                string name = body.Text("FileName");
                if (store.Blobs.Find(b => b.FileName == name) == null) return (object)new { IsSuccessful = false, ReturnURL = "", ErrorMessage = "File not found" };
                return new { IsSuccessful = true, ReturnURL = BlobUrl(request, name), ErrorMessage = "" };
            });

            // Takes a doctor out of the user's doctors: one of the user's own, or a registered one the user added (job 15).
            api.MapPost("Master/DeleteDoctor", (JsonObject body) =>
            {
                int userId = body.Int("userid"), doctorId = body.Int("doctorid");
                var own = store.Doctors.Find(d => !d.IsHS && !d.IsDeleted && d.Id == doctorId && d.OwnerUserId == userId);
                var added = store.MyDoctors.Find(m => !m.IsDeleted && m.DoctorId == doctorId && m.UserId == userId);
                if (own == null && added == null) return Json.Fail("Doctor not found");
                if (own != null) own.IsDeleted = true;
                if (added != null) added.IsDeleted = true;
                return Json.Ok("Deleted Successfully");
            });
        }

        /// <summary>Where the stored file is downloaded, on the host the request came to.</summary>
        public static string BlobUrl(HttpRequest request, string name) => request.Scheme + "://" + request.Host + "/blobs/" + Uri.EscapeDataString(name);

        /// <summary>The blob storage: GET /blobs/{name} answers the stored bytes.</summary>
        public static void MapBlobs(IEndpointRouteBuilder app, Store store)
        {
            app.MapGet("/blobs/{name}", (string name) =>
            {
                var blob = store.Blobs.Find(b => b.FileName == name);
                return blob == null ? Results.NotFound() : Results.Bytes(blob.Bytes, "application/octet-stream");
            });
        }
    }
}

namespace CynoRexApi
{
    public partial class Store
    {
        public Table<Blob> Blobs { get; } = new Table<Blob>();
    }

    /// <summary>A stored file (a photo), kept by its file name.</summary>
    public class Blob : Row
    {
        public string FileName { get; set; } = "";
        public byte[] Bytes { get; set; }
    }
}
