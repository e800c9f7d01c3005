/*
 * Defines three records with no logic, for a diabetic reading, a cholesterol reading and a user's
 * habits. The first two match ObjDiabeticHistoryInfoList and ObjCholesterolHistoryInfoList member
 * for member, so any edit to one of a pair must be repeated on the other to keep them in step.
 * None of the classes has methods, constructors or validation. Unset ints and decimals read 0,
 * unset bools read false and unset strings read null.
 */
using System;

namespace CynoRex.Models.WebApiModelAsync
{
    public class ObjDiabeticInfoList
    {
        public int DiabeticInfoId { get; set; }
        public int UserId { get; set; }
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
        /// Range is an int here, while ObjCholesterolInfoList.Range below is a string.
        /// </summary>
        public int Range { get; set; }
        public string DateofObservation { get; set; }
        public int CreatedBy { get; set; }
        public int UpdatedBy { get; set; }
        public string RefreshDateTime { get; set; }
        public string LanguageType { get; set; }
        /// <summary>
        /// PPLevel, PPRisk and PPColorCodes sit alongside Level, Risk and ColorCodes, giving the PP
        /// reading its own copy of the three strings.
        /// </summary>
        public string PPLevel { get; set; }
        public string PPRisk { get; set; }
        public string PPColorCodes { get; set; }
        public string Comments { get; set; }
        public int CommentID { get; set; }
    }

    public class ObjCholesterolInfoList
    {
        public int CholesterolInfoId { get; set; }
        public int UserId { get; set; }
        /// <summary>
        /// HDL, LDL and triglycerides each have a matching id, range string and colour code string
        /// further down. TotaCholesterol has none of these of its own.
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

    public class ObjUserHabitsList
    {
        public int HabitsID { get; set; }
        public int UserID { get; set; }
        /// <summary>
        /// Smoker and Alcohol are strings rather than bools, so their accepted values depend on
        /// whatever fills them. ConsumptionId and ConsumptionName pair an id with its name.
        /// </summary>
        public string Smoker { get; set; }
        public string Alcohol { get; set; }
        public int ConsumptionId { get; set; }
        public string ConsumptionName { get; set; }
        public int CreatedBy { get; set; }
        public int UpdatedBy { get; set; }
        public string Languagetype { get; set; }
        public string RefreshDateTime { get; set; }
    }
}
