/*
 * Reads and updates locally stored medicine schedules, prescriptions, reports and report photos
 * through the shared connection ApiConstants._gbconnection. Most methods are marked async but run
 * their queries synchronously on the caller's thread; SelectReportPhoto and
 * selectmedicineprescriptions instead hand the query to a background task. Each update loads a row
 * by its key, changes one field and writes the row back. Date filters and report ordering parse
 * the stored "dd-MM-yyyy" strings, with fallbacks in two methods when a string does not fit that
 * format.
 */
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.Tables;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CynoRex.PCLUtils;
using System.Globalization;

namespace CynoRex.Services.DataBase.DBServices
{
    public partial class UserDoctorDBServices : IUserDoctorDBServices
    {
        #region InsertScheduleMedicine
        public async Task InsertScheduleMedicine(addmedicineschedule u)
        {
            ApiConstants._gbconnection.Insert(u);
        }

        #endregion
        
        #region SelectScheduleMedicine
        public async Task<List<addmedicineschedule>> SelectScheduleMedicine(int scheduleid)
        {
            List<addmedicineschedule> qu = new List<addmedicineschedule>();
            // Only the ScheduleId filter goes to the table query. The descending sort on
            // MyRxRegularId runs in memory, so the highest id comes first.
            qu = ApiConstants._gbconnection.Table<addmedicineschedule>().Where(x => x.ScheduleId.Equals(scheduleid)).ToList();
            qu = qu.OrderByDescending(x => x.MyRxRegularId).ToList();
            return qu;
        }

        #endregion
        
        #region SelectSOSMedicine
        public async Task<List<addmedicineschedule>> SelectSOSMedicine(int MySOSId)
        {

            List<addmedicineschedule> qu = new List<addmedicineschedule>();
            // Rows are matched on MyRxRegularId rather than ScheduleId. An empty list comes back
            // when nothing matches.
            qu = ApiConstants._gbconnection.Table<addmedicineschedule>().Where(x => x.MyRxRegularId.Equals(MySOSId)).ToList();
            return qu;
        }

        #endregion

        #region UpdateScheduleMedicine
        public async Task UpdateScheduleMedicine(int  MyRxRegularId)
        {

            List<addmedicineschedule> user1 = new List<addmedicineschedule>();
            user1 = ApiConstants._gbconnection.Table<addmedicineschedule>().Where(x => x.MyRxRegularId.Equals(MyRxRegularId)).ToList();
            // ElementAt(0) throws when no row has this id. When several rows match, only the first
            // is marked taken.
            addmedicineschedule ratingsTable = user1.ElementAt(0);
            ratingsTable.IsTaken = true;
            ApiConstants._gbconnection.Update(ratingsTable);
           
        }

        #endregion

        #region InserUserPrescription
        public async Task InserUserPrescription(mymedicineprescription R)
        {
            ApiConstants._gbconnection.Insert(R);
        }
        #endregion

        #region SelectReport
        public async Task<List<myreports>> SelectReport()
        {
            List<myreports> meetings = new List<myreports>();
            meetings = ApiConstants._gbconnection.Table<myreports>().Where(x => x.ReportStatus != "Latest").ToList();
            try
            {
                // Sorts newest report date first and breaks ties by higher ReportId, so
                // "05-03-2024" comes before "28-02-2024". ToList forces the parsing inside the
                // try, so one badly formatted date sends the whole list to the catch.
                meetings = meetings.OrderByDescending(x => DateTime.ParseExact(x.DateOfReport, "dd-MM-yyyy", null)).ThenByDescending(x => x.ReportId).ToList();
            }
            catch(Exception e)
            {
                string message = e.Message.ToString();
                // Fallback ordering by ReportId alone, used when any DateOfReport does not match
                // "dd-MM-yyyy".
                meetings = meetings.OrderByDescending(x => x.ReportId).ToList();
            }
           

            return meetings;


        }
        #endregion

        #region SelectMyreportphotos
        public async Task<List<MyReportPhotos>> SelectMyreportphotos(int ReportId)
        {

            List<MyReportPhotos> meetings = new List<MyReportPhotos>();

            meetings = ApiConstants._gbconnection.Table<MyReportPhotos>().Where(x => x.ReportId.Equals(ReportId)).ToList();

           
            return meetings;


        }
        #endregion
        
        #region SelectReportPhoto
        public Task<List<MyReportPhotos>> SelectReportPhoto(int ReportId)
        {
            // The query runs on a thread-pool task, and the task goes back unawaited for the
            // caller to await.
            var result =  Task.Factory.StartNew(() =>
            {

                List<MyReportPhotos> meetings = new List<MyReportPhotos>();
               
                 meetings = ApiConstants._gbconnection.Table<MyReportPhotos>().Where(x => x.ReportId.Equals(ReportId)).ToList();
                return meetings;
            });
            return result;


        }
        #endregion

