// Stand-in for Android.Net.Uri of Xamarin.Android: an immutable URI reference.
namespace Android.Net
{
    public class Uri : Java.Lang.Object, Android.OS.IParcelable
    {
        private readonly string _text;

        private Uri(string text) { _text = text; }

        public static Uri Parse(string uriString) => new Uri(uriString);

        public static Uri FromFile(Java.IO.File file) => new Uri("file://" + file.AbsolutePath);

        public static Uri WithAppendedPath(Uri baseUri, string pathSegment) =>
            new Uri(baseUri._text.TrimEnd('/') + "/" + System.Uri.EscapeDataString(pathSegment));

        /// <summary>The decoded path: after the authority of a hierarchical URI; null for an opaque one such as tel:.</summary>
        public string Path
        {
            get
            {
                int colon = _text.IndexOf(':');
                string rest = _text.Substring(colon + 1);
                if (rest.StartsWith("//"))
                {
                    int slash = rest.IndexOf('/', 2);
                    rest = slash < 0 ? "" : rest.Substring(slash);
                }
                else if (!rest.StartsWith("/")) return null;
                int end = rest.IndexOfAny(new[] { '?', '#' });
                return System.Uri.UnescapeDataString(end < 0 ? rest : rest.Substring(0, end));
            }
        }

        public override string ToString() => _text;
    }
}
