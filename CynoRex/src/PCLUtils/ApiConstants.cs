/*
 * Holds the app's process-wide settings and shared state. It has three push-notification consts
 * and a base host, taken once from the CYNOREX_API_URL environment variable or else a fixed client
 * host. It has a long run of endpoint URLs, each formed as that host plus a Controller/Action
 * path, and hundreds of mutable fields that screens read and write to pass ids, flags, text,
 * images and lists to one another. Every field is static or const, so there is one copy per
 * process and no instance is needed. Nothing here runs after type initialization, and values
 * change only when assigned. A list or JSON object created here stays the same shared object until
 * it is replaced.
 */
using System;
using System.Collections.Generic;
namespace CynoRex.PCLUtils
{
	/// <summary>
	/// The runtime runs all the static field initializers below once, no later than the first
	/// access to a static field. If any of them throws, every later access to the class fails with
	/// TypeInitializationException for the rest of the process, so a new initializer added here
	/// must not be able to fail.
	/// </summary>
	public class ApiConstants
	{
		// Notification Hub Connection String
        public const string SenderID = "YOUR_SENDER_ID";
        /// <summary>
        /// The text is a semicolon-separated list of Key=Value pairs giving the endpoint, the
        /// shared access key name and the key, in the layout Service Bus connection strings use.
        /// Dropping a semicolon between pairs merges two keys into one value.
        /// </summary>
        public const string ListenConnectionString = "Endpoint=sb://YOUR_NAMESPACE.servicebus.windows.net/;SharedAccessKeyName=DefaultListenSharedAccessSignature;SharedAccessKey=YOUR_SHARED_ACCESS_KEY";
		// Notification Hub Name (Display Name)

		public const string NotificationHubName = "VELVATOR-NotificationHub";

        /// <summary>
        /// Has no initializer, so it reads 0 until it is assigned.
        /// </summary>
        public static int StatusID;

