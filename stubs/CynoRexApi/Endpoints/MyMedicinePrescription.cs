// Stands in for the app's backend web API: the MyMedicinePrescription/ endpoints of medicine
// schedules, their medicines and doses and the user's own dose timings (jobs 34-37), with the
// prescriptions that schedules and medicines rest on and their attachments (jobs 31-33).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Routing;

namespace CynoRexApi.Endpoints
{
    public static class MyMedicinePrescriptionEndpoints
    {
        // The lists of the client's response models; each answer carries all of them, [] unless filled.
        public static readonly string[] PrescriptionLists = { "ObjMyMedicinePrescriptionList", "ObjMyPrescriptionAttachmentsList", "objPreAttachmentDeleteList",
            "objMyPrescriptionUpdateList", "objMyPrescriptionDeleteList", "ObjMyPreAttachmentDeleteList", "ObjMyRxRegularList", "ObjMyRxTimingsList", "objMyRxSosList",
            "objmedicineschedulelist", "objReferenceTimingsList", "objUserRxTimingsList", "ObjMyPrescAttachmentsList", "ObjMyRxRegularRxSosList", "objRemovePrescriptionList" };
        static readonly string[] MedicineLists = { "ObjMyMedicinePrescriptionList", "ObjMyRxRegularList", "ObjMyRxTimingsList", "objMyRxSosList", "objmedicineschedulelist",
            "objReferenceTimingsList", "ObjMyRxRegularRxSosList", "ObjMyPrescriptionAttachmentsList", "objRemovePrescriptionList", "objRxRegularSosDeleteList",
            "objRxRegularSosUpdateList", "objRxRegSosTimingDeleteList", "objRxRegSosTimingUpdateList" };
        static readonly string[] ScheduleLists = { "ObjSchedulesList", "ObjScheduleDeleteList", "ObjScheduleUpdateList", "objMedicineDetialslist", "objmedicineschedulelist" };

