/*
 * Holds one BMI reading with the same property names and types as ObjBMIHistoryInfoList. Height
 * and Weight are strings beside a decimal BMIValue, and each unit has an int id, a name and a
 * symbol.
 */
namespace CynoRex.Models.WebApiModelAsync
{
    public class ObjBMIINfoList
    {
        public int BMIInfoID { get; set; }
        public int UserID { get; set; }
        public string Height { get; set; }
        public string Weight { get; set; }
        public int HeightUomId { get; set; }
        public int WeightUomId { get; set; }
        public string HeightUomName { get; set; }
        public string WeightUomName { get; set; }
        public decimal BMIValue { get; set; }
        public string DateOfMeasurement { get; set; }
        public string WeightCategory { get; set; }
        public string AssociatedHealthRisk { get; set; }
        public string HeightUomSymbol { get; set; }
        public string WeightUomSymbol { get; set; }
        public string ColourCodes { get; set; }
        public int CreatedBy { get; set; }
        public int UpdatedBy { get; set; }
        public string RefreshDateTime { get; set; }
        public string Languagetype { get; set; }
        public string Comments { get; set; }
    }
}
