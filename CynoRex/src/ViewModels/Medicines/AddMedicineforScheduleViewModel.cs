/*
 * Backs the screen that adds one medicine to a prescription or schedule. Bound properties hold the
 * form, and the master lists for medicine type, power, dosage, duration and frequency come from
 * the local database; constructor calls then refresh those tables from the web API. The save
 * methods validate the form, build a JSON payload and post it. Before the timings screens open,
 * Contents copies the form into static fields on PCLUtils.ApiConstants, and DataBinding reads it
 * back when an instance is built. ApiConstants.Refresh tells the unit-list getters whether to keep
 * their cached lists, and navigatingFrom chooses where the back and save paths go.
 */
using System;
using CynoRex.ViewModels.Base;
using CynoRex.ViewModels.Prescriptions;
using CynoRex.ViewModels.Schedules;
using CynoRex.Models.WebApiModelAsync;
using Newtonsoft.Json.Linq;
using System.Windows.Input;
using MvvmCross.Core.ViewModels;
using System.Threading.Tasks;
using System.Net.Http;
using MvvmCross.Platform;
using System.Collections.Generic;
using CynoRex.Services.WebApi.WebApiInterfaces;
using MvvmCross.Plugins.Messenger;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.Tables;
using System.Runtime.CompilerServices;


namespace CynoRex.ViewModels.Medicines
{
    /// <summary>
    /// Built by dependency injection. The constructor must load the master lists before it calls
    /// DataBinding, because the restore step looks up stored ids inside those lists and skips any
    /// list with fewer than two items.
    /// </summary>
    public class AddMedicineforScheduleViewModel: MvxViewModel		
	{
		#region Commands

		/// <summary>
		/// The backing field stays null until the property is first read.
		/// </summary>
		private MvxCommand _goBackToHome;
		public ICommand GoBackToHomeCommand
		{
			get
			{
				// The command is created on the first read and reused afterwards, so every binding
				// that reads the property gets the same instance.
				_goBackToHome = _goBackToHome ?? new MvxCommand(GoToHome);
				return _goBackToHome;
			}
		}

		/// <summary>
		/// Discards the form in progress. It resets the mirrored ApiConstants fields to empty
		/// strings, zero ids and cleared timing collections, raises CallingForView and clears
		/// navigatingFrom. It then closes this screen and always shows MainViewModel, whatever
		/// screen the user came from.
		/// </summary>
		public void GoToHome()
		{
			// With Refresh false, the PowerUOM and DosageUOM getters reload their lists from the
			// database for the selected type on their next read.
			PCLUtils.ApiConstants.Refresh = false;
			PCLUtils.ApiConstants._MedicineName = "";
			PCLUtils.ApiConstants._TypeOfMedicineSelect = 0;
			PCLUtils.ApiConstants._PowerName = "";
			PCLUtils.ApiConstants._PowerUOMSelect = 0;
			PCLUtils.ApiConstants._DosageName = "";
			PCLUtils.ApiConstants._DosageUOMSelect = 0;
			// Convert.FromBase64String of an empty string returns a zero-length array, so bytes
			// ends up empty rather than null, while AddmedicineImageBytes below is set to null.
			bytes = Convert.FromBase64String("");
			PCLUtils.ApiConstants._DurationName = "";
			PCLUtils.ApiConstants._DurationUOMSelect = 0;
			PCLUtils.ApiConstants._MedicinefrequencySelect = 0;
			// Writes the backing field directly, so the view gets no change notification for
			// ModefUse.
			_ModefUse = "";
			PCLUtils.ApiConstants.RadioButonTextforschedulemedicine = "";
			PCLUtils.ApiConstants.AddmedicineImageBytes = null;
			// Clears all three shared timing collections. JARxTimings is what the save methods
			// send as objMyRxTimingsList, so leaving it filled would carry these timings into the
			// next medicine added.
			PCLUtils.ApiConstants.ObjrxTimingsListChecked.Clear();
			PCLUtils.ApiConstants.JARxTimingsChecked.Clear();
			PCLUtils.ApiConstants.JARxTimings.Clear();
			PCLUtils.ApiConstants.AddMedicineForScheduledate = "";
			// Raises the static CallingForView event. Any subscribers run synchronously here,
			// before the screen closes.
			CallingFunctionality();
            _MedStartDate = "";
			PCLUtils.ApiConstants.navigatingFrom = "";
			// The screen is closed first and MainViewModel is requested afterwards.
			Close(this);

			ShowViewModel<MainViewModel>();
		}
		#endregion

		#region Commands

		private MvxCommand _goBackToBackCommand;
		public ICommand GoBackToBackCommand
		{
			get
			{
				_goBackToBackCommand = _goBackToBackCommand ?? new MvxCommand(BackToMyDoctorsCommand);
				return _goBackToBackCommand;
			}
		}

		/// <summary>
		/// Does the same reset as GoToHome and then routes on navigatingFrom. ViewMyPrescription
		/// and EditMyPrescription reopen their screens, and MediSchedule only closes this screen.
		/// Any other value, including an empty string, closes and shows MedSchedListViewModel.
		/// navigatingFrom is cleared only in the three named cases.
		/// </summary>
		public void BackToMyDoctorsCommand()
		{
			PCLUtils.ApiConstants.Refresh = false;
			PCLUtils.ApiConstants._MedicineName = "";
			PCLUtils.ApiConstants._TypeOfMedicineSelect = 0;
			PCLUtils.ApiConstants._PowerName = "";
			PCLUtils.ApiConstants._PowerUOMSelect = 0;
			PCLUtils.ApiConstants._DosageName = "";
			PCLUtils.ApiConstants._DosageUOMSelect = 0;
			bytes = Convert.FromBase64String("");
			PCLUtils.ApiConstants._DurationName = "";
			PCLUtils.ApiConstants._DurationUOMSelect = 0;
			PCLUtils.ApiConstants._MedicinefrequencySelect = 0;
			_ModefUse = "";
			PCLUtils.ApiConstants.AddmedicineImageBytes = null;
			PCLUtils.ApiConstants.RadioButonTextforschedulemedicine = "";
			PCLUtils.ApiConstants.ObjrxTimingsListChecked.Clear();
			PCLUtils.ApiConstants.JARxTimingsChecked.Clear();
			PCLUtils.ApiConstants.JARxTimings.Clear();
			PCLUtils.ApiConstants.AddMedicineForScheduledate = "";
			CallingFunctionality();

            _MedStartDate = "";
            // The comparisons are exact and case-sensitive, so an origin spelled differently falls
            // through to the MedSchedListViewModel branch.
            if (PCLUtils.ApiConstants.navigatingFrom == "ViewMyPrescription")
			{
				PCLUtils.ApiConstants.navigatingFrom = "";
				Close(this);
				ShowViewModel<ViewMyPrescriptionViewModel>();
				return;
			}
            else if (PCLUtils.ApiConstants.navigatingFrom == "EditMyPrescription")
			{
				PCLUtils.ApiConstants.navigatingFrom = "";
				Close(this);
				ShowViewModel<EditMyprescriptionViewModel>();
				return;
			}
            else if (PCLUtils.ApiConstants.navigatingFrom == "MediSchedule")
            {
                // For the schedule origin no new view model is requested; the method just closes
                // and returns.
                PCLUtils.ApiConstants.navigatingFrom = "";
                Close(this);
                return;
            }
			else
			{
				Close(this);
				ShowViewModel<MedSchedListViewModel>();
			}
		}

		#endregion

		#region Commands

		private MvxCommand _gotoCustomTimings;
		public ICommand GotoCustomTimings
		{
			get
			{
				_gotoCustomTimings = _gotoCustomTimings ?? new MvxCommand(GotoCustomTimingslayout);
				return _gotoCustomTimings;
			}
		}

		/// <summary>
		/// Contents copies the current form into ApiConstants and sets Refresh to true before the
		/// timings popup opens. The typed values are then held in static fields while the popup is
		/// in front of this screen.
		/// </summary>
		public void GotoCustomTimingslayout()
		{
			// The same FromSettingsMed flag is written by both custom-timings entry points, each
			// time with false.
			PCLUtils.ApiConstants.FromSettingsMed = false;
			Contents();
			ShowViewModel<UserCustomTimingspopupViewModel>();
		}

		/// <summary>
		/// Does the same as GotoCustomTimingslayout and also sets TimingnavigatingFrom to
		/// "AddMedfrmScheduleView", a value the popup's code can read. No command in this class
		/// calls it.
		/// </summary>
		public void GotoCustomTimingslayoutfromview()
		{
			PCLUtils.ApiConstants.TimingnavigatingFrom = "AddMedfrmScheduleView";
			PCLUtils.ApiConstants.FromSettingsMed = false;
			Contents();
			ShowViewModel<UserCustomTimingspopupViewModel>();
		}

		private MvxCommand _gotoEditCustomTimings;
		public ICommand GotoEditCustomTimings
		{
			get
			{
				_gotoEditCustomTimings = _gotoEditCustomTimings ?? new MvxCommand(GotoEditCustomTimingslayout);
				return _gotoEditCustomTimings;
			}
		}

		/// <summary>
		/// Unlike the add path, this sets FromEditCustom and a different TimingnavigatingFrom
		/// value, then opens the edit list instead of the popup. Contents still runs first, so the
		/// form survives in ApiConstants.
		/// </summary>
		public void GotoEditCustomTimingslayout()
		{
			PCLUtils.ApiConstants.FromEditCustom = true;
			PCLUtils.ApiConstants.TimingnavigatingFrom = "EditCustomTimings";
			Contents();

			ShowViewModel<Edit_CustomTimings_ListViewModel>();
		}
		#endregion

		#region Properties
		/// <summary>
		/// Mirrors ApiConstants.RadioButonTextforschedulemedicine. The reset paths, Contents and
		/// DataBinding assign the field directly, bypassing the setter, so those writes raise no
		/// notification.
		/// </summary>
		private string _ModefUse;
		public string ModefUse
		{
			get
			{
				return _ModefUse;
			}
			set
			{
				_ModefUse = value;
				RaisePropertyChanged(() => ModefUse);
			}
		}

		private string _ImageUrl;
		public string ImageUrl
		{
			get
			{
				return _ImageUrl;
			}
			set
			{
				_ImageUrl = value;
				RaisePropertyChanged(() => ImageUrl);
			}
		}

