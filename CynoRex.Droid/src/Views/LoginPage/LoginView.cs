using Android.App;
using CynoRex.PCLUtils;
using CynoRex.ViewModels.LoginPage;
using MvvmCross.Droid.Views;

namespace CynoRex.Droid.Views.LoginPage
{
    /// <summary>
    /// The sign-in screen. The SMS receiver opens it with "fromsms" set once it has read the login number and PIN from
    /// the registration or PIN message; they are then filled in for the user, the PIN in its four boxes, which sign-in reads.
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
                string pin = ApiConstants.verificationCode.PadRight(4);
                viewModel.Password1 = pin.Substring(0, 1);
                viewModel.Password2 = pin.Substring(1, 1);
                viewModel.Password3 = pin.Substring(2, 1);
                viewModel.Password4 = pin.Substring(3, 1);
            }
        }
    }
}
