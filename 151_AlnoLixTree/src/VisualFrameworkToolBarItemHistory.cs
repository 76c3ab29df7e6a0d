/*
 * Read-only snapshot of one toolbar item history row: the toolbar and item type it belongs to, a
 * separator flag, an optional child order, and optional menu item and icon IDs. RefreshMember
 * copies a DataRow's columns into fields, and each getter calls base.GetMembers() first while
 * Loaded is false.
 */
namespace AlnoLix.Tree
{
	using System;
	using System.Data;
	using AlnoLix.Tools;

	public class VisualFrameworkToolBarItemHistory : HistoryBase
 {
		private System.Guid m_ID;

		private System.Guid m_IDVisualFrameworkToolBar;

		private System.Guid m_IDToolBarItemType;

		private bool m_IsSeparator;

		/// <summary>
		/// The object is built once with DoubleValue.DefaultValue and false; RefreshMember then
		/// sets its Value or calls SetNull rather than replacing the field.
		/// </summary>
		private DoubleValue m_ChildOrder = new DoubleValue(DoubleValue.DefaultValue, false);

		private System.Guid m_IDVisualFrameworkMenuItem;

		private System.Guid m_IDSharedMediaIcon;

		internal VisualFrameworkToolBarItemHistory(DataObjectBase Parent) : base(Parent)
		{
		}

		internal override void RefreshMember(System.Data.DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDVisualFrameworkToolBar = DWConvertion.ToGuid(dr["IDVisualFrameworkToolBar"]);
			m_IDToolBarItemType = DWConvertion.ToGuid(dr["IDToolBarItemType"]);
			// IsSeparator and the three GUIDs above are converted without a DBNull check.
			m_IsSeparator = DWConvertion.ToBoolean(dr["IsSeparator"]);
			if ((!(dr["ChildOrder"] is System.DBNull)))
			{
				m_ChildOrder.Value = System.Convert.ToDouble(dr["ChildOrder"]);
			}
				else
			{
				m_ChildOrder.SetNull();
			}
			// A DBNull menu item or icon reads back as Guid.Empty, so callers test against
			// Guid.Empty, not null.
			if ((!(dr["IDVisualFrameworkMenuItem"] is System.DBNull)))
			{
				m_IDVisualFrameworkMenuItem = DWConvertion.ToGuid(dr["IDVisualFrameworkMenuItem"]);
			}
				else
			{
				m_IDVisualFrameworkMenuItem = System.Guid.Empty;
			}
			if ((!(dr["IDSharedMediaIcon"] is System.DBNull)))
			{
				m_IDSharedMediaIcon = DWConvertion.ToGuid(dr["IDSharedMediaIcon"]);
			}
				else
			{
				m_IDSharedMediaIcon = System.Guid.Empty;
			}
		}

		public System.Guid ID
		{
			get
			{
				if ((this.Loaded == false))
				{
					base.GetMembers();
				}

				return m_ID;
			}
		}

		public System.Guid IDVisualFrameworkToolBar
		{
			get
			{
				if ((this.Loaded == false))
				{
					base.GetMembers();
				}

				return m_IDVisualFrameworkToolBar;
			}
		}

		public System.Guid IDToolBarItemType
		{
			get
			{
				if ((this.Loaded == false))
				{
					base.GetMembers();
				}

				return m_IDToolBarItemType;
			}
		}

		public bool IsSeparator
		{
			get
			{
				if ((this.Loaded == false))
				{
					base.GetMembers();
				}

				return m_IsSeparator;
			}
		}

		public DoubleValue ChildOrder
		{
			get
			{
				if ((this.Loaded == false))
				{
					base.GetMembers();
				}

				return m_ChildOrder;
			}
		}

		public System.Guid IDVisualFrameworkMenuItem
		{
			get
			{
				if ((this.Loaded == false))
				{
					base.GetMembers();
				}

				return m_IDVisualFrameworkMenuItem;
			}
		}

		public System.Guid IDSharedMediaIcon
		{
			get
			{
				if ((this.Loaded == false))
				{
					base.GetMembers();
				}

				return m_IDSharedMediaIcon;
			}
		}
	}
}
