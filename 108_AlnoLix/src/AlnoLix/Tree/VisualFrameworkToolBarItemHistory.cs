using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>
	/// This class represents Item history of <see cref="ToolBarItem" />.
	/// </summary>
	public class VisualFrameworkToolBarItemHistory : HistoryBase
	{
		private System.Guid m_ID;
		private System.Guid m_IDVisualFrameworkToolBar;
		private System.Guid m_IDToolBarItemType;
		private bool m_IsSeparator;
		
		private System.Guid m_IDVisualFrameworkMenuItem;
		private System.Guid m_IDSharedMediaIcon;
		
		/// <summary>
		/// Starts from the default value and can be set to null when the history row holds DBNull.
		/// </summary>
		private DoubleValue m_ChildOrder = new DoubleValue(DoubleValue.DefaultValue, false);

		internal VisualFrameworkToolBarItemHistory(DataObjectBase Parent):base(Parent)
		{
		}
		
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid( dr["ID"] );
			m_IDVisualFrameworkToolBar = DWConvertion.ToGuid( dr["IDVisualFrameworkToolBar"] );
			m_IDToolBarItemType = DWConvertion.ToGuid( dr["IDToolBarItemType"] );
			m_IsSeparator = DWConvertion.ToBoolean( dr["IsSeparator"] );
			// A null ChildOrder in the database is kept as a null marker, not as a number.
			if (!(dr["ChildOrder"] is System.DBNull))
			{
				m_ChildOrder.Value =System.Convert.ToDouble(dr["ChildOrder"]);
			}
			else
			{
				m_ChildOrder.SetNull();
			}
			// A missing menu item reference is stored as Guid.Empty.
			if (!(dr["IDVisualFrameworkMenuItem"] is System.DBNull))
			{
				m_IDVisualFrameworkMenuItem = DWConvertion.ToGuid( dr["IDVisualFrameworkMenuItem"] );
			}
			else
			{
				m_IDVisualFrameworkMenuItem = System.Guid.Empty;
			}
			// A missing icon reference is stored as Guid.Empty.
			if (!(dr["IDSharedMediaIcon"] is System.DBNull))
			{
				m_IDSharedMediaIcon = DWConvertion.ToGuid( dr["IDSharedMediaIcon"] );
			}
			else
			{
				m_IDSharedMediaIcon = System.Guid.Empty;
			}
		}

		/// <summary>
		/// Gets the ID of the ToolBarItem at this ToolBarItem.
		/// </summary>
		public System.Guid ID
		{
			get
			{
				// Every getter loads the history row on first access, so any getter can trigger a
				// database read.
				if( !this.Loaded )
				{
					this.GetMembers();
				}
				return this.m_ID;
			}
		}

		/// <summary>
		/// Gets IDVisualFrameworkToolBar of this object historically.
		/// </summary>
		public System.Guid IDVisualFrameworkToolBar
		{
			get
			{
				if( !this.Loaded )
				{
					this.GetMembers();
				}
				return this.m_IDVisualFrameworkToolBar;
			}
		}
		/// <summary>
		/// Gets IDToolBarItemType of this object historically.
		/// </summary>
		public System.Guid IDToolBarItemType
		{
			get
			{
				if( !this.Loaded )
				{
					this.GetMembers();
				}
				return this.m_IDToolBarItemType;
			}
		}
		/// <summary>
		/// Gets IsSeparator of this object historically.
		/// </summary>
		public bool IsSeparator
		{
			get
			{
				if( !this.Loaded )
				{
					this.GetMembers();
				}
				return this.m_IsSeparator;
			}
		}

		/// <summary>
		/// Gets ChildOrder of this object historically.
		/// </summary>
		public DoubleValue ChildOrder
		{
			get
			{
				if( !this.Loaded )
				{
					this.GetMembers();
				}
				return m_ChildOrder;
			}
		}

		/// <summary>
		/// Gets IDVisualFrameworkMenuItem of this object historically.
		/// </summary>
		public System.Guid IDVisualFrameworkMenuItem
		{
			get
			{
				if( !this.Loaded )
				{
					this.GetMembers();
				}
				return this.m_IDVisualFrameworkMenuItem;
			}
		}

		/// <summary>
		/// Gets IDSharedMediaIcon of this object historically.
		/// </summary>
		public System.Guid IDSharedMediaIcon
		{
			get
			{
				if( !this.Loaded )
				{
					this.GetMembers();
				}
				return this.m_IDSharedMediaIcon;
			}
		}

	}
}
