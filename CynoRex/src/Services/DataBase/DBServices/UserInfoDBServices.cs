/*
 * Reads and writes login, personal-details and notification rows in the local SQLite store through
 * the shared connection ApiConstants._gbconnection, which every method here uses directly. Login
 * rows are the centre: the insert methods copy incoming rows into fresh userlogindetails objects,
 * the remember-me variants overwrite password and rememberme, and the update methods first load
 * rows by userid before writing them back. Most read methods load a whole table or filter by a
 * user id and return the list. The async methods never await, so they run synchronously. Insert
 * and update methods set a success flag on every pass, so it reflects only the last row handled.
 */
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.Tables;
using System;
using System.Collections.Generic;
using System.Linq;
using CynoRex.Models;
using System.Threading.Tasks;
using SQLite;
using CynoRex.PCLUtils;
using CynoRex.Models.WebApiModelAsync;

namespace CynoRex.Services.DataBase.DBServices
{
	public partial class UserInfoDBServices:IUserInfoDBServices
	{
		/// <summary>
		/// The result is true whenever the list is non-null, even if it is empty or no stored row
		/// matched. An exception from Delete is not caught and ends the loop. SQLite-net
		/// Delete(object) removes by primary key.
		/// </summary>
		public bool Delete(List<userlogindetails> userdetailslist)
		{
			bool result = false;
			if (userdetailslist != null)
			{
				foreach (var item in userdetailslist) ApiConstants._gbconnection.Delete(item);
				result = true;
			}
			return result;
		}
		/// <summary>
		/// Loads the whole userlogindetails table. The empty list made first is replaced by the
		/// query result, so callers get a list, not null.
		/// </summary>
		public List<userlogindetails> GetUserLoginDetailsfromDB()
		{
			List<userlogindetails> objUserinfo = new List<userlogindetails>();
			objUserinfo = ApiConstants._gbconnection.Table<userlogindetails>().ToList();
			return objUserinfo;
		}
		public static List<userlogindetails> GetUserLoginDetailsfromDB_static()
		{
			List<userlogindetails> objUserinfo = new List<userlogindetails>();
			objUserinfo = ApiConstants._gbconnection.Table<userlogindetails>().ToList();
			return objUserinfo;
		}
		/// <summary>
		/// Marked async but never awaits, so the query runs on the caller's thread and the returned
		/// task is already complete when the caller gets it.
		/// </summary>
		public async Task<List<userlogindetails>> getLoginDetailsfromDB()
		{
			List<userlogindetails> objUserinfo = new List<userlogindetails>();
			objUserinfo = ApiConstants._gbconnection.Table<userlogindetails>().ToList();
			return objUserinfo;
		}

