using Android.App;
using MvvmCross.Droid.Views;

namespace CynoRex.Droid.Views.ReportMyself
{
    /// <summary>
    /// The posts of a today thread; its callers only open it.
    /// </summary>
    [Activity(Label = "TodayPostByThreadView", Theme = "@android:style/Theme.Holo.Light.NoActionBar")]
    public class TodayPostByThreadView : MvxActivity
    {
    }
}
