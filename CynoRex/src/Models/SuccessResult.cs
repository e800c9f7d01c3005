/*
 * Reports an operation's outcome: a bool success flag, text messages, a new record id and a file
 * URL.
 */
namespace CynoRex.Models
{
	public class SuccessResult
	{
		public bool IsSuccessful { get; set; }

		public string SuccessMessage { get; set; }

		public string ErrorMessage { get; set; }

		public int NewID { get; set; }

		public string FileUrl { get; set; }
	}
}
