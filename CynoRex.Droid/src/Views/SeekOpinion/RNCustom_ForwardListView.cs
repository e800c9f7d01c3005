using Android.App;
using Android.OS;
using Android.Support.V7.Widget;
using CynoRex.PCLUtils;
using CynoRex.ViewModels.SeekOpinion;
using MvvmCross.Droid.Views;

namespace CynoRex.Droid.Views.SeekOpinion
{
    /// <summary>
    /// The people an opinion thread is forwarded to: once the view model has loaded them, RN_CustomAdapterForwardPostUserList
    /// lists them, with the starter's remove on the others' rows. Screens that add one finish it through
    /// RNCustom_Forward_mContext before they open it again.
    /// </summary>
    [Activity(Label = "RNCustom_ForwardListView", Theme = "@android:style/Theme.Holo.Light.NoActionBar")]
    public class RNCustom_ForwardListView : MvxActivity
    {
        public static Activity RNCustom_Forward_mContext;

        protected override async void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            RNCustom_Forward_mContext = this;
            SetContentView(Resource.Layout.RNCustom_ForwardListView);
            var people = FindViewById<RecyclerView>(Resource.Id.my_recycler_view);
            people.SetLayoutManager(new LinearLayoutManager(this));
            var viewModel = (RNCustom_ForwardListViewModel)ViewModel;
            await viewModel.Loaded;
            RunOnUiThread(() => people.SetAdapter(new RN_CustomAdapterForwardPostUserList(this, viewModel.GetMyRNthreadsfromDB, ApiConstants.RN_ThreadTitle)));
        }
    }
}
