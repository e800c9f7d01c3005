/*
 * Maps a medicine schedule to a sqlite-net table keyed by ScheduleId, with doctor and problem
 * text, start and end dates as strings, a status ID and name, and update and delete flags.
 */
using SQLite;

namespace CynoRex.Services.DataBase.Tables
{
	public class scheduleslist
	{
		[PrimaryKey]
		public int ScheduleId { get; set; }

		public int MyMedicineId { get; set; }

		/// <summary>
		/// UserId is not unique, so one user can own many schedule rows.
		/// </summary>
		public int UserId { get; set; }

		public string DoctorName { get; set; }

		public string ProblemDetails { get; set; }

		public string CreatedDate { get; set; }

		public int CreatedBy { get; set; }

		public int UpdatedBy { get; set; }

		public string LastUpdatedDate { get; set; }

		public string LanguageType { get; set; }

		public bool Flag { get; set; }

		public string StartDate { get; set; }

		public string EndDate { get; set; }

		public string SchEndDate { get; set; }

		public string RefreshDateTime { get; set; }

		public int StatusID { get; set; }

		public string MedicineStatusname { get; set; }

		public bool ActionBar { get; set; }

		/// <summary>
		/// SchedIsUpdated and SchedISDeleted are plain bool columns stored as 0 or 1.
		/// </summary>
		public bool SchedIsUpdated { get; set; }

		public bool SchedISDeleted { get; set; }
	}
}
