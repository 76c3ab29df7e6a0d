namespace AlnoLix.Tree
{
	/// <summary>
	/// This class represents a loading ordering object.
	/// </summary>
	public class SelectionOrder
	{
		#region private fields ==============================================
		
		//! The property name used for this order
		private string m_PropertyName = string.Empty;

		//! Ascending or descending order
		private bool m_Ascending = true;

		#endregion ==========================================================

		/// <summary>
		/// Constructor for SelectionOrder.
		/// </summary>
		/// <param name="propertyName">The property name.</param>
		/// <param name="bAscending">Ascending (up) or descending ordering.</param>
		public SelectionOrder(string propertyName, bool bAscending )
		{
			m_PropertyName = propertyName;
			m_Ascending = bAscending;
		}

		#region properties ==================================================
		
		/// <summary>
		/// Returns the property name.
		/// </summary>
		public string PropertyName
		{
			get
			{
				return m_PropertyName;
			}
		}

		/// <summary>
		/// Returns the ordering direction.
		/// </summary>
		public bool Ascending
		{
			get
			{
				return m_Ascending;
			}
		}
		#endregion ============================================================

		/// <summary>
		/// Returns the ordering as SQL expression.
		/// </summary>
		public override string ToString()
		{
			string strOrder = string.Empty;
			// An empty property name yields an empty string, so callers can skip the ORDER BY part
			// entirely; a null name would throw here.
			if ( m_PropertyName.Length > 0 )
			{
				// The name is prefixed with the column prefix and not quoted or checked, so it
				// must already be a valid column name, e.g. "Name" descending gives prefix + "Name
				// DESC".
				strOrder = DataObjectBase.WC_PREFIX + m_PropertyName;
				if ( m_Ascending ) strOrder += " ASC";
				else strOrder += " DESC";
			}
			return strOrder;
		}
	}
}
