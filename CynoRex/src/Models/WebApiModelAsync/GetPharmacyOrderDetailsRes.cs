/*
 * Holds pharmacy order data: one class per delivery order response, one per ordered medicine line,
 * one per promo offer applied to an order, and one per invoice image. OrderID appears in all four
 * classes and links their rows. Money fields are decimal and are only stored, never computed, so
 * whoever fills them must keep totals, discounts, GST and delivery charges consistent.
 */
using System;


namespace CynoRex.Models.WebApiModelAsync
{
    public class ObjPharmaDeliveryOrderResponseList
    {
        public int OrderID { get; set; }
        public int ResponseID { get; set; }
        public int MedicinePrescriptionID { get; set; }
        public int PharmacyId { get; set; }
        public string PharmacyName { get; set; }
        public int UserID { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// PharmacyOrderTotal, AdditionalDiscount and GrandTotalPrice are independent decimals, and
        /// none is derived from the others here. Decimal keeps a sum such as 0.10 + 0.20 at exactly
        /// 0.30.
        /// </summary>
        public decimal PharmacyOrderTotal { get; set; }
        public decimal AdditionalDiscount { get; set; }
        public decimal GrandTotalPrice { get; set; }
        public int DeliveryPersonID { get; set; }
        public string DeliveryPersonName { get; set; }
        public string DeliveryPersonPhNum { get; set; }
        public decimal TotalAmountOrdered { get; set; }
        public decimal TotalAmountSold { get; set; }
        public string InitiateDeliveryDateTime { get; set; }
        public string InitiateDeliveryRemarks { get; set; }
        public string ConfirmOrderDateTime { get; set; }
        public string ConfirmOrderRemarks { get; set; }
        /// <summary>
        /// The delivery coordinates are decimal, while UserLatitude and UserLongitude below are
        /// strings, so comparing or measuring between them needs parsing first.
        /// </summary>
        public decimal DeliveryLatitude { get; set; }
        public decimal DeliveryLongitude { get; set; }
        public string GooglePlaceID { get; set; }
        public string ReceivedDateTime { get; set; }
        public string RefreshDateTime { get; set; }
        public string LanguageType { get; set; }
        public int DeliveryTimeID { get; set; }
        public string DeliveryTime { get; set; }
        public string DeliveryTo { get; set; }
        public string ContactName { get; set; }
        public string Locality { get; set; }
        public string Address { get; set; }
        public decimal MedicineDiscount { get; set; }
        public decimal NonMedicineDiscount { get; set; }
        public bool Is24Hours { get; set; }
        public string FromTime { get; set; }
        public string Phone { get; set; }
        public string Description { get; set; }
        public string ImageName { get; set; }
        public string ThumbNailBytes { get; set; }
        public string LastUpdatedDateTime { get; set; }
        /// <summary>
        /// Distance is text, so it holds no numeric value until it is parsed.
        /// </summary>
        public string Distance { get; set; }
        public string UserLatitude { get; set; }
        public string UserLongitude { get; set; }
        public string UserLocation { get; set; }
        /// <summary>
        /// UserGooglePlaceID is an int, while GooglePlaceID above is a string.
        /// </summary>
        public int UserGooglePlaceID { get; set; }
        public decimal Discount { get; set; }
        public decimal DiscountValue { get; set; }
        public decimal AdditionalDiscountValue { get; set; }
        public int UndeliveredReasonID { get; set; }
        public string UndeliveredReason { get; set; }
        public int CountryID { get; set; }
        public string CountryCode { get; set; }
        public string DeliveryTill { get; set; }
        public string DeliveryPersonRemarks { get; set; }
        public bool IsQuantityChanged { get; set; }
        /// <summary>
        /// UserConfirmedPrice is a string, unlike the decimal price fields around it.
        /// </summary>
        public string UserConfirmedPrice { get; set; }
        public int Gstid { get; set; }
        public decimal GSTAmount { get; set; }
        public decimal DeliveryCharges { get; set; }
        public decimal PromoDiscountPrice { get; set; }
        /// <summary>
        /// GstPercentValue is a string while GSTAmount is decimal, so relating the two needs
        /// decimal.Parse or TryParse. Under a culture that uses a comma as decimal separator, text
        /// such as 18.5 can be read differently.
        /// </summary>
        public string  GstPercentValue { get; set; }
    }

    public class ObjPharmaDeliveryMedOrderList
    {
        public int MedicinePrescriptionID { get; set; }
        public int MedicineResponseID { get; set; }
        public int MedicineID { get; set; }
        public int OrderMedicineID { get; set; }
        public int OrderID { get; set; }
        public string MedicineName { get; set; }
        /// <summary>
        /// RemainingQuantity, Quantity and AlternateQuantity are ints, so they cannot hold
        /// fractional amounts. Each quantity pairs with its own UOM id and name.
        /// </summary>
        public int RemainingQuantity { get; set; }
        public string Type { get; set; }
        public int Quantity { get; set; }
        public int QuantityUOMID { get; set; }
        public string QuantityUOMName { get; set; }
        public string AlternateMedicineName { get; set; }
        public int AlternateQuantity { get; set; }
        public int AlternateQuantityUOMID { get; set; }
        public string AlternateQuantityUOMName { get; set; }
        public bool AlternateAvailability { get; set; }
        /// <summary>
        /// AlternateAvailabilityQuantity is a bool, not a count.
        /// </summary>
        public bool AlternateAvailabilityQuantity { get; set; }
        public bool IsMedicineAvailable { get; set; }
        public bool IsQuantityAvailable { get; set; }
        public decimal PricePerUOM { get; set; }
        public decimal Discount { get; set; }
        public decimal DiscountValue { get; set; }
        /// <summary>
        /// TotalMedPrice is stored, not computed from PricePerUOM, Quantity and Discount, so
        /// changing one of those does not update it.
        /// </summary>
        public decimal TotalMedPrice { get; set; }
        public string Remarks { get; set; }
        public int CreatedBy { get; set; }
        public int UpdatedBy { get; set; }
        public string RefreshDateTime { get; set; }
        public bool IsDeleted { get; set; }
    }

    public class ObjOrderPromoOfferList
    {
        public int OrderPromoOfferID { get; set; }
        public int OrderID { get; set; }
        public int PromoOfferID { get; set; }
        public string Category { get; set; }
        public string StartDate { get; set; }
        public string EndDate { get; set; }
        public string ImageName { get; set; }
        /// <summary>
        /// Promo thumbnails are bytes here, while invoice rows keep ThumbNailBytes as a string and
        /// ByteStream as bytes.
        /// </summary>
        public byte[] ThumbnailBytes { get; set; }
        public string PromoOfferName { get; set; }
        public string Description { get; set; }
        public int CreatedBy { get; set; }
        public int UpdatedBy { get; set; }
        public string RefreshDateTime { get; set; }
    }

    public class ObjPharmacyInvoiceList
    {
        public int InvoiceImageID { get; set; }
        public int OrderID { get; set; }
        public string ImageName { get; set; }
        public string ThumbNailBytes { get; set; }
        public int CreatedBy { get; set; }
        public int UpdatedBy { get; set; }
        public byte[] ByteStream { get; set; }
        public string LargeImgBlobURL { get; set; }
    }
}
