/*
 * Reads and writes postal addresses, and looks up emergency contacts, doctors and contact details,
 * through the SQLite connection in ApiConstants._gbconnection, which every method here shares.
 * Insert and update copy each incoming row field by field into a new userpostaladdress and pass it
 * to the connection. Both update paths first require that a stored address with the given
 * useraddressid exists. Writes return one bool for the whole list, and database exceptions are
 * caught and turned into false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CynoRex.PCLUtils;
using PCLStorage;
using SQLite;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.DataBase.DBInterfaces;


namespace CynoRex.Services.DataBase.DBServices
{
    public partial class UserInfoDBServices :IUserInfoDBServices
    {
        #region Insert

        /// <summary>
        /// Inserts one new row per list entry. The flag is overwritten on each pass, so it reflects
        /// only the last insert: with three rows where only the second throws, the result is still
        /// true. A null or empty list returns false without touching the database.
        /// </summary>
        public static Boolean InsertUserPostalAddressDetails_V1(List<userpostaladdress> UserPostalAddressDetailsListSavetoDB)
        {
            bool success=false;
            if(UserPostalAddressDetailsListSavetoDB!=null && UserPostalAddressDetailsListSavetoDB.Count>0)
            {
                for (int i = 0; i < UserPostalAddressDetailsListSavetoDB.Count; i++)
                {
                    userpostaladdress tblold_pos = new userpostaladdress();
                    // Parse runs outside the try block, so a value whose text is not a valid int
                    // throws out of the method instead of yielding false.
                    tblold_pos.userid = int.Parse(UserPostalAddressDetailsListSavetoDB.ToList()[i].userid.ToString());
                    tblold_pos.useraddressid = int.Parse(UserPostalAddressDetailsListSavetoDB.ToList()[i].useraddressid.ToString());
                    tblold_pos.addresstypeid= int.Parse(UserPostalAddressDetailsListSavetoDB.ToList()[i].addresstypeid.ToString());
                    // Text fields are copied as they are, so one left null (an address without a
                    // GooglePlaceID) is stored as null.
                    tblold_pos.addresstypename= UserPostalAddressDetailsListSavetoDB.ToList()[i].addresstypename;
                    tblold_pos.addresstext = UserPostalAddressDetailsListSavetoDB.ToList()[i].addresstext;
                    tblold_pos.FullAddress = UserPostalAddressDetailsListSavetoDB.ToList()[i].FullAddress;
                    tblold_pos.GooglePlaceID = UserPostalAddressDetailsListSavetoDB.ToList()[i].GooglePlaceID;
                    tblold_pos.status= UserPostalAddressDetailsListSavetoDB.ToList()[i].status;
                    tblold_pos.uploadstatus = UserPostalAddressDetailsListSavetoDB.ToList()[i].uploadstatus;
                    tblold_pos.deletestatus = UserPostalAddressDetailsListSavetoDB.ToList()[i].deletestatus;

                    // Each insert is tried on its own, so a failing row does not stop later rows
                    // from being inserted.
                    try
                    {
                        ApiConstants._gbconnection.Insert(tblold_pos);
                        success = true;
                    }
                    catch (Exception)
                    {
                        success=false;
                    }
                }
            }
            return success;
        }

       

        #endregion

        #region BY ID 

        /// <summary>
        /// Returns every stored address whose useraddressid equals uid, or an empty list when none
        /// match; the update and delete paths use Count &gt; 0 as an existence test.
        /// </summary>
        public static List<userpostaladdress> SelectPostalDetailsbyID(int uid)
        {
            new List<userpostaladdress>();


            return ApiConstants._gbconnection.Table<userpostaladdress>().Where(x => x.useraddressid.Equals(uid)).ToList();
        }


       
        #endregion

        #region Update

        /// <summary>
        /// Id only gates the call: the rows written are chosen by each copied object's primary key,
        /// since sqlite-net's Update matches on it. If no address has useraddressid Id, nothing is
        /// written and false is returned. The flag reflects the last row only.
        /// </summary>
        public static Boolean UpdateUserPostalAddressDetails_V1_Edit(List<userpostaladdress> UserPostalAddressDetailsListSavetoDB, int Id)
        {
            bool success=false;
            List<userpostaladdress> l_post_update = new List<userpostaladdress>();
            l_post_update = SelectPostalDetailsbyID(Id);
            if (l_post_update != null && l_post_update.Count > 0)
            {
                if (UserPostalAddressDetailsListSavetoDB != null && UserPostalAddressDetailsListSavetoDB.Count > 0)
                {
                    for (var i = 0; i < UserPostalAddressDetailsListSavetoDB.Count; i++)
                    {
                        userpostaladdress tblold_pos = new userpostaladdress();
                        tblold_pos.userid = int.Parse(UserPostalAddressDetailsListSavetoDB.ToList()[i].userid.ToString());
                        tblold_pos.useraddressid = int.Parse(UserPostalAddressDetailsListSavetoDB.ToList()[i].useraddressid.ToString());
                        // Unlike the insert path, addresstypeid is assigned directly, with no
                        // Parse round trip.
                        tblold_pos.addresstypeid = UserPostalAddressDetailsListSavetoDB.ToList()[i].addresstypeid;
                        tblold_pos.addresstypename = UserPostalAddressDetailsListSavetoDB.ToList()[i].addresstypename;
                        tblold_pos.addresstext = UserPostalAddressDetailsListSavetoDB.ToList()[i].addresstext;
                        tblold_pos.FullAddress = UserPostalAddressDetailsListSavetoDB.ToList()[i].FullAddress;
                        tblold_pos.GooglePlaceID = UserPostalAddressDetailsListSavetoDB.ToList()[i].GooglePlaceID;
                        tblold_pos.status = UserPostalAddressDetailsListSavetoDB.ToList()[i].status;
                        tblold_pos.uploadstatus = UserPostalAddressDetailsListSavetoDB.ToList()[i].uploadstatus;
                        tblold_pos.deletestatus = UserPostalAddressDetailsListSavetoDB.ToList()[i].deletestatus;
                        try
                        {
                            // Update reports the number of rows changed rather than throwing when
                            // none match, and that count is ignored, so success becomes true even
                            // if no row was changed.
                            ApiConstants._gbconnection.Update(tblold_pos);
                            success = true;
                        }
                        catch (Exception)
                        {
                            success=false;
                        }

                    }
                }

            }
            return success;
        }

        /// <summary>
        /// Uses the same gate and copy as the edit path, but every written row gets useraddressid
        /// NId instead of its own value. For example, with Id 5 stored and NId 9, each incoming row
        /// is written with useraddressid 9.
        /// </summary>
        public static Boolean UpdateUserPostalAddressDetails_V1(List<userpostaladdress> UserPostalAddressDetailsListSavetoDB, int Id, int NId)
        {
            bool success=false;
            List<userpostaladdress> l_post_update = new List<userpostaladdress>();
            l_post_update = SelectPostalDetailsbyID(Id);
            if (l_post_update != null && l_post_update.Count > 0)
            {
                if (UserPostalAddressDetailsListSavetoDB != null && UserPostalAddressDetailsListSavetoDB.Count > 0)
                {
                    for (var i = 0; i < UserPostalAddressDetailsListSavetoDB.Count; i++)
                    {
                        userpostaladdress tblold_pos = new userpostaladdress();
                        tblold_pos.userid = int.Parse(UserPostalAddressDetailsListSavetoDB.ToList()[i].userid.ToString());
                        tblold_pos.useraddressid = NId;
                        // Fills addresstypeid from the incoming row's addresstypeid field.
                        tblold_pos.addresstypeid = UserPostalAddressDetailsListSavetoDB.ToList()[i].addresstypeid;
                        tblold_pos.addresstypename = UserPostalAddressDetailsListSavetoDB.ToList()[i].addresstypename;
                        tblold_pos.FullAddress = UserPostalAddressDetailsListSavetoDB.ToList()[i].FullAddress;
                        tblold_pos.GooglePlaceID = UserPostalAddressDetailsListSavetoDB.ToList()[i].GooglePlaceID;
                        tblold_pos.addresstext = UserPostalAddressDetailsListSavetoDB.ToList()[i].addresstext;
                        tblold_pos.status = UserPostalAddressDetailsListSavetoDB.ToList()[i].status;
                        tblold_pos.uploadstatus = UserPostalAddressDetailsListSavetoDB.ToList()[i].uploadstatus;
                        tblold_pos.deletestatus = UserPostalAddressDetailsListSavetoDB.ToList()[i].deletestatus;
                        try
                        {
                            ApiConstants._gbconnection.Update(tblold_pos);
                            success = true;
                        }
                        catch (Exception)
                        {
                            success=false;
                        }

                    }
                }

            }
            return success;
        }
        #endregion

        #region DIFFERS FOR MENUTAB TAKE COUNT OF RECORDS FOR EMERGENCY


        /// <summary>
        /// Exact text match on contactnumber, so a number stored with different spacing or prefix
        /// is not found; returns an empty list when none match.
        /// </summary>
        public static List<useremergencycontactdetails> SelectexistingDetailsforEmergencybyPhoneNumber(string PhoneNumber)
        {
            new List<useremergencycontactdetails>();
            return ApiConstants._gbconnection.Table<useremergencycontactdetails>().Where(x => x.contactnumber.Equals(PhoneNumber)).ToList();
        }

        
        #endregion

        #region DOCTORLIST

        public static List<userdoctorlist> SelectUserdoctorlistbyPhoneNumber(string PhoneNumber)
        {
            new List<userdoctorlist>();
            return ApiConstants._gbconnection.Table<userdoctorlist>().Where(x => x.contactNumber.Equals(PhoneNumber)).ToList();
        }


        /// <summary>
        /// Marked async but awaits nothing, so the query runs synchronously on the caller's thread
        /// and the returned task is already complete. Its results match the overload above, whose
        /// name differs only in letter case.
        /// </summary>
        public static async Task<List<userdoctorlist>> SelectUserdoctorListbyPhoneNumber(string PhoneNumber)
        {
            List<userdoctorlist> userlist = new List<userdoctorlist>();
            return ApiConstants._gbconnection.Table<userdoctorlist>().Where(x => x.contactNumber.Equals(PhoneNumber)).ToList();
        }
        #endregion

        #region GET THE CONTACTDETAILS LIST AND ADDRESS LIST

        /// <summary>
        /// Loads the whole usercontactdetails table into memory; the static _s variant below runs
        /// the same query for callers without an instance.
        /// </summary>
        public List<usercontactdetails> getContactDetailsList()

        {

            List<usercontactdetails> contactdetailslist = new List<usercontactdetails>();


            return ApiConstants._gbconnection.Table<usercontactdetails>().ToList();
        }

        public static List<usercontactdetails> getContactDetailsList_s()
        {

            List<usercontactdetails> contactdetailslist = new List<usercontactdetails>();


            return ApiConstants._gbconnection.Table<usercontactdetails>().ToList();
        }
        /// <summary>
        /// Applies no filter, so rows with any status or deletestatus value are returned too.
        /// </summary>
        public List<userpostaladdress> getPostaladrressDetailsList()
        {

            List<userpostaladdress> postal_address_list = new List<userpostaladdress>();


            return ApiConstants._gbconnection.Table<userpostaladdress>().ToList();
        }

        /// <summary>
        /// The instance version and the _static version return the same full emergency-contact
        /// table.
        /// </summary>
        public List<useremergencycontactdetails> getemergencyDetailsList()
        {
            List<useremergencycontactdetails> lstemergencycontactdetails = new List<useremergencycontactdetails>();

            return ApiConstants._gbconnection.Table<useremergencycontactdetails>().ToList();
        }

        public static List<useremergencycontactdetails> getemergencyDetailsList_static()
        {
            List<useremergencycontactdetails> lstemergencycontactdetails = new List<useremergencycontactdetails>();
            return ApiConstants._gbconnection.Table<useremergencycontactdetails>().ToList();
        }
        #endregion

        #region DELETE

        /// <summary>
        /// The entity string selects the table and must match one of three keys exactly; any other
        /// value, including different letter case, leaves success false. The row is looked up
        /// first, so a missing Id returns false instead of reaching Delete.
        /// </summary>
        public static Boolean DeleteUserEntities(int Id, string entity)
        {
            var success = false;


            if (entity == "emergencycontacts")
            {
                List<useremergencycontactdetails> l_del = new List<useremergencycontactdetails>();
                l_del = SelectEmergencyDetailsbyID(Id);
                if (l_del != null && l_del.Count > 0)
                {
                    try
                    {
                        // Delete<T>(Id) removes the row whose primary key equals Id.
                        ApiConstants._gbconnection.Delete<useremergencycontactdetails>(Id);
                        success = true;
                    }
                    catch (Exception)
                    {
                        success = false;
                    }
                }
            }
            
            // These checks are separate ifs rather than else-if, but the keys are distinct, so at
            // most one branch runs per call.
            if (entity == "postaladdress")
            {
                List<userpostaladdress> l_del = new List<userpostaladdress>();
                // The existence check matches on useraddressid, while Delete below matches on the
                // table's primary key, so both must hold the same value for this branch to remove
                // the checked row.
                l_del = SelectPostalDetailsbyID(Id);
                if (l_del != null && l_del.Count > 0)
                {
                    try
                    {
                        ApiConstants._gbconnection.Delete<userpostaladdress>(Id);
                        success = true;
                    }
                    catch (Exception)
                    {
                        success = false;
                    }
                }
            }
            if (entity == "contactdetails")
            {
                List<usercontactdetails> l_del = new List<usercontactdetails>();
                l_del = SelectContactDetailsbyID(Id);
                if (l_del != null && l_del.Count > 0)
                {
                    try
                    {
                        ApiConstants._gbconnection.Delete<usercontactdetails>(Id);
                        success = true;
                    }
                    catch (Exception)
                    {
                        success = false;
                    }
                }
            }

            // True only when the chosen branch found the row and its delete did not throw.
            return success;
        }
        #endregion
    }
}
