using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using MvvmCross.Droid.Views;

namespace CynoRex.Droid.Views
{
    /// <summary>
    /// The doctor search screen; its FromContacts opens the phone's contacts. Screens that end a doctor search finish it through mContext.
    /// </summary>
    [Activity(Label = "MyDoctorsSearchView", Theme = "@android:style/Theme.Holo.Light.NoActionBar")]
    public class MyDoctorsSearchView : MvxActivity
    {
        public static Activity mContext;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            mContext = this;
            SetContentView(Resource.Layout.MyDoctorsSearchView);
            FindViewById<TextView>(Resource.Id.FromContacts).Click += (sender, e) => StartActivity(new Intent(this, typeof(MyDoctorContactView)));
        }
    }
}
