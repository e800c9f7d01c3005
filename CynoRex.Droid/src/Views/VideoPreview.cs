using System;
using Android.App;
using Android.OS;
using Android.Widget;
using CynoRex.PCLUtils;
using Newtonsoft.Json.Linq;

namespace CynoRex.Droid.Views
{
    /// <summary>
    /// The player of a post's audio or video clip, by the id passed with its FileFormat. A video row keeps the
    /// clip's URL (in videofilename); an audio row only its file name, whose URL the blob store gives.
    /// </summary>
    [Activity(Label = "VideoPreview", Theme = "@android:style/Theme.Holo.Light.NoActionBar")]
    public class VideoPreview : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.VideoPreview);
            var player = FindViewById<VideoView>(Resource.Id.VideoPreview_Player);
            if (Intent.Extras.GetString("FileFormat") == "Video")
            {
                player.SetVideoPath(GetDataFromDB.GetVideoPostListbyVideoIDFromDB(Convert.ToInt32(Intent.Extras.GetString("VideoPostID"))).videofilename);
            }
            else
            {
                var objfileName = new JObject();
                objfileName.Add("FileName", GetDataFromDB.GetAudioPostListbyAudioIDFromDB(Convert.ToInt32(Intent.Extras.GetString("AudioPostID"))).audiofilename);
                objfileName.Add("EntityType", "Audio");
                player.SetVideoPath(CommonMethods.BlobURLFetch(objfileName).Result);
            }
            player.Start();
        }
    }
}
