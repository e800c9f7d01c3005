/*
 * Holds one blood pressure reading with exactly the members of ObjBPHistoryInfoList. These are
 * decimal Systolic and Diastolic values, a category id and name, and separate colour code and
 * category strings for the diastolic value.
 */
namespace CynoRex.Models.WebApiModelAsync
{
    public class ObjBPinfoList
    {
        public int UserID { get; set; }
        public string RefreshDateTime { get; set; }
        public string Languagetype { get; set; }
        public int BloodPressureInfoID { get; set; }
        public decimal Systolic { get; set; }
        public decimal Diastolic { get; set; }
        public int BPcategoryID { get; set; }
        public string BPcategoryName { get; set; }
        public int BloodPressureMasterID { get; set; }
        public string ColourCodes { get; set; }
        public string Category { get; set; }
        public string DateOfObservation { get; set; }
        public int CreatedBy { get; set; }
        public int UpdatedBy { get; set; }
        public string Comments { get; set; }
        public int CommentID { get; set; }
        public string DiastolicColourCodes { get; set; }
        public string DiastolicCategory { get; set; }
    }
}
