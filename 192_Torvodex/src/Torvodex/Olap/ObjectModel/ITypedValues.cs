/*
 * Enumerable typed values with a count and an int position indexer.
 */
using System.Collections;
using System.Collections.Generic;

namespace Torvodex.Olap.ObjectModel
{
	public interface ITypedValues : IEnumerable<ITypedValue>
	{
		int Count { get; }
		ITypedValue this[int index] { get; }
	}
}
