/*
 * RecyclerView adapter that shows one thumbnail ImageView for each photopost in a list. Each
 * holder forwards taps on its item view to OnClick, which raises PhotoItemClick with the item's
 * position.
 */
using System;
using System.Collections.Generic;
using Android.Views;
using Android.Widget;
using Android.Support.V7.Widget;
using Android.App;
using CynoRex.Services.DataBase.Tables;

namespace CynoRex.Droid.Views
{
    public class TodayPostPhotoImageSliderAdapter:RecyclerView.Adapter
    {
        Activity context;
        private int itemBackground;
        public event EventHandler<int> PhotoItemClick;
        /// <summary>
        /// The constructor replaces this list with the caller's list, so later changes the caller
        /// makes to that list are the ones ItemCount and binding see.
        /// </summary>
        List<photopost> items = new List<photopost>();

		public TodayPostPhotoImageSliderAdapter(Activity _context, List<photopost> items)
		{
            context = _context;
             
			context = _context;
			this.items = items;
		}
		public override int ItemCount
		{
			get {
                return items.Count;
			}
		}
		/// <summary>
		/// The int argument is RecyclerView's view type, not a position, and it is not used; every
		/// item gets the same layout.
		/// </summary>
		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int position)
		{
			View itemview = LayoutInflater.From((parent).Context).Inflate(Resource.Layout.TodayPostImageSliderItemProperty, parent, false);
            var imgv = itemview.FindViewById<ImageView>(Resource.Id.photoimge);
			MyView holder = new MyView(itemview, OnClick) { Imgv_ = imgv };
            return holder;
		}

		/// <summary>
		/// With no subscribers, the tap is dropped.
		/// </summary>
		void OnClick(int position)
		{
			if (PhotoItemClick != null)
			{
				PhotoItemClick(this, position);
			}
		}
		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			MyView view = holder as MyView;
			photopost item = items[position];
			try
			{
				// A non-empty path is loaded as a URI. An empty path takes the else branch and
				// shows the folder icon. A null path throws on the Length read, and the catch
				// shows the folder icon.
				if (item.photothumbnaillocalfilepath.Length > 0 && item.photothumbnaillocalfilepath != null && item.photothumbnaillocalfilepath != "")
				{
					view.Imgv_.SetImageURI(Android.Net.Uri.Parse(item.photothumbnaillocalfilepath));
                   
                }
				else
				{
					view.Imgv_.SetImageResource(Resource.Drawable.folder_icnn);
				}
			}
			catch(Exception ex)
			{
                ex.ToString();
				view.Imgv_.SetImageResource(Resource.Drawable.folder_icnn);
			}
			



		}

		public class MyView : RecyclerView.ViewHolder
		{
			public View view;
			public ImageView Imgv_;
			public MyView(View mview,Action<int> listener) : base(mview)
			{
				// Position is read when the click happens, so the reported index follows the
				// holder after it is rebound to another item.
				mview.Click += (sender, e) => listener(Position);
				view = mview  ;
			}
		}


    }
}
