using Android.App;
using Android.OS;
using MvvmCross.Droid.Views;

namespace CynoRex.Droid.Views.SeekOpinion
{
    /// <summary>
    /// The people an opinion thread is forwarded to; screens that add one finish it through RNCustom_Forward_mContext before they open it again.
    /// </summary>
    [Activity(Label = "RNCustom_ForwardListView", Theme = "@android:style/Theme.Holo.Light.NoActionBar")]
    public class RNCustom_ForwardListView : MvxActivity
    {
        public static Activity RNCustom_Forward_mContext;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            RNCustom_Forward_mContext = this;
        }
    }
}
