/*
 * Lists the user's active medicine prescriptions from the local database, lets one be picked
 * through a radio selection, and hands the chosen id to other screens through the static
 * ApiConstants.MyMedicineId when this screen closes. GetMyPrescriptionsAsync syncs with the web
 * API: it reads the login row and the last-refresh row for API id 149, fetches new, updated and
 * deleted records, writes them to local tables and moves the refresh timestamp forward; offline it
 * loads the cached list and reports an error. GetPrescriptionList reloads from the database and
 * reapplies the selection, chosen from IsRadiobutton, ApiConstants.IsPrescList and MedicineID.
 * Selections arrive through RadioButtonCommand directly, or as RadioClickMessenger messages once
 * MessengerMethod has subscribed.
 */
#region Using namespaces

using System.Collections.Generic;
using System.Windows.Input;
using CynoRex.PCLUtils;
using MvvmCross.Core.ViewModels;
using System;
using CynoRex.Models.WebApiModelAsync;
using Newtonsoft.Json.Linq;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.ViewModels.Prescriptions;
using CynoRex.Models;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.WebApi.WebApiInterfaces;
using MvvmCross.Platform;
using System.Threading.Tasks;
using MvvmCross.Plugins.Messenger;
using CynoRex.Messengers;

#endregion

namespace CynoRex.ViewModels.OrderMedicines
{
    public class PrescriptionsListViewModel : MvxViewModel
    {
        #region Private object instances
        /// <summary>
        /// Stores the prescriptions returned by the web API into the local database.
        /// </summary>
        private readonly IUserDoctorDBServices _UserDoctorDbServices;
        /// <summary>
        /// Calls the web API that returns prescription changes for a user.
        /// </summary>
        private readonly IDoctorInfoApiServices _iDoctorInfoApiServices;
        /// <summary>
        /// Reads and writes last-refresh rows keyed by API id; only id 149 is used here.
        /// </summary>
        private readonly ILastRefreshDBServices _lastrefreshDBServices;
        private readonly IUserInfoDBServices _userinfodbservices;


        #endregion
        #region view model constructor containing all database sevices

        /// <summary>
        /// Filled by GetMyPrescriptionsAsync; only the first entry's userid is sent to the API.
        /// </summary>
        List<userlogindetails> logindetails = new List<userlogindetails>();
        /// <summary>
        /// Most recent API response, holding separate lists for new prescriptions, updates,
        /// deletions and attachment deletions.
        /// </summary>
        public GetMyMedicinesPrescriptionListModel MyMedicinePrescriptionfromapi = new GetMyMedicinesPrescriptionListModel();

        /// <summary>
        /// The prescription that was selected when the screen opened; GoToBack restores it when the
        /// user leaves without confirming.
        /// </summary>
        mymedicineprescription InitialPrescriptionDetails = new mymedicineprescription();
        /// <summary>
        /// Id of the currently selected prescription, written by the radio command and
        /// GetPrescriptionList and published by GoToSelectPharmacy.
        /// </summary>
        public int MedicineID;


        private IMvxMessenger _messenger;

        public PrescriptionsListViewModel(IUserDoctorDBServices UserDoctorDbServices,IMvxMessenger messenger, IDoctorInfoApiServices iDoctorInfoApiServices, ILastRefreshDBServices lastrefreshDBServices, IUserInfoDBServices userinfodbservices)
		{
			this._UserDoctorDbServices = UserDoctorDbServices;
            this._iDoctorInfoApiServices = iDoctorInfoApiServices;
            this._lastrefreshDBServices = lastrefreshDBServices;
            this._userinfodbservices = userinfodbservices;
           
            // The field starts out null in a new instance, so the injected messenger is stored
            // here.
            if (_messenger == null)
            {
                _messenger = messenger;
            }

        }
        #endregion



