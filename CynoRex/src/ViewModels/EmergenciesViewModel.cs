/*
 * Emergency hub screen logic: it loads the stored login rows, keeps the device coordinates in
 * bindable Latitude and Longitude, and exposes commands that refresh those coordinates before
 * opening the doctors or contacts screens. Two sync methods ask the web API for emergency contacts
 * and linked doctors changed since a stored refresh date, write the results to the local database,
 * and then move that date forward. SendSms posts the last known coordinates with the user id.
 * LoginDetailsFromDB is filled in the constructor, and the doctor sync and SendSms both read its
 * first row.
 */
using System;
using System.Windows.Input;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using System.Threading.Tasks;
using System.Collections.Generic;
using CynoRex.Services.DataBase.Tables;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Net.Http;
using CynoRex.Models.WebApiModelAsync;
using PCLStorage;
using MvvmCross.Plugins.Location;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.PCLUtils;
using CynoRex.Services.WebApi;
using CynoRex.Services.WebApi.WebApiInterfaces;
using CynoRex.Services.DataBase.DBServices;

namespace CynoRex.ViewModels
{
	public class EmergenciesViewModel : MvxViewModel
	{
		private MvxCommand _goBackToHome;
		private MvxCommand _GoCallDoctors;
		private MvxCommand _GoCallMyContacts;
		private MvxCommand _GoCallAmbulance;
		private MvxCommand _GoCallHospital;

		//LatLng Properties
		private double _latitude;
		private double _longitude;

		/// <summary>
		/// Filled by GetLoginDetails during construction; only element 0 is read, as the logged-in
		/// user.
		/// </summary>
		public List<userlogindetails> LoginDetailsFromDB = new List<userlogindetails>();

		readonly IUserInfoDBServices _userInfoDetailsDBservices;
		readonly ILastRefreshDBServices _lastrefreshDBServices;
		/// <summary>
		/// Shared by the constructor, generateGEOLatLng and OnNewLocation; each start is paired
		/// with a Stop, either directly or on the first fix.
		/// </summary>
		readonly IMvxLocationWatcher _watcher;
		readonly IDoctorInfoApiServices _userDoctorInfoApiservices;   // for UserDoctors from api                 
		readonly IUserDoctorDBServices _userDoctorInfoDBservices;     //  FOR dbservices for user doctors

		public EmergenciesViewModel(IUserInfoDBServices userInfoDetailsDBservices,
            IMvxLocationWatcher watcher, ILastRefreshDBServices lastrefreshDBServices, 
            IDoctorInfoApiServices userdoctorapiservices, IUserDoctorDBServices userdoctordbservices)

		{
			_userInfoDetailsDBservices = userInfoDetailsDBservices;
			_lastrefreshDBServices = lastrefreshDBServices;
			_userDoctorInfoApiservices = userdoctorapiservices;
			_userDoctorInfoDBservices = userdoctordbservices;
			// Runs before the watcher is assigned, so an exception from the login query ends
			// construction before any location work starts.
			GetLoginDetails();

			_watcher = watcher;
			try
			{
				// The watcher is started and stopped at once; any exception it throws is caught
				// and dropped, so a location failure does not stop construction.
				_watcher.Start(new MvxLocationOptions(), OnNewLocation, OnError);
				_watcher.Stop();
			}
			catch (Exception ex)
			{
				ex.Message.ToString();
			}

		}

		public ICommand HomeCommand
		{
			get
			{
				// Created on the first get and reused, so every binding receives the same command
				// instance; the other command properties follow the same pattern.
				this._goBackToHome = _goBackToHome ?? new MvxCommand(GoToHome);
				return this._goBackToHome;
			}
		}

		public void GoToHome()
		{
			ShowViewModel<Base.MainViewModel>();
		}

