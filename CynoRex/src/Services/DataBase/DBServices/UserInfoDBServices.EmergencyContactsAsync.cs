/*
 * Copies user records that come back from the web API into local SQLite tables through the shared
 * static connection ApiConstants._gbconnection. The insert methods walk their input list by index,
 * build a new table row for each item, and clean some fields on the way (names have whitespace
 * collapsed, some null strings become empty, country code and number are joined). Each row is
 * inserted on its own, and a failed insert is swallowed so the loop moves on. Verified-user rows
 * also save a thumbnail image to a file first, and SelectUserDetails reads those rows back by
 * mobile number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CynoRex.Models.WebApiModelAsync;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.Tables;
using CynoRex.PCLUtils;
using System.Text.RegularExpressions;
using SQLite;
using PCLStorage;

namespace CynoRex.Services.DataBase.DBServices
{
	public partial class UserInfoDBServices :IUserInfoDBServices
	{
		/// <summary>
		/// Inserts with Insert, not InsertOrReplace, so whether saving an existing contact id again
		/// fails depends on the table's key. A null or empty list returns false and touches
		/// nothing.
		/// </summary>
		public bool InsertUserEmergencyContactDetailsforAsync(List<ObjEmergencyContactDetail> UserEmergencyContactDetailsListSavetoDB)
		{
			// Each row overwrites this flag, so the result reports only the last row. For three
			// rows where the second fails and the third succeeds, it returns true.
			bool inBool = false;
			if (UserEmergencyContactDetailsListSavetoDB != null && UserEmergencyContactDetailsListSavetoDB.Count > 0)
			{
				for (int i = 0; i < UserEmergencyContactDetailsListSavetoDB.Count; i++)
				{
					useremergencycontactdetails objuseremergencycontactdetails = new useremergencycontactdetails();
					// Ids go through ToString and then Int32.Parse outside any try. A value that
					// is not a valid int throws out of the method, and the rows before it stay
					// inserted.
					objuseremergencycontactdetails.userid = Int32.Parse(UserEmergencyContactDetailsListSavetoDB.ToList()[i].UserID.ToString());
					objuseremergencycontactdetails.emergencycontactid = Int32.Parse(UserEmergencyContactDetailsListSavetoDB.ToList()[i].EmergencyContactId.ToString());
					try
					{
						// Collapses each run of whitespace to one space, so "Ann  \t Lee" becomes
						// "Ann Lee". A null name throws on ToString, and the catch stores an empty
						// string instead.
						objuseremergencycontactdetails.contactname = Regex.Replace((UserEmergencyContactDetailsListSavetoDB.ToList()[i].ContactName).ToString(), @"\s+", " ");
					}
					catch(Exception ex)
					{
						(ex.Message).ToString();
						objuseremergencycontactdetails.contactname = (UserEmergencyContactDetailsListSavetoDB.ToList()[i].ContactName ?? "").ToString();
					}
					objuseremergencycontactdetails.relationid= Int32.Parse(UserEmergencyContactDetailsListSavetoDB.ToList()[i].RelationID.ToString());
					// Unlike the name, these three fields have no null guard, so a null in any of
					// them throws out of the method.
					objuseremergencycontactdetails.contactnumber = (UserEmergencyContactDetailsListSavetoDB.ToList()[i].ContactNumber).ToString();
					objuseremergencycontactdetails.relationtypename = (UserEmergencyContactDetailsListSavetoDB.ToList()[i].RelationTypeName).ToString();
					objuseremergencycontactdetails.refreshdatetime = (UserEmergencyContactDetailsListSavetoDB.ToList()[i].RefreshDateTime).ToString();
					if (UserEmergencyContactDetailsListSavetoDB.ToList()[i].RelationName == null)
					{
						objuseremergencycontactdetails.relationname = "";
					}
					else
					{
						objuseremergencycontactdetails.relationname = UserEmergencyContactDetailsListSavetoDB.ToList()[i].RelationName.ToString();
					}
					objuseremergencycontactdetails.CountryID = UserEmergencyContactDetailsListSavetoDB.ToList()[i].CountryID;
					try
					{
						// Null and empty both become "", so MobileNumber below never starts with a
						// null prefix.
						if (UserEmergencyContactDetailsListSavetoDB.ToList()[i].CountryCode == null || UserEmergencyContactDetailsListSavetoDB.ToList()[i].CountryCode == "")
						{
							objuseremergencycontactdetails.CountryCode = "";
						}
						else 
						{
							objuseremergencycontactdetails.CountryCode = (UserEmergencyContactDetailsListSavetoDB.ToList()[i].CountryCode).ToString();
						}
					}
					catch(Exception ex)
					{
						(ex.Message).ToString();
					}
					// Joins the parts with no separator, so code "+91" and number "9876543210"
					// give "+919876543210". With no code, MobileNumber equals contactnumber.
					objuseremergencycontactdetails.MobileNumber =  objuseremergencycontactdetails.CountryCode + objuseremergencycontactdetails.contactnumber;
					try
					{
						// Any exception here, including one from a connection that is not set up,
						// is caught and only turns the flag false for this row.
						ApiConstants._gbconnection.Insert(objuseremergencycontactdetails);
						inBool = true;
					}
					catch (Exception)
					{
						inBool = false;
					}
				}
			}
			return inBool;
		}

		/// <summary>
		/// Maps and inserts the same way as InsertUserEmergencyContactDetailsforAsync, but is
		/// static. The body has no await, so all work runs synchronously and the returned task is
		/// already complete.
		/// </summary>
		public static async Task<bool> InsertUserEmergencyDetailsAsync(List<ObjEmergencyContactDetail> UserEmergencyContactDetailsListSavetoDB)
		{
			bool inBool = false;
			if (UserEmergencyContactDetailsListSavetoDB != null && UserEmergencyContactDetailsListSavetoDB.Count > 0)
			{
				for (int i = 0; i < UserEmergencyContactDetailsListSavetoDB.Count; i++)
				{
					useremergencycontactdetails objuseremergencycontactdetails = new useremergencycontactdetails();
					objuseremergencycontactdetails.userid = Int32.Parse(UserEmergencyContactDetailsListSavetoDB.ToList()[i].UserID.ToString());
					objuseremergencycontactdetails.emergencycontactid = Int32.Parse(UserEmergencyContactDetailsListSavetoDB.ToList()[i].EmergencyContactId.ToString());
					try
					{
						objuseremergencycontactdetails.contactname = Regex.Replace((UserEmergencyContactDetailsListSavetoDB.ToList()[i].ContactName).ToString(), @"\s+", " ");
					}
					catch(Exception ex)
					{
						(ex.Message).ToString();
						objuseremergencycontactdetails.contactname = (UserEmergencyContactDetailsListSavetoDB.ToList()[i].ContactName ?? "").ToString();
					}
					objuseremergencycontactdetails.relationid= Int32.Parse(UserEmergencyContactDetailsListSavetoDB.ToList()[i].RelationID.ToString());
					objuseremergencycontactdetails.contactnumber = (UserEmergencyContactDetailsListSavetoDB.ToList()[i].ContactNumber).ToString();
					objuseremergencycontactdetails.relationtypename = (UserEmergencyContactDetailsListSavetoDB.ToList()[i].RelationTypeName).ToString();
					objuseremergencycontactdetails.refreshdatetime = (UserEmergencyContactDetailsListSavetoDB.ToList()[i].RefreshDateTime).ToString();
					if (UserEmergencyContactDetailsListSavetoDB.ToList()[i].RelationName == null)
					{
						objuseremergencycontactdetails.relationname = "";
					}
					else
					{
						objuseremergencycontactdetails.relationname = UserEmergencyContactDetailsListSavetoDB.ToList()[i].RelationName.ToString();
					}
					objuseremergencycontactdetails.CountryID = UserEmergencyContactDetailsListSavetoDB.ToList()[i].CountryID;
					try
					{
						if (UserEmergencyContactDetailsListSavetoDB.ToList()[i].CountryCode == null || UserEmergencyContactDetailsListSavetoDB.ToList()[i].CountryCode == "")
						{
							objuseremergencycontactdetails.CountryCode = "";
						}
						else 
						{
							objuseremergencycontactdetails.CountryCode = (UserEmergencyContactDetailsListSavetoDB.ToList()[i].CountryCode).ToString();
						}
					}
					catch(Exception ex)
					{
						(ex.Message).ToString();
					}
					objuseremergencycontactdetails.MobileNumber =  objuseremergencycontactdetails.CountryCode + objuseremergencycontactdetails.contactnumber;
					try
					{
						ApiConstants._gbconnection.Insert(objuseremergencycontactdetails);
						inBool = true;
					}
					catch (Exception)
					{
						inBool = false;
					}
				}
			}
			return inBool;
		}

		/// <summary>
		/// Stores each verified user from objUserVerifyList with InsertOrReplace, so a row with an
		/// existing key is overwritten instead of failing. objverifyusers itself is used without a
		/// null check, and the result follows the same last-row rule as the other inserts.
		/// </summary>
		public static async Task<bool> InsertVerifyUserMobileNo(UserPersonalDetailsList objverifyusers, IFolder Folder)
		{
			bool inBool = false;
			if (objverifyusers.objUserVerifyList != null && objverifyusers.objUserVerifyList.Count > 0)
			{
				for (int i = 0; i < objverifyusers.objUserVerifyList.Count; i++)
				{
					verifyuserdetails userdetails = new verifyuserdetails();
					userdetails.UserID = Int32.Parse(objverifyusers.objUserVerifyList.ToList()[i].UserID.ToString());
					// These fields call ToString with no null guard, so a null UserName,
					// PhotoPath, FirstName, LastName, MobileNumber, Refreshdatetime, CountryCode
					// or Locality throws out of the method. Only Middlename and Geo default to "".
					userdetails.UserName = objverifyusers.objUserVerifyList.ToList()[i].UserName.ToString();
					userdetails.PhotoPath = objverifyusers.objUserVerifyList.ToList()[i].PhotoPath.ToString();
					userdetails.UserTypeID = objverifyusers.objUserVerifyList.ToList()[i].UserTypeID;
					userdetails.FirstName = objverifyusers.objUserVerifyList.ToList()[i].FirstName.ToString();
					userdetails.Middlename = (objverifyusers.objUserVerifyList.ToList()[i].Middlename ?? "").ToString();
					userdetails.LastName = objverifyusers.objUserVerifyList.ToList()[i].LastName.ToString();
					userdetails.MobileNumber = objverifyusers.objUserVerifyList.ToList()[i].MobileNumber.ToString();
					userdetails.Refreshdatetime = objverifyusers.objUserVerifyList.ToList()[i].Refreshdatetime.ToString();
					userdetails.CountryCodeID = objverifyusers.objUserVerifyList.ToList()[i].CountryCodeID;
					userdetails.CountryCode = objverifyusers.objUserVerifyList.ToList()[i].CountryCode.ToString();
					userdetails.Locality = objverifyusers.objUserVerifyList.ToList()[i].Locality.ToString();
					userdetails.CountryID = objverifyusers.objUserVerifyList.ToList()[i].CountryID;
					// Null and empty Geo both store "", so the column never holds null.
					if (objverifyusers.objUserVerifyList.ToList()[i].Geo == null || objverifyusers.objUserVerifyList.ToList()[i].Geo == "")
					{
						userdetails.Geo = "";
					}else
					{
						userdetails.Geo = objverifyusers.objUserVerifyList.ToList()[i].Geo.ToString();
					}
					// If the thumbnail step throws, the error is dropped and the row is still
					// saved, with the two photo fields left at their new-object values.
					try
					{
						if (objverifyusers.objUserVerifyList.ToList()[i].ThumbnailBytes != null)
						{
							// Waits for the image file to be written to Folder before continuing.
							// The returned path becomes Photolocalfilepath, so the picture can be
							// loaded later from disk.
							string photopath = await PCLHsFileSystem.StoreThumbnailImagesFile_Bytes(Folder, objverifyusers.objUserVerifyList.ToList()[i].ThumbnailBytes, "VerifyUserPic");
							userdetails.Photolocalfilepath = photopath;
							userdetails.ThumbnailBytes = objverifyusers.objUserVerifyList.ToList()[i].ThumbnailBytes.ToString();
						}
						else
						{
							// With no bytes there is no file, so the "res:default_image" marker
							// takes the place of a local path. string.Format with no arguments
							// returns the text unchanged.
							userdetails.Photolocalfilepath = string.Format("res:default_image");
							userdetails.ThumbnailBytes = "";
						}
					}catch(Exception ex)
					{
						(ex).ToString();
					}
					try
					{
						// Runs after the await, so each row is written only after its thumbnail
						// step has finished.
						ApiConstants._gbconnection.InsertOrReplace(userdetails);
						inBool = true;
					}catch(Exception ex)
					{
						(ex.Message).ToString();
						inBool = false;
					}
				}
			}
			return inBool;
		}

		/// <summary>
		/// Returns every cached verified-user row whose MobileNumber equals number exactly, as a
		/// plain string match. Stored and queried numbers must use the same format, and no match
		/// gives an empty list.
		/// </summary>
		public static List<verifyuserdetails> SelectUserDetails(string number)
		{
			List<verifyuserdetails> userdetaillist = new List<verifyuserdetails> ();
			// Replaces the empty list created above with the query result.
			userdetaillist = ApiConstants._gbconnection.Table<verifyuserdetails>().Where(x => x.MobileNumber == number).ToList();
			return userdetaillist;
		}

		/// <summary>
		/// Turns API postal addresses into userpostaladdress rows and inserts each. String fields
		/// are copied as they are, nulls included, and only the id fields are parsed. The result
		/// follows the same last-row rule as the emergency-contact insert.
		/// </summary>
		public bool InsertUserPostalAddressDetailsforAsync(List<ObjPostalAddressDetail> UserPostalAddressDetailsListSavetoDB)
		{
			bool inBool = false;
			if (UserPostalAddressDetailsListSavetoDB != null && UserPostalAddressDetailsListSavetoDB.Count > 0)
			{
				for (int i = 0; i < UserPostalAddressDetailsListSavetoDB.Count; i++)
				{
					userpostaladdress objuserpostaladdress = new userpostaladdress();
					objuserpostaladdress.userid = Int32.Parse(UserPostalAddressDetailsListSavetoDB.ToList()[i].UserID.ToString());
					objuserpostaladdress.useraddressid= Int32.Parse(UserPostalAddressDetailsListSavetoDB.ToList()[i].useraddressid.ToString());
					// The API's AddressType becomes addresstypeid, so it must hold an integer
					// string or the parse throws out of the loop.
					objuserpostaladdress.addresstypeid = Int32.Parse(UserPostalAddressDetailsListSavetoDB.ToList()[i].AddressType.ToString());
					objuserpostaladdress.addresstypename = UserPostalAddressDetailsListSavetoDB.ToList()[i].AddressTypeName;
					objuserpostaladdress.FullAddress = UserPostalAddressDetailsListSavetoDB.ToList()[i].FullAddress;
					objuserpostaladdress.GooglePlaceID = UserPostalAddressDetailsListSavetoDB.ToList()[i].GooglePlaceID;
					objuserpostaladdress.addresstext = UserPostalAddressDetailsListSavetoDB.ToList()[i].AddressText;
					// CreatedBy and UpdatedBy must also parse as ints. Status, uploadstatus and
					// deletestatus are not set in this method.
					objuserpostaladdress.createdby = Int32.Parse(UserPostalAddressDetailsListSavetoDB.ToList()[i].CreatedBy.ToString());
					objuserpostaladdress.updatedby = Int32.Parse(UserPostalAddressDetailsListSavetoDB.ToList()[i].UpdatedBy.ToString());
					objuserpostaladdress.refreshdatetime = UserPostalAddressDetailsListSavetoDB.ToList()[i].RefreshDateTime;
					try
					{
						ApiConstants._gbconnection.Insert(objuserpostaladdress);
						inBool = true;
					}
					catch (Exception)
					{
						inBool = false;
					}
				}
			}
			return inBool;
		}

		/// <summary>
		/// Copies rows that are already userpostaladdress into new instances before inserting. It
		/// carries over status, uploadstatus and deletestatus, but not FullAddress, GooglePlaceID,
		/// createdby, updatedby or refreshdatetime.
		/// </summary>
		public bool InsertUserPostalAddressDetails(List<userpostaladdress> UserPostalAddressDetailsListSavetoDB)
		{
			bool inBool = false;
			if (UserPostalAddressDetailsListSavetoDB != null && UserPostalAddressDetailsListSavetoDB.Count > 0)
			{
				for (int i = 0; i < UserPostalAddressDetailsListSavetoDB.Count; i++)
				{
					userpostaladdress objuserpostaladdress = new userpostaladdress();
					// These fields are already on the table type but still go through ToString and
					// Int32.Parse, so a null or non-numeric value throws before any insert for
					// that row.
					objuserpostaladdress.userid = Int32.Parse(UserPostalAddressDetailsListSavetoDB.ToList()[i].userid.ToString());
					objuserpostaladdress.useraddressid= Int32.Parse(UserPostalAddressDetailsListSavetoDB.ToList()[i].useraddressid.ToString());
					objuserpostaladdress.addresstypeid = Int32.Parse(UserPostalAddressDetailsListSavetoDB.ToList()[i].addresstypeid.ToString());
					objuserpostaladdress.addresstypename = UserPostalAddressDetailsListSavetoDB.ToList()[i].addresstypename;
					objuserpostaladdress.addresstext = UserPostalAddressDetailsListSavetoDB.ToList()[i].addresstext;
					objuserpostaladdress.status= UserPostalAddressDetailsListSavetoDB.ToList()[i].status;
					objuserpostaladdress.uploadstatus = UserPostalAddressDetailsListSavetoDB.ToList()[i].uploadstatus;
					objuserpostaladdress.deletestatus = UserPostalAddressDetailsListSavetoDB.ToList()[i].deletestatus;
					try
					{
						// A failed insert, such as a key clash from Insert, only sets the flag
						// false for this row, and the loop carries on with the next address.
						ApiConstants._gbconnection.Insert(objuserpostaladdress);
						inBool = true;
					}
					catch (Exception)
					{
						inBool = false;
					}
				}
			}
			return inBool;
		}
	}
}
