using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using CynoRex.Models;
using CynoRex.Models.WebApiModelAsync;

namespace CynoRex.Services.WebApi.WebApiInterfaces
{
    /// <summary>
    /// Web calls for medicine schedules. Every member posts a JObject to a caller-given URL.
    /// </summary>
    public interface IMyScheduleMedicineApiServices
    {
        /// <summary>
        /// Gets the MyScheduleMedicine.
        /// </summary>
        /// <returns>The MyScheduleMedicine List.</returns>
        /// <param name="jObjMed">J object value.</param>
        /// <param name="posturl">Posturl.</param>
        Task<SchedulesModel> GetMySchedulemedicineListFromApi(JObject jObjMed, string posturl);

        /// <summary>
        /// Gets the get save details async from API.
        /// </summary>
        /// <returns>The get save details async from API.</returns>
        /// <param name="jobjuser">Jobjuser.</param>
        /// <param name="posturl">Posturl.</param>
        Task<ForgotPin> GetSaveDetailsAsyncFromAPI(JObject jobjuser, string posturl);
        /// <summary>
        /// Gets the MyScheduleMedicine.
        /// </summary>
        /// <returns>The MyScheduleMedicine List.</returns>
        /// <param name="jObjMed">J object value.</param>
        /// <param name="posturl">Posturl.</param>
        Task<SchedulesModel> GetMySchedulemedicineDetailsListFromApi(JObject jObjMed, string posturl);
        /// <summary>
        /// Gets the MyScheduleMedicine.
        /// </summary>
        /// <returns>The MyScheduleMedicine List.</returns>
        /// <param name="jObjMed">J object value.</param>
        /// <param name="posturl">Posturl.</param>
        Task<SchedulesModel> GetSchedulesListFromApi(JObject jObjMed, string posturl);
    }
}
