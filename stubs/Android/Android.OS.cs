// Stand-in for Android.OS of Xamarin.Android: bundles of extras, parcelables and the shared storage folders.
using System.Collections.Generic;

namespace Android.OS
{
    public interface IParcelable : Android.Runtime.IJavaObject { }

    /// <summary>Named values, as an intent's extras carry them.</summary>
    public class Bundle : Java.Lang.Object
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        internal void Put(string key, object value) => _values[key] = value;

        public string GetString(string key) => _values.TryGetValue(key, out var value) ? value as string : null;

        public Java.Lang.Object Get(string key) =>
            !_values.TryGetValue(key, out var value) || value == null ? null : value as Java.Lang.Object ?? new Java.Lang.Object(value);

        public ICollection<string> KeySet() => _values.Keys;
    }

    /// <summary>The device's shared storage, a folder in this machine's temporary folder.</summary>
    public static class Environment
    {
        public static string DirectoryPictures => "Pictures";

        public static Java.IO.File ExternalStorageDirectory { get; } =
            new Java.IO.File(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "android-sdcard"));

        /// <summary>The shared folder of the type (Pictures, ...), there as on a device.</summary>
        public static Java.IO.File GetExternalStoragePublicDirectory(string type)
        {
            var folder = new Java.IO.File(ExternalStorageDirectory, type);
            folder.Mkdirs();
            return folder;
        }
    }
}
