/*
 * An Android RecyclerView adapter lists medicine timings for editing a schedule. Each row shows a
 * name, a 12-hour time and a checkbox. The constructor calls Data, which fills the static lists in
 * Medicines.RxTimingitems from ApiConstants and two database calls; ItemCount and OnBindViewHolder
 * then read those lists. Binding sorts the shared list by RxMasterTime and ticks matching rows on
 * first bind. Taps on the name or the time call methods of ScheduledMedicineEditView. Checkbox
 * changes are written back into the same static list through CheckedChangeListener, so any other
 * code reading these lists sees the user's choices.
 */
using Android.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using CynoRex;
using CynoRex.Droid.Views;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.Services.DataBase.MasterTables;
using CynoRex.Services.DataBase.Tables;
using System;
using System.Collections.Generic;
using System.Linq;
using static Android.Widget.CompoundButton;

namespace CynoRex.Droid.Views
{
    public class RxTimingsAdapterRecyclerEditView : RecyclerView.Adapter
    {
        /// <summary>
        /// Kept for the checkbox listener and for the click handlers, which cast it to
        /// ScheduledMedicineEditView; any other activity type makes a tap throw
        /// InvalidCastException.
        /// </summary>
        Activity activity;
        // Rows already bound once, so the chosen timings tick a row only on its first bind.
        HashSet<rxtimingsmaster> boundRows = new HashSet<rxtimingsmaster>();
        public RxTimingsAdapterRecyclerEditView(Activity activity)
        {
            this.activity = activity;
            // Data runs before the RecyclerView first asks for ItemCount, so the shared list is
            // filled by then.
            Data();
        }
        /// <summary>
        /// Builds the shared lists that this adapter reads. It first copies the chosen timings into
        /// RxtimingsItemsForTrue, then loads the standard timings and appends the user's
        /// own timings. When Refresh is set, the source is the checked list instead of the API
        /// list.
        /// </summary>
        public void Data()
        {
            List<addmedicinescheduleRxTimings> obrxlist = new List<addmedicinescheduleRxTimings>();
            if (ApiConstants.Refresh == true)
            {
                obrxlist = ApiConstants.ObjrxTimingsListChecked;
            }
            else
            {
                obrxlist = ApiConstants.RxTimingsListApiConstant;
            }
            if (obrxlist.Count > 0)
            {
                // Nothing here clears RxtimingsItemsForTrue, so each call to Data appends to what
                // it already holds.
                for (int i = 0; i < obrxlist.Count; i++)
                {
                    // A fresh object per entry is needed because the list stores references;
                    // reusing one object would make every entry show the last timing copied.
                    Medicines.RxTimingitems.ObjrxtimingslistForTrue = new rxtimingsmaster();
                    Medicines.RxTimingitems.ObjrxtimingslistForTrue.RxTimingIdP = obrxlist[i].MyRxTimingsId;
                    Medicines.RxTimingitems.ObjrxtimingslistForTrue.RxTimingId = obrxlist[i].RxTimingId;
                    Medicines.RxTimingitems.ObjrxtimingslistForTrue.RxTimingName = obrxlist[i].RxTimingName;
                    Medicines.RxTimingitems.ObjrxtimingslistForTrue.Time = obrxlist[i].Timings;

                    Medicines.RxTimingitems.RxtimingsItemsForTrue.Add(Medicines.RxTimingitems.ObjrxtimingslistForTrue);
                }
            }


            // Unlike RxtimingsItemsForTrue, this list is replaced outright, so rows from an
            // earlier call are dropped before the user timings are appended.
            Medicines.RxTimingitems.RxtimingsItems = JalriVikDBServices.GetRxtypeInfoDetails_V1();

            int countA = Medicines.RxTimingitems.RxtimingsItems.Count();

            Medicines.RxTimingitems.UserRxtimingsItems = JalriVikDBServices.GetUserRxInfoDetails_V1();

            if (Medicines.RxTimingitems.UserRxtimingsItems.Count > 0)
            {
                for (int i = 0; i < Medicines.RxTimingitems.UserRxtimingsItems.Count; i++)
                {

                    // A user timing's name fills both RxTimingName and RxTimingSymbol, and its
                    // time goes to RxMasterTime, which binding sorts on and parses.
                    Medicines.RxTimingitems.Objrxtimingslist = new rxtimingsmaster();
                    Medicines.RxTimingitems.Objrxtimingslist.RxTimingIdP = Medicines.RxTimingitems.UserRxtimingsItems[i].RxTimingIdP;
                    Medicines.RxTimingitems.Objrxtimingslist.RxTimingId = Medicines.RxTimingitems.UserRxtimingsItems[i].RxTimingID;
                    Medicines.RxTimingitems.Objrxtimingslist.MyRxRegularId = Medicines.RxTimingitems.UserRxtimingsItems[i].MyRxRegularId;
                    Medicines.RxTimingitems.Objrxtimingslist.userRxTimingsID = Medicines.RxTimingitems.UserRxtimingsItems[i].userRxTimingsID;
                    Medicines.RxTimingitems.Objrxtimingslist.MasterType = Medicines.RxTimingitems.UserRxtimingsItems[i].MasterType;
                    Medicines.RxTimingitems.Objrxtimingslist.RxTimingName = Medicines.RxTimingitems.UserRxtimingsItems[i].userRxTimingName;
                    Medicines.RxTimingitems.Objrxtimingslist.RxTimingSymbol = Medicines.RxTimingitems.UserRxtimingsItems[i].userRxTimingName;
                    Medicines.RxTimingitems.Objrxtimingslist.RxMasterTime = Medicines.RxTimingitems.UserRxtimingsItems[i].userRxTime;
                    Medicines.RxTimingitems.Objrxtimingslist.checkbox = Medicines.RxTimingitems.UserRxtimingsItems[i].checkbox;
                    Medicines.RxTimingitems.Objrxtimingslist.UpdatedBy = Medicines.RxTimingitems.UserRxtimingsItems[i].UpdatedBy;
                    Medicines.RxTimingitems.Objrxtimingslist.RefreshDateTime = Medicines.RxTimingitems.UserRxtimingsItems[i].RefreshDateTime;
                    Medicines.RxTimingitems.Objrxtimingslist.Time = Medicines.RxTimingitems.UserRxtimingsItems[i].Time;

                    // User timings go after the standard ones here; their display order comes from
                    // the sort in OnBindViewHolder.
                    Medicines.RxTimingitems.RxtimingsItems.Add(Medicines.RxTimingitems.Objrxtimingslist);
                }
            }
        }

