/*
 * An Android popup activity for adding a doctor, driven by three static events on its view model.
 * One event reports the loader flag, which shows or hides a "Saving.." progress dialog. The other
 * two each close a pair of other screens through their static instance references. Handlers are
 * removed before being added in OnCreate, and removed again in OnDestroy, because static events
 * would otherwise keep calling into a destroyed instance.
 */
using System;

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
using CynoRex.Droid.Views.MyConnections;
using CynoRex.ViewModels;

namespace CynoRex.Droid.Views
{
	[Activity(Label = "PopupAddUserDoctorView",
		Theme = "@android:style/Theme.Holo.Light.NoActionBar")]
	public class PopupAddUserDoctorView : MvxActivity
	{
		public ProgressDialog progressDialog;
		Resources res;
		int count;

		/// <summary>
		/// Static handle to the live instance, reassigned on each OnCreate.
		/// </summary>
		public static PopupAddUserDoctorView mContext;

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			SetContentView(Resource.Layout.PopupAddNewUser);
			mContext = this;
			res = mContext.Resources;

			if (progressDialog == null)
			{
				progressDialog = new ProgressDialog(this);

			}
	
			// Removing first keeps this instance from being subscribed twice to the same event.
			PopupAddUserDoctorViewModel.FabClickDone -= ViewModel_FabClickDone;
			PopupAddUserDoctorViewModel.FabClickDone += ViewModel_FabClickDone;

			PopupAddUserDoctorViewModel.OnClickDone -= ViewModel_OnClickDone;
			PopupAddUserDoctorViewModel.OnClickDone += ViewModel_OnClickDone;

			PopupAddUserDoctorViewModel.ClickDone -= Model_OnClickDone;
			PopupAddUserDoctorViewModel.ClickDone += Model_OnClickDone;

		}

		private void ViewModel_FabClickDone(object sender, EventArgs e)
		{

			// If either screen was never opened, its static reference is null and the exception is
			// caught, so the second Finish may be skipped.
			try
			{

				MyDoctorsSearchView.mContext.Finish();
				popupSelectDoctListView.mContext.Finish();

			}
			catch (Exception ex)
			{
				var db = ex.Message.ToString();
			}
		}

		private void Model_OnClickDone(object sender, EventArgs e)
		{
			try
			{

				MyDoctorsSearchView.mContext.Finish();
				ConnectionsView.mContext.Finish();

			}
			catch (Exception ex)
			{
				var db = ex.Message.ToString();
			}
		}

		private void ViewModel_OnClickDone(object sender, EventArgs e)
		{
			var visible = ((PopupAddUserDoctorViewModel)ViewModel).Loaderval;
			Dialogbox(visible);
		}

		private void Dialogbox(bool visible)
		{
			// count limits the dialog to one showing per instance: a later true does nothing,
			// while false always dismisses.
			if (visible && count == 0)
			{
				progressDialog.SetMessage("Saving..");
				progressDialog.SetCancelable(false);
				progressDialog.Show();
				count++;
			}
			else if (!visible)
				progressDialog.Dismiss();
		}

		/// <summary>
		/// The view model's cancel logic runs after the base back handling has begun closing this
		/// screen.
		/// </summary>
		public override void OnBackPressed()
		{
			base.OnBackPressed();
			((PopupAddUserDoctorViewModel)ViewModel).CancelClick();
		}

		protected override void OnDestroy()
		{
			PopupAddUserDoctorViewModel.FabClickDone -= ViewModel_FabClickDone;
			PopupAddUserDoctorViewModel.OnClickDone -= ViewModel_OnClickDone;
			PopupAddUserDoctorViewModel.ClickDone -= Model_OnClickDone;
			Finish();
			base.OnDestroy();
		}


	}
}
