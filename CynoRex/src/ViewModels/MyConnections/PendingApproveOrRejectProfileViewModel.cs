/*
 * Shows one pending connection request, taken from the local pending-connections table by the
 * shared id ApiConstants.PendingID, and lets the user approve it, go to the reject screen or
 * navigate away. Start must run before calConnectToApprove, because approval reads row 0 of the
 * list that Start loads. Approval posts the new status, sends a notification and then resyncs the
 * whole pending list from the server into the local table. GetConnectionsList does a similar
 * incremental sync for the user's connections, based on a stored refresh date. Navigation clears
 * the shared ApiConstants values, and the static events let views react to home and click actions.
 */
#region Using Directives
using CynoRex.Models;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.WebApi.WebApiInterfaces;
using CynoRex.Services.WebApi.WebApiServices;
using CynoRex.ViewModels.Base;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Windows.Input;
using CynoRex.Models.WebApiModelAsync;
using System.Threading.Tasks;
using CynoRex.Services.DataBase.DBServices;
using PCLStorage;
#endregion Using Directives

namespace CynoRex.ViewModels.MyConnections
{
	public class PendingApproveOrRejectProfileViewModel : MvxViewModel
	{
		#region Delegate Handler
		public delegate void HomeClickEvent(object sender, EventArgs args);
		public delegate void ClickEvent(object sender, EventArgs args);
		#endregion

		#region Creaate Events
		/// <summary>
		/// These events are static, so handlers subscribed to them are shared by every instance. A
		/// handler stays subscribed after the instance that raised it is closed. The instance that
		/// raises the event is passed as sender.
		/// </summary>
		public static event HomeClickEvent HomeClickEventHandler;
		public static event ClickEvent ClickEventHandler;
		#endregion

		#region Global Declaration
		private readonly IUserInfoDBServices _UserinfoDBServices;
		/// <summary>
		/// Copied from ApiConstants.PendingID in both Start and calConnectToApprove, so each reads
		/// the id that is current at that moment.
		/// </summary>
		int NId;
		private readonly ILastRefreshDBServices _lastrefreshDBServices;
		private readonly IUserInfoDBServices _userInfoDetailsDBservices;
		private readonly IUserInfoApiServices _userInfoDetailsApiservices;
		MvxCommand _goBackToHome; MvxCommand _goBackCommand; private string _ConnectionTitle;
		private string _ConnectionFirstname; private string _ConnectionContactNum; private string _Photo;
		private string _Location; private string _EmailId; private string _ConnectionStatus; private string _bytes;
		/// <summary>
		/// Rows for the request being shown. Row 0 feeds the bound fields, the approval payload and
		/// the notification.
		/// </summary>
		private List<pendingconnections> _pendingconnectionslistFromDB = new List<pendingconnections>();
		public GetConnectionsDetailListModel MyConnectionsfromapi = new GetConnectionsDetailListModel();
		public GetConnectionsDetailListModel pendingconnectionsfromapi = new GetConnectionsDetailListModel();
		bool InternetStatus = Utils.CheckInternet().Result;
		List<userlogindetails> logindetails = new List<userlogindetails>();
		#endregion

		#region COnstructor
		public PendingApproveOrRejectProfileViewModel(IUserInfoApiServices userInfoDetailsApiservices,
			IUserInfoDBServices userInfoDetailsDBservices, ILastRefreshDBServices lastrefreshDBServices, IUserInfoApiServices UserinfoAPIServices, IUserInfoDBServices UserinfoDBServices)
		{
			this._UserinfoDBServices = UserinfoDBServices;
			_lastrefreshDBServices = lastrefreshDBServices;
			_userInfoDetailsDBservices = userInfoDetailsDBservices;
			_userInfoDetailsApiservices = userInfoDetailsApiservices;
			// Login details are loaded here so that later methods can index logindetails[0]. Those
			// methods need at least one stored login row, or they throw.
			GetLoginDetails();
		}
		#endregion

		#region Get Login Details
		public void GetLoginDetails()
		{
			logindetails = _userInfoDetailsDBservices.GetUserLoginDetailsfromDB();
		}
		#endregion

