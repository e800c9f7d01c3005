// Stand-in for Android.Content and Android.Content.Res of Xamarin.Android: contexts, intents, broadcasts, the content resolver with the
// device's contacts, shared preferences and the app's resources.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.Content.Res;
using Android.Database;
using Android.OS;
using Android.Provider;
using Android.Views;

namespace Android.Content
{
    public class Context : Java.Lang.Object
    {
        public const string LayoutInflaterService = "layout_inflater";
        public const string NotificationService = "notification";
        public const string PrintService = "print";

        private static readonly List<(BroadcastReceiver Receiver, IntentFilter Filter)> Receivers = new List<(BroadcastReceiver, IntentFilter)>();
        private static readonly List<Intent> OtherApps = new List<Intent>();
        private static readonly NotificationManager Notifications = new NotificationManager();
        private static readonly Android.Print.PrintManager Printer = new Android.Print.PrintManager();
        private static readonly ContentResolver Resolver = new ContentResolver();
        private LayoutInflater _inflater;

        private static Assembly _package;

        /// <summary>The app's assembly, whose Resource class and Resources folder the resources come from: that of the last activity
        /// created that has them, else the first loaded assembly that has them.</summary>
        internal static Assembly Package
        {
            get => _package ?? AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(Resources.Declares) ?? Assembly.GetEntryAssembly();
            set { if (Resources.Declares(value)) _package = value; }
        }

        public virtual Resources Resources => Resources.Of(Package);

        public virtual string PackageName => Package.GetName().Name.ToLowerInvariant();

        public Context ApplicationContext => Application.Context;

        public LayoutInflater LayoutInflater => _inflater ?? (_inflater = new LayoutInflater(this));

        public ContentResolver ContentResolver => Resolver;

        /// <summary>Host side: the intents with an action that no activity of the app takes (settings, dial, view, camera), as handed to other apps, oldest first.</summary>
        public static IReadOnlyList<Intent> HandedToOtherApps { get { lock (OtherApps) return OtherApps.ToArray(); } }

        /// <summary>Creates the activity the intent names and runs its start; an intent for another app opens nothing here.</summary>
        public virtual void StartActivity(Intent intent)
        {
            if (intent.Component != null) Activity.Launch(intent);
            else if (intent.Action != null) lock (OtherApps) OtherApps.Add(intent);
        }

        public virtual Java.Lang.Object GetSystemService(string name)
        {
            switch (name)
            {
                case LayoutInflaterService: return LayoutInflater;
                case NotificationService: return Notifications;
                case PrintService: return Printer;
                default: return null;
            }
        }

        public Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter)
        {
            lock (Receivers) Receivers.Add((receiver, filter));
            return null;
        }

        public void UnregisterReceiver(BroadcastReceiver receiver)
        {
            lock (Receivers) Receivers.RemoveAll(r => r.Receiver == receiver);
        }

        /// <summary>
        /// Hands the intent to a new instance of each receiver that the app's manifest declares for its action (the
        /// [BroadcastReceiver] classes with an [IntentFilter] that has it), then to each registered receiver whose filter has it.
        /// </summary>
        public void SendBroadcast(Intent intent)
        {
            var matching = Package.GetTypes().Where(t => typeof(BroadcastReceiver).IsAssignableFrom(t) && t.GetCustomAttribute<BroadcastReceiverAttribute>() != null
                    && t.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Actions.Contains(intent.Action)))
                .Select(t => (BroadcastReceiver)Activator.CreateInstance(t)).ToList();
            lock (Receivers) matching.AddRange(Receivers.Where(r => r.Filter.Action == intent.Action).Select(r => r.Receiver));
            foreach (var receiver in matching) receiver.OnReceive(this, intent);
        }
    }

    public class ContextWrapper : Context { }

    /// <summary>The device's content providers, as far as the app queries them: the contacts' phone numbers.</summary>
    public class ContentResolver : Java.Lang.Object
    {
        /// <summary>Host side: the contacts on the device, a name and a number each, as its owner saved them; a host or a test sets them.</summary>
        public static (string DisplayName, string Number)[] DeviceContacts { get; set; } = new (string, string)[0];

        /// <summary>A row for each number of DeviceContacts, with the contact's id (its place, from 1), name and number, in their order.</summary>
        public ICursor Query(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
        {
            if (uri.ToString() != ContactsContract.CommonDataKinds.Phone.ContentUri.ToString()) throw new ArgumentException("Unknown URL " + uri);
            var phone = new[] { ContactsContract.CommonDataKinds.Phone.InterfaceConsts.ContactId, ContactsContract.CommonDataKinds.Phone.InterfaceConsts.DisplayName, ContactsContract.CommonDataKinds.Phone.Number };
            return new RowsCursor(phone, DeviceContacts.Select((contact, i) => new object[] { i + 1L, contact.DisplayName, contact.Number }));
        }
    }

    [Flags]
    public enum ActivityFlags { NewTask = 0x10000000, SingleTop = 0x20000000 }

    public class Intent : Java.Lang.Object
    {
        public const string ActionPick = "android.intent.action.PICK";
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionDial = "android.intent.action.DIAL";
        public const string ActionChooser = "android.intent.action.CHOOSER";

        private Bundle _extras;
        private string _type;

        public Intent() { }

        public Intent(Context packageContext, Type type) { Component = type; }

        public Intent(string action) { Action = action; }

        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }

        /// <summary>The activity class this intent starts; null for an intent another app handles.</summary>
        internal Type Component { get; }

        public string Action { get; private set; }

        public Android.Net.Uri Data { get; private set; }

        public ActivityFlags Flags { get; private set; }

        public Bundle Extras => _extras;

        public Intent SetAction(string action) { Action = action; return this; }

        public Intent SetData(Android.Net.Uri data) { Data = data; return this; }

        public Intent SetType(string type) { _type = type; return this; }

        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }

        public Intent PutExtra(string name, string value) => Put(name, value);

        public Intent PutExtra(string name, int value) => Put(name, value);

        public Intent PutExtra(string name, bool value) => Put(name, value);

        public Intent PutExtra(string name, IParcelable value) => Put(name, value);

        public Intent PutExtra(string name, Java.IO.ISerializable value) => Put(name, value);

        private Intent Put(string name, object value)
        {
            (_extras ?? (_extras = new Bundle())).Put(name, value);
            return this;
        }

        public static Intent CreateChooser(Intent target, string title) => new Intent(ActionChooser).Put("android.intent.extra.INTENT", target);
    }

    public class IntentFilter : Java.Lang.Object
    {
        public IntentFilter(string action) { Action = action; }

        internal string Action { get; }
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class BroadcastReceiverAttribute : Attribute
    {
        public string Label { get; set; }
    }

    public static class ContentUris
    {
        public static Android.Net.Uri WithAppendedId(Android.Net.Uri contentUri, long id) => Android.Net.Uri.WithAppendedPath(contentUri, id.ToString());
    }

    public interface ISharedPreferences : Android.Runtime.IJavaObject
    {
        ISharedPreferencesEditor Edit();
        string GetString(string key, string defValue);
    }

    public interface ISharedPreferencesEditor : Android.Runtime.IJavaObject
    {
        ISharedPreferencesEditor PutString(string key, string value);
        void Apply();
    }

    public enum DialogButtonType { Positive = -1, Negative = -2, Neutral = -3 }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }

        public int Which { get; }
    }

    public class ActivityNotFoundException : Java.Lang.Throwable { }
}

