using Android.App;
using Android.OS;
using MvvmCross.Droid.Views;

namespace CynoRex.Droid.Views.MyConnections
{
    /// <summary>
    /// The connections screen; other screens finish the open one through mContext before they start it again.
    /// </summary>
    [Activity(Label = "ConnectionsView", Theme = "@android:style/Theme.Holo.Light.NoActionBar")]
    public class ConnectionsView : MvxActivity
    {
        public static Activity mContext;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            mContext = this;
        }
    }
}