        #region updatephototable
        public async Task updatephototable(MyReportPhotos u)
        {

            List<MyReportPhotos> user = new List<MyReportPhotos>();
            user = ApiConstants._gbconnection.Table<MyReportPhotos>().Where(x => x.ReportPhotoId.Equals(u.ReportPhotoId)).ToList();
            // Throws when no stored photo has the given ReportPhotoId.
            MyReportPhotos id = user.ElementAt(0);
            // Only Suggestion is copied from the argument; every other field keeps its stored
            // value.
            id.Suggestion = u.Suggestion;
          
            ApiConstants._gbconnection.Update(id);
          
        }

        #endregion

        #region checkenddatemedicineprescription
        public async Task<List<mymedicineprescription>> checkenddatemedicineprescription()
        {

            CultureInfo enCulture = new CultureInfo("en-us");
            List<mymedicineprescription> checkEndDateMedicinePrescription = new List<mymedicineprescription>();

            try
            {
                // The sort comes before the filters, so the returned list stays newest
                // prescription first.
                checkEndDateMedicinePrescription = ApiConstants._gbconnection.Table<mymedicineprescription>().OrderByDescending(x => x.PrescriptionID).ToList();
                // DateTime.Today is midnight and the parsed end date is also midnight. A
                // prescription ending today is therefore still kept.
                checkEndDateMedicinePrescription = checkEndDateMedicinePrescription.Where(t => DateTime.ParseExact(t.PrescriptionEndDate, "dd-MM-yyyy", enCulture) >= DateTime.Today).ToList();

                // Keeps only prescriptions the pharmacy has responded to.
                checkEndDateMedicinePrescription = checkEndDateMedicinePrescription.Where(x => x.IsPharmacyResponded.Equals(true)).ToList();

            }
            catch (Exception e)
            {
                // Runs only when the exact parse failed; DateTime.TryParse uses the current culture,
                // so "03-04-2024" can be read as either day-month or month-day.
                checkEndDateMedicinePrescription = checkEndDateMedicinePrescription.Where(t => DateTime.TryParse(t.PrescriptionEndDate, out DateTime endDate) && endDate >= DateTime.Today).ToList();
                checkEndDateMedicinePrescription = checkEndDateMedicinePrescription.Where(x => x.IsPharmacyResponded.Equals(true)).ToList();
                string message = e.Message.ToString();
            }

            return checkEndDateMedicinePrescription;

           


        }
        #endregion

        #region selectmedicineprescriptions
        public async Task<List<mymedicineprescription>> selectmedicineprescriptions()
        {

            List<mymedicineprescription> checkEndDateMedicinePrescription = new List<mymedicineprescription>();

            Task<List<mymedicineprescription>> tx = Task.Factory.StartNew(() =>
            {

                CultureInfo enCulture = new CultureInfo("en-us");
               
                // Applies the same filters as checkenddatemedicineprescription on a background
                // task, but with no fallback. A date that does not match "dd-MM-yyyy" surfaces as
                // an exception at the await.
                checkEndDateMedicinePrescription = ApiConstants._gbconnection.Table<mymedicineprescription>().ToList();
                checkEndDateMedicinePrescription = checkEndDateMedicinePrescription.OrderByDescending(x => x.PrescriptionID).ToList();
                checkEndDateMedicinePrescription = checkEndDateMedicinePrescription.Where(t => DateTime.ParseExact(t.PrescriptionEndDate, "dd-MM-yyyy", enCulture) >= DateTime.Today).ToList();

                checkEndDateMedicinePrescription = checkEndDateMedicinePrescription.Where(x => x.IsPharmacyResponded.Equals(true)).ToList();

                return checkEndDateMedicinePrescription;
            });
            return await tx;




        }
        #endregion

        #region SelectMyPrescriptionsView
       
        public async Task<List<mymedicineprescription>> SelectMyPrescriptionsView(int PrescriptionID)
        {
           
            List<mymedicineprescription> currentprescriptions = new List<mymedicineprescription>();
            // Returns every row with this PrescriptionID, or an empty list when none exists.
            currentprescriptions = ApiConstants._gbconnection.Table<mymedicineprescription>().Where(x => x.PrescriptionID.Equals(PrescriptionID)).ToList();
            return currentprescriptions;
          
            
            
        }
        #endregion
    }
}
