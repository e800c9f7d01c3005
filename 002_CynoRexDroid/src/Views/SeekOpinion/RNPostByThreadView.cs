using Android.App;
using Android.OS;
using MvvmCross.Droid.Views;

namespace CynoRex.Droid.Views.SeekOpinion
{
    /// <summary>
    /// The posts of an opinion thread; screens that change the thread finish it through mContext before they open it again.
    /// </summary>
    [Activity(Label = "RNPostByThreadView", Theme = "@android:style/Theme.Holo.Light.NoActionBar")]
    public class RNPostByThreadView : MvxActivity
    {
        public static Activity mContext;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            mContext = this;
        }
    }
}
