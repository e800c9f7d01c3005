/*
 * Declares the SQLite-net row classes that the app's local database stores. Each public class
 * becomes a table named after the class, and each public get/set property becomes a column named
 * after the property, so renaming either one points at a different table or column than the one
 * already on the device. Every class but forwardpostuserlist marks an int id as its
 * [SQLite.PrimaryKey]; forwardpostuserlist keys on a string. None uses AutoIncrement or a foreign
 * key, so ids come from whoever fills the object, and links such as MyRxRegularId or
 * MedicineResponseID hold only because the values match. Dates and times are stored as strings,
 * and pictures as strings or byte arrays, so parsing and encoding are left to callers.
 */
using System;

namespace CynoRex.Services.DataBase.Tables
{
	/// <summary>
	/// Holds one medicine schedule entry, keyed by MyRxRegularId. The key has no AutoIncrement, so
	/// any object whose key is left at the default 0 gets key 0. A second plain insert with that
	/// key then fails on the unique key, while an insert-or-replace overwrites the first row.
	/// </summary>
	public class addmedicineschedule
	{		
		[SQLite.PrimaryKey]
        public int MyRxRegularId { get; set; }
		/// <summary>
		/// MyRxSosId is an ordinary column, not part of the key, so several rows can carry the same
		/// value as long as their MyRxRegularId differs.
		/// </summary>
		public int MyRxSosId { get; set; }	
		public int MyMedicineId { get; set; }		
		public int UserId { get; set; }			
		public int RxTypeId { get; set; }	
		public int MedicineProductId { get; set; }	
		public string MedicineName { get; set; }	
		public string PowerId { get; set; }
		public string PowerWithUnit { get; set; }
		public string PowerUomIdValue { get; set; }
        public string PowerUomName { get; set; }		
		/// <summary>
		/// Start and end dates are stored as text. SQLite compares text character by character, so
		/// sorting on these columns follows the written string format, not calendar order.
		/// </summary>
		public string MedicineStartDate { get; set; }
		public int MedicineFrequencyId { get; set; }		
		public string MedicineFrequencyName { get; set; }		
		public int DosageuomId { get; set; }		
		public string Dosage { get; set; }				
		public int DurationUomId { get; set; }			
		public int PowerUomId { get; set; }			
		public string DurationUomName { get; set; }		
		/// <summary>
		/// Duration is text here but an int in pafaimedicinedetails, so moving a value between the
		/// two tables needs a conversion.
		/// </summary>
		public string Duration { get; set; }	
		/// <summary>
		/// MedicinePhotoThumbnailBytes is a text column here but a byte[] BLOB in
		/// pafaimedicinedetails. MedicineThumbnail and ByteStream below are this table's BLOB
		/// columns.
		/// </summary>
		public string MedicinePhotoThumbnailBytes { get; set; }		
		public string MedicineImageName { get; set; }			
		public string ModeOfType { get; set; }		
		public byte[] MedicineThumbnail { get; set; }			
		/// <summary>
		/// SQLite-net stores bool columns such as IsSos and checkbox as the integers 0 or 1.
		/// </summary>
		public bool IsSos { get; set; }		
		public string SosText { get; set; }		
		public byte[] ByteStream { get; set; }
		public int CreatedBy { get; set; }		
		public int UpdatedBy { get; set; }	
		public string RxTypeName { get; set; }		
		public string RxTypeSymbol { get; set; }		
		public string DosageUOMname { get; set; }
		public int StatusID { get; set; }		
		public string MedicineStatusname { get; set; }		
		public string RefreshDateTime { get; set; }	
		public string Values { get; set; }		
		public int ReasonID { get; set; }		
		public string ReasonName { get; set; }
		public bool checkbox { get; set; }		
		public string MedDosage { get; set; }
		public int MedDosageuomId { get; set; }		
		public int ScheduleId { get; set; }		
		public string StatusDateTime { get; set; }		
		public int EntityTypeID { get; set; }		
		/// <summary>
		/// IsCustom is an int here but a bool in pafaimedicinetimings, so the same name has
		/// different column types in the two tables.
		/// </summary>
		public int IsCustom { get; set; }	
		public string PhotoLocalPath { get; set; }
		/// <summary>
		/// MyRxIsDeleted and MyRxIsUpdated are plain flag columns; setting them does not remove or
		/// change any row.
		/// </summary>
		public bool MyRxIsDeleted { get; set;}
		public bool MyRxIsUpdated { get; set; }		
		public string MedStatusname { get; set; }
		public string MedicineEndDate { get; set; }
		public bool IsTaken { get; set; }
    }

