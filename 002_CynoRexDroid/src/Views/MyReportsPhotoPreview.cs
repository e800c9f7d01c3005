using Android.App;

namespace CynoRex.Droid.Views
{
    /// <summary>
    /// The preview of one photo of a new report; its callers only open it.
    /// </summary>
    [Activity(Label = "MyReportsPhotoPreview", Theme = "@android:style/Theme.Holo.Light.NoActionBar")]
    public class MyReportsPhotoPreview : Activity
    {
    }
}
