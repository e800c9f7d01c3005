/*
 * Loads the signed-in user's login rows from the local database when the view model is built. It
 * then fetches the mutual connections shared with the user held in ApiConstants.connectedUserId,
 * stores them and their images locally, and rebinds the list from the database. Static
 * ApiConstants fields carry state between screens. Tapping an item stores its id in
 * ApiConstants.MutualConnUserID before opening the profile view model. Closing sets the tab index,
 * raises the static ViewClose event and returns to the connections screen.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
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
using CynoRex.ViewModels.MyConnections;

namespace CynoRex.ViewModels.MyConnections
{
	public class MutualConnectionsViewModel : MvxViewModel
	{
		readonly ILastRefreshDBServices _lastrefreshDBServices;
		readonly IUserInfoDBServices _userInfoDetailsDBservices;
		readonly IUserInfoApiServices _userInfoDetailsApiservices;

		MvxCommand _CloseCommand;
		MvxCommand<mutualconnections> _Mutuallistitem;

		public MutualConnectionsViewModel(IUserInfoApiServices userInfoDetailsApiservices,
			IUserInfoDBServices userInfoDetailsDBservices,ILastRefreshDBServices lastrefreshDBServices)

		{
			this._lastrefreshDBServices = lastrefreshDBServices;
			this._userInfoDetailsDBservices = userInfoDetailsDBservices;
			this._userInfoDetailsApiservices = userInfoDetailsApiservices;

			// Later methods read LoginDetailsFromDB[0], so they rely on this call returning at
			// least one row.
			GetLoginDetails();

		}
		#region API DB ViewModel

		public GetConnectionsDetailListModel Mutualsfromapi = new GetConnectionsDetailListModel();
		List<userlogindetails> LoginDetailsFromDB = new List<userlogindetails>();
		#endregion


		#region Firing close command from ViewModel
		public void GetLoginDetails()
		{
			LoginDetailsFromDB = _userInfoDetailsDBservices.GetUserLoginDetailsfromDB();

		}

		#region Command Binding

		public ICommand Close
		{
			get
			{
				_CloseCommand = _CloseCommand ?? new MvxCommand(Closeclick);
				return _CloseCommand;

			}
		}
		/// <summary>
		/// Order is: close this view model, set the tab index to 1, raise ViewClose for
		/// subscribers, then navigate to ConnectionsViewModel.
		/// </summary>
		public void Closeclick()
		{
			base.Close(this);
			ApiConstants.Tabselected = 1;
			CallFromView();

			ShowViewModel<ConnectionsViewModel>();

		}

		#endregion
		#endregion
		#region Get Mutual connections details from API & DB
		/// <summary>
		/// Returns true only when the API returned rows and the database insert reported success;
		/// every other path, including a thrown exception inside the try, yields false.
		/// </summary>
		public async Task<bool> GetMutualConnectionsList()
		{

			var _status = false;
			var RefresDatetime = "";
			List<lastrefreshapi> lastrefredetails = LastRefreshDBServices.SelectLastRef(186);

			List<mutualconnrefreshapi> mutualconlastrefdetails = LastRefreshDBServices.SelectMutualconLastRef(ApiConstants.connectedUserId, 186);
			// The refresh timestamp sent to the API prefers the row kept for this connected user
			// and falls back to the general row. With neither row, the timestamp is an empty
			// string. For example, with no per-user row but a general row, the general row's
			// lastupdateddate is sent.
			if (mutualconlastrefdetails.Count > 0 && mutualconlastrefdetails != null)
			{
				RefresDatetime = mutualconlastrefdetails[0].lastupdateddate;
			}
			else if (lastrefredetails.Count > 0 && lastrefredetails != null)
			{
				RefresDatetime = lastrefredetails[0].lastupdateddate;
			}

			string strUrl = ApiConstants.GetMutualFriends;

			JObject jsonObj = new JObject();
			// This sits outside the try block, so an empty login table throws to the caller
			// instead of returning false.
			jsonObj.Add("UserId", LoginDetailsFromDB[0].userid);
			jsonObj.Add("ConnectedUserId", ApiConstants.connectedUserId);
			jsonObj.Add("RefreshDateTime", RefresDatetime);
			// When there is no connection, an error is reported and false is returned without
			// touching the database or the bound list.
			if (Utils.CheckInternet().Result)
			{

				Mutualsfromapi = await _userInfoDetailsApiservices.GetMutualConnectionsApiAsync(jsonObj, strUrl);
				try
				{
					// A null or empty result leaves the stored rows and the bound list unchanged.
					if (Mutualsfromapi != null && Mutualsfromapi.objMutualFriendsList.Count > 0 && Mutualsfromapi.objMutualFriendsList != null)
					{
						// The folder is created or opened under the name "MutualImages" and passed
						// to the insert together with the rows.
						IFolder OutputfPath = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("MutualImages");
						_status = await _userInfoDetailsDBservices.InsertMutualConnections(Mutualsfromapi.objMutualFriendsList, OutputfPath);

						// Saved only once the rows are stored. This reuses the api name and id of
						// the general row, so it throws when no general row exists. The catch
						// below turns that into a false result.
						if (_status)
						{
							LastRefreshDBServices.UpdateMutConLastRefresh(new mutualconnrefreshapi
							{
								apiname = lastrefredetails[0].apiname,
								id = lastrefredetails[0].id,
								ConnectUserID = ApiConstants.connectedUserId,
								lastupdateddate = Mutualsfromapi.objMutualFriendsList[0].RefreshDateTime
							});
						}
						// The reload runs whenever the API returned rows, even if the insert
						// reported false.
						getMutualListFromDb();
					}
					else
					{
						_status = false;
					}
				}
				catch (Exception ex)
				{
					_status = false;
					string strError = ex.Message.ToString();
				}
			}
			else
			{
				_status = false;
				ReportError("Please connect to Internet");
			}

			return _status;

		}
		#endregion

		#region For Mutiual conn list Db
		/// <summary>
		/// Backing list for mutualsfromDB; it starts empty so bindings see an empty list before any
		/// load.
		/// </summary>
		List<mutualconnections> _getMyConnectionsfromDB = new List<mutualconnections>();
		public List<mutualconnections> mutualsfromDB
		{
			get
			{
				return _getMyConnectionsfromDB;
			}
			set
			{
				_getMyConnectionsfromDB = value;
				RaisePropertyChanged(() => mutualsfromDB);
			}
		}
		#region Binding Command

		public ICommand mutualsClickCommand
		{
			get
			{
				_Mutuallistitem = _Mutuallistitem ?? new MvxCommand<mutualconnections>(MutualsClick);
				return _Mutuallistitem;
			}

		}

		/// <summary>
		/// The tapped item's id is handed to the profile view model through a static field, which
		/// that view model reads in its constructor.
		/// </summary>
		private  void MutualsClick(mutualconnections item)
		{
			ApiConstants.MutualConnUserID = item.MutualConnectedUserID;
			ShowViewModel<MutualConnectsProfileViewModel>();
		}
		#endregion
		#endregion

		#region Bindings
		string _HelpText;
		public string HelpText
		{
			get { return _HelpText; }
			set
			{
				_HelpText = value;
				RaisePropertyChanged(() => HelpText);
			}
		}

		bool _VideoOthers;
		public bool Video
		{
			get { return _VideoOthers; }
			set
			{
				_VideoOthers = value;
				RaisePropertyChanged(() => Video);
			}
		}

		bool _HelpTextView;

		public bool HelpTextView
		{
			get { return _HelpTextView; }
			set
			{
				_HelpTextView = value;
				RaisePropertyChanged(() => HelpTextView);
			}
		}

		bool _TextView;

		public bool TextView
		{
			get { return _TextView; }
			set
			{
				_TextView = value;
				RaisePropertyChanged(() => TextView);
			}
		}






		#endregion
		#region Get Mutual List

		/// <summary>
		/// Reads the stored list for this user and connected user. A non-empty list clears
		/// HelpText, shows HelpTextView and hides Video and TextView. An empty list does the
		/// opposite and leaves HelpText as it was.
		/// </summary>
		public void getMutualListFromDb()
		{
			mutualsfromDB = Services.DataBase.DBServices.UserInfoDBServices.GetMutualConnectionsListDb(LoginDetailsFromDB[0].userid, ApiConstants.connectedUserId);
			if (mutualsfromDB.Count > 0)
			{
				HelpText = "";
				Video = false;
				HelpTextView = true;
				TextView = false;
			}
			else
			{
				Video = true;
				HelpTextView = false;
				TextView = true;
			}
		}
		#endregion
		#region ErrorHandling
		public void ReportError(string error)
		{
			// The reporter is resolved from the Mvx container on each call.
			Mvx.Resolve<IErrorReporter>().ReportError(error);
		}
		#endregion
		#region EventHandling
		/// <summary>
		/// The event is static, so a subscriber hears closes from every instance until it
		/// unsubscribes.
		/// </summary>
		public static event ClickEvent ViewClose;
		public delegate void ClickEvent(object sender, EventArgs args);
		protected virtual void OnViewClose()
		{
			ViewClose?.Invoke(this, EventArgs.Empty);
		}
		public void CallFromView()
		{
			OnViewClose();
		}
		#endregion
	}

}
