namespace CynoRex.Models.WebApiModelAsync
{
    /// <summary>
    /// One user a thread was forwarded to; stored in the forwardpostuserlist table.
    /// </summary>
    public class ObjThreadUserList
    {
        public int ThreadID { get; set; }
        public int PostID { get; set; }
        public int UserID { get; set; }
        public string UserName { get; set; }
        public string Owner { get; set; }
        public string MobileNumber { get; set; }
        public string UserImageFileName { get; set; }
        public int CountryID { get; set; }
        public string CountryCode { get; set; }
        public int RoleID { get; set; }
        public byte[] ThumbnailBytes { get; set; }
    }
}
