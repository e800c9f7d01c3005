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
	/// Schedule queries all return SchedulesModel and let network or parse errors escape. Only a
	/// non-success status maps to null.
	/// </summary>
	public class MyScheduleMedicineApiServices : IMyScheduleMedicineApiServices
	{
		public async Task<SchedulesModel> GetMySchedulemedicineListFromApi(JObject jObjMed, string posturl)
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
					var result = await JsonConvert.DeserializeObjectAsync<SchedulesModel>(await reader.ReadToEndAsync());
					return result;
				}
			}
			return null;
		}

		/// <summary>
		/// The body is read fully before Task.Factory.StartNew, so only the JSON parse runs on a
		/// pool thread.
		/// </summary>
		public async Task<SchedulesModel> GetMySchedulemedicineDetailsListFromApi(JObject jObjMed, string posturl)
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
					var jsonString = await reader.ReadToEndAsync();

					// StartNew wraps a synchronous deserialize. An exception from it surfaces when
					// the task is awaited.
					var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<SchedulesModel>
																(jsonString));
					return result;
				}
			}
			return null;
		}

		/// <summary>
		/// Deserializes into ForgotPin even though the call saves details. The response shape is
		/// what decides the type, not the method name.
		/// </summary>
		public async Task<ForgotPin> GetSaveDetailsAsyncFromAPI(JObject jObjSave, string posturl)
		{
			HttpClient client = new HttpClient();
			// Define a StringContent HTTP content class that takes a string as the content
			var stringContent = new StringContent(jObjSave.ToString(), Encoding.UTF8, "application/json");

			// Post to a Uri and get a response
			HttpResponseMessage response = await client.PostAsync(posturl, stringContent);
			if (response.IsSuccessStatusCode)
			{
				var stream = await response.Content.ReadAsStreamAsync();
				using (var reader = new StreamReader(stream))
				{
					var result = await JsonConvert.DeserializeObjectAsync<ForgotPin>((await reader.ReadToEndAsync()).ToString());
					return result;
				}
			}
			return null;
		}


		public async Task<SchedulesModel> GetSchedulesListFromApi(JObject jObjMed, string posturl)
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
					var result = await JsonConvert.DeserializeObjectAsync<SchedulesModel>(await reader.ReadToEndAsync());
					return result;
				}
			}
			return null;
		}

		/// <summary>
		/// A static twin of GetSchedulesListFromApi, so it can be called without an instance. It
		/// has the same request and failure behaviour.
		/// </summary>
		public static async Task<SchedulesModel> GetSchedulesListFromApiStat(JObject jObjMed, string posturl)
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
					var result = await JsonConvert.DeserializeObjectAsync<SchedulesModel>(await reader.ReadToEndAsync());
					return result;
				}
			}
			return null;
		}
	}
}
