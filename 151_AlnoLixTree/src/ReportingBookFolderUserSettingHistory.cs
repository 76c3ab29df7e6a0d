/*
 * Read-only snapshot of one history row tying a reporting book folder and an optional
 * authorization user to a setting value. RefreshMember, the override that receives a DataRow,
 * copies its columns into private fields, and each getter calls base.GetMembers() first while
 * Loaded is false.
 */
namespace AlnoLix.Tree
{
	using System;
	using System.Data;
	using AlnoLix.Tools;

	public class ReportingBookFolderUserSettingHistory : HistoryBase
 {
		private System.Guid m_ID;

		private System.Guid m_IDFolderReport;

		private System.Guid m_IDAuthorizationUser;

		private System.Guid m_IDSetting;

		private string m_Value;

		internal ReportingBookFolderUserSettingHistory(DataObjectBase Parent) : base(Parent)
		{
		}

		internal override void RefreshMember(System.Data.DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDFolderReport = DWConvertion.ToGuid(dr["IDFolderReport"]);
			// A DBNull user becomes Guid.Empty, so a null column and a stored empty GUID read back
			// the same.
			if ((!(dr["IDAuthorizationUser"] is System.DBNull)))
			{
				m_IDAuthorizationUser = DWConvertion.ToGuid(dr["IDAuthorizationUser"]);
			}
				else
			{
				m_IDAuthorizationUser = System.Guid.Empty;
			}
			m_IDSetting = DWConvertion.ToGuid(dr["IDSetting"]);
			// A DBNull Value becomes null, unlike the optional GUID column above.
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

		public System.Guid IDFolderReport
		{
			get
			{
				if ((this.Loaded == false))
				{
					base.GetMembers();
				}

				return m_IDFolderReport;
			}
		}

		public System.Guid IDAuthorizationUser
		{
			get
			{
				if ((this.Loaded == false))
				{
					base.GetMembers();
				}

				return m_IDAuthorizationUser;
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
