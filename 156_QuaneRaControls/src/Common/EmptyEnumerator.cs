using System.Collections;
using System.Collections.Generic;

namespace QuaneRaControls.Common
{
    /// <summary>
    /// Enumerator over an empty sequence.
    /// </summary>
    /// <typeparam name="T">
    /// element type.
    /// </typeparam>
    public class EmptyEnumerator<T> : IEnumerator<T>
    {
        /// <summary>
        /// Nothing to release.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Always <b>false</b>, there are no elements.
        /// </summary>
        public bool MoveNext()
        {
            return false;
        }

        /// <summary>
        /// Nothing to reset.
        /// </summary>
        public void Reset()
        {
        }

        /// <summary>
        /// Always the default value of <typeparamref name="T"/>.
        /// </summary>
        public T Current
        {
            // Current never throws, even though MoveNext is never true.
            get { return default(T); }
        }

        object IEnumerator.Current
        {
            get { return Current; }
        }
    }
}
