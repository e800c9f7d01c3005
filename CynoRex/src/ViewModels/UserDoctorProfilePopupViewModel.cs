/*
 * Shows a doctor's profile in a popup, built from the locally stored doctor row whose id is in the
 * shared ApiConstants.DoctorID. The constructor first loads the signed-in user's login rows, then
 * reads the doctor row and fills the bound name, phone, photo and hospital fields and their flags.
 * User actions come in through commands: the image click raises a static event, edit and close
 * navigate to other view models, and delete posts to the web API before removing the local row.
 * Close and delete also reset shared ApiConstants state, which the screens they open read.
 */
using System;
using System.Collections.Generic;
using CynoRex.Services.DataBase.Tables;
using MvvmCross.Platform;
using CynoRex.PCLUtils;
using CynoRex.Models;
using MvvmCross.Core.ViewModels;
using CynoRex.Services.WebApi.WebApiServices;
using Newtonsoft.Json.Linq;
using System.Windows.Input;
using CynoRex.Services.WebApi.WebApiInterfaces;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.DBServices;


namespace CynoRex.ViewModels
{
    public class UserDoctorProfilePopupViewModel : MvxViewModel
    {

        public delegate void FabClickDoneEvent(object sender, EventArgs args);
        /// <summary>
        /// Static, so a handler attached through any instance stays attached across popups and
        /// receives clicks from every instance until it is removed; OnFabClickDone raises it with
        /// the clicking instance as sender.
        /// </summary>
        public static event FabClickDoneEvent FabClickDone;

        public string UserFirstname
        {
            get { return _userFirstName; }
            set
            {
                _userFirstName = value;
                RaisePropertyChanged(() => UserFirstname);
            }
        }

        public string UserPhoneNo
        {
            get { return _userPhoneNo; }
            set
            {
                _userPhoneNo = value;
                RaisePropertyChanged(() => UserPhoneNo);
            }
        }

        public string PhotoPath
        {
            get { return _PhotoPath; }
            set
            {
                _PhotoPath = value;
                RaisePropertyChanged(() => PhotoPath);
            }
        }
        /// <summary>
        /// The constructor fills this with the doctor's picture file path, the same value as
        /// LocalFilePath, not with picture content.
        /// </summary>
        public string Bytes
        {
            get { return _bytes; }
            set { _bytes = value;
                RaisePropertyChanged(() => Bytes);
            }
        }

        private MvxCommand _ImageClickCommand;

        public ICommand ImageClickCommand
        {
            get
            {
                // Created on the first read and reused afterwards, so repeated reads by bindings
                // return the same command.
                _ImageClickCommand = _ImageClickCommand ?? new MvxCommand(GotoImageClickCommand);
                return _ImageClickCommand;

            }
        }

        public void GotoImageClickCommand()
        {
            OnFabClickDone();
        }


        /// <summary>
        /// True only when the doctor row has a non-null, non-empty contact number, that is, only
        /// when UserPhoneNo has been filled.
        /// </summary>
        public bool PhNO
        {
            get { return _PhNO; }
            set
            {
                _PhNO = value;
                RaisePropertyChanged(() => PhNO);
            }
        }
        public string LocalFilePath
        {
            get { return _LocalFilePath; }
            set
            {
                _LocalFilePath = value;
                RaisePropertyChanged(() => LocalFilePath);
            }
        }

        /// <summary>
        /// True only when the doctor row's HospitalOrClinic is non-null and non-empty;
        /// HospitalorClinic is set only in that case.
        /// </summary>
        public bool HospiorCli
        {
            get { return _HospiorCli; }
            set
            {
                _HospiorCli = value;
                RaisePropertyChanged(() => HospiorCli);
            }
        }
        public string HospitalorClinic
        {
            get { return _HospitalorClinic; }
            set
            {
                _HospitalorClinic = value;
                RaisePropertyChanged(() => HospitalorClinic);
            }
        }



        public ICommand EditCommand
        {
            get { _Edituserdoctorclick = _Edituserdoctorclick ?? new MvxCommand(EditClick); return _Edituserdoctorclick; }

        }

