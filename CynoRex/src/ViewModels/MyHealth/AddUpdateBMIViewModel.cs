/*
 * Lets the user enter a height and weight with their units and saves them as a BMI record through
 * the web API. The constructor loads the login row, the stored BMI rows and both unit lists from
 * the local database, then preselects default units. The save command checks the input, posts it,
 * and on success closes the view and calls GetBMIInfo. GetBMIInfo fetches BMI records from the
 * API, replaces the local BMI rows with them and stores the new refresh time. The first row of
 * LoginDetailsFromDB supplies the user id everywhere, and BMIEnable and Texthide are switched
 * around each request.
 */
using CynoRex.Models;
using CynoRex.Models.WebApiModelAsync;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.WebApi.WebApiInterfaces;
using CynoRex.Validations;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace CynoRex.ViewModels.MyHealth
{
    public class AddUpdateBMIViewModel : MvxViewModel
    {
        /// <summary>
        /// Assigned once in the constructor; readonly keeps them from being replaced later.
        /// </summary>
        private readonly IHealthInfoDBServices _healthInfoDBServices;
        private readonly IUserInfoApiServices _userInfoAPIservices;
        private readonly IUserInfoDBServices _userInfoDBservices;
        private readonly IHealthInfoApiServices _healthInfoApiServices;
        private readonly IJalriVikDBServices _jalriVikdbservices;
        private readonly ILastRefreshDBServices _lastrefreshDBServices;
        private readonly IJalriVikApiServices _jalriVikapiservices;


        public UserPersonalDetailsList UserPersnalDetailsListFromAPI = new UserPersonalDetailsList();
        /// <summary>
        /// Filled by GetBMIInfo; its objBMIINfoList rows are what get written to the local BMI
        /// table.
        /// </summary>
        public UserPersonalDetailsList BMIInfoListFromAPI = new UserPersonalDetailsList();
        /// <summary>
        /// Local BMI rows read in the constructor; BMIInfoBinding reads index 0, so it needs at
        /// least one row.
        /// </summary>
        private List<userhealthbmidetails> _BmiInfoListFromDB = new List<userhealthbmidetails>();
        List<userhealthbmidetails> GetBMIListapi = new List<userhealthbmidetails>();
        private List<MasterDataModel> _heightUomitems = new List<MasterDataModel>();
        /// <summary>
        /// Starts as an empty model rather than null, so reading its title or id before getmasters
        /// picks a unit gives default values instead of throwing.
        /// </summary>
        private MasterDataModel _HeightUomSelect = new MasterDataModel();
        private List<MasterDataModel> _weightUomitems = new List<MasterDataModel>();
        private MasterDataModel _weightUomSelect = new MasterDataModel();
        /// <summary>
        /// Raw text from the view; it is parsed with double.Parse only in BMIDetailsValidation and
        /// sent to the API as the original string.
        /// </summary>
        private string _heightValue;
        /// <summary>
        /// Nothing in this class computes the BMI; the value comes from a stored row in
        /// BMIInfoBinding or through the BMIValue setter, and is sent as it is.
        /// </summary>
        private decimal _bmivalue;
        private string _weightValue;
        private string _comments;
        /// <summary>
        /// Filled from the stored row's dateofmeasurement; the save request takes its date from
        /// ApiConstants.BMPI_LatestDate or today instead.
        /// </summary>
        private string _lastUpdateDate;
        /// <summary>
        /// Cleared while a save request runs and set back afterwards, whatever the outcome.
        /// </summary>
        private bool _BMIEnable;
        /// <summary>
        /// Set while a save is pending and after success, and cleared again on every failure path.
        /// </summary>
        private bool _Texthide;


        public List<MasterDataModel> HeightUomitem
        {

            get { return _heightUomitems; }
            set
            {
                _heightUomitems = value;
                RaisePropertyChanged(() => HeightUomitem);
            }

        }
        public MasterDataModel HeightUomSelect
        {
            get
            {
                return _HeightUomSelect;
            }
            set
            {
                _HeightUomSelect = value;
                RaisePropertyChanged(() => HeightUomSelect);
            }
        }
        public List<MasterDataModel> WeightUomItems
        {

            get { return _weightUomitems; }
            set
            {
                _weightUomitems = value;
                RaisePropertyChanged(() => WeightUomItems);
            }

        }
        public MasterDataModel WeightUomSelect
        {
            get
            {
                return _weightUomSelect;
            }
            set
            {
                _weightUomSelect = value;
                RaisePropertyChanged(() => WeightUomSelect);
            }
        }
        public string HeightValue
        {
            get
            {
                return _heightValue;
            }

            set
            {
                _heightValue = value;
                RaisePropertyChanged(() => HeightValue);
            }
        }
        public decimal BMIValue
        {
            get
            {
                return _bmivalue;
            }

            set
            {
                _bmivalue = value;
                RaisePropertyChanged(() => BMIValue);
            }
        }
        public string WeightValue
        {
            get
            {
                return _weightValue;
            }

            set
            {
                _weightValue = value;
                RaisePropertyChanged(() => WeightValue);
            }
        }
        public string Comments
        {
            get
            {
                return _comments;
            }

            set
            {
                _comments = value;
                RaisePropertyChanged(() => Comments);
            }
        }
        public string LastUpdateDate
        {
            get
            {
                return _lastUpdateDate;
            }

            set
            {
                _lastUpdateDate = value;
                RaisePropertyChanged(() => LastUpdateDate);
            }
        }




        /// <summary>
        /// Much of the class writes _BMIEnable and raises the change itself, which has the same
        /// effect as this setter.
        /// </summary>
        public bool BMIEnable
        {
            get
            {
                return _BMIEnable;
            }
            set
            {
                _BMIEnable = value;
                RaisePropertyChanged(() => BMIEnable);
            }
        }
        public bool Texthide
        {
            get
            {
                return _Texthide;
            }
            set
            {
                _Texthide = value;
                RaisePropertyChanged(() => Texthide);
            }
        }


        private MvxCommand _BMISaveClick;
        /// <summary>
        /// The command is created on first read and then reused; each run starts the async void
        /// method BMIDetailsValidation without awaiting it, so its errors must be caught inside it.
        /// </summary>
        public ICommand BMISaveClick => _BMISaveClick ?? (_BMISaveClick = new MvxCommand(() => BMIDetailsValidation()));
        /// <summary>
        /// Every [0] access on this list needs at least one login row; with none, the index throws
        /// inside the caller's try block.
        /// </summary>
        List<userlogindetails> LoginDetailsFromDB = new List<userlogindetails>();
        /// <summary>
        /// Static, so all instances share it; each save overwrites both fields with the selected
        /// unit titles right before the range checks compare them.
        /// </summary>
        public static string Weight = "";
        public static string Height = "";
       

        public AddUpdateBMIViewModel(IJalriVikApiServices jalriVikapiservices, IUserInfoApiServices userInfoAPIservices, IUserInfoDBServices userInfoDBservices, IJalriVikDBServices jalriVikdbservices, IHealthInfoApiServices healthInfoApiServices, IHealthInfoDBServices healthInfoDBservices, ILastRefreshDBServices lastrefreshDBServices)
        {
            // The form starts enabled with Texthide off; the save flow changes both later.
            Texthide = false;
            _BMIEnable = true;
            RaisePropertyChanged(() => BMIEnable);
            _healthInfoApiServices = healthInfoApiServices;
            _healthInfoDBServices = healthInfoDBservices;
            _jalriVikapiservices = jalriVikapiservices;
            _userInfoAPIservices = userInfoAPIservices;
            _userInfoDBservices = userInfoDBservices;
            _lastrefreshDBServices = lastrefreshDBServices;
            _jalriVikdbservices = jalriVikdbservices;
            // Must run after the services are assigned, and before any save, because the save
            // reads the user id from this list.
            GetLoginDetails();
            _BmiInfoListFromDB = _healthInfoDBServices.GetUserBMIInfoDetails();

            // The backing fields are written directly, so no change notification is raised here;
            // the view reads the values when it binds.
            _heightUomitems = _jalriVikdbservices.getUOMlistMastersfromDB(6);
            _weightUomitems = _jalriVikdbservices.getUOMlistMastersfromDB(1);
            if (_BmiInfoListFromDB.Count > 0)
            {
                getmasters();
            }
            else
            {
                getmasters();
            }
        }

        public void GetLoginDetails()
        {
            LoginDetailsFromDB = _userInfoDBservices.GetUserLoginDetailsfromDB();
        }



        /// <summary>
        /// Only a list with two or more items gets a default; with one item or none, the selection
        /// stays the empty model set at the field.
        /// </summary>
        public void getmasters()
        {
            if (_heightUomitems.Count > 1)
            {
                _HeightUomSelect = _heightUomitems[GetPositionFromID(_heightUomitems, 13)];
            }
            if (_weightUomitems.Count > 1)
            {
                _weightUomSelect = _weightUomitems[GetPositionFromID(_weightUomitems, 3)];
            }
        }

        /// <summary>
        /// Linear scan that returns the index of the first item whose id matches, or 0 when none
        /// does. Example: ids [5, 13, 20] with ID 13 give 1, and ID 99 gives 0, so the caller falls
        /// back to the first item.
        /// </summary>
        public int GetPositionFromID(List<MasterDataModel> ObjList, int ID)
        {
            int num = 0;
            for (int i = 0; i < ObjList.Count; i++)
            {
                if (ObjList[i].id == ID)
                {
                    num = i;
                    break;
                }
            }

            return num;
        }


        /// <summary>
        /// Copies the first stored row into the backing fields without raising change events, and
        /// selects the units whose ids match the row; when no id matches, the current selection is
        /// kept.
        /// </summary>
        public void BMIInfoBinding()
        {
            _heightValue = _BmiInfoListFromDB[0].height.ToString();
            _weightValue = _BmiInfoListFromDB[0].weight.ToString();
            _bmivalue = _BmiInfoListFromDB[0].bmivalue;

            _lastUpdateDate = _BmiInfoListFromDB[0].dateofmeasurement.ToString();
            if (_heightUomitems.Count > 1)
            {
                for (int i = 0; i < _heightUomitems.Count; i++)
                {
                    if (_heightUomitems[i].id == _BmiInfoListFromDB[0].heightuomid)
                    {
                        _HeightUomSelect = _heightUomitems[i];
                        break;
                    }
                }
            }

            if (_weightUomitems.Count > 1)
            {
                for (int i = 0; i < _weightUomitems.Count; i++)
                {
                    if (_weightUomitems[i].id == _BmiInfoListFromDB[0].weightuomid)
                    {
                        _weightUomSelect = _weightUomitems[i];
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Runs as async void, so callers cannot await it; every failure inside ends in one of its
        /// catch blocks with no message shown.
        /// </summary>
        public async void GetBMIInfo()
        {
            try
            {
                string ApiURL = ApiConstants.GetBMIInfo;
                JObject JsonInput = new JObject();
                JsonInput.Add("UserID", LoginDetailsFromDB[0].userid);
                JsonInput.Add("LanguageType", "English");
                // Needs the last-refresh table to hold a row for this API id; the stored time is
                // sent so the server can tell which data is newer.
                JsonInput.Add("RefreshDateTime", _lastrefreshDBServices.SelectWithApiID(127)[0].lastupdateddate);
                // CheckInternet returns a task, and .Result waits for it synchronously on the
                // calling thread.
                if (Utils.CheckInternet().Result)
                {

                    try
                    {
                        if (Utils.CheckInternet().Result)
                        {
                            // If this call throws, the error is swallowed and BMIInfoListFromAPI
                            // keeps its earlier value, an empty model on first use; the block
                            // below still runs on it.
                            BMIInfoListFromAPI = await _healthInfoApiServices.GetHealthProfileInfoAsyncFromAPI(JsonInput, ApiURL);
                        }
                        else
                            ReportError("Please Check Internet...");
                    }
                    catch (Exception Ex1)
                    {
                        Ex1.Message.ToString();
                    }

                    try
                    {
                        // Only a non-empty result changes local data; an empty list leaves both
                        // the BMI table and the refresh time as they were.
                        if ((BMIInfoListFromAPI.objBMIINfoList.Count > 0) && (BMIInfoListFromAPI.objBMIINfoList != null))
                        {
                            // Keeps the name and id of the existing refresh row and takes the time
                            // from the first returned record, so the next fetch sends that time.
                            lastrefreshapi lra = new lastrefreshapi();
                            lra.apiname = _lastrefreshDBServices.SelectWithApiID(127)[0].apiname;
                            lra.id = _lastrefreshDBServices.SelectWithApiID(127)[0].id;
                            lra.lastupdateddate = BMIInfoListFromAPI.objBMIINfoList[0].RefreshDateTime;
                            bool inserted;
                            List<userhealthbmidetails> GetBMIListFromDB = new List<userhealthbmidetails>();
                            GetBMIListFromDB = _healthInfoDBServices.GetUserBMIInfoDetails();
                            // Old rows are removed before the insert, so afterwards the table
                            // holds only the rows from this response.
                            if (GetBMIListFromDB.Count > 0)
                            {
                                _healthInfoDBServices.DeleteBMI(GetBMIListFromDB);
                                inserted = await _healthInfoDBServices.InsertUserBMIInfoDetailsAsync(BMIInfoListFromAPI.objBMIINfoList);
                            }
                            else
                            {
                                inserted = await _healthInfoDBServices.InsertUserBMIInfoDetailsAsync(BMIInfoListFromAPI.objBMIINfoList);
                            }
                            // The refresh time is stored only once the rows are written; the
                            // local rows were deleted first, so a false insert is a real failure.
                            if (inserted)
                            {
                                _lastrefreshDBServices.UpdateLastRefresh(lra);
                            }


                            // ReportError is also the channel for success messages; the view is
                            // closed right after.
                            ReportError("BMI Details Saved Successfully...");
                            Close(this);
                        }
                    }
                    catch (Exception Ex)
                    {
                        Ex.Message.ToString();
                    }
                }
                else
                    ReportError("Please Check Internet...");
            }
            catch (Exception Ex)
            { Ex.Message.ToString(); }


        }
       
        /// <summary>
        /// Checks run in this order: empty height, empty weight, height range, weight range,
        /// HealthInfoValidation. Only the first failure is reported. Only a request that the server
        /// accepts closes the view.
        /// </summary>
        async public void BMIDetailsValidation()
        {




            try
            {
                // Turning null into "" lets the empty-string checks below catch both an unset
                // field and a cleared one.
                if (HeightValue == null)
                {
                    HeightValue = "";
                }
                if (WeightValue == null)
                {
                    WeightValue = "";
                }
                if (_lastUpdateDate == null)
                {
                    _lastUpdateDate = "";
                }
                if (Comments == null)
                {
                    Comments = "";
                }

                if (HeightValue == "")
                {
                    ReportError("Please Enter Height");
                    return;

                }
                else if (WeightValue == "")
                {
                    ReportError("Please Enter Weight");
                    return;
                }
                else
                {
                    userhealthbmidetails objHeightWeight = new userhealthbmidetails();
                    // Units are matched by title. A unit whose title matches none of the names in
                    // the range checks fails them, and the user is asked for a value again.
                    Height = _HeightUomSelect.title;
                    Weight = _weightUomSelect.title;
                    // Height must be above the lower bound for its unit. Example: "170" in
                    // Centimeter passes (170 > 46), "40" in Centimeter fails, and "5.5" in Foot
                    // passes (5.5 > 1.5). Text that is not a number makes double.Parse throw, and
                    // the outer catch swallows the error. Parsing follows the current culture's
                    // decimal separator.
                    if (((double.Parse(HeightValue) > double.Parse("46")) && (Height == "Centimeter")) || ((double.Parse(HeightValue) > double.Parse("18")) && (Height == "Inch")) || ((double.Parse(HeightValue) > double.Parse("1.5")) && (Height == "Foot")))
                    {


                        // Example: "70" in Kilogram passes (70 > 2.7), while "2500" in Gram fails
                        // because it is not above 2700.
                        if (((double.Parse(WeightValue) > double.Parse("2.7")) && (Weight == "Kilogram")) || ((double.Parse(WeightValue) > double.Parse("2700")) && (Weight == "Gram")))
                        {

                            // Height and weight text are not copied onto this object; they go
                            // straight into the JSON from HeightValue and WeightValue.
                            objHeightWeight.heightuomid = _HeightUomSelect.id;
                            objHeightWeight.heightuomname = _HeightUomSelect.title;
                            objHeightWeight.weightuomid = _weightUomSelect.id;
                            objHeightWeight.weightuomname = _weightUomSelect.title;
                            objHeightWeight.bmivalue = _bmivalue;
                            objHeightWeight.comments = Comments;
                            objHeightWeight.userid = LoginDetailsFromDB[0].userid;
                            objHeightWeight.updatedby = LoginDetailsFromDB[0].userid;
                            try
                            {
                                // An empty string lets the save go ahead; any other text is shown
                                // as the error, and the form state is left unchanged.
                                string details = HealthInfoValidation.BMIInfoDetailValidation(objHeightWeight);
                                if (details == "")
                                {
                                    // Disables the form before the request so that it cannot be
                                    // submitted again while the call is pending.
                                    Texthide = true;
                                    _BMIEnable = false;
                                    RaisePropertyChanged(() => BMIEnable);
                                    string ApiMethod = ApiConstants.SaveBMIInfo;
                                    SuccessResult SR = new SuccessResult();
                                    JObject JsonInput = new JObject();
                                    JsonInput.Add("BMIInfoID", 0);
                                    JsonInput.Add("UserID", objHeightWeight.userid);
                                    JsonInput.Add("Height", HeightValue);
                                    JsonInput.Add("Weight", WeightValue);
                                    JsonInput.Add("HeightUomId", objHeightWeight.heightuomid);
                                    JsonInput.Add("WeightUomId", objHeightWeight.weightuomid);
                                    JsonInput.Add("BMIValue", objHeightWeight.bmivalue);
                                    // An empty BMPI_LatestDate means no date was chosen elsewhere,
                                    // so today's local date is sent in year-month-day form.
                                    if(ApiConstants.BMPI_LatestDate=="")
                                    {
                                        JsonInput.Add("DateOfMeasurement", DateTime.Now.ToString("yyyy-MM-dd"));
                                    }
                                    else
                                    {
                                        JsonInput.Add("DateOfMeasurement", ApiConstants.BMPI_LatestDate);
                                    }
                                   
                                    JsonInput.Add("UpdatedBy", objHeightWeight.updatedby);
                                    JsonInput.Add("Comments", objHeightWeight.comments);

                                    if (Utils.CheckInternet().Result)
                                    {
                                        try
                                        {

                                            SR = await _healthInfoApiServices.SaveBMIInfoAcync(JsonInput, ApiMethod);

                                            // Both a positive NewID and IsSuccessful are needed;
                                            // either one alone counts as a failure.
                                            if (SR.NewID > 0 && SR.IsSuccessful)
                                            {
                                                Texthide = true;
                                                _BMIEnable = true;
                                                RaisePropertyChanged(() => BMIEnable);
                                                // The view closes first; GetBMIInfo then starts
                                                // without being awaited, and it refreshes local data
                                                // and reports its own result.
                                                Close(this);
                                                GetBMIInfo();

                                            }
                                            else
                                            {
                                                Texthide = false;
                                                _BMIEnable = true;
                                                RaisePropertyChanged(() => BMIEnable);
                                                // The server's message is shown when it has text;
                                                // otherwise a generic failure message is shown.
                                                if (SR.ErrorMessage != null && SR.ErrorMessage != "")
                                                {
                                                    ReportError(SR.ErrorMessage.ToString());
                                                }
                                                else
                                                {
                                                    ReportError("BMI Adding Failed, Please Try Again...");
                                                }
                                            }

                                        }
                                        catch (Exception Ex)
                                        {
                                            // A thrown API call re-enables the form without
                                            // showing any message.
                                            Texthide = false;
                                            _BMIEnable = true;
                                            RaisePropertyChanged(() => BMIEnable);
                                            Ex.Message.ToString();
                                        }

                                    }
                                    else
                                    {
                                        // With no connection, the form is re-enabled so the user
                                        // can retry.
                                        Texthide = false;
                                        _BMIEnable = true;
                                        RaisePropertyChanged(() => BMIEnable);
                                        ReportError("Please Check Internet");
                                    }
                                }
                                else
                                {
                                    ReportError(details);
                                }
                            }
                            catch (Exception Ex)
                            {

                                // Catches errors from validation or JSON building after the form
                                // may already be disabled, and puts it back in its usable state.
                                Texthide = false;
                                _BMIEnable = true;
                                RaisePropertyChanged(() => BMIEnable);
                                Ex.Message.ToString();
                            }
                        }
                        else
                        {
                            ReportError("Please Enter Weight Value");
                        }
                    }
                    else
                    {
                        ReportError("Please Enter Height Value");
                    }
                }





            }
            catch (Exception Ex)
            { Ex.Message.ToString(); }
        }

        /// <summary>
        /// Resolves the reporter from the MvvmCross container on every call; both errors and
        /// success messages go through here.
        /// </summary>
        public void ReportError(string error)
        {

            Mvx.Resolve<IErrorReporter>().ReportError(error);
        }
    }
}
