/*
 * Builds a doctor's seven detail lists when the screen starts, and turns a tapped item into the
 * opening of its detail popup. Start reads shared ApiConstants state: DoctorID picks the doctor,
 * the stored login row gives the user, and a string flag decides whether the lists are taken as
 * they are from ApiConstants or queried from the local tables by doctorid. Each Show command hands
 * on only the item's id.
 */
using System.Collections.Generic;
using System.Linq;
using MvvmCross.Core.ViewModels;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.WebApi.WebApiInterfaces;
using Newtonsoft.Json.Linq;

namespace CynoRex.ViewModels
{
    /// <summary>
    /// Profile of a registered doctor, ApiConstants.DoctorID, opened from the connections and from
    /// the doctor search results (ApiConstants.DoctorProfileOnline tells which). Its details come
    /// from MyDoctors/GetMyDoctorsProfile: a doctor from the search results keeps them in
    /// ApiConstants' lists, one of the user's doctors in the doctor tables. A chosen detail opens
    /// its popup.
    /// </summary>
    public class MyDoctorsProfileViewModel : MvxViewModel
    {
        /// <summary>
        /// Both services are used only in Start: the DB one for the login row, the API one for the
        /// masters request.
        /// </summary>
        private readonly IUserInfoApiServices _userInfoAPIservices;
        private readonly IUserInfoDBServices _userInfoDBservices;

        public MyDoctorsProfileViewModel(IUserInfoApiServices userInfoAPIservices, IUserInfoDBServices userInfoDBservices)
        {
            _userInfoAPIservices = userInfoAPIservices;
            _userInfoDBservices = userInfoDBservices;
        }

        /// <summary>
        /// The setters are private and raise no change notice, so Start ends with
        /// RaiseAllPropertiesChanged to push all seven lists at once; until Start runs they are
        /// null.
        /// </summary>
        public List<doctorspecialization> Specializations { get; private set; }
        public List<doctorqualification> Qualifications { get; private set; }
        public List<doctoraddress> Addresses { get; private set; }
        public List<doctorcontactdetails> AlternateContacts { get; private set; }
        public List<doctorexperience> Experiences { get; private set; }
        public List<doctorhospitalassociation> HospitalAssociations { get; private set; }
        public List<doctorregistration> Registrations { get; private set; }

        public override void Start()
        {
            base.Start();
            int doctorId = ApiConstants.DoctorID;
            // The UserID is taken from the first stored login row, so Start needs a logged-in
            // user; with no row the indexing throws.
            var json = new JObject
            {
                { "DoctorID", doctorId },
                { "UserID", _userInfoDBservices.GetUserLoginDetailsfromDB()[0].userid },
                { "LanguageType", "English" }
            };
            // The CheckInternet task is waited on synchronously. Offline, the request is skipped
            // but the lists below are still filled; the request's return value is not used here.
            if (Utils.CheckInternet().Result)
            {
                _userInfoAPIservices.GetUserMyDoctorMastersDetailsFromAPI(json, ApiConstants.GetMyDoctorsProfileMasters);
            }
            // An exact, case-sensitive match: any other value, null or empty included, makes the
            // lists come from the tables.
            if (ApiConstants.DoctorProfileOnline == "MyDoctorsSearchResultViewModel")
            {
                // These are the very list objects ApiConstants holds, not copies, so a later
                // change to them also shows here.
                Specializations = ApiConstants.getdoctorspecializationwithDId;
                Qualifications = ApiConstants.getdoctorqualificationwithDId;
                Addresses = ApiConstants.getDoctorsAddresswithDId;
                AlternateContacts = ApiConstants.getdoctorcontactdetailsListwithDId;
                Experiences = ApiConstants.getdoctorexperiencewithDId;
                HospitalAssociations = ApiConstants.getdoctorhospitalassociationwithDId;
                Registrations = ApiConstants.getdoctorregistrationwithDId;
            }
            else
            {
                Specializations = UserDoctorDBServices.GetDocSpeBYID(doctorId);
                Qualifications = UserDoctorDBServices.GetDocQualiByID(doctorId);
                // Each query keeps the rows whose doctorid equals the id; a doctor with no stored
                // rows gets an empty list, not null.
                Addresses = ApiConstants._gbconnection.Table<doctoraddress>().Where(x => x.doctorid == doctorId).ToList();
                AlternateContacts = ApiConstants._gbconnection.Table<doctorcontactdetails>().Where(x => x.doctorid == doctorId).ToList();
                Experiences = ApiConstants._gbconnection.Table<doctorexperience>().Where(x => x.doctorid == doctorId).ToList();
                HospitalAssociations = ApiConstants._gbconnection.Table<doctorhospitalassociation>().Where(x => x.doctorid == doctorId).ToList();
                Registrations = ApiConstants._gbconnection.Table<doctorregistration>().Where(x => x.doctorid == doctorId).ToList();
            }
            RaiseAllPropertiesChanged();
        }

        /// <summary>
        /// Each read of a command property builds a new command; the commands keep no state, so a
        /// fresh instance behaves the same.
        /// </summary>
        public IMvxCommand ShowSpecialization
        {
            get { return new MvxCommand<doctorspecialization>(ShowSpecializationExecuted); }
        }
        private void ShowSpecializationExecuted(doctorspecialization item)
        {
            // Does what ShowDetail does, with the key Doctorspecializationid.
            ShowViewModel<MDPspecializationViewModel>(new Dictionary<string, string> { { "Doctorspecializationid", item.doctorspecializationid.ToString() } });
        }

        public IMvxCommand ShowQualification
        {
            get { return new MvxCommand<doctorqualification>(item => ShowDetail<MDPqualificationViewModel>("QualificationId", item.doctorqualificationid)); }
        }

        public IMvxCommand ShowAddress
        {
            get { return new MvxCommand<doctoraddress>(item => ShowDetail<MDPaddressPopupViewModel>("Doctoraddressid", item.doctoraddressid)); }
        }

        public IMvxCommand ShowAlternateContact
        {
            get { return new MvxCommand<doctorcontactdetails>(item => ShowDetail<MDPalternateContNumViewModel>("Doctorcontactdetailsid", item.doctorcontactdetailsid)); }
        }

        public IMvxCommand ShowExperience
        {
            get { return new MvxCommand<doctorexperience>(item => ShowDetail<MDPexperienceViewModel>("Doctorexperienceid", item.doctorexperienceid)); }
        }

        public IMvxCommand ShowHospitalAssociation
        {
            get { return new MvxCommand<doctorhospitalassociation>(item => ShowDetail<MDPassociatedHosptViewModel>("Doctorhospitalassociationid", item.doctorhospitalassociationid)); }
        }

        public IMvxCommand ShowRegistration
        {
            get { return new MvxCommand<doctorregistration>(item => ShowDetail<MDPmedicalcouncilRegViewModel>("Doctorregistrationid", item.doctorregistrationid)); }
        }

        /// <summary>
        /// Puts one id into the navigation parameters as a string under idName; for example,
        /// address id 42 becomes Doctoraddressid = "42". Each popup gets its own key name.
        /// </summary>
        private void ShowDetail<TViewModel>(string idName, int id) where TViewModel : IMvxViewModel
        {
            ShowViewModel<TViewModel>(new Dictionary<string, string> { { idName, id.ToString() } });
        }
    }
}
