namespace AlnoLix.Tree
{
	/// <summary>
	/// Represents a property.
	/// </summary>
	public sealed class Property
	{
		private bool m_Changed;
		private Properties m_Parent ;
		private string m_Value = string.Empty;
		private string m_PropertyName = string.Empty;
		internal Property(Properties Parent, string PropertyName, string Value)
		{
			m_Parent = Parent;
			m_Value = Value;
			m_PropertyName = PropertyName;
		}

		/// <summary>
		/// Gets or sets value.
		/// </summary>
		public string Value
		{
			get
			{
				return m_Value;
			}
			set
			{
				// A value that cannot be changed is dropped without an error, and the Changed flag
				// stays false, so the value is never sent to the database.
				if(m_Parent.Parent().CanChange(true))
				{
					m_Value = value;
					// Properties.Update only saves properties whose Changed flag is set.
					m_Changed = true;
				}
			}	
		}

		/// <summary>
		/// Gets the name of the Property.
		/// </summary>
		public string PropertyName
		{
			get{return m_PropertyName;}
		}

		internal bool Changed
		{
			get
			{
				return m_Changed;
			}
		}
	}
}
