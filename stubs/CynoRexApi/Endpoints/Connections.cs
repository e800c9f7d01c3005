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
            // The answer to a masked thread invitation: accepting (1) the starter (UserId) unmasks the
            // threads he shared with the user (ConnectedUserID); blocking (3) and reporting spam (4)
            // come with IsDeletedLink, which takes the user out of them.
            api.MapPost("Connections/UpdateConnectionStatus_Today", (JsonObject body) =>
            {
                int starter = body.Int("UserId"), user = body.Int("ConnectedUserID");
                if (store.DiscussionMembers.Find(m => m.ThreadID == body.Int("ThreadID") && m.UserID == user && !m.Left) == null) return Json.Fail("The invitation is no longer open");
                foreach (var member in store.DiscussionMembers.Where(m => m.UserID == user && store.Discussions.Find(d => d.Id == m.ThreadID)?.CreatedBy == starter))
                {
                    member.Masked = false;
                    member.Left |= body.Text("IsDeletedLink") == "true";
                }
                return Json.Ok("Connection status updated", starter);
            });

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
