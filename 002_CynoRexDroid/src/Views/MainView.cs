using Android.App;
using Android.OS;
using CynoRex.PCLUtils;
using CynoRex.ViewModels.Base;
using Gcm.Client;
using MvvmCross.Droid.Views;

namespace CynoRex.Droid.Views
{
    /// <summary>
    /// The app shell that sign-in opens: on its first creation it shows the home dashboard and the menu. It registers the
    /// device with GCM, whose answer the push service takes to register the signed-in user's tags with the notification hub.
    /// </summary>
    [Activity(Label = "CynoRex", Theme = "@android:style/Theme.Holo.Light.NoActionBar")]
    public class MainView : MvxActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            if (bundle == null)
                ((MainViewModel)ViewModel).ShowMenu();
            GcmClient.Register(this, ApiConstants.SenderID);
        }
    }
}
