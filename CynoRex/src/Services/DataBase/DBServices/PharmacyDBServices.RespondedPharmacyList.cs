/*
 * Copies the pharmacy and offer lists held in a PharmacyModel into local tables through the shared
 * connection ApiConstants._gbconnection, and reads those tables back. The two insert methods walk
 * their source list in order and fill one reused row object per list. For each item they save any
 * thumbnail as a file in the given folder, put the returned path on the row, and insert the row,
 * calling Update when Insert throws. The read methods filter stored rows by pharmacy ID or by
 * request status. Some also compute extra fields, such as the time left on an offer or the
 * distance from the point held in ApiConstants.Latitude and Longitude. Most failures are caught
 * and become a false or null result rather than an exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Models.WebApiModelAsync;
using PCLStorage;


namespace CynoRex.Services.DataBase.DBServices
{
    public partial class PharmacyDBServices : IPharmacyDBServices
    {
        /// <summary>
        /// Returns true once at least one row has been inserted. It stays false when every Insert
        /// throws and each row goes through Update instead. Items are handled one at a time in list
        /// order, and each thumbnail file write is awaited before that item's row is saved.
        /// </summary>
        public async Task<bool> InsertPharmacyListrespondedFromDB(PharmacyModel mypharmacydetailslist, IFolder Folder)
        {

                bool result = false;

                // A null list and an empty list both skip the loop, so the method returns false
                // without touching the table.
                if (mypharmacydetailslist.ObjPharmacyDetailsList != null)
                {
                    if (mypharmacydetailslist.ObjPharmacyDetailsList.Count > 0)
                    {
                        // One row object is created once and reused for every item. Any field the
                        // loop body does not assign on a given pass keeps the value from the
                        // previous pharmacy. This applies to any field whose try block throws
                        // before assignment.
                        Pharmacydetailsresponded objPharmacyListdata = new Pharmacydetailsresponded();
                        // Count is re-read on each pass. The source items are also changed on the
                        // way: ThumbNail is set, and empty text fields are written back. So the
                        // caller's model differs after the call.
                        for (int i = 0; i < mypharmacydetailslist.ObjPharmacyDetailsList.Count; i++)
                        {
                            objPharmacyListdata.PharmacyID = mypharmacydetailslist.ObjPharmacyDetailsList[i].PharmacyID;
                            objPharmacyListdata.pharmacyName = mypharmacydetailslist.ObjPharmacyDetailsList[i].PharmacyName;
                            objPharmacyListdata.contactname = Convert.ToString(mypharmacydetailslist.ObjPharmacyDetailsList[i].ContactName);
                            objPharmacyListdata.EMail = Convert.ToString(mypharmacydetailslist.ObjPharmacyDetailsList[i].EMail);
                            // Pharmacycontactnumber and Phone both take the source Phone value, so
                            // the two columns always match for a row written here.
                            objPharmacyListdata.Pharmacycontactnumber = mypharmacydetailslist.ObjPharmacyDetailsList[i].Phone;
                            objPharmacyListdata.Description = mypharmacydetailslist.ObjPharmacyDetailsList[i].Description;
                            objPharmacyListdata.ImageName = mypharmacydetailslist.ObjPharmacyDetailsList[i].ImageName;
                            objPharmacyListdata.Phone = mypharmacydetailslist.ObjPharmacyDetailsList[i].Phone;
                            objPharmacyListdata.License = mypharmacydetailslist.ObjPharmacyDetailsList[i].License;
                            objPharmacyListdata.Address = mypharmacydetailslist.ObjPharmacyDetailsList[i].Address;
                            objPharmacyListdata.TypeOfSubscriptionID = mypharmacydetailslist.ObjPharmacyDetailsList[i].TypeOfSubscriptionID;
                            objPharmacyListdata.SubscriptionTypeName = mypharmacydetailslist.ObjPharmacyDetailsList[i].SubscriptionTypeName;
                            objPharmacyListdata.Latitude = mypharmacydetailslist.ObjPharmacyDetailsList[i].Latitude;
                            objPharmacyListdata.Longitude = mypharmacydetailslist.ObjPharmacyDetailsList[i].Longitude;
                            objPharmacyListdata.Locality = mypharmacydetailslist.ObjPharmacyDetailsList[i].Locality;
                            objPharmacyListdata.Location = mypharmacydetailslist.ObjPharmacyDetailsList[i].Location;
                            objPharmacyListdata.GooglePlaceID = mypharmacydetailslist.ObjPharmacyDetailsList[i].GooglePlaceID;
                            objPharmacyListdata.SearchPriority = mypharmacydetailslist.ObjPharmacyDetailsList[i].SearchPriority;
                            objPharmacyListdata.FranchiseID = mypharmacydetailslist.ObjPharmacyDetailsList[i].FranchiseID;
                            objPharmacyListdata.FranchiseName = mypharmacydetailslist.ObjPharmacyDetailsList[i].FranchiseName;
                            objPharmacyListdata.CreatedBy = mypharmacydetailslist.ObjPharmacyDetailsList[i].CreatedBy;
                            objPharmacyListdata.UpdatedBy = mypharmacydetailslist.ObjPharmacyDetailsList[i].UpdatedBy;
                            objPharmacyListdata.Kilometers = mypharmacydetailslist.ObjPharmacyDetailsList[i].Kilometers;
                            objPharmacyListdata.ByteStream = mypharmacydetailslist.ObjPharmacyDetailsList[i].ByteStream;
                            objPharmacyListdata.LargeImgBlobURL = mypharmacydetailslist.ObjPharmacyDetailsList[i].LargeImgBlobURL;
                            objPharmacyListdata.Is24Hours = mypharmacydetailslist.ObjPharmacyDetailsList[i].Is24Hours;
                            objPharmacyListdata.FromTime = mypharmacydetailslist.ObjPharmacyDetailsList[i].FromTime;
                            objPharmacyListdata.ToTime = mypharmacydetailslist.ObjPharmacyDetailsList[i].ToTime;
                            // A pharmacy with null ThumbNailBytes gets a null ThumbNail. The
                            // Base64 text is decoded again further down for the file write.
                            mypharmacydetailslist.ObjPharmacyDetailsList[i].ThumbNail = mypharmacydetailslist.ObjPharmacyDetailsList[i].ThumbNailBytes != null ? Convert.ToBase64String(mypharmacydetailslist.ObjPharmacyDetailsList[i].ThumbNailBytes) : null;
                            // An empty or null thumbnail array is not copied into bytes; bytes is cleared.
                            if (mypharmacydetailslist.ObjPharmacyDetailsList[i].ThumbNailBytes != null && mypharmacydetailslist.ObjPharmacyDetailsList[i].ThumbNailBytes.Length > 0)
                            {
                                objPharmacyListdata.bytes = mypharmacydetailslist.ObjPharmacyDetailsList[i].ThumbNailBytes;
                            }
                            else
                            {
                                objPharmacyListdata.bytes = null;
                            }
                            objPharmacyListdata.UserID = mypharmacydetailslist.ObjPharmacyDetailsList[i].UserID;
                            objPharmacyListdata.MedPrescriptionID = mypharmacydetailslist.ObjPharmacyDetailsList[i].MedPrescriptionID;
                            objPharmacyListdata.IsUserPharmacyRequested = mypharmacydetailslist.ObjPharmacyDetailsList[i].IsUserPharmacyRequested;
                            objPharmacyListdata.MedicineDiscount = mypharmacydetailslist.ObjPharmacyDetailsList[i].MedicineDiscount;
                            objPharmacyListdata.NonMedicineDiscount = mypharmacydetailslist.ObjPharmacyDetailsList[i].NonMedicineDiscount;
                            objPharmacyListdata.IsOther = mypharmacydetailslist.ObjPharmacyDetailsList[i].IsOther;
                            objPharmacyListdata.IsAlphabetImage = mypharmacydetailslist.ObjPharmacyDetailsList[i].IsAlphabetImage;
                            objPharmacyListdata.CountryID = mypharmacydetailslist.ObjPharmacyDetailsList[i].CountryID;

                            // CountryCode differs from the text fields below it: its catch sets
                            // the row value to empty. A failure here therefore never carries over
                            // the previous pharmacy's code.
                            try
                            {
                                // Null and empty text are both treated as empty. The row gets an
                                // empty string, and so does the same field on the source item. Any
                                // other value is copied to the row. Each ToList()[i] builds a
                                // fresh copy of the list just to reach item i, but that item is
                                // the same object as ObjPharmacyDetailsList[i].
                                if (mypharmacydetailslist.ObjPharmacyDetailsList.ToList()[i].CountryCode != null && mypharmacydetailslist.ObjPharmacyDetailsList.ToList()[i].CountryCode != "")
                                {
                                    objPharmacyListdata.CountryCode = mypharmacydetailslist.ObjPharmacyDetailsList[i].CountryCode.ToString();
                                }
                                else
                                {
                                    mypharmacydetailslist.ObjPharmacyDetailsList.ToList()[i].CountryCode = "";
                                    objPharmacyListdata.CountryCode = "";
                                }
                            }
                            catch (Exception ex)
                            {
                                ex.ToString();
                                objPharmacyListdata.CountryCode = "";
                            }

                            try
                            {
                                if (mypharmacydetailslist.ObjPharmacyDetailsList.ToList()[i].LanguageType != null && mypharmacydetailslist.ObjPharmacyDetailsList.ToList()[i].LanguageType != "")
                                {
                                    objPharmacyListdata.LanguageType = mypharmacydetailslist.ObjPharmacyDetailsList.ToList()[i].LanguageType.ToString();
                                }
                                else
                                {
                                    mypharmacydetailslist.ObjPharmacyDetailsList.ToList()[i].LanguageType = "";
                                    objPharmacyListdata.LanguageType = "";

                                }
                            }
                            catch (Exception ex)
                            {
                                ex.ToString();
                            }

                            try
                            {
                                if (mypharmacydetailslist.ObjPharmacyDetailsList.ToList()[i].Range != null && mypharmacydetailslist.ObjPharmacyDetailsList.ToList()[i].Range != "")
                                {
                                    objPharmacyListdata.Range = mypharmacydetailslist.ObjPharmacyDetailsList[i].Range;
                                }
                                else
                                {
                                    mypharmacydetailslist.ObjPharmacyDetailsList.ToList()[i].Range = "";
                                    objPharmacyListdata.Range = "";
                                }
                            }
                            catch (Exception ex)
                            {
                                ex.ToString();
                            }
                            try
                            {
                                if (mypharmacydetailslist.ObjPharmacyDetailsList.ToList()[i].SearchByKilometers != null && mypharmacydetailslist.ObjPharmacyDetailsList.ToList()[i].SearchByKilometers != "")
                                {
                                    objPharmacyListdata.SearchByKilometers = mypharmacydetailslist.ObjPharmacyDetailsList[i].SearchByKilometers;
                                }
                                else
                                {
                                    mypharmacydetailslist.ObjPharmacyDetailsList.ToList()[i].SearchByKilometers = "";
                                    objPharmacyListdata.SearchByKilometers = "";
                                }
                            }
                            catch (Exception ex)
                            {
                                ex.ToString();
                            }

                            try
                            {
                                if (mypharmacydetailslist.ObjPharmacyDetailsList.ToList()[i].LocationName != null && mypharmacydetailslist.ObjPharmacyDetailsList.ToList()[i].LocationName != "")
                                {
                                    objPharmacyListdata.LocationName = mypharmacydetailslist.ObjPharmacyDetailsList[i].LocationName;
                                }
                                else
                                {
                                    mypharmacydetailslist.ObjPharmacyDetailsList.ToList()[i].LocationName = "";
                                    objPharmacyListdata.LocationName = "";
                                }
                            }
                            catch (Exception ex)
                            {
                                ex.ToString();
                            }

                            try
                            {
                                if (mypharmacydetailslist.ObjPharmacyDetailsList.ToList()[i].RefreshDateTime != null && mypharmacydetailslist.ObjPharmacyDetailsList.ToList()[i].RefreshDateTime != "")
                                {
                                    objPharmacyListdata.RefreshDateTime = mypharmacydetailslist.ObjPharmacyDetailsList.ToList()[i].RefreshDateTime.ToString();
                                }
                                else
                                {
                                    mypharmacydetailslist.ObjPharmacyDetailsList.ToList()[i].RefreshDateTime = "";
                                    objPharmacyListdata.RefreshDateTime = "";
                                }
                            }
                            catch (Exception ex)
                            {
                                ex.ToString();
                            }
                            try
                            {
                                // A zero PharmacyDistanceID stays zero on the row.
                                // GetPharmacydetailsrespondedFromDBbyID later skips the distance
                                // calculation for such rows.
                                if (mypharmacydetailslist.ObjPharmacyDetailsList.ToList()[i].PharmacyDistanceID != 0)
                                {
                                    objPharmacyListdata.PharmacyDistanceID = mypharmacydetailslist.ObjPharmacyDetailsList.ToList()[i].PharmacyDistanceID;
                                }
                                else
                                {
                                    mypharmacydetailslist.ObjPharmacyDetailsList.ToList()[i].PharmacyDistanceID = 0;
                                    objPharmacyListdata.PharmacyDistanceID = 0;
                                }
                            }
                            catch (Exception ex)
                            {
                                ex.ToString();
                            }
                            try
                            {
                                // The Base64 text built above is decoded back to bytes and stored
                                // with the "PharmacyProfilePic" argument, and the returned path
                                // goes on the row. An empty but non-null ThumbNailBytes array
                                // still gives a non-null ThumbNail. So this write runs for it even
                                // though bytes was cleared.
                                if (mypharmacydetailslist.ObjPharmacyDetailsList.ToList()[i].ThumbNail != null)
                                {
                                    String thumbpath = await PCLHsFileSystem.StoreThumbnailImagesFile_Bytes(Folder, Convert.FromBase64String(mypharmacydetailslist.ObjPharmacyDetailsList.ToList()[i].ThumbNail), "PharmacyProfilePic");
                                    objPharmacyListdata.PharmacyPhotolocalfilepath = thumbpath;
                                }
                                else
                                {
                                    objPharmacyListdata.PharmacyPhotolocalfilepath = "";
                                }
                            }
                            catch (Exception ex)
                            {
                                ex.ToString();
                            }
                            try
                            {

                                // Insert is tried first; if it throws for any reason, Update is
                                // called with the same row and result is left as it was. An
                                // exception from Update is not caught here, so it leaves the
                                // method and the remaining items are not processed.
                                ApiConstants._gbconnection.Insert(objPharmacyListdata);
                                result = true;
                            }
                            catch (Exception ex)
                            {
                                ApiConstants._gbconnection.Update(objPharmacyListdata);
                                ex.Message.ToString();
                            }

                        }
                    }
                }
                return result;
            
        }
        /// <summary>
        /// Works like InsertPharmacyListrespondedFromDB, but for offers. It uses one reused
        /// pharmacyofferdetails row, writes one thumbnail file per offer, and tries Insert with an
        /// Update fallback. It returns true after the first successful Insert and false for a null
        /// or empty list. Here the thumbnail bytes are written as they are, with no Base64 round
        /// trip.
        /// </summary>
        public async Task<bool> InsertrespondedPharmacyOffersListFromDB(PharmacyModel mypharmacyofferslist, IFolder Folder)
        {
            bool result = false;
            if (mypharmacyofferslist.ObjPharmacyOffersList != null)
            {
                if (mypharmacyofferslist.ObjPharmacyOffersList.Count > 0)
                {
                    // As with the pharmacy row, this object is reused across offers.
                    // OfferpicLocalFilepath keeps the previous offer's path when a file write
                    // throws.
                    pharmacyofferdetails objPharmacyOffersListdata = new pharmacyofferdetails();
                    for (int i = 0; i < mypharmacyofferslist.ObjPharmacyOffersList.Count; i++)
                    {
                        objPharmacyOffersListdata.PharmacyOfferID = mypharmacyofferslist.ObjPharmacyOffersList[i].PharmacyOfferID;
                        objPharmacyOffersListdata.PromoOfferName = mypharmacyofferslist.ObjPharmacyOffersList[i].PromoOfferName;
                        objPharmacyOffersListdata.PharmacyID = mypharmacyofferslist.ObjPharmacyOffersList[i].PharmacyID;
                        // An offer without a description is stored with a null Description.
                        objPharmacyOffersListdata.Description = mypharmacyofferslist.ObjPharmacyOffersList[i].Description?.ToString();
                        // StartDate goes through ToString while EndDate is copied directly.
                        // GetpharmacyofferdetailsFromDBbyID later parses both with
                        // Convert.ToDateTime, and if either cannot be parsed there, that whole
                        // read returns null.
                        objPharmacyOffersListdata.StartDate = mypharmacyofferslist.ObjPharmacyOffersList[i].StartDate.ToString();
                        objPharmacyOffersListdata.EndDate = mypharmacyofferslist.ObjPharmacyOffersList[i].EndDate;
                        objPharmacyOffersListdata.ImageName = mypharmacyofferslist.ObjPharmacyOffersList[i].ImageName;
                        objPharmacyOffersListdata.ThumbnailBytes = mypharmacyofferslist.ObjPharmacyOffersList[i].ThumbnailBytes;
                        objPharmacyOffersListdata.LargeImgBlobURL = mypharmacyofferslist.ObjPharmacyOffersList[i].LargeImgBlobURL;
                        objPharmacyOffersListdata.IsPublic = mypharmacyofferslist.ObjPharmacyOffersList[i].IsPublic;


                        try
                        {
                            // A null Status becomes an empty string on both the source offer and
                            // the row, so the row never keeps the previous offer's status through
                            // this branch.
                            if (mypharmacyofferslist.ObjPharmacyOffersList[i].Status != null)
                            {
                                objPharmacyOffersListdata.Status = mypharmacyofferslist.ObjPharmacyOffersList[i].Status;
                            }
                            else
                            {
                                mypharmacyofferslist.ObjPharmacyOffersList[i].Status = "";
                                objPharmacyOffersListdata.Status = mypharmacyofferslist.ObjPharmacyOffersList[i].Status;
                            }
                        }
                        catch (Exception ex)
                        {
                            ex.Message.ToString();
                        }
                        // When ThumbnailBytes is null, bytes is cleared.
                        if (mypharmacyofferslist.ObjPharmacyOffersList[i].ThumbnailBytes != null)
                        {
                            objPharmacyOffersListdata.bytes = mypharmacyofferslist.ObjPharmacyOffersList[i].ThumbnailBytes;
                        }
                        else
                        {
                            objPharmacyOffersListdata.bytes = null;
                        }
                        
                        try
                        {
                            // Unlike the pharmacy list, an empty but non-null ThumbnailBytes array
                            // keeps bytes set to that empty array and still goes to the file write
                            // with the "OfferPic" argument.
                            if (mypharmacyofferslist.ObjPharmacyOffersList.ToList()[i].ThumbnailBytes != null)
                            {
                                string thumbpath = await PCLHsFileSystem.StoreThumbnailImagesFile_Bytes(Folder, mypharmacyofferslist.ObjPharmacyOffersList[i].ThumbnailBytes, "OfferPic");
                                objPharmacyOffersListdata.OfferpicLocalFilepath = thumbpath;
                            }
                            else
                            {
                                objPharmacyOffersListdata.OfferpicLocalFilepath = "";
                            }
                        }
                        catch (Exception ex)
                        {
                            ex.ToString();
                        }

                        try
                        {
                            // Same Insert-then-Update pattern as the pharmacy list. Only a
                            // successful Insert sets result, and an exception from Update leaves
                            // the method.
                            ApiConstants._gbconnection.Insert(objPharmacyOffersListdata);
                            result = true;
                        }
                        catch (Exception ex)
                        {
                            ApiConstants._gbconnection.Update(objPharmacyOffersListdata);
                            ex.Message.ToString();
                        }


                    }
                }
               

            }
            return result;
        }

        /// <summary>
        /// Returns the stored offers of pharmacy i, highest PharmacyOfferID first. It returns null
        /// if the query or any date parse throws. The method contains no await, so it runs
        /// synchronously and hands back a completed task.
        /// </summary>
        public async Task<List<pharmacyofferdetails>> GetpharmacyofferdetailsFromDBbyID(int i)
        {

            List<pharmacyofferdetails> Objetbl;

            try
            {
                Objetbl = ApiConstants._gbconnection.Table<pharmacyofferdetails>().Where(x => x.PharmacyID == i).OrderByDescending(x => x.PharmacyOfferID).ToList();

                for (int ik = 0; ik < Objetbl.Count; ik++)
                {
                    // Only offers whose EndDate is later than the current local time get the four
                    // extra fields. Expired offers are still in the returned list, but this loop
                    // leaves those fields unset.
                    if (Convert.ToDateTime(Objetbl[ik].EndDate) > System.DateTime.Now)
                    {
                        Objetbl[ik].Model_Startdatetime = Convert.ToDateTime(Objetbl[ik].StartDate);
                        // This is the number of days from now until the start, and it is negative
                        // once the offer has begun. For example, an offer that started 36 hours
                        // ago gives about -1.5.
                        Objetbl[ik].RemainderDaysCalculation = (Convert.ToDateTime(Objetbl[ik].StartDate) - System.DateTime.Now).TotalDays;
                        Objetbl[ik].Model_Expireindatetime = Convert.ToDateTime(Objetbl[ik].EndDate);
                        // This is the number of minutes left until the end. An offer ending two
                        // hours from now gives about 120, and the value is always positive here
                        // because of the EndDate check above.
                        Objetbl[ik].ExpireinCalculation = (Convert.ToDateTime(Objetbl[ik].EndDate) - System.DateTime.Now).TotalMinutes;
                    }



                }
            }
            catch (Exception ex)
            {

                ex.Message.ToString();
                Objetbl = null;

            }

            return Objetbl;
        }
        /// <summary>
        /// Returns the stored responded rows for pharmacy i, or null if the query throws. Like the
        /// offer read, it has no await and runs synchronously.
        /// </summary>
        public async Task<List<Pharmacydetailsresponded>> GetPharmacydetailsrespondedFromDBbyID(int i)
        {
           

            List<Pharmacydetailsresponded> Objetbl;
            try
            {
                Objetbl = ApiConstants._gbconnection.Table<Pharmacydetailsresponded>().Where(x => x.PharmacyID == i).ToList();

                for (int ik = 0; ik < Objetbl.Count; ik++)
                {
                    try
                    {
                        // A coordinate of exactly zero counts as not set, as does a zero
                        // PharmacyDistanceID. Distance is computed only when Latitude, Longitude
                        // and PharmacyDistanceID are all non-zero; other rows keep Distance as the
                        // query returned it.
                        if (Objetbl[ik].Latitude != 0)
                        {
                            if (Objetbl[ik].Longitude != 0 && Objetbl[ik].PharmacyDistanceID != 0)
                            {
                                // The reference point, ApiConstants.Latitude and Longitude, is
                                // passed first and the row's coordinates second. An exception for
                                // one row is swallowed, so the remaining rows are still processed
                                // and the list is still returned.
                                Objetbl[ik].Distance = DistanceAlgos.distance(ApiConstants.Latitude, ApiConstants.Longitude, Objetbl[ik].Latitude, Objetbl[ik].Longitude);

                            }
                        }
                    }
                    catch (Exception ex) { ex.Message.ToString(); }
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
                Objetbl = null;
            }



            return Objetbl;
        }
        /// <summary>
        /// Returns every stored request history row without filtering or ordering, or null if the
        /// read throws.
        /// </summary>
        public async Task<List<localpharmmedreqhistory>> getMypharmmedreqhistoryFromDB()
        {
            try
            {
                var get = ApiConstants._gbconnection.Table<localpharmmedreqhistory>().ToList();

                return get;
            }
            catch (Exception ex)
            {
                ex.Message.ToString();

            }
            return null;
        }
        /// <summary>
        /// Returns the open requests from GetMyPharMedrequsetFromDB. ToList never yields null, so
        /// this method returns null only when the query throws.
        /// </summary>
        public async Task<List<localpharmmedreqhistory>> getMyreqhistoryFromDB()
        {
            try
            {


                var result = GetMyPharMedrequsetFromDB();

                if (result != null)
                {
                   return result;
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }

            return null;

        }
        /// <summary>
        /// Lists the requests whose Status is none of the seven values named in the query, highest
        /// MedicineRequestID first. The match is on exact text, so a status stored with any other
        /// spelling is not excluded. This method is static and synchronous and catches nothing;
        /// getMyreqhistoryFromDB catches for it.
        /// </summary>
        public static List<localpharmmedreqhistory> GetMyPharMedrequsetFromDB()
        {
            List<localpharmmedreqhistory> objdata = new List<localpharmmedreqhistory>();
            return ApiConstants._gbconnection.Table<localpharmmedreqhistory>().Where(x => x.Status != "Order Archieved" && x.Status != "Order UnDelivered" && x.Status != "Order Confirmed" && x.Status != "Delivery Initiated" && x.Status != "Out For Delivery" && x.Status != "Order Delivered" && x.Status != "Medicine Received").OrderByDescending(x => x.MedicineRequestID).ToList();

        }
        /// <summary>
        /// Returns the stored delivered orders, or null if the read throws. It starts from an
        /// empty list, so a table with no such rows gives an empty list rather than null.
        /// </summary>
        public async Task<List<localpharmmedreqhistory>> getMyOrderidFromDB()
        {
            List<localpharmmedreqhistory> myOrderidlist = new List<localpharmmedreqhistory>();
            try
            {
                // Only rows whose Status is exactly "Order Delivered" are returned.
                // GetMyPharMedrequsetFromDB leaves that status out, so no row appears in both
                // lists.
                myOrderidlist = ApiConstants._gbconnection.Table<localpharmmedreqhistory>().Where(x => x.Status == "Order Delivered").ToList();
            }
            catch (Exception ex)
            {

                ex.Message.ToString();
                myOrderidlist = null;

            }
            return myOrderidlist;
        }
    }
}
