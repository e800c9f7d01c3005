namespace CynoRex.Services.WebApi.WebApiInterfaces
{
    using System.Threading.Tasks;

    using Newtonsoft.Json.Linq;

    using CynoRex.Models;

    using CynoRex.Models.WebApiModelAsync;

    /// <summary>
    /// i hs masters API services.
    /// </summary>
    public interface IJalriVikApiServices
    {
        /// <summary>
        /// Gets the hospitalmastersfrom API.
        /// </summary>
        /// <returns>The hospitalmastersfrom API.</returns>
        /// <param name="jobjuser">Jobjuser.</param>
        /// <param name="posturl">Posturl.</param>
        Task<GetHospitalNamesList> GetHospitalmastersFromAPI(JObject jobjuser, string posturl);

        /// <summary>
        /// Gets the master details from SignUPBBAsync.
        /// </summary>
        /// <returns>The master details fromSignUPB async.</returns>
        /// <param name="jobjuser">Jobjuser.</param>
        /// <param name="posturl">Posturl.</param>
        Task<AllMastersModel> GetAllMastersFromAPISignUPAsync(JObject jobjuser, string posturl);

        /// <summary>
        /// Gets all mastersfrom asyncapi.
        /// </summary>
        /// <returns>The all mastersfrom asyncapi.</returns>
        /// <param name="jobjuser">Jobjuser.</param>
        /// <param name="posturl">Posturl.</param>
        Task<AllMastersModel> GetAllMastersFromAsyncAPI(JObject jobjuser, string posturl);
    }
}
