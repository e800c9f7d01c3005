/*
 * Declares the row shapes that sqlite-net maps to local tables: prescriptions, reports, help text,
 * last-refresh timestamps, pharmacy medicine requests, delivery orders, offers, feedback,
 * connections and saved addresses. No class has a [Table] or [Column] attribute, so each class
 * name is its table name and each public get/set property is a column; renaming either points the
 * mapping at a different table or column. Every class marks exactly one [PrimaryKey], and none
 * uses AutoIncrement, so the caller must set the key before inserting. The classes hold values
 * only and carry no methods, and every date or time among them is kept as text.
 */
using System;
using System.Linq;
using SQLite;

namespace CynoRex.Services.DataBase.Tables
{
    /// <summary>
    /// PRESCRIPTION, OTC, MED
    /// </summary>
    public class fwdprescription
    {
        /// <summary>
        /// Each TodayReportsAndPrescID holds at most one row. Without AutoIncrement the caller
        /// supplies the value, and a plain insert that reuses an existing key fails on the
        /// primary-key constraint, while insert-or-replace overwrites the earlier row. Two new
        /// objects left at the default 0 share key 0, so the second such insert collides with the
        /// first.
        /// </summary>
        [PrimaryKey]
        public int TodayReportsAndPrescID { get; set; } //PrimaryKey    
        public int UserId { get; set; }
        public int PostId { get; set; }
        public int ThreadId { get; set; }
        public int DoctorID { get; set; }
        /// <summary>
        /// Because this date is text, SQL ordering or comparison on it goes character by character.
        /// Rows sort in date order only if every stored value uses one fixed-width,
        /// largest-unit-first format.
        /// </summary>
        public string DateOfPrescription { get; set; }
        public string HospitalName { get; set; }
        public int UpdatedBy { get; set; }
        public string LanguageType { get; set; }
        public string RefreshDateTime { get; set; }
        public int MyMedicineId { get; set; }
        public string DoctorFullName { get; set; }
        public string PrescriptionEndDate { get; set; }
        public string ProblemDetails { get; set; }
        /// <summary>
        /// StatusID and PrescriptionStatusName are independent columns with nothing here tying them
        /// together. Writing one leaves the other as it was.
        /// </summary>
        public int StatusID { get; set; }
        public string PrescriptionStatusName { get; set; }
        public string StatusDatetime { get; set; }
        /// <summary>
        /// sqlite-net stores bool columns as integers, 0 for false and 1 for true. Hand-written SQL
        /// that filters on this flag must compare against those numbers.
        /// </summary>
        public bool IsPharmacyResponded { get; set; }    
    }

    public class rnfwdprescription
    {
        /// <summary>
        /// Has the same property names and types as fwdprescription but is a separate table, so
        /// rows written to one are not read through the other. A column added to one class does not
        /// appear in the other, and copying between them means moving every property.
        /// </summary>
        [PrimaryKey]
        public int TodayReportsAndPrescID { get; set; } //PrimaryKey    
        public int UserId { get; set; }
        public int PostId { get; set; }
        public int ThreadId { get; set; }
        public int DoctorID { get; set; }
        public string DateOfPrescription { get; set; }
        public string HospitalName { get; set; }
        public int UpdatedBy { get; set; }
        public string LanguageType { get; set; }
        public string RefreshDateTime { get; set; }
        public int MyMedicineId { get; set; }
        public string DoctorFullName { get; set; }
        public string PrescriptionEndDate { get; set; }
        public string ProblemDetails { get; set; }
        public int StatusID { get; set; }
        public string PrescriptionStatusName { get; set; }
        public string StatusDatetime { get; set; }
        public bool IsPharmacyResponded { get; set; }    
    }

    public class fwdreports
    {
        /// <summary>
        /// Rows are keyed by TodayReportsAndPrescID, not ReportID. Two reports sharing a
        /// TodayReportsAndPrescID cannot both be stored, while one ReportID may appear under
        /// several different keys.
        /// </summary>
        [PrimaryKey]
        public int TodayReportsAndPrescID { get; set; }
        