		/// <summary>
		/// Initialised to an empty list so Count checks in DataBinding never see null. The
		/// constructor replaces it with the database rows.
		/// </summary>
		private List<MasterDataModel> _TypeOfMedicine = new List<MasterDataModel>();
		public List<MasterDataModel> TypeOfMedicine
		{
			get
			{
				return _TypeOfMedicine;
			}
			set
			{
				_TypeOfMedicine = value;
				RaisePropertyChanged(() => TypeOfMedicine);
			}
		}

		private MasterDataModel _TypeOfMedicineSelect = new MasterDataModel();
		/// <summary>
		/// The setter raises no notification for TypeOfMedicineSelect itself. With Refresh true it
		/// notifies only TypeOfMedicine and leaves the cached unit lists alone. With Refresh false
		/// it notifies DosageUOM and PowerUOM, so the view re-reads those getters, which reload for
		/// the new type.
		/// </summary>
		public MasterDataModel TypeOfMedicineSelect
		{
			get
			{
				return _TypeOfMedicineSelect;
			}
			set
			{
				if (PCLUtils.ApiConstants.Refresh)
				{
					_TypeOfMedicineSelect = value;
					RaisePropertyChanged(() => TypeOfMedicine);
				}
				else
				{
					_TypeOfMedicineSelect = value;
					RaisePropertyChanged(() => DosageUOM);
					RaisePropertyChanged(() => PowerUOM);
				}

				// Reads id after the assignment, so the value must not be null. Type id 4 clears
				// Starhide; every other id sets it. For type 4, ValidateMedicine also skips the
				// dosage checks.
				if (_TypeOfMedicineSelect.id == 4)
				{
					Starhide = false;
				}
				else
				{
					Starhide = true;
				}
			}

		}

		private List<MasterDataModel> _PowerUOM = new List<MasterDataModel>();
		/// <summary>
		/// While Refresh is false, each read queries GetPowerUOMmasterDetailsbyId with the selected
		/// type id. For example, if the selected type has id 2, the view gets the power units for
		/// id 2. While Refresh is true, it returns the list cached by DataBinding or by the setter.
		/// </summary>
		public List<MasterDataModel> PowerUOM
		{
			get
			{
				if (PCLUtils.ApiConstants.Refresh)
				{
					return _PowerUOM;
				}
				else
				{
					// The query result is also stored in the field, so a later read with Refresh
					// true returns this list.
					_PowerUOM = _jalriVikdbservices.GetPowerUOMmasterDetailsbyId(_TypeOfMedicineSelect.id);
					return _PowerUOM;
				}
			}
			set
			{
				_PowerUOM = value;
				RaisePropertyChanged(() => PowerUOM);
			}
		}

		private MasterDataModel _PowerUOMSelect = new MasterDataModel();
		public MasterDataModel PowerUOMSelect
		{
			get { return _PowerUOMSelect; }
			set
			{
				_PowerUOMSelect = value;
				RaisePropertyChanged(() => PowerUOMSelect);
			}

		}

		private List<MasterDataModel> _DosageUOM = new List<MasterDataModel>();
		/// <summary>
		/// Works like PowerUOM but uses getUOMfrommedicineType. A read with Refresh false
		/// overwrites _DosageUOM with the rows for the current type.
		/// </summary>
		public List<MasterDataModel> DosageUOM
		{
			get {
				if (PCLUtils.ApiConstants.Refresh)
				{
					return _DosageUOM;
				}
				else
				{
					_DosageUOM = _jalriVikdbservices.getUOMfrommedicineType(_TypeOfMedicineSelect.id);
					return _DosageUOM;
				}
			}
			set {
				_DosageUOM = value;
				RaisePropertyChanged(() => DosageUOM);
			}
		}

		private MasterDataModel _DosageUOMSelect = new MasterDataModel();
		public MasterDataModel DosageUOMSelect
		{
			get { return _DosageUOMSelect; }
			set
			{
				_DosageUOMSelect = value;
				RaisePropertyChanged(() => DosageUOMSelect);
			}

		}


		/// <summary>
		/// Loaded once in the constructor. Unlike the power and dosage lists, it does not depend on
		/// the selected medicine type.
		/// </summary>
		private List<MasterDataModel> _DurationUOM = new List<MasterDataModel>();
		public List<MasterDataModel> DurationUOM
		{
			get { return _DurationUOM; }
			set
			{
				_DurationUOM = value;
				RaisePropertyChanged(() => DurationUOM);
			}

		}

		private MasterDataModel _DurationUOMSelect = new MasterDataModel();
		public MasterDataModel DurationUOMSelect
		{
			get { return _DurationUOMSelect; }
			set
			{
				_DurationUOMSelect = value;
				RaisePropertyChanged(() => DurationUOMSelect);
			}

		}

        /// <summary>
        /// Holds image data for display. It is filled from ApiConstants.AddmedicineImageBytes by
        /// Contents and DataBinding. The save methods send AddmedicineImageBytes, not this
        /// property.
        /// </summary>
        private byte[] _bytes;
		public byte[] bytes
		{
			get
			{
				return _bytes;
			}
			set
			{
				_bytes = value;
				RaisePropertyChanged(() => bytes);
			}
		}

        /// <summary>
        /// Shows ApiConstants.AddMedicineForScheduledate. The save methods read that static field
        /// directly, so changing this property alone does not change the date that is sent.
        /// </summary>
        private string _MedStartDate;
        public string MedStartDate
        {
            get 
            {
                return _MedStartDate; 
            }
            set
            {
                _MedStartDate = value;
                RaisePropertyChanged(() => MedStartDate);
            }
        }

		/// <summary>
		/// Loaded from the database in the constructor and in GetMedicineDetailsFromDB. The save
		/// payload takes its timings from ApiConstants.JARxTimings instead.
		/// </summary>
		private List<MasterDataModel> _rxTimings = new List<MasterDataModel>();
		public List<MasterDataModel> rxTimings
		{
			get
			{
				return _rxTimings;
			}
			set
			{
				_rxTimings = value;
				RaisePropertyChanged(() => rxTimings);
			}

		}


		private MasterDataModel _rxTimingsSelect = new MasterDataModel();
		public MasterDataModel rxTimingsSelect
		{
			get { return _rxTimingsSelect; }
			set
			{
				_rxTimingsSelect = value;
				RaisePropertyChanged(() => rxTimingsSelect);
			}

		}

		private List<MasterDataModel> _Medicinefrequency = new List<MasterDataModel>();
		public List<MasterDataModel> Medicinefrequency
		{
			get
			{
				return _Medicinefrequency;
			}
			set
			{
				_Medicinefrequency = value;
				RaisePropertyChanged(() => Medicinefrequency);
			}

		}


		private MasterDataModel _MedicinefrequencySelect = new MasterDataModel();
		public MasterDataModel MedicinefrequencySelect
		{
			get { return _MedicinefrequencySelect; }
			set
			{
				_MedicinefrequencySelect = value;
				RaisePropertyChanged(() => MedicinefrequencySelect);
			}

		}

        /// <summary>
        /// The save methods send SOSName as SosText, not this property.
        /// </summary>
        private string _SOSText;
        public string SOSText
        {
            get
            {
                return _SOSText;
            }
            set
            {
                _SOSText = value;
                RaisePropertyChanged(() => SOSText);
            }
        }

        private string _MedicineName;
        public string MedicineName
        {
            get
            {
                return _MedicineName;
            }
            set
            {
                _MedicineName = value;
                RaisePropertyChanged(() => MedicineName);
            }
        }

        /// <summary>
        /// Backs DosageNameText. Validation and the payload both read this field. DataBinding
        /// restores it from ApiConstants._DosageName without raising a notification.
        /// </summary>
        private string _DosageName;
        public string DosageNameText
        {
            get
            {
                return _DosageName;
            }
            set
            {
                _DosageName = value;
                RaisePropertyChanged(() => DosageNameText);
            }
        }

        /// <summary>
        /// Backs DurationNameText. Validation requires it only for non-SOS saves, through the
        /// Duration field of the request.
        /// </summary>
        private string _DurationName;
        public string DurationNameText
        {
            get
            {
                return _DurationName;
            }
            set
            {
                _DurationName = value;
                RaisePropertyChanged(() => DurationNameText);
            }
        }

        private string _PowerName;
        public string PowerName
        {
            get
            {
                return _PowerName;
            }
            set
            {
                _PowerName = value;
                RaisePropertyChanged(() => PowerName);
            }
        }

        /// <summary>
        /// This is the value sent as SosText. A null is sent as an empty string.
        /// </summary>
        private string _SOSName;
        public string SOSName
        {
            get
            {
                return _SOSName;
            }
            set
            {
                _SOSName = value;
                RaisePropertyChanged(() => SOSName);
            }
        }

        /// <summary>
        /// The TypeOfMedicineSelect setter sets it from the type id. The constructor sets it to
        /// true after DataBinding, which overrides whatever a restored type had set.
        /// </summary>
        private bool _Starhide;
        public bool Starhide
        {
            get
            {
                return _Starhide;
            }
            set
            {
                _Starhide = value;
                RaisePropertyChanged(() => Starhide);
            }
        }

        #endregion

        #region MyRegion

