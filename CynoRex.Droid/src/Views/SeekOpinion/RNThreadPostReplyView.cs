using Android.App;
using Android.OS;
using MvvmCross.Droid.Views;

namespace CynoRex.Droid.Views.SeekOpinion
{
    /// <summary>
    /// The reply to an opinion thread; the post selection and photo screens finish it through RN_ThreadReply_mContext.
    /// </summary>
    [Activity(Label = "RNThreadPostReplyView", Theme = "@android:style/Theme.Holo.Light.NoActionBar")]
    public class RNThreadPostReplyView : MvxActivity
    {
        public static Activity RN_ThreadReply_mContext;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            RN_ThreadReply_mContext = this;
        }
    }
}
