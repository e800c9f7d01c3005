/*
 * Reads and writes medicine, prescription-timing, schedule and report rows through the shared
 * SQLite connection in ApiConstants._gbconnection. The two insert methods copy each incoming item
 * into a fresh row object, insert the rows one at a time, and report whether every insert went
 * through. Each get method filters one table on a single id and returns the matches as a list,
 * which is empty when nothing matches. The report readers load the whole myreports table and
 * return it unsorted, sorted by ReportId, or sorted by parsed report date with only Latest rows
 * kept. No method opens or closes the connection, so it must be set before any call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CynoRex.Services.DataBase.DBInterfaces;
using SQLite;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.Tables;
using System.Threading.Tasks;

namespace CynoRex.Services.DataBase.DBServices
{
    public partial class UserDoctorDBServices : IUserDoctorDBServices
    {
        #region UserDoctor Select from sqlite DB

        /// <summary>
        /// Returns every mymedicineprescription row whose MyMedicineId matches. sqlite-net
        /// evaluates the where clause against the table, and no order is applied, so rows come back
        /// in whatever order SQLite returns them.
        /// </summary>
        public List<mymedicineprescription> getmymedicineprescription(int MyMedicineId)
        {
            List<mymedicineprescription> _userdoctor = new List<mymedicineprescription>();
            var results = (from x in ApiConstants._gbconnection.Table<mymedicineprescription>()
                                               where x.MyMedicineId.Equals(MyMedicineId)
                                               select x).ToList();
            return results;
        }
        /// <summary>
        /// Runs the same query as the instance getter above, but can be called without an instance.
        /// </summary>
        public static List<mymedicineprescription> GetmedicineprescriptionDB(int MyMedicineId)
        {
            List<mymedicineprescription> _userdoctor = new List<mymedicineprescription>();
            var results = (from x in ApiConstants._gbconnection.Table<mymedicineprescription>()
                            where x.MyMedicineId.Equals(MyMedicineId)
                            select x).ToList();
            return results;
        }
        /// <summary>
        /// Returns the presbyschmed rows tied to one uploaded prescription, or an empty list when
        /// no row has that UploadPrescriptionId.
        /// </summary>
        public List<presbyschmed> getmyprescriptionbyschedulemed(int UploadPrescriptionId)
        {
            List<presbyschmed> _userdoctor = new List<presbyschmed>();
            var results = (from x in ApiConstants._gbconnection.Table<presbyschmed>()
                           where x.UploadPrescriptionId.Equals(UploadPrescriptionId)
                           select x).ToList();
            return results;
        }
        
        /// <summary>
        /// Each item is copied field by field into a new row before the insert, so the id rewrite
        /// below leaves the caller's objects unchanged. A failure on one row does not stop the
        /// loop, and later rows are still tried.
        /// </summary>
        public static bool InsertRxandSOSMedicine(List<rxandsosfrommedicine> userdoctorlist)
        {
            bool status = false;
            var results = new List<rxandsosfrommedicine>();
            if (userdoctorlist != null && userdoctorlist.Count > 0)
            {
                for (int i = 0; i < userdoctorlist.Count; i++)
                {
                    rxandsosfrommedicine lusreminderalert = new rxandsosfrommedicine();
                    // The byte stream is held in _bytes_Med for the moment and then assigned to
                    // the new row further down.
                    _bytes_Med = userdoctorlist.ToList()[i].ByteStream;
                    lusreminderalert.MyRxRegularId = userdoctorlist.ToList()[i].MyRxRegularId;
                    lusreminderalert.MedicineName = userdoctorlist.ToList()[i].MedicineName;
                    lusreminderalert.RxTypeId = userdoctorlist.ToList()[i].RxTypeId;
                    lusreminderalert.PowerId = userdoctorlist.ToList()[i].PowerId;
                    lusreminderalert.MyRxSosId = userdoctorlist.ToList()[i].MyRxSosId;
                    lusreminderalert.MedicineStartDate = userdoctorlist.ToList()[i].MedicineStartDate;
                    lusreminderalert.MedicineFrequencyId = userdoctorlist.ToList()[i].MedicineFrequencyId;
                    lusreminderalert.DosageuomId = userdoctorlist.ToList()[i].DosageuomId;
                    lusreminderalert.Dosage = userdoctorlist.ToList()[i].Dosage;
                    lusreminderalert.DosageUom = userdoctorlist.ToList()[i].DosageUom;
                    lusreminderalert.RxTypeName = userdoctorlist.ToList()[i].RxTypeName;
                    lusreminderalert.Duration = userdoctorlist.ToList()[i].Duration;
                    lusreminderalert.IsSos = userdoctorlist.ToList()[i].IsSos;
                    lusreminderalert.CreatedBy = userdoctorlist.ToList()[i].CreatedBy;
                    lusreminderalert.UpdatedBy = userdoctorlist.ToList()[i].UpdatedBy;
                    lusreminderalert.SosText = userdoctorlist.ToList()[i].SosText;
                    lusreminderalert.ModeOfType = userdoctorlist.ToList()[i].ModeOfType;
                    lusreminderalert.DurationUomId = userdoctorlist.ToList()[i].DurationUomId;
                    lusreminderalert.PowerUomId = userdoctorlist.ToList()[i].PowerUomId;
                    lusreminderalert.PowerUomIdValue = userdoctorlist.ToList()[i].PowerUomIdValue;
                    lusreminderalert.ByteStream = _bytes_Med;
                    // Joins the value and the unit with one space, so PowerValue 500 and
                    // PowerUomIdValue mg give "500 mg". A null part becomes empty text in the
                    // concatenation.
                    lusreminderalert.PowerWithUnit = userdoctorlist.ToList()[i].PowerValue + " " + userdoctorlist.ToList()[i].PowerUomIdValue;
                    // A row with no regular id gets one derived from its SOS id, so MyRxSosId 12
                    // is stored with MyRxRegularId 999 + 12 = 1011.
                    if (lusreminderalert.MyRxRegularId==0)
                    {
                        lusreminderalert.MyRxRegularId = 999+lusreminderalert.MyRxSosId;
                    }

                    try
                    {
                        ApiConstants._gbconnection.Insert(lusreminderalert);
                        // Works as a sticky flag. The first row's success sets it true, each later
                        // success keeps it true only while it is still true, and a failure clears
                        // it for good. Tracing succeed, fail, succeed gives true, false, false.
                        status = (i == 0) || status;
                    }
                    catch (Exception ex)
                    {
                        status = false;
                    }
                }
            }
            // The result is true only if every row's insert succeeded; any failed insert makes it
            // false. An empty or null list returns false
            // without touching the database.
            return status;
        }
        /// <summary>
        /// Copies each timing's four fields into a new rxtimingsfromapi row and inserts it, and
        /// keeps looping after a failed insert.
        /// </summary>
        public static bool Insertrxtimingsfromapi(List<rxtimingsfromapi> userdoctorlist)
        {
            bool status = false;
            var results = new List<rxtimingsfromapi>();
            if (userdoctorlist != null && userdoctorlist.Count > 0)
            {
                for (int i = 0; i < userdoctorlist.Count; i++)
                {
                    rxtimingsfromapi lusreminderalert = new rxtimingsfromapi();

                    lusreminderalert.MyRxTimingsId = userdoctorlist.ToList()[i].MyRxTimingsId;
                    lusreminderalert.RxTimingId = userdoctorlist.ToList()[i].RxTimingId;
                    lusreminderalert.RxTimingName = userdoctorlist.ToList()[i].RxTimingName;
                    lusreminderalert.MedicineId = userdoctorlist.ToList()[i].MedicineId;

                    try
                    {

                        ApiConstants._gbconnection.Insert(lusreminderalert);
                        status = (i == 0) || status;
                    }
                    catch (Exception ex)
                    {
                        status = false;
                    }

                }
            }
            // Same rule as for medicines: any failed insert makes the result false, and an empty or
            // null list gives false.
            return status;
        }
        /// <summary>
        /// Timings are linked by MedicineId, so this returns every stored rxtimingsfromapi row for
        /// the given medicine id.
        /// </summary>
        public static List<rxtimingsfromapi> getrxtimingsfromapi(int MyMedicineId)
        {
            List<rxtimingsfromapi> _userdoctor = new List<rxtimingsfromapi>();
            var results = (from x in ApiConstants._gbconnection.Table<rxtimingsfromapi>()
                           where x.MedicineId.Equals(MyMedicineId)
                           select x).ToList();
            return results;
        }
        /// <summary>
        /// Returns the addmedicineschedule rows that match an SOS id, using the same filter as
        /// getrxSOSIDfrommedicine.
        /// </summary>
        public static List<addmedicineschedule> getrxandsosaddmedicineschedule(int MyRxSosId)
        {
            List<addmedicineschedule> _userdoctor = new List<addmedicineschedule>();
            var results = (from x in ApiConstants._gbconnection.Table<addmedicineschedule>()
                           where x.MyRxSosId.Equals(MyRxSosId)
                           select x).ToList();
            return results;
        }
        /// <summary>
        /// Queries the same schedule table, but filters on MyRxRegularId instead of the SOS id.
        /// </summary>
        public static List<addmedicineschedule> getrxandRegularIDfrommedicineAM(int MyRxRegularId)
        {
            List<addmedicineschedule> _userdoctor = new List<addmedicineschedule>();
            var results = (from x in ApiConstants._gbconnection.Table<addmedicineschedule>()
                           where x.MyRxRegularId.Equals(MyRxRegularId)
                           select x).ToList();
            return results;
        }
        public static List<addmedicineschedule> getrxSOSIDfrommedicine(int MySOSId)
        {
            List<addmedicineschedule> _userdoctor = new List<addmedicineschedule>();
            var results = (from x in ApiConstants._gbconnection.Table<addmedicineschedule>()
                           where x.MyRxSosId.Equals(MySOSId)
                           select x).ToList();
            return results;
        }
        /// <summary>
        /// Returns every myreports row, with no sorting or filtering. Although the method is
        /// declared async, the query runs synchronously before the task completes.
        /// </summary>
        public async Task<List<myreports>> getMyReportslistfromDB()
        {
            List<myreports> results = new List<myreports>();
            results = (from x in ApiConstants._gbconnection.Table<myreports>() select x).ToList();
			return results;
        }
        
        public async Task<List<myreports>> getMyReportslistfromDBByDate()
        {
            List<myreports> listObj = new List<myreports>();
            try
            {
                // Parses DateOfReport as day-month-year separated by dashes with a four-digit
                // year, using the current culture. Rows are ordered newest date first, with the
                // higher ReportId first within the same day. A null or malformed date in any row
                // throws during the sort, which sends the whole read to the fallback.
                listObj = (from x in ApiConstants._gbconnection.Table<myreports>() select x).OrderByDescending(x => DateTime.ParseExact(x.DateOfReport, "dd-MM-yyyy", null)).ThenByDescending(x => x.ReportId).ToList();
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
                // The fallback orders by ReportId alone, highest first, so one bad date changes
                // the order for every row.
                listObj = (from x in ApiConstants._gbconnection.Table<myreports>() select x).OrderByDescending(x => x.ReportId).ToList();
            }
            // Keeps only rows whose ReportStatus equals "Latest" exactly, which is case-sensitive.
            // Because the filter runs after the sort, the order is kept.
            listObj = (listObj.Where(x => x.ReportStatus == "Latest")).ToList();
            return listObj;
        }
        
        /// <summary>
        /// Does the same date-sorted, Latest-only read as the instance method above, with the same
        /// ReportId fallback, but without needing an instance.
        /// </summary>
        public static List<myreports> GetReportsListDBDate()
        {
            List<myreports> listObj = new List<myreports>();
            try
            {
                listObj = (from x in ApiConstants._gbconnection.Table<myreports>() select x).OrderByDescending(x => DateTime.ParseExact(x.DateOfReport, "dd-MM-yyyy", null)).ThenByDescending(x => x.ReportId).ToList();
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
                listObj = (from x in ApiConstants._gbconnection.Table<myreports>() select x).OrderByDescending(x => x.ReportId).ToList();
            }
            listObj = (listObj.Where(x => x.ReportStatus == "Latest")).ToList();
            return listObj;
        }

        /// <summary>
        /// Returns the whole table, highest ReportId first, with no status filter.
        /// </summary>
        public async Task<List<myreports>> GetReportsListDBByID()
        {
            List<myreports> results = new List<myreports>();
            results = (from x in ApiConstants._gbconnection.Table<myreports>() select x).OrderByDescending(y => y.ReportId).ToList();
			return results;
        }


        #endregion

    }
}
