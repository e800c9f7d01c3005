/*
 * Stores and reads a user's doctor reports and their photos in the local SQLite database. Most
 * methods go through the shared ApiConstants._gbconnection. The two insert methods copy each
 * incoming report into a new myreports row and look up the first stored photo with the same
 * ReportId to fill ReportPhoto. They also derive display fields such as Status and MovetoPast from
 * ReportStatus, and fall back to an update when an insert throws. Photo rows are read while
 * reports are inserted, so the photos have to be stored first for ReportPhoto to come from them.
 */
using System;
using MvvmCross.Plugins.Sqlite;
using System.Collections.Generic;
using CynoRex.Services.DataBase.Tables;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Platform;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.PCLUtils;
using System.Net.Http;
using Newtonsoft;
using SQLite;
using System.Linq.Expressions;


namespace CynoRex.Services.DataBase.DBServices
{
    public partial class UserDoctorDBServices : IUserDoctorDBServices
    {

        /// <summary>
        /// Returns every report whose ReportStatus is not "Latest", with the highest ReportId
        /// first. For example, rows 3 (Latest), 5 and 7 give [7, 5]. It takes no argument, so it
        /// covers all users' rows in the table.
        /// </summary>
        async public Task<List<myreports>> GetPastReportsListDBByID()
        {

            List<myreports> reportsList = null;
            // Opens a connection through the MvvmCross SQLite factory instead of using the shared
            // ApiConstants connection.
            SQLiteConnection _gbconnection = Mvx.Resolve<IMvxSqliteConnectionFactory>().GetConnection(ApiConstants.DataBaseName);
            // The filter and ordering are translated by sqlite-net into the SQL query, so the rows
            // are sorted by the database rather than in memory.
            reportsList = _gbconnection.Table<myreports>().Where(x => x.ReportStatus != "Latest").OrderByDescending(y => y.ReportId).ToList();
            return reportsList;

        }

