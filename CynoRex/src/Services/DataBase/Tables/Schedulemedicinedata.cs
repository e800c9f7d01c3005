/*
 * Holds one scheduled medicine dose as a sqlite-net row, keyed by the caller-supplied
 * MedicineScheduleId. The row carries the medicine's strength and dosage with unit ids and names,
 * the scheduled date and time as text, id links to prescription, regular line and timing, and
 * status and image fields.
 */
using SQLite;

namespace CynoRex.Services.DataBase.Tables
{
    public class Schedulemedicinedata
    {
        [PrimaryKey]
        public int MedicineScheduleId { get; set; }
        public int Medicinetype { get; set; }
        /// <summary>
        /// Powered and PowerValue are separate decimal columns; nothing here derives one from the
        /// other. Dosage is decimal here but a string in the prescription classes.
        /// </summary>
        public decimal Powered { get; set; }
        public decimal Dosage { get; set; }
        public int DosageuomId { get; set; }
        public string MedicineName { get; set; }
        /// <summary>
        /// The date and time are split into two text fields. Ordering doses by when they fall needs
        /// both fields, in a format that sorts lexically.
        /// </summary>
        public string MedicineScheduleDate { get; set; }
        public decimal PowerValue { get; set; }
        public int PowerUomId { get; set; }
        public string MedicineScheduleTime { get; set; }
        public int MyMedicineId { get; set; }
        public int UserId { get; set; }
        public int MyRxRegularId { get; set; }
        public int RxTimingId { get; set; }
        public int CreatedBy { get; set; }
        public int UpdatedBy { get; set; }
        public int MedicinetypeId { get; set; }
        public string DosageUOMname { get; set; }
        public string RxTimingName { get; set; }
        public string RxTypeName { get; set; }
        public string RxTypeSymbol { get; set; }
        public string MedicineTypeName { get; set; }
        public string LanguageType { get; set; }
        public string RefreshDateTime { get; set; }
        public string PowerUOMName { get; set; }
        public string MedicineStatus { get; set; }
        public string MedicineStatusDateTime { get; set; }
        public string MedicineImagename { get; set; }
        public string MedicineThumbNailBytes { get; set; }
       /// <summary>
       /// TotalDosage is text, while Dosage is decimal; it is not computed from Dosage here.
       /// </summary>
       public string TotalDosage { get; set; }
        public bool SkipView { get; set; }
        public string MedicineImageURL { get; set; }
        /// <summary>
        /// The image appears four ways: blob bytes, MedicineThumbNailBytes as text,
        /// MedicineImageURL and MedicineImageLocalPath. Each is stored independently.
        /// </summary>
        public byte[] bytes { get; set; }
        public int StatusID { get; set; }
        public string MedicineStatusname { get; set; }
        public string MedicineImageLocalPath { get; set; }
        public int PrescriptionId { get; set; }

    }
}
