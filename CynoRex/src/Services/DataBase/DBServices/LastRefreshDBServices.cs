/*
 * Reads and writes rows that record when each API was last refreshed. These records live in
 * several tables, split by doctor, report, schedule date, prescription, mutual connection,
 * medicine, and one table keyed by two ids. Every method goes through the shared connection
 * ApiConstants._gbconnection, so it must be set before any call. Each select filters one table
 * with a predicate and returns a list, and an empty list when nothing matches. The Update… methods
 * store one row by trying Insert first and falling back to Update when Insert throws; they swallow
 * exceptions, so callers get no sign that a write failed.
 */
using System;
using CynoRex.Services.DataBase.DBInterfaces;
using System.Collections.Generic;
using CynoRex.Services.DataBase.Tables;
using CynoRex.PCLUtils;
using System.Linq;


namespace CynoRex.Services.DataBase.DBServices
{
	public class LastRefreshDBServices:ILastRefreshDBServices
	{
		public LastRefreshDBServices ()
		{


		}
			
		/// <summary>
		/// Returns every lastrefreshapi row whose id equals apiid. SelectWithApiID_V1 and
		/// SelectLastRef run the same query without needing an instance.
		/// </summary>
		public List<Tables.lastrefreshapi> SelectWithApiID (int apiid)
		{

			return ApiConstants._gbconnection.Table<Tables.lastrefreshapi> ().Where (x =>x.id.Equals(apiid)).ToList();
		}
		public static List<Tables.lastrefreshapi>SelectWithApiID_V1(int apiid)
		{

			return ApiConstants._gbconnection.Table<Tables.lastrefreshapi> ().Where (x =>x.id.Equals(apiid)).ToList();
		}
		/// <summary>
		/// Both filters must match: id equals apiid and faiid equals id, so the second parameter is
		/// the faiid, not the row id.
		/// </summary>
		public static List<Tables.fairpmrefreshapi>SelectFAIRefreshApi_V1(int apiid,int id)
		{

			return ApiConstants._gbconnection.Table<Tables.fairpmrefreshapi> ().Where (x =>x.id.Equals(apiid)&&x.faiid == id).ToList();
		}
		/// <summary>
		/// Reads the whole lastrefreshapi table. If the query throws, the exception is dropped and
		/// the empty list made above is returned, so an empty result can mean either no rows or a
		/// failed read.
		/// </summary>
		public List<Tables.lastrefreshapi> GetLastrefreshapi () 
		{
			List<Tables.lastrefreshapi> lastrefreshList = new List<lastrefreshapi> ();
			try
			{

				lastrefreshList=ApiConstants._gbconnection.Table<Tables.lastrefreshapi>().ToList();

			}
			catch(Exception e){
				e.Message.ToString ();
			}
			return lastrefreshList;
		}

