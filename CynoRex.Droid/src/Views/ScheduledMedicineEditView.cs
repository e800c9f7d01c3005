/*
 * Edits one scheduled medicine: loads its stored record and timings, shows the timings as a
 * checkbox list with a start-date picker and a mode-of-use choice, and saves the changes through
 * the view model. The photo can be viewed, replaced from the gallery or camera, cropped and
 * uploaded. State moves between screens through static members: ApiConstants,
 * RxTimingitems.RxtimingsItems, MedicinesStaticFields, and this class's own _context, InputVM and
 * Str_PhotoPath. OnCreate must load the record before any handler runs, because the handlers index
 * its first row. A save first copies the checked timings into ApiConstants and then calls the view
 * model. A photo goes through the picker or camera, then OnActivityResult, then the CropImage
 * activity, then addCropPicTest, and finally UpdateMedicineImage, which uploads it and restarts
 * this screen.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Database;
using Android.Graphics;
using Android.Net;
using Android.Provider;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Java.Text;
using CynoRex.Droid.Assets.ImageCrop;
using CynoRex.Droid.src.DroidUtils;
using CynoRex.Droid.src.Fonts;
using CynoRex.Droid.Views.Medicines;
using CynoRex.Models;
using CynoRex.PCLUtils;
using CynoRex.Services;
using CynoRex.Services.DataBase;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.Services.DataBase.MasterTables;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.WebApi.WebApiServices;
using CynoRex.ViewModels;
using Newtonsoft.Json.Linq;
using Plugin.Connectivity;


namespace CynoRex.Droid.Views
{
    /// <summary>
    /// The theme has no action bar, so the screen's own Close view and the back key both lead to
    /// the same quit dialog.
    /// </summary>
    [Activity(Label = "ScheduledMedicineEditView", Theme = "@android:style/Theme.Holo.Light.NoActionBar")]
    public class ScheduledMedicineEditView : MvvmCross.Droid.Views.MvxActivity
    {
        private Bitmap BTMUserImage;
        /// <summary>
        /// Static handle to the most recently created instance. Worker threads and static callbacks
        /// use it to reach the UI thread, resources and dialogs.
        /// </summary>
        public static ScheduledMedicineEditView _context = null;
        private System.Collections.Generic.List<rxtimingsmaster> CustomTimings = new List<rxtimingsmaster>();
        private Android.Content.Res.Resources res;
        private Android.Net.Uri uri;
        private TextView StartDate, Close;
        private Button UpdateMedicine;
        private DateTime date;
        /// <summary>
        /// Both dialog ids are 0, so OnCreateDialog treats any request for id 0 as the date picker.
        /// </summary>
        private const int DATE_DIALOG_ID = 0;
        private const int Time_DIALOG_ID = 0;
        private ProgressDialog progressDialog;
        private int hour, minute, seconds;
        private bool Timeclicked;
        private string format;
        private string Hour;
        private string MYTime;
        private Dialog mDialog;
        private bool startdateclicked;
        private RadioGroup radioGroup;
        private Bitmap bitmapmedicinepic;
        private List<userRxtimingslist> UCustomTimings = new List<userRxtimingslist>();
        private RadioButton Regular, sos;
        private Bitmap bitmap;
        private ImageView Imgeditpic;
        private LinearLayout LL_Regular, LL_Sos, ll_modeofuse;
        private RecyclerView LVTimings;
        private LinearLayoutManager recyclerlayout;
        private List<userlogindetails> logindetails = new List<userlogindetails>();
        private RxTimingsAdapterRecyclerEditView recycleradapter;
        /// <summary>
        /// Static so the static addCropPicTest can set it. OnDestroy resets it to empty.
        /// </summary>
        private static string Str_PhotoPath = "";
        /// <summary>
        /// Filled by GetDatafromDB. Every use reads element [0], so the query must return at least
        /// one row for ApiConstants.MyRxRegularId.
        /// </summary>
        private List<addmedicineschedule> _getMedicinesfromDBFromApi = new System.Collections.Generic.List<addmedicineschedule>();
        private List<addmedicinescheduleRxTimings> _getmedrxtimings = new System.Collections.Generic.List<addmedicinescheduleRxTimings>();
        /// <summary>
        /// Static so the static addCropPicTest can reach the view model after the crop activity
        /// returns. OnActivityResult sets it before CropImage is started.
        /// </summary>
        public static ScheduledMedicineEditViewModel InputVM = null;

        private byte[] profilepicByte = new byte[0];

        /// <summary>
        /// Holds the length of the last uploaded image, set on the upload thread in
        /// UpdateMedicineImage.
        /// </summary>
        private int profilepicByteLength;

        private const int RequestPermissionCode = 1;

        //For Camera
        private Java.IO.File Image_Path;
        /// <summary>
        /// Set by whichever chooser button was pressed. In the gallery branch of OnActivityResult,
        /// its Path becomes the crop output path.
        /// </summary>
        private Android.Net.Uri mImageCaptureUri;
        private Android.Net.Uri myuri;

        /// <summary>
        /// Builds the screen, loads the record and wires every handler. The order matters: views
        /// are looked up, then the record is loaded, then the checked-timing state is rebuilt, and
        /// only after that are the adapter and handlers attached.
        /// </summary>
        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.ScheduledMedidnceEditView);

            _context = this;
            res = _context.Resources;           
           
            // Looks up the views, which the layout manager, the adapter and the click handlers
            // below all depend on.
            initComponents();

            
            // Reads the medicine row and its timings for ApiConstants.MyRxRegularId into fields
            // and MedicinesStaticFields before anything reads them.
            GetDatafromDB();

            recyclerlayout = new LinearLayoutManager(this);
            LVTimings.SetLayoutManager(recyclerlayout);

            
            // Rebuilds ApiConstants' checked-timing lists from whatever the shared RxTimingitems
            // list already holds. This runs before the adapter is created.
            checkboxBind();        
           
            recycleradapter = new RxTimingsAdapterRecyclerEditView(this);
            LVTimings.SetAdapter(recycleradapter);
            LVTimings.Invalidate();
            LL_Sos.Visibility = ViewStates.Gone;
            HS_FilePath.CreateDirectoryForPictures();

            // These events are static and outlive the activity. Each handler is removed before it
            // is added, so a repeated registration by this instance cannot stack. OnDestroy
            // removes them again.
            ScheduledMedicineEditViewModel.callingFromPhotosView -= ViewModel_FabClickDone;
            ScheduledMedicineEditViewModel.callingFromPhotosView += ViewModel_FabClickDone;

            ScheduledMedicineEditViewModel.CallingForView -= ViewModelClickDone;
            ScheduledMedicineEditViewModel.CallingForView += ViewModelClickDone;

            ScheduledMedicineEditViewModel.CallingForCloseView -= ViewModelCloseClickDone;
            ScheduledMedicineEditViewModel.CallingForCloseView += ViewModelCloseClickDone;

            JArray JATimingsList = new JArray();

            // The flag tells OnDateSet that the chosen date belongs to the start-date field.
            StartDate.Click += delegate
            {
                startdateclicked = true;
                ShowDialog(DATE_DIALOG_ID);

            };

           
            // The save flow. It gathers the checked timings into two shapes: typed objects for
            // ApiConstants.ObjrxTimingsList and JSON objects for ApiConstants.JARxTimings. It then
            // saves either directly or after a "continue without image" confirmation.
            UpdateMedicine.Click += delegate
          {
              if (AndroidUtils.isOnline(this))
              {
                  List<addmedicinescheduleRxTimings> ObjrxTimings = new List<addmedicinescheduleRxTimings>();
                  JATimingsList = new JArray();
                  // The shared JSON array is replaced on every click, so repeated presses do not
                  // pile up earlier selections.
                  ApiConstants.JARxTimings = new JArray();
                  if (RxTimingitems.RxtimingsItems.Count > 0)
                  {
                      for (int i = 0; i < RxTimingitems.RxtimingsItems.Count; i++)
                      {
                          // Only rows with their checkbox set are sent. Unchecked timings are
                          // dropped from the update.
                          if (RxTimingitems.RxtimingsItems[i].checkbox == true)
                          {
                              addmedicinescheduleRxTimings Obj1 = new addmedicinescheduleRxTimings();
                              // Each timing is tied to the medicine being edited. UpdatedBy comes
                              // from the first login row, so logindetails must not be empty.
                              Obj1.MyRxRegularId = ApiConstants.MyRxRegularId;
                              Obj1.RxTimingId = RxTimingitems.RxtimingsItems[i].RxTimingId;
                              Obj1.UpdatedBy = logindetails[0].userid.ToString();
                              Obj1.Timings = RxTimingitems.RxtimingsItems[i].Time.ToString();
                              Obj1.RxTimingName = RxTimingitems.RxtimingsItems[i].RxTimingName.ToString();

                              ObjrxTimings.Add(Obj1);

                              JObject Obj = new JObject();
                              // Custom rows are identified by userRxTimingsID and flagged IsCustom
                              // true; other rows use RxTimingId. For example, a checked custom row
                              // with userRxTimingsID 7 yields an object whose RxTimingId is 7 and
                              // whose IsCustom is true.
                              if (RxTimingitems.RxtimingsItems[i].MasterType == "Custom")
                              {

                                  Obj.Add("RxTimingId", RxTimingitems.RxtimingsItems[i].userRxTimingsID);
                                  Obj.Add("IsCustom", true);
                                  Obj.Add("TimingsName", RxTimingitems.RxtimingsItems[i].RxTimingName);
                                  Obj.Add("UpdatedBy", logindetails[0].userid.ToString());

                                  ApiConstants.JARxTimings.Add(Obj);

                              }
                              else
                              {
                                  Obj.Add("RxTimingId", RxTimingitems.RxtimingsItems[i].RxTimingId);
                                  Obj.Add("IsCustom", false);
                                  Obj.Add("TimingsName", RxTimingitems.RxtimingsItems[i].RxTimingName);
                                  Obj.Add("UpdatedBy", logindetails[0].userid.ToString());

                                  ApiConstants.JARxTimings.Add(Obj);
                              }

                          }

                      }

                      ApiConstants.ObjrxTimingsList = ObjrxTimings;

                      // An empty selection only shows a toast. The image checks below still run.
                      if (ObjrxTimings.Count <= 0)
                          Toast.MakeText(this, "Please select Timings", ToastLength.Short).Show();

                      // With no image bytes, the view model validates the form and reports through
                      // ApiConstants.ShowErrorfromMed. An empty string there means valid, and the
                      // confirmation dialog opens. With image bytes present, the save starts at
                      // once.
                      if (ApiConstants.AddmedicineImageBytes == null || ApiConstants.AddmedicineImageBytes.Length == 0)
                      {
                          ((ScheduledMedicineEditViewModel)ViewModel).ValidateMedicineWOImage();
                          if (ApiConstants.ShowErrorfromMed == "")
                          {
                              OpenDialogWhileSavingMedicineWOImage();
                          }
                          else
                              Toast.MakeText(this, ApiConstants.ShowErrorfromMed, ToastLength.Short).Show();

                      }
                      else
                      {
                          // Result blocks the UI thread until the connectivity check finishes.
                          if (PCLUtils.Utils.CheckInternet().Result)
                          {

                              SaveNewMedicineLoader();

                          }
                          else
                              Toast.MakeText(_context, res.GetString(Resource.String.NetWorkConnection), ToastLength.Short).Show();

                      }
                  }
              }
              else
                  Toast.MakeText(this, res.GetString(Resource.String.NetWorkConnection), ToastLength.Short).Show();
          };

            Close.Click += delegate
           {
               OpenQuitDialogforClose();
           };
           

          
            // CheckedRadioButtonId is -1 when nothing is checked. The chosen button's text is
            // compared with the "regular" and "Prn" string resources to pick which panel to show.
            // The text is then stored for checkboxBind, which clears the checked lists when the
            // stored text is empty or "SOS".
            radioGroup.CheckedChange += delegate (object sender, RadioGroup.CheckedChangeEventArgs e)
              {
                  RadioButton radioButton = this.FindViewById<RadioButton>(radioGroup.CheckedRadioButtonId);
                  if (radioGroup.CheckedRadioButtonId != -1)
                  {
                      if (radioButton.Text == res.GetString(Resource.String.regular))
                      {
                          LL_Regular.Visibility = ViewStates.Visible;
                          LL_Sos.Visibility = ViewStates.Gone;
                      }
                      else if (radioButton.Text == res.GetString(Resource.String.Prn))
                      {
                          LL_Regular.Visibility = ViewStates.Gone;
                          LL_Sos.Visibility = ViewStates.Visible;
                      }

                      ApiConstants.RadioButonTextforschedulemedicine = radioButton.Text;
                  }
                  else
                  {
                      Toast.MakeText(this, "Please select Mode of Use", ToastLength.Short).Show();
                  }

                 

              };

            // If no image name is stored, the chooser opens. Otherwise the zoom popup opens with
            // the stored image.
            Imgeditpic.Click += delegate
              {
                  if (_getMedicinesfromDBFromApi[0].MedicineImageName == "")
                  {
                      CameraPopup();
                  }
                  else
                  {
                      if (PCLUtils.Utils.CheckInternet().Result)
                      {
                          progressDialog = ProgressDialog.Show(_context, "", res.GetString(Resource.String.loader));

                          // Both actions are posted to the UI thread in order. ImageListClicks is
                          // async void, so it returns at its first await and the loader can be
                          // hidden while the image is still being fetched.
                          new System.Threading.Thread(new ThreadStart(() =>
                          {
                              _context.RunOnUiThread(new Action(() =>
                              {
                                  ImageListClicks();

                              }));
                              _context.RunOnUiThread(new Action(() =>
                              {
                                  progressDialog.Hide();

                              }));

                          })).Start();

                      }
                      else
                          Toast.MakeText(this, res.GetString(Resource.String.NetWorkConnection), ToastLength.Long).Show();
                  }

              };
        }

        /// <summary>
        /// Saves through the view model once connectivity is confirmed. UpdateMedicineNewMethod
        /// runs when ApiConstants.navigatingFrom is "MediSchedule"; UpdateMedicine runs otherwise.
        /// The worker thread only posts back to the UI thread, so the awaited call itself starts on
        /// the UI thread.
        /// </summary>
        public void SaveNewMedicineLoader()
        {
           
            if (PCLUtils.Utils.CheckInternet().Result)
            {
                ScheduledMedicineEditViewModel model = (ScheduledMedicineEditViewModel)ViewModel;

                if (ApiConstants.navigatingFrom == "MediSchedule")
                {
                    // This local dialog shadows the progressDialog field, so the Hide calls below
                    // close this one only.
                    ProgressDialog progressDialog = ProgressDialog.Show(_context, "", res.GetString(Resource.String.SaveDetails));
                    new System.Threading.Thread(new ThreadStart(() =>
                    {

                        _context.RunOnUiThread(async () =>
                        {
                            // The timings to send were already copied into ApiConstants by the
                            // save click; the shared timing list is cleared only once the save
                            // succeeded, so a failed save leaves the screen's timings to retry with.
                            if (await model.UpdateMedicineNewMethod())
                            {
                                RxTimingitems.RxtimingsItems.Clear();
                                GC.Collect();
                                _context.RunOnUiThread(() =>
                                {
                                    progressDialog.Hide();
                                });
                                GC.Collect();
                            }
                            else
                            {
                                GC.Collect();
                                _context.RunOnUiThread(() =>
                                {
                                    progressDialog.Hide();
                                });
                                GC.Collect();
                            }
                        });


                    })).Start();
                }
                else
                {
                    ProgressDialog progressDialog = ProgressDialog.Show(_context, "", res.GetString(Resource.String.SaveDetails));
                    new System.Threading.Thread(new ThreadStart(() =>
                    {

                        _context.RunOnUiThread(async () =>
                        {
                            if (await model.UpdateMedicine())
                            {
                                // On success, the shared timing list is emptied so the next screen
                                // that reads RxTimingitems starts without this medicine's
                                // selection.
                                RxTimingitems.RxtimingsItems.Clear();
                                GC.Collect();
                                _context.RunOnUiThread(() =>
                                {
                                    progressDialog.Hide();
                                });
                                GC.Collect();
                            }
                            else {
                                GC.Collect();
                                _context.RunOnUiThread(() =>
                                {
                                    progressDialog.Hide();
                                });
                                GC.Collect();
                            }
                        });


                    })).Start();
                }

            }
            else
                Toast.MakeText(_context, res.GetString(Resource.String.NetWorkConnection), ToastLength.Short).Show();
        }

        /// <summary>
        /// Asks whether to save without a photo. Yes dismisses the dialog and runs
        /// SaveNewMedicineLoader; No only dismisses.
        /// </summary>
        public void OpenDialogWhileSavingMedicineWOImage()
        {
            AlertDialog.Builder alert = new AlertDialog.Builder(this);
            alert.SetTitle("Continue without image... ?");
            // Null listeners still create the buttons. The Click handlers attached below replace
            // the dialog's own button handling, so each handler dismisses the dialog itself.
            alert.SetPositiveButton("Yes", (EventHandler<DialogClickEventArgs>)null);
            alert.SetNegativeButton("No", (EventHandler<DialogClickEventArgs>)null);

            AlertDialog dialog = alert.Create();
            dialog.Show();

            // The buttons exist only after Show(), so they are fetched afterwards.
            Button PosBtn = dialog.GetButton((int)DialogButtonType.Positive);
            Button negBtn = dialog.GetButton((int)DialogButtonType.Negative);

            PosBtn.Click += delegate
            {
                ScheduledMedicineEditViewModel model = (ScheduledMedicineEditViewModel)ViewModel;

                dialog.Dismiss();


                SaveNewMedicineLoader();

            };

            negBtn.Click += delegate
            {
                System.Console.WriteLine("I will dismiss now!");
                dialog.Dismiss();
            };
        }

        /// <summary>
        /// Loads the login row, the medicine row and its timings by ApiConstants.MyRxRegularId. It
        /// copies the first medicine row into MedicinesStaticFields, converting ids to strings, so
        /// other screens can read the values being edited.
        /// </summary>
        private void GetDatafromDB()
        {
            logindetails = UserInfoDBServices.GetUserLoginDetailsfromDB_static();

            _getMedicinesfromDBFromApi = UserDoctorDBServices.getrxandRegularIDfrommedicineAM(ApiConstants.MyRxRegularId);

            _getmedrxtimings = UserDoctorDBServices.getMyMedRxTimingsStatic(ApiConstants.MyRxRegularId);

            //Setvaluesto static class members
            MedicinesStaticFields.Dosage = _getMedicinesfromDBFromApi[0].Dosage;
            MedicinesStaticFields.DOsageUOMId = _getMedicinesfromDBFromApi[0].DosageuomId.ToString();
            MedicinesStaticFields.DosageUOM = _getMedicinesfromDBFromApi[0].DosageUOMname;
            MedicinesStaticFields.RxRegularId = _getMedicinesfromDBFromApi[0].MyRxRegularId.ToString();

            // The mode is derived from the regular id. For example, MyRxRegularId 12 gives
            // "Regular", while 0 or a negative id gives "SOS".
            if (_getMedicinesfromDBFromApi[0].MyRxRegularId > 0)
                MedicinesStaticFields.ModeofType = "Regular";
            else
                MedicinesStaticFields.ModeofType = "SOS";
            
            MedicinesStaticFields.SOSId = _getMedicinesfromDBFromApi[0].MyRxSosId.ToString();

                // The stored start date is in day-month-year form. It is parsed with the first
                // pattern and re-emitted as year-month-day for MedicinesStaticFields.MedStartDate.
                SimpleDateFormat dates1 = new SimpleDateFormat("dd-MM-yyyy");
                DateFormat sdf = new SimpleDateFormat("yyyy-MM-dd");
                Java.Util.Date jUDate = dates1.Parse(_getMedicinesfromDBFromApi[0].MedicineStartDate);
                try
                {

                    MedicinesStaticFields.MedStartDate = sdf.Format(jUDate);


                }
                catch (Java.Text.ParseException e)
                {
                    e.Message.ToString();
                }

            MedicinesStaticFields.FrequencyId = _getMedicinesfromDBFromApi[0].MedicineFrequencyId.ToString();
            MedicinesStaticFields.CourseDuration = _getMedicinesfromDBFromApi[0].Duration;
            MedicinesStaticFields.CourseUnit = _getMedicinesfromDBFromApi[0].DurationUomId.ToString();

            // The list object itself is stored in the static field, so later changes made through
            // either reference are visible through both.
            MedicinesStaticFields.MedicineTimings = _getmedrxtimings;

        }


        /// <summary>
        /// The back key shows the quit dialog instead of finishing the activity directly.
        /// </summary>
        public override void OnBackPressed()
        {
            OpenQuitDialogforClose();
        }

        /// <summary>
        /// Binds the layout views to fields. It hides the mode-of-use row and the SOS panel, so the
        /// regular panel is what shows at start.
        /// </summary>
        public void initComponents()
        {
            LVTimings = FindViewById<RecyclerView>(Resource.Id.MedicaineTimings);
            StartDate = FindViewById<TextView>(Resource.Id.EditMedStartDate);
            radioGroup = FindViewById<RadioGroup>(Resource.Id.EditMedradioGroup);
            Close = FindViewById<TextView>(Resource.Id.editcloseBtn);
            Regular = FindViewById<RadioButton>(Resource.Id.EditMedRegularBtn);
            sos = FindViewById<RadioButton>(Resource.Id.EditprnMedBtn);
            UpdateMedicine = FindViewById<Button>(Resource.Id.EditUpdateMedicineBtn);
            Imgeditpic = FindViewById<ImageView>(Resource.Id.editpicmedicine);

            ll_modeofuse = FindViewById<LinearLayout>(Resource.Id.llmodeofuse);
            ll_modeofuse.Visibility = ViewStates.Gone;
            LL_Regular = FindViewById<LinearLayout>(Resource.Id.LL_Regular);
            LL_Sos = FindViewById<LinearLayout>(Resource.Id.LL_Sos);
            LL_Sos.Visibility = ViewStates.Gone;
            Regular = FindViewById<RadioButton>(Resource.Id.EditMedRegularBtn);
            sos = FindViewById<RadioButton>(Resource.Id.EditprnMedBtn);


        }
        /// <summary>
        /// Opens a full-screen zoom popup with the medicine photo. It asks
        /// CommonMethods.BlobURLFetch for a URL to the stored file name. It tries to download from
        /// that URL, then to decode the same string as a file path. With no URL, it decodes the
        /// row's PhotoLocalPath. Any exception leaves the popup open with no image.
        /// </summary>
        public async void ImageListClicks()
        {
                LayoutInflater layoutInflater1 = (LayoutInflater)_context.GetSystemService(Context.LayoutInflaterService);
                View popupView1 = layoutInflater1.Inflate(Resource.Layout.MyAppointZoom, null);


                // -1 for width and height is ViewGroup.LayoutParams.MatchParent, so the popup
                // covers the window.
                PopupWindow ImageZoompop = new PopupWindow(popupView1, 0, 0, true);
                ImageZoompop.Width = -1;
                ImageZoompop.Height = -1;
                View v = ImageZoompop.ContentView;
                ImageZoompop.ShowAtLocation(Window.DecorView, GravityFlags.Center, 0, 0);
                ScaleImageView Imgv_Animate = ImageZoompop.ContentView.FindViewById<ScaleImageView>(Resource.Id.Imgv_ImgZoom);
                ImageView Imgv_ImgZoom_Close = ImageZoompop.ContentView.FindViewById<ImageView>(Resource.Id.Imgv_ImgZoom_Close);
                ImageView Imgv_ImgZoom_Delete = ImageZoompop.ContentView.FindViewById<ImageView>(Resource.Id.Imgv_ImgZoom_Delete);
                ImageView Imgv_ImgZoom_Edit = ImageZoompop.ContentView.FindViewById<ImageView>(Resource.Id.Imgv_ImgZoom_Edit);
                ImageView Imgv_ImgZoom_Share = ImageZoompop.ContentView.FindViewById<ImageView>(Resource.Id.Imgv_ImgZoom_Share);



                Imgv_ImgZoom_Edit.Visibility = ViewStates.Visible;
                // Delete is hidden here. Edit stays visible and leads back to the photo chooser.
                Imgv_ImgZoom_Delete.Visibility = ViewStates.Gone;
                Bitmap bit;

                JObject ljo = new JObject();

                try
                {
                    // The request carries the stored image name and an "Image" entity type.
                    ljo.Add("FileName", _getMedicinesfromDBFromApi[0].MedicineImageName);
                    ljo.Add("EntityType", "Image");

                    string imageblobURL = await CommonMethods.BlobURLFetch(ljo);

                    if (imageblobURL != null)
                    {
                        bit = AndroidUtils.GetImageBitmapFromUrl(imageblobURL);
                        if (bit != null)
                        {
                            GC.Collect();
                            Imgv_Animate.SetImageBitmap(bit);
                            GC.Collect();
                        }
                        else
                        {

                            // If the download gives no bitmap, the returned string is tried as a
                            // local file path.
                            var _Bitmap = BitmapFactory.DecodeFile(imageblobURL);
                            GC.Collect();
                            Imgv_Animate.SetImageBitmap(_Bitmap);

                            GC.Collect();
                        }
                    }
                    else
                    {
                        // With no URL, the copy stored on the device is used instead.
                        string ImagepathinLocal = _getMedicinesfromDBFromApi[0].PhotoLocalPath;

                        bit = BitmapFactory.DecodeFile(ImagepathinLocal);
                        if (bit != null)
                        {
                            GC.Collect();
                            Imgv_Animate.SetImageBitmap(bit);
                            GC.Collect();
                        }
                        else
                        {
                            Bitmap image = BitmapFactory.DecodeFile(ImagepathinLocal);
                            GC.Collect();
                            Imgv_Animate.SetImageBitmap(image);
                            GC.Collect();
                        }
                    }

                }
                catch (System.Exception e)
                {
                    e.Message.ToString();
                }




                Imgv_ImgZoom_Close.Click += delegate
                {
                    ImageZoompop.Dismiss();
                };

                // Edit opens the gallery/camera chooser and closes the zoom popup.
                Imgv_ImgZoom_Edit.Click += delegate
                {
                        CameraPopup();                  
                       ImageZoompop.Dismiss();
                };

        }

        /// <summary>
        /// Mirrors the checked rows of the shared RxTimingitems list into ApiConstants. Custom rows
        /// are keyed by userRxTimingsID and others by RxTimingId. Nothing in ApiConstants changes
        /// when the shared list is empty.
        /// </summary>
        public void checkboxBind()
        {
            List<addmedicinescheduleRxTimings> objrxTimingsListChecked = new List<addmedicinescheduleRxTimings>();

            if (RxTimingitems.RxtimingsItems.Count > 0)
            {
                for (int i = 0; i < RxTimingitems.RxtimingsItems.Count; i++)
                {
                    if (RxTimingitems.RxtimingsItems[i].checkbox == true)
                    {
                        addmedicinescheduleRxTimings model = new addmedicinescheduleRxTimings();

                        if (RxTimingitems.RxtimingsItems[i].MasterType == "Custom")
                        {

                            model.RxTimingId = RxTimingitems.RxtimingsItems[i].userRxTimingsID;
                        }
                        else
                        { 
                        model.RxTimingId = RxTimingitems.RxtimingsItems[i].RxTimingId;
                        }

                        objrxTimingsListChecked.Add(model);

                        // Entries are appended to the existing ApiConstants.JARxTimingsChecked,
                        // which is reset only in the clearing branches below.
                        JObject Obj = new JObject();
                        if (RxTimingitems.RxtimingsItems[i].MasterType == "Custom")
                        {

                            Obj.Add("RxTimingId", RxTimingitems.RxtimingsItems[i].userRxTimingsID);
                            Obj.Add("checkbox", RxTimingitems.RxtimingsItems[i].checkbox);
                            ApiConstants.JARxTimingsChecked.Add(Obj);
                        }
                        else
                        {
                            Obj.Add("RxTimingId", RxTimingitems.RxtimingsItems[i].RxTimingId);
                            Obj.Add("checkbox", RxTimingitems.RxtimingsItems[i].checkbox);
                            ApiConstants.JARxTimingsChecked.Add(Obj);
                        }

                    }

                }

                // The checked list is kept only when the stored mode text is non-empty and not
                // "SOS", at least one row is checked, and ApiConstants.Refresh is true. For
                // example, mode "SOS" always empties both lists, and mode "Regular" with Refresh
                // false empties them too.
                if (ApiConstants.RadioButonTextforschedulemedicine != "" && ApiConstants.RadioButonTextforschedulemedicine != "SOS")
                { 
                    if (objrxTimingsListChecked.Count > 0 && ApiConstants.Refresh == true)
                        ApiConstants.ObjrxTimingsListChecked = objrxTimingsListChecked;
                    else
                    {
                        ApiConstants.ObjrxTimingsListChecked = new List<addmedicinescheduleRxTimings>();
                        ApiConstants.JARxTimingsChecked = new JArray();
                    }
                }
                else
                {
                    ApiConstants.ObjrxTimingsListChecked = new List<addmedicinescheduleRxTimings>();
                    ApiConstants.JARxTimingsChecked = new JArray();
                }
            }
        }

        /// <summary>
        /// Confirms leaving. Yes empties the shared timing list, so no selection leaks into the
        /// next screen, and asks the view model to navigate back. No only dismisses.
        /// </summary>
        public void OpenQuitDialogforClose()
        {

            AlertDialog.Builder alert = new AlertDialog.Builder(this);
            alert.SetTitle("Do you want to close?");
            alert.SetPositiveButton("Yes", (EventHandler<DialogClickEventArgs>)null);
            alert.SetNegativeButton("No", (EventHandler<DialogClickEventArgs>)null);

            AlertDialog dialog = alert.Create();
            dialog.Show();

            Button PosBtn = dialog.GetButton((int)DialogButtonType.Positive);
            Button negBtn = dialog.GetButton((int)DialogButtonType.Negative);

            PosBtn.Click += delegate
            {
                ScheduledMedicineEditViewModel model = (ScheduledMedicineEditViewModel)ViewModel;
                RxTimingitems.RxtimingsItems.Clear();


                model.BackToMyDoctorsCommand();

            };

            negBtn.Click += delegate
            {
                Console.WriteLine("I will dismiss now!");
                dialog.Dismiss();
            };
        }

        /// <summary>
        /// Builds the start-date picker for DATE_DIALOG_ID and returns null for any other id. The
        /// picker takes a zero-based month, hence Month - 1. UpdateDate then moves it to today, so
        /// it opens on the current day whatever the date field holds.
        /// </summary>
        protected override Dialog OnCreateDialog(int id)
        {

            if (id == DATE_DIALOG_ID)
            {

                DatePickerDialog mDatePicker = new DatePickerDialog(this, OnDateSet, date.Year, date.Month - 1, date.Day);
                DateTime dd1 = DateTime.Today;
                mDatePicker.UpdateDate(dd1);
                return mDatePicker;
            }
            return null;

        }

        /// <summary>
        /// Handles the date chosen in the picker. When the start date was the field clicked, it
        /// writes the display text as day-month-year and stores the same date as year-month-day in
        /// ApiConstants.AddMedicineForScheduledate for the save.
        /// </summary>
        private void OnDateSet(object sender, DatePickerDialog.DateSetEventArgs e)
        {

            date = e.Date;
            if (startdateclicked)
            {
                StartDate.Text = date.ToString("dd-MM-yyyy");
                ApiConstants.AddMedicineForScheduledate = date.ToString("yyyy-MM-dd");
            }
        }



        /// <summary>
        /// Marks a custom timing for editing and opens the custom-timings layout through the view
        /// model. int.Parse throws OverflowException when Did is outside the int range.
        /// </summary>
        public void CustomTimingsEditCustom(long Did)
        {

            ScheduledMedicineEditViewModel model = (ScheduledMedicineEditViewModel)ViewModel;

            ApiConstants.FromEditCustom = true;
            ApiConstants.MasterType = "Custom";
            ApiConstants.UserRxTimingId = int.Parse(Did.ToString());
            model.GotoCustomTimingslayoutfromview();
           
        }

        /// <summary>
        /// Same as CustomTimingsEditCustom, but for system timings: it sets MasterType "System" and
        /// ApiConstants.RxTimingId instead of UserRxTimingId.
        /// </summary>
        public void CustomTimingsEdit(long Did)
        {

            ScheduledMedicineEditViewModel model = (ScheduledMedicineEditViewModel)ViewModel;

            ApiConstants.FromEditCustom = true;
            ApiConstants.MasterType = "System";
            ApiConstants.RxTimingId = int.Parse(Did.ToString());
            model.GotoCustomTimingslayoutfromview();
            
        }



        /// <summary>
        /// Runs when the view model raises callingFromPhotosView. The upload is marshalled to the
        /// UI thread because it starts by showing a ProgressDialog.
        /// </summary>
        private void ViewModel_FabClickDone(object sender, EventArgs e)
        {
            RunOnUiThread(() =>
            {

                UpdateMedicineImage(InputVM.PhotoByteArray);
            });

        }

        /// <summary>
        /// The view model signals that the shared timing selection should be discarded.
        /// </summary>
        private void ViewModelClickDone(object sender, EventArgs e)
        {
            RxTimingitems.RxtimingsItems.Clear();
        }

        /// <summary>
        /// Closes the two screens underneath through their static mcontext handles. A failure, for
        /// example a null handle, is caught and ignored, so the other call may be skipped.
        /// </summary>
        private void ViewModelCloseClickDone(object sender, EventArgs e)
        {
            try
            {
                ScheduledMedicineView.mcontext.Finish();
                MedSchedListView.mcontext.Finish();
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }

        }

        /// <summary>
        /// Returns the public Pictures/HS_media directory, creating it and any missing parents
        /// first.
        /// </summary>
        public Java.IO.File createDirectoryForPictures()
        {
            Java.IO.File dir = new Java.IO.File(
              Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryPictures)
                , "HS_media");

            if (!dir.Exists())
            {
                dir.Mkdirs();
            }
            return dir;
        }

        /// <summary>
        /// Creates an empty .jpg in HS_media for the camera to write into. The name is "JPEG_", a
        /// yyyyMMdd_HHmmss timestamp, "_", then a random suffix added by CreateTempFile. The file
        /// is kept in Image_Path, which OnActivityResult hands to the crop screen.
        /// </summary>
        public Java.IO.File CreateImageFile()
        {
            createDirectoryForPictures();
            // Create an image file name
            var timeStamp = new Java.Text.SimpleDateFormat("yyyyMMdd_HHmmss").Format(new Java.Util.Date());
            string imageFileName = "JPEG_" + timeStamp + "_";

            Java.IO.File storageDir = new Java.IO.File(Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryPictures)
            , "HS_media");

            Java.IO.File image = Java.IO.File.CreateTempFile(imageFileName, ".jpg", storageDir);

            Image_Path = image;

            string mCurrentPhotoPath = "file:" + image.AbsolutePath;
            return image;

        }

        /// <summary>
        /// Called with the crop result. It reads the cropped file into
        /// ApiConstants.AddmedicineImageBytes, so a later save sees an image. It passes the given
        /// bytes and path to the view model and raises CallingForPhotos. InputVM must already be
        /// set, which OnActivityResult does before starting the crop.
        /// </summary>
        public static void addCropPicTest(string strPhotoPath, byte[] profilepicByte, Bitmap _presbitmap)
        {
            Str_PhotoPath = strPhotoPath;
            ApiConstants.AddmedicineImageBytes = AndroidUtils.FileToByteConvertion(Str_PhotoPath);

            InputVM.PhotoByteArray = profilepicByte;
            InputVM.ImageUrl = Str_PhotoPath;
            InputVM.CallingForPhotos();
        }

        /// <summary>
        /// Clears the static photo path and detaches the static event handlers, so the view model's
        /// events no longer call into this destroyed instance.
        /// </summary>
        protected override void OnDestroy()
        {
            Str_PhotoPath = "";
            uri = null;
            ScheduledMedicineEditViewModel.CallingForView -= ViewModelClickDone;
            ScheduledMedicineEditViewModel.callingFromPhotosView -= ViewModel_FabClickDone;
            ScheduledMedicineEditViewModel.CallingForCloseView -= ViewModelCloseClickDone;

           

            this.Finish();
            base.OnDestroy();
        }

      
        

        /// <summary>
        /// Uploads the new photo on a worker thread as MyRxRegularId, MyRxSosId and the bytes,
        /// which Json.NET writes as base64. A failed call is caught and leaves a default
        /// SuccessResult, which is treated as failure. On success, it reloads the list through the
        /// view model and restarts this activity so OnCreate reads the record again.
        /// </summary>
        public  void UpdateMedicineImage(byte[] profilepicByte)
        {

            try
            {
                progressDialog = ProgressDialog.Show(_context, "", "Updating, please wait...");
                new System.Threading.Thread(new ThreadStart(async () =>
                {
                    GC.Collect();
                    profilepicByteLength = profilepicByte.Length;
                    GC.Collect();

                    string URL = ApiConstants.UpdateMyRxRegular;
                    JObject Object = new JObject();

                    Object.Add("MyRxRegularId", ApiConstants.MyRxRegularId);
                    Object.Add("MyRxSosId", ApiConstants.MyRxSosId);
                    Object.Add("MedicineImageBytes", profilepicByte);

                    SuccessResult UpdateUserProfileOutputString = new SuccessResult();

                    // Blocking on the check here ties up only the worker thread.
                    if (PCLUtils.Utils.CheckInternet().Result)
                    {
                        try
                        {
                            SuccessResult result = await GetUserLoginDetailsApiServices.SaveMedicineDetails(Object, URL);
                            UpdateUserProfileOutputString = result;
                            Convert.ToBase64String(profilepicByte);
                        }
                        catch (Exception e)
                        {
                            e.Message.ToString();
                        }


                        _context.RunOnUiThread(async () =>
                        {

                            if (UpdateUserProfileOutputString.IsSuccessful)
                            {
                                try
                                {
                                    ScheduledMedicineEditViewModel model = (ScheduledMedicineEditViewModel)ViewModel;
                                    // Depending on ApiConstants.IsNavigationFrom, the list is
                                    // refreshed either through GetMyMedicineListAsync or through
                                    // GetMyMedicinelistbyId.
                                    if (ApiConstants.IsNavigationFrom == "MediSchedule")
                                    {
                                        if (await model.GetMyMedicineListAsync())
                                        {
                                            GC.Collect();
                                            _context.RunOnUiThread(() =>
                                            {
                                                progressDialog.Hide();
                                            });
                                            GC.Collect();

                                            // Finishing before starting a fresh instance replaces
                                            // this screen instead of stacking a second copy.
                                            Intent intent = new Intent(this, typeof(ScheduledMedicineEditView));
                                            this.Finish();
                                            StartActivity(intent);

                                        }
                                        else
                                        {
                                            GC.Collect();
                                            _context.RunOnUiThread(() =>
                                            {
                                                progressDialog.Hide();
                                            });
                                            GC.Collect();
                                        }
                                    }
                                    else
                                    {
                                        if (await model.GetMyMedicinelistbyId())
                                        {
                                            GC.Collect();
                                            _context.RunOnUiThread(() =>
                                            {
                                                progressDialog.Hide();
                                            });
                                            GC.Collect();

                                            Intent intent = new Intent(this, typeof(ScheduledMedicineEditView));
                                            this.Finish();
                                            StartActivity(intent);
                                        }
                                        else
                                        {
                                            GC.Collect();
                                            _context.RunOnUiThread(() =>
                                            {
                                                progressDialog.Hide();
                                            });
                                            GC.Collect();
                                        }
                                    }
                                }
                                catch (Exception e)
                                {
                                    e.Message.ToString();

                                    GC.Collect();
                                    _context.RunOnUiThread(() =>
                                    {
                                        progressDialog.Hide();
                                    });
                                    GC.Collect();
                                }
                            }
                            else
                            {
                                GC.Collect();
                                _context.RunOnUiThread(() =>
                                {
                                    progressDialog.Hide();
                                });
                                GC.Collect();

                                Toast.MakeText(this, "Medicine Picture Updated Failed", ToastLength.Short).Show();
                            }

                            // Hide is issued again after every branch, so the loader is closed on
                            // both success and failure.
                            _context.RunOnUiThread(() =>
                            {
                                progressDialog.Hide();
                            });
                        });

                    }
                    else
                        _context.RunOnUiThread(() =>
                        {
                            progressDialog.Hide();
                            Toast.MakeText(this, res.GetString(Resource.String.NetWorkConnection), ToastLength.Short).Show();
                        });

                })).Start();
            }
            catch (Exception e)
            {
                e.Message.ToString();
            }
        }

        /// <summary>
        /// Shows a full-screen popup with two choices. The view bound to Camera opens the gallery
        /// picker, request 1000. The view bound to Photos opens the camera, request 1001. Cancel
        /// closes the popup.
        /// </summary>
        public void CameraPopup()
        {
            LayoutInflater layoutInflater = (LayoutInflater)GetSystemService(Context.LayoutInflaterService);
            View popupView = layoutInflater.Inflate(Resource.Layout.addphotoselect, null);
            PopupWindow CameraPop = new PopupWindow(popupView, 0, 0, true);
            CameraPop.Width = -1;
            CameraPop.Height = -1;
            View v = CameraPop.ContentView;
            CameraPop.ShowAtLocation(Window.DecorView, GravityFlags.Center, 0, 0);
            ImageView cancle = CameraPop.ContentView.FindViewById<ImageView>(Resource.Id.cancle);
            LinearLayout Camera = CameraPop.ContentView.FindViewById<LinearLayout>(Resource.Id.addbtncamera);
            LinearLayout Photos = CameraPop.ContentView.FindViewById<LinearLayout>(Resource.Id.addbtnPhotos);

            Camera.Click += delegate
            {
                Intent intent = new Intent(Intent.ActionPick,
                                                 MediaStore.Images.Media.ExternalContentUri);

                // A fresh GUID-named file URI in HS_media. For a gallery pick, its path becomes
                // the crop output.
                mImageCaptureUri = Android.Net.Uri.FromFile(new Java.IO.File(createDirectoryForPictures(),
                String.Format(CultureInfo.InvariantCulture, "hsPhoto_{0}.jpg", Guid.NewGuid())));

                intent.PutExtra(MediaStore.ExtraOutput, mImageCaptureUri);
                StartActivityForResult(
                      Intent.CreateChooser(intent, "Select photo"),
                      1000);
                CameraPop.Dismiss();

            };
            Photos.Click += delegate
          {

              Intent intent = new Intent("android.media.action.IMAGE_CAPTURE");
              var context = ApplicationContext;
              // The camera receives a FileProvider content URI under the "<package>.provider"
              // authority. CreateImageFile also records the target file in Image_Path.
              mImageCaptureUri = FileProvider.GetUriForFile(context, context.PackageName + ".provider", CreateImageFile());
              intent.PutExtra(MediaStore.ExtraOutput, mImageCaptureUri);


              try
              {

                  // A missing camera app throws ActivityNotFoundException here. Its stack trace is
                  // printed and the popup still closes.
                  intent.PutExtra("return-data", false);
                  StartActivityForResult(intent, 1001);

              }
              catch (ActivityNotFoundException e)
              {
                  e.PrintStackTrace();
              }

              CameraPop.Dismiss();

          };

            cancle.Click += delegate
          {
              CameraPop.Dismiss();
          };
        }

        /// <summary>
        /// Resolves a gallery content URI to a file path by reading the MediaStore DATA column of
        /// the first row. GetColumnIndexOrThrow throws when the column is absent, and reading an
        /// empty cursor fails. The caller catches both cases.
        /// </summary>
        public string GetVideoRealPathFromURI(Android.Net.Uri contentUri)
        {

            string[] proj = { MediaStore.Images.Media.InterfaceConsts.Data };
            ICursor cursor = ManagedQuery(contentUri, proj, null, null, null);

            int column_index = cursor
                 .GetColumnIndexOrThrow(MediaStore.Images.Media.InterfaceConsts.Data);
            cursor.MoveToFirst();
            return cursor.GetString(column_index);
        }


        /// <summary>
        /// Hands the chosen or captured picture to the CropImage activity, tagged with this
        /// screen's name. Results that are not Ok, or other request codes, are ignored. InputVM is
        /// set first so addCropPicTest can reach the view model.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Camera result: the camera wrote into the file from CreateImageFile, so that file is
            // both the source and the crop target.
            if (requestCode == 1001 && resultCode == Result.Ok)
            {
                try
                {
                    GC.Collect();
                    myuri = mImageCaptureUri;
                    GC.Collect();

                    InputVM = (ScheduledMedicineEditViewModel)ViewModel;
                    Intent intent = new Intent(this, typeof(CropImage));
                    intent.PutExtra("image-path", Image_Path.Path);
                    intent.PutExtra("cropimage-path", Image_Path.Path);
                    intent.PutExtra("viewmodel", "ScheduledMedicineEditView");
                    intent.PutExtra("scale", true);
                    StartActivity(intent);
                }
                catch (Exception e)
                {
                    e.Message.ToString();
                }
            }

            else if (requestCode == 1000 && resultCode == Result.Ok)
            {
               
                try
                {
                    GC.Collect();
                    myuri = data.Data;
                    GC.Collect();

                    // Gallery result: the picture's file path is the crop source, and the GUID
                    // file from CameraPopup is the target.
                    string ImagepathmedicinepicCamera = GetVideoRealPathFromURI(data.Data);

                    InputVM = (ScheduledMedicineEditViewModel)ViewModel;
                    Intent intent = new Intent(this, typeof(CropImage));
                    intent.PutExtra("image-path", ImagepathmedicinepicCamera.ToString());
                    intent.PutExtra("cropimage-path", mImageCaptureUri.Path);
                    intent.PutExtra("viewmodel", "ScheduledMedicineEditView");
                    intent.PutExtra("scale", true);
                    StartActivity(intent);
                }
                catch(Exception e)
                {
                    e.Message.ToString();
                   
                    // If the path lookup fails, the raw URI path is used as both source and
                    // target.
                    try
                    {
                        GC.Collect();
                        myuri = data.Data;
                        GC.Collect();

                        InputVM = (ScheduledMedicineEditViewModel)ViewModel;
                        Intent intent = new Intent(this, typeof(CropImage));
                        intent.PutExtra("image-path", myuri.Path);
                        intent.PutExtra("cropimage-path", myuri.Path);
                        intent.PutExtra("viewmodel", "ScheduledMedicineEditView");
                        intent.PutExtra("scale", true);
                        StartActivity(intent);
                    }
                    catch (Exception ex)
                    {
                        ex.Message.ToString();
                    }
                }



            }
        }

    }


}
