/*
 * Shows one prescribed medicine at a time from the medicines of a single record, and lets the user
 * step backward and forward through them. The record, the medicine ids and the current list
 * position live in static fields on ApiConstants, which this view model reads on construction and
 * rewrites as the user navigates. Each load queries the database for the regular and the as-needed
 * detail rows. It copies the first matching row into the bindable properties and then recomputes
 * whether the previous and next buttons are visible. The home and back commands reset that shared
 * state before closing.
 */
using CynoRex.PCLUtils;
using CynoRex.ViewModels.Base;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.Services.DataBase.Tables;
using MvvmCross.Core.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using MvvmCross.Plugins.Messenger;

namespace CynoRex.ViewModels.Investigations
{
   public class FAIMedViewModel:MvxViewModel
    {

        #region DecleareDatabaseList

        /// <summary>
        /// Rows returned by the regular-medicine query for ApiConstants.FAIMedID; only element 0 is
        /// ever read.
        /// </summary>
        public List<pafaimedicinedetails> MedicineDetails = new List<pafaimedicinedetails>();
        /// <summary>
        /// Rows returned by the as-needed query for ApiConstants.FAIMedSOSID; only element 0 is
        /// read, and only when the regular rows are not used.
        /// </summary>
        public List<pafaimedicinedetails> SOSMedicineDetails = new List<pafaimedicinedetails>();
        /// <summary>
        /// The list entry at the current position; its two ids decide which detail queries run
        /// next.
        /// </summary>
        public pafaimedicinedetails ObjMedicineDetails = new pafaimedicinedetails();
        /// <summary>
        /// All medicines of the record ApiConstants.FAIID. It is queried again on every step, so
        /// the bounds checks use the current row count.
        /// </summary>
        public List<pafaimedicinedetails> MedicineListByFAIID = new List<pafaimedicinedetails>();
        private List<pafaimedicinetimings> _MedTimingDetails = new List<pafaimedicinetimings>();

        #endregion

        #region Navigetor

        private MvxCommand _MedPrevCommand;
        private MvxCommand _MedNextCommand;
        /// <summary>
        /// Both buttons start hidden and are set again at the end of every load from the shared
        /// position and the list size.
        /// </summary>
        private bool _MedPrevVisible = false;
        public bool MedPrevVisible
        {
            get { return _MedPrevVisible; }
            set { _MedPrevVisible = value; RaisePropertyChanged(() => MedPrevVisible); }
        }
        private bool _MedNextVisible = false;
        public bool MedNextVisible
        {
            get { return _MedNextVisible; }
            set { _MedNextVisible = value; RaisePropertyChanged(() => MedNextVisible); }
        }

        #endregion

        #region Bindable Properties

        private string _TypeofMedicine;
        public string TypeofMedicine
        {
            get { return _TypeofMedicine; }
            set
            {
                _TypeofMedicine = value;
                RaisePropertyChanged(() => TypeofMedicine);
            }
        }

        private string _MedicineName;
        public string MedicineName
        {
            get { return _MedicineName; }
            set
            {
                _MedicineName = value; RaisePropertyChanged(() => MedicineName);
            }
        }

        private string _PhotoLocalPath;
        public string PhotoLocalPath
        {
            get { return _PhotoLocalPath; }
            set
            {
                _PhotoLocalPath = value; RaisePropertyChanged(() => PhotoLocalPath);
            }
        }

        /// <summary>
        /// Holds the power value followed directly by its unit name, with no separator.
        /// </summary>
        private string _Power;
        public string Power
        {
            get { return _Power; }
            set {
                _Power = value; RaisePropertyChanged(() => Power);
            }
        }
        private string _Dosage;
        public string Dosage
        {
            get { return _Dosage; }
            set
            {
                _Dosage = value; RaisePropertyChanged(() => Dosage);
            }
        }

        /// <summary>
        /// Set together with ISSOS as opposite values from the row's IsSos flag whenever a detail
        /// branch runs.
        /// </summary>
        private bool _IsRegular;
        public bool IsRegular
        {
            get { return _IsRegular; }
            set { _IsRegular = value; RaisePropertyChanged(() => IsRegular); }
        }
        private bool _ISSOS;
        public bool ISSOS
        {
            get { return _ISSOS; }
            set { _ISSOS = value; RaisePropertyChanged(() => ISSOS); }
        }

