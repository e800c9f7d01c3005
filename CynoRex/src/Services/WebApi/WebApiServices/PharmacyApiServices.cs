/*
 * Sends pharmacy-related requests by posting a JSON body to a caller-supplied URL and mapping the
 * reply to a model or an order id. Every method follows the same path: it creates its own
 * HttpClient, turns the JObject into text with ToString, and posts it as UTF-8 application/json.
 * On a 2xx status it reads the whole body and deserialises it with Json.NET; on any other status
 * it returns null, or 0 for the order id. Each method except GetPharmaciesListStaticAsync catches
 * exceptions and returns that same fallback. The class keeps no state, so the calls can run in any
 * order.
 */
namespace CynoRex.Services.WebApi.WebApiServices
{
	using Newtonsoft.Json;
	using Newtonsoft.Json.Linq;
	using System;
	using System.IO;
	using System.Net.Http;
	using System.Text;
	using System.Threading.Tasks;

	using CynoRex.Models;
	using CynoRex.Models.WebApiModelAsync;

	using CynoRex.Services.WebApi.WebApiInterfaces;


	/// <summary>
	/// Has no fields, so no call affects another. The static methods are reached through the class
	/// name, not through the interface instance.
	/// </summary>
	public class PharmacyApiServices : IPharmacyApiService
	{

		/// <summary>
		/// Uses two try blocks. The inner one catches deserialisation errors. The outer one catches
		/// failures in the request itself, including a null jObjMed failing at ToString. Both fall
		/// through to the final null.
		/// </summary>
		public async Task<PharmacyModel> GetMyPharmacyListFromApi(JObject jObjMed, string posturl)
		{
			try
			{
				// A fresh client is built on every call and is never shared with the other
				// methods.
				HttpClient client = new HttpClient();
				// Define a StringContent HTTP content class that takes a string as the content
				var stringContent = new StringContent(jObjMed.ToString(), Encoding.UTF8, "application/json");

				// Post to a Uri and get a response
				HttpResponseMessage response = await client.PostAsync(posturl, stringContent);
				// The body is read only for 2xx statuses. Any other status skips parsing, and the
				// caller gets null with no status information.
				if (response.IsSuccessStatusCode)
				{
					var stream = await response.Content.ReadAsStreamAsync();
					// Disposing the reader also disposes the response stream under it.
					using (var reader = new StreamReader(stream))
					{
						try
						{
							// DeserializeObjectAsync runs the same Json.NET parse as
							// DeserializeObject, wrapped in a task that is awaited here.
							var result = await JsonConvert.DeserializeObjectAsync<PharmacyModel>(await reader.ReadToEndAsync());
							return result;
						}
						catch (Exception ex)
						{
							// The message is stored in a local and dropped. A body that fails to
							// parse therefore looks the same to the caller as a failed status.
							var m = ex.Message.ToString();
							//ignored
						}
					}
				}
			}
			catch (Exception ex)
			{
				var m = ex.Message.ToString();
			}
			// Reached after a non-success status or any exception caught above.
			return null;
		}

		/// <summary>
		/// Expects the response body to be a bare JSON number; for example, a body of 42 returns
		/// 42. A result of 0 can mean the server sent 0, the status was not 2xx, or an exception
		/// was caught.
		/// </summary>
		public async Task<int> GetMyOrderIdFromApi(JObject Objectvalue, string URL)
		{
			try
			{
				HttpClient client = new HttpClient();

				// Unlike the list methods, this posts to URL with the body taken from Objectvalue.
				var stringContent = new StringContent(Objectvalue.ToString(), Encoding.UTF8, "application/json");

				HttpResponseMessage response = await client.PostAsync(URL, stringContent);

				if (response.IsSuccessStatusCode)
				{
					var stream = await response.Content.ReadAsStreamAsync();
					using (var reader = new StreamReader(stream))
					{
						try
						{
							// Calling ToString on the string that was read returns that same text,
							// so the parse sees the raw body.
							var result = await JsonConvert.DeserializeObjectAsync<int>((await reader.ReadToEndAsync()).ToString());
							return result;
						}
						catch (Exception ex)
						{
							var m = ex.Message.ToString();
							//ignored
						}
					}
				}
			}
			catch (Exception ex)
			{
				//ignored
			}
			// The value-type fallback: 0 takes the place that null holds in the model-returning
			// methods.
			return 0;
		}

