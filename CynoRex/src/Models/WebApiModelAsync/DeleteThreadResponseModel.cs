namespace CynoRex.Models.WebApiModelAsync
{
    /// <summary>
    /// Reply of the thread and post delete or exit calls; the plain result envelope under this name.
    /// </summary>
    public class DeleteThreadResponseModel : SuccessResult
    {
    }
}
