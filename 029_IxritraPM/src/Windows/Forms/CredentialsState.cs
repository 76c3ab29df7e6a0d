using System;

namespace Ixritra.PM.Windows.Forms
{
	/// <summary>
	/// The state of the credentials.
	/// </summary>
    [Serializable()]
	public enum CredentialsState
	{
		/// <summary>
		/// The credentials state is unknown.
		/// </summary>
		Unknown,

		/// <summary>
		/// The credentials are valid.
		/// </summary>
		ValidCredentials,

		/// <summary>
		/// The credentials are invalid.
		/// </summary>
		InvalidCredentials,

		/// <summary>
		/// The proxy credentials are invalid.
		/// </summary>
		InvalidProxyCredentials
	}
}