		public List<Tables.lastrefreshapi> Select (CynoRex.Services.DataBase.Tables.lastrefreshapi lastrefreshObj) 
		{
			return new List<Tables.lastrefreshapi> ();
		}
		/// <summary>
		/// A row is returned only when its doctorid and its id both match, so rows of the same api
		/// for other doctors are left out.
		/// </summary>
		public static List<Tables.doctorlastrefreshapi> SelectDocLastRef (int apiid,int doctorid) 
		{
			List<Tables.doctorlastrefreshapi> doctor_last_ref_list = new List<doctorlastrefreshapi> ();
			return ApiConstants._gbconnection.Table<Tables.doctorlastrefreshapi> ().Where (x =>x.doctorid == doctorid&&x.id == apiid).ToList();
		}
		public static List<Tables.reportlastrefreshapi> SelectRepLastRef (int apiid,int reportid) 
		{
			List<Tables.reportlastrefreshapi> report_last_ref_list = new List<reportlastrefreshapi> ();
			return ApiConstants._gbconnection.Table<Tables.reportlastrefreshapi> ().Where (x =>x.reportid == reportid&&x.id == apiid).ToList();

		}
		/// <summary>
		/// scheddate is compared as a string with ==, so the caller must pass the date in exactly
		/// the stored text form; the same date written in a different format won't match.
		/// </summary>
		public static  List<Tables.schedulelastreshapi> SelectSchMedLastRef (int apiid,string scheduledate) 
		{
			List<Tables.schedulelastreshapi> sched_last_ref_list = new List<schedulelastreshapi> ();
			return ApiConstants._gbconnection.Table<Tables.schedulelastreshapi> ().Where (x =>x.scheddate == scheduledate&&x.id == apiid).ToList();
		}
		/// <summary>
		/// Unlike most selects here, apiid is the second parameter; SelectMutualconLastRef uses the
		/// same order.
		/// </summary>
		public static List<Tables.presclastrefreshapi> SelectPresLastRef (int prescid,int apiid) 
		{
			List<Tables.presclastrefreshapi> presc_last_ref_list = new List<presclastrefreshapi> ();
			return ApiConstants._gbconnection.Table<Tables.presclastrefreshapi> ().Where (x =>x.prescid == prescid&&x.id == apiid).ToList();
		}
		public static List<Tables.mutualconnrefreshapi> SelectMutualconLastRef (int connuserid,int apiid) 
		{
			List<Tables.mutualconnrefreshapi> mutcon_last_ref_list = new List<mutualconnrefreshapi> ();
			return ApiConstants._gbconnection.Table<Tables.mutualconnrefreshapi> ().Where (x =>x.ConnectUserID == connuserid&&x.id == apiid).ToList();
		}
		public static List<Tables.medlastrefreshapi> SelectMedLastRef (int apiid,int medicineid) 
		{
			List<Tables.medlastrefreshapi> med_last_ref_list = new List<medlastrefreshapi> ();
			return ApiConstants._gbconnection.Table<Tables.medlastrefreshapi> ().Where (x =>x.medid == medicineid&&x.id == apiid).ToList();
		}


		public static List<Tables.lastrefreshapi> SelectLastRef (int id) 
		{
			List<Tables.lastrefreshapi> lastrefresh_list = new List<lastrefreshapi> ();
			return ApiConstants._gbconnection.Table<Tables.lastrefreshapi> ().Where (x =>x.id == id).ToList();
		}
		/// <summary>
		/// Copies only id, apiname and lastupdateddate of each entry into a new row and inserts
		/// that row. A null or empty list does nothing.
		/// </summary>
		public void Insert (List<CynoRex.Services.DataBase.Tables.lastrefreshapi> lastrefreshDataList) 
		{
			try
			{
				if (lastrefreshDataList != null) {
					if (lastrefreshDataList.Count > 0) {
						for (int insc = 0; insc < lastrefreshDataList.Count; insc++) {
							Tables.lastrefreshapi lastrefreshRow = new lastrefreshapi ();

							lastrefreshRow.id = lastrefreshDataList.ToList () [insc].id;
							lastrefreshRow.apiname = lastrefreshDataList.ToList () [insc].apiname;
							lastrefreshRow.lastupdateddate= lastrefreshDataList.ToList () [insc].lastupdateddate;
							// Each row is inserted inside its own try, so a row that fails is
							// skipped and the loop goes on with the next one instead of ending the
							// whole batch.
							try
							{
								ApiConstants._gbconnection.Insert (lastrefreshRow);
							}
							catch(Exception){
							}

						}
					}
				}
			}
			catch(Exception e){
				e.ToString ();
			}
		}
		public void Delete (List<lastrefreshapi> lastrefreshDataList)
		{
			
		}
		public void Update (List<lastrefreshapi> lastrefreshDataList) 
		{
			
		}

