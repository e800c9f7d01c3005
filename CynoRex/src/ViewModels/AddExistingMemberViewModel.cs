/*
 * Adds an existing member to the logged-in user's lists by phone number. EXMemberSubmit and
 * EXMemberSubmitApi check the number against local tables, then ask the web API whether it belongs
 * to a registered user, and open a validate, invite or new-friend screen depending on the answers.
 * MemberConnect and MemberConnectNewApi accept a pending connection stored locally for the number:
 * they post its status and thread ids, send a notification and delete the local pending rows.
 * Static ApiConstants flags set before this screen opens choose its mode, and several branches set
 * them again for the next screen. The constructor loads login rows and country codes from the
 * local database, and most commands read LoginDetailsFromDB[0], so a login row must exist before
 * they run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.Core.ViewModels;
using CynoRex.Models.WebApiModelAsync;
using Newtonsoft.Json.Linq;
using CynoRex.Services.WebApi.WebApiInterfaces;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.Services.DataBase.Tables;
using CynoRex.PCLUtils;
using CynoRex.ViewModels.ReportMyself;
using CynoRex.Models;
using CynoRex.ViewModels.SeekOpinion;
using CynoRex.ViewModels.MyConnections;
using CynoRex.Validations;
using CynoRex.Services.WebApi.WebApiServices;
using CynoRex.ViewModels.UserProfile;
using MvvmCross.Platform;
using System.Net.Http;
using MvvmCross.Plugins.Sqlite;
using MvvmCross.Plugins.Messenger;
using PCLStorage;

namespace CynoRex.ViewModels
{
	public class AddExistingMemberViewModel : MvvmCross.Core.ViewModels.MvxViewModel
	{
		/// <summary>
		/// The services come from the MvvmCross container. They are stored before GetLoginDetails
		/// and the country-code query at the end of the constructor, because both of those calls
		/// dereference the stored fields. Every list and selection field starts as an empty object,
		/// not null, so bindings and property reads have an object from the start.
		/// </summary>
		public AddExistingMemberViewModel(IUserInfoApiServices userlogindetailsAPIservices, IUserInfoDBServices userInfoDetailsDBservices, IJalriVikDBServices jalriVikdbservices, IJalriVikApiServices jalriVikapiservices, ILastRefreshDBServices lastrefreshDBServices)
		{
			this.loginuserid = "";
			this.View = "";
			// Result waits on the async connectivity check, so InternetStatus only holds the state
			// at construction. Each command calls Utils.CheckInternet again before it goes to the
			// network.
			this.InternetStatus = Utils.CheckInternet().Result;
			this.MyConnectionsfromapi = new GetConnectionsDetailListModel();
			this._pendingconnectionslistFromDB = new List<pendingconnections>();
			this.userdetails = new List<verifyuserdetails>();
			this._RelationShip = new List<MasterDataModel>();
			this._RelationShipSelect = new MasterDataModel();
			this._countrycode = new List<MasterDataModel>();
			this._countrycodeselected = new MasterDataModel();

			this.LoginDetailsFromDB = new List<userlogindetails>();
			this.ConnectEnable = true;
			this._Texthide = false;
			// Raises the change for Texthide by hand because the backing field was set directly
			// and the setter, which would notify, was skipped.
			this.RaisePropertyChanged(() => Texthide);
			this.MemberSubmitEnable = true;
			this.chkbxVisibility = true;
			// In emergency mode EXMemberSubmit takes its first branch, which never reads
			// IsEmergency, so the checkbox bound to chkbxVisibility is hidden there.
			if (ApiConstants.addfromEmergency)
			{
				this.chkbxVisibility = false;
			}
			// The screen starts with the submit button showing and the connect button hidden.
			// EXMemberSubmit swaps the two when it finds a pending connection for the number.
			this.EXMemberConnect = false;
			this.MemberSubmit = true;
			this._jalriVikdbservices = jalriVikdbservices;
			this._userlogindetailsAPIservices = userlogindetailsAPIservices;
			this._lastrefreshDBServices = lastrefreshDBServices;
			this._userlogindetailsDBservices = userInfoDetailsDBservices;
			// GetLoginDetails needs _userlogindetailsDBservices, which is assigned just above.
			GetLoginDetails();
			// Writes the backing field directly, so no change notification is raised for
			// Countrycode. A view reads the list when it binds.
			_countrycode = _jalriVikdbservices.GetCountrycodeMasterslistfromDB();

		}


		/// <summary>
		/// Replaces LoginDetailsFromDB with the rows the user-info DB service returns. Other
		/// methods read index 0 of this list for userid, username and roleid, so with an empty
		/// result those reads throw.
		/// </summary>
		public void GetLoginDetails()
		{
			LoginDetailsFromDB = _userlogindetailsDBservices.GetUserLoginDetailsfromDB();

		}

		private string loginuserid;
		/// <summary>
		/// Receives the FromCustomFwdlist value from the navigation bundle in InitFromBundle. It
		/// stays empty when the key is absent.
		/// </summary>
		private string View;
		private string ErrorMsg;
		private IJalriVikDBServices _jalriVikdbservices;
		private bool InternetStatus;
		private readonly ILastRefreshDBServices _lastrefreshDBServices;
		private readonly IUserInfoDBServices _userlogindetailsDBservices;
		/// <summary>
		/// Filled by GetConnectionsList from the connections API. Its connection and delete lists
		/// decide whether anything is stored locally and whether navigation happens.
		/// </summary>
		public GetConnectionsDetailListModel MyConnectionsfromapi;
		private readonly IUserInfoApiServices _userlogindetailsAPIservices;
		/// <summary>
		/// Shared state for the connect flow. MemberConnect and MemberConnectNewApi reload it by
		/// phone number, and SendUserNotification reads index 0 of it, so it must be loaded before
		/// a notification is sent.
		/// </summary>
		private List<pendingconnections> _pendingconnectionslistFromDB;
		/// <summary>
		/// Overwritten with the local user-detail rows for a verified number, just before
		/// ValidateMemberViewModel is shown.
		/// </summary>
		private List<verifyuserdetails> userdetails;
		private bool _EXMemberConnect;
		private bool _ConnectEnable;
		private bool _MemberSubmitEnable;
		private MvxCommand _FromContactsClickCommand;
		private bool _chkbxVisibility;
		private bool _MemberSubmit;
		private MvxCommand _EXMemberConnectClickCommand;
		private List<MasterDataModel> _RelationShip;
		private MasterDataModel _RelationShipSelect;
		private bool _IsEmergency;
		private bool _Texthide;
		private string _PhoneNumber;
		private MvxCommand _EXMemberSubmitClickCommand;
		private MvxCommand _PopupCloseCommand;
		private List<MasterDataModel> _countrycode;
		private MasterDataModel _countrycodeselected;
		/// <summary>
		/// Login rows loaded by GetLoginDetails. Index 0 supplies the user id, the username
		/// compared against the entered number, and the role id sent with notifications.
		/// </summary>
		private List<userlogindetails> LoginDetailsFromDB;

		/// <summary>
		/// Paired with MemberSubmit: when one button shows, the other is hidden. Both flip once a
		/// pending connection is found for the number.
		/// </summary>
		public bool EXMemberConnect {
			get { return _EXMemberConnect; }
			set { _EXMemberConnect = value; RaisePropertyChanged(() => EXMemberConnect); }
		}

		/// <summary>
		/// Set to false when a connect starts and back to true on every failure path, which stops
		/// repeated taps while a request is in flight. On success it stays false.
		/// </summary>
		public bool ConnectEnable {
			get { return _ConnectEnable; }
			set { _ConnectEnable = value; RaisePropertyChanged(() => ConnectEnable); }
		}

		public bool MemberSubmitEnable {
			get { return _MemberSubmitEnable; }
			set { _MemberSubmitEnable = value; RaisePropertyChanged(() => MemberSubmitEnable); }
		}

		/// <summary>
		/// Copies the FromCustomFwdlist entry from the navigation bundle into View when the key is
		/// present. base.InitFromBundle still runs afterwards so MvvmCross can do its own bundle
		/// handling.
		/// </summary>
		protected override void InitFromBundle(IMvxBundle parameters)
		{

			if (parameters.Data.ContainsKey("FromCustomFwdlist"))
			{
				string _strchieffFlag = parameters.Data["FromCustomFwdlist"];
				View = _strchieffFlag.ToString();
			}
			base.InitFromBundle(parameters);
		}



		/// <summary>
		/// The command is created on first read and then cached, so every binding gets the same
		/// instance.
		/// </summary>
		public ICommand FromContactsClickCommand {
			get {
				this._FromContactsClickCommand = this._FromContactsClickCommand ?? new MvxCommand(FromContacts);
				return this._FromContactsClickCommand;
			}
		}

		/// <summary>
		/// Closes this screen before showing the contact picker. The static addfromEmergency flag
		/// picks which picker opens: EmergencyFContactViewModel in emergency mode,
		/// CustomFromContactsViewModel otherwise.
		/// </summary>
		public void FromContacts()
		{
			base.Close(this);

			// Reads LoginDetailsFromDB[0], so this throws when no login row was loaded.
			var loginUserId = LoginDetailsFromDB[0].userid;
			if (ApiConstants.addfromEmergency)
			{
				ShowViewModel<EmergencyFContactViewModel>();
			}
			else
			{
				ShowViewModel<CustomFromContactsViewModel>();
			}

		}

		public bool chkbxVisibility {
			get { return _chkbxVisibility; }
			set { _chkbxVisibility = value; RaisePropertyChanged(() => chkbxVisibility); }
		}

		public bool MemberSubmit {
			get { return _MemberSubmit; }
			set { _MemberSubmit = value; RaisePropertyChanged(() => MemberSubmit); }
		}

		/// <summary>
		/// Bound to the connect button that EXMemberSubmit reveals after it finds a pending
		/// connection for the entered number.
		/// </summary>
		public ICommand EXMemberConnectClickCommand {
			get {
				this._EXMemberConnectClickCommand = this._EXMemberConnectClickCommand ?? new MvxCommand(MemberConnect);
				return this._EXMemberConnectClickCommand;
			}
		}

		/// <summary>
		/// This async void command handler has no try block. It looks up the pending connection for
		/// _PhoneNumber again instead of using earlier results, so the number in the field must
		/// still be the one that was checked.
		/// </summary>
		private async void MemberConnect()
		{
			ConnectEnable = false;
			this._pendingconnectionslistFromDB = UserInfoDBServices.SelectMypendingconnectionsbyPhoneNumber(_PhoneNumber);
			// A null or empty lookup both end here with the generic failure message and the button
			// enabled again.
			if (_pendingconnectionslistFromDB == null || _pendingconnectionslistFromDB.Count == 0)
			{
				ConnectEnable = true;
				ReportError("Connecting Failed, Please Try Again...");
				return;
			}
			string endurl = ApiConstants.UpdateConnectionStatusURL;
			JObject json = new JObject();

			// Gathers the thread ids of the first pending row's connection. Each one becomes an
			// object with a single Threadid key; for example, threads 11 and 12 give
			// [{"Threadid":11},{"Threadid":12}], and no threads give an empty array.
			List<rnthread> threadlistfromDB = UserInfoDBServices.getthreadlistfromPendingconnections(_pendingconnectionslistFromDB[0].connectionid);
			JArray postarray = new JArray();
			for (int i = 0; i < threadlistfromDB.Count; i++)
			{
				JObject temparray = new JObject();
				temparray.Add("Threadid", threadlistfromDB[i].threadid);
				postarray.Add(temparray);
			}

			// The pending row's fields are crossed: its connecteduserID is sent as UserId and its
			// userId as ConnectedUserID. Keep this pairing if the payload changes.
			json.Add("UserId", _pendingconnectionslistFromDB[0].connecteduserID);
			json.Add("ConnectedUserID", _pendingconnectionslistFromDB[0].userId);
			json.Add("ConnectionStatusId", 1);
			json.Add("objThreadIdList", postarray);

			// Connectivity is checked only after the local queries and payload building. With no
			// network, nothing is posted and the user sees the internet message.
			if (Utils.CheckInternet().Result)
			{
				SuccessResult apiResult = new SuccessResult();
				apiResult = await JalriVikApiServices.SaveAll(json, endurl);


				// On success the notification is awaited first, then the success message is shown,
				// then the static flags choose the next screen. AddExistingFromToday equal to
				// "Yes" wins over AddExistingFromReportNow; if neither is set, the connections tab
				// is chosen.
				if (apiResult.IsSuccessful == true)
				{
					await SendUserNotification(_pendingconnectionslistFromDB[0]);
					this.ReportError("Connected Successfully...");
					if (ApiConstants.AddExistingFromToday == "Yes")
					{
						ShowViewModel<TodayCustom_ForwardListViewModel>();
					}
					else if (ApiConstants.AddExistingFromReportNow == "Yes")
					{
						ShowViewModel<RNCustom_ForwardListViewModel>();
					}
					else
					{
						ApiConstants.Tabselected = 1;
						ShowViewModel<ConnectionsViewModel>();
					}

					// Stores the accepted connection id statically and then deletes every pending
					// row returned for the number. These two steps come after the navigation
					// request.
					ApiConstants.PendingID = _pendingconnectionslistFromDB[0].connectionid;

					_userlogindetailsDBservices.Deletepending(_pendingconnectionslistFromDB);

				}
				else
				{
					ConnectEnable = true;

					// Treats a null message, an empty message and the literal text "null" the same
					// way: each falls back to the generic failure message.
					if (apiResult.ErrorMessage != null && apiResult.ErrorMessage != "" && apiResult.ErrorMessage != "null")
					{
						ReportError(apiResult.ErrorMessage.ToString());
					}
					else
					{
						ReportError("Connecting Failed, Please Try Again...");
					}

				}
			}
			else
			{
				ConnectEnable = true;
				ReportError("Please Check Internet...");
			}
		}


		/// <summary>
		/// The awaitable form of MemberConnect builds the same payload and makes the same post. On
		/// success it closes this screen instead of opening a list. Its whole body is inside try,
		/// so any exception, including one from the database or the network, re-enables the button
		/// and shows the generic failure.
		/// </summary>
		public async Task<bool> MemberConnectNewApi()
		{
			bool returnval = false;
			ConnectEnable = false;
			try
			{
				this._pendingconnectionslistFromDB = UserInfoDBServices.SelectMypendingconnectionsbyPhoneNumber(_PhoneNumber);

				// A null result from the query throws at Count. The catch below handles it, so the
				// user gets the same message as for an empty result.
				if (_pendingconnectionslistFromDB.Count > 0)
				{
					string endurl = ApiConstants.UpdateConnectionStatusURL;
					JObject json = new JObject();

					List<rnthread> threadlistfromDB = UserInfoDBServices.getthreadlistfromPendingconnections(_pendingconnectionslistFromDB[0].connectionid);
					JArray postarray = new JArray();
					for (int i = 0; i < threadlistfromDB.Count; i++)
					{
						JObject temparray = new JObject();
						temparray.Add("Threadid", threadlistfromDB[i].threadid);
						postarray.Add(temparray);
					}

					json.Add("UserId", _pendingconnectionslistFromDB[0].connecteduserID);
					json.Add("ConnectedUserID", _pendingconnectionslistFromDB[0].userId);
					json.Add("ConnectionStatusId", 1);
					json.Add("objThreadIdList", postarray);

					SuccessResult apiResult = new SuccessResult();
					if (Utils.CheckInternet().Result)
					{
						apiResult = await JalriVikApiServices.SaveAll(json, endurl);


						if (apiResult.IsSuccessful == true)
						{
							// The notification reads _pendingconnectionslistFromDB[0], which was
							// just loaded. It is awaited before the screen closes.
							await SendUserNotification(_pendingconnectionslistFromDB[0]);

							this.Close(this);
							this.ReportError("Connected Successfully...");

							ApiConstants.PendingID = _pendingconnectionslistFromDB[0].connectionid;

							// As in MemberConnect, the accepted id is stored statically and then
							// every pending row matched by the number is removed.
							_userlogindetailsDBservices.Deletepending(_pendingconnectionslistFromDB);
						}
						else
						{
							ConnectEnable = true;
							returnval = false;
							if (apiResult.ErrorMessage != null && apiResult.ErrorMessage != "" && apiResult.ErrorMessage != "null")
							{
								this.ReportError(apiResult.ErrorMessage.ToString());
							}
							else
							{
								this.ReportError("Connecting Failed, Please Try Again...");
							}
						}
					}
					else
					{
						ConnectEnable = true;
						returnval = false;
						this.ReportError("Please Check Internet...");
					}
				}
				else
				{
					ConnectEnable = true;
					returnval = false;
					this.ReportError("Connecting Failed, Please Try Again...");
				}
			}
			catch (Exception)
			{
				ConnectEnable = true;
				returnval = false;
				this.ReportError("Connecting Failed, Please Try Again...");
			}
			return returnval;
		}

		public List<MasterDataModel> RelationShip {
			get { return _RelationShip; }
			set { _RelationShip = value; RaisePropertyChanged(() => RelationShip); }
		}

		/// <summary>
		/// The relationship selection is only stored and announced to the view. Nothing in these
		/// submit or connect flows reads it.
		/// </summary>
		public MasterDataModel RelationShipSelect {
			get { return _RelationShipSelect; }
			set
			{
				_RelationShipSelect = value;
				RaisePropertyChanged(() => RelationShipSelect);
			}
		}

		/// <summary>
		/// Read only in the non-emergency mode of the submit flows. When true, the number is
		/// checked against emergency contacts and the five-contact limit. Before each
		/// personal-details request the value is copied to ApiConstants.IsEmergency.
		/// </summary>
		public bool IsEmergency {
			get { return _IsEmergency; }
			set { _IsEmergency = value; RaisePropertyChanged(() => IsEmergency); }
		}

		public bool Texthide {
			get { return _Texthide; }
			set { _Texthide = value; RaisePropertyChanged(() => Texthide); }
		}

		/// <summary>
		/// The submit and connect flows read the backing field _PhoneNumber, so the bound value
		/// must be set before a command runs. The setter does no trimming or validation.
		/// </summary>
		public string PhoneNumber {
			get { return _PhoneNumber; }
			set
			{
				_PhoneNumber = value;
				RaisePropertyChanged(() => PhoneNumber);
			}
		}

		public ICommand EXMemberSubmitClickCommand {
			get {
				this._EXMemberSubmitClickCommand = this._EXMemberSubmitClickCommand ?? new MvxCommand(EXMemberSubmit);
				return this._EXMemberSubmitClickCommand;
			}
		}


		public ICommand PopupCloseCommand {
			get {
				this._PopupCloseCommand = this._PopupCloseCommand ?? new MvxCommand(PopupClose);
				return this._PopupCloseCommand;
			}
		}

		/// <summary>
		/// This setter is the path that notifies the view. The constructor fills the backing field
		/// without using it.
		/// </summary>
		public List<MasterDataModel> Countrycode {
			get { return _countrycode; }
			set
			{
				_countrycode = value;
				RaisePropertyChanged(() => Countrycode);
			}
		}

		/// <summary>
		/// Starts as an empty model, not null, so the .id reads in the emergency not-a-member paths
		/// have an object even when no code has been picked.
		/// </summary>
		public MasterDataModel CountrycodeSelected {
			get { return _countrycodeselected; }
			set
			{
				_countrycodeselected = value;
				RaisePropertyChanged(() => CountrycodeSelected);
			}
		}

		/// <summary>
		/// The two if-chains are independent, so both can act on one call. Example: opened from
		/// emergency contacts with AddMyconnections empty, the first chain clears addfromEmergency,
		/// selects tab 1 and closes. The second chain then sees the flag as false and does nothing.
		/// </summary>
		public void PopupClose()
		{
			if (ApiConstants.AddExistingFromToday == "Yes")
			{
				this.Close(this);
			}
			else if (ApiConstants.AddExistingFromReportNow == "Yes")
			{
				this.Close(this);
			}
			else if (ApiConstants.addfromEmergency)
			{
				ApiConstants.addfromEmergency = false;
				ApiConstants.Tabselected = 1;
				this.Close(this);
			}

			// Opened from My Connections, the flag is cleared so it does not carry over to the
			// next use. The screen closes and the connections view opens on tab 1.
			if (ApiConstants.AddMyconnections == "Yes")
			{
				ApiConstants.AddMyconnections = "";
				ApiConstants.Tabselected = 1;
				this.Close(this);
				ShowViewModel<ConnectionsViewModel>();
			}
			else if (ApiConstants.addfromEmergency)
			{
				ApiConstants.Tabselected = 1;
				this.Close(this);
			}
		}


		/// <summary>
		/// Returns the text "true" when the number is valid, or an error message when it is not,
		/// and callers compare against that literal. Only a length of exactly 10 passes, so
		/// "9876543210" is accepted. "98765 43210" has 11 characters and fails, and so does null.
		/// Every failure gets the same "empty" message, whatever the actual length.
		/// </summary>
		public static string UserEmergencyContactValidationForFriend(useremergencycontactdetails useremergecy)
		{
			string returnvalue = "";

			if (useremergecy.contactnumber != null && useremergecy.contactnumber.Length > 0 && useremergecy.contactnumber.Length == 10)
			{
				returnvalue = "true";
			}
			else
			{
				returnvalue = "Phone number should not be empty";
			}

			return returnvalue;
		}

		/// <summary>
		/// This async void command has two modes, chosen by ApiConstants.addfromEmergency. Each
		/// mode runs local checks first, then asks the membership endpoint about the number, then
		/// fetches personal details. A first membership entry with RoleID 1, or a failed or empty
		/// membership answer, leads to the personal-details request. A first entry with any other
		/// RoleID is rejected.
		/// </summary>
		public async void EXMemberSubmit()
		{
			if (ApiConstants.addfromEmergency)
			{
				useremergencycontactdetails useremergecy = new useremergencycontactdetails();
				// Emergency mode checks only the 10-character rule here. The
				// RegistrationValidations check used in the other mode is not run.
				useremergecy.contactnumber = _PhoneNumber;
				string emercheck = UserEmergencyContactValidationForFriend(useremergecy);
				if (emercheck == "true")
				{
					JObject json = new JObject();
					json.Add("UserName", "");
					json.Add("MobileNumber", useremergecy.contactnumber);

					// The local checks stop early, in order, for a number already among emergency
					// contacts and for the user's own number, which is compared with
					// LoginDetailsFromDB[0].username.
					if (UserInfoDBServices.SelectexistingDetailsforEmergencybyPhoneNumber(_PhoneNumber).Count > 0)
					{
						this.ReportError("Member Exists in Your List");
					}
					else if (LoginDetailsFromDB[0].username == PhoneNumber)
					{
						this.ReportError("You can't add yourself");
					}
					else
					{
						string endurl = ApiConstants.VerifyMobileNo;
						string hsendurl = ApiConstants.VerifyHSMemberMobileNo;

						if (Utils.CheckInternet().Result)
						{
							UserPersonalDetailsList getuserdetails = new UserPersonalDetailsList();
							// Asks the membership endpoint about the number. The combined
							// condition below only reads entry [0] when the call succeeded and the
							// list is non-null and non-empty.
							getuserdetails = await GetUserLoginDetailsApiServices.GetUserDetailsAsyncAPIstatic(json, hsendurl);
							if (getuserdetails.IsSuccessful == true && getuserdetails.objHSMemVerifyDetails != null && (getuserdetails.objHSMemVerifyDetails.Count > 0 && getuserdetails.objHSMemVerifyDetails != null))
							{
								// Only a first membership entry with RoleID 1 goes on to the
								// personal-details request. Any other RoleID ends with the
								// rejection message at the bottom of this block.
								if (getuserdetails.objHSMemVerifyDetails[0].RoleID == 1)
								{
									if (Utils.CheckInternet().Result)
									{
										UserPersonalDetailsList getuser = new UserPersonalDetailsList();

										getuser = await GetUserLoginDetailsApiServices.GetUserPersonalDetailsAsyncFromAPIstatic(json, endurl);
										// A successful call with an empty objUserVerifyList falls
										// through without a message or navigation. The user stays
										// on this screen.
										if (getuser.IsSuccessful == true)
										{
											if (getuser.objUserVerifyList.Count > 0)
											{
												ApiConstants.Tabselected = 1;


												// The verified user's rows and their images are
												// stored locally, in a VerifyUserImages folder,
												// before the number is recorded in
												// MedicinesStaticFields and the validation screen is
												// shown.
												IFolder VerifyUserImages1 = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("VerifyUserImages");
												await UserInfoDBServices.InsertVerifyUserMobileNo(getuser, VerifyUserImages1);

												MedicinesStaticFields.Mobilenumber = getuser.objUserVerifyList[0].MobileNumber.ToString();
												this.userdetails = UserInfoDBServices.SelectUserDetails(getuser.objUserVerifyList[0].MobileNumber);
												ShowViewModel<ValidateMemberViewModel>();
											}
										}
										else
										{

											// A failed personal-details request in emergency mode
											// does not open the invite popup. It stores the
											// selected country id, keeps the emergency flag set,
											// clears any name and number picked from contacts,
											// saves the number in Nonnumber and opens the
											// new-friend screen.
											MedicinesStaticFields.CountryCode = CountrycodeSelected.id;
											this.ReportError("Not an HS Member!");
											ApiConstants.addfromEmergency = true;
											ApiConstants.PhNoFromConts = "";
											ApiConstants.NameFromConts = "";
											ApiConstants.Nonnumber = useremergecy.contactnumber;
											ShowViewModel<AddNewFriendViewModel>();
										}
										getuser = null;
									}
									else
									{
										this.ReportError("Please Check Internet...");
									}
								}
								else
								{
									this.ReportError("This Member Can't Be Add As A HS User");
								}
							}
							else
							{
								// A failed or empty membership answer skips the RoleID check and
								// goes straight to the personal-details request, with the same
								// outcomes as above.
								if (Utils.CheckInternet().Result)
								{
									string endurl1 = ApiConstants.VerifyMobileNo;
									UserPersonalDetailsList getuser = new UserPersonalDetailsList();
									getuser = await GetUserLoginDetailsApiServices.GetUserPersonalDetailsAsyncFromAPIstatic(json, endurl1);
									if (getuser.IsSuccessful == true)
									{
										if (getuser.objUserVerifyList.Count > 0)
										{
											ApiConstants.Tabselected = 1;


											IFolder VerifyUserImages1 = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("VerifyUserImages");
											await UserInfoDBServices.InsertVerifyUserMobileNo(getuser, VerifyUserImages1);

											MedicinesStaticFields.Mobilenumber = getuser.objUserVerifyList[0].MobileNumber.ToString();
											this.userdetails = UserInfoDBServices.SelectUserDetails(getuser.objUserVerifyList[0].MobileNumber);
											ShowViewModel<ValidateMemberViewModel>();
										}
									}
									else
									{

										MedicinesStaticFields.CountryCode = CountrycodeSelected.id;
										this.ReportError("Not an HS Member!");
										ApiConstants.addfromEmergency = true;
										ApiConstants.Nonnumber = useremergecy.contactnumber;
										ApiConstants.PhNoFromConts = "";
										ApiConstants.NameFromConts = "";
										ShowViewModel<AddNewFriendViewModel>();

									}
									getuser = null;
								}
								else
								{
									this.ReportError("Please Check Internet...");
								}
							}
						}
						else
						{
							this.ReportError("Please Check Internet...");
						}
					}
					json = null;

				}
				else
				{
					this.ReportError(emercheck);
				}
				useremergecy = null;
			}

			else
			{
				
				// Non-emergency mode. An empty string from ExistingMyConnectionsValidation means
				// the number is valid; any other text is shown as the error at the end of this
				// branch.
				var check = _PhoneNumber;
				myconnections connectionobj = new myconnections();
				connectionobj.contactnumber = _PhoneNumber;
				string str = RegistrationValidations.ExistingMyConnectionsValidation(connectionobj);

				if (str == "")
				{

					JObject json = new JObject();
					// hsjson carries the same fields as json and is posted to the membership
					// lookups in the emergency branch. The non-emergency branch posts json, which
					// carries the number.
					JObject hsjson = new JObject();
					hsjson.Add("UserName", "");
					hsjson.Add("MobileNumber", _PhoneNumber);
					json.Add("UserName", "");
					json.Add("MobileNumber", _PhoneNumber);

					// All the local lookups run before any check, and each one is keyed by the raw
					// _PhoneNumber. The checks after them run in order: existing connection,
					// pending connection, own number, then either the emergency option or a plain
					// add.
					List<myconnections> SelectmyconnectionsfromDB = UserInfoDBServices.SelectMyconnectionsbyPhoneNumber(_PhoneNumber);
					List<pendingconnections> SelectpendingconnectionsfromDB = UserInfoDBServices.SelectMypendingconnectionsbyPhoneNumber(_PhoneNumber);

					List<useremergencycontactdetails> latestconnectionfromDB = UserInfoDBServices.SelectexistingDetailsforEmergencybyPhoneNumber(_PhoneNumber);

					List<useremergencycontactdetails> emergencylistfromdb = UserInfoDBServices.getemergencyDetailsList_static();

					if (SelectmyconnectionsfromDB.Count > 0)
					{
						this.ReportError("Member Exists in Your List");
					}
					else if (SelectpendingconnectionsfromDB.Count > 0)
					{
						// Here no request is made. The submit button is hidden and the connect
						// button is shown, so the next tap runs MemberConnect for this same
						// number. The backing fields are written and the changes raised, which has
						// the same effect as using the setters.
						this.ReportError("Member Exists in Your Pending Connections please connect");

						_MemberSubmit = false;
						RaisePropertyChanged(() => MemberSubmit);
						_EXMemberConnect = true;
						RaisePropertyChanged(() => EXMemberConnect);
					}
					else if (LoginDetailsFromDB[0].username == _PhoneNumber)
					{
						this.ReportError("You can't add yourself");
					}
					else if (_IsEmergency)
					{
						// Checked again with a fresh query, and this check comes before the limit,
						// so a number already saved as an emergency contact gets its own message
						// even when the list is full.
						if (UserInfoDBServices.SelectexistingDetailsforEmergencybyPhoneNumber(_PhoneNumber).Count > 0)
						{

							this.ReportError("Member Exists in Your Emergency Contact List");
						}
						else if (emergencylistfromdb.Count > 0)
						{
							if (emergencylistfromdb.Count >= 5)
							{
								this.ReportError("Only Five Emergency Contacts Can Be Added");
							}
							else
							{
								string endurl = ApiConstants.VerifyMobileNo;
								string hsendurl = ApiConstants.VerifyHSMemberMobileNo;

								if (Utils.CheckInternet().Result)
								{
									UserPersonalDetailsList getuserdetails = new UserPersonalDetailsList();
									// The membership lookup posts hsjson, and the personal-details
									// request below posts json.
									getuserdetails = await GetUserLoginDetailsApiServices.GetUserDetailsAsyncAPIstatic(hsjson, hsendurl);
									if (getuserdetails.IsSuccessful == true && getuserdetails.objHSMemVerifyDetails != null && (getuserdetails.objHSMemVerifyDetails.Count > 0 && getuserdetails.objHSMemVerifyDetails != null))
									{
										if (getuserdetails.objHSMemVerifyDetails[0].RoleID == 1)
										{
											if (Utils.CheckInternet().Result)
											{
												// The emergency choice is copied to the static
												// ApiConstants.IsEmergency before the
												// personal-details request.
												ApiConstants.IsEmergency = _IsEmergency;
												UserPersonalDetailsList getuser = new UserPersonalDetailsList();
												if (Utils.CheckInternet().Result == true)
												{
													getuser = await GetUserLoginDetailsApiServices.GetUserPersonalDetailsAsyncFromAPIstatic(json, endurl);
													if (getuser.IsSuccessful == true)
													{
														if (getuser.objUserVerifyList.Count > 0)
														{
															ApiConstants.Tabselected = 1;


															IFolder VerifyUserImages1 = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("VerifyUserImages");
															await UserInfoDBServices.InsertVerifyUserMobileNo(getuser, VerifyUserImages1);

															MedicinesStaticFields.Mobilenumber = getuser.objUserVerifyList[0].MobileNumber;
															this.userdetails = UserInfoDBServices.SelectUserDetails(getuser.objUserVerifyList[0].MobileNumber);
															ShowViewModel<ValidateMemberViewModel>();
														}
													}
													else
													{
														// In this mode, a failed personal-details request
														// stores the number as Invite_ContactNo and opens
														// the invite popup, not the new-friend screen used
														// in emergency mode.
														ApiConstants.Invite_ContactNo = _PhoneNumber;
														ShowViewModel<popup_inviteViewModel>();
													}
													getuser = null;
												}
												else
												{
													this.ReportError("Please Check Internet...");
												}
											}
											else
											{
												this.ReportError("Please Check Internet...");
											}
										}
										else
										{
											// The first membership entry has a RoleID other than
											// 1, so the number cannot be added and no request
											// follows.
											this.ReportError("This Member Can't Be Add As A HS User");

										}
									}
									else
									{
										// A failed or empty membership answer goes straight to the
										// personal-details request, after another connectivity
										// check.
										if (Utils.CheckInternet().Result)
										{
											string endurl1 = ApiConstants.VerifyMobileNo;
											ApiConstants.IsEmergency = _IsEmergency;
											UserPersonalDetailsList getuser = new UserPersonalDetailsList();
											if (Utils.CheckInternet().Result == true)
											{
												getuser = await GetUserLoginDetailsApiServices.GetUserPersonalDetailsAsyncFromAPIstatic(json, endurl1);
												if (getuser.IsSuccessful == true)
												{
													if (getuser.objUserVerifyList.Count > 0)
													{
														ApiConstants.Tabselected = 1;


														IFolder VerifyUserImages1 = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("VerifyUserImages");
														await UserInfoDBServices.InsertVerifyUserMobileNo(getuser, VerifyUserImages1);

														MedicinesStaticFields.Mobilenumber = getuser.objUserVerifyList[0].MobileNumber;
														this.userdetails = UserInfoDBServices.SelectUserDetails(getuser.objUserVerifyList[0].MobileNumber);
														ShowViewModel<ValidateMemberViewModel>();
													}
												}
												else
												{
													ApiConstants.Invite_ContactNo = _PhoneNumber;
													ShowViewModel<popup_inviteViewModel>();
												}
												getuser = null;
											}
											else
											{
												this.ReportError("Please Check Internet...");
											}
										}
										else
										{
											this.ReportError("Please Check Internet...");
										}
									}
								}
								else
								{
									this.ReportError("Please Check Internet...");
								}
							}
						}
						else
						{
							// The zero-contacts case: the flow matches the branch above without
							// the limit check, so the first emergency contact is verified
							// directly.
							string endurl = ApiConstants.VerifyMobileNo;
							string hsendurl = ApiConstants.VerifyHSMemberMobileNo;

							if (Utils.CheckInternet().Result)
							{
								UserPersonalDetailsList getuserdetails = new UserPersonalDetailsList();
								getuserdetails = await GetUserLoginDetailsApiServices.GetUserDetailsAsyncAPIstatic(hsjson, hsendurl);
								if (getuserdetails.IsSuccessful == true && getuserdetails.objHSMemVerifyDetails != null && (getuserdetails.objHSMemVerifyDetails.Count > 0 && getuserdetails.objHSMemVerifyDetails != null))
								{
									if (getuserdetails.objHSMemVerifyDetails[0].RoleID == 1)
									{
										if (Utils.CheckInternet().Result)
										{
											ApiConstants.IsEmergency = _IsEmergency;
											UserPersonalDetailsList getuser = new UserPersonalDetailsList();
											if (Utils.CheckInternet().Result == true)
											{
												getuser = await GetUserLoginDetailsApiServices.GetUserPersonalDetailsAsyncFromAPIstatic(json, endurl);
												if (getuser.IsSuccessful == true)
												{
													if (getuser.objUserVerifyList.Count > 0)
													{
														ApiConstants.Tabselected = 1;


														IFolder VerifyUserImages1 = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("VerifyUserImages");
														await UserInfoDBServices.InsertVerifyUserMobileNo(getuser, VerifyUserImages1);

														MedicinesStaticFields.Mobilenumber = getuser.objUserVerifyList[0].MobileNumber;
														this.userdetails = UserInfoDBServices.SelectUserDetails(getuser.objUserVerifyList[0].MobileNumber);
														ShowViewModel<ValidateMemberViewModel>();
													}
												}
												else
												{
													ApiConstants.Invite_ContactNo = _PhoneNumber;
													ShowViewModel<popup_inviteViewModel>();
												}
												getuser = null;
											}
											else
											{
												this.ReportError("Please Check Internet...");
											}
										}
										else
										{
											this.ReportError("Please Check Internet...");
										}
									}
									else
									{
										this.ReportError("This Member Can't Be Add As A HS User");

									}
								}
								else
								{
									// This fallback has one connectivity check, not the two that
									// its sibling branches make. The outcomes are otherwise the
									// same.
									string endurl1 = ApiConstants.VerifyMobileNo;
									ApiConstants.IsEmergency = _IsEmergency;
									UserPersonalDetailsList getuser = new UserPersonalDetailsList();
									if (Utils.CheckInternet().Result == true)
									{
										getuser = await GetUserLoginDetailsApiServices.GetUserPersonalDetailsAsyncFromAPIstatic(json, endurl1);
										if (getuser.IsSuccessful == true)
										{
											if (getuser.objUserVerifyList.Count > 0)
											{
												ApiConstants.Tabselected = 1;


												IFolder VerifyUserImages1 = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("VerifyUserImages");
												await UserInfoDBServices.InsertVerifyUserMobileNo(getuser, VerifyUserImages1);

												MedicinesStaticFields.Mobilenumber = getuser.objUserVerifyList[0].MobileNumber;
												this.userdetails = UserInfoDBServices.SelectUserDetails(getuser.objUserVerifyList[0].MobileNumber);
												ShowViewModel<ValidateMemberViewModel>();
											}
										}
										else
										{
											ApiConstants.Invite_ContactNo = _PhoneNumber;
											ShowViewModel<popup_inviteViewModel>();
										}
										getuser = null;
									}
									else
									{
										this.ReportError("Please Check Internet...");
									}
								}
							}
							else
							{
								this.ReportError("Please Check Internet...");
							}
						}
					}
					else
					{
						// The plain add, used when IsEmergency is false: the same verification
						// chain, with json posted to both endpoints. The false IsEmergency value
						// is still copied to ApiConstants before the request.
						string endurl = ApiConstants.VerifyMobileNo;
						string hsendurl = ApiConstants.VerifyHSMemberMobileNo;

						if (Utils.CheckInternet().Result)
						{
							UserPersonalDetailsList getuserdetails = new UserPersonalDetailsList();
							getuserdetails = await GetUserLoginDetailsApiServices.GetUserDetailsAsyncAPIstatic(json, hsendurl);
							// As in the other branches, entry [0] is only read when the lookup
							// succeeded and returned a non-empty list.
							if (getuserdetails.IsSuccessful == true && getuserdetails.objHSMemVerifyDetails != null && (getuserdetails.objHSMemVerifyDetails.Count > 0 && getuserdetails.objHSMemVerifyDetails != null))
							{
								if (getuserdetails.objHSMemVerifyDetails[0].RoleID == 1)
								{
									if (Utils.CheckInternet().Result)
									{
										ApiConstants.IsEmergency = _IsEmergency;
										UserPersonalDetailsList getuser = new UserPersonalDetailsList();
										if (Utils.CheckInternet().Result == true)
										{
											getuser = await GetUserLoginDetailsApiServices.GetUserPersonalDetailsAsyncFromAPIstatic(json, endurl);
											if (getuser.IsSuccessful == true)
											{
												if (getuser.objUserVerifyList.Count > 0)
												{
													ApiConstants.Tabselected = 1;


													IFolder VerifyUserImages1 = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("VerifyUserImages");
													await UserInfoDBServices.InsertVerifyUserMobileNo(getuser, VerifyUserImages1);

													MedicinesStaticFields.Mobilenumber = getuser.objUserVerifyList[0].MobileNumber;
													this.userdetails = UserInfoDBServices.SelectUserDetails(getuser.objUserVerifyList[0].MobileNumber);
													ShowViewModel<ValidateMemberViewModel>();
												}
											}
											else
											{
												// A number unknown to the personal-details endpoint
												// is handed to the invite popup through the static
												// Invite_ContactNo.
												ApiConstants.Invite_ContactNo = _PhoneNumber;
												ShowViewModel<popup_inviteViewModel>();
											}
											getuser = null;
										}
										else
										{
											this.ReportError("Please Check Internet...");
										}

									}
									else
									{
										this.ReportError("Please Check Internet...");
									}

								}
								else
								{
									this.ReportError("This Member Can't Be Add As A HS User");
								}
							}
							else
							{
								if (Utils.CheckInternet().Result)
								{
									string endurl1 = ApiConstants.VerifyMobileNo;
									ApiConstants.IsEmergency = _IsEmergency;
									UserPersonalDetailsList getuser = new UserPersonalDetailsList();
									if (Utils.CheckInternet().Result == true)
									{
										getuser = await GetUserLoginDetailsApiServices.GetUserPersonalDetailsAsyncFromAPIstatic(json, endurl1);
										if (getuser.IsSuccessful == true)
										{
											if (getuser.objUserVerifyList.Count > 0)
											{
												ApiConstants.Tabselected = 1;


												IFolder VerifyUserImages1 = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("VerifyUserImages");
												await UserInfoDBServices.InsertVerifyUserMobileNo(getuser, VerifyUserImages1);

												MedicinesStaticFields.Mobilenumber = getuser.objUserVerifyList[0].MobileNumber;
												this.userdetails = UserInfoDBServices.SelectUserDetails(getuser.objUserVerifyList[0].MobileNumber);
												ShowViewModel<ValidateMemberViewModel>();
											}
										}
										else
										{
											ApiConstants.Invite_ContactNo = _PhoneNumber;
											ShowViewModel<popup_inviteViewModel>();
										}
										getuser = null;
									}
									else
									{
										this.ReportError("Please Check Internet...");
									}
								}
								else
								{
									this.ReportError("Please Check Internet...");
								}
							}
						}
						else
						{
							this.ReportError("Please Check Internet...");
						}
					}
					json = null;
				}

				else
				{
					this.ReportError(str);
				}
			}
		}

		/// <summary>
		/// Requests the user's connections with a constant RefreshDateTime. Any connections
		/// returned are stored locally with their images, any listed deletions are removed, and
		/// then the connections tab opens. When both lists come back null or empty, nothing is
		/// stored and the screen does not change.
		/// </summary>
		public async void GetConnectionsList()
		{
			string endurl = ApiConstants.GetConnectionsURL;

			Newtonsoft.Json.Linq.JObject json = new JObject();
			json.Add("UserId", LoginDetailsFromDB[0].userid);
			json.Add("RefreshDateTime", "2015-01-01");

			// Awaited before the try block. The null check inside the try handles an empty reply.
			MyConnectionsfromapi = await _userlogindetailsAPIservices.GetMyConnectionsFromApiAsync(json, endurl);
			try
			{
				if (MyConnectionsfromapi != null)
				{
					// Either a non-empty connection list or a non-empty delete list is enough to
					// continue. Each list is checked again separately below, so only the non-empty
					// one is acted on.
					if ((MyConnectionsfromapi != null && MyConnectionsfromapi.objConnectionsList != null && MyConnectionsfromapi.objConnectionsList.Count > 0) || (MyConnectionsfromapi.objDeletePatientList != null && MyConnectionsfromapi.objDeletePatientList.Count > 0))
					{

						if (MyConnectionsfromapi != null && MyConnectionsfromapi.objConnectionsList != null && MyConnectionsfromapi.objConnectionsList.Count > 0)
						{


							// Connections are inserted together with a MyConnectionBytesImages
							// folder, created or reused, where the insert can store their images.
							IFolder MyConnectionBytesImages = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("MyConnectionBytesImages");
							await _userlogindetailsDBservices.InsertMyConnections(MyConnectionsfromapi.objConnectionsList, MyConnectionBytesImages);
						}

						// Delete failures are caught here so the navigation to the connections tab
						// still runs.
						try
						{
							if (MyConnectionsfromapi.objDeletePatientList != null && MyConnectionsfromapi.objDeletePatientList.Count > 0)
							{
								DeleteUserList(MyConnectionsfromapi.objDeletePatientList);
							}
						}
						catch (Exception ex)
						{
							ex.Message.ToString();
						}

						ApiConstants.Tabselected = 1;
						ShowViewModel<ConnectionsViewModel>();
					}
				}





			}
			catch (Exception ex)
			{
				ex.Message.ToString();
			}
		}

		/// <summary>
		/// Runs one parameterized DELETE on the shared ApiConstants._gbconnection for each entry,
		/// binding its ConnectionId to the placeholder. An exception stops the remaining deletions
		/// and is caught here, so earlier deletes stay in effect and the caller is not told.
		/// </summary>
		public bool DeleteUserList(IList<ObjDeletePatientList> deletepatlist)
		{
			bool retvalue = false;

			try
			{
				for (int i = 0; i < deletepatlist.Count; i++)
				{
					string query1 = "Delete from myconnections " + "where connectionid = ? ";

					ApiConstants._gbconnection.Execute(query1, deletepatlist[i].ConnectionId);
				}
			}
			catch (Exception ex)
			{
				ex.Message.ToString();
			}
			return retvalue;
		}

		/// <summary>
		/// Resolves IErrorReporter from the Mvx container on every call. It carries success
		/// messages as well as errors.
		/// </summary>
		public void ReportError(string error)
		{
			Mvx.Resolve<IErrorReporter>().ReportError(error);
		}

		/// <summary>
		/// Builds the notification from _pendingconnectionslistFromDB[0] and LoginDetailsFromDB[0].
		/// Both callers pass that same first pending row, so that list must be loaded first. The
		/// tag is "U-" followed by the recipient id, so id 42 gives ["U-42"]. The sender name is
		/// ApiConstants.FirstName when it is non-empty and the login username otherwise.
		/// </summary>
		public async Task SendUserNotification(pendingconnections pendingconnFromDB)
		{
			JArray totaglist = new JArray();
			totaglist.Add("U-" + _pendingconnectionslistFromDB[0].connecteduserID);
			JObject json = new JObject();
			string endurl = ApiConstants.SendConnectionsNotification;
			json.Add("messagetype", "Connected");
			// ConnStatusId is 3 here, while the status update in the connect methods sends
			// ConnectionStatusId 1. The two fields go to different endpoints.
			json.Add("ConnStatusId", 3);
			json.Add("NotfRecvUserid", _pendingconnectionslistFromDB[0].connecteduserID);
			json.Add("LogUserid", _pendingconnectionslistFromDB[0].userId);
			json.Add("RoleID", LoginDetailsFromDB[0].roleid);
			if (ApiConstants.FirstName != null && ApiConstants.FirstName != "")
			{
				json.Add("LogUserName", ApiConstants.FirstName);
			}
			else
			{
				json.Add("LogUserName", LoginDetailsFromDB[0].username);
			}
			json.Add("to_tag", totaglist);
			await MedicineDeliveryApiServices.SendConnectionsNotification(json, endurl);
		}

		/// <summary>
		/// The awaitable form of EXMemberSubmit, with the same two modes, checks and navigation
		/// outcomes. One difference: in the non-emergency mode it posts the same json object to
		/// both the membership lookup and the personal-details request.
		/// </summary>
		public async Task<bool> EXMemberSubmitApi()
		{

			bool returnval = false;

			if (ApiConstants.addfromEmergency)
			{
				useremergencycontactdetails useremergecy = new useremergencycontactdetails();
				useremergecy.contactnumber = _PhoneNumber;
				// Same 10-character rule as EXMemberSubmit. Any other result is shown as-is at the
				// end of this branch.
				string emercheck = UserEmergencyContactValidationForFriend(useremergecy);
				if (emercheck == "true")
				{
					JObject json = new JObject();
					json.Add("UserName", "");
					json.Add("MobileNumber", useremergecy.contactnumber);

					// A duplicate emergency contact stops first. The self-check follows, comparing
					// the stored login username with the backing field, which holds the same value
					// as PhoneNumber.
					if (UserInfoDBServices.SelectexistingDetailsforEmergencybyPhoneNumber(_PhoneNumber).Count > 0)
					{
						this.ReportError("Member Exists in Your List");
					}
					else if (LoginDetailsFromDB[0].username == _PhoneNumber)
					{
						this.ReportError("You can't add yourself");
					}
					else
					{
						string endurl = ApiConstants.VerifyMobileNo;
						string hsendurl = ApiConstants.VerifyHSMemberMobileNo;

						if (Utils.CheckInternet().Result)
						{
							UserPersonalDetailsList getuserdetails = new UserPersonalDetailsList();
							// Same membership lookup and guard as the command version. RoleID 1
							// continues, and any other role is rejected.
							getuserdetails = await GetUserLoginDetailsApiServices.GetUserDetailsAsyncAPIstatic(json, hsendurl);
							if (getuserdetails.IsSuccessful == true && getuserdetails.objHSMemVerifyDetails != null && (getuserdetails.objHSMemVerifyDetails.Count > 0 && getuserdetails.objHSMemVerifyDetails != null))
							{
								if (getuserdetails.objHSMemVerifyDetails[0].RoleID == 1)
								{
									if (Utils.CheckInternet().Result)
									{
										UserPersonalDetailsList getuser = new UserPersonalDetailsList();

										getuser = await GetUserLoginDetailsApiServices.GetUserPersonalDetailsAsyncFromAPIstatic(json, endurl);
										if (getuser.IsSuccessful == true)
										{
											// A successful call with no entries falls through
											// without a message or navigation. The user stays on
											// this screen.
											if (getuser.objUserVerifyList.Count > 0)
											{
												ApiConstants.Tabselected = 1;


												IFolder VerifyUserImages1 = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("VerifyUserImages");
												await UserInfoDBServices.InsertVerifyUserMobileNo(getuser, VerifyUserImages1);

												MedicinesStaticFields.Mobilenumber = getuser.objUserVerifyList[0].MobileNumber.ToString();
												this.userdetails = UserInfoDBServices.SelectUserDetails(getuser.objUserVerifyList[0].MobileNumber);
												ShowViewModel<ValidateMemberViewModel>();
											}
										}
										else
										{

											// Emergency not-a-member outcome: stores the selected
											// country id, clears the picked contact fields, saves
											// the number in Nonnumber and opens the new-friend
											// screen.
											MedicinesStaticFields.CountryCode = CountrycodeSelected.id;
											this.ReportError("Not an HS Member!");
											ApiConstants.addfromEmergency = true;
											ApiConstants.PhNoFromConts = "";
											ApiConstants.NameFromConts = "";
											ApiConstants.Nonnumber = useremergecy.contactnumber;
											ShowViewModel<AddNewFriendViewModel>();
										}
										getuser = null;
									}
									else
									{
										this.ReportError("Please Check Internet...");
									}
								}
								else
								{
									this.ReportError("This Member Can't Be Add As A HS User");
								}
							}
							else
							{
								// A failed or empty membership answer goes straight to the
								// personal-details request.
								if (Utils.CheckInternet().Result)
								{
									string endurl1 = ApiConstants.VerifyMobileNo;
									UserPersonalDetailsList getuser = new UserPersonalDetailsList();
									getuser = await GetUserLoginDetailsApiServices.GetUserPersonalDetailsAsyncFromAPIstatic(json, endurl1);
									if (getuser.IsSuccessful == true)
									{
										if (getuser.objUserVerifyList.Count > 0)
										{
											ApiConstants.Tabselected = 1;


											IFolder VerifyUserImages1 = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("VerifyUserImages");
											await UserInfoDBServices.InsertVerifyUserMobileNo(getuser, VerifyUserImages1);

											MedicinesStaticFields.Mobilenumber = getuser.objUserVerifyList[0].MobileNumber.ToString();
											this.userdetails = UserInfoDBServices.SelectUserDetails(getuser.objUserVerifyList[0].MobileNumber);
											ShowViewModel<ValidateMemberViewModel>();
										}
									}
									else
									{

										MedicinesStaticFields.CountryCode = CountrycodeSelected.id;
										this.ReportError("Not an HS Member!");
										ApiConstants.addfromEmergency = true;
										ApiConstants.Nonnumber = useremergecy.contactnumber;
										ApiConstants.PhNoFromConts = "";
										ApiConstants.NameFromConts = "";
										ShowViewModel<AddNewFriendViewModel>();

									}
									getuser = null;
								}
								else
								{
									this.ReportError("Please Check Internet...");
								}
							}
						}
						else
						{
							this.ReportError("Please Check Internet...");
						}
					}
					json = null;

				}
				else
				{
					this.ReportError(emercheck);
				}
				useremergecy = null;
			}
			else
			{
				var check = _PhoneNumber;
				myconnections connectionobj = new myconnections();
				connectionobj.contactnumber = _PhoneNumber;
				// An empty string means the number passed validation. Any other text is shown at
				// the end of this branch.
				string str = RegistrationValidations.ExistingMyConnectionsValidation(connectionobj);

				if (str == "")
				{
					Newtonsoft.Json.Linq.JObject json = new JObject();
					json.Add("UserName", "");
					json.Add("MobileNumber", _PhoneNumber);

					List<myconnections> SelectmyconnectionsfromDB = UserInfoDBServices.SelectMyconnectionsbyPhoneNumber(_PhoneNumber);
					List<pendingconnections> SelectpendingconnectionsfromDB = UserInfoDBServices.SelectMypendingconnectionsbyPhoneNumber(_PhoneNumber);
					List<useremergencycontactdetails> latestconnectionfromDB = UserInfoDBServices.SelectexistingDetailsforEmergencybyPhoneNumber(_PhoneNumber);
					List<useremergencycontactdetails> emergencylistfromdb = UserInfoDBServices.getemergencyDetailsList_static();

					// Checks run in the same order as in EXMemberSubmit: existing connection,
					// pending connection, own number, then emergency or plain add.
					if (SelectmyconnectionsfromDB.Count > 0)
					{
						this.ReportError("Member Exists in Your List");
					}
					else if (SelectpendingconnectionsfromDB.Count > 0)
					{
						// Swaps the submit button for the connect button. The user then finishes
						// through the connect command, and no request is made here.
						this.ReportError("Member Exists in Your Pending Connections please connect");
						_MemberSubmit = false;
						RaisePropertyChanged(() => MemberSubmit);
						_EXMemberConnect = true;
						RaisePropertyChanged(() => EXMemberConnect);
					}
					else if (LoginDetailsFromDB[0].username == _PhoneNumber)
					{
						this.ReportError("You can't add yourself");
					}
					else if (_IsEmergency)
					{
						// A number already among emergency contacts is reported before the
						// five-contact limit is checked.
						if (UserInfoDBServices.SelectexistingDetailsforEmergencybyPhoneNumber(_PhoneNumber).Count > 0)
						{
							this.ReportError("Member Exists in Your Emergency Contact List");
						}
						else if (emergencylistfromdb.Count > 0)
						{
							// Same limit as the command version: 4 existing contacts continue, 5
							// or more are refused. With none, the else branch below runs without
							// this check.
							if (emergencylistfromdb.Count >= 5)
							{
								this.ReportError("Only Five Emergency Contacts Can Be Added");
							}
							else
							{
								string endurl = ApiConstants.VerifyMobileNo;
								string hsendurl = ApiConstants.VerifyHSMemberMobileNo;

								if (Utils.CheckInternet().Result)
								{
									UserPersonalDetailsList getuserdetails = new UserPersonalDetailsList();
									getuserdetails = await GetUserLoginDetailsApiServices.GetUserDetailsAsyncAPIstatic(json, hsendurl);
									if (getuserdetails.IsSuccessful == true && getuserdetails.objHSMemVerifyDetails != null && (getuserdetails.objHSMemVerifyDetails.Count > 0 && getuserdetails.objHSMemVerifyDetails != null))
									{
										if (getuserdetails.objHSMemVerifyDetails[0].RoleID == 1)
										{
											if (Utils.CheckInternet().Result)
											{
												// The emergency choice is copied to the static
												// ApiConstants.IsEmergency before the
												// personal-details request.
												ApiConstants.IsEmergency = _IsEmergency;
												UserPersonalDetailsList getuser = new UserPersonalDetailsList();
												if (Utils.CheckInternet().Result == true)
												{
													getuser = await GetUserLoginDetailsApiServices.GetUserPersonalDetailsAsyncFromAPIstatic(json, endurl);
													if (getuser.IsSuccessful == true)
													{
														if (getuser.objUserVerifyList.Count > 0)
														{
															ApiConstants.Tabselected = 1;


															IFolder VerifyUserImages1 = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("VerifyUserImages");
															await UserInfoDBServices.InsertVerifyUserMobileNo(getuser, VerifyUserImages1);

															MedicinesStaticFields.Mobilenumber = getuser.objUserVerifyList[0].MobileNumber;
															this.userdetails = UserInfoDBServices.SelectUserDetails(getuser.objUserVerifyList[0].MobileNumber);
															ShowViewModel<ValidateMemberViewModel>();
														}
													}
													else
													{
														// An unknown number is handed to the invite popup
														// through Invite_ContactNo.
														ApiConstants.Invite_ContactNo = _PhoneNumber;
														ShowViewModel<popup_inviteViewModel>();
													}
													getuser = null;
												}
												else
												{
													this.ReportError("Please Check Internet...");
												}
											}
											else
											{
												this.ReportError("Please Check Internet...");
											}
										}
										else
										{
											// A first membership entry with a RoleID other than 1
											// ends here.
											this.ReportError("This Member Can't Be Add As A HS User");

										}
									}
									else
									{
										if (Utils.CheckInternet().Result)
										{
											string endurl1 = ApiConstants.VerifyMobileNo;
											ApiConstants.IsEmergency = _IsEmergency;
											UserPersonalDetailsList getuser = new UserPersonalDetailsList();
											if (Utils.CheckInternet().Result == true)
											{
												getuser = await GetUserLoginDetailsApiServices.GetUserPersonalDetailsAsyncFromAPIstatic(json, endurl1);
												if (getuser.IsSuccessful == true)
												{
													if (getuser.objUserVerifyList.Count > 0)
													{
														ApiConstants.Tabselected = 1;


														IFolder VerifyUserImages1 = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("VerifyUserImages");
														await UserInfoDBServices.InsertVerifyUserMobileNo(getuser, VerifyUserImages1);

														MedicinesStaticFields.Mobilenumber = getuser.objUserVerifyList[0].MobileNumber;
														this.userdetails = UserInfoDBServices.SelectUserDetails(getuser.objUserVerifyList[0].MobileNumber);
														ShowViewModel<ValidateMemberViewModel>();
													}
												}
												else
												{
													ApiConstants.Invite_ContactNo = _PhoneNumber;
													ShowViewModel<popup_inviteViewModel>();
												}
												getuser = null;
											}
											else
											{
												this.ReportError("Please Check Internet...");
											}
										}
										else
										{
											this.ReportError("Please Check Internet...");
										}
									}
								}
								else
								{
									this.ReportError("Please Check Internet...");
								}
							}
						}
						else
						{
							// The zero-contacts case: the first emergency contact is verified
							// without the limit check.
							string endurl = ApiConstants.VerifyMobileNo;
							string hsendurl = ApiConstants.VerifyHSMemberMobileNo;

							if (Utils.CheckInternet().Result)
							{
								UserPersonalDetailsList getuserdetails = new UserPersonalDetailsList();
								getuserdetails = await GetUserLoginDetailsApiServices.GetUserDetailsAsyncAPIstatic(json, hsendurl);
								if (getuserdetails.IsSuccessful == true && getuserdetails.objHSMemVerifyDetails != null && (getuserdetails.objHSMemVerifyDetails.Count > 0 && getuserdetails.objHSMemVerifyDetails != null))
								{
									if (getuserdetails.objHSMemVerifyDetails[0].RoleID == 1)
									{
										if (Utils.CheckInternet().Result)
										{
											ApiConstants.IsEmergency = _IsEmergency;
											UserPersonalDetailsList getuser = new UserPersonalDetailsList();
											if (Utils.CheckInternet().Result == true)
											{
												getuser = await GetUserLoginDetailsApiServices.GetUserPersonalDetailsAsyncFromAPIstatic(json, endurl);
												if (getuser.IsSuccessful == true)
												{
													if (getuser.objUserVerifyList.Count > 0)
													{
														ApiConstants.Tabselected = 1;


														IFolder VerifyUserImages1 = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("VerifyUserImages");
														await UserInfoDBServices.InsertVerifyUserMobileNo(getuser, VerifyUserImages1);

														MedicinesStaticFields.Mobilenumber = getuser.objUserVerifyList[0].MobileNumber;
														this.userdetails = UserInfoDBServices.SelectUserDetails(getuser.objUserVerifyList[0].MobileNumber);
														ShowViewModel<ValidateMemberViewModel>();
													}
												}
												else
												{
													ApiConstants.Invite_ContactNo = _PhoneNumber;
													ShowViewModel<popup_inviteViewModel>();
												}
												getuser = null;
											}
											else
											{
												this.ReportError("Please Check Internet...");
											}
										}
										else
										{
											this.ReportError("Please Check Internet...");
										}
									}
									else
									{
										this.ReportError("This Member Can't Be Add As A HS User");

									}
								}
								else
								{
									string endurl1 = ApiConstants.VerifyMobileNo;
									ApiConstants.IsEmergency = _IsEmergency;
									UserPersonalDetailsList getuser = new UserPersonalDetailsList();
									if (Utils.CheckInternet().Result == true)
									{
										getuser = await GetUserLoginDetailsApiServices.GetUserPersonalDetailsAsyncFromAPIstatic(json, endurl1);
										if (getuser.IsSuccessful == true)
										{
											if (getuser.objUserVerifyList.Count > 0)
											{
												ApiConstants.Tabselected = 1;


												IFolder VerifyUserImages1 = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("VerifyUserImages");
												await UserInfoDBServices.InsertVerifyUserMobileNo(getuser, VerifyUserImages1);

												MedicinesStaticFields.Mobilenumber = getuser.objUserVerifyList[0].MobileNumber;
												this.userdetails = UserInfoDBServices.SelectUserDetails(getuser.objUserVerifyList[0].MobileNumber);
												ShowViewModel<ValidateMemberViewModel>();
											}
										}
										else
										{
											ApiConstants.Invite_ContactNo = _PhoneNumber;
											ShowViewModel<popup_inviteViewModel>();
										}
										getuser = null;
									}
									else
									{
										this.ReportError("Please Check Internet...");
									}
								}
							}
							else
							{
								this.ReportError("Please Check Internet...");
							}
						}
					}
					else
					{
						// The plain add, when IsEmergency is false: the same verification chain,
						// posting json to both endpoints.
						string endurl = ApiConstants.VerifyMobileNo;
						string hsendurl = ApiConstants.VerifyHSMemberMobileNo;

						if (Utils.CheckInternet().Result)
						{
							UserPersonalDetailsList getuserdetails = new UserPersonalDetailsList();
							getuserdetails = await GetUserLoginDetailsApiServices.GetUserDetailsAsyncAPIstatic(json, hsendurl);
							if (getuserdetails.IsSuccessful == true && getuserdetails.objHSMemVerifyDetails != null && (getuserdetails.objHSMemVerifyDetails.Count > 0 && getuserdetails.objHSMemVerifyDetails != null))
							{
								if (getuserdetails.objHSMemVerifyDetails[0].RoleID == 1)
								{
									if (Utils.CheckInternet().Result)
									{
										ApiConstants.IsEmergency = _IsEmergency;
										UserPersonalDetailsList getuser = new UserPersonalDetailsList();
										if (Utils.CheckInternet().Result == true)
										{
											getuser = await GetUserLoginDetailsApiServices.GetUserPersonalDetailsAsyncFromAPIstatic(json, endurl);
											if (getuser.IsSuccessful == true)
											{
												if (getuser.objUserVerifyList.Count > 0)
												{
													ApiConstants.Tabselected = 1;


													IFolder VerifyUserImages1 = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("VerifyUserImages");
													await UserInfoDBServices.InsertVerifyUserMobileNo(getuser, VerifyUserImages1);

													MedicinesStaticFields.Mobilenumber = getuser.objUserVerifyList[0].MobileNumber;
													this.userdetails = UserInfoDBServices.SelectUserDetails(getuser.objUserVerifyList[0].MobileNumber);
													ShowViewModel<ValidateMemberViewModel>();
												}
											}
											else
											{
												ApiConstants.Invite_ContactNo = _PhoneNumber;
												ShowViewModel<popup_inviteViewModel>();
											}
											getuser = null;
										}
										else
										{
											this.ReportError("Please Check Internet...");
										}
									}
									else
									{
										this.ReportError("Please Check Internet...");
									}
								}
								else
								{
									// The rejection for a RoleID other than 1 in the plain-add
									// path.
									this.ReportError("This Member Can't Be Add As A HS User");

								}
							}
							else
							{
								if (Utils.CheckInternet().Result)
								{
									string endurl1 = ApiConstants.VerifyMobileNo;
									ApiConstants.IsEmergency = _IsEmergency;
									UserPersonalDetailsList getuser = new UserPersonalDetailsList();
									if (Utils.CheckInternet().Result == true)
									{
										getuser = await GetUserLoginDetailsApiServices.GetUserPersonalDetailsAsyncFromAPIstatic(json, endurl1);
										if (getuser.IsSuccessful == true)
										{
											if (getuser.objUserVerifyList.Count > 0)
											{
												ApiConstants.Tabselected = 1;


												IFolder VerifyUserImages1 = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("VerifyUserImages");
												await UserInfoDBServices.InsertVerifyUserMobileNo(getuser, VerifyUserImages1);

												MedicinesStaticFields.Mobilenumber = getuser.objUserVerifyList[0].MobileNumber;
												this.userdetails = UserInfoDBServices.SelectUserDetails(getuser.objUserVerifyList[0].MobileNumber);
												ShowViewModel<ValidateMemberViewModel>();
											}
										}
										else
										{
											ApiConstants.Invite_ContactNo = _PhoneNumber;
											ShowViewModel<popup_inviteViewModel>();
										}
										getuser = null;
									}
									else
									{
										this.ReportError("Please Check Internet...");
									}
								}
								else
								{
									this.ReportError("Please Check Internet...");
								}
							}
						}
						else
						{
							this.ReportError("Please Check Internet...");
						}
					}
					json = null;
				}
				else
				{
					// Shows the text returned by ExistingMyConnectionsValidation when the number
					// fails it.
					this.ReportError(str);
				}
			}
			return returnval;
		}


	}
}