        public int ReportID { get; set; }
        public int PostID { get; set; }
        public int ThreadID { get; set; }
        public string LanguageType { get; set; }
        public string RefreshDateTime { get; set; }
        public int UserID { get; set; }
        public int TestID { get; set; }
        public string TestName { get; set; }
        public int ReportTypeID { get; set; }
        public string ReportTypeName { get; set; }
        public int DoctorID { get; set; }
        public string DoctorFullName { get; set; }
        public string DateOfReport { get; set; }
        public int DiagnosticCenterID { get; set; }
        public string DiagnosticCenterName { get; set; }
        public string DiagnosticMasterCenterName { get; set; }
        public int TestOtherCode { get; set; }
        public int DiagnosticOtherCode { get; set; }
        public string DiagnosticUserDefinedName { get; set; }
        public string UserDefinedReportName { get; set; }
    }

    public class rnfwdreports
    {
        /// <summary>
        /// Mirrors fwdreports column for column as a separate table, so the keying rule there
        /// applies here on its own.
        /// </summary>
        [PrimaryKey]
        public int TodayReportsAndPrescID { get; set; }

        public int ReportID { get; set; }
        public int PostID { get; set; }
        public int ThreadID { get; set; }
        public string LanguageType { get; set; }
        public string RefreshDateTime { get; set; }
        public int UserID { get; set; }
        public int TestID { get; set; }
        public string TestName { get; set; }
        public int ReportTypeID { get; set; }
        public string ReportTypeName { get; set; }
        public int DoctorID { get; set; }
        public string DoctorFullName { get; set; }
        public string DateOfReport { get; set; }
        public int DiagnosticCenterID { get; set; }
        public string DiagnosticCenterName { get; set; }
        public string DiagnosticMasterCenterName { get; set; }
        public int TestOtherCode { get; set; }
        public int DiagnosticOtherCode { get; set; }
        public string DiagnosticUserDefinedName { get; set; }
        public string UserDefinedReportName { get; set; }
    }

    public class HelpContentMaster
    {        
        /// <summary>
        /// HelpcontenttypeID alone is the key, and LanguageType is an ordinary column. For example,
        /// id 5 in one language and id 5 in another cannot coexist: the second either fails to
        /// insert or replaces the first.
        /// </summary>
        [PrimaryKey]
        public int HelpcontenttypeID { get; set; }// PRIMARY KEY
        public int screenId { get; set; }
        public string screenname { get; set; }
        public string Helpcontent { get; set; }
        public string link1 { get; set; }
        public string link2 { get; set; }
        public string LanguageType { get; set; }
        public string RefreshDateTime { get; set; }
    }

    public class lastrefreshapi
    {
        /// <summary>
        /// One timestamp row per id. apiname is not part of the key, so it does not keep rows
        /// apart.
        /// </summary>
        [PrimaryKey]
        public int id { get; set; }
        public string apiname { get; set; }
        public string lastupdateddate { get; set; }
    }

    public class doctorlastrefreshapi
    {
        /// <summary>
        /// The key is doctorid, so only one refresh timestamp exists per doctor. For example,
        /// saving doctorid 7 once with one apiname and again with another leaves a single row, or
        /// fails the insert, rather than storing two.
        /// </summary>
        [PrimaryKey]
        public int doctorid { get; set; }
        public int id { get; set; }
        public string apiname { get; set; }
        public string lastupdateddate { get; set; }
    }

    public class reportlastrefreshapi
    {
        /// <summary>
        /// Follows the same pattern as doctorlastrefreshapi, with reportid as the key, so there is
        /// one timestamp per report whatever apiname holds.
        /// </summary>
        [PrimaryKey]
        public int reportid { get; set; }
        public int id { get; set; }
        public string apiname { get; set; }
        public string lastupdateddate { get; set; }
    }

    public class schedulelastreshapi  
    {
        /// <summary>
        /// The key is the text in scheddate, so two spellings of the same day, such as with and
        /// without a leading zero, are different keys and give two rows.
        /// </summary>
        [PrimaryKey]
        public string scheddate { get; set; }
        public int id { get; set; }
        public string apiname { get; set; }
        public string lastupdateddate { get; set; }
    }

