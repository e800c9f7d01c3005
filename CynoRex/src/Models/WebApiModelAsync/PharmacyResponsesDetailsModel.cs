/*
 * Plain data holders made of public auto-properties, with no constructors, methods or validation.
 * Until something assigns them, every int is 0, every bool is false, and every string, array,
 * object and list is null. The row classes cover pharmacy responses, medicine lines, promo offers,
 * comparison rows, awaited requests and ordered items. PharmacyResponsesDetailsModel gathers them
 * into typed lists beside a success flag and two object-typed messages. No class holds a reference
 * to another row type. Rows relate only through matching integer IDs such as MedicineResponseID
 * and MedicineRequestID, and the code neither checks nor enforces that those IDs match.
 */
using System;
using System.Collections.Generic;

namespace CynoRex.Models.WebApiModelAsync
{
    /// <summary>
    /// One pharmacy's response row. Most amounts are double, but GSTAmount, DeliveryCharges and
    /// PromoDiscountPrice are decimal. C# has no implicit conversion between double and decimal, so
    /// a sum mixing them needs an explicit cast, for example (decimal)TotalPrice + GSTAmount +
    /// DeliveryCharges.
    /// </summary>
    public class ObjDetailsofPrescriptionList
    {
        public int MedicineResponseID { get; set; }
        public int MedicineRequestID { get; set; }
        public int MedicinePrescriptionID { get; set; }
        public int PharmacyID { get; set; }
        public int UserID { get; set; }
        /// <summary>
        /// ItemsAvailable is free text, not a count, and nothing here parses it or checks it
        /// against the medicine line lists.
        /// </summary>
        public string ItemsAvailable { get; set; }
        public bool IsQuantityChanged { get; set; }
        public String PharmacyName { get; set; }
        public String ContactName { get; set; }
        public String Locality { get; set; }
        public String Address { get; set; }
        /// <summary>
        /// Kilometers is stored as given; this class computes no distance from Location,
        /// GoogleLocation or GooglePlaceID.
        /// </summary>
        public double Kilometers { get; set; }
        /// <summary>
        /// Is24Hours and the FromTime/ToTime strings are independent fields, and nothing here makes
        /// them agree.
        /// </summary>
        public bool Is24Hours { get; set; }
        /// <summary>
        /// Opening times are strings, so comparing them orders text rather than time. For example,
        /// "9:00" sorts after "10:00" because '9' is greater than '1'.
        /// </summary>
        public String FromTime { get; set; }
        public String Phone { get; set; }
        public String ToTime { get; set; }
        public String Description { get; set; }
        public double Price { get; set; }
        public double MedicineDiscount { get; set; }
        public double NonMedicineDiscount { get; set; }
        public double DiscountValue { get; set; }
        public double AdditionalDiscount { get; set; }
        /// <summary>
        /// TotalPrice is stored, not derived from Price and the discount fields, so changing Price
        /// or a discount leaves TotalPrice unchanged.
        /// </summary>
        public double TotalPrice { get; set; }
        public String Status { get; set; }
        public String DeliveryBy { get; set; }
        public String DeliveryTill { get; set; }
        public string GooglePlaceID { get; set; }
        public string DeliveryAddress { get; set; }
        public string SpecialInstructions { get; set; }
        public String Location { get; set; }
        public String LanguageType { get; set; }
        public String RefreshDateTime { get; set; }
        public String ImageName { get; set; }
        public String LargeImgBlobURL { get; set; }
        /// <summary>
        /// The thumbnail is held as raw bytes here, while ObjMedicineResponsePromoOffersList
        /// declares ThumbnailBytes as a string. Copying between the two needs an explicit
        /// conversion.
        /// </summary>
        public byte[] ThumbnailBytes { get; set; }
        public String GoogleLocation { get; set; }
        public double AdditionalDiscountValue { get; set; }
        public String Remarks { get; set; }
        public double Discount { get; set; }
        /// <summary>
        /// This is a decimal, while the medicine line classes below declare a member of the same
        /// name as bool. The two cannot be assigned to each other directly.
        /// </summary>
        public decimal AlternateAvailablityQuantity { get; set; }
        public int CountryID { get; set; }
        public string CountryCode { get; set; }
        public int Gstid { get; set; }
        /// <summary>
        /// The GST percentage is text, so it cannot take part in decimal arithmetic without
        /// parsing. Nothing in this class computes GSTAmount from it.
        /// </summary>
        public string GstPercentValue { get; set; }
        public Decimal GSTAmount { get; set; }
        public Decimal DeliveryCharges { get; set; }
        public Decimal PromoDiscountPrice { get; set; }    
    }

