// Stands in for the app's backend web API: the lab reports that users keep (jobs 28-30) and the
// photos posted with them and with prescriptions (the medicine area's, MedicineStore.cs), whose bytes
// are kept as blobs, which Master/GetBlobUrl hands out.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace CynoRexApi
{
    public partial class Store
    {
        public Table<Report> Reports { get; } = new Table<Report>();
        public Table<Photo> Photos { get; } = new Table<Photo>();

        /// <summary>Keeps each photo of the posted list (its bytes in base64 under ByteStream) for a report or a prescription.</summary>
        public void AddPhotos(JsonObject body, string listName, int userId, int reportId, int prescriptionId)
        {
            var list = body.FirstOrDefault(p => string.Equals(p.Key, listName, StringComparison.OrdinalIgnoreCase)).Value as JsonArray;
            foreach (var item in list?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>())
            {
                if (item.Text("ByteStream") == "") continue;
                var photo = Photos.Add(new Photo { UserId = userId, ReportId = reportId, PrescriptionId = prescriptionId, Caption = item.Text("Caption") });
                photo.FileName = "photo-" + photo.Id + ".jpg";
                Blobs.Add(new Blob { FileName = photo.FileName, Bytes = Convert.FromBase64String(item.Text("ByteStream")) });
            }
        }

        /// <summary>The photo's thumbnail, in base64: the stand-in keeps no smaller copy, so it is the photo itself.</summary>
        public string Thumbnail(Photo photo)
        {
            return Convert.ToBase64String(Blobs.Find(b => b.FileName == photo.FileName).Bytes);
        }

        /// <summary>The name a doctor (registered, or a user's own) goes by; "" for none.</summary>
        public string DoctorFullName(int doctorId)
        {
            return Doctors.Find(d => d.Id == doctorId)?.Name ?? "";
        }

        /// <summary>The envelope with every list of a client model, [] unless given.</summary>
        public static Dictionary<string, object> Lists(string[] listNames, params (string Name, object Items)[] lists)
        {
            var model = (Dictionary<string, object>)Json.List(listNames[0], Array.Empty<object>());
            foreach (var name in listNames) model[name] = Array.Empty<object>();
            foreach (var (name, items) in lists) model[name] = items;
            return model;
        }
    }

    /// <summary>A lab report of a user: Status "Latest" until archived ("Old"); a deleted one is kept to tell the app.</summary>
    public class Report : Row
    {
        public int UserId { get; set; }
        public int DoctorId { get; set; }
        public int TestId { get; set; }
        public string UserDefinedReportName { get; set; } = "";
        public bool TestOtherCode { get; set; }
        public DateTime DateOfReport { get; set; }
        public int DiagnosticCenterId { get; set; }
        public string DiagnosticUserDefinedName { get; set; } = "";
        public bool DiagnosticOtherCode { get; set; }
        public string Status { get; set; } = "Latest";
        public bool IsDeleted { get; set; }
    }

    /// <summary>A photo of a report or an attachment of a prescription; its bytes are the blob FileName.</summary>
    public class Photo : Row
    {
        public int UserId { get; set; }
        public int ReportId { get; set; }
        public int PrescriptionId { get; set; }
        public string FileName { get; set; } = "";
        public string Caption { get; set; } = "";
    }
}
