// Stand-in for Android.Views of Xamarin.Android: views that keep their state and raise Click and Touch when performed, and the
// layout inflater, which builds views from the app's layout files. Nothing is drawn.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Widget;

namespace Android.Views
{
    /// <summary>
    /// Views here hold state only; LayoutInflater turns a layout's XML element tree from the
    /// context's resources into views, each made by the Factory or by reflection, and adds each
    /// child to its parent group.
    /// </summary>
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    [Flags]
    public enum GravityFlags { Center = 17, Top = 48 }

    public enum MotionEventActions { Down = 0, Up = 1, Move = 2, Cancel = 3 }

    public sealed class MotionEvent : Java.Lang.Object
    {
        private MotionEvent(MotionEventActions action) { Action = action; }

        public MotionEventActions Action { get; }

        /// <summary>
        /// The times, coordinates and meta state are dropped, unlike Android, whose event keeps
        /// them for GetX, GetY and the like.
        /// </summary>
        public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, int metaState) => new MotionEvent(action);
    }

    public class View : Java.Lang.Object
    {
        public View(Context context) { Context = context; }

        public View(Context context, IAttributeSet attrs) : this(context) { }

        public Context Context { get; }

        public int Id { get; set; } = -1;

        public ViewGroup Parent { get; internal set; }

        public ViewStates Visibility { get; set; }

        public bool Enabled { get; set; } = true;

        public bool Clickable { get; set; }

        public Java.Lang.Object Tag { get; set; }

        public event EventHandler Click;

        public event EventHandler<TouchEventArgs> Touch;

        /// <summary>Performs a click, as a tap does: raises Click. False when nothing handles it.</summary>
        public virtual bool PerformClick()
        {
            var click = Click;
            click?.Invoke(this, EventArgs.Empty);
            return click != null;
        }

        /// <summary>Delivers a touch, as a finger does: raises Touch on an enabled view. True when a handler took it.</summary>
        public bool DispatchTouchEvent(MotionEvent e)
        {
            var touch = Touch;
            if (touch == null || !Enabled) return false;
            var args = new TouchEventArgs(true, e);
            touch(this, args);
            return args.Handled;
        }

        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);

        /// <summary>Null for NO_ID (-1), the id of every view that declares none, as on Android.</summary>
        public View FindViewById(int id) => id == -1 ? null : FindViewTraversal(id);

        internal virtual View FindViewTraversal(int id) => id == Id ? this : null;

        /// <summary>
        /// Does nothing in this stub, as do SetBackgroundResource and Invalidate; on Android they
        /// change what the view draws.
        /// </summary>
        public void SetBackgroundColor(Color color) { }

        public void SetBackgroundResource(int resid) { }

        public void Invalidate() { }

        public class TouchEventArgs : EventArgs
        {
            public TouchEventArgs(bool handled, MotionEvent e) { Handled = handled; Event = e; }

            public bool Handled { get; set; }

            public MotionEvent Event { get; }
        }
    }

    public abstract class ViewGroup : View
    {
        private readonly List<View> _children = new List<View>();

        protected ViewGroup(Context context) : base(context) { }

        public int ChildCount { get { lock (_children) return _children.Count; } }

        public View GetChildAt(int index) { lock (_children) return index >= 0 && index < _children.Count ? _children[index] : null; }

        public virtual void AddView(View child)
        {
            child.Parent = this;
            lock (_children) _children.Add(child);
        }

        public void RemoveAllViews() { lock (_children) _children.Clear(); }

        internal override View FindViewTraversal(int id)
        {
            if (id == Id) return this;
            View[] children;
            lock (_children) children = _children.ToArray();
            return children.Select(child => child.FindViewTraversal(id)).FirstOrDefault(found => found != null);
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;
        }
    }

    public class Window : Java.Lang.Object
    {
        internal Window() { }

        /// <summary>
        /// Ignored in this stub, unlike Android, which sets the window's background.
        /// </summary>
        public void SetBackgroundDrawableResource(int resId) { }

        /// <summary>The top view of the window: an activity's content.</summary>
        public View DecorView { get; internal set; }
    }

    /// <summary>Builds the views of a layout file of the app's Resources/layout, with their ids, texts, visibility and checked state.</summary>
    public class LayoutInflater : Java.Lang.Object
    {
        private static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";
        private static readonly ConcurrentDictionary<string, Type> ViewTypes = new ConcurrentDictionary<string, Type>();
        private readonly Context _context;

        internal LayoutInflater(Context context) { _context = context; }

        public IFactory Factory { get; set; }

        public static LayoutInflater From(Context context) => context.LayoutInflater;

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            // The drop-down item here is a bare TextView; Android's simple_spinner_dropdown_item
            // layout is a CheckedTextView with the same text1 id.
            var view = resource == Android.Resource.Layout.SimpleSpinnerDropDownItem
                ? new TextView(_context) { Id = Android.Resource.Id.Text1 }
                : Create(_context.Resources.Layout(resource));
            if (root == null || !attachToRoot) return view;
            root.AddView(view);
            return root;
        }

        private View Create(XElement element)
        {
            var resources = _context.Resources;
            string Attribute(string name) => (string)element.Attribute(AndroidNs + name);
            var attrs = new XmlAttributeSet(element);
            var view = Factory?.OnCreateView(element.Name.LocalName, _context, attrs) ?? Construct(element.Name.LocalName, attrs);
            // Only id, text, tag, visibility and checked are read here; Android applies every
            // attribute the view supports, such as sizes, colours and padding.
            if (Attribute("id") is string id) view.Id = resources.Id("Id", id.Substring(id.IndexOf('/') + 1));
            if (Attribute("text") is string text && view is TextView textView) textView.Text = resources.Text(text);
            if (Attribute("tag") is string tag) view.Tag = new Java.Lang.Object(resources.Text(tag));
            if (Attribute("visibility") is string visibility) view.Visibility = (ViewStates)Enum.Parse(typeof(ViewStates), visibility, true);
            if (Attribute("checked") == "true" && view is CompoundButton button) button.Checked = true;
            if (view is ViewGroup group)
                foreach (var child in element.Elements()) group.AddView(Create(child));
            return view;
        }

        /// <summary>A view class by its tag: a bare name is an Android.Widget (or Android.Views) class, a dotted one is matched by full name.</summary>
        private View Construct(string name, IAttributeSet attrs)
        {
            var fullName = name.Contains('.') ? name : (name == "View" ? "Android.Views." : "Android.Widget.") + name;
            var type = ViewTypes.GetOrAdd(fullName.ToLowerInvariant(), key => AppDomain.CurrentDomain.GetAssemblies()
                .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
                .FirstOrDefault(t => typeof(View).IsAssignableFrom(t) && t.FullName.ToLowerInvariant() == key)
                ?? throw new InvalidOperationException("Error inflating class " + name));
            var withAttrs = type.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) });
            return (View)(withAttrs != null ? withAttrs.Invoke(new object[] { _context, attrs }) : Activator.CreateInstance(type, _context));
        }

        public interface IFactory : Android.Runtime.IJavaObject
        {
            View OnCreateView(string name, Context context, IAttributeSet attrs);
        }

        private sealed class XmlAttributeSet : Java.Lang.Object, IAttributeSet
        {
            private readonly XElement _element;

            public XmlAttributeSet(XElement element) { _element = element; }

            public string GetAttributeValue(string namespaceUri, string name) => (string)_element.Attribute(XName.Get(name, namespaceUri ?? ""));
        }
    }
}
