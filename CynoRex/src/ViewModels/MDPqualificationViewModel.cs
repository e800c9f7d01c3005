/*
 * Loads one qualification record for a doctor and exposes its name, college and year for binding.
 * InitFromBundle sets QualificationId from the bundle, and then Start calls QualificationList.
 * QualificationList takes the record from the in-memory qualification list in ApiConstants when
 * ApiConstants.DoctorProfileOnline names the search-result screen, and from the local database
 * otherwise. Only the first matching record fills the three properties.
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
    public class MDPqualificationViewModel : MvxViewModel
    {
        #region Declaration
        private string _QualificationName;
        private string _college;
        private string _year;
        /// <summary>
        /// This stays 0 when the bundle has no QualificationId key, and QualificationList then
        /// looks up id 0.
        /// </summary>
        public int QualificationId;
        private readonly IUserInfoApiServices _userInfoAPIservices;
        private readonly ILastRefreshDBServices _lastrefreshDBServices;
        private readonly IUserDoctorDBServices _userDoctorDetailsDBServices;


        #region Getter and Setters
        /// <summary>
        /// Each setter stores the value first and then raises PropertyChanged for that property
        /// name, so bound views see the new value.
        /// </summary>
        public string QualificationName
        {
            get { return _QualificationName; }
            set { _QualificationName = value; RaisePropertyChanged(() => QualificationName); }
        }
        public string College
        {
            get { return _college; }
            set { _college = value; RaisePropertyChanged(() => College); }
        }
        public string Year
        {
            get { return _year; }
            set { _year = value; RaisePropertyChanged(() => Year); }
        }
        #endregion

        private List<userdoctorlist> LoginUserdoctorlist = new List<userdoctorlist>();
        List<doctorqualification> doctorqualificationlist = new List<doctorqualification>();
        #endregion
        #region Constructor
        public MDPqualificationViewModel(IUserInfoApiServices UserInfoAPIservices, ILastRefreshDBServices LastrefreshDBServices, IUserDoctorDBServices UserDoctorDetailsDBServices)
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
            QualificationList();// Getting Values from User Doctor List
        }
        #endregion

        #region Helper methods
        public void QualificationList()
        {
            if (ApiConstants.DoctorProfileOnline == "MyDoctorsSearchResultViewModel")
            {
                List<doctorqualification> TempDoc = new List<doctorqualification>();
                // This keeps every cached entry whose doctorqualificationid equals
                // QualificationId. With two entries of id 4, both are kept, but only the first is
                // used below.
                TempDoc = ApiConstants.getdoctorqualificationwithDId.Where(x => x.doctorqualificationid.Equals(QualificationId)).ToList();
                this.doctorqualificationlist = TempDoc;
            }
            else
            {
                // This looks up the database by qualification id through a static method on the
                // UserDoctorDBServices class.
                doctorqualificationlist =Services.DataBase.DBServices.UserDoctorDBServices. getdoctorqualificationwithQId(QualificationId);
            }
            // At least one record is required, because element 0 of an empty list throws. The
            // fields are assigned directly rather than through the properties, so no
            // PropertyChanged event is raised here.
            this._QualificationName = doctorqualificationlist[0].QualificationName;
            this._college = doctorqualificationlist[0].college;
            this._year = doctorqualificationlist[0].year;

        }
        #endregion

        #region Addition Code

        protected override void InitFromBundle(IMvxBundle parameters)
        {
            if (parameters.Data.ContainsKey("QualificationId"))
            {
                var parameter = parameters.Data["QualificationId"];
                // Convert.ToInt32 turns "12" into 12, maps null to 0 and throws FormatException on
                // text that is not a number.
                QualificationId = Convert.ToInt32(parameter);

            }
            base.InitFromBundle(parameters);
        }
        #endregion
    }
}