        /// <summary>
        /// Returns every stored report whose ReportId equals the argument, or an empty list when
        /// none match.
        /// </summary>
        public static List<myreports> getmyreportslistfromDBwithDId(int ReportId)
        {

            List<myreports> userList = new List<myreports>();
            userList = ApiConstants._gbconnection.Table<myreports>().Where(x => x.ReportId.Equals(ReportId)).ToList();
            return userList;

        }
        //Insert MyReports
        public bool InsertMyReports(List<myreports> userdoctorlist)
        {
            // isInsert is overwritten for each report, so the result reflects only the last report
            // processed. A null or empty list returns false without touching the database.
            bool isInsert = false;

            List<MyReportPhotos> _myreportphotoslist = new List<MyReportPhotos>();

            if (userdoctorlist != null && userdoctorlist.Count > 0)
            {

                for (int i = 0; i < userdoctorlist.Count; i++)
                {

                    myreports _details = new myreports();

                    // Only the first photo found for the report is used. Its base64 thumbnail is
                    // decoded into raw bytes.
                    _myreportphotoslist = getuserMyReportPhotoswithDId(userdoctorlist.ToList()[i].ReportId);

                    if (_myreportphotoslist.Count > 0)
                    {
                        // When the report has no stored photo, this decode is skipped.
                        _bytes = Convert.FromBase64String(_myreportphotoslist[0].ReportImagethumbnail.ToString());
                    }

                    _details.DoctorId = userdoctorlist.ToList()[i].DoctorId;
                    _details.TestId = userdoctorlist.ToList()[i].TestId;

                    _details.TestName = userdoctorlist.ToList()[i].TestName;


                    _details.ReportId = userdoctorlist.ToList()[i].ReportId;
                    // Makes sure the display name has a "Dr." prefix. Contains is case-sensitive
                    // and matches anywhere in the name. "Dr. Name" is kept, "Dr Name" becomes "Dr.
                    // Name" because every "Dr" is replaced, and "Name" becomes "Dr.Name" with no
                    // space.
                    if (userdoctorlist.ToList()[i].DoctorFullName.Contains("Dr."))
                    {
                        _details.DoctorFullName = userdoctorlist.ToList()[i].DoctorFullName;
                    }
                    else if (userdoctorlist.ToList()[i].DoctorFullName.Contains("Dr"))
                    {
                        _details.DoctorFullName = userdoctorlist.ToList()[i].DoctorFullName.Replace("Dr", "Dr.");
                    }
                    else
                    {
                        _details.DoctorFullName = "Dr." + userdoctorlist.ToList()[i].DoctorFullName;
                    }
                    // DoctorName keeps the name exactly as received, without the prefix rule
                    // applied above.
                    _details.DoctorName = userdoctorlist.ToList()[i].DoctorFullName;
                    _details.DiagnosticCenterId = userdoctorlist.ToList()[i].DiagnosticCenterId;
                    _details.DiagnosticCenterName = userdoctorlist.ToList()[i].DiagnosticCenterName;
                    _details.ReportTypeName = userdoctorlist.ToList()[i].ReportTypeName;
                    _details.ReportTypeId = userdoctorlist.ToList()[i].ReportTypeId;
                    _details.UserId = userdoctorlist.ToList()[i].UserId;
                    _details.RefreshDateTime = userdoctorlist.ToList()[i].RefreshDateTime;
                    _details.DateOfReport = userdoctorlist.ToList()[i].DateOfReport;

                    _details.CreatedDate = userdoctorlist.ToList()[i].CreatedDate;
                    _details.ReportPhoto = _Bytes;
                    _details.countryId = userdoctorlist.ToList()[i].countryId;
                    _details.ReportStatus = userdoctorlist.ToList()[i].ReportStatus;
                    _details.IsUpdated = userdoctorlist.ToList()[i].IsUpdated;
                    _details.IsDeleted = userdoctorlist.ToList()[i].IsDeleted;
                    // A "Latest" report shows the Archive action, the status label and the archive
                    // image. Any other status, null included, is shown as archived with both of
                    // those hidden.
                    if (userdoctorlist.ToList()[i].ReportStatus == "Latest")
                    {
                        _details.MovetoPast = "Archive";
                        _details.Status = "Latest";
                        _details.StatusVisible = true;
                        _details.ArchiImageVisible = true;
                    }
                    else if (userdoctorlist.ToList()[i].ReportStatus != "Latest")
                    {
                        _details.MovetoPast = "";
                        _details.Status = "This Report is Archived";
                        _details.StatusVisible = false;
                        _details.ArchiImageVisible = false;
                    }

                    // A null or empty CountryCode is stored as an empty string. Any exception here
                    // is swallowed and CountryCode is left unset on the new row.
                    try
                    {
                        if (userdoctorlist.ToList()[i].CountryCode == null || userdoctorlist.ToList()[i].CountryCode == "")
                        {
                            // This also writes the empty string back into the caller's item, not
                            // just the new row.
                            userdoctorlist.ToList()[i].CountryCode = "";
                            _details.CountryCode = "";

                        }
                        else
                        {
                            _details.CountryCode = userdoctorlist.ToList()[i].CountryCode.ToString();

                        }
                    }
                    catch (Exception ex)
                    {
                        var s = ex.Message.ToString();
                    }
                    try
                    {

                        // Same normalisation as CountryCode: null or empty becomes "", and
                        // exceptions are swallowed.
                        if (userdoctorlist.ToList()[i].CountryName == null || userdoctorlist.ToList()[i].CountryName.ToString() == "")
                        {
                            _details.CountryName = "";
                        }
                        else
                        {
                            _details.CountryName = userdoctorlist.ToList()[i].CountryName.ToString();

                        }
                    }
                    catch (Exception ex)
                    {
                        var s = ex.Message.ToString();
                    }
                    // Insert is tried first. If it throws, the same object is written with Update,
                    // which sqlite-net matches by the table's primary key, so a report that is
                    // already stored gets refreshed.
                    try
                    {
                        ApiConstants._gbconnection.Insert(_details);
                        isInsert = true;
                    }
                    catch (Exception ex)
                    {
                        try
                        {
                            ApiConstants._gbconnection.Update(_details);
                            isInsert = true;
                        }
                        catch (Exception eex)
                        {
                            // When both insert and update fail, this report is marked as failed. A
                            // later report in the list can still set isInsert back to true.
                            isInsert = false;
                            var ss = eex.Message.ToString();
                        }
                    }
                }
            }
            return isInsert;
        }