        public static void Map(RouteGroupBuilder api, Store store)
        {
            const string P = "MyMedicinePrescription/";

            // MyMedicineId 0 adds a prescription; another id changes that prescription of the user. Posted attachments are added to it.
            api.MapPost(P + "SaveMyPrescriptionInMedicinePrescription", (JsonObject body) =>
            {
                int userId = body.Int("UserId");
                if (store.Users.Find(u => u.Id == userId) == null) return Json.Fail("User not found");
                var date = Store.ParseDate(body.Text("DateOfPrescription"));
                if (date == null) return Json.Fail("Please select date of prescription");
                var prescription = body.Int("MyMedicineId") == 0 ? store.Prescriptions.Add(new Prescription { UserId = userId })
                    : store.Prescriptions.Find(p => p.Id == body.Int("MyMedicineId") && p.UserId == userId && !p.IsDeleted);
                if (prescription == null) return Json.Fail("Prescription not found");
                prescription.DoctorId = body.Int("DoctorID");
                prescription.DoctorName = body.Text("DoctorName") == "" ? store.DoctorFullName(prescription.DoctorId) : body.Text("DoctorName");
                prescription.DateOfPrescription = date.Value.ToString("dd-MM-yyyy");
                prescription.HospitalName = body.Text("HospitalName");
                prescription.ProblemDetails = body.Text("ProblemDetails") + body.Text("Remarks");
                prescription.Touch();
                store.AddPhotos(body, "objMyPrescriptionAttachmentsList", userId, 0, prescription.Id);
                return Json.Ok("Prescription Saved Successfully", prescription.Id);
            });

            api.MapPost(P + "GetMyMedicinePrescription", (JsonObject body) =>
            {
                var mine = store.Prescriptions.Where(p => p.UserId == body.Int("UserId"));
                return Model(PrescriptionLists, ("ObjMyMedicinePrescriptionList", mine.Where(p => !p.IsDeleted).Select(p => PrescriptionRow(store, p))),
                    ("objMyPrescriptionDeleteList", mine.Where(p => p.IsDeleted).Select(p => new
                    {
                        MyMedicineId = p.Id, PreIsDeleted = true, PreIsUpdated = false, StatusID = p.StatusId, PrescriptionStatusName = MedicineStatus.Name(p.StatusId),
                    })),
                    ("ObjMyPrescriptionAttachmentsList", store.Photos.Where(a => mine.Any(p => p.Id == a.PrescriptionId && !p.IsDeleted)).Select(a => new
                    {
                        PrescriptionAttachmentID = a.Id, MyMedicineID = a.PrescriptionId, a.UserId, PrescriptionThumbNailBytes = store.Thumbnail(a), PrescriptionImagename = a.FileName,
                        CreatedBy = a.UserId, UpdatedBy = a.UserId, LanguageType = "English", a.RefreshDateTime, a.Caption, Flag = true, PreIsDeleted = false,
                    })));
            });

            api.MapPost(P + "DeletePrescription", (JsonObject body) =>
            {
                var prescription = store.Prescriptions.Find(p => p.Id == body.Int("MyMedicineID") && !p.IsDeleted);
                if (prescription == null) return Json.Fail("Prescription not found");
                prescription.IsDeleted = true;
                prescription.Touch();
                store.Photos.Remove(a => a.PrescriptionId == prescription.Id);
                return Json.Ok("Prescription Deleted Successfully");
            });

            // A schedule for a prescription takes in the prescription's medicines that no schedule holds yet.
            api.MapPost(P + "SaveSchedules", (JsonObject body) =>
            {
                int userId = body.Int("UserId"), prescriptionId = body.Int("MyMedicineId");
                if (store.Users.Find(u => u.Id == userId) == null) return Json.Fail("User not found");
                var prescription = store.Prescriptions.Find(p => p.Id == prescriptionId && p.UserId == userId && !p.IsDeleted);
                if (prescriptionId != 0 && prescription?.StatusId != MedicineStatus.Active) return Json.Fail("Please select an active prescription");
                string doctor = body.Text("DoctorName") != "" ? body.Text("DoctorName") : prescription?.DoctorName ?? "";
                if (prescription == null && doctor == "") return Json.Fail("Please Enter DoctorName");
                var schedule = body.Int("ScheduleId") == 0 ? store.Schedules.Add(new Schedule { UserId = userId })
                    : store.Schedules.Find(s => s.Id == body.Int("ScheduleId") && s.UserId == userId && !s.IsDeleted);
                if (schedule == null) return Json.Fail("Schedule not found");
                schedule.MyMedicineId = prescriptionId;
                schedule.DoctorName = doctor;
                schedule.ProblemDetails = body.Text("ProblemDetails");
                schedule.Touch();
                foreach (var medicine in store.Medicines.Where(m => prescriptionId != 0 && m.MyMedicineId == prescriptionId && m.ScheduleId == 0))
                {
                    medicine.ScheduleId = schedule.Id;
                    medicine.Touch();
                }
                return Json.Ok("Schedule Saved Successfully", schedule.Id);
            });

            api.MapPost(P + "GetSchedulesList", (JsonObject body) =>
            {
                var mine = store.Schedules.Where(s => s.UserId == body.Int("UserId"));
                Func<Schedule, object> change = s => new
                {
                    s.UserId, ScheduleId = s.Id, SchedIsUpdated = !s.IsDeleted, SchedISDeleted = s.IsDeleted, ActiveStatus = s.StatusId, StatusName = MedicineStatus.Name(s.StatusId),
                };
                return Model(ScheduleLists, ("ObjSchedulesList", mine.Where(s => !s.IsDeleted).Select(s => ScheduleRow(store, s))),
                    ("ObjScheduleDeleteList", mine.Where(s => s.IsDeleted).Select(change)),
                    ("ObjScheduleUpdateList", mine.Where(s => !s.IsDeleted && s.StatusId != MedicineStatus.Active).Select(change)));
            });

            api.MapPost(P + "SaveMedicinebyScheduleID", (JsonObject body) =>
            {
                var schedule = store.Schedules.Find(s => s.Id == body.Int("ScheduleId") && !s.IsDeleted);
                if (schedule == null) return Json.Fail("Schedule not found");
                if (schedule.StatusId != MedicineStatus.Active) return Json.Fail("The schedule is discontinued");
                return SaveMedicines(store, body, schedule.MyMedicineId, schedule.Id);
            });

            api.MapPost(P + "SaveMyMedicinesInMedicinePrescription", (JsonObject body) =>
            {
                var prescription = store.Prescriptions.Find(p => p.Id == body.Int("MyMedicineId") && !p.IsDeleted);
                return prescription == null ? Json.Fail("Prescription not found") : SaveMedicines(store, body, prescription.Id, 0);
            });

            api.MapPost(P + "UpdateMyMedicinesAndPrescriptionsInMedicinePrescription", (JsonObject body) =>
            {
                var edits = Items(body, "objMyRxRegularRxSosList").Select(item => (item, medicine: FindMedicine(store, item.Int("MyRxRegularId"), item.Int("MyRxSosId")))).ToList();
                if (edits.Count == 0 || edits.Any(e => e.medicine == null)) return Json.Fail("Medicine not found");
                string error = edits.Select(e => Read(store, e.medicine.Copy(), e.item)).FirstOrDefault(m => m != "");
                if (error != null) return Json.Fail(error);
                foreach (var (item, medicine) in edits)
                {
                    Read(store, medicine, item);
                    medicine.Touch();
                }
                return Json.Ok("Medicine Updated Successfully", edits[0].medicine.Id);
            });

            api.MapPost(P + "UpdateMyRxRegular", (JsonObject body) =>
            {
                var medicine = FindMedicine(store, body.Int("MyRxRegularId"), body.Int("MyRxSosId"));
                if (medicine == null) return Json.Fail("Medicine not found");
                if (body.Text("MedicineImageBytes") == "") return Json.Fail("Please select a photo");
                medicine.ImageBytes = body.Text("MedicineImageBytes");
                medicine.Touch();
                return Json.Ok("Medicine Picture Updated Successfully", medicine.Id);
            });

            api.MapPost(P + "GetMedicinesByScheduleID", (JsonObject body) =>
            {
                var schedule = store.Schedules.Find(s => s.Id == body.Int("ScheduleId"));
                return schedule == null ? Model(MedicineLists, "Schedule not found") : MedicinesModel(store, store.Medicines.Where(m => m.ScheduleId == schedule.Id));
            });

            api.MapPost(P + "GetMyRxAndSosInfoById", (JsonObject body) =>
            {
                var prescription = store.Prescriptions.Find(p => p.Id == body.Int("MyMedicineId"));
                return prescription == null ? Model(MedicineLists, "Prescription not found") : MedicinesModel(store, store.Medicines.Where(m => m.MyMedicineId == prescription.Id));
            });

            api.MapPost(P + "GetMyMedicinesByMyMedPrescriptionID", (JsonObject body) =>
            {
                var prescription = store.Prescriptions.Find(p => p.Id == body.Int("MyMedicineId"));
                return prescription == null ? Model(PrescriptionLists, "Prescription not found")
                    : MedicinesModel(store, store.Medicines.Where(m => m.MyMedicineId == prescription.Id), PrescriptionLists);
            });

            // The findings that name the medicine, its MyRxRegularId sent as MyMedicineId (job 44).
            api.MapPost(P + "GetFAIByMedicineId", (JsonObject body) => store.FindingsAbout("Medicine", body.Int("MyMedicineId"), "ObjFaIListByMedicine"));

            api.MapPost(P + "DeleteMedicine", (JsonObject body) =>
            {
                var medicine = FindMedicine(store, body.Int("MyRxRegularID"), body.Int("MyRxSOSID"));
                if (medicine == null) return Json.Fail("Medicine not found");
                store.Medicines.Remove(m => m.Id == medicine.Id);
                store.Doses.Remove(d => d.MedicineId == medicine.Id);
                return Json.Ok("Deleted Successfully");
            });

            api.MapPost(P + "DiscontinueMedicine", (JsonObject body) =>
            {
                var medicine = FindMedicine(store, body.Int("MyRxRegularID"), body.Int("MyRxSOSID"));
                if (medicine == null) return Json.Fail("Medicine not found");
                if (!IsReason(store, body.Int("ReasonID"))) return Json.Fail("Please select reason");
                if (medicine.StatusId == MedicineStatus.Discontinued) return Json.Fail("Medicine is already discontinued");
                Discontinue(medicine, body.Int("ReasonID"));
                return Json.Ok("Discontinued Successfully");
            });

            api.MapPost(P + "Discontinueprescription", (JsonObject body) =>
            {
                var prescription = store.Prescriptions.Find(p => p.Id == body.Int("MyMedicineID") && !p.IsDeleted);
                if (prescription == null) return Json.Fail("Prescription not found");
                if (!IsReason(store, body.Int("ReasonID"))) return Json.Fail("Please select reason");
                if (prescription.StatusId == MedicineStatus.Discontinued) return Json.Fail("Prescription is already discontinued");
                prescription.StatusId = MedicineStatus.Discontinued;
                prescription.ReasonId = body.Int("ReasonID");
                prescription.EndDate = DateTime.Today.AddDays(-1).ToString("dd-MM-yyyy");
                prescription.Touch();
                foreach (var medicine in store.Medicines.Where(m => m.MyMedicineId == prescription.Id && m.StatusId == MedicineStatus.Active))
                    Discontinue(medicine, prescription.ReasonId);
                return Json.Ok("Prescription Discontinued Successfully");
            });

            api.MapPost(P + "DiscontinueSchedulesbyScheduleID", (JsonObject body) =>
            {
                var schedule = store.Schedules.Find(s => s.Id == body.Int("ScheduleID") && !s.IsDeleted);
                if (schedule == null) return Json.Fail("Schedule not found");
                if (schedule.StatusId == MedicineStatus.Discontinued) return Json.Fail("Schedule is already discontinued");
                schedule.StatusId = MedicineStatus.Discontinued;
                schedule.Touch();
                foreach (var medicine in store.Medicines.Where(m => m.ScheduleId == schedule.Id && m.StatusId == MedicineStatus.Active))
                    Discontinue(medicine, medicine.ReasonId);
                return Json.Ok("Discontinued Successfully");
            });

            // The schedule's medicines go with it, but those of its prescription stay with the prescription.
            api.MapPost(P + "DeleteSchedulesbyScheduleID", (JsonObject body) =>
            {
                var schedule = store.Schedules.Find(s => s.Id == body.Int("ScheduleID") && !s.IsDeleted);
                if (schedule == null) return Json.Fail("Schedule not found");
                schedule.IsDeleted = true;
                schedule.Touch();
                var medicines = store.Medicines.Where(m => m.ScheduleId == schedule.Id);
                store.Doses.Remove(d => medicines.Any(m => m.Id == d.MedicineId));
                store.Medicines.Remove(m => m.ScheduleId == schedule.Id && m.MyMedicineId == 0);
                foreach (var medicine in medicines)
                    medicine.ScheduleId = 0;
                return Json.Ok("Schedules Deleted Successfully");
            });

            // The doses of the user's scheduled medicines on MedicineScheduleDate (yyyy-MM-dd), or on every day when none is sent.
            api.MapPost(P + "GetMedicineSchedule", (JsonObject body) =>
            {
                var day = Store.ParseDate(body.Text("MedicineScheduleDate"));
                var doses = Scheduled(store, body.Int("UserId"), m => true)
                    .SelectMany(m => (day == null ? store.DaysOf(m) : new List<DateTime> { day.Value }).SelectMany(d => store.DosesOn(m, d)).Select(d => DoseRow(store, m, d)));
                return Model(ScheduleLists, ("objmedicineschedulelist", doses.ToList()));
            });

            api.MapPost(P + "UpdateAllMedicineScheduleStatusAsTaken", (JsonObject body) =>
            {
                var day = Store.ParseDate(body.Text("MedicineScheduleDate"));
                if (day > DateTime.Today) return Json.Fail("Medicines of a later day cannot be taken yet");
                var doses = day == null ? new List<Dose>() : Scheduled(store, body.Int("UserId"), m => m.StatusId == MedicineStatus.Active).SelectMany(m => store.DosesOn(m, day.Value)).ToList();
                if (doses.Count == 0) return Json.Fail("No medicines are scheduled on this day");
                return SetStatus(doses.Where(d => d.Status != "Skip"), "Taken") ? Json.Ok("Taken All") : Json.Fail("The medicines of this day are skipped");
            });

            api.MapPost(P + "SkipScheduledMedicine", (JsonObject body) =>
            {
                var day = Store.ParseDate(body.Text("MedicineScheduleDate"));
                var medicine = FindMedicine(store, body.Int("MyRxRegularId"), 0);
                var doses = day == null || medicine?.StatusId != MedicineStatus.Active || medicine.ScheduleId == 0 ? new List<Dose>() : store.DosesOn(medicine, day.Value);
                if (doses.Count == 0) return Json.Fail("The medicine is not scheduled on this day");
                return SetStatus(doses.Where(d => d.Status != "Taken"), "Skip") ? Json.Ok("Skipped") : Json.Fail("The medicine is already taken");
            });

            api.MapPost(P + "GetUserRxTimings", (JsonObject body) =>
            {
                return Model(PrescriptionLists, ("objUserRxTimingsList", store.UserRxTimings.Where(t => t.UserId == body.Int("UserID")).Select(t => new
                {
                    UserRxTimingsID = t.Id, UserID = t.UserId, RxTimingID = t.RxTimingId, UserRxTiming = t.Time, UserRxTimingName = t.Name, IsCustom = true,
                    RxTimingName = store.MasterName("objRxTimingsMasterList", "RxTimingId", t.RxTimingId, "RxTimingName"),
                    CreatedBy = t.UserId, UpdatedBy = t.UserId, t.RefreshDateTime, LanguageType = "English",
                })));
            });

            // A timing with UserRxTimingsID is the user's own one edited; else it moves the master timing
            // RxTimingID (again, if the user moved it before) or, with none, adds a custom one.
            api.MapPost(P + "UpdateMedicineSchedule", (JsonObject body) =>
            {
                var items = Items(body, "objUpdateMedicineSchedulesList").ToList();
                if (items.Count == 0) return Json.Fail("Please select Timings");
                int savedId = 0;
                foreach (var item in items)
                {
                    int userId = item.Int("UserID"), rxTimingId = item.Int("RxTimingID");
                    if (store.Users.Find(u => u.Id == userId) == null) return Json.Fail("User not found");
                    if (item.Text("UserRxTimingName") == "") return Json.Fail("Please enter Name");
                    if (!TimeSpan.TryParse(item.Text("UserRxTiming"), CultureInfo.InvariantCulture, out var time)) return Json.Fail("Please select Timings");
                    var timing = item.Int("UserRxTimingsID") > 0 ? store.UserRxTimings.Find(t => t.Id == item.Int("UserRxTimingsID") && t.UserId == userId)
                        : store.UserRxTimings.Find(t => t.UserId == userId && rxTimingId > 0 && t.RxTimingId == rxTimingId) ?? store.UserRxTimings.Add(new UserRxTiming { UserId = userId, RxTimingId = rxTimingId });
                    if (timing == null) return Json.Fail("Timing not found");
                    timing.Name = item.Text("UserRxTimingName");
                    timing.Time = time.ToString(@"hh\:mm");
                    timing.Touch();
                    savedId = timing.Id;
                }
                return Json.Ok("Timings Saved Successfully", savedId);
            });
        }