    /// <summary>
    /// Has the same columns as failist plus MedicineID, but lacks IsProbDetails. Because the two
    /// are separate tables, the same FAIID can exist in both with different contents.
    /// </summary>
    public class faimedicinelist
    {
        [SQLite.PrimaryKey]
        public int FAIID { get; set; }		
		public int MedicineID { get; set; }
		public string ProblemDetails { get; set; }
		public int DoctorId { get; set; }		
		public string DoctorName { get; set; }		
		public int UserId { get; set; }		
		public string FAIDescription { get; set; }
		public string DiagnosisDescription { get; set; }		
		public string FAIDate { get; set; }		
		public int FAIStatusID { get; set; }		
		public string FAIStatusName { get; set; }		
		public int createdby { get; set; }		
		public int updatedby { get; set; }		
		public string LanguageType { get; set; }		
		public string RefreshDateTime { get; set; }		
		public bool FAIIsDeleted { get; set; }		
		public bool FAIIsUpdated { get; set; }		
		public bool FAIDiagonDes { get; set; }		
		public bool FAIInvesDes { get; set; }		
		public bool FAIStaVisble { get; set; }
    }

    /// <summary>
    /// Holds timing rows keyed by their own MyRxTimingsId, with MyRxRegularId carrying the matching
    /// addmedicineschedule key. Nothing in the schema ties the two tables, so deleting a schedule
    /// row leaves its timing rows in place unless they are removed separately.
    /// </summary>
    public class addmedicinescheduleRxTimings
    {
        [SQLite.PrimaryKey]
		public int MyRxTimingsId { get; set; }		
		public int MyRxRegularId { get; set; }        		
		public int MyMedicineId { get; set; }        
		public int RxTimingId { get; set; }		
		/// <summary>
		/// UpdatedBy is text here, while every other table in this file declares UpdatedBy or
		/// updatedby as an int.
		/// </summary>
		public string UpdatedBy { get; set; }       		
		public string RxTime { get; set; }		
		public string Timings { get; set; }		
		public string RxTimingName { get; set; }		
		public int ScheduleId { get; set; }
    }

    /// <summary>
    /// Holds one advertisement picture per ImageID, with the local path of the large image and a
    /// link. The image bytes are not stored in this table.
    /// </summary>
    public class advertisementimages
    {
        [SQLite.PrimaryKey]
		public int ImageID { get; set; }		
		public string LargeImageFileName { get; set; }		
		public string LargeImageLocalPath { get; set; }		
		public string HyperLink { get; set; }		
		public string EntityType { get; set; }
    }

    /// <summary>
    /// Holds one row per audio clip, keyed by audiopostid. threadid and postid are ordinary
    /// columns, so one post can have several clips. A clip can be stored inline as audiobytes text
    /// or pointed to by audiolocalpath.
    /// </summary>
    public class audiopost
    {
        [SQLite.PrimaryKey]
        public int audiopostid { get; set; }

        [SQLite.MaxLength(20)]
		public int threadid { get; set; }		
		public int postid { get; set; }			
		public string audiofilename { get; set; }			
		public string audiobytes { get; set; }			
		public string audiolocalpath { get; set; }			
		public bool flag { get; set; }			
		public string createddate { get; set; }		
		public int createdby { get; set; }	
		public string refreshdatetime { get; set; }
    }
	
