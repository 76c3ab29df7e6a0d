using System;
using System.Collections;

namespace AlnoLix.Tree
{
	public sealed class SelectionOrders
	{
		/// <summary>
		/// Keeps insertion order and allows duplicates; ToString emits entries in that order.
		/// </summary>
		private ArrayList	m_Array = new ArrayList();

        #region constructor/destructor

        public SelectionOrders()
        {
        }

        #endregion constructor/destructor

        #region methods

        /// <summary>
        /// Returns the count of the selection orders
        /// </summary>
        public int Count
        {
            get
            {
                return m_Array.Count;
            }
        }

        /// <summary>
        /// Method to add a selection order
        /// </summary>
        /// <param name="selectionOrder">the select ionorder to add</param>
		public void Add(SelectionOrder selectionOrder)
		{
			m_Array.Add(selectionOrder);
		}

        /// <summary>
        /// Method to add a property as selection order
        /// </summary>
        /// <param name="propertyName">the name of the property</param>
        /// <param name="bAscending">true: ascending, false: descending</param>
        public void Add(string propertyName, bool bAscending)
        {
            SelectionOrder so = new SelectionOrder(propertyName, bAscending);
            Add(so);
        }

        /// <summary>
        /// Method to check whether a selection order is contained
        /// </summary>
        /// <param name="selectionOrder">the selection order to look for</param>
        public bool Contains(SelectionOrder selectionOrder)
        {
            // Contains and Remove compare through SelectionOrder.Equals. Remove drops only the
            // first match and does nothing when none matches.
            return m_Array.Contains(selectionOrder);
        }

        /// <summary>
        /// Method to remove a selection order
        /// </summary>
        /// <param name="selectionOrder">the selection order to remove</param>
        public void Remove(SelectionOrder selectionOrder)
        {
            m_Array.Remove(selectionOrder);
        }

        /// <summary>
        /// Method to get a certain select ion order by its index in the collection
        /// </summary>
        public SelectionOrder this[int Index]
        {
            get
            {
                // An index at or past Count returns null rather than throwing.
                if (Index < m_Array.Count)
                {
                    return (SelectionOrder)m_Array[Index];
                }
                return null;
            }
        }


        private SelectionOrdersEnumerator GetEnumerator()
        {
            return new SelectionOrdersEnumerator(m_Array.GetEnumerator());
        }

        /// <summary>
        /// Method to get the string representaion of the selection orders
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder Result = new System.Text.StringBuilder();
            for (int i = 0; i < Count; i++)
            {
                // Entries whose text is empty are left out of the comma-separated result.
                string s = this[i].ToString();
                if (s.Length > 0)
                {
                    if (Result.Length > 0)
                        Result.Append(",");
                    Result.Append(s);
                }
            }

            return Result.ToString();
        }

        #endregion methods
        #region Enumerator

        /// <summary>
        /// Wraps the ArrayList enumerator, so changing the collection during enumeration makes
        /// MoveNext throw InvalidOperationException.
        /// </summary>
        public class SelectionOrdersEnumerator
        {
            private IEnumerator baseEnumerator;

            public SelectionOrdersEnumerator(IEnumerator baseEnum)
            {
                this.baseEnumerator = baseEnum;
            }

            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }

            public SelectionOrder Current
            {
                get
                {
                    object c = baseEnumerator.Current;
                    return (SelectionOrder)c;
                }
            }

            public void Reset()
            {
                baseEnumerator.Reset();
            }
        }

        #endregion Enumerator
	}
}
