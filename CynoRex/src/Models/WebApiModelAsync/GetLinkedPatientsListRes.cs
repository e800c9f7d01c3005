/*
 * Plain data holders for connection records between users, plus the envelope classes that carry
 * them. The classes have only auto-properties and no logic, so any validation, status mapping or
 * date parsing happens in the code that fills or reads them. GetConnectionsDetailListModel wraps a
 * success flag, two message fields and several lists, each typed with one of the row classes here.
 * A list that is never assigned stays null, so readers need a null check before enumerating.
 */
using System.Collections.Generic;


namespace CynoRex.Models.WebApiModelAsync
{
    /// <summary>
    /// Envelope with the same success flag and message pair as GetConnectionsDetailListModel, but
    /// it carries verification lists instead of connection lists.
    /// </summary>
    public class FromContactsVerifyObjModel
    {
        public bool IsSuccessful { get; set; }
        /// <summary>
        /// Both messages are typed object, so whatever value is assigned is kept as is; callers
        /// must cast it or call ToString before showing it.
        /// </summary>
        public object SuccessMessage { get; set; }
        public object ErrorMessage { get; set; }
        /// <summary>
        /// The property has the same name as its element type, which C# allows. It is a List while
        /// the next member is an IList, so List-only methods such as AddRange work here but need a
        /// cast on the other.
        /// </summary>
        public List<ObjVerifyUserClassList> ObjVerifyUserClassList { get; set; }
        public IList<ObjDoctorVerifyList> objDoctorVerifyList { get; set; }
    }

    /// <summary>
    /// One connection row between UserId and ConnectedUserId. ConnectionStatusId and
    /// ConnectionStatusName sit side by side, and nothing here keeps the two consistent.
    /// </summary>
    public class ObjConnectionsList
    {
        public int ConnectionId { get; set; }
        public string Sender { get; set; }
        public int UserId { get; set; }
        public int ConnectedUserId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string ConnectionStatusName { get; set; }
        public int ConnectionStatusId { get; set; }
        public int TitleId { get; set; }
        public string TitleName { get; set; }
        public int GenderId { get; set; }
        public string GenderName { get; set; }
        public string ContactNumber { get; set; }
        public int Age { get; set; }
        /// <summary>
        /// DOB and the other date fields are strings and are not parsed or checked here. Sorting
        /// them as strings orders the text, not the time, unless every value uses one fixed-width
        /// format.
        /// </summary>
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
        /// <summary>
        /// The thumbnail is raw bytes here, while PhotoPath and LargeImgBlobURL are strings; the
        /// array stays null when no image is set.
        /// </summary>
        public byte[] Thumbnailbytes { get; set; }
        /// <summary>
        /// This is a single string, not a collection.
        /// </summary>
        public string objThreadIdList { get; set; }
        public string ConnectedDate { get; set; }
        public int ReminderCount { get; set; }
        public string CountryCode { get; set; }
        public int CountryID { get; set; }
        public bool IsDeleted { get; set; }
        public int MutualConnectedUserID { get; set; }
    }

    /// <summary>
    /// Pending request rows carry nearly the same fields as ObjConnectionsList but lack IsDeleted
    /// and MutualConnectedUserID. The types share no base class, so copying between them is done
    /// field by field.
    /// </summary>
    public class ObjPendingRequestConnectionsList
    {
        public int ConnectionId { get; set; }
        public int UserId { get; set; }
        public int ConnectedUserId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string ConnectionStatusName { get; set; }
        public int ConnectionStatusId { get; set; }
        public int TitleId { get; set; }
        public string TitleName { get; set; }
        public int GenderId { get; set; }
        public string GenderName { get; set; }
        public string ContactNumber { get; set; }
        public int Age { get; set; }
        public string DOB { get; set; }
        public string EmailId { get; set; }
        public string PhotoPath { get; set; }
        public byte[] Thumbnailbytes { get; set; }
        public string CreatedDate { get; set; }
        public string LastupDatedDate { get; set; }
        public string RefreshDateTime { get; set; }
        public string Location { get; set; }
        public int CreatedBy { get; set; }
        public int UpdatedBy { get; set; }
        public string LanguageType { get; set; }
        public string LargeImgBlobURL { get; set; }
        public string Sender { get; set; }
        public string objThreadIdList { get; set; }
        public string ConnectedDate { get; set; }
        public int ReminderCount { get; set; }
        public string CountryCode { get; set; }
        public int CountryID { get; set; }
    }

    /// <summary>
    /// Same field set as ObjConnectionsList except IsDeleted. A change to one of these row shapes
    /// has to be repeated in the others by hand.
    /// </summary>
    public class ObjMutualFriendsList
    {
        public int ConnectionId { get; set; }
        public string Sender { get; set; }
        public int UserId { get; set; }
        public int ConnectedUserId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string ConnectionStatusName { get; set; }
        public int ConnectionStatusId { get; set; }
        public int TitleId { get; set; }
        public string TitleName { get; set; }
        public int GenderId { get; set; }
        public string GenderName { get; set; }
        public string ContactNumber { get; set; }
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
        public byte[] Thumbnailbytes { get; set; }
        public string objThreadIdList { get; set; }
        public string ConnectedDate { get; set; }
        public int ReminderCount { get; set; }
        public string CountryCode { get; set; }
        public int CountryID { get; set; }
        public int MutualConnectedUserID { get; set; }
    }

    public class ObjUserDetailsByIdList
    {
        public int UserId { get; set; }
        public int ConnectedUserID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string EmailId { get; set; }
        public string ContactNumber { get; set; }
        /// <summary>
        /// LanguageType is object here but string in the connection row classes, so moving it
        /// between them needs a cast or ToString.
        /// </summary>
        public object LanguageType { get; set; }
        public string CountryCode { get; set; }
        public int CountryID { get; set; }
    }

    /// <summary>
    /// Small row that marks a connection as deleted. Name-based mapping must use the member names
    /// exactly as declared, ConnectionStausName included.
    /// </summary>
    public class ObjDeletePatientList
    {
        public int ConnectionId { get; set; }
        public bool IsDeleted { get; set; }
        public int ConnectionStatusID { get; set; }
        public string ConnectionStausName { get; set; }
    }

    public class ObjPendiConDeletedList
    {
        public int ConnectionId { get; set; }
        public int UserId { get; set; }
        public int ConnectedUserId { get; set; }
        public string ConnectionStatusName { get; set; }
        public int ConnectionStatusId { get; set; }
    }

    public class GetConnectionsDetailListModel
    {
        public bool IsSuccessful { get; set; }
        public object SuccessMessage { get; set; }
        public object ErrorMessage { get; set; }
        public List<ObjConnectionsList> objConnectionsList { get; set; }
        public List<ObjPendingRequestConnectionsList> objPendingRequestConnectionsList { get; set; }
        public List<ObjMutualFriendsList> objMutualFriendsList { get; set; }
        public List<ObjUserDetailsByIdList> objUserDetailsByIdList { get; set; }
        /// <summary>
        /// The elements are plain object, so each item must be cast or inspected at run time before
        /// use.
        /// </summary>
        public List<object> objDNDBlock { get; set; }
        public IList<ObjDeletePatientList> objDeletePatientList { get; set; }
        /// <summary>
        /// The property has the same name as its element type and is capitalized unlike the sibling
        /// lists, so case-sensitive name matching sees it differently.
        /// </summary>
        public IList<ObjPendiConDeletedList> ObjPendiConDeletedList { get; set; }
    }
}
