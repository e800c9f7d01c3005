using Android.App;
using Android.OS;
using MvvmCross.Droid.Views;

namespace CynoRex.Droid.Views
{
    /// <summary>
    /// The list to choose a report's or prescription's doctor from; screens that add a doctor finish it through mContext.
    /// </summary>
    [Activity(Label = "popupSelectDoctListView", Theme = "@android:style/Theme.Holo.Light.NoActionBar")]
    public class popupSelectDoctListView : MvxActivity
    {
        public static Activity mContext;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            mContext = this;
        }
    }
}