		#region View Load
		/// <summary>
		/// Fills the backing fields directly, so no change notification is raised here. If no row
		/// matches NId, every field stays null.
		/// </summary>
		public override void Start()
		{
			base.Start();
			NId = ApiConstants.PendingID;
			_pendingconnectionslistFromDB = _UserinfoDBServices.GetpendingconnectionsDetailsListID(NId);
			if (_pendingconnectionslistFromDB.Count > 0)
			{
				_ConnectionTitle = _pendingconnectionslistFromDB[0].titlename;
				// The names are joined with a single space. The country code and number are joined
				// with no separator, so "+1" and "5550100" give "+15550100".
				_ConnectionFirstname = _pendingconnectionslistFromDB[0].firstname + " " + _pendingconnectionslistFromDB[0].lastname;
				_ConnectionContactNum = _pendingconnectionslistFromDB[0].CountryCode + _pendingconnectionslistFromDB[0].contactnumber;
				_Photo = _pendingconnectionslistFromDB[0].thumbnail;
				_ConnectionStatus = _pendingconnectionslistFromDB[0].connectionStatusname;
				_Location = _pendingconnectionslistFromDB[0].location;
				_EmailId = _pendingconnectionslistFromDB[0].emailId;
				// The local photo path is kept in _bytes, which backs the
				// pendingsphotolocalfilepath property.
				_bytes = _pendingconnectionslistFromDB[0].pendingsphotolocalfilepath;
			}
		}
		#endregion

		#region Go Back to Home
		public ICommand GoBackToHomeCommand
		{
			get
			{
				// The command is created on first access, and the same instance is returned after
				// that.
				_goBackToHome = _goBackToHome ?? new MvxCommand(GoToHome);
				return _goBackToHome;
			}
		}
		/// <summary>
		/// The order is: close this view model, clear the three shared ApiConstants values, raise
		/// HomeClickEventHandler through CloseViews so subscribed views can close, then show
		/// MainViewModel.
		/// </summary>
		public void GoToHome()
		{
			Close(this);
			ApiConstants.PendingID = 0; ApiConstants.IsPendConList = ""; ApiConstants.IsfromConn = "";
			CloseViews();
			ShowViewModel<MainViewModel>();

		}
		#endregion

		#region Go back to close
		public ICommand GoBackCommand
		{
			get
			{
				_goBackCommand = _goBackCommand ?? new MvxCommand(GoToClose);
				return _goBackCommand;
			}
		}
		/// <summary>
		/// Only PendingID is cleared here. IsPendConList and IsfromConn keep their values when
		/// returning to the pending list.
		/// </summary>
		public void GoToClose()
		{
			ApiConstants.PendingID = 0;
			Close(this);
			ShowViewModel<PendingConnectionsViewModel>();
		}
		#endregion

		#region Reject, block or report the request
		MvxCommand _rejectCommand;
		public ICommand RejectCommand
		{
			get
			{
				// RejectViewModel is opened with no parameters passed.
				_rejectCommand = _rejectCommand ?? new MvxCommand(() => ShowViewModel<RejectViewModel>());
				return _rejectCommand;
			}
		}
		#endregion

		#region DataBinding Properties
		/// <summary>
		/// Each setter stores the value and raises PropertyChanged for that property name.
		/// </summary>
		public string UserTitle
		{
			get { return _ConnectionTitle; }
			set { _ConnectionTitle = value; RaisePropertyChanged(() => UserTitle); }
		}

		public string UserFirstname
		{
			get { return _ConnectionFirstname; }
			set { _ConnectionFirstname = value; RaisePropertyChanged(() => UserFirstname); }
		}

		public string UserPhoneNo
		{
			get { return _ConnectionContactNum; }
			set { _ConnectionContactNum = value; RaisePropertyChanged(() => UserPhoneNo); }
		}

		public string photo
		{
			get { return _Photo; }
			set { _Photo = value; RaisePropertyChanged(() => photo); }
		}
		public string Location
		{
			get { return _Location; }
			set { _Location = value; RaisePropertyChanged(() => Location); }
		}
		public string EmailId
		{
			get { return _EmailId; }
			set { _EmailId = value; RaisePropertyChanged(() => EmailId); }
		}
		public string ConnectionStatus
		{
			get { return _ConnectionStatus; }
			set { _ConnectionStatus = value; RaisePropertyChanged(() => ConnectionStatus); }
		}
		public string pendingsphotolocalfilepath
		{
			get { return _bytes; }
			set { _bytes = value; RaisePropertyChanged(() => pendingsphotolocalfilepath); }
		}

		#endregion

