/*
 * Holds one history row of a visual framework tree node. RefreshMember copies the row's columns
 * into private fields, and every getter calls GetMembers first while Loaded is false. The optional
 * links to parent node, shared string, menu and the two icons become Guid.Empty when absent, Query
 * becomes null, and ChildOrder is kept as a DoubleValue that can be marked null.
 */
using System;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree {
	public class VisualFrameworkTreeNodeHistory : HistoryBase {
		
		private Guid m_ID;
		private Guid m_IDVisualFramework;
		/// <summary>
		/// Created once with the default value; RefreshMember then updates this field through Value
		/// or SetNull and never assigns a new DoubleValue.
		/// </summary>
		private DoubleValue m_ChildOrder = new DoubleValue(DoubleValue.DefaultValue,false);
		private Guid m_IDParentTreeNode;
		private Guid m_IDProjectSharedString;
		private Guid m_IDVisualFrameworkMenu;
		private string m_Query;
		private Guid m_IDSharedMediaIconExpanded;
		private Guid m_IDSharedMediaIconCollapsed;
		private int m_Identifier;

		internal VisualFrameworkTreeNodeHistory(DataObjectBase Parent) : base(Parent) {
		}

		internal override void RefreshMember(DataRow dr) {
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDVisualFramework = DWConvertion.ToGuid(dr["IDVisualFramework"]);
			// A missing order is marked with SetNull and not given a number such as 0.
			if (!(dr["ChildOrder"] is System.DBNull))
				m_ChildOrder.Value = Convert.ToDouble(dr["ChildOrder"]);
			else
				m_ChildOrder.SetNull();
			// Every nullable Guid column below maps DBNull to Guid.Empty, so a node stored without
			// a parent reports IDParentTreeNode as Guid.Empty.
			if (!(dr["IDParentTreeNode"] is System.DBNull))
				m_IDParentTreeNode = DWConvertion.ToGuid(dr["IDParentTreeNode"]);
			else
				m_IDParentTreeNode = Guid.Empty;
			if (!(dr["IDProjectSharedString"] is System.DBNull))
				m_IDProjectSharedString = DWConvertion.ToGuid(dr["IDProjectSharedString"]);
			else
				m_IDProjectSharedString = Guid.Empty;
			if (!(dr["IDVisualFrameworkMenu"] is System.DBNull))
				m_IDVisualFrameworkMenu = DWConvertion.ToGuid(dr["IDVisualFrameworkMenu"]);
			else
				m_IDVisualFrameworkMenu = Guid.Empty;
			if (!(dr["Query"] is System.DBNull))
				m_Query = (string)dr["Query"];
			else
				m_Query = null;
			if (!(dr["IDSharedMediaIconExpanded"] is System.DBNull))
				m_IDSharedMediaIconExpanded = DWConvertion.ToGuid(dr["IDSharedMediaIconExpanded"]);
			else
				m_IDSharedMediaIconExpanded = Guid.Empty;
			if (!(dr["IDSharedMediaIconCollapsed"] is System.DBNull))
				m_IDSharedMediaIconCollapsed = DWConvertion.ToGuid(dr["IDSharedMediaIconCollapsed"]);
			else
				m_IDSharedMediaIconCollapsed = Guid.Empty;
			// Identifier has no DBNull check, and a DBNull there makes Convert.ToInt32 throw
			// InvalidCastException.
			m_Identifier = Convert.ToInt32(dr["Identifier"]);
		}

		public Guid ID {
			get {
				if (!Loaded)
					GetMembers();
				return m_ID;
			}
		}

		public Guid IDVisualFramework {
			get {
				if (!Loaded)
					GetMembers();
				return m_IDVisualFramework;
			}
		}

		public DoubleValue ChildOrder {
			get {
				if (!Loaded)
					GetMembers();
				return m_ChildOrder;
			}
		}

		public Guid IDParentTreeNode {
			get {
				if (!Loaded)
					GetMembers();
				return m_IDParentTreeNode;
			}
		}

		public Guid IDProjectSharedString {
			get {
				if (!Loaded)
					GetMembers();
				return m_IDProjectSharedString;
			}
		}

		public Guid IDVisualFrameworkMenu {
			get {
				if (!Loaded)
					GetMembers();
				return m_IDVisualFrameworkMenu;
			}
		}

		public string Query {
			get {
				if (!Loaded)
					GetMembers();
				return m_Query;
			}
		}

		public Guid IDSharedMediaIconExpanded {
			get {
				if (!Loaded)
					GetMembers();
				return m_IDSharedMediaIconExpanded;
			}
		}

		public Guid IDSharedMediaIconCollapsed {
			get {
				if (!Loaded)
					GetMembers();
				return m_IDSharedMediaIconCollapsed;
			}
		}

		public int Identifier {
			get {
				if (!Loaded)
					GetMembers();
				return m_Identifier;
			}
		}
	}
}
