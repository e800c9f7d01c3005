using Android.App;
using Android.OS;
using Android.Widget;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.Services.WebApi.WebApiServices;
using MvvmCross.Droid.Views;
using Newtonsoft.Json.Linq;

namespace CynoRex.Droid.Views
{
    /// <summary>
    /// Shown for a number typed in the add screen that is not registered (ApiConstants.Invite_ContactNo): its invite label invites
    /// the number as the contacts rows do (ApiConstants.AddConnectionInvitee), says so and returns.
    /// </summary>
    [Activity(Label = "popup_inviteView", Theme = "@android:style/Theme.Holo.Light.NoActionBar")]
    public class popup_inviteView : MvxActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.Popup_inviteuser);
            FindViewById<TextView>(Resource.Id.TV_Invite_user).Click += async (sender, e) =>
            {
                var invite = new JObject { { "UserId", UserInfoDBServices.GetUserLoginDetailsfromDB_static()[0].userid.ToString() }, { "FirstName", "" },
                    { "Phone", ApiConstants.Invite_ContactNo }, { "CountryID", 1 } };
                var result = await GetUserLoginDetailsApiServices.GetCommonReponseApi(invite, ApiConstants.AddConnectionInvitee);
                Toast.MakeText(this, result.IsSuccessful ? "Invite Request Sent Successfully..." : "Invite Sending Failed, Please Try Again...", ToastLength.Short).Show();
                Finish();
            };
        }
    }
}
