using System;
using System.Collections;
using System.Text;

namespace AlnoLix.Tree
{
	// Summary:
	//     Collection of AlnoLix.Tree.SelectionFilter.
	public sealed class SelectionFilters
	{
		/// <summary>
		/// The order of entries matters: ToString emits them in insertion order.
		/// </summary>
		private ArrayList m_Array = new ArrayList();

		// Summary:
		//     Enumerator.
		public class SelectionFiltersEnumerator
		{
			// Summary:
			//     Enumerator.
			private IEnumerator baseEnumerator;

			public SelectionFiltersEnumerator(IEnumerator baseEnum)
			{
				this.baseEnumerator = baseEnum;
			}

			// Summary:
			//     Moves the enumerator. 
			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			/// <remarks>Enumerator</remarks>
			public SelectionFilter Current
			{
				// Casts Current to DictionaryEntry. The only caller passes an ArrayList
				// enumerator, whose items are not DictionaryEntry, so this cast throws
				// InvalidCastException.
				get
				{
					DictionaryEntry t = (DictionaryEntry)baseEnumerator.Current;
					return (SelectionFilter)t.Value;
				}
			}

			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}

		// Summary:
		//     Initializes a new instance of the AlnoLix.Tree.SelectionFilters class.
		public SelectionFilters()
		{
		}

		// Summary:
		//     Gets the number of elements contained in the AlnoLix.Tree.SelectionFilters
		//     collection.
		 public int Count
		{
			get { return m_Array.Count; }
		}

		// Summary:
		//     Marks a beginning part of a 'where clause'
		public void Add(SelectionFilter selectionFilter)
		{
			m_Array.Add(selectionFilter);
		}

		// Summary:
		//     Marks a beginning part of a 'where clause'
		public void Add(SelectionFilterIN selectionFilterIN)
		{
			m_Array.Add(selectionFilterIN);
		}

		// Summary:
		//     For logic operation evaluations (enclosed by brackets)
		public void AddOpenBracket()
		{
			m_Array.Add(new SelectionOpenBracket());
		}

		// Summary:
		//     For logic operation evaluations (enclosed by brackets)
		public void AddCloseBracket()
		{
			m_Array.Add(new SelectionCloseBracket());
		}

		public void AddAND()
		{
			m_Array.Add(new SelectionAND());
		}

		public void AddOR()
		{
			m_Array.Add(new SelectionOR());
		}

		// Summary:
		//     Use it to add additional members to the 'where clause'
		public void Add(string propertyName, CompareLogic compareLogic, object value)
		{
			SelectionFilter sel = new SelectionFilter(propertyName, compareLogic, value);
			Add(sel);
		}


		// Summary:
		//     Use it to add additional members to the 'where clause'
		public void Add(string propertyName, object[] values)
		{
			SelectionFilterIN sel = new SelectionFilterIN(propertyName, values);
			Add(sel);
		}

		public bool Contains(SelectionFilterBase selectionBase)
		{
			return m_Array.Contains(selectionBase);
		}

		private void Remove(SelectionFilterBase selectionBase)
		{
			m_Array.Remove(selectionBase);
		}

		/// <remarks>clears the collection</remarks>
		public void Clear()
		{
			m_Array.Clear();
		}

		public SelectionFilterBase this[int Index]
		{
			get
			{
				// Indexes past the end return null. A negative index still throws from ArrayList.
				if (Index < m_Array.Count)
				{
					return (SelectionFilterBase)m_Array[Index];
				}
				return null;
			}
		}

		private SelectionFiltersEnumerator GetEnumerator()
		{
			return new SelectionFiltersEnumerator(this.m_Array.GetEnumerator());
		}

		// Summary:
		//     Converts the selection filter to a where clause.
		public override string ToString()
		{
			StringBuilder wc = new StringBuilder();
			for (int i = 0; i < this.Count; i++)
			{
				string where = this[i].ToString();
				if (where.Length > 0)
				{
					if (i > 0)
					{
						if (this[i] is SelectionFilter || this[i] is SelectionFilterIN)
						{
							if (this[i-1] is SelectionFilter || this[i - 1] is SelectionFilterIN || this[i-1] is SelectionCloseBracket)
							{
								wc.Append(" AND ");
							}
						}
					}
					wc.Append(where);
				}
			}
			return wc.ToString();
		}

	}
	// END SelectionFilters
}
