/*
 * Backs a screen for adding a cholesterol reading and for reloading the user's cholesterol history
 * from the web service into the local database. The constructor reads the logged-in user and the
 * stored cholesterol rows, and later methods take the first row of each list as the current user
 * and latest reading. The submit command runs ChDetailsValidation, which checks and parses the
 * four values, posts them, and on success calls GetCholesterolDetailsListAsync. That method swaps
 * the local cholesterol rows for the server's list and moves the refresh date for API id 137
 * forward. CholesterolEnable and Texthide lock the form while a save is in flight and are restored
 * on every exit from the save path.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using CynoRex.Models;
using CynoRex.Models.WebApiModelAsync;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.WebApi.WebApiInterfaces;
using CynoRex.Validations;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using Newtonsoft.Json.Linq;
using CynoRex.PCLUtils;

namespace CynoRex.ViewModels.MyHealth
{
    public class AddCholesterolViewModel : MvxViewModel
    {
        #region Declaration
        /// <summary>
        /// Injected services: the web API client, the health-info and user-info tables, and the
        /// table that records when each API was last refreshed.
        /// </summary>
        private readonly IHealthInfoApiServices _userhealthinfoAPIservices;
        private readonly IHealthInfoDBServices _userhealthinfoDBservices;
        private readonly IUserInfoDBServices _userInfoDBservices;
        /// <summary>
        /// Holds the last server response. It starts as an empty object, so if a fetch is skipped
        /// or throws, the later check reads this object or a previous response.
        /// </summary>
        public UserPersonalDetailsList GetCholesterolListapi = new UserPersonalDetailsList();

        private readonly ILastRefreshDBServices _lastrefreshDBServices;

        /// <summary>
        /// Local cholesterol rows read once in the constructor; CholesterolInfoBinding takes
        /// element 0 as the reading to display.
        /// </summary>
        List<userhealthCholesteroldetails> _CholesterolInfoListFromDB = new List<userhealthCholesteroldetails>();

        /// <summary>
        /// Element 0 is used as the current user in both the fetch and the save, so these methods
        /// expect at least one login row.
        /// </summary>
        List<userlogindetails> LoginDetailsFromDB = new List<userlogindetails>();


        /// <summary>
        /// Starts true, so the form is editable until a save begins.
        /// </summary>
        bool _CholesterolEnable = true;

        public bool CholesterolEnable
        {
            get { return this._CholesterolEnable; }
            set
            {
                _CholesterolEnable = value;
                RaisePropertyChanged(() => CholesterolEnable);
            }
        }
        /// <summary>
        /// Set true while a save request is running and reset to false on every outcome of that
        /// request.
        /// </summary>
        bool _Texthide = false;
        public bool Texthide
        {
            get { return _Texthide; }
            set { _Texthide = value; RaisePropertyChanged(() => Texthide); }
        }

        string _Ch_Hdl;
        public string CholesterolHdl
        {
            get { return this._Ch_Hdl; }
            set { _Ch_Hdl = value; RaisePropertyChanged(() => CholesterolHdl); }
        }

        string _Ch_Ldl;
        public string CholesterolLdl
        {
            get { return this._Ch_Ldl; }
            set { _Ch_Ldl = value; RaisePropertyChanged(() => CholesterolLdl); }
        }

        string _Ch_Triglycerides;
        public string Triglycerides
        {
            get { return this._Ch_Triglycerides; }
            set { _Ch_Triglycerides = value; RaisePropertyChanged(() => Triglycerides); }
        }

        string _Ch_Total;
        public string TotalCholesterol
        {
            get { return this._Ch_Total; }
            set { _Ch_Total = value; RaisePropertyChanged(() => TotalCholesterol); }
        }

        string Ch_Comments;
        public string Comments
        {
            get { return this.Ch_Comments; }
            set { Ch_Comments = value; RaisePropertyChanged(() => Comments); }
        }

        string _Ch_Date;
        public string CholesterolDate
        {
            get { return this._Ch_Date; }
            set { _Ch_Date = value; RaisePropertyChanged(() => CholesterolDate); }
        }


        /// <summary>
        /// Created on first access by CholesterolSubmitclickcommand and reused after that.
        /// </summary>
        MvxCommand _ChSubmitClickCommand;
        #endregion
        #region constructor
        /// <summary>
        /// Reads login details before the cholesterol rows so that both lists are filled before any
        /// command runs. The rows are published to ApiConstants._getCHfromDB only when there are
        /// some; with none, that shared field keeps whatever value it had.
        /// </summary>
        public AddCholesterolViewModel(ILastRefreshDBServices lastrefreshDBServices, IUserInfoDBServices userInfoDBservices, IHealthInfoApiServices userhealthinfoAPIservices, IHealthInfoDBServices userhealthinfoDBservices)
        {
            _userhealthinfoAPIservices = userhealthinfoAPIservices;
            _userhealthinfoDBservices = userhealthinfoDBservices;
            _userInfoDBservices = userInfoDBservices;
            _lastrefreshDBServices = lastrefreshDBServices;

            GetLoginDetails();

            _CholesterolInfoListFromDB = _userhealthinfoDBservices.GetUserCholesterolInfoDetails();
            if (_CholesterolInfoListFromDB.Count > 0)
            {
                ApiConstants._getCHfromDB = _CholesterolInfoListFromDB;

            }
        }

        /// <summary>
        /// Copies the first stored row into the backing fields, so the property setters are skipped
        /// and no change notification is raised. It throws if the constructor found no rows.
        /// </summary>
        public void CholesterolInfoBinding()

        {
            _Ch_Hdl = _CholesterolInfoListFromDB[0].hdlCholesterol.ToString();
            _Ch_Ldl = _CholesterolInfoListFromDB[0].ldlCholesterol.ToString();
            _Ch_Triglycerides = _CholesterolInfoListFromDB[0].TriglycerIdes.ToString();
            _Ch_Total = _CholesterolInfoListFromDB[0].TotaCholesterol.ToString();
            _Ch_Date = _CholesterolInfoListFromDB[0].DateofObservation.ToString();
        }


        public void GetLoginDetails()
        {
            LoginDetailsFromDB = _userInfoDBservices.GetUserLoginDetailsfromDB();
        }


        #endregion

        #region Cholesterol Details

        /// <summary>
        /// Being async void, its callers cannot await it or see its exceptions; every failure is
        /// caught inside and goes no further than a local variable, so the user gets no message.
        /// </summary>
        public async void GetCholesterolDetailsListAsync()
        {
            try
            {
                var apiurl = ApiConstants.GetCholesterolInfo;
                JObject jsonobject = new JObject();
                jsonobject.Add("UserId", LoginDetailsFromDB[0].userid);
                jsonobject.Add("languagetype", "English");
                // The request asks only for changes since the date stored for API id 137. If that
                // row is missing, the index throws and the outer catch ends the method.
                jsonobject.Add("Refreshdatetime", _lastrefreshDBServices.SelectWithApiID(137)[0].lastupdateddate);

                try
                {
                    // Blocks on the connectivity check. When offline, the user is told and the
                    // code below runs against the earlier response.
                    var checkinternet = Utils.CheckInternet().Result;
                    if (checkinternet)
                    {
                        GetCholesterolListapi = await _userhealthinfoAPIservices.GetHealthProfileInfoAsyncFromAPI(jsonobject, apiurl);

                    }
                    else
                    {
                        ReportError("Please Check Internet...");
                    }
                }
                catch (Exception ex)
                {
                    var Error = ex.Message.ToString();
                }

                try
                {
                    // Nothing is written, and the screen stays open, unless the server returned at
                    // least one record.
                    if (GetCholesterolListapi.objCholesterolInfoList.Count > 0 && GetCholesterolListapi.objCholesterolInfoList != null)
                    {
                        // Keeps the existing name and id for API id 137 and replaces only the
                        // date, so UpdateLastRefresh rewrites that same row.
                        lastrefreshapi lasrrefreshch = new lastrefreshapi
                        {
                            apiname = _lastrefreshDBServices.SelectWithApiID(137)[0].apiname,
                            id = _lastrefreshDBServices.SelectWithApiID(137)[0].id,
                            lastupdateddate = GetCholesterolListapi.objCholesterolInfoList[0].RefreshDateTime
                        };
                        bool inserted;
                        List<userhealthCholesteroldetails> Allcholesteroldetailsfromdb = new List<userhealthCholesteroldetails>();
                        Allcholesteroldetailsfromdb = _userhealthinfoDBservices.GetUserCholesterolInfoDetails();
                        // Both branches insert the full server list; existing rows are deleted
                        // first so the table holds exactly the server's set, with no duplicates of
                        // earlier readings.
                        if (Allcholesteroldetailsfromdb.Count > 0)
                        {
                            _userhealthinfoDBservices.DeleteCh(Allcholesteroldetailsfromdb);
                            inserted = await _userhealthinfoDBservices.InsertUserCholesterolinfoDetailsAsync(GetCholesterolListapi.objCholesterolInfoList);
                        }
                        else
                        {
                            inserted = await _userhealthinfoDBservices.InsertUserCholesterolinfoDetailsAsync(GetCholesterolListapi.objCholesterolInfoList);
                        }
                        // The stored refresh date is taken from the first returned record, so the
                        // next request starts from what the service reported rather than from the
                        // device clock. It is stored only once the rows are written; the local
                        // rows were deleted first, so a false insert is a real failure.
                        if (inserted)
                        {
                            _lastrefreshDBServices.UpdateLastRefresh(lasrrefreshch);
                        }
                        // The success message and Close run whether or not the insert succeeded;
                        // only the refresh-date update depends on it.
                        ReportError("Cholesterol Details Saved Successfully...");
                        Close(this);
                    }
                }
                catch (Exception ex)
                {
                    var Error = ex.Message.ToString();
                }
            }
            catch (Exception ex)
            {
                var Error = ex.Message.ToString();
            }
        }
        #endregion

        #region SaveButtonClikCommand
        /// <summary>
        /// Binds the submit button to ChDetailsValidation, creating the command once.
        /// </summary>
        public ICommand CholesterolSubmitclickcommand
        {
            get
            {
                _ChSubmitClickCommand = _ChSubmitClickCommand ?? new MvxCommand(ChDetailsValidation);
                return _ChSubmitClickCommand;
            }
        }

        /// <summary>
        /// Turns null inputs into empty strings through the setters, so the view is notified. It
        /// then needs at least one of the four values; Comments may stay empty and does not count.
        /// </summary>
        public async void ChDetailsValidation()
        {
            if (CholesterolHdl == null)
            {
                CholesterolHdl = "";
            }

            if (CholesterolLdl == null)
            {
                CholesterolLdl = "";
            }

            if (Triglycerides == null)
            {
                Triglycerides = "";
            }

            if (TotalCholesterol == null)
            {
                TotalCholesterol = "";
            }

            if (Comments == null)
            {
                Comments = "";
            }
            if (CholesterolHdl == "" && CholesterolLdl == "" && Triglycerides == "" && TotalCholesterol == "")
            {
                ReportError("Please enter anyone of the cholesterol value");
            }
            else
            {

                // Reads the user id outside the try block, so a missing login row is not caught
                // here.
                var inserch = new userhealthCholesteroldetails
                {

                    userid = LoginDetailsFromDB[0].userid
                };

                // Blank fields become 0 and the others go through Decimal.Parse with the current
                // culture. For example, HDL "45" with the rest blank gives 45, 0, 0, 0. Text that
                // does not parse throws FormatException, which the outer catch handles by
                // re-enabling the form, and no message is shown.
                try
                {
                    if (CholesterolHdl == "")
                    {
                        inserch.hdlCholesterol = 0;
                    }
                    else
                    {
                        inserch.hdlCholesterol = Decimal.Parse(CholesterolHdl.ToString());
                    }

                    if (CholesterolLdl == "")
                    {
                        inserch.ldlCholesterol = 0;
                    }
                    else
                    {
                        inserch.ldlCholesterol = Decimal.Parse(CholesterolLdl.ToString());
                    }

                    if (Triglycerides == "")
                    {
                        inserch.TriglycerIdes = 0;
                    }
                    else
                    {
                        inserch.TriglycerIdes = Decimal.Parse(Triglycerides.ToString());
                    }

                    if (TotalCholesterol == "")
                    {
                        inserch.TotaCholesterol = 0;
                    }
                    else
                    {
                        inserch.TotaCholesterol = Decimal.Parse(TotalCholesterol.ToString());
                    }

                    // An empty string from the validator means the record passed; any other text
                    // is shown to the user as it is.
                    var message = HealthInfoValidation.CholesterolInfoDetailValidation(inserch);

                    if (message == "")
                    {
                        var checkinternet = Utils.CheckInternet().Result;
                        if (checkinternet == true)
                        {
                            // Hides the text and disables the form before the request so the
                            // reading cannot be submitted twice. The backing field is set and the
                            // notification is raised by hand, which has the same effect as the
                            // setter.
                            Texthide = true;
                            _CholesterolEnable = false;
                            RaisePropertyChanged(() => CholesterolEnable);
                            List<TrasanctionDetails> newTransanctionDetailsList = new List<TrasanctionDetails>();
                            SuccessResult sucRst = new SuccessResult();
                            var apiurl = ApiConstants.SaveCholesterolInfo;
                            JObject jsonobject = new JObject();
                            // The JSON carries the raw input strings rather than the parsed
                            // decimals, so a blank field is sent as "" and not 0.
                            jsonobject.Add("UserID", inserch.userid);
                            jsonobject.Add("CholesterolInfoId", 0);
                            jsonobject.Add("HDLCholesterol", CholesterolHdl);
                            jsonobject.Add("LDlCholesterol", CholesterolLdl);
                            jsonobject.Add("TriglycerIdes", Triglycerides);
                            jsonobject.Add("TotaCholesterol", TotalCholesterol);
                            jsonobject.Add("CholesterolId", 1);
                            // An empty shared Cholesterol_LatestDate means no date was chosen, so
                            // today's date is sent in yyyy-MM-dd form. Otherwise that shared value
                            // is sent unchanged, and the CholesterolDate property is not used.
                            if (ApiConstants.Cholesterol_LatestDate == "")
                            {
                                jsonobject.Add("DateofObservation", DateTime.Now.ToString("yyyy-MM-dd"));
                            }
                            else
                            {
                                jsonobject.Add("DateofObservation", ApiConstants.Cholesterol_LatestDate);
                            }
                            jsonobject.Add("CreatedBy", inserch.userid);
                            jsonobject.Add("UpdatedBy", inserch.userid);
                            jsonobject.Add("Comments", Comments);

                            // Connectivity is checked a second time just before sending. The
                            // offline branches at this level and the outer level differ only in
                            // their message.
                            var chk = Utils.CheckInternet().Result;
                            if (chk)
                            {
                                try
                                {
                                    sucRst = await _userhealthinfoAPIservices.SaveCholesterolInfoAsync(jsonobject, apiurl);

                                    // On success the view closes first, then the form is reset and
                                    // the history reload starts without being awaited.
                                    if (sucRst.IsSuccessful == true)
                                    {
                                        Close(this);
                                        Texthide = false;
                                        _CholesterolEnable = true;
                                        RaisePropertyChanged(() => CholesterolEnable);

                                        GetCholesterolDetailsListAsync();
                                    }
                                    else
                                    {
                                        Texthide = false;
                                        _CholesterolEnable = true;
                                        RaisePropertyChanged(() => CholesterolEnable);
                                        // Shows the server's error text when there is some;
                                        // otherwise a generic retry message.
                                        if (sucRst.ErrorMessage != null && sucRst.ErrorMessage != "")
                                        {
                                            ReportError(sucRst.ErrorMessage.ToString());
                                        }
                                        else
                                        {
                                            ReportError("Cholesterol Adding Failed, Please Try Again...");
                                        }
                                    }

                                }
                                catch (Exception ex)
                                {
                                    // A thrown request only re-enables the form; no message is
                                    // reported.
                                    Texthide = false;
                                    _CholesterolEnable = true;
                                    RaisePropertyChanged(() => CholesterolEnable);
                                    var error = ex.Message.ToString();
                                }
                            }
                            else
                            {
                                Texthide = false;
                                _CholesterolEnable = true;
                                RaisePropertyChanged(() => CholesterolEnable);
                                ReportError("Please Check Internet");
                            }
                        }

                        else
                        {
                            Texthide = false;
                            _CholesterolEnable = true;
                            RaisePropertyChanged(() => CholesterolEnable);
                            ReportError("Please connect to Internet");
                        }
                    }
                    else
                    {
                        ReportError(message);
                    }
                }
                catch (Exception ex)
                {
                    Texthide = false;
                    _CholesterolEnable = true;
                    RaisePropertyChanged(() => CholesterolEnable);

                    var error = ex.Message.ToString();
                }
            }
        }
        #endregion

        /// <summary>
        /// Resolves IErrorReporter from the MvvmCross container on every call. It carries both
        /// errors and success messages such as the save confirmation.
        /// </summary>
        public void ReportError(string error)
        {
            var reporter = Mvx.Resolve<IErrorReporter>();
            reporter.ReportError(error);
        }
    }
}
