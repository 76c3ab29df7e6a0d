/*
 * Immutable pair of a property name and its text value, both set once by the internal constructor
 * and exposed read-only.
 */
namespace AlnoLix.Tree
{
	/// <summary>Class for PropertyHistory.</summary>
	public sealed class PropertyHistory
	{
		internal PropertyHistory(string PropertyName, string Value)
		{
			this.m_Value = Value;
			this.m_PropertyName = PropertyName;
		}


		private string m_Value = string.Empty;


		public string Value
		{
			get
			{
				return this.m_Value;
			}
		}


		private string m_PropertyName = string.Empty;


		public string PropertyName
		{
			get
			{
				return this.m_PropertyName;
			}
		}
	}
}
