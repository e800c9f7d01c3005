// Stand-in for Android.Preferences.PreferenceManager of Xamarin.Android: the app's default shared preferences, kept in memory.
using System.Collections.Generic;
using Android.Content;

namespace Android.Preferences
{
    /// <summary>
    /// Every context gets the same in-memory store, which lasts only while the process runs; an
    /// editor holds its puts and copies them in, under a lock, only when Apply runs.
    /// </summary>
    public static class PreferenceManager
    {
        private static readonly SharedPreferences Default = new SharedPreferences();

        public static ISharedPreferences GetDefaultSharedPreferences(Context context) => Default;

        private sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences
        {
            private readonly Dictionary<string, string> _values = new Dictionary<string, string>();

            public ISharedPreferencesEditor Edit() => new Editor(this);

            public string GetString(string key, string defValue) { lock (_values) return _values.TryGetValue(key, out var value) ? value : defValue; }

            /// <summary>Holds the changes until Apply writes them.</summary>
            private sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
            {
                private readonly SharedPreferences _preferences;
                private readonly Dictionary<string, string> _changes = new Dictionary<string, string>();

                public Editor(SharedPreferences preferences) { _preferences = preferences; }

                public ISharedPreferencesEditor PutString(string key, string value)
                {
                    _changes[key] = value;
                    return this;
                }

                public void Apply()
                {
                    lock (_preferences._values) foreach (var change in _changes) _preferences._values[change.Key] = change.Value;
                }
            }
        }
    }
}