        private List<mymedicineprescription> _MyPrescriptionList = new List<mymedicineprescription>();
        /// <summary>
        /// Every read resets three display flags on every item (new-schedule hidden, order-medicine
        /// shown, from-prescription radio off), so bound views always show the order-medicine
        /// layout; RadChecked is left alone.
        /// </summary>
        public List<mymedicineprescription> MyPrescriptionList
        {
            get
            {

                if (_MyPrescriptionList != null && _MyPrescriptionList.Count > 0)
                {
                    foreach (var item in _MyPrescriptionList)
                    {
                        item.IsNewSchevisible = false;
                        item.IsOrderMedVisible = true;
                        item.IsFromPrescRadChec = false;
                    }
                }
                return _MyPrescriptionList;

            }
            set
            {
                _MyPrescriptionList = value;
                RaisePropertyChanged(() => MyPrescriptionList);
            }

        }
        MvxCommand<mymedicineprescription> _MyPrescrListClickCommand;
        public System.Windows.Input.ICommand MyPrescrListClickCommand
        {
            get
            {
                // Created on first access and cached, so bindings always get the same command
                // instance.
                _MyPrescrListClickCommand = _MyPrescrListClickCommand ?? new MvxCommand<mymedicineprescription>(MyPrescriptionListClick);
                return _MyPrescrListClickCommand;
            }
        }

        /// <summary>
        /// Sets IsPrescList and MyMedicineId before navigating so the detail screen knows which
        /// prescription to open; IsPrescList being true also makes a later GetPrescriptionList
        /// reselect from MedicineID rather than from MyMedicineId.
        /// </summary>
        void MyPrescriptionListClick(mymedicineprescription item)
        {
            
            ApiConstants.IsPrescList = true;
            ApiConstants.MyMedicineId = item.MyMedicineId;
            ShowViewModel<ViewMyPrescriptionViewModel>();
        }

        /// <summary>
        /// Set once the user has picked through a radio button and never cleared here; it makes
        /// GetPrescriptionList keep the user's choice in MedicineID.
        /// </summary>
        public bool IsRadiobutton;

        /// <summary>
        /// Holding the subscription token keeps the messenger subscription alive, and it is needed
        /// later to unsubscribe.
        /// </summary>
        MvxSubscriptionToken _radiogroup;
        /// <summary>
        /// Drops any earlier subscription before subscribing again, so repeated calls leave a
        /// single handler; each RadioClickMessenger message is passed to RadioButtonCommand with
        /// its PrescriptionDetails.
        /// </summary>
        public void MessengerMethod()
        {
            
            try
            {

                if (_radiogroup != null)
                {
                    _messenger.Unsubscribe<CynoRex.Messengers.RadioClickMessenger>(_radiogroup);
                }
                _radiogroup = null;
            }
            catch (Exception e)
            {
                e.Message.ToString();
            }
            _radiogroup = _messenger.Subscribe<CynoRex.Messengers.RadioClickMessenger>(message =>
            {
                
                this.RadioButtonCommand.Execute(message.PrescriptionDetails);
        });

        }
        MvxCommand<mymedicineprescription> _RadioButtonCheckCommand;
        public System.Windows.Input.ICommand RadioButtonCommand
        {
            get
            {
                // Records the tapped item's PrescriptionID and marks only the matching item
                // checked; for ids 5, 7, 9 and a tap on 7, only item 7 gets RadChecked true.
                _RadioButtonCheckCommand = _RadioButtonCheckCommand ?? new MvxCommand<mymedicineprescription>((itemvalue) =>
               {
                       MedicineID = itemvalue.PrescriptionID;
                       if (_MyPrescriptionList != null && _MyPrescriptionList.Count > 0)
                       {
                           foreach (var item in _MyPrescriptionList)
                           {
                               item.IsNewSchevisible = false;
                               item.IsOrderMedVisible = true;
                               item.IsFromPrescRadChec = false;

                               if (item.PrescriptionID == itemvalue.PrescriptionID)
                               {
                                   item.RadChecked = true;
                               }
                               else
                               {
                                   item.RadChecked = false;
                               }

                           }
                            // Both the flag and the reload are reached only when the list already
                            // has items.
                            IsRadiobutton = true;
                           // Not awaited; the reload replaces the list with fresh database
                           // objects, and GetPrescriptionList marks MedicineID on them again
                           // because the flags set above stay on the old objects.
                           var getPrescTask = GetPrescriptionList();
                    }
               });
                return _RadioButtonCheckCommand;
            }
        }



