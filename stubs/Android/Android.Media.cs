// Stand-in for Android.Media of Xamarin.Android: thumbnails (nothing is drawn, so a thumbnail is its picture) and ringtones.
using Android.Graphics;

namespace Android.Media
{
    public static class ThumbnailUtils
    {
        public static Bitmap ExtractThumbnail(Bitmap source, int width, int height) => source;
    }

    public enum RingtoneType { Ringtone = 1, Notification = 2, Alarm = 4 }

    public static class RingtoneManager
    {
        public static Android.Net.Uri GetDefaultUri(RingtoneType type) =>
            Android.Net.Uri.Parse("content://settings/system/" + (type == RingtoneType.Notification ? "notification_sound" : type.ToString().ToLowerInvariant()));
    }
}
