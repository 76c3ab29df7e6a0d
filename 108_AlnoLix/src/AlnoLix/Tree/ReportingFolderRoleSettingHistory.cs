namespace AlnoLix.Tree
{
	using System;
	using System.Data;
	using AlnoLix.ServerAPI.Database;
	using AlnoLix.ServerAPI.Security;
	using AlnoLix.Tools;

	/// <summary>Folder role setting history object.
	/// <p class="header">Description</p>
	/// Current history object uses for overview ReportingFolderRoleSetting object's changes.
	/// </summary>
	public class ReportingFolderRoleSettingHistory : HistoryBase
	{
		private System.Guid m_ID;
		private System.Guid m_IDFolderReport;
		private System.Guid m_IDReportingRole;
		private System.Guid m_IDSetting;
		private string m_Value;
		///	<summary>
		///	Constructs a new instance of this object.
		///	</summary>
		///	<param name="parent">Parent object.</param>
		internal ReportingFolderRoleSettingHistory(DataObjectBase Parent) : base(Parent) {}
		/// <summary>
		/// Only Value may be null (column is nullable); the Guid columns are read without DBNull
		/// checks.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDFolderReport = DWConvertion.ToGuid(dr["IDFolderReport"]);
			m_IDReportingRole = DWConvertion.ToGuid(dr["IDReportingRole"]);
			m_IDSetting = DWConvertion.ToGuid(dr["IDSetting"]);
			// A DBNull Value becomes null, not an empty string, so callers can tell "not set"
			// apart from "".
			if (!(dr["Value"] is DBNull))
				m_Value = (string)dr["Value"];
			else
				m_Value = null;
		}
		///	<summary>
		///	Returns an oldest ReportingFolderRoleSetting object's ID attribute value for the current history object.
		///	</summary>
		///	<value>ID property value type is System.Guid.</value>
		public System.Guid ID
		{
			get
			{
				// Members are loaded lazily on first access of any property, one load for all of
				// them.
				if(!Loaded)
					GetMembers();
				return(m_ID);
			}
		}
		///	<summary>
		///	Returns an oldest ReportingFolderRoleSetting object's IDFolderReport attribute value for the current history object.
		///	</summary>
		///	<value>IDFolderReport property value type is System.Guid.</value>
        ///	<remarks>ReportingFolderRoleSetting table columns:
        ///
        ///	DATA_TYPE:System.Guid;NULLABLE:N;DEFAULT:System.Guid.Empty;
        ///	COMMENTS:ID of folder report.</remarks>
		public System.Guid IDFolderReport
		{
			get
			{
				if(!Loaded)
					GetMembers();
				return(m_IDFolderReport);
			}
		}
		///	<summary>
		///	Returns an oldest ReportingFolderRoleSetting object's IDReportingRole attribute value for the current history object.
		///	</summary>
		///	<value>IDReportingRole property value type is System.Guid.</value>
        ///	<remarks>ReportingFolderRoleSetting table columns:
        ///
        ///	DATA_TYPE:System.Guid;NULLABLE:N;DEFAULT:System.Guid.Empty;
        ///	COMMENTS:ID of Reporting role.</remarks>
		public System.Guid IDReportingRole
		{
			get
			{
				if(!Loaded)
					GetMembers();
				return(m_IDReportingRole);
			}
		}
		///	<summary>
		///	Returns an oldest ReportingFolderRoleSetting object's IDSetting attribute value for the current history object.
		///	</summary>
		///	<value>IDSetting property value type is System.Guid.</value>
        ///	<remarks>ReportingFolderRoleSetting table columns:
        ///
        ///	DATA_TYPE:System.Guid;NULLABLE:N;DEFAULT:System.Guid.Empty;
        ///	COMMENTS:ID of setting.</remarks>
		public System.Guid IDSetting
		{
			get
			{
				if(!Loaded)
					GetMembers();
				return(m_IDSetting);
			}
		}
		///	<summary>
		///	Returns an oldest ReportingFolderRoleSetting object's Value attribute value for the current history object.
		///	</summary>
		///	<value>Value property value type is System.String.</value>
        ///	<remarks>ReportingFolderRoleSetting table columns:
        ///
        ///	DATA_TYPE:string;MAX_LENGTH:2000;NULLABLE:Y;
        ///	COMMENTS:Value of setting.</remarks>
		public string Value
		{
			get
			{
				if(!Loaded)
					GetMembers();
				return(m_Value);
			}
		}
	}
}
