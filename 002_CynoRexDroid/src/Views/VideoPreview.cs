using Android.App;

namespace CynoRex.Droid.Views
{
    /// <summary>
    /// The player of a post's audio or video clip; its callers only open it.
    /// </summary>
    [Activity(Label = "VideoPreview", Theme = "@android:style/Theme.Holo.Light.NoActionBar")]
    public class VideoPreview : Activity
    {
    }
}
