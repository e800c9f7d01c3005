using Android.App;
using Android.OS;
using MvvmCross.Droid.Views;

namespace CynoRex.Droid.Views.Userprofile
{
    /// <summary>
    /// The user's profile; screens that add a contact finish it through mContext before they open it again.
    /// </summary>
    [Activity(Label = "UserProfileView", Theme = "@android:style/Theme.Holo.Light.NoActionBar")]
    public class UserProfileView : MvxActivity
    {
        public static Activity mContext;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            mContext = this;
        }
    }
}