        /// <summary>Adds the medicines posted in objMyRxRegularRxSosList to a prescription and a schedule; none when one is wrong.</summary>
        static object SaveMedicines(Store store, JsonObject body, int prescriptionId, int scheduleId)
        {
            var medicines = Items(body, "objMyRxRegularRxSosList").Select(item => (item, medicine: new Medicine { UserId = item.Int("UserId"), MyMedicineId = prescriptionId, ScheduleId = scheduleId })).ToList();
            if (medicines.Count == 0) return Json.Fail("Please add medicine");
            if (medicines.Any(m => store.Users.Find(u => u.Id == m.medicine.UserId) == null)) return Json.Fail("User not found");
            string error = medicines.Select(m => Read(store, m.medicine, m.item)).FirstOrDefault(e => e != "");
            if (error != null) return Json.Fail(error);
            return Json.Ok("Medicine Saved Successfully", medicines.Select(m => store.Medicines.Add(m.medicine).Id).Last());
        }

        /// <summary>Takes a posted medicine into medicine; the rule it breaks, or "".</summary>
        static string Read(Store store, Medicine medicine, JsonObject item)
        {
            medicine.IsSos = item.Text("IsSos").Equals("true", StringComparison.OrdinalIgnoreCase);
            medicine.RxTypeId = item.Int("RxTypeId");
            medicine.MedicineName = item.Text("MedicineName");
            medicine.PowerValue = item.Text("PowerValue");
            medicine.PowerUomId = item.Int("PowerUomId");
            medicine.Dosage = item.Text("Dosage");
            medicine.DosageuomId = item.Int("DosageuomId");
            medicine.Duration = item.Int("Duration");
            medicine.DurationUomId = item.Int("DurationUomId");
            medicine.MedicineFrequencyId = item.Int("MedicineFrequencyId");
            medicine.SosText = item.Text("SosText");
            if (item.Text("ByteStream") != "") medicine.ImageBytes = item.Text("ByteStream");
            var start = Store.ParseDate(item.Text("MedicineStartDate"));
            medicine.StartDate = start ?? DateTime.Today;
            medicine.Timings = Items(item, "objMyRxTimingsList").Select(t => new MedicineTiming
            {
                RxTimingId = t.Int("RxTimingId"), IsCustom = t.Text("IsCustom").Equals("true", StringComparison.OrdinalIgnoreCase),
            }).ToList();
            if (store.MasterName("objRxTypeMasterList", "RxTypeId", medicine.RxTypeId, "RxTypeName") == "") return "Please select type of medicine";
            if (medicine.MedicineName == "") return "Please enter medicine name";
            if (medicine.IsSos) return "";
            if (start == null) return "Please select Medicine Start Date";
            if (medicine.Duration <= 0) return "Please enter duration";
            if (store.MasterInt("objDurationMasterList", "DurationId", medicine.DurationUomId, "NoOfDays") == 0) return "Please select duration unit";
            if (store.MasterInt("objMedicineFrequencyMasterList", "MedicineFrequencyId", medicine.MedicineFrequencyId, "MedicineFrequencyPeriod") == 0) return "Please select medicine frequency";
            if (medicine.Timings.Count == 0 || medicine.Timings.Any(t => store.TimingOf(medicine.UserId, t).Time == "")) return "Please select timings";
            return "";
        }