		/// <summary>
		/// Static, and otherwise identical to GetRespondedPharmaciesListFromApiStatic. Which
		/// pharmacies come back depends only on posturl and the body supplied.
		/// </summary>
		public static async Task<PharmacyResponsesDetailsModel> GetAutoRejResPharmaciesListFromApi(JObject jObjMed, string posturl)
		{
			try
			{
				HttpClient client = new HttpClient();
				// Define a StringContent HTTP content class that takes a string as the content
				var stringContent = new StringContent(jObjMed.ToString(), Encoding.UTF8, "application/json");

				// Post to a Uri and get a response
				HttpResponseMessage response = await client.PostAsync(posturl, stringContent);
				// Non-success statuses give null without reading the body.
				if (response.IsSuccessStatusCode)
				{
					var stream = await response.Content.ReadAsStreamAsync();
					using (var reader = new StreamReader(stream))
					{
						try
						{
							var result = await JsonConvert.DeserializeObjectAsync<PharmacyResponsesDetailsModel>(await reader.ReadToEndAsync());
							return result;
						}
						catch (Exception ex)
						{
							var m = ex.Message.ToString();
							//ignored
						}
					}
				}
			}
			catch (Exception ex)
			{
				var m = ex.Message.ToString();
			}
			return null;
		}

		/// <summary>
		/// Same flow and result type as the method above. Only the endpoint and the request body
		/// the caller passes set it apart.
		/// </summary>
		public static async Task<PharmacyResponsesDetailsModel> GetAutoRejReqPharmaciesListFromApi(JObject jObjMed, string posturl)
		{
			try
			{
				HttpClient client = new HttpClient();
				// Define a StringContent HTTP content class that takes a string as the content
				var stringContent = new StringContent(jObjMed.ToString(), Encoding.UTF8, "application/json");

				// Post to a Uri and get a response
				HttpResponseMessage response = await client.PostAsync(posturl, stringContent);
				// Only a 2xx status leads to parsing.
				if (response.IsSuccessStatusCode)
				{
					var stream = await response.Content.ReadAsStreamAsync();
					using (var reader = new StreamReader(stream))
					{
						try
						{
							var result = await JsonConvert.DeserializeObjectAsync<PharmacyResponsesDetailsModel>(await reader.ReadToEndAsync());
							return result;
						}
						catch (Exception ex)
						{
							var m = ex.Message.ToString();
							//ignored
						}
					}
				}
			}
			catch (Exception ex)
			{
				var m = ex.Message.ToString();
			}
			return null;
		}

		/// <summary>
		/// Another static wrapper with the same post, parse and null-on-failure steps, returning
		/// PharmacyResponsesDetailsModel.
		/// </summary>
		public static async Task<PharmacyResponsesDetailsModel> GetResponPharmaciesListFromApi(JObject jObjMed, string posturl)
		{
			try
			{
				HttpClient client = new HttpClient();
				// Define a StringContent HTTP content class that takes a string as the content
				var stringContent = new StringContent(jObjMed.ToString(), Encoding.UTF8, "application/json");

				// Post to a Uri and get a response
				HttpResponseMessage response = await client.PostAsync(posturl, stringContent);
				if (response.IsSuccessStatusCode)
				{
					var stream = await response.Content.ReadAsStreamAsync();
					using (var reader = new StreamReader(stream))
					{
						try
						{
							// A reply that does not match PharmacyResponsesDetailsModel throws
							// here and is caught just below.
							var result = await JsonConvert.DeserializeObjectAsync<PharmacyResponsesDetailsModel>(await reader.ReadToEndAsync());
							return result;
						}
						catch (Exception ex)
						{
							var m = ex.Message.ToString();
							//ignored
						}
					}
				}
			}
			catch (Exception ex)
			{
				var m = ex.Message.ToString();
			}
			return null;
		}

		/// <summary>
		/// Same body as GetResponPharmaciesListFromApi. Callers choose between them only by the URL
		/// they pass.
		/// </summary>
		public static async Task<PharmacyResponsesDetailsModel> GetResponPharmacyListFromApi(JObject jObjMed, string posturl)
		{
			try
			{
				HttpClient client = new HttpClient();
				// Define a StringContent HTTP content class that takes a string as the content
				var stringContent = new StringContent(jObjMed.ToString(), Encoding.UTF8, "application/json");

				// Post to a Uri and get a response
				HttpResponseMessage response = await client.PostAsync(posturl, stringContent);
				if (response.IsSuccessStatusCode)
				{
					var stream = await response.Content.ReadAsStreamAsync();
					using (var reader = new StreamReader(stream))
					{
						try
						{
							var result = await JsonConvert.DeserializeObjectAsync<PharmacyResponsesDetailsModel>(await reader.ReadToEndAsync());
							return result;
						}
						catch (Exception ex)
						{
							var m = ex.Message.ToString();
							//ignored
						}
					}
				}
			}
			catch (Exception ex)
			{
				var m = ex.Message.ToString();
			}
			return null;
		}