		public static async Task<List<userlogindetails>> getLoginDetailsfromDB_static()
		{
			List<userlogindetails> objUserinfo = new List<userlogindetails>();
			objUserinfo = ApiConstants._gbconnection.Table<userlogindetails>().ToList();
			return objUserinfo;
		}
		public static List<userlogindetails> GetUserLoginDetailsDBst()
		{
			List<userlogindetails> objUserinfo = new  List<userlogindetails>();
			objUserinfo = ApiConstants._gbconnection.Table<userlogindetails>().ToList();
			return objUserinfo;
		}
		/// <summary>
		/// Filters on userid. An id with no rows gives an empty list.
		/// </summary>
		public static List<userlogindetails> GetUserLoginListDBstatic(int userid)
		{
			List<userlogindetails> objUserinfo = new List<userlogindetails>();
            objUserinfo = ApiConstants._gbconnection.Table<userlogindetails>().Where(x => x.userid == userid).ToList();
            return objUserinfo;
		}
		/// <summary>
		/// Only HsUserID, username, password, rememberme and userid are copied, so any other column
		/// of the new row keeps its default value. A failed insert is swallowed and the loop goes
		/// on. If row 1 fails and row 2 succeeds, the call returns true.
		/// </summary>
		public bool Insert(List<userlogindetails> UserLoginDetailsListSavetoDB)
		{
			bool status = false;
			if (UserLoginDetailsListSavetoDB != null && UserLoginDetailsListSavetoDB.Count > 0)
			{
				for (int i = 0; i < UserLoginDetailsListSavetoDB.Count; i++)
				{
					userlogindetails newuesrlogindetails = new userlogindetails();
					newuesrlogindetails.HsUserID = UserLoginDetailsListSavetoDB.ToList()[i].HsUserID;
					newuesrlogindetails.username = UserLoginDetailsListSavetoDB.ToList()[i].username;
					newuesrlogindetails.password = UserLoginDetailsListSavetoDB.ToList()[i].password;
					newuesrlogindetails.rememberme = UserLoginDetailsListSavetoDB.ToList()[i].rememberme;
					newuesrlogindetails.userid = UserLoginDetailsListSavetoDB.ToList()[i].userid;
					try
					{
						ApiConstants._gbconnection.Insert(newuesrlogindetails);
						status = true;
					}
					catch (Exception ex)
					{
						status = false;
					}
				}
			}
			return status;
		}
		/// <summary>
		/// Every row gets the same pword and the string "1" for rememberme, whatever the incoming
		/// values are. Unlike Insert, isActive is also copied.
		/// </summary>
		public bool InsertRememberMe(List<userlogindetails> UserLoginDetailsListSavetoDB, string pword)
		{
			bool status = false;
			if (UserLoginDetailsListSavetoDB != null && UserLoginDetailsListSavetoDB.Count > 0)
			{
				for (int i = 0; i < UserLoginDetailsListSavetoDB.Count; i++)
				{
					userlogindetails newuesrlogindetails = new userlogindetails();
					newuesrlogindetails.HsUserID = UserLoginDetailsListSavetoDB.ToList()[i].HsUserID;
					newuesrlogindetails.username = UserLoginDetailsListSavetoDB.ToList()[i].username;
					newuesrlogindetails.password = pword;
					newuesrlogindetails.rememberme = "1";
					newuesrlogindetails.userid = UserLoginDetailsListSavetoDB.ToList()[i].userid;
					newuesrlogindetails.isActive = UserLoginDetailsListSavetoDB.ToList()[i].isActive;
					try
					{
						ApiConstants._gbconnection.Insert(newuesrlogindetails);
						status = true;
					}
					catch (Exception ex)
					{
						status = false;
					}
				}
			}
			return status;
		}
        /// <summary>
        /// Despite the name, this runs synchronously. UserLoginDetailsListSavetoDB is dereferenced
        /// before any check, so only a null objLoginDetails list is guarded, and that case returns
        /// false.
        /// </summary>
        public bool InsertRememberMeAsync(CynoRex.Models.WebApiModelAsync.LoginDetails UserLoginDetailsListSavetoDB, string pword)
        {
            bool status = false;
            if (UserLoginDetailsListSavetoDB.objLoginDetails != null && UserLoginDetailsListSavetoDB.objLoginDetails.Count > 0)
            {
                for (int i = 0; i < UserLoginDetailsListSavetoDB.objLoginDetails.Count; i++)
                {
                    userlogindetails newuesrlogindetails = new userlogindetails();
                    newuesrlogindetails.HsUserID = UserLoginDetailsListSavetoDB.objLoginDetails.ToList()[i].HsUserID;
                    newuesrlogindetails.username = UserLoginDetailsListSavetoDB.objLoginDetails.ToList()[i].UserName;
                    newuesrlogindetails.password = pword;
                    newuesrlogindetails.rememberme = "1";
                    newuesrlogindetails.isActive = UserLoginDetailsListSavetoDB.objLoginDetails.ToList()[i].isActive;
                    newuesrlogindetails.userid = UserLoginDetailsListSavetoDB.objLoginDetails.ToList()[i].UserID;
                    newuesrlogindetails.status = UserLoginDetailsListSavetoDB.objLoginDetails.ToList()[i].status;
                    newuesrlogindetails.MobileNumber = UserLoginDetailsListSavetoDB.objLoginDetails.ToList()[i].MobileNumber;
                    newuesrlogindetails.UserType= UserLoginDetailsListSavetoDB.objLoginDetails.ToList()[i].UserType;
                    newuesrlogindetails.roleid= UserLoginDetailsListSavetoDB.objLoginDetails.ToList()[i].RoleID;
                    try
                    {
                        ApiConstants._gbconnection.Insert(newuesrlogindetails);
                        status = true;
                    }
                    catch (Exception ex)
                    {
                        // If Insert throws, the same object is retried with Update, which matches
                        // by primary key and overwrites that row. status ends false only when both
                        // calls fail for the last row.
                        try
                        {
                            ApiConstants._gbconnection.Update(newuesrlogindetails);
                            status = true;
                        }
                        catch (Exception ex1)
                        {
                            status = false;
                            ex1.Message.ToString();
                        }
                    }
                }
            }
            return status;
        }