		public ICommand CallDoctorsCommand
		{
			get
			{
				_GoCallDoctors = _GoCallDoctors ?? new MvxCommand(CallDoctors);
				return _GoCallDoctors;
			}
		}
		void CallDoctors()
		{
			generateGEOLatLng();
			ShowViewModel<EmergyUserDoctorsViewModel>();
		}

		public ICommand CallEmergencyCommand
		{
			get
			{
				_GoCallMyContacts = _GoCallMyContacts ?? new MvxCommand(mycontacts);
				return _GoCallMyContacts;
			}
		}

		void mycontacts()
		{
			generateGEOLatLng();
			ShowViewModel<EmergyUContactsViewModel>();
		}

		public ICommand CallAmbulanceCommand
		{
			get
			{
				_GoCallAmbulance = _GoCallAmbulance ?? new MvxCommand(CallAmbulance);
				return _GoCallAmbulance;
			}
		}
		/// <summary>
		/// Only refreshes the coordinates and opens no screen; CallHospital does the same.
		/// </summary>
		void CallAmbulance()
		{
			generateGEOLatLng();
		}
		public ICommand CallHospitalCommand
		{
			get
			{
				_GoCallHospital = _GoCallHospital ?? new MvxCommand(CallHospital);
				return _GoCallHospital;
			}
		}
		void CallHospital()
		{
			generateGEOLatLng();
		}
		//LatLng Properties
		public double Latitude
		{
			get { return _latitude; }
			set
			{
				_latitude = value;
				RaisePropertyChanged(() => Latitude);
			}
		}
		public double Longitude
		{
			get { return _longitude; }
			set
			{
				_longitude = value;
				RaisePropertyChanged(() => Longitude);
			}
		}

		/// <summary>
		/// Returns true only when contacts were received and inserted; no connection, an empty
		/// reply or any exception inside the try gives false.
		/// </summary>
		public async Task<bool> GetEmergencyContactListAsync()
		{
			bool insertresult = false;
			//EmergencyContacts
			List<userlogindetails> objlogindetails = _userInfoDetailsDBservices.GetUserLoginDetailsfromDB();

			// API'S Variables
			JObject RequestsendDatajson = new JObject();
			// These lookups run outside the try, so an empty login table or a missing refresh row
			// for api id 155 ends the task with an exception instead of false.
			RequestsendDatajson.Add("UserID", objlogindetails[0].userid);
			RequestsendDatajson.Add("RefreshDateTime", _lastrefreshDBServices.SelectWithApiID(155)[0].lastupdateddate);

			string apiurlname = ApiConstants.GetEmergencyContacts;

			try
			{
				// Blocks on the connectivity check instead of awaiting it.
				bool response = Utils.CheckInternet().Result;
				if (response)
				{
					UserPersonalDetailsList listuserdetailsfromApi = await Services.WebApi.WebApiServices.GetUserLoginDetailsApiServices.GetUserPersonalDetailsFromAPISta(RequestsendDatajson, apiurlname);
					// A null reply throws here and is caught as false; an empty list returns false
					// and leaves the refresh date unchanged.
					if (listuserdetailsfromApi.objEmergencyContactDetails.Count > 0)
					{
						lastrefreshapi lastrefreshtable = new lastrefreshapi();
						lastrefreshtable.apiname = _lastrefreshDBServices.SelectWithApiID(155)[0].apiname;
						lastrefreshtable.id = _lastrefreshDBServices.SelectWithApiID(155)[0].id;
						// The new refresh date is taken from the first contact returned, and is
						// saved only after the contacts are inserted successfully.
						lastrefreshtable.lastupdateddate = listuserdetailsfromApi.objEmergencyContactDetails[0].RefreshDateTime;

						// If the insert reports failure, the old date is kept, so the next call
						// asks again for the same range.
						insertresult = _userInfoDetailsDBservices.InsertUserEmergencyContactDetailsforAsync(listuserdetailsfromApi.objEmergencyContactDetails.ToList());
						if (insertresult)
							_lastrefreshDBServices.UpdateLastRefresh(lastrefreshtable);
					}

				}
				else
				{
					insertresult = false;
					ReportError("Please Check Internet...");
				}

			}
			catch (Exception ex)
			{
				insertresult = false;
				ex.Message.ToString();
			}
			return insertresult;
		}

