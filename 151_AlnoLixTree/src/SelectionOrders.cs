/*
 * Keeps an ordered list of SelectionOrder entries and turns them into one comma-separated text
 * through ToString, which callers such as SelectApplicationParticipationChanges pass to Init as
 * the order string.
 */
using System;
using System.Text;
using System.Collections;

namespace AlnoLix.Tree
{
    /////<summary>
    /////Class provided to set Order By condition in api. 
    /////</summary>
    public sealed class SelectionOrders
	{
		#region Attributes
		private ArrayList m_Array = new ArrayList();
		#endregion

		#region Constructors
		public SelectionOrders()
		{
		}
		#endregion
  
		#region Properties
		public int Count
		{
			get
			{
				return m_Array.Count;
			}
		}
		#endregion

		#region publicMethods

		public void Add(SelectionOrder selectionOrder)
		{
			m_Array.Add(selectionOrder);
		}
		public void Add(string propertyName, bool bAscending)
		{
			SelectionOrder selectionOrder = new SelectionOrder(propertyName, bAscending);
			this.Add(selectionOrder);
		}
		/// <summary>
		/// Contains and Remove use ArrayList's Equals-based matching; Remove takes out only the
		/// first match and ignores an entry that is not present.
		/// </summary>
		public bool Contains(SelectionOrder selectionOrder)
		{
			return m_Array.Contains(selectionOrder);
		}
		public void Remove(SelectionOrder selectionOrder)
		{
			m_Array.Remove(selectionOrder);
		}
		/// <summary>
		/// An index at or past Count gives null instead of an exception; a negative index goes on
		/// to ArrayList, which throws ArgumentOutOfRangeException.
		/// </summary>
		public SelectionOrder this[int Index]
		{
			get
			{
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
		/// Joins the text of each entry with commas and skips entries whose text is empty, so
		/// entries giving "A", "" and "B" produce "A,B", and an empty list produces an empty
		/// string.
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < this.Count; i++)
			{
				string strFilter = this[i].ToString();
				if (strFilter.Length > 0)
				{
					if (sb.Length > 0)
					{
						sb.Append(",");
					}
					sb.Append(strFilter);
				} 			
			}
			
			return sb.ToString();
		}
		#endregion

		public class SelectionOrdersEnumerator
		{
			private IEnumerator baseEnumerator;
			public SelectionOrdersEnumerator(IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}
			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			public SelectionOrder Current
			{
				get
				{
					object cur=baseEnumerator.Current;
					return (SelectionOrder)((DictionaryEntry)cur).Value;
				}
				
			}
			public void Reset()
			{
				baseEnumerator.Reset();
			}

		}
	}
}
