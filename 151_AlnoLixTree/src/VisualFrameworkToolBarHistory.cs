/*
 * Holds a read-only snapshot of one toolbar record, filled from a DataRow through RefreshMember.
 * Each getter calls GetMembers from HistoryBase when Loaded is false, then returns its field. The
 * column handling matches VisualFrameworkToolBar: ChildOrder uses SetNull for DBNull, and both
 * link IDs use Guid.Empty.
 */
using System;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>
	/// History-Klasse zur Klasse VisualFrameworkToolBar
	/// </summary>
	public  class VisualFrameworkToolBarHistory : HistoryBase
	{
		private Guid            m_ID;
		private Guid            m_IDVisualFramework;
		private string          m_Name;
		/// <summary>
		/// Created here so RefreshMember can set Value or call SetNull without first checking for
		/// null.
		/// </summary>
		private DoubleValue     m_ChildOrder  = new DoubleValue(DoubleValue.DefaultValue, false);
		private Guid            m_IDProjectSharedString;
		private Guid            m_IDSharedMediaIcon;

		/// <summary>
		/// Konstruktor
		/// Initialisiert Members mit DataObjectBase-Properties
		/// </summary>
		internal VisualFrameworkToolBarHistory(DataObjectBase Parent) : base(Parent)
		{
		}

		/// <summary>
		/// The Guid columns go to DWConvertion.ToGuid as raw values, not through ToString as
		/// VisualFrameworkToolBar.RefreshMember does. Name is cast directly and throws
		/// InvalidCastException on DBNull.
		/// </summary>
		internal override void RefreshMember(DataRow dr)  
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDVisualFramework = DWConvertion.ToGuid(dr["IDVisualFramework"]);
			m_Name = (string)dr["Name"];
			if (!(dr["ChildOrder"] is System.DBNull)) 
			{
				m_ChildOrder.Value =	Convert.ToDouble(dr["ChildOrder"]);
			}
			else
			{
				m_ChildOrder.SetNull();
			}
			if (!(dr["IDProjectSharedString"] is System.DBNull)) 
			{
				m_IDProjectSharedString = DWConvertion.ToGuid(dr["IDProjectSharedString"]);
			}
			else
			{
				m_IDProjectSharedString = Guid.Empty;
			}
			if (!(dr["IDSharedMediaIcon"] is System.DBNull)) 
			{
				m_IDSharedMediaIcon = DWConvertion.ToGuid(dr["IDSharedMediaIcon"]);
			}
			else
			{
				m_IDSharedMediaIcon = Guid.Empty;
			}
		}
		/// <summary>
		/// Readonly-Member
		/// </summary>
		public System.Guid ID
		{
			get 
			{ 
				if (!Loaded)
				{
					GetMembers();
				}
				return m_ID; 
			}
		}
		/// <summary>
		/// Readonly-Member
		/// </summary>
		public System.Guid IDVisualFramework
		{
			get 
			{ 
				if (!Loaded)
				{
					GetMembers();
				}
				return m_IDVisualFramework; 
			}
		}
		/// <summary>
		/// Readonly-Member
		/// </summary>
		public string Name
		{
			get 
			{ 
				if (!Loaded)
				{
					GetMembers();
				}
				return m_Name; 
			}
		}
		/// <summary>
		/// Readonly-Member
		/// </summary>
		public DoubleValue ChildOrder
		{
			// The getter calls GetMembers if Loaded is false, then returns the DoubleValue, whose
			// Null state shows a DBNull column.
			get 
			{
				if (!Loaded)
				{
					GetMembers();
					}
				return m_ChildOrder; 
			}
		}
		/// <summary>
		/// Readonly-Member
		/// </summary>
		public System.Guid IDProjectSharedString
		{
			get 
			{ 
				if (!Loaded)
				{
					GetMembers();
				}
				return m_IDProjectSharedString; 
			}
		}
		/// <summary>
		/// Readonly-Member
		/// </summary>
		public System.Guid IDSharedMediaIcon
		{
			get 
			{ 
				if (!Loaded)
				{
					GetMembers();
				}
				return m_IDSharedMediaIcon; 
			}
		}
	}
}
