/*
 * Maps a timing slot to a sqlite-net table keyed by MyRxTimingsId; MyRxRegularId holds the
 * medicine entry's ID as a plain integer.
 */
using SQLite;

namespace CynoRex.Services.DataBase.Tables
{
	public class rxtimingsfromapi
	{
		[PrimaryKey]
		public int  MyRxTimingsId { get; set; }

		public int RxTimingId { get; set; }

		public int MyRxRegularId { get; set; }

		public int MedicineId { get; set; }

		public string RxTimingName { get; set; }

		public bool checkbox { get; set; }

		public string RefreshDateTime { get; set; }
	}
}
