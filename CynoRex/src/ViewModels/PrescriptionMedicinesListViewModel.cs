/*
 * Lists the medicines of one prescription in an MvvmCross view model. GetMyRxRegularSosAsync
 * fetches the records from the doctor-info API service and builds a one-line summary for each
 * record. It also stores each thumbnail in a local folder, and when the list is empty it shows
 * help text instead. Tapping an item selects either that SOS record, or that regular record
 * together with its timings from a second endpoint. Every screen change goes through ShowViewModel
 * without parameters, so the selected data, form resets and navigation flags are passed through
 * ApiConstants static fields that other screens share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.Core.ViewModels;
using CynoRex.PCLUtils;
using CynoRex.Services.WebApi.WebApiInterfaces;
using CynoRex.ViewModels.Base;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using CynoRex.Models.WebApiModelAsync;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.Tables;
using PCLStorage;

namespace CynoRex.ViewModels
{
    public class PrescriptionMedicinesListViewModel : MvxViewModel
    {
        MvxCommand _goBackToHome;
        public ICommand HomeButton
        {
            get
            {
                // The command is created on first read and then reused, so bindings always get the
                // same instance.
                _goBackToHome = _goBackToHome ?? new MvxCommand(GoToHome);
                return _goBackToHome;
            }
        }

        public void GoToHome()
        {
            ShowViewModel<MainViewModel>();
        }


        MvxCommand _goBackToBackCommand;

        public ICommand GoBackToBackCommand
        {
            get
            {
                _goBackToBackCommand = _goBackToBackCommand ?? new MvxCommand(BackToMyPrescriptionsCommand);
                return _goBackToBackCommand;
            }
        }
        /// <summary>
        /// When DigitalizePresClick is "Yes" and navigatingFrom is "EditMyPrescription", only
        /// navigatingFrom is cleared before the edit screen opens. DigitalizePresClick stays "Yes"
        /// for a later back press. In the other "Yes" case the flag is cleared before the view
        /// screen opens.
        /// </summary>
        public void BackToMyPrescriptionsCommand()
        {
            if (ApiConstants.DigitalizePresClick == "Yes")
            {
                if (ApiConstants.navigatingFrom == "EditMyPrescription")
                {
                    ApiConstants.navigatingFrom = "";
                    ShowViewModel<ViewModels.Prescriptions.EditMyprescriptionViewModel>();
                }
                else
                {
                    ApiConstants.DigitalizePresClick = "";
                    ShowViewModel<ViewModels.Prescriptions.ViewMyPrescriptionViewModel>();
                }
            }
            else
            {
                ShowViewModel<ViewModels.Prescriptions.MyPrescriptionsViewModel>();
            }
        }

        /// <summary>
        /// The text comes from the local database help content, and it is loaded only when the
        /// fetch returns no medicines.
        /// </summary>
        string _HelpText;
        public string Help
        {
            get { return _HelpText; }
            set
            {
                _HelpText = value; RaisePropertyChanged(() => Help);
            }
        }

        /// <summary>
        /// True while the empty-list help is shown. The fetch always sets it to the opposite of
        /// Viewhelp.
        /// </summary>
        bool _HelpView;
        public bool View
        {
            get { return _HelpView; }
            set { _HelpView = value; RaisePropertyChanged(() => View); }
        }

        bool _HelpTxtbtn;
        public bool Viewhelp
        {
            get { return _HelpTxtbtn; }
            set { _HelpTxtbtn = value; RaisePropertyChanged(() => Viewhelp); }
        }
        MvxCommand _AddMedicine;
        public ICommand AddMedicine
        {
            get
            {
                _AddMedicine = _AddMedicine ?? new MvxCommand(AddMedicineforPrescription);
                return _AddMedicine;
            }
        }
        /// <summary>
        /// Resets the shared add-medicine state, including the timing list, image bytes and the
        /// form fields from Clearfields, so the add screen opens blank.
        /// </summary>
        public void AddMedicineforPrescription()
        {
            ApiConstants.AddMedicineForScheduledate = "";
            ApiConstants.AddmedicineImageBytes = null;
            ApiConstants.ObjrxTimingsList.Clear();
            ApiConstants.ModeofUse = "";
            Clearfields();
            ShowViewModel<Medicines.AddMedicineforScheduleViewModel>();
        }
        /// <summary>
        /// Text fields go back to empty strings and dropdown selections go back to index 0.
        /// </summary>
        public void Clearfields()
        {
            ApiConstants._MedicineName = "";
            ApiConstants._TypeOfMedicineSelect = 0;
            ApiConstants._PowerName = "";
            ApiConstants._PowerUOMSelect = 0;
            ApiConstants._DosageName = "";
            ApiConstants._DosageUOMSelect = 0;
            ApiConstants._DurationName = "";
            ApiConstants._DurationUOMSelect = 0;
            ApiConstants._MedicinefrequencySelect = 0;
            ApiConstants.RadioButonTextforschedulemedicine = "";
            ApiConstants.ObjrxTimingsListChecked.Clear();
            ApiConstants.JARxTimingsChecked.Clear();
            ApiConstants.AddMedicineForScheduledate = "";
            ApiConstants.UploadPrescriptionDoctorDate = "";
            ApiConstants.UploadPrescriptionDoctorDateFormate = "";
        }

        #region Web Api
        /// <summary>
        /// Backing store for the bound GetMyRxRegularRxSosList property.
        /// </summary>
        private List<ObjMyRxRegularRxSosList> _getMyRxRegularRxSosList = new List<ObjMyRxRegularRxSosList>();
        /// <summary>
        /// A plain field that raises no change notification. It holds the latest fetch result, or
        /// later the filtered selection from a tap.
        /// </summary>
        public List<ObjMyRxRegularRxSosList> GetMyRxRegularRxSosLists = new List<ObjMyRxRegularRxSosList>();
        GetMyMedicinesPrescriptionListModel MyRxRegularRxSosList = new GetMyMedicinesPrescriptionListModel();
        public async Task<bool> GetMyRxRegularSosAsync()
        {
            bool insertresult = false;
            // A zero id falls back to MyMedicineId. The fallback is written back to the static
            // field, so it persists for later calls.
            if (ApiConstants.PrescriptionNewId == 0)
            {
                ApiConstants.PrescriptionNewId = ApiConstants.MyMedicineId;
            }
            JObject Obj1 = new JObject();
            Obj1.Add("MyMedicineId", ApiConstants.PrescriptionNewId);
            Obj1.Add("LanguageType", "English");
            // The refresh date is fixed, so the request does not depend on any previous sync time.
            Obj1.Add("RefreshDateTime", "2016-01-01");
            string Url = ApiConstants.GetMyMedicinesByMyMedPrescriptionID;
            try
            {
                MyRxRegularRxSosList = await _iDoctorInfoApiServices.GetObjMyRxRegularRxSosList(Obj1, Url);
                // If the response has no list, ToList throws, the catch runs, and the method
                // returns false.
                GetMyRxRegularRxSosLists = MyRxRegularRxSosList.ObjMyRxRegularRxSosList.ToList();
                if (GetMyRxRegularRxSosLists.Count > 0)
                {
                    insertresult = true;
                    // After this line both names point to the same list instance, so the per-item
                    // edits below show through the bound property.
                    GetMyRxRegularRxSosList = GetMyRxRegularRxSosLists;
                    string Powername = "";
                    string DosageName = "";

                    for (int i = 0; i < GetMyRxRegularRxSosLists.Count; i++)
                    {
                        // A malformed thumbnail string throws FormatException. That aborts the
                        // whole loop, and the method returns false.
                        GetMyRxRegularRxSosList[i].ByteStream = Convert.FromBase64String(GetMyRxRegularRxSosLists[i].MedicinePhotoThumbnailBytes);

                        if (GetMyRxRegularRxSosList[i].PowerValue == "0.00" && GetMyRxRegularRxSosList[i].PowerUomName == "")
                        {
                            Powername = "";
                        }
                        // When the UOM is non-null this covers the previous check too. A "0.00"
                        // power with a null UOM falls to the else branch and gives "0 \t | \t".
                        if (GetMyRxRegularRxSosList[i].PowerValue == "0.00" && GetMyRxRegularRxSosList[i].PowerUomName != null)
                        {
                            Powername = "";
                        }
                        else
                        {
                            // Whole values are shortened, for example "5.00" with "mg" gives "5
                            // mg\t | \t". A value like "2.50" is kept as written: "2.50 mg\t |
                            // \t".
                            if (GetMyRxRegularRxSosList[i].PowerValue.Contains(".00"))
                            {
                                Powername = Convert.ToInt32(Math.Round(Convert.ToDouble(GetMyRxRegularRxSosList[i].PowerValue, System.Globalization.CultureInfo.InvariantCulture))) + " " + GetMyRxRegularRxSosList[i].PowerUomName + "\t | \t";
                            }
                            else
                            {
                                Powername = GetMyRxRegularRxSosList[i].PowerValue + " " + GetMyRxRegularRxSosList[i].PowerUomName + "\t | \t";
                            }
                        }

                        // Dosage follows the same rule, for example "1.00" with "Tablet" gives "1
                        // Tablet\t | \t". Unlike power, a zero dosage is never blanked.
                        if (GetMyRxRegularRxSosList[i].Dosage.Contains(".00"))
                        {
                            DosageName = Convert.ToInt32(Math.Round(Convert.ToDouble(GetMyRxRegularRxSosList[i].Dosage, System.Globalization.CultureInfo.InvariantCulture))) + " " + GetMyRxRegularRxSosList[i].DosageUOMname + "\t | \t";
                        }
                        else
                        {
                            DosageName = GetMyRxRegularRxSosList[i].Dosage + " " + GetMyRxRegularRxSosList[i].DosageUOMname + "\t | \t";
                        }

                        // Any ModeOfType other than the two known values leaves the suffix empty.
                        // A full example is "5 mg\t | \t1 Tablet\t | \tREG".
                        string SoSandReg = "";
                        if (GetMyRxRegularRxSosList[i].ModeOfType == "RxRegular")
                        { SoSandReg = "REG"; }
                        else if (GetMyRxRegularRxSosList[i].ModeOfType == "RxSos")
                        { SoSandReg = "SOS"; }

                        GetMyRxRegularRxSosList[i].MedicineStatusname = "";
                        GetMyRxRegularRxSosList[i].Values = Powername + DosageName + SoSandReg;

                        // This is overwritten on every pass, so after the loop it holds the image
                        // name of the last record.
                        ApiConstants.BlobImageDetails = GetMyRxRegularRxSosList[i].MedicineImageName;
                        GetMyRxRegularRxSosList[i].ByteStream = Convert.FromBase64String(GetMyRxRegularRxSosList[i].MedicinePhotoThumbnailBytes);
                        // The folder is obtained on every pass, and only non-empty thumbnails are
                        // written to it. Records with an empty thumbnail keep whatever
                        // PhotoLocalPath the API returned.
                        PCLStorage.IFolder folder = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("MyMedFolder");
                        if (GetMyRxRegularRxSosList[i].MedicinePhotoThumbnailBytes != "")
                        {
                            string location = await PCLHsFileSystem.StoreThumbnailImagesFile_Basetobyte(folder, GetMyRxRegularRxSosList[i].MedicinePhotoThumbnailBytes, "Mediphotos");
                            GetMyRxRegularRxSosList[i].PhotoLocalPath = location;
                        }
                    }
                    // Items are present, so the list is shown and the help panel is hidden.
                    View = false;
                    Viewhelp = true;
                }
                else
                {
                    insertresult = false;
                    View = true;
                    Viewhelp = false;
                    // The help text is the first help entry for screen 7. If there is none,
                    // indexing throws and the catch returns false.
                    Help = _jalriVikdbservices.GethelpcontentbyScreen(7)[0].Helpcontent.ToString();
                }
            }
            catch (Exception e)
            {
                insertresult = false;
                string err = e.Message.ToString();
            }

            return insertresult;
            #endregion
        }

        /// <summary>
        /// Bound list. The setter raises a change notification only when a new list is assigned,
        /// not when items change.
        /// </summary>
        public List<ObjMyRxRegularRxSosList> GetMyRxRegularRxSosList
        {
            get
            {
                return _getMyRxRegularRxSosList;
            }
            set
            {
                _getMyRxRegularRxSosList = value;
                RaisePropertyChanged(() => GetMyRxRegularRxSosList);
            }
        }

        /// <summary>
        /// Timings fetched for the tapped regular medicine. If a fetch fails, the previous contents
        /// remain.
        /// </summary>
        public List<ObjMyRxTimingsList> _MytimingList = new List<ObjMyRxTimingsList>();

        /// <summary>
        /// The SOS id is checked first, so a record with both ids is treated as SOS. A record with
        /// neither id does nothing. Because the method is async void, callers cannot await it or
        /// observe its errors.
        /// </summary>
        private async void MyRxRegularRxSosListClick(ObjMyRxRegularRxSosList item)
        {
            if (item.MyRxSosId > 0)
            {
                GetMyRxRegularRxSosLists = GetMyRxRegularRxSosList.Where(x => x.MyRxSosId == item.MyRxSosId).ToList();
                ApiConstants.MedicineListFromAPI = GetMyRxRegularRxSosLists;
                ApiConstants.FromMedList = true;
                ShowViewModel<ScheduledMedicineViewModel>();
            }
            else if (item.MyRxRegularId > 0)
            {
                #region Web Api Call
                JObject Obj1 = new JObject();
                // Timings are requested by the tapped record's MyMedicineId, not by the
                // prescription id used for the list.
                Obj1.Add("MyMedicineId", item.MyMedicineId);//based on user click select the particular Medicine id
                Obj1.Add("LanguageType", "English");
                Obj1.Add("RefreshDateTime", "2016-01-01");
                string Url = ApiConstants.GetMyRxAndSosInfoById;

                try
                {
                    RxandSosPrescforMed GetPrescriptionList = new RxandSosPrescforMed();
                    GetPrescriptionList = await _iDoctorInfoApiServices.GetUsermymedicinewithprescriptionFromAPIAsync(Obj1, Url);
                    _MytimingList = GetPrescriptionList.ObjMyRxTimingsList.ToList();
                }
                catch (Exception ex)
                {
                    ex.ToString();
                }
                #endregion

                // Only the regular record with the tapped id is kept. If the timing fetch failed,
                // navigation still happens, using whatever timings were left from before, filtered
                // by this id.
                GetMyRxRegularRxSosLists = GetMyRxRegularRxSosList.Where(x => x.MyRxRegularId == item.MyRxRegularId).ToList();//seleected list 
                ApiConstants.MedicineListFromAPI = GetMyRxRegularRxSosLists;
                _MytimingList = _MytimingList.Where(x => x.MyRxRegularId == item.MyRxRegularId).ToList();
                ApiConstants.MedicineTimingsFromAPI = _MytimingList;
                ApiConstants.FromMedList = true;
                ShowViewModel<ScheduledMedicineViewModel>();
            }

        }


        MvxCommand<ObjMyRxRegularRxSosList> _MyRxSosCommand;
        public ICommand MyRxSosCommand
        {
            get
            {
                // A typed command, so the bound tapped item is passed straight to the click
                // handler.
                _MyRxSosCommand = _MyRxSosCommand ?? new MvxCommand<ObjMyRxRegularRxSosList>(MyRxRegularRxSosListClick);
                return _MyRxSosCommand;
            }
        }

        private readonly IDoctorInfoApiServices _iDoctorInfoApiServices;
        private readonly IJalriVikDBServices _jalriVikdbservices;
        /// <summary>
        /// Both services are supplied through the constructor. The API service serves both fetches,
        /// and the database service supplies the help text.
        /// </summary>
        public PrescriptionMedicinesListViewModel(IDoctorInfoApiServices iDoctorInfoApiServices, IJalriVikDBServices jalriVikdbservices)
        {
            this._iDoctorInfoApiServices = iDoctorInfoApiServices;
            this._jalriVikdbservices = jalriVikdbservices;
        }
    }
}
