namespace CynoRex.Models.Search
{
    /// <summary>
    /// A doctor tied to a connection, read by connection id.
    /// </summary>
    public class DoctorList
    {
        public int ConnectionID { get; set; }
    }
}
