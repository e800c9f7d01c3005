namespace CynoRex.Services.WebApi.WebApiInterfaces
{
    /// <summary>
    /// Thread calls to the web API; ThreadApiServices carries no members.
    /// </summary>
    public interface IThreadApiServices
    {
    }
}
