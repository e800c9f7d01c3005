/*
 * Declares refresh bookkeeping keyed by both an API id and a thread id. A parallel pair of RN_
 * members works on the separate rnpostlastrefreshapi row type.
 */
using System.Collections.Generic;
using CynoRex.Services.DataBase.Tables;

namespace CynoRex.Services.DataBase.DBInterfaces
{
    public interface IPostLastRefreshDBServices
    {
        List<postlastrefreshapi> SelectWithApiID(int apiid, int threadid);
        bool InsertApiIDThreadIDRefresh(postlastrefreshapi postlastrefreshobj);
        List<postlastrefreshapi> GetPostLastrefreshapi();
        List<rnpostlastrefreshapi> RN_SelectWithApiID(int apiid, int threadid);
        bool RN_InsertApiIDThreadIDRefresh(rnpostlastrefreshapi postlastrefreshobj);
    }
}
