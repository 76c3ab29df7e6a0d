/*
 * Read-only pair of a property name and a string value, set once through the internal constructor
 * and exposed only through getters.
 */
namespace AlnoLix.Tree
{
	public sealed class PropertyHistory 
	{
		#region "Member Variables"
		private string m_Value = string.Empty;
		private string m_PropertyName = string.Empty;
		#endregion
		#region "Accessors"

		internal PropertyHistory(string PropertyName, string Value)
		{
            m_Value			= Value;
			m_PropertyName	= PropertyName;
		}

		public string Value
		{
			get{return m_Value;}
		}
		
		public string PropertyName
		{
			get{return m_PropertyName;}
		}

		#endregion

	}
}
