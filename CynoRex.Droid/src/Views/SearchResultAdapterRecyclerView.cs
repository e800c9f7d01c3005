/*
 * Shows doctor search results in a RecyclerView and handles the actions on each row. The
 * constructor copies the API result list, drops doctors already stored in the local database, and
 * writes the rest into the static DSitems list, which every other member reads and writes by
 * position. Binding fills each row from that list, hides phone rows by privacy setting, and wires
 * name taps to the profile screen and the add-doctor row to the activity's async AddDoctor.
 * Checkbox changes go through CheckedChangeListener, which uses the shared ApiConstants.checkedc
 * and checkedcID values to allow one checked doctor at a time when certain screen flags are "Yes".
 * The hosting activity is cast to MyDoctorsSearchResultView for the profile, add and no-results
 * calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using CynoRex.Models.WebApiModelAsync;
using CynoRex.PCLUtils;
using Android.App;
using CynoRex.Droid.src.DroidUtils;

namespace CynoRex.Droid.Views
{
    /// <summary>
    /// The adapter keeps no list of its own: ItemCount and binding read
    /// DSitems.DoctorSearchResultItems directly, so whatever replaces or edits that static list
    /// changes what this adapter reports.
    /// </summary>
    internal class SearchResultAdapterRecyclerView : RecyclerView.Adapter
    {
        /// <summary>
        /// Holds a row's child views, which are looked up once in OnCreateViewHolder so that
        /// binding does not search the view tree again.
        /// </summary>
        public class MyView : RecyclerView.ViewHolder
        {
            public View view;
            public ImageView DoctorImage;
            public TextView DoctorTitle;
            public TextView DoctorName;
            public TextView DoctorSpecialization;
            public TextView DoctorNumber;
            public TextView Rating;
            public CheckBox Checkbox;
            public LinearLayout ll_User;
            public LinearLayout LLaddDoctor;
            public LinearLayout LLphno;
            public LinearLayout LLphnoview;
            public ImageView CVImageView;
            /// <summary>
            /// Set to true on the first bind, after the name and add-doctor click handlers have
            /// been added to this holder.
            /// </summary>
            public bool ClicksAttached;

            public MyView(View mview, Action<int> listener) : base(mview)
            {
                // The listener gets the holder's position at the time of the tap, not at the time
                // the holder was built.
                mview.Click += (sender, e) => listener(base.Position);
                view = mview;
            }
        }

        /// <summary>
        /// Used as the sender of ItemClick, as the Toast context in CheckedChangeListener, and as
        /// the target of the MyDoctorsSearchResultView casts.
        /// </summary>
        Activity activity;
        public event EventHandler<int> ItemClick;
        public SearchResultAdapterRecyclerView(Activity activity)
        {
            this.activity = activity;
            // Filtering runs in the constructor, so the shared list is already reduced before
            // RecyclerView first asks for ItemCount.
            DoctorsVerify();
        }
        public override int ItemCount
        {
            get
            {
                return DSitems.DoctorSearchResultItems.Count();
            }
        }
        /// <summary>
        /// Each position is its own view type, so RecyclerView only reuses a holder for the same
        /// position; for example, the holder made for row 4 is never bound to row 7.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            return position;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // The checkbox starts visible and the add-doctor row hidden, but OnBindViewHolder sets
            // both again on every bind.
            View itemView = LayoutInflater.From(parent.Context).
                        Inflate(Resource.Layout.DoctorSearchResultView, parent, false);
            // Get child views
            ImageView doctorImage = itemView.FindViewById<ImageView>(Resource.Id.imgv_DoctorImage);
            TextView doctorTitle = itemView.FindViewById<TextView>(Resource.Id.tv_doctorTitle);
            TextView doctorName = itemView.FindViewById<TextView>(Resource.Id.tv_Image_Name);
            TextView doctorSpecialization = itemView.FindViewById<TextView>(Resource.Id.txtspecialization);
            TextView doctorNumber = itemView.FindViewById<TextView>(Resource.Id.txtDoctorNumber);
            TextView rating = itemView.FindViewById<TextView>(Resource.Id.tv_Image_Number);
            LinearLayout lladddoctor = itemView.FindViewById<LinearLayout>(Resource.Id.LLAddDoctor);
            LinearLayout llview = itemView.FindViewById<LinearLayout>(Resource.Id.linview);
            LinearLayout llphno = itemView.FindViewById<LinearLayout>(Resource.Id.viewphone);
            CheckBox checkbox = itemView.FindViewById<CheckBox>(Resource.Id.cb_id);
            checkbox.Visibility = ViewStates.Visible;
            lladddoctor.Visibility = ViewStates.Gone;
            var holder = new MyView(itemView, OnClick)
            {
                DoctorImage = doctorImage,
                DoctorTitle = doctorTitle,
                DoctorName = doctorName,
                DoctorSpecialization = doctorSpecialization,
                DoctorNumber = doctorNumber,
                Rating = rating,
                Checkbox = checkbox,
                LLaddDoctor = lladddoctor,
                LLphno = llphno,
                LLphnoview = llview
            };
            return holder;
        }
        /// <summary>
        /// Raises ItemClick with the activity, not the adapter, as the sender.
        /// </summary>
        void OnClick(int position)
        {
            if (ItemClick != null)
                ItemClick(activity, position);
        }
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var myHolder = holder as MyView;
            var item = DSitems.DoctorSearchResultItems[position];
            // A null entry leaves the row unbound, so it keeps whatever the layout or an earlier
            // bind put there.
            if (DSitems.DoctorSearchResultItems[position] != null)
            {
                myHolder.DoctorTitle.Text = DSitems.DoctorSearchResultItems[position].TitleName;
                myHolder.DoctorName.Text = DSitems.DoctorSearchResultItems[position].DoctorFirstName;
                myHolder.DoctorNumber.Text = DSitems.DoctorSearchResultItems[position].MobileNumber.ToString();
                // A Privacy of "None" or "0" hides both phone rows; any other value shows them.
                if (DSitems.DoctorSearchResultItems[position].Privacy == "None" || DSitems.DoctorSearchResultItems[position].Privacy == "0")
                {
                    myHolder.LLphno.Visibility = ViewStates.Gone;
                    myHolder.LLphnoview.Visibility = ViewStates.Gone;
                }
                else
                {
                    myHolder.LLphno.Visibility = ViewStates.Visible;
                    myHolder.LLphnoview.Visibility = ViewStates.Visible;
                }
                try
                {
                    // When the specialization is "Others", the row shows the doctor's own text in
                    // Specializationtext; if this throws, the catch falls back to the
                    // specialization name.
                    if (DSitems.DoctorSearchResultItems[position].SpecilizationName != "Others")
                    {
                        myHolder.DoctorSpecialization.Text = DSitems.DoctorSearchResultItems[position].SpecilizationName;
                    }
                    else
                    {
                        myHolder.DoctorSpecialization.Text = DSitems.DoctorSearchResultItems[position].Specializationtext;
                    }
                }
                catch (Exception ex)
                {
                    var er = ex.Message.ToString();
                    myHolder.DoctorSpecialization.Text = DSitems.DoctorSearchResultItems[position].SpecilizationName;
                }
                myHolder.Rating.Text = DSitems.DoctorSearchResultItems[position].Rating;
                // ThumbnailBytes holds base64 text, which is decoded to bytes and then to a
                // bitmap; a null value shows the default search icon instead.
                if (DSitems.DoctorSearchResultItems[position].ThumbnailBytes != null)
                {
                    var imageBitmap = AndroidUtils.decodeByteArrayToBitmap(System.Convert.FromBase64String(DSitems.DoctorSearchResultItems[position].ThumbnailBytes));
                    myHolder.DoctorImage.SetImageBitmap(imageBitmap);
                }
                else
                {
                    myHolder.DoctorImage.SetImageResource(Resource.Drawable.doc_search_icon);
                }
                // Every branch of this chain, the final else included, shows the add-doctor row
                // and hides the checkbox, so after binding these two views look the same whatever
                // the flags are.
                if (ApiConstants.DoctorCheckedFromMyReportOtherDoctors == "Yes")
                {
                    myHolder.LLaddDoctor.Visibility = ViewStates.Visible;
                    myHolder.Checkbox.Visibility = ViewStates.Gone;
                }
                else if (ApiConstants.FromEdit == "Yes")
                {
                    myHolder.LLaddDoctor.Visibility = ViewStates.Visible;
                    myHolder.Checkbox.Visibility = ViewStates.Gone;
                }
                else if (ApiConstants.DoctorCheckedFromUploadPrescriptionOtherDoctors == "Yes")
                {
                    myHolder.LLaddDoctor.Visibility = ViewStates.Visible;
                    myHolder.Checkbox.Visibility = ViewStates.Gone;
                }
                else if (ApiConstants.FromEdit == "No")
                {
                    myHolder.LLaddDoctor.Visibility = ViewStates.Visible;
                    myHolder.Checkbox.Visibility = ViewStates.Gone;
                }
                else if (ApiConstants.DoctorCheckedFromMyMedicineOtherDoctors == "Yes")
                {
                    myHolder.LLaddDoctor.Visibility = ViewStates.Visible;
                    myHolder.Checkbox.Visibility = ViewStates.Gone;
                }
                else if (ApiConstants.DoctorCheckedFromMyMedicineOtherDoctors == "No")
                {
                    myHolder.LLaddDoctor.Visibility = ViewStates.Visible;
                    myHolder.Checkbox.Visibility = ViewStates.Gone;
                }
                else if (ApiConstants.DoctorCheckedFromUploadPrescriptionOtherDoctors == "Yes")
                {
                    myHolder.LLaddDoctor.Visibility = ViewStates.Visible;
                    myHolder.Checkbox.Visibility = ViewStates.Gone;
                }
                else
                {
                    myHolder.LLaddDoctor.Visibility = ViewStates.Visible;
                    myHolder.Checkbox.Visibility = ViewStates.Gone;
                }
                // The position is stored in the Tag so that CheckedChangeListener can find the
                // item in DSitems behind the checkbox that changed.
                myHolder.Checkbox.Tag = position;
                // The old listener is removed before the saved state is written into Checked, so
                // that restoring a row does not run the single-selection logic or change
                // ApiConstants.checkedc; a new listener is then attached.
                myHolder.Checkbox.SetOnCheckedChangeListener(null);
                myHolder.Checkbox.Checked = DSitems.DoctorSearchResultItems[position].checkbox;
                myHolder.Checkbox.SetOnCheckedChangeListener(new CheckedChangeListener(activity));

                // Read back by theClickEvent to find the tapped doctor.
                myHolder.DoctorName.Tag = position;
                // Click handlers are added only on a holder's first bind, so a holder bound more
                // than once for this position still runs each handler once per tap.
                if (!myHolder.ClicksAttached)
                {
                myHolder.ClicksAttached = true;
                myHolder.DoctorName.Click += (a, b) =>
                {
                    // Reads the item at the position captured when this handler was added and
                    // opens that doctor's profile through the activity.
                    int checkItemId = DSitems.DoctorSearchResultItems.ElementAtOrDefault(position).DoctorID;
                    (activity as MyDoctorsSearchResultView).DoctorProfileView(checkItemId);
                };
                myHolder.LLaddDoctor.Click += async (a, b) =>
                    {
                        // The row stays unclickable while AddDoctor is awaited, which blocks
                        // repeat taps, and is made clickable again whether the result is true or
                        // false.
                        myHolder.LLaddDoctor.Clickable = false;
                        int checkItemId = DSitems.DoctorSearchResultItems.ElementAtOrDefault(position).DoctorID;
                        string DoctorFirstName = DSitems.DoctorSearchResultItems.ElementAtOrDefault(position).DoctorFirstName;
                        string TitleName = DSitems.DoctorSearchResultItems.ElementAtOrDefault(position).TitleName;
                        int CommunicationTypeID = DSitems.DoctorSearchResultItems.ElementAtOrDefault(position).CommunicationTypeID;
                        int CommunicationOfferingTypeID = DSitems.DoctorSearchResultItems.ElementAtOrDefault(position).CommunicationOfferingTypeID;
                        string CommunicationOfferingTypeName = DSitems.DoctorSearchResultItems.ElementAtOrDefault(position).CommunicationOfferingTypeName;
                        // Title and first name are joined with no separator; for example, "Dr."
                        // and "A" give "Dr.A".
                        string DoctorName = TitleName + DoctorFirstName;
                        var f = await (activity as MyDoctorsSearchResultView).AddDoctor(checkItemId, DoctorName, CommunicationTypeID, CommunicationOfferingTypeID, CommunicationOfferingTypeName);
                        if (f)
                        {
                            myHolder.LLaddDoctor.Clickable = true;
                        }
                        else
                        {
                            myHolder.LLaddDoctor.Clickable = true;
                        };
                    };
                }
            }

        }
        /// <summary>
        /// Takes the row position from the Tag that OnBindViewHolder set on the name TextView, then
        /// opens that doctor's profile.
        /// </summary>
        void theClickEvent(object sender, EventArgs e)
        {

            int position = (int)((TextView)sender).Tag;
            int doctorid = DSitems.DoctorSearchResultItems.ElementAtOrDefault(position).DoctorID;
            (activity as MyDoctorsSearchResultView).DoctorProfileView(doctorid);
        }
        /// <summary>
        /// Loads the API results into DSitems, then keeps only the doctors that the local database
        /// does not already list, and asks the activity for its no-results dialog when none remain.
        /// </summary>
        void DoctorsVerify()
        {
            // Setting this flag turns on the single-selection branch for adding doctors in
            // CheckedChangeListener, unless one of the two flags checked before it is "Yes".
            ApiConstants.Doctoraddingformydoctors = "Yes";
            DSitems.DoctorSearchResultItems = ApiConstants.ObjSearchDoctorsListAsyncFromApi;
            // Removals go into this copy, so the list being looped over and the list behind
            // ApiConstants.ObjSearchDoctorsListAsyncFromApi stay unchanged.
            List<ObjSearchDoctorsList> items = new List<ObjSearchDoctorsList>();
            items.AddRange(DSitems.DoctorSearchResultItems);
            if (DSitems.DoctorSearchResultItems.Count > 0)
            {
                for (int i = 0; i < DSitems.DoctorSearchResultItems.Count; i++)
                {

                    int DId = DSitems.DoctorSearchResultItems[i].DoctorID;
                    int duplicateid = Convert.ToInt32(DSitems.DoctorSearchResultItems[i].DoctorID);
                    // Looks up each result's doctor id in the local database; any match means the
                    // doctor is already saved.
                    if (CynoRex.Services.DataBase.DBServices.UserDoctorDBServices.getuserdoctorlistfromDBwithDId(duplicateid).Count > 0)
                    {
                        try
                        {
                            // If two results share the same id, SingleOrDefault throws, and the
                            // empty catch then keeps both rows.
                            ObjSearchDoctorsList DoctorList = DSitems.DoctorSearchResultItems.SingleOrDefault(x => x.DoctorID == duplicateid);
                            items.Remove(DoctorList);
                        }
                        catch (Exception) { }
                    }
                }
            }
            // DSitems gets a new list rather than the API list, so later checkbox writes to the
            // list do not touch ApiConstants.ObjSearchDoctorsListAsyncFromApi.
            DSitems.DoctorSearchResultItems = new List<ObjSearchDoctorsList>();
            DSitems.DoctorSearchResultItems.AddRange(items);
            // An empty list here means every result was already saved, or the API returned
            // nothing.
            if (DSitems.DoctorSearchResultItems.Count == 0)
            {
                (activity as MyDoctorsSearchResultView).OpenDialogNoResults();
            }
        }


        /// <summary>
        /// Derives from Java.Lang.Object so that a C# class can implement the Android listener
        /// interface.
        /// </summary>
        private class CheckedChangeListener : Java.Lang.Object, CompoundButton.IOnCheckedChangeListener
        {
            private Activity activity;
            public CheckedChangeListener(Activity activity)
            {
                this.activity = activity;
            }
            /// <summary>
            /// The first three branches share the same single-selection logic and are picked by the
            /// screen flags; for example, checking row 2 while checkedc is "" sets checkedc to
            /// "checked" and checkedcID to 2, then checking row 5 fails the id test, so row 5 is
            /// unchecked again with a toast, and unchecking row 2 clears checkedc so another row
            /// can be chosen.
            /// </summary>
            public void OnCheckedChanged(CompoundButton buttonView, bool isChecked)
            {
                if (ApiConstants.DoctorCheckedFromMyReportOtherDoctors == "Yes")
                {
                    // An empty checkedc means no doctor is selected yet, so this change is
                    // recorded whichever way it went.
                    if (ApiConstants.checkedc == "")
                    {
                        if (isChecked)
                        {
                            ApiConstants.checkedc = "checked";
                            var check = ((CheckBox)buttonView).Checked;
                            int id = (int)((CheckBox)buttonView).Tag;
                            ApiConstants.checkedcID = id;
                            DSitems.DoctorSearchResultItems.ElementAt(id).checkbox = check;
                        }
                        else
                        {
                            ApiConstants.checkedc = "";
                            var check = ((CheckBox)buttonView).Checked;
                            int id = (int)((CheckBox)buttonView).Tag;
                            ApiConstants.checkedcID = id;
                            DSitems.DoctorSearchResultItems.ElementAt(id).checkbox = check;
                        }
                    }
                    else if (ApiConstants.checkedc != "" && ApiConstants.checkedcID == (int)((CheckBox)buttonView).Tag)
                    {
                        // The selected row itself was toggled, so the selection is cleared and its
                        // new state is saved.
                        ApiConstants.checkedc = "";
                        var check = ((CheckBox)buttonView).Checked;
                        int id = (int)((CheckBox)buttonView).Tag;
                        ApiConstants.checkedcID = id;
                        DSitems.DoctorSearchResultItems.ElementAt(id).checkbox = check;
                    }
                    else
                    {
                        ((CheckBox)buttonView).Checked = false;
                        // The row was forced unchecked on the previous line because another doctor
                        // is already selected, so false is saved for it.
                        var check = ((CheckBox)buttonView).Checked;
                        int id = (int)((CheckBox)buttonView).Tag;
                        DSitems.DoctorSearchResultItems.ElementAt(id).checkbox = false;
                        Toast.MakeText(activity, "You can select only one Doctor", ToastLength.Long).Show();
                    }
                }
                else if (ApiConstants.DoctorCheckedFromUploadPrescriptionOtherDoctors == "Yes")
                {
                    // Same single-selection logic as above, applied to the upload-prescription
                    // flow.
                    if (ApiConstants.checkedc == "")
                    {
                        if (isChecked)
                        {
                            ApiConstants.checkedc = "checked";
                            var check = ((CheckBox)buttonView).Checked;
                            int id = (int)((CheckBox)buttonView).Tag;
                            ApiConstants.checkedcID = id;
                            DSitems.DoctorSearchResultItems.ElementAt(id).checkbox = check;
                        }
                        else
                        {
                            ApiConstants.checkedc = "";
                            var check = ((CheckBox)buttonView).Checked;
                            int id = (int)((CheckBox)buttonView).Tag;
                            ApiConstants.checkedcID = id;
                            DSitems.DoctorSearchResultItems.ElementAt(id).checkbox = check;
                        }
                    }
                    else if (ApiConstants.checkedc != "" && ApiConstants.checkedcID == (int)((CheckBox)buttonView).Tag)
                    {
                        ApiConstants.checkedc = "";
                        var check = ((CheckBox)buttonView).Checked;
                        int id = (int)((CheckBox)buttonView).Tag;
                        ApiConstants.checkedcID = id;
                        DSitems.DoctorSearchResultItems.ElementAt(id).checkbox = check;
                    }
                    else
                    {
                        ((CheckBox)buttonView).Checked = false;
                        var check = ((CheckBox)buttonView).Checked;
                        int id = (int)((CheckBox)buttonView).Tag;
                        DSitems.DoctorSearchResultItems.ElementAt(id).checkbox = false;
                        Toast.MakeText(activity, "You can select only one Doctor", ToastLength.Long).Show();
                    }
                }
                else if (ApiConstants.Doctoraddingformydoctors == "Yes")
                {
                    // Same single-selection logic again, reached through the flag that
                    // DoctorsVerify sets when the adapter is built.
                    if (ApiConstants.checkedc == "")
                    {
                        if (isChecked)
                        {
                            ApiConstants.checkedc = "checked";
                            var check = ((CheckBox)buttonView).Checked;
                            int id = (int)((CheckBox)buttonView).Tag;
                            ApiConstants.checkedcID = id;
                            DSitems.DoctorSearchResultItems.ElementAt(id).checkbox = check;
                        }
                        else
                        {
                            ApiConstants.checkedc = "";
                            var check = ((CheckBox)buttonView).Checked;
                            int id = (int)((CheckBox)buttonView).Tag;
                            ApiConstants.checkedcID = id;
                            DSitems.DoctorSearchResultItems.ElementAt(id).checkbox = check;
                        }
                    }
                    else if (ApiConstants.checkedc != "" && ApiConstants.checkedcID == (int)((CheckBox)buttonView).Tag)
                    {
                        ApiConstants.checkedc = "";
                        var check = ((CheckBox)buttonView).Checked;
                        int id = (int)((CheckBox)buttonView).Tag;
                        ApiConstants.checkedcID = id;
                        DSitems.DoctorSearchResultItems.ElementAt(id).checkbox = check;
                    }
                    else
                    {
                        ((CheckBox)buttonView).Checked = false;
                        var check = ((CheckBox)buttonView).Checked;
                        int id = (int)((CheckBox)buttonView).Tag;
                        DSitems.DoctorSearchResultItems.ElementAt(id).checkbox = false;
                        Toast.MakeText(activity, "You can select only one Doctor", ToastLength.Long).Show();
                    }
                }
                else
                {
                    // Without any of these flags, each change is saved by its tag, with no limit
                    // on how many doctors are checked.
                    if (isChecked)
                    {
                        var check = ((CheckBox)buttonView).Checked;
                        int id = (int)((CheckBox)buttonView).Tag;
                        DSitems.DoctorSearchResultItems.ElementAt(id).checkbox = check;
                    }
                    else
                    {
                        var check = ((CheckBox)buttonView).Checked;
                        int id = (int)((CheckBox)buttonView).Tag;
                        DSitems.DoctorSearchResultItems.ElementAt(id).checkbox = check;
                    }
                }
            }
        }

    }
}
