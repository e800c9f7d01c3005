using Android.App;

namespace CynoRex.Droid.Views
{
    /// <summary>
    /// The slider of a new report's photos; its callers only open it.
    /// </summary>
    [Activity(Label = "ImageSliderPreview", Theme = "@android:style/Theme.Holo.Light.NoActionBar")]
    public class ImageSliderPreview : Activity
    {
    }
}
