using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Support.V7.Widget;
using CynoRex.Services.DataBase.DBServices;
using MvvmCross.Droid.Views;

namespace CynoRex.Droid.Views
{
    /// <summary>
    /// The phone's contacts to invite as members, read into PhoneContactList as it opens. The contact adapter binds its rows from
    /// PhoneContactList and empties the lists once an invite is sent, so the screen opened next reads the contacts afresh.
    /// </summary>
    [Activity(Label = "CustomFromContactsView", Theme = "@android:style/Theme.Holo.Light.NoActionBar")]
    public class CustomFromContactsView : MvxActivity
    {
        public static List<ContactList> PhoneContactList = new List<ContactList>();
        public static List<ContactList> DefaultMainContactList = new List<ContactList>();
        public static List<ContactList> SecondContactLists = new List<ContactList>();
        public static List<ContactList> RemoveContactLists = new List<ContactList>();
        public static List<ContactList> RemoveContacts = new List<ContactList>();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.CustomFromContactsView);
            var contacts = FindViewById<RecyclerView>(Resource.Id.my_recycler_view);
            contacts.SetLayoutManager(new LinearLayoutManager(this));
            PhoneContacts.Read(this, PhoneContactList, (id, name, number) => new ContactList { Id = id, DisplayName = name, PhoneNumber = number });
            contacts.SetAdapter(new CustomContactListAdapter(this, UserInfoDBServices.GetUserLoginDetailsfromDB_static()[0].userid, PhoneContactList));
        }
    }
}
