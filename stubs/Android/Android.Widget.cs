// Stand-in for Android.Widget of Xamarin.Android: widgets that keep their state (text, checked, input type, current tab, picture, clip) and raise
// their events when performed; toasts and popup windows, which the host can read. Nothing is drawn.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Text.Method;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class TextView : View
    {
        public TextView(Context context) : base(context) { }

        public string Text { get; set; } = "";

        public PaintFlags PaintFlags { get; set; }

        public IMovementMethod MovementMethod { get; set; }

        public void SetTextColor(Color color) { }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { }

        public InputTypes InputType { get; set; } = InputTypes.ClassText;
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { }
    }

    public abstract class CompoundButton : Button
    {
        private bool _checked;
        private IOnCheckedChangeListener _listener;

        protected CompoundButton(Context context) : base(context) { }

        /// <summary>Setting a new value tells the listener and, for a radio button, its group.</summary>
        public bool Checked
        {
            get => _checked;
            set
            {
                if (_checked == value) return;
                _checked = value;
                _listener?.OnCheckedChanged(this, value);
                if (value) (Parent as RadioGroup)?.ChildChecked(this);
            }
        }

        public void SetOnCheckedChangeListener(IOnCheckedChangeListener listener) => _listener = listener;

        public virtual void Toggle() => Checked = !Checked;

        /// <summary>A click toggles the button, then raises Click.</summary>
        public override bool PerformClick()
        {
            Toggle();
            return base.PerformClick();
        }

        public interface IOnCheckedChangeListener : Android.Runtime.IJavaObject
        {
            void OnCheckedChanged(CompoundButton buttonView, bool isChecked);
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context) { }
    }

    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context) { }

        /// <summary>A radio button is only checked by a click, never unchecked.</summary>
        public override void Toggle()
        {
            if (!Checked) Checked = true;
        }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }

        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        /// <summary>Host side: the picture shown when it was set as a bitmap; null when it was set from a resource or a URI.</summary>
        public Bitmap ImageBitmap { get; private set; }

        public void SetImageBitmap(Bitmap bm) => ImageBitmap = bm;

        public void SetImageResource(int resId) => ImageBitmap = null;

        public void SetImageURI(Android.Net.Uri uri) => ImageBitmap = null;
    }

    /// <summary>Plays the clip at a path or URL; nothing is shown or heard.</summary>
    public class VideoView : View
    {
        private string _path;

        public VideoView(Context context) : base(context) { }

        public VideoView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        /// <summary>Host side: the path or URL of the clip playing since Start; null before.</summary>
        public string Playing { get; private set; }

        public void SetVideoPath(string path) => _path = path;

        public void Start() => Playing = _path;
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }

        public new class LayoutParams : ViewGroup.LayoutParams { }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
    }

    /// <summary>Keeps one of its radio buttons checked: checking one unchecks the others and raises CheckedChange.</summary>
    public class RadioGroup : LinearLayout
    {
        public RadioGroup(Context context) : base(context) { }

        public int CheckedRadioButtonId { get; private set; } = -1;

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public override void AddView(View child)
        {
            base.AddView(child);
            if (child is RadioButton button && button.Checked) ChildChecked(button);
        }

        internal void ChildChecked(CompoundButton button)
        {
            for (int i = 0; i < ChildCount; i++)
                if (GetChildAt(i) is RadioButton other && other != button) other.Checked = false;
            CheckedRadioButtonId = button.Id;
            CheckedChange?.Invoke(this, new CheckedChangeEventArgs(button.Id));
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(int checkedId) { CheckedId = checkedId; }

            public int CheckedId { get; }
        }
    }

    /// <summary>Tabs with a tag and a content view each; the current tab's content is visible, the others gone.</summary>
    public class TabHost : FrameLayout
    {
        private readonly List<TabSpec> _tabs = new List<TabSpec>();
        private IOnTabChangeListener _listener;
        private int _current = -1;

        public TabHost(Context context) : base(context) { }

        public void Setup() { }

        public TabSpec NewTabSpec(string tag) => new TabSpec(tag);

        public void AddTab(TabSpec tabSpec)
        {
            _tabs.Add(tabSpec);
            var content = FindViewById(tabSpec.ContentId);
            if (content != null) content.Visibility = ViewStates.Gone;
            if (_current < 0) CurrentTab = 0;
        }

        public string CurrentTabTag => _current < 0 ? null : _tabs[_current].Tag;

        /// <summary>Selecting another tab, as a tap on its indicator does, shows its content and tells the listener.</summary>
        public int CurrentTab
        {
            get => _current;
            set
            {
                if (value < 0 || value >= _tabs.Count || value == _current) return;
                if (_current >= 0 && FindViewById(_tabs[_current].ContentId) is View old) old.Visibility = ViewStates.Gone;
                _current = value;
                if (FindViewById(_tabs[value].ContentId) is View content) content.Visibility = ViewStates.Visible;
                _listener?.OnTabChanged(CurrentTabTag);
            }
        }

        public void SetOnTabChangedListener(IOnTabChangeListener l) => _listener = l;

        public class TabSpec : Java.Lang.Object
        {
            internal TabSpec(string tag) { Tag = tag; }

            public string Tag { get; }

            internal int ContentId { get; private set; }

            public TabSpec SetContent(int viewId) { ContentId = viewId; return this; }

            public TabSpec SetIndicator(View view) => this;
        }

        public interface IOnTabChangeListener : Android.Runtime.IJavaObject
        {
            void OnTabChanged(string tabId);
        }
    }

    public class DatePicker : FrameLayout
    {
        public DatePicker(Context context) : base(context) { }

        public DateTime DateTime { get; set; }

        public long MaxDate { get; set; }
    }

    public class ExpandableListView : ViewGroup
    {
        public ExpandableListView(Context context) : base(context) { }
    }

    public enum ToastLength { Short = 0, Long = 1 }

    public class Toast : Java.Lang.Object
    {
        private static readonly List<string> ShownTexts = new List<string>();
        private readonly string _text;

        private Toast(string text) { _text = text; }

        /// <summary>Host side: the text of every toast shown, oldest first.</summary>
        public static IReadOnlyList<string> Shown { get { lock (ShownTexts) return ShownTexts.ToArray(); } }

        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);

        public void Show() { lock (ShownTexts) ShownTexts.Add(_text); }
    }

    public class PopupWindow : Java.Lang.Object
    {
        private static readonly List<PopupWindow> Open = new List<PopupWindow>();

        public PopupWindow(View contentView, int width, int height, bool focusable)
        {
            ContentView = contentView;
            Width = width;
            Height = height;
        }

        /// <summary>Host side: the popup windows shown and not dismissed, oldest first.</summary>
        public static IReadOnlyList<PopupWindow> Showing { get { lock (Open) return Open.ToArray(); } }

        public View ContentView { get; }

        public int Width { get; set; }

        public int Height { get; set; }

        public bool IsShowing { get { lock (Open) return Open.Contains(this); } }

        public void ShowAtLocation(View parent, GravityFlags gravity, int x, int y) { lock (Open) if (!Open.Contains(this)) Open.Add(this); }

        public void Dismiss() { lock (Open) Open.Remove(this); }
    }
}
