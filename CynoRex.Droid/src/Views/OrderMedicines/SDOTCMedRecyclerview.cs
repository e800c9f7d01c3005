/*
 * Fills a RecyclerView with one row per medicine in a pharmacy delivery, showing name, quantity,
 * unit price, total and remarks. Once an order is confirmed with changed quantities, it also shows
 * the pharmacy's substitute quantity beside the struck-through prescribed one. OnCreateViewHolder
 * inflates the row and caches its views in MyView. OnBindViewHolder picks one of two display modes
 * from the first entry of the shared static MedicineDeliveriesProfileView.SDpharmacyDetails, so
 * that list must hold at least one entry before any row is bound. Because GetItemViewType returns
 * the position, each row gets its own view type and holder.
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
using Java.Lang;

namespace CynoRex.Droid.Views.OrderMedicines
{

	public class SDOTCMedRecyclerview : RecyclerView.Adapter
	{
		Activity _context;
		List<mrpharmadeliverymedresp> items = new List<mrpharmadeliverymedresp>();

		public SDOTCMedRecyclerview(Activity context, List<mrpharmadeliverymedresp> _items)
		{
			 _context = context;
			// The caller's list is kept by reference; changes to it need an adapter notify call
			// before they appear.
			items = _items;
		}

		public override int ItemCount
		{
			get
			{
				return items.Count;
			}
		}

		/// <summary>
		/// Returning the position makes every row a distinct view type. The RecyclerView then
		/// reuses a holder only for the row position it was created for, so visibility and colour
		/// set while binding one row do not move to a different row.
		/// </summary>
		public override int GetItemViewType(int position)
		{
			return position;
		}

		/// <summary>
		/// The second argument is the view type, which here equals the row position.
		/// </summary>
		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int position)
		{
			View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.yourmed_items, parent, false);
			try
			{
				var PresMedName = itemView.FindViewById<TextView>(Resource.Id.tv_med_name);
				var PresQuantityUOM = itemView.FindViewById<TextView>(Resource.Id.tv_av_qt);
				var AlternateMedName = itemView.FindViewById<TextView>(Resource.Id.tv_st_med_name);
				var AlternateQuantityUOM = itemView.FindViewById<TextView>(Resource.Id.tv_st_av_qt);
				var PricePerUom = itemView.FindViewById<TextView>(Resource.Id.PricePerUOM);
				var TotalPrice = itemView.FindViewById<TextView>(Resource.Id.TotalMedPrice);
				var Remarks = itemView.FindViewById<TextView>(Resource.Id.RemarkText);
				var AlternateMedLayout = itemView.FindViewById<LinearLayout>(Resource.Id.alternatemedslayout);
				var ChangeBtn = itemView.FindViewById<LinearLayout>(Resource.Id.changebutton);
				var MedPriceLayout = itemView.FindViewById<LinearLayout>(Resource.Id.medpricelayout);
				var RemarkLayout = itemView.FindViewById<LinearLayout>(Resource.Id.Remarkslayout);
				// The alternate row and change button start hidden; binding shows the alternate
				// row only when a branch below asks for it.
				AlternateMedLayout.Visibility = ViewStates.Gone;
				ChangeBtn.Visibility = ViewStates.Gone;
				return new MyView(itemView) {
					PresMedName = PresMedName, PresQuantityUOM = PresQuantityUOM, AlternateMedName = AlternateMedName,
					AlternateQuantityUOM = AlternateQuantityUOM, AlternateMedLayout = AlternateMedLayout, ChangeBtn = ChangeBtn,
					MedPriceLayout = MedPriceLayout, PricePerUom = PricePerUom, TotalPrice = TotalPrice, Remarks = Remarks, RemarkLayout = RemarkLayout
				};
			}
			catch (System.Exception ex)
			{
				// If a lookup returns null, setting its Visibility throws, and after this catch
				// the method returns null.
				ex.Message.ToString();
			}
			return null;

		}

		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			var holders = holder as MyView;
			// Confirmed orders with changed quantities show the prescribed medicine and its
			// alternate. Any other status, or no quantity change, takes the else branch and shows
			// the SD fields instead.
			if (MedicineDeliveriesProfileView.SDpharmacyDetails[0].Status == "Order Confirmed" && MedicineDeliveriesProfileView.SDpharmacyDetails[0].IsQuantityChanged)
			{
				var item = items[position];
				holders.AlternateMedLayout.Visibility = ViewStates.Gone;
				holders.PresMedName.Text = items[position].MedicineName;
				// Quantity and unit are joined by a space, so 10 and "Tablets" give "10 Tablets".
				holders.PresQuantityUOM.Text = items[position].Quantity + " " + items[position].QuantityUOMName;
				holders.AlternateMedName.Text = items[position].AlternateMedicineName;
				holders.AlternateQuantityUOM.Text = items[position].AlternateQuantity + " " + items[position].AlternateQuantityUOMName;
				try
				{
					if (item.PricePerUOM.ToString() != null)
					{
						// The rupee sign is prefixed to the value's default text, so a unit price
						// of 12.5 shows as "₹ 12.5".
						holders.PricePerUom.Text = "₹ " + item.PricePerUOM;
					}
				}
				catch (System.Exception ex)
				{
					ex.ToString();
				}

				try
				{
					if (item.TotalMedPrice.ToString() != null)
					{
						holders.TotalPrice.Text = "₹ " + item.TotalMedPrice;
					}
				}
				catch (System.Exception ex)
				{
					ex.ToString();
				}

				// A zero unit price and a zero total mark the medicine as unavailable. The
				// alternate row then shows only a red "Not Available", and the price row is
				// hidden.
				if (item.PricePerUOM == 0 && item.TotalMedPrice == 0)
				{
					// Alternat Layout is Visible
					holders.AlternateMedLayout.Visibility = ViewStates.Visible;
					holders.AlternateMedName.Visibility = ViewStates.Gone;
					holders.MedPriceLayout.Visibility = ViewStates.Gone;
					holders.AlternateQuantityUOM.SetTextColor(Android.Graphics.Color.ParseColor("#e5294a"));
					holders.AlternateQuantityUOM.Text = "Not Available";
				}

				// The remarks row is hidden explicitly when there is no text, so an empty remark
				// leaves no blank space.
				if (item.Remarks != null && item.Remarks.ToString() != "")
				{
					holders.RemarkLayout.Visibility = ViewStates.Visible;
					holders.Remarks.Text = item.Remarks;
				}
				else
				{
					holders.RemarkLayout.Visibility = ViewStates.Gone;
				}


				// Both outer branches and both RemainingQuantity cases make the same changes, so
				// the result depends only on AlternateAvailabilityQuantity being true. This runs
				// after the unavailable check, so a zero-priced item with that flag has its "Not
				// Available" text replaced by the alternate quantity, still in red.
				if (items[position].AlternateAvailability && items[position].AlternateAvailabilityQuantity)
				{
					if (items[position].RemainingQuantity != 0)
					{
						// Medication Alternat Qty is Not 0
						holders.AlternateMedLayout.Visibility = ViewStates.Visible;
						holders.PresQuantityUOM.Text = items[position].Quantity + " " + items[position].QuantityUOMName;
						// Assigning PaintFlags replaces any other paint flags on this text view
						// with strike-through alone.
						holders.PresQuantityUOM.PaintFlags = Android.Graphics.PaintFlags.StrikeThruText;
						holders.PresQuantityUOM.SetTextColor(Android.Graphics.Color.ParseColor("#e5294a"));
						// An AlternateQuantity of 5 with unit "Strips" reads "5 Strips" beside the
						// struck-through prescribed amount.
						holders.AlternateQuantityUOM.Text = items[position].AlternateQuantity + " " + items[position].AlternateQuantityUOMName;
					}
					else if (items[position].RemainingQuantity == 0)
					{
						// Medication Alternat Qty is 0
						holders.AlternateMedLayout.Visibility = ViewStates.Visible;
						holders.PresQuantityUOM.Text = items[position].Quantity + " " + items[position].QuantityUOMName;
						holders.PresQuantityUOM.PaintFlags = Android.Graphics.PaintFlags.StrikeThruText;
						holders.PresQuantityUOM.SetTextColor(Android.Graphics.Color.ParseColor("#e5294a"));
						holders.AlternateQuantityUOM.Text = items[position].AlternateQuantity + " " + items[position].AlternateQuantityUOMName;
					}
				}
				else if (items[position].AlternateAvailability == false && items[position].AlternateAvailabilityQuantity)
				{
					if (items[position].RemainingQuantity != 0)
					{
						// Medication Alternat Qty is Not 0
						holders.AlternateMedLayout.Visibility = ViewStates.Visible;
						holders.PresQuantityUOM.Text = items[position].Quantity + " " + items[position].QuantityUOMName;
						holders.PresQuantityUOM.PaintFlags = Android.Graphics.PaintFlags.StrikeThruText;
						holders.PresQuantityUOM.SetTextColor(Android.Graphics.Color.ParseColor("#e5294a"));
						holders.AlternateQuantityUOM.Text = items[position].AlternateQuantity + " " + items[position].AlternateQuantityUOMName;
					}
					else if (items[position].RemainingQuantity == 0)
					{
						// Medication Alternat Qty is 0
						holders.AlternateMedLayout.Visibility = ViewStates.Visible;
						holders.PresQuantityUOM.Text = items[position].Quantity + " " + items[position].QuantityUOMName;
						holders.PresQuantityUOM.PaintFlags = Android.Graphics.PaintFlags.StrikeThruText;
						holders.PresQuantityUOM.SetTextColor(Android.Graphics.Color.ParseColor("#e5294a"));
						holders.AlternateQuantityUOM.Text = items[position].AlternateQuantity + " " + items[position].AlternateQuantityUOMName;
					}
				}
			}
			else
			{
				var item = items[position];
				// In this mode both the prescribed and alternate text views get the SD name and SD
				// quantity text. The alternate row stays hidden unless the unavailable check below
				// shows it.
				holders.PresMedName.Text = items[position].SDMedicineName;
				holders.PresQuantityUOM.Text = items[position].SDQuantityUOMName;
				holders.AlternateMedName.Text = items[position].SDMedicineName;
				holders.AlternateQuantityUOM.Text = items[position].SDQuantityUOMName;
				holders.AlternateMedLayout.Visibility = ViewStates.Gone;

				try
				{
					if (item.PricePerUOM.ToString() != null)
					{
						holders.PricePerUom.Text = "₹ " + item.PricePerUOM;
					}
				}
				catch (System.Exception ex)
				{
					ex.ToString();
				}

				try
				{
					if (item.TotalMedPrice.ToString() != null)
					{
						holders.TotalPrice.Text = "₹ " + item.TotalMedPrice;
					}
				}
				catch (System.Exception ex)
				{
					ex.ToString();
				}

				// The same zero-price test as in the confirmed branch; it is the only step here
				// that can make the alternate row visible.
				if (item.PricePerUOM == 0 && item.TotalMedPrice == 0)
				{
					// Alternat Layout is Visible
					holders.AlternateMedLayout.Visibility = ViewStates.Visible;
					holders.AlternateMedName.Visibility = ViewStates.Gone;
					holders.MedPriceLayout.Visibility = ViewStates.Gone;
					holders.AlternateQuantityUOM.SetTextColor(Android.Graphics.Color.ParseColor("#e5294a"));
					holders.AlternateQuantityUOM.Text = "Not Available";
				}
				if (item.Remarks != null && item.Remarks.ToString() != "")
				{
					holders.RemarkLayout.Visibility = ViewStates.Visible;
					holders.Remarks.Text = item.Remarks;
				}
				else
				{
					holders.RemarkLayout.Visibility = ViewStates.Gone;
				}
			}

		}

		/// <summary>
		/// Holds the row's views, found once in OnCreateViewHolder, so binding sets text and
		/// visibility without searching the layout again.
		/// </summary>
		public class MyView : RecyclerView.ViewHolder
		{
			public View view { get; private set; }
			public TextView PresMedName { get; set; }
			public TextView PresQuantityUOM { get; set; }
			public TextView AlternateMedName { get; set; }
			public TextView AlternateQuantityUOM { get; set; }
			public TextView PricePerUom { get; set; }
			public TextView TotalPrice { get; set; }
			public TextView Remarks { get; set; }
			public LinearLayout AlternateMedLayout { get; set; }
			public LinearLayout MedPriceLayout { get; set; }
			public LinearLayout RemarkLayout { get; set; }
			public LinearLayout ChangeBtn { get; set; }

			public MyView(View mview) : base(mview)
			{
				view = mview;
			}
		}
	}
}