        static Medicine FindMedicine(Store store, int myRxRegularId, int myRxSosId)
        {
            return store.Medicines.Find(m => myRxRegularId > 0 ? m.MyRxRegularId == myRxRegularId : myRxSosId > 0 && m.MyRxSosId == myRxSosId);
        }

        /// <summary>The user's medicines that a schedule holds and that are taken at set times.</summary>
        static List<Medicine> Scheduled(Store store, int userId, Func<Medicine, bool> match)
        {
            return store.Medicines.Where(m => m.UserId == userId && m.ScheduleId > 0 && !m.IsSos && match(m));
        }

        static bool IsReason(Store store, int reasonId)
        {
            return store.MasterName("objReasonMasterList", "ReasonID", reasonId, "ReasonName") != "";
        }

        static void Discontinue(Medicine medicine, int reasonId)
        {
            medicine.StatusId = MedicineStatus.Discontinued;
            medicine.ReasonId = reasonId;
            medicine.Touch();
        }

        /// <summary>Gives the doses status; false when there were none to give it.</summary>
        static bool SetStatus(IEnumerable<Dose> doses, string status)
        {
            var changed = doses.ToList();
            foreach (var dose in changed)
            {
                dose.Status = status;
                dose.Touch();
            }
            return changed.Count > 0;
        }