    /// <summary>
    /// Holds one row per medicine request, keyed by MedicineRequestID, so the table holds only one
    /// pharmacy's details for each request; a second pharmacy for the same request collides on the
    /// key.
    /// </summary>
    public class awaitedpharmacydetailslist
    {
        [SQLite.PrimaryKey]
        public int MedicineRequestID { get; set; }	
		public int MedicinePrescriptionID { get; set; }
		public int UserID { get; set; }		
		public int PharmacyID { get; set; }		
		public string Status { get; set; }		
		public bool IsOTC { get; set; }		
		public bool IsDigitalizedPrescription { get; set; }
		public string OrderedDateTime { get; set; }		
		public string PharmacyName { get; set; }		
		public string ContactName { get; set; }		
		public string Description { get; set; }		
		public string Phone { get; set; }		
		public string Address { get; set; }		
		public string Locality { get; set; }
		/// <summary>
		/// Kilometers and the price and discount fields are double columns, which SQLite stores as
		/// REAL floating-point values.
		/// </summary>
		public double Kilometers { get; set; }		
		public bool Is24Hours { get; set; }		
		public string FromTime { get; set; }		
		public string ToTime { get; set; }		
		public double MedicineDiscount { get; set; }
		public double NonMedicineDiscount { get; set; }		
		public double Price { get; set; }		
		public double AdditionalDiscount { get; set; }
		public double DiscountValue { get; set; }		
		public double TotalPrice { get; set; }		
		public string DeliveryBy { get; set; }		
		public string DeliveryTill { get; set; }
		public int CreatedBy { get; set; }		
		public int UpdatedBy { get; set; }		
		public string ImageName { get; set; }	
		public string LargeImgBlobURL { get; set; }		
		/// <summary>
		/// ThumbnailBytes is text, while bytes is a BLOB; the picture can be stored in either form,
		/// and PhotolocalPath can hold a file path instead.
		/// </summary>
		public string ThumbnailBytes { get; set; }		
		public byte[] bytes { get; set; }		
		public string PharmacyTiming { get; set; }		
		public string PhotolocalPath { get; set; }
		public string RefreshDateTime { get; set; }		
		public string LanguageType { get; set; }		
		public string GooglePlaceID { get; set; }		
		public string GoogleLocation { get; set; }
		public string SpecialInstructions { get; set; }		
		public string DeliveryAddress { get; set; }		
		public int CountryID { get; set; }
		public string CountryCode { get; set; }

    }

    /// <summary>
    /// Holds one row per pharmacy response, keyed by MedicineResponseID. MedicineRequestID is an
    /// ordinary column, so many responses can carry the same request id.
    /// </summary>
    public class comparepharmacydetails
    {
        [SQLite.PrimaryKey]
		public int MedicineResponseID { get; set; }		
		public int MedicineRequestID { get; set; }		
		public int PharmacyID { get; set; }
		public string PharmacyName { get; set; }		
		public string Availability { get; set; }		
		public double Rating { get; set; }		
		public double TotalPrice { get; set; }
		/// <summary>
		/// Discount is text, while DiscountValue and AdditionalDiscountValue are doubles.
		/// </summary>
		public string Discount { get; set; }
		public double DiscountValue { get; set; }		
		public string DeliveryTill { get; set; }		
		/// <summary>
		/// PromoOffersCount is a stored number, not computed from
		/// comparerespondedpharmacyofferdetails rows, so it can differ from the number of those
		/// rows that exist for this response.
		/// </summary>
		public int PromoOffersCount { get; set; }		
		public string LanguageType { get; set; }
		public string RefreshDateTime { get; set; }
		public double AdditionalDiscount { get; set; }
        public double AdditionalDiscountValue { get; set; }
        public string Remarks { get; set;}

    }

    /// <summary>
    /// Holds promo offers keyed by MedicineResponcePromoOffersID. MedicineResponseID takes the key
    /// values of comparepharmacydetails and is not unique here, so one response can have many
    /// offers.
    /// </summary>
    public class comparerespondedpharmacyofferdetails
    {
        [SQLite.PrimaryKey]
        public int MedicineResponcePromoOffersID { get; set; }
		public int MedicineResponseID { get; set; }		
		public int PharmacyID { get; set; }		
		public int PharmacyOfferID { get; set; }		
		public string Description { get; set; }		
		public string PromoOfferName { get; set; }		
		public string StartDate { get; set; }		
		public string EndDate { get; set; }		
		public string ImageName { get; set; }		
		/// <summary>
		/// ThumbnailBytes is a BLOB here, unlike the text ThumbnailBytes column in
		/// awaitedpharmacydetailslist.
		/// </summary>
		public byte[] ThumbnailBytes { get; set; }
		public string offerphotofilepath { get; set; }

    }

