/*
 * Holds login account records. LoginDetails wraps a success flag, object-typed messages and a list
 * of ObjLoginDetail rows, each joining user ids, role, contact details and account state.
 */
using System.Collections.Generic;

namespace CynoRex.Models.WebApiModelAsync
{
    public class ObjLoginDetail
    {
        public int HsUserID { get; set; }
        public int UserID { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string EmailId { get; set; }
        public int RoleID { get; set; }
        public string UserType { get; set; }
        public string MobileNumber { get; set; }
        public int CreatedBy { get; set; }
        public string rememberme { get; set; }
        public string status { get; set; }
        public int UpdatedBy { get; set; }
        public object IN_UserName { get; set; }
        public object IN_Password { get; set; }
        /// <summary>
        /// isActive defaults to false, so a row built without setting it reads as inactive.
        /// </summary>
        public bool isActive { get; set; }
    }

    public class LoginDetails
    {
        public bool IsSuccessful { get; set; }
        public object SuccessMessage { get; set; }
        public object ErrorMessage { get; set; }
        public IList<ObjLoginDetail> objLoginDetails { get; set; }

    }
}
