/*
 * Displays prescription photos stored on the device in a RecyclerView, one per row, and forwards
 * row taps through PhotoItemClick as the row index. Rows are inflated in OnCreateViewHolder with a
 * click hook that calls OnClick. OnBindViewHolder loads the file at half resolution and resizes it
 * to 950 by 800. It uses the placeholder drawable for an empty path or any decoding error.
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

	public class PrescriptionimageAdapter : RecyclerView.Adapter
	{
		// Event handler for item clicks:
		public event EventHandler<int> PhotoItemClick;
		private MedicineDeliveriesProfileView mcontext;
		public override int ItemCount
		{
			get
			{
				return items.Count;
			}
		}

		List<PrescriptionImagesinDelivery> items = new List<PrescriptionImagesinDelivery>();

		public PrescriptionimageAdapter(MedicineDeliveriesProfileView mcontext, List<PrescriptionImagesinDelivery> prescImagesinDelivery)
		{
			this.mcontext = mcontext;
			// The list is held by reference, not copied, so ItemCount and binding read its current
			// contents; the adapter must be notified after it changes.
			items = prescImagesinDelivery;
		}

		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			var holders = holder as MyView;
			var item = items[position];

			try
			{
				// For a null path the Length access throws first, and the outer catch below shows
				// the placeholder.
				if (item.photoImagelocalfilepath.Length > 0 && item.photoImagelocalfilepath != null && item.photoImagelocalfilepath != "")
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

						// These options are passed to DecodeFile, so the file is decoded at
						// half size.
						options.InJustDecodeBounds = false;
						options.InTempStorage = new byte[16 * 1024];
						GC.Collect();
						GC.Collect();
						// A sample size of 2 halves each side, so a 3000 by 2000 file decodes to
						// 1500 by 1000.
						Bitmap bitmap = BitmapFactory.DecodeFile(item.photoImagelocalfilepath, options);

						// Stretches to exactly 950 by 800 without filtering; a 1500 by 1000 decode
						// is scaled by about 0.63 across but 0.8 down.
						Bitmap bitmapConverted = Bitmap.CreateScaledBitmap(bitmap, 950, 800, false);

						holders.Imgv_.SetImageBitmap(bitmapConverted);
						GC.Collect();
					}
					catch (Exception ex)
					{
						// Any failure while decoding, scaling or setting the bitmap falls back to
						// the placeholder image.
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

		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.prescriptionimage_layout, parent, false);
			var ImageView_ = (ImageView)itemView.FindViewById(Resource.Id.LargePhotoImgv);
			// The image view is looked up once here and cached on the holder for every later bind.
			return new MyView(itemView, OnClick) { Imgv_ = ImageView_ };
		}

		void OnClick(int position)
		{
			// The sender is this adapter and the argument is the row's index into items.
			if (PhotoItemClick != null)
				PhotoItemClick(this, position);
		}

		public class MyView : RecyclerView.ViewHolder
		{
			public View view { get; private set; }
			public ImageView Imgv_ { get; set; }

			public MyView(View mview, Action<int> listener) : base(mview)
			{
				// Position is read when the tap happens, not when the holder is built, so reused
				// holders report their current row.
				mview.Click += (sender, e) => listener(base.Position);
				view = mview;
			}
		}
	}
}
