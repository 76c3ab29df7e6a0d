/*
 * A named string value held by a Properties collection that tracks whether it has been changed.
 */
using AlnoLix.Tools;
namespace AlnoLix.Tree
{
	/// <summary>
	/// Summary description for Property.
	/// </summary>
	public sealed class Property
	{
		private bool m_Changed = false;
		private Properties m_Parent;
		//internal API
		internal Property(Properties Parent, string PropertyName, string Value)
		{
			m_Parent = Parent;
			m_Value = Value;
			m_PropertyName = PropertyName;
		}

		//Public properties
		private string m_Value= string.Empty;
		public string Value
		{
			get
			{
				return m_Value;
			}
			set
			{
				// The write is applied only when the owner's CanChange(true) allows it; otherwise
				// it is dropped silently and Changed stays as it was.
				if(m_Parent.Parent().CanChange(true))
				{
					m_Value = value;
					m_Changed = true;
				}
			}
		}
		private string m_PropertyName = string.Empty;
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
