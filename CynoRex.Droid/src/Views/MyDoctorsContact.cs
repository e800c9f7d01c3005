/*
 * Defines the doctor contact row stored through SQLite and shown by the contacts adapter, plus
 * static lists of contacts shared between screens.
 */
using SQLite;
using Android.Util;
using Android.Net;
using Android.OS;
using System;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;


namespace CynoRex.Droid.Views
{
	
	/// <summary>
	/// SQLite maps each property to a column; the adapter reads DisplayName, PhoneNumber,
	/// photopath, PhotoId, Id and checkbox.
	/// </summary>
	public class MyDoctorsContact
	{

		/// <summary>
		/// Also used by the adapter as the contact id in the Android contacts photo URI.
		/// </summary>
		[PrimaryKey]
		public Int64 Id { get; set; }
		public Int64 DoctorId { get; set; }

		/// <summary>
		/// Unique, so SQLite rejects a second row with the same display name.
		/// </summary>
		[Unique]
		public string DisplayName { get; set; }
		public string DoctorName { get; set; }
		public string PhotoId { get; set; }

		/// <summary>
		/// Unique, so SQLite rejects a second row with the same number.
		/// </summary>
		[Unique]
		public string PhoneNumber { get; set; }
		public string photopath { get; set; }
		public string value { get; set; }
		public Boolean checkbox { get; set; }
		public string isHsContainsNo { get; set; }

		public int UserID { get; set; }
		public int RoleID { get; set; }

		public string UserType { get; set; }
		public string IsHsuser { get; set; }

		public int CommunicationOfferingTypeId { get; set; }
		public int CommunicationTypeId { get; set; }
		public MyDoctorsContact()
		{
		}

	}

	/// <summary>
	/// Static lists shared between screens; the adapter clears all four after a successful invite
	/// and contactLists alone when offline.
	/// </summary>
	public class PMyDoctorsContactLists
	{
		public PMyDoctorsContactLists()
		{

		}
		public static System.Collections.Generic.List<MyDoctorsContact> contactList = new System.Collections.Generic.List<MyDoctorsContact>();
		public static System.Collections.Generic.List<MyDoctorsContact> contactLists = new System.Collections.Generic.List<MyDoctorsContact>();

		public static System.Collections.Generic.List<MyDoctorsContact> contactListstoRemove = new System.Collections.Generic.List<MyDoctorsContact>();
		public static System.Collections.Generic.List<MyDoctorsContact> RemoveContacts = new System.Collections.Generic.List<MyDoctorsContact>();
	}

}
