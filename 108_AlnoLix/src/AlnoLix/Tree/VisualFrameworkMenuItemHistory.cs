/*
 * Holds one read-only history snapshot of a menu item. RefreshMember copies a DataRow into private
 * fields, and each getter first calls GetMembers when Loaded is false, so values are fetched on
 * first read. Optional Guid columns map DBNull to Guid.Empty, and the optional order maps to a
 * null DoubleValue.
 */
using System;
using AlnoLix.Tree;
using AlnoLix.Collection;
using AlnoLix.Data;
using System.Data;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	public class VisualFrameworkMenuItemHistory : HistoryBase
	{
		
		internal VisualFrameworkMenuItemHistory(DataObjectBase Parent):base(Parent)
        {
		}
		
		private System.Guid m_ID;
		
		private System.Guid m_IDVisualFrameworkMenu;
		
		private System.Guid m_IDParentMenuItem;
		
		/// <summary>
		/// RefreshMember calls SetNull on this wrapper when the ChildOrder column is DBNull, so
		/// callers check its Null flag rather than the number.
		/// </summary>
		private DoubleValue m_ChildOrder = new DoubleValue(DoubleValue.DefaultValue, false);
		
		private bool m_IsSeparator;
		
		private System.Guid m_IDProjectSharedString;
		
		private System.Guid m_IDProjectSharedStringShortCut;
		
		private int m_Identifier;
		
		private string m_Description;
		
		private System.Guid m_IDSharedMediaIcon;
		
		
		
		/// <summary>
		/// ID, IsSeparator and Identifier are converted without a DBNull check, so those columns
		/// must hold values; the other seven columns are optional. Each column is looked up by its
		/// literal name, so the row must contain all ten.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			// Example: a DBNull IDVisualFrameworkMenu yields Guid.Empty, which callers cannot tell
			// apart from a stored empty Guid. The parent item, both shared strings and the icon
			// follow the same rule.
			if ((dr["IDVisualFrameworkMenu"] is System.DBNull) == false)
			{
				m_IDVisualFrameworkMenu = DWConvertion.ToGuid(dr["IDVisualFrameworkMenu"]);
			}
			else
			{
				m_IDVisualFrameworkMenu = System.Guid.Empty;
			}
			
			if ((dr["IDParentMenuItem"] is System.DBNull) == false)
			{
				m_IDParentMenuItem = DWConvertion.ToGuid(dr["IDParentMenuItem"]);
			}
			else
			{
				m_IDParentMenuItem = System.Guid.Empty;
			}
			
			if ((dr["ChildOrder"] is System.DBNull) == false)
			{
				m_ChildOrder.Value = Convert.ToDouble(dr["ChildOrder"]);
			}
			else
			{
				m_ChildOrder.SetNull();
			}
			
			m_IsSeparator = DWConvertion.ToBoolean(dr["IsSeparator"]);
			if ((dr["IDProjectSharedString"] is System.DBNull) == false)
			{
				m_IDProjectSharedString = DWConvertion.ToGuid(dr["IDProjectSharedString"]);
			}
			else
			{
				m_IDProjectSharedString = System.Guid.Empty;
			}
			
			if ((dr["IDProjectSharedStringShortCut"] is System.DBNull) == false)
			{
				m_IDProjectSharedStringShortCut = DWConvertion.ToGuid(dr["IDProjectSharedStringShortCut"]);
			}
			else
			{
				m_IDProjectSharedStringShortCut = System.Guid.Empty;
			}
			
			m_Identifier = Convert.ToInt32(dr["Identifier"]);
			// Description stays null rather than empty when the column is DBNull.
			if ((dr["Description"] is System.DBNull) == false)
			{
				m_Description = (string)(dr["Description"]);
			}
			else
			{
				m_Description = null;
			}
			
			if ((dr["IDSharedMediaIcon"] is System.DBNull) == false)
			{
				m_IDSharedMediaIcon = DWConvertion.ToGuid(dr["IDSharedMediaIcon"]);
			}
			else
			{
				m_IDSharedMediaIcon = System.Guid.Empty;
			}
		}
		
		
		
		#region "Database Queries"
		#endregion
		
		#region "Properties"
		
		#region "Lazy Loaded-Properties"
		#endregion
		
		#region "Loaded-Properties"
		
		/// <summary>
		/// Every getter checks Loaded and calls GetMembers before returning its field, so the first
		/// read of any property triggers the load.
		/// </summary>
		public System.Guid ID
		{
			get
			{
				if (Loaded == false)
				{
					GetMembers();
				}
				return m_ID;
			}
		}
		
		public System.Guid IDVisualFrameworkMenu
		{
			get
			{
				if (Loaded == false)
				{
					GetMembers();
				}
				return m_IDVisualFrameworkMenu;
			}
		}
		
		public System.Guid IDParentMenuItem
		{
			get
			{
				if (Loaded == false)
				{
					GetMembers();
				}
				return m_IDParentMenuItem;
			}
		}
		
		public DoubleValue ChildOrder
		{
			get
			{
				if (Loaded == false)
				{
					GetMembers();
				}
				return m_ChildOrder;
			}
		}
		
		public bool IsSeparator
		{
			get
			{
				if (Loaded == false)
				{
					GetMembers();
				}
				return m_IsSeparator;
			}
		}
		
		public System.Guid IDProjectSharedString
		{
			get
			{
				if (Loaded == false)
				{
					GetMembers();
				}
				return m_IDProjectSharedString;
			}
		}
		
		public System.Guid IDProjectSharedStringShortCut
		{
			get
			{
				if (Loaded == false)
				{
					GetMembers();
				}
				return m_IDProjectSharedStringShortCut;
			}
		}
		
		public int Identifier
		{
			get
			{
				if (Loaded == false)
				{
					GetMembers();
				}
				return m_Identifier;
			}
		}
		
		public string Description
		{
			get
			{
				if (Loaded == false)
				{
					GetMembers();
				}
				return m_Description;
			}
		}
		
		public System.Guid IDSharedMediaIcon
		{
			get
			{
				if (Loaded == false)
				{
					GetMembers();
				}
				return m_IDSharedMediaIcon;
			}
		}
		#endregion
		#endregion
	}
}