    /// <summary>
    /// Uses the same key name and mostly the same columns as digitizedmedicinesfromresponse. It
    /// adds IsOTC and CreatedBy and lacks ItemSelectedByUser, QTYchanged and aQTYchanged. Being a
    /// separate table, its rows are independent of that table's rows.
    /// </summary>
    public class ConfirmOrderMedicines
    {
        [SQLite.PrimaryKey]
        public int MedicineResponseDigitisedID { get; set; }		
		public int MedicineResponseID { get; set; }		
		public int MedicinePrescriptionID { get; set; }		
		public int MedicineID { get; set; }
		public string MedicineName { get; set; }		
		public string Type { get; set; }		
		public bool IsOTC { get; set; }		
		public bool AlternateAvaliablity { get; set; }		
		/// <summary>
		/// AlternateAvailablityQuantity is a bool; the numeric alternate amount is stored in
		/// AlternateQuantity below.
		/// </summary>
		public bool AlternateAvailablityQuantity { get; set; }
		public bool IsMedicineAvailable { get; set; }		
		public bool IsQuantityAvailable { get; set; }		
		public bool IsQuantitychanged { get; set; }		
		public string Remarks { get; set; }		
		/// <summary>
		/// RemainingQty and QuantityValue are text, while Quantity and AlternateQuantity are ints.
		/// </summary>
		public string RemainingQty { get; set; }
		public string AlternateMedicineName { get; set; }	
		public int AlternateQuantity { get; set; }		
		public int AlternateQuantityUOMID { get; set; }		
		public string AlternateQuantityUOMName { get; set; }
		public int Quantity { get; set; }		
		public int QuantityUOMID { get; set; }		
		public string QuantityUOMName { get; set; }
		public double PricePerUOM { get; set; }		
		public double Discount { get; set; }		
		public double DiscountValue { get; set; }
		public double MedPrice { get; set; }		
		public int CreatedBy { get; set; }		
		public int UpdatedBy { get; set; }		
		public string QuantityValue { get; set; }		
		public bool checkbox { get; set; }

    }

    /// <summary>
    /// Holds one row per delivery person, keyed by DeliveryPersonID. PharmacyID is an ordinary
    /// column, so one pharmacy can have many rows.
    /// </summary>
    public class delpersonlist
    {
        [SQLite.PrimaryKey]
		public int DeliveryPersonID { get; set; }		
		public int TitleId { get; set; }		
		public string DeliveryPersonName { get; set; }
		public int PharmacyID { get; set; }		
		/// <summary>
		/// PhoneNumber and MobileNumber are separate text columns stored beside CountryCode and
		/// CountryID, and the schema does not keep them consistent.
		/// </summary>
		public string PhoneNumber { get; set; }
		public int PharmacyDeliveryId { get; set; }		
		public string ImageName { get; set; }			
		public string DelPhotolocalPath { get; set; }
		public string CountryCode { get; set; }		
		public int CountryID { get; set; }	
		public string MobileNumber { get; set; }
    }
	
    /// <summary>
    /// Holds the per-medicine lines of a pharmacy response, keyed by MedicineResponseDigitisedID.
    /// MedicineResponseID is a plain column, so one response can hold many lines.
    /// </summary>
    public class digitizedmedicinesfromresponse
    {
        [SQLite.PrimaryKey]
        public int MedicineResponseDigitisedID { get; set; }		
		public int MedicineResponseID { get; set; }
		public int MedicinePrescriptionID { get; set; }		
		public int MedicineID { get; set; }		
		public string MedicineName { get; set; }		
		public bool AlternateAvaliablity { get; set; }		
		public bool AlternateAvailablityQuantity { get; set; }		
		public bool ItemSelectedByUser { get; set; }		
		public bool IsMedicineAvailable { get; set; }		
		public bool IsQuantityAvailable { get; set; }
		public string Remarks { get; set; }
		public string AlternateMedicineName { get; set; }		
		public int AlternateQuantity { get; set; }		
		public int AlternateQuantityUOMID { get; set; }
		public string AlternateQuantityUOMName { get; set; }		
		public int Quantity { get; set; }		
		public int QuantityUOMID { get; set; }		
		public string QuantityUOMName { get; set; }		
		public double PricePerUOM { get; set; }
		public double Discount { get; set; }		
		public double DiscountValue { get; set; }		
		public double MedPrice { get; set; }		
		public int UpdatedBy { get; set; }		
		public string QuantityValue { get; set; }
		public bool checkbox { get; set; }		
		public string RemainingQty { get; set; }		
		public bool IsQuantityChanged { get; set; }		
		/// <summary>
		/// QTYchanged and aQTYchanged are text columns stored beside the bool IsQuantityChanged.
		/// </summary>
		public string QTYchanged { get; set; }		
		public string aQTYchanged { get; set; }
		public string Type { get; set; }
    }