        static IEnumerable<JsonObject> Items(JsonObject body, string name)
        {
            var list = body.FirstOrDefault(p => string.Equals(p.Key, name, StringComparison.OrdinalIgnoreCase)).Value as JsonArray;
            return list == null ? Enumerable.Empty<JsonObject>() : list.OfType<JsonObject>();
        }

        /// <summary>The envelope with every list of a client model, [] unless given.</summary>
        static Dictionary<string, object> Model(string[] listNames, params (string Name, object Items)[] lists)
        {
            var model = (Dictionary<string, object>)Json.List(listNames[0], Array.Empty<object>());
            foreach (var name in listNames) model[name] = Array.Empty<object>();
            foreach (var (name, items) in lists) model[name] = items;
            return model;
        }

        static Dictionary<string, object> Model(string[] listNames, string error)
        {
            var model = Model(listNames);
            model["IsSuccessful"] = false;
            model["SuccessMessage"] = "";
            model["ErrorMessage"] = error;
            return model;
        }

        public static object PrescriptionRow(Store store, Prescription p)
        {
            var user = store.Users.Find(u => u.Id == p.UserId);
            return new
            {
                p.UserId, DoctorID = p.DoctorId, p.DateOfPrescription, p.HospitalName, UpdatedBy = p.UserId, LanguageType = "English", p.RefreshDateTime,
                MyMedicineId = p.Id, DoctorFullName = p.DoctorName, PrescriptionEndDate = p.EndDate, p.ProblemDetails, IsPharmacyResponded = false,
                StatusID = p.StatusId, PrescriptionStatusName = MedicineStatus.Name(p.StatusId), StatusDatetime = p.RefreshDateTime,
                objMyPrescriptionAttachmentsList = Array.Empty<object>(), objMyRxRegularRxSosList = Array.Empty<object>(), ObjUserDoctorList = Array.Empty<object>(),
                Caption = "", CountryID = user?.CountryID ?? 0, CountryName = store.MasterName("objCountryCodeList", "CountryID", user?.CountryID ?? 0, "CountryName"),
                CountryCode = store.MasterName("objCountryCodeList", "CountryID", user?.CountryID ?? 0, "CountryCodes"),
                DiscontinuedReason = store.MasterName("objReasonMasterList", "ReasonID", p.ReasonId, "ReasonName"), LastOrderedDate = "",
                PreIsDeleted = false, PreIsUpdated = false,
            };
        }

