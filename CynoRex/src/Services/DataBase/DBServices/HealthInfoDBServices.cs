/*
 * Copies incoming health records into SQLite row objects one field at a time, then inserts, reads,
 * updates or clears the matching local tables for BMI, blood pressure, allergies, diabetes,
 * cholesterol, habits and their history tables. Every method goes through the single static
 * connection ApiConstants._gbconnection, so that connection must be set before any call. Insert
 * methods take the Obj list types and build a fresh row per entry. Update methods take table row
 * lists, copy each entry into a fresh object and pass it to Update, while delete methods empty a
 * whole table. Fetch methods return whole tables or rows matched by id, and a few of them reformat
 * refreshdatetime. Each row is written in its own call and failures are caught per row, so a list
 * can end up partly written while the boolean result describes only the last row handled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SQLite;
using CynoRex.PCLUtils;
using CynoRex.Models.WebApiModelAsync;
using CynoRex.Services.DataBase.DBServices;
using Plugin.Connectivity;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.DataBase.DBInterfaces;
using System.Linq.Expressions;
namespace CynoRex.Services.DataBase.DBServices
{
    #region
    /// <summary>
    /// Procedures associated with the health info tables
    /// </summary>
    public class HealthInfoDBServices : IHealthInfoDBServices
    {
        /// <summary>
        /// Insert in to Sqlite DB userhealthbmidetails
        /// </summary>
        public async Task<bool> InsertUserBMIInfoDetailsAsync(List<ObjBMIINfoList> UserBMIDetailsListSavetoDB)
        {
            // The returned flag is overwritten on every row, so it reports only the outcome of the
            // last insert; earlier failures are hidden by a later success. It returns false for a
            // null or empty list.
            bool InsertedUserBMIValue = false;
            // The body has no await, so the whole loop runs synchronously on the caller's thread
            // and the returned task is already complete when the caller receives it; awaiting it
            // adds no concurrency and cannot interleave with other writes on the connection.
            if (UserBMIDetailsListSavetoDB != null)
            {
                if (UserBMIDetailsListSavetoDB.Count > 0)
                {
                    // The bound is read from the list on each pass and entries are reached by
                    // index, so rows go to the table in list order. With three entries, indexes 0,
                    // 1 and 2 are inserted one after another, each by its own Insert call.
                    for (int counter = 0; counter < UserBMIDetailsListSavetoDB.Count; counter++)
                    {
                        // A new row object is built for every entry, so no table object is shared
                        // between iterations and a failed insert cannot leave its field values
                        // behind for the next row.
                        userhealthbmidetails bmi = new userhealthbmidetails();
                        // Each ToList() call copies the list's references into a new List, so
                        // indexing it by counter yields the caller's own entry at that position.
                        // Every field below is read from that same entry.
                        bmi.userid = UserBMIDetailsListSavetoDB.ToList()[counter].UserID;
                        bmi.bmiinfoid = UserBMIDetailsListSavetoDB.ToList()[counter].BMIInfoID;
                        // Height, weight, their unit ids and the bmi value are copied as given.
                        // Nothing here recomputes or checks the bmi from height and weight, so the
                        // stored value is whatever the source entry carried.
                        bmi.height = UserBMIDetailsListSavetoDB.ToList()[counter].Height;
                        bmi.weight = UserBMIDetailsListSavetoDB.ToList()[counter].Weight;
                        bmi.heightuomid = UserBMIDetailsListSavetoDB.ToList()[counter].HeightUomId;
                        bmi.weightuomid = UserBMIDetailsListSavetoDB.ToList()[counter].WeightUomId;
                        bmi.bmivalue = UserBMIDetailsListSavetoDB.ToList()[counter].BMIValue;
                        // The measurement date and refreshdatetime are stored exactly as received.
                        // The reformatting that GetUserBMIInfoDetails applies happens only on the
                        // objects it returns, never on insert.
                        bmi.dateofmeasurement = UserBMIDetailsListSavetoDB.ToList()[counter].DateOfMeasurement;
                        bmi.weightcategory = UserBMIDetailsListSavetoDB.ToList()[counter].WeightCategory;
                        bmi.associatedhealthrisk = UserBMIDetailsListSavetoDB.ToList()[counter].AssociatedHealthRisk;
                        bmi.colourcodes = UserBMIDetailsListSavetoDB.ToList()[counter].ColourCodes;
                        // The unit symbols are copied directly, with no null handling, so a null
                        // symbol is stored as null. Only the unit names further down are wrapped
                        // in try blocks.
                        bmi.heightuomsymbol = UserBMIDetailsListSavetoDB.ToList()[counter].HeightUomSymbol;
                        bmi.weightuomsymbol = UserBMIDetailsListSavetoDB.ToList()[counter].WeightUomSymbol;
                        // createdby and updatedby come from the source entry. They are not filled
                        // from the current user or the clock here, so the stored audit values are
                        // whatever the source supplied.
                        bmi.createdby = UserBMIDetailsListSavetoDB.ToList()[counter].CreatedBy;
                        bmi.updatedby = UserBMIDetailsListSavetoDB.ToList()[counter].UpdatedBy;
                        bmi.refreshdatetime = UserBMIDetailsListSavetoDB.ToList()[counter].RefreshDateTime;
                        bmi.comments = UserBMIDetailsListSavetoDB.ToList()[counter].Comments;
                        // A null language type is stored as an empty string, so stored rows never
                        // hold null in languagetype.
                        if (UserBMIDetailsListSavetoDB.ToList()[counter].Languagetype == null)
                        {
                            bmi.languagetype = "";
                        }
                        else
                        {
                            bmi.languagetype = UserBMIDetailsListSavetoDB.ToList()[counter].Languagetype;
                        }
                        // Each unit name is copied inside its own try, so a failure on one still
                        // lets the row be inserted with that name left unset.
                        try
                        {
                            bmi.heightuomname = UserBMIDetailsListSavetoDB.ToList()[counter].HeightUomName;
                        }
                        catch (Exception Ex)
                        {
                            Ex.ToString();
                        }
                        try
                        {
                            bmi.weightuomname = UserBMIDetailsListSavetoDB.ToList()[counter].WeightUomName;
                        }
                        catch (Exception Ex)
                        {
                            Ex.ToString();
                        }
                        try
                        {
                            // A row that fails to insert is skipped and the loop goes on with the
                            // next one; nothing already inserted is rolled back.
                            ApiConstants._gbconnection.Insert(bmi);
                            // The flag is set only after Insert returns, so an exception from
                            // Insert never reports true for that row, and the next row starts
                            // again from whatever this row left.
                            InsertedUserBMIValue = true;
                        }
                        catch (Exception Ex)
                        {
                            // Every Exception type lands here in the same way, a constraint
                            // failure or any other error alike, and the only trace left is the
                            // false flag.
                            InsertedUserBMIValue = false;
                        }
                    }
                }
            }
            // Example: with entries A, B and C where B fails, A and C are stored and true is
            // returned. If C fails instead, A and B are stored and false is returned.
            return InsertedUserBMIValue;
        }
        //INSERTION OF BMI
        public static async Task<bool> InsertUserBMIInfoDetailsAsyncStatic(List<ObjBMIINfoList> UserBMIDetailsListSavetoDB)
        {
            // Same mapping as the instance method; the flag reports only the last row's insert,
            // and it returns false for a null or empty list.
            bool InsertedUserBMIValue = false;
            // This version writes to the same userhealthbmidetails table through the same static
            // connection as the instance version, so rows written by either one end up in a single
            // set.
            if (UserBMIDetailsListSavetoDB != null)
            {
                if (UserBMIDetailsListSavetoDB.Count > 0)
                {
                    // Rows are handled in list order, one Insert per entry, with each entry read
                    // by index from a fresh ToList() copy of the caller's list.
                    for (int counter = 0; counter < UserBMIDetailsListSavetoDB.Count; counter++)
                    {
                        userhealthbmidetails bmi = new userhealthbmidetails();
                        bmi.userid = UserBMIDetailsListSavetoDB.ToList()[counter].UserID;
                        bmi.bmiinfoid = UserBMIDetailsListSavetoDB.ToList()[counter].BMIInfoID;
                        bmi.height = UserBMIDetailsListSavetoDB.ToList()[counter].Height;
                        bmi.weight = UserBMIDetailsListSavetoDB.ToList()[counter].Weight;
                        bmi.heightuomid = UserBMIDetailsListSavetoDB.ToList()[counter].HeightUomId;
                        bmi.weightuomid = UserBMIDetailsListSavetoDB.ToList()[counter].WeightUomId;
                        bmi.bmivalue = UserBMIDetailsListSavetoDB.ToList()[counter].BMIValue;
                        bmi.dateofmeasurement = UserBMIDetailsListSavetoDB.ToList()[counter].DateOfMeasurement;
                        bmi.weightcategory = UserBMIDetailsListSavetoDB.ToList()[counter].WeightCategory;
                        bmi.associatedhealthrisk = UserBMIDetailsListSavetoDB.ToList()[counter].AssociatedHealthRisk;
                        bmi.colourcodes = UserBMIDetailsListSavetoDB.ToList()[counter].ColourCodes;
                        bmi.heightuomsymbol = UserBMIDetailsListSavetoDB.ToList()[counter].HeightUomSymbol;
                        bmi.weightuomsymbol = UserBMIDetailsListSavetoDB.ToList()[counter].WeightUomSymbol;
                        bmi.createdby = UserBMIDetailsListSavetoDB.ToList()[counter].CreatedBy;
                        bmi.updatedby = UserBMIDetailsListSavetoDB.ToList()[counter].UpdatedBy;
                        bmi.refreshdatetime = UserBMIDetailsListSavetoDB.ToList()[counter].RefreshDateTime;
                        bmi.comments = UserBMIDetailsListSavetoDB.ToList()[counter].Comments;
                        // As in the instance version, a null languagetype becomes an empty string.
                        // Rows written by either path therefore hold the same form in that column.
                        if (UserBMIDetailsListSavetoDB.ToList()[counter].Languagetype == null)
                        {
                            bmi.languagetype = "";
                        }
                        else
                        {
                            bmi.languagetype = UserBMIDetailsListSavetoDB.ToList()[counter].Languagetype;
                        }
                        try
                        {
                            bmi.heightuomname = UserBMIDetailsListSavetoDB.ToList()[counter].HeightUomName;
                        }
                        catch (Exception Ex)
                        {
                            Ex.ToString();
                        }
                        try
                        {
                            bmi.weightuomname = UserBMIDetailsListSavetoDB.ToList()[counter].WeightUomName;
                        }
                        catch (Exception Ex)
                        {
                            Ex.ToString();
                        }
                        try
                        {
                            // A row whose Insert throws is skipped and the loop goes on to the
                            // next entry. Rows already inserted stay in the table.
                            ApiConstants._gbconnection.Insert(bmi);
                            InsertedUserBMIValue = true;
                        }
                        catch (Exception ex)
                        {
                            InsertedUserBMIValue = false;
                        }
                    }
                }
            }
            // Nothing is rolled back here either, so a false result can still mean that every row
            // but the last was stored.
            return InsertedUserBMIValue;
        }

        //DELETE DATA BMI
        public bool DeleteBMI(List<userhealthbmidetails> userBMIdetailslist)
        {
            // The result is true whenever the delete statement was issued. The row count that
            // Execute returns is ignored, so true does not mean any rows were actually removed.
            bool deleted = false;
            if (userBMIdetailslist != null)
            {
                // The list only gates the call: any non-null list, even an empty one, clears every
                // row in the table, and a null list leaves it untouched.
                ApiConstants._gbconnection.Execute("delete from userhealthbmidetails");
                // Execute is outside any try, so an error from the statement propagates to the
                // caller before deleted is set, and the caller sees an exception rather than
                // false.
                deleted = true;
            }

            return deleted;
        }

        //FETCH DATA BMI
        public List<userhealthbmidetails> GetUserBMIInfoDetails()
        {
            // The empty list created here is replaced by the query result. An empty table gives an
            // empty list, not null.
            List<userhealthbmidetails> UserBMIInfoDetailsResult = new List<userhealthbmidetails>();
            // Table<T>().ToList() reads every row with no filter on userid, so rows for every user
            // stored locally come back together, in no requested order.
            UserBMIInfoDetailsResult = ApiConstants._gbconnection.Table<userhealthbmidetails>().ToList();
            // The LINQ Count() on a List reads its Count property, and the loop visits each
            // fetched row once, replacing its refreshdatetime with the value returned by
            // Utils.customDateFormatter.
            for (int i = 0; i < UserBMIInfoDetailsResult.Count(); i++)
            {
                // The refreshdatetime text is reformatted on the objects returned to the caller;
                // the stored rows keep their original text.
                UserBMIInfoDetailsResult[i].refreshdatetime = Utils.customDateFormatter(UserBMIInfoDetailsResult[i].refreshdatetime);
            }

            // Rows returned here carry the reformatted date text. Passing them back to
            // UpdateUserBMIInfoDetails writes that text into the table, because that method copies
            // refreshdatetime as it finds it.
            return UserBMIInfoDetailsResult;
        }


        //FETCH DATA BMI
        public static List<userhealthbmidetails> GetUserBMIInfoDetailsStatic()
        {
            List<userhealthbmidetails> UserBMIInfoDetailsResult = new List<userhealthbmidetails>();
            // This is the same whole-table query and date rewrite as the instance version.
            // SQLite-net builds new objects for each query, so changing these rows does not touch
            // objects that other callers already hold.
            UserBMIInfoDetailsResult = ApiConstants._gbconnection.Table<userhealthbmidetails>().ToList();
            for (int i = 0; i < UserBMIInfoDetailsResult.Count(); i++)
            {
                // The refreshdatetime text is reformatted on the objects returned to the caller;
                // the stored rows keep their original text.
                UserBMIInfoDetailsResult[i].refreshdatetime = Utils.customDateFormatter(UserBMIInfoDetailsResult[i].refreshdatetime);
            }
            // Callers of either version get equal content for the same table state. The static one
            // just needs no instance.
            return UserBMIInfoDetailsResult;
        }


        //UPDATE USER BMI INFO DETAILS BMI
        public bool UpdateUserBMIInfoDetails(List<userhealthbmidetails> UserBMIDetailsListSavetoDB)
        {
            // The returned flag reflects only the last row, and it is false for a null or empty
            // list.
            bool UpdatedUserBMIValue = false;
            if (UserBMIDetailsListSavetoDB != null)
            {
                if (UserBMIDetailsListSavetoDB.Count > 0)
                {
                    for (int counter = 0; counter < UserBMIDetailsListSavetoDB.Count; counter++)
                    {
                        // A fresh object is filled from the caller's entry before Update, so the
                        // caller's objects are only read and never changed by this method.
                        userhealthbmidetails bmi = new userhealthbmidetails();
                        // SQLite-net's Update writes every mapped non-key column of the object to
                        // the row with the same primary key. Any field left null or default in the
                        // caller's entry therefore replaces the stored value, which is why every
                        // field is copied here.
                        bmi.userid = UserBMIDetailsListSavetoDB.ToList()[counter].userid;
                        bmi.bmiinfoid = UserBMIDetailsListSavetoDB.ToList()[counter].bmiinfoid;
                        bmi.height = UserBMIDetailsListSavetoDB.ToList()[counter].height;
                        bmi.weight = UserBMIDetailsListSavetoDB.ToList()[counter].weight;
                        bmi.heightuomid = UserBMIDetailsListSavetoDB.ToList()[counter].heightuomid;
                        bmi.weightuomid = UserBMIDetailsListSavetoDB.ToList()[counter].weightuomid;
                        bmi.bmivalue = UserBMIDetailsListSavetoDB.ToList()[counter].bmivalue;
                        bmi.dateofmeasurement = UserBMIDetailsListSavetoDB.ToList()[counter].dateofmeasurement;
                        bmi.weightcategory = UserBMIDetailsListSavetoDB.ToList()[counter].weightcategory;
                        bmi.associatedhealthrisk = UserBMIDetailsListSavetoDB.ToList()[counter].associatedhealthrisk;
                        bmi.colourcodes = UserBMIDetailsListSavetoDB.ToList()[counter].colourcodes;
                        bmi.heightuomsymbol = UserBMIDetailsListSavetoDB.ToList()[counter].heightuomsymbol;
                        bmi.weightuomsymbol = UserBMIDetailsListSavetoDB.ToList()[counter].weightuomsymbol;
                        // The unit names are copied directly here, without the try blocks the
                        // insert path wraps around them.
                        bmi.heightuomname = UserBMIDetailsListSavetoDB.ToList()[counter].heightuomname;
                        bmi.weightuomname = UserBMIDetailsListSavetoDB.ToList()[counter].weightuomname;
                        // refreshdatetime is written back exactly as the caller holds it. Rows
                        // obtained from GetUserBMIInfoDetails hold the text produced by
                        // Utils.customDateFormatter, not the text originally stored.
                        bmi.refreshdatetime = UserBMIDetailsListSavetoDB.ToList()[counter].refreshdatetime;
                        bmi.createdby = UserBMIDetailsListSavetoDB.ToList()[counter].createdby;
                        bmi.updatedby = UserBMIDetailsListSavetoDB.ToList()[counter].updatedby;
                        bmi.comments = UserBMIDetailsListSavetoDB.ToList()[counter].comments;
                        // languagetype follows the same rule as on insert, so an update through
                        // this method never writes null into that column.
                        if (UserBMIDetailsListSavetoDB.ToList()[counter].languagetype == null)
                        {
                            bmi.languagetype = "";
                        }
                        else
                        {
                            bmi.languagetype = UserBMIDetailsListSavetoDB.ToList()[counter].languagetype;
                        }
                        try
                        {
                            // Update returns a row count that is not checked, so the flag turns
                            // true even when no stored row has the same key and nothing changed.
                            ApiConstants._gbconnection.Update(bmi);
                            UpdatedUserBMIValue = true;
                        }
                        catch (Exception Ex)
                        {
                            // On an exception the flag is cleared and the loop goes on with the
                            // next entry. Updates already applied to earlier entries stay in
                            // place.
                            UpdatedUserBMIValue = false;
                        }
                    }
                }
            }
            // Example: updating entries X then Y where X throws returns true, because only Y's
            // outcome is kept in the flag.
            return UpdatedUserBMIValue;
        }
        /// <summary>
        /// Insert in to Sqlite DB userhealthBPdetails
        /// </summary>
        public async Task<bool> InsertUserBPInfoDetailsAsync(List<ObjBPinfoList> UserBPDetailsListSavetoDB)
        {
            // The returned flag reflects only the last row's insert, and it is false for a null or
            // empty list.
            bool InsertedUserBPInfoValue = false;
            // As with the other insert methods, the body has no await, so all rows are written
            // before the completed task is returned.
            if (UserBPDetailsListSavetoDB != null)
            {
                if (UserBPDetailsListSavetoDB.Count > 0)
                {
                    for (int counter = 0; counter < UserBPDetailsListSavetoDB.Count; counter++)
                    {
                        // One new userhealthBPdetails object is built per entry. Only the Insert
                        // call is inside a try, so an exception raised while filling the row
                        // propagates out of the method and stops the loop.
                        userhealthBPdetails bp = new userhealthBPdetails();
                       
                        bp.userid = UserBPDetailsListSavetoDB.ToList()[counter].UserID;
                       
                        // refreshdatetime is stored as given, and GetUserBPInfoDetails later
                        // returns it unchanged. This differs from the BMI fetch, which reformats
                        // that field.
                        bp.refreshdatetime = UserBPDetailsListSavetoDB.ToList()[counter].RefreshDateTime;
                        // A null language type is stored as an empty string.
                        if (UserBPDetailsListSavetoDB.ToList()[counter].Languagetype == null)
                        {
                            bp.languagetype = "";
                        }
                        else
                        {
                            bp.languagetype = UserBPDetailsListSavetoDB.ToList()[counter].Languagetype;
                        }
                        // bloodpressureinfoid is the value that selectUserBPInfoDetails filters on
                        // and that UpdateUserBPInfoDetails uses to decide whether any update
                        // happens at all.
                        bp.bloodpressureinfoid = UserBPDetailsListSavetoDB.ToList()[counter].BloodPressureInfoID;
                        // The source's Systolic and Diastolic readings go into systolicid and
                        // diastolicid unchanged; no range check or category lookup happens here.
                        bp.systolicid = UserBPDetailsListSavetoDB.ToList()[counter].Systolic;
                        bp.diastolicid = UserBPDetailsListSavetoDB.ToList()[counter].Diastolic;
                        bp.bpcategoryid = UserBPDetailsListSavetoDB.ToList()[counter].BPcategoryID;
                        bp.bpcategoryName = UserBPDetailsListSavetoDB.ToList()[counter].BPcategoryName;
                        bp.bloodpressureMasterId = UserBPDetailsListSavetoDB.ToList()[counter].BloodPressureMasterID;
                        // ColourCodes lands in colorcode, while DiastolicColourCodes further down
                        // goes to diastoliccolourcodes, so each row carries both colour values
                        // side by side.
                        bp.colorcode = UserBPDetailsListSavetoDB.ToList()[counter].ColourCodes;
                        bp.category = UserBPDetailsListSavetoDB.ToList()[counter].Category;
                        bp.dateofobservation = UserBPDetailsListSavetoDB.ToList()[counter].DateOfObservation;
                        bp.createdby = UserBPDetailsListSavetoDB.ToList()[counter].CreatedBy;
                        bp.updatedby = UserBPDetailsListSavetoDB.ToList()[counter].UpdatedBy;
                        bp.comments = UserBPDetailsListSavetoDB.ToList()[counter].Comments;
                        // commentid is copied alongside comments, and both are stored as given
                        // with no null handling.
                        bp.commentid = UserBPDetailsListSavetoDB.ToList()[counter].CommentID;
                        bp.diastoliccolourcodes = UserBPDetailsListSavetoDB.ToList()[counter].DiastolicColourCodes;
                        bp.diastoliccategory = UserBPDetailsListSavetoDB.ToList()[counter].DiastolicCategory;

                        try
                        {
                            // A failed Insert is caught, the flag is set to false and the loop
                            // moves on. Earlier rows remain written.
                            ApiConstants._gbconnection.Insert(bp);
                            InsertedUserBPInfoValue = true;
                        }
                        catch (Exception Ex)
                        {
                            Ex.ToString();
                            InsertedUserBPInfoValue = false;
                        }
                    }
                }
            }

            // Example: with two entries where only the first inserts, the method returns false
            // even though one row was added.
            return InsertedUserBPInfoValue;
        }

        //INSERTION OF BP
        public static async Task<bool> InsertUserBPInfoDetailsAsyncStatic(List<ObjBPinfoList> UserBPDetailsListSavetoDB)
        {
            // Same mapping as the instance method; the flag reports only the last row's insert.
            bool InsertedUserBPInfoValue = false;
            // This follows the same table, field mapping and last-row result rule as
            // InsertUserBPInfoDetailsAsync, but can be called without an instance.
            if (UserBPDetailsListSavetoDB != null)
            {
                if (UserBPDetailsListSavetoDB.Count > 0)
                {
                    for (int counter = 0; counter < UserBPDetailsListSavetoDB.Count; counter++)
                    {
                        userhealthBPdetails bp = new userhealthBPdetails();
                        
                        bp.userid = UserBPDetailsListSavetoDB.ToList()[counter].UserID;
                        
                        bp.refreshdatetime = UserBPDetailsListSavetoDB.ToList()[counter].RefreshDateTime;
                        // A null language type is stored as an empty string, the same as in the
                        // instance version.
                        if (UserBPDetailsListSavetoDB.ToList()[counter].Languagetype == null)
                        {
                            bp.languagetype = "";
                        }
                        else
                        {
                            bp.languagetype = UserBPDetailsListSavetoDB.ToList()[counter].Languagetype;
                        }
                        bp.bloodpressureinfoid = UserBPDetailsListSavetoDB.ToList()[counter].BloodPressureInfoID;
                        bp.systolicid = UserBPDetailsListSavetoDB.ToList()[counter].Systolic;
                        bp.diastolicid = UserBPDetailsListSavetoDB.ToList()[counter].Diastolic;
                        bp.bpcategoryid = UserBPDetailsListSavetoDB.ToList()[counter].BPcategoryID;
                        bp.bpcategoryName = UserBPDetailsListSavetoDB.ToList()[counter].BPcategoryName;
                        bp.bloodpressureMasterId = UserBPDetailsListSavetoDB.ToList()[counter].BloodPressureMasterID;
                        bp.colorcode = UserBPDetailsListSavetoDB.ToList()[counter].ColourCodes;
                        bp.category = UserBPDetailsListSavetoDB.ToList()[counter].Category;
                        bp.dateofobservation = UserBPDetailsListSavetoDB.ToList()[counter].DateOfObservation;
                        bp.createdby = UserBPDetailsListSavetoDB.ToList()[counter].CreatedBy;
                        bp.updatedby = UserBPDetailsListSavetoDB.ToList()[counter].UpdatedBy;
                        bp.comments = UserBPDetailsListSavetoDB.ToList()[counter].Comments;
                        bp.commentid = UserBPDetailsListSavetoDB.ToList()[counter].CommentID;
                        bp.diastoliccolourcodes = UserBPDetailsListSavetoDB.ToList()[counter].DiastolicColourCodes;
                        bp.diastoliccategory = UserBPDetailsListSavetoDB.ToList()[counter].DiastolicCategory;

                        try
                        {
                            ApiConstants._gbconnection.Insert(bp);
                            InsertedUserBPInfoValue = true;
                        }
                        catch (Exception Ex)
                        {
                            Ex.ToString();
                            InsertedUserBPInfoValue = false;
                        }
                    }
                }
            }

            // With a null or empty list no database call is made and false is returned.
            return InsertedUserBPInfoValue;
        }
        //DELETE DATA BP
        public bool DeleteBP(List<userhealthBPdetails> userBpdetailslist)
        {
            // The result is true when the delete statement has run. The count of removed rows is
            // not reported.
            bool deleted = false;

            if (userBpdetailslist != null)
            {
                // Clears the whole table regardless of the list's contents; only a null list skips
                // it.
                ApiConstants._gbconnection.Execute("delete from userhealthBPdetails");
                // This line is reached only if Execute did not throw. An exception from the
                // statement leaves the method with deleted still unset.
                deleted = true;
            }

            return deleted;
        }

        /// <summary>
        /// Select in to Sqlite DB userhealthBPdetails
        /// </summary>
        public List<userhealthBPdetails> GetUserBPInfoDetails()
        {
            List<userhealthBPdetails> UserBPInfoDetailsResult = new List<userhealthBPdetails>();
            // Every row in userhealthBPdetails is returned with refreshdatetime as stored. This
            // differs from the BMI fetch and the allergy-by-id fetch, which reformat it.
            UserBPInfoDetailsResult = ApiConstants._gbconnection.Table<userhealthBPdetails>().ToList();
            return UserBPInfoDetailsResult;
        }

        public static List<userhealthBPdetails> GetUserBPDetailsStatic()
        {
            List<userhealthBPdetails> UserBPInfoDetailsResult = new List<userhealthBPdetails>();
            // This is the same whole-table read as GetUserBPInfoDetails, without needing an
            // instance.
            UserBPInfoDetailsResult = ApiConstants._gbconnection.Table<userhealthBPdetails>().ToList();
            return UserBPInfoDetailsResult;
        }

        /// <summary>
        /// Example: with stored rows whose bloodpressureinfoid values are 5, 7 and 5, an NId of 5
        /// returns the two matching rows and an NId of 9 returns an empty list.
        /// </summary>
        public List<userhealthBPdetails> selectUserBPInfoDetails(int NId)
        {
            List<userhealthBPdetails> UserBPInfoDetailsResult = new List<userhealthBPdetails>();

            // Returns every stored row whose bloodpressureinfoid equals the id; an empty list when
            // none match.
            var loopQuery = from x in ApiConstants._gbconnection.Table<userhealthBPdetails>() where x.bloodpressureinfoid.Equals(NId) select x;
            // SQLite-net turns the where clause, including the Equals call, into SQL, so the
            // filter runs in the database. The query runs when ToList is called.
            UserBPInfoDetailsResult = loopQuery.ToList();
            return UserBPInfoDetailsResult;
        }



        /// <summary>
        /// Blood pressure rows are updated only when at least one stored row shares the first
        /// entry's bloodpressureinfoid. Otherwise nothing is written and false is returned.
        /// </summary>
        public bool UpdateUserBPInfoDetails(List<userhealthBPdetails> UserBPDetailsListSavetoDB)
        {
            bool UpdatedUserBPInfoValue = false;
            List<userhealthBPdetails> UserBPInfoDetailsResult = new List<userhealthBPdetails>();
            // Only the first entry's bloodpressureinfoid is used for the lookup, so the caller's
            // list must hold at least one entry; an empty list throws before any check runs.
            UserBPInfoDetailsResult = selectUserBPInfoDetails(UserBPDetailsListSavetoDB[0].bloodpressureinfoid);
            if (UserBPInfoDetailsResult != null)
            {
                // Example: if the first entry has bloodpressureinfoid 12 and no stored row has 12,
                // the count is 0 and false is returned without touching the table, even when later
                // entries carry ids that do exist.
                if (UserBPInfoDetailsResult.Count > 0)
                {
                    // The loop count comes from the caller's list, and each pass reads the
                    // caller's entry at the same index.
                    for (int counter = 0; counter < UserBPDetailsListSavetoDB.Count; counter++)
                    {
                        // A new object is filled for each caller entry. The rows found by the
                        // lookup serve only as the gate and are never used as a source of values.
                        userhealthBPdetails bp = new userhealthBPdetails();

                        bp.bloodpressureinfoid = UserBPDetailsListSavetoDB.ToList()[counter].bloodpressureinfoid;
                        bp.userid = UserBPDetailsListSavetoDB.ToList()[counter].userid;
                        bp.systolicid = UserBPDetailsListSavetoDB.ToList()[counter].systolicid;
                        bp.diastolicid = UserBPDetailsListSavetoDB.ToList()[counter].diastolicid;
                        bp.bpcategoryid = UserBPDetailsListSavetoDB.ToList()[counter].bpcategoryid;
                        bp.dateofobservation = UserBPDetailsListSavetoDB.ToList()[counter].dateofobservation;
                        bp.refreshdatetime = UserBPDetailsListSavetoDB.ToList()[counter].refreshdatetime;
                        bp.createdby = UserBPDetailsListSavetoDB.ToList()[counter].createdby;
                        bp.updatedby = UserBPDetailsListSavetoDB.ToList()[counter].updatedby;
                        // Unlike the insert path, languagetype is copied here without null
                        // handling, so a null in the caller's entry is written as null.
                        bp.languagetype = UserBPDetailsListSavetoDB.ToList()[counter].languagetype;
                        bp.bpcategoryName = UserBPDetailsListSavetoDB.ToList()[counter].bpcategoryName;
                        bp.category = UserBPDetailsListSavetoDB.ToList()[counter].category;
                        bp.bloodpressureMasterId = UserBPDetailsListSavetoDB.ToList()[counter].bloodpressureMasterId;
                        bp.colorcode = UserBPDetailsListSavetoDB.ToList()[counter].colorcode;
                        bp.comments = UserBPDetailsListSavetoDB.ToList()[counter].comments;
                        bp.commentid = UserBPDetailsListSavetoDB.ToList()[counter].commentid;
                        bp.diastoliccolourcodes = UserBPDetailsListSavetoDB.ToList()[counter].diastoliccolourcodes;
                        // The diastolic colour and category of the same entry travel with the rest
                        // of the row.
                        bp.diastoliccategory = UserBPDetailsListSavetoDB.ToList()[counter].diastoliccategory;

                        try
                        {
                            // Update writes every non-key column from bp to the row chosen by the
                            // table's primary key. That choice does not depend on the
                            // bloodpressureinfoid lookup above.
                            ApiConstants._gbconnection.Update(bp);
                            UpdatedUserBPInfoValue = true;
                        }
                        catch (Exception Ex)
                        {
                            UpdatedUserBPInfoValue = false;
                        }
                    }
                }
            }
            // The flag reflects only the last entry's Update. Its row count is not checked, so
            // true does not confirm that a stored row changed.
            return UpdatedUserBPInfoValue;
        }
        /// <summary>
        /// Insert in to Sqlite DB userhealthallergiesdetails
        /// </summary>
        public async Task<bool> InsertUserAllergiesInfoDetailsAsync(List<ObjAllergiesInfoList> UserAllergiesDetailsListSavetoDB)
        {
            // The returned flag reflects only the last row's insert, and it is false for a null or
            // empty list.
            bool InsertedUsAllergiesInfoValue = false;
            // The body has no await, so every row is written before the already completed task is
            // returned.
            if (UserAllergiesDetailsListSavetoDB != null)
            {
                if (UserAllergiesDetailsListSavetoDB.Count > 0)
                {
                    for (int counter = 0; counter < UserAllergiesDetailsListSavetoDB.Count; counter++)
                    {
                        // A new userhealthallergiesdetails object is built per entry, so failed
                        // rows leave nothing behind for the next one.
                        userhealthallergiesdetails allergies = new userhealthallergiesdetails();
                       
                        // UserId, AllergiesInfoId and AllergyId are copied as is. allergiesinfoId
                        // is the field that GetUserAllergiesInfoDetails sorts on and that
                        // GetUserAllergiesInfoDetailsbyAllerfiesID filters on.
                        allergies.userid = UserAllergiesDetailsListSavetoDB.ToList()[counter].UserId;
                        allergies.allergiesinfoId = UserAllergiesDetailsListSavetoDB.ToList()[counter].AllergiesInfoId;
                        allergies.allergyid = UserAllergiesDetailsListSavetoDB.ToList()[counter].AllergyId;
                        allergies.allergyname = UserAllergiesDetailsListSavetoDB.ToList()[counter].AllergyName;
                        allergies.firstobserveddate = UserAllergiesDetailsListSavetoDB.ToList()[counter].FirstObservedDate;
                        allergies.severityId = UserAllergiesDetailsListSavetoDB.ToList()[counter].SeverityId;
                        allergies.severityname = UserAllergiesDetailsListSavetoDB.ToList()[counter].SeverityName;
                        // Remarks is converted with ToString; a null Remarks is stored as null.
                        allergies.remarks = UserAllergiesDetailsListSavetoDB.ToList()[counter].Remarks?.ToString();
                        allergies.createdby = UserAllergiesDetailsListSavetoDB.ToList()[counter].CreatedBy;
                        allergies.updatedby = UserAllergiesDetailsListSavetoDB.ToList()[counter].UpdatedBy;
                        // Unlike the other tables, a null language type is stored as is here, not
                        // turned into an empty string.
                        allergies.languagetype = UserAllergiesDetailsListSavetoDB.ToList()[counter].LanguageType;
                        // Refreshdatetime is stored as given. It is reformatted only on the
                        // objects returned by GetUserAllergiesInfoDetailsbyAllerfiesID.
                        allergies.refreshdatetime = UserAllergiesDetailsListSavetoDB.ToList()[counter].Refreshdatetime;

                        try
                        {
                            // A failed insert is caught and that row is skipped. Earlier rows
                            // remain, and the flag then depends on the rows that follow.
                            ApiConstants._gbconnection.Insert(allergies);
                            InsertedUsAllergiesInfoValue = true;
                        }
                        catch (Exception ex)
                        {
                            InsertedUsAllergiesInfoValue = false;
                        }
                    }
                }
            }
            return InsertedUsAllergiesInfoValue;
        }

        /// <summary>
        /// Fetch from Sqlite DB userhealthallergiesdetails
        /// </summary>
        public List<userhealthallergiesdetails> GetUserAllergiesInfoDetails()
        {
            List<userhealthallergiesdetails> UserAllergiesInfoDetailsResult = new List<userhealthallergiesdetails>();
            // Newest allergy entries first, ordered by allergiesinfoId descending.
            UserAllergiesInfoDetailsResult = ApiConstants._gbconnection.Table<userhealthallergiesdetails>().OrderByDescending(a => a.allergiesinfoId).ToList();
            // Unlike the fetch by id, this list keeps refreshdatetime exactly as stored.
            return UserAllergiesInfoDetailsResult;
        }
        /// <summary>
        /// Returns the rows whose allergiesinfoId equals AllergiesID, with refreshdatetime
        /// reformatted. No ordering is requested, unlike GetUserAllergiesInfoDetails.
        /// </summary>
        public List<userhealthallergiesdetails> GetUserAllergiesInfoDetailsbyAllerfiesID(int AllergiesID)
        {
            List<userhealthallergiesdetails> UserAllergiesInfoDetailsResult = new List<userhealthallergiesdetails>();
            // The where clause is run in the database by SQLite-net. An id with no match gives an
            // empty list, and the loop below then does nothing.
            UserAllergiesInfoDetailsResult = (from x in ApiConstants._gbconnection.Table<userhealthallergiesdetails>() where x.allergiesinfoId.Equals(AllergiesID) select x).ToList();
            for (int i = 0; i < UserAllergiesInfoDetailsResult.Count(); i++)
            {
                // The refreshdatetime text is reformatted on the objects returned to the caller;
                // the stored rows keep their original text.
                UserAllergiesInfoDetailsResult[i].refreshdatetime = Utils.customDateFormatter(UserAllergiesInfoDetailsResult[i].refreshdatetime);
            }
            // Example: with two stored rows of allergiesinfoId 3 and one of 4, an id of 3 returns
            // two rows, each with its date text passed through Utils.customDateFormatter.
            return UserAllergiesInfoDetailsResult;
        }
        /// <summary>
        /// Updating in to Sqlite DB userhealthallergiesdetails
        /// </summary>
        public bool UpdateUserAllergiesInfoDetails(List<userhealthallergiesdetails> UserAllergiesDetailsListSavetoDB)
        {
            // The flag reports only the last entry's Update. A null or empty list returns false
            // without any database call.
            bool UpdatedUserAllergiesValue = false;
            if (UserAllergiesDetailsListSavetoDB != null)
            {
                if (UserAllergiesDetailsListSavetoDB.Count > 0)
                {
                    for (int counter = 0; counter < UserAllergiesDetailsListSavetoDB.Count; counter++)
                    {
                        // A fresh object is filled from each caller entry, so the caller's list
                        // and objects are left unchanged.
                        userhealthallergiesdetails allergy = new userhealthallergiesdetails();
                        allergy.userid = UserAllergiesDetailsListSavetoDB.ToList()[counter].userid;
                        allergy.allergiesinfoId = UserAllergiesDetailsListSavetoDB.ToList()[counter].allergiesinfoId;
                        allergy.allergyid = UserAllergiesDetailsListSavetoDB.ToList()[counter].allergyid;
                        allergy.allergyname = UserAllergiesDetailsListSavetoDB.ToList()[counter].allergyname;
                        allergy.firstobserveddate = UserAllergiesDetailsListSavetoDB.ToList()[counter].firstobserveddate;
                        allergy.severityId = UserAllergiesDetailsListSavetoDB.ToList()[counter].severityId;
                        allergy.severityname = UserAllergiesDetailsListSavetoDB.ToList()[counter].severityname;
                        // remarks is copied here as the string it already is, whereas the insert
                        // path converts the source's Remarks with ToString.
                        allergy.remarks = UserAllergiesDetailsListSavetoDB.ToList()[counter].remarks;
                        allergy.createdby = UserAllergiesDetailsListSavetoDB.ToList()[counter].createdby;
                        allergy.updatedby = UserAllergiesDetailsListSavetoDB.ToList()[counter].updatedby;
                        // languagetype goes through unchanged, including null, the same as in this
                        // table's insert path.
                        allergy.languagetype = UserAllergiesDetailsListSavetoDB.ToList()[counter].languagetype;
                        // If the rows came from GetUserAllergiesInfoDetailsbyAllerfiesID,
                        // refreshdatetime holds the reformatted text and is written back in that
                        // form.
                        allergy.refreshdatetime = UserAllergiesDetailsListSavetoDB.ToList()[counter].refreshdatetime;
                        try
                        {
                            // SQLite-net's Update finds the row by primary key; a row with no
                            // match is left unchanged without an exception.
                            ApiConstants._gbconnection.Update(allergy);
                            UpdatedUserAllergiesValue = true;
                        }
                        catch (Exception ex)
                        {
                            // On an exception the loop continues with the next entry, and earlier
                            // updates stay in place.
                            UpdatedUserAllergiesValue = false;
                        }
                    }
                }
            }
            // Example: a list of one entry that throws returns false, and a list whose final entry
            // succeeds returns true whatever happened before it.
            return UpdatedUserAllergiesValue;
        }
        /// <summary>
        /// Insert in to Sqlite DB userhealthDiabeticdetails
        /// </summary>
        public async Task<bool> InsertUserDiabeticinfoDetailsAsync(List<ObjDiabeticInfoList> UserDiabeticDetailsListSavetoDB)
        {
            // The returned flag reflects only the last row's insert, and it is false for a null or
            // empty list.
            bool InsertedUserDiabeticInfoValue = false;
            // The body has no await, so the inserts finish before the completed task is handed
            // back.
            if (UserDiabeticDetailsListSavetoDB != null)
            {
                if (UserDiabeticDetailsListSavetoDB.Count > 0)
                {
                    for (int counter = 0; counter < UserDiabeticDetailsListSavetoDB.Count; counter++)
                    {
                        // A new userhealthDiabeticdetails object is built per entry.
                        userhealthDiabeticdetails diab = new userhealthDiabeticdetails();
                        
                        diab.userid = UserDiabeticDetailsListSavetoDB.ToList()[counter].UserId;
                        diab.DiabeticInfoId = UserDiabeticDetailsListSavetoDB.ToList()[counter].DiabeticInfoId;
                        // FastingReading, PPReading and RandomReading go into fastingid, postingid
                        // and randomid unchanged.
                        diab.fastingid = UserDiabeticDetailsListSavetoDB.ToList()[counter].FastingReading;
                        diab.postingid = UserDiabeticDetailsListSavetoDB.ToList()[counter].PPReading;
                        diab.randomid = UserDiabeticDetailsListSavetoDB.ToList()[counter].RandomReading;
                        // The procedure, range and diabetic type are each stored as given, the
                        // type as both id and name.
                        diab.procedureid = UserDiabeticDetailsListSavetoDB.ToList()[counter].ProcedureId;
                        diab.procedureName = UserDiabeticDetailsListSavetoDB.ToList()[counter].ProcedureName;
                        diab.range = UserDiabeticDetailsListSavetoDB.ToList()[counter].Range;
                        diab.diabeticTypeId = UserDiabeticDetailsListSavetoDB.ToList()[counter].DiabeticTypeId;
                        diab.diabeticTypename = UserDiabeticDetailsListSavetoDB.ToList()[counter].DiabeticTypeName;
                        diab.dateofobservation = UserDiabeticDetailsListSavetoDB.ToList()[counter].DateofObservation;
                        // level, risk and colorcodes are copied as given, with null kept. Their
                        // post-meal counterparts further down are turned into empty strings when
                        // null.
                        diab.level = UserDiabeticDetailsListSavetoDB.ToList()[counter].Level;
                        diab.risk = UserDiabeticDetailsListSavetoDB.ToList()[counter].Risk;
                        diab.colorcodes = UserDiabeticDetailsListSavetoDB.ToList()[counter].ColorCodes;
                        diab.createdby = UserDiabeticDetailsListSavetoDB.ToList()[counter].CreatedBy;
                        diab.updatedby = UserDiabeticDetailsListSavetoDB.ToList()[counter].UpdatedBy;
                        diab.refreshdatetime = UserDiabeticDetailsListSavetoDB.ToList()[counter].RefreshDateTime;
                        diab.diabeticreadingid = UserDiabeticDetailsListSavetoDB.ToList()[counter].DiabeticReadingID;
                        diab.comments = UserDiabeticDetailsListSavetoDB.ToList()[counter].Comments;
                        // commentid is stored alongside comments with no null handling.
                        diab.commentid = UserDiabeticDetailsListSavetoDB.ToList()[counter].CommentID;
                        // Null language type and post-meal level, risk and colour code values are
                        // all stored as empty strings.
                        if (UserDiabeticDetailsListSavetoDB.ToList()[counter].LanguageType == null)
                        {
                            diab.languagetype = "";
                        }
                        else
                        {
                            diab.languagetype = UserDiabeticDetailsListSavetoDB.ToList()[counter].LanguageType;
                        }
                        // Each post-meal field is checked for null on its own, so one missing
                        // value does not affect the others. A source with PPLevel set and PPRisk
                        // null stores the level and an empty risk.
                        if (UserDiabeticDetailsListSavetoDB.ToList()[counter].PPLevel == null)
                        {
                            diab.pplevel = "";
                        }
                        else
                        {
                            diab.pplevel = UserDiabeticDetailsListSavetoDB.ToList()[counter].PPLevel;
                        }
                        if (UserDiabeticDetailsListSavetoDB.ToList()[counter].PPRisk == null)
                        {
                            diab.pprisk = "";
                        }
                        else
                        {
                            diab.pprisk = UserDiabeticDetailsListSavetoDB.ToList()[counter].PPRisk;
                        }
                        if (UserDiabeticDetailsListSavetoDB.ToList()[counter].PPColorCodes == null)
                        {
                            diab.ppcolorcode = "";
                        }
                        else
                        {
                            diab.ppcolorcode = UserDiabeticDetailsListSavetoDB.ToList()[counter].PPColorCodes;
                        }
                        try
                        {
                            // A failed insert is caught and that row is skipped, and the loop
                            // continues with the next entry.
                            ApiConstants._gbconnection.Insert(diab);
                            InsertedUserDiabeticInfoValue = true;
                        }
                        catch (Exception ex)
                        {
                            InsertedUserDiabeticInfoValue = false;
                        }
                    }
                }
            }
            // With a null or empty list no database call is made and false is returned.
            return InsertedUserDiabeticInfoValue;
        }

        //DELETE DATA DM
        public bool DeleteDiabetics(List<userhealthDiabeticdetails> userDiadetailslist)
        {
            // The result is true once the delete statement has run. The number of removed rows is
            // not reported.
            bool deleted = false;

            if (userDiadetailslist != null)
            {
                // Clears the whole table regardless of the list's contents; only a null list skips
                // it.
                ApiConstants._gbconnection.Execute("delete from userhealthDiabeticdetails");
                // This line is reached only if Execute did not throw, because the statement is not
                // wrapped in a try.
                deleted = true;
            }

            return deleted;
        }

        //FETCH DATA DM
        public List<userhealthDiabeticdetails> GetUserDiabeticInfoDetails()
        {
            List<userhealthDiabeticdetails> UserDiabeticlistResult = new List<userhealthDiabeticdetails>();
            // Every row comes back with refreshdatetime as stored, without reformatting.
            UserDiabeticlistResult = ApiConstants._gbconnection.Table<userhealthDiabeticdetails>().ToList();
            return UserDiabeticlistResult;
        }

        //FETCH DATA DM
        public static List<userhealthDiabeticdetails> GetUserDiabeticDetailsStatic()
        {
            List<userhealthDiabeticdetails> UserDiabeticlistResult = new List<userhealthDiabeticdetails>();
            // This is the same whole-table read as GetUserDiabeticInfoDetails, without needing an
            // instance.
            UserDiabeticlistResult = ApiConstants._gbconnection.Table<userhealthDiabeticdetails>().ToList();
            return UserDiabeticlistResult;
        }

        //UPDATE DM
        public bool UpdateUserDiabeticInfoDetails(List<userhealthDiabeticdetails> UserDiabeticDetailsListSavetoDB)
        {
            // The returned flag reflects only the last row's update, and it is false for a null or
            // empty list.
            bool UpdatedDiabeticInfoValue = false;
            if (UserDiabeticDetailsListSavetoDB != null)
            {
                if (UserDiabeticDetailsListSavetoDB.Count > 0)
                {
                    for (int counter = 0; counter < UserDiabeticDetailsListSavetoDB.Count; counter++)
                    {
                        // A fresh object is filled from each caller entry before Update, so the
                        // caller's rows are only read.
                        userhealthDiabeticdetails diab = new userhealthDiabeticdetails();

                        // Update writes every copied field to the row with the matching primary
                        // key, so a field the caller leaves unset replaces whatever was stored for
                        // it.
                        diab.userid = UserDiabeticDetailsListSavetoDB.ToList()[counter].userid;
                        diab.DiabeticInfoId = UserDiabeticDetailsListSavetoDB.ToList()[counter].DiabeticInfoId;
                        diab.fastingid = UserDiabeticDetailsListSavetoDB.ToList()[counter].fastingid;
                        diab.postingid = UserDiabeticDetailsListSavetoDB.ToList()[counter].postingid;
                        diab.randomid = UserDiabeticDetailsListSavetoDB.ToList()[counter].randomid;
                        diab.procedureid = UserDiabeticDetailsListSavetoDB.ToList()[counter].procedureid;
                        diab.procedureName = UserDiabeticDetailsListSavetoDB.ToList()[counter].procedureName;
                        diab.range = UserDiabeticDetailsListSavetoDB.ToList()[counter].range;
                        diab.diabeticTypeId = UserDiabeticDetailsListSavetoDB.ToList()[counter].diabeticTypeId;
                        diab.diabeticTypename = UserDiabeticDetailsListSavetoDB.ToList()[counter].diabeticTypename;
                        diab.dateofobservation = UserDiabeticDetailsListSavetoDB.ToList()[counter].dateofobservation;
                        diab.level = UserDiabeticDetailsListSavetoDB.ToList()[counter].level;
                        diab.risk = UserDiabeticDetailsListSavetoDB.ToList()[counter].risk;
                        diab.colorcodes = UserDiabeticDetailsListSavetoDB.ToList()[counter].colorcodes;
                        diab.createdby = UserDiabeticDetailsListSavetoDB.ToList()[counter].createdby;
                        diab.updatedby = UserDiabeticDetailsListSavetoDB.ToList()[counter].updatedby;
                        diab.refreshdatetime = UserDiabeticDetailsListSavetoDB.ToList()[counter].refreshdatetime;
                        diab.comments = UserDiabeticDetailsListSavetoDB.ToList()[counter].comments;
                        diab.commentid = UserDiabeticDetailsListSavetoDB.ToList()[counter].commentid;
                        // The null-to-empty rules match the insert, so updated rows keep the same
                        // form for languagetype and the three post-meal fields.
                        if (UserDiabeticDetailsListSavetoDB.ToList()[counter].languagetype == null)
                        {
                            diab.languagetype = "";
                        }
                        else
                        {
                            diab.languagetype = UserDiabeticDetailsListSavetoDB.ToList()[counter].languagetype;
                        }
                        if (UserDiabeticDetailsListSavetoDB.ToList()[counter].pplevel == null)
                        {
                            diab.pplevel = "";
                        }
                        else
                        {
                            diab.pplevel = UserDiabeticDetailsListSavetoDB.ToList()[counter].pplevel;
                        }
                        if (UserDiabeticDetailsListSavetoDB.ToList()[counter].pprisk == null)
                        {
                            diab.pprisk = "";
                        }
                        else
                        {
                            diab.pprisk = UserDiabeticDetailsListSavetoDB.ToList()[counter].pprisk;
                        }
                        if (UserDiabeticDetailsListSavetoDB.ToList()[counter].ppcolorcode == null)
                        {
                            diab.ppcolorcode = "";
                        }
                        else
                        {
                            diab.ppcolorcode = UserDiabeticDetailsListSavetoDB.ToList()[counter].ppcolorcode;
                        }

                        try
                        {
                            // SQLite-net's Update finds the row by primary key; a row with no
                            // match is left unchanged without an exception.
                            ApiConstants._gbconnection.Update(diab);
                            UpdatedDiabeticInfoValue = true;
                        }
                        catch (Exception ex)
                        {
                            // On an exception the flag is cleared and the next entry is tried.
                            // Earlier updates stay applied.
                            UpdatedDiabeticInfoValue = false;
                        }
                    }
                }
            }
            // Example: entries D1 and D2 where D2 throws return false even though D1 was updated.
            return UpdatedDiabeticInfoValue;
        }
        /// <summary>
        /// Insert in to Sqlite DB userhealthCholesteroldetails
        /// </summary>
        public async Task<bool> InsertUserCholesterolinfoDetailsAsync(List<ObjCholesterolInfoList> UserCholesterolDetailsListSavetoDB)
        {
            // The returned flag reflects only the last row's insert, and it is false for a null or
            // empty list.
            bool InsertedUserCholesterolInfoValue = false;
            // The body has no await, so the work is done synchronously before the task is
            // returned.
            if (UserCholesterolDetailsListSavetoDB != null)
            {
                if (UserCholesterolDetailsListSavetoDB.Count > 0)
                {
                    for (int counter = 0; counter < UserCholesterolDetailsListSavetoDB.Count; counter++)
                    {
                        // A new userhealthCholesteroldetails object is built per entry.
                        userhealthCholesteroldetails cho = new userhealthCholesteroldetails();
                       
                        cho.userid = UserCholesterolDetailsListSavetoDB.ToList()[counter].UserId;
                        cho.CholesterolInfoId = UserCholesterolDetailsListSavetoDB.ToList()[counter].CholesterolInfoId;
                        // The HDL, LDL, triglyceride and total values are copied as given. The
                        // total is not computed from the parts here.
                        cho.hdlCholesterol = UserCholesterolDetailsListSavetoDB.ToList()[counter].HDLCholesterol;
                        cho.ldlCholesterol = UserCholesterolDetailsListSavetoDB.ToList()[counter].LDlCholesterol;
                        cho.TriglycerIdes = UserCholesterolDetailsListSavetoDB.ToList()[counter].TriglycerIdes;
                        cho.TotaCholesterol = UserCholesterolDetailsListSavetoDB.ToList()[counter].TotaCholesterol;
                        // CholesterolId and CholesterolReadingID are stored next to
                        // CholesterolInfoId with no checks.
                        cho.CholesterolId = UserCholesterolDetailsListSavetoDB.ToList()[counter].CholesterolId;
                        cho.cholesterolReadingId = UserCholesterolDetailsListSavetoDB.ToList()[counter].CholesterolReadingID;
                        cho.cholesterolname = UserCholesterolDetailsListSavetoDB.ToList()[counter].CholesterolName;
                        cho.DateofObservation = UserCholesterolDetailsListSavetoDB.ToList()[counter].DateofObservation;
                        cho.range = UserCholesterolDetailsListSavetoDB.ToList()[counter].Range;
                        cho.createdby = UserCholesterolDetailsListSavetoDB.ToList()[counter].CreatedBy;
                        cho.updatedby = UserCholesterolDetailsListSavetoDB.ToList()[counter].UpdatedBy;
                        cho.colorcodes = UserCholesterolDetailsListSavetoDB.ToList()[counter].ColorCodes;
                        cho.refreshdatetime = UserCholesterolDetailsListSavetoDB.ToList()[counter].RefreshDateTime;
                        cho.comments = UserCholesterolDetailsListSavetoDB.ToList()[counter].Comments;
                        // The HDL, LDL and TG ids, ranges and colour codes form three parallel
                        // groups, each copied from the source's matching fields.
                        cho.cholestorolhdlid = UserCholesterolDetailsListSavetoDB.ToList()[counter].CholestorolHDLID;
                        cho.cholestorolldlid = UserCholesterolDetailsListSavetoDB.ToList()[counter].CholestorolLDLID;
                        cho.cholestoroltgid = UserCholesterolDetailsListSavetoDB.ToList()[counter].CholestorolTGID;
                        cho.hdlrange = UserCholesterolDetailsListSavetoDB.ToList()[counter].HDLRange;
                        cho.hdlcolorcodes = UserCholesterolDetailsListSavetoDB.ToList()[counter].HDLColorCodes;
                        cho.ldlrange = UserCholesterolDetailsListSavetoDB.ToList()[counter].LDLRange;
                        cho.ldlcolorcodes = UserCholesterolDetailsListSavetoDB.ToList()[counter].LDLColorCodes;
                        cho.tgrange = UserCholesterolDetailsListSavetoDB.ToList()[counter].TGRange;
                        cho.tgcolorcodes = UserCholesterolDetailsListSavetoDB.ToList()[counter].TGColorCodes;
                        // A null language type is stored as an empty string.
                        if (UserCholesterolDetailsListSavetoDB.ToList()[counter].Languagetype == null)
                        {
                            cho.languagetype = "";
                        }
                        else
                        {
                            cho.languagetype = UserCholesterolDetailsListSavetoDB.ToList()[counter].Languagetype;
                        }
                        try
                        {
                            // A failed insert is caught and that row is skipped, and earlier rows
                            // remain in the table.
                            ApiConstants._gbconnection.Insert(cho);
                            InsertedUserCholesterolInfoValue = true;
                        }
                        catch (Exception ex)
                        {
                            InsertedUserCholesterolInfoValue = false;
                        }
                    }
                }
            }

            // With a null or empty list no database call is made and false is returned.
            return InsertedUserCholesterolInfoValue;
        }

        //DELETE DATA CH
        public bool DeleteCh(List<userhealthCholesteroldetails> userChdetailslist)
        {
            // The result is true once the delete statement has run. The number of removed rows is
            // not reported.
            bool deleted = false;

            if (userChdetailslist != null)
            {
                // Clears the whole table regardless of the list's contents; only a null list skips
                // it.
                ApiConstants._gbconnection.Execute("delete from userhealthCholesteroldetails");
                // This line is reached only if Execute did not throw.
                deleted = true;
            }

            return deleted;
        }

        //FETCH DATA CH
        public List<userhealthCholesteroldetails> GetUserCholesterolInfoDetails()
        {
            List<userhealthCholesteroldetails> UserCholesterolInfoDetailsResult = new List<userhealthCholesteroldetails>();
            // Every row comes back with refreshdatetime as stored, without reformatting.
            UserCholesterolInfoDetailsResult = ApiConstants._gbconnection.Table<userhealthCholesteroldetails>().ToList();
            return UserCholesterolInfoDetailsResult;
        }

        //FETCH DATA CH
        public static List<userhealthCholesteroldetails> GetCholesterolDetailsStatic()
        {
            List<userhealthCholesteroldetails> UserCholesterolInfoDetailsResult = new List<userhealthCholesteroldetails>();
            // This is the same whole-table read as GetUserCholesterolInfoDetails, without needing
            // an instance.
            UserCholesterolInfoDetailsResult = ApiConstants._gbconnection.Table<userhealthCholesteroldetails>().ToList();
            return UserCholesterolInfoDetailsResult;
        }

        //UPDATE CH
        public bool UpdateUserCholesterolInfoDetails(List<userhealthCholesteroldetails> UserCholesterolDetailsListSavetoDB)
        {
            // The flag reflects only the last entry's Update. A null or empty list returns false
            // without any database call.
            bool UpdatedUserCholesterolInfoValue = false;
            if (UserCholesterolDetailsListSavetoDB != null)
            {
                if (UserCholesterolDetailsListSavetoDB.Count > 0)
                {
                    for (int counter = 0; counter < UserCholesterolDetailsListSavetoDB.Count; counter++)
                    {
                        // A fresh object is filled from each caller entry, so the caller's rows
                        // are not modified.
                        userhealthCholesteroldetails cho = new userhealthCholesteroldetails();

                        cho.userid = UserCholesterolDetailsListSavetoDB.ToList()[counter].userid;
                        cho.CholesterolInfoId = UserCholesterolDetailsListSavetoDB.ToList()[counter].CholesterolInfoId;
                        cho.hdlCholesterol = UserCholesterolDetailsListSavetoDB.ToList()[counter].hdlCholesterol;
                        cho.ldlCholesterol = UserCholesterolDetailsListSavetoDB.ToList()[counter].ldlCholesterol;
                        cho.TriglycerIdes = UserCholesterolDetailsListSavetoDB.ToList()[counter].TriglycerIdes;
                        cho.TotaCholesterol = UserCholesterolDetailsListSavetoDB.ToList()[counter].TotaCholesterol;
                        cho.CholesterolId = UserCholesterolDetailsListSavetoDB.ToList()[counter].CholesterolId;
                        cho.cholesterolReadingId = UserCholesterolDetailsListSavetoDB.ToList()[counter].cholesterolReadingId;
                        cho.cholesterolname = UserCholesterolDetailsListSavetoDB.ToList()[counter].cholesterolname;
                        cho.DateofObservation = UserCholesterolDetailsListSavetoDB.ToList()[counter].DateofObservation;
                        cho.createdby = UserCholesterolDetailsListSavetoDB.ToList()[counter].createdby;
                        cho.updatedby = UserCholesterolDetailsListSavetoDB.ToList()[counter].updatedby;
                        cho.refreshdatetime = UserCholesterolDetailsListSavetoDB.ToList()[counter].refreshdatetime;
                        cho.range = UserCholesterolDetailsListSavetoDB.ToList()[counter].range;
                        cho.colorcodes = UserCholesterolDetailsListSavetoDB.ToList()[counter].colorcodes;
                        cho.comments = UserCholesterolDetailsListSavetoDB.ToList()[counter].comments;
                        // The three per-component groups are copied in full, because Update writes
                        // every column and any group left unset would replace the stored values
                        // with defaults.
                        cho.cholestorolhdlid = UserCholesterolDetailsListSavetoDB.ToList()[counter].cholestorolhdlid;
                        cho.cholestorolldlid = UserCholesterolDetailsListSavetoDB.ToList()[counter].cholestorolldlid;
                        cho.cholestoroltgid = UserCholesterolDetailsListSavetoDB.ToList()[counter].cholestoroltgid;
                        cho.hdlrange = UserCholesterolDetailsListSavetoDB.ToList()[counter].hdlrange;
                        cho.hdlcolorcodes = UserCholesterolDetailsListSavetoDB.ToList()[counter].hdlcolorcodes;
                        cho.ldlrange = UserCholesterolDetailsListSavetoDB.ToList()[counter].ldlrange;
                        cho.ldlcolorcodes = UserCholesterolDetailsListSavetoDB.ToList()[counter].ldlcolorcodes;
                        cho.tgrange = UserCholesterolDetailsListSavetoDB.ToList()[counter].tgrange;
                        cho.tgcolorcodes = UserCholesterolDetailsListSavetoDB.ToList()[counter].tgcolorcodes;
                        // languagetype is normalised the same way as on insert, so null never
                        // reaches that column through this method.
                        if (UserCholesterolDetailsListSavetoDB.ToList()[counter].languagetype == null)
                        {
                            cho.languagetype = "";
                        }
                        else
                        {
                            cho.languagetype = UserCholesterolDetailsListSavetoDB.ToList()[counter].languagetype;
                        }

                        try
                        {
                            // SQLite-net's Update finds the row by primary key; a row with no
                            // match is left unchanged without an exception.
                            ApiConstants._gbconnection.Update(cho);
                            UpdatedUserCholesterolInfoValue = true;
                        }
                        catch (Exception ex)
                        {
                            // On an exception the flag is cleared and the loop continues. Earlier
                            // updates remain.
                            UpdatedUserCholesterolInfoValue = false;
                        }
                    }
                }
            }
            return UpdatedUserCholesterolInfoValue;
        }
        /// <summary>
        /// Insert in to Sqlite DB userhealthHabitsdetails
        /// </summary>
        public async Task<bool> InsertUserHabitsinfoDetailsAsync(List<ObjUserHabitsList> UserHabitsDetailsListSavetoDB)
        {
            // The returned flag reflects only the last row's insert, and it is false for a null or
            // empty list.
            bool InsertedUserHabitsInfoValue = false;
            // The body has no await, so every row is written before the completed task is
            // returned.
            if (UserHabitsDetailsListSavetoDB != null)
            {
                if (UserHabitsDetailsListSavetoDB.Count > 0)
                {
                    for (int counter = 0; counter < UserHabitsDetailsListSavetoDB.Count; counter++)
                    {
                        // A new userhealthHabitsdetails object is built per entry.
                        userhealthHabitsdetails hab = new userhealthHabitsdetails();
                        hab.userid = UserHabitsDetailsListSavetoDB.ToList()[counter].UserID;
                        hab.HabitsId = UserHabitsDetailsListSavetoDB.ToList()[counter].HabitsID;
                        // Smoker and Alcohol go into smokerid and alcoholid unchanged, and the
                        // consumption id and name are copied as a pair.
                        hab.smokerid = UserHabitsDetailsListSavetoDB.ToList()[counter].Smoker;
                        hab.alcoholid = UserHabitsDetailsListSavetoDB.ToList()[counter].Alcohol;
                        hab.consumptionid = UserHabitsDetailsListSavetoDB.ToList()[counter].ConsumptionId;
                        hab.ConsumptionName = UserHabitsDetailsListSavetoDB.ToList()[counter].ConsumptionName;
                        hab.createdby = UserHabitsDetailsListSavetoDB.ToList()[counter].CreatedBy;
                        hab.updatedby = UserHabitsDetailsListSavetoDB.ToList()[counter].UpdatedBy;
                        // A null language type is stored as is here, not turned into an empty
                        // string.
                        hab.languagetype = UserHabitsDetailsListSavetoDB.ToList()[counter].Languagetype;
                        // refreshdatetime is stored as given, and GetUserHabitsInfoDetails returns
                        // it without reformatting.
                        hab.refreshdatetime = UserHabitsDetailsListSavetoDB.ToList()[counter].RefreshDateTime;
                        try
                        {
                            // A failed insert is caught and that row is skipped, and earlier rows
                            // remain.
                            ApiConstants._gbconnection.Insert(hab);
                            InsertedUserHabitsInfoValue = true;
                        }
                        catch (Exception Ex)
                        {
                            InsertedUserHabitsInfoValue = false;
                        }
                    }
                }
            }
            return InsertedUserHabitsInfoValue;
        }

        /// <summary>
        /// Select in to Sqlite DB userhealthHabitsdetails
        /// </summary>
        public List<userhealthHabitsdetails> GetUserHabitsInfoDetails()
        {
            List<userhealthHabitsdetails> UserHabitsInfoDetailsResult = new List<userhealthHabitsdetails>();
            // Every habits row is returned with its fields as stored.
            UserHabitsInfoDetailsResult = ApiConstants._gbconnection.Table<userhealthHabitsdetails>().ToList();
            return UserHabitsInfoDetailsResult;
        }

        //DELETE DATA HA

        public bool DeleteHabits(List<userhealthHabitsdetails> Habitsdetailslist)
        {
            // The result is true once the delete statement has run. The number of removed rows is
            // not reported.
            bool deleted = false;

            if (Habitsdetailslist != null)
            {
                // Clears the whole table regardless of the list's contents; only a null list skips
                // it.
                ApiConstants._gbconnection.Execute("delete from userhealthHabitsdetails");
                // This line is reached only if Execute did not throw.
                deleted = true;
            }

            return deleted;
        }

        // HA -UPDATE
        /// <summary>
        /// Update in Sqlite DB userhealthHabitsdetails
        /// </summary>
        public bool UpdateUserHabitsInfoDetails(List<userhealthHabitsdetails> UserHabitsDetailsListSavetoDB)
        {
            // The flag reports only the last entry's Update. A null or empty list returns false
            // without touching the table.
            bool UpdatedUserHabitsInfoValue = false;
            if (UserHabitsDetailsListSavetoDB != null)
            {
                if (UserHabitsDetailsListSavetoDB.Count > 0)
                {
                    for (int counter = 0; counter < UserHabitsDetailsListSavetoDB.Count; counter++)
                    {
                        // A fresh object is filled from each caller entry, so the caller's rows
                        // are only read.
                        userhealthHabitsdetails hab = new userhealthHabitsdetails();
                        hab.userid = UserHabitsDetailsListSavetoDB.ToList()[counter].userid;
                        hab.HabitsId = UserHabitsDetailsListSavetoDB.ToList()[counter].HabitsId;
                        hab.smokerid = UserHabitsDetailsListSavetoDB.ToList()[counter].smokerid;
                        hab.alcoholid = UserHabitsDetailsListSavetoDB.ToList()[counter].alcoholid;
                        hab.consumptionid = UserHabitsDetailsListSavetoDB.ToList()[counter].consumptionid;
                        hab.ConsumptionName = UserHabitsDetailsListSavetoDB.ToList()[counter].ConsumptionName;
                        hab.createdby = UserHabitsDetailsListSavetoDB.ToList()[counter].createdby;
                        hab.updatedby = UserHabitsDetailsListSavetoDB.ToList()[counter].updatedby;
                        // languagetype is copied as is, including null, which matches this table's
                        // insert path.
                        hab.languagetype = UserHabitsDetailsListSavetoDB.ToList()[counter].languagetype;
                        hab.refreshdatetime = UserHabitsDetailsListSavetoDB.ToList()[counter].refreshdatetime;
                        try
                        {
                            // SQLite-net's Update finds the row by primary key; a row with no
                            // match is left unchanged without an exception.
                            ApiConstants._gbconnection.Update(hab);
                            UpdatedUserHabitsInfoValue = true;
                        }
                        catch (Exception Ex)
                        {
                            // On an exception the loop goes on with the next entry, and earlier
                            // updates stay applied.
                            UpdatedUserHabitsInfoValue = false;
                        }
                    }
                }
            }
            return UpdatedUserHabitsInfoValue;
        }

        /// <summary>
        /// Writes BMI history entries into Userbmihistory and falls back to Update for any entry
        /// whose Insert throws.
        /// </summary>
        public async Task<bool> InsertBMIHistoryDetailsAsync(List<ObjBMIHistoryInfoList> BMIHistoryListSavetoDB)
        {
            // The flag starts false, so a null or empty list returns false without any database
            // call.
            bool InsertedUserBMIHistoryValue = false;
            if (BMIHistoryListSavetoDB != null)
            {
                if (BMIHistoryListSavetoDB.Count > 0)
                {
                    for (int counter = 0; counter < BMIHistoryListSavetoDB.Count; counter++)
                    {
                        // A new Userbmihistory object is built per entry and used for both the
                        // Insert and any fallback Update.
                        Userbmihistory bmi = new Userbmihistory();
                        bmi.userid = BMIHistoryListSavetoDB.ToList()[counter].UserID;
                        bmi.bmiinfoid = BMIHistoryListSavetoDB.ToList()[counter].BMIInfoID;
                        bmi.height = BMIHistoryListSavetoDB.ToList()[counter].Height;
                        bmi.weight = BMIHistoryListSavetoDB.ToList()[counter].Weight;
                        bmi.heightuomid = BMIHistoryListSavetoDB.ToList()[counter].HeightUomId;
                        bmi.weightuomid = BMIHistoryListSavetoDB.ToList()[counter].WeightUomId;
                        bmi.bmivalue = BMIHistoryListSavetoDB.ToList()[counter].BMIValue;
                        bmi.dateofmeasurement = BMIHistoryListSavetoDB.ToList()[counter].DateOfMeasurement;
                        bmi.weightcategory = BMIHistoryListSavetoDB.ToList()[counter].WeightCategory;
                        bmi.associatedhealthrisk = BMIHistoryListSavetoDB.ToList()[counter].AssociatedHealthRisk;
                        bmi.colourcodes = BMIHistoryListSavetoDB.ToList()[counter].ColourCodes;
                        bmi.heightuomsymbol = BMIHistoryListSavetoDB.ToList()[counter].HeightUomSymbol;
                        bmi.weightuomsymbol = BMIHistoryListSavetoDB.ToList()[counter].WeightUomSymbol;
                        bmi.createdby = BMIHistoryListSavetoDB.ToList()[counter].CreatedBy;
                        bmi.updatedby = BMIHistoryListSavetoDB.ToList()[counter].UpdatedBy;
                        // refreshdatetime is stored as received, and GetBMIHistoryDetails returns
                        // it unchanged.
                        bmi.refreshdatetime = BMIHistoryListSavetoDB.ToList()[counter].RefreshDateTime;
                        // Comments is converted with ToString; a null Comments is stored as null.
                        bmi.comments = BMIHistoryListSavetoDB.ToList()[counter].Comments?.ToString();
                        // A null language type is stored as an empty string, the same as in the
                        // current-BMI insert.
                        if (BMIHistoryListSavetoDB.ToList()[counter].Languagetype == null)
                        {
                            bmi.languagetype = "";
                        }
                        else
                        {
                            bmi.languagetype = BMIHistoryListSavetoDB.ToList()[counter].Languagetype;
                        }
                        try
                        {
                            // As in the current-BMI insert, each unit name is copied in its own
                            // try, and the row still reaches Insert if either copy throws.
                            bmi.heightuomname = BMIHistoryListSavetoDB.ToList()[counter].HeightUomName;
                        }
                        catch (Exception Ex)
                        {
                            Ex.ToString();
                        }
                        try
                        {
                            bmi.weightuomname = BMIHistoryListSavetoDB.ToList()[counter].WeightUomName;
                        }
                        catch (Exception Ex)
                        {
                            Ex.ToString();
                        }
                        try
                        {
                            ApiConstants._gbconnection.Insert(bmi);
                            InsertedUserBMIHistoryValue = true;
                        }
                        catch (Exception Ex)
                        {
                            // Reached only when Insert throws for this row; the Update call below
                            // is not wrapped, so an exception it raises leaves this method
                            // uncaught, and the result stays false unless a later row inserts.
                            InsertedUserBMIHistoryValue = false;
                            string msg = Ex.Message;
                            // SQLite-net's Update matches the row by the table's primary key, so
                            // it rewrites an existing history row in place rather than adding one.
                            ApiConstants._gbconnection.Update(bmi);

                        }
                    }
                }
            }
            // Example: entries P then Q where P's Insert throws and its Update succeeds, and Q
            // inserts, return true. With the order reversed the result is false, though both rows
            // were written.
            return InsertedUserBMIHistoryValue;
        }

        /// <summary>
        /// Writes BMI history entries into Userbmihistory, the same table
        /// InsertBMIHistoryDetailsAsync uses, not into userhealthbmidetails.
        /// </summary>
        public static async Task<bool> InsertBMIInfoDetailsAsyncStatic(List<ObjBMIHistoryInfoList> BMIHistoryListSavetoDB)
        {
            // The flag starts false, so a null or empty list returns false without any database
            // call.
            bool InsertedUserBMIHistoryValue = false;
            if (BMIHistoryListSavetoDB != null)
            {
                if (BMIHistoryListSavetoDB.Count > 0)
                {
                    for (int counter = 0; counter < BMIHistoryListSavetoDB.Count; counter++)
                    {
                        // The source entry is fetched once per row and reused for every field.
                        ObjBMIHistoryInfoList source = BMIHistoryListSavetoDB.ToList()[counter];
                        Userbmihistory bmi = new Userbmihistory();
                        bmi.userid = source.UserID;
                        bmi.bmiinfoid = source.BMIInfoID;
                        bmi.height = source.Height;
                        bmi.weight = source.Weight;
                        bmi.heightuomid = source.HeightUomId;
                        bmi.weightuomid = source.WeightUomId;
                        bmi.bmivalue = source.BMIValue;
                        bmi.dateofmeasurement = source.DateOfMeasurement;
                        bmi.weightcategory = source.WeightCategory;
                        bmi.associatedhealthrisk = source.AssociatedHealthRisk;
                        bmi.colourcodes = source.ColourCodes;
                        bmi.heightuomsymbol = source.HeightUomSymbol;
                        bmi.weightuomsymbol = source.WeightUomSymbol;
                        bmi.createdby = source.CreatedBy;
                        bmi.updatedby = source.UpdatedBy;
                        bmi.refreshdatetime = source.RefreshDateTime;
                        // Comments is assigned directly here, while the instance history insert
                        // converts it with ToString.
                        bmi.comments = source.Comments;
                        // A null language type is stored as an empty string.
                        bmi.languagetype = source.Languagetype == null ? "" : source.Languagetype;
                        try
                        {
                            // The unit names are read from the cached source entry, each inside
                            // its own try as in the other BMI inserts.
                            bmi.heightuomname = source.HeightUomName;
                        }
                        catch (Exception Ex)
                        {
                            Ex.ToString();
                        }
                        try
                        {
                            bmi.weightuomname = source.WeightUomName;
                        }
                        catch (Exception Ex)
                        {
                            Ex.ToString();
                        }
                        try
                        {
                            ApiConstants._gbconnection.Insert(bmi);
                            InsertedUserBMIHistoryValue = true;
                        }
                        catch (Exception Ex)
                        {
                            // A row that fails to insert is skipped; unlike the instance method,
                            // no update is tried.
                            InsertedUserBMIHistoryValue = false;
                        }
                    }
                }
            }
            // The result reflects only the last entry's Insert, the same rule the other inserts
            // follow.
            return InsertedUserBMIHistoryValue;
        }

        /// <summary>
        /// Select in to Sqlite DB userbmihistory
        /// </summary>
        public List<Userbmihistory> GetBMIHistoryDetails()
        {
            List<Userbmihistory> UserBMIInfoDetailsResult = new List<Userbmihistory>();
            // Returns all history rows in the table's stored order, with dates left as stored.
            UserBMIInfoDetailsResult = ApiConstants._gbconnection.Table<Userbmihistory>().ToList();
            return UserBMIInfoDetailsResult;
        }
        public static List<Userbmihistory> GetBMIHistoryDetailsStatic()
        {
            List<Userbmihistory> UserBMIInfoDetailsResult = new List<Userbmihistory>();
            // This is the same whole-table read as GetBMIHistoryDetails, without needing an
            // instance.
            UserBMIInfoDetailsResult = ApiConstants._gbconnection.Table<Userbmihistory>().ToList();
            return UserBMIInfoDetailsResult;
        }
        /// <summary>
        /// Writes diabetic history entries into UserDiabeticHistory. Unlike the current-reading
        /// insert, it fills no commentid or diabeticreadingid.
        /// </summary>
        public async Task<bool> InsertDiabeticHistoryDetails(List<ObjDiabeticHistoryInfoList> DiabeticDetailsList)
        {
            // The flag starts false, so a null or empty list returns false without any database
            // call.
            bool InsertedUserDiabeticHisValue = false;
            if (DiabeticDetailsList != null)
            {
                if (DiabeticDetailsList.Count > 0)
                {
                    for (int counter = 0; counter < DiabeticDetailsList.Count; counter++)
                    {
                        // A new UserDiabeticHistory object is built per entry.
                        UserDiabeticHistory diab = new UserDiabeticHistory();
                        
                        diab.userid = DiabeticDetailsList.ToList()[counter].UserId;
                        diab.DiabeticInfoId = DiabeticDetailsList.ToList()[counter].DiabeticInfoId;
                        diab.fastingid = DiabeticDetailsList.ToList()[counter].FastingReading;
                        diab.postingid = DiabeticDetailsList.ToList()[counter].PPReading;
                        diab.randomid = DiabeticDetailsList.ToList()[counter].RandomReading;
                        diab.procedureid = DiabeticDetailsList.ToList()[counter].ProcedureId;
                        diab.procedureName = DiabeticDetailsList.ToList()[counter].ProcedureName;
                        diab.range = DiabeticDetailsList.ToList()[counter].Range;
                        diab.diabeticTypeId = DiabeticDetailsList.ToList()[counter].DiabeticTypeId;
                        diab.diabeticTypename = DiabeticDetailsList.ToList()[counter].DiabeticTypeName;
                        diab.dateofobservation = DiabeticDetailsList.ToList()[counter].DateofObservation;
                        diab.level = DiabeticDetailsList.ToList()[counter].Level;
                        diab.risk = DiabeticDetailsList.ToList()[counter].Risk;
                        diab.colorcodes = DiabeticDetailsList.ToList()[counter].ColorCodes;
                        diab.createdby = DiabeticDetailsList.ToList()[counter].CreatedBy;
                        diab.updatedby = DiabeticDetailsList.ToList()[counter].UpdatedBy;
                        diab.refreshdatetime = DiabeticDetailsList.ToList()[counter].RefreshDateTime;
                        // comments is copied as given, with no null handling.
                        diab.comments = DiabeticDetailsList.ToList()[counter].Comments;
                        // Null language type and post-meal values are stored as empty strings.
                        if (DiabeticDetailsList.ToList()[counter].LanguageType == null)
                        {
                            diab.languagetype = "";
                        }
                        else
                        {
                            // A non-null language type is passed through ToString before it is
                            // stored.
                            diab.languagetype = DiabeticDetailsList.ToList()[counter].LanguageType.ToString();
                        }
                        if (DiabeticDetailsList.ToList()[counter].PPLevel == null)
                        {
                            diab.pplevel = "";
                        }
                        else
                        {
                            diab.pplevel = DiabeticDetailsList.ToList()[counter].PPLevel;
                        }
                        if (DiabeticDetailsList.ToList()[counter].PPRisk == null)
                        {
                            diab.pprisk = "";
                        }
                        else
                        {
                            diab.pprisk = DiabeticDetailsList.ToList()[counter].PPRisk;
                        }
                        if (DiabeticDetailsList.ToList()[counter].PPColorCodes == null)
                        {
                            diab.ppcolorcode = "";
                        }
                        else
                        {
                            diab.ppcolorcode = DiabeticDetailsList.ToList()[counter].PPColorCodes;
                        }
                        try
                        {
                            // A failed insert is caught and that row is skipped. No update is
                            // tried as a fallback.
                            ApiConstants._gbconnection.Insert(diab);
                            InsertedUserDiabeticHisValue = true;
                        }
                        catch (Exception ex)
                        {
                            InsertedUserDiabeticHisValue = false;
                        }
                    }
                }
            }
            // The result reflects only the last entry's Insert.
            return InsertedUserDiabeticHisValue;
        }


        /// <summary>
        /// Select in to Sqlite DB UserDiabeticHistory
        /// </summary>
        public List<UserDiabeticHistory> GetDiabeticHistory()
        {
            List<UserDiabeticHistory> UserDiabeticHistoryResult = new List<UserDiabeticHistory>();
            // Returns all history rows in the table's stored order, with dates left as stored.
            UserDiabeticHistoryResult = ApiConstants._gbconnection.Table<UserDiabeticHistory>().ToList();
            return UserDiabeticHistoryResult;
        }

        public static List<UserDiabeticHistory> GetDiabeticHistoryStatic()
        {
            List<UserDiabeticHistory> UserDiabeticHistoryResult = new List<UserDiabeticHistory>();
            // This is the same whole-table read as GetDiabeticHistory, without needing an
            // instance.
            UserDiabeticHistoryResult = ApiConstants._gbconnection.Table<UserDiabeticHistory>().ToList();
            return UserDiabeticHistoryResult;
        }
        /// <summary>
        /// Writes blood pressure history entries into UserBPHistory with the same field mapping as
        /// the current BP insert, except that the diastolic colour column is named
        /// diastoliccolorcodes.
        /// </summary>
        public async Task<bool> InsertBPHistoryDetailsAsync(List<ObjBPHistoryInfoList> BPDetailsListtoDB)
        {
            // The flag starts false, so a null or empty list returns false without any database
            // call.
            bool InsertedUserBPValue = false;
            if (BPDetailsListtoDB != null)
            {
                if (BPDetailsListtoDB.Count > 0)
                {
                    for (int counter = 0; counter < BPDetailsListtoDB.Count; counter++)
                    {
                        UserBPHistory bp = new UserBPHistory();
                        bp.userid = BPDetailsListtoDB.ToList()[counter].UserID;
                        bp.refreshdatetime = BPDetailsListtoDB.ToList()[counter].RefreshDateTime;
                        // A null language type is stored as an empty string.
                        if (BPDetailsListtoDB.ToList()[counter].Languagetype == null)
                        {
                            bp.languagetype = "";
                        }
                        else
                        {
                            // A non-null language type is passed through ToString before it is
                            // stored.
                            bp.languagetype = BPDetailsListtoDB.ToList()[counter].Languagetype.ToString();
                        }
                        bp.bloodpressureinfoid = BPDetailsListtoDB.ToList()[counter].BloodPressureInfoID;
                        bp.systolicid = BPDetailsListtoDB.ToList()[counter].Systolic;
                        bp.diastolicid = BPDetailsListtoDB.ToList()[counter].Diastolic;
                        bp.bpcategoryid = BPDetailsListtoDB.ToList()[counter].BPcategoryID;
                        bp.bpcategoryName = BPDetailsListtoDB.ToList()[counter].BPcategoryName;
                        bp.bloodpressureMasterId = BPDetailsListtoDB.ToList()[counter].BloodPressureMasterID;
                        bp.colorcode = BPDetailsListtoDB.ToList()[counter].ColourCodes;
                        bp.category = BPDetailsListtoDB.ToList()[counter].Category;
                        bp.dateofobservation = BPDetailsListtoDB.ToList()[counter].DateOfObservation;
                        bp.createdby = BPDetailsListtoDB.ToList()[counter].CreatedBy;
                        bp.updatedby = BPDetailsListtoDB.ToList()[counter].UpdatedBy;
                        bp.comments = BPDetailsListtoDB.ToList()[counter].Comments;
                        bp.commentid = BPDetailsListtoDB.ToList()[counter].CommentID;
                        // The source's DiastolicColourCodes goes into diastoliccolorcodes, the
                        // column name this history table uses.
                        bp.diastoliccolorcodes = BPDetailsListtoDB.ToList()[counter].DiastolicColourCodes;
                        bp.diastoliccategory = BPDetailsListtoDB.ToList()[counter].DiastolicCategory;

                        try
                        {
                            // A failed insert is caught and that row is skipped, and earlier rows
                            // remain.
                            ApiConstants._gbconnection.Insert(bp);
                            InsertedUserBPValue = true;
                        }
                        catch (Exception Ex)
                        {
                            Ex.ToString();
                            InsertedUserBPValue = false;
                        }
                    }
                }
            }

            return InsertedUserBPValue;
        }

        /// <summary>
        /// Select in to Sqlite DB UserBPHistory
        /// </summary>
        public List<UserBPHistory> GetBPHistory()
        {
            List<UserBPHistory> UserBPHistoryResult = new List<UserBPHistory>();
            // Returns all history rows in the table's stored order, with dates left as stored.
            UserBPHistoryResult = ApiConstants._gbconnection.Table<UserBPHistory>().ToList();
            return UserBPHistoryResult;
        }

        public static List<UserBPHistory> GetBPHistoryStatic()
        {
            List<UserBPHistory> UserBPHistoryResult = new List<UserBPHistory>();
            // This is the same whole-table read as GetBPHistory, without needing an instance.
            UserBPHistoryResult = ApiConstants._gbconnection.Table<UserBPHistory>().ToList();
            return UserBPHistoryResult;
        }

        /// <summary>
        /// Writes cholesterol history entries into UserCholesterolHistory with the same fields as
        /// the current cholesterol insert.
        /// </summary>
        public async Task<bool> InsertCholesterolHistroyAsync(List<ObjCholesterolHistoryInfoList> CholesterolDetailsList)
        {
            // The flag starts false, so a null or empty list returns false without any database
            // call.
            bool InsertedUserCholHisValue = false;
            if (CholesterolDetailsList != null)
            {
                if (CholesterolDetailsList.Count > 0)
                {
                    for (int counter = 0; counter < CholesterolDetailsList.Count; counter++)
                    {
                        UserCholesterolHistory cho = new UserCholesterolHistory();
                        
                        cho.userid = CholesterolDetailsList.ToList()[counter].UserId;
                        cho.CholesterolInfoId = CholesterolDetailsList.ToList()[counter].CholesterolInfoId;
                        cho.hdlCholesterol = CholesterolDetailsList.ToList()[counter].HDLCholesterol;
                        cho.ldlCholesterol = CholesterolDetailsList.ToList()[counter].LDlCholesterol;
                        cho.TriglycerIdes = CholesterolDetailsList.ToList()[counter].TriglycerIdes;
                        cho.TotaCholesterol = CholesterolDetailsList.ToList()[counter].TotaCholesterol;
                        cho.CholesterolId = CholesterolDetailsList.ToList()[counter].CholesterolId;
                        cho.cholesterolReadingId = CholesterolDetailsList.ToList()[counter].CholesterolReadingID;
                        cho.cholesterolname = CholesterolDetailsList.ToList()[counter].CholesterolName;
                        // DateofObservation and the other readings are stored as received, with no
                        // reformatting.
                        cho.DateofObservation = CholesterolDetailsList.ToList()[counter].DateofObservation;
                        cho.range = CholesterolDetailsList.ToList()[counter].Range;
                        cho.createdby = CholesterolDetailsList.ToList()[counter].CreatedBy;
                        cho.updatedby = CholesterolDetailsList.ToList()[counter].UpdatedBy;
                        cho.colorcodes = CholesterolDetailsList.ToList()[counter].ColorCodes;
                        cho.refreshdatetime = CholesterolDetailsList.ToList()[counter].RefreshDateTime;
                        cho.comments = CholesterolDetailsList.ToList()[counter].Comments;
                        cho.cholestorolhdlid = CholesterolDetailsList.ToList()[counter].CholestorolHDLID;
                        cho.cholestorolldlid = CholesterolDetailsList.ToList()[counter].CholestorolLDLID;
                        cho.cholestoroltgid = CholesterolDetailsList.ToList()[counter].CholestorolTGID;
                        cho.hdlrange = CholesterolDetailsList.ToList()[counter].HDLRange;
                        cho.hdlcolorcodes = CholesterolDetailsList.ToList()[counter].HDLColorCodes;
                        cho.ldlrange = CholesterolDetailsList.ToList()[counter].LDLRange;
                        cho.ldlcolorcodes = CholesterolDetailsList.ToList()[counter].LDLColorCodes;
                        cho.tgrange = CholesterolDetailsList.ToList()[counter].TGRange;
                        cho.tgcolorcodes = CholesterolDetailsList.ToList()[counter].TGColorCodes;
                        // A null language type is stored as an empty string.
                        if (CholesterolDetailsList.ToList()[counter].Languagetype == null)
                        {
                            cho.languagetype = "";
                        }
                        else
                        {
                            // A non-null language type is passed through ToString before it is
                            // stored.
                            cho.languagetype = CholesterolDetailsList.ToList()[counter].Languagetype.ToString();
                        }
                        try
                        {
                            // A failed insert is caught and that row is skipped. The flag reflects
                            // only the last entry.
                            ApiConstants._gbconnection.Insert(cho);
                            InsertedUserCholHisValue = true;
                        }
                        catch (Exception ex)
                        {
                            InsertedUserCholHisValue = false;
                        }
                    }
                }
            }

            return InsertedUserCholHisValue;
        }

        /// <summary>
        /// Select in to Sqlite DB UserCholesterolHistory
        /// </summary>
        public List<UserCholesterolHistory> GetCholesterolHistoryDetails()
        {
            List<UserCholesterolHistory> UserCholesterolHistoryResult = new List<UserCholesterolHistory>();
            // Returns all history rows in the table's stored order, with dates left as stored.
            UserCholesterolHistoryResult = ApiConstants._gbconnection.Table<UserCholesterolHistory>().ToList();
            return UserCholesterolHistoryResult;
        }

        public static List<UserCholesterolHistory> GetCholesterolHistoryStatic()
        {
            List<UserCholesterolHistory> UserCholesterolHistoryResult = new List<UserCholesterolHistory>();
            // This is the same whole-table read as GetCholesterolHistoryDetails, without needing
            // an instance.
            UserCholesterolHistoryResult = ApiConstants._gbconnection.Table<UserCholesterolHistory>().ToList();
            return UserCholesterolHistoryResult;
        }
    }
    #endregion
}
