using System.Linq;
using Android.App;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Widget;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.Services.WebApi.WebApiServices;
using MvvmCross.Droid.Views;
using Newtonsoft.Json.Linq;

namespace CynoRex.Droid.Views
{
    /// <summary>
    /// The phone's contacts (PMyDoctorsContactLists.contactLists, read from the phone as it opens) to tick in MyDocotrsContactsAdapter's
    /// rows; Btn_verify checks the ticked ones (ApiConstants.VerifyDoctorFromContacts) and shows them in MyDocotrsContactsAdapterAfterChecking,
    /// whose rows invite an unregistered one or add him as a doctor; an invite sent from a row finishes it.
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
            int userId = UserInfoDBServices.GetUserLoginDetailsfromDB_static()[0].userid;
            PhoneContacts.Read(this, PMyDoctorsContactLists.contactLists, (id, name, number) => new MyDoctorsContact { Id = id, DisplayName = name, PhoneNumber = number });
            contacts.SetAdapter(new MyDocotrsContactsAdapter(this, userId, PMyDoctorsContactLists.contactLists));
            FindViewById<Button>(Resource.Id.Btn_verify).Click += async (sender, e) =>
            {
                var ticked = PMyDoctorsContactLists.contactLists.Where(c => c.checkbox).ToList();
                var numbers = ticked.Select(c => c.PhoneNumber.Replace("(", "").Replace(")", "").Replace("-", "").Replace(" ", "").Replace("+", "").GetLast(10));
                var verified = await DoctorInfoApiServices.GetFromContactsVerifyObjModel(new JObject { { "UserId", userId }, { "MobileNumbers", new JArray(numbers) } }, ApiConstants.VerifyDoctorFromContacts);
                foreach (var (contact, number) in ticked.Zip(verified.objDoctorVerifyList))
                {
                    contact.isHsContainsNo = number.IsHsuser;
                    contact.UserType = number.UserType;
                }
                contacts.SetAdapter(new MyDocotrsContactsAdapterAfterChecking(this, userId, ticked));
            };
        }
    }
}
