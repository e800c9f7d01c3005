/*
 * Backs a popup where the user adds a doctor of their own: the view binds name, phone, hospital
 * and country fields plus add and cancel commands. Saving checks the name and phone, posts a JSON
 * record to the remote save endpoint, stores the returned doctor in the local database, and copies
 * the new id and name into static ApiConstants slots that other screens read. Static ApiConstants
 * values also prefill the form when it is built and choose where the popup goes after a successful
 * save. Loader and completion signals reach the view through three static events.
 */
using CynoRex.Models;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.WebApi.WebApiServices;
using CynoRex.ViewModels.MyConnections;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace CynoRex.ViewModels
{
    public class PopupAddUserDoctorViewModel : MvxViewModel
    {

        /// <summary>
        /// Raised through CallForView, and only on the success path where the popup was opened from
        /// a doctor search.
        /// </summary>
        public delegate void ClickDoneEvent(object sender, EventArgs args);
        /// <summary>
        /// Static, so a handler attached by any view receives raises from every instance, and it
        /// stays attached until it is removed explicitly.
        /// </summary>
        public static event ClickDoneEvent ClickDone;

        public delegate void FabClickDoneEvent(object sender, EventArgs args);
        /// <summary>
        /// Raised through CallFromView after a successful save whenever the popup was not opened
        /// from a doctor search.
        /// </summary>
        public static event PopupAddUserDoctorViewModel.FabClickDoneEvent FabClickDone;

        public delegate void OnClickDoneEvent(object sender, EventArgs args);
        /// <summary>
        /// Raised through LoaderFromView each time Loaderval changes; the sender is this instance,
        /// so a handler can read Loaderval from it.
        /// </summary>
        public static event PopupAddUserDoctorViewModel.OnClickDoneEvent OnClickDone;
        /// <summary>
        /// The Call/Loader wrappers below are the public entry points; these protected virtual
        /// raisers let a subclass change what happens before or instead of the raise.
        /// </summary>
        protected virtual void OnFabClickDone()
        {
            FabClickDone?.Invoke(this, EventArgs.Empty);
        }
        public void CallFromView()
        {
            OnFabClickDone();
        }


        protected virtual void ClickDoneView()
        {
            ClickDone?.Invoke(this, EventArgs.Empty);
        }
        public void CallForView()
        {
            ClickDoneView();
        }

        protected virtual void OnClickForLoaderDone()
        {
            OnClickDone?.Invoke(this, EventArgs.Empty);
        }
        public void LoaderFromView()
        {
            OnClickForLoaderDone();
        }

        #region Properties Region
        /// <summary>
        /// Country list loaded once in the constructor; the view can offer it for choosing
        /// CountrycodeSelected.
        /// </summary>
        private List<MasterDataModel> _countrycode = new List<MasterDataModel>();

        public List<MasterDataModel> Countrycode
        {
            get { return _countrycode; }
            set
            {
                _countrycode = value;
                RaisePropertyChanged(() => Countrycode);
            }
        }

        /// <summary>
        /// Starts as a fresh MasterDataModel rather than null, so SaveUserDoctor can read and write
        /// its id even when the user never picks a country.
        /// </summary>
        private MasterDataModel _countrycodeselected = new MasterDataModel();
        public MasterDataModel CountrycodeSelected
        {
            get { return _countrycodeselected; }
            set
            {
                _countrycodeselected = value;
                RaisePropertyChanged(() => CountrycodeSelected);
            }
        }

        private string _DoctorName;
        public string DoctorName
        {
            get
            { return _DoctorName; }
            set
            {
                _DoctorName = value;
                RaisePropertyChanged(() => DoctorName);
            }
        }
        private string _DoctorPhNo;
        /// <summary>
        /// Bound phone text; SaveUserDoctor reads the backing field _DoctorPhNo and checks its
        /// length, not its characters.
        /// </summary>
        public string PhoneNumber
        {
            get
            { return _DoctorPhNo; }
            set
            {
                _DoctorPhNo = value;
                RaisePropertyChanged(() => PhoneNumber);
            }
        }

        private bool _AddclickEnable;
        /// <summary>
        /// Bound to the add button's enabled state: SaveUserDoctor clears it on entry to block
        /// repeat taps and sets it back on every failure path and in both success try and catch.
        /// </summary>
        public bool AddclickEnable
        {
            get
            { return _AddclickEnable; }
            set
            {
                _AddclickEnable = value;
                RaisePropertyChanged(() => AddclickEnable);
            }
        }

        private string _HospitalName;
        public string HospitalName
        {
            get
            { return _HospitalName; }
            set
            {
                _HospitalName = value;
                RaisePropertyChanged(() => HospitalName);
            }
        }
        #endregion

        #region ClickCommands Region
        private MvxCommand _goSaveCommandclickcommand;
        /// <summary>
        /// Created on first read and cached in the field, so the view always binds to the same
        /// command instance.
        /// </summary>
        public ICommand AddClickCommand
        {
            get
            {
                _goSaveCommandclickcommand = _goSaveCommandclickcommand ?? new MvxCommand(SaveUserDoctor);
                return _goSaveCommandclickcommand;
            }
        }
        private MvxCommand _goCancelClickCommand;
        public ICommand CancelClickCommand
        {
            get
            {
                _goCancelClickCommand = _goCancelClickCommand ?? new MvxCommand(CancelClick);
                return _goCancelClickCommand;
            }
        }

        /// <summary>
        /// Clears the search prefill so the next popup opens with empty name and hospital fields,
        /// then closes without saving.
        /// </summary>
        public void CancelClick()
        {
            ApiConstants.searchDoctorname = "";
            ApiConstants.searchHosname = "";
            Close(this);
        }
        #endregion
        /// <summary>
        /// Rows of the stored login; SaveUserDoctor reads only the first row's userid, so at least
        /// one row must exist before a save, or indexing throws ArgumentOutOfRangeException.
        /// </summary>
        private List<userlogindetails> logindetails = new List<userlogindetails>();

        private IJalriVikDBServices _jalriVikdbservices;
        private readonly IUserInfoDBServices _userInfoDBservices;
        private readonly IUserDoctorDBServices _userDoctorDetailsDBServices;
        public PopupAddUserDoctorViewModel(IJalriVikDBServices jalriVikdbservices, IUserInfoDBServices userInfoDBservices, IUserDoctorDBServices UserDoctorDetailsDBServices)
        {

            // The add button starts enabled; each save attempt disables it until that attempt
            // ends.
            AddclickEnable = true;
            _jalriVikdbservices = jalriVikdbservices;
            _userInfoDBservices = userInfoDBservices;
            _userDoctorDetailsDBServices = UserDoctorDetailsDBServices;
            logindetails = _userInfoDBservices.GetUserLoginDetailsfromDB();
            // Assigned to the backing field, so no change notification is raised for Countrycode
            // here.
            _countrycode = Services.DataBase.DBServices.JalriVikDBServices.GetCountrycodeMastersDB();

            // Prefills from values another screen left in ApiConstants; an empty string means
            // nothing to carry over.
            if (ApiConstants.searchDoctorname != "")
            {
                DoctorName = ApiConstants.searchDoctorname;
                RaisePropertyChanged(() => DoctorName);
            }
            if (ApiConstants.searchHosname != "")
            {
                HospitalName = ApiConstants.searchHosname;
                RaisePropertyChanged(() => HospitalName);
            }

        }

        /// <summary>
        /// async void, so the caller cannot await it. The name is checked first; a non-empty phone
        /// then takes the validated branch with a 10-character minimum and the chosen country,
        /// while an empty phone takes a second branch that saves with phone "" and country id 0.
        /// Both branches build the same JSON, check connectivity, post it, and on success run
        /// identical local-store, ApiConstants and navigation steps.
        /// </summary>
        public async void SaveUserDoctor()
        {
            AddclickEnable = false;
            // Rejects null, empty and space-only names; Trim(' ') removes only spaces, so a name
            // made only of tabs still passes.
            if (_DoctorName != null && _DoctorName != "" && _DoctorName.Trim(' ') != "")
            {
                if (_DoctorPhNo != null && _DoctorPhNo != "")
                {

                    // Only the length is tested: "987654321" (9 characters) is rejected with a
                    // message, while any entry of 10 or more characters is accepted.
                    if (_DoctorPhNo.Length < 10)
                    {
                        AddclickEnable = true;
                        Loaderval = false;
                        LoaderFromView();
                        ReportError("Please Enter 10 Digit Mobile Number");
                    }
                    else
                    {

                        if (_countrycodeselected.id == 0)
                        {
                            _countrycodeselected.id = 0;
                        }

                        // Spaces are trimmed from the stored name so the posted and cached names
                        // match.
                        _DoctorName = _DoctorName.Trim(' ').ToString();
                        // Loaderval is set before every LoaderFromView call so handlers see the
                        // new state when the event fires.
                        Loaderval = true;
                        LoaderFromView();
                        string urlpath = ApiConstants.MyReportsSaveUserDoctor;
                        JObject jPostDataApi = new JObject();

                        // New-record payload: ID and specialization are sent as 0, and the
                        // logged-in user's id fills UserID, CreatedBy and UpdatedBy.
                        jPostDataApi.Add("UserDoctorID", 0);
                        jPostDataApi.Add("UserDoctorName", _DoctorName);
                        jPostDataApi.Add("UserDoctorPhoneNumber", _DoctorPhNo);
                        jPostDataApi.Add("UserDoctorSpecializationID", 0);
                        jPostDataApi.Add("HospitalOrClinic", _HospitalName);
                        jPostDataApi.Add("ishs", false);
                        jPostDataApi.Add("UserID", logindetails[0].userid);
                        jPostDataApi.Add("CreatedBy", logindetails[0].userid);
                        jPostDataApi.Add("UpdatedBy", logindetails[0].userid);
                        jPostDataApi.Add("CountryID", _countrycodeselected.id);

                        SuccessResult respR = new SuccessResult();
                        // Blocks on the connectivity task's result before the awaited save; when
                        // it reports no connection the save is skipped and the Check Internet
                        // message is shown.
                        var checkInternet = Utils.CheckInternet().Result;
                        if (checkInternet)
                        {
                            SuccessResult id = await DoctorInfoApiServices.SaveNew(jPostDataApi, urlpath);
                            // NewID is converted before IsSuccessful is tested, so the conversion
                            // runs on a failed save too.
                            long newdoctorid = System.Convert.ToInt64(id.NewID);
                            if (id.IsSuccessful)
                            {

                                // Convert.ToInt32 on the long id throws OverflowException above
                                // 2,147,483,647; this line sits outside the try below.
                                ApiConstants.MyReportsDoctorIDEdt = Convert.ToInt32(newdoctorid);
                                ApiConstants.MyReportsDoctorNameEdt = _DoctorName;
                                // Everything that caches the new doctor is wrapped so a failure
                                // here only hides the loader and re-enables the button; the
                                // success message and navigation below still run.
                                try
                                {
                                    ApiConstants.MyReportEdtSaveSuccess = "Yes";
                                    var userdatavalue = new List<userdoctorlist>();

                                    var criusermastervalues = new userdoctorlist();

                                    criusermastervalues.doctorfirstname = _DoctorName;
                                    criusermastervalues.contactNumber = _DoctorPhNo;
                                    criusermastervalues.contactNumber_D = _DoctorPhNo;
                                    criusermastervalues.HospitalOrClinic = _HospitalName;
                                    ApiConstants.UploadPrescriptionHospitalName = _HospitalName;
                                    // Marks the cached doctor with IsUserDocotor "No", the value
                                    // every save from this popup uses.
                                    criusermastervalues.IsUserDocotor = "No";
                                    criusermastervalues.doctorid = Convert.ToInt32(newdoctorid);
                                    userdatavalue.Add(criusermastervalues);
                                    if (userdatavalue.Count > 0)
                                    {
                                        // Stores the new doctor in the local database with the
                                        // server-issued id, so local lists can show it without
                                        // another fetch.
                                        _userDoctorDetailsDBServices.InsertUserDoctorDetails(userdatavalue.ToList());
                                    }

                                    // Copies the new doctor's id and display name into each
                                    // screen's slot (reports, report edit, scheduled medicine,
                                    // prescription upload) so whichever screen opened the popup
                                    // can pick it up. titleName is never set here, so the name is
                                    // built from titleName's default plus the first name.
                                    ApiConstants.MyReportsDoctorID = userdatavalue[0].doctorid;
                                    ApiConstants.MyReportsDoctorName = userdatavalue[0].titleName + userdatavalue[0].doctorfirstname;


                                    ApiConstants.MyReportsDoctorIDEdt = userdatavalue[0].doctorid;
                                    ApiConstants.MyReportsDoctorNameEdt = userdatavalue[0].titleName + userdatavalue[0].doctorfirstname;

                                    ApiConstants.SchMedDoctorId = userdatavalue[0].doctorid;
                                    ApiConstants.SchMedDoctorName = userdatavalue[0].titleName + userdatavalue[0].doctorfirstname;

                                    ApiConstants.UploadPrescriptionDoctorName = userdatavalue[0].titleName + userdatavalue[0].doctorfirstname;
                                    ApiConstants.EditDoctorIdforPres = userdatavalue[0].doctorid;

                                    ApiConstants.EditDoctorIdforPresAfterEdited = userdatavalue[0].doctorid;
                                    AddclickEnable = true;
                                }
                                catch (Exception)
                                {
                                    Loaderval = false;
                                    LoaderFromView();
                                    AddclickEnable = true;
                                }
                                // Either way the result is shown through ReportError, which is
                                // used for success as well as failure messages.
                                if (ApiConstants.DoctorFromMyPres == "Yes")
                                {
                                    ReportError("Added Successfully");
                                }
                                else
                                {
                                    ReportError("Added Successfully");
                                }

                                // Clears the search prefill, as CancelClick does, so a later popup
                                // does not reopen with this doctor's name.
                                ApiConstants.searchDoctorname = "";
                                ApiConstants.searchHosname = "";
                                Loaderval = false;
                                LoaderFromView();
                                // From a doctor search: raise ClickDone, close, select tab 0 and
                                // open the connections screen. Otherwise raise FabClickDone and
                                // close; each nested flag branch below also ends in Close(this).
                                if (ApiConstants.FromDoctorSearch == "Yes")
                                {
                                    CallForView();
                                    Close(this);
                                    ApiConstants.Tabselected = 0;
                                    ShowViewModel<ConnectionsViewModel>();

                                }
                                else
                                {
                                    CallFromView();

                                    if (ApiConstants.DoctorCheckedFromUploadPrescriptionOtherDoctors == "Yes")//CALLED FROM WITH OTHER DOCTOR
                                    {
                                        Close(this);
                                    }
                                    else
                                    {

                                        if (ApiConstants.FromEdit == "Yes")
                                        {
                                            Close(this);
                                        }
                                        else if (ApiConstants.FromEdit == "No")
                                        {
                                            Close(this);
                                        }
                                        else
                                        {

                                            if (ApiConstants.DoctorCheckedFromMyMedicineOtherDoctors == "Yes")//CALLED FROM WITH OTHER DOCTOR
                                            {
                                                Close(this);
                                            }
                                            else if (ApiConstants.DoctorCheckedFromMyMedicineOtherDoctors == "No")
                                            {
                                                Close(this);
                                            }
                                            else
                                            {
                                                Close(this);
                                            }
                                        }
                                    }


                                }
                                // Hides the loader again after navigation, so it ends off on the
                                // success path whatever the catch did.
                                Loaderval = false;
                                LoaderFromView();
                            }
                            else
                            {
                                // Server reported failure: stop the loader and re-enable the
                                // button so the user can retry with the form unchanged.
                                Loaderval = false;
                                LoaderFromView();
                                AddclickEnable = true;
                                ReportError("Adding Failed, Please Try Again...");

                            }
                        }
                        else
                        {
                            Loaderval = false;
                            LoaderFromView();
                            AddclickEnable = true;
                            ReportError("Please Check Internet...");

                        }
                    }
                }
                else if (_DoctorPhNo == null || _DoctorPhNo == "")
                {
                    Loaderval = true;
                    LoaderFromView();
                    _DoctorName = _DoctorName.Trim(' ').ToString();
                    _DoctorPhNo = "";
                    _countrycodeselected.id = 0;
                    string urlpath = ApiConstants.MyReportsSaveUserDoctor;
                    JObject jPostDataApi = new JObject();

                    jPostDataApi.Add("UserDoctorID", 0);
                    jPostDataApi.Add("UserDoctorName", _DoctorName);
                    jPostDataApi.Add("UserDoctorSpecializationID", 0);
                    jPostDataApi.Add("UserDoctorPhoneNumber", _DoctorPhNo);
                    jPostDataApi.Add("HospitalOrClinic", _HospitalName);
                    jPostDataApi.Add("ishs", false);
                    jPostDataApi.Add("UserID", logindetails[0].userid);
                    jPostDataApi.Add("CreatedBy", logindetails[0].userid);
                    jPostDataApi.Add("UpdatedBy", logindetails[0].userid);
                    jPostDataApi.Add("CountryID", _countrycodeselected.id);

                    SuccessResult respR = new SuccessResult();
                    var checkInternet = Utils.CheckInternet().Result;
                    if (checkInternet)
                    {
                        SuccessResult id = await DoctorInfoApiServices.SaveNew(jPostDataApi, urlpath);
                        // As in the phone branch, the id is converted before success is tested and
                        // narrowed to int at the next lines.
                        long newdoctorid = System.Convert.ToInt64(id.NewID);
                        if (id.IsSuccessful)
                        {

                            ApiConstants.MyReportsDoctorIDEdt = Convert.ToInt32(newdoctorid);
                            ApiConstants.MyReportsDoctorNameEdt = _DoctorName;
                            // Same local caching and ApiConstants propagation as the phone branch,
                            // except that the cached phone fields hold "".
                            try
                            {
                                ApiConstants.MyReportEdtSaveSuccess = "Yes";
                                var userdatavalue = new List<userdoctorlist>();

                                var criusermastervalues = new userdoctorlist();

                                criusermastervalues.doctorfirstname = _DoctorName;
                                criusermastervalues.contactNumber = _DoctorPhNo;
                                criusermastervalues.contactNumber_D = _DoctorPhNo;
                                criusermastervalues.IsUserDocotor = "No";
                                criusermastervalues.doctorid = Convert.ToInt32(newdoctorid);
                                criusermastervalues.HospitalOrClinic = _HospitalName;
                                ApiConstants.UploadPrescriptionHospitalName = _HospitalName;
                                userdatavalue.Add(criusermastervalues);
                                if (userdatavalue.Count > 0)
                                {
                                    _userDoctorDetailsDBServices.InsertUserDoctorDetails(userdatavalue.ToList());
                                }

                                ApiConstants.MyReportsDoctorID = userdatavalue[0].doctorid;
                                ApiConstants.MyReportsDoctorName = userdatavalue[0].titleName + userdatavalue[0].doctorfirstname;


                                ApiConstants.MyReportsDoctorIDEdt = userdatavalue[0].doctorid;
                                ApiConstants.MyReportsDoctorNameEdt = userdatavalue[0].titleName + userdatavalue[0].doctorfirstname;

                                ApiConstants.SchMedDoctorId = userdatavalue[0].doctorid;
                                ApiConstants.SchMedDoctorName = userdatavalue[0].titleName + userdatavalue[0].doctorfirstname;

                                ApiConstants.UploadPrescriptionDoctorName = userdatavalue[0].titleName + userdatavalue[0].doctorfirstname;
                                ApiConstants.EditDoctorIdforPres = userdatavalue[0].doctorid;

                                ApiConstants.EditDoctorIdforPresAfterEdited = userdatavalue[0].doctorid;
                                AddclickEnable = true;
                            }
                            catch (Exception)
                            {
                                Loaderval = false;
                                LoaderFromView();
                                AddclickEnable = true;
                            }
                            if (ApiConstants.DoctorFromMyPres == "Yes")
                            {
                                ReportError("Added Successfully");
                            }
                            else
                            {
                                ReportError("Added Successfully");
                            }

                            ApiConstants.searchDoctorname = "";
                            ApiConstants.searchHosname = "";
                            Loaderval = false;
                            LoaderFromView();
                            // Same navigation rules as the phone branch: a doctor search goes to
                            // the connections screen, every other path raises FabClickDone and
                            // closes.
                            if (ApiConstants.FromDoctorSearch == "Yes")
                            {
                                CallForView();
                                Close(this);
                                ApiConstants.Tabselected = 0;
                                ShowViewModel<ConnectionsViewModel>();

                            }
                            else
                            {
                                CallFromView();

                                if (ApiConstants.DoctorCheckedFromUploadPrescriptionOtherDoctors == "Yes")//CALLED FROM WITH OTHER DOCTOR
                                {
                                    Close(this);
                                }
                                else
                                {
                                        
                                    if (ApiConstants.FromEdit == "Yes")
                                    {
                                        Close(this);
                                    }
                                    else if (ApiConstants.FromEdit == "No")
                                    {
                                        Close(this);
                                    }
                                    else
                                    {

                                        if (ApiConstants.DoctorCheckedFromMyMedicineOtherDoctors == "Yes")//CALLED FROM WITH OTHER DOCTOR
                                        {
                                            Close(this);
                                        }
                                        else if (ApiConstants.DoctorCheckedFromMyMedicineOtherDoctors == "No")
                                        {
                                            Close(this);
                                        }
                                        else
                                        {
                                            Close(this);
                                        }
                                    }
                                }
                            }
                            Loaderval = false;
                            LoaderFromView();
                        }
                        else
                        {
                            Loaderval = false;
                            LoaderFromView();
                            AddclickEnable = true;
                            ReportError("Adding Failed, Please Try Again...");
                        }
                    }
                    else
                    {
                        AddclickEnable = true;
                        Loaderval = false;
                        LoaderFromView();
                        ReportError("Please Check Internet...");

                    }

                }

            }
            
            else
            {
                // Name check failed: nothing is sent, the button is re-enabled and a prompt for
                // the name is shown.
                AddclickEnable = true;
                Loaderval = false;
                LoaderFromView();
                ReportError("Please Enter DoctorName");

            }


        }

        /// <summary>
        /// Resolves IErrorReporter from the Mvx container on each call and hands it the text; used
        /// for success and failure messages alike.
        /// </summary>
        public void ReportError(string error)
        {
            IErrorReporter reporter = Mvx.Resolve<IErrorReporter>();
            reporter.ReportError(error);
        }

        /// <summary>
        /// Public field, not a notifying property: the view learns its value only through the
        /// OnClickDone raise that follows each assignment.
        /// </summary>
        public bool Loaderval;



    }
}
