/*
 * Holds one history row of a role-to-permission link as three Guids copied from a DataRow by
 * RefreshMember. Each getter calls GetMembers first while Loaded is false.
 */
using System;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree {
	public class VisualFrameworkRolePermissionHistory : HistoryBase {
		
		private Guid m_ID;
		private Guid m_IDRole;
		private Guid m_IDPermission;

		internal VisualFrameworkRolePermissionHistory(DataObjectBase Parent) : base(Parent) {
		}

		/// <summary>
		/// None of the three columns is checked for DBNull, so all are read as required values.
		/// </summary>
		internal override void RefreshMember(DataRow dr) {
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDRole = DWConvertion.ToGuid(dr["IDRole"]);
			m_IDPermission = DWConvertion.ToGuid(dr["IDPermission"]);
		}

		public Guid ID {
			get {
				if (!Loaded)
					GetMembers();
				return m_ID;
			}
		}

		public Guid IDRole {
			get {
				if (!Loaded)
					GetMembers();
				return m_IDRole;
			}
		}

		public Guid IDPermission {
			get {
				if (!Loaded)
					GetMembers();
				return m_IDPermission;
			}
		}
	}
}
