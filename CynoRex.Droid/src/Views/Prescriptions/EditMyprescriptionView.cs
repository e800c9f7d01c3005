using Android.App;
using Android.OS;
using MvvmCross.Droid.Views;

namespace CynoRex.Droid.Views.Prescriptions
{
    /// <summary>
    /// The prescription edit screen; screens that add the prescription's doctor finish it through AddMyPrescriptionViewActivity before they open it again.
    /// </summary>
    [Activity(Label = "EditMyprescriptionView", Theme = "@android:style/Theme.Holo.Light.NoActionBar")]
    public class EditMyprescriptionView : MvxActivity
    {
        public static Activity AddMyPrescriptionViewActivity;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            AddMyPrescriptionViewActivity = this;
        }
    }
}
