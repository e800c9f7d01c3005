/*
 * Supplies a RecyclerView with one thumbnail row per rnphotopost in the caller's list, showing
 * each item's local thumbnail file or an error drawable. Each holder created here wires its row's
 * click to OnClick, which reports the adapter position to PhotoItemClick subscribers. The list is
 * stored by reference, so ItemCount and binding reflect its contents whenever the view asks.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Android.Net;
using CynoRex.Services.DataBase.Tables;

namespace CynoRex.Droid.Views
{
    public class RNPostPhotoImageSliderAdapter : RecyclerView.Adapter
    {
        Activity context;
        int itemBackground;
        /// <summary>
        /// Raised with the adapter position of the tapped row; with no subscribers, taps are simply
        /// ignored.
        /// </summary>
        public event EventHandler<int> PhotoItemClick;
        List<rnphotopost> items = new List<rnphotopost>();

        public RNPostPhotoImageSliderAdapter(Activity _context, List<rnphotopost> items)
        {
            context = _context;
            context = _context;
            this.items = items;
        }

        public override int ItemCount
        {
            get
            {
                return items.Count;
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int position)
        {
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.row_rnpost_photothumbnail, parent, false);
            var imagevw = itemView.FindViewById<ImageView>(Resource.Id.imgvw_slider);
            // The holder captures the OnClick method rather than the event, so subscribers added
            // after holders exist still receive clicks.
            MyView view = new MyView(itemView, OnClick) { Imgv_ = imagevw };
            return view;
        }

        void OnClick(int position)
        {
            if (PhotoItemClick != null)
                PhotoItemClick(this, position);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var myHolder = holder as MyView;

            rnphotopost item = items[position];

            try
            {
                // A null or empty path skips URI parsing and shows the error drawable instead.
                if (item.photothumbnaillocalfilepath != null && item.photothumbnaillocalfilepath.Length > 0 && item.photothumbnaillocalfilepath != "")
                {
                    myHolder.Imgv_.SetImageURI(Android.Net.Uri.Parse(item.photothumbnaillocalfilepath));
                }
                else
                {
                    myHolder.Imgv_.SetImageResource(Resource.Drawable.bg_imageurl_error);
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
                myHolder.Imgv_.SetImageResource(Resource.Drawable.bg_imageurl_error);
            }
        }

        public class MyView : RecyclerView.ViewHolder
        {
            public View view;
            public ImageView Imgv_;
            public MyView(View mview, Action<int> listener) : base(mview)
            {
                // The position is read when the click happens, not when the holder is created,
                // because recycled holders are rebound to other rows.
                mview.Click += (sender, e) => listener(base.Position);
                view = mview;
            }
        }
    }
}
