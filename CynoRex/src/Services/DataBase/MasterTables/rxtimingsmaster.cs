/*
 * Maps timing rows keyed by RxTimingIdP, combining master data such as name, symbol and time with
 * per-row checkbox and IsEdit flags.
 */
using SQLite;

namespace CynoRex.Services.DataBase.MasterTables
{
    public class rxtimingsmaster
    {
        [PrimaryKey]
        public int RxTimingIdP { get; set; }
        /// <summary>
        /// RxTimingId is an ordinary column, not the key, so several rows may share the same value.
        /// </summary>
        public int RxTimingId { get; set; }
        public int MyRxRegularId { get; set; }
        public int userRxTimingsID { get; set; }
        public int UpdatedBy { get; set; }
        public string MasterType { get; set; }
        public string RxTimingName { get; set; }
        public string RxTimingSymbol { get; set; }
        public string RxMasterTime { get; set; }
        public bool checkbox { get; set; }
        public bool IsEdit { get; set; }
        public string RefreshDateTime { get; set; }
        public string Time { get; set; }


    }
}
