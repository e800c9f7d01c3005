using System;
using Android.App;
using Android.OS;
using Android.Widget;
using CynoRex.Droid.Views.Prescriptions;
using CynoRex.PCLUtils;
using MvvmCross.Droid.Views;

namespace CynoRex.Droid.Views
{
	/// <summary>
	/// Lets the user pick how to add a prescription for a schedule, then finishes itself and opens
	/// the matching screen.
	/// </summary>
	[Activity(Label = "AddPrescriptionforScheduleView", Theme = "@android:style/Theme.Holo.Light.NoActionBar")]
	public class AddPrescriptionforScheduleView : MvxActivity
	{
		AddPrescriptionforScheduleView _context;
		Android.Content.Res.Resources res;
		RadioGroup radioGroup;
		ImageView Close;
		Button Submit;
		TextView Cancel;
		LinearLayout FromContacts, NewDoctor;
		protected override void OnCreate(Bundle savedInstanceState)
		{
			_context = this;
			res = _context.Resources;
			base.OnCreate(savedInstanceState);
			SetContentView(Resource.Layout.AddPescriptionOptions);
			radioGroup = FindViewById<RadioGroup>(Resource.Id.radioGroup1);
			Submit = FindViewById<Button>(Resource.Id.Submit);
			Cancel = FindViewById<TextView>(Resource.Id.cancelText);
			Close = FindViewById<ImageView>(Resource.Id.close);
			Submit.Click += delegate
			{
				// Looked up before the check below; with nothing checked the id is -1 and this
				// lookup is not used.
				RadioButton checkedRadioButton = FindViewById<RadioButton>(radioGroup.CheckedRadioButtonId);
				if (radioGroup.CheckedRadioButtonId != -1)
				{
					// The choice is made by matching the checked button's label against string
					// resources, so a label matching neither does nothing.
					if (checkedRadioButton.Text == res.GetString(Resource.String.AddPrescription1))
					{
						// Finishing first drops this chooser from the back stack, so Back from the
						// next screen skips it.
						Finish();
						var activity = new Android.Content.Intent(this, typeof(AddExistingPrescriptionForScheduleView));
						StartActivity(activity);
					}
					else if (checkedRadioButton.Text == res.GetString(Resource.String.AddPrescription2))
					{
						Finish();
						// Sets the static ApiConstants flag before the upload screen starts.
						ApiConstants.addPrescriptionforUploadPres = "Yes";
						var activity = new Android.Content.Intent(this, typeof(AddUploadPrescriptionView));
						StartActivity(activity);
					}
				}
				else
				{
					Toast.MakeText(this, "Please select any one option", ToastLength.Short).Show();
				}
			};
			// Close and Cancel both only finish, opening no screen.
			Close.Click += delegate
			{
				Finish();
			};
			Cancel.Click += delegate
			{
				Finish();
			};
		}
	}
}
