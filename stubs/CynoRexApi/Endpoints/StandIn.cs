// Stands in for the app's backend web API: calls of the stand-in's own, for tests and tries only;
// the app never calls them.
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Routing;

namespace CynoRexApi.Endpoints
{
    public static class StandInEndpoints
    {
        public static void Map(RouteGroupBuilder standin, Store store)
        {
            // What the stand-in's SMS to a number carries: the verification code and the current PIN.
            standin.MapPost("Sms", (JsonObject body) =>
            {
                string phone = body.Text("MobileNumber");
                var user = store.Users.Find(u => u.Phone == phone);
                if (user == null) return Json.Fail("Mobile number is not registered");
                return (object)new { IsSuccessful = true, UserID = user.Id, MobileNumber = user.Phone, user.VerificationCode, user.Pin };
            });

            // A registered doctor answers a user who added them: ConnectionStatusID 1 approves (the app has no call for it).
            standin.MapPost("DoctorConnection", (JsonObject body) =>
            {
                var added = store.MyDoctors.Find(m => !m.IsDeleted && m.UserId == body.Int("UserId") && m.DoctorId == body.Int("DoctorID"));
                if (added == null) return Json.Fail("The user has not added this doctor");
                added.ConnectionStatusID = body.Int("ConnectionStatusID");
                added.Touch();
                return Json.Ok("Updated Data Successfully", added.Id);
            });
        }
    }
}
