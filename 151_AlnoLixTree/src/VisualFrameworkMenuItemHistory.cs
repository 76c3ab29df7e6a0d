/*
 * Holds one stored row of menu-item data, copied from a DataRow by RefreshMember and exposed
 * through read-only properties. That data covers the item's IDs, parent item, child order,
 * separator flag, string and shortcut references, identifier, description and icon. Columns
 * checked for DBNull become Guid.Empty, a null DoubleValue or a null string, while ID, IsSeparator
 * and Identifier are read without that check. Each getter first calls the inherited GetMembers
 * when the inherited Loaded flag is false, then returns its field.
 */
using System;
using System.Data;
using System.ComponentModel;
using AlnoLix.ServerAPI;
using AlnoLix.Tools;
using AlnoLix.Resource;

namespace AlnoLix.Tree
{
    public class VisualFrameworkMenuItemHistory : HistoryBase

    {
        private System.Guid m_ID;
        private System.Guid m_IDVisualFrameworkMenu;
        private System.Guid m_IDParentMenuItem;
        /// <summary>
        /// Created once here, then updated in place by RefreshMember through Value and SetNull
        /// rather than reassigned.
        /// </summary>
        private DoubleValue m_ChildOrder = new DoubleValue(DoubleValue.DefaultValue, false);
        private bool m_IsSeparator;
        private System.Guid m_IDProjectSharedString;
        private System.Guid m_IDProjectSharedStringShortCut;
        private Int32 m_Identifier;
        private string m_Description;
        private System.Guid m_IDSharedMediaIcon;
		internal VisualFrameworkMenuItemHistory(DataObjectBase Parent) : base(Parent)
		{
		}

		/// <summary>
		/// The row must contain every column named below, because the DataRow string indexer throws
		/// ArgumentException for an absent column name.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = dr["ID"].ToGuid();
			if(!(dr["IDVisualFrameworkMenu"] is DBNull))
			{
				m_IDVisualFrameworkMenu = dr["IDVisualFrameworkMenu"].ToGuid();
			}
			else
			{
				// Because a DBNull Guid column maps to Guid.Empty, a caller cannot tell a null
				// column from one that stored the empty Guid; the same holds for every Guid column
				// below.
				m_IDVisualFrameworkMenu = System.Guid.Empty;
			}
			if(!(dr["IDParentMenuItem"] is DBNull))
			{
				m_IDParentMenuItem = dr["IDParentMenuItem"].ToGuid();
			}
			else
			{
				m_IDParentMenuItem = System.Guid.Empty;
			}
			if(!(dr["ChildOrder"] is DBNull))
			{
				m_ChildOrder.Value = Convert.ToDouble(dr["ChildOrder"]);
			}
			else
			{
				m_ChildOrder.SetNull();
			}
			m_IsSeparator = dr["IsSeparator"].ToBoolean();
			if(!(dr["IDProjectSharedString"] is DBNull))
			{
				m_IDProjectSharedString = dr["IDProjectSharedString"].ToGuid();
			}
			else
			{
				m_IDProjectSharedString = System.Guid.Empty;
			}
			if(!(dr["IDProjectSharedStringShortCut"] is DBNull))
			{
				m_IDProjectSharedStringShortCut = dr["IDProjectSharedStringShortCut"].ToGuid();
			}
			else
			{
				m_IDProjectSharedStringShortCut = System.Guid.Empty;
			}
			// Convert.ToInt32 throws InvalidCastException on DBNull, so this column must hold a
			// value.
			m_Identifier = Convert.ToInt32(dr["Identifier"]);
			if(!(dr["Description"] is DBNull))
			{
				// The direct cast requires the column to hold a string; any other type throws
				// InvalidCastException.
				m_Description = (string)dr["Description"];
			}
			else
			{
				m_Description = null;
			}
			if(!(dr["IDSharedMediaIcon"] is DBNull))
			{
				m_IDSharedMediaIcon = dr["IDSharedMediaIcon"].ToGuid();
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
                // Loaded and GetMembers come from HistoryBase; the same check guards every getter
                // in this class.
                if (!Loaded)
                {
                    GetMembers();
                }
                return this.m_ID;
            }

        }

        public System.Guid IDVisualFrameworkMenu
        {
            get
            {
                if (!Loaded)
                {
                    GetMembers();
                }
                return this.m_IDVisualFrameworkMenu;
            }

        }

        public System.Guid IDParentMenuItem
        {
            get
            {
                if (!Loaded)
                {
                    GetMembers();
                }
                return this.m_IDParentMenuItem;
            }

        }

        public DoubleValue ChildOrder
        {
            get
            {
                if (!Loaded)
                {
                    GetMembers();
                }
                return this.m_ChildOrder;
            }

        }

        public bool IsSeparator
        {
            get
            {
                if (!Loaded)
                {
                    GetMembers();
                }
                return this.m_IsSeparator;
            }

        }

        public System.Guid IDProjectSharedString
        {
            get
            {
                if (!Loaded)
                {
                    GetMembers();
                }
                return this.m_IDProjectSharedString;
            }

        }

        public System.Guid IDProjectSharedStringShortCut
        {
            get
            {
                if (!Loaded)
                {
                    GetMembers();
                }
                return this.m_IDProjectSharedStringShortCut;
            }

        }

        public Int32 Identifier
        {
            get
            {
                if (!Loaded)
                {
                    GetMembers();
                }
                return this.m_Identifier;
            }

        }

        public string Description
        {
            get
            {
                if (!Loaded)
                {
                    GetMembers();
                }
                return this.m_Description;
            }

        }

        public System.Guid IDSharedMediaIcon
        {
            get
            {
                if (!Loaded)
                {
                    GetMembers();
                }
                return this.m_IDSharedMediaIcon;
            }

        }
    }
}
