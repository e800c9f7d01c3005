/*
 * Copies each personal-profile record from a web API result into a local SQLite row of type
 * userpersonaldetails and writes it through the shared connection ApiConstants._gbconnection. It
 * tries Insert first and falls back to Update when Insert throws. When a record carries thumbnail
 * bytes, they are written to a file under the given folder through PCLHsFileSystem, and the
 * returned path is stored on the row. A static query reads rows back by user id from the same
 * connection. Both methods need _gbconnection to be open and the userpersonaldetails table to
 * exist before they are called.
 */
using CynoRex.Models.WebApiModelAsync;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.Tables;
using Newtonsoft.Json;
using PCLStorage;
using SQLite;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace CynoRex.Services.DataBase.DBServices
{
    public partial class UserInfoDBServices : IUserInfoDBServices
    {
        /// <summary>
        /// Returns false without touching the database when objUserPersonalProfileList is null or
        /// empty. Otherwise the result reflects only the last record's write, because okay is
        /// overwritten on every iteration. For example, with three records where the first two fail
        /// and the third is inserted, the method returns true.
        /// </summary>
        public async Task<bool> UpdateUserDetailsforAsync(UserPersonalDetailsList UserDetailsListSavetoDB, IFolder Folder)
        {
            // Starts false, so input with no records reports that nothing was saved.
            bool okay = false;
            if (UserDetailsListSavetoDB.objUserPersonalProfileList != null)
            {
                if (UserDetailsListSavetoDB.objUserPersonalProfileList.Count > 0)
                {
                    // Each field is read by index from a fresh ToList() of the collection. The
                    // collection's order therefore decides which record is written last and sets
                    // the return value.
                    for (int i = 0; i < UserDetailsListSavetoDB.objUserPersonalProfileList.Count; i++)
                    {
                        userpersonaldetails ObjUserPersonalDetails = new userpersonaldetails();
                        // int.Parse and the bare ToString calls in this block sit outside any try.
                        // A non-numeric id, or a null text field such as TitleName or Address,
                        // throws out of the method and stops the remaining records, while rows
                        // already written stay in the database.
                        ObjUserPersonalDetails.userid = int.Parse(UserDetailsListSavetoDB.objUserPersonalProfileList.ToList()[i].UserID.ToString());
                        ObjUserPersonalDetails.titleid = int.Parse(UserDetailsListSavetoDB.objUserPersonalProfileList.ToList()[i].TitleId.ToString());
                        ObjUserPersonalDetails.titlename = UserDetailsListSavetoDB.objUserPersonalProfileList.ToList()[i].TitleName.ToString();
                        ObjUserPersonalDetails.firstname = UserDetailsListSavetoDB.objUserPersonalProfileList.ToList()[i].FirstName.ToString();
                        // MiddleName is the only text field in this block that is turned into ""
                        // when null instead of being dereferenced.
                        ObjUserPersonalDetails.middlename = (UserDetailsListSavetoDB.objUserPersonalProfileList.ToList()[i].MiddleName ?? "").ToString();
                        ObjUserPersonalDetails.lastname = UserDetailsListSavetoDB.objUserPersonalProfileList.ToList()[i].LastName.ToString();
                        ObjUserPersonalDetails.genderid = UserDetailsListSavetoDB.objUserPersonalProfileList.ToList()[i].Gender;
                        ObjUserPersonalDetails.gendername = UserDetailsListSavetoDB.objUserPersonalProfileList.ToList()[i].GenderName.ToString();
                        ObjUserPersonalDetails.age = int.Parse(UserDetailsListSavetoDB.objUserPersonalProfileList.ToList()[i].Age.ToString());

                        // A null or empty DateofBirth is stored as "", so dob is never null on the
                        // saved row.
                        if (UserDetailsListSavetoDB.objUserPersonalProfileList.ToList()[i].DateofBirth == null || UserDetailsListSavetoDB.objUserPersonalProfileList.ToList()[i].DateofBirth == "")
                        {
                            ObjUserPersonalDetails.dob = "";
                        }
                        else
                        {
                            ObjUserPersonalDetails.dob = UserDetailsListSavetoDB.objUserPersonalProfileList.ToList()[i].DateofBirth.ToString();
                        }
                        ObjUserPersonalDetails.Address = UserDetailsListSavetoDB.objUserPersonalProfileList.ToList()[i].Address.ToString();
                        ObjUserPersonalDetails.usercontactdetailsid = UserDetailsListSavetoDB.objUserPersonalProfileList.ToList()[i].UserContactDetailsID;
                        ObjUserPersonalDetails.contactnumber = UserDetailsListSavetoDB.objUserPersonalProfileList.ToList()[i].Phone.ToString();
                        ObjUserPersonalDetails.statename = UserDetailsListSavetoDB.objUserPersonalProfileList.ToList()[i].StateName.ToString();
                        ObjUserPersonalDetails.districtname = UserDetailsListSavetoDB.objUserPersonalProfileList.ToList()[i].DistrictName.ToString();
                        ObjUserPersonalDetails.subdivisionname = UserDetailsListSavetoDB.objUserPersonalProfileList.ToList()[i].SubDivisionName.ToString();
                        ObjUserPersonalDetails.citytownvillagename = UserDetailsListSavetoDB.objUserPersonalProfileList.ToList()[i].Town_villageName.ToString();
                        ObjUserPersonalDetails.photopath = UserDetailsListSavetoDB.objUserPersonalProfileList.ToList()[i].PhotoPath.ToString();
                        ObjUserPersonalDetails.usersharingpin = UserDetailsListSavetoDB.objUserPersonalProfileList.ToList()[i].UserSharingPIN.ToString();
                        ObjUserPersonalDetails.emailid = UserDetailsListSavetoDB.objUserPersonalProfileList.ToList()[i].EmailID.ToString();
                        ObjUserPersonalDetails.username = UserDetailsListSavetoDB.objUserPersonalProfileList.ToList()[i].UserName.ToString();
                        ObjUserPersonalDetails.password = UserDetailsListSavetoDB.objUserPersonalProfileList.ToList()[i].Password.ToString();
                        ObjUserPersonalDetails.usertypeid = UserDetailsListSavetoDB.objUserPersonalProfileList.ToList()[i].UserTypeId;
                        ObjUserPersonalDetails.userType = UserDetailsListSavetoDB.objUserPersonalProfileList.ToList()[i].UserType;
                        ObjUserPersonalDetails.usertypename = UserDetailsListSavetoDB.objUserPersonalProfileList.ToList()[i].UserTypeName;
                        ObjUserPersonalDetails.subscriptiontypeid = int.Parse(UserDetailsListSavetoDB.objUserPersonalProfileList.ToList()[i].SubscriptionTypeId.ToString());
                        ObjUserPersonalDetails.subscriptiontype = UserDetailsListSavetoDB.objUserPersonalProfileList.ToList()[i].SubscriptionTypeName.ToString();
                        ObjUserPersonalDetails.Location = UserDetailsListSavetoDB.objUserPersonalProfileList.ToList()[i].Location.ToString();
                        ObjUserPersonalDetails.PlaceID = UserDetailsListSavetoDB.objUserPersonalProfileList.ToList()[i].PlaceID.ToString();
                        ObjUserPersonalDetails.lattitude = UserDetailsListSavetoDB.objUserPersonalProfileList.ToList()[i].Lattitude.ToString();
                        ObjUserPersonalDetails.longitude = UserDetailsListSavetoDB.objUserPersonalProfileList.ToList()[i].Longitude.ToString();
                        ObjUserPersonalDetails.postalcode = UserDetailsListSavetoDB.objUserPersonalProfileList.ToList()[i].PostalCode.ToString();
                        ObjUserPersonalDetails.ProfilePercentage = UserDetailsListSavetoDB.objUserPersonalProfileList.ToList()[i].ProfilePercentage.ToString();
                        ObjUserPersonalDetails.createdby = UserDetailsListSavetoDB.objUserPersonalProfileList.ToList()[i].CreatedBy;
                        ObjUserPersonalDetails.updatedby = UserDetailsListSavetoDB.objUserPersonalProfileList.ToList()[i].UpdatedBy;
                        ObjUserPersonalDetails.refreshdatetime = UserDetailsListSavetoDB.objUserPersonalProfileList.ToList()[i].RefreshDateTime;
                        ObjUserPersonalDetails.PreferredLanguage = UserDetailsListSavetoDB.objUserPersonalProfileList.ToList()[i].PreferredLanguage;
                        ObjUserPersonalDetails.PreferredLanguageName = UserDetailsListSavetoDB.objUserPersonalProfileList.ToList()[i].PreferredLanguageName;
                        // The large-photo path is cleared to "" on every saved row, whatever the
                        // source holds.
                        ObjUserPersonalDetails.UserPhotoLargefilepath = "";
                        // The three image fields share one try. If LargeImgBlobFileName is null,
                        // its ToString throws after LargethumbnailbytesArray is already set, which
                        // leaves TypeOfImage at its default. The exception is discarded and the
                        // row is still saved.
                        try
                        {
                            ObjUserPersonalDetails.LargethumbnailbytesArray = UserDetailsListSavetoDB.objUserPersonalProfileList.ToList()[i].ThumbnailBytes;
                            ObjUserPersonalDetails.largeimgblobfilename = UserDetailsListSavetoDB.objUserPersonalProfileList.ToList()[i].LargeImgBlobFileName.ToString();
                            ObjUserPersonalDetails.TypeOfImage = int.Parse(UserDetailsListSavetoDB.objUserPersonalProfileList.ToList()[i].TypeOfImage.ToString());
                        }
                        catch (Exception ex)
                        {
                            ex.Message.ToString();
                        }


                        // With thumbnail bytes present, the image is written as a file under
                        // Folder, and the returned path goes into both UserPhotolocalfilepath and
                        // thumbnailbytes. Without bytes, the local path becomes the
                        // "res:default_image" marker and thumbnailbytes becomes "". If storing the
                        // file throws, both properties keep their defaults.
                        try
                        {
                            if (UserDetailsListSavetoDB.objUserPersonalProfileList.ToList()[i].ThumbnailBytes != null)
                            {
                                string test = await PCLHsFileSystem.StoreThumbnailImagesFile_Bytes(Folder, UserDetailsListSavetoDB.objUserPersonalProfileList.ToList()[i].ThumbnailBytes, "UserProfilePic");
                                ObjUserPersonalDetails.UserPhotolocalfilepath = test;
                                ObjUserPersonalDetails.thumbnailbytes = test;
                            }
                            else
                            {
                                ObjUserPersonalDetails.UserPhotolocalfilepath = string.Format("res:default_image");
                                ObjUserPersonalDetails.thumbnailbytes = "";
                            }
                                              
                        }
                        catch (Exception ex)
                        {
                            string exceptionmsg = ex.ToString();
                        }
                        // CountryID and ContactTypeId are copied as they are, with no parsing.
                        ObjUserPersonalDetails.CountryID = UserDetailsListSavetoDB.objUserPersonalProfileList.ToList()[i].CountryID;
                        ObjUserPersonalDetails.ContactTypeId = UserDetailsListSavetoDB.objUserPersonalProfileList.ToList()[i].ContactTypeId;

                        try
                        {
                            // A null or empty CountryCode is made "", so the concatenation that
                            // builds MobileNumber below yields just the contact number.
                            if (UserDetailsListSavetoDB.objUserPersonalProfileList.ToList()[i].CountryCode == null || UserDetailsListSavetoDB.objUserPersonalProfileList.ToList()[i].CountryCode == "")
                            {
                                // Writes "" back onto the source item as well as onto the row
                                // being built.
                                UserDetailsListSavetoDB.objUserPersonalProfileList.ToList()[i].CountryCode = "";
                                ObjUserPersonalDetails.CountryCode = "";

                            }
                            else
                            {
                                ObjUserPersonalDetails.CountryCode = UserDetailsListSavetoDB.objUserPersonalProfileList.ToList()[i].CountryCode.ToString();
                            }
                        }
                        catch (Exception ex)
                        {
                            ex.Message.ToString();
                        }

                        // The code is prefixed directly with no separator. For example,
                        // CountryCode "+1" and contactnumber "5550100" give "+15550100", and an
                        // empty code gives "5550100".
                        ObjUserPersonalDetails.MobileNumber = ObjUserPersonalDetails.CountryCode + ObjUserPersonalDetails.contactnumber;

                        try
                        {
                            // RoleName gets the same normalization as CountryCode: null or empty
                            // becomes "" on both the source item and the row.
                            if (UserDetailsListSavetoDB.objUserPersonalProfileList.ToList()[i].RoleName == null || UserDetailsListSavetoDB.objUserPersonalProfileList.ToList()[i].RoleName == "")
                            {
                                UserDetailsListSavetoDB.objUserPersonalProfileList.ToList()[i].RoleName = "";
                                ObjUserPersonalDetails.RoleName = "";

                            }
                            else
                            {
                                ObjUserPersonalDetails.RoleName = UserDetailsListSavetoDB.objUserPersonalProfileList.ToList()[i].RoleName.ToString();
                            }
                        }
                        catch (Exception ex)
                        {
                            ex.Message.ToString();
                        }


                        try
                        {
                            // When RegisterNumber is null, the ToString call throws. The catch
                            // absorbs it and leaves RegisterNumber at its default on the row.
                            if (UserDetailsListSavetoDB.objUserPersonalProfileList.ToList()[i].RegisterNumber.ToString() == null || UserDetailsListSavetoDB.objUserPersonalProfileList.ToList()[i].RegisterNumber.ToString() == "")
                            {
                                ObjUserPersonalDetails.RegisterNumber = "";
                            }
                            else
                            {
                                ObjUserPersonalDetails.RegisterNumber = UserDetailsListSavetoDB.objUserPersonalProfileList.ToList()[i].RegisterNumber.ToString();
                            }
                        }
                        catch (Exception ex)
                        {
                            ex.Message.ToString();
                        }
                        try
                        {
                            // Locality follows the same pattern: an empty value gives "", and a
                            // null value throws inside the try, which leaves the property at its
                            // default.
                            if (UserDetailsListSavetoDB.objUserPersonalProfileList.ToList()[i].Locality.ToString() == null || UserDetailsListSavetoDB.objUserPersonalProfileList.ToList()[i].Locality.ToString() == "")
                            {
                                ObjUserPersonalDetails.Locality = "";
                            }
                            else
                            {
                                ObjUserPersonalDetails.Locality = UserDetailsListSavetoDB.objUserPersonalProfileList.ToList()[i].Locality.ToString();
                            }
                        }
                        catch (Exception ex)
                        {
                            ex.Message.ToString();
                        }


                        // An Insert that throws, for example on a constraint violation from an
                        // existing row, falls back to Update. With sqlite-net, Update matches the
                        // existing row by its primary key. okay ends true if either call succeeds
                        // and false if both throw.
                        try
                        {
                            ApiConstants._gbconnection.Insert(ObjUserPersonalDetails);
                            // Marks success for this record, which matters only if it turns out to
                            // be the last one.
                            okay = true;
                        }
                        catch (Exception ex)
                        {
                            ex.Message.ToString();
                            okay = false;
                            try
                            {
                                // Runs only after a failed Insert and rewrites every column of the
                                // matching row with the values built above.
                                ApiConstants._gbconnection.Update(ObjUserPersonalDetails);
                                okay = true;
                            }
                            catch (Exception ex1)
                            {
                                ex1.Message.ToString();
                                okay = false;
                            }
                        }
                    }
                }
            }
            // Reports only the outcome of the last record processed, or false when there were
            // none.
            return okay;
        }



        /// <summary>
        /// Returns every locally stored row whose userid equals NId, in a new list that is empty
        /// when no row matches. The method is static and depends only on the shared connection.
        /// </summary>
        public static List<userpersonaldetails> SelectUserPersonalDetailsbyID(int NId)
        {

            List<userpersonaldetails> ObjViewUserProfileParameters = new List<userpersonaldetails>();
            // Table<>().Where builds a deferred query that runs when the foreach below enumerates
            // it. Because it is typed as non-generic IEnumerable, the foreach casts each item to
            // userpersonaldetails.
            IEnumerable ObjViewUserProfileParametersList = ApiConstants._gbconnection.Table<userpersonaldetails>().Where(v => v.userid.Equals(NId));
            foreach (userpersonaldetails ObjViewUserProfileParameter in ObjViewUserProfileParametersList)
            {
                // Copies the results into a List, so the caller gets materialized rows rather than
                // a live query.
                ObjViewUserProfileParameters.Add(ObjViewUserProfileParameter);
            }
            return ObjViewUserProfileParameters;
        }
    }
}
