/*
 * Local sqlite-net rows for pharmacy orders and the responses to them. orderdetailslist is keyed
 * by OrderID, orderrespondeddetails by MedicineResponseID, orderresponsepromoslist by
 * MedicineResponcePromoOffersID, OTCmedicinesfromresponse by MedicineResponseOTCID and
 * otcorderedrequestList by MedicineOTCID; UndeliveredList has no key. Rows refer to each other
 * only through shared id values such as MedicineRequestID, MedicineResponseID and PharmacyId, and
 * sqlite-net enforces none of these links. Every key is caller-supplied, so a repeated key fails
 * on plain insert. Money, distance and quantity fields mix double, decimal and string, so
 * comparing them across classes needs conversion.
 */
using SQLite;

namespace CynoRex.Services.DataBase.Tables
{
    /// <summary>
    /// One order as the user sees it: buyer and delivery location, discounts, pharmacy details and
    /// opening hours, amounts and timestamps. Amounts such as TotalAmountOrdered, GrandTotalPrice
    /// and GSTAmount are strings while Discount and DiscountValue are decimal, so arithmetic across
    /// them needs parsing first.
    /// </summary>
    public class orderdetailslist
    {
        [PrimaryKey]
        public int OrderID { get; set; }
        public int UserID { get; set; }
        public string UserName { get; set; }
        public string PhotoPath { get; set; }
        public string Locality { get; set; }
        /// <summary>
        /// An unassigned coordinate pair reads as 0, 0, which is itself a valid position.
        /// DeliveryLatitude and DeliveryLongitude are a separate pair, stored independently.
        /// </summary>
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public string ContactNumber { get; set; }
        /// <summary>
        /// Kilometers is a string here but a double in orderrespondeddetails.
        /// </summary>
        public string Kilometers { get; set; }
        public string PostalCode { get; set; }
        public string UserGooglePlaceID { get; set; }
        public string DeliveryAddress { get; set; }
        /// <summary>
        /// Four discount decimals; none is derived from another within this class.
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
        public string UserConfirmedPrice { get; set; }
        public string TotalAmountSold { get; set; }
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
        public string LanguageType { get; set; }
        public int PaymentModeID { get; set; }
        public int DeliveryPersonID { get; set; }
        /// <summary>
        /// Image data appears as ByteStream and UserThumbnailBytes strings and as ThumbNailBytes
        /// bytes. Each is set on its own.
        /// </summary>
        public string ByteStream { get; set; }
        public int UndeliveredReasonID { get; set; }
        public string UndeliveredReason { get; set; }
        public string UserThumbnailBytes { get; set; }
        public int CountryID { get; set; }
        public string CountryCode { get; set; }
        public int MyMedicineID { get; set; }
        /// <summary>
        /// IsPendingFeedback is an int, not a bool, so more than two states are representable.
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

        public string PharmacyTiming { get; set; }
        public string PhotolocalPath { get; set; }

        public bool Ispharmacyresponded { get; set; }
        public bool checkbox { get; set; }

        public string PharmacyRejectReason { get; set; }
        public int Gstid { get; set; }
        public string GSTAmount { get; set; }
        public string DeliveryCharges { get; set; }
        public string PromoDiscountPrice { get; set; }
    }

    /// <summary>
    /// With no [PrimaryKey], these rows can be inserted and queried through sqlite-net but not
    /// updated or deleted by object. The reason id, free text and reason name are independent
    /// fields.
    /// </summary>
    public class UndeliveredList
    {
        public int OrderID { get; set; }
        public int DeliveryPersonID { get; set; }
        public string UndeliveredTimeStamp { get; set; }
        public string UndeliveredReasonText { get; set; }
        public string RefreshDateTime { get; set; }
        public int UndeliveredReasonID { get; set; }
        public int UndeliveredDetailsID { get; set; }
        public string UndeliveredReasonName { get; set; }


    }

    /// <summary>
    /// One pharmacy's response to a medicine request, keyed by MedicineResponseID and linked to
    /// request, prescription, pharmacy and user by id. Prices are double here but decimal or string
    /// in orderdetailslist, so copying them across needs conversion. Because they are double, sums
    /// can carry binary rounding: 0.1 + 0.2 gives 0.30000000000000004.
    /// </summary>
    public class orderrespondeddetails
    {
        [PrimaryKey]
        public int MedicineResponseID { get; set; }
        public int MedicineRequestID { get; set; }
        public int MedicinePrescriptionID { get; set; }
        public int PharmacyID { get; set; }
        public int UserID { get; set; } 
        public string ItemsAvailable { get; set; }
        public bool IsQuantityChanged { get; set; }
        public string PharmacyName { get; set; }
        public string ContactName { get; set; }
        public string Locality { get; set; }
        public string Address { get; set; }
        /// <summary>
        /// Distance is numeric here, unlike the string Kilometers in orderdetailslist.
        /// </summary>
        public double Kilometers { get; set; }
        public bool Is24Hours { get; set; }
        public string FromTime { get; set; }
        public string Phone { get; set; }
        public string ToTime { get; set; }
        public string Description { get; set; }
        public double Price { get; set; }
        public double MedicineDiscount { get; set; }
        public double NonMedicineDiscount { get; set; }
        public double AdditionalDiscount { get; set; }
        public double DiscountValue { get; set; }
        public double TotalPrice { get; set; }
        public string Status { get; set; }
        public string DeliveryBy { get; set; }
        public string DeliveryTill { get; set; }
        public string GooglePlaceID { get; set; }
        public string DeliveryAddress { get; set; }
        public string SpecialInstructions { get; set; }
        public string Location { get; set; }
        
