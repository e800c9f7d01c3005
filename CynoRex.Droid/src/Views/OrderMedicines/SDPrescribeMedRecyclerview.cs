/*
 * Binds one RecyclerView row per medicine of a pharmacy delivery, with its name, quantity, unit
 * price, total and remarks. For an order confirmed with changed quantities it adds the pharmacy's
 * alternate quantity next to the struck-through prescribed quantity. Views are inflated and cached
 * in OnCreateViewHolder. OnBindViewHolder reads the first element of the static
 * MedicineDeliveriesProfileView.SDpharmacyDetails to choose its mode, so that list must be filled
 * before rows bind. GetItemViewType returns the position, which gives every row its own holder.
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
	public class SDPrescribeMedRecyclerview : RecyclerView.Adapter
	{
		Activity _context;
		List<mrpharmadeliverymedresp> items = new List<mrpharmadeliverymedresp>();

		public SDPrescribeMedRecyclerview(Activity context, List<mrpharmadeliverymedresp> _items)
		{			
			_context = context;
			// The list reference is stored as given, so later edits by the caller show up only
			// after the adapter is notified.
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
		/// With the position as view type, no two rows share a type. A holder is then only reused
		/// for its own position, and state left by an earlier bind stays with the same row.
		/// </summary>
		public override int GetItemViewType(int position)
		{			
			return position;
		}

		/// <summary>
		/// The parameter holds the view type, which GetItemViewType made equal to the row position.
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
				// The alternate row and change button start hidden; binding makes the alternate
				// row visible only in the cases below.
				AlternateMedLayout.Visibility = ViewStates.Gone;
				ChangeBtn.Visibility = ViewStates.Gone;
				return new MyView(itemView) { PresMedName = PresMedName, PresQuantityUOM = PresQuantityUOM, AlternateMedName = AlternateMedName, 
					AlternateQuantityUOM = AlternateQuantityUOM,AlternateMedLayout=AlternateMedLayout, ChangeBtn=ChangeBtn,
					MedPriceLayout=MedPriceLayout, PricePerUom=PricePerUom, TotalPrice=TotalPrice, Remarks=Remarks, RemarkLayout=RemarkLayout};
			}
			catch (System.Exception ex)
			{
				// A null lookup makes the Visibility assignment throw; the exception is swallowed
				// here and null is returned.
				ex.Message.ToString();
			}
			return null;

		}

		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			var holders = holder as MyView;
			// Only a confirmed order whose quantities changed uses MedicineName and the alternate
			// fields. Every other state falls to the else branch, which shows the SD fields.
			if(MedicineDeliveriesProfileView.SDpharmacyDetails[0].Status== "Order Confirmed" 
				&& MedicineDeliveriesProfileView.SDpharmacyDetails[0].IsQuantityChanged)
			{
				var item = items[position];				
				holders.AlternateMedLayout.Visibility = ViewStates.Gone;	
				holders.PresMedName.Text = items[position].MedicineName;
				// The quantity and its unit are separated by a space, so 2 and "Bottles" show as
				// "2 Bottles".
				holders.PresQuantityUOM.Text = items[position].Quantity + " " + items[position].QuantityUOMName;
				holders.AlternateMedName.Text = items[position].AlternateMedicineName;
				holders.AlternateQuantityUOM.Text = items[position].AlternateQuantity + " " + items[position].AlternateQuantityUOMName;
				try
				{
					if (item.PricePerUOM.ToString() != null)
					{
						// The value is shown after a rupee sign in its default text form, so 45
						// shows as "₹ 45".
						holders.PricePerUom.Text = "₹ " + item.PricePerUOM;
					}
				}
				catch(System.Exception ex)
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

				// When both the unit price and the total are zero, the item is treated as
				// unavailable. Only a red "Not Available" appears in the alternate row, and the
				// price row is hidden.
				if (item.PricePerUOM == 0 && item.TotalMedPrice == 0)
				{
					// Alternat Layout is Visible
					holders.AlternateMedLayout.Visibility = ViewStates.Visible;
					holders.AlternateMedName.Visibility = ViewStates.Gone;
					holders.MedPriceLayout.Visibility = ViewStates.Gone;
					holders.AlternateQuantityUOM.SetTextColor(Android.Graphics.Color.ParseColor("#e5294a"));
					holders.AlternateQuantityUOM.Text = "Not Available";
				}

				// The remarks row appears only for a non-null, non-empty remark and is hidden
				// otherwise.
				if (item.Remarks != null && item.Remarks.ToString() != "")
				{
					holders.RemarkLayout.Visibility = ViewStates.Visible;
					holders.Remarks.Text = item.Remarks;
				}
				else
				{
					holders.RemarkLayout.Visibility = ViewStates.Gone;
				}


				// Every branch below makes identical changes, so what counts is only that
				// AlternateAvailabilityQuantity is true. Because this follows the unavailable
				// check, a zero-priced item with that flag shows its alternate quantity in red
				// instead of "Not Available".
				if (items[position].AlternateAvailability && items[position].AlternateAvailabilityQuantity)
				{
					if (items[position].RemainingQuantity != 0)
					{
						// Medication Alternat Qty is Not 0
						holders.AlternateMedLayout.Visibility = ViewStates.Visible;
						holders.PresQuantityUOM.Text = items[position].Quantity + " " + items[position].QuantityUOMName;
						// This assignment sets strike-through as the only paint flag, clearing any
						// others on the view.
						holders.PresQuantityUOM.PaintFlags = Android.Graphics.PaintFlags.StrikeThruText;
						holders.PresQuantityUOM.SetTextColor(Android.Graphics.Color.ParseColor("#e5294a"));
						// An AlternateQuantity of 3 with unit "Tablets" shows "3 Tablets" under
						// the struck-through prescribed amount.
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
				// Here the prescribed and alternate text views both receive the SD name and SD
				// quantity text. The alternate row is hidden unless the zero-price test below
				// reveals it.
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

				// This repeats the zero-price test from the confirmed branch and is the only step
				// here that shows the alternate row.
				if (item.PricePerUOM == 0 && item.TotalMedPrice == 0)
				{
					// Alternat Layout is Visible
					holders.AlternateMedLayout.Visibility = ViewStates.Visible;
					holders.AlternateMedName.Visibility = ViewStates.Gone;
					holders.MedPriceLayout.Visibility = ViewStates.Gone;
					holders.AlternateQuantityUOM.SetTextColor(Android.Graphics.Color.ParseColor("#e5294a"));
					holders.AlternateQuantityUOM.Text = "Not Available";
				}

				if(item.Remarks != null && item.Remarks.ToString()!="")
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
		/// Caches the row's text views and layouts looked up at creation, so each bind changes them
		/// directly.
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