        public void EditClick()
        {
            ShowViewModel<EditUserDoctorViewModel>();
        }




        public ICommand CloseCommand
        {
            get { _CloseCommand = _CloseCommand ?? new MvxCommand(Close); return _CloseCommand; }
        }
        public void Close()
        {
            // The marker string tells whether the profile was opened from the search results; only
            // then is the cached search state for this doctor reset before going back there.
            if (ApiConstants.DoctorProfileOnline == "MyDoctorsSearchResultViewModel")
            {
                ApiConstants.DoctorProfileOnline = "";
                ApiConstants.DoctorID = 0;
                // The doctor list is emptied in place while the other detail lists are swapped for
                // new empty lists, so any holder of an old detail list keeps its contents.
                ApiConstants.getuserdoctorlistwithDId.Clear();
                ApiConstants.getDoctorsAddresswithDId = new List<doctoraddress>();
                ApiConstants.getdoctorexperiencewithDId = new List<doctorexperience>();
                ApiConstants.getdoctorspecializationwithDId = new List<doctorspecialization>();
                ApiConstants.getdoctorqualificationwithDId = new List<doctorqualification>();
                ApiConstants.getdoctorregistrationwithDId = new List<doctorregistration>();
                ApiConstants.getdoctorhospitalassociationwithDId = new List<doctorhospitalassociation>();
                ApiConstants.getdoctorpraticeandtimingslistwithDId = new List<doctorpraticeandtimingslist>();
                ApiConstants.getdoctorcontactdetailsListwithDId = new List<doctorcontactdetails>();
                ShowViewModel<MyDoctorsSearchResultViewModel>();
            }
            else
            {
                // Any other marker value, including an empty one, returns to the connections
                // screen with tab index 0 selected.
                ApiConstants.Tabselected = 0;
                ShowViewModel<CynoRex.ViewModels.MyConnections.ConnectionsViewModel>();
            }
        }

        private MvxCommand _Edituserdoctorclick;
        private MvxCommand _CloseCommand;
         /// <summary>
         /// Holds the stored rows matching ApiConstants.DoctorID; only the first row is read.
         /// </summary>
         List<userdoctorlist> LoginUserdoctorlist = new List<userdoctorlist>();

        private readonly IUserInfoApiServices _userInfoAPIservices;
        private readonly ILastRefreshDBServices _lastrefreshDBServices;
        private readonly IUserDoctorDBServices _userDoctorDetailsDBServices;
        private readonly IUserInfoDBServices _userinfodbservices;

        string _userFirstName;
        string _userPhoneNo;
        string _PhotoPath;
         /// <summary>
         /// Filled once by GetLoginDetails in the constructor; DeleteCommand_Click takes the user
         /// id from its first row.
         /// </summary>
         List<userlogindetails> logindetails = new List<userlogindetails>();
         string _bytes;
         private bool _PhNO;
         private string _LocalFilePath;
         private bool _HospiorCli;
         private string _HospitalorClinic;

