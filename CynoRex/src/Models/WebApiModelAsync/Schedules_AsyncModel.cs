/*
 * Two plain data classes. SchedulesModel groups interface-typed lists of schedule rows with a
 * success flag and object-typed messages, and Objmedicineschedulelist describes one medicine
 * schedule entry. Neither class contains logic, and every collection and string starts null.
 */
using System;
using System.Collections.Generic;
using Plugin.Connectivity;
using System.Net.Http;
using Plugin.Connectivity.Abstractions;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Plugins.Sqlite;

namespace CynoRex.Models.WebApiModelAsync {
	/// <summary>
	/// The lists are declared as IList, so an array can be assigned, but calling Add on an array
	/// through IList throws NotSupportedException.
	/// </summary>
	public class SchedulesModel {
		public bool IsSuccessful { get; set; }
		public Object ErrorMessage { get; set; }
		public Object SuccessMessage { get; set; }
		public IList<ObjSchedulesList> ObjSchedulesList { get; set; }
		public IList<ObjScheduleDeleteList> ObjScheduleDeleteList { get; set; }
		public IList<ObjScheduleUpdateList> ObjScheduleUpdateList { get; set; }
		public IList<ObjMedicineDetialslist> objMedicineDetialslist { get; set; }
		public IList<Objmedicineschedulelist> objmedicineschedulelist { get; set; }

	}

	public class Objmedicineschedulelist
	{
		public int MedicineScheduleId { get; set; }
		public int Medicinetype { get; set; }
		/// <summary>
		/// Powered and PowerValue are both decimal, with PowerUomId and PowerUOMName beside them.
		/// Nothing here relates the four fields.
		/// </summary>
		public decimal Powered { get; set; }
		public Decimal Dosage { get; set; }
		public int DosageuomId { get; set; }
		public string MedicineName { get; set; }
		/// <summary>
		/// The date and time are separate strings, so combining them into a point in time needs
		/// parsing.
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
		/// <summary>
		/// Medicinetype and MedicinetypeId are separate ints, and setting one does not change the
		/// other.
		/// </summary>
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
		/// <summary>
		/// The thumbnail is a string here rather than a byte array.
		/// </summary>
		public string MedicineThumbNailBytes { get; set; }
		public string MedicineImageURL { get; set; }
		public int StatusID { get; set; }
		public string MedicineStatusname { get; set; }
		public int PrescriptionId { get; set; }
	}
}
