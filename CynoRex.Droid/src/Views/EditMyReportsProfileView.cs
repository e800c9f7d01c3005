using Android.App;
using Android.OS;
using MvvmCross.Droid.Views;

namespace CynoRex.Droid.Views
{
    /// <summary>
    /// The report edit screen; screens that add the report's doctor finish it through mcontext before they open it again.
    /// </summary>
    [Activity(Label = "EditMyReportsProfileView", Theme = "@android:style/Theme.Holo.Light.NoActionBar")]
    public class EditMyReportsProfileView : MvxActivity
    {
        public static Activity mcontext;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            mcontext = this;
        }
    }
}
