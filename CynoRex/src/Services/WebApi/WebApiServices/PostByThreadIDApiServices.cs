/*
 * Sends a JSON request body to a caller-supplied URL and turns the reply into post records.
 * GetMyPostByThreadID parses the reply by hand. It checks the IsSuccessful flag, reads the
 * objPostList array and copies each element's fields into a new post, then returns whatever list
 * it built. GetRNPostDetailsByThreadIDAsync instead lets Json.NET map the whole reply onto a
 * ThreadPostModel, and returns null when the status code is not a success. The two methods share
 * no state, and each call creates its own HttpClient and request content.
 */
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.WebApi.WebApiInterfaces;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using Mvx = MvvmCross.Platform.Mvx;
using System.Threading.Tasks;
using CynoRex.Models;

namespace CynoRex.Services.WebApi.WebApiServices
{
    public class PostByThreadIDApiServices : IPostByThreadIDApiServices
    {
        /// <summary>
        /// The result is a list in every path, never null. It is empty when the reply is not valid
        /// JSON, reports failure or holds no items. It is partly filled when an item fails to
        /// convert. The status code is not checked, so an error response is parsed like any other
        /// body. Network errors, and exceptions other than JsonException raised outside the item
        /// loop, reach the caller.
        /// </summary>
        public async Task<List<post>> GetMyPostByThreadID(JObject JObjThreads, string PostURL)
        {
            post objPostModel = new post();
            List<post> objPostList = new List<post>();

            try
            {
                HttpClient httpClient = new HttpClient();
                HttpContent httpContent = new StringContent(JObjThreads.ToString(), Encoding.UTF8, "application/json");

                // Awaits the request and the body, so the caller's thread is not blocked during
                // the round trip.
                HttpResponseMessage httpResponse = await httpClient.PostAsync(PostURL, httpContent);
                var contentString = await httpResponse.Content.ReadAsStringAsync(); // API Call with Header (Async)
                var ContentData = JsonConvert.DeserializeObject(contentString);    // Content Data catch with header
                // A body of null parses as empty text, which the JsonException catch below turns
                // into an empty list.
                JObject objPost = JObject.Parse(Convert.ToString(ContentData));
                // If the reply has no IsSuccessful property, GetValue returns null and ToString
                // throws a NullReferenceException. The JsonException handler does not catch that,
                // so the task faults.
                string CheckStatus = objPost.GetValue("IsSuccessful").ToString();
                // A JSON true turns into the text "True", so it matches here. A string value
                // "true" in lower case does not match, and the method returns an empty list.
                if (CheckStatus == "True")
                {
                    // The array is turned back into JSON text here and parsed again as a JArray
                    // below. If the text is not an array, JArray.Parse throws a
                    // JsonReaderException and the outer handler returns an empty list.
                    string PostList = objPost.GetValue("objPostList").ToString();
                    if (!PostList.Equals(null))
                    {
                        objPostModel.successmessage = "True";
                        JArray jArrListScetion = JArray.Parse(PostList);
                        try
                        {
                            objPostList = new List<post>();
                            // The list grows one item at a time, so a failure keeps earlier items.
                            // For example, if the third element has PostId "abc", int.Parse
                            // throws, the inner catch stops the loop and two posts are returned.
                            for (int i = 0; i < jArrListScetion.Count; i++)
                            {
                                // A new post is needed on each pass. Reusing one instance would
                                // fill the list with references to a single object holding the
                                // last element's values.
                                objPostModel = new post();
                                var jObjscetionlst = jArrListScetion.Value<JObject>(i);
                                objPostModel.postid = int.Parse(jObjscetionlst.GetValue("PostId").ToString());
                                // The thread id is read from the key spelled ThreatID, exactly as
                                // it appears in the reply.
                                objPostModel.threadid = int.Parse(jObjscetionlst.GetValue("ThreatID").ToString());
                                objPostModel.userid = int.Parse(jObjscetionlst.GetValue("UserId").ToString());
                                objPostModel.parentid = int.Parse(jObjscetionlst.GetValue("ParentID").ToString());
                                objPostModel.sequenceid = jObjscetionlst.GetValue("sequenceid").ToString();
                                objPostModel.username = jObjscetionlst.GetValue("Username").ToString();
                                // Convert.ToBoolean accepts only "True" or "False" text, in any
                                // case. A value such as "1" throws a FormatException, which ends
                                // the loop through the inner catch.
                                objPostModel.flag = Convert.ToBoolean(jObjscetionlst.GetValue("flag").ToString());
                                objPostModel.createddate = jObjscetionlst.GetValue("CreatedDate").ToString();
                                objPostModel.refreshdatetime = jObjscetionlst.GetValue("refreshdatetime").ToString();
                                objPostModel.UserImageFileName = jObjscetionlst.GetValue("UserImageFileName").ToString();
                                objPostModel.UserThumbnailBytes = jObjscetionlst.GetValue("UserThumbnailBytes").ToString();
                                objPostList.Add(objPostModel);
                            }
                        }
                        catch (Exception ex)
                        {
                            objPostModel.successmessage = ex.ToString();
                        }
                    }
                    else
                    {
                        objPostModel.successmessage = CheckStatus;
                    }
                }
                else
                {
                    objPostModel.successmessage = "false";
                }
            }
            catch (JsonException ex)
            {
                objPostModel.successmessage = ex.ToString();
            }

            return objPostList;
        }

        /// <summary>
        /// This is static, so it can be called without an instance. No exceptions are caught:
        /// network errors and malformed JSON reach the caller.
        /// </summary>
        public static async Task<ThreadPostModel> GetRNPostDetailsByThreadIDAsync(JObject jobjuser, string posturl)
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
                    ThreadPostModel objThreadPostModel = await JsonConvert.DeserializeObjectAsync<ThreadPostModel>(unicodeString);
                    return objThreadPostModel;
                }
            }
            return null;
        }
    }
}
