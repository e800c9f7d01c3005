/*
 * Closes this view model and opens either the main screen or the add-friend screen, while
 * resetting or filling static contact fields on ApiConstants.
 */
using CynoRex.PCLUtils;
using CynoRex.ViewModels.Base;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using Newtonsoft.Json;

namespace CynoRex.ViewModels.UserProfile
{
	public class EmergencyFContactViewModel : MvxViewModel
	{
		public EmergencyFContactViewModel()
		{
		}
		public void GoToHome()
		{
			Close (this);
			ApiConstants.Nonnumber = "";
			ApiConstants.PhNoFromConts = "";
			ApiConstants.NameFromConts = "";
			ApiConstants.addfromEmergency = false;
			ShowViewModel<MainViewModel> ();
		}

		/// <summary>
		/// Stores the given phone number and name in shared static fields, with Nonnumber emptied,
		/// before showing AddNewFriendViewModel.
		/// </summary>
		public void GotoAddNewFriend(string phno,string contactname)
		{
			ApiConstants.Nonnumber = "";
			ApiConstants.PhNoFromConts = phno;
			ApiConstants.NameFromConts = contactname;
			Close (this);
			ShowViewModel<AddNewFriendViewModel> ();
		}
	}
}
