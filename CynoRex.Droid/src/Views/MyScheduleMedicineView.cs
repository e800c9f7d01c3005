using Android.App;
using MvvmCross.Droid.Views;

namespace CynoRex.Droid.Views
{
    /// <summary>
    /// The medicines due today; a medicine-time notification opens it.
    /// </summary>
    [Activity(Label = "MyScheduleMedicineView", Theme = "@android:style/Theme.Holo.Light.NoActionBar")]
    public class MyScheduleMedicineView : MvxActivity
    {
    }
}
