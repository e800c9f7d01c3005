// Stands in for the app's backend web API: the Today/ endpoints of the discussion threads, the
// self-report ("today") threads and the seek-opinion ("report now") threads with their posts,
// members and statuses (jobs 22-27). A thread is started by its other party through /standin/Thread.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace CynoRexApi
{
    public partial class Store
    {
        public Table<Discussion> Discussions { get; } = new Table<Discussion>();
        public Table<DiscussionMember> DiscussionMembers { get; } = new Table<DiscussionMember>();
        public Table<DiscussionPost> DiscussionPosts { get; } = new Table<DiscussionPost>();
        public Table<PostPhoto> PostPhotos { get; } = new Table<PostPhoto>();

        DateTime lastStamp;

        /// <summary>
        /// A change time later than every one given before, to the millisecond; the post lists send
        /// what changed after the time the client last received.
        /// </summary>
        public string Stamp()
        {
            lock (Discussions)
            {
                var now = DateTime.UtcNow;
                lastStamp = now > lastStamp.AddMilliseconds(1) ? now : lastStamp.AddMilliseconds(1);
                return lastStamp.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
            }
        }
    }

    /// <summary>A discussion: a self-report thread, or with ReportNow a seek-opinion thread.</summary>
    public class Discussion : Row
    {
        public bool ReportNow { get; set; }
        public string Title { get; set; } = "";
        public int CreatedBy { get; set; }
        public string CreatedDate { get; set; } = "";
        public string LastUpdated { get; set; } = "";
        public int AssignToDoctor { get; set; }
        /// <summary>1 active, 2 cancelled (archived), 3 closed, 4 closure asked by the doctor.</summary>
        public int ActiveStatus { get; set; } = 1;
        public bool IsDeleted { get; set; }
    }

    /// <summary>A user a thread is shared with; Masked until the user accepts its starter.</summary>
    public class DiscussionMember : Row
    {
        public int ThreadID { get; set; }
        public int UserID { get; set; }
        public bool Masked { get; set; }
        public bool Left { get; set; }
    }

    public class DiscussionPost : Row
    {
        public int ThreadID { get; set; }
        public int UserID { get; set; }
        public string Text { get; set; } = "";
        public string CreatedDate { get; set; } = "";
        public bool IsDeleted { get; set; }
        public List<int> ReportIds { get; set; } = new List<int>();
        public List<int> PrescriptionIds { get; set; } = new List<int>();
    }

    /// <summary>A photo of a post, or with Kind "Audios" or "Videos" a clip; its bytes are the blob stored under FileName.</summary>
    public class PostPhoto : Row
    {
        public int PostID { get; set; }
        public int ThreadID { get; set; }
        public string FileName { get; set; } = "";
        public string Kind { get; set; } = "Photos";
    }
}

namespace CynoRexApi.Endpoints
{
    public static class TodayEndpoints
    {
        static readonly string[] StatusNames = { "", "Active", "Cancelled", "Closed", "Pending Closure" };

