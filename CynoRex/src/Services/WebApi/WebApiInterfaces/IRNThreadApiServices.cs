namespace CynoRex.Services.WebApi.WebApiInterfaces
{
    using System.Threading.Tasks;

    using Newtonsoft.Json.Linq;

    using CynoRex.Models.WebApiModelAsync;

    /// <summary>
    /// i RN thread API services.
    /// </summary>
    public interface IRNThreadApiServices
    {
        /// <summary>
        /// Gets my RN thread list details from API async.
        /// </summary>
        /// <returns>My RN thread list details from API async.</returns>
        /// <param name="jobjuser">Jobjuser.</param>
        /// <param name="posturl">Posturl.</param>
        Task<RNThreadDetailsListModel> GetRNThreadListDetailsFromAPIAsync(JObject jobjuser, string posturl);

        /// <summary>
        /// Gets my RN thread post list details from API async.
        /// </summary>
        /// <returns> My RN thread post list details from API async.</returns>
        /// <param name="jobjuser">Jobjuser.</param>
        /// <param name="posturl">Posturl.</param>
        Task<RNThreadPostDetailsListModel> GetRNThreadPostListDetailsFromAPIAsync(JObject jobjuser, string posturl);

        /// <summary>
        /// Lists the users a thread was forwarded to. Request body and endpoint both come from the
        /// caller.
        /// </summary>
        Task<ThreadForwardUsersListAsync> GetRNThreadForwardedUsersListAPIAsync(JObject jobjuser, string posturl);
        /// <summary>
        /// Shares its name and signature with
        /// ITodayThreadApiServices.DeleteThreadResponseModelAPIAsync. Which thread kind gets
        /// deleted depends on the posturl given.
        /// </summary>
        Task<DeleteThreadResponseModel> DeleteThreadResponseModelAPIAsync(JObject jobjuser, string posturl);
    }
}