		/// <summary>
		/// Instance version that can be called through IPharmacyApiService.
		/// GetRespondedPharmaciesListFromApiStatic below has the same body.
		/// </summary>
		public async Task<PharmacyResponsesDetailsModel> GetRespondedPharmaciesListFromApi(JObject jObjMed, string posturl)
		{
			try
			{
				HttpClient client = new HttpClient();
				// Define a StringContent HTTP content class that takes a string as the content
				var stringContent = new StringContent(jObjMed.ToString(), Encoding.UTF8, "application/json");

				// Post to a Uri and get a response
				HttpResponseMessage response = await client.PostAsync(posturl, stringContent);
				if (response.IsSuccessStatusCode)
				{
					var stream = await response.Content.ReadAsStreamAsync();
					using (var reader = new StreamReader(stream))
					{
						try
						{
							var result = await JsonConvert.DeserializeObjectAsync<PharmacyResponsesDetailsModel>(await reader.ReadToEndAsync());
							return result;
						}
						catch (Exception ex)
						{
							var m = ex.Message.ToString();
							//ignored
						}
					}
				}
			}
			catch (Exception ex)
			{
				var m = ex.Message.ToString();
			}
			return null;
		}

		/// <summary>
		/// Static twin of GetRespondedPharmaciesListFromApi, for callers that hold no service
		/// instance.
		/// </summary>
		public static async Task<PharmacyResponsesDetailsModel> GetRespondedPharmaciesListFromApiStatic(JObject jObjMed, string posturl)
		{
			try
			{
				HttpClient client = new HttpClient();
				// Define a StringContent HTTP content class that takes a string as the content
				var stringContent = new StringContent(jObjMed.ToString(), Encoding.UTF8, "application/json");

				// Post to a Uri and get a response
				HttpResponseMessage response = await client.PostAsync(posturl, stringContent);
				if (response.IsSuccessStatusCode)
				{
					var stream = await response.Content.ReadAsStreamAsync();
					using (var reader = new StreamReader(stream))
					{
						try
						{
							var result = await JsonConvert.DeserializeObjectAsync<PharmacyResponsesDetailsModel>(await reader.ReadToEndAsync());
							return result;
						}
						catch (Exception ex)
						{
							var m = ex.Message.ToString();
							//ignored
						}
					}
				}
			}
			catch (Exception ex)
			{
				var m = ex.Message.ToString();
			}
			return null;
		}

		/// <summary>
		/// Posts an archive request and parses the reply as SuccessResult. A null result means no
		/// SuccessResult could be read, whether from the status, the network or the parse. It does
		/// not show what the server decided.
		/// </summary>
		public static async Task<SuccessResult> MoveArchive(JObject MasterObjValue, string PostURL)
		{
			try
			{
				HttpClient client = new HttpClient();

				var stringContent = new StringContent(MasterObjValue.ToString(), Encoding.UTF8, "application/json");

				// The caller controls both the endpoint and the payload; nothing here checks or
				// adds fields.
				HttpResponseMessage response = await client.PostAsync(PostURL, stringContent);

				if (response.IsSuccessStatusCode)
				{
					var stream = await response.Content.ReadAsStreamAsync();

					using (var reader = new StreamReader(stream))
					{
						try
						{
							// The whole body must be a JSON object that maps to SuccessResult.
							var result = await JsonConvert.DeserializeObjectAsync<SuccessResult>((await reader.ReadToEndAsync()).ToString());
							return result;
						}
						catch (Exception ex)
						{
							var m = ex.Message.ToString();
							//ignored
						}
					}
				}
			}
			catch (Exception ex)
			{
				var m = ex.Message.ToString();
			}
			return null;
		}

		/// <summary>
		/// Same flow as MoveArchive, apart from the endpoint the caller supplies. It returns null
		/// on a non-success status or any caught exception.
		/// </summary>
		public static async Task<SuccessResult> SaveDetails(JObject MasterObjValue, string PostURL)
		{
			try
			{
				HttpClient client = new HttpClient();

				var stringContent = new StringContent(MasterObjValue.ToString(), Encoding.UTF8, "application/json");

				HttpResponseMessage response = await client.PostAsync(PostURL, stringContent);

				if (response.IsSuccessStatusCode)
				{
					var stream = await response.Content.ReadAsStreamAsync();

					using (var reader = new StreamReader(stream))
					{
						try
						{
							// The parse failure is swallowed by the catch below, and the method
							// then returns null.
							var result = await JsonConvert.DeserializeObjectAsync<SuccessResult>((await reader.ReadToEndAsync()).ToString());
							return result;
						}
						catch (Exception ex)
						{
							var m = ex.Message.ToString();
							//ignored
						}
					}
				}
			}
			catch (Exception ex)
			{
				var m = ex.Message.ToString();
			}
			return null;
		}

