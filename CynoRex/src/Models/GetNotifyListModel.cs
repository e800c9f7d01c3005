/*
 * Holds one notification response: a success flag, messages, a count and three lists of
 * notification records. One list is shaped for pharmacy orders, one for medicine requests and one
 * for medicine responses. A small record pairs a notification text with a role and a user. None of
 * the types has behavior. Every member is a plain auto-property, so lists stay null, ints 0 and
 * bools false until a caller or deserializer sets them.
 */
using System.Collections.Generic;

namespace CynoRex.Models
{
	public class GetNotifyListModel
	{
		public bool IsSuccessful{ get; set; }

		/// <summary>
		/// Typed object rather than string, like SuccessMessage below, so any value can be stored.
		/// Readers must cast it or call ToString instead of assuming text.
		/// </summary>
		public object ErrorMessage { get; set; }

		public object SuccessMessage { get; set; }

		/// <summary>
		/// Nothing here links CountValue to the lengths of the lists below; it is set on its own
		/// and may disagree with them.
		/// </summary>
		public int CountValue { get; set; }

		public IList<ObjNotifyPharmacyOrderList> ObjNotifyPharmacyOrderList { get; set; }
		public IList<ObjNotifyPharmaMediRequestList> objNotifyPharmaMediRequestList {
			get;
			set;
		}
		public IList<ObjNotifyMediResponseist> objNotifyMediResponseist {
			get;
			set;
		}

		/// <summary>
		/// Timestamps in every record of this file are plain strings; nothing here parses or checks
		/// their format.
		/// </summary>
		public string RefreshDateTime { get; set; }
	}

	/// <summary>
	/// Each order row carries ids for the order, response, pharmacy, delivery person, user and
	/// medicine request, each next to its display name where one exists.
	/// </summary>
	public class ObjNotifyPharmacyOrderList
	{
		public int OrderID{ get; set; }
		public int ResponseID{ get; set; }
		public int PharmacyId{ get; set; }
		public string PharmacyName{ get; set; }
		public int DeliveryPersonID{ get; set; }
		public string DeliveryPersonName{ get; set; }
		public string Status{ get; set; }
		public int UserID{ get; set; }
		public string UserName{ get; set; }
		public int MedicineRequestID{ get; set; }
		public int CreatedBy{ get; set; }
		public string RefreshDateTime{ get; set; }
		public string PharmacyRejectReason{ get; set; }
		public string MedicineName 	{ get;set; }
		public string RequestName 	{ get;set; }
	}
	public class ObjNotifyPharmaMediRequestList
	{
		public int MedicineRequestID{ get; set; }
		public int PharmacyID{ get; set; }
		public string PharmacyName{ get; set; }
		public string Status{ get; set; }
		/// <summary>
		/// A bool, so an absent value reads as false, which cannot be told apart from an explicit
		/// "not responded".
		/// </summary>
		public bool IsPharmacyResponded{ get; set; }
		public int MedicineResponseID{ get; set; }
		public string RefreshDateTime{ get; set; }
		public string MedicineName 	{ get;set; }
		public int UserID{ get; set; }
		public string UserName{ get; set; }
		public string RequestName 	{ get;set; }
	}
	public class ObjNotifyMediResponseist
	{
		public int MedicineResponseID{ get; set; }
		public int MedicineRequestID{ get; set; }
		public int PharmacyID{ get; set; }
		public string PharmacyName{ get; set; }
		public int MedicinePrescriptionID{ get; set; }
		public int UserID{ get; set; }
		public string Status{ get; set; }
		public string UserName{ get; set; }
		public string RefreshDateTime{ get; set; }
		public string MedicineName 	{ get;set; }
		public string Notification 	{ get;set; }
		public string RequestName 	{ get;set; }
	}

	/// <summary>
	/// Standalone record not referenced by GetNotifyListModel; it only carries a text with the role
	/// and user ids it belongs to.
	/// </summary>
	public class ListOfNotifyModel
	{
		public string Notification 	{ get;set; }
		public int RoleID 	{ get;set; }
		public int UserID 	{ get;set; }

	}
}
