/*
 * Holds one regular or SOS medicine line as a sqlite-net row, with strength, dosage, duration,
 * their unit ids and names, image data and SOS fields. It has no status, timing or change fields,
 * unlike ObjMyRxRegularRxSosListforMed; PowerId and PowerWithUnit appear only here.
 */
using SQLite;

namespace CynoRex.Services.DataBase.Tables
{
    public class myrxregularrxsos
    {
        /// <summary>
        /// The key is MyRxRegularId even for rows with IsSos set, so every row, SOS included, needs
        /// a distinct MyRxRegularId; a repeated value fails on plain insert.
        /// </summary>
        [PrimaryKey]
        public int MyRxRegularId { get; set; }
        public int MyMedicineId { get; set; }
        public int UserId { get; set; }
        public int RxTypeId { get; set; }
        public int MedicineProductId { get; set; }
        public int PowerUomId { get; set; }
        public string MedicineName { get; set; }
        public string PowerId { get; set; }
        public string PowerValue { get; set; }
        public string PowerUomName { get; set; }
        public string ModeOfType { get; set; }
        public string Dosage { get; set; }
        public int MedicineFrequencyId { get; set; }
        public int DosageuomId { get; set; }
        public string PowerWithUnit { get; set; }
        public string Duration { get; set; }
        public string DurationUomName { get; set; }
        public int DurationUomId { get; set; }
        public string MedicinePhotoThumbnailBytes { get; set; }
        public byte[] MedicineThumbnail { get; set; }
        public string MedicineImageName { get; set; }
        public string RxTypeName { get; set; }
        public string DosageUOMname { get; set; }
        public bool IsSos { get; set; }
        public int MyRxSosId { get; set; }
        public string SosText { get; set; }
        public byte[] ByteStream { get; set; }
        public int CreatedBy { get; set; }
        public int UpdatedBy { get; set; }

    }
}
