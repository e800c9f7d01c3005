// Stands in for the app's backend web API: the Connections/ endpoints.
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Routing;

namespace CynoRexApi.Endpoints
{
    public static class ConnectionsEndpoints
    {
        public static void Map(RouteGroupBuilder api, Store store)
        {
            // A user invites a doctor from the phone's contacts to join, by SMS (job 14); the invitation is kept.
            api.MapPost("Connections/SMSInvite", (JsonObject body) =>
            {
                int userId = body.Int("UserId");
                string number = body.Text("ContactNumber");
                if (store.Users.Find(u => u.Id == userId) == null) return Json.Fail("User not found");
                if (number == "") return Json.Fail("Please Enter Phone Number");
                var invite = store.DoctorInvites.Add(new DoctorInvite { UserId = userId, ContactNumber = number, FirstName = body.Text("FirstName"), CountryID = body.Int("CountryID") });
                return Json.Ok("Invited Successfully", invite.Id);
            });
        }
    }
}