        /// <summary>
        /// Builds the same request object as SaveMedicine and runs ValidateMedicine, but posts
        /// nothing. The first failing message, or an empty string, is stored in
        /// ApiConstants.ShowErrorfromMed.
        /// </summary>
        public void SaveMedicineValidation()
		{
			// The login row is read again on every call. LoginDetailsFromDB[0] below needs at
			// least one row; an empty list throws ArgumentOutOfRangeException.
			LoginDetailsFromDB = _userInfoDBservices.GetUserLoginDetailsfromDB();

			addmedicineschedule ObjAddMedSchecule = new addmedicineschedule();
			ObjAddMedSchecule.MyRxRegularId = PCLUtils.ApiConstants.MyRxRegularId;
            ObjAddMedSchecule.UserId = LoginDetailsFromDB[0].userid;
			ObjAddMedSchecule.MedicineName = _MedicineName;
			ObjAddMedSchecule.RxTypeId = _TypeOfMedicineSelect.id;
			ObjAddMedSchecule.PowerId = _PowerName;
			ObjAddMedSchecule.PowerUomId = _PowerUOMSelect.id;
			ObjAddMedSchecule.PowerUomIdValue = _PowerUOMSelect.title;
			ObjAddMedSchecule.MedicineStartDate = PCLUtils.ApiConstants.AddMedicineForScheduledate;
			// In SOS mode the frequency and duration-unit selections are replaced with new objects
			// of id 0. The id checks below then leave those fields off the request, and this also
			// replaces the bound selections without any notification.
			if (PCLUtils.ApiConstants.RadioButonTextforschedulemedicine == "SOS")    //sos
			{
				_MedicinefrequencySelect = new MasterDataModel();
				_MedicinefrequencySelect.id = 0;
				_DurationUOMSelect = new MasterDataModel();
				_DurationUOMSelect.id = 0;
				ObjAddMedSchecule.IsSos = true;
			}
			else
			{
				ObjAddMedSchecule.IsSos = false;
			}

			// Ids of zero or less are not copied, so the request keeps its default for that field.
			// In non-SOS mode, ValidateMedicine then reports the field as not selected.
			if (_MedicinefrequencySelect.id > 0)
			{
				ObjAddMedSchecule.MedicineFrequencyId = _MedicinefrequencySelect.id;
			}

			if (_DosageUOMSelect.id > 0)
			{
				ObjAddMedSchecule.DosageuomId = _DosageUOMSelect.id;
			}

			if (_DosageName != null)
			{
				ObjAddMedSchecule.Dosage = _DosageName;
			}

			if (_DurationName != null)
			{
				ObjAddMedSchecule.Duration = _DurationName;
			}

			if (_DurationUOMSelect.id > 0)
			{
				ObjAddMedSchecule.DurationUomId = _DurationUOMSelect.id;
			}

			ObjAddMedSchecule.ByteStream = PCLUtils.ApiConstants.AddmedicineImageBytes;
			ObjAddMedSchecule.CreatedBy = LoginDetailsFromDB[0].userid;
			ObjAddMedSchecule.UpdatedBy = LoginDetailsFromDB[0].userid;
			ObjAddMedSchecule.SosText = _SOSName;

			// Nulls become empty strings because ValidateMedicine compares with != "". A null
			// medicine name would otherwise pass the name check, since null != "" is true.
			if (ObjAddMedSchecule.MedicineName == null)
			{
				ObjAddMedSchecule.MedicineName = "";
			}
			if (ObjAddMedSchecule.PowerId == null)
			{
				ObjAddMedSchecule.PowerId = "";
			}
			if (ObjAddMedSchecule.MedicineStartDate == null)
			{
				ObjAddMedSchecule.MedicineStartDate = "";
			}
			if (ObjAddMedSchecule.Duration == null)
			{
				ObjAddMedSchecule.Duration = "";
			}
			if (ObjAddMedSchecule.Dosage == null)
			{
				ObjAddMedSchecule.Dosage = "";
			}
			if (ObjAddMedSchecule.SosText == null)
			{
				ObjAddMedSchecule.SosText = "";
			}

			// ValidateMedicine returns an empty string only when every rule for the chosen mode
			// passes.
			string ErrorMessage = ValidateMedicine(ObjAddMedSchecule);
			if (ErrorMessage != "")
			{
				PCLUtils.ApiConstants.ShowErrorfromMed = ErrorMessage;
			}
			else
			{
				PCLUtils.ApiConstants.ShowErrorfromMed = "";
			}
		}

		/// <summary>
		/// Validates, then posts the medicine as a one-item list to
		/// SaveMyMedicinesInMedicinePrescription. Returns true only when the service reports
		/// success. A failed validation or save goes through ReportError, and a server message is
		/// preferred over the fixed text. On success it resets the mirrored form, then closes for
		/// the two prescription origins or starts a prescription refresh for any other origin.
		/// </summary>
		public async Task<bool> SaveMedicine()
		{
			LoginDetailsFromDB = _userInfoDBservices.GetUserLoginDetailsfromDB();
			bool result = false;
			addmedicineschedule ObjAddMedSchecule = new addmedicineschedule();
            ObjAddMedSchecule.MyRxRegularId = PCLUtils.ApiConstants.MyRxRegularId;
            ObjAddMedSchecule.UserId = LoginDetailsFromDB[0].userid;
			ObjAddMedSchecule.MedicineName = _MedicineName;
			ObjAddMedSchecule.RxTypeId = _TypeOfMedicineSelect.id;
			ObjAddMedSchecule.PowerId = _PowerName;
			ObjAddMedSchecule.PowerUomId = _PowerUOMSelect.id;
			ObjAddMedSchecule.PowerUomIdValue = _PowerUOMSelect.title;
			ObjAddMedSchecule.MedicineStartDate = PCLUtils.ApiConstants.AddMedicineForScheduledate;
			// Same SOS handling as SaveMedicineValidation. The selections are replaced here as
			// well, even if the save later fails.
			if (PCLUtils.ApiConstants.RadioButonTextforschedulemedicine == "SOS")    //sos
			{
				_MedicinefrequencySelect = new MasterDataModel();
				_MedicinefrequencySelect.id = 0;
				_DurationUOMSelect = new MasterDataModel();
				_DurationUOMSelect.id = 0;
				ObjAddMedSchecule.IsSos = true;
			}
			else
			{
				ObjAddMedSchecule.IsSos = false;
			}

			if (_MedicinefrequencySelect.id > 0)
			{
				ObjAddMedSchecule.MedicineFrequencyId = _MedicinefrequencySelect.id;
			}

			if (_DosageUOMSelect.id > 0)
			{
				ObjAddMedSchecule.DosageuomId = _DosageUOMSelect.id;
			}

			if (_DosageName != null)
			{
				ObjAddMedSchecule.Dosage = _DosageName;
			}

			if (_DurationName != null)
			{
				ObjAddMedSchecule.Duration = _DurationName;
			}

			if (_DurationUOMSelect.id > 0)
			{
				ObjAddMedSchecule.DurationUomId = _DurationUOMSelect.id;
			}

			ObjAddMedSchecule.ByteStream = PCLUtils.ApiConstants.AddmedicineImageBytes;
			ObjAddMedSchecule.CreatedBy = LoginDetailsFromDB[0].userid;
			ObjAddMedSchecule.UpdatedBy = LoginDetailsFromDB[0].userid;
			ObjAddMedSchecule.SosText = _SOSName;

			if (ObjAddMedSchecule.MedicineName == null)
			{
				ObjAddMedSchecule.MedicineName = "";
			}
			if (ObjAddMedSchecule.PowerId == null)
			{
				ObjAddMedSchecule.PowerId = "";
			}
			if (ObjAddMedSchecule.MedicineStartDate == null)
			{
				ObjAddMedSchecule.MedicineStartDate = "";
			}
			if (ObjAddMedSchecule.Duration == null)
			{
				ObjAddMedSchecule.Duration = "";
			}
			if (ObjAddMedSchecule.Dosage == null)
			{
				ObjAddMedSchecule.Dosage = "";
			}
			if (ObjAddMedSchecule.SosText == null)
			{
				ObjAddMedSchecule.SosText = "";
			}

			// An invalid form stops here with result false, and no request is sent.
			string ErrorMessage = ValidateMedicine(ObjAddMedSchecule);
			if (ErrorMessage != "")
			{
				result = false;
				ReportError(ErrorMessage);
			}
			else
			{
				JArray MyRxSosList = new JArray();
                string url = PCLUtils.ApiConstants.SaveMyMedicinesInMedicinePrescription;

				JObject Myrxsoslist = new JObject();
				// The item carries both ids as 0. The target record is named by MyMedicineId on
				// the outer object built below.
				Myrxsoslist.Add("MyRxRegularId", 0);
				Myrxsoslist.Add("MyMedicineId", 0);
				Myrxsoslist.Add("UserId", ObjAddMedSchecule.UserId);
				Myrxsoslist.Add("RxTypeId", ObjAddMedSchecule.RxTypeId);
				Myrxsoslist.Add("MedicineName", ObjAddMedSchecule.MedicineName);
				Myrxsoslist.Add("PowerValue", ObjAddMedSchecule.PowerId);
				Myrxsoslist.Add("PowerUomId", ObjAddMedSchecule.PowerUomId);
				Myrxsoslist.Add("Dosage", ObjAddMedSchecule.Dosage);
				Myrxsoslist.Add("DosageuomId", ObjAddMedSchecule.DosageuomId);
				Myrxsoslist.Add("MedicineStartDate", ObjAddMedSchecule.MedicineStartDate);
				Myrxsoslist.Add("Duration", ObjAddMedSchecule.Duration);
				Myrxsoslist.Add("DurationUomId", ObjAddMedSchecule.DurationUomId);
				Myrxsoslist.Add("MedicineFrequencyId", ObjAddMedSchecule.MedicineFrequencyId);
				Myrxsoslist.Add("IsSos", ObjAddMedSchecule.IsSos);
				Myrxsoslist.Add("CreatedBy", ObjAddMedSchecule.CreatedBy);
				Myrxsoslist.Add("UpdatedBy", ObjAddMedSchecule.UpdatedBy);
				Myrxsoslist.Add("SosText", ObjAddMedSchecule.SosText);
				Myrxsoslist.Add("ByteStream", ObjAddMedSchecule.ByteStream);
				// The shared timings array is embedded as picked by the user. It is cleared only
				// after a successful reply.
				Myrxsoslist.Add("objMyRxTimingsList", PCLUtils.ApiConstants.JARxTimings);
				Myrxsoslist.Add("StatusID", "1"); 
                MyRxSosList.Add(Myrxsoslist);

				// The two prescription origins target the existing ApiConstants.MyMedicineId. Any
				// other origin, including an empty one, targets PrescriptionNewId.
				JObject jo = new JObject();
                if (PCLUtils.ApiConstants.navigatingFrom == "ViewMyPrescription")
                {
                    jo.Add("MyMedicineId", PCLUtils.ApiConstants.MyMedicineId);
                }
                else if(PCLUtils.ApiConstants.navigatingFrom == "EditMyPrescription")
                {
					jo.Add("MyMedicineId", PCLUtils.ApiConstants.MyMedicineId);
                }
                else
                {
					jo.Add("MyMedicineId", PCLUtils.ApiConstants.PrescriptionNewId);
                }
				// The server receives one outer object: MyMedicineId plus a list holding this
				// single medicine.
				jo.Add("objMyRxRegularRxSosList", MyRxSosList);

				try
				{
					// Uses the static DoctorInfoApiServices call, not the injected
					// _iDoctorInfoApiServices. A thrown exception is caught below and reported
					// with the fixed failure text.
					var res = await CynoRex.Services.WebApi.WebApiServices.DoctorInfoApiServices.SaveMedicineNewSchedule(jo, url);
                    if (res.IsSuccessful)
                    {
                        result = true;

                        // Success clears the mirrored form so the next add starts empty.
                        PCLUtils.ApiConstants.Refresh = false;
                        PCLUtils.ApiConstants._MedicineName = "";
                        PCLUtils.ApiConstants._TypeOfMedicineSelect = 0;
                        PCLUtils.ApiConstants._PowerName = "";
                        PCLUtils.ApiConstants._PowerUOMSelect = 0;
                        PCLUtils.ApiConstants._DosageName = "";
                        PCLUtils.ApiConstants._DosageUOMSelect = 0;
                        bytes = Convert.FromBase64String("");
                        PCLUtils.ApiConstants._DurationName = "";
                        PCLUtils.ApiConstants._DurationUOMSelect = 0;
                        PCLUtils.ApiConstants._MedicinefrequencySelect = 0;
                        _ModefUse = "";
                        PCLUtils.ApiConstants.RadioButonTextforschedulemedicine = "";

                        PCLUtils.ApiConstants.ObjrxTimingsListChecked.Clear();
                        PCLUtils.ApiConstants.JARxTimingsChecked.Clear();
                        PCLUtils.ApiConstants.JARxTimings.Clear();
                        PCLUtils.ApiConstants.AddMedicineForScheduledate = "";
                        PCLUtils.ApiConstants.AddmedicineImageBytes = null;

                        // After a successful save from either prescription screen, navigatingFrom
                        // is cleared and this screen closes without requesting another.
                        if (PCLUtils.ApiConstants.navigatingFrom == "ViewMyPrescription")
                        {
                            PCLUtils.ApiConstants.navigatingFrom = "";
                            Close(this);
                        }
                        else if (PCLUtils.ApiConstants.navigatingFrom == "EditMyPrescription")
                        {
                            PCLUtils.ApiConstants.navigatingFrom = "";
                            Close(this);
                        }
                        else
                        {
                            // Sets MyMedicineId to the new prescription. GetMyPrescriptionsAsync
                            // is async void, so this method returns true before the prescription
                            // list has been fetched or the next screen shown.
                            PCLUtils.ApiConstants.MyMedicineId = PCLUtils.ApiConstants.PrescriptionNewId;
                            GetMyPrescriptionsAsync();
                        }
                    }
                    else
                    {
                        result = false;
                        // An empty or null server message falls back to the fixed failure text, so
                        // the user always gets some message.
                        if (res.ErrorMessage!=null && res.ErrorMessage!="")
                        {
                            ReportError(res.ErrorMessage.ToString());
                        }
                        else
                        {
                            ReportError("Medicine Adding Failed, Please Try Again...");
                        }
                    }
				}
                catch (Exception exc)
                {
                    // On an exception the user is told the save failed and stays on this screen.
                    result = false;
                    exc.Message.ToString();
					ReportError("Medicine Adding Failed, Please Try Again...");
				}

			}

			return result;
		}

