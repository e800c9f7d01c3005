/*
 * Holds medicine feedback results. MedicinefeedBackModel wraps a success flag, string messages and
 * a list of ObjFeedbackList rows, each tying a rating and remarks to an order, pharmacy and user.
 */
using System.Collections.Generic;


namespace CynoRex.Models.WebApiModelAsync
{
    public class MedicinefeedBackModel
    {
        public bool IsSuccessful { get; set; }
        public string ErrorMessage { get; set; }
        public string SuccessMessage { get; set; }
        public IList<ObjFeedbackList> objFeedbackList { get; set; }
    }

    public class ObjFeedbackList
    {
        public int FeedbackID { get; set; }
        public int OrderID { get; set; }
        public int PharmacyID { get; set; }
        public int UserID { get; set; }
        public string PharmacyName { get; set; }
        public int ResponseID { get; set; }
        /// <summary>
        /// Rating is decimal, so a value such as 4.5 keeps its exact base-10 digits. ThumbNailBytes
        /// below is a string, not a byte array.
        /// </summary>
        public decimal Rating { get; set; }
        public string Remarks { get; set; }
        public int CreatedBy { get; set; }
        public int UpdatedBy { get; set; }
        public string LanguageType { get; set; }
        public string RefreshDatetime { get; set; }
        public string ImageName { get; set; }
        public string ThumbNailBytes { get; set; }
    }
}
