using Android.App;
using MvvmCross.Droid.Views;

namespace CynoRex.Droid.Views
{
    /// <summary>
    /// The list of other doctors to choose a medicine schedule's doctor from; its callers only open it.
    /// </summary>
    [Activity(Label = "MyReport_My_OtherDoctorView", Theme = "@android:style/Theme.Holo.Light.NoActionBar")]
    public class MyReport_My_OtherDoctorView : MvxActivity
    {
    }
}
