using System;

namespace Ixritra.PM.Web.Services
{
	/// <summary>
	/// The Web Service authentication types.
	/// </summary>
    [Serializable]
	public enum AuthenticationType
	{
		/// <summary>
		/// Unknown
		/// </summary>
		Unknown,
		
		/// <summary>
		/// Anonymous credentials.
		/// </summary>
		Anonymous,

		/// <summary>
		/// Windows Integrated credentials.
		/// </summary>
		Integrated,

		/// <summary>
		/// Basic credentials.
		/// </summary>
		Basic,

		/// <summary>
		/// Applications Security.
		/// </summary>
		CAS
	}
}