namespace Android.Content.Res
{
    /// <summary>
    /// The app's resources: ids from its generated Resource class, strings from Resources/values and layouts
    /// from Resources/layout beside its assembly.
    /// </summary>
    public class Resources : Java.Lang.Object
    {
        private static readonly ConcurrentDictionary<Assembly, Resources> All = new ConcurrentDictionary<Assembly, Resources>();
        private readonly Type _resource;
        private readonly string _folder;
        private readonly ConcurrentDictionary<string, Dictionary<string, int>> _ids = new ConcurrentDictionary<string, Dictionary<string, int>>();
        private readonly Lazy<Dictionary<string, string>> _strings;

        private Resources(Assembly package)
        {
            try { _resource = package.GetTypes().FirstOrDefault(t => t.Name == "Resource" && t.GetNestedType("Layout") != null); }
            catch (ReflectionTypeLoadException) { }
            if (_resource != null) _folder = Path.Combine(Path.GetDirectoryName(package.Location), "Resources");
            _strings = new Lazy<Dictionary<string, string>>(() => Directory.GetFiles(Path.Combine(_folder, "values"), "*.xml")
                .SelectMany(f => XDocument.Load(f).Root.Elements("string"))
                .ToDictionary(e => (string)e.Attribute("name"), e => e.Value));
        }

        internal static Resources Of(Assembly package) => All.GetOrAdd(package, p => new Resources(p));

        /// <summary>Whether the assembly has a generated Resource class with layouts.</summary>
        internal static bool Declares(Assembly assembly) => !assembly.IsDynamic && Of(assembly)._resource != null;

        public string GetString(int id) => _strings.Value[Name("String", id)];

        /// <summary>The id of the named resource of the type ("drawable", "layout", ...), 0 when there is none.</summary>
        public int GetIdentifier(string name, string defType, string defPackage) =>
            Ids(char.ToUpperInvariant(defType[0]) + defType.Substring(1)).TryGetValue(name, out var id) ? id : 0;

        internal int Id(string kind, string name) =>
            Ids(kind).TryGetValue(name, out var id) ? id : throw new KeyNotFoundException($"No resource {kind}.{name}");

        internal XElement Layout(int id) => XDocument.Load(Path.Combine(_folder, "layout", Name("Layout", id) + ".xml")).Root;

        /// <summary>A text attribute's value, with a @string/ reference looked up.</summary>
        internal string Text(string value) => value.StartsWith("@string/") ? _strings.Value[value.Substring(8)] : value;

        private string Name(string kind, int id) =>
            Ids(kind).FirstOrDefault(pair => pair.Value == id).Key ?? throw new KeyNotFoundException($"No resource {kind} #0x{id:x8}");

        private Dictionary<string, int> Ids(string kind) => _ids.GetOrAdd(kind, k =>
            (_resource?.GetNestedType(k)?.GetFields(BindingFlags.Public | BindingFlags.Static) ?? new FieldInfo[0])
                .Where(f => f.FieldType == typeof(int)).ToDictionary(f => f.Name, f => (int)f.GetValue(null)));
    }
}
