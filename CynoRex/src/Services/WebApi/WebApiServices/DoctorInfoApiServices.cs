/*
 * Sends JSON request bodies to URLs the caller supplies and turns the JSON replies into the app's
 * models, creating a new HttpClient on each call. Most methods deserialize the whole reply into
 * one typed model. They return null when the status is not 2xx or when they catch an exception,
 * though a few let exceptions reach the caller. The list methods block on .Result and parse the
 * reply by hand: they check that IsSuccessful reads "True", then map named array keys into rows
 * with int.Parse, decimal.Parse and Base64 decoding. They pass those rows to UserDoctorDBServices
 * insert methods before returning. The class keeps no fields, so no call depends on an earlier one
 * and the methods can be called in any order.
 */
using System;
using System.Net.Http;
using System.Text;
using System.IO;
using System.Collections.Generic;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


using System.Threading.Tasks;
using CynoRex.Models.WebApiModelAsync;

using CynoRex.Models;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.WebApi.WebApiInterfaces;



namespace CynoRex.Services.WebApi.WebApiServices
{
    /// <summary>
    /// The class has no fields, so instance and static members behave alike apart from how they are
    /// called. Each request builds its own HttpClient and StringContent.
    /// </summary>
    public class DoctorInfoApiServices:IDoctorInfoApiServices
    {
        /// <summary>
        /// Returns the verify model from a 2xx reply. On a non-success status or malformed JSON it
        /// returns a fresh empty FromContactsVerifyObjModel instead of null. Only JsonException is
        /// caught, so a failed send faults the returned task.
        /// </summary>
        public static async Task<FromContactsVerifyObjModel> GetFromContactsVerifyObjModel(JObject MasterObjValue, string PostURL)
        {
            // Default result. It is replaced only when a 2xx body has been read and deserialized.
            var Result = new FromContactsVerifyObjModel();
            
            try
            {
                HttpClient cli = new HttpClient();
                // JObject.ToString writes indented JSON text, which is sent UTF-8 encoded with
                // content type application/json.
                HttpContent contentPost = new StringContent(MasterObjValue.ToString(), Encoding.UTF8, "application/json");
                var responsePost = await cli.PostAsync(PostURL, contentPost);
                // Any status outside 2xx skips the body and falls through to the empty default
                // created above.
                if (responsePost.IsSuccessStatusCode)
                {

                    // The using blocks dispose the reader and the response stream on every exit,
                    // including the early return below.
                    using (var stream = await responsePost.Content.ReadAsStreamAsync())
                    using (var streamReader = new StreamReader(stream))
                    {
                        string g = await streamReader.ReadToEndAsync();



                        // DeserializeObjectAsync runs the Newtonsoft deserializer on a background
                        // task. Awaiting it rethrows the JsonException itself, not an
                        // AggregateException, so the catch below still matches.
                        Result = await JsonConvert.DeserializeObjectAsync<FromContactsVerifyObjModel>(g);
                        return Result;


                    }

                }
            }
            catch (JsonException ex)
            {              
                // Malformed JSON gives the same empty model as a non-success status, so callers
                // cannot tell the two apart from the result.
                Result = new FromContactsVerifyObjModel();
            }

            // Reached on a non-success status or after a caught JsonException.
            return Result;



        }

        /// <summary>
        /// Posts a JSON array and returns the reply as formatted JSON text. The status code is not
        /// checked, so an error reply with a JSON body comes back like any other. If the body is
        /// not JSON, the string returned is the exception's text instead.
        /// </summary>
        public static async Task<string> SaveNew_JArray(JArray MasterObjValue, string PostURL)
        {
            // Starts empty and is overwritten on both the success path and the JsonException path.
            string JSONString = "";


            try
            {
                    HttpClient cli = new HttpClient();
                    // JArray.ToString gives indented JSON text of the whole array, sent as the
                    // request body.
                    HttpContent contentPost = new StringContent(MasterObjValue.ToString(), Encoding.UTF8, "application/json");
                    var responsePost = await cli.PostAsync(PostURL, contentPost);
                    // The body is read whatever the status code, so a 4xx or 5xx error body is
                    // treated like a normal reply.
                    var responseString = await responsePost.Content.ReadAsStringAsync();
                    // DeserializeObject without a type yields a JToken, and ToString writes it
                    // back as indented JSON. For example, compact {"a":1} comes back spread over
                    // several lines.
                    JSONString = JsonConvert.DeserializeObject(responseString).ToString();                                              

            }
            catch (JsonException ex)
            {
                // Only JsonException is handled here. A failed send is not caught and faults the
                // returned task.
                JSONString = ex.ToString();                
            }

            return JSONString;

        }


        /// <summary>
        /// Returns the SuccessResult parsed from a 2xx reply. A non-success status, a failed send
        /// and an unparsable body all end in null, so callers must check for null before reading
        /// the result.
        /// </summary>
        public static async Task<SuccessResult> SaveNew(JObject MasterObjValue, string PostURL)
        {
            try
            {
                HttpClient cli = new HttpClient();
                HttpContent contentPost = new StringContent(MasterObjValue.ToString(), Encoding.UTF8, "application/json");
                var responsePost = await cli.PostAsync(PostURL, contentPost);
                if (responsePost.IsSuccessStatusCode)
                {
                    // A body that is the JSON literal null also deserializes to null, so a null
                    // result does not by itself show a failed request.
                    using (var stream = await responsePost.Content.ReadAsStreamAsync())
                    using (var streamReader = new StreamReader(stream))
                    {
                        string g = await streamReader.ReadToEndAsync();
                        // Deserialization errors are absorbed here. Control then leaves the using
                        // blocks, disposing the reader and stream, and reaches the final return
                        // null.
                        try
                        {
                            return await JsonConvert.DeserializeObjectAsync<SuccessResult>(g.ToString());

                        }
                        catch (Exception ex)
                        {
                            // The message is kept only in this local. The method continues to the
                            // null return below.
                            string nn = ex.Message.ToString();                            
                        }

                    }
                }


            }
            catch (Exception ex)
            {
                // Send and read failures land here and also end in null.
                string KResult = ex.Message.ToString();              
            }


            return null;
        }

        /// <summary>
        /// Same request as SaveNew, but it returns the reply as formatted JSON text. The method has
        /// no await: it blocks on .Result for both the send and the read, so it runs to completion
        /// on the calling thread before the task is handed back.
        /// </summary>
        public static async Task<String> Save_New(JObject MasterObjValue, string PostURL)
        {
            string Result = "";
            try
            {
                HttpClient cli = new HttpClient();
                HttpContent contentPost = new StringContent(MasterObjValue.ToString(), Encoding.UTF8, "application/json");
                // .Result wraps send failures in an AggregateException, which is not a
                // JsonException. Such failures skip the catch below and fault the returned task.
                var responsePost = cli.PostAsync(PostURL, contentPost).Result;
                
                    // The status code is never checked, so an error body that is valid JSON is
                    // returned as if it were a result.
                    string g = responsePost.Content.ReadAsStringAsync().Result;
                    // The body is parsed to a JToken and written back out as indented text, not
                    // returned verbatim.
                    Result = JsonConvert.DeserializeObject(g).ToString();
                    
                    return Result;
            }
            catch (JsonException ex)
            {
                // A body that is not JSON gives the exception's text as the result string.
                Result = ex.ToString();                
            }
            
            return Result;
        }
               
