// Stands in for the app's backend web API: the Doctors/ endpoint of report photos (jobs 28 and 30):
// the photos of one report, for its owner or whoever it was forwarded to.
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
        }
    }
}
