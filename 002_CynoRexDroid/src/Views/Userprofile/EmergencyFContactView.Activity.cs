using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using CynoRex.ViewModels.UserProfile;
using MvvmCross.Droid.Views;

namespace CynoRex.Droid.Views.Userprofile
{
    /// <summary>
    /// The phone's contacts to choose an emergency contact from. Its adapter binds the rows from PhoneContactList and
    /// empties the lists once an invite is sent; a contact's add text hands the contact to Adduser.
    /// </summary>
    [Activity(Label = "EmergencyFContactView", Theme = "@android:style/Theme.Holo.Light.NoActionBar")]
    public class EmergencyFContactView : MvxActivity
    {
        public static List<EmerContactList> PhoneContactList = new List<EmerContactList>();
        public static List<EmerContactList> EDefaultMainContactList = new List<EmerContactList>();
        public static List<EmerContactList> ESecondContactLists = new List<EmerContactList>();
        public static List<EmerContactList> ERemoveContactLists = new List<EmerContactList>();
        public static List<EmerContactList> ERemoveContacts = new List<EmerContactList>();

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
