using System;
using System.Runtime.InteropServices;
using AlnoLix.Tools;

namespace FendeZo
{
	/// <summary>
	/// Property definition
	/// </summary>
	[ComVisible(true)]
	[System.Runtime.InteropServices.ClassInterface(ClassInterfaceType.AutoDual)]
	[Guid("67B5E9AF-B2E0-41ad-B9AE-91A7F2E32A92")]
	[System.ComponentModel.Description(
		 "Property contains on property definition on an object.")]
    public sealed class Property
	{
		/// <summary>
		/// Set only by a successful write, so the parent can tell which values to persist.
		/// </summary>
		private bool m_Changed = false;
		private Properties m_Parent = null;
		private string m_Value = string.Empty;
		private string m_PropertyName = string.Empty;
		/// <summary>
		/// Constructor
		/// </summary>
		internal Property(Properties Parent, string PropertyName, string Value)
		{
			m_Parent = Parent;
			m_Value = Value;
			m_PropertyName = PropertyName;
 		}
		/// <summary>
		/// Property value. If the server object has checked out the parent sso property
		/// group, the property group can be changed and value written. Otherwise its a ready only
		/// value.
		/// </summary>
		public string Value
		{
			[DispIdAttribute(300000)]
			[System.ComponentModel.Description("Property value, read-only in case of not checked out")]
			get
			{
				return m_Value;
			}
			set
			{

				try
				{
					// The write is kept only when the owning group permits changes; otherwise the
					// assignment is silently dropped, with no error.
					if(m_Parent.Parent().CanChange(true))
					{
						m_Value = value;
						m_Changed = true;
					}

				}
				catch(Exception e)
				{
					throw new COMTreeException(e);
				}
			}
		}
		/// <summary>
		/// Property Name
		/// </summary>
		public string PropertyName
		{
			[DispIdAttribute(300001)]
			[System.ComponentModel.Description("name of the property, read-only")]
			get
			{
				return m_PropertyName;
			}
		}
		/// <summary>
		/// Never reset here; it stays true after the first accepted write.
		/// </summary>
		internal bool Changed
		{
			get
			{
				return m_Changed;
			}
		}
	}
}