		/// <summary>
		/// Variant used for the schedule flow. It always posts a non-SOS medicine to
		/// SaveMedicinebyScheduleID and checks connectivity before sending. On success it resets
		/// the mirrored form and raises CallingForView. From MediSchedule it also deletes the local
		/// schedule row and closes; from any other origin it returns true and stays open.
		/// </summary>
		public async Task<bool> SaveMedicineNewMethod()
		{
			bool result = false;
			LoginDetailsFromDB = _userInfoDBservices.GetUserLoginDetailsfromDB();
			addmedicineschedule ObjAddMedSchecule = new addmedicineschedule();
            ObjAddMedSchecule.MyRxRegularId = PCLUtils.ApiConstants.MyRxRegularId;
            ObjAddMedSchecule.UserId = LoginDetailsFromDB[0].userid;
			ObjAddMedSchecule.MedicineName = _MedicineName;
			ObjAddMedSchecule.RxTypeId = _TypeOfMedicineSelect.id;
			ObjAddMedSchecule.PowerId = _PowerName;
			ObjAddMedSchecule.PowerUomId = _PowerUOMSelect.id;
			ObjAddMedSchecule.PowerUomIdValue = _PowerUOMSelect.title;
			ObjAddMedSchecule.MedicineStartDate = PCLUtils.ApiConstants.AddMedicineForScheduledate;
			// Because IsSos is always false, validation always takes the non-SOS branch. Start
			// date, duration, duration unit, frequency and timings are all required.
			ObjAddMedSchecule.IsSos = false;

			if (_MedicinefrequencySelect.id > 0)
			{
				ObjAddMedSchecule.MedicineFrequencyId = _MedicinefrequencySelect.id;
			}

			if (_DosageUOMSelect.id > 0)
			{
				ObjAddMedSchecule.DosageuomId = _DosageUOMSelect.id;
			}

			if (_DosageName != null)
			{
				ObjAddMedSchecule.Dosage = _DosageName;
			}

			if (_DurationName != null)
			{
				ObjAddMedSchecule.Duration = _DurationName;
			}

			if (_DurationUOMSelect.id > 0)
			{
				ObjAddMedSchecule.DurationUomId = _DurationUOMSelect.id;
			}

			ObjAddMedSchecule.ByteStream = PCLUtils.ApiConstants.AddmedicineImageBytes;
			ObjAddMedSchecule.CreatedBy = LoginDetailsFromDB[0].userid;
			ObjAddMedSchecule.UpdatedBy = LoginDetailsFromDB[0].userid;
			ObjAddMedSchecule.SosText = _SOSName;

			if (ObjAddMedSchecule.MedicineName == null)
			{
				ObjAddMedSchecule.MedicineName = "";
			}
			if (ObjAddMedSchecule.PowerId == null)
			{
				ObjAddMedSchecule.PowerId = "";
			}
			if (ObjAddMedSchecule.MedicineStartDate == null)
			{
				ObjAddMedSchecule.MedicineStartDate = "";
			}
			if (ObjAddMedSchecule.Duration == null)
			{
				ObjAddMedSchecule.Duration = "";
			}
			if (ObjAddMedSchecule.Dosage == null)
			{
				ObjAddMedSchecule.Dosage = "";
			}
			if (ObjAddMedSchecule.SosText == null)
			{
				ObjAddMedSchecule.SosText = "";
			}

			string ErrorMessage = ValidateMedicine(ObjAddMedSchecule);
			if (ErrorMessage != "")
			{
				result = false;
				ReportError(ErrorMessage);
			}
			else
			{
				JArray MyRxSosList = new JArray();
                // The target record comes from the schedule fields on the outer object, not from a
                // prescription id.
                string url = PCLUtils.ApiConstants.SaveMedicinebyScheduleID;

				JObject Myrxsoslist = new JObject();
				Myrxsoslist.Add("MyRxRegularId", 0);
				Myrxsoslist.Add("MyMedicineId", 0);
				Myrxsoslist.Add("UserId", ObjAddMedSchecule.UserId);
				Myrxsoslist.Add("RxTypeId", ObjAddMedSchecule.RxTypeId);
				Myrxsoslist.Add("MedicineName", ObjAddMedSchecule.MedicineName);
				Myrxsoslist.Add("PowerValue", ObjAddMedSchecule.PowerId);
				Myrxsoslist.Add("PowerUomId", ObjAddMedSchecule.PowerUomId);
				Myrxsoslist.Add("Dosage", ObjAddMedSchecule.Dosage);
				Myrxsoslist.Add("DosageuomId", ObjAddMedSchecule.DosageuomId);
				Myrxsoslist.Add("MedicineStartDate", ObjAddMedSchecule.MedicineStartDate);
				Myrxsoslist.Add("Duration", ObjAddMedSchecule.Duration);
				Myrxsoslist.Add("DurationUomId", ObjAddMedSchecule.DurationUomId);
				Myrxsoslist.Add("MedicineFrequencyId", ObjAddMedSchecule.MedicineFrequencyId);
				Myrxsoslist.Add("IsSos", ObjAddMedSchecule.IsSos);
				Myrxsoslist.Add("CreatedBy", ObjAddMedSchecule.CreatedBy);
				Myrxsoslist.Add("UpdatedBy", ObjAddMedSchecule.UpdatedBy);
				Myrxsoslist.Add("SosText", ObjAddMedSchecule.SosText);
				Myrxsoslist.Add("ByteStream", ObjAddMedSchecule.ByteStream);
				Myrxsoslist.Add("objMyRxTimingsList", PCLUtils.ApiConstants.JARxTimings);
				Myrxsoslist.Add("StatusID", "1");
				MyRxSosList.Add(Myrxsoslist);

				JObject jo = new JObject();
                // Only the MediSchedule origin adds MyMedicineId and ScheduleId. Any other origin
                // sends an outer object holding just the medicine list.
                if (PCLUtils.ApiConstants.navigatingFrom == "MediSchedule")
				{
					jo.Add("MyMedicineId", PCLUtils.ApiConstants.MyMedicineId);
					jo.Add("ScheduleId", PCLUtils.ApiConstants.ScheduleID);
				}

				jo.Add("objMyRxRegularRxSosList", MyRxSosList);

				try
				{
					// check internet every time when clicked save for better results
					if (PCLUtils.Utils.CheckInternet().Result == true)
					{
						var res = await CynoRex.Services.WebApi.WebApiServices.DoctorInfoApiServices.SaveMedicineNewSchedule(jo, url);
						if (res.IsSuccessful)
						{
							result = true;
							PCLUtils.ApiConstants.Refresh = false;
							PCLUtils.ApiConstants._MedicineName = "";
							PCLUtils.ApiConstants._TypeOfMedicineSelect = 0;
							PCLUtils.ApiConstants._PowerName = "";
							PCLUtils.ApiConstants._PowerUOMSelect = 0;
							PCLUtils.ApiConstants._DosageName = "";
							PCLUtils.ApiConstants._DosageUOMSelect = 0;
							bytes = Convert.FromBase64String("");
							PCLUtils.ApiConstants._DurationName = "";
							PCLUtils.ApiConstants._DurationUOMSelect = 0;
							PCLUtils.ApiConstants._MedicinefrequencySelect = 0;
                            // Like SaveMedicine, this path also clears the start date and the
                            // timings array.
                            PCLUtils.ApiConstants.AddMedicineForScheduledate = "";
							_ModefUse = "";
							PCLUtils.ApiConstants.RadioButonTextforschedulemedicine = "";

							PCLUtils.ApiConstants.ObjrxTimingsListChecked.Clear();
							PCLUtils.ApiConstants.JARxTimingsChecked.Clear();
							PCLUtils.ApiConstants.JARxTimings.Clear();
							PCLUtils.ApiConstants.AddmedicineImageBytes = null;
							// Raises CallingForView on success; SaveMedicine does not.
							CallingFunctionality();

                            if (PCLUtils.ApiConstants.navigatingFrom == "MediSchedule")
							{
                                PCLUtils.ApiConstants.navigatingFrom = "";
								// The ? placeholder binds ApiConstants.ScheduleID as a parameter.
								// The row is removed only after the server has accepted the
								// medicine.
								string deleteQuery = "Delete from scheduleslist where ScheduleId = ?";
								PCLUtils.ApiConstants._gbconnection.Execute(deleteQuery, PCLUtils.ApiConstants.ScheduleID);
								Close(this);
								// Returns early after closing. The other success path falls
								// through to the final return, still with true.
								return result;
							}
                           
						}
						else
						{
							result = false;
							if (res.ErrorMessage != null && res.ErrorMessage != "")
							{
								ReportError(res.ErrorMessage.ToString());
							}
							else
							{
								ReportError("Medicine Adding Failed, Please Try Again...");
							}
						}
					}
					else
					{
						// Offline means no request is sent: the user is told to check the
						// connection and the method returns false.
						result = false;
						ReportError("Please Check Internet...");
					}

				}
				catch (Exception ex)
				{
					// An exception returns false without any message to the user, unlike
					// SaveMedicine.
					ex.Message.ToString();
					result = false;
				}
			}
			return result;
		}

