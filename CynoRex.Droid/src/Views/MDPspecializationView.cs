/*
 * Same shape as the qualification screen but inflates the specialization layout: it records itself
 * in a static field on creation and sends the back-to-list button to standard back navigation.
 */
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MvvmCross.Droid.Views;
using Android.Content.Res;
using CynoRex.Droid.src.DroidUtils;

namespace CynoRex.Droid.Views
{
	[Activity(Label = "View for MDPspecializationViewModel", Theme = "@android:style/Theme.Holo.Light.NoActionBar")]

	public class MDPspecializationView : MvxActivity
	{
		public static MDPspecializationView mContext;
		Resources res;
		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			SetContentView(Resource.Layout.MedicineMDPspecialization_Screen);
			mContext = this;

			res = mContext.Resources;

			// The button id matches the qualification layout's, and each activity looks it up in
			// its own inflated content.
			this.FindViewById<Button>(Resource.Id.btnbacktoList).Click += delegate
			{
				OnBackPressed();

			};
		}
	}
}
