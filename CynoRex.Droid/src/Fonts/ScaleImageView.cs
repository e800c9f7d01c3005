using Android.Content;
using Android.Util;
using Android.Widget;

namespace CynoRex.Droid.src.Fonts
{
    /// <summary>
    /// An image view for pictures shown full size, which the user zooms with a pinch.
    /// </summary>
    public class ScaleImageView : ImageView
    {
        public ScaleImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}
