/*
 * Backs a screen for editing one of the user's saved doctors. The constructor reads the login
 * rows, the country code list and the stored doctor rows for ApiConstants.DoctorID, then copies
 * the first doctor row into the name, phone, hospital and country fields that the view binds to.
 * The save command validates those fields and posts them as JSON to the update endpoint. On
 * success it pulls the user's doctor list from the API again, stores it locally, advances the
 * refresh date kept for API id 122, removes doctors the server reports as deleted, and shows
 * UserDoctorProfilePopupViewModel. Every API request reads logindetails[0], so the login lookup
 * must find at least one row.
 */
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using System;
using System.Linq;
using System.Windows.Input;
using CynoRex.Models;
using System.Collections.Generic;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.WebApi.WebApiInterfaces;
using CynoRex.Models.WebApiModelAsync;
using Newtonsoft.Json.Linq;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.ViewModels.Base;

namespace CynoRex.ViewModels
{
    public class EditUserDoctorViewModel : MvxViewModel
    {

     private  readonly IUserInfoApiServices _userInfoAPIservices;
        private readonly ILastRefreshDBServices _lastrefreshDBServices;
        private readonly IUserDoctorDBServices _userDoctorDetailsDBServices;
        private readonly IDoctorInfoApiServices _userDoctorInfoApiservices;

        private readonly IUserInfoDBServices _userInfoDBservices;

        /// <summary>
        /// Rows stored for the doctor being edited; only the first row is ever read, for binding
        /// and for the doctor id sent on update.
        /// </summary>
        List<userdoctorlist> UserdoctorDetails = new List<userdoctorlist>();
        /// <summary>
        /// Holds the last doctor list response. It starts as an empty model and keeps its prior
        /// value when a refresh is skipped offline or its API call throws.
        /// </summary>
        public GetMyDoctorsListDetailsModel MyDoctorsfromapi = new GetMyDoctorsListDetailsModel();
        /// <summary>
        /// Filled once in the constructor; its first row supplies the user id for every request.
        /// </summary>
        List<userlogindetails> logindetails = new List<userlogindetails>();


