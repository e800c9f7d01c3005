// Stand-in for Android.App of Xamarin.Android: activities with their start, back stack and finish; dialogs that keep their buttons;
// notifications, services and the application context. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.Database;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Theme { get; set; }
        public bool NoHistory { get; set; }
        public bool MainLauncher { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { Actions = actions; }

        public string[] Actions { get; }
    }

    public enum Result { Canceled = 0, Ok = -1 }

    public class Application : ContextWrapper
    {
        public static Context Context { get; } = new Application();
    }

    public abstract class ActionBar : Java.Lang.Object
    {
        public abstract void SetDisplayShowTitleEnabled(bool showTitle);

        public abstract void Hide();
    }

    public class Activity : ContextWrapper
    {
        private static readonly List<Activity> Started = new List<Activity>();
        private readonly Dictionary<int, Dialog> _dialogs = new Dictionary<int, Dialog>();
        private View _content;

        public Activity()
        {
            Package = GetType().Assembly;
        }

        /// <summary>Host side: the activities started and not finished, as Android's back stack holds them, the newest last.</summary>
        public static IReadOnlyList<Activity> BackStack { get { lock (Started) return Started.ToArray(); } }

        public Intent Intent { get; set; }

        public bool IsFinishing { get; private set; }

        public Window Window => new Window { DecorView = _content };

        /// <summary>The app's theme has no action bar.</summary>
        public ActionBar ActionBar => null;

        /// <summary>Creates the activity the intent names and runs OnCreate and OnResume; a NoHistory activity it leaves is finished.</summary>
        internal static Activity Launch(Intent intent)
        {
            Activity previous;
            lock (Started) previous = Started.LastOrDefault();
            var activity = (Activity)Activator.CreateInstance(intent.Component);
            activity.Intent = intent;
            lock (Started) Started.Add(activity);
            activity.OnCreate(null);
            if (!activity.IsFinishing) activity.OnResume();
            if (previous != null && previous.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true) previous.Finish();
            return activity;
        }

        protected virtual void OnCreate(Bundle savedInstanceState) { }

        protected virtual void OnResume() { }

        protected virtual void OnPause() { }

        protected virtual void OnDestroy() { }

        protected virtual void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data) { }

        protected virtual Dialog OnCreateDialog(int id) => null;

        /// <summary>Back, as the key does: finishes the activity.</summary>
        public virtual void OnBackPressed() => Finish();

        /// <summary>Takes the activity off the back stack and runs OnPause and OnDestroy, once.</summary>
        public virtual void Finish()
        {
            lock (Started)
            {
                if (IsFinishing) return;
                IsFinishing = true;
                Started.Remove(this);
            }
            // This stub runs OnPause and OnDestroy at once inside Finish, unlike Android, which
            // runs them later from the main loop and also calls OnStop.
            OnPause();
            OnDestroy();
        }

        public void SetContentView(int layoutResID) => _content = LayoutInflater.Inflate(layoutResID, null);

        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);

        public View FindViewById(int id) => _content?.FindViewById(id);

        /// <summary>
        /// The request code is ignored and OnActivityResult is never called here, unlike Android,
        /// which delivers the started activity's result there once that activity finishes.
        /// </summary>
        public void StartActivityForResult(Intent intent, int requestCode) => StartActivity(intent);

        /// <summary>
        /// This stub runs the action at once on the calling thread, unlike Android, which posts it
        /// to the UI thread when called from another thread.
        /// </summary>
        public void RunOnUiThread(Action action) => action();

        /// <summary>Shows the dialog OnCreateDialog made for the id, made once.</summary>
        public void ShowDialog(int id)
        {
            if (!_dialogs.TryGetValue(id, out var dialog)) _dialogs[id] = dialog = OnCreateDialog(id);
            dialog?.Show();
        }

        /// <summary>The device's content providers: a media or contact URI's data column is the file its path names.</summary>
        public ICursor ManagedQuery(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder) =>
            new RowsCursor(new[] { "_data" }, uri.Path == null ? new object[0][] : new[] { new object[] { uri.Path } });
    }

    public class Dialog : Java.Lang.Object
    {
        private static readonly List<Dialog> Open = new List<Dialog>();

        /// <summary>
        /// The theme resource id is ignored in this stub, unlike Android, which styles the dialog
        /// with it.
        /// </summary>
        public Dialog(Context context, int themeResId) : this(context) { }

        protected Dialog(Context context) { Context = context; }

        /// <summary>Host side: the dialogs shown and not hidden or dismissed, oldest first.</summary>
        public static IReadOnlyList<Dialog> Showing { get { lock (Open) return Open.ToArray(); } }

        public Context Context { get; }

        public bool IsShowing { get { lock (Open) return Open.Contains(this); } }

        public Window Window { get; } = new Window();

        /// <summary>
        /// This stub inflates the layout and drops it, so the dialog has no content view, unlike
        /// Android, which shows that layout in the dialog.
        /// </summary>
        public void SetContentView(int layoutResID) => LayoutInflater.From(Context).Inflate(layoutResID, null);

        public void Show() { lock (Open) if (!Open.Contains(this)) Open.Add(this); }

        public void Hide() { lock (Open) Open.Remove(this); }

        public void Dismiss() => Hide();
    }

    /// <summary>A dialog with buttons; a press of one runs its handler and dismisses the dialog, unless Click was subscribed on it.</summary>
    public class AlertDialog : Dialog
    {
        private readonly Dictionary<int, Button> _buttons = new Dictionary<int, Button>();

        protected AlertDialog(Context context) : base(context) { }

        public Button GetButton(int whichButton) => _buttons.TryGetValue(whichButton, out var button) ? button : null;

        internal void SetButton(DialogButtonType which, string text, EventHandler<DialogClickEventArgs> handler) =>
            _buttons[(int)which] = new DialogButton(this, (int)which, handler) { Text = text };

        public class Builder : Java.Lang.Object
        {
            private readonly Context _context;
            private readonly List<(DialogButtonType Which, string Text, EventHandler<DialogClickEventArgs> Handler)> _buttons =
                new List<(DialogButtonType, string, EventHandler<DialogClickEventArgs>)>();

            public Builder(Context context) { _context = context; }

            /// <summary>
            /// The title is dropped in this stub, unlike Android, which shows it on the dialog.
            /// </summary>
            public Builder SetTitle(string title) => this;

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                _buttons.Add((DialogButtonType.Positive, text, handler));
                return this;
            }

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                _buttons.Add((DialogButtonType.Negative, text, handler));
                return this;
            }

            public AlertDialog Create()
            {
                var dialog = new AlertDialog(_context);
                foreach (var button in _buttons) dialog.SetButton(button.Which, button.Text, button.Handler);
                return dialog;
            }
        }

        private sealed class DialogButton : Button
        {
            private readonly AlertDialog _dialog;
            private readonly int _which;
            private readonly EventHandler<DialogClickEventArgs> _handler;

            public DialogButton(AlertDialog dialog, int which, EventHandler<DialogClickEventArgs> handler) : base(dialog.Context)
            {
                _dialog = dialog;
                _which = which;
                _handler = handler;
            }

            public override bool PerformClick()
            {
                if (!base.PerformClick())
                {
                    _handler?.Invoke(_dialog, new DialogClickEventArgs(_which));
                    _dialog.Dismiss();
                }
                return true;
            }
        }
    }

    /// <summary>A date picker in a dialog: its positive button reports the picker's date to the handler.</summary>
    public class DatePickerDialog : AlertDialog
    {
        public DatePickerDialog(Context context, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth) : base(context)
        {
            DatePicker = new DatePicker(context) { DateTime = new DateTime(year, monthOfYear + 1, dayOfMonth) };
            SetButton(DialogButtonType.Positive, "Done", (sender, e) => callBack?.Invoke(this, new DateSetEventArgs(DatePicker.DateTime)));
            SetButton(DialogButtonType.Negative, "Cancel", null);
        }

        public DatePicker DatePicker { get; }

        public void UpdateDate(DateTime date) => DatePicker.DateTime = date;

        public class DateSetEventArgs : EventArgs
        {
            public DateSetEventArgs(DateTime date) { Date = date; }

            public DateTime Date { get; }
        }
    }

    public class ProgressDialog : AlertDialog
    {
        public ProgressDialog(Context context) : base(context) { }

        public static ProgressDialog Show(Context context, string title, string message)
        {
            var dialog = new ProgressDialog(context);
            dialog.Show();
            return dialog;
        }

        /// <summary>
        /// This stub ignores the message, and SetCancelable below ignores the flag, unlike Android,
        /// which shows the text and lets back dismiss the dialog.
        /// </summary>
        public void SetMessage(string message) { }

        public void SetCancelable(bool flag) { }
    }

    [Flags]
    public enum NotificationFlags { AutoCancel = 16 }

    [Flags]
    public enum PendingIntentFlags { UpdateCurrent = 0x08000000 }

    /// <summary>A notification: its content (title and texts in its extras, as Android keeps them) and the intent that opening it sends.</summary>
    public class Notification : Java.Lang.Object
    {
        public const string ExtraTitle = "android.title";
        public const string ExtraText = "android.text";
        public const string ExtraBigText = "android.bigText";

        public NotificationFlags Flags { get; set; }

        public Bundle Extras { get; } = new Bundle();

        public PendingIntent ContentIntent { get; set; }

        /// <summary>Sets the title, the text and the content intent over what the builder set, as Android does.</summary>
        [Obsolete("Removed in Android 6; use Notification.Builder.")]
        public void SetLatestEventInfo(Context context, string contentTitle, string contentText, PendingIntent contentIntent)
        {
            if (contentTitle != null) Extras.Put(ExtraTitle, contentTitle);
            if (contentText != null) Extras.Put(ExtraText, contentText);
            ContentIntent = contentIntent;
        }

        public abstract class Style : Java.Lang.Object { }

        public class BigTextStyle : Style
        {
            internal string Text;

            public BigTextStyle BigText(string cs) { Text = cs; return this; }
        }

        public class Builder : Java.Lang.Object
        {
            private readonly Notification _notification = new Notification();

            public Builder(Context context) { }

            public Builder SetContentTitle(string title) => Put(ExtraTitle, title);
            public Builder SetContentText(string text) => Put(ExtraText, text);
            public Builder SetStyle(Style style) => Put(ExtraBigText, (style as BigTextStyle)?.Text);
            /// <summary>
            /// Sound, vibration, time and icon are ignored in this stub, unlike Android, which
            /// stores them on the notification.
            /// </summary>
            public Builder SetSound(Android.Net.Uri sound) => this;
            public Builder SetVibrate(long[] pattern) => this;
            public Builder SetWhen(long when) => this;
            public Builder SetSmallIcon(int icon) => this;
            /// <summary>
            /// This stub returns the same notification on every call, unlike Android, whose build
            /// makes a new Notification each time.
            /// </summary>
            public Notification Build() => _notification;

            private Builder Put(string key, string value)
            {
                _notification.Extras.Put(key, value);
                return this;
            }
        }
    }

    /// <summary>The status bar: the notifications posted and not cancelled, by id.</summary>
    public class NotificationManager : Java.Lang.Object
    {
        private readonly Dictionary<int, Notification> _posted = new Dictionary<int, Notification>();

        internal NotificationManager() { }

        /// <summary>Host side: the notifications in the status bar, by id.</summary>
        public IReadOnlyDictionary<int, Notification> Posted { get { lock (_posted) return new Dictionary<int, Notification>(_posted); } }

        public void Notify(int id, Notification notification) { lock (_posted) _posted[id] = notification; }

        public void CancelAll() { lock (_posted) _posted.Clear(); }

        /// <summary>Host side: the user opens the notification: its content intent is sent, and an AutoCancel one leaves the status bar.</summary>
        public void Open(int id)
        {
            Notification notification;
            lock (_posted)
            {
                if (!_posted.TryGetValue(id, out notification)) return;
                if (notification.Flags.HasFlag(NotificationFlags.AutoCancel)) _posted.Remove(id);
            }
            notification.ContentIntent?.Send();
        }
    }

    /// <summary>An intent the app hands on, for the system to start its activity later.</summary>
    public sealed class PendingIntent : Java.Lang.Object
    {
        private readonly Context _context;
        private readonly Intent _intent;

        private PendingIntent(Context context, Intent intent) { _context = context; _intent = intent; }

        /// <summary>
        /// This stub ignores the request code and flags and makes a new object on each call, unlike
        /// Android, which hands back a matching PendingIntent and, with UpdateCurrent, replaces its
        /// extras.
        /// </summary>
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent(context, intent);

        public void Send() => _context.StartActivity(_intent);
    }

    public enum StartCommandResult { StickyCompatibility = 0, Sticky = 1, NotSticky = 2, RedeliverIntent = 3 }

    [Flags]
    public enum StartCommandFlags { Redelivery = 1, Retry = 2 }

    public abstract class Service : ContextWrapper
    {
        [return: GeneratedEnum]
        public virtual StartCommandResult OnStartCommand(Intent intent, [GeneratedEnum] StartCommandFlags flags, int startId) => StartCommandResult.Sticky;
    }

    /// <summary>Handles each intent it is started with, one at a time.</summary>
    public abstract class IntentService : Service
    {
        protected abstract void OnHandleIntent(Intent intent);

        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            // This stub handles the intent at once on the caller's thread, unlike Android, which
            // queues it to a worker thread and stops the service when the queue is empty.
            OnHandleIntent(intent);
            return StartCommandResult.NotSticky;
        }
    }
}