        public static void Map(RouteGroupBuilder api, Store store)
        {
            // The user's self-report threads; those deleted or left go in the delete list.
            api.MapPost("Today/GetTodayThreadList", (JsonObject body) =>
            {
                int userId = body.Int("UserId");
                var (mine, gone) = Threads(store, userId, false);
                return new Dictionary<string, object>
                {
                    ["IsSuccessful"] = true, ["ErrorMessage"] = "",
                    ["objTodayThreadDetailsList"] = mine.Select(d => ThreadItem(store, d, userId)),
                    ["objPostList"] = Array.Empty<object>(), ["objTextPostedList"] = Array.Empty<object>(), ["objAudioPostedList"] = Array.Empty<object>(),
                    ["objVideoPostedList"] = Array.Empty<object>(), ["objPhotoPostedList"] = Array.Empty<object>(), ["ObjThreadUpdateList"] = Array.Empty<object>(),
                    ["ObjThreadDeleteList"] = gone.Select(d => new { ThreadID = d.Id, d.Title, ThreadIsDeleted = true, ThreadIsUpdated = false, d.ActiveStatus, StatusName = StatusNames[d.ActiveStatus] }),
                };
            });

            // The user's seek-opinion threads: ActiveStatus 1 asks for the active ones (1 and 4), any
            // other value for the ended ones (2, 3 and 4); the rest go in the update list, so the
            // client's copy follows their status.
            api.MapPost("Today/GetTodayReportNowMyThreads", (JsonObject body) =>
            {
                int userId = body.Int("UserId");
                var statuses = body.Int("ActiveStatus") == 1 ? new[] { 1, 4 } : new[] { 2, 3, 4 };
                var (mine, gone) = Threads(store, userId, true);
                return new Dictionary<string, object>
                {
                    ["IsSuccessful"] = true, ["SuccessMessage"] = "Success", ["ErrorMessage"] = "",
                    ["objReportNowThreadDetailsList"] = mine.Where(d => statuses.Contains(d.ActiveStatus)).Select(d => ThreadItem(store, d, userId)),
                    ["objThreadUpdateList"] = mine.Where(d => !statuses.Contains(d.ActiveStatus))
                        .Select(d => new { ThreadID = d.Id, d.Title, ThreadIsDeleted = false, ThreadIsUpdated = true, d.ActiveStatus, StatusName = StatusNames[d.ActiveStatus] }),
                    ["objReportNowThreadDelete"] = gone.Select(d => new { ThreadID = d.Id, d.Title, IsDeleted = true }),
                    ["objReportNowPostList"] = Array.Empty<object>(), ["objTextPostedList"] = Array.Empty<object>(), ["objAudioPostedList"] = Array.Empty<object>(),
                    ["objVideoPostedList"] = Array.Empty<object>(), ["objPhotoPostedList"] = Array.Empty<object>(),
                    ["objLastThreadNumberList"] = Array.Empty<object>(), ["objThreadDeleteList"] = Array.Empty<object>(),
                };
            });

            // The posts changed after the time the client last received, oldest first.
            api.MapPost("Today/GetTodayInitialThreadsPostList", (JsonObject body, HttpRequest request) => Posts(store, body, request, false, p => string.CompareOrdinal(p.RefreshDateTime, body.Text("RefreshDateTime")) > 0));
            api.MapPost("Today/GetReportNowInitialThreadsPostList", (JsonObject body, HttpRequest request) => Posts(store, body, request, true, p => string.CompareOrdinal(p.RefreshDateTime, body.Text("RefreshDateTime")) > 0));
            // Earlier posts: those before LastPostID.
            api.MapPost("Today/GetTodayThreadsPostList", (JsonObject body, HttpRequest request) => Posts(store, body, request, false, p => p.Id < body.Int("LastPostID")));
            api.MapPost("Today/GetReportNowThreadsPostList", (JsonObject body, HttpRequest request) => Posts(store, body, request, true, p => p.Id < body.Int("LastPostID")));

            api.MapPost("Today/DeleteThread", (JsonObject body) =>
            {
                var thread = Live(store, body.Int("ThreadID"));
                if (thread == null) return Json.Fail("Discussion not found");
                thread.IsDeleted = true;
                return Json.Ok("Discussion deleted", thread.Id);
            });

            api.MapPost("Today/DeletePost", (JsonObject body) =>
            {
                var post = store.DiscussionPosts.Find(p => p.Id == body.Int("PostID") && !p.IsDeleted);
                if (post == null) return Json.Fail("Post not found");
                post.IsDeleted = true;
                post.RefreshDateTime = store.Stamp();
                return Json.Ok("Post deleted", post.Id);
            });

            // Cancelling is for an active discussion only.
            api.MapPost("Today/ArchieveThread", (JsonObject body) =>
            {
                var thread = Live(store, body.Int("ThreadID"));
                if (thread == null) return Json.Fail("Discussion not found");
                if (thread.ActiveStatus != 1) return Json.Fail("The discussion is " + StatusNames[thread.ActiveStatus].ToLower());
                thread.ActiveStatus = 2;
                return Json.Ok("Discussion cancelled", thread.Id);
            });

            // A doctor (role 2) asks for closure, which waits for the patient's feedback; the patient
            // closes an active discussion or one whose closure the doctor asked for.
            api.MapPost("Today/CloseThread", (JsonObject body) =>
            {
                var thread = Live(store, body.Int("ThreadID"));
                if (thread == null) return Json.Fail("Discussion not found");
                bool doctor = body.Int("RoleID") == 2;
                if (thread.ActiveStatus != 1 && (doctor || thread.ActiveStatus != 4)) return Json.Fail("The discussion is " + StatusNames[thread.ActiveStatus].ToLower());
                thread.ActiveStatus = doctor ? 4 : 3;
                return Json.Ok(doctor ? "Closure requested" : "Discussion closed", thread.Id);
            });

            api.MapPost("Today/GetThreadUserList", (JsonObject body) =>
            {
                var thread = Live(store, body.Int("ThreadID"));
                if (thread == null) return Json.List("objThreadUserList", Array.Empty<object>(), "Discussion not found");
                var firstPost = store.DiscussionPosts.Find(p => p.ThreadID == thread.Id);
                return Json.List("objThreadUserList", store.DiscussionMembers.Where(m => m.ThreadID == thread.Id && !m.Left).Select(m => store.Users.Find(u => u.Id == m.UserID)).Select(u => new
                {
                    ThreadID = thread.Id, PostID = firstPost?.Id ?? 0, UserID = u.Id, UserName = Name(u), Owner = u.Id == thread.CreatedBy ? "Yes" : "No",
                    MobileNumber = u.Phone, UserImageFileName = "", u.CountryID, CountryCode = "", RoleID = u.UserTypeId, ThumbnailBytes = (byte[])null,
                }));
            });

            // A member leaves ("Left") or the starter removes one ("Removed").
            api.MapPost("Today/ExitMemberFromGroupByHimself", (JsonObject body) =>
            {
                var member = store.DiscussionMembers.Find(m => m.ThreadID == body.Int("ThreadID") && m.UserID == body.Int("UserID") && !m.Left);
                if (member == null || Live(store, member.ThreadID) == null) return Json.Fail("Not a member of this discussion");
                member.Left = true;
                return Json.Ok(body.Text("EntityType") == "Removed" ? "Member removed from the discussion" : "You left the discussion", member.ThreadID);
            });
        }

