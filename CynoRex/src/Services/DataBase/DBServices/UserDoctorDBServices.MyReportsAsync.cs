/*
 * Caches reports and their photos in the local database reached through
 * ApiConstants._gbconnection, so they can be shown offline. Photo rows come in through
 * InsertMyReportPhotos or through InsertMyReportPhotosbringoffline, which first writes thumbnails
 * to a folder. Report rows are built by InsertMyReportsAsync and rewritten by
 * UpdateMyReportsAsync. Each report row takes PhotolocalPath from the first photo row that
 * getuserMyReportPhotoswithDId returns for its ReportId, so photos need to be stored before their
 * reports or ReportPhoto stays empty. The three insert methods try Insert, fall back to Update on
 * any exception and report only the last row's outcome; UpdateMyReportsAsync only updates.
 */
using CynoRex.Models.WebApiModelAsync;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.Tables;
using PCLStorage;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace CynoRex.Services.DataBase.DBServices
{
    //This class perform local DB operation to perform offline usage
    public partial class UserDoctorDBServices : IUserDoctorDBServices
    {
        /// <summary>
        /// Queries the MyReportPhotos table for rows whose ReportId matches. When none match, it
        /// returns an empty list, not null.
        /// </summary>
        public static List<MyReportPhotos> GetReportPhotoswithDId(int ReportId)
        {
            List<MyReportPhotos> _userscreatedreport = new List<MyReportPhotos>();
            _userscreatedreport = ApiConstants._gbconnection.Table<MyReportPhotos>().Where(x => x.ReportId.Equals(ReportId)).ToList();
            return _userscreatedreport;
        }
        /// <summary>
        /// Copies each incoming photo into a fresh row marked IsOnline "Yes" and writes it. The
        /// result tracks only the final item: with three photos where the first two save and the
        /// third fails both Insert and Update, it returns false. A null or empty list writes
        /// nothing and returns false.
        /// </summary>
        public static bool InsertMyReportPhotos(List<MyReportPhotos> MyReportPhotoslist)
        {
            bool result = false;
            if (MyReportPhotoslist != null && MyReportPhotoslist.Count > 0)
            {
                for (int i = 0; i < MyReportPhotoslist.Count; i++)
                {
                    MyReportPhotos ObjMyReportPhotoslist = new MyReportPhotos();
                    ObjMyReportPhotoslist.ReportId = MyReportPhotoslist.ToList()[i].ReportId;
                    ObjMyReportPhotoslist.UserId = MyReportPhotoslist.ToList()[i].UserId;
                    ObjMyReportPhotoslist.ReportPhotoId = MyReportPhotoslist.ToList()[i].ReportPhotoId;
                    ObjMyReportPhotoslist.Reportimagename = MyReportPhotoslist.ToList()[i].Reportimagename;
                    // Unlike InsertMyReportPhotosbringoffline, the thumbnail value itself goes
                    // into the row here, and PhotolocalPath is left unset.
                    ObjMyReportPhotoslist.ReportImagethumbnail = MyReportPhotoslist.ToList()[i].ReportImagethumbnail;
                    ObjMyReportPhotoslist.Caption = MyReportPhotoslist.ToList()[i].Caption;
                    ObjMyReportPhotoslist.IsOnline = "Yes";

                    try
                    {
                        // Any exception from Insert leads to an Update of the same object. The
                        // item counts as failed only if Update also throws; that error is caught
                        // and dropped.
                        ApiConstants._gbconnection.Insert(ObjMyReportPhotoslist);
                        result = true;
                    }
                    catch (Exception ex)
                    {

                        try
                        {
                            ApiConstants._gbconnection.Update(ObjMyReportPhotoslist);
                            result = true;
                        }
                        catch (Exception exp)
                        {
                            result = false;
                            var msg = exp.Message.ToString();
                        }
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Each thumbnail is handed to PCLHsFileSystem.StoreThumbnailImagesFile_Bytes with
        /// FolderPath. The row keeps the string that call returns as PhotolocalPath, and
        /// ReportImagethumbnail is stored as null. Files are awaited one photo at a time, and the
        /// bool result again reflects only the last photo written.
        /// </summary>
        public static async Task<bool> InsertMyReportPhotosbringoffline(List<MyReportPhotos> MyReportPhotoslist, IFolder FolderPath)
        {
            bool result = false;
            if (MyReportPhotoslist != null && MyReportPhotoslist.Count > 0)
            {
                for (int i = 0; i < MyReportPhotoslist.Count; i++)
                {
                    MyReportPhotos ObjMyReportPhotoslist = new MyReportPhotos();
                    if (MyReportPhotoslist.ToList()[i].PhotolocalPath == null)
                    {
                        MyReportPhotoslist.ToList()[i].PhotolocalPath = "";
                    }
                    if (MyReportPhotoslist.ToList()[i].IsOnline == null)
                    {
                        MyReportPhotoslist.ToList()[i].IsOnline = "";
                    }
                    // Every row written here starts with an empty large-image path.
                    ObjMyReportPhotoslist.photolargelocalfilepath = "";
                    ObjMyReportPhotoslist.ReportId = MyReportPhotoslist.ToList()[i].ReportId;
                    ObjMyReportPhotoslist.UserId = MyReportPhotoslist.ToList()[i].UserId;
                    ObjMyReportPhotoslist.ReportPhotoId = MyReportPhotoslist.ToList()[i].ReportPhotoId;
                    ObjMyReportPhotoslist.Reportimagename = MyReportPhotoslist.ToList()[i].Reportimagename;
                    ObjMyReportPhotoslist.Caption = MyReportPhotoslist.ToList()[i].Caption;
                    ObjMyReportPhotoslist.ReportImagethumbnail = null;
                    ObjMyReportPhotoslist.IsOnline = "Yes";
                    ObjMyReportPhotoslist.IsDeleted = MyReportPhotoslist.ToList()[i].IsDeleted;
                    try
                    {
                        // Status records whether a thumbnail was stored. It is true along with the
                        // returned path, and false with an empty path when the source item had no
                        // thumbnail.
                        if (MyReportPhotoslist.ToList()[i].ReportImagethumbnail != null)
                        {
                            string _Bytes = await PCLHsFileSystem.StoreThumbnailImagesFile_Bytes(FolderPath, MyReportPhotoslist.ToList()[i].ReportImagethumbnail, "MyReportsPhotos");
                            ObjMyReportPhotoslist.PhotolocalPath = _Bytes;
                            ObjMyReportPhotoslist.Status = true;
                        }
                        else
                        {
                            ObjMyReportPhotoslist.PhotolocalPath = "";
                            ObjMyReportPhotoslist.Status = false;
                        }
                    }
                    catch (Exception ex)
                    {
                        // If storing the thumbnail throws, the path falls back to empty and the
                        // row is still written below. Status is not assigned on this path.
                        ex.ToString();
                        ObjMyReportPhotoslist.PhotolocalPath = "";
                    }
                    try
                    {
                        // Same insert-then-update fallback as InsertMyReportPhotos; a failure on
                        // an earlier photo is hidden if a later one succeeds.
                        ApiConstants._gbconnection.Insert(ObjMyReportPhotoslist);
                        result = true;
                    }
                    catch (Exception ex)
                    {

                        try
                        {
                            ApiConstants._gbconnection.Update(ObjMyReportPhotoslist);
                            result = true;
                        }
                        catch (Exception exp)
                        {
                            result = false;
                            var msg = exp.Message.ToString();
                        }
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Builds one myreports row per entry in ObjMyReportsList, normalizing display fields, then
        /// inserts or updates it. There is no await, so the whole loop runs synchronously before
        /// the task is returned. A null argument returns false. A non-null argument whose
        /// ObjMyReportsList is null throws at the Count check.
        /// </summary>
        public async Task<bool> InsertMyReportsAsync(MyReportsAsync userdoctorlist)
        {

            bool result = false;
            List<MyReportPhotos> _userscreatedreport = new List<MyReportPhotos>();
            if (userdoctorlist != null && userdoctorlist.ObjMyReportsList.Count > 0)
            {
                for (int i = 0; i < userdoctorlist.ObjMyReportsList.Count; i++)
                {
                    myreports ObjMyReports = new myreports();
                    // The photo path comes from the first stored photo row for this report. When a
                    // report has no photos, the path is empty.
                    _Bytes = "";
                    // _Bytes is a class member, not a local, so it is reset on each pass. Without
                    // the reset, a report with no photos would carry the previous report's path.
                    _userscreatedreport = getuserMyReportPhotoswithDId(userdoctorlist.ObjMyReportsList.ToList()[i].ReportId);
                    if (_userscreatedreport.Count > 0)
                    {
                        _Bytes = _userscreatedreport[0].PhotolocalPath;
                    }
                    ObjMyReports.DoctorId = userdoctorlist.ObjMyReportsList.ToList()[i].DoctorId;
                    ObjMyReports.TestId = userdoctorlist.ObjMyReportsList.ToList()[i].TestId;
                    ObjMyReports.TestName = userdoctorlist.ObjMyReportsList.ToList()[i].TestName;
                    ObjMyReports.ReportId = userdoctorlist.ObjMyReportsList.ToList()[i].ReportId;
                    // Doctor names get a "Dr." prefix for display. Names that already contain
                    // "Dr." and null names are kept as they are. A name containing "Dr" without
                    // the dot has each "Dr" replaced, so "Dr Smith" becomes "Dr. Smith". The test
                    // is case-sensitive, so "dr smith" falls to the last branch.
                    if (userdoctorlist.ObjMyReportsList.ToList()[i].DoctorFullName == null || userdoctorlist.ObjMyReportsList.ToList()[i].DoctorFullName.Contains("Dr."))
                    {
                        ObjMyReports.DoctorFullName = userdoctorlist.ObjMyReportsList.ToList()[i].DoctorFullName;
                    }
                    else if (userdoctorlist.ObjMyReportsList.ToList()[i].DoctorFullName.Contains("Dr"))
                    {
                        ObjMyReports.DoctorFullName = userdoctorlist.ObjMyReportsList.ToList()[i].DoctorFullName.Replace("Dr", "Dr.");
                    }
                    else
                    {
                        // No space is added, so "Smith" is stored as "Dr.Smith". A null
                        // DoctorFullName is kept as null by the first branch above and never
                        // reaches here.
                        ObjMyReports.DoctorFullName = "Dr." + userdoctorlist.ObjMyReportsList.ToList()[i].DoctorFullName;
                    }
                    // DoctorName keeps the incoming name, without the prefix rules applied above.
                    ObjMyReports.DoctorName = userdoctorlist.ObjMyReportsList.ToList()[i].DoctorFullName;
                    ObjMyReports.DiagnosticCenterId = userdoctorlist.ObjMyReportsList.ToList()[i].DiagnosticCenterId;
                    ObjMyReports.ReportTypeId = userdoctorlist.ObjMyReportsList.ToList()[i].ReportTypeId;
                    ObjMyReports.ReportTypeName = userdoctorlist.ObjMyReportsList.ToList()[i].ReportTypeName;
                    // This replaces the TestName set earlier: the exact value "Others" shows the
                    // user's own report name instead.
                    if (userdoctorlist.ObjMyReportsList.ToList()[i].TestName != "Others")
                    {
                        ObjMyReports.TestName = userdoctorlist.ObjMyReportsList.ToList()[i].TestName;
                    }
                    else
                    {
                        ObjMyReports.TestName = userdoctorlist.ObjMyReportsList.ToList()[i].UserDefinedReportName;
                    }
                    // Both "Others" and "others" mean a user-entered centre, which is taken from
                    // DiagnosticUserDefinedName. Any other value, null included, passes this first
                    // test and is copied as it is.
                    if (userdoctorlist.ObjMyReportsList.ToList()[i].DiagnosticMasterCentreName != "Others" && userdoctorlist.ObjMyReportsList.ToList()[i].DiagnosticMasterCentreName != "others")
                    {
                        ObjMyReports.DiagnosticCenterName = userdoctorlist.ObjMyReportsList.ToList()[i].DiagnosticMasterCentreName;
                    }
                    else if (userdoctorlist.ObjMyReportsList.ToList()[i].DiagnosticMasterCentreName == null || userdoctorlist.ObjMyReportsList.ToList()[i].DiagnosticMasterCentreName == "null")
                    {
                        ObjMyReports.DiagnosticCenterName = "";
                    }
                    else
                    {
                        ObjMyReports.DiagnosticCenterName = userdoctorlist.ObjMyReportsList.ToList()[i].DiagnosticUserDefinedName;
                    }
                    // Visibility is decided from the incoming DiagnosticCenterName field, not from
                    // the centre name resolved above. A null or empty value hides it.
                    if (userdoctorlist.ObjMyReportsList.ToList()[i].DiagnosticCenterName != "" && userdoctorlist.ObjMyReportsList.ToList()[i].DiagnosticCenterName != null)
                    {
                        ObjMyReports.DiagonVisible = true;
                    }
                    else
                    {
                        ObjMyReports.DiagonVisible = false;
                    }
                    ObjMyReports.IsUpdated = userdoctorlist.ObjMyReportsList.ToList()[i].IsUpdated;
                    ObjMyReports.IsDeleted = userdoctorlist.ObjMyReportsList.ToList()[i].IsDeleted;
                    // UserId arrives as a string. Int32.Parse sits outside any try, so a null or
                    // non-numeric value throws out of the method. Rows already written for earlier
                    // entries stay in the table.
                    ObjMyReports.UserId = Int32.Parse(userdoctorlist.ObjMyReportsList.ToList()[i].UserId);
                    ObjMyReports.RefreshDateTime = userdoctorlist.ObjMyReportsList.ToList()[i].RefreshDateTime;
                    ObjMyReports.DateOfReport = userdoctorlist.ObjMyReportsList.ToList()[i].DateOfReport;
                    ObjMyReports.DiagnosticUserDefinedName = userdoctorlist.ObjMyReportsList.ToList()[i].DiagnosticUserDefinedName;
                    ObjMyReports.UserDefinedReportName = userdoctorlist.ObjMyReportsList.ToList()[i].UserDefinedReportName;
                    ObjMyReports.ReportStatus = userdoctorlist.ObjMyReportsList.ToList()[i].ReportStatus;
                    // A "Latest" report shows the Archive action and its status. Every other
                    // value, null included, is shown as archived with both indicators hidden.
                    if (userdoctorlist.ObjMyReportsList.ToList()[i].ReportStatus == "Latest")
                    {
                        ObjMyReports.MovetoPast = "Archive";
                        ObjMyReports.Status = "Latest";
                        ObjMyReports.StatusVisible = true;
                        ObjMyReports.ArchiImageVisible = true;
                    }
                    else if (userdoctorlist.ObjMyReportsList.ToList()[i].ReportStatus != "Latest")
                    {
                        ObjMyReports.MovetoPast = "";
                        ObjMyReports.Status = "This Report is Archived";
                        ObjMyReports.StatusVisible = false;
                        ObjMyReports.ArchiImageVisible = false;
                    }
                    ObjMyReports.ReportPhoto = _Bytes;
                    ObjMyReports.countryId = userdoctorlist.ObjMyReportsList.ToList()[i].CountryID;
                    try
                    {
                        // Null and empty country codes are both stored as an empty string; any
                        // exception here is caught so the row is still written.
                        if (userdoctorlist.ObjMyReportsList.ToList()[i].CountryCode == null || userdoctorlist.ObjMyReportsList.ToList()[i].CountryCode == "")
                        {
                            userdoctorlist.ObjMyReportsList.ToList()[i].CountryCode = "";
                            ObjMyReports.CountryCode = "";
                        }
                        else
                        {
                            ObjMyReports.CountryCode = userdoctorlist.ObjMyReportsList.ToList()[i].CountryCode.ToString();
                        }
                    }
                    catch (Exception ex)
                    {
                        var msg = ex.Message.ToString();
                    }
                    try
                    {
                        // CountryName follows the same rule: null or empty becomes "".
                        if (userdoctorlist.ObjMyReportsList.ToList()[i].CountryName == null || userdoctorlist.ObjMyReportsList.ToList()[i].CountryName.ToString() == "")
                        {

                            ObjMyReports.CountryName = "";
                        }
                        else
                        {
                            ObjMyReports.CountryName = userdoctorlist.ObjMyReportsList.ToList()[i].CountryName.ToString();
                        }
                    }
                    catch (Exception ex)
                    {
                        var msg = ex.Message.ToString();
                    }
                    try
                    {
                        // Insert first, then Update on any exception. The returned bool reflects
                        // only the last report in the list.
                        ApiConstants._gbconnection.Insert(ObjMyReports);
                        result = true;
                    }
                    catch (Exception ex)
                    {

                        try
                        {
                            ApiConstants._gbconnection.Update(ObjMyReports);
                            result = true;
                        }
                        catch (Exception exp)
                        {
                            result = false;
                            var msg = exp.Message.ToString();
                        }
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Rebuilds a report row from an edited myreports and writes it with Update only, so it
        /// never adds a new row. Despite its name, it is synchronous. It returns false for null
        /// input or when Update throws.
        /// </summary>
        public static bool UpdateMyReportsAsync(myreports ReportsList)
        {

            bool result = false;
            List<MyReportPhotos> _userscreatedreport = new List<MyReportPhotos>();
            if (ReportsList != null)
            {
                string _Photo = "";
                myreports ObjMyReports = new myreports();
                // ReportPhoto is refreshed only when a photo row exists. Otherwise the new row
                // keeps the default ReportPhoto of a fresh myreports, not the value carried on
                // ReportsList.
                _userscreatedreport = getuserMyReportPhotoswithDId(ReportsList.ReportId);
                if (_userscreatedreport.Count > 0)
                {
                    _Photo = _userscreatedreport[0].PhotolocalPath;
                    ObjMyReports.ReportPhoto = _Photo;
                }
                ObjMyReports.DoctorId = ReportsList.DoctorId;
                ObjMyReports.TestId = ReportsList.TestId;
                ObjMyReports.TestName = ReportsList.TestName;
                ObjMyReports.ReportId = ReportsList.ReportId;
                // Unlike InsertMyReportsAsync, the doctor name is copied without adding the "Dr."
                // prefix.
                ObjMyReports.DoctorFullName = ReportsList.DoctorFullName;
                ObjMyReports.DoctorName = ReportsList.DoctorFullName;
                ObjMyReports.DiagnosticCenterId = ReportsList.DiagnosticCenterId;
                ObjMyReports.ReportTypeId = ReportsList.ReportTypeId;
                ObjMyReports.ReportTypeName = ReportsList.ReportTypeName;
                if (ReportsList.TestName != "Others")
                {
                    ObjMyReports.TestName = ReportsList.TestName;
                }
                else
                {
                    ObjMyReports.TestName = ReportsList.UserDefinedReportName;
                }
                // Only the exact spelling "Others" selects the user-defined centre here. Any other
                // value, including "others", is copied as the centre name.
                if (ReportsList.DiagnosticMasterCentreName != "Others")
                {
                    ObjMyReports.DiagnosticCenterName = ReportsList.DiagnosticMasterCentreName;
                }
                else
                {
                    ObjMyReports.DiagnosticCenterName = ReportsList.DiagnosticUserDefinedName;
                }
                // Visibility is copied from the input rather than worked out again from the centre
                // name.
                ObjMyReports.DiagonVisible = ReportsList.DiagonVisible;
                ObjMyReports.UserId = ReportsList.UserId;
                ObjMyReports.RefreshDateTime = ReportsList.RefreshDateTime;
                ObjMyReports.DateOfReport = ReportsList.DateOfReport;
                ObjMyReports.DiagnosticUserDefinedName = ReportsList.DiagnosticUserDefinedName;
                ObjMyReports.UserDefinedReportName = ReportsList.UserDefinedReportName;
                ObjMyReports.countryId = ReportsList.countryId;
                ObjMyReports.IsUpdated = ReportsList.IsUpdated;
                ObjMyReports.IsDeleted = ReportsList.IsDeleted;
                try
                {
                    if (ReportsList.CountryCode == null || ReportsList.CountryCode == "")
                    {
                        ReportsList.CountryCode = "";
                        ObjMyReports.CountryCode = "";
                    }
                    else
                    {
                        ObjMyReports.CountryCode = ReportsList.CountryCode.ToString();
                    }
                }
                catch (Exception ex)
                {
                    var msg = ex.Message.ToString();
                }
                ObjMyReports.ReportStatus = ReportsList.ReportStatus;
                // The same "Latest" versus archived display rules as InsertMyReportsAsync apply
                // here.
                if (ReportsList.ReportStatus == "Latest")
                {
                    ObjMyReports.MovetoPast = "Archive";
                    ObjMyReports.Status = "Latest";
                    ObjMyReports.StatusVisible = true;
                    ObjMyReports.ArchiImageVisible = true;
                }
                else if (ReportsList.ReportStatus != "Latest")
                {
                    ObjMyReports.MovetoPast = "";
                    ObjMyReports.Status = "This Report is Archived";
                    ObjMyReports.StatusVisible = false;
                    ObjMyReports.ArchiImageVisible = false;
                }
                try
                {
                    if (ReportsList.CountryName == null || ReportsList.CountryName.ToString() == "")
                    {

                        ObjMyReports.CountryName = "";
                    }
                    else
                    {
                        ObjMyReports.CountryName = ReportsList.CountryName.ToString();
                    }
                }
                catch (Exception ex)
                {
                    var msg = ex.Message.ToString();
                }
                try
                {
                    // Any Update exception is swallowed and reported as a false result.
                    ApiConstants._gbconnection.Update(ObjMyReports);
                    result = true;
                }
                catch (Exception exp)
                {
                    result = false;
                }
            }
            return result;
        }
    }
}