        /// <summary>
        /// Scans in order, resetting display flags on each item up to the match, marks the match
        /// checked and returns that same object; with no match or an empty list it returns a new
        /// empty item. Other items' RadChecked values are not cleared.
        /// </summary>
        public mymedicineprescription GetPrepItemByPrescriptionID(int PrescriptionID, List<mymedicineprescription> MyPresList)
        {
            
            mymedicineprescription TempItem = new mymedicineprescription();
            try
            {

                if (MyPresList != null && MyPresList.Count > 0)
                {

                    for (int values = 0; values < MyPresList.Count; values++)
                    {
                        MyPresList[values].IsNewSchevisible = false;
                        MyPresList[values].IsOrderMedVisible = true;
                        MyPresList[values].IsFromPrescRadChec = false;

                        if (MyPresList[values].PrescriptionID == PrescriptionID)
                        {
                            MyPresList[values].RadChecked = true;
                            TempItem = MyPresList[values];
                            return  TempItem;
                        }
                    }
                }

            }
            catch (Exception ex)
            { ex.Message.ToString(); }
            return TempItem;
        }
        /// <summary>
        /// Same scan as GetPrepItemByPrescriptionID but returns the id itself, or 0 when it is
        /// absent; searching 7 in ids 5, 7, 9 returns 7 and resets flags only on 5 and 7.
        /// </summary>
        public int GetPrepIDByPrescriptionID(int PrescriptionID, List<mymedicineprescription> MyPresList)
        {
            int tempPrescID = 0;
            try
            {

                if (MyPresList != null && MyPresList.Count > 0)
                {

                    for (int values = 0; values < MyPresList.Count; values++)
                    {
                        MyPresList[values].IsNewSchevisible = false;
                        MyPresList[values].IsOrderMedVisible = true;
                        MyPresList[values].IsFromPrescRadChec = false;

                        if (MyPresList[values].PrescriptionID == PrescriptionID)
                        {
                            MyPresList[values].RadChecked = true;
                            tempPrescID = PrescriptionID;
                            return  tempPrescID;
                        }
                    }
                }

            }
            catch (Exception ex)
            { ex.Message.ToString(); }
            return tempPrescID;
        }

