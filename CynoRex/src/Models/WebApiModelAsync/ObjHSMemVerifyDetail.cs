/*
 * Holds a user's name, user type, mobile number, int role id and a refresh time string.
 */
namespace CynoRex.Models.WebApiModelAsync
{
   public class ObjHSMemVerifyDetail
    {
        public string UserName { get; set; }
        public string UserType { get; set; }
        public string MobileNumber { get; set; }
        public int RoleID { get; set; }
        public string RefreshDateTime { get; set; }
    }
}
