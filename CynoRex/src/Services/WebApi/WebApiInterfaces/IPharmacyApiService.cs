using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using CynoRex.Models;
using CynoRex.Models.WebApiModelAsync;

namespace CynoRex.Services.WebApi.WebApiInterfaces
{
    /// <summary>
    /// Web calls for pharmacies, favourites and request history. The endpoint always comes from the
    /// caller.
    /// </summary>
    public interface IPharmacyApiService
    {
        /// <summary>
        /// Gets the MyPharmacy.
        /// </summary>
        /// <returns>The MyPharmacy List.</returns>
        /// <param name="jObjPharmacy">J object value.</param>
        /// <param name="posturl">Posturl.</param>
        Task<PharmacyModel> GetMyPharmacyListFromApi(JObject jObjPharmacy, string posturl);

        /// <summary>
        /// Gets the RespondedPharmacies List.
        /// </summary>
        /// <returns>The RespondedPharmacies List.</returns>
        /// <param name="jObjMed">J object value.</param>
        /// <param name="posturl">Posturl.</param>
        Task<PharmacyResponsesDetailsModel> GetRespondedPharmaciesListFromApi(JObject jObjMed, string posturl);
        /// <summary>
        /// Gets MyFavorities List.
        /// </summary>
        /// <returns>MyFavorities List.</returns>
        /// <param name="jObjMed">J object value.</param>
        /// <param name="posturl">Posturl.</param>
        Task<FavouritesModel> GetMyFavoritiesListFromApi(JObject jObjMed, string posturl);
        /// <summary>
        /// Gets MyReqHisPharmacies List.
        /// </summary>
        /// <returns>The MyReqHisPharmacies List.</returns>
        /// <param name="jObjMed">J object value.</param>
        /// <param name="posturl">Posturl.</param>
        Task<PharmacyMedicineReqHis> GetMyReqHisPharmListFromApi(JObject jObjMed, string posturl);

        /// <summary>
        /// Gets the pharmacies list api async.
        /// </summary>
        /// <returns>The pharmacies list api async.</returns>
        /// <param name="JObjPharmacies">J object pharmacies.</param>
        /// <param name="URL">URL.</param>
        Task<PharmacyModel> GetPharmaciesListAPIAsync(JObject JObjPharmacies, string URL);
        /// <summary>
        /// Gets the MyorderId.
        /// </summary>
        /// <returns>The MyorderId.</returns>
        /// <param name="Objectvalue">Objectvalue.</param>
        /// <param name="URL">URL.</param>
        Task<int> GetMyOrderIdFromApi(JObject Objectvalue, string URL);
    }
}
