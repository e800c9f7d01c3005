/*
 * Reads and writes uploaded prescriptions, their image attachments and medicine-schedule timings
 * through the shared connection ApiConstants._gbconnection. The insert methods copy each incoming
 * record field by field into a new row, set some fields to fixed values, and return a flag that
 * reflects only the last row's insert. InsertUploadPrescriptions reads each prescription's stored
 * attachments and saves the first one's decoded thumbnail as the prescription photo, so
 * attachments must be inserted before their prescriptions. Read methods return a whole table,
 * filter by an id, or build a parameterised search from optional filters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using CynoRex.PCLUtils;
using CynoRex.Services;
using System.Net.Http;
using Newtonsoft.Json;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.DataBase.DBInterfaces;

namespace CynoRex.Services.DataBase.DBServices
{
    public partial class UserDoctorDBServices : IUserDoctorDBServices
    {
        #region Upload Prescription
        /// <summary>
        /// Returns a new row holding only the copied fields (ids, image name, thumbnail, large
        /// photo, created date, Caption, flag, PreIsDeleted); fields such as userid and createdby
        /// keep their defaults. With no match the result is a default-constructed object, not null.
        /// </summary>
        public static uploadprescriptionattachments ObjGetUploadPrescriptionAttachmentwithDId(int prescriptionattachmentid)
        {
            uploadprescriptionattachments Rr = new uploadprescriptionattachments();

            List<uploadprescriptionattachments> lst = new List<uploadprescriptionattachments>();

            lst = (from x in ApiConstants._gbconnection.Table<uploadprescriptionattachments>() where x.prescriptionattachmentid.Equals(prescriptionattachmentid) select x).ToList();

            if (lst != null && lst.Count > 0)
            {
                for (int i = 0; i < lst.Count; i++)
                {

                    // A fresh object is made on every pass, so when several rows share the id the
                    // last one in query order is returned.
                    Rr = new uploadprescriptionattachments();
                    Rr.prescriptionid = lst.ToList()[i].prescriptionid;
                    Rr.prescriptionattachmentid = lst.ToList()[i].prescriptionattachmentid;
                    Rr.prescriptionimagename = lst.ToList()[i].prescriptionimagename;

                    Rr.prescriptionthumbnailbytes = lst.ToList()[i].prescriptionthumbnailbytes;
                    Rr.largephotobytes = lst.ToList()[i].largephotobytes;
                    Rr.createddate = lst.ToList()[i].createddate;

                    Rr.Caption = lst.ToList()[i].Caption;

                    Rr.flag = lst.ToList()[i].flag;

                    Rr.PreIsDeleted = lst.ToList()[i].PreIsDeleted;

                }
            }

            return Rr;
        }

        /// <summary>
        /// Null or empty input returns false without touching the database. Each row is inserted
        /// separately and exceptions are swallowed, so retVal only shows whether the last insert
        /// worked: with three rows where the second fails and the third succeeds, the result is
        /// true.
        /// </summary>
        public static bool InsertUploadPrescriptionAttachment(List<uploadprescriptionattachments> PrescriptionAttachmentslist)
        {
            bool retVal = false;
            if (PrescriptionAttachmentslist != null && PrescriptionAttachmentslist.Count > 0)
            {
                for (int i = 0; i < PrescriptionAttachmentslist.Count; i++)
                {



                    uploadprescriptionattachments appt = new uploadprescriptionattachments();

                    appt.prescriptionid = PrescriptionAttachmentslist.ToList()[i].prescriptionid;
                    appt.userid = PrescriptionAttachmentslist.ToList()[i].userid;
                    appt.prescriptionattachmentid = PrescriptionAttachmentslist.ToList()[i].prescriptionattachmentid;
                    appt.prescriptionimagename = PrescriptionAttachmentslist.ToList()[i].prescriptionimagename;
                    appt.prescriptionthumbnailbytes = PrescriptionAttachmentslist.ToList()[i].prescriptionthumbnailbytes;
                    // Only the thumbnail is kept locally; the large photo is always stored as an
                    // empty string.
                    appt.largephotobytes = "";
                    appt.createdby = PrescriptionAttachmentslist.ToList()[i].createdby;
                    appt.updatedby = PrescriptionAttachmentslist.ToList()[i].updatedby;
                    appt.refreshdatetime = PrescriptionAttachmentslist.ToList()[i].refreshdatetime;
                    appt.Caption = PrescriptionAttachmentslist.ToList()[i].Caption;
                    // Every row inserted here is marked as online with the literal "Yes".
                    appt.isonline = "Yes";

                    try
                    {
                        ApiConstants._gbconnection.Insert(appt);
                        retVal = true;
                    }
                    catch (Exception ex)
                    {
                        retVal = false;
                    }




                }
            }


            return retVal;
        }

        /// <summary>
        /// Returns every uploadprescription row with no filtering or ordering.
        /// </summary>
        public static List<uploadprescription> getUPrescriptionslistfromDB()
        {
            var lst = new List<uploadprescription>();
            lst = ApiConstants._gbconnection.Table<uploadprescription>().ToList();

            return lst;
        }

        /// <summary>
        /// For each prescription, the attachments already stored under its prescriptionid decide
        /// the photo. If there are any, the first attachment's Base64 thumbnail is decoded and
        /// saved in prescriptionphoto. The result shows only whether the last insert succeeded, as
        /// in the attachment inserts.
        /// </summary>
        public bool InsertUploadPrescriptions(List<uploadprescription> UserPrescriptionlist)
        {
            var RetVal = false;
            List<uploadprescriptionattachments> lstUserPrescriptionAttImages = new List<uploadprescriptionattachments>();
            if (UserPrescriptionlist != null && UserPrescriptionlist.Count > 0)
            {
                for (int i = 0; i < UserPrescriptionlist.Count; i++)
                {
                    uploadprescription _uploadprescriptionLocal = new uploadprescription();
                    lstUserPrescriptionAttImages = getuserUploadPrescriptionAttachmentwithDId(UserPrescriptionlist.ToList()[i].prescriptionid);
                    // When a prescription has no stored attachments, _bytes is cleared, so that
                    // prescription is saved with no photo.
                    _bytes = null;
                    if (lstUserPrescriptionAttImages.Count > 0)
                    {
                        // Only the first attachment is used, whatever its order. The decode runs
                        // outside the try, so a thumbnail that is not valid Base64 throws a
                        // FormatException out of this method and stops the loop.
                        _bytes = System.Convert.FromBase64String(lstUserPrescriptionAttImages[0].prescriptionthumbnailbytes);
                    }

                    _uploadprescriptionLocal.prescriptionid = UserPrescriptionlist.ToList()[i].prescriptionid;
                    _uploadprescriptionLocal.userid = UserPrescriptionlist.ToList()[i].userid;
                    _uploadprescriptionLocal.doctorid = UserPrescriptionlist.ToList()[i].doctorid;
                    _uploadprescriptionLocal.dateofprescription = UserPrescriptionlist.ToList()[i].dateofprescription;
                    _uploadprescriptionLocal.hospitalid = UserPrescriptionlist.ToList()[i].hospitalid;
                    _uploadprescriptionLocal.hospitalname = UserPrescriptionlist.ToList()[i].hospitalname;
                    _uploadprescriptionLocal.remarks = UserPrescriptionlist.ToList()[i].remarks;
                    _uploadprescriptionLocal.createdby = UserPrescriptionlist.ToList()[i].createdby;
                    _uploadprescriptionLocal.updatedby = UserPrescriptionlist.ToList()[i].updatedby;
                    _uploadprescriptionLocal.languagetype = UserPrescriptionlist.ToList()[i].languagetype;
                    _uploadprescriptionLocal.refreshdatetime = UserPrescriptionlist.ToList()[i].refreshdatetime;
                    _uploadprescriptionLocal.doctorfullname = UserPrescriptionlist.ToList()[i].doctorfullname;
                    // _bytes is a shared member set just above, so the photo has to be assigned in
                    // the same pass, before the next prescription resets it.
                    _uploadprescriptionLocal.prescriptionphoto = _bytes;

                    // A failed insert is swallowed, and the loop goes on with the next
                    // prescription.
                    try
                    {
                        ApiConstants._gbconnection.Insert(_uploadprescriptionLocal);
                        RetVal = true;
                    }
                    catch (Exception ex)
                    {
                        RetVal = false;
                    }
                }

            }
            return RetVal;
        }

        /// <summary>
        /// Same result as getUPrescriptionslistfromDB, available as an instance method.
        /// </summary>
        public List<uploadprescription> getUploadPrescriptionslistfromDB()
        {
            var lst = new List<uploadprescription>();
            lst = ApiConstants._gbconnection.Table<uploadprescription>().ToList();


            return lst;
        }

        /// <summary>
        /// Returns an empty list when no row has this prescriptionid.
        /// </summary>
        public List<uploadprescription> getUploadPrescriptionslistfromDBbyId(int id)
        {
            List<uploadprescription> lst = new List<uploadprescription>();

            lst = (from x in ApiConstants._gbconnection.Table<uploadprescription>() where x.prescriptionid.Equals(id) select x).ToList();

            return lst;
        }

        /// <summary>
        /// Static variant that also returns the full table unfiltered.
        /// </summary>
        public static List<uploadprescription> getUploadPrescriptionslistfromDB_V1()
        {
            var lst = new List<uploadprescription>();
            lst = ApiConstants._gbconnection.Table<uploadprescription>().ToList();


            return lst;
        }


        /// <summary>
        /// Same filter as getUploadPrescriptionslistfromDBbyId; returns an empty list when nothing
        /// matches.
        /// </summary>
        public List<uploadprescription> getUploadPrescriptionslistfromDBByPrecriptionID(int PrescritionID)
        {
            var lst = new List<uploadprescription>();
            lst = (from x in ApiConstants._gbconnection.Table<uploadprescription>() where x.prescriptionid.Equals(PrescritionID) select x).ToList();


            return lst;
        }

        /// <summary>
        /// Builds a SELECT from the filters that are set. subsqlquerynew records whether the WHERE
        /// clause has been started, so the first active filter opens it and later ones append " and
        /// ...". Example: hospitalname "", doctorid 7, fromdate F, todate "" gives "select * from
        /// uploadprescription where doctorid= ? and dateofprescription&gt;= ?" with arguments [7,
        /// F].
        /// </summary>
        public static List<uploadprescription> GetOfflineSearchPrescriptionResultFromDB(int doctorid, string hospitalname, string fromdate, string todate)
        {

            List<uploadprescription> lsthealthfeed = new List<uploadprescription>();
            var sqlquerynew = "";
            string subsqlquerynew = "No";
            List<object> sqlargs = new List<object>();
            // A null hospitalname passes this test, so the filter is still added and "" is bound
            // through the ?? fallback; the date filters behave the same way.
            if (hospitalname != "")
            {
                if (subsqlquerynew == "Yes")
                {
                    sqlquerynew = sqlquerynew + " and hospitalname= ?";
                }
                else
                {
                    subsqlquerynew = "Yes";
                    sqlquerynew = "select * from uploadprescription where hospitalname= ?";
                }
                sqlargs.Add(hospitalname ?? "");

            }

            // Zero or negative doctor ids are treated as no doctor filter.
            if (doctorid > 0)
            {
                if (subsqlquerynew == "Yes")
                {
                    sqlquerynew = sqlquerynew + " and doctorid= ?";
                }
                else
                {
                    subsqlquerynew = "Yes";
                    sqlquerynew = "select * from uploadprescription where doctorid= ?";
                }
                sqlargs.Add(doctorid);

            }

            // Both dates are bound as strings, so the >= and <= comparisons run against whatever
            // value is stored in dateofprescription.
            if (fromdate != "")
            {
                if (subsqlquerynew == "Yes")
                {
                    sqlquerynew = sqlquerynew + " and dateofprescription>= ?";
                }
                else
                {
                    subsqlquerynew = "Yes";
                    sqlquerynew = "select * from uploadprescription where dateofprescription>= ?";
                }
                sqlargs.Add(fromdate ?? "");

            }

            if (todate != "")
            {
                if (subsqlquerynew == "Yes")
                {
                    sqlquerynew = sqlquerynew + " and dateofprescription<=  ?";
                }
                else
                {
                    subsqlquerynew = "Yes";
                    sqlquerynew = "select * from uploadprescription where dateofprescription<= ?";
                }
                sqlargs.Add(todate ?? "");

            }

            // The ? placeholders are positional, so sqlargs must be added in the same order as the
            // conditions: hospital, doctor, from date, to date.
            lsthealthfeed = ApiConstants._gbconnection.Query<uploadprescription>(sqlquerynew, sqlargs.ToArray());


            return lsthealthfeed;
        }

        #endregion

        #region Upload Prescription Images

        /// <summary>
        /// Returns every attachment stored for the prescription id; the list is empty when there
        /// are none.
        /// </summary>
        public List<uploadprescriptionattachments> getuserUPrescriptionAttachmentwithDId(int PrescriptionId)
        {
            List<uploadprescriptionattachments> PrescriptionAttachments = new List<uploadprescriptionattachments>();

            PrescriptionAttachments = (from x in ApiConstants._gbconnection.Table<uploadprescriptionattachments>() where x.prescriptionid.Equals(PrescriptionId) select x).ToList();

            return PrescriptionAttachments;
        }

        /// <summary>
        /// Instance version of InsertUploadPrescriptionAttachment with the same rules: the large
        /// photo is blanked, isonline is "Yes", failures are swallowed and the result reflects only
        /// the last row.
        /// </summary>
        public bool InsertUPrescriptionAttachment(List<uploadprescriptionattachments> PrescriptionAttachmentslist)
        {
            bool retVal = false;
            if (PrescriptionAttachmentslist != null && PrescriptionAttachmentslist.Count > 0)
            {
                for (int i = 0; i < PrescriptionAttachmentslist.Count; i++)
                {



                    uploadprescriptionattachments appt = new uploadprescriptionattachments();

                    appt.prescriptionid = PrescriptionAttachmentslist.ToList()[i].prescriptionid;
                    appt.userid = PrescriptionAttachmentslist.ToList()[i].userid;
                    appt.prescriptionattachmentid = PrescriptionAttachmentslist.ToList()[i].prescriptionattachmentid;
                    appt.prescriptionimagename = PrescriptionAttachmentslist.ToList()[i].prescriptionimagename;
                    appt.prescriptionthumbnailbytes = PrescriptionAttachmentslist.ToList()[i].prescriptionthumbnailbytes;
                    appt.largephotobytes = "";
                    appt.createdby = PrescriptionAttachmentslist.ToList()[i].createdby;
                    appt.updatedby = PrescriptionAttachmentslist.ToList()[i].updatedby;
                    appt.refreshdatetime = PrescriptionAttachmentslist.ToList()[i].refreshdatetime;
                    appt.Caption = PrescriptionAttachmentslist.ToList()[i].Caption;
                    appt.isonline = "Yes";

                    try
                    {
                        ApiConstants._gbconnection.Insert(appt);
                        retVal = true;
                    }
                    catch (Exception ex)
                    {
                        retVal = false;
                    }
                }
            }
            return retVal;
        }

        #endregion

        /// <summary>
        /// Gets the timing rows for one regular schedule id, then sorts them in memory by RxTime.
        /// OrderBy is stable, so rows with equal times stay in the order the query returned them.
        /// </summary>
        public List<addmedicinescheduleRxTimings> getMyRxTimingsfromDB(int MyRxRegularId)
        {
            List<addmedicinescheduleRxTimings> MyRxTimingslist = new List<addmedicinescheduleRxTimings>();

            MyRxTimingslist = (from x in ApiConstants._gbconnection.Table<addmedicinescheduleRxTimings>() where x.MyRxRegularId.Equals(MyRxRegularId) select x).ToList();

            MyRxTimingslist = MyRxTimingslist.OrderBy(m => m.RxTime).ToList();

            return MyRxTimingslist;
        }
    }
}
