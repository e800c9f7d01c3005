/*
 * Carries a success flag, success and error message strings, and a list of ObjThreadUserList
 * entries.
 */
using System.Collections.Generic;

namespace CynoRex.Models.WebApiModelAsync
{
    public class ThreadForwardUsersListAsync
    {
        public bool IsSuccessful { get; set; }
        public string SuccessMessage { get; set; }
        public string ErrorMessage { get; set; }
        public List<ObjThreadUserList> objThreadUserList { get; set; }
    }
}
