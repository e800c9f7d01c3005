/*
 * Shows phone contacts in a RecyclerView with a checkbox on each row, and sends a connection
 * invite when a row's user area is tapped. The adapter's list is the same object as
 * CustomFromContactsView.PhoneContactList. Binding reads rows from that shared list, and the
 * checkbox listener writes each row's checked state back into it by the index stored in the
 * checkbox Tag. The invite handler strips formatting from the stored number and posts a JSON body
 * to ApiConstants.AddConnectionInvitee. On success it reads flags in ApiConstants to choose which
 * screen to restart, then empties the static contact lists.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using CynoRex.Models;
using CynoRex.PCLUtils;
using CynoRex.Services.WebApi.WebApiServices;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CynoRex.Droid.Views
{
    /// <summary>
    /// One contact row, used both as a SQLite-net table entity and as the adapter's data; checkbox
    /// carries the row's selection state between binds.
    /// </summary>
    public class ContactList
    {
        /// <summary>
        /// Id is the table key, so inserting a second row with the same Id fails under SQLite-net's
        /// primary key constraint.
        /// </summary>
        [SQLite.PrimaryKey]
        public long Id { get; set; }
        public long DoctorId { get; set; }
        /// <summary>
        /// DisplayName and PhoneNumber are each marked unique, so two contacts sharing a name, or
        /// sharing a number, cannot both be stored in the table.
        /// </summary>
        [SQLite.Unique]
        public string DisplayName { get; set; }
        public string PhotoId { get; set; }
        [SQLite.Unique]
        public string PhoneNumber { get; set; }
        public string photopath { get; set; }
        /// <summary>
        /// Set by the checkbox listener and read back in OnBindViewHolder to restore the tick when
        /// a row is bound again.
        /// </summary>
        public bool checkbox { get; set; }
        public string isHsContainsNo { get; set; }
        public int isHS { get; set; }
        public int UserID { get; set; }
        public int RoleID { get; set; }
        public string UserType { get; set; }
        public string IsHsuser { get; set; }
    }

    /// <summary>
    /// RecyclerView adapter over a list of ContactList rows; it needs the hosting Activity for
    /// toasts, finishing and starting screens.
    /// </summary>
    public class CustomContactListAdapter : Android.Support.V7.Widget.RecyclerView.Adapter
    {
        private Android.App.Activity adaptercontext;
        public static int ContactPos;
        /// <summary>
        /// Static, so the last constructed adapter's user id is the one sent as UserId in every
        /// invite request.
        /// </summary>
        public static int Loginuserid;
        public List<ContactList> items = new List<ContactList>();

        /// <summary>
        /// Holds the row's child views, found once in OnCreateViewHolder, so binding does not
        /// search the layout again.
        /// </summary>
        public class MyView : Android.Support.V7.Widget.RecyclerView.ViewHolder
        {
            public View view;
            public CheckBox chkCaptain;
            public ImageView ContactImage;
            public TextView ContactName;
            public TextView ContactNumber;
            public TextView Is_Hs_img;
            public LinearLayout LL_User;
            public TextView Txtadd;
            /// <summary>
            /// Records that the click handler is already attached to LL_User, since
            /// OnBindViewHolder can run many times for one holder.
            /// </summary>
            public bool InviteWired;
            public MyView(View mview) : base(mview)
            {
                view = mview;
            }
        }
        /// <summary>
        /// Overwritten with the bound row on every OnBindViewHolder call, so it holds whichever row
        /// was bound last.
        /// </summary>
        public ContactList item = new ContactList();
        public CustomContactListAdapter(Activity _context, int loginuserid, List<ContactList> items)
        {
            adaptercontext = _context;
            this.items = items;
            // Publishes the same list object to CustomFromContactsView, so changes made through
            // either reference are seen by both this adapter and that view.
            CustomFromContactsView.PhoneContactList = items;
            Loginuserid = loginuserid;
        }

        public override int ItemCount => items.Count;
        /// <summary>
        /// Each position gets its own view type, and RecyclerView only reuses a holder for the same
        /// type, so a holder is rebound only to the position it was created for.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            return position;
        }

        /// <summary>
        /// The position argument here is the view type, which GetItemViewType makes equal to the
        /// row index.
        /// </summary>
        public override Android.Support.V7.Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int position)
        {
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.ContactListToHSInvite, parent, false);
            ImageView Image = itemView.FindViewById<ImageView>(Resource.Id.Image);
            TextView Name = itemView.FindViewById<TextView>(Resource.Id.Name);
            TextView Phone = itemView.FindViewById<TextView>(Resource.Id.MobileNumber);
            TextView Isimg = itemView.FindViewById<TextView>(Resource.Id.Isimg);
            CheckBox chkCaptain = itemView.FindViewById<CheckBox>(Resource.Id.chkCaptain);
            LinearLayout LL_User = itemView.FindViewById<LinearLayout>(Resource.Id.LL_User);
            TextView Txtadd = itemView.FindViewById<TextView>(Resource.Id.Txtadd);
            // Txtadd is hidden once at creation and is not changed again in this adapter.
            Txtadd.Visibility = ViewStates.Gone;
            return new MyView(itemView) { ContactImage = Image, ContactName = Name, ContactNumber = Phone, Is_Hs_img = Isimg, chkCaptain = chkCaptain, LL_User = LL_User, Txtadd = Txtadd };
        }

        public override void OnBindViewHolder(Android.Support.V7.Widget.RecyclerView.ViewHolder holder, int position)
        {
            var viewHolder = holder as MyView;
            // The new object is discarded immediately; item ends up referring to the list entry at
            // position.
            item = new ContactList();
            item = items[position];
            // Name and number are only assigned when not null, so a null field leaves whatever
            // text the view already had.
            if (CustomFromContactsView.PhoneContactList[position].DisplayName != null)
            {
                viewHolder.ContactName.Text = CustomFromContactsView.PhoneContactList[position].DisplayName;
            }
            if (CustomFromContactsView.PhoneContactList[position].PhoneNumber != null)
            {
                viewHolder.ContactNumber.Text = CustomFromContactsView.PhoneContactList[position].PhoneNumber;
            }
            try
            {
                // An empty or null photopath falls back to the PatientAvatar drawable; a path that
                // fails to parse or load is swallowed by the catch, and the image is left as it
                // was.
                if (CustomFromContactsView.PhoneContactList[position].photopath != null && CustomFromContactsView.PhoneContactList[position].photopath.Length > 0)
                {
                    viewHolder.ContactImage.SetImageURI(Android.Net.Uri.Parse(CustomFromContactsView.PhoneContactList[position].photopath));
                }
                else
                {
                    viewHolder.ContactImage.SetImageResource(Resource.Drawable.PatientAvatar);

                }
            }
            catch (Exception Ex)
            {
                Ex.ToString();
            }
            // Visibility is reset on every bind: the checkbox is shown, while the user area and
            // the Is_Hs_img indicator are hidden.
            viewHolder.chkCaptain.Visibility = ViewStates.Visible;
            viewHolder.LL_User.Visibility = ViewStates.Gone;
            viewHolder.Is_Hs_img.Visibility = ViewStates.Gone;





            // Adds the handler on the first bind of a holder only, so one tap runs it once.
            if (!viewHolder.InviteWired)
            {
            viewHolder.InviteWired = true;
            viewHolder.LL_User.Click += async (s, e) =>
            {
                // The row is disabled while the request runs, so repeated taps cannot send
                // duplicate invites; every exit path below turns it back on.
                viewHolder.LL_User.Enabled = false;
                viewHolder.LL_User.Clickable = false;
                try
                {
                    string mobile = CustomFromContactsView.PhoneContactList[position].PhoneNumber;
                    if (mobile != null || mobile != "")
                    {

                        // Brackets, dashes, spaces and plus signs are removed from the stored
                        // number before it is sent.
                        if (mobile.ToString().Contains(")"))
                        {
                            mobile = mobile.ToString().Replace(")", "");
                        }
                        if (mobile.ToString().Contains("("))
                        {
                            mobile = mobile.ToString().Replace("(", "");
                        }
                        if (mobile.ToString().Contains("-"))
                        {
                            mobile = mobile.ToString().Replace("-", "");
                        }
                        mobile = mobile.Replace(" ", "").Replace("+", "");
                        if (mobile.ToString().Length > 10)
                        {
                            mobile = mobile.ToString().GetLast(10);
                        }

                    }
                    // Request body: the logged-in user id as a string, the contact's display name,
                    // the cleaned number, and a fixed CountryID of 1.
                    var page = ApiConstants.AddConnectionInvitee;
                    JObject eventloginobj = new JObject();
                    eventloginobj.Add("UserId", Loginuserid.ToString());
                    eventloginobj.Add("FirstName", CustomFromContactsView.PhoneContactList[position].DisplayName);
                    eventloginobj.Add("Phone", mobile);
                    eventloginobj.Add("CountryID", 1);

                    // The connectivity check is waited on synchronously; without a connection, no
                    // request is made and this screen is finished.
                    if (Utils.CheckInternet().Result)
                    {
                        SuccessResult result;
                        result = await GetUserLoginDetailsApiServices.GetCommonReponseApi(eventloginobj, page);
                        if (result.IsSuccessful)
                        {
                            viewHolder.LL_User.Enabled = true;
                            viewHolder.LL_User.Clickable = true;
                            Toast.MakeText(adaptercontext, "Invite Request Sent Successfully...", ToastLength.Short).Show();

                            // The first matching chain of flags picks one origin screen: that
                            // screen's stored Activity is finished and a fresh instance is
                            // started. Finishing the old one sits in its own try, so a null or
                            // stale static context does not stop the new screen from starting.
                            if (ApiConstants.AddExistingFromToday == "Yes")
                            {
                                adaptercontext.Finish();
                                try
                                {
                                    Activity TodayCustom_Forward_Activitycontext = Views.ReportMyself.TodayCustom_ForwardListView.TodayCustom_Forward_mContext;
                                    TodayCustom_Forward_Activitycontext.Finish();
                                }
                                catch (Exception Ex)
                                {
                                    Ex.Message.ToString();
                                }

                                Intent intendExpen = new Intent(adaptercontext, typeof(Views.ReportMyself.TodayCustom_ForwardListView));
                                adaptercontext.StartActivity(intendExpen);
                            }
                            else if (ApiConstants.AddExistingFromReportNow == "Yes")
                            {
                                adaptercontext.Finish();
                                try
                                {
                                    Activity RNCustom_Forward_Activitycontext = Views.SeekOpinion.RNCustom_ForwardListView.RNCustom_Forward_mContext;
                                    RNCustom_Forward_Activitycontext.Finish();
                                }
                                catch (Exception Ex)
                                {
                                    Ex.Message.ToString();
                                }
                                Intent intendExpen = new Intent(adaptercontext, typeof(Views.SeekOpinion.RNCustom_ForwardListView));
                                adaptercontext.StartActivity(intendExpen);
                            }
                            else if (ApiConstants.addfromEmergency == true)
                            {
                                // The emergency flag is cleared here and Tabselected is set to 1
                                // before the user profile screen is restarted.
                                ApiConstants.addfromEmergency = false;
                                ApiConstants.Tabselected = 1;
                                adaptercontext.Finish();

                                try
                                {
                                    Activity RNCustom_Forward_Activitycontext = Views.Userprofile.UserProfileView.mContext;
                                    RNCustom_Forward_Activitycontext.Finish();
                                }
                                catch (Exception Ex)
                                {
                                    Ex.Message.ToString();
                                }
                                Intent intendExpen = new Intent(adaptercontext, typeof(Views.Userprofile.UserProfileView));
                                adaptercontext.StartActivity(intendExpen);
                            }
                            // Checked separately from the chain above, so with AddMyconnections
                            // set to "Yes" the connections screen is also restarted; the flag is
                            // reset to an empty string so it is not acted on again.
                            if (ApiConstants.AddMyconnections == "Yes")
                            {
                                ApiConstants.AddMyconnections = "";
                                ApiConstants.Tabselected = 1;
                                adaptercontext.Finish();

                                try
                                {
                                    Activity Connections_mContext = Views.MyConnections.ConnectionsView.mContext;
                                    Connections_mContext.Finish();
                                }
                                catch (Exception Ex)
                                {
                                    Ex.Message.ToString();
                                }
                                Intent intendExpen = new Intent(adaptercontext, typeof(Views.MyConnections.ConnectionsView));
                                adaptercontext.StartActivity(intendExpen);
                            }
                            else if (ApiConstants.addfromEmergency == true)
                            {

                                ApiConstants.Tabselected = 1;
                                adaptercontext.Finish();

                                try
                                {
                                    Activity RNCustom_Forward_Activitycontext = Views.Userprofile.UserProfileView.mContext;
                                    RNCustom_Forward_Activitycontext.Finish();
                                }
                                catch (Exception Ex)
                                {
                                    Ex.Message.ToString();
                                }
                                Intent intendExpen = new Intent(adaptercontext, typeof(Views.Userprofile.UserProfileView));
                                adaptercontext.StartActivity(intendExpen);
                            }

                            // After a successful invite, all five static contact lists in
                            // CustomFromContactsView are emptied, including the one this adapter
                            // shares.
                            CustomFromContactsView.PhoneContactList.Clear();
                            CustomFromContactsView.DefaultMainContactList.Clear();
                            CustomFromContactsView.SecondContactLists.Clear();
                            CustomFromContactsView.RemoveContactLists.Clear();
                            CustomFromContactsView.RemoveContacts.Clear();

                            return;
                        }
                        else
                        {
                            viewHolder.LL_User.Enabled = true;
                            viewHolder.LL_User.Clickable = true;
                            // A non-empty server error message is shown as it is; otherwise a
                            // generic failure toast is shown.
                            if (result.ErrorMessage != null && result.ErrorMessage != "")
                            {
                                Toast.MakeText(adaptercontext, result.ErrorMessage.ToString(), ToastLength.Short).Show();
                                return;
                            }
                            Toast.MakeText(adaptercontext, "Invite Sending Failed, Please Try Again...", ToastLength.Short).Show();
                            return;
                        }
                    }
                    else
                    {
                        viewHolder.LL_User.Enabled = true;
                        viewHolder.LL_User.Clickable = true;
                        adaptercontext.Finish();
                        Toast.MakeText(adaptercontext, "Please Check Internet...", ToastLength.Short).Show();
                    }
                }
                catch (Exception Ex)
                {
                    // Any exception in the handler re-enables the row and finishes this screen
                    // without showing a message.
                    viewHolder.LL_User.Enabled = true;
                    viewHolder.LL_User.Clickable = true;
                    adaptercontext.Finish();
                    Ex.Message.ToString();
                }



            };
            }

            // Tag carries the row index that CheckedChangeListener uses to find the entry to
            // update.
            viewHolder.chkCaptain.Tag = position;
            // Detaching the listener first stops the restored Checked value from firing a change
            // event that would write back into the list.
            viewHolder.chkCaptain.SetOnCheckedChangeListener(null);
            viewHolder.chkCaptain.Checked = items[position].checkbox;
            viewHolder.chkCaptain.SetOnCheckedChangeListener(new CheckedChangeListener(adaptercontext));
        }
        /// <summary>
        /// Writes a checkbox's new state into PhoneContactList at the index held in its Tag.
        /// </summary>
        class CheckedChangeListener : Java.Lang.Object, Android.Widget.CompoundButton.IOnCheckedChangeListener
        {
            Android.App.Activity activityContext;
            public CheckedChangeListener(Android.App.Activity _ActivityContext)
            {
                activityContext = _ActivityContext;
            }

            /// <summary>
            /// Both branches do the same thing: they store the box's current Checked value on the
            /// indexed entry, whether it was just checked or unchecked.
            /// </summary>
            public void OnCheckedChanged(CompoundButton buttonView, bool isChecked)
            {
                if (isChecked)
                {

                    bool mcheckstate = ((CheckBox)buttonView).Checked;
                    // Tag holds the boxed int set during binding, so it is cast back through
                    // object to recover the row index.
                    int mdataindex = (int)((CheckBox)(object)buttonView).Tag;
                    CustomFromContactsView.PhoneContactList.ElementAt(mdataindex).checkbox = mcheckstate;
                }
                else
                {
                    bool mcheckstate = ((CheckBox)buttonView).Checked;
                    int mDataIndex = (int)((CheckBox)(object)buttonView).Tag;
                    CustomFromContactsView.PhoneContactList.ElementAt(mDataIndex).checkbox = mcheckstate;
                }
            }

        }
    }
}
