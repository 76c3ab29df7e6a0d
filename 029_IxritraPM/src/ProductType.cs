using System;

namespace Ixritra.PM
{
	/// <summary>
	/// The product type.
	/// </summary>
    [Serializable]
	public enum ProductType
	{
		/// <summary>
		/// Unknown
		/// </summary>
		Unknown = -1,

		/// <summary>
		/// Management Planning & Consolidation.
		/// </summary>
		MPC = 0,
		
		/// <summary>
		/// Management Planning & Consolidation (Analysis Services).
		/// </summary>
		MPCAS = 1,

		/// <summary>
		/// Strategy Management.
		/// </summary>
		StrategyManagement = 2,

		/// <summary>
		/// Planning
		/// </summary>
		Planning = 3
	}
}
