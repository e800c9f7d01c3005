// Stands in for the app's backend web API: the findings and investigations (job 44) that a doctor
// writes about a user's own reports, prescriptions and medicines (a /standin/ call, as the doctor's
// own app would), and the rows the client reads of them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using CynoRexApi.Endpoints;

namespace CynoRexApi
{
    public partial class Store
    {
        public Table<Finding> Findings { get; } = new Table<Finding>();
        public Table<FindingItem> FindingItems { get; } = new Table<FindingItem>();

        // The lists of the client's DoctorSearchResultAsync that the findings fill; each answer carries all of them.
        public static readonly string[] FindingLists = { "ObjFindingandInvestigationList", "ObjFaIUpdateList", "ObjFaIDeleteList", "ObjFaIReportList",
            "ObjFaIPrescriptionList", "ObjFaIMedicineList", "ObjFaIMedicineTimingsList", "ObjFaIListByReport", "ObjFaIListByPrescription", "ObjFaIListByMedicine",
            "ObjFaIReportUpdateList", "ObjFaIPrescriptionUpdateList", "ObjFaIMedicineUpdateList", "objSearchDoctorsList" };

        /// <summary>An ObjFindingandInvestigationList row, with the id of the item (idName) it is listed for, if any.</summary>
        public JsonObject FindingRow(Finding f, string idName = null, int id = 0)
        {
            var row = JsonSerializer.SerializeToNode(new
            {
                FAIID = f.Id, DoctorId = f.DoctorId, DoctorName = DoctorFullName(f.DoctorId), f.UserId, f.ProblemDetails, f.FAIDescription, f.DiagnosisDescription,
                FAIDate = f.FAIDate.ToString("dd-MM-yyyy"), FAIStatusID = f.StatusId, FAIStatusName = MedicineStatus.Name(f.StatusId), createdby = f.DoctorId,
                updatedby = f.DoctorId, LanguageType = "English", f.RefreshDateTime, FAIIsDeleted = false, FAIIsUpdated = false,
            }).AsObject();
            if (idName != null) row[idName] = id;
            return row;
        }

        /// <summary>The answer listing, under listName, the findings that name the item of kind ("Report", "Prescription", "Medicine").</summary>
        public Dictionary<string, object> FindingsAbout(string kind, int itemId, string listName)
        {
            var named = FindingItems.Where(i => i.Kind == kind && i.ItemId == itemId).Select(i => i.FindingId).ToList();
            return Lists(FindingLists, (listName, Findings.Where(f => named.Contains(f.Id) && !f.IsDeleted).Select(f => FindingRow(f, kind + "ID", itemId)).ToList()));
        }

        /// <summary>The reports, prescriptions and medicines a finding names, with the medicines' timings, as GetFAIRepPreMed answers them.</summary>
        public Dictionary<string, object> FindingItemsOf(int findingId)
        {
            var items = FindingItems.Where(i => i.FindingId == findingId);
            JsonObject Linked(FindingItem item, object row, string flag)
            {
                var linked = JsonSerializer.SerializeToNode(row).AsObject();
                (linked["FAIRepPresMedId"], linked["FAIID"], linked[flag]) = (item.Id, findingId, true);
                return linked;
            }
            var reports = items.Where(i => i.Kind == "Report").Select(i => (i, Reports.Find(r => r.Id == i.ItemId && !r.IsDeleted))).Where(r => r.Item2 != null);
            var prescriptions = items.Where(i => i.Kind == "Prescription").Select(i => (i, Prescriptions.Find(p => p.Id == i.ItemId && !p.IsDeleted))).Where(p => p.Item2 != null);
            var medicines = items.Where(i => i.Kind == "Medicine").Select(i => (i, Medicines.Find(m => m.Id == i.ItemId))).Where(m => m.Item2 != null).ToList();
            var model = MyMedicinePrescriptionEndpoints.MedicinesModel(this, medicines.Select(m => m.Item2).ToList());
            var medicineRows = ((System.Collections.IEnumerable)model["ObjMyRxRegularRxSosList"]).Cast<object>().ToList();
            return Lists(FindingLists,
                ("ObjFaIReportList", reports.Select(r => Linked(r.i, MyReportsEndpoints.ReportRow(this, r.Item2), "IsReport")).ToList()),
                ("ObjFaIPrescriptionList", prescriptions.Select(p => Linked(p.i, MyMedicinePrescriptionEndpoints.PrescriptionRow(this, p.Item2), "IsPrescription")).ToList()),
                ("ObjFaIMedicineList", medicines.Select((m, n) => Linked(m.i, medicineRows[n], "IsMedicine")).ToList()),
                ("ObjFaIMedicineTimingsList", model["ObjMyRxTimingsList"]));
        }
    }

    /// <summary>What a doctor found about a user and the investigations asked for: active (1) until the doctor closes it (4); the doctor may delete it.</summary>
    public class Finding : Row
    {
        public int UserId { get; set; }
        public int DoctorId { get; set; }
        public string ProblemDetails { get; set; } = "";
        public string FAIDescription { get; set; } = "";
        public string DiagnosisDescription { get; set; } = "";
        public DateTime FAIDate { get; set; }
        public int StatusId { get; set; } = MedicineStatus.Active;
        public bool IsDeleted { get; set; }
    }

    /// <summary>A report, prescription (MyMedicineId) or medicine (MyRxRegularId or MyRxSosId) of the user that a finding names.</summary>
    public class FindingItem : Row
    {
        public int FindingId { get; set; }
        public string Kind { get; set; } = "";
        public int ItemId { get; set; }
    }
}
