/*
 * Reads the mutualconnections and myconnections tables through the shared connection
 * ApiConstants._gbconnection, and fills myconnections from a list of ObjConnectionsList items
 * received from the server. Some reads run a fixed SQL select sorted by connectionStatusid
 * ascending and then LastupDatedDate descending. Others filter a table by user ids with LINQ and
 * return rows in table order. InsertMyConnectionsV1 does the writing: it skips some statuses,
 * copies each remaining item field by field and stores thumbnail bytes as a file under the given
 * folder, keeping the file's path. It then inserts the row, or updates it when the insert throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CynoRex.Models.WebApiModelAsync;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.Tables;
using PCLStorage;

namespace CynoRex.Services.DataBase.DBServices
{
    public partial class UserInfoDBServices :IUserInfoDBServices
    {
        #region Mutualconnections

        #region
        /// <summary>
        /// Returns all rows of mutualconnections. They are sorted by connectionStatusid ascending
        /// and, within one status, by LastupDatedDate descending, because desc applies only to the
        /// second key.
        /// </summary>
        public async Task<List<mutualconnections>> getmutualconnectionsDetailsList(int uid)
        {
            string actionURL = string.Format("select * from mutualconnections order by connectionStatusid , LastupDatedDate desc");
            List<mutualconnections> data = new List<mutualconnections>();
            // The method has no await, so the query runs on the caller's thread and the returned
            // task is already complete.
            var ObjData = ApiConstants._gbconnection.Query<mutualconnections>(actionURL);
            return ObjData.ToList();
        }
        #endregion

        #region
        public static List<mutualconnections> GetMutualConnectionsListDb(int uid, int connectionuserid)
        {
            List<mutualconnections> data = new List<mutualconnections>();

            var ObjData = ApiConstants._gbconnection.Query<mutualconnections>("select * from mutualconnections order by connectionStatusid , LastupDatedDate desc");

            // Both conditions must hold: UserId equals uid and ConnectedUserId equals
            // connectionuserid. The result has no explicit ordering and is an empty list when
            // nothing matches.
            var ObjDataNew = ApiConstants._gbconnection.Table<mutualconnections>().Where(x => x.UserId.Equals(uid) && x.ConnectedUserId == connectionuserid);
            return ObjDataNew.ToList();
        }
        #endregion

        #region
        public static List<mutualconnections> GetMutualConnProfileDb(int mutualconuserid)
        {
            List<mutualconnections> mutualconnectionslist = new List<mutualconnections>();
            // Filters on MutualConnectedUserID alone, so one id can return several rows, one for
            // each row that names it, or an empty list.
            var ObjDataNew = ApiConstants._gbconnection.Table<mutualconnections>().Where(x => x.MutualConnectedUserID.Equals(mutualconuserid));
            return ObjDataNew.ToList();
        }
        #endregion

        #region
        /// <summary>
        /// Returns true only if the last item that reached the insert step was stored by either
        /// Insert or Update. A null list, an empty list, or a list whose items are all skipped
        /// returns false.
        /// </summary>
        public static async Task<bool> InsertMyConnectionsV1(List<ObjConnectionsList> MyConnectionsDetailsListSavetoDB, IFolder FolderPath)
        {
            bool retval = false;
            // A null list and an empty list both write nothing and leave retval false.
            if (MyConnectionsDetailsListSavetoDB != null)
            {
                if (MyConnectionsDetailsListSavetoDB.Count > 0)
                {
                    for (int i = 0; i < MyConnectionsDetailsListSavetoDB.Count; i++)
                    {
                        myconnections ObjMyConnectionsListDetails = new myconnections();
                        // Items with ConnectionStatusId 5 are skipped. So are items with status 7
                        // whose Sender is exactly "Yes". A status 7 item with any other Sender,
                        // including null, is saved.
                        if (MyConnectionsDetailsListSavetoDB[i].ConnectionStatusId != 5)
                        {
                            if(MyConnectionsDetailsListSavetoDB[i].ConnectionStatusId == 7 && MyConnectionsDetailsListSavetoDB[i].Sender == "Yes")
                            {

                            }
                            else { 
                            // These int.Parse(...ToString()) conversions sit outside any try
                            // block, so an exception from one of them leaves the method. Rows
                            // saved for earlier items stay in the table.
                            ObjMyConnectionsListDetails.connectionid = int.Parse(MyConnectionsDetailsListSavetoDB.ToList()[i].ConnectionId.ToString());
                            // A null Sender is stored as an empty string, so the saved row never
                            // carries null here.
                            if (MyConnectionsDetailsListSavetoDB.ToList()[i].Sender == null)
                            {
                                ObjMyConnectionsListDetails.Issender = "";
                            }
                            else
                            {
                                ObjMyConnectionsListDetails.Issender = (MyConnectionsDetailsListSavetoDB.ToList()[i].Sender).ToString();
                            }
                            ObjMyConnectionsListDetails.userId = int.Parse( MyConnectionsDetailsListSavetoDB.ToList()[i].UserId.ToString());
                            ObjMyConnectionsListDetails.connecteduserID = int.Parse(MyConnectionsDetailsListSavetoDB.ToList()[i].ConnectedUserId.ToString());
                            // The string fields are read with Convert.ToString, so a null value
                            // from the server does not throw. Only Sender and CountryCode are
                            // checked for null.
                            ObjMyConnectionsListDetails.connectionStatusname = Convert.ToString(MyConnectionsDetailsListSavetoDB.ToList()[i].ConnectionStatusName);
                            // ConnectionStatusId reaching this line is never 5, and is 7 only for
                            // items whose Sender is not "Yes".
                            ObjMyConnectionsListDetails.connectionStatusid = int.Parse(MyConnectionsDetailsListSavetoDB.ToList()[i].ConnectionStatusId.ToString());
                            ObjMyConnectionsListDetails.titleID = int.Parse(MyConnectionsDetailsListSavetoDB.ToList()[i].TitleId.ToString());
                            ObjMyConnectionsListDetails.titlename = Convert.ToString(MyConnectionsDetailsListSavetoDB.ToList()[i].TitleName);
                            ObjMyConnectionsListDetails.firstname = Convert.ToString(MyConnectionsDetailsListSavetoDB.ToList()[i].FirstName);
                            ObjMyConnectionsListDetails.lastname = Convert.ToString(MyConnectionsDetailsListSavetoDB.ToList()[i].LastName);
                            ObjMyConnectionsListDetails.genderID = int.Parse(MyConnectionsDetailsListSavetoDB.ToList()[i].GenderId.ToString());
                            ObjMyConnectionsListDetails.gendername = Convert.ToString(MyConnectionsDetailsListSavetoDB.ToList()[i].GenderName);
                            ObjMyConnectionsListDetails.contactnumber = Convert.ToString(MyConnectionsDetailsListSavetoDB.ToList()[i].ContactNumber);
                            ObjMyConnectionsListDetails.age = int.Parse(MyConnectionsDetailsListSavetoDB.ToList()[i].Age.ToString());
                            ObjMyConnectionsListDetails.dob = Convert.ToString(MyConnectionsDetailsListSavetoDB.ToList()[i].DOB);
                            ObjMyConnectionsListDetails.emailId = Convert.ToString(MyConnectionsDetailsListSavetoDB.ToList()[i].EmailId);
                            ObjMyConnectionsListDetails.location = Convert.ToString(MyConnectionsDetailsListSavetoDB.ToList()[i].Location);
                            try
                            {
                                // The file is written only when bytes are present. Otherwise both
                                // image fields get a fixed resource text instead of a file path.
                                if (MyConnectionsDetailsListSavetoDB.ToList()[i].Thumbnailbytes != null)
                                {
                                    // The helper receives FolderPath, the bytes and the text
                                    // Myconections. The local path it returns goes into both
                                    // Conectionphotobytelocalfilepath and thumbnail.
                                    var LocalFilePath = await PCLHsFileSystem.StoreThumbnailImagesFile_Bytes(FolderPath, MyConnectionsDetailsListSavetoDB.ToList()[i].Thumbnailbytes, "Myconections");
                                    ObjMyConnectionsListDetails.Conectionphotobytelocalfilepath = LocalFilePath;
                                    ObjMyConnectionsListDetails.thumbnail = LocalFilePath;
                                }
                                else
                                {
                                    // Both fields get the same text res:uname_icon, so readers of
                                    // either field see the same value for items without a photo.
                                    ObjMyConnectionsListDetails.Conectionphotobytelocalfilepath = string.Format("res:uname_icon"); ;
                                    ObjMyConnectionsListDetails.thumbnail = string.Format("res:uname_icon"); 
                                }
                            }
                            catch (Exception photopathexe)
                            {
                                // If storing the file throws, the error is dropped. The row is
                                // still built and saved, without either image field set by this
                                // step.
                                photopathexe.ToString();
                            }
                            ObjMyConnectionsListDetails.largeimgblobfilename = Convert.ToString(MyConnectionsDetailsListSavetoDB.ToList()[i].LargeImgBlobURL);
                            ObjMyConnectionsListDetails.photopath = Convert.ToString(MyConnectionsDetailsListSavetoDB.ToList()[i].PhotoPath);
                            ObjMyConnectionsListDetails.CreatedDate = Convert.ToString(MyConnectionsDetailsListSavetoDB.ToList()[i].CreatedDate);
                            ObjMyConnectionsListDetails.LastupDatedDate = Convert.ToString(MyConnectionsDetailsListSavetoDB.ToList()[i].LastupDatedDate);
                            ObjMyConnectionsListDetails.refreshdatetime = Convert.ToString(MyConnectionsDetailsListSavetoDB.ToList()[i].RefreshDateTime);
                            ObjMyConnectionsListDetails.CreatedBy = int.Parse(MyConnectionsDetailsListSavetoDB.ToList()[i].CreatedBy.ToString());
                            ObjMyConnectionsListDetails.UpdatedBy = int.Parse(MyConnectionsDetailsListSavetoDB.ToList()[i].UpdatedBy.ToString());
                            // CountryID and ReminderCount are copied as they are, with no parsing.
                            ObjMyConnectionsListDetails.CountryID = MyConnectionsDetailsListSavetoDB.ToList()[i].CountryID;
                            ObjMyConnectionsListDetails.ConnectedDate = Convert.ToString(MyConnectionsDetailsListSavetoDB.ToList()[i].ConnectedDate);
                            ObjMyConnectionsListDetails.ReminderCount = MyConnectionsDetailsListSavetoDB.ToList()[i].ReminderCount;
                            try
                            {
                                // A null CountryCode and an empty one both end up stored as an
                                // empty string.
                                if (MyConnectionsDetailsListSavetoDB.ToList()[i].CountryCode == null || MyConnectionsDetailsListSavetoDB.ToList()[i].CountryCode == "")
                                {
                                    MyConnectionsDetailsListSavetoDB.ToList()[i].CountryCode = "";
                                    ObjMyConnectionsListDetails.CountryCode = "";
                                }
                                else
                                {
                                    ObjMyConnectionsListDetails.CountryCode = (MyConnectionsDetailsListSavetoDB.ToList()[i].CountryCode).ToString();
                                }
                            }
                            catch (Exception CountryCodExp)
                            {
                                CountryCodExp.Message.ToString();
                            }
                            try
                            {
                                // Insert is tried first. If it throws for any reason, Update
                                // writes the same values over the stored row, so a repeated call
                                // for the same item can still succeed.
                                ApiConstants._gbconnection.Insert(ObjMyConnectionsListDetails);
                                retval = true;
                            }
                            catch (Exception exe)
                            {
                                exe.Message.ToString();
                                // Cleared before the Update attempt, so a failing Insert followed
                                // by a successful Update still ends with true.
                                retval = false;
                                try
                                {
                                    ApiConstants._gbconnection.Update(ObjMyConnectionsListDetails);
                                    retval = true;
                                }
                                catch (Exception ex)
                                {
                                    ex.Message.ToString();
                                    retval = false;
                                }
                            }
                           }
                        }



                    }
                }
            }
            // retval is overwritten for each saved item. If A is saved and B is skipped, the
            // result is true. If A is saved and B fails both Insert and Update, the result is
            // false.
            return retval;
        }
        #endregion

        #endregion

        #region
        /// <summary>
        /// Same query and ordering as GetconnectionsDetailsListDbs. The method has no await, so the
        /// returned task is already complete.
        /// </summary>
        public async Task<List<myconnections>> getmyconnectionsDetailsList()
        {
            // InsertMyConnectionsV1 stores LastupDatedDate as text, so the descending sort
            // compares strings character by character, not as dates.
            string actionURL = string.Format("select * from myconnections order by connectionStatusid , LastupDatedDate desc");
            List<myconnections> data = new List<myconnections>();
            var ObjData = ApiConstants._gbconnection.Query<myconnections>(actionURL);
            return ObjData.ToList();
        }
        #endregion

        #region
        /// <summary>
        /// Static counterpart of getmyconnectionsDetailsList with the same query and ordering. It
        /// can be called without an instance and returns the list directly.
        /// </summary>
        public static List<myconnections> GetconnectionsDetailsListDbs()
        {
            string actionURL = string.Format("select * from myconnections order by connectionStatusid , LastupDatedDate desc");
            List<myconnections> data = new List<myconnections>();
            var ObjData = ApiConstants._gbconnection.Query<myconnections>(actionURL);
            // The list is built fresh on each call, so changing it does not touch the table until
            // something is written back through the connection.
            return ObjData.ToList();
        }
        #endregion

    }
}