        /// <summary>
        /// Fetches the user's prescriptions and their attachments. Prescriptions are returned,
        /// while attachments are only passed to InsertUploadPrescriptionAttachment and are not part
        /// of the result. Any parse or mapping exception is absorbed and the list is returned as it
        /// stood. For example, a bad field in the third prescription returns the first two.
        /// </summary>
        public async Task<List<uploadprescription>> GetUserMyPrescriptionsListDetailsFromAPI(JObject JObjReports, string URL)
        {
            // The result list. Rows are added one at a time, so a failure part-way leaves earlier
            // rows in place.
            List<uploadprescription> uprescriptions = new List<uploadprescription>();
            // Attachment rows collected here go to the database in one batch after the loop.
            List<uploadprescriptionattachments> ulprescriptionAttachments = new List<uploadprescriptionattachments>();
            try
            {
                HttpClient cli = new HttpClient();
                HttpContent contentPost = new StringContent(JObjReports.ToString(), Encoding.UTF8, "application/json");
                var responsePost = cli.PostAsync(URL, contentPost);
                // Blocks on .Result for both the send and the read, so the thread waits even
                // though the method is async. The status code is not checked.
                var responseString = responsePost.Result.Content.ReadAsStringAsync().Result;

                // The body is parsed once to a JToken, written back to text, then read again by
                // JObject.Parse. A top-level array or bare value makes JObject.Parse throw, and
                // the inner catch returns the empty list.
                string responseJson = JsonConvert.DeserializeObject(responseString).ToString();
                try
                {
                    JObject responseObj = JObject.Parse(responseJson);
                    // JValue.ToString renders a JSON true as "True", so this accepts a boolean
                    // true and also the string "True". A missing key makes GetValue return null,
                    // so ToString throws and the inner catch returns the empty list.
                    if (responseObj.GetValue("IsSuccessful").ToString() == "True")
                    {

                        // The array is re-parsed from its text. A missing key or a JSON null here
                        // throws before any prescription is added.
                        JArray ArrOrders = JArray.Parse(responseObj.GetValue("ObjMyPrescriptionList").ToString());
                        if (ArrOrders != null)
                        {
                            var htotal = ArrOrders.Count;
                            uploadprescription objRast = new uploadprescription();
                            // Each element gets a new uploadprescription, so the rows in the list
                            // never share an instance.
                            for (var hi = 0; hi < htotal; hi++)
                            {
                                objRast = new uploadprescription();

                                JObject LOrder = ArrOrders.Value<JObject>(hi);
                                // int.Parse reads the token's text. A JSON number 12 gives "12"
                                // and parses. A JSON null renders as an empty string and throws
                                // FormatException, ending the mapping with the rows added so far.
                                objRast.prescriptionid = int.Parse(LOrder.GetValue("PrescriptionID").ToString());
                                objRast.userid = int.Parse(LOrder.GetValue("UserId").ToString());
                                objRast.doctorid = int.Parse(LOrder.GetValue("DoctorID").ToString());
                                // If the value is an ISO-style date string, JObject.Parse has
                                // already read it as a DateTime by default. ToString then gives it
                                // in the current culture's date format, not the text the server
                                // sent.
                                objRast.dateofprescription = LOrder.GetValue("DateOfPrescription").ToString();
                                objRast.hospitalid = int.Parse(LOrder.GetValue("HospitalID").ToString());
                                objRast.hospitalname = LOrder.GetValue("HospitalName").ToString();
                                objRast.remarks = LOrder.GetValue("Remarks").ToString();
                                objRast.createdby = int.Parse(LOrder.GetValue("CreatedBy").ToString());
                                objRast.updatedby = int.Parse(LOrder.GetValue("UpdatedBy").ToString());
                                objRast.languagetype = LOrder.GetValue("LanguageType").ToString();
                                objRast.refreshdatetime = LOrder.GetValue("RefreshDateTime").ToString();
                                // Text fields are copied as the token's string form with no
                                // checks. A JSON null becomes an empty string.
                                objRast.doctorfullname = LOrder.GetValue("DoctorFullName").ToString();

                                // Added only after every field has parsed, so a row with a bad
                                // field never reaches the list.
                                uprescriptions.Add(objRast);


                            };

                        }
                        else
                        {
                            uprescriptions = new List<uploadprescription>();
                        }

                        // A missing ObjMyPrescriptionAttachmentsList key makes attachmentsToken
                        // null. The ToString below then throws and the inner catch absorbs it,
                        // while the prescriptions already mapped are still returned.
                        var attachmentsToken = responseObj.GetValue("ObjMyPrescriptionAttachmentsList");
                        
                        // Arturl is used only for its Count. The loop below indexes the original
                        // token attachmentsToken, which holds the same items in the same order.
                        JArray Arturl = JArray.Parse(attachmentsToken.ToString());


                        if (Arturl != null)
                        {
                            var itemCount = Arturl.Count;
                            uploadprescriptionattachments objut = new uploadprescriptionattachments();
                            // With zero attachments the database insert is skipped entirely.
                            if (itemCount > 0)
                            {
                                for (var hi = 0; hi < itemCount; hi++)
                                {
                                    objut = new uploadprescriptionattachments();
                                    // Value<JObject>(hi) takes the element at index hi. Arturl and
                                    // attachmentsToken hold the same items, so the count and the
                                    // index line up.
                                    JObject LOrder = attachmentsToken.Value<JObject>(hi);
                                    objut.prescriptionattachmentid = int.Parse(LOrder.GetValue("PrescriptionAttachmentID").ToString());
                                    objut.prescriptionid = int.Parse(LOrder.GetValue("PrescriptionID").ToString());
                                    objut.userid = int.Parse(LOrder.GetValue("UserId").ToString());
                                    objut.prescriptionimagename = LOrder.GetValue("PrescriptionImagename").ToString();
                                    // The thumbnail is kept as Base64 text here and is not
                                    // decoded, unlike the search method below.
                                    objut.prescriptionthumbnailbytes = LOrder.GetValue("PrescriptionThumbNailBytes").ToString();
                                    objut.createdby = int.Parse(LOrder.GetValue("CreatedBy").ToString());
                                    objut.updatedby = int.Parse(LOrder.GetValue("UpdatedBy").ToString());
                                    objut.refreshdatetime = LOrder.GetValue("RefreshDateTime").ToString();
                                    objut.Caption = LOrder.GetValue("Caption").ToString();
                                    ulprescriptionAttachments.Add(objut);
                                };
                                // Runs once, after every attachment has mapped. A parse failure in
                                // any attachment skips this call, so none of that batch is stored.
                                UserDoctorDBServices.InsertUploadPrescriptionAttachment(ulprescriptionAttachments);
                            }
                        }

                    }
                    else
                    {
                        // Any IsSuccessful value other than "True" returns an empty list and
                        // writes nothing to the database.
                        uprescriptions = new List<uploadprescription>();
                    }

                }
                catch (Exception ex)
                {
                    // Mapping and parsing failures are absorbed here. The method returns the
                    // prescriptions added before the failure.
                    string message = ex.Message.ToString();
                }




            }
            catch (Exception ex)
            {
                // Send or read failures (wrapped in AggregateException by .Result) and a body that
                // is not JSON end here, and the list is returned empty.
                string Add = ex.Message.ToString();
                
            }



            return uprescriptions;
        }
        /// <summary>
        /// Same request, keys and mapping as GetUserMyPrescriptionsListDetailsFromAPI:
        /// prescriptions are returned and their attachments go to
        /// InsertUploadPrescriptionAttachment. A change to key names or field parsing has to be
        /// made in both methods for them to keep giving the same rows.
        /// </summary>
        public async Task<List<uploadprescription>> GetMyMultipulePrescriptionListDetailsFromAPI(JObject JObjReports, string URL)
        {

            List<uploadprescription> uprescriptions = new List<uploadprescription>();

            // Attachment rows are gathered here and written in one batch, never returned.
            List<uploadprescriptionattachments> ulprescriptionAttachments = new List<uploadprescriptionattachments>();
            try
            {
                HttpClient cli = new HttpClient();
                HttpContent contentPost = new StringContent(JObjReports.ToString(), Encoding.UTF8, "application/json");
                var responsePost = cli.PostAsync(URL, contentPost);
                // Blocks on .Result, so this call does not yield while the request runs.
                var responseString = responsePost.Result.Content.ReadAsStringAsync().Result;

                string responseJson = JsonConvert.DeserializeObject(responseString).ToString();
                try
                {
                    JObject responseObj = JObject.Parse(responseJson);
                    // Only a reply whose IsSuccessful renders as "True" is mapped. Anything else,
                    // including a missing key, leaves the list empty.
                    if (responseObj.GetValue("IsSuccessful").ToString() == "True")
                    {

                        // JArray.Parse throws on a missing key or a non-array value, and the inner
                        // catch turns that into an empty result.
                        JArray ArrOrders = JArray.Parse(responseObj.GetValue("ObjMyPrescriptionList").ToString());
                        if (ArrOrders != null)
                        {
                            var htotal = ArrOrders.Count;
                            uploadprescription objRast = new uploadprescription();
                            for (var hi = 0; hi < htotal; hi++)
                            {
                                objRast = new uploadprescription();

                                JObject LOrder = ArrOrders.Value<JObject>(hi);
                                // A numeric field outside the Int32 range throws
                                // OverflowException, which ends the mapping like any other parse
                                // error.
                                objRast.prescriptionid = int.Parse(LOrder.GetValue("PrescriptionID").ToString());
                                objRast.userid = int.Parse(LOrder.GetValue("UserId").ToString());
                                objRast.doctorid = int.Parse(LOrder.GetValue("DoctorID").ToString());
                                objRast.dateofprescription = LOrder.GetValue("DateOfPrescription").ToString();
                                objRast.hospitalid = int.Parse(LOrder.GetValue("HospitalID").ToString());
                                objRast.hospitalname = LOrder.GetValue("HospitalName").ToString();
                                objRast.remarks = LOrder.GetValue("Remarks").ToString();
                                objRast.createdby = int.Parse(LOrder.GetValue("CreatedBy").ToString());
                                objRast.updatedby = int.Parse(LOrder.GetValue("UpdatedBy").ToString());
                                objRast.languagetype = LOrder.GetValue("LanguageType").ToString();
                                objRast.refreshdatetime = LOrder.GetValue("RefreshDateTime").ToString();
                                objRast.doctorfullname = LOrder.GetValue("DoctorFullName").ToString();
                                // A row is added only after all twelve fields have been read
                                // without error.
                                uprescriptions.Add(objRast);
                            };

                        }
                        else
                        {
                            uprescriptions = new List<uploadprescription>();
                        }

                        // As in the method above, a missing attachments key still leaves the
                        // prescriptions mapped so far in the result.
                        var attachmentsToken = responseObj.GetValue("ObjMyPrescriptionAttachmentsList");

                        // Only the count is taken from this parsed copy. Items are read from
                        // attachmentsToken.
                        JArray Arturl = JArray.Parse(attachmentsToken.ToString());


                        if (Arturl != null)
                        {
                            var itemCount = Arturl.Count;
                            uploadprescriptionattachments objut = new uploadprescriptionattachments();
                            if (itemCount > 0)
                            {
                                for (var hi = 0; hi < itemCount; hi++)
                                {
                                    objut = new uploadprescriptionattachments();
                                    // Items are read by index from attachmentsToken. The parsed
                                    // copy above supplies the count.
                                    JObject LOrder = attachmentsToken.Value<JObject>(hi);
                                    objut.prescriptionattachmentid = int.Parse(LOrder.GetValue("PrescriptionAttachmentID").ToString());
                                    objut.prescriptionid = int.Parse(LOrder.GetValue("PrescriptionID").ToString());
                                    objut.userid = int.Parse(LOrder.GetValue("UserId").ToString());
                                    objut.prescriptionimagename = LOrder.GetValue("PrescriptionImagename").ToString();
                                    objut.prescriptionthumbnailbytes = LOrder.GetValue("PrescriptionThumbNailBytes").ToString();
                                    objut.createdby = int.Parse(LOrder.GetValue("CreatedBy").ToString());
                                    objut.updatedby = int.Parse(LOrder.GetValue("UpdatedBy").ToString());
                                    objut.refreshdatetime = LOrder.GetValue("RefreshDateTime").ToString();
                                    objut.Caption = LOrder.GetValue("Caption").ToString();
                                    ulprescriptionAttachments.Add(objut);
                                };
                                // Attachments are stored in one batch only when at least one was
                                // sent and all of them mapped.
                                UserDoctorDBServices.InsertUploadPrescriptionAttachment(ulprescriptionAttachments);
                            }
                        }

                    }
                    else
                    {
                        // An unsuccessful reply returns an empty list with nothing stored.
                        uprescriptions = new List<uploadprescription>();
                    }

                }
                catch (Exception ex)
                {
                    // Absorbs parsing and mapping errors, so the caller receives whatever rows
                    // were already added.
                    string message = ex.Message.ToString();
                }




            }
            catch (Exception ex)
            {
                // Send failures and non-JSON bodies end here with the list still empty.
                string Add = ex.Message.ToString();
            }

            return uprescriptions;
        }

