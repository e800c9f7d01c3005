/*
 * Holds doctor and hospital data returned as lists. GetHospitalNamesList wraps rows of hospital id
 * and name, and GetMyDoctorsListDetailsModel wraps doctor profiles plus delete markers. Both
 * envelopes pair IsSuccessful with message fields, typed string in one and object in the other.
 * The classes carry no logic, so every field keeps its default value until it is set.
 */
using System.Collections.Generic;

namespace CynoRex.Models.WebApiModelAsync
{
    public class GetHospitalNamesList
    {
        public bool IsSuccessful { get; set; }
        public string SuccessMessage { get; set; }
        public string ErrorMessage { get; set; }
        public List<ObjHospitalNamesList> objHospitalNamesList { get; set; }
    }

    public class ObjHospitalNamesList
    {
        public int HospitalID { get; set; }
        public string HospitalName { get; set; }
        public string RefreshDateTime { get; set; }
    }

    public class ObjDoctorProfileList
    {
        public int DoctorID { get; set; }
        public int TitleID { get; set; }
        public string TitleName { get; set; }
        public string DoctorFirstName { get; set; }
        public string DoctorMiddleName { get; set; }
        public string DoctorLastName { get; set; }
        public int DoctorTotalExperience { get; set; }
        public int GenderID { get; set; }
        public string GenderName { get; set; }
        public string EmailID { get; set; }
        public string DoctorUserName { get; set; }
        public string DoctorLoginPassword { get; set; }
        public string ConsultancyFee { get; set; }
        public string PhotoPath { get; set; }
        /// <summary>
        /// The thumbnail is a byte array here, while ThumbNailBytes in the feedback and order rows
        /// is a string.
        /// </summary>
        public byte[] ThumbnailBytes { get; set; }
        public string DoctorDetails { get; set; }
        /// <summary>
        /// Rating and ConsultancyFee are strings here, unlike the decimal Rating in
        /// ObjFeedbackList. Arithmetic or numeric sorting on them needs parsing first, for example
        /// decimal.Parse on the text 4.5.
        /// </summary>
        public string Rating { get; set; }
        public string GooglePlaceID { get; set; }
        /// <summary>
        /// GoogleLocationID is object while GooglePlaceID is string; the object field holds
        /// whatever value was assigned, without conversion.
        /// </summary>
        public object GoogleLocationID { get; set; }
        public string Locality { get; set; }
        public string DoctorFullName { get; set; }
        public string FacebookUrl { get; set; }
        public string LinkedinUrl { get; set; }
        public string TwitterUrl { get; set; }
        public string RefreshDateTime { get; set; }
        public int SpecializationID { get; set; }
        public string SpecilizationName { get; set; }
        public string MobileNumber { get; set; }
        public int UserID { get; set; }
        public string Privacy { get; set; }
        public string HospitalOrClinic { get; set; }
        public bool IsHS { get; set; }
        public bool CommunicationAvalibility { get; set; }
        /// <summary>
        /// CommunicationFee is a bool flag, not an amount.
        /// </summary>
        public bool CommunicationFee { get; set; }
        public int CommunicationSLAID { get; set; }
        public string CommunicationSLAname { get; set; }
        public int CommunicationOfferingTypeID { get; set; }
        public string CommunicationOfferingTypeName { get; set; }
        public int CommunicationTypeID { get; set; }
        public string CommunicationTypeName { get; set; }
        public int CountryID { get; set; }
        public string CountryCode { get; set; }
        public int ConnectionStatusID { get; set; }
        public string ConnectionStatusName { get; set; }
        public string GovtRegNo { get; set; }
        public bool IsDeleted { get; set; }
        public int Createdby { get; set; }
        /// <summary>
        /// Createdby and Specializationtext differ in case from the similar members in the other
        /// classes, so case-sensitive name mapping must match these exact spellings.
        /// </summary>
        public string Specializationtext { get; set; }
        public int MyDoctorsID { get; set; }
    }

    public class ObjDeleteDoctorList
    {
        public int DoctorID { get; set; }
        public int UserID { get; set; }
        public bool IsDeleted { get; set; }
        public int ConnectionStatusID { get; set; }
        public string ConnectionStausName { get; set; }
    }

    public class GetMyDoctorsListDetailsModel
    {
        public bool IsSuccessful { get; set; }
        public object SuccessMessage { get; set; }
        public object ErrorMessage { get; set; }
        public  IList<ObjDoctorProfileList> objDoctorProfileList { get; set; }
        /// <summary>
        /// These two lists hold plain object items, so consumers must cast each one.
        /// </summary>
        public IList<object> objSearchDoctorsList { get; set; }
        public IList<object> objDoctorVerifyList { get; set; }
        public IList<ObjDeleteDoctorList> objDeleteDoctorList { get; set; }
    }
}
