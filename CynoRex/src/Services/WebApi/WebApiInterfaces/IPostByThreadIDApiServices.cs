/*
 * Declares one asynchronous contract that takes a JSON object and a URL string and produces a list
 * of post table rows.
 */
namespace CynoRex.Services.WebApi.WebApiInterfaces
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using CynoRex.Services.DataBase.Tables;
    using Newtonsoft.Json.Linq;

    public interface IPostByThreadIDApiServices
    {
        Task<List<post>> GetMyPostByThreadID(JObject JObjThreads, string PostURL);
    }
}
