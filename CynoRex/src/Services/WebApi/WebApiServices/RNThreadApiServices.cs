/*
 * Sends JSON request bodies to caller-supplied URLs for thread lists, thread posts, forwarded
 * users, thread deletion, new-thread saves, contact checks and replies, and maps each reply onto a
 * model with Json.NET. Every method follows the same steps. It serializes the JObject, POSTs it
 * with a new HttpClient, and reads and deserializes the body only when the status code is a
 * success. The methods differ in what a failed status gives back. The two thread-list methods and
 * GetFromContactsVerifyObjModel return a new empty model, SaveNewThread_Post_ForwardDetails
 * returns an empty string, and the rest return null. No state is shared between calls.
 */
using CynoRex.Models;
using CynoRex.Models.WebApiModelAsync;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.WebApi.WebApiInterfaces;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Mvx = MvvmCross.Platform.Mvx;

namespace CynoRex.Services.WebApi.WebApiServices
{
    public class RNThreadApiServices : IRNThreadApiServices
    {
        /// <summary>
        /// On a success status the deserialized model replaces the empty one. On any other status
        /// the caller gets the empty model rather than null. Request failures and malformed JSON
        /// are not caught and reach the caller.
        /// </summary>
        public async Task<RNThreadDetailsListModel> GetRNThreadListDetailsFromAPIAsync(JObject jobjuser, string posturl)
        {
            RNThreadDetailsListModel objRNThreadDetailsListModel = new RNThreadDetailsListModel();
            HttpClient httpClient = new HttpClient();
            HttpContent httpContent = new StringContent(jobjuser.ToString(), Encoding.UTF8, "application/json");

            HttpResponseMessage httpResponseMessage = await httpClient.PostAsync(posturl, httpContent);
            if (httpResponseMessage.IsSuccessStatusCode)
            {
                using (Stream stream = await httpResponseMessage.Content.ReadAsStreamAsync())
                using (StreamReader reader = new StreamReader(stream))
                {
                    string unicodeString = await reader.ReadToEndAsync();
                    // Deserialization runs as a separately started task whose result is awaited. A
                    // body that is the JSON literal null gives null here, not the empty model.
                    objRNThreadDetailsListModel = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<RNThreadDetailsListModel>(unicodeString));
                    return objRNThreadDetailsListModel;
                }
            }
            return objRNThreadDetailsListModel;
        }

