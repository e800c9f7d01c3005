/*
 * Empty implementation, so IWebApi_NameValues_Services resolves when Core.Setup registers it.
 */
using CynoRex.Services.WebApi.WebApiInterfaces;

namespace CynoRex.Services.WebApi.WebApiServices
{
    public class WebApi_NameValues_Services : IWebApi_NameValues_Services
    {
    }
}
