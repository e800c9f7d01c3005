/*
 * An Android popup activity with a light theme and no action bar that only inflates the
 * multi-accept layout; its view model comes through the MvxActivity base.
 */
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using MvvmCross.Droid.Views;
using MvvmCross.Platform;
using MvvmCross.Platform.Core;


namespace CynoRex.Droid.Views
{
    [Activity(Label = "PopupMultiRequestView",
        Theme = "@android:style/Theme.Holo.Light.NoActionBar")]
    public class PopupMultiRequestView : MvxActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.PopupMultiAccept);

        }
}
}
