/*
 * Reads and writes the local SQLite tables behind pharmacy comparison, offers and favourites, all
 * through the shared ApiConstants._gbconnection. Readers either run a parameterized query or load
 * a whole table and filter it in memory, and most of them catch exceptions and return a fallback
 * instead: a default text, or null for lists. Expiry is checked either in SQL against SQLite's
 * local time or in C# against DateTime.UtcNow. Writers copy each model entry field by field into
 * one reused table object, try Insert, fall back to Update when Insert throws, and return true
 * once any Insert succeeded. Offer writers first save thumbnail bytes to storage and keep the
 * returned path on the row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using PCLStorage;
using CynoRex.Models.WebApiModelAsync;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.Tables;

namespace CynoRex.Services.DataBase.DBServices
{
   
    public partial class PharmacyDBServices : IPharmacyDBServices
    {
        #region GetDeliverytoFromDB

        /// <summary>
        /// Returns the delivery address of the newest offered-pharmacy row for the request whose
        /// refuse window has not yet passed, or "New Location" when there is none.
        /// </summary>
        public async Task<String> GetDeliverytoFromDB(int orderReqId)
        {
            // Default kept when the query returns no rows, so an empty result and a blank address
            // give the same text.
            String deliveryto = "New Location";
            try
            {
                // Only rows whose RefuseNotificationTimespan is later than SQLite's current local
                // time qualify, and the descending sort puts the highest OrderResponseID first;
                // e.g. live responses 5 and 7 make list[0] response 7.
                var list = ApiConstants._gbconnection.Query<offeredpharmacy>("Select * from offeredpharmacy where RefuseNotificationTimespan > datetime('now','localtime') and OrderRequestID = ? order by OrderResponseID desc ", orderReqId);

                if (list != null)
                {
                    var cnt = list.Count;
                    if (cnt > 0)
                    {
                        deliveryto = list[0].DeliveryAddress;
                        // A null, empty or whitespace-only address is replaced, so callers never
                        // get blank text; e.g. "   " trims to length 0 and becomes "New Location".
                        if (deliveryto == null || deliveryto.Trim().Length==0)
                            deliveryto = "New Location";                                                            
                    }
                }
            }
            catch (Exception)
            {

                // Any query or mapping failure returns the same default as "no rows", so the
                // caller cannot tell the two apart.
                return "New Location";
            }

            return deliveryto;
        }

        #endregion

        #region GetSInstructionsFromDB

        /// <summary>
        /// Same selection as GetDeliverytoFromDB, the newest live response first, but returns its
        /// Instructions, with "None" as the default.
        /// </summary>
        public async Task<String> GetSInstructionsFromDB(int orderReqId)
        {
            String instructions = "None";
            try
            {
                var list = ApiConstants._gbconnection.Query<offeredpharmacy>("Select * from offeredpharmacy where RefuseNotificationTimespan > datetime('now','localtime') and OrderRequestID = ? order by OrderResponseID desc ", orderReqId);

                if (list != null)
                {
                    var cnt = list.Count;
                    if (cnt > 0)
                    {
                        // Null or whitespace-only instructions fall back to "None", matching the
                        // no-row and failure results.
                        instructions = list[0].Instructions;
                        if (instructions == null || instructions.Trim().Length == 0)
                            instructions = "None";                                                            
                    }
                }
            }
            catch (Exception)
            {

                return "None";
            }

            return instructions;
        }

        #endregion

        #region GetPharmacydetailsListFromDBbyID

        /// <summary>
        /// Returns every pharmacydetails row for the given MedicineRequestID, with no expiry
        /// filter; an empty list means no rows and null means the query threw.
        /// </summary>
        public async Task<List<pharmacydetails>> GetPharmacydetailsListFromDBbyID(int i)
        {
            try
            {
                var list =
                    ApiConstants._gbconnection.Query<pharmacydetails>(
                        "Select * from pharmacydetails where MedicineRequestID = ?", i);
                return list;
            }
            catch (Exception e)
            {
                // The exception is discarded, so null is the only sign of failure to callers.
                return null;
            }
        }
        #endregion

        #region GetPharmacyOffersdetailsListFromDBbyID

        /// <summary>
        /// Returns the offer rows for one MedicineResponseID whose EndDate has not passed, using
        /// DateTime.UtcNow as the current time.
        /// </summary>
        public async Task<List<pharmacyofferdetails>> GetPharmacyOffersdetailsListFromDBbyID(int i)
        {
            try
            {
                var list =
                    ApiConstants._gbconnection.Query<pharmacyofferdetails>(
                        "Select * from pharmacyofferdetails Where MedicineResponseID = ?", i);


                // The expiry check runs in memory after the query; a null EndDate converts to
                // DateTime.MinValue and is dropped, while an unparsable one throws and makes the
                // method return null.
                var finallist= list.Where(p => Convert.ToDateTime(p.EndDate) >= DateTime.UtcNow).ToList();
                 return finallist;
            }
            catch (Exception e)
            {
                return null;
            }
        }
        #endregion

        #region GetPharmacyOffersdetailsViewFromDBbyID

        /// <summary>
        /// Gives the same rows as GetPharmacyOffersdetailsListFromDBbyID, but loads the whole offer
        /// table and removes expired entries in memory.
        /// </summary>
        public async Task<List<pharmacyofferdetails>> GetPharmacyOffersdetailsViewFromDBbyID(int i)
        {
            try
            {
                // Table<T>().ToList() reads every row of the table before FindAll narrows it, so
                // the cost grows with the whole table, not with one response.
                var tempList= ApiConstants._gbconnection.Table<pharmacyofferdetails>().ToList().FindAll(p => p.MedicineResponseID == i);
                // Collects entries whose EndDate is before DateTime.UtcNow; e.g. an EndDate one
                // hour in the past lands here and is removed below.
                var deleteList=tempList.Where(p => Convert.ToDateTime(p.EndDate) < DateTime.UtcNow).ToList();
                // deleteList holds the same object references taken from tempList, so Contains
                // finds each one and RemoveAll keeps only the unexpired offers.
                tempList.RemoveAll(item => deleteList.Contains(item));
                return tempList;
            }
            catch (Exception e)
            {
                return null;
            }
        }
        #endregion

        #region GetPharmacyOffersdetailsListFromDB

        /// <summary>
        /// Returns unexpired offers across all responses, filtered in SQL against SQLite's local
        /// time rather than UtcNow as the by-ID readers do.
        /// </summary>
        public async Task<List<pharmacyofferdetails>> GetPharmacyOffersdetailsListFromDB()
        {
            try
            {
                // EndDate is compared in SQL with SQLite's local time, so the filter runs in the
                // database, not in memory.
                var list = ApiConstants._gbconnection.Query<pharmacyofferdetails>("select *  from pharmacyofferdetails where EndDate >= datetime('now','localtime')");
                if (list != null)
                {
                    return list.ToList();
                }
            }
            catch (Exception e)
            {

                return null;
            }
            // Reached only when the query returns null without throwing, so callers must treat
            // null as "nothing loaded".
            return null;
        }
        #endregion

        #region InsertPharmacyDetailsforCompare
        /// <summary>
        /// Inserting Pharmacy Details
        /// </summary>
        public async Task<bool> InsertPharmacyDetailsforCompare(PharmacyResponsesDetailsModel ComparePharmacyList, IFolder FolderPath = null)
        {
            // Becomes true as soon as one row is newly inserted in either list; rows that go
            // through Update leave it unchanged.
            bool bBIsDataStored = false;
            // A null or empty details list skips straight to the offers; a null
            // ComparePharmacyList itself throws here, since it is not checked.
            if (ComparePharmacyList.ObjCompareResponsePharmacyDetailsList != null && ComparePharmacyList.ObjCompareResponsePharmacyDetailsList.Count > 0)
            {
                // One instance is reused for every entry; each pass assigns all copied fields
                // before Insert, so no value carries over from the previous entry.
                comparepharmacydetails objcomparepharmacy = new comparepharmacydetails();
                for (int i = 0; i < ComparePharmacyList.ObjCompareResponsePharmacyDetailsList.Count; i++)
                {
                    // Copies each field of the response entry onto the comparepharmacydetails row;
                    // a field added to the table must also be set here and in the static copy
                    // below.
                    objcomparepharmacy.MedicineResponseID = ComparePharmacyList.ObjCompareResponsePharmacyDetailsList[i].MedicineResponseID;
                    objcomparepharmacy.MedicineRequestID = ComparePharmacyList.ObjCompareResponsePharmacyDetailsList[i].MedicineRequestID;
                    objcomparepharmacy.PharmacyID = ComparePharmacyList.ObjCompareResponsePharmacyDetailsList[i].PharmacyID;
                    objcomparepharmacy.PharmacyName = ComparePharmacyList.ObjCompareResponsePharmacyDetailsList[i].PharmacyName;
                    objcomparepharmacy.Rating = ComparePharmacyList.ObjCompareResponsePharmacyDetailsList[i].Rating;
                    objcomparepharmacy.Availability = ComparePharmacyList.ObjCompareResponsePharmacyDetailsList[i].Availability;
                    objcomparepharmacy.TotalPrice = ComparePharmacyList.ObjCompareResponsePharmacyDetailsList[i].TotalPrice;
                    objcomparepharmacy.Discount = ComparePharmacyList.ObjCompareResponsePharmacyDetailsList[i].Discount;
                    objcomparepharmacy.DiscountValue = ComparePharmacyList.ObjCompareResponsePharmacyDetailsList[i].DiscountValue;
                    objcomparepharmacy.DeliveryTill = ComparePharmacyList.ObjCompareResponsePharmacyDetailsList[i].DeliveryTill;
                    objcomparepharmacy.PromoOffersCount = ComparePharmacyList.ObjCompareResponsePharmacyDetailsList[i].PromoOffersCount;
                    objcomparepharmacy.LanguageType = ComparePharmacyList.ObjCompareResponsePharmacyDetailsList[i].LanguageType;
                    objcomparepharmacy.RefreshDateTime = ComparePharmacyList.ObjCompareResponsePharmacyDetailsList[i].RefreshDateTime;
                    objcomparepharmacy.AdditionalDiscount = ComparePharmacyList.ObjCompareResponsePharmacyDetailsList[i].AdditionalDiscount;
                    objcomparepharmacy.AdditionalDiscountValue = ComparePharmacyList.ObjCompareResponsePharmacyDetailsList[i].AdditionalDiscountValue;
                    objcomparepharmacy.Remarks = ComparePharmacyList.ObjCompareResponsePharmacyDetailsList[i].Remarks;
                    // Insert is tried first; if it throws, for example because a row with the same
                    // key already exists, the row is written with Update instead.
                    try
                    {

                        ApiConstants._gbconnection.Insert(objcomparepharmacy);
                        bBIsDataStored = true;
                    }
                    catch (Exception ex)
                    {
                        // An exception from Update is not caught, so it leaves the loop and the
                        // method, and later entries are not written.
                        ApiConstants._gbconnection.Update(objcomparepharmacy);
                        ex.Message.ToString();
                    }
                }
            }
            // Offers are handled after the pharmacy rows and independently: an empty details list
            // does not stop offers from being stored.
            if (ComparePharmacyList.ObjCompareResponsePharmacyOffersList != null && ComparePharmacyList.ObjCompareResponsePharmacyOffersList.Count > 0)
            {
                // As above, one offer object is reused; offerphotofilepath is set on every path
                // through the try below, so it never keeps an earlier entry's image.
                var objcompareforpharmacyoffers = new comparerespondedpharmacyofferdetails();
                for (int i = 0; i < ComparePharmacyList.ObjCompareResponsePharmacyOffersList.Count; i++)
                {
                    objcompareforpharmacyoffers.MedicineResponcePromoOffersID = ComparePharmacyList.ObjCompareResponsePharmacyOffersList[i].MedicineResponcePromoOffersID;
                    objcompareforpharmacyoffers.MedicineResponseID = ComparePharmacyList.ObjCompareResponsePharmacyOffersList[i].MedicineResponseID;
                    objcompareforpharmacyoffers.PharmacyID = ComparePharmacyList.ObjCompareResponsePharmacyOffersList[i].PharmacyID;
                    objcompareforpharmacyoffers.PharmacyOfferID = ComparePharmacyList.ObjCompareResponsePharmacyOffersList[i].PharmacyOfferID;
                    objcompareforpharmacyoffers.Description = ComparePharmacyList.ObjCompareResponsePharmacyOffersList[i].Description;
                    objcompareforpharmacyoffers.PromoOfferName = ComparePharmacyList.ObjCompareResponsePharmacyOffersList[i].PromoOfferName;
                    objcompareforpharmacyoffers.StartDate = ComparePharmacyList.ObjCompareResponsePharmacyOffersList[i].StartDate;
                    objcompareforpharmacyoffers.EndDate = ComparePharmacyList.ObjCompareResponsePharmacyOffersList[i].EndDate;
                    objcompareforpharmacyoffers.ImageName = ComparePharmacyList.ObjCompareResponsePharmacyOffersList[i].ImageName;
                    objcompareforpharmacyoffers.ImageName = ComparePharmacyList.ObjCompareResponsePharmacyOffersList[i].ImageName;
                    try
                    {
                        // Only non-null thumbnail bytes are written to disk; the
                        // "CompareResponseOffer" argument is passed to the storage helper along
                        // with FolderPath.
                        if (ComparePharmacyList.ObjCompareResponsePharmacyOffersList[i].ThumbnailBytes != null)
                        {
                            // The helper's returned path becomes the row's image location, so the
                            // row points at the file saved for this offer.
                            var filepaths = await PCLHsFileSystem.StoreThumbnailImagesFile_Bytes(FolderPath, ComparePharmacyList.ObjCompareResponsePharmacyOffersList[i].ThumbnailBytes, "CompareResponseOffer");
                            objcompareforpharmacyoffers.offerphotofilepath = filepaths;

                        }
                        else
                        {
                            // With no thumbnail bytes, the row gets the "res:promo_add_icon"
                            // marker instead of a file path.
                            objcompareforpharmacyoffers.offerphotofilepath = "res:promo_add_icon";

                        }
                    }
                    catch (Exception ex)
                    {
                        ex.ToString();
                        // If storing the image throws, the offer is still saved, carrying the same
                        // marker as an offer without a thumbnail.
                        objcompareforpharmacyoffers.offerphotofilepath = "res:promo_add_icon";
                    }


                    // Same insert-then-update pattern as the pharmacy rows, applied per offer.
                    try
                    {

                        ApiConstants._gbconnection.Insert(objcompareforpharmacyoffers);
                        bBIsDataStored = true;
                    }
                    catch (Exception ex)
                    {
                        // As with the pharmacy rows, an exception thrown here propagates to the
                        // caller.
                        ApiConstants._gbconnection.Update(objcompareforpharmacyoffers);
                        ex.Message.ToString();
                    }
                }


            }
            // False means no Insert succeeded, which covers both empty input and input whose every
            // row was updated rather than inserted.
            return bBIsDataStored;
        }


        /// <summary>
        /// Static twin of InsertPharmacyDetailsforCompare with the same checks, the same field set
        /// (assigned in a different order), the same image handling and the same return rule,
        /// callable without a service instance.
        /// </summary>
        public static async Task<bool> InsertPharmacyDetailsforCompare_Static(PharmacyResponsesDetailsModel ComparePharmacyList, IFolder FolderPath = null)
        {
            bool bBIsDataStored = false;
            // A null or empty details list skips to the offers, exactly as in the instance method.
            if (ComparePharmacyList.ObjCompareResponsePharmacyDetailsList != null && ComparePharmacyList.ObjCompareResponsePharmacyDetailsList.Count > 0)
            {
                // A single reused row object again; every copied field is reassigned each pass
                // before the write.
                comparepharmacydetails objcomparepharmacy = new comparepharmacydetails();
                for (int i = 0; i < ComparePharmacyList.ObjCompareResponsePharmacyDetailsList.Count; i++)
                {
                    objcomparepharmacy.MedicineResponseID = ComparePharmacyList.ObjCompareResponsePharmacyDetailsList[i].MedicineResponseID;
                    objcomparepharmacy.MedicineRequestID = ComparePharmacyList.ObjCompareResponsePharmacyDetailsList[i].MedicineRequestID;
                    objcomparepharmacy.PharmacyID = ComparePharmacyList.ObjCompareResponsePharmacyDetailsList[i].PharmacyID;
                    objcomparepharmacy.PharmacyName = ComparePharmacyList.ObjCompareResponsePharmacyDetailsList[i].PharmacyName;
                    objcomparepharmacy.Rating = ComparePharmacyList.ObjCompareResponsePharmacyDetailsList[i].Rating;
                    objcomparepharmacy.Availability = ComparePharmacyList.ObjCompareResponsePharmacyDetailsList[i].Availability;
                    objcomparepharmacy.TotalPrice = ComparePharmacyList.ObjCompareResponsePharmacyDetailsList[i].TotalPrice;
                    objcomparepharmacy.Discount = ComparePharmacyList.ObjCompareResponsePharmacyDetailsList[i].Discount;
                    objcomparepharmacy.DiscountValue = ComparePharmacyList.ObjCompareResponsePharmacyDetailsList[i].DiscountValue;
                    objcomparepharmacy.AdditionalDiscount = ComparePharmacyList.ObjCompareResponsePharmacyDetailsList[i].AdditionalDiscount;
                    objcomparepharmacy.AdditionalDiscountValue = ComparePharmacyList.ObjCompareResponsePharmacyDetailsList[i].AdditionalDiscountValue;
                    objcomparepharmacy.Remarks = ComparePharmacyList.ObjCompareResponsePharmacyDetailsList[i].Remarks;
                    objcomparepharmacy.DeliveryTill = ComparePharmacyList.ObjCompareResponsePharmacyDetailsList[i].DeliveryTill;
                    objcomparepharmacy.PromoOffersCount = ComparePharmacyList.ObjCompareResponsePharmacyDetailsList[i].PromoOffersCount;
                    objcomparepharmacy.LanguageType = ComparePharmacyList.ObjCompareResponsePharmacyDetailsList[i].LanguageType;
                    objcomparepharmacy.RefreshDateTime = ComparePharmacyList.ObjCompareResponsePharmacyDetailsList[i].RefreshDateTime;
                    try
                    {

                        ApiConstants._gbconnection.Insert(objcomparepharmacy);
                        bBIsDataStored = true;
                    }
                    catch (Exception ex)
                    {
                        // Falls back to Update when Insert throws; an Update failure propagates
                        // and stops the remaining rows.
                        ApiConstants._gbconnection.Update(objcomparepharmacy);
                        ex.Message.ToString();
                    }
                }
            }
            if (ComparePharmacyList.ObjCompareResponsePharmacyOffersList != null && ComparePharmacyList.ObjCompareResponsePharmacyOffersList.Count > 0)
            {
                var objcompareforpharmacyoffers = new comparerespondedpharmacyofferdetails();
                for (int i = 0; i < ComparePharmacyList.ObjCompareResponsePharmacyOffersList.Count; i++)
                {
                    objcompareforpharmacyoffers.MedicineResponcePromoOffersID = ComparePharmacyList.ObjCompareResponsePharmacyOffersList[i].MedicineResponcePromoOffersID;
                    objcompareforpharmacyoffers.MedicineResponseID = ComparePharmacyList.ObjCompareResponsePharmacyOffersList[i].MedicineResponseID;
                    objcompareforpharmacyoffers.PharmacyID = ComparePharmacyList.ObjCompareResponsePharmacyOffersList[i].PharmacyID;
                    objcompareforpharmacyoffers.PharmacyOfferID = ComparePharmacyList.ObjCompareResponsePharmacyOffersList[i].PharmacyOfferID;
                    objcompareforpharmacyoffers.Description = ComparePharmacyList.ObjCompareResponsePharmacyOffersList[i].Description;
                    objcompareforpharmacyoffers.PromoOfferName = ComparePharmacyList.ObjCompareResponsePharmacyOffersList[i].PromoOfferName;
                    objcompareforpharmacyoffers.StartDate = ComparePharmacyList.ObjCompareResponsePharmacyOffersList[i].StartDate;
                    objcompareforpharmacyoffers.EndDate = ComparePharmacyList.ObjCompareResponsePharmacyOffersList[i].EndDate;
                    objcompareforpharmacyoffers.ImageName = ComparePharmacyList.ObjCompareResponsePharmacyOffersList[i].ImageName;
                    objcompareforpharmacyoffers.ImageName = ComparePharmacyList.ObjCompareResponsePharmacyOffersList[i].ImageName;
                    try
                    {
                        // Thumbnail bytes, when present, are stored through the same helper and
                        // folder argument as the instance method.
                        if (ComparePharmacyList.ObjCompareResponsePharmacyOffersList[i].ThumbnailBytes != null)
                        {
                            var filepaths = await PCLHsFileSystem.StoreThumbnailImagesFile_Bytes(FolderPath, ComparePharmacyList.ObjCompareResponsePharmacyOffersList[i].ThumbnailBytes, "CompareResponseOffer");
                            objcompareforpharmacyoffers.offerphotofilepath = filepaths;

                        }
                        else
                        {
                            objcompareforpharmacyoffers.offerphotofilepath = "res:promo_add_icon";

                        }
                    }
                    catch (Exception ex)
                    {
                        ex.ToString();
                        objcompareforpharmacyoffers.offerphotofilepath = "res:promo_add_icon";
                    }


                    try
                    {

                        ApiConstants._gbconnection.Insert(objcompareforpharmacyoffers);
                        bBIsDataStored = true;
                    }
                    catch (Exception ex)
                    {
                        ApiConstants._gbconnection.Update(objcompareforpharmacyoffers);
                        ex.Message.ToString();
                    }
                }


            }
            // True only when at least one Insert succeeded across both lists.
            return bBIsDataStored;
        }
        #endregion

        #region GetcomparepharmacydetailsFromDBbyID

        /// <summary>
        /// To get Compare Response Pharmacy List 
        /// </summary>
        public async Task<List<comparepharmacydetails>> GetcomparepharmacydetailsFromDBbyID(int i)
        {
            try
            {

                // Loads the whole comparepharmacydetails table, then keeps rows with the given
                // MedicineResponseID; null is returned if reading the table throws.
                return ApiConstants._gbconnection.Table<comparepharmacydetails>().ToList().Where(p => p.MedicineResponseID == i).ToList();
            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// To get Compare Response Pharmacy List 
        /// </summary>
        public async Task<List<comparepharmacydetails>> GetcomparepharmacydetailsFromDB()
        {
            List<comparepharmacydetails> list = new List<comparepharmacydetails>();
            // Returns every compare row with no filter; unlike the by-ID reader it has no
            // try/catch, so a database error reaches the caller.
            return ApiConstants._gbconnection.Table<comparepharmacydetails>().ToList();
        }

        #endregion

        #region GetcompareofferdetailsFromDBbyID

        /// <summary>
        /// Getting Compare OFfers Details from DB
        /// </summary>
        public async Task<List<comparerespondedpharmacyofferdetails>> GetcompareofferdetailsFromDBbyID(int i)
        {
            try
            {

                // Loads all compared offers and keeps those for one MedicineResponseID, with no
                // EndDate filter, so expired offers are included.
                return ApiConstants._gbconnection.Table<comparerespondedpharmacyofferdetails>().ToList().Where(p => p.MedicineResponseID == i).ToList();
            }
            catch (Exception e)
            {
                return null;
            }
        }
        #endregion


        /// <summary>
        /// Saves the favourites list into the myfavourites table using the same insert-then-update
        /// pattern, returning true once any Insert succeeded.
        /// </summary>
        public async Task<bool> InsertMyFavouritesListFromDB(FavouritesModel myFavouritesModellist)
        {
            bool bIsInserted = false;
            // A null or empty list returns false with no writes.
            if (myFavouritesModellist.ObjFavouritesList != null && myFavouritesModellist.ObjFavouritesList.Count > 0)
            {
                // One object is reused for every entry; each field, IsVisible included, is
                // reassigned on every pass.
                var myfavouries = new myfavourites();
                for (int i = 0; i < myFavouritesModellist.ObjFavouritesList.Count; i++)
                {
                    myfavouries.FavouritesID = myFavouritesModellist.ObjFavouritesList[i].FavouritesID;
                    myfavouries.UserID = myFavouritesModellist.ObjFavouritesList[i].UserID;
                    // AddressTypeID goes through its text form into an int; a value whose text is
                    // not a valid integer throws FormatException here, outside the try.
                    myfavouries.AddressTypeID = Convert.ToInt32(myFavouritesModellist.ObjFavouritesList[i].AddressTypeID.ToString());
                    myfavouries.AddressTypeName = myFavouritesModellist.ObjFavouritesList[i].AddressTypeName.ToString();
                    myfavouries.GooglePlaceID = myFavouritesModellist.ObjFavouritesList[i].GooglePlaceID;
                    myfavouries.NewAddressName = myFavouritesModellist.ObjFavouritesList[i].OtherAddress.ToString();
                    myfavouries.Address = myFavouritesModellist.ObjFavouritesList[i].Address.ToString();
                    myfavouries.AddressName = myFavouritesModellist.ObjFavouritesList[i].AddressName.ToString();
                    myfavouries.RefreshDatetime = myFavouritesModellist.ObjFavouritesList[i].RefreshDatetime;
                    // CompleteAddress joins Address and AddressName with one space; e.g. "A" and
                    // "B" give "A B".
                    myfavouries.CompleteAddress = myFavouritesModellist.ObjFavouritesList[i].Address + " " + myFavouritesModellist.ObjFavouritesList[i].AddressName;
                    // Entries with AddressTypeID 3 are stored hidden and all other types visible.
                    if (myfavouries.AddressTypeID == 3)
                    {
                        myfavouries.IsVisible = false;
                    }
                    else
                    {
                        myfavouries.IsVisible = true;
                    }
                    // Insert first, then Update when Insert throws, as in the compare writers.
                    try
                    {

                        ApiConstants._gbconnection.Insert(myfavouries);
                        bIsInserted = true;
                    }
                    catch (Exception e)
                    {
                        // An exception from Update is not caught, so it ends the loop and
                        // propagates to the caller.
                        ApiConstants._gbconnection.Update(myfavouries);
                        e.Message.ToString();
                    }

                }

            }
            // Stays false when every entry was updated rather than inserted.
            return bIsInserted;
        }

        #region getMyfavouritesDetailsFromDB

        /// <summary>
        /// To get MyFavourites List 
        /// </summary>
        public async Task<List<myfavourites>> getMyfavouritesDetailsFromDB()
        {
            List<myfavourites> list = new List<myfavourites>();
            // Returns all stored favourites with no filter or error handling, so a database
            // exception reaches the caller.
            return ApiConstants._gbconnection.Table<myfavourites>().ToList();
        }

        /// <summary>
        /// Static form of getMyfavouritesDetailsFromDB that reads the same whole table
        /// synchronously, with no task wrapper.
        /// </summary>
        public static List<myfavourites> getstaticfavouritesDetailsFromDB()
        {
            List<myfavourites> list = new List<myfavourites>();
            // Reads the full myfavourites table through the shared connection, with the same
            // unhandled-exception behaviour as the async version.
            return ApiConstants._gbconnection.Table<myfavourites>().ToList();
        }
        #endregion
    }
}
