/*
 * A single result record of auto-properties. It holds a success flag, two string messages, two new
 * integer IDs that stay 0 unless set, a file URL, six string result fields and a deleted-member
 * flag, with no logic.
 */
using System;
namespace CynoRex.Models.WebApiModelAsync {// SaveTodayThreadPostResponseAsyncModel POCO
    public class SaveTodayThreadPostResponseAsyncModel {
        public bool IsSuccessful { get; set; }
        public String SuccessMessage { get; set; }
        public String ErrorMessage { get; set; }
        public int NewID { get; set; }
        public int NewThreatID { get; set; }
        public String FileUrl { get; set; }
        public String responsePost { get; set; }
        public String responseThreat { get; set; }
        public String responseText { get; set; }
        public String responsePhoto { get; set; }
        public String responseAudio { get; set; }
        public String responseVideo { get; set; }
        public bool IsMemberDeleted { get; set; }
    }
}
