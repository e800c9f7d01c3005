/*
 * Reads lists of doctors, prescription attachments, medicine schedules and reports from the shared
 * SQLite connection in ApiConstants._gbconnection. Each method queries one table, filters or sorts
 * it, and returns the rows as a List. The two report methods first try to sort by parsed report
 * date and fall back to a simpler order if that throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.PCLUtils;
using SQLite;
using CynoRex.Services.DataBase.Tables;

namespace CynoRex.Services.DataBase.DBServices
{
    public partial class UserDoctorDBServices : IUserDoctorDBServices
    {
        public async Task<List<userdoctorlist>> GetAllUserDoctorList()
        {
            var TemAllDoctorList = new List<userdoctorlist>();
            // Highest doctorid comes first.
            TemAllDoctorList = CynoRex.PCLUtils.ApiConstants._gbconnection.Table<userdoctorlist>().OrderByDescending(x => x.doctorid).ToList();
            return TemAllDoctorList;
        }
        public async Task<List<uploadprescriptionattachments>> UploadPrescription(int prescriptionid)
        {
            var TemPPrescriptions = new List<uploadprescriptionattachments>();
            // Returns an empty list when no attachment carries this prescription id.
            TemPPrescriptions = CynoRex.PCLUtils.ApiConstants._gbconnection.Table<uploadprescriptionattachments>().Where(x =>x.prescriptionid.Equals(prescriptionid)).ToList();
            return TemPPrescriptions;
        }
        public async Task<List<addmedicineschedule>> GetDates(int MyMedicineId)
        {
            var TemDates = new List<addmedicineschedule>();
            // Returns every schedule row for one medicine; getAllMedicinelist below runs the same
            // query.
            TemDates = CynoRex.PCLUtils.ApiConstants._gbconnection.Table<addmedicineschedule>().Where(x => x.MyMedicineId.Equals(MyMedicineId)).ToList();
            return TemDates;
        }
        public async Task<List<addmedicineschedule>> getAllMedicinelist(int MyMedicineId)
        {
            var TemAmedicineschedule = new List<addmedicineschedule>();
            TemAmedicineschedule = CynoRex.PCLUtils.ApiConstants._gbconnection.Table<addmedicineschedule>().Where(x => x.MyMedicineId.Equals(MyMedicineId)).ToList();
            return TemAmedicineschedule;
        }
        public async Task<List<myreports>> GetAllmyReports()
        {
            var TemPmyreports = new List<myreports>();
            try
            {
                // DateOfReport is parsed as day-month-year, so one value in another format throws
                // and sends control to the catch; reports on the same date are ordered by higher
                // ReportId first.
                TemPmyreports = ApiConstants._gbconnection.Table<myreports>().OrderByDescending(x => DateTime.ParseExact(x.DateOfReport, "dd-MM-yyyy", null)).ThenByDescending(x => x.ReportId).ToList();
            }
            catch (Exception ex)
            {
                string Test;
                Test = ex.Message.ToString();
                // Sorts the raw text instead; in dd-MM-yyyy strings the day digits compare first,
                // so this order is not chronological across months.
                TemPmyreports = ApiConstants._gbconnection.Table<myreports>().OrderByDescending(x => x.DateOfReport).ToList();
            }
            return TemPmyreports;
        }
        public async Task<List<myreports>> GetLatestReports()
        {
            var TemPmyreports = new List<myreports>();
            // The filter needs an exact "Latest" match and runs in the database; the sorting below
            // runs on the loaded list.
            TemPmyreports = ApiConstants._gbconnection.Table<myreports>().Where(x => x.ReportStatus == "Latest").ToList();
            try
            {
                TemPmyreports = TemPmyreports.OrderByDescending(x => DateTime.ParseExact(x.DateOfReport, "dd-MM-yyyy", null)).ThenByDescending(x => x.ReportId).ToList();
            }
            catch (Exception ex)
            {
                string Test;
                Test = ex.Message.ToString();
                // The fallback ignores dates and orders only by descending ReportId.
                TemPmyreports = TemPmyreports.OrderByDescending(x => x.ReportId).ToList();
            }
            return TemPmyreports;
        }
    }
}