        /// <summary>
        /// Each base host ends with a slash after the api segment, which lets the endpoint paths
        /// below be appended without a leading slash. A host without that trailing slash runs into
        /// the first path segment: host/api plus Master/GetTitleList gives
        /// host/apiMaster/GetTitleList.
        /// </summary>
        public static string AzureURL_Dev = "https://dev-api.example/api/";
        /// <summary>
        /// BaseURL reads this field while the class initializes in textual order, so it has to stay
        /// declared above BaseURL. If it were placed below, it would still be null at that moment,
        /// and with the environment variable unset every endpoint would hold only its bare path.
        /// </summary>
        public static string AzureURL_Client = "https://api.example/api/";
        /// <summary>
        /// These two page addresses are fixed strings and are not built from BaseURL. Switching the
        /// host through BaseURL or the environment variable leaves both pointing at their own host.
        /// </summary>
        public static string DashboardAds = "https://dev-api.example/Ads/slider.html";
        public static string MedicinesAds = "https://dev-api.example/Ads/slider_Medicines.html";
        /// <summary>
        /// Every endpoint field below is built by concatenating onto BaseURL once, when the class
        /// is first used. Static initializers run in textual order, so BaseURL must stay declared
        /// above them; if it came later, each endpoint would start with null (an empty string)
        /// instead of the host. Assigning BaseURL at run time changes none of the endpoint strings
        /// already built; they keep the host from the first initialization. To point at
        /// AzureURL_Dev, change this initializer itself.
        /// When the environment variable CYNOREX_API_URL is set, BaseURL takes its value instead.
        /// </summary>
        public static string BaseURL = Environment.GetEnvironmentVariable("CYNOREX_API_URL") ?? AzureURL_Client;
        /// <summary>
        /// Each endpoint is the base host followed by a Controller/Action path. With
        /// CYNOREX_API_URL unset, GetEnvironmentVariable returns null and ?? picks AzureURL_Client,
        /// so this field becomes AzureURL_Client followed by
        /// NotificationsApi/SendOrdReqNotification. The ?? replaces only null: a variable that is
        /// set but empty makes BaseURL empty, and every endpoint then holds just its relative path.
        /// </summary>
        public static string SendOrdReqNotification = BaseURL + "NotificationsApi/SendOrdReqNotification";
        public static string SendOrdConNotification = BaseURL + "NotificationsApi/SendOrdConNotification";
        public static string SendOrdFeedNotification = BaseURL + "NotificationsApi/SendOrdFeedNotification";
        public static string SendOrdByUserNotification = BaseURL + "NotificationsApi/SendOrdByUserNotification";
        public static string SendConnectionsNotification = BaseURL + "NotificationsApi/SendConnectionsNotification";
        /// <summary>
        /// The first path segment picks the server controller (NotificationsApi, User, Master,
        /// MyDoctors, Doctors, Hospital, Pharmacy, MyMedicinePrescription, Prescription, Today,
        /// Connections or MyReports) and the second picks its action. Both are sent exactly as
        /// typed.
        /// </summary>
        public static string GetPatientNotifyCountList = BaseURL + "User/GetPatientNotifyCountList";
        /// <summary>
        /// These six values sit among the endpoints but are not built from BaseURL. They start as
        /// false, empty text or null and change only when something assigns them.
        /// </summary>
        public static bool FromNotify = false;
        public static string RegId = "";
        public static string Registerforlogin = "";
        /// <summary>
        /// Holds an Android Context and stays null until assigned, so calling through it before
        /// then throws NullReferenceException.
        /// </summary>
        public static Android.Content.Context Pushcontext = null;
        public static string RefTime = "";
        public static bool IsComparephar = false;
        /// <summary>
        /// Endpoint fields are not readonly, so any code can reassign one of them at run time. Such
        /// an assignment changes only that field, and the others keep the URL built at
        /// initialization.
        /// </summary>
        public static string GetHsUserDetails = BaseURL + "User/GetHsUserDetails";
        /// <summary>
        /// Field names and paths often differ, as here where APIInstalting calls
        /// Master/CheckWithDbConnection. Only the path text reaches the server, so renaming a field
        /// changes no request, and a route change must be made in the string itself.
        /// </summary>
        public static string APIInstalting = BaseURL + "Master/CheckWithDbConnection";
        public static string GetTitleMasterList = BaseURL + "Master/GetTitleList";
        public static string GetGenderMasterList = BaseURL + "Master/GetGenderMasterList";
        public static string GetStateMasterList = BaseURL + "Master/GetStateMasterList";
        public static string GetDistrictMasterList = BaseURL + "Master/GetDistrictMasterList";
        public static string GetSubDivisionMasterList = BaseURL + "Master/GetSubDivisionMasterList";
        public static string GetVillagesMasterList = BaseURL + "Master/GetVillagesMasterList";
        public static string SaveUserDetails_Reg = BaseURL + "User/SaveUserDetails";
        public static string SaveNewFriendFromEmergency = BaseURL + "Master/SaveNewFriendFromEmergency";
        public static string SaveEmergencyContactsExistingUser = BaseURL + "User/SaveEmergencyContactsExistingUser";
        public static string DeleteUserAllProfileEntities = BaseURL + "Master/DeleteUserAllProfileEntities";
        public static string GetContactTypeMasterList = BaseURL + "Master/GetContactTypeMasterList";
        public static string GetLanguageTypeMasterList = BaseURL + "Master/GetLanguageTypeMasterList";
        public static string SaveUsersDetails = BaseURL + "Master/SaveUsersDetails";
        /// <summary>
        /// BlobImageDetails posts to Master/SaveImageUpload, while GetBlobUrl further down reads
        /// Master/GetBlobUrl. When tracing a server route, search by path rather than by field
        /// name.
        /// </summary>
        public static string BlobImageDetails = BaseURL + "Master/SaveImageUpload";
        public static string GetValidateUserCredentials = BaseURL + "Master/ValidateUserCredentials";
        public static string GetUserProfile = BaseURL + "Master/GetUserProfile";
        public static string GetUserPersonalDetails = BaseURL + "User/GetUserPersonalDetails";
        public static string GetUserTypeMasterList = BaseURL + "Master/GetUserTypeMasterList";
        public static string GetAddressTypeMasterList = BaseURL + "Master/GetAddressTypeMasterList";
        public static string GetSubscriptionTypeMasterList = BaseURL + "Master/GetSubscriptionTypeMasterList";
        public static string SaveContactTypeDetails = BaseURL + "Master/SaveContactTypeDetails";
        /// <summary>
        /// Master/GetContactDetails here and User/GetContactDetails in GetContactDetailsURL share
        /// an action name under different controllers. They are two separate routes, so picking the
        /// wrong field calls the other controller.
        /// </summary>
        public static string GetContactDetails = BaseURL + "Master/GetContactDetails";
        public static string GetCountryCodes = BaseURL + "Master/GetCountryCodeMaster";
        public static string SavePostalAddressDetails = BaseURL + "Master/SavePostalAddressDetails";
        public static string SaveNewMemberForFriendsList = BaseURL + "Master/SaveNewMemberForFriendsList";
        public static string GetRelationTypeMasterList = BaseURL + "Master/GetRelationTypeMasterList";
        public static string SaveNewMemberDetails = BaseURL + "Master/SaveNewMemberDetails";
        /// <summary>
        /// VerifyUser calls Master/GetUserVerifyCode, and CheckUsernameAvail below calls
        /// Master/VerifyUserName. The verify-style field names do not line up one to one with the
        /// action names they reach.
        /// </summary>
        public static string VerifyUser = BaseURL + "Master/GetUserVerifyCode";
        public static string SaveFamilyMemberFromContacts = BaseURL + "Master/SaveFamilyMemberFromContacts";
        public static string GetDurationUOMMasterDetails = BaseURL + "Master/GetDurationMaster";
        public static string GetPowerUOMMasterDetails = BaseURL + "Master/GetPowerUomMaster";
        public static string UpdateChangePassword = BaseURL + "User/UpdateChangePassword";
        public static string GetReasonMaster = BaseURL + "Master/GetReasonMaster";
        public static string GetGEOList = BaseURL + "Master/GetGEOList";
        public static string SaveUpdatedGeo = BaseURL + "User/SaveUpdatedGeo";
        public static string PatForgotPassword = BaseURL + "User/PatForgotPassword";
        public static string GetBlobUrl = BaseURL + "Master/GetBlobUrl";
        public static string GetGSTTypeMasterList = BaseURL + "Master/GetGSTTypeMasterList";
        public static string GetResendVerificationCode = BaseURL + "Master/ResendVerificationCode";
        public static string UpdateUserProfileImage = BaseURL + "Master/UpdateImage";
        public static string SaveExistingFamilyMember = BaseURL + "Master/SaveExistingFamilyMember";
        public static string VerifyUserNameOrMobileNo = BaseURL + "Master/VerifyUserNameOrMobileNo";
        public static string VerifyMobileNo = BaseURL + "Master/VerifyMobileNo";
        public static string VerifyHSMemberMobileNo = BaseURL + "Master/VerifyHSMemberMobileNo";
        public static string VerifyUserFromContacts = BaseURL + "User/VerifyUserFromContacts";
        public static string CheckUsernameAvail = BaseURL + "Master/VerifyUserName";
        /// <summary>
        /// This field and GetMyDoctorsProfileMasters both resolve to MyDoctors/GetMyDoctorsProfile.
        /// Each is its own concatenation, so editing one path leaves the other on the old route.
        /// </summary>
        public static string GetMyDoctorList = BaseURL + "MyDoctors/GetMyDoctorsProfile";
        public static string GetSpcializationMaster = BaseURL + "Master/GetSpcializationMaster";
        public static string GetSearchDoctorsList = BaseURL + "MyDoctors/GetSearchDoctorsList";
        public static string SaveMyDoctorsList = BaseURL + "MyDoctors/SaveMyDoctorsList";
        /// <summary>
        /// This int sits among the endpoint strings but is not a URL and does not use BaseURL. The
        /// later checkbox_status_post, checkbox_status_thread and checkbox_status_thread_Spinner
        /// fields are strings and are separate from it.
        /// </summary>
        public static int checkbox_status = 0;
        public static string GetMyDoctorListbyUserID = BaseURL + "MyDoctors/GetMyUsersDoctorsList";
        public static string GetMyDoctorsProfileMasters = BaseURL + "MyDoctors/GetMyDoctorsProfile";
        public static string GetHospitalNamesListMasters = BaseURL + "Hospital/GetHospitalNamesList";
        public static string DeleteDoctorFromList = BaseURL + "Master/DeleteDoctor";
        public static string DeleteHsDoctor = BaseURL + "User/DeleteHsDoctor";
        public static string GetDoctorsVerify = BaseURL + "MyDoctors/GetDoctorsVerify";
        public static string SendMessageToAddDoctorsFromContacts = BaseURL + "MyDoctors/SendMessageToAddDoctorsFromContacts";
        public static string MakeThumbnail = BaseURL + "Master/MakeThumbnail";
        public static string GetDoctorSpecialization = BaseURL + "Doctors/GetDoctorSpecialization";
        public static string GetDoctorPlaceOfPracticeDetails = BaseURL + "Doctors/GetDoctorPlaceOfPracticeDetails";
        public static string GetDoctorQualification = BaseURL + "Doctors/GetDoctorQualification";
        public static string VerifyDoctorFromContacts = BaseURL + "MyDoctors/VerifyDoctorFromContacts";
        public static string VerifyUserGeo = BaseURL + "User/VerifyUserGeo";
        public static string GetAutoSearchReportTestMasters = BaseURL + "Master/GetAutoSearchReportTestMasters";
        public static string GetAutoSearchDiagnosticCenterMaster = BaseURL + "Master/GetAutoSearchDiagnosticCenterMaster";
        public static string GetDoctorCommunicationDetails = BaseURL + "MyDoctors/GetDoctorCommunicationDetails";
        public static string GetOrderId = BaseURL + "Pharmacy/GetOrderID ";
        /// <summary>
        /// ResponseArchiveByUser calls Pharmacy/ArchieveOrderByUser, and the two fields after it
        /// use the same Archieve spelling in their paths. Route text has to match the server letter
        /// for letter, so the path spelling is kept apart from any field name.
        /// </summary>
        public static string ResponseArchiveByUser = BaseURL + "Pharmacy/ArchieveOrderByUser";
        public static string OverAllOrderArchieve = BaseURL + "Pharmacy/OverAllOrderArchieve";
        public static string ArchieveMedicineReceived = BaseURL + "Pharmacy/ArchieveMedicineReceived";
        public static string GetMyMedicinePrescription = BaseURL + "MyMedicinePrescription/GetMyMedicinePrescription";
        public static string GetMyRxAndSosInfoById = BaseURL + "MyMedicinePrescription/GetMyRxAndSosInfoById";
        public static string GetMyRxRegular = BaseURL + "MyMedicinePrescription/GetMyRxRegular";
        public static string GetMyRxSos = BaseURL + "MyMedicinePrescription/GetMyRxSos";
        public static string SaveMyPrescriptionInMedicinePrescription = BaseURL + "MyMedicinePrescription/SaveMyPrescriptionInMedicinePrescription";
        public static string SaveMyMedicinesInMedicinePrescription = BaseURL + "MyMedicinePrescription/SaveMyMedicinesInMedicinePrescription";
        public static string UpdateMyMedicinesAndPrescriptionsInMedicinePrescription = BaseURL + "MyMedicinePrescription/UpdateMyMedicinesAndPrescriptionsInMedicinePrescription";
        public static string GetMyMedicinesByMyMedPrescriptionID = BaseURL + "MyMedicinePrescription/GetMyMedicinesByMyMedPrescriptionID";
        public static string GetUploadPrescPhotos = BaseURL + "MyMedicinePrescription/GetUploadPrescPhotos";
        public static string GetPrescriptionAttachments = BaseURL + "Pharmacy/GetPrescriptionAttachments";
        /// <summary>
        /// Three fields end at Today/GetTodayReportNowMyThreads: this one, GetReportNowMyThreads
        /// and GetReportNowInActMyThreads. Each string is built separately, so a route change has
        /// to be repeated in all three to keep them the same.
        /// </summary>
        public static string GetTodayReportNowMyThreads = BaseURL + "Today/GetTodayReportNowMyThreads";
        public static string GetMyThreads = BaseURL + "Master/GetMyThreads";
        public static string GetThreadsPostList = BaseURL + "Master/GetThreadsPostList";
        public static string GetPostUserList = BaseURL + "Master/GetPostUserList";
        public static string GetThreadUserList = BaseURL + "Master/GetThreadUserList";
        /// <summary>
        /// Master/SaveThreadDetails here and Today/SaveThreadDetails in SaveTodayNewThread are the
        /// same action under two controllers. Likewise, Master/GetThreadUserList below is a
        /// different route from Today/GetThreadUserList, which GetThreadForwardUserList uses.
        /// </summary>
        public static string NewSaveThreatDetails = BaseURL + "Master/SaveThreadDetails";
        public static string GetMyThreadsForForwardUsers = BaseURL + "Master/GetMyThreadsforforward";
        public static string ReplayThreadDetails = BaseURL + "Master/ReplayThreadDetails";
        /// <summary>
        /// The nested enum ApiKeys also has a member named GetTodayThreadListAPI. It is reached as
        /// ApiKeys.GetTodayThreadListAPI, an enum value, so it does not clash with this string
        /// field of the same name.
        /// </summary>
        public static string GetTodayThreadListAPI = BaseURL + "Today/GetTodayThreadList";
        public static string GetTodayInitialThreadsPostList = BaseURL + "Today/GetTodayInitialThreadsPostList";
        public static string GetTodayThreadsPostList = BaseURL + "Today/GetTodayThreadsPostList";
        public static string SaveTodayNewThread = BaseURL + "Today/SaveThreadDetails";
        public static string SaveForwardMultipulePost = BaseURL + "Today/SaveForwardMultipulePost";
        public static string DeleteThread = BaseURL + "Today/DeleteThread";
        public static string DeletePost = BaseURL + "Today/DeletePost";
        public static string ExitMemberFromGroupByHimself = BaseURL + "Today/ExitMemberFromGroupByHimself";
        public static string SaveNewPostReplyThreadDetails = BaseURL + "Today/SaveNewPostThreadDetails";
        public static string GetReportNowMyThreads = BaseURL + "Today/GetTodayReportNowMyThreads";
        public static string GetReportNowInActMyThreads = BaseURL + "Today/GetTodayReportNowMyThreads";
        public static string GetReportNowInitialThreadsPostList = BaseURL + "Today/GetReportNowInitialThreadsPostList";
        public static string GetReportNowThreadsPostList = BaseURL + "Today/GetReportNowThreadsPostList";
        /// <summary>
        /// Connections/UpdateConnectionStatus_Today is a different action from
        /// Connections/UpdateConnectionStatus, which UpdateConnectionStatusURL uses, even though
        /// both field names mention connection status.
        /// </summary>
        public static string UpdateConnectionStatusReportNow = BaseURL + "Connections/UpdateConnectionStatus_Today";
        public static string GetThreadForwardUserList = BaseURL + "Today/GetThreadUserList";
        public static string SaveRNNewForwardThreadDetails = BaseURL + "Today/SaveNewForwardThreadDetails";
        public static string InviteForwardThreadDetails = BaseURL + "Today/ForwardThreadDetails";
        public static string InviteAddMultipleUsers = BaseURL + "Connections/AddingUsers";
        public static string AddConnectionInvitee = BaseURL + "Connections/AddConnectionInvitee";
        /// <summary>
        /// The MyReports routes start here. Photos, search and deletion each have their own action,
        /// and GetMyReports_Old is a separate route from GetMyReports rather than an option on it.
        /// </summary>
        public static string SaveMyReportPhotos = BaseURL + "MyReports/SaveMyReportPhotos";
        public static string GetTestMaster = BaseURL + "Master/GetTestMaster";
        public static string GetReportTypeMaster = BaseURL + "Master/GetReportTypeMaster";
        public static string GetDiagnosticCenterMaster = BaseURL + "Master/GetDiagnosticCenterMaster";
        public static string SaveMyReports = BaseURL + "MyReports/SaveMyReports";
        public static string GetMyReports = BaseURL + "MyReports/GetMyReports";
        public static string MyReportsSaveUserDoctor = BaseURL + "User/SaveUserDoctor";
        public static string MyReportsSearchMyReport = BaseURL + "MyReports/GetSearchMyReport";
        public static string DeleteMyReportPhoto = BaseURL + "MyReports/DeleteMyReportPhoto";
        public static string GetMultipleReportsList = BaseURL + "MyReports/GetMultipleReportsList";
        public static string DeleteMyReportBasedOnReportID = BaseURL + "MyReports/DeleteMyReportBasedOnReportID";
        public static string GetMyreportphotoByRepID = BaseURL + "MyReports/GetMyreportphotoByRepID";
        public static string UpdateReportStatustoOld = BaseURL + "MyReports/UpdateReportStatustoOld";
        public static string GetMyReports_Old = BaseURL + "MyReports/GetMyReports_Old";
        public static string SearchMyReportsOnline = BaseURL + "MyReports/SearchMyReports";
        /// <summary>
        /// Doctors/GetPatientReportPhotos and Doctors/GetPatientLatestReports are declared among
        /// the report fields but point at the Doctors controller.
        /// </summary>
        public static string GetPatientReportPhotos = BaseURL + "Doctors/GetPatientReportPhotos";
        public static string GetDoctorThreadReply = BaseURL + "Today/GetDoctorThreadReply";
        public static string GetPatientLatestReports = BaseURL + "Doctors/GetPatientLatestReports";
        public static string GetDosageUomMaster = BaseURL + "Master/GetDosageUomMaster";
        public static string GetRxTimingsMaster = BaseURL + "Master/GetRxTimingsMaster";
        public static string GetRxTypeMaster = BaseURL + "Master/GetRxTypeMaster";
        public static string GetMedicineFrequencyMaster = BaseURL + "Master/GetMedicineFrequencyMaster";
        /// <summary>
        /// SaveMyMedicinePrescription here and SaveMyPrescriptionInMedicinePrescription above are
        /// two different actions of MyMedicinePrescription. The schedule actions SaveSchedules,
        /// SaveMedicinebyScheduleID and GetMedicinesByScheduleID follow it.
        /// </summary>
        public static string SaveMyMedicinePrescription = BaseURL + "MyMedicinePrescription/SaveMyMedicinePrescription";
        public static string UpdateMyRxRegular = BaseURL + "MyMedicinePrescription/UpdateMyRxRegular";
        public static string SaveSchedules = BaseURL + "MyMedicinePrescription/SaveSchedules";
        public static string SaveMedicinebyScheduleID = BaseURL + "MyMedicinePrescription/SaveMedicinebyScheduleID";
        public static string GetMedicinesByScheduleID = BaseURL + "MyMedicinePrescription/GetMedicinesByScheduleID";
        public static string GetUOMMaster = BaseURL + "Master/GetUOMMaster";
        public static string GetGroupOfUOMMaster = BaseURL + "Master/GetGroupOfUOMMaster";
        public static string GetBMIMaster = BaseURL + "Master/GetBMIMaster";
        public static string GetAllergyMasterList = BaseURL + "Master/GetAllergyMasterList";
        public static string GetSeverityMasterList = BaseURL + "Master/GetSeverityMasterList";
        public static string GetConsumptionMaster = BaseURL + "Master/GetConsumptionMaster";
        /// <summary>
        /// The health-record fields from here to the habits pair all use the User controller and
        /// come in Get/Save pairs, some with a History action as well. Only the blood-pressure pair
        /// carries a Url suffix in its field names.
        /// </summary>
        public static string GetBMIInfo = BaseURL + "User/GetBMIInfo";
        public static string SaveBMIInfo = BaseURL + "User/SaveBMIInfo";
        public static string GetBMIHistroyInfo = BaseURL + "User/GetBMIHistroyInfo";
        public static string GetBPinfoUrl = BaseURL + "User/GetBPinfo";
        public static string SaveBPinfoUrl = BaseURL + "User/SaveBPinfo";
        public static string GetBPHistoryInfo = BaseURL + "User/GetBPHistoryInfo";
        public static string GetAllergiesInfo = BaseURL + "User/GetAllergiesInfo";
        public static string SaveAllergiesInfo = BaseURL + "User/SaveAllergiesInfo";
        public static string GetDiabeticInfo = BaseURL + "User/GetDiabeticInfo";
        public static string SaveDiabeticInfo = BaseURL + "User/SaveDiabeticInfo";
        public static string GetDiabeticHistoryInfo = BaseURL + "User/GetDiabeticHistoryInfo";
        public static string GetCholesterolInfo = BaseURL + "User/GetCholesterolInfo";
        public static string SaveCholesterolInfo = BaseURL + "User/SaveCholesterolInfo";
        public static string GetCholesterolHistoryInfo = BaseURL + "User/GetCholesterolHistoryInfo";
        /// <summary>
        /// GetHabitsInfo and SaveHabitsInfo map to User/GetUserHabits and User/SaveHabits, so the
        /// Info part of these field names is not part of their routes.
        /// </summary>
        public static string GetHabitsInfo = BaseURL + "User/GetUserHabits";
        public static string SaveHabitsInfo = BaseURL + "User/SaveHabits";
        public static string GetHealthCommentMaster = BaseURL + "Master/GetHealthCommentMaster";
        /// <summary>
        /// UploadPrescription posts to Prescription/UploadPrescription, while
        /// UploadPrescriptionAttachments further down posts to
        /// MyMedicinePrescription/UploadPrescriptionAttachments.
        /// SaveUploadPrescriptionAttachmentsList uses
        /// Prescription/SaveUploadPrescriptionAttachments, and in each case the controller segment
        /// decides which server action runs.
        /// </summary>
        public static string GetMyPrescriptions = BaseURL + "Prescription/GetMyPrescription";
        public static string SaveMyPrescriptions = BaseURL + "Prescription/SaveMyPrescription";
        public static string UploadPrescription = BaseURL + "Prescription/UploadPrescription";
        public static string SearchPresciption = BaseURL + "Prescription/SearchPresciption";
        public static string GetMyMultipulePrescription = BaseURL + "Prescription/GetMyMultipulePrescription";
        public static string DeleteUploadPrescriptionAttachments = BaseURL + "Prescription/DeleteUploadPrescriptionAttachments";
        public static string SaveUploadPrescriptionAttachmentsList = BaseURL + "Prescription/SaveUploadPrescriptionAttachments";
        public static string UpdateActiveToArchivePrescriptionURL = BaseURL + "Prescription/UpdateActiveToArchivePrescription";
        public static string CheckMedicineSchedulesForPrescriptionURL = BaseURL + "MyMedicinePrescription/CheckMedicineSchedulesForPrescription";
        public static string UploadPrescriptionAttachments = BaseURL + "MyMedicinePrescription/UploadPrescriptionAttachments";
        public static string SaveUserRxTimingsURL = BaseURL + "MyMedicinePrescription/SaveUserRxTimings";
        public static string GetUserRxTimingsURL = BaseURL + "MyMedicinePrescription/GetUserRxTimings";
        public static string SaveUserMultiRxTimings = BaseURL + "MyMedicinePrescription/SaveUserMultiRxTimings";
        public static string SaveMedicineRequest_Multipule = BaseURL + "Pharmacy/SaveMedicineRequest_Multipule";
        /// <summary>
        /// The three GetFAIBy fields fetch by report, medicine and prescription id, each from a
        /// different controller. GetFindingandInvestigation and GetFAIRepPreMed below are under
        /// Doctors.
        /// </summary>
        public static string GetFAIByReportId = BaseURL + "MyReports/GetFAIByReportId";
        public static string GetFAIByMedicineId = BaseURL + "MyMedicinePrescription/GetFAIByMedicineId";
        public static string GetFAIByPrescriptionId = BaseURL + "Prescription/GetFAIByPrescriptionId";
        public static string GetFindingandInvestigation = BaseURL + "Doctors/GetFindingandInvestigation";
        /// <summary>
        /// Resolves to the same Doctors/GetFindingandInvestigation route as the field above. It is
        /// a separate string, so each must be edited on its own.
        /// </summary>
        public static string GetFindingandInvestigationInAct = BaseURL + "Doctors/GetFindingandInvestigation";
        public static string GetFAIRepPreMed = BaseURL + "Doctors/GetFAIRepPreMed";
        public static string GetContactDetailsURL = BaseURL + "User/GetContactDetails";
        public static string GetPostalAddressDetails = BaseURL + "User/GetPostalAddressDetails";
        public static string GetEmergencyContacts = BaseURL + "User/GetEmergencyContacts";
        public static string UpdateUsersDetails = BaseURL + "User/UpdateUsersDetails";
        public static string GetHelpContentMaster = BaseURL + "Master/GetHelpContentMaster";
        public static string GetConnectionsURL = BaseURL + "Connections/GetConnection";
        public static string saveConnectionsURL = BaseURL + "Connections/AddExistingConnection";
        public static string GetPendingConnectionsURL = BaseURL + "Connections/GetPendingConnections";
        public static string ResendSMSRequestURL = BaseURL + "Connections/ResendSMSRequest";
        public static string UpdateConnectionStatusURL = BaseURL + "Connections/UpdateConnectionStatus";
        public static string SMSInvite = BaseURL + "Connections/SMSInvite";
        public static string GetMutualFriends = BaseURL + "Connections/GetMutualFriends";
        public static string UpdatePatientConnectionStatusByDoctorID = BaseURL + "Doctors/UpdatePatientConnectionStatusByDoctorID";
        /// <summary>
        /// Calls User/UpdateChangePhonenumber; the path, not the field name, tells which action
        /// runs.
        /// </summary>
        public static string ChangeLoginIdURL = BaseURL + "User/UpdateChangePhonenumber";
        public static string UpdateUserDoctorURL = BaseURL + "user/UpdateUserDoctor";
        public static string DeletePrescription = BaseURL + "MyMedicinePrescription/DeletePrescription";
        public static string Discontinueprescription = BaseURL + "MyMedicinePrescription/Discontinueprescription";
        public static string DiscontinueMedicine = BaseURL + "MyMedicinePrescription/DiscontinueMedicine";
        public static string DeleteMedicine = BaseURL + "MyMedicinePrescription/DeleteMedicine";
        public static string GetMedicineDetails = BaseURL + "MyMedicinePrescription/GetMedicineDetails";
        /// <summary>
        /// The schedule routes here work on a whole schedule by id. The Single and All status
        /// actions below, and SkipScheduledMedicine, are separate actions with their own paths.
        /// </summary>
        public static string DiscontinueSchedulesbyScheduleID = BaseURL + "MyMedicinePrescription/DiscontinueSchedulesbyScheduleID";
        public static string DeleteSchedulesbyScheduleID = BaseURL + "MyMedicinePrescription/DeleteSchedulesbyScheduleID";
        public static string GetUserGeoDetails = BaseURL + "User/GetUserGeoDetails";
        public static string SearchEmpanelledPharmacy = BaseURL + "Pharmacy/SearchEmpanelledPharmacy";
        public static string GetMedicineUomMaster = BaseURL + "Master/GetMedicineUomMaster";
        public static string SaveMedicineRequest = BaseURL + "Pharmacy/SaveMedicineRequest";
        public static string GetKilometersMaster = BaseURL + "Master/GetKilometersMaster";
        public static string GetFavourites = BaseURL + "Pharmacy/GetFavourites";
        public static string SaveFavourites = BaseURL + "Pharmacy/SaveFavourites";
        /// <summary>
        /// The path ends in DeleteFavorites, while GetFavourites and SaveFavourites use Favourites.
        /// Each path goes out exactly as typed, so the two spellings are not interchangeable.
        /// </summary>
        public static string DeleteFavourites = BaseURL + "Pharmacy/DeleteFavorites";
        public static string GetMedicineRequestHistory = BaseURL + "Pharmacy/GetMedicineRequestHistory";
        public static string GetMedicineOrderHistoryDetails = BaseURL + "Pharmacy/GetMedicineOrderHistoryDetails";
        public static string GetMedicineSchedule = BaseURL + "MyMedicinePrescription/GetMedicineSchedule";
        public static string UpdateSingleMedicineScheduleStatusAsTaken = BaseURL + "MyMedicinePrescription/UpdateSingleMedicineScheduleStatusAsTaken";
        public static string UpdateSingleMedicineScheduleStatusToSkip = BaseURL + "MyMedicinePrescription/UpdateSingleMedicineScheduleStatusToSkip";
        public static string CheckMedicineSchedulesForUserURL = BaseURL + "MyMedicinePrescription/CheckMedicineSchedulesForUser";
        public static string UpdateMedicineScheduleURL = BaseURL + "MyMedicinePrescription/UpdateMedicineSchedule";
        public static string UpdateAllMedicineScheduleStatusToSkip = BaseURL + "MyMedicinePrescription/UpdateAllMedicineScheduleStatusToSkip";
        public static string UpdateAllMedicineScheduleStatusAsTaken = BaseURL + "MyMedicinePrescription/UpdateAllMedicineScheduleStatusAsTaken";
        public static string GetMedicineScheduleListByScheduleID = BaseURL + "MyMedicinePrescription/GetMedicineScheduleListByScheduleID";
        public static string SkipScheduledMedicine = BaseURL + "MyMedicinePrescription/SkipScheduledMedicine";
        public static string UpdateArchiveToActiveByDoctorId = BaseURL + "Doctors/UpdateArchiveToActiveByDoctorId";
        public static string UpdatePatientStatusToRejected = BaseURL + "Doctors/UpdatePatientStatusToRejected";
        public static string GetDeliveryMedicinesList = BaseURL + "Pharmacy/GetDeliveryMedicinesList";
        public static string GetDeliveryOrderDetailsByOrderID = BaseURL + "Pharmacy/GetDeliveryOrderDetailsByOrderID";
        public static string GetOrderListForDeliveryPerson = BaseURL + "Pharmacy/GetOrderListForDeliveryPerson";
        public static string GetFeedBackReasonMaster = BaseURL + "Master/GetFeedBackReasonMaster";
        public static string SaveCloseOrder = BaseURL + "Pharmacy/SaveCloseOrder";
        public static string SaveFeedBack = BaseURL + "Pharmacy/SaveFeedBack";
        public static string GetPendingFeedBackDetails = BaseURL + "Pharmacy/GetPendingFeedBackDetails";
        /// <summary>
        /// Archiving and closing a thread use Today/ArchieveThread and Today/CloseThread, while the
        /// field names read UpdateThreadasArchive and UpdateThreadasClose.
        /// </summary>
        public static string UpdateThreadasArchive = BaseURL + "Today/ArchieveThread";
        public static string UpdateThreadasClose = BaseURL + "Today/CloseThread";
        public static string GetRespondedPharmaciesURL = BaseURL + "Pharmacy/GetRespondedPharmaciesForPrescription";
        public static string GetDetailsOfPrescriptionByRespondedPharmacy = BaseURL + "Pharmacy/GetDetailsOfPrescriptionByRespondedPharmacy";
        public static string GetPrescriptionsForPharmacyQuotesUrl = BaseURL + "Pharmacy/GetPrescriptionsForPharmacyQuotes";
        public static string GetRespondedAndRequestedPharmacyListUrl = BaseURL + "Pharmacy/GetRespondedAndRequestedPharmacyList";
        public static string GetAwaitedPrescriptionDetailsByRequestIDUrl = BaseURL + "Pharmacy/GetAwaitedPrescriptionDetailsByRequestID";
        public static string GetComparePharmacyResponsePrescriptionsUrl = BaseURL + "Pharmacy/GetComparePharmacyResponsePrescriptions";
        /// <summary>
        /// Posts to Pharmacy/SaveOrderConfirmationByUser. The URL or Url suffix on this and nearby
        /// field names has no effect on the request.
        /// </summary>
        public static string SaveConfirmPharmacyOrderdetailsURL = BaseURL + "Pharmacy/SaveOrderConfirmationByUser";
        public static string GetEmpanelledPharmacy = BaseURL + "Pharmacy/GetEmpanelledPharmacy";
        public static string GetPharmacyPromoOffersForPharmacy = BaseURL + "Pharmacy/GetPharmacyPromoOffersForPharmacy";
        public static string GetPharmacyPromoOffers = BaseURL + "Pharmacy/GetPharmacyPromoOffers";
        public static string UpdateRejectResponsePharmacyURL = BaseURL + "Pharmacy/UpdateRejectResponsePharmacy";
        public static string SendSMSForEmergencyContacts = BaseURL + "user/SendSMSForEmergencyContacts";
        public static string GetAllAdvertisements = BaseURL + "user/GetAllAdvertisements";
        public static string GetMedicineAdvertisements = BaseURL + "user/GetMedicineAdvertisements";
        public static string GetPrescriptionAdvertisements = BaseURL + "user/GetPrescriptionAdvertisements";
        public static string GetSchedulesList = BaseURL + "MyMedicinePrescription/GetSchedulesList";
        public static string GetDoctorFeedBackReasonMaster = BaseURL + "Master/GetDoctorFeedbackMaster";
        /// <summary>
        /// The fields after this one do not use BaseURL. They are shared state that screens set and
        /// read, starting at 0, false, empty text, null, a fixed text or a new empty collection.
        /// </summary>
        public static string SaveDiscussionFeedback = BaseURL + "Today/SaveDiscussionFeedback";

