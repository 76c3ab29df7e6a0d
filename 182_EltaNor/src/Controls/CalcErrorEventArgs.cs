/*
 * Event data that carries an error message as a settable string.
 */
using System;

namespace EltaNor.Controls
{
	public class CalcErrorEventArgs : EventArgs
	{
		public CalcErrorEventArgs( String error )
		{
			Error = error;
		}

		#region Properties

		public String Error { get; set; }

		#endregion
	}
}
