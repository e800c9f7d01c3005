using Android.App;
using Android.OS;
using MvvmCross.Droid.Views;

namespace CynoRex.Droid.Views
{
    /// <summary>
    /// The list of lab reports; the add-report screen finishes it through mcontext once a report is saved.
    /// </summary>
    [Activity(Label = "MyReportsListView", Theme = "@android:style/Theme.Holo.Light.NoActionBar")]
    public class MyReportsListView : MvxActivity
    {
        public static Activity mcontext;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            mcontext = this;
        }
    }
}
