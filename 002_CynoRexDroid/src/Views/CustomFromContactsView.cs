using System.Collections.Generic;
using Android.App;
using MvvmCross.Droid.Views;

namespace CynoRex.Droid.Views
{
    /// <summary>
    /// The phone's contacts to invite as members. The contact adapter binds its rows from PhoneContactList and empties
    /// the lists once an invite is sent, so the screen opened next reads the contacts afresh.
    /// </summary>
    [Activity(Label = "CustomFromContactsView", Theme = "@android:style/Theme.Holo.Light.NoActionBar")]
    public class CustomFromContactsView : MvxActivity
    {
        public static List<ContactList> PhoneContactList = new List<ContactList>();
        public static List<ContactList> DefaultMainContactList = new List<ContactList>();
        public static List<ContactList> SecondContactLists = new List<ContactList>();
        public static List<ContactList> RemoveContactLists = new List<ContactList>();
        public static List<ContactList> RemoveContacts = new List<ContactList>();
    }
}
