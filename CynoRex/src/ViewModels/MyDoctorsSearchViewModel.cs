/*
 * Drives a doctor search form built on MvvmCross. It fills the specialization and hospital pickers
 * from the local database, then refreshes them from the web API. Each refresh asks only for
 * changes since a timestamp kept for that list in the last-refresh table. A fixed radius list is
 * built in memory, where index 0 means no radius is chosen. DoDoctorSearchSubmitNew validates the
 * picks, posts the search and passes the results, or an empty list, to
 * MyDoctorsSearchResultViewModel through static ApiConstants fields before resetting the form.
 * Cancel and home navigation read and clear other ApiConstants flags, and two static events let
 * views react to these moves.
 */
using System;
using System.Collections.Generic;
using System.Runtime;
using System.Windows.Input;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using CynoRex.Models;
using CynoRex.ViewModels.Base;
using System.Linq;
using CynoRex.Models.WebApiModelAsync;
using CynoRex.PCLUtils;
using System.Threading.Tasks;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.WebApi.WebApiInterfaces;
using CynoRex.Services.WebApi.WebApiServices;
using CynoRex.Services.DataBase.Tables;
using CynoRex.ViewModels.MyConnections;
using Newtonsoft.Json.Linq;

namespace CynoRex.ViewModels
{
    public class MyDoctorsSearchViewModel : MvxViewModel
    {
        private readonly IJalriVikDBServices _jalriVikdbservices;
        private readonly IDoctorInfoApiServices _IDoctorInfoApiServices;
        private MvxCommand _doctorSearchCancelCommand;
        private MvxCommand _goBackToHome;
        private MvxCommand _goBackToBackCommand;
        private MvxCommand _goPopUpAddUserDoctorCommand;
        private string _FirstName;
        private string _LastName;
        private string _AssociateHospitals;
        private string _ExperienceText;
        private string _R_Region;

        /// <summary>
        /// Only the constructor fills this, through Radius(). The selection fields below start as
        /// empty MasterDataModel objects, so the bound selection properties are not null before the
        /// user picks anything.
        /// </summary>
        private List<MasterDataModel> _RadiusItems = new List<MasterDataModel>();
        private MasterDataModel _RadiusSelect = new MasterDataModel();

        private List<MasterDataModel> _specialization = new List<MasterDataModel>();
        private MasterDataModel _SpecilizationSelect = new MasterDataModel();

        private List<MasterDataModel> _hospitalList = new List<MasterDataModel>();
        private MasterDataModel _hospitalListSelect = new MasterDataModel();

        /// <summary>
        /// Source for Radius(). Each entry's index becomes its id, so "Select" is id 0. The other
        /// titles become distances when "Km" is removed at search time.
        /// </summary>
        private static readonly string[] _Radius = { "Select", "5Km", "10Km", "15Km", "20Km", "25Km", "50Km", "100Km" };

        private readonly ILastRefreshDBServices _lastrefreshDBServices;
        private readonly IJalriVikApiServices _jalriVikapiservices;
        /// <summary>
        /// Holds the id of the chosen radius. It is a field rather than a parameter because
        /// DoctorSearchValidation reads it, so it must be set before validation runs.
        /// </summary>
        public int KmsID;
        public ICommand DoctorSearchCancelCommand
        {
            get
            {
                // Each command is created on first read and then cached, so every binding gets the
                // same instance.
                _doctorSearchCancelCommand = _doctorSearchCancelCommand ?? new MvxCommand(DoDoctorSearchCancel);
                return _doctorSearchCancelCommand;
            }
        }
        public ICommand GoBackToHomeCommand
        {
            get
            {
                _goBackToHome = _goBackToHome ?? new MvxCommand(GoToHome);
                return _goBackToHome;
            }
        }

        public ICommand GoBackToBackCommand
        {
            get
            {
                _goBackToBackCommand = _goBackToBackCommand ?? new MvxCommand(BackToMyDoctorsCommand);
                return _goBackToBackCommand;
            }
        }


        public ICommand GoAddUserDoctor
        {
            get
            {
                _goPopUpAddUserDoctorCommand = _goPopUpAddUserDoctorCommand ?? new MvxCommand(AddUserDoctor);
                return _goPopUpAddUserDoctorCommand;

            }

        }
        /// <summary>
        /// Clears the name and hospital title that a search with no results leaves in ApiConstants,
        /// then opens the add-doctor popup.
        /// </summary>
        public void AddUserDoctor()
        {
            ApiConstants.searchDoctorname = "";
            ApiConstants.searchHosname = "";
            ShowViewModel<PopupAddUserDoctorViewModel>();
        }

