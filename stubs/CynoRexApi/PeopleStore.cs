// Stands in for the app's backend web API: the state of the people area (connections between users,
// invitations, the SMS and notifications the server sends), the rule for adding an emergency contact
// (kept in the account area's table) and the rows the client reads about a person.
using System.Collections.Generic;
using System.Linq;

namespace CynoRexApi
{
    public partial class Store
    {
        public Table<Connection> Connections { get; } = new Table<Connection>();
        public Table<Invitee> Invitees { get; } = new Table<Invitee>();
        public Table<Sms> SmsSent { get; } = new Table<Sms>();
        public Table<Notification> Notifications { get; } = new Table<Notification>();

        /// <summary>The live (not removed, rejected or reported) connection between two users, either way round.</summary>
        public Connection ConnectionBetween(int a, int b)
        {
            return Connections.Find(c => c.IsLive && (c.UserId == a && c.ConnectedUserId == b || c.UserId == b && c.ConnectedUserId == a));
        }

        /// <summary>The users connected (status Connected) to userId.</summary>
        public List<int> ConnectedUsers(int userId)
        {
            return Connections.Where(c => c.StatusId == Connection.Connected && (c.UserId == userId || c.ConnectedUserId == userId))
                .Select(c => c.UserId == userId ? c.ConnectedUserId : c.UserId).ToList();
        }

        /// <summary>Keeps member as an emergency contact of user: "" when done, else why not.</summary>
        public string AddEmergencyContact(User user, User member, int relationId)
        {
            var contacts = EmergencyContacts.Where(e => e.UserId == user.Id);
            if (contacts.Any(e => e.ContactNumber == member.Phone)) return "Member Exists in Your Emergency Contact List";
            if (contacts.Count >= 5) return "Only Five Emergency Contacts Can Be Added";
            EmergencyContacts.Add(new EmergencyContact { UserId = user.Id, ContactName = member.FirstName + " " + member.LastName,
                ContactNumber = member.Phone, RelationID = relationId, CountryID = member.CountryID });
            return "";
        }

        /// <summary>What the client's person rows share: the other user's profile, texts "" rather than null.</summary>
        public Dictionary<string, object> Person(User user)
        {
            return new Dictionary<string, object>
            {
                ["FirstName"] = user.FirstName, ["LastName"] = user.LastName,
                ["TitleId"] = user.TitleId, ["TitleName"] = MasterName("objTitleMasterList", "TitleID", user.TitleId, "TitleName"),
                ["GenderId"] = user.Gender, ["GenderName"] = MasterName("objGenderInfoList", "GenderID", user.Gender, "GenderName"),
                ["ContactNumber"] = user.Phone, ["Age"] = user.Age, ["DOB"] = user.DateofBirth, ["EmailId"] = user.EmailID,
                ["Location"] = user.Location, ["CountryID"] = user.CountryID,
                ["CountryCode"] = MasterName("objCountryCodeList", "CountryID", user.CountryID, "CountryCodes"),
                ["PhotoPath"] = "", ["Thumbnailbytes"] = null, ["LargeImgBlobURL"] = "", ["LanguageType"] = "English", ["objThreadIdList"] = "",
            };
        }

        /// <summary>An ObjEmergencyContactDetail row for each emergency contact of userId.</summary>
        public List<object> EmergencyContactRows(int userId)
        {
            return EmergencyContacts.Where(e => e.UserId == userId).Select(e => (object)new
            {
                EmergencyContactId = e.Id, UserID = e.UserId, e.ContactName, e.RelationID, e.ContactNumber,
                RelationTypeName = MasterName("objRelationTypeList", "RelationID", e.RelationID, "RelatioName"),
                RelationName = MasterName("objRelationTypeList", "RelationID", e.RelationID, "RelatioName"),
                e.RefreshDateTime, e.CountryID, CountryCode = MasterName("objCountryCodeList", "CountryID", e.CountryID, "CountryCodes"),
            }).ToList();
        }
    }

    /// <summary>A connection request from UserId to ConnectedUserId, and what became of it.</summary>
    public class Connection : Row
    {
        public const int Connected = 1, Awaiting = 2, Blocked = 3, Spam = 4, Removed = 5, Unblocked = 6, Rejected = 7;

        public int UserId { get; set; }
        public int ConnectedUserId { get; set; }
        public int StatusId { get; set; } = Awaiting;
        public bool IsEmergency { get; set; }
        public string MessageString { get; set; } = "";
        public int ReminderCount { get; set; }
        public string CreatedDate { get; set; } = "";
        public string ConnectedDate { get; set; } = "";

        public bool IsLive => StatusId == Connected || StatusId == Awaiting || StatusId == Blocked;

        /// <summary>The status as the user viewer sees it: a request is awaited by its sender and pending for its receiver.</summary>
        public string StatusName(int viewer)
        {
            switch (StatusId)
            {
                case Connected: return "Connected";
                case Awaiting: return viewer == UserId ? "Awaiting Approval" : "Pending Approval";
                case Blocked: return "Blocked";
                case Spam: return "Reported Spam";
                case Removed: return "Removed";
                default: return "Rejected";
            }
        }
    }


    /// <summary>Someone not registered whom UserId invited from the phone's contacts.</summary>
    public class Invitee : Row
    {
        public int UserId { get; set; }
        public string FirstName { get; set; } = "";
        public string Phone { get; set; } = "";
        public int CountryID { get; set; }
    }

    /// <summary>An SMS the server sent to MobileNumber; an emergency message carries the position it was sent from.</summary>
    public class Sms : Row
    {
        public int FromUserId { get; set; }
        public string MobileNumber { get; set; } = "";
        public string Text { get; set; } = "";
        public string Latitude { get; set; } = "";
        public string Longitude { get; set; } = "";
    }

    /// <summary>A push notification the server sent to a user.</summary>
    public class Notification : Row
    {
        public int ToUserId { get; set; }
        public int FromUserId { get; set; }
        public string MessageType { get; set; } = "";
        public int ConnStatusId { get; set; }
        public string FromName { get; set; } = "";
    }
}