        /// <summary>
        /// The count is read live from the static list, so any change made to that list elsewhere
        /// changes the row count.
        /// </summary>
        public override int ItemCount { get { return Medicines.RxTimingitems.RxtimingsItems.Count; } }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // attachToRoot is false because the RecyclerView attaches the row itself.
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.layoutRxTimingsItemsEdit, parent, false);
            TextView txtName = itemView.FindViewById<TextView>(Resource.Id.textview_times_upcoming1);
            TextView Timings = itemView.FindViewById<TextView>(Resource.Id.textview_times_upcoming2);
            CheckBox Checkbox = itemView.FindViewById<CheckBox>(Resource.Id.CheckBox1);
            // The child views are looked up once per holder and kept on it, so binding reuses them
            // without searching the layout again.
            return new MyView(itemView) { TimesName = txtName, Timings = Timings, Checkbox = Checkbox };
        }
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            MyView view = holder as MyView;

            // The list is sorted again on every bind, and position indexes this sorted list.
            // RxMasterTime is compared as a string, so times sort in clock order only when
            // zero-padded: "09:00" comes before "10:00", but "9:00" comes after it.
            Medicines.RxTimingitems.RxtimingsItems = Medicines.RxTimingitems.RxtimingsItems.OrderBy(x => x.RxMasterTime).ToList();

            // This reference is the key added to boundRows below.
            rxtimingsmaster obj = Medicines.RxTimingitems.RxtimingsItems[position];



            view.TimesName.Text = Medicines.RxTimingitems.RxtimingsItems[position].RxTimingName;

            // TimeSpan.Parse throws on text it cannot read. For example, "14:30" gives Hours 14
            // and Minutes 30.
            TimeSpan timespan = TimeSpan.Parse(Medicines.RxTimingitems.RxtimingsItems[position].RxMasterTime);

            int hours = timespan.Hours;
            int minutes = timespan.Minutes;
            string AmPm = "AM";


            // Converts to a 12-hour clock: 0:05 becomes 12:05 AM, 12:30 stays 12 with PM, 14:30
            // becomes 2 with PM, and 9:00 stays 9 with AM.
            if (hours == 0)
            {
                hours = 12;
            }
            else if (hours == 12)
            {
                AmPm = "PM";
            }
            else if (hours > 12)
            {
                hours -= 12;
                AmPm = "PM";
            }

            // Both parts are padded to two digits, so 14:30 is shown as "02:30 PM".
            view.Timings.Text = string.Format("{0}:{1} {2}", hours.ToString().PadLeft(2, '0'), minutes.ToString().PadLeft(2, '0'), AmPm);
            // The listener reads this position back to find which row to update.
            view.Checkbox.Tag = position;
            // Setting Checked fires any attached listener, so it is removed while the recycled
            // checkbox takes this row's state.
            view.Checkbox.SetOnCheckedChangeListener(null);
            // A recycled checkbox still holds the state of its previous row; this sets it from the
            // row's stored flag.
            view.Checkbox.Checked = Medicines.RxTimingitems.RxtimingsItems[position].checkbox;

            // On its first bind a row is ticked if its system id or its custom id appears in either
            // the checked list or the API list. Later binds (a row scrolled back into view) keep
            // the stored flag, so a timing the user unticked stays unticked.
            bool firstBind = boundRows.Add(obj);
            if (firstBind && ApiConstants.ObjrxTimingsListChecked.Any(c => c.RxTimingId == Medicines.RxTimingitems.RxtimingsItems[position].RxTimingId))
            {
                Medicines.RxTimingitems.RxtimingsItems[position].checkbox = true;
                view.Checkbox.Checked = true;
            }
            if (firstBind && ApiConstants.ObjrxTimingsListChecked.Any(c => c.RxTimingId == Medicines.RxTimingitems.RxtimingsItems[position].userRxTimingsID))
            {
                Medicines.RxTimingitems.RxtimingsItems[position].checkbox = true;
                view.Checkbox.Checked = true;
            }
            if (firstBind && ApiConstants.RxTimingsListApiConstant.Any(c => c.RxTimingId == Medicines.RxTimingitems.RxtimingsItems[position].RxTimingId))
            {
                Medicines.RxTimingitems.RxtimingsItems[position].checkbox = true;
                view.Checkbox.Checked = true;
            }
            if (firstBind && ApiConstants.RxTimingsListApiConstant.Any(c => c.RxTimingId == Medicines.RxTimingitems.RxtimingsItems[position].userRxTimingsID))
            {
                Medicines.RxTimingitems.RxtimingsItems[position].checkbox = true;
                view.Checkbox.Checked = true;
            }
            // The listener is attached only after the ticks above, so the state set during binding
            // is not written back through it.
            view.Checkbox.SetOnCheckedChangeListener(new CheckedChangeListener(activity));
            // The handlers from the previous bind are removed before new ones are added, so one tap
            // runs only the handler holding the position of the current bind.
            if (view.TimingsClick != null)
            {
                view.Timings.Click -= view.TimingsClick;
            }
            if (view.TimesNameClick != null)
            {
                view.TimesName.Click -= view.TimesNameClick;
            }
            // The lambda captures this bind's position. If the list has fewer items than that when
            // tapped, ElementAtOrDefault gives null and reading MasterType throws.
            view.TimingsClick = (a, b) =>
            {
                // Custom rows pass userRxTimingsID to CustomTimingsEditCustom, and all others pass
                // RxTimingId to CustomTimingsEdit. The shared TimingnavigatingFrom and MasterType
                // are set first, so they already hold these values when the activity method runs.
                if ((Medicines.RxTimingitems.RxtimingsItems.ElementAtOrDefault(position)).MasterType == "Custom")
                {
                    ApiConstants.TimingnavigatingFrom = "ScheduledMedEditView";
                    ApiConstants.MasterType = "Custom";
                    int userRxTimingId = (Medicines.RxTimingitems.RxtimingsItems.ElementAtOrDefault(position)).userRxTimingsID;
                    ((ScheduledMedicineEditView)activity).CustomTimingsEditCustom(userRxTimingId);

                    return;
                }
                else
                {
                    ApiConstants.TimingnavigatingFrom = "ScheduledMedEditView";
                    ApiConstants.MasterType = "System";
                    int rxTimingId = (Medicines.RxTimingitems.RxtimingsItems.ElementAtOrDefault(position)).RxTimingId;
                    ((ScheduledMedicineEditView)activity).CustomTimingsEdit(rxTimingId);
                }
            };
            view.Timings.Click += view.TimingsClick;

            // This handler repeats TimingsClick, so tapping the name or the time has the same
            // effect.
            view.TimesNameClick = (a, b) =>
            {
                if ((Medicines.RxTimingitems.RxtimingsItems.ElementAtOrDefault(position)).MasterType == "Custom")
                {
                    ApiConstants.TimingnavigatingFrom = "ScheduledMedEditView";
                    ApiConstants.MasterType = "Custom";
                    int userRxTimingId = (Medicines.RxTimingitems.RxtimingsItems.ElementAtOrDefault(position)).userRxTimingsID;
                    ((ScheduledMedicineEditView)activity).CustomTimingsEditCustom(userRxTimingId);

                    return;
                }
                else
                {
                    ApiConstants.TimingnavigatingFrom = "ScheduledMedEditView";
                    ApiConstants.MasterType = "System";
                    int rxTimingId = (Medicines.RxTimingitems.RxtimingsItems.ElementAtOrDefault(position)).RxTimingId;
                    ((ScheduledMedicineEditView)activity).CustomTimingsEdit(rxTimingId);
                }
            };
            view.TimesName.Click += view.TimesNameClick;
        }
        /// <summary>
        /// The holder keeps the row's views and the two click handlers currently attached, so the
        /// next bind can detach them with -=.
        /// </summary>
        public class MyView : RecyclerView.ViewHolder
        {
            public View view;
            public TextView TimesName;
            public TextView contactNumber;
            public TextView Timings;
            public CheckBox Checkbox;
            public ImageView contactImage;
            public LinearLayout ll_User;
            public EventHandler TimingsClick;
            public EventHandler TimesNameClick;

            public MyView(View mview) : base(mview)
            {
                view = mview;
            }
        }
        /// <summary>
        /// A new listener is created on every bind. It holds no row itself and finds the row from
        /// the checkbox Tag each time it fires.
        /// </summary>
        class CheckedChangeListener : Java.Lang.Object, IOnCheckedChangeListener
        {
            Activity activity;
            public CheckedChangeListener(Activity activity)
            {
                this.activity = activity;
            }
            public void OnCheckedChanged(CompoundButton buttonView, bool isChecked)
            {
                // Both branches store buttonView.Checked, which equals isChecked, so ticking and
                // unticking update the row the same way.
                if (isChecked)
                {
                    bool check = buttonView.Checked;
                    // The int stored in Tag during binding is read back here. ElementAt throws if
                    // that position is past the end of the list.
                    int position = (int)buttonView.Tag;
                    Medicines.RxTimingitems.RxtimingsItems.ElementAt(position).checkbox = check;

                }
                else
                {
                    bool check = buttonView.Checked;
                    int position = (int)buttonView.Tag;
                    Medicines.RxTimingitems.RxtimingsItems.ElementAt(position).checkbox = check;
                }
            }
        }
    }
}