        /// <summary>
        /// Calls the static list loader and discards its result; no property of this class is set.
        /// </summary>
        public void GetEmergencyContactDataFromDB()
        {
            UserInfoDBServices.getemergencyDetailsList_static();
        }



		#region MYDOCTORS --> FROM WEP AND SET TO LIST AND DOWNLOA 
		/// <summary>
		/// Returns true once a reply with at least one profile or one deletion has been processed;
		/// an empty reply, no connection or any failure gives false.
		/// </summary>
		public async Task<bool> GetConnectedDoctorList()
		{
			string apiurl = ApiConstants.GetMyDoctorListbyUserID;
			JObject requestjson = new JObject();
			// The list it loads is not stored here; its call order has no effect on the request
			// below.
			GetMyDoctorsListDb();  //GETLIST FROM DB


			bool result = false;

			try
			{
				// Inside the try, so an empty login list is caught by the outer handler and yields
				// false.
				requestjson.Add("UserId", LoginDetailsFromDB[0].userid); // logged user id
				requestjson.Add("languagetype", "English");
				requestjson.Add("RefreshDateTime", _lastrefreshDBServices.SelectWithApiID(122)[0].lastupdateddate);

				bool response = Utils.CheckInternet().Result;
				if (response)
				{
					try
					{
						var MyDoctorsfromapi = await _userDoctorInfoApiservices.GetUserMyDoctorListDetailsfromapiAsync(requestjson, apiurl);
						// Reads: not null and ((profiles not null and > 0) or (deletes not null
						// and > 0)); each null check runs before its Count call.
						if (MyDoctorsfromapi != null && ((MyDoctorsfromapi.objDoctorProfileList != null && MyDoctorsfromapi.objDoctorProfileList.Count > 0) ||
						   (MyDoctorsfromapi.objDeleteDoctorList != null && MyDoctorsfromapi.objDeleteDoctorList.Count > 0)))
						{
							//update refresh token
							lastrefreshapi lastrefreshtable = new lastrefreshapi();
							lastrefreshtable.apiname = _lastrefreshDBServices.SelectWithApiID(122)[0].apiname;
							lastrefreshtable.id = _lastrefreshDBServices.SelectWithApiID(122)[0].id;
							// The folder is created before inserting because the insert is given
							// it to hold the doctors' pictures.
							IFolder folder = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("userDoctorspicFolder");  // path for doctorpics storage
							// Runs whenever the reply holds a profile list, even when only
							// deletions came back.
							if (MyDoctorsfromapi.objDoctorProfileList != null)
								await _userDoctorInfoDBservices.InsertUserDoctorDetailsforAsync(MyDoctorsfromapi.objDoctorProfileList, folder);

							// The refresh date is advanced only when profiles came back and were
							// inserted; a reply with deletions only keeps the old date.
							if (MyDoctorsfromapi.objDoctorProfileList != null && MyDoctorsfromapi.objDoctorProfileList.Count > 0)
							{
								lastrefreshtable.lastupdateddate = MyDoctorsfromapi.objDoctorProfileList[0].RefreshDateTime;
								_lastrefreshDBServices.UpdateLastRefresh(lastrefreshtable);

							}

							try
							{
								if (MyDoctorsfromapi.objDeleteDoctorList != null && MyDoctorsfromapi.objDeleteDoctorList.Count > 0)
								{
									DeleteDoctorList(MyDoctorsfromapi.objDeleteDoctorList);

								}

							}
							catch (Exception ex)
							{
								ex.Message.ToString();
							}
							// Set even if a deletion failed, because DeleteDoctorList catches its
							// own errors.
							result = true;          // return true IF WE GET RECORDS
						}
					}
					catch (Exception ex)
					{
						result = false;
					}
				}
				else
				{
					result = false;
					ReportError("Please Check Internet...");
				}
			}
			catch (Exception ex)
			{
				result = false;         //      IF ANY EXCEPTION AND NOTIFICATION
			}

			return result;
		}




