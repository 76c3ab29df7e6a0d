/*
 * Describes one sort key for a selection and renders it as an order clause fragment.
 */
using System;
using ZalneZa.Common;

namespace AlnoLix.Tree
{
	////////////////////////////////////////////////////////////////////////
	// SelectionOrder
	////////////////////////////////////////////////////////////////////////
	public class SelectionOrder
	{
		public SelectionOrder(string propertyName, bool bAscending )
		{
			m_PropertyName = propertyName;
			m_Ascending = bAscending;
		}

		public string PropertyName
		{
			get
			{
				return m_PropertyName;
			}
		}

		public bool Ascending
		{
			get
			{
				return m_Ascending;
			}
		}

		private string m_PropertyName = String.Empty;
		private bool m_Ascending = true;

		public override string ToString()
		{
			string StrOrder = String.Empty;

			// An empty property name gives an empty string; otherwise WC_PREFIX, the name and the
			// direction are joined, so ("Name", false) yields WC_PREFIX + "Name DESC". A null name
			// throws at Length.
			if (m_PropertyName.Length > 0)
			{
				StrOrder = DataObjectBase.WC_PREFIX + m_PropertyName;
                if (m_Ascending)
                {
                    StrOrder = StrOrder + " ASC";
                }
                else
                {
                    StrOrder = StrOrder + " DESC";
                }
			}
			return StrOrder;
		}

	}
}
