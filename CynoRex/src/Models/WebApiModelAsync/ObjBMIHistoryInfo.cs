/*
 * Defines four records with no logic, for BMI, blood pressure, diabetic and cholesterol readings.
 * Each has exactly the same property names and types as its counterpart without History in the
 * name: ObjBMIINfoList, ObjBPinfoList, ObjDiabeticInfoList and ObjCholesterolInfoList. Nothing
 * links a pair, so an edit to one is not reflected in the other, and copying between them has to
 * go property by property. Unset ints and decimals read 0 and unset strings read null.
 */
using System;

namespace CynoRex.Models.WebApiModelAsync
{
    public class ObjBMIHistoryInfoList
    {
        public int BMIInfoID { get; set; }
        public int UserID { get; set; }
        public string Height { get; set; }
        public string Weight { get; set; }
        public int HeightUomId { get; set; }
        public int WeightUomId { get; set; }
        public string HeightUomName { get; set; }
        public string WeightUomName { get; set; }
        /// <summary>
        /// BMIValue is a decimal while Height and Weight are strings, and nothing here ties the
        /// three together. Any code that recomputes or checks the value must parse both strings
        /// first.
        /// </summary>
        public decimal BMIValue { get; set; }
        /// <summary>
        /// DateOfMeasurement and RefreshDateTime are strings, so sorting or comparing them depends
        /// on the text format they were written in.
        /// </summary>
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
    public class ObjBPHistoryInfoList
    {
        public int UserID { get; set; }
        public string RefreshDateTime { get; set; }
        public string Languagetype { get; set; }
        public int BloodPressureInfoID { get; set; }
        /// <summary>
        /// Systolic and Diastolic are separate decimals. The diastolic value gets its own
        /// DiastolicColourCodes and DiastolicCategory beside the general ColourCodes and Category.
        /// </summary>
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
        /// <summary>
        /// CommentID is an int, so a record whose comment id was never set reads 0 rather than
        /// null.
        /// </summary>
        public int CommentID { get; set; }
        public string DiastolicColourCodes { get; set; }
        public string DiastolicCategory { get; set; }
    }

    public class ObjDiabeticHistoryInfoList
    {
        public int DiabeticInfoId { get; set; }
        public int UserId { get; set; }
        /// <summary>
        /// The fasting, PP and random readings are three separate decimals. One that is left unset
        /// defaults to 0, which can't be told apart from a real zero reading.
        /// </summary>
        public decimal FastingReading { get; set; }
        public decimal PPReading { get; set; }
        public decimal RandomReading { get; set; }
        public int ProcedureId { get; set; }
        public string ProcedureName { get; set; }
        public int DiabeticTypeId { get; set; }
        public string DiabeticTypeName { get; set; }
        public int DiabeticReadingID { get; set; }
        public string Level { get; set; }
        public string Risk { get; set; }
        public string ColorCodes { get; set; }
        /// <summary>
        /// Range is an int here but a string on ObjCholesterolHistoryInfoList, so range handling
        /// can't be shared between the two without conversion.
        /// </summary>
        public int Range { get; set; }
        public string DateofObservation { get; set; }
        public int CreatedBy { get; set; }
        public int UpdatedBy { get; set; }
        public string RefreshDateTime { get; set; }
        public string LanguageType { get; set; }
        /// <summary>
        /// PPLevel, PPRisk and PPColorCodes give the PP reading its own set of the three strings,
        /// next to the general Level, Risk and ColorCodes.
        /// </summary>
        public string PPLevel { get; set; }
        public string PPRisk { get; set; }
        public string PPColorCodes { get; set; }
        public string Comments { get; set; }
        public int CommentID { get; set; }
    }
    public class ObjCholesterolHistoryInfoList
    {
        public int CholesterolInfoId { get; set; }
        public int UserId { get; set; }
        /// <summary>
        /// HDL, LDL, triglyceride and total values are four decimals. HDL, LDL and TG each also
        /// have an int id (CholestorolHDLID and so on), a range string and a colour code string;
        /// the total has none of its own.
        /// </summary>
        public decimal HDLCholesterol { get; set; }
        public decimal LDlCholesterol { get; set; }
        public decimal TriglycerIdes { get; set; }
        public decimal TotaCholesterol { get; set; }
        public int CholesterolId { get; set; }
        public string CholesterolName { get; set; }
        public string Range { get; set; }
        public int CholesterolReadingID { get; set; }
        public string ColorCodes { get; set; }
        public string RefreshDateTime { get; set; }
        public string Languagetype { get; set; }
        public string DateofObservation { get; set; }
        public int CreatedBy { get; set; }
        public int UpdatedBy { get; set; }
        public string Comments { get; set; }
        public int CholestorolHDLID { get; set; }
        public int CholestorolLDLID { get; set; }
        public int CholestorolTGID { get; set; }
        public string HDLRange { get; set; }
        public string HDLColorCodes { get; set; }
        public string LDLRange { get; set; }
        public string LDLColorCodes { get; set; }
        public string TGRange { get; set; }
        public string TGColorCodes { get; set; }

    }
}
