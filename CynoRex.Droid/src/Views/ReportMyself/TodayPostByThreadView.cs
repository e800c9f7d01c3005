/*
 * Builds the thread's post list in OnCreate. The layout and the linear layout manager are set
 * first. The view model's fetch of the initial posts is awaited before the stored posts of
 * ApiConstants.ThreadID are read, so the read follows the fetch.
 */
using Android.App;
using Android.OS;
using Android.Support.V7.Widget;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.ViewModels.ReportMyself;
using MvvmCross.Droid.Views;

namespace CynoRex.Droid.Views.ReportMyself
{
    /// <summary>
    /// The posts of a today thread: once the view model has fetched them, TodayCustomAdapterGetPostByThread lists the
    /// stored posts of ApiConstants.ThreadID.
    /// </summary>
    [Activity(Label = "TodayPostByThreadView", Theme = "@android:style/Theme.Holo.Light.NoActionBar")]
    public class TodayPostByThreadView : MvxActivity
    {
        protected override async void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.TodayPostByThreadView);
            var posts = FindViewById<RecyclerView>(Resource.Id.my_recycler_view);
            posts.SetLayoutManager(new LinearLayoutManager(this));
            await ((TodayPostByThreadViewModel)ViewModel).GetTodayDataAPIToSaveDB("InitialPosts");
            var stored = await TodayPostListDBServices.GetPostListbyThreadIDFromDB(ApiConstants.ThreadID);
            // The adapter is set only after both awaits. ThreadCreatedBy must hold integer text,
            // or int.Parse throws.
            RunOnUiThread(() => posts.SetAdapter(new TodayCustomAdapterGetPostByThread(this, stored, ApiConstants.ThreadTitle, int.Parse(ApiConstants.ThreadCreatedBy))));
        }
    }
}
