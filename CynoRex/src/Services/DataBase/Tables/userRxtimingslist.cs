/*
 * Defines the sqlite-net table userRxtimingslist, keyed on userRxTimingsID. Each row holds one
 * timing entry per user, with its ids, time text, name and edit flags.
 */
namespace CynoRex.Services.DataBase.Tables
{
    using SQLite;

    public class userRxtimingslist
    {
        /// <summary>
        /// The key comes from the caller and is not auto-incremented.
        /// </summary>
        [PrimaryKey]
        public int userRxTimingsID { get; set; }

        /// <summary>
        /// RxTimingIdP and RxTimingID are separate integer columns with no constraint between them.
        /// </summary>
        public int RxTimingIdP { get; set; }

        public int userID { get; set; }

        public int RxTimingID { get; set; }

        public int MyRxRegularId { get; set; }

        /// <summary>
        /// userRxTime and Time are both text, so ordering them in SQL is by string.
        /// </summary>
        public string userRxTime { get; set; }

        public string userRxTimingName { get; set; }

        public string MasterType { get; set; }

        public int UpdatedBy { get; set; }

        /// <summary>
        /// checkbox and IsEdit are saved as 0 or 1 columns along with the row.
        /// </summary>
        public bool checkbox { get; set; }

        public bool IsEdit { get; set; }

        public string RefreshDateTime { get; set; }

        public string LanguageType { get; set; }

        public int CreatedBy { get; set; }
        
        public string Time { get; set; }
    }
}