        private string _ModefUse;
        public string ModefUse
        {
            get { return _ModefUse; }
            set { _ModefUse = value; RaisePropertyChanged(() => ModefUse); }
        }
        private string _SOSText;
        public string SOSText
        {
            get { return _SOSText; }
            set { _SOSText = value; RaisePropertyChanged(() => SOSText); }
        }
        /// <summary>
        /// Filled only for regular medicines; the step methods set it to empty when an as-needed
        /// medicine is shown.
        /// </summary>
        private string _StartDate;
        public string StartDate
        {
            get { return _StartDate; }
            set { _StartDate = value; RaisePropertyChanged(() => StartDate); }
        }
        private string _Duration;
        public string Duration
        {
            get { return _Duration; }
            set { _Duration = value; RaisePropertyChanged(() => Duration); }
        }
        private string _Frequency;
        public string Frequency
        {
            get { return _Frequency; }
            set { _Frequency = value; RaisePropertyChanged(() => Frequency); }
        }

        private string _MedicineStatusname;
        public string MedicineStatusname
        {
            get { return _MedicineStatusname; }
            set { _MedicineStatusname = value; RaisePropertyChanged(() => MedicineStatusname); }
        }

        private string _ReasonName;
        public string ReasonName
        {
            get { return _ReasonName; }
            set { _ReasonName = value; RaisePropertyChanged(() => ReasonName); }
        }

        /// <summary>
        /// True only when the shown row has a non-null, non-empty ReasonName; it drives whether the
        /// status section is shown.
        /// </summary>
        private bool _IsMedStatus;
        public bool IsMedStatus
        {
            get { return _IsMedStatus; }
            set { _IsMedStatus = value;RaisePropertyChanged(() => IsMedStatus); }
        }
        #endregion
        /// <summary>
        /// Loads at once from the static ids and position. Those must already point at the medicine
        /// to show before this view model is created, because nothing here sets them on
        /// construction.
        /// </summary>
        public FAIMedViewModel()
        {
            MedPrevVisible = false;
            MedNextVisible = false;
            GetMedDetailsFromDB();
        }

        /// <summary>
        /// Holds the timing rows of the regular medicine shown. It is refilled when a regular
        /// medicine is displayed and cleared when stepping to an as-needed one.
        /// </summary>
        public List<pafaimedicinetimings> MedTimingsfromDB
        {
            get { return _MedTimingDetails; }
            set { _MedTimingDetails = value;
                RaisePropertyChanged(() => MedTimingsfromDB); }
        }

        #region Previos pagination

        /// <summary>
        /// Creates the command on first read and returns the same instance afterwards, so every
        /// binding shares one command.
        /// </summary>
        public ICommand MedPrevCommand
        {

            get
            {
                _MedPrevCommand = _MedPrevCommand ?? new MvxCommand(GotoMedPrev);
                return _MedPrevCommand;
            }
        }

