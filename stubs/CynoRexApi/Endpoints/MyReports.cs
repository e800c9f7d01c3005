// Stands in for the app's backend web API: the MyReports/ endpoints (jobs 28-30): a user's lab
// reports with their photos, archived, deleted and searched.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Routing;

namespace CynoRexApi.Endpoints
{
    public static class MyReportsEndpoints
    {
        // The lists of the client's MyReportsAsync; each answer carries all of them, [] unless filled.
        public static readonly string[] ReportLists = { "ObjMyReportsList", "ObjMyReportPhotosList", "ObjUserDoctorList", "ObjSearchDoctorMyReportList",
            "ObjSearchUserDoctorMyReportList", "ObjMyReportBasedOnReportIDList", "ObjMyReportUpdateList", "ObjMyReportDeleteList", "ObjPatientReportPhotosList",
            "objReportPhotoDeleteList" };

        public static void Map(RouteGroupBuilder api, Store store)
        {
            // ReportId 0 adds a report; another id changes that report of the user. Posted photos are added to it.
            api.MapPost("MyReports/SaveMyReports", (JsonObject body) =>
            {
                int userId = body.Int("UserId");
                if (store.Users.Find(u => u.Id == userId) == null) return Json.Fail("User not found");
                var date = Store.ParseDate(body.Text("DateOfReport"));
                if (date == null) return Json.Fail("Please Select Date");
                var report = body.Int("ReportId") == 0 ? store.Reports.Add(new Report { UserId = userId })
                    : store.Reports.Find(r => r.Id == body.Int("ReportId") && r.UserId == userId && !r.IsDeleted);
                if (report == null) return Json.Fail("Report not found");
                report.DoctorId = body.Int("DoctorId");
                report.TestId = body.Int("TestId");
                report.UserDefinedReportName = body.Text("UserDefinedReportName");
                report.TestOtherCode = body.Text("TestOtherCode") == "true";
                report.DateOfReport = date.Value;
                report.DiagnosticCenterId = body.Int("DiagnosticCenterId");
                report.DiagnosticUserDefinedName = body.Text("DiagnosticUserDefinedName");
                report.DiagnosticOtherCode = body.Text("DiagnosticOtherCode") == "true";
                report.Touch();
                store.AddPhotos(body, "ObjMyReportPhotosList", userId, report.Id, 0);
                return Json.Ok("Report Saved Successfully", report.Id);
            });

            // The current reports, with the archived ones to update and the deleted ones to remove.
            api.MapPost("MyReports/GetMyReports", (JsonObject body) => Reports(store, body.Int("UserID"), "Latest"));
            api.MapPost("MyReports/GetMyReports_Old", (JsonObject body) => Reports(store, body.Int("UserID"), "Old"));

            api.MapPost("MyReports/UpdateReportStatustoOld", (JsonObject body) =>
            {
                var report = store.Reports.Find(r => r.Id == body.Int("ReportId") && !r.IsDeleted);
                if (report == null) return Json.Fail("Report not found");
                report.Status = "Old";
                report.Touch();
                return Json.Ok("Report Archived Successfully");
            });

            api.MapPost("MyReports/DeleteMyReportBasedOnReportID", (JsonObject body) =>
            {
                var report = store.Reports.Find(r => r.Id == body.Int("ReportID") && !r.IsDeleted);
                if (report == null) return Json.Fail("Report not found");
                report.IsDeleted = true;
                report.Touch();
                store.Photos.Remove(p => p.ReportId == report.Id);
                return Json.Ok("Report Deleted Successfully");
            });

            // The findings that name the report (job 44).
            api.MapPost("MyReports/GetFAIByReportId", (JsonObject body) => store.FindingsAbout("Report", body.Int("ReportID"), "ObjFaIListByReport"));

            api.MapPost("MyReports/GetSearchMyReport", (JsonObject body) => Search(store, body));
            api.MapPost("MyReports/SearchMyReports", (JsonObject body) => Search(store, body));

            // The reports whose ids ReportIds lists (one id, or several separated by commas).
            api.MapPost("MyReports/GetMultipleReportsList", (JsonObject body) =>
            {
                var ids = body.Text("ReportIds").Split(',').Select(id => int.TryParse(id, out int n) ? n : 0).ToList();
                var found = store.Reports.Where(r => ids.Contains(r.Id) && !r.IsDeleted);
                return Store.Lists(ReportLists, ("ObjMyReportsList", found.Select(r => ReportRow(store, r)).ToList()), ("ObjMyReportPhotosList", PhotoRows(store, found)));
            });
        }

        static Dictionary<string, object> Reports(Store store, int userId, string status)
        {
            var mine = store.Reports.Where(r => r.UserId == userId);
            var listed = mine.Where(r => !r.IsDeleted && r.Status == status).ToList();
            return Store.Lists(ReportLists, ("ObjMyReportsList", listed.Select(r => ReportRow(store, r)).ToList()), ("ObjMyReportPhotosList", PhotoRows(store, listed)),
                ("ObjMyReportUpdateList", mine.Where(r => !r.IsDeleted && r.Status != status && status == "Latest").Select(r => new { ReportId = r.Id, IsDeleted = false, IsUpdated = true }).ToList()),
                ("ObjMyReportDeleteList", mine.Where(r => r.IsDeleted).Select(r => new { ReportId = r.Id, IsDeleted = true, IsUpdated = false }).ToList()));
        }

