using System;
using Android.App;
using Android.OS;
using CynoRex.PCLUtils;
using CynoRex.ViewModels.Base;
using CynoRex.ViewModels.Menu;
using Gcm.Client;
using MvvmCross.Droid.Views;

namespace CynoRex.Droid.Views
{
    /// <summary>
    /// The app shell that sign-in opens: on its first creation it shows the home dashboard and the menu. It registers the
    /// device with GCM, whose answer the push service takes to register the signed-in user's tags with the notification hub.
    /// It holds the menu, so it asks for the confirmation of the menu's logout.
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
            MenuViewModel.AlertLoader -= Menu_AlertLoader;
            MenuViewModel.AlertLoader += Menu_AlertLoader;
        }

        protected override void OnDestroy()
        {
            MenuViewModel.AlertLoader -= Menu_AlertLoader;
            base.OnDestroy();
        }

        private void Menu_AlertLoader(object sender, EventArgs e)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(this);
            builder.SetTitle(Resources.GetString(Resource.String.logoutmessage));
            builder.SetNegativeButton(Resources.GetString(Resource.String.cancel), delegate { });
            builder.SetPositiveButton(Resources.GetString(Resource.String.yes), delegate { ((MenuViewModel)sender).GotoLoginPage(); });
            builder.Create().Show();
        }
    }
}