        //Add Medicine Outside
        public static byte[] UserImageBytes = null;
		public static byte[] AddmedicineImageBytes = null;
		public static byte[] AddmedicineImageBytes_thumbnail = null;
		/// <summary>
		/// Each id here is a separate static slot that keeps its last value for the life of the
		/// process. Assigning one leaves the other holding whatever was stored before, not 0.
		/// </summary>
		public static int MyMedicineId = 0;
		public static int MyRxSosId = 0;
        public static string ModeofUse = "";
		public static string HospitalName = "";
		public static string Remarks = "";
		public static string FromAddPresAtt = "";
		public static string MedStatus = "";

		public static int MyDoctorsID = 0;

		/// <summary>
		/// Starts as the literal text userid rather than a numeric value, so int.Parse on it throws
		/// FormatException until it is reassigned.
		/// </summary>
		public static string userid = "userid";
		/// <summary>
		/// LanguageType starts as English while SelectedLangID starts at 0. They are separate
		/// fields, and neither is derived from the other here.
		/// </summary>
		public static string LanguageType = "English";
		public static int UploadPresId = 0;
		public static int SelectedLangID = 0;
		public static string FirstName = "";
		public static string LastName = "";
		/// <summary>
		/// Password here and _Password further down are different fields, so a value written to one
		/// is not seen through the other.
		/// </summary>
		public static string Password = "";
        /// <summary>
        /// The shared SQLite connection starts null and nothing in this class opens it. Any use has
        /// to come after it is assigned, or it throws NullReferenceException.
        /// </summary>
        public static SQLite.SQLiteConnection _gbconnection;
        /// <summary>
        /// Holds only a file name, with no folder part.
        /// </summary>
        public static string DataBaseName = "CynoRex.db3";
        /// <summary>
        /// Folder of the thread thumbnails, the one the seek-opinion and today screens use.
        /// </summary>
        public static string VelvaTorThumbnailBytesImages = "HealthCopThumbnailBytesImages";
        /// <summary>
        /// lastrefreshapi ids of the thread lists and help-content screen ids of the dashboard.
        /// </summary>
        public enum ApiKeys { GetMyRNThreadListAPI = 148, GetTodayThreadListAPI = 152, GetInActRNThreadListAPI = 195 }
        /// <summary>
        /// default(Activity) is 0, which names no member, so an unassigned field of this type
        /// matches neither case. ApiKeys above likewise gives every member an explicit number, so
        /// reordering members changes no value, but editing a number changes what a cast to int
        /// yields. Inside this class, the simple name Activity means this enum, so Android's
        /// Activity type has to be written with its namespace here.
        /// </summary>
        public enum Activity { MyHealthToday = 1, MyHealthRNThreads = 2 }
        public static string SP_Name = "VelvaTor Preferences";
        public static string SP_FOR_IMAGEBASE = "VelvaTor Image preferences";
        public static string Popup_Address = "";
        /// <summary>
        /// UserName, username and _UserName are three distinct fields, because C# names are
        /// case-sensitive and the underscore counts. Writing one does not update the others.
        /// </summary>
        public static string UserName = "";


