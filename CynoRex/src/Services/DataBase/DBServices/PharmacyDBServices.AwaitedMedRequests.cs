/*
 * Caches the pieces of a pharmacy order response in the local database and reads cached order data
 * back out. The insert method takes three lists from the server model: awaited pharmacies, ordered
 * prescription medicines and OTC items. It copies each item into a table row, turns opening times
 * into 12-hour text and saves thumbnails to a folder. Each row is written with Insert, falling
 * back to Update when Insert throws. The other methods each run one query on the shared static
 * connection ApiConstants._gbconnection, either filtering a table by a request, respond or
 * pharmacy ID or returning every row, while three instance methods only forward to other members
 * of the partial class. Reads and writes meet on the same tables, so the IDs stored by the insert
 * method are the keys the queries later filter on.
 */
using CynoRex.Models.WebApiModelAsync;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.Tables;
using PCLStorage;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace CynoRex.Services.DataBase.DBServices
{
    public partial class PharmacyDBServices : IPharmacyDBServices
    {
        /// <summary>
        /// Handles the three lists in a fixed order: awaited pharmacies, then ordered medicines,
        /// then OTC items. A null or empty list is skipped without touching its table, so one call
        /// can fill any subset of the three tables. The result is true once any single Insert in
        /// any section succeeds. A model with all three lists empty, or one whose rows all take the
        /// Update fallback, gives false. FolderPath is used only to store the thumbnails of awaited
        /// pharmacy rows. If an exception escapes part way through, the rows already written stay
        /// stored.
        /// </summary>
        public async Task<bool> InsertAwaitedMedRequestListAsync(PharmacyResponsesDetailsModel myAwaitedMedRequestpharmaciesList,IFolder FolderPath)
        {
            bool result = false;
            if (myAwaitedMedRequestpharmaciesList.ObjAwaitedMedRequestList != null && myAwaitedMedRequestpharmaciesList.ObjAwaitedMedRequestList.Count > 0)
            {
                // One row object is created once and refilled on every pass, so any field that a
                // pass does not assign keeps the value it had for the previous item. When adding a
                // column, set it on every path inside the loop.
                awaitedpharmacydetailslist objawaitingPharmacyListdata = new awaitedpharmacydetailslist();
                for (int i = 0; i < myAwaitedMedRequestpharmaciesList.ObjAwaitedMedRequestList.Count; i++)
                {
                    // The assignments below copy the server item one to one. The only derived
                    // fields are FromTime, ToTime, CountryCode, PharmacyTiming, PhotolocalPath and
                    // the bytes field, which takes ThumbnailBytes under another name.
                    objawaitingPharmacyListdata.MedicineRequestID = myAwaitedMedRequestpharmaciesList.ObjAwaitedMedRequestList[i].MedicineRequestID;
                    objawaitingPharmacyListdata.MedicinePrescriptionID = myAwaitedMedRequestpharmaciesList.ObjAwaitedMedRequestList[i].MedicinePrescriptionID;
                    objawaitingPharmacyListdata.PharmacyID = myAwaitedMedRequestpharmaciesList.ObjAwaitedMedRequestList[i].PharmacyID;
                    objawaitingPharmacyListdata.UserID = myAwaitedMedRequestpharmaciesList.ObjAwaitedMedRequestList[i].UserID;
                    objawaitingPharmacyListdata.Status = myAwaitedMedRequestpharmaciesList.ObjAwaitedMedRequestList[i].Status;
                    objawaitingPharmacyListdata.IsOTC = myAwaitedMedRequestpharmaciesList.ObjAwaitedMedRequestList[i].IsOTC;
                    objawaitingPharmacyListdata.IsDigitalizedPrescription = myAwaitedMedRequestpharmaciesList.ObjAwaitedMedRequestList[i].IsDigitalizedPrescription;
                    objawaitingPharmacyListdata.OrderedDateTime = myAwaitedMedRequestpharmaciesList.ObjAwaitedMedRequestList[i].OrderedDateTime;
                    objawaitingPharmacyListdata.PharmacyName = myAwaitedMedRequestpharmaciesList.ObjAwaitedMedRequestList[i].PharmacyName;
                    objawaitingPharmacyListdata.ContactName = myAwaitedMedRequestpharmaciesList.ObjAwaitedMedRequestList[i].ContactName;
                    objawaitingPharmacyListdata.Description = myAwaitedMedRequestpharmaciesList.ObjAwaitedMedRequestList[i].Description;
                    objawaitingPharmacyListdata.Phone = myAwaitedMedRequestpharmaciesList.ObjAwaitedMedRequestList[i].Phone;
                    objawaitingPharmacyListdata.Address = myAwaitedMedRequestpharmaciesList.ObjAwaitedMedRequestList[i].Address;
                    objawaitingPharmacyListdata.Locality = myAwaitedMedRequestpharmaciesList.ObjAwaitedMedRequestList[i].Locality;
                    objawaitingPharmacyListdata.Kilometers = myAwaitedMedRequestpharmaciesList.ObjAwaitedMedRequestList[i].Kilometers;
                    objawaitingPharmacyListdata.Is24Hours = myAwaitedMedRequestpharmaciesList.ObjAwaitedMedRequestList[i].Is24Hours;
                    objawaitingPharmacyListdata.MedicineDiscount = myAwaitedMedRequestpharmaciesList.ObjAwaitedMedRequestList[i].MedicineDiscount;
                    objawaitingPharmacyListdata.NonMedicineDiscount = myAwaitedMedRequestpharmaciesList.ObjAwaitedMedRequestList[i].NonMedicineDiscount;
                    objawaitingPharmacyListdata.Price = myAwaitedMedRequestpharmaciesList.ObjAwaitedMedRequestList[i].Price;
                    objawaitingPharmacyListdata.AdditionalDiscount = myAwaitedMedRequestpharmaciesList.ObjAwaitedMedRequestList[i].AdditionalDiscount;
                    objawaitingPharmacyListdata.DiscountValue = myAwaitedMedRequestpharmaciesList.ObjAwaitedMedRequestList[i].DiscountValue;
                    objawaitingPharmacyListdata.TotalPrice = myAwaitedMedRequestpharmaciesList.ObjAwaitedMedRequestList[i].TotalPrice;
                    objawaitingPharmacyListdata.DeliveryBy = myAwaitedMedRequestpharmaciesList.ObjAwaitedMedRequestList[i].DeliveryBy;
                    objawaitingPharmacyListdata.DeliveryTill = myAwaitedMedRequestpharmaciesList.ObjAwaitedMedRequestList[i].DeliveryTill;
                    objawaitingPharmacyListdata.CreatedBy = myAwaitedMedRequestpharmaciesList.ObjAwaitedMedRequestList[i].CreatedBy;
                    objawaitingPharmacyListdata.UpdatedBy = myAwaitedMedRequestpharmaciesList.ObjAwaitedMedRequestList[i].UpdatedBy;
                    objawaitingPharmacyListdata.ImageName = myAwaitedMedRequestpharmaciesList.ObjAwaitedMedRequestList[i].ImageName;
                    objawaitingPharmacyListdata.LargeImgBlobURL = myAwaitedMedRequestpharmaciesList.ObjAwaitedMedRequestList[i].LargeImgBlobURL;
                    objawaitingPharmacyListdata.RefreshDateTime = myAwaitedMedRequestpharmaciesList.ObjAwaitedMedRequestList[i].RefreshDateTime;
                    objawaitingPharmacyListdata.LanguageType = myAwaitedMedRequestpharmaciesList.ObjAwaitedMedRequestList[i].LanguageType;
                    // The raw thumbnail bytes are kept on the row as well as in the file whose
                    // path is stored in PhotolocalPath further down.
                    objawaitingPharmacyListdata.bytes = myAwaitedMedRequestpharmaciesList.ObjAwaitedMedRequestList[i].ThumbnailBytes;
                    // A null or empty time means the opening hours are not fully known, so both
                    // stay empty. Otherwise both go to TimeSpan.Parse, which expects a form such as
                    // "14:05" or "09:30:00".
                    if (string.IsNullOrEmpty(myAwaitedMedRequestpharmaciesList.ObjAwaitedMedRequestList[i].FromTime) || string.IsNullOrEmpty(myAwaitedMedRequestpharmaciesList.ObjAwaitedMedRequestList[i].ToTime))
                    {
                        objawaitingPharmacyListdata.FromTime = "";
                        objawaitingPharmacyListdata.ToTime = "";
                    }
                    else
                    {
                        // Only the Hours and Minutes parts of the parsed value are used, so
                        // seconds and any day part are dropped. A string that TimeSpan.Parse
                        // cannot read throws here, outside any try, and that ends the whole call.
                        TimeSpan ts = TimeSpan.Parse(myAwaitedMedRequestpharmaciesList.ObjAwaitedMedRequestList[i].FromTime);
                        int hours = ts.Hours;
                        int mins = ts.Minutes;
                        string ampm = "AM";
                        // 12-hour conversion: hour 0 becomes 12 with AM, hour 12 stays 12 but
                        // takes PM, hours 13 to 23 lose 12 and take PM, and hours 1 to 11 stay as
                        // they are with AM. For example "14:05" gives hours 14, which becomes 2
                        // with PM, and "00:30" gives 12 with AM.
                        if (hours == 0)
                        {
                            hours = 12;
                        }
                        else if (hours == 12)
                        {
                            ampm = "PM";
                        }
                        else if (hours > 12)
                        {
                            hours -= 12;
                            ampm = "PM";
                        }
                        // PadLeft pads both parts to two digits, so hours 9 and minutes 5 give
                        // "09:05 AM" rather than "9:5 AM". Likewise "14:05" ends up as "02:05 PM".
                        objawaitingPharmacyListdata.FromTime = string.Format("{0}:{1} {2}", hours.ToString().PadLeft(2, '0'), mins.ToString().PadLeft(2, '0'), ampm);
                        // ToTime goes through the same conversion on its own, so "21:00" becomes
                        // "09:00 PM" whatever FromTime was.
                        TimeSpan ts1 = TimeSpan.Parse(myAwaitedMedRequestpharmaciesList.ObjAwaitedMedRequestList[i].ToTime);
                        int hours1 = ts1.Hours;
                        int mins1 = ts1.Minutes;
                        string ampm1 = "AM";
                        if (hours1 == 0)
                        {
                            hours1 = 12;
                        }
                        else if (hours1 == 12)
                        {
                            ampm1 = "PM";
                        }
                        else if (hours1 > 12)
                        {
                            hours1 -= 12;
                            ampm1 = "PM";
                        }
                        objawaitingPharmacyListdata.ToTime = string.Format("{0}:{1} {2}", hours1.ToString().PadLeft(2, '0'), mins1.ToString().PadLeft(2, '0'), ampm1);
                    }
                    objawaitingPharmacyListdata.GooglePlaceID = myAwaitedMedRequestpharmaciesList.ObjAwaitedMedRequestList[i].GooglePlaceID;
                    objawaitingPharmacyListdata.GoogleLocation = myAwaitedMedRequestpharmaciesList.ObjAwaitedMedRequestList[i].GoogleLocation;
                    objawaitingPharmacyListdata.SpecialInstructions = myAwaitedMedRequestpharmaciesList.ObjAwaitedMedRequestList[i].SpecialInstructions;
                    objawaitingPharmacyListdata.DeliveryAddress = myAwaitedMedRequestpharmaciesList.ObjAwaitedMedRequestList[i].DeliveryAddress;

                    objawaitingPharmacyListdata.CountryID = myAwaitedMedRequestpharmaciesList.ObjAwaitedMedRequestList[i].CountryID;
                    // Null and "" both end up as "" in the row. The source item's CountryCode is
                    // also set to "", so code that reads the model after this call sees "" instead
                    // of null.
                    if (myAwaitedMedRequestpharmaciesList.ObjAwaitedMedRequestList[i].CountryCode == null || myAwaitedMedRequestpharmaciesList.ObjAwaitedMedRequestList[i].CountryCode == "")
                    {
                        myAwaitedMedRequestpharmaciesList.ObjAwaitedMedRequestList[i].CountryCode = "";
                        objawaitingPharmacyListdata.CountryCode = "";
                    }
                    else
                    {
                        objawaitingPharmacyListdata.CountryCode = myAwaitedMedRequestpharmaciesList.ObjAwaitedMedRequestList[i].CountryCode;
                    }

                    // A true Is24Hours stores the text "24Hours". A false one joins the two
                    // formatted times, for example "09:00 AM - 09:00 PM". When either source time
                    // was missing both are empty, and the join gives " - ".
                    if (myAwaitedMedRequestpharmaciesList.ObjAwaitedMedRequestList[i].Is24Hours == true)
                    {
                        objawaitingPharmacyListdata.PharmacyTiming = "24Hours";
                    }
                    else if (myAwaitedMedRequestpharmaciesList.ObjAwaitedMedRequestList[i].Is24Hours == false)
                    {
                        objawaitingPharmacyListdata.PharmacyTiming = objawaitingPharmacyListdata.FromTime + " - " + objawaitingPharmacyListdata.ToTime;
                    }
                    // Thumbnail bytes, when present, are written as a file under FolderPath
                    // through PCLHsFileSystem.StoreThumbnailImagesFile_Bytes with the
                    // "MyorderRequestedPharmacy" argument, and the returned path is kept on the
                    // row. Missing bytes, or any exception while storing, leave PhotolocalPath
                    // empty, and the row is still written below.
                    try
                    {
                        if (myAwaitedMedRequestpharmaciesList.ObjAwaitedMedRequestList[i].ThumbnailBytes != null)
                        {
                            string ImagePath = await PCLHsFileSystem.StoreThumbnailImagesFile_Bytes(FolderPath, myAwaitedMedRequestpharmaciesList.ObjAwaitedMedRequestList[i].ThumbnailBytes, "MyorderRequestedPharmacy");
                            objawaitingPharmacyListdata.PhotolocalPath = ImagePath;
                            
                        }
                        else
                            objawaitingPharmacyListdata.PhotolocalPath = "";
                    }
                    catch(Exception ex)
                    {
                        ex.ToString();
                        objawaitingPharmacyListdata.PhotolocalPath = "";
                    }
                    // Insert is tried first. If it throws for any reason, the same object is
                    // written with Update instead. Only a successful Insert sets result, and an
                    // exception from Update is not caught, so it leaves the method.
                    try
                    {
                        ApiConstants._gbconnection.Insert(objawaitingPharmacyListdata);
                        result = true;
                    }
                    catch (Exception ex)
                    {
                        ApiConstants._gbconnection.Update(objawaitingPharmacyListdata);
                        string aa = ex.Message.ToString();

                    }
                }
            }
            if (myAwaitedMedRequestpharmaciesList.ObjMedicinesOrderedRequestList != null && myAwaitedMedRequestpharmaciesList.ObjMedicinesOrderedRequestList.Count > 0)
            {
                // The medicine rows follow the same pattern: one object is refilled per item, so
                // any field left unassigned carries over from the previous item.
                medicinesorderedrequestlist objmedicinesorderedrequestlist = new medicinesorderedrequestlist();
                for (int i = 0; i < myAwaitedMedRequestpharmaciesList.ObjMedicinesOrderedRequestList.Count; i++)
                {
                    objmedicinesorderedrequestlist.MedicineRequestID = myAwaitedMedRequestpharmaciesList.ObjMedicinesOrderedRequestList[i].MedicineRequestID;
                    objmedicinesorderedrequestlist.MedicineID = myAwaitedMedRequestpharmaciesList.ObjMedicinesOrderedRequestList[i].MedicineID;
                    objmedicinesorderedrequestlist.MedicinesOrderedRequestedID = myAwaitedMedRequestpharmaciesList.ObjMedicinesOrderedRequestList[i].MedicinesOrderedRequestedID;
                    objmedicinesorderedrequestlist.MedicineName = myAwaitedMedRequestpharmaciesList.ObjMedicinesOrderedRequestList[i].MedicineName;
                    objmedicinesorderedrequestlist.MedicinePrescriptionID = myAwaitedMedRequestpharmaciesList.ObjMedicinesOrderedRequestList[i].MedicinePrescriptionID;
                    objmedicinesorderedrequestlist.Quantity = myAwaitedMedRequestpharmaciesList.ObjMedicinesOrderedRequestList[i].Quantity;
                    objmedicinesorderedrequestlist.QuantityUOMID = myAwaitedMedRequestpharmaciesList.ObjMedicinesOrderedRequestList[i].QuantityUOMID;
                    objmedicinesorderedrequestlist.QuantityUOMName = myAwaitedMedRequestpharmaciesList.ObjMedicinesOrderedRequestList[i].QuantityUOMName;
                    objmedicinesorderedrequestlist.CreatedBy = myAwaitedMedRequestpharmaciesList.ObjMedicinesOrderedRequestList[i].CreatedBy;
                    objmedicinesorderedrequestlist.UpdatedBy = myAwaitedMedRequestpharmaciesList.ObjMedicinesOrderedRequestList[i].UpdatedBy;
                    objmedicinesorderedrequestlist.RefreshDateTime = myAwaitedMedRequestpharmaciesList.ObjMedicinesOrderedRequestList[i].RefreshDateTime;
                    // Built from the row's own Quantity and QuantityUOMName after they are copied.
                    // For example a Quantity of 2 with "Strips" gives "2 Strips", and a null unit
                    // name gives "2 " because concatenation treats null as empty.
                    objmedicinesorderedrequestlist.QuantityValue = objmedicinesorderedrequestlist.Quantity + " " + objmedicinesorderedrequestlist.QuantityUOMName;
                    // Same Insert-then-Update order as the pharmacy rows. The result flag is
                    // shared, so a successful insert here makes the call return true even if every
                    // pharmacy row took the Update path.
                    try
                    {
                        ApiConstants._gbconnection.Insert(objmedicinesorderedrequestlist);
                        result = true;
                    }
                    catch(Exception ex)
                    {
                        ApiConstants._gbconnection.Update(objmedicinesorderedrequestlist);
                        string aa = ex.Message.ToString();
                    }
                }
            }
            if (myAwaitedMedRequestpharmaciesList.ObjMedicineOTCList != null && myAwaitedMedRequestpharmaciesList.ObjMedicineOTCList.Count > 0)
            {
                // The variable here holds an otcorderedrequestList row. It is reused for every OTC
                // item in the same way as the rows above.
                otcorderedrequestList objmedicinesorderedrequestlist = new otcorderedrequestList();
                for (int i = 0; i < myAwaitedMedRequestpharmaciesList.ObjMedicineOTCList.Count; i++)
                {
                    objmedicinesorderedrequestlist.MedicineRequestID = myAwaitedMedRequestpharmaciesList.ObjMedicineOTCList[i].MedicineRequestID;
                    objmedicinesorderedrequestlist.MedicineOTCID = myAwaitedMedRequestpharmaciesList.ObjMedicineOTCList[i].MedicineOTCID;
                    objmedicinesorderedrequestlist.MedicineOTCName = myAwaitedMedRequestpharmaciesList.ObjMedicineOTCList[i].MedicineOTCName;
                    objmedicinesorderedrequestlist.Size = myAwaitedMedRequestpharmaciesList.ObjMedicineOTCList[i].Size;
                    objmedicinesorderedrequestlist.Quantity = myAwaitedMedRequestpharmaciesList.ObjMedicineOTCList[i].Quantity;
                    objmedicinesorderedrequestlist.QuantityUOMID = myAwaitedMedRequestpharmaciesList.ObjMedicineOTCList[i].QuantityUOMID;
                    objmedicinesorderedrequestlist.QuantityUOMName = myAwaitedMedRequestpharmaciesList.ObjMedicineOTCList[i].QuantityUOMName;
                    objmedicinesorderedrequestlist.RefreshDateTime = myAwaitedMedRequestpharmaciesList.ObjMedicineOTCList[i].RefreshDateTime;
                    objmedicinesorderedrequestlist.CreatedBy = myAwaitedMedRequestpharmaciesList.ObjMedicineOTCList[i].CreatedBy;
                    objmedicinesorderedrequestlist.UpdatedBy = myAwaitedMedRequestpharmaciesList.ObjMedicineOTCList[i].UpdatedBy;
                    // QtyandUom is built from the source item in the same form as QuantityValue,
                    // for example "1 Bottle". IsDelete is set to false on every OTC row written,
                    // including rows that go through Update.
                    objmedicinesorderedrequestlist.QtyandUom = myAwaitedMedRequestpharmaciesList.ObjMedicineOTCList[i].Quantity + " " + myAwaitedMedRequestpharmaciesList.ObjMedicineOTCList[i].QuantityUOMName;
                    objmedicinesorderedrequestlist.IsDelete = false;
                    // Same write order as the other two sections. Rows that the earlier sections
                    // already stored stay in place if Update throws here.
                    try
                    {
                        ApiConstants._gbconnection.Insert(objmedicinesorderedrequestlist);
                        result = true;
                    }
                    catch(Exception ex)
                    {
                        ApiConstants._gbconnection.Update(objmedicinesorderedrequestlist);
                        string aa = ex.Message.ToString();
                    }
                }
            }
           
            // True if at least one Insert succeeded in any of the three sections. False when every
            // list was null or empty, or every write went through Update.
            return result;
        }
        /// <summary>
        /// Instance wrapper so the lookup can be called through the interface;
        /// getMyOrderRespondedDetailsFromDB does the query.
        /// </summary>
        public async Task<List<orderrespondeddetails>> getOrderRespondedDetailsFromDB(int RespondID)
        {
            return await getMyOrderRespondedDetailsFromDB(RespondID);
        }
        /// <summary>
        /// Reads the rows whose RespondID matches. The ? placeholder is bound to the argument
        /// rather than spliced into the SQL text. The list created first is replaced by the query
        /// result. There is no await, so the query runs on the caller's thread before the task is
        /// returned.
        /// </summary>
        public static async Task<List<orderrespondeddetails>> getOrderRespondedDetailsFromDB_static(int RespondID)
        {
            List<orderrespondeddetails> myResult = new List<orderrespondeddetails>();
            myResult = ApiConstants._gbconnection.Query<orderrespondeddetails>("SELECT * FROM orderrespondeddetails WHERE RespondID = ?", RespondID);

            return myResult;
        }
        /// <summary>
        /// Reads back the awaited pharmacy rows by MedicineRequestID, the column that
        /// InsertAwaitedMedRequestListAsync fills from each server item. The time and timing fields
        /// come out already formatted as 12-hour text.
        /// </summary>
        public async Task<List<awaitedpharmacydetailslist>> getawaitingPharmaciesFromDB(int RequestID)
        {
            List<awaitedpharmacydetailslist> myAwaitingorderlst = new List<awaitedpharmacydetailslist>();

            myAwaitingorderlst = ApiConstants._gbconnection.Query<awaitedpharmacydetailslist>("SELECT * FROM awaitedpharmacydetailslist WHERE MedicineRequestID = ?", RequestID);

            return myAwaitingorderlst;
        }
        /// <summary>
        /// Returns the ordered medicine rows stored for one MedicineRequestID, each with the
        /// QuantityValue text built at insert time.
        /// </summary>
        public static async Task<List<medicinesorderedrequestlist>> getmedicinesorderedrequestFromDB_static(int RequestID)
        {
            List<medicinesorderedrequestlist> myAwaitingorderlst = new List<medicinesorderedrequestlist>();

            myAwaitingorderlst = ApiConstants._gbconnection.Query<medicinesorderedrequestlist>("SELECT * FROM medicinesorderedrequestlist WHERE MedicineRequestID = ?", RequestID);

            return myAwaitingorderlst;
        }
        /// <summary>
        /// Forwards to getdigitizedmedicinesFromDB and returns its list unchanged. The static
        /// method below runs the query itself instead.
        /// </summary>
        public async Task<List<digitizedmedicinesfromresponse>> getDigitizedMedicinesFromDB(int RespondID)
        {
            return await getdigitizedmedicinesFromDB(RespondID);
        }
        /// <summary>
        /// Filters digitizedmedicinesfromresponse by RespondID with a bound parameter and runs
        /// synchronously despite the async signature.
        /// </summary>
        public static async Task<List<digitizedmedicinesfromresponse>> getDigitizedMedicinesFromDB_static(int RespondID)
        {
            List<digitizedmedicinesfromresponse> myResult = new List<digitizedmedicinesfromresponse>();
            myResult = ApiConstants._gbconnection.Query<digitizedmedicinesfromresponse>("SELECT * FROM digitizedmedicinesfromresponse WHERE RespondID = ?", RespondID);

            return myResult;
        }
        /// <summary>
        /// Forwards to GetOTCmedicinesfromresponse and returns its list unchanged. The static
        /// method below queries the table directly.
        /// </summary>
        public async Task<List<OTCmedicinesfromresponse>> getOTCMedicineResponseFromDB(int RespondID)
        {
            return await GetOTCmedicinesfromresponse(RespondID);
        }
        /// <summary>
        /// Reads the OTC response rows for one RespondID from OTCmedicinesfromresponse.
        /// </summary>
        public static async Task<List<OTCmedicinesfromresponse>> getOTCMedicineResponseFromDB_static(int RespondID)
        {
            List<OTCmedicinesfromresponse> myResult = new List<OTCmedicinesfromresponse>();
            myResult = ApiConstants._gbconnection.Query<OTCmedicinesfromresponse>("SELECT * FROM OTCmedicinesfromresponse WHERE RespondID = ?", RespondID);

            return myResult;
        }
        /// <summary>
        /// Returns the OTC rows written by the third section of InsertAwaitedMedRequestListAsync
        /// for one MedicineRequestID. IsDelete is not part of the filter, so rows are returned
        /// whatever that flag holds.
        /// </summary>
        public static async Task<List<otcorderedrequestList>> getOTCMedicineRequestsFromDB_static(int RequestID)
        {
            List<otcorderedrequestList> myAwaitingorderlst = new List<otcorderedrequestList>();

            myAwaitingorderlst = ApiConstants._gbconnection.Query<otcorderedrequestList>("SELECT * FROM otcorderedrequestList WHERE MedicineRequestID = ?", RequestID);

            return myAwaitingorderlst;
        }
        /// <summary>
        /// Returns every promo row stored for one RespondID.
        /// </summary>
        public async Task<List<orderresponsepromoslist>> getOrderResponsePromosFromDB(int RespondID)
        {
            List<orderresponsepromoslist> myResult = new List<orderresponsepromoslist>();
            myResult = ApiConstants._gbconnection.Query<orderresponsepromoslist>("SELECT * FROM orderresponsepromoslist WHERE RespondID = ?", RespondID);

            return myResult;
        }
        /// <summary>
        /// Filters respondedpharmacieslist by PharmacyRespondID. getRespondedPharmaciesFromDBStatic
        /// below runs the same query as a static method.
        /// </summary>
        public async Task<List<respondedpharmacieslist>> getRespondedPharmaciesFromDB(int PharmacyRespondID)
        {
            List<respondedpharmacieslist> myrespondedpharmacieslists = new List<respondedpharmacieslist>();

            myrespondedpharmacieslists = ApiConstants._gbconnection.Query<respondedpharmacieslist>("SELECT * FROM respondedpharmacieslist WHERE PharmacyRespondID = ?", PharmacyRespondID);

            return myrespondedpharmacieslists;
        }
        /// <summary>
        /// The PharmacyID argument is matched against the PharmacyRespondID column of
        /// Pharmacydetailsresponded, not against a pharmacy ID column.
        /// </summary>
        public async Task<List<Pharmacydetailsresponded>> getRequestedPharmaFromDB(int PharmacyID)
        {
            List<Pharmacydetailsresponded> myrespondedpharmacieslists = new List<Pharmacydetailsresponded>();

            myrespondedpharmacieslists = ApiConstants._gbconnection.Query<Pharmacydetailsresponded>("SELECT * FROM Pharmacydetailsresponded WHERE PharmacyRespondID = ?", PharmacyID);

            return myrespondedpharmacieslists;
        }
        /// <summary>
        /// Picks the filter from the two arguments. Only a nonzero PharmacyReqID together with a
        /// zero PharmacyID searches by MedicineRequestID; every other combination searches
        /// PharmacyRespondID using PharmacyID. For example (5, 0) returns rows with
        /// MedicineRequestID 5, (5, 3) returns rows with PharmacyRespondID 3, and (0, 0) looks for
        /// PharmacyRespondID 0.
        /// </summary>
        public static async Task<List<respondedpharmacieslist>> getMediOrderPharmaciesFromDBStatic(int PharmacyReqID, int PharmacyID)
        {
            List<respondedpharmacieslist> myrespondedpharmacieslists = new List<respondedpharmacieslist>();
            if (PharmacyReqID != 0 && PharmacyID == 0)
            {
                myrespondedpharmacieslists = ApiConstants._gbconnection.Query<respondedpharmacieslist>("SELECT * FROM respondedpharmacieslist WHERE MedicineRequestID = ?", PharmacyReqID);
            }
            else
            {
                myrespondedpharmacieslists = ApiConstants._gbconnection.Query<respondedpharmacieslist>("SELECT * FROM respondedpharmacieslist WHERE PharmacyRespondID = ?", PharmacyID);

            }
            return myrespondedpharmacieslists;
        }
        /// <summary>
        /// Same selection rule and queries as getMediOrderPharmaciesFromDBStatic, so both return
        /// the same rows for the same pair of arguments. For example (7, 0) filters on
        /// MedicineRequestID 7.
        /// </summary>
        public static async Task<List<respondedpharmacieslist>> getRespondPharmaciesFromDBStatic(int PharmacyReqID, int PharmacyID)
        {
            List<respondedpharmacieslist> myrespondedpharmacieslists = new List<respondedpharmacieslist>();
            if (PharmacyReqID != 0 && PharmacyID == 0)
            {
                myrespondedpharmacieslists = ApiConstants._gbconnection.Query<respondedpharmacieslist>("SELECT * FROM respondedpharmacieslist WHERE MedicineRequestID = ?", PharmacyReqID);
            }
            else
            {
                myrespondedpharmacieslists = ApiConstants._gbconnection.Query<respondedpharmacieslist>("SELECT * FROM respondedpharmacieslist WHERE PharmacyRespondID = ?", PharmacyID);

            }
            return myrespondedpharmacieslists;
        }

        /// <summary>
        /// Static form of getRespondedPharmaciesFromDB, with the same PharmacyRespondID filter and
        /// the same result.
        /// </summary>
        public static async Task<List<respondedpharmacieslist>> getRespondedPharmaciesFromDBStatic(int PharmacyRespondID)
        {
            List<respondedpharmacieslist> myrespondedpharmacieslists = new List<respondedpharmacieslist>();

            myrespondedpharmacieslists = ApiConstants._gbconnection.Query<respondedpharmacieslist>("SELECT * FROM respondedpharmacieslist WHERE PharmacyRespondID = ?", PharmacyRespondID);

            return myrespondedpharmacieslists;
        }
        /// <summary>
        /// Filters with Table and a LINQ Where on MedicineRequestID rather than an SQL string. It
        /// selects the same rows as the MedicineRequestID branch of
        /// getMediOrderPharmaciesFromDBStatic.
        /// </summary>
        public static async Task<List<respondedpharmacieslist>> getRespondedPharmaciesByMRIDStatic(int medicineRequestID)
        {
            List<respondedpharmacieslist> myrespondedpharmacieslists = new List<respondedpharmacieslist>();

             myrespondedpharmacieslists = ApiConstants._gbconnection.Table<respondedpharmacieslist>().Where(x => x.MedicineRequestID == medicineRequestID).ToList<respondedpharmacieslist>();

            return myrespondedpharmacieslists;
        }
        /// <summary>
        /// Returns every pharmacydetails row with no filter or ordering, so the result grows with
        /// the whole table.
        /// </summary>
        public async Task<List<pharmacydetails>> GetPharmacydetailsListFromDB()
        {
            List<pharmacydetails> mypharmacydetailslists = new List<pharmacydetails>();

            mypharmacydetailslists = ApiConstants._gbconnection.Table<pharmacydetails>().ToList<pharmacydetails>();

            return mypharmacydetailslists;
        }
        /// <summary>
        /// Returns every respondedpharmacieslist row regardless of request or respond ID. Any
        /// narrowing is left to the caller.
        /// </summary>
        public static async Task<List<respondedpharmacieslist>> getRespondedPharmaciesDBStatic()
        {
            List<respondedpharmacieslist> myrespondedpharmacieslists = new List<respondedpharmacieslist>();

            myrespondedpharmacieslists = ApiConstants._gbconnection.Table<respondedpharmacieslist>().ToList<respondedpharmacieslist>();

            return myrespondedpharmacieslists;
        }

    }
}
