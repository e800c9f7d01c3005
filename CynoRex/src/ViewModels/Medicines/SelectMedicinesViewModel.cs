/*
 * Drives a screen where the user either picks one stored prescription or builds a list of
 * over-the-counter (OTC) medicines, and then moves on to pharmacy selection. Most selection state
 * sits in static ApiConstants fields such as MyMedicineId, Temp_OTC, Temp_OTCDetails and
 * IsWithPrescription, so other screens read and reset the same values. Construction loads login
 * details and starts loading the active prescription list from the local database.
 * GetMyPrescriptionsAsync asks a web API for changes, stores them, applies its delete and update
 * lists with direct SQL, and reloads the list. OTC deletion takes two steps: a GoOTCMessenger
 * message reaches DeleteOTCClickCommand, which records the item and raises the static FabClickDone
 * event, and DeleteOTCMedicine later removes the recorded item and rebinds the list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using CynoRex.Models.WebApiModelAsync;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.WebApi.WebApiInterfaces;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using CynoRex.ViewModels.Base;
using CynoRex.Messengers;
using CynoRex.ViewModels.Prescriptions;
using MvvmCross.Plugins.Location;

namespace CynoRex.ViewModels.Medicines
{
	/// <summary>
	/// Apart from its own lists, the state it reads and writes is static ApiConstants data, so
	/// every instance and every other screen sees the same selection and OTC list.
	/// </summary>
	public class SelectMedicinesViewModel : MvxViewModel, INotifyPropertyChanged
	{
		#region Propertychanged and Messager Declaration

		/// <summary>
		/// Carries only GoOTCMessenger messages (OTC delete requests); the
		/// RadiobuttnoClickMessenger messages go through _messengerdelete.
		/// </summary>
		private readonly IMvxMessenger _messenger;
		private readonly IMvxMessenger _messengerdelete;
		public IUserDoctorDBServices _UserDoctorDbServices;
	    /// <summary>
	    /// Reused for each item inside GetOTCBinding, so after a rebind it holds only the UOM rows
	    /// of the last item looked up.
	    /// </summary>
	    private List<medicineuommasters> _getMyotcUOMListfromDBList = new List<medicineuommasters>();

		/// <summary>
		/// GetMyPrescriptionsAsync reads element [0] of this list outside any try, so an empty
		/// login table throws there.
		/// </summary>
		private List<userlogindetails> logindetails = new List<userlogindetails>();
		private readonly IUserInfoDBServices _userinfodbservices;
		private IDoctorInfoApiServices _iDoctorInfoApiServices;
		private readonly ILastRefreshDBServices _lastrefreshDBServices;
        /// <summary>
        /// Replaced on each online refresh; the five lists it carries decide which store, delete
        /// and update steps run.
        /// </summary>
        public GetMyMedicinesPrescriptionListModel MyMedicinePrescriptionfromapi = new GetMyMedicinesPrescriptionListModel();
        /// <summary>
        /// Set by DeleteOTCClickCommand, but DeleteOTCMedicine works from
        /// ApiConstants.Temp_OTCDetails instead.
        /// </summary>
        public medicineotctable OTCObjtoDelete;
		#endregion

		#region messenger subscription

		/// <summary>
		/// MvvmCross messenger subscriptions are held weakly by default and last only while their
		/// token is referenced, so these fields keep the handlers alive.
		/// </summary>
		private MvxSubscriptionToken _tokenDeletenow;
		private MvxSubscriptionToken _radioclick;

		#endregion


		#region Constructor

		/// <summary>
		/// Message subscriptions are not made here; MessengerMethod creates them.
		/// GetPrescriptionList is started without being awaited, so the list can arrive after the
		/// constructor returns, and its own MyPresList notification refreshes the bindings.
		/// </summary>
		public SelectMedicinesViewModel(IUserInfoDBServices userinfodbservices, IMvxMessenger messenger, IMvxMessenger messengerdelete, IUserDoctorDBServices UserDoctorDbServices,ILastRefreshDBServices lastrefreshDBServices, IDoctorInfoApiServices iDoctorInfoApiServices)
		{
			_UserDoctorDbServices = UserDoctorDbServices;
			_userinfodbservices = userinfodbservices;
		    _lastrefreshDBServices = lastrefreshDBServices;
			_iDoctorInfoApiServices = iDoctorInfoApiServices;
		    // Readonly fields are still null at this point in the constructor, so both checks
		    // always pass and both messengers get assigned.
		    if (_messenger == null)
		    {
		        _messenger = messenger;
		    }

		    if (_messengerdelete == null)
		    {
		        _messengerdelete = messengerdelete;
		    }
			_FetchDataVisible = false;
			RaisePropertyChanged(() => FetchDataVisible);
			// The login rows are read once here and again at the start of every
			// GetMyPrescriptionsAsync call.
			logindetails = _userinfodbservices.GetUserLoginDetailsfromDB();
		    GetPrescriptionList();
		}

		/// <summary>
		/// Drops this instance's existing subscriptions and then subscribes again, so calling it
		/// more than once (DeleteOTCMedicine does) does not stack duplicate handlers.
		/// </summary>
		public void MessengerMethod()
		{
			try
			{
				if (_tokenDeletenow != null)
				{
					_messenger.Unsubscribe<GoOTCMessenger>(_tokenDeletenow);
				}
				_tokenDeletenow = null;
			}
			catch (Exception dbex)
			{
				// Failures are swallowed so that a failed unsubscribe does not stop the
				// resubscribe steps below.
				dbex.Message.ToString();
			}
            try
            {
                if (_radioclick != null)
                {
                    _messengerdelete.Unsubscribe<RadiobuttnoClickMessenger>(_radioclick);
                }
                _radioclick = null;
            }
            catch (Exception dbex)
            {
                dbex.Message.ToString();
            }
			// Counts GoOTCMessenger subscriptions across the whole messenger, not just this
			// instance. This instance takes the delete handler only when no subscriber exists at
			// all.
			if (_messenger.CountSubscriptionsFor<GoOTCMessenger>() < 1)
			{
				_tokenDeletenow = _messenger.Subscribe<GoOTCMessenger>(message => { DeleteOTCClickCommand.Execute(message.OTCDetails); });
			}
			else
			{
				// When a subscriber already exists, the new subscription is removed at once and
				// the token stays null. For example, with a count of 1, this instance ends up with
				// no delete handler.
				_messenger.Unsubscribe<GoOTCMessenger>(_messenger.Subscribe<GoOTCMessenger>(message => { DeleteOTCClickCommand.Execute(message.OTCDetails); }));
				_tokenDeletenow = null;
			}
            // Unlike the delete handler, the radio-button subscription is made on every call, with
            // no count check.
            _radioclick = _messengerdelete.Subscribe<RadiobuttnoClickMessenger>(message => { RadioButtonCheckCommand.Execute(message.RadioButtonClick); });
        }
		#endregion

		#region Command

        private MvxCommand<medicineotctable> _DeleteOTCClickCommand;
		/// <summary>
		/// Only items with MedicineOTCID above 0 are handled; 0 or negative ids are ignored. A null
		/// item fails at the id check, which sits outside the try. The item is not removed here: it
		/// is recorded and FabClickDone is raised, and removal happens later in DeleteOTCMedicine.
		/// </summary>
		public ICommand DeleteOTCClickCommand
		{
			get
			{
				_DeleteOTCClickCommand = _DeleteOTCClickCommand ?? new MvxCommand<medicineotctable>((itemvalue) =>
				{
				    if (itemvalue.MedicineOTCID > 0)
				    {
						try
						{
							OTCObjtoDelete = itemvalue;
                            // DeleteOTCMedicine reads this static copy, not OTCObjtoDelete.
                            ApiConstants.Temp_OTCDetails = itemvalue;

                            OnFabClickDone();

                        }
						catch (Exception ex)
						{
							ex.Message.ToString();
						}


					}
				});
				return _DeleteOTCClickCommand;
			}

		}

		/// <summary>
		/// Removes ApiConstants.Temp_OTCDetails from Temp_OTC, rebuilds MyOTCList, renews the
		/// subscriptions and shows a toast. The return value of List.Remove is ignored, so the
		/// method returns true even when the item was not in the list. It returns false only when
		/// Temp_OTCDetails is null or a step throws, for example when Temp_OTC is null.
		/// </summary>
		public bool DeleteOTCMedicine()
		{
			bool result = false;
			try
			{
				if (ApiConstants.Temp_OTCDetails != null)
				{
					// IsDelete is cleared on the removed object itself; GetOTCBinding sets it back
					// to true for every item that stays listed.
					ApiConstants.Temp_OTCDetails.IsDelete = false;
					ApiConstants.Temp_OTC.Remove(ApiConstants.Temp_OTCDetails);
					GetOTCBinding();
					MessengerMethod();
					ToastMessage("Medicine Deleted Successfully...");
					result = true;
				}
			}
			catch (Exception ex)
			{
				result = false;
				ex.Message.ToString();
			}

			return result;


		}

        public delegate void FabClickDoneEvent(object sender, EventArgs args);

        /// <summary>
        /// Static, so handlers attached through any instance receive events raised by every
        /// instance, and they stay referenced until they detach.
        /// </summary>
        public static event FabClickDoneEvent FabClickDone;

        protected virtual void OnFabClickDone()
        {
            FabClickDone?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Replaces the shared prescription list with the rows stored for
        /// ApiConstants.MyMedicineId. It then marks each row's problem text as visible or hidden,
        /// and notifies MyPresList, whose getter also re-marks the selected radio button.
        /// </summary>
        public bool GetPresSelectedListDb()
        {
            bool result = false;
            try
            {
                _MyPrescriptionList = UserDoctorDBServices.GetmedicineprescriptionDB(ApiConstants.MyMedicineId);
                foreach (var _MyPrescriptionData in _MyPrescriptionList)
                {
                    // The literal text "null" is treated as missing, just like null or an empty
                    // string.
                    if (_MyPrescriptionData.ProblemDetails != null && _MyPrescriptionData.ProblemDetails != "" && _MyPrescriptionData.ProblemDetails != "null")
                    {
                        _MyPrescriptionData.IsProbDetaVisible = true;
                    }
                    else
                    {
                        _MyPrescriptionData.IsProbDetaVisible = false;
                    }
                }
                RaisePropertyChanged(() => MyPresList);
                result = true;

            }
            catch (Exception ex)
            {
                result = false;
                ex.Message.ToString();
            }

            return result;


        }
        #endregion

        #region Add New Precription
        private MvxCommand _AddPrescription;

		public ICommand AddPrescription
		{
			get
			{
				_AddPrescription = _AddPrescription ?? new MvxCommand(GoToAddNewPrescription);
				return _AddPrescription;
			}
		}

		/// <summary>
		/// Clears all static upload-prescription fields and lists so that the add screen opens
		/// empty. The Clear calls need those static lists to be non-null.
		/// </summary>
		public void GoToAddNewPrescription()
		{
			ApiConstants.MyReportsDoctorID = 0;
			ApiConstants.UploadPrescriptionDoctorID = 0;
			ApiConstants.UploadPrescriptionDoctorDateFormate = "";
			ApiConstants.UploadPrescriptionDoctorName = "";
			ApiConstants.UploadPrescriptionDoctorDate = "";
			ApiConstants.UploadPrescriptionHospitalName = "";
			ApiConstants.UploadPrescriptionRemarks = "";
			ApiConstants.EditDoctorIdforPres = 0;
			ApiConstants.EditDoctorIdforPresAfterEdited = 0;

			ApiConstants.Global_MyReportsCaptionList_InView.Clear();
			ApiConstants.Global_UploadPrescriptionPhotoPathList.Clear();
			ApiConstants.ApiJArrUploadPrescriptionPhotoList.Clear();
			ApiConstants.DoctorCheckedFromUploadPrescriptionOtherDoctors = "";
			ApiConstants.IsPrescList = true;
			ShowViewModel<AddUploadPrescriptionViewModel>();
		}
		#endregion

		#region Mymedicine OTC

		private MvxCommand _goBack;
		private MvxCommand _NextClick;
		private MvxCommand _HomeClick;
		private MvxCommand _AddOTC;
        public delegate void ClickDoneEvent(object sender, EventArgs args);
        /// <summary>
        /// Static like FabClickDone; it is raised by ClosePageCalling when GoToHome leaves the
        /// screen.
        /// </summary>
        public static event ClickDoneEvent ClickDone;

        protected virtual void OnClickDone()
        {
            ClickDone?.Invoke(this, EventArgs.Empty);
        }

        public ICommand AddOTC
		{
			get
			{
				_AddOTC = _AddOTC ?? new MvxCommand(GoToAddOTC);
				return _AddOTC;
			}
		}

		public void GoToAddOTC()
		{
			// Marks this screen as the origin for the OTC screen; GoToBack and GoToHome reset the
			// tag to an empty string.
			ApiConstants.AddOTCFrom = "SelectMedicine";
			ShowViewModel<AddOTCViewModel>();

		}

		#region OTC List

		private List<medicineotctable> _MyOTCList = new List<medicineotctable>();
		/// <summary>
		/// GetOTCBinding writes the backing field directly and raises the notification itself, so
		/// the setter is only for outside callers.
		/// </summary>
		public List<medicineotctable> MyOTCList
		{
			get
			{
				return _MyOTCList;
			}
			set
			{
				_MyOTCList = value;
				RaisePropertyChanged(() => MyOTCList);
			}
		}

        private MvxCommand<medicineotctable> _MyOTCListClick;
        public ICommand MyOTCListClick
        {
            get
            {
                _MyOTCListClick = _MyOTCListClick ?? new MvxCommand<medicineotctable>(OnOTCListClick);
                return _MyOTCListClick;
            }
        }

        void OnOTCListClick(medicineotctable item)
        {
        }

        /// <summary>
        /// Rebuilds MyOTCList from ApiConstants.Temp_OTC, running one database UOM lookup per item
        /// and using the first row's name. For example, Quantity 2 with unit "Tab" gives "2 Tab";
        /// with no UOM row it gives "2 " with a trailing space. The items are the same objects held
        /// in Temp_OTC, so setting QtyandUom and IsDelete changes the shared entries. A new list is
        /// created each time so the binding receives a new reference.
        /// </summary>
        public void GetOTCBinding()
        {
            if (ApiConstants.Temp_OTC != null && ApiConstants.Temp_OTC.Count > 0)
            {
                _MyOTCList = new List<medicineotctable>();
                foreach (var item in ApiConstants.Temp_OTC)
                {
                    string typeofQty = "";
                    _getMyotcUOMListfromDBList = JalriVikDBServices.getMedicinelistfromDBbyID(item.QuantityUOMID);
                    if (_getMyotcUOMListfromDBList.Count > 0)
                    {
                        typeofQty = _getMyotcUOMListfromDBList[0].MedicineUOMName;
                    }

                    item.QtyandUom = item.Quantity + " " + typeofQty;
                    item.IsDelete = true;
                    _MyOTCList.Add(item);
                }
                RaisePropertyChanged(() => MyOTCList);
            }
            else
            {
                // A null or empty Temp_OTC yields an empty list rather than null, so the view
                // always binds to a list.
                _MyOTCList = new List<medicineotctable>();
                RaisePropertyChanged(() => MyOTCList);
            }
        }
		#endregion

		#region Presctiption List

        /// <summary>
        /// Shared by MyPresList, both selection commands and both loaders; each reload replaces it
        /// with a new list.
        /// </summary>
        private List<mymedicineprescription> _MyPrescriptionList = new List<mymedicineprescription>();
	    private MvxCommand<mymedicineprescription> _MyPresListClick;
	    private MvxCommand<mymedicineprescription> _RadioButtonCheckCommand;

		/// <summary>
		/// Loads the active prescriptions from the database. Where ProblemDetails is null, empty or
		/// the text "null", it puts HospitalName there so the row still has display text. If the
		/// load throws, the old list is kept and returned.
		/// </summary>
		public async Task<List<mymedicineprescription>> GetPrescriptionList()
		{
			_FetchDataVisible = false;
			RaisePropertyChanged(() => FetchDataVisible);
			try
			{
				_MyPrescriptionList = await UserDoctorDBServices.GetMyPrescriptionActiveListfromDB();
				for (int presmno = 0; presmno < _MyPrescriptionList.Count; presmno++)
				{
					if (_MyPrescriptionList[presmno].ProblemDetails != null && _MyPrescriptionList[presmno].ProblemDetails != "" && _MyPrescriptionList[presmno].ProblemDetails != "null")
					{
						_MyPrescriptionList[presmno].ProblemDetails = _MyPrescriptionList[presmno].ProblemDetails;
					}
					else
					{
						_MyPrescriptionList[presmno].ProblemDetails = _MyPrescriptionList[presmno].HospitalName;
					}
				}
				RaisePropertyChanged(() => MyPresList);
			}
			catch (Exception ex)
			{
				ex.Message.ToString();
			}
			return _MyPrescriptionList;
		}

	    public ICommand GoBackCommand
		{
			get
			{
				_goBack = _goBack ?? new MvxCommand(GoToBack);
				return _goBack;
			}
		}

		/// <summary>
		/// Resets the static OTC and pharmacy state before closing. Unlike GoToHome, it leaves
		/// ApiConstants.MyMedicineId as it was.
		/// </summary>
		public void GoToBack()
		{
			ApiConstants.AddOTCFrom = "";
			ApiConstants.IsWithPrescription = true;
			ApiConstants.IsPrescList = false;
			ApiConstants.Google_PlaceIDforPharmacy = "";
            ApiConstants.Temp_OTC = new List<medicineotctable>();
            ApiConstants.Temp_OTCDetails = new medicineotctable();
            Close(this);
		}


		public ICommand NextClick
		{
			get
			{
				_NextClick = _NextClick ?? new MvxCommand(GoToSelectPharmacy);
				return _NextClick;
			}
		}

		/// <summary>
		/// Validates the chosen mode before opening the pharmacy list. In OTC mode
		/// (IsWithPrescription false), Temp_OTC needs at least one item and MyMedicineId is reset
		/// to 0. In prescription mode, MyMedicineId must be nonzero; for example, true with id 0
		/// only shows "Please select prescription".
		/// </summary>
		public void GoToSelectPharmacy()
		{
		    try
		    {
                ApiConstants.Temp_OTCDetails = new medicineotctable();
                List<mypharmacylocation> GoogleplaceidListfromDBList = new List<mypharmacylocation>();
		        GoogleplaceidListfromDBList = JalriVikDBServices.getUsergeolistfromDB();
		        // With no stored location row, Google_PlaceIDforPharmacy keeps whatever value it
		        // had before.
		        if (GoogleplaceidListfromDBList.Count > 0)
		        {
		            ApiConstants.Google_PlaceIDforPharmacy = GoogleplaceidListfromDBList[0].GooglePlaceID;
		        }

		        // The pharmacy tables are emptied before validation, so even an attempt that fails
		        // validation clears them.
		        ApiConstants._gbconnection.Execute("Delete from pharmacydetails");
		        ApiConstants._gbconnection.Execute("Delete from pharmacyofferdetails");
		        if (!ApiConstants.IsWithPrescription)
		        {
		            if (ApiConstants.Temp_OTC != null && ApiConstants.Temp_OTC.Count > 0)
		            {
		                ApiConstants.MyMedicineId = 0;
		                // This path opens PharmacyListViewModel here and returns.
		                ShowViewModel<PharmacyListViewModel>();
		                return;
		            }
		            else
		            {
		                ToastMessage("OTC List is empty, please add at least one");
		                return;
		            }
		        }
		        else
		        {
		            if (ApiConstants.MyMedicineId == 0)
		            {
		                ToastMessage("Please select prescription");
		                return;
		            }
		        }
		        ShowViewModel<PharmacyListViewModel>();
            }
		    catch (Exception ex)
		    {
		        ex.Message.ToString();
		    }
		    
        }


		public ICommand HomeClick
		{
			get
			{
				_HomeClick = _HomeClick ?? new MvxCommand(GoToHome);
				return _HomeClick;
			}
		}

		/// <summary>
		/// Unlike GoToBack, it also resets MyMedicineId. It then closes, raises ClickDone and opens
		/// the main screen, in that order.
		/// </summary>
		public void GoToHome()
		{
			ApiConstants.AddOTCFrom = "";
			ApiConstants.IsWithPrescription = true;
			ApiConstants.IsPrescList = false;
			ApiConstants.Google_PlaceIDforPharmacy = "";
			ApiConstants.MyMedicineId  = 0;
            ApiConstants.Temp_OTC = new List<medicineotctable>();
            ApiConstants.Temp_OTCDetails = new medicineotctable();
            Close(this);
            ClosePageCalling();
            ShowViewModel<MainViewModel>();
		}

        public void ClosePageCalling()
        {
            OnClickDone();
        }
        #endregion
        #endregion

        #region Refresh APi Call

        /// <summary>
        /// Sends the user id, the language and the stored refresh time to the API. If the reply has
        /// anything in any of its five lists, it stores new prescriptions and applies the deletes
        /// and updates; in every case it reloads the list from the database. Offline, it reloads
        /// the local data and shows a toast.
        /// </summary>
        public async Task<bool> GetMyPrescriptionsAsync()
        {
            logindetails = _userinfodbservices.GetUserLoginDetailsfromDB();
            bool ISlivedataupdated = false;
            JObject values = new JObject();
            values.Add("UserId", logindetails[0].userid);
            values.Add("LanguageType", "English");
            // SelectWithApiID(149) must return at least one row, because element [0] is read here
            // and again below.
            values.Add("RefreshDateTime", _lastrefreshDBServices.SelectWithApiID(149)[0].lastupdateddate);

            string Url = ApiConstants.GetMyMedicinePrescription;
            // The internet check is blocked on synchronously with .Result; only the online branch
            // contacts the API.
            if (Utils.CheckInternet().Result)
            {
                try
                {
                    _FetchDataVisible = false;
                    RaisePropertyChanged(() => FetchDataVisible);

                    MyMedicinePrescriptionfromapi = await
                        _iDoctorInfoApiServices.GetUserMyPrescriptionsListDetailsbyUserIDFromAPIAsync(values, Url);
                    if ((MyMedicinePrescriptionfromapi.ObjMyMedicinePrescriptionList != null &&
                        MyMedicinePrescriptionfromapi.ObjMyMedicinePrescriptionList.Count > 0) ||
                        (MyMedicinePrescriptionfromapi.ObjMyPrescriptionAttachmentsList != null &&
                        MyMedicinePrescriptionfromapi.ObjMyPrescriptionAttachmentsList.Count > 0) ||
                        (MyMedicinePrescriptionfromapi.objPreAttachmentDeleteList != null &&
                        MyMedicinePrescriptionfromapi.objPreAttachmentDeleteList.Count > 0) ||
                        (MyMedicinePrescriptionfromapi.objMyPrescriptionUpdateList != null &&
                        MyMedicinePrescriptionfromapi.objMyPrescriptionUpdateList.Count > 0) ||
                        (MyMedicinePrescriptionfromapi.objMyPrescriptionDeleteList != null &&
                        MyMedicinePrescriptionfromapi.objMyPrescriptionDeleteList.Count > 0))
                    {
                        lastrefreshapi _lastrefrshcls = new lastrefreshapi();
                        _lastrefrshcls.apiname = _lastrefreshDBServices.SelectWithApiID(149)[0].apiname;
                        _lastrefrshcls.id = _lastrefreshDBServices.SelectWithApiID(149)[0].id;
                        // The insert runs whenever any of the five lists has content, even if the
                        // prescription list itself is null or empty. Its result is the only way
                        // the method can return true.
                        ISlivedataupdated = await _UserDoctorDbServices.InsertMyPrescriptionsbyUserIdListAsync(MyMedicinePrescriptionfromapi.ObjMyMedicinePrescriptionList);
                        if (MyMedicinePrescriptionfromapi.ObjMyMedicinePrescriptionList != null &&
                            MyMedicinePrescriptionfromapi.ObjMyMedicinePrescriptionList.Count > 0)
                        {
                            // The stored refresh time comes from the first new prescription. A
                            // reply with only deletes or updates leaves it unchanged, so the next
                            // call sends the same RefreshDateTime.
                            _lastrefrshcls.lastupdateddate = MyMedicinePrescriptionfromapi.ObjMyMedicinePrescriptionList[0].RefreshDateTime;
                            _lastrefreshDBServices.UpdateLastRefresh(_lastrefrshcls);
                        }

                        // Each apply step has its own try, so a failing delete list does not stop
                        // the update or attachment-delete steps. Prescription deletes run before
                        // status updates.
                        try
                        {
                            if (MyMedicinePrescriptionfromapi.objMyPrescriptionDeleteList.Count > 0 &&
                                MyMedicinePrescriptionfromapi.objMyPrescriptionDeleteList != null)
                            {
                                DeletePresList(MyMedicinePrescriptionfromapi.objMyPrescriptionDeleteList);
                            }
                        }
                        catch (Exception e)
                        {
                            e.Message.ToString();
                        }
                        try
                        {
                            if (MyMedicinePrescriptionfromapi.objMyPrescriptionUpdateList.Count > 0 &&
                                MyMedicinePrescriptionfromapi.objMyPrescriptionUpdateList != null)
                            {
                                UpdatePresList(MyMedicinePrescriptionfromapi.objMyPrescriptionUpdateList);
                            }
                        }
                        catch (Exception e)
                        {
                            e.Message.ToString();
                        }
                        try
                        {
                            if (MyMedicinePrescriptionfromapi.objPreAttachmentDeleteList.Count > 0 &&
                                MyMedicinePrescriptionfromapi.objPreAttachmentDeleteList != null)
                            {
                                DeletePrePhotoList(MyMedicinePrescriptionfromapi.objPreAttachmentDeleteList);
                            }
                        }
                        catch (Exception e)
                        {
                            e.Message.ToString();
                        }

                        _FetchDataVisible = false;
                        RaisePropertyChanged(() => FetchDataVisible);
                        _MyPrescriptionList = await UserDoctorDBServices.GetMyPrescriptionActiveListfromDB();
                        for (int presprefresh = 0; presprefresh < _MyPrescriptionList.Count; presprefresh++)
                        {
                            // Only an empty ProblemDetails is replaced here; null and "null" are
                            // kept, unlike in GetPrescriptionList.
                            if (_MyPrescriptionList[presprefresh].ProblemDetails == "")
                            {
                                _MyPrescriptionList[presprefresh].ProblemDetails = _MyPrescriptionList[presprefresh].HospitalName;
                            }
                        }
                    }
                    else
                    {
                        _FetchDataVisible = false;
                        RaisePropertyChanged(() => FetchDataVisible);
                        _MyPrescriptionList = await UserDoctorDBServices.GetMyPrescriptionActiveListfromDB();
                        for (int presprefresh = 0; presprefresh < _MyPrescriptionList.Count; presprefresh++)
                        {
                            if (_MyPrescriptionList[presprefresh].ProblemDetails == "")
                            {
                                _MyPrescriptionList[presprefresh].ProblemDetails = _MyPrescriptionList[presprefresh].HospitalName;
                            }
                        }
                    }
                    RaisePropertyChanged(() => MyPresList);
                    return ISlivedataupdated;
                }
                catch(Exception e)
                {
                    // On any failure the list is not reloaded and the method returns the flag as
                    // it stood at that point.
                    _FetchDataVisible = false;
                    RaisePropertyChanged(() => FetchDataVisible);
                    e.Message.ToString();
                    return ISlivedataupdated;
                }
            }
            else
            {
                _FetchDataVisible = false;
                RaisePropertyChanged(() => FetchDataVisible);
                _MyPrescriptionList = await UserDoctorDBServices.GetMyPrescriptionActiveListfromDB();
                for (int presprefresh = 0; presprefresh < _MyPrescriptionList.Count; presprefresh++)
                {
                    if (_MyPrescriptionList[presprefresh].ProblemDetails == "")
                    {
                        _MyPrescriptionList[presprefresh].ProblemDetails = _MyPrescriptionList[presprefresh].HospitalName;
                    }
                }
                RaisePropertyChanged(() => MyPresList);
                ToastMessage("Please Check Internet...");
                return ISlivedataupdated;
            }
        }
        #endregion

        #region DbTables delete Refresh

        /// <summary>
        /// Deletes each listed attachment row by its id, each in its own try. The result reflects
        /// only the last item: with 3 items where the second fails, it returns true; with an empty
        /// list, it returns false.
        /// </summary>
        public bool DeletePrePhotoList(IList<ObjPreAttachmentDeleteList> prephotolist)
        {
            bool result = false;
            for (int prepho = 0; prepho < prephotolist.Count; prepho++)
            {
                try
                {
                    
                        ApiConstants._gbconnection.Execute("delete from uploadprescriptionattachments where prescriptionattachmentid = ? ", prephotolist[prepho].UploadPrescriptionAttachmentId);
                        result = true;
                    
                }
                catch (Exception ex)
                {
                    ex.Message.ToString();
                    result = false;
                }
            }

            return result;
        }

        /// <summary>
        /// For each entry, deletes the prescription row and then its attachment rows, both matched
        /// on MyMedicineId. As in DeletePrePhotoList, the result reflects only the last item.
        /// </summary>
        public bool DeletePresList(IList<ObjMyPrescriptionDeleteList> preslist)
        {
            bool result = false;
            for (int prepho = 0; prepho < preslist.Count; prepho++)
            {
                try
                {

                    ApiConstants._gbconnection.Execute("delete from mymedicineprescription where PrescriptionID = ? ", preslist[prepho].MyMedicineId);
                    ApiConstants._gbconnection.Execute("delete from uploadprescriptionattachments where prescriptionid = ? ", preslist[prepho].MyMedicineId);
                    result = true;
                }
                catch (Exception ex)
                {
                    ex.Message.ToString();
                    result = false;
                }
            }

            return result;
        }

        /// <summary>
        /// Copies the status name and status id onto the row whose PrescriptionID equals the
        /// entry's MyMedicineId. The values are bound through ? parameters, and the result again
        /// reflects only the last item.
        /// </summary>
        public bool UpdatePresList(IList<ObjMyPrescriptionUpdateList> preslist)
        {
            bool result = false;
            for (int prepho = 0; prepho < preslist.Count; prepho++)
            {
                try
                {

                    ApiConstants._gbconnection.Execute("update mymedicineprescription set PrescriptionStatusName = ?, StatusID= ? where PrescriptionID = ? ",
                                                       preslist[prepho].PrescriptionStatusName, preslist[prepho].StatusID, preslist[prepho].MyMedicineId);
                    result = true;
                }
                catch (Exception ex)
                {
                    ex.Message.ToString();
                    result = false;
                }
            }

            return result;
        }

        #endregion



        #region Progress bar
        private bool _FetchDataVisible;
        /// <summary>
        /// Code in this class writes _FetchDataVisible directly and raises the change, always with
        /// false.
        /// </summary>
        public bool FetchDataVisible
        {
            get
            {
                return _FetchDataVisible;
            }
            set
            {
                _FetchDataVisible = true;
                RaisePropertyChanged(() => FetchDataVisible);
            }
        }
        #endregion



       

      
        #region My Prescription Tab binding
        /// <summary>
        /// The getter has side effects on every read. When MyMedicineId is nonzero, it checks the
        /// matching row and clears PharmacydetailsListConstant if that list has items. It never
        /// unchecks the other rows; RadioButtonCheckCommand and OnMyPresListClick do that.
        /// </summary>
        public List<mymedicineprescription> MyPresList
        {
            get
            {
                if (_MyPrescriptionList != null && _MyPrescriptionList.Count > 0)
                {
                    if (ApiConstants.MyMedicineId != 0)
                    {
                        foreach (var _MyPrescriptionData in _MyPrescriptionList)
                        {
                            if (_MyPrescriptionData.PrescriptionID == ApiConstants.MyMedicineId)
                            {
                                _MyPrescriptionData.RadChecked = true;
                            }

                             if(ApiConstants.PharmacydetailsListConstant.Count > 0) {
                                ApiConstants.PharmacydetailsListConstant.Clear();
                            }
                        }
                    }
                }
                return _MyPrescriptionList;
            }
            set
            {
                _MyPrescriptionList = value;
                RaisePropertyChanged(() => MyPresList);
            }
        }

        public ICommand MyPresListClick
	    {
	        get
	        {
	            _MyPresListClick = _MyPresListClick ?? new MvxCommand<mymedicineprescription>(OnMyPresListClick);
	            return _MyPresListClick;
	        }
	    }

	    /// <summary>
	    /// Stores the clicked row's MyMedicineId, then checks the rows whose PrescriptionID equals
	    /// that value and unchecks all others, before opening the prescription detail screen.
	    /// </summary>
	    void OnMyPresListClick(mymedicineprescription item)
	    {
	        ApiConstants.MyMedicineId = item.MyMedicineId;
            ApiConstants.IsPrescList = true;
			if (_MyPrescriptionList != null && _MyPrescriptionList.Count > 0)
            {
                foreach (var _MyPrescriptionData in _MyPrescriptionList)
                {
	                if (_MyPrescriptionData.PrescriptionID == ApiConstants.MyMedicineId)
	                {
	                    _MyPrescriptionData.RadChecked = true;
		                // Changing the selected prescription empties the cached pharmacy results.
		                if (ApiConstants.PharmacydetailsListConstant.Count > 0)
		                {
			                ApiConstants.PharmacydetailsListConstant.Clear();
		                }
					}
	                else
	                {
	                    _MyPrescriptionData.RadChecked = false;
	                }
                }
            }
			ShowViewModel<ViewMyPrescriptionViewModel>();

		}

        /// <summary>
        /// Reached mainly through RadiobuttnoClickMessenger messages subscribed in MessengerMethod.
        /// It selects by PrescriptionID, checking exactly the matching rows and clearing the rest.
        /// A null item throws at the first line.
        /// </summary>
        public ICommand RadioButtonCheckCommand
	    {
	        get
	        {
	            _RadioButtonCheckCommand = _RadioButtonCheckCommand ?? new MvxCommand<mymedicineprescription>((itemvalue) =>
	            {
	                ApiConstants.MyMedicineId = itemvalue.PrescriptionID;

					if (_MyPrescriptionList != null && _MyPrescriptionList.Count > 0)
	                {
	                    foreach (var _MyPrescriptionData in _MyPrescriptionList)
	                    {
	                        if (_MyPrescriptionData.PrescriptionID == itemvalue.PrescriptionID)
	                        {
	                            _MyPrescriptionData.RadChecked = true;
								if (ApiConstants.PharmacydetailsListConstant.Count > 0)
								{
									ApiConstants.PharmacydetailsListConstant.Clear();
								}
							}
	                        else
	                        {
	                            _MyPrescriptionData.RadChecked = false;
	                        }
	                    }
						
						// The reload is not awaited and replaces the list with fresh rows. Their
						// RadChecked state is then rebuilt by the MyPresList getter from the new
						// MyMedicineId.
						GetPrescriptionList();

				   }
					
				   
				});
	            return _RadioButtonCheckCommand;
	        }

	    }
		#endregion


		public override void RaiseAllPropertiesChanged()
		{
			base.RaiseAllPropertiesChanged();
		}

		/// <summary>
		/// Resolves IErrorReporter from the MvvmCross container on each call; it is used for
		/// success messages as well as errors.
		/// </summary>
		public void ToastMessage(string error)
		{
			Mvx.Resolve<IErrorReporter>().ReportError(error);
		}
	}
}
