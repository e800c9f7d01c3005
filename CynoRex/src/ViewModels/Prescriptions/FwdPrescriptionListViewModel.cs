/*
 * Keeps the local SQLite copy of the user's medicine prescriptions in step with the server and
 * hands it to a bound view. The constructor loads the login rows, and GetMyPrescriptions later
 * reads the user id from them. GetMyPrescriptions posts that id and the stored refresh time. It
 * stores new prescriptions through the user-doctor DB service, then applies the server's
 * prescription deletions, status updates and attachment deletions through the shared connection in
 * ApiConstants. GetMedicinesListFromDB reads the active and archived lists back and fills blank
 * problem text with the hospital name. GoToHome and the two refresh methods handle navigation and
 * the FetchDataVisible flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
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
using MvvmCross.Plugins.Sqlite;

using MvvmCross.Plugins.Color;
using SQLite;

namespace CynoRex.ViewModels.Prescriptions
{
    public class FwdPrescriptionListViewModel : MvxViewModel
    {
        private readonly IDoctorInfoApiServices _DoctorInfoAPIservices;
        private readonly ILastRefreshDBServices _lastrefreshDBServices;
        private readonly IUserInfoDBServices _userinfodbservices;
        /// <summary>
        /// Backing field for FetchDataVisible; RefreshData_true and RefreshData_false write it
        /// directly and raise the change themselves.
        /// </summary>
        bool _FetchDataVisible;
        private readonly IJalriVikApiServices _jalriVikapiservices;
        public IUserDoctorDBServices _UserDoctorDbServices;
        List<uploadprescription> _getmyPrescriptionsfromDB = new List<uploadprescription>();

        private readonly IJalriVikDBServices _jalriVikdbservices;
        /// <summary>
        /// Filled once by the constructor; GetMyPrescriptions reads index 0, so an empty login
        /// table makes that call throw, which its outer catch turns into a false result.
        /// </summary>
        List<userlogindetails> logindetails = new List<userlogindetails>();

        /// <summary>
        /// Closes this view model first, then empties the shared static selections and draft thread
        /// text in ApiConstants so a later forward starts blank, and only then shows MainViewModel.
        /// </summary>
        public void GoToHome()
        {
            Close(this);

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

        public bool FetchDataVisible
        {
            get { return _FetchDataVisible; }
            set
            {
                _FetchDataVisible = value;
                RaisePropertyChanged(() => FetchDataVisible);
               
            }
        }



        /// <summary>
        /// Active and archived rows read by GetMedicinesListFromDB; being plain fields, replacing
        /// them raises no property change.
        /// </summary>
        public List<mymedicineprescription> MymedicineprescriptionActive = new List<mymedicineprescription>();
        public List<mymedicineprescription> MymedicineprescriptionArchieve = new List<mymedicineprescription>();

        /// <summary>
        /// Holds the last server response; GetMyPrescriptions replaces it on each successful call
        /// and then reads its five lists.
        /// </summary>
        public GetMyMedicinesPrescriptionListModel MyMedicinePrescriptionfromapi = new GetMyMedicinesPrescriptionListModel();

        public FwdPrescriptionListViewModel(IDoctorInfoApiServices DoctorInfoAPIservices, IUserInfoDBServices userinfodbservices, IJalriVikApiServices jalriVikapiservices, IJalriVikDBServices jalriVikdbservices, ILastRefreshDBServices lastrefreshDBServices, IUserDoctorDBServices iuserDoctorDbServices)
        {
            _DoctorInfoAPIservices = DoctorInfoAPIservices;
            _jalriVikapiservices = jalriVikapiservices;
            _lastrefreshDBServices = lastrefreshDBServices;
            _UserDoctorDbServices = iuserDoctorDbServices;

            _jalriVikdbservices = jalriVikdbservices;
            _userinfodbservices = userinfodbservices;
            // Runs here so logindetails is filled before any call to GetMyPrescriptions.
            GetLoginDetails();
        }
        public void GetLoginDetails()
        {
            logindetails = _userinfodbservices.GetUserLoginDetailsfromDB();
        }

        /// <summary>
        /// Declared async void, so callers cannot await it; each list keeps its old contents until
        /// its awaited read returns.
        /// </summary>
        public async void GetMedicinesListFromDB()
        {
           

            MymedicineprescriptionActive = await _UserDoctorDbServices.getMymedicineprescriptionActiveListfromDBasync();
            MymedicineprescriptionArchieve = await _UserDoctorDbServices.getMymedicineprescriptionArchieveListfromDBasync();

            if(MymedicineprescriptionActive.Count > 0)
            {
                for(int i=0;i<MymedicineprescriptionActive.Count;i++)
                {
                    // Only an exact empty string is replaced, so a null ProblemDetails stays null;
                    // e.g. ProblemDetails "" with HospitalName "Central Hospital" becomes "Central
                    // Hospital".
                    if(MymedicineprescriptionActive[i].ProblemDetails == "")
                    {
                        MymedicineprescriptionActive[i].ProblemDetails = MymedicineprescriptionActive[i].HospitalName;
                    }
                }
            }

            if(MymedicineprescriptionArchieve.Count > 0)
            {
                for(int i = 0; i<MymedicineprescriptionArchieve.Count; i++)
                {
                    if(MymedicineprescriptionArchieve[i].ProblemDetails == "")
                    {
                        MymedicineprescriptionArchieve[i].ProblemDetails = MymedicineprescriptionArchieve[i].HospitalName;
                    }
                }
            }             
        }

        /// <summary>
        /// Deletes each listed attachment row by its id. The result is that of the last item only:
        /// three ids where the second throws still return true. An empty list returns false.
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
        /// For each id, removes the prescription row and then every attachment row with the same
        /// prescription id. If the first delete throws, that id's attachments stay. The returned
        /// flag follows the last item, as in DeletePrePhotoList.
        /// </summary>
        public bool DeletePresList(IList<ObjMyPrescriptionDeleteList> preslist)
        {

            bool result = false;
            try
            {
                for (int i = 0; i < preslist.Count; i++)
                {
                    try
                    {
                        ApiConstants._gbconnection.Execute("Delete from mymedicineprescription where PrescriptionID = ? ", preslist[i].MyMedicineId);
                        ApiConstants._gbconnection.Execute("Delete from uploadprescriptionattachments where prescriptionid = ? ", preslist[i].MyMedicineId);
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
        /// Writes the new status name and status id for each prescription. An id that matches no
        /// row updates zero rows without throwing, so it still counts as success. The result
        /// reflects the last item.
        /// </summary>
        public bool UpdatePresList(IList<ObjMyPrescriptionUpdateList> preslist)
        {

            bool result = false;
            try
            {
                for (int i = 0; i < preslist.Count; i++)
                {
                    try
                    {
                        ApiConstants._gbconnection.Execute("Update mymedicineprescription set PrescriptionStatusName = ?, StatusID= ? where PrescriptionID = ? ", preslist[i].PrescriptionStatusName, preslist[i].StatusID, preslist[i].MyMedicineId);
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
        /// Returns the insert service's result when the response carries any change. It returns
        /// false when offline, when nothing changed, or when any step before the insert throws.
        /// </summary>
        public async Task<Boolean> GetMyPrescriptions()
        {
            bool insertresult = false;
            try
            {
                JObject jsonRequestBody = new JObject();

                jsonRequestBody.Add("UserId", logindetails[0].userid);
                jsonRequestBody.Add("LanguageType", "English");
                // Reads the stored row for API 149; if none exists, indexing [0] throws and the
                // outer catch returns false.
                jsonRequestBody.Add("RefreshDateTime", _lastrefreshDBServices.SelectWithApiID(149)[0].lastupdateddate);

                string url = ApiConstants.GetMyMedicinePrescription;

                if (Utils.CheckInternet().Result)
                {
                    try
                    {
                        MyMedicinePrescriptionfromapi = await _DoctorInfoAPIservices.GetUserMyPrescriptionsListDetailsbyUserIDFromAPIAsync(jsonRequestBody, url);

                        // Goes on if any of the five lists is non-null and non-empty. An all-empty
                        // response leaves the database and the refresh time untouched and returns
                        // false.
                        if ((MyMedicinePrescriptionfromapi.ObjMyMedicinePrescriptionList != null && MyMedicinePrescriptionfromapi.ObjMyMedicinePrescriptionList.Count > 0) || (MyMedicinePrescriptionfromapi.ObjMyPrescriptionAttachmentsList != null && MyMedicinePrescriptionfromapi.ObjMyPrescriptionAttachmentsList.Count > 0) || (MyMedicinePrescriptionfromapi.objPreAttachmentDeleteList != null && MyMedicinePrescriptionfromapi.objPreAttachmentDeleteList.Count > 0) || (MyMedicinePrescriptionfromapi.objMyPrescriptionUpdateList != null && MyMedicinePrescriptionfromapi.objMyPrescriptionUpdateList.Count > 0) || (MyMedicinePrescriptionfromapi.objMyPrescriptionDeleteList != null && MyMedicinePrescriptionfromapi.objMyPrescriptionDeleteList.Count > 0))
                        {
                            lastrefreshapi refreshobj = new lastrefreshapi();

                            // Copies apiname and id from the stored row so UpdateLastRefresh
                            // targets that same row.
                            refreshobj.apiname = _lastrefreshDBServices.SelectWithApiID(149)[0].apiname;
                            refreshobj.id = _lastrefreshDBServices.SelectWithApiID(149)[0].id;

                            insertresult = await _UserDoctorDbServices.InsertMyPrescriptionsbyUserIdListAsync(MyMedicinePrescriptionfromapi.ObjMyMedicinePrescriptionList);

                            // The stored refresh time for API 149 moves forward only when new
                            // prescriptions arrive and are stored. Its value is the RefreshDateTime of the first
                            // prescription in the list. A response that holds only updates or
                            // deletions leaves the refresh time unchanged, so the next request
                            // sends the same RefreshDateTime again.
                            if (insertresult && MyMedicinePrescriptionfromapi.ObjMyMedicinePrescriptionList != null && MyMedicinePrescriptionfromapi.ObjMyMedicinePrescriptionList.Count > 0) { refreshobj.lastupdateddate = MyMedicinePrescriptionfromapi.ObjMyMedicinePrescriptionList[0].RefreshDateTime; _lastrefreshDBServices.UpdateLastRefresh(refreshobj); }

                            // Static and shared by every instance of this class; set whenever the
                            // response held any change, even if the insert failed.
                            val = "Yes";

                            // Each follow-up step has its own try, so a failure in one does not
                            // stop the rest. They run as prescription deletions, status updates,
                            // then attachment deletions, and none of their results changes the
                            // returned value.
                            try
                            {
                                if (MyMedicinePrescriptionfromapi.objMyPrescriptionDeleteList.Count > 0 && MyMedicinePrescriptionfromapi.objMyPrescriptionDeleteList != null)
                                {
                                    DeletePresList(MyMedicinePrescriptionfromapi.objMyPrescriptionDeleteList);
                                }
                            }
                            catch (Exception ex)
                            {
                                ex.Message.ToString();
                            }

                            try
                            {
                                if (MyMedicinePrescriptionfromapi.objMyPrescriptionUpdateList.Count > 0 && MyMedicinePrescriptionfromapi.objMyPrescriptionUpdateList != null)
                                {
                                    UpdatePresList(MyMedicinePrescriptionfromapi.objMyPrescriptionUpdateList);
                                }
                            }
                            catch (Exception ex)
                            {
                                ex.Message.ToString();
                            }

                            try
                            {
                                if (MyMedicinePrescriptionfromapi.objPreAttachmentDeleteList.Count > 0 && MyMedicinePrescriptionfromapi.objPreAttachmentDeleteList != null)
                                {
                                    DeletePrePhotoList(MyMedicinePrescriptionfromapi.objPreAttachmentDeleteList);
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
                        insertresult = false;
                        ex.Message.ToString();
                    }
                }
                else
                {
                    insertresult = false;
                    // The offline branch makes no server call and reports through IErrorReporter.
                    ReportError("Please Check Internet...");
                }
            }
            catch (Exception ex)
            {
                insertresult = false;
                ex.Message.ToString();
            }
            return insertresult;
        }


        /// <summary>
        /// Resolves IErrorReporter from the Mvx container on every call.
        /// </summary>
        public void ReportError(string error)
        {
            Mvx.Resolve<IErrorReporter>().ReportError(error);
        }

        public static string val = "";

        /// <summary>
        /// Same effect as setting FetchDataVisible to true, done through the backing field.
        /// </summary>
        public void RefreshData_true()
        {
            _FetchDataVisible = true;
            RaisePropertyChanged(() => FetchDataVisible);
        }


        public void RefreshData_false()
        {
            _FetchDataVisible = false;
            RaisePropertyChanged(() => FetchDataVisible);
        }
    }
}