		#region Get Pending COnnections
		/// <summary>
		/// Asks the server for pending requests since a fixed early date, so the response covers
		/// the full list rather than changes only. When either returned list has items, the local
		/// rows are removed, the request list is inserted with thumbnails placed in the
		/// PendingConnectionsBytesImages folder, and then the deleted pairs are removed. Callers
		/// cannot await this method.
		/// </summary>
		public async void GetPendingConnections()
		{
			string urlapi = ApiConstants.GetPendingConnectionsURL;
			JObject CoonJstring = new JObject();
			// This depends on a login row having been loaded by the constructor.
			CoonJstring.Add("UserID", logindetails[0].userid);
			CoonJstring.Add("LanguageType", "English");
			CoonJstring.Add("RefreshDateTime", "2015-01-01");
			pendingconnectionsfromapi = await _userInfoDetailsApiservices.GetMyConnectionsFromApiAsync(CoonJstring, urlapi);

			// The branch is taken when either list has items. If only the deleted list is filled
			// the request list may be null, and the count below is then 0. Because this
			// method is async void, an exception here is not observed by any caller.
			if ((pendingconnectionsfromapi.objPendingRequestConnectionsList != null && pendingconnectionsfromapi.objPendingRequestConnectionsList.Count > 0) || (pendingconnectionsfromapi.ObjPendiConDeletedList != null && pendingconnectionsfromapi.ObjPendiConDeletedList.Count > 0))
			{
				// If the server returns 3 requests and 2 deletions, the shared count becomes 3.
				// When the request list is null, the count is 0.
				ApiConstants.PendintCount = pendingconnectionsfromapi.objPendingRequestConnectionsList != null ? pendingconnectionsfromapi.objPendingRequestConnectionsList.Count : 0;

				List<pendingconnections> pendingconnectionslistFromDB = new List<pendingconnections>();
				pendingconnectionslistFromDB = await _userInfoDetailsDBservices.getpendingconnectionsDetailsList();
				if (pendingconnectionslistFromDB.Count > 0)
				{
					_userInfoDetailsDBservices.Deletepending(pendingconnectionslistFromDB);
					IFolder BytesImages = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("PendingConnectionsBytesImages");
					await _userInfoDetailsDBservices.InsertPendingConnections(pendingconnectionsfromapi.objPendingRequestConnectionsList, BytesImages);
				}
				else
				{
					IFolder BytesImages = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("PendingConnectionsBytesImages");
					await _userInfoDetailsDBservices.InsertPendingConnections(pendingconnectionsfromapi.objPendingRequestConnectionsList, BytesImages);
				}

				if (pendingconnectionsfromapi.ObjPendiConDeletedList != null && pendingconnectionsfromapi.ObjPendiConDeletedList.Count > 0)
				{
					// Deletions run after the inserts, so a pair that appears in both lists ends
					// up removed.
					DeletePendConList(pendingconnectionsfromapi.ObjPendiConDeletedList);
				}
			}
			else
			{
				List<pendingconnections> pendingconnectionslistFromDB = new List<pendingconnections>();
				pendingconnectionslistFromDB = await _userInfoDetailsDBservices.getpendingconnectionsDetailsList();
				if (pendingconnectionslistFromDB.Count > 0)
				{
					_userInfoDetailsDBservices.Deletepending(pendingconnectionslistFromDB);
					IFolder BytesImages = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("PendingConnectionsBytesImages");
					await _userInfoDetailsDBservices.InsertPendingConnections(pendingconnectionsfromapi.objPendingRequestConnectionsList, BytesImages);
				}
			}
			List<pendingconnections> pendingconnectionslistFromDB1 = new List<pendingconnections>();
			pendingconnectionslistFromDB1 = await _userInfoDetailsDBservices.getpendingconnectionsDetailsList();
		}
		#endregion

		#region Delete Pending connections
		/// <summary>
		/// Runs one parameterized delete per entry on the shared connection. The two placeholders
		/// are bound in order, to UserId and then ConnectedUserId. The inner catch lets one failed
		/// row be skipped while the remaining rows are still deleted.
		/// </summary>
		public bool DeletePendConList(IList<ObjPendiConDeletedList> pendcondeletelist)
		{
			bool status = false;
			try
			{
				for (int i = 0; i < pendcondeletelist.Count; i++)
				{
					try
					{
						string Deletequery = "Delete from pendingconnections where userId = ? and connecteduserID = ? ";
						ApiConstants._gbconnection.Execute(Deletequery, pendcondeletelist[i].UserId, pendcondeletelist[i].ConnectedUserId);
					}
					catch (Exception ex)
					{
						ex.Message.ToString();
					}
				}
			}
			catch (Exception ex)
			{
				ex.Message.ToString();
			}
			return status;
		}
		#endregion

