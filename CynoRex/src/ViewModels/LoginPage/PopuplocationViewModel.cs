/*
 * Gets a device position into the shared ApiConstants latitude and longitude, refreshes the
 * logged-in user's personal details from a web API into the local database, and moves on to the
 * main view. The constructor starts the location watcher at once. The first fix, whether already
 * current or delivered later to OnLocation, is written to ApiConstants, and then the watcher
 * stops. GetUserProfileDetails reads the stored login, posts a JSON request, saves the returned
 * profile with an image folder, records the refresh time under API id 103 and reloads the local
 * list. GoToHome clears the place fields in ApiConstants before it navigates.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using MvvmCross.Plugins.Location;
using MvvmCross.Platform;
using MvvmCross.Core.ViewModels;

using System.Net.Http;
using System.Net.Http.Headers;
using CynoRex.Services.WebApi.WebApiServices;
using CynoRex.ViewModels.Base;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.DataBase.DBInterfaces;
using System.Threading.Tasks;
using PCLStorage;
using CynoRex.Models.WebApiModelAsync;
using Newtonsoft.Json.Linq;

namespace CynoRex.ViewModels.LoginPage
{
    public class PopuplocationViewModel : MvxViewModel
    {
        //Get geo coordinates 26/03/2016
        private readonly IMvxLocationWatcher _watcher;
        private readonly IUserInfoDBServices _userInfoDetailsDBservices;
        private readonly ILastRefreshDBServices _lastrefreshDBServices;
        /// <summary>
        /// Public result list, filled only at the end of a successful GetUserProfileDetails call;
        /// it stays empty until then.
        /// </summary>
        public List<userpersonaldetails> userpersonaldetailslist = new List<userpersonaldetails>();
        /// <summary>
        /// Login rows read from the database; only the first row's userid is used.
        /// </summary>
        private List<userlogindetails> Logindetails = new List<userlogindetails>();
        /// <summary>
        /// Backing field for Started; writes through the property also raise change notification.
        /// </summary>
        private bool _started;
        public PopuplocationViewModel(IMvxLocationWatcher watcher, IUserInfoDBServices userInfoDetailsDBservices, ILastRefreshDBServices lastrefreshDBServices)
        {
            //Generate Geo lat lng 26/03/2016
            #region geo cordiantes
            _watcher = watcher;
            _userInfoDetailsDBservices = userInfoDetailsDBservices;
            _lastrefreshDBServices = lastrefreshDBServices;
            try
            {
                // The lookup begins during construction, so coordinates may arrive before any view
                // binds.
                generateGEOLatLng();
            }
            catch (Exception ex)
            {
                // The exception is swallowed, so the view model is still created without
                // coordinates.
                ex.Message.ToString();
            }

            #endregion
        }



        #region Generate Geo Lat lng
        // The event call back handlers -

        private void OnLocation(MvxGeoLocation location)
        {
            // The static ApiConstants fields hold the fix, so it outlives this view model.
            ApiConstants.Latitude = location.Coordinates.Latitude;
            ApiConstants.Longitude = location.Coordinates.Longitude;
            // Stopping after the first callback keeps later readings from overwriting the stored
            // coordinates.
            _watcher.Stop();
        }
       private void OnError(MvxLocationError error)
        {
            // Errors are only logged; ApiConstants keeps whatever coordinates it held before.
            Mvx.Error("Seen location error {0}", error.Code);
        }
         public bool Started
        {
            get { return _started; }
            // RaisePropertyChanged lets bound views see the new value.
            set { _started = value; RaisePropertyChanged(() => Started); }
        }
        public void generateGEOLatLng()
        {
            try
            {
                // The watcher starts only while Started is false; otherwise the else branch stops
                // it.
                if (!Started)
                {
                    // Fine accuracy is requested; OnLocation and OnError receive the asynchronous
                    // results.
                    _watcher.Start(new MvxLocationOptions
                    {
                        Accuracy = MvxLocationAccuracy.Fine
                    }, OnLocation, OnError);
                    // When the watcher already has a fix it is used straight away; otherwise
                    // OnLocation stores the first fix that arrives.
                    if (_watcher.CurrentLocation != null)
                    {
                        ApiConstants.Latitude = _watcher.CurrentLocation.Coordinates.Latitude;
                        ApiConstants.Longitude = _watcher.CurrentLocation.Coordinates.Longitude;

                        // Stopped at once, so only this single reading reaches the shared constants.
                        _watcher.Stop();
                    }

                }
                else
                {

                    // This runs only while Started is true, so the toggle below sets it back to
                    // false after stopping.
                    _watcher.Stop();
                    Started = !Started;



                }


            }
            catch (Exception ex)
            {

                // Start or Stop failures are swallowed here, leaving the coordinates unchanged.
                ex.Message.ToString();
            }

        }
        #endregion

        #region Get User Profile Details
        public async Task<bool> GetUserProfileDetails()
        {
            // Stays false unless the database update below succeeds.
            bool insertresult = false;
            try
            {
                #region GetUserPersonalDetails from API
                #region Parameters
                /*Parameters
                    {
                    "UserID":"1",
                    "LanguageType":"English",
                    "RefreshDateTime":"2015-12-04"
                    }
                     */
                Logindetails = _userInfoDetailsDBservices.GetUserLoginDetailsfromDB();
                JObject joPersonalDetails = new JObject();
                // If the login table is empty, indexing row 0 throws, the outer catch runs and the
                // method returns false.
                joPersonalDetails.Add("UserID", Logindetails[0].userid);
                joPersonalDetails.Add("LanguageType", "English");
                // A fixed date is sent as RefreshDateTime, not the stored last-refresh value.
                joPersonalDetails.Add("RefreshDateTime", "2015-12-04");
                string personaldetailsurl = ApiConstants.GetUserPersonalDetails;
                #endregion

                // .Result blocks this call until the connectivity check finishes.
                if (Utils.CheckInternet().Result)
                {
                    try
                    {


                        #region Get Personal Details
                        //Call Services
                        //Model result based here.
                        #region Response
                        /*Response
                        {
	                        "UserID": 0,
	                        "FirstName": "string",
	                        "MiddleName": "string",
	                        "LastName": "string",
	                        "Address": "string",
	                        "DOB": "string",
	                        "Anniversary": "string",
	                        "Email": "string",
	                        "Phone": "string",
	                        "Country": "string",
	                        "land1": "string",
	                        "State": "string",
	                        "City": "string",
	                        "BirthType": "string",
	                        "Gender": "string",
	                        "MaritalStatus": "string",
	                        "Profession": "string",
	                        "NetIncome": "decimal",
	                        "PassPortNo": "string",
	                        "IssueDate": "date",
	                        "ExpiryDate": "date",
	                        "IssueCity": "string",
	                        "IssueState": "string",
	                        "IssueCountry": "string",
	                        "imageUserProfileImg": "string",
	                        "imageUserProfileImgThumbToAll": "string",
	                        "RefreshDateTime": "Return Server Sys DateTime"
                        }

                        */
                        #endregion
                        UserPersonalDetailsList UserPersnalDetailsFromAPI = await Services.WebApi.WebApiServices.GetUserLoginDetailsApiServices.GetUserPersonalDetailsAsyncFromAPIstatic(joPersonalDetails, personaldetailsurl);
                        #endregion

                        #region Insert - Personal Details
                        //inserting data to Personaldetails table

                        if (UserPersnalDetailsFromAPI.objUserPersonalProfileList.Count > 0 && UserPersnalDetailsFromAPI.objUserPersonalProfileList != null)
                        {
                            lastrefreshapi lrt = new lastrefreshapi();
                            // SelectWithApiID(103) runs twice, taking the first row each time.
                            // With no such row, the index throws into the inner catch, and the
                            // method returns false before anything is saved.
                            lrt.apiname = _lastrefreshDBServices.SelectWithApiID(103)[0].apiname;
                            lrt.id = _lastrefreshDBServices.SelectWithApiID(103)[0].id;
                            // The server-supplied refresh time of the first profile becomes the
                            // new last-refresh value.
                            lrt.lastupdateddate = UserPersnalDetailsFromAPI.objUserPersonalProfileList[0].RefreshDateTime;
                            // This folder is passed to the update, which receives it for the
                            // profile image bytes.
                            IFolder thumbnailsFolder = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("UserProfileBytesImages");
                            // The result of this update is the value the method returns on
                            // success. The refresh time is stored only once the details are.
                            insertresult = await _userInfoDetailsDBservices.UpdateUserDetailsforAsync(UserPersnalDetailsFromAPI, thumbnailsFolder);
                            if (insertresult)
                                _lastrefreshDBServices.UpdateLastRefresh(lrt);

                            // The list is reloaded from the database even when the update returned
                            // false.
                            userpersonaldetailslist = await _userInfoDetailsDBservices.SelectUserPersonalDetailsAsync(Logindetails[0].userid);
                        }
                        #endregion
                        #endregion
                    }
                    catch (Exception ex)
                    {
                        // Any API or database failure in this block ends with a false result.
                        insertresult = false;
                        ex.Message.ToString();
                    }
                }
                else
                {
                    insertresult = false;
                    // With no connection, no request is made; the user gets a message through
                    // IErrorReporter and the method returns false.
                    ReportError("Please Check Internet...");

                }
            }
            catch (Exception ex)
            {
                insertresult = false;
                ex.Message.ToString();
            }
            // The result is true only when the connection was up, the API returned at least one
            // profile and the database update reported success.
            return insertresult;
        }

        #endregion

        public void ReportError(string error)
        {

            // The reporter is resolved from the MvvmCross container on each call, not held in a
            // field.
            Mvx.Resolve<IErrorReporter>().ReportError(error);

        }
        #region Close Views and goto home
        public void GoToHome()
        {
            // The shared place fields are reset to empty strings so the next screen starts without
            // a previous selection.
            ApiConstants.Google_Place = "";
            ApiConstants.Google_PlaceID = "";
            ApiConstants.IncludeFullAddress = "";

            // This view model is closed before MainViewModel is shown.
            Close(this);
            ShowViewModel<MainViewModel>();
        }
        #endregion
    }
}
