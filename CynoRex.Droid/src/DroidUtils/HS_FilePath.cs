namespace CynoRex.Droid.src.DroidUtils
{
    /// <summary>
    /// The app's picture folder ("HS_media" in the shared Pictures folder) and the picture file last named in it.
    /// </summary>
    public static class HS_FilePath
    {
        public static Java.IO.File _file;
        public static Java.IO.File _dir;

        public static void CreateDirectoryForPictures()
        {
            _dir = new Java.IO.File(Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryPictures), "HS_media");
            if (!_dir.Exists())
            {
                _dir.Mkdirs();
            }
        }
    }
}
