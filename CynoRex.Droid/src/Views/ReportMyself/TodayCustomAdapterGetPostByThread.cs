/*
 * Renders a thread's posts in a RecyclerView. For each row it loads the post's text, photo, audio,
 * video, forwarded-report and forwarded-prescription entries from the local database by post id.
 * It then shows or hides each section and hands every non-empty media list to its own horizontal
 * child adapter. The outer adapter and both media adapters below bind clicks the same way: detach
 * the handler stored on the view holder, build a new one that closes over the current position,
 * and attach it. Delete and share first check connectivity; delete asks for confirmation, calls
 * the web API, removes the post locally and relaunches the thread screen. The per-row lists and
 * child adapters are instance fields that every bind overwrites.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.Support.V7.Widget;
using Android.Support.V4.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.Services.DataBase.Tables;

using CynoRex.Services.WebApi.WebApiServices;
using CynoRex.Models.WebApiModelAsync;

using Android.Media;
using Java.IO;
using System.Dynamic;
using Java.Util.Regex;
using Android.Text.Util;
using Android.Text.Method;
using Newtonsoft.Json.Linq;

namespace CynoRex.Droid.Views.ReportMyself
{
    /// <summary>
    /// Outer adapter for the thread's post list; one row per entry in items, each row hosting up to
    /// five nested horizontal RecyclerViews.
    /// </summary>
    public class TodayCustomAdapterGetPostByThread : RecyclerView.Adapter
    {
        public const string TAG = "TodayCustomAdapterGetPostByThreadListforRecyclerView";

        /// <summary>
        /// Activity used both as the Android context for views and dialogs and to start or finish
        /// screens from the click handlers.
        /// </summary>
        Activity context;
        /// <summary>
        /// Post rows in display order; ItemCount and every position lookup index into this list.
        /// </summary>
        List<post> items = new List<post>();
        /// <summary>
        /// Scratch lists filled by OnBindViewHolder for the row being bound, so after any bind they
        /// describe only that row, not the whole thread.
        /// </summary>
        List<textpost> UserGetTextPostListByPostIDFromDB = new List<textpost>();
        List<audiopost> UserGetAudioPostListByPostFromDB = new List<audiopost>();
        List<videopost> UserGetVideoPostListByPostIDFromDB = new List<videopost>();
        List<photopost> UserGetPhotoPostListByPostIDFromDB = new List<photopost>();
        List<fwdreports> UserGetMyReportsPostListByPostIDFromDB = new List<fwdreports>();
        List<fwdprescription> UserGetMyPrescriptionPostListByPostIDFromDB = new List<fwdprescription>();
        /// <summary>
        /// Layout managers and child adapters are reassigned for every created holder or bound row;
        /// each field ends up pointing at the most recent one only.
        /// </summary>
        RecyclerView.LayoutManager PhotoRecyclerLayout;
        TodayPostPhotoImageAdapterRecyclerView PhotoRecyclerAdapter;

        RecyclerView.LayoutManager AudioRecyclerLayout;
        TodayPostAudioRecordedImageAdapterRecyclerView AudioRecyclerAdapter;

        RecyclerView.LayoutManager VideoRecyclerLayout;
        TodayPostVideoRecordedImageAdapterRecyclerView VideoRecyclerAdapter;


        RecyclerView.LayoutManager MyPrescriptionRecyclerLayout;
        TFwdPrescriptionPostlistAdptr PrescriptionRecyclerAdpter;

        RecyclerView.LayoutManager MyReportsRecyclerLayout;
        TFwdReportPostlistAdptr ReportsRecyclerAdpter;

        /// <summary>
        /// Thread title, passed back to TodayPostByThreadView when that screen is relaunched after
        /// a successful delete.
        /// </summary>
        string st_title;
        /// <summary>
        /// Stored from the constructor; no method here reads it.
        /// </summary>
        int threadcreatedby;

        /// <summary>
        /// Keeps the caller's list by reference, so ItemCount reflects that list's current size.
        /// </summary>
        public TodayCustomAdapterGetPostByThread(Activity _context, List<post> _items, string str_title, int threadCreatedUserID)
        {
            this.context = _context;
            this.items = _items;
            this.st_title = str_title;
            this.threadcreatedby = threadCreatedUserID;
        }

        /// <summary>
        /// Row count equals the number of posts; an empty list gives zero rows and no binds.
        /// </summary>
        public override int ItemCount
        {
            get
            {
                return items.Count;
            }
        }

        /// <summary>
        /// Splits rows on the post's createdby: a createdby of 0 gives view type 0, any other value
        /// such as 42 gives view type 1.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            int int_type = 0;
            string str = items[position].userid.ToString();

            string str_createdby = items[position].createdby.ToString();
            if (str_createdby == "0")
            {
                int_type = 0;
            }
            else
            {
                int_type = 1;
            }

            return int_type;
        }

        /// <summary>
        /// The second argument is the view type from GetItemViewType, not a row position. Both
        /// types inflate the same layout and get the same setup.
        /// </summary>
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup viewGroup, int position)
        {
            var itemView = LayoutInflater.From(viewGroup.Context).Inflate(Resource.Layout.ReportMyselfCommonTextviewRecycleviewlist, viewGroup, false);
            switch (position)
            {
                case 0:
                    itemView = LayoutInflater.From(viewGroup.Context).Inflate(Resource.Layout.ReportMyselfCommonTextviewRecycleviewlist, viewGroup, false);
                    break;
                case 1:
                    itemView = LayoutInflater.From(viewGroup.Context).Inflate(Resource.Layout.ReportMyselfCommonTextviewRecycleviewlist, viewGroup, false);
                    break;
                default:
                    break;
            }

            // Each nested RecyclerView gets its own new LinearLayoutManager, because one layout
            // manager can be attached to only one RecyclerView at a time.
            var vh = new ViewHolder(itemView);
            if (position == 1)
            {
                AudioRecyclerLayout = new LinearLayoutManager(context, LinearLayoutManager.Horizontal, false);
                vh.gallery_audiolist.SetLayoutManager(AudioRecyclerLayout);

                PhotoRecyclerLayout = new LinearLayoutManager(context, LinearLayoutManager.Horizontal, false);
                vh.gallery_photolist.SetLayoutManager(PhotoRecyclerLayout);

                VideoRecyclerLayout = new LinearLayoutManager(context, LinearLayoutManager.Horizontal, false);
                vh.gallery_videolist.SetLayoutManager(VideoRecyclerLayout);

                MyReportsRecyclerLayout = new LinearLayoutManager(context, LinearLayoutManager.Horizontal, false);
                vh.Rcv_Reports.SetLayoutManager(MyReportsRecyclerLayout);

                MyPrescriptionRecyclerLayout = new LinearLayoutManager(context, LinearLayoutManager.Horizontal, false);
                vh.Rcv_Prescription.SetLayoutManager(MyPrescriptionRecyclerLayout);
            }
            else
            {
                AudioRecyclerLayout = new LinearLayoutManager(context, LinearLayoutManager.Horizontal, false);
                vh.gallery_audiolist.SetLayoutManager(AudioRecyclerLayout);

                PhotoRecyclerLayout = new LinearLayoutManager(context, LinearLayoutManager.Horizontal, false);
                vh.gallery_photolist.SetLayoutManager(PhotoRecyclerLayout);

                VideoRecyclerLayout = new LinearLayoutManager(context, LinearLayoutManager.Horizontal, false);
                vh.gallery_videolist.SetLayoutManager(VideoRecyclerLayout);

                MyReportsRecyclerLayout = new LinearLayoutManager(context, LinearLayoutManager.Horizontal, false);
                vh.Rcv_Reports.SetLayoutManager(MyReportsRecyclerLayout);

                MyPrescriptionRecyclerLayout = new LinearLayoutManager(context, LinearLayoutManager.Horizontal, false);
                vh.Rcv_Prescription.SetLayoutManager(MyPrescriptionRecyclerLayout);
            }

            return vh;
        }

        /// <summary>
        /// Rebinds a recycled or new row. It looks up six kinds of attachments for the post, sets
        /// section visibility, installs child adapters, and replaces the delete and share handlers.
        /// Any uncaught failure inside the outer try leaves the row with whatever it showed before.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var vh = holder as ViewHolder;

            // Read outside the try; the first entry is used as the logged-in user, and an empty
            // result makes the indexing below throw into the outer catch.
            List<userlogindetails> LoginDetailsFromDB = UserInfoDBServices.GetUserLoginDetailsfromDB_static();

            try
            {
                var item = items[position];
                int int_SelectedPostID = item.postid;

                string str_selectedthreadID = item.threadid.ToString();

                // Title comes from the shared ApiConstants.ThreadTitle value rather than from
                // st_title.
                string str_selectedThreadTitle = ApiConstants.ThreadTitle.ToString();
                string str_selectedPostID = int_SelectedPostID.ToString();
                string str_selectedPostUserID = item.userid.ToString();
                string str_loginUserID = LoginDetailsFromDB[0].userid.ToString();
                string str_logUserRoleID = LoginDetailsFromDB[0].roleid.ToString();
                // Each query is awaited synchronously with .Result, so binding finishes only after
                // every lookup has returned.
                UserGetTextPostListByPostIDFromDB = TodayPostListDBServices.GetTextPostListbyPostIDFromDB(int_SelectedPostID).Result;
                UserGetAudioPostListByPostFromDB = TodayPostListDBServices.GetAudioPostListbyPostIDFromDB(int_SelectedPostID).Result;
                UserGetVideoPostListByPostIDFromDB = TodayPostListDBServices.GetVideoPostListbyPostIDFromDB(int_SelectedPostID).Result;
                UserGetPhotoPostListByPostIDFromDB = TodayPostListDBServices.GetPhotoPostListbyPostIDFromDB(int_SelectedPostID).Result;
                try
                {
                    // Reports and prescriptions are fetched under their own try, so a failing
                    // query degrades to an empty list and a hidden section instead of aborting the
                    // whole bind.
                    UserGetMyReportsPostListByPostIDFromDB = TodayPostListDBServices.GetReportsPostListbyPostIDFromDB(items[position].postid).Result;
                }
                catch (Exception exp6)
                {
                    UserGetMyReportsPostListByPostIDFromDB = new List<fwdreports>();
                    exp6.ToString();
                }
                try
                {
                    UserGetMyPrescriptionPostListByPostIDFromDB = TodayPostListDBServices.GetPrescriptionPostListbyPostIDFromDB(items[position].postid).Result;
                }
                catch (Exception exp7)
                {
                    UserGetMyPrescriptionPostListByPostIDFromDB = new List<fwdprescription>();
                    exp7.ToString();
                }

                // Recycled holders keep the handler from their previous bind. Detaching it first
                // stops one tap from deleting several earlier posts.
                if (vh.DeleteClick != null)
                    vh.Imgv_Delete.Click -= vh.DeleteClick;
                vh.DeleteClick = (sender, args) =>
                {
                    // Connectivity is checked at tap time, blocking on the result; offline taps
                    // only show a toast.
                    if (Utils.CheckInternet().Result)
                    {
                        // Captures this row's post id and thread id plus the login user id from
                        // bind time, so the dialog acts on the row as it was when bound.
                        DeleteSinglePostOpenQuitDialog(int_SelectedPostID, item.threadid, LoginDetailsFromDB[0].userid);
                    }
                    else
                    {
                        Toast.MakeText(context, "Please Connect to Internet", ToastLength.Short).Show();
                    }

                };
                vh.Imgv_Delete.Click += vh.DeleteClick;

                // Forward icon shows only when forwardstatus is true; false hides it and removes
                // its space (Gone).
                if (item.forwardstatus == true)
                {
                    vh.Imgv_forward.Visibility = ViewStates.Visible;
                }
                else
                {
                    vh.Imgv_forward.Visibility = ViewStates.Gone;
                }

                // Gallery container shows if any of photo, audio or video is non-empty. For
                // example, two photos with no audio or video make it Visible.
                if (UserGetPhotoPostListByPostIDFromDB.Count > 0 || UserGetAudioPostListByPostFromDB.Count > 0 || UserGetVideoPostListByPostIDFromDB.Count > 0)
                {
                    vh.ll_Gallery_Main.Visibility = ViewStates.Visible;
                }
                else
                {
                    vh.ll_Gallery_Main.Visibility = ViewStates.Gone;
                }
                // The audio/video strip needs both lists non-empty here. The audio and video
                // blocks below can still switch it back to Visible, so one clip with no video ends
                // up Visible.
                if (UserGetAudioPostListByPostFromDB.Count > 0 && UserGetVideoPostListByPostIDFromDB.Count > 0)
                {
                    vh.ll_gallerylist_audiovideo.Visibility = ViewStates.Visible;
                }
                else
                {
                    vh.ll_gallerylist_audiovideo.Visibility = ViewStates.Gone;
                }

                if (item.createddate.ToString() != null)
                {
                    vh.tv_timeofmessage.Text = item.createddate;
                }

                try
                {
                    if (UserGetTextPostListByPostIDFromDB != null && UserGetTextPostListByPostIDFromDB.Count > 0)
                    {
                        vh.ll_PostMessage.Visibility = ViewStates.Visible;
                        // Only the first text entry for the post is displayed, even if the query
                        // returns more.
                        vh.tv_postmessage.Text = UserGetTextPostListByPostIDFromDB.ToList()[0].text.ToString();
                        try
                        {
                            Pattern allUsers = Pattern.Compile("");
                            Linkify.AddLinks(vh.tv_postmessage, allUsers, "");
                            // LinkMovementMethod makes the link spans added by Linkify respond to
                            // taps; an exception here is swallowed and the message stays as plain
                            // text.
                            vh.tv_postmessage.MovementMethod = LinkMovementMethod.Instance;
                        }
                        catch (Exception expp)
                        {
                            expp.ToString();
                        }
                    }
                    else
                    {
                        vh.ll_PostMessage.Visibility = ViewStates.Gone;
                    }
                }
                catch (Exception exp)
                {
                    exp.ToString();
                }

                try
                {
                    if (UserGetPhotoPostListByPostIDFromDB != null && UserGetPhotoPostListByPostIDFromDB.Count > 0)
                    {
                        vh.ll_Gallery_Main.Visibility = ViewStates.Visible;
                        // A new child adapter is built on every bind, wrapping this row's photo
                        // list, so scrolling back to a row reloads its thumbnails from the
                        // database result.
                        PhotoRecyclerAdapter = new TodayPostPhotoImageAdapterRecyclerView(context, UserGetPhotoPostListByPostIDFromDB);
                        vh.gallery_photolist.SetAdapter(PhotoRecyclerAdapter);
                        vh.gallery_photolist.Visibility = ViewStates.Visible;
                    }
                    else
                    {
                        vh.gallery_photolist.Visibility = ViewStates.Gone;
                    }
                }
                catch (Exception exp)
                {
                    exp.ToString();
                }
                // Besides its own list, this block forces the shared gallery container and the
                // audio/video strip to Visible whenever audio exists, overriding the earlier
                // combined checks.
                try
                {
                    // The audio strip is made visible here when clips exist and hidden in the
                    // else branch otherwise.
                    if (UserGetAudioPostListByPostFromDB != null && UserGetAudioPostListByPostFromDB.Count > 0)
                    {
                        vh.ll_Gallery_Main.Visibility = ViewStates.Visible;
                        vh.ll_gallerylist_audiovideo.Visibility = ViewStates.Visible;

                        AudioRecyclerAdapter = new TodayPostAudioRecordedImageAdapterRecyclerView(context, UserGetAudioPostListByPostFromDB);
                        vh.gallery_audiolist.SetAdapter(AudioRecyclerAdapter);
                        vh.gallery_audiolist.Visibility = ViewStates.Visible;
                    }
                    else
                    {
                        vh.gallery_audiolist.Visibility = ViewStates.Gone;
                    }
                }
                catch (Exception exp)
                {
                    exp.ToString();
                }
                try
                {
                    // Same pattern as audio: any video forces the container and strip Visible and
                    // installs a fresh video adapter.
                    if (UserGetVideoPostListByPostIDFromDB != null && UserGetVideoPostListByPostIDFromDB.Count > 0)
                    {
                        vh.ll_Gallery_Main.Visibility = ViewStates.Visible;
                        vh.ll_gallerylist_audiovideo.Visibility = ViewStates.Visible;

                        VideoRecyclerAdapter = new TodayPostVideoRecordedImageAdapterRecyclerView(context, UserGetVideoPostListByPostIDFromDB);
                        vh.gallery_videolist.SetAdapter(VideoRecyclerAdapter);
                        vh.gallery_videolist.Visibility = ViewStates.Visible;
                    }
                    else
                    {
                        vh.gallery_videolist.Visibility = ViewStates.Gone;
                    }
                }
                catch (Exception exp)
                {
                    exp.ToString();
                }
                try
                {
                    // Report and prescription lists use their own RecyclerViews outside the
                    // gallery container, so their visibility is set independently of the media
                    // checks.
                    if (UserGetMyReportsPostListByPostIDFromDB != null && UserGetMyReportsPostListByPostIDFromDB.Count > 0)
                    {
                        vh.Rcv_Reports.Visibility = ViewStates.Visible;
                        ReportsRecyclerAdpter = new TFwdReportPostlistAdptr(context, UserGetMyReportsPostListByPostIDFromDB);
                        vh.Rcv_Reports.SetAdapter(ReportsRecyclerAdpter);
                    }
                    else
                    {
                        vh.Rcv_Reports.Visibility = ViewStates.Gone;
                    }
                }
                catch (Exception exp)
                {
                    exp.ToString();
                }
                try
                {
                    if (UserGetMyPrescriptionPostListByPostIDFromDB != null && UserGetMyPrescriptionPostListByPostIDFromDB.Count > 0)
                    {
                        vh.Rcv_Prescription.Visibility = ViewStates.Visible;
                        PrescriptionRecyclerAdpter = new TFwdPrescriptionPostlistAdptr(context, UserGetMyPrescriptionPostListByPostIDFromDB);
                        vh.Rcv_Prescription.SetAdapter(PrescriptionRecyclerAdpter);
                    }
                    else
                    {
                        vh.Rcv_Prescription.Visibility = ViewStates.Gone;
                    }
                }
                catch (Exception exp)
                {
                    exp.ToString();
                }

                // Same detach-then-attach pattern as delete, so a recycled row shares only the
                // post it is currently bound to.
                if (vh.ShareClick != null)
                    vh.Imgv_Share.Click -= vh.ShareClick;
                vh.ShareClick = (sender, args) =>
                {
                    if (Utils.CheckInternet().Result)
                    {
                        // Builds a one-element array holding {"PostId": "<post id as string>"} and
                        // stores it in the static ApiConstants.TodayJAForwardPostList before the
                        // forward screen is started.
                        JArray _PatientArray = new JArray();
                        try
                        {
                            JObject PatientObj = new JObject();
                            PatientObj.Add("PostId", str_selectedPostID);
                            _PatientArray.Add(PatientObj);
                        }
                        catch (Exception exp)
                        {
                            exp.ToString();
                        }

                        ApiConstants.TodayJAForwardPostList = _PatientArray;

                        Intent intent = new Intent(context, typeof(TodayCustom_ForwardListView));
                        // All extras are strings. ForwardStatus "PFP" and Owner "Yes" are fixed
                        // for this adapter, and the IDs come from the values captured at bind
                        // time.
                        intent.PutExtra("ForwardStatus", "PFP");
                        intent.PutExtra("PostID", str_selectedPostID);
                        intent.PutExtra("Title", str_selectedThreadTitle);
                        intent.PutExtra("ThreadID", str_selectedthreadID);
                        intent.PutExtra("RoleID", str_logUserRoleID);
                        intent.PutExtra("UserID", str_loginUserID);
                        intent.PutExtra("Owner", "Yes");
                        context.StartActivity(intent);
                    }
                    else
                    {
                        Toast.MakeText(context, "Please Check Internet...", ToastLength.Short).Show();
                    }
                };
                vh.Imgv_Share.Click += vh.ShareClick;
            }

            catch (Exception exp)
            {
                exp.Message.ToString();
            }
        }

        /// <summary>
        /// Loads the four media lists for one post into the shared fields with real awaits. Being
        /// async void, callers cannot await it or see its exceptions, and it updates no views
        /// itself.
        /// </summary>
        public async void GetPostMessageData(int selectedPostID)
        {
            UserGetTextPostListByPostIDFromDB = await TodayPostListDBServices.GetTextPostListbyPostIDFromDB(selectedPostID);
            UserGetAudioPostListByPostFromDB = await TodayPostListDBServices.GetAudioPostListbyPostIDFromDB(selectedPostID);
            UserGetVideoPostListByPostIDFromDB = await TodayPostListDBServices.GetVideoPostListbyPostIDFromDB(selectedPostID);
            UserGetPhotoPostListByPostIDFromDB = await TodayPostListDBServices.GetPhotoPostListbyPostIDFromDB(selectedPostID);
        }

        /// <summary>
        /// Shows a Yes/No confirmation for deleting one post. Handlers are attached after Show
        /// because the dialog's buttons are only available then.
        /// </summary>
        private async void DeleteSinglePostOpenQuitDialog(int postid, int threadid, int loginID)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(context);
            builder.SetTitle("Do you want delete this messages?");
            builder.SetPositiveButton("Yes", delegate { });
            builder.SetNegativeButton("No", delegate { });
            AlertDialog dialog = builder.Create();
            dialog.Show();
            // Assigning Click on these buttons replaces the builder's default listeners, so Yes
            // does not auto-dismiss the dialog. No dismisses it explicitly.
            var positiveButton = dialog.GetButton((int)DialogButtonType.Positive);
            var negativeButton = dialog.GetButton((int)DialogButtonType.Negative);

            // Yes runs the delete. On success the activity is finished, which also tears down the
            // dialog; on failure a toast appears and the dialog stays open.
            positiveButton.Click += async delegate (object sender, EventArgs args)
            {
                await DeletePostServiceCall(postid, threadid, loginID);
            };
            negativeButton.Click += (object sender, EventArgs args) =>
            {
                System.Console.WriteLine("I will dismiss now!");
                dialog.Dismiss();
            };
        }

        /// <summary>
        /// Same confirmation flow with a topic-wide title. Its Yes button also calls
        /// DeletePostServiceCall with the post id, so it sends the same single-post delete request.
        /// </summary>
        private async void DeleteThreadOpenQuitDialog(int postid, int threadid, int loginID)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(context);
            builder.SetTitle("Do you want delete entire this topic?");
            builder.SetPositiveButton("Yes", delegate { });
            builder.SetNegativeButton("No", delegate { });
            AlertDialog dialog = builder.Create();
            dialog.Show();
            var positiveButton = dialog.GetButton((int)DialogButtonType.Positive);
            var negativeButton = dialog.GetButton((int)DialogButtonType.Negative);

            positiveButton.Click += async delegate (object sender, EventArgs args)
            {
                await DeletePostServiceCall(postid, threadid, loginID);
            };
            negativeButton.Click += (object sender, EventArgs args) =>
            {
                System.Console.WriteLine("I will dismiss now!");
                dialog.Dismiss();
            };
        }
        /// <summary>
        /// Deletes one post remotely, then locally. Returns true only when the API reports success
        /// and the local delete returns true; every other path returns false.
        /// </summary>
        public async Task<bool> DeletePostServiceCall(int PostId, int threadid, int loginID)
        {
            bool Finalresult = false;
            DeleteThreadResponseModel DeleteThreadResult = new DeleteThreadResponseModel();
            // Offline returns false straight away, with no request and no toast.
            if (await Utils.CheckInternet())
            {
                string jsondata = ApiConstants.DeletePost;

                var jobject = new JObject();
                // The request body carries only the post id; threadid and loginID are used just to
                // relaunch the thread screen.
                jobject.Add("PostID", PostId);
                DeleteThreadResult = await TodayThreadApiServices.DeletePostResponseModelAPIAsync(jobject, jsondata);

                // The local row is removed only after the server confirms, so a failed API call
                // leaves both copies in place.
                if (DeleteThreadResult.IsSuccessful)
                {
                    if (await TodayThreadDBServices.DeleteTodayThreadPostFromDB(PostId) == true)
                    {
                        Finalresult = true;
                        // Relaunches the thread screen with the stored title and the thread and
                        // user ids as int extras, then finishes the current activity so the list
                        // reloads without the deleted post.
                        Intent intent = new Intent(context, typeof(TodayPostByThreadView));
                        intent.PutExtra("Title", st_title);
                        intent.PutExtra("ThreadID", threadid);
                        intent.PutExtra("UserID", loginID);
                        context.StartActivity(intent);
                        context.Finish();
                        Toast.MakeText(context, "Selected Post Deleted Successfully...", ToastLength.Long).Show();
                    }
                    else
                    {
                        Finalresult = false;
                        Toast.MakeText(context, "Post Delting Failed, Please Try Again...", ToastLength.Long).Show();
                    }
                }
                else
                {
                    Finalresult = false;
                    Toast.MakeText(context, "Post Delting Failed, Please Try Again...", ToastLength.Long).Show();
                }
            }
            return Finalresult;
        }

        /// <summary>
        /// Holds the row's views, looked up once per inflated layout, plus the two click handlers
        /// currently attached.
        /// </summary>
        public class ViewHolder : RecyclerView.ViewHolder
        {
            public View view;
            public TextView tv_username;
            public TextView tv_postmessage;
            public TextView tv_timeofmessage;
            public RecyclerView gallery_photolist;
            public RecyclerView gallery_audiolist;
            public RecyclerView gallery_videolist;
            public RecyclerView Rcv_Reports;
            public RecyclerView Rcv_Prescription;
            public LinearLayout ll_username;
            public LinearLayout ll_Gallery_Main;
            public LinearLayout ll_PostMessage;
            public LinearLayout ll_gallerylist_audiovideo;
            public ImageView tv_reply;
            public ImageView Imgv_forward;
            public ImageView Imgv_Share;
            public ImageView Imgv_Delete;
            public ImageView Imgv_UserPhoto;
            /// <summary>
            /// Remember the handler attached at the last bind, so the next bind of this holder can
            /// remove exactly that delegate.
            /// </summary>
            public EventHandler DeleteClick;
            public EventHandler ShareClick;

            /// <summary>
            /// Resolves child views from the inflated row by resource id.
            /// </summary>
            public ViewHolder(View v) : base(v)
            {
                tv_postmessage = v.FindViewById<TextView>(Resource.Id.tv_postmessage);
                tv_timeofmessage = v.FindViewById<TextView>(Resource.Id.tv_timeofmessage);
                gallery_audiolist = v.FindViewById<RecyclerView>(Resource.Id.gallery_audiolist);
                gallery_photolist = v.FindViewById<RecyclerView>(Resource.Id.gallery_photolist);
                gallery_videolist = v.FindViewById<RecyclerView>(Resource.Id.gallery_videolist);
                Imgv_Share = v.FindViewById<ImageView>(Resource.Id.Imgv_Share);
                Imgv_Delete = v.FindViewById<ImageView>(Resource.Id.Imgv_Delete);
                Imgv_forward = v.FindViewById<ImageView>(Resource.Id.Imgv_forward);
                tv_reply = v.FindViewById<ImageView>(Resource.Id.tv_reply);
                ll_Gallery_Main = v.FindViewById<LinearLayout>(Resource.Id.ll_Gallery_Main);
                ll_PostMessage = v.FindViewById<LinearLayout>(Resource.Id.ll_PostMessage);
                ll_gallerylist_audiovideo = v.FindViewById<LinearLayout>(Resource.Id.ll_gallerylist_audiovideo);
                Rcv_Reports = v.FindViewById<RecyclerView>(Resource.Id.Rcv_Reports);
                Rcv_Prescription = v.FindViewById<RecyclerView>(Resource.Id.Rcv_Prescription);
            }
        }
    }

    /// <summary>
    /// Horizontal thumbnail strip for a post's photos; a tap opens a multi-photo slider or a
    /// single-photo preview depending on how many photos the post has.
    /// </summary>
    public class TodayPostPhotoImageAdapterRecyclerView : RecyclerView.Adapter
    {
        public event EventHandler<int> PhotoItemClick;

        private Activity context;
        List<photopost> items = new List<photopost>();
        int itemBackground;
        /// <summary>
        /// Keeps the caller's photo list by reference; the outer adapter passes a fresh list per
        /// bind.
        /// </summary>
        public TodayPostPhotoImageAdapterRecyclerView(Activity _context, List<photopost> items)
        {
            context = _context;
            context = _context;
            this.items = items;
        }

        public override int ItemCount
        {
            get
            {
                return items.Count;
            }
        }

        /// <summary>
        /// The image view is found once here and stored on the holder through the object
        /// initializer, so binds don't search the layout again.
        /// </summary>
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int position)
        {
            var v = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.ReportMyselfImageViewRecycleList, parent, false);
            var img = v.FindViewById<ImageView>(Resource.Id.ImgMsgChatbox);
            var hh = new MyView(v) { Imgv_ = img };

            return hh;
        }

        /// <summary>
        /// Shows the local thumbnail when a path is present, otherwise a placeholder, then replaces
        /// the tap handler.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var vh = holder as MyView;
            var item = items[position];

            try
            {
                // Length is read first, so a null path throws; the catch below then shows the same
                // placeholder as an empty path.
                if (item.photothumbnaillocalfilepath.Length > 0 && item.photothumbnaillocalfilepath != null && item.photothumbnaillocalfilepath != "")
                {
                    vh.Imgv_.SetImageURI(Android.Net.Uri.Parse(item.photothumbnaillocalfilepath));
                }
                else
                {
                    vh.Imgv_.SetImageResource(Resource.Drawable.noimageselected);
                }

            }
            catch (Exception exp)
            {
                exp.ToString();
                vh.Imgv_.SetImageResource(Resource.Drawable.noimageselected);
            }


            // Detach the previous handler so a recycled thumbnail opens only the photo it
            // currently shows.
            if (vh.ImgvClick != null)
                vh.Imgv_.Click -= vh.ImgvClick;
            vh.ImgvClick = (sender, EventArgs) =>
            {

                try
                {
                    // Position is captured at bind time and re-indexed at tap time; any exception
                    // while launching the preview is swallowed.
                    var photoItem = items[position];

                    // With two or more photos the slider opens at this position and gets the post
                    // id. For example, three photos and a tap on the second send Position "1". A
                    // single photo opens PhotoPreview with its own photopostid.
                    if (items.Count >= 2)
                    {
                        Intent intent = new Intent(context, typeof(BlobTMYPostImageSliderPreview));
                        intent.PutExtra("ViewName", "TodayPostByThreadView");
                        intent.PutExtra("PhotoPostID", photoItem.postid.ToString());
                        intent.PutExtra("PhotoPostURL", "");
                        intent.PutExtra("Position", position.ToString());
                        context.StartActivity(intent);
                    }
                    else
                    {
                        Intent intent = new Intent(context, typeof(PhotoPreview));
                        intent.PutExtra("ViewName", "TodayPostByThreadView");
                        intent.PutExtra("PhotoPostID", photoItem.photopostid.ToString());
                        intent.PutExtra("PhotoPostURL", "");
                        intent.PutExtra("Position", "");
                        context.StartActivity(intent);
                    }
                }
                catch (Exception exp)
                {
                    exp.ToString();
                }
            };
            vh.Imgv_.Click += vh.ImgvClick;

        }
        /// <summary>
        /// Holder for one thumbnail; Imgv_ is set by OnCreateViewHolder and ImgvClick tracks the
        /// attached tap handler.
        /// </summary>
        public class MyView : RecyclerView.ViewHolder
        {
            public View view;
            public ImageView Imgv_;
            public EventHandler ImgvClick;

            public MyView(View mview) : base(mview)
            {
                view = mview;
            }
        }
    }

    /// <summary>
    /// Horizontal strip of audio clips for a post, each drawn as the same audio icon; a tap opens
    /// the shared media preview screen in audio mode.
    /// </summary>
    public class TodayPostAudioRecordedImageAdapterRecyclerView : RecyclerView.Adapter
    {
        public event EventHandler<int> AudioItemClick;

        private Activity context;
        List<audiopost> items = new List<audiopost>();
        int itemBackground;
        public TodayPostAudioRecordedImageAdapterRecyclerView(Activity _context, List<audiopost> items)
        {
            context = _context;
            context = _context;
            this.items = items;
        }

        public override int ItemCount
        {
            get
            {
                return items.Count;
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int position)
        {
            var v = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.ReportMyselfImageViewRecycleList, parent, false);
            var img = v.FindViewById<ImageView>(Resource.Id.ImgMsgChatbox);
            var hh = new MyView(v) { Imgv_ = img };

            return hh;
        }

        /// <summary>
        /// Every clip gets the same icon on a transparent background; only the tap handler differs
        /// per position.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var vh = holder as MyView;
            var item = items[position];

            vh.Imgv_.SetImageResource(Resource.Drawable.audiounselected);
            vh.Imgv_.SetBackgroundResource(itemBackground);
            vh.Imgv_.SetBackgroundColor(Android.Graphics.Color.Transparent);


            // Same detach-then-attach pattern as the photo adapter, so a recycled icon plays only
            // its current clip.
            if (vh.ImgvClick != null)
                vh.Imgv_.Click -= vh.ImgvClick;
            vh.ImgvClick = (sender, EventArgs) =>
            {
                try
                {
                    var audioItem = items[position];

                    var streamByteArray = audioItem.audiobytes;

                    // VideoPreview handles audio too: FileFormat "Audio" plus the audio post id
                    // are passed, with the video fields left empty.
                    Intent intent = new Intent(context, typeof(VideoPreview));
                    intent.PutExtra("FileFormat", "Audio");
                    intent.PutExtra("AudioPostID", audioItem.audiopostid.ToString());
                    intent.PutExtra("AudioPostURL", "");
                    intent.PutExtra("VideoPostID", "");
                    intent.PutExtra("VideoPostURL", "");
                    intent.PutExtra("Position", "");
                    intent.PutExtra("ViewName", "TodayPostByThreadView");
                    context.StartActivity(intent);
                }
                catch (Exception exp)
                {
                    exp.ToString();
                }
            };
            vh.Imgv_.Click += vh.ImgvClick;

        }
        /// <summary>
        /// Holder for one audio icon; mirrors the photo adapter's holder.
        /// </summary>
        public class MyView : RecyclerView.ViewHolder
        {
            public View view;
            public ImageView Imgv_;
            public EventHandler ImgvClick;

            public MyView(View mview) : base(mview)
            {
                view = mview;
            }
        }
    }
}