        /// <summary>
        /// Declared async but contains no await, so it runs synchronously and returns an already
        /// completed task. Unlike InsertMyReports, ReportPhoto holds the first photo's
        /// PhotolocalPath, or null when there is no photo, and DoctorFullName is copied without the
        /// "Dr." rule.
        /// </summary>
        public static async Task<bool> InsertMyReports_v1(List<myreports> userdoctorlist)
        {
            bool isInsert = false;

            List<MyReportPhotos> _myreportphotoslist = new List<MyReportPhotos>();

            if (userdoctorlist != null && userdoctorlist.Count > 0)
            {

                for (int i = 0; i < userdoctorlist.Count; i++)
                {

                    myreports _details = new myreports();

                    // Photos are looked up by the incoming report's ReportId for every item in the
                    // list.
                    _myreportphotoslist = getuserMyReportPhotoswithDId(userdoctorlist.ToList()[i].ReportId);

                    if (_myreportphotoslist.Count > 0)
                    {
                        _bytes_v1 = _myreportphotoslist[0].PhotolocalPath;
                    }
                    else
                    {
                        // Reset on every report without a photo, so each row gets only its own
                        // photo path.
                        _bytes_v1 = null;
                    }

                    _details.DoctorId = userdoctorlist.ToList()[i].DoctorId;
                    _details.DoctorId = userdoctorlist.ToList()[i].DoctorId;
                    _details.TestId = userdoctorlist.ToList()[i].TestId;

                    _details.TestName = userdoctorlist.ToList()[i].TestName;


                    _details.ReportId = userdoctorlist.ToList()[i].ReportId;
                    _details.DoctorFullName = userdoctorlist.ToList()[i].DoctorFullName;
                    _details.DoctorName = userdoctorlist.ToList()[i].DoctorFullName;
                    _details.DiagnosticCenterId = userdoctorlist.ToList()[i].DiagnosticCenterId;
                    _details.ReportTypeId = userdoctorlist.ToList()[i].ReportTypeId;
                    _details.ReportTypeName = userdoctorlist.ToList()[i].ReportTypeName;

                    // The free-text name replaces the master name only when the master value is
                    // exactly "Others". For example, TestName "Others" with UserDefinedReportName
                    // "Lipid profile" stores "Lipid profile". This overrides the TestName assigned
                    // above.
                    if (userdoctorlist.ToList()[i].TestName != "Others")
                    {
                        _details.TestName = userdoctorlist.ToList()[i].TestName;
                    }
                    else
                    {
                        _details.TestName = userdoctorlist.ToList()[i].UserDefinedReportName;
                    }

                    // Same rule for the centre: "Others" switches to DiagnosticUserDefinedName,
                    // and any other value, null included, is copied as it is.
                    if (userdoctorlist.ToList()[i].DiagnosticMasterCentreName != "Others")
                    {
                        _details.DiagnosticCenterName = userdoctorlist.ToList()[i].DiagnosticMasterCentreName;
                    }
                    else
                    {
                        _details.DiagnosticCenterName = userdoctorlist.ToList()[i].DiagnosticUserDefinedName;
                    }


                    // UserId goes through its string form and int.Parse. If that text is not an
                    // integer, int.Parse throws; nothing here catches it, so the whole call fails
                    // partway through the list.
                    _details.UserId = int.Parse(userdoctorlist.ToList()[i].UserId.ToString());
                    _details.RefreshDateTime = userdoctorlist.ToList()[i].RefreshDateTime;
                    _details.DateOfReport = userdoctorlist.ToList()[i].DateOfReport;

                    _details.CreatedDate = userdoctorlist.ToList()[i].CreatedDate;
                    _details.UpdatedDate = userdoctorlist.ToList()[i].UpdatedDate;
                    _details.DiagnosticUserDefinedName = userdoctorlist.ToList()[i].DiagnosticUserDefinedName;
                    _details.UserDefinedReportName = userdoctorlist.ToList()[i].UserDefinedReportName;
                    _details.ReportPhoto = _bytes_v1;
                    _details.countryId = userdoctorlist.ToList()[i].countryId;
                    _details.IsDeleted = userdoctorlist.ToList()[i].IsDeleted;

                    _details.IsUpdated = userdoctorlist.ToList()[i].IsUpdated;
                    try
                    {
                        if (userdoctorlist.ToList()[i].CountryCode == null || userdoctorlist.ToList()[i].CountryCode == "")
                        {
                            _details.CountryCode = "";

                        }
                        else
                        {
                            _details.CountryCode = userdoctorlist.ToList()[i].CountryCode.ToString();

                        }
                    }
                    catch (Exception ex)
                    {
                        var s = ex.Message.ToString();
                    }

                    // ReportStatus is copied before the display fields are derived from it, using
                    // the same Latest/archived rule as InsertMyReports.
                    _details.ReportStatus = userdoctorlist.ToList()[i].ReportStatus;
                    if (userdoctorlist.ToList()[i].ReportStatus == "Latest")
                    {
                        _details.MovetoPast = "Archive";
                        _details.Status = "Latest";
                        _details.StatusVisible = true;
                        _details.ArchiImageVisible = true;
                    }
                    else if (userdoctorlist.ToList()[i].ReportStatus != "Latest")
                    {
                        _details.MovetoPast = "";
                        _details.Status = "This Report is Archived";
                        _details.StatusVisible = false;
                        _details.ArchiImageVisible = false;
                    }

                    try
                    {
                        if (userdoctorlist.ToList()[i].CountryName == null || userdoctorlist.ToList()[i].CountryName.ToString() == "")
                        {
                            _details.CountryName = "";
                        }
                        else
                        {
                            _details.CountryName = userdoctorlist.ToList()[i].CountryName.ToString();
                        }
                    }
                    catch (Exception ex)
                    {
                        var s = ex.Message.ToString();
                    }
                    // Insert-then-Update fallback, with the same last-item-wins result as in
                    // InsertMyReports.
                    try
                    {
                        ApiConstants._gbconnection.Insert(_details);
                        isInsert = true;
                    }
                    catch (Exception ex)
                    {
                        try
                        {
                            ApiConstants._gbconnection.Update(_details);
                            isInsert = true;
                        }
                        catch (Exception eex)
                        {
                            isInsert = false;
                            var ss = eex.Message.ToString();
                        }
                    }
                }
            }
            return isInsert;
        }


