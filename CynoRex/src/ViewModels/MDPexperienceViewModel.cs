/*
 * Loads one experience record for a doctor and exposes its hospital name, start year and end year
 * for binding. InitFromBundle runs first and sets Doctorexperienceid from the bundle. Start then
 * calls ExperienceList, which reads either the in-memory list in ApiConstants or the local
 * database, depending on ApiConstants.DoctorProfileOnline. Only the first record of the result
 * feeds the three properties.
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
    public class MDPexperienceViewModel : MvxViewModel
    {
		#region Declaration
		/// <summary>
		/// This stays 0 if the bundle lacks the Doctorexperienceid key, so the lookup then searches
		/// for id 0.
		/// </summary>
		public int Doctorexperienceid;
		private readonly IUserInfoApiServices _userInfoAPIservices;
		private readonly ILastRefreshDBServices _lastrefreshDBServices;
		private readonly IUserDoctorDBServices _userDoctorDetailsDBServices;
		private string _MDPhospital;
		private string _MDPFromYear;
		private string _MDPToYear;

		private List<userdoctorlist> LoginUserdoctorlist = new List<userdoctorlist>();
		List<doctorexperience> doctorexperiencelist = new List<doctorexperience>();
		#endregion

		#region Constructor
		public MDPexperienceViewModel(IUserInfoApiServices UserInfoAPIservices, ILastRefreshDBServices LastrefreshDBServices, IUserDoctorDBServices UserDoctorDetailsDBServices)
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
			ExperienceList(); }
		#endregion

		#region Helper methods
		public void ExperienceList()
		{
			if (ApiConstants.DoctorProfileOnline == "MyDoctorsSearchResultViewModel")
			{
				List<doctorexperience> TempDoc = new List<doctorexperience>();
				// This is a LINQ filter over the shared cached experience list. ToList returns a
				// new list, so the cache is neither reordered nor modified.
				TempDoc = ApiConstants.getdoctorexperiencewithDId.Where(x => x.doctorexperienceid.Equals(Doctorexperienceid)).ToList();
				this.doctorexperiencelist = TempDoc;
			}
			else
			{
                // This is a static call on the UserDoctorDBServices class, keyed by the same
                // experience id.
                doctorexperiencelist = Services.DataBase.DBServices.UserDoctorDBServices. getdoctorExperiencedetailswithDId(Doctorexperienceid);
			}
			// All three values come from element 0, so the result must hold at least one record,
			// and an empty list throws here. The fields are set directly, so HospitalName,
			// FromYear and ToYear raise no change events at this point.
			this._MDPhospital = doctorexperiencelist[0].hospitalname;
			this._MDPFromYear = doctorexperiencelist[0].fromyear;
			this._MDPToYear = doctorexperiencelist[0].toyear;
		}
        #endregion

        #region Getter and Setters
        public string HospitalName
		{
			get { return _MDPhospital; }
			set { _MDPhospital = value; RaisePropertyChanged(() => HospitalName); }
		}
		public string FromYear
		{
			get { return _MDPFromYear; }
			set { _MDPFromYear = value; RaisePropertyChanged(() => FromYear); }
		}
		public string ToYear
		{
			get { return _MDPToYear; }
			set { _MDPToYear = value; RaisePropertyChanged(() => ToYear); }
		}
        #endregion

        #region Addition Code


        protected override void InitFromBundle(IMvxBundle parameters)
        {

            if (parameters.Data.ContainsKey("Doctorexperienceid"))
            {
                var parameter = parameters.Data["Doctorexperienceid"];
                // Convert.ToInt32 turns a string such as "15" into 15. Null gives 0, and text that
                // is not a whole number throws FormatException.
                Doctorexperienceid = Convert.ToInt32(parameter);

            }
            base.InitFromBundle(parameters);
        }
        #endregion

    }
}