    public class presclastrefreshapi
    {
        /// <summary>
        /// Follows the same one-row-per-key pattern, keyed by prescid.
        /// </summary>
        [PrimaryKey]
        public int prescid { get; set; }
        public int id { get; set; }
        public string apiname { get; set; }
        public string lastupdateddate { get; set; }
    }

    public class medlastrefreshapi
    {
        /// <summary>
        /// Follows the same one-row-per-key pattern, keyed by medid.
        /// </summary>
        [PrimaryKey]
        public int medid { get; set; }
        public int id { get; set; }
        public string apiname { get; set; }
        public string lastupdateddate { get; set; }
    }

    public class mutualconnrefreshapi
    {
        /// <summary>
        /// Follows the same one-row-per-key pattern, keyed by ConnectUserID. The separate id column
        /// does not take part in uniqueness.
        /// </summary>
        [PrimaryKey]
        public int ConnectUserID { get; set; }
        public int id { get; set; }
        public string apiname { get; set; }
        public string lastupdateddate { get; set; }
    }

    public class fairpmrefreshapi
    {
        /// <summary>
        /// Follows the same one-row-per-key pattern, keyed by faiid.
        /// </summary>
        [PrimaryKey]
        public int faiid { get; set; }
        public int id { get; set; }
        public string apiname { get; set; }
        public string lastupdateddate { get; set; }
    }

    public class link
    {
        /// <summary>
        /// Only linkid must be unique. threadid, postid and userid are plain columns, so any number
        /// of rows may share a thread or user.
        /// </summary>
        [PrimaryKey]//Primarykey
        public int linkid { get; set; } 
        [MaxLength(20)]
        public int threadid { get; set; }
        public int postid { get; set; }
        public int userid { get; set; }
        public bool forwardstatus { get; set; }
        public string userphotopath { get; set; }
        public bool flag { get; set; }
        public string createddate { get; set; }
        public string lastupdated { get; set; }  
    }

