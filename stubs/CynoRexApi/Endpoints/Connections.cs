// Stands in for the app's backend web API: the Connections/ endpoints. A user asks another registered
// user to connect; the other approves, rejects, blocks or reports it; either removes it later. Each
// list is read from the asking user's side: UserId is that user, ConnectedUserId the other one.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Routing;

namespace CynoRexApi.Endpoints
{
    public static class ConnectionsEndpoints
    {
        public static void Map(RouteGroupBuilder api, Store store)
        {
            // A request to the registered user with MobileNumber; with IsEmergency the member is also
            // kept as the sender's emergency contact.
            api.MapPost("Connections/AddExistingConnection", (JsonObject body) =>
            {
                var user = store.Users.Find(u => u.Id == body.Int("UserId"));
                string phone = body.Text("MobileNumber");
                var member = store.Users.Find(u => u.Phone == phone);
                if (user == null || member == null) return Json.Fail("Mobile number is not registered");
                if (member.Id == user.Id) return Json.Fail("You can't add yourself");
                if (store.ConnectionBetween(user.Id, member.Id) != null) return Json.Fail("Member already exists in your connections");
                var connection = store.Connections.Add(new Connection
                {
                    UserId = user.Id, ConnectedUserId = member.Id, IsEmergency = body.Text("IsEmergency").ToLower() == "true",
                    MessageString = body.Text("MessageString"), CreatedDate = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss"),
                });
                if (connection.IsEmergency) store.AddEmergencyContact(user, member, 0);
                return Json.Ok("Connection request sent", connection.Id);
            });

            // Someone from the phone's contacts who is not registered is invited by SMS.
            api.MapPost("Connections/AddConnectionInvitee", (JsonObject body) =>
            {
                var user = store.Users.Find(u => u.Id == body.Int("UserId"));
                string phone = body.Text("Phone");
                if (user == null || phone == "") return Json.Fail("Invite Sending Failed, Please Try Again...");
                if (store.Users.Find(u => u.Phone == phone) != null) return Json.Fail("Already a member, add the member by mobile number");
                var invitee = store.Invitees.Add(new Invitee { UserId = user.Id, FirstName = body.Text("FirstName"), Phone = phone, CountryID = body.Int("CountryID") });
                store.SmsSent.Add(new Sms { FromUserId = user.Id, MobileNumber = phone, Text = user.FirstName + " invites you to CynoRex" });
                return Json.Ok("Invite sent", invitee.Id);
            });

            // The user's connections and requests; those that ended are listed for deletion.
            api.MapPost("Connections/GetConnection", (JsonObject body) =>
            {
                int userId = body.Int("UserId");
                var mine = store.Connections.Where(c => c.UserId == userId || c.ConnectedUserId == userId);
                var shown = mine.Where(c => c.IsLive && (c.StatusId != Connection.Blocked || c.ConnectedUserId == userId));
                var list = (Dictionary<string, object>)Json.List("objConnectionsList", shown.Select(c => AsSeenBy(store, c, userId)).ToList());
                list["objDeletePatientList"] = mine.Except(shown).Select(c => new { ConnectionId = c.Id, IsDeleted = true, ConnectionStatusID = c.StatusId, ConnectionStausName = c.StatusName(userId) }).ToList();
                return list;
            });

            // Requests made to the user that wait for an answer; those answered are listed for deletion.
            api.MapPost("Connections/GetPendingConnections", (JsonObject body) =>
            {
                int userId = body.Int("UserID");
                var toMe = store.Connections.Where(c => c.ConnectedUserId == userId);
                var list = (Dictionary<string, object>)Json.List("objPendingRequestConnectionsList", toMe.Where(c => c.StatusId == Connection.Awaiting).Select(c => AsSeenBy(store, c, userId)).ToList());
                list["ObjPendiConDeletedList"] = toMe.Where(c => c.StatusId != Connection.Awaiting).Select(c => new
                {
                    ConnectionId = c.Id, UserId = userId, ConnectedUserId = c.UserId, ConnectionStatusName = c.StatusName(userId), ConnectionStatusId = c.StatusId,
                }).ToList();
                return list;
            });

            // The users connected both to UserId and to ConnectedUserId.
            api.MapPost("Connections/GetMutualFriends", (JsonObject body) =>
            {
                int userId = body.Int("UserId"), connectedUserId = body.Int("ConnectedUserId");
                var mutual = store.ConnectedUsers(userId).Intersect(store.ConnectedUsers(connectedUserId)).Where(m => m != userId && m != connectedUserId);
                return Json.List("objMutualFriendsList", mutual.Select(m =>
                {
                    var row = AsSeenBy(store, store.ConnectionBetween(connectedUserId, m), connectedUserId);
                    row["UserId"] = userId;
                    row["ConnectedUserId"] = connectedUserId;
                    row["MutualConnectedUserID"] = m;
                    return row;
                }).ToList());
            });

            // A request still waiting is sent again to the member by SMS.
            api.MapPost("Connections/ResendSMSRequest", (JsonObject body) =>
            {
                var connection = store.ConnectionBetween(body.Int("UserId"), body.Int("ConnectedUserID"));
                if (connection == null || connection.StatusId != Connection.Awaiting) return Json.Fail("There is no request waiting for this member");
                var sender = store.Users.Find(u => u.Id == connection.UserId);
                connection.ReminderCount++;
                connection.Touch();
                store.SmsSent.Add(new Sms { FromUserId = sender.Id, MobileNumber = store.Users.Find(u => u.Id == connection.ConnectedUserId).Phone,
                    Text = sender.FirstName + " asks you to connect on CynoRex" });
                return Json.Ok("Request sent again");
            });

            // UserId and ConnectedUserID name the two members; approving needs a waiting request and
            // unblocking a blocked one, and an unblocked connection is connected again.
            api.MapPost("Connections/UpdateConnectionStatus", (JsonObject body) =>
            {
                var connection = store.ConnectionBetween(body.Int("UserId"), body.Int("ConnectedUserID"));
                int status = body.Int("ConnectionStatusId");
                if (connection == null) return Json.Fail("Connection not found");
                if (status == Connection.Connected && connection.StatusId != Connection.Awaiting) return Json.Fail("The request is no longer pending");
                if (status == Connection.Unblocked && connection.StatusId != Connection.Blocked) return Json.Fail("The member is not blocked");
                if (status < Connection.Connected || status > Connection.Rejected) return Json.Fail("Unknown connection status");
                connection.StatusId = status == Connection.Unblocked ? Connection.Connected : status;
                if (status == Connection.Connected) connection.ConnectedDate = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss");
                connection.Touch();
                return Json.Ok("Updated Data Successfully", connection.Id);
            });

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
                var user = store.Users.Find(u => u.Id == userId);
                if (user == null) return Json.Fail("User not found");
                if (number == "") return Json.Fail("Please Enter Phone Number");
                var invite = store.DoctorInvites.Add(new DoctorInvite { UserId = userId, ContactNumber = number, FirstName = body.Text("FirstName"), CountryID = body.Int("CountryID") });
                store.SmsSent.Add(new Sms { FromUserId = user.Id, MobileNumber = number, Text = user.FirstName + " invites you to CynoRex" });
                return Json.Ok("Invited Successfully", invite.Id);
            });
        }

        /// <summary>The connection c as viewer sees it, with the other member's profile.</summary>
        static Dictionary<string, object> AsSeenBy(Store store, Connection c, int viewer)
        {
            int otherId = c.UserId == viewer ? c.ConnectedUserId : c.UserId;
            var row = store.Person(store.Users.Find(u => u.Id == otherId));
            row["ConnectionId"] = c.Id;
            row["UserId"] = viewer;
            row["ConnectedUserId"] = otherId;
            row["Sender"] = c.UserId == viewer ? "Yes" : "No";
            row["ConnectionStatusId"] = c.StatusId;
            row["ConnectionStatusName"] = c.StatusName(viewer);
            row["CreatedDate"] = c.CreatedDate;
            row["LastupDatedDate"] = c.RefreshDateTime;
            row["RefreshDateTime"] = c.RefreshDateTime;
            row["CreatedBy"] = c.UserId;
            row["UpdatedBy"] = c.UserId;
            row["ConnectedDate"] = c.ConnectedDate;
            row["ReminderCount"] = c.ReminderCount;
            row["IsDeleted"] = false;
            row["MutualConnectedUserID"] = 0;
            return row;
        }
    }
}
