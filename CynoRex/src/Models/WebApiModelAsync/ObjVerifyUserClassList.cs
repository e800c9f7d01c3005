namespace CynoRex.Models.WebApiModelAsync
{
    /// <summary>
    /// Elements of FromContactsVerifyObjModel; no member of ObjVerifyUserClassList is read.
    /// </summary>
    public class ObjVerifyUserClassList
    {
    }

    /// <summary>One number of the phone's contacts checked by MyDoctors/VerifyDoctorFromContacts: IsHsuser "Yes" for a registered user, of UserType.</summary>
    public class ObjDoctorVerifyList
    {
        public string MobileNumber { get; set; }
        public string IsHsuser { get; set; }
        public string UserType { get; set; }
    }
}
