using Android.App;

namespace CynoRex.Droid.Views.Prescriptions
{
    /// <summary>
    /// The choice of another doctor for an uploaded prescription; its callers only open it.
    /// </summary>
    [Activity(Label = "AddOtherDoctorUPrescriptionView", Theme = "@android:style/Theme.Holo.Light.NoActionBar")]
    public class AddOtherDoctorUPrescriptionView : Activity
    {
    }
}