        /// <summary>
        /// The four personal-details selects below run the same userid query. They differ only in
        /// being static or async, and none of them awaits.
        /// </summary>
        public List<userpersonaldetails> SelectUserPersonalDetails(int uid)
		{
			List<userpersonaldetails> userPersonalDetails = new List<userpersonaldetails>();
			userPersonalDetails = ApiConstants._gbconnection.Table<userpersonaldetails>().Where(x => x.userid.Equals(uid)).ToList();
			return userPersonalDetails;
		}

		public async  Task<List<userpersonaldetails>> SelectUserPersonalDetailsAsync(int uid)
		{
			List<userpersonaldetails> userPersonalDetails = new List<userpersonaldetails>();
			userPersonalDetails = ApiConstants._gbconnection.Table<userpersonaldetails>().Where(x => x.userid.Equals(uid)).ToList();
			return userPersonalDetails;
		}
		public static async Task<List<userpersonaldetails>> SelectUserPersonalDetails_V1(int uid)
		{
			List<userpersonaldetails> userPersonalDetails = new List<userpersonaldetails>();
			userPersonalDetails = ApiConstants._gbconnection.Table<userpersonaldetails>().Where(x => x.userid.Equals(uid)).ToList();
			return userPersonalDetails;
		}
		public static List<userpersonaldetails> SelectUserPersonalDetails_n(int uid)
		{
			List<userpersonaldetails> userPersonalDetails = new List<userpersonaldetails>();
			userPersonalDetails = ApiConstants._gbconnection.Table<userpersonaldetails>().Where(x => x.userid.Equals(uid)).ToList();
			return userPersonalDetails;
		}
		public List<userlogindetails> Select()
		{
			List<userlogindetails> userdetailslist = new List<userlogindetails>();
			userdetailslist = ApiConstants._gbconnection.Table<userlogindetails>().ToList();
			return userdetailslist;
		}
		public List<userlogindetails> SelectUserLoginDetailsbyID(int uid)
		{
			List<userlogindetails> userdetailslist = new List<userlogindetails>();
			userdetailslist = ApiConstants._gbconnection.Table<userlogindetails>().Where(x => x.userid.Equals(uid)).ToList();
			return userdetailslist;
		}
		/// <summary>
		/// The remember-me inserts store rememberme as the string "1", while this query compares it
		/// with the int uid.
		/// </summary>
		public List<userlogindetails> SelectUserLoginDetailsbyrememberme(int uid)
		{
			List<userlogindetails> userdetailslist = new List<userlogindetails>();
			userdetailslist = ApiConstants._gbconnection.Table<userlogindetails>().Where(x => x.rememberme.Equals(uid)).ToList();
			return userdetailslist;
		}

		/// <summary>
		/// Any exception from the query is caught and an empty list is returned, so a caller cannot
		/// tell a failed read from an empty table.
		/// </summary>
		public List<userlogindetails> GetLoginDetails()
		{
			
			List<userlogindetails> userdetailslist = new List<userlogindetails>();
			try
			{
				userdetailslist = ApiConstants._gbconnection.Table<userlogindetails>().ToList();
				return userdetailslist;
			}
			catch (Exception ex)
			{
				ex.Message.ToString();
				
			}
			return userdetailslist;
		}
		/// <summary>
		/// True whenever Table&lt;userlogindetails&gt;() returns an object. It does not count or
		/// read any rows.
		/// </summary>
		public bool checkDB()
		{
			bool status = false;
            if (ApiConstants._gbconnection.Table<userlogindetails>() != null)
			{
                status = true;
			}
            return status;
		}

