using System.Web;
using Ixritra.PM.Diagnostics;
using Ixritra.PM.Security;
using Ixritra.PM.Web;

namespace Ixritra.PM.Security
{
	/// <summary>
	/// The security policy levels.
	/// </summary>
	public enum PolicyLevelsT
	{
		/// <summary>
		/// Enterprise.
		/// </summary>
		Enterprise,

		/// <summary>
		/// Machine.
		/// </summary>
		Machine,

		/// <summary>
		/// User.
		/// </summary>
		User
	}
}
