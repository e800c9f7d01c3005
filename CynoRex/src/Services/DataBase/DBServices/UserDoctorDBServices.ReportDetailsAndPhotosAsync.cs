/*
 * Copies report and report-photo data from a MyReportsAsync into local SQLite tables through the
 * shared ApiConstants._gbconnection, and adds two static readers for the medicine schedule and
 * prescription tables. Report rows are built one per incoming item, and display fields such as the
 * doctor title, test and centre names and archive status are worked out during the copy. Each
 * report's thumbnail path comes from photo rows already stored for the same ReportId, passed along
 * through the instance field _Bytes, so the order in which photo and report writers are called
 * matters. The photo writers either insert rows directly or first write each thumbnail into a
 * folder and record the resulting local path. Three of the four writers fall back to Update when
 * Insert throws, and every writer's bool reflects only the last item it processed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.DataBase;
using SQLite;
using Newtonsoft.Json;
using CynoRex.Models;
using CynoRex.Models.WebApiModelAsync;
using PCLStorage;
using CynoRex.Services.DataBase.DBServices;

namespace CynoRex.Services.DataBase.DBServices
{
    public partial class UserDoctorDBServices : IUserDoctorDBServices
    {

        /// <summary>
        /// Turns each item of ObjMyReportsList into a myreports row and stores it. The method is
        /// marked async but contains no await, so all of its work runs synchronously before the
        /// returned task completes.
        /// </summary>
        public async Task<bool> InsertMyReportsDetailsAsync(MyReportsAsync userdoctorlist)
        {
            // Overwritten on every item, so a failure on an early report followed by a successful
            // last one still returns true; a null argument or an empty list returns false.
            bool result = false;
            List<MyReportPhotos> MyReportPhotosList = new List<MyReportPhotos>();
            // A non-null argument whose ObjMyReportsList is null is not guarded here, so Count
            // would throw.
            if (userdoctorlist != null && userdoctorlist.ObjMyReportsList.Count > 0)
            {
                for (int i = 0; i < userdoctorlist.ObjMyReportsList.Count; i++)
                {
                    myreports ObjMyReport = new myreports();
                    // Looks up the photos already stored for this ReportId. Photos written after
                    // this call are not seen, so the report keeps a null thumbnail until it is
                    // copied again.
                    MyReportPhotosList = getuserMyReportPhotoswithDId(userdoctorlist.ObjMyReportsList.ToList()[i].ReportId);
                    if (MyReportPhotosList.Count > 0)
                    {
                        // Only the first stored photo's local path becomes the report's thumbnail.
                        // _Bytes is cleared when the report has no stored photo.
                        _Bytes = MyReportPhotosList[0].PhotolocalPath;
                    }
                    else
                    {
                        _Bytes = null;
                    }
                    // Each ToList() builds a new list only to index item i; every read on the
                    // following lines refers to the same source item.
                    ObjMyReport.DoctorId = userdoctorlist.ObjMyReportsList.ToList()[i].DoctorId;
                    ObjMyReport.TestId = userdoctorlist.ObjMyReportsList.ToList()[i].TestId;
                    ObjMyReport.TestName = userdoctorlist.ObjMyReportsList.ToList()[i].TestName;
                    ObjMyReport.ReportId = userdoctorlist.ObjMyReportsList.ToList()[i].ReportId;

                    // Contains is case-sensitive, so "dr" or "DR" falls through to the last
                    // branch. A null DoctorFullName is stored as null.
                    if (userdoctorlist.ObjMyReportsList.ToList()[i].DoctorFullName == null || userdoctorlist.ObjMyReportsList.ToList()[i].DoctorFullName.Contains("Dr."))
                    {
                        ObjMyReport.DoctorFullName = userdoctorlist.ObjMyReportsList.ToList()[i].DoctorFullName;
                    }
                    else if (userdoctorlist.ObjMyReportsList.ToList()[i].DoctorFullName.Contains("Dr"))
                    {
                        // Example: "Dr John" becomes "Dr. John". Replace rewrites every "Dr" in
                        // the string, not only a leading one.
                        ObjMyReport.DoctorFullName = userdoctorlist.ObjMyReportsList.ToList()[i].DoctorFullName.Replace("Dr", "Dr.");
                    }
                    else
                    {
                        // Example: "John Smith" becomes "Dr.John Smith", with no space added after
                        // the prefix.
                        ObjMyReport.DoctorFullName = "Dr." + userdoctorlist.ObjMyReportsList.ToList()[i].DoctorFullName;
                    }

                    // DoctorName keeps the incoming name exactly as received, without the title
                    // handling applied to DoctorFullName.
                    ObjMyReport.DoctorName = userdoctorlist.ObjMyReportsList.ToList()[i].DoctorFullName;
                    ObjMyReport.DiagnosticCenterId = userdoctorlist.ObjMyReportsList.ToList()[i].DiagnosticCenterId;
                    ObjMyReport.ReportTypeId = userdoctorlist.ObjMyReportsList.ToList()[i].ReportTypeId;

                    // Overrides the TestName set above. Only the exact, case-sensitive value
                    // "Others" swaps in UserDefinedReportName.
                    if (userdoctorlist.ObjMyReportsList.ToList()[i].TestName != "Others")
                    {
                        ObjMyReport.TestName = userdoctorlist.ObjMyReportsList.ToList()[i].TestName;
                    }
                    else
                    {
                        ObjMyReport.TestName = userdoctorlist.ObjMyReportsList.ToList()[i].UserDefinedReportName;
                    }

                    // Three cases: a real centre name is kept, a null name becomes an empty
                    // string, and "Others" is replaced by DiagnosticUserDefinedName.
                    if (userdoctorlist.ObjMyReportsList.ToList()[i].DiagnosticMasterCentreName != null && userdoctorlist.ObjMyReportsList.ToList()[i].DiagnosticMasterCentreName != "Others")
                    {
                        ObjMyReport.DiagnosticCenterName = userdoctorlist.ObjMyReportsList.ToList()[i].DiagnosticMasterCentreName;
                    }
                    else if (userdoctorlist.ObjMyReportsList.ToList()[i].DiagnosticMasterCentreName == null)
                    {
                        ObjMyReport.DiagnosticCenterName = "";
                    }
                    else
                    {
                        ObjMyReport.DiagnosticCenterName = userdoctorlist.ObjMyReportsList.ToList()[i].DiagnosticUserDefinedName;
                    }
                    // int.Parse sits outside every try block, so a null or non-numeric UserId
                    // throws out of the method, and rows already written for earlier items stay in
                    // the table.
                    ObjMyReport.UserId = int.Parse(userdoctorlist.ObjMyReportsList.ToList()[i].UserId);
                    ObjMyReport.RefreshDateTime = userdoctorlist.ObjMyReportsList.ToList()[i].RefreshDateTime;
                    ObjMyReport.DateOfReport = userdoctorlist.ObjMyReportsList.ToList()[i].DateOfReport;
                    ObjMyReport.DiagnosticUserDefinedName = userdoctorlist.ObjMyReportsList.ToList()[i].DiagnosticUserDefinedName;
                    ObjMyReport.UserDefinedReportName = userdoctorlist.ObjMyReportsList.ToList()[i].UserDefinedReportName;
                    ObjMyReport.ReportStatus = userdoctorlist.ObjMyReportsList.ToList()[i].ReportStatus;
                    ObjMyReport.IsDeleted = userdoctorlist.ObjMyReportsList.ToList()[i].IsDeleted;
                    ObjMyReport.IsUpdated = userdoctorlist.ObjMyReportsList.ToList()[i].IsUpdated;
                    // "Latest" shows the archive action and status; any other value, null
                    // included, falls to the archived display.
                    if ((userdoctorlist.ObjMyReportsList.ToList()[i].ReportStatus == "Latest"))
                    {
                        ObjMyReport.MovetoPast = "Archive";
                        ObjMyReport.Status = "Latest";
                        ObjMyReport.StatusVisible = true;
                        ObjMyReport.ArchiImageVisible = true;
                    }
                    else if ((userdoctorlist.ObjMyReportsList.ToList()[i].ReportStatus != "Latest"))
                    {
                        // The else-if test above is always true when reached, so this branch acts
                        // as a plain else.
                        ObjMyReport.MovetoPast = "";
                        ObjMyReport.Status = "This Report is Archived";
                        ObjMyReport.StatusVisible = false;
                        ObjMyReport.ArchiImageVisible = false;
                    }
                    // Holds the first stored photo's local path for this report, or null when it
                    // has none, as set at the start of this iteration.
                    ObjMyReport.ReportPhoto = _Bytes;
                    ObjMyReport.countryId = userdoctorlist.ObjMyReportsList.ToList()[i].CountryID;
                    try
                    {
                        // A null or empty code is normalised to an empty string, so the stored
                        // column is never null from this path.
                        if (userdoctorlist.ObjMyReportsList.ToList()[i].CountryCode == null || userdoctorlist.ObjMyReportsList.ToList()[i].CountryCode == "")
                        {
                            userdoctorlist.ObjMyReportsList.ToList()[i].CountryCode = "";
                            ObjMyReport.CountryCode = "";
                        }
                        else
                        {
                            ObjMyReport.CountryCode = userdoctorlist.ObjMyReportsList.ToList()[i].CountryCode.ToString();
                        }
                    }
                    catch (Exception ex)
                    {
                        string h = ex.Message.ToString();
                    }
                    try
                    {
                        // Same normalisation as CountryCode: a null or empty name is stored as an
                        // empty string.
                        if (userdoctorlist.ObjMyReportsList.ToList()[i].CountryName == null || userdoctorlist.ObjMyReportsList.ToList()[i].CountryName.ToString() == "")
                        {
                            ObjMyReport.CountryName = "";
                        }
                        else
                        {
                            ObjMyReport.CountryName = userdoctorlist.ObjMyReportsList.ToList()[i].CountryName.ToString();
                        }
                    }
                    catch (Exception ex)
                    {
                        string hs = ex.Message.ToString();
                    }
                    try
                    {
                        // Insert throws when the row clashes with an existing one. Update, which
                        // in sqlite-net matches by primary key, then overwrites the stored report,
                        // so re-syncing the same report refreshes it instead of failing.
                        ApiConstants._gbconnection.Insert(ObjMyReport);
                        result = true;
                    }
                    catch (Exception EX)
                    {
                        try
                        {
                            ApiConstants._gbconnection.Update(ObjMyReport);
                            result = true;
                        }
                        catch (Exception exs)
                        {
                            result = false;
                            string hs = EX.Message.ToString();
                        }
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Stores each ObjMyReportPhotosList item as a MyReportPhotos row without touching files,
        /// so PhotolocalPath is left unset. Despite its name it is synchronous and returns a plain
        /// bool.
        /// </summary>
        public bool InsertMyReportPhotosAsync(MyReportsAsync MyReportPhotoslist)
        {
            bool result = false;
            if (MyReportPhotoslist != null && MyReportPhotoslist.ObjMyReportPhotosList.Count > 0)
            {
                for (int i = 0; i < MyReportPhotoslist.ObjMyReportPhotosList.Count; i++)
                {
                    MyReportPhotos ObjMyReportPhotoslist = new MyReportPhotos();
                    ObjMyReportPhotoslist.ReportId = MyReportPhotoslist.ObjMyReportPhotosList.ToList()[i].ReportId;
                    ObjMyReportPhotoslist.UserId = int.Parse(MyReportPhotoslist.ObjMyReportPhotosList.ToList()[i].UserId);
                    ObjMyReportPhotoslist.ReportPhotoId = MyReportPhotoslist.ObjMyReportPhotosList.ToList()[i].ReportPhotoId;
                    ObjMyReportPhotoslist.Reportimagename = MyReportPhotoslist.ObjMyReportPhotosList.ToList()[i].Reportimagename;
                    ObjMyReportPhotoslist.Caption = MyReportPhotoslist.ObjMyReportPhotosList.ToList()[i].Caption;
                    // Marks the row as having come from the server list rather than being created
                    // locally.
                    ObjMyReportPhotoslist.IsOnline = "Yes";
                    try
                    {
                        // Unlike the other writers there is no Update fallback, so an item whose
                        // Insert throws is skipped and sets result to false unless a later item
                        // succeeds.
                        ApiConstants._gbconnection.Insert(ObjMyReportPhotoslist);
                        result = true;
                    }
                    catch (Exception ex)
                    {
                        result = false;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Like InsertMyReportPhotosAsync, but each thumbnail is first written into FolderPath and
        /// the returned path is saved on the row. Photos are processed one at a time, each awaiting
        /// its file write before the database write.
        /// </summary>
        public async Task<bool> InsertMyReportPhotosAsyncfolder(MyReportsAsync MyReportPhotoslist, IFolder FolderPath)
        {
            bool result = false;
            if (MyReportPhotoslist != null && MyReportPhotoslist.ObjMyReportPhotosList.Count > 0)
            {
                for (int i = 0; i < MyReportPhotoslist.ObjMyReportPhotosList.Count; i++)
                {
                    MyReportPhotos ObjMyReportPhotoslist = new MyReportPhotos();
                    ObjMyReportPhotoslist.ReportId = MyReportPhotoslist.ObjMyReportPhotosList.ToList()[i].ReportId;
                    ObjMyReportPhotoslist.UserId = int.Parse(MyReportPhotoslist.ObjMyReportPhotosList.ToList()[i].UserId);
                    ObjMyReportPhotoslist.ReportPhotoId = MyReportPhotoslist.ObjMyReportPhotosList.ToList()[i].ReportPhotoId;
                    ObjMyReportPhotoslist.Reportimagename = MyReportPhotoslist.ObjMyReportPhotosList.ToList()[i].Reportimagename;
                    ObjMyReportPhotoslist.Caption = MyReportPhotoslist.ObjMyReportPhotosList.ToList()[i].Caption;
                    ObjMyReportPhotoslist.IsOnline = "Yes";
                    // Cleared here. Only the thumbnail path is filled in by this method.
                    ObjMyReportPhotoslist.photolargelocalfilepath = "";
                    ObjMyReportPhotoslist.IsDeleted = MyReportPhotoslist.ObjMyReportPhotosList.ToList()[i].IsDeleted;
                    try
                    {
                        // A present thumbnail is written under the "MyReportsPhotos" name and
                        // Status is set to true; a missing thumbnail leaves an empty path and
                        // Status false.
                        if (MyReportPhotoslist.ObjMyReportPhotosList.ToList()[i].ReportImagethumbnail != null)
                        {
                            string Iamgepath = await PCLHsFileSystem.StoreThumbnailImagesFile_Bytes(FolderPath, MyReportPhotoslist.ObjMyReportPhotosList.ToList()[i].ReportImagethumbnail, "MyReportsPhotos");
                            ObjMyReportPhotoslist.PhotolocalPath = Iamgepath;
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
                        // When the file write throws, the path is cleared but Status keeps its
                        // default, and the row is still inserted below.
                        ex.ToString();
                        ObjMyReportPhotoslist.PhotolocalPath = "";
                    }
                    try
                    {
                        // Same Insert-then-Update sequence as for reports, so re-sending a photo
                        // refreshes its stored row, including the new local path.
                        ApiConstants._gbconnection.Insert(ObjMyReportPhotoslist);
                        result = true;
                    }
                    catch (Exception EX)
                    {
                        try
                        {
                            ApiConstants._gbconnection.Update(ObjMyReportPhotoslist);
                            result = true;
                        }
                        catch (Exception exs)
                        {
                            result = false;
                            string hs = exs.Message.ToString();
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Static twin of InsertMyReportPhotosAsyncfolder, so it needs no instance. It reads
        /// ObjPatientReportPhotosList instead and stores the rows in the same MyReportPhotos table.
        /// </summary>
        public static async Task<bool> InsertReportPhoAsyncfolder(MyReportsAsync MyReportPhotoslist, IFolder FolderPath)
        {
            bool result = false;
            if (MyReportPhotoslist != null && MyReportPhotoslist.ObjPatientReportPhotosList.Count > 0)
            {
                for (int i = 0; i < MyReportPhotoslist.ObjPatientReportPhotosList.Count; i++)
                {
                    MyReportPhotos ObjMyReportPhotoslist = new MyReportPhotos();
                    ObjMyReportPhotoslist.ReportId = MyReportPhotoslist.ObjPatientReportPhotosList.ToList()[i].ReportId;
                    ObjMyReportPhotoslist.UserId = int.Parse(MyReportPhotoslist.ObjPatientReportPhotosList.ToList()[i].UserId);
                    ObjMyReportPhotoslist.ReportPhotoId = MyReportPhotoslist.ObjPatientReportPhotosList.ToList()[i].ReportPhotoId;
                    ObjMyReportPhotoslist.Reportimagename = MyReportPhotoslist.ObjPatientReportPhotosList.ToList()[i].Reportimagename;
                    ObjMyReportPhotoslist.Caption = MyReportPhotoslist.ObjPatientReportPhotosList.ToList()[i].Caption;
                    ObjMyReportPhotoslist.IsOnline = "Yes";
                    ObjMyReportPhotoslist.photolargelocalfilepath = "";
                    ObjMyReportPhotoslist.IsDeleted = MyReportPhotoslist.ObjPatientReportPhotosList.ToList()[i].IsDeleted;
                    try
                    {
                        if (MyReportPhotoslist.ObjPatientReportPhotosList.ToList()[i].ReportImagethumbnail != null)
                        {
                            // Uses StoreThumbnailImagesFile_Basetobyte rather than
                            // StoreThumbnailImagesFile_Bytes, so each list goes through its own
                            // file helper.
                            string Iamgepath = await PCLHsFileSystem.StoreThumbnailImagesFile_Basetobyte(FolderPath, MyReportPhotoslist.ObjPatientReportPhotosList.ToList()[i].ReportImagethumbnail, "MyReportsPhotos");
                            ObjMyReportPhotoslist.PhotolocalPath = Iamgepath;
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
                        ex.ToString();
                        ObjMyReportPhotoslist.PhotolocalPath = "";
                    }
                    try
                    {
                        ApiConstants._gbconnection.Insert(ObjMyReportPhotoslist);
                        result = true;
                    }
                    catch (Exception EX)
                    {
                        try
                        {
                            ApiConstants._gbconnection.Update(ObjMyReportPhotoslist);
                            result = true;
                        }
                        catch (Exception exs)
                        {
                            result = false;
                            string hs = exs.Message.ToString();
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns every addmedicineschedule row whose MyMedicineId equals the argument, or an
        /// empty list when none match.
        /// </summary>
        public static List<addmedicineschedule> getmyrxregularrxsoswithMIdForPharmacy(int MyMedicineId)
        {
            List<addmedicineschedule> ObjMymedilist = new List<addmedicineschedule>();
            return ApiConstants._gbconnection.Table<addmedicineschedule>().Where(x => x.MyMedicineId.Equals(MyMedicineId)).ToList();
        }

        /// <summary>
        /// Returns every stored prescription row without filtering. No await occurs, so the task is
        /// already complete when it is returned.
        /// </summary>
        public static async Task<List<mymedicineprescription>> getMyPrescriptionstatic()
        {
            List<mymedicineprescription> Objlist = new List<mymedicineprescription>();
            return ApiConstants._gbconnection.Table<mymedicineprescription>().ToList();
        }
              
    }


}
