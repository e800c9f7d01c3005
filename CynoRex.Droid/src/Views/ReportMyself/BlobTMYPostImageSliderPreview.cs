using System;
using Android.App;
using Android.OS;
using CynoRex.Services.DataBase.DBServices;

namespace CynoRex.Droid.Views.ReportMyself
{
    /// <summary>
    /// The slider of a today post's photos, opened with the post and the position tapped; PhotoPreview shows the
    /// photo at that position by its own id.
    /// </summary>
    [Activity(Label = "BlobTMYPostImageSliderPreview", Theme = "@android:style/Theme.Holo.Light.NoActionBar")]
    public class BlobTMYPostImageSliderPreview : PhotoPreview
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            var photos = TodayPostListDBServices.GetPhotoPostListbyPostIDFromDB(Convert.ToInt32(Intent.Extras.GetString("PhotoPostID"))).Result;
            Intent.PutExtra("PhotoPostID", photos[Convert.ToInt32(Intent.Extras.GetString("Position"))].photopostid.ToString());
            base.OnCreate(savedInstanceState);
        }
    }
}
