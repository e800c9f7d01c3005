/*
 * Loads one specialization record for a doctor and exposes its name through SpeacializationName.
 * InitFromBundle stores the id from the bundle, and Start then calls SpeacializationList.
 * SpeacializationList reads the in-memory specialization list in ApiConstants when
 * ApiConstants.DoctorProfileOnline names the search-result screen, and reads the local database
 * otherwise. The name comes from the first matching record only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MvvmCross.Core.ViewModels;
using CynoRex.Models;
using CynoRex.Services.WebApi.WebApiInterfaces;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.DataBase;
using CynoRex.Services.DataBase.DBServices;
using PCLStorage;
using System.Windows;

namespace CynoRex.ViewModels
{
    public class MDPspecializationViewModel : MvxViewModel
    {
        #region Declaration
        /// <summary>
        /// This is filled from the Doctorspecializationid bundle key and stays 0 if the key is
        /// absent.
        /// </summary>
        public int Doctorspecializationid;
        private readonly IUserInfoApiServices _userInfoAPIservices;
        private readonly ILastRefreshDBServices _lastrefreshDBServices;
        private readonly IUserDoctorDBServices _userDoctorDetailsDBServices;
        private string _MDPspeacialization;
        private string _MDPExperience;

        private List<userdoctorlist> LoginUserdoctorlist = new List<userdoctorlist>();
        List<doctorspecialization> doctorspeacializationlist = new List<doctorspecialization>();
        #endregion

        #region Constructor
        public MDPspecializationViewModel(IUserInfoApiServices UserInfoAPIservices, ILastRefreshDBServices LastrefreshDBServices, IUserDoctorDBServices UserDoctorDetailsDBServices)
        {
            this._userInfoAPIservices = UserInfoAPIservices;
            this._lastrefreshDBServices = LastrefreshDBServices;
            this._userDoctorDetailsDBServices = UserDoctorDetailsDBServices;
        }
        #endregion

        #region Override Method

        public override void Start()
        {
            base.Start();
            SpeacializationList();
        }
        #endregion

        #region Helper methods
        public void SpeacializationList()
        {
            // The value of the shared ApiConstants field at the moment Start runs decides the
            // branch. Any value other than this exact string uses the database.
            if (ApiConstants.DoctorProfileOnline == "MyDoctorsSearchResultViewModel")
            {
                List<doctorspecialization> TempDoc = new List<doctorspecialization>();
                // This builds a new filtered list, so the cached list in ApiConstants is left
                // unchanged.
                TempDoc = ApiConstants.getdoctorspecializationwithDId.Where(x => x.doctorspecializationid.Equals(Doctorspecializationid)).ToList();
                this.doctorspeacializationlist = TempDoc;
            }
            else
            {
                // This is a static lookup on the UserDoctorDBServices class rather than on the
                // injected instance.
                doctorspeacializationlist = Services.DataBase.DBServices.UserDoctorDBServices.  getdoctorSpeacializationdetailswithDId(Doctorspecializationid);
            }
            // At least one record is needed, since index 0 of an empty list throws. The backing
            // field is set directly, so no PropertyChanged event fires for SpeacializationName.
            this._MDPspeacialization = doctorspeacializationlist[0].SpecilizationName;
        }
        #endregion

        #region Getter and Setters
        public string SpeacializationName
        {
            get { return _MDPspeacialization; }
            set { _MDPspeacialization = value; RaisePropertyChanged(() => SpeacializationName); }
        }
        public string Experience
        {
            get { return _MDPExperience; }
            set { _MDPExperience = value; RaisePropertyChanged(() => Experience); }
        }
        #endregion

        #region Addition Code
        
        protected override void InitFromBundle(IMvxBundle parameters)
        {

            if (parameters.Data.ContainsKey("Doctorspecializationid"))
            {
                var parameter = parameters.Data["Doctorspecializationid"];
                // For a bundle value of "3" the id becomes 3, and null becomes 0.
                Doctorspecializationid = Convert.ToInt32(parameter);

            }
            base.InitFromBundle(parameters);
        }
        #endregion
    }
}
