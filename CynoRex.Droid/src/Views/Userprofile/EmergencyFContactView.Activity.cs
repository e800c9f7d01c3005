using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Android.Support.V7.Widget;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.ViewModels.UserProfile;
using MvvmCross.Droid.Views;

namespace CynoRex.Droid.Views.Userprofile
{
    /// <summary>
    /// The phone's contacts to choose an emergency contact from, read into PhoneContactList as it opens. Its adapter binds the
    /// rows from PhoneContactList and empties the lists once an invite is sent; a contact's add text hands the contact to Adduser.
    /// </summary>
    [Activity(Label = "EmergencyFContactView", Theme = "@android:style/Theme.Holo.Light.NoActionBar")]
    public class EmergencyFContactView : MvxActivity
    {
        public static List<EmerContactList> PhoneContactList = new List<EmerContactList>();
        public static List<EmerContactList> EDefaultMainContactList = new List<EmerContactList>();
        public static List<EmerContactList> ESecondContactLists = new List<EmerContactList>();
        public static List<EmerContactList> ERemoveContactLists = new List<EmerContactList>();
        public static List<EmerContactList> ERemoveContacts = new List<EmerContactList>();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.EmergencyFContactView);
            var contacts = FindViewById<RecyclerView>(Resource.Id.my_recycler_view);
            contacts.SetLayoutManager(new LinearLayoutManager(this));
            PhoneContacts.Read(this, PhoneContactList, (id, name, number) => new EmerContactList { Id = id, DisplayName = name, PhoneNumber = number });
            contacts.SetAdapter(new EmerCustomContactListAdapter(this, UserInfoDBServices.GetUserLoginDetailsfromDB_static()[0].userid, PhoneContactList));
        }

        /// <summary>
        /// Opens the new friend form with the contact's number and name, through the view model.
        /// </summary>
        public Task Adduser(EmerContactList contact)
        {
            ((EmergencyFContactViewModel)ViewModel).GotoAddNewFriend(contact.PhoneNumber, contact.DisplayName);
            return Task.CompletedTask;
        }
    }
}