        /// <summary>A thread not deleted, or null.</summary>
        public static Discussion Live(Store store, int threadId)
        {
            return store.Discussions.Find(d => d.Id == threadId && !d.IsDeleted);
        }

        public static string Name(User user)
        {
            string name = (user.FirstName + " " + user.LastName).Trim();
            return name == "" ? user.Phone : name;
        }

        public static string Now()
        {
            return DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss", CultureInfo.InvariantCulture);
        }

        /// <summary>The user's threads of one kind, newest first, and those deleted or left since.</summary>
        static (List<Discussion>, List<Discussion>) Threads(Store store, int userId, bool reportNow)
        {
            var memberships = store.DiscussionMembers.Where(m => m.UserID == userId);
            var threads = store.Discussions.Where(d => d.ReportNow == reportNow && memberships.Any(m => m.ThreadID == d.Id));
            bool Gone(Discussion d) => d.IsDeleted || memberships.Any(m => m.ThreadID == d.Id && m.Left);
            return (threads.Where(d => !Gone(d)).OrderByDescending(d => DateTime.ParseExact(d.LastUpdated, "dd-MM-yyyy HH:mm:ss", CultureInfo.InvariantCulture)).ThenByDescending(d => d.Id).ToList(),
                threads.Where(Gone).ToList());
        }

        /// <summary>One thread as the user sees it, in the shape of both thread lists.</summary>
        static object ThreadItem(Store store, Discussion d, int userId)
        {
            var starter = store.Users.Find(u => u.Id == d.CreatedBy);
            var me = store.Users.Find(u => u.Id == userId);
            var doctor = store.Users.Find(u => u.Id == d.AssignToDoctor);
            var posts = store.DiscussionPosts.Where(p => p.ThreadID == d.Id && !p.IsDeleted);
            var last = posts.LastOrDefault();
            return new
            {
                ThreadID = d.Id, UserId = d.CreatedBy, UserPhotoPath = "", PhotoPath = "", RoleID = me?.UserTypeId ?? 1, d.Title,
                RefershDateTime = store.Stamp(), Username = starter?.Phone ?? "", FirstName = starter?.FirstName ?? "", d.CreatedDate, d.LastUpdated,
                ContentType = "Text", TextMessage = last?.Text ?? "", PostTimeStamp = last?.CreatedDate ?? d.CreatedDate, Linkid = 0,
                Owner = d.CreatedBy == userId ? "Yes" : "No", LinkPostId = 0, ForwardStatus = "False", d.CreatedBy, ThreadPostId = posts.FirstOrDefault()?.Id ?? 0,
                ParentID = 0, PostRestrict = false, ThreadRestrict = false, PostId = last?.Id ?? 0, ContentTypeId = 1, ContentTypeName = "Text",
                ContentImageBytes = (byte[])null, TodayForwardStatus = false, IsDeleted = false, ThreadIsUpdated = false, d.AssignToDoctor,
                DoctorName = doctor == null ? "" : Name(doctor), ImageFileName = "", ThumbnailBytes = (byte[])null, CountryID = starter?.CountryID ?? 0, CountryCode = "",
                Masked = store.DiscussionMembers.Find(m => m.ThreadID == d.Id && m.UserID == userId)?.Masked == true ? "Yes" : "No",
                d.ActiveStatus, ActiveStatusName = StatusNames[d.ActiveStatus],
            };
        }

