/*
 * Shows one report of an FAI and lets the user step to the previous or next report in it. The
 * chosen FAI, the chosen report and the list position live in static ApiConstants fields, so the
 * caller sets them before construction, and the step commands both read and write them. Each step
 * rereads the report list and details from the local database, copies the first detail row into
 * bindable properties, and recomputes arrow visibility from the position. It then syncs the
 * report's photos from the web API and raises the static ReportImages event so the view can redraw
 * images. Home and back clear that shared state.
 */
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.Services.DataBase.Tables;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using Newtonsoft.Json.Linq;
using PCLStorage;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace CynoRex.ViewModels.Investigations
{
    public class FAIRepViewModel : MvxViewModel
    {
        /// <summary>
        /// Static, so a handler attached by any view receives the event from every instance, and
        /// stays attached until removed.
        /// </summary>
        public static event ClickEvent ReportImages;
        public delegate void ClickEvent(object sender, EventArgs args);

        /// <summary>
        /// Detail rows for the current report; only index 0 is read.
        /// </summary>
        public List<pafaireportdetails> ReportDetails;


        /// <summary>
        /// All reports under ApiConstants.FAIID; ApiConstants.FAIRPMPosition is an index into this
        /// list.
        /// </summary>
        public List<pafaireportdetails> ReportListByFAIID;
        /// <summary>
        /// The list entry at the current position; its ReportId becomes ApiConstants.FAIRepID when
        /// positive.
        /// </summary>
        public pafaireportdetails ObjReportDetails;

        string _ReportName;
        string _DateOfReport;
        string _DoctorName;
        string _DiagnosticCenterName;
        string _ReportStatus;
        bool _RepStatusVis;
        bool _DiagnCenterVisib;
        bool _StatusVisible;
        MvxCommand _RepPrevCommand;
        MvxCommand _RepNextCommand;
        bool _RepPrevVisible;
        bool _RepNextVisible;
        MvxCommand _goHome;
        MvxCommand _goBack;

        /// <summary>
        /// Both arrows start hidden so that, with an empty report list, the next arrow stays
        /// hidden; loading then runs synchronously inside the constructor.
        /// </summary>
        public FAIRepViewModel()
        {
            ReportDetails = new List<pafaireportdetails>();
            ReportListByFAIID = new List<pafaireportdetails>();
            ObjReportDetails = new pafaireportdetails();
            _RepNextVisible = false;
            RaisePropertyChanged(() => RepNextVisible);
            _RepPrevVisible = false;
            RaisePropertyChanged(() => RepPrevVisible);
            GetReportDetailsFromDB();
        }

        /// <summary>
        /// Loads from the ids already in ApiConstants without changing them and does not fetch
        /// photos; only the step commands do that.
        /// </summary>
        public void GetReportDetailsFromDB()
        {
            // Details come from FAIRepID and the list from FAIID as two independent reads.
            ReportDetails = UserDoctorDBServices.GetFAIRepDetailsfromDb(ApiConstants.FAIRepID);
            ReportListByFAIID = UserDoctorDBServices.GetFAIReportsfromDb(ApiConstants.FAIID);

            if (ReportDetails.Count > 0)
            {
                ReportName = ReportDetails[0].UserDefinedReportName;
                DoctorName = ReportDetails[0].DoctorName;
                DiagnosticCenterName = ReportDetails[0].DiagnosticUserDefinedName;
                DateOfReport = ReportDetails[0].DateOfReport;

                // The diagnostic center row shows only for a non-null, non-empty name.
                if (ReportDetails[0].DiagnosticUserDefinedName != null && ReportDetails[0].DiagnosticUserDefinedName != "")
                {
                    DiagnCenterVisib = true;
                }
                else
                {
                    DiagnCenterVisib = false;
                }

                ReportStatus = ReportDetails[0].ReportStatus;
                // The status marker is hidden only for the exact, case-sensitive text Latest; any
                // other value, null included, shows it.
                if (ReportStatus == "Latest")
                {
                    RepStatusVis = false;
                }
                else
                {
                    RepStatusVis = true;
                }
            }
            // Example with three reports: position 0 hides previous and shows next, position 1
            // shows both, position 2 shows previous and hides next.
            if (ApiConstants.FAIRPMPosition == 0)
            {
                RepPrevVisible = false;
            }
            else
            {
                RepPrevVisible = true;
            }
            // With an empty list the next arrow keeps whatever value it had.
            if (ReportListByFAIID.Count > 0)
            {
                if (ApiConstants.FAIRPMPosition == ReportListByFAIID.Count() - 1)
                {
                    RepNextVisible = false;
                }
                else
                {
                    RepNextVisible = true;
                }

            }
        }
        /// <summary>
        /// Each setter raises change notification even when the new value equals the old one.
        /// </summary>
        public string ReportName
        {
            get
            {
                return _ReportName;
            }
            set
            {
                _ReportName = value;
                RaisePropertyChanged(() => ReportName);
            }
        }

        public string DateOfReport
        {
            get
            {
                return _DateOfReport;
            }
            set
            {
                _DateOfReport = value;
                RaisePropertyChanged(() => DateOfReport);
            }
        }

        public string DoctorName
        {
            get
            {
                return _DoctorName;
            }
            set
            {
                _DoctorName = value;
                RaisePropertyChanged(() => DoctorName);
            }
        }

        public string DiagnosticCenterName
        {
            get
            {
                return _DiagnosticCenterName;
            }
            set
            {
                _DiagnosticCenterName = value;
                RaisePropertyChanged(() => DiagnosticCenterName);
            }
        }

        public string ReportStatus
        {
            get
            {
                return _ReportStatus;
            }
            set
            {
                _ReportStatus = value;
                RaisePropertyChanged(() => ReportStatus);
            }
        }

        public bool RepStatusVis
        {
            get
            {
                return _RepStatusVis;
            }
            set
            {
                _RepStatusVis = value;
                RaisePropertyChanged(() => RepStatusVis);
            }
        }


        public bool DiagnCenterVisib
        {
            get
            {
                return _DiagnCenterVisib;
            }
            set
            {
                _DiagnCenterVisib = value;
                RaisePropertyChanged(() => DiagnCenterVisib);
            }
        }

        /// <summary>
        /// StatusVisible is not set anywhere in this class; it changes only through its setter.
        /// </summary>
        public bool StatusVisible
        {
            get
            {
                return _StatusVisible;
            }
            set
            {
                _StatusVisible = value;
                RaisePropertyChanged(() => StatusVisible);
            }
        }

        /// <summary>
        /// The command is created on first read and cached, so every binding gets the same
        /// instance; the other commands follow the same pattern.
        /// </summary>
        public ICommand RepPrevCommand
        {
            get
            {
                _RepPrevCommand = _RepPrevCommand ?? new MvxCommand(GotoRepPrev);
                return _RepPrevCommand;
            }
        }

        /// <summary>
        /// Moves one report back and stays at 0 at the start. The list is reread first so the index
        /// refers to current database contents.
        /// </summary>
        public async void GotoRepPrev()
        {
            ReportListByFAIID = UserDoctorDBServices.GetFAIReportsfromDb(ApiConstants.FAIID);
            if (ApiConstants.FAIRPMPosition == 0)
            {
                ApiConstants.FAIRPMPosition = 0;
            }
            else
            {
                ApiConstants.FAIRPMPosition = ApiConstants.FAIRPMPosition - 1;
            }
            // Precondition: the list must hold an entry at this position, or indexing throws.
            ObjReportDetails = ReportListByFAIID[ApiConstants.FAIRPMPosition];
            // If the entry has no positive ReportId, FAIRepID keeps its previous value and that
            // report's details load again.
            if (ObjReportDetails != null && ObjReportDetails.ReportId > 0)
            {
                ApiConstants.FAIRepID = ObjReportDetails.ReportId;
            }
            ReportDetails = UserDoctorDBServices.GetFAIRepDetailsfromDb(ApiConstants.FAIRepID);

            if (ReportDetails.Count > 0)
            {
                ReportName = ReportDetails[0].UserDefinedReportName;
                DoctorName = ReportDetails[0].DoctorName;
                DiagnosticCenterName = ReportDetails[0].DiagnosticUserDefinedName;
                DateOfReport = ReportDetails[0].DateOfReport;

                if (ReportDetails[0].DiagnosticUserDefinedName != null && ReportDetails[0].DiagnosticUserDefinedName != "")
                {
                    DiagnCenterVisib = true;
                }
                else
                {
                    DiagnCenterVisib = false;
                }

                ReportStatus = ReportDetails[0].ReportStatus;
                if (ReportStatus == "Latest")
                {
                    RepStatusVis = false;
                }
                else
                {
                    RepStatusVis = true;
                }

                 // Photo sync runs only when details were found; as in GotoRepNext, the images
                 // event is raised whether the sync succeeds or fails.
                 await GetReportDetailsView(ReportDetails[0].ReportId);
                 ReportsImagesView();
            }

            // Visibility is recomputed after the move with the same rule as in
            // GetReportDetailsFromDB.
            if (ApiConstants.FAIRPMPosition == 0)
            {
                RepPrevVisible = false;
            }
            else
            {
                RepPrevVisible = true;
            }
            if (ReportListByFAIID.Count > 0)
            {
                if (ApiConstants.FAIRPMPosition == ReportListByFAIID.Count() - 1)
                {
                    RepNextVisible = false;
                }
                else
                {
                    RepNextVisible = true;
                }

            }
        }

        public ICommand RepNextCommand
        {
            get
            {
                _RepNextCommand = _RepNextCommand ?? new MvxCommand(GotoRepNext);
                return _RepNextCommand;
            }
        }

        /// <summary>
        /// Moves one report forward, returning at once with nothing changed when the FAI has no
        /// reports.
        /// </summary>
        public async void GotoRepNext()
        {
            ReportListByFAIID = UserDoctorDBServices.GetFAIReportsfromDb(ApiConstants.FAIID);
            if (ReportListByFAIID.Count == 0)
            {
                return;
            }
            // Clamps at the last index: with three reports, position 2 stays 2 and position 1
            // becomes 2.
            if (ApiConstants.FAIRPMPosition >= ReportListByFAIID.Count() - 1)
            {
                ApiConstants.FAIRPMPosition = ReportListByFAIID.Count - 1;
            }
            else
            {
                ApiConstants.FAIRPMPosition = ApiConstants.FAIRPMPosition + 1;
            }
            ObjReportDetails = ReportListByFAIID[ApiConstants.FAIRPMPosition];
            if (ObjReportDetails != null && ObjReportDetails.ReportId > 0)
            {
                ApiConstants.FAIRepID = ObjReportDetails.ReportId;
            }
            ReportDetails = UserDoctorDBServices.GetFAIRepDetailsfromDb(ApiConstants.FAIRepID);

            if (ReportDetails.Count > 0)
            {
                ReportName = ReportDetails[0].UserDefinedReportName;
                DoctorName = ReportDetails[0].DoctorName;
                DiagnosticCenterName = ReportDetails[0].DiagnosticUserDefinedName;
                DateOfReport = ReportDetails[0].DateOfReport;

                if (ReportDetails[0].DiagnosticUserDefinedName != null && ReportDetails[0].DiagnosticUserDefinedName != "")
                {
                    DiagnCenterVisib = true;
                }
                else
                {
                    DiagnCenterVisib = false;
                }

                ReportStatus = ReportDetails[0].ReportStatus;
                if (ReportStatus == "Latest")
                {
                    RepStatusVis = false;
                }
                else
                {
                    RepStatusVis = true;
                }

                // The images event fires only after the sync has finished, so the view can read
                // photos the sync stored.
                if (await GetReportDetailsView(ReportDetails[0].ReportId))
                {
                    ReportsImagesView();
                }
                else
                {
                    ReportsImagesView();
                }


            }

            if (ApiConstants.FAIRPMPosition == 0)
            {
                RepPrevVisible = false;
            }
            else
            {
                RepPrevVisible = true;
            }
            if (ReportListByFAIID.Count > 0)
            {
                if (ApiConstants.FAIRPMPosition == ReportListByFAIID.Count() - 1)
                {
                    RepNextVisible = false;
                }
                else
                {
                    RepNextVisible = true;
                }

            }
        }

        /// <summary>
        /// Set from the position after each load or step; see the three-report example in
        /// GetReportDetailsFromDB.
        /// </summary>
        public bool RepPrevVisible
        {
            get
            {
                return _RepPrevVisible;
            }
            set
            {
                _RepPrevVisible = value;
                RaisePropertyChanged(() => RepPrevVisible);
            }
        }

        public bool RepNextVisible
        {
            get
            {
                return _RepNextVisible;
            }
            set
            {
                _RepNextVisible = value;
                RaisePropertyChanged(() => RepNextVisible);
            }
        }

        /// <summary>
        /// Fetches photos and deletions for one report since its last refresh stamp, stores photos
        /// in a local folder and returns the insert result. It returns false when offline, on an
        /// exception, or when the response holds neither photos nor deletions.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> GetReportDetailsView(int ReportId)
        {
            bool Res = false;
            string RefreshDateTime = "";

            // Report photo endpoint, taken from ApiConstants.
            string UrlData = ApiConstants.GetPatientReportPhotos;

            // Both lookups use the same key; the second narrows it to this ReportId.
            List<lastrefreshapi> lastrefredetails = LastRefreshDBServices.SelectLastRef(194);
            List<reportlastrefreshapi> reportlastrefre = LastRefreshDBServices.SelectRepLastRef(194, ReportId);

            // The per-report stamp wins over the general one; with neither, an empty stamp is
            // sent.
            if (reportlastrefre.Count > 0 && reportlastrefre != null)
            {
                RefreshDateTime = reportlastrefre[0].lastupdateddate;
            }
            else if (lastrefredetails.Count > 0 && (lastrefredetails != null))
            {
                RefreshDateTime = lastrefredetails[0].lastupdateddate;
            }

            // Request body: ReportID, LanguageType fixed to English, and the chosen
            // RefreshDateTime.
            JObject JData = new JObject();
            JData.Add("ReportID", ReportId);
            JData.Add("LanguageType", "English");
            JData.Add("RefreshDateTime", RefreshDateTime);

            var ReportDetails = new CynoRex.Models.WebApiModelAsync.MyReportsAsync();

            // Waits synchronously on the connectivity check; when offline the user sees an error
            // and nothing is fetched.
            if (Utils.CheckInternet().Result == true)
            {
                try
                {
                    ReportDetails = await Services.WebApi.WebApiServices.DoctorInfoApiServices.GetReportsListFromAPIAsyncStatic(JData, UrlData);


                    // Storage work happens only when the response has photos to add or photo ids
                    // to delete.
                    if ((ReportDetails.ObjPatientReportPhotosList.Count > 0 && ReportDetails.ObjPatientReportPhotosList != null) || (ReportDetails.objReportPhotoDeleteList.Count > 0 && ReportDetails.objReportPhotoDeleteList != null))
                    {
                        // The per-report refresh row reuses the api name and id of the general
                        // refresh row when that row exists.
                        reportlastrefreshapi objlastreprefresh = new reportlastrefreshapi();
                        if (lastrefredetails.Count > 0)
                        {
                            objlastreprefresh.apiname = lastrefredetails[0].apiname;
                            objlastreprefresh.id = lastrefredetails[0].id;
                        }
                        objlastreprefresh.reportid = ReportId;

                        // Photos are written into the MyFAIRepFolder thumbnail folder created
                        // here.
                        IFolder TemploacalTargetFolder = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("MyFAIRepFolder");
                        Res = await UserDoctorDBServices.InsertReportPhoAsyncfolder(ReportDetails, TemploacalTargetFolder);
                        // The stamp advances only when new photos arrive and are stored; a
                        // delete-only response leaves it unchanged.
                        if (Res && (ReportDetails.ObjPatientReportPhotosList.Count > 0 && ReportDetails.ObjPatientReportPhotosList != null))
                        {
                            // The new stamp comes from the first photo in the response.
                            objlastreprefresh.lastupdateddate = ReportDetails.ObjPatientReportPhotosList[0].RefreshDateTime;
                            LastRefreshDBServices.UpdateRepLastRefresh(objlastreprefresh);
                        }
                        // Deletions run even when the insert returned false, and their exceptions
                        // are caught here so they don't change Res.
                        try
                        {
                            if (ReportDetails.objReportPhotoDeleteList.Count > 0)
                            {
                                DeleteRepPhotosList(ReportDetails.objReportPhotoDeleteList);
                            }
                        }
                        catch (Exception ex)
                        {
                            ex.Message.ToString();
                        }

                    }
                }
                catch (Exception ex1)
                {
                    // Any exception from the API call or the insert yields false.
                    Res = false;
                    ex1.Message.ToString();
                }
            }
            else
            {
                Res = false;
                ReportError("Please Check Internet...");
            }

            return Res;
        }

        /// <summary>
        /// Deletes each listed photo row from MyReportPhotos by id, passing the id as a query
        /// parameter on the shared connection. An exception ends the loop, so ids after the failing
        /// one are not deleted.
        /// </summary>
        public bool DeleteRepPhotosList(IList<CynoRex.Models.WebApiModelAsync.ObjReportPhotoDeleteList> myreports)
        {
            bool Res = false;
            try
            {
                for (int i = 0; i < myreports.Count; i++)
                {
                    string query = "Delete from MyReportPhotos where ReportPhotoId = ?";

                    ApiConstants._gbconnection.Execute(query, myreports[i].ReportPhotoId);
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
                Res = false;
            }

            return Res;
        }
        /// <summary>
        /// Resolves the error reporter from the MvvmCross container at each call.
        /// </summary>
        public void ReportError(string error)
        {
            Mvx.Resolve<IErrorReporter>().ReportError(error);
        }

        public ICommand GoHomeCommand
        {
            get
            {
                _goHome = _goHome ?? new MvxCommand(GotoHome);
                return _goHome;
            }
        }

        /// <summary>
        /// Clears all FAI selection state, FAIID included, closes this screen and opens the main
        /// screen.
        /// </summary>
        public void GotoHome()
        {
            ApiConstants.FAIRepID = 0;
            ApiConstants.FAIPreID = 0;
            ApiConstants.FAIMedID = 0;
            ApiConstants.FAIMedSOSID = 0;
            ApiConstants.FAIRPMPosition = 0;
            ApiConstants.FAIID = 0;
            base.Close(this);
            ShowViewModel<CynoRex.ViewModels.Base.MainViewModel>();
        }
        public ICommand GoBackCommand
        {
            get
            {
                _goBack = _goBack ?? new MvxCommand(GotoBack);
                return _goBack;
            }
        }

        /// <summary>
        /// Clears the report, prescription and medicine ids and the position but leaves FAIID set,
        /// then closes this screen.
        /// </summary>
        public void GotoBack()
        {
            ApiConstants.FAIRepID = 0;
            ApiConstants.FAIPreID = 0;
            ApiConstants.FAIMedID = 0;
            ApiConstants.FAIMedSOSID = 0;
            ApiConstants.FAIRPMPosition = 0;
            Close(this);
        }
        /// <summary>
        /// Raises the static ReportImages event with empty args; the null-conditional call skips it
        /// when no handler is attached.
        /// </summary>
        protected virtual void OnReportsImages()
        {
            ReportImages?.Invoke(this, EventArgs.Empty);
        }
        /// <summary>
        /// Public entry that the step commands call after each photo sync to notify the view.
        /// </summary>
        public void ReportsImagesView()
        {
            OnReportsImages();
        }
    }
}
