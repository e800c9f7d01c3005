// Stands in for the app's backend web API: the Master/ endpoints: the master lists (from
// Data/masters.json) and the account verification code that registration issued.
using System;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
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
                ("Master/GetUOMMaster", "objUOMMasterList"),
                ("Master/GetAllergyMasterList", "objAllergyMasterList"),
                ("Master/GetSeverityMasterList", "objSeverityMasterList"),
                ("Master/GetConsumptionMaster", "objConsumptionMasterList"),
                ("Master/GetHealthCommentMaster", "objHealthCommentMasterList"),
                ("Master/GetHelpContentMaster", "objHelpContentMasterList"),
                ("Master/GetSpcializationMaster", "objSpecializationMasterList"),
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
    }
}
