using System.Threading.Tasks;
using Android.App;
using Android.Support.V7.Widget;
using Android.Widget;
using CynoRex.Models;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.Services.WebApi.WebApiServices;
using CynoRex.ViewModels;
using MvvmCross.Droid.Views;
using Newtonsoft.Json.Linq;

namespace CynoRex.Droid.Views
{
    /// <summary>
    /// The doctors a search found, in SearchResultAdapterRecyclerView's rows. They open a doctor's profile and add a doctor to the user's doctors;
    /// screens that end a doctor search finish it through mcontext.
    /// </summary>
    [Activity(Label = "MyDoctorsSearchResultView", Theme = "@android:style/Theme.Holo.Light.NoActionBar")]
    public class MyDoctorsSearchResultView : MvxActivity
    {
        public static Activity mcontext;

        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            mcontext = this;
            SetContentView(Resource.Layout.MyDoctorsSearchResultView);
            var results = FindViewById<RecyclerView>(Resource.Id.my_recycler_view);
            results.SetLayoutManager(new LinearLayoutManager(this));
            results.SetAdapter(new SearchResultAdapterRecyclerView(this));
        }

        /// <summary>
        /// Opens the profile of the doctor, marked as one from the search results.
        /// </summary>
        public void DoctorProfileView(int doctorId)
        {
            ApiConstants.DoctorID = doctorId;
            var viewModel = (MyDoctorsSearchResultViewModel)ViewModel;
            viewModel.MyDoctorsListClickFromView();
            viewModel.GotoDocProfile();
        }

        /// <summary>
        /// Asks the server to add the doctor to the user's doctors; true when it did.
        /// </summary>
        public async Task<bool> AddDoctor(int doctorId, string doctorName, int communicationTypeId, int communicationOfferingTypeId, string communicationOfferingTypeName)
        {
            if (!await Utils.CheckInternet())
            {
                Toast.MakeText(this, "Please Check Internet...", ToastLength.Short).Show();
                return false;
            }
            var doctor = new JObject();
            doctor.Add("UserId", UserInfoDBServices.GetUserLoginDetailsfromDB_static()[0].userid);
            doctor.Add("DoctorID", doctorId);
            doctor.Add("CommunicationTypeID", communicationTypeId);
            doctor.Add("CommunicationOfferingTypeID", communicationOfferingTypeId);
            SuccessResult result = await DoctorInfoApiServices.SaveNew(doctor, ApiConstants.SaveMyDoctorsList);
            if (result != null && result.IsSuccessful)
            {
                Toast.MakeText(this, doctorName + " is added to your doctors", ToastLength.Short).Show();
                return true;
            }
            Toast.MakeText(this, string.IsNullOrEmpty(result?.ErrorMessage) ? "Adding the doctor failed, please try again" : result.ErrorMessage, ToastLength.Short).Show();
            return false;
        }

        /// <summary>
        /// The search found no doctor the user doesn't have yet: offers to add one by hand, else goes back to the search.
        /// </summary>
        public void OpenDialogNoResults()
        {
            var viewModel = (MyDoctorsSearchResultViewModel)ViewModel;
            new AlertDialog.Builder(this)
                .SetTitle("No doctors found. Would you like to add your doctor?")
                .SetPositiveButton("Add Doctor", (sender, e) => viewModel.AddDoctorifNoresults())
                .SetNegativeButton("Cancel", (sender, e) => viewModel.BackToMyDoctorsSearchCommand())
                .Create().Show();
        }
    }
}
