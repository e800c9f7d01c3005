/*
 * Copies contact-detail records into a local SQLite table through the shared connection
 * ApiConstants._gbconnection. Three insert methods build a fresh usercontactdetails row for each
 * input item, turn a null country code or refresh time into an empty string, and build
 * Mobilenumber from the country code and number. Each then tries Insert and falls back to Update
 * when Insert throws. SelectContactDetailsbyID finds stored rows by usercontactdetailsid.
 * UpdateContactList_Edit uses that lookup to decide whether to write, and to carry refreshdatetime
 * and registeredno over from the stored row.
 */
using SQLite;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.Tables;
using System;
using System.Linq;
using CynoRex.Models.WebApiModelAsync;
using System.Collections.Generic;
using CynoRex.PCLUtils;

namespace CynoRex.Services.DataBase.DBServices
{
    public partial class UserInfoDBServices : IUserInfoDBServices
    {
        #region ObjUserContactDetail Async

        /// <summary>
        /// Maps each ObjUserContactDetail to a new usercontactdetails row and writes it. createdby
        /// and updatedby are copied, but status, uploadstatus and deletestatus are not, so they
        /// keep the row type's defaults.
        /// </summary>
        public bool InsertUserContactDetailsforAsync(List<ObjUserContactDetail> UserContactDetailsListSavetoDB)
        {
            // Each item overwrites result, so the return value reflects only the last item. With
            // three items where only the last write fails, the method returns false even though
            // two rows were stored.
            bool result = false;
            // A null or empty list skips the loop and returns false without touching the database.
            if (UserContactDetailsListSavetoDB != null && UserContactDetailsListSavetoDB.Count > 0)
            {
                for (int i = 0; i < UserContactDetailsListSavetoDB.Count; i++)
                {
                    usercontactdetails _userContactDetails = new usercontactdetails();
                    // Each numeric field goes through ToString and Int32.Parse. A null field, or
                    // text Int32.Parse rejects, throws here outside any try, so the exception
                    // leaves the method and later items are not written.
                    _userContactDetails.userid = Int32.Parse(UserContactDetailsListSavetoDB.ToList()[i].UserID.ToString());
                    _userContactDetails.usercontacttypeid = Int32.Parse(UserContactDetailsListSavetoDB.ToList()[i].UserContactTypeID.ToString());
                    _userContactDetails.contactnumber = UserContactDetailsListSavetoDB.ToList()[i].ContactNumber.ToString();
                    _userContactDetails.usercontactdetailsid = Int32.Parse(UserContactDetailsListSavetoDB.ToList()[i].UserContactDetailsID.ToString());
                    _userContactDetails.usercontacttypename = UserContactDetailsListSavetoDB.ToList()[i].UserContactTypeName.ToString();
                    _userContactDetails.contactpreferenceId = Int32.Parse(UserContactDetailsListSavetoDB.ToList()[i].ContactPreferenceId.ToString());
                    _userContactDetails.contactpreferencename = UserContactDetailsListSavetoDB.ToList()[i].ContactPreferenceName.ToString();
                    // createdby and updatedby are filled only in this method; the two list-of-row
                    // overloads below leave them at their defaults.
                    _userContactDetails.createdby = Int32.Parse(UserContactDetailsListSavetoDB.ToList()[i].CreatedBy.ToString());
                    _userContactDetails.updatedby = Int32.Parse(UserContactDetailsListSavetoDB.ToList()[i].UpdatedBy.ToString());
                    _userContactDetails.countryId = Int32.Parse(UserContactDetailsListSavetoDB.ToList()[i].CountryID.ToString());
                    _userContactDetails.countryname = UserContactDetailsListSavetoDB.ToList()[i].CountryName.ToString();
                    // Null and empty are treated the same, and the stored column always gets a
                    // string, never null.
                    if (UserContactDetailsListSavetoDB.ToList()[i].RefreshDateTime == null || UserContactDetailsListSavetoDB.ToList()[i].RefreshDateTime == "")
                    {
                        // Writing through ToList()[i] changes the caller's item, because the
                        // copied list holds the same object references. A null RefreshDateTime on
                        // the input becomes "" after the call.
                        UserContactDetailsListSavetoDB.ToList()[i].RefreshDateTime = "";
                        _userContactDetails.refreshdatetime = "";
                    }
                    else
                    {
                        _userContactDetails.refreshdatetime = UserContactDetailsListSavetoDB.ToList()[i].RefreshDateTime.ToString();
                    }
                    if (UserContactDetailsListSavetoDB.ToList()[i].CountryCode == null || UserContactDetailsListSavetoDB.ToList()[i].CountryCode == "")
                    {
                        UserContactDetailsListSavetoDB.ToList()[i].CountryCode = "";
                        _userContactDetails.CountryCode = "";
                    }
                    else
                    {
                        _userContactDetails.CountryCode = UserContactDetailsListSavetoDB.ToList()[i].CountryCode.ToString();
                    }
                    // Convert.ToBoolean reads the text form back, so a value whose ToString gives
                    // "True" or "False" maps to true or false. Any other text throws before the
                    // write.
                    _userContactDetails.registeredno = Convert.ToBoolean(UserContactDetailsListSavetoDB.ToList()[i].RegisteredNo.ToString());
                    // CountryCode has already been normalised, so a null code adds nothing. For
                    // example, "+1" and "5550100" give "+15550100", while an empty code gives
                    // "5550100".
                    _userContactDetails.Mobilenumber = _userContactDetails.CountryCode + _userContactDetails.contactnumber;
                    try
                    {
                        // When Insert throws, for example because a row with the same primary key
                        // exists, control falls through to Update with the same object.
                        ApiConstants._gbconnection.Insert(_userContactDetails);
                        result = true;
                    }
                    catch (Exception ex)
                    {
                        result = false;
                        try
                        {
                            // Update rewrites the stored row matched by the table's primary key.
                            // If it also throws, the item is left unwritten and the loop moves on.
                            ApiConstants._gbconnection.Update(_userContactDetails);
                            result = true;
                        }
                        catch (Exception ex1)
                        {
                            result = false;
                        }
                    }
                }
            }
            return result;
        }

