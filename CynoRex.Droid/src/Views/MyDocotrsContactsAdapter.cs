/*
 * Shows doctor contacts in a RecyclerView, and from each row's Invite text either posts an SMS
 * invite to the server or opens an invite-and-add screen. Rows come from a static list that the
 * constructor replaces and that the nested checkbox listener also writes to, using the row
 * position kept in each checkbox tag. OnCreateViewHolder inflates a row and caches its widgets in
 * MyView. OnBindViewHolder then fills text and photo, resets visibility, attaches the invite
 * handler once per holder and restores the checkbox state. After a successful invite, static flags
 * in ApiConstants decide which stored activities are finished and which activity starts next.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Net;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using CynoRex.Models;
using Newtonsoft.Json.Linq;
using Android.Provider;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.PCLUtils;
using CynoRex.Droid.Views.MyConnections;
using CynoRex.Droid.Views.Prescriptions;
using Uri = Android.Net.Uri;

namespace CynoRex.Droid.Views
{
    /// <summary>
    /// Adapter for the contacts list; the constructor must run before binding, since it sets the
    /// static list and user id that every other member reads.
    /// </summary>
    public class MyDocotrsContactsAdapter : RecyclerView.Adapter
    {

        /// <summary>
        /// Static, so it is shared by every instance and read by CheckedChangeListener without an
        /// adapter reference; the constructor assigns the caller's list reference rather than a
        /// copy, so a newer adapter replaces the rows an older one sees.
        /// </summary>
        public static List<MyDoctorsContact> items = new List<MyDoctorsContact>();

        public static int pos = 0;

        /// <summary>
        /// Activity used to show toasts, start the next screen and be finished after an invite.
        /// </summary>
        public Activity adaptercontext;
        /// <summary>
        /// Set by the constructor; static, so the most recently built adapter's value is the one
        /// kept.
        /// </summary>
        public static int Loginuserid;
        /// <summary>
        /// Reads the static list, so the count follows whichever list the last constructor
        /// assigned.
        /// </summary>
        public override int ItemCount
        {
            get { return items.Count; }
        }


        /// <summary>
        /// Holds the row's widgets, found once in OnCreateViewHolder so that binding does not
        /// repeat FindViewById.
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
            /// False for a new holder; OnBindViewHolder sets it to true when it attaches the Click
            /// handler.
            /// </summary>
            public bool InviteWired;

            public MyView(View mview) : base(mview)
            {
                view = mview;
            }
        }

        /// <summary>
        /// Returning the position gives every row its own view type, so RecyclerView only reuses a
        /// holder for the same position, which keeps the position captured by the Click handler
        /// matched to its row while the list is unchanged.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            return position;
        }

        /// <summary>
        /// Replaced on every bind with the element being bound, and read again at the end of that
        /// bind for PhotoId and Id.
        /// </summary>
        public MyDoctorsContact item = new MyDoctorsContact();

        public MyDocotrsContactsAdapter(Activity _context, int loginuserid, List<MyDoctorsContact> _listitems)
        {
            adaptercontext = _context;
            items = _listitems;
            MyDocotrsContactsAdapter.Loginuserid = loginuserid;
        }

        /// <summary>
        /// The second argument is the view type, which here equals the row position; every type
        /// inflates the same layout.
        /// </summary>
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int position)
        {
            View itemview = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.contact_list_view, parent, false);

            ImageView ContactImage = itemview.FindViewById<ImageView>(Resource.Id.IV_ContactImage);
            TextView txtContactName = itemview.FindViewById<TextView>(Resource.Id.txtContactName);
            TextView txtContactNumber = itemview.FindViewById<TextView>(Resource.Id.txtContactNumber);
            TextView Is_Hs_img = itemview.FindViewById<TextView>(Resource.Id.WillPayImg);
            CheckBox chkCaptain = itemview.FindViewById<CheckBox>(Resource.Id.chkCaptain);

            LinearLayout LL_User = itemview.FindViewById<LinearLayout>(Resource.Id.LL_user);
            TextView InviteUser = itemview.FindViewById<TextView>(Resource.Id.Inviteuser);
            TextView TxtAdd = itemview.FindViewById<TextView>(Resource.Id.Txtadd);
            // Hidden here and again on each bind, so the add text is never shown by this adapter.
            TxtAdd.Visibility = ViewStates.Gone;

            MyView vhitem = new MyView(itemview)
            {
                ContactImage = ContactImage,
                ContactName = txtContactName,
                ContactNumber = txtContactNumber,
                Is_Hs_img = Is_Hs_img,
                chkCaptain = chkCaptain,
                InviteUser = InviteUser,
                LL_User = LL_User,
                Txtadd = TxtAdd,
            };
            return vhitem;
        }

        /// <summary>
        /// Fills one row from items[position]; its steps run in order, and the photo step at the
        /// end overrides the photo set earlier.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            MyView viewholder = holder as MyView;
            // The new object is discarded at once; item ends up referring to the list element
            // itself, not a copy.
            item = new MyDoctorsContact();
            item = items[position];
            // A null name or number leaves whatever text the TextView already had.
            if (items[position].DisplayName != null)
            {
                viewholder.ContactName.Text = items[position].DisplayName;
            }
            if (items[position].PhoneNumber != null)
            {
                viewholder.ContactNumber.Text = items[position].PhoneNumber;
            }
            // Any exception while parsing or loading the photo is swallowed, so the row keeps its
            // previous image.
            try
            {
                if (items[position].photopath != null && items[position].photopath.Length > 0)
                {
                    viewholder.ContactImage.SetImageURI(Uri.Parse(items[position].photopath));

                }
                else
                {
                    viewholder.ContactImage.SetImageResource(Resource.Drawable.Avatar);
                }

            }
            catch (Exception ex)
            {
                ex.ToString();
            }

            // Visibility is reset on every bind: the checkbox is shown, while the user row, badge,
            // invite text and add text are hidden.
            viewholder.chkCaptain.Visibility = ViewStates.Visible;
            viewholder.LL_User.Visibility = ViewStates.Gone;

            viewholder.Is_Hs_img.Visibility = ViewStates.Gone;
            viewholder.InviteUser.Visibility = ViewStates.Gone;
            viewholder.Txtadd.Visibility = ViewStates.Gone;

            // Only the label text changes here; the invite text keeps the visibility set just
            // above.
            if (ApiConstants.FromDoctorSearch == "Yes")
            {
                viewholder.InviteUser.Text = "Invite";
                viewholder.Is_Hs_img.Visibility = ViewStates.Gone;
            }

            // Adds the handler on the first bind of a holder only, so one tap runs it once.
            if (!viewholder.InviteWired)
            {
            viewholder.InviteWired = true;
            // The lambda captures viewholder and the position of the bind that attached it; the
            // row and invite text are disabled before any await so repeated taps are blocked while
            // the request runs.
            viewholder.InviteUser.Click += (async (o, e) =>
            {
                viewholder.LL_User.Enabled = false;
                viewholder.InviteUser.Enabled = false;
                viewholder.LL_User.Clickable = false;
                viewholder.InviteUser.Clickable = false;

                // The number is read from the list at tap time, so a change to the element after
                // binding is picked up.
                string Phonenumber = items[position].PhoneNumber;

                // Strips brackets, dashes, spaces and "+", then keeps the last ten characters.
                // Example: "+1 (555) 123-4567" becomes "15551234567", then "5551234567".
                if (Phonenumber != null && Phonenumber != "")
                {
                    if (Phonenumber.ToString().Contains(")"))
                    {
                        Phonenumber = (Phonenumber.ToString()).Replace(")", "");
                    }
                    if (Phonenumber.ToString().Contains("("))
                    {
                        Phonenumber = (Phonenumber.ToString()).Replace("(", "");
                    }
                    if (Phonenumber.ToString().Contains("-"))
                    {
                        Phonenumber = Phonenumber.ToString().Replace("-", "");
                    }
                    Phonenumber = Phonenumber.Replace(" ", "").Replace("+", "");
                    if (Phonenumber.ToString().Length > 10)
                    {
                        Phonenumber = Phonenumber.GetLast(10);
                    }
                }

                // The display name is sent as the invitee's first name.
                var friendname = items[position].DisplayName;

                // The user id in the request comes from the first stored login record.
                var logindetails = UserInfoDBServices.GetUserLoginDetailsfromDB_static();

                // A null number skips both branches, so the row and invite text stay disabled from
                // the start of the handler.
                if (Phonenumber != null)
                {
                    // With the search flag set to "Yes", the invite is posted to the server; any
                    // other value opens InviteAndAddDoctorView instead.
                    if (ApiConstants.FromDoctorSearch == "Yes"){

                        var url = ApiConstants.SMSInvite;

                        // Request body: UserId as a string, the cleaned ten-digit number, the
                        // display name and a CountryID that is always 1.
                        JObject inputJson = new JObject();
                        inputJson.Add("UserId", logindetails[0].userid.ToString());
                        inputJson.Add("ContactNumber", Phonenumber);
                        inputJson.Add("FirstName", friendname);
                        inputJson.Add("CountryID", 1);

                        // Awaits the connectivity check inside the async handler.
                        if (await Utils.CheckInternet())
                        {
                            // The result's IsSuccessful and ErrorMessage decide which branch runs
                            // below.
                            SuccessResult data = await CommonMethods.SaveNewInviteDoctorDetails(inputJson, url);
                            if (data.IsSuccessful)
                            {
                                // On success only the invite text is re-enabled; the user row
                                // stays disabled.
                                viewholder.LL_User.Enabled = false;
                                viewholder.InviteUser.Enabled = true;
                                viewholder.LL_User.Clickable = true;
                                viewholder.InviteUser.Clickable = true;
                                Toast.MakeText(adaptercontext, "Invited Successfully...", ToastLength.Long).Show();
                                // Finish only schedules this activity to close, so the rest of the
                                // handler still runs and can start the next activity from it.
                                adaptercontext.Finish();

                                // Empties all four shared contact lists so the next contacts
                                // screen rebuilds them.
                                PMyDoctorsContactLists.contactList.Clear();
                                PMyDoctorsContactLists.contactListstoRemove.Clear();
                                PMyDoctorsContactLists.contactLists.Clear();
                                PMyDoctorsContactLists.RemoveContacts.Clear();
                                // The flags are tested in order and the first match wins, e.g.
                                // with DoctorSearchfromSearchView "" and
                                // DoctorCheckedFromMyReportOtherDoctors "Yes" plus FromEdit "No",
                                // the popup list, add-report and search views are finished and
                                // AddMyReportsView starts; if that flag is "Yes" but FromEdit is
                                // neither "Yes" nor "No", no activity starts.
                                if (ApiConstants.DoctorSearchfromSearchView == "Yes")
                                {
                                    // Clears both search flags so the next invite does not take
                                    // this route again.
                                    ApiConstants.DoctorSearchfromSearchView = "";
                                    ApiConstants.DocSearchResView = false;
                                    adaptercontext.Finish();
                                    // An exception from any Finish call skips the remaining calls
                                    // in this block but is caught, so the start below still runs.
                                    try
                                    {
                                        //Stop Old Connection View
                                        ConnectionsView.mContext.Finish();
                                        //Stop Old Contacts Search View
                                        MyDoctorsSearchView.mContext.Finish();
                                    }
                                    catch (Exception ex)
                                    {
                                        ex.Message.ToString();
                                    }
                                    // Opens a new connections screen in place of the ones just
                                    // finished.
                                    Intent intent = new Intent(adaptercontext, typeof(ConnectionsView));
                                    adaptercontext.StartActivity(intent);
                                }
                                else if (ApiConstants.DoctorCheckedFromMyReportOtherDoctors == "Yes")
                                {
                                    // FromEdit chooses between returning to the edit-report screen
                                    // ("Yes") and the add-report screen ("No").
                                    if (ApiConstants.FromEdit == "Yes")
                                    {
                                        try
                                        {
                                            //Stop Edit Report View
                                            EditMyReportsProfileView.mcontext.Finish();
                                            //Stop Old Connection List View
                                            popupSelectDoctListView.mContext.Finish();
                                            //Stop Old Contacts Search View
                                            MyDoctorsSearchView.mContext.Finish();
                                        }
                                        catch (Exception ex)
                                        {
                                            ex.Message.ToString();
                                        }
                                        Intent intent = new Intent(adaptercontext, typeof(EditMyReportsProfileView));
                                        adaptercontext.StartActivity(intent);
                                    }
                                    else if(ApiConstants.FromEdit == "No")
                                    {
                                        try
                                        {
                                            popupSelectDoctListView.mContext.Finish();
                                            AddMyReportsView.mcontext.Finish();
                                            //Stop Old Contacts Search View
                                            MyDoctorsSearchView.mContext.Finish();
                                        }
                                        catch (Exception ex)
                                        {
                                            ex.Message.ToString();
                                        }
                                        Intent intent = new Intent(adaptercontext, typeof(AddMyReportsView));
                                        adaptercontext.StartActivity(intent);
                                    }

                                }
                                else if (ApiConstants.FromEdit == "Yes")
                                {
                                    try
                                    {
                                        //Stop Edit Report View
                                        EditMyReportsProfileView.mcontext.Finish();
                                        //Stop Old Connection List View
                                        popupSelectDoctListView.mContext.Finish();
                                        //Stop Old Contacts Search View
                                        MyDoctorsSearchView.mContext.Finish();
                                    }
                                    catch (Exception ex)
                                    {
                                        ex.Message.ToString();
                                    }
                                    Intent intent = new Intent(adaptercontext, typeof(EditMyReportsProfileView));
                                    adaptercontext.StartActivity(intent);
                                }
                                else if (ApiConstants.DoctorCheckedFromUploadPrescriptionOtherDoctors == "Yes")
                                {
                                    try
                                    {
                                        //Stop Upload Prescription View
                                        AddUploadPrescriptionView.AddMyPrescriptionViewActivity.Finish();
                                        //Stop Old Connection List View
                                        popupSelectDoctListView.mContext.Finish();
                                        //Stop Old Contacts Search View
                                        MyDoctorsSearchView.mContext.Finish();
                                    }
                                    catch (Exception ex)
                                    {
                                        ex.Message.ToString();
                                    }
                                    Intent intent = new Intent(adaptercontext, typeof(AddUploadPrescriptionView));
                                    adaptercontext.StartActivity(intent);
                                }
                                else if (ApiConstants.FromEdit == "No")
                                {
                                    try
                                    {
                                        AddMyReportsView.mcontext.Finish();
                                        //Stop Old Connection List View
                                        popupSelectDoctListView.mContext.Finish();
                                        //Stop Old Contacts Search View
                                        MyDoctorsSearchView.mContext.Finish();
                                    }
                                    catch (Exception ex)
                                    {
                                        ex.Message.ToString();
                                    }
                                    Intent intent = new Intent(adaptercontext, typeof(AddMyReportsView));
                                    adaptercontext.StartActivity(intent);
                                }
                                else if (ApiConstants.DoctorCheckedFromMyMedicineOtherDoctors == "Yes")
                                {
                                    try
                                    {
                                        //Stop Upload Prescription View
                                        AddUploadPrescriptionView.AddMyPrescriptionViewActivity.Finish();
                                        //Stop Old Connection List View
                                        popupSelectDoctListView.mContext.Finish();
                                        //Stop Old Contacts Search View
                                        MyDoctorsSearchView.mContext.Finish();
                                    }
                                    catch (Exception ex)
                                    {
                                        ex.Message.ToString();
                                    }
                                    Intent intent = new Intent(adaptercontext, typeof(AddUploadPrescriptionView));
                                    adaptercontext.StartActivity(intent);
                                }
                                else if (ApiConstants.DoctorCheckedFromMyMedicineOtherDoctors == "No")
                                {
                                    try
                                    {
                                        EditMyprescriptionView.AddMyPrescriptionViewActivity.Finish();
                                        //Stop Old Connection List View
                                        popupSelectDoctListView.mContext.Finish();
                                        //Stop Old Contacts Search View
                                        MyDoctorsSearchView.mContext.Finish();
                                    }
                                    catch (Exception ex)
                                    {
                                        ex.Message.ToString();
                                    }
                                    Intent intent = new Intent(adaptercontext, typeof(EditMyprescriptionView));
                                    adaptercontext.StartActivity(intent);
                                }
                                else if (ApiConstants.DocSearchResView == true)
                                {
                                    ApiConstants.DoctorSearchfromSearchView = "";
                                    ApiConstants.DocSearchResView = false;
                                    adaptercontext.Finish();
                                    try
                                    {
                                        //Stop Old Contacts Search View
                                        MyDoctorsSearchResultView.mcontext.Finish();
                                    }
                                    catch (Exception ex)
                                    {
                                        ex.Message.ToString();
                                    }
                                    Intent intent = new Intent(adaptercontext, typeof(MyDoctorsSearchResultView));
                                    adaptercontext.StartActivity(intent);
                                }
                                else
                                {
                                    adaptercontext.Finish();
                                    try
                                    {
                                        //Stop Old Connection View
                                        ConnectionsView.mContext.Finish();
                                        //Stop Old Contacts Search View
                                        MyDoctorsSearchView.mContext.Finish();
                                    }
                                    catch (Exception ex)
                                    {
                                        ex.Message.ToString();
                                    }
                                    Intent intent = new Intent(adaptercontext, typeof(ConnectionsView));
                                    adaptercontext.StartActivity(intent);
                                }

                            }
                            else
                            {
                                // On failure every control is re-enabled so the user can retry,
                                // and the server's message is shown when it is not empty.
                                viewholder.InviteUser.Enabled = true;
                                viewholder.LL_User.Enabled = true;
                                viewholder.LL_User.Clickable = true;
                                viewholder.InviteUser.Clickable = true;
                                if (data.ErrorMessage != null && data.ErrorMessage != "")
                                { Toast.MakeText(adaptercontext, data.ErrorMessage.ToString(), ToastLength.Long).Show(); }
                                else
                                {
                                    Toast.MakeText(adaptercontext, "Invite Sending Failed, Please Try Again...", ToastLength.Long).Show();
                                }
                            }
                        }
                        else
                        {
                                // Without internet, the activity is finished, the controls are
                                // re-enabled, and only contactLists of the four shared lists is
                                // cleared.
                                adaptercontext.Finish();
                                viewholder.LL_User.Enabled = true;
                                viewholder.InviteUser.Enabled = true;
                                viewholder.LL_User.Clickable = true;
                                viewholder.InviteUser.Clickable = true;
                                PMyDoctorsContactLists.contactLists.Clear();
                            Toast.MakeText(adaptercontext, "Please Check Internet...", ToastLength.Short).Show();
                        }
                    }
                    else
                    {
                        // Sets the report flag that the success routing above tests, and passes
                        // the cleaned number to the next screen as the "PhoneNumber" extra.
                        ApiConstants.DoctorCheckedFromMyReportOtherDoctors = "Yes";
                        viewholder.LL_User.Enabled = true;
                        viewholder.InviteUser.Enabled = true;
                        viewholder.LL_User.Clickable = true;
                        viewholder.InviteUser.Clickable = true;
                        Intent intent = new Intent(adaptercontext, typeof(InviteAndAddDoctorView));
                        intent.PutExtra("PhoneNumber", Phonenumber);
                        adaptercontext.StartActivity(intent);
                    }
                }
            });
            }



            // The tag carries the row position, which CheckedChangeListener uses to find the list
            // element.
            viewholder.chkCaptain.Tag = position;
            // The listener is removed before Checked is restored, so setting the saved value does
            // not call OnCheckedChanged and write back to the list.
            viewholder.chkCaptain.SetOnCheckedChangeListener(null);
            viewholder.chkCaptain.Checked = items[position].checkbox;
            // A new listener is attached on each bind, after the state has been restored.
            viewholder.chkCaptain.SetOnCheckedChangeListener(new CheckedChangeListener(adaptercontext));

            // Both outcomes below replace the image set from photopath earlier in this bind; a
            // null PhotoId shows the avatar and ends the bind.
            if (item.PhotoId == null)
            {
                viewholder.ContactImage.SetImageResource(Resource.Drawable.Avatar);
                return;
            }

            // Builds the Android contacts photo URI from the contact Id, e.g. Id 42 gives the
            // contacts content URI followed by "/42/photo".
            Uri contactPhotoUri = Uri.WithAppendedPath(ContentUris.WithAppendedId(ContactsContract.Contacts.ContentUri, item.Id), "photo");
            // Set the image in the ImageView for this row
            viewholder.ContactImage.SetImageURI(contactPhotoUri);
        }

        /// <summary>
        /// Handles checkbox changes for every row and writes the state back to the static list by
        /// the tagged position.
        /// </summary>
        private class CheckedChangeListener : Java.Lang.Object, CompoundButton.IOnCheckedChangeListener
        {
            private Activity activity;

            public CheckedChangeListener(Activity activity)
            {
                this.activity = activity;
            }

            /// <summary>
            /// Ignores isChecked and forces the box and the item to checked, so a tap never clears
            /// it; forcing Checked after an uncheck calls this method again with true, and that
            /// call changes nothing more.
            /// </summary>
            public void OnCheckedChanged(CompoundButton buttonView, bool isChecked)
            {
                // get the checked checkbox from the given view
                CheckBox checkbox = (CheckBox)buttonView;

                // (will always be true for checked items, that's life)
                checkbox.Checked = true;

                // retrieve the value for this view
                bool value = checkbox.Checked;

                // save the checkbox value based on position
                int _position = (int)checkbox.Tag;
                // ElementAt uses the static list directly, so it writes to the list assigned by
                // the most recent constructor.
                MyDocotrsContactsAdapter.items.ElementAt(_position).checkbox = true;
            }
        }



    }
}
