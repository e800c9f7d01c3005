using System;
using Android.App;
using Android.OS;
using CynoRex.PCLUtils;
using CynoRex.ViewModels;
using CynoRex.ViewModels.Base;
using CynoRex.ViewModels.Menu;
using CynoRex.ViewModels.Prescriptions;
using CynoRex.ViewModels.SeekOpinion;
using Gcm.Client;
using MvvmCross.Droid.Views;

namespace CynoRex.Droid.Views
{
    /// <summary>
    /// The app shell that sign-in opens: on its first creation it shows the home dashboard and the menu. It registers the
    /// device with GCM, whose answer the push service takes to register the signed-in user's tags with the notification hub.
    /// It holds the menu and the screens it opens, so it asks for the confirmation of the menu's logout, of cancelling and
    /// closing an opinion discussion and of deleting a favourite address, and for the feedback on delivered orders before
    /// the next order. Each return to home opens a new shell, which finishes the one it replaces, so only one asks; a confirmed logout finishes it.
    /// </summary>
    [Activity(Label = "CynoRex", Theme = "@android:style/Theme.Holo.Light.NoActionBar")]
    public class MainView : MvxActivity
    {
        private static Activity mContext;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            mContext?.Finish();
            mContext = this;
            if (bundle == null)
                ((MainViewModel)ViewModel).ShowMenu();
            GcmClient.Register(this, ApiConstants.SenderID);
            MenuViewModel.AlertLoader -= Menu_AlertLoader;
            MenuViewModel.AlertLoader += Menu_AlertLoader;
            MyPrescriptionsViewModel.FeedbackClickDone -= Prescriptions_FeedbackClickDone;
            MyPrescriptionsViewModel.FeedbackClickDone += Prescriptions_FeedbackClickDone;
            SeekOpinionsViewModel.FabClickDone -= Opinions_ClickDone;
            SeekOpinionsViewModel.FabClickDone += Opinions_ClickDone;
            SeekOpinionsViewModel.CloseClickDone -= Opinions_ClickDone;
            SeekOpinionsViewModel.CloseClickDone += Opinions_ClickDone;
            FavouritesListViewModel.DialogBox -= Favourites_DialogBox;
            FavouritesListViewModel.DialogBox += Favourites_DialogBox;
        }

        protected override void OnDestroy()
        {
            MenuViewModel.AlertLoader -= Menu_AlertLoader;
            MyPrescriptionsViewModel.FeedbackClickDone -= Prescriptions_FeedbackClickDone;
            SeekOpinionsViewModel.FabClickDone -= Opinions_ClickDone;
            SeekOpinionsViewModel.CloseClickDone -= Opinions_ClickDone;
            FavouritesListViewModel.DialogBox -= Favourites_DialogBox;
            base.OnDestroy();
        }

        private void Menu_AlertLoader(object sender, EventArgs e)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(this);
            builder.SetTitle(Resources.GetString(Resource.String.logoutmessage));
            builder.SetNegativeButton(Resources.GetString(Resource.String.cancel), delegate { });
            builder.SetPositiveButton(Resources.GetString(Resource.String.yes), delegate { if (((MenuViewModel)sender).GotoLoginPage()) Finish(); });
            builder.Create().Show();
        }

        private void Prescriptions_FeedbackClickDone(object sender, EventArgs e)
        {
            var prescriptions = (MyPrescriptionsViewModel)sender;
            AlertDialog.Builder builder = new AlertDialog.Builder(this);
            builder.SetTitle(Resources.GetString(Resource.String.feedbackmessage));
            builder.SetNegativeButton(Resources.GetString(Resource.String.skip), delegate { prescriptions.GotoAddOrder(); });
            builder.SetPositiveButton(Resources.GetString(Resource.String.yes), delegate { prescriptions.GetDetails(); });
            builder.Create().Show();
        }

        /// <summary>Archive and close raise their own event; ApiConstants.FromAlert tells which.</summary>
        private void Opinions_ClickDone(object sender, EventArgs e)
        {
            var opinions = (SeekOpinionsViewModel)sender;
            bool close = ApiConstants.FromAlert == "Close";
            AlertDialog.Builder builder = new AlertDialog.Builder(this);
            builder.SetTitle(Resources.GetString(close ? Resource.String.closedisc : Resource.String.canceldisc));
            builder.SetNegativeButton(Resources.GetString(Resource.String.cancel), delegate { });
            builder.SetPositiveButton(Resources.GetString(Resource.String.yes), delegate { if (close) opinions.CloseDiscussionClick(); else opinions.ArchiveDiscussionClick(); });
            builder.Create().Show();
        }

        /// <summary>The address to delete is in ApiConstants.FavId.</summary>
        private void Favourites_DialogBox(object sender, EventArgs e)
        {
            var favourites = (FavouritesListViewModel)sender;
            AlertDialog.Builder builder = new AlertDialog.Builder(this);
            builder.SetTitle(Resources.GetString(Resource.String.deletefavourite));
            builder.SetNegativeButton(Resources.GetString(Resource.String.cancel), delegate { });
            builder.SetPositiveButton(Resources.GetString(Resource.String.yes), delegate { favourites.DeleteFavouritesFromApi(ApiConstants.FavId); });
            builder.Create().Show();
        }
    }
}
