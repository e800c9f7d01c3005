using Android.App;
using Android.OS;
using MvvmCross.Droid.Views;

namespace CynoRex.Droid.Views.ReportMyself
{
    /// <summary>
    /// The people a today thread is forwarded to; screens that add one finish it through TodayCustom_Forward_mContext before they open it again.
    /// </summary>
    [Activity(Label = "TodayCustom_ForwardListView", Theme = "@android:style/Theme.Holo.Light.NoActionBar")]
    public class TodayCustom_ForwardListView : MvxActivity
    {
        public static Activity TodayCustom_Forward_mContext;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            TodayCustom_Forward_mContext = this;
        }
    }
}