        /// <summary>
        /// Runs a prescription search and returns the matches without storing them locally. Each
        /// match carries its thumbnail decoded from Base64. An invalid Base64 string throws
        /// FormatException, which the inner catch absorbs, and the matches mapped before it are
        /// returned.
        /// </summary>
        public async Task<List<UPrescriptionSearchResult>> GetSearchUploadPrescriptionsResultListDetailsFromAPI(JObject JObjReports, string URL)
        {
            List<UPrescriptionSearchResult> uprescriptions = new List<UPrescriptionSearchResult>();
           
            try
            {
                HttpClient cli = new HttpClient();
                HttpContent contentPost = new StringContent(JObjReports.ToString(), Encoding.UTF8, "application/json");
                var responsePost = cli.PostAsync(URL, contentPost);
                // Blocks until the reply body has been read in full. The status code is not
                // consulted.
                var responseString = responsePost.Result.Content.ReadAsStringAsync().Result;

                // A non-JSON body throws here, inside the outer try, and the search returns an
                // empty list.
                string responseJson = JsonConvert.DeserializeObject(responseString).ToString();
                try
                {
                    JObject responseObj = JObject.Parse(responseJson);
                    // Matches are mapped only when IsSuccessful renders as "True".
                    if (responseObj.GetValue("IsSuccessful").ToString() == "True")
                    {
                        {

                            // The lookup uses the exact key text, including case. If the key is
                            // absent, GetValue returns null, ToString throws and the search
                            // returns an empty list.
                            JArray ArrOrders = JArray.Parse(responseObj.GetValue("ObjSearchDoctorPresciptionList").ToString());
                            if (ArrOrders != null)
                            {
                                var htotal = ArrOrders.Count;
                                UPrescriptionSearchResult objRast = new UPrescriptionSearchResult();
                                for (var hi = 0; hi < htotal; hi++)
                                {
                                    objRast = new UPrescriptionSearchResult();

                                    JObject LOrder = ArrOrders.Value<JObject>(hi);
                                    // Keys here use different casing from the prescription-list
                                    // methods, for example DoctorId and HospitalId rather than
                                    // DoctorID and HospitalID. Each lookup must match exactly.
                                    objRast.DoctorId = int.Parse(LOrder.GetValue("DoctorId").ToString());
                                    objRast.HospitalId = int.Parse(LOrder.GetValue("HospitalId").ToString());
                                    objRast.UploadPrescriptionId = int.Parse(LOrder.GetValue("UploadPrescriptionId").ToString());
                                    objRast.UserId = int.Parse(LOrder.GetValue("UserId").ToString());
                                    objRast.DoctorFullName = LOrder.GetValue("DoctorFullName").ToString();
                                    // The key spelling DateofPrescription differs from
                                    // DateOfPrescription in the prescription lists. Only the
                                    // spelling used here is read.
                                    objRast.DateofPrescription = LOrder.GetValue("DateofPrescription").ToString();
                                    objRast.HospitalName = LOrder.GetValue("HospitalName").ToString();
                                    objRast.Remarks = LOrder.GetValue("Remarks").ToString();
                                    objRast.RefreshDateTime = LOrder.GetValue("RefreshDateTime").ToString();
                                    // Convert.FromBase64String gives the raw thumbnail bytes. An
                                    // empty string, which is also what a JSON null renders as,
                                    // gives an empty array rather than an error.
                                    objRast.PrescriptionThumbnailBytes =Convert.FromBase64String( LOrder.GetValue("PrescriptionThumbnailBytes").ToString());
                                    objRast.UploadPrescriptionImageName = LOrder.GetValue("UploadPrescriptionImageName").ToString();
                                    // The attachment id is parsed as an integer, so a missing or
                                    // non-numeric value ends the mapping at this row.
                                    objRast.UploadPrescriptionAttachmentID = int.Parse(LOrder.GetValue("UploadPrescriptionAttachmentID").ToString());
                                    uprescriptions.Add(objRast);
                                };

                            }
                            else
                            {
                                uprescriptions = new List<UPrescriptionSearchResult>();
                            }

                        }
                    }
                    else
                    {
                        // An unsuccessful reply gives an empty list.
                        uprescriptions = new List<UPrescriptionSearchResult>();

                    }

                }
                catch (Exception ex)
                {
                    // Parse failures inside the reply end here. Rows added before the failure stay
                    // in the list.
                    string message = ex.Message.ToString();
                }




            }
            catch (Exception ex)
            {
                // Send failures or a non-JSON body end here with an empty list.
                string Add = ex.Message.ToString();                
            }
            
            return uprescriptions;
        }

