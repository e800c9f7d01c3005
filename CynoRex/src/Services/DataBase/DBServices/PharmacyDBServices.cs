/*
 * Copies pharmacy data from the web-service models into local tables reached through
 * ApiConstants._gbconnection, and reads one of those tables back. Each insert method walks a list
 * in the incoming model and refills one table-row object for every entry. It writes that object
 * with Insert and calls Update when Insert throws, so existing rows are refreshed instead of
 * duplicated. The Boolean result is set by a successful Insert, and in the responded-pharmacies
 * method also by its update and error paths, so it does not show that every entry was stored.
 * Before writing, the responded-pharmacies method loads the rows already stored for the request,
 * formats times, prices and status text, and saves thumbnails to a folder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Models.WebApiModelAsync;
using CynoRex.PCLUtils;
using PCLStorage;
using CynoRex.Services.DataBase.DBInterfaces;
using System.IO;
 

namespace CynoRex.Services.DataBase.DBServices
{
    public partial class PharmacyDBServices : IPharmacyDBServices
    {
        /// <summary>
        /// Insert Pharmacy Details and Offer Details from Service
        /// </summary>
        /// <param name="mypharmacydetailslist"> Pharmacy Details model and Pharmacy Offer Model</param>
        public async Task<Boolean> InsertMyPharmacyListFromDB(PharmacyModel mypharmacydetailslist)
        {
            // Stays false unless some Insert succeeds for a pharmacy or an offer. If every Insert
            // throws and falls back to Update, the method returns false even though rows were
            // refreshed. There is no await, so all the work is done before the returned task
            // completes.
            Boolean result = false;
            // A null or empty pharmacy list skips straight to the offers section; the two lists
            // are optional and are handled independently.
            if (mypharmacydetailslist.ObjPharmacyDetailsList != null && mypharmacydetailslist.ObjPharmacyDetailsList.Count > 0)
            {
                // One row object is created outside the loop and refilled for each pharmacy, so
                // the same instance goes to Insert or Update on every iteration.
                pharmacydetails objPharmacyListdata = new pharmacydetails();
                for (int i = 0; i < mypharmacydetailslist.ObjPharmacyDetailsList.Count; i++)
                {
                    objPharmacyListdata.PharmacyID = mypharmacydetailslist.ObjPharmacyDetailsList[i].PharmacyID;
                    objPharmacyListdata.PharmacyName = mypharmacydetailslist.ObjPharmacyDetailsList[i].PharmacyName;
                    // ContactName and EMail are converted with Convert.ToString, so a null value
                    // in either is stored without throwing.
                    objPharmacyListdata.ContactName = Convert.ToString(mypharmacydetailslist.ObjPharmacyDetailsList[i].ContactName);
                    objPharmacyListdata.EMail = Convert.ToString(mypharmacydetailslist.ObjPharmacyDetailsList[i].EMail);
                    objPharmacyListdata.Phone = mypharmacydetailslist.ObjPharmacyDetailsList[i].Phone;
                    objPharmacyListdata.Description = mypharmacydetailslist.ObjPharmacyDetailsList[i].Description;
                    objPharmacyListdata.ImageName = mypharmacydetailslist.ObjPharmacyDetailsList[i].ImageName;
                    if (mypharmacydetailslist.ObjPharmacyDetailsList[i].ThumbNail != null)
                    {
                        // ThumbNailBytes is given the string form of the incoming ThumbNail only
                        // when a ThumbNail is present.
                        objPharmacyListdata.ThumbNailBytes = mypharmacydetailslist.ObjPharmacyDetailsList[i].ThumbNail.ToString();
                    }
                    objPharmacyListdata.License = mypharmacydetailslist.ObjPharmacyDetailsList[i].License;
                    objPharmacyListdata.Address = mypharmacydetailslist.ObjPharmacyDetailsList[i].Address;
                    objPharmacyListdata.Discounts = mypharmacydetailslist.ObjPharmacyDetailsList[i].Discounts;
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
                    objPharmacyListdata.SearchByKilometers = mypharmacydetailslist.ObjPharmacyDetailsList[i].SearchByKilometers;
                    objPharmacyListdata.Is24Hours = mypharmacydetailslist.ObjPharmacyDetailsList[i].Is24Hours;
                    objPharmacyListdata.FromTime = mypharmacydetailslist.ObjPharmacyDetailsList[i].FromTime;
                    objPharmacyListdata.ToTime = mypharmacydetailslist.ObjPharmacyDetailsList[i].ToTime;
                    // Builds distance display text from the number's ToString, so Kilometers 3
                    // gives "3 Kms" and 2.5 gives "2.5 Kms".
                    objPharmacyListdata.KilometerswithKm = mypharmacydetailslist.ObjPharmacyDetailsList[i].Kilometers.ToString() + " Kms";
                    // Overwrites the source entry's ThumbNail with the string form of its
                    // ThumbNailBytes, then decodes that string as Base64 into bytes when it is not
                    // null. A string that is not valid Base64 makes Convert.FromBase64String throw
                    // a FormatException, and no try here catches it.
                    mypharmacydetailslist.ObjPharmacyDetailsList[i].ThumbNail = Convert.ToString(mypharmacydetailslist.ObjPharmacyDetailsList[i].ThumbNailBytes);
                    if (mypharmacydetailslist.ObjPharmacyDetailsList[i].ThumbNail != null)
                    {
                        objPharmacyListdata.bytes = Convert.FromBase64String(mypharmacydetailslist.ObjPharmacyDetailsList[i].ThumbNail);
                    }

                    objPharmacyListdata.UserID = mypharmacydetailslist.ObjPharmacyDetailsList[i].UserID;
                    objPharmacyListdata.MedPrescriptionID = mypharmacydetailslist.ObjPharmacyDetailsList[i].MedPrescriptionID;
                    objPharmacyListdata.MedicineDiscount = mypharmacydetailslist.ObjPharmacyDetailsList[i].MedicineDiscount;
                    objPharmacyListdata.NonMedicineDiscount = mypharmacydetailslist.ObjPharmacyDetailsList[i].NonMedicineDiscount;
                    objPharmacyListdata.PharmacyDistanceID = mypharmacydetailslist.ObjPharmacyDetailsList[i].PharmacyDistanceID;

                     

                    // A null or empty LocationName becomes "" both on the row and on the incoming
                    // model, so later readers of either object see an empty string instead of
                    // null. Range, LanguageType and CountryCode below follow the same pattern.
                    try
                    {
                        if (mypharmacydetailslist.ObjPharmacyDetailsList[i].LocationName == null || mypharmacydetailslist.ObjPharmacyDetailsList[i].LocationName == "")
                        {
                            mypharmacydetailslist.ObjPharmacyDetailsList[i].LocationName = "";
                            objPharmacyListdata.LocationName = "";
                        }
                        else
                        {
                            objPharmacyListdata.LocationName = mypharmacydetailslist.ObjPharmacyDetailsList[i].LocationName;
                        }

                    }
                    catch (Exception ex)
                    {
                        ex.Message.ToString();
                    }
                    try
                    {
                        if (mypharmacydetailslist.ObjPharmacyDetailsList[i].Range == null || mypharmacydetailslist.ObjPharmacyDetailsList[i].Range == "")
                        {
                            mypharmacydetailslist.ObjPharmacyDetailsList[i].Range = "";
                            objPharmacyListdata.Range = "";
                        }
                        else
                        {
                            objPharmacyListdata.Range = mypharmacydetailslist.ObjPharmacyDetailsList[i].Range;
                        }

                    }
                    catch (Exception ex)
                    {
                        ex.Message.ToString();
                    }
                    try
                    {
                        if (mypharmacydetailslist.ObjPharmacyDetailsList[i].LanguageType == null || mypharmacydetailslist.ObjPharmacyDetailsList[i].LanguageType == "")
                        {
                            mypharmacydetailslist.ObjPharmacyDetailsList[i].LanguageType = "";
                            objPharmacyListdata.LanguageType = "";
                        }
                        else
                        {
                            objPharmacyListdata.LanguageType = mypharmacydetailslist.ObjPharmacyDetailsList[i].LanguageType;
                        }

                    }
                    catch (Exception ex)
                    {
                        ex.Message.ToString();
                    }

                    try
                    {
                        // IsOther is compared through its string form: a value that prints as "0"
                        // is stored as 0, and any other value is copied unchanged.
                        if (mypharmacydetailslist.ObjPharmacyDetailsList[i].IsOther.ToString() == "0")
                        {
                            mypharmacydetailslist.ObjPharmacyDetailsList[i].IsOther = 0;
                            objPharmacyListdata.IsOther = 0;
                        }
                        else
                        {
                            objPharmacyListdata.IsOther = mypharmacydetailslist.ObjPharmacyDetailsList[i].IsOther;
                        }

                    }
                    catch (Exception ex)
                    {
                        ex.Message.ToString();
                    }
                    objPharmacyListdata.IsAlphabetImage = mypharmacydetailslist.ObjPharmacyDetailsList[i].IsAlphabetImage;

                    objPharmacyListdata.CountryID = mypharmacydetailslist.ObjPharmacyDetailsList[i].CountryID;
                    if (mypharmacydetailslist.ObjPharmacyDetailsList[i].CountryCode == null || mypharmacydetailslist.ObjPharmacyDetailsList[i].CountryCode == "")
                    {
                        mypharmacydetailslist.ObjPharmacyDetailsList[i].CountryCode = "";
                        objPharmacyListdata.CountryCode = "";
                    }
                    else
                    {
                        objPharmacyListdata.CountryCode = mypharmacydetailslist.ObjPharmacyDetailsList[i].CountryCode;
                    }
                    // Insert is tried first, and Update runs only when Insert throws, which makes
                    // the pair an insert-or-update. Only a successful Insert sets result. An
                    // exception thrown by Update is not caught and leaves the method.
                    try
                    {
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
            // Offers are processed even when the pharmacy list was null or empty, and they share
            // the same result flag.
            if (mypharmacydetailslist.ObjPharmacyOffersList != null && mypharmacydetailslist.ObjPharmacyOffersList.Count > 0)
            {
                // The single offer object is reused across iterations. bytes is cleared when
                // ThumbnailBytes is null.
                pharmacyofferdetails objPharmacyOfferdetailslist = new pharmacyofferdetails();
                for (int i = 0; i < mypharmacydetailslist.ObjPharmacyOffersList.Count; i++)
                {
                    objPharmacyOfferdetailslist.PharmacyOfferID = mypharmacydetailslist.ObjPharmacyOffersList[i].PharmacyOfferID;
                    objPharmacyOfferdetailslist.PromoOfferName = mypharmacydetailslist.ObjPharmacyOffersList[i].PromoOfferName;
                    objPharmacyOfferdetailslist.PharmacyID = mypharmacydetailslist.ObjPharmacyOffersList[i].PharmacyID;
                    // Description is converted with Convert.ToString, so null does not throw.
                    // StartDate is converted to its string form for storage.
                    objPharmacyOfferdetailslist.Description = Convert.ToString(mypharmacydetailslist.ObjPharmacyOffersList[i].Description);
                    objPharmacyOfferdetailslist.StartDate = mypharmacydetailslist.ObjPharmacyOffersList[i].StartDate.ToString();
                    // Unlike StartDate, EndDate is copied as is without string conversion.
                    objPharmacyOfferdetailslist.EndDate = mypharmacydetailslist.ObjPharmacyOffersList[i].EndDate;
                    objPharmacyOfferdetailslist.ImageName = mypharmacydetailslist.ObjPharmacyOffersList[i].ImageName;
                    objPharmacyOfferdetailslist.ThumbnailBytes = mypharmacydetailslist.ObjPharmacyOffersList[i].ThumbnailBytes;
                    objPharmacyOfferdetailslist.LargeImgBlobURL = mypharmacydetailslist.ObjPharmacyOffersList[i].LargeImgBlobURL;
                    if (mypharmacydetailslist.ObjPharmacyOffersList[i].ThumbnailBytes != null)
                    {
                        objPharmacyOfferdetailslist.bytes = mypharmacydetailslist.ObjPharmacyOffersList[i].ThumbnailBytes;
                    }
                    else
                    {
                        objPharmacyOfferdetailslist.bytes = null;
                    }
                    // Uses the same insert-then-update fallback as the pharmacy rows, so one newly
                    // inserted offer is enough to make the whole call return true.
                    try
                    {
                        ApiConstants._gbconnection.Insert(objPharmacyOfferdetailslist);
                        result = true;
                    }
                    catch (Exception ex)
                    {
                        ApiConstants._gbconnection.Update(objPharmacyOfferdetailslist);
                        ex.Message.ToString();
                    }
                }
            }
            // Offers and pharmacies set the same flag, so true means at least one row in either
            // list went in through Insert.
            return result;
        }
        /// <summary>
        /// Insert Prescription For PharmacyQuotes Details from Service
        /// </summary>
        /// <param name="PrescriptionsList"> PrescriptionsForPharmacyQuotes model </param>
        public async Task<Boolean> InsertPrescriptionsForPharmacyQuotes(PharmacyResponsesDetailsModel PrescriptionsList)
        {
            // Null or empty input returns false. Otherwise the result is true only when at least
            // one prescription row was newly inserted rather than updated.
            Boolean result = false;
            if (PrescriptionsList.ObjPresForPharmacyQuotesList != null && PrescriptionsList.ObjPresForPharmacyQuotesList.Count > 0)
            {
                // A single row object is reused for all entries and refilled before each write.
                prescriptionsforpharmacyquotes prescriptionsforpharmacyquotes = new prescriptionsforpharmacyquotes();
                for (int i = 0; i < PrescriptionsList.ObjPresForPharmacyQuotesList.Count; i++)
                {
                    prescriptionsforpharmacyquotes.MedicinePrescriptionID = PrescriptionsList.ObjPresForPharmacyQuotesList[i].MedicinePrescriptionID;
                    prescriptionsforpharmacyquotes.MedicineRequestID = PrescriptionsList.ObjPresForPharmacyQuotesList[i].MedicineRequestID;
                    prescriptionsforpharmacyquotes.UserID = PrescriptionsList.ObjPresForPharmacyQuotesList[i].UserID;
                    prescriptionsforpharmacyquotes.DoctorID = PrescriptionsList.ObjPresForPharmacyQuotesList[i].DoctorID;
                    // Prefixes the doctor's name with "Dr." and no space, so "Name" becomes
                    // "Dr.Name". A null name concatenates to just "Dr.".
                    prescriptionsforpharmacyquotes.DoctorName = "Dr." + PrescriptionsList.ObjPresForPharmacyQuotesList[i].DoctorName;
                    prescriptionsforpharmacyquotes.HospitalName = PrescriptionsList.ObjPresForPharmacyQuotesList[i].HospitalName;
                    prescriptionsforpharmacyquotes.PrescriptionStartDate = PrescriptionsList.ObjPresForPharmacyQuotesList[i].PrescriptionStartDate;
                    prescriptionsforpharmacyquotes.ProblemDetails = PrescriptionsList.ObjPresForPharmacyQuotesList[i].ProblemDetails;
                    // Details holds ProblemDetails when it has text and falls back to HospitalName
                    // otherwise. ProblemDetails itself is still copied unchanged above.
                    if (PrescriptionsList.ObjPresForPharmacyQuotesList[i].ProblemDetails == "" || PrescriptionsList.ObjPresForPharmacyQuotesList[i].ProblemDetails == null)
                    {
                        prescriptionsforpharmacyquotes.Details = PrescriptionsList.ObjPresForPharmacyQuotesList[i].HospitalName;
                    }
                    else
                    {
                        prescriptionsforpharmacyquotes.Details = PrescriptionsList.ObjPresForPharmacyQuotesList[i].ProblemDetails;
                    }
                    prescriptionsforpharmacyquotes.OrderStatus = PrescriptionsList.ObjPresForPharmacyQuotesList[i].OrderStatus;
                    prescriptionsforpharmacyquotes.IsDigitalizedPrescription = PrescriptionsList.ObjPresForPharmacyQuotesList[i].IsDigitalizedPrescription;
                    prescriptionsforpharmacyquotes.LanguageType = PrescriptionsList.ObjPresForPharmacyQuotesList[i].LanguageType;
                    prescriptionsforpharmacyquotes.RefreshDateTime = PrescriptionsList.ObjPresForPharmacyQuotesList[i].RefreshDateTime;

                    // Same insert-or-update fallback as the pharmacy rows. The loop keeps going
                    // after a fallback, and only an exception from Update can stop it.
                    try
                    {
                        ApiConstants._gbconnection.Insert(prescriptionsforpharmacyquotes);
                        result = true;
                    }
                    catch (Exception ex)
                    {
                        ApiConstants._gbconnection.Update(prescriptionsforpharmacyquotes);
                        ex.Message.ToString();
                    }
                }
            }

            return result;
        }
        /// <summary>
        /// Get Prescription For Pharmacy Quotes from Database
        /// </summary>
        public async Task<List<prescriptionsforpharmacyquotes>> getPrescriptionsForPharmacyQuotesFromDB()
        {
            List<prescriptionsforpharmacyquotes> quotespharmacylist = new List<prescriptionsforpharmacyquotes>();
            // Reads every row of the prescriptionsforpharmacyquotes table into a new list, with no
            // filter and no ordering. An empty table gives an empty list.
            return ApiConstants._gbconnection.Table<prescriptionsforpharmacyquotes>().ToList();
        }
        /// <summary>
        /// Insert Resonded Pharmacies list from Service
        /// </summary>
        /// <param name="myrespondedpharmacieslist"> RespondedPharmacies model </param>
        /// <param name="FolderPath">Image store path</param>
        public async Task<Boolean> InsertRespondedPharmaciesListAsync(PharmacyResponsesDetailsModel myrespondedpharmacieslist, IFolder FolderPath)
        {
            // result becomes true on any Insert, when a matching stored row is found, and in the
            // outer catch, so true does not confirm that every pharmacy was stored.
            Boolean result = false;
            if (myrespondedpharmacieslist.ObjRespondedAndRequestedPharmacyList != null && myrespondedpharmacieslist.ObjRespondedAndRequestedPharmacyList.Count > 0)
            {

                List<respondedpharmacieslist> respondPharmalist = new List<respondedpharmacieslist>();
                // Stored rows are fetched once, using the first entry's MedicineRequestID. Every
                // entry in the incoming list is compared against that single result, which fits
                // only when all entries share one request.
                respondPharmalist = await getRespondedPharmaciesByMRIDStatic(myrespondedpharmacieslist.ObjRespondedAndRequestedPharmacyList[0].MedicineRequestID);
                // One row object is reused for every entry, and the same instance is passed to
                // Insert, Update and the delete-and-insert path.
                respondedpharmacieslist objPharmacyListdata = new respondedpharmacieslist();
                for (int i = 0; i < myrespondedpharmacieslist.ObjRespondedAndRequestedPharmacyList.Count; i++)
                {
                    objPharmacyListdata.MedicineRequestID = myrespondedpharmacieslist.ObjRespondedAndRequestedPharmacyList[i].MedicineRequestID;
                    objPharmacyListdata.MedicineResponseID = myrespondedpharmacieslist.ObjRespondedAndRequestedPharmacyList[i].MedicineResponseID;
                    objPharmacyListdata.MedicinePrescriptionID = myrespondedpharmacieslist.ObjRespondedAndRequestedPharmacyList[i].MedicinePrescriptionID;
                    objPharmacyListdata.PharmacyID = myrespondedpharmacieslist.ObjRespondedAndRequestedPharmacyList[i].PharmacyID;
                    objPharmacyListdata.UserID = myrespondedpharmacieslist.ObjRespondedAndRequestedPharmacyList[i].UserID;
                    objPharmacyListdata.PharmacyName = myrespondedpharmacieslist.ObjRespondedAndRequestedPharmacyList[i].PharmacyName;
                    objPharmacyListdata.ImageName = myrespondedpharmacieslist.ObjRespondedAndRequestedPharmacyList[i].ImageName;
                    objPharmacyListdata.Locality = myrespondedpharmacieslist.ObjRespondedAndRequestedPharmacyList[i].Locality;
                    objPharmacyListdata.Kilometers = myrespondedpharmacieslist.ObjRespondedAndRequestedPharmacyList[i].Kilometers;
                    objPharmacyListdata.Is24Hours = myrespondedpharmacieslist.ObjRespondedAndRequestedPharmacyList[i].Is24Hours;
                    // Maps server status text to shorter labels: "Order Requested" becomes
                    // "Awaiting", "Order Responded" becomes "Responded", and any other value is
                    // stored unchanged.
                    if (myrespondedpharmacieslist.ObjRespondedAndRequestedPharmacyList[i].Status == "Order Requested")
                    { objPharmacyListdata.Status = "Awaiting"; }
                    else if (myrespondedpharmacieslist.ObjRespondedAndRequestedPharmacyList[i].Status == "Order Responded")
                    { objPharmacyListdata.Status = "Responded"; }
                    else
                    {
                        objPharmacyListdata.Status = myrespondedpharmacieslist.ObjRespondedAndRequestedPharmacyList[i].Status;
                    }
                    objPharmacyListdata.Phone = myrespondedpharmacieslist.ObjRespondedAndRequestedPharmacyList[i].Phone;
                    // TotalPrice is stored as display text with a rupee sign and a space, so 250
                    // becomes "₹ 250".
                    objPharmacyListdata.TotalPrice = "₹ " + myrespondedpharmacieslist.ObjRespondedAndRequestedPharmacyList[i].TotalPrice.ToString();
                    objPharmacyListdata.DeliveryTill = myrespondedpharmacieslist.ObjRespondedAndRequestedPharmacyList[i].DeliveryTill;
                    objPharmacyListdata.IsPharmacyResponded = myrespondedpharmacieslist.ObjRespondedAndRequestedPharmacyList[i].IsPharmacyResponded;
                    objPharmacyListdata.LanguageType = myrespondedpharmacieslist.ObjRespondedAndRequestedPharmacyList[i].LanguageType;
                    objPharmacyListdata.RefreshDateTime = myrespondedpharmacieslist.ObjRespondedAndRequestedPharmacyList[i].RefreshDateTime;
                    objPharmacyListdata.ImageName = myrespondedpharmacieslist.ObjRespondedAndRequestedPharmacyList[i].ImageName;
                    objPharmacyListdata.LargeImgBlobURL = myrespondedpharmacieslist.ObjRespondedAndRequestedPharmacyList[i].LargeImgBlobURL;
                    // Combines the Locality and Kilometers already assigned to the row, so
                    // "Central" and 2.5 give "Central,2.5Kms". It must stay after those two
                    // assignments.
                    objPharmacyListdata.Distance = objPharmacyListdata.Locality + "," + objPharmacyListdata.Kilometers.ToString() + "Kms";

                    //From and To time conversion from 24hr to 12hr format
                    if (!string.IsNullOrEmpty(myrespondedpharmacieslist.ObjRespondedAndRequestedPharmacyList[i].FromTime) && !string.IsNullOrEmpty(myrespondedpharmacieslist.ObjRespondedAndRequestedPharmacyList[i].ToTime))
                    {
                        // TimeSpan.Parse accepts strings like "13:05" or "13:05:00". A malformed
                        // string throws here, outside any try, and ends the method. Only hours and
                        // minutes are used: "13:05" gives "01:05 PM", "00:30" gives "12:30 AM",
                        // "12:00" gives "12:00 PM" and "09:15" gives "09:15 AM".
                        TimeSpan time1 = TimeSpan.Parse(myrespondedpharmacieslist.ObjRespondedAndRequestedPharmacyList[i].FromTime);
                        int hours1 = time1.Hours;
                        int mins1 = time1.Minutes;
                        string AM_PM1 = "AM";
                        if (hours1 == 0)
                        {
                            hours1 = 12;
                        }
                        else if (hours1 == 12)
                        {
                            AM_PM1 = "PM";
                        }
                        else if (hours1 > 12)
                        {
                            hours1 -= 12;
                            AM_PM1 = "PM";
                        }
                        objPharmacyListdata.FromTime = String.Format("{0}:{1} {2}", hours1.ToString().PadLeft(2, '0'), mins1.ToString().PadLeft(2, '0'), AM_PM1);

                        // Converts the closing time the same way. Both times are converted only
                        // when both strings have text; if either is missing, both become "".
                        TimeSpan time2 = TimeSpan.Parse(myrespondedpharmacieslist.ObjRespondedAndRequestedPharmacyList[i].ToTime);
                        int hours2 = time2.Hours;
                        int mins2 = time2.Minutes;
                        string AM_PM2 = "AM";
                        if (hours2 == 0)
                        {
                            hours2 = 12;
                        }
                        else if (hours2 == 12)
                        {
                            AM_PM2 = "PM";
                        }
                        else if (hours2 > 12)
                        {
                            hours2 -= 12;
                            AM_PM2 = "PM";
                        }
                        objPharmacyListdata.ToTime = String.Format("{0}:{1} {2}", hours2.ToString().PadLeft(2, '0'), mins2.ToString().PadLeft(2, '0'), AM_PM2);
                    }
                    else
                    {
                        objPharmacyListdata.FromTime = "";
                        objPharmacyListdata.ToTime = "";
                    }

                    // A pharmacy open around the clock gets "24Hours". Otherwise the text joins
                    // the converted times, such as "09:00 AM To 09:00 PM", or is just " To " when
                    // both times were emptied above.
                    if (myrespondedpharmacieslist.ObjRespondedAndRequestedPharmacyList[i].Is24Hours == true)
                    {
                        objPharmacyListdata.PharmacyTiming = "24Hours";
                    }
                    else if (myrespondedpharmacieslist.ObjRespondedAndRequestedPharmacyList[i].Is24Hours == false)
                    {
                        objPharmacyListdata.PharmacyTiming = objPharmacyListdata.FromTime + " To " + objPharmacyListdata.ToTime;
                    }
                    // Store Thumbnail Local Path
                    try
                    {
                        // PCLHsFileSystem.StoreThumbnailImagesFile_Bytes writes the thumbnail
                        // under FolderPath, and only the path it returns is kept on the row.
                        // Missing bytes, or any exception while storing, leave PhotolocalPath as
                        // "".
                        if (myrespondedpharmacieslist.ObjRespondedAndRequestedPharmacyList[i].ThumbnailBytes != null)
                        {
                            string PhotoLocalPath = await PCLHsFileSystem.StoreThumbnailImagesFile_Bytes(FolderPath, myrespondedpharmacieslist.ObjRespondedAndRequestedPharmacyList[i].ThumbnailBytes, "MyRespondedPharmacy");
                            objPharmacyListdata.PhotolocalPath = PhotoLocalPath;
                        }
                        else
                        {
                            objPharmacyListdata.PhotolocalPath = "";
                        }
                    }
                    catch (System.Exception ex)
                    {
                        ex.ToString();
                        objPharmacyListdata.PhotolocalPath = "";
                    }

                    objPharmacyListdata.CountryID = myrespondedpharmacieslist.ObjRespondedAndRequestedPharmacyList[i].CountryID;
                    objPharmacyListdata.MedicineRequestDetailID = myrespondedpharmacieslist.ObjRespondedAndRequestedPharmacyList[i].MedicineRequestDetailID;
                    try
                    {
                        // CountryCode is normalized as in the pharmacy method: null or empty
                        // becomes "" on both the model and the row.
                        if (myrespondedpharmacieslist.ObjRespondedAndRequestedPharmacyList[i].CountryCode == null || myrespondedpharmacieslist.ObjRespondedAndRequestedPharmacyList[i].CountryCode == "")
                        {
                            myrespondedpharmacieslist.ObjRespondedAndRequestedPharmacyList[i].CountryCode = "";
                            objPharmacyListdata.CountryCode = "";
                        }
                        else
                        {
                            objPharmacyListdata.CountryCode = myrespondedpharmacieslist.ObjRespondedAndRequestedPharmacyList[i].CountryCode.ToString();
                        }

                    }
                    catch (Exception ex)
                    {
                        ex.Message.ToString();
                    }
                    // Chooses between Update and Insert using the rows fetched before the loop.
                    // The inner loop walks those rows in order. A row with the same PharmacyID
                    // triggers Update and stops the scan, and each non-matching row met before it
                    // triggers another Insert of this entry. For stored PharmacyIDs [5, 7] and an
                    // incoming 7, an Insert is attempted at 5 and an Update at 7. If any of those
                    // Inserts throws, control jumps to the outer catch.
                    try
                    {
                        if (respondPharmalist.Count > 0)
                        {
                            for (int u = 0; u < respondPharmalist.Count; u++)
                            {
                                if (respondPharmalist[u].PharmacyID == objPharmacyListdata.PharmacyID)
                                {
                                    // result is set before the Update is attempted, so a matching
                                    // stored row makes the flag true whether or not the write
                                    // succeeds.
                                    result = true;

                                    try
                                    {
                                        ApiConstants._gbconnection.Update(objPharmacyListdata);
                                        break;
                                    }
                                    catch (Exception ex)
                                    {
                                        ex.Message.ToString();
                                        try
                                        {
                                            // If Update throws, the stored row for this pharmacy
                                            // and request is deleted and the current object is
                                            // inserted in its place. If that fails too, the scan
                                            // moves on to the next stored row.
                                            ApiConstants._gbconnection.Execute("delete from respondedpharmacieslist where PharmacyID = ? and  MedicineRequestID = ?", objPharmacyListdata.PharmacyID, objPharmacyListdata.MedicineRequestID);
                                            ApiConstants._gbconnection.Insert(objPharmacyListdata);
                                            break;
                                        }
                                        catch (Exception retryEx)
                                        {
                                            retryEx.Message.ToString();
                                            continue;
                                        }

                                    }
                                }
                                else
                                {
                                    ApiConstants._gbconnection.Insert(objPharmacyListdata);
                                    result = true;
                                    continue;
                                }
                            }
                        }
                        else
                        {
                            // When nothing is stored yet for the request, each entry is inserted
                            // directly.
                            ApiConstants._gbconnection.Insert(objPharmacyListdata);
                            result = true;
                        }

                    }
                    catch (Exception ex)
                    {
                        // Any other exception, such as an Insert that throws during the scan, is
                        // counted as success and followed by Update. An exception from that Update
                        // is not caught and leaves the method.
                        result = true;
                        ApiConstants._gbconnection.Update(objPharmacyListdata);
                        ex.Message.ToString();
                    }

                }
            }

            return result;
        }
    }
}
