/*
 * Provides a sequence that hands out a new EmptyEnumerator<T> for both generic and non-generic
 * enumeration.
 */
using System.Collections;
using System.Collections.Generic;

namespace QuaneRaControls.Common {
	public class EmptyEnumerable<T> : IEnumerable<T> {
		public IEnumerator<T> GetEnumerator() {
			return new EmptyEnumerator<T>();
		}
		IEnumerator IEnumerable.GetEnumerator() {
			return GetEnumerator();
		}
	}
}
