/*
 * Shows the type and number of one alternate contact of a doctor in a popup. The contact id
 * arrives in the navigation bundle. Start finds the contact either in
 * ApiConstants.getdoctorcontactdetailsListwithDId, which holds search results, or in the local
 * database, then fills the two bound properties from the first match.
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
    public class MDPalternateContNumViewModel : MvxViewModel
    {
        #region Private Variables
        private readonly IUserInfoApiServices _userInfoAPIservices;
        private readonly ILastRefreshDBServices _lastrefreshDBServices;
        private readonly IUserDoctorDBServices _userDoctorDetailsDBServices;
        /// <summary>
        /// Stays 0 if the bundle has no Doctorcontactdetailsid key.
        /// </summary>
        public int Doctorcontactdetailsid;
        #endregion

        #region Private Variables

        List<Services.DataBase.Tables.userdoctorlist> LoginUserdoctorlist = new List<Services.DataBase.Tables.userdoctorlist>();
        List<Services.DataBase.Tables.doctorcontactdetails> doctorcontactdetailslist = new List<Services.DataBase.Tables.doctorcontactdetails>();
        #endregion

        #region Constructor

        public MDPalternateContNumViewModel(IUserInfoApiServices UserInfoAPIservices, ILastRefreshDBServices LastrefreshDBServices, IUserDoctorDBServices UserDoctorDetailsDBServices)
        {
            _userInfoAPIservices = UserInfoAPIservices;

            _lastrefreshDBServices = LastrefreshDBServices;
            _userDoctorDetailsDBServices = UserDoctorDetailsDBServices;
        }

        /// <summary>
        /// Runs before Start, so AlternateContList sees the id parsed here with Convert.ToInt32; a
        /// value that is not a number makes the conversion throw.
        /// </summary>
        protected override void InitFromBundle(IMvxBundle parameters)
        {
            if (parameters.Data.ContainsKey("Doctorcontactdetailsid"))
            {
                var condition = parameters.Data["Doctorcontactdetailsid"];
                Doctorcontactdetailsid = Convert.ToInt32(condition);
            }
            base.InitFromBundle(parameters);
        }
        
        public override void Start()
        {
            base.Start();
            AlternateContList();
        }

        public void AlternateContList()
        {
            // For a doctor opened from the search results, the contact is filtered by id from the
            // in-memory list rather than read from the local tables.
            if (ApiConstants.DoctorProfileOnline == "MyDoctorsSearchResultViewModel")
            {
                List<Services.DataBase.Tables.doctorcontactdetails> doctorcontact = new List<Services.DataBase.Tables.doctorcontactdetails>();
                doctorcontact = ApiConstants.getdoctorcontactdetailsListwithDId.Where(x=>x.doctorcontactdetailsid.Equals(Doctorcontactdetailsid)).ToList();
                doctorcontactdetailslist = doctorcontact;
            }
            else
            {
                doctorcontactdetailslist = Services.DataBase.DBServices.UserDoctorDBServices.getdoctoraltercontactdetailswithDId(Doctorcontactdetailsid);
            }
            // Only the first match is used, and an empty result makes the indexing throw. The
            // fields are set directly, so no change notification is raised for them.
            _MDPalterContType = doctorcontactdetailslist[0].UserContactTypeName;
            _MDPalterContNum = doctorcontactdetailslist[0].contactnumber;
        }
        #endregion

        # region Properties
        private string _MDPalterContType;
        public string ContactType
        {
            get { return _MDPalterContType; }
            set { _MDPalterContType = value; RaisePropertyChanged(() => ContactType); }
        }
        /// <summary>
        /// Held as a long, the same type that the contact row's contactnumber is assigned from; a
        /// long value carries no leading zeros.
        /// </summary>
        private long _MDPalterContNum;
        public long ContactNumber
        {
            get { return _MDPalterContNum; }
            set { _MDPalterContNum = value; RaisePropertyChanged(() => ContactNumber); }
        }
        #endregion  
    }
}
