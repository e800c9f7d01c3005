using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Plugin.Connectivity;

namespace CynoRex.Droid.src.DroidUtils
{
    /// <summary>
    /// Picture, tab and network helpers shared by the views.
    /// </summary>
    public static class AndroidUtils
    {
        static readonly HttpClient client = new HttpClient();

        public static byte[] FileToByteConvertion(string filePath)
        {
            return File.ReadAllBytes(filePath);
        }

        /// <summary>
        /// Downloads the picture at the URL; a local path is no URL and throws, so callers fall back to the file.
        /// </summary>
        public static Bitmap GetImageBitmapFromUrl(string url)
        {
            byte[] imageBytes = client.GetByteArrayAsync(url).GetAwaiter().GetResult();
            return decodeByteArrayToBitmap(imageBytes);
        }

        public static Task<byte[]> GetByteFromUrl(string url)
        {
            return client.GetByteArrayAsync(url);
        }

        public static byte[] decodeBitmapToByteArray(Bitmap bitmap)
        {
            using (var stream = new MemoryStream())
            {
                bitmap.Compress(Bitmap.CompressFormat.Jpeg, 100, stream);
                return stream.ToArray();
            }
        }

        public static Bitmap decodeByteArrayToBitmap(byte[] imageBytes)
        {
            return BitmapFactory.DecodeByteArray(imageBytes, 0, imageBytes.Length);
        }

        /// <summary>
        /// The indicator of a tab: its title.
        /// </summary>
        public static View getTabIndicatorSingle(Context context, string title)
        {
            return new TextView(context) { Text = title };
        }

        /// <summary>
        /// Whether the device is connected; where it is not, the prompt to switch the connection on opens.
        /// </summary>
        public static bool isOnline(Context context)
        {
            bool connected = CrossConnectivity.Current.IsConnected;
            if (!connected) context.StartActivity(new Intent(context, typeof(Views.CheckInternetStatus)));
            return connected;
        }
    }
}
