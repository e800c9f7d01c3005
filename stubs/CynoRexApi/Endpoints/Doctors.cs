// Stands in for the app's backend web API: the Doctors/ endpoint of report photos (jobs 28 and 30):
// the photos of one report, for its owner or whoever it was forwarded to; and the user's findings and
// investigations (job 44), with the reports, prescriptions and medicines each names.
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Routing;

namespace CynoRexApi.Endpoints
{
    public static class DoctorsEndpoints
    {
        public static void Map(RouteGroupBuilder api, Store store)
        {
            api.MapPost("Doctors/GetPatientReportPhotos", (JsonObject body) =>
            {
                var report = store.Reports.Where(r => r.Id == body.Int("ReportID") && !r.IsDeleted);
                return Store.Lists(MyReportsEndpoints.ReportLists, ("ObjPatientReportPhotosList", MyReportsEndpoints.PhotoRows(store, report)));
            });

            // The user's findings of the status asked for (1 active, 4 closed), the others' status to update, and those deleted.
            api.MapPost("Doctors/GetFindingandInvestigation", (JsonObject body) =>
            {
                var mine = store.Findings.Where(f => f.UserId == body.Int("UserId") && !f.IsDeleted);
                return Store.Lists(Store.FindingLists, ("ObjFindingandInvestigationList", mine.Where(f => f.StatusId == body.Int("FAIStatusID")).Select(f => store.FindingRow(f)).ToList()),
                    ("ObjFaIUpdateList", mine.Where(f => f.StatusId != body.Int("FAIStatusID")).Select(f => new { FAIID = f.Id, FAIStatusID = f.StatusId, FAIStatusName = MedicineStatus.Name(f.StatusId) }).ToList()),
                    ("ObjFaIDeleteList", store.Findings.Where(f => f.UserId == body.Int("UserId") && f.IsDeleted).Select(f => new { FAIID = f.Id }).ToList()));
            });

            api.MapPost("Doctors/GetFAIRepPreMed", (JsonObject body) => store.FindingItemsOf(body.Int("FAIID")));
        }
    }
}
