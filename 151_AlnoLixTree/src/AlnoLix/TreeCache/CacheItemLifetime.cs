using System.CodeDom.Compiler;

namespace AlnoLix.TreeCache
{
	/// <summary>
	/// The life of a cache's entry 
	/// </summary>	
	internal enum CacheItemLifetime
	{
		/// <summary>
		/// Cache entry is temporary.
		/// </summary>
		Temporary = 0,
		/// <summary>
		/// Cache entry is permanent
		/// </summary>
		Permanent,
	}
}
