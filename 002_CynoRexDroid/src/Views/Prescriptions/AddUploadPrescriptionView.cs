using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using CynoRex.PCLUtils;
using MvvmCross.Droid.Views;

namespace CynoRex.Droid.Views.Prescriptions
{
    /// <summary>
    /// The screen that uploads a new prescription; its doctor field opens the prescription's doctor screen, and screens that
    /// add the prescription's doctor finish it through AddMyPrescriptionViewActivity before they open it again.
    /// </summary>
    [Activity(Label = "AddUploadPrescriptionView", Theme = "@android:style/Theme.Holo.Light.NoActionBar")]
    public class AddUploadPrescriptionView : MvxActivity
    {
        public static Activity AddMyPrescriptionViewActivity;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            AddMyPrescriptionViewActivity = this;
            SetContentView(Resource.Layout.my_new_prescriptions);
            var doctor = FindViewById<TextView>(Resource.Id.tv_NMS_doctorname);
            doctor.Text = ApiConstants.UploadPrescriptionDoctorName;
            doctor.Click += (a, b) =>
            {
                // "No" tells the doctor screen it was opened for a new prescription, not from the edit screen.
                ApiConstants.FromEdit = "No";
                StartActivity(new Intent(this, typeof(UploadPresotherDocView)));
            };
        }
    }
}
