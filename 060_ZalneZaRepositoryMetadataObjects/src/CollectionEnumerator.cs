/*
 * Enumerates a sequence lazily: MoveNext skips items the filter rejects, and Current projects the
 * wrapped enumerator's current item through the selector.
 */
using System.Collections;
using System.Collections.Generic;

namespace ZalneZa.Repository.Metadata.Objects
{
	internal class CollectionEnumerator<T, TResult> : IEnumerator<TResult> where T : DataObjectBase
	{
		private readonly IEnumerator<T> _enumerator;
		private readonly System.Func<T, bool> _filter;
		private readonly System.Func<T, TResult> _selector;

		public CollectionEnumerator(IEnumerable<T> collection, System.Func<T, bool> filter, System.Func<T, TResult> selector)
		{
			_enumerator = collection.GetEnumerator();
			_filter = filter;
			_selector = selector;
		}

		public bool MoveNext()
		{
			while (_enumerator.MoveNext())
			{
				var current = _enumerator.Current; // get value only once, it may be time consuming
				if (_filter(current))
				{
					return true;
				}
			}
			// Reached when the sequence ends with no further item passing the filter.
			return false;
		}

		public void Reset()
		{
			_enumerator.Reset();
		}

		public TResult Current
		{
			get
			{
				// The selector runs on each read of Current; nothing is cached between reads.
				return _selector(_enumerator.Current);
			}
		}

		object IEnumerator.Current
		{
			get
			{
				return Current;
			}
		}

		public void Dispose()
		{
		}
	}
}
