/*
 * Fetches lookup data (masters, hospital names, doctor communication types) from a web API and
 * posts combined saves. Most methods post the caller's JObject as UTF-8 JSON to the given URL and
 * deserialize a 2xx body with Json.NET; otherwise they give null. Here reading and parsing sit
 * inside a try block, so a failure there also gives null, while a failure of the post itself still
 * reaches the caller. SaveAll instead returns a default SuccessResult in those cases.
 * GetCommtypefromApi walks the reply by hand, catches every failure including the post, and
 * returns whatever list it has built. No state is shared between calls.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using CynoRex.Models.WebApiModelAsync;
using CynoRex.Services.WebApi.WebApiInterfaces;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.IO;
using CynoRex.Models;

namespace CynoRex.Services.WebApi.WebApiServices
{
    public class JalriVikApiServices : IJalriVikApiServices
    {
        /// <summary>
        /// Returns the parsed masters model, or null for a non-2xx status or a body that cannot be
        /// read or parsed.
        /// </summary>
        public async Task<AllMastersModel> GetAllMastersFromAPISignUPAsync(JObject jobjuser, string posturl)
        {
            HttpClient httpClient = new System.Net.Http.HttpClient();
            HttpContent httpContent = new StringContent(jobjuser.ToString(), System.Text.Encoding.UTF8, "application/json");
            // The post is awaited before the try, so a send failure such as an unreachable host
            // throws to the caller instead of producing null.
            HttpResponseMessage response = await httpClient.PostAsync(posturl, httpContent);
            try
            {
                if (response.IsSuccessStatusCode)
                {
                    using (var strem = await response.Content.ReadAsStreamAsync())
                    using (var reader = new StreamReader(strem))
                    {
                        var res = await reader.ReadToEndAsync();
                        // An exception from reading or deserializing goes to the catch below, and
                        // the method then reaches the final return null.
                        return await JsonConvert.DeserializeObjectAsync<AllMastersModel>(res);
                    }
                }
            }
            catch (Exception ex)
            {
                var str = ex.Message.ToString();
            }

            // Reached both for a non-2xx status and after a caught exception, so null alone does
            // not tell the caller which one happened.
            return null;
        }

        /// <summary>
        /// Static form of the masters fetch. The request, the 2xx check and the catch-then-null
        /// handling match GetAllMastersFromAPISignUPAsync.
        /// </summary>
        public static async Task<AllMastersModel> GetAllMastersAsync(JObject jobjuser, string posturl)
        {
            HttpClient httpClient = new System.Net.Http.HttpClient();
            HttpContent httpContent = new StringContent(jobjuser.ToString(), System.Text.Encoding.UTF8, "application/json");
            HttpResponseMessage response = await httpClient.PostAsync(posturl, httpContent);
            try
            {
                if (response.IsSuccessStatusCode)
                {
                    using (var strem = await response.Content.ReadAsStreamAsync())
                    using (var reader = new StreamReader(strem))
                    {
                        var res = await reader.ReadToEndAsync();
                        return await JsonConvert.DeserializeObjectAsync<AllMastersModel>(res);
                    }
                }
            }
            catch (Exception ex)
            {
                var str = ex.Message.ToString();
            }

            return null;
        }


      /// <summary>
      /// Another static masters fetch with the same steps. Choosing among these variants changes
      /// only whether an instance is needed, not the request or the result.
      /// </summary>
      public static  async Task<AllMastersModel> GetAllMastersAPISignUPAsync(JObject jobjuser, string posturl)
        {
            HttpClient httpClient = new System.Net.Http.HttpClient();
            HttpContent httpContent = new StringContent(jobjuser.ToString(), System.Text.Encoding.UTF8, "application/json");
            HttpResponseMessage response = await httpClient.PostAsync(posturl, httpContent);
            try
            {
                if (response.IsSuccessStatusCode)
                {
                    using (var strem = await response.Content.ReadAsStreamAsync())
                    using (var reader = new StreamReader(strem))
                    {
                        var res = await reader.ReadToEndAsync();
                        return await JsonConvert.DeserializeObjectAsync<AllMastersModel>(res);
                    }
                }
            }
            catch (Exception ex)
            {
                var str = ex.Message.ToString();
            }

            return null;
        }

        /// <summary>
        /// Instance form of the masters fetch, following the same steps: post, check the status,
        /// read, deserialize, or return null.
        /// </summary>
        public async Task<AllMastersModel> GetAllMastersFromAsyncAPI(JObject jobjuser, string posturl)
        {
            HttpClient httpClient = new System.Net.Http.HttpClient();
            HttpContent httpContent = new StringContent(jobjuser.ToString(), System.Text.Encoding.UTF8, "application/json");
            HttpResponseMessage response = await httpClient.PostAsync(posturl, httpContent);
            try
            {
                if (response.IsSuccessStatusCode)
                {
                    using (var strem = await response.Content.ReadAsStreamAsync())
                    using (var reader = new StreamReader(strem))
                    {
                        var res = await reader.ReadToEndAsync();
                        return await JsonConvert.DeserializeObjectAsync<AllMastersModel>(res);
                    }
                }
            }
            catch (Exception ex)
            {
                var str = ex.Message.ToString();
            }
            return null;
        }


      /// <summary>
      /// Static variant. The only request data is jobjuser, so any fields the endpoint needs must
      /// already be in that object or in the URL.
      /// </summary>
      public static async  Task<AllMastersModel> GetAllMastersFromAPIAsyncS(JObject jobjuser, string posturl)
        {
            HttpClient httpClient = new System.Net.Http.HttpClient();
            HttpContent httpContent = new StringContent(jobjuser.ToString(), System.Text.Encoding.UTF8, "application/json");
            HttpResponseMessage response = await httpClient.PostAsync(posturl, httpContent);
            try
            {
                if (response.IsSuccessStatusCode)
                {
                    using (var strem = await response.Content.ReadAsStreamAsync())
                    using (var reader = new StreamReader(strem))
                    {
                        var res = await reader.ReadToEndAsync();
                        return await JsonConvert.DeserializeObjectAsync<AllMastersModel>(res);
                    }
                }
            }
            catch (Exception ex)
            {
                var str = ex.Message.ToString();
            }
            return null;
        }

      /// <summary>
      /// Static variant. Each call creates its own client with default settings, so the request
      /// uses HttpClient's default timeout and no custom headers.
      /// </summary>
      public static async  Task<AllMastersModel> GetAllMastersFromAPIStAsync(JObject jobjuser, string posturl)
        {
            HttpClient httpClient = new System.Net.Http.HttpClient();
            HttpContent httpContent = new StringContent(jobjuser.ToString(), System.Text.Encoding.UTF8, "application/json");
            HttpResponseMessage response = await httpClient.PostAsync(posturl, httpContent);
            try
            {
                if (response.IsSuccessStatusCode)
                {
                    using (var strem = await response.Content.ReadAsStreamAsync())
                    using (var reader = new StreamReader(strem))
                    {
                        var res = await reader.ReadToEndAsync();
                        return await JsonConvert.DeserializeObjectAsync<AllMastersModel>(res);
                    }
                }
            }
            catch (Exception ex)
            {
                var str = ex.Message.ToString();
            }
            return null;
        }


        /// <summary>
        /// Static variant. A 2xx reply whose body is the JSON literal null deserializes to null, so
        /// null can come back even on success.
        /// </summary>
        public static async Task<AllMastersModel> GetAllMastersFromAPIAsync(JObject jobjuser, string posturl)
        {
            HttpClient httpClient = new System.Net.Http.HttpClient();
            HttpContent httpContent = new StringContent(jobjuser.ToString(), System.Text.Encoding.UTF8, "application/json");
            HttpResponseMessage response = await httpClient.PostAsync(posturl, httpContent);
            try
            {
                if (response.IsSuccessStatusCode)
                {
                    using (var strem = await response.Content.ReadAsStreamAsync())
                    using (var reader = new StreamReader(strem))
                    {
                        var res = await reader.ReadToEndAsync();
                        return await JsonConvert.DeserializeObjectAsync<AllMastersModel>(res);
                    }
                }
            }
            catch (Exception ex)
            {
                var str = ex.Message.ToString();
            }
            return null;
        }

        /// <summary>
        /// Static variant. The whole body is buffered into one string before parsing, so memory use
        /// grows with the size of the masters reply.
        /// </summary>
        public static async Task<AllMastersModel> GetAllMastersAPIAsync(JObject jobjuser, string posturl)
        {
            HttpClient httpClient = new System.Net.Http.HttpClient();
            HttpContent httpContent = new StringContent(jobjuser.ToString(), System.Text.Encoding.UTF8, "application/json");
            HttpResponseMessage response = await httpClient.PostAsync(posturl, httpContent);
            try
            {
                if (response.IsSuccessStatusCode)
                {
                    using (var strem = await response.Content.ReadAsStreamAsync())
                    using (var reader = new StreamReader(strem))
                    {
                        var res = await reader.ReadToEndAsync();
                        return await JsonConvert.DeserializeObjectAsync<AllMastersModel>(res);
                    }
                }
            }
            catch (Exception ex)
            {
                var str = ex.Message.ToString();
            }
            return null;
        }

        /// <summary>
        /// Static variant with the same steps and the same null results as the other masters
        /// fetches.
        /// </summary>
        public static async Task<AllMastersModel> GetAllMastersAsyncStatic(JObject jobjuser, string posturl)
        {
            HttpClient httpClient = new System.Net.Http.HttpClient();
            HttpContent httpContent = new StringContent(jobjuser.ToString(), System.Text.Encoding.UTF8, "application/json");
            HttpResponseMessage response = await httpClient.PostAsync(posturl, httpContent);
            try
            {
                if (response.IsSuccessStatusCode)
                {
                    using (var strem = await response.Content.ReadAsStreamAsync())
                    using (var reader = new StreamReader(strem))
                    {
                        var res = await reader.ReadToEndAsync();
                        return await JsonConvert.DeserializeObjectAsync<AllMastersModel>(res);
                    }
                }
            }
            catch (Exception ex)
            {
                var str = ex.Message.ToString();
            }
            return null;
        }

        /// <summary>
        /// Static variant, identical in flow to GetAllMastersAsync.
        /// </summary>
        public static async Task<AllMastersModel> GetAllMastersAsyncAPI(JObject jobjuser, string posturl)
        {
            HttpClient httpClient = new System.Net.Http.HttpClient();
            HttpContent httpContent = new StringContent(jobjuser.ToString(), System.Text.Encoding.UTF8, "application/json");
            HttpResponseMessage response = await httpClient.PostAsync(posturl, httpContent);
            try
            {
                if (response.IsSuccessStatusCode)
                {
                    using (var strem = await response.Content.ReadAsStreamAsync())
                    using (var reader = new StreamReader(strem))
                    {
                        var res = await reader.ReadToEndAsync();
                        return await JsonConvert.DeserializeObjectAsync<AllMastersModel>(res);
                    }
                }
            }
            catch (Exception ex)
            {
                var str = ex.Message.ToString();
            }
            return null;
        }

        /// <summary>
        /// Fetches hospital names using the masters pattern, deserializing into
        /// GetHospitalNamesList. A non-2xx status and a caught read or parse failure both give
        /// null.
        /// </summary>
        public async Task<GetHospitalNamesList> GetHospitalmastersFromAPI(JObject jobjuser, string posturl)
        {
            HttpClient httpClient = new System.Net.Http.HttpClient();
            HttpContent httpContent = new StringContent(jobjuser.ToString(), System.Text.Encoding.UTF8, "application/json");
            HttpResponseMessage response = await httpClient.PostAsync(posturl, httpContent);
            try
            {
                if (response.IsSuccessStatusCode)
                {
                    using (var strem = await response.Content.ReadAsStreamAsync())
                    using (var reader = new StreamReader(strem))
                    {
                        var res = await reader.ReadToEndAsync();
                        return await JsonConvert.DeserializeObjectAsync<GetHospitalNamesList>(res);
                    }
                }
            }
            catch (Exception ex)
            {
                var str = ex.Message.ToString();
            }
            return null;
        }

        /// <summary>
        /// Posts a combined save and returns the server's SuccessResult.
        /// </summary>
        public static async Task<SuccessResult> SaveAll(JObject MasterObjValue, String PostURL)
        {
            // Starting from a new SuccessResult means a non-2xx status or a caught read or parse
            // failure returns this default object rather than null. Callers must inspect its
            // fields to tell failure from success.
            SuccessResult objResponceResult = new SuccessResult();
            HttpClient httpClient = new System.Net.Http.HttpClient();
            HttpContent httpContent = new StringContent(MasterObjValue.ToString(), System.Text.Encoding.UTF8, "application/json");
            // The post precedes the try here as well, so a send failure propagates to the caller.
            HttpResponseMessage response = await httpClient.PostAsync(PostURL, httpContent);
            try
            {
                if (response.IsSuccessStatusCode)
                {
                    using (var strem = await response.Content.ReadAsStreamAsync())
                    using (var reader = new StreamReader(strem))
                    {
                        var res = await reader.ReadToEndAsync();
                        // A 2xx body holding the JSON literal null sets the result to null. This
                        // is the only way this method returns null.
                        objResponceResult = await JsonConvert.DeserializeObjectAsync<SuccessResult>(res.ToString());
                        return objResponceResult;
                    }
                }
            }
            catch (Exception ex)
            {
                var str = ex.Message.ToString();
            }
            return objResponceResult;
        }

        /// <summary>
        /// Builds the list of doctor communication types by reading the reply as loose JSON instead
        /// of binding it to a model type.
        /// </summary>
        public  static async Task<List<ObjDoctorCommunicationDetailsList>> GetCommtypefromApi(JObject jobjuser, string posturl)
        {
          
            // Created up front, so every exit returns a list: it is empty when the reply is
            // unsuccessful or unreadable.
            List<ObjDoctorCommunicationDetailsList> objcommtype = new List<ObjDoctorCommunicationDetailsList>();
            try
            {

                // Here the post sits inside the outer try, so send failures are caught too and
                // give the empty list.
                HttpClient httpClient = new System.Net.Http.HttpClient();
                HttpContent httpContent = new StringContent(jobjuser.ToString(), System.Text.Encoding.UTF8, "application/json");
                // The post is awaited, so the calling thread is not blocked while the reply
                // arrives.
                HttpResponseMessage response = await httpClient.PostAsync(posturl, httpContent);
                // The status code is not checked; the body is read whatever the status and judged
                // by its IsSuccessful field instead. DeserializeObject without a type yields a
                // JToken. An object body comes back as JSON text, and a body that is a JSON string
                // wrapping an object comes back as that inner text, so both shapes reach
                // JObject.Parse.
                var dataReceived = JsonConvert.DeserializeObject(await response.Content.ReadAsStringAsync()).ToString();

                try
                {
                    JObject jObj = JObject.Parse(dataReceived);
                    // The lookup is case-sensitive. If IsSuccessful is missing, GetValue returns
                    // null, ToString throws, and the inner catch leaves the list as it is.
                    var status = jObj.GetValue("IsSuccessful").ToString();
                    // A JSON boolean true prints as "True" and matches. A string value "true" or a
                    // number 1 does not match and takes the else branch.
                    if (status == "True")
                    {
                        // Re-parses the property's text as an array. A missing property throws and
                        // the inner catch handles it.
                        JArray objallmastersarry = JArray.Parse(jObj.GetValue("objDoctorCommunicationDetailsList").ToString());
                        if (objallmastersarry != null)
                        {


                            int  objallsize = objallmastersarry.Count;

                            var objallmaster = new ObjDoctorCommunicationDetailsList();

                            // Each element becomes a fresh object, so entries in the list never
                            // share an instance.
                            for (int i = 0; i < objallsize; i++)
                            {
                                objallmaster = new ObjDoctorCommunicationDetailsList();
                                // Value<JObject>(i) expects every element to be a JSON object; any
                                // other element type throws.
                                var communicationType = objallmastersarry.Value<JObject>(i);
                                // Int32.Parse needs an integer in the text. If the second of three
                                // elements has a bad id, the exception stops the loop and the list
                                // keeps only the first item.
                                objallmaster.CommunicationTypeId = Int32.Parse(communicationType.GetValue("CommunicationTypeId").ToString());
                                objallmaster.CommunicationTypeName = communicationType.GetValue("CommunicationTypeName").ToString();
                                objcommtype.Add(objallmaster);
                            }
                        }
                        else
                        {
                            objcommtype = new List<ObjDoctorCommunicationDetailsList>();
                        }
                    }
                    else
                    {
                        // Any IsSuccessful value other than "True", such as false, gives an empty
                        // list.
                        objcommtype = new List<ObjDoctorCommunicationDetailsList>();
                    }
                }
                catch (Exception ex)
                {
                    var str = ex.Message.ToString();
                }

            }
            catch (Exception ex)
            {
              var error=  ex.Message.ToString();
            }
            // The result is never null: the caller gets every item parsed before any failure, or
            // an empty list.
            return objcommtype;

          
        }




    }
}
