using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Android.Widget;
using CynoRex.Droid.Views.SeekOpinion;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.Services.DataBase.Tables;
using CynoRex.ViewModels;
using CynoRex.ViewModels.HomeDashboard;
using CynoRex.ViewModels.Menu;
using CynoRex.ViewModels.MyHealth;
using CynoRex.ViewModels.ReportMyself;
using CynoRex.ViewModels.SeekOpinion;
using CynoRex.Droid.src.DroidUtils;
using CynoRex.Droid.Views;
using CynoRexApi;
using MvvmCross.Droid.Views;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace CynoRex.Tests
{
    /// <summary>Jobs 23-27: self-report and seek-opinion threads that another user starts on the API stand-in.</summary>
    public class ThreadJobsTests
    {
        private static readonly HttpClient Client = new HttpClient();

        /// <summary>Posts to the API stand-in: a call of its own ("standin/...") or one of the API ("api/...").</summary>
        private static JObject Call(string path, object body)
        {
            var response = Client.PostAsync(TestApp.Api.Urls.First() + "/" + path, new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json")).Result;
            return JObject.Parse(response.Content.ReadAsStringAsync().Result);
        }

        private static int Thread(object body) => (int)Call("standin/Thread", body)["NewID"];

        private static User Member(string phone, string name, int type = 1) =>
            TestApp.Server.Users.Add(new User { Phone = phone, FirstName = name, UserTypeId = type, IsActive = true, CountryID = 1 });

        /// <summary>
        /// Signs in on a fresh install and waits for the help texts that the home screen stores. Static
        /// state outlives a test, so the doctor picked last is cleared as a new process would have it.
        /// </summary>
        private static MvxAndroidViewPresenter SignIn(string phone)
        {
            ApiConstants.RNDoctorID = 0;
            var presenter = TestApp.SignIn(phone);
            TestApp.Await(() => ApiConstants._gbconnection.Table<HelpContentMaster>().Any(), "help texts");
            return presenter;
        }

        private static int UserId(string phone) => TestApp.Server.Users.Find(u => u.Phone == phone).Id;

        /// <summary>The health-today dashboard, from the menu, once it lists the thread.</summary>
        private static (MyHealthTodayDashboardViewModel, rnthread) Dashboard(int threadId)
        {
            TestApp.Shown<MenuViewModel>().ShowMyHealth.Execute(null);
            TestApp.Shown<HealthProfileViewModel>().ShowHealthToday.Execute(null);
            var dashboard = TestApp.Shown<MyHealthTodayDashboardViewModel>();
            return (dashboard, TestApp.Await(() => dashboard.GetMyRNthreadsfromDB.SingleOrDefault(t => t.threadid == threadId), "the thread on the dashboard"));
        }

        /// <summary>The today thread's posts screen, from the menu, with the posts fetched as its view does.</summary>
        private static async Task<TodayPostByThreadViewModel> TodayPosts()
        {
            TestApp.Shown<MenuViewModel>().ShowReportMySelf.Execute(null);
            var today = TestApp.Shown<ReportMyself_todayViewModel>();
            await today.GetTodayDataFromDB();
            today.TodayThreadListClickCommand.Execute(today.GetMyTodaythreadsfromDB.Single());
            var posts = TestApp.Shown<TodayPostByThreadViewModel>();
            Assert.True(await posts.GetTodayDataAPIToSaveDB("InitialPosts"));
            return posts;
        }

        private static string LastToast() => Toast.Shown.LastOrDefault();

        /// <summary>The opinion threads list, as the home screen opens it, synchronised with the API as its view does.</summary>
        private static async Task<SeekOpinionsViewModel> SeekOpinions()
        {
            TestApp.Shown<HomeViewModel>().ShowSeekOpinions.Execute(null);
            var list = TestApp.Shown<SeekOpinionsViewModel>();
            await list.GetReportNowDataFromDB();
            await list.GetRNInActDataFromDB();
            return list;
        }

        [Fact]
        public async Task Job23_AFriendsThreadOpensWithItsPostsAndDeletingItEmptiesTheList()
        {
            Member("9120000102", "Asha");
            SignIn("9120000101");
            int threadId = Thread(new { Kind = "Today", Owner = "9120000102", Members = new[] { "9120000101" }, Title = "Fever", Text = "Temperature 101F" });

            TestApp.Shown<MenuViewModel>().ShowReportMySelf.Execute(null);
            var today = TestApp.Shown<ReportMyself_todayViewModel>();
            Assert.True(await today.GetTodayDataFromDB());
            var thread = today.GetMyTodaythreadsfromDB.Single();
            Assert.Equal(("Fever", "Temperature 101F"), (thread.title, thread.textmessage));

            today.TodayThreadListClickCommand.Execute(thread);
            var posts = TestApp.Shown<TodayPostByThreadViewModel>();
            Assert.True(await posts.GetTodayDataAPIToSaveDB("InitialPosts"));
            Assert.Equal("Temperature 101F", ApiConstants._gbconnection.Table<textpost>().Single(t => t.threadid == threadId).text);

            Assert.False(await posts.DeleteThreadAPICalling());
            Assert.Equal("Thread Deleted Successfully...", LastToast());
            var reopened = TestApp.Shown<ReportMyself_todayViewModel>();
            Assert.NotSame(today, reopened);
            Assert.False(await reopened.GetTodayDataFromDB());
            Assert.Empty(reopened.GetMyTodaythreadsfromDB);
            Assert.Equal("Report how you feel today: start a thread and share it with your family and doctors.", reopened.TodayHelpText);
            Assert.Empty(ApiConstants._gbconnection.Table<post>().Where(p => p.threadid == threadId));
        }

        [Fact]
        public async Task ThePostListBringsTheNewPostsAndDropsThoseDeletedMeanwhile()
        {
            Member("9120000802", "Gita");
            SignIn("9120000801");
            int threadId = Thread(new { Kind = "Today", Owner = "9120000802", Members = new[] { "9120000801" }, Title = "Sleep", Text = "Slept 4 hours" });
            var posts = await TodayPosts();
            int first = ApiConstants._gbconnection.Table<post>().Single(p => p.threadid == threadId).postid;

            Call("api/Today/DeletePost", new { PostID = first });
            Call("standin/Post", new { ThreadID = threadId, Phone = "9120000802", Text = "Slept 7 hours" });
            Assert.True(await posts.GetTodayDataAPIToSaveDB("InitialPosts"));
            Assert.Equal(new[] { "Slept 7 hours" }, ApiConstants._gbconnection.Table<textpost>().Where(t => t.threadid == threadId).Select(t => t.text));
            Assert.Empty(ApiConstants._gbconnection.Table<post>().Where(p => p.postid == first));
        }

        [Fact]
        public async Task APostsPhotosShowAsThumbnailsAndTheLargeOneComesFromItsBlobUrl()
        {
            Member("9120000902", "Hari");
            SignIn("9120000901");
            int threadId = Thread(new { Kind = "Today", Owner = "9120000902", Members = new[] { "9120000901" }, Title = "Swelling", Text = "" });
            byte[] ankle = { 1, 2, 3 }, knee = { 4, 5 };
            Call("standin/Post", new { ThreadID = threadId, Phone = "9120000902", Text = "Two photos", Photos = new[] {
                new { FileName = "ankle-912.jpg", Bytes = Convert.ToBase64String(ankle) }, new { FileName = "knee-912.jpg", Bytes = Convert.ToBase64String(knee) } } });
            await TodayPosts();

            var photos = ApiConstants._gbconnection.Table<photopost>().Where(p => p.threadid == threadId).OrderBy(p => p.photopostid).ToList();
            Assert.Equal(new[] { ankle, knee }, photos.Select(p => System.IO.File.ReadAllBytes(p.photothumbnaillocalfilepath)));
            var slider = new TodayPostPhotoImageSliderAdapter(Android.App.Activity.BackStack.Last(), photos);
            int tapped = -1;
            slider.PhotoItemClick += (sender, position) => tapped = position;
            var strip = new Android.Support.V7.Widget.RecyclerView(Android.App.Activity.BackStack.Last());
            strip.SetLayoutManager(new Android.Support.V7.Widget.LinearLayoutManager(Android.App.Activity.BackStack.Last()));
            strip.SetAdapter(slider);
            strip.FindViewHolderForAdapterPosition(1).ItemView.PerformClick();
            Assert.Equal(1, tapped);

            Assert.Equal(knee, await AndroidUtils.GetByteFromUrl(await CommonMethods.BlobURLFetch(new JObject { ["FileName"] = "knee-912.jpg", ["EntityType"] = "Image" })));
            Assert.Equal("Empty", await CommonMethods.BlobURLFetch(new JObject { ["FileName"] = "elbow-912.jpg", ["EntityType"] = "Image" }));
        }

        [Fact]
        public async Task Job24_OwnThreadsListOpenDeleteAndCancel()
        {
            Member("9120000202", "Rao", 2);
            SignIn("9120000201");
            int first = Thread(new { Kind = "ReportNow", Owner = "9120000201", Doctor = "9120000202", Title = "Knee pain", Text = "Pain after running" });
            int second = Thread(new { Kind = "ReportNow", Owner = "9120000201", Title = "Rash", Text = "Red spots" });

            var list = await SeekOpinions();
            Assert.Equal(new[] { second, first }, list.GetMyRNthreadsfromDB.Select(t => t.threadid));
            Assert.Equal((true, true), (list.GetMyRNthreadsfromDB[1].archivevisibility, list.GetMyRNthreadsfromDB[1].closevisibility));
            list.RNThreadListClickCommand.Execute(list.GetMyRNthreadsfromDB[1]);
            var opened = TestApp.Shown<RNPostByThreadViewModel>();
            Assert.True(await PostByThreadIDDBServices.SaveRNPostListToDBAsync(await RNPostByThreadViewModel.GetInitalDataFromWebApi(), "InitialPosts"));
            Assert.Equal("Pain after running", ApiConstants._gbconnection.Table<rntextpost>().Single(t => t.threadid == first).text);

            Assert.True(await opened.DeleteThreadAPICalling(first));
            Assert.Equal("Discussion Deleted Successfully...", LastToast());
            list = TestApp.Shown<SeekOpinionsViewModel>();
            await list.GetReportNowDataFromDB();
            var rash = list.GetMyRNthreadsfromDB.Single();
            Assert.Equal(second, rash.threadid);

            list.ArchiveDiscussionClickCommand.Execute(rash);
            list.ArchiveDiscussionClick();
            TestApp.Await(() => LastToast() == "Discussion Cancelled Successfully..." && list.GetMyRNthreadsfromDB.Count == 0, "the thread cancelled");
            Assert.Equal(2, TestApp.Server.Discussions.Find(d => d.Id == second).ActiveStatus);
        }

        [Fact]
        public async Task AThreadWithoutADoctorClosesAndAClosedOneIsNotCancelled()
        {
            SignIn("9120000601");
            int threadId = Thread(new { Kind = "ReportNow", Owner = "9120000601", Title = "Cough", Text = "Dry cough" });
            var list = await SeekOpinions();
            list.CloseDiscussionClickCommand.Execute(list.GetMyRNthreadsfromDB.Single());
            list.CloseDiscussionClick();
            TestApp.Await(() => LastToast() == "Discussion Closed Successfully..." && list.GetMyRNthreadsfromDB.Count == 0, "the thread closed");
            Assert.Equal(3, TestApp.Server.Discussions.Find(d => d.Id == threadId).ActiveStatus);

            list.ArchiveDiscussionClick();
            TestApp.Await(() => LastToast() == "The discussion is closed", "the refusal");
            Assert.Equal(3, ApiConstants._gbconnection.Table<rnthread>().Single(t => t.threadid == threadId).ActiveStatus);
        }

        [Fact]
        public async Task Job25_AMemberSeesWhoAThreadIsSharedWithAndLeavesIt()
        {
            Member("9120000302", "Meena", 2);
            Member("9120000303", "Kiran");
            SignIn("9120000301");
            int threadId = Thread(new { Kind = "ReportNow", Owner = "9120000302", Members = new[] { "9120000301", "9120000303" }, Title = "Diet advice", Text = "Share your meals" });
            var (dashboard, thread) = Dashboard(threadId);
            dashboard.RNThreadListClickCommand.Execute(thread);
            TestApp.Shown<RNPostByThreadViewModel>();

            TestApp.Shown<MenuViewModel>().ShowHomeCommand.Execute(null);
            TestApp.Shown<HomeViewModel>().ShowOpinionSharing.Execute(null);
            var sharing = TestApp.Shown<RNThreadForwardUsersListViewModel>();
            var members = TestApp.Await(() => sharing.RNThreadFUsersListListRaiseProperty().Result is var l && l.Count == 3 ? l : null, "the members");
            Assert.Equal(new[] { ("Meena", "Yes"), ("Test 9120000301", "No"), ("Kiran", "No") }, members.Select(m => (m.username, m.Owner)));

            Assert.True(await sharing.ExitFromThreadDleteFromLocalDB(threadId, UserId("9120000301")));
            Assert.Equal("You left the discussion", LastToast());
            TestApp.Shown<SeekOpinionsViewModel>();
            Assert.Empty(ApiConstants._gbconnection.Table<rnthread>().Where(t => t.threadid == threadId));
            Assert.Equal(new[] { "Meena", "Kiran" }, Call("api/Today/GetThreadUserList", new { ThreadID = threadId })["objThreadUserList"].Select(u => (string)u["UserName"]));
        }

        [Fact]
        public void Job26_AcceptingAMaskedInvitationOpensTheThread()
        {
            Member("9120000402", "Suresh", 2);
            var presenter = SignIn("9120000401");
            int threadId = Thread(new { Kind = "ReportNow", Owner = "9120000402", Members = new[] { "9120000401" }, Masked = true, Title = "Second opinion", Text = "Please review" });
            var (dashboard, thread) = Dashboard(threadId);
            dashboard.RNThreadListClickCommand.Execute(thread);
            var mask = TestApp.Shown<RNThreadPostMaskViewModel>();
            Assert.IsType<RNThreadPostMaskView>(presenter.CurrentScreen.Activity);
            Assert.Equal("Suresh", mask.FirstName);

            mask.MaskAcceptCommand.Execute(null);
            TestApp.Shown<RNPostByThreadViewModel>();
            Assert.Equal("Accepted Successfully...", LastToast());
            Assert.Equal("No", ApiConstants._gbconnection.Table<rnthread>().Single(t => t.threadid == threadId).masked);
            Assert.False(TestApp.Server.DiscussionMembers.Find(m => m.ThreadID == threadId && m.UserID == UserId("9120000401")).Masked);
        }

        [Fact]
        public void BlockingAMaskedInvitationRemovesEveryThreadOfItsStarter()
        {
            Member("9120000502", "Stranger");
            SignIn("9120000501");
            int first = Thread(new { Kind = "ReportNow", Owner = "9120000502", Members = new[] { "9120000501" }, Masked = true, Title = "Offer", Text = "Click here" });
            int second = Thread(new { Kind = "ReportNow", Owner = "9120000502", Members = new[] { "9120000501" }, Masked = true, Title = "Offer again", Text = "Click" });
            var (dashboard, thread) = Dashboard(first);
            TestApp.Await(() => dashboard.GetMyRNthreadsfromDB.Count == 2, "both threads");
            dashboard.RNThreadListClickCommand.Execute(thread);
            TestApp.Shown<RNThreadPostMaskViewModel>().MaskBlockCommand.Execute(null);

            TestApp.Shown<SeekOpinionsViewModel>();
            Assert.Equal("Blocked Successfully...", LastToast());
            Assert.Empty(ApiConstants._gbconnection.Table<rnthread>());
            Assert.All(TestApp.Server.DiscussionMembers.Where(m => m.UserID == UserId("9120000501")), m => Assert.True(m.Left));
        }

        [Fact]
        public async Task Job27_FeedbackOnTheDoctorWhoAskedToClose()
        {
            Member("9120000702", "Lakshmi", 2);
            SignIn("9120000701");
            int first = Thread(new { Kind = "ReportNow", Owner = "9120000701", Doctor = "9120000702", Title = "BP review", Text = "Readings attached" });
            int second = Thread(new { Kind = "ReportNow", Owner = "9120000701", Doctor = "9120000702", Title = "Sugar review", Text = "Fasting 130" });
            foreach (int threadId in new[] { first, second })
                Assert.True((bool)Call("api/Today/CloseThread", new { ThreadID = threadId, RoleID = 2 })["IsSuccessful"]);
            await SeekOpinions();

            TestApp.Shown<MenuViewModel>().ShowHomeCommand.Execute(null);
            TestApp.Shown<HomeViewModel>().ShowOpinionFeedback.Execute(null);
            var pending = TestApp.Shown<PendingsFeedbackViewModel>();
            Assert.Equal(new[] { second, first }, pending.GetMyRNthreadsfromDB.Select(t => t.threadid));
            pending.RNThreadListClickCommand.Execute(pending.GetMyRNthreadsfromDB[1]);
            var feedback = TestApp.Shown<RNFeedbackViewModel>();
            Assert.Equal("Dr. Lakshmi", TestApp.Await(() => feedback.DoctorName, "the doctor"));
            Assert.Equal("BP review", feedback.TitleName);
            Assert.True(await feedback.GetFeedBackReasons_Async());
            Assert.Equal(3, ApiConstants._gbconnection.Table<doctorfeedback>().Count());
        }
    }
}
