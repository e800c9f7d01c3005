/*
 * Sets the layout, awaits the view model's sync of the history, then binds the rows stored in the
 * database.
 */
using Android.App;
using Android.OS;
using Android.Support.V7.Widget;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.ViewModels.MyHealth;
using MvvmCross.Droid.Views;

namespace CynoRex.Droid.Views.MyHealth
{
    /// <summary>
    /// The blood pressure history: once the view model has synced it, BPAdaptersRecyclerView lists the
    /// stored history rows.
    /// </summary>
    [Activity(Label = "BPHistoryView", Theme = "@android:style/Theme.Holo.Light.NoActionBar")]
    public class BPHistoryView : MvxActivity
    {
        protected override async void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.popup_bp_history);
            RecyclerView history = FindViewById<RecyclerView>(Resource.Id.bprecyclerview);
            history.SetLayoutManager(new LinearLayoutManager(this));
            // OnCreate is async void, so Android regains control at this await, and the list stays
            // empty until the sync ends.
            await ((BPHistoryViewModel)ViewModel).GetBPHistoryAsyncStatic();
            // The adapter is set on the UI thread, whichever thread the await resumes on.
            RunOnUiThread(() => history.SetAdapter(new BPAdaptersRecyclerView(this, HealthInfoDBServices.GetBPHistoryStatic())));
        }
    }
}
