namespace CynoRex.Models.WebApiModelAsync
{
    /// <summary>
    /// One doctor found by the doctor search. ThumbnailBytes is Base64 text; checkbox is the
    /// selection on the results screen.
    /// </summary>
    public class ObjSearchDoctorsList
    {
        public int DoctorID { get; set; }
        public string TitleName { get; set; }
        public string DoctorFirstName { get; set; }
        public string SpecilizationName { get; set; }
        public string Specializationtext { get; set; }
        public string Rating { get; set; }
        public string MobileNumber { get; set; }
        public string ThumbnailBytes { get; set; }
        public string Privacy { get; set; }
        public int CommunicationTypeID { get; set; }
        public int CommunicationOfferingTypeID { get; set; }
        public string CommunicationOfferingTypeName { get; set; }
        public bool checkbox { get; set; }
    }

    public class ObjDoctorCommunicationDetailsList
    {
        public int CommunicationTypeId { get; set; }
        public string CommunicationTypeName { get; set; }
    }
}