    /// <summary>
    /// Holds address rows keyed by doctoraddressid, with doctorid as a plain column, so one doctor
    /// can have several addresses.
    /// </summary>
    public class doctoraddress
    {
        [SQLite.PrimaryKey]
        public int doctoraddressid { get; set; }
		public int doctorid { get; set; }
		/// <summary>
		/// privacyid is text here, while doctorid and Addresstypeid are ints.
		/// </summary>
		public string privacyid { get; set; }
		public int Addresstypeid { get; set; }
		public string nameofprivacy { get; set; }
		public string doctoraddresss { get; set; }
		public string addresstypename { get; set; }		
		public string refreshdatetime { get; set; }
    }

    /// <summary>
    /// Holds contact rows keyed by doctorcontactdetailsid, with doctorid as a plain column.
    /// contactnumber is a 64-bit integer column, while MobileNumber and CountryCode are stored as
    /// text.
    /// </summary>
    public class doctorcontactdetails
    {
        [SQLite.PrimaryKey]
        public int doctorcontactdetailsid { get; set; }
		public int doctorid { get; set; }
		public int usercontacttypeid { get; set; }
		public string UserContactTypeName { get; set; }
		public string privacyid { get; set; }
		public long contactnumber { get; set; }
		public string refreshdatetime { get; set; }
		public int CountryID { get; set; }
		public string CountryCode { get; set; }
		public string MobileNumber { get; set; }
    }

    /// <summary>
    /// Each experience row names one hospital and a fromyear to toyear span stored as text.
    /// doctorexperiencespecialization rows refer back to it through doctorexperienceid.
    /// </summary>
    public class doctorexperience
    {
        [SQLite.PrimaryKey]
        public int doctorexperienceid { get; set; }
		public int doctorid { get; set; }
		public int hospitalid { get; set; }
		public string fromyear { get; set; }
		public string toyear { get; set; }
		public string hospitalname { get; set; }
		public string experience { get; set; }
		public string refreshdatetime { get; set; }
    }

    public class doctorexperiencespecialization
    {
        [SQLite.PrimaryKey]
        public int doctorexperiencespecializationid { get; set; }
		public int doctorid { get; set; }
		public int doctorexperienceid { get; set; }
		public int specilizationid { get; set; }
		public bool flag { get; set; }
		public string createddate { get; set; }
		public string refreshdatetime { get; set; }
    }

    /// <summary>
    /// Holds a lookup list of feedback reasons, keyed by DoctorFeedBackId; it has no doctor column.
    /// </summary>
    public class doctorfeedback
    {
        [SQLite.PrimaryKey]
        public int DoctorFeedBackId { get; set; }
		public string DoctorFeedBackReason { get; set; }
		public string RefreshDatetime { get; set; }
    }

    /// <summary>
    /// HospitalName is stored beside hospitalid as a copy, not looked up, so it can drift from the
    /// hospital's current name. selfclinic is a bool stored as 0 or 1.
    /// </summary>
    public class doctorhospitalassociation
    {
        [SQLite.PrimaryKey]
        public int doctorhospitalassociationid { get; set; }
		public int doctorid { get; set; }
		public string HospitalName { get; set; }
		public int hospitalid { get; set; }
		public bool selfclinic { get; set; }
		public string refreshdatetime { get; set; }
    }

    /// <summary>
    /// Keyed by PraticeAndTimingsID. Times are stored as text in both split form (Fromtime with
    /// FromAmPm) and joined form (FromTimeWithAP), and the table does not derive one from the
    /// other.
    /// </summary>
    public class doctorpraticeandtimingslist
    {
        [SQLite.PrimaryKey]
        public int PraticeAndTimingsID { get; set; }
		public int DoctorID { get; set; }
		public string State { get; set; }
		public string District { get; set; }
		public string SubDivision { get; set; }
		public string CityTownVillage { get; set; }
		public string Locality { get; set; }
		public string Location { get; set; }
		public string FromWeekday { get; set; }
		public string ToWeekday { get; set; }
		public string Fromtime { get; set; }
		public string FromAmPm { get; set; }
		public string EndTime { get; set; }
		public string EndAmPm { get; set; }
		public string FromTimeWithAP { get; set; }
		public string EndTimeWithAP { get; set; }
		/// <summary>
		/// ConsultancyFee is stored as text, not as a number.
		/// </summary>
		public string ConsultancyFee { get; set; }
		public string RefreshDateTime { get; set; }
    }

