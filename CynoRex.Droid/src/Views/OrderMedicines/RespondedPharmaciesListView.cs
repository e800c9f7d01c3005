using Android.App;
using MvvmCross.Droid.Views;

namespace CynoRex.Droid.Views.OrderMedicines
{
    /// <summary>
    /// The pharmacies that answered a medicine order; a pharmacy's notification opens it.
    /// </summary>
    [Activity(Label = "RespondedPharmaciesListView", Theme = "@android:style/Theme.Holo.Light.NoActionBar")]
    public class RespondedPharmaciesListView : MvxActivity
    {
    }
}
