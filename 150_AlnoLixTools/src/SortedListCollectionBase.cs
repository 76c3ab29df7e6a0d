using System;
using System.Collections;

namespace AlnoLix.Tools
{
	/// <summary>
	/// Non-generic wrapper whose enumerator returns values in key order.
	/// </summary>
	[Serializable]
	public class SortedListCollectionBase : IEnumerable
	{
		private SortedList m_refSortedList;

		public SortedListCollectionBase()
		{
			m_refSortedList = new SortedList();
		}

		#region IEnumerable Members

		public IEnumerator GetEnumerator()
		{
			return new ColBaseEnumerator(this);
		}

		#endregion

		/// <summary>Löscht alle Werte in der Liste</summary>
		public void Clear()
		{
			m_refSortedList.Clear();
		}

		/// <summary>Anzahl der Werte in der Liste</summary>
		public int Count
		{
			get
			{
				return m_refSortedList.Count;
			}
		}

		// Private, innere Klasse für die Iteratoren Methode
		private class ColBaseEnumerator : IEnumerator  
		{
			// Innere Klasse kennt alle Instanzvariablen der äußeren Klasse
			protected SortedListCollectionBase m_refColBase;
			protected int m_intIndex = -1;  // noch nicht initialisiert

			public ColBaseEnumerator(SortedListCollectionBase refColBase)
			{
				m_refColBase = refColBase;
			}

			public void Reset()
			{
				m_intIndex = -1;
			}

			public object Current
			{
				get
				{
					// Before the first MoveNext the index is -1, so reading Current at that point
					// throws.
					return  m_refColBase.m_refSortedList.GetByIndex(m_intIndex);
				}
			}

			public bool MoveNext()
			{
				// The enumerator holds no version, so changes to the list during enumeration are
				// not detected.
				if (m_intIndex < m_refColBase.m_refSortedList.Count - 1)
				{
					m_intIndex++;
					return(true);
				}
				return(false);
			}
		}
	}
}
