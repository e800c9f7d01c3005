// Stands in for the app's backend web API: calls of the stand-in's own, for tests and tries only;
// the app never calls them.
using System;
using System.Linq;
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

            // A thread started by the user with the number Owner (Kind "Today" or "ReportNow"), shared
            // with the numbers in Members (masked for them when Masked is true) and assigned to the
            // doctor with the number Doctor; Text is its first post.
            standin.MapPost("Thread", (JsonObject body) =>
            {
                var owner = store.Users.Find(u => u.Phone == body.Text("Owner"));
                var doctor = store.Users.Find(u => u.Phone == body.Text("Doctor") && u.UserTypeId == 2);
                var members = (body["Members"]?.AsArray().Select(n => (string)n) ?? Enumerable.Empty<string>()).Select(phone => store.Users.Find(u => u.Phone == phone)).ToList();
                if (owner == null || members.Contains(null)) return Json.Fail("Not a registered mobile number");
                if (body.Text("Doctor") != "" && doctor == null) return Json.Fail("Not a registered doctor");
                string now = TodayEndpoints.Now();
                var thread = store.Discussions.Add(new Discussion { ReportNow = body.Text("Kind") == "ReportNow", Title = body.Text("Title"), CreatedBy = owner.Id,
                    CreatedDate = now, LastUpdated = now, AssignToDoctor = doctor?.Id ?? 0 });
                store.DiscussionMembers.Add(new DiscussionMember { ThreadID = thread.Id, UserID = owner.Id });
                foreach (var member in members.Append(doctor).Where(u => u != null && u != owner).Distinct())
                    store.DiscussionMembers.Add(new DiscussionMember { ThreadID = thread.Id, UserID = member.Id, Masked = body.Text("Masked") == "true" });
                store.DiscussionPosts.Add(new DiscussionPost { ThreadID = thread.Id, UserID = owner.Id, Text = body.Text("Text"), CreatedDate = now, RefreshDateTime = store.Stamp() });
                return Json.Ok("Thread started", thread.Id);
            });

            // A post by the member with the number Phone: its Text and its Photos ([{FileName, Bytes}],
            // the bytes in base64, kept as blobs).
            standin.MapPost("Post", (JsonObject body) =>
            {
                var thread = TodayEndpoints.Live(store, body.Int("ThreadID"));
                var user = store.Users.Find(u => u.Phone == body.Text("Phone"));
                if (thread == null || user == null || store.DiscussionMembers.Find(m => m.ThreadID == thread.Id && m.UserID == user.Id && !m.Left) == null)
                    return Json.Fail("Not a member of this discussion");
                thread.LastUpdated = TodayEndpoints.Now();
                var post = store.DiscussionPosts.Add(new DiscussionPost { ThreadID = thread.Id, UserID = user.Id, Text = body.Text("Text"), CreatedDate = thread.LastUpdated, RefreshDateTime = store.Stamp() });
                foreach (var photo in body["Photos"]?.AsArray() ?? new JsonArray())
                {
                    store.Blobs.Add(new Blob { FileName = photo.AsObject().Text("FileName"), Bytes = Convert.FromBase64String(photo.AsObject().Text("Bytes")) });
                    store.PostPhotos.Add(new PostPhoto { PostID = post.Id, ThreadID = thread.Id, FileName = photo.AsObject().Text("FileName") });
                }
                return Json.Ok("Posted", post.Id);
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
