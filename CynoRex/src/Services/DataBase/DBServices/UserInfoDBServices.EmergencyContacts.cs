/*
 * Contact-list and emergency-contact rows are written to and read from the local SQLite store
 * through the shared static connection ApiConstants._gbconnection. Each write method copies every
 * incoming entry field by field into a fresh table object before writing it. Along the way it sets
 * empty or null country codes to "", collapses whitespace in contact names and stores the country
 * code joined to the number as the mobile number. The two update methods first query existing rows
 * by the given id and write nothing unless at least one row comes back. The query methods filter
 * one table by a single column.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CynoRex.Services.DataBase.DBInterfaces;
using SQLite;
using System.Linq.Expressions;
using CynoRex.Services.DataBase.Tables;
using System.Threading.Tasks;
using CynoRex.PCLUtils;
using System.Text.RegularExpressions;

namespace CynoRex.Services.DataBase.DBServices
{
    public partial class UserInfoDBServices : IUserInfoDBServices
    {
        #region ContactList
        /// <summary>
        /// Rewrites stored contact rows for id from the incoming list, giving every written object
        /// usercontactdetailsid NId; returns false when no stored row exists for id.
        /// </summary>
        public static bool UpdateContactList(List<usercontactdetails> UserContactDetailsListSavetoDB, int id, int NId)
        {
            bool ret = false;
            List<usercontactdetails> contact = new List<usercontactdetails>();
            // The stored rows are used only to bound the loop; none of their field values are
            // copied into the objects that get written.
            contact = SelectContactDetailsbyID(id);
            if (contact != null)
            {
                if (contact.Count > 0)
                {
                    // The loop runs once per stored row found for id, but it reads the incoming
                    // list at the same index. It stops early when the incoming list holds fewer
                    // entries than there are stored rows.
                    // Extra incoming entries are never read.
                    for (int i = 0; i < contact.Count && i < UserContactDetailsListSavetoDB.Count; i++)
                    {
                        usercontactdetails Uco = new usercontactdetails();
                        // int.Parse, Convert.ToBoolean and the ToString calls sit outside the try,
                        // so a bad or null incoming value throws out of the method, and rows
                        // already updated in earlier iterations stay written.
                        Uco.userid = int.Parse(UserContactDetailsListSavetoDB.ToList()[i].userid.ToString());                    
                        Uco.usercontacttypeid = int.Parse(UserContactDetailsListSavetoDB.ToList()[i].usercontacttypeid.ToString());
                        Uco.contactnumber = (UserContactDetailsListSavetoDB.ToList()[i].contactnumber).ToString();
                        // The same NId is set on every object built in this loop, whichever
                        // incoming entry it came from.
                        Uco.usercontactdetailsid = NId;
                        Uco.usercontacttypename = (UserContactDetailsListSavetoDB.ToList()[i].usercontacttypename).ToString();
                        Uco.contactpreferenceId = int.Parse(UserContactDetailsListSavetoDB.ToList()[i].contactpreferenceId.ToString());
                        Uco.contactpreferencename = (UserContactDetailsListSavetoDB.ToList()[i].contactpreferencename).ToString();
                        Uco.status = UserContactDetailsListSavetoDB.ToList()[i].status;
                        Uco.uploadstatus = UserContactDetailsListSavetoDB.ToList()[i].uploadstatus;
                        Uco.deletestatus = UserContactDetailsListSavetoDB.ToList()[i].deletestatus;
                        Uco.countryId = int.Parse(UserContactDetailsListSavetoDB.ToList()[i].countryId.ToString());
                        Uco.countryname = (UserContactDetailsListSavetoDB.ToList()[i].countryname).ToString();
                        // A null refreshdatetime is stored as "", so a later read sees "" rather
                        // than null for a missing value.
                        if ((UserContactDetailsListSavetoDB.ToList()[i].refreshdatetime == null) ||(UserContactDetailsListSavetoDB.ToList()[i].refreshdatetime == ""))
                        {
                            UserContactDetailsListSavetoDB.ToList()[i].refreshdatetime = "";
                            Uco.refreshdatetime ="";
                        }
                        else
                        {
                            Uco.refreshdatetime = (UserContactDetailsListSavetoDB.ToList()[i].refreshdatetime).ToString();
                        }
                        // CountryCode gets the same treatment, so the concatenation below never
                        // includes the text of a null.
                        if ((UserContactDetailsListSavetoDB.ToList()[i].CountryCode == null) || (UserContactDetailsListSavetoDB.ToList()[i].CountryCode == ""))
                        {
                            UserContactDetailsListSavetoDB.ToList()[i].CountryCode = "";
                            Uco.CountryCode = "";
                        }
                        else
                        {
                            Uco.CountryCode = (UserContactDetailsListSavetoDB.ToList()[i].CountryCode).ToString();
                        }
                        // The flag goes through its string form, so it parses only text that
                        // Convert.ToBoolean accepts, such as "True" or "False"; any other text
                        // throws FormatException.
                        Uco.registeredno = Convert.ToBoolean(UserContactDetailsListSavetoDB.ToList()[i].registeredno.ToString());
                        // The combined number is the plain concatenation of the two fields, for
                        // example CountryCode "44" and contactnumber "12345" give "4412345"; an
                        // empty code leaves just the number.
                        Uco.Mobilenumber = Uco.CountryCode + Uco.contactnumber;
                        try
                        {
                            ApiConstants._gbconnection.Update(Uco);
                            ret = true;
                        }
                        catch (SQLiteException ex)
                        {
                            ret = false;

                        }

                    }


                }

            }

            // ret is overwritten on every iteration, so it reports only the last Update attempted,
            // and a failure on an earlier row is not reflected.
            return ret;
        }

        #endregion
        #region Emergency
        /// <summary>
        /// Inserts one new emergency-contact row per incoming entry; a null or empty list returns
        /// false without touching the database.
        /// </summary>
        public static bool InsertUserEmergencyContactDetails_V1(List<useremergencycontactdetails> UserEmergencyContactDetailsListSavetoDB)
        {
            bool ret = false;
            if (UserEmergencyContactDetailsListSavetoDB != null)
            {
                if (UserEmergencyContactDetailsListSavetoDB.Count > 0)
                {
                    for (int i = 0; i < UserEmergencyContactDetailsListSavetoDB.Count; i++)
                    {
                        useremergencycontactdetails um = new useremergencycontactdetails();
                        um.userid = int.Parse(UserEmergencyContactDetailsListSavetoDB.ToList()[i].userid.ToString());
                        um.emergencycontactid = int.Parse(UserEmergencyContactDetailsListSavetoDB.ToList()[i].emergencycontactid.ToString());
                        try
                        {
                            // Each run of whitespace becomes one space without trimming, so "Ann
                            // \t Lee" becomes "Ann Lee" and " Ann" stays " Ann".
                            um.contactname = Regex.Replace(UserEmergencyContactDetailsListSavetoDB.ToList()[i].contactname.ToString(), @"\s+", " ");
                        }
                        catch (Exception ex)
                        {
                            string bb = ex.Message.ToString();
                            um.contactname = UserEmergencyContactDetailsListSavetoDB.ToList()[i].contactname.ToString();
                        }
                        um.relationid = int.Parse(UserEmergencyContactDetailsListSavetoDB.ToList()[i].relationid.ToString());
                        um.contactnumber = UserEmergencyContactDetailsListSavetoDB.ToList()[i].contactnumber.ToString();
                        um.relationtypename = UserEmergencyContactDetailsListSavetoDB.ToList()[i].relationtypename.ToString();
                        um.relationname = UserEmergencyContactDetailsListSavetoDB.ToList()[i].relationname.ToString();
                        um.status = UserEmergencyContactDetailsListSavetoDB.ToList()[i].status;
                        um.uploadstatus = UserEmergencyContactDetailsListSavetoDB.ToList()[i].uploadstatus;
                        um.deletestatus = UserEmergencyContactDetailsListSavetoDB.ToList()[i].deletestatus;

                        um.CountryID = UserEmergencyContactDetailsListSavetoDB.ToList()[i].CountryID;
                        // An exception while reading CountryCode is swallowed, leaving
                        // um.CountryCode at whatever the new object holds by default.
                        try
                        {
                            if ((UserEmergencyContactDetailsListSavetoDB.ToList()[i].CountryCode == null) || (UserEmergencyContactDetailsListSavetoDB.ToList()[i].CountryCode == ""))
                            {
                                UserEmergencyContactDetailsListSavetoDB.ToList()[i].CountryCode = "";
                                um.CountryCode = "";
                            }
                            else
                            {
                                um.CountryCode = UserEmergencyContactDetailsListSavetoDB.ToList()[i].CountryCode.ToString();
                            }
                        }
                        catch (Exception ex)
                        {
                            string bb = ex.Message.ToString();
                        }
                        // The same concatenation as in UpdateContactList, so MobileNumber carries
                        // the country code while contactnumber keeps the bare number.
                        um.MobileNumber = um.CountryCode + um.contactnumber;
                        try
                        {
                            // Each Insert runs on its own with no enclosing transaction, so rows
                            // inserted before a failing one remain in the table.
                            ApiConstants._gbconnection.Insert(um);
                            ret = true;
                        }
                        catch (Exception ex)
                        {
                            ret = false;

                        }

                    }


                }

            }
            // As in the update methods, the result reflects only the final Insert, not whether all
            // of them succeeded.
            return ret;
        }

        /// <summary>
        /// Filters on emergencycontactid, not userid, and returns an empty list when nothing
        /// matches.
        /// </summary>
        public static List<useremergencycontactdetails> SelectEmergencyDetailsbyID(int uid)
        {
            var v = new List<useremergencycontactdetails>();
            var v2 = ApiConstants._gbconnection.Table<useremergencycontactdetails>();
            var a = v2.Where(x => x.emergencycontactid.Equals(uid));
            return a.ToList();
        }
        /// <summary>
        /// Nothing is awaited, so the query runs synchronously on the caller's thread and the Task
        /// is already complete when returned.
        /// </summary>
        public static async Task<List<useremergencycontactdetails>> SelectEmergencyDetailsbyPhNO(string phno)
        {
            try
            {
                var v = new List<useremergencycontactdetails>();
                var v2 = ApiConstants._gbconnection.Table<useremergencycontactdetails>();
                // Matches contactnumber exactly, and that field holds the number without its
                // country code; a number prefixed with its code matches only if it was stored that
                // way in contactnumber.
                var a = v2.Where(x => x.contactnumber.Equals(phno));
                return a.ToList(); ;
            }
            catch (Exception ex)
            {
                string av = ex.Message.ToString();
                // Any failure yields null instead of an empty list, so callers must check for null
                // as well as for zero rows.
                return null;
            }
            

        }

        /// <summary>
        /// Looks up login rows whose username equals the given phone number; there is no try here,
        /// so query errors reach the caller.
        /// </summary>
        public static List<userlogindetails> SelectUserLoginDetailsbyPhNO(string phno)
        {
            var v = new List<userlogindetails>();
            var v2 = ApiConstants._gbconnection.Table<userlogindetails>();
            var a = v2.Where(x => x.username.Equals(phno));
            return a.ToList();
        }

        /// <summary>
        /// Rewrites emergency-contact rows from the incoming list, stamping each with
        /// emergencycontactid NId; returns false when either the stored rows for Id or the incoming
        /// list is null or empty.
        /// </summary>
        public static bool UpdateUserEmergencyContactDetails_V1(List<useremergencycontactdetails> UserEmergencyContactDetailsListSavetoDB,int Id, int NId,int FriendId)
        {
            bool ret = false;
            List<useremergencycontactdetails> contact = new List<useremergencycontactdetails>();
            // Rows are found by emergencycontactid equal to Id, through
            // SelectEmergencyDetailsbyID.
            contact = SelectEmergencyDetailsbyID(Id);
            if ((contact != null) && (UserEmergencyContactDetailsListSavetoDB != null))
            {
                if ((contact.Count > 0) && (UserEmergencyContactDetailsListSavetoDB.Count > 0))
                {
                    // Unlike UpdateContactList, this loop runs over the whole incoming list,
                    // however many stored rows were found; the stored rows only decide whether the
                    // loop runs at all.
                    for (int i = 0; i < UserEmergencyContactDetailsListSavetoDB.Count; i++)
                    {
                        useremergencycontactdetails Uco = new useremergencycontactdetails();
                        Uco.userid = int.Parse(UserEmergencyContactDetailsListSavetoDB.ToList()[i].userid.ToString());
                        Uco.emergencycontactid = NId;
                        try
                        {
                            // Same whitespace collapsing as on insert, so an updated name is
                            // normalised the same way as a newly inserted one.
                            Uco.contactname = Regex.Replace(UserEmergencyContactDetailsListSavetoDB.ToList()[i].contactname.ToString(), @"\s+", " ");
                        }
                        catch (Exception ex)
                        {
                            string bb = ex.Message.ToString();
                            Uco.contactname = UserEmergencyContactDetailsListSavetoDB.ToList()[i].contactname.ToString();
                        }
                        Uco.relationid = int.Parse(UserEmergencyContactDetailsListSavetoDB.ToList()[i].relationid.ToString());                   
                        Uco.contactnumber = (UserEmergencyContactDetailsListSavetoDB.ToList()[i].contactnumber).ToString();
                        Uco.relationtypename = (UserEmergencyContactDetailsListSavetoDB.ToList()[i].relationtypename).ToString();
                        Uco.relationname = (UserEmergencyContactDetailsListSavetoDB.ToList()[i].relationname).ToString();
                        Uco.status = UserEmergencyContactDetailsListSavetoDB.ToList()[i].status;
                        Uco.uploadstatus = UserEmergencyContactDetailsListSavetoDB.ToList()[i].uploadstatus;
                        Uco.deletestatus = UserEmergencyContactDetailsListSavetoDB.ToList()[i].deletestatus;

                        Uco.CountryID = UserEmergencyContactDetailsListSavetoDB.ToList()[i].CountryID;

                        try
                        {
                            // Only the new object gets "" here; the incoming entry itself is left
                            // as it was.
                            if ((UserEmergencyContactDetailsListSavetoDB.ToList()[i].CountryCode == null) || (UserEmergencyContactDetailsListSavetoDB.ToList()[i].CountryCode == ""))
                            {
                                Uco.CountryCode = "";
                            }
                            else
                            {
                                Uco.CountryCode = (UserEmergencyContactDetailsListSavetoDB.ToList()[i].CountryCode).ToString();
                            }
                        }
                        catch (Exception ex)
                        {
                            string bb = ex.Message.ToString();
                        }

                        Uco.MobileNumber = Uco.CountryCode + Uco.contactnumber;
                        try
                        {
                            // Update is assumed to locate the existing row from the values set on
                            // Uco, so what it matches depends on which of those fields the table
                            // maps as its key.
                            ApiConstants._gbconnection.Update(Uco);
                            ret = true;
                        }
                        catch (Exception ex1)
                        {
                            ret = false;

                        }

                    }


                }

            }

            // The result again reflects only the last Update performed.
            return ret;
        }

        /// <summary>
        /// Instance counterpart of InsertUserEmergencyContactDetails_V1 with the same copying,
        /// normalisation and result rules, but it reads each incoming entry once by index.
        /// </summary>
        public bool InsertUserEmergencyContactDetails(List<useremergencycontactdetails> UserEmergencyContactDetailsListSavetoDB)
        {
            bool ret = false;
            if (UserEmergencyContactDetailsListSavetoDB != null)
            {
                if (UserEmergencyContactDetailsListSavetoDB.Count > 0)
                {
                    for (int i = 0; i < UserEmergencyContactDetailsListSavetoDB.Count; i++)
                    {
                        // source is the caller's own entry; only the new object um is written, and
                        // source is never modified.
                        useremergencycontactdetails source = UserEmergencyContactDetailsListSavetoDB[i];
                        useremergencycontactdetails um = new useremergencycontactdetails();
                        um.userid = int.Parse(source.userid.ToString());
                        um.emergencycontactid = int.Parse(source.emergencycontactid.ToString());
                        try
                        {
                            um.contactname = Regex.Replace(source.contactname.ToString(), @"\s+", " ");
                        }
                        catch (Exception ex)
                        {
                            string bb = ex.Message.ToString();
                            um.contactname = source.contactname.ToString();
                        }
                        um.relationid = int.Parse(source.relationid.ToString());
                        um.contactnumber = source.contactnumber.ToString();
                        um.relationtypename = source.relationtypename.ToString();
                        um.relationname = source.relationname.ToString();
                        um.status = source.status;
                        um.uploadstatus = source.uploadstatus;
                        um.deletestatus = source.deletestatus;

                        um.CountryID = source.CountryID;
                        try
                        {
                            if ((source.CountryCode == null) || (source.CountryCode == ""))
                            {
                                um.CountryCode = "";
                            }
                            else
                            {
                                um.CountryCode = source.CountryCode.ToString();
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failure reading CountryCode is swallowed, so um.MobileNumber below
                            // may hold only the bare contact number.
                            string bb = ex.Message.ToString();
                        }
                        um.MobileNumber = um.CountryCode + um.contactnumber;
                        try
                        {
                            ApiConstants._gbconnection.Insert(um);
                            ret = true;
                        }
                        catch (Exception ex)
                        {
                            ret = false;
                        }
                    }
                }
            }
            // false means the list was null or empty or the last Insert failed; earlier rows may
            // still have been inserted.
            return ret;
        }
        #endregion
    }
}
