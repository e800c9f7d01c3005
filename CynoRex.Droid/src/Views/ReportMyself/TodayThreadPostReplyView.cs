using Android.App;
using Android.OS;
using MvvmCross.Droid.Views;

namespace CynoRex.Droid.Views.ReportMyself
{
    /// <summary>
    /// The reply to a today thread; the photo screen finishes it through TodayThreadReply_mContext before it opens it again.
    /// </summary>
    [Activity(Label = "TodayThreadPostReplyView", Theme = "@android:style/Theme.Holo.Light.NoActionBar")]
    public class TodayThreadPostReplyView : MvxActivity
    {
        public static Activity TodayThreadReply_mContext;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            TodayThreadReply_mContext = this;
        }
    }
}
