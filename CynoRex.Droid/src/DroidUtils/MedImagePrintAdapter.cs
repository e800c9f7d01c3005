using Android.App;
using Android.Print;
using Android.Widget;

namespace CynoRex.Droid.src.DroidUtils
{
    /// <summary>
    /// The print document of a medicine's picture: the layout that shows it and the picture's path or data.
    /// </summary>
    public class MedImagePrintAdapter : PrintDocumentAdapter
    {
        Activity context;
        LinearLayout layout;
        string imagePath;

        public MedImagePrintAdapter(Activity context, LinearLayout layout, string imagePath)
        {
            this.context = context;
            this.layout = layout;
            this.imagePath = imagePath;
        }
    }
}