    /// <summary>
    /// One medicine line of a digitized response. MedPrice, PricePerUOM, Discount and DiscountValue
    /// are stored side by side with no formula tying them, so each must be set on its own.
    /// </summary>
    public class ObjDigitizedMedicineResponseList
    {
        public int MedicineResponseDigitisedID { get; set; }
        public int MedicineResponseID { get; set; }
        public int MedicinePrescriptionID { get; set; }
        public int MedicineID { get; set; }
        public string MedicineName { get; set; }
        /// <summary>
        /// All availability and selection flags default to false, so an unset line reads as
        /// unavailable, unselected and without an alternate.
        /// </summary>
        public bool AlternateAvaliablity { get; set; }
        public bool AlternateAvailablityQuantity { get; set; }
        public bool IsMedicineAvailable { get; set; }
        public bool IsQuantityAvailable { get; set; }
        public bool ItemSelectedByUser { get; set; }
        public String Remarks { get; set; }
        public String AlternateMedicineName { get; set; }
        /// <summary>
        /// The alternate quantity and its unit ID and name are separate from Quantity and
        /// QuantityUOMID. The unit ID and unit name are not kept in step by this class.
        /// </summary>
        public int AlternateQuantity { get; set; }
        public int AlternateQuantityUOMID { get; set; }
        public String AlternateQuantityUOMName { get; set; }
        public int Quantity { get; set; }
        public int QuantityUOMID { get; set; }
        public String QuantityUOMName { get; set; }
        /// <summary>
        /// RemainingMedQuantity is stored as given, not computed from Quantity.
        /// </summary>
        public int RemainingMedQuantity { get; set; }
        public double PricePerUOM { get; set; }
        public double Discount { get; set; }
        public double MedPrice { get; set; }
        public double DiscountValue { get; set; }

        public int UpdatedBy { get; set; }
    }

    /// <summary>
    /// Same per-line shape as the digitized class, but keyed by MedicineOTCID instead of
    /// MedicinePrescriptionID, and it adds CreatedBy. The two classes share no base type or
    /// interface, so code that handles both must treat each separately.
    /// </summary>
    public class ObjOTCMedicineResponseList
    {
        public int MedicineResponseOTCID { get; set; }
        public int MedicineResponseID { get; set; }
        public int MedicineOTCID { get; set; }
        public int MedicineID { get; set; }
        public string MedicineName { get; set; }
        public bool AlternateAvaliablity { get; set; }
        public bool AlternateAvailablityQuantity { get; set; }
        public bool IsMedicineAvailable { get; set; }
        public bool IsQuantityAvailable { get; set; }
        public bool ItemSelectedByUser { get; set; }
        public String Remarks { get; set; }
        public String AlternateMedicineName { get; set; }
        public int AlternateQuantity { get; set; }
        public int AlternateQuantityUOMID { get; set; }
        public String AlternateQuantityUOMName { get; set; }
        public int Quantity { get; set; }
        public int QuantityUOMID { get; set; }
        public String QuantityUOMName { get; set; }
        public int RemainingMedQuantity { get; set; }
        public double PricePerUOM { get; set; }
        public double Discount { get; set; }
        public double DiscountValue { get; set; }
        public double MedPrice { get; set; }
        public int CreatedBy { get; set; }
        public int UpdatedBy { get; set; }
    }

    /// <summary>
    /// ThumbnailBytes and ByteStream are strings here, unlike the byte array used by
    /// ObjCompareResponsePharmacyOffersList.
    /// </summary>
    public class ObjMedicineResponsePromoOffersList
    {
        public int MedicineResponcePromoOffersID { get; set; }
        public int MedicineResponseID { get; set; }
        public int PharmacyID { get; set; }
        public int PharmacyOfferID { get; set; }
        public String Description { get; set; }
        /// <summary>
        /// Offer dates are unparsed strings, so checking whether an offer is current requires
        /// converting them first.
        /// </summary>
        public String StartDate { get; set; }
        public String EndDate { get; set; }
        public String ImageName { get; set; }
        public String LargeImgBlobURL { get; set; }
        public String ThumbnailBytes { get; set; }
        public String ByteStream { get; set; }
        public String PromoOfferName { get; set; }
    }

