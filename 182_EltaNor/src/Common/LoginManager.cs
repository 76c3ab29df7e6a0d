using System;
using AlnoLix.Tools;
using EltaNor.Common;
using EltaNor.ObjectModel;
using EltaNor.CommonObjectModel;

namespace EltaNor.Common
{
	/// <summary>
	/// Encapsulates the EventArgs for the LoggingOut event. Allows
	/// you to cancel the action.
	/// </summary>
	public sealed class LoggingInOutEventArgs : System.ComponentModel.CancelEventArgs
	{
		private IApplicationConnection connection;

		internal LoggingInOutEventArgs(IApplicationConnection connection)
		{
			this.connection = connection;
		}

		/// <summary>
		/// The connection which user tries to login to or disconnect from.
		/// </summary>
		public IApplicationConnection Connection
		{
			get { return connection; }
		}
	}

	/// <summary>
	/// Encapsulates the EventArgs for the LoggedOut event.
	/// </summary>
	public sealed class LoggedInOutEventArgs : EventArgs
	{
		private IApplicationConnection connection;

		internal LoggedInOutEventArgs(IApplicationConnection connection)
		{
			this.connection = connection;
		}

		/// <summary>
		/// The connection which user has been logged in or disconnected from.
		/// </summary>
		public IApplicationConnection Connection
		{
			get { return connection; }
		}
	}	
}
