using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Widget;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.ViewModels.SeekOpinion;
using MvvmCross.Droid.Views;

namespace CynoRex.Droid.Views.SeekOpinion
{
    /// <summary>
    /// The posts of an opinion thread (ApiConstants.RN_ThreadID), fetched and stored as it opens and listed with the post
    /// rows of the picker; once they are stored, its forward text opens the picker. Screens that change the thread finish it
    /// through mContext before they open it again.
    /// </summary>
    [Activity(Label = "RNPostByThreadView", Theme = "@android:style/Theme.Holo.Light.NoActionBar")]
    public class RNPostByThreadView : MvxActivity
    {
        public static Activity mContext;

        protected override async void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            mContext = this;
            SetContentView(Resource.Layout.RNPostByThreadView);
            var posts = FindViewById<RecyclerView>(Resource.Id.my_recycler_view);
            posts.SetLayoutManager(new LinearLayoutManager(this));
            await PostByThreadIDDBServices.SaveRNPostListToDBAsync(await RNPostByThreadViewModel.GetInitalDataFromWebApi(), "InitialPosts");
            var stored = await RNPostListDBServices.RN_GetPostListbyThreadIDFromDB(ApiConstants.RN_ThreadID);
            string userId = UserInfoDBServices.GetUserLoginDetailsfromDB_static()[0].userid.ToString();
            FindViewById<TextView>(Resource.Id.btn_forward).Click += delegate
            {
                var intent = new Intent(this, typeof(RNThreadPostSelectionListView));
                intent.PutExtra("Title", ApiConstants.RN_ThreadTitle);
                intent.PutExtra("ThreadID", ApiConstants.RN_ThreadID.ToString());
                intent.PutExtra("UserID", userId);
                intent.PutExtra("Owner", ApiConstants.RN_ThreadCreatedBy == userId ? "Yes" : "No");
                StartActivity(intent);
            };
            RunOnUiThread(() => posts.SetAdapter(new RNGetPostListCheckBoxRecyclerViewAdapter(this, stored, ApiConstants.RN_ThreadTitle, int.Parse(ApiConstants.RN_ThreadCreatedBy))));
        }
    }
}
