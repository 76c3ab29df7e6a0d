namespace AlnoLix.Tree
{
	using System;
	using System.Data;
	using AlnoLix.ServerAPI.Database;
	using AlnoLix.ServerAPI.Security;
	using AlnoLix.Tools;
	
	/// <summary>Folder role permission history object.
	/// <p class="header">Description</p>
	/// Current history object uses for overview ReportingFolderRolePermission object's changes.
	/// </summary>
	public class ReportingFolderRolePermissionHistory : HistoryBase
	{
		private System.Guid m_ID;
		private System.Guid m_IDFolderReport;
		private System.Guid m_IDModelRole;
		private System.Guid m_IDPermission;
		///	<summary>
		///	Constructs a new instance of this object.
		///	</summary>
		///	<param name="parent">Parent object.</param>
		internal ReportingFolderRolePermissionHistory(DataObjectBase Parent) : base(Parent) {}
		/// <summary>
		/// All four Guid columns are declared NOT NULL and are read without DBNull checks.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDFolderReport = DWConvertion.ToGuid(dr["IDFolderReport"]);
			m_IDModelRole = DWConvertion.ToGuid(dr["IDModelRole"]);
			m_IDPermission = DWConvertion.ToGuid(dr["IDPermission"]);
		}
		///	<summary>
		///	Returns an oldest ReportingFolderRolePermission object's ID attribute value for the current history object.
		///	</summary>
		///	<value>ID property value type is System.Guid.</value>
		public System.Guid ID
		{
			get
			{
				// Loads the history row on first access so listing histories does not query every
				// entry.
				if(!Loaded)
					GetMembers();
				return(m_ID);
			}
		}
		///	<summary>
		///	Returns an oldest ReportingFolderRolePermission object's IDFolderReport attribute value for the current history object.
		///	</summary>
		///	<value>IDFolderReport property value type is System.Guid.</value>
        ///	<remarks>ReportingFolderRolePermission table columns:
        ///
        ///	DATA_TYPE:System.Guid;NULLABLE:N;DEFAULT:System.Guid.Empty;
        ///	COMMENTS:Folder report unique ID</remarks>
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
		///	Returns an oldest ReportingFolderRolePermission object's IDModelRole attribute value for the current history object.
		///	</summary>
		///	<value>IDModelRole property value type is System.Guid.</value>
        ///	<remarks>ReportingFolderRolePermission table columns:
        ///
        ///	DATA_TYPE:System.Guid;NULLABLE:N;DEFAULT:System.Guid.Empty;
        ///	COMMENTS:Role belonged to the folder report unique ID</remarks>
		public System.Guid IDModelRole
		{
			get
			{
				if(!Loaded)
					GetMembers();
				return(m_IDModelRole);
			}
		}
		///	<summary>
		///	Returns an oldest ReportingFolderRolePermission object's IDPermission attribute value for the current history object.
		///	</summary>
		///	<value>IDPermission property value type is System.Guid.</value>
        ///	<remarks>ReportingFolderRolePermission table columns:
        ///
        ///	DATA_TYPE:System.Guid;NULLABLE:N;DEFAULT:System.Guid.Empty;
        ///	COMMENTS:Permission unique ID</remarks>
		public System.Guid IDPermission
		{
			get
			{
				if(!Loaded)
					GetMembers();
				return(m_IDPermission);
			}
		}
	}
}
