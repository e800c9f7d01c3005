/*
 * Reads rows from the shared SQLite connection in ApiConstants._gbconnection and returns them as
 * lists or single objects. Every method is static and holds no state other than that connection,
 * so the connection must be open and its tables must exist before any call. The master lookups
 * return whole tables, and address types are filtered in memory afterwards. The media post lookups
 * copy the matching row into a new object, or return null when no row matches. The thread lookup
 * returns up to 50 of the newest posts, ordered oldest first, with their dates reformatted for
 * display.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CynoRex.Services.DataBase.MasterTables;
using CynoRex.Services.DataBase.Tables;
using SQLite;

namespace CynoRex.PCLUtils
{
    public class GetDataFromDB
    {
        /// <summary>
        /// Returns every contacttypemaster row in the order SQLite yields them. An empty table
        /// gives an empty list.
        /// </summary>
        public static List<contacttypemaster> GetContactTypeMastersFromDB()
        {
            var responsedata = ApiConstants._gbconnection.Table<contacttypemaster>();

            List<contacttypemaster> cityContact = new List<contacttypemaster>();
            // The table query is lazy, and ToList is where the rows are actually read.
            cityContact = responsedata.ToList<contacttypemaster>();
            return cityContact;
        }

        /// <summary>
        /// Returns all address types except ids 3 and 4, keeping table order. For example, rows
        /// with ids 1, 2, 3, 4 and 5 come back as 1, 2 and 5.
        /// </summary>
        public static List<addresstypemaster> GetaddresstypemasterFromDB()
        {
            List<addresstypemaster> tmpadresstypeDB = null;
            List<addresstypemaster> tmpadresstypeDBnew = new List<addresstypemaster>();

            tmpadresstypeDB = ApiConstants._gbconnection.Table<addresstypemaster>().ToList();

            // An empty table skips the loop and returns the empty list created above, not null.
            if (tmpadresstypeDB.Count > 0)
            {
                for (int i = 0; i < tmpadresstypeDB.Count; i++)
                {
                    if (tmpadresstypeDB[i].addresstypeid != 3 && tmpadresstypeDB[i].addresstypeid != 4)
                    {
                        tmpadresstypeDBnew.Add(tmpadresstypeDB[i]);
                    }
                }
            }
           
            return tmpadresstypeDBnew;
        }

        /// <summary>
        /// Returns every CountryCode row without filtering.
        /// </summary>
        public static List<CountryCode> GetCountryCodeFromDB()
        {
            var responsedata = ApiConstants._gbconnection.Table<CountryCode>();
            List<CountryCode> tmpCountryCodeList = new List<CountryCode>();

            tmpCountryCodeList = responsedata.ToList<CountryCode>();
            return tmpCountryCodeList;
        }

        /// <summary>
        /// Returns the connections whose connecteduserID does not appear in ConnectionID.
        /// ConnectionID is a comma-separated string, and each entry may be wrapped in single
        /// quotes. A null input is treated like an empty string.
        /// </summary>
        public static List<myconnections> GetMyConnectionbyUserIDFromDB(string ConnectionID)
        {
            List<myconnections> tmpdata = new List<myconnections>();
            try
            {
                // Tracing the input "'a', 'b',," gives the parts "'a'", " 'b'", "" and "".
                // Trimming spaces and then quotes gives "a", "b", "" and "". Dropping the empty
                // entries leaves ["a", "b"]. The ids are cast to object so they fit the Query args
                // array.
                object[] ids = (ConnectionID ?? string.Empty).Split(',').Select(id => id.Trim().Trim('\'')).Where(id => id.Length > 0).Cast<object>().ToArray();
                // This builds one "?" per id, for example "?,?" for two ids. The ids are bound as
                // parameters rather than pasted into the SQL text.
                string placeholders = string.Join(",", ids.Select(id => "?"));
                tmpdata = ApiConstants._gbconnection.Query<myconnections>("SELECT * FROM myconnections where connecteduserID not in ( " + placeholders + ")", ids).ToList<myconnections>();
            }
            catch (Exception ex)
            {
                // Any exception from parsing or the query gives an empty list, so this method
                // never returns null.
                tmpdata = new List<myconnections>();
            }
            
            return tmpdata;
        }

        /// <summary>
        /// Finds videopost rows with the given id and builds a new videopost from the matched row,
        /// field by field. Returns null when no row matches. If several rows match, the last one in
        /// the list is returned.
        /// </summary>
        public static videopost GetVideoPostListbyVideoIDFromDB(int VideoID)
        {
            videopost intasks = null;
            var compiledb = ApiConstants._gbconnection.Table<videopost>();
            // sqlite-net turns this Where into a SQL filter on videopostid, so only the matching
            // rows are loaded.
            var tasks = ApiConstants._gbconnection.Table<videopost>().Where(t => t.videopostid == VideoID).ToList();

            if (tasks != null && tasks.Count > 0)
            {
                for (int i = 0; i < tasks.ToList().Count; i++)
                {
                    // Each pass creates a fresh object, so only the object from the final
                    // iteration survives.
                    intasks = new videopost();
                    intasks.videopostid = tasks.ToList()[i].videopostid;
                    intasks.threadid = tasks.ToList()[i].threadid;
                    intasks.postid = tasks.ToList()[i].postid;
                    intasks.videofilename = tasks.ToList()[i].videofilename;
                    intasks.videobytes = tasks.ToList()[i].videobytes;
                    intasks.createddate = tasks.ToList()[i].createddate;
                    intasks.flag = tasks.ToList()[i].flag;
                    intasks.videofulllocalpath = tasks.ToList()[i].videofulllocalpath;
                    intasks.videothumbnailImagelocalpath = tasks.ToList()[i].videothumbnailImagelocalpath;
                }
            }
            
            return intasks;
        }

        /// <summary>
        /// Applies the same lookup-and-copy pattern to photopost. The returned task completes with
        /// the copied row, or with null when the id is not found.
        /// </summary>
        public async static Task<photopost> GetPhotoPostListbyPhotoIDFromDB(int PhotoID)
        {
            photopost intasks = null;
            var compiledb = ApiConstants._gbconnection.Table<photopost>();
            var tasks = ApiConstants._gbconnection.Table<photopost>().Where(t => t.photopostid == PhotoID).ToList();

            if (tasks != null && tasks.Count > 0)
            {
                for (int i = 0; i < tasks.ToList().Count; i++)
                {
                    intasks = new photopost();
                    intasks.photopostid = tasks.ToList()[i].photopostid;
                    intasks.threadid = tasks.ToList()[i].threadid;
                    intasks.postid = tasks.ToList()[i].postid;
                    intasks.photofilename = tasks.ToList()[i].photofilename;
                    intasks.createddate = tasks.ToList()[i].createddate;
                    intasks.flag = tasks.ToList()[i].flag;
                    intasks.photolargelocalfilepath = tasks.ToList()[i].photolargelocalfilepath;
                    intasks.photothumbnaillocalfilepath = tasks.ToList()[i].photothumbnaillocalfilepath;
                }
            }
            return intasks;
        }

        /// <summary>
        /// Applies the same lookup-and-copy pattern to audiopost, including audiobytes and
        /// audiolocalpath. Returns null when no row has the given id.
        /// </summary>
        public static audiopost GetAudioPostListbyAudioIDFromDB(int AudioID)
        {
            audiopost intasks = null;
            var compiledb = ApiConstants._gbconnection.Table<audiopost>();
            var tasks = ApiConstants._gbconnection.Table<audiopost>().Where(t => t.audiopostid == AudioID).ToList();

            if (tasks != null && tasks.Count > 0)
            {
                for (int i = 0; i < tasks.ToList().Count; i++)
                {
                    intasks = new audiopost();
                    intasks.audiopostid = tasks.ToList()[i].audiopostid;
                    intasks.threadid = tasks.ToList()[i].threadid;
                    intasks.postid = tasks.ToList()[i].postid;
                    intasks.audiofilename = tasks.ToList()[i].audiofilename;
                    intasks.audiobytes = tasks.ToList()[i].audiobytes;
                    intasks.createddate = tasks.ToList()[i].createddate;
                    intasks.flag = tasks.ToList()[i].flag;
                    intasks.audiolocalpath = tasks.ToList()[i].audiolocalpath;
                }
            }
            return intasks;
        }

        /// <summary>
        /// Applies the same lookup-and-copy pattern to rnvideopost. It differs from the videopost
        /// version by carrying videolocalfilepath instead of videofulllocalpath.
        /// </summary>
        public static rnvideopost RN_GetVideoPostListbyVideoIDFromDB(int VideoID)
        {
            rnvideopost intasks = null;
            var compiledb = ApiConstants._gbconnection.Table<rnvideopost>();
            var tasks = ApiConstants._gbconnection.Table<rnvideopost>().Where(t => t.videopostid == VideoID).ToList();

            if (tasks != null && tasks.Count > 0)
            {
                for (int i = 0; i < tasks.ToList().Count; i++)
                {
                    intasks = new rnvideopost();
                    intasks.videopostid = tasks.ToList()[i].videopostid;
                    intasks.threadid = tasks.ToList()[i].threadid;
                    intasks.postid = tasks.ToList()[i].postid;
                    intasks.videofilename = tasks.ToList()[i].videofilename;
                    intasks.videobytes = tasks.ToList()[i].videobytes;
                    intasks.createddate = tasks.ToList()[i].createddate;
                    intasks.flag = tasks.ToList()[i].flag;
                    intasks.videolocalfilepath = tasks.ToList()[i].videolocalfilepath;
                    intasks.videothumbnailImagelocalpath = tasks.ToList()[i].videothumbnailImagelocalpath;
                }
            }
            return intasks;
        }

        /// <summary>
        /// Applies the same lookup-and-copy pattern to rnaudiopost, which uses audiolocalfilepath
        /// for the local file. Returns null when no row matches.
        /// </summary>
        public static rnaudiopost RN_GetAudioPostListbyAudioIDFromDB(int AudioID)
        {
            rnaudiopost intasks = null;
            var compiledb = ApiConstants._gbconnection.Table<rnaudiopost>();
            var tasks = ApiConstants._gbconnection.Table<rnaudiopost>().Where(t => t.audiopostid == AudioID).ToList();

            if (tasks != null && tasks.Count > 0)
            {
                for (int i = 0; i < tasks.ToList().Count; i++)
                {
                    intasks = new rnaudiopost();
                    intasks.audiopostid = tasks.ToList()[i].audiopostid;
                    intasks.threadid = tasks.ToList()[i].threadid;
                    intasks.postid = tasks.ToList()[i].postid;
                    intasks.audiofilename = tasks.ToList()[i].audiofilename;
                    intasks.audiobytes = tasks.ToList()[i].audiobytes;
                    intasks.createddate = tasks.ToList()[i].createddate;
                    intasks.flag = tasks.ToList()[i].flag;
                    intasks.audiolocalfilepath = tasks.ToList()[i].audiolocalfilepath;
                }
            }
            return intasks;
        }

        /// <summary>
        /// Returns at most the 50 most recent posts of a thread in ascending createddate order.
        /// Each post's createddate is replaced by the text from
        /// Utils.PostTodayReportNowListDateFormatter.
        /// </summary>
        public static List<rnpost> RN_GetPostListbyThreadIDFromDB(int ThreadID)
        {
            List<rnpost> postDB = null;
            List<rnpost> tmpPostList = new List<rnpost>();

            var compiledbnew = ApiConstants._gbconnection.Table<rnpost>();
            var compiledb = ApiConstants._gbconnection.Table<rnpost>().Where(t => t.threadid == ThreadID).ToList();
            int tmpint = compiledb.Count;
            // The SQL keeps the newest 50 rows by sorting descending with a limit, and OrderBy
            // then reverses them to oldest first. For example, with 60 posts the 10 oldest are
            // dropped and the other 50 come back from oldest to newest.
            postDB = ApiConstants._gbconnection.Query<rnpost>("select * from rnpost where threadid = ? order by createddate desc limit 50", ThreadID).OrderBy(t => t.createddate).ToList();

            if (postDB != null && postDB.Count > 0)
            {
                for (int i = 0; i < postDB.Count(); i++)
                {
                     // Formatting happens after sorting, so the sort uses the stored values. The
                     // change is made only on these in-memory objects and is not written back to
                     // the table.
                     postDB[i].createddate = Utils.PostTodayReportNowListDateFormatter(postDB[i].createddate);
                }
            }

            // A thread with no posts gives an empty list from Query rather than null.
            return postDB;
        }

        
    }
}