    /// <summary>
    /// Holds place-of-practice rows keyed by DocplaceOfPracticeId. doctorplaceofpracticedays rows
    /// carry this id to list the practice days, while Days and DaySymbol here are text copies that
    /// the schema does not keep in step with those rows.
    /// </summary>
    public class doctorplaceofpractice
    {
        [SQLite.PrimaryKey]
        public int DocplaceOfPracticeId { get; set; }
		public int DoctorId { get; set; }
		public string State { get; set; }
		public string District { get; set; }
		public string Subdivision { get; set; }
		public string CityTownVillage { get; set; }
		public string Locality { get; set; }
		public string Location { get; set; }
		public string GooglePlaceId { get; set; }
		public string Fromtime { get; set; }
		public string Totime { get; set; }
		/// <summary>
		/// Latitude and Longitude are text columns, so callers must parse them before doing any
		/// numeric work.
		/// </summary>
		public string Latitude { get; set; }
		public string Longitude { get; set; }
		public int Createdby { get; set; }
		public int Updatedby { get; set; }
		public string LanguageType { get; set; }
		public string RefreshDateTime { get; set; }
		public string DaySymbol { get; set; }
		public string Days { get; set; }
		public string HospitalName { get; set; }
		public int HosptialID { get; set; }
		public int DocPracticeTypeId { get; set; }
		public string HospitalText { get; set; }
		public string DoctorHospitalName { get; set; }
		public string DocPracticeTypeName { get; set; }
		public string Timings { get; set; }
		public string MobileNumber { get; set; }
		public string CountryCode { get; set; }
		public int CountryID { get; set; }
		public string MobNumber { get; set; }
		/// <summary>
		/// POPracticeIsDeleted is a plain flag; the row stays in the table when it is set.
		/// </summary>
		public bool POPracticeIsDeleted { get; set; }

    }

    /// <summary>
    /// Holds one row per practice day, keyed by DocplaceOfPracticeDaysId, with a DayId and its own
    /// text from and to times.
    /// </summary>
    public class doctorplaceofpracticedays
    {
        [SQLite.PrimaryKey]
        public int DocplaceOfPracticeDaysId { get; set; }		
		public int DocplaceOfPracticeId { get; set; }		
		public int DayId { get; set; }		
		public int Createdby { get; set; }		
		public int Updatedby { get; set; }		
		public string DayNames { get; set; }		
		public string DaySymbol { get; set; }		
		public string Fromtime { get; set; }		
		public string Totime { get; set; }

    }

    /// <summary>
    /// Holds qualification rows with a QualIsDeleted flag. DoctorQualification, QualificationName
    /// and QualificationText are three separate text columns.
    /// </summary>
    public class doctorqualification
    {
        [SQLite.PrimaryKey]
        public int doctorqualificationid { get; set; }		
		public string DoctorQualification { get; set; }		
		public int doctorid { get; set; }		
		public int qualificationid { get; set; }		
		public string college { get; set; }		
		public string year { get; set; }		
		public bool QualIsDeleted { get; set; }		
		public string QualificationName { get; set; }		
		public string refreshdatetime { get; set; }		
		public int updatedby { get; set; }		
		public string QualificationText { get; set; }

    }

    /// <summary>
    /// Keyed by doctorregistrationid. registrationnumber is text, so it is stored exactly as
    /// written, including any letters or leading zeros.
    /// </summary>
    public class doctorregistration
    {
        [SQLite.PrimaryKey]
        public int doctorregistrationid { get; set; }
		public int doctorid { get; set; }
		public int councilid { get; set; }
		public string registrationnumber { get; set; }
		public string councilname { get; set; }
		public string refreshdatetime { get; set; }
    }

    /// <summary>
    /// primaryspecialization is a bool. The schema does not stop more than one row for the same
    /// doctorid from having it set.
    /// </summary>
    public class doctorspecialization
    {
        [SQLite.PrimaryKey]
        public int doctorspecializationid { get; set; }
		public int doctorid { get; set; }
		public int createdby { get; set; }
		public int updatedby { get; set; }
		public int specializationid { get; set; }
		public bool primaryspecialization { get; set; }
		public string DoctorSpeialization { get; set; }
		public string SpecilizationName { get; set; }
		public string refreshdatetime { get; set; }
		/// <summary>
		/// FromYear and ToYear are ints here, unlike the text fromyear and toyear columns of
		/// doctorexperience.
		/// </summary>
		public int FromYear { get; set; }
		public int ToYear { get; set; }
		public bool SpeclIsDeleted { get; set; }
		public string Experience { get; set; }
		public string LanguageType { get; set; }
		public string SpecilizationText { get; set; }
    }

