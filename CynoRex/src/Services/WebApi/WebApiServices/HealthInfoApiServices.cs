/*
 * Sends health-profile requests and health readings to a web API and turns the replies into model
 * objects. Every method takes the same path: the caller's JObject is written as UTF-8 JSON and
 * posted to the URL the caller supplies. When the status code is in the 2xx range, the whole body
 * is read as text and deserialized with Json.NET, into UserPersonalDetailsList for reads or
 * SuccessResult for saves. Any other status gives null, so callers must check the result before
 * use. The methods share no state and each builds its own HttpClient, so no call depends on an
 * earlier one or on call order.
 */
using System;
using System.Net.Http;
using CynoRex.Services.WebApi.WebApiInterfaces;
using CynoRex.Models;
using System.Threading.Tasks;
using CynoRex.Models.WebApiModelAsync;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.IO;

namespace CynoRex.Services.WebApi.WebApiServices
{
    public class HealthInfoApiServices : IHealthInfoApiServices
    {
        /// <summary>
        /// Posts the request and returns the parsed profile list. The URL is used exactly as given,
        /// so the caller picks the endpoint. No exception is caught in this class, so a failure to
        /// send, read or parse reaches the caller through the returned task.
        /// </summary>
        public async Task<UserPersonalDetailsList> GetHealthProfileInfoAsyncFromAPI(JObject jobjuser, string posturl)
        {
            HttpClient httpClient = new System.Net.Http.HttpClient();
            // JObject.ToString writes indented JSON, which carries the same data as compact JSON.
            // The content type is set to application/json with UTF-8 encoding.
            HttpContent httpContent = new StringContent(jobjuser.ToString(), System.Text.Encoding.UTF8, "application/json");
            HttpResponseMessage response = await httpClient.PostAsync(posturl, httpContent);
            // IsSuccessStatusCode is true only for codes 200 through 299. A 404 or a 500, for
            // example, skips reading the body and falls through to return null.
            if (response.IsSuccessStatusCode)
            {
                // The stream and reader are disposed when the block ends, whether deserialization
                // returns or throws.
                using (var strem = await response.Content.ReadAsStreamAsync())
                using (var reader = new StreamReader(strem))
                {
                    var res = await reader.ReadToEndAsync();
                    // DeserializeObjectAsync runs Json.NET's parsing as a task. JSON properties
                    // that UserPersonalDetailsList lacks are ignored, and members missing from the
                    // JSON keep their defaults. Malformed JSON throws.
                    return await JsonConvert.DeserializeObjectAsync<UserPersonalDetailsList>(res.ToString());
                }
            }
            // A null here means only that the status was outside 2xx. A 2xx reply whose body is
            // the JSON literal null also yields null, so null alone does not show which case
            // occurred.
            return null;
        }

       /// <summary>
       /// Static copy of the same post, check and deserialize steps, usable without an instance of
       /// the class.
       /// </summary>
       public static async Task<UserPersonalDetailsList> GetHealthProfileInfoAsyncAPI(JObject jobjuser, string posturl)
        {
            HttpClient httpClient = new System.Net.Http.HttpClient();
            HttpContent httpContent = new StringContent(jobjuser.ToString(), System.Text.Encoding.UTF8, "application/json");
            HttpResponseMessage response = await httpClient.PostAsync(posturl, httpContent);
            if (response.IsSuccessStatusCode)
            {
                using (var strem = await response.Content.ReadAsStreamAsync())
                using (var reader = new StreamReader(strem))
                {
                    var res = await reader.ReadToEndAsync();
                    return await JsonConvert.DeserializeObjectAsync<UserPersonalDetailsList>(res.ToString());
                }
            }
            return null;
        }

