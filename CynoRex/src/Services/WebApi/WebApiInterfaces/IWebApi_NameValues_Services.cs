namespace CynoRex.Services.WebApi.WebApiInterfaces
{
    /// <summary>
    /// Name-value web API service that Core.Setup registers; nothing calls a member of it.
    /// </summary>
    public interface IWebApi_NameValues_Services
    {
    }
}
