// Stands in for the app's backend web API: the MyMedicinePrescription/ endpoints. Here the
// prescriptions with their attachments (jobs 31-33); the medicines that name a prescription are the
// medicine area's (issue 14).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Routing;

namespace CynoRexApi.Endpoints
{
    public static class MyMedicinePrescriptionEndpoints
    {
        // The lists of the client's GetMyMedicinesPrescriptionListModel; each answer carries all of them, [] unless filled.
        public static readonly string[] PrescriptionLists = { "ObjMyMedicinePrescriptionList", "ObjMyPrescriptionAttachmentsList", "objPreAttachmentDeleteList",
            "objMyPrescriptionUpdateList", "objMyPrescriptionDeleteList", "ObjMyPreAttachmentDeleteList", "ObjMyRxRegularList", "ObjMyRxTimingsList", "objMyRxSosList",
            "objmedicineschedulelist", "objReferenceTimingsList", "objUserRxTimingsList", "ObjMyPrescAttachmentsList", "ObjMyRxRegularRxSosList", "objRemovePrescriptionList" };

        public static void Map(RouteGroupBuilder api, Store store)
        {
            const string P = "MyMedicinePrescription/";

            // MyMedicineId 0 adds a prescription; another id changes that prescription of the user. Posted attachments are added to it.
            api.MapPost(P + "SaveMyPrescriptionInMedicinePrescription", (JsonObject body) =>
            {
                int userId = body.Int("UserId");
                if (store.Users.Find(u => u.Id == userId) == null) return Json.Fail("User not found");
                var date = Store.RecordDate(body.Text("DateOfPrescription"));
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
                var kept = mine.Where(p => !p.IsDeleted);
                return Store.Lists(PrescriptionLists, ("ObjMyMedicinePrescriptionList", kept.Select(p => PrescriptionRow(store, p)).ToList()),
                    ("ObjMyPrescriptionAttachmentsList", store.Photos.Where(a => kept.Any(p => p.Id == a.PrescriptionId)).Select(a => new
                    {
                        PrescriptionAttachmentID = a.Id, MyMedicineID = a.PrescriptionId, a.UserId, PrescriptionThumbNailBytes = store.Thumbnail(a), PrescriptionImagename = a.FileName,
                        CreatedBy = a.UserId, UpdatedBy = a.UserId, LanguageType = "English", a.RefreshDateTime, a.Caption, Flag = true, PreIsDeleted = false,
                    }).ToList()),
                    ("objMyPrescriptionDeleteList", mine.Where(p => p.IsDeleted).Select(p => new
                    {
                        MyMedicineId = p.Id, PreIsDeleted = true, PreIsUpdated = false, StatusID = p.StatusId, PrescriptionStatusName = StatusName(p.StatusId),
                    }).ToList()));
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
        }

        public static string StatusName(int statusId)
        {
            return statusId == 4 ? "Archived" : statusId == 3 ? "Discontinued" : "Active";
        }

        /// <summary>An ObjMyMedicinePrescriptionList row; the client parses DateOfPrescription as dd-MM-yyyy.</summary>
        public static object PrescriptionRow(Store store, Prescription p)
        {
            var user = store.Users.Find(u => u.Id == p.UserId);
            return new
            {
                p.UserId, DoctorID = p.DoctorId, p.DateOfPrescription, p.HospitalName, UpdatedBy = p.UserId, LanguageType = "English", p.RefreshDateTime,
                MyMedicineId = p.Id, DoctorFullName = p.DoctorName, PrescriptionEndDate = p.EndDate, p.ProblemDetails, IsPharmacyResponded = false,
                StatusID = p.StatusId, PrescriptionStatusName = StatusName(p.StatusId), StatusDatetime = p.RefreshDateTime, Caption = "", CountryID = user?.CountryID ?? 0,
                CountryName = store.MasterName("objCountryCodeList", "CountryID", user?.CountryID ?? 0, "CountryName"),
                CountryCode = store.MasterName("objCountryCodeList", "CountryID", user?.CountryID ?? 0, "CountryCodes"), DiscontinuedReason = "", LastOrderedDate = "",
                PreIsDeleted = false, PreIsUpdated = false,
            };
        }
    }
}
