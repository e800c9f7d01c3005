namespace CynoRex.Services.WebApi.WebApiInterfaces
{
    using System.Threading.Tasks;

    using Newtonsoft.Json.Linq;

    using CynoRex.Models; using CynoRex.Models.WebApiModelAsync;

    /// <summary>
    /// i Today thread API services.
    /// </summary>
    public interface ITodayThreadApiServices
    {
        /// <summary>
        /// Gets the today thread list details from API async.
        /// </summary>
        /// <returns>The today thread list details from API async.</returns>
        /// <param name="jobjuser">Jobjuser.</param>
        /// <param name="posturl">Posturl.</param>
        Task<TodayThreadDetailsListModel> GetTodayThreadListDetailsFromAPIAsync(JObject jobjuser, string posturl);

        /// <summary>
        /// Gets the today thread post list details from API async.
        /// </summary>
        /// <returns>The today thread post list details from API async.</returns>
        /// <param name="jobjuser">Jobjuser.</param>
        /// <param name="posturl">Posturl.</param>
        Task<TodayThreadPostDetailsListModel> GetTodayThreadPostListDetailsFromAPIAsync(JObject jobjuser, string posturl);

        /// <summary>
        /// Same signature as the delete in IRNThreadApiServices. The caller picks the endpoint, so
        /// a wrong URL deletes from the other thread kind's service.
        /// </summary>
        Task<DeleteThreadResponseModel> DeleteThreadResponseModelAPIAsync(JObject jobjuser, string posturl);
    }
}
