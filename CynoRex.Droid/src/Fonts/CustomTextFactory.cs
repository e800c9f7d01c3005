using Android.Content;
using Android.Util;
using Android.Views;

namespace CynoRex.Droid.src.Fonts
{
    /// <summary>
    /// Set on an activity's inflater before its layout is inflated. It makes no view of its own: returning null leaves each
    /// view, with the layout's font, to the inflater.
    /// </summary>
    public class CustomTextFactory : Java.Lang.Object, LayoutInflater.IFactory
    {
        public View OnCreateView(string name, Context context, IAttributeSet attrs)
        {
            return null;
        }
    }
}
