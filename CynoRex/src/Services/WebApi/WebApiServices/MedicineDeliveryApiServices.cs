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
	/// Each method posts the given JObject as UTF-8 JSON to the given URL and deserializes the body
	/// into one model type. A non-success status gives null, never an exception, so callers must
	/// null-check.
	/// </summary>
	public class MedicineDeliveryApiServices : IMedicineDeliveryApiServices
	{
		public async Task<MedicineDeliveryModel> GetUserMedicineDeliverybyUIDFromAPIAsync(JObject jObjMed, string posturl)
		{
			// A new HttpClient is made per call and never disposed, so every request opens its own
			// handler.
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
					// Only a malformed or mismatched body is caught here. A network failure in
					// PostAsync still propagates to the caller.
					try
					{
						// A body of JSON "null" also yields null, so a null result does not by
						// itself mean the HTTP call failed.
						var result = await JsonConvert.DeserializeObjectAsync<MedicineDeliveryModel>(await reader.ReadToEndAsync());
						return result;
					}
					catch (Exception ex)
					{
						var MessageM = ex.Message.ToString();
						//ignored
					}
				}
			}
			// Reached on a non-success status or when deserialization threw. Both cases look the
			// same to the caller.
			return null;
		}

		/// <summary>
		/// Unlike the delivery call, nothing is caught here, so a malformed body throws to the
		/// caller instead of returning null.
		/// </summary>
		public async Task<MedicinefeedBackModel> GetUserMedicinefeedBackFromAPIAsync(JObject jObjMed, string posturl)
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
					var result = await JsonConvert.DeserializeObjectAsync<MedicinefeedBackModel>(await reader.ReadToEndAsync());
					return result;
				}
			}
			return null;
		}

		/// <summary>
		/// Both network and parse failures are swallowed, so every failure path ends in null.
		/// </summary>
		public async Task<MedicineOrderHistoryListModel> GetMedicineOrderHistoryListModel(JObject jObjMed, string posturl)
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
							var result = await JsonConvert.DeserializeObjectAsync<MedicineOrderHistoryListModel>(await reader.ReadToEndAsync());
							return result;
						}
						catch (Exception ex)
						{
							var mssg = ex.Message.ToString();
							//ignored
						}
					}
				}
			}
			catch (Exception ex)
			{
				var mssg = ex.Message.ToString();
			}
			return null;
		}

		/// <summary>
		/// The four notification senders share one shape: null on a non-success status, and any
		/// network or JSON error propagates. The Mobjresult instance is never returned.
		/// </summary>
		public static async Task<SuccessResult> SendOrdReqNotification(JObject MasterObjValue, string PostURL)
		{
			SuccessResult Mobjresult = new SuccessResult();
			HttpClient client = new HttpClient();
			// Define a StringContent HTTP content class that takes a string as the content
			var stringContent = new StringContent(MasterObjValue.ToString(), Encoding.UTF8, "application/json");

			// Post to a Uri and get a response
			HttpResponseMessage response = await client.PostAsync(PostURL, stringContent);
			if (response.IsSuccessStatusCode)
			{
				var stream = await response.Content.ReadAsStreamAsync();
				using (var reader = new StreamReader(stream))
				{
					// Synchronous deserialize, unlike the async form used by the query methods. A
					// body that does not fit SuccessResult throws here.
					var result = JsonConvert.DeserializeObject<SuccessResult>(await reader.ReadToEndAsync());
					return result;
				}
			}
			return null;
		}

		/// <summary>
		/// Same contract as SendOrdReqNotification; only the payload and URL passed in differ.
		/// </summary>
		public static async Task<SuccessResult> SendOrdConNotification(JObject MasterObjValue, string PostURL)
		{
			SuccessResult Mobjresult = new SuccessResult();
			HttpClient client = new HttpClient();
			// Define a StringContent HTTP content class that takes a string as the content
			var stringContent = new StringContent(MasterObjValue.ToString(), Encoding.UTF8, "application/json");

			// Post to a Uri and get a response
			HttpResponseMessage response = await client.PostAsync(PostURL, stringContent);
			if (response.IsSuccessStatusCode)
			{
				var stream = await response.Content.ReadAsStreamAsync();
				using (var reader = new StreamReader(stream))
				{
					var result = JsonConvert.DeserializeObject<SuccessResult>(await reader.ReadToEndAsync());
					return result;
				}
			}
			return null;
		}

		/// <summary>
		/// Same contract as SendOrdReqNotification; only the payload and URL passed in differ.
		/// </summary>
		public static async Task<SuccessResult> SendOrdFeedNotification(JObject MasterObjValue, string PostURL)
		{
			SuccessResult Mobjresult = new SuccessResult();
			HttpClient client = new HttpClient();
			// Define a StringContent HTTP content class that takes a string as the content
			var stringContent = new StringContent(MasterObjValue.ToString(), Encoding.UTF8, "application/json");

			// Post to a Uri and get a response
			HttpResponseMessage response = await client.PostAsync(PostURL, stringContent);
			if (response.IsSuccessStatusCode)
			{
				var stream = await response.Content.ReadAsStreamAsync();
				using (var reader = new StreamReader(stream))
				{
					var result = JsonConvert.DeserializeObject<SuccessResult>(await reader.ReadToEndAsync());
					return result;
				}
			}
			return null;
		}

		/// <summary>
		/// Same contract as SendOrdReqNotification; only the payload and URL passed in differ.
		/// </summary>
		public static async Task<SuccessResult> SendConnectionsNotification(JObject MasterObjValue, string PostURL)
		{
			SuccessResult Mobjresult = new SuccessResult();
			HttpClient client = new HttpClient();
			// Define a StringContent HTTP content class that takes a string as the content
			var stringContent = new StringContent(MasterObjValue.ToString(), Encoding.UTF8, "application/json");

			// Post to a Uri and get a response
			HttpResponseMessage response = await client.PostAsync(PostURL, stringContent);
			if (response.IsSuccessStatusCode)
			{
				var stream = await response.Content.ReadAsStreamAsync();
				using (var reader = new StreamReader(stream))
				{
					var result = JsonConvert.DeserializeObject<SuccessResult>(await reader.ReadToEndAsync());
					return result;
				}
			}
			return null;
		}

	}
}
