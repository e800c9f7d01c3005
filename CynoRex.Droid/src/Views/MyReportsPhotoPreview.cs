using Android.App;
using Android.OS;

namespace CynoRex.Droid.Views
{
    /// <summary>
    /// The preview of one photo of a new report, at the path the add screen passes: PhotoPreview decodes it for
    /// every view name, but shows it, and closes, only for the names it knows, which "AddMyReportsView" is not.
    /// </summary>
    [Activity(Label = "MyReportsPhotoPreview", Theme = "@android:style/Theme.Holo.Light.NoActionBar")]
    public class MyReportsPhotoPreview : PhotoPreview
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Photo_Zoom_InOut();
        }

        public override void OnBackPressed() => Finish();
    }
}