        /// <summary>
        /// Another static copy with identical steps and the same null result for a non-2xx status.
        /// </summary>
        public static async Task<UserPersonalDetailsList> GetHealthProfileInfoAsyncStatic(JObject jobjuser, string posturl)
        {
            HttpClient httpClient = new System.Net.Http.HttpClient();
            HttpContent httpContent = new StringContent(jobjuser.ToString(), System.Text.Encoding.UTF8, "application/json");
            HttpResponseMessage response = await httpClient.PostAsync(posturl, httpContent);
            if (response.IsSuccessStatusCode)
            {
                using (var strem = await response.Content.ReadAsStreamAsync())
                using (var reader = new StreamReader(strem))
                {
                    var res = await reader.ReadToEndAsync();
                    return await JsonConvert.DeserializeObjectAsync<UserPersonalDetailsList>(res.ToString());
                }
            }
            return null;
        }

       /// <summary>
       /// Static variant again. Like the others, it sends only the JObject as the body and adds no
       /// headers beyond the content type.
       /// </summary>
       public static async Task<UserPersonalDetailsList> GetHealthProfileInfoAPIAs(JObject jobjuser, string posturl)
        {
            HttpClient httpClient = new System.Net.Http.HttpClient();
            HttpContent httpContent = new StringContent(jobjuser.ToString(), System.Text.Encoding.UTF8, "application/json");
            HttpResponseMessage response = await httpClient.PostAsync(posturl, httpContent);
            if (response.IsSuccessStatusCode)
            {
                using (var strem = await response.Content.ReadAsStreamAsync())
                using (var reader = new StreamReader(strem))
                {
                    var res = await reader.ReadToEndAsync();
                    return await JsonConvert.DeserializeObjectAsync<UserPersonalDetailsList>(res.ToString());
                }
            }
            return null;
        }

        /// <summary>
        /// Saves a BMI record with the same request path, but reads the reply as a SuccessResult.
        /// The caller judges the save from that object's contents; null means the HTTP status
        /// itself was not 2xx.
        /// </summary>
        public async Task<SuccessResult> SaveBMIInfoAcync(JObject jobjuser, string posturl)
        {
            HttpClient httpClient = new System.Net.Http.HttpClient();
            HttpContent httpContent = new StringContent(jobjuser.ToString(), System.Text.Encoding.UTF8, "application/json");
            HttpResponseMessage response = await httpClient.PostAsync(posturl, httpContent);
            if (response.IsSuccessStatusCode)
            {
                using (var strem = await response.Content.ReadAsStreamAsync())
                using (var reader = new StreamReader(strem))
                {
                    var res = await reader.ReadToEndAsync();
                    // The body is parsed as SuccessResult, so its fields must match that model's
                    // member names to be filled.
                    return await JsonConvert.DeserializeObjectAsync<SuccessResult>(res.ToString());
                }
            }
            return null;
        }

        /// <summary>
        /// Saves allergy data. The request, the status check and the null-on-failure behaviour are
        /// the same as in SaveBMIInfoAcync.
        /// </summary>
        public async Task<SuccessResult> SaveAllergiesInfoAcync(JObject jobjuser, string posturl)
        {
            HttpClient httpClient = new System.Net.Http.HttpClient();
            HttpContent httpContent = new StringContent(jobjuser.ToString(), System.Text.Encoding.UTF8, "application/json");
            HttpResponseMessage response = await httpClient.PostAsync(posturl, httpContent);
            if (response.IsSuccessStatusCode)
            {
                using (var strem = await response.Content.ReadAsStreamAsync())
                using (var reader = new StreamReader(strem))
                {
                    var res = await reader.ReadToEndAsync();
                    return await JsonConvert.DeserializeObjectAsync<SuccessResult>(res.ToString());
                }
            }
            return null;
        }

        /// <summary>
        /// Saves blood-pressure data by the same post-and-parse path. Which record is saved depends
        /// only on posturl and the JObject contents.
        /// </summary>
        public async Task<SuccessResult> SaveBPInfoAsync(JObject jobjuser, string posturl)
        {
            HttpClient httpClient = new System.Net.Http.HttpClient();
            HttpContent httpContent = new StringContent(jobjuser.ToString(), System.Text.Encoding.UTF8, "application/json");
            HttpResponseMessage response = await httpClient.PostAsync(posturl, httpContent);
            if (response.IsSuccessStatusCode)
            {
                using (var strem = await response.Content.ReadAsStreamAsync())
                using (var reader = new StreamReader(strem))
                {
                    var res = await reader.ReadToEndAsync();
                    return await JsonConvert.DeserializeObjectAsync<SuccessResult>(res.ToString());
                }
            }
            return null;
        }

