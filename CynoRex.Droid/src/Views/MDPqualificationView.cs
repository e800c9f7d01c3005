/*
 * Shows the MDP qualification screen as an MvvmCross activity and records the newest instance in a
 * static field. Its back-to-list button runs the activity's normal back handling.
 */
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MvvmCross.Droid.Views;
using MvvmCross.Platform;
using Android.Content.Res;
using CynoRex.Droid.src.DroidUtils;
using CynoRex.PCLUtils;

namespace CynoRex.Droid.Views
{
	[Activity(Label = "View for MDPqualificationViewModel", Theme = "@android:style/Theme.Holo.Light.NoActionBar")]

	public class MDPqualificationView : MvxActivity
	{
		/// <summary>
		/// Set in every OnCreate, so it refers to the most recently created instance of this
		/// screen.
		/// </summary>
		public static MDPqualificationView mContext;
		Resources res;
		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			SetContentView(Resource.Layout.MedicineMDPqualification_Screen);
			mContext = this;

			res = mContext.Resources;

			this.FindViewById<Button>(Resource.Id.btnbacktoList).Click += delegate
			{
				OnBackPressed();

			};
		}
	}
}
