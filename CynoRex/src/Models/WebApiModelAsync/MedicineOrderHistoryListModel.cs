/*
 * Defines MedicineOrderHistoryListModel, which pairs a success flag and two message strings with
 * two row lists: one row per pharmacy for a medicine request, and one per pharmacy order. The row
 * classes hold only settable properties and have no behaviour, so every rule about their values
 * belongs to the code that fills or reads them. Dates and most money amounts are strings, so
 * nothing here parses or checks them. Coordinates are double and discounts are decimal.
 */
using System;
using System.Collections.Generic;

namespace CynoRex.Models.WebApiModelAsync
{
    /// <summary>
    /// One row per pharmacy for a medicine request. It joins the request's state (status, price,
    /// delivery window, address) with the pharmacy's name, hours, phone and image fields further
    /// down.
    /// </summary>
    public class ObjMedicineRequestDetailsList
    {
        public int MedicineRequestDetailsID { get; set; }
        public int MedicineRequestID { get; set; }
        public int PharmacyID { get; set; }
        public int CreatedBy { get; set; }
        public int UpdatedBy { get; set; }
        public int Flag { get; set; }
        /// <summary>
        /// These timestamps, like RefreshDateTime below, are plain strings, so the caller must do
        /// any date parsing or ordering.
        /// </summary>
        public string CreatedDateTime { get; set; }
        public string LastUpdateDateTime { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// OTC is an int here, unlike the bool IsOTC in ObjMedicineRequestList, so its allowed
        /// values are set by whatever code assigns it.
        /// </summary>
        public int OTC { get; set; }
        public bool IsDigitalizedPrescription { get; set; }
        public bool IsPharmacyResponded { get; set; }
        /// <summary>
        /// TotalPrice and Kilometers are strings, so arithmetic or sorting on them needs a parse
        /// first: as strings, "10" sorts before "9".
        /// </summary>
        public string TotalPrice { get; set; }
        public string DeliveryTill { get; set; }
        public string GooglePlaceId { get; set; }
        public Double Latitude { get; set; }
        public Double Longitude { get; set; }
        public string DeliveryAddress { get; set; }
        public string SpecialInstructions { get; set; }
        public string Locality { get; set; }
        public string GoogleLocation { get; set; }
        public int MedicineResponseId { get; set; }
        public string RefreshDateTime { get; set; }


        public string PharmacyName { get; set; }
        public bool Is24Hours { get; set; }
        public string FromTime { get; set; }
        public string Phone { get; set; }
        public string ToTime { get; set; }
        public string Kilometers { get; set; }
        public string ImageName { get; set; }
        public string LargeImgBlobURL { get; set; }
        /// <summary>
        /// ThumbNailBytes carries image bytes inline, next to the LargeImgBlobURL string. It is
        /// null when no thumbnail is set.
        /// </summary>
        public byte[] ThumbNailBytes { get; set; }
        public int CountryID { get; set; }

        public string CountryCode { get; set; }
    }