        /// <summary>
        /// Moves the shared position back one entry, stopping at 0. It then loads and displays the
        /// medicine found there, and finally updates both navigation buttons.
        /// </summary>
        public void GotoMedPrev()
        {
            // The list is re-read so the index below refers to the current database contents.
            MedicineListByFAIID = UserDoctorDBServices.GetFAIMedicinefromDb(ApiConstants.FAIID);
            // Clamps at the first entry: pressing previous at position 0 reloads entry 0 instead
            // of going negative.
            if (ApiConstants.FAIRPMPosition == 0)
            {
                ApiConstants.FAIRPMPosition = 0;
            }
            else
            {
                ApiConstants.FAIRPMPosition--;
            }
            ObjMedicineDetails = MedicineListByFAIID[ApiConstants.FAIRPMPosition];
            // Both branches copy the same pair of ids. An as-needed entry therefore sets FAIMedID
            // to its regular id, which is 0. For example, an entry with regular id 0 and as-needed
            // id 7 makes the regular query below search for id 0 and the as-needed query search
            // for 7. If neither id is positive, the shared ids keep their earlier values.
            if (ObjMedicineDetails != null)
            {
                if (ObjMedicineDetails.MyRxRegularId > 0)
                {
                    ApiConstants.FAIMedID = ObjMedicineDetails.MyRxRegularId;
                    ApiConstants.FAIMedSOSID = ObjMedicineDetails.MyRxSosId;
                }
                else if (ObjMedicineDetails.MyRxSosId > 0)
                {
                    ApiConstants.FAIMedID = ObjMedicineDetails.MyRxRegularId;
                    ApiConstants.FAIMedSOSID = ObjMedicineDetails.MyRxSosId;
                }

                
            }
            MedicineDetails = UserDoctorDBServices.GetFAIMedDetailsfromDb(ApiConstants.FAIMedID);
            SOSMedicineDetails = UserDoctorDBServices.GetFAIMedSOSDetailsfromDb(ApiConstants.FAIMedSOSID);
            // A regular row takes precedence. The as-needed lookup is used when the regular query
            // returns no row with a regular id; an as-needed row is stored with regular id 0.
            if (MedicineDetails.Count > 0 && MedicineDetails[0].MyRxRegularId > 0)
            {
                if (MedicineDetails[0].MyRxRegularId > 0)
                {
                    PhotoLocalPath = MedicineDetails[0].LocalFilePath;
                    TypeofMedicine = MedicineDetails[0].RxTypeSymbol;
                    MedicineName = MedicineDetails[0].MedicineName;
                    // For example, PowerValue 500 with PowerUomName "mg" yields "500mg".
                    Power = MedicineDetails[0].PowerValue.ToString() + MedicineDetails[0].PowerUomName;
                    Dosage = MedicineDetails[0].Dosage.ToString() + MedicineDetails[0].DosageUOMname;
                    ModefUse = MedicineDetails[0].ModeOfType;
                    StartDate = MedicineDetails[0].MedicineStartDate.ToString();
                    Duration = MedicineDetails[0].Duration.ToString() + MedicineDetails[0].DurationUomName.ToString();
                    Frequency = MedicineDetails[0].MedicineFrequencyName.ToString();
                    MedicineStatusname= MedicineDetails[0].MedicineStatusname;
                    ReasonName =MedicineDetails[0].ReasonName ;
                    SOSText = MedicineDetails[0].SosText;
                    // The IsSos flag of the row decides the two toggles even on this regular path,
                    // so a regular row flagged IsSos shows as as-needed.
                    if (MedicineDetails[0].IsSos == false)
                    {
                        ISSOS = false;
                        IsRegular = true;
                    }
                    else
                    {
                        ISSOS = true;
                        IsRegular = false;
                    }
                    if (MedicineDetails[0].ReasonName!=null && MedicineDetails[0].ReasonName != "")
                    {
                        IsMedStatus = true;
                    }
                    else
                    {
                        IsMedStatus = false;
                    }

                    // Timings are loaded by the regular id. They are loaded only on this path; the
                    // as-needed branch clears them.
                    MedTimingsfromDB = UserDoctorDBServices.GetFAIMedicineTimefromDb(MedicineDetails[0].MyRxRegularId);
                }
               
            }
            else if (SOSMedicineDetails.Count > 0 && SOSMedicineDetails[0].MyRxSosId > 0)
            {
                PhotoLocalPath = SOSMedicineDetails[0].LocalFilePath;
                TypeofMedicine = SOSMedicineDetails[0].RxTypeSymbol;
                MedicineName = SOSMedicineDetails[0].MedicineName;
                Power = SOSMedicineDetails[0].PowerValue.ToString() + SOSMedicineDetails[0].PowerUomName;
                Dosage = SOSMedicineDetails[0].Dosage.ToString() + SOSMedicineDetails[0].DosageUOMname;
                ModefUse = SOSMedicineDetails[0].ModeOfType;
                SOSText = SOSMedicineDetails[0].SosText;

                if (SOSMedicineDetails[0].IsSos == true)
                {
                    ISSOS = true;
                    IsRegular = false;
                }
                else
                {
                    ISSOS = false;
                    IsRegular = true;
                }
                
                // The regular-only fields are blanked so values left from a previously shown
                // regular medicine do not stay on screen beside this as-needed one.
                StartDate = string.Empty;
                Duration = string.Empty;
                Frequency = string.Empty;
                MedicineStatusname = string.Empty;
                ReasonName = string.Empty;
                IsMedStatus = false;
                MedTimingsfromDB = new List<pafaimedicinetimings>();
            }
            // The previous button is hidden only at the first entry.
            if (ApiConstants.FAIRPMPosition == 0)
            {
                MedPrevVisible = false;
            }
            else
            {
                MedPrevVisible = true;
            }
            // With three entries, position 2 equals Count - 1 and hides the next button; positions
            // 0 and 1 show it. An empty list leaves the next button as it was.
            if (MedicineListByFAIID.Count > 0)
            {

                if (ApiConstants.FAIRPMPosition == MedicineListByFAIID.Count() - 1)
                {

                    MedNextVisible = false;
                    return;
                }
                MedNextVisible = true;
            }
        }
        #endregion
        #region Next

