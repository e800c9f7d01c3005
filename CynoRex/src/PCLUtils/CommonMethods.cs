/*
 * Static helpers that send a JObject to a server by HTTP POST as a UTF-8 JSON body and turn the
 * JSON reply into a result for the caller. Each method builds the request the same way, awaits the
 * response and reads the body as text. The methods differ in how they report the outcome.
 * BlobURLFetch and ForwardPostListAPICalling check an IsSuccessful flag in the reply and return a
 * URL string or a list of forwardpostuserlist entries. SaveNewThread_Post_ForwardDetails returns
 * the reply JSON as text, and the last four methods deserialize the reply into SuccessResult. The
 * methods share no state and need no call order; BlobURLFetch takes its URL from ApiConstants and
 * the rest take it from the caller.
 */
using CynoRex.Models;
using CynoRex.Services.DataBase;
using CynoRex.Services.DataBase.Tables;
using MvvmCross.Platform;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace CynoRex.PCLUtils
{
    public class CommonMethods
    {

     

        /// <summary>
        /// Returns the ReturnURL field when the reply's IsSuccessful field reads True, and the text
        /// "Empty" when it does not. When the reply is not valid JSON it returns the exception
        /// text. Any other exception, such as a network failure or a missing IsSuccessful field,
        /// reaches the caller.
        /// </summary>
        public static async Task<string> BlobURLFetch(JObject JobBlob)
        {
            string StringURL = ApiConstants.GetBlobUrl;
            var StringResult = "";

            try
            {
                HttpClient client = new HttpClient();
                HttpContent content = new StringContent(JobBlob.ToString(), Encoding.UTF8, "application/json");

                // ConfigureAwait(false): some callers still block on .Result on the UI thread,
                // which would deadlock if the rest of this method had to resume there.
                var PostOutput = await client.PostAsync(StringURL, content).ConfigureAwait(false);
                var contents = await PostOutput.Content.ReadAsStringAsync().ConfigureAwait(false);
                // The body is deserialized to a JToken, written back to text and parsed again as a
                // JObject. A reply whose top level is not an object therefore makes JObject.Parse
                // throw a JsonReaderException, which the catch turns into the returned text.
                var postResult = JsonConvert.DeserializeObject(contents);

                JObject ResultJObj = JObject.Parse(postResult.ToString());

                // A JSON boolean true prints as "True" through ToString, so this matches both that
                // and the string "True"; false or any other value gives "Empty".
                if (ResultJObj.GetValue("IsSuccessful").ToString() == "True")
                {
                    StringResult = ((ResultJObj.GetValue("ReturnURL").ToString()));
                    if (StringResult == null)
                    {
                        StringResult = "Empty";
                    }
                }
                else
                {
                    StringResult = "Empty";
                }
            }
            catch (JsonException e)
            {
                StringResult = e.ToString();
            }

            return StringResult;
        }

        /// <summary>
        /// Posts the post ID object to PostURL and maps each element of the reply's ThreatUserList
        /// array into a forwardpostuserlist. Returns null when IsSuccessful is not True. On a
        /// JsonException it returns whatever was added so far, which is an empty list if the
        /// failure came before the loop.
        /// </summary>
        public static async Task<List<forwardpostuserlist>> ForwardPostListAPICalling(JObject JObjPostID, string PostURL)
        {
            forwardpostuserlist ForwardObj = new forwardpostuserlist();
            List<forwardpostuserlist> ResultList = new List<forwardpostuserlist>();

            try
            {
                HttpClient client = new HttpClient();
                HttpContent content = new StringContent(JObjPostID.ToString(), Encoding.UTF8, "application/json");

                var ResultObj = client.PostAsync(PostURL, content);

                var StreamResult = await ResultObj;

                var result = await StreamResult.Content.ReadAsStringAsync();

                var postResult = JsonConvert.DeserializeObject(result);

                JObject ResultJObj = JObject.Parse(postResult.ToString());

                if (ResultJObj.GetValue("IsSuccessful").ToString() == "True")
                {
                    // ToString gives the array's JSON text, which JArray.Parse reads back; a
                    // ThreatUserList that is not an array makes that parse throw a
                    // JsonReaderException.
                    var JTokenResult = ResultJObj.GetValue("ThreatUserList").ToString();

                    if (!JTokenResult.Equals(null))
                    {
                        var JtokenArray = JArray.Parse(JTokenResult);

                        if (!JtokenArray.Equals(null))
                        {
                            JObject JObjResult = new JObject();
                            ResultList = new List<forwardpostuserlist>();

                            // Entries keep the array's order, so an array of two objects yields a
                            // list of two entries in the same sequence.
                            for (int i = 0; i < JtokenArray.Count; i++)
                            {
                                ForwardObj = new forwardpostuserlist();

                                JObjResult = JtokenArray.Value<JObject>(i);

                                // PostID, ThreadID, UserID and CountryID must hold integer text;
                                // "12" converts to 12. A missing field or non-numeric text throws
                                // an exception that is not a JsonException, so it leaves the
                                // method and no list is returned.
                                ForwardObj.postid = Convert.ToInt32(JObjResult.GetValue("PostID").ToString());
                                ForwardObj.threadid = Convert.ToInt32(JObjResult.GetValue("ThreadID").ToString());
                                ForwardObj.userid = Convert.ToInt32(JObjResult.GetValue("UserID").ToString());
                                ForwardObj.username = (JObjResult.GetValue("UserName").ToString());

                                // ThumbnailBytes is stored as the text the server sent, without
                                // decoding.
                                ForwardObj.thumbnailbytes = (JObjResult.GetValue("ThumbnailBytes").ToString());

                                ForwardObj.userimagefilename = (JObjResult.GetValue("UserImageFileName").ToString());
                                ForwardObj.mobilenumber = (JObjResult.GetValue("MobileNumber").ToString());
                                ForwardObj.CountryID =int.Parse( (JObjResult.GetValue("CountryID").ToString()));
                                ForwardObj.CountryCode = (JObjResult.GetValue("CountryCode").ToString());

                                ResultList.Add(ForwardObj);
                            }
                        }
                        else
                        {
                            ResultList = null;
                        }
                    }
                    else
                    {
                        ResultList = null;
                    }
                }
                else
                {
                    ResultList = null;
                }
            }
            catch (JsonException e)
            {
                
            }

            return  ResultList;
        }

        /// <summary>
        /// Returns the reply body after a deserialize-and-ToString round trip, so an object reply
        /// comes back as indented JSON text and a JSON string reply comes back without its quotes.
        /// The HTTP status is not checked, and a JsonException is returned as its text.
        /// </summary>
        public static async Task <string> SaveNewThread_Post_ForwardDetails(JObject MasterObjValue,string PostURL)
        {
            string StringResult = "";
            try
            {
                HttpClient client = new HttpClient();
                HttpContent content = new StringContent(MasterObjValue.ToString(), Encoding.UTF8, "application/json");

                var ResultOBJ = client.PostAsync(PostURL, content);
                // Both awaits use ConfigureAwait(false), so the rest of the method may run on a
                // pool thread rather than the caller's context.
                var result = await (await ResultOBJ.ConfigureAwait(false)).Content.ReadAsStringAsync().ConfigureAwait(false);
                var postresult = JsonConvert.DeserializeObject(result);
                StringResult = postresult.ToString();

            }
            catch (JsonException e)
            {
                StringResult = e.ToString();
            }

            return StringResult;
        }

       // SaveNewInviteDoctorDetails
        public static async Task<SuccessResult> SaveNewInviteDoctorDetails(JObject MasterObjValue, string PostURL)
        {
            // Returns the reply deserialized into SuccessResult on a 2xx status and null on any
            // other status. There is no catch, so network and JSON errors reach the caller. The
            // three methods below follow the same steps with their own payload and URL.
            HttpClient client = new HttpClient();
            HttpContent content = new StringContent(MasterObjValue.ToString(), Encoding.UTF8, "application/json");

            var ResultOBJ =await  client.PostAsync(PostURL, content);
            // On a non-success status the body is never read, so the caller gets only null and no
            // server message.
            if (ResultOBJ.IsSuccessStatusCode)
            {
                using (var resultStream = await ResultOBJ.Content.ReadAsStreamAsync())
                using (var reader = new System.IO.StreamReader(resultStream))
                {
                    //this is your Json string which you could convert to an object  
                    var data = await reader.ReadToEndAsync();

                    // A body of literal null deserializes to a null SuccessResult, so null can
                    // come back even on a success status.
                    var result = JsonConvert.DeserializeObjectAsync<SuccessResult>(data);
                    return await result;
                }
            }
           
            return null;
        }

        /// <summary>
        /// Same request and result rules as SaveNewInviteDoctorDetails: a SuccessResult on a 2xx
        /// status, null on any other status, and exceptions left to the caller.
        /// </summary>
        public static async Task<SuccessResult> SaveNewDoctorDetails(JObject MasterObjValue, string PostURL)
        {
            HttpClient client = new HttpClient();
            HttpContent content = new StringContent(MasterObjValue.ToString(), Encoding.UTF8, "application/json");

            var ResultOBJ = await client.PostAsync(PostURL, content);
            if (ResultOBJ.IsSuccessStatusCode)
            {
                using (var resultStream = await ResultOBJ.Content.ReadAsStreamAsync())
                using (var reader = new System.IO.StreamReader(resultStream))
                {
                    //this is your Json string which you could convert to an object  
                    var data = await reader.ReadToEndAsync();

                    var result = JsonConvert.DeserializeObjectAsync<SuccessResult>(data);
                    return await result;
                }
            }

            return null;
        }

        /// <summary>
        /// Same steps as the methods above; only the payload and URL the caller passes differ, and
        /// a non-2xx status returns null.
        /// </summary>
        public static async Task<SuccessResult> SaveDiscontinueSchedule(JObject MasterObjValue, string PostURL)
        {
            HttpClient client = new HttpClient();
            HttpContent content = new StringContent(MasterObjValue.ToString(), Encoding.UTF8, "application/json");

            var ResultOBJ = await client.PostAsync(PostURL, content);
            if (ResultOBJ.IsSuccessStatusCode)
            {
                using (var resultStream = await ResultOBJ.Content.ReadAsStreamAsync())
                using (var reader = new System.IO.StreamReader(resultStream))
                {
                    //this is your Json string which you could convert to an object  
                    var data = await reader.ReadToEndAsync();

                    // The body text read from the stream is deserialized into SuccessResult;
                    // malformed JSON throws here and is not caught.
                    var result = JsonConvert.DeserializeObjectAsync<SuccessResult>(data);
                    return await result;
                }
            }

            return null;
        }
        /// <summary>
        /// Same steps as SaveDiscontinueSchedule: a SuccessResult on a 2xx status, null otherwise,
        /// and no exception handling.
        /// </summary>
        public static async Task<SuccessResult> SaveDiscontinueMedicine(JObject MasterObjValue, string PostURL)
        {
            HttpClient client = new HttpClient();
            HttpContent content = new StringContent(MasterObjValue.ToString(), Encoding.UTF8, "application/json");

            var ResultOBJ = await client.PostAsync(PostURL, content);
            if (ResultOBJ.IsSuccessStatusCode)
            {
                using (var resultStream = await ResultOBJ.Content.ReadAsStreamAsync())
                using (var reader = new System.IO.StreamReader(resultStream))
                {
                    //this is your Json string which you could convert to an object  
                    var data = await reader.ReadToEndAsync();

                    var result = JsonConvert.DeserializeObjectAsync<SuccessResult>(data);
                    // Awaiting the deserialization task inside the using blocks keeps the stream
                    // and reader open until the text has been read.
                    return await result;
                }
            }

            return null;
        }
    }
}
