using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using CynoRex.Droid;
using CynoRex.Droid.src.DroidUtils;
using CynoRex.Droid.Views;
using CynoRex.Droid.Views.ReportMyself;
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
        /// <summary>
        /// One static client serves every call; Job48 also uses it to fetch the clip the video
        /// player points at.
        /// </summary>
        private static readonly HttpClient Client = new HttpClient();

        /// <summary>Posts to the API stand-in: a call of its own ("standin/...") or one of the API ("api/...").</summary>
        internal static JObject Call(string path, object body)
        {
            var response = Client.PostAsync(TestApp.Api.Urls.First() + "/" + path, new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json")).Result;
            return JObject.Parse(response.Content.ReadAsStringAsync().Result);
        }

        internal static int Thread(object body) => (int)Call("standin/Thread", body)["NewID"];

        internal static User Member(string phone, string name, int type = 1) =>
            TestApp.Server.Users.Add(new User { Phone = phone, FirstName = name, UserTypeId = type, IsActive = true, CountryID = 1 });

        /// <summary>Signs in on a fresh install and waits for the help texts that the home screen stores.</summary>
        internal static MvxAndroidViewPresenter SignIn(string phone)
        {
            var presenter = TestApp.SignIn(phone);
            // Waits until the home screen has stored its help texts. Later screens read them, for
            // instance the empty today list's TodayHelpText in Job23.
            TestApp.Await(() => ApiConstants._gbconnection.Table<HelpContentMaster>().Any(), "help texts");
            return presenter;
        }

        private static int UserId(string phone) => TestApp.Server.Users.Find(u => u.Phone == phone).Id;

        /// <summary>The health-today dashboard, from the menu, once it lists the thread.</summary>
        private static (MyHealthTodayDashboardViewModel, rnthread) Dashboard(int threadId)
        {
            // Goes from the menu to My Health and then to Health Today, each step waiting for the
            // next view model to be shown.
            TestApp.Shown<MenuViewModel>().ShowMyHealth.Execute(null);
            TestApp.Shown<HealthProfileViewModel>().ShowHealthToday.Execute(null);
            var dashboard = TestApp.Shown<MyHealthTodayDashboardViewModel>();
            // The dashboard fills from the API in the background. SingleOrDefault yields null
            // until the thread is listed, so Await keeps polling. It throws if the thread is
            // listed twice.
            return (dashboard, TestApp.Await(() => dashboard.GetMyRNthreadsfromDB.SingleOrDefault(t => t.threadid == threadId), "the thread on the dashboard"));
        }

        /// <summary>The today thread's posts screen, from the menu, once it lists the posts it fetched.</summary>
        internal static async Task<TodayPostByThreadViewModel> TodayPosts()
        {
            TestApp.Shown<MenuViewModel>().ShowReportMySelf.Execute(null);
            var today = TestApp.Shown<ReportMyself_todayViewModel>();
            // Awaited so that the today list holds the stored threads before Single picks one.
            // Single needs exactly one today thread, and each test that calls this starts only
            // one.
            await today.GetTodayDataFromDB();
            today.TodayThreadListClickCommand.Execute(today.GetMyTodaythreadsfromDB.Single());
            var posts = TestApp.Shown<TodayPostByThreadViewModel>();
            // Waiting for the list's adapter makes sure the posts screen has fetched and set its
            // rows before the caller reads them.
            Rows<TodayPostByThreadView>(out _);
            return posts;
        }

        /// <summary>The list of the newest TView screen, once it has set its rows.</summary>
        internal static RecyclerView Rows<TView>(out Activity screen) where TView : Activity
        {
            // Takes the newest activity of that type on the back stack. Await retries while none
            // is there yet.
            screen = TestApp.Await(() => Activity.BackStack.OfType<TView>().LastOrDefault(), typeof(TView).Name);
            var rows = screen.FindViewById<RecyclerView>(Resource.Id.my_recycler_view);
            // The adapter stays null until the view has loaded its posts. Only then can row
            // holders be looked up.
            TestApp.Await(() => rows.GetAdapter(), "the rows of " + typeof(TView).Name);
            return rows;
        }

        /// <summary>
        /// Null when no toast has been shown yet.
        /// </summary>
        private static string LastToast() => Toast.Shown.LastOrDefault();

        /// <summary>
        /// Clicks the positive button of the newest dialog, which must be an AlertDialog, to
        /// confirm a delete, close or cancel.
        /// </summary>
        private static void Confirm() => ((AlertDialog)Dialog.Showing.Last()).GetButton((int)DialogButtonType.Positive).PerformClick();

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
        public async Task Job23_AFriendsThreadListsItsPostsOnItsScreenAPhotoOpensItsPreviewAndDeletingItEmptiesTheList()
        {
            // The friend is registered first so that the thread below can name them as its owner.
            Member("9120000102", "Asha");
            SignIn("9120000101");
            // The friend starts a Today thread with the signed-in user as its only member.
            int threadId = Thread(new { Kind = "Today", Owner = "9120000102", Members = new[] { "9120000101" }, Title = "Fever", Text = "Temperature 101F" });
            // A post with one photo. Its bytes travel as base64 in the JSON body.
            Call("standin/Post", new { ThreadID = threadId, Phone = "9120000102", Text = "A rash too", Photos = new[] { new { FileName = "rash-912.jpg", Bytes = Convert.ToBase64String(new byte[] { 1, 2 }) } } });
            Call("standin/Post", new { ThreadID = threadId, Phone = "9120000102", Text = "Took paracetamol" });

            TestApp.Shown<MenuViewModel>().ShowReportMySelf.Execute(null);
            var today = TestApp.Shown<ReportMyself_todayViewModel>();
            // True here because there are stored threads. After the thread is deleted, the same
            // call returns false.
            Assert.True(await today.GetTodayDataFromDB());
            var thread = today.GetMyTodaythreadsfromDB.Single();
            // The list shows the thread's title with the text of its latest post, not the thread's
            // opening text.
            Assert.Equal(("Fever", "Took paracetamol"), (thread.title, thread.textmessage));

            today.TodayThreadListClickCommand.Execute(thread);
            var posts = TestApp.Shown<TodayPostByThreadViewModel>();
            var rows = Rows<TodayPostByThreadView>(out _);
            // The rows are the thread's own text followed by its posts, in the order they were
            // made.
            Assert.Equal(new[] { "Temperature 101F", "A rash too", "Took paracetamol" }, Enumerable.Range(0, rows.GetAdapter().ItemCount).Select(i => Row(rows, i).tv_postmessage.Text));
            ((TodayPostPhotoImageAdapterRecyclerView.MyView)Row(rows, 1).gallery_photolist.FindViewHolderForAdapterPosition(0)).Imgv_.PerformClick();
            // Row 1 holds the single-photo post. Tapping its photo opens the plain preview screen.
            Assert.IsType<PhotoPreview>(Activity.BackStack.Last());

            // A post its writer deletes meanwhile is gone when the thread opens again, though no post came since.
            Call("api/Today/DeletePost", new { PostID = TestApp.Server.DiscussionPosts.Find(p => p.Text == "A rash too").Id });
            // Going through the menu again makes the app fetch again. No new post exists, yet the
            // deleted one must go.
            posts = await TodayPosts();
            rows = Rows<TodayPostByThreadView>(out _);
            Assert.Equal(new[] { "Temperature 101F", "Took paracetamol" }, Enumerable.Range(0, rows.GetAdapter().ItemCount).Select(i => Row(rows, i).tv_postmessage.Text));

            // Deleting from the posts screen returns to a new today screen instance, which NotSame
            // checks below.
            Assert.True(await posts.DeleteThreadAPICalling());
            Assert.Equal("Thread Deleted Successfully...", LastToast());
            var reopened = TestApp.Shown<ReportMyself_todayViewModel>();
            Assert.NotSame(today, reopened);
            Assert.False(await reopened.GetTodayDataFromDB());
            Assert.Empty(reopened.GetMyTodaythreadsfromDB);
            // The empty list shows the help text stored at sign-in.
            Assert.Equal("Tell your doctors how you feel today: start a new thread.", reopened.TodayHelpText);
            // The thread's local posts are removed along with it.
            Assert.Empty(ApiConstants._gbconnection.Table<post>().Where(p => p.threadid == threadId));
        }

        [Fact]
        public async Task ThePostListBringsTheNewPostsAndDropsThoseDeletedMeanwhile()
        {
            Member("9120000802", "Gita");
            SignIn("9120000801");
            int threadId = Thread(new { Kind = "Today", Owner = "9120000802", Members = new[] { "9120000801" }, Title = "Sleep", Text = "Slept 4 hours" });
            var posts = await TodayPosts();
            // The thread's opening text is stored as its one post, so Single finds exactly that
            // row.
            int first = ApiConstants._gbconnection.Table<post>().Single(p => p.threadid == threadId).postid;

            // Delete the known post and add a new one before the next sync, so both changes must
            // arrive in a single pass.
            Call("api/Today/DeletePost", new { PostID = first });
            Call("standin/Post", new { ThreadID = threadId, Phone = "9120000802", Text = "Slept 7 hours" });
            Assert.True(await posts.GetTodayDataAPIToSaveDB("InitialPosts"));
            // Only the new post's text row remains for the thread.
            Assert.Equal(new[] { "Slept 7 hours" }, ApiConstants._gbconnection.Table<textpost>().Where(t => t.threadid == threadId).Select(t => t.text));
            Assert.Empty(ApiConstants._gbconnection.Table<post>().Where(p => p.postid == first));
        }

        /// <summary>
        /// Casts the holder at a position. RecyclerView returns null for a position with no bound
        /// holder, and the cast then yields null.
        /// </summary>
        internal static TodayCustomAdapterGetPostByThread.ViewHolder Row(RecyclerView rows, int position) =>
            (TodayCustomAdapterGetPostByThread.ViewHolder)rows.FindViewHolderForAdapterPosition(position);

        [Fact]
        public async Task Job48_APostsPhotoOpensLargeTheOneTappedOfSeveralInTheSliderAndItsClipsPlay()
        {
            Member("9120000902", "Hari");
            SignIn("9120000901");
            int threadId = Thread(new { Kind = "Today", Owner = "9120000902", Members = new[] { "9120000901" }, Title = "Swelling", Text = "Swollen since Monday" });
            // Each file gets distinct bytes so that the tests can tell which file was downloaded
            // or shown.
            byte[] ankle = { 1, 2, 3 }, left = { 4, 5 }, right = { 0xFF, 0xD8, 0xFF, 6 }, gait = { 7, 8 }, breath = { 9 };
            Call("standin/Post", new { ThreadID = threadId, Phone = "9120000902", Text = "Ankle", Photos = new[] { new { FileName = "ankle-912.jpg", Bytes = Convert.ToBase64String(ankle) } } });
            // The second post carries two photos, one audio clip and one video clip. Its id is
            // kept to find its stored photos.
            int knees = (int)Call("standin/Post", new { ThreadID = threadId, Phone = "9120000902", Text = "Both knees", Photos = new[] {
                new { FileName = "left-912.jpg", Bytes = Convert.ToBase64String(left) }, new { FileName = "right-912.jpg", Bytes = Convert.ToBase64String(right) } },
                Audios = new[] { new { FileName = "breath-912.aac", Bytes = Convert.ToBase64String(breath) } }, Videos = new[] { new { FileName = "gait-912.mp4", Bytes = Convert.ToBase64String(gait) } } })["NewID"];
            await TodayPosts();

            var rows = Rows<TodayPostByThreadView>(out _);
            Assert.Equal(new[] { "Swollen since Monday", "Ankle", "Both knees" }, Enumerable.Range(0, 3).Select(i => Row(rows, i).tv_postmessage.Text));
            // Row 0 is the thread's own text. It has no media, so its gallery is hidden.
            Assert.Equal(ViewStates.Gone, Row(rows, 0).ll_Gallery_Main.Visibility);
            ((TodayPostPhotoImageAdapterRecyclerView.MyView)Row(rows, 1).gallery_photolist.FindViewHolderForAdapterPosition(0)).Imgv_.PerformClick();
            Assert.IsType<PhotoPreview>(Activity.BackStack.Last());
            // The large photo's path stays empty until it is downloaded. The probe maps "" to null
            // so Await keeps waiting.
            var large = TestApp.Await(() => ApiConstants._gbconnection.Table<photopost>().Single(p => p.photofilename == "ankle-912.jpg").photolargelocalfilepath is var path && path != "" ? path : null, "the large photo");
            // The large file holds exactly the bytes that were posted.
            Assert.Equal(ankle, System.IO.File.ReadAllBytes(large));

            ((TodayPostPhotoImageAdapterRecyclerView.MyView)Row(rows, 2).gallery_photolist.FindViewHolderForAdapterPosition(1)).Imgv_.PerformClick();
            // Tapping a photo in a post with several photos opens the slider instead of the single
            // preview.
            var slider = Assert.IsType<BlobTMYPostImageSliderPreview>(Activity.BackStack.Last());
            // The slider starts on the tapped photo, the second one, not on the first.
            Assert.Equal(right, AndroidUtils.decodeBitmapToByteArray(TestApp.Await(() => slider.FindViewById<ImageView>(Resource.Id.Photopreview_Img).ImageBitmap, "the photo tapped")));
            // Ordering by photopostid gives the photos in the order they were posted.
            var photos = ApiConstants._gbconnection.Table<photopost>().Where(p => p.postid == knees).OrderBy(p => p.photopostid).ToList();
            // Each stored thumbnail file holds the posted bytes of its photo.
            Assert.Equal(new[] { left, right }, photos.Select(p => System.IO.File.ReadAllBytes(p.photothumbnaillocalfilepath)));

            // The audio and video galleries both open VideoPreview, one clip each.
            foreach (var (clips, clip) in new[] { (Row(rows, 2).gallery_audiolist, breath), (Row(rows, 2).gallery_videolist, gait) })
            {
                clips.FindViewHolderForAdapterPosition(0).ItemView.FindViewById<ImageView>(Resource.Id.ImgMsgChatbox).PerformClick();
                var player = Assert.IsType<VideoPreview>(Activity.BackStack.Last()).FindViewById<VideoView>(Resource.Id.VideoPreview_Player);
                Assert.Equal(clip, await Client.GetByteArrayAsync(player.Playing));
            }
        }

        [Fact]
        public async Task AThreadDeletedByItsStarterMeanwhileIsNotDeletedAgainAndGoesAtTheNextRead()
        {
            Member("9120001302", "Ravi");
            SignIn("9120001301");
            int threadId = Thread(new { Kind = "Today", Owner = "9120001302", Members = new[] { "9120001301" }, Title = "Cold", Text = "Sneezing" });
            var posts = await TodayPosts();
            // The starter deletes the thread on the API before the member tries to.
            Assert.True((bool)Call("api/Today/DeleteThread", new { ThreadID = threadId })["IsSuccessful"]);

            // The app's own delete now fails: it shows the failure toast and keeps the local
            // thread row.
            await posts.DeleteThreadAPICalling();
            Assert.Equal("Thread Deleting Failed, Please Try Again...", LastToast());
            Assert.Single(ApiConstants._gbconnection.Table<thread>().Where(t => t.threadid == threadId));
            var today = TestApp.Shown<ReportMyself_todayViewModel>();
            // The next read of the today list drops the thread that is gone from the API.
            await today.GetTodayDataFromDB();
            Assert.Empty(today.GetMyTodaythreadsfromDB);
        }

        [Fact]
        public async Task APostIsDeletedFromItsBinOnceConfirmed()
        {
            Member("9120001002", "Uma");
            SignIn("9120001001");
            int threadId = Thread(new { Kind = "Today", Owner = "9120001002", Members = new[] { "9120001001" }, Title = "Headache", Text = "Since noon" });
            Call("standin/Post", new { ThreadID = threadId, Phone = "9120001002", Text = "Took a tablet" });
            await TodayPosts();
            var rows = Rows<TodayPostByThreadView>(out var screen);
            // The lowest post id is the thread's opening post, which is row 0.
            int first = ApiConstants._gbconnection.Table<post>().Where(p => p.threadid == threadId).Min(p => p.postid);

            Row(rows, 0).Imgv_Delete.PerformClick();
            ((AlertDialog)Dialog.Showing.Last()).GetButton((int)DialogButtonType.Positive).PerformClick();
            // The delete runs in the background after the confirm, so the test waits for its
            // toast.
            TestApp.Await(() => LastToast() == "Selected Post Deleted Successfully...", "the post deleted");
            // The old posts screen finishes, and a new instance of the same screen is on top.
            Assert.True(screen.IsFinishing);
            Assert.IsType<TodayPostByThreadView>(Activity.BackStack.Last());
            // Each remaining local post is mapped to its single text row, blocking on the service
            // call.
            Assert.Equal(new[] { "Took a tablet" }, ApiConstants._gbconnection.Table<post>().Where(p => p.threadid == threadId).ToList()
                .Select(p => TodayPostListDBServices.GetTextPostListbyPostIDFromDB(p.postid).Result.Single().text));
            Assert.True(TestApp.Server.DiscussionPosts.Find(p => p.Id == first).IsDeleted);
        }

        [Fact]
        public async Task Job24_OwnThreadsListOpenDeleteAndCancel()
        {
            Member("9120000202", "Rao", 2);
            SignIn("9120000201");
            // The first thread has a doctor and the second has none. The tests below contrast
            // them.
            int first = Thread(new { Kind = "ReportNow", Owner = "9120000201", Doctor = "9120000202", Title = "Knee pain", Text = "Pain after running" });
            int second = Thread(new { Kind = "ReportNow", Owner = "9120000201", Title = "Rash", Text = "Red spots" });

            var list = await SeekOpinions();
            // The list puts the newest thread first, so the first thread is at index 1.
            Assert.Equal(new[] { second, first }, list.GetMyRNthreadsfromDB.Select(t => t.threadid));
            Assert.True(list.RNListVMProperty);
            // The thread with a doctor offers both the archive and the close actions.
            Assert.Equal((true, true), (list.GetMyRNthreadsfromDB[1].archivevisibility, list.GetMyRNthreadsfromDB[1].closevisibility));
            list.RNThreadListClickCommand.Execute(list.GetMyRNthreadsfromDB[1]);
            var opened = TestApp.Shown<RNPostByThreadViewModel>();
            var rows = Rows<RNPostByThreadView>(out _);
            Assert.Equal(new[] { "Pain after running" }, Enumerable.Range(0, rows.GetAdapter().ItemCount).Select(i => ((RNGetPostListCheckBoxRecyclerViewAdapter.MyView)rows.FindViewHolderForAdapterPosition(i)).tv_postmessage.Text));

            // The doctor's answer, deleted by the doctor after the thread listed it, is gone when the thread opens again.
            int answer = (int)Call("standin/Post", new { ThreadID = first, Phone = "9120000202", Text = "Rest the knee" })["NewID"];
            // After the doctor's answer, the own thread lists two rows: its opening post and the
            // answer.
            Assert.Equal(2, (await OpenOwnThread(first)).FindViewById<RecyclerView>(Resource.Id.my_recycler_view).GetAdapter().ItemCount);
            // The doctor deletes the answer, and opening the thread again must drop it.
            Call("api/Today/DeletePost", new { PostID = answer });
            rows = (await OpenOwnThread(first)).FindViewById<RecyclerView>(Resource.Id.my_recycler_view);
            Assert.Equal(new[] { "Pain after running" }, Enumerable.Range(0, rows.GetAdapter().ItemCount).Select(i => ((RNGetPostListCheckBoxRecyclerViewAdapter.MyView)rows.FindViewHolderForAdapterPosition(i)).tv_postmessage.Text));

            // Deleting needs the thread id passed in.
            Assert.True(await opened.DeleteThreadAPICalling(first));
            Assert.Equal("Discussion Deleted Successfully...", LastToast());
            // After the delete the app shows the opinions list again, and only the rash thread
            // remains.
            list = TestApp.Shown<SeekOpinionsViewModel>();
            await list.GetReportNowDataFromDB();
            var rash = list.GetMyRNthreadsfromDB.Single();
            Assert.Equal(second, rash.threadid);

            // The archive command cancels a thread, as its toast says, once the dialog is
            // confirmed.
            list.ArchiveDiscussionClickCommand.Execute(rash);
            Confirm();
            // Waits for both the toast and the emptied list, since the cancel completes in the
            // background.
            TestApp.Await(() => LastToast() == "Discussion Cancelled Successfully..." && list.GetMyRNthreadsfromDB.Count == 0, "the thread cancelled");
            Assert.Equal(2, TestApp.Server.Discussions.Find(d => d.Id == second).ActiveStatus);
        }

        [Fact]
        public async Task Job24_AThreadWithoutADoctorClosesAfterOneWithADoctorAndIsNotCancelledOnceClosed()
        {
            Member("9120000602", "Rao", 2);
            SignIn("9120000601");
            int knee = Thread(new { Kind = "ReportNow", Owner = "9120000601", Doctor = "9120000602", Title = "Knee pain", Text = "Pain after running" });
            int threadId = Thread(new { Kind = "ReportNow", Owner = "9120000601", Title = "Cough", Text = "Dry cough" });
            var list = await SeekOpinions();
            // Closing the thread with a doctor leads to the feedback screen, which is dismissed
            // before the second close.
            list.CloseDiscussionClickCommand.Execute(list.GetMyRNthreadsfromDB.Single(t => t.threadid == knee));
            Confirm();
            TestApp.Shown<RNFeedbackViewModel>().CloseButton.Execute(null);
            var cough = list.GetMyRNthreadsfromDB.Single(t => t.threadid == threadId);
            list.CloseDiscussionClickCommand.Execute(cough);
            Confirm();
            // After both closes, the list holds only the knee thread, the one with a doctor.
            TestApp.Await(() => LastToast() == "Discussion Closed Successfully..." && list.GetMyRNthreadsfromDB.Select(t => t.threadid).SequenceEqual(new[] { knee }), "the thread closed");
            Assert.Equal(3, TestApp.Server.Discussions.Find(d => d.Id == threadId).ActiveStatus);

            // Cancelling a thread that is already closed is refused with a toast.
            list.ArchiveDiscussionClickCommand.Execute(cough);
            Confirm();
            TestApp.Await(() => LastToast() == "The discussion is closed", "the refusal");
            // The refusal leaves the local status at 3.
            Assert.Equal(3, ApiConstants._gbconnection.Table<rnthread>().Single(t => t.threadid == threadId).ActiveStatus);
        }

        [Fact]
        public async Task Job25_AMemberSeesWhoAThreadIsSharedWithAndLeavesIt()
        {
            Member("9120000302", "Meena", 2);
            Member("9120000303", "Kiran");
            SignIn("9120000301");
            // The starter has user type 2. The signed-in user and a second member share the
            // thread.
            int threadId = Thread(new { Kind = "ReportNow", Owner = "9120000302", Members = new[] { "9120000301", "9120000303" }, Title = "Diet advice", Text = "Share your meals" });
            var (dashboard, thread) = Dashboard(threadId);
            // The thread is opened once, with its rows loaded, before the sharing screen is used.
            dashboard.RNThreadListClickCommand.Execute(thread);
            TestApp.Shown<RNPostByThreadViewModel>();
            Rows<RNPostByThreadView>(out _);

            TestApp.Shown<MenuViewModel>().ShowHomeCommand.Execute(null);
            TestApp.Shown<HomeViewModel>().ShowOpinionSharing.Execute(null);
            var sharing = TestApp.Shown<RNThreadForwardUsersListViewModel>();
            // The probe blocks on the member list and repeats until all three members are there.
            var members = TestApp.Await(() => sharing.RNThreadFUsersListListRaiseProperty().Result is var l && l.Count == 3 ? l : null, "the members");
            // The starter is first and is the only member marked "Yes". The signed-in user's name
            // comes from TestApp's "Test" plus phone.
            Assert.Equal(new[] { ("Meena", "Yes"), ("Test 9120000301", "No"), ("Kiran", "No") }, members.Select(m => (m.username, m.Owner)));

            Assert.True(await sharing.ExitFromThreadDleteFromLocalDB(threadId, UserId("9120000301")));
            Assert.Equal("You left the discussion", LastToast());
            // After leaving, the app shows the opinions list.
            TestApp.Shown<SeekOpinionsViewModel>();
            Assert.Empty(ApiConstants._gbconnection.Table<rnthread>().Where(t => t.threadid == threadId));
            // The API's member list no longer has the leaving user.
            Assert.Equal(new[] { "Meena", "Kiran" }, Call("api/Today/GetThreadUserList", new { ThreadID = threadId })["objThreadUserList"].Select(u => (string)u["UserName"]));
        }

        [Fact]
        public void Job26_AcceptingAMaskedInvitationOpensTheThread()
        {
            Member("9120000402", "Suresh", 2);
            var presenter = SignIn("9120000401");
            // A masked invitation from a doctor-type user.
            int threadId = Thread(new { Kind = "ReportNow", Owner = "9120000402", Members = new[] { "9120000401" }, Masked = true, Title = "Second opinion", Text = "Please review" });
            var (dashboard, thread) = Dashboard(threadId);
            dashboard.RNThreadListClickCommand.Execute(thread);
            // Opening a masked thread shows the mask screen, not the posts.
            var mask = TestApp.Shown<RNThreadPostMaskViewModel>();
            Assert.IsType<RNThreadPostMaskView>(presenter.CurrentScreen.Activity);
            // The mask screen shows the starter's first name.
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
            // Two masked threads from the same starter, so blocking one can be seen to affect the
            // other as well.
            int first = Thread(new { Kind = "ReportNow", Owner = "9120000502", Members = new[] { "9120000501" }, Masked = true, Title = "Offer", Text = "Click here" });
            int second = Thread(new { Kind = "ReportNow", Owner = "9120000502", Members = new[] { "9120000501" }, Masked = true, Title = "Offer again", Text = "Click" });
            var (dashboard, thread) = Dashboard(first);
            // The dashboard must list both threads before the block, or the check of an emptied
            // table would prove nothing.
            TestApp.Await(() => dashboard.GetMyRNthreadsfromDB.Count == 2, "both threads");
            dashboard.RNThreadListClickCommand.Execute(thread);
            TestApp.Shown<RNThreadPostMaskViewModel>().MaskBlockCommand.Execute(null);

            TestApp.Shown<SeekOpinionsViewModel>();
            Assert.Equal("Blocked Successfully...", LastToast());
            // After the block, no opinion thread at all is left in the local table.
            Assert.Empty(ApiConstants._gbconnection.Table<rnthread>());
            Assert.All(TestApp.Server.DiscussionMembers.Where(m => m.UserID == UserId("9120000501")), m => Assert.True(m.Left));
        }

        [Fact]
        public async Task Job27_FeedbackOnTheDoctorWhoAskedToClose()
        {
            Member("9120000702", "Lakshmi", 2);
            SignIn("9120000701");
            // Two threads with the same doctor, both closed through the API with role 2 so that
            // they wait for feedback.
            int first = Thread(new { Kind = "ReportNow", Owner = "9120000701", Doctor = "9120000702", Title = "BP review", Text = "Readings attached" });
            int second = Thread(new { Kind = "ReportNow", Owner = "9120000701", Doctor = "9120000702", Title = "Sugar review", Text = "Fasting 130" });
            foreach (int threadId in new[] { first, second })
                Assert.True((bool)Call("api/Today/CloseThread", new { ThreadID = threadId, RoleID = 2 })["IsSuccessful"]);
            // The sync stores the closed threads locally, and the pending feedback list reads them
            // from there.
            await SeekOpinions();

            TestApp.Shown<MenuViewModel>().ShowHomeCommand.Execute(null);
            TestApp.Shown<HomeViewModel>().ShowOpinionFeedback.Execute(null);
            var pending = TestApp.Shown<PendingsFeedbackViewModel>();
            // Newest first, so index 1 is the BP review thread.
            Assert.Equal(new[] { second, first }, pending.GetMyRNthreadsfromDB.Select(t => t.threadid));
            pending.RNThreadListClickCommand.Execute(pending.GetMyRNthreadsfromDB[1]);
            var feedback = TestApp.Shown<RNFeedbackViewModel>();
            // The doctor's name fills in the background and carries a "Dr. " prefix.
            Assert.Equal("Dr. Lakshmi", TestApp.Await(() => feedback.DoctorName, "the doctor"));
            Assert.Equal("BP review", feedback.TitleName);
            Assert.True(await feedback.GetFeedBackReasons_Async());
            Assert.Equal(3, ApiConstants._gbconnection.Table<doctorfeedback>().Count());

            // A pending thread that no doctor is assigned to, though the same doctor is a member, shows no doctor.
            int third = Thread(new { Kind = "ReportNow", Owner = "9120000701", Members = new[] { "9120000702" }, Title = "Diet review", Text = "Low salt" });
            Assert.True((bool)Call("api/Today/CloseThread", new { ThreadID = third, RoleID = 2 })["IsSuccessful"]);
            await SeekOpinions();
            TestApp.Shown<MenuViewModel>().ShowHomeCommand.Execute(null);
            TestApp.Shown<HomeViewModel>().ShowOpinionFeedback.Execute(null);
            // Waits for a new pending list instance, since the earlier one is still the last shown
            // until the new one appears.
            var again = TestApp.Await(() => TestApp.Shown<PendingsFeedbackViewModel>() is var shown && shown != pending ? shown : null, "the pending list again");
            again.RNThreadListClickCommand.Execute(again.GetMyRNthreadsfromDB.Single(t => t.threadid == third));
            // Likewise waits for a feedback screen other than the earlier one.
            var noDoctor = TestApp.Await(() => TestApp.Shown<RNFeedbackViewModel>() is var shown && shown != feedback ? shown : null, "the feedback screen again");
            // Both members, the starter and the doctor, must be stored before the member-based
            // checks run.
            TestApp.Await(() => ApiConstants._gbconnection.Table<forwardpostuserlist>().Count(u => u.threadid == third) == 2, "the members stored");
            Assert.Empty(await noDoctor.RNThreadFUsersListListRaiseProperty());
            // With no assigned doctor, no doctor name is set even though a doctor is a member.
            Assert.Null(noDoctor.DoctorName);
        }

        /// <summary>An opinion thread the user starts, opened from the opinions list; its screen once it lists the posts it stored.</summary>
        private static async Task<Activity> OpenOwnThread(int threadId)
        {
            // Syncs the opinions list first so that the thread is listed, then opens it.
            var list = await SeekOpinions();
            list.RNThreadListClickCommand.Execute(list.GetMyRNthreadsfromDB.Single(t => t.threadid == threadId));
            TestApp.Shown<RNPostByThreadViewModel>();
            Rows<RNPostByThreadView>(out var screen);
            return screen;
        }

        /// <summary>The thread screen's forward: the post picker, which opens with every post picked.</summary>
        private static RNThreadPostSelectionListView Picker(Activity thread)
        {
            // The thread screen's forward button opens the post picker as the newest activity.
            thread.FindViewById<TextView>(Resource.Id.btn_forward).PerformClick();
            return Assert.IsType<RNThreadPostSelectionListView>(Activity.BackStack.Last());
        }

        [Fact]
        public async Task Job24_ThePostsPickedInAThreadGoToItsForwardList()
        {
            Member("9120001102", "Rao", 2);
            SignIn("9120001101");
            int threadId = Thread(new { Kind = "ReportNow", Owner = "9120001101", Doctor = "9120001102", Title = "Shoulder", Text = "Hurts when lifting" });
            // The doctor's post carries a photo, whose thumbnail is checked at the end.
            Call("standin/Post", new { ThreadID = threadId, Phone = "9120001102", Text = "Ice it", Photos = new[] { new { FileName = "xray-912.jpg", Bytes = Convert.ToBase64String(new byte[] { 7, 8 }) } } });
            var picker = Picker(await OpenOwnThread(threadId));
            var rows = picker.FindViewById<RecyclerView>(Resource.Id.my_recycler_view);
            var posts = Enumerable.Range(0, 2).Select(i => (RNGetPostListCheckBoxRecyclerViewAdapter.MyView)rows.FindViewHolderForAdapterPosition(i)).ToList();
            // Row order is not asserted, so the texts are sorted before the comparison.
            Assert.Equal(new[] { "Hurts when lifting", "Ice it" }, posts.Select(p => p.tv_postmessage.Text).OrderBy(t => t));
            Assert.All(posts, p => Assert.True(p.cb_id.Checked));
            // Clicking each box unchecks all posts, and forwarding is then refused while the
            // picker stays open.
            posts.ForEach(p => p.cb_id.PerformClick());
            picker.FindViewById<TextView>(Resource.Id.btn_forward).PerformClick();
            Assert.Equal("Please select atleast One Message.", LastToast());
            Assert.False(picker.IsFinishing);
            // Only the doctor's post is picked again before forwarding.
            posts.Single(p => p.tv_postmessage.Text == "Ice it").cb_id.PerformClick();
            picker.FindViewById<TextView>(Resource.Id.btn_forward).PerformClick();

            int iceIt = TestApp.Server.DiscussionPosts.Find(p => p.Text == "Ice it" && p.ThreadID == threadId).Id;
            Assert.Equal(new[] { iceIt }, ApiConstants.ReportNowJAForwardPostList.Select(p => (int)p["PostId"]));
            Assert.True(picker.IsFinishing);
            Assert.IsType<RNCustom_ForwardListView>(Activity.BackStack.Last());
            // The forward screen lists the thread's two members, the starter and the doctor.
            Assert.Equal(2, Rows<RNCustom_ForwardListView>(out _).GetAdapter().ItemCount);

            var photos = ApiConstants._gbconnection.Table<rnphotopost>().Where(p => p.postid == iceIt).ToList();
            Assert.Equal(new byte[] { 7, 8 }, System.IO.File.ReadAllBytes(photos.Single().photothumbnaillocalfilepath));
        }

        [Fact]
        public async Task Job25_OnlyTheStarterRemovesAMemberOnTheSharingScreenAndTheMemberNoLongerSeesTheThread()
        {
            Member("9120001202", "Nair", 2);
            Member("9120001203", "Kavya");
            SignIn("9120001201");
            int threadId = Thread(new { Kind = "ReportNow", Owner = "9120001201", Doctor = "9120001202", Members = new[] { "9120001203" }, Title = "Migraine", Text = "Every morning" });
            var thread = await OpenOwnThread(threadId);
            // Forwards with every post still picked, only to reach the members list.
            Picker(thread).FindViewById<TextView>(Resource.Id.btn_forward).PerformClick();
            var rows = Rows<RNCustom_ForwardListView>(out var forward);
            var members = Enumerable.Range(0, rows.GetAdapter().ItemCount).Select(i => (RN_CustomAdapterForwardPostUserList.MyView)rows.FindViewHolderForAdapterPosition(i)).ToList();
            // The first row has its delete icon hidden and shows the admin mark instead. Every
            // other member can be removed.
            Assert.Equal(new[] { ViewStates.Gone, ViewStates.Visible, ViewStates.Visible }, members.Select(m => m.Imgv_Delete.Visibility));
            Assert.Equal(ViewStates.Visible, members[0].Imgv_Admin.Visibility);

            members.Single(m => m.tv_username.Text == "Kavya").Imgv_Delete.PerformClick();
            Confirm();
            // The removal completes in the background, so the test waits for its toast.
            TestApp.Await(() => LastToast() == "Member removed from the discussion", "the member removed");
            // Both the thread screen and the forward list finish, and a new thread screen is
            // opened on top.
            Assert.True(thread.IsFinishing && forward.IsFinishing);
            Assert.IsType<RNPostByThreadView>(Activity.BackStack.Last());
            Assert.Equal(new[] { "Test 9120001201", "Nair" }, Call("api/Today/GetThreadUserList", new { ThreadID = threadId })["objThreadUserList"].Select(u => (string)u["UserName"]));
            // The removed member's own list of active threads, asked with ActiveStatus 1, is
            // empty.
            Assert.Empty(Call("api/Today/GetTodayReportNowMyThreads", new { UserId = UserId("9120001203"), ActiveStatus = 1 })["objReportNowThreadDetailsList"]);
        }
    }
}
