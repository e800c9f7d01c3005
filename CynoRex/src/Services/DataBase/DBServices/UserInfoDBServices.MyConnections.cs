/*
 * Builds the list of connection entries for display from two local SQLite tables, and offers
 * lookups into the myconnections table through the shared ApiConstants._gbconnection connection.
 * GetMyConnectionsModelDetails reads myconnections rows and then pending rows, copies each into a
 * MyConnectionsModel, and derives a short elapsed-time label from its CreatedDate. A pending row
 * whose connectionid is already in the list replaces the entries with that id, so pending data
 * wins over accepted data. The lookup methods run their queries synchronously on the shared
 * connection, including those that return Task, and each returns a new list of table rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SQLite;
using CynoRex.Models;

using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.DataBase.DBInterfaces;

namespace CynoRex.Services.DataBase.DBServices
{
    public partial class UserInfoDBServices : IUserInfoDBServices
    {
        /// <summary>
        /// Returns myconnections rows first, in the order getmyconnectionsDetailsList gives them,
        /// followed by pending rows that were new or that replaced earlier entries. A CreatedDate
        /// that fails to parse is caught per row, so that row's ConnecteddateDisplay is not
        /// assigned here, but the row is still returned.
        /// </summary>
        public async Task<List<MyConnectionsModel>> GetMyConnectionsModelDetails()
        {
            List<MyConnectionsModel> MyConnectionslistitems = new List<MyConnectionsModel>();

            List<myconnections> table_connectionslistitems = new List<myconnections>();
            table_connectionslistitems = await getmyconnectionsDetailsList();

            MyConnectionsModel mConnectionObj = new MyConnectionsModel();

            List<pendingconnections> MyPendingconnectionslistitems = new List<pendingconnections>();

            // Pending rows are loaded up front but merged only in the second loop, after every
            // myconnections row has been added.
            MyPendingconnectionslistitems = await getpendingconnectionsDetailsList();


            for (int i = 0; i < table_connectionslistitems.Count; i++)
            {
                // A fresh model per row is required because each one is stored in the list;
                // reusing one instance would make every entry the same object, holding the last
                // row's values.
                mConnectionObj = new MyConnectionsModel();


                mConnectionObj.connectionid = table_connectionslistitems[i].connectionid;
                mConnectionObj.Issender = table_connectionslistitems[i].Issender;
                mConnectionObj.userId = table_connectionslistitems[i].userId;
                mConnectionObj.connecteduserID = table_connectionslistitems[i].connecteduserID;
                mConnectionObj.connectionStatusid = table_connectionslistitems[i].connectionStatusid;
                mConnectionObj.connectionStatusname = table_connectionslistitems[i].connectionStatusname;
                mConnectionObj.titleID = table_connectionslistitems[i].titleID;

                mConnectionObj.titlename = table_connectionslistitems[i].titlename;
                mConnectionObj.genderID = table_connectionslistitems[i].genderID;
                mConnectionObj.gendername = table_connectionslistitems[i].gendername;
                mConnectionObj.contactnumber = table_connectionslistitems[i].contactnumber;
                mConnectionObj.location = table_connectionslistitems[i].location;
                mConnectionObj.age = table_connectionslistitems[i].age;
                mConnectionObj.dob = table_connectionslistitems[i].dob;
                mConnectionObj.emailId = table_connectionslistitems[i].emailId;
                mConnectionObj.photopath = table_connectionslistitems[i].photopath;
                mConnectionObj.thumbnail = table_connectionslistitems[i].thumbnail;
                mConnectionObj.thumbnailbytes = table_connectionslistitems[i].thumbnailbytes;
                mConnectionObj.Conectionphotobytelocalfilepath = table_connectionslistitems[i].Conectionphotobytelocalfilepath;
                mConnectionObj.CreatedDate = table_connectionslistitems[i].CreatedDate;

                mConnectionObj.LastupDatedDate = table_connectionslistitems[i].LastupDatedDate;
                mConnectionObj.refreshdatetime = table_connectionslistitems[i].refreshdatetime;
                mConnectionObj.CreatedBy = table_connectionslistitems[i].CreatedBy;
                mConnectionObj.UpdatedBy = table_connectionslistitems[i].UpdatedBy;
                mConnectionObj.firstname = table_connectionslistitems[i].firstname;
                mConnectionObj.lastname = table_connectionslistitems[i].lastname;
                mConnectionObj.ImageUrl = table_connectionslistitems[i].ImageUrl;
                // checkbox is copied only for myconnections rows; entries built from pending rows
                // keep whatever MyConnectionsModel starts with.
                mConnectionObj.checkbox = table_connectionslistitems[i].checkbox;
                mConnectionObj.largeimgblobfilename = table_connectionslistitems[i].largeimgblobfilename;

                mConnectionObj.CountryID = table_connectionslistitems[i].CountryID;
                mConnectionObj.CountryCode = table_connectionslistitems[i].CountryCode;
                mConnectionObj.ConnectedDate = table_connectionslistitems[i].ConnectedDate;
                try
                {
                    var testDa = mConnectionObj.CreatedDate;
                    // An empty string gets an empty label. A non-empty string that
                    // Utils.convertDateTime cannot parse throws into the catch below, leaving the
                    // label unassigned.
                    if (mConnectionObj.CreatedDate == "")
                    {
                        mConnectionObj.CreatedDate = "";

                        mConnectionObj.CreatedDate = "";

                        mConnectionObj.ConnecteddateDisplay = "";
                    }
                    else
                    {
                        // The label counts whole elapsed months and days. It checks years first,
                        // then months, then days, and takes the first that is not zero. For
                        // example, created 2023-12-31 and viewed 2024-01-01 gives "1 Day", and
                        // created 2024-01-31 and viewed 2024-03-01 gives "1 Month".
                        DateTime todaydate = System.DateTime.Today;
                        DateTime tempconverteddate = Utils.convertDateTime(mConnectionObj.CreatedDate);
                        var TempDate1 = tempconverteddate.ToString("yyyy-MM-dd");
                        // Counts calendar-month boundaries crossed. For example, 2023-11-20 viewed
                        // on 2024-02-10 gives (1 * 12) + 2 - 11 = 3, and the next check drops it
                        // to 2 because 2024-02-20 is still after today.
                        int totalmonthstodiff = (todaydate.Year - tempconverteddate.Year) * 12 + todaydate.Month - tempconverteddate.Month;
                        if (totalmonthstodiff > 0 && tempconverteddate.Date.AddMonths(totalmonthstodiff) > todaydate)
                            totalmonthstodiff--;
                        // Integer division. Once a full year has passed, only years are shown: 14
                        // months gives "1 Yr" and 26 months gives "2 Yrs.".
                        int yearstodiff = totalmonthstodiff / 12;
                        if (yearstodiff == 0)
                        {
                            // yearstodiff is zero here, so for a non-negative count this is just
                            // totalmonthstodiff itself.
                            var monthstodiff = totalmonthstodiff % 12;
                            if (monthstodiff == 0)
                            {
                                // totalmonthstodiff is zero here, so this counts whole calendar
                                // days between the creation date and today, ignoring the time of
                                // day.
                                var daystodiff = (todaydate - tempconverteddate.Date.AddMonths(totalmonthstodiff)).Days;
                                if (daystodiff > 0)
                                {
                                    if (daystodiff == 1)
                                        mConnectionObj.ConnecteddateDisplay = daystodiff.ToString() + " Day";

                                    else
                                        mConnectionObj.ConnecteddateDisplay = daystodiff.ToString() + " Days";

                                }
                                else
                                {
                                    // Reached when the creation date is today (or later). The
                                    // hour, minute and second fields are compared separately
                                    // rather than as one elapsed time. For example, created at
                                    // 10:50 and viewed at 11:05 gives "1 Hrs", and created at
                                    // 11:02:30 and viewed at 11:05:10 gives "3 Mins".
                                    DateTime tempDatetime1 = Utils.convertDateTime(mConnectionObj.CreatedDate);
                                    try
                                    {

                                        var hrstodiff = System.DateTime.Now.Hour - tempDatetime1.Hour;
                                        if (hrstodiff == 0)
                                        {
                                            var MinutestoDiff = System.DateTime.Now.Minute - tempDatetime1.Minute;
                                            if (MinutestoDiff == 0)
                                            {
                                                var secondtoDiff = System.DateTime.Now.Second - tempDatetime1.Second;
                                                // Equal seconds, or a creation second later than the
                                                // current one, produce "Now".
                                                if (secondtoDiff > 0)
                                                    mConnectionObj.ConnecteddateDisplay = secondtoDiff.ToString() + " Sec";
                                                else
                                                    mConnectionObj.ConnecteddateDisplay = "Now";
                                            }
                                            else
                                                mConnectionObj.ConnecteddateDisplay = MinutestoDiff.ToString() + " Mins";


                                        }
                                        else
                                            mConnectionObj.ConnecteddateDisplay = hrstodiff.ToString() + " Hrs";

                                    }
                                    catch (Exception ex)
                                    {
                                        var aa = ex.Message;
                                    }

                                }
                            }
                            else
                            {

                                // Singular label for exactly one month, plural otherwise.
                                if (monthstodiff == 1)
                                    mConnectionObj.ConnecteddateDisplay = monthstodiff.ToString() + " Month";
                                else
                                    mConnectionObj.ConnecteddateDisplay = monthstodiff.ToString() + " Months";

                            }
                        }
                        else
                        {
                            // One year gets "Yr" and more get "Yrs.", with the trailing period.
                            if (yearstodiff == 1)
                                mConnectionObj.ConnecteddateDisplay = yearstodiff.ToString() + " Yr";
                            else
                                mConnectionObj.ConnecteddateDisplay = yearstodiff.ToString() + " Yrs.";

                        }
                    }
                }
                catch (Exception ex)
                {
                    var aa = ex.Message;
                }

                // Copied after the try block so the reminder count is set even when date parsing
                // failed for this row.
                mConnectionObj.ReminderCount = table_connectionslistitems[i].ReminderCount;
                MyConnectionslistitems.Add(mConnectionObj);

            }


            // Pending rows use a few different source members: Sender feeds Issender, and
            // pendingsphotolocalfilepath feeds Conectionphotobytelocalfilepath.
            for (int i = 0; i < MyPendingconnectionslistitems.Count; i++)
            {
                mConnectionObj = new MyConnectionsModel();


                mConnectionObj.connectionid = MyPendingconnectionslistitems[i].connectionid;
                mConnectionObj.Issender = MyPendingconnectionslistitems[i].Sender;
                mConnectionObj.userId = MyPendingconnectionslistitems[i].userId;
                mConnectionObj.connecteduserID = MyPendingconnectionslistitems[i].connecteduserID;
                mConnectionObj.connectionStatusid = MyPendingconnectionslistitems[i].connectionStatusid;
                mConnectionObj.connectionStatusname = MyPendingconnectionslistitems[i].connectionStatusname;
                mConnectionObj.titleID = MyPendingconnectionslistitems[i].titleID;

                mConnectionObj.titlename = MyPendingconnectionslistitems[i].titlename;
                mConnectionObj.genderID = MyPendingconnectionslistitems[i].genderID;
                mConnectionObj.gendername = MyPendingconnectionslistitems[i].gendername;
                mConnectionObj.contactnumber = MyPendingconnectionslistitems[i].contactnumber;
                mConnectionObj.location = MyPendingconnectionslistitems[i].location;
                mConnectionObj.age = MyPendingconnectionslistitems[i].age;
                mConnectionObj.dob = MyPendingconnectionslistitems[i].dob;
                mConnectionObj.emailId = MyPendingconnectionslistitems[i].emailId;
                mConnectionObj.photopath = MyPendingconnectionslistitems[i].photopath;
                mConnectionObj.thumbnail = MyPendingconnectionslistitems[i].thumbnail;
                mConnectionObj.thumbnailbytes = MyPendingconnectionslistitems[i].thumbnailbytes;
                mConnectionObj.Conectionphotobytelocalfilepath = MyPendingconnectionslistitems[i].pendingsphotolocalfilepath;
                mConnectionObj.CreatedDate = MyPendingconnectionslistitems[i].CreatedDate;

                mConnectionObj.LastupDatedDate = MyPendingconnectionslistitems[i].LastupDatedDate;
                mConnectionObj.refreshdatetime = MyPendingconnectionslistitems[i].refreshdatetime;
                mConnectionObj.CreatedBy = MyPendingconnectionslistitems[i].CreatedBy;
                mConnectionObj.UpdatedBy = MyPendingconnectionslistitems[i].UpdatedBy;
                mConnectionObj.firstname = MyPendingconnectionslistitems[i].firstname;
                mConnectionObj.lastname = MyPendingconnectionslistitems[i].lastname;
                mConnectionObj.ImageUrl = MyPendingconnectionslistitems[i].ImageUrl;
                mConnectionObj.largeimgblobfilename = MyPendingconnectionslistitems[i].largeimgblobfilename;

                mConnectionObj.CountryID = MyPendingconnectionslistitems[i].CountryID;
                mConnectionObj.CountryCode = MyPendingconnectionslistitems[i].CountryCode;
                mConnectionObj.ConnectedDate = MyPendingconnectionslistitems[i].ConnectedDate;
                // Set before the date logic, so it also survives a parse failure.
                mConnectionObj.ReminderCount = MyPendingconnectionslistitems[i].ReminderCount;

                try
                {
                    var testDa = mConnectionObj.CreatedDate;
                    if (mConnectionObj.CreatedDate == "")
                    {
                        mConnectionObj.CreatedDate = "";

                        mConnectionObj.CreatedDate = "";

                        mConnectionObj.ConnecteddateDisplay = "";
                    }
                    else
                    {
                        // Createddate holds today's date at midnight and serves as the "now" side
                        // of the month and day arithmetic below.
                        DateTime Createddate = DateTime.Today;
                        DateTime Tempdate = new DateTime();
                        try
                        {
                            // Tries the exact form first, for example "2024-03-01 14:05:09.123",
                            // using the current culture because the provider is null. Any other
                            // form falls back to Utils.convertDateTime, and if that also throws,
                            // the outer catch ends the date logic for this row.
                            Tempdate = DateTime.ParseExact(mConnectionObj.CreatedDate, "yyyy-MM-dd HH:mm:ss.fff", null);

                        }catch(Exception ex)
                        {
                            var mmm = ex.Message;
                            Tempdate = Utils.convertDateTime(mConnectionObj.CreatedDate);
                        }
                        var TempDate1 = Tempdate.ToString("yyyy-MM-dd");
                        // Same month and day counting as the first loop, traced the same way. Only
                        // the parsed source date differs.
                        int totalmonthstodiff = (Createddate.Year - Tempdate.Year) * 12 + Createddate.Month - Tempdate.Month;
                        if (totalmonthstodiff > 0 && Tempdate.Date.AddMonths(totalmonthstodiff) > Createddate)
                            totalmonthstodiff--;
                        int yearstodiff = totalmonthstodiff / 12;
                        if (yearstodiff == 0)
                        {
                            var monthstodiff = totalmonthstodiff % 12;
                            if (monthstodiff == 0)
                            {
                                var daystodiff = (Createddate - Tempdate.Date.AddMonths(totalmonthstodiff)).Days;
                                if (daystodiff > 0)
                                {
                                    if (daystodiff == 1)
                                        mConnectionObj.ConnecteddateDisplay = daystodiff.ToString() + " Day";

                                    else
                                        mConnectionObj.ConnecteddateDisplay = daystodiff.ToString() + " Days";

                                }
                                else
                                {
                                    // Re-parses with Utils.convertDateTime instead of reusing
                                    // Tempdate. This call sits outside the inner try, so if it
                                    // throws, the outer catch handles it and the label stays
                                    // unassigned.
                                    DateTime tempDatetime1 = Utils.convertDateTime(mConnectionObj.CreatedDate);
                                    try
                                    {

                                        var hrstodiff = System.DateTime.Now.Hour - tempDatetime1.Hour;
                                        if (hrstodiff == 0)
                                        {
                                            var MinutestoDiff = System.DateTime.Now.Minute - tempDatetime1.Minute;
                                            if (MinutestoDiff == 0)
                                            {
                                                var secondtoDiff = System.DateTime.Now.Second - tempDatetime1.Second;
                                                if (secondtoDiff > 0)
                                                    mConnectionObj.ConnecteddateDisplay = secondtoDiff.ToString() + " Sec";
                                                else
                                                    mConnectionObj.ConnecteddateDisplay = "Now";
                                            }
                                            else
                                                mConnectionObj.ConnecteddateDisplay = MinutestoDiff.ToString() + " Mins";


                                        }
                                        else
                                            mConnectionObj.ConnecteddateDisplay = hrstodiff.ToString() + " Hrs";

                                    }
                                    catch (Exception ex)
                                    {
                                        var aa = ex.Message;
                                    }

                                }
                            }
                            else
                            {

                                if (monthstodiff == 1)
                                    mConnectionObj.ConnecteddateDisplay = monthstodiff.ToString() + " Month";
                                else
                                    mConnectionObj.ConnecteddateDisplay = monthstodiff.ToString() + " Months";

                            }
                        }
                        else
                        {
                            if (yearstodiff == 1)
                                mConnectionObj.ConnecteddateDisplay = yearstodiff.ToString() + " Yr";
                            else
                                mConnectionObj.ConnecteddateDisplay = yearstodiff.ToString() + " Yrs.";

                        }
                    }
                }
                catch(Exception ex)
                {
                    var aa = ex.Message;
                }

                // Merge rule: a pending entry with a new connectionid is appended. Otherwise every
                // entry already holding that id is removed and the pending one takes its place.
                if (MyConnectionslistitems.Any(x => x.connectionid == mConnectionObj.connectionid) == false)
                {
                    MyConnectionslistitems.Add(mConnectionObj);
                }
                else
                {
                    List<MyConnectionsModel> TempMyConnectionslistitems = new List<MyConnectionsModel>();
                    // Where collects all matches, so duplicates from the myconnections table and
                    // from earlier pending rows with the same id are all dropped.
                    TempMyConnectionslistitems = MyConnectionslistitems.Where(x => x.connectionid == mConnectionObj.connectionid).ToList();
                    MyConnectionsModel tempmConnectionObj = new MyConnectionsModel();
                    for (int j = 0; j < TempMyConnectionslistitems.Count; j++)
                    {
                        MyConnectionslistitems.Remove(TempMyConnectionslistitems[j]);

                    }
                    // After the removals, the pending entry is appended at the end. For example,
                    // [A(5), B(7)] merged with pending P(5) becomes [B(7), P(5)].
                    if (MyConnectionslistitems.Any(x => x.connectionid == mConnectionObj.connectionid) == false)
                    {
                        MyConnectionslistitems.Add(mConnectionObj);
                    }
                }


            }





            // The list is never null. It is empty when neither table returns rows.
            return MyConnectionslistitems;
        }

        /// <summary>
        /// Looks up rows by connectionid. SQLite-net turns the Equals call into an SQL equality
        /// test, and the result is an empty list when nothing matches.
        /// </summary>
        public static List<myconnections> getmyconnectionsDetailsLists(int ConnectionID)
        {
            List<myconnections> mylistitems = new List<myconnections>();

            mylistitems =
                 ApiConstants._gbconnection.Table<myconnections>()
                 .Where(x => x.connectionid.Equals(ConnectionID)).ToList();

            return mylistitems;

        }

        public static List<myconnections> getmyconnectionsDetailsListforFWD()
        {
            List<myconnections> mylistitems = new List<myconnections>();

            // Raw SQL that returns every row except those with connectionStatusid 3 or 4.
            mylistitems = ApiConstants._gbconnection.Query<myconnections>("SELECT * FROM myconnections WHERE connectionStatusid != 3 AND connectionStatusid != 4");

            return mylistitems;

        }

        /// <summary>
        /// Declared async but awaits nothing, so the query runs synchronously on the caller's
        /// thread and the result comes back as an already completed task.
        /// </summary>
        public async Task<List<myconnections>> GetmyconnectionsDetailsListID(int ConnectionID)
        {
            List<myconnections> mylistitems = new List<myconnections>();

            mylistitems =
                ApiConstants._gbconnection.Table<myconnections>()
                .Where(x => x.connectionid.Equals(ConnectionID)).ToList();

            return mylistitems;

        }


        /// <summary>
        /// Static version of the lookup above. It behaves the same way, running synchronously and
        /// returning a completed task.
        /// </summary>
        public static async Task<List<myconnections>> GetmyconnectionsDetailsID(int ConnectionID)
        {
            List<myconnections> mylistitems = new List<myconnections>();

            mylistitems =
                ApiConstants._gbconnection.Table<myconnections>()
                .Where(x => x.connectionid.Equals(ConnectionID)).ToList();

            return mylistitems;

        }

        /// <summary>
        /// Same connectionid lookup as the others, but it also rewrites refreshdatetime on each
        /// returned row.
        /// </summary>
        public static List<myconnections> GetconnectedProfileByID(int ConnectionID)
        {
            List<myconnections> mylistitems = new List<myconnections>();

            mylistitems =
                ApiConstants._gbconnection.Table<myconnections>()
                .Where(x => x.connectionid.Equals(ConnectionID)).ToList();

            for(int i=0;i< mylistitems.Count();i++)
            {
                // Only the returned objects are changed. Nothing in this method writes the
                // reformatted value back to the table.
                mylistitems[i].refreshdatetime = Utils.customDateFormatter(mylistitems[i].refreshdatetime);
            }

            return mylistitems;

        }

        /// <summary>
        /// Exact string match on contactnumber, so a number stored with different spacing or prefix
        /// will not match.
        /// </summary>
        public static List<myconnections> SelectMyconnectionsbyPhoneNumber(string PhoneNumber)
        {
            List<myconnections> mylistitems = new List<myconnections>();

            mylistitems =
                ApiConstants._gbconnection.Table<myconnections>()
                .Where(x => x.contactnumber.Equals(PhoneNumber)).ToList();
            return mylistitems;

        }
        /// <summary>
        /// Same phone-number query, but any exception is caught and the empty list created first is
        /// returned. It runs synchronously despite the Task return type.
        /// </summary>
        public static async Task<List<myconnections>> SelectMyconnectionsbyPhoneNumberAsync(string PhoneNumber)
        {
            List<myconnections> mylistitems = new List<myconnections>();
            try
            {

                mylistitems =
                    ApiConstants._gbconnection.Table<myconnections>()
                    .Where(x => x.contactnumber.Equals(PhoneNumber)).ToList();

            }
            catch (Exception ex)
            {
                var messgae = ex.Message;
            }
            return mylistitems;

        }

    }
}
