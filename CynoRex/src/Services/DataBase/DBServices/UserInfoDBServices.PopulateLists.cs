/*
 * Reads rows from the shared SQLite connection ApiConstants._gbconnection and returns them as
 * lists, with each method querying one table by a phone number, an id or (for pending connections)
 * a sort order. The methods are declared async but contain no await, so each query runs
 * synchronously on the calling thread and a completed task is returned. The two connection-id
 * readers for myconnections also reformat each row's refreshdatetime with
 * Utils.customDateFormatter before handing the list back.
 */
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.Tables;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CynoRex.PCLUtils;
using CynoRex.Models;

namespace CynoRex.Services.DataBase.DBServices
{
	public partial class UserInfoDBServices:IUserInfoDBServices
	{
	


		public async Task<List<userdoctorlist>> PopulateUserDoctorList(string PhoneNumber)
		{

			List<userdoctorlist> tables = new List<userdoctorlist> ();

			// Matches contactNumber by exact, case-sensitive string equality; if nothing matches,
			// the result is an empty list. The empty list created above is simply replaced.
			tables = ApiConstants._gbconnection.Table<userdoctorlist> ().Where (x => x.contactNumber.Equals (PhoneNumber)).ToList ();

			return tables;
		}

        public async Task<List<CynoRex.Services.DataBase.Tables.mutualconnections>> PopulateMutualConnections(int uid)
        {

            List<CynoRex.Services.DataBase.Tables.mutualconnections> tables = new List<CynoRex.Services.DataBase.Tables.mutualconnections>();

            List<CynoRex.Services.DataBase.Tables.mutualconnections> qu = ApiConstants._gbconnection.Query<CynoRex.Services.DataBase.Tables.mutualconnections>("select * from mutualconnections order by connectionStatusid , LastupDatedDate desc").ToList();

            // Returns only rows whose UserId equals uid, in whatever order the table yields, since
            // no ordering is applied here.
            tables = ApiConstants._gbconnection.Table<CynoRex.Services.DataBase.Tables.mutualconnections>().Where(x => x.UserId.Equals(uid)).ToList();

            return tables;

        }
     
        public async Task<List<CynoRex.Services.DataBase.Tables.myconnections>> PopulateUserMyConnections(int ConnectionID)
        {
            List<CynoRex.Services.DataBase.Tables.myconnections> tables = new List<CynoRex.Services.DataBase.Tables.myconnections>();

            tables = ApiConstants._gbconnection.Table<CynoRex.Services.DataBase.Tables.myconnections>().Where(x => x.connectionid.Equals(ConnectionID)).ToList();
            // Rewrites refreshdatetime on the returned objects only; nothing here writes them
            // back, so the stored rows keep their original values.
            for (int i = 0; i < tables.Count(); i++)
            {
                tables [i].refreshdatetime = PCLUtils.Utils.customDateFormatter (tables [i].refreshdatetime);
            }

            return tables;
        }
        public async Task<List<CynoRex.Services.DataBase.Tables.myconnections>> GetReceivedOpinonsUserMyConnections(int ConnectionID)
        {
            List<CynoRex.Services.DataBase.Tables.myconnections> tables = new List<CynoRex.Services.DataBase.Tables.myconnections>();

            // Uses the same query and date reformatting as PopulateUserMyConnections, so for the
            // same ConnectionID both methods return equivalent lists.
            tables = ApiConstants._gbconnection.Table<CynoRex.Services.DataBase.Tables.myconnections>().Where(x => x.connectionid.Equals (ConnectionID)).ToList();
            for (int i = 0; i < tables.Count(); i++)
            {
                tables [i].refreshdatetime = PCLUtils.Utils.customDateFormatter (tables [i].refreshdatetime);
            }
                
            return tables;

        }
        public async Task<List<CynoRex.Services.DataBase.Tables.myconnections>> GetReceivedOpinonsForPhoneNumber(string PhoneNumber)
        {
            List<CynoRex.Services.DataBase.Tables.myconnections> tables = new List<CynoRex.Services.DataBase.Tables.myconnections>();

            // Filters on contactnumber instead of connectionid, and unlike the two readers above,
            // leaves refreshdatetime unformatted.
            tables = ApiConstants._gbconnection.Table<CynoRex.Services.DataBase.Tables.myconnections>().Where(x => x.contactnumber.Equals(PhoneNumber)).ToList();


            return tables;

        }
        public async Task<List<CynoRex.Services.DataBase.Tables.pendingconnections>> PopulatependingconnectionsList()
        {
            List<CynoRex.Services.DataBase.Tables.pendingconnections> tables = new List<CynoRex.Services.DataBase.Tables.pendingconnections>();

            // Returns every pending connection with no filter, sorted ascending by CreatedDate so
            // the oldest comes first.
            tables = ApiConstants._gbconnection.Table<CynoRex.Services.DataBase.Tables.pendingconnections>().OrderBy (a => a.CreatedDate).ToList();

            return tables;
        }
        public async Task<List<Models.Search.DoctorList>> Getbusinesstype(int PConnectionID)
        {
            List<Models.Search.DoctorList> tables = new List<Models.Search.DoctorList>();


            // Queries the DoctorList model as a table through the same connection, keeping the
            // rows whose ConnectionID equals PConnectionID.
            tables = ApiConstants._gbconnection.Table<Models.Search.DoctorList>().Where(x => x.ConnectionID.Equals(PConnectionID)).ToList();


            return tables;
        }
        public async Task<List<Models.Search.DoctorList>> GetMyconnectionsbusinesstype(int PConnectionID)
        {
            List<Models.Search.DoctorList> tables = new List<Models.Search.DoctorList>();


            // Runs the same query as Getbusinesstype, so both return the same rows for a given
            // PConnectionID.
            tables = ApiConstants._gbconnection.Table<Models.Search.DoctorList>().Where(x => x.ConnectionID.Equals(PConnectionID)).ToList();


            return tables;
        }


	};
}
