/*
 * Activity without a layout that, as soon as it is created, shows a dialog saying the internet
 * connection was lost. The dialog offers to open the device settings or to close; both choices
 * dismiss the dialog and finish this activity.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
namespace CynoRex.Droid.Views
{
    [Activity(Label = "CheckInternetStatus"
      , Theme = "@android:style/Theme.Holo.Light.NoActionBar")]
    public class CheckInternetStatus : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Errors raised while building or showing the dialog are caught, so OnCreate still
            // returns normally.
            try
            {
                OpenDialog();
            }
            catch(Exception exe)
            {
                exe.Message.ToString();
            }

        }
        void OpenDialog()
        {
            Android.App.AlertDialog.Builder builder = new Android.App.AlertDialog.Builder(this);
            builder.SetTitle("Internet connection lost, would you like to switch on?");
            builder.SetPositiveButton("Switch On", delegate { });
            builder.SetNegativeButton("Close", delegate { });
            Android.App.AlertDialog dialog = builder.Create();
            dialog.Show();
            // The button is fetched after Show, since AlertDialog creates its buttons only once it
            // is shown.
            Button positivebutton = dialog.GetButton((int)DialogButtonType.Positive);
            dialog.GetButton((int)DialogButtonType.Negative).Click += (sender, args) =>
            {
                dialog.Dismiss();
                Finish();
            };

            positivebutton.Click += (sender, args) =>
            {
                dialog.Dismiss();
                Finish();
                // ActionSettings opens the system Settings screen. Because this activity is
                // already finishing, the user does not return to it from there.
                var intent = new Android.Content.Intent(Android.Provider.Settings.ActionSettings);
                StartActivity(intent);

            };
        }
    }
}
