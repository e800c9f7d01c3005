/*
 * Copies pending-connection records from the web API into the pendingconnections table of the
 * shared database connection in ApiConstants._gbconnection, and reads, deletes and
 * cross-references those rows. Before a row is written, its thumbnail bytes are saved as a file
 * and the file path is kept on the row. Each row is inserted, and updated instead when the insert
 * throws. Reads are ordered by CreatedDate or filtered by connection id or contact number. Delete
 * methods remove rows by ids held in ApiConstants. Thread lookups take the first matching
 * connection's connecteduserID and fetch masked threads created by that user.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CynoRex.Models.WebApiModelAsync;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.Tables;

namespace CynoRex.Services.DataBase.DBServices
{
    public partial class UserInfoDBServices : IUserInfoDBServices
    {

        /// <summary>
        /// Returns the outcome of the last row's insert or update, because res is overwritten on
        /// every pass; an earlier failure followed by a later success still yields true. A null or
        /// empty list returns false without touching the database.
        /// </summary>
        public async Task<bool> InsertPendingConnections(List<ObjPendingRequestConnectionsList> pendingConnectionsDetailsListSavetoDB, PCLStorage.IFolder FolderPath)
        {

            var res = false;
            if (pendingConnectionsDetailsListSavetoDB != null && pendingConnectionsDetailsListSavetoDB.Count > 0)
            {
                for (int i = 0; i < pendingConnectionsDetailsListSavetoDB.Count; i++)
                {

                    pendingconnections objpendingConnectionsListDetails = new pendingconnections();
                    // Numeric fields go through ToString then int.Parse, so each must render as
                    // integer text. A null field throws NullReferenceException and non-integer
                    // text throws FormatException; neither is caught here, so the call fails and
                    // rows already written in earlier passes stay in the table.
                    objpendingConnectionsListDetails.connectionid = int.Parse(pendingConnectionsDetailsListSavetoDB.ToList()[i].ConnectionId.ToString());
                    objpendingConnectionsListDetails.userId = int.Parse(pendingConnectionsDetailsListSavetoDB.ToList()[i].UserId.ToString());
                    objpendingConnectionsListDetails.connecteduserID = int.Parse(pendingConnectionsDetailsListSavetoDB.ToList()[i].ConnectedUserId.ToString());
                    objpendingConnectionsListDetails.connectionStatusname = pendingConnectionsDetailsListSavetoDB.ToList()[i].ConnectionStatusName.ToString();
                    objpendingConnectionsListDetails.connectionStatusid = int.Parse(pendingConnectionsDetailsListSavetoDB.ToList()[i].ConnectionStatusId.ToString());
                    objpendingConnectionsListDetails.titleID = int.Parse(pendingConnectionsDetailsListSavetoDB.ToList()[i].TitleId.ToString());
                    objpendingConnectionsListDetails.titlename = pendingConnectionsDetailsListSavetoDB.ToList()[i].TitleName.ToString();
                    objpendingConnectionsListDetails.firstname = pendingConnectionsDetailsListSavetoDB.ToList()[i].FirstName.ToString();
                    objpendingConnectionsListDetails.lastname = pendingConnectionsDetailsListSavetoDB.ToList()[i].LastName.ToString();
                    objpendingConnectionsListDetails.genderID = int.Parse(pendingConnectionsDetailsListSavetoDB.ToList()[i].GenderId.ToString());
                    objpendingConnectionsListDetails.gendername = pendingConnectionsDetailsListSavetoDB.ToList()[i].GenderName.ToString();
                    objpendingConnectionsListDetails.contactnumber = pendingConnectionsDetailsListSavetoDB.ToList()[i].ContactNumber.ToString();
                    objpendingConnectionsListDetails.age = int.Parse(pendingConnectionsDetailsListSavetoDB.ToList()[i].Age.ToString());
                    objpendingConnectionsListDetails.dob = pendingConnectionsDetailsListSavetoDB.ToList()[i].DOB.ToString();
                    objpendingConnectionsListDetails.emailId = pendingConnectionsDetailsListSavetoDB.ToList()[i].EmailId.ToString();
                    objpendingConnectionsListDetails.location = pendingConnectionsDetailsListSavetoDB.ToList()[i].Location.ToString();
                    // Only LanguageType is mapped from null to empty text; the other string fields
                    // call ToString directly and throw on null.
                    if (pendingConnectionsDetailsListSavetoDB.ToList()[i].LanguageType == null)
                    {
                        objpendingConnectionsListDetails.languageType = "";
                    }
                    else
                    {
                        objpendingConnectionsListDetails.languageType = pendingConnectionsDetailsListSavetoDB.ToList()[i].LanguageType.ToString();
                    }
                    try
                    {
                        // Saves the bytes under FolderPath with the "PendingConnections" tag and
                        // keeps the returned path in both path fields. Without bytes, both fields
                        // get the "res:uname_icon" resource reference. If saving throws, the catch
                        // discards the exception and both fields keep their default values.
                        if (pendingConnectionsDetailsListSavetoDB.ToList()[i].Thumbnailbytes != null)
                        {
                            var filePath = await PCLHsFileSystem.StoreThumbnailImagesFile_Bytes(FolderPath,
                                        pendingConnectionsDetailsListSavetoDB.ToList()[i].Thumbnailbytes,
                               "PendingConnections");
                            objpendingConnectionsListDetails.pendingsphotolocalfilepath = filePath;
                            objpendingConnectionsListDetails.thumbnail = filePath;
                        }
                        else
                        {

                            objpendingConnectionsListDetails.pendingsphotolocalfilepath = String.Format("res:uname_icon");
                            objpendingConnectionsListDetails.thumbnail = String.Format("res:uname_icon");

                        }
                    }
                    catch (Exception ex)
                    {
                        ex.ToString();
                    }

                    objpendingConnectionsListDetails.photopath = pendingConnectionsDetailsListSavetoDB.ToList()[i].PhotoPath.ToString();
                    objpendingConnectionsListDetails.CreatedDate = pendingConnectionsDetailsListSavetoDB.ToList()[i].CreatedDate.ToString();
                    objpendingConnectionsListDetails.LastupDatedDate = pendingConnectionsDetailsListSavetoDB.ToList()[i].LastupDatedDate.ToString();
                    objpendingConnectionsListDetails.refreshdatetime = pendingConnectionsDetailsListSavetoDB.ToList()[i].RefreshDateTime.ToString();
                    objpendingConnectionsListDetails.CreatedBy = int.Parse(pendingConnectionsDetailsListSavetoDB.ToList()[i].CreatedBy.ToString());
                    objpendingConnectionsListDetails.UpdatedBy = int.Parse(pendingConnectionsDetailsListSavetoDB.ToList()[i].UpdatedBy.ToString());
                    objpendingConnectionsListDetails.largeimgblobfilename = pendingConnectionsDetailsListSavetoDB.ToList()[i].LargeImgBlobURL.ToString();
                    // Builds a letter resource name only when thumbnail is exactly empty text, for
                    // example when the save returned an empty path. A first name of "Maya" gives
                    // "res:m". firstname is always non-null here because it came from ToString, so
                    // only the length check matters.
                    if (objpendingConnectionsListDetails.thumbnail == "" && objpendingConnectionsListDetails.firstname.Length > 0)
                    {
                        objpendingConnectionsListDetails.ImageUrl = String.Format("res:" + objpendingConnectionsListDetails.firstname.Substring(0, 1).ToLower());
                    }
                    objpendingConnectionsListDetails.CountryID = pendingConnectionsDetailsListSavetoDB.ToList()[i].CountryID;
                    objpendingConnectionsListDetails.ConnectedDate = pendingConnectionsDetailsListSavetoDB.ToList()[i].ConnectedDate.ToString();
                    objpendingConnectionsListDetails.ReminderCount = pendingConnectionsDetailsListSavetoDB.ToList()[i].ReminderCount;
                    objpendingConnectionsListDetails.CountryCode = pendingConnectionsDetailsListSavetoDB.ToList()[i].CountryCode.ToString();

                    try
                    {
                        // Empty or other text is copied as is. A null Sender throws on ToString
                        // inside this try, and the catch leaves the field at its default.
                        if ((pendingConnectionsDetailsListSavetoDB.ToList()[i].Sender).ToString() == "" || (pendingConnectionsDetailsListSavetoDB.ToList()[i].Sender).ToString() == null)
                        {
                            objpendingConnectionsListDetails.Sender = "";
                        }
                        else
                        {
                            objpendingConnectionsListDetails.Sender = pendingConnectionsDetailsListSavetoDB.ToList()[i].Sender.ToString();
                        }

                    }
                    catch (Exception ex)
                    {
                        ex.Message.ToString();
                    }

                    // Insert is tried first; any exception from it, such as one caused by a row
                    // that already exists, makes the same object go through Update instead.
                    try
                    {
                        ApiConstants._gbconnection.Insert(objpendingConnectionsListDetails);
                        res = true;

                    }
                    catch (Exception ex)
                    {
                        ex.Message.ToString();

                        try
                        {
                            ApiConstants._gbconnection.Update(objpendingConnectionsListDetails);
                            res = true;
                        }
                        catch (Exception Tx)
                        {
                            Tx.Message.ToString();
                            // Both writes failing marks only this row; a later row that succeeds
                            // sets res back to true.
                            res = false;
                        }
                    }

                }
            }

            return res;
        }

        #region "Get Single List from connection Group" 

        /// <summary>
        /// Returns what GetpendingconnectionsListDB reads; it runs synchronously inside the async
        /// signature.
        /// </summary>
        public async Task<List<pendingconnections>> getpendingconnectionsDetailsList()
        {
            var retResult = new List<pendingconnections>();
            retResult = GetpendingconnectionsListDB();
            return retResult;
        }

        /// <summary>
        /// Runs the same query as GetpendingconnectionsListDB. CreatedDate is stored as text, so
        /// the sort is by text and not by date: with a month-first format, "12/01/2020" sorts
        /// before "2/01/2020".
        /// </summary>
        public static List<pendingconnections> GetPendingconnectionsListSt()
        {
            var retResult = new List<pendingconnections>();
            retResult = (from x in ApiConstants._gbconnection.Table<pendingconnections>()
                         orderby x.CreatedDate
                         select x).ToList();

            return retResult;

        }
        #region " Get Single Macthing Records"  


        #region "Get mypendingconnections list from local db"

        /// <summary>
        /// Reads the full table in CreatedDate text order; this is the list that
        /// getpendingconnectionsDetailsList returns.
        /// </summary>
        public static List<pendingconnections> GetpendingconnectionsListDB()
        {
            var retResult = new List<pendingconnections>();
            retResult = (from x in ApiConstants._gbconnection.Table<pendingconnections>()
                         orderby x.CreatedDate
                         select x).ToList();

            return retResult;

        }
        #endregion



 

        /// <summary>
        /// Returns every row whose connectionid matches, then rewrites refreshdatetime through
        /// Utils.customDateFormatter on the returned objects only. Nothing is written back, so the
        /// stored value keeps its original format.
        /// </summary>
        public  List<pendingconnections> GetpendingconnectionsDetailsListID(int PConnectionID)
        {
            List<pendingconnections> data = new List<pendingconnections>();
            data = (from x in ApiConstants._gbconnection.Table<pendingconnections>()
                     where x.connectionid.Equals(PConnectionID)
                    select x).ToList();

            for (int i = 0; i < data.Count; i++)
            {
                data[i].refreshdatetime = Utils.customDateFormatter(data[i].refreshdatetime);
            }

            return data;
            
        }
          
        /// <summary>
        /// Static copy of the instance lookup above, so static callers such as
        /// getthreadlistfromPendingconnections can use it without an instance.
        /// </summary>
        public static List<pendingconnections> GetpendingconnectionsDetailsListIDstatic(int PConnectionID)
        {
            List<pendingconnections> data = new List<pendingconnections>();
            data = (from x in ApiConstants._gbconnection.Table<pendingconnections>()
                    where x.connectionid.Equals(PConnectionID)
                    select x).ToList();

            for (int i = 0; i < data.Count; i++)
            {
                data[i].refreshdatetime = Utils.customDateFormatter(data[i].refreshdatetime);
            }

            return data;

        }
        #endregion

        #endregion

        #region " Select from pendingconnections DB"

        /// <summary>
        /// Matches contactnumber by exact string equality, so a number stored with different
        /// spacing or prefix does not match.
        /// </summary>
        public static List<pendingconnections> SelectMypendingconnectionsbyPhoneNumber(string PhoneNumber
            )
        {
            var retResult = new List<pendingconnections>();
            retResult = (from x in ApiConstants._gbconnection.Table<pendingconnections>()
                         where x.contactnumber.Equals(PhoneNumber)
                         select x).ToList();

            return retResult;

        }

        #endregion

        /// <summary>
        /// The list is only checked for null and its contents are never read. The row deleted is
        /// the one whose connectionid equals ApiConstants.PendingID, so that id must be set before
        /// the call. An empty list still triggers the delete, and true is returned even when no row
        /// matched.
        /// </summary>
        public bool Deletepending(List<pendingconnections> userpendingconnectionslist)
        {
            var ConnectionID = ApiConstants.PendingID.ToString();

            var res = false;
            if (userpendingconnectionslist != null)
            {
                ApiConstants._gbconnection.Execute("delete from pendingconnections where connectionid = ?", ConnectionID);

                res = true;
            }

            return res;
        }

        /// <summary>
        /// Works like Deletepending, but on the myconnections table and keyed by
        /// ApiConstants.MyConnectedID. The passed list only decides whether the delete runs.
        /// </summary>
        public bool DeleteConnections(List<myconnections> myconnectionslist)
        {
            var ConnectionID = ApiConstants.MyConnectedID.ToString();

            var res = false;
            if (myconnectionslist != null)
            {
                ApiConstants._gbconnection.Execute("delete from myconnections where connectionid = ?", ConnectionID);

                res = true;
            }

            return res;
        }


        /// <summary>
        /// Uses only the first pending row for the id. When no row matches, indexing [0] throws
        /// ArgumentOutOfRangeException. The query selects threadid alone, so the other rnthread
        /// fields stay at their defaults. It keeps only threads with masked = 'Yes' created by that
        /// row's connecteduserID, passed as text.
        /// </summary>
        public static List<rnthread> getthreadlistfromPendingconnections(int PConnectionID)
        {
            var retResultpendingconnectionsdata = new List<pendingconnections>();
            retResultpendingconnectionsdata = GetpendingconnectionsDetailsListIDstatic(PConnectionID);


            var retResult = new List<rnthread>();

            var query = "SELECT threadid FROM rnthread WHERE masked = 'Yes' AND createdby = ?";

            retResult = ApiConstants._gbconnection.Query<rnthread>(query, retResultpendingconnectionsdata[0].connecteduserID.ToString()).ToList();

            return retResult;

        }

        /// <summary>
        /// Same lookup as the pending version, but it takes the first row returned by
        /// getmyconnectionsDetailsLists and throws in the same way when that list is empty.
        /// </summary>
        public static List<rnthread> getthreadlistfromMyconnections(int ConnectionID)
        {
            var retResultmyconnectionsdata = new List<myconnections>();
            retResultmyconnectionsdata = getmyconnectionsDetailsLists(ConnectionID);


            var retResult = new List<rnthread>();

            var query = "SELECT threadid FROM rnthread WHERE masked = 'Yes' AND createdby = ?";

            retResult = ApiConstants._gbconnection.Query<rnthread>(query, retResultmyconnectionsdata[0].connecteduserID.ToString()).ToList();

            return retResult;

        }
        
    }



}
