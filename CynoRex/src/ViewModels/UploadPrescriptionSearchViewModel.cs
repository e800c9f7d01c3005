/*
 * Searches the user's uploaded prescriptions by doctor, hospital name and date range.
 * ApiConstants.SearchOfflinePrescription decides whether the search goes to the web API or to the
 * local database. Both search paths read the date bounds from
 * ApiConstants.PrescriptionSearch_FromDate and PrescriptionSearch_ToDate and take the user ID from
 * the first login row loaded in the constructor. Results are handed on through static ApiConstants
 * fields. Online results go to SearchUPrescriptionResultListViewModel, and offline ones go to
 * UploadPrescriptionListViewModel.
 */
using System.Collections.Generic;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using CynoRex.Services.WebApi.WebApiInterfaces;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.PCLUtils;
using CynoRex.Models;
using Newtonsoft.Json.Linq;
using CynoRex.Validations;


namespace CynoRex.ViewModels
{
    public class UploadPrescriptionSearchViewModel : MvxViewModel
    {
        private readonly IDoctorInfoApiServices _DoctorInfoAPIservices;
        private readonly IUserInfoApiServices _userInfoAPIservices;
        private readonly IJalriVikDBServices _jalriVikdbservices;
        private readonly ILastRefreshDBServices _lastrefreshDBServices;
        private readonly IUserDoctorDBServices _userDoctorDetailsDBServices;
        private readonly IUserInfoDBServices _userinfodbservices;


        #region Property
        /// <summary>
        /// Filled in the constructor with the doctor list from the local database; the setter
        /// raises change notification for later replacements.
        /// </summary>
        List<MasterDataModel> _Doctoritems = new List<MasterDataModel>();
        public List<MasterDataModel> Doctors
        {
            get { return _Doctoritems; }
            set
            {
                _Doctoritems = value;
                RaisePropertyChanged(() => Doctors);
            }
        }
        /// <summary>
        /// Starts as a new instance, so reading DoctorSelect.id before the user picks a doctor does
        /// not hit a null reference.
        /// </summary>
        MasterDataModel _DoctorSelect = new MasterDataModel();
        public MasterDataModel DoctorSelect
        {
            get { return _DoctorSelect; }
            set
            {
                _DoctorSelect = value;
                RaisePropertyChanged(() => DoctorSelect);
            }
        }
        string _hospitalname;
        public string HospitalName
        {
            get { return _hospitalname; }
            set { _hospitalname = value; RaisePropertyChanged(() => HospitalName); }
        }

        string _fromdate;
        public string FromDate
        {
            get { return _fromdate; }
            set { _fromdate = value; RaisePropertyChanged(() => FromDate); }
        }
        string _toDate;
        public string ToDate
        {
            get { return _toDate; }
            set { _toDate = value; RaisePropertyChanged(() => ToDate); }
        }
        #endregion

        #region MvxCommands
        IMvxCommand _goCancelCommand;
        public System.Windows.Input.ICommand GoCancelSearchCommand
        {
            get
            {
                _goCancelCommand = _goCancelCommand ?? new MvxCommand(GoCancelSearch);
                return _goCancelCommand;
            }
        }

        /// <summary>
        /// With the offline flag at "Yes", it resets the flag to "No" and returns without clearing
        /// the date bounds. Otherwise it clears both PrescriptionSearch date fields. Both branches
        /// open UploadPrescriptionListViewModel.
        /// </summary>
        public void GoCancelSearch()
        {
            if (ApiConstants.SearchOfflinePrescription == "Yes")
            {
                ApiConstants.SearchOfflinePrescription = "No";
                ShowViewModel<UploadPrescriptionListViewModel>();
                return;
            }
            ApiConstants.PrescriptionSearch_FromDate = "";
            ApiConstants.PrescriptionSearch_ToDate = "";
            ShowViewModel<UploadPrescriptionListViewModel>();
        }
        IMvxCommand _goSearchCommand;
        public System.Windows.Input.ICommand GoSearchCommand
        {
            // The handler is fixed on the first read, because ?? keeps the cached command. For
            // example, if the flag is "No" on the first read, later reads still return the online
            // search even after the flag becomes "Yes".
            get
            {
                if (CynoRex.PCLUtils.ApiConstants.SearchOfflinePrescription == "Yes")
                {
                    _goSearchCommand = _goSearchCommand ?? new MvxCommand(GoSearchOfflinePrescription);
                }

                else
                {
                    _goSearchCommand = _goSearchCommand ?? new MvxCommand(GoSearchOnlinePrescription);
                }

                return _goSearchCommand;
            }
        }