        /// <summary>
        /// Both objects start null, unlike the list fields that start as empty collections. Member
        /// access on either throws NullReferenceException until it is assigned.
        /// </summary>
        public static CynoRex.Models.WebApiModelAsync.DoctorSearchResultAsync DoctorSearchResultAsyncFromApi = null;
        public static CynoRex.Models.WebApiModelAsync.ObjDoctorCommunicationDetailsList objDoctorConsultationData = null;
        /// <summary>
        /// These location ids have no initializer, so each reads 0 until set.
        /// </summary>
        public static int StateID;
        public static int DistID;
        public static int MandalID;
        public static int VillageID;
        /// <summary>
        /// Latitude and Longitude start at 0.0, which is also a real point, so the default alone
        /// cannot show that no position was stored.
        /// </summary>
        public static double Latitude;
        public static double Longitude;
        /// <summary>
        /// Holds default(DateTime), the smallest DateTime value, until assigned; it does not track
        /// the clock.
        /// </summary>
        public static System.DateTime CurrentDate;
        /// <summary>
        /// These selection values have no initializer, so each reads 0 until set.
        /// </summary>
        public static int _TitleSelect;
        public static int _GenderSelecteditem;
        public static int RelationShipSelect;
        /// <summary>
        /// The strings in this block have no initializer, so each starts null rather than empty.
        /// Calling a method such as Trim on one before it is assigned throws, while + concatenation
        /// treats the null as empty text.
        /// </summary>
        public static string _UserName;
        public static string _R_FirstName;
        public static string _R_LastName;
        public static string _R_ContactNumber;
        public static string EmergencySelect;
        public static string _R_Emailid;
        /// <summary>
        /// _Password and _Conf_Password are separate from Password above, and nothing in this class
        /// copies between them.
        /// </summary>
        public static string _Password;
        public static string _Conf_Password;
        public static string Alcoholselect;
        public static string BPcolor;
        public static string Bmicolor;
        public static string Diacolor;
        public static string Chcolor;
        public static string ConsumptionName;
        /// <summary>
        /// Bool fields without an initializer start false.
        /// </summary>
        public static bool MyDiagnosticCenterOtherCode;
        public static bool MyReportOtherCode;

