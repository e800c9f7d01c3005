using SQLite;

namespace CynoRex.Services.DataBase.Tables
{
	/// <summary>
	/// A pharmacy's response to an order request, with the delivery address and instructions it
	/// offers; a response counts until RefuseNotificationTimespan ("yyyy-MM-dd HH:mm:ss" local time).
	/// </summary>
	public class offeredpharmacy
	{
		[PrimaryKey]
		public int OrderResponseID { get; set; }

		public int OrderRequestID { get; set; }

		public string RefuseNotificationTimespan { get; set; }

		public string DeliveryAddress { get; set; }

		public string Instructions { get; set; }
	}
}
