/*
 * Moves medicine delivery data between server models and the local SQLite tables, and reads it
 * back for the delivery, invoice, feedback and order-history screens. The insert methods walk a
 * model's list and copy each item's fields into a table row. Where an item carries a thumbnail,
 * they store it through PCLHsFileSystem in a named folder under the given IFolder and keep the
 * returned path on the row. They then write the row with Insert, and some fall back to Update or
 * to a second Insert when that fails. The read methods filter one table by an ID or by fixed
 * status text, using sqlite-net table queries or raw SELECT statements, and several have static
 * twins that run the same query without an instance. The status text stored at insert time is the
 * same text the status queries later match, and the shared connection must already be set before
 * any method is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SQLite;
using PCLStorage;
using System.Linq.Expressions;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Models.WebApiModelAsync;

namespace CynoRex.Services.DataBase.DBServices
{
    /// <summary>
    /// Local-database store for the medicine delivery screens. Every method reads or writes through
    /// the shared connection ApiConstants._gbconnection and returns as soon as that work is done.
    /// </summary>
    public class MedicineDeliveryDBServices : IMedicineDeliveryDBServices
    {
        /// <summary>
        /// Copies each delivery order from the server model into the local order-details table. The
        /// result is false only when the list is null or empty. Otherwise it is true once any row
        /// is written, whether by Insert or by the Update fallback.
        /// </summary>
        public async Task<bool> InsertMedicineDeliveryDetailsAsync(MedicineDeliveryModel objMedicineDeliveryModelList, PCLStorage.IFolder folderpath)
        {
            bool result = false;
            // The model itself is dereferenced at once, so a null model throws
            // NullReferenceException instead of returning false. Only its list may be null or
            // empty.
            if (objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList != null && objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList.Count > 0)
            {
                // One row object is created before the loop, and its fields are overwritten for
                // each order before it is inserted.
                var PharmaDeliveryOrderResponse = new mrmedicinedeliveryorderdetails();
                // Every field below is read through the same index i. Several source items are
                // also written back in place (CountryCode, discounts, distance, coordinates,
                // location), so the caller's model comes out of this method altered.
                for (int i = 0; i < objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList.Count; i++)
                {
                    // Plain field copies follow. IDs, names, dates and remarks are stored exactly
                    // as the server sent them, with no trimming or conversion, down to the money
                    // fields further on.
                    PharmaDeliveryOrderResponse.OrderID = objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].OrderID;
                    PharmaDeliveryOrderResponse.ResponseID = objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].ResponseID;
                    PharmaDeliveryOrderResponse.PharmacyId = objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].PharmacyId;
                    PharmaDeliveryOrderResponse.PharmacyName = objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].PharmacyName;
                    PharmaDeliveryOrderResponse.MedicinePrescriptionID = objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].MedicinePrescriptionID;
                    PharmaDeliveryOrderResponse.UserID = objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].UserID;
                    PharmaDeliveryOrderResponse.Status = objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].Status;
                    PharmaDeliveryOrderResponse.TotalAmountOrdered = objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].TotalAmountOrdered;
                    PharmaDeliveryOrderResponse.TotalAmountSold = objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].TotalAmountSold;
                    PharmaDeliveryOrderResponse.UserConfirmedPrice = objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].UserConfirmedPrice;
                    PharmaDeliveryOrderResponse.InitiateDeliveryDateTime = objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].InitiateDeliveryDateTime;
                    PharmaDeliveryOrderResponse.InitiateDeliveryRemarks = objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].InitiateDeliveryRemarks;
                    PharmaDeliveryOrderResponse.ConfirmOrderDateTime = objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].ConfirmOrderDateTime;
                    PharmaDeliveryOrderResponse.ConfirmOrderRemarks = objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].ConfirmOrderRemarks;
                    PharmaDeliveryOrderResponse.DeliveryLatitude = objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].DeliveryLatitude;
                    PharmaDeliveryOrderResponse.DeliveryLongitude = objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].DeliveryLongitude;
                    PharmaDeliveryOrderResponse.GooglePlaceID = objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].GooglePlaceID;
                    PharmaDeliveryOrderResponse.ReceivedDateTime = objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].ReceivedDateTime;
                    PharmaDeliveryOrderResponse.LanguageType = objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].LanguageType;
                    PharmaDeliveryOrderResponse.RefreshDateTime = objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].RefreshDateTime;
                    PharmaDeliveryOrderResponse.PharmacyOrderTotal = objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].PharmacyOrderTotal;
                    PharmaDeliveryOrderResponse.GrandTotalPrice = objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].GrandTotalPrice;
                    PharmaDeliveryOrderResponse.DeliveryPersonID = objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].DeliveryPersonID;
                    PharmaDeliveryOrderResponse.DeliveryPersonName = objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].DeliveryPersonName;
                    PharmaDeliveryOrderResponse.DeliveryPersonPhNum = objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].DeliveryPersonPhNum;
                    PharmaDeliveryOrderResponse.DeliveryTimeID = objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].DeliveryTimeID;
                    PharmaDeliveryOrderResponse.DeliveryTime = objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].DeliveryTime;
                    PharmaDeliveryOrderResponse.DeliveryTo = objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].DeliveryTo;
                    PharmaDeliveryOrderResponse.ContactName = objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].ContactName;
                    PharmaDeliveryOrderResponse.Locality = objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].Locality;
                    PharmaDeliveryOrderResponse.Address = objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].Address;
                    PharmaDeliveryOrderResponse.MedicineDiscount = objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].MedicineDiscount;
                    PharmaDeliveryOrderResponse.NonMedicineDiscount = objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].NonMedicineDiscount;
                    PharmaDeliveryOrderResponse.Is24Hours = objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].Is24Hours;
                    PharmaDeliveryOrderResponse.FromTime = objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].FromTime;
                    PharmaDeliveryOrderResponse.Phone = objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].Phone;
                    PharmaDeliveryOrderResponse.Description = objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].Description;
                    PharmaDeliveryOrderResponse.LastUpdatedDateTime = objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].LastUpdatedDateTime;

                    // The base64 thumbnail text is kept on the row as sent. The file path and the
                    // decoded bytes are set further down, so a row can hold the same image in up
                    // to three forms.
                    PharmaDeliveryOrderResponse.ImageName = objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].ImageName;
                    PharmaDeliveryOrderResponse.ThumbNailBytes = objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].ThumbNailBytes;
                    PharmaDeliveryOrderResponse.UndeliveredReasonID = objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].UndeliveredReasonID;
                    PharmaDeliveryOrderResponse.UndeliveredReason = objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].UndeliveredReason;
                    PharmaDeliveryOrderResponse.CountryID = objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].CountryID;
                    PharmaDeliveryOrderResponse.DeliveryTill = objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].DeliveryTill;
                    PharmaDeliveryOrderResponse.DeliveryPersonRemarks = objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].DeliveryPersonRemarks;
                    PharmaDeliveryOrderResponse.IsQuantityChanged = objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].IsQuantityChanged;
                    PharmaDeliveryOrderResponse.Gstid = objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].Gstid;
                    // Money and percentage fields are stored as text, so screens bind them without
                    // formatting them again.
                    PharmaDeliveryOrderResponse.GSTAmount = objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].GSTAmount.ToString();

                    // If these source values are numeric, ToString with no arguments formats them
                    // with the device's current culture, so the stored text can use a comma as the
                    // decimal separator on some devices.
                    PharmaDeliveryOrderResponse.DeliveryCharges = objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].DeliveryCharges.ToString();

                    PharmaDeliveryOrderResponse.PromoDiscountPrice = objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].PromoDiscountPrice.ToString();
                    // The percentage is stored as its bare number text, and no percent sign is
                    // added.
                    PharmaDeliveryOrderResponse.GstPercentValue = objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].GstPercentValue.ToString();
                
                    // A null country code is stored as an empty string. The source item is also
                    // set to empty, so later reads of it never see null.
                    if (objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].CountryCode == null || objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].CountryCode == "")
                    {
                        objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].CountryCode = "";
                        PharmaDeliveryOrderResponse.CountryCode = "";
                    }
                    else
                    {
                        // A non-empty code is copied unchanged. No trimming or validation is done,
                        // so whatever text the server sent is what the row keeps.
                        PharmaDeliveryOrderResponse.CountryCode = objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].CountryCode;
                    }

                    // Only the exact status text "Order UnDelivered" makes the undelivered details
                    // visible. Any other spelling or casing keeps them hidden.
                    if(objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].Status == "Order UnDelivered")
                    {
                        // The flag is assigned on every pass, in one branch or the other. Because
                        // the row object is reused, this keeps an earlier undelivered order's true
                        // value from carrying over to the next order.
                        PharmaDeliveryOrderResponse.visibility = true;
                    }
                    else
                    {
                        PharmaDeliveryOrderResponse.visibility = false;
                    }                    
                    
                    //Image into local path
                    try
                    {
                        // A non-empty base64 thumbnail is written to the "PharmacyUserImages"
                        // folder and the returned path is kept. An empty one points at the bundled
                        // "res:default_image" instead.
                        if (objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].ThumbNailBytes != "")
                        {
                            // The helper receives the base64 text directly, along with the folder
                            // name. The path it returns is what later reads find in
                            // pharmacyuserlocalfilepath. Awaiting it here processes orders one at
                            // a time, with each file written before its row is inserted.
                            var StorePharmacyMedicineDeliveryUserImagesInLocalPath = await PCLHsFileSystem.StoreThumbnailImagesFile_Basetobyte(folderpath, objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].ThumbNailBytes, "PharmacyUserImages");
                            PharmaDeliveryOrderResponse.pharmacyuserlocalfilepath = StorePharmacyMedicineDeliveryUserImagesInLocalPath;
                        }
                        else
                        {
                            // string.Format with no format items returns the text unchanged, so
                            // the stored path is exactly "res:default_image".
                            PharmaDeliveryOrderResponse.pharmacyuserlocalfilepath = string.Format("res:default_image");
                        }
                    }
                    catch (Exception e)
                    {
                        // A failure while storing the image is discarded here and the loop moves
                        // on to the discount fields. One bad thumbnail therefore does not stop the
                        // order row from being inserted.
                        e.Message.ToString();
                    }
                   
                    // This block and the four after it each copy one value and catch on their own.
                    // An exception in one of them skips only that field's assignment, and the
                    // remaining fields are still copied.
                    try

                    {
                        
                        // A zero discount still ends up as the text "0". Both branches store the
                        // same ToString result.
                        if (objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].AdditionalDiscount.ToString() == "0")
                        {
                            // Writing 0 back changes the caller's item only. The row receives the
                            // ToString text of the value in either branch.
                            objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].AdditionalDiscount = 0;
                            PharmaDeliveryOrderResponse.AdditionalDiscount = objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].AdditionalDiscount.ToString();
                        }
                        else
                        {
                            PharmaDeliveryOrderResponse.AdditionalDiscount = objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].AdditionalDiscount.ToString();
                       
                        }

                    }
                    catch (Exception e)
                    {
                        e.Message.ToString();

                    }
                    try

                    {
                        // AdditionalDiscountValue follows the same pattern as AdditionalDiscount
                        // above. A value whose text is "0" is reset to 0 in the source, and the
                        // row always receives the text form.
                        if (objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].AdditionalDiscountValue.ToString() == "0")
                        {
                            objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].AdditionalDiscountValue = 0;
                            PharmaDeliveryOrderResponse.AdditionalDiscountValue = objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].AdditionalDiscountValue.ToString();
                        }
                        else
                        {
                            PharmaDeliveryOrderResponse.AdditionalDiscountValue = objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].AdditionalDiscountValue.ToString();

                        }

                    }
                    catch (Exception e)
                    {
                        e.Message.ToString();

                    }
                    try

                    {
                        // Discount is handled the same way: it is normalised in the source when
                        // its text is "0" and stored as text in both cases.
                        if (objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].Discount.ToString() == "0")
                        {
                            objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].Discount = 0;
                            PharmaDeliveryOrderResponse.Discount = objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].Discount.ToString();
                        }
                        else
                        {
                            PharmaDeliveryOrderResponse.Discount = objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].Discount.ToString();

                        }

                    }
                    catch (Exception e)
                    {
                        e.Message.ToString();

                    }
                    try

                    {
                        // DiscountValue repeats the pattern once more, so all four discount fields
                        // reach the row as strings.
                        if (objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].DiscountValue.ToString() == "0")
                        {
                            objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].DiscountValue = 0;
                            PharmaDeliveryOrderResponse.DiscountValue = objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].DiscountValue.ToString();
                        }
                        else
                        {
                            PharmaDeliveryOrderResponse.DiscountValue = objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].DiscountValue.ToString();

                        }

                    }
                    catch (Exception e)
                    {
                        e.Message.ToString();

                    }
                    try

                    {
                        // Distance is already text, so the "0" comparison is on the string itself.
                        if (objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].Distance.ToString() == "0")
                        {
                            // Assigning "0" when the text already equals "0" leaves the value as
                            // it was. If Distance is null, the ToString call in the condition
                            // throws and this catch absorbs it, so the row's Distance gets no new
                            // value for this order.
                            objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].Distance = "0";
                            PharmaDeliveryOrderResponse.Distance = objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].Distance.ToString();
                        }
                        else
                        {
                            PharmaDeliveryOrderResponse.Distance = objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].Distance.ToString();

                        }

                    }
                    catch (Exception e)
                    {
                        e.Message.ToString();

                    }
                    // Decoded thumbnail bytes are kept on the row as well as in the file. This
                    // throws if the text is not valid base64, and that stops the whole method.
                    if (!string.IsNullOrEmpty(objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].ThumbNailBytes))
                    {
                        PharmaDeliveryOrderResponse.bytes = Convert.FromBase64String(objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].ThumbNailBytes);
                    }
                    else
                    {
                        // Assigning null for an empty or missing thumbnail also clears any bytes
                        // the reused row object still held from the previous order.
                        PharmaDeliveryOrderResponse.bytes = null;
                    }
                    // This ToString is outside any try. If the source value is null, it throws and
                    // the method ends before this order is inserted, and the orders after it are
                    // not saved either.
                    PharmaDeliveryOrderResponse.UserGooglePlaceID = objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].UserGooglePlaceID.ToString();
                    try
                    {
                        // A null coordinate is stored as "0". Otherwise the stored value is just
                        // its text form.
                        if (objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].UserLatitude == null)
                        {
                            // The integer 0 always formats as "0", whatever the culture, so the
                            // stored placeholder is exactly that text.
                            objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].UserLatitude = 0.ToString();
                            PharmaDeliveryOrderResponse.UserLatitude = objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].UserLatitude.ToString();
                        }
                        else
                        {
                            PharmaDeliveryOrderResponse.UserLatitude = objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].UserLatitude.ToString();

                        }

                    }
                    catch (Exception e)
                    {
                        e.Message.ToString();

                    }
                    try
                    {
                        // Longitude gets the same treatment as latitude. A missing pair is stored
                        // as "0" and "0", and the caller's item is patched in the same way.
                        if (objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].UserLongitude == null)
                        {
                            objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].UserLongitude = 0.ToString();
                            PharmaDeliveryOrderResponse.UserLongitude = objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].UserLongitude.ToString();
                        }
                        else
                        {
                            PharmaDeliveryOrderResponse.UserLongitude = objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].UserLongitude.ToString();

                        }


                    }
                    catch (Exception e)
                    {
                        e.Message.ToString();

                    }
                    try
                    {
                        // A null location becomes "", unlike the coordinates above, which become
                        // "0".
                        if (objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].UserLocation == null)
                        {
                            objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].UserLocation = "";
                            PharmaDeliveryOrderResponse.UserLocation = objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].UserLocation.ToString();
                        }
                        else
                        {
                            PharmaDeliveryOrderResponse.UserLocation = objMedicineDeliveryModelList.ObjPharmaDeliveryOrderResponseList[i].UserLocation.ToString();
                        }

                    }
                    catch (Exception e)
                    {
                        e.Message.ToString();

                    }

                    // When Insert throws, the row is written with Update instead, so an order seen
                    // again replaces the stored copy. The result stays true either way.
                    try
                    {
                        ApiConstants._gbconnection.Insert(PharmaDeliveryOrderResponse);
                        result = true;
                    }
                    catch (Exception e)
                    {
                        // The Update is not guarded. If it throws too, the exception leaves the
                        // method, and orders later in the list are not saved. result is set only
                        // after Update returns.
                        ApiConstants._gbconnection.Update(PharmaDeliveryOrderResponse);
                        e.Message.ToString();
                        result = true;
                    }
                }

            }
            return result;
        }
        /// <summary>
        /// Returns every medicine line stored for the order, both OTC lines and the rest.
        /// </summary>
        public async Task<List<mrpharmadeliverymedresp>> GetPharmadeliverymedrespFromDB(int id)
        {
            // This method contains no await, so the query runs synchronously on the calling thread
            // and the returned task is already complete. The same holds for the other async read
            // methods in this class.
            var Getmedresp = new List<mrpharmadeliverymedresp>();
            // Table<T>() builds a deferred TableQuery. No SQL runs until ToList is called on it.
            SQLite.TableQuery<mrpharmadeliverymedresp> objmedresp = ApiConstants._gbconnection.Table<mrpharmadeliverymedresp>();
            // The Where lambda is translated into a SQL WHERE clause on OrderID, and ToList
            // executes it. An order with no stored lines gives an empty list, not null.
            Getmedresp = objmedresp.Where(x => x.OrderID == id).ToList();

            return Getmedresp;

        }
        /// <summary>
        /// Returns only the lines whose Type is exactly "OTC".
        /// </summary>
        public async Task<List<mrpharmadeliverymedresp>> GetPharmadeliverymedrespOTCFromDB(int id)
        {
            // This is the same query as GetPharmadeliverymedrespOTCStatic. The Type test is an
            // exact string comparison in SQLite, which is case-sensitive under the default
            // collation, so "otc" would not match.
            var Getmedresp = new List<mrpharmadeliverymedresp>();
            SQLite.TableQuery<mrpharmadeliverymedresp> objmedresp = ApiConstants._gbconnection.Table<mrpharmadeliverymedresp>();
            Getmedresp = objmedresp.Where(x => x.OrderID == id && x.Type == "OTC").ToList();

            return Getmedresp;

        }
        /// <summary>
        /// Saves prescription photos taken at delivery. A non-null thumbnail is written to the
        /// "PresImage" folder. A null thumbnail gets an empty local path.
        /// </summary>
        public async Task<bool> InsertPresImagesDeliveryDetailsAsync(MedicineDeliveryModel objPresImageModelList, PCLStorage.IFolder folderpath)
        {
            // With a non-empty list, the result is true exactly when every photo was inserted,
            // because the first photo that fails both attempts returns false early. A null model
            // throws at the next line.
            bool result = false;
            if (objPresImageModelList.ObjCapturePrescriptionsList != null && objPresImageModelList.ObjCapturePrescriptionsList.Count > 0)
            {
                // One row object is reused for every photo. Each field set in the loop, including
                // the local path, which both branches below assign, is overwritten on every pass.
                var objPresImagesData = new PrescriptionImagesinDelivery();
                for (int i = 0; i < objPresImageModelList.ObjCapturePrescriptionsList.Count; i++)
                {
                    objPresImagesData.DeliveryPrescriptionPhotosID = objPresImageModelList.ObjCapturePrescriptionsList[i].DeliveryPrescriptionPhotosID;
                    objPresImagesData.OrderId = objPresImageModelList.ObjCapturePrescriptionsList[i].OrderId;
                    objPresImagesData.DeliveryPersonID = objPresImageModelList.ObjCapturePrescriptionsList[i].DeliveryPersonID;
                    objPresImagesData.createdBy = objPresImageModelList.ObjCapturePrescriptionsList[i].createdBy;
                    objPresImagesData.UpdatedBy = objPresImageModelList.ObjCapturePrescriptionsList[i].UpdatedBy;
                    objPresImagesData.ByteStream = objPresImageModelList.ObjCapturePrescriptionsList[i].ByteStream;
                    objPresImagesData.ImageName = objPresImageModelList.ObjCapturePrescriptionsList[i].ImageName;
                    objPresImagesData.ThumbNailBytes = objPresImageModelList.ObjCapturePrescriptionsList[i].ThumbNailBytes;

                    if (objPresImagesData.ThumbNailBytes != null)
                    {
                        // The store call is outside any try. A failure while writing the image
                        // file ends the method with an exception before this photo is inserted,
                        // and the earlier photos stay saved.
                        var PresImagesinlocalpath = await PCLHsFileSystem.StoreThumbnailImagesFile_Bytes(folderpath, objPresImagesData.ThumbNailBytes, "PresImage");
                        objPresImagesData.photoImagelocalfilepath = PresImagesinlocalpath;
                    }
                    else
                    {
                        objPresImagesData.photoImagelocalfilepath = "";
                    }
                    // If the insert fails, it is tried once more. A second failure returns false
                    // at once, so later photos in the list are not saved.
                    try
                    {
                        ApiConstants._gbconnection.Insert(objPresImagesData);
                        result = true;
                    }
                    catch (Exception e)
                    {

                        try
                        {
                            ApiConstants._gbconnection.Insert(objPresImagesData);
                            result = true;
                        }
                        catch (Exception ee)
                        {
                            ee.Message.ToString();
                            // Returning here leaves the photos already inserted in the table.
                            // Nothing is rolled back.
                            return false;
                        }


                    }

                }

            }
            return result;
        }
        /// <summary>
        /// Saves the undelivered-reason records for orders. On a failed insert it retries once, and
        /// returns false at once if the retry also fails.
        /// </summary>
        public async Task<bool> InsertUnDeliveryDetailsAsync(MedicineDeliveryModel objPresImageModelList, PCLStorage.IFolder folderpath)
        {
            // As with the photos, a non-empty list returns true only if every record was inserted,
            // because the first record that fails twice returns false at once.
            bool result = false;
            if (objPresImageModelList.ObjUndeliveredDetailsList != null && objPresImageModelList.ObjUndeliveredDetailsList.Count > 0)
            {
                // A single UndeliveredList object is reused. All eight fields the loop copies are
                // overwritten before each insert.
                var objPresImagesData = new UndeliveredList();
                for (int i = 0; i < objPresImageModelList.ObjUndeliveredDetailsList.Count; i++)
                {
                    // No field is transformed. Timestamps, IDs and reason text are stored exactly
                    // as the server sent them.
                    objPresImagesData.OrderID = objPresImageModelList.ObjUndeliveredDetailsList[i].OrderID;
                    objPresImagesData.DeliveryPersonID = objPresImageModelList.ObjUndeliveredDetailsList[i].DeliveryPersonID;
                    objPresImagesData.UndeliveredTimeStamp = objPresImageModelList.ObjUndeliveredDetailsList[i].UndeliveredTimeStamp;
                    objPresImagesData.UndeliveredReasonText = objPresImageModelList.ObjUndeliveredDetailsList[i].UndeliveredReasonText;
                    objPresImagesData.RefreshDateTime = objPresImageModelList.ObjUndeliveredDetailsList[i].RefreshDateTime;
                    objPresImagesData.UndeliveredReasonID = objPresImageModelList.ObjUndeliveredDetailsList[i].UndeliveredReasonID;
                    objPresImagesData.UndeliveredDetailsID = objPresImageModelList.ObjUndeliveredDetailsList[i].UndeliveredDetailsID;
                    objPresImagesData.UndeliveredReasonName = objPresImageModelList.ObjUndeliveredDetailsList[i].UndeliveredReasonName;

                   

                    try
                    {
                        ApiConstants._gbconnection.Insert(objPresImagesData);
                        result = true;
                    }
                    catch (Exception e)
                    {

                        try
                        {
                            ApiConstants._gbconnection.Insert(objPresImagesData);
                            result = true;
                        }
                        catch (Exception ee)
                        {
                            ee.Message.ToString();
                            // Records inserted before this one remain in the table. Nothing is
                            // rolled back.
                            return false;
                        }


                    }

                }

            }
            return result;
        }

        /// <summary>
        /// Counterpart of GetPharmadeliverymedrespOTCStatic. Together the two methods split an
        /// order's lines into non-OTC and OTC.
        /// </summary>
        public static async Task<List<mrpharmadeliverymedresp>> GetPharmadeliverymedrespStatic(int id)
        {
            var Getmedresp = new List<mrpharmadeliverymedresp>();
            SQLite.TableQuery<mrpharmadeliverymedresp> objmedresp = ApiConstants._gbconnection.Table<mrpharmadeliverymedresp>();
            // In SQL, comparing a NULL Type with != yields no match. A line whose Type is null is
            // therefore left out of both this list and the OTC list, although
            // GetPharmadeliverymedrespFromDB still returns it.
            Getmedresp = objmedresp.Where(x => x.OrderID == id && x.Type != "OTC").ToList();

            return Getmedresp;

        }
        /// <summary>
        /// Static form of the OTC filter. It runs the same query as
        /// GetPharmadeliverymedrespOTCFromDB, so callers that have no service instance can split an
        /// order's lines.
        /// </summary>
        public static async Task<List<mrpharmadeliverymedresp>> GetPharmadeliverymedrespOTCStatic(int id)
        {
            var Getmedresp = new List<mrpharmadeliverymedresp>();
            SQLite.TableQuery<mrpharmadeliverymedresp> objmedresp = ApiConstants._gbconnection.Table<mrpharmadeliverymedresp>();
            // OrderID and Type are both pushed into the SQL WHERE clause, so only matching rows
            // are read from the table.
            Getmedresp = objmedresp.Where(x => x.OrderID == id && x.Type == "OTC").ToList();

            return Getmedresp;

        }
        /// <summary>
        /// The status filters in these queries must match, character for character, the status text
        /// the server stores.
        /// </summary>
        public async Task<List<mrmedicinedeliveryorderdetails>> GetPharmacyUndeliveredordersFromDB()
        {
            var Getorderlist = new List<mrmedicinedeliveryorderdetails>();
            // This literal must match the text that InsertMedicineDeliveryDetailsAsync compares
            // when it sets the visibility flag. Changing one of the two strings means changing the
            // other.
            string SelectqueryForOrderlist = "SELECT * FROM mrmedicinedeliveryorderdetails WHERE Status='Order UnDelivered'";
            // Query<T> maps each returned column onto the property of the same name. There is no
            // ORDER BY, so rows come back in whatever order SQLite yields them.
            var Getorderlistdetails = ApiConstants._gbconnection.Query<mrmedicinedeliveryorderdetails>(SelectqueryForOrderlist);
            Getorderlist = Getorderlistdetails.ToList();

            return Getorderlist;
        }
        /// <summary>
        /// Lists the orders for the active delivery screen, matching two exact status texts.
        /// </summary>
        public async Task<List<mrmedicinedeliveryorderdetails>> GetPharmacydeliveryorderFromDB()
        {
            var Getorderlist = new List<mrmedicinedeliveryorderdetails>();
            // The delivery list shows orders in progress and orders that failed delivery.
            // Delivered and received orders have their own queries.
            string SelectqueryForOrderlist = "SELECT * FROM mrmedicinedeliveryorderdetails WHERE Status='Delivery Initiated' or Status='Order UnDelivered'";
            // A single query fetches both statuses. An order whose status differs by even one
            // character from both strings is not listed.
            var Getorderlistdetails = ApiConstants._gbconnection.Query<mrmedicinedeliveryorderdetails>(SelectqueryForOrderlist);
            Getorderlist = Getorderlistdetails.ToList();

            return Getorderlist;
        }
        /// <summary>
        /// Closed orders are those whose status text is exactly 'Medicine Received'.
        /// </summary>
        public async Task<List<mrmedicinedeliveryorderdetails>> GetPharmacyClosedFromDB()
        {
            var Getorderlist = new List<mrmedicinedeliveryorderdetails>();
            string SelectqueryForOrderlist = "SELECT * FROM mrmedicinedeliveryorderdetails WHERE Status='Medicine Received'";
            var Getorderlistdetails = ApiConstants._gbconnection.Query<mrmedicinedeliveryorderdetails>(SelectqueryForOrderlist);
            // ToList copies the enumerated result into a new list. An empty result gives an empty
            // list.
            Getorderlist = Getorderlistdetails.ToList();

            return Getorderlist;
        }
        /// <summary>
        /// Delivered orders match 'Order Delivered' exactly. Together, these status queries cover
        /// four status texts, and an order with any other status appears in none of them.
        /// </summary>
        public async Task<List<mrmedicinedeliveryorderdetails>> GetPharmacyDeliveredFromDB()
        {
            var Getorderlist = new List<mrmedicinedeliveryorderdetails>();
            string SelectqueryForOrderlist = "SELECT * FROM mrmedicinedeliveryorderdetails WHERE Status='Order Delivered'";
            var Getorderlistdetails = ApiConstants._gbconnection.Query<mrmedicinedeliveryorderdetails>(SelectqueryForOrderlist);
            Getorderlist = Getorderlistdetails.ToList();

            return Getorderlist;
        }


        /// <summary>
        /// Returns the whole feedback table. It holds only the last set saved by
        /// InsertMedicinefeedBackDetailsAsync.
        /// </summary>
        public async Task<List<mrFeedbackList>> GetFeedBackListorderFromDB()
        {
            var Getorderlist = new List<mrFeedbackList>();
                // Every row is read into memory at once with no filter. An empty table yields an
                // empty list.
                Getorderlist = ApiConstants._gbconnection.Table<mrFeedbackList>().ToList();

            return Getorderlist;
        }

        /// <summary>
        /// The caller gets a list rather than a single row and must handle zero rows, for example
        /// for an order that was never saved locally.
        /// </summary>
        public async Task<List<mrmedicinedeliveryorderdetails>> GetPharmacydeliveryorderFromDBbyID(int id)
        {
            var Getorderlist = new List<mrmedicinedeliveryorderdetails>();
            SQLite.TableQuery<mrmedicinedeliveryorderdetails> objGetorderlist = ApiConstants._gbconnection.Table<mrmedicinedeliveryorderdetails>();
            Getorderlist = objGetorderlist.Where(x => x.OrderID == id).ToList();

            return Getorderlist;
        }
        /// <summary>
        /// Same query as GetPharmacydeliveryorderFromDBbyID, callable without a service instance.
        /// </summary>
        public static async Task<List<mrmedicinedeliveryorderdetails>> GetPharmacydeliveryorderIDStatic(int id)
        {
            var Getorderlist = new List<mrmedicinedeliveryorderdetails>();
            SQLite.TableQuery<mrmedicinedeliveryorderdetails> objGetorderlist = ApiConstants._gbconnection.Table<mrmedicinedeliveryorderdetails>();
            Getorderlist = objGetorderlist.Where(x => x.OrderID == id).ToList();

            return Getorderlist;
        }
        /// <summary>
        /// Returns every stored promotion for all orders, unfiltered and in table order.
        /// </summary>
        public async Task<List<mrmedicineresponsesofferslist>> GetPharmacyoffersListFromDB()
        {
            var Getorderlist = new List<mrmedicineresponsesofferslist>();
                Getorderlist = ApiConstants._gbconnection.Table<mrmedicineresponsesofferslist>().ToList();

            return Getorderlist;
        }
        /// <summary>
        /// Filters promotions by their OrderID column, which InsertSDPromoListDB copies from each
        /// server item.
        /// </summary>
        public async Task<List<mrmedicineresponsesofferslist>> GetPharmacyoffersListFromDBbyID(int id)
        {
            var Getorderlist = new List<mrmedicineresponsesofferslist>();
            SQLite.TableQuery<mrmedicineresponsesofferslist> objGetorderlist = ApiConstants._gbconnection.Table<mrmedicineresponsesofferslist>();
            Getorderlist = objGetorderlist.Where(x => x.OrderID == id).ToList();

            return Getorderlist;
        }
        /// <summary>
        /// Static twin of GetPharmacyoffersListFromDBbyID, with an identical filter.
        /// </summary>
        public static async Task<List<mrmedicineresponsesofferslist>> GetPharmacyoffersListbyIDStatic(int id)
        {
            var Getorderlist = new List<mrmedicineresponsesofferslist>();
            SQLite.TableQuery<mrmedicineresponsesofferslist> objGetorderlist = ApiConstants._gbconnection.Table<mrmedicineresponsesofferslist>();
            Getorderlist = objGetorderlist.Where(x => x.OrderID == id).ToList();

            return Getorderlist;
        }
        /// <summary>
        /// Returns the undelivered-reason records that InsertUnDeliveryDetailsAsync saved for one
        /// order.
        /// </summary>
        public static async Task<List<UndeliveredList>> GetUnDeliveryDeliveryListbyIDStatic(int id)
        {
            var Getundeliveredlist = new List<UndeliveredList>();
            SQLite.TableQuery<UndeliveredList> objGetorderlist = ApiConstants._gbconnection.Table<UndeliveredList>();
            Getundeliveredlist = objGetorderlist.Where(x => x.OrderID == id).ToList();

            return Getundeliveredlist;
        }

        /// <summary>
        /// Instance form of GetUnDeliveryDeliveryListbyIDStatic, with the same filter on OrderID.
        /// </summary>
        public async Task<List<UndeliveredList>> GetUnDeliveryDeliveryFromDb(int id)
        {
            var Getundeliveredlist = new List<UndeliveredList>();
            SQLite.TableQuery<UndeliveredList> objGetorderlist = ApiConstants._gbconnection.Table<UndeliveredList>();
            Getundeliveredlist = objGetorderlist.Where(x => x.OrderID == id).ToList();

            return Getundeliveredlist;
        }
        /// <summary>
        /// Returns the delivery prescription photos that InsertPresImagesDeliveryDetailsAsync saved
        /// for one order.
        /// </summary>
        public static async Task<List<PrescriptionImagesinDelivery>> GetDeliveryPrescimagesListbyIDStatic(int id)
        {
            var GetPrescimagesConvertedlist = new List<PrescriptionImagesinDelivery>();
            
            SQLite.TableQuery<PrescriptionImagesinDelivery> objGetPrescimages = ApiConstants._gbconnection.Table<PrescriptionImagesinDelivery>();
            // This table's column is OrderId, spelled differently from OrderID in the other
            // tables, so the lambda must follow the table class's own property name.
            GetPrescimagesConvertedlist = objGetPrescimages.Where(x => x.OrderId == id).ToList();

            return GetPrescimagesConvertedlist;
        }

        /// <summary>
        /// Synchronous, so it can be called outside async code.
        /// </summary>
        public static List<mrinvoicedetails> getInvoicedetailsListFromDBbyID(int id)
        {
            
            var GetInvoiceConvertedlist = new List<mrinvoicedetails>();
            SQLite.TableQuery<mrinvoicedetails> objGetInvoice = ApiConstants._gbconnection.Table<mrinvoicedetails>();
            // The query runs and its list is returned directly. An order with no invoices yields
            // an empty list, and these are the same rows GetInvoiceListFromDBbyID returns.
            return objGetInvoice.Where(x => x.OrderID == id).ToList();

            
        }
        /// <summary>
        /// Saves invoice attachments with a thumbnail in "MyInvoiceAttachments". The blob URL and
        /// the large-image path always start empty here.
        /// </summary>
        public async Task<bool> InsertInvoiceAttachmentsFileSystemAsync(List<ObjPharmacyInvoiceList> mymedicineprescriptionlist, IFolder FolderPath)
        {
            // result reflects only the last attachment's insert. A null or empty list returns
            // false.
            bool result = false;
            if (mymedicineprescriptionlist != null && mymedicineprescriptionlist.Count > 0)
            {
                for (int i = 0; i < mymedicineprescriptionlist.Count; i++)

                {
                    // A fresh row object is created for each attachment, so no field can carry
                    // over from the previous one.
                    mrinvoicedetails ObjMyPrescriptionPhotosDetails = new mrinvoicedetails();
                    ObjMyPrescriptionPhotosDetails.InvoiceImageID = mymedicineprescriptionlist[i].InvoiceImageID;
                    ObjMyPrescriptionPhotosDetails.OrderID = mymedicineprescriptionlist[i].OrderID;
                    ObjMyPrescriptionPhotosDetails.ImageName = mymedicineprescriptionlist[i].ImageName;
                    ObjMyPrescriptionPhotosDetails.LargeImgBlobURL = "";
                    ObjMyPrescriptionPhotosDetails.photolargelocalfilepath = "";
                
                    // If decoding or writing the thumbnail fails, the attachment is saved with an
                    // empty photo path and is not dropped.
                    try
                    {
                        if (mymedicineprescriptionlist[i].ThumbNailBytes != null)
                        {
                            // ThumbNailBytes is base64 text here and is decoded before storing.
                            // Invalid text throws FormatException, and the catch below turns that
                            // into an empty path.
                            var FileSystemInvoicePresImagesthumbnails = await PCLHsFileSystem.StoreThumbnailImagesFile_Bytes(FolderPath, Convert.FromBase64String(mymedicineprescriptionlist[i].ThumbNailBytes), "MyInvoiceAttachments");
                            ObjMyPrescriptionPhotosDetails.PhotolocalPath = FileSystemInvoicePresImagesthumbnails; ;
                        }
                        else
                        {
                            ObjMyPrescriptionPhotosDetails.PhotolocalPath = "";
                        }
                    }
                    catch (Exception e)
                    {
                        e.ToString();
                        ObjMyPrescriptionPhotosDetails.PhotolocalPath = "";
                    }
                    
                    // The result reflects only the last row. An earlier failed row followed by a
                    // success returns true.
                    try
                    {
                        ApiConstants._gbconnection.Insert(ObjMyPrescriptionPhotosDetails);
                        result = true;
                    }
                    catch (Exception ex)
                    {
                        // The exception is dropped and the loop continues with the next
                        // attachment.
                        result = false;
                    }


                }
            }
            return result;
        }
        
        /// <summary>
        /// Looks up one invoice attachment by its image ID. With several matches the last one wins.
        /// With none, a new empty object is returned rather than null.
        /// </summary>
        public static mrinvoicedetails ObjGetinvoiceAttachmentwithDId(int attachmentid)
        {
            // The object starts out empty, so a lookup with no match returns it as is, never null.
            mrinvoicedetails Objinvoice = new mrinvoicedetails();
            List<mrinvoicedetails> Objinvoicelist = new List<mrinvoicedetails>();
            SQLite.TableQuery<mrinvoicedetails> Objinvoice1 = ApiConstants._gbconnection.Table<mrinvoicedetails>();
            // Equals on the integer column is translated into an equality test in the SQL WHERE
            // clause.
            Objinvoicelist = Objinvoice1.Where(x => x.InvoiceImageID.Equals(attachmentid)).ToList();
            if (Objinvoicelist != null && Objinvoicelist.Count > 0)
            {
                for (int i = 0; i < Objinvoicelist.Count; i++)
                {
                    // Only OrderID, InvoiceImageID, ImageName and ThumbNailBytes are copied. Other
                    // fields of the returned object, such as PhotolocalPath, keep their default
                    // values.
                    Objinvoice = new mrinvoicedetails();
                    Objinvoice.OrderID = Objinvoicelist.ToList()[i].OrderID;
                    Objinvoice.InvoiceImageID = Objinvoicelist.ToList()[i].InvoiceImageID;
                    Objinvoice.ImageName = Objinvoicelist.ToList()[i].ImageName;
                    Objinvoice.ThumbNailBytes = Objinvoicelist.ToList()[i].ThumbNailBytes;
                }
            }
            return Objinvoice;


        }

        /// <summary>
        /// Replaces the feedback table. Every existing row is deleted first, so a null or empty
        /// list leaves the table empty and returns false.
        /// </summary>
        public async Task<bool> InsertMedicinefeedBackDetailsAsync(MedicinefeedBackModel objMedicineDeliveryModelList)
        {
            bool result = false;
            var deletefeedbackforrespond = new mrFeedbackList();
            var deletefeedback = "Delete from mrFeedbackList";
            // The delete runs before any input check, so it has already happened by the time the
            // list is examined.
            ApiConstants._gbconnection.Execute(deletefeedback);
            // objMedicineDeliveryModelList itself must not be null. It is dereferenced only after
            // the table has already been emptied, so a null model leaves the table empty and
            // throws.
            if (objMedicineDeliveryModelList.objFeedbackList != null && objMedicineDeliveryModelList.objFeedbackList.Count > 0)
            {
                // One row object is reused for every feedback item, and each assignment below
                // overwrites it for the next insert.
                var Medicinefeedbacklistmr = new mrFeedbackList();
                for (int i = 0; i < objMedicineDeliveryModelList.objFeedbackList.Count; i++)
                {
                    Medicinefeedbacklistmr.OrderID = objMedicineDeliveryModelList.objFeedbackList[i].OrderID;
                    Medicinefeedbacklistmr.PharmacyID = objMedicineDeliveryModelList.objFeedbackList[i].PharmacyID;
                    Medicinefeedbacklistmr.UserID = objMedicineDeliveryModelList.objFeedbackList[i].UserID;
                    Medicinefeedbacklistmr.PharmacyName = objMedicineDeliveryModelList.objFeedbackList[i].PharmacyName;
                    Medicinefeedbacklistmr.UserID = objMedicineDeliveryModelList.objFeedbackList[i].UserID;
                    Medicinefeedbacklistmr.ResponseID = objMedicineDeliveryModelList.objFeedbackList[i].ResponseID;
                    Medicinefeedbacklistmr.Rating = objMedicineDeliveryModelList.objFeedbackList[i].Rating;
                    Medicinefeedbacklistmr.Remarks = objMedicineDeliveryModelList.objFeedbackList[i].Remarks;
                    Medicinefeedbacklistmr.CreatedBy = objMedicineDeliveryModelList.objFeedbackList[i].CreatedBy;
                    Medicinefeedbacklistmr.UpdatedBy = objMedicineDeliveryModelList.objFeedbackList[i].UpdatedBy;
                    Medicinefeedbacklistmr.RefreshDatetime = objMedicineDeliveryModelList.objFeedbackList[i].RefreshDatetime;
                    // Feedback without a thumbnail keeps the bytes from the previous item, because
                    // the same row object is reused.
                    if (objMedicineDeliveryModelList.objFeedbackList[i].ThumbNailBytes != null)
                    {
                        // Invalid base64 throws FormatException outside any try, which ends the
                        // method with the table only partly refilled.
                        Medicinefeedbacklistmr.bytes = Convert.FromBase64String(objMedicineDeliveryModelList.objFeedbackList[i].ThumbNailBytes);
                    }
                    
                    try
                    {
                        ApiConstants._gbconnection.Insert(Medicinefeedbacklistmr);
                        result = true;
                    }
                    catch (Exception e)
                    {
                        // The Update fallback does not set result. A list whose every Insert
                        // failed returns false even when the Updates succeed.
                        ApiConstants._gbconnection.Update(Medicinefeedbacklistmr);
                        e.Message.ToString();
                    }

                }
            }

            return result;
        }
        /// <summary>
        /// Saves the promotions attached to orders. A missing thumbnail, or a failure while storing
        /// it, falls back to the bundled "res:promo_add_icon" image.
        /// </summary>
        public async Task<bool> InsertSDPromoListDB(IList<ObjOrderPromoOfferList> ObjPromoListtoDB, PCLStorage.IFolder Folder)
        {
            // result tracks only the last promotion's insert. For three promotions where only the
            // second fails, the method returns true.
            bool result = false;

            if (ObjPromoListtoDB != null && ObjPromoListtoDB.Count > 0)
            {
                for (int i = 0; i < ObjPromoListtoDB.Count; i++)
                {
                    // A fresh row object is created per promotion, so nothing carries over between
                    // items.
                    var ObjPromoDetail = new mrmedicineresponsesofferslist();
                    ObjPromoDetail.OrderPromoOfferID = ObjPromoListtoDB[i].OrderPromoOfferID;
                    ObjPromoDetail.OrderID = ObjPromoListtoDB[i].OrderID;
                    ObjPromoDetail.PromoOfferID = ObjPromoListtoDB[i].PromoOfferID;
                    ObjPromoDetail.Category = ObjPromoListtoDB[i].Category;
                    ObjPromoDetail.StartDate = ObjPromoListtoDB[i].StartDate;
                    ObjPromoDetail.EndDate = ObjPromoListtoDB[i].EndDate;
                    ObjPromoDetail.PromoOfferName = ObjPromoListtoDB[i].PromoOfferName;
                    ObjPromoDetail.Description = ObjPromoListtoDB[i].Description;

                    ObjPromoDetail.ImageName = ObjPromoListtoDB[i].ImageName;
                    ObjPromoDetail.CreatedBy = ObjPromoListtoDB[i].CreatedBy;
                    ObjPromoDetail.UpdatedBy = ObjPromoListtoDB[i].UpdatedBy;
                    ObjPromoDetail.RefreshDateTime = ObjPromoListtoDB[i].RefreshDateTime;
                    ObjPromoDetail.ThumbnailBytes = ObjPromoListtoDB[i].ThumbnailBytes;
                    try
                    {
                        if (ObjPromoListtoDB[i].ThumbnailBytes != null)
                        {
                            // The thumbnail goes to the "SDUPromoImages" folder and is passed to
                            // the store with no base64 decoding.
                            var StorePromoinPath = await PCLHsFileSystem.StoreThumbnailImagesFile_Bytes(Folder, ObjPromoListtoDB[i].ThumbnailBytes, "SDUPromoImages");
                            ObjPromoDetail.userpromolocalfilepath = StorePromoinPath;
                        }
                        else
                        {
                            ObjPromoDetail.userpromolocalfilepath = string.Format("res:promo_add_icon");
                        }
                    }
                    catch (Exception ex)
                    {
                        ex.Message.ToString();
                        ObjPromoDetail.userpromolocalfilepath = string.Format("res:promo_add_icon");
                    }

                    try
                    {
                        ApiConstants._gbconnection.Insert(ObjPromoDetail);
                        result = true;
                    }
                    catch (Exception e)
                    {
                        // The exception is dropped, and a later successful insert sets result back
                        // to true.
                        result = false;
                        e.Message.ToString();
                    }
                }
            }

            return result;
        }
        /// <summary>
        /// Saves the medicine lines of orders. SDMedicineName and SDQuantityUOMName are the display
        /// values: the alternate medicine is preferred when the pharmacy offered one.
        /// </summary>
        public async Task<bool> InsertSDMedicinesListDB(IList<ObjPharmaDeliveryMedOrderList> ObjMedListSavetoDB)
        {
            bool result = false;
            // This object is replaced at the top of each pass, so every medicine line is written
            // from a fresh row.
            var objmedorderresp = new mrpharmadeliverymedresp();
            if (ObjMedListSavetoDB != null && ObjMedListSavetoDB.Count > 0)
            {
                for (int i = 0; i < ObjMedListSavetoDB.Count; i++)
                {
                    objmedorderresp = new mrpharmadeliverymedresp();
                    objmedorderresp.MedicineID = ObjMedListSavetoDB[i].MedicineID;
                    objmedorderresp.MedicinePrescriptionID = ObjMedListSavetoDB[i].MedicinePrescriptionID;
                    objmedorderresp.MedicineResponseID = ObjMedListSavetoDB[i].MedicineResponseID;
                    objmedorderresp.RemainingQuantity = ObjMedListSavetoDB[i].RemainingQuantity;
                    objmedorderresp.OrderMedicineID = ObjMedListSavetoDB[i].OrderMedicineID;
                    objmedorderresp.OrderID = ObjMedListSavetoDB[i].OrderID;
                    objmedorderresp.MedicineName = ObjMedListSavetoDB[i].MedicineName;
                    objmedorderresp.Type = ObjMedListSavetoDB[i].Type;
                    // An empty alternate name falls back to the original medicine name.
                    if (ObjMedListSavetoDB[i].AlternateMedicineName != "")
                    {
                        objmedorderresp.SDMedicineName = ObjMedListSavetoDB[i].AlternateMedicineName;
                    }
                    else
                    {
                        objmedorderresp.SDMedicineName = ObjMedListSavetoDB[i].MedicineName;
                    }
                    // Quantity display, picking alternate values first. With AlternateQuantity 2
                    // and alternate unit "strips" the result is "2 strips". With no alternate
                    // values, Quantity 3 and unit "tabs" give "3 tabs". A mix not covered by these
                    // rules stores an empty string.
                    if ((ObjMedListSavetoDB[i].AlternateQuantityUOMName != "") && (ObjMedListSavetoDB[i].AlternateQuantity != 0))
                    {
                        // Case one applies when both an alternate unit and a non-zero alternate
                        // quantity were sent. The alternate values are used as they are.
                        objmedorderresp.SDQuantityUOMName = ObjMedListSavetoDB[i].AlternateQuantity + " " + ObjMedListSavetoDB[i].AlternateQuantityUOMName; ;
                    }
                    else if ((ObjMedListSavetoDB[i].AlternateQuantityUOMName != "") && (ObjMedListSavetoDB[i].AlternateQuantity == 0) && (ObjMedListSavetoDB[i].Quantity != 0))
                    {
                        // Case two: alternate unit "strips", AlternateQuantity 0 and Quantity 5
                        // give "5 strips", pairing the original quantity with the alternate unit.
                        objmedorderresp.SDQuantityUOMName = ObjMedListSavetoDB[i].Quantity + " " + ObjMedListSavetoDB[i].AlternateQuantityUOMName;
                    }
                    else if ((ObjMedListSavetoDB[i].AlternateQuantityUOMName == "") && (ObjMedListSavetoDB[i].AlternateQuantity != 0) && (ObjMedListSavetoDB[i].QuantityUOMName != ""))
                    {
                        // Case three: alternate unit "", AlternateQuantity 4 and QuantityUOMName
                        // "tabs" give "4 tabs", pairing the alternate quantity with the original
                        // unit.
                        objmedorderresp.SDQuantityUOMName = ObjMedListSavetoDB[i].AlternateQuantity + " " + ObjMedListSavetoDB[i].QuantityUOMName;
                    }
                    else if ((ObjMedListSavetoDB[i].AlternateQuantityUOMName == "") && (ObjMedListSavetoDB[i].AlternateQuantity == 0))
                    {
                        // This branch does not check Quantity or the unit, so Quantity 0 with unit
                        // "tabs" stores "0 tabs".
                        objmedorderresp.SDQuantityUOMName = ObjMedListSavetoDB[i].Quantity + " " + ObjMedListSavetoDB[i].QuantityUOMName;
                    }
                    else
                    {
                        // Reached, for example, by alternate unit "strips" with both quantities 0,
                        // or by AlternateQuantity 4 when both unit names are empty. A null unit
                        // name counts as present, because null is not equal to "".
                        objmedorderresp.SDQuantityUOMName = "";
                    }
                    // The raw quantities and units are stored alongside the display text, so both
                    // the original and the alternate values stay on the row.
                    objmedorderresp.Quantity = ObjMedListSavetoDB[i].Quantity;
                    objmedorderresp.QuantityUOMID = ObjMedListSavetoDB[i].QuantityUOMID;
                    objmedorderresp.QuantityUOMName = ObjMedListSavetoDB[i].QuantityUOMName;
                    objmedorderresp.AlternateMedicineName = ObjMedListSavetoDB[i].AlternateMedicineName;
                    objmedorderresp.AlternateQuantity = ObjMedListSavetoDB[i].AlternateQuantity;
                    objmedorderresp.AlternateQuantityUOMID = ObjMedListSavetoDB[i].AlternateQuantityUOMID;
                    objmedorderresp.AlternateQuantityUOMName = ObjMedListSavetoDB[i].AlternateQuantityUOMName;
                    objmedorderresp.AlternateAvailability = ObjMedListSavetoDB[i].AlternateAvailability;
                    objmedorderresp.AlternateAvailabilityQuantity = ObjMedListSavetoDB[i].AlternateAvailabilityQuantity;
                    objmedorderresp.IsMedicineAvailable = ObjMedListSavetoDB[i].IsMedicineAvailable;
                    objmedorderresp.IsQuantityAvailable = ObjMedListSavetoDB[i].IsQuantityAvailable;
                    objmedorderresp.PricePerUOM = ObjMedListSavetoDB[i].PricePerUOM;
                    objmedorderresp.Discount = ObjMedListSavetoDB[i].Discount;
                    objmedorderresp.DiscountValue = ObjMedListSavetoDB[i].DiscountValue;
                    objmedorderresp.TotalMedPrice = ObjMedListSavetoDB[i].TotalMedPrice;
                    objmedorderresp.Remarks = ObjMedListSavetoDB[i].Remarks;
                    objmedorderresp.CreatedBy = ObjMedListSavetoDB[i].CreatedBy;

                    objmedorderresp.UpdatedBy = ObjMedListSavetoDB[i].UpdatedBy;
                    objmedorderresp.RefreshDateTime = ObjMedListSavetoDB[i].RefreshDateTime;
                    objmedorderresp.IsDeleted = ObjMedListSavetoDB[i].IsDeleted;
                    // An Insert that fails falls back to Update, so a line received again replaces
                    // the stored one.
                    try
                    {
                        ApiConstants._gbconnection.Insert(objmedorderresp);
                        result = true;
                    }
                    catch (Exception e)
                    {
                        // If Update also throws, the exception escapes and the remaining lines are
                        // not saved.
                        ApiConstants._gbconnection.Update(objmedorderresp);
                        e.Message.ToString();
                        result = true;
                    }

                }
            }
            return result;
        }
        /// <summary>
        /// Saves invoice rows from the server. A null blob URL becomes an empty string, and a
        /// thumbnail is written to "SDUInvoiceattach" whenever it is not null.
        /// </summary>
        public async Task<bool> InsertSDInvoiceListAsync(IList<ObjPharmacyInvoiceList> ObjSDInvoiceListSavetoDB, PCLStorage.IFolder folderpath)
        {
            // result reflects only the last invoice's insert. A null or empty list returns false.
            bool result = false;

            if (ObjSDInvoiceListSavetoDB != null && ObjSDInvoiceListSavetoDB.Count > 0)
            {
                for (int i = 0; i < ObjSDInvoiceListSavetoDB.Count; i++)
                {
                    // A fresh row object is created per invoice, so no field carries over between
                    // rows.
                    var ObjInvoiceDetails = new mrinvoicedetails();
                    ObjInvoiceDetails.InvoiceImageID = ObjSDInvoiceListSavetoDB[i].InvoiceImageID;
                    ObjInvoiceDetails.OrderID = ObjSDInvoiceListSavetoDB[i].OrderID;
                    ObjInvoiceDetails.ImageName = ObjSDInvoiceListSavetoDB[i].ImageName;
                    ObjInvoiceDetails.CreatedBy = ObjSDInvoiceListSavetoDB[i].CreatedBy;
                    ObjInvoiceDetails.UpdatedBy = ObjSDInvoiceListSavetoDB[i].UpdatedBy;
                    // PhotolocalPath always starts empty on this path. The thumbnail's stored path
                    // goes into photolargelocalfilepath instead.
                    ObjInvoiceDetails.PhotolocalPath = "";
                    try
                    {
                        if (ObjSDInvoiceListSavetoDB[i].ByteStream == null)
                        {
                            ObjSDInvoiceListSavetoDB[i].ByteStream = null;
                            ObjInvoiceDetails.ByteStream = ObjSDInvoiceListSavetoDB[i].ByteStream;
                        }
                        else
                        {
                            ObjInvoiceDetails.ByteStream = ObjSDInvoiceListSavetoDB[i].ByteStream;
                        }
                    }
                    catch(Exception e)
                    {
                        e.Message.ToString();
                    }
                    try
                    {
                        if (ObjSDInvoiceListSavetoDB[i].LargeImgBlobURL == null)
                        {
                            // The caller's item is patched to "" as well, so neither the source
                            // nor the row holds null afterwards.
                            ObjSDInvoiceListSavetoDB[i].LargeImgBlobURL = "";
                            ObjInvoiceDetails.LargeImgBlobURL = ObjSDInvoiceListSavetoDB[i].LargeImgBlobURL;
                        }
                        else
                        {
                            ObjInvoiceDetails.LargeImgBlobURL = ObjSDInvoiceListSavetoDB[i].LargeImgBlobURL;
                        }
                    }
                    catch(Exception e)
                    {
                        e.Message.ToString();
                    }
                    try
                    {
                        if (ObjSDInvoiceListSavetoDB[i].ThumbNailBytes != "")
                        {
                            // Non-empty text is decoded from base64 before it is stored. Invalid
                            // text throws FormatException, and the catch leaves the path empty.
                            var PresImagesinlocalpath = await PCLHsFileSystem.StoreThumbnailImagesFile_Bytes(folderpath, Convert.FromBase64String(ObjSDInvoiceListSavetoDB[i].ThumbNailBytes), "SDUInvoiceattach");
                            ObjInvoiceDetails.photolargelocalfilepath = PresImagesinlocalpath;
                        }
                        else
                        {
                            if(ObjSDInvoiceListSavetoDB[i].ThumbNailBytes != null)
                            {
                                var PresImagesinlocalpath = await PCLHsFileSystem.StoreThumbnailImagesFile_Bytes(folderpath, Convert.FromBase64String(ObjSDInvoiceListSavetoDB[i].ThumbNailBytes), "SDUInvoiceattach");
                                ObjInvoiceDetails.photolargelocalfilepath = PresImagesinlocalpath;
                            }
                            else
                            {
                                ObjInvoiceDetails.photolargelocalfilepath = "";
                            }                            
                        }
                    }
                    catch (Exception e)
                    {
                        e.Message.ToString();
                        ObjInvoiceDetails.photolargelocalfilepath = "";
                    }
                    // The result reflects only the last invoice inserted.
                    try
                    {
                        ApiConstants._gbconnection.Insert(ObjInvoiceDetails);
                        result = true;
                    }
                    catch (Exception e)
                    {
                        e.Message.ToString();
                        result = false;
                    }
                }
            }

            return result;
        }
        /// <summary>
        /// Saves delivery staff records, with their photo stored in local files.
        /// </summary>
        public async Task<bool> InsertDelBoyListAsync(IList<ObjDelPersonList> ObjDelBoySavetoDB, PCLStorage.IFolder folderpath)
        {
            // result reflects only the last staff record's insert. A null or empty list returns
            // false.
            bool result = false;

            if (ObjDelBoySavetoDB != null && ObjDelBoySavetoDB.Count > 0)
            {
                for (int i = 0; i < ObjDelBoySavetoDB.Count; i++)
                {
                    // A fresh row object is created per staff record.
                    var ObjDelBoyDetails = new delpersonlist();
                    ObjDelBoyDetails.DeliveryPersonID = ObjDelBoySavetoDB[i].DeliveryPersonID;
                    ObjDelBoyDetails.TitleId = ObjDelBoySavetoDB[i].TitleId;
                    ObjDelBoyDetails.DeliveryPersonName = ObjDelBoySavetoDB[i].DeliveryPersonName;
                    ObjDelBoyDetails.PharmacyID = ObjDelBoySavetoDB[i].PharmacyID;
                    ObjDelBoyDetails.PhoneNumber = ObjDelBoySavetoDB[i].PhoneNumber;
                    ObjDelBoyDetails.PharmacyDeliveryId = ObjDelBoySavetoDB[i].PharmacyDeliveryId;
                    ObjDelBoyDetails.ImageName = ObjDelBoySavetoDB[i].ImageName;
                    // The path starts empty, so a missing photo or a failed store leaves "" rather
                    // than null.
                    ObjDelBoyDetails.DelPhotolocalPath = "";
                    ObjDelBoyDetails.CountryID = ObjDelBoySavetoDB[i].CountryID;
                    try
                    {
                        if (ObjDelBoySavetoDB[i].ThumbNailBytes != "")
                        {
                            // Staff photos are decoded from base64 and written to the
                            // "DelBoyphoto" folder.
                            var PresImagesinlocalpath = await PCLHsFileSystem.StoreThumbnailImagesFile_Bytes(folderpath, Convert.FromBase64String(ObjDelBoySavetoDB[i].ThumbNailBytes), "DelBoyphoto");
                            ObjDelBoyDetails.DelPhotolocalPath = PresImagesinlocalpath;
                        }
                        else
                        {
                            if (ObjDelBoySavetoDB[i].ThumbNailBytes != null)
                            {
                                var PresImagesinlocalpath = await PCLHsFileSystem.StoreThumbnailImagesFile_Bytes(folderpath, Convert.FromBase64String(ObjDelBoySavetoDB[i].ThumbNailBytes), "SDUInvoiceattach");
                                ObjDelBoyDetails.DelPhotolocalPath = PresImagesinlocalpath;
                            }
                            else
                            {
                                ObjDelBoyDetails.DelPhotolocalPath = "";
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        e.ToString();
                        ObjDelBoyDetails.DelPhotolocalPath = "";
                    }
                    try
                    {

                        // The country code is handled as on the order rows: null or empty becomes
                        // "" in both the row and the caller's item.
                        if (ObjDelBoySavetoDB[i].CountryCode == null || ObjDelBoySavetoDB[i].CountryCode == "")
                        {
                            ObjDelBoySavetoDB[i].CountryCode = "";
                            ObjDelBoyDetails.CountryCode = "";
                        }
                        else
                        {
                            ObjDelBoyDetails.CountryCode = ObjDelBoySavetoDB[i].CountryCode.ToString();
                        }

                    }
                    catch (Exception ex)
                    {
                        ex.Message.ToString();
                        if (ObjDelBoyDetails.CountryCode == null || ObjDelBoyDetails.CountryCode == "")
                        {
                            ObjDelBoyDetails.CountryCode = "";
                        }
                        else
                        {
                            ObjDelBoyDetails.CountryCode = ObjDelBoySavetoDB[i].CountryCode;
                        }

                    }
                    // The dialable number is the country code followed by the phone number, for
                    // example "+1" + "5550100" gives "+15550100". An empty code leaves only the
                    // phone number.
                    ObjDelBoyDetails.MobileNumber = ObjDelBoyDetails.CountryCode + ObjDelBoyDetails.PhoneNumber;
                    try
                    {
                        ApiConstants._gbconnection.Insert(ObjDelBoyDetails);
                        result = true;
                    }
                    catch (Exception e)
                    {
                        e.Message.ToString();
                        // The exception is dropped. Only the last record's outcome decides the
                        // value returned.
                        result = false;
                    }
                }
            }

            return result;
        }
        /// <summary>
        /// Returns the same rows as getInvoicedetailsListFromDBbyID, but as a task on the instance.
        /// </summary>
        public async Task<List<mrinvoicedetails>> GetInvoiceListFromDBbyID(int id)
        {
            var Getcoinresp = new List<mrinvoicedetails>();
            SQLite.TableQuery<mrinvoicedetails> objGetcoinresp = ApiConstants._gbconnection.Table<mrinvoicedetails>();
            Getcoinresp = objGetcoinresp.Where(x => x.OrderID == id).ToList();
            return Getcoinresp;
        }
        /// <summary>
        /// Looks staff up by DeliveryPersonID, the same ID that order rows carry in their
        /// DeliveryPersonID field.
        /// </summary>
        public async Task<List<delpersonlist>> GetDelBoyListFromDBbyID(int id)
        {
            var Getcoinresp = new List<delpersonlist>();
            SQLite.TableQuery<delpersonlist> objGetcoinresp = ApiConstants._gbconnection.Table<delpersonlist>();
            Getcoinresp = objGetcoinresp.Where(x => x.DeliveryPersonID == id).ToList();
            return Getcoinresp;
        }
        /// <summary>
        /// Saves both the medicine requests and the pharmacy orders from the history model. Display
        /// fields are formatted before storage: prices get a rupee prefix, times use 12-hour text,
        /// and distance is joined to the locality.
        /// </summary>
        public async Task<bool> InsertMedicineOrdersListAsync(MedicineOrderHistoryListModel medicineRequestDetailsList,PCLStorage.IFolder FolderPath)
        {
            // result becomes true once a row is written from either list, because both insert
            // paths set it even when they fall back to Update.
            bool result = false;
            // The model must not be null. Each of its two lists may be null or empty on its own,
            // and is then skipped.
            if (medicineRequestDetailsList.ObjMedicineRequestDetailsList != null && medicineRequestDetailsList.ObjMedicineRequestDetailsList.Count > 0)
            {
                // One row object is reused for every request, and its fields are overwritten for
                // each one.
                var objRequestDetailsdata = new medicineRequestDetails();

                for (int i = 0; i < medicineRequestDetailsList.ObjMedicineRequestDetailsList.Count; i++)
                {
                    objRequestDetailsdata.MedicineRequestDetailsID = medicineRequestDetailsList.ObjMedicineRequestDetailsList[i].MedicineRequestDetailsID;
                    objRequestDetailsdata.MedicineRequestID = medicineRequestDetailsList.ObjMedicineRequestDetailsList[i].MedicineRequestID;
                    objRequestDetailsdata.PharmacyID = medicineRequestDetailsList.ObjMedicineRequestDetailsList[i].PharmacyID;
                    objRequestDetailsdata.CreatedBy = medicineRequestDetailsList.ObjMedicineRequestDetailsList[i].CreatedBy;
                    objRequestDetailsdata.UpdatedBy = medicineRequestDetailsList.ObjMedicineRequestDetailsList[i].UpdatedBy;
                    objRequestDetailsdata.Flag = medicineRequestDetailsList.ObjMedicineRequestDetailsList[i].Flag;
                    objRequestDetailsdata.CreatedDateTime = medicineRequestDetailsList.ObjMedicineRequestDetailsList[i].CreatedDateTime;
                    objRequestDetailsdata.LastUpdateDateTime = medicineRequestDetailsList.ObjMedicineRequestDetailsList[i].LastUpdateDateTime;
                    objRequestDetailsdata.Status = medicineRequestDetailsList.ObjMedicineRequestDetailsList[i].Status;
                    objRequestDetailsdata.OTC = medicineRequestDetailsList.ObjMedicineRequestDetailsList[i].OTC;

                    // Server status text is shortened for display. "Order Requested" becomes
                    // "Awaiting" and "Order Responded" becomes "Responded". Any other status is
                    // kept as sent.
                    if (medicineRequestDetailsList.ObjMedicineRequestDetailsList[i].Status == "Order Requested")
                    {
                        objRequestDetailsdata.Status = "Awaiting";
                    }
                    else if (medicineRequestDetailsList.ObjMedicineRequestDetailsList[i].Status == "Order Responded")
                    {
                        objRequestDetailsdata.Status = "Responded";
                    }
                    else
                    {
                        objRequestDetailsdata.Status = medicineRequestDetailsList.ObjMedicineRequestDetailsList[i].Status;
                    }

                    objRequestDetailsdata.IsDigitalizedPrescription = medicineRequestDetailsList.ObjMedicineRequestDetailsList[i].IsDigitalizedPrescription;
                    objRequestDetailsdata.IsPharmacyResponded = medicineRequestDetailsList.ObjMedicineRequestDetailsList[i].IsPharmacyResponded;
                    // The price is stored as display text, for example 250 becomes "₹ 250".
                    objRequestDetailsdata.TotalPrice = "₹ " + medicineRequestDetailsList.ObjMedicineRequestDetailsList[i].TotalPrice;
                    objRequestDetailsdata.DeliveryTill = medicineRequestDetailsList.ObjMedicineRequestDetailsList[i].DeliveryTill;
                    objRequestDetailsdata.GooglePlaceId = medicineRequestDetailsList.ObjMedicineRequestDetailsList[i].GooglePlaceId;
                    objRequestDetailsdata.Latitude = medicineRequestDetailsList.ObjMedicineRequestDetailsList[i].Latitude;
                    objRequestDetailsdata.Longitude = medicineRequestDetailsList.ObjMedicineRequestDetailsList[i].Longitude;
                    objRequestDetailsdata.DeliveryAddress = medicineRequestDetailsList.ObjMedicineRequestDetailsList[i].DeliveryAddress;
                    objRequestDetailsdata.SpecialInstructions = medicineRequestDetailsList.ObjMedicineRequestDetailsList[i].SpecialInstructions;
                    objRequestDetailsdata.Locality = medicineRequestDetailsList.ObjMedicineRequestDetailsList[i].Locality;
                    objRequestDetailsdata.GoogleLocation = medicineRequestDetailsList.ObjMedicineRequestDetailsList[i].GoogleLocation;

                    objRequestDetailsdata.MedicineResponseId = medicineRequestDetailsList.ObjMedicineRequestDetailsList[i].MedicineResponseId;
                    objRequestDetailsdata.RefreshDateTime = medicineRequestDetailsList.ObjMedicineRequestDetailsList[i].RefreshDateTime;
                    objRequestDetailsdata.PharmacyName = medicineRequestDetailsList.ObjMedicineRequestDetailsList[i].PharmacyName;
                    objRequestDetailsdata.Is24Hours = medicineRequestDetailsList.ObjMedicineRequestDetailsList[i].Is24Hours;

                    objRequestDetailsdata.Phone = medicineRequestDetailsList.ObjMedicineRequestDetailsList[i].Phone;
                    // Request rows always store an empty InitiateDeliveryDateTime. Only the order
                    // rows further down fill it in.
                    objRequestDetailsdata.InitiateDeliveryDateTime = "";
                    // Opening hours are turned from 24-hour TimeSpan text into 12-hour text.
                    // "13:05" becomes "01:05 PM", "00:30" becomes "12:30 AM" and "12:00" becomes
                    // "12:00 PM".
                    if (!string.IsNullOrEmpty(medicineRequestDetailsList.ObjMedicineRequestDetailsList[i].FromTime) && !string.IsNullOrEmpty(medicineRequestDetailsList.ObjMedicineRequestDetailsList[i].ToTime))
                    {
                        // TimeSpan.Parse is outside any try. Text it cannot read, such as "9 AM",
                        // throws FormatException and ends the method, leaving the later requests
                        // and all orders unsaved.
                        TimeSpan objTimefrom = TimeSpan.Parse(medicineRequestDetailsList.ObjMedicineRequestDetailsList[i].FromTime);
                        // Only the Hours and Minutes components are used. Seconds are dropped, so
                        // "09:30:45" gives "09:30 AM".
                        int hoursfrom = objTimefrom.Hours;
                        int minutesfrom = objTimefrom.Minutes;
                        string AM_PMfrom = "AM";
                        if (hoursfrom == 0)
                        {
                            // Hour 0 is shown as 12 and keeps AM, so "00:30" reads as
                            // midnight-half-past in 12-hour form.
                            hoursfrom = 12;
                        }
                        else if (hoursfrom == 12)
                        {
                            // 12 pm represents 12 noon
                            AM_PMfrom = "PM";
                        }
                        else if (hoursfrom > 12)
                        {
                            // Hours 13 to 23 drop by 12 and switch to PM, so 18 becomes 6, which
                            // is then padded to "06".
                            hoursfrom -= 12;
                            AM_PMfrom = "PM";
                        }
                        // PadLeft(2, '0') makes single digits two characters wide, so hour 9 and
                        // minute 5 give "09:05 AM".
                        objRequestDetailsdata.FromTime = string.Format("{0}:{1} {2}", hoursfrom.ToString().PadLeft(2, '0'), minutesfrom.ToString().PadLeft(2, '0'), AM_PMfrom);
                        // The closing time goes through the same steps as the opening time, with
                        // its own variables.
                        TimeSpan objTimeto = TimeSpan.Parse(medicineRequestDetailsList.ObjMedicineRequestDetailsList[i].ToTime);
                        int hoursto = objTimeto.Hours;
                        int minutesto = objTimeto.Minutes;
                        string AM_PMto = "AM";
                        // Following the above conversion we need to set the right AM or PM
                        if (hoursto == 0)
                        {
                            hoursto = 12;
                        }
                        else if (hoursto == 12)
                        {
                            // 12 pm represents 12 noon
                            AM_PMto = "PM";
                        }
                        else if (hoursto > 12)
                        {
                            hoursto -= 12;
                            AM_PMto = "PM";
                        }
                        objRequestDetailsdata.ToTime = string.Format("{0}:{1} {2}", hoursto.ToString().PadLeft(2, '0'), minutesto.ToString().PadLeft(2, '0'), AM_PMto);
                    }
                    else
                    {
                        // Unless both times are present, both are cleared, so a lone opening time
                        // is not kept.
                        objRequestDetailsdata.FromTime = "";
                        objRequestDetailsdata.ToTime = "";
                    }


                    // A 24-hour pharmacy shows "24Hours". Otherwise the timing reads like "09:00
                    // AM To 09:00 PM".
                    if (medicineRequestDetailsList.ObjMedicineRequestDetailsList[i].Is24Hours == true)
                    {
                        // For a 24-hour pharmacy, the formatted times are still stored, but
                        // PharmacyTiming ignores them.
                        objRequestDetailsdata.PharmacyTiming = "24Hours";
                    }
                    else if (medicineRequestDetailsList.ObjMedicineRequestDetailsList[i].Is24Hours == false)
                    {
                        // With both times missing, this gives " To ", because both parts are empty
                        // strings.
                        objRequestDetailsdata.PharmacyTiming = objRequestDetailsdata.FromTime + " To " + objRequestDetailsdata.ToTime;
                    }

                    objRequestDetailsdata.Kilometers = medicineRequestDetailsList.ObjMedicineRequestDetailsList[i].Kilometers;
                    // Distance display joins the locality, a comma, the kilometers and "Kms", for
                    // example "Central,3.2Kms".
                    objRequestDetailsdata.Kilometers = objRequestDetailsdata.Locality + "," + objRequestDetailsdata.Kilometers + "Kms";
                    objRequestDetailsdata.ImageName = medicineRequestDetailsList.ObjMedicineRequestDetailsList[i].ImageName;
                    objRequestDetailsdata.LargeImgBlobURL = medicineRequestDetailsList.ObjMedicineRequestDetailsList[i].LargeImgBlobURL;
                    try
                    {

                        // A non-null thumbnail is written to the "ordersPharmacy" folder. A null
                        // one uses the bundled default image. A failure while storing leaves the
                        // path empty.
                        if (medicineRequestDetailsList.ObjMedicineRequestDetailsList[i].ThumbNailBytes != null)
                        {
                            // The request thumbnail is passed to the store with no base64
                            // decoding, unlike the invoice and staff thumbnails.
                            var PharmacyImage = await PCLHsFileSystem.StoreThumbnailImagesFile_Bytes(FolderPath, medicineRequestDetailsList.ObjMedicineRequestDetailsList[i].ThumbNailBytes, "ordersPharmacy");
                            objRequestDetailsdata.PhotolocalPath = PharmacyImage;
                            // The raw thumbnail is kept on the row next to its file path.
                            objRequestDetailsdata.ThumbNailBytes = medicineRequestDetailsList.ObjMedicineRequestDetailsList[i].ThumbNailBytes;

                        }
                        else
                        {
                            objRequestDetailsdata.PhotolocalPath = string.Format("res:default_image");
                            objRequestDetailsdata.ThumbNailBytes = medicineRequestDetailsList.ObjMedicineRequestDetailsList[i].ThumbNailBytes;
                        }

                    }
                    catch (Exception e)
                    {
                        e.ToString();
                        objRequestDetailsdata.PhotolocalPath = "";

                    }


                    objRequestDetailsdata.CountryID = medicineRequestDetailsList.ObjMedicineRequestDetailsList[i].CountryID;
                    // The code is copied first and then normalised in the try below, so null or
                    // empty ends up as "".
                    objRequestDetailsdata.CountryCode = medicineRequestDetailsList.ObjMedicineRequestDetailsList[i].CountryCode;
                    try
                    {
                        if (medicineRequestDetailsList.ObjMedicineRequestDetailsList[i].CountryCode == null || medicineRequestDetailsList.ObjMedicineRequestDetailsList[i].CountryCode == "")
                        {
                            medicineRequestDetailsList.ObjMedicineRequestDetailsList[i].CountryCode = "";
                            objRequestDetailsdata.CountryCode = "";
                        }
                        else
                        {
                            objRequestDetailsdata.CountryCode = medicineRequestDetailsList.ObjMedicineRequestDetailsList[i].CountryCode.ToString();
                        }

                    }
                    catch (Exception ex)
                    {
                        ex.Message.ToString();

                    }
                    // A request already stored is updated instead, and the result stays true.
                    try
                    {
                        ApiConstants._gbconnection.Insert(objRequestDetailsdata);
                        result = true;
                    }
                    catch (Exception e)
                    {
                        // result is set before Update runs. If Update then throws, the exception
                        // still leaves the method.
                        result = true;
                        ApiConstants._gbconnection.Update(objRequestDetailsdata);
                        e.Message.ToString();
                    }
                }

            }
            // Pharmacy orders are saved after the requests. One row object is reused across the
            // loop in the same way.
            if (medicineRequestDetailsList.ObjPharmacyOrdersList != null && medicineRequestDetailsList.ObjPharmacyOrdersList.Count > 0)
            {
                // One orderdetailslist object is reused for every order, and each field below is
                // overwritten on each pass.
                var objOrderDetailsdata = new orderdetailslist();

                for (int i = 0; i < medicineRequestDetailsList.ObjPharmacyOrdersList.Count; i++)
                {
                    objOrderDetailsdata.OrderID = medicineRequestDetailsList.ObjPharmacyOrdersList[i].OrderID;
                    objOrderDetailsdata.UserID = medicineRequestDetailsList.ObjPharmacyOrdersList[i].UserID;
                    objOrderDetailsdata.UserName = medicineRequestDetailsList.ObjPharmacyOrdersList[i].UserName;
                    objOrderDetailsdata.PhotoPath = medicineRequestDetailsList.ObjPharmacyOrdersList[i].PhotoPath;
                    objOrderDetailsdata.Locality = medicineRequestDetailsList.ObjPharmacyOrdersList[i].Locality;
                    objOrderDetailsdata.Latitude = medicineRequestDetailsList.ObjPharmacyOrdersList[i].Latitude;
                    objOrderDetailsdata.ContactNumber = medicineRequestDetailsList.ObjPharmacyOrdersList[i].ContactNumber;
                    objOrderDetailsdata.Kilometers = medicineRequestDetailsList.ObjPharmacyOrdersList[i].Kilometers;
                    // Order rows get the same "Locality,KilometersKms" text as request rows. An
                    // empty locality gives text such as ",3.2Kms".
                    objOrderDetailsdata.Kilometers = objOrderDetailsdata.Locality + "," + objOrderDetailsdata.Kilometers + "Kms";
                    objOrderDetailsdata.PostalCode = medicineRequestDetailsList.ObjPharmacyOrdersList[i].PostalCode;
                    objOrderDetailsdata.UserGooglePlaceID = medicineRequestDetailsList.ObjPharmacyOrdersList[i].UserGooglePlaceID;
                    objOrderDetailsdata.DeliveryAddress = medicineRequestDetailsList.ObjPharmacyOrdersList[i].DeliveryAddress;
                    objOrderDetailsdata.Discount = medicineRequestDetailsList.ObjPharmacyOrdersList[i].Discount;
                    objOrderDetailsdata.DiscountValue = medicineRequestDetailsList.ObjPharmacyOrdersList[i].DiscountValue;
                    objOrderDetailsdata.AdditionalDiscount = medicineRequestDetailsList.ObjPharmacyOrdersList[i].AdditionalDiscount;
                    objOrderDetailsdata.AdditionalDiscountValue = medicineRequestDetailsList.ObjPharmacyOrdersList[i].AdditionalDiscountValue;

                    objOrderDetailsdata.ResponseID = medicineRequestDetailsList.ObjPharmacyOrdersList[i].ResponseID;
                    objOrderDetailsdata.PharmacyId = medicineRequestDetailsList.ObjPharmacyOrdersList[i].PharmacyId;
                    objOrderDetailsdata.MedicineRequestID = medicineRequestDetailsList.ObjPharmacyOrdersList[i].MedicineRequestID;
                    objOrderDetailsdata.MedicinePrescriptionID = medicineRequestDetailsList.ObjPharmacyOrdersList[i].MedicinePrescriptionID;
                    objOrderDetailsdata.ItemsAvailable = medicineRequestDetailsList.ObjPharmacyOrdersList[i].ItemsAvailable;
                    objOrderDetailsdata.IsQuantityChanged = medicineRequestDetailsList.ObjPharmacyOrdersList[i].IsQuantityChanged;
                    // Status is shortened with the same two mappings as the request rows, and
                    // other values are kept as sent.
                    if (medicineRequestDetailsList.ObjPharmacyOrdersList[i].Status == "Order Requested")
                    {
                        objOrderDetailsdata.Status = "Awaiting";
                    }
                    else if (medicineRequestDetailsList.ObjPharmacyOrdersList[i].Status == "Order Responded")
                    {
                        objOrderDetailsdata.Status = "Responded";
                    }
                    else
                    {
                        objOrderDetailsdata.Status = medicineRequestDetailsList.ObjPharmacyOrdersList[i].Status;
                    }

                    objOrderDetailsdata.MedicineItemsOrderStatus = medicineRequestDetailsList.ObjPharmacyOrdersList[i].MedicineItemsOrderStatus;
                    // Amounts are stored as display text with the rupee prefix, for example 120.5
                    // becomes "₹ 120.5", so reading them as numbers needs the prefix removed
                    // first.
                    objOrderDetailsdata.TotalAmountOrdered = "₹ " + medicineRequestDetailsList.ObjPharmacyOrdersList[i].TotalAmountOrdered;
                    objOrderDetailsdata.TotalAmountSold = "₹ " + medicineRequestDetailsList.ObjPharmacyOrdersList[i].TotalAmountSold;
                    objOrderDetailsdata.InitiateDeliveryRemarks = medicineRequestDetailsList.ObjPharmacyOrdersList[i].InitiateDeliveryRemarks;
                    objOrderDetailsdata.ConfirmOrderDateTime = medicineRequestDetailsList.ObjPharmacyOrdersList[i].ConfirmOrderDateTime;
                    objOrderDetailsdata.ConfirmOrderRemarks = medicineRequestDetailsList.ObjPharmacyOrdersList[i].ConfirmOrderRemarks;
                    objOrderDetailsdata.DeliveryLatitude = medicineRequestDetailsList.ObjPharmacyOrdersList[i].DeliveryLatitude;
                    objOrderDetailsdata.DeliveryLongitude = medicineRequestDetailsList.ObjPharmacyOrdersList[i].DeliveryLongitude;
                    objOrderDetailsdata.GooglePlaceID = medicineRequestDetailsList.ObjPharmacyOrdersList[i].GooglePlaceID;
                    objOrderDetailsdata.ReceivedDateTime = medicineRequestDetailsList.ObjPharmacyOrdersList[i].ReceivedDateTime;
                    objOrderDetailsdata.CreatedBy = medicineRequestDetailsList.ObjPharmacyOrdersList[i].CreatedBy;
                    objOrderDetailsdata.UpdatedBy = medicineRequestDetailsList.ObjPharmacyOrdersList[i].UpdatedBy;
                    objOrderDetailsdata.LanguageType = medicineRequestDetailsList.ObjPharmacyOrdersList[i].LanguageType;
                    objOrderDetailsdata.PaymentModeID = medicineRequestDetailsList.ObjPharmacyOrdersList[i].PaymentModeID;
                    objOrderDetailsdata.DeliveryPersonID = medicineRequestDetailsList.ObjPharmacyOrdersList[i].DeliveryPersonID;
                    objOrderDetailsdata.ByteStream = medicineRequestDetailsList.ObjPharmacyOrdersList[i].ByteStream;
                    objOrderDetailsdata.UndeliveredReasonID = medicineRequestDetailsList.ObjPharmacyOrdersList[i].UndeliveredReasonID;
                    objOrderDetailsdata.UndeliveredReason = medicineRequestDetailsList.ObjPharmacyOrdersList[i].UndeliveredReason;
                    objOrderDetailsdata.UserThumbnailBytes = medicineRequestDetailsList.ObjPharmacyOrdersList[i].UserThumbnailBytes;
                    objOrderDetailsdata.CountryID = medicineRequestDetailsList.ObjPharmacyOrdersList[i].CountryID;
                    // CountryCode is set here and set again after the date handling, where null or
                    // empty becomes "".
                    objOrderDetailsdata.CountryCode = medicineRequestDetailsList.ObjPharmacyOrdersList[i].CountryCode;

                    // The date is parsed even when the text is empty, so the date part is always
                    // written out as dd-MM-yyyy.
                    DateTime day = Utils.StringDateToDateTime(medicineRequestDetailsList.ObjPharmacyOrdersList[i].InitiateDeliveryDateTime.ToString());

                    // With a time present, the value becomes a date plus 12-hour time, for example
                    // "05-03-2024 02:15 PM". An empty source keeps the date part only.
                    if (medicineRequestDetailsList.ObjPharmacyOrdersList[i].InitiateDeliveryDateTime != "")
                    {
                        // The same source text is converted a second time, and only its time of
                        // day is used.
                        DateTime FromTime = Utils.StringDateToDateTime(medicineRequestDetailsList.ObjPharmacyOrdersList[i].InitiateDeliveryDateTime);
                        var nowFromTime = FromTime.TimeOfDay;
                        int hoursFrom = nowFromTime.Hours;
                        int minutesFrom = nowFromTime.Minutes;
                        string AM_PMFrom = "AM";
                        // Same 12-hour rule as the opening times: 0 becomes 12 AM, 12 stays PM,
                        // and 13 to 23 subtract 12.
                        if (hoursFrom == 0)
                        {
                            hoursFrom = 12;
                        }
                        else if (hoursFrom == 12)
                        {
                            // 12 pm represents 12 noon
                            AM_PMFrom = "PM";
                        }
                        else if (hoursFrom > 12)
                        {
                            hoursFrom -= 12;
                            AM_PMFrom = "PM";
                        }

                        // Date and time are joined with a single space, and the time part always
                        // has the form hh:mm followed by AM or PM.
                        objOrderDetailsdata.InitiateDeliveryDateTime = day.ToString("dd-MM-yyyy") + " " + string.Format("{0}:{1} {2}", hoursFrom.ToString().PadLeft(2, '0'), minutesFrom.ToString().PadLeft(2, '0'), AM_PMFrom);
                    }
                    else
                    {
                        objOrderDetailsdata.InitiateDeliveryDateTime = day.ToString("dd-MM-yyyy");
                    }

                    // ConfirmOrderDateTime gets the same date-then-time treatment as the delivery
                    // start time.
                    DateTime ConfirmOrderDateTime = Utils.StringDateToDateTime(medicineRequestDetailsList.ObjPharmacyOrdersList[i].ConfirmOrderDateTime.ToString());

                    // Only a non-empty source gets a time appended. The empty case keeps only the
                    // date text.
                    if (medicineRequestDetailsList.ObjPharmacyOrdersList[i].ConfirmOrderDateTime != "")
                    {
                        DateTime ConfirmOrderDateTimetime = Utils.StringDateToDateTime(medicineRequestDetailsList.ObjPharmacyOrdersList[i].ConfirmOrderDateTime);

                        var nowConfirmOrderDateTimetime = ConfirmOrderDateTimetime.TimeOfDay;
                        int hoursConfirmTimeDay = nowConfirmOrderDateTimetime.Hours;
                        int minutesConfirmTimeDay = nowConfirmOrderDateTimetime.Minutes;
                        string AM_PMConfirm = "AM";
                        if (hoursConfirmTimeDay == 0)
                        {
                            hoursConfirmTimeDay = 12;
                        }
                        else if (hoursConfirmTimeDay == 12)
                        {
                            // 12 pm represents 12 noon
                            AM_PMConfirm = "PM";
                        }
                        else if (hoursConfirmTimeDay > 12)
                        {
                            hoursConfirmTimeDay -= 12;
                            AM_PMConfirm = "PM";
                        }

                        objOrderDetailsdata.ConfirmOrderDateTime = ConfirmOrderDateTime.ToString("dd-MM-yyyy") + " " + string.Format("{0}:{1} {2}", hoursConfirmTimeDay.ToString().PadLeft(2, '0'), minutesConfirmTimeDay.ToString().PadLeft(2, '0'), AM_PMConfirm);
                    }
                    else
                    {
                        objOrderDetailsdata.ConfirmOrderDateTime = ConfirmOrderDateTime.ToString("dd-MM-yyyy");
                    }


                    objOrderDetailsdata.PharmacyRejectReason = medicineRequestDetailsList.ObjPharmacyOrdersList[i].PharmacyRejectReason;
                    try
                    {
                        if (medicineRequestDetailsList.ObjPharmacyOrdersList[i].CountryCode == null || medicineRequestDetailsList.ObjPharmacyOrdersList[i].CountryCode == "")
                        {
                            medicineRequestDetailsList.ObjPharmacyOrdersList[i].CountryCode = "";
                            objOrderDetailsdata.CountryCode = "";
                        }
                        else
                        {
                            objOrderDetailsdata.CountryCode = medicineRequestDetailsList.ObjPharmacyOrdersList[i].CountryCode.ToString();
                        }

                    }
                    catch (Exception ex)
                    {
                        ex.Message.ToString();
                       
                    }
                    objOrderDetailsdata.MyMedicineID = medicineRequestDetailsList.ObjPharmacyOrdersList[i].MyMedicineID;
                    objOrderDetailsdata.IsPendingFeedback = medicineRequestDetailsList.ObjPharmacyOrdersList[i].IsPendingFeedback;
                    // The order totals are stored with the rupee prefix, like the totals above.
                    objOrderDetailsdata.PharmacyOrderTotal = "₹ " + medicineRequestDetailsList.ObjPharmacyOrdersList[i].PharmacyOrderTotal;
                    objOrderDetailsdata.GrandTotalPrice = "₹ " + medicineRequestDetailsList.ObjPharmacyOrdersList[i].GrandTotalPrice;
                    objOrderDetailsdata.UserConfirmedPrice = "₹ " + medicineRequestDetailsList.ObjPharmacyOrdersList[i].UserConfirmedPrice;
                    objOrderDetailsdata.DeliveryTimeID = medicineRequestDetailsList.ObjPharmacyOrdersList[i].DeliveryTimeID;
                    objOrderDetailsdata.RefreshDateTime = medicineRequestDetailsList.ObjPharmacyOrdersList[i].RefreshDateTime;
                    objOrderDetailsdata.PharmacyName = medicineRequestDetailsList.ObjPharmacyOrdersList[i].PharmacyName;

                    objOrderDetailsdata.Gstid = medicineRequestDetailsList.ObjPharmacyOrdersList[i].Gstid;
                    // GST amount, promo discount and delivery charges are stored as bare text with
                    // no rupee prefix, unlike the totals above.
                    objOrderDetailsdata.GSTAmount = medicineRequestDetailsList.ObjPharmacyOrdersList[i].GSTAmount.ToString();
                    objOrderDetailsdata.PromoDiscountPrice = medicineRequestDetailsList.ObjPharmacyOrdersList[i].PromoDiscountPrice.ToString();
                    objOrderDetailsdata.DeliveryCharges = medicineRequestDetailsList.ObjPharmacyOrdersList[i].DeliveryCharges.ToString();
                    
                    // Pharmacy hours use the same 12-hour conversion as the request rows.
                    if (!string.IsNullOrEmpty(medicineRequestDetailsList.ObjPharmacyOrdersList[i].FromTime) && !string.IsNullOrEmpty(medicineRequestDetailsList.ObjPharmacyOrdersList[i].ToTime))
                    {
                        // This parse is also unguarded. A bad time ends the method, and the orders
                        // already saved stay in the table.
                        TimeSpan objTimefrom = TimeSpan.Parse(medicineRequestDetailsList.ObjPharmacyOrdersList[i].FromTime);
                        int hoursfrom = objTimefrom.Hours;
                        int minutesfrom = objTimefrom.Minutes;
                        string AM_PMfrom = "AM";
                        if (hoursfrom == 0)
                        {
                            hoursfrom = 12;
                        }
                        else if (hoursfrom == 12)
                        {
                            // 12 pm represents 12 noon
                            AM_PMfrom = "PM";
                        }
                        else if (hoursfrom > 12)
                        {
                            hoursfrom -= 12;
                            AM_PMfrom = "PM";
                        }
                        objOrderDetailsdata.FromTime = string.Format("{0}:{1} {2}", hoursfrom.ToString().PadLeft(2, '0'), minutesfrom.ToString().PadLeft(2, '0'), AM_PMfrom);
                        TimeSpan objTimeto = TimeSpan.Parse(medicineRequestDetailsList.ObjPharmacyOrdersList[i].ToTime);
                        int hoursto = objTimeto.Hours;
                        int minutesto = objTimeto.Minutes;
                        string AM_PMto = "AM";
                        // Following the above conversion we need to set the right AM or PM
                        if (hoursto == 0)
                        {
                            hoursto = 12;
                        }
                        else if (hoursto == 12)
                        {
                            // 12 pm represents 12 noon
                            AM_PMto = "PM";
                        }
                        else if (hoursto > 12)
                        {
                            hoursto -= 12;
                            AM_PMto = "PM";
                        }
                        objOrderDetailsdata.ToTime = string.Format("{0}:{1} {2}", hoursto.ToString().PadLeft(2, '0'), minutesto.ToString().PadLeft(2, '0'), AM_PMto);
                    }
                    else
                    {
                        objOrderDetailsdata.FromTime = "";
                        objOrderDetailsdata.ToTime = "";
                    }
                    // PharmacyTiming follows the same rule as on the request rows.
                    if (medicineRequestDetailsList.ObjPharmacyOrdersList[i].Is24Hours == true)
                    {
                        objOrderDetailsdata.PharmacyTiming = "24Hours";
                    }
                    else if (medicineRequestDetailsList.ObjPharmacyOrdersList[i].Is24Hours == false)
                    {
                        objOrderDetailsdata.PharmacyTiming = objOrderDetailsdata.FromTime + " To " + objOrderDetailsdata.ToTime;
                    }
                    objOrderDetailsdata.Phone = medicineRequestDetailsList.ObjPharmacyOrdersList[i].Phone;

                    objOrderDetailsdata.ImageName = medicineRequestDetailsList.ObjPharmacyOrdersList[i].ImageName;
                    objOrderDetailsdata.LargeImgBlobURL = medicineRequestDetailsList.ObjPharmacyOrdersList[i].LargeImgBlobURL;
                  
                    try
                    {

                        // The order thumbnail goes to the "Pharmacyorders" folder. The default
                        // image is used when none is sent, and the path is left empty if storing
                        // fails.
                        if (medicineRequestDetailsList.ObjPharmacyOrdersList[i].ThumbNailBytes != null)
                        {
                            // Order thumbnails go to the "Pharmacyorders" folder and are passed
                            // undecoded, as on the request rows.
                            var PharmacyOrders = await PCLHsFileSystem.StoreThumbnailImagesFile_Bytes(FolderPath, medicineRequestDetailsList.ObjPharmacyOrdersList[i].ThumbNailBytes, "Pharmacyorders");
                            objOrderDetailsdata.PhotolocalPath = PharmacyOrders;

                        }
                        else
                        {
                            objOrderDetailsdata.PhotolocalPath = string.Format("res:default_image");
                        }

                    }
                    catch (Exception e)
                    {
                        e.ToString();
                        objOrderDetailsdata.PhotolocalPath = "";

                    }


                    try
                    {
                        // Same Insert-then-Update fallback as the request rows.
                        ApiConstants._gbconnection.Insert(objOrderDetailsdata);
                        result = true;
                    }
                    catch (Exception e)
                    {
                        result = true;
                        ApiConstants._gbconnection.Update(objOrderDetailsdata);
                        e.Message.ToString();
                    }
                }

            }
            // Returns false only when neither list had any item, because every write path, the
            // Update fallback included, sets result to true.
            return result;
        }
        /// <summary>
        /// Returns the stored details for one request, newest detail ID first.
        /// </summary>
        public static async Task<List<medicineRequestDetails>> getMedRespondedordersFromDB(int Id)
        {
            var AllUsers = new List<medicineRequestDetails>();

            // MedicineRequestID is filtered and MedicineRequestDetailsID is sorted descending
            // inside the SQL, before ToList runs.
            var PatientUserdata = ApiConstants._gbconnection.Table<medicineRequestDetails>().Where(x => x.MedicineRequestID.Equals(Id)).OrderByDescending(x => x.MedicineRequestDetailsID).ToList();
            AllUsers = PatientUserdata.ToList();
            return AllUsers;
        }
        /// <summary>
        /// Returns the orders for one request, highest order ID first.
        /// </summary>
        public static async Task<List<orderdetailslist>> getMedConfirmedordersFromDB(int Id)
        {
            var AllUsers = new List<orderdetailslist>();

            // The filter on MedicineRequestID and the descending sort on OrderID both run in SQL,
            // so the newest order IDs come first.
            var PatientUserdata = ApiConstants._gbconnection.Table<orderdetailslist>().Where(x => x.MedicineRequestID.Equals(Id)).OrderByDescending(x => x.OrderID).ToList();
            AllUsers = PatientUserdata.ToList();
            return AllUsers;
        }

       
    }
}
