using Android.App;

namespace CynoRex.Droid.Views
{
    /// <summary>
    /// The slider of a new report's photos, opened on the one tapped, which it shows as the preview of one does.
    /// </summary>
    [Activity(Label = "ImageSliderPreview", Theme = "@android:style/Theme.Holo.Light.NoActionBar")]
    public class ImageSliderPreview : MyReportsPhotoPreview
    {
    }
}
