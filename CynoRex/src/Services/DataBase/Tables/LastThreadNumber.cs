/*
 * Maps a one-column sqlite-net table whose decimal key stores a thread number.
 */
using SQLite;

namespace CynoRex.Services.DataBase.Tables
{
	public class LastThreadNumber
	{
		[PrimaryKey]
		public decimal LastThreadId { get; set; }
}
}
