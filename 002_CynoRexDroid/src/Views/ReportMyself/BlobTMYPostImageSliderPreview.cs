using Android.App;

namespace CynoRex.Droid.Views.ReportMyself
{
    /// <summary>
    /// The slider of a today post's photos; its callers only open it.
    /// </summary>
    [Activity(Label = "BlobTMYPostImageSliderPreview", Theme = "@android:style/Theme.Holo.Light.NoActionBar")]
    public class BlobTMYPostImageSliderPreview : Activity
    {
    }
}
