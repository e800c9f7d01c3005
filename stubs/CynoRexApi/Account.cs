// Stands in for the app's backend web API: the account area's records beside the users: the
// emergency contacts that a user's profile lists.
namespace CynoRexApi
{
    public partial class Store
    {
        public Table<EmergencyContact> EmergencyContacts { get; } = new Table<EmergencyContact>();
    }

    /// <summary>A person a user names, to be called or told in an emergency.</summary>
    public class EmergencyContact : Row
    {
        public int UserId { get; set; }
        public string ContactName { get; set; } = "";
        public int RelationID { get; set; }
        public string ContactNumber { get; set; } = "";
        public int CountryID { get; set; }
    }
}
