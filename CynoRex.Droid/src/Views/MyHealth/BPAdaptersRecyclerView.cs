/*
 * Shows a list of blood pressure history rows in an Android RecyclerView, one row per
 * UserBPHistory entry. OnCreateViewHolder inflates the row layout, caches its views in a MyView
 * holder and hides the extra white strips and texts. OnBindViewHolder then fills the date,
 * systolic and diastolic cells, with each reading's colour code as its cell background, and makes
 * the comment cell open a full-screen popup showing the comment text. The activity passed to the
 * constructor is kept for inflating that popup and for anchoring it to the activity window.
 */
using System;
using System.Collections.Generic;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using CynoRex.Services.DataBase.Tables;

namespace CynoRex.Droid.Views.MyHealth
{
    /// <summary>
    /// The list passed in is kept by reference, so ItemCount follows its current count, and binding
    /// writes white defaults back into entries whose colour codes are empty.
    /// </summary>
    public class BPAdaptersRecyclerView : RecyclerView.Adapter
    {
        /// <summary>
        /// Used only when a comment is clicked, to inflate the popup layout and supply the decor
        /// view that anchors it.
        /// </summary>
        Android.App.Activity context;

        int itemBackground;
        List<UserBPHistory> items = new List<UserBPHistory>();
        public BPAdaptersRecyclerView(Android.App.Activity _context, List<UserBPHistory> _items) : base()
        {
            context = _context;
            context = _context;
            items = _items;
        }
        public override int ItemCount => this.items.Count;

        /// <summary>
        /// Views are looked up once per holder here rather than on every bind, and the holder keeps
        /// them for reuse.
        /// </summary>
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.SB_all_rv_bp, parent, false);
            TextView date = view.FindViewById<TextView>(Resource.Id.date);
            TextView systolic = view.FindViewById<TextView>(Resource.Id.systolic);
            TextView diastolic = view.FindViewById<TextView>(Resource.Id.diastolic);
            TextView comments = view.FindViewById<TextView>(Resource.Id.comments);
            TextView txt = view.FindViewById<TextView>(Resource.Id.textone);
            TextView txttwo = view.FindViewById<TextView>(Resource.Id.texttwo);

            LinearLayout systoliccolor = view.FindViewById<LinearLayout>(Resource.Id.systoliccolorcode);
            LinearLayout diastoliccolor = view.FindViewById<LinearLayout>(Resource.Id.diastoliccolorcode);
            LinearLayout commentcolor = view.FindViewById<LinearLayout>(Resource.Id.commentcolorcode);
            LinearLayout linearcolor = view.FindViewById<LinearLayout>(Resource.Id.whitediastoliccolorcode);
            LinearLayout lineartwocolor = view.FindViewById<LinearLayout>(Resource.Id.whitesystoliccolorcode);

            // These four views are hidden once, at creation; binding never shows them again, so
            // they stay gone for every row.
            linearcolor.Visibility = ViewStates.Gone;
            txt.Visibility = ViewStates.Gone;
            lineartwocolor.Visibility = ViewStates.Gone;
            txttwo.Visibility = ViewStates.Gone;
            MyView Vi = new MyView(view) { date = date, systolic = systolic, diastolic = diastolic, comments = comments, text = txt, texttwo = txttwo, systoliccolor = systoliccolor, diastoliccolor = diastoliccolor, commentcolor = commentcolor, linearcolor = linearcolor, lineartwocolor = lineartwocolor };
            return Vi;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            MyView holders = holder as MyView;

