/*
 * Shows the type and text of one doctor address in a popup. The address id arrives in the
 * navigation bundle. Start looks it up either in the search results held in
 * ApiConstants.getDoctorsAddresswithDId or in the local database, then fills the two bound
 * properties from the first match.
 */
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBInterfaces;
using System.Collections.Generic;
using System.Linq;
using System;
using CynoRex.Services.WebApi.WebApiInterfaces;
using MvvmCross.Core.ViewModels;

namespace CynoRex.ViewModels
{
    public class MDPaddressPopupViewModel : MvxViewModel
    {
        #region Private Variables
        private readonly IUserInfoApiServices _userInfoAPIservices;
        private readonly ILastRefreshDBServices _lastrefreshDBServices;
        private readonly IUserDoctorDBServices _userDoctorDetailsDBServices;
        /// <summary>
        /// Stays 0 if the bundle carries no Doctoraddressid key.
        /// </summary>
        public int Doctoraddressid;
        #endregion

        #region Private Variables

        List<Services.DataBase.Tables.userdoctorlist> LoginUserdoctorlist = new List<Services.DataBase.Tables.userdoctorlist>();
        List<Services.DataBase.Tables.doctoraddress> doctoraddresslist = new List<Services.DataBase.Tables.doctoraddress>();
        #endregion

        #region Constructor

        public MDPaddressPopupViewModel(IUserInfoApiServices UserInfoAPIservices, ILastRefreshDBServices LastrefreshDBServices, IUserDoctorDBServices UserDoctorDetailsDBServices)
        {
            _userInfoAPIservices = UserInfoAPIservices;

            _lastrefreshDBServices = LastrefreshDBServices;
            _userDoctorDetailsDBServices = UserDoctorDetailsDBServices;
        }

        /// <summary>
        /// Runs before Start, so AddressList sees the id read here; the bundle value is parsed with
        /// Convert.ToInt32.
        /// </summary>
        protected override void InitFromBundle(IMvxBundle parameters)
        {
            if (parameters.Data.ContainsKey("Doctoraddressid"))
            {
                var condition = parameters.Data["Doctoraddressid"];
                Doctoraddressid = Convert.ToInt32(condition);
            }
            base.InitFromBundle(parameters);
        }
        
        public override void Start()
        {
            base.Start();
            AddressList();
        }
        
        public void AddressList()
        {
            // The marker "MyDoctorsSearchResultViewModel" means the doctor was opened from the
            // search results, so the address is taken from the in-memory list filtered by id
            // instead of from the local tables.
            if (ApiConstants.DoctorProfileOnline == "MyDoctorsSearchResultViewModel")
            {
                List<Services.DataBase.Tables.doctoraddress> doctoradd = new List<Services.DataBase.Tables.doctoraddress>();
                doctoradd = ApiConstants.getDoctorsAddresswithDId.Where(x => x.doctoraddressid.Equals(Doctoraddressid)).ToList();
                doctoraddresslist = doctoradd;
            }
            else
            {
                doctoraddresslist = Services.DataBase.DBServices.UserDoctorDBServices.getdoctoraddressdetailswithDId(Doctoraddressid);
            }
            // Only the first match is used; when no address has this id, the list is empty and
            // indexing it throws. The backing fields are written directly, so no property-changed
            // notification is raised for these values.
            _MDPaddressType = doctoraddresslist[0].addresstypename;
            _MDPaddressName = doctoraddresslist[0].doctoraddresss;
        }
        #endregion

        # region Properties
        private string _MDPaddressType;
        public string AddressType
        {
            get { return _MDPaddressType; }
            set { _MDPaddressType = value; RaisePropertyChanged(() => AddressType); }
        }
        private string _MDPaddressName;
        public string AddressName
        {
            get { return _MDPaddressName; }
            set { _MDPaddressName = value; RaisePropertyChanged(() => AddressName); }
        }
        #endregion  
    }
}
