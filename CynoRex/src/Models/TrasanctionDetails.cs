/*
 * Outcome of an operation with messages and a new id. IsSuccess is a string, not a bool, so it
 * must be compared as text.
 */
namespace CynoRex.Models
{
	public class TrasanctionDetails
	{
		public string SuccessMessage { get; set; }

		public string ErrorMessage { get; set; }

		public int NewID { get; set; }

		public string IsSuccess { get; set; }
	}
}
