/*
 * Shows image files as a grid of small thumbnails in a RecyclerView and reports which one was
 * tapped. The adapter keeps the caller's list of file paths. OnCreateViewHolder inflates a row and
 * wraps it in MyView together with the adapter's OnClick callback. OnBindViewHolder then loads the
 * file at each position into that row's image.
 */
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using MvvmCross.Plugins.Color;
using MvvmCross.Plugins.Location;
using MvvmCross.Plugins.Messenger;
using System;
using Android.Content.Res;
namespace CynoRex.Droid.Views
{
    public class EditAddReportsImageAdapter : RecyclerView.Adapter
    {

        Activity context;

        public event EventHandler<int> PhotoItemClick;
        List<string> items = new List<string>();
        int itemBackground;

        public EditAddReportsImageAdapter(Activity _context, List<string> _items)
        {
            context = _context;
            // The list is stored by reference, so ItemCount reflects later changes the caller
            // makes to it.
            items = _items;
        }
        public override int ItemCount
        {
            get { return items.Count; }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {

            View row = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.adtitem_grid_image, parent, false);
            ImageView itemImage = row.FindViewById<ImageView>(Resource.Id.imageView1);

            MyView _yView = new MyView(row, OnClick) { Imgv_ = itemImage };
            return _yView;
        }

        private void OnClick(int position)
        {
            // If nothing is subscribed, the tap is dropped.
            if (PhotoItemClick != null)
                PhotoItemClick(this, position);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {

            MyView _gdHolder = holder as MyView;

            var x = items[position];

            try
            {
                    // This decodes the whole file, then scales and center-crops it to 70x70
                    // pixels.
                    Bitmap x2 = ThumbnailUtils.ExtractThumbnail(BitmapFactory.DecodeFile(x), 70, 70);
                    System.GC.Collect();
                    _gdHolder.Imgv_.SetImageBitmap(x2);

                   System.GC.Collect();
            }
            catch (Exception e)
            {
                e.ToString();
            }
        }

        public class MyView : RecyclerView.ViewHolder
        {
            public View view;
            public ImageView Imgv_;

            public MyView(View mview, Action<int> listener) : base(mview)
            {
                // The position is read when the row is clicked, not when the holder is created, so
                // a recycled holder reports the row it currently shows.
                mview.Click += (sender, e) => listener(base.Position);
                view = mview;

            }
        }


    }


}
