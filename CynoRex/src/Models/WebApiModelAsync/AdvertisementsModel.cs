/*
 * Defines response shapes for advertisements and for lookup (master) data. AdvertisementsModel
 * wraps a list of image records. AllMastersModel wraps many lookup lists: some are typed with the
 * Obj-prefixed classes declared here, the rest are plain string lists, and one is a single string.
 * Most lookup records follow one pattern of an int id, a name, a LanguageType and a
 * RefreshDateTime string. None of the classes has logic, so lists are null, ints 0 and bools false
 * until assigned.
 */
using System.Collections.Generic;

namespace CynoRex.Models.WebApiModelAsync
{
	public class AdvertisementsModel
	{
		public bool IsSuccessful { get; set; }

		public string SuccessMessage { get; set; }

		/// <summary>
		/// Typed object while SuccessMessage is string, so the two need different handling before
		/// display.
		/// </summary>
		public object ErrorMessage { get; set; }

		public IList<ObjAdvertisementslist> objAdvertisementslist { get; set; }
	}
	public class ObjAdvertisementslist
	{
		public string LargeImageFileName { get; set; }

		/// <summary>
		/// Typed byte[], so it holds raw bytes, not text; a JSON serializer such as Json.NET fills
		/// a byte[] from a Base64 string.
		/// </summary>
		public byte[] Base64string { get; set; }

		public int ImageID { get; set; }

		public string HyperLink { get; set; }

		public string EntityType { get; set; }

		/// <summary>
		/// Typed object, so its shape is not fixed here and readers must cast it.
		/// </summary>
		public object objImageList { get; set; }
	}

