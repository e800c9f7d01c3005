/*
 * Has the same columns as faiprescriptionlist except ReportID in place of PrescriptionID. As a
 * separate class it maps to its own table, so the same FAIID value can exist in both tables.
 */
using SQLite;

namespace CynoRex.Services.DataBase.Tables
{
    public class faireportlist
    {
        /// <summary>
        /// Caller-supplied key; a plain insert of a duplicate FAIID fails with a constraint error.
        /// </summary>
        [PrimaryKey]
        public int FAIID { get; set; }
        public int ReportID { get; set; }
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

        public bool FAIDiagonDes { get; set; }
        public bool FAIInvesDes { get; set; }
        public bool FAIStaVisble { get; set; }
    }
}
