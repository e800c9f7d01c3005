/*
 * Android activity that shows the RN_ThreadPostMaskView layout, with a light Holo theme and no
 * action bar, and stores the latest created instance in a public static field.
 */
using Android;

using Android.Widget;
using Android.App;

using Android.Views;
using Android.OS;
using MvvmCross.Droid.Views;
using MvvmCross.Platform;

namespace CynoRex.Droid.Views.SeekOpinion
{
	[Activity (Label = "RNThreadPostMaskView",Theme="@android:style/Theme.Holo.Light.NoActionBar")]
	public class RNThreadPostMaskView:MvxActivity
	{
		public static RNThreadPostMaskView mcontext;
		Android.Content.Res.Resources res ;
		protected override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
			SetContentView (Resource.Layout.RN_ThreadPostMaskView);

			// Each OnCreate overwrites the static reference, so it always points at the most
			// recently created instance.
			mcontext = this;
			res = mcontext.Resources;
		}
	}

}
