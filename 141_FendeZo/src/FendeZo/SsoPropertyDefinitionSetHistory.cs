using System;
using AlnoLix.Tools;
using System.Data;
using System.Runtime.InteropServices;
using System.ComponentModel;
using AlnoLix.ServerLibrary;

namespace FendeZo
{
    /// <summary>
    /// COM object representing a SsoPropertyDefinitionSet history item. Its members provide access to the
    /// properties representing that object's data state at some point in time.
    /// </summary>

	[ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual),
	Guid("cf59ac9f-df01-469a-8523-8e054f08d0e9"), Description("SsoPropertyDefinitionSetHistory containing an old version of SsoPropertyDefinitionSet ")]
	public class SsoPropertyDefinitionSetHistory : HistoryBase
	{
		private Guid m_ID;

		private string m_Name;

		private string m_Description;


		internal SsoPropertyDefinitionSetHistory(Root root, DataObjectBase Parent) : base(root, Parent)
		{
		}

		/// <summary>
		/// Fills the fields from one history row. A DBNull Name fails the string cast with
		/// InvalidCastException. Only Description may be absent, and it becomes null.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_Name = (string)dr["Name"];
            if (!(dr["Description"] is System.DBNull))
			{
                m_Description = (string)dr["Description"];
			}
			else
			{
				m_Description = null;
			}
		}



		/// <summary>
		/// ID of the object
		/// </summary>
		
		[DispId(100), Description("ID of the object")]
		public string ID
		{
			get
			{
				try
				{
					// Loading happens on first access, so the getters work in any order. Every
					// member reads the same loaded row.
					if (!(this.Loaded))
						GetMembers();
					return m_ID.ToString();
				}
				catch (System.Exception exc)
				{
					// Load and conversion errors are wrapped in COMTreeException, so COM clients
					// see one exception type.
					throw new COMTreeException(exc);
				}
			}
		}

		/// <summary>
		/// Unique name of the property definition set
		/// </summary>
		
		[DispId(110), Description("Unique name of the property definition set")]
		public string Name
		{
			get
			{
				try
				{
					if (!(this.Loaded))
						GetMembers();
					return m_Name;
				}
				catch (System.Exception exc)
				{
					throw new COMTreeException(exc);
				}
			}
		}

		/// <summary>
		/// Decription of the property set
		/// </summary>
		
		[DispId(120), Description("Decription of the property set")]
		public string Description
		{
			get
			{
				try
				{
					if (!(this.Loaded))
						GetMembers();
					return m_Description;
				}
				catch (System.Exception exc)
				{
					throw new COMTreeException(exc);
				}
			}
		}
	}
}
