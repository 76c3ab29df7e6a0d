/*
 * Holds one shared empty ILookup for each key and element type pair, built once by the static
 * constructor.
 */
using System.Linq;

namespace ZalneZa.Common.Collections
{
	public static class EmptyLookup<TKey, TElement>
	{
		static EmptyLookup()
		{
			// An empty source yields a lookup with no groups, so the key selector is never called.
			Instance = Enumerable.Empty<TElement>().ToLookup(x => default(TKey));
		}

		/// <summary>
		///   Instance of empty lookup
		/// </summary>
		public static ILookup<TKey, TElement> Instance { get; private set; }
	}
}
