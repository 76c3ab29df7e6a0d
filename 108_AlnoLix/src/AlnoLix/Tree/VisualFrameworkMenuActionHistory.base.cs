/*
 * Describes one recorded version of a menu-to-action link, holding the link ID, the action ID and
 * the menu ID. All three are filled together when any getter first runs GetMembers.
 */
using System;
using System.Data;


using AlnoLix.Tools;

namespace AlnoLix.Tree {
	public class VisualFrameworkMenuActionHistory  : HistoryBase {
		private Guid m_ID;
		private Guid m_IDVisualFrameworkAction;
		private Guid m_IDVisualFrameworkMenu;
		
		internal VisualFrameworkMenuActionHistory(DataObjectBase Parent) : base (Parent) {}

		/// <summary>
		/// Each ID column is converted through DWConvertion.ToGuid, and no column here is handled
		/// as optional.
		/// </summary>
		internal override void RefreshMember(System.Data.DataRow dr) {
			this.m_ID = DWConvertion.ToGuid(dr["ID"]);
			this.m_IDVisualFrameworkAction = DWConvertion.ToGuid(dr["IDVisualFrameworkAction"]);
			this.m_IDVisualFrameworkMenu = DWConvertion.ToGuid(dr["IDVisualFrameworkMenu"]);
		}

		public Guid ID {
			get {
				if (!Loaded) GetMembers();
				return m_ID;
			}
		}
		public Guid IDVisualFrameworkAction {
			get {
				if (!Loaded) GetMembers();
				return m_IDVisualFrameworkAction;
			}
		}
		public Guid IDVisualFrameworkMenu {
			get {
				if (!Loaded) GetMembers();
				return m_IDVisualFrameworkMenu;
			}
		}
	} // Class
} // Namespace
