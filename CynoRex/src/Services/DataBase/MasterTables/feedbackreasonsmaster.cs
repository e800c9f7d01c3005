/*
 * Maps feedback reasons keyed by FeedbackReasonMasterID, with reason text and refresh time stored
 * as strings.
 */
using SQLite;

namespace CynoRex.Services.DataBase.MasterTables
{
    public class feedbackreasonsmaster
    {
        [PrimaryKey]
        public int FeedbackReasonMasterID { get; set; }
        public string FeedbackReason { get; set; }
        public string RefreshDatetime { get; set; }
    }
}
