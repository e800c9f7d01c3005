/*
 * Reads and clears the app's local SQLite cache through the single shared connection
 * `ApiConstants._gbconnection`, which every method here uses directly. That connection must
 * already be open before any of these methods is called. The two static contact lookups let query
 * exceptions reach the caller. The advertisement lookup and the table wipe catch failures and turn
 * them into an empty list or a false result. Wiping the tables also empties `advertisementimages`,
 * so the advertisement lookup finds nothing afterwards until rows are stored again.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.PCLUtils;
using SQLite;
using Plugin.Connectivity;
using Newtonsoft.Json;
using CynoRex.ViewModels;
using PCLStorage;

namespace CynoRex.Services.DataBase.DBServices
{
    public partial class UserInfoDBServices : IUserInfoDBServices
    {
        #region User Details

        /// <summary>
        /// Returns every `usercontactdetails` row whose `contactnumber` exactly equals the given
        /// string. Nothing here enforces uniqueness, so the list can hold several rows, or none.
        /// There is no try/catch, so a failing query throws to the caller.
        /// </summary>
        public static List<usercontactdetails> SelectexistingDetails(string PhoneNumber)
        {
            List<usercontactdetails> objpers = new List<usercontactdetails>();
            // sqlite-net turns the `Where` lambda into a SQL `WHERE` clause and `ToList` runs it.
            // Passing "12345" therefore returns only rows whose stored number is exactly "12345".
            var details = ApiConstants._gbconnection.Table<usercontactdetails>().Where(x => x.contactnumber.Equals(PhoneNumber)).ToList();

            return details;
        }
        /// <summary>
        /// Despite the parameter's name, the int is compared with `usercontactdetailsid`. Passing 5
        /// returns the row or rows whose id is 5, or an empty list when none match.
        /// </summary>
        public static List<usercontactdetails> SelectexistingDetails_id(int PhoneNumber)
        {
            List<usercontactdetails> objpers = new List<usercontactdetails>();
            // Same query shape as the phone-number lookup but keyed on the id column. Exceptions
            // from the connection are not caught here either.
            var details = ApiConstants._gbconnection.Table<usercontactdetails>().Where(x => x.usercontactdetailsid.Equals(PhoneNumber)).ToList();

            return details;
        }
        #endregion

        /// <summary>
        /// Fetches only advertisement rows whose `EntityType` is the literal "DashBoard". Rows with
        /// other entity types stay in the table but are never returned by this method.
        /// </summary>
        public static List<advertisementimages> GetAdvertisementImages()
        {            
            // Starting from an empty list means a failed query hands back an empty collection
            // rather than null.
            List<advertisementimages> advertisementimageslist = new List<advertisementimages>();
            try
            {
                advertisementimageslist = ApiConstants._gbconnection.Table<advertisementimages>().Where(x => x.EntityType == "DashBoard").ToList();
            }
            catch (Exception ex)
            {
                // The message is read and dropped, so a caller cannot tell a query failure from
                // there being no matching rows.
                ex.Message.ToString();

            }
            return advertisementimageslist;
        }

        #region Delete EntireDB Tables

        /// <summary>
        /// Empties every listed local table with a plain `delete from`. This removes rows but keeps
        /// each table's schema, so later inserts through the same connection work without
        /// recreating tables. Returns true only when every statement completes, and false as soon
        /// as one throws.
        /// </summary>
        public bool DeleteALLTablesOnLoginChnage()

        {

            // Stays false unless execution reaches the very end of the try block.
            bool returnflag = false;

            // Statements run one by one with no transaction opened in this method, so each delete
            // takes effect on its own. If one throws, for example SQLite reporting no such table,
            // the tables emptied before it stay empty, the ones after it keep their rows, and
            // false is returned.
            try

            {
                //Registration Instance delete
                ApiConstants._gbconnection.Execute("delete from userlogindetails");
                // SQLite treats table names case-insensitively, so mixed-case names in these
                // statements match however the table was created.
                ApiConstants._gbconnection.Execute("delete from userpersonaldetails");
                ApiConstants._gbconnection.Execute("delete from userpostaladdress");
                ApiConstants._gbconnection.Execute("delete from usercontactdetails");
                ApiConstants._gbconnection.Execute("delete from useremergencycontactdetails");
                ApiConstants._gbconnection.Execute("delete from userdoctorlist");
                // Tables whose names end in `refreshapi` are wiped in the same pass as the data
                // groups. No marker row from the previous session is left beside the cleared data.
                ApiConstants._gbconnection.Execute("delete from lastrefreshapi");


                //Doctor Instance delete
                ApiConstants._gbconnection.Execute("delete from doctoraddress");
                ApiConstants._gbconnection.Execute("delete from doctorspecialization");
                ApiConstants._gbconnection.Execute("delete from doctorexperience");
                ApiConstants._gbconnection.Execute("delete from doctorhospitalassociation");
                ApiConstants._gbconnection.Execute("delete from doctorqualification");
                ApiConstants._gbconnection.Execute("delete from doctorregistration");
                ApiConstants._gbconnection.Execute("delete from doctorcontactdetails");
                ApiConstants._gbconnection.Execute("delete from doctorpraticeandtimingslist");

                //Health Instance delete
                ApiConstants._gbconnection.Execute("delete from userhealthbmidetails");
                ApiConstants._gbconnection.Execute("delete from userhealthBPdetails");
                ApiConstants._gbconnection.Execute("delete from userhealthDiabeticdetails");
                ApiConstants._gbconnection.Execute("delete from userhealthallergiesdetails");
                ApiConstants._gbconnection.Execute("delete from userhealthCholesteroldetails");
                ApiConstants._gbconnection.Execute("delete from userhealthHabitsdetails");

                //Feed
                ApiConstants._gbconnection.Execute("delete from myreports");
                // `MyReportPhotos` is cleared together with `myreports`, so no photo rows outlive
                // the reports cleared alongside them.
                ApiConstants._gbconnection.Execute("delete from MyReportPhotos");
                ApiConstants._gbconnection.Execute("delete from uploadprescription");

                ApiConstants._gbconnection.Execute("delete from uploadprescriptionattachments");
                ApiConstants._gbconnection.Execute("delete from addmedicineschedule");
                ApiConstants._gbconnection.Execute("delete from addmedicinescheduleRxTimings");
                ApiConstants._gbconnection.Execute("delete from rxandsosfrommedicine");
                ApiConstants._gbconnection.Execute("delete from rxtimingsfromapi");

                //Newsfeed
                ApiConstants._gbconnection.Execute("delete from thread");
                ApiConstants._gbconnection.Execute("delete from post");
                ApiConstants._gbconnection.Execute("delete from textpost");
                ApiConstants._gbconnection.Execute("delete from audiopost");
                ApiConstants._gbconnection.Execute("delete from videopost");
                ApiConstants._gbconnection.Execute("delete from photopost");
                ApiConstants._gbconnection.Execute("delete from fwdprescription");
                ApiConstants._gbconnection.Execute("delete from fwdreports");
                ApiConstants._gbconnection.Execute("delete from link");
                // The newsfeed group ends with its own refresh-marker table, matching the pattern
                // used for the other groups.
                ApiConstants._gbconnection.Execute("delete from postlastrefreshapi");
                ApiConstants._gbconnection.Execute("delete from mymedicineprescription");
                ApiConstants._gbconnection.Execute("delete from myrxregularrxsos");
                ApiConstants._gbconnection.Execute("delete from userRxtimingslist");
                ApiConstants._gbconnection.Execute("delete from Schedulemedicinedata");
                ApiConstants._gbconnection.Execute("delete from medicinedetails");
                ApiConstants._gbconnection.Execute("delete from forwardpostuserlist");
                ApiConstants._gbconnection.Execute("delete from mrFeedbackList");

                //Health history and refresh markers
                ApiConstants._gbconnection.Execute("delete from Userbmihistory");
                ApiConstants._gbconnection.Execute("delete from UserCholesterolHistory");
                ApiConstants._gbconnection.Execute("delete from UserBPHistory");
                ApiConstants._gbconnection.Execute("delete from UserDiabeticHistory");
                ApiConstants._gbconnection.Execute("delete from delpersonlist");
                ApiConstants._gbconnection.Execute("delete from verifyuserdetails");
                ApiConstants._gbconnection.Execute("delete from PrescriptionImagesinDelivery");
                ApiConstants._gbconnection.Execute("delete from UndeliveredList");
                ApiConstants._gbconnection.Execute("delete from doctorlastrefreshapi");
                ApiConstants._gbconnection.Execute("delete from mutualconnrefreshapi");
                ApiConstants._gbconnection.Execute("delete from reportlastrefreshapi");
                ApiConstants._gbconnection.Execute("delete from presclastrefreshapi");
                ApiConstants._gbconnection.Execute("delete from medlastrefreshapi");


                //Pharmacydetails
                ApiConstants._gbconnection.Execute("delete from mypharmacylocation");
                ApiConstants._gbconnection.Execute("delete from pharmacydetails");
                ApiConstants._gbconnection.Execute("delete from pharmacyofferdetails");
                ApiConstants._gbconnection.Execute("delete from medicineuommasters");
                ApiConstants._gbconnection.Execute("delete from medicineotctable");
                ApiConstants._gbconnection.Execute("delete from myfavourites");
                ApiConstants._gbconnection.Execute("delete from presbyschmed");

                //NewsFeed
                ApiConstants._gbconnection.Execute("delete from rnthread");
                ApiConstants._gbconnection.Execute("delete from rnpost");
                ApiConstants._gbconnection.Execute("delete from rntextpost");
                ApiConstants._gbconnection.Execute("delete from rnaudiopost");
                ApiConstants._gbconnection.Execute("delete from rnvideopost");
                ApiConstants._gbconnection.Execute("delete from rnphotopost");
                ApiConstants._gbconnection.Execute("delete from LastThreadNumber");
                ApiConstants._gbconnection.Execute("delete from rnpostlastrefreshapi");
                ApiConstants._gbconnection.Execute("delete from rnfwdprescription");
                ApiConstants._gbconnection.Execute("delete from rnfwdreports");
                ApiConstants._gbconnection.Execute("delete from myconnections");
                ApiConstants._gbconnection.Execute("delete from pendingconnections");
                ApiConstants._gbconnection.Execute("delete from respondedpharmacieslist");
                ApiConstants._gbconnection.Execute("delete from orderrespondeddetails");
                ApiConstants._gbconnection.Execute("delete from digitizedmedicinesfromresponse");
                ApiConstants._gbconnection.Execute("delete from OTCmedicinesfromresponse");
                ApiConstants._gbconnection.Execute("delete from orderresponsepromoslist");
                ApiConstants._gbconnection.Execute("delete from prescriptionsforpharmacyquotes");


                // These statements continue the pharmacy order and response tables, although no
                // group comment precedes them.
                ApiConstants._gbconnection.Execute("delete from awaitedpharmacydetailslist");
                ApiConstants._gbconnection.Execute("delete from medicinesorderedrequestlist");
                ApiConstants._gbconnection.Execute("delete from comparepharmacydetails");
                ApiConstants._gbconnection.Execute("delete from comparerespondedpharmacyofferdetails");
                ApiConstants._gbconnection.Execute("delete from Pharmacydetailsresponded");
                ApiConstants._gbconnection.Execute("delete from localpharmmedreqhistory");

                ApiConstants._gbconnection.Execute("delete from ConfirmOrderMedicines");
                ApiConstants._gbconnection.Execute("delete from mrpharmadeliverymedresp");
                ApiConstants._gbconnection.Execute("delete from mrmedicinedeliveryorderdetails");
                ApiConstants._gbconnection.Execute("delete from mrmedicineresponsesofferslist");
                ApiConstants._gbconnection.Execute("delete from mrinvoicedetails");
                ApiConstants._gbconnection.Execute("delete from otcorderedrequestList");
                // Clearing `advertisementimages` here is why `GetAdvertisementImages` returns an
                // empty list after a login change until new rows are inserted.
                ApiConstants._gbconnection.Execute("delete from advertisementimages");


                //MR List
                ApiConstants._gbconnection.Execute("delete from mutualconnections");


                //history
                ApiConstants._gbconnection.Execute("delete from orderdetailslist");
                ApiConstants._gbconnection.Execute("delete from medicineRequestDetails");

                //Dashboard
                ApiConstants._gbconnection.Execute("delete from scheduleslist");


                //Doctor Details for Feedback
                ApiConstants._gbconnection.Execute("delete from doctorfeedback");

                // Practice places and their day rows are emptied alongside the doctor feedback
                // table in the same step.
                ApiConstants._gbconnection.Execute("delete from doctorplaceofpractice");
                ApiConstants._gbconnection.Execute("delete from doctorplaceofpracticedays");


                //Fair
                ApiConstants._gbconnection.Execute("delete from faireportlist");
                ApiConstants._gbconnection.Execute("delete from faiprescriptionlist");
                ApiConstants._gbconnection.Execute("delete from faimedicinelist");
                ApiConstants._gbconnection.Execute("delete from failist");

                //Offline for HealthReports
                ApiConstants._gbconnection.Execute("delete from pafaireportdetails");
                ApiConstants._gbconnection.Execute("delete from pafaiprescridetails");
                ApiConstants._gbconnection.Execute("delete from pafaimedicinedetails");
                ApiConstants._gbconnection.Execute("delete from pafaimedicinetimings");

                // These last marker and notification tables finish the pass. A throw in any of
                // them still leaves everything above already emptied.
                ApiConstants._gbconnection.Execute("delete from fairpmrefreshapi");
                ApiConstants._gbconnection.Execute("delete from schedulelastreshapi");
                ApiConstants._gbconnection.Execute("delete from notifylist");

                // Reached only when none of the preceding statements threw.
                returnflag = true;
            }
            catch (Exception ex)

            {
                // The exception text is discarded, so the only signal of failure is the false
                // return value.
                ex.Message.ToString();
            }

            // True means every table listed above was emptied in this call. False means the wipe
            // stopped partway at the first failing statement.
            return returnflag;
        }
        #endregion
    }
}
