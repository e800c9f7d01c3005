/*
 * Declares an empty IThreadApiServices implementation with no members and no behaviour of its own.
 */
using CynoRex.Services.WebApi.WebApiInterfaces;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Net.Http;
using Mvx = MvvmCross.Platform.Mvx;
namespace CynoRex.Services.WebApi.WebApiServices
{
    public class ThreadApiServices : IThreadApiServices
    {
    }
}
