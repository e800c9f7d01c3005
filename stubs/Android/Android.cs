// Stand-in for the Android framework types of Xamarin.Android (Android.Content, Android.Net, Android.Graphics, Android.App). Nothing is drawn.
namespace Android.Content
{
    public class Context : Java.Lang.Object
    {
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionDial = "android.intent.action.DIAL";

        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }

        public string Action { get; }
        public Android.Net.Uri Data { get; }
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        private readonly string _text;
        private Uri(string text) { _text = text; }
        public static Uri Parse(string uriString) => new Uri(uriString);
        public override string ToString() => _text;
    }
}

namespace Android.Graphics
{
    public class Bitmap : Java.Lang.Object
    {
    }
}

namespace Android.App
{
    public class ProgressDialog : Java.Lang.Object
    {
    }
}
