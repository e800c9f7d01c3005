/*
 * Stores and reads "today" thread rows in the local SQLite table `thread` through the shared
 * connection ApiConstants._gbconnection, which every method here uses. Incoming
 * ObjTodayThreadDetailsList items are copied field by field into thread rows. Each row is
 * inserted, with an update as the fallback when the insert throws, and one variant also saves
 * content image bytes to a folder and keeps only the file path. Reads sort rows by lastupdateddt,
 * newest first, and rewrite lastupdated into a display format before returning them. Other methods
 * mark a thread read, update rows from existing thread objects, or delete a thread along with rows
 * in the post tables that share its threadid.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Models.WebApiModelAsync;
using System.Linq;
using SQLite;
using PCLStorage;

namespace CynoRex.Services.DataBase.DBServices
{
	public class TodayThreadDBServices : ITodayThreadDBServices
	{
		/// <summary>
		/// Counts every row in the thread table with no filter. Unlike the loaders, this method
		/// lets any connection exception reach the caller.
		/// </summary>
		public int LoadGetMyTodayThreadListFromDBcount()
		{
			return ApiConstants._gbconnection.Table<thread>().Count();
		}

		/// <summary>
		/// Declared async but contains no await, so it runs synchronously and returns an already
		/// completed task. The list starts empty, so a failure returns an empty list rather than
		/// null.
		/// </summary>
		public async Task<List<thread>> LoadGetMyTodayThreadListFromDB()
		{
			List<thread> GetMyThreadListSavetoDB = new List<thread>();
			try
			{
				if (ApiConstants._gbconnection.Table<thread>().ToList() != null)
				{

					// Sorting uses lastupdateddt, the DateTime parsed when the row was written.
					// The order therefore does not depend on the lastupdated string, which the
					// loop below rewrites for display.
					GetMyThreadListSavetoDB = ApiConstants._gbconnection.Table<thread>().OrderByDescending(x => x.lastupdateddt).ToList();
					for (int i = 0; i < GetMyThreadListSavetoDB.Count; i++)
					{
						// The formatted value replaces lastupdated only on the returned in-memory
						// objects. No Update is issued, so the stored string keeps its original
						// form.
						GetMyThreadListSavetoDB[i].lastupdated = Utils.ThreadTodayReportNowListDateFormatter(GetMyThreadListSavetoDB[i].lastupdated);
					}
				}
			}
			catch (Exception e)
			{
				e.ToString();
			}
			return GetMyThreadListSavetoDB;
		}

		/// <summary>
		/// Static, synchronous twin of LoadGetMyTodayThreadListFromDB that can be called without an
		/// instance. It uses the same newest-first order and display formatting, and it returns an
		/// empty list on error.
		/// </summary>
		public static List<thread> GetMyTodayThreadListFromDB()
		{
			List<thread> GetMyThreadListSavetoDB = new List<thread>();
			try
			{
				if (ApiConstants._gbconnection.Table<thread>().ToList() != null)
				{

					GetMyThreadListSavetoDB = ApiConstants._gbconnection.Table<thread>().OrderByDescending(x => x.lastupdateddt).ToList();
					for (int i = 0; i < GetMyThreadListSavetoDB.Count; i++)
					{
						GetMyThreadListSavetoDB[i].lastupdated = Utils.ThreadTodayReportNowListDateFormatter(GetMyThreadListSavetoDB[i].lastupdated);
					}
				}
			}
			catch (Exception e)
			{
				e.ToString();
			}
			return GetMyThreadListSavetoDB;
		}

		/// <summary>
		/// Copies each incoming item into a new thread row and stores its content image as a file
		/// when one is present. It sets textstatus from whether TextMessage is empty, then inserts
		/// or updates the row. The returned flag reflects only the last item's write. For example,
		/// with three items where the second fails both insert and update and the third inserts,
		/// the result is true.
		/// </summary>
		public async Task<bool> InsertTodayThreadFileSystem(List<ObjTodayThreadDetailsList> GetMyThreadListSavetoDB, IFolder FolderPath)
		{
			bool bInsert = false;
			try
			{
				// A null or empty list skips the loop, so the method returns false.
				if (GetMyThreadListSavetoDB != null && GetMyThreadListSavetoDB.Count > 0)
				{
					for (int i = 0; i < GetMyThreadListSavetoDB.Count; i++)
					{
						thread ObjGetMyThreads = new thread();
						ObjGetMyThreads.threadid = GetMyThreadListSavetoDB.ToList()[i].ThreadID;
						ObjGetMyThreads.userid = GetMyThreadListSavetoDB.ToList()[i].UserId;
						ObjGetMyThreads.title = GetMyThreadListSavetoDB.ToList()[i].Title;
						ObjGetMyThreads.RoleID = GetMyThreadListSavetoDB.ToList()[i].RoleID;
						ObjGetMyThreads.RefershDate = GetMyThreadListSavetoDB.ToList()[i].RefershDateTime.ToString();
						ObjGetMyThreads.firstname = GetMyThreadListSavetoDB.ToList()[i].FirstName;
						ObjGetMyThreads.createddate = GetMyThreadListSavetoDB.ToList()[i].CreatedDate;
						ObjGetMyThreads.contenttype = GetMyThreadListSavetoDB.ToList()[i].ContentType;
						ObjGetMyThreads.isdelete = GetMyThreadListSavetoDB.ToList()[i].IsDeleted;
						ObjGetMyThreads.textmessage = GetMyThreadListSavetoDB.ToList()[i].TextMessage;
						ObjGetMyThreads.posttimestamp = GetMyThreadListSavetoDB.ToList()[i].PostTimeStamp.ToString();
						ObjGetMyThreads.linkid = GetMyThreadListSavetoDB.ToList()[i].Linkid;
						ObjGetMyThreads.owner = GetMyThreadListSavetoDB.ToList()[i].Owner;
						ObjGetMyThreads.linkpostid = GetMyThreadListSavetoDB.ToList()[i].LinkPostId;
						ObjGetMyThreads.forwardstatus = Convert.ToBoolean(GetMyThreadListSavetoDB.ToList()[i].ForwardStatus);
						ObjGetMyThreads.createdby = GetMyThreadListSavetoDB.ToList()[i].CreatedBy;
						ObjGetMyThreads.threadpostid = GetMyThreadListSavetoDB.ToList()[i].ThreadPostId;
						ObjGetMyThreads.threadrestrict = GetMyThreadListSavetoDB.ToList()[i].ThreadRestrict;
						ObjGetMyThreads.postrestrict = GetMyThreadListSavetoDB.ToList()[i].PostRestrict;
						ObjGetMyThreads.parentid = GetMyThreadListSavetoDB.ToList()[i].ParentID;
						ObjGetMyThreads.todayforwardstatus = GetMyThreadListSavetoDB.ToList()[i].TodayForwardStatus;
						ObjGetMyThreads.lastupdated = GetMyThreadListSavetoDB.ToList()[i].LastUpdated.ToString();
						// lastupdated keeps the string form for display, and lastupdateddt holds
						// the parsed DateTime that the loaders sort on.
						ObjGetMyThreads.lastupdateddt = Utils.StringDateToDateTime((GetMyThreadListSavetoDB.ToList()[i].LastUpdated).ToString());
						// Every row written here starts unread. UpdateTodayThreadFileSystem is
						// what later sets readstatus to true.
						ObjGetMyThreads.readstatus = false;
						ObjGetMyThreads.contenttypename = GetMyThreadListSavetoDB.ToList()[i].ContentTypeName;
						ObjGetMyThreads.contenttypeid = GetMyThreadListSavetoDB.ToList()[i].ContentTypeId;
						ObjGetMyThreads.userphotopath = GetMyThreadListSavetoDB.ToList()[i].UserPhotoPath;
						ObjGetMyThreads.username = GetMyThreadListSavetoDB.ToList()[i].Username;
						ObjGetMyThreads.ThreadIsUpdated = GetMyThreadListSavetoDB.ToList()[i].ThreadIsUpdated;
						try
						{
							if (GetMyThreadListSavetoDB.ToList()[i].ContentImageBytes != null)
							{
								// Only the returned path is saved in the row, not the bytes
								// themselves. The "Content" argument is passed through to the file
								// helper.
								var imagepath = await PCLHsFileSystem.StoreThumbnailImagesFile_Bytes(FolderPath, GetMyThreadListSavetoDB.ToList()[i].ContentImageBytes, "Content");
								ObjGetMyThreads.contentimagebyteslocalfilepath = imagepath;
								ObjGetMyThreads.contentimagestatus = true;
							}
							else
							{
								ObjGetMyThreads.contentimagebyteslocalfilepath = "";
								ObjGetMyThreads.contentimagestatus = false;
							}
						}
						catch (Exception e)
						{
							// If storing the file throws, the row is still written, with an empty
							// path and contentimagestatus false. An image failure therefore never
							// drops the thread itself.
							e.ToString();
							try
							{
								ObjGetMyThreads.contentimagebyteslocalfilepath = "";
								ObjGetMyThreads.contentimagestatus = false;
							}
							catch (Exception e2)
							{
								e2.ToString();
							}
						}
						// textstatus is true only when TextMessage is neither null nor empty.
						if (!string.IsNullOrEmpty(GetMyThreadListSavetoDB.ToList()[i].TextMessage))
						{
							ObjGetMyThreads.textstatus = true;
						}
						else
						{
							ObjGetMyThreads.textstatus = false;
						}
						try
						{
							// Any exception from Insert leads to an Update of the same object, so
							// an existing row can be overwritten with the new values. If Update
							// also throws, bInsert becomes false for this item and the loop
							// continues with the next one.
							ApiConstants._gbconnection.Insert(ObjGetMyThreads);
							bInsert = true;
						}
						catch (Exception ex)
						{
							ex.GetType();
							try
							{
								ApiConstants._gbconnection.Update(ObjGetMyThreads);
								bInsert = true;
							}
							catch (Exception ex2)
							{
								bInsert = false;
								ex2.GetType();
							}
						}

					}
				}
			}
			catch (Exception e)
			{
				bInsert = false;
				e.ToString();
			}
			return bInsert;
		}

		/// <summary>
		/// Follows the same insert-or-update flow as InsertTodayThreadFileSystem but copies fewer
		/// fields. It writes no image file and does not set readstatus, textstatus, RoleID,
		/// RefershDate, isdelete, todayforwardstatus or ThreadIsUpdated. When the fallback Update
		/// hits an existing row, those columns are written with whatever values a new thread holds.
		/// The method has no await and runs synchronously.
		/// </summary>
		public async Task<bool> InsertTodayThread(List<ObjTodayThreadDetailsList> GetMyThreadListSavetoDB)
		{
			bool bInsert = false;
			try
			{
				if (GetMyThreadListSavetoDB != null && GetMyThreadListSavetoDB.Count > 0)
				{
					for (int i = 0; i < GetMyThreadListSavetoDB.Count; i++)
					{
						thread ObjGetMyThreads = new thread();

						ObjGetMyThreads.threadid = GetMyThreadListSavetoDB.ToList()[i].ThreadID;
						ObjGetMyThreads.userid = GetMyThreadListSavetoDB.ToList()[i].UserId;
						ObjGetMyThreads.title = GetMyThreadListSavetoDB.ToList()[i].Title;
						ObjGetMyThreads.userphotopath = GetMyThreadListSavetoDB.ToList()[i].UserPhotoPath;
						ObjGetMyThreads.username = GetMyThreadListSavetoDB.ToList()[i].Username;
						ObjGetMyThreads.createddate = GetMyThreadListSavetoDB.ToList()[i].CreatedDate;
						ObjGetMyThreads.lastupdated = GetMyThreadListSavetoDB.ToList()[i].LastUpdated.ToString();
						ObjGetMyThreads.textmessage = GetMyThreadListSavetoDB.ToList()[i].TextMessage;
						ObjGetMyThreads.posttimestamp = GetMyThreadListSavetoDB.ToList()[i].PostTimeStamp.ToString();
						ObjGetMyThreads.linkid = GetMyThreadListSavetoDB.ToList()[i].Linkid;
						ObjGetMyThreads.owner = GetMyThreadListSavetoDB.ToList()[i].Owner;
						ObjGetMyThreads.linkpostid = GetMyThreadListSavetoDB.ToList()[i].LinkPostId;
						ObjGetMyThreads.forwardstatus = Convert.ToBoolean(GetMyThreadListSavetoDB.ToList()[i].ForwardStatus);
						ObjGetMyThreads.createdby = GetMyThreadListSavetoDB.ToList()[i].CreatedBy;
						ObjGetMyThreads.threadpostid = GetMyThreadListSavetoDB.ToList()[i].ThreadPostId;
						ObjGetMyThreads.firstname = GetMyThreadListSavetoDB.ToList()[i].FirstName;
						ObjGetMyThreads.contenttype = GetMyThreadListSavetoDB.ToList()[i].ContentType;
						ObjGetMyThreads.contenttypename = GetMyThreadListSavetoDB.ToList()[i].ContentTypeName;
						ObjGetMyThreads.contenttypeid = GetMyThreadListSavetoDB.ToList()[i].ContentTypeId;

						ObjGetMyThreads.lastupdateddt = Utils.StringDateToDateTime((GetMyThreadListSavetoDB.ToList()[i].LastUpdated));

						ObjGetMyThreads.threadrestrict = GetMyThreadListSavetoDB.ToList()[i].ThreadRestrict;
						ObjGetMyThreads.postrestrict = GetMyThreadListSavetoDB.ToList()[i].PostRestrict;
						ObjGetMyThreads.parentid = GetMyThreadListSavetoDB.ToList()[i].ParentID;

						// Here too, an Insert exception falls back to Update, and the returned
						// flag reflects only the last item.
						try
						{
							ApiConstants._gbconnection.Insert(ObjGetMyThreads);
							bInsert = true;
						}
						catch (Exception ex)
						{
							ex.GetType();
							try
							{
								ApiConstants._gbconnection.Update(ObjGetMyThreads);
								bInsert = true;
							}
							catch (Exception ex2)
							{
								bInsert = false;
								ex2.GetType();
							}
						}

					}
				}
			}
			catch (Exception e)
			{
				bInsert = false;
				e.ToString();
			}
			return bInsert;
		}

		/// <summary>
		/// Deletes each row by its primary key. Nothing is caught, so a null list or the first
		/// failing delete throws out of the loop, and the deletes already done stay applied.
		/// </summary>
		public void DeleteTodayThread(List<thread> GetMyThreadListSavetoDB)
		{
			foreach (thread item in GetMyThreadListSavetoDB)
			{
				ApiConstants._gbconnection.Delete(item);
			}
		}


		/// <summary>
		/// Builds a fresh thread from each given one and updates the stored row with it. Fields not
		/// copied here, such as readstatus, textstatus, RoleID and the content image path and
		/// status, are written with a new thread's values.
		/// </summary>
		public void UpdateTodayThread(List<thread> GetMyThreadListSavetoDB)
		{
			thread ObjGetMyThreads;
			try
			{
				if (GetMyThreadListSavetoDB != null && GetMyThreadListSavetoDB.Count > 0)
				{
					for (int i = 0; i < GetMyThreadListSavetoDB.Count; i++)
					{
						ObjGetMyThreads = new thread();
						ObjGetMyThreads.threadid = GetMyThreadListSavetoDB.ToList()[i].threadid;
						ObjGetMyThreads.userid = GetMyThreadListSavetoDB.ToList()[i].userid;
						ObjGetMyThreads.title = GetMyThreadListSavetoDB.ToList()[i].title;
						ObjGetMyThreads.userphotopath = GetMyThreadListSavetoDB.ToList()[i].userphotopath;
						ObjGetMyThreads.username = GetMyThreadListSavetoDB.ToList()[i].username;
						ObjGetMyThreads.createddate = GetMyThreadListSavetoDB.ToList()[i].createddate;
						ObjGetMyThreads.lastupdated = GetMyThreadListSavetoDB.ToList()[i].lastupdated;
						ObjGetMyThreads.contenttype = GetMyThreadListSavetoDB.ToList()[i].contenttype;
						ObjGetMyThreads.textmessage = GetMyThreadListSavetoDB.ToList()[i].textmessage;
						ObjGetMyThreads.posttimestamp = GetMyThreadListSavetoDB.ToList()[i].posttimestamp;
						ObjGetMyThreads.linkid = GetMyThreadListSavetoDB.ToList()[i].linkid;
						ObjGetMyThreads.owner = GetMyThreadListSavetoDB.ToList()[i].owner;
						ObjGetMyThreads.linkpostid = GetMyThreadListSavetoDB.ToList()[i].linkpostid;
						ObjGetMyThreads.forwardstatus = GetMyThreadListSavetoDB.ToList()[i].forwardstatus;
						ObjGetMyThreads.createdby = GetMyThreadListSavetoDB.ToList()[i].createdby;
						ObjGetMyThreads.threadpostid = GetMyThreadListSavetoDB.ToList()[i].threadpostid;
						ObjGetMyThreads.ImageUrl = GetMyThreadListSavetoDB.ToList()[i].ImageUrl;
						ObjGetMyThreads.firstname = GetMyThreadListSavetoDB.ToList()[i].firstname;
						ObjGetMyThreads.thumbnailbytes = GetMyThreadListSavetoDB.ToList()[i].thumbnailbytes;
						ObjGetMyThreads.Bytes = GetMyThreadListSavetoDB.ToList()[i].Bytes;
						// The sort key is recomputed from the lastupdated string being written, so
						// the two columns stay consistent with each other.
						ObjGetMyThreads.lastupdateddt = Utils.StringDateToDateTime(GetMyThreadListSavetoDB.ToList()[i].lastupdated);
						ObjGetMyThreads.threadrestrict = GetMyThreadListSavetoDB.ToList()[i].threadrestrict;
						ObjGetMyThreads.parentid = GetMyThreadListSavetoDB.ToList()[i].parentid;
						ObjGetMyThreads.postrestrict = GetMyThreadListSavetoDB.ToList()[i].postrestrict;
						ObjGetMyThreads.contenttypeid = GetMyThreadListSavetoDB.ToList()[i].contenttypeid;
						ObjGetMyThreads.contenttypename = GetMyThreadListSavetoDB.ToList()[i].contenttypename;
						ObjGetMyThreads.contentimagebytes = GetMyThreadListSavetoDB.ToList()[i].contentimagebytes;
						try
						{
							// A failed update for one item is swallowed and the loop moves on.
							// Because the method returns void, callers cannot tell which rows were
							// updated.
							ApiConstants._gbconnection.Update(ObjGetMyThreads);
						}
						catch (Exception ex)
						{
							ex.GetType();
						}
					}
				}
			}
			catch (Exception e)
			{
				e.ToString();
			}
		}

		/// <summary>
		/// Marks a thread as read by setting readstatus on every row whose threadid matches the
		/// passed thread object's threadid. It returns true when the statement runs without
		/// throwing, even if no row matched.
		/// </summary>
		public async Task<bool> UpdateTodayThreadFileSystem(thread GetMyThreadListSavetoDB, int threadid)
		{
			bool bInsert = false;
			try
			{
				thread txtObj = new thread();
				try
				{
					// The boolean is concatenated into the SQL text as "True", while the threadid
					// is bound as a parameter.
					ApiConstants._gbconnection.Execute("Update thread set readstatus = " + true.ToString() + " where threadid = ?", GetMyThreadListSavetoDB.threadid);
					bInsert = true;
				}
				catch (Exception e1)
				{
					bInsert = false;
					e1.GetType();
				}
			}
			catch (Exception e)
			{
				bInsert = false;
				e.ToString();
			}
			return bInsert;
		}

		/// <summary>
		/// Deletes the thread row first, then rows with the same threadid from post, audiopost,
		/// photopost, textpost and videopost, in that order. No transaction wraps these statements,
		/// so an exception partway leaves the earlier deletes applied and returns false. A true
		/// result only means no statement threw, even if nothing matched.
		/// </summary>
		public async Task<bool> DeleteTodayThreadFromDB(int threadId, int postid)
		{
			bool bDelete = false;
			try
			{
				ApiConstants._gbconnection.Execute("delete from thread where threadid = ?", threadId);
				ApiConstants._gbconnection.Execute("delete from post where threadid = ?", threadId);
				ApiConstants._gbconnection.Execute("delete from audiopost where threadid = ?", threadId);
				ApiConstants._gbconnection.Execute("delete from photopost where threadid = ?", threadId);
				ApiConstants._gbconnection.Execute("delete from textpost where threadid = ?", threadId);
				ApiConstants._gbconnection.Execute("delete from videopost where threadid = ?", threadId);
				bDelete = true;
			}
			catch (Exception e)
			{
				bDelete = false;
				e.ToString();
			}
			return bDelete;
		}

		/// <summary>
		/// Removes rows from the post table by postid only; the media-specific post tables are not
		/// touched. It returns true whenever Execute does not throw, including when no row matched.
		/// </summary>
		public static async Task<bool> DeleteTodayThreadPostFromDB(int postid)
		{
			bool bDelete = false;
			try
			{
				ApiConstants._gbconnection.Execute("delete from post where postid = ?", postid);
				bDelete = true;
			}
			catch (Exception e)
			{
				bDelete = false;
				e.ToString();
			}
			return bDelete;
		}
	}
}
