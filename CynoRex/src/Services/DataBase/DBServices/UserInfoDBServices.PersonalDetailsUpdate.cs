/*
 * Overwrites a user's stored personal-detail rows with values from a caller-supplied list. The
 * method first looks up the stored rows for the user id in the first list item, then loops once
 * per stored row and builds a fresh record from the list item at the same position. Each record is
 * written through the shared ApiConstants._gbconnection. Optional text fields fall back to empty
 * strings or stay unset, and the phone number is rebuilt from country code and contact number. The
 * returned flag reports whether rows were found and how the writes went.
 */
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.Tables;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CynoRex.Services.DataBase.DBServices
{
    public partial class UserInfoDBServices : IUserInfoDBServices
    {
        #region UPDATE TABLE FOR USER DETAILS
        /// <summary>
        /// Only the userid of item 0 is used for the lookup, so an empty list throws from the
        /// indexer before any database call, and nothing here catches it.
        /// </summary>
        public bool UpdateUserDetails(List<userpersonaldetails> UserDetailsListSavetoDB)
        {
            bool mResult = false;

            List<userpersonaldetails> FromUserdetails = new List<userpersonaldetails>();
            // The stored rows set the loop count. The input list is read at the same positions, so
            // item S is taken as the new content of stored row S.
            FromUserdetails = SelectUserPersonalDetailsbyID(UserDetailsListSavetoDB[0].userid);

            // With no stored rows for that user, the loop is skipped and the method returns false
            // without writing anything.
            if (FromUserdetails != null && FromUserdetails.Count > 0)
            {
                for (int S = 0; S < FromUserdetails.Count; S++)
                {
                    userpersonaldetails mUserDetails = new userpersonaldetails();
                    // Numeric fields are turned into text and parsed back with Int32.Parse. Text
                    // that is not an integer throws a FormatException, which is not caught, so the
                    // whole call stops partway through the rows.
                    mUserDetails.userid = Int32.Parse(UserDetailsListSavetoDB.ToList()[S].userid.ToString());
                    mUserDetails.titleid = Int32.Parse(UserDetailsListSavetoDB.ToList()[S].titleid.ToString());
                    mUserDetails.titlename = UserDetailsListSavetoDB.ToList()[S].titlename.ToString();
                    mUserDetails.firstname = UserDetailsListSavetoDB.ToList()[S].firstname.ToString();
                    mUserDetails.middlename = UserDetailsListSavetoDB.ToList()[S].middlename.ToString();
                    mUserDetails.lastname = UserDetailsListSavetoDB.ToList()[S].lastname.ToString();
                    mUserDetails.genderid = Int32.Parse(UserDetailsListSavetoDB.ToList()[S].genderid.ToString());
                    mUserDetails.gendername = UserDetailsListSavetoDB.ToList()[S].gendername.ToString();
                    mUserDetails.age = Int32.Parse(UserDetailsListSavetoDB.ToList()[S].age.ToString());

                    // A null or empty dob is stored as an empty string, so the record never
                    // carries a null date of birth.
                    if (UserDetailsListSavetoDB.ToList()[S].dob == null || UserDetailsListSavetoDB.ToList()[S].dob == "")
                    {
                        mUserDetails.dob = "";
                    }
                    else
                    {
                        mUserDetails.dob = UserDetailsListSavetoDB.ToList()[S].dob.ToString();
                    }
                    mUserDetails.Address = UserDetailsListSavetoDB.ToList()[S].Address.ToString();
                    mUserDetails.photopath = UserDetailsListSavetoDB.ToList()[S].photopath.ToString();
                    mUserDetails.emailid = UserDetailsListSavetoDB.ToList()[S].emailid.ToString();
                    mUserDetails.username = UserDetailsListSavetoDB.ToList()[S].username.ToString();
                    mUserDetails.PlaceID = UserDetailsListSavetoDB.ToList()[S].PlaceID.ToString();
                    mUserDetails.statename = UserDetailsListSavetoDB.ToList()[S].statename.ToString();
                    mUserDetails.districtname = UserDetailsListSavetoDB.ToList()[S].districtname.ToString();
                    mUserDetails.subdivisionname = UserDetailsListSavetoDB.ToList()[S].subdivisionname.ToString();
                    mUserDetails.citytownvillagename = UserDetailsListSavetoDB.ToList()[S].citytownvillagename.ToString();
                    mUserDetails.contactnumber = UserDetailsListSavetoDB.ToList()[S].contactnumber.ToString();
                    mUserDetails.password = UserDetailsListSavetoDB.ToList()[S].password.ToString();
                    mUserDetails.createdby = Int32.Parse(UserDetailsListSavetoDB.ToList()[S].createdby.ToString());
                    mUserDetails.usertypeid = Int32.Parse(UserDetailsListSavetoDB.ToList()[S].usertypeid.ToString());
                    // This field and the ones below without a ToString call are copied as they
                    // are, so null values pass straight into the record.
                    mUserDetails.usertypename = UserDetailsListSavetoDB.ToList()[S].usertypename;
                    mUserDetails.subscriptiontypeid = Int32.Parse(UserDetailsListSavetoDB.ToList()[S].subscriptiontypeid.ToString());
                    mUserDetails.subscriptiontype = UserDetailsListSavetoDB.ToList()[S].subscriptiontype;
                    mUserDetails.usercontactdetailsid = UserDetailsListSavetoDB.ToList()[S].usercontactdetailsid;
                    mUserDetails.status = UserDetailsListSavetoDB.ToList()[S].status;
                    mUserDetails.uploadstatus = UserDetailsListSavetoDB.ToList()[S].uploadstatus;
                    mUserDetails.deletestatus = UserDetailsListSavetoDB.ToList()[S].deletestatus;
                    mUserDetails.LargethumbnailbytesArray = UserDetailsListSavetoDB.ToList()[S].LargethumbnailbytesArray;
                    mUserDetails.largeimgblobfilename = UserDetailsListSavetoDB.ToList()[S].largeimgblobfilename.ToString();
                    mUserDetails.thumbnailbytes = UserDetailsListSavetoDB.ToList()[S].thumbnailbytes.ToString();
                    mUserDetails.TypeOfImage = Int32.Parse(UserDetailsListSavetoDB.ToList()[S].TypeOfImage.ToString());
                    mUserDetails.Location = UserDetailsListSavetoDB.ToList()[S].Location.ToString();
                    // A null thumbnailimageurl throws inside ToString and is swallowed. imageurl
                    // is then skipped as well, and both fields keep their defaults.
                    try
                    {
                        mUserDetails.thumbnailimageurl = UserDetailsListSavetoDB.ToList()[S].thumbnailimageurl.ToString();
                        mUserDetails.imageurl = UserDetailsListSavetoDB.ToList()[S].imageurl.ToString();
                    }
                    catch (Exception ex)
                    {
                        ex.Message.ToString();
                    }
                    mUserDetails.CountryID = UserDetailsListSavetoDB.ToList()[S].CountryID;
                    mUserDetails.ContactTypeId = UserDetailsListSavetoDB.ToList()[S].ContactTypeId;

                    try
                    {
                        // Calling ToString on a null RoleName throws before the comparison runs.
                        // The catch then leaves RoleName unset rather than empty.
                        if (UserDetailsListSavetoDB.ToList()[S].RoleName.ToString() == null || UserDetailsListSavetoDB.ToList()[S].RoleName.ToString() == "")
                        {
                            mUserDetails.RoleName = "";
                        }
                        else
                        {
                            mUserDetails.RoleName = UserDetailsListSavetoDB.ToList()[S].RoleName.ToString();
                        }
                    }
                    catch (Exception ex)
                    {
                        ex.Message.ToString();
                    }

                    try
                    {
                        // This follows the same pattern as RoleName: a null RegisterNumber ends in
                        // the catch and stays unset, and an empty one becomes an empty string.
                        if (UserDetailsListSavetoDB.ToList()[S].RegisterNumber.ToString() == null || UserDetailsListSavetoDB.ToList()[S].RegisterNumber.ToString() == "")
                        {
                            mUserDetails.RegisterNumber = "";
                        }
                        else
                        {
                            mUserDetails.RegisterNumber = UserDetailsListSavetoDB.ToList()[S].RegisterNumber.ToString();
                        }
                    }
                    catch (Exception ex)
                    {
                        ex.Message.ToString();
                    }

                    try
                    {
                        // CountryCode is compared directly, without ToString, so null and empty
                        // both take the first branch and give an empty code.
                        if (UserDetailsListSavetoDB.ToList()[S].CountryCode == null || UserDetailsListSavetoDB.ToList()[S].CountryCode == "")
                        {
                            UserDetailsListSavetoDB.ToList()[S].CountryCode = "";
                            mUserDetails.CountryCode = "";
                        }
                        else
                        {
                            mUserDetails.CountryCode = UserDetailsListSavetoDB.ToList()[S].CountryCode.ToString();
                        }
                    }
                    catch (Exception ex)
                    {
                        ex.Message.ToString();
                    }
                    // MobileNumber is the plain concatenation of code and number. For example,
                    // "44" and "123" give "44123", and an empty code leaves just "123".
                    mUserDetails.MobileNumber = mUserDetails.CountryCode + mUserDetails.contactnumber;
                    try
                    {
                        // A null Locality ends in the catch and stays unset, an empty one is
                        // stored as an empty string, and anything else is copied.
                        if (UserDetailsListSavetoDB.ToList()[S].Locality.ToString() == null || UserDetailsListSavetoDB.ToList()[S].Locality.ToString() == "")
                        {
                            mUserDetails.Locality = "";
                        }
                        else
                        {
                            mUserDetails.Locality = UserDetailsListSavetoDB.ToList()[S].Locality.ToString();
                        }
                    }
                    catch (Exception ex)
                    {
                        ex.Message.ToString();
                    }
                    // A failed write sets the flag to false but the loop continues. Each later row
                    // overwrites the flag, so it reflects only the last row's write.
                    try
                    {
                        ApiConstants._gbconnection.Update(mUserDetails);
                        mResult = true;
                    }
                    catch (Exception)
                    {
                        mResult = false;
                    }
                }

            }
            // True means the final row was written; earlier failures are not visible to the
            // caller.
            return mResult;
        }
        #endregion
    }
}
