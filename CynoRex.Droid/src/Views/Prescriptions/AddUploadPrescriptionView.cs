using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Widget;
using CynoRex.PCLUtils;
using MvvmCross.Droid.Views;
using Newtonsoft.Json.Linq;

namespace CynoRex.Droid.Views.Prescriptions
{
    /// <summary>
    /// The screen that uploads a new prescription; its doctor field opens the prescription's doctor screen, and screens that
    /// add the prescription's doctor finish it through AddMyPrescriptionViewActivity before they open it again. Its photos
    /// are picked as the add-report screen picks them and listed in rcv_MNP_new_prescription.
    /// </summary>
    [Activity(Label = "AddUploadPrescriptionView", Theme = "@android:style/Theme.Holo.Light.NoActionBar")]
    public class AddUploadPrescriptionView : MvxActivity
    {
        public static Activity AddMyPrescriptionViewActivity;
        static PrescriptionPhotoSelectedImageAdaptersRecyclerView recycleradapter;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            AddMyPrescriptionViewActivity = this;
            SetContentView(Resource.Layout.my_new_prescriptions);
            var doctor = FindViewById<TextView>(Resource.Id.tv_NMS_doctorname);
            doctor.Text = ApiConstants.UploadPrescriptionDoctorName;
            doctor.Click += (a, b) =>
            {
                // "No" tells the doctor screen it was opened for a new prescription, not from the edit screen.
                ApiConstants.FromEdit = "No";
                StartActivity(new Intent(this, typeof(UploadPresotherDocView)));
            };
            var photos = FindViewById<RecyclerView>(Resource.Id.rcv_MNP_new_prescription);
            photos.SetLayoutManager(new LinearLayoutManager(this, LinearLayoutManager.Horizontal, false));
            photos.SetAdapter(recycleradapter = new PrescriptionPhotoSelectedImageAdaptersRecyclerView(this, ApiConstants.Global_UploadPrescriptionPhotoPathList));
            FindViewById<ImageView>(Resource.Id.imv_MNP_preattachment).Click += (a, b) => AddMyReportsView.CameraPopup(this, "Select Prescription");
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            AddMyReportsView.CropPicked(this, "AddUploadPrescriptionView", requestCode, resultCode, data);
        }

        /// <summary>The cropped photo, listed and added to the attachments the save posts.</summary>
        public static void addCropPicTest(string strPhotoPath, byte[] profilepicByte, Bitmap _presbitmap)
        {
            ApiConstants.Global_UploadPrescriptionPhotoPathList.Add(strPhotoPath);
            ApiConstants.ApiJArrUploadPrescriptionPhotoList.Add(new JObject { { "ByteStream", profilepicByte }, { "Caption", "" } });
            recycleradapter.NotifyDataSetChanged();
        }
    }
}
