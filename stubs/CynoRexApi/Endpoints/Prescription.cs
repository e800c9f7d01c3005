// Stands in for the app's backend web API: the Prescription/ endpoints (jobs 31 and 32): the user's
// prescriptions as the uploaded-prescription screens read them, their search, and archiving.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Routing;

namespace CynoRexApi.Endpoints
{
    public static class PrescriptionEndpoints
    {
        public static void Map(RouteGroupBuilder api, Store store)
        {
            api.MapPost("Prescription/UpdateActiveToArchivePrescription", (JsonObject body) =>
            {
                var prescription = store.Prescriptions.Find(p => p.Id == body.Int("MyMedicineID") && !p.IsDeleted);
                if (prescription == null) return Json.Fail("Prescription not found");
                prescription.StatusId = MedicineStatus.Archived;
                prescription.EndDate = DateTime.Today.AddDays(-1).ToString("dd-MM-yyyy");
                prescription.Touch();
                return Json.Ok("Prescription Archived Successfully");
            });

            // The findings that name the prescription (job 44).
            api.MapPost("Prescription/GetFAIByPrescriptionId", (JsonObject body) => store.FindingsAbout("Prescription", body.Int("PrescriptionID"), "ObjFaIListByPrescription"));

            // UploadPrescriptionIdNew "0" asks for all the user's prescriptions, else for those it lists (separated by commas).
            api.MapPost("Prescription/GetMyPrescription", (JsonObject body) => Uploaded(store, body));
            api.MapPost("Prescription/GetMyMultipulePrescription", (JsonObject body) => Uploaded(store, body));

            // The user's prescriptions of the doctor, from the hospital and between the dates sent (each when given).
            api.MapPost("Prescription/SearchPresciption", (JsonObject body) =>
            {
                int doctor = body.Int("DoctorId");
                DateTime from = Store.ParseDate(body.Text("FromDate")) ?? DateTime.MinValue, to = Store.ParseDate(body.Text("ToDate")) ?? DateTime.MaxValue;
                var found = store.Prescriptions.Where(p => p.UserId == body.Int("UserId") && !p.IsDeleted && (doctor == 0 || p.DoctorId == doctor)
                    && p.HospitalName.Contains(body.Text("HospitalName"), StringComparison.OrdinalIgnoreCase)
                    && Store.ParseDate(p.DateOfPrescription) >= from && Store.ParseDate(p.DateOfPrescription) <= to);
                return Json.List("ObjSearchDoctorPresciptionList", found.Select(p =>
                {
                    var photo = store.Photos.Find(a => a.PrescriptionId == p.Id);
                    return new
                    {
                        DoctorId = p.DoctorId, HospitalId = 0, UploadPrescriptionId = p.Id, p.UserId, DoctorFullName = p.DoctorName, DateofPrescription = p.DateOfPrescription,
                        p.HospitalName, Remarks = p.ProblemDetails, p.RefreshDateTime, PrescriptionThumbnailBytes = photo == null ? "" : store.Thumbnail(photo),
                        UploadPrescriptionImageName = photo?.FileName ?? "", UploadPrescriptionAttachmentID = photo?.Id ?? 0,
                    };
                }).ToList());
            });
        }

        /// <summary>A prescription forwarded in a thread's post, as an ObjMyPrescriptionsList row; null once it is deleted.</summary>
        public static object Forwarded(Store store, int prescriptionId, DiscussionPost post, string refresh)
        {
            var p = store.Prescriptions.Find(x => x.Id == prescriptionId && !x.IsDeleted);
            if (p == null) return null;
            return new
            {
                TodayReportsAndPrescID = post.Id * 1000 + post.PrescriptionIds.IndexOf(prescriptionId), p.UserId, PostId = post.Id, ThreadId = post.ThreadID,
                DoctorID = p.DoctorId, p.DateOfPrescription, p.HospitalName, UpdatedBy = p.UserId, LanguageType = "English", RefreshDateTime = refresh, MyMedicineId = p.Id,
                DoctorFullName = p.DoctorName, PrescriptionEndDate = p.EndDate, p.ProblemDetails, StatusID = p.StatusId, PrescriptionStatusName = MedicineStatus.Name(p.StatusId),
                StatusDatetime = p.RefreshDateTime, IsPharmacyResponded = false,
            };
        }

        static Dictionary<string, object> Uploaded(Store store, JsonObject body)
        {
            var ids = body.Text("UploadPrescriptionIdNew").Split(',').Select(id => int.TryParse(id, out int n) ? n : 0).ToList();
            var found = store.Prescriptions.Where(p => p.UserId == body.Int("UserId") && !p.IsDeleted && (ids.Contains(0) || ids.Contains(p.Id)));
            var answer = (Dictionary<string, object>)Json.List("ObjMyPrescriptionList", found.Select(p => new
            {
                PrescriptionID = p.Id, p.UserId, DoctorID = p.DoctorId, p.DateOfPrescription, HospitalID = 0, p.HospitalName, Remarks = p.ProblemDetails,
                CreatedBy = p.UserId, UpdatedBy = p.UserId, LanguageType = "English", p.RefreshDateTime, DoctorFullName = p.DoctorName,
            }).ToList());
            answer["ObjMyPrescriptionAttachmentsList"] = store.Photos.Where(a => found.Any(p => p.Id == a.PrescriptionId)).Select(a => new
            {
                PrescriptionAttachmentID = a.Id, PrescriptionID = a.PrescriptionId, a.UserId, PrescriptionImagename = a.FileName, PrescriptionThumbNailBytes = store.Thumbnail(a),
                CreatedBy = a.UserId, UpdatedBy = a.UserId, a.RefreshDateTime, a.Caption,
            }).ToList();
            return answer;
        }
    }
}
