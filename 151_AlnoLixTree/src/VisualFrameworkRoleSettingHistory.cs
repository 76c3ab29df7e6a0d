/*
 * Read-only snapshot of one role-setting history row holding the row, role and setting IDs and an
 * optional value. RefreshMember fills the fields from a DataRow, and each getter calls
 * base.GetMembers() first while Loaded is false.
 */
namespace AlnoLix.Tree
{
	using System;
	using System.Data;
	using AlnoLix.Tools;

	public class VisualFrameworkRoleSettingHistory : HistoryBase
 {
		private System.Guid m_ID;

		private System.Guid m_IDRole;

		private System.Guid m_IDSetting;

		private string m_Value;

		internal VisualFrameworkRoleSettingHistory(DataObjectBase Parent) : base(Parent)
		{
		}

		internal override void RefreshMember(System.Data.DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDRole = DWConvertion.ToGuid(dr["IDRole"]);
			m_IDSetting = DWConvertion.ToGuid(dr["IDSetting"]);
			// Value is the only column checked for DBNull here, and DBNull becomes null; the three
			// GUIDs are converted without a check.
			if ((!(dr["Value"] is System.DBNull)))
			{
				m_Value = (string)dr["Value"];
			}
				else
			{
				m_Value = null;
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

		public System.Guid IDRole
		{
			get
			{
				if ((this.Loaded == false))
				{
					base.GetMembers();
				}

				return m_IDRole;
			}
		}

		public System.Guid IDSetting
		{
			get
			{
				if ((this.Loaded == false))
				{
					base.GetMembers();
				}

				return m_IDSetting;
			}
		}

		public string Value
		{
			get
			{
				if ((this.Loaded == false))
				{
					base.GetMembers();
				}

				return m_Value;
			}
		}
	}
}