	/// <summary>
	/// An id and name pair with MasterType, LanguageType and a refresh timestamp, all as strings
	/// except the id.
	/// </summary>
	public class ObjTitleMasterList
	{
		public int TitleID { get; set; }
		public string TitleName { get; set; }
		public string MasterType { get; set; }
		public string LanguageType { get; set; }
		public string RefreshDateTime { get; set; }
	}
	/// <summary>
	/// CountryCodes is one string, not a list, and unlike most records here this one has no
	/// LanguageType.
	/// </summary>
	public class ObjCountryCodeList
	{
		public int CountryID { get; set; }
		public string RefreshDateTime { get; set; }
		public string CountryCodes { get; set; }
		public string CountryName { get; set; }
	}
	public class ObjContactTypeList
	{
		public int ContactTypeID { get; set; }
		public string ContactTypeName { get; set; }
		public string MasterType { get; set; }
		public string LanguageType { get; set; }
		public string RefreshDateTime { get; set; }
	}
	public class ObjUserTypeList
	{
		public int UserTypeID { get; set; }
		public string UserTypeName { get; set; }
		public string LanguageType { get; set; }
		public string RefreshDateTime { get; set; }
	}
	public class ObjGenderInfoList
	{
		public int GenderID { get; set; }
		public string GenderName { get; set; }
		public string MasterType { get; set; }
		public string LanguageType { get; set; }
		public string RefreshDateTime { get; set; }
	}
	public class ObjRelationTypeList
	{
		public int RelationID { get; set; }
		public string RelatioName { get; set; }
		public string LanguageType { get; set; }
		public string RefreshDateTime { get; set; }
	}
	public class ObjAddressTypeList
	{
		public int AddressTypeID { get; set; }
		public string AddressTypeName { get; set; }
		public string LanguageType { get; set; }
		public string RefreshDateTime { get; set; }
	}
	public class ObjSpecializationMasterList
	{
		public int SpecilizationID { get; set; }
		public string SpecilizationName { get; set; }
		public string MasterType { get; set; }
		public string LanguageType { get; set; }
		public string RefreshDateTime { get; set; }
	}
	/// <summary>
	/// OtherCode is a bool, so when absent it reads as false. The same flag appears on
	/// ObjTestMasterList.
	/// </summary>
	public class ObjDiagnosticCenterMasterList
	{
		public int DiagnosticCenterID { get; set; }
		public string DiagnosticCenterName { get; set; }
		public string RefreshDateTime { get; set; }
		public string LanguageType { get; set; }
		public bool OtherCode{ get; set; }
	}
	public class ObjTestMasterList
	{
		public int TestID { get; set; }
		public string RefreshDateTime { get; set; }
		public string LanguageType { get; set; }
		public string TestDescription { get; set; }
		public string TestName { get; set; }
		public bool OtherCode{ get; set; }
	}
	public class ObjSubscriptionTypeList
	{
		public int SubscriptionTypeID { get; set; }
		public string SubscriptionTypeName { get; set; }
		public string LanguageType { get; set; }
		public string RefreshDateTime { get; set; }
	}
	public class ObjHelpContentMasterList
	{
		public int HelpContentTypeID { get; set; }
		public int ScreenID { get; set; }
		public string ScreenName { get; set; }
		public string HelpContent { get; set; }
		public string Link1 { get; set; }
		public string Link2 { get; set; }
		public string LanguageType { get; set; }
		public string RefreshDateTime { get; set; }
	}
	/// <summary>
	/// GroupOfUOMID is also a field of ObjGroupUOMMasterList, so units can be matched to their
	/// group by that id. ConversionFactor is a double, while StandardUOM is an int rather than a
	/// bool.
	/// </summary>
	public class ObjUOMMasterList
	{
		public int GroupOfUOMID { get; set; }
		public string LanguageType { get; set; }
		public string RefreshDateTime { get; set; }
		public string UnitsOfMeasurementName { get; set; }
		public int UnitsOfMeasurementID { get; set; }
		public string UOMSymbol { get; set; }
		public double ConversionFactor { get; set; }
		public int StandardUOM { get; set; }

	}
	public class ObjGroupUOMMasterList
	{
		public int GroupOfUOMID { get; set; }
		public string LanguageType { get; set; }
		public string RefreshDateTime { get; set; }
		public string GroupOfUOMName { get; set; }
	}
	public class ObjConsumptionMasterList
	{
		public int ConsumptionID { get; set; }
		public string ConsumptionName { get; set; }
		public string LanguageType { get; set; }
		public string RefreshDateTime { get; set; }
	}
	public class ObjAllergyMasterList
	{
		public int AllergyId { get; set; }
		public string AllergyName { get; set; }
		public string LanguageType { get; set; }
		public string RefreshDateTime { get; set; }
	}
	public class ObjSeverityMasterList
	{
		public int SeverityId { get; set; }
		public string SeverityName { get; set; }
		public string LanguageType { get; set; }
		public string RefreshDateTime { get; set; }
	}
	/// <summary>
	/// RxMasterTime is kept as text, while the before and after intervals are whole minutes as
	/// ints; when unset they read as 0.
	/// </summary>
	public class ObjRxTimingsMasterList
	{
		public int RxTimingId { get; set; }
		public string RxTimingName { get; set; }
		public string RxTimingSymbol { get; set; }
		public string RxMasterTime { get; set; }
		public bool IsCustom { get; set; }
		public string LanguageType { get; set; }
		public string RefreshDateTime { get; set; }
		public int BeforeIntervalMins { get; set; }
		public int AfterIntervalMins { get; set; }

	}
	public class ObjReasonMasterList
	{
		public int ReasonID { get; set; }
		public string ReasonName { get; set; }
		public string LanguageType { get; set; }
		public string RefreshDateTime { get; set; }
	}
	/// <summary>
	/// Latitude and Longitude are strings, so they must be parsed before any arithmetic. This
	/// record has no LanguageType or refresh timestamp.
	/// </summary>
	public class ObjUserGeoList
	{
		public int UserID { get; set; }
		public string GooglePlaceID { get; set; }
		public string Latitude { get; set; }
		public string Longitude { get; set; }
		public string Location { get; set; }
		public string Locality { get; set; }
	}
	public class ObjMedicineUOMMasterList
	{
		public int MedicineUOMID { get; set; }
		public string MedicineUOMName { get; set; }
		public bool IsUnit { get; set; }
		public string LanguageType { get; set; }
		public string RefreshDateTime { get; set; }
	}
	/// <summary>
	/// The distance value is a string, not a number, so sorting or comparing it needs parsing
	/// first.
	/// </summary>
	public class ObjKillometersMasterList
	{
		public int kilometersID { get; set; }
		public string kilometers { get; set; }
		public string RefreshDateTime { get; set; }
	}
	/// <summary>
	/// The timestamp property is named RefreshDatetime, not RefreshDateTime; code reading
	/// timestamps across these records by name must handle both spellings.
	/// </summary>
	public class ObjFeedBackReasonMasterList
	{
		public int FeedbackReasonMasterID { get; set; }
		public string FeedbackReason { get; set; }
		public string RefreshDatetime { get; set; }
	}
	public class ObjHealthCommentMasterList
	{
		public int HealthCommentMasterId { get; set; }
		public string HealthCommentName { get; set; }
		public string LanguageType { get; set; }
		public string RefreshDatetime { get; set; }
	}
	public class ObjLanguageTypeList
	{
		public int LanguageID { get; set; }
		public string LanguageTypeName { get; set; }
		public string RefreshDateTime { get; set; }
	}
	/// <summary>
	/// RxtypeId carries the same kind of id as RxTypeId in ObjRxTypeMasterList and RxTypeID in
	/// ObjPowerUomMaster, so dosage units can be grouped by prescription type.
	/// </summary>
	public class ObjDosageUomMasterList
	{
		public int DosageuomId { get; set; }
		public int RxtypeId { get; set; }
		public string DosageuomName { get; set; }
		public string LanguageType { get; set; }
		public string RefreshDateTime { get; set; }
	}
	public class ObjMedicineFrequencyMasterList
	{
		public int MedicineFrequencyPeriod { get; set; }
		public int MedicineFrequencyId { get; set; }
		public string MedicineFrequencyName { get; set; }
		public string LanguageType { get; set; }
		public string RefreshDateTime { get; set; }
	}
	public class ObjRxTypeMasterList
	{
		public int RxTypeId { get; set; }
		public string RxTypeName { get; set; }
		public string RxTypeSymbol { get; set; }
		public string LanguageType { get; set; }
		public string RefreshDateTime { get; set; }
	}
	/// <summary>
	/// NoOfDays gives the length as an int, so code can use it without parsing DurationName.
	/// </summary>
	public class ObjDurationMasterList
	{
		public int DurationId { get; set; }
		public string DurationName { get; set; }
		public int NoOfDays { get; set; }
		public string LanguageType { get; set; }
		public string RefreshDateTime { get; set; }
	}
	/// <summary>
	/// Unlike its neighbours the class name has no List suffix; AllMastersModel refers to it as
	/// objPowerUomMaster.
	/// </summary>
	public class ObjPowerUomMaster
	{
		public int PowerUomID { get; set; }
		public int RxTypeID { get; set; }
		public string PowerUomName { get; set; }
		public string LanguageType { get; set; }
		public string RefreshDateTime { get; set; }
	}
	/// <summary>
	/// Carries audit fields (created/updated dates as strings and user ids as ints) beside the
	/// reason. Its timestamp also uses the RefreshDatetime spelling.
	/// </summary>
	public class ObjDoctorFeedBackMasterList
	{
		public int DoctorFeedBackId { get; set; }
		public string DoctorFeedBackReason { get; set; }
		public bool Flag { get; set; }
		public string CreatedDate { get; set; }
		public string UpdatedDate { get; set; }
		public int CreatedBy { get; set; }
		public int UpdatedBy { get; set; }
		public string LanguageType { get; set; }
		public string RefreshDatetime { get; set; }
	}



