/*
 * Holds one history row of a visual framework user setting, copied from a DataRow by RefreshMember
 * and returned by getters that call GetMembers first while Loaded is false.
 */
using System;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree {
	public class VisualFrameworkUserSettingHistory : HistoryBase {
		
		private Guid m_ID;
		private Guid m_IDProjectOrModel;
		private Guid m_IDAuthorizationObject;
		private Guid m_IDSetting;
		private string m_Value;

		internal VisualFrameworkUserSettingHistory(DataObjectBase Parent) : base(Parent) {
		}

		internal override void RefreshMember(DataRow dr) {
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDProjectOrModel = DWConvertion.ToGuid(dr["IDProjectOrModel"]);
			// Only IDAuthorizationObject and Value are optional: on DBNull the first becomes
			// Guid.Empty and Value becomes null. ID, IDProjectOrModel and IDSetting are converted
			// without a check.
			if (!(dr["IDAuthorizationObject"] is System.DBNull))
				m_IDAuthorizationObject = DWConvertion.ToGuid(dr["IDAuthorizationObject"]);
			else
				m_IDAuthorizationObject = Guid.Empty;
			m_IDSetting = DWConvertion.ToGuid(dr["IDSetting"]);
			if (!(dr["Value"] is System.DBNull))
				m_Value = (string)dr["Value"];
			else
				m_Value = null;
		}

		public Guid ID {
			get {
				if (!Loaded)
					GetMembers();
				return m_ID;
			}
		}

		public Guid IDProjectOrModel {
			get {
				if (!Loaded)
					GetMembers();
				return m_IDProjectOrModel;
			}
		}

		public Guid IDAuthorizationObject {
			get {
				if (!Loaded)
					GetMembers();
				return m_IDAuthorizationObject;
			}
		}

		public Guid IDSetting {
			get {
				if (!Loaded)
					GetMembers();
				return m_IDSetting;
			}
		}

		public string Value {
			get {
				if (!Loaded)
					GetMembers();
				return m_Value;
			}
		}
	}
}
