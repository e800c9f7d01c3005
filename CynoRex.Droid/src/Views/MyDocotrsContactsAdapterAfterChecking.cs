/*
 * Binds a list of MyDoctorsContact entries into RecyclerView rows that show a name, number, photo,
 * user-type badge, checkbox and invite control, and runs the invite flow from that control.
 * OnCreateViewHolder inflates a row and caches its child views in MyView. OnBindViewHolder fills
 * them, sets visibility from isHsContainsNo and UserType, and attaches the invite handler and
 * checkbox listener. The static items list is shared by the adapter and its nested listeners, and
 * most choices read static flags on ApiConstants and static activity references held by other
 * views. The checkbox listener lets only one row be selected at a time, tracked through
 * ApiConstants.checkedc and checkedcID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Net;
using CynoRex.PCLUtils;
using Android.Support.V7.Widget;
using CynoRex.Droid.Views.MyConnections;
using static Android.Provider.ContactsContract;
using CynoRex.Services.DataBase.DBServices;
using Newtonsoft.Json.Linq;
using static CynoRex.PCLUtils.CommonMethods;
using Android.Provider;

namespace CynoRex.Droid.Views
{
    public class MyDocotrsContactsAdapterAfterChecking : RecyclerView.Adapter
    {
        /// <summary>
        /// Activity the adapter was built with; it is used for toasts, for starting activities and
        /// for Finish() after an invite.
        /// </summary>
        public Activity adaptercontext;
        public static int pos = 0;
        /// <summary>
        /// Static, so the nested listener classes can index it directly by a checkbox's Tag; each
        /// new adapter replaces it, so every instance and listener sees the most recently passed
        /// list.
        /// </summary>
        public static List<MyDoctorsContact> items = new List<MyDoctorsContact>();
        /// <summary>
        /// Set statically by the constructor, so its value is the login id of the most recently
        /// created adapter.
        /// </summary>
        public static int Loginuserid;
        public override int ItemCount
        {
            get
            {
                return items.Count;
            }
        }
        /// <summary>
        /// Returning the position makes each row its own view type, so RecyclerView only reuses a
        /// holder for the same position, and OnCreateViewHolder receives that position as its
        /// viewType argument.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            return position;
        }
        /// <summary>
        /// Holder that caches a row's child views so binding does not repeat FindViewById lookups.
        /// </summary>
        public class MyView : RecyclerView.ViewHolder
        {
            public View view;
            public ImageView ContactImage;
            public TextView ContactName;
            public TextView ContactNumber;
            public TextView Txtadd;
            public CheckBox chkCaptain;
            public LinearLayout LL_User;
            public TextView InviteUser;
            public TextView Is_Hs_img;
            /// <summary>
            /// Keeps the delegate last attached to InviteUser.Click, so a rebind can detach it
            /// before attaching a new one and taps do not fire stacked handlers.
            /// </summary>
            public EventHandler InviteClickHandler;
            public MyView(View mview) : base(mview)
            {
                view = mview;
            }
        }
        /// <summary>
        /// Overwritten on every bind with the row being bound; the later checks in OnBindViewHolder
        /// read it as items[position].
        /// </summary>
        public MyDoctorsContact item = new MyDoctorsContact();

        public MyDocotrsContactsAdapterAfterChecking(Activity _context, int loginuserid, List<MyDoctorsContact> _listitems)
        {
            adaptercontext = _context;
            items = _listitems;
            Loginuserid = loginuserid;
        }

        /// <summary>
        /// The second parameter is the view type from GetItemViewType, which here equals the row
        /// position; it is not used when building the holder.
        /// </summary>
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int position)
        {
            // Inflated with attachToRoot false, because RecyclerView adds the row view to the
            // parent itself.
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.MyDoctorsContactsRow, parent, false);
            ImageView contactImage = itemView.FindViewById<ImageView>(Resource.Id.ContactImage);
            TextView contactName = itemView.FindViewById<TextView>(Resource.Id.ContactName);
            TextView contactNumber = itemView.FindViewById<TextView>(Resource.Id.ContactNumber);
            TextView isHsImg = itemView.FindViewById<TextView>(Resource.Id.Is_Hs_img);
            CheckBox chkCaptain = itemView.FindViewById<CheckBox>(Resource.Id.chkCaptain);
            LinearLayout llUser = itemView.FindViewById<LinearLayout>(Resource.Id.LL_User);
            TextView inviteUser = itemView.FindViewById<TextView>(Resource.Id.InviteUser);
            TextView txtAdd = itemView.FindViewById<TextView>(Resource.Id.Txtadd);
            // Txtadd is hidden when the row is created, and binding never makes it visible again.
            txtAdd.Visibility = ViewStates.Gone;
            return new MyView(itemView)
            {
                ContactImage = contactImage,
                ContactName = contactName,
                ContactNumber = contactNumber,
                Is_Hs_img = isHsImg,
                chkCaptain = chkCaptain,
                InviteUser = inviteUser,
                LL_User = llUser,
                Txtadd = txtAdd
            };
        }

        /// <summary>
        /// Fills a cached row from items[position]; the steps run in a fixed order, and later
        /// visibility and image settings replace earlier ones for the same view.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {

            var view = holder as MyView;
            // The new instance is replaced at once by the list element, so item refers to the same
            // object as items[position] and changes made through it reach the shared list.
            item = new MyDoctorsContact();
            item = items[position];
            // Null name or number leaves the TextView unchanged; because view types match
            // positions, such a holder has only ever shown this row.
            if (items[position].DisplayName != null)
            {
                view.ContactName.Text = items[position].DisplayName;
            }
            if (items[position].PhoneNumber != null)
            {
                view.ContactNumber.Text = items[position].PhoneNumber;
            }
            // Any exception from parsing or loading photopath is caught and ignored, so a bad path
            // leaves the image as it was instead of failing the bind.
            try
            {
                if (items[position].photopath != null && items[position].photopath.Length > 0)
                {
                    view.ContactImage.SetImageURI(Android.Net.Uri.Parse(items[position].photopath));
                }
                else
                {
                    view.ContactImage.SetImageResource(Resource.Drawable.user2x);
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }       
            // Both branches hide the badge; they differ only in the invite label, which reflects
            // whether the invite sends an SMS directly or opens the invite-and-add screen.
            if (ApiConstants.FromDoctorSearch == "Yes")
            {
                view.InviteUser.Text = "Invite";
                view.Is_Hs_img.Visibility = ViewStates.Gone;/* for Un Registered user don't show */
            }
            else
            {
                view.InviteUser.Text = "Invite  and Add Doctor";
                view.Is_Hs_img.Visibility = ViewStates.Gone;/* for Un Registered user don't show */
            }
            // Rows with isHsContainsNo "Yes" hide the invite area and show the checkbox and the
            // UserType badge; all other rows show the invite area and hide both.
            if (items[position].isHsContainsNo == "Yes")
            {
                view.LL_User.Visibility = ViewStates.Gone;
                view.chkCaptain.Visibility = ViewStates.Visible;
                if (ApiConstants.FromDoctorSearch == "Yes")
                    {
                        view.Is_Hs_img.Visibility = ViewStates.Visible;
                        view.Is_Hs_img.Text = item.UserType;
                }
                else
                    {
                        view.Is_Hs_img.Visibility = ViewStates.Visible;
                        view.Is_Hs_img.Text = item.UserType;
                }
            }
            else
            {
                view.chkCaptain.Visibility = ViewStates.Gone;
                view.LL_User.Visibility = ViewStates.Visible;
                view.Is_Hs_img.Visibility = ViewStates.Gone;
            }   
            // This test runs after the one above, so it decides the final checkbox visibility:
            // visible only for UserType "Doctor", hidden otherwise, whatever isHsContainsNo said.
            if (item.UserType == "Doctor")
            {
                view.chkCaptain.Visibility = ViewStates.Visible;
            
            }
            else
            {
                // Clearing checkbox on the shared item means a non-doctor row is never restored as
                // checked by the binding below.
                item.checkbox = false;
                view.chkCaptain.Visibility = ViewStates.Gone;
                
            }

             
                // Detaching the previous delegate before creating a new one keeps exactly one
                // invite handler on this holder across rebinds.
                if (view.InviteClickHandler != null) view.InviteUser.Click -= view.InviteClickHandler;
                // The delegate captures position and view, so it acts on the row that was bound
                // when it was created.
                view.InviteClickHandler = async delegate 
            {
                // Both the row and its label are disabled first, so a second tap cannot start a
                // second invite while the await below is pending.
                view.LL_User.Enabled = false;view.InviteUser.Enabled = false;view.LL_User.Clickable  = false; view.InviteUser.Clickable = false;
                string ContactNumber = items[position].PhoneNumber;
                if (ContactNumber != null || ContactNumber != "")
                {
                   // Formatting characters are removed one kind at a time. For example "+91 (987)
                   // 654-3210" loses the parentheses and the hyphen, then the spaces and plus,
                   // giving "919876543210".
                   if(ContactNumber.ToString().Contains(")"))
                    {
                        ContactNumber = ContactNumber.ToString().Replace(")", "");
                    }
                    if (ContactNumber.ToString().Contains("("))
                    {
                        ContactNumber = ContactNumber.ToString().Replace("(", "");
                    }
                    if (ContactNumber.ToString().Contains("-"))
                    {
                        ContactNumber = ContactNumber.ToString().Replace("-", "");
                    }
                    ContactNumber = ContactNumber.Replace(" ", "").Replace("+", "");
                    // A number longer than 10 characters is passed through GetLast(10); the
                    // 12-character "919876543210" from the example above takes this path.
                    if (ContactNumber.ToString().Length>10)
                    {
                        ContactNumber = ContactNumber.GetLast(10);
                    }
                }
                string ContactName = items[position].DisplayName;
                // The user id sent below is taken from the first row returned by this call.
                var mUserLoginDetails = UserInfoDBServices.GetUserLoginDetailsfromDB_static();
                if (ContactNumber != null)
                {
                    // From doctor search the SMS invite is posted to the server here; otherwise
                    // the else branch opens InviteAndAddDoctorView and leaves the sending to that
                    // screen.
                    if(ApiConstants.FromDoctorSearch == "Yes")
                    {
                        var SMSInviteurl = ApiConstants.SMSInvite;
                        // Request body holds the logged-in user's id, the normalized number, the
                        // contact's display name as FirstName and a fixed CountryID of 1.
                        var JsonObj = new JObject();
                        JsonObj.Add("UserId", mUserLoginDetails[0].userid.ToString());
                        JsonObj.Add("ContactNumber", ContactNumber);
                        JsonObj.Add("FirstName", ContactName);
                        JsonObj.Add("CountryID", 1);
                        // Without a connection no request is sent, and the else branch below runs
                        // instead.
                        if (await Utils.CheckInternet())
                        {
                            var Doctypersonalinfosaverresult = await CommonMethods.SaveNewInviteDoctorDetails(JsonObj, SMSInviteurl);
                            // On success the current screen closes, the shared contact lists are
                            // emptied, and exactly one navigation branch runs, chosen by the first
                            // matching ApiConstants flag in the order written.
                            if (Doctypersonalinfosaverresult.IsSuccessful)
                            {
                                view.LL_User.Enabled = false; view.InviteUser.Enabled = true; view.LL_User.Clickable = true; view.InviteUser.Clickable = true;
                                Toast.MakeText(adaptercontext, "Invited Successfully...", ToastLength.Long).Show();
                                adaptercontext.Finish();

                                // All four static lists in PMyDoctorsContactLists are cleared so
                                // the next contact screen starts from empty lists.
                                PMyDoctorsContactLists.contactList.Clear();
                                PMyDoctorsContactLists.contactListstoRemove.Clear();
                                PMyDoctorsContactLists.contactLists.Clear();
                                PMyDoctorsContactLists.RemoveContacts.Clear();

                                // Checked first, so a search started from the search view always
                                // returns to ConnectionsView, whatever the report or prescription
                                // flags say; both of its flags are reset before leaving.
                                if (ApiConstants.DoctorSearchfromSearchView == "Yes")
                                {
                                    ApiConstants.DoctorSearchfromSearchView = "";
                                    ApiConstants.DocSearchResView = false;
                                    adaptercontext.Finish();
                                    // Earlier screens are closed through static activity
                                    // references; an exception here, for instance a reference that
                                    // is not set, is swallowed so the new screen still starts.
                                    try
                                    {
                                        ConnectionsView.mContext.Finish();
                                        MyDoctorsSearchView.mContext.Finish();
                                    }
                                    catch (Exception ex)
                                    {
                                        ex.Message.ToString();
                                    }
                                    Intent connectionsIntent = new Intent(adaptercontext, typeof(ConnectionsView));
                                    adaptercontext.StartActivity(connectionsIntent);
                                }
                                else if(ApiConstants.DoctorCheckedFromMyReportOtherDoctors=="Yes")
                                {

                                    if (ApiConstants.FromEdit == "Yes")
                                    {
                                        try
                                        {
                                            EditMyReportsProfileView.mcontext.Finish();
                                            popupSelectDoctListView.mContext.Finish();
                                            MyDoctorsSearchView.mContext.Finish();
                                        }
                                        catch (Exception ex)
                                        {
                                            ex.Message.ToString();
                                        }
                                        Intent mIntent = new Intent(adaptercontext, typeof(EditMyReportsProfileView));
                                        adaptercontext.StartActivity(mIntent);
                                    }
                                    else if (ApiConstants.FromEdit == "No")
                                    {
                                        try
                                        {
                                            popupSelectDoctListView.mContext.Finish();
                                            AddMyReportsView.mcontext.Finish();
                                            MyDoctorsSearchView.mContext.Finish();
                                        }
                                        catch (Exception ex)
                                        {
                                            ex.Message.ToString();
                                        }
                                        Intent mIntent1 = new Intent(adaptercontext, typeof(AddMyReportsView));
                                        adaptercontext.StartActivity(mIntent1);
                                    }
                                }
                                else if (ApiConstants.FromEdit == "Yes")
                                {
                                    try
                                    {
                                        EditMyReportsProfileView.mcontext.Finish();
                                        popupSelectDoctListView.mContext.Finish();
                                        MyDoctorsSearchView.mContext.Finish();
                                    }
                                    catch (Exception ex)
                                    {
                                        ex.Message.ToString();
                                    }
                                    Intent mIntent = new Intent(adaptercontext, typeof(EditMyReportsProfileView));
                                    adaptercontext.StartActivity(mIntent);
                                }

                                else if (ApiConstants.DoctorCheckedFromUploadPrescriptionOtherDoctors == "Yes")
                                {
                                    try
                                    {
                                        Prescriptions.AddUploadPrescriptionView.AddMyPrescriptionViewActivity.Finish();
                                        popupSelectDoctListView.mContext.Finish();
                                        MyDoctorsSearchView.mContext.Finish();
                                    }
                                    catch (Exception ex)
                                    {
                                        ex.Message.ToString();
                                    }
                                    Intent AddMyPrescriptionView = new Intent(adaptercontext, typeof(Prescriptions.AddUploadPrescriptionView));
                                    adaptercontext.StartActivity(AddMyPrescriptionView);
                                }

                                else if (ApiConstants.FromEdit == "No")
                                {
                                    try
                                    {
                                        AddMyReportsView.mcontext.Finish();
                                        popupSelectDoctListView.mContext.Finish();
                                        MyDoctorsSearchView.mContext.Finish();
                                    }
                                    catch (Exception ex)
                                    {
                                        ex.Message.ToString();
                                    }
                                    Intent mIntent1 = new Intent(adaptercontext, typeof(AddMyReportsView));
                                    adaptercontext.StartActivity(mIntent1);
                                }
                                else if(ApiConstants.DoctorCheckedFromMyMedicineOtherDoctors=="Yes")
                                {
                                    try
                                    {
                                        Prescriptions.AddUploadPrescriptionView.AddMyPrescriptionViewActivity.Finish();
                                        popupSelectDoctListView.mContext.Finish();
                                        MyDoctorsSearchView.mContext.Finish();
                                    }
                                    catch (Exception ex)
                                    {
                                        ex.Message.ToString();
                                    }
                                    Intent mIntent1 = new Intent(adaptercontext, typeof(Prescriptions.AddUploadPrescriptionView));
                                    adaptercontext.StartActivity(mIntent1);
                                }
                                else if (ApiConstants.DoctorCheckedFromMyMedicineOtherDoctors == "No")
                                {
                                    try
                                    {
                                        Prescriptions.EditMyprescriptionView.AddMyPrescriptionViewActivity.Finish();
                                        popupSelectDoctListView.mContext.Finish();

                                        MyDoctorsSearchView.mContext.Finish();
                                    }
                                    catch (Exception ex)
                                    {
                                        ex.Message.ToString();
                                    }
                                    Intent mIntent1 = new Intent(adaptercontext, typeof(Prescriptions.EditMyprescriptionView));
                                    adaptercontext.StartActivity(mIntent1);
                                }
                                else if (ApiConstants.DocSearchResView == true)
                                {
                                    ApiConstants.DoctorSearchfromSearchView = "";
                                    ApiConstants.DocSearchResView = false;
                                    adaptercontext.Finish();
                                    try
                                    {
                                        MyDoctorsSearchResultView.mcontext.Finish();
                                    }
                                    catch (Exception ex)
                                    {
                                        ex.Message.ToString();
                                    }
                                    Intent mIntent = new Intent(adaptercontext, typeof(MyDoctorsSearchResultView));
                                    adaptercontext.StartActivity(mIntent);
                                }
                                else
                                {
                                    adaptercontext.Finish();
                                    try
                                    {
                                        ConnectionsView.mContext.Finish();
                                        MyDoctorsSearchView.mContext.Finish();
                                    }
                                    catch (Exception ex)
                                    {
                                        ex.Message.ToString();
                                    }
                                    Intent mIntent1 = new Intent(adaptercontext, typeof(ConnectionsView));
                                    adaptercontext.StartActivity(mIntent1);
                                }
                            }

                            else
                            {

                               
                                // On failure the controls are re-enabled so the user can retry,
                                // and the server's message is shown when it is not empty.
                                view.InviteUser.Enabled = true; view.LL_User.Enabled = true; view.LL_User.Clickable = true; view.InviteUser.Clickable = true;
                                if (Doctypersonalinfosaverresult.ErrorMessage != null && Doctypersonalinfosaverresult.ErrorMessage != "")
                                {
                                    Toast.MakeText(adaptercontext, Doctypersonalinfosaverresult.ErrorMessage.ToString(), ToastLength.Long).Show();
                                }
                                else
                                {
                                    Toast.MakeText(adaptercontext, "Invite Sending Failed, Please Try Again...", ToastLength.Long).Show();
                                }
                            }
                        }

                        else
                        {
                                // Without internet the screen is closed and only contactLists is
                                // cleared; the other three lists keep their contents.
                                adaptercontext.Finish();

                                view.LL_User.Enabled = true;
                                view.InviteUser.Enabled = true; view.LL_User.Clickable = true; view.InviteUser.Clickable = true;
                                PMyDoctorsContactLists.contactLists.Clear();
                                Toast.MakeText(adaptercontext, "Please Check Internet...", ToastLength.Short).Show();
                        }
                    }
                    else
                    {
                        // Sets the report flag before opening the invite-and-add screen, so code
                        // that later reads this flag follows the report branch.
                        ApiConstants.DoctorCheckedFromMyReportOtherDoctors = "Yes";/*Default key for Doctor report*/
                        view.LL_User.Enabled = true;
                        view.InviteUser.Enabled = true; view.LL_User.Clickable = true; view.InviteUser.Clickable = true;
                        Intent mIntent = new Intent(adaptercontext, typeof(InviteAndAddDoctorView));
                        // The normalized number, not the raw PhoneNumber, is handed to the next
                        // screen under the "PhoneNumber" extra.
                        mIntent.PutExtra("PhoneNumber", ContactNumber);
                        adaptercontext.StartActivity(mIntent);
                    }
                }
            };
            view.InviteUser.Click += view.InviteClickHandler;

            // The Tag carries the row position so the listener can find the matching entry in
            // items.
            view.chkCaptain.Tag = position;
            // The listener is removed before Checked is restored, so restoring the saved state
            // does not run the selection logic or change ApiConstants.checkedc.
            view.chkCaptain.SetOnCheckedChangeListener(null);
            view.chkCaptain.Checked = items[position].checkbox; 
            view.chkCaptain.SetOnCheckedChangeListener(new CheckedChangeListenerAftercheck(adaptercontext));
            // This runs last, so the PhotoId check decides the final image and replaces what the
            // photopath step set: no PhotoId gives the default drawable, otherwise the contact's
            // photo from the Contacts provider, built from item.Id.
            if (item.PhotoId == null)
            {
                    view.ContactImage.SetImageResource(Resource.Drawable.user2x);
            }
            else
            {
                Android.Net.Uri contentUri = ContentUris.WithAppendedId(Android.Provider.ContactsContract.Contacts.ContentUri, item.Id);
                Android.Net.Uri photoUri = Android.Net.Uri.WithAppendedPath(contentUri, Android.Provider.ContactsContract.Contacts.Photo.ContentDirectory);
                view.ContactImage.SetImageURI(photoUri);
            }
        }
        /// <summary>
        /// Listener that, on any change, forces the box checked and marks the entry at the box's
        /// Tag position as checked, whatever isChecked says.
        /// </summary>
        private class CheckedChangeListener
            : Java.Lang.Object, CompoundButton.IOnCheckedChangeListener
        {
            private Activity activity;
            public CheckedChangeListener(Activity activity)
            {
                this.activity = activity;
            }
            public void OnCheckedChanged(CompoundButton buttonView, bool isChecked)
            {
            (buttonView as CheckBox).Checked=true;
                var ischecked = (buttonView as CheckBox).Checked;
                var postion = (int)(buttonView as CheckBox).Tag;
                items.ElementAt(postion).checkbox = true;

            }
        }
        /// <summary>
        /// Limits selection to one row: checkedc "" means nothing is selected, "checked" means the
        /// row at checkedcID is selected. Both branches of the
        /// DoctorCheckedFromMyReportOtherDoctors test apply the same rules.
        /// </summary>
        private class CheckedChangeListenerAftercheck
            : Java.Lang.Object, CompoundButton.IOnCheckedChangeListener
        {
            private Activity activity;
            public CheckedChangeListenerAftercheck(Activity activity)
            {
                this.activity = activity;
            }
            public void OnCheckedChanged(CompoundButton buttonView, bool isChecked)
            {

                // Example: with nothing selected, checking row 2 sets checkedc to "checked" and
                // checkedcID to 2. Checking row 5 then hits the last case and is unchecked with a
                // toast. Tapping row 2 again matches checkedcID and clears checkedc.
                if (ApiConstants.DoctorCheckedFromMyReportOtherDoctors == "Yes")
                {

                    // With nothing selected, the change is always accepted: checkedc follows
                    // isChecked, checkedcID records this row, and the entry stores the box's
                    // state.
                    if (ApiConstants.checkedc == "")
                    {
                        if (isChecked == true)
                        {

                            ApiConstants.checkedc = "checked";
                            var ischecked = (buttonView as CheckBox).Checked; var postion = (int)(buttonView as CheckBox).Tag;
                            ApiConstants.checkedcID = postion;
                            items.ElementAt(postion).checkbox = ischecked;

                        }
                        else
                        {
                            ApiConstants.checkedc = "";
                            var ischecked = (buttonView as CheckBox).Checked; var postion = (int)(buttonView as CheckBox).Tag;
                            ApiConstants.checkedcID = postion;
                            items.ElementAt(postion).checkbox = ischecked;
                        }
                    }
                    else if (ApiConstants.checkedc != "" && ApiConstants.checkedcID == (int)(buttonView as CheckBox).Tag)
                    {
                        ApiConstants.checkedc = "";
                        var ischecked = (buttonView as CheckBox).Checked; var postion = (int)(buttonView as CheckBox).Tag;
                        ApiConstants.checkedcID = postion;
                        items.ElementAt(postion).checkbox = ischecked;
                    }
                    else
                    {
                        (buttonView as CheckBox).Checked = false;
                        var ischecked = (buttonView as CheckBox).Checked; var postion = (int)(buttonView as CheckBox).Tag;
                        items.ElementAt(postion).checkbox = false;
                        Toast.MakeText(activity, "You can select only one doctor", ToastLength.Long).Show();
                    }
                }
                else
                {
                    // Same single-selection rules as the branch above, applied when the report
                    // flag is not "Yes".
                    if (ApiConstants.checkedc == "")
                    {
                        if (isChecked == true)
                        {
                            ApiConstants.checkedc = "checked";
                            var ischecked = (buttonView as CheckBox).Checked; var postion = (int)(buttonView as CheckBox).Tag;
                            ApiConstants.checkedcID = postion;
                            items.ElementAt(postion).checkbox = ischecked;

                        }
                        else
                        {
                            ApiConstants.checkedc = "";
                            var ischecked = (buttonView as CheckBox).Checked; var postion = (int)(buttonView as CheckBox).Tag;
                            ApiConstants.checkedcID = postion;
                            items.ElementAt(postion).checkbox = ischecked;
                        }
                    }
                    else if (ApiConstants.checkedc != "" && ApiConstants.checkedcID == (int)(buttonView as CheckBox).Tag)
                    {
                        ApiConstants.checkedc = "";
                        var ischecked = (buttonView as CheckBox).Checked; var postion = (int)(buttonView as CheckBox).Tag;
                        ApiConstants.checkedcID = postion;
                        items.ElementAt(postion).checkbox = ischecked;
                    }
                    else
                    {
                        (buttonView as CheckBox).Checked = false;
                        var ischecked = (buttonView as CheckBox).Checked; var postion = (int)(buttonView as CheckBox).Tag;
                        items.ElementAt(postion).checkbox = false;
                        Toast.MakeText(activity, "You can select only one doctor", ToastLength.Long).Show();
                    }

                }
            }
            
        }
        
    }
}
