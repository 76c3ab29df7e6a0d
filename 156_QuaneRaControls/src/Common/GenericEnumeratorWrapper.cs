/*
 * Adapts a non-generic IEnumerator to IEnumerator<T> so that the same sequence can be read with
 * typed elements. Every call is forwarded to the wrapped enumerator, and Current casts the element
 * each time it is read.
 */
using System.Collections;
using System.Collections.Generic;

namespace QuaneRaControls.Common
{
	internal class GenericEnumeratorWrapper<T> : IEnumerator<T>
	{
		#region Fields

		private readonly IEnumerator enu;

		#endregion Fields


		#region Contruction

		public GenericEnumeratorWrapper(IEnumerator enu)
		{
			this.enu = enu;
		}
		#endregion Contruction

		#region IEnumerator<T> Members
		public T Current
		{
			// The cast throws InvalidCastException if an element is not a T.
			get { return (T)enu.Current; }
		}
		#endregion IEnumerator<T> Members

		#region IEnumerable Members

		object IEnumerator.Current
		{
			get { return Current; }
		}

		#endregion IEnumerable Members

		#region IDisposable Members
		public void Dispose()
		{
		}
		#endregion IDisposable Members

		#region IEnumerable Members

		public bool MoveNext()
		{
			return enu.MoveNext();
		}

		public void Reset()
		{
			enu.Reset();
		}
		#endregion IEnumerable Members
	}
}
