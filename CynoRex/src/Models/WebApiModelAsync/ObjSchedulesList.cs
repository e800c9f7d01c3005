/*
 * Defines records for medication scheduling: medicine dosage details, a schedule entry, and two
 * status records for schedule updates and deletions. ObjScheduleDeleteList and
 * ObjScheduleUpdateList declare identical members, and ObjSchedulesList also carries
 * SchedIsUpdated and SchedISDeleted, so the same two flags appear on all three schedule types.
 * Dates are strings, and unset bools read false.
 */
namespace CynoRex.Models.WebApiModelAsync
{
    public class ObjMedicineDetialslist
    {
        public int UserID { get; set; }
        public int MyMedicinePrescriptionID { get; set; }
        public int MyRxRegularID { get; set; }
        public string MedicineName { get; set; }
        /// <summary>
        /// NoOfTimes, Dosage, TotalDosage and Duration are all ints. Nothing here computes
        /// TotalDosage from the others, so it holds whatever value is assigned.
        /// </summary>
        public int NoOfTimes { get; set; }
        public int Dosage { get; set; }
        public int TotalDosage { get; set; }
        public int DosageUomID { get; set; }
        public string DosageUomName { get; set; }
        public int Duration { get; set; }
        public string LanguageType { get; set; }
        public string RefreshDateTime { get; set; }
    }

    public class ObjScheduleDeleteList
    {
        public int UserId { get; set; }
        public int ScheduleId { get; set; }
        public bool SchedIsUpdated { get; set; }
        public bool SchedISDeleted { get; set; }
        /// <summary>
        /// ActiveStatus is an int code with StatusName as its text, much like the StatusID and
        /// MedicineStatusname pair on ObjSchedulesList.
        /// </summary>
        public int ActiveStatus { get; set; }
        public string StatusName { get; set; }
    }
    public class ObjScheduleUpdateList
    {
        public int UserId { get; set; }
        public int ScheduleId { get; set; }
        public bool SchedIsUpdated { get; set; }
        public bool SchedISDeleted { get; set; }
        public int ActiveStatus { get; set; }
        public string StatusName { get; set; }
    }
    public class ObjSchedulesList
    {
        public int ScheduleId { get; set; }
        public int MyMedicineId { get; set; }
        public int UserId { get; set; }
        public string DoctorName { get; set; }
        public string ProblemDetails { get; set; }
        public string CreatedDate { get; set; }
        public int CreatedBy { get; set; }
        public int UpdatedBy { get; set; }
        public string LastUpdatedDate { get; set; }
        public string LanguageType { get; set; }
        public bool Flag { get; set; }
        /// <summary>
        /// StartDate and EndDate are strings, so nothing here checks that EndDate falls after
        /// StartDate.
        /// </summary>
        public string StartDate { get; set; }
        public string EndDate { get; set; }
        public string RefreshDateTime { get; set; }
        public int StatusID { get; set; }
        public string MedicineStatusname { get; set; }
        public bool SchedIsUpdated { get; set; }
        public bool SchedISDeleted { get; set; }
    }
}
