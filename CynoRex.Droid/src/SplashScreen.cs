using Android.App;
using Android.OS;

namespace CynoRex.Droid
{
    /// <summary>
    /// The launcher: runs the setup, which starts the app on its first screen.
    /// </summary>
    [Activity(Label = "CynoRex", MainLauncher = true, NoHistory = true, Theme = "@android:style/Theme.Holo.Light.NoActionBar")]
    public class SplashScreen : Activity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            new Setup(ApplicationContext).Initialize();
        }
    }
}
