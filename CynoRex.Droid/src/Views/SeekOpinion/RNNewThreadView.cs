using Android.App;
using Android.OS;
using MvvmCross.Droid.Views;

namespace CynoRex.Droid.Views.SeekOpinion
{
    /// <summary>
    /// A new opinion thread; the photo screen finishes it through OldActivity before it opens it again.
    /// </summary>
    [Activity(Label = "RNNewThreadView", Theme = "@android:style/Theme.Holo.Light.NoActionBar")]
    public class RNNewThreadView : MvxActivity
    {
        public static Activity OldActivity;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            OldActivity = this;
        }
    }
}