        /// <summary>
        /// Shows "Searching" first, then validates, posts the criteria to the SearchPresciption URL
        /// and blocks on the API task for the result list.
        /// </summary>
        public void GoSearchOnlinePrescription()
        {
            ReportError("Searching");
            uploadprescription SearchvalidatorObj = new uploadprescription();
            SearchvalidatorObj.doctorid = DoctorSelect.id;
            SearchvalidatorObj.hospitalname = _hospitalname;
            SearchvalidatorObj.hospitalid = 0;
            SearchvalidatorObj.fromdate = CynoRex.PCLUtils.ApiConstants.PrescriptionSearch_FromDate;
            SearchvalidatorObj.todate = CynoRex.PCLUtils.ApiConstants.PrescriptionSearch_ToDate;
            SearchvalidatorObj.userid = logindetails[0].userid;
            // Only the exact string "Enter atleast one field" stops the search; any other return
            // value from the validator lets it proceed.
            string Searchvalidity = RegistrationValidations.PrescriptionSearchValidation(SearchvalidatorObj);

            if (Searchvalidity == "Enter atleast one field")
            {
                ReportError(Searchvalidity);
            }
            else
            {
                // A null hospital name is replaced with an empty string after validation, so the
                // JSON request carries "" rather than null.
                if (SearchvalidatorObj.hospitalname == null)
                {
                    SearchvalidatorObj.hospitalname = "";
                }
                string _url = ApiConstants.SearchPresciption;
                JObject Searchobj = new JObject();
                Searchobj.Add("DoctorId", SearchvalidatorObj.doctorid);
                Searchobj.Add("HospitalId", SearchvalidatorObj.hospitalid);
                Searchobj.Add("UserId", SearchvalidatorObj.userid);
                Searchobj.Add("HospitalName", SearchvalidatorObj.hospitalname);
                Searchobj.Add("FromDate", SearchvalidatorObj.fromdate);
                Searchobj.Add("ToDate", SearchvalidatorObj.todate);
                List<UPrescriptionSearchResult> Result = new List<UPrescriptionSearchResult>();
                // Blocks on the API task. A failed call or a null list is handled as no results.
                try
                {
                    Result = _DoctorInfoAPIservices.GetSearchUploadPrescriptionsResultListDetailsFromAPI(Searchobj, _url).Result;
                }
                catch (System.AggregateException)
                {
                    Result = null;
                }

                // A non-empty list is stored in ApiConstants for the result screen to read. A null
                // or empty result clears the date bounds, reports "No Results Found" and reopens
                // this search screen.
                if (Result != null && Result.Count > 0)
                {
                    ApiConstants.SearchUPrescritpionResultList=Result;
                    ShowViewModel<SearchUPrescriptionResultListViewModel>();

                }
                else
                {
                    ApiConstants.PrescriptionSearch_FromDate = "";
                    ApiConstants.PrescriptionSearch_ToDate = "";
                    ReportError("No Results Found");
                    ShowViewModel<UploadPrescriptionSearchViewModel>();

                }


            }
        }

