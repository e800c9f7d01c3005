/*
 * Reads and writes medicine schedule, timing and prescription rows through the shared SQLite
 * connection `ApiConstants._gbconnection`. Timing lookups filter `addmedicinescheduleRxTimings` by
 * one id column. Prescription lists split `mymedicineprescription` rows into active and archive
 * sets in one of two ways: by comparing `PrescriptionEndDate` with today inside SQL, or by
 * filtering `StatusID` in memory. Several static and async variants repeat the same logic, and the
 * async ones contain no await, so they run synchronously on the caller's thread. Every method
 * queries the connection directly, so it must already be open when any of them is called.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.Tables;

namespace CynoRex.Services.DataBase.DBServices
{
    /// <summary>
    /// Service for all User Doctor Database Services
    /// </summary>
    public partial class UserDoctorDBServices : IUserDoctorDBServices
    {
        /// <summary>
        /// Gets my rx timingsfrom med database.
        /// </summary>
        /// <param name="MyRxRegularId">My rx regular identifier.</param>
        public List<addmedicinescheduleRxTimings> getMyRxTimingsfromMedDB(int MyRxRegularId)
        {
            List<addmedicinescheduleRxTimings> _mymedicinescheduleList = new List<addmedicinescheduleRxTimings>();
            // Rows are matched on `MyMedicineId`, whereas the two methods below match the same
            // argument against `MyRxRegularId`. The result is empty, never null, when nothing
            // matches.
            _mymedicinescheduleList =
                ApiConstants._gbconnection.Table<addmedicinescheduleRxTimings>().Where(x => x.MyMedicineId.Equals(MyRxRegularId)).ToList();
            return _mymedicinescheduleList;
        }

        /// <summary>
        /// To Get My Medicine Rx Timings.
        /// </summary>
        /// <param name="MyRxRegularId">My rx regular identifier.</param>
        public List<addmedicinescheduleRxTimings> getMyMedRxTimings(int MyRxRegularId)
        {
            List<addmedicinescheduleRxTimings> _mymedicinescheduleList = new List<addmedicinescheduleRxTimings>();
            // Same query as `getMyMedRxTimingsStatic`; this instance form serves callers holding
            // the service through its interface.
            _mymedicinescheduleList =
                ApiConstants._gbconnection.Table<addmedicinescheduleRxTimings>().Where(x => x.MyRxRegularId.Equals(MyRxRegularId)).ToList();
            return _mymedicinescheduleList;
        }

        /// <summary>
        /// To Get My Medicine Rx Timings.
        /// </summary>
        /// <param name="MyRxRegularId">My rx regular identifier.</param>
        public static List<addmedicinescheduleRxTimings> getMyMedRxTimingsStatic(int MyRxRegularId)
        {
            List<addmedicinescheduleRxTimings> _mymedicinescheduleList = new List<addmedicinescheduleRxTimings>();
            // Static copy of `getMyMedRxTimings`, usable without a service instance.
            _mymedicinescheduleList =
                ApiConstants._gbconnection.Table<addmedicinescheduleRxTimings>().Where(x => x.MyRxRegularId.Equals(MyRxRegularId)).ToList();
            return _mymedicinescheduleList;
        }




        /// <summary>
        /// To insert the userdoctors to database
        /// </summary>
        /// <returns><c>true</c>, if user doctor was inserted, <c>false</c> otherwise.</returns>
        /// <param name="userdoctorlist">Userdoctor List.</param>
        public bool InsertTempAddMedicine(List<addmedicineschedule> userdoctorlist)
        {
            // The flag is overwritten on every row, so the result reports only the last insert. An
            // earlier failure followed by a success still returns true, and a null or empty list
            // returns false without touching the database.
            bool isdone = false;
            List<addmedicineschedule> _addMedicinescheduleList = new List<addmedicineschedule>();
            if (userdoctorlist != null && userdoctorlist.Count > 0)
            {
                for (int i = 0; i < userdoctorlist.Count; i++)
                {
                    var _addMedicineSchedule = new addmedicineschedule();
                    // `_bytes` is a field of the partial class, not a local, so each iteration
                    // overwrites state that other members of the class may also read.
                    _bytes = userdoctorlist.ToList()[i].ByteStream;
                    _addMedicineSchedule.MyRxRegularId = userdoctorlist.ToList()[i].MyRxRegularId;
                    _addMedicineSchedule.MedicineName = userdoctorlist.ToList()[i].MedicineName;
                    _addMedicineSchedule.RxTypeId = userdoctorlist.ToList()[i].RxTypeId;
                    _addMedicineSchedule.PowerId = userdoctorlist.ToList()[i].PowerId;
                    _addMedicineSchedule.MedicineStartDate = userdoctorlist.ToList()[i].MedicineStartDate;
                    _addMedicineSchedule.MedicineFrequencyId = userdoctorlist.ToList()[i].MedicineFrequencyId;
                    _addMedicineSchedule.DosageuomId = userdoctorlist.ToList()[i].DosageuomId;
                    _addMedicineSchedule.Dosage = userdoctorlist.ToList()[i].Dosage;
                    _addMedicineSchedule.Duration = userdoctorlist.ToList()[i].Duration;
                    _addMedicineSchedule.IsSos = userdoctorlist.ToList()[i].IsSos;
                    _addMedicineSchedule.CreatedBy = userdoctorlist.ToList()[i].CreatedBy;
                    _addMedicineSchedule.UpdatedBy = userdoctorlist.ToList()[i].UpdatedBy;
                    _addMedicineSchedule.SosText = userdoctorlist.ToList()[i].SosText;
                    _addMedicineSchedule.DurationUomId = userdoctorlist.ToList()[i].DurationUomId;
                    _addMedicineSchedule.PowerUomId = userdoctorlist.ToList()[i].PowerUomId;
                    _addMedicineSchedule.PowerUomIdValue = userdoctorlist.ToList()[i].PowerUomIdValue;
                    _addMedicineSchedule.ByteStream = _bytes;
                    _addMedicineSchedule.MedicineThumbnail = userdoctorlist.ToList()[i].MedicineThumbnail;
                    // Builds display text from the two parts with one space between them. For
                    // example, `PowerId` 500 and `PowerUomIdValue` "mg" give "500 mg".
                    _addMedicineSchedule.PowerWithUnit = userdoctorlist.ToList()[i].PowerId + " " +
                    userdoctorlist.ToList()[i].PowerUomIdValue;
                    try
                    {
                        // Each row is inserted on its own, with no surrounding transaction, so
                        // rows inserted before a failure stay in the table.
                        ApiConstants._gbconnection.Insert(_addMedicineSchedule);
                        isdone = true;
                    }
                    catch (Exception ex)
                    {
                        // The exception is swallowed and the loop carries on with the next row.
                        isdone = false;
                    }

                }
            }
            return isdone;

        }


        /// <summary>
        /// To get MyMedicine Active Prescription list.
        /// </summary>
        /// <returns>The mymedicineprescription active listfrom db.</returns>
        public List<mymedicineprescription> getMymedicineprescriptionActiveListfromDB()
        {
            // PrescriptionEndDate is stored as "dd-MM-yyyy". It is rearranged to year, month, day
            // and compared as text against today's "yyyyMMdd" string, so the order follows the
            // calendar.
            var sqlstring = "select * from mymedicineprescription where substr(PrescriptionEndDate,7,4)||substr(PrescriptionEndDate,4,2)||substr(PrescriptionEndDate,1,2)>= ?";

            List<mymedicineprescription> allResult = new List<mymedicineprescription>();

            // Today's date is passed as a bound parameter in invariant culture, so it always has
            // eight ASCII digits. A row with an empty end date yields an empty string, which sorts
            // below any date, so such a row is left out here and lands in the archive query
            // instead. Results keep the order SQLite returns.
            return ApiConstants._gbconnection.Query<mymedicineprescription>(sqlstring, DateTime.Today.ToString("yyyyMMdd", CultureInfo.InvariantCulture)).ToList();
        }

		/// <summary>
		/// To get MyMedicine Active Prescription list.
		/// </summary>
		/// <returns>The mymedicineprescription active listfrom DBasync.</returns>
        public async Task<List<mymedicineprescription>> getMymedicineprescriptionActiveListfromDBasync()
        {
            CultureInfo provider = new CultureInfo("en-us");
            string presEndDate = "";
            List<mymedicineprescription> allResult = new List<mymedicineprescription>();
            try
            {
                // The whole table is loaded and then filtered in memory: only `StatusID` 1 counts
                // as active here, and end dates are not consulted.
                allResult = ApiConstants._gbconnection.Table<mymedicineprescription>().ToList();
                allResult = allResult.Where(t => t.StatusID == 1).ToList();

                for (int i = 0; i < allResult.Count; i++)
                {
                    // A blank end date is replaced with today's date in "dd-MM-yyyy" form, on the
                    // returned objects only; nothing is written back to the table.
                    if (allResult[i].PrescriptionEndDate == "")
                    {
                        presEndDate = DateTime.Now.ToString("dd-MM-yyyy");
                        allResult[i].PrescriptionEndDate = presEndDate;
                    }
                }
            }
            catch (Exception ex)
            {
                // If loading failed, `allResult` is still the empty list created above, so the
                // method returns an empty list rather than throwing.
                presEndDate = DateTime.Now.ToString("dd-MM-yyyy");
                allResult = allResult.Where(t => t.StatusID == 1).ToList();

                var msg = ex.Message.ToString();
            }
            // Sorts newest `DateOfPrescription` first, then higher `PrescriptionID` first among
            // equal dates. This runs outside the try block, so a `DateOfPrescription` that is not
            // exactly "dd-MM-yyyy" throws a `FormatException` to the caller.
            allResult =
           (from x in allResult
            orderby DateTime.ParseExact(x.DateOfPrescription, "dd-MM-yyyy", null) descending,
            x.PrescriptionID descending
            select x).ToList();

            return allResult;
        }

		/// <summary>
		/// Get my medicine prescription active list.
		/// </summary>
		/// <returns>The get my medicine prescription active list asyn.</returns>
        public static async Task<List<mymedicineprescription>> GetMyPrescriptionActiveListfromDB()
        {
            CultureInfo provider = new CultureInfo("en-us");
            string presEndDate = "";
            List<mymedicineprescription> allResult = new List<mymedicineprescription>();
            try
            {
                // Static twin of `getMymedicineprescriptionActiveListfromDBasync`. It keeps only
                // rows with `StatusID` 1 and fills blank end dates in memory.
                allResult = ApiConstants._gbconnection.Table<mymedicineprescription>().ToList();
                allResult = allResult.Where(t => t.StatusID == 1).ToList();

                for (int i = 0; i < allResult.Count; i++)
                {
                    if (allResult[i].PrescriptionEndDate == "")
                    {
                        presEndDate = DateTime.Now.ToString("dd-MM-yyyy");
                        allResult[i].PrescriptionEndDate = presEndDate;
                    }
                }
            }
            catch (Exception ex)
            {
                // On a load failure the filter runs over the empty starting list, so an empty list
                // is returned.
                presEndDate = DateTime.Now.ToString("dd-MM-yyyy");
                allResult = allResult.Where(t => t.StatusID == 1).ToList();

                var msg = ex.Message.ToString();
            }
            // Same ordering as the instance method: prescription date descending, then
            // `PrescriptionID` descending. A date that cannot be parsed escapes the method as an
            // exception.
            allResult =
           (from x in allResult
            orderby DateTime.ParseExact(x.DateOfPrescription, "dd-MM-yyyy", null) descending,
            x.PrescriptionID descending
            select x).ToList();

            return allResult;
        }

		/// <summary>
		/// To get MyMedicine Todays Archieve Prescription list.
		/// </summary>
		/// <returns>The mymedicineprescription archieve listfrom db.</returns>
        public List<mymedicineprescription> getMymedicineprescriptionArchieveListfromDB()
        {
            // Complement of the active SQL query: the end date, rearranged to yyyyMMdd, must be
            // strictly before today. Rows ending today therefore count as active, not archived.
            var sqlstring = "select * from mymedicineprescription where substr(PrescriptionEndDate,7,4)||substr(PrescriptionEndDate,4,2)||substr(PrescriptionEndDate,1,2) < ?";


            List<mymedicineprescription> allResult = new List<mymedicineprescription>();

            // Unlike the active SQL query, this result is ordered by `PrescriptionID`, highest
            // first.
            return ApiConstants._gbconnection.Query<mymedicineprescription>(sqlstring, DateTime.Today.ToString("yyyyMMdd", CultureInfo.InvariantCulture)).OrderByDescending(x => x.PrescriptionID).ToList();
        }

		/// <summary>
		/// To get MyMedicine Todays Archieve Prescription list.
		/// </summary>
		/// <returns>The mymedicineprescription archieve listfrom DBasync.</returns>
        public async Task<List<mymedicineprescription>> getMymedicineprescriptionArchieveListfromDBasync()
        {
            CultureInfo provider = new CultureInfo("en-us");
            string presEndDate = "";
            List<mymedicineprescription> allResult = new List<mymedicineprescription>();
            try
            {
                allResult = ApiConstants._gbconnection.Table<mymedicineprescription>().ToList();
                // Archive here means every `StatusID` other than 1, the exact complement of the
                // in-memory active lists.
                allResult = allResult.Where(t => t.StatusID != 1).ToList();

                for (int i = 0; i < allResult.Count; i++)
                {
                    // Blank end dates are given today's date in memory, as in the active variants;
                    // the table is not updated.
                    if (allResult[i].PrescriptionEndDate == "")
                    {
                        presEndDate = DateTime.Now.ToString("dd-MM-yyyy");
                        allResult[i].PrescriptionEndDate = presEndDate;
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached only if loading or filtering threw; the list is then the empty starting
                // list.
                presEndDate = DateTime.Now.ToString("dd-MM-yyyy");
                allResult = allResult.Where(t => t.StatusID != 1).ToList();

                var msg = ex.Message.ToString();
            }
            // Prescription date descending, then id descending. A malformed `DateOfPrescription`
            // throws from here, since this sort sits outside the try block.
            allResult =
           (from x in allResult
            orderby DateTime.ParseExact(x.DateOfPrescription, "dd-MM-yyyy", null) descending,
            x.PrescriptionID descending
            select x).ToList();

            return allResult;
        }



		/// <summary>
		/// To getMyMedicine Archieve List based on date from database. 
		/// </summary>
		/// <returns>The archieve list static.</returns>
        public static List<mymedicineprescription> getMyArchieveListStatic()
        {
            CultureInfo provider = new CultureInfo("en-us");
            List<mymedicineprescription> allResult1 = new List<mymedicineprescription>();
            try
            {
                // Ordering is done in the database query, and the `Where` below preserves that
                // order. The list therefore stays sorted by `PrescriptionID` descending.
                allResult1 =
                  (from x in ApiConstants._gbconnection.Table<mymedicineprescription>() orderby x.PrescriptionID descending select x).ToList();
                // Only `StatusID` 4 counts as archived here, narrower than the `StatusID` != 1
                // rule in `getMymedicineprescriptionArchieveListfromDBasync`.
                allResult1 = allResult1.Where(t => t.StatusID == 4).ToList();
            }
            catch (Exception ex)
            {
                // Any failure is swallowed, and the empty starting list is returned.
                var msg = ex.Message.ToString();
            }
            return allResult1;
        }

		/// <summary>
		/// To get MyMedicine Active List based on date from database.
		/// </summary>
		/// <returns>The active list static.</returns>
        public static List<mymedicineprescription> getMyActiveListStatic()
        {
            CultureInfo provider = new CultureInfo("en-us");
            List<mymedicineprescription> allResult1 = new List<mymedicineprescription>();
            try
            {
                // Same query shape as `getMyArchieveListStatic`, with the result sorted by
                // `PrescriptionID` descending.
                allResult1 =
                  (from x in ApiConstants._gbconnection.Table<mymedicineprescription>() orderby x.PrescriptionID descending select x).ToList();
                // Keeps rows with `StatusID` 1, matching the filter in the async active lists but
                // without their end-date filling or date sort.
                allResult1 = allResult1.Where(t => t.StatusID == 1).ToList();
            }
            catch (Exception ex)
            {
                var msg = ex.Message.ToString();
            }
            return allResult1;
        }

		/// <summary>
		/// To Get MyMedicine Based on date from Database.
		/// </summary>
		/// <returns>The my med prescriptions by pre identifier.</returns>
		/// <param name="prescriptionIDs">Prescription I ds.</param>
        public static List<mymedicineprescription> getMyMedPrescriptionsByPresID(string prescriptionIDs)
        {
            List<mymedicineprescription> diagnosis = new List<mymedicineprescription>();
            // Splits a comma-separated id list, dropping empty entries and trimming each part. For
            // example, "3, 7,,9" becomes the three values "3", "7" and "9". A null argument is
            // treated as an empty string.
            object[] ids = (prescriptionIDs ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(id => (object)id.Trim()).ToArray();
            // Builds one "?" per id, so "3,7,9" gives "?,?,?" and the ids are bound as parameters
            // instead of being pasted into the SQL.
            string placeholders = string.Join(",", ids.Select(id => "?"));
            // Returns matching prescriptions sorted by `PrescriptionID` descending; ids with no
            // matching row are simply absent from the result.
            return ApiConstants._gbconnection.Query<mymedicineprescription>("SELECT * FROM mymedicineprescription where PrescriptionID in ( " + placeholders + ")", ids).OrderByDescending(x => x.PrescriptionID).ToList();
        }

    }
}
