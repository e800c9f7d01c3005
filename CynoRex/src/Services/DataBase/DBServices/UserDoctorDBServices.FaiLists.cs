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
        /// Returns the medicine detail rows linked to one regular medicine ID. The result is an
        /// empty list when none match.
        /// </summary>
        public static List<pafaimedicinedetails> GetFAIMedDetailsfromDb(int medid)
        {
            List<pafaimedicinedetails> pafaimedicinedetailslist = new List<pafaimedicinedetails>();
            pafaimedicinedetailslist = ApiConstants._gbconnection.Table<pafaimedicinedetails>().Where(x => x.MyRxRegularId == medid).ToList(); return pafaimedicinedetailslist;
        }
        /// <summary>
        /// Returns the medicine detail rows linked to one SOS medicine ID. The result is an empty
        /// list when none match.
        /// </summary>
        public static List<pafaimedicinedetails> GetFAIMedSOSDetailsfromDb(int medsosid)
        {
            List<pafaimedicinedetails> pafaimedicinedetailslist = new List<pafaimedicinedetails>();
            pafaimedicinedetailslist = ApiConstants._gbconnection.Table<pafaimedicinedetails>().Where(x => x.MyRxSosId == medsosid).ToList(); return pafaimedicinedetailslist;
        }

        /// <summary>
        /// Returns the prescription detail rows for one follow-up request, in table order.
        /// </summary>
        public static List<pafaiprescridetails> GetFAIPrescriptionfromDb(int faiid)
        {
            List<pafaiprescridetails> pafaipresdetailslist = new List<pafaiprescridetails>();
            pafaipresdetailslist = ApiConstants._gbconnection.Table<pafaiprescridetails>().Where(x => x.FAIID == faiid).ToList(); return pafaipresdetailslist;
        }

        /// <summary>
        /// Returns the medicine detail rows for one follow-up request, in table order.
        /// </summary>
        public static List<pafaimedicinedetails> GetFAIMedicinefromDb(int faiid)
        {
            List<pafaimedicinedetails> pafaimedicinedetailslist = new List<pafaimedicinedetails>();
            pafaimedicinedetailslist = ApiConstants._gbconnection.Table<pafaimedicinedetails>().Where(x => x.FAIID == faiid).ToList(); return pafaimedicinedetailslist;
        }
        /// <summary>
        /// Returns the timing rows for one regular medicine ID. The result is empty when none are
        /// stored.
        /// </summary>
        public static List<pafaimedicinetimings> GetFAIMedicineTimefromDb(int regularid)
        {
            List<pafaimedicinetimings> pafaimedicinetimgslist = new List<pafaimedicinetimings>();
            pafaimedicinetimgslist = ApiConstants._gbconnection.Table<pafaimedicinetimings>().Where(x => x.MyRxRegularId == regularid).ToList(); return pafaimedicinetimgslist;
        }

        /// <summary>
        /// Writes new status ID and name onto locally stored follow-up requests, matched by FAIID.
        /// </summary>
        public static bool UpdateFAIList(IList<ObjFaIUpdateList> failist)
        {
            bool status = false;
            try
            {
                // Each status change is a direct SQL update matched by FAIID. An FAIID with no
                // local row changes nothing and still counts as success.
                for (int i = 0; i < failist.Count; i++)
                {
                    // status becomes true after the first row is written. An empty list returns
                    // false. If a later row throws, the method returns false while earlier rows
                    // stay updated.
                    ApiConstants._gbconnection.Execute("Update failist set FAIStatusID = ?, FAIStatusName= ? where FAIID = ?", failist[i].FAIStatusID, failist[i].FAIStatusName, failist[i].FAIID);status = true;
                }
            }catch(Exception e)
            {
                e.Message.ToString();
                status = false;
            }
            return status;
        }

        /// <summary>
        /// Deletes each follow-up request along with its report, prescription, medicine and timing
        /// rows.
        /// </summary>
        public static bool DeleteFAIList(IList<ObjFaIDeleteList> failist)
        {
            bool status = false;
            try
            {
                for(int i =0;i < failist.Count;i++)
                {
                  // The medicine rows for this FAIID are read before any delete. Their
                  // MyRxRegularId values are the only link to pafaimedicinetimings. Reading them
                  // after the delete would find nothing, and the timings would be left behind.
                  List<pafaimedicinedetails> pamedicinedetails = GetFAIMedListfromDb(failist[i].FAIID);
                    ApiConstants._gbconnection.Execute("Delete from failist where FAIID = ?", failist[i].FAIID);
                    ApiConstants._gbconnection.Execute("Delete from pafaireportdetails where FAIID = ?", failist[i].FAIID);
                    ApiConstants._gbconnection.Execute("Delete from pafaiprescridetails where FAIID = ?", failist[i].FAIID);
                    // Timings are removed only through medicine rows found above. A request with
                    // no medicine rows deletes no timings.
                    for (int j= 0; j < pamedicinedetails.Count; j++)
                    {
                        ApiConstants._gbconnection.Execute("delete from pafaimedicinedetails where FAIID = ?", failist[i].FAIID);
                        ApiConstants._gbconnection.Execute("delete from pafaimedicinetimings where MyRxRegularId = ?", pamedicinedetails[j].MyRxRegularId);
                    }
                }
                // Success is set only after every request is processed. Any exception returns
                // false, but deletes already run for earlier requests are kept because no
                // transaction wraps them.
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
        /// Saves report follow-up requests, filling the display flags from the incoming fields.
        /// </summary>
        public static bool InsertFaiReportsToDB(IList<ObjFaIListByReport> faireportlist)
        {
            bool status = false;
            try
            {
                Tables.faireportlist reportlist = new Tables.faireportlist();
                // An empty list writes nothing and returns false.
                if (faireportlist.Count > 0)
                {
                    for (int i = 0; i < faireportlist.Count; i++)
                    {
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
                        // A null FAIStatusName also throws here and stops the remaining rows.
                        reportlist.FAIStatusName = faireportlist[i].FAIStatusName.ToString();
                        reportlist.createdby = faireportlist[i].createdby;
                        reportlist.updatedby = faireportlist[i].updatedby;
                        reportlist.RefreshDateTime = faireportlist[i].RefreshDateTime.ToString();
                        reportlist.FAIIsDeleted = faireportlist[i].FAIIsDeleted;
                        reportlist.FAIIsUpdated = faireportlist[i].FAIIsUpdated;
                        if (faireportlist[i].DiagnosisDescription != null && faireportlist[i].DiagnosisDescription != "")
                        {
                            reportlist.FAIDiagonDes = true;
                        }
                        else
                        {
                            reportlist.FAIDiagonDes = false;
                        }if (faireportlist[i].FAIStatusID != 1)
                        {
                            reportlist.FAIStaVisble = true;
                        }
                        else
                        {
                            reportlist.FAIStaVisble = false;
                        }if (faireportlist[i].FAIDescription != null && faireportlist[i].FAIDescription != "")
                        {
                            reportlist.FAIInvesDes = true;
                        }
                        else
                        {
                            reportlist.FAIInvesDes = false;
                        }
                        try
                        {
                            // A null LanguageType is stored as empty text. The incoming object is
                            // also changed to empty text, so callers see the change.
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
                            // Insert is tried first. If it throws, the same row is written with
                            // Update, so a request already stored is overwritten with the incoming
                            // values.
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
                                // status reflects only the last row attempted. An earlier failure
                                // is hidden if a later row succeeds, and an earlier success is
                                // hidden if the last row fails.
                                status = false;
                            }
                            e.Message.ToString();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Failures outside the per-row upsert end the loop and return the status of the
                // last completed row.
                e.Message.ToString();
            }
            return status;
        }

        /// <summary>
        /// Returns the report follow-up requests for one report, newest first.
        /// </summary>
        public static List<faireportlist> GetFAIRepfromDb(int reportid)
        {
            List<faireportlist> faireportlisttable = new List<faireportlist>();
            faireportlisttable = ApiConstants._gbconnection.Table<faireportlist>().Where(x => x.ReportID == reportid).ToList();
            try
            {
                // Sorts newest first by FAIDate, read as day-month-year, so "05-03-2024" is 5
                // March 2024 and sorts after "28-02-2024". Rows sharing a date are ordered by
                // higher FAIID first. A null provider makes ParseExact use the current culture.
                faireportlisttable = faireportlisttable.OrderByDescending(x => DateTime.ParseExact(x.FAIDate, "dd-MM-yyyy", null)).ThenByDescending(x => x.FAIID).ToList();
            }
            catch (Exception e)
            {
                e.Message.ToString();
                // If even one FAIDate is null or not in dd-MM-yyyy form, the whole list falls back
                // to FAIID order alone, and no date ordering is applied to any row.
                faireportlisttable = faireportlisttable.OrderByDescending(x => x.FAIID).ToList();
            }
            return faireportlisttable;
        }

        /// <summary>
        /// Saves prescription follow-up requests with the same mapping and upsert rules as reports.
        /// </summary>
        public static bool InsertFaiPrescrToDB(IList<ObjFaIListByPrescription> faireportlist)
        {
            bool status = false;
            try
            {
                faiprescriptionlist reportlist = new faiprescriptionlist();
                if (faireportlist.Count > 0)
                {
                    for (int i = 0; i < faireportlist.Count; i++)
                    {
                        reportlist = new faiprescriptionlist();
                        reportlist.FAIID = faireportlist[i].FAIID;
                        reportlist.PrescriptionID = faireportlist[i].PrescriptionID;
                        reportlist.DoctorId = faireportlist[i].DoctorId;
                        reportlist.ProblemDetails = faireportlist[i].ProblemDetails;
                        reportlist.DoctorName = faireportlist[i].DoctorName;
                        reportlist.UserId = faireportlist[i].UserId; reportlist.FAIDescription = faireportlist[i].FAIDescription;
                        // A null DiagnosisDescription is stored as null.
                        reportlist.DiagnosisDescription = faireportlist[i].DiagnosisDescription?.ToString();
                        reportlist.FAIDate = faireportlist[i].FAIDate;
                        reportlist.FAIStatusID = faireportlist[i].FAIStatusID;
                        reportlist.FAIStatusName = faireportlist[i].FAIStatusName.ToString();
                        reportlist.createdby = faireportlist[i].createdby;
                        reportlist.updatedby = faireportlist[i].updatedby;
                        reportlist.RefreshDateTime = faireportlist[i].RefreshDateTime.ToString();
                        reportlist.FAIIsDeleted = faireportlist[i].FAIIsDeleted;
                        reportlist.FAIIsUpdated = faireportlist[i].FAIIsUpdated;
                        if (faireportlist[i].DiagnosisDescription != null && faireportlist[i].DiagnosisDescription != "")
                        {
                            reportlist.FAIDiagonDes = true;
                        }
                        else
                        {
                            reportlist.FAIDiagonDes = false;
                        }
                        // Status ID 1 hides the status display; any other ID shows it.
                        if (faireportlist[i].FAIStatusID != 1)
                        {
                            reportlist.FAIStaVisble = true;
                        }
                        else
                        {
                            reportlist.FAIStaVisble = false;
                        }
                        if (faireportlist[i].FAIDescription != null && faireportlist[i].FAIDescription != "")
                        {
                            reportlist.FAIInvesDes = true;
                        }
                        else
                        {
                            reportlist.FAIInvesDes = false;
                        }
                        try
                        {
                            // A null LanguageType becomes empty text on both the stored row and
                            // the incoming object.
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
                            // If Insert throws, the row is written with Update instead, so an
                            // existing request is overwritten.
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
                            catch (Exception es)
                            {
                                es.Message.ToString();
                                // The returned status describes only the last row attempted.
                                status = false;
                            }
                            e.Message.ToString();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                e.Message.ToString();
            }
            return status;
        }

        /// <summary>
        /// Returns the prescription follow-up requests for one prescription, newest first.
        /// </summary>
        public static List<faiprescriptionlist> GetFAIPrescfromDb(int prescid)
        {
            List<faiprescriptionlist> faireportlisttable = new List<faiprescriptionlist>();
            faireportlisttable = ApiConstants._gbconnection.Table<faiprescriptionlist>().Where(x => x.PrescriptionID == prescid).ToList();
            try
            {
                // Newest dd-MM-yyyy FAIDate comes first, with ties broken by higher FAIID. One
                // unparsable date switches the whole list to FAIID order.
                faireportlisttable = faireportlisttable.OrderByDescending(x => DateTime.ParseExact(x.FAIDate, "dd-MM-yyyy", null)).ThenByDescending(x => x.FAIID).ToList();
            }
            catch (Exception e)
            {
                e.Message.ToString();
                faireportlisttable = faireportlisttable.OrderByDescending(x => x.FAIID).ToList();
            }
            return faireportlisttable;
        }

        /// <summary>
        /// Saves medicine follow-up requests with the same mapping and upsert rules as reports.
        /// </summary>
        public static bool InsertFaiMedicToDB(IList<ObjFaIListByMedicine> faireportlist)
        {
            bool status = false;
            try
            {
                faimedicinelist reportlist = new faimedicinelist();
                if (faireportlist.Count > 0)
                {
                    for (int i = 0; i < faireportlist.Count; i++)
                    {
                        reportlist = new faimedicinelist();
                        reportlist.FAIID = faireportlist[i].FAIID;
                        reportlist.MedicineID = faireportlist[i].MedicineID;
                        reportlist.DoctorId = faireportlist[i].DoctorId;
                        reportlist.ProblemDetails = faireportlist[i].ProblemDetails;
                        reportlist.DoctorName = faireportlist[i].DoctorName;
                        reportlist.UserId = faireportlist[i].UserId; reportlist.FAIDescription = faireportlist[i].FAIDescription;
                        // A null DiagnosisDescription is stored as null.
                        reportlist.DiagnosisDescription = faireportlist[i].DiagnosisDescription?.ToString();
                        reportlist.FAIDate = faireportlist[i].FAIDate;
                        reportlist.FAIStatusID = faireportlist[i].FAIStatusID;
                        reportlist.FAIStatusName = faireportlist[i].FAIStatusName.ToString();
                        reportlist.createdby = faireportlist[i].createdby;
                        reportlist.updatedby = faireportlist[i].updatedby;
                        reportlist.RefreshDateTime = faireportlist[i].RefreshDateTime.ToString();
                        reportlist.FAIIsDeleted = faireportlist[i].FAIIsDeleted;
                        reportlist.FAIIsUpdated = faireportlist[i].FAIIsUpdated;
                        if (faireportlist[i].DiagnosisDescription != null && faireportlist[i].DiagnosisDescription != "")
                        {
                            reportlist.FAIDiagonDes = true;
                        }
                        else
                        {
                            reportlist.FAIDiagonDes = false;
                        }
                        // Status ID 1 hides the status display; any other ID shows it.
                        if (faireportlist[i].FAIStatusID != 1)
                        {
                            reportlist.FAIStaVisble = true;
                        }
                        else
                        {
                            reportlist.FAIStaVisble = false;
                        }
                        if (faireportlist[i].FAIDescription != null && faireportlist[i].FAIDescription != "")
                        {
                            reportlist.FAIInvesDes = true;
                        }
                        else
                        {
                            reportlist.FAIInvesDes = false;
                        }
                        try
                        {
                            // A null LanguageType is stored as empty text and is also cleared on
                            // the incoming object.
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
                            // If Insert throws, the same row is written with Update, replacing the
                            // stored request.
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
                            catch (Exception es)
                            {
                                es.Message.ToString();
                                // The returned status describes only the last row attempted. An
                                // empty list returns false.
                                status = false;
                            }
                            e.Message.ToString();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                e.Message.ToString();
            }
            return status;
        }
    }
}