        public static string NewReportfromMyreportView = "";

		/// <summary>
		/// This list of search results is separate from the single DoctorSearchResultAsyncFromApi
		/// object above. The list is created empty here, while the object starts null.
		/// </summary>
		public static System.Collections.Generic.List<CynoRex.Models.DoctorSearchResult> DoctorSearchResultFromApi = new System.Collections.Generic.List<CynoRex.Models.DoctorSearchResult>();

		public static string FromEdit = "";
        public static string FromEditPrescription = "";
        public static string ValidationResult = "";
        public static string UserDoctorPhNo = "";
		/// <summary>
		/// Each list here is created once when the class initializes and is shared by every reader.
		/// Items added stay until the list is cleared or replaced, so reusing it for a new screen
		/// without clearing it shows earlier items too.
		/// </summary>
		public static System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.MyReportPhotos> MyReportPhotosList = new System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.MyReportPhotos>();
		public static System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.userdoctorlist> _gbmydoctorlistfromDB = new System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.userdoctorlist>();
		/// <summary>
		/// Its element type is the local myreports table row, the same as
		/// MyreportSearchListFromAPIConst, MyreportOfflineSearchListFromLocalDB and
		/// reportsListBringOffline further down.
		/// </summary>
		public static System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.myreports> UserLoginDetailsListFromAPIConst = new System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.myreports>();
		public static System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.uploadprescription> _getMyPrescriptionsfromDB = new System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.uploadprescription>();
		public static bool loginstatus = false;
		public static bool isChecked;
        public static bool fromHomeDashboard;
        public static bool ReportTypeTxtV;
        public static bool FromEditCustom;
        public static bool FromSettingsMed;

        public static string FromReportSearch = "";
        public static string FromDoctorSearch = "";
        public static string Search_FromDate = "";
        public static string Search_ToDate = "";
        public static string addPrescriptionforUploadPres = "";
        public static string DigitalizePresClick = "";
        public static string FromEditPhotoView = "";
        public static string IsActive = "";
        public static string AddMedicineForScheduledate = "";
        public static int SchMedDoctorId = 0;
        public static string SchMedDoctorName = "";
        public static string PrescriptionidforSchMed = "";
        public static string AddPrescriptionForScheduledate = "";
		public static int MyRxRegularId = 0;
        public static string MyscheduleStartDate = "";
		public static string Search_ToDateforOffline = "";
		public static string Search_FromDateforOffline = "";
		public static string iSGeoThere = "";
		public static string username = "";
		public static string MyReportTypeUDName = "";
		public static string DiagnosticCenterUDName = "";
		public static string DiagnosticCenterNamePV = "";
		public static string Doctoraddingformydoctors = "";

        public static string CommunicationOfferingTypeName = "";
        public static int communicationtypeId = 0;
        public static int communicationOffering = 0;
        public static int MyMedicineScheduleId = 0;


		/// <summary>
		/// The report lists split by element type. The first three hold web API model objects and
		/// the last two hold local table rows, so items cannot move between the two groups without
		/// conversion.
		/// </summary>
		public static System.Collections.Generic.List<CynoRex.Models.WebApiModelAsync.ObjSearchUserDoctorMyReportList> MyreportSearchListModelFromAPIConst = new System.Collections.Generic.List<CynoRex.Models.WebApiModelAsync.ObjSearchUserDoctorMyReportList>();
        public static System.Collections.Generic.List<CynoRex.Models.WebApiModelAsync.ObjSearchDoctorMyReportList> MyreportSearchListOnlineFromAPI = new System.Collections.Generic.List<CynoRex.Models.WebApiModelAsync.ObjSearchDoctorMyReportList>();
        public static System.Collections.Generic.List<CynoRex.Models.WebApiModelAsync.ObjMyReportsList> MyreportsProfileOnlineFromAPI = new System.Collections.Generic.List<CynoRex.Models.WebApiModelAsync.ObjMyReportsList>();
        public static System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.myreports> MyreportSearchListFromAPIConst = new System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.myreports>();
		public static System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.myreports> MyreportOfflineSearchListFromLocalDB = new System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.myreports>();

		/// <summary>
		/// The APIC_ ints sit among the lists but hold plain numbers, not collections, and each
		/// starts at 0.
		/// </summary>
		public static int APIC_UserContactsfromDB = 0;
		public static System.Collections.Generic.List<CynoRex.Models.WebApiModelAsync.ObjMyRxRegularRxSosList> MedicineListFromAPI = new System.Collections.Generic.List<CynoRex.Models.WebApiModelAsync.ObjMyRxRegularRxSosList>();

		public static System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.ObjMyRxTimingsList> MedicineTimingsFromAPI = new System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.ObjMyRxTimingsList>();

		public static int APIC_UserpostaladdressfromDB = 0;
		public static System.Collections.Generic.List<CynoRex.Models.WebApiModelAsync.ObjSearchDoctorsList> ObjSearchDoctorsListAsyncFromApi = new System.Collections.Generic.List<CynoRex.Models.WebApiModelAsync.ObjSearchDoctorsList>();
		public static int APIC_UseremergencyfromDB = 0;
		public static int APIC_UserfamilyfromDB = 0;

		public static int MedicineListItemCount = 0;
		/// <summary>
		/// Connections are held in two shapes: APIC_MyConnectionsfromDB holds local table rows and
		/// APIC_MyConnectionsfromapi holds web API models. Filling one leaves the other unchanged.
		/// </summary>
		public static System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.myconnections> APIC_MyConnectionsfromDB = new System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.myconnections>();
		public static System.Collections.Generic.List<CynoRex.Models.WebApiModelAsync.ObjConnectionsList> APIC_MyConnectionsfromapi = new System.Collections.Generic.List<CynoRex.Models.WebApiModelAsync.ObjConnectionsList>();
		public static int APIC_UserfriendsfromDB = 0;

		public static int ReportId = 0;
		public static int PendintCount = 0;

		public static string APIC_LoadingPopupHide = "";
		public static string Reg_DOBFormat = "";
		public static string Reg_DateofBirth = "";
		/// <summary>
		/// The age is kept as text with a default of 0 in quotes, not as an int, so it must be
		/// parsed before any arithmetic.
		/// </summary>
		public static string Reg_Age = "0";
        /// <summary>
        /// A single JObject shared across the process. Properties set on it by one caller remain
        /// for the next caller unless the object is replaced with a new one.
        /// </summary>
        public static Newtonsoft.Json.Linq.JObject JObjUserDetails = new Newtonsoft.Json.Linq.JObject();
        public static string presidfromschview = "";
        public static string PDValidationResult = "";

		public static string CDValidationResult = "";
		public static string LargeStringImgURL = "";
		/// <summary>
		/// These image byte arrays start null and are separate from UserImageBytes near the top of
		/// the class.
		/// </summary>
		public static byte[] UserImage = null;
		public static byte[] DoctorImage = null;
		public static byte[] NewMemberImage = null;
		public static int DrawableImage = 0;
		public static string LargeStringImgByteString = "";

		public static string FromOnlinePresView = "";

		/// <summary>
		/// Six lists hold report photos, paths and captions. Each is its own instance, so a path
		/// added to Global_MyReportsPhotoPathList does not appear in the _InView or V1 lists unless
		/// it is added there too.
		/// </summary>
		public static System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.MyReportPhotos> Global_MyReportsPhotoTablePathList = new System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.MyReportPhotos>();
		public static System.Collections.Generic.List<CynoRex.Models.WebApiModelAsync.ObjMyReportPhotosList> MyReportPhotosOnlineList = new System.Collections.Generic.List<CynoRex.Models.WebApiModelAsync.ObjMyReportPhotosList>();
		public static System.Collections.Generic.List<string> Global_MyReportsPhotoPathList = new System.Collections.Generic.List<string>();
		public static System.Collections.Generic.List<string> Global_MyReportsPhotoPathList_InView = new System.Collections.Generic.List<string>();
		public static System.Collections.Generic.List<string> Global_MyReportsPhotoPathListV1 = new System.Collections.Generic.List<string>();
		public static System.Collections.Generic.List<string> Global_MyReportsCaptionList_InView = new System.Collections.Generic.List<string>();
		public static int Tabselected = 0;
		/// <summary>
		/// Created as one FamilyDetails instance at start, so it is not null unless reassigned, and
		/// every reader edits the same object.
		/// </summary>
		public static CynoRex.Models.FamilyDetails ObjFamilyDetails = new CynoRex.Models.FamilyDetails();

		//addfrom emergencycontacts
		public static bool addfromEmergency;

