using Android.App;
using Android.OS;
using CynoRex.ViewModels;
using MvvmCross.Droid.Views;

namespace CynoRex.Droid.Views
{
    /// <summary>
    /// The form that adds the user's own doctor; opened from a phone contact, it takes the contact's number.
    /// </summary>
    [Activity(Label = "InviteAndAddDoctorView", Theme = "@android:style/Theme.Holo.Light.NoActionBar")]
    public class InviteAndAddDoctorView : MvxActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            string phoneNumber = Intent?.Extras?.GetString("PhoneNumber");
            if (phoneNumber != null)
            {
                ((InviteAndAddDoctorViewModel)ViewModel).DoctorPhNo = phoneNumber;
            }
        }
    }
}
