using Android.App;
using Android.OS;
using MvvmCross.Droid.Views;

namespace CynoRex.Droid.Views.ReportMyself
{
    /// <summary>
    /// A new today thread; the photo screen finishes it through OldActivity before it opens it again.
    /// </summary>
    [Activity(Label = "TodayNewThreadView", Theme = "@android:style/Theme.Holo.Light.NoActionBar")]
    public class TodayNewThreadView : MvxActivity
    {
        public static Activity OldActivity;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            OldActivity = this;
        }
    }
}