		/// <summary>
		/// Does nothing when lastupdateddate is null or empty, because no exception is thrown then
		/// and the Update fallback is never reached.
		/// </summary>
		public void UpdateLastRefresh(Tables.lastrefreshapi refreshRow)
		{
			try {
				if (refreshRow.lastupdateddate != null && refreshRow.lastupdateddate != "") {
					ApiConstants._gbconnection.Insert (refreshRow);
				}
			}
			catch(Exception e){
				e.Message.ToString ();
				// Reached only when Insert threw; the same row object is then handed to Update, so
				// a row whose insert fails is still written that way.
				try
				{
					ApiConstants._gbconnection.Update(refreshRow);
				}
				catch(Exception w){
					w.Message.ToString ();
				}
			}
		}
		/// <summary>
		/// Same insert-then-update pattern as UpdateLastRefresh, applied to reportlastrefreshapi.
		/// The other static Update… methods below repeat it for their own tables, except
		/// UpdateLastRefreshStatic.
		/// </summary>
		public static void UpdateRepLastRefresh(Tables.reportlastrefreshapi refreshRow)
		{
			try {
				if (refreshRow.lastupdateddate != null && refreshRow.lastupdateddate != "") {
					ApiConstants._gbconnection.Insert (refreshRow);
				}
			}
			catch(Exception e){
				e.Message.ToString ();
				try
				{
					ApiConstants._gbconnection.Update(refreshRow);
				}
				catch(Exception w){
					w.Message.ToString ();
				}
			}
		}
		public static void UpdateSchMedLastRefresh(Tables.schedulelastreshapi refreshRow)
		{
			try {
				if (refreshRow.lastupdateddate != null && refreshRow.lastupdateddate != "") {
					ApiConstants._gbconnection.Insert (refreshRow);
				}
			}
			catch(Exception e){
				e.Message.ToString ();
				try
				{
					ApiConstants._gbconnection.Update(refreshRow);
				}
				catch(Exception w){
					w.Message.ToString ();
				}
			}
		}
		public static void UpdatePrePhotoLastRefresh(Tables.presclastrefreshapi refreshRow)
		{
			try {
				if (refreshRow.lastupdateddate != null && refreshRow.lastupdateddate != "") {
					ApiConstants._gbconnection.Insert (refreshRow);
				}
			}
			catch(Exception e){
				e.Message.ToString ();
				try
				{
					ApiConstants._gbconnection.Update(refreshRow);
				}
				catch(Exception w){
					w.Message.ToString ();
				}
			}
		}
		public static void UpdateFAIRPMLastRefresh(Tables.fairpmrefreshapi refreshRow)
		{
			try {
				if (refreshRow.lastupdateddate != null && refreshRow.lastupdateddate != "") {
					ApiConstants._gbconnection.Insert (refreshRow);
				}
			}
			catch(Exception e){
				e.Message.ToString ();
				try
				{
					ApiConstants._gbconnection.Update(refreshRow);
				}
				catch(Exception w){
					w.Message.ToString ();
				}
			}
		}
		public static void UpdateMutConLastRefresh(Tables.mutualconnrefreshapi refreshRow)
		{
			try {
				if (refreshRow.lastupdateddate != null && refreshRow.lastupdateddate != "") {
					ApiConstants._gbconnection.Insert (refreshRow);
				}
			}
			catch(Exception e){
				e.Message.ToString ();
				try
				{
					ApiConstants._gbconnection.Update(refreshRow);
				}
				catch(Exception w){
					w.Message.ToString ();
				}
			}
		}
		public static void UpdateDocLastRefresh(Tables.doctorlastrefreshapi refreshRow)
		{
			try {
				if (refreshRow.lastupdateddate != null && refreshRow.lastupdateddate != "") {
					ApiConstants._gbconnection.Insert (refreshRow);
				}
			}
			catch(Exception e){
				e.Message.ToString ();
				try
				{
					ApiConstants._gbconnection.Update(refreshRow);
				}
				catch(Exception w){
					w.Message.ToString ();
				}
			}
		}
		/// <summary>
		/// Unlike the others, calls Update directly instead of Insert, and on failure retries the
		/// same Update once, so rows go through Update only and never through Insert.
		/// </summary>
		public static void UpdateLastRefreshStatic(Tables.lastrefreshapi refreshRow)
		{
			try {
				if (refreshRow.lastupdateddate != null && refreshRow.lastupdateddate != "") {
					ApiConstants._gbconnection.Update (refreshRow);
				}
			}
			catch(Exception e){
				e.Message.ToString ();
				try
				{
					ApiConstants._gbconnection.Update(refreshRow);
				}
				catch(Exception w){
					w.Message.ToString ();
				}
			}
		}
		/// <summary>
		/// Insert-then-Update fallback for medlastrefreshapi rows, with the same skip when the date
		/// is empty.
		/// </summary>
		public static void UpdateMedLastRefresh(Tables.medlastrefreshapi refreshRow)
		{
			try {
				if (refreshRow.lastupdateddate != null && refreshRow.lastupdateddate != "") {
					ApiConstants._gbconnection.Insert (refreshRow);
				}
			}
			catch(Exception e){
				e.Message.ToString ();
				try
				{
					ApiConstants._gbconnection.Update(refreshRow);
				}
				catch(Exception w){
					w.Message.ToString ();
				}
			}
		}

	}
}
