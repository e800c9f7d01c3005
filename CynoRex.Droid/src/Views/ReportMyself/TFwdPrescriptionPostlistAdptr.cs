/*
 * Binds forwarded prescriptions to a RecyclerView. OnCreateViewHolder inflates a two-text row and
 * caches both TextViews in a MyView holder. OnBindViewHolder then fills those TextViews for a
 * position, and ItemCount reports the list's size.
 */
using System.Collections.Generic;
using Android.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using CynoRex.Services.DataBase.Tables;

namespace CynoRex.Droid.Views.ReportMyself
{
    /// <summary>
    /// Shows the prescriptions forwarded in a post: each one's doctor and date.
    /// </summary>
    public class TFwdPrescriptionPostlistAdptr : RecyclerView.Adapter
    {
        List<fwdprescription> items = new List<fwdprescription>();

        public TFwdPrescriptionPostlistAdptr(Activity _context, List<fwdprescription> items)
        {
            // The caller's list is held, not copied, so the row count and rows follow any later
            // changes to it. It replaces the field's initial empty list.
            this.items = items;
        }

        public override int ItemCount
        {
            get { return items.Count; }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var v = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.fwdprescription_list_item, parent, false);
            return new MyView(v) { textone = v.FindViewById<TextView>(Resource.Id.textone), texttwo = v.FindViewById<TextView>(Resource.Id.texttwo) };
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var vh = holder as MyView;
            // Position 0 binds items[0]: textone gets the doctor's full name, and texttwo gets the
            // prescription date as stored text.
            vh.textone.Text = items[position].DoctorFullName;
            vh.texttwo.Text = items[position].DateOfPrescription;
        }

        public class MyView : RecyclerView.ViewHolder
        {
            public TextView textone;
            public TextView texttwo;

            public MyView(View mview) : base(mview)
            {
            }
        }
    }
}