        /// <summary>A schedule runs from the first start to the last end of its regular medicines ("" while it has none).</summary>
        static object ScheduleRow(Store store, Schedule s)
        {
            var regular = store.Medicines.Where(m => m.ScheduleId == s.Id && !m.IsSos);
            return new
            {
                ScheduleId = s.Id, s.MyMedicineId, s.UserId, s.DoctorName, s.ProblemDetails, s.CreatedDate, CreatedBy = s.UserId, UpdatedBy = s.UserId,
                LastUpdatedDate = s.RefreshDateTime, LanguageType = "English", Flag = true,
                StartDate = regular.Count == 0 ? "" : regular.Min(m => m.StartDate).ToString("dd-MM-yyyy"),
                EndDate = regular.Count == 0 ? "" : regular.Max(m => store.EndOf(m)).ToString("dd-MM-yyyy"),
                s.RefreshDateTime, StatusID = s.StatusId, MedicineStatusname = MedicineStatus.Name(s.StatusId), SchedIsUpdated = false, SchedISDeleted = false,
            };
        }

        /// <summary>The medicines with their timings, as RxandSosPrescforMed (or, with its list names, GetMyMedicinesPrescriptionListModel) carries them.</summary>
        public static Dictionary<string, object> MedicinesModel(Store store, List<Medicine> medicines, string[] listNames = null)
        {
            var timings = medicines.SelectMany(m => m.Timings.Select((t, i) => new
            {
                RxTime = store.TimingOf(m.UserId, t).Time, MyRxTimingsId = m.Id * 100 + i + 1, t.RxTimingId, RxTimingName = store.TimingOf(m.UserId, t).Name,
                m.MyRxRegularId, m.MyMedicineId, m.UserId, CreatedBy = m.UserId, UpdatedBy = m.UserId, m.RefreshDateTime, Timings = "", m.ScheduleId,
            }));
            return Model(listNames ?? MedicineLists, ("ObjMyRxTimingsList", timings.ToList()), ("ObjMyRxRegularRxSosList", medicines.Select(m => new
            {
                m.MyMedicineId, m.UserId, ModeOfType = m.IsSos ? "RxSos" : "RxRegular", m.RxTypeId, MedicineProductId = 0, m.MedicineName,
                PowerValue = m.PowerValue == "" ? "0.00" : m.PowerValue, m.PowerUomId, PowerUomName = store.MasterName("objPowerUomMaster", "PowerUomID", m.PowerUomId, "PowerUomName"),
                Dosage = m.Dosage == "" ? "0.00" : m.Dosage, m.DosageuomId, m.Duration,
                DurationUomName = store.MasterName("objDurationMasterList", "DurationId", m.DurationUomId, "DurationName"), m.DurationUomId, m.MedicineFrequencyId,
                MedicineFrequencyName = store.MasterName("objMedicineFrequencyMasterList", "MedicineFrequencyId", m.MedicineFrequencyId, "MedicineFrequencyName"),
                CreatedBy = m.UserId, UpdatedBy = m.UserId, LanguageType = "English", m.RefreshDateTime,
                RxTypeName = store.MasterName("objRxTypeMasterList", "RxTypeId", m.RxTypeId, "RxTypeName"),
                RxTypeSymbol = store.MasterName("objRxTypeMasterList", "RxTypeId", m.RxTypeId, "RxTypeSymbol"),
                DosageUOMname = store.MasterName("objDosageUomMasterList", "DosageuomId", m.DosageuomId, "DosageuomName"),
                MedicineStartDate = m.StartDate.ToString("dd-MM-yyyy"), MedicineEndDate = m.IsSos ? "" : store.EndOf(m).ToString("dd-MM-yyyy"),
                m.IsSos, m.MyRxRegularId, m.MyRxSosId, m.SosText, StatusID = m.StatusId, MedicineStatusname = MedicineStatus.Name(m.StatusId), StatusDateTime = m.RefreshDateTime,
                MedicineImageName = "", MedicinePhotoThumbnailBytes = m.ImageBytes, ReasonID = m.ReasonId,
                ReasonName = store.MasterName("objReasonMasterList", "ReasonID", m.ReasonId, "ReasonName"), EntityTypeID = 0, IsCustom = 0, m.ScheduleId,
            }).ToList()));
        }

