/*
 * Shows one scheduled medicine, either regular or SOS, and lets the user delete it, discontinue
 * it, open the edit screen, or view, download and replace its photo. OnCreate decides once which
 * actions are shown, using static flags in ApiConstants, and GetDatafromDB reads the medicine
 * record from the local database. A new photo comes from the camera or the picker.
 * OnActivityResult stores the view model in the static InputVM and hands the file to CropImage,
 * and addCropPicTest later fills that view model with the photo bytes. The view model's static
 * callingFromPhotosView event, handled here, runs UpdateMedicineImage, which uploads the bytes and
 * restarts this activity when the upload succeeds. Leaving with Back clears the shared static
 * medicine fields.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Print;
using Android.Provider;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using CynoRex.Droid.Assets.ImageCrop;
using CynoRex.Droid.src.DroidUtils;
using CynoRex.Droid.src.Fonts;
using CynoRex.Models;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.WebApi.WebApiServices;
using CynoRex.ViewModels;
using Java.Text;
using MvvmCross.Droid.Views;
using Newtonsoft.Json.Linq;
using Console = System.Console;
using Environment = Android.OS.Environment;
using Exception = System.Exception;
using FileNotFoundException = Java.IO.FileNotFoundException;
using IOException = Java.IO.IOException;
using Path = System.IO.Path;
using StringBuilder = System.Text.StringBuilder;
using Uri = Android.Net.Uri;

namespace CynoRex.Droid.Views
{
    /// <summary>
    /// The theme has no action bar, so every action on this screen is a plain view in schd_layout.
    /// </summary>
    [Activity(
        Label = "ScheduledMedicineView",
        Theme = "@android:style/Theme.Holo.Light.NoActionBar")]
    public class ScheduledMedicineView : MvxActivity
    {
        /// <summary>
        /// Static handle to the running instance, set in OnCreate. Background threads and dialogs
        /// use it to post work to the UI thread and to get a context.
        /// </summary>
        public static ScheduledMedicineView mcontext = null;
        private Resources res;
        private byte[] profilepicByte = new byte[] { };
        Uri uri;
        /// <summary>
        /// Static path of the last cropped photo, set by addCropPicTest and reset to empty in
        /// OnDestroy.
        /// </summary>
        static string Str_PhotoPath = "";
        LinearLayout Regular, SOS;
        LinearLayout Onlinetimings, Offlinetimings;
        TextView delete, discontinue, Edit;
        LinearLayout reason;
        View reasonview;
        /// <summary>
        /// Static view model. OnActivityResult sets it before CropImage starts, so addCropPicTest
        /// can reach it from a static context; if addCropPicTest runs before that, the static has
        /// no value.
        /// </summary>
        public static ScheduledMedicineViewModel InputVM = null;
        ProgressDialog progressDialog;
        ImageView medicinepic, img_medicine;
        Bitmap bitmapmedicinepic;
        Dialog mDialog;
        int medicinepicclick;
        Bitmap bitmap;
        private int profilepicByteLength;

        /// <summary>
        /// Filled by GetDatafromDB. The photo code reads only element 0, as the record of the
        /// current medicine.
        /// </summary>
        public List<addmedicineschedule> _getMedicinefromDBFromApi = new List<addmedicineschedule>();
        public List<addmedicineschedule> GetMedicinefromDB = new List<addmedicineschedule>();
        public List<scheduleslist> SchedulesList = new List<scheduleslist>();
        const int RequestPermissionCode = 1;
        /// <summary>
        /// The temporary capture file made by CreateImageFile. OnActivityResult reads it back for
        /// request 1001.
        /// </summary>
        Java.IO.File Image_Path;
        /// <summary>
        /// Target URI chosen when the camera or picker is started. OnActivityResult reads it for
        /// request 1000 as the crop output path.
        /// </summary>
        private Android.Net.Uri mImageCaptureUri;
        Android.Net.Uri myuri;
        /// <summary>
        /// Lays out the screen in three steps. It first shows Edit, delete and discontinue when
        /// MedStatus is "Active" or empty, and hides them for any other value. Then exactly one of
        /// three branches sets the rest: FromMedList, then navigatingFrom "MediSchedule", then a
        /// default branch. Each later assignment overrides the earlier one, so the order of these
        /// checks matters.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {

            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.schd_layout);
            // Must be set before anything uses mcontext, including the Resources lookup on the
            // next line.
            mcontext = this;
            res = mcontext.Resources;

            medicinepic = FindViewById<ImageView>(Resource.Id.medicinepic);
            SOS = FindViewById<LinearLayout>(Resource.Id.SOsText);
            Onlinetimings = FindViewById<LinearLayout>(Resource.Id.Onlinetimings);
            Offlinetimings = FindViewById<LinearLayout>(Resource.Id.Offlinetimings);
            Regular = FindViewById<LinearLayout>(Resource.Id.Mytimings);
            delete = FindViewById<TextView>(Resource.Id.txtdelete);
            discontinue = FindViewById<TextView>(Resource.Id.disCont);
            Edit = FindViewById<TextView>(Resource.Id.Edit);
            reason = FindViewById<LinearLayout>(Resource.Id.Reason);
            reasonview = FindViewById<View>(Resource.Id.reasonview);
            reason.Visibility = ViewStates.Gone;
            reasonview.Visibility = ViewStates.Gone;
            // Loads _getMedicinefromDBFromApi before Clicks wires handlers that read it.
            GetDatafromDB();
            Clicks();
            HS_FilePath.CreateDirectoryForPictures();
            // Removing the handler before adding it keeps the static event at one subscription
            // when the activity is created again. Without this, one event would trigger several
            // uploads.
            ScheduledMedicineViewModel.callingFromPhotosView -= ViewModel_FabClickDone;
            ScheduledMedicineViewModel.callingFromPhotosView += ViewModel_FabClickDone;
            if (ApiConstants.MedStatus == "Active")
            {
                Edit.Visibility = ViewStates.Visible;
                delete.Visibility = ViewStates.Visible;
                discontinue.Visibility = ViewStates.Visible;
            }
            else if (ApiConstants.MedStatus == "")
            {
                Edit.Visibility = ViewStates.Visible;
                delete.Visibility = ViewStates.Visible;
                discontinue.Visibility = ViewStates.Visible;
            }
            else
            {
                Edit.Visibility = ViewStates.Gone;
                delete.Visibility = ViewStates.Gone;
                discontinue.Visibility = ViewStates.Gone;
            }

            // Opened from the medicine list, the screen is read only: all three actions are
            // hidden, the online timings are shown, and ModeofUse picks the regular or the SOS
            // panel.
            if (ApiConstants.FromMedList == true)
            {
                delete.Visibility = ViewStates.Gone;
                discontinue.Visibility = ViewStates.Gone;
                Edit.Visibility = ViewStates.Gone;
                medicinepic.Enabled = true;
                Onlinetimings.Visibility = ViewStates.Visible;
                Offlinetimings.Visibility = ViewStates.Gone;
                if (ApiConstants.ModeofUse == "Regular")
                {
                    Regular.Visibility = ViewStates.Visible;
                    SOS.Visibility = ViewStates.Gone;
                    Edit.Visibility = ViewStates.Gone; }
                else if (ApiConstants.ModeofUse == "SOS")
                {
                    Edit.Visibility = ViewStates.Gone;
                    SOS.Visibility = ViewStates.Visible;
                    Regular.Visibility = ViewStates.Gone;
                }
            }
            else if (ApiConstants.navigatingFrom == "MediSchedule")
            {
                medicinepic.Enabled = true;
                Onlinetimings.Visibility = ViewStates.Gone;
                Offlinetimings.Visibility = ViewStates.Visible;
                // A positive regular id takes precedence over the SOS id, the same rule
                // GetDatafromDB uses.
                if (ApiConstants.MyRxRegularId > 0)
                {
                    Regular.Visibility = ViewStates.Visible;
                    SOS.Visibility = ViewStates.Gone;

                    // Loads the schedule by ApiConstants.ScheduleID. Only its first row decides
                    // the buttons, and with no rows the buttons keep what the MedStatus check set.
                    List<scheduleslist> _getscheduledatesbuttoncolor = MyScheduleMedicineDBServices.GetScheduleBySchID(ApiConstants.ScheduleID);
                    if (_getscheduledatesbuttoncolor.Count > 0)
                    {
						// Today is formatted and parsed back, which drops the time of day, so both
						// sides are midnight values. An end date equal to today therefore still
						// counts as current. Only dates before today go to the expired branch.
						if (DateTime.ParseExact(_getscheduledatesbuttoncolor[0].EndDate, "dd-MM-yyyy", null) >= DateTime.ParseExact(DateTime.Now.ToString("dd-MM-yyyy"), "dd-MM-yyyy", null))
						{
							// StatusID 1 is the only case whose final else leaves Edit and
							// discontinue visible and the picture enabled. Every other status, and
							// every expired schedule, takes the more restrictive layout.
							if (_getscheduledatesbuttoncolor[0].StatusID == 1)
							{
								// MedicineStatusName 3 also shows the reason row, while 6 keeps it
								// hidden. Both hide Edit and disable the picture, and neither one
								// touches discontinue, which keeps its visibility from the
								// MedStatus check.
								if (ApiConstants.MedicineStatusName == 3)
								{
									delete.Visibility = ViewStates.Visible;
									reason.Visibility = ViewStates.Visible;
									reasonview.Visibility = ViewStates.Visible;
									Edit.Visibility = ViewStates.Gone;
									medicinepic.Enabled = false;
								}
								else if (ApiConstants.MedicineStatusName == 6)
								{
									delete.Visibility = ViewStates.Visible;
									reason.Visibility = ViewStates.Gone;
									reasonview.Visibility = ViewStates.Gone;
									Edit.Visibility = ViewStates.Gone;
									medicinepic.Enabled = false;
								}
								else
								{
									Edit.Visibility = ViewStates.Visible;
									delete.Visibility = ViewStates.Visible;
									discontinue.Visibility = ViewStates.Visible;
									medicinepic.Enabled = true;
								}
							}
							else
							{
								if (ApiConstants.MedicineStatusName == 3)
								{
									delete.Visibility = ViewStates.Visible;
									reason.Visibility = ViewStates.Visible;
									reasonview.Visibility = ViewStates.Visible;
									Edit.Visibility = ViewStates.Gone;
									medicinepic.Enabled = false;
								}
								else if (ApiConstants.MedicineStatusName == 6)
								{
									delete.Visibility = ViewStates.Visible;
									reason.Visibility = ViewStates.Gone;
									reasonview.Visibility = ViewStates.Gone;
									Edit.Visibility = ViewStates.Gone;
									medicinepic.Enabled = false;
								}
								else
								{
									Edit.Visibility = ViewStates.Gone;
									delete.Visibility = ViewStates.Visible;
									discontinue.Visibility = ViewStates.Gone;
									medicinepic.Enabled = false;
								}
							}

						}
						else
						{
							if (ApiConstants.MedicineStatusName == 3)
							{
								delete.Visibility = ViewStates.Visible;
								reason.Visibility = ViewStates.Visible;
								reasonview.Visibility = ViewStates.Visible;
								Edit.Visibility = ViewStates.Gone;
								medicinepic.Enabled = false;
							}
							else if (ApiConstants.MedicineStatusName == 6)
							{
								delete.Visibility = ViewStates.Visible;
								reason.Visibility = ViewStates.Gone;
								reasonview.Visibility = ViewStates.Gone;
								Edit.Visibility = ViewStates.Gone;
								medicinepic.Enabled = false;
							}
							else
							{
								Edit.Visibility = ViewStates.Gone;
								delete.Visibility = ViewStates.Visible;
								discontinue.Visibility = ViewStates.Gone;
								medicinepic.Enabled = false;
							}
						}

					}
				}
                else if (ApiConstants.MyRxSosId > 0)
                {
                    {

                        delete.Visibility = ViewStates.Visible;
                        discontinue.Visibility = ViewStates.Gone;
                        Edit.Visibility = ViewStates.Gone;
                        SOS.Visibility = ViewStates.Visible;
                        Regular.Visibility = ViewStates.Gone;

                        medicinepic.Enabled = true;
                    }
                }
            }
            else
            {
                // Default path with no navigation flag: offline timings, and the panel chosen by
                // ModeofUse. Unlike the MediSchedule branch, status 3 or 6 leaves the picture
                // enabled.
                Offlinetimings.Visibility = ViewStates.Visible;
                Onlinetimings.Visibility = ViewStates.Gone;
                if (ApiConstants.ModeofUse == "Regular")
                {
                    Regular.Visibility = ViewStates.Visible;
                    SOS.Visibility = ViewStates.Gone;
                    

                    if (ApiConstants.MedicineStatusName == 3)
                    {
                        delete.Visibility = ViewStates.Visible;
                        reason.Visibility = ViewStates.Visible;
                        reasonview.Visibility = ViewStates.Visible;
                        Edit.Visibility = ViewStates.Gone;
                        medicinepic.Enabled = true;
                    }
                    else if (ApiConstants.MedicineStatusName == 6)
                    {
                        delete.Visibility = ViewStates.Visible;
                        reason.Visibility = ViewStates.Gone;
                        reasonview.Visibility = ViewStates.Gone;
                        Edit.Visibility = ViewStates.Gone;
                        medicinepic.Enabled = true;
                    }
                    else
                    {
                        Edit.Visibility = ViewStates.Visible;
                        delete.Visibility = ViewStates.Visible;
                        discontinue.Visibility = ViewStates.Visible;
                        medicinepic.Enabled = true;
                    }
                }
                else if (ApiConstants.ModeofUse == "SOS")
                {
                    Edit.Visibility = ViewStates.Gone;
                    SOS.Visibility = ViewStates.Visible;
                    delete.Visibility = ViewStates.Visible;
                    discontinue.Visibility = ViewStates.Gone;
                    Regular.Visibility = ViewStates.Gone;

                    medicinepic.Enabled = true;
                }

            }
            // Every tap reloads the record, so the decision below always uses current database
            // values rather than the ones from OnCreate. An empty image name either blocks the tap
            // or opens the camera popup, and an existing image opens the zoom popup.
            medicinepic.Click += async delegate
            {
                GetMedicinefromDB = await UserDoctorDBServices.getmyrxregularrxsoswithMIdasyncstatic(ApiConstants.MyMedicineId);
                GetDatafromDB();
                if (Utils.CheckInternet().Result)
                {
                    if (_getMedicinefromDBFromApi[0].MedicineImageName == "")
                    {
                        // Discontinued or ended records (status 3 or 6) and read-only entry points
                        // cannot add a first photo, so the tap only disables the picture. OnResume
                        // enables it again.
                        if (_getMedicinefromDBFromApi[0].StatusID == 3 || _getMedicinefromDBFromApi[0].StatusID == 6)
                        {
                            medicinepic.Enabled = false;
                        }
                        else if (ApiConstants.FromOnlinePresView == "Yes" || ApiConstants.FromMedList == true)
                        {
                            medicinepic.Enabled = false;
                        }
                        else
                        {
                            CameraPopup_ProfilePhoto();
                        }
                    }
                    else
                    {
                        medicinepic.Enabled = true;
                        progressDialog = ProgressDialog.Show(mcontext, "", res.GetString(Resource.String.Please_wait___));
                        // Both posts run on the UI thread in order. ImageListClicks is async void
                        // and returns at its first await, so the progress dialog is hidden once
                        // the popup is built, possibly before the image has loaded.
                        new Thread(new ThreadStart(delegate
                        {
                            mcontext.RunOnUiThread(() => {
                                ImageListClicks();
                            });
                            mcontext.RunOnUiThread(() => {
                                progressDialog.Hide();
                            });
                        })).Start();
                    }
                }
                else
                {
                    Toast.MakeText(this, "Please Connect to Internet.Try Again.", ToastLength.Long).Show();
                }
            };
        }
        /// <summary>
        /// Handler for the static view model event. The event may be raised off the UI thread, and
        /// UpdateMedicineImage shows a dialog, so the call is posted to the UI thread.
        /// </summary>
        private void ViewModel_FabClickDone(object sender, EventArgs e)
        {
            this.RunOnUiThread(() =>
            {
                // Reads the bytes from the static InputVM that addCropPicTest filled.
                UpdateMedicineImage(InputVM.PhotoByteArray);
            });
        }
        //For Pictures
        public Java.IO.File createDirectoryForPictures()
        {
            Java.IO.File _file = new Java.IO.File(
            Android.OS.Environment.GetExternalStoragePublicDirectory(
            Android.OS.Environment.DirectoryPictures), "HS_media");
            if (!_file.Exists())
            {
                _file.Mkdirs();
            }
            return _file;
        }
        /// <summary>
        /// Creates a unique empty .jpg in HS_media for the camera to write into. CreateTempFile
        /// adds random characters between the JPEG_ prefix with timestamp and the suffix, so two
        /// captures in the same second still get different names.
        /// </summary>
        public Java.IO.File CreateImageFile()
        {
            createDirectoryForPictures();
            var timeStamp = new Java.Text.SimpleDateFormat("yyyyMMdd_HHmmss").Format(new Java.Util.Date());
            var imageFileName = "JPEG_" + timeStamp + "_";

            Java.IO.File storageDir = new Java.IO.File(
            Android.OS.Environment.GetExternalStoragePublicDirectory(
            Android.OS.Environment.DirectoryPictures), "HS_media");

            Java.IO.File image = Java.IO.File.CreateTempFile(
              imageFileName,  /* prefix */
              ".jpg",         /* suffix */
              storageDir      /* directory */
            );

            // Kept in a field because OnActivityResult needs this path after the camera returns.
            Image_Path = image;
            var path = "file:" + image.AbsolutePath;
            return image;
        }
        /// <summary>
        /// Static entry point that takes a cropped photo. It does nothing unless the path is
        /// non-empty and the bytes are not null. Otherwise it copies the bytes into ApiConstants
        /// and the static InputVM and calls CallingForPhotos, so InputVM must already be set by
        /// OnActivityResult.
        /// </summary>
        public static void addCropPicTest(string strPhotoPath, byte[] profilepicByte, Bitmap _presbitmap)
        {
            Str_PhotoPath = strPhotoPath;
            if (strPhotoPath != "" && profilepicByte != null)
            {
                #region Call VM Command

                ApiConstants.AddmedicineImageBytes = profilepicByte;
                InputVM.ImageUrl = Str_PhotoPath;
                InputVM.PhotoByteArray = profilepicByte;
                InputVM.CallingForPhotos();
                #endregion

            }
        }
        /// <summary>
        /// Clears the static photo path and unsubscribes from the static event, so a destroyed
        /// instance is no longer called when a later photo is saved.
        /// </summary>
        protected override void OnDestroy()
        {
            Str_PhotoPath = "";
            uri = null;
            ScheduledMedicineViewModel.callingFromPhotosView -= ViewModel_FabClickDone;
            Finish();
            base.OnDestroy();
        }

        protected override void OnResume()
        {
            base.OnResume();
            // The picture may have been disabled in OnCreate or by a tap. Enabling it here lets a
            // returning user tap again, and the click handler still checks the status on every
            // tap.
            medicinepic.Enabled = true;
        }

        /// <summary>
        /// Uploads the new photo and then refreshes the data. The body runs on a new thread. The
        /// JSON carries both ids and the bytes, which Json.NET writes as a base64 string. Any
        /// failure while sending leaves the default SuccessResult in place. The result is then
        /// handled on the UI thread, and the progress dialog is hidden on each path.
        /// </summary>
        public void UpdateMedicineImage(byte[] ProfilepicByte)
        {
            try
            {
                progressDialog = ProgressDialog.Show(mcontext, "", "Updating,Please Wait...");
                // The delegate is async, so the thread ends at the first await and the rest runs
                // as a task continuation. For that reason every UI change below is posted through
                // RunOnUiThread.
                new Thread(new ThreadStart(async delegate
                {
                    GC.Collect();

                    profilepicByteLength = ProfilepicByte.Length;
                    GC.Collect();

                    #region update my med
                    string UpdateMyRxRegularStrAPI = ApiConstants.UpdateMyRxRegular;
                    var content = new JObject();
                    // Both ids are always sent. For a regular medicine the SOS id is whatever
                    // ApiConstants holds, and the reverse for SOS.
                    content.Add("MyRxRegularId", ApiConstants.MyRxRegularId);
                    content.Add("MyRxSosId", ApiConstants.MyRxSosId);
                    content.Add("MedicineImageBytes", ProfilepicByte);
                    var result1 = Utils.CheckInternet().Result;
                    var response = "";
                    SuccessResult UpdateUserProfileOutputString = new SuccessResult();
                    if (result1 == true)
                    {
                        try
                        {
                            // An exception here is swallowed. The code then goes on with whatever
                            // IsSuccessful the default result reports.
                            UpdateUserProfileOutputString = await GetUserLoginDetailsApiServices.SaveMedicineDetails(content, UpdateMyRxRegularStrAPI);
                            response = Convert.ToBase64String(ProfilepicByte);
                        }
                        catch (Exception e)
                        {
                            var errror = e.Message.ToString();
                        }
                        mcontext.RunOnUiThread(async () =>
                        {
                            if (UpdateUserProfileOutputString.IsSuccessful)
                            {
                                try
                                {
                                    ScheduledMedicineViewModel vm = (ScheduledMedicineViewModel)ViewModel;
                                    // This branch is chosen by IsNavigationFrom, a field separate
                                    // from the navigatingFrom that OnCreate and GetDatafromDB
                                    // check. Each branch refreshes a different medicine list
                                    // through the view model.
                                    if (ApiConstants.IsNavigationFrom == "MediSchedule")
                                    {
                                        if (await vm.GetMyMedicineListAsync())
                                        {
                                            GC.Collect();
                                            mcontext.RunOnUiThread(() =>
                                            {
                                                progressDialog.Hide();
                                            });
                                            GC.Collect();
                                            // Starting a new instance and finishing this one runs
                                            // OnCreate again, so the screen is rebuilt from the
                                            // refreshed records. The OnCreate
                                            // unsubscribe-then-subscribe keeps one event handler
                                            // across the restart.
                                            Intent intent = new Intent(this, typeof(ScheduledMedicineView));
                                            Finish();
                                            StartActivity(intent);
                                        }
                                        else
                                        {
                                            GC.Collect();
                                            mcontext.RunOnUiThread(() =>
                                            {
                                                progressDialog.Hide();
                                            });
                                            GC.Collect();
                                        }
                                    }
                                    else
                                    {
                                        if (await vm.GetMyMedicinelistbyId())
                                        {
                                            GC.Collect();
                                            mcontext.RunOnUiThread(() =>
                                            {
                                                progressDialog.Hide();
                                            });
                                            GC.Collect();

                                            Intent intent = new Intent(this, typeof(ScheduledMedicineView));
                                            Finish();
                                            StartActivity(intent);
                                        }
                                        else
                                        {
                                            GC.Collect();
                                            mcontext.RunOnUiThread(() =>
                                            {
                                                progressDialog.Hide();
                                            });
                                            GC.Collect();
                                        }
                                    }
                                }
                                catch (Exception e)
                                {
                                    var errror = e.Message.ToString();
                                    GC.Collect();
                                    mcontext.RunOnUiThread(() =>
                                    {
                                        progressDialog.Hide();
                                    });
                                    GC.Collect();
                                }
                            }
                            else
                            {
                                GC.Collect();
                                mcontext.RunOnUiThread(() =>
                                {
                                    progressDialog.Hide();
                                });
                                GC.Collect();
                                Toast.MakeText(this, "Medicine Picture Updated Failed", ToastLength.Short).Show();
                            }

                            // Runs after any of the branches above, so the dialog is hidden even
                            // on a path that skipped its own Hide.
                            mcontext.RunOnUiThread(() =>
                            {
                                progressDialog.Hide();
                            });
                        });
                    }
                    else
                    {
                        mcontext.RunOnUiThread(() =>
                        {
                            progressDialog.Hide();
                            Toast.MakeText(this, res.GetString(Resource.String.CheckInternet), ToastLength.Short).Show();
                        });
                    }

                    #endregion
                })).Start();
            }
            catch (Exception e)
            {
                var err = e.Message.ToString();
            }
        }

        /// <summary>
        /// Picks one of four database queries. The table depends on whether the screen was opened
        /// from "MediSchedule", and the id is the regular id when it is positive, else the SOS id.
        /// An SOS id of 0 is still queried, and the result may be empty.
        /// </summary>
        public void GetDatafromDB()
        {
            if (ApiConstants.navigatingFrom == "MediSchedule")
            {
                if (ApiConstants.MyRxRegularId > 0)
                {
                    _getMedicinefromDBFromApi = UserDoctorDBServices.GetRxRegularIDFromDB(ApiConstants.MyRxRegularId);
                }
                else
                {
                    _getMedicinefromDBFromApi = UserDoctorDBServices.GetRxSOSIDFromDB(ApiConstants.MyRxSosId);
                }
            }
            else
            {
                if (ApiConstants.MyRxRegularId > 0)
                {
                    _getMedicinefromDBFromApi = UserDoctorDBServices.getrxandRegularIDfrommedicineAM(ApiConstants.MyRxRegularId);
                }
                else
                {
                    _getMedicinefromDBFromApi = UserDoctorDBServices.getrxSOSIDfrommedicine(ApiConstants.MyRxSosId);
                }
            }
        }

        /// <summary>
        /// Wires the three action buttons once. Their visibility is set in OnCreate, and a hidden
        /// button gets no clicks.
        /// </summary>
        public void Clicks()
        {
            this.delete.Click += (a, b) =>
            {
                OpenQuitDialogforDelete();
            };

            this.discontinue.Click += (a, b) =>
            {
                OpenQuitDialogforDiscontinue();

            };

            // The edit screen ticks the medicine's own timings from RxTimingsListApiConstant.
            this.Edit.Click += (a, b) =>
            {
                // Loads the timings before StartActivity, so the edit screen finds them filled
                // when it opens.
                ApiConstants.RxTimingsListApiConstant = UserDoctorDBServices.getMyMedRxTimingsStatic(ApiConstants.MyRxRegularId);
                StartActivity(new Intent(this, typeof(ScheduledMedicineEditView)));
            };
        }

        /// <summary>
        /// Asks before deleting. The buttons get null handlers at build time, and real Click
        /// handlers are attached afterwards. GetButton returns the buttons only once the dialog has
        /// been shown, so Show must come first.
        /// </summary>
        public void OpenQuitDialogforDelete()
        {
            AlertDialog.Builder alert = new AlertDialog.Builder(this);
            alert.SetTitle("Do you want to delete this medicine?");
            alert.SetPositiveButton("Yes", (EventHandler<DialogClickEventArgs>)null);
            alert.SetNegativeButton("No", (EventHandler<DialogClickEventArgs>)null);

            AlertDialog quitAlert = alert.Create();
            quitAlert.Show();

            Button btnYes = quitAlert.GetButton((int)DialogButtonType.Positive);
            Button btnNo = quitAlert.GetButton((int)DialogButtonType.Negative);
            btnYes.Click += (senderAlert, args) =>
            {
                ScheduledMedicineViewModel inputVM = (ScheduledMedicineViewModel)ViewModel;
                quitAlert.Dismiss();
                // The dialog is dismissed before the view model command runs, so it does not stay
                // on screen while the delete runs.
                inputVM.MedicineDeleteCommand();
            };
            btnNo.Click += (senderAlert, args) =>
            {
                Console.WriteLine("I will dismiss now!");
                quitAlert.Dismiss();
            };
        }

        /// <summary>
        /// Same confirm pattern as the delete dialog, and Yes calls DiscontinueMedicine.
        /// </summary>
        public void OpenQuitDialogforDiscontinue()
        {
            // The reason row becomes visible as soon as the dialog opens and stays visible if the
            // user answers No.
            reason.Visibility = ViewStates.Visible;
            AlertDialog.Builder alert = new AlertDialog.Builder(this);
            alert.SetTitle(res.GetString(Resource.String.discontinue));
            alert.SetPositiveButton("Yes", (EventHandler<DialogClickEventArgs>)null);
            alert.SetNegativeButton("No", (EventHandler<DialogClickEventArgs>)null);

            AlertDialog quitAlert = alert.Create();
            quitAlert.Show();

            Button btnYes = quitAlert.GetButton((int)DialogButtonType.Positive);
            Button btnNo = quitAlert.GetButton((int)DialogButtonType.Negative);
            btnYes.Click += (senderAlert, args) =>
            {
                ScheduledMedicineViewModel inputVM = (ScheduledMedicineViewModel)ViewModel;
                quitAlert.Dismiss();
                inputVM.DiscontinueMedicine();
            };
            btnNo.Click += (senderAlert, args) =>
            {
                Console.WriteLine("I will dismiss now !");
                quitAlert.Dismiss();
            };
        }

        /// <summary>
        /// All three branches clear the same static medicine fields and finish the activity, so the
        /// next add or edit screen starts empty. The first branch also resets FromOnlinePresView
        /// and the second resets navigatingFrom. When FromOnlinePresView is "Yes" or "No", the
        /// first branch wins, and navigatingFrom is left unchanged.
        /// </summary>
        public override void OnBackPressed()
        {
            if (ApiConstants.FromOnlinePresView == "Yes" || ApiConstants.FromOnlinePresView == "No")
            {
                ApiConstants.FromOnlinePresView = "";
                ApiConstants.AddmedicineImageBytes = null;
                ApiConstants.AddMedicineForScheduledate = "";
                MedicinesStaticFields.Dosage = "";
                MedicinesStaticFields.DosageUOM = "";
                MedicinesStaticFields.DOsageUOMId = "";
                MedicinesStaticFields.MedStartDate = "";
                MedicinesStaticFields.FrequencyId = "";
                MedicinesStaticFields.CourseDuration = "";
                MedicinesStaticFields.CourseUnit = "";
                MedicinesStaticFields.RxRegularId = "";
                MedicinesStaticFields.SOSId = "";
                MedicinesStaticFields.ModeofType = "";
                MedicinesStaticFields.SOSText = "";
                MedicinesStaticFields.BlobImage = "";
                MedicinesStaticFields.MedicineTimings.Clear();
                Finish();
            }
            else if (ApiConstants.navigatingFrom == "MediSchedule")
            {
                ApiConstants.navigatingFrom = "";
                ApiConstants.AddmedicineImageBytes = null;
                ApiConstants.AddMedicineForScheduledate = "";
                MedicinesStaticFields.Dosage = "";
                MedicinesStaticFields.DosageUOM = "";
                MedicinesStaticFields.DOsageUOMId = "";
                MedicinesStaticFields.MedStartDate = "";
                MedicinesStaticFields.FrequencyId = "";
                MedicinesStaticFields.CourseDuration = "";
                MedicinesStaticFields.CourseUnit = "";
                MedicinesStaticFields.RxRegularId = "";
                MedicinesStaticFields.SOSId = "";
                MedicinesStaticFields.ModeofType = "";
                MedicinesStaticFields.SOSText = "";
                MedicinesStaticFields.BlobImage = "";
                MedicinesStaticFields.MedicineTimings.Clear();
                Finish();
            }
            else
            {
                ApiConstants.AddmedicineImageBytes = null;
                ApiConstants.AddMedicineForScheduledate = "";
                MedicinesStaticFields.Dosage = "";
                MedicinesStaticFields.DosageUOM = "";
                MedicinesStaticFields.DOsageUOMId = "";
                MedicinesStaticFields.MedStartDate = "";
                MedicinesStaticFields.FrequencyId = "";
                MedicinesStaticFields.CourseDuration = "";
                MedicinesStaticFields.CourseUnit = "";
                MedicinesStaticFields.RxRegularId = "";
                MedicinesStaticFields.SOSId = "";
                MedicinesStaticFields.ModeofType = "";
                MedicinesStaticFields.SOSText = "";
                MedicinesStaticFields.BlobImage = "";
                MedicinesStaticFields.MedicineTimings.Clear();
                Finish();
            }
        }
        /// <summary>
        /// Opens a full-screen popup with the medicine photo. It asks CommonMethods.BlobURLFetch
        /// for the stored file's URL by image name and caches a copy in a local "MymedPhotoLarge"
        /// folder. It then decodes the bitmap from the URL, falling back to the record's
        /// PhotoLocalPath if that fails. Any exception is swallowed, which leaves the popup open
        /// with no image.
        /// </summary>
        public async void ImageListClicks()
        {
            Bitmap BitmapImage = bitmapmedicinepic;
            Android.Views.View ImageZoom = ((LayoutInflater)mcontext.GetSystemService(Context.LayoutInflaterService)).Inflate(Resource.Layout.ImageOpen_Layout, null);
            PopupWindow ImageZoompop = new PopupWindow(ImageZoom, LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, true);
            ImageZoompop.Width = LinearLayout.LayoutParams.MatchParent;
            ImageZoompop.Height = LinearLayout.LayoutParams.MatchParent;
            var View = ImageZoompop.ContentView;
            // The popup is shown before the image loads, so its buttons are usable while the fetch
            // is still awaiting.
            ImageZoompop.ShowAtLocation(Window.DecorView, GravityFlags.Center, 0, 0);

            ScaleImageView Imgv_Animate = ImageZoompop.ContentView.FindViewById<ScaleImageView>(Resource.Id.Imgv_Animate);
            TextView download = ImageZoompop.ContentView.FindViewById<TextView>(Resource.Id.dloadmedimgview);
            ImageView Imgv_ImgZoom_Close = ImageZoompop.ContentView.FindViewById<ImageView>(Resource.Id.Imgv_ImgZoom_Close);
            ImageView Imgv_ImgZoom_Download = ImageZoompop.ContentView.FindViewById<ImageView>(Resource.Id.Imgv_ImgZoom_Download);
            ImageView Imgv_ImgZoom_Edit = ImageZoompop.ContentView.FindViewById<ImageView>(Resource.Id.Imgv_ImgZoom_Edit);
            ImageView Imgv_ImgZoom_Print = ImageZoompop.ContentView.FindViewById<ImageView>(Resource.Id.Imgv_ImgZoom_Print);
            ImageView Imgv_ImgZoom_Share = ImageZoompop.ContentView.FindViewById<ImageView>(Resource.Id.Imgv_ImgZoom_Share);

            Imgv_ImgZoom_Edit.Visibility = ViewStates.Visible;
            // The print icon is hidden, although its click handler is still attached below.
            Imgv_ImgZoom_Print.Visibility = ViewStates.Gone;
            download.Visibility = ViewStates.Visible;
            Imgv_ImgZoom_Download.Visibility = ViewStates.Visible;

            Bitmap BitmapImage1 = null;

            #region
            JObject content = new JObject();
            string PhotoFullURL = "";
            string PhotoLocPath = "";
            try
            {
                content.Add("FileName", _getMedicinefromDBFromApi[0].MedicineImageName);
                content.Add("EntityType", "Image");

                PhotoFullURL = await CommonMethods.BlobURLFetch(content);

                // The URL is turned into bytes before the null check that follows, so a null URL
                // reaches this call first.
                byte[] LargePhotByte = AndroidUtils.FileToByteConvertion(PhotoFullURL);
                if (PhotoFullURL != null)
                {
                    string strNewFlePathLarge = await PCLHsFileSystem.StoreThumbnailImagesFile_Bytes(
                           await PCLHsFileSystem.CreateLargeImagesFolder("MymedPhotoLarge"),
                              LargePhotByte,
                              "MyReportsPhotoLarge");
                    PhotoLocPath = strNewFlePathLarge;
                    // The bitmap is decoded from the URL a second time, not from LargePhotByte.
                    // Only when that returns null is the local file used.
                    BitmapImage1 = AndroidUtils.GetImageBitmapFromUrl(PhotoFullURL);
                    
                    if (BitmapImage1 != null)
                    {
                        GC.Collect();
                        Imgv_Animate.SetImageBitmap(BitmapImage1);
                        GC.Collect();
                    }
                    else
                    {
                        PhotoLocPath = _getMedicinefromDBFromApi[0].PhotoLocalPath;
                        BitmapImage1 = BitmapFactory.DecodeFile(PhotoLocPath);
                        GC.Collect();
                        Imgv_Animate.SetImageBitmap(BitmapImage1);
                        GC.Collect();
                    }
                }
                else
                {
                    PhotoLocPath = _getMedicinefromDBFromApi[0].PhotoLocalPath;
                    BitmapImage1 = BitmapFactory.DecodeFile(PhotoLocPath);
                    GC.Collect();
                    Imgv_Animate.SetImageBitmap(BitmapImage1);
                    GC.Collect();
                }
            }
            catch (Exception e)
            {
                var error = e.Message.ToString();
            }

            #endregion

            Imgv_ImgZoom_Close.Click += (a, b) =>
            {
                ImageZoompop.Dismiss();
            };

            download.Click += (a, b) =>
            {
                // The lambda captures the variable, not its value at this point. A tap therefore
                // downloads whatever bitmap was set above, or null if loading failed.
                DownloadImageToGallery(BitmapImage1);
            };

            Imgv_ImgZoom_Print.Click += (a, b) =>
            {
                PrintManager printManager = (PrintManager)GetSystemService(Context.PrintService);
                var llZoomViewContainer = ImageZoompop.ContentView.FindViewById<LinearLayout>(Resource.Id.ImgZoomViewContainer);
                // The adapter gets the container view and PhotoLocPath, which is the cached copy,
                // or the database path when the fallback was used.
                MedImagePrintAdapter PrintAdapter = new MedImagePrintAdapter(this, llZoomViewContainer, PhotoLocPath);
                const string jobName = "MyPrintJob";
                printManager.Print(jobName, PrintAdapter, null);
            };

            // Editing the photo is blocked for status 3 or 6, for SOS medicines and for read-only
            // entry points. In every other case a tap opens the camera popup and closes the zoom.
            if (ApiConstants.MedicineStatusName == 3 || ApiConstants.MedicineStatusName == 6)
            {
                Imgv_ImgZoom_Edit.Visibility = ViewStates.Gone;
            }
            else if (ApiConstants.ModeofUse == "SOS")
            {
                Imgv_ImgZoom_Edit.Visibility = ViewStates.Gone;
            }
            else if (ApiConstants.FromOnlinePresView == "Yes" || ApiConstants.FromMedList == true)
            {
                Imgv_ImgZoom_Edit.Visibility = ViewStates.Gone;
            }
            else
            {
                if (ApiConstants.navigatingFrom == "MediSchedule")
                {
                    if (ApiConstants.MedicineStatusName == 3 || ApiConstants.MedicineStatusName == 6)
                    {
                        Imgv_ImgZoom_Edit.Visibility = ViewStates.Gone;
                    }
                    else if (ApiConstants.ModeofUse == "SOS")
                    {
                        Imgv_ImgZoom_Edit.Visibility = ViewStates.Gone;
                    }
                    else
                    {
                        Imgv_ImgZoom_Edit.Click += (a, b) =>
                        {
                            CameraPopup_ProfilePhoto();
                            ImageZoompop.Dismiss();
                        };
                    }
                }
                else
                {
                    Imgv_ImgZoom_Edit.Click += (a, b) =>
                    {
                        CameraPopup_ProfilePhoto();
                        ImageZoompop.Dismiss();
                    };
                }
            }
        }

        /// <summary>
        /// Saves the bitmap as a JPEG named HS_Medrofile_ plus a GUID under HS_FilePath._dir, then
        /// broadcasts a media-scanner intent for that file so the gallery lists it. Any failure,
        /// including a null bitmap, is caught and the success toast is skipped.
        /// </summary>
        public async void DownloadImageToGallery(Bitmap BitmapImage)
        {
            try
            {
                GC.Collect();

                byte[] JsonImageFile = AndroidUtils.decodeBitmapToByteArray(BitmapImage);
                GC.Collect();

                string sdCardPath = Environment.GetExternalStoragePublicDirectory(Environment.DirectoryPictures).ToString();
                // Also overwrites the shared static HS_FilePath._file with the new file.
                HS_FilePath._file = new Java.IO.File(HS_FilePath._dir, string.Format("HS_Medrofile_{0}.jpg", Guid.NewGuid()));
                // When the File's path is absolute, Path.Combine returns it unchanged and
                // sdCardPath has no effect.
                string localPath = Path.Combine(sdCardPath, HS_FilePath._file.ToString());
                // OpenOrCreate keeps existing content beyond the new length. The GUID in the name
                // keeps that from mattering here, because each name is new.
                var fs = new FileStream(localPath, FileMode.OpenOrCreate);
                await fs.WriteAsync(JsonImageFile, 0, JsonImageFile.Length);
                System.Console.WriteLine("localPath:" + localPath);
                fs.Close();
                Intent mediaScanIntent = new Intent("android.intent.action.MEDIA_SCANNER_SCAN_FILE");
                Android.Net.Uri contentUri = Android.Net.Uri.FromFile(new Java.IO.File(localPath));
                Android.Net.Uri.FromFile(new Java.IO.File(localPath));
                mediaScanIntent.SetData(contentUri);
                SendBroadcast(mediaScanIntent);
                Toast.MakeText(mcontext, "Image Downloaded successfully to Gallery", ToastLength.Short).Show();
            }
            catch (Exception e)
            {
                var error = e.Message.ToString();
            }
        }

        /// <summary>
        /// Shows a full-screen chooser with two entries. Each one sets mImageCaptureUri before
        /// starting its activity, because OnActivityResult reads that field.
        /// </summary>
        public void CameraPopup_ProfilePhoto()
        {
			LayoutInflater lf = (LayoutInflater)GetSystemService(LayoutInflaterService);
            View subView = lf.Inflate(Resource.Layout.Camera_Layout, null);

            PopupWindow CameraPop = new PopupWindow(subView, LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, true);
            CameraPop.Width = LinearLayout.LayoutParams.MatchParent;
            CameraPop.Height = LinearLayout.LayoutParams.MatchParent;

            var xyz = CameraPop.ContentView;
            CameraPop.ShowAtLocation(Window.DecorView, GravityFlags.Center, 0, 0);

            ImageView Img_CAPc_close = CameraPop.ContentView.FindViewById<ImageView>(Resource.Id.Img_CAP_close);
            // The view with id rel_camera is stored as relGallery and starts the image picker. The
            // view with id rel_gallery is stored as relCamera and starts the camera, so the layout
            // ids, not the variable names, decide which entry does what.
            LinearLayout relGallery = CameraPop.ContentView.FindViewById<LinearLayout>(Resource.Id.rel_camera);
            LinearLayout relCamera = CameraPop.ContentView.FindViewById<LinearLayout>(Resource.Id.rel_gallery);

            relGallery.Click += delegate
            {
                Intent intent = new Intent();
                intent.SetType("image/*");
                intent.SetAction(Intent.ActionPick);
                // For the picker this file URI is only a planned output path. OnActivityResult
                // passes its Path to CropImage as cropimage-path.
                mImageCaptureUri = Android.Net.Uri.FromFile(new Java.IO.File(createDirectoryForPictures(), string.Format("hsPhoto_{0}.jpg",
                        System.Guid.NewGuid())));
                intent.PutExtra(MediaStore.ExtraOutput, mImageCaptureUri);
                StartActivityForResult(Intent.CreateChooser(intent, "Select photo"), 1000);
                CameraPop.Dismiss();
            };

            relCamera.Click += delegate
            {
                Intent intent = new Intent(MediaStore.ActionImageCapture);
                Android.Content.Context context = ApplicationContext;
                // The camera writes into a temporary file made by CreateImageFile, exposed through
                // the FileProvider whose authority is the package name plus ".provider". That
                // authority has to match the provider declared for the app, or GetUriForFile
                // throws.
                mImageCaptureUri = Android.Support.V4.Content.FileProvider.GetUriForFile(context, context.PackageName + ".provider", CreateImageFile());
                intent.PutExtra(MediaStore.ExtraOutput, mImageCaptureUri);
                try
                {
                    // Asks the camera app to write the full image to the URI instead of returning
                    // a thumbnail in the result.
                    intent.PutExtra("return-data", false);
                    StartActivityForResult(intent, 1001);
                }
                catch (ActivityNotFoundException ex)
                {
                    ex.PrintStackTrace();
                }
                CameraPop.Dismiss();
            };

            Img_CAPc_close.Click += delegate
            {
                CameraPop.Dismiss();
            };
        }

        /// <summary>
        /// Despite its name, this resolves an image content URI to a file path by querying the
        /// MediaStore Data column and reading the first row. A null cursor, an empty result or a
        /// missing column throws, and OnActivityResult catches that and falls back to the URI's own
        /// path.
        /// </summary>
        public string GetVideoRealPathFromURI(Android.Net.Uri contentUri)
        {
            string res = null;
            string[] proj = { MediaStore.Images.Media.InterfaceConsts.Data };
            Android.Database.ICursor cursor = ManagedQuery(contentUri, proj, null, null, null);
            int column_index = cursor.GetColumnIndexOrThrow(MediaStore.Images.Media.InterfaceConsts.Data);
            cursor.MoveToFirst();
            res = cursor.GetString(column_index);
            return res;
        }
        /// <summary>
        /// Handles only successful results. Request 1000 is the picker and 1001 the camera; a
        /// cancel or any other code does nothing. Both paths set the static InputVM before starting
        /// CropImage, because addCropPicTest needs it when the crop is done.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (resultCode == Result.Ok && requestCode == 1000)
            {
                try
                {
                    GC.Collect();
                    myuri = data.Data;
                    GC.Collect();
                    // data.Data is the picked content URI. It is resolved to a real file path
                    // because CropImage receives a plain path in image-path.
                    var FilePath = GetVideoRealPathFromURI(data.Data);
                    InputVM = (ScheduledMedicineViewModel)ViewModel;
                    Intent intent = new Intent(this, typeof(CropImage));
					intent.PutExtra("image-path", FilePath.ToString());
					intent.PutExtra("cropimage-path", mImageCaptureUri.Path);
					intent.PutExtra("viewmodel", "ScheduledMedicineView");
					intent.PutExtra("scale", true);
					StartActivity(intent);
                }
                catch (Exception e)
                {
                    var error = e.Message.ToString();
                    try
                    {
                        GC.Collect();
                        myuri = data.Data;
                        GC.Collect();
                        InputVM = (ScheduledMedicineViewModel)ViewModel;
                        Intent intent = new Intent(this, typeof(CropImage));
						intent.PutExtra("image-path", myuri.Path);
						intent.PutExtra("cropimage-path", myuri.Path);
						intent.PutExtra("viewmodel", "ScheduledMedicineView");
						intent.PutExtra("scale", true);
						StartActivity(intent);
                    }
                    catch (Exception ea)
                    {
                        var err = ea.Message.ToString();
                    }
                }

            }

            else if (requestCode == 1001 && resultCode == Android.App.Result.Ok)
            {
                GC.Collect();
                // The camera result carries no data URI, since the photo was written to the file
                // made by CreateImageFile. The same Image_Path is passed as both image-path and
                // cropimage-path.
                myuri = mImageCaptureUri;
                GC.Collect();
                InputVM = (ScheduledMedicineViewModel)ViewModel;
                Intent intent = new Intent(this, typeof(CropImage));
				intent.PutExtra("image-path", Image_Path.Path);
				intent.PutExtra("cropimage-path", Image_Path.Path);
				intent.PutExtra("viewmodel", "ScheduledMedicineView");
				intent.PutExtra("scale", true);
				StartActivity(intent);
            }
        }
    }
}
