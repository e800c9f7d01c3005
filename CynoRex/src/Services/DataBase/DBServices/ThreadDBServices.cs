/*
 * Keeps two local tables, thread and rnthread, in step with lists supplied by callers, and reads
 * them back newest first for display. Each table has the same five operations: count, load,
 * insert, delete and update. All of them go through the static connection
 * ApiConstants._gbconnection, and the class keeps no state of its own. Insert and update copy each
 * incoming item into a fresh row and set lastupdateddt from the lastupdated text. The load methods
 * then sort on lastupdateddt, so they depend on rows having been written by those methods.
 */
using System;
using System.Linq;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.Tables;
using System.Collections.Generic;
using System.Threading.Tasks;
using CynoRex.PCLUtils;

namespace CynoRex.Services.DataBase.DBServices
{
    /// <summary>
    /// Pairs of near-identical methods, one set for thread and one for rnthread. A change to one
    /// table's copy logic usually needs the same change in the other set.
    /// </summary>
    public class ThreadDBServices:IThreadDBServices
    {
        // Count my Today's Thread List in Local DataBase
        public int LoadGetMyTodayThreadListFromDBcount()
        {
            // Every stored row is counted, with no date condition, so the result includes rows of
            // any age.
            var countvalue=ApiConstants._gbconnection.Table<CynoRex.Services.DataBase.Tables.thread>().Count();
            return countvalue;
        }
        // Get my Today's Thread List from Local DataBase
        public async Task<List<CynoRex.Services.DataBase.Tables.thread>> LoadGetMyTodayThreadListFromDB()
        {
            
            // Starting with an empty list means a caller gets an empty list, not null, when the
            // table is empty or the query throws. The method is marked async but never awaits, so
            // it runs synchronously.
            List<CynoRex.Services.DataBase.Tables.thread> GetMyThreadHistoryListFromDB = new List<thread>();
            try
            {
                var Query = ApiConstants._gbconnection.Table<CynoRex.Services.DataBase.Tables.thread>();
                // Calling ToList here runs the query once for this check, and the sorted query
                // below runs it a second time.
                if (Query.ToList() != null)
                {
                    // Rows are sorted newest first on lastupdateddt. That value is set only by the
                    // insert and update methods, from Utils.StringDateToDateTime(lastupdated), so
                    // a row whose text failed to parse sorts by whatever value that call returned.
                    GetMyThreadHistoryListFromDB = Query.OrderByDescending(x => x.lastupdateddt).ToList();
                    for (int i = 0; i < GetMyThreadHistoryListFromDB.Count(); i++)
                    {
                        // Only the returned objects get the formatted text; nothing is written
                        // back. If these objects are later passed to UpdateTodayThread, the
                        // formatted text is stored and lastupdateddt is recomputed from it.
                        GetMyThreadHistoryListFromDB[i].lastupdated = Utils.ThreadTodayReportNowListDateFormatter(GetMyThreadHistoryListFromDB[i].lastupdated);
 
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is swallowed. The caller receives either the empty list or the
                // sorted list in which only the rows before the failing one were reformatted.
                var UnKNownError = ex.ToString();
            }
            return GetMyThreadHistoryListFromDB;
        }


        //Insert all the Today's thread list to local Db
        public void InsertTodayThread(List<CynoRex.Services.DataBase.Tables.thread> GetMyThreadListSavetoDB)
        {
            // This outer try catches anything thrown while copying fields. That ends the loop
            // early, while items already inserted stay in the table.
            try
            {
                // A null or empty list does nothing and raises no error.
                if (GetMyThreadListSavetoDB != null)
                {
                    if (GetMyThreadListSavetoDB.Count > 0)
                    {
                        for (int i = 0; i < GetMyThreadListSavetoDB.Count; i++)
                        {
                            // A new row object is built for each item, so the caller's objects are
                            // never handed to the connection. Every field is copied except the row
                            // identity handling, which is left to Insert.
                            var Threadss = new thread();
                            Threadss.threadid = GetMyThreadListSavetoDB.ToList()[i].threadid;
                            Threadss.userid = GetMyThreadListSavetoDB.ToList()[i].userid;
                            Threadss.title = GetMyThreadListSavetoDB.ToList()[i].title;
                            Threadss.userphotopath = GetMyThreadListSavetoDB.ToList()[i].userphotopath;
                            Threadss.username = GetMyThreadListSavetoDB.ToList()[i].username;
                            Threadss.createddate = GetMyThreadListSavetoDB.ToList()[i].createddate;
                            // ToString on a null lastupdated throws here. The outer catch then
                            // stops the loop, so later items in the list are not saved.
                            Threadss.lastupdated = GetMyThreadListSavetoDB.ToList()[i].lastupdated.ToString();
                            Threadss.contenttype = GetMyThreadListSavetoDB.ToList()[i].contenttype;
                            Threadss.textmessage = GetMyThreadListSavetoDB.ToList()[i].textmessage;
                            Threadss.posttimestamp = GetMyThreadListSavetoDB.ToList()[i].posttimestamp;
                            Threadss.linkid = GetMyThreadListSavetoDB.ToList()[i].linkid;
                            Threadss.owner = GetMyThreadListSavetoDB.ToList()[i].owner;
                            Threadss.linkpostid = GetMyThreadListSavetoDB.ToList()[i].linkpostid;
                            Threadss.forwardstatus = GetMyThreadListSavetoDB.ToList()[i].forwardstatus;
                            Threadss.createdby = GetMyThreadListSavetoDB.ToList()[i].createdby;
                            Threadss.threadpostid = GetMyThreadListSavetoDB.ToList()[i].threadpostid;
                            Threadss.ImageUrl = GetMyThreadListSavetoDB.ToList()[i].ImageUrl;
                            Threadss.firstname = GetMyThreadListSavetoDB.ToList()[i].firstname;
                            Threadss.thumbnailbytes = GetMyThreadListSavetoDB.ToList()[i].thumbnailbytes;
                            // Bytes is copied here, while InsertRNThread has no matching line for
                            // rnthread.
                            Threadss.Bytes = GetMyThreadListSavetoDB.ToList()[i].Bytes;
                            // The sort key used by LoadGetMyTodayThreadListFromDB is derived here
                            // from the text date.
                            Threadss.lastupdateddt = Utils.StringDateToDateTime(GetMyThreadListSavetoDB.ToList()[i].lastupdated);
                            Threadss.threadrestrict = GetMyThreadListSavetoDB.ToList()[i].threadrestrict;
                            
                            
                            
                            // Insert is tried first. If it throws for any reason, the same object
                            // is passed to Update. For example, with three items where the second
                            // Insert throws, item one is inserted, item two goes to Update, and
                            // item three is inserted.
                            try
                            {
                                ApiConstants._gbconnection.Insert(Threadss);
                                
                            }
                            catch (Exception ex)
                            {
                                ex.GetType();
                                try
                                {
                                    // An Update failure is also swallowed, so that item is left
                                    // unsaved and the loop goes on to the next one.
                                    ApiConstants._gbconnection.Update(Threadss);
                                }
                                catch (Exception ex1)
                                {
                                    ex1.GetType();
                                }
                            }
                            
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The error text is kept only in a local variable and nothing reaches the caller.
                // A caller cannot tell a full save from a partial one.
                var Unknownerror = ex.ToString();
            }
        }

        //Delete all the Today's thread list from local Db
        public void DeleteTodayThread(List<CynoRex.Services.DataBase.Tables.thread> GetMyThreadListSavetoDB)
        {
            // Unlike the insert and update methods, there is no null check or try block here. A
            // null list or a failing Delete is not caught in this method.
            foreach (var Threadss in GetMyThreadListSavetoDB)
            {
                // The caller's own objects are passed straight to Delete, with no copying, so they
                // must match the stored rows however Delete identifies them.
                ApiConstants._gbconnection.Delete(Threadss);
            }
            
        }

        // To Update the today's thread list items into local Database
        public void UpdateTodayThread(List<CynoRex.Services.DataBase.Tables.thread> GetMyThreadListSavetoDB)
        {
            // Same structure as InsertTodayThread, but each item goes only to Update, with no
            // Insert fallback.
            try
            {
                if (GetMyThreadListSavetoDB != null)
                {
                    if (GetMyThreadListSavetoDB.Count > 0)
                    {
                        for (int i = 0; i < GetMyThreadListSavetoDB.Count; i++)
                        {
                            var Threadss = new thread();
                            Threadss.threadid = GetMyThreadListSavetoDB.ToList()[i].threadid;
                            Threadss.userid = GetMyThreadListSavetoDB.ToList()[i].userid;
                            Threadss.title = GetMyThreadListSavetoDB.ToList()[i].title;
                            Threadss.userphotopath = GetMyThreadListSavetoDB.ToList()[i].userphotopath;
                            Threadss.username = GetMyThreadListSavetoDB.ToList()[i].username;
                            Threadss.createddate = GetMyThreadListSavetoDB.ToList()[i].createddate;
                            // Unlike the insert, lastupdated is copied without ToString. A null
                            // value therefore does not throw here and is passed on to
                            // Utils.StringDateToDateTime unchanged.
                            Threadss.lastupdated = GetMyThreadListSavetoDB.ToList()[i].lastupdated;
                            Threadss.contenttype = GetMyThreadListSavetoDB.ToList()[i].contenttype;
                            Threadss.textmessage = GetMyThreadListSavetoDB.ToList()[i].textmessage;
                            Threadss.posttimestamp = GetMyThreadListSavetoDB.ToList()[i].posttimestamp;
                            Threadss.linkid = GetMyThreadListSavetoDB.ToList()[i].linkid;
                            Threadss.owner = GetMyThreadListSavetoDB.ToList()[i].owner;
                            Threadss.linkpostid = GetMyThreadListSavetoDB.ToList()[i].linkpostid;
                            Threadss.forwardstatus = GetMyThreadListSavetoDB.ToList()[i].forwardstatus;
                            Threadss.createdby = GetMyThreadListSavetoDB.ToList()[i].createdby;
                            Threadss.threadpostid = GetMyThreadListSavetoDB.ToList()[i].threadpostid;
                            Threadss.ImageUrl = GetMyThreadListSavetoDB.ToList()[i].ImageUrl;
                            Threadss.firstname = GetMyThreadListSavetoDB.ToList()[i].firstname;
                            Threadss.thumbnailbytes = GetMyThreadListSavetoDB.ToList()[i].thumbnailbytes;
                            Threadss.Bytes = GetMyThreadListSavetoDB.ToList()[i].Bytes;
                            // The sort key is recomputed from whatever lastupdated holds. This
                            // includes text previously reformatted by a load method.
                            Threadss.lastupdateddt = Utils.StringDateToDateTime(GetMyThreadListSavetoDB.ToList()[i].lastupdated);
                            Threadss.threadrestrict = GetMyThreadListSavetoDB.ToList()[i].threadrestrict;
                            try
                            {

                                // There is no Insert attempt if Update throws.
                                ApiConstants._gbconnection.Update(Threadss);
                            }
                            catch (Exception ex1)
                            {
                                 // A failed item is skipped, and the loop then goes on to the
                                 // next item with that same connection.
                                 ex1.GetType();
                                
                            }
                                
                        }
                        // The shared connection is left open for the other methods that use it.
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors from copying end the loop. Items updated before that point stay updated.
                var Unknownerror = ex.ToString();
            }
        }

        // Count my RN Thread List in Local DataBase
        public async Task<int> LoadGetMyRNThreadListFromDBcount()
        {
            // Counts every rnthread row with no filter. The method is async without any await, so
            // the count is taken synchronously and returned in an already completed task.
            var countvalue = ApiConstants._gbconnection.Table<CynoRex.Services.DataBase.Tables.rnthread>().Count();
            return countvalue;
        }
        // Get my RN Thread List from Local DataBase
        public async Task<List<CynoRex.Services.DataBase.Tables.rnthread>> LoadGetMyRNThreadListFromDB()
        {

            // Mirrors LoadGetMyTodayThreadListFromDB for rnthread, including the empty-list result
            // when an error occurs.
            List<CynoRex.Services.DataBase.Tables.rnthread> GetMyRNThreadHistoryListFromDB = new List<rnthread>();
            try
            {
                var ThreadQuery = ApiConstants._gbconnection.Table<CynoRex.Services.DataBase.Tables.rnthread>();
                if (ThreadQuery.ToList() != null)
                {
                    // Newest first on lastupdateddt, which InsertRNThread and UpdateRNThread set
                    // from the lastupdated text.
                    GetMyRNThreadHistoryListFromDB = ThreadQuery.OrderByDescending(x => x.lastupdateddt).ToList();
                    for (int i = 0; i < GetMyRNThreadHistoryListFromDB.Count(); i++)
                    {
                        // Only the returned objects are reformatted; the table keeps the stored
                        // text.
                        GetMyRNThreadHistoryListFromDB[i].lastupdated = Utils.ThreadTodayReportNowListDateFormatter(GetMyRNThreadHistoryListFromDB[i].lastupdated);

                    }
                }
            }
            catch (Exception ex)
            {
                // Swallowed, so the caller gets the empty list or a partly reformatted sorted
                // list.
                var UnKNownError = ex.ToString();
            }
            return GetMyRNThreadHistoryListFromDB;
        }


        //Insert all the RN thread list to local Db
        public async void  InsertRNThread(List<CynoRex.Services.DataBase.Tables.rnthread> GetMyRNThreadListSavetoDB)
        {
            // The method is async void with no await, so the whole body runs synchronously before
            // the call returns, and the caller has no task to wait on.
            try
            {
                
                if (GetMyRNThreadListSavetoDB != null)
                {
                    if (GetMyRNThreadListSavetoDB.Count > 0)
                    {
                        for (int i = 0; i < GetMyRNThreadListSavetoDB.Count; i++)
                        {
                            // Copies the same fields as InsertTodayThread except Bytes, which is
                            // not set on the new rnthread row.
                            var RNThreadss = new rnthread();
                            RNThreadss.threadid = GetMyRNThreadListSavetoDB.ToList()[i].threadid;
                            RNThreadss.userid = GetMyRNThreadListSavetoDB.ToList()[i].userid;
                            RNThreadss.title = GetMyRNThreadListSavetoDB.ToList()[i].title;
                            RNThreadss.userphotopath = GetMyRNThreadListSavetoDB.ToList()[i].userphotopath;
                            RNThreadss.username = GetMyRNThreadListSavetoDB.ToList()[i].username;
                            RNThreadss.createddate = GetMyRNThreadListSavetoDB.ToList()[i].createddate;
                            // A null lastupdated throws on ToString. The outer catch then stops
                            // the loop, and later items are skipped.
                            RNThreadss.lastupdated = GetMyRNThreadListSavetoDB.ToList()[i].lastupdated.ToString();
                            RNThreadss.contenttype = GetMyRNThreadListSavetoDB.ToList()[i].contenttype;
                            RNThreadss.textmessage = GetMyRNThreadListSavetoDB.ToList()[i].textmessage;
                            RNThreadss.posttimestamp = GetMyRNThreadListSavetoDB.ToList()[i].posttimestamp;
                            RNThreadss.linkid = GetMyRNThreadListSavetoDB.ToList()[i].linkid;
                            RNThreadss.owner = GetMyRNThreadListSavetoDB.ToList()[i].owner;
                            RNThreadss.linkpostid = GetMyRNThreadListSavetoDB.ToList()[i].linkpostid;
                            RNThreadss.forwardstatus = GetMyRNThreadListSavetoDB.ToList()[i].forwardstatus;
                            RNThreadss.createdby = GetMyRNThreadListSavetoDB.ToList()[i].createdby;
                            RNThreadss.threadpostid = GetMyRNThreadListSavetoDB.ToList()[i].threadpostid;
                            RNThreadss.ImageUrl = GetMyRNThreadListSavetoDB.ToList()[i].ImageUrl;
                            RNThreadss.firstname = GetMyRNThreadListSavetoDB.ToList()[i].firstname;
                            RNThreadss.thumbnailbytes = GetMyRNThreadListSavetoDB.ToList()[i].thumbnailbytes;
                            // This sort key drives the ordering in LoadGetMyRNThreadListFromDB.
                            RNThreadss.lastupdateddt = Utils.StringDateToDateTime(GetMyRNThreadListSavetoDB.ToList()[i].lastupdated);
                            RNThreadss.threadrestrict = GetMyRNThreadListSavetoDB.ToList()[i].threadrestrict;



                            try
                            {
                                // Insert first, then Update on any exception, as in
                                // InsertTodayThread. An item that fails both is skipped silently.
                                ApiConstants._gbconnection.Insert(RNThreadss);

                            }
                            catch (Exception ex)
                            {
                                ex.GetType();
                                try
                                {
                                    ApiConstants._gbconnection.Update(RNThreadss);
                                }
                                catch (Exception ex1)
                                {
                                    ex1.GetType();
                                }
                            }

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors from copying end the loop. Rows inserted before the failure stay in the
                // table.
                var Unknownerror = ex.ToString();
            }
        }

        //Delete all the RN thread list from local Db
        public async void DeleteRNThread(List<CynoRex.Services.DataBase.Tables.rnthread> GetMyRNThreadListSavetoDB)
        {
            // No null check or try block, so a null list or a failing Delete is not caught in this
            // method. The caller's objects are passed directly to Delete.
            foreach (var RNThreadss in GetMyRNThreadListSavetoDB)
            {
                ApiConstants._gbconnection.Delete(RNThreadss);
            }

        }

        // To Update the RN thread list items into local Database
        public async void UpdateRNThread(List<CynoRex.Services.DataBase.Tables.rnthread> GetMyRNThreadListSavetoDB)
        {
            try
            {
                if (GetMyRNThreadListSavetoDB != null)
                {
                    if (GetMyRNThreadListSavetoDB.Count > 0)
                    {
                        for (int i = 0; i < GetMyRNThreadListSavetoDB.Count; i++)
                        {
                            // A fresh rnthread is built per item with the same fields as
                            // InsertRNThread. lastupdated is copied without ToString, so null does
                            // not throw at this point.
                            var RNThreadss = new rnthread();
                            RNThreadss.threadid = GetMyRNThreadListSavetoDB.ToList()[i].threadid;
                            RNThreadss.userid = GetMyRNThreadListSavetoDB.ToList()[i].userid;
                            RNThreadss.title = GetMyRNThreadListSavetoDB.ToList()[i].title;
                            RNThreadss.userphotopath = GetMyRNThreadListSavetoDB.ToList()[i].userphotopath;
                            RNThreadss.username = GetMyRNThreadListSavetoDB.ToList()[i].username;
                            RNThreadss.createddate = GetMyRNThreadListSavetoDB.ToList()[i].createddate;
                            RNThreadss.lastupdated = GetMyRNThreadListSavetoDB.ToList()[i].lastupdated;
                            RNThreadss.contenttype = GetMyRNThreadListSavetoDB.ToList()[i].contenttype;
                            RNThreadss.textmessage = GetMyRNThreadListSavetoDB.ToList()[i].textmessage;
                            RNThreadss.posttimestamp = GetMyRNThreadListSavetoDB.ToList()[i].posttimestamp;
                            RNThreadss.linkid = GetMyRNThreadListSavetoDB.ToList()[i].linkid;
                            RNThreadss.owner = GetMyRNThreadListSavetoDB.ToList()[i].owner;
                            RNThreadss.linkpostid = GetMyRNThreadListSavetoDB.ToList()[i].linkpostid;
                            RNThreadss.forwardstatus = GetMyRNThreadListSavetoDB.ToList()[i].forwardstatus;
                            RNThreadss.createdby = GetMyRNThreadListSavetoDB.ToList()[i].createdby;
                            RNThreadss.threadpostid = GetMyRNThreadListSavetoDB.ToList()[i].threadpostid;
                            RNThreadss.ImageUrl = GetMyRNThreadListSavetoDB.ToList()[i].ImageUrl;
                            RNThreadss.firstname = GetMyRNThreadListSavetoDB.ToList()[i].firstname;
                            RNThreadss.thumbnailbytes = GetMyRNThreadListSavetoDB.ToList()[i].thumbnailbytes;
                            // The sort key is recomputed from lastupdated. If that text came from
                            // LoadGetMyRNThreadListFromDB, it is the reformatted value.
                            RNThreadss.lastupdateddt = Utils.StringDateToDateTime(GetMyRNThreadListSavetoDB.ToList()[i].lastupdated);
                            RNThreadss.threadrestrict = GetMyRNThreadListSavetoDB.ToList()[i].threadrestrict;
                            try
                            {

                                // Update only, with no Insert fallback when it throws.
                                ApiConstants._gbconnection.Update(RNThreadss);
                            }
                            catch (Exception ex1)
                            {
                                // A failed item is skipped before the loop moves to the next
                                // item.
                                ex1.GetType();

                            }

                        }
                        // The shared connection is left open for later users of
                        // ApiConstants._gbconnection.
                    }
                }
            }
            catch (Exception ex)
            {
                // Only errors raised outside the per-item try land here. They stop the loop, and
                // nothing is reported to the caller.
                var Unknownerror = ex.ToString();
            }
        }
    }
}
