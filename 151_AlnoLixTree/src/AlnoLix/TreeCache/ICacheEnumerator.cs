using System;
using System.Collections;
using System.CodeDom.Compiler;

namespace AlnoLix.TreeCache
{
	/// <summary>
	/// This interface can be implemented by the CacheEntry
	/// to return more details about what you enumerate
	/// </summary>	
	internal interface ICacheEnumerator : IEnumerator, IDisposable
	{
		/// <summary>
		/// Gets the entry.
		/// </summary>
		/// <value>The entry.</value>
		CacheEntry Entry { get;  }
		/// <summary>
		/// Gets the key.
		/// </summary>
		/// <value>The key.</value>
		object Key { get; }

		/// <summary>
		/// Gets the value.
		/// </summary>
		/// <value>The value.</value>
		object Value { get;  }
	}	
}