		/// <summary>
		/// Unlike most strings nearby, ProfilePercentage has no initializer and starts null.
		/// </summary>
		public static string ProfilePercentage;

		/// <summary>
		/// EditDoctorIdforPres and EditDoctorIdforPresAfterEdited are separate slots; nothing in
		/// this class fills one from the other.
		/// </summary>
		public static int MyRxRegularIdTemp = 0;
        public static int EditDoctorIdforPres = 0;
        public static int EditDoctorIdforPresAfterEdited = 0;
		public static string DoctorPrivacy = "";
		public static string Google_PlaceID = "";
		public static string Google_Place = "";
		public static string DoctorPhotoUrl = "";
		public static string DoctorProfileOnline = "";
		public static string SearchFromMyReports = "";
		public static string DoctorCheckedFromMyReportOtherDoctors = "";
		public static string DoctorCheckedFromMyMedicineOtherDoctors = "";
		public static int DoctorID = 0;
		public static string DoctorName = "";
		public static string contactNumber = "";
		/// <summary>
		/// Nine lists of doctor detail rows, one per table type, all created empty. Each is
		/// independent, so clearing one does not clear the rest.
		/// </summary>
		public static System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.doctorprofile> getuserdoctorlistwithDId = new System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.doctorprofile>();
		public static System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.doctoraddress> getDoctorsAddresswithDId = new System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.doctoraddress>();
		public static System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.doctorexperience> getdoctorexperiencewithDId = new System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.doctorexperience>();
		public static System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.doctorspecialization> getdoctorspecializationwithDId = new System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.doctorspecialization>();
		public static System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.doctorqualification> getdoctorqualificationwithDId = new System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.doctorqualification>();
		public static System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.doctorregistration> getdoctorregistrationwithDId = new System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.doctorregistration>();
		public static System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.doctorhospitalassociation> getdoctorhospitalassociationwithDId = new System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.doctorhospitalassociation>();
		public static System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.doctorcontactdetails> getdoctorcontactdetailsListwithDId = new System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.doctorcontactdetails>();
		public static System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.doctorpraticeandtimingslist> getdoctorpraticeandtimingslistwithDId = new System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.doctorpraticeandtimingslist>();
		public static string SearchOfflineReport = "";
        public static string Reg_Timings = "";
		/// <summary>
		/// RxTimingId and UserRxTimingId are different fields with no link between them here.
		/// </summary>
		public static int RxTimingId = 0;
		public static int UserRxTimingId = 0;
		public static string FromViewinHolderPost = "";
        public static string ViewForPres = "";
        public static string FacebookUrl = "";
        public static string LinkedinUrl = "";
        public static string TwitterUrl = "";
        public static int MedicineProfileId = 0;
        /// <summary>
        /// The report values are held twice: in these fields, and in the matching fields ending in
        /// Edt below. Writing one set leaves the other unchanged.
        /// </summary>
        public static int MyReportTypeId = 0;
        public static int MyReportTestId = 0;
        public static int DiagnosticCenterId = 0;
        public static int MyReportsDoctorID = 0;
        public static string MyReportsDoctorDate = "";
        public static string MyReportsBindingDate = "";
        public static string MyReportsDoctorName = "";
        public static string checkedc = "";
        public static int checkedcID = 0;
        public static int SelectDoctorID = 0;
        public static string SelectDoctorName = "";
        public static int MyReportTypeIdEdt = 0;
        public static int MyReportTestIdEdt = 0;
        public static int DiagnosticCenterIdEdt = 0;
        public static int MyReportsDoctorIDEdt = 0;
        public static string MyReportsDoctorDateEdt = "";
        public static string MyReportsDoctorNameEdt = "";
        public static string verificationCode = "";
        public static string DoctorSearchfromSearchView = "";
        public static string LoginUserIDinSignIn = "";
        public static bool MyDoctorsSearch = false;
        /// <summary>
        /// The latest-entry dates for each health record are kept as text, empty until set, so
        /// comparing them compares strings unless they are parsed first.
        /// </summary>
        public static string BMPI_LatestDate = "";
        public static string BP_LatestDate = "";
        public static string Diabetics_LatestDate = "";
        public static string Cholesterol_LatestDate = "";
        public static string Allergies_LatestDate = "";
        public static string FirstObservedDate = "";
        public static int AllergiesInfoID = 0;
        public static string RadioButonTextforschedulemedicine = "";
        /// <summary>
        /// These JArray objects are shared instances, so adding tokens appends to whatever earlier
        /// callers left. When a token that already belongs to another container is added, Json.NET
        /// stores a copy.
        /// </summary>
        public static Newtonsoft.Json.Linq.JArray ApiJArrUserDoctorList = new Newtonsoft.Json.Linq.JArray();
        public static Newtonsoft.Json.Linq.JArray ApiJArrPhotoPostedList = new Newtonsoft.Json.Linq.JArray();
        public static Newtonsoft.Json.Linq.JArray ApiJArrRxTImingsList = new Newtonsoft.Json.Linq.JArray();
        /// <summary>
        /// Health record rows, one list per table type. Each list is separate and stays empty until
        /// filled.
        /// </summary>
        public static System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.userhealthBPdetails> _getBPfromDB = new System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.userhealthBPdetails>();
        public static System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.userhealthbmidetails> _getBmifromDB = new System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.userhealthbmidetails>();
        public static System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.userhealthallergiesdetails> _getallergyfromDB = new System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.userhealthallergiesdetails>();
        public static System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.userhealthDiabeticdetails> _getDiafromDB = new System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.userhealthDiabeticdetails>();
        public static System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.userhealthCholesteroldetails> _getCHfromDB = new System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.userhealthCholesteroldetails>();
        public static System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.userhealthHabitsdetails> _getHabitsfromDB = new System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.userhealthHabitsdetails>();
        /// <summary>
        /// Unlike checkbox_status near the top, which is an int, these two are strings that start
        /// empty.
        /// </summary>
        public static string checkbox_status_post = "";
        public static string checkbox_status_thread = "";
        public static string MyReportEdtSaveSuccess = "";
        public static string navigatingFrom = "";
        /// <summary>
        /// PrescriptionNewId and PrescriptionId are separate ints; setting one does not change the
        /// other.
        /// </summary>
        public static int PrescriptionNewId = 0;
        public static int PrescriptionId = 0;
        public static Newtonsoft.Json.Linq.JArray ApiJArrUploadPrescriptionPhotoList = new Newtonsoft.Json.Linq.JArray();
        /// <summary>
        /// Three shared JArray holders for timing data. JARxTimingsChecked is separate from
        /// JARxTimings, so a token added to one is not in the other unless it is added to both.
        /// </summary>
        public static Newtonsoft.Json.Linq.JArray JARxTimings = new Newtonsoft.Json.Linq.JArray();
        public static Newtonsoft.Json.Linq.JArray JAUserRxTimingsAdd = new Newtonsoft.Json.Linq.JArray();
        public static Newtonsoft.Json.Linq.JArray JARxTimingsChecked = new Newtonsoft.Json.Linq.JArray();
        public static int UploadPrescriptionDoctorID = 0;
        public static string UploadPrescriptionDoctorDate = "";
        public static string UploadPrescriptionDoctorDateFormate = "";
        public static string UploadPrescriptionDoctorName = "";
        public static string UploadPrescriptionHospitalName = "";
        public static string UploadPrescriptionRemarks = "";
        /// <summary>
        /// Filling this path list does not fill Global_UploadPrescriptionPhotoPathList_View two
        /// lines down; they are independent lists.
        /// </summary>
        public static System.Collections.Generic.List<string> Global_UploadPrescriptionPhotoPathList = new System.Collections.Generic.List<string>();
        public static string DoctorCheckedFromUploadPrescriptionOtherDoctors = "";
        public static System.Collections.Generic.List<string> Global_UploadPrescriptionPhotoPathList_View = new System.Collections.Generic.List<string>();
        public static string PrescriptionSearch_FromDate = "";
        public static string PrescriptionSearch_ToDate = "";
        public static string PrescriptionOfflineSearch_FromDate = "";
        public static string PrescriptionOfflineSearch_ToDate = "";
        public static System.Collections.Generic.List<CynoRex.Models.UPrescriptionSearchResult> SearchUPrescritpionResultList = new System.Collections.Generic.List<CynoRex.Models.UPrescriptionSearchResult>();
        public static string SearchPrescriptionResult_checkedc = "";
        public static int SearchPrescriptionResul_checkedcID = 0;
        /// <summary>
        /// This holds a single upload prescription id, and a list of such ids follows two lines
        /// down. Nothing in this class keeps the list in step with this int.
        /// </summary>
        public static int SearchPrescriptionResul_UploadPrescriptionID = 0;
        public static string SearchPrescription_MultipleUploadPrescriptionID = "";
        public static System.Collections.Generic.List<int> Postion_Count = new System.Collections.Generic.List<int>();
        public static System.Collections.Generic.List<int> SearchPrescriptionResul_UploadPrescriptionID_List = new System.Collections.Generic.List<int>();
        public static System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.uploadprescription> UploadPrescriptionOfflineSearchListFromLocalDB = new System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.uploadprescription>();
        public static string SearchOfflinePrescription = "";
        public static string NewUPrescriptionView = "";
        public static string PhNoFromConts = "";
        public static string NameFromConts = "";
        /// <summary>
        /// The selected tab values for these three views start at 0 and are kept apart from
        /// Tabselected above.
        /// </summary>
        public static int TodayTabselected = 0;
        public static int RNOthersTabselected = 0;
        public static int TOthersTabselected = 0;
        public static int PostReportID = 0;
        public static int PostPrescriptionID = 0;
        public static int ThreadID = 0;
        public static int RoleID = 0;
        public static string ThreadTitle = "";
        public static string CreatedUser = "";
        public static string ThreadCreatedBy = "";
        /// <summary>
        /// The posts of a thread are held by type in five lists: general, text, audio, video and
        /// photo posts, each with its own table row type.
        /// </summary>
        public static System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.post> PostListByThreadIDFromDB = new System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.post>();
        public static System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.textpost> TextPostListByThreadIDFromDB = new System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.textpost>();
        public static System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.audiopost> AudioPostListByThreadIDFromDB = new System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.audiopost>();
        public static System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.videopost> VideoPostListByThreadIDFromDB = new System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.videopost>();
        public static System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.photopost> PhotoPostListByThreadIDFromDB = new System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.photopost>();
        /// <summary>
        /// A single shared JObject; keys set on it stay for the next caller unless the whole object
        /// is replaced.
        /// </summary>
        public static Newtonsoft.Json.Linq.JObject JobjNewThreadSave = new Newtonsoft.Json.Linq.JObject();
        public static System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.forwardpostuserlist> usersforwardlist = new System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.forwardpostuserlist>();
        public static System.Collections.Generic.List<string> Global_PhotoPathList = new System.Collections.Generic.List<string>();
        public static System.Collections.Generic.List<string> Global_AudioPathList = new System.Collections.Generic.List<string>();
        public static System.Collections.Generic.List<string> Global_VideoPathList = new System.Collections.Generic.List<string>();
        public static string NewThread_Message = "";
        public static string NewThread_Title = "";
        /// <summary>
        /// Separate from RN_ThreadRestrict below, which also starts false.
        /// </summary>
        public static bool ThreadRestrict = false;
        public static string AddContactFromToday = "";
        public static string AddExistingFromToday = "";
        public static int FWD_TodayThreadID = 0;
        public static string FWD_TodayThreadTitle = "";
        public static int FWD_TodayPostid = 0;
        public static string FWD_TodayforwardStatus = "";
        public static int TodayThreadListCount = 0;
        /// <summary>
        /// This forward-post JArray is separate from ReportNowJAForwardPostList further down;
        /// tokens added to one are not in the other.
        /// </summary>
        public static Newtonsoft.Json.Linq.JArray TodayJAForwardPostList = new Newtonsoft.Json.Linq.JArray();
        public static System.Collections.Generic.List<int> Global_SelectedFwdMyReportsList = new System.Collections.Generic.List<int>();
        public static System.Collections.Generic.List<int> Global_SelectedFwdUPrescriptionList = new System.Collections.Generic.List<int>();
        /// <summary>
        /// These start as the text No rather than empty or false. String == in C# is
        /// case-sensitive, so a check written against no in lower case would not match this
        /// default.
        /// </summary>
        public static string Nav_FwdMyReportsProfileList = "No";
        public static string Nav_FwdMyPrescriptionProfileList = "No";
        public static string Nav_FWdMyPrescriptionList = "No";
        /// <summary>
        /// The RN_ fields mirror the thread fields above with their own instances and row types
        /// (rnpost, rntextpost and so on). Data loaded into one group is not visible through the
        /// other.
        /// </summary>
        public static int RN_ThreadID = 0;
        public static string RN_ThreadTitle = "";
        public static string RN_CreatedUser = "";
        public static string RN_ThreadCreatedBy = "";
        public static bool RN_ThreadRestrict = false;
        public static System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.rnpost> RN_PostListByThreadIDFromDB = new System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.rnpost>();
        public static System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.rntextpost> RN_TextPostListByThreadIDFromDB = new System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.rntextpost>();
        public static System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.rnaudiopost> RN_AudioPostListByThreadIDFromDB = new System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.rnaudiopost>();
        public static System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.rnvideopost> RN_VideoPostListByThreadIDFromDB = new System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.rnvideopost>();
        public static System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.rnphotopost> RN_PhotoPostListByThreadIDFromDB = new System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.rnphotopost>();
        /// <summary>
        /// These two lists share the addmedicinescheduleRxTimings row type with
        /// RxTimingsListApiConstant further down, but all three are separate lists.
        /// </summary>
        public static System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.addmedicinescheduleRxTimings> ObjrxTimingsList = new System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.addmedicinescheduleRxTimings>();
        public static System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.addmedicinescheduleRxTimings> ObjrxTimingsListChecked = new System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.addmedicinescheduleRxTimings>();
        /// <summary>
        /// Separate from JobjNewThreadSave, so keys written to one do not show in the other.
        /// </summary>
        public static Newtonsoft.Json.Linq.JObject RN_JobjNewThreadSave = new Newtonsoft.Json.Linq.JObject();
        public static System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.forwardpostuserlist> RN_usersforwardlist = new System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.forwardpostuserlist>();
        public static System.Collections.Generic.List<string> RN_Global_PhotoPathList = new System.Collections.Generic.List<string>();
        public static System.Collections.Generic.List<string> RN_Global_AudioPathList = new System.Collections.Generic.List<string>();
        public static System.Collections.Generic.List<string> RN_Global_VideoPathList = new System.Collections.Generic.List<string>();
        public static string RN_NewThread_Message = "";
        public static string RN_NewThread_Title = "";
        public static string AddContactFromReportNow = "";
        public static string AddExistingFromReportNow = "";
        public static string AddMyconnections = "";
        /// <summary>
        /// The forward fields on the RN_ side are kept apart from the FWD_Today fields above, and
        /// each group starts at 0 or empty text.
        /// </summary>
        public static int Fwd_RNThreadID = 0;
        public static string Fwd_RNThreadTitle = "";
        public static int Fwd_RNPostid = 0;
        public static string Fwd_RNforwardStatus = "";
        public static string ThreadForDel = "";
        public static string ThreadOwner = "";
        public static int ReportNowThreadListCount = 0;
        public static Newtonsoft.Json.Linq.JArray ReportNowJAForwardPostList = new Newtonsoft.Json.Linq.JArray();
        public static string Location = "";
        public static int OthesrConnectionId = 0;
        public static int MyConnectedID = 0;
        public static int PendingID = 0;
        /// <summary>
        /// Report rows and photo rows sit in two independent lists; nothing here keeps their counts
        /// or order aligned.
        /// </summary>
        public static System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.myreports> reportsListBringOffline = new System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.myreports>();
        public static System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.MyReportPhotos> photosListBringOffline = new System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.MyReportPhotos>();
        public static string FromSettings = "";
        public static string ChangePhnIsSuccess = "";
        public static System.Collections.Generic.List<string> GlobalPhotoPreviewList = new System.Collections.Generic.List<string>();
		public static string MasterType = "";
		public static string _MedicineName = "";
        public static string _PowerName = "";
		public static string _DosageName = "";
		public static int _DosageUOMSelect = 0;
		public static string _DosageUOMSelectTitle = "";
		public static string _DurationName = "";
		public static int _DurationUOMSelect = 0;
        /// <summary>
        /// _TypeOfMedicineSelect and _PowerUOMSelect have no initializer but read 0, the same as
        /// the neighbors that assign 0 explicitly.
        /// </summary>
        public static int _TypeOfMedicineSelect;
        public static int _PowerUOMSelect;
        public static bool FromMedList;
        /// <summary>
        /// Checkboxtimings, a bool, and CheckboxTimings, a list further down, differ only in letter
        /// case. C# treats them as two fields of different types.
        /// </summary>
        public static bool Checkboxtimings;
        public static int MedicineStatusName;
        public static int IsPrescriptionDiscontinued;
		public static int _MedicinefrequencySelect = 0;
		public static System.Collections.Generic.List<CynoRex.Services.DataBase.MasterTables.rxtimingsmaster> CheckboxTimings = new System.Collections.Generic.List<CynoRex.Services.DataBase.MasterTables.rxtimingsmaster>();

