namespace CynoRex.Models.WebApiModelAsync
{
    /// <summary>
    /// Elements of FromContactsVerifyObjModel; no member of them is read.
    /// </summary>
    public class ObjVerifyUserClassList
    {
    }

    public class ObjDoctorVerifyList
    {
    }
}
