/*
 * Shows one photo full screen and lets the user close, delete, download or print it, depending on
 * which screen opened it. OnCreate reads the stored login rows, binds the views, then intentValues
 * reads the intent extras. An empty URL extra means the photo is looked up by ID in the local
 * database. A non-empty one is decoded right away into BitmapImage_, either as Base64 or as a file
 * path. The ViewName extra then picks the buttons and one of the two loaders, which download and
 * cache the large image when no local copy is recorded, then display it. BitmapImage_ and
 * Photo_URL are the state the download and print handlers read afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Print;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using CynoRex.Droid.src.DroidUtils;
using CynoRex.Droid.Views.SeekOpinion;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.Services.DataBase.Tables;
using CynoRex.PCLUtils;
using MvvmCross.Droid.Views;
using Newtonsoft.Json.Linq;
using Plugin.Connectivity;

namespace CynoRex.Droid.Views
{
    [Activity(Label = "View for PhotoPreview", Theme = "@android:style/Theme.Holo.Light.NoActionBar")]
    public class PhotoPreview : MvxActivity
    {
        /// <summary>
        /// Static handle to the preview created last. It is set in OnCreate and used as the context
        /// for the loading dialog, toasts and restart intents.
        /// </summary>
        public static PhotoPreview mContext;
        /// <summary>
        /// Database row filled by Photo_Zoom_InOut when the photo is loaded by ID. Its fields are
        /// copied into the row written back after a download.
        /// </summary>
        photopost GetPhotoByPhotoIDFromDB = new photopost();
        /// <summary>
        /// Counterpart of the field above for ReportNow_Photo_Zoom_InOut. It is filled from the RN
        /// photo table.
        /// </summary>
        rnphotopost RN_GetPhotoByPhotoIDFromDB = new rnphotopost();

        /// <summary>
        /// Stored login rows. The delete paths that restart a new-thread screen read the first
        /// entry's userid, so an empty list throws there.
        /// </summary>
        List<userlogindetails> LoginDetailsFromDB = new List<userlogindetails>();

        ImageView Imgv_Animate;
        /// <summary>
        /// Photo_ID is used only when the URL extra is empty, and is set to 0 otherwise.
        /// Position_Index is the index removed from ApiConstants.Global_PhotoPathList on delete. It
        /// is only read from the intent when a URL is passed, so it stays 0 in ID mode.
        /// </summary>
        int Photo_ID;
        int Position_Index;
        /// <summary>
        /// An empty string here is the signal both loaders use to fetch by ID. After loading, it
        /// holds the local file path that the print adapter receives.
        /// </summary>
        string Photo_URL;
        /// <summary>
        /// Matched by exact string against the screen names below. An unknown name shows no extra
        /// buttons and runs no loader, so the image is never set.
        /// </summary>
        string View_Name;
        string Function_View;

        ImageView imgv_delete;
        ImageView imgv_close;

        /// <summary>
        /// Bitmap currently shown. It is decoded in intentValues or by a loader and passed as is to
        /// DownloadImageToGallery, so it is null until one of them succeeds.
        /// </summary>
        Android.Graphics.Bitmap BitmapImage_;

        /// <summary>
        /// Loading dialog, recreated on each loader call.
        /// </summary>
        Android.App.Dialog mDialog;

        TextView tv_download;

        ImageView PrintImage;
        /// <summary>
        /// Thread title, thread id, user id and click status passed in by the reply screens. The
        /// delete handler forwards the first three when it restarts the reply screen, so it reopens
        /// on the same thread.
        /// </summary>
        public string str_selectedthreaid, str_selectedtitle, str_selectedLoginUserID, str_ClickStatus;

        /// <summary>
        /// The call order matters. initComponent must run before intentValues, because intentValues
        /// changes the visibility of the bound views and attaches click handlers to them. Clicks
        /// runs last and wires the close, download and print buttons.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.PhotoPreview);

            mContext = this;
            GetLoginDetails();
            initComponent();
            intentValues();
            Clicks();
        }

        public void GetLoginDetails()
        {
            // Loaded once per creation. Only the delete confirmation reads the result.
            LoginDetailsFromDB = CynoRex.Services.DataBase.DBServices.UserInfoDBServices.GetUserLoginDetailsfromDB_static();
        }

        public void initComponent()
        {
            Imgv_Animate = FindViewById<ImageView>(Resource.Id.Photopreview_Img);
            imgv_close = FindViewById<ImageView>(Resource.Id.Photopreview_Close);
            imgv_delete = FindViewById<ImageView>(Resource.Id.Photopreview_ImgView_delete);
            // Delete and download start hidden, and intentValues shows them only for certain view
            // names. The print view is not hidden here, so its starting visibility comes from the
            // layout.
            imgv_delete.Visibility = ViewStates.Gone;
            tv_download = FindViewById<TextView>(Resource.Id.Photopreview_ImgView_Download);
            tv_download.Visibility = ViewStates.Gone;
            PrintImage = FindViewById<ImageView>(Resource.Id.photoprintimg);
        }

        public void intentValues()
        {
            // Every extra is read as a string. ViewName and PhotoPostURL have ToString called on
            // them below, so those extras must be present or a NullReferenceException is thrown.
            var photoID = Intent.Extras.GetString("PhotoPostID");
            var photoURL = Intent.Extras.GetString("PhotoPostURL");
            var viewname = Intent.Extras.GetString("ViewName");
            var position = Intent.Extras.GetString("Position");

            View_Name = viewname.ToString();

            // Download and print are shown only for the RN and Today post-by-thread screens.
            if (View_Name == "RN_PostByThreadView" || View_Name == "TodayPostByThreadView")
            {
                tv_download.Visibility = ViewStates.Visible;
                PrintImage.Visibility = ViewStates.Visible;
            }

            // ID mode: Photo_URL stays empty so the loader knows to query the database.
            // Convert.ToInt32 throws FormatException for a non-numeric ID, and Position is not
            // read at all.
            if (photoURL.ToString() == "")
            {
                Photo_ID = Convert.ToInt32(photoID);
                Photo_URL = photoURL.ToString();
            }
            else
            {
                // Convert.ToInt32 turns a null Position into 0 and throws FormatException for
                // non-numeric text.
                Position_Index = Convert.ToInt32(position);

                Photo_ID = 0;
                Photo_URL = photoURL.ToString();

                // Base64 is tried first. Text that is not valid Base64 makes FromBase64String
                // throw, and the value is then treated as a file path. For example,
                // "/sdcard/a.jpg" contains '.', which is not a Base64 character, so it ends up in
                // DecodeFile.
                try
                {
                    BitmapImage_ = AndroidUtils.decodeByteArrayToBitmap(Convert.FromBase64String(Photo_URL));
                }
                catch (Exception ex)
                {
                    BitmapImage_ = BitmapFactory.DecodeFile(Photo_URL);
                    var message = ex.ToString();
                }
            }
            // The view names compared across intentValues, Today_Values and ReportNow are all
            // distinct, so at most one branch runs and at most one loader starts per creation.
            if (View_Name == "NewThreadView")
            {
                imgv_delete.Visibility = ViewStates.Visible;
                // The handler is added with += on each matching branch. Since only one branch
                // matches, the delete button gets exactly one handler.
                imgv_delete.Click += delegate
                {
                    DeleteItemFromGalleryListConfirmDialog("NewThreadView");
                };
                Photo_Zoom_InOut();
            }
            if (View_Name == "ThreadPostReplyView")
            {
                // Reply screens pass their thread context, which is kept so the reply screen can
                // be restarted with it after a delete.
                var Title = Intent.Extras.GetString("Title");
                str_selectedtitle = Title.ToString();
                var threadId = Intent.Extras.GetString("ThreadID");
                str_selectedthreaid = threadId.ToString();
                var UserID = Intent.Extras.GetString("UserID");
                str_selectedLoginUserID = UserID.ToString();
                var ClickStatus = Intent.Extras.GetString("ClickStatus");
                str_ClickStatus = ClickStatus.ToString();

                imgv_delete.Visibility = ViewStates.Visible;
                imgv_delete.Click += delegate
                {
                    DeleteItemFromGalleryListConfirmDialog("ThreadPostReplyView");
                };
                Photo_Zoom_InOut();
            }
            if (View_Name == "PostByThreadView")
            {
                Photo_Zoom_InOut();
            }
            // Both helpers run for every view name, but each acts only on its own names.
            Today_Values();
            ReportNow();
        }

        /// <summary>
        /// Handles the Today-prefixed screens and the pharmacy image screen. Each one uses the
        /// general loader, and the new-thread and reply screens also get a delete button.
        /// </summary>
        public void Today_Values()
        { 
            if (View_Name == "TodayNewThreadView")
            {
                imgv_delete.Visibility = ViewStates.Visible;
                imgv_delete.Click += delegate
                {
                    DeleteItemFromGalleryListConfirmDialog("TodayNewThreadView");
                };
                Photo_Zoom_InOut();
            }
            if (View_Name == "TodayPostByThreadView")
            {
                Photo_Zoom_InOut();
            }
            if (View_Name == "TodayThreadPostReplyView")
            {
                var Title = Intent.Extras.GetString("Title");
                str_selectedtitle = Title.ToString();
                var threadId = Intent.Extras.GetString("ThreadID");
                str_selectedthreaid = threadId.ToString();
                var UserID = Intent.Extras.GetString("UserID");
                str_selectedLoginUserID = UserID.ToString();
                var ClickStatus = Intent.Extras.GetString("ClickStatus");
                str_ClickStatus = ClickStatus.ToString();

                imgv_delete.Visibility = ViewStates.Visible;
                imgv_delete.Click += delegate
                {
                    DeleteItemFromGalleryListConfirmDialog("TodayThreadPostReplyView");
                };
                Photo_Zoom_InOut();
            }
            if (View_Name == "PharmacyImageView")
            {
                Photo_Zoom_InOut();
            }
        }

        /// <summary>
        /// Handles the RN-prefixed screens. Each one uses the RN loader, which reads the RN photo
        /// table and caches into its own folder.
        /// </summary>
        public void ReportNow()
        {
            if (View_Name == "RN_NewThreadView")
            {
                imgv_delete.Visibility = ViewStates.Visible;
                imgv_delete.Click += delegate
                {
                    DeleteItemFromGalleryListConfirmDialog("RN_NewThreadView");
                };
                ReportNow_Photo_Zoom_InOut();
            }
            if (View_Name == "RN_ThreadPostReplyView")
            {
                var Title = Intent.Extras.GetString("Title");
                str_selectedtitle = Title.ToString();
                var threadId = Intent.Extras.GetString("ThreadID");
                str_selectedthreaid = threadId.ToString();
                var UserID = Intent.Extras.GetString("UserID");
                str_selectedLoginUserID = UserID.ToString();
                var ClickStatus = Intent.Extras.GetString("ClickStatus");
                str_ClickStatus = ClickStatus.ToString();

                imgv_delete.Visibility = ViewStates.Visible;
                imgv_delete.Click += delegate
                {
                    DeleteItemFromGalleryListConfirmDialog("RN_ThreadPostReplyView");
                };
                ReportNow_Photo_Zoom_InOut();
            }
            if (View_Name == "RN_PostByThreadView")
            {
                ReportNow_Photo_Zoom_InOut();
            }
        }

        /// <summary>
        /// Declared async void, so the caller in intentValues does not wait for it, and any
        /// exception escaping the outer try would not reach the caller. In ID mode, the source is
        /// picked in this order: the stored large local path; otherwise, if a file name is recorded
        /// and the device is online, a download that is stored and written back to the row;
        /// otherwise the thumbnail path. In URL mode, the already decoded BitmapImage_ is shown.
        /// </summary>
        public async void Photo_Zoom_InOut()
        {
            mDialog = new Android.App.Dialog(mContext, Resource.Style.Theme_Dialog_Translucent);
            mDialog.SetContentView(Resource.Layout.DialogLoading);
            mDialog.Window.SetBackgroundDrawableResource(Android.Resource.Color.Transparent);
            mDialog.Show();

            try
            {
                mDialog.Dismiss(); 

                // Photo_URL was set from the intent, so an empty value means ID mode.
                if (Photo_URL.Equals(""))
                {
                    // Str_photofilePath stays empty unless a branch below picks a path. The check
                    // after the branches uses that to fall back to the thumbnail.
                    GetPhotoByPhotoIDFromDB = await PCLUtils.GetDataFromDB.GetPhotoPostListbyPhotoIDFromDB(Photo_ID);
                    string photolargelocalfilepath = GetPhotoByPhotoIDFromDB.photolargelocalfilepath;
                    string Str_photofilePath = "";

                    // Example: a large path of "" with photofilename "p1.jpg" leads to the
                    // download branch. A large path of "/x/large.jpg" skips to the else branch and
                    // is used directly.
                    if (photolargelocalfilepath == null || photolargelocalfilepath.Equals(""))
                    {
                        string photofilename = GetPhotoByPhotoIDFromDB.photofilename;
                        // With no file name to fetch, only the thumbnail can be shown.
                        if (photofilename == null || photofilename.Equals(""))
                        {
                            Str_photofilePath = GetPhotoByPhotoIDFromDB.photothumbnaillocalfilepath;
                            Photo_URL = Str_photofilePath;
                        }
                        else
                        {
                            // When offline, a toast is shown and Str_photofilePath stays empty.
                            // The thumbnail fallback below then still tries to show something.
                            if (await CynoRex.PCLUtils.Utils.CheckInternet())
                            {
                                // The file name and entity type are sent to BlobURLFetch, which
                                // returns the URL. GetByteFromUrl then fetches the bytes, and a
                                // null result is treated as a failed download.
                                var objfileName = new JObject();
                                objfileName.Add("FileName", photofilename);
                                objfileName.Add("EntityType", "Image");

                                byte[] LargePhotByte = await AndroidUtils.GetByteFromUrl(await CommonMethods.BlobURLFetch(objfileName));

                                if (LargePhotByte == null)
                                {
                                    Str_photofilePath = GetPhotoByPhotoIDFromDB.photothumbnaillocalfilepath;
                                    Photo_URL = Str_photofilePath;
                                }
                                else
                                {
                                    // A new row object is built from the loaded one with the
                                    // downloaded file's path added. UpdatePhotoPath then records
                                    // the large copy, so later opens take the stored-path branch
                                    // and need no download.
                                    photopost objPhotopostpage = new photopost();
                                    objPhotopostpage.photopostid = GetPhotoByPhotoIDFromDB.photopostid;
                                    objPhotopostpage.threadid = GetPhotoByPhotoIDFromDB.threadid;
                                    objPhotopostpage.postid = GetPhotoByPhotoIDFromDB.postid;
                                    objPhotopostpage.photofilename = GetPhotoByPhotoIDFromDB.photofilename;
                                    objPhotopostpage.flag = GetPhotoByPhotoIDFromDB.flag;
                                    objPhotopostpage.createddate = GetPhotoByPhotoIDFromDB.createddate;
                                    objPhotopostpage.refreshdatetime = GetPhotoByPhotoIDFromDB.refreshdatetime;
                                    objPhotopostpage.photothumbnaillocalfilepath = GetPhotoByPhotoIDFromDB.photothumbnaillocalfilepath;

                                    try
                                    {
                                        if (LargePhotByte != null)
                                        {
                                            // The bytes are written into the TodayPostPhotoLarge
                                            // folder and the returned path is kept. If storing
                                            // throws, the exception is swallowed and
                                            // photolargelocalfilepath stays unassigned. The row is
                                            // still updated, and the empty-path check below falls
                                            // back to the thumbnail.
                                            var FilePath = await PCLHsFileSystem.StoreThumbnailImagesFile_Bytes(await PCLHsFileSystem.CreateLargeImagesFolder("TodayPostPhotoLarge"), LargePhotByte, "TodayPostPhotoLarge");
                                            objPhotopostpage.photolargelocalfilepath = FilePath;
                                        }
                                        else
                                        {
                                            objPhotopostpage.photolargelocalfilepath = "";
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        string str_error = ex.ToString();
                                    }

                                    SaveDataToDB.UpdatePhotoPath(objPhotopostpage);

                                    Str_photofilePath = objPhotopostpage.photolargelocalfilepath;
                                    Photo_URL = objPhotopostpage.photolargelocalfilepath;
                                }
                            }
                            else
                            {
                                Toast.MakeText(mContext, "Please Check Internet...", ToastLength.Short).Show();
                            }
                        }
                    }
                    else
                    {
                        if (photolargelocalfilepath.Length > 0)
                        {
                            Str_photofilePath = photolargelocalfilepath;
                            Photo_URL = photolargelocalfilepath;
                        }
                    }

                    // A null or empty path means every source above failed or was skipped, so the
                    // thumbnail is used. If the thumbnail path is also null, the user gets a toast
                    // and nothing is displayed.
                    if (Str_photofilePath == null || Str_photofilePath == "")
                    {
                        Str_photofilePath = GetPhotoByPhotoIDFromDB.photothumbnaillocalfilepath;
                        Photo_URL = Str_photofilePath;

                        if (Str_photofilePath != null)
                        {
                            // The file is read as bytes and decoded. If decoding fails,
                            // DecodeByteArray returns null and the view is cleared. A null byte
                            // array makes .Length throw, which the outer catch swallows.
                            var ImageBytesDataFromFileSystemtobytes = await PCLHsFileSystem.GetImagePathFromFileSystemToBytes(Str_photofilePath);
                            Bitmap bitmap = BitmapFactory.DecodeByteArray(ImageBytesDataFromFileSystemtobytes, 0, ImageBytesDataFromFileSystemtobytes.Length);
                            BitmapImage_ = bitmap;
                            Imgv_Animate.SetImageBitmap(bitmap);
                        }
                        else
                        {
                            Toast.MakeText(mContext, "Please Connect to Internet", ToastLength.Short).Show();
                            return;
                        }
                    }
                    else
                    {
                        Photo_URL = Str_photofilePath;
                        // A path was picked above: the stored large path, a newly downloaded file,
                        // or the thumbnail chosen inside a branch.
                        var ImageBytesDataFromFileSystemtobytes = await PCLHsFileSystem.GetImagePathFromFileSystemToBytes(Str_photofilePath);
                        Bitmap bitmap = BitmapFactory.DecodeByteArray(ImageBytesDataFromFileSystemtobytes, 0, ImageBytesDataFromFileSystemtobytes.Length);
                        BitmapImage_ = bitmap;
                        Imgv_Animate.SetImageBitmap(bitmap);
                    }
                }
                else
                {
                    // URL mode: BitmapImage_ was decoded in intentValues. If setting it throws,
                    // Photo_URL is parsed as a URI instead. If that throws too, the MsgProfile
                    // placeholder is shown, so the view always ends with some image or a swallowed
                    // error.
                    try
                    {
                        try
                        {
                            System.GC.Collect();
                            Imgv_Animate.SetImageBitmap(BitmapImage_);
                            System.GC.Collect();
                            mDialog.Hide();
                        }
                        catch (Exception ex)
                        {
                            string str_error = ex.ToString();
                            try
                            {
                                System.GC.Collect();
                                Imgv_Animate.SetImageURI(Android.Net.Uri.Parse(Photo_URL));
                                System.GC.Collect();
                            }
                            catch(Exception ex1)
                            {
                                System.GC.Collect();
                                Imgv_Animate.SetImageResource(Resource.Mipmap.MsgProfile);
                                System.GC.Collect();
                                string er1 = ex1.ToString();
                            }
                        }
                    }
                    catch(Exception ex) {
                        string str_error = ex.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                string str_error = ex.ToString();
            }
        }

        /// <summary>
        /// Same selection order and fallbacks as Photo_Zoom_InOut, but it reads and writes the RN
        /// photo table and caches downloads in the RNPostPhotoLarge folder. Here the loading dialog
        /// is dismissed only in ID mode, and hidden after the bitmap is set in URL mode.
        /// </summary>
        public async void ReportNow_Photo_Zoom_InOut()
        {
            mDialog = new Android.App.Dialog(mContext, Resource.Style.Theme_Dialog_Translucent);
            mDialog.SetContentView(Resource.Layout.DialogLoading);
            mDialog.Window.SetBackgroundDrawableResource(Android.Resource.Color.Transparent);
            mDialog.Show();

            try
            {  
                // An empty Photo_URL means ID mode, as in the general loader.
                if (Photo_URL.Equals(""))
                {
                    mDialog.Dismiss();
                    RN_GetPhotoByPhotoIDFromDB = await CynoRex.Services.DataBase.DBServices.RNPostListDBServices.RN_GetPhotoPostListbyPhotoIDFromDB(Photo_ID);
                    string photoByteslargelocalfilepath = RN_GetPhotoByPhotoIDFromDB.photolargelocalfilepath;
                    string Str_photobyteslocalfilepath = "";

                    if (photoByteslargelocalfilepath == null || photoByteslargelocalfilepath.Equals(""))
                    {
                        string photofilename = RN_GetPhotoByPhotoIDFromDB.photofilename;
                        // With no file name recorded, the thumbnail is the only source.
                        if (photofilename == null || photofilename.Equals(""))
                        {
                            Str_photobyteslocalfilepath = RN_GetPhotoByPhotoIDFromDB.photothumbnaillocalfilepath;
                            Photo_URL = Str_photobyteslocalfilepath;
                        }
                        else
                        {
                            // When offline, a toast is shown and the path stays empty, so the
                            // thumbnail fallback below still runs.
                            if (await CynoRex.PCLUtils.Utils.CheckInternet())
                            {
                                var objfileName = new JObject();
                                objfileName.Add("FileName", photofilename);
                                objfileName.Add("EntityType", "Image");

                                // A null result from the URL fetch means the download failed, so
                                // the thumbnail path is used instead.
                                byte[] LargePhotByte = await AndroidUtils.GetByteFromUrl(await CommonMethods.BlobURLFetch(objfileName));

                                if (LargePhotByte == null)
                                {
                                    Str_photobyteslocalfilepath = RN_GetPhotoByPhotoIDFromDB.photothumbnaillocalfilepath;
                                    Photo_URL = Str_photobyteslocalfilepath;
                                }
                                else
                                {
                                    // The RN row is rebuilt with the large path so
                                    // RN_UpdatePhotoPath can record the cached copy. Later opens
                                    // then take the stored-path branch.
                                    rnphotopost objPhotopostpage = new rnphotopost();
                                    objPhotopostpage.photopostid = RN_GetPhotoByPhotoIDFromDB.photopostid;
                                    objPhotopostpage.threadid = RN_GetPhotoByPhotoIDFromDB.threadid;
                                    objPhotopostpage.postid = RN_GetPhotoByPhotoIDFromDB.postid;
                                    objPhotopostpage.photofilename = RN_GetPhotoByPhotoIDFromDB.photofilename;
                                    objPhotopostpage.flag = RN_GetPhotoByPhotoIDFromDB.flag;
                                    objPhotopostpage.createddate = RN_GetPhotoByPhotoIDFromDB.createddate;
                                    objPhotopostpage.photothumbnaillocalfilepath = RN_GetPhotoByPhotoIDFromDB.photothumbnaillocalfilepath;
                                    objPhotopostpage.refreshdatetime = RN_GetPhotoByPhotoIDFromDB.refreshdatetime;

                                    try
                                    {
                                        if (LargePhotByte != null)
                                        {
                                            var FilePath = await PCLHsFileSystem.StoreThumbnailImagesFile_Bytes(await PCLHsFileSystem.CreateLargeImagesFolder("RNPostPhotoLarge"), LargePhotByte, "RNPostPhotoLarge");
                                            objPhotopostpage.photolargelocalfilepath = FilePath;
                                            // The local variable is updated too, because the lines
                                            // after the catch read it rather than
                                            // objPhotopostpage. If storing throws, it keeps its
                                            // empty or null value, and the check below falls back
                                            // to the thumbnail.
                                            photoByteslargelocalfilepath = FilePath;
                                        }
                                        else
                                        {
                                            objPhotopostpage.photolargelocalfilepath = "";
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        string str_error = ex.ToString();
                                    }

                                    SaveDataToDB.RN_UpdatePhotoPath(objPhotopostpage);

                                    Str_photobyteslocalfilepath = photoByteslargelocalfilepath;
                                    Photo_URL = photoByteslargelocalfilepath;
                                }
                            }
                            else
                            {
                                Toast.MakeText(mContext, "Please Connect to Internet", ToastLength.Short).Show();
                            }
                        }
                    }
                    else
                    {
                        if (photoByteslargelocalfilepath.Length > 0)
                        {
                            Str_photobyteslocalfilepath = photoByteslargelocalfilepath.ToString();
                            Photo_URL = Str_photobyteslocalfilepath;
                        }
                    }

                    // An empty result falls back to the thumbnail. If the thumbnail path is also
                    // null, a toast is shown and the method returns without setting an image.
                    if (Str_photobyteslocalfilepath == null || Str_photobyteslocalfilepath == "")
                    {
                        Str_photobyteslocalfilepath = RN_GetPhotoByPhotoIDFromDB.photothumbnaillocalfilepath;
                        Photo_URL = Str_photobyteslocalfilepath;

                        if (Str_photobyteslocalfilepath != null)
                        {
                            var ImageBytesDataFromFileSystemtobytes = await PCLHsFileSystem.GetImagePathFromFileSystemToBytes(Str_photobyteslocalfilepath);
                            Bitmap bitmap = BitmapFactory.DecodeByteArray(ImageBytesDataFromFileSystemtobytes, 0, ImageBytesDataFromFileSystemtobytes.Length);
                            BitmapImage_ = bitmap;
                            Imgv_Animate.SetImageBitmap(bitmap);
                        }
                        else
                        {
                            Toast.MakeText(mContext, "Please Check Internet...", ToastLength.Short).Show();
                            return;
                        }
                    }
                    else
                    {
                        Photo_URL = Str_photobyteslocalfilepath;
                        var ImageBytesDataFromFileSystemtobytes = await PCLHsFileSystem.GetImagePathFromFileSystemToBytes(Str_photobyteslocalfilepath);
                        Bitmap bitmap = BitmapFactory.DecodeByteArray(ImageBytesDataFromFileSystemtobytes, 0, ImageBytesDataFromFileSystemtobytes.Length);
                        BitmapImage_ = bitmap;
                        Imgv_Animate.SetImageBitmap(bitmap);
                    }
                }
                else
                {
                    // Same three-step fallback as the general loader: the decoded bitmap, then a
                    // URI parsed from Photo_URL, then the MsgProfile placeholder.
                    try
                    {
                        try
                        {
                            System.GC.Collect();
                            Imgv_Animate.SetImageBitmap(BitmapImage_);
                            System.GC.Collect();
                            mDialog.Hide();
                        }
                        catch (Exception ex)
                        {
                            string str_error = ex.ToString();
                            try
                            {
                                System.GC.Collect();
                                Imgv_Animate.SetImageURI(Android.Net.Uri.Parse(Photo_URL));
                                System.GC.Collect();
                            }
                            catch(Exception ex1)
                            {
                                System.GC.Collect();
                                Imgv_Animate.SetImageResource(Resource.Mipmap.MsgProfile);
                                System.GC.Collect();
                                string er1 = ex1.ToString();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        string str_error = ex.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                string str_error = ex.ToString();
            }
        }

        /// <summary>
        /// Close calls OnBackPressed. That method finishes only for the view names it lists and
        /// does not call the base method, so for other names the close button does nothing.
        /// </summary>
        public void Clicks()
        {
            imgv_close.Click += delegate
            {
                OnBackPressed();
            };
            // Saves whichever bitmap is showing at the moment of the tap.
            tv_download.Click += delegate
            {
                DownloadImageToGallery(BitmapImage_);
            };
            PrintImage.Click += delegate
            {
                // Prints the matrixLayout view with Photo_URL passed to the adapter. After a
                // loader has run, that holds the local file path; otherwise it is the value from
                // the intent. The job name is a fixed literal.
                PrintManager printManager = (PrintManager)this.GetSystemService(Context.PrintService);
                LinearLayout matrixLayout = FindViewById<LinearLayout>(Resource.Id.matrixLayout);

                String jobName = "MyPrintJob";

                ImagePrintAdapter imagePrintAdapter = new ImagePrintAdapter(this, matrixLayout,Photo_URL);

                printManager.Print(jobName, imagePrintAdapter, null);
            };
        }

        /// <summary>
        /// Encodes the bitmap to bytes and writes them to a new file named with a GUID. It then
        /// broadcasts a media-scan request for that file so it appears in the gallery. Any failure
        /// is swallowed without a toast, so the success toast only appears when every step
        /// completed.
        /// </summary>
        public async void DownloadImageToGallery(Bitmap BitmapImage)
        {
            try
            {
                System.GC.Collect();
                byte[] ImgByte = AndroidUtils.decodeBitmapToByteArray(BitmapImage);
                System.GC.Collect();
                string externalStorageDirectory = Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryPictures).ToString();
                // A new GUID per call gives each download a unique name, so repeated downloads
                // never overwrite each other.
                HS_FilePath._file = new Java.IO.File(HS_FilePath._dir, String.Format("HS_Profile_{0}.jpg", Guid.NewGuid()));
                // HS_FilePath._file.ToString() returns the file's path. If that path is absolute,
                // Path.Combine returns it unchanged and the Pictures directory is not used.
                string fileLocalPath = System.IO.Path.Combine(externalStorageDirectory, HS_FilePath._file.ToString());
 
                // OpenOrCreate on a freshly generated name creates a new file. The stream is
                // closed only if the write succeeds.
                FileStream fs = new FileStream(fileLocalPath, FileMode.OpenOrCreate);

                await fs.WriteAsync(ImgByte, 0, ImgByte.Length);

                System.Console.WriteLine("localPath:" + fileLocalPath);
                fs.Close();

                // The media-scan broadcast asks the system to index the new file so gallery apps
                // list it.
                Intent mediaScanIntent = new Intent("android.intent.action.MEDIA_SCANNER_SCAN_FILE");
                Android.Net.Uri contentUri = Android.Net.Uri.FromFile(new Java.IO.File(fileLocalPath));
                Android.Net.Uri.FromFile(new Java.IO.File(fileLocalPath));
                mediaScanIntent.SetData(contentUri);
                this.SendBroadcast(mediaScanIntent);

                Toast.MakeText(mContext, "Image Downloaded successfully to Gallery", ToastLength.Short).Show();
            }
            catch (Exception exc)
            {
                exc.Message.ToString();
            }
        }

        /// <summary>
        /// Asks for confirmation, then removes the photo at Position_Index from the shared list and
        /// restarts the screen named by View_Page so it rebuilds from the shortened list.
        /// </summary>
        private void DeleteItemFromGalleryListConfirmDialog(string View_Page)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(this);
            builder.SetTitle("Do you want to Delete it ?");

            // Placeholder handlers are needed to create the buttons. The real handlers are
            // attached to the Button objects after Show, because GetButton returns them only once
            // the dialog is shown. Handlers added this way do not auto-dismiss the dialog, so each
            // path dismisses it explicitly.
            builder.SetPositiveButton("Yes", delegate { });
            builder.SetNegativeButton("No", delegate { });

            AlertDialog dialog = builder.Create();
            dialog.Show();

            Button withPhotobtnPositive = dialog.GetButton((int)DialogButtonType.Positive);  
            Button withPhotobtnNegative = dialog.GetButton((int)DialogButtonType.Negative);

            // Only the four Today and RN screen names have branches below. Any other name, such as
            // NewThreadView or ThreadPostReplyView, reaches only the final dismiss.
            withPhotobtnPositive.Click += delegate
            {
                if (View_Page == "TodayNewThreadView")
                {
                    try
                    {
                        // The old new-thread screen is finished through its static reference
                        // before a fresh one is started. If that reference throws, for example
                        // because it is null, the exception is swallowed and the delete continues.
                        ReportMyself.TodayNewThreadView.OldActivity.Finish();
                    }
                    catch (Exception ex)
                    {
                        string str_error = ex.ToString();
                    }

                    // RemoveAt throws ArgumentOutOfRangeException when Position_Index is outside
                    // the shared list, and this handler does not catch it.
                    ApiConstants.Global_PhotoPathList.RemoveAt(Position_Index);
                    Intent intent = new Intent(mContext, typeof(ReportMyself.TodayNewThreadView));
                    // The new-thread screen is reopened for the first stored login user, which
                    // requires LoginDetailsFromDB to have at least one row.
                    intent.PutExtra("UserID", LoginDetailsFromDB[0].userid.ToString());
                    StartActivity(intent);
                    Finish();
                }

                if (View_Page == "TodayThreadPostReplyView")
                {
                    // In the reply paths, the list entry is removed before the old reply screen is
                    // finished, the reverse of the new-thread paths.
                    ApiConstants.Global_PhotoPathList.RemoveAt(Position_Index);

                    try
                    {
                        ReportMyself.TodayThreadPostReplyView.TodayThreadReply_mContext.Finish();
                    }
                    catch (Exception ex)
                    {
                        string str_error = ex.ToString();
                    }

                    Intent intent = new Intent(mContext, typeof(ReportMyself.TodayThreadPostReplyView));
                    // The reply screen is restarted with the fixed click status "Keyboard" and the
                    // thread context saved in Today_Values.
                    intent.PutExtra("ClickStatus", "Keyboard");
                    intent.PutExtra("Title", str_selectedtitle);
                    intent.PutExtra("ThreadID", str_selectedthreaid);
                    intent.PutExtra("UserID", str_selectedLoginUserID);
                    StartActivity(intent);
                    Finish();
                }

                if (View_Page == "RN_NewThreadView")
                {
                    try
                    {
                        // The RN new-thread screen is finished through its static reference.
                        // Errors are swallowed as in the Today path.
                        SeekOpinion.RNNewThreadView.OldActivity.Finish();
                    }
                    catch (Exception ex)
                    {
                        string str_error = ex.ToString();
                    }

                    // Same removal and restart as the Today new-thread path, but it targets the RN
                    // new-thread screen.
                    ApiConstants.Global_PhotoPathList.RemoveAt(Position_Index);
                    Intent intent = new Intent(mContext, typeof(SeekOpinion.RNNewThreadView));
                    intent.PutExtra("UserID", LoginDetailsFromDB[0].userid.ToString());
                    StartActivity(intent);
                    Finish();
                }

                if (View_Page == "RN_ThreadPostReplyView")
                {
                    // Same order as the Today reply path: remove the entry, finish the old screen,
                    // then restart with the saved thread context from ReportNow.
                    ApiConstants.Global_PhotoPathList.RemoveAt(Position_Index);

                    try
                    {
                        SeekOpinion.RNThreadPostReplyView.RN_ThreadReply_mContext.Finish();
                    }
                    catch (Exception ex)
                    {
                        string str_error = ex.ToString();
                    }

                    Intent intent = new Intent(mContext, typeof(SeekOpinion.RNThreadPostReplyView));
                    intent.PutExtra("ClickStatus", "Keyboard");
                    intent.PutExtra("Title", str_selectedtitle);
                    intent.PutExtra("ThreadID", str_selectedthreaid);
                    intent.PutExtra("UserID", str_selectedLoginUserID);
                    StartActivity(intent);
                    Finish();
                }

                // Runs for every name. In a matching branch, this preview has also been finished
                // by then.
                dialog.Dismiss();
            };

            withPhotobtnNegative.Click += delegate
            {
                dialog.Dismiss();
            };
        }

        /// <summary>
        /// Finishes only for the listed view names and never calls the base implementation. For
        /// NewThreadView, ThreadPostReplyView and PostByThreadView, the back key and the close
        /// button leave the preview open.
        /// </summary>
        public override void OnBackPressed()
        {
            if (View_Name == "TodayNewThreadView")
            {
                this.Finish();
            }

            if (View_Name == "TodayPostByThreadView")
            {
                this.Finish();
            }

            if (View_Name == "PharmacyImageView")
            {
                this.Finish();
            }

            if (View_Name == "TodayThreadPostReplyView")
            {
                this.Finish();
            }

            if (View_Name == "RN_NewThreadView")
            {
                this.Finish();
            }

            if (View_Name == "RN_PostByThreadView")
            {
                this.Finish();
            }

            if (View_Name == "RN_ThreadPostReplyView")
            {
                this.Finish();
            }
        }
    }
}