        /// <summary>An Objmedicineschedulelist row: MyMedicineId carries the schedule and PrescriptionId the prescription, as the client reads them.</summary>
        static object DoseRow(Store store, Medicine m, Dose d)
        {
            var (time, name) = store.TimingOf(m.UserId, new MedicineTiming { RxTimingId = d.RxTimingId, IsCustom = d.IsCustom });
            decimal power = decimal.TryParse(m.PowerValue, NumberStyles.Number, CultureInfo.InvariantCulture, out var p) ? p : 0;
            return new
            {
                MedicineScheduleId = d.Id, Medicinetype = m.RxTypeId, Powered = power, Dosage = decimal.TryParse(m.Dosage, NumberStyles.Number, CultureInfo.InvariantCulture, out var dosage) ? dosage : 0,
                m.DosageuomId, m.MedicineName, MedicineScheduleDate = d.Date.ToString("dd-MM-yyyy"), PowerValue = power, m.PowerUomId, MedicineScheduleTime = time,
                MyMedicineId = m.ScheduleId, m.UserId, MyRxRegularId = m.Id, d.RxTimingId, CreatedBy = m.UserId, UpdatedBy = m.UserId, MedicinetypeId = m.RxTypeId,
                DosageUOMname = store.MasterName("objDosageUomMasterList", "DosageuomId", m.DosageuomId, "DosageuomName"), RxTimingName = name,
                RxTypeName = store.MasterName("objRxTypeMasterList", "RxTypeId", m.RxTypeId, "RxTypeName"),
                RxTypeSymbol = store.MasterName("objRxTypeMasterList", "RxTypeId", m.RxTypeId, "RxTypeSymbol"),
                MedicineTypeName = store.MasterName("objRxTypeMasterList", "RxTypeId", m.RxTypeId, "RxTypeName"), LanguageType = "English", d.RefreshDateTime,
                PowerUOMName = store.MasterName("objPowerUomMaster", "PowerUomID", m.PowerUomId, "PowerUomName"), MedicineStatus = d.Status,
                MedicineStatusDateTime = d.Date.ToString("yyyy-MM-dd ") + time, MedicineImagename = "", MedicineThumbNailBytes = m.ImageBytes, MedicineImageURL = "",
                StatusID = m.StatusId, MedicineStatusname = MedicineStatus.Name(m.StatusId), PrescriptionId = m.MyMedicineId,
            };
        }
    }
}
