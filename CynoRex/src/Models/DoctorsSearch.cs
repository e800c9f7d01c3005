/*
 * Search criteria with no logic: names, experience and location as text; specialization and
 * associated hospital as integer ids.
 */
namespace CynoRex.Models
{
    /// <summary>
    /// DoctorSearch Class to have Properties 
    /// </summary>
    public class DoctorsSearch
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public int Specialization { get; set; }
        public string Experience { get; set; }
        public int AssociateHospital { get; set; }
        public string Location { get; set; }
        
    }
}
