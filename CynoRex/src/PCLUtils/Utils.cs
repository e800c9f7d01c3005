/*
 * Holds static helpers for network checks and for date strings. Most date helpers parse a string
 * with DateTime.ParseExact against a fixed list of formats in the invariant culture. The
 * relative-date formatters then compare only the calendar date with DateTime.Today, showing a time
 * for today and a date for other days. Parsing errors are caught, so a bad input gives an empty
 * string or default(DateTime) instead of an exception. The network checks ask either the .NET
 * network interfaces or the Connectivity plugin whether a connection exists.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Globalization;
using Plugin.Connectivity;
using CynoRex.Services.DataBase.Tables;
using SQLite;
using System.Collections.Generic;

namespace CynoRex.PCLUtils
{
	public class Utils
	{
		public static bool CheckNet()
		{
			bool nStatus;

			// This reports whether any network interface is up, not whether the internet can be
			// reached.
			if (System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable())
				nStatus = true;
			else
				nStatus = false;
			return nStatus;
		}
	 
		public static string ThreadTodayReportNowListDateFormatter(string cdate)
		{
			string result = "";
			try
			{
				CultureInfo provider = CultureInfo.InvariantCulture;
				// ParseExact with several formats accepts the input if any one of them matches
				// exactly. Any other shape throws, and the catch then returns "".
				DateTime datetimesplit = DateTime.ParseExact(cdate, new string[]
					{
						"dd.MM.yyyy HH:mm:ss",
						"dd-MM-yyyy HH:mm:ss",
						"dd/MM/yyyy HH:mm:ss",
						"dd/MM/yyyy HH:mm:ss a", "yyyy-MM-dd HH:mm:ss.fff", "yyyy-dd-MM HH:mm:ss.fff", "MM-dd-yyyy HH:mm:ss.fff", "dd-MM-yyyy HH:mm:ss.fff", "dd-MM-yyyy HH:mm:ss tt", "MM-dd-yyyy HH:mm:ss tt", "dd-MM-yyyy HH:mm:ss tt", "yyyy-MM-dd HH:mm:ss tt", "yyyy-dd-MM HH:mm:ss tt"
					}, provider, DateTimeStyles.None);
				DateTime currentDate = DateTime.Today;

				// Formatting both dates as dd-MM-yyyy and parsing them again drops the time of
				// day. The subtraction below then counts whole calendar days, so 23:59 yesterday
				// gives 1 and not 0.
				string dateString = datetimesplit.ToString("dd-MM-yyyy");
				string currentDateSTring = currentDate.ToString("dd-MM-yyyy");
				DateTime dt1 = DateTime.ParseExact(dateString, new string[]
					{
						"dd-MM-yyyy"
					}, provider, DateTimeStyles.None);
				DateTime dt2 = DateTime.ParseExact(currentDateSTring, new string[]
					{
						"dd-MM-yyyy"
					}, provider, DateTimeStyles.None);

				TimeSpan ts1 = dt2.Subtract(dt1);
				int datediff = ts1.Days;

				int compareresult = currentDateSTring.CompareTo(dateString);

				// A difference of 0 (today) gives a 12-hour time such as "02:30 PM". Every other
				// value gives day and abbreviated month, including negative values for future
				// dates. ToString has no provider here, so month names and AM/PM follow the
				// device's current culture.
				switch (datediff)
				{
					case 0:
						result = datetimesplit.ToString("hh:mm tt");
						break;
					case 1:
						result = datetimesplit.ToString("dd MMM");
						break;
					default:
						result = datetimesplit.ToString("dd MMM");

						break;
				}
			}
			catch (Exception ex)
			{
				ex.ToString();
			}
			return result;
		}

		public static string PostTodayReportNowListDateFormatter(string cdate)
		{
			string result = "";
			try
			{
				CultureInfo provider = CultureInfo.InvariantCulture;


				// Accepts only the four dotted, dashed and slashed day-first formats, not the
				// year-first or .fff ones used above.
				DateTime datetimesplit = DateTime.ParseExact(cdate, new string[]
						{
							"dd.MM.yyyy HH:mm:ss",
							"dd-MM-yyyy HH:mm:ss",
							"dd/MM/yyyy HH:mm:ss",
							"dd/MM/yyyy HH:mm:ss a"
						}, provider, DateTimeStyles.None);
				DateTime currentDate = DateTime.Today;

				string dateString = datetimesplit.ToString("dd-MM-yyyy");
				string currentDateSTring = currentDate.ToString("dd-MM-yyyy");
				DateTime dt1 = DateTime.ParseExact(dateString, new string[]
					{
						"dd-MM-yyyy"
					}, provider, DateTimeStyles.None);
				DateTime dt2 = DateTime.ParseExact(currentDateSTring, new string[]
					{
						"dd-MM-yyyy"
					}, provider, DateTimeStyles.None);

				TimeSpan ts1 = dt2.Subtract(dt1);
				int datediff = ts1.Days;

				int compareresult = currentDateSTring.CompareTo(dateString);

				switch (datediff)
				{
					case 0:
						result = datetimesplit.ToString("hh:mm tt");
						break;
					case 1:
						// Yesterday shows the day, the month and a 24-hour time followed by the
						// AM/PM designator. Today shows only the 12-hour time, and older dates
						// show only day and month.
						result = datetimesplit.ToString("dd MMM HH:mm tt");
						break;
					default:
						result = datetimesplit.ToString("dd MMM");

						break;
				}
			}
			catch (Exception ex)
			{
				ex.ToString();
			}
			return result;
		}

		/// <summary>
		/// This is an instance method with no await, so its result is just the plugin's IsConnected
		/// at the moment of the call.
		/// </summary>
		public async Task<bool> ConnectivityCheck()
		{
			bool isconnect = false;
			if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
			{
				isconnect = true;
			}
			return isconnect;
		}

		/// <summary>
		/// Works like customDateFormatter but takes a DateTime, so it needs no parse step. Only
		/// cdate's calendar date is compared with today.
		/// </summary>
		public static string customDateFormatterDT(DateTime cdate)
		{
			string result = "";
			try
			{
				CultureInfo provider = CultureInfo.InvariantCulture;
				DateTime currentDate = DateTime.Today;

				string dateString = cdate.ToString("dd-MM-yyyy");
				string currentDateSTring = currentDate.ToString("dd-MM-yyyy");
				DateTime dt1 = DateTime.ParseExact(dateString, new string[]
				{
					"dd-MM-yyyy"
				}, provider, DateTimeStyles.None);
				DateTime dt2 = DateTime.ParseExact(currentDateSTring, new string[]
				{
					"dd-MM-yyyy"
				}, provider, DateTimeStyles.None);

				TimeSpan ts1 = dt2.Subtract(dt1);
				int datediff = ts1.Days;

				int compareresult = currentDateSTring.CompareTo(dateString);

				switch (datediff)
				{
					case 0:
						// Today gives 24-hour time with seconds plus the designator, for example
						// "14:30:00 PM". Any other day gives dd-MM-yyyy.
						result = cdate.ToString("HH:mm:ss tt");
						break;
					case 1:
						result = cdate.ToString("dd-MM-yyyy");
						break;
					default:
						result = cdate.ToString("dd-MM-yyyy");
						break;
				}
			}
			catch (Exception ex)
			{
				ex.ToString();
			}
			return result;
		}

		public static string customDateFormatter(string cdate)
		{
			string result = "";
			try
			{
				CultureInfo provider = CultureInfo.InvariantCulture;
				DateTime datetimesplit = DateTime.ParseExact(cdate, new string[]
				{
					"dd.MM.yyyy HH:mm:ss",
					"dd-MM-yyyy HH:mm:ss",
					"dd/MM/yyyy HH:mm:ss",
					"dd/MM/yyyy HH:mm:ss a"
				}, provider, DateTimeStyles.None);
				DateTime currentDate = DateTime.Today;

				string dateString = datetimesplit.ToString("dd-MM-yyyy");
				string currentDateSTring = currentDate.ToString("dd-MM-yyyy");
				DateTime dt1 = DateTime.ParseExact(dateString, new string[]
				{
					"dd-MM-yyyy"
				}, provider, DateTimeStyles.None);
				DateTime dt2 = DateTime.ParseExact(currentDateSTring, new string[]
				{
					"dd-MM-yyyy"
				}, provider, DateTimeStyles.None);

				TimeSpan ts1 = dt2.Subtract(dt1);
				int datediff = ts1.Days;

				int compareresult = currentDateSTring.CompareTo(dateString);

				switch (datediff)
				{
					case 0:
						result = datetimesplit.ToString("HH:mm:ss tt");
						break;
					case 1:
						result = datetimesplit.ToString("dd-MM-yyyy");
						break;
					default:
						result = datetimesplit.ToString("dd-MM-yyyy");
						break;
				}
			}
			catch (Exception ex)
			{
				ex.ToString();
			}
			return result;
		}

		public static DateTime StringDateToDateTime(string cdate)
		{
			// On failure the result stays default(DateTime), which is DateTime.MinValue. Callers
			// can test for that value.
			DateTime result = default(DateTime);
			try
			{
				CultureInfo provider = CultureInfo.InvariantCulture;
				result = DateTime.ParseExact(cdate, new string[]
				{
					"dd.MM.yyyy HH:mm:ss",
					"dd-MM-yyyy HH:mm:ss.fff",
					"dd-MM-yyyy HH:mm:ss",
					"dd/MM/yyyy HH:mm:ss",
					"dd/MM/yyyy HH:mm:ss tt",
					"d/M/yyyy h:mm:ss tt",
					"yyyy-MM-dd HH:mm:ss"
				}, provider, DateTimeStyles.None);
			}
			catch (Exception ex)
			{
				ex.ToString();
			}
			return result;
		}

		public static string customDateFormatterDDMMHHM(string cdate)
		{
			string result = "";
			try
			{

				CultureInfo provider = CultureInfo.InvariantCulture;
				DateTime daytime = DateTime.ParseExact(cdate, new string[]
				{
					"dd.MM.yyyy HH:mm:ss",
					"dd-MM-yyyy HH:mm:ss",
					"dd/MM/yyyy HH:mm:ss",
				}, provider, DateTimeStyles.None);
				// For an input with time 14:30:00, the result is the two-digit day and month
				// followed by "14:30". Seconds and year are dropped.
				result = daytime.ToString("dd.MM HH:mm");
			}
			catch (Exception ex)
			{
				ex.ToString();
			}
			return result;
		}

		public static DateTime convertDateTime(string cdate)
		{
			DateTime result = default(DateTime);
			try
			{
				CultureInfo provider = CultureInfo.InvariantCulture;
				// Formats are tried in list order. When day and month are both 12 or less,
				// "dd-MM-yyyy" matches before "MM-dd-yyyy", so the first number is read as the
				// day.
				result = DateTime.ParseExact(cdate, new string[]
				{
					"dd.MM.yyyy HH:mm:ss",
					"yyyy-MM-dd","dd-MM-yyyy","MM-dd-yyyy",
					"dd-MM-yyyy HH:mm:ss",
					"dd/MM/yyyy HH:mm:ss",
					"yyyy-MM-dd HH:mm:ss",
				     "yyyy-MM-dd HH:mm:ss.fff", "MM-yyyy-dd HH:mm:ss.fff", "dd-MM-yyyy HH:mm:ss.fff", "MM-dd-yyyy HH:mm:ss.fff"
				}, provider, DateTimeStyles.None);
			}
			catch (Exception ex)
			{
				ex.Message.ToString();
			}
			return result;
		}

		public static async Task<bool> CheckInternet_old()
		{
			bool result = false;
			try
			{
				var client = new HttpClient();
				HttpContent header = new StringContent("", Encoding.UTF8, "application/json");

				// Posts an empty JSON body and blocks on .Result. Any completed response sets
				// true, whatever its status code. A network error throws and is caught, giving
				// false.
				string response = client.PostAsync("http://www.google.com", header).Result.Content.ReadAsStringAsync().Result;

				try
				{
					result = true;
				}
				catch (Exception ex)
				{
					result = false;
					ex.Message.ToString();
				}
			}
			catch (Exception ex)
			{
				result = false;
				ex.Message.ToString();
			}
			return result;
		}

		public static async Task<bool> CheckInternet()
		{

			bool result = false;
			// Only cellular and WiFi can yield true. Any other connection type, or none, returns
			// false even when connected.
			if (Plugin.Connectivity.CrossConnectivity.Current.ConnectionTypes.Contains(Plugin.Connectivity.Abstractions.ConnectionType.Cellular))
			{
				if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
				{
					result = true;
				}
			}
			else if (Plugin.Connectivity.CrossConnectivity.Current.ConnectionTypes.Contains(Plugin.Connectivity.Abstractions.ConnectionType.WiFi))
			{
				if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
				{
					result = true;
				}
			}

			return result;
		}
		public static string CapitalizeFirstLetter(string s)
		{
			// Null and empty input are returned unchanged.
			if (string.IsNullOrEmpty(s)) { return s; }
			if (s.Length == 1) { return s.ToUpper(); }
			// "abc" becomes "Abc". The rest of the string is kept as it is, and ToUpper uses the
			// current culture.
			return s.Remove(1).ToUpper() + s.Substring(1);
		}
    
    }
}
