namespace Ixritra.PM.Windows.Forms
{
	/// <summary>
	/// Contains constants for the reasons why a CommunicationException occured while logging in.
	/// </summary>
	public struct LoginCommunicationExceptionReason
	{
		/// <summary>
		/// Indicates that the login failed.
		/// </summary>
		public const string LoginFailed = "Login failed";

		/// <summary>
		/// Indicates that the application can't connect for login.
		/// </summary>
		public const string CantConnect = "Can't connect";

		/// <summary>
		/// Indicates that the reason is unknown.
		/// </summary>
		public const string Unknown = "Unknown";
	}
}