        /// <summary>
        /// Returns the result of inserting new prescriptions; it returns false when offline, when
        /// the response holds no changes, or when any step throws (for example, an empty login or
        /// last-refresh table makes the [0] index throw into the outer catch).
        /// </summary>
        public  async Task<bool> GetMyPrescriptionsAsync()
        {
            bool IsTrue = false;
            try
            {


                var userlogindetails = await _userinfodbservices.getLoginDetailsfromDB();
                logindetails = userlogindetails;
                IsTrue = false;
                JObject InputParameter = new JObject();

                InputParameter.Add("UserId", logindetails[0].userid);
                InputParameter.Add("LanguageType", "English");
                // Sending the stored refresh time lets the API return only changes made since the
                // previous sync.
                InputParameter.Add("RefreshDateTime", _lastrefreshDBServices.SelectWithApiID(149)[0].lastupdateddate);
                string url = ApiConstants.GetMyMedicinePrescription; ;




                // Waits synchronously on the connectivity check before choosing the online or
                // offline path.
                if (Utils.CheckInternet().Result)
                {
                    try
                    {

                        this._FetchDataVisible = false; RaisePropertyChanged(() => FetchDataVisible);
                        MyMedicinePrescriptionfromapi = await _iDoctorInfoApiServices.GetUserMyPrescriptionsListDetailsbyUserIDFromAPIAsync(InputParameter, url);

                        // Continues when any one of the five response lists has entries, so a
                        // response containing only deletions or updates is still applied.
                        if ((MyMedicinePrescriptionfromapi.ObjMyMedicinePrescriptionList != null && MyMedicinePrescriptionfromapi.ObjMyMedicinePrescriptionList.Count > 0) || (MyMedicinePrescriptionfromapi.ObjMyPrescriptionAttachmentsList != null && MyMedicinePrescriptionfromapi.ObjMyPrescriptionAttachmentsList.Count > 0)||(MyMedicinePrescriptionfromapi.objPreAttachmentDeleteList!=null && MyMedicinePrescriptionfromapi.objPreAttachmentDeleteList.Count>0)|| (MyMedicinePrescriptionfromapi.objMyPrescriptionUpdateList != null && MyMedicinePrescriptionfromapi.objMyPrescriptionUpdateList.Count > 0) || (MyMedicinePrescriptionfromapi.objMyPrescriptionDeleteList != null && MyMedicinePrescriptionfromapi.objMyPrescriptionDeleteList.Count > 0))
                        {
                            lastrefreshapi objlastrefreshapi = new lastrefreshapi();
                            objlastrefreshapi.apiname = _lastrefreshDBServices.SelectWithApiID(149)[0].apiname;
                            objlastrefreshapi.id = _lastrefreshDBServices.SelectWithApiID(149)[0].id;
                            IsTrue = await _UserDoctorDbServices.InsertMyPrescriptionsbyUserIdListAsync(MyMedicinePrescriptionfromapi.ObjMyMedicinePrescriptionList);
                            // The timestamp is taken from the first new prescription and advances
                            // only when new prescriptions arrived; updates or deletions alone
                            // leave it unchanged.
                            if (MyMedicinePrescriptionfromapi.ObjMyMedicinePrescriptionList != null && MyMedicinePrescriptionfromapi.ObjMyMedicinePrescriptionList.Count > 0)
                            {
                                objlastrefreshapi.lastupdateddate = MyMedicinePrescriptionfromapi.ObjMyMedicinePrescriptionList[0].RefreshDateTime;
                                _lastrefreshDBServices.UpdateLastRefresh(objlastrefreshapi);
                            }

                            // Each of the three apply steps has its own try block, so an error in
                            // one does not stop the others.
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

                            this._FetchDataVisible = false; RaisePropertyChanged(() => FetchDataVisible);
                        }
                    }
                    catch (Exception ex)
                    {

                        this._FetchDataVisible = false; IsTrue = false; RaisePropertyChanged(() => FetchDataVisible);

                        ex.Message.ToString();
                    }

                }
                else
                {


                    // Offline path: shows the cached active prescriptions and tells the user to
                    // check the connection.
                    this._FetchDataVisible = false; RaisePropertyChanged(() => FetchDataVisible);
                    IsTrue = false;
                    _MyPrescriptionList = await CynoRex.Services.DataBase.DBServices.UserDoctorDBServices.GetMyPrescriptionActiveListfromDB();
                    RaisePropertyChanged(() => MyPrescriptionList);

                    ReportError("Please Check Internet...");

                }
            }
            catch (Exception ex)
            {
                IsTrue = false;
                this._FetchDataVisible = false; RaisePropertyChanged(() => FetchDataVisible);
                ex.Message.ToString();

            }
            return IsTrue;
        }

