/*
 * Copies medicine dose schedules and their parent schedule records into local SQLite tables, and
 * reads them back filtered by regimen, date or status for display. Every read and write goes
 * through ApiConstants._gbconnection, so all methods act on the same connection and see each
 * other's rows at once. The insert methods walk a list, fill one reused table object per entry,
 * and use Update when Insert throws. Dates are kept as "dd-MM-yyyy" strings: queries match them by
 * exact text, while filters that compare with today parse them with that format. Several public
 * static methods repeat the logic of instance methods so callers can use them without an instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Globalization;
using SQLite;
using CynoRex.Models.WebApiModelAsync;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.Tables;

using Plugin.Connectivity;

using PCLStorage;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using CynoRex.Services.DataBase.DBInterfaces;

namespace CynoRex.Services.DataBase.DBServices
{
    /// <summary>
    /// Only InsertScheduleMedicineDetailsAsync awaits anything. The other async methods contain no
    /// await, so they run synchronously and return a Task that is already complete.
    /// </summary>
    public class MyScheduleMedicineDBServices : IMyScheduleMedicineDBServices
    {
        public object table_userdoctorlistitemsD { get; private set; }
      
        #region ScheduleMedicine
        /// <summary>
        /// Writes one Schedulemedicinedata row per entry of objmedicineschedulelist and derives
        /// SkipView, MedicineStatusname and the local image path for each. Returns true once any
        /// row is written, and false when the list is null or empty. An exception from parsing,
        /// image storage or the Update fallback ends the method, and rows written before it stay in
        /// the table.
        /// </summary>
        public async Task<bool> InsertScheduleMedicineDetailsAsync(SchedulesModel myschedulemedicinelist)
        {
            var userupdated = false;
            // The image folder is created before the list check, so it is made even when there is
            // nothing to insert. The same folder handle is used for every thumbnail in the loop.
            var Ifolder = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("MyScMediciImages");
            if (myschedulemedicinelist.objmedicineschedulelist != null && myschedulemedicinelist.objmedicineschedulelist.Count > 0)
            {
                // A single instance is reused for all entries. Each pass sets every mapped field
                // again before the write, including both branches of the status name and image
                // path.
                var objSchedulemedicinedata = new Schedulemedicinedata();

                for (int i = 0; i < myschedulemedicinelist.objmedicineschedulelist.Count; i++)
                {
                    objSchedulemedicinedata.MedicineScheduleId = myschedulemedicinelist.objmedicineschedulelist[i].MedicineScheduleId;
                    objSchedulemedicinedata.Medicinetype = myschedulemedicinelist.objmedicineschedulelist[i].Medicinetype;
                    // Powered, Dosage and PowerValue are converted to text and then read back with
                    // decimal.Parse. That call uses the current culture and throws FormatException
                    // if the text is not a number.
                    objSchedulemedicinedata.Powered = decimal.Parse(myschedulemedicinelist.objmedicineschedulelist[i].Powered.ToString());
                    objSchedulemedicinedata.Dosage = decimal.Parse(myschedulemedicinelist.objmedicineschedulelist[i].Dosage.ToString());
                    objSchedulemedicinedata.DosageuomId = myschedulemedicinelist.objmedicineschedulelist[i].DosageuomId;

                    objSchedulemedicinedata.MedicineName = myschedulemedicinelist.objmedicineschedulelist[i].MedicineName;
                    objSchedulemedicinedata.MedicineScheduleDate = myschedulemedicinelist.objmedicineschedulelist[i].MedicineScheduleDate;
                    objSchedulemedicinedata.PowerValue = decimal.Parse(myschedulemedicinelist.objmedicineschedulelist[i].PowerValue.ToString());
                    objSchedulemedicinedata.PowerUomId = myschedulemedicinelist.objmedicineschedulelist[i].PowerUomId;
                    var time = myschedulemedicinelist.objmedicineschedulelist[i].MedicineScheduleTime;

                    TimeSpan spTime = TimeSpan.Parse(time);
                    var hour = spTime.Hours;
                    var minits = spTime.Minutes;
                    var AM_PM = "AM";
                    if (hour == 0)
                    {
                        hour = 12;
                    }
                    else if (hour == 12)
                    {
                        AM_PM = "PM";
                    }
                    else if (hour > 12)
                    {
                        hour = hour - 12;
                        AM_PM = "PM";
                    }
                    var timeHHmm = string.Format("{0}:{1} {2}", hour.ToString().PadLeft(2, '0'), minits.ToString().PadLeft(2, '0'), AM_PM);

                    objSchedulemedicinedata.MedicineScheduleTime = timeHHmm;

                    objSchedulemedicinedata.MedicineScheduleTime = time;

                    objSchedulemedicinedata.MyMedicineId = myschedulemedicinelist.objmedicineschedulelist[i].MyMedicineId;
                    objSchedulemedicinedata.UserId = myschedulemedicinelist.objmedicineschedulelist[i].UserId;
                    objSchedulemedicinedata.MyRxRegularId = myschedulemedicinelist.objmedicineschedulelist[i].MyRxRegularId;
                    objSchedulemedicinedata.RxTimingId = myschedulemedicinelist.objmedicineschedulelist[i].RxTimingId;
                    objSchedulemedicinedata.CreatedBy = myschedulemedicinelist.objmedicineschedulelist[i].CreatedBy;
                    objSchedulemedicinedata.UpdatedBy = myschedulemedicinelist.objmedicineschedulelist[i].UpdatedBy;
                    objSchedulemedicinedata.MedicinetypeId = myschedulemedicinelist.objmedicineschedulelist[i].MedicinetypeId;
                    objSchedulemedicinedata.DosageUOMname = myschedulemedicinelist.objmedicineschedulelist[i].DosageUOMname;
                    objSchedulemedicinedata.RxTimingName = myschedulemedicinelist.objmedicineschedulelist[i].RxTimingName;
                    objSchedulemedicinedata.RxTypeSymbol = myschedulemedicinelist.objmedicineschedulelist[i].RxTypeSymbol;
                    objSchedulemedicinedata.RxTypeName = myschedulemedicinelist.objmedicineschedulelist[i].RxTypeName;
                    objSchedulemedicinedata.MedicineTypeName = myschedulemedicinelist.objmedicineschedulelist[i].MedicineTypeName;
                    objSchedulemedicinedata.LanguageType = myschedulemedicinelist.objmedicineschedulelist[i].LanguageType;


                    objSchedulemedicinedata.RefreshDateTime = myschedulemedicinelist.objmedicineschedulelist[i].RefreshDateTime;
                    objSchedulemedicinedata.PowerUOMName = myschedulemedicinelist.objmedicineschedulelist[i].PowerUOMName;
                    objSchedulemedicinedata.MedicineStatus = myschedulemedicinelist.objmedicineschedulelist[i].MedicineStatus;
                    objSchedulemedicinedata.StatusID = myschedulemedicinelist.objmedicineschedulelist[i].StatusID;

                    objSchedulemedicinedata.PrescriptionId = myschedulemedicinelist.objmedicineschedulelist[i].PrescriptionId;
                    // SkipView starts true, and any of the three checks below turns it off:
                    // StatusID 3, status "Skip", or a schedule date before today. It stays true
                    // only for a dose that matches none of these and is scheduled today or later.
                    objSchedulemedicinedata.SkipView = true;

                    if (myschedulemedicinelist.objmedicineschedulelist[i].StatusID == 3)
                    {
                        objSchedulemedicinedata.SkipView = false;
                    }
                    if (myschedulemedicinelist.objmedicineschedulelist[i].MedicineStatus == "Skip")
                    {
                        objSchedulemedicinedata.SkipView = false;
                    }

                    // ParseExact needs the date exactly in "dd-MM-yyyy" form. Any other text
                    // throws here and ends the whole insert.
                    if ((DateTime.ParseExact((myschedulemedicinelist.objmedicineschedulelist[i].MedicineScheduleDate), "dd-MM-yyyy", null)) < DateTime.Today)
                    {
                        objSchedulemedicinedata.SkipView = false;
                    }

                    // Only two cases change the incoming status name. "Skip" with "Active" becomes
                    // "Skipped", and an empty status with "Active" on a past date becomes an empty
                    // string. Every other branch copies MedicineStatusname unchanged.
                    if (myschedulemedicinelist.objmedicineschedulelist[i].MedicineStatus == "Skip" && myschedulemedicinelist.objmedicineschedulelist[i].MedicineStatusname == "Discontinued")
                    {
                        objSchedulemedicinedata.MedicineStatusname = myschedulemedicinelist.objmedicineschedulelist[i].MedicineStatusname;
                    }
                    else if (myschedulemedicinelist.objmedicineschedulelist[i].MedicineStatus == "Skip" && myschedulemedicinelist.objmedicineschedulelist[i].MedicineStatusname == "Active")
                    {
                        objSchedulemedicinedata.MedicineStatusname = "Skipped";

                    }
                    else if ((DateTime.ParseExact((myschedulemedicinelist.objmedicineschedulelist[i].MedicineScheduleDate), "dd-MM-yyyy", null)) < DateTime.Today && myschedulemedicinelist.objmedicineschedulelist[i].MedicineStatus == "" && myschedulemedicinelist.objmedicineschedulelist[i].MedicineStatusname == "Active")
                    {
                        objSchedulemedicinedata.MedicineStatusname = "";
                    }
                    else if ((DateTime.ParseExact((myschedulemedicinelist.objmedicineschedulelist[i].MedicineScheduleDate), "dd-MM-yyyy", null)) >= DateTime.Today && myschedulemedicinelist.objmedicineschedulelist[i].MedicineStatus == "" && myschedulemedicinelist.objmedicineschedulelist[i].MedicineStatusname == "Active")
                    {
                        objSchedulemedicinedata.MedicineStatusname = myschedulemedicinelist.objmedicineschedulelist[i].MedicineStatusname;
                    }
                    else
                    {
                        objSchedulemedicinedata.MedicineStatusname = myschedulemedicinelist.objmedicineschedulelist[i].MedicineStatusname;
                    }

                    objSchedulemedicinedata.MedicineStatusDateTime = myschedulemedicinelist.objmedicineschedulelist[i].MedicineStatusDateTime;
                    objSchedulemedicinedata.MedicineImagename = myschedulemedicinelist.objmedicineschedulelist[i].MedicineImagename;
                    objSchedulemedicinedata.MedicineThumbNailBytes = myschedulemedicinelist.objmedicineschedulelist[i].MedicineThumbNailBytes;
                    objSchedulemedicinedata.MedicineImageURL = myschedulemedicinelist.objmedicineschedulelist[i].MedicineImageURL;

                    // A thumbnail given as null, as an empty string or as the literal text "null"
                    // is not stored. In that case the row points to the bundled resource name
                    // instead.
                    if (myschedulemedicinelist.objmedicineschedulelist[i].MedicineThumbNailBytes != null && myschedulemedicinelist.objmedicineschedulelist[i].MedicineThumbNailBytes != "" && myschedulemedicinelist.objmedicineschedulelist[i].MedicineThumbNailBytes != "null")
                    { 
                    // The encoded thumbnail is written into the folder made at the start, and the
                    // path that comes back is saved on the row.
                    var mediciimagefilepath = await PCLHsFileSystem.StoreThumbnailImagesFile_Basetobyte(Ifolder, myschedulemedicinelist.objmedicineschedulelist[i].MedicineThumbNailBytes, "MySchMedicI");
                    objSchedulemedicinedata.MedicineImageLocalPath = mediciimagefilepath;
                    }
                    else
                    {
                        objSchedulemedicinedata.MedicineImageLocalPath = String.Format("res:medicine_image");
                    }
                    
                    // When Insert throws, for example on a key that already exists, the same
                    // object is written with Update instead. userupdated becomes true in both
                    // paths.
                    try
                    {
                        ApiConstants._gbconnection.Insert(objSchedulemedicinedata);
                        userupdated = true;
                    }
                    catch (Exception ex)
                    {
                        ApiConstants._gbconnection.Update(objSchedulemedicinedata);
                        ex.Message.ToString();

                        userupdated = true;

                    }
                }
            }

            return userupdated;
        }

        /// <summary>
        /// Copies only MyRxRegularID, DosageUomName and RefreshDateTime of each entry into
        /// medicinedetails rows. A row saved through the Update fallback does not set the result,
        /// so true means at least one Insert succeeded.
        /// </summary>
        public async Task<bool> InsertScheduleMedicineDetailsListAsync(IList<ObjMedicineDetialslist> myschedulemedicinelist)
        {
            var userupdated = false;

            if (myschedulemedicinelist != null && myschedulemedicinelist.Count > 0)
            {
                var objSchedulemedicinedata = new medicinedetails();

                for (int i = 0; i < myschedulemedicinelist.Count; i++)
                {
                    objSchedulemedicinedata.MyRxRegularID = myschedulemedicinelist.ToList()[i].MyRxRegularID;
                    objSchedulemedicinedata.DosageUomName = myschedulemedicinelist.ToList()[i].DosageUomName;

                    objSchedulemedicinedata.RefreshDateTime = myschedulemedicinelist.ToList()[i].RefreshDateTime;

                    try
                    {
                        ApiConstants._gbconnection.Insert(objSchedulemedicinedata);
                        userupdated = true;
                    }
                    catch (Exception ex)
                    {
                        ApiConstants._gbconnection.Update(objSchedulemedicinedata);
                        ex.Message.ToString();
                    }
                }
            }

            return userupdated;
        }


        /// <summary>
        /// Returns every Schedulemedicinedata row, with no filter and no sort.
        /// </summary>
        public async Task<List<Schedulemedicinedata>> GetSchedulemedicinedataList()
        {
            var list = new List<Schedulemedicinedata>();

            return ApiConstants._gbconnection.Table<Schedulemedicinedata>().ToList();   
        }

        /// <summary>
        /// Returns all dose rows of one regimen across all dates, in table order.
        /// </summary>
        public async Task<List<Schedulemedicinedata>> GetSchedulemedicinetimingsList(int rxregularid)
        {
          
            List<Schedulemedicinedata> list = new List<Schedulemedicinedata>();

            list = ApiConstants._gbconnection.Table<Schedulemedicinedata>().Where(x => x.MyRxRegularId == rxregularid).ToList();

            return list;

        }

        /// <summary>
        /// Static counterpart of GetSchedulemedicinetimingsList, with the same filter.
        /// </summary>
        public static List<Schedulemedicinedata> GetMediScheduleTimingListDB(int rxregularid)
        {
            List<Schedulemedicinedata> list = new List<Schedulemedicinedata>();

            list = ApiConstants._gbconnection.Table<Schedulemedicinedata>().Where(x => x.MyRxRegularId == rxregularid).ToList();

            return list;
        }

        /// <summary>
        /// Builds one day's list: dose rows dated exactly datetime, at most one per MyRxRegularId.
        /// The argument must match the stored "dd-MM-yyyy" text, because no parsing happens here.
        /// </summary>
        public async Task<List<Schedulemedicinedata>> GetSchedulemedicinedataListbydatetime(string datetime)
        {
            List<Schedulemedicinedata> list = new List<Schedulemedicinedata>();
            List<Schedulemedicinedata> list1 = new List<Schedulemedicinedata>();

            list = ApiConstants._gbconnection.Table<Schedulemedicinedata>().Where(x => x.MedicineScheduleDate == datetime).ToList();
            // Rows whose StatusID is not 1 mark the regimens that are deleted next.
            list = list.Where(x => x.StatusID != 1).ToList();

            for (int i = 0; i < list.Count; i++)
            {
                try
                {
                    // This deletes every row of that regimen in the table, on all dates, not only
                    // the given day. Errors are swallowed, so one failed delete does not stop the
                    // rest.
                    ApiConstants._gbconnection.Execute("Delete from Schedulemedicinedata where MyRxRegularId = ?", list[i].MyRxRegularId);
                }
                catch (Exception e)
                {
                    e.Message.ToString();
                }
            }
            // Reading again after the deletes leaves only regimens whose rows for this date all
            // had StatusID 1.
            list1 = ApiConstants._gbconnection.Table<Schedulemedicinedata>().Where(x => x.MedicineScheduleDate == datetime).ToList();

            // Sorting by MedicineStatusDateTime before grouping makes First() pick each regimen's
            // row with the lowest MedicineStatusDateTime, because GroupBy keeps source order
            // inside each group. For example, if two rows share MyRxRegularId 7, only the one that
            // sorts earlier is returned.
            return list1.OrderBy(x => x.MedicineStatusDateTime).GroupBy(test => test.MyRxRegularId).Select(grp => grp.First()).ToList();

        }

        /// <summary>
        /// Static counterpart of GetSchedulemedicinedataListbydatetime, with the same deletes and
        /// grouping. Calling it therefore also removes rows from the table.
        /// </summary>
        public static List<Schedulemedicinedata> GetMediScheduleListByDateDB(string datetime)
        {
            List<Schedulemedicinedata> list = new List<Schedulemedicinedata>();
            List<Schedulemedicinedata> list1 = new List<Schedulemedicinedata>();
            Schedulemedicinedata obj = new Schedulemedicinedata();
            list = ApiConstants._gbconnection.Table<Schedulemedicinedata>().Where(x => x.MedicineScheduleDate == datetime).ToList();
            var mylist = list.Where(x => x.StatusID != 1).ToList();

            for (int i = 0; i < mylist.Count; i++)
            {
                try
                {
                    ApiConstants._gbconnection.Execute("Delete from Schedulemedicinedata where MyRxRegularId = ?", mylist[i].MyRxRegularId);
                }
                catch (Exception e)
                {
                    e.Message.ToString();
                }
            }
            list1 = ApiConstants._gbconnection.Table<Schedulemedicinedata>().Where(x => x.MedicineScheduleDate == datetime).ToList();

            return list1.OrderBy(x => x.MedicineStatusDateTime).GroupBy(test => test.MyRxRegularId).Select(grp => grp.First()).ToList();
        }

        /// <summary>
        /// ShedID is compared with MyMedicineId, not with MedicineScheduleId. Unlike the date-only
        /// lookup, nothing is deleted here, but rows are still reduced to one per MyRxRegularId
        /// with the lowest MedicineStatusDateTime.
        /// </summary>
        public async Task<List<Schedulemedicinedata>> GetSchemedListbydatetimescheID(string datetime,int ShedID)
        {

            List<Schedulemedicinedata> list = new List<Schedulemedicinedata>();
            List< Schedulemedicinedata> list1 = new List<Schedulemedicinedata>();
            list = ApiConstants._gbconnection.Table<Schedulemedicinedata>().Where(x=> x.MedicineScheduleDate == datetime & x.MyMedicineId == ShedID).ToList();
           
            return list.OrderBy(x => x.MedicineStatusDateTime).GroupBy(test => test.MyRxRegularId).Select(grp => grp.First()).ToList();
        }

        #pragma warning disable
        /// <summary>
        /// Static counterpart of GetSchemedListbydatetimescheID, with the same filter and grouping.
        /// </summary>
        public static List<Schedulemedicinedata> GetMedScheListBYDateScheID(string datetime, int ShedID)
        {
            List<Schedulemedicinedata> list = new List<Schedulemedicinedata>();
            List<Schedulemedicinedata> list1 = new List<Schedulemedicinedata>();
            Schedulemedicinedata obj = new Schedulemedicinedata();

            list = ApiConstants._gbconnection.Table<Schedulemedicinedata>().Where(x => x.MedicineScheduleDate == datetime & x.MyMedicineId == ShedID).ToList();

            return list.OrderBy(x => x.MedicineStatusDateTime).GroupBy(test => test.MyRxRegularId).Select(grp => grp.First()).ToList();
        }

        /// <summary>
        /// Reads the medicinedetails rows of one regimen, the table filled by
        /// InsertScheduleMedicineDetailsListAsync.
        /// </summary>
        public async Task<List<medicinedetails>> GetSchedulemedicinedetailsListbyMSID(int myRxRegularID)
        {
            List<medicinedetails> list = new List<medicinedetails>();
            list = ApiConstants._gbconnection.Table<medicinedetails>().Where(x => x.MyRxRegularID == myRxRegularID).ToList();
            return list;
        }

        /// <summary>
        /// Returns every dose row with this MedicineScheduleId, ungrouped.
        /// </summary>
        public async Task<List<Schedulemedicinedata>> GetSchedulemedicinedataListbyMSID(int MedicineScheduleId)
        {
            List<Schedulemedicinedata> list = new List<Schedulemedicinedata>();
            list = ApiConstants._gbconnection.Table<Schedulemedicinedata>().Where(x => x.MedicineScheduleId == MedicineScheduleId).ToList(); ;
            return list;
        }

        /// <summary>
        /// The regimen filter runs in the database. The date filter then runs in memory on that
        /// result, using exact string equality.
        /// </summary>
        public List<Schedulemedicinedata> GetSchedulemedicinedataListbyRxID(int RxId, string datetime)
        {
            List<Schedulemedicinedata> list = new List<Schedulemedicinedata>();
            list = ApiConstants._gbconnection.Table<Schedulemedicinedata>().Where(x => x.MyRxRegularId == RxId ).ToList();

            return list.Where(x => x.MedicineScheduleDate == datetime).ToList();
        }

        /// <summary>
        /// Static counterpart of GetSchedulemedicinedataListbyMSID.
        /// </summary>
        public static List<Schedulemedicinedata> GetSchedulemedicinedataListbyMSIDStatic(int MedicineScheduleId)
        {
            List<Schedulemedicinedata> list = new List<Schedulemedicinedata>();
            list = ApiConstants._gbconnection.Table<Schedulemedicinedata>().Where(x => x.MedicineScheduleId == MedicineScheduleId).ToList();
            return list;
        }

        #endregion

        #region Schedulelist
        /// <summary>
        /// Writes one scheduleslist row per ObjSchedulesList entry, again reusing one object. True
        /// means at least one Insert succeeded, because the Update fallback leaves the flag
        /// unchanged.
        /// </summary>
        public async Task<bool> InsertSchedulelistAsync(SchedulesModel myschedulelist)
        {
            var userupdated = false;

            if (myschedulelist.ObjSchedulesList != null && myschedulelist.ObjSchedulesList.Count > 0)
            {
                var objSchedulemedicinedata = new scheduleslist();

                for (int i = 0; i < myschedulelist.ObjSchedulesList.Count; i++)
                {
                    objSchedulemedicinedata.ScheduleId = myschedulelist.ObjSchedulesList[i].ScheduleId;
                    objSchedulemedicinedata.MyMedicineId = myschedulelist.ObjSchedulesList[i].MyMedicineId;
                    objSchedulemedicinedata.UserId = myschedulelist.ObjSchedulesList[i].UserId;
                    // A null DoctorName is stored as null.
                    objSchedulemedicinedata.DoctorName = myschedulelist.ObjSchedulesList[i].DoctorName?.ToString();
                    objSchedulemedicinedata.ProblemDetails = myschedulelist.ObjSchedulesList[i].ProblemDetails;

                    objSchedulemedicinedata.CreatedDate = myschedulelist.ObjSchedulesList[i].CreatedDate;
                    objSchedulemedicinedata.CreatedBy = myschedulelist.ObjSchedulesList[i].CreatedBy;
                    objSchedulemedicinedata.UpdatedBy = myschedulelist.ObjSchedulesList[i].UpdatedBy;
                    objSchedulemedicinedata.LastUpdatedDate = myschedulelist.ObjSchedulesList[i].LastUpdatedDate;

                    objSchedulemedicinedata.LanguageType = myschedulelist.ObjSchedulesList[i].LanguageType;
                    objSchedulemedicinedata.Flag = myschedulelist.ObjSchedulesList[i].Flag;

                    objSchedulemedicinedata.RefreshDateTime = myschedulelist.ObjSchedulesList[i].RefreshDateTime;

                    objSchedulemedicinedata.StartDate = myschedulelist.ObjSchedulesList[i].StartDate;
                    objSchedulemedicinedata.EndDate = myschedulelist.ObjSchedulesList[i].EndDate;
                    objSchedulemedicinedata.StatusID = myschedulelist.ObjSchedulesList[i].StatusID;
                    // SchEndDate starts as a copy of EndDate. The read methods below recompute it
                    // in memory and fill blank end dates with today.
                    objSchedulemedicinedata.SchEndDate = myschedulelist.ObjSchedulesList[i].EndDate;

                    // The status name is kept only when StatusID is not 1. For StatusID 1 it is
                    // stored as an empty string.
                    if (myschedulelist.ObjSchedulesList[i].StatusID != 1)
                    {
                        objSchedulemedicinedata.MedicineStatusname = myschedulelist.ObjSchedulesList[i].MedicineStatusname;
                    }
                    else
                    {
                        objSchedulemedicinedata.MedicineStatusname = "";
                    }
                    objSchedulemedicinedata.SchedISDeleted = myschedulelist.ObjSchedulesList[i].SchedISDeleted;
                    objSchedulemedicinedata.SchedIsUpdated = myschedulelist.ObjSchedulesList[i].SchedIsUpdated;

                    try
                    {
                        ApiConstants._gbconnection.Insert(objSchedulemedicinedata);
                        userupdated = true;
                    }
                    catch (Exception ex)
                    {
                        ApiConstants._gbconnection.Update(objSchedulemedicinedata);
                        ex.Message.ToString();

                    }
                }
            }

            return userupdated;
        }


        /// <summary>
        /// Returns schedules with StatusID 1 whose end date is today or later, treating a missing
        /// end date as today. SchEndDate is changed only on the returned objects, and nothing is
        /// written back to the table.
        /// </summary>
        public static List<scheduleslist> GetActiveschedulesListDB()
        {
            var c1 = new CultureInfo("en-us");
            var date = "";
            List<scheduleslist> list = new List<scheduleslist>();

            try
            {
                list = ApiConstants._gbconnection.Table<scheduleslist>().Where(x => x.StatusID == 1).ToList();
                // Today's date is formatted as the same "dd-MM-yyyy" text as the stored dates, so
                // both sides of the comparison are parsed with one format.
                date = DateTime.Today.ToString("dd-MM-yyyy");
                for (int i = 0; i < list.Count; i++)
                {
                    // An EndDate that is empty, the text "null" or null counts as open-ended. For
                    // example, such a schedule gets today as SchEndDate, passes the test below and
                    // stays in the list, while a schedule that ended yesterday is dropped.
                    if (list[i].EndDate != "" && list[i].EndDate != "null" && list[i].EndDate != null)
                    {
                        list[i].SchEndDate = list[i].EndDate;
                    }
                    else
                    {
                        list[i].SchEndDate = date;
                    }
                }

                list = list.Where(t => (DateTime.ParseExact(t.SchEndDate, "dd-MM-yyyy", null)) >= (DateTime.ParseExact(date, "dd-MM-yyyy", null))).ToList();
                
            }
            catch (Exception e)
            {
                e.Message.ToString();
            }

            // The last OrderByDescending sets the main order, with the highest ScheduleId first.
            // LINQ sorting is stable, so the end-date and CreatedDate ordering before it only
            // decides between rows with equal ScheduleId.
            return list.OrderByDescending(x => (DateTime.ParseExact(x.SchEndDate, "dd-MM-yyyy", null))).ThenByDescending(x => x.CreatedDate).OrderByDescending(x => x.ScheduleId).ToList();

        }



        /// <summary>
        /// Returns schedules that ended before today, plus any with StatusID 3 whatever their end
        /// date. A schedule with no end date gets today as SchEndDate, so it appears only if its
        /// StatusID is 3.
        /// </summary>
        public static List<scheduleslist> GetInActiveschedulesListDB()
        {
            var c1 = new CultureInfo("en-us");
            var date = "";
            List<scheduleslist> list = new List<scheduleslist>();

            try
            {
                list = ApiConstants._gbconnection.Table<scheduleslist>().ToList();
                // DateTime.Now formatted as "dd-MM-yyyy" gives the same text as today's date, so
                // the time of day has no effect.
                date = DateTime.Now.ToString("dd-MM-yyyy");
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i].EndDate != "" && list[i].EndDate != "null" && list[i].EndDate != null)
                    {
                        list[i].SchEndDate = list[i].EndDate;
                    }
                    else
                    {
                        list[i].SchEndDate = date;
                    }
                }

                 list = list.Where(t => (DateTime.ParseExact(t.SchEndDate, "dd-MM-yyyy", null)) < (DateTime.ParseExact(date, "dd-MM-yyyy", null)) || t.StatusID == 3).ToList();

            }
            catch (Exception e)
            {
                e.Message.ToString();
            }

            // Same ordering as the active list: ScheduleId descending decides first, and the
            // earlier keys only break ties.
            return list.OrderByDescending(x => (DateTime.ParseExact(x.SchEndDate, "dd-MM-yyyy", null))).ThenByDescending(x => x.CreatedDate).OrderByDescending(x => x.ScheduleId).ToList();

        }

        /// <summary>
        /// Returns the scheduleslist rows with this ScheduleId. If the first match has an empty
        /// EndDate, it is set to today's "dd-MM-yyyy" text on the returned object only. End dates
        /// that are null or the text "null" are left as they are, and a read error is swallowed and
        /// gives an empty list.
        /// </summary>
        public static List<scheduleslist> GetScheduleBySchID(int scheduleid)
        {

            List<scheduleslist> list = new List<scheduleslist>();

            var date = DateTime.Today.ToString("dd-MM-yyyy");
            try
            {
                 list = ApiConstants._gbconnection.Table<scheduleslist>().Where(x => x.ScheduleId == scheduleid).ToList();

                if (list.Count > 0 && list[0].EndDate == "")
                {
                    list[0].EndDate = date;
                }
            }
            catch (Exception e)
            {
                e.Message.ToString();
            }

            return list;

        }

        #endregion
    }
}
#pragma warning restore
