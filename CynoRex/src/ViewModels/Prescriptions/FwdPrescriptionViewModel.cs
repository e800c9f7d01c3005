/*
 * Shows the details of one locally stored prescription so it can be forwarded, and syncs that
 * prescription's attachment photos from the web API. The constructor loads the prescription
 * selected through ApiConstants.MyMedicineId from the local database and fills four bound
 * properties from its first row. GetPrescPhotosAPI builds a request from the prescription id and a
 * saved refresh time, and passes any new attachments to the database insert along with a thumbnail
 * folder. It then saves a new refresh time and hands deleted attachment ids to
 * DeletePrePhotosList. GoToHome closes the view, resets the shared forwarding state held in
 * ApiConstants and navigates to MainViewModel.
 */
using CynoRex.Models;
using CynoRex.Models.WebApiModelAsync;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.WebApi.WebApiInterfaces;
using CynoRex.Services.WebApi.WebApiServices;
using CynoRex.ViewModels.Base;
using Newtonsoft.Json.Linq;
using PCLStorage;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace CynoRex.ViewModels.Prescriptions
{
    public class FwdPrescriptionViewModel : MvvmCross.Core.ViewModels.MvxViewModel
    {
        private readonly IUserInfoApiServices _userInfoAPIservices;
        List<mymedicineprescription> Objmymedicinewithprescription = new List<mymedicineprescription>();
        List<mymedicineprescription> MymedicineprescriptionActive = new List<mymedicineprescription>();
        List<mymedicineprescription> MymedicineprescriptionArchieve = new List<mymedicineprescription>();
        IDoctorInfoApiServices _iDoctorInfoApiServices;
        private readonly ILastRefreshDBServices _lastrefreshDBServices;
        IUserDoctorDBServices _IUserDoctorDBServices;
        private readonly IUserInfoDBServices _userinfoDBservices;
        List<userlogindetails> logindetails = new List<userlogindetails>();
        public static string val = "";
        /// <summary>
        /// Set once, when the instance is created, by blocking on the task's Result;
        /// GetPrescPhotosAPI runs its own check instead of reading this field.
        /// </summary>
        bool InternetStatus = Utils.CheckInternet().Result;
        int no;
        public GetMyMedicinesPrescriptionListModel MyMedicinePrescriptionfromapi = new GetMyMedicinesPrescriptionListModel();

        public FwdPrescriptionViewModel(IDoctorInfoApiServices iDoctorInfoApiServices, IUserInfoDBServices userinfoDBservices, IUserDoctorDBServices iUserDoctorDBServices,
            ILastRefreshDBServices lastrefreshDBServices)
        {
            this._iDoctorInfoApiServices = iDoctorInfoApiServices;
            this._lastrefreshDBServices = lastrefreshDBServices;
            this._IUserDoctorDBServices = iUserDoctorDBServices;
            this._userinfoDBservices = userinfoDBservices;

            // The login rows are kept in logindetails; no other shown member reads them.
            logindetails = this._userinfoDBservices.GetUserLoginDetailsfromDB();

            // Setting the shared flag back to "No" means a later check of FromAddPresAtt sees it
            // only once.
            if (ApiConstants.FromAddPresAtt == "Yes")
            {
                ApiConstants.FromAddPresAtt = "No";
            }

            // Only the first returned row is used. An empty list leaves Date, DoctorName, Hospital
            // and Probdetails null.
            Objmymedicinewithprescription = this._IUserDoctorDBServices.getmymedicineprescription(ApiConstants.MyMedicineId);
            if (Objmymedicinewithprescription.Count > 0)
            {
                Date = Objmymedicinewithprescription[0].DateOfPrescription;
                DoctorName = Objmymedicinewithprescription[0].DoctorFullName;
                Hospital = Objmymedicinewithprescription[0].HospitalName;
                Probdetails = Objmymedicinewithprescription[0].ProblemDetails;
            }
        }

        #region

        /// <summary>
        /// Resolves IErrorReporter from the MvvmCross container on every call, so the platform's
        /// registered reporter decides how the message is shown.
        /// </summary>
        public void ReportError(string error)
        {
            var r = MvvmCross.Platform.Mvx.Resolve<IErrorReporter>();
            r.ReportError(error);
        }

        #endregion

        #region GetPrescPhotosAPI

        /// <summary>
        /// Returns true only when new attachments were inserted. It returns false when offline,
        /// when the server reports nothing changed, when the insert fails or when any exception is
        /// swallowed below.
        /// </summary>
        public async Task<bool> GetPrescPhotosAPI(int prescid)
        {
            bool insertresult = false;
            string lastupdateddatestring = "";
            try
            {
                // Rows keyed by 199 are read twice: once as the global row and once for this
                // prescription only.
                var ObjLastRefresh = LastRefreshDBServices.SelectLastRef(199);
                var Objprelastref = LastRefreshDBServices.SelectPresLastRef(prescid, 199);
                // The per-prescription time wins over the global one. For example, with a
                // prescription row and a global row both present, the prescription row's
                // lastupdateddate is sent. With neither row present, an empty RefreshDateTime is
                // sent.
                if (Objprelastref.Count > 0 && Objprelastref != null)
                {
                    lastupdateddatestring = Objprelastref[0].lastupdateddate;
                }
                else if (ObjLastRefresh.Count > 0)
                {
                    lastupdateddatestring = ObjLastRefresh[0].lastupdateddate;
                }

                JObject objCheckTimeStampForPrescPhotos = new JObject();
                objCheckTimeStampForPrescPhotos.Add("PrescriptionID", prescid);
                objCheckTimeStampForPrescPhotos.Add("RefreshDateTime", lastupdateddatestring);

                string url = ApiConstants.GetPrescriptionAttachments;

                // Connectivity is checked again at call time rather than relying on the
                // InternetStatus value captured at construction.
                bool internetConnection = Utils.CheckInternet().Result;
                if (internetConnection)
                {
                    try
                    {
                        var PrescriptionPhotosApi = await DoctorInfoApiServices.GetPresPhotosAPISt(objCheckTimeStampForPrescPhotos, url);
                        // Nothing is written when both lists are empty, so insertresult stays
                        // false.
                        if (PrescriptionPhotosApi.ObjMyPrescAttachmentsList.Count > 0 || PrescriptionPhotosApi.ObjMyPreAttachmentDeleteList.Count > 0)
                        {
                            presclastrefreshapi objpresclastrefresh = new presclastrefreshapi();
                            // The new refresh row reuses the id and API name of the global API 199
                            // row when that row exists.
                            if (ObjLastRefresh.Count > 0)
                            {
                                objpresclastrefresh.id = ObjLastRefresh[0].id;
                                objpresclastrefresh.apiname = ObjLastRefresh[0].apiname;
                            }
                            objpresclastrefresh.prescid = prescid;
                            // The new refresh time comes only from the first attachment. When the
                            // response holds only deletions, lastupdateddate stays unset, but no
                            // refresh update runs in that case.
                            if (PrescriptionPhotosApi.ObjMyPrescAttachmentsList.Count > 0)
                            {
                                objpresclastrefresh.lastupdateddate = PrescriptionPhotosApi.ObjMyPrescAttachmentsList[0].RefreshDateTime;
                            }

                            IFolder folder = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("PrescPhoto");

                            insertresult = await UserDoctorDBServices.InsertPrescPhotosAsyncToDB(PrescriptionPhotosApi.ObjMyPrescAttachmentsList, folder);

                            // The refresh time advances only after a successful insert of at least
                            // one attachment. After a failed insert the next call asks again from
                            // the old time, so the same attachments are requested again.
                            if (insertresult && PrescriptionPhotosApi.ObjMyPrescAttachmentsList.Count > 0)
                            {
                                LastRefreshDBServices.UpdatePrePhotoLastRefresh(objpresclastrefresh);
                            }

                            // Deletions run in their own try block, so a failure here leaves
                            // insertresult as the insert set it.
                            try
                            {
                                if (PrescriptionPhotosApi.ObjMyPreAttachmentDeleteList.Count > 0)
                                {
                                    DeletePrePhotosList(PrescriptionPhotosApi.ObjMyPreAttachmentDeleteList);
                                }
                            }
                            catch (Exception ex)
                            {
                                string showmsg = ex.Message.ToString();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        string showmsg = ex.Message.ToString();
                    }

                }
                else
                {
                    // Being offline is the only case reported to the user; every other failure in
                    // this method is caught and dropped.
                    ReportError("Please Check Internet...");
                }
            }
            catch (Exception ex)
            {
                string showmsg = ex.Message.ToString();
            }

            return insertresult;

        }

        #endregion

        #region DeletePrePhotosList

        /// <summary>
        /// Each id is removed with a parameterised DELETE through the shared connection. One
        /// failing row does not stop the loop. The result is true if at least one statement ran
        /// without throwing, so an empty list returns false.
        /// </summary>
        public bool DeletePrePhotosList(IList<ObjMyPreAttachmentDeleteList> prephotolist)
        {
            bool dependentdelete = false;
            try
            {
                for (int uinfo = 0; uinfo < prephotolist.Count; uinfo++)
                {
                    try
                    {
                        ApiConstants._gbconnection.Execute("Delete from uploadprescriptionattachments where prescriptionattachmentid = ? ", prephotolist[uinfo].UploadPrescriptionAttachmentId);
                        dependentdelete = true;
                    }
                    catch (Exception ex)
                    {
                        string showmsg = ex.Message.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                string showmsg = ex.Message.ToString();
            }
            return dependentdelete;
        }

        #endregion

        /// <summary>
        /// Backing fields for the four bound properties that the constructor fills.
        /// </summary>
        string _Date, _DoctorName, _HospitalName, _Probdetails;
        /// <summary>
        /// Each property setter raises a change notification, so bound views refresh when the
        /// constructor assigns the values.
        /// </summary>
        public string Date
        {
            get { return _Date; }
            set
            {
                _Date = value;
                RaisePropertyChanged(() => Date);
            }
        }

        public string DoctorName
        {
            get { return _DoctorName; }
            set
            {
                _DoctorName = value;
                RaisePropertyChanged(() => DoctorName);
            }
        }
        
        public string Hospital
        {
            get
            {
                return _HospitalName;
            }
            set
            {
                _HospitalName = value;
                RaisePropertyChanged(() => Hospital);
            }
        }  
        
        public string Probdetails
        {
            get
            {
                return _Probdetails;
            }
            set
            {
                _Probdetails = value;
                RaisePropertyChanged(() => Probdetails);
            }
        }

        public void GoToHome()
        {
            // The view is closed before the shared state is reset and before MainViewModel is
            // shown.
            this.Close(this);
            // The global lists are replaced with new empty lists rather than cleared in place. Any
            // other code still holding the old list references keeps their old contents.
            ApiConstants.Global_AudioPathList = new List<string>();
            ApiConstants.Global_VideoPathList = new List<string>();
            ApiConstants.Global_PhotoPathList = new List<string>();
            ApiConstants.Global_SelectedFwdMyReportsList = new List<int>();
            ApiConstants.Global_SelectedFwdUPrescriptionList = new List<int>();
            ApiConstants.Global_SelectedFwdMyReportsList.Clear();
            ApiConstants.Global_SelectedFwdUPrescriptionList.Clear();
            // The thread title and message strings are emptied, so the next forward starts without
            // leftover text.
            ApiConstants.RN_NewThread_Message = "";
            ApiConstants.RN_NewThread_Title = "";
            ApiConstants.NewThread_Message = "";
            ApiConstants.NewThread_Title = "";
            ShowViewModel<MainViewModel>();
        }
    }
}
