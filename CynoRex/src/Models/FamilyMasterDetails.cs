/*
 * Lookup record for master data, with no behavior: each kind of master value (title, gender,
 * state, district, mandal, village, contact type, language, user type, address type, subscription
 * type, relation) appears as an id and name pair, beside a Url and a MasterType string. No code
 * here decides which pair is filled for a given record.
 */
namespace CynoRex.Models
{
    public class FamilyMasterDetails
    {

        public int TitleID { get; set; }
        public string TitleName { get; set; }
        public int GenderID { get; set; }
        public string GenderName { get; set; }

        public int StateID { get; set; }
        public string StateName { get; set; }

        public int DistrictID { get; set; }
        public string DistrictName { get; set; }

        public int MandalID { get; set; }
        public string MandalName { get; set; }
        public int VillageID { get; set; }
        public string VillageName { get; set; }
        public int ContactTypeID { get; set; }
        public string ContactTypeName { get; set; }
        public int LanguageTypeID { get; set; }
        public string LanguageTypeName { get; set; }
        public int UserTypeID { get; set; }
        public string UserTypeName { get; set; }
        public int AddressTypeID { get; set; }

        public string AddressTypeName { get; set; }
        public int SubscriptionTypeID { get; set; }
        public string SubscriptionTypeName { get; set; }
        public string Url { get; set; }
        public string MasterType { get; set; }


        public int RelationId { get; set; }
        public string RelationType { get; set; }

        /// <summary>
        /// Some Extra Columns
        /// </summary>
        public int UpdatedBy { get; set; }
        /// <summary>
        /// CreatedBy and UpdatedBy are plain ints with no default beyond 0.
        /// </summary>
        public int CreatedBy { get; set; }
    }
}