        /// <summary>
        /// The posts of a thread that match, oldest first, with their texts, photos and clips (a video's at
        /// its URL), and the posts deleted since the time sent. Every item carries the time of this answer as its
        /// RefreshDateTime, which the client sends back next time.
        /// </summary>
        static Dictionary<string, object> Posts(Store store, JsonObject body, HttpRequest request, bool reportNow, Func<DiscussionPost, bool> match)
        {
            string batch = store.Stamp();
            var thread = Live(store, body.Int("ThreadID"));
            int userId = body.Int("UserID");
            var all = thread == null ? new List<DiscussionPost>() : store.DiscussionPosts.Where(p => p.ThreadID == thread.Id);
            var posts = all.Where(p => !p.IsDeleted && match(p)).ToList();
            var files = store.PostPhotos.Where(f => posts.Any(p => p.Id == f.PostID));
            var photos = files.Where(f => f.Kind == "Photos");
            var result = new Dictionary<string, object>
            {
                ["IsSuccessful"] = thread != null, ["SuccessMessage"] = "", ["ErrorMessage"] = thread == null ? "Discussion not found" : "", ["MRcode"] = false,
                [reportNow ? "objReportNowPostList" : "objPostList"] = posts.Select(p => new
                {
                    PostId = p.Id, p.ThreadID, UserId = p.UserID, ParentID = 0, sequenceid = all.IndexOf(p) + 1, PhotoPath = "",
                    Username = Name(store.Users.Find(u => u.Id == p.UserID)), PhoneNumber = store.Users.Find(u => u.Id == p.UserID).Phone, flag = false,
                    p.CreatedDate, RefreshDateTime = batch, PostRestrict = false, ThreadRestrict = false, CreatedBy = p.UserID, Masked = "No",
                    IsDeleted = false, ForwardStatus = false, LastPostID = 0, UserImageFileName = "", UserThumbnailBytes = "",
                }),
                ["objTextPostedList"] = posts.Where(p => p.Text != "").Select(p => new
                {
                    TextPostedId = p.Id, p.ThreadID, PostId = p.Id, p.Text, p.CreatedDate, CreatedBy = p.UserID, RefreshDateTime = batch,
                }),
                ["objPhotoPostedList"] = photos.Select(f => new
                {
                    PhotoPostID = f.Id, f.PostID, f.ThreadID, PhotoFileName = f.FileName, f.FileName, PhotoURL = "", PhotoThumbNailURL = "",
                    posts.First(p => p.Id == f.PostID).CreatedDate, ContentType = "image/jpeg", Base64 = "", ByteStream = "",
                    CreatedBy = posts.First(p => p.Id == f.PostID).UserID, RefreshDateTime = batch, PhotoThumbnailBytes = store.Blobs.Find(b => b.FileName == f.FileName)?.Bytes,
                }),
                ["objAudioPostedList"] = files.Where(f => f.Kind == "Audios").Select(f => new
                {
                    AudioPostID = f.Id, f.PostID, f.ThreadID, AudioFileName = f.FileName, posts.First(p => p.Id == f.PostID).CreatedDate,
                    CreatedBy = posts.First(p => p.Id == f.PostID).UserID, RefreshDateTime = batch,
                }),
                ["objVideoPostedList"] = files.Where(f => f.Kind == "Videos").Select(f => new
                {
                    VideoPostID = f.Id, f.PostID, f.ThreadID, VideoURL = MasterEndpoints.BlobUrl(request, f.FileName), posts.First(p => p.Id == f.PostID).CreatedDate,
                    CreatedBy = posts.First(p => p.Id == f.PostID).UserID, RefreshDateTime = batch,
                }),
                ["objDeletePostThreadList"] = all.Where(p => p.IsDeleted && string.CompareOrdinal(p.RefreshDateTime, body.Text("RefreshDateTime")) > 0)
                    .Select(p => new { p.ThreadID, PostID = p.Id, IsDeleted = true }),
                ["ObjDoctorAssignedList"] = thread == null || thread.AssignToDoctor == 0 ? Array.Empty<object>() : new object[] { new { ThreadID = thread.Id, thread.AssignToDoctor } },
                ["IsMemberDeleted"] = thread != null && store.DiscussionMembers.Find(m => m.ThreadID == thread.Id && m.UserID == userId)?.Left == true,
            };
            foreach (var name in new[] { "ObjMyReportPhotosList", "objTodayThreadDetailsList" })
                result[name] = Array.Empty<object>();
            result["ObjMyReportList"] = posts.SelectMany(p => p.ReportIds.Select(id => MyReportsEndpoints.Forwarded(store, id, p, batch))).Where(r => r != null).ToList();
            result["ObjMyPrescriptionsList"] = posts.SelectMany(p => p.PrescriptionIds.Select(id => PrescriptionEndpoints.Forwarded(store, id, p, batch))).Where(r => r != null).ToList();
            return result;
        }
    }
}
