// Stands in for the app's backend web API: the Pharmacy/ endpoint of prescription attachments (job
// 33): the attachments of one prescription, for its owner or whoever it was forwarded to.
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Routing;

namespace CynoRexApi.Endpoints
{
    public static class PharmacyEndpoints
    {
        public static void Map(RouteGroupBuilder api, Store store)
        {
            api.MapPost("Pharmacy/GetPrescriptionAttachments", (JsonObject body) =>
            {
                var prescription = store.Prescriptions.Find(p => p.Id == body.Int("PrescriptionID") && !p.IsDeleted);
                return Store.Lists(MyMedicinePrescriptionEndpoints.PrescriptionLists, ("ObjMyPrescAttachmentsList", store.Photos.Where(a => a.PrescriptionId == prescription?.Id).Select(a => new
                {
                    PrescriptionAttachmentID = a.Id, PrescriptionID = a.PrescriptionId, a.UserId, CreatedBy = a.UserId, UpdatedBy = a.UserId, LanguageType = "English",
                    a.RefreshDateTime, Flag = true, PrescriptionImagename = a.FileName, PrescriptionThumbNailBytes = store.Thumbnail(a), PreIsDeleted = false,
                }).ToList()));
            });
        }
    }
}
