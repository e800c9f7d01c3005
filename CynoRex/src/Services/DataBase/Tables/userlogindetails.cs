/*
 * Defines the sqlite-net table userlogindetails, keyed on HsUserID. Each row holds one set of
 * login details with flags, role and mobile number.
 */
namespace CynoRex.Services.DataBase.Tables
{
    using SQLite;

    public class userlogindetails
    {
        /// <summary>
        /// HsUserID is the key, while userid is an ordinary column, so two rows may share a userid.
        /// </summary>
        [PrimaryKey]
        public int HsUserID { get; set; }

        public int userid { get; set; }

        public string firstname { get; set; }

        public string username { get; set; }

        public string password { get; set; }

        /// <summary>
        /// rememberme is text, while IsLogout and isActive are bools stored as 0 or 1.
        /// </summary>
        public string rememberme { get; set; }

        public string uploadstatus { get; set; }

        public string status { get; set; }

        public bool IsLogout { get; set; }

        public int createdby { get; set; }

        public int updatedby { get; set; }

        public bool isActive { get; set; }

        public int roleid { get; set; }

        public string MobileNumber { get; set; }

        public string UserType { get; set; }
    }
}