        //Notification details

        public static List<notifylist> GetUserNotifyListDB(int userid)
        {
            // Filters on UserID. A user with no notifications gets an empty list.
            List<notifylist> objUserinfo = new List<notifylist>();
            objUserinfo = ApiConstants._gbconnection.Table<notifylist>().Where(x => x.UserID == userid).ToList();
            return objUserinfo;
        }


        public static bool InsertUserNotificationsDB(List<ListOfNotifyModel> objnotifications)
        {
            bool status = false;
            // objnotifications is read without a null check, so a null list throws here. An empty
            // list returns false.
            if (objnotifications.Count > 0)
            {
                foreach (var item in objnotifications)
                {
                    // Only NotifyText, UserID and RoleID are set. Every other column of notifylist
                    // keeps its default value.
                    notifylist newnotifydetails = new notifylist();
                    newnotifydetails.NotifyText = item.Notification;
                    newnotifydetails.UserID = item.UserID;
                    newnotifydetails.RoleID = item.RoleID;
                    
                    try
                    {
                        ApiConstants._gbconnection.Insert(newnotifydetails);
                        status = true;
                    }
                    catch (Exception ex)
                    {
                        // Same fallback as InsertRememberMeAsync: a failed Insert is retried as an
                        // Update, and only the outcome for the last item decides status.
                        try
                        {
                            ApiConstants._gbconnection.Update(newnotifydetails);
                            status = true;
                        }
                        catch (Exception ex1)
                        {
                            status = false;
                            ex1.Message.ToString();
                        }
                    }

                }
            }

            return status;
        }
        //End of the notification details


        public bool UpdateRemeberMe(List<userlogindetails> userdetailslist, int id)
		{
			bool status = false;
			List<userlogindetails> userdetailslist1 = new List<userlogindetails>();
			// The userdetailslist argument is never read. Rows are reloaded by userid equal to id,
			// and each one is written back with rememberme set to "1".
			userdetailslist1 = SelectUserLoginDetailsbyID(id);
			if (userdetailslist1 != null && userdetailslist1.Count > 0)
			{
				for (int i = 0; i < userdetailslist1.Count; i++)
				{
					// The element is the loaded object itself, so the assignments below give each
					// field its own value back. The only real change is rememberme.
					userlogindetails newuesrlogindetails = userdetailslist1[i];
					newuesrlogindetails.HsUserID = userdetailslist1.ToList()[i].HsUserID;
					newuesrlogindetails.username = userdetailslist1.ToList()[i].username;
					newuesrlogindetails.password = userdetailslist1.ToList()[i].password;
					newuesrlogindetails.rememberme = "1";
					newuesrlogindetails.userid = userdetailslist1.ToList()[i].userid;
					newuesrlogindetails.status= userdetailslist1.ToList()[i].status;
					// Only SQLiteException is caught here. Any other exception leaves the method
					// with the rows handled so far already updated.
					try
					{
						ApiConstants._gbconnection.Update(newuesrlogindetails);
						status = true;
					}
					catch (SQLiteException ex)
					{
						status = false;
					}
				}
			}
			return status;
		}


        /// <summary>
        /// Sets status to Status on every login row whose userid equals id. If no row matches,
        /// nothing is written and the result is false.
        /// </summary>
        public bool UpdateStatus(string Status,int id)
        {
            bool status = false;
            List<userlogindetails> userdetailslist1 = new List<userlogindetails>();
            userdetailslist1 = SelectUserLoginDetailsbyID(id);
            if (userdetailslist1 != null && userdetailslist1.Count > 0)
            {
                for (int i = 0; i < userdetailslist1.Count; i++)
                {
                    userlogindetails newuesrlogindetails = userdetailslist1[i];
                    newuesrlogindetails.status = Status;
                    // The rows were selected by userid equal to id, so this assignment keeps the
                    // same value and does not move the row to another user.
                    newuesrlogindetails.userid = id;
                    try
                    {
                        ApiConstants._gbconnection.Update(newuesrlogindetails);
                        status = true;
                    }
                    catch (SQLiteException ex)
                    {
                        ex.Message.ToString();
                        status = false;
                    }
                }
            }
            return status;
        }
    }
}
