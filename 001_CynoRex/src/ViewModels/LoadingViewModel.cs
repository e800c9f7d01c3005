using MvvmCross.Core.ViewModels;
using CynoRex.PCLUtils;
using CynoRex.ViewModels.LoginPage;

namespace CynoRex.ViewModels
{
    /// <summary>
    /// Holds no state; serves as a placeholder view model for a loading view, and signs in a user
    /// whose verification code was accepted.
    /// </summary>
    public class LoadingViewModel : MvxViewModel
    {
        public LoadingViewModel()
        {

        }

        protected override void InitFromBundle(IMvxBundle parameters)
        {
            // The stored login is marked verified, so the login screen signs it in as it does at
            // every start (the location step or home).
            if (parameters.Data.ContainsKey("VerifiedCodeSignIn"))
            {
                ApiConstants._gbconnection.Execute("update userlogindetails set status = ?", "Verified");
                ShowViewModel<LoginViewModel>();
            }
            base.InitFromBundle(parameters);
        }
    }
}