        /// <summary>
        /// Fetches report photos and passes them to InsertMyReportPhotos. The returned list,
        /// myReports, receives no rows anywhere in the method, so callers get an empty list in
        /// every outcome. The photos are handed only to InsertMyReportPhotos.
        /// </summary>
        public async Task<List<myreports>> GetUserMyReportPhotosListDetailsFromAPI(JObject JObjReports, string URL)
        {

            List<myreports> myReports = new List<myreports>();

            // Photo rows collected for the single database insert after the loop.
            List<MyReportPhotos> reportPhotos = new List<MyReportPhotos>();
            myreports _myrep = new myreports();
            try
            {
                HttpClient cli = new HttpClient();
                HttpContent contentPost = new StringContent(JObjReports.ToString(), Encoding.UTF8, "application/json");
                var responsePost = cli.PostAsync(URL, contentPost);
                // Waits synchronously on .Result for the send and the read.
                var responseString = responsePost.Result.Content.ReadAsStringAsync().Result;

                string responseJson = JsonConvert.DeserializeObject(responseString).ToString();
                try
                {
                    JObject responseObj = JObject.Parse(responseJson);
                    // Photos are processed only when IsSuccessful renders as "True". Otherwise
                    // nothing is stored.
                    if (responseObj.GetValue("IsSuccessful").ToString() == "True")
                    {
                        // A missing ObjMyReportPhotosList key makes this null, the next parse
                        // throws and the exception is absorbed with nothing stored.
                        var _JTokenReports = responseObj.GetValue("ObjMyReportPhotosList");

                        JArray Arturl = JArray.Parse(_JTokenReports.ToString());


                        if (Arturl != null)
                        
                        {
                            var itemCount = Arturl.Count;
                            MyReportPhotos objut = new MyReportPhotos();
                            // With zero photos the insert is skipped.
                            if (itemCount > 0)
                            {
                                for (var hi = 0; hi < itemCount; hi++)
                                {
                                    objut = new MyReportPhotos();
                                    // Items come from _JTokenReports by index. Arturl supplies
                                    // only the count.
                                    JObject LOrder = _JTokenReports.Value<JObject>(hi);
                                    objut.ReportId = int.Parse(LOrder.GetValue("ReportId").ToString());
                                    objut.ReportPhotoId = int.Parse(LOrder.GetValue("ReportPhotoId").ToString());
                                    objut.Reportimagename = LOrder.GetValue("Reportimagename").ToString();
                                    // Thumbnail text is decoded from Base64. Invalid text throws
                                    // FormatException and skips the insert for the whole batch.
                                    objut.ReportImagethumbnail =Convert.FromBase64String( LOrder.GetValue("ReportImagethumbnail").ToString());
                                    _myrep.UserId = int.Parse(LOrder.GetValue("UserId").ToString());
                                    reportPhotos.Add(objut);
                                };
                                // The insert runs only when at least one photo was sent and every
                                // photo mapped.
                                UserDoctorDBServices.InsertMyReportPhotos(reportPhotos);
                            }
                        }

                    }
                    else
                    {
                        myReports = new List<myreports>();
                    }

                }
                catch (Exception ex)
                {                   
                    // Mapping errors end here, and the photos collected so far are not stored.
                    string message = ex.Message.ToString();
                }

            }
            catch (Exception ex)
            {               
                // Send errors and non-JSON bodies end here. The caller still receives the empty
                // list.
                string Add = ex.Message.ToString();
            }
            return myReports;
        }
        

        /// <summary>
        /// Posts the request and deserializes the reply into GetMyMedicinesPrescriptionListModel.
        /// There is no try block: send failures and malformed JSON fault the returned task, while a
        /// non-success status gives null.
        /// </summary>
        public static async Task<GetMyMedicinesPrescriptionListModel> GetPresPhotosAPISt(JObject jObjSave, string posturl)
        {
            HttpClient cli1 = new HttpClient();
            HttpContent content = new StringContent(jObjSave.ToString(), Encoding.UTF8, "application/json");
            var response1 = await cli1.PostAsync(posturl, content);

            if (response1.IsSuccessStatusCode)
            {
                using (var stream = await response1.Content.ReadAsStreamAsync())
                using (var streamReader = new StreamReader(stream))
                {
                    string g = await streamReader.ReadToEndAsync();
                    // A body that is the JSON literal null also yields null, the same value as a
                    // non-success status.
                    return await JsonConvert.DeserializeObjectAsync<GetMyMedicinesPrescriptionListModel>(g.ToString());
                }
            }

            return null;
        }

        /// <summary>
        /// Uses the same reply model as GetPresPhotosAPISt, but absorbs every failure and returns
        /// null for it: a non-2xx status, a send error or malformed JSON.
        /// </summary>
        public async Task<GetMyMedicinesPrescriptionListModel> GetUserMyPrescriptionsListDetailsbyUserIDFromAPIAsync(JObject jobjuser, string posturl)
        {
            try
            {
                HttpClient cli1 = new HttpClient();
                HttpContent content = new StringContent(jobjuser.ToString(), Encoding.UTF8, "application/json");
                var response1 = await cli1.PostAsync(posturl, content);

                if (response1.IsSuccessStatusCode)
                {
                    using (var stream = await response1.Content.ReadAsStreamAsync())
                    using (var streamReader = new StreamReader(stream))
                    {
                        // The read sits inside this inner try, so a stream read failure is
                        // absorbed here as well as a parse failure.
                        try
                        {

                            string g = await streamReader.ReadToEndAsync();
                            return await JsonConvert.DeserializeObjectAsync<GetMyMedicinesPrescriptionListModel>(g.ToString());
                        }
                        catch (Exception ex)
                        {                          
                            // The method continues to the final null return.
                            string hh = ex.Message.ToString();
                        }
                    }
                }
            }
            catch (Exception ex)
            {               
                // Catches send failures from PostAsync, so they return null instead of faulting
                // the task.
                string Add = ex.Message.ToString();
            }
            return null;
        }

        /// <summary>
        /// Static copy of GetUserMyPrescriptionsListDetailsbyUserIDFromAPIAsync with the same
        /// null-on-failure behaviour, callable without an instance.
        /// </summary>
        public static async Task<GetMyMedicinesPrescriptionListModel> GetUserRxTimingsLisFromAPIAsync(JObject jobjuser, string posturl)
        {
            try
            {
                HttpClient cli1 = new HttpClient();
                HttpContent content = new StringContent(jobjuser.ToString(), Encoding.UTF8, "application/json");
                var response1 = await cli1.PostAsync(posturl, content);

                if (response1.IsSuccessStatusCode)
                {
                    using (var stream = await response1.Content.ReadAsStreamAsync())
                    using (var streamReader = new StreamReader(stream))
                    {
                        try
                        {
                            string g = await streamReader.ReadToEndAsync();
                            // Deserializes into the prescription-list model. The URL passed in
                            // decides which server list fills it.
                            return await JsonConvert.DeserializeObjectAsync<GetMyMedicinesPrescriptionListModel>(g.ToString());
                        }
                        catch (Exception ex)
                        {                           
                            string hh = ex.Message.ToString();
                        }
                    }
                }
            }
            catch (Exception ex)
            {               
                string Add = ex.Message.ToString();
            }
            // Null here covers a non-2xx status and any caught exception alike.
            return null;
        }

        /// <summary>
        /// Returns the RxandSosPrescforMed reply from a 2xx response, or null for any other status.
        /// Nothing is caught, so network errors and malformed JSON reach the caller as a faulted
        /// task.
        /// </summary>
        public async Task<RxandSosPrescforMed> GetUsermymedicinewithprescriptionFromAPIAsync(JObject JObjMed, string URL)
        {
            HttpClient cli = new HttpClient();
            HttpContent contentPost = new StringContent(JObjMed.ToString(), Encoding.UTF8, "application/json");
            var responsePost = await cli.PostAsync(URL, contentPost);
            if (responsePost.IsSuccessStatusCode)
            {
                using (var stream = await responsePost.Content.ReadAsStreamAsync())
                using (var streamReader = new StreamReader(stream))
                {
                    string g = await streamReader.ReadToEndAsync();

                    // g is already a string. The whole body is handed to the deserializer in one
                    // piece.
                    return await JsonConvert.DeserializeObjectAsync<RxandSosPrescforMed>(g.ToString());
                }
            }

            return null;
        }