    /// <summary>
    /// One comparison row per pharmacy. Discount is text here, while DiscountValue and both
    /// additional discount fields are doubles.
    /// </summary>
    public class ObjCompareResponsePharmacyDetailsList
    {
        public int MedicineResponseID { get; set; }
        public int MedicineRequestID { get; set; }
        public int PharmacyID { get; set; }
        public String PharmacyName { get; set; }
        public String Availability { get; set; }
        public double Rating { get; set; }
        public double TotalPrice { get; set; }
        public String Discount { get; set; }
        public double DiscountValue { get; set; }
        public String DeliveryTill { get; set; }
        /// <summary>
        /// PromoOffersCount is a stored integer, not counted from any offers list.
        /// </summary>
        public int PromoOffersCount { get; set; }
        public String LanguageType { get; set; }
        public String RefreshDateTime { get; set; }
        /// <summary>
        /// Object-typed, so whatever is assigned is held as-is and must be cast or inspected before
        /// use.
        /// </summary>
        public Object ObjMultiMedicineResponseIDList { get; set; }
        public double AdditionalDiscount { get; set; }
        public double AdditionalDiscountValue { get; set; }
        public String Remarks { get; set; }
    }

    /// <summary>
    /// Close to the promo offer row, but ThumbnailBytes is a byte array and there is no
    /// LargeImgBlobURL or ByteStream.
    /// </summary>
    public class ObjCompareResponsePharmacyOffersList
    {
        public int MedicineResponcePromoOffersID { get; set; }
        public int MedicineResponseID { get; set; }
        public int PharmacyID { get; set; }
        public int PharmacyOfferID { get; set; }
        public String Description { get; set; }
        public String PromoOfferName { get; set; }
        public String StartDate { get; set; }
        public String EndDate { get; set; }
        public String ImageName { get; set; }
        public Byte[] ThumbnailBytes { get; set; }
    }

    public class ObjAwaitedMedRequestList
    {
        public int MedicineRequestID { get; set; }
        public int MedicinePrescriptionID { get; set; }
        public int UserID { get; set; }
        public int PharmacyID { get; set; }
        public String Status { get; set; }
        public bool IsOTC { get; set; }
        public bool IsDigitalizedPrescription { get; set; }
        /// <summary>
        /// OrderedDateTime is a string, so sorting requests by it compares text, not time.
        /// </summary>
        public String OrderedDateTime { get; set; }
        public String PharmacyName { get; set; }
        public String ContactName { get; set; }
        public String Description { get; set; }
        public String Phone { get; set; }
        public String Address { get; set; }
        public String Locality { get; set; }
        public double Kilometers { get; set; }
        public bool Is24Hours { get; set; }
        public String FromTime { get; set; }
        public String ToTime { get; set; }
        public double MedicineDiscount { get; set; }
        public double NonMedicineDiscount { get; set; }
        public double Price { get; set; }
        public double AdditionalDiscount { get; set; }
        public double DiscountValue { get; set; }
        public double TotalPrice { get; set; }
        public String DeliveryBy { get; set; }
        public String DeliveryTill { get; set; }
        public int CreatedBy { get; set; }
        public int UpdatedBy { get; set; }
        public String ImageName { get; set; }
        public String LargeImgBlobURL { get; set; }
        public Byte[] ThumbnailBytes { get; set; }
        /// <summary>
        /// Both nested collections are object-typed rather than lists of ObjMedicineOTCList or
        /// ObjMedicinesOrderedRequestList. A direct cast to the wrong type throws
        /// InvalidCastException.
        /// </summary>
        public Object ObjMedicineOTCList { get; set; }
        public object ObjMedicinesOrderedRequestList { get; set; }
        public String RefreshDateTime { get; set; }
        public String LanguageType { get; set; }
        public string GooglePlaceID { get; set; }
        public string GoogleLocation { get; set; }
        public string SpecialInstructions { get; set; }
        public string DeliveryAddress { get; set; }
        public int CountryID { get; set; }
        public string CountryCode { get; set; }
    }

