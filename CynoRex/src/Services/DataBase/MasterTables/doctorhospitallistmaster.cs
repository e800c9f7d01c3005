/*
 * Maps hospitals keyed by HospitalID, holding each name and its refresh time as text.
 */
using SQLite;

namespace CynoRex.Services.DataBase.MasterTables
{
    public class doctorhospitallistmaster
    {
        [PrimaryKey]
        public int HospitalID { get; set; }
        public string HospitalName { get; set; }
        public string RefreshDateTime { get; set; }
    }
}
