// Stands in for the app's backend web API: the state of the medicine area (prescriptions, the
// medicines they and the schedules hold, medicine schedules, the user's own dose timings and the
// doses taken or skipped) and the rule that turns a medicine's start, duration, frequency and
// timings into the doses of a day.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace CynoRexApi
{
    public partial class Store
    {
        public Table<Prescription> Prescriptions { get; } = new Table<Prescription>();
        public Table<Medicine> Medicines { get; } = new Table<Medicine>();
        public Table<Schedule> Schedules { get; } = new Table<Schedule>();
        public Table<UserRxTiming> UserRxTimings { get; } = new Table<UserRxTiming>();
        public Table<Dose> Doses { get; } = new Table<Dose>();

        /// <summary>
        /// When and under what name the user takes a timing of a medicine: a custom timing is the
        /// user's own; a master timing is the user's timing set for it, else the master's time.
        /// </summary>
        public (string Time, string Name) TimingOf(int userId, MedicineTiming timing)
        {
            var own = UserRxTimings.Find(t => t.UserId == userId && (timing.IsCustom ? t.Id == timing.RxTimingId : t.RxTimingId == timing.RxTimingId));
            if (own != null) return (own.Time, own.Name);
            var master = Masters["objRxTimingsMasterList"].AsArray().FirstOrDefault(r => (int)r["RxTimingId"] == timing.RxTimingId);
            return master == null ? ("", "") : ((string)master["RxMasterTime"], (string)master["RxTimingName"]);
        }

        /// <summary>The days a regular medicine is taken: from its start, every period days of its frequency, over its duration.</summary>
        public List<DateTime> DaysOf(Medicine medicine)
        {
            if (medicine.IsSos) return new List<DateTime>();
            int period = Math.Max(1, MasterInt("objMedicineFrequencyMasterList", "MedicineFrequencyId", medicine.MedicineFrequencyId, "MedicineFrequencyPeriod"));
            int days = medicine.Duration * MasterInt("objDurationMasterList", "DurationId", medicine.DurationUomId, "NoOfDays");
            return Enumerable.Range(0, Math.Max(0, days)).Where(d => d % period == 0).Select(d => medicine.StartDate.AddDays(d)).ToList();
        }

        /// <summary>The last day of a regular medicine's course.</summary>
        public DateTime EndOf(Medicine medicine)
        {
            return medicine.StartDate.AddDays(Math.Max(1, medicine.Duration * MasterInt("objDurationMasterList", "DurationId", medicine.DurationUomId, "NoOfDays")) - 1);
        }

        /// <summary>The doses of a medicine on a day, one per timing; each is kept, so it keeps its id and status.</summary>
        public List<Dose> DosesOn(Medicine medicine, DateTime day)
        {
            if (!DaysOf(medicine).Contains(day)) return new List<Dose>();
            lock (Doses)
                return medicine.Timings.Select(t => Doses.Find(d => d.MedicineId == medicine.Id && d.Date == day && d.RxTimingId == t.RxTimingId && d.IsCustom == t.IsCustom)
                    ?? Doses.Add(new Dose { MedicineId = medicine.Id, Date = day, RxTimingId = t.RxTimingId, IsCustom = t.IsCustom })).ToList();
        }

        /// <summary>The int valueKey of the row of listName whose idKey is id; 0 when there is none.</summary>
        public int MasterInt(string listName, string idKey, int id, string valueKey)
        {
            var row = Masters[listName].AsArray().FirstOrDefault(r => (int)r[idKey] == id);
            return row == null ? 0 : (int)row[valueKey];
        }

        /// <summary>A date the client sends as yyyy-MM-dd (or dd-MM-yyyy); null when it is neither.</summary>
        public static DateTime? ParseDate(string text)
        {
            return DateTime.TryParseExact(text, new[] { "yyyy-MM-dd", "dd-MM-yyyy", "yyyy-MM-dd HH:mm:ss", "dd-MM-yyyy HH:mm:ss" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date)
                ? date.Date : null;
        }
    }

    /// <summary>Status ids the client reads: 1 active, 3 discontinued.</summary>
    public static class MedicineStatus
    {
        public const int Active = 1, Discontinued = 3;

        public static string Name(int statusId)
        {
            return statusId == Discontinued ? "Discontinued" : "Active";
        }
    }

    /// <summary>A prescription of a user (the client's MyMedicineId); its medicines are Medicine rows naming it.</summary>
    public class Prescription : Row
    {
        public int UserId { get; set; }
        public int DoctorId { get; set; }
        public string DoctorName { get; set; } = "";
        public string DateOfPrescription { get; set; } = "";
        public string HospitalName { get; set; } = "";
        public string ProblemDetails { get; set; } = "";
        public int StatusId { get; set; } = MedicineStatus.Active;
        public int ReasonId { get; set; }
        public string EndDate { get; set; } = "";
        public bool IsDeleted { get; set; }
    }

    /// <summary>
    /// A medicine of a prescription (MyMedicineId) and of at most one schedule: regular (its id is
    /// the client's MyRxRegularId) or as needed, SOS (its id is MyRxSosId).
    /// </summary>
    public class Medicine : Row
    {
        public int UserId { get; set; }
        public int MyMedicineId { get; set; }
        public int ScheduleId { get; set; }
        public bool IsSos { get; set; }
        public int RxTypeId { get; set; }
        public string MedicineName { get; set; } = "";
        public string PowerValue { get; set; } = "";
        public int PowerUomId { get; set; }
        public string Dosage { get; set; } = "";
        public int DosageuomId { get; set; }
        public int Duration { get; set; }
        public int DurationUomId { get; set; }
        public int MedicineFrequencyId { get; set; }
        public DateTime StartDate { get; set; }
        public string SosText { get; set; } = "";
        public int StatusId { get; set; } = MedicineStatus.Active;
        public int ReasonId { get; set; }
        public string ImageBytes { get; set; } = "";
        public List<MedicineTiming> Timings { get; set; } = new List<MedicineTiming>();

        public int MyRxRegularId => IsSos ? 0 : Id;
        public int MyRxSosId => IsSos ? Id : 0;

        public Medicine Copy()
        {
            return (Medicine)MemberwiseClone();
        }
    }

    /// <summary>A time of day a medicine is taken: a master timing, or one of the user's own when IsCustom.</summary>
    public class MedicineTiming
    {
        public int RxTimingId { get; set; }
        public bool IsCustom { get; set; }
    }

    /// <summary>A medicine schedule of a user, for a prescription (MyMedicineId) or a doctor's advice.</summary>
    public class Schedule : Row
    {
        public int UserId { get; set; }
        public int MyMedicineId { get; set; }
        public string DoctorName { get; set; } = "";
        public string ProblemDetails { get; set; } = "";
        public string CreatedDate { get; set; } = DateTime.Today.ToString("dd-MM-yyyy");
        public int StatusId { get; set; } = MedicineStatus.Active;
        public bool IsDeleted { get; set; }
    }

    /// <summary>A dose time of the user's own ("HH:mm"): a master timing moved (RxTimingId), or a custom one.</summary>
    public class UserRxTiming : Row
    {
        public int UserId { get; set; }
        public int RxTimingId { get; set; }
        public string Time { get; set; } = "";
        public string Name { get; set; } = "";
    }

    /// <summary>One dose of a regular medicine on a day at one of its timings; Status is "", "Taken" or "Skip".</summary>
    public class Dose : Row
    {
        public int MedicineId { get; set; }
        public DateTime Date { get; set; }
        public int RxTimingId { get; set; }
        public bool IsCustom { get; set; }
        public string Status { get; set; } = "";
    }
}
