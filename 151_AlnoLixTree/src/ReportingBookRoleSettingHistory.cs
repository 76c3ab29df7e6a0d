using System;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Represents history of reporting book role setting
	/// </summary>
	public class ReportingBookRoleSettingHistory : HistoryBase
	{

		#region Members

		System.Guid m_ID;
		System.Guid m_IDFolderReport;
		System.Guid m_IDReportingRole;
		System.Guid m_IDSetting;
		string m_Value;

		#endregion

		#region Method Overrides

		internal ReportingBookRoleSettingHistory(DataObjectBase Parent) : base(Parent) { }

		/// <summary>
		/// Only the Value column may be DBNull here; the four ID columns are converted directly
		/// with no null check.
		/// </summary>
		internal override void RefreshMember(System.Data.DataRow dr)
		{
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"]);
			m_IDFolderReport = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDFolderReport"]);
			m_IDReportingRole = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDReportingRole"]);
			m_IDSetting = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDSetting"]);

			// A database null becomes a null string rather than an empty one, so callers can tell
			// an unset value from a blank value.
			if (!(dr["Value"] is System.DBNull))
			{
				m_Value = (string)dr["Value"];
			}
			else
			{
				m_Value = null;
			}
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Gets the ID of the item.
		/// </summary>
		public System.Guid ID
		{
			get
			{
				// Reading any property first loads the whole row through GetMembers while Loaded
				// is false, so all fields come from the same row.
				if (Loaded == false)
					GetMembers();

				return m_ID;
			}
		}

		/// <summary>
		/// Gets the ID of the folder report.
		/// </summary>
		public System.Guid IDFolderReport
		{
			get
			{
				if (Loaded == false)
					GetMembers();

				return m_IDFolderReport;
			}
		}

		/// <summary>
		/// Gets the identifier of the role.
		/// </summary>
		public System.Guid IDReportingRole
		{
			// The role is a reporting role ID; there is no authorization object column in this
			// record.
			get
			{
				if (Loaded == false)
					GetMembers();

				return m_IDReportingRole;
			}
		}

		/// <summary>
		/// Gets the identifier of the setting.
		/// </summary>
		public System.Guid IDSetting
		{
			get
			{
				if (Loaded == false)
					GetMembers();

				return m_IDSetting;
			}
		}

		/// <summary>
		/// Gets the value of the setting.
		/// </summary>
		public string Value
		{
			get
			{
				if (Loaded == false)
					GetMembers();

				return m_Value;
			}
		}

		#endregion
	}
}