		/// <summary>
		/// Declared async void, so callers cannot await it and its exceptions do not reach them. It
		/// asks the API for changes since the time stored under refresh key 149. It inserts
		/// returned prescriptions, advances that time from the first item, and applies the server's
		/// delete, update and attachment-delete lists to local tables. It opens
		/// ViewMyPrescriptionViewModel only when the insert reports success.
		/// </summary>
		public async void GetMyPrescriptionsAsync()
		{
			LoginDetailsFromDB = _userInfoDBservices.GetUserLoginDetailsfromDB();

			JObject jo = new JObject();
			jo.Add("UserId", LoginDetailsFromDB[0].userid);
			jo.Add("LanguageType", "English");
			// SelectWithApiID(149)[0] needs an existing refresh row. Without one it throws, and
			// there is no catch around it.
			jo.Add("RefreshDateTime", _lastrefreshDBServices.SelectWithApiID(149)[0].lastupdateddate);
			string url = PCLUtils.ApiConstants.GetMyMedicinePrescription;

			// When offline, the whole method reduces to the error message; no local data changes.
			if (PCLUtils.Utils.CheckInternet().Result == true)
			{
				MyMedicinePrescriptionfromapi = await _iDoctorInfoApiServices.GetUserMyPrescriptionsListDetailsbyUserIDFromAPIAsync(jo, url);

				// && binds tighter than ||, so each line is a null check followed by a count. One
				// non-empty list is enough to process the reply.
				if (MyMedicinePrescriptionfromapi.ObjMyMedicinePrescriptionList != null && MyMedicinePrescriptionfromapi.ObjMyMedicinePrescriptionList.Count > 0
				|| MyMedicinePrescriptionfromapi.ObjMyPrescriptionAttachmentsList != null && MyMedicinePrescriptionfromapi.ObjMyPrescriptionAttachmentsList.Count > 0
				|| MyMedicinePrescriptionfromapi.objPreAttachmentDeleteList != null && MyMedicinePrescriptionfromapi.objPreAttachmentDeleteList.Count > 0
				|| MyMedicinePrescriptionfromapi.objMyPrescriptionUpdateList != null && MyMedicinePrescriptionfromapi.objMyPrescriptionUpdateList.Count > 0
				|| MyMedicinePrescriptionfromapi.objMyPrescriptionDeleteList != null && MyMedicinePrescriptionfromapi.objMyPrescriptionDeleteList.Count > 0)
				{
					// Static flag that can be read from other screens. It is set only when the
					// reply carried data.
					isSent = "Yes";

					lastrefreshapi lastrefresh = new lastrefreshapi();
					lastrefresh.apiname = _lastrefreshDBServices.SelectWithApiID(149)[0].apiname;
					lastrefresh.id = _lastrefreshDBServices.SelectWithApiID(149)[0].id;
					// Runs whenever any list had data. The prescription list passed in can
					// therefore be null or empty when only the delete or update lists were filled.
					bool insertresult = await _iUserDoctorDBServices.InsertMyPrescriptionsbyUserIdListAsync(MyMedicinePrescriptionfromapi.ObjMyMedicinePrescriptionList);
					if (MyMedicinePrescriptionfromapi.ObjMyMedicinePrescriptionList != null && MyMedicinePrescriptionfromapi.ObjMyMedicinePrescriptionList.Count > 0)
					{
						// The new refresh time comes from the first prescription item. A reply
						// with only delete or update data leaves the stored time where it was.
						lastrefresh.lastupdateddate = MyMedicinePrescriptionfromapi.ObjMyMedicinePrescriptionList[0].RefreshDateTime;
						_lastrefreshDBServices.UpdateLastRefresh(lastrefresh);
					}

					// Each of the three sync steps has its own try, so an exception in one, such
					// as a null list reaching Count, still lets the others run.
					try
					{
						if (MyMedicinePrescriptionfromapi.objMyPrescriptionDeleteList.Count > 0 && MyMedicinePrescriptionfromapi.objMyPrescriptionDeleteList != null)
						{
							//Delete the all lists
							DeletePresList(MyMedicinePrescriptionfromapi.objMyPrescriptionDeleteList);
						}
					}
					catch (Exception ex)
					{
						ex.Message.ToString();
					}

					try
					{
						if (MyMedicinePrescriptionfromapi.objMyPrescriptionUpdateList.Count > 0 && MyMedicinePrescriptionfromapi.objMyPrescriptionUpdateList != null)
						{
							UpdatePresList(MyMedicinePrescriptionfromapi.objMyPrescriptionUpdateList);
						}
					}
					catch (Exception ex)
					{
						ex.Message.ToString();
					}

					try
					{
						if (MyMedicinePrescriptionfromapi.objPreAttachmentDeleteList.Count > 0 && MyMedicinePrescriptionfromapi.objPreAttachmentDeleteList != null)
						{
							DeletePrePhotoList(MyMedicinePrescriptionfromapi.objPreAttachmentDeleteList);
						}
					}
					catch (Exception ex)
					{
						ex.Message.ToString();
					}

					// Navigation depends only on the insert result; the delete and update steps do
					// not affect it.
					if (insertresult == true)
					{
						ShowViewModel<ViewMyPrescriptionViewModel>();
					}
				}
			}
			else
			{
				ReportError("Please Connect to Internet");
			}
		}

		/// <summary>
		/// Deletes local attachment rows one at a time by UploadPrescriptionAttachmentId. Returns
		/// true if at least one delete ran. Returns false for an empty list or when a delete
		/// throws; rows deleted before the exception stay deleted.
		/// </summary>
		public bool DeletePrePhotoList(IList<ObjPreAttachmentDeleteList> prephotolist)
		{
			bool result = false;

			try
			{
				for (int j = 0; j < prephotolist.Count; j++)
				{
					PCLUtils.ApiConstants._gbconnection.Execute("delete from uploadprescriptionattachments where prescriptionattachmentid = ?", prephotolist[j].UploadPrescriptionAttachmentId);
					result = true;
				}
			}
			catch (Exception ex)
			{
				ex.Message.ToString();
				result = false;
			}
			return result;
		}

