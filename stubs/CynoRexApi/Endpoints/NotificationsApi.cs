// Stands in for the app's backend web API: the NotificationsApi/ endpoints. Each notification the app
// asks for is kept for the user it goes to.
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Routing;

namespace CynoRexApi.Endpoints
{
    public static class NotificationsApiEndpoints
    {
        public static void Map(RouteGroupBuilder api, Store store)
        {
            // About a connection: to NotfRecvUserid, or else to the user tagged "U-<id>" in to_tag.
            api.MapPost("NotificationsApi/SendConnectionsNotification", (JsonObject body) =>
            {
                int to = body.Int("NotfRecvUserid");
                if (to == 0 && body["to_tag"] is JsonArray tags && tags.Count > 0) int.TryParse(tags[0]?.ToString().Replace("U-", ""), out to);
                if (store.Users.Find(u => u.Id == to) == null) return Json.Fail("No user to notify");
                bool logged = body.ContainsKey("LogUserid");
                var notification = store.Notifications.Add(new Notification
                {
                    ToUserId = to, FromUserId = body.Int(logged ? "LogUserid" : "Userid"), MessageType = body.Text("messagetype"),
                    ConnStatusId = body.Int("ConnStatusId"), FromName = body.Text(logged ? "LogUserName" : "UserName"),
                });
                return Json.Ok("Notification sent", notification.Id);
            });
        }
    }
}