        /// <summary>
        /// ApiConstants.DoctorID must already be set when this is built, since it selects the row;
        /// if no row matches, every text field stays null and both flags stay false.
        /// </summary>
        public UserDoctorProfilePopupViewModel(IUserInfoApiServices UserInfoAPIservices, IUserInfoDBServices userinfodbservices, ILastRefreshDBServices LastrefreshDBServices, IUserDoctorDBServices UserDoctorDetailsDBServices)
        {
            _userInfoAPIservices = UserInfoAPIservices;
            _lastrefreshDBServices = LastrefreshDBServices;
            _userDoctorDetailsDBServices = UserDoctorDetailsDBServices;
            _userinfodbservices = userinfodbservices;

            GetLoginDetails();


            LoginUserdoctorlist = UserDoctorDBServices.getuserdoctorlistfromDBwithDId(ApiConstants.DoctorID);
            if (LoginUserdoctorlist.Count > 0)
            {
                // Title and first name are joined with no separator, so "Dr." and "X" give "Dr.X".
                _userFirstName = LoginUserdoctorlist[0].titleName + LoginUserdoctorlist[0].doctorfirstname;
                _bytes = LoginUserdoctorlist[0].userdoctorspicFilePath;
                LocalFilePath = LoginUserdoctorlist[0].userdoctorspicFilePath;
                if (LoginUserdoctorlist[0].contactNumber != null && LoginUserdoctorlist[0].contactNumber != "")
                {
                    PhNO = true;
                    RaisePropertyChanged(() => PhNO);
                    // Country code and number are joined directly, so "+1" and "5550100" give
                    // "+15550100".
                    _userPhoneNo = LoginUserdoctorlist[0].CountryCode + LoginUserdoctorlist[0].contactNumber;
                }
                else
                {
                    PhNO = false;
                    RaisePropertyChanged(() => PhNO);
                }
                if (LoginUserdoctorlist[0].HospitalOrClinic != null && LoginUserdoctorlist[0].HospitalOrClinic != "")
                {
                    _HospiorCli = true;
                    RaisePropertyChanged(()=>HospiorCli);
                    HospitalorClinic = LoginUserdoctorlist[0].HospitalOrClinic;
                }
                else
                {
                    _HospiorCli = false;
                    RaisePropertyChanged(() => HospiorCli);
                }


              
                // The shared contact number is written only when the doctor has one; otherwise it
                // keeps whatever value it held before.
                if (LoginUserdoctorlist[0].contactNumber != null && LoginUserdoctorlist[0].contactNumber != "")
                {
                    ApiConstants.contactNumber = LoginUserdoctorlist[0].CountryCode + LoginUserdoctorlist[0].contactNumber;
                }
            
                _PhotoPath = LoginUserdoctorlist[0].photopath;
            }


        }

        public void GetLoginDetails()
        {
            logindetails = _userinfodbservices.GetUserLoginDetailsfromDB();
        }

        /// <summary>
        /// Sends the current user id and doctor id to the delete endpoint, and only after the
        /// server reports success removes the local doctor row and returns to the connections
        /// screen.
        /// </summary>
        public async void DeleteCommand_Click()
        {
            bool HasConnection = Utils.CheckInternet().Result;
            int DoctorID = ApiConstants.DoctorID;
            // Expects at least one stored login row; the user id comes from the first.
            int userid = logindetails[0].userid;
          
            
            JObject requestjson = new JObject();
            requestjson.Add("userid", userid);
            requestjson.Add("doctorid", DoctorID);
            String URLString = ApiConstants.DeleteDoctorFromList;
            SuccessResult res = new SuccessResult();
            // Connectivity is checked by waiting on the task's result; without a connection no
            // request is sent and only a message is shown.
            if (Utils.CheckInternet().Result)
            {
                res = await JalriVikApiServices.SaveAll(requestjson, URLString);
                if (res.IsSuccessful)
                {
                    // Removes the local userdoctorlist entry keyed by the same DoctorID that was
                    // sent to the server.
                    ApiConstants._gbconnection.Delete<userdoctorlist>(DoctorID);
                    ReportError("Deleted Successfully...");
                    ApiConstants.Tabselected = 0;
                    ShowViewModel<CynoRex.ViewModels.MyConnections.ConnectionsViewModel>();
                }
                else
                {
                    ReportError("Deleting Failed, Please Try Again...");
                }
            }
            else
            {
                ReportError("Please Check Internet...");
            }
        }


        /// <summary>
        /// Resolves the error reporter from the MvvmCross container on each call and passes the
        /// message text through unchanged.
        /// </summary>
        public void ReportError(string error)
        {
            Mvx.Resolve<IErrorReporter>()
                .ReportError(error);
        }

        protected virtual void OnFabClickDone()
        {
            // With no handler attached the event is null and nothing happens.
            if (FabClickDone != null)
            {
                // Invokes the delegates.
                FabClickDone(this, EventArgs.Empty);
            }
        }
    }

}
