/*
 * Copies a list of user personal profiles into local userpersonaldetails rows and writes each one
 * through the shared connection held in ApiConstants._gbconnection. For each item it converts
 * fields to the table's string and int types and turns missing optional text into empty strings.
 * If the item has thumbnail bytes, it stores them as a file in the given folder and records that
 * file's path. It then tries an insert and falls back to an update. Folder is used only when
 * thumbnail bytes are present.
 */
namespace CynoRex.Services.DataBase.DBServices
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Threading.Tasks;
	using PCLStorage;
	using CynoRex.Models.WebApiModelAsync;
	using CynoRex.PCLUtils;
	using CynoRex.ViewModels;
	using CynoRex.Services.DataBase.Tables;
	using CynoRex.Services.DataBase.DBInterfaces;

	public partial class UserInfoDBServices : IUserInfoDBServices
	{
		/// <summary>
		/// Returns true only if the last item in the list was inserted or updated. A null or empty
		/// list returns false without touching the database.
		/// </summary>
		public static async Task<bool> InsertUserDetails_V1(List<ObjUserPersonalProfileList> UserDetailsListSavetoDB, IFolder Folder)
		{
			bool Success = false;
			// A null list and an empty list are treated the same way: the loop is skipped and
			// false is returned.
			if (UserDetailsListSavetoDB != null && UserDetailsListSavetoDB.Count > 0)
			{
				for (int j = 0; j < UserDetailsListSavetoDB.Count; j++)
				{
					// Each pass builds a new row object. The conversions below sit outside any try
					// block, so a throw here leaves the method, and rows already written for
					// earlier items stay in the table.
					userpersonaldetails ObjUserPersonalDetails = new userpersonaldetails();
					// The value is formatted as text and parsed back to int. A value such as 42
					// becomes 42, but a non-numeric value throws FormatException and stops the
					// whole batch.
					ObjUserPersonalDetails.userid = int.Parse(UserDetailsListSavetoDB.ToList()[j].UserID.ToString());
					ObjUserPersonalDetails.titleid = int.Parse(UserDetailsListSavetoDB.ToList()[j].TitleId.ToString());
					ObjUserPersonalDetails.titlename = UserDetailsListSavetoDB.ToList()[j].TitleName.ToString();
					ObjUserPersonalDetails.firstname = UserDetailsListSavetoDB.ToList()[j].FirstName.ToString();
					// A null middle name is stored as "", so the column gets an empty value rather
					// than null.
					ObjUserPersonalDetails.middlename = (UserDetailsListSavetoDB.ToList()[j].MiddleName ?? "").ToString();
					ObjUserPersonalDetails.lastname = UserDetailsListSavetoDB.ToList()[j].LastName.ToString();
					ObjUserPersonalDetails.genderid = UserDetailsListSavetoDB.ToList()[j].Gender;
					ObjUserPersonalDetails.gendername = UserDetailsListSavetoDB.ToList()[j].GenderName.ToString();
					ObjUserPersonalDetails.age = int.Parse(UserDetailsListSavetoDB.ToList()[j].Age.ToString());

					// A date of birth that is null or "" is stored as "". Any other text is copied
					// as it is, with no parsing of dates.
					if (UserDetailsListSavetoDB.ToList()[j].DateofBirth == null || UserDetailsListSavetoDB.ToList()[j].DateofBirth == "")
					{
						ObjUserPersonalDetails.dob = "";
					}
					else
					{
						ObjUserPersonalDetails.dob = UserDetailsListSavetoDB.ToList()[j].DateofBirth.ToString();
					}

					ObjUserPersonalDetails.Address = UserDetailsListSavetoDB.ToList()[j].Address.ToString();
					ObjUserPersonalDetails.usercontactdetailsid = UserDetailsListSavetoDB.ToList()[j].UserContactDetailsID;
					ObjUserPersonalDetails.contactnumber = UserDetailsListSavetoDB.ToList()[j].Phone.ToString();
					ObjUserPersonalDetails.statename = UserDetailsListSavetoDB.ToList()[j].StateName.ToString();
					ObjUserPersonalDetails.districtname = UserDetailsListSavetoDB.ToList()[j].DistrictName.ToString();
					ObjUserPersonalDetails.subdivisionname = UserDetailsListSavetoDB.ToList()[j].SubDivisionName.ToString();
					ObjUserPersonalDetails.citytownvillagename = UserDetailsListSavetoDB.ToList()[j].Town_villageName.ToString();
					ObjUserPersonalDetails.photopath = UserDetailsListSavetoDB.ToList()[j].PhotoPath.ToString();
					ObjUserPersonalDetails.usersharingpin = UserDetailsListSavetoDB.ToList()[j].UserSharingPIN.ToString();
					ObjUserPersonalDetails.emailid = UserDetailsListSavetoDB.ToList()[j].EmailID.ToString();
					ObjUserPersonalDetails.username = UserDetailsListSavetoDB.ToList()[j].UserName.ToString();
					ObjUserPersonalDetails.password = UserDetailsListSavetoDB.ToList()[j].Password.ToString();
					ObjUserPersonalDetails.usertypeid = UserDetailsListSavetoDB.ToList()[j].UserTypeId;
					ObjUserPersonalDetails.userType = UserDetailsListSavetoDB.ToList()[j].UserType;
					ObjUserPersonalDetails.usertypename = UserDetailsListSavetoDB.ToList()[j].UserTypeName;
					ObjUserPersonalDetails.subscriptiontypeid = int.Parse(UserDetailsListSavetoDB.ToList()[j].SubscriptionTypeId.ToString());
					ObjUserPersonalDetails.subscriptiontype = UserDetailsListSavetoDB.ToList()[j].SubscriptionTypeName.ToString();
					ObjUserPersonalDetails.Location = UserDetailsListSavetoDB.ToList()[j].Location.ToString();
					ObjUserPersonalDetails.PlaceID = UserDetailsListSavetoDB.ToList()[j].PlaceID.ToString();
					ObjUserPersonalDetails.lattitude = UserDetailsListSavetoDB.ToList()[j].Lattitude.ToString();
					ObjUserPersonalDetails.longitude = UserDetailsListSavetoDB.ToList()[j].Longitude.ToString();
					ObjUserPersonalDetails.postalcode = UserDetailsListSavetoDB.ToList()[j].PostalCode.ToString();
					ObjUserPersonalDetails.ProfilePercentage = UserDetailsListSavetoDB.ToList()[j].ProfilePercentage.ToString();
					ObjUserPersonalDetails.createdby = UserDetailsListSavetoDB.ToList()[j].CreatedBy;
					ObjUserPersonalDetails.updatedby = UserDetailsListSavetoDB.ToList()[j].UpdatedBy;
					ObjUserPersonalDetails.refreshdatetime = UserDetailsListSavetoDB.ToList()[j].RefreshDateTime;
					ObjUserPersonalDetails.PreferredLanguage = UserDetailsListSavetoDB.ToList()[j].PreferredLanguage;
					ObjUserPersonalDetails.PreferredLanguageName = UserDetailsListSavetoDB.ToList()[j].PreferredLanguageName;
					// The large photo path always starts out empty here. Only the blob file name
					// for the large image is copied.
					ObjUserPersonalDetails.UserPhotoLargefilepath = "";
					ObjUserPersonalDetails.largeimgblobfilename = UserDetailsListSavetoDB.ToList()[j].LargeImgBlobFileName.ToString();
					ObjUserPersonalDetails.TypeOfImage = int.Parse(UserDetailsListSavetoDB.ToList()[j].TypeOfImage.ToString());
					ObjUserPersonalDetails.CountryID = UserDetailsListSavetoDB.ToList()[j].CountryID;
					ObjUserPersonalDetails.ContactTypeId = UserDetailsListSavetoDB.ToList()[j].ContactTypeId;

					// Each optional field below is read inside its own try block. An exception is
					// caught and ignored, so that field keeps whatever the new row object had, and
					// the item still goes on to be saved.
					try
					{
						if (UserDetailsListSavetoDB.ToList()[j].CountryCode == null || UserDetailsListSavetoDB.ToList()[j].CountryCode == "")
						{
							UserDetailsListSavetoDB.ToList()[j].CountryCode = "";
							ObjUserPersonalDetails.CountryCode = "";
						}
						else
						{
							ObjUserPersonalDetails.CountryCode = UserDetailsListSavetoDB.ToList()[j].CountryCode.ToString();
						}
					}
					catch (Exception ex)
					{
						ex.Message.ToString();
					}
					// The mobile number is the country code joined directly to the contact number
					// with no separator, for example "+91" and "9876543210" give "+919876543210".
					// When the code is empty, it is just the contact number.
					ObjUserPersonalDetails.MobileNumber = ObjUserPersonalDetails.CountryCode + ObjUserPersonalDetails.contactnumber;

					try
					{
						if (UserDetailsListSavetoDB.ToList()[j].RoleName == null || UserDetailsListSavetoDB.ToList()[j].RoleName == "")
						{
							UserDetailsListSavetoDB.ToList()[j].RoleName = "";
							ObjUserPersonalDetails.RoleName = "";
						}
						else
						{
							ObjUserPersonalDetails.RoleName = UserDetailsListSavetoDB.ToList()[j].RoleName.ToString();
						}
					}
					catch (Exception ex)
					{
						ex.Message.ToString();
					}

					try
					{
						if (UserDetailsListSavetoDB.ToList()[j].RegisterNumber.ToString() == null || UserDetailsListSavetoDB.ToList()[j].RegisterNumber.ToString() == "")
						{
							ObjUserPersonalDetails.RegisterNumber = "";
						}
						else
						{
							ObjUserPersonalDetails.RegisterNumber = UserDetailsListSavetoDB.ToList()[j].RegisterNumber.ToString();
						}
					}
					catch (Exception ex)
					{
						ex.Message.ToString();
					}

					try
					{
						if (UserDetailsListSavetoDB.ToList()[j].Locality.ToString() == null || UserDetailsListSavetoDB.ToList()[j].Locality.ToString() == "")
						{
							ObjUserPersonalDetails.Locality = "";
						}
						else
						{
							ObjUserPersonalDetails.Locality = UserDetailsListSavetoDB.ToList()[j].Locality.ToString();
						}
					}
					catch (Exception ex)
					{
						ex.Message.ToString();
					}
					try
					{
						// When bytes are present, the path returned by the file store is written
						// to both the local photo path and the thumbnail column, so the thumbnail
						// column holds a path and not the bytes.
						if (UserDetailsListSavetoDB.ToList()[j].ThumbnailBytes != null)
						{
							string photoimageSavePath = await PCLHsFileSystem.StoreThumbnailImagesFile_Bytes(Folder, UserDetailsListSavetoDB.ToList()[j].ThumbnailBytes, "UserProfilePic_static");
							ObjUserPersonalDetails.UserPhotolocalfilepath = photoimageSavePath;
							ObjUserPersonalDetails.thumbnailbytes = photoimageSavePath;
						}
						else
						{
							// Items without thumbnail bytes get the "res:default_image" marker as
							// their photo path and an empty thumbnail value.
							ObjUserPersonalDetails.UserPhotolocalfilepath = "res:default_image";
							ObjUserPersonalDetails.thumbnailbytes = "";
						}
					}
					catch (Exception ex)
					{
						ex.ToString();
					}

					try
					{
						// Insert comes first, and any exception it raises is treated as a signal
						// to update instead. For example, if the insert of a row already in the
						// table throws, the same object is passed to Update. Success is set to
						// true if either call returns without throwing.
						ApiConstants._gbconnection.Insert(ObjUserPersonalDetails);
						Success = true;
					}
					catch (Exception)
					{
						// Success is reset for each item and then set by this item's outcome. A
						// failure on an earlier item is therefore overwritten by a later success,
						// and the reverse.
						Success = false;
						try
						{
							ApiConstants._gbconnection.Update(ObjUserPersonalDetails);
							Success = true;
						}
						catch (Exception)
						{
							Success = false;
						}
					}

				}
			}
			// The result reflects only the final item processed, not how many items were saved.
			return Success;
		}
	}
}
