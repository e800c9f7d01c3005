/*
 * Shows the profile of one mutual connection, read from the local database using
 * ApiConstants.MutualConnUserID. The list view model sets that id before navigating here. The
 * constructor loads the login rows and binds the profile immediately, so the id must already be
 * set when the view model is created. Closing resets the id to 0 and shows the list view model
 * again.
 */
using System;
using System.Collections.Generic;
using MvvmCross.Plugins.Color;
using System.Windows.Input;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using CynoRex.Models.WebApiModelAsync;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.WebApi.WebApiInterfaces;
using Newtonsoft.Json.Linq;
using CynoRex.Services.DataBase.Tables;
using CynoRex.PCLUtils;
using PCLStorage;
using CynoRex.Services.DataBase.DBServices;

namespace CynoRex.ViewModels.MyConnections
{
	public class MutualConnectsProfileViewModel : MvxViewModel
	{
		readonly ILastRefreshDBServices _lastrefreshDBServices;
		readonly IUserInfoDBServices _userInfoDetailsDBservices;
		readonly IUserInfoApiServices _userInfoDetailsApiservices;

		public MutualConnectsProfileViewModel(IUserInfoApiServices userInfoDetailsApiservices,
			IUserInfoDBServices userInfoDetailsDBservices,ILastRefreshDBServices lastrefreshDBServices)

		{
			this._lastrefreshDBServices = lastrefreshDBServices;
			this._userInfoDetailsDBservices = userInfoDetailsDBservices;
			this._userInfoDetailsApiservices = userInfoDetailsApiservices;

			GetLoginDetails();
			// Runs during construction, so the displayed fields reflect the id at creation time
			// only.
			ProfileBinding();
		}
		#region API DB ViewModel

		public GetConnectionsDetailListModel Mutualsfromapi = new GetConnectionsDetailListModel();
		public List<mutualconnections> mutualsfromDB = new List<mutualconnections>();

		List<userlogindetails> LoginDetailsFromDB = new List<userlogindetails>();
		#endregion


		#region Login details
		public void GetLoginDetails()
		{
			LoginDetailsFromDB = _userInfoDetailsDBservices.GetUserLoginDetailsfromDB();

		}
		#endregion
		#region Profile Binding
		public void ProfileBinding()
		{
			// Only the first returned row is used; with no rows, every bound property stays null.
			mutualsfromDB = Services.DataBase.DBServices.UserInfoDBServices.GetMutualConnProfileDb(ApiConstants.MutualConnUserID);
			if (mutualsfromDB.Count > 0)
			{

				LocalFilePath = mutualsfromDB[0].mutualphotolocalfilepath;
				// String concatenation treats a null part as empty, so a title "Dr" and first name
				// "Ann" give "Dr Ann", while a null title gives " Ann".
				MutualFirstName = mutualsfromDB[0].TitleName + " " + mutualsfromDB[0].FirstName;
				MutualLastName = mutualsfromDB[0].LastName;
				Locality = mutualsfromDB[0].Location;
				try
				{
					// The country code is prepended with no separator: "91" and "12345" give
					// "9112345". A null or empty code leaves the contact number alone.
					if (mutualsfromDB[0].CountryCode != null && mutualsfromDB[0].CountryCode != "")
					{
						PhoneNumber = mutualsfromDB[0].CountryCode + mutualsfromDB[0].ContactNumber;
					}
					else
					{
						PhoneNumber = mutualsfromDB[0].ContactNumber;
					}
				}
				catch (Exception)
				{
					// Any exception while building the number falls back to the bare contact
					// number.
					PhoneNumber = mutualsfromDB[0].ContactNumber;
				}
			}
		}
		#endregion


		#region Bindings

		/// <summary>
		/// Holds the local file path of the stored photo, exposed as LocalFilePath.
		/// </summary>
		string _ImageUrl;
		public string LocalFilePath
		{
			get { return _ImageUrl; }
			set
			{
				_ImageUrl = value;
				RaisePropertyChanged(() => LocalFilePath);
			}
		}

		string _MutualFirstName;
		public string MutualFirstName
		{
			get { return _MutualFirstName; }
			set
			{
				_MutualFirstName = value;
				RaisePropertyChanged(() => MutualFirstName);
			}
		}

		string _MutualLastName;
		public string MutualLastName
		{
			get { return _MutualLastName; }
			set
			{
				_MutualLastName = value;
				RaisePropertyChanged(() => MutualLastName);
			}
		}
		string _Locality;
		public string Locality
		{
			get { return _Locality; }
			set
			{
				_Locality = value;
				RaisePropertyChanged(() => Locality);
			}
		}
		string _PhoneNumber;
		public string PhoneNumber
		{
			get { return _PhoneNumber; }
			set
			{
				_PhoneNumber = value;
				RaisePropertyChanged(() => PhoneNumber);
			}
		}
		#endregion
		#region Firing close command from ViewModel
		MvxCommand _CloseCommand;
		public ICommand CloseCommand
		{
			get
			{
				_CloseCommand = _CloseCommand ?? new MvxCommand(Closeclick);
				return _CloseCommand;

			}
		}

		/// <summary>
		/// The id is reset to 0 so that the next profile must be chosen again from the list before
		/// it can be shown.
		/// </summary>
		public void Closeclick()
		{
			Close(this);
			ApiConstants.MutualConnUserID = 0;
			ShowViewModel<MutualConnectionsViewModel>();
		}
		#endregion
	}
}