	/// <summary>
	/// Aggregates every lookup list in one response. Typed lists use the classes above, and the
	/// List&lt;string&gt; members hold single text values with no id.
	/// </summary>
	public class AllMastersModel
	{
		public bool IsSuccessful { get; set; }

		public string SuccessMessage { get; set; }

		public string ErrorMessage { get; set; }

		public List<ObjTitleMasterList> objTitleMasterList { get; set; }

		/// <summary>
		/// Only strings can be stored here, so each entry is one text value rather than an id and
		/// name record.
		/// </summary>
		public List<string> objCountryInfoList { get; set; }

		public List<string> objStateInfoList { get; set; }

		public List<string> objDistrictInfoList { get; set; }

		public List<string> objSubdivisionInfoList { get; set; }

		public List<string> objTownInfolist { get; set; }

		public List<string> objRoleNamesList { get; set; }

		public List<string> objTitleInfoList { get; set; }

		public List<ObjGenderInfoList> objGenderInfoList { get; set; }
		public List<ObjContactTypeList> objContactTypeList { get; set; }
		public List<ObjLanguageTypeList> objLanguageTypeList { get; set; }
		public List<ObjSubscriptionTypeList> objSubscriptionTypeList { get; set; }
		public List<ObjAddressTypeList> objAddressTypeList { get; set; }
		public List<ObjUserTypeList> objUserTypeList { get; set; }
		public List<ObjRelationTypeList> objRelationTypeList { get; set; }
		public List<ObjSpecializationMasterList> objSpecializationMasterList { get; set; }
		/// <summary>
		/// The typed country list, with ids and codes; objCountryInfoList above holds only strings.
		/// </summary>
		public List<ObjCountryCodeList> objCountryCodeList {
			get;
			set;
		}