        public string LanguageType { get; set; }
        public string RefreshDateTime { get; set; }
        public string ImageName { get; set; }
        public string LargeImgBlobURL { get; set; }
        /// <summary>
        /// The thumbnail exists both as a ThumbnailBytes string and as a bytes blob; setting one
        /// does not fill the other.
        /// </summary>
        public string ThumbnailBytes { get; set; }
        public string PhotolocalPath { get; set; }

        public string PharmacyTiming { get; set; }
        public byte[] bytes { get; set; }
        public string ConfirmOrderRemarks { get; set; }
        public string Remarks { get; set; }

        public string GoogleLocation { get; set; }
        public double AdditionalDiscountValue { get; set; }
        public double Discount { get; set; }
        /// <summary>
        /// AlternateAvailablityQuantity is decimal here but bool in OTCmedicinesfromresponse,
        /// despite sharing the name.
        /// </summary>
        public decimal AlternateAvailablityQuantity { get; set; }
        public int CountryID { get; set; }
        public string CountryCode { get; set; }
        public int Gstid { get; set; }
        public string GSTAmount { get; set; }
        public string DeliveryCharges { get; set; }
        public string PromoDiscountPrice { get; set; }
        public string GstPercentValue { get; set; }

    }

    /// <summary>
    /// A promo offer attached to a response. MedicineResponseID and PharmacyID are not unique here,
    /// so one response can own several promo rows. StartDate and EndDate are text.
    /// </summary>
    public class orderresponsepromoslist
    {
        [PrimaryKey]
        public int MedicineResponcePromoOffersID { get; set; }
        public int MedicineResponseID { get; set; }
        public int PharmacyID { get; set; }
        public int PharmacyOfferID { get; set; }
        public string Description { get; set; }
        public string StartDate { get; set; }
        public string EndDate { get; set; }
        public string ImageName { get; set; }
        public string LargeImgBlobURL { get; set; }
        public string ThumbnailBytes { get; set; }
        public byte[] bytes { get; set; }
        public string ByteStream { get; set; }
        public string PromoOfferName { get; set; }
        public string PromoPhotoLocalPath { get; set; }
    }

    /// <summary>
    /// One OTC item line within a response, keyed by MedicineResponseOTCID. It is tied to the
    /// response by MedicineResponseID and to the requested item by MedicineOTCID.
    /// </summary>
    public class OTCmedicinesfromresponse
    {
        [PrimaryKey]
        public int MedicineResponseOTCID { get; set; }
        public int MedicineResponseID { get; set; }
        public int MedicineOTCID { get; set; }
        public int MedicineID { get; set; }
        public string MedicineName { get; set; }
        public bool AlternateAvaliablity { get; set; }
        /// <summary>
        /// A bool here, although orderrespondeddetails declares a decimal property of the same
        /// name.
        /// </summary>
        public bool AlternateAvailablityQuantity { get; set; }
        public bool IsMedicineAvailable { get; set; }
        public bool IsQuantityAvailable { get; set; }
        public bool ItemSelectedByUser { get; set; }
        public string Remarks { get; set; }
        public string AlternateMedicineName { get; set; }
        public int AlternateQuantity { get; set; }
        public int AlternateQuantityUOMID { get; set; }
        public string AlternateQuantityUOMName { get; set; }
        public int Quantity { get; set; }
        public int QuantityUOMID { get; set; }
        public string QuantityUOMName { get; set; }
        /// <summary>
        /// PricePerUOM, Discount, DiscountValue and MedPrice are independent doubles; nothing here
        /// computes MedPrice from the others.
        /// </summary>
        public double PricePerUOM { get; set; }
        public double Discount { get; set; }
        public double DiscountValue { get; set; }
        public double MedPrice { get; set; }
        public int CreatedBy { get; set; }
        public int UpdatedBy { get; set; }
        public string QuantityValue { get; set; }
        public bool checkbox { get; set; }
        public string RemainingQty { get; set; }

        public bool IsQuantityChanged { get; set; }
        /// <summary>
        /// QTYchanged and aQTYchanged are strings kept alongside the IsQuantityChanged bool; none
        /// of the three is derived from the others.
        /// </summary>
        public string QTYchanged { get; set; }
        public string aQTYchanged { get; set; }

    }

    /// <summary>
    /// An OTC item as requested, keyed by MedicineOTCID. That value is not unique in
    /// OTCmedicinesfromresponse, so one requested item can match several response lines.
    /// </summary>
    public class otcorderedrequestList
    {
        [PrimaryKey]
        public int MedicineOTCID { get; set; }
        public int MedicineRequestID { get; set; }
        public string MedicineOTCName { get; set; }
        public int CreatedBy { get; set; }
        public int UpdatedBy { get; set; }
        public string Size { get; set; }
        public int Quantity { get; set; }
        public int QuantityUOMID { get; set; }
        public string QuantityUOMName { get; set; }
        public string RefreshDateTime { get; set; }
        /// <summary>
        /// QtyandUom is stored text; it is not recomputed from Quantity and QuantityUOMName when
        /// those change.
        /// </summary>
        public string QtyandUom { get; set; }
        /// <summary>
        /// IsDelete is an ordinary column, so setting it true leaves the row in the table.
        /// </summary>
        public bool IsDelete { get; set; }
    }
}
