/*
 * Collects the inputs for a new medical report (report type, diagnostic centre, doctor, date and
 * up to ten photos) and sends them to the view model to be saved. Most of the state lives in
 * shared ApiConstants values, such as the photo path list, the caption list and the doctor and
 * date strings, so it survives trips to other screens and is read back into the form in OnResume.
 * A photo comes in through CameraPopup, which starts the gallery (request 1000) or the camera
 * (1001). OnActivityResult then passes it to CropPicked, which opens the crop screen, and
 * addCropPicTest adds the cropped path and tells the view model. The save path reads each photo
 * file into bytes, builds a JSON array, validates the form fields and awaits SaveMyReports.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Widget;
using CynoRex.Droid.src.DroidUtils;
using CynoRex.Droid.src.Fonts;
using CynoRex.Models.WebApiModelAsync;
using CynoRex.PCLUtils;
using CynoRex.ViewModels;
using MvvmCross.Droid.Views;
using CynoRex.Services.DataBase.Tables;
using Android.Views;
using Android.Graphics;
using CynoRex.Services.DataBase.DBServices;
using Android.Provider;
using Java.IO;
using System.Threading;

using Android.Media;
using Android.Net;
using Java.Text;
using Newtonsoft.Json.Linq;
using CynoRex.Droid.Assets.ImageCrop;
using Android.Support.V4.Content;

namespace CynoRex.Droid.Views
{
    [Activity(Label = "AddMyReportsView", Theme = "@android:style/Theme.Holo.Light.NoActionBar")]
    public class AddMyReportsView : MvxActivity
    {
        /// <summary>
        /// Bytes of the most recent photo file read during a save; each loop pass replaces it.
        /// </summary>
        public byte[] myImageByteArray;
        DateTime date;
        DateTime RegDate;
        const int DATE_DIALOG_ID = 0;
        JObject JObjPhotoPostedList = new JObject();
        JArray JArrPhotoPostedList = new JArray();
        public string ValueDOB = "";

        /// <summary>
        /// Set in OnCreate so static methods and work posted from other threads can reach the live
        /// activity.
        /// </summary>
        public static AddMyReportsView mcontext = null;
        public static Bitmap presbitmap = null;
        /// <summary>
        /// Path of the last photo handed back by addCropPicTest; PopupAddCaption shows and attaches
        /// it, and OnDestroy resets it.
        /// </summary>
        static string Str_PhotoPath = "";
        /// <summary>
        /// Assigned in OnActivityResult; addCropPicTest calls through it, so it must already be set
        /// when a cropped photo comes back.
        /// </summary>
        public static AddMyReportsViewModel InputVM = null;
        List<userlogindetails> LoginDetailsFromDB = new List<userlogindetails>();
        /// <summary>
        /// Usually the same list object as ApiConstants.Global_MyReportsPhotoPathList, because it
        /// is assigned that reference rather than a copy, so adds made through either name are seen
        /// by both.
        /// </summary>
        List<string> PhotoPathList = new List<string>();
        List<string> Photocaptionlist = new List<string>();

        private bool startdateclicked;

        string AutoCompleteText = "";
        AllMastersModel objAllMastersModel;
        Android.Content.Res.Resources res;
        Android.Net.Uri uri;

        string Str_AudioPath, Str_VideoPath;
        string Addcaption;

        TextView et_MNR_doctor_name, spnr_MNR_Diagnosticreport, tv_MNR_reporttype, tv_MNR_cancel, et_MNR_dateofreport;
        LinearLayout LL_Photo_GalleryList;
        ImageView addreportimg;
        Button bt_MNR_save;
        int val;
        const int RequestPermissionCode = 1;
        ProgressDialog progressdialog;
        RecyclerView Photo_RecyclerList;
        LinearLayoutManager recyclerlayout;
        PhotoSelectedImageAdaptersRecyclerView recycleradapter;

        /// <summary>
        /// Camera target file made by CreateImageFile; the request 1001 branch of CropPicked uses
        /// its path as both crop input and crop output.
        /// </summary>
        public static Java.IO.File Image_Path;
        /// <summary>
        /// Set each time a popup button is pressed; for a gallery pick its Path becomes the crop
        /// output file.
        /// </summary>
        static Android.Net.Uri mImageCaptureUri;
        static Android.Net.Uri myuri;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The custom factory must be installed before SetContentView, because it only affects
            // views inflated after this point.
            LayoutInflater.Factory = new CustomTextFactory();
            SetContentView(Resource.Layout.add_myreports);
            mcontext = this;
            res = mcontext.Resources;
            // Loads the login rows and points the local photo and caption lists at the shared
            // lists before the views are bound.
            GetLoginDetails();
            HS_FilePath.CreateDirectoryForPictures();
            InitCompontents();
            Clicks();
            // The events are static on the view model class; removing the handler before adding it
            // stops this instance from being subscribed twice.
            AddMyReportsViewModel.FabClickDone -= ViewModel_FabClickDone;
            AddMyReportsViewModel.FabClickDone += ViewModel_FabClickDone;
            AddMyReportsViewModel.ClickDoneevent -= ViewModelClickDone;
            AddMyReportsViewModel.ClickDoneevent += ViewModelClickDone;
        }

        public void Clicks()
        {
            et_MNR_doctor_name.Click += (a, b) =>
            {
                var parm = ApiConstants.Global_MyReportsPhotoPathList.Count;
                var parm1 = ApiConstants.Global_MyReportsCaptionList_InView.Count;
                // Marks the doctor picker as opened for a new report rather than an edit; the
                // chosen name comes back through ApiConstants and is shown by InitCompontents in
                // OnResume.
                ApiConstants.FromEdit = "No";
                var nextpage = new Intent(this, typeof(popupSelectDoctListView));
                this.StartActivity(nextpage);
            };

            et_MNR_dateofreport.Click += (a, b) =>
            {
                // OnDateSet only writes the date fields while this flag is set.
                startdateclicked = true;
                ShowDialog(DATE_DIALOG_ID);
            };
            // Takes the shared list only when it already holds photos, so an empty shared list
            // leaves the current local list in place.
            if (ApiConstants.Global_MyReportsPhotoPathList.Count > 0)
            {
                PhotoPathList = ApiConstants.Global_MyReportsPhotoPathList;
            }

            // Ten photos is the cap: at exactly ten the add button is hidden, and the click
            // handler below checks the cap again.
            if (PhotoPathList.Count == 10)
            {
                addreportimg.Visibility = ViewStates.Gone;
            }
            else
            {
                addreportimg.Visibility = ViewStates.Visible;
            }


            addreportimg.Click += (a, b) =>
            {
                if (PhotoPathList.Count < 10)
                {
                    CameraPopup(this, "Select Report");
                }
                else
                {
                    addreportimg.Visibility = ViewStates.Gone;
                    Toast.MakeText(this, "You can add Only TEN images", ToastLength.Short).Show();
                }
            };

            tv_MNR_cancel.Click += (a, b) =>
            {
                ((AddMyReportsViewModel)ViewModel).BackToReports();
            };

            // Both buttons are disabled at once so a second tap cannot start a second save; each
            // failure path in SavingReportDetails turns them back on.
            bt_MNR_save.Click += (a, b) =>
            {
                bt_MNR_save.Enabled = false;
                tv_MNR_cancel.Enabled = false;
                SavingReportDetails();
            };
        }

        /// <summary>
        /// Looks up the views and fills the text fields from the shared ApiConstants values. An
        /// empty value leaves the text the layout already shows. OnResume calls this again so picks
        /// made on other screens are shown on return.
        /// </summary>
        public void InitCompontents()
        {
            LL_Photo_GalleryList = FindViewById<LinearLayout>(Resource.Id.addreports_gallery_id);
            addreportimg = FindViewById<ImageView>(Resource.Id.add_photo_id);
            tv_MNR_reporttype = FindViewById<TextView>(Resource.Id.addreports_report_type_spnr_id);
            spnr_MNR_Diagnosticreport = FindViewById<TextView>(Resource.Id.addreports_diagnostic_center_spnr_id);
            et_MNR_doctor_name = FindViewById<TextView>(Resource.Id.addreport_doctor_name_id);
            et_MNR_dateofreport = FindViewById<TextView>(Resource.Id.addreports_reportdate_id);
            tv_MNR_cancel = FindViewById<TextView>(Resource.Id.cancelreport_id);
            bt_MNR_save = FindViewById<Button>(Resource.Id.savereport_id);
            Photo_RecyclerList = FindViewById<RecyclerView>(Resource.Id.PhotoRecyclerView);
            recyclerlayout = new LinearLayoutManager(this, LinearLayoutManager.Horizontal, false);
            Photo_RecyclerList.SetLayoutManager(recyclerlayout);
            Photo_RecyclerList.Visibility = ViewStates.Visible;
            if (ApiConstants.MyReportTypeUDName != "")
            {
                tv_MNR_reporttype.Text = ApiConstants.MyReportTypeUDName;
            }
            if (ApiConstants.DiagnosticCenterUDName != "")
            {
                spnr_MNR_Diagnosticreport.Text = ApiConstants.DiagnosticCenterUDName;
            }
            if (ApiConstants.MyReportsDoctorName != "")
            {
                et_MNR_doctor_name.Text = ApiConstants.MyReportsDoctorName;
            }

            // The date is shown only when both stored forms exist, the display form in
            // MyReportsBindingDate and the saved form in MyReportsDoctorDate.
            if (ApiConstants.MyReportsDoctorDate != "" && ApiConstants.MyReportsBindingDate != "")
            {
                et_MNR_dateofreport.Text = ApiConstants.MyReportsBindingDate;
            }
        }

        void ViewModel_FabClickDone(object sender, EventArgs e)
        {
            // The gallery refresh touches views, so it is posted to the UI thread whatever thread
            // raised the event.
            RunOnUiThread(() =>
            {
                if (ApiConstants.Global_MyReportsPhotoPathList.Count > 0 && ApiConstants.Global_MyReportsPhotoPathList != null)
                {
                    PhotoPathList = ApiConstants.Global_MyReportsPhotoPathList;
                    GalleryAdaptersCall();
                }
            });
        }

        /// <summary>
        /// Returns the HS_media folder under the public Pictures directory and creates it if it is
        /// not there yet.
        /// </summary>
        public static Java.IO.File createDirectoryForPictures()
        {
            Java.IO.File storageDir = new Java.IO.File(
                    Android.OS.Environment.GetExternalStoragePublicDirectory(
                            Android.OS.Environment.DirectoryPictures), "HS_media");
            if (!storageDir.Exists())
            {
                storageDir.Mkdirs();
            }
            return storageDir;
        }

        public static Java.IO.File CreateImageFile()
        {
            createDirectoryForPictures();
            // Create an image file name
            string timeStamp = new SimpleDateFormat("yyyyMMdd_HHmmss").Format(new Java.Util.Date());
            string imageFileName = "JPEG_" + timeStamp + "_";
            var storageDir = new Java.IO.File(
                Android.OS.Environment.GetExternalStoragePublicDirectory(
                    Android.OS.Environment.DirectoryPictures),
                "HS_media");
            var image = Java.IO.File.CreateTempFile(
                imageFileName,
                ".jpg",
                storageDir);
            // Stored statically so the camera result branch of CropPicked can find the file after
            // the camera activity returns.
            Image_Path = image;
            string mCurrentPhotoPath = "file:" + image.AbsolutePath;
            return image;
        }

        /// <summary>
        /// Takes a cropped photo path. A null path is ignored, and the bitmap is stored either way.
        /// Otherwise the path is appended to the shared list and InputVM.CallFromView is called.
        /// </summary>
        public static void addCropPicTest(string strPhotoPath, byte[] profilepicByte, Bitmap _presbitmap)
        {
            presbitmap = _presbitmap;
            if (strPhotoPath != null)
            {
                Str_PhotoPath = strPhotoPath;
                ApiConstants.Global_MyReportsPhotoPathList.Add(strPhotoPath);
                InputVM.CallFromView();
            }
        }

        protected override void OnDestroy()
        {
            // Static state outlives the activity, so it is reset here to keep the next report from
            // starting with the last photo.
            Str_PhotoPath = "";
            uri = null;
            presbitmap = null;
            // Unhooks the static view model events; leaving them attached would keep this
            // destroyed activity referenced and let its handlers run.
            AddMyReportsViewModel.FabClickDone -= ViewModel_FabClickDone;
            AddMyReportsViewModel.ClickDoneevent -= ViewModelClickDone;
            Finish();
            base.OnDestroy();
        }

        private void ViewModelClickDone(object sender, EventArgs e)
        {
            // Closes the reports list screen through its static context reference.
            MyReportsListView.mcontext.Finish();
        }

        public void GetLoginDetails()
        {
            LoginDetailsFromDB = UserInfoDBServices.GetUserLoginDetailsfromDB_static();
            PhotoPathList = ApiConstants.Global_MyReportsPhotoPathList;
            Photocaptionlist = ApiConstants.Global_MyReportsCaptionList_InView;
        }

        public override void OnBackPressed()
        {
            ((AddMyReportsViewModel)ViewModel).BackToReports();
        }

        protected override Dialog OnCreateDialog(int id)
        {
            switch (id)
            {
                case DATE_DIALOG_ID:
                    // Android date pickers number months from zero, hence Month - 1.
                    var d = new DatePickerDialog(this, OnDateSet, date.Year, date.Month - 1, date.Day);
                    // Caps the picker at one second before now, so no future day can be chosen as
                    // the report date.
                    d.DatePicker.MaxDate = new Java.Util.Date().Time - 1000;
                    var today = DateTime.Today;
                    // The dialog always opens on today's date, whatever the date field held
                    // before.
                    d.UpdateDate(today);
                    return d;
                default:
                    return null;
            }
        }

        private void OnDateSet(object sender, DatePickerDialog.DateSetEventArgs e)
        {
            // Stores two formats of the picked day. For the fifth of March, the box and
            // MyReportsBindingDate get 05-03 followed by the year. MyReportsDoctorDate, which
            // validation checks and the save uses, gets the year followed by -03-05. ValueDOB ends
            // up holding the second form.
            date = e.Date;
            if (startdateclicked)
            {
                et_MNR_dateofreport.Text = date.ToString("dd-MM-yyyy");
                ApiConstants.MyReportsBindingDate = ValueDOB = date.ToString("dd-MM-yyyy");
                ApiConstants.MyReportsDoctorDate = ValueDOB = date.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Needs at least one photo. It converts every path in the shared list to a JSON object and
        /// stores the array in ApiConstants.ApiJArrPhotoPostedList. Only then does it validate the
        /// text fields and start the save. Any path that stops early re-enables the save and cancel
        /// buttons.
        /// </summary>
        public void SavingReportDetails()
        {
            try
            {
                if (ApiConstants.Global_MyReportsPhotoPathList.Count == 0)
                {
                    bt_MNR_save.Enabled = true;
                    tv_MNR_cancel.Enabled = true;
                    Toast.MakeText(this, "Please attach atleast one report", ToastLength.Short).Show();
                }
                else
                {
                    // A new array for every attempt, so a retry after a failed validation does not
                    // send duplicate photos.
                    JArrPhotoPostedList = new JArray();
                    if (ApiConstants.Global_MyReportsPhotoPathList != null)
                    {
                        for (int i = 0; i < ApiConstants.Global_MyReportsPhotoPathList.Count; i++)
                        {
                            byte[] img = new byte[0];
                            var path = ApiConstants.Global_MyReportsPhotoPathList.ToList()[i].ToString();
                            // The whole file is read into memory; a byte array put in a JObject is
                            // written by Json.NET as a base64 string.
                            myImageByteArray = AndroidUtils.FileToByteConvertion(path);
                            img = myImageByteArray;

                            JObjPhotoPostedList = new JObject();
                            JObjPhotoPostedList.Add("ByteStream", img);
                            // Captions are always sent empty here, even when the caption list
                            // holds text.
                            JObjPhotoPostedList.Add("Caption", "");
                            JArrPhotoPostedList.Add(JObjPhotoPostedList);
                            var count = JArrPhotoPostedList.Count;
                        }

                        ApiConstants.ApiJArrPhotoPostedList = JArrPhotoPostedList;
                        try
                        {
                            var valid = validation_SaveMyReports();
                            if (valid == "")
                            {
                                progressdialog = ProgressDialog.Show(mcontext, "", "Saving report, please wait...");
                                // The thread only posts the work back to the UI thread, so
                                // SaveMyReports is started and awaited on the UI thread and the
                                // view updates after it run there too.
                                new Thread(new ThreadStart(delegate
                                {
                                    mcontext.RunOnUiThread(async () =>
                                    {
                                        AddMyReportsViewModel refresh = (AddMyReportsViewModel)ViewModel;
                                        // The buttons are enabled again before the save finishes,
                                        // so the progress dialog is what blocks the screen while
                                        // it runs.
                                        bt_MNR_save.Enabled = true;
                                        tv_MNR_cancel.Enabled = true;
                                        if (await refresh.SaveMyReports())
                                        {
                                            GC.Collect();
                                            mcontext.RunOnUiThread(() =>
                            {
                                // The dialog is hidden whether the save returns true or false.
                                progressdialog.Hide();
                            });
                                            GC.Collect();
                                        }
                                        else
                                        {
                                            GC.Collect();
                                            mcontext.RunOnUiThread(() =>
                            {
                                progressdialog.Hide();
                            });
                                            GC.Collect();
                                        }

                                    });
                                }
                                )).Start();
                            }
                            else
                            {
                                bt_MNR_save.Enabled = true;
                                tv_MNR_cancel.Enabled = true;
                                Toast.MakeText(this, valid, ToastLength.Short).Show();
                            }
                        }
                        catch (Exception ex)
                        {
                            bt_MNR_save.Enabled = true;
                            tv_MNR_cancel.Enabled = true;
                            ex.Message.ToString();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                bt_MNR_save.Enabled = true;
                tv_MNR_cancel.Enabled = true;
                ex.Message.ToString();
            }
        }

        /// <summary>
        /// Runs on every return from the doctor picker, the crop screen or a preview. It refreshes
        /// the text fields and re-points the local lists at the shared lists when those are
        /// non-empty.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            try
            {
                InitCompontents();
                if (ApiConstants.Global_MyReportsPhotoPathList.Count > 0)
                {
                    PhotoPathList = ApiConstants.Global_MyReportsPhotoPathList;
                }

                if (ApiConstants.Global_MyReportsCaptionList_InView.Count > 0)
                {
                    Photocaptionlist = ApiConstants.Global_MyReportsCaptionList_InView;
                }

            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
        }

        /// <summary>
        /// Checks report type, then date, then doctor, and returns the message for the first one
        /// that is empty, or "" if all three are set. For example, with a type set and no date it
        /// returns "Please Select Date" whatever the doctor value is. The diagnostic centre is not
        /// checked.
        /// </summary>
        public static string validation_SaveMyReports()
        {
            string error = "";
            if (ApiConstants.MyReportTypeUDName != "")
            {
                if (ApiConstants.MyReportsDoctorDate != "")
                {
                    if (ApiConstants.MyReportsDoctorName != "")
                    {
                        error = "";
                    }
                    else
                    {
                        error = "Please Select Doctor";
                    }
                }
                else
                {
                    error = "Please Select Date";
                }
            }
            else
            {
                error = "Please Select Report Type";
            }
            return error;
        }

        /// <summary>
        /// Shows the last cropped photo full screen with a caption box; the attach button adds the
        /// path and its caption to the shared lists and rebuilds the gallery.
        /// </summary>
        public void PopupAddCaption()
        {
            View view = mcontext.GetSystemService(Context.LayoutInflaterService)
                .JavaCast<LayoutInflater>().Inflate(Resource.Layout.AddCaptionImageZoomPopup, null);
            PopupWindow AddCapImageZoompop = new PopupWindow(view, 0, 0, true);
            AddCapImageZoompop.Width = ViewGroup.LayoutParams.MatchParent;
            AddCapImageZoompop.Height = ViewGroup.LayoutParams.MatchParent;
            View view_ = AddCapImageZoompop.ContentView;
            AddCapImageZoompop.ShowAtLocation(view, GravityFlags.Top, 0, 0);
            ScaleImageView AddCapZoomimage = AddCapImageZoompop.ContentView.FindViewById<ScaleImageView>(Resource.Id.add_cap_image_img_id);
            LinearLayout addcaption_close_btn = AddCapImageZoompop.ContentView.FindViewById<LinearLayout>(Resource.Id.addcapimage_btn_close);
            TextView AddCaption = AddCapImageZoompop.ContentView.FindViewById<TextView>(Resource.Id.addcapimage__ed);
            ImageView Imgattach = AddCapImageZoompop.ContentView.FindViewById<ImageView>(Resource.Id.attachimage_id);
            try
            {
                System.GC.Collect();
                // If loading at full size throws, the catch below decodes the file again as a 400
                // by 400 thumbnail.
                var myBitmap = AndroidUtils.GetImageBitmapFromUrl(Str_PhotoPath);
                AddCapZoomimage.SetImageBitmap(myBitmap);
                System.GC.Collect();
            }
            catch (Exception mm)
            {
                mm.Message.ToString();
                System.GC.Collect();
                var myBitmap = ThumbnailUtils.ExtractThumbnail(BitmapFactory.DecodeFile(Str_PhotoPath), 400, 400);
                AddCapZoomimage.SetImageBitmap(myBitmap);
                System.GC.Collect();
            }

            addcaption_close_btn.Click += delegate
        {
            AddCapImageZoompop.Dismiss();
        };
            Imgattach.Click += delegate
            {

                progressdialog = ProgressDialog.Show(mcontext, "", "Image adding, please wait...");
                new Thread(new ThreadStart(delegate
                {
                    mcontext.RunOnUiThread(() =>
                    {
                        Imgattach.Enabled = false;
                        AddCapImageZoompop.Dismiss();
                        // The path and caption are appended together, so the same index in the
                        // photo list and the caption list refers to the same photo.
                        ApiConstants.Global_MyReportsPhotoPathList.Add(Str_PhotoPath);

                        if (ApiConstants.Global_MyReportsPhotoPathList.Count > 0)
                        {
                            Addcaption = AddCaption.Text.ToString();
                            ApiConstants.Global_MyReportsCaptionList_InView.Add(Addcaption);
                            Photocaptionlist = ApiConstants.Global_MyReportsCaptionList_InView;

                            PhotoPathList = ApiConstants.Global_MyReportsPhotoPathList;
                            GalleryAdaptersCall();
                            Imgattach.Enabled = true;
                        }
                        System.GC.Collect();
                        mcontext.RunOnUiThread(() =>
                            {
                                progressdialog.Hide();
                            });
                        System.GC.Collect();
                    });
                }
                )).Start();
            };
        }

        /// <summary>
        /// Builds a new adapter over the current list each time instead of updating the old one,
        /// and wires its click event. An empty list leaves the old adapter in place.
        /// </summary>
        public void GalleryAdaptersCall()
        {
            if (PhotoPathList.Count > 0)
            {
                val = PhotoPathList.Count;
                Photo_RecyclerList.Visibility = ViewStates.Visible;
                recycleradapter = new PhotoSelectedImageAdaptersRecyclerView(this, PhotoPathList);
                recycleradapter.PhotoItemClick += AddMyReportsPhotoListClick;
                Photo_RecyclerList.SetAdapter(recycleradapter);
            }

        }

        /// <summary>
        /// With two or more photos the tapped one opens in the sliding preview at its position; a
        /// single photo opens in the single preview. Both screens get the path, the position as
        /// text and this screen's name.
        /// </summary>
        void AddMyReportsPhotoListClick(object sender, int position)
        {
            try
            {
                PhotoPathList = ApiConstants.Global_MyReportsPhotoPathList;
                // The preview screens read the list from this shared value, so it is set before
                // they start.
                ApiConstants.GlobalPhotoPreviewList = ApiConstants.Global_MyReportsPhotoPathList;
                string str_Photopath = PhotoPathList[position];
                if (PhotoPathList.Count >= 2)
                {
                    var Imageedit = new Intent(this, typeof(ImageSliderPreview));
                    Imageedit.PutExtra("PhotoPostID", "");
                    Imageedit.PutExtra("PhotoPostURL", str_Photopath);
                    Imageedit.PutExtra("Position", position.ToString());
                    Imageedit.PutExtra("ViewName", "AddMyReportsView");
                    StartActivity(Imageedit);
                }
                else
                {
                    var Imageedit = new Intent(this, typeof(MyReportsPhotoPreview));
                    Imageedit.PutExtra("PhotoPostID", "");
                    Imageedit.PutExtra("PhotoPostURL", str_Photopath);
                    Imageedit.PutExtra("Position", position.ToString());
                    Imageedit.PutExtra("ViewName", "AddMyReportsView");
                    StartActivity(Imageedit);
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }

        /// <summary>
        /// Queries the media store data column for the content URI and returns the value in the
        /// first row; the request 1000 branch of CropPicked uses it for images too.
        /// </summary>
        public static string GetVideoRealPathFromURI(Activity activity, Android.Net.Uri contentUri)
        {
            string[] proj = { MediaStore.Video.VideoColumns.Data };
            var cursor = activity.ManagedQuery(contentUri, proj, null, null, null);
            int Index =
                cursor.GetColumnIndexOrThrow(MediaStore.Video.VideoColumns.Data);
            cursor.MoveToFirst();
            return cursor.GetString(Index);
        }

        /// <summary>
        /// The popup that picks a photo for the activity, from the gallery (request 1000) or the camera (1001); the activity's
        /// OnActivityResult hands it on through CropPicked.
        /// </summary>
        public static void CameraPopup(Activity activity, string heading)
        {
            View view = activity.GetSystemService(Context.LayoutInflaterService)
                        .JavaCast<LayoutInflater>().Inflate(Resource.Layout.CustomPopupDialog, null);
            PopupWindow CameraPop = new PopupWindow(view, 0, 0, true);
            CameraPop.Width = ViewGroup.LayoutParams.MatchParent;
            CameraPop.Height = ViewGroup.LayoutParams.MatchParent;
            View view_ = CameraPop.ContentView;
            CameraPop.ShowAtLocation(activity.Window.DecorView, GravityFlags.Center, 0, 0);

            CameraPop.ContentView.FindViewById<TextView>(Resource.Id.custompopup_heading).Text = heading;
            ImageView Image_close = CameraPop.ContentView.FindViewById<ImageView>(Resource.Id.Custompopup_close_btn);
            LinearLayout Picture_btn = CameraPop.ContentView.FindViewById<LinearLayout>(Resource.Id.custom_layout_picture_btn);
            LinearLayout Gallery_btn = CameraPop.ContentView.FindViewById<LinearLayout>(Resource.Id.custom_layout_gallery_btn);

            Picture_btn.Click += delegate
            {
                var intent = new Intent();
                intent.SetType("image/*");
                intent.SetAction(Intent.ActionPick);
                // A new GUID-named file in HS_media is reserved as the crop output for the picked
                // image.
                mImageCaptureUri = Android.Net.Uri.FromFile(new Java.IO.File(createDirectoryForPictures(), String.Format("hsPhoto_{0}.jpg", System.Guid.NewGuid())));
                intent.PutExtra(Android.Provider.MediaStore.ExtraOutput, mImageCaptureUri);
                activity.StartActivityForResult(Intent.CreateChooser(intent, "Select photo"), 1000);
                CameraPop.Dismiss();
            };

            Gallery_btn.Click += delegate
            {
                Intent intent = new Intent(Android.Provider.MediaStore.ActionImageCapture);
                Context context = activity.ApplicationContext;
                // The camera gets a content URI from the app's FileProvider, whose authority is
                // the package name plus ".provider", pointing at a file from CreateImageFile.
                mImageCaptureUri = Android.Support.V4.Content.FileProvider.GetUriForFile(context,
                    context.PackageName + ".provider",
                    CreateImageFile());
                intent.PutExtra(Android.Provider.MediaStore.ExtraOutput, mImageCaptureUri);
                try
                {
                    intent.PutExtra("return-data", false);
                    activity.StartActivityForResult(intent, 1001);
                }
                catch (ActivityNotFoundException ex)
                {
                    // With no camera app the error is printed and the popup still closes.
                    ex.PrintStackTrace();
                }
                CameraPop.Dismiss();
            };
            Image_close.Click += delegate
            {
                CameraPop.Dismiss();
            };
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // The view model is stored statically before CropPicked so that addCropPicTest can use
            // it when the crop screen returns a photo.
            InputVM = (AddMyReportsViewModel)ViewModel;
            CropPicked(this, "AddMyReportsView", requestCode, resultCode, data);
        }

        /// <summary>Hands the photo picked for the activity to the crop screen, which gives it to the screen named viewmodel.</summary>
        public static void CropPicked(Activity activity, string viewmodel, int requestCode, Result resultCode, Intent data)
        {
            // Gallery pick: the crop screen gets the resolved file path as input and the reserved
            // GUID file as output. If the path lookup fails, the URI's own Path is used for both.
            if (resultCode == Result.Ok && requestCode == 1000)
            {
                try
                {
                    System.GC.Collect();
                    myuri = data.Data;
                    System.GC.Collect();
                    string str_Video_path = GetVideoRealPathFromURI(activity, data.Data);
                    var nxtpage = new Intent(activity, typeof(CropImage));
                    nxtpage.PutExtra("image-path", str_Video_path.ToString());
                    nxtpage.PutExtra("cropimage-path", mImageCaptureUri.Path);
                    nxtpage.PutExtra("viewmodel", viewmodel);
                    nxtpage.PutExtra("scale", true);
                    activity.StartActivity(nxtpage);
                }
                catch (Exception exclr)
                {
                    exclr.Message.ToString();
                    try
                    {
                        System.GC.Collect();
                        myuri = data.Data;
                        System.GC.Collect();
                        var nxtpage = new Intent(activity, typeof(CropImage));
                        nxtpage.PutExtra("image-path", myuri.Path);
                        nxtpage.PutExtra("cropimage-path", myuri.Path);
                        nxtpage.PutExtra("viewmodel", viewmodel);
                        nxtpage.PutExtra("scale", true);
                        activity.StartActivity(nxtpage);
                    }
                    catch (Exception exc)
                    {
                        exc.Message.ToString();
                    }
                }
            }
            // Camera shot: the file written through the FileProvider URI is both input and output
            // for the crop.
            if (resultCode == Result.Ok && requestCode == 1001)
            {
                try
                {
                    System.GC.Collect();
                    myuri = mImageCaptureUri;
                    System.GC.Collect();
                    var nxtpage = new Intent(activity, typeof(CropImage));
                    nxtpage.PutExtra("image-path", Image_Path.Path);
                    nxtpage.PutExtra("cropimage-path", Image_Path.Path);
                    nxtpage.PutExtra("viewmodel", viewmodel);
                    nxtpage.PutExtra("scale", true);
                    activity.StartActivity(nxtpage);
                }
                catch (Exception exxml)
                {
                    exxml.Message.ToString();
                }
            }
        }
    }
}
