/*
 * Describes one connection row stored through sqlite-net, with connectionid as the primary key.
 * The first region holds the person's details, the image fields (path, thumbnail text, thumbnail
 * bytes and a local file path) and audit fields. The second region adds display-side values. None
 * of these is marked [Ignore], so sqlite-net maps them to columns as well. Dates are kept as text
 * and age as a separate int; nothing here derives one from the other.
 */
using SQLite;


namespace CynoRex.Models
{ 
	public 	class MyConnectionsModel
	{
		#region Information table context:				
			/// <summary>
			/// sqlite-net uses this as the table key, so inserting a second row with the same
			/// connectionid fails, while InsertOrReplace overwrites the existing row.
			/// </summary>
			[PrimaryKey]
			public int connectionid {
				get;
				set;
			}
			/// <summary>
			/// Stored as a string, not a bool, so whatever text the caller writes is kept as is.
			/// </summary>
			public string Issender {
				get;
				set;
			}
			public string entityType {
				get;
				set;
			}
			public int userId {
				get;
				set;
			}
			public int connecteduserID {
				get;
				set;
			}
			public int connectionStatusid {
				get;
				set;
			}
			public string connectionStatusname {
				get;
				set;
			}
			public int titleID {
				get;
				set;
			}
			public string titlename {
				get;
				set;
			}
			public int genderID {
				get;
				set;
			}
			public string gendername {
				get;
				set;
			}
			public string contactnumber {
				get;
				set;
			}
			public string location {
				get;
				set;
			}
			public int age {
				get;
				set;
			}
			public string dob {
				get;
				set;
			}
			public string emailId {
				get;
				set;
			}
			public string photopath {
				get;
				set;
			}
			public string thumbnail {
				get;
				set;
			}
			/// <summary>
			/// sqlite-net stores a byte[] as a BLOB column, so the thumbnail lives in the row
			/// itself, alongside the string path fields.
			/// </summary>
			public byte[] thumbnailbytes {
				get;
				set;
			}
			public string Conectionphotobytelocalfilepath {
				get;
				set;
			}
			public string CreatedDate {
				get;
				set;
			}
			public string LastupDatedDate {
				get;
				set;
			}
			public string refreshdatetime {
				get;
				set;
			}
			public int CreatedBy{
				get;
				set;
			}
			public int UpdatedBy {
				get;
				set;
			}
			public string firstname {
				get;
				set;
			}
			public string lastname {
				get;
				set;
			}
			public string ImageUrl {
				get;
				set;
			}
			public bool checkbox{
				get;
				set;
			}
			public string largeimgblobfilename{
				get;
				set;
			}
			
		#endregion
			#region Result Model Context

			public string Sender{
				get;
				set;
			}
			public string ConnectedDate{
				get;
				set;
			}
			public string ConnecteddateDisplay{
				get;
				set;
			}
			public int ReminderCount{
				get;
				set;
			}
			public string CountryCode{
				get;
				set;
			}
			/// <summary>
			/// CountryID and CountryCode are independent properties; nothing here keeps them
			/// consistent.
			/// </summary>
			public int CountryID{get;set;}

			#endregion
	}
}
