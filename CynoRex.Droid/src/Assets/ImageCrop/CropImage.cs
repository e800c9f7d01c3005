/*
 * Reads the source picture's bytes once, copies them to the crop path when that path differs, and
 * decodes them into a bitmap. It then passes the path, the raw bytes and the bitmap to the static
 * method of the screen named in the extras, and finishes. The activity does all of this inside
 * OnCreate and never stays on screen.
 */
using System.IO;
using Android.App;
using Android.Graphics;
using Android.OS;
using CynoRex.Droid.Views;

namespace CynoRex.Droid.Assets.ImageCrop
{
    /// <summary>
    /// Crops the picture at "image-path" into "cropimage-path" and hands the result to the screen named by "viewmodel"
    /// (its static addCropPicTest), then closes. The crop keeps the whole picture.
    /// </summary>
    [Activity(Label = "CropImage", Theme = "@android:style/Theme.Holo.Light.NoActionBar")]
    public class CropImage : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Intent.Extras is null when the intent carries no extras, so starting this activity
            // without them throws here.
            string imagePath = Intent.Extras.GetString("image-path");
            string cropPath = Intent.Extras.GetString("cropimage-path");
            byte[] picture = File.ReadAllBytes(imagePath);
            // When both paths are the same, the copy is skipped, so the file is not rewritten with
            // its own bytes.
            if (cropPath != imagePath)
            {
                File.WriteAllBytes(cropPath, picture);
            }
            // BitmapFactory.DecodeByteArray returns null for bytes it cannot decode, and that null
            // is passed on as is.
            Bitmap bitmap = BitmapFactory.DecodeByteArray(picture, 0, picture.Length);
            // Any other name, or a missing one, matches no case: no screen gets the picture, yet
            // the activity still finishes.
            switch (Intent.Extras.GetString("viewmodel"))
            {
                case "AddMyReportsView":
                    AddMyReportsView.addCropPicTest(cropPath, picture, bitmap);
                    break;
                case "ScheduledMedicineView":
                    ScheduledMedicineView.addCropPicTest(cropPath, picture, bitmap);
                    break;
                case "ScheduledMedicineEditView":
                    ScheduledMedicineEditView.addCropPicTest(cropPath, picture, bitmap);
                    break;
                case "AddUploadPrescriptionView":
                    Views.Prescriptions.AddUploadPrescriptionView.addCropPicTest(cropPath, picture, bitmap);
                    break;
            }
            Finish();
        }
    }
}