        /// <summary>
        /// Same steps and results as GetRNThreadListDetailsFromAPIAsync, but static, so no instance
        /// is needed to call it.
        /// </summary>
        public static async Task<RNThreadDetailsListModel> GetRNThreadListInAcFromAPIAsync(JObject jobjuser, string posturl)
        {
            RNThreadDetailsListModel objRNThreadDetailsListModel = new RNThreadDetailsListModel();
            HttpClient httpClient = new HttpClient();
            HttpContent httpContent = new StringContent(jobjuser.ToString(), Encoding.UTF8, "application/json");

            HttpResponseMessage httpResponseMessage = await httpClient.PostAsync(posturl, httpContent);
            if (httpResponseMessage.IsSuccessStatusCode)
            {              
                using (Stream stream = await httpResponseMessage.Content.ReadAsStreamAsync())
                using (StreamReader reader = new StreamReader(stream))
                {
                    var unicodeString = await reader.ReadToEndAsync();
                    objRNThreadDetailsListModel = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<RNThreadDetailsListModel>(unicodeString));
                    return objRNThreadDetailsListModel;
                }
            }
            return objRNThreadDetailsListModel;
        }

        /// <summary>
        /// Returns null on a failed status instead of an empty model, so callers must check for
        /// null. JSON and network exceptions are not caught.
        /// </summary>
        public async Task<RNThreadPostDetailsListModel> GetRNThreadPostListDetailsFromAPIAsync(JObject jobjuser, string posturl)
        {
            #region IF NULL IS RETURNING

            HttpClient httpClient = new HttpClient();
            HttpContent httpContent = new StringContent(jobjuser.ToString(), Encoding.UTF8, "application/json");

            HttpResponseMessage httpResponseMessage = await httpClient.PostAsync(posturl, httpContent);
            if (httpResponseMessage.IsSuccessStatusCode)
            {
                using (Stream stream = await httpResponseMessage.Content.ReadAsStreamAsync())
                using (StreamReader reader = new StreamReader(stream))
                {
                    string unicodeString = await reader.ReadToEndAsync();

                    return await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<RNThreadPostDetailsListModel>(unicodeString));
                }
            }
            return null;
            #endregion
        }

        /// <summary>
        /// Like the post-list method, this returns null when the status is not a success. Parsing
        /// runs as a started task and its result is awaited.
        /// </summary>
        public async Task<ThreadForwardUsersListAsync> GetRNThreadForwardedUsersListAPIAsync(JObject jobjuser, string posturl)
        {
            HttpClient httpClient = new HttpClient();
            HttpContent httpContent = new StringContent(jobjuser.ToString(), Encoding.UTF8, "application/json");

            HttpResponseMessage httpResponseMessage = await httpClient.PostAsync(posturl, httpContent);
            if (httpResponseMessage.IsSuccessStatusCode)
            {
                using (Stream stream = await httpResponseMessage.Content.ReadAsStreamAsync())
                using (StreamReader reader = new StreamReader(stream))
                {
                    string unicodeString = await reader.ReadToEndAsync();
                    return await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<ThreadForwardUsersListAsync>(unicodeString));
                }
            }
            return null;
        }

        /// <summary>
        /// This version returns null on a failed status. The TodayThreadApiServices method of the
        /// same name returns an empty DeleteThreadResponseModel instead, so callers that switch
        /// between them must handle both results.
        /// </summary>
        public async Task<DeleteThreadResponseModel> DeleteThreadResponseModelAPIAsync(JObject jobjuser, string posturl)
        {
            HttpClient httpClient = new HttpClient();
            HttpContent httpContent = new StringContent(jobjuser.ToString(), Encoding.UTF8, "application/json");

            HttpResponseMessage httpResponseMessage = await httpClient.PostAsync(posturl, httpContent);
            if (httpResponseMessage.IsSuccessStatusCode)
            {
                using (Stream stream = await httpResponseMessage.Content.ReadAsStreamAsync())
                using (StreamReader reader = new StreamReader(stream))
                {
                    string unicodeString = await reader.ReadToEndAsync();
                    return await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<DeleteThreadResponseModel>(unicodeString));
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the reply body as JSON text rather than a model. The same string result carries
        /// success data, the empty failure value or exception text.
        /// </summary>
        public static async Task<string> SaveNewThread_Post_ForwardDetails(JObject MasterObjValue, string PostURL)
        {
            // Stays empty when the status is not a success, so an empty string marks a failed
            // request.
            string Result = "";
            try
            {
                HttpClient httpClient = new HttpClient();
                HttpContent httpContent = new StringContent(MasterObjValue.ToString(), Encoding.UTF8, "application/json");

                // Only a body sent with a success status is returned as a result.
                HttpResponseMessage httpResponseMessage = await httpClient.PostAsync(PostURL, httpContent); // API Call with Header (Async)
                if (httpResponseMessage.IsSuccessStatusCode)
                {
                    var contentString = await httpResponseMessage.Content.ReadAsStringAsync();
                    var ContentData = JsonConvert.DeserializeObject(contentString);    // Content Data catch with header
                    // A body of null gives an empty string.
                    Result = Convert.ToString(ContentData);
                }

            }
            catch (JsonException ex)
            {
                Result = ex.ToString();
            }
            return Result;
        }

        /// <summary>
        /// Returns a new empty model when the status fails or the JSON is malformed, so the result
        /// is non-null in those cases. A body that is the JSON literal null still gives null.
        /// </summary>
        public static async Task<FromContactsVerifyObjModel> GetFromContactsVerifyObjModel(JObject MasterObjValue, string PostURL)
        {
            FromContactsVerifyObjModel Result = new FromContactsVerifyObjModel();
            try
            {
                HttpClient httpClient = new HttpClient();
                HttpContent httpContent = new StringContent(MasterObjValue.ToString(), Encoding.UTF8, "application/json");

                HttpResponseMessage httpResponseMessage = await httpClient.PostAsync(PostURL, httpContent);
                if (httpResponseMessage.IsSuccessStatusCode)
                {
                    using (Stream stream = await httpResponseMessage.Content.ReadAsStreamAsync())
                    using (StreamReader reader = new StreamReader(stream))
                    {
                        string unicodeString = await reader.ReadToEndAsync();
                        Result = await JsonConvert.DeserializeObjectAsync<FromContactsVerifyObjModel>(unicodeString);
                        return Result;
                    }
                }
            }
            catch (JsonException)
            {
                 Result = new FromContactsVerifyObjModel();
            }
            return Result;
        }

        /// <summary>
        /// Static, and returns null on a failed status. Its steps match
        /// GetRNPostDetailsByThreadIDAsync, except that parsing runs through Task.Factory.StartNew.
        /// </summary>
        public static async Task<ThreadPostModel> GetThreadReplyDetails(JObject jobjuser, string posturl)
        {
            HttpClient httpClient = new HttpClient();
            HttpContent httpContent = new StringContent(jobjuser.ToString(), Encoding.UTF8, "application/json");

            HttpResponseMessage httpResponseMessage = await httpClient.PostAsync(posturl, httpContent);
            if (httpResponseMessage.IsSuccessStatusCode)
            {
                using (Stream stream = await httpResponseMessage.Content.ReadAsStreamAsync())
                using (StreamReader reader = new StreamReader(stream))
                {
                    string unicodeString = await reader.ReadToEndAsync();
                    return await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<ThreadPostModel>(unicodeString));
                }
            }
            return null;
        }
    }
}
