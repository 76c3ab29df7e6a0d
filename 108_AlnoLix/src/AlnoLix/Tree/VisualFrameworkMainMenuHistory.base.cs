/*
 * Describes one recorded version of a main menu link, which pairs a framework ID with a menu ID.
 * The values are loaded on first access through the base GetMembers.
 */
using System;
using System.Data;


using AlnoLix.Tools;

namespace AlnoLix.Tree {
	public class VisualFrameworkMainMenuHistory  : HistoryBase {
		private Guid m_ID;
		private Guid m_IDVisualFramework;
		private Guid m_IDVisualFrameworkMenu;
		
		internal VisualFrameworkMainMenuHistory(DataObjectBase Parent) : base (Parent) {}

		/// <summary>
		/// All three columns go through DWConvertion.ToGuid, and none of them is checked for
		/// DBNull.
		/// </summary>
		internal override void RefreshMember(System.Data.DataRow dr) {
			this.m_ID = DWConvertion.ToGuid(dr["ID"]);
			this.m_IDVisualFramework = DWConvertion.ToGuid(dr["IDVisualFramework"]);
			this.m_IDVisualFrameworkMenu = DWConvertion.ToGuid(dr["IDVisualFrameworkMenu"]);
		}

		public Guid ID {
			get {
				if (!Loaded) GetMembers();
				return m_ID;
			}
		}
		public Guid IDVisualFramework {
			get {
				if (!Loaded) GetMembers();
				return m_IDVisualFramework;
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