        public ICommand MedNextCommand
        {

            get
            {
                _MedNextCommand = _MedNextCommand ?? new MvxCommand(GotoMedNext);
                return _MedNextCommand;
            }
        }

        /// <summary>
        /// Mirrors GotoMedPrev but advances the shared position by one, stopping at the last index.
        /// It then runs the same id selection, detail loading and button updates.
        /// </summary>
        public void GotoMedNext()
        {
            MedicineListByFAIID = UserDoctorDBServices.GetFAIMedicinefromDb(ApiConstants.FAIID);

            // Clamps at the end: with three entries, pressing next at position 2 keeps position 2
            // and reloads the same medicine.
            if (ApiConstants.FAIRPMPosition == MedicineListByFAIID.Count() - 1)
            {
                ApiConstants.FAIRPMPosition = MedicineListByFAIID.Count() - 1;
            }
            else
            {
                ApiConstants.FAIRPMPosition++;
            }
            ObjMedicineDetails = MedicineListByFAIID[ApiConstants.FAIRPMPosition];
            if (ObjMedicineDetails != null)
            {
                // Same id selection as in GotoMedPrev; an as-needed entry leaves FAIMedID at 0, so
                // the regular query finds no usable row and the as-needed branch runs.
                if (ObjMedicineDetails.MyRxRegularId > 0)
                {
                    ApiConstants.FAIMedID = ObjMedicineDetails.MyRxRegularId;
                    ApiConstants.FAIMedSOSID = ObjMedicineDetails.MyRxSosId;
                }
                else if (ObjMedicineDetails.MyRxSosId > 0)
                {
                    ApiConstants.FAIMedID = ObjMedicineDetails.MyRxRegularId;
                    ApiConstants.FAIMedSOSID = ObjMedicineDetails.MyRxSosId;
                }

            }
            MedicineDetails = UserDoctorDBServices.GetFAIMedDetailsfromDb(ApiConstants.FAIMedID);
            SOSMedicineDetails = UserDoctorDBServices.GetFAIMedSOSDetailsfromDb(ApiConstants.FAIMedSOSID);
            // Regular rows win when present, as in GotoMedPrev; otherwise the as-needed row is
            // shown if its id is positive.
            if (MedicineDetails.Count > 0 && MedicineDetails[0].MyRxRegularId > 0)
            {
                if (MedicineDetails[0].MyRxRegularId > 0)
                {
                    PhotoLocalPath = MedicineDetails[0].LocalFilePath;
                    TypeofMedicine = MedicineDetails[0].RxTypeSymbol;
                    MedicineName = MedicineDetails[0].MedicineName;
                    Power = MedicineDetails[0].PowerValue.ToString() + MedicineDetails[0].PowerUomName;
                    Dosage = MedicineDetails[0].Dosage.ToString() + MedicineDetails[0].DosageUOMname;
                    ModefUse = MedicineDetails[0].ModeOfType;
                    StartDate = MedicineDetails[0].MedicineStartDate.ToString();
                    Duration = MedicineDetails[0].Duration.ToString() + MedicineDetails[0].DurationUomName.ToString();
                    Frequency = MedicineDetails[0].MedicineFrequencyName.ToString();
                    MedicineStatusname = MedicineDetails[0].MedicineStatusname;
                    ReasonName = MedicineDetails[0].ReasonName;
                    SOSText = MedicineDetails[0].SosText;
                    if (MedicineDetails[0].IsSos == false)
                    {
                        ISSOS = false;
                        IsRegular = true;
                    }
                    else
                    {
                        ISSOS = true;
                        IsRegular = false;
                    }
                    if (MedicineDetails[0].ReasonName != null && MedicineDetails[0].ReasonName != "")
                    {
                        IsMedStatus = true;
                    }
                    else
                    {
                        IsMedStatus = false;
                    }

                    // Replaces the timing list with the rows for this regular id, raising a change
                    // so bound lists refresh.
                    MedTimingsfromDB = UserDoctorDBServices.GetFAIMedicineTimefromDb(MedicineDetails[0].MyRxRegularId);

                }

            }
            else if (SOSMedicineDetails.Count > 0 && SOSMedicineDetails[0].MyRxSosId > 0)
            {
                PhotoLocalPath = SOSMedicineDetails[0].LocalFilePath;
                TypeofMedicine = SOSMedicineDetails[0].RxTypeSymbol;
                MedicineName = SOSMedicineDetails[0].MedicineName;
                Power = SOSMedicineDetails[0].PowerValue.ToString() + SOSMedicineDetails[0].PowerUomName;
                Dosage = SOSMedicineDetails[0].Dosage.ToString() + SOSMedicineDetails[0].DosageUOMname;
                ModefUse = SOSMedicineDetails[0].ModeOfType;
                SOSText = SOSMedicineDetails[0].SosText;

                if (SOSMedicineDetails[0].IsSos == true)
                {
                    ISSOS = true;
                    IsRegular = false;
                }
                else
                {
                    ISSOS = false;
                    IsRegular = true;
                }

                StartDate = string.Empty;
                Duration = string.Empty;
                Frequency = string.Empty;
                MedicineStatusname = string.Empty;
                ReasonName = string.Empty;
                IsMedStatus = false;
                // A fresh empty list rather than a cleared one, so the property setter raises a
                // change for the timing view.
                MedTimingsfromDB = new List<pafaimedicinetimings>();
            }
            if (ApiConstants.FAIRPMPosition == 0)
            {
                MedPrevVisible = false;
            }
            else
            {
                MedPrevVisible = true;
            }
            if (MedicineListByFAIID.Count > 0)
            {

                if (ApiConstants.FAIRPMPosition == MedicineListByFAIID.Count() - 1)
                {

                    MedNextVisible = false;
                    return;
                }
                MedNextVisible = true;
            }
        }
        #endregion

