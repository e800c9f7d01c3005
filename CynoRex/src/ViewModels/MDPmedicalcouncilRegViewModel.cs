/*
 * Loads one medical council registration for a doctor and exposes its registration number, council
 * name and council id. The registration id arrives through InitFromBundle before Start runs
 * MedicalRegList. MedicalRegList chooses its source from ApiConstants.DoctorProfileOnline: the
 * in-memory registration list in ApiConstants when that value names the search-result screen, and
 * the local database otherwise. Only the first returned record is read.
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
    public class MDPmedicalcouncilRegViewModel : MvxViewModel
    {
		#region Declaration
		/// <summary>
		/// MedicalRegList reads this as the match key in both branches. It keeps its default of 0
		/// when the bundle has no Doctorregistrationid key.
		/// </summary>
		public int Doctorregistrationid;
		private readonly IUserInfoApiServices _userInfoAPIservices;
		private readonly ILastRefreshDBServices _lastrefreshDBServices;
		private readonly IUserDoctorDBServices _userDoctorDetailsDBServices;
		private string _MDPqualification;
		private string _MDPRegistrationNum;
		private string _MDPCouncilName;
		private int _MDPCouncilID;

		private List<userdoctorlist> LoginUserdoctorlist = new List<userdoctorlist>();
		List<doctorregistration> doctorregistrationlist = new List<doctorregistration>();
		#endregion
		#region Constructor
		public MDPmedicalcouncilRegViewModel(IUserInfoApiServices UserInfoAPIservices, ILastRefreshDBServices LastrefreshDBServices, IUserDoctorDBServices UserDoctorDetailsDBServices)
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
			MedicalRegList();
		}
		#endregion

		#region Helper methods
		public void MedicalRegList()
		{
			// This is an exact, case-sensitive string comparison. Any other value, including null,
			// takes the database branch.
			if (ApiConstants.DoctorProfileOnline == "MyDoctorsSearchResultViewModel")
			{
				List<doctorregistration> TempDoc = new List<doctorregistration>();
				// This keeps every cached registration whose doctorregistrationid equals the
				// requested id, as a new list.
				TempDoc = ApiConstants.getdoctorregistrationwithDId.Where(x => x.doctorregistrationid.Equals(Doctorregistrationid)).ToList();
				this.doctorregistrationlist = TempDoc;
			}
			else
			{
                // This is a static call on the UserDoctorDBServices class; the injected service
                // field is not used for this lookup.
                doctorregistrationlist = Services.DataBase.DBServices.UserDoctorDBServices. getdoctorRegistrationdetailswithDId(Doctorregistrationid);
			}
			// The list must have at least one entry, since index 0 of an empty list throws.
			// Writing the backing fields skips RaisePropertyChanged, so the values set here are
			// not announced as changes.
			this._MDPRegistrationNum = doctorregistrationlist[0].registrationnumber;
			this._MDPCouncilName = doctorregistrationlist[0].councilname;
			this._MDPCouncilID = doctorregistrationlist[0].councilid;
		}
        #endregion

        #region Getter and Setters
        public string QualificationName
		{
			get { return _MDPqualification; }
			set { _MDPqualification = value; RaisePropertyChanged(() => QualificationName); }
		}
		public string RegistrationNum
		{
			get { return _MDPRegistrationNum; }
			set { _MDPRegistrationNum = value; RaisePropertyChanged(() => RegistrationNum); }
		}
		public string CouncilName
		{
			get { return _MDPCouncilName; }
			set { _MDPCouncilName = value; RaisePropertyChanged(() => CouncilName); }
		}

		/// <summary>
		/// This integer id is copied from the same record as CouncilName, so the two always
		/// describe one council after MedicalRegList runs.
		/// </summary>
		public int CouncilID
		{
			get { return _MDPCouncilID; }
			set { _MDPCouncilID = value; RaisePropertyChanged(() => CouncilID); }
		}

        #endregion

        #region Addition Code

        protected override void InitFromBundle(IMvxBundle parameters)
        {
            
            if (parameters.Data.ContainsKey("Doctorregistrationid"))
            {
                var parameter = parameters.Data["Doctorregistrationid"];
                // A bundle value of "8" gives 8. A value outside the Int32 range throws
                // OverflowException, and null gives 0.
                Doctorregistrationid = Convert.ToInt32(parameter);

            }
            base.InitFromBundle(parameters);
        }
        #endregion

    }
}
