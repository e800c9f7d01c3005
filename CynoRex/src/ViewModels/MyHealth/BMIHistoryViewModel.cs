/*
 * Keeps a locally stored BMI history for the signed-in user and tops it up from a web API. The
 * constructor loads the login rows and the cached history. GetBMIHistoryAsyncStatic then sends the
 * user id and the stored refresh time, writes any returned records to the database, moves the
 * refresh time forward and reloads the cache. Both navigation commands close the view model; the
 * home command also raises the static CloseLoader event and then shows MainViewModel.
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
using System.Threading.Tasks;

namespace CynoRex.ViewModels.MyHealth
{
    public class BMIHistoryViewModel : MvxViewModel
    {
        /// <summary>
        /// Holds the latest server reply. It is set to null when the API call throws, and the
        /// emptiness check after the call relies on that.
        /// </summary>
        UserPersonalDetailsList BMIHistoryList = new UserPersonalDetailsList();
        private readonly IHealthInfoDBServices _ihealthdbservices;
        private readonly IHealthInfoApiServices _ihealthapiservices;
        private readonly IDBHelperServices _dbhelperservices;
        private readonly IUserInfoDBServices _userInfoDBservices;
        private readonly ILastRefreshDBServices _lastrefreshdbservices;
        public BMIHistoryViewModel(IHealthInfoDBServices ihealthdbservices, ILastRefreshDBServices lastrefreshdbservices, IHealthInfoApiServices ihealthapiservices, IDBHelperServices dbhelperservices, IUserInfoDBServices userInfoDBservices)
        {
            this._ihealthdbservices = ihealthdbservices;
            this._ihealthapiservices = ihealthapiservices;
            this._dbhelperservices = dbhelperservices;
            _userInfoDBservices = userInfoDBservices;
            this._lastrefreshdbservices = lastrefreshdbservices;


            // Login rows must be loaded before GetBMIHistoryAsyncStatic runs, because it reads the
            // user id from the first of them.
            GetDatafromDB();
            GetBMIHistroyfromDB();

        }


        private MvxCommand _goBackToHome;

        public ICommand GoBackToHomeCommand
        {
            get
            {
                // The command is created on first read and reused after that, so every binding
                // gets the same instance.
                _goBackToHome = _goBackToHome ?? new MvxCommand(GoToHome);
                return _goBackToHome;
            }
        }

        public void GoToHome()
        {
            // The order is: close this view model, then fire CloseLoader so listeners can hide a
            // loading indicator, then open MainViewModel.
            this.Close(this);
            CallFromView();
            ShowViewModel<MainViewModel>();
        }

        public delegate void ClickEvent(object sender, EventArgs args);
        /// <summary>
        /// The event is static, so a handler attached once receives it from every instance of this
        /// class until the handler is removed.
        /// </summary>
        public static event ClickEvent CloseLoader;

        protected virtual void OnCloseLoader()
        {
            if (CloseLoader != null)
                CloseLoader(this, EventArgs.Empty);
        }


        public void CallFromView()
        {
            OnCloseLoader();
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

        public void ReportError(string error)
        {
            Mvx.Resolve<IErrorReporter>().ReportError(error);
        }

        /// <summary>
        /// Returns true only when the server sent at least one record and the insert reported
        /// success. No connection, an API error, an empty reply or any exception all give false.
        /// With no login rows, logindetails[0] throws and the outer catch returns false without
        /// reporting anything.
        /// </summary>
        public async Task<bool> GetBMIHistoryAsyncStatic()
        {
            bool res = false;
            try
            {
                GetBMIHistroyfromDB();
                String url = ApiConstants.GetBMIHistroyInfo;
                System.Diagnostics.Debug.WriteLine(url);

                JObject jsonObject = new JObject();
                jsonObject.Add("UserID", logindetails[0].userid);
                jsonObject.Add("LanguageType", "English");
                // The stored refresh time for this API's row is sent to the server.
                // SelectWithApiID must return at least one row, or the outer catch ends the call
                // with false.
                jsonObject.Add("RefreshDateTime", _lastrefreshdbservices.SelectWithApiID(179)[0].lastupdateddate);
                // Blocks on the connectivity check's result inside this async method.
                if (Utils.CheckInternet().Result)
                {
                    try
                    {
                        BMIHistoryList = await _ihealthapiservices.GetHealthProfileHistoryAsync(jsonObject, url);
                    }
                    catch (Exception ex)
                    {
                       string error = ex.Message.ToString();
                       // A failure of the API call alone is absorbed here, so it falls into the
                       // empty-reply branch below rather than the outer catch.
                       BMIHistoryList = null;
                    }
                    if (BMIHistoryList != null && BMIHistoryList.ObjBMIHistoryInfoList!=null && BMIHistoryList.ObjBMIHistoryInfoList.Count > 0)
                    {
                        lastrefreshapi model = new lastrefreshapi();
                        model.apiname = _lastrefreshdbservices.SelectWithApiID(179)[0].apiname;
                        model.id = _lastrefreshdbservices.SelectWithApiID(179)[0].id;
                        // The next refresh time comes from the first returned record. If the
                        // server sends three records, the first one's RefreshDateTime becomes the
                        // value sent in the next request.
                        model.lastupdateddate = BMIHistoryList.ObjBMIHistoryInfoList[0].RefreshDateTime;

                        // The refresh time is written after the insert, so it is not stored when the
                        // insert throws. It is stored even if the insert returns false, which it does
                        // whenever the last row was already stored.


                        res = await _ihealthdbservices.InsertBMIHistoryDetailsAsync(BMIHistoryList.ObjBMIHistoryInfoList);
                        _lastrefreshdbservices.UpdateLastRefresh(model);
                        GetBMIHistroyfromDB();
                    }
                    else
                    {
                        res = false;
                        GetBMIHistroyfromDB();
                    }

                }
                else
                {
                    res = false;
                    // Only the offline case is shown to the user; API failures and empty replies
                    // return false silently.
                    ReportError("Please Check Internet...");
                    GetBMIHistroyfromDB();
                }

            }
            catch (Exception ex)
            {
                res = false;
               string error = ex.Message.ToString();
            }
            return res;
        }


         List<userlogindetails> logindetails = new List<userlogindetails>();
        public void GetDatafromDB()
        {
            logindetails = _userInfoDBservices.GetUserLoginDetailsfromDB();
        }

        List<Userbmihistory> getbmidetails = new List<Userbmihistory>();
        public void GetBMIHistroyfromDB()
        {
            getbmidetails = _ihealthdbservices.GetBMIHistoryDetails();
        }

    }
}
