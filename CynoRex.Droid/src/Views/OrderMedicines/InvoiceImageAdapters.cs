/*
 * Shows invoice photos stored on the device in a RecyclerView, one image per row, and reports taps
 * as the tapped row's index. OnCreateViewHolder inflates the row and wires its click to OnClick,
 * which raises PhotoItemClick. OnBindViewHolder decodes that row's file at half resolution and
 * stretches it to 950 by 800 pixels. It shows a placeholder drawable when the path is empty or
 * decoding fails.
 */
using Android.App;
using Android.Content;
using Android.Media;
using Android.Net;
using Android.Provider;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Android.Text;
using Android.Support.V7.Widget;
using CynoRex.Services.DataBase.Tables;
using System.Collections.Generic;
using System;
using MvvmCross.Platform;
using static Android.Widget.ExpandableListView;

namespace CynoRex.Droid.Views.OrderMedicines
{

	public class InvoiceImageAdapters : RecyclerView.Adapter
	{
		// Event handler for item clicks:
		public event EventHandler<int> PhotoItemClick;
		Activity context;

		List<mrinvoicedetails> items = new List<mrinvoicedetails>();
		int itemBackground;

		public InvoiceImageAdapters(Activity _context, List<mrinvoicedetails> items)
		{
			context = _context;			
			context = _context;
			// The caller's list is kept by reference, so rows reflect whatever it holds when the
			// RecyclerView asks; after changing it the adapter must be notified to redraw.
			this.items = items;
		}

		

		public override int ItemCount
		{
			get
			{
				return items.Count;
			}
		}

		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{

			View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.prescriptionimage_layout, parent, false);
			var ImageView_ = (ImageView)itemView.FindViewById(Resource.Id.LargePhotoImgv);
			// The holder keeps the image view found here, so binding does not search the layout
			// again.
			return new MyView(itemView, OnClick) { Imgv_ = ImageView_ };

		}

		void OnClick(int position)
		{
			// Subscribers receive the adapter as sender and the row's index into items.
			if (PhotoItemClick != null)
				PhotoItemClick(this, position);
		}

		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			var holders = holder as MyView;
			var item = items[position];

			try
			{
				// A null path throws at the Length check before the other tests run, and the outer
				// catch then shows the placeholder.
				if (item.photolargelocalfilepath.Length > 0 && item.photolargelocalfilepath != null && item.photolargelocalfilepath != "")
				{
					try
					{
						GC.Collect();
						// Resize Image Programtically Start..........
						BitmapFactory.Options options = new BitmapFactory.Options()
						{
							InJustDecodeBounds = true,
							InSampleSize = 2
						};

						// These options are handed to DecodeFile, so the image is loaded
						// subsampled.
						options.InJustDecodeBounds = false;
						options.InTempStorage = new byte[16 * 1024];
						GC.Collect();
						GC.Collect();
						// With a sample size of 2, a 4000 by 3000 photo decodes to 2000 by 1500, a
						// quarter of the pixels.
						Bitmap bitmap = BitmapFactory.DecodeFile(item.photolargelocalfilepath, options);

						// The target is a fixed 950 by 800 whatever the aspect ratio, with
						// filtering off.
						Bitmap bitmapConverted = Bitmap.CreateScaledBitmap(bitmap, 950, 800, false);
						// CreateScaledBitmap returns the source itself when the size already
						// matches, so the source is recycled only when a new bitmap was made; the
						// displayed one stays usable.
						if (bitmapConverted != bitmap)
							bitmap.Recycle();

						holders.Imgv_.SetImageBitmap(bitmapConverted);
						GC.Collect();
					}
					catch (Exception ex)
					{
						// Any exception thrown while decoding or scaling, such as for a file that
						// cannot be read, ends here and shows the placeholder.
						ex.Message.ToString();
						GC.Collect();
						holders.Imgv_.SetImageResource(Resource.Drawable.Productimagephotonotavailablebig);
						GC.Collect();
					}

				}
				else
				{
					GC.Collect();
					holders.Imgv_.SetImageResource(Resource.Drawable.Productimagephotonotavailablebig);
					GC.Collect();
				}
			}
			catch (Exception ex)
			{
				GC.Collect();				
				holders.Imgv_.SetImageResource(Resource.Drawable.Productimagephotonotavailablebig);
				GC.Collect();
			}
		}

		public class MyView : RecyclerView.ViewHolder
		{
			public View view { get; private set; }
			public ImageView Imgv_ { get; set; }

			public MyView(View mview, Action<int> listener) : base(mview)
			{
				// The position is read at click time, so a recycled holder reports the row it
				// currently shows.
				mview.Click += (sender, e) => listener(base.Position);
				view = mview;
			}
		}
	}
}
