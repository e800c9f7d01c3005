/*
 * Binds a list of communication detail items to Android's built-in spinner dropdown row, one line
 * of text per item showing its CommunicationTypeName. A tap on a row goes through MyView, which
 * passes the holder's current position to OnClick, and OnClick raises ItemClick with that
 * position. A subscriber can then call Getitemposition to get the item behind the tapped row.
 */
using CynoRex.Models.WebApiModelAsync;
using System;
using System.Collections.Generic;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace CynoRex.Droid.Views
{
    
    public class CustomConsultationAdapter : RecyclerView.Adapter
    {
        public event EventHandler<int> ItemClick;
        List<ObjDoctorCommunicationDetailsList> items = new List<ObjDoctorCommunicationDetailsList>();
        Android.App.Activity mcontext;
        int itemBackground;
        public CustomConsultationAdapter(Android.App.Activity mcontext, List<ObjDoctorCommunicationDetailsList> items)
        {
            // Keeps the caller's list itself, not a copy, so later additions or removals by the
            // caller are what ItemCount and binding see.
            this.items = items;
            this.mcontext = mcontext;
        }

        public override int ItemCount
        {
            get
            {
                return items.Count;
            }
        }

        /// <summary>
        /// Ids are the row positions, so an item's id changes when rows before it are added or
        /// removed.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }
        public ObjDoctorCommunicationDetailsList Getitemposition(int position)
        {
            return items[position];
        }
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int position)
        {
            // The platform's spinner dropdown layout holds a single TextView with the platform id
            // Text1, which becomes the holder's Name.
            View itemView = mcontext.LayoutInflater.Inflate(Android.Resource.Layout.SimpleSpinnerDropDownItem, parent, false);
            // Get child views
            TextView Name = itemView.FindViewById<TextView>(Android.Resource.Id.Text1);
            var holder = new MyView(itemView, OnClick) { Name = Name};
            return holder;
        }
        void OnClick(int position)
        {
            if (ItemClick != null)
                ItemClick(this, position);
        }
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var myHolder = holder as MyView;
            var item = items[position];
            myHolder.Name.Text = item.CommunicationTypeName.ToString();
        }
        public class MyView : RecyclerView.ViewHolder
        {
            public View view;
            public TextView Name;
         
            public MyView(View mview, Action<int> listener) : base(mview)
            {
                // The position is read when the row is tapped, not when the holder is built, so a
                // reused holder reports its current row.
                mview.Click += (sender, e) => listener(base.Position);
                view = mview;
            }
        }
    }
}
