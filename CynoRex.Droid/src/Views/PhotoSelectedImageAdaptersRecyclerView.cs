/*
 * Turns a list of photo file paths into a horizontal strip of 70 by 70 thumbnails and reports taps
 * by list position through PhotoItemClick. The adapter keeps the caller's list object itself, so a
 * change to that list shows up once the RecyclerView binds again.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;
using Android.Support.V7.Widget;
using Android.Graphics;
using Android.Media;
using Android.Content;

namespace CynoRex.Droid.Views
{
    public class PhotoSelectedImageAdaptersRecyclerView : RecyclerView.Adapter
    {

        private Android.App.Activity context;

        public event EventHandler<int> PhotoItemClick;
        int itemBackground;
        private List<string> items = new List<string>();
        public PhotoSelectedImageAdaptersRecyclerView(Android.App.Activity _context, List<string> items)
        {
            this.context = _context;
            context = _context;
            this.items = items;
        }

        public override int ItemCount
        {
            get { return items.Count; }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.photo_listview_gvi, parent, false);
            ImageView Img_v = view.FindViewById<ImageView>(Resource.Id.alb_menu_img);
            // The click listener is given to the holder once, when the holder is created, rather
            // than on each bind.
            return new MyView(view, OnClick) { Imgv_ = Img_v };
        }

        /// <summary>
        /// Raises the event only when someone subscribed; otherwise a tap does nothing.
        /// </summary>
        void OnClick(int position)
        {
            if (this.PhotoItemClick != null)
            {
                this.PhotoItemClick(this, position);
            }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            MyView vh = holder as MyView;
            var folderweb = items[position];
            try
            {
                // Decodes the whole file and then shrinks it; if this throws, the holder keeps
                // whatever image it showed before.
                var myBitmap = ThumbnailUtils.ExtractThumbnail(BitmapFactory.DecodeFile(folderweb), 70, 70);
                System.GC.Collect();
                vh.Imgv_.SetImageBitmap(myBitmap);
                System.GC.Collect();
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }

        public class MyView : RecyclerView.ViewHolder
        {
            public View view;
            public ImageView Imgv_;
            public MyView(View mview, Action<int> listener) : base(mview)
            {
                // The position is read when the tap happens, so a holder that was recycled reports
                // the item it shows now.
                mview.Click += (sender, e) => listener(base.Position);
                view = mview;
            }
        }

    }
}