        string _userdoctorname;
        string _userdoctorPhnum;
        string _HospitalName;
        MvxCommand _CloseCommand, _HomeCommand, _Saveclick;
        List<MasterDataModel> _countrycode = new List<MasterDataModel>();
        MasterDataModel _countrycodeselected = new MasterDataModel();
        /// <summary>
        /// Loading happens here in a fixed order: login details first, then country codes, then the
        /// doctor rows. Binding must come after the country list is loaded, because it looks the
        /// stored CountryID up in that list.
        /// </summary>
        public EditUserDoctorViewModel(IUserInfoApiServices UserInfoAPIservices, IUserInfoDBServices userInfoDBservices, ILastRefreshDBServices LastrefreshDBServices, IUserDoctorDBServices UserDoctorDetailsDBServices, IDoctorInfoApiServices userdoctorapiservices)
        {
            _userInfoAPIservices = UserInfoAPIservices;
            _lastrefreshDBServices = LastrefreshDBServices;
            _userDoctorDetailsDBServices = UserDoctorDetailsDBServices;
            _userDoctorInfoApiservices = userdoctorapiservices;
            _userInfoDBservices = userInfoDBservices;
            GetLoginDetails();
            // Country codes and doctor rows come from static database helpers rather than from the
            // injected services.
            _countrycode = JalriVikDBServices.GetCountrycodelistfromDB();
            UserdoctorDetails = UserDoctorDBServices.getuserdoctorlistfromDBwithDId(PCLUtils.ApiConstants.DoctorID);
            // With no stored row the fields stay null; SaveClick turns those nulls into empty
            // strings, and UpdateDoctorDetails then shows a failure toast instead of sending
            // anything.
            if (UserdoctorDetails.Count > 0)
            {
                userdoctorbindings();
            }

        }
        public void GetLoginDetails()
        {
            logindetails = _userInfoDBservices.GetUserLoginDetailsfromDB();
        }
        public List<MasterDataModel> Countrycode
        {
            get { return _countrycode; }
            set { _countrycode = value; RaisePropertyChanged(() => Countrycode); }
        }
        public MasterDataModel CountrycodeSelected
        {
            get { return _countrycodeselected; }
            set { _countrycodeselected = value; RaisePropertyChanged(() => CountrycodeSelected); }
        }
        public void userdoctorbindings()
        {
            // Backing fields are assigned directly, so no property change notification is raised
            // here.
            _userdoctorname = UserdoctorDetails[0].doctorfirstname;
            _userdoctorPhnum = UserdoctorDetails[0].contactNumber;
            if (UserdoctorDetails[0].CountryID != 0)
            {
                // The entry whose id equals the stored CountryID is selected. When none matches,
                // the selection is left as it was.
                _countrycodeselected = _countrycode.FirstOrDefault(c => c.id == UserdoctorDetails[0].CountryID) ?? _countrycodeselected;
            }
            // A null or empty hospital value is not copied, leaving the field null until SaveClick
            // replaces it with an empty string.
            if (UserdoctorDetails[0].HospitalOrClinic != null && UserdoctorDetails[0].HospitalOrClinic != "")
            {
                _HospitalName = UserdoctorDetails[0].HospitalOrClinic;
            }
        }
        //get User doctors Details From API
        public async void GetUserDoctorDetailsUpdated()
        {


            var Url = ApiConstants.GetMyDoctorListbyUserID;
            JObject value = new JObject();
            // RefreshDateTime carries the last stored update time, so the server can answer with
            // only what changed since then.
            value.Add("UserId", logindetails[0].userid);
            value.Add("languagetype", "English");
            // This lookup runs outside the try, and indexing [0] expects a stored row for API id
            // 122 to exist.
            value.Add("RefreshDateTime", _lastrefreshDBServices.SelectWithApiID(122)[0].lastupdateddate);
            try
            {
                // Result blocks until the connectivity check finishes.
                if (Utils.CheckInternet().Result)
                {
                    MyDoctorsfromapi = await _userDoctorInfoApiservices.GetUserMyDoctorListDetailsfromapiAsync(value, Url);
                }
                else
                {
                    ToastMessage("Please Check Internet...");
                }
            }
            catch (Exception ex) { ex.Message.ToString(); }
            // The response is handled when either list has entries. For example, a response with
            // no profiles but two deletions still reaches the insert call, skips the date update
            // and deletes both doctors.
            if (MyDoctorsfromapi != null && ((MyDoctorsfromapi.objDoctorProfileList != null && MyDoctorsfromapi.objDoctorProfileList.Count > 0) || (MyDoctorsfromapi.objDeleteDoctorList != null && MyDoctorsfromapi.objDeleteDoctorList.Count > 0)))
            {
               // The folder is created or fetched before the insert, which receives it together
               // with the profile list.
               var folder = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("userDoctorspicFolder");

                await _userDoctorDetailsDBServices.InsertUserDoctorDetailsforAsync(MyDoctorsfromapi.objDoctorProfileList, folder);
                lastrefreshapi updbdate = new lastrefreshapi();
                updbdate.apiname = _lastrefreshDBServices.SelectWithApiID(122)[0].apiname;
                updbdate.id = _lastrefreshDBServices.SelectWithApiID(122)[0].id;
                // The refresh date only moves forward when profiles arrived, so a response that
                // only lists deletions leaves the next request's RefreshDateTime unchanged.
                if (MyDoctorsfromapi.objDoctorProfileList != null && MyDoctorsfromapi.objDoctorProfileList.Count > 0)
                {
                    // The first profile's RefreshDateTime stands for the whole batch.
                    updbdate.lastupdateddate = MyDoctorsfromapi.objDoctorProfileList[0].RefreshDateTime;
                    _lastrefreshDBServices.UpdateLastRefresh(updbdate);
                }
                try
                {
                    if ((MyDoctorsfromapi.objDeleteDoctorList != null) && (MyDoctorsfromapi.objDeleteDoctorList.Count > 0))
                    {
                        // Deletions are applied after the insert, so a doctor present in both
                        // lists ends up removed.
                        DeleteDoctorList(MyDoctorsfromapi.objDeleteDoctorList);
                    }
                }
                catch (Exception ex) { ex.Message.ToString(); }
                // Navigation happens only after the response had changes to store; otherwise the
                // screen stays as it is.
                ShowViewModel<UserDoctorProfilePopupViewModel>();
            }
        }
        public bool DeleteDoctorList(IList<ObjDeleteDoctorList> deletedoclist)
        {
            bool isDataUpdated = false;
            try
            {
                // Each deletion has its own try, so one failed row does not stop the remaining
                // rows from being deleted.
                for (int i = 0; i < deletedoclist.Count; i++)
                {
                    try
                    {

                        // The doctor id is bound to the ? placeholder instead of being
                        // concatenated into the SQL text.
                        string query = "Delete from userdoctorlist where doctorid = ? ";
                        PCLUtils.ApiConstants._gbconnection.Execute(query, deletedoclist[i].DoctorID);
                    }
                    catch (Exception ex){
                        ex.Message.ToString();
                    }

                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
            return isDataUpdated;
        }


        public string UserDoctorname
        {
            get
            {
                return _userdoctorname;
            }
            set
            {
                _userdoctorname = value;
                RaisePropertyChanged(() => UserDoctorname);
            }
        }


        public string Phonenumber
        {
            get
            {
                return _userdoctorPhnum;
            }
            set
            {
                _userdoctorPhnum = value;
                RaisePropertyChanged(() => Phonenumber);
            }
        }
        public string HospitalName
        {
            get
            {
                return _HospitalName;
            }
            set
            {
                _HospitalName = value;
                RaisePropertyChanged(() => HospitalName);
            }
        }

        public ICommand CloseCommand
        {
            get
            {
                // The command is created on first access and the same instance is returned
                // afterwards.
                _CloseCommand = _CloseCommand ?? new MvxCommand(Close);
                return _CloseCommand;
            }
        }
        public void Close()
        {
            ShowViewModel<UserDoctorProfilePopupViewModel>();
        }

        public ICommand HomeCommand
        {
            get { _HomeCommand = _HomeCommand ?? new MvxCommand(GoHome); return _HomeCommand; }
        }
        public void GoHome()
        {
            ShowViewModel<MainViewModel>();
        }

        public ICommand EditSaveClick
        {
            get
            {
                _Saveclick = _Saveclick ?? new MvxCommand(SaveClick);
                return _Saveclick;
            }
        }
        /// <summary>
        /// Checks run in this order: name, country code, phone presence, phone length. The first
        /// failing check shows its toast and nothing is sent. For example, a name of three spaces
        /// trims to an empty string and shows "Please Enter Doctor Name".
        /// </summary>
        public void SaveClick()
        {
            // Nulls become empty strings so the Trim and Length calls below do not throw on fields
            // the view never set.
            if (_userdoctorname == null)
            {
                _userdoctorname = "";
            }
            if (_userdoctorPhnum == null)
            {
                _userdoctorPhnum = "";
            }
            if (_HospitalName == null)
            {
                _HospitalName = "";
            }
            if (_userdoctorname.Trim(' ') != "")
            {
                // A selection with id 0, such as the empty model the field starts with, counts as
                // no country chosen.
                if (_countrycodeselected.id >0)
                {
                    if (_userdoctorPhnum != "" && _userdoctorPhnum != null)
                            {
                        // Only the character count is checked: a 10-character entry goes on to
                        // UpdateDoctorDetails, while a 9-character one shows the 10-digit toast.
                        if (_userdoctorPhnum.Length == 10)
                        {

                            UpdateDoctorDetails();
                        }
                                else
                                {
                            ToastMessage("Please Enter 10 digit Phone Number");
                                }
                            }
                            else
                            {
                        ToastMessage("Please Enter Phone Number");
                    }

                }
                else
                {
                    ToastMessage("Please Select Country Code ");
                }

            }
            else
            {
                ToastMessage("Please Enter Doctor Name");
            }
        }



        /// <summary>
        /// Builds the update request from the edited fields and posts it. A successful result
        /// starts a fresh pull of the doctor list; an error result shows the server's message when
        /// it has one, or a generic failure message otherwise.
        /// </summary>
        public async void UpdateDoctorDetails()
        {
            if (UserdoctorDetails == null || UserdoctorDetails.Count == 0)
            {
                ToastMessage("Updating Failed, Please Try Again...");
                return;
            }
            var url = ApiConstants.UpdateUserDoctorURL;
            JObject value = new JObject();
            SuccessResult result = new SuccessResult();
            if (_userdoctorPhnum.Length == 10)
            {
                // Trim(' ') strips only space characters; tabs and other whitespace stay in the
                // name.
                _userdoctorname = _userdoctorname.Trim(' ').ToString();
                _HospitalName = _HospitalName.Trim(' ').ToString();
                // The doctor id comes from the stored row, not from the edited fields, so the same
                // server record is updated.
                value.Add("UserDoctorID", UserdoctorDetails[0].doctorid);
                value.Add("UserDoctorName", _userdoctorname);
                value.Add("UserDoctorPhoneNumber", _userdoctorPhnum);
                value.Add("HospitalOrClinic", _HospitalName);
                value.Add("ishs", false);
                value.Add("UserID", logindetails[0].userid);
                value.Add("CreatedBy", logindetails[0].userid);
                value.Add("UpdatedBy", logindetails[0].userid);
                // The id of the selected country entry is sent; SaveClick ensures it is above zero
                // on this path.
                value.Add("CountryID", _countrycodeselected.id);

                if (Utils.CheckInternet().Result)
                {
                    result = await _userInfoAPIservices.GetSuccessResultDetailsAsyncFromAPI(value, url);
                    if (result != null)
                    {
                        if (result.IsSuccessful)
                        {
                            // GetUserDoctorDetailsUpdated is async void and is not awaited, so the
                            // success toast appears while the refresh is still running.
                            GetUserDoctorDetailsUpdated();
                            ToastMessage("Updated Successfully...");
                        }
                        else if (result.ErrorMessage != null && result.ErrorMessage != "")
                        {
                            ToastMessage(result.ErrorMessage.ToString());
                        }
                        else
                        {
                            ToastMessage("Updating Failed, Please Try Again...");
                        }
                    }

                }
                else
                {
                    ToastMessage("Please Check Internet...");
                }
            }
            else if (_userdoctorPhnum == "")
            {
                _userdoctorPhnum = "";
                _userdoctorname = _userdoctorname.Trim(' ').ToString();
                _countrycodeselected.id = 0;

                if (_countrycodeselected.id == 0)
                {
                    value.Add("UserDoctorID", UserdoctorDetails[0].doctorid);
                    value.Add("UserDoctorName", _userdoctorname);
                    value.Add("UserDoctorPhoneNumber", _userdoctorPhnum);
                    value.Add("HospitalOrClinic", _HospitalName);
                    value.Add("ishs", false);
                    value.Add("UserID", logindetails[0].userid);
                    value.Add("CreatedBy", logindetails[0].userid);
                    value.Add("UpdatedBy", logindetails[0].userid);
                    value.Add("CountryID", _countrycodeselected.id);

                   
                    if (Utils.CheckInternet().Result)
                    {
                        result = await _userInfoAPIservices.GetSuccessResultDetailsAsyncFromAPI(value, url);
                        if (result != null)
                        {
                            if (result.IsSuccessful)
                            {
                                ToastMessage("Updated Successfully...");
                                // The same refresh runs as in the branch above, here started after
                                // the toast is shown.
                                GetUserDoctorDetailsUpdated();
                            }
                            else if (result.ErrorMessage != null && result.ErrorMessage != "")
                            {
                                ToastMessage(result.ErrorMessage.ToString());
                            }
                            else
                            {
                                ToastMessage("Updating Failed, Please Try Again...");
                            }
                        }
                    }
                   
                }
                else
                {
                    ToastMessage("Please Enter 10 Digit Mobile Number");
                }
            }
        }
        /// <summary>
        /// Resolves IErrorReporter from the MvvmCross container on each call; every validation,
        /// network and server message in this view model goes through it.
        /// </summary>
        public void ToastMessage(string error) => Mvx.Resolve<IErrorReporter>().ReportError(error);
    }
}
