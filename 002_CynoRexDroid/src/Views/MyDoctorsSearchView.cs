using Android.App;
using Android.OS;
using MvvmCross.Droid.Views;

namespace CynoRex.Droid.Views
{
    /// <summary>
    /// The doctor search screen; screens that end a doctor search finish it through mContext.
    /// </summary>
    [Activity(Label = "MyDoctorsSearchView", Theme = "@android:style/Theme.Holo.Light.NoActionBar")]
    public class MyDoctorsSearchView : MvxActivity
    {
        public static Activity mContext;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            mContext = this;
        }
    }
}