    public class localpharmmedreqhistory
    {
        /// <summary>
        /// One history row per MedicineRequestID. Re-saving a request with the same id replaces it
        /// or fails, and never adds a second row.
        /// </summary>
        [PrimaryKey]
        public int MedicineRequestID { get; set; }
        public int MedicinePrescriptionID { get; set; }
        public int UserID { get; set; }
        public int PharmacyID { get; set; }
        public string Status { get; set; }
        public bool IsOTC { get; set; }
        public bool IsDigitalizedPrescription { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string ContactNumber { get; set; }
        public string Locality { get; set; }
        /// <summary>
        /// Kilometers here is a double while Distance in this class and Kilometers in
        /// medicineRequestDetails are text, so moving a distance between them needs a parse or a
        /// format step.
        /// </summary>
        public double Kilometers { get; set; }
        public int CreatedBy { get; set; }
        public int UpdatedBy { get; set; }
        public string OrderedDateTime { get; set; }
        /// <summary>
        /// These lists live inside single text columns, so SQL cannot filter or join on individual
        /// medicines. The whole string has to be deserialized to reach an item.
        /// </summary>
        public string ObjMedicineOTCList { get; set; } //stored json obj as string
        public string ObjMedicinesOrderedRequestList { get; set; } //stored json obj as string
        public string RefreshDateTime { get; set; }
        public string BlobImageName { get; set; }
        public string LanguageType { get; set; }
        /// <summary>
        /// ThumbNailBytes is text in this table but a byte array in medicineRequestDetails and
        /// PrescriptionImagesinDelivery, so passing a thumbnail between these types needs an encode
        /// or decode step.
        /// </summary>
        public string ThumbNailBytes { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public int RegisteredNo { get; set; }
        public string OTC { get; set; }
        public string Location { get; set; }
        public string Distance { get; set; }
        public string LastUpdateDateTime { get; set; }

        //html binding
        public string PhotoPath { get; set; }
        /// <summary>
        /// The display-oriented properties from here down are still mapped columns. A byte array
        /// set in bytes is written as a blob on every insert or update of the row, which can make
        /// rows large.
        /// </summary>
        public Byte[] bytes { get; set; }
        public int DoctorID { get; set; }
        public string DoctorFirstName { get; set; }
        public string DoctorLastName { get; set; }
        public string HospitalName { get; set; }
        public string ProblemDetails { get; set; }
        public string DoctorFullName { get; set; }
        public int CountryID { get; set; }
        public string CountryCode { get; set; }
        public string RequestName { get; set; }
        public string NoofPharmacies { get; set; }
        public string ColorValue { get; set; }
        public int MedicineResponseID { get; set; }
        public bool IsVisible { get; set; }
    }

    public class medicinedetails
    {
        /// <summary>
        /// MyRxRegularID is the key. MyMedicinePrescriptionID is a plain int with no declared
        /// foreign-key constraint, so the schema does not stop it from naming a prescription row
        /// that does not exist.
        /// </summary>
        [PrimaryKey]
        public int MyRxRegularID { get; set; }
        public int UserID { get; set; }
        public int MyMedicinePrescriptionID { get; set; }
        public string MedicineName { get; set; }
        public int NoOfTimes { get; set; }
        public int Dosage { get; set; }
        public string TotalDosage { get; set; }
        public int DosageUomID { get; set; }
        public string DosageUomName { get; set; }
        public int Duration { get; set; }      
        public string LanguageType { get; set; }
        public string RefreshDateTime { get; set; }
    }

    public class medicineotctable 
    {
        /// <summary>
        /// MedicineRequestID comes first but is not the key; MedicineOTCID is. Many OTC rows may
        /// therefore share one MedicineRequestID.
        /// </summary>
        public int MedicineRequestID { get; set; }
        [PrimaryKey]
        public int MedicineOTCID { get; set; }
        public int PrescriptionId { get; set; }
        public string MedicineOTCName { get; set; }
        public string Size { get; set; }
        public string Quantity { get; set; }
        public int QuantityUOMID { get; set; }
        public string QtyandUom { get; set; }
        public int UpdatedBy { get; set; }
        /// <summary>
        /// IsDelete is an ordinary column. Setting it does not remove the row, so queries that must
        /// skip such rows have to test it themselves.
        /// </summary>
        public bool IsDelete { get; set; }
    }
 
    public class medicineRequestDetails
    {
        /// <summary>
        /// MedicineRequestDetailsID is the key. The same MedicineRequestID may appear with several
        /// PharmacyID values, one row each.
        /// </summary>
        [PrimaryKey]
        public int MedicineRequestDetailsID { get; set; }
        public int MedicineRequestID { get; set; }
        public int PharmacyID { get; set; }
        public int CreatedBy { get; set; }
        public int UpdatedBy { get; set; }
        public int Flag { get; set; }
        public string CreatedDateTime { get; set; }
        public string LastUpdateDateTime { get; set; }
        public string Status { get; set; }
        public int OTC { get; set; }
        public bool IsDigitalizedPrescription { get; set; }
        public bool IsPharmacyResponded { get; set; }
        /// <summary>
        /// TotalPrice is text, unlike the decimal totals in mrmedicinedeliveryorderdetails, so any
        /// arithmetic on it needs a parse first. Here OTC is an int, whereas
        /// localpharmmedreqhistory stores OTC as text.
        /// </summary>
        public string TotalPrice { get; set; }
        public string DeliveryTill { get; set; }
        public string GooglePlaceId { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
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
        /// The thumbnail is stored as a blob column, and checkbox below it is persisted as a 0 or 1
        /// integer like any other bool.
        /// </summary>
        public byte[] ThumbNailBytes { get; set; }           
        public int CountryID { get; set; }
        public string CountryCode { get; set; }
        public string PharmacyTiming { get; set; }
        public string PhotolocalPath { get; set; }
        public int orderID { get; set; }
        public Boolean checkbox { get; set; }
        public string PharmacyRejectReason { get; set; }
        public string InitiateDeliveryDateTime { get; set; }
    }

    public class medicinesorderedrequestlist
    {
        /// <summary>
        /// MedicinesOrderedRequestedID is the key, and several rows may share a MedicineRequestID.
        /// Quantity (int) and QuantityValue (text) are separate columns that nothing here keeps in
        /// agreement.
        /// </summary>
        [PrimaryKey]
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
        public string QuantityValue { get; set; }
    }

    public class medicineuommasters
    {
        /// <summary>
        /// The key excludes LanguageType, so one MedicineUOMID can hold a single language's name at
        /// a time.
        /// </summary>
        [PrimaryKey]
        public int MedicineUOMID { get; set; } //PRIMARY KEY
        public string MedicineUOMName { get; set; }
        public Boolean IsUnit { get; set; }
        public string LanguageType { get; set; }
        public string RefreshDateTime { get; set; }
    }

    public class mrinvoicedetails // MR -Medicine Request
    {
        /// <summary>
        /// InvoiceImageID is the key, so one OrderID may have several invoice image rows.
        /// </summary>
        [PrimaryKey]
        public int InvoiceImageID { get; set; } // PRIMARY KEY
        public int OrderID { get; set; }
        public string ImageName { get; set; }
        /// <summary>
        /// One row can carry the image as text in ThumbNailBytes, as two byte arrays and as two
        /// file paths. Each filled one is a column and is written with the row.
        /// </summary>
        public string ThumbNailBytes { get; set; }
        public int CreatedBy { get; set; }
        public int UpdatedBy { get; set; }
        public Byte[] ByteStream { get; set; }
        public string LargeImgBlobURL { get; set; }
        public Byte[] bytes { get; set; }//added for invoice image bind in myorderrequest page
        public string PhotolocalPath { get; set; }//added for only identifier thumbnailbyte while adding images in myorderrequest page
        public string photolargelocalfilepath { get; set; }
    }

    public class PrescriptionImagesinDelivery
    {
        /// <summary>
        /// DeliveryPrescriptionPhotosID is the key, so several photos may share an OrderId or
        /// DeliveryPersonID. Here the thumbnail is a blob, unlike the text thumbnail in
        /// mrinvoicedetails.
        /// </summary>
        [PrimaryKey]
        public int DeliveryPrescriptionPhotosID { get; set; }//PRIMARY KEY
        public int OrderId { get; set; }
        public int DeliveryPersonID { get; set; }
        public int createdBy { get; set; }
        public int UpdatedBy { get; set; }
        public Byte[] ByteStream { get; set; }
        public string ImageName { get; set; }
        public Byte[] ThumbNailBytes { get; set; }
        public string RefreshDateTime { get; set; }
        public string photoImagelocalfilepath { get; set; }
    }

    public class mrmedicinedeliveryorderdetails
    {
        /// <summary>
        /// OrderID is the key, so each order has one row. Re-saving an order replaces it or fails
        /// on the constraint.
        /// </summary>
        [PrimaryKey]
        public int OrderID { get; set; }
        public int ResponseID { get; set; }
        public int MedicinePrescriptionID { get; set; }
        public int PharmacyId { get; set; }
        public string PharmacyName { get; set; }
        public int UserID { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// sqlite-net writes decimal properties to a floating-point column, converting through
        /// double. Amounts with more significant digits than a double holds can come back slightly
        /// changed.
        /// </summary>
        public decimal PharmacyOrderTotal { get; set; }
        public string AdditionalDiscount { get; set; }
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
        public Boolean Is24Hours { get; set; }
        public string FromTime { get; set; }
        public string Phone { get; set; }
        public string Description { get; set; }
        public string ImageName { get; set; }
        public string ThumbNailBytes { get; set; }
        public string LastUpdatedDateTime{ get; set; }
        public string Distance { get; set; } // Distance in relation to UserLatitude and Userlongitude 
        /// <summary>
        /// The user's coordinates are text while DeliveryLatitude and DeliveryLongitude above are
        /// decimals, so comparing or computing between them needs parsing.
        /// </summary>
        public string UserLatitude { get; set; }
        public string UserLongitude { get; set; }
        public string UserLocation { get; set; }
        public string UserGooglePlaceID { get; set; }
        /// <summary>
        /// Discounts are split between decimal columns (MedicineDiscount, NonMedicineDiscount) and
        /// text columns (Discount, DiscountValue, AdditionalDiscount, AdditionalDiscountValue), so
        /// totals across them need the text values parsed first.
        /// </summary>
        public string Discount { get; set; }
        public string DiscountValue { get; set; }
        public string AdditionalDiscountValue { get; set; }
        public string pharmacyuserlocalfilepath { get; set; }
        public Byte[] bytes { get; set; }
        public int UndeliveredReasonID { get; set; }
        public string UndeliveredReason { get; set; }
        public bool visibility { get; set; }
        public int CountryID { get; set; }
        public string CountryCode { get; set; }
        public string DeliveryTill { get; set; }
        public string DeliveryPersonRemarks { get; set; }
        public bool IsQuantityChanged { get; set; }
        public string UserConfirmedPrice { get; set; }
        public int Gstid { get; set; }
        /// <summary>
        /// GSTAmount, DeliveryCharges, PromoDiscountPrice, GstPercentValue and UserConfirmedPrice
        /// are all text. Nothing here derives GSTAmount from GstPercentValue; each holds whatever
        /// was last assigned.
        /// </summary>
        public string GSTAmount { get; set; }
        public string DeliveryCharges { get; set; }
        public string PromoDiscountPrice { get; set; }
        public string GstPercentValue { get; set; }
    }
    
    public class mrFeedbackList
    {
        /// <summary>
        /// The key is OrderID, not FeedbackID, so each order keeps only one feedback row. A second
        /// feedback for the same order replaces the first or fails to insert.
        /// </summary>
        [PrimaryKey]
        public int OrderID { get; set; } //PrimaryKey
        public int FeedbackID { get; set; }
        public int PharmacyID { get; set; }
        public int UserID { get; set; }
        public string PharmacyName { get; set; }
        public int ResponseID { get; set; }
        /// <summary>
        /// Rating is a decimal and so passes through the floating-point column conversion described
        /// for the order table.
        /// </summary>
        public decimal Rating { get; set; }
        public string Remarks { get; set; }
        public int CreatedBy { get; set; }
        public int UpdatedBy { get; set; }
        public string LanguageType { get; set; }
        public string RefreshDatetime { get; set; }
        public string ImageName { get; set; }       
        public string ThumbNailBytes { get; set; }

        public Byte[] bytes { get; set; }
    }
    
    public class mrmedicineresponsesofferslist
    {
        /// <summary>
        /// OrderPromoOfferID is the key, so one OrderID may link to several offers, and one
        /// PromoOfferID may link to several orders.
        /// </summary>
        [PrimaryKey]
        public int OrderPromoOfferID { get; set; }
        public int OrderID { get; set; }
        public int PromoOfferID { get; set; }
        public string Category { get; set; }
        public string ImageName { get; set; }
        public Byte[] ThumbnailBytes { get; set; }
        public string PromoOfferName { get; set; }
        public string Description { get; set; }
        public int CreatedBy { get; set; }
        public int UpdatedBy { get; set; }
        public string RefreshDateTime { get; set; }
        //for MR book offer Binding in Screen
        public Byte[] bytes { get; set; }
        /// <summary>
        /// StartDate and EndDate are text, so checking whether an offer is current needs them
        /// parsed or kept in one sortable format.
        /// </summary>
        public string StartDate { get; set; }
        public string EndDate { get; set; }
        public string userpromolocalfilepath { get; set; } 
    }
    
    public class mrpharmadeliverymedresp
    {
        /// <summary>
        /// OrderMedicineID is the key, so an OrderID has one row per medicine line.
        /// </summary>
        [PrimaryKey]
        public int OrderMedicineID { get; set; }
        public int MedicinePrescriptionID { get; set; }
        public int MedicineResponseID { get; set; }
        public int OrderID { get; set; }
        public int MedicineID { get; set; }
        public string MedicineName { get; set; }
        public string SDMedicineName { get; set; }
        public int RemainingQuantity { get; set; }
        public string Type { get; set; }
        public int Quantity { get; set; }
        public int QuantityUOMID { get; set; }
        public string QuantityUOMName { get; set; }
        public string SDQuantityUOMName { get; set; }
        public string AlternateMedicineName { get; set; }
        public int AlternateQuantity { get; set; }
        public int AlternateQuantityUOMID { get; set; }
        public string AlternateQuantityUOMName { get; set; }
        public Boolean AlternateAvailability { get; set; }
        public Boolean AlternateAvailabilityQuantity { get; set; }//handles alternate Quantity available
        public Boolean IsMedicineAvailable { get; set; }
        public Boolean IsQuantityAvailable { get; set; }
        public decimal PricePerUOM { get; set; }
        public decimal Discount { get; set; }
        public decimal DiscountValue { get; set; }
        /// <summary>
        /// TotalMedPrice is stored, not computed, so nothing here keeps it equal to PricePerUOM
        /// times Quantity less discount. For example, with PricePerUOM 2.5 and Quantity 4, the
        /// column holds 10 only if the caller wrote 10.
        /// </summary>
        public decimal TotalMedPrice { get; set; }
        public string Remarks { get; set; }
        public int CreatedBy { get; set; }
        public int UpdatedBy { get; set; }
        public string RefreshDateTime { get; set; }
        /// <summary>
        /// IsDeleted only marks the row; the row stays in the table until it is explicitly removed.
        /// </summary>
        public Boolean IsDeleted { get; set; }
    }
    
    public class mutualconnections
    {
        /// <summary>
        /// ConnectionId is the key, so UserId and ConnectedUserId pairs are not unique by
        /// themselves.
        /// </summary>
        [PrimaryKey]
        public int ConnectionId { get; set; } //Primarykey     
        public string Sender { get; set; }
        public int UserId { get; set; }
        public int ConnectedUserId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string ConnectionStatusName { get; set; }
        public int ConnectionStatusId { get; set; }
        public int TitleId { get; set; } // FK - TitleMaster
        public string TitleName { get; set; }
        public int GenderId { get; set; } // FK - GenderMaster
        public string GenderName { get; set; }
        public string ContactNumber { get; set; }
        /// <summary>
        /// Age and DOB are both stored and neither is derived from the other, so Age stays at
        /// whatever was last written.
        /// </summary>
        public int Age { get; set; }
        public string DOB { get; set; }
        public string EmailId { get; set; }
        public string CreatedDate { get; set; }
        public string LastupDatedDate { get; set; }
        public string RefreshDateTime { get; set; }
        public string Location { get; set; }
        public int CreatedBy { get; set; }
        public int UpdatedBy { get; set; }
        public string LanguageType { get; set; }
        public string LargeImgBlobURL { get; set; }
        public string PhotoPath { get; set; }
        public Byte[] Thumbnailbytes { get; set; }
        public string mutualphotolocalfilepath { get; set; }
        /// <summary>
        /// A list of thread ids is packed into one text column and must be split or deserialized
        /// before use.
        /// </summary>
        public string objThreadIdList { get; set; }
        public string ConnectedDate { get; set; }
        public int ReminderCount { get; set; }
        public string CountryCode { get; set; }
        public int CountryID { get; set; }
        public int MutualConnectedUserID { get; set; }
    }
    
    public class myconnections
    {
        /// <summary>
        /// Covers much of the same data as mutualconnections, but with differently cased and named
        /// properties (Issender against Sender, connectionid against ConnectionId), so mapping
        /// between the two must go property by property.
        /// </summary>
        [PrimaryKey]
        public int connectionid { get; set; } //Primarykey    
        public string Issender { get; set; }
        public int userId { get; set; }
        public int connecteduserID { get; set; }
        public int connectionStatusid { get; set; }
        public string connectionStatusname { get; set; }
        public int titleID { get; set; } // FK - TitleMaster
        public string titlename { get; set; }
        public int genderID { get; set; } // FK - GenderMaster
        public string gendername { get; set; }
        public string contactnumber { get; set; }
        public string location { get; set; }
        public int age { get; set; }
        public string dob { get; set; }
        public string emailId { get; set; }
        public string photopath { get; set; }
        public string thumbnail { get; set; }        
        /// <summary>
        /// The photo can be held three ways: as text in thumbnail, as a blob in thumbnailbytes, and
        /// as a local file path. Each is its own column.
        /// </summary>
        public Byte[] thumbnailbytes { get; set; }//added to MyConnectionPage
        public string Conectionphotobytelocalfilepath { get; set; } 
        public string CreatedDate { get; set; }
        public string LastupDatedDate { get; set; }
        public string refreshdatetime { get; set; }
        public int CreatedBy { get; set; }
        public int UpdatedBy { get; set; }
        //extra fields that we are adding to set Name for My Connects
        public string firstname { get; set; }
        /// <summary>
        /// The name, image URL and checkbox properties are mapped like the rest, so values set for
        /// display are saved with the row.
        /// </summary>
        public string lastname { get; set; }
        public string ImageUrl { get; set; }//its added to bind URl Image to Image Control
        public bool checkbox { get; set; }
        public string largeimgblobfilename { get; set; }
        public string ConnectedDate { get; set; }
        public string ConnecteddateDisplay { get; set; } // ConnectedDate converted time ex: Mar 28th
        public int ReminderCount { get; set; }
        public string CountryCode { get; set; }
        public int CountryID { get; set; }
        /// <summary>
        /// IsDeleted is a plain flag. The row remains and is found by queries unless they test this
        /// column.
        /// </summary>
        public Boolean IsDeleted { get; set; }
        public int MutualConnectedUserID { get; set; } // Added this column for handling deleting connects
    }
    
    public class myfavourites
    {
        /// <summary>
        /// FavouritesID is the key, so one UserID may have any number of saved addresses.
        /// </summary>
        [PrimaryKey]
        public int FavouritesID { get; set; } //Primarykey    
        public int UserID { get; set; }
        public int AddressTypeID { get; set; }
        public string AddressTypeName { get; set; }
        public string AddressName { get; set; }
        public string NewAddressName { get; set; }
        public string CompleteAddress { get; set; }
        public string GooglePlaceID { get; set; }
        public string Address { get; set; }
        public int CreatedBy { get; set; }
        public int UpdatedBy { get; set; }
        public string LanguageType { get; set; }
        public string RefreshDatetime { get; set; }
        public bool IsVisible { get; set; }
    }

    public class mymedicineprescription
    {
        /// <summary>
        /// PrescriptionID is the key. MyMedicineId and UploadPrescriptionId are ordinary columns
        /// that may repeat across rows.
        /// </summary>
        [PrimaryKey]
        public int PrescriptionID { get; set; }
        public int UserId { get; set; }
        public int DoctorID { get; set; }
        public string DateOfPrescription { get; set; }
        public int HospitalID { get; set; }
        public string HospitalName { get; set; }
        public string Remarks { get; set; }
        public int CreatedBy { get; set; }
        public int UpdatedBy { get; set; }
        public string LanguageType { get; set; }
        public string RefreshDateTime { get; set; }
        public int MyMedicineId { get; set; }
        public int UploadPrescriptionId { get; set; }//Added for PharmacyFwd styling - uploadprecripid is different from myMedicineid
        public string DoctorFullName { get; set; }
        /// <summary>
        /// EndDate and PrescriptionEndDate are separate text columns. Writing one does not update
        /// the other.
        /// </summary>
        public string EndDate { get; set; }
        public bool IsPharmacyResponded { get; set; }
        public string PrescriptionEndDate { get; set; }
        public string ProblemDetails { get; set; }
        public int StatusID { get; set; }
        public string PrescriptionStatusName { get; set; }
        public string StatusDatetime { get; set; }        
        //Additional fields to be used for binding
        public bool checkbox { get; set; }
        /// <summary>
        /// These binding properties, flags included, are columns too. Their values are persisted on
        /// insert or update and read back when the row is loaded.
        /// </summary>
        public string Caption { get; set; }
        public int CountryID { get; set; }
        public string CountryName { get; set; }
        public string CountryCode { get; set; }        
        public string DiscontinuedReason { get; set; }
        public bool ActionBar { get; set; }
        public string LastOrderedDate { get; set; }
        public bool RadChecked { get; set; }
        //New Addition for storing Doctorname in prescription based on flags
        public string DoctorName { get; set; }
        /// <summary>
        /// DoctorName sits beside DoctorFullName. Nothing here keeps the two in agreement, and the
        /// flags that follow are stored as 0 or 1 integers.
        /// </summary>
        public bool PreIsDeleted { get; set; }
        public bool PreIsUpdated { get; set; }
        public bool IsNewSchevisible { get; set; }
        public bool IsOrderMedVisible { get; set; }
        public bool IsFromPrescRadChec { get; set; }
        public bool IsProbDetaVisible { get; set; }
    }
}
