/*
 * An Android activity that lists one thread's posts from the local database with a checkbox on
 * each row, lets the user select all or some of them, and forwards the selected post IDs to a
 * forward screen. OnCreate finds the views, reads the intent extras, starts the asynchronous post
 * load into a RecyclerView adapter, and attaches the click handlers. Each row's selection is held
 * in the checkbox flag of its rnpost item. checkboxselection gathers the checked items into
 * JASelectedPostIDs, which is passed on through the static
 * ApiConstants.ReportNowJAForwardPostList.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Widget;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.Services.DataBase.Tables;
using MvvmCross.Droid.Views;
using Newtonsoft.Json.Linq;


namespace CynoRex.Droid.Views.SeekOpinion
{
    [Activity(Label = "RNThreadPostSelectionListView",Theme = "@android:style/Theme.Holo.Light.NoActionBar")]
    public class RNThreadPostSelectionListView : MvxActivity
    {
        Resources res;
        /// <summary>
        /// Holds the most recently created instance so that static code and the adapter's listener
        /// can reach it; it is set in OnCreate before any other setup.
        /// </summary>
        public static RNThreadPostSelectionListView mContext;

        RecyclerView getmypostlistbythread_lv;
        public RecyclerView.LayoutManager recyclerlayout;
        RNGetPostListCheckBoxRecyclerViewAdapter recycleradapter;

        public int threadid;
        public string str_selectedthreaid;
        public string str_selectedtitle, str_selectedLoginUserID, OwnerofThread;

        bool bol_ThreadRestrict;

        LinearLayout ll_home, ll_back;
        /// <summary>
        /// Starts empty and is replaced by the database result, so the selection code sees zero
        /// items until the load finishes.
        /// </summary>
        public List<rnpost> UserGetPostByThreadIDListFromDB = new List<rnpost>();

        public TextView tv_title_header;
        public TextView tv_Cancel, Btn_forward;
        public static CheckBox cb_selectall;
        JObject JObjReplyPostThread;

        JArray JArrTextPostedList = new JArray();
        JArray JArrAudioPostedList = new JArray();
        JArray JArrVideoPostedList = new JArray();
        JArray JArrPhotoPostedList = new JArray();
        string ErrorMessage = "Unable to Send Message.Try again..!";
        string Ownerofthread = "";

        /// <summary>
        /// Collects one {"PostId": id} object per checked post when Forward is pressed; for
        /// example, checked posts 5 and 9 give [{"PostId":5},{"PostId":9}].
        /// </summary>
        JArray JASelectedPostIDs = new JArray();
               
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.com_rn_activity_threadpost_selection_list);
            mContext = this;
            res = mContext.Resources;
            initComponent();
            // Must follow initComponent, and both must run before the handlers are attached below,
            // because those handlers use the views and extras set here.
            intentValues();

            recyclerlayout =new LinearLayoutManager(this);
            getmypostlistbythread_lv.SetLayoutManager(recyclerlayout);
            // This is async void and is not awaited, so BottomReplyClicks can run before the
            // adapter exists.
            GetPostDataFromDB();
            TopActionButtonClicks();
            BottomReplyClicks();

           
        }

        public void initComponent()
        {
            tv_title_header=FindViewById<TextView>(Resource.Id.tv_title_header);

            ll_back=FindViewById<LinearLayout>(Resource.Id.ll_back);
            tv_Cancel=FindViewById<TextView>(Resource.Id.tv_Cancel);
            Btn_forward=FindViewById<TextView>(Resource.Id.btn_forward);
            cb_selectall= FindViewById<CheckBox>(Resource.Id.cb_selectall);

            getmypostlistbythread_lv=FindViewById<RecyclerView>(Resource.Id.my_recycler_view);
        }

        public void intentValues()
        {
            // GetString returns null for a missing key, so calling ToString on the result throws
            // if the caller did not supply Title, ThreadID, UserID or Owner.
            str_selectedtitle = Intent.Extras.GetString("Title").ToString();
            str_selectedthreaid = Intent.Extras.GetString("ThreadID").ToString();

            // Throws FormatException when the ThreadID extra is not an integer.
            threadid = int.Parse(str_selectedthreaid);
            str_selectedLoginUserID=Intent.Extras.GetString("UserID").ToString();

            
            Ownerofthread= Intent.Extras.GetString("Owner").ToString();

          }

        public void TopActionButtonClicks()
        {
            ll_back.Click += delegate
            {
                OnBackPressed();
            };
                   
        }

        public async void GetPostDataFromDB()
        {
            // The query uses the thread ID stored in ApiConstants, not the ThreadID extra read in
            // intentValues.
            var stored_rn_postdetail  = await RNPostListDBServices.RN_GetPostListbyThreadIDFromDB(ApiConstants.RN_ThreadID);

            if (stored_rn_postdetail!=null && stored_rn_postdetail.Count>0)
            {
                UserGetPostByThreadIDListFromDB =stored_rn_postdetail;
                try
                {
                    // int.Parse throws here if RN_ThreadCreatedBy is not numeric; the catch shows
                    // that exception as a toast, and the list stays empty.
                    recycleradapter = new RNGetPostListCheckBoxRecyclerViewAdapter(mContext, UserGetPostByThreadIDListFromDB, str_selectedtitle,int.Parse( ApiConstants.RN_ThreadCreatedBy));

                    getmypostlistbythread_lv.SetAdapter(recycleradapter);
                
                }
                catch (Exception e)
                {
                    Toast.MakeText(mContext, e.ToString(), ToastLength.Long).Show();
                }
            }
            else
            {
                Toast.MakeText(mContext,"No Thread List in DB",ToastLength.Short).Show();
            }
        }

        /// <summary>
        /// Base.OnBackPressed is not called. Instead, the reply activity is closed through its
        /// static context, and then this one is closed. The first try swallows any exception, such
        /// as a null context, so Finish still runs.
        /// </summary>
        public override void OnBackPressed()
        {
            try
            {
                RNThreadPostReplyView.RN_ThreadReply_mContext.Finish();
            }
            catch (Exception e)
            {
                e.ToString();
            }
            try
            {
               Finish();
            }

            catch (Exception e)
            {
                e.ToString();
            }
        }

        public async void BottomReplyClicks()
        {
            // Select-all starts checked, and the shared status flag is set to "Yes" before the
            // user acts.
            cb_selectall.Checked =true;
            // The null-conditional covers the case where the asynchronous load has not yet created
            // the adapter.
            recycleradapter?.NotifyDataSetChanged();
            cb_selectall.SetOnCheckedChangeListener(new RNGetPostListCheckBoxRecyclerViewAdapter.CheckedChangeListener(mContext));
            RNGetPostListCheckBoxRecyclerViewAdapter.CheckedChangeListener.allchecked();
            ApiConstants.checkbox_status_thread = "Yes";   
    
            // Click fires after the toggle, so Checked already holds the new state. Each branch
            // reattaches the listener, calls allchecked, and refreshes the adapter so the row
            // checkboxes redraw.
            cb_selectall.Click += (object sender, EventArgs e) =>
            {
                if (cb_selectall.Checked)
                {
                    cb_selectall.Checked = true;
                    cb_selectall.SetOnCheckedChangeListener(new RNGetPostListCheckBoxRecyclerViewAdapter.CheckedChangeListener(mContext));
                    RNGetPostListCheckBoxRecyclerViewAdapter.CheckedChangeListener.allchecked();
                    recycleradapter.NotifyDataSetChanged();
                }
                else
                {
                    cb_selectall.Checked = false;
                    cb_selectall.SetOnCheckedChangeListener(new RNGetPostListCheckBoxRecyclerViewAdapter.CheckedChangeListener(mContext));
                    RNGetPostListCheckBoxRecyclerViewAdapter.CheckedChangeListener.allchecked();
                    recycleradapter.NotifyDataSetChanged();
                }
            };
      
            // Cancel returns to the thread's post list with the same title, thread and user, then
            // closes this screen.
            tv_Cancel.Click += (object sender, EventArgs e) =>
            {
                
                Intent newintent = new Intent(mContext, typeof(RNPostByThreadView));
                newintent.PutExtra("Title", str_selectedtitle);
                newintent.PutExtra("ThreadID", str_selectedthreaid);
                newintent.PutExtra("UserID", str_selectedLoginUserID);
                StartActivity(newintent);
                Finish();
            };

            Btn_forward.Click += (object sender, EventArgs e) =>
            {
                // Rebuilds the selection from the current checkbox flags. If nothing is checked,
                // the array stays empty and the toast below is shown instead.
                checkboxselection();

              if (JASelectedPostIDs.Count > 0)
                {
                    ApiConstants.ReportNowJAForwardPostList = JASelectedPostIDs;
                    Intent newintent = new Intent(mContext, typeof(RNCustom_ForwardListView));
                    newintent.PutExtra("Title", str_selectedtitle);
                    newintent.PutExtra("ThreadID", str_selectedthreaid);
                    newintent.PutExtra("PostID", "0");
                    newintent.PutExtra("ForwardStatus", "PFP");
                    // Appending "" turns a null owner into an empty string.
                    newintent.PutExtra("Owner", Ownerofthread+"");
                    newintent.PutExtra("UserID", str_selectedLoginUserID);
                    StartActivity(newintent);
                    // The activity closes only after a successful forward, so JASelectedPostIDs
                    // gets filled just once per instance.
                    Finish();
                }

                else
                {
                    Toast.MakeText(mContext, "Please select atleast One Message.", ToastLength.Long).Show();
                }



            };

        }

        public void checkboxselection()
        {
            try
            {
                // Only items whose checkbox flag is true are added, in list order. Any exception
                // is swallowed, which keeps whatever entries were added before the failure.
                if (UserGetPostByThreadIDListFromDB.Count > 0 && UserGetPostByThreadIDListFromDB != null)
                {
                    int length = UserGetPostByThreadIDListFromDB.Count;
                    JObject jsonobj = new JObject();
                    JArray jsonArray = new JArray();

                    for (int i = 0; i < length; i++)
                    {
                        // A fresh object is needed for each item, because a JObject that already
                        // has a parent is copied rather than shared when it is added to a JArray.
                        jsonobj = new JObject();

                        if (UserGetPostByThreadIDListFromDB[i].checkbox.Equals(true))
                        {

                            jsonobj.Add("PostId", UserGetPostByThreadIDListFromDB[i].postid);
                            JASelectedPostIDs.Add(jsonobj);
                        }
                    }
                }
            }
            catch (Exception e)
            {
              e.ToString();
                    
            }
        }
    }
}
