/*
 * Shows the bitmap held in ApiConstants.presbitmap in a scalable image view, with a caption field.
 * Closing finishes the screen; the attach icon calls GalleryAdaptersCall on a new AddMyReportsView
 * and then finishes.
 */
using System;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using CynoRex.Droid.src.Fonts;

namespace CynoRex.Droid.Views
{
    [Activity(Label = "PopupAddCaptionImgView", Theme = "@android:style/Theme.Holo.Light.NoActionBar")]
    public class PopupAddCaptionImgView : Activity
    {
        ScaleImageView Imgv_Animate;
        LinearLayout Close;
        EditText AddCaption;
        ImageView Imgattach;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.popupaddcaptionimgview);
            ActionBar?.SetDisplayShowTitleEnabled(false);
            ActionBar?.Hide();

            // initcomponents must run first, because fromdata and clicks use the views it binds.
            initcomponents();
            fromdata();
            clicks();
        }

        public void fromdata()
        {
            System.GC.Collect();
            // The image comes only from the shared static, so it must be assigned before this
            // activity starts.
            Imgv_Animate.SetImageBitmap(CynoRex.PCLUtils.ApiConstants.presbitmap);
            System.GC.Collect();
        }

        public void initcomponents()
        {
            Imgv_Animate = FindViewById<ScaleImageView>(Resource.Id.PresToImgadd_photopreview_Img);
            Close = FindViewById<LinearLayout>(Resource.Id.PresToImgadd_bar);
            AddCaption = FindViewById<EditText>(Resource.Id.PresToImgAdd_caption);
            Imgattach = FindViewById<ImageView>(Resource.Id.PresToImgAdd_attachimg);
        }

       public void clicks()
        {
            Close.Click += delegate
            {
                Finish();
            };

            Imgattach.Click += delegate
            {
                // The call goes to a newly constructed instance rather than to any running screen.
                AddMyReportsView Adv = new AddMyReportsView();
                Adv.GalleryAdaptersCall();
                Finish();
            };
        }
    }
}
