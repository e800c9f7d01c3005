using Android.App;

namespace CynoRex.Droid.Views.Prescriptions
{
    /// <summary>
    /// The choice of an existing prescription for a medicine schedule; its callers only open it.
    /// </summary>
    [Activity(Label = "AddExistingPrescriptionForScheduleView", Theme = "@android:style/Theme.Holo.Light.NoActionBar")]
    public class AddExistingPrescriptionForScheduleView : Activity
    {
    }
}
