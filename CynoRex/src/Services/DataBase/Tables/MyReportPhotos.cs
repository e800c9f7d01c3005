/*
 * Holds one report photo as a sqlite-net row. ReportPhotoId is the caller-supplied key, ReportId
 * ties the photo to a report by value only, and the thumbnail is stored inline as a blob.
 */
using SQLite;

namespace CynoRex.Services.DataBase.Tables
{
    public class MyReportPhotos
    {
        [PrimaryKey]
        public int ReportPhotoId { get; set; }
        public int ReportId { get; set; }
        public string PhotolocalPath { get; set; }
        public int UserId { get; set; }
        public string Reportimagename { get; set; }
        public byte[] ReportImagethumbnail { get; set; }
        public bool Status { get; set; }
        public string IsOnline { get; set; }
        public string Caption { get; set; }
        public string photolargelocalfilepath { get; set; }
        public bool IsDeleted { get; set; }
        public string Suggestion { get; set; }
    }
}
