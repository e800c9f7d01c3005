/*
 * Defines the sqlite-net table doctorprofile, keyed on doctorid, holding a flat record per doctor.
 * It keeps contact, location, communication and display fields side by side. userdoctorlist has
 * these same columns plus MyDoctorsID, PhnoVisible and PhSpeLinevisi. Every property, including
 * the display flags, becomes a column, since none is marked [Ignore].
 */
namespace CynoRex.Services.DataBase.Tables
{
    using SQLite;

    public class doctorprofile
    {
        /// <summary>
        /// doctorid is the key and is not auto-incremented, so a second row with the same id fails
        /// on Insert; sqlite-net's InsertOrReplace overwrites it instead.
        /// </summary>
        [PrimaryKey]
        public int doctorid { get; set; }
        public string titleName { get; set; }
        
        /// <summary>
        /// The fee is held as text, not as a number.
        /// </summary>
        public string consultancyfee { get; set; }
        
        public string doctorfirstname { get; set; }
        
        public string doctormiddlename { get; set; }
        
        public string doctorlastname { get; set; }
        
        public string fullname { get; set; }
        
        public string doctorusername { get; set; }
        
        public string emailid { get; set; }
        
        public string genderName { get; set; }
        
        public string photopath { get; set; }
        
        /// <summary>
        /// The thumbnail goes into a blob column, while photopath and the file-path fields below
        /// only hold strings.
        /// </summary>
        public byte[] ThumbnailBytes { get; set; }
        
        public string userdoctorspicFilePath { get; set; }
        
        public string contactNumber { get; set; }
        
        public string specilizationname { get; set; }
        
        public string Locality { get; set; }
        
        /// <summary>
        /// sqlite-net stores bool properties as integer 0 or 1.
        /// </summary>
        public bool checkbox { get; set; }
        
        public string DoctorPrivacy { get; set; }
        
        public string Rating { get; set; }
        
        /// <summary>
        /// contactNumber, contactNumber_D and MobileNumber are three separate text columns, and
        /// nothing here keeps them in step.
        /// </summary>
        public string contactNumber_D { get; set; }
        
        public string FacebookUrl { get; set; }
        
        public string LinkedinUrl { get; set; }
        
        /// <summary>
        /// Experience and DoctorTotalExperience are two independent integer columns.
        /// </summary>
        public int Experience { get; set; }
        
        public string TwitterUrl { get; set; }
        
        /// <summary>
        /// This flag is a string, unlike the bool flags elsewhere in the class.
        /// </summary>
        public string IsUserDocotor { get; set; }
        
        public string CommunicationAvalibility { get; set; }
        
        public string CommunicationFee { get; set; }
        
        /// <summary>
        /// Each communication setting is stored as an id and a name, with nothing linking the two.
        /// </summary>
        public int CommunicationSLAID { get; set; }
        
        public string CommunicationSLAname { get; set; }
        
        public int CommunicationOfferingTypeID { get; set; }
        
        public string CommunicationOfferingTypeName { get; set; }
        
        public int CommunicationTypeID { get; set; }
        
        public string CommunicationTypeName { get; set; }
        
        public string CountryCode { get; set; }
        
        public int CountryID { get; set; }
        
        /// <summary>
        /// This is a bool stored as 0 or 1.
        /// </summary>
        public bool isHs { get; set; }
        
        public string MobileNumber { get; set; }
        
        public string HospitalOrClinic { get; set; }
        
        public string GovtRegNo { get; set; }
        
        public int titleid { get; set; }
        
        public int GenderID { get; set; }
        
        public string PostalCode { get; set; }
        
        public string CityTownVillage { get; set; }
        
        public string State { get; set; }
        
        public string District { get; set; }
        
        public string Mandal { get; set; }
        
        public string Location { get; set; }
        
        /// <summary>
        /// The refresh stamp is text, so comparing it in SQL is by string.
        /// </summary>
        public string RefreshDateTime { get; set; }
        
        public string DoctorFullName { get; set; }
        
        public string LargeImageFilePath { get; set; }
        
        public string PrimarySpecialization { get; set; }
        
        public string GooglePlaceID { get; set; }
        
        public int SpecializationID { get; set; }
        
        public string DoctorDescription { get; set; }
        
        public string LanguageType { get; set; }
        
        public bool IsDeleted { get; set; }
        
        public int ConnectionStatusID { get; set; }
        
        public string ConnectionStatusName { get; set; }
        
        /// <summary>
        /// These Visible flags are saved with each row like data fields, so a value set for display
        /// is written back on insert or update.
        /// </summary>
        public bool ConnStatusVisible { get; set; }
       
        public int DoctorTotalExperience { get; set; }
       
        public int Createdby { get; set; }
        
        public bool SpecialiVisible { get; set; }
        
        public bool StarVisible { get; set; }
        
        public string Specializationtext { get; set; }
       
        public string DocSpecialization { get; set; }
    }
}
