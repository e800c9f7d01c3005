/*
 * Shows one forwarded prescription, chosen by ApiConstants.PostPrescriptionID, and keeps its
 * attachment photos in step with the server. GeTDataFromDB reads that prescription's rows from the
 * local store and copies the first row's date, doctor, hospital and problem text into four bound
 * properties. GetPrescPhotosAPI asks for one prescription's attachments newer than a
 * per-prescription refresh time and saves new photos into a "PrescPhoto" folder and the database.
 * It then moves that refresh time forward and removes attachments the server lists as deleted.
 * GoToHome resets the same shared static selections as the list screen and opens MainViewModel.
 */
using CynoRex.ViewModels.Base;
using Newtonsoft.Json.Linq;
using CynoRex.PCLUtils;
using CynoRex.Services.WebApi.WebApiInterfaces;
using CynoRex.Models.WebApiModelAsync;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.Services.WebApi.WebApiServices;
using CynoRex.Services;
using PCLStorage;
using MvvmCross.Platform;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using SQLite;
using MvvmCross.Plugins.Sqlite;

using MvvmCross.Plugins.Color;

namespace CynoRex.ViewModels.Prescriptions
{
    public class FwdPrescriptionPostViewModel : MvxViewModel
    {
        private readonly IUserInfoApiServices _userInfoAPIservices;
        private IDoctorInfoApiServices _iDoctorInfoApiServices;
        private readonly ILastRefreshDBServices _lastrefreshDBServices;
        private IUserDoctorDBServices _IUserDoctorDBServices;

        private readonly IUserInfoDBServices _userinfoDBservices;
        /// <summary>
        /// Rows for the current post; only index 0 feeds the bound properties.
        /// </summary>
        List<rnfwdprescription> Objmymedicinewithprescription = new List<rnfwdprescription>();

        public List<uploadprescriptionattachments> MyPrescriptionPhotosList = new List<uploadprescriptionattachments>();

        List<userlogindetails> logindetails = new List<userlogindetails>();

        bool InternetStatus = Utils.CheckInternet().Result;

        public FwdPrescriptionPostViewModel(IDoctorInfoApiServices iDoctorInfoApiServices, IUserInfoDBServices userinfoDBservices, IUserDoctorDBServices iUserDoctorDBServices, ILastRefreshDBServices lastrefreshDBServices)
        {
            _iDoctorInfoApiServices = iDoctorInfoApiServices;
            _lastrefreshDBServices = lastrefreshDBServices;
            _IUserDoctorDBServices = iUserDoctorDBServices;
            _userinfoDBservices = userinfoDBservices;
            logindetails = _userinfoDBservices.GetUserLoginDetailsfromDB();
        }

        /// <summary>
        /// Returns true when at least one row exists. All four changes are raised even when none is
        /// found, so the view re-reads the existing values, which are null on a fresh instance.
        /// </summary>
        public bool GeTDataFromDB()
        {
            bool bresult = false;
            // Keyed by ApiConstants.PostPrescriptionID, which must be set before this runs.
            Objmymedicinewithprescription = RNPostListDBServices.RNFwdGetPrescriptionbyPostIDFromDB(ApiConstants.PostPrescriptionID);
            if (Objmymedicinewithprescription.Count > 0)
            {
                bresult = true;
                _Date = _Date = Objmymedicinewithprescription[0].DateOfPrescription;
                _DoctorName = Objmymedicinewithprescription[0].DoctorFullName;
                _HospitalName = Objmymedicinewithprescription[0].HospitalName;
                _Probdetails = Objmymedicinewithprescription[0].ProblemDetails;
            }

            RaisePropertyChanged(() => Date);
            RaisePropertyChanged(() => DoctorName);
            RaisePropertyChanged(() => Hospital);
            RaisePropertyChanged(() => Probdetails);
            return bresult;
        }

