using Android.App;
using Android.OS;
using CynoRex.ViewModels.Base;
using MvvmCross.Droid.Views;

namespace CynoRex.Droid.Views
{
    /// <summary>
    /// The app shell that sign-in opens: on its first creation it shows the home dashboard and the menu.
    /// </summary>
    [Activity(Label = "CynoRex", Theme = "@android:style/Theme.Holo.Light.NoActionBar")]
    public class MainView : MvxActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            if (bundle == null)
                ((MainViewModel)ViewModel).ShowMenu();
        }
    }
}
