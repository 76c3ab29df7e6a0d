using C60 = FendeZo;

using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace FendeZo
{
	/// <summary>
	/// A thread-safe enumerator for the cache.
	/// </summary>
	[ComVisible(false)]
	internal interface ICacheEnumerator : IEnumerator, IDisposable
	{
		/// <summary>
		/// Key and Value belong to the entry the enumerator currently stands on, the same one that
		/// Entry exposes.
		/// </summary>
		object          Key             { get; }
		object          Value           { get; }
		CacheEntry      Entry           { get; }
	}
}