        #region GetDetails

         /// <summary>
         /// Loads the medicine named by the current shared ids without moving the position, which
         /// is why the constructor can use it directly. Unlike the step methods, it takes the
         /// regular path whenever any regular row exists. If that row's regular id is not positive,
         /// nothing is displayed and the as-needed branch is skipped.
         /// </summary>
         public void GetMedDetailsFromDB()
        {
            MedicineDetails = UserDoctorDBServices.GetFAIMedDetailsfromDb(ApiConstants.FAIMedID);
            SOSMedicineDetails = UserDoctorDBServices.GetFAIMedSOSDetailsfromDb(ApiConstants.FAIMedSOSID);
            // Also loads the record's list so the next button can be sized against it.
            MedicineListByFAIID = UserDoctorDBServices.GetFAIMedicinefromDb(ApiConstants.FAIID);
            if (MedicineDetails.Count > 0)
            {
                if (MedicineDetails[0].MyRxRegularId > 0)
                {
                    PhotoLocalPath = MedicineDetails[0].LocalFilePath;
                    TypeofMedicine = MedicineDetails[0].RxTypeSymbol;
                    MedicineName = MedicineDetails[0].MedicineName;
                    Power = MedicineDetails[0].PowerValue.ToString() + MedicineDetails[0].PowerUomName;
                    Dosage = MedicineDetails[0].Dosage.ToString() + MedicineDetails[0].DosageUOMname;
                    ModefUse = MedicineDetails[0].ModeOfType;
                    // MedicineStartDate is turned into text with ToString, so its format follows
                    // the type's default conversion.
                    StartDate = MedicineDetails[0].MedicineStartDate.ToString();
                    // Duration value and unit are joined with no separator, for example 5 and
                    // "days" give "5days".
                    Duration = MedicineDetails[0].Duration.ToString() + MedicineDetails[0].DurationUomName.ToString();
                    Frequency = MedicineDetails[0].MedicineFrequencyName.ToString();
                    MedicineStatusname = MedicineDetails[0].MedicineStatusname;
                    ReasonName = MedicineDetails[0].ReasonName;
                   
                    SOSText = MedicineDetails[0].SosText;
                    if (MedicineDetails[0].IsSos == false)
                    {
                        ISSOS = false;
                        IsRegular = true;
                    }
                    else
                    {
                        ISSOS = true;
                        IsRegular = false;
                    }
                    if (MedicineDetails[0].ReasonName != null && MedicineDetails[0].ReasonName != "")
                    {
                        IsMedStatus = true;
                    }
                    else
                    {
                        IsMedStatus = false;
                    }
                    MedTimingsfromDB = UserDoctorDBServices.GetFAIMedicineTimefromDb(MedicineDetails[0].MyRxRegularId);
                }

            }
            else if (SOSMedicineDetails.Count > 0 && SOSMedicineDetails[0].MyRxSosId > 0)
            {
                PhotoLocalPath = SOSMedicineDetails[0].LocalFilePath;
                TypeofMedicine = SOSMedicineDetails[0].RxTypeSymbol;
                MedicineName = SOSMedicineDetails[0].MedicineName;
                Power = SOSMedicineDetails[0].PowerValue.ToString() + SOSMedicineDetails[0].PowerUomName;
                Dosage = SOSMedicineDetails[0].Dosage.ToString() + SOSMedicineDetails[0].DosageUOMname;
                ModefUse = SOSMedicineDetails[0].ModeOfType;
                SOSText = SOSMedicineDetails[0].SosText;

                if (SOSMedicineDetails[0].IsSos == true)
                {
                    ISSOS = true;
                    IsRegular = false;
                }
                else
                {
                    ISSOS = false;
                    IsRegular = true;
                }

            }
            // The position is not changed here, so the buttons reflect wherever the caller left
            // ApiConstants.FAIRPMPosition.
            if (ApiConstants.FAIRPMPosition == 0)
            {
                MedPrevVisible = false;
            }
            else
            {
                MedPrevVisible = true;
            }
            if (MedicineListByFAIID.Count > 0)
            {

                if (ApiConstants.FAIRPMPosition == MedicineListByFAIID.Count() - 1)
                {

                    MedNextVisible = false;
                    return;
                }
                MedNextVisible = true;
            }
        }
        #endregion