		/// <summary>
		/// Returns the FavouritesModel parsed from the reply. Failures of any kind collapse to
		/// null.
		/// </summary>
		public async Task<FavouritesModel> GetMyFavoritiesListFromApi(JObject jObjMed, string posturl)
		{
			try
			{
				HttpClient client = new HttpClient();
				// Define a StringContent HTTP content class that takes a string as the content
				var stringContent = new StringContent(jObjMed.ToString(), Encoding.UTF8, "application/json");

				// Post to a Uri and get a response
				HttpResponseMessage response = await client.PostAsync(posturl, stringContent);
				if (response.IsSuccessStatusCode)
				{
					var stream = await response.Content.ReadAsStreamAsync();
					using (var reader = new StreamReader(stream))
					{
						try
						{
							// Type mismatches between the reply and FavouritesModel end up in the
							// catch below.
							var result = await JsonConvert.DeserializeObjectAsync<FavouritesModel>(await reader.ReadToEndAsync());
							return result;
						}
						catch (Exception ex)
						{
							var m = ex.Message.ToString();
							//ignored
						}
					}
				}
			}
			catch (Exception ex)
			{
				var m = ex.Message.ToString();
			}
			return null;
		}

		/// <summary>
		/// Returns the PharmacyMedicineReqHis parsed from the reply, using the same two-level catch
		/// as the other list methods.
		/// </summary>
		public async Task<PharmacyMedicineReqHis> GetMyReqHisPharmListFromApi(JObject jObjMed, string posturl)
		{
			try
			{
				HttpClient client = new HttpClient();
				// Define a StringContent HTTP content class that takes a string as the content
				var stringContent = new StringContent(jObjMed.ToString(), Encoding.UTF8, "application/json");

				// Post to a Uri and get a response
				HttpResponseMessage response = await client.PostAsync(posturl, stringContent);
				if (response.IsSuccessStatusCode)
				{
					var stream = await response.Content.ReadAsStreamAsync();
					using (var reader = new StreamReader(stream))
					{
						try
						{
							// On success this return leaves the method before the final null.
							var result = await JsonConvert.DeserializeObjectAsync<PharmacyMedicineReqHis>(await reader.ReadToEndAsync());
							return result;
						}
						catch (Exception ex)
						{
							var m = ex.Message.ToString();
							//ignored
						}
					}
				}
			}
			catch (Exception ex)
			{
				var m = ex.Message.ToString();
			}
			return null;
		}

		/// <summary>
		/// Same behaviour as GetMyPharmacyListFromApi. It posts JObjPharmacies to URL and returns
		/// PharmacyModel or null.
		/// </summary>
		public async Task<PharmacyModel> GetPharmaciesListAPIAsync(JObject JObjPharmacies, string URL)
		{
			try
			{
				HttpClient client = new HttpClient();
				// Define a StringContent HTTP content class that takes a string as the content
				var stringContent = new StringContent(JObjPharmacies.ToString(), Encoding.UTF8, "application/json");

				// Post to a Uri and get a response
				HttpResponseMessage response = await client.PostAsync(URL, stringContent);
				if (response.IsSuccessStatusCode)
				{
					var stream = await response.Content.ReadAsStreamAsync();
					using (var reader = new StreamReader(stream))
					{
						try
						{
							// ToString on the string that was read changes nothing, so this parses
							// the raw body as PharmacyModel.
							var result = await JsonConvert.DeserializeObjectAsync<PharmacyModel>((await reader.ReadToEndAsync()).ToString());
							return result;
						}
						catch (Exception ex)
						{
							var m = ex.Message.ToString();
							//ignored
						}
					}
				}
			}
			catch (Exception ex)
			{
				var m = ex.Message.ToString();
			}
			return null;

		}

		/// <summary>
		/// The only method here without a try block. Network errors from PostAsync, a null
		/// JObjPharmacies and deserialisation errors all reach the caller as exceptions. Only a
		/// non-success status yields null.
		/// </summary>
		public static async Task<PharmacyModel> GetPharmaciesListStaticAsync(JObject JObjPharmacies, string URL)
		{
			HttpClient client = new HttpClient();
			// Define a StringContent HTTP content class that takes a string as the content
			var stringContent = new StringContent(JObjPharmacies.ToString(), Encoding.UTF8, "application/json");

			// Post to a Uri and get a response
			HttpResponseMessage response = await client.PostAsync(URL, stringContent);
			if (response.IsSuccessStatusCode)
			{
				var stream = await response.Content.ReadAsStreamAsync();
				using (var reader = new StreamReader(stream))
				{
					// An error thrown here propagates out of the method, because nothing in this
					// method catches it.
					var result = await JsonConvert.DeserializeObjectAsync<PharmacyModel>((await reader.ReadToEndAsync()).ToString());
					return result;
				}
			}
			// Returned only when the status code is outside the 2xx range.
			return null;

		}
	}

}
