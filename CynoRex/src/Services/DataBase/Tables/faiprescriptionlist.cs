/*
 * An FAI record tied to a prescription, stored by sqlite-net under FAIID. It carries the doctor,
 * descriptions, date, status, and change and display flags. PrescriptionID links it to a
 * prescription by value only.
 */
using SQLite;

namespace CynoRex.Services.DataBase.Tables
{
    public class faiprescriptionlist
    {
        /// <summary>
        /// FAIID has no AutoIncrement, so the caller supplies it. A plain insert of an existing
        /// FAIID fails with a constraint error; insert-or-replace overwrites the row instead.
        /// </summary>
        [PrimaryKey]
        public int FAIID { get; set; }
        public int PrescriptionID { get; set; }
        public string ProblemDetails { get; set; }
        public int DoctorId { get; set; }
        public string DoctorName { get; set; }
        public int UserId { get; set; }
        public string FAIDescription { get; set; }
        public string DiagnosisDescription { get; set; }
        public string FAIDate { get; set; }
        public int FAIStatusID { get; set; }
        public string FAIStatusName { get; set; }
        public int createdby { get; set; }
        public int updatedby { get; set; }
        public string LanguageType { get; set; }
        public string RefreshDateTime { get; set; }
        public bool FAIIsDeleted { get; set; }
        public bool FAIIsUpdated { get; set; }

        /// <summary>
        /// These bools have no [Ignore], so they are persisted as 0/1 columns like the other
        /// fields.
        /// </summary>
        public bool FAIDiagonDes { get; set; }
        public bool FAIInvesDes { get; set; }
        public bool FAIStaVisble { get; set; }
    }

}
