/*
 * Copies one pharmacy-response model from the web API into the app's local SQLite database through
 * the shared connection ApiConstants._gbconnection. A single method walks five optional lists in a
 * fixed order: prescription response details, promo offers, digitized medicines, non-digitized
 * medicines and OTC medicines. It maps each item onto a table row object and writes it. Every
 * write tries Insert first and falls back to Update on the same object when Insert throws, so
 * saving a response again replaces rows that already exist. Thumbnail images are written as files
 * under the caller's folder through PCLHsFileSystem, and only those file writes are awaited.
 */
using System;
using System.Threading.Tasks;
using PCLStorage;
using CynoRex.Models.WebApiModelAsync;
using CynoRex.Services.DataBase.Tables;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBInterfaces;
using SQLite;
namespace CynoRex.Services.DataBase.DBServices
{
    public partial class PharmacyDBServices : IPharmacyDBServices
    {

        /// <summary>
        /// Returns false when all five lists are null or empty, and true once a counted write
        /// succeeds. The model itself must not be null, because its lists are read without a check.
        /// FolderPath goes unchanged to the thumbnail writers. Exceptions from TimeSpan.Parse, or
        /// from an Update inside a catch block, are not caught and leave the method. Rows written
        /// before that point stay in the table, since each row goes through its own call.
        /// </summary>
        public async Task<bool> InsertOrderRespondedPharmacieswithPrescriptionDetailsListAsync(PharmacyResponsesDetailsModel myOrderrespondedpharmacieslist, IFolder FolderPath)
        {
            // Stays false unless a write in one of the blocks below marks it, so a call with
            // nothing to save returns false.
            bool result = false;
            // Null and empty lists are both skipped, so a response with no prescription details
            // still goes on to the promo, medicine and OTC blocks.
            if (myOrderrespondedpharmacieslist.ObjDetailsofPrescriptionList != null && myOrderrespondedpharmacieslist.ObjDetailsofPrescriptionList.Count > 0)
            {
                int pharmlist;
                // One row object serves the whole loop. Each pass overwrites its fields and writes
                // it, so a field that a pass leaves unassigned carries the previous item's value.
                orderrespondeddetails objPharmacyListdata = new orderrespondeddetails();
                // Items are written in list order, one row per item.
                for (pharmlist = 0; pharmlist < myOrderrespondedpharmacieslist.ObjDetailsofPrescriptionList.Count; pharmlist++)
                {
                    objPharmacyListdata.MedicineResponseID = myOrderrespondedpharmacieslist.ObjDetailsofPrescriptionList[pharmlist].MedicineResponseID;
                    objPharmacyListdata.MedicineRequestID = myOrderrespondedpharmacieslist.ObjDetailsofPrescriptionList[pharmlist].MedicineRequestID;
                    objPharmacyListdata.MedicinePrescriptionID = myOrderrespondedpharmacieslist.ObjDetailsofPrescriptionList[pharmlist].MedicinePrescriptionID;
                    objPharmacyListdata.PharmacyID = myOrderrespondedpharmacieslist.ObjDetailsofPrescriptionList[pharmlist].PharmacyID;
                    objPharmacyListdata.UserID = myOrderrespondedpharmacieslist.ObjDetailsofPrescriptionList[pharmlist].UserID;
                    objPharmacyListdata.PharmacyName = myOrderrespondedpharmacieslist.ObjDetailsofPrescriptionList[pharmlist].PharmacyName;
                    objPharmacyListdata.ContactName = myOrderrespondedpharmacieslist.ObjDetailsofPrescriptionList[pharmlist].ContactName;
                    objPharmacyListdata.Locality = myOrderrespondedpharmacieslist.ObjDetailsofPrescriptionList[pharmlist].Locality;
                    objPharmacyListdata.Kilometers = myOrderrespondedpharmacieslist.ObjDetailsofPrescriptionList[pharmlist].Kilometers;
                    objPharmacyListdata.Address = myOrderrespondedpharmacieslist.ObjDetailsofPrescriptionList[pharmlist].Address;
                    objPharmacyListdata.ItemsAvailable = myOrderrespondedpharmacieslist.ObjDetailsofPrescriptionList[pharmlist].ItemsAvailable;
                    objPharmacyListdata.IsQuantityChanged = myOrderrespondedpharmacieslist.ObjDetailsofPrescriptionList[pharmlist].IsQuantityChanged;
                    objPharmacyListdata.MedicineDiscount = myOrderrespondedpharmacieslist.ObjDetailsofPrescriptionList[pharmlist].MedicineDiscount;
                    objPharmacyListdata.NonMedicineDiscount = myOrderrespondedpharmacieslist.ObjDetailsofPrescriptionList[pharmlist].NonMedicineDiscount;
                    objPharmacyListdata.Is24Hours = myOrderrespondedpharmacieslist.ObjDetailsofPrescriptionList[pharmlist].Is24Hours;
                    objPharmacyListdata.Phone = myOrderrespondedpharmacieslist.ObjDetailsofPrescriptionList[pharmlist].Phone;
                    objPharmacyListdata.Description = myOrderrespondedpharmacieslist.ObjDetailsofPrescriptionList[pharmlist].Description;
                    objPharmacyListdata.Price = myOrderrespondedpharmacieslist.ObjDetailsofPrescriptionList[pharmlist].Price;
                    objPharmacyListdata.AdditionalDiscount = myOrderrespondedpharmacieslist.ObjDetailsofPrescriptionList[pharmlist].AdditionalDiscount;
                    objPharmacyListdata.DiscountValue = myOrderrespondedpharmacieslist.ObjDetailsofPrescriptionList[pharmlist].DiscountValue;
                    objPharmacyListdata.TotalPrice = myOrderrespondedpharmacieslist.ObjDetailsofPrescriptionList[pharmlist].TotalPrice;
                    objPharmacyListdata.Status = myOrderrespondedpharmacieslist.ObjDetailsofPrescriptionList[pharmlist].Status;
                    objPharmacyListdata.DeliveryBy = myOrderrespondedpharmacieslist.ObjDetailsofPrescriptionList[pharmlist].DeliveryBy;
                    objPharmacyListdata.DeliveryTill = myOrderrespondedpharmacieslist.ObjDetailsofPrescriptionList[pharmlist].DeliveryTill;
                    objPharmacyListdata.GooglePlaceID = myOrderrespondedpharmacieslist.ObjDetailsofPrescriptionList[pharmlist].GooglePlaceID;
                    objPharmacyListdata.DeliveryAddress = myOrderrespondedpharmacieslist.ObjDetailsofPrescriptionList[pharmlist].DeliveryAddress;
                    objPharmacyListdata.SpecialInstructions = myOrderrespondedpharmacieslist.ObjDetailsofPrescriptionList[pharmlist].SpecialInstructions;
                    objPharmacyListdata.Location = myOrderrespondedpharmacieslist.ObjDetailsofPrescriptionList[pharmlist].Location;
                    objPharmacyListdata.LanguageType = myOrderrespondedpharmacieslist.ObjDetailsofPrescriptionList[pharmlist].LanguageType;
                    objPharmacyListdata.RefreshDateTime = myOrderrespondedpharmacieslist.ObjDetailsofPrescriptionList[pharmlist].RefreshDateTime;
                    objPharmacyListdata.ImageName = myOrderrespondedpharmacieslist.ObjDetailsofPrescriptionList[pharmlist].ImageName;
                    objPharmacyListdata.LargeImgBlobURL = myOrderrespondedpharmacieslist.ObjDetailsofPrescriptionList[pharmlist].LargeImgBlobURL;
                    // The raw thumbnail is kept on the row as well as written to a file below, so
                    // the row holds both the data and PhotolocalPath.
                    objPharmacyListdata.bytes = myOrderrespondedpharmacieslist.ObjDetailsofPrescriptionList[pharmlist].ThumbnailBytes;
                    objPharmacyListdata.Remarks = myOrderrespondedpharmacieslist.ObjDetailsofPrescriptionList[pharmlist].Remarks;
                    objPharmacyListdata.GoogleLocation = myOrderrespondedpharmacieslist.ObjDetailsofPrescriptionList[pharmlist].GoogleLocation;
                    objPharmacyListdata.AdditionalDiscountValue = myOrderrespondedpharmacieslist.ObjDetailsofPrescriptionList[pharmlist].AdditionalDiscountValue;
                    objPharmacyListdata.Discount = myOrderrespondedpharmacieslist.ObjDetailsofPrescriptionList[pharmlist].Discount;
                    objPharmacyListdata.CountryID = myOrderrespondedpharmacieslist.ObjDetailsofPrescriptionList[pharmlist].CountryID;
                    objPharmacyListdata.Gstid = myOrderrespondedpharmacieslist.ObjDetailsofPrescriptionList[pharmlist].Gstid;
                    objPharmacyListdata.GstPercentValue = myOrderrespondedpharmacieslist.ObjDetailsofPrescriptionList[pharmlist].GstPercentValue;
                    // These three amounts are stored as text through ToString, so their columns
                    // hold the formatted string rather than a number.
                    objPharmacyListdata.GSTAmount = myOrderrespondedpharmacieslist.ObjDetailsofPrescriptionList[pharmlist].GSTAmount.ToString();
                    objPharmacyListdata.DeliveryCharges = myOrderrespondedpharmacieslist.ObjDetailsofPrescriptionList[pharmlist].DeliveryCharges.ToString();
                    objPharmacyListdata.PromoDiscountPrice = myOrderrespondedpharmacieslist.ObjDetailsofPrescriptionList[pharmlist].PromoDiscountPrice.ToString();
                    // Null and empty country codes are both stored as "", so readers of the row
                    // never see null here.
                    if (myOrderrespondedpharmacieslist.ObjDetailsofPrescriptionList[pharmlist].CountryCode == null || myOrderrespondedpharmacieslist.ObjDetailsofPrescriptionList[pharmlist].CountryCode == "")
                    {
                        objPharmacyListdata.CountryCode = "";
                    }
                    else
                    {
                        objPharmacyListdata.CountryCode = myOrderrespondedpharmacieslist.ObjDetailsofPrescriptionList[pharmlist].CountryCode;
                    }
                    objPharmacyListdata.AlternateAvailablityQuantity = myOrderrespondedpharmacieslist.ObjDetailsofPrescriptionList[pharmlist].AlternateAvailablityQuantity;
                    // The block runs only when both times are present, because both times are
                    // parsed. Otherwise both times are stored as empty strings.
                    if (!string.IsNullOrEmpty(myOrderrespondedpharmacieslist.ObjDetailsofPrescriptionList[pharmlist].FromTime) && !string.IsNullOrEmpty(myOrderrespondedpharmacieslist.ObjDetailsofPrescriptionList[pharmlist].ToTime))
                    {
                        // TimeSpan.Parse reads text such as "13:05" as 13 hours 5 minutes. Text it
                        // cannot parse throws here, and no handler in this method catches it. Only
                        // the Hours and Minutes parts are used, so a days part would be dropped.
                        TimeSpan ts = TimeSpan.Parse(myOrderrespondedpharmacieslist.ObjDetailsofPrescriptionList[pharmlist].FromTime);
                        int hours = ts.Hours;
                        int minutes = ts.Minutes;
                        string am_pm = "AM";
                        // Turns the 24-hour value into 12-hour form: hour 0 becomes 12 AM, hour 12
                        // stays 12 PM, and hours 13 to 23 drop by 12 and become PM. For example,
                        // "00:30" gives 12 and AM, "12:00" gives 12 and PM, and "13:05" gives 1
                        // and PM.
                        if (hours == 0)
                            hours = 12;
                        else if (hours == 12)
                            am_pm = "PM";
                        else if (hours > 12)
                        {
                            hours -= 12;
                            am_pm = "PM";
                        }
                        // Pads both parts to two digits, so "13:05" is stored as "01:05 PM" and
                        // "09:00" as "09:00 AM".
                        objPharmacyListdata.FromTime = String.Format("{0}:{1} {2}", hours.ToString().PadLeft(2, '0'), minutes.ToString().PadLeft(2, '0'), am_pm);
                        // The closing time goes through the same 12-hour conversion as the opening
                        // time, so "21:30" becomes "09:30 PM".
                        TimeSpan ts1 = TimeSpan.Parse(myOrderrespondedpharmacieslist.ObjDetailsofPrescriptionList[pharmlist].ToTime);
                        int hours1 = ts1.Hours;
                        int minutes1 = ts1.Minutes;
                        string am_pm1 = "AM";
                        if (hours1 == 0)
                            hours1 = 12;
                        else if (hours1 == 12)
                            am_pm1 = "PM";
                        else if (hours1 > 12)
                        {
                            hours1 -= 12;
                            am_pm1 = "PM";
                        }
                        // Stored in the same padded form; for example, "00:00" becomes "12:00 AM".
                        objPharmacyListdata.ToTime = String.Format("{0}:{1} {2}", hours1.ToString().PadLeft(2, '0'), minutes1.ToString().PadLeft(2, '0'), am_pm1);

                    }
                    else
                    {
                        // Empty strings rather than null, so the PharmacyTiming text built below
                        // stays a plain concatenation.
                        objPharmacyListdata.FromTime = "";
                        objPharmacyListdata.ToTime = "";
                    }

                    // A 24-hour pharmacy gets the fixed label "24Hours", and its FromTime and
                    // ToTime are not used for the label.
                    if(myOrderrespondedpharmacieslist.ObjDetailsofPrescriptionList[pharmlist].Is24Hours==true)
                    {
                        objPharmacyListdata.PharmacyTiming = "24Hours";
                    }
                    else if(myOrderrespondedpharmacieslist.ObjDetailsofPrescriptionList[pharmlist].Is24Hours==false)
                    {
                        objPharmacyListdata.PharmacyTiming = objPharmacyListdata.FromTime + " To "+objPharmacyListdata.ToTime;
                    }
                    // A failed image write must not stop the row from being saved, so any
                    // exception here only leaves PhotolocalPath empty.
                    try
                    {
                        if (myOrderrespondedpharmacieslist.ObjDetailsofPrescriptionList[pharmlist].ThumbnailBytes != null)
                        {
                            // The row keeps the path returned by the file writer, which receives
                            // the folder, the bytes and the tag "MyorderRespondedPharmacy".
                            string photofilepath = await PCLHsFileSystem.StoreThumbnailImagesFile_Bytes(FolderPath, myOrderrespondedpharmacieslist.ObjDetailsofPrescriptionList[pharmlist].ThumbnailBytes, "MyorderRespondedPharmacy");
                            objPharmacyListdata.PhotolocalPath = photofilepath;
                        }
                        else
                        {
                            objPharmacyListdata.PhotolocalPath = "";
                        }
                    }
                    catch (Exception ex)
                    {
                        // The exception text is built and discarded, and only the empty path
                        // records that the image step failed.
                        ex.ToString();
                        objPharmacyListdata.PhotolocalPath = "";
                    }

                    // Insert comes first. When it throws, for example because a row with the same
                    // primary key already exists, the catch updates that row instead.
                    try
                    {
                        ApiConstants._gbconnection.Insert(objPharmacyListdata);
                        result = true;
                    }
                    catch (Exception ex)
                    {
                        // In this block result becomes true even when Insert fails and the Update
                        // path is taken. The later blocks set it only after a successful Insert.
                        result = true;
                        // The Update uses the row object exactly as filled for this item, so the
                        // stored row takes all of this item's values. If Update itself throws, the
                        // exception leaves the method.
                        ApiConstants._gbconnection.Update(objPharmacyListdata);
                        ex.Message.ToString();
                    }
                }
            }
            // Promo offers are handled separately from the details block, so they are saved even
            // when the response carried no prescription details.
            if (myOrderrespondedpharmacieslist.ObjMedicineResponsePromoOffersList != null && myOrderrespondedpharmacieslist.ObjMedicineResponsePromoOffersList.Count > 0)
            {
                // A single object is reused for every offer, with its fields overwritten on each
                // pass, as in the details loop.
                orderresponsepromoslist objPharmacyOffersListdata = new orderresponsepromoslist();
                for (int offerslist = 0; offerslist < myOrderrespondedpharmacieslist.ObjMedicineResponsePromoOffersList.Count; offerslist++)
                {
                    objPharmacyOffersListdata.MedicineResponcePromoOffersID = myOrderrespondedpharmacieslist.ObjMedicineResponsePromoOffersList[offerslist].MedicineResponcePromoOffersID;
                    objPharmacyOffersListdata.MedicineResponseID = myOrderrespondedpharmacieslist.ObjMedicineResponsePromoOffersList[offerslist].MedicineResponseID;
                    objPharmacyOffersListdata.PharmacyID = myOrderrespondedpharmacieslist.ObjMedicineResponsePromoOffersList[offerslist].PharmacyID;
                    objPharmacyOffersListdata.PharmacyOfferID = myOrderrespondedpharmacieslist.ObjMedicineResponsePromoOffersList[offerslist].PharmacyOfferID;
                    objPharmacyOffersListdata.Description = myOrderrespondedpharmacieslist.ObjMedicineResponsePromoOffersList[offerslist].Description;
                    objPharmacyOffersListdata.StartDate = myOrderrespondedpharmacieslist.ObjMedicineResponsePromoOffersList[offerslist].StartDate;
                    objPharmacyOffersListdata.EndDate = myOrderrespondedpharmacieslist.ObjMedicineResponsePromoOffersList[offerslist].EndDate;
                    objPharmacyOffersListdata.ImageName = myOrderrespondedpharmacieslist.ObjMedicineResponsePromoOffersList[offerslist].ImageName;
                    objPharmacyOffersListdata.LargeImgBlobURL = myOrderrespondedpharmacieslist.ObjMedicineResponsePromoOffersList[offerslist].LargeImgBlobURL;
                    // ByteStream is copied here and then replaced by the normalized value just
                    // below, so the stored value is the one chosen by that check.
                    objPharmacyOffersListdata.ByteStream = myOrderrespondedpharmacieslist.ObjMedicineResponsePromoOffersList[offerslist].ByteStream;
                    objPharmacyOffersListdata.ThumbnailBytes = myOrderrespondedpharmacieslist.ObjMedicineResponsePromoOffersList[offerslist].ThumbnailBytes;

                    // Null, empty and the literal text "null" all count as missing and are stored
                    // as an empty string.
                    if (myOrderrespondedpharmacieslist.ObjMedicineResponsePromoOffersList[offerslist].ByteStream != null && myOrderrespondedpharmacieslist.ObjMedicineResponsePromoOffersList[offerslist].ByteStream != "" && myOrderrespondedpharmacieslist.ObjMedicineResponsePromoOffersList[offerslist].ByteStream != "null")
                    {
                        objPharmacyOffersListdata.ByteStream = myOrderrespondedpharmacieslist.ObjMedicineResponsePromoOffersList[offerslist].ByteStream;
                    }
                    else
                    {
                        objPharmacyOffersListdata.ByteStream = "";
                    }
                    // Uses the same three-way check as ByteStream, so null, "" or "null" leaves
                    // the offer name empty.
                    if (myOrderrespondedpharmacieslist.ObjMedicineResponsePromoOffersList[offerslist].PromoOfferName != null && myOrderrespondedpharmacieslist.ObjMedicineResponsePromoOffersList[offerslist].PromoOfferName != "" && myOrderrespondedpharmacieslist.ObjMedicineResponsePromoOffersList[offerslist].PromoOfferName != "null")
                    {
                        objPharmacyOffersListdata.PromoOfferName = myOrderrespondedpharmacieslist.ObjMedicineResponsePromoOffersList[offerslist].PromoOfferName;
                    }
                    else
                    {

                        objPharmacyOffersListdata.PromoOfferName = "";
                    }
                    // Any failure while decoding or storing the offer thumbnail sets the path to
                    // "res:promo_add_icon" and lets the row be saved.
                    try
                    {
                        // Here ThumbnailBytes is a string, and the same null, "" and "null" checks
                        // decide whether there is an image.
                        if (myOrderrespondedpharmacieslist.ObjMedicineResponsePromoOffersList[offerslist].ThumbnailBytes != null && myOrderrespondedpharmacieslist.ObjMedicineResponsePromoOffersList[offerslist].ThumbnailBytes != "" && myOrderrespondedpharmacieslist.ObjMedicineResponsePromoOffersList[offerslist].ThumbnailBytes != "null")
                        {
                            // Convert.FromBase64String throws FormatException on text that is not
                            // valid Base64, and the catch below then sets "res:promo_add_icon".
                            // Because bytes is assigned before the file write, a write that fails
                            // after decoding leaves bytes set alongside that path.
                            objPharmacyOffersListdata.bytes = Convert.FromBase64String(myOrderrespondedpharmacieslist.ObjMedicineResponsePromoOffersList[offerslist].ThumbnailBytes);
                            // The Base64 string itself, not the decoded bytes, is passed to the
                            // file writer along with the tag "ResponseOffer".
                            string photofilepath = await PCLHsFileSystem.StoreThumbnailImagesFile_Basetobyte(FolderPath, myOrderrespondedpharmacieslist.ObjMedicineResponsePromoOffersList[offerslist].ThumbnailBytes, "ResponseOffer");
                            objPharmacyOffersListdata.PromoPhotoLocalPath = photofilepath;
                        }
                        else
                        {
                            // Without an offer image the path is set to "res:promo_add_icon", so
                            // PromoPhotoLocalPath is never empty after this block.
                            objPharmacyOffersListdata.PromoPhotoLocalPath = "res:promo_add_icon";
                        }
                    }
                    catch (Exception ex)
                    {
                        objPharmacyOffersListdata.PromoPhotoLocalPath = "res:promo_add_icon";
                        ex.Message.ToString();
                    }

                    // Uses the same insert-then-update pattern as the details block, but result
                    // changes only when Insert succeeds. An offer saved through Update alone
                    // leaves result as it was.
                    try
                    {
                        ApiConstants._gbconnection.Insert(objPharmacyOffersListdata);
                        result = true;
                    }
                    catch (Exception ex)
                    {
                        // The exception from Insert is discarded after the Update. A failure in
                        // Update here is not caught and leaves the method.
                        ApiConstants._gbconnection.Update(objPharmacyOffersListdata);
                        ex.Message.ToString();
                    }
                }
            }
            // Digitized medicines go into digitizedmedicinesfromresponse with Type "Digitized".
            // The non-digitized block below writes to the same table.
            if (myOrderrespondedpharmacieslist.ObjDigitizedMedicineResponseList != null && myOrderrespondedpharmacieslist.ObjDigitizedMedicineResponseList.Count > 0)
            {
                // Created once per block, so the non-digitized block starts from a fresh object
                // with default field values.
                digitizedmedicinesfromresponse objdigitizedmedicine = new digitizedmedicinesfromresponse();
                for (int digmed = 0; digmed < myOrderrespondedpharmacieslist.ObjDigitizedMedicineResponseList.Count; digmed++)
                {
                    objdigitizedmedicine.MedicineResponseDigitisedID = myOrderrespondedpharmacieslist.ObjDigitizedMedicineResponseList[digmed].MedicineResponseDigitisedID;
                    objdigitizedmedicine.MedicineResponseID = myOrderrespondedpharmacieslist.ObjDigitizedMedicineResponseList[digmed].MedicineResponseID;
                    objdigitizedmedicine.MedicinePrescriptionID = myOrderrespondedpharmacieslist.ObjDigitizedMedicineResponseList[digmed].MedicinePrescriptionID;
                    objdigitizedmedicine.MedicineID = myOrderrespondedpharmacieslist.ObjDigitizedMedicineResponseList[digmed].MedicineID;
                    objdigitizedmedicine.MedicineName = myOrderrespondedpharmacieslist.ObjDigitizedMedicineResponseList[digmed].MedicineName;
                    objdigitizedmedicine.AlternateMedicineName = myOrderrespondedpharmacieslist.ObjDigitizedMedicineResponseList[digmed].AlternateMedicineName;
                    objdigitizedmedicine.Quantity = myOrderrespondedpharmacieslist.ObjDigitizedMedicineResponseList[digmed].Quantity;
                    objdigitizedmedicine.QuantityUOMID = myOrderrespondedpharmacieslist.ObjDigitizedMedicineResponseList[digmed].QuantityUOMID;
                    objdigitizedmedicine.QuantityUOMName = myOrderrespondedpharmacieslist.ObjDigitizedMedicineResponseList[digmed].QuantityUOMName;
                    objdigitizedmedicine.AlternateQuantity = myOrderrespondedpharmacieslist.ObjDigitizedMedicineResponseList[digmed].AlternateQuantity;
                    objdigitizedmedicine.AlternateAvailablityQuantity = myOrderrespondedpharmacieslist.ObjDigitizedMedicineResponseList[digmed].AlternateAvailablityQuantity;
                    objdigitizedmedicine.AlternateQuantityUOMID = myOrderrespondedpharmacieslist.ObjDigitizedMedicineResponseList[digmed].AlternateQuantityUOMID;
                    objdigitizedmedicine.AlternateQuantityUOMName = myOrderrespondedpharmacieslist.ObjDigitizedMedicineResponseList[digmed].AlternateQuantityUOMName;
                    objdigitizedmedicine.ItemSelectedByUser = myOrderrespondedpharmacieslist.ObjDigitizedMedicineResponseList[digmed].ItemSelectedByUser;
                    objdigitizedmedicine.AlternateAvaliablity = myOrderrespondedpharmacieslist.ObjDigitizedMedicineResponseList[digmed].AlternateAvaliablity;
                    objdigitizedmedicine.IsMedicineAvailable = myOrderrespondedpharmacieslist.ObjDigitizedMedicineResponseList[digmed].IsMedicineAvailable;
                    objdigitizedmedicine.IsQuantityAvailable = myOrderrespondedpharmacieslist.ObjDigitizedMedicineResponseList[digmed].IsQuantityAvailable;
                    objdigitizedmedicine.PricePerUOM = myOrderrespondedpharmacieslist.ObjDigitizedMedicineResponseList[digmed].PricePerUOM;
                    objdigitizedmedicine.MedPrice = myOrderrespondedpharmacieslist.ObjDigitizedMedicineResponseList[digmed].MedPrice;
                    objdigitizedmedicine.Discount = myOrderrespondedpharmacieslist.ObjDigitizedMedicineResponseList[digmed].Discount;
                    objdigitizedmedicine.DiscountValue = myOrderrespondedpharmacieslist.ObjDigitizedMedicineResponseList[digmed].DiscountValue;
                    // The remaining quantity is stored as text through ToString.
                    objdigitizedmedicine.RemainingQty = myOrderrespondedpharmacieslist.ObjDigitizedMedicineResponseList[digmed].RemainingMedQuantity.ToString();
                    // This tag is what tells digitized rows apart from non-digitized rows in the
                    // shared table.
                    objdigitizedmedicine.Type = "Digitized";
                    // A null remark is stored as empty text, and any other remark is copied as is.
                    if (myOrderrespondedpharmacieslist.ObjDigitizedMedicineResponseList[digmed].Remarks == null)
                    {
                        objdigitizedmedicine.Remarks = "";
                    }
                    else
                    {
                        objdigitizedmedicine.Remarks = myOrderrespondedpharmacieslist.ObjDigitizedMedicineResponseList[digmed].Remarks;
                    }
                    objdigitizedmedicine.UpdatedBy = myOrderrespondedpharmacieslist.ObjDigitizedMedicineResponseList[digmed].UpdatedBy;
                    // Builds display text from quantity and unit name; for example, Quantity 10
                    // and "Tablets" give "10 Tablets". A null unit name leaves "10 " with a
                    // trailing space.
                    objdigitizedmedicine.QuantityValue = objdigitizedmedicine.Quantity + " " + objdigitizedmedicine.QuantityUOMName;

                    // Inserted or, when Insert throws, updated. Only a successful Insert sets
                    // result.
                    try
                    {
                        ApiConstants._gbconnection.Insert(objdigitizedmedicine);
                        result = true;
                    }
                    catch (Exception ex)
                    {
                        ApiConstants._gbconnection.Update(objdigitizedmedicine);
                        ex.Message.ToString();
                    }
                }
               
            }

            // Non-digitized medicines reuse the digitized row type and table, tagged
            // "Non-Digitized" below.
            if (myOrderrespondedpharmacieslist.ObjNonDigitizedMedicineResponseList != null && myOrderrespondedpharmacieslist.ObjNonDigitizedMedicineResponseList.Count > 0)
            {
                // A new object for this block, so MedicinePrescriptionID and MedicineID, which
                // this block never assigns, hold the type's default values rather than values from
                // the digitized block.
                digitizedmedicinesfromresponse objdigitizedmedicine = new digitizedmedicinesfromresponse();
                for (int digmed = 0; digmed < myOrderrespondedpharmacieslist.ObjNonDigitizedMedicineResponseList.Count; digmed++)
                {
                    // The non-digitized response ID goes into the MedicineResponseDigitisedID
                    // column, the same key column the digitized rows use.
                    objdigitizedmedicine.MedicineResponseDigitisedID = myOrderrespondedpharmacieslist.ObjNonDigitizedMedicineResponseList[digmed].MedicineResponseNonDigitisedID;
                    objdigitizedmedicine.MedicineResponseID = myOrderrespondedpharmacieslist.ObjNonDigitizedMedicineResponseList[digmed].MedicineResponseID;
                    objdigitizedmedicine.ItemSelectedByUser = myOrderrespondedpharmacieslist.ObjNonDigitizedMedicineResponseList[digmed].ItemSelectedByUser;
                    objdigitizedmedicine.MedicineName = myOrderrespondedpharmacieslist.ObjNonDigitizedMedicineResponseList[digmed].MedicineName;
                    objdigitizedmedicine.AlternateMedicineName = myOrderrespondedpharmacieslist.ObjNonDigitizedMedicineResponseList[digmed].AlternateMedicineName;
                    objdigitizedmedicine.Quantity = myOrderrespondedpharmacieslist.ObjNonDigitizedMedicineResponseList[digmed].Quantity;
                    objdigitizedmedicine.QuantityUOMID = myOrderrespondedpharmacieslist.ObjNonDigitizedMedicineResponseList[digmed].QuantityUOMID;
                    objdigitizedmedicine.QuantityUOMName = myOrderrespondedpharmacieslist.ObjNonDigitizedMedicineResponseList[digmed].QuantityUOMName;
                    objdigitizedmedicine.AlternateQuantity = myOrderrespondedpharmacieslist.ObjNonDigitizedMedicineResponseList[digmed].AlternateQuantity;
                    objdigitizedmedicine.AlternateAvailablityQuantity = myOrderrespondedpharmacieslist.ObjNonDigitizedMedicineResponseList[digmed].AlternateAvailablityQuantity;
                    objdigitizedmedicine.AlternateQuantityUOMID = myOrderrespondedpharmacieslist.ObjNonDigitizedMedicineResponseList[digmed].AlternateQuantityUOMID;
                    objdigitizedmedicine.AlternateQuantityUOMName = myOrderrespondedpharmacieslist.ObjNonDigitizedMedicineResponseList[digmed].AlternateQuantityUOMName;
                    objdigitizedmedicine.AlternateAvaliablity = myOrderrespondedpharmacieslist.ObjNonDigitizedMedicineResponseList[digmed].AlternateAvaliablity;
                    objdigitizedmedicine.IsMedicineAvailable = myOrderrespondedpharmacieslist.ObjNonDigitizedMedicineResponseList[digmed].IsMedicineAvailable;
                    objdigitizedmedicine.IsQuantityAvailable = myOrderrespondedpharmacieslist.ObjNonDigitizedMedicineResponseList[digmed].IsQuantityAvailable;
                    objdigitizedmedicine.PricePerUOM = myOrderrespondedpharmacieslist.ObjNonDigitizedMedicineResponseList[digmed].PricePerUOM;
                    objdigitizedmedicine.MedPrice = myOrderrespondedpharmacieslist.ObjNonDigitizedMedicineResponseList[digmed].MedPrice;
                    objdigitizedmedicine.Discount = myOrderrespondedpharmacieslist.ObjNonDigitizedMedicineResponseList[digmed].Discount;
                    objdigitizedmedicine.DiscountValue = myOrderrespondedpharmacieslist.ObjNonDigitizedMedicineResponseList[digmed].DiscountValue;
                    objdigitizedmedicine.RemainingQty = myOrderrespondedpharmacieslist.ObjNonDigitizedMedicineResponseList[digmed].RemainingMedQuantity.ToString();
                    // This tag separates these rows from the "Digitized" rows written above.
                    objdigitizedmedicine.Type = "Non-Digitized";
                    if (myOrderrespondedpharmacieslist.ObjNonDigitizedMedicineResponseList[digmed].Remarks == null)
                    {
                        objdigitizedmedicine.Remarks = "";
                    }
                    else
                    {
                        objdigitizedmedicine.Remarks = myOrderrespondedpharmacieslist.ObjNonDigitizedMedicineResponseList[digmed].Remarks;
                    }
                    objdigitizedmedicine.UpdatedBy = myOrderrespondedpharmacieslist.ObjNonDigitizedMedicineResponseList[digmed].UpdatedBy;
                    // Builds the same "quantity unit" text as for digitized rows, such as "5
                    // Strips".
                    objdigitizedmedicine.QuantityValue = objdigitizedmedicine.Quantity + " " + objdigitizedmedicine.QuantityUOMName;

                    // Inserted or, when Insert throws, updated. Result is set only after a
                    // successful Insert, and an Update failure leaves the method.
                    try
                    {
                        ApiConstants._gbconnection.Insert(objdigitizedmedicine);
                        result = true;
                    }
                    catch (Exception ex)
                    {
                        ApiConstants._gbconnection.Update(objdigitizedmedicine);
                        ex.Message.ToString();
                    }
                }
              
            }


            // OTC medicines are written to their own table, after the prescription-based blocks.
            if (myOrderrespondedpharmacieslist.ObjOTCMedicineResponseList != null && myOrderrespondedpharmacieslist.ObjOTCMedicineResponseList.Count > 0)
            {
                // One object is reused for every OTC item, as in the blocks above.
                OTCmedicinesfromresponse objotcmedicine = new OTCmedicinesfromresponse();
                for (int otcmed = 0; otcmed < myOrderrespondedpharmacieslist.ObjOTCMedicineResponseList.Count; otcmed++)
                {
                    objotcmedicine.MedicineResponseOTCID = myOrderrespondedpharmacieslist.ObjOTCMedicineResponseList[otcmed].MedicineResponseOTCID;
                    objotcmedicine.MedicineResponseID = myOrderrespondedpharmacieslist.ObjOTCMedicineResponseList[otcmed].MedicineResponseID;
                    objotcmedicine.MedicineOTCID = myOrderrespondedpharmacieslist.ObjOTCMedicineResponseList[otcmed].MedicineOTCID;
                    objotcmedicine.MedicineID = myOrderrespondedpharmacieslist.ObjOTCMedicineResponseList[otcmed].MedicineID;
                    objotcmedicine.MedicineName = myOrderrespondedpharmacieslist.ObjOTCMedicineResponseList[otcmed].MedicineName;
                    objotcmedicine.AlternateMedicineName = myOrderrespondedpharmacieslist.ObjOTCMedicineResponseList[otcmed].AlternateMedicineName;
                    objotcmedicine.AlternateAvaliablity = myOrderrespondedpharmacieslist.ObjOTCMedicineResponseList[otcmed].AlternateAvaliablity;
                    objotcmedicine.AlternateAvailablityQuantity = myOrderrespondedpharmacieslist.ObjOTCMedicineResponseList[otcmed].AlternateAvailablityQuantity;
                    objotcmedicine.IsMedicineAvailable = myOrderrespondedpharmacieslist.ObjOTCMedicineResponseList[otcmed].IsMedicineAvailable;
                    objotcmedicine.IsQuantityAvailable = myOrderrespondedpharmacieslist.ObjOTCMedicineResponseList[otcmed].IsQuantityAvailable;
                    // Remarks are copied without the null-to-empty step the digitized blocks
                    // apply, so a null remark stays null here.
                    objotcmedicine.Remarks = myOrderrespondedpharmacieslist.ObjOTCMedicineResponseList[otcmed].Remarks;
                    objotcmedicine.ItemSelectedByUser = myOrderrespondedpharmacieslist.ObjOTCMedicineResponseList[otcmed].ItemSelectedByUser;
                    objotcmedicine.Quantity = myOrderrespondedpharmacieslist.ObjOTCMedicineResponseList[otcmed].Quantity;
                    objotcmedicine.QuantityUOMID = myOrderrespondedpharmacieslist.ObjOTCMedicineResponseList[otcmed].QuantityUOMID;
                    objotcmedicine.QuantityUOMName = myOrderrespondedpharmacieslist.ObjOTCMedicineResponseList[otcmed].QuantityUOMName;
                    objotcmedicine.AlternateQuantity = myOrderrespondedpharmacieslist.ObjOTCMedicineResponseList[otcmed].AlternateQuantity;
                    objotcmedicine.AlternateQuantityUOMID = myOrderrespondedpharmacieslist.ObjOTCMedicineResponseList[otcmed].AlternateQuantityUOMID;
                    objotcmedicine.AlternateQuantityUOMName = myOrderrespondedpharmacieslist.ObjOTCMedicineResponseList[otcmed].AlternateQuantityUOMName;
                    objotcmedicine.CreatedBy = myOrderrespondedpharmacieslist.ObjOTCMedicineResponseList[otcmed].CreatedBy;
                    objotcmedicine.UpdatedBy = myOrderrespondedpharmacieslist.ObjOTCMedicineResponseList[otcmed].UpdatedBy;
                    // Built from the Quantity and QuantityUOMName assigned just above; for
                    // example, 2 and "Bottles" give "2 Bottles".
                    objotcmedicine.QuantityValue = objotcmedicine.Quantity + " " + objotcmedicine.QuantityUOMName;
                    objotcmedicine.PricePerUOM = myOrderrespondedpharmacieslist.ObjOTCMedicineResponseList[otcmed].PricePerUOM;
                    objotcmedicine.MedPrice = myOrderrespondedpharmacieslist.ObjOTCMedicineResponseList[otcmed].MedPrice;
                    objotcmedicine.Discount = myOrderrespondedpharmacieslist.ObjOTCMedicineResponseList[otcmed].Discount;
                    objotcmedicine.DiscountValue = myOrderrespondedpharmacieslist.ObjOTCMedicineResponseList[otcmed].DiscountValue;
                    // The remaining quantity is stored as text through ToString, as in the other
                    // medicine blocks.
                    objotcmedicine.RemainingQty = myOrderrespondedpharmacieslist.ObjOTCMedicineResponseList[otcmed].RemainingMedQuantity.ToString();
                    // Insert, then Update on failure. Only a successful Insert sets result, and an
                    // Update failure leaves the method.
                    try
                    {
                        ApiConstants._gbconnection.Insert(objotcmedicine);
                        result = true;
                    }
                    catch (Exception ex)
                    {
                        ApiConstants._gbconnection.Update(objotcmedicine);
                        ex.Message.ToString();
                    }
                }
            }
            // True if any write above counted, even when other items in the same call went through
            // Update or lost their image in the file step.
            return result;
        }


    }
}