    /// <summary>
    /// One ordered medicine line. QuantityUOMID and QuantityUOMName are independent, so nothing
    /// keeps them consistent.
    /// </summary>
    public class ObjMedicinesOrderedRequestList
    {
        public int MedicinesOrderedRequestedID { get; set; }
        public int MedicineRequestID { get; set; }
        public int MedicineID { get; set; }
        public string MedicineName { get; set; }
        public int MedicinePrescriptionID { get; set; }
        public int Quantity { get; set; }
        public int QuantityUOMID { get; set; }
        public string QuantityUOMName { get; set; }
        public int CreatedBy { get; set; }
        public int UpdatedBy { get; set; }
        public string RefreshDateTime { get; set; }
    }

    /// <summary>
    /// One over-the-counter item. Size is free text next to a numeric Quantity and its unit fields.
    /// </summary>
    public class ObjMedicineOTCList
    {
        public int MedicineOTCID { get; set; }
        public int MedicineRequestID { get; set; }
        public String MedicineOTCName { get; set; }
        public int CreatedBy { get; set; }
        public int UpdatedBy { get; set; }
        public String Size { get; set; }
        public int Quantity { get; set; }
        public int QuantityUOMID { get; set; }
        public string QuantityUOMName { get; set; }
        public String RefreshDateTime { get; set; }
    }

    /// <summary>
    /// This line carries no MedicineID or MedicinePrescriptionID, so only MedicineName identifies
    /// the medicine.
    /// </summary>
    public class ObjNonDigitizedMedicineResponseList
    {
        public int MedicineResponseNonDigitisedID { get; set; }
        public int MedicineResponseID { get; set; }
        public String MedicineName { get; set; }
        public bool AlternateAvaliablity { get; set; }
        public bool AlternateAvailablityQuantity { get; set; }
        public bool IsMedicineAvailable { get; set; }
        public bool IsQuantityAvailable { get; set; }
        public bool ItemSelectedByUser { get; set; }
        public String Remarks { get; set; }
        public String AlternateMedicineName { get; set; }
        public int AlternateQuantity { get; set; }
        public int AlternateQuantityUOMID { get; set; }
        public String AlternateQuantityUOMName { get; set; }
        public int Quantity { get; set; }
        public int QuantityUOMID { get; set; }
        public String QuantityUOMName { get; set; }
        public int RemainingMedQuantity { get; set; }
        public double PricePerUOM { get; set; }
        public double Discount { get; set; }
        public double DiscountValue { get; set; }
        public double MedPrice { get; set; }
        public int CreatedBy { get; set; }
        public int UpdatedBy { get; set; }
    }

    /// <summary>
    /// The container has no constructor, so each list is null rather than empty when unset, and a
    /// foreach over an unset list throws NullReferenceException. IsSuccessful starts false.
    /// </summary>
    public class PharmacyResponsesDetailsModel
    {
        public bool IsSuccessful { get; set; }
        public object ErrorMessage { get; set; }
        public object SuccessMessage { get; set; }
        public List<ObjPresForPharmacyQuotesList> ObjPresForPharmacyQuotesList { get; set; }
        public List<ObjRespondedAndRequestedPharmacyList> ObjRespondedAndRequestedPharmacyList { get; set; }
        public List<ObjRespondedPharmacyList> ObjRespondedPharmacyList { get; set; }
        public List<ObjDetailsofPrescriptionList> ObjDetailsofPrescriptionList { get; set; }
        public List<ObjDigitizedMedicineResponseList> ObjDigitizedMedicineResponseList { get; set; }
        public List<ObjNonDigitizedMedicineResponseList> ObjNonDigitizedMedicineResponseList { get; set; }
        public List<ObjOTCMedicineResponseList> ObjOTCMedicineResponseList { get; set; }
        public List<ObjMedicineResponsePromoOffersList> ObjMedicineResponsePromoOffersList { get; set; }
        public List<ObjCompareResponsePharmacyDetailsList> ObjCompareResponsePharmacyDetailsList { get; set; }
        public List<ObjCompareResponsePharmacyOffersList> ObjCompareResponsePharmacyOffersList { get; set; }
        public List<ObjAwaitedMedRequestList> ObjAwaitedMedRequestList { get; set; }
        /// <summary>
        /// List&lt;object&gt; entries have no fixed shape, and each must be cast or inspected
        /// before use.
        /// </summary>
        public List<object> ObjActiveOrderRequestList { get; set; }
        public List<Object> ObjPrescriptionAttachmentsList { get; set; }
        public List<ObjMedicineOTCList> ObjMedicineOTCList { get; set; }
        public List<ObjMedicinesOrderedRequestList> ObjMedicinesOrderedRequestList { get; set; }
    }
}
