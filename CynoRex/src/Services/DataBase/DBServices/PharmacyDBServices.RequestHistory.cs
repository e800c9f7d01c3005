/*
 * Keeps a local cache of pharmacy medicine requests and their related lists, all through the
 * shared ApiConstants._gbconnection. Server request lists enter through
 * InsertMyPharmReqHisListFromDB, which reshapes each item and then inserts or updates a row. The
 * reshaping cuts the date to a day-only "dd-MM-yyyy" form, builds a doctor label, maps the status
 * to a colour name and visibility flag, and decodes the thumbnail. Read methods split rows on the
 * "Order Delivered" status text, look rows up by request or response ID, or sort delivered rows by
 * the stored day. The day format written on insert is the one OrderedDateSortKey parses, so the
 * two must change together.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Linq;
using System.Globalization;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Models.WebApiModelAsync;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBInterfaces;

namespace CynoRex.Services.DataBase.DBServices
{
    public partial class PharmacyDBServices: IPharmacyDBServices
    {

        /// <summary>
        /// Returns only delivered orders, newest first, with ties on the stored date broken by the
        /// higher request ID. OrderedDateTime is text, so it is read back as a date for this ordering.
        /// </summary>
        public static List<localpharmmedreqhistory> GetMyOrderListFromDB()
        {
            List<localpharmmedreqhistory> myorders = new List<localpharmmedreqhistory>();
            // The first ToList runs the status filter and brings the rows into memory, so the sort
            // then uses the C# key function rather than the query. Example: two delivered rows on
            // the same day with request IDs 7 and 9 come back as 9, then 7.
            myorders = ApiConstants._gbconnection.Table<localpharmmedreqhistory>().Where(x => x.Status == "Order Delivered").ToList().OrderByDescending(x => OrderedDateSortKey(x.OrderedDateTime)).ThenByDescending(x => x.MedicineRequestID).ToList();
            return myorders;
        }

        /// <summary>
        /// Turns stored date text into a sort key. Null or empty text, or any text not in exactly
        /// "dd-MM-yyyy" form, gives DateTime.MinValue. In a descending sort those rows go after
        /// every row with a date that parses.
        /// </summary>
        private static DateTime OrderedDateSortKey(string text)
        {
            DateTime parsed;
            if (DateTime.TryParseExact(text, "dd-MM-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out parsed))
            {
                return parsed;
            }
            return DateTime.MinValue;
        }

        public async Task<List<localpharmmedreqhistory>> getOrderlistFromDB()
        {
            List<localpharmmedreqhistory> orderlist = new List<localpharmmedreqhistory>();
            var result = ApiConstants._gbconnection.Table<localpharmmedreqhistory>();
            // Returns every cached request row whatever its status, in the order the table gives
            // them.
            return result.ToList();
        }



        public async Task<List<localpharmmedreqhistory>> getMypharmmedOrdershistoryFromDB()
        {
            // Rows are matched on the exact status text, so any other spelling or casing counts as
            // not delivered. Under SQL comparison rules, a row whose STATUS is NULL is left out
            // both here and by the delivered query below.
            var result = ApiConstants._gbconnection.Query<localpharmmedreqhistory>("select * from localpharmmedreqhistory WHERE STATUS != 'Order Delivered'");
            return result;

        }
    
        public async Task<List<localpharmmedreqhistory>> getMypharmmedArchievehistoryFromDB()
        {
            // This is the complement of the query above for rows with a non-null status. It
            // applies no ordering, unlike GetMyOrderListFromDB.
            var result = ApiConstants._gbconnection.Query<localpharmmedreqhistory>("select * from localpharmmedreqhistory WHERE STATUS = 'Order Delivered'");
            return result;
        }

        public async Task<List<localpharmmedreqhistory>> getMypharmmedreqhistoryByID(int i)
        {

            // The ID is bound as a query parameter. The result is an empty list when no row has
            // that request ID.
            var result = ApiConstants._gbconnection.Query<localpharmmedreqhistory>("select * from localpharmmedreqhistory WHERE MedicineRequestID= ?", i);
            return result;
        }

        /// <summary>
        /// Returns true when at least one item was inserted or updated. It returns false for a null
        /// or empty list, or when every write fails.
        /// </summary>
        public async Task<bool> InsertMyPharmReqHisListFromDB(PharmacyMedicineReqHis mypharmacydetailslist)
        {
            bool value = false;

            if (mypharmacydetailslist.ObjMedicineRequestList != null && mypharmacydetailslist.ObjMedicineRequestList.Count > 0)
            {
                // A single row object is filled again on each pass, and every pass writes it to
                // the table.
                localpharmmedreqhistory mpharmhist = new localpharmmedreqhistory();

                for (int i = 0; i < mypharmacydetailslist.ObjMedicineRequestList.Count; i++)
                {
                    mpharmhist.MedicineRequestID = mypharmacydetailslist.ObjMedicineRequestList[i].MedicineRequestID;
                    mpharmhist.MedicinePrescriptionID = mypharmacydetailslist.ObjMedicineRequestList[i].MedicinePrescriptionID;
                    mpharmhist.UserID = mypharmacydetailslist.ObjMedicineRequestList[i].UserID;
                    mpharmhist.PharmacyID = mypharmacydetailslist.ObjMedicineRequestList[i].PharmacyID;
                    mpharmhist.Status = mypharmacydetailslist.ObjMedicineRequestList[i].Status;
                    mpharmhist.IsOTC = mypharmacydetailslist.ObjMedicineRequestList[i].IsOTC;
                    mpharmhist.IsDigitalizedPrescription= mypharmacydetailslist.ObjMedicineRequestList[i].IsDigitalizedPrescription;
                    if (mypharmacydetailslist.ObjMedicineRequestList[i].ThumbNailBytes != null)
                    {
                        mpharmhist.ThumbNailBytes = mypharmacydetailslist.ObjMedicineRequestList[i].ThumbNailBytes.ToString();
                    }
                    else
                    {
                        mpharmhist.ThumbNailBytes = null;
                        mpharmhist.bytes = null;
                    }
                    mpharmhist.FirstName = mypharmacydetailslist.ObjMedicineRequestList[i].FirstName;
                    mpharmhist.LastName = mypharmacydetailslist.ObjMedicineRequestList[i].LastName;
                    mpharmhist.ContactNumber = mypharmacydetailslist.ObjMedicineRequestList[i].ContactNumber;
                    mpharmhist.Locality = mypharmacydetailslist.ObjMedicineRequestList[i].Locality;
                    mpharmhist.Kilometers = mypharmacydetailslist.ObjMedicineRequestList[i].Kilometers;
                    mpharmhist.Latitude = mypharmacydetailslist.ObjMedicineRequestList[i].Latitude;
                    mpharmhist.Longitude = mypharmacydetailslist.ObjMedicineRequestList[i].Longitude;
                    mpharmhist.Location = mypharmacydetailslist.ObjMedicineRequestList[i].Location;
                    mpharmhist.CreatedBy = mypharmacydetailslist.ObjMedicineRequestList[i].CreatedBy;
                    mpharmhist.UpdatedBy = mypharmacydetailslist.ObjMedicineRequestList[i].UpdatedBy;
                    // The server sends "dd/MM/yyyy HH:mm:ss". It is stored as "dd-MM-yyyy", so the
                    // time of day is dropped. The invariant culture supplies the separators.
                    if (mypharmacydetailslist.ObjMedicineRequestList[i].OrderedDateTime != null && mypharmacydetailslist.ObjMedicineRequestList[i].OrderedDateTime != "")
                    {
                        try
                        {
                            // ParseExact throws FormatException when the text does not match. The
                            // catch below then keeps the server text unchanged rather than
                            // skipping the row.
                            DateTime dateTime = DateTime.ParseExact(mypharmacydetailslist.ObjMedicineRequestList[i].OrderedDateTime
                                                  , "dd/MM/yyyy HH:mm:ss"
                                                  , CultureInfo.InvariantCulture);
                            mpharmhist.OrderedDateTime = dateTime.ToString("dd-MM-yyyy");
                        }
                        catch(Exception ex)
                        {
                            ex.Message.ToString();
                            mpharmhist.OrderedDateTime = mypharmacydetailslist.ObjMedicineRequestList[i].OrderedDateTime;
                        }
                    }
                    else
                    {
                        // Null or empty date text is stored as it is. It later sorts as
                        // DateTime.MinValue.
                        mpharmhist.OrderedDateTime = mypharmacydetailslist.ObjMedicineRequestList[i].OrderedDateTime;
                    }
                    mpharmhist.RefreshDateTime = mypharmacydetailslist.ObjMedicineRequestList[i].RefreshDateTime;
                    mpharmhist.BlobImageName = mypharmacydetailslist.ObjMedicineRequestList[i].BlobImageName;
                    mpharmhist.RegisteredNo = mypharmacydetailslist.ObjMedicineRequestList[i].RegisteredNo;
                    mpharmhist.OTC = mypharmacydetailslist.ObjMedicineRequestList[i].OTC;
                    mpharmhist.Distance = mypharmacydetailslist.ObjMedicineRequestList[i].Distance;
                    mpharmhist.LastUpdateDateTime = mypharmacydetailslist.ObjMedicineRequestList[i].LastUpdateDateTime;
                    mpharmhist.PhotoPath = mypharmacydetailslist.ObjMedicineRequestList[i].PhotoPath;
                    mpharmhist.DoctorID = mypharmacydetailslist.ObjMedicineRequestList[i].DoctorID;
                    mpharmhist.DoctorFirstName = mypharmacydetailslist.ObjMedicineRequestList[i].DoctorFirstName;
                    mpharmhist.DoctorLastName = mypharmacydetailslist.ObjMedicineRequestList[i].DoctorLastName;
                    mpharmhist.HospitalName = mypharmacydetailslist.ObjMedicineRequestList[i].HospitalName;
                    mpharmhist.ProblemDetails = mypharmacydetailslist.ObjMedicineRequestList[i].ProblemDetails;
                    // The doctor's first and last names are joined with nothing between them. The
                    // branches below turn the result into the label that is shown.
                    mpharmhist.DoctorFullName = mypharmacydetailslist.ObjMedicineRequestList[i].DoctorFirstName + mypharmacydetailslist.ObjMedicineRequestList[i].DoctorLastName;
                    mpharmhist.MedicineResponseID = mypharmacydetailslist.ObjMedicineRequestList[i].MedicineResponseID;
                    // Case by case: a prescription with no doctor name gets an empty label.
                    // Prescription ID 0 gets "No Prescription" even when names are present,
                    // because the first test needs an empty name. Any other row gets "Dr. " in
                    // front of the joined name.
                    if (mpharmhist.DoctorFullName == "" && mpharmhist.MedicinePrescriptionID != 0)
                    {
                        mpharmhist.DoctorFullName = "";
                    }
                    else if (mpharmhist.MedicinePrescriptionID == 0)
                    {
                        mpharmhist.DoctorFullName = "No Prescription";
                    }
                    else
                    {
                        mpharmhist.DoctorFullName = "Dr. " + mpharmhist.DoctorFullName;
                    }
                    // Each known status text maps to one colour name. Any status not listed,
                    // including null, falls through to "Red".
                    if (mpharmhist.Status == "Order Requested")
                    {
                        mpharmhist.ColorValue = "Blue";
                    }
                    else if(mpharmhist.Status== "Order Responded")
                    {
                        mpharmhist.ColorValue= "Magenta";
                    }
                    else if (mpharmhist.Status == "Order Confirmed")
                    {
                        mpharmhist.ColorValue = "Orange";
                    }
                    else if (mpharmhist.Status == "Delivery Initiated")
                    {
                        mpharmhist.ColorValue = "Pink";
                    }
                    else if (mpharmhist.Status == "Order Delivered")
                    {
                        mpharmhist.ColorValue = "MidnightBlue";
                    }
                    else if (mpharmhist.Status == "Medicine Received")
                    {
                        mpharmhist.ColorValue= "Green";
                    }
                    else if (mpharmhist.Status == "Out For Delivery")
                    {
                        mpharmhist.ColorValue = "Olive";
                    }
                    else
                    {
                        mpharmhist.ColorValue = "Red";
                    }
                    // Only these three statuses set the flag to true. Every other status, "Order
                    // Delivered" included, sets it to false.
                    if (mpharmhist.Status == "Medicine Received"  || mpharmhist.Status== "Order Requested" || mpharmhist.Status== "Order Responded")
                    {
                        mpharmhist.IsVisible = true;
                    }
                    else
                    {
                        mpharmhist.IsVisible = false;
                    }
                    mpharmhist.CountryID = mypharmacydetailslist.ObjMedicineRequestList[i].CountryID;
                    mpharmhist.RequestName = mypharmacydetailslist.ObjMedicineRequestList[i].RequestName;
                    mpharmhist.NoofPharmacies = mypharmacydetailslist.ObjMedicineRequestList[i].NoofPharmacies;
                    try
                    {
                        // A null or empty country code is stored as "". The incoming item is also
                        // changed, so the caller's object holds "" afterwards.
                        if (mypharmacydetailslist.ObjMedicineRequestList[i].CountryCode == null || mypharmacydetailslist.ObjMedicineRequestList[i].CountryCode== "")
                        {
                            mypharmacydetailslist.ObjMedicineRequestList[i].CountryCode = "";
                            mpharmhist.CountryCode = "";
                        }
                        else
                        {
                            mpharmhist.CountryCode = mypharmacydetailslist.ObjMedicineRequestList[i].CountryCode.ToString();
                        }
                    }
                    catch(Exception ex)
                    {
                        ex.Message.ToString();
                        mpharmhist.CountryCode = "";
                    }

                    if(mypharmacydetailslist.ObjMedicineRequestList[i].ThumbNailBytes!=null)
                    {
                        // Invalid Base64 makes FromBase64String throw FormatException outside any
                        // try block here. That ends the loop and the method with the exception,
                        // and items already written stay in the table.
                        mpharmhist.bytes=System.Convert.FromBase64String(mypharmacydetailslist.ObjMedicineRequestList[i].ThumbNailBytes);
                    }
                   
                    try
                    {
                        // If the insert throws, for example because a row with the same key
                        // already exists, the same object is written again as an update. value
                        // becomes true when either write succeeds.
                        ApiConstants._gbconnection.Insert(mpharmhist);
                        value = true;

                    }
                    catch(Exception ex)
                    {
                        try
                        {
                            ApiConstants._gbconnection.Update(mpharmhist);
                            value = true;

                        }
                        catch(Exception ex1)
                        {
                            ex1.Message.ToString();
                        }
                        ex.Message.ToString();
                    }



                }
            }
            return value;
        }
        public static async Task<List<orderrespondeddetails>> getMyOrderRespondedDetailsByIDFromDB(int RespondID)
        {
            List<orderrespondeddetails> orderview =new List<orderrespondeddetails>();
            // Returns every responded-detail row for one response ID, or an empty list when none
            // match.
            orderview = ApiConstants._gbconnection.Table<orderrespondeddetails>().Where(x => x.MedicineResponseID.Equals(RespondID)).ToList();
            return orderview;
        }
        public static async Task<List<orderrespondeddetails>> getMyOrderRespondedDetailsFromDB(int RespondID)
        {
            List<orderrespondeddetails> orderview =new List<orderrespondeddetails>();
            // Uses the same filter as getMyOrderRespondedDetailsByIDFromDB, so both return the
            // same rows for the same ID.
            orderview = ApiConstants._gbconnection.Table<orderrespondeddetails>().Where(x => x.MedicineResponseID.Equals(RespondID)).ToList();
            return orderview;
        }

        public static async Task<List<awaitedpharmacydetailslist>> getawaitedphresaultFromDB(int RequestID)
        {
            List<awaitedpharmacydetailslist> awaiteddetails =new List<awaitedpharmacydetailslist>();
            // Filters the awaited-pharmacy rows by request ID, not by response ID.
            awaiteddetails = ApiConstants._gbconnection.Table<awaitedpharmacydetailslist>().Where(x => x.MedicineRequestID.Equals(RequestID)).ToList();
            return awaiteddetails;
        }
        public static async Task<List<medicinesorderedrequestlist>> getmedicinesorderedlistFromDB(int RequestID)
        {
            List<medicinesorderedrequestlist> awaiteddetails =new List<medicinesorderedrequestlist>();
            // Returns the ordered-medicine rows that belong to one request ID.
            awaiteddetails = ApiConstants._gbconnection.Table<medicinesorderedrequestlist>().Where(x => x.MedicineRequestID.Equals(RequestID)).ToList();
            return awaiteddetails;
        }
        public static async Task<List<digitizedmedicinesfromresponse>> getdigitizedmedicinesFromDB(int RespondID)
        {
            List<digitizedmedicinesfromresponse> awaiteddetails =new List<digitizedmedicinesfromresponse>();
            // Digitized medicines are keyed by response ID, so the caller passes the ID of the
            // pharmacy's response, not of the request.
            awaiteddetails = ApiConstants._gbconnection.Table<digitizedmedicinesfromresponse>().Where(x => x.MedicineResponseID.Equals(RespondID)).ToList();
            return awaiteddetails;
        }
            
        public static async Task<List<ConfirmOrderMedicines>> getConfirmOrderMedicinesFromDBbyOTC()
        {
            List<ConfirmOrderMedicines> orderlist = new List<ConfirmOrderMedicines>();
            // Only rows whose Type is exactly 'OTC' are returned; other types and NULL are left
            // out.
            var result = ApiConstants._gbconnection.Query<ConfirmOrderMedicines>("select * from ConfirmOrderMedicines WHERE Type = 'OTC' ");
            return result.ToList();
        }
    }
}
