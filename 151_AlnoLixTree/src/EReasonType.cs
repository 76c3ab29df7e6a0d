using System.CodeDom.Compiler;

namespace AlnoLix.Tree
{
	/// <summary>
	/// The different ReasonTypes
	/// </summary>	
	public enum EReasonType
	{
		/// <summary>
		/// Explicitly zero, so Normal is the default; this enum has no identification attributes,
		/// so only the numeric values identify members.
		/// </summary>
		Normal = 0,
		Deleted,
		Checkedout,
		Inserted,
	}
}
