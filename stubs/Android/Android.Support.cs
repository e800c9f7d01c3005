// Stand-in for the Android Support libraries of Xamarin.Android: RecyclerView (which binds a view holder for every item of its
// adapter, as if all were on screen), SwipeRefreshLayout and FileProvider. Nothing is drawn.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;

namespace Android.Support.V7.Widget
{
    public class RecyclerView : ViewGroup
    {
        private readonly List<ViewHolder> _holders = new List<ViewHolder>();
        private Adapter _adapter;
        private LayoutManager _layout;

        public RecyclerView(Context context) : base(context) { }

        public void SetAdapter(Adapter adapter)
        {
            if (_adapter != null) _adapter.Recycler = null;
            _adapter = adapter;
            if (adapter != null) adapter.Recycler = this;
            Bind();
        }

        public Adapter GetAdapter() => _adapter;

        public void SetLayoutManager(LayoutManager layout)
        {
            _layout = layout;
            Bind();
        }

        private bool _changed;

        /// <summary>Host side: the view holder bound to the item at the position, as on screen once changed data is laid out.</summary>
        public ViewHolder FindViewHolderForAdapterPosition(int position)
        {
            if (_changed) Bind();
            lock (_holders) return position >= 0 && position < _holders.Count ? _holders[position] : null;
        }

        /// <summary>Creates and binds a holder for each item; without a layout manager nothing is laid out, as on Android.</summary>
        internal void Bind()
        {
            lock (_holders)
            {
                _changed = false;
                _holders.Clear();
                RemoveAllViews();
                if (_adapter == null || _layout == null) return;
                for (int i = 0; i < _adapter.ItemCount; i++)
                {
                    var holder = _adapter.OnCreateViewHolder(this, _adapter.GetItemViewType(i));
                    holder.Position = i;
                    _adapter.OnBindViewHolder(holder, i);
                    _holders.Add(holder);
                    AddView(holder.ItemView);
                }
            }
        }

        public abstract class Adapter : Java.Lang.Object
        {
            internal RecyclerView Recycler { get; set; }

            public abstract int ItemCount { get; }

            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);

            public abstract void OnBindViewHolder(ViewHolder holder, int position);

            public virtual int GetItemViewType(int position) => 0;

            public virtual long GetItemId(int position) => -1;

            /// <summary>As on Android, the rows are bound again at the next layout pass, not at once: here when the host looks at them.</summary>
            public void NotifyDataSetChanged()
            {
                if (Recycler != null) Recycler._changed = true;
            }
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(View itemView) { ItemView = itemView; }

            public View ItemView { get; }

            public int Position { get; internal set; }
        }

        public abstract class LayoutManager : Java.Lang.Object { }
    }

    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public const int Horizontal = 0;
        public const int Vertical = 1;

        public LinearLayoutManager(Context context) : this(context, Vertical, false) { }

        public LinearLayoutManager(Context context, int orientation, bool reverseLayout) { }
    }
}

namespace Android.Support.V4.Widget
{
    public class SwipeRefreshLayout : ViewGroup
    {
        public SwipeRefreshLayout(Context context) : base(context) { }

        public event EventHandler Refresh;

        public bool Refreshing { get; set; }

        /// <summary>Host side: the user pulls the list down.</summary>
        public void PerformRefresh() => Refresh?.Invoke(this, EventArgs.Empty);
    }
}

namespace Android.Support.V4.Content
{
    public static class FileProvider
    {
        /// <summary>A content URI of the provider's authority for the file.</summary>
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file) =>
            Android.Net.Uri.Parse("content://" + authority + file.AbsolutePath);
    }
}
