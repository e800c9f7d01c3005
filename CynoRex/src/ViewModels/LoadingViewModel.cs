using System.Linq;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.ViewModels.LoginPage;

namespace CynoRex.ViewModels
{
    /// <summary>
    /// Holds no state; serves as a placeholder view model for a loading view, signs in a user
    /// whose verification code was accepted, and opens the profile of the doctor in
    /// ApiConstants.DoctorID that My doctors hands on.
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
            // As the connections' doctors list opens it: the user's own doctor ("No") in the
            // popup, a registered one once he has approved.
            var doctor = parameters.Data.ContainsKey("DoctorProfile") ? UserDoctorDBServices.getuserdoctorlistfromDBwithDId(ApiConstants.DoctorID).FirstOrDefault() : null;
            if (doctor != null)
            {
                if (doctor.IsUserDocotor == "No")
                    ShowViewModel<UserDoctorProfilePopupViewModel>();
                else if (doctor.ConnectionStatusID != 2)
                {
                    ApiConstants.DoctorProfileOnline = "";
                    ShowViewModel<MyDoctorsProfileViewModel>();
                }
                else
                    Mvx.Resolve<IErrorReporter>().ReportError("Awaiting Approval From Doctor...");
            }
            base.InitFromBundle(parameters);
        }
    }
}
