using Android.App;
using Android.OS;
using MvvmCross.Droid.Views;

namespace CynoRex.Droid.Views
{
    /// <summary>
    /// The list of a schedule's medicines; the medicine edit screen finishes it through mcontext when it opens it again.
    /// </summary>
    [Activity(Label = "MedSchedListView", Theme = "@android:style/Theme.Holo.Light.NoActionBar")]
    public class MedSchedListView : MvxActivity
    {
        public static Activity mcontext;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            mcontext = this;
        }
    }
}
