/*
 * Copies connection and mutual-connection lists received from the web API into two local database
 * tables, one row per item. Each method walks its list by index, skips items whose
 * ConnectionStatusId is 5, and converts the item's fields into a table object. It writes any
 * thumbnail bytes to a file under the given folder and records that file's path. It then saves the
 * row through the shared ApiConstants._gbconnection, trying Update when Insert throws. Rows are
 * saved one at a time, with no transaction around the loop.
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
	public partial class UserInfoDBServices : IUserInfoDBServices
	{
		/// <summary>
		/// Maps each contact from the server into a myconnections row and saves it to the local
		/// database, storing thumbnails under FolderPath. The text fields are read with
		/// Convert.ToString, so a null one is stored as null. A failed int.Parse throws here,
		/// outside every try block. That ends the whole call, and rows saved before it stay saved.
		/// </summary>
		public async Task<bool> InsertMyConnections(List<ObjConnectionsList> MyConnectionsDetailsListSavetoDB, IFolder FolderPath)
		{
			// Each row that is not skipped overwrites this flag, so the result reflects only the
			// last such row. For example, if row A saves and row B fails both Insert and Update,
			// the result is false. A null list, an empty list, or a list where every item has
			// status 5 also returns false.
			var isinserted = false;
			if (MyConnectionsDetailsListSavetoDB != null && MyConnectionsDetailsListSavetoDB.Count > 0)
			{
				for (int j = 0; j < MyConnectionsDetailsListSavetoDB.Count; j++)
				{
					myconnections ObjMyConnectionsListDetails = new myconnections();

					// An item with status 5 gets no row and no thumbnail file, and it leaves
					// isinserted unchanged.
					if (MyConnectionsDetailsListSavetoDB[j].ConnectionStatusId != 5)
					{
						// Each ToList() call builds a new list over the same item objects, so [j]
						// reads the same item as the loop index. The int is parsed from its text
						// form: 42 becomes "42" and then 42.
						ObjMyConnectionsListDetails.connectionid = int.Parse(MyConnectionsDetailsListSavetoDB.ToList()[j].ConnectionId.ToString());
						// A null Sender is stored as an empty string, unlike the Convert.ToString
						// fields below.
						if (MyConnectionsDetailsListSavetoDB.ToList()[j].Sender == null)
							ObjMyConnectionsListDetails.Issender = "";
						else
							ObjMyConnectionsListDetails.Issender = MyConnectionsDetailsListSavetoDB.ToList()[j].Sender.ToString();
						ObjMyConnectionsListDetails.userId = int.Parse(MyConnectionsDetailsListSavetoDB.ToList()[j].UserId.ToString());
						ObjMyConnectionsListDetails.connecteduserID = int.Parse(MyConnectionsDetailsListSavetoDB.ToList()[j].ConnectedUserId.ToString());
						ObjMyConnectionsListDetails.connectionStatusname = Convert.ToString(MyConnectionsDetailsListSavetoDB.ToList()[j].ConnectionStatusName);
						ObjMyConnectionsListDetails.connectionStatusid = int.Parse(MyConnectionsDetailsListSavetoDB.ToList()[j].ConnectionStatusId.ToString());
						ObjMyConnectionsListDetails.titleID = int.Parse(MyConnectionsDetailsListSavetoDB.ToList()[j].TitleId.ToString());
						ObjMyConnectionsListDetails.titlename = Convert.ToString(MyConnectionsDetailsListSavetoDB.ToList()[j].TitleName);
						ObjMyConnectionsListDetails.firstname = Convert.ToString(MyConnectionsDetailsListSavetoDB.ToList()[j].FirstName);
						ObjMyConnectionsListDetails.lastname = Convert.ToString(MyConnectionsDetailsListSavetoDB.ToList()[j].LastName);
						ObjMyConnectionsListDetails.genderID = int.Parse(MyConnectionsDetailsListSavetoDB.ToList()[j].GenderId.ToString());
						ObjMyConnectionsListDetails.gendername = Convert.ToString(MyConnectionsDetailsListSavetoDB.ToList()[j].GenderName);
						ObjMyConnectionsListDetails.contactnumber = Convert.ToString(MyConnectionsDetailsListSavetoDB.ToList()[j].ContactNumber);
						ObjMyConnectionsListDetails.age = int.Parse(MyConnectionsDetailsListSavetoDB.ToList()[j].Age.ToString());
						ObjMyConnectionsListDetails.dob = Convert.ToString(MyConnectionsDetailsListSavetoDB.ToList()[j].DOB);
						ObjMyConnectionsListDetails.emailId = Convert.ToString(MyConnectionsDetailsListSavetoDB.ToList()[j].EmailId);
						ObjMyConnectionsListDetails.location = Convert.ToString(MyConnectionsDetailsListSavetoDB.ToList()[j].Location);
						ObjMyConnectionsListDetails.IsDeleted = MyConnectionsDetailsListSavetoDB.ToList()[j].IsDeleted;
						ObjMyConnectionsListDetails.MutualConnectedUserID = MyConnectionsDetailsListSavetoDB.ToList()[j].MutualConnectedUserID;
						try
						{
							// If writing the file throws, the catch discards the error and both
							// path fields stay unset. The row is still saved below.
							if (MyConnectionsDetailsListSavetoDB.ToList()[j].Thumbnailbytes != null)
							{
								string docFilename = await PCLHsFileSystem.StoreThumbnailImagesFile_Bytes(FolderPath, MyConnectionsDetailsListSavetoDB.ToList()[j].Thumbnailbytes, "Myconections");
								ObjMyConnectionsListDetails.Conectionphotobytelocalfilepath = docFilename;
								ObjMyConnectionsListDetails.thumbnail = docFilename;

							}
							else
							{

								// When there are no bytes, both path fields get the placeholder
								// "res:uname_icon". string.Format with no arguments returns that
								// text unchanged.
								ObjMyConnectionsListDetails.Conectionphotobytelocalfilepath = string.Format("res:uname_icon");
								ObjMyConnectionsListDetails.thumbnail = string.Format("res:uname_icon");


							}
						}
						catch (Exception ex)
						{
							ex.ToString();
						}


						ObjMyConnectionsListDetails.photopath = Convert.ToString(MyConnectionsDetailsListSavetoDB.ToList()[j].PhotoPath);
						ObjMyConnectionsListDetails.CreatedDate = Convert.ToString(MyConnectionsDetailsListSavetoDB.ToList()[j].CreatedDate);
						ObjMyConnectionsListDetails.LastupDatedDate = Convert.ToString(MyConnectionsDetailsListSavetoDB.ToList()[j].LastupDatedDate);
						ObjMyConnectionsListDetails.refreshdatetime = Convert.ToString(MyConnectionsDetailsListSavetoDB.ToList()[j].RefreshDateTime);
						ObjMyConnectionsListDetails.CreatedBy = int.Parse(MyConnectionsDetailsListSavetoDB.ToList()[j].CreatedBy.ToString());
						ObjMyConnectionsListDetails.UpdatedBy = int.Parse(MyConnectionsDetailsListSavetoDB.ToList()[j].UpdatedBy.ToString());
						ObjMyConnectionsListDetails.largeimgblobfilename = Convert.ToString(MyConnectionsDetailsListSavetoDB.ToList()[j].LargeImgBlobURL);
						ObjMyConnectionsListDetails.CountryID = MyConnectionsDetailsListSavetoDB.ToList()[j].CountryID;
						ObjMyConnectionsListDetails.ConnectedDate = Convert.ToString(MyConnectionsDetailsListSavetoDB.ToList()[j].ConnectedDate);
						ObjMyConnectionsListDetails.ReminderCount = MyConnectionsDetailsListSavetoDB.ToList()[j].ReminderCount;
						try
						{
							// A null or empty CountryCode is stored as "" on the row.
							if (MyConnectionsDetailsListSavetoDB.ToList()[j].CountryCode == null || MyConnectionsDetailsListSavetoDB.ToList()[j].CountryCode == "")
							{
								// The indexer assignment compiles, so the item is a class
								// instance. This line therefore also sets the caller's own item's
								// CountryCode to "".
								MyConnectionsDetailsListSavetoDB.ToList()[j].CountryCode = "";
								ObjMyConnectionsListDetails.CountryCode = "";
							}
							else
								ObjMyConnectionsListDetails.CountryCode = MyConnectionsDetailsListSavetoDB.ToList()[j].CountryCode.ToString();

						}
						catch (Exception ex)
						{
							ex.Message.ToString();
						}


						// Insert is tried first, and a throw from it falls through to Update with
						// the same object. Only when both throw is this row counted as not saved.
						// Rows saved earlier stay in the table either way.
						try
						{
							ApiConstants._gbconnection.Insert(ObjMyConnectionsListDetails);
							isinserted = true;

						}
						catch (Exception ex)
						{
							ex.Message.ToString();
							try
							{
								ApiConstants._gbconnection.Update(ObjMyConnectionsListDetails);
								isinserted = true;
							}
							catch (Exception exx)
							{
								exx.Message.ToString();
								isinserted = false;

							}
						}
					}

				}
			}

			return isinserted;
		}

		/// <summary>
		/// Builds mutualconnections rows in the same way as InsertMyConnections and stores
		/// thumbnails under the "Mutualsimgs" name. Most text fields here are read with .ToString()
		/// rather than Convert.ToString, so a null one throws NullReferenceException outside every
		/// try block. That ends the call with earlier rows already saved. A failed int.Parse ends
		/// it the same way.
		/// </summary>
		public async Task<bool> InsertMutualConnections(List<ObjMutualFriendsList> MutualDetailsListSavetoDB, IFolder FolderPath)
		{
			// As in InsertMyConnections, the result reflects only the last row that was not
			// skipped. A null list, an empty list, or a list where every item has status 5 returns
			// false.
			var isinserted = false;
			if (MutualDetailsListSavetoDB != null && MutualDetailsListSavetoDB.Count > 0)
			{
				for (int j = 0; j < MutualDetailsListSavetoDB.Count; j++)
				{
					mutualconnections ObjmutualsListDetails = new mutualconnections();

					// Items with status 5 are skipped entirely, with no row and no file.
					if (MutualDetailsListSavetoDB[j].ConnectionStatusId != 5)
					{
						// For example, a ConnectionId of 7 is written as "7" and then parsed back
						// to 7.
						ObjmutualsListDetails.ConnectionId = int.Parse(MutualDetailsListSavetoDB.ToList()[j].ConnectionId.ToString());
						// A null Sender becomes an empty string. This is the only text field here
						// that is checked for null before conversion.
						if (MutualDetailsListSavetoDB.ToList()[j].Sender == null)
							ObjmutualsListDetails.Sender = "";
						else
							ObjmutualsListDetails.Sender = MutualDetailsListSavetoDB.ToList()[j].Sender.ToString();
						ObjmutualsListDetails.UserId = int.Parse(MutualDetailsListSavetoDB.ToList()[j].UserId.ToString());
						ObjmutualsListDetails.ConnectedUserId = int.Parse(MutualDetailsListSavetoDB.ToList()[j].ConnectedUserId.ToString());
						// A null ConnectionStatusName throws here and ends the method, where
						// InsertMyConnections would store null.
						ObjmutualsListDetails.ConnectionStatusName = MutualDetailsListSavetoDB.ToList()[j].ConnectionStatusName.ToString();
						ObjmutualsListDetails.ConnectionStatusId = int.Parse(MutualDetailsListSavetoDB.ToList()[j].ConnectionStatusId.ToString());
						ObjmutualsListDetails.TitleId = int.Parse(MutualDetailsListSavetoDB.ToList()[j].TitleId.ToString());
						ObjmutualsListDetails.TitleName = MutualDetailsListSavetoDB.ToList()[j].TitleName.ToString();
						ObjmutualsListDetails.FirstName = MutualDetailsListSavetoDB.ToList()[j].FirstName.ToString();
						ObjmutualsListDetails.LastName = MutualDetailsListSavetoDB.ToList()[j].LastName.ToString();
						ObjmutualsListDetails.GenderId = int.Parse(MutualDetailsListSavetoDB.ToList()[j].GenderId.ToString());
						ObjmutualsListDetails.GenderName = MutualDetailsListSavetoDB.ToList()[j].GenderName.ToString();
						ObjmutualsListDetails.ContactNumber = MutualDetailsListSavetoDB.ToList()[j].ContactNumber.ToString();
						ObjmutualsListDetails.Age = int.Parse(MutualDetailsListSavetoDB.ToList()[j].Age.ToString());
						ObjmutualsListDetails.DOB = MutualDetailsListSavetoDB.ToList()[j].DOB.ToString();
						ObjmutualsListDetails.EmailId = MutualDetailsListSavetoDB.ToList()[j].EmailId.ToString();
						ObjmutualsListDetails.Location = MutualDetailsListSavetoDB.ToList()[j].Location.ToString();
						// MutualConnectedUserID is copied as it stands, with no conversion.
						ObjmutualsListDetails.MutualConnectedUserID = MutualDetailsListSavetoDB.ToList()[j].MutualConnectedUserID;
						try
						{
							// Only mutualphotolocalfilepath receives the stored file name. This
							// table has no thumbnail field set here.
							if (MutualDetailsListSavetoDB.ToList()[j].Thumbnailbytes != null)
							{
								string docFilename = await PCLHsFileSystem.StoreThumbnailImagesFile_Bytes(FolderPath, MutualDetailsListSavetoDB.ToList()[j].Thumbnailbytes, "Mutualsimgs");
								ObjmutualsListDetails.mutualphotolocalfilepath = docFilename;

							}
							else
							{

								// When there are no thumbnail bytes, the path gets the same
								// "res:uname_icon" placeholder the other method uses.
								ObjmutualsListDetails.mutualphotolocalfilepath = string.Format("res:uname_icon");

							}
						}
						catch (Exception ex)
						{
							ex.ToString();
						}


						// These calls also throw on null, for example a missing PhotoPath or
						// LargeImgBlobURL, and the throw ends the whole call.
						ObjmutualsListDetails.PhotoPath = MutualDetailsListSavetoDB.ToList()[j].PhotoPath.ToString();
						ObjmutualsListDetails.CreatedDate = MutualDetailsListSavetoDB.ToList()[j].CreatedDate.ToString();
						ObjmutualsListDetails.LastupDatedDate = MutualDetailsListSavetoDB.ToList()[j].LastupDatedDate.ToString();
						ObjmutualsListDetails.RefreshDateTime = MutualDetailsListSavetoDB.ToList()[j].RefreshDateTime.ToString();
						ObjmutualsListDetails.CreatedBy = int.Parse(MutualDetailsListSavetoDB.ToList()[j].CreatedBy.ToString());
						ObjmutualsListDetails.UpdatedBy = int.Parse(MutualDetailsListSavetoDB.ToList()[j].UpdatedBy.ToString());
						ObjmutualsListDetails.LargeImgBlobURL = MutualDetailsListSavetoDB.ToList()[j].LargeImgBlobURL.ToString();
						ObjmutualsListDetails.CountryID = MutualDetailsListSavetoDB.ToList()[j].CountryID;
						ObjmutualsListDetails.ConnectedDate = MutualDetailsListSavetoDB.ToList()[j].ConnectedDate.ToString();
						ObjmutualsListDetails.ReminderCount = MutualDetailsListSavetoDB.ToList()[j].ReminderCount;
						try
						{
							// A null or empty CountryCode becomes "" on the row and also on the
							// caller's item.
							if (MutualDetailsListSavetoDB.ToList()[j].CountryCode == null || MutualDetailsListSavetoDB.ToList()[j].CountryCode == "")
							{
								MutualDetailsListSavetoDB.ToList()[j].CountryCode = "";
								ObjmutualsListDetails.CountryCode = "";
							}
							else
								ObjmutualsListDetails.CountryCode = MutualDetailsListSavetoDB.ToList()[j].CountryCode.ToString();

						}
						catch (Exception ex)
						{
							ex.Message.ToString();
						}
						// Insert is tried first, then Update with the same object if Insert
						// throws. Only when both throw is isinserted set to false.
						try
						{
							ApiConstants._gbconnection.Insert(ObjmutualsListDetails);
							isinserted = true;

						}
						catch (Exception ex)
						{
							ex.Message.ToString();
							try
							{
								ApiConstants._gbconnection.Update(ObjmutualsListDetails);
								isinserted = true;
							}
							catch (Exception exx)
							{
								exx.Message.ToString();
								isinserted = false;

							}
						}
					}

				}
			}

			// The value returned comes from the last processed row, not from every row.
			return isinserted;
		}
	}
}