        /// <summary>
        /// Deletes each attachment row by its id through the shared connection; the result reflects
        /// only the last row, so rows failing, failing and succeeding give true, and an empty list
        /// gives false.
        /// </summary>
        public bool DeletePrePhotoList(IList<ObjPreAttachmentDeleteList> prephotolist)
        {
            bool IsTrue = false;
            try
            {
                for (int values = 0; values < prephotolist.Count; values++)
                {
                    try
                    {
                        ApiConstants._gbconnection.Execute("delete from uploadprescriptionattachments where prescriptionattachmentid = ?", prephotolist[values].UploadPrescriptionAttachmentId);
                        IsTrue = true;
                    }
                    catch (Exception ex)
                    {
                        ex.Message.ToString();
                        IsTrue = false;
                    }
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();

                IsTrue = false;
            }
            return IsTrue;
        }
        /// <summary>
        /// Removes each prescription and all of its attachments, using the item's MyMedicineId as
        /// the PrescriptionID key in both tables; like the other apply methods, only the last row
        /// decides the result.
        /// </summary>
        public bool DeletePresList(IList<ObjMyPrescriptionDeleteList> preslist)
        {
            bool IsTrue = false;
            try
            {
                for (int values = 0; values < preslist.Count; values++)
                {
                    try
                    {
                        ApiConstants._gbconnection.Execute("delete from mymedicineprescription where PrescriptionID = ?", preslist[values].MyMedicineId);
                        ApiConstants._gbconnection.Execute("delete from uploadprescriptionattachments where prescriptionid = ?", preslist[values].MyMedicineId);
                        IsTrue = true;
                    }
                    catch (Exception ex)
                    {
                        ex.Message.ToString();
                        IsTrue = false;
                    }
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();

                IsTrue = false;
            }
            return IsTrue;
        }
        /// <summary>
        /// Copies the server's status name and status id onto each matching local prescription row,
        /// matched by MyMedicineId.
        /// </summary>
        public bool UpdatePresList(IList<ObjMyPrescriptionUpdateList> preslist)
        {
            bool IsTrue = false;
            try
            {
                for (int values = 0; values < preslist.Count; values++)
                {
                    try
                    {
                        ApiConstants._gbconnection.Execute("update mymedicineprescription set PrescriptionStatusName = ?, StatusID= ? where PrescriptionID = ?", preslist[values].PrescriptionStatusName, preslist[values].StatusID, preslist[values].MyMedicineId);
                        IsTrue = true;
                    }
                    catch (Exception ex)
                    {
                        ex.Message.ToString();
                        IsTrue = false;
                    }
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();

                IsTrue = false;
            }
            return IsTrue;
        }

        public void ReportError(string error)
        {
            // Looks up the error reporter from the MvvmCross container on every call.
            Mvx.Resolve<IErrorReporter>().ReportError(error);
        }

        #region for adding new prescription	

        MvxCommand _AddPrescription;
        public System.Windows.Input.ICommand AddPrescription
        {
            get
            {
                _AddPrescription = _AddPrescription ?? new MvxCommand(GoToAddNewPrescription);
                return _AddPrescription;
            }
        }

        /// <summary>
        /// Resets all global upload-prescription state (doctor ids, names, dates, hospital, remarks
        /// and both photo lists) so the add screen opens empty, then sets IsPrescList before
        /// navigating.
        /// </summary>
        public void GoToAddNewPrescription()
        {
            /*Global Variables for Upload Prescription*/
            ApiConstants.MyReportsDoctorID = 0;
            ApiConstants.UploadPrescriptionDoctorID = 0;
            ApiConstants.UploadPrescriptionDoctorDateFormate = "";
            ApiConstants.UploadPrescriptionDoctorName = "";
            ApiConstants.UploadPrescriptionDoctorDate = "";
            ApiConstants.UploadPrescriptionHospitalName = "";
            ApiConstants.UploadPrescriptionRemarks = "";
            ApiConstants.EditDoctorIdforPres = 0;
            ApiConstants.EditDoctorIdforPresAfterEdited = 0;

            ApiConstants.Global_UploadPrescriptionPhotoPathList.Clear();
            ApiConstants.ApiJArrUploadPrescriptionPhotoList.Clear();
            ApiConstants.DoctorCheckedFromUploadPrescriptionOtherDoctors = "";
            /*Global Variables for Upload Prescription*/
            ApiConstants.IsPrescList = true;
            ShowViewModel<AddUploadPrescriptionViewModel>();

        }
        #endregion

        /// <summary>
        /// Hides the fetch indicator, reloads active prescriptions from the database, fills missing
        /// problem text, then reapplies the selection before notifying bindings.
        /// </summary>
        public async Task<List<mymedicineprescription>> GetPrescriptionList()
        {
            VisibiltyMethod();
            try
            {
                _MyPrescriptionList = await CynoRex.Services.DataBase.DBServices.UserDoctorDBServices.GetMyPrescriptionActiveListfromDB();
                for (int i = 0; i < _MyPrescriptionList.Count; i++)
                {
                    // Empty text, the literal text "null" and a null value all count as missing; a
                    // row with "null" and hospital "City" shows "City".
                    if (_MyPrescriptionList[i].ProblemDetails != "" && _MyPrescriptionList[i].ProblemDetails != "null" && _MyPrescriptionList[i].ProblemDetails != null)
                    {
                        _MyPrescriptionList[i].ProblemDetails = _MyPrescriptionList[i].ProblemDetails;
                    }
                    else
                    {
                        _MyPrescriptionList[i].ProblemDetails = _MyPrescriptionList[i].HospitalName;
                    }
                }

                 // Every branch except the last marks MedicineID on the fresh list; only when
                 // neither a radio pick nor IsPrescList is set does it take the selection from
                 // ApiConstants.MyMedicineId.
                 if (IsRadiobutton)
                {
                    if (ApiConstants.IsPrescList)
                    {

                        GetPrepIDByPrescriptionID(MedicineID, _MyPrescriptionList);


                    }
                    else
                    {

                        GetPrepIDByPrescriptionID(MedicineID, _MyPrescriptionList);

                    }
                }
                else
                {
                    if (ApiConstants.IsPrescList)
                    {

                        GetPrepIDByPrescriptionID(MedicineID, _MyPrescriptionList);


                    }
                    else
                    {
                        if (ApiConstants.MyMedicineId != 0)
                        {
                            // Copies the externally chosen id into MedicineID (0 if it is not in
                            // the list) and remembers the matched item so GoToBack can restore it.
                            MedicineID = GetPrepIDByPrescriptionID(ApiConstants.MyMedicineId, _MyPrescriptionList);

                            InitialPrescriptionDetails = GetPrepItemByPrescriptionID(ApiConstants.MyMedicineId, _MyPrescriptionList);
                        }

                    }

                }






            }
            catch (Exception ex)
            {
                ex.Message.ToString();

            }
            // Raised even after a failed load, so bindings re-read whatever list is held and the
            // getter resets the display flags.
            RaisePropertyChanged(() => MyPrescriptionList);
            return _MyPrescriptionList;
        }

        public void VisibiltyMethod()
        {
            // Writes the backing field directly because assigning through the FetchDataVisible
            // setter would store true.
            _FetchDataVisible = false; RaisePropertyChanged(() => FetchDataVisible);
        }


        #region GoBack method
        MvxCommand _goBack;
        public ICommand GoBackCommand
        {
            get
            {
                _goBack = _goBack ?? new MvxCommand(GoToBack);
                return _goBack;
            }
        }
        /// <summary>
        /// Discards the choice made on this screen: rechecks only the initial item, publishes its
        /// id, and clears IsPrescList so the next GetPrescriptionList selects from MyMedicineId,
        /// then closes.
        /// </summary>
        public void GoToBack()
        {
            if (_MyPrescriptionList != null && _MyPrescriptionList.Count > 0)
            {
                foreach (var item in _MyPrescriptionList)
                {
                    item.IsNewSchevisible = false;
                    item.IsOrderMedVisible = true;
                    item.IsFromPrescRadChec = false;


                    if (item.PrescriptionID == InitialPrescriptionDetails.PrescriptionID)
                    {
                        item.RadChecked = true;
                    }
                    else
                    {
                        item.RadChecked = false;
                    }
                }
            }
            ApiConstants.MyMedicineId = InitialPrescriptionDetails.PrescriptionID;
            ApiConstants.IsPrescList = false;
            base.Close(this);
        }
        #endregion
        #region Visibilty
        private bool _FetchDataVisible;
        /// <summary>
        /// The setter stores true whatever value is assigned; the code in this class hides the
        /// indicator by writing _FetchDataVisible and raising the change itself.
        /// </summary>
        public bool FetchDataVisible
        {
            get
            {
                return _FetchDataVisible; }
        
            set
        {
            _FetchDataVisible = true; RaisePropertyChanged(() =>FetchDataVisible);
        }
    }
        #endregion

        MvxCommand _NextClick;
        public ICommand NextClick
        {
            get
            {
                _NextClick = _NextClick ?? new MvxCommand(GoToSelectPharmacy);
                return _NextClick;
            }
        }

        /// <summary>
        /// Confirms the selection by publishing MedicineID to ApiConstants.MyMedicineId before
        /// closing; unlike GoToBack it leaves IsPrescList unchanged.
        /// </summary>
        public void GoToSelectPharmacy()
        {
            try
            {
                ApiConstants.MyMedicineId = MedicineID;
                base.Close(this);


            }
            catch (Exception e)
            {
                e.Message.ToString();
            }

        }

        /// <summary>
        /// Only delegates to the base implementation, which raises change notification for every
        /// property.
        /// </summary>
        public override void RaiseAllPropertiesChanged()
        {
            base.RaiseAllPropertiesChanged();

        }



    
    }
}
