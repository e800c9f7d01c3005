/*
 * Sends JSON bodies to caller-supplied URLs for today's threads, their posts, thread and post
 * deletion, and saving a today-thread post, and deserializes each reply with Json.NET. Each method
 * builds an empty response model first and replaces it only when the status code is a success. As
 * a result, callers get an empty model rather than null on a failed status. No method catches
 * exceptions, so network errors and malformed JSON reach the caller. Calls share no state, and
 * each one creates its own HttpClient.
 */
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Mvx = MvvmCross.Platform.Mvx;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using CynoRex.Models.WebApiModelAsync;
using CynoRex.Services.WebApi.WebApiInterfaces;
using System.IO;

namespace CynoRex.Services.WebApi.WebApiServices
{
    public class TodayThreadApiServices : ITodayThreadApiServices    
    {
        #region ITODAY

        /// <summary>
        /// Result: the deserialized list on a success status, otherwise a new empty
        /// TodayThreadDetailsListModel.
        /// </summary>
        public async Task<TodayThreadDetailsListModel> GetTodayThreadListDetailsFromAPIAsync(JObject jobjuser, string posturl)
        {
            TodayThreadDetailsListModel objTodayThreadDetailsListModel = new TodayThreadDetailsListModel();
            HttpClient httpClient = new HttpClient();
            HttpContent httpContent = new StringContent(jobjuser.ToString(), Encoding.UTF8, "application/json");

            HttpResponseMessage httpResponseMessage = await httpClient.PostAsync(posturl, httpContent);
            if (httpResponseMessage.IsSuccessStatusCode)
            {
                using (Stream stream = await httpResponseMessage.Content.ReadAsStreamAsync())
                using (StreamReader reader = new StreamReader(stream))
                {
                    string unicodeString = await reader.ReadToEndAsync();
                    // The awaited Json.NET call returns the parsed model. A body that is the JSON
                    // literal null replaces the empty default with null, so the non-null result
                    // holds only for failed statuses.
                    objTodayThreadDetailsListModel = await JsonConvert.DeserializeObjectAsync<TodayThreadDetailsListModel>(unicodeString);
                    return objTodayThreadDetailsListModel;
                }
            }
            return objTodayThreadDetailsListModel;
        }

        /// <summary>
        /// Same steps as the thread-list method. A failed status gives an empty
        /// TodayThreadPostDetailsListModel instead of null.
        /// </summary>
        public async Task<TodayThreadPostDetailsListModel> GetTodayThreadPostListDetailsFromAPIAsync(JObject jobjuser, string posturl)
        {
            TodayThreadPostDetailsListModel objTodayThreadPostDetailsListModel = new TodayThreadPostDetailsListModel();
            HttpClient httpClient = new HttpClient();
            HttpContent httpContent = new StringContent(jobjuser.ToString(), Encoding.UTF8, "application/json");

            HttpResponseMessage httpResponseMessage = await httpClient.PostAsync(posturl, httpContent);
            if (httpResponseMessage.IsSuccessStatusCode)
            {
                using (Stream stream = await httpResponseMessage.Content.ReadAsStreamAsync())
                using (StreamReader reader = new StreamReader(stream))
                {
                    string unicodeString = await reader.ReadToEndAsync();
                    objTodayThreadPostDetailsListModel = await JsonConvert.DeserializeObjectAsync<TodayThreadPostDetailsListModel>(unicodeString);
                    return objTodayThreadPostDetailsListModel;
                }
            }
            return objTodayThreadPostDetailsListModel;
        }

        /// <summary>
        /// This version returns an empty DeleteThreadResponseModel on a failed status. The
        /// RNThreadApiServices method of the same name returns null in that case.
        /// </summary>
        public async Task<DeleteThreadResponseModel> DeleteThreadResponseModelAPIAsync(JObject jobjuser, string posturl)
        {
            DeleteThreadResponseModel objDeleteThreadResponseModel = new DeleteThreadResponseModel();
            HttpClient httpClient = new HttpClient();
            HttpContent httpContent = new StringContent(jobjuser.ToString(), Encoding.UTF8, "application/json");

            HttpResponseMessage httpResponseMessage = await httpClient.PostAsync(posturl, httpContent);
            if (httpResponseMessage.IsSuccessStatusCode)
            {
                using (Stream stream = await httpResponseMessage.Content.ReadAsStreamAsync())
                using (StreamReader reader = new StreamReader(stream))
                {
                    string unicodeString = await reader.ReadToEndAsync();
                    objDeleteThreadResponseModel = await JsonConvert.DeserializeObjectAsync<DeleteThreadResponseModel>(unicodeString);
                    return objDeleteThreadResponseModel;
                }
            }
            return objDeleteThreadResponseModel;
        }

        /// <summary>
        /// Static, and reuses DeleteThreadResponseModel for the post-deletion reply. The steps and
        /// the empty-model fallback are the same as in the thread deletion method above.
        /// </summary>
        public static async Task<DeleteThreadResponseModel> DeletePostResponseModelAPIAsync(JObject jobjuser, string posturl)
        {
            DeleteThreadResponseModel objDeleteThreadResponseModel = new DeleteThreadResponseModel();
            HttpClient httpClient = new HttpClient();
            HttpContent httpContent = new StringContent(jobjuser.ToString(), Encoding.UTF8, "application/json");

            HttpResponseMessage httpResponseMessage = await httpClient.PostAsync(posturl, httpContent);
            if (httpResponseMessage.IsSuccessStatusCode)
            {
                using (Stream stream = await httpResponseMessage.Content.ReadAsStreamAsync())
                using (StreamReader reader = new StreamReader(stream))
                {
                    string unicodeString = await reader.ReadToEndAsync();
                    objDeleteThreadResponseModel = await JsonConvert.DeserializeObjectAsync<DeleteThreadResponseModel>(unicodeString);
                    return objDeleteThreadResponseModel;
                }
            }
            return objDeleteThreadResponseModel;
        }

        /// <summary>
        /// Static. Unlike the other methods here, it parses through Task.Factory.StartNew instead
        /// of DeserializeObjectAsync, but the result and the empty-model fallback are the same.
        /// </summary>
        public static async Task<SaveTodayThreadPostResponseAsyncModel> SaveTodayThreadPostResponseAsync(JObject jobjuser, string posturl)
        {
            SaveTodayThreadPostResponseAsyncModel objSaveTodayThreadPostResponseAsyncModel = new SaveTodayThreadPostResponseAsyncModel();
            HttpClient httpClient = new HttpClient();
            HttpContent httpContent = new StringContent(jobjuser.ToString(), Encoding.UTF8, "application/json");

            HttpResponseMessage httpResponseMessage = await httpClient.PostAsync(posturl, httpContent);
            if (httpResponseMessage.IsSuccessStatusCode)
            {
                using (Stream stream = await httpResponseMessage.Content.ReadAsStreamAsync())
                using (StreamReader reader = new StreamReader(stream))
                {
                    string unicodeString = await reader.ReadToEndAsync();
                    objSaveTodayThreadPostResponseAsyncModel = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<SaveTodayThreadPostResponseAsyncModel>(unicodeString));
                    return objSaveTodayThreadPostResponseAsyncModel;
                }
            }
            return objSaveTodayThreadPostResponseAsyncModel;
        }
        #endregion
    }
}