            // The lookup runs outside the try block, so a bad position throws to the caller
            // instead of being caught below.
            var item = items[position];
            try
            {
                string bpsystoliccolorcodes = "";
                holders.date.Text = items[position].dateofobservation;

                // A zero reading is shown as a blank white cell, so for example systolicid 0 gives
                // empty text, while 128 gives "128" on its colour code.
                if (items[position].systolicid.ToString() == "0")
                {
                    holders.systolic.Text = "";
                    bpsystoliccolorcodes = "#ffffff";
                    holders.systolic.SetBackgroundColor(Color.ParseColor(bpsystoliccolorcodes.Trim()));
                }
                else
                {
                    holders.systolic.Text = items[position].systolicid.ToString();
                    // An empty code is replaced by "#ffffff" in the item itself, so later binds of
                    // the same entry take the else branch with that value.
                    if (items[position].colorcode == "")
                    {
                        items[position].colorcode = "#ffffff";
                        holders.systolic.SetBackgroundColor(Color.ParseColor(items[position].colorcode.Trim()));
                    }
                    else
                    {
                        // A malformed or missing code falls back to white, so the diastolic and
                        // comment cells of this row are still bound.
                        holders.systolic.SetBackgroundColor(ParseColorOrWhite(items[position].colorcode));

                    }
                }


                // Same handling as the systolic cell, using diastolicid and diastoliccolorcodes.
                if (items[position].diastolicid.ToString() == "0")
                {
                    holders.diastolic.Text = "";
                    bpsystoliccolorcodes = "#ffffff";
                    holders.diastolic.SetBackgroundColor(Color.ParseColor(bpsystoliccolorcodes.Trim()));
                }
                else
                {
                    holders.diastolic.Text = items[position].diastolicid.ToString();

                    if (items[position].diastoliccolorcodes == "")
                    {
                        items[position].diastoliccolorcodes = "#ffffff";
                        holders.diastolic.SetBackgroundColor(Color.ParseColor(items[position].diastoliccolorcodes.Trim()));
                    }
                    else
                    {
                        holders.diastolic.SetBackgroundColor(ParseColorOrWhite(items[position].diastoliccolorcodes));
                    }
                }
                // A null comment sets the text to null, which the TextView shows as empty, and the
                // check below then disables the cell.
                holders.comments.Text = items[position].comments;

                // An empty or null comment disables the row.
                if (string.IsNullOrEmpty(items[position].comments))
                {
                    holders.comments.Enabled = false;
                }
                else
                {
                    // The comment is copied into a local so the click delegate shows the text this
                    // row had when it was bound.
                    string commentstext = "";
                    holders.comments.Enabled = true;
                    commentstext = items[position].comments.ToString();
                    // Holders are recycled across positions, so the handler from the previous bind
                    // is removed first; without this, one click would open a popup for every row
                    // the holder had shown.
                    if (holders.commentsClick != null)
                    {
                        holders.comments.Click -= holders.commentsClick;
                    }
                    // Each click inflates a fresh popup view, so the OK handler below is attached
                    // only once per popup.
                    holders.commentsClick = delegate
                    {
                        try
                        {
                            View view = context.LayoutInflater.Inflate(Resource.Layout.SB_popup_thankyoumessage, null);
                            // The last argument makes the popup focusable; width and height are
                            // then set to MatchParent so it covers the window.
                            PopupWindow commentpopup = new PopupWindow(view, 0, 0, true);
                            commentpopup.Width = ViewGroup.LayoutParams.MatchParent;
                            commentpopup.Height = ViewGroup.LayoutParams.MatchParent;

                            var contentView = commentpopup.ContentView;
                            // The activity's decor view is passed as the anchor; only its window
                            // token matters for ShowAtLocation, and the fields below are filled
                            // after showing.
                            commentpopup.ShowAtLocation(context.Window.DecorView, GravityFlags.Center, 0, 0);

                            TextView heading = view.FindViewById<TextView>(Resource.Id.txtheading);
                            TextView txtmessage = view.FindViewById<TextView>(Resource.Id.txtmessage);
                            TextView txtcomments = view.FindViewById<TextView>(Resource.Id.txtcomments);
                            Button ok = view.FindViewById<Button>(Resource.Id.btnsubmit);
                            // The popup layout is shared with another message, so its comment
                            // field is hidden and the heading and message are overwritten here.
                            txtcomments.Visibility = ViewStates.Gone;
                            heading.Text = "Comments";
                            txtmessage.Text = commentstext.ToString();

                            ok.Click += delegate
                            {
                                commentpopup.Dismiss();

                            };
                        }
                        catch (Exception ex)
                        {
                            // A failure while building or showing the popup is caught here, so it
                            // does not escape the click handler.
                            ex.Message.ToString();
                        }
                    };
                    holders.comments.Click += holders.commentsClick;
                }
            }
            catch (Exception ex)
            {

                // An exception anywhere in binding stops the rest of this row from being filled,
                // leaving those cells as the recycled holder last had them.
                ex.Message.ToString();
            }

        }


        /// <summary>
        /// A code that Color.ParseColor rejects gives white, and so does a null one, because Trim
        /// then throws inside the try; for example " #00ff00 " parses as green after trimming.
        /// </summary>
        private static Color ParseColorOrWhite(string code)
        {
            try
            {
                return Color.ParseColor(code.Trim());
            }
            catch (Exception)
            {
                return Color.ParseColor("#ffffff");
            }
        }

        /// <summary>
        /// Holds the cached row views, plus the comment click handler currently attached, so the
        /// next bind can detach it.
        /// </summary>
        public class MyView : RecyclerView.ViewHolder
        {
            public View view;
            public TextView date;
            public TextView systolic;
            public TextView diastolic;
            public TextView comments;
            public TextView text;
            public TextView texttwo;

            public LinearLayout systoliccolor;
            public LinearLayout diastoliccolor;
            public LinearLayout commentcolor;

            public LinearLayout linearcolor;
            public LinearLayout lineartwocolor;

            /// <summary>
            /// The handler last added to comments.Click; null until the first row with a comment is
            /// bound.
            /// </summary>
            public EventHandler commentsClick;

            public MyView(View mview) : base(mview)
            {
                view = mview;
            }
        }

        /// <summary>
        /// A holder with a root view and a comment text view; OnCreateViewHolder in this adapter
        /// creates MyView holders instead.
        /// </summary>
        public class MyViewone : RecyclerView.ViewHolder
        {
            public View viewtext;
            public TextView commentstext;
            public MyViewone(View mview) : base(mview)
            {
                viewtext = mview;
            }
        }
    }
}
