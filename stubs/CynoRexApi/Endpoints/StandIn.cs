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

            // Every other SMS the stand-in sent to a number (invitations, reminders, emergency messages), oldest first.
            standin.MapPost("Messages", (JsonObject body) => Json.List("objSmsList", store.SmsSent.Where(s => s.MobileNumber == body.Text("MobileNumber"))));
        }
    }
}