    /// <summary>
    /// One pharmacy order in the history. It covers the customer and delivery location, discounts,
    /// ordered and sold amounts, status and timestamps, delivery person and undelivered reason,
    /// pharmacy display fields, and tax and charge figures.
    /// </summary>
    public class ObjPharmacyOrdersList
    {
        public int OrderID { get; set; }
        public int UserID { get; set; }
        public string UserName { get; set; }
        public string PhotoPath { get; set; }
        public string Locality { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public string ContactNumber { get; set; }
        public string Kilometers { get; set; }
        public string PostalCode { get; set; }
        public string UserGooglePlaceID { get; set; }
        public string DeliveryAddress { get; set; }
        /// <summary>
        /// The discount fields are decimal, which gives exact base-ten arithmetic, but the order
        /// totals below are strings, so combining the two means converting the strings first.
        /// </summary>
        public decimal Discount { get; set; }
        public decimal DiscountValue { get; set; }
        public decimal AdditionalDiscount { get; set; }
        public decimal AdditionalDiscountValue { get; set; }
        public int ResponseID { get; set; }
        public int PharmacyId { get; set; }
        public int MedicineRequestID { get; set; }
        public int MedicinePrescriptionID { get; set; }
        public string ItemsAvailable { get; set; }
        public bool IsQuantityChanged { get; set; }
        public string Status { get; set; }
        public string MedicineItemsOrderStatus { get; set; }
        public string TotalAmountOrdered { get; set; }
        public string TotalAmountSold { get; set; }
        public string UserConfirmedPrice { get; set; }
        public string InitiateDeliveryDateTime { get; set; }
        public string InitiateDeliveryRemarks { get; set; }
        public string ConfirmOrderDateTime { get; set; }
        public string ConfirmOrderRemarks { get; set; }
        public double DeliveryLatitude { get; set; }
        public double DeliveryLongitude { get; set; }
        public string GooglePlaceID { get; set; }
        public string ReceivedDateTime { get; set; }
        public int CreatedBy { get; set; }
        public int UpdatedBy { get; set; }

        /// <summary>
        /// These three members are typed object, so they accept any value, and a reader must cast
        /// or check the runtime type before use.
        /// </summary>
        public object ObjPharmacyMedicineOrder { get; set; }
        public object ObjOrderPromoOfferList { get; set; }
        public object objPrescPhotosList { get; set; }

        public string LanguageType { get; set; }

        public int PaymentModeID { get; set; }
        public int DeliveryPersonID { get; set; }
        /// <summary>
        /// ByteStream and UserThumbnailBytes are strings here, unlike the byte[] ThumbNailBytes
        /// further down, so the two kinds of image field need different handling.
        /// </summary>
        public string ByteStream { get; set; }
        public int UndeliveredReasonID { get; set; }
        public string UndeliveredReason { get; set; }
        public string UserThumbnailBytes { get; set; }
        public int CountryID { get; set; }
        public string CountryCode { get; set; }
        public int MyMedicineID { get; set; }
        /// <summary>
        /// IsPendingFeedback is an int, not a bool, so any test on it must compare against a
        /// number.
        /// </summary>
        public int IsPendingFeedback { get; set; }

        public string PharmacyOrderTotal { get; set; }

        public string GrandTotalPrice { get; set; }


        public int DeliveryTimeID { get; set; }
        public string RefreshDateTime { get; set; }


        public string PharmacyName { get; set; }
        public bool Is24Hours { get; set; }
        public string FromTime { get; set; }
        public string ToTime { get; set; }
        public string Phone { get; set; }
        public string ImageName { get; set; }
        public string LargeImgBlobURL { get; set; }
        public byte[] ThumbNailBytes { get; set; }

        public string PharmacyRejectReason { get; set; }
      
        public int Gstid { get; set; }
        /// <summary>
        /// GSTAmount, DeliveryCharges and PromoDiscountPrice are decimal and default to 0, so an
        /// unset value looks the same as a real zero.
        /// </summary>
        public decimal GSTAmount { get; set; }
        public decimal DeliveryCharges { get; set; }
        public decimal PromoDiscountPrice { get; set; }

       

    }
    /// <summary>
    /// Envelope that pairs a success flag and both message strings with the two row lists. Nothing
    /// in the class ties the flag to which message is filled.
    /// </summary>
    public class MedicineOrderHistoryListModel
    {
        public int MedicineRequestID { get; set; }
        public string LanguageType { get; set; }
        public bool IsSuccessful { get; set; }
        public string ErrorMessage { get; set; }
        public string SuccessMessage { get; set; }
        /// <summary>
        /// Spelled Refreshdatetime, with lowercase d and t, unlike the rows' RefreshDateTime, and
        /// C# code must use this exact casing.
        /// </summary>
        public string Refreshdatetime { get; set; }
        /// <summary>
        /// Both lists are left null by the class, so a caller sees null when a list was never
        /// assigned and an empty list only when one was assigned.
        /// </summary>
        public IList<ObjMedicineRequestDetailsList> ObjMedicineRequestDetailsList { get; set; }
        public IList<ObjPharmacyOrdersList> ObjPharmacyOrdersList { get; set; }
    }
}