        #region GotoHome

        private MvxCommand _GoMedHomeCommand;

        public ICommand GoMedHomeCommand
        {

            get
            {
                _GoMedHomeCommand = _GoMedHomeCommand ?? new MvxCommand(GotoMedHome);
                return _GoMedHomeCommand;
            }
        }

        /// <summary>
        /// Clears every shared id, including the record id and the position, then closes this view
        /// model before showing the main view model. A later visit therefore starts from a fresh
        /// selection.
        /// </summary>
        public void GotoMedHome()
        {
            ApiConstants.FAIRepID = 0;
            ApiConstants.FAIPreID = 0;
            ApiConstants.FAIMedID = 0;
            ApiConstants.FAIMedSOSID = 0;
            ApiConstants.FAIRPMPosition = 0;
            ApiConstants.FAIID = 0;
            // Closing first removes this screen before the main view model is requested.
            this.Close(this);
           ShowViewModel<MainViewModel>();

        }

        #endregion
        #region Back

        private MvxCommand _GoMedBackCommand;

        public ICommand GoMedBackCommand
        {

            get
            {
                _GoMedBackCommand = _GoMedBackCommand ?? new MvxCommand(GoMedBack);
                return _GoMedBackCommand;
            }
        }

        /// <summary>
        /// Resets the medicine and position state but keeps ApiConstants.FAIID, so the screen
        /// returned to still refers to the same record. It only closes this view model and opens
        /// nothing new.
        /// </summary>
        public void GoMedBack()
        {
           
            ApiConstants.FAIRepID = 0;
            ApiConstants.FAIPreID = 0;
            ApiConstants.FAIMedID = 0;
            ApiConstants.FAIMedSOSID = 0;
            // Position is reset to 0 so a later visit to this screen starts at the first medicine
            // with the previous button hidden.
            ApiConstants.FAIRPMPosition = 0;
            this.Close(this);
        }

        #endregion

    }
}
