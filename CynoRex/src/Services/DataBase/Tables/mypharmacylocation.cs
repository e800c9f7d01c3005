/*
 * A user's location. Without a [PrimaryKey], sqlite-net can insert and query these rows but cannot
 * update or delete one by object.
 */
using SQLite;

namespace CynoRex.Services.DataBase.Tables
{
    public class mypharmacylocation
    {
        public int UserID { get; set; }
        public string GooglePlaceID { get; set; }
        public string Latitude { get; set; }
        public string Longitude { get; set; }
        public string Location { get; set; }
        public string Locality { get; set; }

    }
}
