/*
 * Emergency contacts screen: the constructor reads the stored contact list once into a bindable
 * property. Home closes this screen and opens the main screen, while Back and Cancel close it and
 * return to the emergencies screen.
 */
using System.Windows.Input;
using MvvmCross.Core.ViewModels;
using System.Collections.Generic;
using CynoRex.Services.DataBase.Tables;
using Newtonsoft.Json;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.PCLUtils;
using CynoRex.Models.WebApiModelAsync;
using PCLStorage;
using CynoRex.Services.WebApi.WebApiInterfaces;

namespace CynoRex.ViewModels
{
	/// <summary>
	/// Emergency contacts screen; the list is read from the stored emergency contacts.
	/// </summary>
	public class EmergyUContactsViewModel : MvxViewModel
	{
		private MvxCommand _goBackToHome;
		private MvxCommand _goBack;
		private MvxCommand _goCancel;

		readonly IUserInfoDBServices _userInfoDetailsDBservices;

		public ICommand HomeIconclick
		{
			get
			{
				// Created once and reused, as are the back and cancel commands.
				this._goBackToHome = _goBackToHome ?? new MvxCommand(GoToHome);
				return this._goBackToHome;
			}
		}

		public void GoToHome()
		{
			Close(this);
			ShowViewModel<Base.MainViewModel>();
		}



		public ICommand BackIconclick
		{
			get
			{
				this._goBack = _goBack ?? new MvxCommand(Goback);
				return this._goBack;
			}
		}


		public ICommand Cancelclick
		{
			get
			{
				// Cancel shares Goback with the back icon, so both leave the same way.
				this._goCancel = _goCancel ?? new MvxCommand(Goback);
				return this._goCancel;
			}
		}

		public void Goback()
		{
			Close(this);
			ShowViewModel<EmergenciesViewModel>();
		}

		//GetUserDetailsfromDB
		public List<useremergencycontactdetails> _getUserContactsfromDB = new List<useremergencycontactdetails>();

		public List<useremergencycontactdetails> EmergencyContactsfromDB
		{
			get { return _getUserContactsfromDB; }
			set
			{
				_getUserContactsfromDB = value;
				RaisePropertyChanged(() => EmergencyContactsfromDB);
			}
		}

		public EmergyUContactsViewModel(IUserInfoDBServices userInfoDetailsDBservices)
		{
			_userInfoDetailsDBservices = userInfoDetailsDBservices;
			// Loaded only here, so contacts saved later by the emergencies sync appear only when a
			// new instance is built.
			EmergencyContactsfromDB = _userInfoDetailsDBservices.getemergencyDetailsList();
		}

	}
}
