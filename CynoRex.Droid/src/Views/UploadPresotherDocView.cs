/*
 * Offers a doctor choice with Submit, Cancel and an other-doctors link, reading and clearing
 * shared ApiConstants state. Submit and Cancel store a marker in value and then call
 * OnBackPressed, which acts on that marker. The link closes this screen and opens the
 * add-other-doctor screen.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using CynoRex.Droid.Views.Prescriptions;
using CynoRex.PCLUtils;
using MvvmCross.Droid.Views;
namespace CynoRex.Droid.Views
{
	[Activity(Theme = "@android:style/Theme.Holo.Light.NoActionBar", Label = "UploadPrescription_My_OtherDoctorView", NoHistory = true)]
	public class UploadPresotherDocView : MvxActivity
	{
		/// <summary>
		/// Stays empty until a button is tapped, so the back key matches neither branch and, since
		/// the base is not called, leaves the screen open.
		/// </summary>
		string value = "";
		TextView Cancel;
		TextView Other_doctors;
		Button Submit;
		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			SetContentView(Resource.Layout.UploadPrescription_My_OtherDoctorScreen);

			Submit = FindViewById<Button>(Resource.Id.Submit_btn);
			Cancel = FindViewById<TextView>(Resource.Id.cancel_txt);
			Other_doctors = FindViewById<TextView>(Resource.Id.tv_other_doctors);

			Submit.Click += (a, b) =>
			{
				value = "Submit";
				OnBackPressed();
			};

			Cancel.Click += (a, b) =>
			{
				value = "Cancel";
				OnBackPressed();
			};

			Other_doctors.Click += (a, b) =>
			{
				Finish();
				Intent intent = new Intent(this, typeof(AddOtherDoctorUPrescriptionView));
				StartActivity(intent);

			};

		}

		public override void OnBackPressed()
		{
			if (value == "Cancel")
			{
				ApiConstants.UploadPrescriptionDoctorName = "";
				Finish();
			}

			// If FromEdit is not "No", Submit does nothing; otherwise a doctor ID of 0 or less
			// shows a toast and keeps the screen.
			if (value == "Submit" && ApiConstants.FromEdit == "No")
			{
				if (ApiConstants.UploadPrescriptionDoctorID > 0)
				{
					Intent intent = new Intent(this, typeof(AddUploadPrescriptionView));
					StartActivity(intent);
				}
				else
				{
					Toast.MakeText(this, "Please select atleast one.", ToastLength.Long).Show();
				}

			}
		}
	}
}
