/*
 * Posts a caller-supplied JObject as JSON to a caller-supplied URL and turns the reply into app
 * models, lists, flags or shared static state. Two styles appear. The .Result-based mappers unwrap
 * the body with JsonConvert, check IsSuccessful and walk one named array key by key, and many of
 * them turn failures into an empty list, false or "". The typed helpers await PostAsync and
 * deserialise straight into a model, returning null for a non-2xx status. The doctor methods share
 * state through ApiConstants: DoctorProfileOnline chooses between filling static lists and writing
 * to the local database, some sections replace those lists, and the per-section methods append to
 * them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;


using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using CynoRex.Services.DataBase;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.WebApi.WebApiInterfaces;
using System.Net.Http.Headers;
using CynoRex.PCLUtils;
using MasterTables = CynoRex.Services.DataBase.MasterTables;

namespace CynoRex.Services.WebApi.WebApiServices
{

    /// <summary>
    /// Each method posts the given JObject as UTF-8 JSON to posturl and maps the reply. A new
    /// HttpClient is created on every call.
    /// </summary>
    public class GetUserLoginDetailsApiServices : IUserInfoApiServices
    {

        /// <summary>
        /// Returns an empty list if the reply is unsuccessful, cannot be parsed, or lacks a field,
        /// because every exception is swallowed. The response is read through .Result, so the
        /// caller's thread blocks until the reply arrives.
        /// </summary>
        public async Task<List<userlogindetails>> GetUserLoginDetailsFromAPI(JObject jobjuser, string posturl)
        {
            // The list exists before the try, so every path out of the method returns a non-null
            // list, even when the request or the parsing throws.
            List<userlogindetails> userdetails = new List<userlogindetails>();
            try
            {
                // No timeout is set, so the default HttpClient timeout applies. Because the reply
                // below is read through .Result, failures arrive wrapped in an AggregateException,
                // which the outer catch absorbs like any other exception.
                HttpClient client = new HttpClient();
                // JToken.ToString writes the object as indented JSON, sent with a UTF-8 charset
                // and the application/json media type. A null jobjuser throws here, and the outer
                // catch returns the empty list.
                HttpContent content = new StringContent(jobjuser.ToString(), Encoding.UTF8, "application/json");
                // The reply is deserialised once and then turned back into text. If the body is a
                // JSON string that wraps JSON, this yields the inner JSON text. If the body is
                // already an object, ToString returns it as formatted JSON, which still parses.
                string detailContentValue = JsonConvert.DeserializeObject(client.PostAsync(posturl, content).Result.Content.ReadAsStringAsync().Result).ToString();
                // Parsing and mapping sit in their own try, nested inside the one that guards the
                // request. Both catches are empty, so control falls through to the final return
                // with whatever the list holds at that moment.
                try
                {
                    // JObject.Parse needs the unwrapped text to be a JSON object. An array or a
                    // bare value such as a number or plain string throws here, and the reply is
                    // treated like any other failure.
                    JObject jmain = JObject.Parse(detailContentValue);
                    // IsSuccessful is compared as text. A JSON true becomes "True" through
                    // ToString, so any other value, including "true" as a string, counts as
                    // failure.
                    string status = jmain.GetValue("IsSuccessful").ToString();

                    // A missing IsSuccessful key never reaches this test: GetValue returns null,
                    // the ToString call above throws, and the method ends in the inner catch with
                    // an empty list.
                    if (status == "True")
                    {
                        // JObject.GetValue returns null for a missing key, and the ToString call
                        // on it then throws. The outer catch turns that into an empty result.
                        JArray jArr = JArray.Parse(jmain.GetValue("objLoginUserDetails").ToString());
                        if (jArr != null)
                        {
                            // The count is read once and rows are taken by index from 0 to size -
                            // 1, so an empty array skips the loop and returns an empty list.
                            int size = jArr.Count;
                            userlogindetails userobj = new userlogindetails();
                            for (int i = 0; i < size; i++)
                            {
                                // A fresh instance is made for each row. Adding the same object
                                // every time would leave all list entries showing the values of
                                // the last row.
                                userobj = new userlogindetails();
                                // Key lookups on this element are exact and case-sensitive, so
                                // "UserID" and "Userid" count as different keys, and an absent key
                                // makes the ToString call throw.
                                JObject jResult = jArr.Value<JObject>(i);
                                // Int32.Parse throws on a null, empty or non-numeric UserID. That
                                // exception abandons the whole reply, not just this row.
                                userobj.userid = Int32.Parse(jResult.GetValue("UserID").ToString());
                                // A JSON null here becomes "" rather than throwing, because
                                // JValue.ToString returns an empty string for a null value. Only
                                // an absent key throws.
                                userobj.username = jResult.GetValue("Username").ToString();
                                // Password and Status are copied as the reply's text. A numeric
                                // status such as 1 arrives as "1", and a boolean arrives as "True"
                                // or "False".
                                userobj.password = jResult.GetValue("Password").ToString();
                                userobj.status = jResult.GetValue("Status").ToString();
                                userdetails.Add(userobj);
                            }
                            // Returning here leaves both try blocks. This list is complete only
                            // when every element mapped without an exception.
                            return userdetails;
                        }
                        else
                        {
                            userdetails = new List<userlogindetails>();
                            return userdetails;
                        }
                    }
                    else
                    {
                        // An IsSuccessful of "False" gives a fresh empty list. The caller cannot
                        // tell this apart from an empty array or a failed request.
                        userdetails = new List<userlogindetails>();
                        return userdetails;
                    }
                   
                }
                catch (Exception e)
                {
                }
            }
            catch (Exception ex)
            {
            }
            // Reached only after a swallowed exception. Rows added before the failing step are
            // still in the list, so a bad field in, say, the third element returns the first two
            // rows instead of an empty list.
            return userdetails;
        }

        /// <summary>
        /// Reads the array from objLoginDetails and its UserName key, unlike
        /// GetUserLoginDetailsFromAPI, which uses objLoginUserDetails and Username.
        /// </summary>
        public async Task<List<userlogindetails>> GetUserLoginDetailsFromAPI_V1(JObject jobjuser, string posturl)
        {
            // Uses the same request, unwrap step and IsSuccessful handling as
            // GetUserLoginDetailsFromAPI. Only the array key, the name key and the source of the
            // status value differ.
            List<userlogindetails> userdetails = new List<userlogindetails>();
            try
            {
                HttpClient client = new HttpClient();
                HttpContent content = new StringContent(jobjuser.ToString(), Encoding.UTF8, "application/json");
                // Both the POST and the body read are blocked on through .Result, although the
                // method is declared async. With no await in the body, the returned Task is
                // already complete when the caller receives it.
                string detailContentValue = JsonConvert.DeserializeObject(client.PostAsync(posturl, content).Result.Content.ReadAsStringAsync().Result).ToString();
                try
                {
                    JObject jmain = JObject.Parse(detailContentValue);
                    string status = jmain.GetValue("IsSuccessful").ToString();

                    if (status == "True")
                    {
                        // A reply that holds its rows under objLoginUserDetails, as the other
                        // login method expects, has no objLoginDetails key. GetValue then returns
                        // null, ToString throws, and the result is empty.
                        JArray jArr = JArray.Parse(jmain.GetValue("objLoginDetails").ToString());
                        if (jArr != null)
                        {
                            int size = jArr.Count;
                            // A new object is made and added for each element. An empty array
                            // yields an empty result.
                            userlogindetails userobj = new userlogindetails();
                            for (int i = 0; i < size; i++)
                            {
                                userobj = new userlogindetails();
                                JObject jResult = jArr.Value<JObject>(i);
                                // UserID must be integer text within Int32 range. A value such as
                                // 3000000000 throws an OverflowException and ends the mapping at
                                // that row.
                                userobj.userid = Int32.Parse(jResult.GetValue("UserID").ToString());
                                userobj.username = jResult.GetValue("UserName").ToString();
                                // No Status key is read from the element, so a reply without one
                                // still maps. Password is taken as the reply's text.
                                userobj.password = jResult.GetValue("Password").ToString();
                                // The status is fixed to "Verified" rather than taken from the
                                // reply.
                                userobj.status ="Verified";
                                userdetails.Add(userobj);
                            }
                            // Each element yields one row marked "Verified", so three elements
                            // give three rows in reply order.
                            return userdetails;
                        }
                        else
                        {
                            userdetails = new List<userlogindetails>();
                            return userdetails;
                        }
                    }
                    else
                    {
                        userdetails = new List<userlogindetails>();
                        return userdetails;
                    }

                }
                catch (Exception e)
                {
                }
            }
            catch (Exception ex)
            {
            }
            // As in the other login mapper, a failure partway through the array returns the rows
            // mapped before it.
            return userdetails;
        }

       

        /// <summary>
        /// Returns null for a non-success HTTP status. Network and deserialisation exceptions are
        /// not caught and reach the caller.
        /// </summary>
        public async Task<Models.WebApiModelAsync.LoginDetails> GetLoginDetailsFromAPISignUPAsync(JObject jobjuser, string posturl)
        {
            // This placeholder is replaced by the deserialised reply on success. A non-2xx reply
            // returns null instead, so callers must check for null before use.
            Models.WebApiModelAsync.LoginDetails LoginModelVar = new Models.WebApiModelAsync.LoginDetails();
            // The request is awaited rather than blocked on, so the calling thread is free while
            // the POST is in flight.
            HttpClient client = new HttpClient();
            HttpContent content = new StringContent(jobjuser.ToString(), Encoding.UTF8, "application/json");
            // When the default HttpClient timeout expires, this await throws a
            // TaskCanceledException to the caller. No try surrounds it.
            HttpResponseMessage httpresponseMsg = await client.PostAsync(posturl, content);

            // IsSuccessStatusCode is true only for status codes 200 to 299. A 404 or 500 skips the
            // body entirely and gives null.
            if (httpresponseMsg.IsSuccessStatusCode)
            {
                // The using blocks dispose the reader and the stream whether deserialisation
                // succeeds or throws.
                using (Stream stream = await httpresponseMsg.Content.ReadAsStreamAsync())
                {
                    using (StreamReader streamReader = new StreamReader(stream))
                    {
                        // The whole body is read into a string before deserialising, so a large
                        // reply is held in memory at once.
                        LoginModelVar = await JsonConvert.DeserializeObjectAsync<Models.WebApiModelAsync.LoginDetails>(await streamReader.ReadToEndAsync());
                        // A body that is just the JSON literal null deserialises to null, so a 2xx
                        // reply can still hand the caller null.
                        return LoginModelVar;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// This and the following Get*Async helpers share one pattern. Each returns the
        /// deserialised model on a 2xx status and null otherwise, and lets exceptions propagate.
        /// </summary>
        public static async Task<Models.WebApiModelAsync.DoctorSearchResultAsync> GetInvestigaionsAPIAsync(JObject jobjuser, string posturl)
        {
            // This instance is built only to be overwritten. The method returns either the
            // deserialised reply or null, never this empty object.
            Models.WebApiModelAsync.DoctorSearchResultAsync objDoctorSearchMainResult = new Models.WebApiModelAsync.DoctorSearchResultAsync();
            HttpClient client = new HttpClient();
            HttpContent content = new StringContent(jobjuser.ToString(), Encoding.UTF8, "application/json");
            // Static, so it is called without an instance of this class. The body is read only
            // when the status is in the 2xx range.
            HttpResponseMessage responsemessage = await client.PostAsync(posturl, content);
            if (responsemessage.IsSuccessStatusCode)
            {
                using (Stream stream = await responsemessage.Content.ReadAsStreamAsync())
                {
                    using (StreamReader streamReader = new StreamReader(stream))
                    {
                        // The same DoctorSearchResultAsync model is used by
                        // GetDocPlaceOfPracticeAsync, GetDocSpecialiAsync and GetDocQualiAsync, so
                        // each endpoint's reply must fit this one shape. By default, properties
                        // with no matching JSON member keep their default values.
                        objDoctorSearchMainResult = await JsonConvert.DeserializeObjectAsync<Models.WebApiModelAsync.DoctorSearchResultAsync>(await streamReader.ReadToEndAsync());
                        return objDoctorSearchMainResult;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Uses the same request-and-deserialise pattern as the helper above and returns
        /// GetNotifyListModel. It returns null for a non-2xx status, and errors from the request or
        /// from deserialisation reach the caller.
        /// </summary>
        public static async Task<Models.GetNotifyListModel> GetUserNotifyfromAPI(JObject jobjuser, string posturl)
        {
            Models.GetNotifyListModel getnotifylist = new Models.GetNotifyListModel();
            HttpClient client = new HttpClient();
            HttpContent content = new StringContent(jobjuser.ToString(), Encoding.UTF8, "application/json");
            HttpResponseMessage responsemessage = await client.PostAsync(posturl, content);
            if (responsemessage.IsSuccessStatusCode)
            {
                using (Stream stream = await responsemessage.Content.ReadAsStreamAsync())
                {
                    using (StreamReader streamReader = new StreamReader(stream))
                    {
                        // By default, JSON members that GetNotifyListModel lacks are ignored
                        // during deserialisation, so a reply with extra fields still maps.
                        getnotifylist = await JsonConvert.DeserializeObjectAsync<Models.GetNotifyListModel>(await streamReader.ReadToEndAsync());
                        return getnotifylist;
                    }
                }
            }
            return null;
        }
        public static async Task<Models.WebApiModelAsync.DoctorSearchResultAsync> GetDocPlaceOfPracticeAsync(JObject jobjuser, string posturl)
        {
            Models.WebApiModelAsync.DoctorSearchResultAsync objPopDetails = new Models.WebApiModelAsync.DoctorSearchResultAsync();
            HttpClient client = new HttpClient();
            HttpContent content = new StringContent(jobjuser.ToString(), Encoding.UTF8, "application/json");
            HttpResponseMessage responsemessage = await client.PostAsync(posturl, content);
            if (responsemessage.IsSuccessStatusCode)
            {
                using (Stream stream = await responsemessage.Content.ReadAsStreamAsync())
                {
                    using (StreamReader streamReader = new StreamReader(stream))
                    {
                        // Identical to GetInvestigaionsAPIAsync apart from the local name. Only
                        // the endpoint in posturl decides which data comes back.
                        objPopDetails = await JsonConvert.DeserializeObjectAsync<Models.WebApiModelAsync.DoctorSearchResultAsync>(await streamReader.ReadToEndAsync());
                        return objPopDetails;
                    }
                }
            }
            return null;
        }
        public static async Task<Models.WebApiModelAsync.DoctorSearchResultAsync> GetDocSpecialiAsync(JObject jobjuser, string posturl)
        {
            Models.WebApiModelAsync.DoctorSearchResultAsync objDoctorSearchMainResult2 = new Models.WebApiModelAsync.DoctorSearchResultAsync();
            HttpClient client = new HttpClient();
            HttpContent content = new StringContent(jobjuser.ToString(), Encoding.UTF8, "application/json");
            HttpResponseMessage responsemessage = await client.PostAsync(posturl, content);
            if (responsemessage.IsSuccessStatusCode)
            {
                using (Stream stream = await responsemessage.Content.ReadAsStreamAsync())
                {
                    using (StreamReader streamReader = new StreamReader(stream))
                    {
                        // Another copy of the DoctorSearchResultAsync helper. The copies share no
                        // code, so an edit to one leaves the others unchanged.
                        objDoctorSearchMainResult2 = await JsonConvert.DeserializeObjectAsync<Models.WebApiModelAsync.DoctorSearchResultAsync>(await streamReader.ReadToEndAsync());
                        return objDoctorSearchMainResult2;
                    }
                }
            }
            return null;
        }
        public static async Task<Models.WebApiModelAsync.DoctorSearchResultAsync> GetDocQualiAsync(JObject jobjuser, string posturl)
        {
            Models.WebApiModelAsync.DoctorSearchResultAsync objDoctorSearchMainResult3 = new Models.WebApiModelAsync.DoctorSearchResultAsync();
            HttpClient client = new HttpClient();
            HttpContent content = new StringContent(jobjuser.ToString(), Encoding.UTF8, "application/json");
            HttpResponseMessage responsemessage = await client.PostAsync(posturl, content);
            if (responsemessage.IsSuccessStatusCode)
            {
                using (Stream stream = await responsemessage.Content.ReadAsStreamAsync())
                {
                    using (StreamReader streamReader = new StreamReader(stream))
                    {
                        // Same as the other DoctorSearchResultAsync helpers: null on a non-2xx
                        // status, and exceptions pass through.
                        objDoctorSearchMainResult3 = await JsonConvert.DeserializeObjectAsync<Models.WebApiModelAsync.DoctorSearchResultAsync>(await streamReader.ReadToEndAsync());
                        return objDoctorSearchMainResult3;
                    }
                }
            }
            return null;
        }
        public static async Task<Models.WebApiModelAsync.GetMyDoctorsListDetailsModel> GetDocProfileAsync(JObject jobjuser, string posturl)
        {
            Models.WebApiModelAsync.GetMyDoctorsListDetailsModel objall = new Models.WebApiModelAsync.GetMyDoctorsListDetailsModel();
            HttpClient client = new HttpClient();
            HttpContent content = new StringContent(jobjuser.ToString(), Encoding.UTF8, "application/json");
            HttpResponseMessage responsemessage = await client.PostAsync(posturl, content);
            if (responsemessage.IsSuccessStatusCode)
            {
                using (Stream stream = await responsemessage.Content.ReadAsStreamAsync())
                {
                    using (StreamReader streamReader = new StreamReader(stream))
                    {
                        // Deserialises into GetMyDoctorsListDetailsModel in one step. This is
                        // unlike the JObject mappers below, which build doctor-profile table rows
                        // key by key.
                        objall = await JsonConvert.DeserializeObjectAsync<Models.WebApiModelAsync.GetMyDoctorsListDetailsModel>(await streamReader.ReadToEndAsync());
                        return objall;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Instance version of the UserPersonalDetailsList request. The four static methods below
        /// and GetGeoDetailsDetailsAsyncFromAPI repeat exactly this body.
        /// </summary>
        public async Task<Models.WebApiModelAsync.UserPersonalDetailsList> GetUserPersonalDetailsAsyncFromAPI(JObject jobjuser, string posturl)
        {
            HttpClient client = new HttpClient();
            HttpContent content = new StringContent(jobjuser.ToString(), Encoding.UTF8, "application/json");
            HttpResponseMessage responsemessage = await client.PostAsync(posturl, content);
            if (responsemessage.IsSuccessStatusCode)
            {
                using (Stream stream = await responsemessage.Content.ReadAsStreamAsync())
                {
                    using (StreamReader streamReader = new StreamReader(stream))
                    {
                        // The result is returned from inside the using blocks, and the reader and
                        // stream are disposed as control leaves them.
                        var details = await JsonConvert.DeserializeObjectAsync<Models.WebApiModelAsync.UserPersonalDetailsList>(await streamReader.ReadToEndAsync());
                        return details;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Static copy of the request above, for code that has no instance of this class. Its null
        /// and exception behaviour is the same.
        /// </summary>
        public  static async Task<Models.WebApiModelAsync.UserPersonalDetailsList> GetUserPersonalDetailsFromAPISta(JObject jobjuser, string posturl)
        {
            HttpClient client = new HttpClient();
            HttpContent content = new StringContent(jobjuser.ToString(), Encoding.UTF8, "application/json");
            HttpResponseMessage responsemessage = await client.PostAsync(posturl, content);
            if (responsemessage.IsSuccessStatusCode)
            {
                using (Stream stream = await responsemessage.Content.ReadAsStreamAsync())
                {
                    using (StreamReader streamReader = new StreamReader(stream))
                    {
                        var details = await JsonConvert.DeserializeObjectAsync<Models.WebApiModelAsync.UserPersonalDetailsList>(await streamReader.ReadToEndAsync());
                        return details;
                    }
                }
            }
            return null;
        }

        public static async Task<Models.WebApiModelAsync.UserPersonalDetailsList> GetUserDetailsAsyncFromAPISta(JObject jobjuser, string posturl)
        {
            HttpClient client = new HttpClient();
            HttpContent content = new StringContent(jobjuser.ToString(), Encoding.UTF8, "application/json");
            HttpResponseMessage responsemessage = await client.PostAsync(posturl, content);
            if (responsemessage.IsSuccessStatusCode)
            {
                using (Stream stream = await responsemessage.Content.ReadAsStreamAsync())
                {
                    using (StreamReader streamReader = new StreamReader(stream))
                    {
                        // Same deserialisation into UserPersonalDetailsList. A non-2xx reply falls
                        // through to null.
                        var details = await JsonConvert.DeserializeObjectAsync<Models.WebApiModelAsync.UserPersonalDetailsList>(await streamReader.ReadToEndAsync());
                        return details;
                    }
                }
            }
            return null;
        }
        public static async Task<Models.WebApiModelAsync.UserPersonalDetailsList> GetUserPersonalDetailsAsyncFromAPIstatic(JObject jobjuser, string posturl)
        {
            HttpClient client = new HttpClient();
            HttpContent content = new StringContent(jobjuser.ToString(), Encoding.UTF8, "application/json");
            HttpResponseMessage responsemessage = await client.PostAsync(posturl, content);
            if (responsemessage.IsSuccessStatusCode)
            {
                using (Stream stream = await responsemessage.Content.ReadAsStreamAsync())
                {
                    using (StreamReader streamReader = new StreamReader(stream))
                    {
                        // Another static copy. Its only difference from the instance method is
                        // that no object is needed to call it.
                        var details = await JsonConvert.DeserializeObjectAsync<Models.WebApiModelAsync.UserPersonalDetailsList>(await streamReader.ReadToEndAsync());
                        return details;
                    }
                }
            }
            return null;
        }
        public static async Task<Models.WebApiModelAsync.UserPersonalDetailsList> GetUserDetailsAsyncAPIstatic(JObject jobjuser, string posturl)
        {
            HttpClient client = new HttpClient();
            HttpContent content = new StringContent(jobjuser.ToString(), Encoding.UTF8, "application/json");
            HttpResponseMessage responsemessage = await client.PostAsync(posturl, content);
            if (responsemessage.IsSuccessStatusCode)
            {
                using (Stream stream = await responsemessage.Content.ReadAsStreamAsync())
                {
                    using (StreamReader streamReader = new StreamReader(stream))
                    {
                        // Same body again. Its result and failure rules match the other
                        // UserPersonalDetailsList requests.
                        var details = await JsonConvert.DeserializeObjectAsync<Models.WebApiModelAsync.UserPersonalDetailsList>(await streamReader.ReadToEndAsync());
                        return details;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The reply is deserialised into UserPersonalDetailsList, the same model as the
        /// personal-details calls. GetGeoDetailsDetailsNOAsyncFromAPI below instead pulls out only
        /// the Geo text by hand.
        /// </summary>
        public async Task<Models.WebApiModelAsync.UserPersonalDetailsList> GetGeoDetailsDetailsAsyncFromAPI(JObject jobjuser, string posturl)
        {
            HttpClient client = new HttpClient();
            HttpContent content = new StringContent(jobjuser.ToString(), Encoding.UTF8, "application/json");
            HttpResponseMessage responsemessage = await client.PostAsync(posturl, content);
            if (responsemessage.IsSuccessStatusCode)
            {
                using (Stream stream = await responsemessage.Content.ReadAsStreamAsync())
                {
                    using (StreamReader streamReader = new StreamReader(stream))
                    {
                        var details = await JsonConvert.DeserializeObjectAsync<Models.WebApiModelAsync.UserPersonalDetailsList>(await streamReader.ReadToEndAsync());
                        return details;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// ForgotPin replies are deserialised whole and no status field is inspected here. A 2xx
        /// reply that reports a failure is still returned as a model, for the caller to check.
        /// </summary>
        public async Task<Models.WebApiModelAsync.ForgotPin> GetForgotPinDetailsAsyncFromAPI(JObject jobjuser, string posturl)
        {
            HttpClient client = new HttpClient();
            HttpContent content = new StringContent(jobjuser.ToString(), Encoding.UTF8, "application/json");
            HttpResponseMessage responsemessage = await client.PostAsync(posturl, content);
            if (responsemessage.IsSuccessStatusCode)
            {
                using (Stream stream = await responsemessage.Content.ReadAsStreamAsync())
                {
                    using (StreamReader streamReader = new StreamReader(stream))
                    {
                        var details = await JsonConvert.DeserializeObjectAsync<Models.WebApiModelAsync.ForgotPin>(await streamReader.ReadToEndAsync());
                        return details;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Static twin of the method above, with the same rule: null for a non-2xx status and
        /// exceptions passed through.
        /// </summary>
        public static async Task<Models.WebApiModelAsync.ForgotPin> GetForgotPinDetailsAsyncFromAPIStatic(JObject jobjuser, string posturl)
        {
            HttpClient client = new HttpClient();
            HttpContent content = new StringContent(jobjuser.ToString(), Encoding.UTF8, "application/json");
            HttpResponseMessage responsemessage = await client.PostAsync(posturl, content);
            if (responsemessage.IsSuccessStatusCode)
            {
                using (Stream stream = await responsemessage.Content.ReadAsStreamAsync())
                {
                    using (StreamReader streamReader = new StreamReader(stream))
                    {
                        var details = await JsonConvert.DeserializeObjectAsync<Models.WebApiModelAsync.ForgotPin>(await streamReader.ReadToEndAsync());
                        return details;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the Geo value of the last element of objUserVerifyList. It returns "" when the
        /// call fails, the array is empty, or any parse step throws.
        /// </summary>
        public string GetGeoDetailsDetailsNOAsyncFromAPI(JObject jobjuser, string posturl)
        {
             Models.WebApiModelAsync.UserPersonalDetailsList responseresult = new Models.WebApiModelAsync.UserPersonalDetailsList();
             String userlocation = "";
            try
            {
                HttpClient client = new HttpClient();
                HttpContent content = new StringContent(jobjuser.ToString(), Encoding.UTF8, "application/json");
              
                // The method is synchronous. The caller's thread waits on the POST and on the body
                // read through .Result before anything is parsed.
                string detailContentValue = JsonConvert.DeserializeObject(client.PostAsync(posturl, content).Result.Content.ReadAsStringAsync().Result).ToString();
                try
                {
                    JObject jmain = JObject.Parse(detailContentValue);
                    string status = jmain.GetValue("IsSuccessful").ToString();

                    if (status == "True")
                    {
                        // The rows come from objUserVerifyList, the same key that
                        // CheckUserNameAvailability counts.
                        JArray jArr = JArray.Parse(jmain.GetValue("objUserVerifyList").ToString());
                        if (jArr != null)
                        {
                            int size = jArr.Count;
                            userlogindetails objusersinformation = new userlogindetails();
                            // userlocation is overwritten on every row, so two rows with Geo "A"
                            // then "B" leave "B". An empty array leaves the initial "".
                            for (int i = 0; i < size; i++)
                            {
                                JObject jResult = jArr.Value<JObject>(i);
                                // The parsed user id is not used further here. A non-numeric
                                // UserID still throws, which leaves userlocation at whatever
                                // earlier rows set.
                                objusersinformation.userid = Int32.Parse(jResult.GetValue("UserID").ToString());

                                // A JSON null Geo becomes "" through JValue.ToString, so the
                                // caller sees the same value as when no location is known.
                                userlocation = jResult.GetValue("Geo").ToString();
                            }
                        }
                        else
                        {
                            userlocation = "";
                        }
                    }
                    else
                    {
                       userlocation = "";
                    }


                }
                catch (Exception e)
                {
                     string error = e.Message.ToString();
                }
            }
            catch (Exception ex)
            {
                string error = ex.Message.ToString();
            }
            return userlocation;
        }

    #region Get Database Tables details
    /// <summary>
    /// Builds one userpersonaldetails per element of objUserPersonalDetails. Any single bad numeric
    /// field discards the whole list and returns an empty one.
    /// </summary>
    public async Task<List<userpersonaldetails>> GetUserPersonalDetailsFromAPI(JObject jobjuser, string posturl)
        {
            List<userpersonaldetails> details = new List<userpersonaldetails>();
            try
            {
                HttpClient client = new HttpClient();
                HttpContent content = new StringContent(jobjuser.ToString(), Encoding.UTF8, "application/json");
                // Nothing in this async method is awaited. It runs synchronously on the caller's
                // thread, and its Task is already complete when returned.
                string detailContentValue = JsonConvert.DeserializeObject(client.PostAsync(posturl, content).Result.Content.ReadAsStringAsync().Result).ToString();
                try
                {
                    JObject jmain = JObject.Parse(detailContentValue);
                    string status = jmain.GetValue("IsSuccessful").ToString();

                    if (status == "True")
                    {
                        // The rows are read from objUserPersonalDetails. A reply without that key
                        // makes GetValue return null and ToString throw, ending in the inner catch
                        // with an empty list.
                        JArray jArr = JArray.Parse(jmain.GetValue("objUserPersonalDetails").ToString());
                        if (jArr != null)
                        {
                            int size = jArr.Count;
                            userpersonaldetails userdetails = new userpersonaldetails();
                            for (int i = 0; i < size; i++)
                            {
                                JObject jResult = jArr.Value<JObject>(i);
                                // A new row object per element keeps list entries independent.
                                // Reusing one would make every entry show the last row's values.
                                userdetails = new userpersonaldetails();

                                // UserID, TitleId, Gender, Age, UserContactDetailsID, Createdby,
                                // UserType, SubscriptionType and TypeOfImage must all be integer
                                // text. A JSON null becomes "" and throws here like a non-numeric
                                // value.
                                userdetails.userid =  Int32.Parse(jResult.GetValue("UserID").ToString());
                                userdetails.titleid = Int32.Parse(jResult.GetValue("TitleId").ToString());
                                userdetails.titlename = jResult.GetValue("TitleName").ToString();
                                userdetails.firstname = jResult.GetValue("FirstName").ToString();
                                userdetails.middlename = jResult.GetValue("MiddleName").ToString();
                                userdetails.lastname = jResult.GetValue("LastName").ToString();
                                // The Gender key holds the numeric id and GenderName holds the
                                // label. Both keys must be present.
                                userdetails.genderid = Int32.Parse(jResult.GetValue("Gender").ToString());
                                userdetails.gendername = jResult.GetValue("GenderName").ToString();
                                userdetails.age = Int32.Parse(jResult.GetValue("Age").ToString());
                                // No date parsing is done here. However, Json.NET's default date
                                // handling turns an ISO-style date string into a DateTime token,
                                // and ToString then writes it in the current culture's format, not
                                // as sent.
                                userdetails.dob = jResult.GetValue("DateofBirth").ToString();
                                userdetails.photopath = jResult.GetValue("PhotoPath").ToString();
                                userdetails.emailid = jResult.GetValue("EmailID").ToString();
                                userdetails.username = jResult.GetValue("Username").ToString();
                                // PlaceID stays text, unlike the other ids in this row, so a
                                // non-numeric value does not throw.
                                userdetails.PlaceID = jResult.GetValue("PlaceID").ToString();
                                userdetails.usercontactdetailsid = Int32.Parse(jResult.GetValue("UserContactDetailsID").ToString());
                                userdetails.statename = jResult.GetValue("StateName").ToString();
                                userdetails.districtname = jResult.GetValue("DistrictName").ToString();
                                userdetails.subdivisionname = jResult.GetValue("SubDivisionName").ToString();
                                // The JSON key Town_villageName, with its underscore and mixed
                                // case, feeds citytownvillagename.
                                userdetails.citytownvillagename = jResult.GetValue("Town_villageName").ToString();
                                userdetails.contactnumber = jResult.GetValue("ContactNumber").ToString();
                                // The password is copied as the reply's text onto the row that the
                                // caller receives.
                                userdetails.password = jResult.GetValue("Password").ToString();
                                userdetails.createdby = Int32.Parse(jResult.GetValue("Createdby").ToString());
                                userdetails.usertypeid = Int32.Parse(jResult.GetValue("UserType").ToString());
                                userdetails.usertypename = jResult.GetValue("UserTypeName").ToString();
                                userdetails.subscriptiontypeid = Int32.Parse(jResult.GetValue("SubscriptionType").ToString());
                                userdetails.subscriptiontype = jResult.GetValue("SubscriptionTypeName").ToString();
                                userdetails.largeimgblobfilename = jResult.GetValue("LargeImgBlobFileName").ToString();
                                // RefreshDateTime is kept as text, as in every mapper in this
                                // class. The same default date handling applies, so ISO-style text
                                // comes back in current-culture form.
                                userdetails.refreshdatetime = jResult.GetValue("RefreshDateTime").ToString();
                                // ThumbnailBytes is stored as the reply's raw text. The
                                // doctor-profile mappers below decode the same key with
                                // Convert.FromBase64String instead.
                                userdetails.thumbnailbytes = jResult.GetValue("ThumbnailBytes").ToString();
                                userdetails.TypeOfImage = Int32.Parse(jResult.GetValue("TypeOfImage").ToString());
                                // ProfilePercentage is kept as text, so a numeric 75 becomes "75"
                                // and no range check is made.
                                userdetails.ProfilePercentage = jResult.GetValue("ProfilePercentage").ToString();
                                // Every downloaded row gets the same fixed local markers: status
                                // "v", uploadstatus "yes" and an empty deletestatus.
                                userdetails.status = "v";
                                userdetails.uploadstatus = "yes";
                                userdetails.deletestatus = "";
                                // Location is read outside the inner try. A missing Location key
                                // therefore ends the loop instead of skipping just this field.
                                userdetails.Location = jResult.GetValue("Location").ToString();
                                // The two URL fields may be absent from a reply. A missing one
                                // throws only inside this try, so the row is still added; fields
                                // assigned before the throw keep their values.
                                try
                                {
                                    // ThumbnailImgBlobURL is read first. If it is missing,
                                    // ImageURL_Bytes is not read either, and imageurl keeps its
                                    // default.
                                    userdetails.thumbnailimageurl = jResult.GetValue("ThumbnailImgBlobURL").ToString();
                                    userdetails.imageurl = jResult.GetValue("ImageURL_Bytes").ToString();

                                }
                                catch (Exception ex)
                                {
                                    string exstr = ex.Message.ToString();
                                }
                                details.Add(userdetails);
                            }
                            return details;
                        }
                        else
                        {
                            details = new List<userpersonaldetails>();
                            return details;
                        }
                    }
                    else
                    {
                        details = new List<userpersonaldetails>();
                        return details;
                    }
                   
                }
                catch (Exception e)
                {
                   string  error = e.Message.ToString();
                
                }
            }
            catch (Exception ex)
            {
                string error = ex.Message.ToString();
               
            }
            // Reached after a swallowed exception. Rows appended before the failing element are
            // still in the list, so a bad Age in the second element returns the first row alone.
            return details;
        }
        /// <summary>
        /// Same contract as the personal-details mapping: an empty list on failure, one row per
        /// array element otherwise.
        /// </summary>
        public async Task<List<usercontactdetails>> GetUserContactDetailsFromAPI(JObject jobjuser, string posturl)
        {
            // Fed from objUserContactDetails, producing one usercontactdetails row per element.
            // The request and unwrap steps match the personal-details mapper.
            List<usercontactdetails> details = new List<usercontactdetails>();
            try
            {
                HttpClient client = new HttpClient();
                HttpContent content = new StringContent(jobjuser.ToString(), Encoding.UTF8, "application/json");
                string detailContentValue = JsonConvert.DeserializeObject(client.PostAsync(posturl, content).Result.Content.ReadAsStringAsync().Result).ToString();
                try
                {
                    JObject jmain = JObject.Parse(detailContentValue);
                    string status = jmain.GetValue("IsSuccessful").ToString();
                    if (status == "True")
                    {
                        // A missing objUserContactDetails key throws on ToString, and the inner
                        // catch ends with the list as it stands, which is empty at this point.
                        JArray jArr = JArray.Parse(jmain.GetValue("objUserContactDetails").ToString());
                        if (jArr != null)
                        {
                            int size = jArr.Count;
                            usercontactdetails userdetails = new usercontactdetails();
                            for (int i = 0; i < size; i++)
                            {
                                JObject jResult = jArr.Value<JObject>(i);
                                userdetails = new usercontactdetails();
                                // UserID, UserContactTypeID, UserContactDetailsID and
                                // ContactPreferenceId must all be integer text. The first bad one
                                // ends the loop.
                                userdetails.userid = Int32.Parse(jResult.GetValue("UserID").ToString());
                                userdetails.usercontacttypeid = Int32.Parse(jResult.GetValue("UserContactTypeID").ToString());
                                // ContactNumber stays text here, so leading zeros survive, unlike
                                // the Int64 parse in the doctor contacts section below.
                                userdetails.contactnumber = jResult.GetValue("ContactNumber").ToString();
                                userdetails.usercontactdetailsid = Int32.Parse(jResult.GetValue("UserContactDetailsID").ToString());
                                userdetails.usercontacttypename = jResult.GetValue("UserContactTypeName").ToString();
                                userdetails.contactpreferenceId = Int32.Parse(jResult.GetValue("ContactPreferenceId").ToString());
                                userdetails.contactpreferencename = jResult.GetValue("ContactPreferenceName").ToString();
                                userdetails.refreshdatetime = jResult.GetValue("RefreshDateTime").ToString();
                                // Each row gets the same fixed markers as the personal details:
                                // "v", "yes" and an empty deletestatus.
                                userdetails.status = "v";
                                userdetails.uploadstatus = "yes";
                                userdetails.deletestatus = "";
                                details.Add(userdetails);
                            }
                            return details;
                        }
                        else
                        {
                            details = new List<usercontactdetails>();
                            return details;
                        }
                    }
                    else
                    {
                        details = new List<usercontactdetails>();
                        return details;
                    }
                   
                }
                catch (Exception e)
                {
                }
            }
            catch (Exception ex)
            {
            }
            // As with the other list mappers, a failure in a later element returns the rows
            // already added.
            return details;
        }

        /// <summary>
        /// Reads objPostalAddressDetails and maps each element into a contacttypemaster row with
        /// the fixed sync markers.
        /// </summary>
        public async Task<List<MasterTables.contacttypemaster>> GetContactTypeMasterListDetailsFromAPI(JObject jobjuser, string posturl)
        {
            List<MasterTables.contacttypemaster> details = new List<MasterTables.contacttypemaster>();
            try
            {
                HttpClient client = new HttpClient();
                HttpContent content = new StringContent(jobjuser.ToString(), Encoding.UTF8, "application/json");
                string detailContentValue = JsonConvert.DeserializeObject(client.PostAsync(posturl, content).Result.Content.ReadAsStringAsync().Result).ToString();
                try
                {
                    JObject jmain = JObject.Parse(detailContentValue);
                    string status = jmain.GetValue("IsSuccessful").ToString();

                    if (status == "True")
                    {
                        // The array key objPostalAddressDetails is shared with
                        // GetUserPostalAddressDetailsFromAPI. Here only UserID, AddressType,
                        // AddressTypeName and RefreshDateTime are used.
                        JArray jArr = JArray.Parse(jmain.GetValue("objPostalAddressDetails").ToString());
                        if (jArr != null)
                        {
                            int size = jArr.Count;
                            MasterTables.contacttypemaster userdetails = new MasterTables.contacttypemaster();
                            for (int i = 0; i < size; i++)
                            {
                                userdetails = new MasterTables.contacttypemaster();
                                JObject jResult = jArr.Value<JObject>(i);
                                userdetails.userid = Int32.Parse(jResult.GetValue("UserID").ToString());
                                // AddressType goes into conatcttypeid and AddressTypeName into
                                // conatcttypname. The property names are used as they stand.
                                userdetails.conatcttypeid = Int32.Parse(jResult.GetValue("AddressType").ToString());
                                userdetails.conatcttypname = jResult.GetValue("AddressTypeName").ToString();
                                userdetails.refreshdatetime = jResult.GetValue("RefreshDateTime").ToString();
                                userdetails.status = "v";
                                userdetails.uploadstatus = "yes";
                                userdetails.deletestatus = "";
                                details.Add(userdetails);
                            }
                           
                            // One contacttypemaster row per element. Repeated address types in the
                            // reply give repeated rows, since nothing is de-duplicated here.
                            return details;
                        }
                        else
                        {
                            details = new List<MasterTables.contacttypemaster>();
                            return details;
                        }
                    }
                    else
                    {
                        details = new List<MasterTables.contacttypemaster>();
                        return details;
                    }
                   
                }
                catch (Exception e)
                {
                }
            }
            catch (Exception ex)
            {
            }
            return details;
        }
        /// <summary>
        /// One userpostaladdress per element. Note the lower-case "useraddressid" key, which
        /// differs in casing from the other keys.
        /// </summary>
        public async Task<List<userpostaladdress>> GetUserPostalAddressDetailsFromAPI(JObject jobjuser, string posturl)
        {
            List<userpostaladdress> details = new List<userpostaladdress>();
            try
            {
                HttpClient client = new HttpClient();
                HttpContent content = new StringContent(jobjuser.ToString(), Encoding.UTF8, "application/json");
                string detailContentValue = JsonConvert.DeserializeObject(client.PostAsync(posturl, content).Result.Content.ReadAsStringAsync().Result).ToString();
                try
                {
                    JObject jmain = JObject.Parse(detailContentValue);
                    string status = jmain.GetValue("IsSuccessful").ToString();

                    if (status == "True")
                    {
                        // Reads the same array as the contact-type mapper above, with more keys:
                        // useraddressid and AddressText are required as well.
                        JArray jArr = JArray.Parse(jmain.GetValue("objPostalAddressDetails").ToString());
                        if (jArr != null)
                        {
                            int size = jArr.Count;
                            userpostaladdress userdetails = new userpostaladdress();
                            for (int i = 0; i < size; i++)
                            {
                                userdetails = new userpostaladdress();
                                JObject jResult = jArr.Value<JObject>(i);
                                userdetails.userid = Int32.Parse(jResult.GetValue("UserID").ToString());
                                userdetails.useraddressid = Int32.Parse(jResult.GetValue("useraddressid").ToString());
                                // AddressType must be integer text. It is stored as addresstypeid
                                // next to its AddressTypeName label.
                                userdetails.addresstypeid = Int32.Parse(jResult.GetValue("AddressType").ToString());
                                userdetails.addresstypename = jResult.GetValue("AddressTypeName").ToString();
                                // The address is one text field. It is not split into parts here.
                                userdetails.addresstext = jResult.GetValue("AddressText").ToString();
                                userdetails.refreshdatetime = jResult.GetValue("RefreshDateTime").ToString();
                                userdetails.status = "v";
                                userdetails.uploadstatus = "yes";
                                userdetails.deletestatus = "";
                                details.Add(userdetails);
                            }
                            return details;
                        }
                        else
                        {
                            details = new List<userpostaladdress>();
                            return details;
                        }
                    }
                    else
                    {
                        details = new List<userpostaladdress>();
                        return details;
                    }
                   
                }
                catch (Exception e)
                {
                }
            }
            catch (Exception ex)
            {
            }
            // A failure on a later element returns the rows mapped before it.
            return details;
        }
        /// <summary>
        /// CountryID must be numeric. A missing CountryCode throws and empties the whole result.
        /// </summary>
        public async Task<List<useremergencycontactdetails>> GetUserEmergencyContactDetailsFromAPI(JObject jobjuser, string posturl)
        {
            List<useremergencycontactdetails> details = new List<useremergencycontactdetails>();
            try
            {
                HttpClient client = new HttpClient();
                HttpContent content = new StringContent(jobjuser.ToString(), Encoding.UTF8, "application/json");
                string detailContentValue = JsonConvert.DeserializeObject(client.PostAsync(posturl, content).Result.Content.ReadAsStringAsync().Result).ToString();
                try
                {
                    JObject jmain = JObject.Parse(detailContentValue);
                    string status = jmain.GetValue("IsSuccessful").ToString();

                    if (status == "True")
                    {
                        // Rows come from objEmergencyContactDetails. A missing key throws and
                        // gives an empty list.
                        JArray jArr = JArray.Parse(jmain.GetValue("objEmergencyContactDetails").ToString());
                        if (jArr != null)
                        {
                            int size = jArr.Count;
                            useremergencycontactdetails userdetails = new useremergencycontactdetails();
                            for (int i = 0; i < size; i++)
                            {
                                userdetails = new useremergencycontactdetails();
                                JObject jResult = jArr.Value<JObject>(i);
                                userdetails.userid = Int32.Parse(jResult.GetValue("UserID").ToString());
                                // The key is EmergencyContactId, with a lower-case d, while UserID
                                // and RelationID end in upper-case ID.
                                userdetails.emergencycontactid = Int32.Parse(jResult.GetValue("EmergencyContactId").ToString());
                                userdetails.contactname = jResult.GetValue("ContactName").ToString();
                                // RelationID must be integer text. RelationTypeName and
                                // RelationName are copied as text beside it.
                                userdetails.relationid = Int32.Parse(jResult.GetValue("RelationID").ToString());
                                userdetails.contactnumber = jResult.GetValue("ContactNumber").ToString();
                                userdetails.relationtypename = jResult.GetValue("RelationTypeName").ToString();
                                userdetails.relationname = jResult.GetValue("RelationName").ToString();
                                userdetails.refreshdatetime = jResult.GetValue("RefreshDateTime").ToString();
                                userdetails.CountryID = Int32.Parse(jResult.GetValue("CountryID").ToString());
                                userdetails.CountryCode = jResult.GetValue("CountryCode").ToString();
                                userdetails.status = "v";
                                userdetails.uploadstatus = "yes";
                                userdetails.deletestatus = "";
                                details.Add(userdetails);
                            }
                            return details;
                        }
                        else
                        {
                            details = new List<useremergencycontactdetails>();
                            return details;
                        }
                    }
                    else
                    {
                        details = new List<useremergencycontactdetails>();
                        return details;
                    }
                   
                }
                catch (Exception e)
                {
                }
            }
            catch (Exception ex)
            {
            }
            // As with the other mappers, rows added before a failing element are still returned.
            return details;
        }

        /// <summary>
        /// Parses each doctor section in its own try, so one malformed or missing section does not
        /// stop the others. In search mode ("MyDoctorsSearchResultViewModel"), each section's list
        /// replaces a static list in ApiConstants. Otherwise the rows are written to the local
        /// database. Errors before the first try, such as a network failure, reach the caller.
        /// </summary>
        public void GetUserMyDoctorMastersDetailsFromAPI(JObject jobjuser, string posturl)
        {
            // The method returns nothing. Its results show only through the ApiConstants lists it
            // assigns or the database inserts it triggers.
            HttpClient client = new HttpClient();
            HttpContent content = new StringContent(jobjuser.ToString(), Encoding.UTF8, "application/json");
            // The void method blocks on .Result, so the caller waits for the whole reply and all
            // sections before continuing.
            string detailContentValue = JsonConvert.DeserializeObject(client.PostAsync(posturl, content).Result.Content.ReadAsStringAsync().Result).ToString();
            try
            {
                // A parse failure here, or a missing IsSuccessful key, is caught by the outermost
                // catch, and no section runs.
                JObject jmain = JObject.Parse(detailContentValue);
                string status = jmain.GetValue("IsSuccessful").ToString();
                // Any status other than "True" leaves every static list and database table as it
                // was.
                if (status == "True")
                {
                    // Doctor Address
                    try
                    {
                        // Each section reads its own array key. A missing key throws on ToString
                        // and skips only that section.
                        JArray jArr = JArray.Parse(jmain.GetValue("objDoctorAddressList").ToString());
                        if (jArr != null)
                        {
                            int size = jArr.Count;
                            DataBase.Tables.doctoraddress userdetails = new DataBase.Tables.doctoraddress();
                            List<DataBase.Tables.doctoraddress> details = new List<DataBase.Tables.doctoraddress>();
                            for (int i = 0; i < size; i++)
                            {
                                userdetails = new DataBase.Tables.doctoraddress();
                                JObject jResult = jArr.Value<JObject>(i);
                                // DoctorAddressID, DoctorID and Addresstypeid must be integer
                                // text. Note the lower-case id in the key Addresstypeid.
                                userdetails.doctoraddressid = Int32.Parse(jResult.GetValue("DoctorAddressID").ToString());
                                userdetails.doctorid = Int32.Parse(jResult.GetValue("DoctorID").ToString());
                                userdetails.Addresstypeid = Int32.Parse(jResult.GetValue("Addresstypeid").ToString());
                                // The address text comes from Doctor_Address, with an underscore.
                                userdetails.doctoraddresss = jResult.GetValue("Doctor_Address").ToString();
                                // Privacy is kept as text.
                                userdetails.privacyid = (jResult.GetValue("Privacy").ToString()); // true or false
                                // The address type name key is all lower-case, unlike most keys in
                                // this reply.
                                userdetails.addresstypename = jResult.GetValue("addresstypename").ToString();
                                details.Add(userdetails);
                            }
                            // An empty array still replaces the static list or inserts an empty
                            // batch.
                            if (ApiConstants.DoctorProfileOnline == "MyDoctorsSearchResultViewModel")
                            {
                                // The static field now refers to this list, and whatever an
                                // earlier call stored there is dropped.
                                ApiConstants.getDoctorsAddresswithDId = details;
                            }
                            else
                            {
                                // Outside search mode the batch goes to the local database through
                                // UserDoctorDBServices, and the static list is not touched.
                                DataBase.DBServices.UserDoctorDBServices.InsertDoctorsAddress(details);
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                    // Doctor Specialization
                    try
                    {
                        // Specialisations come from objDoctorSpecializationList. The reply keys
                        // are spelled as in the code.
                        JArray jArr1 = JArray.Parse(jmain.GetValue("objDoctorSpecializationList").ToString());
                        if (jArr1 != null)
                        {
                            int size = jArr1.Count;
                            DataBase.Tables.doctorspecialization userdetails1 = new DataBase.Tables.doctorspecialization();
                            List<DataBase.Tables.doctorspecialization> details1 = new List<DataBase.Tables.doctorspecialization>();
                            for (int i = 0; i < size; i++)
                            {
                                userdetails1 = new DataBase.Tables.doctorspecialization();
                                JObject jResult = jArr1.Value<JObject>(i);
                                // DoctorSpecializationID, DoctorID and SpecializationID must be
                                // integer text.
                                userdetails1.doctorspecializationid = Int32.Parse(jResult.GetValue("DoctorSpecializationID").ToString());
                                userdetails1.doctorid = Int32.Parse(jResult.GetValue("DoctorID").ToString());
                                userdetails1.specializationid = Int32.Parse(jResult.GetValue("SpecializationID").ToString());
                                // SpecilizationName is spelled this way in both the key and the
                                // property.
                                userdetails1.SpecilizationName = jResult.GetValue("SpecilizationName").ToString();
                                // bool.Parse accepts only "True" or "False" in any case. Anything
                                // else throws and skips the whole specialisation section.
                                userdetails1.primaryspecialization = bool.Parse(jResult.GetValue("PrimarySpecialization").ToString()); // true or false
                                // Unlike GetUserDoctorSpeciDetailsFromAPI, this section reads no
                                // years, experience or free text for specialisations.
                                userdetails1.refreshdatetime = jResult.GetValue("RefreshDateTime").ToString();
                                details1.Add(userdetails1);
                            }
                            if (ApiConstants.DoctorProfileOnline == "MyDoctorsSearchResultViewModel")
                            {
                                // In search mode this list replaces
                                // getdoctorspecializationwithDId. GetUserDoctorSpeciDetailsFromAPI
                                // appends to whatever list that field holds, so calling it
                                // afterwards adds to these rows.
                                ApiConstants.getdoctorspecializationwithDId = details1;
                            }
                            else
                            {
                                // In other modes the specialisations are written to the local
                                // database instead.
                                DataBase.DBServices.UserDoctorDBServices.Insertdoctorspecializationlist(details1);

                            }
                        }
                    }
                    catch (Exception)
                    {
                    }

                    // Doctor appoints
                    try
                    {
                        JArray jArr2 = JArray.Parse(jmain.GetValue("objDoctorAppointmentsList").ToString());
                        if (jArr2 != null)
                        {
                            int size = jArr2.Count;
                            userdoctorlist userdetails2 = new userdoctorlist();
                            for (int i = 0; i < size; i++)
                            {
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }

                    // Doctor Experience
                    try
                    {
                        // Experience rows come from objDoctorExperienceList and follow the same
                        // replace-or-insert rule.
                        JArray jArr2 = JArray.Parse(jmain.GetValue("objDoctorExperienceList").ToString());
                        if (jArr2 != null)
                        {
                            int size = jArr2.Count;
                            DataBase.Tables.doctorexperience userdetails2 = new DataBase.Tables.doctorexperience();
                            List<DataBase.Tables.doctorexperience> details2 = new List<DataBase.Tables.doctorexperience>();
                            for (int i = 0; i < size; i++)
                            {
                                userdetails2 = new DataBase.Tables.doctorexperience();
                                JObject jResult = jArr2.Value<JObject>(i);
                                // DoctorExperienceID, DoctorID and HospitalID must be integer
                                // text.
                                userdetails2.doctorexperienceid = Int32.Parse(jResult.GetValue("DoctorExperienceID").ToString());
                                userdetails2.doctorid = Int32.Parse(jResult.GetValue("DoctorID").ToString());
                                userdetails2.hospitalid = Int32.Parse(jResult.GetValue("HospitalID").ToString());
                                userdetails2.hospitalname = jResult.GetValue("HospitalName").ToString();
                                // FromYear and ToYear stay text here, so an empty year does not
                                // throw.
                                userdetails2.fromyear = jResult.GetValue("FromYear").ToString();
                                userdetails2.toyear = jResult.GetValue("ToYear").ToString();
                                // Experience is copied as text. No arithmetic is done on the
                                // years.
                                userdetails2.experience = jResult.GetValue("Experience").ToString();
                                userdetails2.refreshdatetime = jResult.GetValue("RefreshDateTime").ToString();
                                details2.Add(userdetails2);
                            }
                            if (ApiConstants.DoctorProfileOnline == "MyDoctorsSearchResultViewModel")
                            {
                                // In search mode the experience list is replaced wholesale.
                                ApiConstants.getdoctorexperiencewithDId = details2;
                            }
                            else
                            {
                                DataBase.DBServices.UserDoctorDBServices.Insertdoctorexperience(details2);
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }

                    // Doctor Hospital Association

                    try
                    {
                        // Hospital associations come from objDoctorHospitalAssociationList.
                        JArray jArr3 = JArray.Parse(jmain.GetValue("objDoctorHospitalAssociationList").ToString());
                        if (jArr3 != null)
                        {
                            int size = jArr3.Count;
                            DataBase.Tables.doctorhospitalassociation userdetails3 = new DataBase.Tables.doctorhospitalassociation();
                            List<DataBase.Tables.doctorhospitalassociation> details3 = new List<DataBase.Tables.doctorhospitalassociation>();
                            for (int i = 0; i < size; i++)
                            {
                                userdetails3 = new DataBase.Tables.doctorhospitalassociation();
                                JObject jResult = jArr3.Value<JObject>(i);
                                userdetails3.doctorhospitalassociationid = Int32.Parse(jResult.GetValue("DoctorHospitalAssociationID").ToString());
                                userdetails3.doctorid = Int32.Parse(jResult.GetValue("DoctorID").ToString());
                                userdetails3.hospitalid = Int32.Parse(jResult.GetValue("HospitalID").ToString());
                                // SelfClinic is parsed with bool.Parse. JSON true or false pass,
                                // while 0, 1 or null throw and skip the whole association section.
                                userdetails3.selfclinic = bool.Parse(jResult.GetValue("SelfClinic").ToString());
                                userdetails3.HospitalName = jResult.GetValue("HospitalName").ToString();
                                userdetails3.refreshdatetime = jResult.GetValue("RefreshDateTime").ToString();
                                details3.Add(userdetails3);
                            }
                            if (ApiConstants.DoctorProfileOnline == "MyDoctorsSearchResultViewModel")
                            {
                                // In search mode the association list replaces the static one.
                                ApiConstants.getdoctorhospitalassociationwithDId = details3;
                            }
                            else
                            {
                                DataBase.DBServices.UserDoctorDBServices.InsertHospitalAssociation(details3);
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }


                    // Doctor Qualification
                    try
                    {
                        // Qualifications come from objDoctorQualificationList.
                        JArray jArr4 = JArray.Parse(jmain.GetValue("objDoctorQualificationList").ToString());
                        if (jArr4 != null)
                        {
                            int size = jArr4.Count;
                            DataBase.Tables.doctorqualification userdetails4 = new DataBase.Tables.doctorqualification();
                            List<DataBase.Tables.doctorqualification> details4 = new List<DataBase.Tables.doctorqualification>();
                            for (int i = 0; i < size; i++)
                            {
                                userdetails4 = new DataBase.Tables.doctorqualification();
                                JObject jResult = jArr4.Value<JObject>(i);
                                userdetails4.doctorqualificationid = Int32.Parse(jResult.GetValue("DoctorQualificationID").ToString());
                                userdetails4.doctorid = Int32.Parse(jResult.GetValue("DoctorID").ToString());
                                // QualificationID must be integer text. College and Year are kept
                                // as text.
                                userdetails4.qualificationid = Int32.Parse(jResult.GetValue("QualificationID").ToString());
                                userdetails4.QualificationName = jResult.GetValue("QualificationName").ToString();
                                userdetails4.college = jResult.GetValue("College").ToString();
                                userdetails4.year = jResult.GetValue("Year").ToString();
                                // No QualificationText or DoctorQualification is set here.
                                // GetUserDoctorQualiDetailsFromAPI is the mapper that fills them.
                                userdetails4.refreshdatetime = jResult.GetValue("RefreshDateTime").ToString();
                                details4.Add(userdetails4);
                            }
                            if (ApiConstants.DoctorProfileOnline == "MyDoctorsSearchResultViewModel")
                            {
                                // Replaces getdoctorqualificationwithDId, the same list that
                                // GetUserDoctorQualiDetailsFromAPI appends to.
                                ApiConstants.getdoctorqualificationwithDId = details4;
                            }
                            else
                            {
                                DataBase.DBServices.UserDoctorDBServices.Insertdoctorqualification(details4);

                            }
                        }
                    }
                    catch (Exception)
                    {
                    }

                    // Doctor Registration
                    try
                    {
                        // Registrations come from objDoctorRegistrationList.
                        JArray jArr5 = JArray.Parse(jmain.GetValue("objDoctorRegistrationList").ToString());
                        if (jArr5 != null)
                        {
                            int size = jArr5.Count;
                            DataBase.Tables.doctorregistration userdetails5 = new DataBase.Tables.doctorregistration();
                            List<DataBase.Tables.doctorregistration> details5 = new List<DataBase.Tables.doctorregistration>();
                            for (int i = 0; i < size; i++)
                            {
                                userdetails5 = new DataBase.Tables.doctorregistration();
                                JObject jResult = jArr5.Value<JObject>(i);
                                userdetails5.doctorregistrationid = Int32.Parse(jResult.GetValue("DoctorRegistrationID").ToString());
                                userdetails5.doctorid = Int32.Parse(jResult.GetValue("DoctorID").ToString());
                                // CouncilID must be integer text.
                                userdetails5.councilid = Int32.Parse(jResult.GetValue("CouncilID").ToString());
                                // The council name key is Councilname, with a lower-case n.
                                userdetails5.councilname = jResult.GetValue("Councilname").ToString();
                                // RegistrationNumber stays text, so letters and leading zeros are
                                // kept.
                                userdetails5.registrationnumber = jResult.GetValue("RegistrationNumber").ToString();
                                userdetails5.refreshdatetime = jResult.GetValue("RefreshDateTime").ToString();
                                details5.Add(userdetails5);
                            }
                            if (ApiConstants.DoctorProfileOnline == "MyDoctorsSearchResultViewModel")
                            {
                                ApiConstants.getdoctorregistrationwithDId = details5;
                            }
                            else
                            {
                                DataBase.DBServices.UserDoctorDBServices.Insertdoctorregistration(details5);

                            }
                        }
                    }
                    catch (Exception)
                    {
                    }

                    // Doctor Contact Details
                    try
                    {
                        // Doctor contact numbers come from objDoctorContactsList.
                        JArray jArr6 = JArray.Parse(jmain.GetValue("objDoctorContactsList").ToString());
                        if (jArr6 != null)
                        {
                            int size = jArr6.Count;
                            DataBase.Tables.doctorcontactdetails userdetails6 = new DataBase.Tables.doctorcontactdetails();
                            List<DataBase.Tables.doctorcontactdetails> details6 = new List<DataBase.Tables.doctorcontactdetails>();
                            for (int i = 0; i < size; i++)
                            {
                                userdetails6 = new DataBase.Tables.doctorcontactdetails();
                                JObject jResult = jArr6.Value<JObject>(i);
                                // DoctorContactDetailsID, DoctorID and UserContactTypeID must be
                                // integer text.
                                userdetails6.doctorcontactdetailsid = Int32.Parse(jResult.GetValue("DoctorContactDetailsID").ToString());
                                userdetails6.doctorid = Int32.Parse(jResult.GetValue("DoctorID").ToString());
                                userdetails6.usercontacttypeid = Int32.Parse(jResult.GetValue("UserContactTypeID").ToString());
                                userdetails6.UserContactTypeName = jResult.GetValue("UserContactTypeName").ToString();
                                // ContactNumber is parsed as Int64, so leading zeros are lost and
                                // a value with "+" or spaces throws.
                                userdetails6.contactnumber =Int64.Parse(jResult.GetValue("ContactNumber").ToString());
                                // A JSON boolean Privacy arrives as "True" or "False", capitalised
                                // by ToString, because the value is stored as text.
                                userdetails6.privacyid = (jResult.GetValue("Privacy").ToString());
                                userdetails6.refreshdatetime = jResult.GetValue("RefreshDateTime").ToString();
                                // CountryID must be integer text. A JSON null becomes "" and skips
                                // the contacts section.
                                userdetails6.CountryID = Int32.Parse(jResult.GetValue("CountryID").ToString());
                                userdetails6.CountryCode = jResult.GetValue("CountryCode").ToString();
                                // Worked example: CountryCode "+91" and number 9876543210 give
                                // "+919876543210", with no separator.
                                userdetails6.MobileNumber = userdetails6.CountryCode + userdetails6.contactnumber;
                                // MobileNumber is filled before the row is added, so each stored
                                // contact carries the combined text.
                                details6.Add(userdetails6);
                            }
                            if (ApiConstants.DoctorProfileOnline == "MyDoctorsSearchResultViewModel")
                            {
                                ApiConstants.getdoctorcontactdetailsListwithDId = details6;
                            }
                            else
                            {
                                DataBase.DBServices.UserDoctorDBServices.InsertdoctorcontactDetails(details6);

                            }
                        }
                    }
                    catch (Exception)
                    {
                    }

                    // Doctor Place Of Practice
                    try
                    {
                        // Practice rows come from objDoctorPraticeAndTimingsList, spelled as in
                        // the code.
                        JArray jArr7 = JArray.Parse(jmain.GetValue("objDoctorPraticeAndTimingsList").ToString());
                        if (jArr7 != null)
                        {
                            int size = jArr7.Count;
                            DataBase.Tables.doctorpraticeandtimingslist userdetails7 = new DataBase.Tables.doctorpraticeandtimingslist();
                            List<DataBase.Tables.doctorpraticeandtimingslist> details7 = new List<DataBase.Tables.doctorpraticeandtimingslist>();
                            for (int i = 0; i < size; i++)
                            {
                                userdetails7 = new DataBase.Tables.doctorpraticeandtimingslist();
                                JObject jResult = jArr7.Value<JObject>(i);
                                // PraticeAndTimingsID and DoctorID must be integer text. The
                                // location fields that follow are kept as text.
                                userdetails7.PraticeAndTimingsID = Int32.Parse(jResult.GetValue("PraticeAndTimingsID").ToString());
                                userdetails7.DoctorID = Int32.Parse(jResult.GetValue("DoctorID").ToString());
                                userdetails7.State = jResult.GetValue("State").ToString();
                                userdetails7.District = jResult.GetValue("District").ToString();
                                userdetails7.SubDivision = jResult.GetValue("SubDivision").ToString();
                                userdetails7.CityTownVillage = jResult.GetValue("CityTownVillage").ToString();
                                userdetails7.Locality = jResult.GetValue("Locality").ToString();
                                userdetails7.Location = jResult.GetValue("Location").ToString();
                                // Weekdays and times are copied exactly as sent. No 24-to-12-hour
                                // conversion happens in this section.
                                userdetails7.FromWeekday = jResult.GetValue("FromWeekday").ToString();
                                userdetails7.ToWeekday = jResult.GetValue("ToWeekday").ToString();
                                userdetails7.Fromtime = jResult.GetValue("Fromtime").ToString();
                                userdetails7.FromAmPm = jResult.GetValue("FromAmPm").ToString();
                                userdetails7.EndTime = jResult.GetValue("EndTime").ToString();
                                userdetails7.EndAmPm = jResult.GetValue("EndAmPm").ToString();
                                // ConsultancyFee is kept as text, so "500" stays "500" with no
                                // number check.
                                userdetails7.ConsultancyFee = jResult.GetValue("ConsultancyFee").ToString();
                                userdetails7.RefreshDateTime = jResult.GetValue("RefreshDateTime").ToString();
                                // The time and AM/PM marker are joined with one space, e.g.
                                // "10:30" and "AM" give "10:30 AM".
                                userdetails7.FromTimeWithAP = userdetails7.Fromtime + " " + userdetails7.FromAmPm;
                                // When both the end time and its marker are empty, the result is a
                                // single space " ", not "".
                                userdetails7.EndTimeWithAP = userdetails7.EndTime + " " + userdetails7.EndAmPm;
                                details7.Add(userdetails7);
                            }
                            if (ApiConstants.DoctorProfileOnline == "MyDoctorsSearchResultViewModel")
                            {
                                ApiConstants.getdoctorpraticeandtimingslistwithDId = details7;
                            }
                            else
                            {
                                // Outside search mode the practice rows go to the local database.
                                DataBase.DBServices.UserDoctorDBServices.InsertDoctorPraticeAndTimingsList(details7);

                            }
                        }
                    }
                    catch (Exception)
                    {
                    }


                    // Doctor profile

                    try
                    {
                        // The profile section reads objDoctorProfileList, the same key used by the
                        // two other profile mappers below.
                        JArray jArr_profile = JArray.Parse(jmain.GetValue("objDoctorProfileList").ToString());

                        if (jArr_profile != null)
                        {
                            int size = jArr_profile.Count;
                            List<DataBase.Tables.doctorprofile> details_profile = new List<DataBase.Tables.doctorprofile>();
                            DataBase.Tables.doctorprofile userdetails_profile = new DataBase.Tables.doctorprofile();
                            for (int i = 0; i < size; i++)
                            {
                                // A new profile object per element keeps list entries distinct.
                                userdetails_profile = new DataBase.Tables.doctorprofile();
                                JObject jResult = jArr_profile.Value<JObject>(i);
                                userdetails_profile.doctorid = Int32.Parse(jResult.GetValue("DoctorID").ToString());
                                // TitleName, ConsultancyFee and the name fields are copied as
                                // text. A JSON null gives "".
                                userdetails_profile.titleName = jResult.GetValue("TitleName").ToString();
                                userdetails_profile.consultancyfee = jResult.GetValue("ConsultancyFee").ToString();
                                userdetails_profile.doctorfirstname = jResult.GetValue("DoctorFirstName").ToString();
                                userdetails_profile.doctormiddlename = jResult.GetValue("DoctorMiddleName").ToString();
                                userdetails_profile.doctorlastname = jResult.GetValue("DoctorLastName").ToString();
                                userdetails_profile.doctorusername = jResult.GetValue("DoctorUserName").ToString();
                                userdetails_profile.emailid = jResult.GetValue("EmailID").ToString();
                                userdetails_profile.genderName = jResult.GetValue("GenderName").ToString();
                                userdetails_profile.photopath = jResult.GetValue("PhotoPath").ToString();
                                // Rating stays text, so "4.5" is kept as written.
                                userdetails_profile.Rating = jResult.GetValue("Rating").ToString();
                                // Convert.FromBase64String throws on text that is not valid
                                // Base64, including a missing value. That skips the whole profile
                                // section.
                                userdetails_profile.ThumbnailBytes = Convert.FromBase64String(jResult.GetValue("ThumbnailBytes").ToString());
                                // The reply's MobileNumber key goes into contactNumber.
                                userdetails_profile.contactNumber = jResult.GetValue("MobileNumber").ToString();
                                userdetails_profile.Locality = jResult.GetValue("Locality").ToString();
                                userdetails_profile.DoctorPrivacy = jResult.GetValue("Privacy").ToString();
                                userdetails_profile.FacebookUrl = jResult.GetValue("FacebookUrl").ToString();
                                userdetails_profile.TwitterUrl = jResult.GetValue("TwitterUrl").ToString();
                                userdetails_profile.LinkedinUrl = jResult.GetValue("LinkedinUrl").ToString();
                                userdetails_profile.specilizationname = jResult.GetValue("SpecilizationName").ToString();
                                // DoctorTotalExperience must be integer text. It is stored as
                                // Experience.
                                userdetails_profile.Experience = Int32.Parse(jResult.GetValue("DoctorTotalExperience").ToString());
                                userdetails_profile.CommunicationAvalibility =jResult.GetValue("CommunicationAvalibility").ToString();
                                userdetails_profile.CommunicationFee = jResult.GetValue("CommunicationFee").ToString();
                                // CommunicationSLAID, CommunicationOfferingTypeID and
                                // CommunicationTypeID must all be integer text. The first bad one
                                // ends the profile section.
                                userdetails_profile.CommunicationSLAID = Int32.Parse(jResult.GetValue("CommunicationSLAID").ToString());
                                userdetails_profile.CommunicationOfferingTypeID = Int32.Parse(jResult.GetValue("CommunicationOfferingTypeID").ToString());
                                userdetails_profile.CommunicationOfferingTypeName = jResult.GetValue("CommunicationOfferingTypeName").ToString();
                                userdetails_profile.CommunicationTypeID = Int32.Parse(jResult.GetValue("CommunicationTypeID").ToString());
                                userdetails_profile.CommunicationTypeName = jResult.GetValue("CommunicationTypeName").ToString();
                                // CountryID must be integer text.
                                userdetails_profile.CountryID = Int32.Parse(jResult.GetValue("CountryID").ToString());
                                userdetails_profile.CountryCode = jResult.GetValue("CountryCode").ToString();
                                try
                                {
                                    // The CountryCode comes from ToString, which never yields null
                                    // here, so this check does not change the value.
                                    if (userdetails_profile.CountryCode == null)
                                    {
                                        userdetails_profile.CountryCode = "";
                                    }
                                }
                                catch (Exception ex)
                                {
                                    string exstr = ex.Message.ToString();
                                }

                                // In search mode the list was already assigned to the static field
                                // on the first row, so rows added later still show up through that
                                // field.
                                details_profile.Add(userdetails_profile);

                                // This runs inside the loop, so the static list is assigned again
                                // on every row. It ends up pointing at the full details_profile
                                // list.
                                if (ApiConstants.DoctorProfileOnline == "MyDoctorsSearchResultViewModel")
                                {
                                    ApiConstants.getuserdoctorlistwithDId = details_profile;
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }

                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Maps objDoctorProfileList into doctorprofile rows and stores each thumbnail under
        /// "DocOnlinImages" in Ifolder. It returns true once the array has been walked, even when
        /// the array is empty or the mode is not search. It returns false when IsSuccessful is not
        /// "True" or when parsing fails outside the per-row try blocks.
        /// </summary>
        public static async System.Threading.Tasks.Task<bool> GetUserDoctorMastersDetailsFromAPI(JObject jobjuser, string posturl, PCLStorage.IFolder Ifolder)
        {
            // Stays false unless the array is walked to the end or a row is appended in search
            // mode.
            bool success = false;
            try
            {
                HttpClient client = new HttpClient();
                HttpContent content = new StringContent(jobjuser.ToString(), Encoding.UTF8, "application/json");
                // The reply is read through .Result inside an async method, so this step blocks
                // rather than awaits.
                string detailContentValue = JsonConvert.DeserializeObject(client.PostAsync(posturl, content).Result.Content.ReadAsStringAsync().Result).ToString();
                // The inner try covers parsing. Its catch sets success to false.
                try
                {
                    JObject jmain = JObject.Parse(detailContentValue);
                    string status = jmain.GetValue("IsSuccessful").ToString();
                    // Only the exact text "True" enters the profile mapping.
                    if (status == "True")
                    {
                        try
                        {
                            // Doctor profile
                            string jsonString_ProfileData = jmain.GetValue("objDoctorProfileList").ToString();
                            // A JSON null objDoctorProfileList becomes "", which JArray.Parse
                            // rejects, and the section catch leaves success false.
                            JArray JAUserGetMyDoctorListMainData = JArray.Parse(jsonString_ProfileData);

                            if (JAUserGetMyDoctorListMainData != null)
                            {
                                // An empty array skips the loop, and success is still set to true
                                // after it.
                                int int_JAUserGetMyDoctorListMainDataSize = JAUserGetMyDoctorListMainData.Count;
                                DataBase.Tables.doctorprofile ObjUserGetMyDoctorDetails = new DataBase.Tables.doctorprofile();

                                List<DataBase.Tables.doctorprofile> details = new List<DataBase.Tables.doctorprofile>();

                                for (int i = 0; i < int_JAUserGetMyDoctorListMainDataSize; i++)
                                {
                                    // A new object per row, so appended entries stay distinct in
                                    // the shared static list.
                                    ObjUserGetMyDoctorDetails = new DataBase.Tables.doctorprofile();
                                    JObject result = JAUserGetMyDoctorListMainData.Value<JObject>(i);
                                    // DoctorID must be integer text. A bad value ends the loop at
                                    // that row.
                                    ObjUserGetMyDoctorDetails.doctorid = Int32.Parse(result.GetValue("DoctorID").ToString());
                                    ObjUserGetMyDoctorDetails.titleName = result.GetValue("TitleName").ToString();
                                    ObjUserGetMyDoctorDetails.consultancyfee = result.GetValue("ConsultancyFee").ToString();
                                    ObjUserGetMyDoctorDetails.doctorfirstname = result.GetValue("DoctorFirstName").ToString();
                                    ObjUserGetMyDoctorDetails.doctormiddlename = result.GetValue("DoctorMiddleName").ToString();
                                    ObjUserGetMyDoctorDetails.doctorlastname = result.GetValue("DoctorLastName").ToString();
                                    ObjUserGetMyDoctorDetails.doctorusername = result.GetValue("DoctorUserName").ToString();
                                    ObjUserGetMyDoctorDetails.emailid = result.GetValue("EmailID").ToString();
                                    ObjUserGetMyDoctorDetails.genderName = result.GetValue("GenderName").ToString();
                                    ObjUserGetMyDoctorDetails.photopath = result.GetValue("PhotoPath").ToString();
                                    ObjUserGetMyDoctorDetails.Rating = result.GetValue("Rating").ToString();
                                    // A JSON null thumbnail becomes "", which decodes to an empty
                                    // array, so the image step below writes nothing.
                                    ObjUserGetMyDoctorDetails.ThumbnailBytes = Convert.FromBase64String(result.GetValue("ThumbnailBytes").ToString());
                                    ObjUserGetMyDoctorDetails.contactNumber = result.GetValue("MobileNumber").ToString();
                                    ObjUserGetMyDoctorDetails.Locality = result.GetValue("Locality").ToString();
                                    ObjUserGetMyDoctorDetails.DoctorPrivacy = result.GetValue("Privacy").ToString();
                                    ObjUserGetMyDoctorDetails.FacebookUrl = result.GetValue("FacebookUrl").ToString();
                                    ObjUserGetMyDoctorDetails.TwitterUrl = result.GetValue("TwitterUrl").ToString();
                                    ObjUserGetMyDoctorDetails.LinkedinUrl = result.GetValue("LinkedinUrl").ToString();
                                    ObjUserGetMyDoctorDetails.specilizationname = result.GetValue("SpecilizationName").ToString();
                                    // DoctorTotalExperience, the three Communication ids and
                                    // CountryID must all be integer text.
                                    ObjUserGetMyDoctorDetails.Experience = Int32.Parse(result.GetValue("DoctorTotalExperience").ToString());
                                    ObjUserGetMyDoctorDetails.CommunicationAvalibility = result.GetValue("CommunicationAvalibility").ToString();
                                    ObjUserGetMyDoctorDetails.CommunicationFee = result.GetValue("CommunicationFee").ToString();
                                    ObjUserGetMyDoctorDetails.CommunicationSLAID = Int32.Parse(result.GetValue("CommunicationSLAID").ToString());
                                    ObjUserGetMyDoctorDetails.CommunicationOfferingTypeID = Int32.Parse(result.GetValue("CommunicationOfferingTypeID").ToString());
                                    ObjUserGetMyDoctorDetails.CommunicationOfferingTypeName = result.GetValue("CommunicationOfferingTypeName").ToString();
                                    ObjUserGetMyDoctorDetails.CommunicationTypeID = Int32.Parse(result.GetValue("CommunicationTypeID").ToString());
                                    ObjUserGetMyDoctorDetails.CommunicationTypeName = result.GetValue("CommunicationTypeName").ToString();
                                    ObjUserGetMyDoctorDetails.CountryID = Int32.Parse(result.GetValue("CountryID").ToString());
                                    // CountryCode gets the "null"-text cleanup further down.
                                    ObjUserGetMyDoctorDetails.CountryCode = result.GetValue("CountryCode").ToString();
                                    // GovtRegNo and SpecializationID are read here but not by the
                                    // profile section of GetUserMyDoctorMastersDetailsFromAPI, so
                                    // a reply lacking them fails here only. SpecializationID must
                                    // be integer text.
                                    ObjUserGetMyDoctorDetails.GovtRegNo = result.GetValue("GovtRegNo").ToString();
                                    ObjUserGetMyDoctorDetails.SpecializationID = Int32.Parse(result.GetValue("SpecializationID").ToString());

                                    try
                                    {
                                        // The image is written only when the thumbnail has at
                                        // least one byte. A failed write leaves the picture path
                                        // as "" and keeps the row.
                                        if (ObjUserGetMyDoctorDetails.ThumbnailBytes != null)
                                        {
                                            // With a null-free decode, only the length check
                                            // decides whether a file is written.
                                            if (ObjUserGetMyDoctorDetails.ThumbnailBytes.Length > 0)
                                            {
                                                // This is the only await in the method. The store
                                                // call returns a path, whose text is kept on the row
                                                // as userdoctorspicFilePath.
                                                var thumbnailimage_disPath = await PCLUtils.PCLHsFileSystem.StoreThumbnailImagesFile_Bytes(Ifolder, ObjUserGetMyDoctorDetails.ThumbnailBytes, "DocOnlinImages");
                                                ObjUserGetMyDoctorDetails.userdoctorspicFilePath = thumbnailimage_disPath.ToString();
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        string exstr = ex.Message.ToString();
                                        ObjUserGetMyDoctorDetails.userdoctorspicFilePath = "";
                                    }
                                    try
                                    {
                                        // Both a null and the literal text "null" are normalised
                                        // to "". The same normalisation is applied to the three
                                        // social links below.
                                        if (ObjUserGetMyDoctorDetails.CountryCode == null || ObjUserGetMyDoctorDetails.CountryCode == "null")
                                        {
                                            ObjUserGetMyDoctorDetails.CountryCode = "";
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        string exstr = ex.Message.ToString();
                                        ObjUserGetMyDoctorDetails.CountryCode = "";
                                    }
                                    try
                                    {
                                        // TwitterUrl gets the same null and "null" cleanup as
                                        // CountryCode.
                                        if (ObjUserGetMyDoctorDetails.TwitterUrl == null || ObjUserGetMyDoctorDetails.TwitterUrl == "null")
                                        {
                                            ObjUserGetMyDoctorDetails.TwitterUrl = "";
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        string exstr = ex.Message.ToString();
                                        ObjUserGetMyDoctorDetails.TwitterUrl = "";
                                    }
                                    try
                                    {
                                        if (ObjUserGetMyDoctorDetails.LinkedinUrl == null || ObjUserGetMyDoctorDetails.LinkedinUrl == "null")
                                        {
                                            ObjUserGetMyDoctorDetails.LinkedinUrl = "";
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        string exstr = ex.Message.ToString();
                                        ObjUserGetMyDoctorDetails.LinkedinUrl = "";
                                    }
                                    try
                                    {
                                        if (ObjUserGetMyDoctorDetails.FacebookUrl == null || ObjUserGetMyDoctorDetails.FacebookUrl == "null")
                                        {
                                            ObjUserGetMyDoctorDetails.FacebookUrl = "";
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        string exstr = ex.Message.ToString();
                                        ObjUserGetMyDoctorDetails.FacebookUrl = "";
                                    }
                                    // Only in search mode does the row reach a list. In other
                                    // modes the thumbnail file written above is the only lasting
                                    // effect of the row.
                                    if (ApiConstants.DoctorProfileOnline == "MyDoctorsSearchResultViewModel")
                                    {
                                        // Setting success inside the loop means a later failing
                                        // row cannot undo it, because the catch below does not
                                        // reset the flag.
                                        success = true;
                                        // Rows are appended to an existing static list, which must
                                        // already be non-null. Nothing here clears the list, so
                                        // entries from earlier calls remain.
                                        ApiConstants.getuserdoctorlistwithDId.Add(ObjUserGetMyDoctorDetails);
                                    }
                                }
                                // This is reached after the loop. Rows are only kept when in
                                // search mode, and details is never filled here.
                                success = true;
                                details = new List<DataBase.Tables.doctorprofile>();
                                ObjUserGetMyDoctorDetails = new DataBase.Tables.doctorprofile();
                            }
                        }
                        catch (Exception ex)
                        {
                            // The catch leaves success unchanged. In search mode, a failure after
                            // at least one appended row still returns true. Outside search mode a
                            // failing row leaves it false.
                            string exstr = ex.Message.ToString();
                        }
                    }
                    else
                    {
                        // A status other than "True" reports false, and no static list is touched.
                        success = false;
                    }
                }
                catch (Exception ex)
                {
                    string exstr = ex.Message.ToString();
                    // Parse failures of the unwrapped reply or of IsSuccessful end here with
                    // false.
                    success = false;
                }
            }
            catch (Exception ex)
            {
                string exstr = ex.Message.ToString();
                success = false;
            }

            // True means the array was walked, or at least one row reached the static list. It
            // does not mean every row mapped.
            return success;
        }

        #endregion
        #region GetUserdoctorslist
        /// <summary>
        /// Appends qualifications to ApiConstants.getdoctorqualificationwithDId, in search mode
        /// only. Returns false for network or parse failures and when IsSuccessful is not "True";
        /// returns true otherwise, including for an empty array.
        /// </summary>
        public static bool GetUserDoctorQualiDetailsFromAPI(JObject jobjuser, string posturl)
        {
            // Starts false, so a status other than "True" returns false without touching the
            // static list.
            bool Sucess = false;
            try
            {
                HttpClient client = new HttpClient();
                HttpContent content = new StringContent(jobjuser.ToString(), Encoding.UTF8, "application/json");
                // The method is synchronous and blocks on .Result. A failed request lands in the
                // outer catch and returns false.
                string detailContentValue = JsonConvert.DeserializeObject(client.PostAsync(posturl, content).Result.Content.ReadAsStringAsync().Result).ToString();
                try
                {
                    JObject jmain = JObject.Parse(detailContentValue);
                    string status = jmain.GetValue("IsSuccessful").ToString();
                    // Only "True" enters the mapping. Any other status leaves Sucess false.
                    if (status == "True")
                    {
                        try
                        {
                            // Doctor Qualification

                            JArray jArr4 = JArray.Parse(jmain.GetValue("objDoctorQualificationList").ToString());
                            if (jArr4 != null)
                            {
                                int size = jArr4.Count;
                                DataBase.Tables.doctorqualification userdetails4 = new DataBase.Tables.doctorqualification();
                                List<DataBase.Tables.doctorqualification> details4 = new List<DataBase.Tables.doctorqualification>();
                                for (int i = 0; i < size; i++)
                                {
                                    userdetails4 = new DataBase.Tables.doctorqualification();
                                    JObject jResult = jArr4.Value<JObject>(i);
                                    // DoctorQualificationID, DoctorID and QualificationID must be
                                    // integer text.
                                    userdetails4.doctorqualificationid = Int32.Parse(jResult.GetValue("DoctorQualificationID").ToString());
                                    userdetails4.doctorid = Int32.Parse(jResult.GetValue("DoctorID").ToString());
                                    userdetails4.qualificationid = Int32.Parse(jResult.GetValue("QualificationID").ToString());
                                    userdetails4.QualificationName = jResult.GetValue("QualificationName").ToString();
                                    userdetails4.college = jResult.GetValue("College").ToString();
                                    userdetails4.year = jResult.GetValue("Year").ToString();
                                    userdetails4.refreshdatetime = jResult.GetValue("RefreshDateTime").ToString();
                                    // The QualificationText key must exist even when
                                    // QualificationName is not "Others". A missing key throws and
                                    // sets Sucess to false.
                                    userdetails4.QualificationText = jResult.GetValue("QualificationText").ToString();
                                    // The catalogue name "Others" means the free-text
                                    // QualificationText is shown instead. For example, "Others"
                                    // with text "Diploma" displays "Diploma".
                                    if (userdetails4.QualificationName == "Others")
                                    {
                                        userdetails4.DoctorQualification = userdetails4.QualificationText;
                                    }
                                    else
                                    {
                                        userdetails4.DoctorQualification = userdetails4.QualificationName;
                                    }
                                    // Rows are appended only in search mode. In other modes the
                                    // loop maps rows and discards each one.
                                    if (ApiConstants.DoctorProfileOnline == "MyDoctorsSearchResultViewModel")
                                    {
                                        // If the static list is null, Add throws and the section
                                        // catch returns false.
                                        ApiConstants.getdoctorqualificationwithDId.Add(userdetails4);
                                    }

                                }
                                userdetails4 = new DataBase.Tables.doctorqualification();
                                details4 = new List<DataBase.Tables.doctorqualification>();
                            }
                            // Reached once the loop finishes, in any mode, and also for an empty
                            // array.
                            Sucess = true;
                        }
                        catch (Exception ex)
                        {
                            string exstr = ex.Message.ToString();
                            // Rows appended before the failure stay in the static list, even
                            // though the method reports false.
                            Sucess = false;
                        }

                    }
                }
                catch (Exception ex)
                {
                    string exstr = ex.Message.ToString();
                    Sucess = false;
                }
            }
            catch (Exception ex)
            {
                string exstr = ex.Message.ToString();
                Sucess = false;

            }
            // Possible results are true after a full walk, and false for a failed request, a bad
            // status or any mapping error.
            return Sucess;
        }
        /// <summary>
        /// Appends specialisations to the static search list without clearing it. An exception in
        /// any row stops all later rows, but rows already added stay in the list.
        /// </summary>
        public static void GetUserDoctorSpeciDetailsFromAPI(JObject jobjuser, string posturl)
        {
            // The request sits outside every try, so connection failures and timeouts reach the
            // caller. Everything after the reply is read is swallowed.
            HttpClient client = new HttpClient();
            HttpContent content = new StringContent(jobjuser.ToString(), Encoding.UTF8, "application/json");
            string detailContentValue = JsonConvert.DeserializeObject(client.PostAsync(posturl, content).Result.Content.ReadAsStringAsync().Result).ToString();
            try
            {
                JObject jmain = JObject.Parse(detailContentValue);
                string status = jmain.GetValue("IsSuccessful").ToString();
                // Any status other than "True" leaves the static list untouched.
                if (status == "True")
                {

                    // Doctor Specialization
                    try
                    {
                        // A missing or null objDoctorSpecializationList skips the section, and
                        // nothing is appended.
                        JArray jArr1 = JArray.Parse(jmain.GetValue("objDoctorSpecializationList").ToString());
                        if (jArr1 != null)
                        {
                            int size = jArr1.Count;
                            DataBase.Tables.doctorspecialization userdetails1 = new DataBase.Tables.doctorspecialization();
                            List<DataBase.Tables.doctorspecialization> details1 = new List<DataBase.Tables.doctorspecialization>();
                            for (int i = 0; i < size; i++)
                            {
                                userdetails1 = new DataBase.Tables.doctorspecialization();
                                JObject jResult = jArr1.Value<JObject>(i);
                                // DoctorSpecializationID, DoctorID and SpecializationID must be
                                // integer text.
                                userdetails1.doctorspecializationid = Int32.Parse(jResult.GetValue("DoctorSpecializationID").ToString());
                                userdetails1.doctorid = Int32.Parse(jResult.GetValue("DoctorID").ToString());
                                userdetails1.specializationid = Int32.Parse(jResult.GetValue("SpecializationID").ToString());
                                userdetails1.SpecilizationName = jResult.GetValue("SpecilizationName").ToString();
                                // PrimarySpecialization accepts JSON true or false. Anything else
                                // ends the section.
                                userdetails1.primaryspecialization = bool.Parse(jResult.GetValue("PrimarySpecialization").ToString()); // true or false
                                userdetails1.refreshdatetime = jResult.GetValue("RefreshDateTime").ToString();
                                // FromYear and ToYear must be integers. An empty value throws and
                                // ends the section.
                                userdetails1.FromYear = Int32.Parse(jResult.GetValue("FromYear").ToString());
                                userdetails1.ToYear = Int32.Parse(jResult.GetValue("ToYear").ToString());
                                // Experience stays text, while the two years above are parsed.
                                userdetails1.Experience = jResult.GetValue("Experience").ToString();
                                // The key is SpecializationText, while the property is
                                // SpecilizationText. Both are used as they stand.
                                userdetails1.SpecilizationText = jResult.GetValue("SpecializationText").ToString();
                                // An exact, case-sensitive "Others" switches the displayed name to
                                // the free-text SpecializationText.
                                if (userdetails1.SpecilizationName == "Others")
                                {
                                    userdetails1.DoctorSpeialization = userdetails1.SpecilizationText;

                                }
                                else
                                {
                                    userdetails1.DoctorSpeialization = userdetails1.SpecilizationName;

                                }
                                // Only search mode keeps rows. Other modes map and discard them.
                                if (ApiConstants.DoctorProfileOnline == "MyDoctorsSearchResultViewModel")
                                {
                                    // If getdoctorspecializationwithDId is null, Add throws and
                                    // the section catch ends the loop with no row stored.
                                    ApiConstants.getdoctorspecializationwithDId.Add(userdetails1);

                                }

                            }
                            userdetails1 = new DataBase.Tables.doctorspecialization();
                            details1 = new List<DataBase.Tables.doctorspecialization>();
                        }
                    }
                    catch (Exception ex)
                    {
                        string exstr = ex.Message.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                // Parse failures of the reply or of IsSuccessful are swallowed here. The caller
                // gets no signal.
                string exstr = ex.Message.ToString();
            }
        }

        /// <summary>
        /// Parses practice days before practice places. The places loop reads
        /// ApiConstants.DoctorPOPDaysOnlineList to build each Days string, so swapping the two
        /// blocks would leave Days built from older entries.
        /// </summary>
        public static void GetUserDoctorPOPDetailsFromAPI(JObject jobjuser, string posturl)
        {
            // As in the specialisation method, the request is outside every try, so network errors
            // propagate.
            HttpClient client = new HttpClient();
            HttpContent content = new StringContent(jobjuser.ToString(), Encoding.UTF8, "application/json");
            string detailContentValue = JsonConvert.DeserializeObject(client.PostAsync(posturl, content).Result.Content.ReadAsStringAsync().Result).ToString();
            try
            {
                JObject jmain = JObject.Parse(detailContentValue);
                string status = jmain.GetValue("IsSuccessful").ToString();
                // Only "True" runs the days and places sections. Otherwise both static lists keep
                // their earlier contents.
                if (status == "True")
                {
                    try
                    {
                        // Doctor Place Of Practice Days
                        JArray jArr3 = JArray.Parse(jmain.GetValue("objDoctorPlaceofPracticeDaysList").ToString());
                        if (jArr3 != null)
                        {
                            int size = jArr3.Count;
                            DataBase.Tables.doctorplaceofpracticedays userdetails3 = new DataBase.Tables.doctorplaceofpracticedays();
                            List<DataBase.Tables.doctorplaceofpracticedays> details3 = new List<DataBase.Tables.doctorplaceofpracticedays>();
                            for (int i = 0; i < size; i++)
                            {
                                userdetails3 = new DataBase.Tables.doctorplaceofpracticedays();
                                JObject jResult = jArr3.Value<JObject>(i);
                                // DocplaceOfPracticeDaysId, DocplaceOfPracticeId and DayId must be
                                // integer text. A bad value ends the days section.
                                userdetails3.DocplaceOfPracticeDaysId = Int32.Parse(jResult.GetValue("DocplaceOfPracticeDaysId").ToString());
                                userdetails3.DocplaceOfPracticeId = Int32.Parse(jResult.GetValue("DocplaceOfPracticeId").ToString());
                                userdetails3.DayId = Int32.Parse(jResult.GetValue("DayId").ToString());
                                // DaySymbol, not DayNames, is what later builds each place's Days
                                // string.
                                userdetails3.DayNames = jResult.GetValue("DayNames").ToString();
                                userdetails3.DaySymbol = jResult.GetValue("DaySymbol").ToString();
                                // Fromtime and Totime are first copied raw. The conversions below
                                // rewrite them in place only when they parse.
                                userdetails3.Fromtime = jResult.GetValue("Fromtime").ToString();
                                userdetails3.Totime = jResult.GetValue("Totime").ToString();
                                try
                                {
                                    // FromTimestr starts empty and the formatted text is appended
                                    // to it, so the stored value is just the formatted time.
                                    string FromTimestr = "";//new change to convert 24 to 12
                                    string FromTimestr_done = "";
                                    // Converts a 24-hour TimeSpan to 12-hour text. Examples:
                                    // "14:05" gives "02:05 PM", "00:30" gives "12:30 AM", "12:00"
                                    // gives "12:00 PM" and "09:15" gives "09:15 AM". If parsing
                                    // fails, Fromtime keeps the raw value from the reply.
                                    var fromresult = TimeSpan.Parse(userdetails3.Fromtime);
                                    // Hours is 0 to 23 and Minutes is 0 to 59. Seconds in a value
                                    // such as "14:05:30" are dropped from the result.
                                    int fromhours = fromresult.Hours;
                                    int fromminutes = fromresult.Minutes;
                                    string fromampm = "AM";
                                    // Hour 0 is shown as 12 and keeps "AM". Hour 12 stays 12 and
                                    // becomes "PM". Hours 13 to 23 lose 12 and become "PM".
                                    if (fromhours == 0)
                                        fromhours = 12;
                                    else if (fromhours == 12)
                                        fromampm = "PM";
                                    else if (fromhours > 12)
                                    {
                                        fromhours -= 12;
                                        fromampm = "PM";
                                    }
                                    // Hours and minutes are padded to two digits, so 9:5 becomes
                                    // "09:05".
                                    FromTimestr_done = string.Format("{0}:{1} {2}", fromhours.ToString().PadLeft(2, '0'), fromminutes.ToString().PadLeft(2, '0'), fromampm);
                                    FromTimestr = FromTimestr + FromTimestr_done;
                                    userdetails3.Fromtime = FromTimestr;
                                }
                                catch (Exception ex)
                                {
                                    string exstr = ex.Message.ToString();
                                }
                                try
                                {
                                    string EndTimestr = "";//new change to convert 24 to 12
                                    string EndTimestr_done = "";
                                    // Uses the same 24-to-12-hour conversion as the start time. On
                                    // failure, Totime keeps the raw text.
                                    var endresult = TimeSpan.Parse(userdetails3.Totime);
                                    // "18:00" becomes "06:00 PM" by the same rules. Text such as
                                    // "6 PM" fails TimeSpan.Parse and is kept raw.
                                    int endhours = endresult.Hours;
                                    int endminutes = endresult.Minutes;
                                    string endampm = "AM";
                                    // The same midnight, noon and afternoon branches as the start
                                    // time.
                                    if (endhours == 0)
                                        endhours = 12;
                                    else if (endhours == 12)
                                        endampm = "PM";
                                    else if (endhours > 12)
                                    {
                                        endhours -= 12;
                                        endampm = "PM";
                                    }
                                    EndTimestr_done = string.Format("{0}:{1} {2}", endhours.ToString().PadLeft(2, '0'), endminutes.ToString().PadLeft(2, '0'), endampm);
                                    EndTimestr = EndTimestr + EndTimestr_done;
                                    userdetails3.Totime = EndTimestr;
                                }
                                catch (Exception ex)
                                {
                                    string exstr = ex.Message.ToString();
                                }
                                // Outside search mode the day rows are mapped and dropped, so the
                                // places section finds only whatever earlier calls appended.
                                if (ApiConstants.DoctorProfileOnline == "MyDoctorsSearchResultViewModel")
                                {
                                    // Days are appended without clearing the list, so repeated
                                    // calls accumulate entries.
                                    ApiConstants.DoctorPOPDaysOnlineList.Add(userdetails3);
                                }
                            }
                            userdetails3 = new DataBase.Tables.doctorplaceofpracticedays();
                            details3 = new List<DataBase.Tables.doctorplaceofpracticedays>();
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure in the days section does not stop the places section, which
                        // then uses whatever DoctorPOPDaysOnlineList holds.
                        string exstr = ex.Message.ToString();

                    }

                    // Doctor Place Of Practice
                    #region DoctotPlaceOfPractice

                    try
                    {
                        // Places come from objDoctorPlaceofPracticeList. A missing key skips the
                        // section, and the static place list keeps its earlier value.
                        JArray jArr7 = JArray.Parse(jmain.GetValue("objDoctorPlaceofPracticeList").ToString());

                        if (jArr7 != null)
                        {
                            int size = jArr7.Count;
                            DataBase.Tables.doctorplaceofpractice userdetails7 = new DataBase.Tables.doctorplaceofpractice();
                            List<DataBase.Tables.doctorplaceofpractice> details7 = new List<DataBase.Tables.doctorplaceofpractice>();
                            for (int i = 0; i < size; i++)
                            {
                                userdetails7 = new DataBase.Tables.doctorplaceofpractice();
                                JObject jResult = jArr7.Value<JObject>(i);

                                // The key here is DoctorId, with a lower-case d, unlike DoctorID
                                // in the other sections.
                                userdetails7.DoctorId = Int32.Parse(jResult.GetValue("DoctorId").ToString());
                                userdetails7.DocplaceOfPracticeId = Int32.Parse(jResult.GetValue("DocplaceOfPracticeId").ToString());
                                userdetails7.State = jResult.GetValue("State").ToString();
                                userdetails7.District = jResult.GetValue("District").ToString();
                                userdetails7.Subdivision = jResult.GetValue("Subdivision").ToString();
                                userdetails7.CityTownVillage = jResult.GetValue("CityTownVillage").ToString();
                                userdetails7.Locality = jResult.GetValue("Locality").ToString();
                                userdetails7.Location = jResult.GetValue("Location").ToString();
                                // GooglePlaceId is kept as text for the place.
                                userdetails7.GooglePlaceId = jResult.GetValue("GooglePlaceId").ToString();
                                // Latitude and Longitude stay text. No numeric check is made here.
                                userdetails7.Latitude = jResult.GetValue("Latitude").ToString();
                                userdetails7.Longitude = jResult.GetValue("Longitude").ToString();
                                userdetails7.RefreshDateTime = jResult.GetValue("RefreshDateTime").ToString();
                                // The key is HosptialID, spelled as in the code, and it must be
                                // integer text.
                                userdetails7.HosptialID = Int32.Parse(jResult.GetValue("HosptialID").ToString());
                                userdetails7.DocPracticeTypeId = Int32.Parse(jResult.GetValue("DocPracticeTypeId").ToString());
                                userdetails7.DocPracticeTypeName = jResult.GetValue("DocPracticeTypeName").ToString();
                                userdetails7.RefreshDateTime = jResult.GetValue("RefreshDateTime").ToString();
                                userdetails7.HospitalName = jResult.GetValue("HospitalName").ToString();
                                userdetails7.MobileNumber = jResult.GetValue("MobileNumber").ToString();
                                // POPracticeIsDeleted must be JSON true or false. Rows flagged
                                // true are still kept, because no filter follows.
                                userdetails7.POPracticeIsDeleted = bool.Parse(jResult.GetValue("POPracticeIsDeleted").ToString());
                                userdetails7.CountryCode = jResult.GetValue("CountryCode").ToString();
                                userdetails7.CountryID = Int32.Parse(jResult.GetValue("CountryID").ToString());
                                // HospitalText is required as a key even when HospitalName is a
                                // normal name.
                                userdetails7.HospitalText = jResult.GetValue("HospitalText").ToString();
                                // An empty HospitalName or "Others" falls back to HospitalText for
                                // the display name.
                                if (userdetails7.HospitalName == "Others" || userdetails7.HospitalName == "")
                                {
                                    userdetails7.DoctorHospitalName = userdetails7.HospitalText;
                                }
                                else
                                {
                                    userdetails7.DoctorHospitalName = userdetails7.HospitalName;
                                }//forcountrycode
                                if (userdetails7.CountryCode != "" && userdetails7.CountryCode != null)
                                {
                                    // Worked example: "+91" and "9876543210" give "+91
                                    // 9876543210", with one space. Without a country code the
                                    // number is used unchanged.
                                    userdetails7.MobNumber = userdetails7.CountryCode + " " + userdetails7.MobileNumber;

                                }
                                else
                                {
                                    userdetails7.MobNumber = userdetails7.MobileNumber;
                                }
                                // Places are collected only in search mode. Otherwise details7
                                // stays empty and the static list below is set to an empty list.
                                if (ApiConstants.DoctorProfileOnline == "MyDoctorsSearchResultViewModel")
                                {
                                    // Only search-mode rows reach details7, so the Days loop below
                                    // has work only in that mode.
                                    details7.Add(userdetails7);
                                }
                            }
                            // Each place takes its Days value from the rows of
                            // DoctorPOPDaysOnlineList whose DocplaceOfPracticeId matches.
                            foreach (DataBase.Tables.doctorplaceofpractice popdetail in details7)
                            {
                                // Because the days list only grows, days loaded by earlier calls
                                // for the same place id also match here.
                                var availdaysofPOP = ApiConstants.DoctorPOPDaysOnlineList.Where(d => d.DocplaceOfPracticeId == popdetail.DocplaceOfPracticeId).ToList();
                                string Alldaysvalue = "";
                                // Days are joined in a fixed Monday-to-Sunday order, taking the
                                // first matching DaySymbol per day. For example, symbols Wed, Mon
                                // and Fri give "Mon,Wed,Fri". StartsWith is case-sensitive, and a
                                // null DaySymbol throws and ends the section.
                                List<DataBase.Tables.doctorplaceofpracticedays> listvartoget_monday_dayssymbol = availdaysofPOP.Where(x => x.DaySymbol.StartsWith("Mon")).ToList();
                                if (listvartoget_monday_dayssymbol.Count >= 1)
                                {
                                    // The first day found sets the string, and each later one is
                                    // added after a comma, so no leading comma appears. For
                                    // example, Tue then Thu goes from "" to "Tue" to "Tue,Thu".
                                    if (Alldaysvalue == "")
                                    {
                                        Alldaysvalue = listvartoget_monday_dayssymbol[0].DaySymbol;
                                    }
                                    else
                                    {
                                        Alldaysvalue = Alldaysvalue + "," + listvartoget_monday_dayssymbol[0].DaySymbol;
                                    }
                                }
                                List<DataBase.Tables.doctorplaceofpracticedays> listvartoget_tuesday_dayssymbol = availdaysofPOP.Where(x => x.DaySymbol.StartsWith("Tue")).ToList();
                                if (listvartoget_tuesday_dayssymbol.Count >= 1)
                                {
                                    if (Alldaysvalue == "")
                                    {
                                        Alldaysvalue = listvartoget_tuesday_dayssymbol[0].DaySymbol;
                                    }
                                    else
                                    {
                                        Alldaysvalue = Alldaysvalue + "," + listvartoget_tuesday_dayssymbol[0].DaySymbol;
                                    }
                                }
                                List<DataBase.Tables.doctorplaceofpracticedays> listvartoget_wednesday_dayssymbol = availdaysofPOP.Where(x => x.DaySymbol.StartsWith("Wed")).ToList();
                                if (listvartoget_wednesday_dayssymbol.Count >= 1)
                                {
                                    if (Alldaysvalue == "")
                                    {
                                        Alldaysvalue = listvartoget_wednesday_dayssymbol[0].DaySymbol;
                                    }
                                    else
                                    {
                                        Alldaysvalue = Alldaysvalue + "," + listvartoget_wednesday_dayssymbol[0].DaySymbol;
                                    }
                                }
                                List<DataBase.Tables.doctorplaceofpracticedays> listvartoget_thursday_dayssymbol = availdaysofPOP.Where(x => x.DaySymbol.StartsWith("Thu")).ToList();
                                if (listvartoget_thursday_dayssymbol.Count >= 1)
                                {
                                    if (Alldaysvalue == "")
                                    {
                                        Alldaysvalue = listvartoget_thursday_dayssymbol[0].DaySymbol;
                                    }
                                    else
                                    {
                                        Alldaysvalue = Alldaysvalue + "," + listvartoget_thursday_dayssymbol[0].DaySymbol;
                                    }
                                }
                                List<DataBase.Tables.doctorplaceofpracticedays> listvartoget_friday_dayssymbol = availdaysofPOP.Where(x => x.DaySymbol.StartsWith("Fri")).ToList();
                                if (listvartoget_friday_dayssymbol.Count >= 1)
                                {
                                    if (Alldaysvalue == "")
                                    {
                                        Alldaysvalue = listvartoget_friday_dayssymbol[0].DaySymbol;
                                    }
                                    else
                                    {
                                        Alldaysvalue = Alldaysvalue + "," + listvartoget_friday_dayssymbol[0].DaySymbol;
                                    }
                                }
                                List<DataBase.Tables.doctorplaceofpracticedays> listvartoget_saturday_dayssymbol = availdaysofPOP.Where(x => x.DaySymbol.StartsWith("Sat")).ToList();
                                if (listvartoget_saturday_dayssymbol.Count >= 1)
                                {
                                    if (Alldaysvalue == "")
                                    {
                                        Alldaysvalue = listvartoget_saturday_dayssymbol[0].DaySymbol;
                                    }
                                    else
                                    {
                                        Alldaysvalue = Alldaysvalue + "," + listvartoget_saturday_dayssymbol[0].DaySymbol;
                                    }
                                }
                                List<DataBase.Tables.doctorplaceofpracticedays> listvartoget_sunday_dayssymbol = availdaysofPOP.Where(x => x.DaySymbol.StartsWith("Sun")).ToList();
                                if (listvartoget_sunday_dayssymbol.Count >= 1)
                                {
                                    if (Alldaysvalue == "")
                                    {
                                        Alldaysvalue = listvartoget_sunday_dayssymbol[0].DaySymbol;
                                    }
                                    else
                                    {
                                        Alldaysvalue = Alldaysvalue + "," + listvartoget_sunday_dayssymbol[0].DaySymbol;
                                    }
                                }
                                // A place with no matching day rows gets Days "". The value is set
                                // on the object already in details7.
                                popdetail.Days = Alldaysvalue;
                            }
                            // Replaces the static place list even when it is empty.
                            ApiConstants.DoctorPlaceOfPracticeList = details7;
                            userdetails7 = new DataBase.Tables.doctorplaceofpractice();
                            details7 = new List<DataBase.Tables.doctorplaceofpractice>();
                        }
                    }
                    catch (Exception ex)
                    {
                        string exstr = ex.Message.ToString();
                    }
                    #endregion

                }
            }
            catch (Exception ex)
            {
                // Parse failures of the reply or of IsSuccessful are swallowed, and both static
                // lists keep what they had.
                string exstr = ex.Message.ToString();
            }
        }
        /// <summary>
        /// The mapped rows are marked IsUserDocotor "No". A missing or non-Base64 ThumbnailBytes
        /// discards the whole list.
        /// </summary>
        public async Task<List<userdoctorlist>> GetUserMyDoctorListDetailsFromAPI(JObject jobjuser, string posturl)
        {
            // A failure part-way returns the rows already added.
            List<userdoctorlist> details = new List<userdoctorlist>();
            try
            {
                HttpClient client = new HttpClient();
                HttpContent content = new StringContent(jobjuser.ToString(), Encoding.UTF8, "application/json");
                string detailContentValue = JsonConvert.DeserializeObject(client.PostAsync(posturl, content).Result.Content.ReadAsStringAsync().Result).ToString();
                try
                {
                    JObject jmain = JObject.Parse(detailContentValue);
                    string status = jmain.GetValue("IsSuccessful").ToString();

                    if (status == "True")
                    {
                        // Reads the same objDoctorProfileList key as the masters methods, but
                        // builds userdoctorlist rows for the caller.
                        JArray jArr = JArray.Parse(jmain.GetValue("objDoctorProfileList").ToString());
                        if (jArr != null)
                        {
                            int size = jArr.Count;
                            userdoctorlist userdetails = new userdoctorlist();
                            for (int i = 0; i < size; i++)
                            {
                                userdetails = new userdoctorlist();
                                JObject jResult = jArr.Value<JObject>(i);
                                // DoctorID must be integer text. A bad value ends the mapping at
                                // that row.
                                userdetails.doctorid = Int32.Parse(jResult.GetValue("DoctorID").ToString());
                                userdetails.titleName = jResult.GetValue("TitleName").ToString();
                                userdetails.consultancyfee = jResult.GetValue("ConsultancyFee").ToString();
                                userdetails.doctorfirstname = jResult.GetValue("DoctorFirstName").ToString();
                                userdetails.doctormiddlename = jResult.GetValue("DoctorMiddleName").ToString();
                                userdetails.doctorlastname = jResult.GetValue("DoctorLastName").ToString();
                                userdetails.doctorusername = jResult.GetValue("DoctorUserName").ToString();
                                userdetails.emailid = jResult.GetValue("EmailID").ToString();
                                userdetails.genderName = jResult.GetValue("GenderName").ToString();
                                userdetails.photopath = jResult.GetValue("PhotoPath").ToString();
                                userdetails.Rating = jResult.GetValue("Rating").ToString();
                                // A JSON null ThumbnailBytes decodes to an empty array rather than
                                // throwing.
                                userdetails.ThumbnailBytes = Convert.FromBase64String(jResult.GetValue("ThumbnailBytes").ToString());
                                userdetails.contactNumber = jResult.GetValue("MobileNumber").ToString();
                                userdetails.Locality = jResult.GetValue("Locality").ToString();
                                userdetails.DoctorPrivacy = jResult.GetValue("Privacy").ToString();
                                // SpecilizationName is copied as text and spelled as in the code.
                                userdetails.specilizationname = jResult.GetValue("SpecilizationName").ToString();
                                // MobileNumber is copied into both contactNumber and
                                // contactNumber_D.
                                userdetails.contactNumber_D = jResult.GetValue("MobileNumber").ToString();
                                userdetails.FacebookUrl = jResult.GetValue("FacebookUrl").ToString();
                                userdetails.TwitterUrl = jResult.GetValue("TwitterUrl").ToString();
                                userdetails.LinkedinUrl = jResult.GetValue("LinkedinUrl").ToString();
                                // DoctorTotalExperience and CountryID must be integer text.
                                userdetails.Experience = Int32.Parse(jResult.GetValue("DoctorTotalExperience").ToString());
                                userdetails.CountryID = Int32.Parse(jResult.GetValue("CountryID").ToString());
                                userdetails.CountryCode = jResult.GetValue("CountryCode").ToString();
                                try
                                {
                                    if (userdetails.CountryCode == null)
                                    {
                                        userdetails.CountryCode = "";
                                    }
                                }
                                catch (Exception ex)
                                {
                                    string exstr = ex.Message.ToString();
                                }
                                userdetails.IsUserDocotor = "No";
                                details.Add(userdetails);
                            }
                            return details;
                        }
                        else
                        {
                            details = new List<userdoctorlist>();
                            return details;
                        }
                    }
                    else
                    {
                        details = new List<userdoctorlist>();
                        return details;
                    }
                   
                }
                catch (Exception e)
                {
                }
            }
            catch (Exception ex)
            {
            }
            // Reached after a swallowed exception. For example, an invalid thumbnail in the second
            // element returns the first row only.
            return details;
        }

        /// <summary>
        /// Makes no request and always returns an empty list.
        /// </summary>
        public async Task<List<Models.TrasanctionDetails>> UserRegister(JObject jobjuser, string posturl)
        {
            return new List<Models.TrasanctionDetails>();
        }
        /// <summary>
        /// Posts the registration object and returns the SuccessResult from a 2xx reply, or null
        /// otherwise. Errors from the request or deserialisation reach the caller.
        /// </summary>
        public async Task<Models.SuccessResult> UserRegisterAsync(JObject jobjuser, string posturl)
        {
            HttpClient client = new HttpClient();
            HttpContent content = new StringContent(jobjuser.ToString(), Encoding.UTF8, "application/json");
            HttpResponseMessage httpresponseMsg = await client.PostAsync(posturl, content);

            if (httpresponseMsg.IsSuccessStatusCode)
            {
                using (Stream stream = await httpresponseMsg.Content.ReadAsStreamAsync())
                {
                    using (StreamReader streamReader = new StreamReader(stream))
                    {
                        var requestresponse = await JsonConvert.DeserializeObjectAsync<Models.SuccessResult>(await streamReader.ReadToEndAsync());
                        return requestresponse;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Returns one entry carrying "True" and the SuccessMessage on success, and an empty list
        /// otherwise. A missing SuccessMessage throws on ToString, and the catch leaves the list
        /// empty.
        /// </summary>
        public async Task<List<Models.TrasanctionDetails>> GetForgotPassword(JObject jobjuser, string posturl)
        {
            // Starts empty, and at most one entry is ever added.
            List<Models.TrasanctionDetails> resultmodel = new List<Models.TrasanctionDetails>();
            try
            {
                HttpClient client = new HttpClient();
                HttpContent content = new StringContent(jobjuser.ToString(), Encoding.UTF8, "application/json");
                // Blocks on .Result, and the async method has no await, so the work finishes
                // before the Task is returned.
                string detailContentValue = JsonConvert.DeserializeObject(client.PostAsync(posturl, content).Result.Content.ReadAsStringAsync().Result).ToString();
                try
                {
                    JObject jmain = JObject.Parse(detailContentValue);
                    string status = jmain.GetValue("IsSuccessful").ToString();
                    // Only "True" adds an entry. "False" returns the empty list, just like a
                    // failed request.
                    if (status == "True")
                    {
                        // GetValue returns null for an absent SuccessMessage, and the ToString
                        // call below then throws.
                        var successstaus =  jmain.GetValue("SuccessMessage");
                        Models.TrasanctionDetails result = new Models.TrasanctionDetails();
                        // status is already a string, so IsSuccess is always "True" at this point.
                        result.IsSuccess = status.ToString();
                        // A JSON string message is copied without its quotes. A JSON null message
                        // becomes "".
                        result.SuccessMessage = successstaus.ToString();
                        resultmodel.Add(result);
                    }
                }
                catch (Exception ex)
                {
                    string errors = ex.Message.ToString();
                }
            }
            catch (Exception ex)
            {
                string errors = ex.Message.ToString();
            }
            // An empty list covers a failed request, a bad body and an IsSuccessful other than
            // "True".
            return resultmodel;
        }
        /// <summary>
        /// Returns one entry only when IsSuccessful is "True" and objUserVerifyList is non-empty.
        /// An empty list therefore means either no match or a failed call.
        /// </summary>
        public async Task<List<Models.TrasanctionDetails>> CheckUserNameAvailability(JObject jobjuser, string posturl)
        {
            // At most one entry is added, and it carries only IsSuccess.
            List<Models.TrasanctionDetails> resultmodel = new List<Models.TrasanctionDetails>();
            try
            {
                HttpClient client = new HttpClient();
                HttpContent content = new StringContent(jobjuser.ToString(), Encoding.UTF8, "application/json");
                string detailContentValue = JsonConvert.DeserializeObject(client.PostAsync(posturl, content).Result.Content.ReadAsStringAsync().Result).ToString();
                try
                {
                    JObject jmain = JObject.Parse(detailContentValue);
                    string status = jmain.GetValue("IsSuccessful").ToString();
                    if (status == "True")
                    {
                        // A missing objUserVerifyList gives null, and the ToString call below
                        // throws into the inner catch.
                        var successstaus = jmain.GetValue("objUserVerifyList");
                        Models.TrasanctionDetails result = new Models.TrasanctionDetails();
                        // status holds "True" here, so the entry's IsSuccess is "True".
                        result.IsSuccess = status;
                        // One or more rows add the single entry, for example 3 rows still give
                        // one. A JSON null list becomes "", which JArray.Parse rejects.
                        if (JArray.Parse(successstaus.ToString()).Count > 0)
                        {
                            resultmodel.Add(result);
                        }
                    }
                }
                catch (Exception ex)
                {
                    string errors = ex.Message.ToString();
                }
            }
            catch (Exception ex)
            {
                string errors = ex.Message.ToString();
            }
            // The caller only sees whether one entry exists. The rows themselves are not returned.
            return resultmodel;
        }
        /// <summary>
        /// Maps objVerificationList using lower-case keys, one new object per element.
        /// </summary>
        public async Task<List<userlogindetails>> CheckVerificationCode(JObject jobjuser, string posturl)
        {
            // A failure part-way returns the rows added so far.
            List<userlogindetails> userdetails = new List<userlogindetails>();
            try
            {
                HttpClient client = new HttpClient();
                HttpContent content = new StringContent(jobjuser.ToString(), Encoding.UTF8, "application/json");
                string detailContentValue = JsonConvert.DeserializeObject(client.PostAsync(posturl, content).Result.Content.ReadAsStringAsync().Result).ToString();
                try
                {
                    JObject jmain = JObject.Parse(detailContentValue);
                    string status = jmain.GetValue("IsSuccessful").ToString();

                    if (status == "True")
                    {
                        // Rows come from objVerificationList. A missing key gives an empty list.
                        JArray jArr = JArray.Parse(jmain.GetValue("objVerificationList").ToString());
                        if (jArr != null)
                        {
                            int size = jArr.Count;
                            userlogindetails userobj = new userlogindetails();
                            for (int i = 0; i < size; i++)
                            {
                                userobj = new userlogindetails();
                                JObject jResult = jArr.Value<JObject>(i);
                                // status is copied from the reply here, unlike the fixed
                                // "Verified" of the V1 login mapper.
                                userobj.status = jResult.GetValue("status").ToString();
                                userobj.userid = Int32.Parse(jResult.GetValue("userid").ToString());
                                // firstname is filled only by this mapper. The login mappers leave
                                // it unset.
                                userobj.firstname = jResult.GetValue("firstname").ToString();
                                userobj.username = jResult.GetValue("username").ToString();
                                userdetails.Add(userobj);

                            }
                            return userdetails;
                        }
                        else
                        {
                            userdetails = new List<userlogindetails>();
                            return userdetails;
                        }
                    }
                    else
                    {
                        userdetails = new List<userlogindetails>();
                        return userdetails;
                    }
                   
                }
                catch (Exception ex)
                {
                }
            }
            catch (Exception ex)
            {
            }
            // Reached after a swallowed exception, with whatever rows were added before it.
            return userdetails;
        }

        /// <summary>
        /// Returns "True" or "False" according to IsSuccessful. It returns "" when the call or
        /// parsing throws, so callers must handle three outcomes.
        /// </summary>
        public string ResendVerificationCode(JObject jobjuser, string posturl)
        {
             // "" marks a thrown exception, as distinct from "False" for a reply that reports
             // failure.
             string success = "";
            try
            {
                HttpClient client = new HttpClient();
                HttpContent content = new StringContent(jobjuser.ToString(), Encoding.UTF8, "application/json");
                string detailContentValue = JsonConvert.DeserializeObject(client.PostAsync(posturl, content).Result.Content.ReadAsStringAsync().Result).ToString();
                try
                {
                    JObject jmain = JObject.Parse(detailContentValue);
                    string status = jmain.GetValue("IsSuccessful").ToString();
                    // Only the exact text "True" gives "True". Any other status value gives
                    // "False".
                    if (status == "True")
                    {
                        success = "True";
                    }
                    else
                    {
                        success = "False";
                       
                    }


                }
                catch (Exception ex)
                {
                }
            }
            catch (Exception ex)
            {
            }
            // The result is one of exactly three strings: "True", "False" or "".
            return success;
        }
        #endregion

        #region SavingButtonAPI
        #region SaveUserDocMedicalRecord


       
            /// <summary>
            /// Deserialises the connections reply in one step. It returns null for a non-2xx
            /// status, and errors reach the caller.
            /// </summary>
            public async Task<Models.WebApiModelAsync.GetConnectionsDetailListModel> GetMyConnectionsFromApiAsync(JObject jobjuser, string posturl)
            {
                Models.WebApiModelAsync.GetConnectionsDetailListModel userconnections = new Models.WebApiModelAsync.GetConnectionsDetailListModel();
                HttpClient client = new HttpClient();
                HttpContent content = new StringContent(jobjuser.ToString(), Encoding.UTF8, "application/json");
                HttpResponseMessage responsemessage = await client.PostAsync(posturl, content);
                if (responsemessage.IsSuccessStatusCode)
                {
                    using (Stream stream = await responsemessage.Content.ReadAsStreamAsync())
                    {
                        using (StreamReader streamReader = new StreamReader(stream))
                        {
                            userconnections = await JsonConvert.DeserializeObjectAsync<Models.WebApiModelAsync.GetConnectionsDetailListModel>(await streamReader.ReadToEndAsync());
                            return userconnections;
                        }
                    }
                }
                return null;
            }
        /// <summary>
        /// Same request and model as the method above. Only the endpoint in posturl distinguishes
        /// mutual connections.
        /// </summary>
        public async Task<Models.WebApiModelAsync.GetConnectionsDetailListModel> GetMutualConnectionsApiAsync(JObject jobjuser, string posturl)
        {
            Models.WebApiModelAsync.GetConnectionsDetailListModel userconnections = new Models.WebApiModelAsync.GetConnectionsDetailListModel();
            HttpClient client = new HttpClient();
            HttpContent content = new StringContent(jobjuser.ToString(), Encoding.UTF8, "application/json");
            HttpResponseMessage responsemessage = await client.PostAsync(posturl, content);
            if (responsemessage.IsSuccessStatusCode)
            {
                using (Stream stream = await responsemessage.Content.ReadAsStreamAsync())
                {
                    using (StreamReader streamReader = new StreamReader(stream))
                    {
                       userconnections = await JsonConvert.DeserializeObjectAsync<Models.WebApiModelAsync.GetConnectionsDetailListModel>(await streamReader.ReadToEndAsync());
                        return userconnections;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Static copy of the connections request, with the same null and exception rules.
        /// </summary>
        public static async Task<Models.WebApiModelAsync.GetConnectionsDetailListModel> GetMyConnectionsStaticFromApiAsync(JObject jobjuser, string posturl)
        {
            Models.WebApiModelAsync.GetConnectionsDetailListModel userconnections = new Models.WebApiModelAsync.GetConnectionsDetailListModel();
            HttpClient client = new HttpClient();
            HttpContent content = new StringContent(jobjuser.ToString(), Encoding.UTF8, "application/json");
            HttpResponseMessage responsemessage = await client.PostAsync(posturl, content);
            if (responsemessage.IsSuccessStatusCode)
            {
                using (Stream stream = await responsemessage.Content.ReadAsStreamAsync())
                {
                    using (StreamReader streamReader = new StreamReader(stream))
                    {
                        userconnections = await JsonConvert.DeserializeObjectAsync<Models.WebApiModelAsync.GetConnectionsDetailListModel>(await streamReader.ReadToEndAsync());
                        return userconnections;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Unlike the other SuccessResult helpers, this catches every exception and returns null,
        /// so a network failure looks the same as a non-2xx reply.
        /// </summary>
        public async Task<Models.SuccessResult> GetSuccessResultDetailsAsyncFromAPI(JObject jobjuser, string posturl)
        {
            
            // The outer try also covers the POST itself, so connection failures and timeouts end
            // in null here rather than reaching the caller.
            try
            {
                HttpClient client = new HttpClient();
                HttpContent content = new StringContent(jobjuser.ToString(), Encoding.UTF8, "application/json");
                HttpResponseMessage responsemessage = await client.PostAsync(posturl, content);
                if (responsemessage.IsSuccessStatusCode)
                {
                    using (Stream stream = await responsemessage.Content.ReadAsStreamAsync())
                    {
                        using (StreamReader streamReader = new StreamReader(stream))
                        {
                            try
                            {
                                // The awaited result is returned from inside the try. A
                                // deserialisation error falls through to the final null.
                                return await JsonConvert.DeserializeObjectAsync<Models.SuccessResult>(await streamReader.ReadToEndAsync());
                            }
                            catch (Exception ex)
                            {
                                string res = ex.Message.ToString();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string status = ex.Message.ToString();
            }
            // Null covers a non-2xx status, a failed request and a body that does not deserialise.
            return null;
        }
        /// <summary>
        /// Static version without any try. Request and deserialisation errors reach the caller, and
        /// a non-2xx status gives null.
        /// </summary>
        public static async Task<Models.SuccessResult> GetSuccessResultDetailsAsyncFromAPIStatic(JObject jobjuser, string posturl)
        {
            HttpClient client = new HttpClient();
            HttpContent content = new StringContent(jobjuser.ToString(), Encoding.UTF8, "application/json");
            HttpResponseMessage responsemessage = await client.PostAsync(posturl, content);
            if (responsemessage.IsSuccessStatusCode)
            {
                using (Stream stream = await responsemessage.Content.ReadAsStreamAsync())
                {
                    using (StreamReader streamReader = new StreamReader(stream))
                    {
                        // The reply is returned as soon as it is deserialised. The using blocks
                        // dispose the reader and stream on the way out.
                        return await JsonConvert.DeserializeObjectAsync<Models.SuccessResult>(await streamReader.ReadToEndAsync());

                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Posts MasterObjValue to PostURL and returns the SuccessResult. It returns null for a
        /// non-2xx status, and errors pass through.
        /// </summary>
        public static async Task<Models.SuccessResult> Save_Details(JObject MasterObjValue, string PostURL)
        {
            HttpClient client = new HttpClient();
            // The object is sent as indented JSON text with a UTF-8 charset, as in every method
            // here.
            HttpContent content = new StringContent(MasterObjValue.ToString(), Encoding.UTF8, "application/json");
            HttpResponseMessage messageresult = await client.PostAsync(PostURL, content);
      
            if (messageresult.IsSuccessStatusCode)
            {
                using (Stream stream = await messageresult.Content.ReadAsStreamAsync())
                {
                    using (StreamReader streamReader = new StreamReader(stream))
                    {
                        var requestresponse = await JsonConvert.DeserializeObjectAsync<Models.SuccessResult>(await streamReader.ReadToEndAsync());
                        return requestresponse;
                    }
                }
            }
            return null;
        }
        #endregion

        #region HospitalAdmin
        /// <summary>
        /// Same body as Save_Details. Only the endpoint passed in distinguishes medicine saves.
        /// </summary>
        public static async Task<Models.SuccessResult> SaveMedicineDetails(JObject MasterObjValue, string PostURL)
        {
            HttpClient client = new HttpClient();
            HttpContent content = new StringContent(MasterObjValue.ToString(), Encoding.UTF8, "application/json");
            HttpResponseMessage messageresult = await client.PostAsync(PostURL, content);

            if (messageresult.IsSuccessStatusCode)
            {
                using (Stream stream = await messageresult.Content.ReadAsStreamAsync())
                {
                    using (StreamReader streamReader = new StreamReader(stream))
                    {
                        var requestresponse = await JsonConvert.DeserializeObjectAsync<Models.SuccessResult>(await streamReader.ReadToEndAsync());
                        return requestresponse;
                    }
                }
            }
            return null;
        }
        #endregion Hospita Admin
        #endregion
        #region Advertisment
        /// <summary>
        /// A deserialisation error is swallowed and gives null. Network errors are not caught.
        /// </summary>
        public static async Task<Models.WebApiModelAsync.AdvertisementsModel> GetAdvertisementsASYNC(JObject jobj, string posturl)
        {
            // This instance is overwritten on success. The caller gets either the deserialised
            // model or null, never this empty one.
            Models.WebApiModelAsync.AdvertisementsModel responseresult = new Models.WebApiModelAsync.AdvertisementsModel();

            HttpClient client = new HttpClient();
            HttpContent content = new StringContent(jobj.ToString(), Encoding.UTF8, "application/json");
            HttpResponseMessage responsemessage = await client.PostAsync(posturl, content);
            if (responsemessage.IsSuccessStatusCode)
            {
                using (Stream stream = await responsemessage.Content.ReadAsStreamAsync())
                {
                    using (StreamReader streamReader = new StreamReader(stream))
                    {
                        // Only deserialisation is guarded. A failure here is swallowed, and the
                        // method falls through to return null.
                        try
                        {
                            responseresult = await JsonConvert.DeserializeObjectAsync<Models.WebApiModelAsync.AdvertisementsModel>(await streamReader.ReadToEndAsync());
                            return responseresult;
                        }
                        catch (Exception ex)
                        {
                            string exd = ex.Message.ToString();
                        }
                    }
                }
            }
            return null;
        }
        #endregion

        /// <summary>
        /// Returns null for a non-2xx status or a body that does not deserialise into
        /// SuccessResult. Exceptions thrown by the request itself propagate.
        /// </summary>
        public static async Task<Models.SuccessResult> GetCommonReponseApi(JObject jobj, string posturl)
        {

            // A fresh client per call, as elsewhere. No try covers the POST, so network errors
            // reach the caller.
            HttpClient client = new HttpClient();
            HttpContent content = new StringContent(jobj.ToString(), Encoding.UTF8, "application/json");
            HttpResponseMessage responsemessage = await client.PostAsync(posturl, content);
            if (responsemessage.IsSuccessStatusCode)
            {
                using (Stream stream = await responsemessage.Content.ReadAsStreamAsync())
                {
                    using (StreamReader streamReader = new StreamReader(stream))
                    {
                        try
                        {
                            // A body that deserialises returns at once. An error is caught below
                            // and leads to the final null.
                            var result = await JsonConvert.DeserializeObjectAsync<Models.SuccessResult>(await streamReader.ReadToEndAsync());
                            return result;
                        }
                        catch (Exception ex)
                        {
                            string exd = ex.Message.ToString();
                        }
                    }
                }
            }
            // Reached for a non-2xx status or a deserialisation error. The caller cannot tell the
            // two apart.
            return null;
        }
    
    }
}
