using Android.App;
using CynoRex.PCLUtils;
using CynoRex.ViewModels.LoginPage;
using MvvmCross.Droid.Views;

namespace CynoRex.Droid.Views.LoginPage
{
    /// <summary>
    /// The sign-in screen. The SMS receiver opens it with "fromsms" set once it has read the login number and PIN from
    /// the registration or PIN message; they are then filled in for the user.
    /// </summary>
    [Activity(Label = "LoginView", Theme = "@android:style/Theme.Holo.Light.NoActionBar")]
    public class LoginView : MvxActivity
    {
        protected override void OnResume()
        {
            base.OnResume();
            if (Intent?.Extras?.GetString("fromsms") == "OK")
            {
                var viewModel = (LoginViewModel)ViewModel;
                viewModel.UserName = ApiConstants.LoginUserIDinSignIn;
                viewModel.Password = ApiConstants.verificationCode;
            }
        }
    }
}
