using Android.App;
using Android.OS;
using MvvmCross.Droid.Views;

namespace CynoRex.Droid.Views.Prescriptions
{
    /// <summary>
    /// The screen that uploads a new prescription; screens that add the prescription's doctor finish it through AddMyPrescriptionViewActivity before they open it again.
    /// </summary>
    [Activity(Label = "AddUploadPrescriptionView", Theme = "@android:style/Theme.Holo.Light.NoActionBar")]
    public class AddUploadPrescriptionView : MvxActivity
    {
        public static Activity AddMyPrescriptionViewActivity;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            AddMyPrescriptionViewActivity = this;
        }
    }
}
