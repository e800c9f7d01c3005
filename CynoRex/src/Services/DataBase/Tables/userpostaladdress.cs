/*
 * Defines the sqlite-net table userpostaladdress, keyed on useraddressid, with one address per row
 * for a userid. Each row holds the type, text forms, place id and status strings.
 */
namespace CynoRex.Services.DataBase.Tables
{
    using SQLite;

    public class userpostaladdress
    {
        [PrimaryKey]
        public int useraddressid { get; set; }

        public int userid { get; set; }

        /// <summary>
        /// addresstypeid has the same int type as addresstypemaster.addresstypeid, but no foreign
        /// key is declared, and the name is copied into addresstypename.
        /// </summary>
        public int addresstypeid { get; set; }

        public string addresstypename { get; set; }

        /// <summary>
        /// addresstext and FullAddress are separate columns, and nothing keeps them in step.
        /// </summary>
        public string addresstext { get; set; }

        public string uploadstatus { get; set; }

        public string status { get; set; }

        public string FullAddress { get; set; }

        public string GooglePlaceID { get; set; }

        public string deletestatus { get; set; }

        public int createdby { get; set; }

        public int updatedby { get; set; }

        public string refreshdatetime { get; set; }
    }
}
