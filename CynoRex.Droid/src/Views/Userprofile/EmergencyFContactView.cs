/*
 * Lists phone contacts in a RecyclerView so the user can invite one as a connection or pick one,
 * and describes each contact as an SQLite-mapped row. The adapter binds each row from
 * EmergencyFContactView.PhoneContactList, a static list that the constructor points at the list it
 * receives. Which controls a row shows depends on ApiConstants.addfromEmergency and on the
 * contact's isHsContainsNo value. Tapping the invite area posts the contact's name and cleaned
 * number to the AddConnectionInvitee endpoint. On success it empties the activity's static contact
 * lists and reopens a screen chosen by ApiConstants flags, while the add text and the checkboxes
 * pass the selection back to the activity.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Provider;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Views;
using Android.Widget;
using CynoRex.Droid.Views.ReportMyself;
using CynoRex.Droid.Views.SeekOpinion;
using CynoRex.Models;
using CynoRex.PCLUtils;
using CynoRex.Services.WebApi.WebApiServices;
using Mvx = MvvmCross.Platform.Mvx;
using Newtonsoft.Json.Linq;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;

namespace CynoRex.Droid.Views.Userprofile
{
    /// <summary>
    /// One contact row, shared by the adapter, the activity's static lists and an SQLite table
    /// mapped from these properties.
    /// </summary>
    public class EmerContactList
    {
        /// <summary>
        /// SQLite primary key; in the emergency flow the checkbox listener also collects it as the
        /// "UserId" of each checked contact.
        /// </summary>
        [PrimaryKey]
        public long Id { get; set; }
        public long DoctorId { get; set; }
        /// <summary>
        /// The Unique attribute gives the table a unique index, so inserting a second row with the
        /// same display name fails; PhoneNumber below is constrained the same way.
        /// </summary>
        [Unique]
        public string DisplayName { get; set; }
        public string PhotoId { get; set; }
        [Unique]
        public string PhoneNumber { get; set; }
        /// <summary>
        /// Parsed as a URI for the row image; a null or empty value shows the default profile
        /// drawable instead.
        /// </summary>
        public string photopath { get; set; }
        /// <summary>
        /// Holds the checked state of the row's checkbox; the bind restores the box from it and the
        /// listener writes it back.
        /// </summary>
        public bool checkbox { get; set; }

        /// <summary>
        /// Only the exact string "Yes" selects the checkbox layout outside the emergency flow; any
        /// other value, null included, shows the invite area.
        /// </summary>
        public string isHsContainsNo { get; set; }
        public int isHS { get; set; }
        public int UserID { get; set; }
        public int RoleID { get; set; }
        /// <summary>
        /// Shown as the text of the row's type label when isHsContainsNo is "Yes".
        /// </summary>
        public string UserType { get; set; }
        public string IsHsuser { get; set; }
    }
    /// <summary>
    /// Binds contacts to rows of activity_local_contact, with a context-dependent choice of invite
    /// area, add text or checkbox on each row.
    /// </summary>
    public class EmerCustomContactListAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Used for toasts, finishing and starting activities; the add-text handler casts it to
        /// EmergencyFContactView, so that tap only works when the adapter belongs to that activity.
        /// </summary>
        private Activity adaptercontext;
        /// <summary>
        /// Caches a row's child views plus the handlers attached at the last bind, so the next bind
        /// can detach them.
        /// </summary>
        public class MyView : RecyclerView.ViewHolder
        {
            public View view;
            public MyView(View mview) : base(mview)
            {
                view = mview;
            }
            public ImageView ContactImage;
            public TextView ContactName;
            public TextView ContactNumber;
            public TextView Is_Hs_img;
            public CheckBox chkCaptain;
            public LinearLayout LL_User;
            public TextView Txtadd;
            public EventHandler UserClick;
            public EventHandler AddClick;
        }
        public static int ContactPos;
        /// <summary>
        /// Static and overwritten by every constructor call, so all adapter instances send the most
        /// recently given login id as "UserId".
        /// </summary>
        public static int Loginuserid;
        public List<EmerContactList> itemss = new List<EmerContactList>();
        /// <summary>
        /// Reassigned on every bind, so it ends up holding the contact of the last row that was
        /// bound.
        /// </summary>
        public EmerContactList item = new EmerContactList();
        public EmerCustomContactListAdapter(Activity _context, int loginuserid, List<EmerContactList> itemss)
        {
            adaptercontext = _context;
            this.itemss = itemss;
            // After this assignment itemss and the static list are one object, so reads through
            // either and checkbox writes through the static list touch the same entries.
            EmergencyFContactView.PhoneContactList = itemss;
            Loginuserid = loginuserid;
        }

        public override int ItemCount
        {
            get
            {
                return itemss.Count;
            }
        }
        /// <summary>
        /// Returning the position gives every row its own view type; RecyclerView reuses a holder
        /// only for the same type, so each holder serves one position, and OnCreateViewHolder
        /// receives this value as its second parameter.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            return position;
        }
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int position)
        {
            // The add text starts hidden here and OnBindViewHolder then sets the final visibility
            // of every optional control.
            View itemview = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.activity_local_contact, parent, false);
            var ContactImage = itemview.FindViewById<ImageView>(Resource.Id.contactImageview);
            var ContactName = itemview.FindViewById<TextView>(Resource.Id.contact_name);
            var ContactNumber = itemview.FindViewById<TextView>(Resource.Id.contact_Number);
            var Is_hs = itemview.FindViewById<TextView>(Resource.Id.is_hs);
            CheckBox chkCaptain = itemview.FindViewById<CheckBox>(Resource.Id.checkedthumb);
            LinearLayout LL_User = itemview.FindViewById<LinearLayout>(Resource.Id.LL_User);
            TextView Txtadd = itemview.FindViewById<TextView>(Resource.Id.txtadd);
            Txtadd.Visibility = ViewStates.Gone;
            var vh = new MyView(itemview) { ContactImage = ContactImage, ContactName = ContactName, ContactNumber = ContactNumber, Is_Hs_img = Is_hs, chkCaptain = chkCaptain, LL_User = LL_User, Txtadd = Txtadd };
            return vh;
        }
        //Bind Listview item
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // The cast cannot yield null, because every holder comes from OnCreateViewHolder,
            // which always creates a MyView.
            var view = holder as MyView;
            item = new EmerContactList();
            item = itemss[position];

            // A null name or number leaves whatever text the view already shows.
            if (EmergencyFContactView.PhoneContactList[position].DisplayName != null)
            {
                view.ContactName.Text = EmergencyFContactView.PhoneContactList[position].DisplayName;
            }
            if (EmergencyFContactView.PhoneContactList[position].PhoneNumber != null)
            {
                view.ContactNumber.Text = EmergencyFContactView.PhoneContactList[position].PhoneNumber;
            }
            // A URI that fails to parse or load is caught and ignored, so the row keeps its
            // previous image.
            try
            {
                if (EmergencyFContactView.PhoneContactList[position].photopath != null && EmergencyFContactView.PhoneContactList[position].photopath.Length > 0)
                {
                    view.ContactImage.SetImageURI(Android.Net.Uri.Parse(EmergencyFContactView.PhoneContactList[position].photopath));
                }
                else
                {
                    view.ContactImage.SetImageResource(Resource.Drawable.DefaultprofileImage1_male);
                }
            }
            catch (Exception error)
            {
                error.ToString();
            }
            // In the emergency flow each row shows the add text, which hands the contact to the
            // activity, and the invite row, whose invite then returns to the profile.
            if (ApiConstants.addfromEmergency == true)
            {
                view.LL_User.Visibility = ViewStates.Visible;
                view.chkCaptain.Visibility = ViewStates.Gone;
                view.Is_Hs_img.Visibility = ViewStates.Gone;
                view.Txtadd.Visibility = ViewStates.Visible;
            }
            else
            {
                view.Txtadd.Visibility = ViewStates.Gone;
                // A "Yes" contact gets the checkbox and the user-type label and loses the invite
                // area; any other contact gets the invite area only.
                if (EmergencyFContactView.PhoneContactList[position].isHsContainsNo == "Yes")
                {
                    view.LL_User.Visibility = ViewStates.Gone;
                    view.chkCaptain.Visibility = ViewStates.Visible;
                    view.Is_Hs_img.Visibility = ViewStates.Visible;
                    view.Is_Hs_img.Text = itemss[position].UserType;

                }
                else
                {
                    view.chkCaptain.Visibility = ViewStates.Gone;
                    view.LL_User.Visibility = ViewStates.Visible;
                    view.Is_Hs_img.Visibility = ViewStates.Gone;
                }
            }
            // The handler from the previous bind is removed before the new one is added, so a
            // rebound row sends one invite per tap.
            if (view.UserClick != null)
            {
                view.LL_User.Click -= view.UserClick;
            }
            // The handler captures the position from this bind. It disables the invite area so
            // that repeat taps are ignored while the request runs, and every exit below turns the
            // area back on.
            view.UserClick = async (a, b) =>
               {
                   view.LL_User.Enabled = false;
                   view.LL_User.Clickable = false;
                   try
                   {
                       string contactnumber = EmergencyFContactView.PhoneContactList[position].PhoneNumber;
                       if (contactnumber != null && contactnumber != "")
                       {
                           // Brackets, dashes, spaces and plus signs are removed and only the last
                           // 10 digits kept, so "+1 (555) 123-4567" becomes "5551234567".
                           if (contactnumber.ToString().Contains(")"))
                           {
                               contactnumber = contactnumber.ToString().Replace(")", "");
                           }
                           if (contactnumber.ToString().Contains("("))
                           {
                               contactnumber = contactnumber.ToString().Replace("(", "");
                           }
                           if (contactnumber.ToString().Contains("-"))
                           {
                               contactnumber = contactnumber.ToString().Replace("-", "");
                           }
                           contactnumber = contactnumber.Replace(" ", "").Replace("+", "");
                           if (contactnumber.ToString().Length > 10)
                           {
                               contactnumber = StringExtension.GetLast(contactnumber, 10);
                           }
                       }
                       // A null or empty number skips the cleanup above and is sent unchanged;
                       // CountryID is always 1.
                       var baseUrlsAdduser = ApiConstants.AddConnectionInvitee;
                       var Json = new JObject();
                       Json.Add("UserId", Loginuserid.ToString());
                       Json.Add("FirstName", EmergencyFContactView.PhoneContactList[position].DisplayName);
                       Json.Add("Phone", contactnumber);
                       Json.Add("CountryID", 1);
                       // The connectivity check is waited on synchronously through Result before
                       // the request starts.
                       if (Utils.CheckInternet().Result)
                       {
                           var AddUser = await GetUserLoginDetailsApiServices.GetCommonReponseApi(Json, baseUrlsAdduser);

                           if (AddUser.IsSuccessful)
                           {
                               view.LL_User.Enabled = true;
                               view.LL_User.Clickable = true;

                               // All five shared static lists of the activity are emptied before
                               // the toast and the navigation below.
                               EmergencyFContactView.PhoneContactList.Clear();
                               EmergencyFContactView.EDefaultMainContactList.Clear();
                               EmergencyFContactView.ESecondContactLists.Clear();
                               EmergencyFContactView.ERemoveContactLists.Clear();
                               EmergencyFContactView.ERemoveContacts.Clear();
                               Toast.MakeText(adaptercontext, "Invite Request Sent Successfully...", ToastLength.Short).Show();
                               // The flags are tested in order Today, ReportNow, emergency, and
                               // only the first match runs. It finishes this activity and the
                               // earlier screen through that screen's static context, then starts
                               // that screen again; an exception while finishing the earlier
                               // screen is swallowed so the new screen still starts.
                               if (ApiConstants.AddExistingFromToday == "Yes")
                               {
                                   adaptercontext.Finish();
                                   try
                                   {
                                       CynoRex.Droid.Views.ReportMyself.TodayCustom_ForwardListView.TodayCustom_Forward_mContext.Finish();
                                   }
                                   catch (Exception ex)
                                   {
                                       ex.Message.ToString();
                                   }
                                   Intent ReasonforChangeIntent = new Intent(adaptercontext, typeof(TodayCustom_ForwardListView));
                                   adaptercontext.StartActivity(ReasonforChangeIntent);
                               }
                               else if (ApiConstants.AddExistingFromReportNow == "Yes")
                               {
                                   adaptercontext.Finish();
                                   try
                                   {
                                       CynoRex.Droid.Views.SeekOpinion.RNCustom_ForwardListView.RNCustom_Forward_mContext.Finish();
                                   }
                                   catch (Exception ex)
                                   {
                                       ex.Message.ToString();
                                   }
                                   Intent ReasonforChangeIntent = new Intent(adaptercontext, typeof(RNCustom_ForwardListView));
                                   adaptercontext.StartActivity(ReasonforChangeIntent);
                               }
                               else if (ApiConstants.addfromEmergency == true)
                               {
                                   // Resetting the flag here, with Tabselected set to 1, keeps the
                                   // second emergency check further down from running for this
                                   // same branch.
                                   ApiConstants.addfromEmergency = false;
                                   ApiConstants.Tabselected = 1;
                                   adaptercontext.Finish();
                                   try
                                   {
                                       if (UserProfileView.mContext != null)
                                       {
                                           UserProfileView.mContext.Finish();
                                       }
                                   }
                                   catch (Exception ex)
                                   {
                                       ex.Message.ToString();
                                   }
                                   Intent ReasonforChangeIntent = new Intent(adaptercontext, typeof(UserProfileView));
                                   adaptercontext.StartActivity(ReasonforChangeIntent);
                               }



                               // Tested regardless of the chain above, so when AddMyconnections is
                               // "Yes" the connections screen also opens after any screen that
                               // chain started; the flag is cleared and the handler returns.
                               if (ApiConstants.AddMyconnections == "Yes")
                               {
                                   ApiConstants.AddMyconnections = "";
                                   ApiConstants.Tabselected = 1;
                                   adaptercontext.Finish();
                                   try
                                   {
                                       CynoRex.Droid.Views.MyConnections.ConnectionsView.mContext.Finish();
                                   }
                                   catch (Exception ex)
                                   {
                                       ex.Message.ToString();
                                   }
                                   Intent ReasonforChangeIntent = new Intent(adaptercontext, typeof(CynoRex.Droid.Views.MyConnections.ConnectionsView));
                                   adaptercontext.StartActivity(ReasonforChangeIntent);
                                   return;
                               }


                               // The flag is still true here only when the Today or ReportNow
                               // branch ran instead of the emergency branch, so in that case the
                               // profile screen is also reopened.
                               if (ApiConstants.addfromEmergency == true)
                               {
                                   ApiConstants.Tabselected = 1;
                                   adaptercontext.Finish();
                                   try
                                   {
                                       if (UserProfileView.mContext != null)
                                       {
                                           UserProfileView.mContext.Finish();
                                       }
                                   }
                                   catch (Exception ex)
                                   {
                                       ex.Message.ToString();
                                   }
                                   Intent ReasonforChangeIntent = new Intent(adaptercontext, typeof(UserProfileView));
                                   adaptercontext.StartActivity(ReasonforChangeIntent);
                                   return;
                               }

                           }
                           else if (AddUser.ErrorMessage != null && AddUser.ErrorMessage != "")
                           {
                               view.LL_User.Enabled = true;
                               view.LL_User.Clickable = true;
                               Toast.MakeText(adaptercontext, AddUser.ErrorMessage.ToString(), ToastLength.Short).Show();
                               return;
                           }
                           else
                           {
                               view.LL_User.Enabled = true;
                               view.LL_User.Clickable = true;
                               Toast.MakeText(adaptercontext, "Invite Sending Failed, Please Try Again...", ToastLength.Short).Show();
                               return;
                           }
                       }
                       else
                       {
                           // Without internet the area is re-enabled, the hosting activity is
                           // finished and the toast is shown from its context.
                           view.LL_User.Enabled = true;
                           view.LL_User.Clickable = true;
                           adaptercontext.Finish();
                           Toast.MakeText(adaptercontext, "Please Check Internet...", ToastLength.Short).Show();
                           return;
                       }
                   }
                   catch (Exception ex)
                   {
                       // Any exception, including an out-of-range position once the shared list
                       // has been cleared, re-enables the area, finishes the activity and discards
                       // the error.
                       view.LL_User.Enabled = true;
                       view.LL_User.Clickable = true;
                       adaptercontext.Finish();
                       ex.Message.ToString();
                   }
               };
            view.LL_User.Click += view.UserClick;
            // The add handler is swapped in the same way as the invite handler, so a rebound row
            // calls Adduser once per tap.
            if (view.AddClick != null)
            {
                view.Txtadd.Click -= view.AddClick;
            }
            view.AddClick = async (a, b) =>
           {
               // Passes the contact at the bound position to the activity's Adduser and waits for
               // it.
               await ((EmergencyFContactView)adaptercontext).Adduser(EmergencyFContactView.PhoneContactList[position]);
           };
            view.Txtadd.Click += view.AddClick;
            // The tag carries the position to the listener. Removing the listener before setting
            // Checked keeps the restored state from firing it and rewriting the list, and a new
            // listener is attached afterwards.
            view.chkCaptain.Tag = position;
            view.chkCaptain.SetOnCheckedChangeListener(null);
            view.chkCaptain.Checked = itemss[position].checkbox;
            view.chkCaptain.SetOnCheckedChangeListener(new CheckedChangeListener(adaptercontext));
        }
        /// <summary>
        /// Writes checkbox changes into the shared contact list and, in the emergency flow, allows
        /// only one checked contact.
        /// </summary>
        private class CheckedChangeListener : Java.Lang.Object, CompoundButton.IOnCheckedChangeListener
        {
            private Activity activityContext;
            public CheckedChangeListener(Activity _ActivityContext)
            {
                activityContext = _ActivityContext;
            }
            public void OnCheckedChanged(CompoundButton buttonView, bool isChecked)
            {
                // Both branches write the box's current Checked value, so the stored flag simply
                // follows isChecked for the tagged position.
                if (isChecked)
                {
                    var isChecked1 = ((CheckBox)buttonView).Checked;
                    int pos = (int)((CheckBox)buttonView).Tag;
                    EmergencyFContactView.PhoneContactList.ElementAt(pos).checkbox = isChecked1;

                }
                else
                {
                    var isUnChecked = ((CheckBox)buttonView).Checked;
                    int pos = (int)((CheckBox)buttonView).Tag;
                    EmergencyFContactView.PhoneContactList.ElementAt(pos).checkbox = isUnChecked;
                }
                if (ApiConstants.addfromEmergency)
                {
                    // The array collects {"UserId": Id} for every checked contact, and only its
                    // size is used below; an exception while it is built is discarded, which
                    // leaves the array partly filled.
                    JArray Primaryid = new JArray();
                    Primaryid = new JArray();
                    try
                    {
                        if (EmergencyFContactView.PhoneContactList.Count > 0 && EmergencyFContactView.PhoneContactList != null)
                        {
                            var Patlen = EmergencyFContactView.PhoneContactList.Count;
                            var JsonPrimaryObj = new JObject();
                            for (int i = 0; i < Patlen; i++)
                            {
                                JsonPrimaryObj = new JObject();
                                if (EmergencyFContactView.PhoneContactList[i].checkbox == true)
                                {
                                    JsonPrimaryObj.Add("UserId", EmergencyFContactView.PhoneContactList[i].Id);
                                    Primaryid.Add(JsonPrimaryObj);
                                }
                            }
                        }
                    }
                    catch (Exception er)
                    {
                        er.ToString();
                    }
                    // With two or more contacts checked, the box just ticked is cleared, its flag
                    // set to false and a toast shown. For example, with A already checked, ticking
                    // B gives a count of 2, so B is unchecked again and only A stays checked.
                    // Setting Checked here runs this listener once more with isChecked false,
                    // which writes false again and recounts to 1.
                    if (Primaryid.Count > 0 && Primaryid.Count > 1)
                    {
                        ((CheckBox)buttonView).Checked = false;
                        var isChecked11 = ((CheckBox)buttonView).Checked;
                        int pos = (int)((CheckBox)buttonView).Tag;
                        EmergencyFContactView.PhoneContactList.ElementAt(pos).checkbox = false;
                        Toast.MakeText(activityContext, "You can add only one contact", ToastLength.Long).Show();
                    }
                }
            }
        }
    }
}
