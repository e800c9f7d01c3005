namespace CynoRex.Models.WebApiModelAsync
{
    /// <summary>
    /// Reply of the PIN, login-id and save calls; the plain result envelope under this name.
    /// </summary>
    public class ForgotPin : SuccessResult
    {
    }
}