        /// <summary>
        /// Saves diabetes data with the same steps; a non-2xx reply gives null.
        /// </summary>
        public async Task<SuccessResult> SaveDiabeticsInfoAsync(JObject jobjuser, string posturl)
        {
            HttpClient httpClient = new System.Net.Http.HttpClient();
            HttpContent httpContent = new StringContent(jobjuser.ToString(), System.Text.Encoding.UTF8, "application/json");
            HttpResponseMessage response = await httpClient.PostAsync(posturl, httpContent);
            if (response.IsSuccessStatusCode)
            {
                using (var strem = await response.Content.ReadAsStreamAsync())
                using (var reader = new StreamReader(strem))
                {
                    var res = await reader.ReadToEndAsync();
                    return await JsonConvert.DeserializeObjectAsync<SuccessResult>(res.ToString());
                }
            }
            return null;
        }

        /// <summary>
        /// Saves cholesterol data with the same steps and result handling.
        /// </summary>
        public async Task<SuccessResult> SaveCholesterolInfoAsync(JObject jobjuser, string posturl)
        {
            HttpClient httpClient = new System.Net.Http.HttpClient();
            HttpContent httpContent = new StringContent(jobjuser.ToString(), System.Text.Encoding.UTF8, "application/json");
            HttpResponseMessage response = await httpClient.PostAsync(posturl, httpContent);
            if (response.IsSuccessStatusCode)
            {
                using (var strem = await response.Content.ReadAsStreamAsync())
                using (var reader = new StreamReader(strem))
                {
                    var res = await reader.ReadToEndAsync();
                    return await JsonConvert.DeserializeObjectAsync<SuccessResult>(res.ToString());
                }
            }
            return null;
        }

        /// <summary>
        /// Saves habit data. It is identical in flow to the other save methods, with SuccessResult
        /// as the reply model.
        /// </summary>
        public async Task<SuccessResult> SaveHabitsInfoAsync(JObject jobjuser, string posturl)
        {
            HttpClient httpClient = new System.Net.Http.HttpClient();
            HttpContent httpContent = new StringContent(jobjuser.ToString(), System.Text.Encoding.UTF8, "application/json");
            HttpResponseMessage response = await httpClient.PostAsync(posturl, httpContent);
            if (response.IsSuccessStatusCode)
            {
                using (var strem = await response.Content.ReadAsStreamAsync())
                using (var reader = new StreamReader(strem))
                {
                    var res = await reader.ReadToEndAsync();
                    return await JsonConvert.DeserializeObjectAsync<SuccessResult>(res.ToString());
                }
            }
            return null;
        }

        /// <summary>
        /// Reads the profile history into the same UserPersonalDetailsList type used for the
        /// current profile, so callers tell the two apart only by the endpoint they call.
        /// </summary>
        public async Task<UserPersonalDetailsList> GetHealthProfileHistoryAsync(JObject jobjuser, string posturl)
        {
            HttpClient httpClient = new System.Net.Http.HttpClient();
            HttpContent httpContent = new StringContent(jobjuser.ToString(), System.Text.Encoding.UTF8, "application/json");
            HttpResponseMessage response = await httpClient.PostAsync(posturl, httpContent);
            if (response.IsSuccessStatusCode)
            {
                using (var strem = await response.Content.ReadAsStreamAsync())
                using (var reader = new StreamReader(strem))
                {
                    var res = await reader.ReadToEndAsync();
                    return await JsonConvert.DeserializeObjectAsync<UserPersonalDetailsList>(res.ToString());
                }
            }
            return null;
        }
    }
}