    /// <summary>
    /// Each row is one FAI record for a UserId, with its DoctorId. FAIIsDeleted and FAIIsUpdated
    /// are flags only, so flagged rows stay until they are removed.
    /// </summary>
    public class failist
    {
        [SQLite.PrimaryKey]
        public int FAIID { get; set; }
		public string ProblemDetails { get; set; }
		public int DoctorId { get; set; }		
		public string DoctorName { get; set; }		
		public int UserId { get; set; }		
		public string FAIDescription { get; set; }		
		public string DiagnosisDescription { get; set; }		
		public string FAIDate { get; set; }		
		public int FAIStatusID { get; set; }		
		public string FAIStatusName { get; set; }		
		public int createdby { get; set; }		
		public int updatedby { get; set; }		
		public string LanguageType { get; set; }		
		public string RefreshDateTime { get; set; }		
		public bool FAIIsDeleted { get; set; }		
		public bool FAIIsUpdated { get; set; }		
		public bool FAIDiagonDes { get; set; }		
		public bool FAIInvesDes { get; set; }		
		public bool FAIStaVisble { get; set; }		
		public bool IsProbDetails { get; set; }
    }

    /// <summary>
    /// pafaireportdetails, pafaiprescridetails and pafaimedicinedetails all key on FAIRepPresMedId
    /// and carry FAIID plus the IsReport, IsPrescription and IsMedicine flags. Because they are
    /// three tables, the same FAIRepPresMedId can appear in each, and nothing ties the flags to the
    /// table a row is in.
    /// </summary>
    public class pafaireportdetails
    {
        [SQLite.PrimaryKey]
        public int FAIRepPresMedId { get; set; }
		public int FAIID { get; set; }	
		public int ReportId { get; set; }		
		public bool IsReport { get; set; }		
		public bool IsPrescription { get; set; }		
		public bool IsMedicine { get; set; }		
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
		/// <summary>
		/// TestOtherCode and DiagnosticOtherCode are int columns, stored beside the text
		/// user-defined names.
		/// </summary>
		public int TestOtherCode { get; set; }		
		public int DiagnosticOtherCode { get; set; }		
		public string DiagnosticUserDefinedName { get; set; }		
		public string UserDefinedReportName { get; set; }		
		public string DateFormat { get; set; }		
		public string DoctorName { get; set; }		
		public string FAIDate { get; set; }		
		public string ProblemDetails { get; set; }		
		public bool IsProbDetails { get; set; }		
		public string ReportStatus { get; set; }
    } 

    /// <summary>
    /// Stores the prescription entries of the FAI links. MyMedicineId, PostId and ThreadId are
    /// plain int columns with no key role.
    /// </summary>
    public class pafaiprescridetails
    {
        [SQLite.PrimaryKey]
        public int FAIRepPresMedId { get; set; }		
		public int FAIID { get; set; }		
		public bool IsReport { get; set; }		
		public bool IsPrescription { get; set; }		
		public bool IsMedicine { get; set; }		
		public int CreatedBy { get; set; }		
		public int UpdatedBy { get; set; }		
		public string LanguageType { get; set; }		
		public string RefreshDateTime { get; set; }		
		public int UserId { get; set; }		
		public int PostId { get; set; }		
		public int ThreadId { get; set; }		
		public int DoctorID { get; set; }		
		public string DateOfPrescription { get; set; }		
		public string HospitalName { get; set; }		
		public int MyMedicineId { get; set; }		
		public string DoctorFullName { get; set; }		
		public string PrescriptionEndDate { get; set; }		
		public string ProblemDetails { get; set; }		
		public int StatusID { get; set; }		
		public string PrescriptionStatusName { get; set; }
		public string StatusDatetime { get; set; }		
		public bool IsPharmacyResponded { get; set; }		
		public string DateFormat { get; set; }		
		public string ProbDetails { get; set; }		
		public string DoctorName { get; set; }		
		public string FAIDate { get; set; }		
		public bool IsProbDetails { get; set; }
    }