        /// <summary>
        /// Static form of the same request and reply handling as
        /// GetUsermymedicinewithprescriptionFromAPIAsync, with no exception handling.
        /// </summary>
        public static async Task<RxandSosPrescforMed> GetMyMedicineListFromAPIAsyncStatic(JObject JObjMed, string URL)
        {
            HttpClient cli = new HttpClient();
            HttpContent contentPost = new StringContent(JObjMed.ToString(), Encoding.UTF8, "application/json");
            var responsePost = await cli.PostAsync(URL, contentPost);
            if (responsePost.IsSuccessStatusCode)
            {
                using (var stream = await responsePost.Content.ReadAsStreamAsync())
                using (var streamReader = new StreamReader(stream))
                {
                    string g = await streamReader.ReadToEndAsync();

                    return await JsonConvert.DeserializeObjectAsync<RxandSosPrescforMed>(g.ToString());
                }
            }

            return null;
        }
        /// <summary>
        /// Same request and handling as GetMyMedicineListFromAPIAsyncStatic. The caller's URL alone
        /// decides which endpoint is hit.
        /// </summary>
        public static async Task<RxandSosPrescforMed> GetMedicineListAsyncStatic(JObject JObjMed, string URL)
        {
            HttpClient cli = new HttpClient();
            HttpContent contentPost = new StringContent(JObjMed.ToString(), Encoding.UTF8, "application/json");
            var responsePost = await cli.PostAsync(URL, contentPost);
            if (responsePost.IsSuccessStatusCode)
            {
                using (var stream = await responsePost.Content.ReadAsStreamAsync())
                using (var streamReader = new StreamReader(stream))
                {
                    string g = await streamReader.ReadToEndAsync();

                    return await JsonConvert.DeserializeObjectAsync<RxandSosPrescforMed>(g.ToString());
                }
            }

            return null;
        }
        /// <summary>
        /// Fetches the combined regular and SOS medicine rows, stores them through
        /// InsertmyrxregularrxsosListfromDB and returns them. A failure in any row leaves the
        /// earlier rows in the returned list but skips the database insert for the whole batch.
        /// </summary>
        public async Task<List<myrxregularrxsos>> GetUsermyRxSOSwithprescriptionFromAPI(JObject JObjReports, string URL)
        {
            List<myrxregularrxsos> myRxRegularRxSos = new List<myrxregularrxsos>();
            try
            {
                HttpClient cli = new HttpClient();
                HttpContent contentPost = new StringContent(JObjReports.ToString(), Encoding.UTF8, "application/json");
                var responsePost = cli.PostAsync(URL, contentPost);
                // Blocks for the reply and reads the body whatever the status.
                var responseString = responsePost.Result.Content.ReadAsStringAsync().Result;

                // A non-JSON body is absorbed by the outer catch, and the empty list is returned.
                string responseJson = JsonConvert.DeserializeObject(responseString).ToString();
                try
                {
                    JObject responseObj = JObject.Parse(responseJson);           

                     // Only a reply whose IsSuccessful renders as "True" is mapped. Any other
                     // value returns the empty list without touching the database.
                     if (responseObj.GetValue("IsSuccessful").ToString() == "True")
                    {
                        var rxRegularRxSosToken = responseObj.GetValue("ObjMyRxRegularRxSosList");

                        // The parsed copy gives the count. Rows are read from rxRegularRxSosToken
                        // itself.
                        JArray Arturl = JArray.Parse(rxRegularRxSosToken.ToString());
                        if (Arturl != null)
                        {
                            // listResult is never filled. Rows go into myRxRegularRxSos,
                            // which is the returned list.
                            var listResult = new List<myrxregularrxsos>();
                            var cnt = Arturl.Count;
                            myrxregularrxsos objut = new myrxregularrxsos();
                            // With zero rows nothing is inserted and the empty list is returned.
                            if (cnt > 0)
                            {
                                for (var hi = 0; hi < cnt; hi++)
                                {
                                    objut = new myrxregularrxsos();
                                    JObject LOrder = rxRegularRxSosToken.Value<JObject>(hi);                                    
                                    objut.UserId = int.Parse(LOrder.GetValue("UserId").ToString());
                                    // RxTypeId is filled from the "RxTypeId" key of the row, as
                                    // in the other medicine sections.
                                    objut.RxTypeId = int.Parse(LOrder.GetValue("RxTypeId").ToString());
                                    objut.MyMedicineId = int.Parse(LOrder.GetValue("MyMedicineId").ToString());                                    
                                    objut.DosageuomId = int.Parse(LOrder.GetValue("DosageuomId").ToString());
                                    objut.DurationUomId = int.Parse(LOrder.GetValue("DurationUomId").ToString());
                                    objut.MedicineFrequencyId = int.Parse(LOrder.GetValue("MedicineFrequencyId").ToString());
                                            // Both MyRxRegularId and MyRxSosId are read for every
                                            // row, so each row must carry both keys with integer
                                            // values or the mapping stops here.
                                            objut.MyRxRegularId = int.Parse(LOrder.GetValue("MyRxRegularId").ToString());
                                    objut.MyRxSosId = int.Parse(LOrder.GetValue("MyRxSosId").ToString());
                                    // PowerId is filled from the PowerUomId key and kept as text,
                                    // not parsed to a number.
                                    objut.PowerId = LOrder.GetValue("PowerUomId").ToString();
                                    objut.PowerValue = LOrder.GetValue("PowerValue").ToString();
                                    objut.PowerUomName = LOrder.GetValue("PowerUomName").ToString();
                                    objut.Duration = LOrder.GetValue("Duration").ToString();
                                    objut.DurationUomName = LOrder.GetValue("DurationUomName").ToString();
                                    objut.MedicineName = LOrder.GetValue("MedicineName").ToString();                                   
                                    // The same Base64 thumbnail is decoded twice, into
                                    // MedicineThumbnail and into ByteStream, giving two byte
                                    // arrays with equal contents. The Base64 text is also kept in
                                    // MedicinePhotoThumbnailBytes.
                                    objut.MedicineThumbnail = Convert.FromBase64String(LOrder.GetValue("MedicinePhotoThumbnailBytes").ToString());

                                    objut.MedicinePhotoThumbnailBytes = LOrder.GetValue("MedicinePhotoThumbnailBytes").ToString();



                                    objut.ByteStream = Convert.FromBase64String(LOrder.GetValue("MedicinePhotoThumbnailBytes").ToString());

                                    objut.MedicineImageName= LOrder.GetValue("MedicineImageName").ToString();
                                    objut.RxTypeName= LOrder.GetValue("RxTypeName").ToString();
                                    objut.DosageUOMname= LOrder.GetValue("DosageUOMname").ToString();                                    
                                    // Convert.ToBoolean goes through the JValue's IConvertible, so
                                    // a JSON true or false converts directly. A missing key passes
                                    // null, which Convert.ToBoolean turns into false instead of
                                    // throwing. A string such as "yes" throws FormatException.
                                    objut.IsSos= Convert.ToBoolean(LOrder.GetValue("IsSos"));
                                    objut.SosText= LOrder.GetValue("SosText").ToString();

                                    
                                    // ModeOfType is copied as text, as are the names and SosText
                                    // above.
                                    objut.ModeOfType = LOrder.GetValue("ModeOfType").ToString();

                                    myRxRegularRxSos.Add(objut);                                    
                                };

                                // Called once after the loop with every row, so the database
                                // receives exactly the rows the caller gets back.
                                UserDoctorDBServices.InsertmyrxregularrxsosListfromDB(myRxRegularRxSos);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {                   
                    // A failure on any row ends here after the earlier rows were added to the list
                    // but before the insert.
                    string message = ex.Message.ToString();
                }

            }
            catch (Exception ex)
            {                
                // Send failures and non-JSON bodies return the empty list.
                string Add = ex.Message.ToString();                
            }

            return myRxRegularRxSos;
        }
        
        
        /// <summary>
        /// Fetches SOS rows, timing rows and regular rows, in that order. SOS and regular rows are
        /// both added to rxAndSosMedicines, which is returned, while timings go only to
        /// Insertrxtimingsfromapi. InsertRxandSOSMedicine runs after the SOS section and again
        /// after the regular section with the same growing list. With 2 SOS and 3 regular rows, the
        /// first call receives 2 rows, the second 5, and the method returns those 5.
        /// </summary>
        public async Task<List<rxandsosfrommedicine>> GetGetMyRxRegularFromAPI(JObject JObjReports, string URL)
        {
            List<rxandsosfrommedicine> rxAndSosMedicines = new List<rxandsosfrommedicine>();
            try
            {
                HttpClient cli = new HttpClient();
                HttpContent contentPost = new StringContent(JObjReports.ToString(), Encoding.UTF8, "application/json");
                var responsePost = cli.PostAsync(URL, contentPost);
                // Blocks on .Result for the send and the read.
                var responseString = responsePost.Result.Content.ReadAsStringAsync().Result;

                // A non-JSON body ends in the outer catch with an empty list.
                string responseJson = JsonConvert.DeserializeObject(responseString).ToString();
                try
                {
                    JObject responseObj = JObject.Parse(responseJson);
                    if (responseObj.GetValue("IsSuccessful").ToString() == "True")
                    {

                        // This key starts with a lower-case o, unlike ObjMyRxTimingsList and
                        // ObjMyRxRegularList. GetValue matches it exactly.
                        var rxSosListToken = responseObj.GetValue("objMyRxSosList");

                        JArray Arturl = JArray.Parse(rxSosListToken.ToString());

                            // After a successful parse Arturl is an array, so the else branch
                            // below runs and does the SOS mapping.
                            if (Arturl == null)
                        {
                            var rxSosToken = responseObj.GetValue("objMyRxSosList");
                            Arturl = JArray.Parse(rxSosToken.ToString());
                        }
                        else
                        {

                        if (Arturl != null)
                        {
                            // listResult is not used. Rows are added to rxAndSosMedicines.
                            var listResult = new List<rxandsosfrommedicine>();
                            var cnt = Arturl.Count;
                            rxandsosfrommedicine objut = new rxandsosfrommedicine();
                            // With zero SOS rows the first insert is skipped, but the timings and
                            // regular sections below still run.
                            if (cnt > 0)
                            {
                                for (var hi = 0; hi < cnt; hi++)
                                {
                                    objut = new rxandsosfrommedicine();
                                    // Items are read from rxSosListToken. Arturl supplies only the
                                    // count.
                                    JObject LOrder = rxSosListToken.Value<JObject>(hi);
                                    objut.MyMedicineId = int.Parse(LOrder.GetValue("MyMedicineId").ToString());
                                    objut.UserId = int.Parse(LOrder.GetValue("UserId").ToString());
                                    objut.PowerId = LOrder.GetValue("PowerUomId").ToString();
                                    objut.RxTypeId = int.Parse(LOrder.GetValue("RxTypeId").ToString());
                                    objut.MedicineProductId = int.Parse(LOrder.GetValue("MedicineProductId").ToString());
                                    objut.MedicineName = LOrder.GetValue("MedicineName").ToString();
                                    objut.DosageuomId = int.Parse(LOrder.GetValue("DosageuomId").ToString());
                                    objut.DurationUomId = int.Parse(LOrder.GetValue("DurationUomId").ToString());
                                    objut.MedicineFrequencyId = int.Parse(LOrder.GetValue("MedicineFrequencyId").ToString());
                                    objut.MyRxRegularId = int.Parse(LOrder.GetValue("MyRxRegularId").ToString());
                                    objut.MyRxSosId = int.Parse(LOrder.GetValue("MyRxSosId").ToString());
                                    objut.Duration = LOrder.GetValue("Duration").ToString();
                                        objut.ModeOfType = LOrder.GetValue("ModeOfType").ToString();

                                        objut.MedicineName = LOrder.GetValue("MedicineName").ToString();
                                    // decimal.Parse reads the token text with the current
                                    // culture's number format. Text that is not a number throws
                                    // FormatException and stops the SOS mapping.
                                    objut.PowerValue = decimal.Parse(LOrder.GetValue("PowerValue").ToString());
                                    objut.MedicinePhotoThumbnailBytes = LOrder.GetValue("MedicinePhotoThumbnailBytes").ToString();
                                    // Only this section both keeps the Base64 text and decodes it.
                                    // The regular-rows section below decodes into ByteStream
                                    // alone.
                                    objut.ByteStream = Convert.FromBase64String(LOrder.GetValue("MedicinePhotoThumbnailBytes").ToString());
                                    objut.MedicineImageName = LOrder.GetValue("MedicineImageName").ToString();
                                    objut.PowerUomName = LOrder.GetValue("PowerUomName").ToString();
                                    objut.Dosage = LOrder.GetValue("Dosage").ToString();
                                    objut.DosageUom = LOrder.GetValue("DosageUOMname").ToString();
                                    objut.MedicineStartDate = LOrder.GetValue("MedicineStartDate").ToString();
                                    objut.DurationUomName = LOrder.GetValue("DurationUomName").ToString();
                                    // bool.Parse accepts "True" or "False" in any case. A missing
                                    // key throws here, unlike the Convert.ToBoolean path in
                                    // GetUsermyRxSOSwithprescriptionFromAPI.
                                    objut.IsSos = bool.Parse(LOrder.GetValue("IsSos").ToString());
                                    objut.SosText = LOrder.GetValue("SosText").ToString();
                                    objut.RxTypeName = LOrder.GetValue("RxTypeName").ToString();
                                    rxAndSosMedicines.Add(objut);
                                };

                                // First insert. At this point the list holds only the SOS rows.
                                UserDoctorDBServices.InsertRxandSOSMedicine(rxAndSosMedicines);
                            }
                        }
                        }


                        // Runs for every successful reply, whether or not the SOS section found
                        // rows. A missing ObjMyRxTimingsList key throws here after the SOS rows
                        // are already stored, and the regular rows are then skipped.
                        var rxTimingsToken = responseObj.GetValue("ObjMyRxTimingsList");
                        JArray Arturl1 = JArray.Parse(rxTimingsToken.ToString());
                        if (Arturl1 != null)
                        {
                            // Timing rows are kept in their own list and never join the returned
                            // list.
                            var listResult1 = new List<rxtimingsfromapi>();
                            var cnt1 = Arturl1.Count;
                            rxtimingsfromapi objut1 = new rxtimingsfromapi();
                            if (cnt1 > 0)
                            {
                                for (var hi1 = 0; hi1 < cnt1; hi1++)
                                {
                                    objut1 = new rxtimingsfromapi();
                                    JObject LOrder1 = rxTimingsToken.Value<JObject>(hi1);
                                    objut1.MyRxTimingsId = int.Parse(LOrder1.GetValue("MyRxTimingsId").ToString());
                                    objut1.RxTimingId = int.Parse(LOrder1.GetValue("RxTimingId").ToString());
                                    objut1.MyRxRegularId = int.Parse(LOrder1.GetValue("MyRxRegularId").ToString());
                                    // MedicineId is filled from the MyMedicineId key.
                                    objut1.MedicineId = int.Parse(LOrder1.GetValue("MyMedicineId").ToString());
                                    objut1.RxTimingName = LOrder1.GetValue("RxTimingName").ToString();

                                    listResult1.Add(objut1);
                                };

                                // Timing rows are stored on their own, in one batch after all of
                                // them have mapped.
                                UserDoctorDBServices.Insertrxtimingsfromapi(listResult1);
                            }
                        }
                        var rxRegularToken = responseObj.GetValue("ObjMyRxRegularList");

                        // Regular rows follow and are appended to the same list that already holds
                        // the SOS rows.
                        JArray Arturl11 = JArray.Parse(rxRegularToken.ToString());
                        if (Arturl11 != null)
                        {
                            var listResult12 = new List<rxandsosfrommedicine>();
                            var cnt = Arturl11.Count;
                            rxandsosfrommedicine objut = new rxandsosfrommedicine();
                            if (cnt > 0)
                            {
                                for (var hi = 0; hi < cnt; hi++)
                                {
                                    objut = new rxandsosfrommedicine();
                                    // Rows are read from rxRegularToken by index, with Arturl11
                                    // giving the count.
                                    JObject LOrder = rxRegularToken.Value<JObject>(hi);
                                    objut.MyMedicineId = int.Parse(LOrder.GetValue("MyMedicineId").ToString());
                                    objut.UserId = int.Parse(LOrder.GetValue("UserId").ToString());
                                    objut.PowerId = LOrder.GetValue("PowerUomId").ToString();
                                    objut.RxTypeId = int.Parse(LOrder.GetValue("RxTypeId").ToString());
                                    objut.MedicineProductId = int.Parse(LOrder.GetValue("MedicineProductId").ToString());
                                    objut.MedicineName = LOrder.GetValue("MedicineName").ToString();
                                    objut.DosageuomId = int.Parse(LOrder.GetValue("DosageuomId").ToString());
                                    objut.DurationUomId = int.Parse(LOrder.GetValue("DurationUomId").ToString());
                                    objut.MedicineFrequencyId = int.Parse(LOrder.GetValue("MedicineFrequencyId").ToString());
                                    objut.MyRxRegularId = int.Parse(LOrder.GetValue("MyRxRegularId").ToString());
                                    objut.MyRxSosId = int.Parse(LOrder.GetValue("MyRxSosId").ToString());
                                    objut.ModeOfType= LOrder.GetValue("ModeOfType").ToString();
                                    objut.Duration = LOrder.GetValue("Duration").ToString();
                                    objut.MedicineName = LOrder.GetValue("MedicineName").ToString();
                                    objut.PowerValue = decimal.Parse(LOrder.GetValue("PowerValue").ToString());
                                    // Regular rows keep only the decoded bytes.
                                    // MedicinePhotoThumbnailBytes is not assigned on these
                                    // objects.
                                    objut.ByteStream = Convert.FromBase64String(LOrder.GetValue("MedicinePhotoThumbnailBytes").ToString());
                                    objut.MedicineImageName = LOrder.GetValue("MedicineImageName").ToString();
                                    objut.PowerUomName = LOrder.GetValue("PowerUomName").ToString();
                                    objut.Dosage = LOrder.GetValue("Dosage").ToString();
                                    objut.DosageUom = LOrder.GetValue("DosageUOMname").ToString();
                                    objut.MedicineStartDate = LOrder.GetValue("MedicineStartDate").ToString();
                                    objut.DurationUomName = LOrder.GetValue("DurationUomName").ToString();
                                    // As in the SOS section, a missing or non-boolean IsSos throws
                                    // and ends the mapping before the second insert.
                                    objut.IsSos = bool.Parse(LOrder.GetValue("IsSos").ToString());
                                    objut.SosText = LOrder.GetValue("SosText").ToString();
                                    objut.RxTypeName = LOrder.GetValue("RxTypeName").ToString();
                                    rxAndSosMedicines.Add(objut);
                                };

                                        // Second insert, with SOS rows and regular rows together
                                        // in the order they were added.
                                        UserDoctorDBServices.InsertRxandSOSMedicine(rxAndSosMedicines);
                                    }
                                }

                    }

                }
                catch (Exception ex)
                {                   
                    // A failure in any section ends here. Inserts that already ran stay done, and
                    // the rows added so far are returned.
                    string message = ex.Message.ToString();
                }

            }
            catch (Exception ex)
            {                
                // Send failures and non-JSON bodies end here with an empty list.
                string Add = ex.Message.ToString();
            }

            return rxAndSosMedicines;
        }

        /// <summary>
        /// Returns the doctor list model from a 2xx reply. Any failure, including a malformed body
        /// or a failed send, returns null.
        /// </summary>
        public async Task<GetMyDoctorsListDetailsModel> GetUserMyDoctorListDetailsfromapiAsync(JObject jobjuser, string posturl)
        {
            try
            {
                HttpClient cli1 = new HttpClient();
                HttpContent content = new StringContent(jobjuser.ToString(), Encoding.UTF8, "application/json");
                var response1 = await cli1.PostAsync(posturl, content);

                if (response1.IsSuccessStatusCode)
                {
                    using (var stream = await response1.Content.ReadAsStreamAsync())
                    using (var streamReader = new StreamReader(stream))
                    {

                        try
                        {
                            string g = await streamReader.ReadToEndAsync();
                            // A JSON null body also gives null, which looks the same as a failure
                            // to the caller.
                            return await JsonConvert.DeserializeObjectAsync<GetMyDoctorsListDetailsModel>(g.ToString());                                                       
                        }
                        catch (Exception ex)
                        {                            
                            string hh = ex.Message.ToString();
                        }
                    }
                }
            }
            catch (Exception ex)
            {                
                string Add = ex.Message.ToString();
            }
           
            // Reached for a non-2xx status or any caught exception.
            return null;
        }

        /// <summary>
        /// Static twin of GetUserMyDoctorListDetailsfromapiAsync with identical null-on-failure
        /// handling.
        /// </summary>
        public static async Task<GetMyDoctorsListDetailsModel> GetUserMyDoctorListDetailsfromapiAsyncstatic(JObject jobjuser, string posturl)
        {
            try
            {
                HttpClient cli1 = new HttpClient();
                HttpContent content = new StringContent(jobjuser.ToString(), Encoding.UTF8, "application/json");
                var response1 = await cli1.PostAsync(posturl, content);

                if (response1.IsSuccessStatusCode)
                {
                    using (var stream = await response1.Content.ReadAsStreamAsync())
                    using (var streamReader = new StreamReader(stream))
                    {
                        try
                        {
                            string g = await streamReader.ReadToEndAsync();
                            return await JsonConvert.DeserializeObjectAsync<GetMyDoctorsListDetailsModel>(g.ToString());                            
                        }
                        catch (Exception ex)
                        {                            
                            string hh = ex.Message.ToString();
                        }
                    }
                }
            }
            catch (Exception ex)
            {                
                string Add = ex.Message.ToString();
            }
            
            return null;
        }

        /// <summary>
        /// Deserializes the reply into MyReportsAsync. A null return covers a non-success status,
        /// send errors and bad JSON alike.
        /// </summary>
        public async Task<MyReportsAsync> GetUserMyReportsListDetailsFromAPIAsync(JObject JObjReports, string URL)
        {
            try
            {
                HttpClient cli1 = new HttpClient();
                HttpContent content = new StringContent(JObjReports.ToString(), Encoding.UTF8, "application/json");
                var response1 = await cli1.PostAsync(URL, content);

                if (response1.IsSuccessStatusCode)
                {
                    using (var stream = await response1.Content.ReadAsStreamAsync())
                    using (var streamReader = new StreamReader(stream))
                    {
                        try
                        {
                            string g = await streamReader.ReadToEndAsync();
                            return await JsonConvert.DeserializeObjectAsync<MyReportsAsync>(g.ToString());
                        }
                        catch (Exception ex)
                        {                            
                            string hh = ex.Message.ToString();
                        }
                    }
                }
            }
            catch (Exception ex)
            {                
                string Add = ex.Message.ToString();
            }
            
            return null;
        }

        /// <summary>
        /// Static counterpart with the same MyReportsAsync handling and the same null on every
        /// failure.
        /// </summary>
        public static async Task<MyReportsAsync> GetReportsListFromAPIAsyncStatic(JObject JObjReports, string URL)
        {
            try
            {
                HttpClient cli1 = new HttpClient();
                HttpContent content = new StringContent(JObjReports.ToString(), Encoding.UTF8, "application/json");
                var response1 = await cli1.PostAsync(URL, content);

                if (response1.IsSuccessStatusCode)
                {
                    using (var stream = await response1.Content.ReadAsStreamAsync())
                    using (var streamReader = new StreamReader(stream))
                    {
                        try
                        {
                            string g = await streamReader.ReadToEndAsync();
                            return await JsonConvert.DeserializeObjectAsync<MyReportsAsync>(g.ToString());
                        }
                        catch (Exception ex)
                        {                           
                            string hh = ex.Message.ToString();
                        }
                    }
                }
            }
            catch (Exception ex)
            {                
                string Add = ex.Message.ToString();                
            }
            
            return null;
        }

        

        /// <summary>
        /// Same handling as GetUserMyReportsListDetailsFromAPIAsync. The URL and request body
        /// decide which report set the server returns.
        /// </summary>
        public async Task<MyReportsAsync> GetMyPastReportsFromAPIAsync(JObject JObjReports, string URL)
        {
            try
            {
                HttpClient cli1 = new HttpClient();
                HttpContent content = new StringContent(JObjReports.ToString(), Encoding.UTF8, "application/json");
                var response1 = await cli1.PostAsync(URL, content);

                if (response1.IsSuccessStatusCode)
                {
                    using (var stream = await response1.Content.ReadAsStreamAsync())
                    using (var streamReader = new StreamReader(stream))
                    {
                        try
                        {
                            string g = await streamReader.ReadToEndAsync();
                            return await JsonConvert.DeserializeObjectAsync<MyReportsAsync>(g.ToString());
                        }
                        catch (Exception ex)
                        {                            
                            string hh = ex.Message.ToString();
                        }
                    }
                }
            }
            catch (Exception ex)
            {                
                string Add = ex.Message.ToString();                
            }
            
            return null;

        }

        /// <summary>
        /// Returns the reply as GetMyMedicinesPrescriptionListModel, with the same model and
        /// handling as GetUserMyPrescriptionsListDetailsbyUserIDFromAPIAsync.
        /// </summary>
        public async Task<GetMyMedicinesPrescriptionListModel> GetObjMyRxRegularRxSosList(JObject jobjuser, string posturl)
        {
            try
            {
                HttpClient cli1 = new HttpClient();
                HttpContent content = new StringContent(jobjuser.ToString(), Encoding.UTF8, "application/json");
                var response1 = await cli1.PostAsync(posturl, content);

                if (response1.IsSuccessStatusCode)
                {
                    using (var stream = await response1.Content.ReadAsStreamAsync())
                    using (var streamReader = new StreamReader(stream))
                    {

                        try
                        {
                            string g = await streamReader.ReadToEndAsync();
                            return await JsonConvert.DeserializeObjectAsync<GetMyMedicinesPrescriptionListModel>(g.ToString());
                        }
                        catch (Exception ex)
                        {                            
                            string hh = ex.Message.ToString();
                        }
                    }
                }
            }
            catch (Exception ex)
            {                
                string Add = ex.Message.ToString();
            }
            
            return null;
        }
        /// <summary>
        /// Posts a schedule and returns the server's SuccessResult. Null means the status was not
        /// 2xx, the send failed or the body did not parse, so null alone does not say whether the
        /// server stored anything.
        /// </summary>
        public static async Task<SuccessResult> SaveNewSchedule(JObject MasterObjValue, string PostURL)
        {
            try
            {
                HttpClient cli = new HttpClient();
                HttpContent contentPost = new StringContent(MasterObjValue.ToString(), Encoding.UTF8, "application/json");
                var responsePost = await cli.PostAsync(PostURL, contentPost);
                if (responsePost.IsSuccessStatusCode)
                {
                    // The body is read only for 2xx replies. Any other status returns null without
                    // reading it.
                    using (var stream = await responsePost.Content.ReadAsStreamAsync())
                    using (var streamReader = new StreamReader(stream))
                    {
                        try
                        {
                            string g = await streamReader.ReadToEndAsync();
                            return await JsonConvert.DeserializeObjectAsync<SuccessResult>(g.ToString());                            
                        }
                        catch (Exception ex)
                        {                            
                            string nn = ex.Message.ToString();
                        }
                    }
                }
            }
            catch (Exception ex)
            {               
                string KResult = ex.Message.ToString();
            }
            return null;
        }

        /// <summary>
        /// Same request and null-on-failure handling as SaveNewSchedule. Only the URL and the body
        /// the caller builds differ.
        /// </summary>
        public static async Task<SuccessResult> SaveMedicineNewSchedule(JObject MasterObjValue, string PostURL)
        {
            try
            {
                HttpClient cli = new HttpClient();
                HttpContent contentPost = new StringContent(MasterObjValue.ToString(), Encoding.UTF8, "application/json");
                var responsePost = await cli.PostAsync(PostURL, contentPost);
                if (responsePost.IsSuccessStatusCode)
                {
                    using (var stream = await responsePost.Content.ReadAsStreamAsync())
                    using (var streamReader = new StreamReader(stream))
                    {
                        try
                        {
                            string g = await streamReader.ReadToEndAsync();
                            // A malformed body is absorbed by the surrounding catch and yields
                            // null.
                            return await JsonConvert.DeserializeObjectAsync<SuccessResult>(g.ToString());
                        }
                        catch (Exception ex)
                        {                            
                            string nn = ex.Message.ToString();
                        }
                    }
                }
            }
            catch (Exception ex)
            {                
                string KResult = ex.Message.ToString();
            }
            return null;
        }


        /// <summary>
        /// Sends the delete request and returns the server's SuccessResult, or null on a non-2xx
        /// status or any caught exception.
        /// </summary>
        public static async Task<SuccessResult> DeleteMedicine(JObject MasterObjValue, string PostURL)
        {
            try
            {
                HttpClient cli = new HttpClient();
                HttpContent contentPost = new StringContent(MasterObjValue.ToString(), Encoding.UTF8, "application/json");
                var responsePost = await cli.PostAsync(PostURL, contentPost);
                if (responsePost.IsSuccessStatusCode)
                {
                    using (var stream = await responsePost.Content.ReadAsStreamAsync())
                    using (var streamReader = new StreamReader(stream))
                    {
                        try
                        {
                            string g = await streamReader.ReadToEndAsync();
                            return await JsonConvert.DeserializeObjectAsync<SuccessResult>(g.ToString());
                        }
                        catch (Exception ex)
                        {                            
                            string nn = ex.Message.ToString();
                        }
                    }
                }
            }
            catch (Exception ex)
            {               
                string KResult = ex.Message.ToString();
            }
            return null;
        }

        /// <summary>
        /// Same shape as DeleteMedicine. The request body and URL decide what the server does with
        /// the medicine.
        /// </summary>
        public static async Task<SuccessResult> DisContinueMedicine(JObject MasterObjValue, string PostURL)
        {
            try
            {
                HttpClient cli = new HttpClient();
                HttpContent contentPost = new StringContent(MasterObjValue.ToString(), Encoding.UTF8, "application/json");
                var responsePost = await cli.PostAsync(PostURL, contentPost);
                if (responsePost.IsSuccessStatusCode)
                {
                    using (var stream = await responsePost.Content.ReadAsStreamAsync())
                    using (var streamReader = new StreamReader(stream))
                    {
                        try
                        {
                            string g = await streamReader.ReadToEndAsync();
                            return await JsonConvert.DeserializeObjectAsync<SuccessResult>(g.ToString());
                        }
                        catch (Exception ex)
                        {                           
                            string nn = ex.Message.ToString();
                        }
                    }
                }
            }
            catch (Exception ex)
            {                
                string KResult = ex.Message.ToString();
            }
            return null;
        }

        /// <summary>
        /// Search-style request whose reply is read as DoctorSearchResultAsync. Any failure returns
        /// null.
        /// </summary>
        public static async Task<DoctorSearchResultAsync> GetFAIReportsAPIAsync(JObject JObjReports, string URL)
        {
            try
            {
                HttpClient cli1 = new HttpClient();
                HttpContent content = new StringContent(JObjReports.ToString(), Encoding.UTF8, "application/json");
                var response1 = await cli1.PostAsync(URL, content);

                if (response1.IsSuccessStatusCode)
                {
                    using (var stream = await response1.Content.ReadAsStreamAsync())
                    using (var streamReader = new StreamReader(stream))
                    {
                        try
                        {
                            string g = await streamReader.ReadToEndAsync();
                            return await JsonConvert.DeserializeObjectAsync<DoctorSearchResultAsync>(g.ToString());
                        }
                        catch (Exception ex)
                        {                           
                            string hh = ex.Message.ToString();
                        }
                    }
                }
            }
            catch (Exception ex)
            {                
                string Add = ex.Message.ToString();
            }
            
            return null;

        }

        /// <summary>
        /// Same reply type and handling as GetFAIReportsAPIAsync. The caller's URL selects the
        /// server list.
        /// </summary>
        public static async Task<DoctorSearchResultAsync> GetFAIPrescAPIAsync(JObject JObjReports, string URL)
        {
            try
            {
                HttpClient cli1 = new HttpClient();
                HttpContent content = new StringContent(JObjReports.ToString(), Encoding.UTF8, "application/json");
                var response1 = await cli1.PostAsync(URL, content);

                if (response1.IsSuccessStatusCode)
                {
                    using (var stream = await response1.Content.ReadAsStreamAsync())
                    using (var streamReader = new StreamReader(stream))
                    {
                        try
                        {
                            string g = await streamReader.ReadToEndAsync();
                            return await JsonConvert.DeserializeObjectAsync<DoctorSearchResultAsync>(g.ToString());
                        }
                        catch (Exception ex)
                        {
                            
                            string hh = ex.Message.ToString();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                
                string Add = ex.Message.ToString();
            }
            
            return null;

        }

        /// <summary>
        /// Another DoctorSearchResultAsync request with the same null on every failure.
        /// </summary>
        public static async Task<DoctorSearchResultAsync> GetFAIMedicineAPIAsync(JObject JObjReports, string URL)
        {
            try
            {
                HttpClient cli1 = new HttpClient();
                HttpContent content = new StringContent(JObjReports.ToString(), Encoding.UTF8, "application/json");
                var response1 = await cli1.PostAsync(URL, content);

                if (response1.IsSuccessStatusCode)
                {
                    using (var stream = await response1.Content.ReadAsStreamAsync())
                    using (var streamReader = new StreamReader(stream))
                    {
                        try
                        {
                            string g = await streamReader.ReadToEndAsync();
                            return await JsonConvert.DeserializeObjectAsync<DoctorSearchResultAsync>(g.ToString());
                        }
                        catch (Exception ex)
                        {                            
                            string hh = ex.Message.ToString();
                        }
                    }
                }

            }
            catch (Exception ex)
            {                
                string Add = ex.Message.ToString();
            }
            
            return null;

        }

        /// <summary>
        /// Identical handling to the other DoctorSearchResultAsync methods above.
        /// </summary>
        public static async Task<DoctorSearchResultAsync> GetFAIRPMAPIAsync(JObject JObjReports, string URL)
        {
            try
            {
                HttpClient cli1 = new HttpClient();
                HttpContent content = new StringContent(JObjReports.ToString(), Encoding.UTF8, "application/json");
                var response1 = await cli1.PostAsync(URL, content);

                if (response1.IsSuccessStatusCode)
                {
                    using (var stream = await response1.Content.ReadAsStreamAsync())
                    using (var streamReader = new StreamReader(stream))
                    {
                        try
                        {
                            string g = await streamReader.ReadToEndAsync();
                            return await JsonConvert.DeserializeObjectAsync<DoctorSearchResultAsync>(g.ToString());
                        }
                        catch (Exception ex)
                        {                            
                            string hh = ex.Message.ToString();
                        }
                    }
                }
            }
            catch (Exception ex)
            {                
                string Add = ex.Message.ToString();
            }
            
            return null;
        }

        /// <summary>
        /// Doctor search. Returns the parsed DoctorSearchResultAsync from a 2xx reply, and null for
        /// other statuses, send failures or bad JSON.
        /// </summary>
        public static async Task<DoctorSearchResultAsync> GetDoctorSearchResultfromapiAsync(JObject jobjuser, string posturl)
        {
            try
            {
                HttpClient cli1 = new HttpClient();
                HttpContent content = new StringContent(jobjuser.ToString(), Encoding.UTF8, "application/json");
                var response1 = await cli1.PostAsync(posturl, content);

                if (response1.IsSuccessStatusCode)
                {
                    using (var stream = await response1.Content.ReadAsStreamAsync())
                    using (var streamReader = new StreamReader(stream))
                    {

                        try
                        {
                            string g = await streamReader.ReadToEndAsync();
                            return await JsonConvert.DeserializeObjectAsync<DoctorSearchResultAsync>(g.ToString());                            
                        }
                        catch (Exception ex)
                        {                            
                            string hh = ex.Message.ToString();
                        }
                    }
                }


            }
            catch (Exception ex)
            {                
                string Add = ex.Message.ToString();
            }
            
            // Reached for any outcome other than a successful parse.
            return null;

        }



    }
}