		public List<string> objCouncilMasterList { get; set; }

		public List<string> objPrivacyMasterList { get; set; }

		public List<string> objQualificationList { get; set; }

		//medical history masters
		public List<ObjUOMMasterList> objUOMMasterList { get; set; }
		public List<ObjGroupUOMMasterList> objGroupUOMMasterList { get; set; }
		public List<ObjSeverityMasterList> objSeverityMasterList { get; set; }
		public List<ObjAllergyMasterList> objAllergyMasterList { get; set; }
		public List<string> objBPCategoryMasterList { get; set; }

		public List<string> objDiabeticTypeMasterList { get; set; }

		public List<string> objProcedureMasterList { get; set; }

		public List<ObjConsumptionMasterList> objConsumptionMasterList { get; set; }

		public List<string> objCholesterolMasterList { get; set; }

		public List<string> objBloodPressureMasterList { get; set; }

		public List<ObjTestMasterList> objTestMasterList { get; set; }

		public List<string> objReportTypeMasterList { get; set; }

		public List<ObjDiagnosticCenterMasterList> objDiagnosticCenterMasterList { get; set; }

		public List<string> objCholesterolReadingMasterList { get; set; }

		public List<string> objDiabeticReadingMasterList { get; set; }

		public List<ObjRxTypeMasterList> objRxTypeMasterList { get; set; }
		public List<ObjDosageUomMasterList> objDosageUomMasterList { get; set; }
		public List<ObjMedicineFrequencyMasterList> objMedicineFrequencyMasterList { get; set; }
		public List<ObjRxTimingsMasterList> objRxTimingsMasterList { get; set; }
		public List<ObjDurationMasterList> objDurationMasterList { get; set; }
		public List<ObjPowerUomMaster> objPowerUomMaster { get; set; }
		public List<string> objFoodTimingMasterList { get; set; }

		public List<string> objConnectionStatusMasterList { get; set; }

		public List<string> objContentTypeImageMasterList { get; set; }

		public List<ObjHelpContentMasterList> objHelpContentMasterList { get; set; }

		public List<string> objCommunicationSLAMasterList { get; set; }

		/// <summary>
		/// A single string, not a list, unlike the communication lists around it.
		/// </summary>
		public string objCommunicationTypeMasterList { get; set; }

		public List<string> objCommunicationPatternMasterList { get; set; }

		public List<string> ObjCommunicationOfferingTypeMasterList { get; set; }
		public List<ObjReasonMasterList> objReasonMasterList { get; set; }
		/// <summary>
		/// Unlike the other lists this one holds per-user location rows, not language-tagged lookup
		/// entries.
		/// </summary>
		public List<ObjUserGeoList> objUserGeoList { get; set; }
		public List<ObjMedicineUOMMasterList> objMedicineUOMMasterlist { get; set; }
		public List<ObjKillometersMasterList> objKillometersMasterList { get; set; }
		public List<ObjFeedBackReasonMasterList> objFeedBackReasonMasterList { get; set; }
		public List<ObjHealthCommentMasterList> objHealthCommentMasterList { get; set; }
		public List<ObjDoctorFeedBackMasterList> objDoctorFeedBackMasterList { get; set; }
	}
}
