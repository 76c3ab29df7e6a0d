using System;

namespace Ixritra.PM.Database.Generic
{
	/// <summary>
	/// The security type.
	/// </summary>
    [Serializable()]
	public enum SecurityType
	{
		/// <summary>
		/// Integrated security.
		/// </summary>
		Integrated,

		/// <summary>
		/// Microsoft Analysis Services Basic security.
		/// </summary>
		Basic,

		/// <summary>
		/// Applications Security.
		/// </summary>
		CAS,

		/// <summary>
		/// Unknown.
		/// </summary>
		Unknown
	}
}