        /// <summary>
        /// Holds the last specialization response from the API. GetMasterData replaces it on each
        /// call that reaches the network.
        /// </summary>
        public AllMastersModel speacializationmastersfromapi = new AllMastersModel();

        /// <summary>
        /// The radius list is built first. GetallMasterData then starts both refreshes, and each
        /// shows its cached list and sends its request before usually returning here at its first
        /// await. GetDataFromDB then reloads both cached lists. API replies arrive later and
        /// replace the lists with their own change notifications.
        /// </summary>
        public MyDoctorsSearchViewModel(ILastRefreshDBServices LastrefreshDBServices,
            IJalriVikApiServices JalriVikapiservices, IJalriVikDBServices jalriVikdbservices,IDoctorInfoApiServices HsIDoctorInfoApiServices)
        {
            _lastrefreshDBServices = LastrefreshDBServices;
            _jalriVikapiservices = JalriVikapiservices;
            _jalriVikdbservices = jalriVikdbservices;
            _IDoctorInfoApiServices = HsIDoctorInfoApiServices;
            _RadiusItems = Radius();
            GetallMasterData();
            GetDataFromDB();


        }

        /// <summary>
        /// Async void, so callers cannot wait for it and its exceptions stay inside its own catch
        /// blocks. It shows the cached list at once. It then asks for specializations changed since
        /// the time stored under api ID 124, sending SpecilizationID 0 and LanguageType English.
        /// </summary>
        public async void GetMasterData()
        {
            try
            {
                _specialization = _jalriVikdbservices.getSpecializationMasterslistfromDB();
                RaisePropertyChanged(() => Specilization);
                string method = ApiConstants.GetSpcializationMaster;
                JObject objSpecializationMaster = new JObject();
                objSpecializationMaster.Add("SpecilizationID", 0);
                objSpecializationMaster.Add("LanguageType", "English");
                // Indexing [0] assumes a refresh row exists for ID 124. If there is none, the read
                // throws and the outer catch ends the method with only the cached list shown.
                objSpecializationMaster.Add("RefreshDateTime",
                    _lastrefreshDBServices.SelectWithApiID(124)[0].lastupdateddate);
                try
                {
                    // The network step runs only when the connectivity check, waited on
                    // synchronously, reports a connection.
                    if (Utils.CheckInternet().Result)
                    {
                        speacializationmastersfromapi =
                            await _jalriVikapiservices.GetAllMastersFromAPISignUPAsync(objSpecializationMaster, method);
                        // A null or empty list means nothing changed, so the cache, the stored
                        // timestamp and the displayed list all stay as they are.
                        if (speacializationmastersfromapi.objSpecializationMasterList != null &&
                            speacializationmastersfromapi.objSpecializationMasterList.Count > 0)
                        {
                            lastrefreshapi objRefreshtime = new lastrefreshapi();
                            objRefreshtime.apiname = _lastrefreshDBServices.SelectWithApiID(124)[0].apiname;
                            objRefreshtime.id = _lastrefreshDBServices.SelectWithApiID(124)[0].id;
                            // The server's RefreshDateTime on the first returned item becomes the
                            // new stored timestamp, once the rows are written. The next request
                            // then asks only for changes after it.
                            objRefreshtime.lastupdateddate =
                                speacializationmastersfromapi.objSpecializationMasterList[0].RefreshDateTime;
                            // The displayed list is re-read from the database only when the insert
                            // reports success.
                            if (_jalriVikdbservices.InsertSpecializationMastersforAsync(speacializationmastersfromapi))
                            {
                                _specialization = _jalriVikdbservices.getSpecializationMasterslistfromDB();
                            }
                            _lastrefreshDBServices.UpdateLastRefresh(objRefreshtime);
                            RaisePropertyChanged(() => Specilization);
                        }



                    }
                }
                catch (Exception ex)
                {
                    ex.Message.ToString();
                }

            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
        }

        /// <summary>
        /// Returns true when validation passes and the request completes, whether or not doctors
        /// were found. It returns false on a validation message or any exception. Example:
        /// specialization id 3, a place ID set and radius "10Km" (id 2) send IN_SpecializationID 3
        /// and Kilometers "10".
        /// </summary>
        public async Task<bool> DoDoctorSearchSubmitNew()
        {
            bool _issuccess = false;
            try
            {
                bool ObjResult = false;
                DoctorsSearch ObjDoctorSearch = new DoctorsSearch();
                ObjDoctorSearch.FirstName = _FirstName;
                ObjDoctorSearch.LastName = _LastName;
                // Specialization and hospital are sent as the ids of the chosen MasterDataModel
                // items. Location is read from ApiConstants.Google_PlaceID, not from a field of
                // this class.
                ObjDoctorSearch.Specialization = SpecilizationSelect.id;
                ObjDoctorSearch.Experience = _ExperienceText;
                ObjDoctorSearch.AssociateHospital = _hospitalListSelect.id;
                    ObjDoctorSearch.Location = ApiConstants.Google_PlaceID;

                // Null, empty, the text "null" and a lone newline all become "", so the request
                // carries an empty name instead of any of these.
                if (ObjDoctorSearch.FirstName == null || ObjDoctorSearch.FirstName == string.Empty || ObjDoctorSearch.FirstName == "null" || ObjDoctorSearch.FirstName == "\n")
                {
                    ObjDoctorSearch.FirstName = "";
                }
                // Must be assigned before DoctorSearchValidation runs, because that method reads
                // KmsID rather than taking it as an argument.
                KmsID = RadiusSelect.id;
                string Valid = DoctorSearchValidation(ObjDoctorSearch);
                if (Valid == "")
                {
                    ObjResult = true;
                    _issuccess = true;
                }
                else
                {
                    ObjResult = false;
                    _issuccess = false;
                    ReportError(Valid);
                }
                if (ObjResult)
                {
                    string Kilometers = "";
                    if (KmsID == 0)
                    {
                        Kilometers = "";
                    }
                    else
                    {
                        // With a non-zero id the chosen title, such as "25Km", is used and is sent
                        // as "25" after the Replace below.
                        Kilometers = RadiusSelect.title;
                    }
                    string method = ApiConstants.GetSearchDoctorsList;
                    var searchdoctorsObj = new Newtonsoft.Json.Linq.JObject();
                    searchdoctorsObj.Add("IN_FirstName", ObjDoctorSearch.FirstName);
                    searchdoctorsObj.Add("Kilometers", Kilometers.Replace("Km",""));
                    searchdoctorsObj.Add("IN_SpecializationID", ObjDoctorSearch.Specialization);
                    searchdoctorsObj.Add("IN_AssociateHospID", ObjDoctorSearch.AssociateHospital);              
                    searchdoctorsObj.Add("PlaceID", ApiConstants.Google_PlaceID);

                    var _searchresult = await DoctorInfoApiServices.GetDoctorSearchResultfromapiAsync(searchdoctorsObj, method);

                    // If the result or its list is null, reading Count throws, and the catch
                    // returns false with nothing stored or navigated.
                    if (_searchresult.objSearchDoctorsList.Count > 0)
                    {

              
                        _issuccess = true;
                        // Results are passed on through this static field, not as navigation
                        // parameters.
                        ApiConstants.ObjSearchDoctorsListAsyncFromApi = _searchresult.objSearchDoctorsList;
                        // After this clearing, a new search fails validation with "Please select
                        // location" until a place ID is set again. checkedc and checkedcID are
                        // reset as well.
                        ApiConstants.Google_PlaceID = "";
                        ApiConstants.checkedc = "";
                        ApiConstants.checkedcID = 0;
                        // Each picker goes back to its first entry, and entry 0 of the radius list
                        // is "Select". An empty specialization or hospital list makes the [0] read
                        // throw, which lands in the catch with false after the results were
                        // already stored.
                        _RadiusSelect = _RadiusItems[0];
                        RaisePropertyChanged(() => RadiusSelect);
                        Radius();
                        ExperienceText = "";
                        AssociateHospitals = "";
                        FirstName = "";
                
                        _SpecilizationSelect = _specialization[0];
                        RaisePropertyChanged(() => SpecilizationSelect);
                        _hospitalListSelect = _hospitalList[0];
                        RaisePropertyChanged(() => HospitalListSelect);
                        ShowViewModel<MyDoctorsSearchResultViewModel>();
                    }

                    else
                    {
                        _issuccess = true;
                        // The searched name and hospital title are saved here, before FirstName is
                        // cleared below, so they outlast the form reset.
                        ApiConstants.searchDoctorname = _FirstName;
                        ApiConstants.searchHosname = _hospitalListSelect.title;
                        ApiConstants.ObjSearchDoctorsListAsyncFromApi = new List<ObjSearchDoctorsList>();
                        // The message is shown, yet navigation still goes to the result view
                        // model, which receives an empty list.
                        ReportError("No Results Found...");
                        ApiConstants.Google_PlaceID = "";
                        ApiConstants.checkedc = "";
                        ApiConstants.checkedcID = 0;
                        _RadiusSelect = _RadiusItems[0];
                        RaisePropertyChanged(() => RadiusSelect);
                        ExperienceText = "";
                        AssociateHospitals = "";
                        FirstName = "";
                   
                        _SpecilizationSelect = _specialization[0];
                        RaisePropertyChanged(() => SpecilizationSelect);
                        _hospitalListSelect = _hospitalList[0];
                        RaisePropertyChanged(() => HospitalListSelect);
                        ShowViewModel<MyDoctorsSearchResultViewModel>();
                    }
                }
            }
            catch (Exception ex)
            {
                _issuccess = false;
                ex.Message.ToString();
            }
            return _issuccess;
        }
        /// <summary>
        /// Every branch closes this view model. It goes further only when no flag test returns
        /// first. That requires DoctorCheckedFromMyReportOtherDoctors not "Yes", FromEdit neither
        /// "Yes" nor "No", DoctorCheckedFromMyMedicineOtherDoctors neither "Yes" nor "No", and
        /// DoctorCheckedFromUploadPrescriptionOtherDoctors not "Yes". With all of these empty, for
        /// example, that path is taken.
        /// </summary>
        public void DoDoctorSearchCancel()
        {
            if (ApiConstants.DoctorCheckedFromMyReportOtherDoctors == "Yes")
            {
                if (ApiConstants.FromEdit == "Yes")
                {
                    Close(this);
                    return;
                }
                else
                {
                    Close(this);
                    return;
                }
            }
            else
            {

                if (ApiConstants.FromEdit == "Yes")
                {
                    Close(this);
                    return;
                }
                if (ApiConstants.FromEdit == "No")
                {
                    Close(this);
                    return;
                }
                if (ApiConstants.DoctorCheckedFromMyMedicineOtherDoctors == "Yes")
                {
                    Close(this);
                    return;
                }
                if (ApiConstants.DoctorCheckedFromMyMedicineOtherDoctors == "No")
                {
                    Close(this);
                    return;
                }
                if (ApiConstants.DoctorCheckedFromUploadPrescriptionOtherDoctors == "Yes")
                {
                    if (ApiConstants.DoctorFromMyPres == "Yes")
                    {
                        Close(this);
                        return;
                    }
                    if (ApiConstants.FromEdit == "Yes")
                    {
                        Close(this);
                        return;
                    }
                    else
                    {
                        Close(this);
                        return;
                    }
                }



                // On that path it clears the saved search text and closes this view model. It then
                // raises ClickDone, selects tab 0 and opens ConnectionsViewModel.
                ApiConstants.searchDoctorname = "";
                ApiConstants.searchHosname = "";
                Close(this);
              
                CallForView();
                ApiConstants.Tabselected = 0;
                ShowViewModel<ConnectionsViewModel>();
            }
        }
        /// <summary>
        /// Both events are static, so a handler attached once hears raises from every instance
        /// until it is removed. The sender is the instance that raised the event.
        /// </summary>
        public static event FabClickDoneEvent FabClickDone;

        protected virtual void OnFabClickDone()
        {
            FabClickDone?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// CallFromView raises FabClickDone, while CallForView raises ClickDone. The names differ
        /// by one word, so check which event a caller needs.
        /// </summary>
        public void CallFromView()
        {
            OnFabClickDone();
        }
        public static event ClickDoneEvent ClickDone;

        protected virtual void OnClickDone()
        {
            ClickDone?.Invoke(this, EventArgs.Empty);
        }

        public void CallForView()
        {
            OnClickDone();
        }
        /// <summary>
        /// Raises FabClickDone first, then clears the navigation flags and search text, closes this
        /// view model and opens MainViewModel. The catch repeats the same reset, so a failure
        /// partway through still ends on MainViewModel.
        /// </summary>
        public void GoToHome()
        {
            try
            {
                CallFromView();
                ApiConstants.DoctorCheckedFromMyReportOtherDoctors = "";
                ApiConstants.DoctorCheckedFromUploadPrescriptionOtherDoctors = "";
                ApiConstants.FromDoctorSearch = "";
                ApiConstants.FromEdit = "";
                ApiConstants.DoctorFromMyPres = "";
                ApiConstants.FromDoctorSearch = "";
                ApiConstants.searchDoctorname = "";
                ApiConstants.searchHosname = "";
                Close(this);
                ShowViewModel<MainViewModel>();
            }
            catch (Exception ex)
            {
                ex.Message.ToString();

                ApiConstants.DoctorCheckedFromMyReportOtherDoctors = "";
                ApiConstants.DoctorCheckedFromUploadPrescriptionOtherDoctors = "";
                ApiConstants.FromDoctorSearch = "";
                ApiConstants.FromEdit = "";
                ApiConstants.DoctorFromMyPres = "";
                ApiConstants.FromDoctorSearch = "";
                ApiConstants.searchDoctorname = "";
                ApiConstants.searchHosname = "";
                Close(this);
                ShowViewModel<MainViewModel>();
            }


        }

        /// <summary>
        /// This closes the current view model and returns to the previous screen.
        /// </summary>
        public void BackToMyDoctorsCommand()
        {
            Close(this);
        }


        /// <summary>
        /// Resolves IErrorReporter from the Mvx container on each call, so a reporter must be
        /// registered before any error is shown.
        /// </summary>
        public void ReportError(string error)
        {
            Mvx.Resolve<IErrorReporter>().ReportError(error);
        }
        /// <summary>
        /// Without a connection it only reports an error, and the cached lists loaded by
        /// GetDataFromDB are all that show. RaiseAllPropertiesChanged fires right after both loads
        /// start and before their API replies, which raise their own notifications later.
        /// </summary>
        public void GetallMasterData()
        {
            if (Utils.CheckInternet().Result == true)
            {
                GetMasterData();
                GetDoctorHospitalList();
            }
            else
            {
                ReportError("Please Check Internet...");
            }
            RaiseAllPropertiesChanged();
        }
        /// <summary>
        /// Follows the same steps as GetMasterData, but for hospitals. It shows the cached list
        /// first, then sends HospitalID 0 with the time stored under api ID 123.
        /// </summary>
        public async void GetDoctorHospitalList()
        {
            try
            {
                _hospitalList = _jalriVikdbservices.getDoctorhospitallistMastersfromDB();
                RaisePropertyChanged(() => HospitalList);
                JObject objHospitalMaster = new JObject();
                objHospitalMaster.Add("HospitalID", 0);
                objHospitalMaster.Add("LanguageType", "English");
                objHospitalMaster.Add("RefreshDateTime",
                    _lastrefreshDBServices.SelectWithApiID(123)[0].lastupdateddate);
                string method = ApiConstants.GetHospitalNamesListMasters;
                GetHospitalNamesList ObjHospitalList = new GetHospitalNamesList();
                if (Utils.CheckInternet().Result)
                {
                    ObjHospitalList = await _jalriVikapiservices.GetHospitalmastersFromAPI(objHospitalMaster, method);
                    if (ObjHospitalList.objHospitalNamesList != null && ObjHospitalList.objHospitalNamesList.Count > 0)
                    {
                        lastrefreshapi objRefreshtime = new lastrefreshapi();
                        objRefreshtime.apiname = _lastrefreshDBServices.SelectWithApiID(123)[0].apiname;
                        objRefreshtime.id = _lastrefreshDBServices.SelectWithApiID(123)[0].id;
                        objRefreshtime.lastupdateddate =
                            ObjHospitalList.objHospitalNamesList[0].RefreshDateTime;
                        // Unlike the specialization refresh, the insert result is not checked
                        // here. The list is re-read after the timestamp has been saved.
                        _jalriVikdbservices.InsertdoctorhospitallistMasters(ObjHospitalList.objHospitalNamesList);
                        _lastrefreshDBServices.UpdateLastRefresh(objRefreshtime);
                        _hospitalList = _jalriVikdbservices.getDoctorhospitallistMastersfromDB();
                        RaisePropertyChanged(() => HospitalList);
                    }
                }

            }
            catch (Exception ex)
            {
                ex.Message.ToString();

            }

        }
        /// <summary>
        /// Reads both cached lists synchronously with no network access. The constructor calls it
        /// last.
        /// </summary>
        public void GetDataFromDB()
        {
            _specialization = _jalriVikdbservices.getSpecializationMasterslistfromDB();
            RaisePropertyChanged(() => Specilization);
            _hospitalList = _jalriVikdbservices.getDoctorhospitallistMastersfromDB();
            RaisePropertyChanged(() => HospitalList);
        }

        /// <summary>
        /// Returns a new list on each call, with ids in array order. So id 2 is "10Km" and id 7 is
        /// "100Km".
        /// </summary>
        public List<MasterDataModel> Radius()
        {
            List<MasterDataModel> ListofKilometersUI = new List<MasterDataModel>();
            List<Kilometers> Obj1 = new List<Kilometers>();
            MasterDataModel client = new MasterDataModel();
            for (var i = 0; i < _Radius.Count(); i++)
            {
                client = new MasterDataModel();

                client.id = i;
                client.title = _Radius[i];
                ListofKilometersUI.Add(client);
            }

            return ListofKilometersUI;
        }

        /// <summary>
        /// Checks in a fixed order and returns only the first failure: specialization id, then
        /// location, then KmsID. An empty string means valid. Example: specialization 0 yields
        /// "Please select specialization" whatever else is set, and specialization 4 with place ID
        /// "" and KmsID 3 yields "Please select location".
        /// </summary>
        public string DoctorSearchValidation(DoctorsSearch ObjDoctorSearch)
        {

            string strResult = "";
            if (ObjDoctorSearch.Specialization != 0)
            {
                // The text "null" counts as a missing location, the same as null and "".
                if (ObjDoctorSearch.Location != "" && ObjDoctorSearch.Location != null && ObjDoctorSearch.Location != "null")
                {
                    if (KmsID != 0)
                    {
                        strResult = "";
                    }
                    else
                    {
                        strResult = "Please select Kms";
                    }
                }
                else
                {
                    strResult = "Please select location";
                }
            }
            else
            {
                strResult = "Please select specialization";
            }
            return strResult;



        }

        /// <summary>
        /// Delegate types for the two static events. In this class args is always EventArgs.Empty.
        /// </summary>
        public delegate void FabClickDoneEvent(object sender, EventArgs args);

        public delegate void ClickDoneEvent(object sender, EventArgs args);

        /// <summary>
        /// Each setter raises a change notification on every assignment, even when the value is
        /// unchanged. Code in this class that writes the backing fields directly bypasses the
        /// setters and raises the notification itself.
        /// </summary>
        public List<MasterDataModel> RadiusItems
        {
            get { return _RadiusItems; }
            set
            {
                _RadiusItems = value;
                RaisePropertyChanged(() => RadiusItems);
            }
        }
        public MasterDataModel RadiusSelect
        {
            get { return _RadiusSelect; }
            set
            {
                _RadiusSelect = value;
                RaisePropertyChanged(() => RadiusSelect);
            }
        }
        public List<MasterDataModel> Specilization
        {
            get { return _specialization; }
            set
            {
                _specialization = value;
                RaisePropertyChanged(() => Specilization);
            }
        }
        public MasterDataModel SpecilizationSelect
        {
            get { return _SpecilizationSelect; }
            set
            {
                _SpecilizationSelect = value;
                RaisePropertyChanged(() => SpecilizationSelect);
            }
        }

        public string FirstName
        {
            get { return _FirstName; }
            set
            {
                _FirstName = value;
                RaisePropertyChanged(() => FirstName);
            }
        }
        public string LastName
        {
            get { return _LastName; }
            set
            {
                _LastName = value;
                RaisePropertyChanged(() => LastName);
            }
        }
        public string AssociateHospitals
        {
            get { return _AssociateHospitals; }
            set
            {
                _AssociateHospitals = value;
                RaisePropertyChanged(() => AssociateHospitals);
            }
        }
        public string ExperienceText
        {
            get { return _ExperienceText; }
            set
            {
                _ExperienceText = value;
                RaisePropertyChanged(() => ExperienceText);
            }
        }
        public string GetRegion
        {
            get { return _R_Region; }
            set
            {
                _R_Region = value;
                RaisePropertyChanged(() => GetRegion);
            }
        }

        public List<MasterDataModel> HospitalList
        {
            get { return _hospitalList; }
            set
            {
                _hospitalList = value;
                RaisePropertyChanged(() => HospitalList);
            }
        }

        public MasterDataModel HospitalListSelect
        {
            get { return _hospitalListSelect; }
            set
            {
                _hospitalListSelect = value;
                RaisePropertyChanged(() => HospitalListSelect);
            }
        }
    }


}
