/*
 * Static helpers that read, update, delete and store FAI rows in the local database through the
 * shared connection ApiConstants._gbconnection. The read methods filter one table by a single ID
 * column and return every match as a list. UpdateFAIList and DeleteFAIList change or remove FAI
 * rows and their linked report, prescription, medicine and timing rows. The three InsertFai
 * methods copy API list items into report, prescription or medicine FAI tables and compute display
 * flags from the item fields; when an insert throws they retry as an update. Exceptions are caught
 * inside each method and reported only through the returned bool.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Models.WebApiModelAsync;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Net.Http;
using PCLStorage;

namespace CynoRex.Services.DataBase.DBServices
{
    public partial class UserDoctorDBServices : IUserDoctorDBServices
    {
        /// <summary>
        /// Returns every pafaimedicinedetails row whose MyRxRegularId equals medid, or an empty
        /// list when none match; the list created first is simply replaced by the query result.
        /// </summary>
        public static List<pafaimedicinedetails> GetFAIMedDetailsfromDb(int medid)
        {
            List<pafaimedicinedetails> pafaimedicinedetailslist = new List<pafaimedicinedetails>();
            pafaimedicinedetailslist = ApiConstants._gbconnection.Table<pafaimedicinedetails>().Where(x => x.MyRxRegularId == medid).ToList(); return pafaimedicinedetailslist;
        }
        /// <summary>
        /// Same lookup as GetFAIMedDetailsfromDb but matched on MyRxSosId, so medsosid must be a
        /// SOS id rather than a regular id.
        /// </summary>
        public static List<pafaimedicinedetails> GetFAIMedSOSDetailsfromDb(int medsosid)
        {
            List<pafaimedicinedetails> pafaimedicinedetailslist = new List<pafaimedicinedetails>();
            pafaimedicinedetailslist = ApiConstants._gbconnection.Table<pafaimedicinedetails>().Where(x => x.MyRxSosId == medsosid).ToList(); return pafaimedicinedetailslist;
        }

        /// <summary>
        /// Returns all pafaiprescridetails rows linked to one FAIID, in the order the table returns
        /// them; no sorting is applied.
        /// </summary>
        public static List<pafaiprescridetails> GetFAIPrescriptionfromDb(int faiid)
        {
            List<pafaiprescridetails> pafaipresdetailslist = new List<pafaiprescridetails>();
            pafaipresdetailslist = ApiConstants._gbconnection.Table<pafaiprescridetails>().Where(x => x.FAIID == faiid).ToList(); return pafaipresdetailslist;
        }

        /// <summary>
        /// Returns the medicine detail rows for one FAI by FAIID, unlike GetFAIMedDetailsfromDb,
        /// which filters by MyRxRegularId.
        /// </summary>
        public static List<pafaimedicinedetails> GetFAIMedicinefromDb(int faiid)
        {
            List<pafaimedicinedetails> pafaimedicinedetailslist = new List<pafaimedicinedetails>();
            pafaimedicinedetailslist = ApiConstants._gbconnection.Table<pafaimedicinedetails>().Where(x => x.FAIID == faiid).ToList(); return pafaimedicinedetailslist;
        }
        /// <summary>
        /// Returns the pafaimedicinetimings rows for one regular medicine id; DeleteFAIList removes
        /// these same rows by MyRxRegularId.
        /// </summary>
        public static List<pafaimedicinetimings> GetFAIMedicineTimefromDb(int regularid)
        {
            List<pafaimedicinetimings> pafaimedicinetimgslist = new List<pafaimedicinetimings>();
            pafaimedicinetimgslist = ApiConstants._gbconnection.Table<pafaimedicinetimings>().Where(x => x.MyRxRegularId == regularid).ToList(); return pafaimedicinetimgslist;
        }

        /// <summary>
        /// Runs one UPDATE per item, with no transaction. If item 3 throws, items 1 and 2 stay
        /// updated and the method returns false. An empty list returns false. An FAIID that matches
        /// no row raises no error, so that item still counts as success.
        /// </summary>
        public static bool UpdateFAIList(IList<ObjFaIUpdateList> failist)
        {
            bool status = false;
            try
            {
                for (int i = 0; i < failist.Count; i++)
                {
                    // The three values bind in order to the three ? placeholders, so the argument
                    // order must match the SQL text.
                    ApiConstants._gbconnection.Execute("Update failist set FAIStatusID = ?, FAIStatusName= ? where FAIID = ?", failist[i].FAIStatusID, failist[i].FAIStatusName, failist[i].FAIID);status = true;
                }
            }catch(Exception e)
            {
                e.Message.ToString();
                // Any exception ends the loop, so items after the failing one are not updated.
                status = false;
            }
            return status;
        }

        /// <summary>
        /// Removes each listed FAI and its dependent rows from failist, pafaireportdetails,
        /// pafaiprescridetails, pafaimedicinedetails and pafaimedicinetimings. There is no
        /// transaction: a failure part-way leaves earlier items and earlier tables already deleted,
        /// and the method returns false.
        /// </summary>
        public static bool DeleteFAIList(IList<ObjFaIDeleteList> failist)
        {
            bool status = false;
            try
            {
                for(int i =0;i < failist.Count;i++)
                {
                  // The medicine rows are read before anything is deleted, because their
                  // MyRxRegularId values are needed below to find the timing rows, and the detail
                  // rows themselves are deleted inside that loop.
                  List<pafaimedicinedetails> pamedicinedetails = GetFAIMedListfromDb(failist[i].FAIID);
                    ApiConstants._gbconnection.Execute("Delete from failist where FAIID = ?", failist[i].FAIID);
                    ApiConstants._gbconnection.Execute("Delete from pafaireportdetails where FAIID = ?", failist[i].FAIID);
                    ApiConstants._gbconnection.Execute("Delete from pafaiprescridetails where FAIID = ?", failist[i].FAIID);
                    // Runs once per medicine row found. When the FAI has no medicine rows, neither
                    // the medicine-detail delete nor the timing delete runs for it.
                    for (int j= 0; j < pamedicinedetails.Count; j++)
                    {
                        ApiConstants._gbconnection.Execute("delete from pafaimedicinedetails where FAIID = ?", failist[i].FAIID);
                        // Timings are keyed by MyRxRegularId, not FAIID. This is why the medicine
                        // list had to be captured before its rows were removed.
                        ApiConstants._gbconnection.Execute("delete from pafaimedicinetimings where MyRxRegularId = ?", pamedicinedetails[j].MyRxRegularId);
                    }
                }
                // Set only after every item has been processed, so an empty list returns true,
                // unlike UpdateFAIList.
                status = true;
            }
            catch (Exception e)
            {
                e.Message.ToString();
                status = false;
            }
            return status;
        }

        /// <summary>
        /// Stores report-linked FAI items as faireportlist rows, one row per input item. The
        /// returned status reflects the last item that reached the insert step. If item 1 fails
        /// both insert and update but item 2 inserts, the result is true. An empty list returns
        /// false.
        /// </summary>
        public static bool InsertFaiReportsToDB(IList<ObjFaIListByReport> faireportlist)
        {
            bool status = false;
            try
            {
                Tables.faireportlist reportlist = new Tables.faireportlist();
                if (faireportlist.Count > 0)
                {
                    for (int i = 0; i < faireportlist.Count; i++)
                    {
                        // A new row object is created for each item, so each Insert or Update
                        // works on that item's own data rather than on fields left over from the
                        // previous item.
                        reportlist = new Tables.faireportlist();
                        reportlist.FAIID = faireportlist[i].FAIID;
                        reportlist.ReportID = faireportlist[i].ReportID;
                        reportlist.DoctorId = faireportlist[i].DoctorId;
                        reportlist.ProblemDetails = faireportlist[i].ProblemDetails;
                        reportlist.DoctorName = faireportlist[i].DoctorName;
                        reportlist.UserId = faireportlist[i].UserId; reportlist.FAIDescription = faireportlist[i].FAIDescription;
                        // A null DiagnosisDescription is stored as null, and the check below then
                        // clears the diagnosis display flag.
                        reportlist.DiagnosisDescription = faireportlist[i].DiagnosisDescription?.ToString();
                        reportlist.FAIDate = faireportlist[i].FAIDate;
                        reportlist.FAIStatusID = faireportlist[i].FAIStatusID;
                        // Unlike DiagnosisDescription, this has no null guard. A null
                        // FAIStatusName throws here, the outer catch takes it, and the remaining
                        // items are skipped.
                        reportlist.FAIStatusName = faireportlist[i].FAIStatusName.ToString();
                        reportlist.createdby = faireportlist[i].createdby;
                        reportlist.updatedby = faireportlist[i].updatedby;
                        // The value is stored as text produced by ToString, so its format follows
                        // the current culture.
                        reportlist.RefreshDateTime = faireportlist[i].RefreshDateTime.ToString();
                        reportlist.FAIIsDeleted = faireportlist[i].FAIIsDeleted;
                        reportlist.FAIIsUpdated = faireportlist[i].FAIIsUpdated;
                        // FAIDiagonDes is true only for a non-null, non-empty diagnosis.
                        // Whitespace-only text still counts as present.
                        if (faireportlist[i].DiagnosisDescription != null && faireportlist[i].DiagnosisDescription != "")
                        {
                            reportlist.FAIDiagonDes = true;
                        }
                        else
                        {
                            reportlist.FAIDiagonDes = false;
                        }if (faireportlist[i].FAIStatusID != 1)
                        {
                            // FAIStaVisble is false only for status ID 1. Any other ID, for
                            // example 2 or 0, makes it true.
                            reportlist.FAIStaVisble = true;
                        }
                        else
                        {
                            reportlist.FAIStaVisble = false;
                        }if (faireportlist[i].FAIDescription != null && faireportlist[i].FAIDescription != "")
                        {
                            // FAIInvesDes follows the same non-empty rule, applied to
                            // FAIDescription.
                            reportlist.FAIInvesDes = true;
                        }
                        else
                        {
                            reportlist.FAIInvesDes = false;
                        }
                        try
                        {
                            // A null LanguageType becomes "" both on the stored row and on the
                            // caller's input item, so the caller sees the change after the call.
                            if (faireportlist[i].LanguageType == null)
                            {
                                faireportlist[i].LanguageType = "";
                                reportlist.LanguageType = "";
                            }
                            else
                            {
                                reportlist.LanguageType = faireportlist[i].LanguageType;
                            }
                        }
                        catch (Exception e)
                        {
                            e.Message.ToString();
                            reportlist.LanguageType = "";
                        }
                        try
                        {
                            // If Insert throws, the same object is passed to Update, so a row that
                            // cannot be inserted is updated in place instead. Only when both throw
                            // is status set to false.
                            ApiConstants._gbconnection.Insert(reportlist);
                            status = true;
                        }
                        catch (Exception e)
                        {
                            try
                            {
                                ApiConstants._gbconnection.Update(reportlist);
                                status = true;
                            }
                            catch(Exception es)
                            {
                                es.Message.ToString();
                                status = false;
                            }
                            e.Message.ToString();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception that reaches here stops the loop and leaves status as set by the
                // items already processed.
                e.Message.ToString();
            }
            return status;
        }

        /// <summary>
        /// Returns the report's FAI rows, newest FAIDate first. Rows on the same date are ordered
        /// by higher FAIID first, so FAIIDs 8 and 5 on one date come out as 8, then 5.
        /// </summary>
        public static List<faireportlist> GetFAIRepfromDb(int reportid)
        {
            List<faireportlist> faireportlisttable = new List<faireportlist>();
            faireportlisttable = ApiConstants._gbconnection.Table<faireportlist>().Where(x => x.ReportID == reportid).ToList();
            try
            {
                // FAIDate must be in dd-MM-yyyy format. A single null or differently formatted
                // date throws and makes the whole list fall back to FAIID order.
                faireportlisttable = faireportlisttable.OrderByDescending(x => DateTime.ParseExact(x.FAIDate, "dd-MM-yyyy", null)).ThenByDescending(x => x.FAIID).ToList();
            }
            catch (Exception e)
            {
                e.Message.ToString();
                // Fallback order uses FAIID alone, descending, ignoring dates entirely.
                faireportlisttable = faireportlisttable.OrderByDescending(x => x.FAIID).ToList();
            }
            return faireportlisttable;
        }

        /// <summary>
        /// Same mapping, flag rules, null LanguageType handling and insert-then-update fallback as
        /// InsertFaiReportsToDB, but the rows go into faiprescriptionlist and carry PrescriptionID
        /// instead of ReportID.
        /// </summary>
        public static bool InsertFaiPrescrToDB(IList<ObjFaIListByPrescription> faiprescrlist)
        {
            bool status = false;
            try
            {
                faiprescriptionlist prescrlist = new faiprescriptionlist();
                if (faiprescrlist.Count > 0)
                {
                    for (int i = 0; i < faiprescrlist.Count; i++)
                    {
                        prescrlist = new faiprescriptionlist();
                        prescrlist.FAIID = faiprescrlist[i].FAIID;
                        prescrlist.PrescriptionID = faiprescrlist[i].PrescriptionID;
                        prescrlist.DoctorId = faiprescrlist[i].DoctorId;
                        prescrlist.ProblemDetails = faiprescrlist[i].ProblemDetails;
                        prescrlist.DoctorName = faiprescrlist[i].DoctorName;
                        prescrlist.UserId = faiprescrlist[i].UserId; prescrlist.FAIDescription = faiprescrlist[i].FAIDescription;
                        // A null DiagnosisDescription is stored as null.
                        prescrlist.DiagnosisDescription = faiprescrlist[i].DiagnosisDescription?.ToString();
                        prescrlist.FAIDate = faiprescrlist[i].FAIDate;
                        prescrlist.FAIStatusID = faiprescrlist[i].FAIStatusID;
                        // A null FAIStatusName throws here and ends processing through the outer
                        // catch, as in the report version.
                        prescrlist.FAIStatusName = faiprescrlist[i].FAIStatusName.ToString();
                        prescrlist.createdby = faiprescrlist[i].createdby;
                        prescrlist.updatedby = faiprescrlist[i].updatedby;
                        prescrlist.RefreshDateTime = faiprescrlist[i].RefreshDateTime.ToString();
                        prescrlist.FAIIsDeleted = faiprescrlist[i].FAIIsDeleted;
                        prescrlist.FAIIsUpdated = faiprescrlist[i].FAIIsUpdated;
                        if (faiprescrlist[i].DiagnosisDescription != null && faiprescrlist[i].DiagnosisDescription != "")
                        {
                            prescrlist.FAIDiagonDes = true;
                        }
                        else
                        {
                            prescrlist.FAIDiagonDes = false;
                        }
                        // Status ID 1 hides the status; any other ID shows it.
                        if (faiprescrlist[i].FAIStatusID != 1)
                        {
                            prescrlist.FAIStaVisble = true;
                        }
                        else
                        {
                            prescrlist.FAIStaVisble = false;
                        }
                        if (faiprescrlist[i].FAIDescription != null && faiprescrlist[i].FAIDescription != "")
                        {
                            prescrlist.FAIInvesDes = true;
                        }
                        else
                        {
                            prescrlist.FAIInvesDes = false;
                        }
                        try
                        {
                            // A null LanguageType is also replaced with "" on the caller's item,
                            // not only on the stored row.
                            if (faiprescrlist[i].LanguageType == null)
                            {
                                faiprescrlist[i].LanguageType = "";
                                prescrlist.LanguageType = "";
                            }
                            else
                            {
                                prescrlist.LanguageType = faiprescrlist[i].LanguageType;
                            }
                        }
                        catch (Exception e)
                        {
                            e.Message.ToString();
                            prescrlist.LanguageType = "";
                        }
                        try
                        {
                            // A failed insert is retried as an update of the same object. status
                            // tracks only the most recent item.
                            ApiConstants._gbconnection.Insert(prescrlist);
                            status = true;
                        }
                        catch (Exception e)
                        {
                            try
                            {
                                ApiConstants._gbconnection.Update(prescrlist);
                                status = true;
                            }
                            catch (Exception es)
                            {
                                es.Message.ToString();
                                status = false;
                            }
                            e.Message.ToString();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Reaching this catch skips the remaining items; status keeps whatever the earlier
                // items left in it.
                e.Message.ToString();
            }
            return status;
        }

        /// <summary>
        /// Returns the prescription's FAI rows, newest dd-MM-yyyy FAIDate first with ties broken by
        /// higher FAIID. If any date fails to parse, the list is ordered by FAIID descending only.
        /// </summary>
        public static List<faiprescriptionlist> GetFAIPrescfromDb(int prescid)
        {
            List<faiprescriptionlist> faiprescrlisttable = new List<faiprescriptionlist>();
            faiprescrlisttable = ApiConstants._gbconnection.Table<faiprescriptionlist>().Where(x => x.PrescriptionID == prescid).ToList();
            try
            {
                faiprescrlisttable = faiprescrlisttable.OrderByDescending(x => DateTime.ParseExact(x.FAIDate, "dd-MM-yyyy", null)).ThenByDescending(x => x.FAIID).ToList();
            }
            catch (Exception e)
            {
                e.Message.ToString();
                faiprescrlisttable = faiprescrlisttable.OrderByDescending(x => x.FAIID).ToList();
            }
            return faiprescrlisttable;
        }

        /// <summary>
        /// Same per-item mapping and insert-then-update fallback as the report and prescription
        /// versions, writing faimedicinelist rows that carry MedicineID. An empty list returns
        /// false.
        /// </summary>
        public static bool InsertFaiMedicToDB(IList<ObjFaIListByMedicine> faimediclist)
        {
            bool status = false;
            try
            {
                faimedicinelist mediclist = new faimedicinelist();
                if (faimediclist.Count > 0)
                {
                    for (int i = 0; i < faimediclist.Count; i++)
                    {
                        mediclist = new faimedicinelist();
                        mediclist.FAIID = faimediclist[i].FAIID;
                        mediclist.MedicineID = faimediclist[i].MedicineID;
                        mediclist.DoctorId = faimediclist[i].DoctorId;
                        mediclist.ProblemDetails = faimediclist[i].ProblemDetails;
                        mediclist.DoctorName = faimediclist[i].DoctorName;
                        mediclist.UserId = faimediclist[i].UserId; mediclist.FAIDescription = faimediclist[i].FAIDescription;
                        // A null DiagnosisDescription is stored as null.
                        mediclist.DiagnosisDescription = faimediclist[i].DiagnosisDescription?.ToString();
                        mediclist.FAIDate = faimediclist[i].FAIDate;
                        mediclist.FAIStatusID = faimediclist[i].FAIStatusID;
                        // No null guard here. A null FAIStatusName throws, and the outer catch
                        // stops the loop.
                        mediclist.FAIStatusName = faimediclist[i].FAIStatusName.ToString();
                        mediclist.createdby = faimediclist[i].createdby;
                        mediclist.updatedby = faimediclist[i].updatedby;
                        mediclist.RefreshDateTime = faimediclist[i].RefreshDateTime.ToString();
                        mediclist.FAIIsDeleted = faimediclist[i].FAIIsDeleted;
                        mediclist.FAIIsUpdated = faimediclist[i].FAIIsUpdated;
                        if (faimediclist[i].DiagnosisDescription != null && faimediclist[i].DiagnosisDescription != "")
                        {
                            mediclist.FAIDiagonDes = true;
                        }
                        else
                        {
                            mediclist.FAIDiagonDes = false;
                        }
                        // With FAIStatusID equal to 1, FAIStaVisble is false; for example, 4 gives
                        // true.
                        if (faimediclist[i].FAIStatusID != 1)
                        {
                            mediclist.FAIStaVisble = true;
                        }
                        else
                        {
                            mediclist.FAIStaVisble = false;
                        }
                        if (faimediclist[i].FAIDescription != null && faimediclist[i].FAIDescription != "")
                        {
                            mediclist.FAIInvesDes = true;
                        }
                        else
                        {
                            mediclist.FAIInvesDes = false;
                        }
                        try
                        {
                            // The caller's item is modified so that a null LanguageType becomes
                            // "".
                            if (faimediclist[i].LanguageType == null)
                            {
                                faimediclist[i].LanguageType = "";
                                mediclist.LanguageType = "";
                            }
                            else
                            {
                                mediclist.LanguageType = faimediclist[i].LanguageType;
                            }
                        }
                        catch (Exception e)
                        {
                            e.Message.ToString();
                            mediclist.LanguageType = "";
                        }
                        try
                        {
                            // Insert is tried first and Update only after it throws. The returned
                            // status follows the last item handled.
                            ApiConstants._gbconnection.Insert(mediclist);
                            status = true;
                        }
                        catch (Exception e)
                        {
                            try
                            {
                                ApiConstants._gbconnection.Update(mediclist);
                                status = true;
                            }
                            catch (Exception es)
                            {
                                es.Message.ToString();
                                status = false;
                            }
                            e.Message.ToString();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // An exception caught here ends the loop, and the method returns the status left
                // by earlier items.
                e.Message.ToString();
            }
            return status;
        }
    }
}
