/*
 * Defines the sqlite-net table userfamilymembers, keyed on familymembersid, with one row per
 * family member of a userid. Lookup values such as relation, user type, address type, state,
 * district, subdivision, village, subscription, gender and title are each copied in as an id plus
 * a name. No foreign keys are declared, so these ids and names are not checked against any other
 * table.
 */
namespace CynoRex.Services.DataBase.Tables
{
    using SQLite;

    public class userfamilymembers
    {
        /// <summary>
        /// The key is supplied by the caller, and inserting an existing familymembersid fails.
        /// </summary>
        [PrimaryKey]
        public int familymembersid { get; set; }

        [MaxLength(20)]
        public int userid { get; set; }

        public int relationid { get; set; }

        public string relationname { get; set; }

        public string familymembername { get; set; }

        /// <summary>
        /// familyuserid is separate from userid, so each row links two user ids.
        /// </summary>
        public int familyuserid { get; set; }

        public int usertypeid { get; set; }

        public string usertypename { get; set; }

        /// <summary>
        /// emergencycontacttype is text here but a bool in userfriendslist.
        /// </summary>
        public string emergencycontacttype { get; set; }

        public string familymemberemailid { get; set; }

        public string familymembercontactnumber { get; set; }

        /// <summary>
        /// The three status columns are free text.
        /// </summary>
        public string uploadstatus { get; set; }

        public string status { get; set; }

        public string deletestatus { get; set; }

        /// <summary>
        /// The thumbnail is held as a string, not as a blob.
        /// </summary>
        public string thumbnail { get; set; }

        public string refreshdatetime { get; set; }

        public string Address { get; set; }

        /// <summary>
        /// AddressTypeID has the same int type as addresstypemaster.addresstypeid, but no link is
        /// declared, and its name is stored separately in AddressTypeName.
        /// </summary>
        public int AddressTypeID { get; set; }

        public int StateID { get; set; }

        public string StateName { get; set; }

        public int DistrictID { get; set; }

        public string DistrictName { get; set; }

        public int SubDivisionID { get; set; }

        public string SubDivisonName { get; set; }

        public int VillageID { get; set; }

        public string VillageName { get; set; }

        public int SubscriptionTypeID { get; set; }

        public string SubscriptionTypeName { get; set; }

        public string AddressTypeName { get; set; }

        /// <summary>
        /// Age is stored as a plain integer, not worked out from a date.
        /// </summary>
        public int Age { get; set; }

        public int GenderID { get; set; }

        public string GenderName { get; set; }

        public int TitleID { get; set; }

        public string TitleName { get; set; }

        public string username { get; set; }

        public string PlaceID { get; set; }

        public string Location { get; set; }
    }
}