		#region Get My Connections
		/// <summary>
		/// Incremental sync of the user's connections. It posts the refresh date stored under api
		/// id 150, so a last-refresh row with that id must exist, or the [0] index throws before
		/// the internet check runs. When the device is offline, only an error is reported.
		/// </summary>
		public async void GetConnectionsList()
		{

			string urlapi = ApiConstants.GetConnectionsURL;
			JObject CoonJstring = new JObject();
			CoonJstring.Add("UserId", logindetails[0].userid);
			CoonJstring.Add("RefreshDateTime", _lastrefreshDBServices.SelectWithApiID(150)[0].lastupdateddate);
			if (Utils.CheckInternet().Result)
			{
				MyConnectionsfromapi = await _userInfoDetailsApiservices.GetMyConnectionsFromApiAsync(CoonJstring, urlapi);
				// The null check on MyConnectionsfromapi guards both groups, so a null response
				// skips the branch.
				if (MyConnectionsfromapi != null && ((MyConnectionsfromapi.objConnectionsList != null && MyConnectionsfromapi.objConnectionsList.Count > 0) || (MyConnectionsfromapi.objDeletePatientList != null && MyConnectionsfromapi.objDeletePatientList.Count > 0)))
				{
					// The update record reuses the name and id of the existing row for api 150, so
					// UpdateLastRefresh writes to that row.
					lastrefreshapi lastrefreshlist = new lastrefreshapi();
					lastrefreshlist.apiname = (_lastrefreshDBServices.SelectWithApiID(150))[0].apiname;
					lastrefreshlist.id = (_lastrefreshDBServices.SelectWithApiID(150))[0].id;
					if (MyConnectionsfromapi.objConnectionsList != null && MyConnectionsfromapi.objConnectionsList.Count > 0)
					{
						IFolder BytesImages = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("MyConnectionBytesImages");
						// The new refresh marker is taken from the first connection only, and it
						// is saved only once the connections are stored, so rows whose insert
						// failed are fetched again.
						if (await _userInfoDetailsDBservices.InsertMyConnections(MyConnectionsfromapi.objConnectionsList, BytesImages))
						{
							lastrefreshlist.lastupdateddate = MyConnectionsfromapi.objConnectionsList[0].RefreshDateTime;
							_lastrefreshDBServices.UpdateLastRefresh(lastrefreshlist);
						}
					}
					try
					{

						// Deletions are applied whenever the delete list has items, whether or not
						// the insert above succeeded.
						if (MyConnectionsfromapi.objDeletePatientList != null && MyConnectionsfromapi.objDeletePatientList.Count > 0)
						{
							DeleteUserList(MyConnectionsfromapi.objDeletePatientList);
						}
					}
					catch (Exception ex)
					{
						ex.Message.ToString();
					}
				}
			}
			else
			{
				ReportError("Please Check Internet...");
			}
		}
		#endregion

		#region Delete MyConnections
		/// <summary>
		/// Deletes rows from myconnections by connectionid, one statement per entry. Each statement
		/// has its own catch, so a failure does not stop the rest.
		/// </summary>
		public bool DeleteUserList(IList<ObjDeletePatientList> deletepatlist)
		{
			bool status = false;
			try
			{
				for (int i = 0; i < deletepatlist.Count; i++)
				{
					try
					{
						string Deletequery = "Delete from myconnections where connectionid = ? ";
						ApiConstants._gbconnection.Execute(Deletequery, deletepatlist[i].ConnectionId);

					}
					catch (Exception ex)
					{
						ex.Message.ToString();
					}
				}
			}
			catch (Exception ex)
			{
				ex.Message.ToString();
			}
			return status;
		}
		#endregion

