/*
 * Shows a list of image file paths as 70×70 thumbnails in a RecyclerView and reports taps by
 * position. OnCreateViewHolder inflates a row and hands the holder OnClick, which raises
 * PhotoItemClick with the tapped position. OnBindViewHolder decodes the file at each position into
 * the holder's ImageView.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;

namespace CynoRex.Droid.Views.Prescriptions
{
    public class PrescriptionPhotoSelectedImageAdaptersRecyclerView : RecyclerView.Adapter
    {
        Activity context;

        /// <summary>
        /// The constructor replaces this with the caller's list, so the adapter reads that same
        /// list object.
        /// </summary>
        List<string> items = new List<string>();

        public event EventHandler<int> PhotoItemClick;
        public PrescriptionPhotoSelectedImageAdaptersRecyclerView(Activity _context, List<string> items)
        {
            context = _context;
            context = _context;
            this.items = items;
        }

        public override int ItemCount
        {
            get { return items.Count; }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.prescription_photo_Image_Adapter_For_RecyclerView, parent, false);

            var imgv_ = itemView.FindViewById<ImageView>(Resource.Id.image);

            MyView view = new MyView(itemView, OnClick) {Imgv_=imgv_ };
            return view;
        }

        void OnClick(int position)
        {
            // With no subscribers, a tap is ignored.
            if (PhotoItemClick != null)
                PhotoItemClick(this, position);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            MyView myHolder = holder as MyView;

            var image = items[position];

            GC.Collect();
            // Decodes the full file, then scales and center-crops it to 70×70 pixels.
            Bitmap thumbnail = ThumbnailUtils.ExtractThumbnail(BitmapFactory.DecodeFile(image), 70, 70);
            GC.Collect();
            myHolder.Imgv_.SetImageBitmap(thumbnail);
            GC.Collect();
        }

        public class MyView : RecyclerView.ViewHolder
        {
            public View view;

            public ImageView Imgv_;

            public MyView(View mview, Action<int> listener) : base(mview)
            {
                // The position is read when the tap happens rather than when the row is bound, so
                // a recycled holder reports the row it currently shows.
                mview.Click += (sender, e) => listener(base.Position);

                view = mview;
            }
        }
    }
}
