/*
 * Maps a sqlite-net table whose only column is its integer primary key.
 */
using SQLite;

namespace CynoRex.Services.DataBase.Tables
{
	public class threadforwardusers
	{
		[PrimaryKey]
		public int threadforwardusersid { get; set; }
	}
}
