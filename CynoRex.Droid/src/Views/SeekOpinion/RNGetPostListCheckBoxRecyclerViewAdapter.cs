using System.Collections.Generic;
using Android.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.Services.DataBase.Tables;

namespace CynoRex.Droid.Views.SeekOpinion
{
    /// <summary>
    /// One row per post of an opinion thread, with a box that picks the post for forwarding: the box keeps the post's
    /// checkbox flag, and the screen's select-all box sets every post's flag through CheckedChangeListener.
    /// </summary>
    public class RNGetPostListCheckBoxRecyclerViewAdapter : RecyclerView.Adapter
    {
        static List<rnpost> items = new List<rnpost>();
        Activity context;

        /// <summary>
        /// The list is held, not copied, so the screen reads the flags the boxes set. The title and the thread's creator
        /// are not needed to pick posts.
        /// </summary>
        public RNGetPostListCheckBoxRecyclerViewAdapter(Activity _context, List<rnpost> _items, string str_title, int threadCreatedUserID)
        {
            context = _context;
            items = _items;
        }

        public override int ItemCount
        {
            get { return items.Count; }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.myself_post_checkboxt_item, parent, false);
            return new MyView(itemView)
            {
                cb_id = itemView.FindViewById<CheckBox>(Resource.Id.cb_id),
                tv_username = itemView.FindViewById<TextView>(Resource.Id.tv_username),
                tv_postmessage = itemView.FindViewById<TextView>(Resource.Id.tv_postmessage),
                tv_timeofmessage = itemView.FindViewById<TextView>(Resource.Id.tv_timeofmessage)
            };
        }

        /// <summary>
        /// Shows who posted, when, and the post's first text; the box's listener is set after its state, so restoring
        /// the state changes no flag.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var vh = holder as MyView;
            var item = items[position];
            vh.tv_username.Text = item.username;
            vh.tv_timeofmessage.Text = item.createddate;
            List<rntextpost> texts = RNPostListDBServices.RN_GetTextPostListbyPostIDFromDB(item.postid).Result;
            vh.tv_postmessage.Text = texts.Count > 0 ? texts[0].text : "";
            vh.cb_id.Tag = position;
            vh.cb_id.SetOnCheckedChangeListener(null);
            vh.cb_id.Checked = item.checkbox;
            vh.cb_id.SetOnCheckedChangeListener(new CheckedChangeListener(context));
        }

        public class MyView : RecyclerView.ViewHolder
        {
            public CheckBox cb_id;
            public TextView tv_username;
            public TextView tv_postmessage;
            public TextView tv_timeofmessage;

            public MyView(View mview) : base(mview)
            {
            }
        }

        /// <summary>
        /// A post's box sets that post's flag; the select-all box sets every post's flag.
        /// </summary>
        public class CheckedChangeListener : Java.Lang.Object, CompoundButton.IOnCheckedChangeListener
        {
            public CheckedChangeListener(Activity activity)
            {
            }

            public void OnCheckedChanged(CompoundButton buttonView, bool isChecked)
            {
                if (buttonView == RNThreadPostSelectionListView.cb_selectall)
                {
                    allchecked();
                }
                else
                {
                    items[(int)buttonView.Tag].checkbox = isChecked;
                }
            }

            /// <summary>
            /// Gives every post the state of the select-all box.
            /// </summary>
            public static void allchecked()
            {
                foreach (var item in items)
                {
                    item.checkbox = RNThreadPostSelectionListView.cb_selectall.Checked;
                }
            }
        }
    }
}
