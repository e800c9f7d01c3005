/*
 * Loads one hospital association record for a doctor and exposes its hospital name for binding.
 * MvvmCross calls InitFromBundle first, which reads the record id from the navigation bundle, and
 * then Start, which calls HospitalAssociationList. That method picks its source from the shared
 * ApiConstants.DoctorProfileOnline value. When the value names the search-result screen it uses
 * the in-memory list held in ApiConstants, and otherwise it uses the local database lookup. Only
 * the first matching record is used.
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
   public class MDPassociatedHosptViewModel : MvxViewModel
    {
		#region Declaration
		/// <summary>
		/// This is a public field, not a property, so writing it raises no change notification.
		/// InitFromBundle writes it and HospitalAssociationList reads it as the match key.
		/// </summary>
		public int Doctorhospitalassociationid;
		private readonly IUserInfoApiServices _userInfoAPIservices;
		private readonly ILastRefreshDBServices _lastrefreshDBServices;
		private readonly IUserDoctorDBServices _userDoctorDetailsDBServices;
		private string _MDPhospitalAssociation;
		private string _MDPFromYear;
		private string _MDPToYear;

		private List<userdoctorlist> LoginUserdoctorlist = new List<userdoctorlist>();
		List<doctorhospitalassociation> doctorhospitalassociationlist = new List<doctorhospitalassociation>();
		#endregion

		#region Constructor
		public MDPassociatedHosptViewModel(IUserInfoApiServices UserInfoAPIservices, ILastRefreshDBServices LastrefreshDBServices, IUserDoctorDBServices UserDoctorDetailsDBServices)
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
			HospitalAssociationList(); }
		#endregion

		#region Helper methods
		public void HospitalAssociationList()
		{
			// This exact, case-sensitive string comparison decides whether the record comes from
			// data already held in ApiConstants or from the database. Any other value, including
			// null, takes the database branch.
			if (ApiConstants.DoctorProfileOnline == "MyDoctorsSearchResultViewModel")
			{
				List<doctorhospitalassociation> TempDoc = new List<doctorhospitalassociation>();
				// For id 7, every cached entry whose doctorhospitalassociationid equals 7 is kept,
				// in list order. ToList builds a new list, so the cache itself is left unchanged.
				TempDoc =ApiConstants.getdoctorhospitalassociationwithDId.Where(x => x.doctorhospitalassociationid.Equals(Doctorhospitalassociationid)).ToList();
				this.doctorhospitalassociationlist = TempDoc;
			}
			else
			{
                // The lookup is called through the UserDoctorDBServices type itself, not through
                // the injected _userDoctorDetailsDBServices instance.
                doctorhospitalassociationlist = Services.DataBase.DBServices.UserDoctorDBServices. getdoctorassociationdetailswithDId(Doctorhospitalassociationid);
			}
			// At least one record is required, because index 0 of an empty list throws
			// ArgumentOutOfRangeException. The backing field is written directly, so no
			// property-changed event is raised for HospitalAssociation here.
			this._MDPhospitalAssociation = doctorhospitalassociationlist[0].HospitalName;
		}
        #endregion

        #region Getter and Setters
        public string HospitalAssociation
		{
			get { return _MDPhospitalAssociation; }
			set { _MDPhospitalAssociation = value; RaisePropertyChanged(() => HospitalAssociation); }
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


        /// <summary>
        /// Runs before Start, so the id is set by the time HospitalAssociationList reads it. If the key is
        /// missing the id stays 0.
        /// </summary>
        protected override void InitFromBundle(IMvxBundle parameters)
        {

            if (parameters.Data.ContainsKey("Doctorhospitalassociationid"))
            {
                var parameter = parameters.Data["Doctorhospitalassociationid"];
                Doctorhospitalassociationid = Convert.ToInt32(parameter);

            }
            base.InitFromBundle(parameters);
        }
        #endregion

    }
}