        /// <summary>
        /// The user's reports that match every filter sent: the doctor, the report type (TestId), the
        /// centre and the names typed for them when not 0 or "", and the date between FromDate and ToDate.
        /// </summary>
        static Dictionary<string, object> Search(Store store, JsonObject body)
        {
            int doctor = body.Int("DoctorId"), test = body.Int("ReportTypeId"), centre = body.Int("DiagnosticCenterId");
            string name = body.Text("ReportTestUserDefinedName"), centreName = body.Text("DiagnosticUserDefinedName");
            DateTime from = Store.ParseDate(body.Text("FromDate")) ?? DateTime.MinValue, to = Store.ParseDate(body.Text("ToDate")) ?? DateTime.MaxValue;
            var found = store.Reports.Where(r => r.UserId == body.Int("UserId") && !r.IsDeleted && (doctor == 0 || r.DoctorId == doctor) && (test == 0 || r.TestId == test)
                && (centre == 0 || r.DiagnosticCenterId == centre) && r.UserDefinedReportName.Contains(name, StringComparison.OrdinalIgnoreCase)
                && r.DiagnosticUserDefinedName.Contains(centreName, StringComparison.OrdinalIgnoreCase) && r.DateOfReport >= from && r.DateOfReport <= to);
            return Store.Lists(ReportLists, ("ObjSearchDoctorMyReportList", found.Select(r =>
            {
                var photo = store.Photos.Find(p => p.ReportId == r.Id);
                var row = System.Text.Json.JsonSerializer.SerializeToNode(ReportRow(store, r)).AsObject();
                row["ReportTestOtherCode"] = r.TestOtherCode;
                row["ReportTestUserDefinedName"] = r.UserDefinedReportName;
                row["DiagnosticOtherCode"] = r.DiagnosticOtherCode;
                row["Reportimagename"] = photo?.FileName ?? "";
                row["ReportImagethumbnail"] = photo == null ? null : store.Thumbnail(photo);
                row["checkbox"] = false;
                row["Status"] = r.Status;
                return row;
            }).ToList()));
        }

        /// <summary>An ObjMyReportsList row; the client calls Contains and ToString on its texts, so none is null.</summary>
        public static object ReportRow(Store store, Report r)
        {
            var user = store.Users.Find(u => u.Id == r.UserId);
            string test = store.MasterName("objTestMasterList", "TestID", r.TestId, "TestName");
            string centre = store.MasterName("objDiagnosticCenterMasterList", "DiagnosticCenterID", r.DiagnosticCenterId, "DiagnosticCenterName");
            return new
            {
                UserId = r.UserId.ToString(), ReportIds = r.Id.ToString(), r.DoctorId, DoctorFullName = store.DoctorFullName(r.DoctorId), ReportId = r.Id, r.TestId,
                ReportTypeId = r.TestId, DateOfReport = r.DateOfReport.ToString("dd-MM-yyyy"), r.DiagnosticCenterId,
                DiagnosticCenterName = centre == "" ? r.DiagnosticUserDefinedName : centre, TestName = test, ReportTypeName = test == "Others" ? r.UserDefinedReportName : test,
                CreatedBy = r.UserId, UpdatedBy = r.UserId, LanguageType = "English", r.RefreshDateTime, DiagnosticMasterCentreName = centre, r.DiagnosticUserDefinedName,
                r.UserDefinedReportName, CountryID = user?.CountryID ?? 0, CountryName = store.MasterName("objCountryCodeList", "CountryID", user?.CountryID ?? 0, "CountryName"),
                CountryCode = store.MasterName("objCountryCodeList", "CountryID", user?.CountryID ?? 0, "CountryCodes"), ReportStatus = r.Status, r.IsDeleted, IsUpdated = false,
            };
        }

        /// <summary>A report forwarded in a thread's post, as an ObjMyReportList row; null once it is deleted.</summary>
        public static object Forwarded(Store store, int reportId, DiscussionPost post, string refresh)
        {
            var r = store.Reports.Find(x => x.Id == reportId && !x.IsDeleted);
            if (r == null) return null;
            string test = store.MasterName("objTestMasterList", "TestID", r.TestId, "TestName");
            string centre = store.MasterName("objDiagnosticCenterMasterList", "DiagnosticCenterID", r.DiagnosticCenterId, "DiagnosticCenterName");
            return new
            {
                TodayReportsAndPrescID = post.Id * 1000 + post.ReportIds.IndexOf(reportId), ReportID = r.Id, PostID = post.Id, post.ThreadID, LanguageType = "English",
                RefreshDateTime = refresh, UserID = r.UserId, TestID = r.TestId, TestName = test, ReportTypeID = r.TestId, ReportTypeName = test, DoctorID = r.DoctorId,
                DoctorFullName = store.DoctorFullName(r.DoctorId), DateOfReport = r.DateOfReport.ToString("dd/MM/yyyy HH:mm:ss"), DiagnosticCenterID = r.DiagnosticCenterId,
                DiagnosticCenterName = centre == "" ? r.DiagnosticUserDefinedName : centre, DiagnosticMasterCenterName = centre, TestOtherCode = r.TestOtherCode ? 1 : 0,
                DiagnosticOtherCode = r.DiagnosticOtherCode ? 1 : 0, r.DiagnosticUserDefinedName, r.UserDefinedReportName,
            };
        }

        /// <summary>The photos of the reports, as ObjMyReportPhotosList and ObjPatientReportPhotosList rows.</summary>
        public static List<object> PhotoRows(Store store, List<Report> reports)
        {
            return store.Photos.Where(p => reports.Any(r => r.Id == p.ReportId)).Select(p => (object)new
            {
                ReportPhotoId = p.Id, p.ReportId, UserId = p.UserId.ToString(), Reportimagename = p.FileName, ReportImagethumbnail = store.Thumbnail(p), LanguageType = "English",
                p.RefreshDateTime, CreatedBy = p.UserId, UpdatedBy = p.UserId, p.FileName, ContentLength = 0, TypeOfImage = true, p.Caption, IsDeleted = false,
            }).ToList();
        }
    }
}
