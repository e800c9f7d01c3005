/*
 * Maps address types keyed by addresstypeid, each tied to a userid with a GooglePlaceID, a delete
 * status and a refresh time as text.
 */
using SQLite;

namespace CynoRex.Services.DataBase.MasterTables
{
    public class postalAddress
    {
        [PrimaryKey]
        public int addresstypeid { get; set; }
        public string addresstypename { get; set; }
        public int userid { get; set; }
        public string GooglePlaceID { get; set; }
        public string deletestatus { get; set; }
        public string refreshdatetime { get; set; }
        
    }

    
}