        /// <summary>
        /// Runs the same validation as the online search, but queries the local database and hands
        /// matches to the list screen instead of the search-result screen.
        /// </summary>
        private void GoSearchOfflinePrescription()
        {

            uploadprescription SearchvalidatorObj = new uploadprescription();
            SearchvalidatorObj.doctorid = DoctorSelect.id;
            // Here null is normalised before validation, so the validator sees "" rather than null
            // for an empty hospital name, unlike the online path.
            if (_hospitalname == null)
            {
                _hospitalname = "";
            }
            SearchvalidatorObj.hospitalname = _hospitalname.ToString();
            SearchvalidatorObj.hospitalid = 0;
            SearchvalidatorObj.fromdate = CynoRex.PCLUtils.ApiConstants.PrescriptionSearch_FromDate;
            SearchvalidatorObj.todate = CynoRex.PCLUtils.ApiConstants.PrescriptionSearch_ToDate;
            SearchvalidatorObj.userid = logindetails[0].userid;
            string Searchvalidity = RegistrationValidations.PrescriptionSearchValidation(SearchvalidatorObj);

            if (Searchvalidity == "Enter atleast one field")
            {
                ReportError(Searchvalidity);
            }
            else
            {
                List<uploadprescription> Result = new List<uploadprescription>();
                // Calls a static method on UserDoctorDBServices rather than the injected
                // _userDoctorDetailsDBServices instance.
                Result = Services.DataBase.DBServices.UserDoctorDBServices.GetOfflineSearchPrescriptionResultFromDB(SearchvalidatorObj.doctorid, SearchvalidatorObj.hospitalname, SearchvalidatorObj.fromdate, SearchvalidatorObj.todate);
                // These clear Search_FromDate and Search_ToDate, which are separate from the
                // PrescriptionSearch_ date fields. The offline flag is set to "Yes" whatever the
                // result count, so a later GoCancelSearch takes its offline branch.
                ApiConstants.Search_FromDate = "";
                ApiConstants.Search_ToDate = "";
                ApiConstants.SearchOfflinePrescription = "Yes";
                // With matches, the list goes into
                // ApiConstants.UploadPrescriptionOfflineSearchListFromLocalDB and the list screen
                // opens. With none, only the message is shown and this screen stays open.
                if (Result.Count > 0)
                {
                    ApiConstants.PrescriptionSearch_FromDate = "";
                    ApiConstants.PrescriptionSearch_ToDate = "";
                    ApiConstants.UploadPrescriptionOfflineSearchListFromLocalDB = Result;
                    ShowViewModel<UploadPrescriptionListViewModel>();

                }
                else
                {
                    ApiConstants.PrescriptionSearch_FromDate = "";
                    ApiConstants.PrescriptionSearch_ToDate = "";
                    ReportError("No results found");
                }

            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Both search methods index [0], so they expect at least one login row to be stored
        /// locally.
        /// </summary>
        List<userlogindetails> logindetails = new List<userlogindetails>();
        /// <summary>
        /// Login details load before the doctor list; the list is written to the backing field
        /// directly, so no change notification fires here.
        /// </summary>
        public UploadPrescriptionSearchViewModel(IDoctorInfoApiServices DoctorInfoAPIservices, IUserInfoDBServices userinfodbservices, IUserDoctorDBServices UserDoctorDetailsDBServices, ILastRefreshDBServices lastrefreshDBServices, IUserInfoApiServices userUserInfoAPIservices)
        {
            _DoctorInfoAPIservices = DoctorInfoAPIservices;
            _userInfoAPIservices = userUserInfoAPIservices;
            _lastrefreshDBServices = lastrefreshDBServices;
            _userDoctorDetailsDBServices = UserDoctorDetailsDBServices;
            _userinfodbservices = userinfodbservices;
            GetLoginDetails();
            _Doctoritems = _userDoctorDetailsDBServices.getuserdoctorlistfromDBforReports();
        }

        public void GetLoginDetails()
        {
            logindetails = _userinfodbservices.GetUserLoginDetailsfromDB();
        }

        /// <summary>
        /// Only shows the message; unlike the profile view model's ReportError, it does not
        /// navigate anywhere.
        /// </summary>
        public void ReportError(string error)
        {
            var reportError = Mvx.Resolve<IErrorReporter>();
            reportError.ReportError(error);
        }
        #endregion
    }
}