        /// <summary>
        /// Accepts a comma-separated list of ids and returns the matching reports in the order the
        /// database yields them.
        /// </summary>
        public static List<myreports> getMyReportByReportID(string ReportIds)
        {
            List<myreports> Reports = new List<myreports>();

            // Null is treated as empty, and each piece is trimmed, with blank pieces dropped. For
            // example, " 4, 9,,12 " gives ["4", "9", "12"].
            string[] ids = (ReportIds ?? "").Split(',').Select(x => x.Trim()).Where(x => x != "").ToArray();
            // One "?" per id, so three ids give "?,?,?". The ids are bound as parameters rather
            // than pasted into the SQL text.
            string placeholders = string.Join(",", ids.Select(x => "?"));
            Reports = ApiConstants._gbconnection.Query<myreports>("SELECT * FROM myreports where ReportId in ( " + placeholders + ")", ids.Cast<object>().ToArray()).ToList();

            return Reports;

        }

        /// <summary>
        /// Returns the photo rows whose ReportPhotoId equals the argument, or an empty list when
        /// none match.
        /// </summary>
        public static List<DataBase.Tables.MyReportPhotos> GetMyReportPhotosByPhotoId(int ReportPhotoId)
        {


            List<MyReportPhotos> myReportPhotosList = new List<MyReportPhotos>();
            myReportPhotosList = ApiConstants._gbconnection.Table<MyReportPhotos>().Where(x => x.ReportPhotoId.Equals(ReportPhotoId)).ToList();
            return myReportPhotosList;



        }

        /// <summary>
        /// Returns all photo rows attached to a report. Both insert methods call it to find the
        /// report's first photo.
        /// </summary>
        public static List<MyReportPhotos> getuserMyReportPhotoswithDId(int ReportId)
        {

            List<MyReportPhotos> poisList = new List<MyReportPhotos>();
            poisList = ApiConstants._gbconnection.Table<MyReportPhotos>().Where(x => x.ReportId.Equals(ReportId)).ToList();
            return poisList;

        }

        /// <summary>
        /// Runs the same query as getuserMyReportPhotoswithDId. With no await inside, the query
        /// runs synchronously on the caller's thread and the result comes back in a completed task.
        /// </summary>
        async public static Task<List<MyReportPhotos>> getASyncMyReportPhotoswithDId(int ReportId)
        {

            List<MyReportPhotos> poisList = new List<MyReportPhotos>();
            poisList = ApiConstants._gbconnection.Table<MyReportPhotos>().Where(x => x.ReportId.Equals(ReportId)).ToList();
            return poisList;

        }



    }
}
