/*
 * Defines the sqlite-net table userfriendslist, keyed on friendslistid, with one friend per row
 * for a userid. It holds contact details, an emergency flag, a photo blob and status strings.
 */
namespace CynoRex.Services.DataBase.Tables
{
    using SQLite;

    public class userfriendslist
    {
        [PrimaryKey]
        public int friendslistid { get; set; }

        public int userid { get; set; }

        public string friendname { get; set; }

        public string friendcontactnumber { get; set; }

        public string friendemailid { get; set; }

        /// <summary>
        /// This is a bool stored as 0 or 1, unlike the text column of the same name in
        /// userfamilymembers.
        /// </summary>
        public bool emergencycontacttype { get; set; }

        public string uploadstatus { get; set; }

        public string status { get; set; }

        /// <summary>
        /// The photo bytes go into a blob column.
        /// </summary>
        public byte[] photo { get; set; }

        public string deletestatus { get; set; }

        public string refreshdatetime { get; set; }
    }
}
