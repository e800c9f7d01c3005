namespace CynoRex.PCLUtils
{
    /// <summary>
    /// Medicine StatusID values that are left out of a pharmacy quote request.
    /// </summary>
    public enum StatusType
    {
        Delete = 3,
        Inactive = 6
    }
}
