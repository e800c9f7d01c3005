/*
 * Builds one report-lookup request from ApiConstants.ReportId and awaits the server's reply. When
 * the reply holds reports, it stores the reports and their photos in ApiConstants and opens the
 * report profile screen. Navigation flags in ApiConstants are set before the request, so the
 * profile screen can tell where it was opened from. Any exception during the request or the result
 * check is caught and shown as a generic message through the error reporter, the same reporter
 * used for an empty reply.
 */
using CynoRex.PCLUtils;
using CynoRex.Models.WebApiModelAsync;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.WebApi.WebApiInterfaces;
using CynoRex.ViewModels.Base;
using Newtonsoft.Json.Linq;
using CynoRex.Models;
using CynoRex.Services.DataBase.DBServices;
using System;
using System.Collections.Generic;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;


namespace CynoRex.ViewModels
{
    /// <summary>
    /// Looks up a lab report by the id held in ApiConstants.ReportId and hands the result to the
    /// report profile screen through ApiConstants.
    /// </summary>
    public class SearchReportViewModel : MvxViewModel
    {
        #region Search Report
        private readonly IDoctorInfoApiServices _userDoctorInfoApiservices;
        private readonly IUserDoctorDBServices _userDoctorInfoDBservices;
        private readonly ILastRefreshDBServices _lastrefreshDBServices;
        /// <summary>
        /// Takes whichever list ApiConstants.MyreportSearchListOnlineFromAPI references when the
        /// instance is created; assigning a new list there later does not change this field.
        /// </summary>
        List<ObjSearchDoctorMyReportList> _MySearchReportsList = ApiConstants.MyreportSearchListOnlineFromAPI;
        public MyReportsAsync myreportsListOnline = new MyReportsAsync();
        public SearchReportViewModel(IDoctorInfoApiServices userDoctorInfoApiservices, ILastRefreshDBServices lastrefreshDBServices, IUserDoctorDBServices userDoctorInfoDBservices)
        {
            _userDoctorInfoApiservices = userDoctorInfoApiservices;
            _userDoctorInfoDBservices = userDoctorInfoDBservices;
            _lastrefreshDBServices = lastrefreshDBServices;
        }
        /// <summary>
        /// async void, so the caller cannot await it; failures are handled only by the catch below.
        /// </summary>
        public async void SearchReportViewModelClick()

        {
            try
            {
                // Both flags are written before the request and stay set even when it fails or
                // finds nothing.
                ApiConstants.DoctorProfileOnline = "SearchReportViewModel";
                ApiConstants.SearchFromMyReports = "Yes";
                string ReportVal = ApiConstants.ReportId.ToString();


                var serviceLink = ApiConstants.GetMultipleReportsList;
                JObject obj = new JObject();
                obj.Add("ReportIds", ApiConstants.ReportId);
                obj.Add("LanguageType", "English");
                // A fixed refresh date is sent every time instead of one stored in the
                // last-refresh table.
                obj.Add("RefreshDateTime", "2016-01-01");

                // A null reply or a null report list throws at the Count check below and falls
                // into the catch, which reports it as a binding failure.
                myreportsListOnline = await Services.WebApi.WebApiServices.DoctorInfoApiServices.GetReportsListFromAPIAsyncStatic(obj, serviceLink);
                // The profile screen is only opened when the result holds reports.
                if (myreportsListOnline.ObjMyReportsList.Count > 0)
                {
                    ApiConstants.MyreportsProfileOnlineFromAPI = myreportsListOnline.ObjMyReportsList;
                    // Both are whole lists taken as they are from the reply.
                    ApiConstants.MyReportPhotosOnlineList = myreportsListOnline.ObjMyReportPhotosList;
                    ShowViewModel<MyReportsProfileViewModel>();
                }
                else
                {
                    Reporterror("No Report Found.");
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
                Reporterror("Data Binding Failed. Please Try Again...");
            }
        }
        /// <summary>
        /// Resolves the reporter from the MvvmCross container on each call instead of holding one.
        /// </summary>
        private void Reporterror(string message)
        {
            Mvx.Resolve<IErrorReporter>()
            .ReportError(message);
        }
        public List<ObjSearchDoctorMyReportList> MySearchReportsList
        {
            get { return _MySearchReportsList; }
            set
            {
                _MySearchReportsList = value;
                RaisePropertyChanged(() => MySearchReportsList);
            }
        }

        public void GoToHome()
        {
            ShowViewModel<MainViewModel>();
        }

        #endregion

    }
}
