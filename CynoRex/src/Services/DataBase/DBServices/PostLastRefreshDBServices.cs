/*
 * Reads and writes last-refresh records keyed by an id and a thread id, using two table types with
 * the same access pattern, all through the connection held in ApiConstants._gbconnection. Selects
 * filter on both keys and return a list, which is empty when nothing matches. Saves try an insert
 * first and fall back to an update of the same object if the insert throws, and report the outcome
 * as a bool.
 */
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.Tables;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CynoRex.Services.DataBase.DBServices
{
    public class PostLastRefreshDBServices : IPostLastRefreshDBServices
    {
        public List<postlastrefreshapi> SelectWithApiID(int apiid, int threadid)
        {

            // Both conditions must hold, so a row with a matching id but a different thread id is
            // left out.
            return ApiConstants._gbconnection.Table<postlastrefreshapi>().Where(x => x.id.Equals(apiid) && x.threadid.Equals(threadid)).ToList();


        }
        /// <summary>
        /// Returns true when either the insert or the fallback update succeeds, and false only when
        /// both throw.
        /// </summary>
        public bool InsertApiIDThreadIDRefresh(postlastrefreshapi postlastrefreshobj)
        {
            bool retvalue = false;
            try
            {
                ApiConstants._gbconnection.Insert(postlastrefreshobj);
                retvalue = true;
            }
            catch (Exception e)
            {
                try
                {
                    // Any exception from the insert leads here, not only a failure caused by an
                    // existing row.
                    ApiConstants._gbconnection.Update(postlastrefreshobj);
                    retvalue = true;
                }
                catch (Exception ex)
                {
                    retvalue = false;
                }

            }
            return retvalue;
        }
        public List<postlastrefreshapi> GetPostLastrefreshapi()
        {

            // Starting with an empty list means a failed read returns no records rather than null.
            List<postlastrefreshapi> retlist = new List<postlastrefreshapi>();
            try
            {
                retlist = ApiConstants._gbconnection.Table<postlastrefreshapi>().ToList();
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }

            return retlist;

        }

        /// <param name="apiid"></param>
        /// <param name="threadid"></param>
        /// <returns>
        /// Returns the rnpostlastobject with the combination of Id and ThreadID.
        /// </returns>
        public List<rnpostlastrefreshapi> RN_SelectWithApiID(int apiid, int threadid)
        {

            // Uses the same two-key filter as SelectWithApiID, against the rnpostlastrefreshapi
            // table.
            return ApiConstants._gbconnection.Table<rnpostlastrefreshapi>().Where(x => x.id.Equals(apiid) && x.threadid.Equals(threadid)).ToList();


        }
        /// <param name="postlastrefreshobj"></param>
        /// <returns>
        /// Returns bool values with the combination of Id and ThreadID.
        /// </returns>
        public bool RN_InsertApiIDThreadIDRefresh(rnpostlastrefreshapi postlastrefreshobj)
        {
            bool retvalue = false;
            try
            {
                ApiConstants._gbconnection.Insert(postlastrefreshobj);
                retvalue = true;
            }
            catch (Exception e)
            {
                try
                {
                    // Uses the same insert-then-update fallback as InsertApiIDThreadIDRefresh, for
                    // rnpostlastrefreshapi rows.
                    ApiConstants._gbconnection.Update(postlastrefreshobj);
                    retvalue = true;
                }
                catch (Exception ex)
                {
                    retvalue = false;
                }

            }
            return retvalue;
        }
     
    }
}