		/// <summary>
		/// SchedulemedicinedataListwithRxid and SchedulemedListConstant further down hold the same
		/// row type but are separate lists.
		/// </summary>
		public static System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.Schedulemedicinedata> SchedulemedicinedataListwithRxid = new System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.Schedulemedicinedata>();
		public static int MyRxRegularIdForSch = 0;
		public static System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.addmedicinescheduleRxTimings> RxTimingsListApiConstant = new System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.addmedicinescheduleRxTimings>();
		/// <summary>
		/// Starts false and, once set, stays set for the rest of the process until it is reset.
		/// </summary>
		public static bool Refresh = false;
		public static string TimingnavigatingFrom="";
		public static string ShowErrorfromMed = "";




		//Pharmacy Details

		public static string Google_PlaceIDforPharmacy = "";
		/// <summary>
		/// The pharmacy place id, place text and locality are separate from the Google_PlaceID and
		/// Google_Place fields above.
		/// </summary>
		public static string Google_PlaceforPharmacy = "";
		public static string Google_LocalityforPharmacy = "";

		/// <summary>
		/// Three lists of the same pharmacy model type, each its own instance, so adding to one
		/// does not add to the others.
		/// </summary>
		public static System.Collections.Generic.List<CynoRex.Models.WebApiModelAsync.ObjPharmacyDetailsList> SelectedPharmacyList = new System.Collections.Generic.List<CynoRex.Models.WebApiModelAsync.ObjPharmacyDetailsList>();
		public static System.Collections.Generic.List<CynoRex.Models.WebApiModelAsync.ObjPharmacyDetailsList> PharmacydetailsListConstant = new System.Collections.Generic.List<CynoRex.Models.WebApiModelAsync.ObjPharmacyDetailsList>();

