namespace CynoRex.Services.WebApi.WebApiInterfaces
{
    using System.Collections.Generic;
    using System.Threading.Tasks;

    using Newtonsoft.Json.Linq;

    using CynoRex.Models;
    using CynoRex.Models.WebApiModelAsync;
    using CynoRex.Services.DataBase.Tables;

    /// <summary>
    /// i doctor info API services.
    /// </summary>
    public interface IDoctorInfoApiServices
    {
        /// <summary>
        /// Each web call takes a JSON request body and the URL to post it to. This one maps the
        /// reply straight into myreports table rows.
        /// </summary>
        Task<List<myreports>> GetUserMyReportPhotosListDetailsFromAPI(JObject jobjuser, string posturl);
        /// <summary>
        /// Returns uploadprescription table rows built from the reply, ready to pass to
        /// InsertUploadPrescriptions.
        /// </summary>
        Task<List<uploadprescription>> GetUserMyPrescriptionsListDetailsFromAPI(JObject jobjuser, string posturl);
        /// <summary>
        /// Same request and return shapes as GetUserMyPrescriptionsListDetailsFromAPI. The endpoint
        /// is picked only by posturl, so the caller must pass the URL that matches this reply.
        /// </summary>
        Task<List<uploadprescription>> GetMyMultipulePrescriptionListDetailsFromAPI(JObject jobjuser, string posturl);
        /// <summary>
        /// Gets the search upload prescriptions result list details from API.
        /// </summary>
        /// <returns>The search upload prescriptions result list details from API.</returns>
        /// <param name="jobjuser">Jobjuser.</param>
        /// <param name="posturl">Posturl.</param>
        Task<List<UPrescriptionSearchResult>> GetSearchUploadPrescriptionsResultListDetailsFromAPI(JObject jobjuser, string posturl);
        /// <summary>
        /// Gets the user my prescriptions list details by user ID from API async.
        /// </summary>
        /// <returns>The user my prescriptions list details by user ID from API async.</returns>
        /// <param name="jobjuser">Jobjuser.</param>
        /// <param name="posturl">Posturl.</param>
        Task<GetMyMedicinesPrescriptionListModel> GetUserMyPrescriptionsListDetailsbyUserIDFromAPIAsync(JObject jobjuser, string posturl);
        /// <summary>
        /// Gets the usermymedicinewithprescription from API async.
        /// </summary>
        /// <returns>The usermymedicinewithprescription from API async.</returns>
        /// <param name="jobjuser">Jobjuser.</param>
        /// <param name="posturl">Posturl.</param>
        Task<RxandSosPrescforMed> GetUsermymedicinewithprescriptionFromAPIAsync(JObject jobjuser, string posturl);
        /// <summary>
        /// Gets the RxSOS with prescription from API.
        /// </summary>
        /// <returns>The RxSOS with prescription from API.</returns>
        /// <param name="JObjReports">J object reports.</param>
        /// <param name="URL">URL.</param>
        Task<List<myrxregularrxsos>> GetUsermyRxSOSwithprescriptionFromAPI(JObject JObjReports, string URL);
        /// <summary>
        /// Gets the get my rx regular from API.
        /// </summary>
        /// <returns>The get my rx regular from API.</returns>
        /// <param name="JObjReports">J object reports.</param>
        /// <param name="URL">URL.</param>
        Task<List<rxandsosfrommedicine>> GetGetMyRxRegularFromAPI(JObject JObjReports, string URL);
        /// <summary>
        /// Gets the my doctor list details.
        /// </summary>
        /// <returns>The my doctor list details.</returns>
        /// <param name="jobjuser">Jobjuser.</param>
        /// <param name="posturl">Posturl.</param>
        Task<GetMyDoctorsListDetailsModel> GetUserMyDoctorListDetailsfromapiAsync(JObject jobjuser, string posturl);

        /// <summary>
        /// Gets the user my reports list details from API async.
        /// </summary>
        /// <returns>The user my reports list details from API async.</returns>
        /// <param name="jobjuser">Jobjuser.</param>
        /// <param name="posturl">Posturl.</param>
        Task<MyReportsAsync> GetUserMyReportsListDetailsFromAPIAsync(JObject jobjuser, string posturl);
        /// <summary>
        /// Gets my past reports from API async.
        /// </summary>
        /// <returns>The my past reports from API async.</returns>
        /// <param name="JObjReports">J object reports.</param>
        /// <param name="URL">URL.</param>
        Task<MyReportsAsync> GetMyPastReportsFromAPIAsync(JObject JObjReports, string URL);

        /// <summary>
        /// Gets the object my rx regular rx sos list.
        /// </summary>
        /// <returns>The object my rx regular rx sos list.</returns>
        /// <param name="jobjuser">Jobjuser.</param>
        /// <param name="posturl">Posturl.</param>
        Task<GetMyMedicinesPrescriptionListModel> GetObjMyRxRegularRxSosList(JObject jobjuser, string posturl);
    }
}
