namespace CynoRex.Services.WebApi.WebApiInterfaces
{
    using System.Threading.Tasks;

    using Newtonsoft.Json.Linq;

    using CynoRex.Models;
    using CynoRex.Models.WebApiModelAsync;

    /// <summary>
    /// i medicine delivery API services.
    /// </summary>
    public interface IMedicineDeliveryApiServices
    {
        /// <summary>
        /// Gets the user medicine deliverybyUID from API async.
        /// </summary>
        /// <returns>The user medicine deliverybyUID from API async.</returns>
        /// <param name="joMasterObj">Jo master object.</param>
        /// <param name="Url">URL.</param>
        Task<MedicineDeliveryModel> GetUserMedicineDeliverybyUIDFromAPIAsync(JObject joMasterObj, string Url);
        /// <summary>
        /// Gets the user medicinefeed back from API async.
        /// </summary>
        /// <returns>The user medicinefeed back from API async.</returns>
        /// <param name="joMasterObj">Jo master object.</param>
        /// <param name="Url">URL.</param>
        Task<MedicinefeedBackModel> GetUserMedicinefeedBackFromAPIAsync(JObject joMasterObj, string Url);

        /// <summary>
        /// Gets the medicine order history list model.
        /// </summary>
        /// <returns>The medicine order history list model.</returns>
        /// <param name="jObjMed">J object value.</param>
        /// <param name="posturl">Posturl.</param>
        Task<MedicineOrderHistoryListModel> GetMedicineOrderHistoryListModel(JObject jObjMed, string posturl);
    }
}
