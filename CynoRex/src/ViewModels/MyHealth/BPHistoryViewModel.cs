/*
 * Mirrors the BMI screen for blood-pressure history. It caches login rows and stored readings at
 * construction. GetBPHistoryAsyncStatic asks the API for records newer than the stored refresh
 * time, inserts them and advances that time. It then re-reads the cached readings on every path
 * except an exception. Navigation closes the view model, and the home command then shows
 * MainViewModel without raising any loader event.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.WebApi.WebApiInterfaces;
using CynoRex.ViewModels.Base;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using Newtonsoft.Json.Linq;
using CynoRex.Models.WebApiModelAsync;
using CynoRex.Services.DataBase.Tables;

namespace CynoRex.ViewModels.MyHealth
{
    public class BPHistoryViewModel : MvxViewModel
    {
       /// <summary>
       /// Replaced by each API reply, and set to null when the call throws so the later check
       /// treats it as an empty reply.
       /// </summary>
       UserPersonalDetailsList  BPHistoryList = new UserPersonalDetailsList();
        private readonly IHealthInfoDBServices _ihealthdbservices;
        private readonly IHealthInfoApiServices _ihealthapiservices;
        private readonly IDBHelperServices _dbhelperservices;
        private readonly IUserInfoDBServices _userInfoDBservices;
        private readonly ILastRefreshDBServices _lastrefreshdbservices;
        public BPHistoryViewModel(IHealthInfoDBServices ihealthdbservices, ILastRefreshDBServices lastrefreshdbservices, IHealthInfoApiServices ihealthapiservices, IDBHelperServices dbhelperservices, IUserInfoDBServices userInfoDBservices)
        {
            this._ihealthdbservices = ihealthdbservices;
            this._ihealthapiservices = ihealthapiservices;
            this._dbhelperservices = dbhelperservices;
            _userInfoDBservices = userInfoDBservices;
            this._lastrefreshdbservices = lastrefreshdbservices;
            // Either result of the connectivity check leads to the same two loads, so the cached
            // data is read offline too.
            if (Utils.CheckInternet().Result)
            {
                GetDatafromDB();
                GetBPfromDB();
            }
            else
            {
                GetDatafromDB();
                GetBPfromDB();
            }
           
        }


        private MvxCommand _goBackToHome;

        public ICommand GoBackToHomeCommand
        {
            get
            {
                _goBackToHome = _goBackToHome ?? new MvxCommand(GoToHome);
                return _goBackToHome;
            }
        }

        public void GoToHome()
        {
            // Closes first and then navigates home; no loader event is raised, unlike the BMI
            // screen.
            this.Close(this);
            ShowViewModel<MainViewModel>();
        }

        private MvxCommand _goBackToBackCommand;
        public ICommand GoBackToBackCommand
        {
            get
            {
                _goBackToBackCommand = _goBackToBackCommand ?? new MvxCommand(BackToCommand);
                return _goBackToBackCommand;
            }
        }



        public void BackToCommand()
        {
            this.Close(this);
        }

        /// <summary>
        /// The result is true only for a non-empty reply whose insert succeeded; every other
        /// outcome, including exceptions, gives false.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> GetBPHistoryAsyncStatic()
        {
            bool res = false;
            try
            {
                GetBPfromDB();
                String url = ApiConstants.GetBPHistoryInfo;
                System.Diagnostics.Debug.WriteLine(url);
                JObject jsonObject = new JObject();
                // Throws when no login rows were loaded; the outer catch then returns false
                // without an error report.
                jsonObject.Add("UserID", logindetails[0].userid);
                jsonObject.Add("LanguageType", "English");
                // Each request carries the refresh time stored for this API's row, so the server
                // can limit its reply to newer records.
                jsonObject.Add("RefreshDateTime", _lastrefreshdbservices.SelectWithApiID(181)[0].lastupdateddate);
                if (Utils.CheckInternet().Result)
                {
                    try
                    {
                        BPHistoryList = await _ihealthapiservices.GetHealthProfileHistoryAsync(jsonObject, url);
                    }
                    catch (Exception ex)
                    {
                        string error = ex.Message.ToString();
                        // Nulling the reply routes an API failure into the else branch, where the
                        // cache is still reloaded.
                        BPHistoryList = null;
                    }
                    if (BPHistoryList != null && BPHistoryList.ObjBPHistoryInfoList!=null && BPHistoryList.ObjBPHistoryInfoList.Count > 0)
                    {
                        res = await _ihealthdbservices.InsertBPHistoryDetailsAsync(BPHistoryList.ObjBPHistoryInfoList);
                        lastrefreshapi model = new lastrefreshapi();
                        model.apiname = _lastrefreshdbservices.SelectWithApiID(181)[0].apiname;
                        model.id = _lastrefreshdbservices.SelectWithApiID(181)[0].id;
                        // Only the first record's RefreshDateTime is stored; with records A, B and
                        // C returned, A's time is sent on the next call.
                        model.lastupdateddate = BPHistoryList.ObjBPHistoryInfoList[0].RefreshDateTime;

                        // The refresh time is written after the insert, so an insert that throws
                        // leaves it where it was. It is not gated on the result: the insert also
                        // returns false for records already stored, which the server re-sends.
                        _lastrefreshdbservices.UpdateLastRefresh(model);
                        GetBPfromDB();
                    }
                    else
                    {
                        res = false;
                        GetBPfromDB();
                    }

                }
                else
                {
                    res = false;
                    // This is the only path that shows a message to the user.
                    ReportError("Please Check Internet...");
                    GetBPfromDB();
                }

            }
            catch (Exception ex)
            {
                res = false;
                string error = ex.Message.ToString();
            }
            return res;
        }

        /// <summary>
        /// Filled by GetDatafromDB; only the first row's userid is read by the sync method.
        /// </summary>
        List<userlogindetails> logindetails = new List<userlogindetails>();
        public void GetDatafromDB()
        {
            logindetails = _userInfoDBservices.GetUserLoginDetailsfromDB();
        }

        List<UserBPHistory> getbpdetails = new List<UserBPHistory>();
        public void GetBPfromDB()
        {
            getbpdetails = _ihealthdbservices.GetBPHistory();
        }

        public void ReportError(string error)
        {
            Mvx.Resolve<IErrorReporter>().ReportError(error);
        }
    }
}
