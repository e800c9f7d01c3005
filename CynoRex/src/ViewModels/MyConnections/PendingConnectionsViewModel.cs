/*
 * Shows the signed-in user's pending connection requests from the local database and lets them
 * open one or go back. The constructor loads the login details first, then fills the list twice:
 * once through the async service call and once through a synchronous static read.
 * GetPendingConnections calls the web API with the first login record's user id, rewrites the
 * stored pending rows and removes the rows the API reports as deleted. Navigation state is shared
 * through static ApiConstants fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MvvmCross.Core.ViewModels;
using System.Windows.Input;
using CynoRex.ViewModels.Base;
using CynoRex.Models.WebApiModelAsync;
using System.Threading.Tasks;
using CynoRex.PCLUtils;
using CynoRex.Services.WebApi.WebApiInterfaces;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.Services.WebApi;
using Newtonsoft.Json.Linq;
using CynoRex.Services.DataBase.Tables;
using CynoRex.ViewModels;
using PCLStorage;
using SQLite;

namespace CynoRex.ViewModels.MyConnections
{
	public class PendingConnectionsViewModel : MvxViewModel
	{
		#region "Object Declarations"
		/// <summary>
		/// Backing list for PendingConnectionsfromDB. The loaders assign this field directly and
		/// then raise the property change themselves.
		/// </summary>
		List<pendingconnections> _getPendingConnectionsfromDB = new List<pendingconnections>();
		/// <summary>
		/// Holds the last API response, which each GetPendingConnections call replaces.
		/// </summary>
		public GetConnectionsDetailListModel pendingconnectionsfromapi = new GetConnectionsDetailListModel();
		/// <summary>
		/// Filled by GetLoginDetails. GetPendingConnections reads index 0, so this list must hold
		/// an entry by then.
		/// </summary>
		List<userlogindetails> logindetails = new List<userlogindetails>();
		MvxCommand _goBackToHome;
		bool _IfEmptytext;
		MvxCommand<pendingconnections> _PendingConnectionsClickCommand;
		private int NId;
		private readonly IJalriVikDBServices _jalriVikdbservices;
		private readonly IJalriVikApiServices _jalriVikapiservices;
		private readonly IUserInfoDBServices _userInfoDetailsDBservices;
		private readonly ILastRefreshDBServices _lastrefreshDBServices;
		private readonly IUserInfoApiServices _userInfoDetailsApiservices;
		#endregion

		#region "Constructor"
		public PendingConnectionsViewModel(IUserInfoApiServices userInfoDetailsApiservices, IUserInfoDBServices userInfoDetailsDBservices,
			IJalriVikDBServices jalriVikdbservices, IJalriVikApiServices jalriVikapiservices, ILastRefreshDBServices lastrefreshDBServices)
		{
			var internetstatus = Utils.CheckInternet().Result;
			_lastrefreshDBServices = lastrefreshDBServices;
			_userInfoDetailsDBservices = userInfoDetailsDBservices;
			_userInfoDetailsApiservices = userInfoDetailsApiservices;
			_jalriVikapiservices = jalriVikapiservices;
			_jalriVikdbservices = jalriVikdbservices;
			// Runs before any API call so that logindetails[0].userid can be read.
			GetLoginDetails();
			// This call is started without waiting for it. The synchronous read on the next line
			// fills the list at once, and this call may assign the list again when it completes.
			GetpendingConnectionsListFromDB();
			GetpendingConnectionsListDB();
		}
		#endregion

		#region "Commands"
		public ICommand GoBackToHomeCommand
		{
			get
			{
				// Created on first access and reused afterwards.
				_goBackToHome = _goBackToHome ?? new MvxCommand(GoToHome);
				return _goBackToHome;
			}
		}
			
		/// <summary>
		/// Clears fromHomeDashboard, then picks the destination from IsPendConList. The value
		/// "Connection" leads to ConnectionsViewModel and leaves the flag as it is. Any other value
		/// clears the flag and leads to MainViewModel.
		/// </summary>
		public void GoToHome()
		{
			ApiConstants.fromHomeDashboard = false;
			if (ApiConstants.IsPendConList == "Connection")
			{
				ShowViewModel<ConnectionsViewModel>();
			}
			else
			{
				ApiConstants.IsPendConList = "";
				ShowViewModel<MainViewModel>();
			}
		}
		#endregion

		#region "Properties"
		public bool IfEmptytext
		{
			get { return _IfEmptytext; }
			set
			{
				_IfEmptytext = value;
				RaisePropertyChanged(() => IfEmptytext);
			}
		}
		public List<pendingconnections> PendingConnectionsfromDB
		{
			get { return _getPendingConnectionsfromDB; }

			set
			{
				_getPendingConnectionsfromDB = value;
				RaisePropertyChanged(() => PendingConnectionsfromDB);
			}
		}
		public ICommand PendingConnectionsListClickCommand
		{
			get
			{
				_PendingConnectionsClickCommand = _PendingConnectionsClickCommand ?? new MvxCommand<pendingconnections>(PendingConnectionsitemClick);
				return _PendingConnectionsClickCommand;
			}
		}
		/// <summary>
		/// Passes the connection id through the static ApiConstants.PendingID and closes this view
		/// before showing PendingApproveOrRejectProfileViewModel.
		/// </summary>
		public void PendingConnectionsitemClick(pendingconnections item)
		{
			ApiConstants.PendingID = item.connectionid;
			Close(this);
			ShowViewModel<PendingApproveOrRejectProfileViewModel>();

		}
		#endregion

		#region "Function" 
		public void GetLoginDetails()
		{
			logindetails = _userInfoDetailsDBservices.GetUserLoginDetailsfromDB();
		}
		public async Task<bool> GetPendingConnections()
		{

			bool insertresult = false;
			string strUrl = ApiConstants.GetPendingConnectionsURL;
			// Only UserID changes between calls. LanguageType and RefreshDateTime are fixed.
			JObject parameters = new JObject
			{			
				{"UserID", logindetails[0].userid},
				{ "LanguageType",  "English"}, 
				  { "RefreshDateTime",  "2015-01-01"}
			};
			pendingconnectionsfromapi = await _userInfoDetailsApiservices.GetMyConnectionsFromApiAsync(parameters, strUrl);
			try
			{
				// && binds tighter than ||, so the block runs when either list has items. For
				// example, with a null request list and two deleted entries, the block runs and
				// PendintCount becomes 0.
				if (pendingconnectionsfromapi.objPendingRequestConnectionsList != null && pendingconnectionsfromapi.objPendingRequestConnectionsList.Count > 0 || pendingconnectionsfromapi.ObjPendiConDeletedList != null && pendingconnectionsfromapi.ObjPendiConDeletedList.Count > 0)
				{
					// Reads the request list count, or zero when only the deleted list made the
					// condition true.
					ApiConstants.PendintCount = pendingconnectionsfromapi.objPendingRequestConnectionsList != null ? pendingconnectionsfromapi.objPendingRequestConnectionsList.Count : 0;
					List<pendingconnections> getPendingfromDB = new List<pendingconnections>();
					getPendingfromDB = await _userInfoDetailsDBservices.getpendingconnectionsDetailsList();
					// Both branches insert the API list into the same image folder. The only
					// difference is that stored rows are deleted first when there are any.
					if (getPendingfromDB.Count > 0)
					{
						_userInfoDetailsDBservices.Deletepending(getPendingfromDB);
						IFolder folder = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("PendingConnectionsBytesImages");
						insertresult = await _userInfoDetailsDBservices.InsertPendingConnections(pendingconnectionsfromapi.objPendingRequestConnectionsList, folder);
					}
					else
					{
						IFolder folder = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("PendingConnectionsBytesImages");
						insertresult = await _userInfoDetailsDBservices.InsertPendingConnections(pendingconnectionsfromapi.objPendingRequestConnectionsList, folder);
					}
					// Deletions are applied after the insert, so rows listed as deleted are
					// removed even if the new list re-added them.
					if (pendingconnectionsfromapi.ObjPendiConDeletedList != null && pendingconnectionsfromapi.ObjPendiConDeletedList.Count > 0)
					{
						DeletePendConList(pendingconnectionsfromapi.ObjPendiConDeletedList);
					}
					await _userInfoDetailsDBservices.getpendingconnectionsDetailsList();

				}
				else
				{
					await _userInfoDetailsDBservices.getpendingconnectionsDetailsList();
				}
			}
			catch (Exception ex)
			{
				string message = ex.Message;
			}
			// The result stays false when neither list has items or when an exception is caught
			// before or during the insert.
			return insertresult;
		}

		/// <summary>
		/// Issues one parameterized delete per entry, matched on UserId and ConnectedUserId,
		/// through the shared ApiConstants._gbconnection. An exception for one entry is caught
		/// inside the loop, so the remaining entries are still processed.
		/// </summary>
		public bool DeletePendConList(IList<ObjPendiConDeletedList>pendcondeletelist)
		{
			bool result = false;
			try
			{
				for (int i = 0; i < pendcondeletelist.Count; i++)
				{
					try
					{
						string strDeleteQuery = "Delete from pendingconnections where userId = ? and connecteduserID = ? ";
						ApiConstants._gbconnection.Execute(strDeleteQuery, pendcondeletelist[i].UserId, pendcondeletelist[i].ConnectedUserId);
					}
					catch(Exception ex)
					{
						string msg = ex.Message;
					}
				}

			}
			catch (Exception ex)
			{
				string msg = ex.Message; 
			}
			return result;
		}
		/// <summary>
		/// Returns whether any stored rows exist and sets IfEmptytext to the opposite. For example,
		/// 0 rows gives IfEmptytext true and a result of false.
		/// </summary>
		public async Task<bool> GetpendingConnectionsListFromDB()
		{
			bool result = false;
			_getPendingConnectionsfromDB = await _userInfoDetailsDBservices.getpendingconnectionsDetailsList();
			if (_getPendingConnectionsfromDB.Count > 0)
			{
				result = true;
				IfEmptytext = false;
			}
			else
			{
				result = false;
				IfEmptytext = true;
			}
			RaisePropertyChanged(() => PendingConnectionsfromDB);
			return result;
		}
		/// <summary>
		/// Makes the same emptiness check as the method above, but reads synchronously through the
		/// static UserInfoDBServices.GetPendingconnectionsListSt and returns nothing.
		/// </summary>
		public void GetpendingConnectionsListDB()
		{
			_getPendingConnectionsfromDB = UserInfoDBServices.GetPendingconnectionsListSt();
			if (_getPendingConnectionsfromDB.Count > 0)
			{
				IfEmptytext = false;
			}
			else
			{
				IfEmptytext = true;
			}
			RaisePropertyChanged(() => PendingConnectionsfromDB);
		}
		/// <summary>
		/// Reloads the list and raises the change, but leaves IfEmptytext as it was.
		/// </summary>
		public async void Input_propertychange()
		{
			_getPendingConnectionsfromDB = await _userInfoDetailsDBservices.getpendingconnectionsDetailsList();
			RaisePropertyChanged(() => PendingConnectionsfromDB);
		}
		#endregion

	}
}