		/// <summary>
		/// Deletes each listed doctor row one at a time; a failure on one row is swallowed and the
		/// loop continues with the next. The caller does not read the returned value.
		/// </summary>
		public bool DeleteDoctorList(IList<ObjDeleteDoctorList> deletedoclist)
		{
			bool bresult = false;
			try
			{

				for (int i = 0; i < deletedoclist.Count; i++)
				{
					try
					{
						string taskqry = "Delete from userdoctorlist where doctorid = ?";
						// The doctor id is bound to the "?" parameter on the shared connection
						// instead of being written into the SQL text.
						ApiConstants._gbconnection.Execute(taskqry, deletedoclist[i].DoctorID);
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
			return bresult;
		}

        public void GetMyDoctorsListDb()
        {
            UserDoctorDBServices.getuserdoctorlistfromDBV();
        }

		#endregion

		private void OnNewLocation(MvxGeoLocation location)
		{
			if (location != null)
			{
				Latitude = location.Coordinates.Latitude;
				Longitude = location.Coordinates.Longitude;
				// A watcher that generateGEOLatLng left running for want of a fix stops at the first one.
				_watcher.Stop();
			}
		}

		private void OnError(MvxLocationError error)
		{
			Mvx.Error("Seen location error {0}", error.Code);
		}



		/// <summary>
		/// Starts the watcher and reads CurrentLocation directly. If there is no fix yet, the first
		/// read throws, the catch tries the same read again, and Stop is skipped, so the watcher
		/// keeps running until OnNewLocation stops it.
		/// </summary>
		public void generateGEOLatLng()
		{
			try
			{
				_watcher.Start(new MvxLocationOptions(), OnNewLocation, OnError);

				Latitude = _watcher.CurrentLocation.Coordinates.Latitude;
				Longitude = _watcher.CurrentLocation.Coordinates.Longitude;

				// The setters already raise these notifications, so bound views are told twice.
				RaisePropertyChanged(() => Latitude);
				RaisePropertyChanged(() => Longitude);

				_watcher.Stop();
			}
			catch (Exception ex)
			{
				ex.Message.ToString();
				try
				{
					Latitude = _watcher.CurrentLocation.Coordinates.Latitude;
					Longitude = _watcher.CurrentLocation.Coordinates.Longitude;

					RaisePropertyChanged(() => Latitude);
					RaisePropertyChanged(() => Longitude);
				}
				catch (Exception ex1)
				{
					ex1.Message.ToString();
				}
			}
		}

		// to send sms
		public async void SendSms()
		{
			string weblocurl = ApiConstants.SendSMSForEmergencyContacts;
			JObject Requestjson = new JObject();
			Requestjson.Add("Latitude", Latitude);
			Requestjson.Add("Longitude", Longitude);
			// Throws if no login row was loaded.
			Requestjson.Add("UserID", LoginDetailsFromDB[0].userid);

			bool response2 = Utils.CheckInternet().Result;
			if (response2)
			{
				await CommonMethods.SaveNewThread_Post_ForwardDetails(Requestjson, weblocurl);
			}
			else
			{
				ReportError("Please Check Internet...");
			}

		}

		public void GetLoginDetails()
		{
			LoginDetailsFromDB = _userInfoDetailsDBservices.GetUserLoginDetailsfromDB();
		}
		/// <summary>
		/// Resolves the reporter on every call rather than holding it, so a registered
		/// IErrorReporter must exist whenever an error is shown.
		/// </summary>
		public void ReportError(string error)
		{
			Mvx.Resolve<IErrorReporter>().ReportError(error);
		}
	}
}
