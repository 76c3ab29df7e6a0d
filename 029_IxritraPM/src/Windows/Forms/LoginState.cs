using System;

namespace Ixritra.PM.Windows.Forms
{
	/// <summary>
	/// The state of the login.  This is used to decide the state of application execution.
	/// </summary>
    [Serializable()]
	public enum LoginState
	{
		/// <summary>
		/// The state is unknown.
		/// </summary>
		Unknown,

		/// <summary>
		/// The user has cancelled the operation.
		/// </summary>
		Cancelled,

		/// <summary>
		/// The user wants to work offline.
		/// </summary>
		Offline,

		/// <summary>
		/// The user wants to work online.
		/// </summary>
		Online
	}
}