		/// <summary>
		/// For each entry, removes the prescription row and its attachment rows, both matched on
		/// MyMedicineId. A two-item list therefore runs four delete statements. The result follows
		/// the same true/false rule as DeletePrePhotoList.
		/// </summary>
		public bool DeletePresList(IList<ObjMyPrescriptionDeleteList> preslist)
		{
			bool result = false;

			try
			{
				for (int j = 0; j < preslist.Count; j++)
				{
					PCLUtils.ApiConstants._gbconnection.Execute("delete from mymedicineprescription where PrescriptionID = ?", preslist[j].MyMedicineId);
					PCLUtils.ApiConstants._gbconnection.Execute("delete from uploadprescriptionattachments where prescriptionid = ?", preslist[j].MyMedicineId);
					result = true;
				}
			}
			catch (Exception ex)
			{
				ex.Message.ToString();
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Writes only the status name and status id of each matching prescription, with one
		/// statement per list entry. Returns false if any statement throws; earlier updates are
		/// kept.
		/// </summary>
		public bool UpdatePresList(IList<ObjMyPrescriptionUpdateList> preslist)
		{
			bool result = false;

			try
			{
				for (int j = 0; j < preslist.Count; j++)
				{
					PCLUtils.ApiConstants._gbconnection.Execute("update mymedicineprescription set PrescriptionStatusName = ?, StatusID= ? where PrescriptionID = ?", preslist[j].PrescriptionStatusName, preslist[j].StatusID, preslist[j].MyMedicineId);
					result = true;
				}
			}
			catch (Exception ex)
			{
				ex.Message.ToString();
				result = false;
			}
			return result;
		}
		#endregion

		#region Validation

		/// <summary>
		/// Returns the first failing rule as a user message, or an empty string when the form is
		/// valid. Callers must turn nulls into empty strings first. Both modes require a type id
		/// above 0 and a name. Non-SOS also requires, in order, a start date, a duration, a
		/// duration unit, a frequency and at least one timing, then the dosage checks. Example:
		/// non-SOS, type 2, name set, start date empty → "Please select Medicine Start Date".
		/// </summary>
		public static string ValidateMedicine(addmedicineschedule ObjAddMedSchecule)
		{
			string ErrorMessage = "";
			if (ObjAddMedSchecule.IsSos)
			{
				if (ObjAddMedSchecule.RxTypeId > 0)
				{
					if (ObjAddMedSchecule.MedicineName != "")
					{
						// Type id 4 skips both dosage checks, so no dosage or dosage unit is
						// needed for that type.
						if (ObjAddMedSchecule.RxTypeId != 4 && ObjAddMedSchecule.RxTypeId != 4)
						{
							if (ObjAddMedSchecule.Dosage != "")
							{
								// The dosage unit is checked only after a dosage has been entered.
								// An entered dosage with unit id 0 gives "Please select dosage
								// unit".
								if (ObjAddMedSchecule.DosageuomId <= 0)
								{
									ErrorMessage = "Please select dosage unit";
								}
							}
							else
							{
								ErrorMessage = "Please enter dosage";
							}
						}
					}
					else
					{
						ErrorMessage = "Please enter medicine name";
					}
				}
				else
				{
					ErrorMessage = "Please select type of medicine";
				}
			}
			else
			{
                if (ObjAddMedSchecule.RxTypeId > 0)
				{
					if (ObjAddMedSchecule.MedicineName != "")
					{
                        if (ObjAddMedSchecule.MedicineStartDate!="")
                        {
                            if (ObjAddMedSchecule.Duration != "")
                            {
                                if (ObjAddMedSchecule.DurationUomId > 0)
                                {
                                    if (ObjAddMedSchecule.MedicineFrequencyId > 0)
                                    {
                                        // Timings are read from the shared static
                                        // ObjrxTimingsList, not from the request. The result can
                                        // therefore depend on state outside the object passed in.
                                        if (PCLUtils.ApiConstants.ObjrxTimingsList.Count > 0)
                                        {
                                            if (ObjAddMedSchecule.RxTypeId != 4 && ObjAddMedSchecule.RxTypeId != 4)
                                            {
                                                if (ObjAddMedSchecule.Dosage != "")
                                                {
                                                    if (ObjAddMedSchecule.DosageuomId <= 0)
                                                    {
                                                        ErrorMessage = "Please select dosage unit";
                                                    }
                                                }
                                                else
                                                {
                                                    ErrorMessage = "Please enter dosage";
                                                }
                                            }
                                        }
                                        else
                                        {
                                            ErrorMessage = "Please select timings";
                                        }
                                    }
                                    else
                                    {
                                        ErrorMessage = "Please select medicine frequency";
                                    }
                                }
                                else
                                {
                                    ErrorMessage = "Please select duration unit";
                                }
                            }
                            else
                            {
                                ErrorMessage = "Please enter duration";
                            }
                        }
                        else
                        {
                            ErrorMessage = "Please select Medicine Start Date";
                        }
					}
					else
					{
						ErrorMessage = "Please enter medicine name";
					}
				}
				else
				{
					ErrorMessage = "Please select type of medicine";
				}
			}
			return ErrorMessage;
		}

		
		#endregion

		#region Message Dialog
		/// <summary>
		/// The reporter is resolved from the MvvmCross container on every call, so it must be
		/// registered before any error is reported.
		/// </summary>
		public void ReportError(string error)
		{
			Mvx.Resolve<IErrorReporter>().ReportError(error);
		}
		#endregion

		#region Master Datas

		/// <summary>
		/// Scans the list in order and returns the index of the first item with a matching id.
		/// Returns 0 when nothing matches, so callers fall back to the first item. Example: ids [5,
		/// 7, 9] with ID 7 → 1; ID 4 → 0. An empty list also returns 0, and indexing with it would
		/// throw, which is why DataBinding checks Count first.
		/// </summary>
		public int GetPositionFromID(List<MasterDataModel> ObjList, int ID)
		{
			int i = 0;
			for (i = 0; i < ObjList.Count; i++)
			{
				if (ObjList[i].id == ID)
				{
					return i;
				}
			}
			return 0;
		}

		#endregion

		#region Default
		/// <summary>
		/// Copies the form into ApiConstants and sets Refresh to true, the reverse of DataBinding's
		/// restore. Selections are stored as ids, plus the dosage unit's title. With Refresh true,
		/// the unit-list getters return their cached lists while the snapshot is being used.
		/// </summary>
		public void Contents()
		{
			PCLUtils.ApiConstants.Refresh = true;
			PCLUtils.ApiConstants._MedicineName = _MedicineName;
			PCLUtils.ApiConstants._TypeOfMedicineSelect = _TypeOfMedicineSelect.id;
			PCLUtils.ApiConstants._PowerName = _PowerName;
			PCLUtils.ApiConstants._PowerUOMSelect = _PowerUOMSelect.id;
			PCLUtils.ApiConstants._DosageName = _DosageName;
			PCLUtils.ApiConstants._DosageUOMSelect = _DosageUOMSelect.id;
			PCLUtils.ApiConstants._DosageUOMSelectTitle = _DosageUOMSelect.title;
			// bytes and _ModefUse move the other way, from the static fields into this instance.
			bytes = PCLUtils.ApiConstants.AddmedicineImageBytes;
			PCLUtils.ApiConstants._DurationName = _DurationName;
			PCLUtils.ApiConstants._DurationUOMSelect = _DurationUOMSelect.id;
			PCLUtils.ApiConstants._MedicinefrequencySelect = _MedicinefrequencySelect.id;
			_ModefUse = PCLUtils.ApiConstants.RadioButonTextforschedulemedicine;
		}

		#endregion

		/// <summary>
		/// Restores the form from ApiConstants. A selection is restored only when its list has more
		/// than one item. Restoring the type also reloads the power and dosage lists for the stored
		/// type id. Each block has its own try, so one failure does not stop the rest. Plain fields
		/// go straight to their backing fields without notifications, except MedStartDate and
		/// bytes, which use their setters.
		/// </summary>
		public void DataBinding()
		{
			try
			{
				if (_TypeOfMedicine.Count > 1)
				{
					for (int j = 0; j < _TypeOfMedicine.Count; j++)
					{

						if (_TypeOfMedicine[j].id == PCLUtils.ApiConstants._TypeOfMedicineSelect)
						{
							// Assigning through the property runs the setter, which raises
							// notifications and updates Starhide. GetPositionFromID finds the same
							// index as j.
							TypeOfMedicineSelect = _TypeOfMedicine[GetPositionFromID(_TypeOfMedicine, PCLUtils.ApiConstants._TypeOfMedicineSelect)];
							// The unit lists are reloaded here because, with Refresh true, the
							// getters would otherwise return the lists cached before this instance
							// existed.
							_PowerUOM = _jalriVikdbservices.GetPowerUOMmasterDetailsbyId(PCLUtils.ApiConstants._TypeOfMedicineSelect);
							_DosageUOM = _jalriVikdbservices.getUOMfrommedicineType(PCLUtils.ApiConstants._TypeOfMedicineSelect);

							break;

						}

					}
				}
			}
			catch (Exception ex)
			{
				ex.Message.ToString();
			}

			try
			{
				// A power unit is restored only when the stored id matches an item, so an
				// unmatched id leaves the default empty selection.
				if (_PowerUOM.Count > 1)
				{
					for (int j = 0; j < _PowerUOM.Count; j++)
					{
						if (_PowerUOM[j].id == Convert.ToInt32(PCLUtils.ApiConstants._PowerUOMSelect))
						{
							PowerUOMSelect = _PowerUOM[GetPositionFromID(_PowerUOM, PCLUtils.ApiConstants._PowerUOMSelect)];

							break;
						}
					}
				}
			}
			catch (Exception ex)
			{
				ex.Message.ToString();
			}

			try
			{
				if (_DosageUOM.Count > 1)
				{
					for (int j = 0; j < _DosageUOM.Count; j++)
					{
						if (_DosageUOM[j].id == PCLUtils.ApiConstants._DosageUOMSelect)
						{
							DosageUOMSelect = _DosageUOM[GetPositionFromID(_DosageUOM, PCLUtils.ApiConstants._DosageUOMSelect)];

							break;
						}
					}
				}
			}
			catch (Exception ex)
			{
				ex.Message.ToString();
			}

			try
			{
				if (_Medicinefrequency.Count > 1)
				{
					// Frequency and duration unit have no matching loop. An id that is missing
					// from the list, such as 0 after a reset, selects the first item through
					// GetPositionFromID's fallback.
					MedicinefrequencySelect = _Medicinefrequency[GetPositionFromID(_Medicinefrequency, PCLUtils.ApiConstants._MedicinefrequencySelect)];
				}
			}
			catch (Exception ex)
			{
				ex.Message.ToString();
			}

			try
			{
				if (_DurationUOM.Count > 1)
				{
					DurationUOMSelect = _DurationUOM[GetPositionFromID(_DurationUOM, PCLUtils.ApiConstants._DurationUOMSelect)];
				}
			}
			catch (Exception ex)
			{
				ex.Message.ToString();
			}

			_MedicineName = PCLUtils.ApiConstants._MedicineName;
			_PowerName = PCLUtils.ApiConstants._PowerName;
			_DosageName = PCLUtils.ApiConstants._DosageName;
            MedStartDate = PCLUtils.ApiConstants.AddMedicineForScheduledate;
			bytes = PCLUtils.ApiConstants.AddmedicineImageBytes;
			_DurationName = PCLUtils.ApiConstants._DurationName;
			_ModefUse = PCLUtils.ApiConstants.RadioButonTextforschedulemedicine;
            // Publishes the mode-of-use text to ApiConstants.ModeofUse so other screens can read
            // it.
            PCLUtils.ApiConstants.ModeofUse = _ModefUse;
		}

		#region Static Calls

		/// <summary>
		/// Stays the same for the whole life of the instance. It is used to re-read the login rows
		/// before each save and each prescription fetch.
		/// </summary>
		readonly IUserInfoDBServices _userInfoDBservices;
		IUserDoctorDBServices _iUserDoctorDBServices;
		readonly ILastRefreshDBServices _lastrefreshDBServices;
		IDoctorInfoApiServices _iDoctorInfoApiServices;
		/// <summary>
		/// The local master-data store behind every list, both for reading and for the API refresh
		/// inserts.
		/// </summary>
		IJalriVikDBServices _jalriVikdbservices;
		/// <summary>
		/// Evaluated once, when the instance is built, by blocking on CheckInternet. The methods
		/// below call CheckInternet again instead of reading this field.
		/// </summary>
		bool InternetStatus = PCLUtils.Utils.CheckInternet().Result;
		List<userlogindetails> LoginDetailsFromDB = new List<userlogindetails>();
		List<addmedicinescheduleRxTimings> RxTimingsListCheckedList = new List<addmedicinescheduleRxTimings>();
		/// <summary>
		/// Public and replaced on each call to GetMyPrescriptionsAsync, so it holds the last
		/// prescription reply received.
		/// </summary>
		public GetMyMedicinesPrescriptionListModel MyMedicinePrescriptionfromapi = new GetMyMedicinesPrescriptionListModel();
		JObject JORxTimingsChecked = new JObject();

		/// <summary>
		/// Order matters. It reads the login rows, loads the four master lists and notifies the
		/// view, restores any saved form with DataBinding, then sets Starhide. Last, it starts the
		/// online refreshes, or reloads from the database when offline.
		/// </summary>
		public AddMedicineforScheduleViewModel(IUserInfoDBServices userInfoDBservices,
		                                       ILastRefreshDBServices lastrefreshDBServices,
		                                       IDoctorInfoApiServices iDoctorInfoApiServices,
		                                       IDoctorInfoApiServices DoctorInfoAPIservices,
		                                       IJalriVikDBServices jalriVikdbservices,
		                                       IUserDoctorDBServices iUserDoctorDBServices)
		{
			_userInfoDBservices = userInfoDBservices;
			_iDoctorInfoApiServices = iDoctorInfoApiServices;
			_lastrefreshDBServices = lastrefreshDBServices;
			_jalriVikdbservices = jalriVikdbservices;
			_iUserDoctorDBServices = iUserDoctorDBServices;

			// The same login rows are read again inside each save, so this value is refreshed
			// before it is used.
			GetLoginDetails();

			_DurationUOM = _jalriVikdbservices.GetDuratuionUOMmasterDetails();
			_rxTimings = _jalriVikdbservices.GetRxtypeInfoDetails();
			_TypeOfMedicine = _jalriVikdbservices.GettypeofmedicineDetails();
			_Medicinefrequency = _jalriVikdbservices.GetmedicinefrequencymasterDetails();


			RaisePropertyChanged(() => DurationUOM);
			RaisePropertyChanged(() => rxTimings);
			RaisePropertyChanged(() => TypeOfMedicine);
			RaisePropertyChanged(() => Medicinefrequency);
			DataBinding();
            Starhide = true;
			// These four refreshes are async void and are not awaited, so the constructor returns
			// before they finish. They write database tables only and neither reassign the bound
			// lists nor raise notifications.
			if (PCLUtils.Utils.CheckInternet().Result == true)
			{
				GetPowerUOMMasterDetails();
				GetMedicineUOMDetails();
				GetDurationUOMMasterDetails();
				GetMedFreqMasterDetails();
			}
			else
			{
				ReportError("Please Check Internet...");
				// Runs after the offline message and reloads the same four lists the constructor
				// has already read.
				GetMedicineDetailsFromDB();
			}
		}

		/// <summary>
		/// Reloads the four master lists from the database and notifies the view for each. It does
		/// not touch the per-type power and dosage lists.
		/// </summary>
		public void GetMedicineDetailsFromDB()
		{
			_DurationUOM = _jalriVikdbservices.GetDuratuionUOMmasterDetails();
			_rxTimings = _jalriVikdbservices.GetRxtypeInfoDetails();
			_TypeOfMedicine = _jalriVikdbservices.GettypeofmedicineDetails();
			_Medicinefrequency = _jalriVikdbservices.GetmedicinefrequencymasterDetails();


			RaisePropertyChanged(() => DurationUOM);
			RaisePropertyChanged(() => rxTimings);
			RaisePropertyChanged(() => TypeOfMedicine);
			RaisePropertyChanged(() => Medicinefrequency);
		}

		/// <summary>
		/// Public so other code can re-read the login rows. The constructor calls it before any
		/// save can run.
		/// </summary>
		public void GetLoginDetails()
		{
			LoginDetailsFromDB = _userInfoDBservices.GetUserLoginDetailsfromDB();
		}

		/// <summary>
		/// Each master refresh sends its stored refresh time and saves the new one from the first
		/// returned item after inserting. Empty replies leave the database and the time unchanged.
		/// </summary>
		public async Task<bool> GetDosageMastersDetails()
		{
			bool result = false;
			string URL = PCLUtils.ApiConstants.GetDosageUomMaster;

			JObject jo = new JObject();
			jo.Add("RxtypeId", 0);
			jo.Add("languagetype", "English");
			// SelectWithApiID(141)[0] runs before the try, so a missing refresh row throws out of
			// the method instead of returning false.
			jo.Add("Refreshdatetime", _lastrefreshDBServices.SelectWithApiID(141)[0].lastupdateddate);
			AllMastersModel GetAllMasters = new AllMastersModel();
			try 
            {
                if (PCLUtils.Utils.CheckInternet().Result == true)
				{
					GetAllMasters = await CynoRex.Services.WebApi.WebApiServices.JalriVikApiServices.GetAllMastersFromAPIAsync(jo, URL);

					// Needs a non-null reply with at least one dosage-unit item. The new refresh
					// time is taken from item 0.
					if (GetAllMasters != null && GetAllMasters.objDosageUomMasterList.Count > 0 && GetAllMasters.objDosageUomMasterList != null)
					{
						lastrefreshapi lastrefresh = new lastrefreshapi();
						lastrefresh.apiname = _lastrefreshDBServices.SelectWithApiID(141)[0].apiname;
						lastrefresh.id = _lastrefreshDBServices.SelectWithApiID(141)[0].id;
						lastrefresh.lastupdateddate = GetAllMasters.objDosageUomMasterList[0].RefreshDateTime;
						result = true;
						// The insert runs before the refresh time is saved. An exception from the
						// insert is caught below, leaving the old time in place.
						_jalriVikdbservices.Insertdosageuommasterslist(GetAllMasters.objDosageUomMasterList);
						_lastrefreshDBServices.UpdateLastRefresh(lastrefresh);
					}
				}
				else
				{
					result = false;
					ReportError("Please Check Internet...");
				}
			}
			catch(Exception exc)
            { 
				result = false;
				exc.Message.ToString();
			}
			return result;
		}

		/// <summary>
		/// Declared async void, so the constructor cannot await it. It works like
		/// GetDosageMastersDetails but uses refresh key 144 and the frequency master list, and has
		/// no result.
		/// </summary>
		public async void GetMedFreqMasterDetails()
		{
			string URL = PCLUtils.ApiConstants.GetMedicineFrequencyMaster;

			JObject jo = new JObject();
			jo.Add("MedicineFrequencyId", 0);
			jo.Add("languagetype", "English");
			jo.Add("Refreshdatetime", _lastrefreshDBServices.SelectWithApiID(144)[0].lastupdateddate);
			AllMastersModel GetAllMasters = new AllMastersModel();
			try
			{
				if (PCLUtils.Utils.CheckInternet().Result == true)
				{
					GetAllMasters = await CynoRex.Services.WebApi.WebApiServices.JalriVikApiServices.GetAllMastersFromAPIAsync(jo, URL);
					if (GetAllMasters != null && GetAllMasters.objMedicineFrequencyMasterList.Count > 0 && GetAllMasters.objMedicineFrequencyMasterList != null)
					{
						lastrefreshapi lastrefresh = new lastrefreshapi();
						lastrefresh.apiname = _lastrefreshDBServices.SelectWithApiID(144)[0].apiname;
						lastrefresh.id = _lastrefreshDBServices.SelectWithApiID(144)[0].id;
						lastrefresh.lastupdateddate = GetAllMasters.objMedicineFrequencyMasterList[0].RefreshDateTime;

						_jalriVikdbservices.Insertmedicinefrequencymasterlist(GetAllMasters.objMedicineFrequencyMasterList);
						_lastrefreshDBServices.UpdateLastRefresh(lastrefresh);
					}
				}
				else
				{
					ReportError("Please Check Internet...");
				}
			}
			catch (Exception ex)
			{
				ex.Message.ToString();
			}
		}

		/// <summary>
		/// Like the other master refreshes, but after inserting it also reloads _TypeOfMedicine
		/// and, for the current type, _DosageUOM. Those backing fields are set directly, so the
		/// view gets no notification.
		/// </summary>
		public async Task<bool> GetTypeOfMedicineMasters()
		{
			bool result = false;
			string URL = PCLUtils.ApiConstants.GetRxTypeMaster;

			JObject jo = new JObject();
			jo.Add("RxtypeId", 0);
			jo.Add("languagetype", "English");
			jo.Add("Refreshdatetime", _lastrefreshDBServices.SelectWithApiID(143)[0].lastupdateddate);
			AllMastersModel GetAllMasters = new AllMastersModel();
			try
			{
				if (PCLUtils.Utils.CheckInternet().Result == true)
				{
					// Uses GetAllMastersAsyncAPI, a different service entry point from the dosage
					// and frequency refreshes.
					GetAllMasters = await CynoRex.Services.WebApi.WebApiServices.JalriVikApiServices.GetAllMastersAsyncAPI(jo, URL);
					if (GetAllMasters != null && GetAllMasters.objRxTypeMasterList.Count > 0 && GetAllMasters.objRxTypeMasterList != null)
					{

						lastrefreshapi lastrefresh = new lastrefreshapi();
						lastrefresh.apiname = _lastrefreshDBServices.SelectWithApiID(143)[0].apiname;
						lastrefresh.id = _lastrefreshDBServices.SelectWithApiID(143)[0].id;
						lastrefresh.lastupdateddate = GetAllMasters.objRxTypeMasterList[0].RefreshDateTime;
						result = true;
                        _jalriVikdbservices.Inserttypeofmedicinemasterlist(GetAllMasters.objRxTypeMasterList);
						_lastrefreshDBServices.UpdateLastRefresh(lastrefresh);
						_TypeOfMedicine = _jalriVikdbservices.GettypeofmedicineDetails();
						_DosageUOM = _jalriVikdbservices.getUOMfrommedicineType(_TypeOfMedicineSelect.id);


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
				result = false;
				ex.Message.ToString();
			}
			return result;
		}

		/// <summary>
		/// Passes the whole reply to InsertRxTimingsMasterListAsync. The refresh time under key 142
		/// advances only when that insert returns true, and the insert result is also the return
		/// value.
		/// </summary>
		public async Task<bool> GetrxtimingsmasterScheduleList()
		{
			bool result = false;
			string URL = PCLUtils.ApiConstants.GetRxTimingsMaster;

			JObject jo = new JObject();
			jo.Add("RxTimingId", 0);
			jo.Add("LanguageType", "English");
			jo.Add("RefreshDateTime", _lastrefreshDBServices.SelectWithApiID(142)[0].lastupdateddate);
			try
			{
				if (PCLUtils.Utils.CheckInternet().Result == true)
				{
					AllMastersModel GetAllMasters = new AllMastersModel();
					GetAllMasters = await CynoRex.Services.WebApi.WebApiServices.JalriVikApiServices.GetAllMastersAPIAsync(jo, URL);

					if (GetAllMasters != null && GetAllMasters.objRxTimingsMasterList.Count > 0 && GetAllMasters.objRxTimingsMasterList != null)
					{
						lastrefreshapi lastrefresh = new lastrefreshapi();
						lastrefresh.apiname = _lastrefreshDBServices.SelectWithApiID(142)[0].apiname;
						lastrefresh.id = _lastrefreshDBServices.SelectWithApiID(142)[0].id;
						lastrefresh.lastupdateddate = GetAllMasters.objRxTimingsMasterList[0].RefreshDateTime;
						result = await _jalriVikdbservices.InsertRxTimingsMasterListAsync(GetAllMasters);
						if (result)
							_lastrefreshDBServices.UpdateLastRefresh(lastrefresh);
					}
				}
				else
				{
					result = false;
					ReportError("Please check Internet...");
				}
			}
			catch (Exception ex)
			{
				result = false;
				ex.Message.ToString();
			}
			return result;
		}

		/// <summary>
		/// Has no connectivity check. If the API call throws, UserrxtimingsList stays the newly
		/// constructed model, and the second block decides what to do with it. The refresh time
		/// under key 161 is saved whatever the insert returns.
		/// </summary>
		public async Task<bool> GetUserRxTimingsScheduleList()
		{
			bool result = false;
			LoginDetailsFromDB = _userInfoDBservices.GetUserLoginDetailsfromDB();

			string URL = PCLUtils.ApiConstants.GetUserRxTimingsURL;

			JObject jo = new JObject();
			jo.Add("UserID", LoginDetailsFromDB[0].userid);
			jo.Add("LanguageType", "English");
			jo.Add("RefreshDateTime", _lastrefreshDBServices.SelectWithApiID(161)[0].lastupdateddate);
			GetMyMedicinesPrescriptionListModel UserrxtimingsList = new GetMyMedicinesPrescriptionListModel();
			try
			{
				UserrxtimingsList = await CynoRex.Services.WebApi.WebApiServices.DoctorInfoApiServices.GetUserRxTimingsLisFromAPIAsync(jo, URL);
			}
			catch (Exception ex)
			{
				ex.Message.ToString();
			}
			try
			{
				// Needs a reply holding at least one user timing. The new refresh time comes from
				// item 0.
				if (UserrxtimingsList != null && UserrxtimingsList.objUserRxTimingsList.Count > 0 && UserrxtimingsList.objUserRxTimingsList != null)
				{
					result = await _jalriVikdbservices.InsertUserRxTimingsListAsync(UserrxtimingsList);
					lastrefreshapi lastrefresh = new lastrefreshapi();
					lastrefresh.apiname = _lastrefreshDBServices.SelectWithApiID(161)[0].apiname;
					lastrefresh.id = _lastrefreshDBServices.SelectWithApiID(161)[0].id;
					lastrefresh.lastupdateddate = UserrxtimingsList.objUserRxTimingsList[0].RefreshDateTime;
					_lastrefreshDBServices.UpdateLastRefresh(lastrefresh);
				}
			}
			catch (Exception ex)
			{
				result = false;
				ex.Message.ToString();
			}
			return result;

		}

		/// <summary>
		/// Declared async void and started by the constructor without await. It refreshes the
		/// duration-unit table under key 178 and leaves the in-memory DurationUOM list as it was.
		/// </summary>
		public async void GetDurationUOMMasterDetails()
		{
			string URL = PCLUtils.ApiConstants.GetDurationUOMMasterDetails;

			JObject jo = new JObject();
			jo.Add("DurationId", 0);
			jo.Add("Languagetype", "English");
			jo.Add("RefreshDateTime", _lastrefreshDBServices.SelectWithApiID(178)[0].lastupdateddate);
			AllMastersModel getallmasters = new AllMastersModel();
			if (PCLUtils.Utils.CheckInternet().Result == true)
			{
				try
				{
					getallmasters = await CynoRex.Services.WebApi.WebApiServices.JalriVikApiServices.GetAllMastersAPIAsync(jo, URL);
					if (getallmasters != null && getallmasters.objDurationMasterList.Count > 0 && getallmasters.objDurationMasterList != null)
					{
						lastrefreshapi lastrefresh = new lastrefreshapi();
						lastrefresh.apiname = _lastrefreshDBServices.SelectWithApiID(178)[0].apiname;
						lastrefresh.id = _lastrefreshDBServices.SelectWithApiID(178)[0].id;
						lastrefresh.lastupdateddate = getallmasters.objDurationMasterList[0].RefreshDateTime;

						_jalriVikdbservices.Insertdurationuommasterslist(getallmasters.objDurationMasterList);
						_lastrefreshDBServices.UpdateLastRefresh(lastrefresh);
					}
				}
				catch (Exception ex)
				{
					ex.Message.ToString();
				}
			}
			else
			{
				ReportError("Please check Internet...");
			}
		}

		/// <summary>
		/// Declared async void and started by the constructor without await. It refreshes the
		/// power-unit table under key 146. The PowerUOM getter picks up the new rows on its next
		/// database read while Refresh is false.
		/// </summary>
		public async void GetPowerUOMMasterDetails()
		{
			string URL = PCLUtils.ApiConstants.GetPowerUOMMasterDetails;

			JObject jo = new JObject();
			jo.Add("PowerUomID", 0);
			jo.Add("LanguageType", "English");
			jo.Add("RefreshDateTime", _lastrefreshDBServices.SelectWithApiID(146)[0].lastupdateddate);
			AllMastersModel getallmasters = new AllMastersModel();
			if (PCLUtils.Utils.CheckInternet().Result == true)
			{
				try
				{
					getallmasters = await CynoRex.Services.WebApi.WebApiServices.JalriVikApiServices.GetAllMastersAsyncStatic(jo, URL);

					if (getallmasters != null && getallmasters.objPowerUomMaster.Count > 0 && getallmasters.objPowerUomMaster != null)
					{

						lastrefreshapi lastrefresh = new lastrefreshapi();
						lastrefresh.apiname = _lastrefreshDBServices.SelectWithApiID(146)[0].apiname;
						lastrefresh.id = _lastrefreshDBServices.SelectWithApiID(146)[0].id;
						lastrefresh.lastupdateddate = getallmasters.objPowerUomMaster[0].RefreshDateTime;

						_jalriVikdbservices.InsertPoweruommasterslist(getallmasters.objPowerUomMaster);
						_lastrefreshDBServices.UpdateLastRefresh(lastrefresh);

					}
				}
				catch (Exception ex)
				{
					ex.Message.ToString();
				}
			}
			else
			{
				ReportError("Please Check Internet...");
			}
		}

		/// <summary>
		/// Sends a constant RefreshDateTime instead of a stored one and never updates a refresh
		/// record. Each call therefore asks for the same range. When offline it returns silently.
		/// </summary>
		public async void GetMedicineUOMDetails()
		{
			string URL = PCLUtils.ApiConstants.GetMedicineUomMaster;

			JObject jo = new JObject();
			jo.Add("MedicineUOMID", 0);
			jo.Add("LanguageType", "English");
			jo.Add("RefreshDateTime", "2016-01-01");
			if (PCLUtils.Utils.CheckInternet().Result == true)
			{
				AllMastersModel GetAllMasters = new AllMastersModel();
				try
				{
					GetAllMasters = await CynoRex.Services.WebApi.WebApiServices.JalriVikApiServices.GetAllMastersAsyncStatic(jo, URL);
				}
				catch (Exception ex)
				{
					ex.Message.ToString();
				}
				try
				{
					// If the fetch above threw, GetAllMasters is still the empty model built
					// before the call, and this check decides whether anything is inserted.
					if (GetAllMasters != null && GetAllMasters.objMedicineUOMMasterlist.Count > 0 && GetAllMasters.objMedicineUOMMasterlist != null)
					{
						await _jalriVikdbservices.InsertMedicineUOMAsync(GetAllMasters);
					}
				}
				catch (Exception ex)
				{
					ex.Message.ToString();
				}
			}
		}

		/// <summary>
		/// Static, so handlers are held by the type, not by an instance. A handler added once fires
		/// whenever any instance calls CallingFunctionality.
		/// </summary>
		public static event ClickDoneEvent CallingForView;
		public delegate void ClickDoneEvent(object sender, EventArgs args);

		/// <summary>
		/// Static and shared across instances. Only GetMyPrescriptionsAsync sets it, to "Yes", when
		/// the reply carried data.
		/// </summary>
		public static string isSent = "";
		/// <summary>
		/// With no subscribers the null check skips the call. The sender passed to handlers is the
		/// instance that raised the event.
		/// </summary>
		protected virtual void OnCallFunction()
		{
			if (CallingForView != null)
				CallingForView(this, EventArgs.Empty);
		}
		/// <summary>
		/// Public entry point to raise CallingForView. The reset paths and the successful
		/// SaveMedicineNewMethod call it.
		/// </summary>
		public void CallingFunctionality()
		{
			OnCallFunction();
		}
		#endregion
	}
}
