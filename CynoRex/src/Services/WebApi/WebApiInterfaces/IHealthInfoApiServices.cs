namespace CynoRex.Services.WebApi.WebApiInterfaces
{
    using System.Threading.Tasks;

    using Newtonsoft.Json.Linq;

    using CynoRex.Models;
    using CynoRex.Models.WebApiModelAsync;
    using CynoRex.Services.DataBase.Tables;

    /// <summary>
    /// i health info API services.
    /// </summary>
    public interface IHealthInfoApiServices
    {
        /// <summary>
        /// Gets the health profile info async from API.
        /// </summary>
        /// <returns>The health profile info async from API.</returns>
        /// <param name="jobjuser">Jobjuser.</param>
        /// <param name="posturl">Posturl.</param>
        Task<UserPersonalDetailsList> GetHealthProfileInfoAsyncFromAPI(JObject jobjuser, string posturl);

        /// <summary>
        /// Savs the BM iinfo acync.
        /// </summary>
        /// <returns>The BM iinfo acync.</returns>
        /// <param name="jobjuser">Jobjuser.</param>
        /// <param name="posturl">Posturl.</param>
        Task<SuccessResult> SaveBMIInfoAcync(JObject jobjuser, string posturl);

        /// <summary>
        /// Savs the allergies info acync.
        /// </summary>
        /// <returns>The allergies info acync.</returns>
        /// <param name="jobjuser">Jobjuser.</param>
        /// <param name="posturl">Posturl.</param>
        Task<SuccessResult> SaveAllergiesInfoAcync(JObject jobjuser, string posturl);

        /// <summary>
        /// Saves the BP info async.
        /// </summary>
        /// <returns>The BP info async.</returns>
        /// <param name="jobjuser">Jobjuser.</param>
        /// <param name="posturl">Posturl.</param>
        Task<SuccessResult> SaveBPInfoAsync(JObject jobjuser, string posturl);

        /// <summary>
        /// Saves the diabetics info async.
        /// </summary>
        /// <returns>The diabetics info async.</returns>
        /// <param name="jobjuser">Jobjuser.</param>
        /// <param name="posturl">Posturl.</param>
        Task<SuccessResult> SaveDiabeticsInfoAsync(JObject jobjuser, string posturl);

        /// <summary>
        /// Saves the cholesterol info async.
        /// </summary>
        /// <returns>The cholesterol info async.</returns>
        /// <param name="jobjuser">Jobjuser.</param>
        /// <param name="posturl">Posturl.</param>
        Task<SuccessResult> SaveCholesterolInfoAsync(JObject jobjuser, string posturl);

        /// <summary>
        /// Saves the habits info async.
        /// </summary>
        /// <returns>The habits info async.</returns>
        /// <param name="jobjuser">Jobjuser.</param>
        /// <param name="posturl">Posturl.</param>
        Task<SuccessResult> SaveHabitsInfoAsync(JObject jobjuser, string posturl);

        /// <summary>
        /// Gets the health profile history.
        /// </summary>
        /// <returns>The health profile history.</returns>
        /// <param name="jobjuser">Jobjuser.</param>
        /// <param name="posturl">Posturl.</param>
        Task<UserPersonalDetailsList> GetHealthProfileHistoryAsync(JObject jobjuser, string posturl);

   
    }
}