    /// <summary>
    /// Stores the medicine entries of the FAI links. Its schedule columns match those of
    /// addmedicineschedule, except that Duration is an int and MedicinePhotoThumbnailBytes is a
    /// BLOB. It also adds MyRegSosId.
    /// </summary>
    public class pafaimedicinedetails
    {
        [SQLite.PrimaryKey]
        public int FAIRepPresMedId { get; set; }		
		public int FAIID { get; set; }		
		public int MyRxSosId { get; set; }		
		public int MyRegSosId { get; set; }		
		public bool IsReport { get; set; }		
		public bool IsPrescription { get; set; }		
		public bool IsMedicine { get; set; }		
		public int CreatedBy { get; set; }		
		public int UpdatedBy { get; set; }		
		public string LanguageType { get; set; }		
		public string RefreshDateTime { get; set; }		
		public int MyMedicineId { get; set; }		
		public int UserId { get; set; }		
		public string ModeOfType { get; set; }		
		public int RxTypeId { get; set; }		
		public int MedicineProductId { get; set; }		
		public string MedicineName { get; set; }		
		public string PowerValue { get; set; }		
		public int PowerUomId { get; set; }		
		public string PowerUomName { get; set; }		
		public string Dosage { get; set; }		
		public int DosageuomId { get; set; }		
		public int Duration { get; set; }		
		public string DurationUomName { get; set; }		
		public int DurationUomId { get; set; }		
		public int MedicineFrequencyId { get; set; }		
		public string MedicineFrequencyName { get; set; }		
		public string RxTypeName { get; set; }		
		public string RxTypeSymbol { get; set; }		
		public string DosageUOMname { get; set; }		
		public string MedicineStartDate { get; set; }		
		public bool IsSos { get; set; }		
		public int MyRxRegularId { get; set; }		
		public int ScheduleId { get; set; }		
		public string SosText { get; set; }		
		public int StatusID { get; set; }		
		public string MedicineStatusname { get; set; }		
		public string StatusDateTime { get; set; }		
		public int EntityTypeID { get; set; }		
		public int IsCustom { get; set; }		
		public string MedicineImageName { get; set; }		
		public int ReasonID { get; set; }		
		public string ReasonName { get; set; }		
		public byte[] MedicinePhotoThumbnailBytes { get; set; }		
		public int SelectTop { get; set; }		
		public string DateFormat { get; set; }		
		public string LocalFilePath { get; set; }		
		public string Values { get; set; }		
		public string DoctorName { get; set; }		
		public string FAIDate { get; set; }		
		public string ProblemDetails { get; set; }		
		public bool IsProbDetails { get; set; }		
		public string LargeImagePath { get; set; }
    }

    /// <summary>
    /// Holds timing rows keyed by MyRxTimingsId, like addmedicinescheduleRxTimings, but as a
    /// separate table. Here IsCustom is a bool, UpdatedBy is an int, and there are extra UserId and
    /// RefreshDateTime columns.
    /// </summary>
    public class pafaimedicinetimings
    {
        [SQLite.PrimaryKey]
        public int MyRxTimingsId { get; set; }
		public int RxTimingId { get; set; }		
		public string RxTimingName { get; set; }		
		public int MyRxRegularId { get; set; }		
		public bool IsCustom { get; set; }		
		public string TimingsName { get; set; }		
		public string RxTime { get; set; }		
		public int MyMedicineId { get; set; }		
		public int UserId { get; set; }		
		public int CreatedBy { get; set; }		
		public int UpdatedBy { get; set; }		
		public string RefreshDateTime { get; set; }		
		public int ScheduleId { get; set; }		
		public string Timings { get; set; }
    }

    /// <summary>
    /// Lists users a post can be forwarded to. The key is the text mobilenumber, so only one row
    /// exists per number. Storing the same number again for another postid or threadid collides
    /// with the earlier row, or overwrites it under insert-or-replace.
    /// </summary>
    public class forwardpostuserlist
    {
		public int postid { get; set; }		
		
		public int threadid { get; set; }		
		public int userid { get; set; }		
		public string username { get; set; }		
		public string thumbnailbytes { get; set; }		
		public string userimagefilename { get; set; }
		/// <summary>
		/// The key attribute applies to the property declared right after it, mobilenumber, even
		/// though it sits partway down the class.
		/// </summary>
		[SQLite.PrimaryKey]
		public string mobilenumber { get; set; }	
		public string Owner { get; set; }	
		public int CountryID { get; set; }
		public string CountryCode { get; set; }
		public int RoleID { get; set; }
    }
}
