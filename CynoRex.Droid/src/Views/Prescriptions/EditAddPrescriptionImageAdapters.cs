/*
 * Shows a list of image file paths as 70 by 70 thumbnails in a RecyclerView and reports which one
 * was tapped. OnCreateViewHolder inflates a cell and gives its holder OnClick as the click
 * listener, so a tap raises PhotoItemClick with the holder's position. OnBindViewHolder decodes
 * the file at that position and puts its thumbnail in the cell.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Graphics;
using Android.Media;
using Android.Support.V7.Widget;
using Android.Text.Method;
using Android.Views;
using Android.Widget;
using CynoRex.Core;

namespace CynoRex.Droid.Views.Prescriptions
{
    public class EditAddPrescriptionImageAdapters : RecyclerView.Adapter
    {
        public event EventHandler<int> PhotoItemClick;
        private List<string> items = new List<string>();
        Activity context;

        public EditAddPrescriptionImageAdapters(Activity _context, List<string> items)
        {
            context = _context; context = _context;
            // The caller's list is stored by reference, not copied, so ItemCount reads its current
            // Count.
            this.items = items;
        }

        public override int ItemCount
        {
            get { return items.Count; }
        }

      

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {

            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.griditem_EditAddPre, parent, false);
            var img1 = itemView.FindViewById<ImageView>(Resource.Id.editaddpre_imgv_);
            MyView vh1 = new MyView(itemView, OnClick) { Imgv_ = img1 };

            return vh1;
        }
        void OnClick(int position)
        {
            // With no subscribers, a tap is ignored.
            if (PhotoItemClick != null)
                PhotoItemClick(this, position);
        }
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var myHolder = holder as MyView;
            var item = items[position];
            GC.Collect();
            // The full image is decoded first, then scaled and centre-cropped to 70 by 70.
            Bitmap bitmap = ThumbnailUtils.ExtractThumbnail(BitmapFactory.DecodeFile(item), 70, 70);

            myHolder.Imgv_.SetImageBitmap(bitmap);
            GC.Collect();



        }

        public class MyView : RecyclerView.ViewHolder
        {
            public View view;
            public ImageView Imgv_;

            public MyView(View mview, Action<int> listener) : base(mview)
            {
                // Position is read when the tap happens, so a recycled holder reports the row it
                // currently shows.
                mview.Click += (sender, e) => listener(Position);
                view = mview;




            }
        }



    }
}