        /// <summary>
        /// Returns the result of storing new attachments. It returns false when offline, when the
        /// response holds nothing, or when an exception is caught.
        /// </summary>
        public async Task<Boolean> GetPrescPhotosAPI(int prescid)
        {
            bool insertresult = false;
            string dt = "";
            try
            {
                List<lastrefreshapi> ObjLastRefresh = LastRefreshDBServices.SelectLastRef(199);
                List<presclastrefreshapi> PrescPhotosListDB = LastRefreshDBServices.SelectPresLastRef(prescid, 199);

                // The refresh time comes first from this prescription's own saved row, then from
                // the API 199 row, and otherwise stays the empty string; e.g. a saved row with
                // time T1 and a global row with T0 sends T1.
                if (PrescPhotosListDB.Count > 0 && PrescPhotosListDB != null)
                {
                    dt = PrescPhotosListDB[0].lastupdateddate;
                }
                else if (ObjLastRefresh.Count > 0)
                {
                    dt = ObjLastRefresh[0].lastupdateddate;
                }


                JObject jsonRequestBody = new JObject();
                jsonRequestBody.Add("PrescriptionID", prescid);
                jsonRequestBody.Add("RefreshDateTime", dt);


                string url = ApiConstants.GetPrescriptionAttachments;

                if (Utils.CheckInternet().Result)
                {
                    try
                    {
                        GetMyMedicinesPrescriptionListModel PrescriptionPhotosApi = await DoctorInfoApiServices.GetPresPhotosAPISt(jsonRequestBody, url);

                        // Goes on if either list has entries; a null list makes Count throw, which
                        // the inner catch turns into a false result.
                        if (PrescriptionPhotosApi.ObjMyPrescAttachmentsList.Count > 0 || PrescriptionPhotosApi.ObjMyPreAttachmentDeleteList.Count > 0)
                        {
                            presclastrefreshapi PrescRefreshobj = new presclastrefreshapi();

                            // Builds the per-prescription refresh row from the API 199 row, or
                            // from this prescription's saved row when no API 199 row exists.
                            if (ObjLastRefresh.Count > 0)
                            {
                                PrescRefreshobj.id = ObjLastRefresh[0].id;
                                PrescRefreshobj.apiname = ObjLastRefresh[0].apiname;
                            }
                            else if (PrescPhotosListDB.Count > 0)
                            {
                                PrescRefreshobj.id = PrescPhotosListDB[0].id;
                                PrescRefreshobj.apiname = PrescPhotosListDB[0].apiname;
                            }
                            // Setting prescid makes the refresh row specific to this prescription
                            // rather than shared across all of them.
                            PrescRefreshobj.prescid = prescid;


                            // The folder is obtained before the insert because the insert call
                            // receives it to store the photo files.
                            PCLStorage.IFolder Folderobj = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("PrescPhoto");


                            insertresult = await UserDoctorDBServices.InsertPrescPhotosAsyncToDB(PrescriptionPhotosApi.ObjMyPrescAttachmentsList, Folderobj);

                            // The per-prescription refresh time moves forward only when new
                            // attachments arrive and are stored, taken from the first attachment.
                            // A response with only deletions keeps the old time.
                            if (insertresult && PrescriptionPhotosApi.ObjMyPrescAttachmentsList.Count > 0) { PrescRefreshobj.lastupdateddate = PrescriptionPhotosApi.ObjMyPrescAttachmentsList[0].RefreshDateTime; LastRefreshDBServices.UpdatePrePhotoLastRefresh(PrescRefreshobj); }

                            try
                            {
                                // Deletions run after the insert in their own try, so a failure
                                // here does not change the returned result.
                                if (PrescriptionPhotosApi.ObjMyPreAttachmentDeleteList.Count > 0)
                                {
                                    DeletePrePhotosList(PrescriptionPhotosApi.ObjMyPreAttachmentDeleteList);
                                }


                            }
                            catch (Exception ex)
                            {
                                ex.Message.ToString();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        ex.Message.ToString();
                    }
                }
                else
                {
                    ReportError("Please Check Internet...");
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
            return insertresult;
        }

        /// <summary>
        /// Unlike DeletePrePhotoList, result is never set back to false, so it returns true if any
        /// delete succeeded; e.g. ids A and B where B throws still return true. An empty list
        /// returns false.
        /// </summary>
        public bool DeletePrePhotosList(IList<ObjMyPreAttachmentDeleteList> prephotolist)
        {

            bool result = false;
            try
            {
                for (int i = 0; i < prephotolist.Count; i++)
                {
                    try
                    {

                        ApiConstants._gbconnection.Execute("Delete from uploadprescriptionattachments where prescriptionattachmentid = ? ", prephotolist[i].UploadPrescriptionAttachmentId);
                        result = true;
                    }
                    catch (Exception ex)
                    {

                        ex.Message.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }

            return result;
        }

        /// <summary>
        /// Same delete as DeletePrePhotosList but for ObjPreAttachmentDeleteList items, and its
        /// result follows the last item only.
        /// </summary>
        public bool DeletePrePhotoList(IList<ObjPreAttachmentDeleteList> prephotolist)
        {

            bool result = false;
            try
            {
                for (int i = 0; i < prephotolist.Count; i++)
                {
                    try
                    {
                        ApiConstants._gbconnection.Execute("Delete from uploadprescriptionattachments where prescriptionattachmentid = ? ", prephotolist[i].UploadPrescriptionAttachmentId);
                        result = true;
                    }
                    catch (Exception ex)
                    {
                        ex.Message.ToString();
                        result = false;
                    }
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
                result = false;
            }

            return result;
        }

        /// <summary>
        /// GeTDataFromDB writes these directly, bypassing the setters, which is why it raises the
        /// property changes itself.
        /// </summary>
        private string _Date;
        private string _DoctorName;
        private string _HospitalName;
        private string _Probdetails;
        private int no;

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

        /// <summary>
        /// Exposes _HospitalName under the name Hospital, the name GeTDataFromDB raises.
        /// </summary>
        public string Hospital
        {
            get { return _HospitalName; }
            set
            {
                _HospitalName = value;
                RaisePropertyChanged(() => Hospital);
            }
        }

        public string Probdetails
        {
            get { return _Probdetails; }
            set
            {
                _Probdetails = value;
                RaisePropertyChanged(() => Probdetails);
            }
        }

        public void ReportError(string error)
        {
            Mvx.Resolve<IErrorReporter>().ReportError(error);
        }

        /// <summary>
        /// Unlike the list screen's GoToHome, this does not close the current view model before
        /// opening MainViewModel.
        /// </summary>
        public void GoToHome()
        {
            ApiConstants.Global_AudioPathList = new List<string>();
            ApiConstants.Global_VideoPathList = new List<string>();
            ApiConstants.Global_PhotoPathList = new List<string>();

            ApiConstants.Global_SelectedFwdMyReportsList = new List<int>();
            ApiConstants.Global_SelectedFwdUPrescriptionList = new List<int>();

            ApiConstants.Global_SelectedFwdMyReportsList.Clear();
            ApiConstants.Global_SelectedFwdUPrescriptionList.Clear();

            ApiConstants.RN_NewThread_Message = "";
            ApiConstants.RN_NewThread_Title = "";
            ApiConstants.NewThread_Message = "";
            ApiConstants.NewThread_Title = "";

            ShowViewModel<MainViewModel>();
        }

        public static string val = "";
    }
}
