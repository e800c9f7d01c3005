/*
 * Event data carrying an error message, fixed once at construction.
 */
using System;

namespace CynoRex
{
	public class ErrorEventArgs : EventArgs
	{
		public string Message{ get; private set; }

		public ErrorEventArgs (string message)
		{
			Message = message;
		}
	}
}