		#region After success connect now save and update the API
		/// <summary>
		/// Approves the request in row 0 of the list loaded by Start. The thread ids linked to NId
		/// become an array of objects; threads 7 and 9 give [{"Threadid":7},{"Threadid":9}]. The
		/// result is true only when the save succeeds. The pending refresh is started but not
		/// awaited, so this method can return before the local table is rebuilt.
		/// </summary>
		public async Task<bool> calConnectToApprove()
		{
			bool calsave = false;
			string urlapi = ApiConstants.UpdateConnectionStatusURL;
			JObject CoonJstring = new JObject();
			NId = ApiConstants.PendingID;
			// This is a static call on UserInfoDBServices, not on the injected services.
			List<rnthread> ListofthreadidFromDB = Services.DataBase.DBServices.UserInfoDBServices.getthreadlistfromPendingconnections(NId);
			JArray ThreadidArray = new JArray();
			for (int s = 0; s < ListofthreadidFromDB.Count; s++)
			{
				JObject dynObj = new JObject();
				dynObj.Add("Threadid", ListofthreadidFromDB[s].threadid);
				ThreadidArray.Add(dynObj);
			}
			// The stored connecteduserID is sent as UserId, and the stored userId as
			// ConnectedUserID.
			CoonJstring.Add("UserId", _pendingconnectionslistFromDB[0].connecteduserID);
			CoonJstring.Add("ConnectedUserID", _pendingconnectionslistFromDB[0].userId);
			// The status id 1 is posted with the approval.
			CoonJstring.Add("ConnectionStatusId", 1);
			CoonJstring.Add("objThreadIdList", ThreadidArray);
			if (Utils.CheckInternet().Result)
			{
				SuccessResult ObjTrans = new SuccessResult();
				ObjTrans = await Services.WebApi.WebApiServices.JalriVikApiServices.SaveAll(CoonJstring, urlapi);
				if (ObjTrans.IsSuccessful)
				{
					// The notification is awaited before the pending list refresh starts.
					await SendUserNotificationCon(_pendingconnectionslistFromDB[0]);
					calsave = ObjTrans.IsSuccessful;
					GetPendingConnections();

				}
				else
				{
					ReportError("Failed to Connect");
				}
			}
			else
			{
				ReportError("Please Connect to Internet");
			}
			return calsave;
		}
		#endregion

		#region SendUserNotificationCon
		/// <summary>
		/// Builds the notification from row 0 of the loaded list. The recipient tag is "U-" plus
		/// connecteduserID, so 42 gives "U-42". The sender name is ApiConstants.FirstName when it
		/// is non-empty, and otherwise the stored login username.
		/// </summary>
		public async Task SendUserNotificationCon(pendingconnections pendingconnFromDB)
		{
			JArray jArrayto_tag = new JArray();
			jArrayto_tag.Add("U-" + _pendingconnectionslistFromDB[0].connecteduserID);

			JObject DataJson = new JObject();
			string urlapi = ApiConstants.SendConnectionsNotification;
			DataJson.Add("messagetype", "Connected");
			// ConnStatusId is sent as 3 here, while the status update in calConnectToApprove posts
			// 1.
			DataJson.Add("ConnStatusId", 3);
			DataJson.Add("NotfRecvUserid", _pendingconnectionslistFromDB[0].connecteduserID);
			DataJson.Add("LogUserid", _pendingconnectionslistFromDB[0].userId);
			DataJson.Add("RoleID", logindetails[0].roleid);
			if (ApiConstants.FirstName != null && ApiConstants.FirstName != "")
			{
				DataJson.Add("LogUserName", ApiConstants.FirstName);
			}
			else
			{
				DataJson.Add("LogUserName", logindetails[0].username);
			}
			DataJson.Add("to_tag", jArrayto_tag);
			await Services.WebApi.WebApiServices.MedicineDeliveryApiServices.SendConnectionsNotification(DataJson, urlapi);
		}
		#endregion

		#region Report Error
		/// <summary>
		/// IErrorReporter is resolved from the MvvmCross container on each call.
		/// </summary>
		public void ReportError(string error)
		{
			Mvx.Resolve<IErrorReporter>().ReportError(error);
		}
		#endregion

		#region Events to View
		/// <summary>
		/// The event is raised only when at least one handler is subscribed. The instance is passed
		/// as sender and EventArgs.Empty as the arguments.
		/// </summary>
		protected virtual void OnClickEvent()
		{
			if (ClickEventHandler != null)
				ClickEventHandler(this, EventArgs.Empty);
		}
		/// <summary>
		/// A public entry point that lets the view raise ClickEventHandler.
		/// </summary>
		public void CallFromView()
		{
			OnClickEvent();
		}

		protected virtual void OnHomeClickEvent()
		{
			if (HomeClickEventHandler != null)
				HomeClickEventHandler(this, EventArgs.Empty);
		}
		/// <summary>
		/// Called by GoToHome before navigating to MainViewModel. It raises HomeClickEventHandler
		/// so subscribed views can close themselves.
		/// </summary>
		public void CloseViews()
		{
			OnHomeClickEvent();
		}
		#endregion
	}
}