        #endregion ObjUserContactDetail Async

        #region Insert/Update
        /// <summary>
        /// Does the same field mapping for items that are already usercontactdetails rows. It
        /// copies the three status fields but not createdby or updatedby.
        /// </summary>
        public bool InsertUserContactDetails(List<usercontactdetails> UserContactDetailsListSavetoDB)
        {
            bool result = false;
            if (UserContactDetailsListSavetoDB != null && UserContactDetailsListSavetoDB.Count > 0)
            {
                for (int i = 0; i < UserContactDetailsListSavetoDB.Count; i++)
                {
                    usercontactdetails _userContactDetails = new usercontactdetails();
                    _userContactDetails.userid = Int32.Parse(UserContactDetailsListSavetoDB.ToList()[i].userid.ToString());
                    _userContactDetails.usercontacttypeid = Int32.Parse(UserContactDetailsListSavetoDB.ToList()[i].usercontacttypeid.ToString());
                    _userContactDetails.contactnumber = UserContactDetailsListSavetoDB.ToList()[i].contactnumber.ToString();
                    _userContactDetails.usercontactdetailsid = Int32.Parse(UserContactDetailsListSavetoDB.ToList()[i].usercontactdetailsid.ToString());
                    _userContactDetails.usercontacttypename = UserContactDetailsListSavetoDB.ToList()[i].usercontacttypename.ToString();
                    _userContactDetails.contactpreferenceId = Int32.Parse(UserContactDetailsListSavetoDB.ToList()[i].contactpreferenceId.ToString());
                    _userContactDetails.contactpreferencename = UserContactDetailsListSavetoDB.ToList()[i].contactpreferencename.ToString();
                    // status, uploadstatus and deletestatus are assigned directly, without
                    // parsing, so they keep the input's values.
                    _userContactDetails.status = UserContactDetailsListSavetoDB.ToList()[i].status;
                    _userContactDetails.uploadstatus = UserContactDetailsListSavetoDB.ToList()[i].uploadstatus;
                    _userContactDetails.deletestatus = UserContactDetailsListSavetoDB.ToList()[i].deletestatus;
                    _userContactDetails.countryId = Int32.Parse(UserContactDetailsListSavetoDB.ToList()[i].countryId.ToString());
                    _userContactDetails.countryname = UserContactDetailsListSavetoDB.ToList()[i].countryname.ToString();
                    if (UserContactDetailsListSavetoDB.ToList()[i].refreshdatetime == null || UserContactDetailsListSavetoDB.ToList()[i].refreshdatetime == "")
                    {
                        UserContactDetailsListSavetoDB.ToList()[i].refreshdatetime = "";
                        _userContactDetails.refreshdatetime = "";
                    }
                    else
                    {
                        _userContactDetails.refreshdatetime = UserContactDetailsListSavetoDB.ToList()[i].refreshdatetime.ToString();
                    }
                    if (UserContactDetailsListSavetoDB.ToList()[i].CountryCode == null || UserContactDetailsListSavetoDB.ToList()[i].CountryCode == "")
                    {
                        UserContactDetailsListSavetoDB.ToList()[i].CountryCode = "";
                        _userContactDetails.CountryCode = "";
                    }
                    else
                    {
                        _userContactDetails.CountryCode = UserContactDetailsListSavetoDB.ToList()[i].CountryCode.ToString();
                    }
                    // registeredno is round-tripped through its text form, as in the
                    // ObjUserContactDetail mapping above.
                    _userContactDetails.registeredno = Convert.ToBoolean(UserContactDetailsListSavetoDB.ToList()[i].registeredno.ToString());
                    
                    // Mobilenumber is always rebuilt from the normalised code and number, so any
                    // Mobilenumber on the input item is ignored.
                    _userContactDetails.Mobilenumber = _userContactDetails.CountryCode + _userContactDetails.contactnumber;
                   
                    try
                    {
                        ApiConstants._gbconnection.Insert(_userContactDetails);
                        result = true;
                    }
                    catch (Exception ex)
                    {
                        result = false;
                        try
                        {
                            ApiConstants._gbconnection.Update(_userContactDetails);
                            result = true;
                        }
                        catch (Exception ex1)
                        {
                            result = false;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// A static copy of InsertUserContactDetails with the same mapping, the same
        /// Insert-then-Update fallback and the same last-item result. Callers can use it without an
        /// instance.
        /// </summary>
        public static bool InsertUserContactDetails_v1(List<usercontactdetails> UserContactDetailsListSavetoDB)
        {
            bool result = false;
            if (UserContactDetailsListSavetoDB != null && UserContactDetailsListSavetoDB.Count > 0)
            {
                for (int i = 0; i < UserContactDetailsListSavetoDB.Count; i++)
                {
                    usercontactdetails _userContactDetails = new usercontactdetails();
                    _userContactDetails.userid = Int32.Parse(UserContactDetailsListSavetoDB.ToList()[i].userid.ToString());
                    _userContactDetails.usercontacttypeid = Int32.Parse(UserContactDetailsListSavetoDB.ToList()[i].usercontacttypeid.ToString());
                    _userContactDetails.contactnumber = UserContactDetailsListSavetoDB.ToList()[i].contactnumber.ToString();
                    _userContactDetails.usercontactdetailsid = Int32.Parse(UserContactDetailsListSavetoDB.ToList()[i].usercontactdetailsid.ToString());
                    _userContactDetails.usercontacttypename = UserContactDetailsListSavetoDB.ToList()[i].usercontacttypename.ToString();
                    _userContactDetails.contactpreferenceId = Int32.Parse(UserContactDetailsListSavetoDB.ToList()[i].contactpreferenceId.ToString());
                    _userContactDetails.contactpreferencename = UserContactDetailsListSavetoDB.ToList()[i].contactpreferencename.ToString();
                    _userContactDetails.status = UserContactDetailsListSavetoDB.ToList()[i].status;
                    _userContactDetails.uploadstatus = UserContactDetailsListSavetoDB.ToList()[i].uploadstatus;
                    _userContactDetails.deletestatus = UserContactDetailsListSavetoDB.ToList()[i].deletestatus;
                    _userContactDetails.countryId = Int32.Parse(UserContactDetailsListSavetoDB.ToList()[i].countryId.ToString());
                    _userContactDetails.countryname = UserContactDetailsListSavetoDB.ToList()[i].countryname.ToString();
                    if (UserContactDetailsListSavetoDB.ToList()[i].refreshdatetime == null || UserContactDetailsListSavetoDB.ToList()[i].refreshdatetime == "")
                    {
                        UserContactDetailsListSavetoDB.ToList()[i].refreshdatetime = "";
                        _userContactDetails.refreshdatetime = "";
                    }
                    else
                    {
                        _userContactDetails.refreshdatetime = UserContactDetailsListSavetoDB.ToList()[i].refreshdatetime.ToString();
                    }
                    if (UserContactDetailsListSavetoDB.ToList()[i].CountryCode == null || UserContactDetailsListSavetoDB.ToList()[i].CountryCode == "")
                    {
                        UserContactDetailsListSavetoDB.ToList()[i].CountryCode = "";
                        _userContactDetails.CountryCode = "";
                    }
                    else
                    {
                        _userContactDetails.CountryCode = UserContactDetailsListSavetoDB.ToList()[i].CountryCode.ToString();
                    }
                    _userContactDetails.registeredno = Convert.ToBoolean(UserContactDetailsListSavetoDB.ToList()[i].registeredno.ToString());
                    _userContactDetails.Mobilenumber = _userContactDetails.CountryCode + _userContactDetails.contactnumber;

                    try
                    {
                        ApiConstants._gbconnection.Insert(_userContactDetails);
                        result = true;
                    }
                    catch (Exception ex)
                    {
                        result = false;
                        try
                        {
                            ApiConstants._gbconnection.Update(_userContactDetails);
                            result = true;
                        }
                        catch (Exception ex1)
                        {
                            result = false;
                        }
                    }
                }
            }
            return result;
        }
        #endregion

        #region Select

        /// <summary>
        /// Despite the parameter name, uid is matched against usercontactdetailsid, not userid.
        /// </summary>
        public static List<usercontactdetails> SelectContactDetailsbyID(int uid)
        {
            List<usercontactdetails> list = new List<usercontactdetails>();
            // ToList always produces a list, so a missing id gives an empty list rather than null.
            // The list created on the line above is simply replaced.
            list = ApiConstants._gbconnection.Table<usercontactdetails>().Where(x => x.usercontactdetailsid.Equals(uid)).ToList();
            return list;
        }
        #endregion


        #region update
        /// <summary>
        /// Updates rows only when a stored row with usercontactdetailsid equal to id exists. Each
        /// item is written with Update alone; there is no Insert, so items with no stored row are
        /// not added.
        /// </summary>
        public static bool UpdateContactList_Edit(List<usercontactdetails> UserContactDetailsListSavetoDB,int id)
        {
            bool result = false;
            List<usercontactdetails> lstUser = new List<usercontactdetails>();
            // The lookup decides whether any write happens, and the loop runs over the input list.
            // The field values themselves come from the input list at the same index.
            lstUser = SelectContactDetailsbyID(id);
            // If the lookup finds nothing, no item is written and the method returns false.
            if (lstUser != null && lstUser.Count>0)
            {
                // The input list is read without a null check, so a null list throws here once the
                // lookup has found a row.
                for (int i = 0; i < UserContactDetailsListSavetoDB.Count; i++)
                {
                    // refreshdatetime and registeredno are kept from the stored row. Update
                    // replaces every column of the matched row.
                    usercontactdetails _userContactDetails = new usercontactdetails();
                    _userContactDetails.userid = Int32.Parse(UserContactDetailsListSavetoDB.ToList()[i].userid.ToString());
                    _userContactDetails.usercontacttypeid = Int32.Parse(UserContactDetailsListSavetoDB.ToList()[i].usercontacttypeid.ToString());
                    _userContactDetails.contactnumber = UserContactDetailsListSavetoDB.ToList()[i].contactnumber.ToString();
                    _userContactDetails.usercontactdetailsid = UserContactDetailsListSavetoDB.ToList()[i].usercontactdetailsid;
                    // A second lookup per item, keyed by that item's own usercontactdetailsid,
                    // which may differ from id.
                    var _storedContactDetails = SelectContactDetailsbyID(_userContactDetails.usercontactdetailsid).FirstOrDefault();
                    // When no stored row matches the item, refreshdatetime and registeredno keep
                    // the new object's defaults, and Update writes those defaults.
                    if (_storedContactDetails != null)
                    {
                        _userContactDetails.refreshdatetime = _storedContactDetails.refreshdatetime;
                        _userContactDetails.registeredno = _storedContactDetails.registeredno;
                    }
                    _userContactDetails.usercontacttypename = UserContactDetailsListSavetoDB.ToList()[i].usercontacttypename.ToString();
                    _userContactDetails.contactpreferenceId=Int32.Parse(UserContactDetailsListSavetoDB.ToList()[i].contactpreferenceId.ToString());
                    _userContactDetails.contactpreferencename = UserContactDetailsListSavetoDB.ToList()[i].contactpreferencename.ToString();
                    _userContactDetails.status = UserContactDetailsListSavetoDB.ToList()[i].status;
                    _userContactDetails.uploadstatus = UserContactDetailsListSavetoDB.ToList()[i].uploadstatus;
                    _userContactDetails.deletestatus = UserContactDetailsListSavetoDB.ToList()[i].deletestatus;
                    _userContactDetails.countryId = Int32.Parse(UserContactDetailsListSavetoDB.ToList()[i].countryId.ToString());
                    try
                    {
                        // Unlike the insert methods, countryname is normalised here, so a null
                        // name is stored as "" instead of throwing on ToString.
                        if (UserContactDetailsListSavetoDB.ToList()[i].countryname == null || UserContactDetailsListSavetoDB.ToList()[i].countryname == "")
                        {
                            UserContactDetailsListSavetoDB.ToList()[i].countryname = "";
                            _userContactDetails.countryname = "";
                        }
                        else
                        {
                            _userContactDetails.countryname = UserContactDetailsListSavetoDB.ToList()[i].countryname.ToString();
                        }
                    }
                    catch(Exception e)
                    {
                        // The message is kept only in a local and not passed on. If this block
                        // throws, countryname keeps its default and the write still goes ahead.
                        var msg = e.Message;
                    }
                    // As in the insert methods, the empty string is also written back to the
                    // caller's item.
                    if (UserContactDetailsListSavetoDB.ToList()[i].CountryCode == null || UserContactDetailsListSavetoDB.ToList()[i].CountryCode == "")
                    {
                        UserContactDetailsListSavetoDB.ToList()[i].CountryCode = "";
                        _userContactDetails.CountryCode = "";
                    }
                    else
                    {
                        _userContactDetails.CountryCode = UserContactDetailsListSavetoDB.ToList()[i].CountryCode.ToString();
                    }
                    // Mobilenumber is rebuilt from the incoming code and number, not from the
                    // stored row.
                    _userContactDetails.Mobilenumber = _userContactDetails.CountryCode + _userContactDetails.contactnumber;
                    try
                    {
                        // result is true whenever Update returns without throwing; the row count
                        // it returns is not checked. Only SQLiteException is caught, so any other
                        // exception leaves the method.
                        ApiConstants._gbconnection.Update(_userContactDetails);
                        result = true;
                    }
                    catch (SQLiteException ex)
                    {
                        result = false;
                    }
                }
            }
            // As in the insert methods, this reflects only the last item's Update.
            return result;
        }
        #endregion
    }
}