		public static System.Collections.Generic.List<CynoRex.Models.WebApiModelAsync.ObjPharmacyDetailsList> PharmacyProfileDetails = new System.Collections.Generic.List<CynoRex.Models.WebApiModelAsync.ObjPharmacyDetailsList>();
		/// <summary>
		/// Offers are held in two shapes: OnlineOfferDetailsList holds web API models and
		/// OfflineOfferDetailsList holds local table rows.
		/// </summary>
		public static System.Collections.Generic.List<CynoRex.Models.WebApiModelAsync.PharmacyOffers> OnlineOfferDetailsList = new System.Collections.Generic.List<CynoRex.Models.WebApiModelAsync.PharmacyOffers>();
		public static System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.pharmacyofferdetails> OfflineOfferDetailsList = new System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.pharmacyofferdetails>();
		public static System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.addmedicineschedule> MedicineListItemApiConstant = new System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.addmedicineschedule>();
		public static Newtonsoft.Json.Linq.JObject joMyOtcListfromRQ = new Newtonsoft.Json.Linq.JObject();
		public static Newtonsoft.Json.Linq.JArray jaMedicineListAfter = new Newtonsoft.Json.Linq.JArray();
		public static Newtonsoft.Json.Linq.JArray jaGenMedListAfter = new Newtonsoft.Json.Linq.JArray();
		public static string checkbox_status_thread_Spinner = "";
		/// <summary>
		/// imageByte has no initializer and starts null, as does presbitmap below, an Android
		/// Bitmap.
		/// </summary>
		public static byte[] imageByte;
        public static string offerImageURL = "";
        public static string PhotoFullURLforPharmacyImage = "";
        public static int POPracticeID = 0;
        public static string PhotoFullURLforOfferImage = "";
        public static int PharmacyRespondID = 0;
        public static int OrderRequestID = 0;
        public static int OrderRespondID = 0;
        public static string PhotoFullimgname = "";
        public static string PhotoFullURLforPharmacy = "";
        public static string kmforSearchofPharmacy = "";
        public static Android.Graphics.Bitmap presbitmap;
        public static string SearchByKilometers = "";
        public static bool forMultiReqst = false;
        /// <summary>
        /// A shared JArray of pharmacy ids. Adding to it appends to earlier contents until it is
        /// cleared or replaced.
        /// </summary>
        public static Newtonsoft.Json.Linq.JArray jaPharmacyIds = new Newtonsoft.Json.Linq.JArray();
        public static string isFromPharmacyList = "";
        public static System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.orderrespondeddetails> OrderRespondedDetailsListConstant = new System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.orderrespondeddetails>();
        public static System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.respondedpharmacieslist> MyRespondedPharmaciesListConstant = new System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.respondedpharmacieslist>();
        public static System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.comparepharmacydetails> comparepharmacydetailsConstant = new System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.comparepharmacydetails>();
        public static string isCallingFromPharmacyList = "";
        public static int MedicinesOrderedRequestNewID = 0;
        public static Newtonsoft.Json.Linq.JArray JASelectedMedicines = new Newtonsoft.Json.Linq.JArray();
        public static Newtonsoft.Json.Linq.JArray JAConfirmedPromos = new Newtonsoft.Json.Linq.JArray();
        public static System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.ConfirmOrderMedicines> ConfirmedMedicinesList = new System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.ConfirmOrderMedicines>();
        public static System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.ConfirmOrderMedicines> ConfirmedMedicinesOtcList = new System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.ConfirmOrderMedicines>();
        /// <summary>
        /// pharmaID is an int, PharmacyID further down is a string and PharmacyIDtemp is an int.
        /// They are three separate fields, and none is converted from another here.
        /// </summary>
        public static int pharmaID = 0;
        public static byte[] PharmacyImage = null;
        public static string PharmaFullimgname = "";
        /// <summary>
        /// CompareResponseID and CompareResponseTempID below are separate ints, both 0 at start.
        /// </summary>
        public static int CompareResponseID = 0;
        public static string FromSkipOtc="";
        public static string SkipOtcAddress="";
        public static bool IsRespondedPharmacy = false;
        /// <summary>
        /// These temp ids are their own slots, distinct from pharmaID, PharmacyRespondID and the
        /// other non-temp ids; nothing in this class copies between them.
        /// </summary>
        public static int PharmacyIDtemp = 0;
        public static int PharmacyIDtempPosID = 0;
        public static int PharmacyofferdetailsId = 0;
        public static int PharmacyRespondIDtemp = 0;
        public static int PharmacyRequestIDtemp = 0;
        public static int CompareResponseTempID = 0;
        public static string FromRequestHistory = "";
        public static bool OrderConfirm = false;
        public static string GooglePalceIdForFinalAddress = "";
        public static string FinalAddress = "";
        public static string FromPharmacyList = "";
        public static string ConfirmOrderRemarks = "";
        public static bool IsQuantityChanged = false;



        /// <summary>
        /// Compare selections are held three ways: a JArray of pharmacy ids, a JArray of order ids
        /// and a list of comparepharmacydetails rows. The class keeps no link between the three.
        /// </summary>
        public static Newtonsoft.Json.Linq.JArray JASelectedPharmacyIDsforcompare = new Newtonsoft.Json.Linq.JArray();
        public static Newtonsoft.Json.Linq.JArray JASelectedorderIDsforcompare = new Newtonsoft.Json.Linq.JArray();
        public static System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.comparepharmacydetails> SelectedPharmacyIDsforcomparelist = new System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.comparepharmacydetails>();
        public static string ResponseNavigationFrom = "";
        public static int mrmedicinedeliveryorderdetailsID = 0;
        public static int medicineDeliveryOrderID = 0;
        /// <summary>
        /// Reasons appear as MasterDataModel items in Reasonmasterlistitems and as JSON in
        /// jaResaonsforFeedback; the two are separate holders.
        /// </summary>
        public static System.Collections.Generic.List<CynoRex.ViewModels.MasterDataModel> Reasonmasterlistitems = new System.Collections.Generic.List<CynoRex.ViewModels.MasterDataModel>();
        public static Newtonsoft.Json.Linq.JArray jaResaonsforFeedback = new Newtonsoft.Json.Linq.JArray();
        /// <summary>
        /// These four ids are strings, unlike the int order and response ids above, so they compare
        /// as text and must be parsed before numeric use.
        /// </summary>
        public static string FeedBackOrderId = "";
        public static string PharmacyID = "";
        public static string ResponseID = "";
        public static string OrderID = "";
        public static int feedbackPrescriptionId = 0;


        public static int ScheduleIDtemp = 0;






        /// <summary>
        /// Null until assigned, and separate from PharmacyImage above.
        /// </summary>
        public static byte[] PharmacyByteThumbNailBytes = null;
        public static string PharmacyNamefromProfile = "";
        public static string IncludeFullAddress = "";
        public static int PharmacyOrdersTabselected = 0;
        /// <summary>
        /// Starts false and keeps any later value for the rest of the process.
        /// </summary>
        public static bool IsEmergency = false;
        public static string PIN_SMSFrom = "";
        public static int connectedUserId = 0;
        public static string Invite_ContactNo = "";
        public static string ISLatest = "";
        public static string DoctorFromMyReport = "";
        public static string DoctorFromMyPres = "";
        public static string RadioButonforsearch = "";
        public static string DeliveryToAdress = "";
        public static string RefineAddress = "";
        public static string RefinePlaceID = "";
        public static string Google_PlaceIDforDelivery = "";
        public static bool FromMyOrders = false;

		/// <summary>
		/// Temp_OTC is an empty list, while Temp_OTCDetails below is one ready-made
		/// medicineotctable row. The row is not null unless reassigned, and every user changes that
		/// same row.
		/// </summary>
		public static System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.medicineotctable> Temp_OTC = new System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.medicineotctable>();

		public static CynoRex.Services.DataBase.Tables.medicineotctable Temp_OTCDetails = new CynoRex.Services.DataBase.Tables.medicineotctable();
        /// <summary>
        /// One of the two bool fields here that start true, along with IsFromUserUp. Code that
        /// tests it before any assignment takes the true branch.
        /// </summary>
        public static bool IsWithPrescription = true;
        public static string AddOTCFrom = "";
        public static string Addlocatin = "";
        public static string Nonnumber = "";
        /// <summary>
        /// The only non-empty text default in this group of strings.
        /// </summary>
        public static string orderSummary = "ORDER SUMMARY";
        public static bool IsPrescList = false;
        public static bool IsSelectPrescList = false;
        public static string FromEditOrderSummary = "";
        public static string searchDoctorname = "";
        public static string searchHosname = "";
        public static string locationfromorder = "";
        public static int FavId = 0;
        public static int MedRequestID = 0;
        public static string FromAlert = "";
        public static string IsNavigationFrom = "";
        public static int FromOrdersTab = 0;
        public static string IsNaviForFeedback = "";
        public static string GrandTotal = "";
        /// <summary>
        /// Three lists of three different table row types, so one cannot be assigned to another.
        /// </summary>
        public static System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.orderresponsepromoslist> ResponOfferDetails = new System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.orderresponsepromoslist>();
        public static System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.comparerespondedpharmacyofferdetails> CompareOfferDetails = new System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.comparerespondedpharmacyofferdetails>();
        public static System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.mrmedicineresponsesofferslist> ConfirmOfferDetails = new System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.mrmedicineresponsesofferslist>();
        public static string OffersNavFrom = "";
        public static string ResponseStatus = "";
        public static int medicinereqId = 0;
        public static string RNDoctorName = "";
        public static int RNDoctorID = 0;
        public static int RNRoleID = 0;
        public static string RNTitle = "";
        /// <summary>
        /// ScheduleID and ScheduleIDtemp, declared earlier, are separate ints.
        /// </summary>
        public static int ScheduleID = 0;
        public static System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.Schedulemedicinedata> SchedulemedListConstant = new System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.Schedulemedicinedata>();
        /// <summary>
        /// Holds rnthread rows and starts empty.
        /// </summary>
        public static System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.rnthread> RNPendingList = new System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.rnthread>();
        public static bool IsArchivSche = false;
        public static int UserAllergyID = 0;
        /// <summary>
        /// Places of practice and their days are held in two separate lists of different row types.
        /// </summary>
        public static System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.doctorplaceofpractice> DoctorPlaceOfPracticeList = new System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.doctorplaceofpractice>();
        public static System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.doctorplaceofpracticedays> DoctorPOPDaysOnlineList = new System.Collections.Generic.List<CynoRex.Services.DataBase.Tables.doctorplaceofpracticedays>();
        public static bool DocSearchResView = false;
        public static string IsfromConn = "";
        public static bool PharmaIschecked = false;
        public static string IsPendConList = "";
        public static bool IsPostNewReply = false;

        public static int MutualConnUserID = 0;
        /// <summary>
        /// The FAI ids for report, prescription, medicine and SOS medicine are separate ints beside
        /// FAIID. ISFAIList and FAIRPMPosition start false and 0.
        /// </summary>
        public static int FAIRepID = 0;
        public static int FAIPreID = 0;
        public static int FAIMedID = 0;
        public static int FAIMedSOSID = 0;
        public static int FAIID = 0;
        public static bool ISFAIList = false;
        public static int FAIRPMPosition = 0;
        /// <summary>
        /// Starts true, unlike Cb_shareRestrict and the other bools nearby.
        /// </summary>
        public static bool IsFromUserUp = true;
        public static bool Cb_shareRestrict = false;
        public static string IsfromSeekFeed = "";
        /// <summary>
        /// Like the other fields, it starts at its type's default and keeps any assigned value for
        /// the life of the process.
        /// </summary>
        public static bool IsFromOrdMultiFeed = false;
    }
}
