using Android.App;
using Android.OS;
using Android.Support.V7.Widget;
using CynoRex.Services.DataBase.DBServices;
using MvvmCross.Droid.Views;

namespace CynoRex.Droid.Views
{
    /// <summary>
    /// The phone's contacts (PMyDoctorsContactLists.contactLists, read from the phone as it opens) to invite or add as a doctor,
    /// in MyDocotrsContactsAdapter's rows; an invite sent from a row finishes it.
    /// </summary>
    [Activity(Label = "MyDoctorContactView", Theme = "@android:style/Theme.Holo.Light.NoActionBar")]
    public class MyDoctorContactView : MvxActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.MyDoctorContactView);
            var contacts = FindViewById<RecyclerView>(Resource.Id.my_recycler_view);
            contacts.SetLayoutManager(new LinearLayoutManager(this));
            PhoneContacts.Read(this, PMyDoctorsContactLists.contactLists, (id, name, number) => new MyDoctorsContact { Id = id, DisplayName = name, PhoneNumber = number });
            contacts.SetAdapter(new MyDocotrsContactsAdapter(this, UserInfoDBServices.GetUserLoginDetailsfromDB_static()[0].userid, PMyDoctorsContactLists.contactLists));
        }
    }
}
